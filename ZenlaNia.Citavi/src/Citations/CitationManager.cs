using Aspose.Words;
using Aspose.Words.Saving;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations.Html;
using ZenlaNia.Collections;
using ZenlaNia.Drawing;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace ZenlaNia.Citavi.Citations
{
    public class CitationManager
    {
        private class ParentReferenceInsertInfo
        {
            private int _index;
            private Reference _reference;

            public ParentReferenceInsertInfo(Reference reference, int index)
            {
                _reference = reference;
                _index = index;
            }

            public int Index
            {
                get { return _index; }
            }

            public Reference Reference
            {
                get { return _reference; }
            }
        }

        #region Fields

        private BibliographyCitationCollection _bibliographyCitations;
        private CitationStyle _citationStyle;
        private IOrderedEnumerable<Person> _citedPersons;
        private IOrderedEnumerable<Person> _citedFirstPersons;
        private FootnoteCitationCollection _footnoteCitations;
        private BibliographyGroupingSet _groupingSet;
        private List<BibliographyGroupingResult> _groupingResults;
        private InTextCitationCollection _inTextCitations;
        private MultipleCitationCollection _multipleCitations;
        private PlaceholderCitationCollection _placeholderCitations;
        private static Random _random;

        /// <summary>
        /// Contains a boolean value wether a organization abbreviation is ambigous between all cited organizations.
        /// Contains all cited persons that are organizations in their citations (including parent references).
        /// </summary>
        private Dictionary<string, bool> _citedOrganizationAbbreviationAmbiguityDictionary;
        /// <summary>
        /// Contains a boolean value wether a last name is ambigous between all cited persons.
        /// Ambiguity exists wether a person has the same last name but either one of the following attributes differ:
        /// - First name
        /// - Middle name
        /// - Abbreviation
        /// - Prefix
        /// Dictionary containing a bool value wether any cited person has a last name ambiguity.
        /// </summary>
        private Dictionary<string, bool> _citedPersonLastNameAmbiguityDictionary;
        /// <summary>
        /// Contains a boolean value wether a last name is ambigous between all cited persons.
        /// Ambiguity exists for first persons only (not for editors).
        /// Ambiguity exists only wether a person has the same last name but either one of the following attributes differ:
        /// - First name
        /// - Middle name
        /// - Abbreviation
        /// - Prefix
        /// Dictionary containing a bool value wether any cited person has a last name ambiguity.
        /// </summary>
        private Dictionary<string, bool> _citedFirstPersonLastNameAmbiguityDictionary;
        /// <summary>
        /// All cited person with their single name identities to identifiy the level to which two or more persons are name identical
        /// </summary>
        private Dictionary<Person, Dictionary<NameIdentity, HashSet<Person>>> _citedPersonsNameIdentitiesDictionary;
        /// <summary>
        /// All cited first persons (for avoiding ambiguities between (all) authors) with their single name identities to identifiy the level to which two or more persons are name identical
        /// </summary>
        private Dictionary<Person, Dictionary<NameIdentity, HashSet<Person>>> _citedFirstPersonsNameIdentitiesDictionary;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// A manager created without references collects its citations later, from placeholders.
        /// </summary>
        public CitationManager(CitaviEngine engine, CitationStyle citationStyle)
            : this(engine, citationStyle, null)
        {
        }

        /// <summary>
        /// Passing references switches the manager into preview mode. Every reference is added to
        /// the bibliography and also gets one in-text citation and one footnote citation, both with
        /// a page range of 11-13, so every kind of rule set has something to render.
        /// </summary>
        public CitationManager(CitaviEngine engine, CitationStyle citationStyle, IEnumerable<Reference> references)
        {
            if (references != null)
                this.IsPreview = true;

            this.Engine = engine;
            _citationStyle = citationStyle;

            _bibliographyCitations = new BibliographyCitationCollection(this);
            _footnoteCitations = new FootnoteCitationCollection(this);
            _inTextCitations = new InTextCitationCollection(this);
            _placeholderCitations = new PlaceholderCitationCollection(this);
            _multipleCitations = new MultipleCitationCollection(this);

            if (references != null)
            {
                _bibliographyCitations.AddRange(references);

                foreach (var reference in references)
                {
                    PageRange pageRange = PageRange.Empty.Update("11-13");

                    var inTextCitation = _inTextCitations.Add(reference, pageRange);
                    _placeholderCitations.Add(inTextCitation);

                    var footnoteCitation = _footnoteCitations.Add(reference, pageRange);
                    _placeholderCitations.Add(footnoteCitation);
                }
            }
        }
        #endregion

        #region Properties

        public BibliographyCitationCollection BibliographyCitations
        {
            get { return _bibliographyCitations; }
        }

        public CitationStyle CitationStyle
        {
            get
            {
                // A null style falls back to the engine's default style.
                // AutoIncludeParentReferences reads _citationStyle directly and does not get this
                // fallback.
                if (_citationStyle == null)
                    return Engine.CitationStyleManager.CitaviDefaultCitationStyle;
                return _citationStyle;
            }
        }

        public IOrderedEnumerable<Person> CitedPersons
        {
            get
            {
                // A null value means nothing has been computed yet. After one call the result is
                // cached and is not rebuilt until IdentifyNameAmbiguity runs.
                if (_citedPersons == null)
                    IdentifyAllPersonsNameAmbiguity();
                return _citedPersons;
            }
        }

        public IOrderedEnumerable<Person> CitedFirstPersons
        {
            get
            {
                if (_citedFirstPersons == null)
                    IdentifyFirstPersonsNameAmbiguity();
                return _citedFirstPersons;
            }
        }

        internal CitaviEngine Engine { get; private set; }

        public FootnoteCitationCollection FootnoteCitations
        {
            get { return _footnoteCitations; }
        }

        /// <summary>
        /// Setting this property allows to set a custom BibliographyGroupingSet or settting it to null to use none (overrides SuppressGrouping = true) for the compositions.
        /// The primary usage is for using none (setting it to null) in any BibliographyComposition having no BibliographyGroupSet assigned.
        /// The usage is required by writing preview compositions with empty or nonexisting GroupingSets (stored in BibliographyComposition).
        /// The scenario is seldom on Desktop, as a (user) GroupingSet is only switched off via its own flag "is active". 
        /// More often is the scenario for WordAddIn, where the user GroupingSet may be switched off, this removes it from the ProjectSettings (librarySpecificUserSettings, in project database).
        /// However, it the GroupingSet is part of an Office Library, and the Client has another project active than the Library, the Library user GroupingSet will still be returned by project.ProjectSettings.ActvieProjectSettings (from wss local storage)   
        /// </summary>
        public BibliographyGroupingSet GroupingSet
        {
            get { return _groupingSet; }
            // Setting the same instance again keeps the cached grouping results. Setting a new
            // instance or null discards them.
            set
            {
                if (value == null)
                {

                    _groupingSet = null;

                    // GroupingSet is None: disable the grouping rules for the CitationManager
                    _groupingResults = null;
                }
                else
                {
                    if (!ReferenceEquals(_groupingSet, value))
                    {
                        _groupingSet = value;
                        // if the grouping set has been changed invalidate bibliography grouping results - so that it ca be recomposed later
                        _groupingResults = null;
                    }
                }
            }
        }

        public BibliographyGroupingSet ProjectActiveBibliographyGroupingSet
        {
            get
            {
                // Takes the active set from the project of the first bibliography entry. It is
                // null when there are no entries or no project.
                return _bibliographyCitations?.FirstOrDefault()?.Reference?.Project?.ProjectSettings?.ActiveBibliographyGroupingSet;
            }
        }

        public List<BibliographyGroupingResult> GroupingResults
        {
            get
            {
                if (_groupingResults != null)
                    return _groupingResults;
                // The result is computed on first access and cached. It is null, and not cached,
                // while there is no grouping set or grouping is suppressed.
                if (GroupingSet == null || SuppressGrouping)
                    return null;
                _groupingResults = GroupingSet.Group(BibliographyCitations, null);    // default referericeLookup seek Citation.Reference
                return _groupingResults;
            }
        }

        public bool IsPreview { get; private set; }

        public InTextCitationCollection InTextCitations
        {
            get { return _inTextCitations; }
        }

        public MultipleCitationCollection MultipleCitations
        {
            get { return _multipleCitations; }
        }

        public PlaceholderCitationCollection PlaceholderCitations
        {
            get { return _placeholderCitations; }
        }

        internal static Random Random
        {
            get
            {
                // A single shared instance is created lazily. The check is not locked.
                if (_random == null)
                    _random = new Random();
                return _random;
            }
        }

        public object Tag { get; set; }

        public bool SuppressGrouping { get; set; }
        #endregion Properties

        #region Static Methods
        /// <summary>
        /// Produces a one-paragraph RTF document with the text in italics. The local result is
        /// never used.
        /// </summary>
        public static string ComposeWaitingForPreview(string text)
        {
            string result = string.Empty;
            Document document = RtfUtility.CreateDocument();
            DocumentBuilder documentBuilder = new DocumentBuilder(document);
            TextUnitCollection textUnits = new TextUnitCollection();
            var literalTextUnit = new LiteralTextUnit(text);
            literalTextUnit.FontStyle = FontStyle.Italic;
            textUnits.Add(literalTextUnit);
            documentBuilder.Emit(textUnits);
            documentBuilder.Writeln();
            return RtfUtility.DocumentToRtf(document);
        }

        public static string ComposeNothingToPreview(string text)
        {
            string result = string.Empty;
            Document document = RtfUtility.CreateDocument();
            DocumentBuilder documentBuilder = new DocumentBuilder(document);
            TextUnitCollection textUnits = new TextUnitCollection();
            textUnits.Add(new LiteralTextUnit(text));
            documentBuilder.Emit(textUnits);
            documentBuilder.Writeln();
            return RtfUtility.DocumentToRtf(document);
        }

        public static string ComposePreview(IEnumerable<Reference> references)
        {
            return ComposePreview(references, null);
        }

        /// <summary>
        /// Renders reference previews as HTML, plain text or RTF. A null options value gets the
        /// simple options. When the options name no style, the style of the first reference's
        /// project is used.
        /// </summary>
        public static string ComposePreview(IEnumerable<Reference> references, PreviewCompositionOptions options)
        {
            if (options == null)
                options = PreviewCompositionOptions.CreateSimplePreviewOptions();

            if (options.CitationStyle == null && references != null && references.Any())
                options.CitationStyle = references.First().Project.ProjectUserSettings.CitationStyle;

            if (options.TextFormat == TextFormat.Html)
            {
                if (options.PreviewCompositionType == PreviewCompositionType.Simple)
                {
                    // HTML output supports only the simple preview type. Any other type throws
                    // NotSupportedException.
                    if (references == null || !references.Any())
                        return string.Empty;

                    var htmlBuilder = new HtmlBuilder();
                    var lastReference = references.Last();

                    foreach (var reference in references)
                    {

                        var citation = new PreviewCitation(reference, options.CitationStyle, options.RuleSetType);
                        var citationTextUnits = citation.GetTextUnits();

                        // Citations that render to no text are skipped, so no separator is written
                        // for them.
                        if (citationTextUnits == null || !citationTextUnits.Any())
                            continue;

                        htmlBuilder.Emit(citation.GetTextUnits());

                        // not the last reference?
                        if (!ReferenceEquals(reference, lastReference))
                            htmlBuilder.EmitRawHtml("<p>");
                    }
                    return htmlBuilder.RawString;
                }

                throw new NotSupportedException();
            }
            else
            {
                var doc = ComposePreviewDocument(references, options);

                if (options.TextFormat == TextFormat.Text)
                    return doc.DocumentToPlainText();

                return doc.DocumentToRtf();
            }
        }
        /// <summary>
        /// A null options value here gets the defaults from new PreviewCompositionOptions(), not
        /// the simple preview options that ComposePreview uses.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static Document ComposePreviewDocument(IEnumerable<Reference> references, PreviewCompositionOptions options)
        {
            if (options == null)
                options = new PreviewCompositionOptions();

            if (options.CitationStyle == null && references != null && references.Any())
                options.CitationStyle = references.First().Project.ProjectUserSettings.CitationStyle;

            var document = RtfUtility.CreateDocument();
            var documentBuilder = new DocumentBuilder(document);

            if (references != null && references.Any())
            {
                switch (options.PreviewCompositionType)
                {
                    case PreviewCompositionType.Simple:
                    default:
                        {
                            var lastReference = references.Last();

                            foreach (var reference in references)
                            {
                                var citation = new PreviewCitation(reference, options.CitationStyle, RuleSetType.Bibliography)
                                {
                                    ReverseRtlTextUnits = options.ReverseRtlTextUnits
                                };
                                var textUnitCollection = citation.GetTextUnits();

                                // Form feeds and line feeds are removed so that each reference
                                // stays on one line, with Writeln as the only separator.
                                textUnitCollection.Clean(IllegalCharacters.FormFeed | IllegalCharacters.LineFeed);

                                documentBuilder.Emit(textUnitCollection);

                                if (!string.IsNullOrEmpty(options.PageRangeAppendix))
                                    documentBuilder.Write(options.PageRangeAppendix);

                                if (options.MakeLinkBlue)
                                {
                                    // This recolours every run in the whole document on each pass,
                                    // including runs from earlier references.
                                    foreach (Aspose.Words.Run run in document.GetChildNodes(Aspose.Words.NodeType.Run, true))
                                        run.Font.Color = KnownColors.LinkBlue;
                                }

                                // not the last reference?
                                if (!ReferenceEquals(reference, lastReference))
                                    documentBuilder.Writeln();
                            }
                        }
                        break;
                    case PreviewCompositionType.Full:
                        if (options.RuleSetType == RuleSetType.Bibliography)
                        {
                            // A full bibliography preview builds a temporary preview manager, so
                            // the real collections, sorting and grouping take part in the
                            // composition.
                            var previewManager = new CitationManager(references.First().Project.Engine, options.CitationStyle, references);
                            AsposeWordsPublication.ComposeBibliography(documentBuilder, previewManager);
                        }
                        else
                        {
                            var lastReference = references.Last();

                            foreach (var reference in references)
                            {
                                var citation = new StyleEditorPreviewCitation(reference, options.CitationStyle, options.RuleSetType);
                                var textUnits = citation.GetTextUnits();
                                if (textUnits == null || !textUnits.Any())
                                    continue;

                                documentBuilder.Emit(textUnits);
                                // not the last reference?
                                if (!ReferenceEquals(reference, lastReference))
                                    documentBuilder.Writeln();
                            }
                        }

                        break;
                    case PreviewCompositionType.LargeTitle:
                        var lastReference1 = references.Last();
                        foreach (var reference in references)
                        {
                            // The large title preview always uses the style of each reference's
                            // own project and ignores options.CitationStyle.
                            var citation = new LargeTitlePreviewCitation(reference, reference.Project.ProjectUserSettings.CitationStyle, RuleSetType.Bibliography, options.LargeTitleFontSizeInPoints)
                            {
                                ReverseRtlTextUnits = options.ReverseRtlTextUnits
                            };
                            citation.Emit(documentBuilder);

                            // not the last reference?
                            if (!ReferenceEquals(reference, lastReference1))
                                documentBuilder.Writeln();
                        }
                        break;
                }
            }
            return document;
        }
        #endregion Static Methods

        #region Methods

        /// <summary>
        /// Registers the references of one placeholder in the bibliography. When the placeholder
        /// holds more than one entry and the style merges references from multiple citations, the
        /// entries are folded into a single composite BibliographyCitation: either all new entries
        /// or only those marked non-recurring. The first one becomes the host and the others go
        /// into its MergedReferences.
        /// </summary>
        internal void AddPlaceholderForBibliography(Placeholder placeholder)
        {
            var entries = placeholder.GetEntries();

            // A null entry list counts as a single citation here, but the foreach in the last
            // branch would still enumerate it.
            var multipleBibliographyCitation = entries != null && entries.Count() > 1;
            var mergeAllReferences = CitationStyle.InTextCitationRuleSet.MergeAllReferencesFromMultipleCitationsInCompositeBibliographyCitations;
            var mergeNonRecurringReferencesInMultipleCitations = CitationStyle.InTextCitationRuleSet.MergeNonRecurringReferencesFromMultipleCitationsInCompositeBibliographyCitations;

            if (multipleBibliographyCitation && (mergeAllReferences || mergeNonRecurringReferencesInMultipleCitations))
            {
                BibliographyCitation multipleBibliographyCitationReference = null;

                if (mergeNonRecurringReferencesInMultipleCitations)
                {
                    foreach (var entry in entries)
                    {
                        if (entry.IsNonrecurringReferenceInMultipleCitation)
                        {
                            if (multipleBibliographyCitationReference == null)
                            {

                                // The host is normally a new entry. If the reference is already in
                                // the bibliography, that existing entry is used as the host
                                // instead and a warning is logged.
                                if (_bibliographyCitations.TryGetCitation(entry.Reference, out var reference))
                                {
                                    Telemetry.TrackTrace("Non recurring reference in multiple citation was already present in bibliography", SeverityLevel.Warning, (nameof(entry.Reference), entry.Reference));
                                    multipleBibliographyCitationReference = reference;
                                }
                                else
                                {
                                    // Composite hosts are always added with NoBib set to false, so
                                    // a merged citation is always printed.
                                    multipleBibliographyCitationReference = _bibliographyCitations.Add(entry.Reference, false);
                                }
                            }
                            else
                            {
                                // Later non-recurring entries are merged into the first host, not
                                // added as entries of their own.
                                multipleBibliographyCitationReference.MergedReferences.Add(entry.Reference);
                            }
                        }
                        else
                        {
                            if (_bibliographyCitations.TryGetCitation(entry.Reference, out var reference))
                            {
                                // The same reference cited once with NoBib and once without gets
                                // null. Null means the setting conflicts, and
                                // GetConflictingNoBibParameters reports it.
                                if (reference.NoBib != entry.NoBib)
                                    reference.NoBib = null;
                            }
                            else
                            {
                                _bibliographyCitations.Add(entry.Reference, entry.NoBib);
                            }
                        }
                    }
                }
                else
                {
                    foreach (var entry in entries)
                    {
                        // When all references are merged, only references not yet in the
                        // bibliography are folded into the host. References that are already
                        // present keep their own entry and only reconcile their NoBib value.
                        if (_bibliographyCitations.TryGetCitation(entry.Reference, out var reference))
                        {
                            if (reference.NoBib != entry.NoBib)
                                reference.NoBib = null;
                        }
                        else
                        {
                            if (multipleBibliographyCitationReference == null)
                            {
                                multipleBibliographyCitationReference = _bibliographyCitations.Add(entry.Reference, false);
                            }
                            else
                            {
                                multipleBibliographyCitationReference.MergedReferences.Add(entry.Reference);
                            }
                        }
                    }
                }
            }
            else
            {
                foreach (var entry in entries)
                {
                    if (_bibliographyCitations.TryGetCitation(entry.Reference, out var reference))
                    {
                        if (reference.NoBib != entry.NoBib)
                            reference.NoBib = null;
                    }
                    else
                    {
                        _bibliographyCitations.Add(entry.Reference, entry.NoBib);
                    }
                }
            }
        }

        /// <summary>
        /// Creates a footnote or in-text citation for each entry of the placeholder, depending on
        /// its story range, and records the order in which it was added. When there is more than
        /// one entry, the citations are joined in one MultipleCitation that every member points to.
        /// </summary>
        internal void AddPlaceholderForPlaceholderCitation(Placeholder placeholder)
        {
            var entries = placeholder.GetEntries();

            var multipleCitation = entries.Count() > 1;
            var mergeAllReferences = CitationStyle.InTextCitationRuleSet.MergeAllReferencesFromMultipleCitationsInCompositeBibliographyCitations;
            var mergeNonrecurringReferences = CitationStyle.InTextCitationRuleSet.MergeNonRecurringReferencesFromMultipleCitationsInCompositeBibliographyCitations;
            var multipleBibliographyCitation = mergeAllReferences || mergeNonrecurringReferences;

            var placeholderCitations = new List<PlaceholderCitation>();
            switch (placeholder.StoryRangeType)
            {
                case StoryRangeType.Footnote:
                    foreach (var entry in entries)
                    {
                        var footnoteCitation = _footnoteCitations.Add(entry);
                        // OriginalIndex is the position at the time of adding, taken before any
                        // later sorting of the collection.
                        footnoteCitation.OriginalIndex = _footnoteCitations.Count - 1;
                        footnoteCitation.IsMergedAsNonrecurringReferenceInCompositeBibliographyCitation = mergeNonrecurringReferences && entry.IsNonrecurringReferenceInMultipleCitation;
                        // The non-short-circuit & here has the same result as &&, because both
                        // operands are already evaluated bools.
                        footnoteCitation.IsMergedInCompositeBibliographyCitation = multipleBibliographyCitation & multipleCitation;
                        _placeholderCitations.Add(footnoteCitation);

                        if (multipleCitation)
                            placeholderCitations.Add(footnoteCitation);
                    }
                    break;
                default:
                    foreach (var entry in entries)
                    {
                        var inTextCitation = _inTextCitations.Add(entry);
                        inTextCitation.OriginalIndex = _inTextCitations.Count - 1;
                        inTextCitation.IsMergedAsNonrecurringReferenceInCompositeBibliographyCitation = mergeNonrecurringReferences && entry.IsNonrecurringReferenceInMultipleCitation;
                        inTextCitation.IsMergedInCompositeBibliographyCitation = multipleBibliographyCitation & multipleCitation;
                        _placeholderCitations.Add(inTextCitation);

                        if (multipleCitation)
                            placeholderCitations.Add(inTextCitation);
                    }
                    break;
            }

            if (multipleCitation)
            {
                var citationType = placeholder.StoryRangeType == StoryRangeType.Footnote ? CitationType.Footnote : CitationType.InText;
                var multipleCitation2 = new MultipleCitation(this, placeholderCitations, citationType, placeholder);
                placeholderCitations.ForEach(item => item.MultipleCitation = multipleCitation2);
                _multipleCitations.Add(multipleCitation2);
            }
        }

        /// <summary>
        /// When the style asks for it, adds the missing parent of each child reference to the
        /// bibliography, just before the first child that needs it. This requires the sibling flags
        /// to be set already if only parents quoting more than one child are included.
        /// </summary>
        internal void AutoIncludeParentReferences()
        {
            if (this._citationStyle.BibliographyRuleSet.AutoIncludeParentReferences)
            {
                List<ParentReferenceInsertInfo> itemsToInsert = new();

                for (int i = 0; i < _bibliographyCitations.Count; i++)
                {
                    if (_bibliographyCitations[i].Reference.ParentReference != null)
                    {
                        // When only parents with several cited children are wanted, the child must
                        // already have HasSiblingCitation set. That flag comes from
                        // IdentifyBibliographyCitationsWithSiblingParentOrChild.
                        if (!this._citationStyle.BibliographyRuleSet.AutoIncludeParentReferencesOnlyIfQuotingMultipleChildren || _bibliographyCitations[i].HasSiblingCitation)
                        {
                            if (!_bibliographyCitations.Contains(_bibliographyCitations[i].Reference.ParentReference))
                            {
                                // Each parent is inserted once even when several children need it.
                                // The first child found sets the insert position, and every such
                                // child is still marked HasParentCitation.
                                if (!itemsToInsert.Any(item => item.Reference.Id == _bibliographyCitations[i].Reference.ParentReference.Id))
                                {
                                    itemsToInsert.Add(new ParentReferenceInsertInfo(_bibliographyCitations[i].Reference.ParentReference, i));
                                }
                                _bibliographyCitations[i].HasParentCitation = true;
                            }
                        }
                    }
                }
                // Each insertion shifts the later items down by one, so the offset grows with
                // every parent already inserted. For example, parents planned at 2 and 5 go to 2
                // and then 6. This relies on itemsToInsert being in ascending index order.
                var lastInsertionIndex = 0;
                foreach (var item in itemsToInsert)
                {
                    var bibliographyCitation = _bibliographyCitations.Insert(item.Index + lastInsertionIndex, item.Reference, false);
                    // Marks the added parent as auto-included and not explicitly cited. It is
                    // inserted with NoBib set to false.
                    bibliographyCitation.IsAutoIncluded = true;
                    lastInsertionIndex++;
                }
            }
        }

        /// <summary>
        /// Returns an empty string when the template has no use case or rule set to take the rule
        /// set type from.
        /// </summary>
        public string ComposeFullPreview(Template template, Action<IEnumerable<ITextUnit>> textUnitPostProcessor)
        {
            if (template == null)
                return string.Empty;
            if (template.TemplateUseCase == null)
                return string.Empty;
            if (template.TemplateUseCase.RuleSet == null)
                return string.Empty;

            return ComposeFullPreview(template.TemplateUseCase.RuleSet.RuleSetType, template, textUnitPostProcessor, TextFormat.Rtf);
        }

        public string ComposeFullPreview(RuleSetType ruleSetType, Action<IEnumerable<ITextUnit>> textUnitPostProcessor)
        {
            return ComposeFullPreview(ruleSetType, null, textUnitPostProcessor, TextFormat.Rtf);
        }

        /// <summary>
        /// Any format other than plain text gives RTF.
        /// </summary>
        public string ComposeFullPreview(RuleSetType ruleSetType, Template template, Action<IEnumerable<ITextUnit>> textUnitPostProcessor, TextFormat textFormat)
        {
            var doc = ComposeFullPreviewDocument(ruleSetType, template, textUnitPostProcessor);

            if (textFormat == TextFormat.Text)
                return doc.DocumentToPlainText();

            return doc.DocumentToRtf();
        }

        /// <remarks>The text unit post processor was introduced for encoding all inline properties (e.g. format tags) into text -align with HTML slice behaviour) </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Document ComposeFullPreviewDocument(RuleSetType ruleSetType, Template template, Action<IEnumerable<ITextUnit>> textUnitPostProcessor)
        {
            var doc = RtfUtility.CreateDocument(true);
            var documentBuilder = new DocumentBuilder(doc);

            switch (ruleSetType)
            {
                case RuleSetType.Bibliography:
                    // Sorting changes the order of BibliographyCitations itself and stays in
                    // effect after the preview.
                    BibliographyCitations.Sort(CitationStyle);
                    if (template != null)
                    {
                        foreach (var citation in BibliographyCitations)
                        {
                            // A null NoBib value, meaning a conflicting setting, is treated as
                            // printed.
                            if (!citation.NoBib.GetValueOrDefault())
                            {
                                var textUnits = citation.GetTextUnits(template, false);

                                if (textUnits != null && textUnits.Any())
                                {
                                    // The post processor runs before Emit and can change the text
                                    // units in place.
                                    if (textUnitPostProcessor != null)
                                        textUnitPostProcessor(textUnits);
                                    documentBuilder.Emit(textUnits);
                                    documentBuilder.Writeln();
                                }
                            }
                        }
                    }
                    else
                        AsposeWordsPublication.ComposeBibliography(documentBuilder, this, false, textUnitPostProcessor);
                    break;
                case RuleSetType.InTextCitation:
                    foreach (var citation in InTextCitations)
                    {
                        if (!citation.BibOnly)
                        {
                            var textUnits = template == null ? citation.GetTextUnits() : citation.GetTextUnits(template, false);

                            if (textUnits != null && textUnits.Any())
                            {
                                if (textUnitPostProcessor != null)
                                    textUnitPostProcessor(textUnits);
                                documentBuilder.Emit(textUnits);
                                documentBuilder.Writeln();
                            }
                        }
                    }

                    break;
                case RuleSetType.Footnote:
                    foreach (var citation in FootnoteCitations)
                    {
                        if (!citation.BibOnly)
                        {
                            var textUnits = template == null ? citation.GetTextUnits() : citation.GetTextUnits(template, false);

                            if (textUnits != null && textUnits.Any())
                            {
                                if (textUnitPostProcessor != null)
                                    textUnitPostProcessor(textUnits);
                                documentBuilder.Emit(textUnits);
                                documentBuilder.Writeln();
                            }
                        }
                    }
                    break;
            }

            return doc;
        }

        /// <summary>
        /// Gets the most unambiguous NameIdentity of the provided person
        /// </summary>
        ///
        /// <param name="person">The person whom NameIdentiy is retrieved</param>
        ///
        /// <remarks>
        /// Get a <see cref="NameIdentity"/> of the person. Never returns null.
        /// <see cref="NameIdentity.None"/> is returned if the provided person is not cited in this citation manager.
        /// </remarks>
        ///
        /// <returns>The <see cref="NameIdentity"/> of the provided person.</returns>
        public NameIdentity GetPersonNameIdentity(Person person)
        {
            // Max works here because a larger NameIdentity value means a closer name match.
            var identities = GetPersonNameIdentities(person);
            if (identities == null || !identities.Any())
                return NameIdentity.None;
            return identities.Max(n => n);
        }
        /// <summary>
        /// Gets the most unambiguous NameIdentity of the person with the provided Guid.
        /// </summary>
        ///
        /// <param name="personId">The Guid of the person whom NameIdentiy is retrieved</param>
        ///
        /// <remarks>
        /// Get a <see cref="NameIdentity"/> of the person. Never returns null.
        /// <see cref="NameIdentity.None"/> is returned if the provided person is not cited in this citation manager.
        /// </remarks>
        ///
        /// <returns>The <see cref="NameIdentity"/> of the provided person.</returns>
        public NameIdentity GetPersonNameIdentity(Guid personId)
        {
            var identities = GetPersonNameIdentities(personId);
            if (identities == null || !identities.Any())
                return NameIdentity.None;
            return identities.Max(n => n);
        }
        /// <summary>
        /// Gets all cited <see cref="NameIdentity"/> of the provided person, excluding <see cref="NameIdentity.None"/>.
        /// </summary>
        ///
        /// <param name="person">The person whom NameIdentiy are retrieved</param>
        ///
        /// <remarks>
        /// Get all <see cref="NameIdentity"/> of the person. Never returns null.
        /// <see cref="NameIdentity.None"/> is omitted in this method. <see cref="Enumerable.Empty{TResult}"/> is returned if the provided person is not cited in this citation manager.
        /// </remarks>
        ///
        /// <returns>The <see cref="NameIdentity"/>s of the provided person.</returns>
        public IEnumerable<NameIdentity> GetPersonNameIdentities(Person person)
        {
            var identities = Enumerable.Empty<NameIdentity>();

            if (person == null)
                return identities;
            if (_citedPersonsNameIdentitiesDictionary == null)
                IdentifyAllPersonsNameAmbiguity();
            if (!_citedPersonsNameIdentitiesDictionary.Any())
                return identities;
            if (!_citedPersonsNameIdentitiesDictionary.TryGetValue(person, out Dictionary<NameIdentity, HashSet<Person>> nameIdentities))
                return identities;

            return nameIdentities.Keys.AsEnumerable();
        }
        /// <summary>
        /// Gets all cited <see cref="NameIdentity"/> of the person with the provided Guid, excluding <see cref="NameIdentity.None"/>.
        /// </summary>
        ///
        /// <param name="personId">The Guid of the person whom NameIdentiy are retrieved</param>
        ///
        /// <remarks>
        /// Get all <see cref="NameIdentity"/> of the person. Never returns null.
        /// <see cref="NameIdentity.None"/> is omitted in this method. <see cref="Enumerable.Empty{TResult}"/> is returned if the provided person is not cited in this citation manager.
        /// </remarks>
        ///
        /// <returns>The <see cref="NameIdentity"/>s of the provided person.</returns>
        public IEnumerable<NameIdentity> GetPersonNameIdentities(Guid personId)
        {
            var identities = Enumerable.Empty<NameIdentity>();

            if (personId == Guid.Empty)
                return identities;
            if (_citedPersonsNameIdentitiesDictionary == null)
                IdentifyAllPersonsNameAmbiguity();
            if (!_citedPersonsNameIdentitiesDictionary.Any())
                return identities;

            // The Guid overloads only find persons that have at least one name clash, because only
            // those become keys. Any other Id leads to the Person overload with null, which
            // returns empty.
            var person = _citedPersonsNameIdentitiesDictionary.Keys.FirstOrDefault(p => p.Id.Equals(personId));

            return GetPersonNameIdentities(person);
        }

        /// <summary>
        /// Gets the most unambiguous NameIdentity of the first provided person.
        /// </summary>
        ///
        /// <param name="person">The person whom NameIdentiy is retrieved</param>
        ///
        /// <remarks>
        /// Get a <see cref="NameIdentity"/> of the first person. Never returns null.
        /// <see cref="NameIdentity.None"/> is returned if the provided person is not cited in this citation manager.
        /// </remarks>
        ///
        /// <returns>The <see cref="NameIdentity"/> of the provided person.</returns>
        public NameIdentity GetFirstPersonNameIdentity(Person person)
        {
            var identities = GetFirstPersonNameIdentities(person);
            if (identities == null || !identities.Any())
                return NameIdentity.None;
            return identities.Max(n => n);
        }
        /// <summary>
        /// Gets the most unambiguous NameIdentity of the first person with the provided Guid.
        /// </summary>
        ///
        /// <param name="personId">The Guid of the person whom NameIdentiy is retrieved</param>
        ///
        /// <remarks>
        /// Get a <see cref="NameIdentity"/> of the first person. Never returns null.
        /// <see cref="NameIdentity.None"/> is returned if the provided person is not cited in this citation manager as the first person in a citation.
        /// </remarks>
        ///
        /// <returns>The <see cref="NameIdentity"/> of the provided person.</returns>
        public NameIdentity GetFirstPersonNameIdentity(Guid personId)
        {
            if (personId == Guid.Empty)
                return NameIdentity.None;
            if (_citedFirstPersonsNameIdentitiesDictionary == null)
                IdentifyFirstPersonsNameAmbiguity();
            if (!_citedFirstPersonsNameIdentitiesDictionary.Any())
                return NameIdentity.None;

            var person = _citedFirstPersonsNameIdentitiesDictionary.Keys.FirstOrDefault(p => p.Id.Equals(personId));

            return GetFirstPersonNameIdentity(person);
        }
        /// <summary>
        /// Gets all NameIdentities of the first provided person, excluding <see cref="NameIdentity.None"/>
        /// </summary>
        ///
        /// <param name="person">The person whom NameIdentiy is retrieved</param>
        ///
        /// <remarks>
        /// Get all <see cref="NameIdentity"/> of the first person. Never returns null.
        /// <see cref="NameIdentity.None"/> is omitted in this method. <see cref="Enumerable.Empty{TResult}"/> is returned if the provided person is not cited in this citation manager.
        /// </remarks>
        ///
        /// <returns>The <see cref="NameIdentity"/>s of the provided person.</returns>
        public IEnumerable<NameIdentity> GetFirstPersonNameIdentities(Person person)
        {
            var identities = Enumerable.Empty<NameIdentity>();

            if (person == null)
                return identities;
            if (_citedFirstPersonsNameIdentitiesDictionary == null)
                IdentifyFirstPersonsNameAmbiguity();
            if (!_citedFirstPersonsNameIdentitiesDictionary.Any())
                return identities;
            if (!_citedFirstPersonsNameIdentitiesDictionary.TryGetValue(person, out Dictionary<NameIdentity, HashSet<Person>> nameIdentities))
                return identities;

            return nameIdentities.Keys.AsEnumerable();
        }
        /// <summary>
        /// Gets all cited <see cref="NameIdentity"/> of the first person with the provided Guid, excluding <see cref="NameIdentity.None"/>.
        /// </summary>
        ///
        /// <param name="personId">The Guid of the person whom NameIdentiy are retrieved</param>
        ///
        /// <remarks>
        /// Get all <see cref="NameIdentity"/> of the first person. Never returns null.
        /// <see cref="NameIdentity.None"/> is omitted in this method. <see cref="Enumerable.Empty{TResult}"/> is returned if the provided person is not cited in this citation manager as the first person in a citation.
        /// </remarks>
        ///
        /// <returns>The <see cref="NameIdentity"/>s of the provided person.</returns>
        public IEnumerable<NameIdentity> GetFirstPersonNameIdentities(Guid personId)
        {
            var identities = Enumerable.Empty<NameIdentity>();

            if (personId == Guid.Empty)
                return identities;
            if (_citedFirstPersonsNameIdentitiesDictionary == null)
                IdentifyFirstPersonsNameAmbiguity();
            if (!_citedFirstPersonsNameIdentitiesDictionary.Any())
                return identities;

            var person = _citedFirstPersonsNameIdentitiesDictionary.Keys.FirstOrDefault(p => p.Id.Equals(personId));

            return GetFirstPersonNameIdentities(person);
        }

        /// <summary>
        /// Gets all possible name ambiguous persons with the same combination of first, middle and last name but different identities.
        /// </summary>
        ///
        /// <param name="person">The person whom persons are retrieved with equal name.</param>
        ///
        /// <remarks>
        /// Get all name ambiguous persons of the single person (com). Never returns null.
        /// <see cref="Enumerable.Empty{TResult}"/> is returned if the provided person is not cited in this citation manager or does not have any name ambiguous person.
        /// </remarks>
        ///
        /// <returns>All name ambiguous cited persons of the provided person, or empty.</returns>
        public IEnumerable<Person> GetNameAmbiguousPersons(Person person)
        {
            var persons = Enumerable.Empty<Person>();

            if (person == null)
                return persons;
            if (_citedPersonsNameIdentitiesDictionary == null)
                IdentifyAllPersonsNameAmbiguity();
            if (!_citedPersonsNameIdentitiesDictionary.Any())
                return persons;
            if (!_citedPersonsNameIdentitiesDictionary.TryGetValue(person, out Dictionary<NameIdentity, HashSet<Person>> personNameIdentitiesDictionary))
                return persons;

            // This flattens every identity set, so a partner that matches at several levels can
            // appear more than once in the result.
            return personNameIdentitiesDictionary.SelectMany(kvp => kvp.Value);
        }

        /// <summary>
        /// Gets all possible name ambiguous persons with the same combination of first, middle and last name but different identities for a given identity.
        /// </summary>
        ///
        /// <param name="person">The person whom persons are retrieved with equal name.</param>
        /// <param name="nameIdentity">The identity of the person for which name ambiguous persons should be returned.</param>
        ///
        /// <remarks>
        /// Get all name ambiguous persons of the single person for its single identity (com + identity). Never returns null.
        /// <see cref="Enumerable.Empty{TResult}"/> is returned if the provided person is not cited in this citation manager or does not have any name ambiguous person.
        /// </remarks>
        ///
        /// <returns>All name ambiguous cited persons of the provided person, or empty.</returns>
        public IEnumerable<Person> GetNameAmbiguousPersons(Person person, NameIdentity nameIdentity)
        {
            var persons = Enumerable.Empty<Person>();

            if (person == null)
                return Enumerable.Empty<Person>();
            if (_citedPersonsNameIdentitiesDictionary == null)
                IdentifyAllPersonsNameAmbiguity();
            if (!_citedPersonsNameIdentitiesDictionary.Any())
                return persons;
            if (!_citedPersonsNameIdentitiesDictionary.TryGetValue(person, out Dictionary<NameIdentity, HashSet<Person>> personNameIdentitiesDictionary))
                return persons;

            // When the identity is missing, FirstOrDefault returns a default KeyValuePair, whose
            // Value is null. The ?. then makes the result null, which is mapped to empty.
            var result = personNameIdentitiesDictionary?.Where(kvp => kvp.Key.Equals(nameIdentity)).FirstOrDefault().Value?.AsEnumerable();
            if (result == null || !result.Any())
                return persons;

            return result;
        }

        /// <summary>
        /// Gets all possible name ambiguous persons with the same combination of first, middle and last name but different identities for a given set of identities.
        /// </summary>
        ///
        /// <param name="person">The person whom persons are retrieved with equal name.</param>
        /// <param name="nameIdentities">The set of identities of the person for which name ambiguous persons should be returned.</param>
        ///
        /// <remarks>
        /// Get all name ambiguous persons of the single person for all provided identities (com + a set of identities). Never returns null.
        /// <see cref="Enumerable.Empty{TResult}"/> is returned if the provided person is not cited in this citation manager or does not have any name ambiguous person.
        /// <see cref="Enumerable.Empty{TResult}"/> is returned if the provided set of identities is empty.
        /// If a provided identity is not part of the person's identities it just won't return name ambiguous persons of this particular identity.
        /// </remarks>
        ///
        /// <returns>All name ambiguous cited persons of the provided person, or empty.</returns>
        public IEnumerable<Person> GetNameAmbiguousPersons(Person person, IEnumerable<NameIdentity> nameIdentities)
        {
            var persons = Enumerable.Empty<Person>();

            if (person == null)
                return Enumerable.Empty<Person>();
            if (_citedPersonsNameIdentitiesDictionary == null)
                IdentifyAllPersonsNameAmbiguity();
            if (!_citedPersonsNameIdentitiesDictionary.Any())
                return persons;
            if (!_citedPersonsNameIdentitiesDictionary.TryGetValue(person, out Dictionary<NameIdentity, HashSet<Person>> personNameIdentitiesDictionary))
                return persons;

            // A null nameIdentities would make Contains throw while the result is evaluated. An
            // empty set matches nothing, so the result is empty.
            var result = personNameIdentitiesDictionary?.Where(kvp => nameIdentities.Contains(kvp.Key)).SelectMany(kvp => kvp.Value);
            if (result == null || !result.Any())
                return persons;

            return result;
        }

        /// <summary>
        /// Gets all possible name ambiguous persons with the same combination of first, middle and last name but different identities.
        /// </summary>
        ///
        /// <param name="personId">The Guid of the person whom persons are retrieved with equal name.</param>
        ///
        /// <remarks>
        /// Get all name ambiguous persons of the single person (com). Never returns null.
        /// <see cref="Enumerable.Empty{TResult}"/> is returned if the provided person is not cited in this citation manager or does not have any name ambiguous person.
        /// </remarks>
        ///
        /// <returns>All name ambiguous cited persons of the provided person, or empty.</returns>
        public IEnumerable<Person> GetNameAmbiguousPersons(Guid personId)
        {
            var persons = Enumerable.Empty<Person>();

            if (personId == Guid.Empty)
                return persons;
            if (_citedPersonsNameIdentitiesDictionary == null)
                IdentifyAllPersonsNameAmbiguity();
            if (!_citedPersonsNameIdentitiesDictionary.Any())
                return persons;

            var person = _citedPersonsNameIdentitiesDictionary.Keys.FirstOrDefault(p => p.Id.Equals(personId));

            return GetNameAmbiguousPersons(person);
        }

        /// <summary>
        /// Gets all possible name ambiguous persons with the same combination of first, middle and last name but different identities for a given identity.
        /// </summary>
        ///
        /// <param name="personId">The Guid of the person whom persons are retrieved with equal name.</param>
        /// <param name="nameIdentity">The identity of the person for which name ambiguous persons should be returned.</param>
        ///
        /// <remarks>
        /// Get all name ambiguous persons of the single person for its single identity (com + identity). Never returns null.
        /// <see cref="Enumerable.Empty{TResult}"/> is returned if the provided person is not cited in this citation manager or does not have any name ambiguous person.
        /// </remarks>
        ///
        /// <returns>All name ambiguous cited persons of the provided person, or empty.</returns>
        public IEnumerable<Person> GetNameAmbiguousPersons(Guid personId, NameIdentity nameIdentity)
        {
            var persons = Enumerable.Empty<Person>();

            if (personId == Guid.Empty)
                return persons;
            if (_citedPersonsNameIdentitiesDictionary == null)
                IdentifyAllPersonsNameAmbiguity();
            if (!_citedPersonsNameIdentitiesDictionary.Any())
                return persons;

            var person = _citedPersonsNameIdentitiesDictionary.Keys.FirstOrDefault(p => p.Id.Equals(personId));

            return GetNameAmbiguousPersons(person, nameIdentity);
        }

        /// <summary>
        /// Gets all possible name ambiguous persons with the same combination of first, middle and last name but different identities for a given set of identities.
        /// </summary>
        ///
        /// <param name="personId">The Guid of the person whom persons are retrieved with equal name.</param>
        /// <param name="nameIdentities">The set of identities of the person for which name ambiguous persons should be returned.</param>
        ///
        /// <remarks>
        /// Get all name ambiguous persons of the single person for all provided identities (com + a set of identities). Never returns null.
        /// <see cref="Enumerable.Empty{TResult}"/> is returned if the provided person is not cited in this citation manager or does not have any name ambiguous person.
        /// <see cref="Enumerable.Empty{TResult}"/> is returned if the provided set of identities is empty.
        /// If a provided identity is not part of the person's identities it just won't return name ambiguous persons of this particular identity.
        /// </remarks>
        ///
        /// <returns>All name ambiguous cited persons of the provided person, or empty.</returns>
        public IEnumerable<Person> GetNameAmbiguousPersons(Guid personId, IEnumerable<NameIdentity> nameIdentities)
        {
            var persons = Enumerable.Empty<Person>();

            if (personId == Guid.Empty)
                return persons;
            if (_citedPersonsNameIdentitiesDictionary == null)
                IdentifyAllPersonsNameAmbiguity();
            if (!_citedPersonsNameIdentitiesDictionary.Any())
                return persons;

            var person = _citedPersonsNameIdentitiesDictionary.Keys.FirstOrDefault(p => p.Id.Equals(personId));

            return GetNameAmbiguousPersons(person, nameIdentities);
        }

        /// <summary>
        /// Gets all possible name ambiguous first persons with the same combination of first, middle and last name but different identities.
        /// Collection also contains the first person itself.
        /// </summary>
        ///
        /// <param name="person">The person whom persons are retrieved with equal name.</param>
        ///
        /// <remarks>
        /// Get all name ambiguous first persons of the single person (com). Never returns null.
        /// <see cref="Enumerable.Empty{TResult}"/> is returned if the provided person is not cited in this citation manager or does not have any name ambiguous person.
        /// </remarks>
        ///
        /// <returns>All name ambiguous cited persons of the provided person, or empty.</returns>
        public IEnumerable<Person> GetNameAmbiguousFirstPersons(Person person)
        {
            var persons = Enumerable.Empty<Person>();

            if (person == null)
                return persons;
            if (_citedFirstPersonsNameIdentitiesDictionary == null)
                IdentifyFirstPersonsNameAmbiguity();
            if (!_citedFirstPersonsNameIdentitiesDictionary.Any())
                return persons;
            if (!_citedFirstPersonsNameIdentitiesDictionary.TryGetValue(person, out Dictionary<NameIdentity, HashSet<Person>> firstPersonsNameIdentitiesDictionary))
                return persons;

            return firstPersonsNameIdentitiesDictionary.SelectMany(kvp => kvp.Value);
        }

        /// <summary>
        /// Gets all possible name ambiguous first persons with the same combination of first, middle and last name but different identities for a given identity.
        /// Collection also contains the first person itself.
        /// </summary>
        ///
        /// <param name="person">The person whom persons are retrieved with equal name.</param>
        /// <param name="nameIdentity">The identity of the person for which name ambiguous persons should be returned.</param>
        ///
        /// <remarks>
        /// Get all name ambiguous first persons of the single person for its single identity (com + identity). Never returns null.
        /// <see cref="Enumerable.Empty{TResult}"/> is returned if the provided person is not cited in this citation manager or does not have any name ambiguous person.
        /// </remarks>
        ///
        /// <returns>All name ambiguous cited persons of the provided person, or empty.</returns>
        public IEnumerable<Person> GetNameAmbiguousFirstPersons(Person person, NameIdentity nameIdentity)
        {
            var persons = Enumerable.Empty<Person>();

            if (person == null)
                return Enumerable.Empty<Person>();
            if (_citedFirstPersonsNameIdentitiesDictionary == null)
                IdentifyFirstPersonsNameAmbiguity();
            if (!_citedFirstPersonsNameIdentitiesDictionary.Any())
                return persons;
            if (!_citedFirstPersonsNameIdentitiesDictionary.TryGetValue(person, out Dictionary<NameIdentity, HashSet<Person>> firstPersonsNameIdentitiesDictionary))
                return persons;

            var result = firstPersonsNameIdentitiesDictionary?.Where(kvp => kvp.Key.Equals(nameIdentity)).FirstOrDefault().Value?.AsEnumerable();
            if (result == null || !result.Any())
                return persons;

            return result;
        }

        /// <summary>
        /// Gets all possible name ambiguous first persons with the same combination of first, middle and last name but different identities for a given set of identities.
        /// Collection also contains the first person itself.
        /// </summary>
        ///
        /// <param name="person">The person whom persons are retrieved with equal name.</param>
        /// <param name="nameIdentities">The set of identities of the person for which name ambiguous persons should be returned.</param>
        ///
        /// <remarks>
        /// Get all name ambiguous firstpersons of the single person for all provided identities (com + a set of identities). Never returns null.
        /// <see cref="Enumerable.Empty{TResult}"/> is returned if the provided person is not cited in this citation manager or does not have any name ambiguous person.
        /// <see cref="Enumerable.Empty{TResult}"/> is returned if the provided set of identities is empty.
        /// If a provided identity is not part of the person's identities it just won't return name ambiguous persons of this particular identity.
        /// </remarks>
        ///
        /// <returns>All name ambiguous cited persons of the provided person, or empty.</returns>
        public IEnumerable<Person> GetNameAmbiguousFirstPersons(Person person, IEnumerable<NameIdentity> nameIdentities)
        {
            var persons = Enumerable.Empty<Person>();

            if (person == null)
                return Enumerable.Empty<Person>();
            if (_citedFirstPersonsNameIdentitiesDictionary == null)
                IdentifyFirstPersonsNameAmbiguity();
            if (!_citedFirstPersonsNameIdentitiesDictionary.Any())
                return persons;
            if (!_citedFirstPersonsNameIdentitiesDictionary.TryGetValue(person, out Dictionary<NameIdentity, HashSet<Person>> firstPersonsNameIdentitiesDictionary))
                return persons;

            var result = firstPersonsNameIdentitiesDictionary?.Where(kvp => nameIdentities.Contains(kvp.Key)).SelectMany(kvp => kvp.Value);
            if (result == null || !result.Any())
                return persons;

            return result;
        }

        /// <summary>
        /// Gets all possible name ambiguous first persons with the same combination of first, middle and last name but different identities.
        /// Collection also contains the first person itself.
        /// </summary>
        ///
        /// <param name="personId">The Guid of the person whom persons are retrieved with equal name.</param>
        ///
        /// <remarks>
        /// Get all name ambiguous persons of the single person (com). Never returns null.
        /// <see cref="Enumerable.Empty{TResult}"/> is returned if the provided person is not cited in this citation manager or does not have any name ambiguous person.
        /// </remarks>
        ///
        /// <returns>All name ambiguous cited persons of the provided person, or empty.</returns>
        public IEnumerable<Person> GetNameAmbiguousFirstPersons(Guid personId)
        {
            var persons = Enumerable.Empty<Person>();

            if (personId == Guid.Empty)
                return persons;
            if (_citedFirstPersonsNameIdentitiesDictionary == null)
                IdentifyFirstPersonsNameAmbiguity();
            if (!_citedFirstPersonsNameIdentitiesDictionary.Any())
                return persons;

            var person = _citedFirstPersonsNameIdentitiesDictionary.Keys.FirstOrDefault(p => p.Id.Equals(personId));

            return GetNameAmbiguousFirstPersons(person);
        }

        /// <summary>
        /// Gets all possible name ambiguous first persons with the same combination of first, middle and last name but different identities for a given identity.
        /// Collection also contains the first person itself.
        /// </summary>
        ///
        /// <param name="personId">The Guid of the person whom persons are retrieved with equal name.</param>
        /// <param name="nameIdentity">The identity of the person for which name ambiguous persons should be returned.</param>
        ///
        /// <remarks>
        /// Get all name ambiguous persons of the single person for its single identity (com + identity). Never returns null.
        /// <see cref="Enumerable.Empty{TResult}"/> is returned if the provided person is not cited in this citation manager or does not have any name ambiguous person.
        /// </remarks>
        ///
        /// <returns>All name ambiguous cited persons of the provided person, or empty.</returns>
        public IEnumerable<Person> GetNameAmbiguousFirstPersons(Guid personId, NameIdentity nameIdentity)
        {
            var persons = Enumerable.Empty<Person>();

            if (personId == Guid.Empty)
                return persons;
            if (_citedFirstPersonsNameIdentitiesDictionary == null)
                IdentifyFirstPersonsNameAmbiguity();
            if (!_citedFirstPersonsNameIdentitiesDictionary.Any())
                return persons;

            var person = _citedFirstPersonsNameIdentitiesDictionary.Keys.FirstOrDefault(p => p.Id.Equals(personId));

            return GetNameAmbiguousFirstPersons(person, nameIdentity);
        }

        /// <summary>
        /// Gets all possible name ambiguous persons with the same combination of first, middle and last name but different identities for a given set of identities.
        /// Collection also contains the first person itself.
        /// </summary>
        ///
        /// <param name="personId">The Guid of the person whom persons are retrieved with equal name.</param>
        /// <param name="nameIdentities">The set of identities of the person for which name ambiguous persons should be returned.</param>
        ///
        /// <remarks>
        /// Get all name ambiguous persons of the single person for all provided identities (com + a set of identities). Never returns null.
        /// <see cref="Enumerable.Empty{TResult}"/> is returned if the provided person is not cited in this citation manager or does not have any name ambiguous person.
        /// <see cref="Enumerable.Empty{TResult}"/> is returned if the provided set of identities is empty.
        /// If a provided identity is not part of the person's identities it just won't return name ambiguous persons of this particular identity.
        /// </remarks>
        ///
        /// <returns>All name ambiguous cited persons of the provided person, or empty.</returns>
        public IEnumerable<Person> GetNameAmbiguousFirstPersons(Guid personId, IEnumerable<NameIdentity> nameIdentities)
        {
            var persons = Enumerable.Empty<Person>();

            if (personId == Guid.Empty)
                return persons;
            if (_citedFirstPersonsNameIdentitiesDictionary == null)
                IdentifyFirstPersonsNameAmbiguity();
            if (!_citedFirstPersonsNameIdentitiesDictionary.Any())
                return persons;

            var person = _citedFirstPersonsNameIdentitiesDictionary.Keys.FirstOrDefault(p => p.Id.Equals(personId));

            return GetNameAmbiguousFirstPersons(person, nameIdentities);
        }

        /// <summary>
        /// Reports bibliography entries whose NoBib is null, which happens when the same reference
        /// was cited once with NoBib and once without.
        /// </summary>
        public ReadOnlyCollection<ConflictingNoBibParameter> GetConflictingNoBibParameters()
        {
            var list = new List<ConflictingNoBibParameter>();
            foreach (var bibliographyCitation in BibliographyCitations)
            {
                if (!bibliographyCitation.NoBib.HasValue)
                    list.Add(new ConflictingNoBibParameter(bibliographyCitation));
            }
            return list.AsReadOnly();
        }

        /// <summary>
        /// Recalculates the bibliography group
        /// </summary>
        ///
        /// <param name="referenceLookup">Function to retrieve referece for bibliography citation (allows simulating grouping of reference that currently are not part of the AppData).
        /// If the argument has a value of null, a default function is used, which is simply returning the Citation.Reference property value.
        /// </param>
        public void RefreshBibliographyGrouping(Func<BibliographyCitation, Reference> referenceLookup = null)
        {
            // Does nothing without a grouping set, when grouping is suppressed, or when there are
            // no entries. In those cases the cached results are kept.
            if (GroupingSet == null ||
                SuppressGrouping ||
                BibliographyCitations == null || !BibliographyCitations.Any()
                )
                return;
            if (referenceLookup == null)
                referenceLookup = bc => bc.Reference;

            _groupingResults = GroupingSet.Group(BibliographyCitations, referenceLookup);
        }

        /// <summary>
        /// Asks every in-text, footnote and bibliography citation to pick its template again.
        /// </summary>
        public void ResetAllTemplates()
        {
            Action<Citation> resetTemplate = delegate (Citation item)
            {
                item.RefreshTemplateForCitation();
            };

            InTextCitations.ForEach(resetTemplate);
            FootnoteCitations.ForEach(resetTemplate);
            BibliographyCitations.ForEach(resetTemplate);
        }

        /// <summary>
        /// Fills the all-persons tables, then the first-person tables, then the multiple-citation
        /// data. Calling this rebuilds the lazily built tables even when they already exist.
        /// </summary>
        internal void IdentifyNameAmbiguity()
        {
            IdentifyAllPersonsNameAmbiguity();
            IdentifyFirstPersonsNameAmbiguity();
            IdentifyNameAmbiguityInMultipleCitations();
        }

        /// <summary>
        /// Collects every distinct author, editor or organization of the bibliography references
        /// and of their parent references, sorted by last name. From them it builds the last-name
        /// and organization-abbreviation ambiguity tables and the name identity map. The getters
        /// and the Is...Ambiguous methods call this lazily the first time they need it.
        /// </summary>
        internal void IdentifyAllPersonsNameAmbiguity()
        {
            _citedPersons = BibliographyCitations.Where(citation => citation.Reference != null
                                                            && citation.Reference.AuthorsOrEditorsOrOrganizations != null
                                                            && citation.Reference.AuthorsOrEditorsOrOrganizations.Any())
                                                 .SelectMany(citation => citation.Reference.AuthorsOrEditorsOrOrganizations, (citation, person) => new { citation, person })
                                                 .Where(a => a.person != null)
                                                 .Select(a => a.person)
                                                 .Union(BibliographyCitations.Where(citation => citation.Reference != null
                                                                                    && citation.Reference.ParentReference != null
                                                                                    && citation.Reference.ParentReference.AuthorsOrEditorsOrOrganizations.Any())
                                                 .SelectMany(citation => citation.Reference.ParentReference.AuthorsOrEditorsOrOrganizations, (citation, person) => new { citation, person })
                                                 .Where(a => a.person != null)
                                                 .Select(a => a.person))
                                                 .Distinct()
                                                 .OrderBy(item => item.LastName);

            // A last name counts as ambiguous when two or more distinct persons carry it, whatever
            // their other name parts are.
            _citedPersonLastNameAmbiguityDictionary = _citedPersons
                .GroupBy(person => person.LastName)
                .Select(g => new { LastName = g.Key, IsAmbiguous = g.Count() > 1 })
                .ToDictionary(g => g.LastName, g => g.IsAmbiguous);

            // Only organizations that have a non-blank abbreviation are counted. Two or more with
            // the same abbreviation make it ambiguous.
            _citedOrganizationAbbreviationAmbiguityDictionary = _citedPersons
                .Where(person => person.IsOrganization && !string.IsNullOrWhiteSpace(person.Abbreviation))
                .GroupBy(person => person.Abbreviation)
                .Select(g => new { Abbreviation = g.Key, IsAmbiguous = g.Count() > 1 })
                .ToDictionary(g => g.Abbreviation, g => g.IsAmbiguous);

            _citedPersonsNameIdentitiesDictionary = new Dictionary<Person, Dictionary<NameIdentity, HashSet<Person>>>();
            PopulatePersonNameIdentitiesDictionary(_citedPersons, ref _citedPersonsNameIdentitiesDictionary);
        }

        /// <summary>
        /// Does the same as IdentifyAllPersonsNameAmbiguity, but only for the first person of each
        /// reference and of its parent. Editors and co-authors further down the list therefore
        /// cannot make a first person ambiguous. The result is sorted by Id.
        /// </summary>
        internal void IdentifyFirstPersonsNameAmbiguity()
        {
            _citedFirstPersons = BibliographyCitations.Where(citation => citation.Reference != null
                                                                         && citation.Reference.AuthorsOrEditorsOrOrganizations != null
                                                                         && citation.Reference.AuthorsOrEditorsOrOrganizations.Any()
                                                                         && citation.Reference.AuthorsOrEditorsOrOrganizations.FirstOrDefault() != null)
                                                      .Select(citation => citation.Reference.AuthorsOrEditorsOrOrganizations.First())
                                                      .Union(BibliographyCitations.Where(citation => citation.Reference != null
                                                                                                     && citation.Reference.ParentReference != null
                                                                                                     && citation.Reference.ParentReference.AuthorsOrEditorsOrOrganizations != null
                                                                                                     && citation.Reference.ParentReference.AuthorsOrEditorsOrOrganizations.Any()
                                                                                                     && citation.Reference.ParentReference.AuthorsOrEditorsOrOrganizations.FirstOrDefault() != null)
                                                       .Select(citation => citation.Reference.ParentReference.AuthorsOrEditorsOrOrganizations.First()))
                                                       .Distinct()
                                                       .OrderBy(item => item.Id);

            _citedFirstPersonLastNameAmbiguityDictionary = _citedFirstPersons
                .GroupBy(person => person.LastName)
                .Select(g => new { LastName = g.Key, IsAmbiguous = g.Count() > 1 })
                .ToDictionary(g => g.LastName, g => g.IsAmbiguous);

            _citedFirstPersonsNameIdentitiesDictionary = new Dictionary<Person, Dictionary<NameIdentity, HashSet<Person>>>();
            PopulatePersonNameIdentitiesDictionary(_citedFirstPersons, ref _citedFirstPersonsNameIdentitiesDictionary);
        }

        /// <summary>
        /// Each multiple citation works out its own ambiguity. It is skipped when there are none.
        /// </summary>
        internal void IdentifyNameAmbiguityInMultipleCitations()
        {
            if (MultipleCitations == null || !MultipleCitations.Any())
                return;

            MultipleCitations.ForEach(multipleCitation => multipleCitation.IdentifyNameAmbiguity());
        }

        /// <summary>
        /// Pairs every two cited persons that share a last name and records, in both directions,
        /// the closest name match found, as a NameIdentity. Organizations are skipped, and groups
        /// with only one person produce no entries.
        /// </summary>
        internal void PopulatePersonNameIdentitiesDictionary(IEnumerable<Person> distinctCitedPersons, ref Dictionary<Person, Dictionary<NameIdentity, HashSet<Person>>> personNameIdentitiesDictionary)
        {
            foreach (var lastNameGroup in distinctCitedPersons
                      .GroupBy(person => person.LastName)
                      .Select(g => new { LastName = g.Key, Persons = g.AsEnumerable() }))
            {
                // A last name held by one person cannot clash with anything, so only groups of 2
                // or more are paired.
                if (lastNameGroup == null || lastNameGroup.Persons == null || !lastNameGroup.Persons.Any() || lastNameGroup.Persons.Count() <= 1)
                    continue;

                // Keeping only pairs where person1.Id is less than person2.Id visits each
                // unordered pair once and never pairs a person with itself. For 3 persons this
                // gives 3 pairs, not 9.
                foreach (var pair in lastNameGroup.Persons.SelectMany(person1 => lastNameGroup.Persons, (person1, person2) => new { person1, person2 }).Where(a => a.person1.Id.CompareTo(a.person2.Id) < 0).Select(a => Tuple.Create(a.person1, a.person2)))
                {
                    var person1 = pair.Item1;
                    var person2 = pair.Item2;
                    // The base level when the last names match. Later checks raise it to a more
                    // specific level. Note that the first-name branches overwrite a prefix result
                    // that was set before them.
                    var identity = NameIdentity.LastName;

                    if (!person1.IsOrganization && !person2.IsOrganization)
                    {
                        var person1HasPrefix = !string.IsNullOrEmpty(person1.Prefix);
                        var person1Prefix = person1.Prefix;
                        var person2HasPrefix = !string.IsNullOrEmpty(person2.Prefix);
                        var person2Prefix = person2.Prefix;

                        var person1HasFirstName = !string.IsNullOrEmpty(person1.FirstName);
                        var person1FirstName = person1.FirstName;
                        var person1FirstNameInitial = person1.GetFirstNameInitials();
                        var person2HasFirstName = !string.IsNullOrEmpty(person2.FirstName);
                        var person2FirstName = person2.FirstName;
                        var person2FirstNameInitial = person2.GetFirstNameInitials();

                        var person1HasMiddleName = !string.IsNullOrEmpty(person1.MiddleName);
                        var person1MiddleName = person1.MiddleName;
                        var person1MiddleNameInitial = person1.GetMiddleNameInitials();
                        var person2HasMiddleName = !string.IsNullOrEmpty(person2.MiddleName);
                        var person2MiddleName = person2.MiddleName;
                        var person2MiddleNameInitial = person2.GetMiddleNameInitials();

                        if (person1HasPrefix && person2HasPrefix)
                        {
                            if (person1Prefix.Equals(person2Prefix, StringComparison.OrdinalIgnoreCase))
                                identity = NameIdentity.LastNamePrefix;
                        }
                        else if (!person1HasPrefix && person2HasPrefix)
                        {
                            // do nothing
                        }

                        // The first names are compared before the middle names, and a middle-name
                        // match only raises a level that a first-name match has already set. For
                        // example, "Anna Maria" and "Anne Maria" share the initial "A", which
                        // gives LastNameFirstNameInitial, and the same middle name raises it to
                        // LastNameFirstNameInitialMiddleNameFull.
                        if (person1HasFirstName && person2HasFirstName)
                        {
                            if (person1FirstName.Equals(person2FirstName, StringComparison.OrdinalIgnoreCase))
                            {
                                identity = NameIdentity.LastNameFirstNameFull;
                                if (person1HasMiddleName && person2HasMiddleName)
                                {
                                    if (person1MiddleName.Equals(person2MiddleName, StringComparison.OrdinalIgnoreCase))
                                        identity = NameIdentity.LastNameFirstNameFullMiddleNameFull;
                                    else if (person1MiddleNameInitial.Equals(person2MiddleNameInitial, StringComparison.OrdinalIgnoreCase))
                                        identity = NameIdentity.LastNameFirstNameFullMiddleNameInitial;
                                }
                            }
                            else if (person1FirstNameInitial.Equals(person2FirstNameInitial, StringComparison.OrdinalIgnoreCase))
                            {
                                identity = NameIdentity.LastNameFirstNameInitial;
                                if (person1HasMiddleName && person2HasMiddleName)
                                {
                                    if (person1MiddleName.Equals(person2MiddleName, StringComparison.OrdinalIgnoreCase))
                                        identity = NameIdentity.LastNameFirstNameInitialMiddleNameFull;
                                    else if (person1MiddleNameInitial.Equals(person2MiddleNameInitial, StringComparison.OrdinalIgnoreCase))
                                        identity = NameIdentity.LastNameFirstNameInitialMiddleNameInitial;
                                }
                            }
                        }
                        else if (!person1HasFirstName && person1HasMiddleName && person2HasFirstName)
                        {
                            if (person1MiddleName.Equals(person2FirstName, StringComparison.OrdinalIgnoreCase))
                                identity = NameIdentity.LastNameFirstNameFull;
                            else if (person1MiddleNameInitial.Equals(person2FirstNameInitial, StringComparison.OrdinalIgnoreCase))
                                identity = NameIdentity.LastNameFirstNameInitial;
                        }
                        else if (person1HasFirstName && !person2HasFirstName && person2HasMiddleName)
                        {
                            if (person1.FirstName.Equals(person2.MiddleName, StringComparison.OrdinalIgnoreCase))
                                identity = NameIdentity.LastNameFirstNameFull;
                            else if (person1.FirstName.Substring(0, 1).Equals(person2.MiddleName.Substring(0, 1), StringComparison.OrdinalIgnoreCase))
                                identity = NameIdentity.LastNameFirstNameInitial;
                        }
                        else if (!person1HasFirstName && person1HasMiddleName && !person2HasFirstName && person2HasMiddleName)
                        {
                            if (person1.MiddleName.Equals(person2.MiddleName, StringComparison.OrdinalIgnoreCase))
                                identity = NameIdentity.LastNameFirstNameFull;
                            else if (person1.MiddleName.Substring(0, 1).Equals(person2.MiddleName.Substring(0, 1)))
                                identity = NameIdentity.LastNameFirstNameInitial;
                        }


                        // Adds the identity in both directions, so a lookup for either person
                        // finds the other one.
                        AddNameIdentity(person1, person2, identity, ref personNameIdentitiesDictionary);
                        AddNameIdentity(person2, person1, identity, ref personNameIdentitiesDictionary);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the highest NameIdentity seen for each person, relying on the enum order where a
        /// larger value means a closer match.
        /// </summary>
        private void IncreaseNameIdentity(Person person, NameIdentity nameIdentity, ref Dictionary<Person, NameIdentity> dictionary)
        {
            if (person == null)
                return;

            if (dictionary == null)
                dictionary = new Dictionary<Person, NameIdentity>();

            if (!dictionary.ContainsKey(person))
            {
                dictionary.Add(person, nameIdentity);
            }
            else
            {
                if (dictionary[person] < nameIdentity)
                    dictionary[person] = nameIdentity;
            }
        }

        /// <summary>
        /// Files nameIdenticalPerson under the given identity of person and creates the nested
        /// dictionary and set as needed. HashSet ignores duplicates. A null partner or
        /// NameIdentity.None is ignored, which is why the getters never report None.
        /// </summary>
        private void AddNameIdentity(Person person, Person nameIdenticalPerson, NameIdentity nameIdentity, ref Dictionary<Person, Dictionary<NameIdentity, HashSet<Person>>> dictionary)
        {
            if (person == null)
                return;
            if (nameIdenticalPerson == null || nameIdentity == NameIdentity.None)
                return;

            if (dictionary == null)
                dictionary = new Dictionary<Person, Dictionary<NameIdentity, HashSet<Person>>>();

            if (!dictionary.ContainsKey(person))
            {
                // The guard above has already returned for this case, so this branch never runs
                // and the else branch always does.
                if (nameIdenticalPerson == null && nameIdentity == NameIdentity.None)
                {
                    dictionary.Add(person, new Dictionary<NameIdentity, HashSet<Person>>() { { nameIdentity, new HashSet<Person>() } });
                }
                else
                {
                    dictionary.Add(person, new Dictionary<NameIdentity, HashSet<Person>>() { { nameIdentity, new HashSet<Person>() { nameIdenticalPerson } } });
                }
            }
            else
            {
                if (!dictionary[person].ContainsKey(nameIdentity))
                {
                    dictionary[person].Add(nameIdentity, new HashSet<Person>() { nameIdenticalPerson });
                }
                else
                {
                    dictionary[person][nameIdentity].Add(nameIdenticalPerson);
                }
            }
        }

        /// <summary>
        /// Numbers the bibliography entries from 1 in collection order. Both branches currently
        /// write the same value, with a second part of 0.
        /// </summary>
        internal void IdentifyIndexInBibliography()
        {
            int index = 0;
            foreach (var bibliographyCitation in BibliographyCitations)
            {
                index++;
                if (bibliographyCitation.HasMergedReferences)
                {
                    bibliographyCitation.IndexInBibliography = new IndexInBibliography(index, 0);
                }
                else
                {
                    bibliographyCitation.IndexInBibliography = new IndexInBibliography(index, 0);
                }
            }
        }

        /// <summary>
        /// Walks the footnotes in document order. The first footnote for a reference is the
        /// original, and later ones are marked as repeats. Each repeat links to the previous
        /// footnote for the same reference: the original for the first repeat, then the latest
        /// repeat. Each repeat also takes the original's footnote index.
        /// </summary>
        internal void IdentifyRepeatingFootnotes()
        {
            var identifiedFootnoteCitations = new CitationKeyedCollection<FootnoteCitation>();
            var repeatingFootnoteCitations = new CitationKeyedCollection<FootnoteCitation>();

            foreach (var footnoteCitation in FootnoteCitations)
            {
                var referenceId = footnoteCitation.Reference.Id;

                var duplicatedFootNoteCitation = identifiedFootnoteCitations.GetItem(referenceId);
                if (duplicatedFootNoteCitation != null)
                {
                    footnoteCitation.IsRepeatingFootnote = true;
                    footnoteCitation.IsRepeatingPlaceholderCitation = true;
                    footnoteCitation.FirstCitationFootnoteIndex = duplicatedFootNoteCitation.FootnoteIndex;

                    var previousFootnoteReference = repeatingFootnoteCitations.GetItem(referenceId);
                    if (previousFootnoteReference == null)
                    {
                        footnoteCitation.PreviousRepeatingFootnoteCitation = duplicatedFootNoteCitation;
                        repeatingFootnoteCitations.Add(footnoteCitation);
                    }
                    else
                    {
                        footnoteCitation.PreviousRepeatingFootnoteCitation = previousFootnoteReference;
                        // Replace keeps only the latest repeat for each reference Id, so the next
                        // repeat links to it, forming a chain back to the original.
                        repeatingFootnoteCitations.Replace(footnoteCitation);
                    }
                }
                else
                {
                    footnoteCitation.IsRepeatingFootnote = false;
                    identifiedFootnoteCitations.Add(footnoteCitation);
                    footnoteCitation.FirstCitationFootnoteIndex = footnoteCitation.FootnoteIndex;
                }
            }

            // A footnote is unique only if its reference never appeared again in a later footnote.
            foreach (var item in identifiedFootnoteCitations)
                item.IsUniqueFootnote = !repeatingFootnoteCitations.Contains(item.Reference.Id);
        }

        /// <summary>
        /// Does the same as IdentifyRepeatingFootnotes for in-text citations, but without any
        /// footnote index bookkeeping.
        /// </summary>
        internal void IdentifyRepeatingInTextCitations()
        {
            var identifiedInTextCitations = new CitationKeyedCollection<InTextCitation>();
            var repeatingInTextCitations = new CitationKeyedCollection<InTextCitation>();

            foreach (var inTextCitation in InTextCitations)
            {
                var referenceId = inTextCitation.Reference.Id;

                var duplicatedInTextCitation = identifiedInTextCitations.GetItem(referenceId);
                if (duplicatedInTextCitation != null)
                {
                    inTextCitation.IsRepeatingInTextCitation = true;
                    inTextCitation.IsRepeatingPlaceholderCitation = true;

                    var previousInTextReference = repeatingInTextCitations.GetItem(referenceId);
                    if (previousInTextReference == null)
                    {
                        inTextCitation.PreviousRepeatingInTextCitation = duplicatedInTextCitation;
                        repeatingInTextCitations.Add(inTextCitation);
                    }
                    else
                    {
                        inTextCitation.PreviousRepeatingInTextCitation = previousInTextReference;
                        repeatingInTextCitations.Replace(inTextCitation);
                    }
                }
                else
                {
                    inTextCitation.IsRepeatingInTextCitation = false;
                    identifiedInTextCitations.Add(inTextCitation);
                }
            }

            foreach (var item in identifiedInTextCitations)
                item.IsUniqueInTextCitation = !repeatingInTextCitations.Contains(item.Reference.Id);
        }

        /// <summary>
        /// Links repeats across all placeholder citations, footnote and in-text together. Citations
        /// already flagged as repeating by the two methods above keep that flag. This means those
        /// methods must run first.
        /// </summary>
        internal void IdentifyRepeatingPlaceholderCitations()
        {
            var identifiedPlaceholderCitations = new CitationKeyedCollection<PlaceholderCitation>();
            var repeatingPlaceholderCitations = new CitationKeyedCollection<PlaceholderCitation>();

            foreach (var placeholderCitation in PlaceholderCitations)
            {
                var referenceId = placeholderCitation.Reference.Id;

                var duplicatedPlaceholderCitation = identifiedPlaceholderCitations.GetItem(referenceId);
                // A citation already flagged as repeating becomes the first seen for its reference
                // if none has been seen yet, so a repeat in one collection can be the anchor for
                // the combined chain.
                if (placeholderCitation.IsRepeatingPlaceholderCitation)
                {
                    if (duplicatedPlaceholderCitation == null)
                    {
                        identifiedPlaceholderCitations.Add(placeholderCitation);
                    }
                    else
                    {
                        var previousPlaceholderReference = repeatingPlaceholderCitations.GetItem(referenceId);
                        if (previousPlaceholderReference == null)
                        {
                            placeholderCitation.PreviousRepeatingPlaceholderCitation = duplicatedPlaceholderCitation;
                            repeatingPlaceholderCitations.Add(placeholderCitation);
                        }
                        else
                        {
                            placeholderCitation.PreviousRepeatingPlaceholderCitation = previousPlaceholderReference;
                            repeatingPlaceholderCitations.Replace(placeholderCitation);
                        }
                    }
                }
                else
                {
                    if (duplicatedPlaceholderCitation != null)
                    {
                        placeholderCitation.IsRepeatingPlaceholderCitation = true;
                        var previousPlaceholderReference = repeatingPlaceholderCitations.GetItem(referenceId);
                        if (previousPlaceholderReference == null)
                        {
                            placeholderCitation.PreviousRepeatingPlaceholderCitation = duplicatedPlaceholderCitation;
                            repeatingPlaceholderCitations.Add(placeholderCitation);
                        }
                        else
                        {
                            placeholderCitation.PreviousRepeatingPlaceholderCitation = previousPlaceholderReference;
                            repeatingPlaceholderCitations.Replace(placeholderCitation);
                        }
                    }
                    else
                    {
                        placeholderCitation.IsRepeatingPlaceholderCitation = false;
                        identifiedPlaceholderCitations.Add(placeholderCitation);
                    }
                }
            }

            foreach (var item in identifiedPlaceholderCitations)
                item.IsUniquePlaceholderCitation = !repeatingPlaceholderCitations.Contains(item.Reference.Id);
        }

        /// <summary>
        /// Groups printed bibliography entries by the text of their author list, and by that text
        /// plus the resolved year, and flags the entries that share a group. Entries with no
        /// authors, or with no year in the year-based case, are set to false directly.
        /// </summary>
        internal void IdentifyBibliographyCitationsWithOtherCitationsBySameAuthorsEditorsOrOrganisations()
        {
            var citationsByReferenceAuthorsAndEditorsDictionary = new Dictionary<string, List<BibliographyCitation>>();
            var citationsByReferenceAuthorsAndEditorsAndYearDictionary = new Dictionary<string, List<BibliographyCitation>>();

            foreach (var citation in BibliographyCitations)
            {
                if (citation == null || citation.Reference == null)
                    continue;

                if (!citation.NoBib.GetValueOrDefault())
                {
                    var authorsAndEditorsOrOrganizations = citation.Reference.AuthorsOrEditorsOrOrganizations;
                    var yearResolved = citation.Reference.YearResolved;

                    var authorsAndEditorsAndYearString = authorsAndEditorsOrOrganizations == null ? string.Empty : authorsAndEditorsOrOrganizations.ToString();

                    if (string.IsNullOrEmpty(authorsAndEditorsAndYearString))
                    {
                        citation.HasOtherCitationsBySameAuthorsEditorsOrOrganizations = false;
                        citation.HasOtherCitationsBySameAuthorsEditorsOrOrganizationsAndYear = false;
                    }
                    else
                    {
                        var year = yearResolved == null ? string.Empty : yearResolved;
                        // The key joins the author text and the year with no separator between
                        // them.
                        var key = authorsAndEditorsAndYearString + year;

                        if (citationsByReferenceAuthorsAndEditorsDictionary.ContainsKey(authorsAndEditorsAndYearString))
                            citationsByReferenceAuthorsAndEditorsDictionary[authorsAndEditorsAndYearString].Add(citation);
                        else
                            citationsByReferenceAuthorsAndEditorsDictionary.Add(authorsAndEditorsAndYearString, new List<BibliographyCitation>() { citation });

                        if (string.IsNullOrEmpty(year))
                        {
                            citation.HasOtherCitationsBySameAuthorsEditorsOrOrganizationsAndYear = false;
                        }
                        else
                        {
                            if (citationsByReferenceAuthorsAndEditorsAndYearDictionary.ContainsKey(key))
                                citationsByReferenceAuthorsAndEditorsAndYearDictionary[key].Add(citation);
                            else
                                citationsByReferenceAuthorsAndEditorsAndYearDictionary.Add(key, new List<BibliographyCitation>() { citation });
                        }
                    }
                }
            }
            foreach (var entry in citationsByReferenceAuthorsAndEditorsDictionary)
            {
                if (entry.Value.Count == 1)
                    entry.Value.First().HasOtherCitationsBySameAuthorsEditorsOrOrganizations = false;
                else if (entry.Value.Count > 1)
                {
                    foreach (var citation in entry.Value)
                        citation.HasOtherCitationsBySameAuthorsEditorsOrOrganizations = true;
                }
            }

            foreach (var entry in citationsByReferenceAuthorsAndEditorsAndYearDictionary)
            {
                if (entry.Value.Count == 1)
                    entry.Value.First().HasOtherCitationsBySameAuthorsEditorsOrOrganizationsAndYear = false;
                else if (entry.Value.Count > 1)
                {
                    foreach (var citation in entry.Value)
                        citation.HasOtherCitationsBySameAuthorsEditorsOrOrganizationsAndYear = true;
                }
            }
        }

        /// <summary>
        /// Two references count as the same only when neither is null, the Id is not empty, and the
        /// Ids are equal. This stops entries without a parent from counting as siblings through two
        /// null parents.
        /// </summary>
        static bool SameReference(Reference reference, Reference other)
            => !(reference is null || other is null) && !(reference.Id == Guid.Empty) && reference.Id == other.Id;

        /// <summary>
        /// Sets the sibling, parent and child flags for every pair of bibliography entries that
        /// have a parent or can have children. The flags are only ever set to true, never cleared.
        /// </summary>
        internal void IdentifyBibliographyCitationsWithSiblingParentOrChild()
        {
            var referencesInCitedBibliography = BibliographyCitations
                .Where(item => (item.Reference.ParentReference is not null || item.Reference.ReferenceType.AllowedChildren.Any()) && item.NoBib == false)
                .ToList();

            //Avoids comparing a and b and afterwards comparing b and a.
            var currentIterationStart = -1;

            foreach (var current in referencesInCitedBibliography)
            {
                currentIterationStart++;
                //Avoids comparing a and b when b is before a.
                var _references = referencesInCitedBibliography.Skip(currentIterationStart + 1);
                // Only entries after current are visited, so each unordered pair is checked once.
                // For example, with 4 entries that is 6 checks, not 12.
                foreach (var reference in _references)
                {
                    //skip if all properties are true
                    if (current.HasSiblingCitation && reference.HasSiblingCitation && (current.HasParentCitation || current.HasChildCitation) && (reference.HasParentCitation || reference.HasChildCitation))
                        continue;

                    if (SameReference(current.Reference.ParentReference, reference.Reference.ParentReference))
                    {
                        current.HasSiblingCitation = true;
                        reference.HasSiblingCitation = true;
                    }
                    else if (SameReference(current.Reference.ParentReference, reference.Reference))
                    {
                        current.HasParentCitation = true;
                        reference.HasChildCitation = true;
                    }
                    else if (SameReference(reference.Reference.ParentReference, current.Reference))
                    {
                        reference.HasParentCitation = true;
                        current.HasChildCitation = true;
                    }
                }
            }
        }

        /// <summary>
        /// Sets the ...Before flags in bibliography order, so that a relation is only printed as
        /// seen before when the related entry comes earlier. The method does nothing unless the
        /// collection is sorted.
        /// </summary>
        internal void IdentifyBibliographyCitationsWithSiblingParentOrChildBefore()
        {
            if (!BibliographyCitations.IsSorted)
                return;

            var bibliographyParents = new HashSet<Reference>();
            var bibliographyChildren = new HashSet<Reference>();

            foreach (var bibliographyCitation in BibliographyCitations)
            {
                if (bibliographyCitation == null || bibliographyCitation.Reference == null)
                    continue;

                // GetValueOrDefault(true) treats a conflicting null NoBib as excluded, which is
                // the opposite of the other loops that default to false.
                if (!bibliographyCitation.NoBib.GetValueOrDefault(true))
                {
                    if (bibliographyCitation.HasParentCitation && bibliographyParents.Contains(bibliographyCitation.Reference.ParentReference))
                        bibliographyCitation.HasParentCitationBefore = true;

                    if (bibliographyCitation.HasSiblingCitation && bibliographyChildren.Contains(bibliographyCitation.Reference.ParentReference))
                        bibliographyCitation.HasSiblingCitationBefore = true;

                    if (bibliographyCitation.HasChildCitation && bibliographyChildren.Contains(bibliographyCitation.Reference))
                        bibliographyCitation.HasChildCitationBefore = true;

                    // Parents and siblings register the shared parent in bibliographyChildren.
                    // Child-having entries register themselves in bibliographyParents.
                    if (bibliographyCitation.HasParentCitation)
                        bibliographyChildren.Add(bibliographyCitation.Reference.ParentReference);

                    if (bibliographyCitation.HasSiblingCitation)
                        bibliographyChildren.Add(bibliographyCitation.Reference.ParentReference);

                    if (bibliographyCitation.HasChildCitation)
                        bibliographyParents.Add(bibliographyCitation.Reference);
                }
            }
        }

        internal void IdentifyRepeatingFootnoteCitationsOfSameParent()
        {
        }

        /// <summary>
        /// A name that was never cited, or an empty table, gives false. A null lastName would make
        /// TryGetValue throw.
        /// </summary>
        public bool IsCitedPersonLastNameAmbiguous(string lastName)
        {
            if (_citedPersonLastNameAmbiguityDictionary == null)
                IdentifyAllPersonsNameAmbiguity();

            if (!_citedPersonLastNameAmbiguityDictionary.Any())
                return false;

            if (_citedPersonLastNameAmbiguityDictionary.TryGetValue(lastName, out var _ambiguous))
                return _ambiguous;

            return false;
        }

        public bool IsCitedOrganizationAbbreviationAmbiguous(string abbreviation)
        {
            if (_citedOrganizationAbbreviationAmbiguityDictionary == null)
                IdentifyAllPersonsNameAmbiguity();

            if (!_citedOrganizationAbbreviationAmbiguityDictionary.Any())
                return false;

            if (_citedOrganizationAbbreviationAmbiguityDictionary.TryGetValue(abbreviation, out var _ambiguous))
                return _ambiguous;

            return false;
        }

        public bool IsFirstCitedPersonLastnameAmbiguous(string lastName)
        {
            if (_citedFirstPersonLastNameAmbiguityDictionary == null)
                IdentifyFirstPersonsNameAmbiguity();

            if (!_citedFirstPersonLastNameAmbiguityDictionary.Any())
                return false;

            if (_citedFirstPersonLastNameAmbiguityDictionary.TryGetValue(lastName, out var _ambiguous))
                return _ambiguous;

            return false;
        }

        /// <summary>
        /// Follows the PreviousPrintingCitation chain back from the citation, not counting the
        /// citation itself, and compares each author, editor or organization using Person.Equals.
        /// It stops at the first match.
        /// </summary>
        public bool HasPersonBeenCitedBefore(Citation citation, Person person)
        {
            if (citation == null)
                return false;

            if (person == null)
                return false;

            var pc = citation.PreviousPrintingCitation;

            while (pc != null)
            {
                var reference = pc.Reference;

                if (reference != null)
                {
                    var persons = reference.AuthorsOrEditorsOrOrganizations?.AsEnumerable();

                    if (persons != null)
                    {
                        foreach (var p in persons)
                        {
                            if (p != null && p.Equals(person))
                                return true;
                        }
                    }
                }

                pc = pc.PreviousPrintingCitation;
            }
            return false;
        }

        /// <summary>
        /// The same as the Person overload, but matches on Id. An empty Guid always gives false.
        /// </summary>
        public bool HasPersonBeenCitedBefore(Citation citation, Guid personId)
        {
            if (citation == null)
                return false;

            if (personId == Guid.Empty)
                return false;

            var pc = citation.PreviousPrintingCitation;

            while (pc != null)
            {
                var reference = pc.Reference;

                if (reference != null)
                {
                    var persons = reference.AuthorsOrEditorsOrOrganizations?.AsEnumerable();

                    if (persons != null)
                    {
                        foreach (var p in persons)
                        {
                            if (p != null)
                            {
                                if (p.Id.Equals(personId))
                                    return true;
                            }
                        }
                    }
                }

                pc = pc.PreviousPrintingCitation;
            }
            return false;
        }

        private void RefreshAmbiguityText(IEnumerable<PlaceholderCitation> placeholderCitations)
        {
            foreach (var placeholderCitation in placeholderCitations)
            {
                placeholderCitation.RefreshAmbiguityText();
            }
        }

        /// <summary>
        /// Builds one virtual citation for each distinct pair of reference and ambiguity template,
        /// taking in-text citations and footnotes of bibliography entries that are not marked
        /// NoBib. The virtual citations are compared by their AmbiguityText. Ambiguous groups then
        /// go through the strategies in a fixed order: separate, add first names, add persons, add
        /// a letter. After that, the Found and Resolved flags are written back to the real
        /// citations and their bibliography entries.
        /// </summary>
        internal void ResolveAmbiguity()
        {
            var virtualCitations = new CitationKeyedCollection<PlaceholderCitation>();
            // The key is the reference Id plus "-" plus the template Id. It maps each virtual
            // citation back to the real placeholder citations it stands for, so results can be
            // copied onto them. The comparer ignores case.
            var dictionary = new Dictionary<string, List<PlaceholderCitation>>(StringComparer.OrdinalIgnoreCase);

            var ambiguousCitations = new List<PlaceholderCitation>();
            var disambiguatedCitations = new List<PlaceholderCitation>();
            var resolvedCitations = new List<PlaceholderCitation>();

            PlaceholderCitation virtualCitation;

            // Only checks whether any template in the in-text rule set has
            // AlwaysUseThisForAmbiguityResolving set. It turns on the extra pass for in-text
            // citations.
            var alwaysUseThisForAmbiguityResolving = CitationStyle.InTextCitationRuleSet.TemplateUseCases.SelectMany(useCase => useCase.Templates).Any(useCaseTemplate => useCaseTemplate.AlwaysUseThisForAmbiguityResolving);
            // The same check against the footnote rule set. It turns on the extra pass for
            // footnotes.
            var alwaysUseThisForAmbiguityResolvingHasAdditionalTemplates = CitationStyle.FootnoteRuleSet.TemplateUseCases.SelectMany(useCase => useCase.Templates).Any(useCaseTemplate => useCaseTemplate.AlwaysUseThisForAmbiguityResolving);

            foreach (var bibliographyCitation in BibliographyCitations)
            {
                virtualCitation = null;
                if (bibliographyCitation.NoBib.GetValueOrDefault())
                    continue;

                // Go through in text citations and footnotes and detect ambiguity
                // in-text citations
                foreach (var inTextCitation in InTextCitations)
                {
                    if (inTextCitation.Reference == null)
                        continue;

                    // This compares Reference objects by reference, not by Id. A citation that
                    // holds a different Reference instance for the same work does not match here.
                    if (inTextCitation.Reference != bibliographyCitation.Reference)
                        continue;

                    var ambiguousTemplate = CitationStyle.RuleSets[inTextCitation.RuleSetTypeResolved].FindTemplateForCitationAmbiguityResolving(inTextCitation);
                    

                    if (ambiguousTemplate == null)
                        continue;

                    var key = inTextCitation.Reference.Id.ToString() + "-" + ambiguousTemplate.Id;

                    if (!dictionary.ContainsKey(key))
                    {
                        // The first real citation for a key creates the virtual citation. Later
                        // citations with the same key only join the list, so each reference and
                        // template pair is compared once.
                        virtualCitation = new InTextCitation(this, inTextCitation.Reference, true, false);
                        virtualCitation.Template = ambiguousTemplate;
                        virtualCitations.Items.Add(virtualCitation);
                        dictionary.Add(key, new List<PlaceholderCitation>() { inTextCitation });
                    }
                    else
                    {
                        dictionary[key].Add(inTextCitation);
                    }
                }

                if (alwaysUseThisForAmbiguityResolving)
                {
                    foreach (var inTextCitation in InTextCitations)
                    {
                        if (inTextCitation.Reference == null)
                            continue;

                        if (inTextCitation.Reference != bibliographyCitation.Reference)
                            continue;

                        var additionalTemplates = CitationStyle.RuleSets[inTextCitation.RuleSetTypeResolved].FindAdditionalTemplatesForCitationAmbiguityResolving(inTextCitation);

                        if (additionalTemplates == null || additionalTemplates.Count() < 1)
                            continue;

                        foreach (var additionalTemplate in additionalTemplates)
                        {
                            var key = inTextCitation.Reference.Id.ToString() + "-" + additionalTemplate.Id;

                            if (!dictionary.ContainsKey(key))
                            {
                                // Extra templates only add virtual citations, with the last
                                // constructor argument set to true. They are never added to
                                // dictionary, so none of the flag propagation through dictionary
                                // reaches real citations for them.
                                virtualCitation = new InTextCitation(this, inTextCitation.Reference, true, true);
                                virtualCitation.Template = additionalTemplate;
                                virtualCitations.Items.Add(virtualCitation);
                            }
                        }
                    }
                }

                // footnotes
                foreach (var footnoteCitation in FootnoteCitations)
                {
                    if (footnoteCitation.Reference == null)
                        continue;

                    if (footnoteCitation.Reference != bibliographyCitation.Reference)
                        continue;

                    var ambiguousTemplate = CitationStyle.RuleSets[footnoteCitation.RuleSetTypeResolved].FindTemplateForCitationAmbiguityResolving(footnoteCitation);
                    if (ambiguousTemplate == null)
                        continue;

                    var key = footnoteCitation.Reference.Id.ToString() + "-" + ambiguousTemplate.Id;

                    if (!dictionary.ContainsKey(key))
                    {
                        virtualCitation = new FootnoteCitation(this, footnoteCitation.Reference, true, false);
                        virtualCitation.Template = ambiguousTemplate;
                        virtualCitations.Items.Add(virtualCitation);
                        dictionary.Add(key, new List<PlaceholderCitation>() { footnoteCitation });
                    }
                    else
                    {
                        dictionary[key].Add(footnoteCitation);
                    }
                }

                if (alwaysUseThisForAmbiguityResolvingHasAdditionalTemplates)
                {
                    foreach (var footnoteCitation in FootnoteCitations)
                    {
                        if (footnoteCitation.Reference == null)
                            continue;

                        if (footnoteCitation.Reference != bibliographyCitation.Reference)
                            continue;

                        var additionalTemplates = CitationStyle.RuleSets[footnoteCitation.RuleSetTypeResolved].FindAdditionalTemplatesForCitationAmbiguityResolving(footnoteCitation);

                        if (additionalTemplates == null || additionalTemplates.Count() < 1)
                            continue;

                        foreach (var additionalTemplate in additionalTemplates)
                        {
                            var key = footnoteCitation.Reference.Id.ToString() + "-" + additionalTemplate.Id;

                            if (!dictionary.ContainsKey(key))
                            {
                                virtualCitation = new FootnoteCitation(this, footnoteCitation.Reference, true, true);
                                virtualCitation.Template = additionalTemplate;
                                virtualCitations.Items.Add(virtualCitation);
                            }
                        }
                    }
                }
            }

            // No bibliography entry had a citation with an ambiguity template, so there is nothing
            // to compare and no flags are changed.
            if (virtualCitations.Count() == 0)
                return;

            ambiguousCitations.AddRange(virtualCitations);

            // The first pass runs over all virtual citations together. Whatever it separates goes
            // straight into resolvedCitations. Full means that no citation shared a text, and the
            // method leaves without marking anything.
            if (TrySeparateDisambiguatedCitations(ref ambiguousCitations, ref resolvedCitations) != Success.Full)
            {
                // Each remaining group shares one ambiguity text and is resolved on its own, so
                // strategies applied to one group do not change the texts of another group.
                var groupsByAmbiguityText = ambiguousCitations.GroupBy(citation => citation.AmbiguityText);

                foreach (var groupByAmbiguityText in groupsByAmbiguityText)
                {
                    var ambiguousCitationsCopy = new List<PlaceholderCitation>();
                    var disambiguatedCitationsCopy = new List<PlaceholderCitation>();

                    ambiguousCitationsCopy.AddRange(groupByAmbiguityText);

                    // Every member of a colliding group, its bibliography entry and all real
                    // citations behind the same key are marked AmbiguityFound before any attempt
                    // is made. That way they stay marked even when no strategy succeeds.
                    foreach (var ambiguousCitation in ambiguousCitationsCopy)
                    {
                        ambiguousCitation.AmbiguityFound = true;
                        if (ambiguousCitation.CorrespondingBibliographyCitation != null)
                            ambiguousCitation.CorrespondingBibliographyCitation.AmbiguityFound = true;

                        var key = ambiguousCitation.Reference.Id.ToString() + "-" + ambiguousCitation.Template.Id;
                        if (dictionary.ContainsKey(key))
                        {
                            dictionary[key].ForEach(item2 =>
                            {
                                item2.AmbiguityFound = true;
                                if (item2.CorrespondingBibliographyCitation != null)
                                    item2.CorrespondingBibliographyCitation.AmbiguityFound = true;
                            });
                        }
                    }

                    // The strategies run in order and stop at the first Full result. A Partial or
                    // None result lets the next strategy work on the reduced
                    // ambiguousCitationsCopy, with any changes already made, such as first names,
                    // still in place.
                    if (TrySeparateDisambiguatedCitations(ref ambiguousCitationsCopy, ref disambiguatedCitationsCopy) == Success.Full)
                        resolvedCitations.AddRange(disambiguatedCitationsCopy);
                    else if (TryResolveAmbiguityByAddingFirstNames(ref ambiguousCitationsCopy, ref disambiguatedCitationsCopy) == Success.Full)
                        resolvedCitations.AddRange(disambiguatedCitationsCopy);
                    else if (TryResolveAmbiguityByAddingPersons(ref ambiguousCitationsCopy, ref disambiguatedCitationsCopy) == Success.Full)
                        resolvedCitations.AddRange(disambiguatedCitationsCopy);
                    else if (TryResolveAmbiguityByAddingALetter(ref ambiguousCitationsCopy, ref disambiguatedCitationsCopy) == Success.Full)
                        resolvedCitations.AddRange(disambiguatedCitationsCopy);
                    else
                    {
                        // Nothing fully resolved the group. Its leftover citations are recorded as
                        // still ambiguous, while any that were separated along the way still count
                        // as resolved.
                        disambiguatedCitations.AddRange(ambiguousCitationsCopy);
                        resolvedCitations.AddRange(disambiguatedCitationsCopy);
                    }
                }
            }
            else
            {
                Telemetry.TrackTrace("No ambiguity found", SeverityLevel.Verbose);
                return;
            }

            // The outcomes are merged for each bibliography entry. First names are used if any of
            // its citations needed them, and the largest person count among them is used. This
            // keeps the bibliography entry in line with its most demanding citation.
            foreach (var group in resolvedCitations.Where(placeholderCitation => placeholderCitation.CorrespondingBibliographyCitation != null).GroupBy(placeholderCitation => placeholderCitation.CorrespondingBibliographyCitation).ToList())
            {
                var bibliographyCitation = group.Key;

                bibliographyCitation.AmbiguityResolved = true;
                bibliographyCitation.AddFirstNamesToResolveAmbuiguity = group.Any(item => item.AddFirstNamesToResolveAmbiguity);
                bibliographyCitation.NumberOfPersonsToAddToResolveAmbiguity = group.Max(item => item.NumberOfPersonsToAddToResolveAmbiguity);

                foreach (var placeholderCitation in group)
                {
                    // The cached text is cleared so it is computed again using the new settings.
                    placeholderCitation.AmbiguityText = null;
                    placeholderCitation.AmbiguityResolved = true;
                    var key = placeholderCitation.Reference.Id.ToString() + "-" + placeholderCitation.Template.Id;
                    if (dictionary.ContainsKey(key))
                    {
                        dictionary[key].ForEach(item =>
                        {
                            // Only real citations that were found ambiguous are marked resolved.
                            // Citations that never collided keep their state.
                            if (item.AmbiguityFound)
                            {
                                item.AmbiguityResolved = true;
                                if (item.CorrespondingBibliographyCitation != null)
                                    item.CorrespondingBibliographyCitation.AmbiguityResolved = true;
                            }
                        });
                    }
                }
            }

            // This runs after the resolved pass. A bibliography entry that has both resolved and
            // unresolved citations therefore ends with AmbiguityResolved set to false.
            foreach (var group in disambiguatedCitations.Where(placeholderCitation => placeholderCitation.CorrespondingBibliographyCitation != null).GroupBy(placeholderCitation => placeholderCitation.CorrespondingBibliographyCitation).ToList())
            {
                var bibliographyCitation = group.Key;

                bibliographyCitation.AmbiguityResolved = false;
                bibliographyCitation.AddFirstNamesToResolveAmbuiguity = group.Any(item => item.AddFirstNamesToResolveAmbiguity);
                bibliographyCitation.NumberOfPersonsToAddToResolveAmbiguity = group.Max(item => item.NumberOfPersonsToAddToResolveAmbiguity);

                foreach (var placeholderCitation in group)
                {
                    placeholderCitation.AmbiguityText = null;
                    placeholderCitation.AmbiguityResolved = false;
                    var key = placeholderCitation.Reference.Id.ToString() + "-" + placeholderCitation.Template.Id;
                    if (dictionary.ContainsKey(key))
                    {
                        dictionary[key].ForEach(item =>
                        {
                            item.AmbiguityResolved = false;
                            if (item.CorrespondingBibliographyCitation != null)
                                item.CorrespondingBibliographyCitation.AmbiguityResolved = false;
                        });
                    }
                }
            }

            // Leftover ambiguity is only written to debug output and telemetry. It is not raised
            // as an error.
            if (disambiguatedCitations.Count() > 0)
            {
                var sb = new StringBuilder();
                var template = "{0} => #{1} - {2}";

                foreach (var item in disambiguatedCitations)
                    sb.AppendFormat(template, item.GetText(), item.Reference == null ? Guid.Empty.ToString() : item.Reference.Id.ToString(), item.Reference.Title).AppendLine();

                Debug.WriteLine(sb.ToString());

                Telemetry.TrackTrace("NOT ALL AMBIGUITY RESOLVED", SeverityLevel.Verbose,
                    ("Description", "The following references remain ambiguous; pls. check your citation styles settings under"),
                    ("Ambiguous Citations", sb.ToString()));
            }
        }

        /// <summary>
        /// The last resort. It gives each distinct bibliography citation a letter after the year,
        /// in list order, and skips any that already has one, so letters given in an earlier pass
        /// are kept.
        /// </summary>
        private Success TryResolveAmbiguityByAddingALetter(ref List<PlaceholderCitation> ambiguousCitations, ref List<PlaceholderCitation> disambiguatedCitations)
        {
            if ((CitationStyle.AmbiguityResolving & AmbiguityResolving.AddLetterAfterYear) != AmbiguityResolving.AddLetterAfterYear)
                return Success.None;

            var index = 1;
            foreach (var ambiguousCitation in ambiguousCitations)
            {
                if (ambiguousCitation.CorrespondingBibliographyCitation != null)
                {
                    if (string.IsNullOrEmpty(ambiguousCitation.CorrespondingBibliographyCitation.IdentifyingLetter))
                    {
                        // index only advances when a letter is actually assigned, so the letters
                        // run a, b, c without gaps. Citations that share a bibliography citation
                        // share its letter.
                        ambiguousCitation.CorrespondingBibliographyCitation.IdentifyingLetter = GetIdentifyingLetterSequence(index);
                        index++;
                    }
                    ambiguousCitation.RefreshAmbiguityText();
                }
            }
            return TrySeparateDisambiguatedCitations(ref ambiguousCitations, ref disambiguatedCitations);
        }

        /// <summary>
        /// Converts a 1-based count into a bijective base-26 lowercase sequence. For example, 1
        /// gives "a", 26 gives "z", 27 gives "aa" and 28 gives "ab". A count of 0 or less gives an
        /// empty string.
        /// </summary>
        private string GetIdentifyingLetterSequence(int count)
        {
            var i = count;
            var result = string.Empty;
            while (i > 0)
            {
                // x is 0 to 25, and 97 + x is 'a' to 'z'. Subtracting x before the division takes
                // out the 1-based offset. For 27: x = 0, which adds "a", then i = 27 / 26 = 1, and
                // x = 0 again, which adds another "a", giving "aa".
                var x = (i - 1) % 26;
                result = Convert.ToChar(97 + x) + result;
                i = (i - x) / 26;
            }
            return result;
        }

        /// <summary>
        /// Turns on first names for the whole group and then re-checks. The flag is only rolled
        /// back when nothing at all was separated. On Partial it stays set, including for the
        /// citations that remain ambiguous.
        /// </summary>
        private Success TryResolveAmbiguityByAddingFirstNames(ref List<PlaceholderCitation> ambiguousCitations, ref List<PlaceholderCitation> disambiguatedCitations)
        {
            if ((CitationStyle.AmbiguityResolving & AmbiguityResolving.AddFirstNames) != AmbiguityResolving.AddFirstNames)
                return Success.None;

            foreach (var ambiguousCitation in ambiguousCitations)
            {
                ambiguousCitation.AddFirstNamesToResolveAmbiguity = true;
                ambiguousCitation.RefreshAmbiguityText();
            }

            var success = TrySeparateDisambiguatedCitations(ref ambiguousCitations, ref disambiguatedCitations);

            if (success == Success.None)
            {
                foreach (var ambiguousCitation in ambiguousCitations)
                {
                    ambiguousCitation.AddFirstNamesToResolveAmbiguity = false;
                    ambiguousCitation.RefreshAmbiguityText();
                }
            }

            return success;
        }

        /// <summary>
        /// Adds one person at a time to every citation that can take more, until the group is
        /// unique, nothing can grow any more, or 10 rounds have passed. The cap of 10 keeps the
        /// loop finite even if CanAddPersonsToResolveAmbiguity never turns false.
        /// </summary>
        private Success TryResolveAmbiguityByAddingPersons(ref List<PlaceholderCitation> ambiguousCitations, ref List<PlaceholderCitation> disambiguatedCitations)
        {
            if (ambiguousCitations == null || disambiguatedCitations == null)
                return Success.Unknown;

            // An empty group counts as fully resolved, so the caller stops its chain of strategies
            // here.
            if (ambiguousCitations.Count == 0)
                return Success.Full;

            if ((CitationStyle.AmbiguityResolving & AmbiguityResolving.AddPersonsUntilCitationIsUnique) != AmbiguityResolving.AddPersonsUntilCitationIsUnique)
                return Success.None;

            int count = 0;
            while (ambiguousCitations.Any() && ambiguousCitations.Any(item => item.CanAddPersonsToResolveAmbiguity) && count < 10)
            {
                count++;
                var m = false;
                foreach (var ambiguousCitation in ambiguousCitations)
                {
                    if (ambiguousCitation.CanAddPersonsToResolveAmbiguity)
                    {
                        m = true;
                        ambiguousCitation.NumberOfPersonsToAddToResolveAmbiguity += 1;
                        ambiguousCitation.RefreshAmbiguityText();
                    }
                }

                // Defensive stop. The while condition already requires at least one citation that
                // can grow, so m is normally true.
                if (!m)
                    break;

                TrySeparateDisambiguatedCitations(ref ambiguousCitations, ref disambiguatedCitations);
            }

            var success = Success.Unknown;

            // disambiguatedCitations can hold items from an earlier strategy in the same group, so
            // Full, None and Partial here reflect those items too, not only this method's own
            // effect.
            if (ambiguousCitations.Count == 0 && disambiguatedCitations.Count > 0)
                success = Success.Full;
            else if (ambiguousCitations.Count > 0 && disambiguatedCitations.Count == 0)
            {
                success = Success.None;
                // Nothing was separated, so the added persons are removed again. This keeps the
                // next strategy, adding a letter, working on the unchanged citation text.
                foreach (var ambiguousCitation in ambiguousCitations)
                {
                    ambiguousCitation.NumberOfPersonsToAddToResolveAmbiguity = 0;
                    ambiguousCitation.RefreshAmbiguityText();
                }
            }
            else if (ambiguousCitations.Count > 0 && disambiguatedCitations.Count > 0)
            {
                success = Success.Partial;
                // On partial success, the remaining citations are capped at the largest person
                // count that the separated ones needed. For example, if the separated citations
                // needed 2 and a remaining one reached 4, it is set back to 2. A value of 0 leaves
                // them unchanged.
                var value = disambiguatedCitations.Max(item => item.NumberOfPersonsToAddToResolveAmbiguity);
                if (value != 0)
                {
                    foreach (var ambiguousCitation in ambiguousCitations)
                    {
                        if (ambiguousCitation.NumberOfPersonsToAddToResolveAmbiguity > value)
                        {
                            ambiguousCitation.NumberOfPersonsToAddToResolveAmbiguity = value;
                            ambiguousCitation.RefreshAmbiguityText();
                        }
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// Moves every citation whose AmbiguityText is already unique from ambiguousCitations into
        /// disambiguatedCitations. Both lists are changed in place; the ref parameters are never
        /// reassigned. Returns Full when nothing ambiguous is left, Partial when something moved,
        /// and None when nothing moved.
        /// </summary>
        private Success TrySeparateDisambiguatedCitations(ref List<PlaceholderCitation> ambiguousCitations, ref List<PlaceholderCitation> disambiguatedCitations)
        {
            var counter = 0;
            // Texts are recomputed first because callers change settings such as the first names,
            // the number of persons or the letter before calling, so a stale text would group
            // citations wrongly.
            RefreshAmbiguityText(ambiguousCitations);

            // GroupBy buffers its source on the first MoveNext, so removing items from
            // ambiguousCitations inside this loop does not break the enumeration.
            foreach (var ambiguityGroupByAmbiguityText in ambiguousCitations.GroupBy(placeholderCitation => placeholderCitation.AmbiguityText))
            {
                if (ambiguityGroupByAmbiguityText.Count() == 1)
                {
                    var placeholderCitation = ambiguityGroupByAmbiguityText.ElementAt(0);

                    counter++;
                    disambiguatedCitations.Add(placeholderCitation);
                    ambiguousCitations.Remove(placeholderCitation);
                }
                else
                {
                    //Gleiche AmbiguityText, verschidene Citation Ids
                    foreach (var ambiguityGroupByReferenceId in ambiguityGroupByAmbiguityText.GroupBy(placeholderCitation => placeholderCitation.Reference.Id))
                    {
                        // When several citations share both the text and the reference, they are
                        // variants of one work under different templates. One of them stays
                        // ambiguous as the representative and the others count as separated.
                        if (ambiguityGroupByReferenceId.Count() > 1)
                        {
                            //Gleiche AmbiguityText, gleiche Citation Ids, verschiedene Scenarien
                            ambiguityGroupByReferenceId.OrderBy(placeholderCitation => placeholderCitation.Template.PositionInTemplateUseCase);

                            //Suche die normale Citation
                            var placeholderCitation = ambiguityGroupByReferenceId.FirstOrDefault(item => !item.IsVirtual);

                            if (placeholderCitation != null)
                            {
                                foreach (var placeholderCitationAmbiguityGroup in ambiguityGroupByReferenceId)
                                {
                                    if (placeholderCitationAmbiguityGroup != placeholderCitation)
                                    {
                                        counter++;
                                        disambiguatedCitations.Add(placeholderCitationAmbiguityGroup);
                                        ambiguousCitations.Remove(placeholderCitationAmbiguityGroup);
                                    }
                                }
                            }
                            else //No full citation found
                            {
                                // With only virtual citations in the group, the first one is kept
                                // as the representative and the rest are moved out.
                                foreach (var placeholderCitationAmbiguityGroup in ambiguityGroupByReferenceId.Skip(1))
                                {

                                    counter++;
                                    disambiguatedCitations.Add(placeholderCitationAmbiguityGroup);
                                    ambiguousCitations.Remove(placeholderCitationAmbiguityGroup);
                                }
                            }
                        }
                    }
                }
            }

            if (ambiguousCitations.Count() == 0)
                return Success.Full;

            if (ambiguousCitations.Count() > 0 && counter > 0)
                return Success.Partial;

            // Only reached when citations remain and counter is 0, so Unknown below cannot be
            // returned once the earlier checks have run.
            if (counter == 0)
                return Success.None;

            return Success.Unknown;
        }

        #endregion
    }
}
