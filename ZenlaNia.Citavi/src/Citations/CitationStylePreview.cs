/*
 * Produces formatted preview strings for a citation style, either by composing in-text, footnote
 * and bibliography output for a fixed set of sample references or by taking ready-made previews
 * supplied with a known style. The sample references live in static lists shared by all instances,
 * and they are built together, once, the first time any preview needs them. The public constructor
 * calls Generate, which runs only while the pending flag is set and reuses a single options
 * object, switching its rule-set type before each composition step. Composition errors are sent to
 * telemetry and leave the affected preview property unset.
 */
using System;
using System.Collections.Generic;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.Citations
{
    public class CitationStylePreview
    {
        #region Fields

        /// <summary>
        /// Set only by the public constructor; the back-office constructor leaves it null, so the
        /// CitationStyle property then returns null.
        /// </summary>
        private CitationStyle _citationStyle;
        /// <summary>
        /// Set only by the back-office constructor; otherwise KnownCitationStyle derives a wrapper
        /// from _citationStyle.
        /// </summary>
        private KnownCitationStyle _knownCitationStyle;
        /// <summary>
        /// Static sample lists shared across all instances, null until InitializeTemplateReferences
        /// fills all three in one call; a null check on any one of them therefore rebuilds every
        /// list.
        /// </summary>
        private static List<Reference> _journalArticleReferences;
        private static List<Reference> _bookReferences;
        private static List<Reference> _contributionReferences;

        #endregion

        #region Constructors

        /// <summary>
        /// The field initializer of generatePreviewPending runs before this body, so the flag is
        /// true here and Generate composes every preview synchronously.
        /// </summary>
        public CitationStylePreview(CitationStyle citationStyle)
        {
            this._citationStyle = citationStyle;
            this.Generate();
        }

        internal CitationStylePreview(KnownCitationStyle knownCitationStyle, BackOffice.CitationStylePreviewInfo preview)
        {
            this._knownCitationStyle = knownCitationStyle;
            // Marks composition as done, because all previews arrive ready-made in the supplied
            // preview info.
            this.generatePreviewPending = false;

            this.BookCitationPreview = preview.BookCitationPreview;
            this.ContributionCitationPreview = preview.ContributionCitationPreview;
            this.JournalArticleCitationPreview = preview.JournalArticleCitationPreview;

            // Only the in-text and footnote previews pass through RtfUtility.TrimBlankParagraphs,
            // and a null value is kept as null instead of being handed to it.
            this.InTextCitation = preview.InTextCitationPreview == null ? null : RtfUtility.TrimBlankParagraphs(preview.InTextCitationPreview);
            this.FootnoteCitation = preview.FootnoteCitationPreview == null ? null : RtfUtility.TrimBlankParagraphs(preview.FootnoteCitationPreview);
        }

        #endregion

        #region Properties

        public CitationStyle CitationStyle => this._citationStyle;

        public string BookCitationPreview { get; private set; }

        public string ContributionCitationPreview { get; private set; }

        public string FootnoteCitation { get; private set; }

        public string InTextCitation { get; private set; }

        public string JournalArticleCitationPreview { get; private set; }

        /// <summary>
        /// Prefers the stored known style. When the instance was built from a CitationStyle, each
        /// read returns a new wrapper, so two reads give distinct instances. Returns null if
        /// neither field is set.
        /// </summary>
        public KnownCitationStyle KnownCitationStyle
        {
            get
            {
                if (this._knownCitationStyle != null)
                {
                    return this._knownCitationStyle;
                }

                if (this._citationStyle != null)
                {
                    return new KnownCitationStyle(this._citationStyle);
                }

                return null;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds all three sample lists against one shared Project: a journal article with three
        /// authors, a periodical, a page range and one text quotation; a single-author book; and a
        /// contribution whose parent is an edited book with editor, series and volume data. Each
        /// list holds exactly one reference, and calling this again replaces all three lists.
        /// </summary>
        private static void InitializeTemplateReferences()
        {
            var project = new Project();

            #region Journal Article

            _journalArticleReferences = new List<Reference>();

            var reference = new Reference(project, ReferenceType.JournalArticle);

            var person = new Person(project, "Brown", "Charleen");
            reference.Authors.Add(person);

            person = new Person(project, "Trefil", "James");
            reference.Authors.Add(person);

            person = new Person(project, "Caringella", "Paul");
            reference.Authors.Add(person);

            reference.Title       = "Citing is easy";
            reference.Periodical  = new Periodical(project, "Style Review");
            reference.Volume      = "24";
            reference.Year        = "2007";
            reference.Number      = "2";
            reference.PageRange   = PageRange.Empty.Update("10-19");
            reference.OnlineAddress = "http://www.writewell.edu";
            _journalArticleReferences.Add(reference);

            // The quotation's page range 11-13 is the value GenerateRuleSetPreview restores when
            // it rewrites 1113 in the in-text and footnote output.
            var c1                  = new KnowledgeItem(reference, KnowledgeItemType.Text);
            c1.PageRange            = PageRange.Empty.Update("11-13");
            reference.CitationKey  = "BRO07";
            reference.Quotations.Add(c1);

            #endregion Journal Article

            #region Book

            _bookReferences = new List<Reference>();
            reference = new Reference(project, ReferenceType.Book);
            person = new Person(project, "Sukowski", "Richard", "Wilson", string.Empty, string.Empty);
            reference.Authors.Add(person);
            reference.Title               = "Golden rules for writing well";
            reference.Year                = "2009";
            reference.Edition             = "2";
            reference.PlaceOfPublication  = "Toronto";
            reference.Publishers.Add("University Press");
            reference.CitationKey          = "SUK09";
            _bookReferences.Add(reference);

            #endregion Book

            #region Contribution

            _contributionReferences = new List<Reference>();

            // The edited book is reachable only through the contribution's ParentReference and is
            // not added to any list.
            var parentRef        = new Reference(project, ReferenceType.BookEdited);
            person               = new Person(project, "Frey", "Francis");
            parentRef.Editors.Add(person);
            parentRef.Title      = "The art of writing";
            parentRef.Year       = "2004";
            parentRef.PlaceOfPublication = "Sheffield";
            parentRef.Publishers.Add("Quickpress");
            parentRef.NumberOfVolumes = "3";
            parentRef.Edition         = "2";
            parentRef.SeriesTitle     = new SeriesTitle(project, "Scientific Publishing");
            parentRef.Volume          = "14";

            reference                 = new Reference(project, ReferenceType.Contribution);
            reference.ParentReference = parentRef;
            person                    = new Person(project, "Twain", "Ellen");
            reference.Authors.Add(person);
            person                    = new Person(project, "Singer", "Peter");
            reference.Authors.Add(person);
            reference.Title           = "Structuring your knowledge";
            // Unlike the other page ranges, this one starts from the reference's current PageRange
            // instead of PageRange.Empty.
            reference.PageRange       = reference.PageRange.Update("88-170");
            reference.Volume          = "1";
            reference.CitationKey     = "SIN04";
            _contributionReferences.Add(reference);

            #endregion Contribution
        }

        /// <summary>
        /// The steps share one options object, so RuleSetType must be set before each call. The
        /// last three calls all use the Bibliography rule set, and each fills one of the three
        /// bibliography preview properties. The flag is cleared first so that a second call returns
        /// immediately.
        /// </summary>
        private void Generate()
        {
            if (this.generatePreviewPending == false)
            {
                return;
            }
            this.generatePreviewPending = false;
            var options                = PreviewCompositionOptions.CreateFullPreviewOptions();
            options.CitationStyle      = this._citationStyle;
            options.RuleSetType        = RuleSetType.InTextCitation;
            this.GenerateRuleSetPreview(options);
            options.RuleSetType        = RuleSetType.Footnote;
            this.GenerateRuleSetPreview(options);
            options.RuleSetType        = RuleSetType.Bibliography;
            this.GenerateReferenceTypePreview(ReferenceTypeId.Book, options);
            this.GenerateReferenceTypePreview(ReferenceTypeId.Contribution, options);
            this.GenerateReferenceTypePreview(ReferenceTypeId.JournalArticle, options);
        }

        /// <summary>
        /// Fills InTextCitation or FootnoteCitation from the journal article sample, depending on
        /// options.RuleSetType, but only when the style's citation system matches that rule set.
        /// Other qualifies for both, while a footnote-based system leaves InTextCitation untouched.
        /// Any exception is tracked as an error and swallowed.
        /// </summary>
        private void GenerateRuleSetPreview(PreviewCompositionOptions options)
        {
            if (options == null)
            {
                options = PreviewCompositionOptions.CreateFullPreviewOptions();
            }

            try
            {
                if (options.RuleSetType == RuleSetType.InTextCitation)
                {
                    if (options.CitationStyle.CitationSystem == BackOffice.CitationSystem.InTextCitation
                        || options.CitationStyle.CitationSystem == BackOffice.CitationSystem.InTextReferenceNumber
                        || options.CitationStyle.CitationSystem == BackOffice.CitationSystem.Other)
                    {
                        if (_journalArticleReferences == null)
                        {
                            InitializeTemplateReferences();
                        }

                        this.InTextCitation = CitationManager.ComposePreview(_journalArticleReferences, options);
                        // Any 1113 in the composed text becomes 11-13, matching the sample
                        // quotation's page range; the footnote branch below applies the same
                        // substitution.
                        this.InTextCitation = this.InTextCitation.Replace("1113", "11-13");
                    }
                }
                if (options.RuleSetType == RuleSetType.Footnote)
                {
                    if (options.CitationStyle.CitationSystem == BackOffice.CitationSystem.FootnoteCitation
                        || options.CitationStyle.CitationSystem == BackOffice.CitationSystem.FootnoteFullCitation
                        || options.CitationStyle.CitationSystem == BackOffice.CitationSystem.Other)
                    {
                        if (_journalArticleReferences == null)
                        {
                            InitializeTemplateReferences();
                        }

                        this.FootnoteCitation = CitationManager.ComposePreview(_journalArticleReferences, options);
                        this.FootnoteCitation = this.FootnoteCitation.Replace("1113", "11-13");
                    }
                }
            }
            catch (Exception e)
            {
                Telemetry.TrackException(e, SeverityLevel.Error);
            }
        }

        /// <summary>
        /// Picks the sample list by reference type and writes the composed result to the matching
        /// preview property. A type other than the three handled here leaves every property
        /// unchanged. Exceptions are tracked and swallowed as in GenerateRuleSetPreview.
        /// </summary>
        private void GenerateReferenceTypePreview(ReferenceTypeId referenceTypeId, PreviewCompositionOptions options)
        {
            if (options == null)
            {
                options = PreviewCompositionOptions.CreateFullPreviewOptions();
            }

            try
            {
                IList<Reference> references = null;

                if (referenceTypeId == ReferenceTypeId.JournalArticle)
                {
                    if (_journalArticleReferences == null)
                    {
                        InitializeTemplateReferences();
                    }
                    references = _journalArticleReferences;
                    this.JournalArticleCitationPreview = CitationManager.ComposePreview(references, options);
                }
                else if (referenceTypeId == ReferenceTypeId.Book)
                {
                    if (_bookReferences == null)
                    {
                        InitializeTemplateReferences();
                    }
                    references = _bookReferences;
                    this.BookCitationPreview = CitationManager.ComposePreview(references, options);
                }
                else if (referenceTypeId == ReferenceTypeId.Contribution)
                {
                    if (_contributionReferences == null)
                    {
                        InitializeTemplateReferences();
                    }
                    references = _contributionReferences;
                    this.ContributionCitationPreview = CitationManager.ComposePreview(references, options);
                }
            }
            catch (Exception e)
            {
                Telemetry.TrackException(e, SeverityLevel.Error);
            }
        }

        #endregion

        /// <summary>
        /// Starts true so the public constructor's Generate call runs; after that it stops Generate
        /// from composing a second time.
        /// </summary>
        private bool generatePreviewPending = true;
    }
}
