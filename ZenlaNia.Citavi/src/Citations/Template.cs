/*
 * Holds one citation template: an ordered list of component parts whose elements are rendered for
 * a citation, plus flags for ambiguity resolving, notes and a name, all read from and written to
 * XML. Most structural properties are lazy. When the structure is not analyzed or is dirty, they
 * call AnalyzeStructure. That method flattens the parts into one element list and matches it
 * against fixed element-type patterns to pick a structure type and the structural elements. It
 * then derives the bracketing type and scans conditions and filter code for features that need
 * extra data. SetStructureDirty and Save clear the analyzed state, so the next read rebuilds these
 * caches. GetTextUnits uses the cached elements to switch off chosen output, lets each part fill
 * its own cache, joins the caches with punctuation, trims outer whitespace and may append the
 * bibliography final character.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Xml;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Shell;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi.Citations
{
    /// <summary>
    /// Represents a template to define the output of a citation based on matching conditions.
    /// </summary>
    [Serializable]
    public abstract class Template : IXmlSaveable, INotifyPropertyChanged
    {
        #region Fields                                                                                      

        /// <summary>
        /// Fields marked NonSerialized are left out of binary serialization. Apart from this one,
        /// they are caches that AnalyzeStructure fills from the component parts and that the
        /// structural getters hand out.
        /// </summary>
        [NonSerialized]
        internal bool _applyYearOrPersonOnlyHack;

        // ReSharper disable once InconsistentNaming
        private bool           _alwaysUseThisForAmbiguityResolvingRegardlessOfOutput;
        /// <summary>
        /// The three ambiguity-resolving flags are this one, the Never flag below and the
        /// RegardlessOfOutput flag above. Turning one on through its setter clears the first of the
        /// other two that is found set.
        /// </summary>
        private bool           _alwaysUseThisForAmbiguityResolving;
        private bool           _neverUseThisForAmbiguityResolving;
        /// <summary>
        /// Created with this template as owner in both constructors and exposed without a setter,
        /// so the collection object itself is never replaced; only its contents change.
        /// </summary>
        private TemplateComponentPartCollection _componentParts;
        [NonSerialized]
        private IEnumerable<IElement> _flatElementList;
        private string         _id;
        /// <summary>
        /// These two flags gate every lazy structural getter. A getter re-analyzes when the
        /// structure is not analyzed or is dirty, and a finished analysis clears the dirty flag
        /// through the IsStructureAnalyzed setter.
        /// </summary>
        private bool           _isStructureAnalyzed;
        private bool           _isStructureDirty;
        private string         _notes;
        private string         _name;
        [NonSerialized]
        private IEnumerable<PersonFieldElement> _personFieldElements;
        [NonSerialized]
        private bool           _requiresPageInPublicationCalculation;
        [NonSerialized]
        private bool           _requiresParagraphInPublicationCalculation;
        [NonSerialized]
        private bool           _requiresIsPartOfCaptionCalculation;
        /// <summary>
        /// The structural element fields that follow point at the very element objects held by the
        /// component parts, taken from the flat list. GetTextUnits can therefore set SuppressOutput
        /// on them directly.
        /// </summary>
        [NonSerialized]
        private TextFieldElement _citationKeyElement;
        [NonSerialized]
        private IndexInBibliographyFieldElement _indexInBibliographyFieldElement;
        [NonSerialized]
        private PersonFieldElement _structuralPersonFieldElement;
        [NonSerialized]
        private PersonFieldElement _structuralSecondaryPersonFieldElement;
        [NonSerialized]
        private LiteralElement  _dateTimeOpeningLiteral;
        [NonSerialized]
        private DateTimeFieldElement _dateTimeFieldElement;
        /// <summary>
        /// The component part holding the structural date. For most pattern-matched templates it is
        /// recorded only when AreElementsEncapsulated shows that the date and its neighbours form a
        /// part of their own.
        /// </summary>
        [NonSerialized]
        private ComponentPart  _dateTimeComponentPart;       
        /// <summary>
        /// Tells whether that date component part also holds the literals directly around the date.
        /// The flag below tells the same for the quotation page range element.
        /// </summary>
        [NonSerialized]
        private bool           _dateTimeComponentPartContainsOpeningAndClosingLiterals;
        [NonSerialized]
        private bool           _dateTimeComponentPartContainsQuotationPageRangeElement;
        [NonSerialized]
        private LiteralElement  _dateTimeClosingLiteral;
        [NonSerialized]
        private QuotationPageRangeFieldElement _quotationPageRangeFieldElement;
        /// <summary>
        /// Template-level closing literal set by AnalyzeTemplateBracketingType. The
        /// IsOnTemplateLevel flags next to the opening and closing literals are true only when the
        /// literal is the sole element of its component part.
        /// </summary>
        [NonSerialized]
        private LiteralElement  _structuralTemplateClosingLiteral;
        [NonSerialized]
        private bool _structuralTemplateClosingLiteralElementIsOnTemplateLevel;
        [NonSerialized]
        private LiteralElement  _structuralTemplateOpeningLiteral;
        [NonSerialized]
        private bool _structuralTemplateOpeningLiteralElementIsOnTemplateLevel;
        /// <summary>
        /// The ")" found after a lone opening parenthesis in
        /// PersonYearQuotationPageRangeOutsideParentheses templates. GetTextUnits suppresses it
        /// instead of the template closing literal when that one is null.
        /// </summary>
        [NonSerialized]
        private LiteralElement  _structuralSecondaryClosingLiteralElement;
        /// <summary>
        /// Set once in a constructor and never replaced. Rule set, citation style and reference
        /// type are all reached through it.
        /// </summary>
        private TemplateUseCase _useCase;
        [NonSerialized]
        private TemplateBracketingType _templateBracketingType;
        /// <summary>
        /// Nullable so that StructureType can treat "never computed" as a reason to analyze.
        /// AnalyzeStructure assigns Unknown first, so after an analysis it always holds a value.
        /// </summary>
        [NonSerialized]
        private TemplateStructureType? _templateStructureType;
        /// <summary>
        /// Whether a condition or an active component part filter refers to format option 1, 2 or
        /// 3. The flags are reset and recomputed by AnalyzeUsesFormatOptions.
        /// </summary>
        [NonSerialized]
        private bool _usesFormatOption1;
        [NonSerialized]
        private bool _usesFormatOption2;
        [NonSerialized]
        private bool _usesFormatOption3;

        #endregion

        #region Abstract Properties                                                                         

        /// <summary>
        /// Gets a value indicating whether this template can be moved down.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this template can be moved down; otherwise, <c>false</c>.
        /// </value>
        public abstract bool CanMoveDown { get; }

        /// <summary>
        /// Gets a value indicating whether this template can be moved up.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this template can be moved up; otherwise, <c>false</c>.
        /// </value>
        public abstract bool CanMoveUp { get; }

        /// <summary>
        /// Gets a value indicating whether this template has a user-defined name.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this template has a user-defined name; otherwise, <c>false</c>.
        /// </value>
        public abstract bool HasUserDefinedName { get; }

        /// <summary>
        /// Gets the name of a template or condition in the current UI language.
        /// </summary>
        /// <value>The name localized.</value>
        public abstract string NameLocalized { get; }

        /// <summary>
        /// Gets the position in template use case.
        /// </summary>
        /// <value>The position in template use case.</value>
        public abstract int PositionInTemplateUseCase { get; }

        #endregion

        #region Abstract Methods                                                                            

        /// <summary>
        /// Determines whether the specified citation meets all conditions of the current template.
        /// </summary>
        public abstract bool IsTemplateForCitation(Citation citation);

        /// <summary>
        /// Move template one position down.
        /// </summary>
        public abstract void MoveDown();

        /// <summary>
        /// Move template on position up.
        /// </summary>
        public abstract void MoveUp();

        #endregion

        #region Events                                                                                      

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copying the event to a local first means that a handler removed on another thread
        /// between the null test and the call cannot lead to a null invocation.
        /// </summary>
        internal void OnPropertyChanged(string propertyName)
        {
            var Handler = this.PropertyChanged;
            Handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region Constructors                                                                                

        /// <summary>
        /// Lock object for AnalyzeStructure, so two threads reading structural properties at once
        /// do not rebuild the shared caches together. The getters read the cached fields without
        /// taking it.
        /// </summary>
        readonly object _syncRoot = new object();

        /// <summary>
        /// Creates an empty template for a use case, with no component parts, empty notes and no
        /// name. A null use case is rejected because nearly every property goes through it.
        /// </summary>
        internal Template(TemplateUseCase useCase)
        {
            if (useCase == null) throw new ArgumentNullException("TemplateUseCase must not be null.");
            _useCase = useCase;

            // Notes start as the empty string here. The XML constructor leaves them null unless a
            // Notes element is read.
            this._notes = string.Empty;
            this._componentParts = new TemplateComponentPartCollection(this);
        }

        /// <summary>
        /// Reads a template from XML in the shape written by Save. Only element nodes are examined.
        /// Unknown element names, including the enclosing Template element, fall through the switch
        /// and are skipped. savedSchemaVersion is not consulted in this body.
        /// </summary>
        internal Template(TemplateUseCase useCase, XmlReader r, Version savedSchemaVersion)
        {
            if (useCase == null) throw new ArgumentNullException("TemplateUseCase must not be null.");
            _useCase = useCase;
            this._componentParts = new TemplateComponentPartCollection(this);

            // ReadElementContent* already moves to the next node, so that node is inspected without another Read.
            bool readNext = true;
            // Save writes AlwaysUseThisForAmbiguityResolving, NeverUseThisForAmbiguityResolving,
            // Name, Notes and ComponentParts in that order. After ReadElementContentAsBoolean on
            // the first, the reader already sits on the next element. readNext=false makes the
            // loop test that node without calling Read, which would step into its text and miss
            // the element.
            while (!readNext || r.Read())
            {
                // Reset so the following iteration reads again, unless the case below consumed an
                // element and left the reader on the next node.
                readNext = true;
                if (r.NodeType != XmlNodeType.Element) continue;

                string ElementName = r.Name;

                switch (ElementName)
                {
                    case "AlwaysUseThisForAmbiguityResolving":
                        // ReadElementContentAsBoolean accepts the XML Schema boolean forms, which
                        // include the lowercase "true" that Save writes. An unparsable value
                        // throws and ends construction.
                        _alwaysUseThisForAmbiguityResolving = r.ReadElementContentAsBoolean();
                        readNext = false;
                        break;

                    case "NeverUseThisForAmbiguityResolving":
                        _neverUseThisForAmbiguityResolving = r.ReadElementContentAsBoolean();
                        readNext = false;
                        break;

                    // Component parts are stored by id only. Each id is looked up first in the
                    // citation style's ComponentParts and then in its ParentComponentParts, so the
                    // parts must already exist in the style before templates are read.
                    case "ComponentParts":
                        // ReadSubtree confines the inner loop to the ComponentParts element, so
                        // ReadToFollowing cannot run past its end tag into later siblings.
                        using (XmlReader SubReader = r.ReadSubtree())
                        {
                            // Initializing is raised while the parts are added and lowered
                            // afterwards. What it changes is handled inside
                            // TemplateComponentPartCollection.
                            this.ComponentParts.Initializing = true;
                            while (SubReader.ReadToFollowing("ComponentPart"))
                            {
                                // The first attribute is taken as the id without checking its
                                // name. Save writes refid as the only attribute, so the two line
                                // up.
                                SubReader.MoveToFirstAttribute();
                                var Id = SubReader.ReadContentAsString();
                                var ComponentPart = useCase.CitationStyle.ComponentParts.FindId(Id);
                                if (ComponentPart == null)
                                {
                                    ComponentPart = useCase.CitationStyle.ParentComponentParts.FindId(Id);
                                }

                                // An id found in neither collection is reported as a warning trace
                                // and dropped. The loaded template then simply has fewer parts
                                // than were saved, in the same relative order.
                                if (ComponentPart == null)
                                {
                                    Telemetry.TrackTrace("ComponentPart ID not found", SeverityLevel.Warning, ("Id", Id));
                                }
                                else
                                {
                                    this.ComponentParts.Add(ComponentPart);
                                }
                                // Moving back from the attribute to the element lets
                                // ReadToFollowing continue from the element node for the next
                                // ComponentPart.
                                SubReader.MoveToElement();
                            }
                            this.ComponentParts.Initializing = false;
                        }
                        // Parsing ends after ComponentParts, and any later child of the template
                        // is not read. This fits Save, which writes ComponentParts as the last
                        // child.
                        return;

                    case "Name":
                        // Name and Notes are read as plain strings. Notes saved as CDATA come back
                        // as their text content, and an empty element gives the empty string.
                        _name = r.ReadElementContentAsString();
                        readNext = false;
                        break;

                    case "Notes":
                        _notes = r.ReadElementContentAsString();
                        readNext = false;
                        break;
                }
            }
        }

        #endregion

        #region Public Properties                                                                           

        /// <summary>
        /// If another template is chosen for a reference so that Group 2 has to be printed (and
        /// as a result adding a year behind the Group 1 text), Citavi will print Author & Year
        /// even though there is another template with higher priority that would be executed in
        /// the absence of such ambiguity. Citavi will not check whether this other template
        /// outputs Author & Year unless you select this option.
        /// </summary>
        public bool AlwaysUseThisForAmbiguityResolvingRegardlessOfOutput
        {
            get { return _alwaysUseThisForAmbiguityResolvingRegardlessOfOutput; }
            // The setter is ignored when the value is unchanged, when the use case or rule set is
            // missing, and for bibliography rule sets. In each case it returns without error and
            // the flag keeps its old value.
            set
            {
                if (_alwaysUseThisForAmbiguityResolvingRegardlessOfOutput == value)
                {
                    return;
                }

                if (this.TemplateUseCase == null || this.TemplateUseCase.RuleSet == null)
                {
                    return;
                }

                if (this.TemplateUseCase.RuleSet.RuleSetType == RuleSetType.Bibliography)
                {
                    return;
                }

                // Turning this flag on clears the first other flag found set, Always before Never.
                // Turning it off clears nothing. Example: with Never=true, setting this to true
                // leaves Never=false and this true.
                if (value && _alwaysUseThisForAmbiguityResolving)
                {
                    _alwaysUseThisForAmbiguityResolving = false;
                }
                else if (value && _neverUseThisForAmbiguityResolving)
                {
                    _neverUseThisForAmbiguityResolving = false;
                }

                _alwaysUseThisForAmbiguityResolvingRegardlessOfOutput = value;

                // Marks the owning citation style dirty. The template's structure cache is left
                // alone, since AnalyzeStructure does not read these flags.
                CitationStyle.SetDirty(true);
            }
        }

        /// <summary>
        /// Same guard conditions as the property above. Setting it to true clears Never or
        /// RegardlessOfOutput, whichever is found set first.
        /// </summary>
        public bool AlwaysUseThisForAmbiguityResolving
        {
            get { return _alwaysUseThisForAmbiguityResolving; }
            set
            {
                if (_alwaysUseThisForAmbiguityResolving == value)
                {
                    return;
                }

                if (this.TemplateUseCase == null || this.TemplateUseCase.RuleSet == null)
                {
                    return;
                }

                if (this.TemplateUseCase.RuleSet.RuleSetType == RuleSetType.Bibliography)
                {
                    return;
                }

                // Here Never is checked before RegardlessOfOutput. Example: with
                // RegardlessOfOutput=true, setting this to true clears RegardlessOfOutput and sets
                // this.
                if (value && _neverUseThisForAmbiguityResolving)
                {
                    _neverUseThisForAmbiguityResolving = false;
                }
                else if (value && _alwaysUseThisForAmbiguityResolvingRegardlessOfOutput)
                {
                    _alwaysUseThisForAmbiguityResolvingRegardlessOfOutput = false;
                }

                _alwaysUseThisForAmbiguityResolving = value;

                // As with the other two flags, only the citation style is marked dirty, not the
                // structure cache.
                CitationStyle.SetDirty(true);
            }
        }

        /// <summary>
        /// Same guard conditions again. Turning this on clears Always first, or else
        /// RegardlessOfOutput.
        /// </summary>
        public bool NeverUseThisForAmbiguityResolving
        {
            get { return _neverUseThisForAmbiguityResolving; }
            set
            {
                if (_neverUseThisForAmbiguityResolving == value)
                {
                    return;
                }

                if (this.TemplateUseCase == null || this.TemplateUseCase.RuleSet == null)
                {
                    return;
                }

                if (this.TemplateUseCase.RuleSet.RuleSetType == RuleSetType.Bibliography)
                {
                    return;
                }

                // Example: with Always=true, setting Never to true gives Always=false and
                // Never=true. Setting Never to false afterwards leaves all three false.
                if (value && _alwaysUseThisForAmbiguityResolving)
                {
                    _alwaysUseThisForAmbiguityResolving = false;
                }
                else if (value && _alwaysUseThisForAmbiguityResolvingRegardlessOfOutput)
                {
                    _alwaysUseThisForAmbiguityResolvingRegardlessOfOutput = false;
                }

                _neverUseThisForAmbiguityResolving = value;

                CitationStyle.SetDirty(true);
            }
        }

        /// <summary>
        /// Gets the citation style. A short-cut for <see cref="TemplateUseCase.CitationStyle"/>.
        /// </summary>
        /// <value>Returns the requested citation style object.</value>
        public CitationStyle CitationStyle => this.TemplateUseCase.CitationStyle;

        /// <summary>
        /// Gets a value indicating whether this template has at least one reference ID placeholder.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this template has at least one reference ID placeholder; otherwise, <c>false</c>.
        /// </value>
        public bool ContainsIdentifierForReferenceAmbiguityResolving
        {
            // Walks the component parts directly rather than the cached Elements, so it never
            // triggers AnalyzeStructure. It returns true at the first field element whose
            // reference property descriptor is flagged as an ambiguity-resolving identifier. No
            // parts, null element lists and unknown property ids all give false.
            get
            {
                if (this.ComponentParts == null) return false;

                foreach (var ComponentPart in this.ComponentParts)
                {
                    if (ComponentPart.Elements == null)
                    {
                        continue;
                    }

                    foreach (var Element in ComponentPart.Elements)
                    {
                        var FieldElement = Element as FieldElement;
                        if (FieldElement == null)
                        {
                            continue;
                        }

                        var PropertyDescriptor = ReferencePropertyDescriptor.GetPropertyDescriptor(FieldElement.PropertyId);
                        if (PropertyDescriptor == null)
                        {
                            continue;
                        }

                        if (PropertyDescriptor.IsIdentifierForReferenceAmbiguityResolving)
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Gets the component parts of the current template.
        /// </summary>
        /// <value>The component parts.</value>
        public TemplateComponentPartCollection ComponentParts => _componentParts;

        /// <summary>
        /// Gets all elements of all component parts as a flat list.
        /// </summary>
        /// <value>The elements.</value>
        public IEnumerable<IElement> Elements
        {
            get
            {
                // Reading this or any other structural property may run the full analysis. That
                // takes the lock and rebuilds every cache, not only the one asked for.
                if (!IsStructureAnalyzed || IsStructureDirty)
                {
                    AnalyzeStructure();
                }

                return _flatElementList;
            }
        }

        /// <summary>
        /// Gets the name of the template with the full path.
        /// </summary>
        /// <value>The full name localized.</value>
        public string FullNameLocalized
        {
            // Joins rule set, use case and template names with " - ", for example "A - B - C".
            // When the use case inherits from another, the template's own name is left out and the
            // result is "A - B".
            get
            {
                if (this.TemplateUseCase.InheritFrom == null)
                {
                    return string.Format(CultureInfo.CurrentCulture, "{0} - {1} - {2}", this.TemplateUseCase.RuleSet.NameLocalized, this.TemplateUseCase.NameLocalized, this.NameLocalized);
                }
                return string.Format(CultureInfo.CurrentCulture, "{0} - {1}", this.TemplateUseCase.RuleSet.NameLocalized, this.TemplateUseCase.NameLocalized);
            }
        }

        /// <summary>
        /// Gets the ID.
        /// </summary>
        /// <value>The ID.</value>
        public string Id
        {
            get
            {
                // The id is created lazily as a new GUID on first read and then kept. Neither Save
                // nor the XML constructor handles it, so a template read back from XML gets a
                // fresh one.
                if (string.IsNullOrEmpty(_id))
                {
                    _id = Guid.NewGuid().ToString();
                }
                return _id;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the structure is analyzed.
        /// </summary>
        /// <value>The is structure analyzed.</value>
        public bool IsStructureAnalyzed
        {
            get { return _isStructureAnalyzed; }
            // Private: only the analysis and Save change it through this setter. SetStructureDirty
            // writes the backing field directly.
            private set
            {
                // Only do work if the value has changed
                if (value == _isStructureAnalyzed) return;

                _isStructureAnalyzed = value;

                // If the structure is analyzed, it is not dirty
                if (value)
                {
                    _isStructureDirty = false;
                }
            }
        }

        /// <summary>
        /// Gets a value that indicates if the structure cache is dirty.
        /// </summary>
        /// <value>The is structure dirty.</value>
        public bool IsStructureDirty
        {
            // Only SetStructureDirty raises this flag; there is no public setter.
            get { return _isStructureDirty; }
        }

        /// <summary>
        /// Gets or sets the notes. Allows you to add comments or remarks about a citation
        /// template. The notes are not printed.
        /// </summary>
        public string Notes
        {
            get { return _notes; }

            set
            {
                // The value is cleaned before comparison. A new value that differs from the stored
                // one only in what StringUtility.Clean removes is ignored and does not mark the
                // style dirty.
                value = StringUtility.Clean(value, false);
                if (value == this.Notes)
                {
                    return;
                }

                _notes = value;
                this.CitationStyle.SetDirty(true);
            }
        }

        /// <summary>
        /// Plain field access. Unlike Notes, setting the name neither cleans the value nor marks
        /// the style dirty, and derived classes may override it. Save writes it only when
        /// HasUserDefinedName is true.
        /// </summary>
        public virtual string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Gets the person field elements.
        /// </summary>
        /// <value>The person field elements.</value>
        public IEnumerable<PersonFieldElement> PersonFieldElements
        {
            get
            {
                if (!IsStructureAnalyzed || IsStructureDirty)
                {
                    AnalyzeStructure();
                }
                // Never null after an analysis: an empty sequence when there are no parts, no
                // elements or no person elements.
                return _personFieldElements;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this template requires page in publication calculation (for the structvb command).
        /// </summary>
        /// <value>
        ///   <c>true</c> if this template requires page in publication calculation; otherwise, <c>false</c>.
        /// </value>
        public bool RequiresPageInPublicationCalculation
        {
            // The value is recomputed only during an analysis. Edits to condition macro code or
            // filter code reach it only after the structure has been marked dirty or not analyzed.
            get
            {
                if (!IsStructureAnalyzed || IsStructureDirty)
                {
                    AnalyzeStructure();
                }
                return _requiresPageInPublicationCalculation;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this template requires paragraph in publication calculation (for the structvb command).
        /// </summary>
        /// <value>
        ///   <c>true</c> if this template requires paragraph in publication calculation; otherwise, <c>false</c>.
        /// </value>
        public bool RequiresParagraphInPublicationCalculation
        {
            get
            {
                if (!IsStructureAnalyzed || IsStructureDirty)
                {
                    AnalyzeStructure();
                }
                return _requiresParagraphInPublicationCalculation;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this template requires is part of caption calculation (for the structvb command).
        /// </summary>
        /// <value>
        ///   <c>true</c> if this template requires is part of caption calculation; otherwise, <c>false</c>.
        /// </value>
        public bool RequiresIsPartOfCaptionCalculation
        {
            get
            {
                if (!IsStructureAnalyzed || IsStructureDirty)
                {
                    AnalyzeStructure();
                }
                return _requiresIsPartOfCaptionCalculation;
            }
        }

        #endregion

        #region Public Internal Properties                                                                  

        /// <summary>
        /// Shortcuts used by the analyzers. They assume the use case has a rule set.
        /// </summary>
        private RuleSet RuleSet => this.TemplateUseCase.RuleSet;

        private RuleSetType RuleSetType => this.TemplateUseCase.RuleSet.RuleSetType;

        #endregion

        #region Public Structural Properties                                                                

        /// <summary>
        /// Gets the citation key element in structural templates.
        /// </summary>
        /// <value>The structural citation key element.</value>
        public TextFieldElement StructuralCitationKeyElement
        {
            get
            {
                // Set for CitationKey structure types from the matched pattern. For type Other it
                // is the first text field bound to the citation key; other types leave it null.
                if (!IsStructureAnalyzed || IsStructureDirty) AnalyzeStructure();
                return _citationKeyElement;
            }
        }

        /// <summary>
        /// Gets the index in bibliography field element in structural templates.
        /// </summary>
        /// <value>Structural in-text and footnote citations PlaceholderCitations via index in
        /// bibliography will return this template even if the reference does not have an index the
        /// element is unsuppressed in that case and prints nothing</value>
        public IndexInBibliographyFieldElement StructuralIndexInBibliographyFieldElement
        {
            get
            {
                if (!IsStructureAnalyzed || IsStructureDirty)
                {
                    AnalyzeStructure();
                }
                // Filled for IndexInBibliography patterns. For type Other it is the first
                // index-in-bibliography element unless the rule set is the bibliography.
                return _indexInBibliographyFieldElement;
            }
        }

        /// <summary>
        /// Gets the person field element in structural templates.
        /// The person field element is also suppressed if the secondary person is used as structural person.
        /// </summary>
        /// <value>The structural person field element.</value>
        public PersonFieldElement StructuralPersonFieldElement
        {
            get
            {
                // For pattern-matched types this is the person element at the position the pattern
                // fixes. For Other it depends on the first person's position and on the reference
                // type; see AnalyzeTemplateStructureType.
                if (!IsStructureAnalyzed || IsStructureDirty) AnalyzeStructure();
                return _structuralPersonFieldElement;
            }
        }

        /// <summary>
        /// Gets the secondary person field element in structural templates.
        /// If the secondary person field element is used as structural person, this person field element is also suppressed.
        /// </summary>
        /// <value>The structural person field element.</value>
        public PersonFieldElement StructuralSecondaryPersonFieldElement
        {
            get
            {
                // Assigned only when the structure type is Other.
                if (!IsStructureAnalyzed || IsStructureDirty) AnalyzeStructure();
                return _structuralSecondaryPersonFieldElement;
            }
        }

        /// <summary>
        /// Gets the opening literal element of the date time field element in structural templates.
        /// </summary>
        /// <value>The structural opening literal element of the date time field element.</value>
        public LiteralElement StructuralDateTimeOpeningLiteralElement
        {
            get
            {
                if (!IsStructureAnalyzed || IsStructureDirty) AnalyzeStructure();
                // Only PersonYearInParentheses patterns set the date opening and closing literals.
                // Every other outcome leaves them null after the cleanup.
                return _dateTimeOpeningLiteral;
            }
        }

        /// <summary>
        /// Gets the date time field element in structural templates.
        /// </summary>
        /// <value>The structural date time field element.</value>
        public DateTimeFieldElement StructuralDateTimeFieldElement
        {
            get
            {
                if (!IsStructureAnalyzed || IsStructureDirty)
                {
                    AnalyzeStructure();
                }
                // In all but one of the patterns with two date elements, this is the later date,
                // the one after the literal between them.
                return _dateTimeFieldElement;
            }
        }

        /// <summary>
        /// Gets the component part with the date time field element.
        /// </summary>
        /// <value>The component part with the date time field element.</value>
        public ComponentPart StructuralDateTimeComponentPart
        {
            get
            {
                if (!IsStructureAnalyzed || IsStructureDirty)
                {
                    AnalyzeStructure();
                }
                return _dateTimeComponentPart;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the _contains opening and closing literals of the component part with the _date time field element.
        /// </summary>
        /// <value>
        ///   <c>true</c> if _component part with the _date time field element contains the opening and closing literal; otherwise, <c>false</c>.
        /// </value>
        public bool StructuralDateTimeComponentPartContainsOpeningAndClosingLiterals
        {
            get
            {
                if (!IsStructureAnalyzed || IsStructureDirty)
                {
                    AnalyzeStructure();
                }
                // True only in PersonYearInParentheses branches whose encapsulated run starts at
                // the date opening literal and ends at the closing literal.
                return _dateTimeComponentPartContainsOpeningAndClosingLiterals;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the component part with the date time field element contains the quotation page range element.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the component part with the date time field element contains the quotation page range element; otherwise, <c>false</c>.
        /// </value>
        public bool StructuralDateTimeComponentPartContainsQuotationPageRangeElement
        {
            get
            {
                if (!IsStructureAnalyzed || IsStructureDirty)
                {
                    AnalyzeStructure();
                }
                // True only when the encapsulation check that succeeded included the quotation
                // page range element in the date's component part.
                return _dateTimeComponentPartContainsQuotationPageRangeElement;
            }
        }

        /// <summary>
        /// Gets the closing literal element of the date time field element in structural templates.
        /// </summary>
        /// <value>The structural closing literal element of the date time field element.</value>
        public LiteralElement StructuralDateTimeClosingLiteralElement
        {

            get
            {
                if (!IsStructureAnalyzed || IsStructureDirty) AnalyzeStructure();
                // Null unless a PersonYearInParentheses pattern matched. The closing literal there
                // is the last literal of the pattern, which is not always the element right after
                // the date.
                return _dateTimeClosingLiteral;
            }
        }

        /// <summary>
        /// Gets the quotation page range field element in structural templates.
        /// </summary>
        /// <value>The structural quotation page range field element.</value>
        public QuotationPageRangeFieldElement StructuralQuotationPageRangeFieldElement
        {
            get
            {
                if (!IsStructureAnalyzed || IsStructureDirty)
                {
                    AnalyzeStructure();
                }
                // Set from the pattern position for matched types. For Other it is the first
                // quotation page range element outside the bibliography rule set.
                return _quotationPageRangeFieldElement;
            }
        }

        /// <summary>
        /// Gets the closing literal element in structural templates.
        /// </summary>
        /// <value>The structural closing literal element.</value>
        public LiteralElement StructuralTemplateClosingLiteralElement
        {
            get
            {
                if (!IsStructureAnalyzed || IsStructureDirty)
                {
                    AnalyzeStructure();
                }
                // Set by AnalyzeTemplateBracketingType. It is the last flat element when first and
                // last literals form a recognized pair, or the last literal of an
                // index-in-bibliography template.
                return _structuralTemplateClosingLiteral;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the _structural closing literal element is on template level.
        /// </summary>
        /// <value><c>true</c> if the _structural closing literal element is on template level; otherwise, <c>false</c>.</value>
        public bool StructuralTemplateClosingLiteralElementIsOnTemplateLevel
        {
            get
            {
                if (!IsStructureAnalyzed || IsStructureDirty)
                {
                    AnalyzeStructure();
                }
                // True only when the closing literal is the single element of its own component
                // part.
                return _structuralTemplateClosingLiteralElementIsOnTemplateLevel;
            }
        }

        /// <summary>
        /// Gets the opening literal element in structural templates.
        /// </summary>
        /// <value>The structural opening literal element.</value>
        public LiteralElement StructuralTemplateOpeningLiteralElement
        {
            get
            {
                if (!IsStructureAnalyzed || IsStructureDirty)
                {
                    AnalyzeStructure();
                }
                return _structuralTemplateOpeningLiteral;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the _structural opening literal element is on template level.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the _structural opening literal element is on template level; otherwise, <c>false</c>.
        /// </value>
        public bool StructuralTemplateOpeningLiteralElementIsOnTemplateLevel
        {
            get
            {
                if (!IsStructureAnalyzed || IsStructureDirty)
                {
                    AnalyzeStructure();
                }
                // True only when the opening literal is the single element of its own component
                // part. False whenever there is no opening literal.
                return _structuralTemplateOpeningLiteralElementIsOnTemplateLevel;
            }
        }

        /// <summary>
        /// Gets the temporary closing literal element in the PersonYearQuotationPageRangeOutsideParentheses structure.
        /// </summary>
        /// <value>The temporary closing literal element.</value>
        public LiteralElement StructuralSecondaryClosingLiteralElement
        {
            get
            {
                if (!IsStructureAnalyzed || IsStructureDirty)
                {
                    AnalyzeStructure();
                }
                // Null unless the structure type is PersonYearQuotationPageRangeOutsideParentheses
                // and the first literal is "(" with a later ")" literal.
                return _structuralSecondaryClosingLiteralElement;
            }
        }

        /// <summary>
        /// Gets the template use case.
        /// </summary>
        /// <value>The template use case.</value>
        public TemplateUseCase TemplateUseCase => _useCase;

        /// <summary>
        /// Gets the bracketing type of the current template.
        /// </summary>
        /// <value>Returns the bracketing type of the current template.</value>
        public TemplateBracketingType BracketingType
        {
            // Bibliography templates are always None. Other templates get a type from the literals
            // at the ends of the flat list.
            get
            {
                if (!IsStructureAnalyzed || IsStructureDirty)
                {
                    AnalyzeStructure();
                }
                return _templateBracketingType;
            }
        }

        /// <summary>
        /// Gets the structure type of the current template.
        /// </summary>
        /// <value>Returns the structure type of the current template.</value>
        public TemplateStructureType StructureType
        {
            get
            {
                // Unlike the other getters, this one re-analyzes when no structure type has been
                // computed, instead of checking the dirty flag. SetStructureDirty also clears the
                // analyzed flag, so a dirty template is re-analyzed here as well.
                if (!IsStructureAnalyzed || !_templateStructureType.HasValue) AnalyzeStructure();

                // .Value always has a value here, because AnalyzeStructure assigns Unknown before
                // anything else.
                return _templateStructureType.Value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the current template uses the add format option 1 element function (PlaceholderCitationFormatOption1).
        /// </summary>
        /// <value>
        ///   <c>true</c> if the current template uses the add format option 1 element function (PlaceholderCitationFormatOption1); otherwise, <c>false</c>.
        /// </value>
        public bool UsesFormatOption1
        {
            get
            {
                if (!IsStructureAnalyzed || IsStructureDirty)
                {
                    AnalyzeStructure();
                }
                return _usesFormatOption1;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the current template uses the add format option 2 element function (PlaceholderCitationFormatOption2).
        /// </summary>
        /// <value>
        ///   <c>true</c> if the current template uses the add format option 2 element function (PlaceholderCitationFormatOption2); otherwise, <c>false</c>.
        /// </value>
        public bool UsesFormatOption2
        {
            get
            {
                if (!IsStructureAnalyzed || IsStructureDirty)
                {
                    AnalyzeStructure();
                }
                return _usesFormatOption2;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the current template uses the add format option 3 element function (PlaceholderCitationFormatOption3).
        /// </summary>
        /// <value>
        ///   <c>true</c> if the current template uses the add format option 3 element function (PlaceholderCitationFormatOption3); otherwise, <c>false</c>.
        /// </value>
        public bool UsesFormatOption3
        {
            get
            {
                if (!IsStructureAnalyzed || IsStructureDirty)
                {
                    AnalyzeStructure();
                }
                return _usesFormatOption3;
            }
        }


        /// <summary>
        /// Gets a value indicating whether the current template uses any of the add format option 1, 2 or 3 element functions 
        /// (PlaceholderCitationFormatOption1, PlaceholderCitationFormatOption2 or PlaceholderCitationFormatOption3).
        /// </summary>
        /// <value>
        ///   <c>true</c> if current template uses any of the add format option 1, 2 or 3 element functions 
        /// (PlaceholderCitationFormatOption1, PlaceholderCitationFormatOption2 or PlaceholderCitationFormatOption3);
        /// otherwise, <c>false</c>.</value>
        public bool UsesAnyFormatOption
        {
            get
            {
                if (!IsStructureAnalyzed || IsStructureDirty)
                {
                    AnalyzeStructure();
                }
                // Combines the three cached flags. It is true if any condition or active filter
                // mentions one of the options.
                return _usesFormatOption1 || _usesFormatOption2 || _usesFormatOption3;
            }
        }

        #endregion

        #region Analysis Method                                                                             

        /// <summary>
        /// Rebuilds the structural caches under the lock. It clears them, flattens the parts,
        /// collects the person elements, then runs the analyzers in a fixed order. The bracketing
        /// analysis must follow the structure analysis because two of its branches test the
        /// structure type just computed.
        /// </summary>
        private void AnalyzeStructure()
        {
            lock (_syncRoot)
            {
                #region Cleanup

                // These resets keep values from an earlier analysis out of a pattern that does not
                // assign them. The bracketing analysis also relies on the bracketing type starting
                // as Unknown.
                _templateStructureType = TemplateStructureType.Unknown;
                _templateBracketingType = TemplateBracketingType.Unknown;
                _structuralTemplateOpeningLiteral = null;
                _structuralTemplateOpeningLiteralElementIsOnTemplateLevel = false;
                _structuralTemplateClosingLiteral = null;
                _structuralTemplateClosingLiteralElementIsOnTemplateLevel = false;
                _structuralSecondaryClosingLiteralElement = null;
                _citationKeyElement = null;
                _indexInBibliographyFieldElement = null;
                _structuralPersonFieldElement = null;
                _dateTimeFieldElement = null;
                _dateTimeComponentPart = null;
                _dateTimeComponentPartContainsOpeningAndClosingLiterals = false;
                _dateTimeOpeningLiteral = null;
                _dateTimeClosingLiteral = null;
                _quotationPageRangeFieldElement = null;
                _flatElementList = null;
                _personFieldElements = null;

                #endregion

                #region Get flat element list in memorized variable

                // No component parts: both lists become empty and the template counts as analyzed.
                // Structure and bracketing type stay Unknown because the analyzers below do not
                // run.
                if (ComponentParts == null || !ComponentParts.Any())
                {
                    _personFieldElements = Enumerable.Empty<PersonFieldElement>();
                    _flatElementList     = Enumerable.Empty<IElement>();

                    IsStructureAnalyzed = true;
                    return;
                }

                // SelectMany keeps part order and the element order inside each part, so index 0
                // is the first element of the first part. ToList materializes the result once, so
                // the many Count and ElementAt calls below do not re-enumerate the parts.
                _flatElementList = ComponentParts.SelectMany(part => part.Elements, (part, element) => element).ToList();

                // ==================================================================
                // Security check for invalid styles during an import
                // ==================================================================
                if (_flatElementList == null || !_flatElementList.Any())
                {
                    // Parts exist but hold no elements: the flat list stays the empty list, the
                    // analyzers are skipped, and both types remain Unknown.
                    _personFieldElements = Enumerable.Empty<PersonFieldElement>();

                    IsStructureAnalyzed = true;
                    return;
                }


                // Person elements in flat order. The emptiness check below swaps an empty list for
                // Enumerable.Empty.
                _personFieldElements = _flatElementList.Where(element => element is PersonFieldElement).Select(element => (PersonFieldElement)element).ToList();
                if (_personFieldElements == null || !_personFieldElements.Any())
                {
                    _personFieldElements = Enumerable.Empty<PersonFieldElement>();
                }

                #endregion

                #region Analyze Structure

                // Order matters here. The structure type comes first, then bracketing, which reads
                // _templateStructureType. The three requirement scans and the format option scan
                // depend on neither.
                AnalyzeTemplateStructureType();

                AnalyzeTemplateBracketingType();

                AnalyzeRequirementForPageInPublicationCalculation();
                AnalyzeRequirementForParagraphInPublicationCalculation();
                AnalyzeRequirementForIsPartOfCaptionCalculation();

                AnalyzeUsesFormatOptions();

                #region Analysis

                // Set only after every analyzer has run, which also clears the dirty flag.
                IsStructureAnalyzed = true;

                #endregion

                #endregion

            }
        }

        /// <summary>
        /// Classifies the flat element list by its exact length and the types at each position.
        /// In-text and footnote templates are tried against citation-key patterns, then person-year
        /// patterns, then index-in-bibliography patterns. The first branch that matches wins and
        /// records the structural elements at the positions the pattern fixes. Anything unmatched,
        /// and every bibliography template, becomes Other, where structural elements are searched
        /// for by type.
        /// </summary>
        private void AnalyzeTemplateStructureType()
        {
            if (_flatElementList == null || !_flatElementList.Any())
            {
                _templateStructureType = TemplateStructureType.Unknown;
                return;
            }

            // CitationKey
            if (RuleSetType == RuleSetType.InTextCitation
                || RuleSetType == RuleSetType.Footnote)
            {
                // {{CK:MyPropertyB}}
                if (_flatElementList.Count() == 1
                    && _flatElementList.ElementAt(0) is TextFieldElement
                    && ((TextFieldElement)_flatElementList.ElementAt(0)).PropertyId == ReferencePropertyId.CitationKey)
                {
                    // A template made of the citation key field alone: the key at index 0 becomes
                    // the structural citation key element.
                    _templateStructureType = TemplateStructureType.CitationKey;
                    _citationKeyElement = _flatElementList.ElementAt(0) as TextFieldElement;
                }
                // {{CK:MyPropertyB}}<span style="color: #FF0000;font-size: 16px;">{{QP:MyPropertyB}}</span>
                else if (_flatElementList.Count() == 2
                    && _flatElementList.ElementAt(0) is TextFieldElement
                    && ((TextFieldElement)_flatElementList.ElementAt(0)).PropertyId == ReferencePropertyId.CitationKey
                    && _flatElementList.ElementAt(1) is QuotationPageRangeFieldElement)
                {
                    // Citation key followed directly by a quotation page range. Both are recorded,
                    // and no literal is involved.
                    _templateStructureType = TemplateStructureType.CitationKey;
                    _citationKeyElement = _flatElementList.ElementAt(0) as TextFieldElement;
                    _quotationPageRangeFieldElement = _flatElementList.ElementAt(1) as QuotationPageRangeFieldElement;
                }
                // <span style="color: #FF0000;font-size: 16px;">(</span>{{CK:MyPropertyB}}<span style="color: #FF0000;font-size: 16px;">)</span>
                else if (_flatElementList.Count() == 3
                    && _flatElementList.ElementAt(0) is LiteralElement
                    && _flatElementList.ElementAt(1) is TextFieldElement
                    && ((TextFieldElement)_flatElementList.ElementAt(1)).PropertyId == ReferencePropertyId.CitationKey
                    && _flatElementList.ElementAt(2) is LiteralElement)
                {
                    // With a literal on each side, the key sits at index 1. The literals are not
                    // stored here; the bracketing analysis picks them up as opening and closing
                    // literals.
                    _templateStructureType = TemplateStructureType.CitationKey;
                    _citationKeyElement = _flatElementList.ElementAt(1) as TextFieldElement;
                }
                // <span style="color: #FF0000;font-size: 16px;">(</span>{{CK:MyPropertyB}}<span style="color: #FF0000;font-size: 16px;">)</span><span style="color: #FF0000;font-size: 16px;">[</span>{{QP:MyPropertyB}}<span style="color: #FF0000;font-size: 16px;">]</span>
                else if (_flatElementList.Count() == 4
                    && _flatElementList.ElementAt(0) is LiteralElement
                    && _flatElementList.ElementAt(1) is TextFieldElement
                    && ((TextFieldElement)_flatElementList.ElementAt(1)).PropertyId == ReferencePropertyId.CitationKey
                    && _flatElementList.ElementAt(2) is QuotationPageRangeFieldElement
                    && _flatElementList.ElementAt(3) is LiteralElement)
                {
                    // The page range must come directly after the key and before the closing
                    // literal. A literal between them makes the list fall through to the later
                    // pattern blocks.
                    _templateStructureType = TemplateStructureType.CitationKey;
                    _citationKeyElement = _flatElementList.ElementAt(1) as TextFieldElement;
                    _quotationPageRangeFieldElement = _flatElementList.ElementAt(2) as QuotationPageRangeFieldElement;
                }
            }


            // Person-year patterns run only when no citation-key pattern matched. The order of the
            // else-if branches settles overlaps. [Literal, Person, Date, Literal] is caught by a
            // PersonYear branch, while [Person, Literal, Date, Literal] fails the PersonYear tests
            // at index 1 and reaches the PersonYearInParentheses branches.
            if ((RuleSetType == RuleSetType.InTextCitation || RuleSetType == RuleSetType.Footnote)
                && _templateStructureType == TemplateStructureType.Unknown)
            {
                // PersonYear

                // {{P:MyPropertyP}}{{Y:Order}}
                if (_flatElementList.Count() == 2
                    && _flatElementList.ElementAt(0) is PersonFieldElement
                    && _flatElementList.ElementAt(1) is DateTimeFieldElement)
                {
                    // [Person, Date]: the person at 0 and the date at 1 become the structural
                    // elements, and no component part is recorded.
                    _templateStructureType = TemplateStructureType.PersonYear;
                    _structuralPersonFieldElement = _flatElementList.ElementAt(0) as PersonFieldElement;
                    _dateTimeFieldElement = _flatElementList.ElementAt(1) as DateTimeFieldElement;
                }
                // {{P:MyPropertyP}}{{Y:Order}}<span style="color: #FF0000;font-size: 16px;"> </span>
                else if (_flatElementList.Count() == 3
                    && _flatElementList.ElementAt(0) is PersonFieldElement
                    && _flatElementList.ElementAt(1) is DateTimeFieldElement
                    && _flatElementList.ElementAt(2) is LiteralElement)
                {
                    // A trailing literal after person and date is allowed and stays an ordinary
                    // element.
                    _templateStructureType = TemplateStructureType.PersonYear;
                    _structuralPersonFieldElement = _flatElementList.ElementAt(0) as PersonFieldElement;
                    _dateTimeFieldElement = _flatElementList.ElementAt(1) as DateTimeFieldElement;
                }
                // {{P:MyPropertyP}}{{Y:Order}}{{QP:MyPropertyB}}
                else if (_flatElementList.Count() == 3
                    && _flatElementList.ElementAt(0) is PersonFieldElement
                    && _flatElementList.ElementAt(1) is DateTimeFieldElement
                    && _flatElementList.ElementAt(2) is QuotationPageRangeFieldElement)
                {
                    // Person, date, then page range with nothing between. All three are recorded.
                    _templateStructureType = TemplateStructureType.PersonYear;
                    _structuralPersonFieldElement = _flatElementList.ElementAt(0) as PersonFieldElement;
                    _dateTimeFieldElement = _flatElementList.ElementAt(1) as DateTimeFieldElement;
                    _quotationPageRangeFieldElement = _flatElementList.ElementAt(2) as QuotationPageRangeFieldElement;
                }
                // {{P:MyPropertyP}}{{Y:Order}}{{QP:MyPropertyB}}<span style="color: #FF0000;font-size: 16px;"> </span>
                else if (_flatElementList.Count() == 4
                    && _flatElementList.ElementAt(0) is PersonFieldElement
                    && _flatElementList.ElementAt(1) is DateTimeFieldElement
                    && _flatElementList.ElementAt(2) is LiteralElement
                    && _flatElementList.ElementAt(3) is QuotationPageRangeFieldElement)
                {
                    // A literal may separate the date from the page range, which is taken from
                    // index 3.
                    _templateStructureType = TemplateStructureType.PersonYear;
                    _structuralPersonFieldElement = _flatElementList.ElementAt(0) as PersonFieldElement;
                    _dateTimeFieldElement = _flatElementList.ElementAt(1) as DateTimeFieldElement;
                    _quotationPageRangeFieldElement = _flatElementList.ElementAt(3) as QuotationPageRangeFieldElement;
                }
                // <span style="color: #FF0000;font-size: 16px;">(</span>{{P:MyPropertyP}}{{Y:Order}}<span style="color: #FF0000;font-size: 16px;">)</span>
                else if (_flatElementList.Count() == 4
                    && _flatElementList.ElementAt(0) is LiteralElement
                    && _flatElementList.ElementAt(1) is PersonFieldElement
                    && _flatElementList.ElementAt(2) is DateTimeFieldElement
                    && _flatElementList.ElementAt(3) is LiteralElement)
                {
                    // Wrapped in literals: person at 1, date at 2. The outer literals are left for
                    // the bracketing analysis.
                    _templateStructureType = TemplateStructureType.PersonYear;
                    _structuralPersonFieldElement = _flatElementList.ElementAt(1) as PersonFieldElement;
                    _dateTimeFieldElement = _flatElementList.ElementAt(2) as DateTimeFieldElement;
                }
                // <span style="color: #FF0000;font-size: 16px;">(</span>{{P:MyPropertyP}}{{Y:Order}}<span style="color: #FF0000;font-size: 16px;">)</span><span style="color: #FF0000;font-size: 16px;"> </span>
                else if (_flatElementList.Count() == 5
                    && _flatElementList.ElementAt(0) is LiteralElement
                    && _flatElementList.ElementAt(1) is PersonFieldElement
                    && _flatElementList.ElementAt(2) is DateTimeFieldElement
                    && _flatElementList.ElementAt(3) is LiteralElement
                    && _flatElementList.ElementAt(4) is LiteralElement)
                {
                    // Two literals at the end, for example a closing literal followed by a
                    // separator. Neither is stored here.
                    _templateStructureType = TemplateStructureType.PersonYear;
                    _structuralPersonFieldElement = _flatElementList.ElementAt(1) as PersonFieldElement;
                    _dateTimeFieldElement = _flatElementList.ElementAt(2) as DateTimeFieldElement;
                }
                // <span style="color: #FF0000;font-size: 16px;">(</span>{{P:MyPropertyP}}{{Y:Order}}{{QP:MyPropertyB}}<span style="color: #FF0000;font-size: 16px;">)</span>
                else if (_flatElementList.Count() == 5
                    && _flatElementList.ElementAt(0) is LiteralElement
                    && _flatElementList.ElementAt(1) is PersonFieldElement
                    && _flatElementList.ElementAt(2) is DateTimeFieldElement
                    && _flatElementList.ElementAt(3) is QuotationPageRangeFieldElement
                    && _flatElementList.ElementAt(4) is LiteralElement)
                {
                    // Page range inside the wrapping literals, directly after the date.
                    _templateStructureType = TemplateStructureType.PersonYear;
                    _structuralPersonFieldElement = _flatElementList.ElementAt(1) as PersonFieldElement;
                    _dateTimeFieldElement = _flatElementList.ElementAt(2) as DateTimeFieldElement;
                    _quotationPageRangeFieldElement = _flatElementList.ElementAt(3) as QuotationPageRangeFieldElement;
                }
                // <span style="color: #FF0000;font-size: 16px;">(</span>{{P:MyPropertyP}}{{Y:Order}}<span style="color: #FF0000;font-size: 16px;">)</span>{{QP:MyPropertyB}}<span style="color: #FF0000;font-size: 16px;"> </span>
                else if (_flatElementList.Count() == 6
                    && _flatElementList.ElementAt(0) is LiteralElement
                    && _flatElementList.ElementAt(1) is PersonFieldElement
                    && _flatElementList.ElementAt(2) is DateTimeFieldElement
                    && _flatElementList.ElementAt(3) is LiteralElement
                    && _flatElementList.ElementAt(4) is QuotationPageRangeFieldElement
                    && _flatElementList.ElementAt(5) is LiteralElement)
                {
                    // Page range after the closing literal and followed by another literal, so it
                    // sits outside the wrapping pair.
                    _templateStructureType = TemplateStructureType.PersonYear;
                    _structuralPersonFieldElement = _flatElementList.ElementAt(1) as PersonFieldElement;
                    _dateTimeFieldElement = _flatElementList.ElementAt(2) as DateTimeFieldElement;
                    _quotationPageRangeFieldElement = _flatElementList.ElementAt(4) as QuotationPageRangeFieldElement;
                }
                // {{P:MyPropertyP}}{{Y:Order}}<span style="color: #FF0000;font-size: 16px;"> in </span>{{Y:Order}}
                else if (_flatElementList.Count() == 4
                    && _flatElementList.ElementAt(0) is PersonFieldElement
                    && _flatElementList.ElementAt(1) is DateTimeFieldElement
                    && _flatElementList.ElementAt(2) is LiteralElement
                    && _flatElementList.ElementAt(3) is DateTimeFieldElement)
                {
                    // Two dates joined by a literal. The later date at index 3 becomes the
                    // structural date, and the first date stays an ordinary element.
                    _templateStructureType = TemplateStructureType.PersonYear;
                    _structuralPersonFieldElement = _flatElementList.ElementAt(0) as PersonFieldElement;
                    _dateTimeFieldElement = _flatElementList.ElementAt(3) as DateTimeFieldElement;

                    // special case for In-Text citations:
                    // if the person list printing only prints primary persons, the
                    // person field element found above will always be an already printed person.
                    // This special case will disable the hack for printing multiple persons
                    // only once.

                    if (this.AreElementsEncapsulated(new IElement[] { _flatElementList.ElementAt(1), _flatElementList.ElementAt(2), _flatElementList.ElementAt(3) }, _flatElementList.ElementAt(0), null))
                    {
                        // Reached only when the first date, the literal and the second date sit
                        // together in one component part that differs from the person's part, for
                        // example parts {Person} and {Date, " in ", Date}. That part is then
                        // recorded without literals or page range.
                        _dateTimeComponentPart = _dateTimeFieldElement.ComponentPart;
                        _dateTimeComponentPartContainsOpeningAndClosingLiterals = false;
                        _dateTimeComponentPartContainsQuotationPageRangeElement = false;
                    }
                }
                // {{P:MyPropertyP}}{{Y:Order}}<span style="color: #FF0000;font-size: 16px;"> in </span>{{Y:Order}}{{QP:MyPropertyB}}
                else if (_flatElementList.Count() == 5
                    && _flatElementList.ElementAt(0) is PersonFieldElement
                    && _flatElementList.ElementAt(1) is DateTimeFieldElement
                    && _flatElementList.ElementAt(2) is LiteralElement
                    && _flatElementList.ElementAt(3) is DateTimeFieldElement
                    && _flatElementList.ElementAt(4) is QuotationPageRangeFieldElement)
                {
                    _templateStructureType = TemplateStructureType.PersonYear;
                    _structuralPersonFieldElement = _flatElementList.ElementAt(0) as PersonFieldElement;
                    _dateTimeFieldElement = _flatElementList.ElementAt(3) as DateTimeFieldElement;
                    _quotationPageRangeFieldElement = _flatElementList.ElementAt(4) as QuotationPageRangeFieldElement;

                    if (this.AreElementsEncapsulated(new IElement[] { _flatElementList.ElementAt(1), _flatElementList.ElementAt(2), _flatElementList.ElementAt(3), _flatElementList.ElementAt(4) }, _flatElementList.ElementAt(0), null))
                    {
                        // The wider run, including the page range, is tried first. If the page
                        // range lies in another part, the narrower run of date, literal and date
                        // decides, and the page range flag stays false.
                        _dateTimeComponentPart = _dateTimeFieldElement.ComponentPart;
                        _dateTimeComponentPartContainsOpeningAndClosingLiterals = false;
                        _dateTimeComponentPartContainsQuotationPageRangeElement = true;
                    }
                    else if (this.AreElementsEncapsulated(new IElement[] { _flatElementList.ElementAt(1), _flatElementList.ElementAt(2), _flatElementList.ElementAt(3) }, _flatElementList.ElementAt(0), null))
                    {
                        _dateTimeComponentPart = _dateTimeFieldElement.ComponentPart;
                        _dateTimeComponentPartContainsOpeningAndClosingLiterals = false;
                        _dateTimeComponentPartContainsQuotationPageRangeElement = false;
                    }
                }
                // {{P:MyPropertyP}}{{Y:Order}}<span style="color: #FF0000;font-size: 16px;"> in </span>{{Y:Order}}<span style="color: #FF0000;font-size: 16px;"> </span>{{QP:MyPropertyB}}
                else if (_flatElementList.Count() == 6
                    && _flatElementList.ElementAt(0) is PersonFieldElement
                    && _flatElementList.ElementAt(1) is DateTimeFieldElement
                    && _flatElementList.ElementAt(2) is LiteralElement
                    && _flatElementList.ElementAt(3) is DateTimeFieldElement
                    && _flatElementList.ElementAt(4) is LiteralElement
                    && _flatElementList.ElementAt(5) is QuotationPageRangeFieldElement)
                {
                    _templateStructureType = TemplateStructureType.PersonYear;
                    _structuralPersonFieldElement = _flatElementList.ElementAt(0) as PersonFieldElement;
                    _dateTimeFieldElement = _flatElementList.ElementAt(3) as DateTimeFieldElement;
                    _quotationPageRangeFieldElement = _flatElementList.ElementAt(5) as QuotationPageRangeFieldElement;

                    // special case for In-Text citations:
                    // if the person list printing only prints primary persons, the
                    // person field element found above will always be an already printed person.
                    // This special case will disable the hack for printing multiple persons
                    // only once.

                    if (this.AreElementsEncapsulated(new IElement[] { _flatElementList.ElementAt(1), _flatElementList.ElementAt(2), _flatElementList.ElementAt(3), _flatElementList.ElementAt(4), _flatElementList.ElementAt(5) }, _flatElementList.ElementAt(0), null))
                    {
                        // Here the run covers everything after the person, including the literal
                        // before the page range, so the page range counts as part of the date
                        // component part.
                        _dateTimeComponentPart = _dateTimeFieldElement.ComponentPart;
                        _dateTimeComponentPartContainsOpeningAndClosingLiterals = false;
                        _dateTimeComponentPartContainsQuotationPageRangeElement = true;
                    }
                    else if (this.AreElementsEncapsulated(new IElement[] { _flatElementList.ElementAt(1), _flatElementList.ElementAt(2), _flatElementList.ElementAt(3), _flatElementList.ElementAt(4) }, _flatElementList.ElementAt(0), _flatElementList.ElementAt(5)))
                    {
                        // The page range is passed as successor, so the two dates and both
                        // literals must form one part that neither the person nor the page range
                        // belongs to.
                        _dateTimeComponentPart = _dateTimeFieldElement.ComponentPart;
                        _dateTimeComponentPartContainsOpeningAndClosingLiterals = false;
                        _dateTimeComponentPartContainsQuotationPageRangeElement = false;
                    }
                }
                // <span style="color: #FF0000;font-size: 16px;">(</span>{{P:MyPropertyP}}{{Y:Order}}<span style="color: #FF0000;font-size: 16px;"> in </span>{{Y:Order}}<span style="color: #FF0000;font-size: 16px;">)</span>
                else if (_flatElementList.Count() == 6
                    && _flatElementList.ElementAt(0) is LiteralElement
                    && _flatElementList.ElementAt(1) is PersonFieldElement
                    && _flatElementList.ElementAt(2) is DateTimeFieldElement
                    && _flatElementList.ElementAt(3) is LiteralElement
                    && _flatElementList.ElementAt(4) is DateTimeFieldElement
                    && _flatElementList.ElementAt(5) is LiteralElement)
                {
                    _templateStructureType = TemplateStructureType.PersonYear;
                    _structuralPersonFieldElement = _flatElementList.ElementAt(1) as PersonFieldElement;
                    _dateTimeFieldElement = _flatElementList.ElementAt(4) as DateTimeFieldElement;

                    // special case for In-Text citations:
                    // if the person list printing only prints primary persons, the
                    // person field element found above will always be an already printed person.
                    // This special case will disable the hack for printing multiple persons
                    // only once.

                    if (this.AreElementsEncapsulated(new IElement[] { _flatElementList.ElementAt(2), _flatElementList.ElementAt(3), _flatElementList.ElementAt(4) }, _flatElementList.ElementAt(1), _flatElementList.ElementAt(5)))
                    {
                        // With an opening literal at index 0, the person is at 1. The run from the
                        // first date to the second date must sit between the person's part and the
                        // part of the closing literal at 5.
                        _dateTimeComponentPart = _dateTimeFieldElement.ComponentPart;
                        _dateTimeComponentPartContainsOpeningAndClosingLiterals = false;
                        _dateTimeComponentPartContainsQuotationPageRangeElement = false;
                    }
                }
                // <span style="color: #FF0000;font-size: 16px;">(</span>{{P:MyPropertyP}}{{Y:Order}}<span style="color: #FF0000;font-size: 16px;"> in </span>{{Y:Order}}{{QP:MyPropertyB}}<span style="color: #FF0000;font-size: 16px;">)</span>
                else if (_flatElementList.Count() == 7
                    && _flatElementList.ElementAt(0) is LiteralElement
                    && _flatElementList.ElementAt(1) is PersonFieldElement
                    && _flatElementList.ElementAt(2) is DateTimeFieldElement
                    && _flatElementList.ElementAt(3) is LiteralElement
                    && _flatElementList.ElementAt(4) is DateTimeFieldElement
                    && _flatElementList.ElementAt(5) is QuotationPageRangeFieldElement
                    && _flatElementList.ElementAt(6) is LiteralElement)
                {
                    _templateStructureType = TemplateStructureType.PersonYear;
                    _structuralPersonFieldElement = _flatElementList.ElementAt(1) as PersonFieldElement;
                    _dateTimeFieldElement = _flatElementList.ElementAt(4) as DateTimeFieldElement;
                    _quotationPageRangeFieldElement = _flatElementList.ElementAt(5) as QuotationPageRangeFieldElement;

                    // special case for In-Text citations:
                    // if the person list printing only prints primary persons, the
                    // person field element found above will always be an already printed person.
                    // This special case will disable the hack for printing multiple persons
                    // only once.

                    if (this.AreElementsEncapsulated(new IElement[] { _flatElementList.ElementAt(2), _flatElementList.ElementAt(3), _flatElementList.ElementAt(4), _flatElementList.ElementAt(5) }, _flatElementList.ElementAt(1), _flatElementList.ElementAt(6)))
                    {
                        // The wider run adds the page range and uses the closing literal as
                        // successor. The narrower run then uses the page range itself as
                        // successor.
                        _dateTimeComponentPart = _dateTimeFieldElement.ComponentPart;
                        _dateTimeComponentPartContainsOpeningAndClosingLiterals = false;
                        _dateTimeComponentPartContainsQuotationPageRangeElement = true;
                    }
                    else if (this.AreElementsEncapsulated(new IElement[] { _flatElementList.ElementAt(2), _flatElementList.ElementAt(3), _flatElementList.ElementAt(4) }, _flatElementList.ElementAt(1), _flatElementList.ElementAt(5)))
                    {
                        _dateTimeComponentPart = _dateTimeFieldElement.ComponentPart;
                        _dateTimeComponentPartContainsOpeningAndClosingLiterals = false;
                        _dateTimeComponentPartContainsQuotationPageRangeElement = false;
                    }
                }
                // <span style="color: #FF0000;font-size: 16px;">(</span>{{P:MyPropertyP}}{{Y:Order}}<span style="color: #FF0000;font-size: 16px;"> in </span>{{Y:Order}}<span style="color: #FF0000;font-size: 16px;">)</span><span style="color: #FF0000;font-size: 16px;"> </span>{{QP:MyPropertyB}}
                else if (_flatElementList.Count() == 8
                    && _flatElementList.ElementAt(0) is LiteralElement
                    && _flatElementList.ElementAt(1) is PersonFieldElement
                    && _flatElementList.ElementAt(2) is DateTimeFieldElement
                    && _flatElementList.ElementAt(3) is LiteralElement
                    && _flatElementList.ElementAt(4) is DateTimeFieldElement
                    && _flatElementList.ElementAt(5) is LiteralElement
                    && _flatElementList.ElementAt(6) is QuotationPageRangeFieldElement
                    && _flatElementList.ElementAt(7) is LiteralElement)
                {
                    _templateStructureType = TemplateStructureType.PersonYear;
                    _structuralPersonFieldElement = _flatElementList.ElementAt(1) as PersonFieldElement;
                    _dateTimeFieldElement = _flatElementList.ElementAt(2) as DateTimeFieldElement;
                    _quotationPageRangeFieldElement = _flatElementList.ElementAt(6) as QuotationPageRangeFieldElement;

                    // special case for In-Text citations:
                    // if the person list printing only prints primary persons, the
                    // person field element found above will always be an already printed person.
                    // This special case will disable the hack for printing multiple persons
                    // only once.

                    if (this.AreElementsEncapsulated(new IElement[] { _flatElementList.ElementAt(2), _flatElementList.ElementAt(3), _flatElementList.ElementAt(4), _flatElementList.ElementAt(5) }, _flatElementList.ElementAt(1), _flatElementList.ElementAt(6)))
                    {
                        // The closing literal and separator sit between the second date and the
                        // page range. The wider run here ends at the literal at index 5, with the
                        // page range as successor.
                        _dateTimeComponentPart = _dateTimeFieldElement.ComponentPart;
                        _dateTimeComponentPartContainsOpeningAndClosingLiterals = false;
                        _dateTimeComponentPartContainsQuotationPageRangeElement = true;
                    }
                    else if (this.AreElementsEncapsulated(new IElement[] { _flatElementList.ElementAt(2), _flatElementList.ElementAt(3), _flatElementList.ElementAt(4) }, _flatElementList.ElementAt(1), _flatElementList.ElementAt(5)))
                    {
                        _dateTimeComponentPart = _dateTimeFieldElement.ComponentPart;
                        _dateTimeComponentPartContainsOpeningAndClosingLiterals = false;
                        _dateTimeComponentPartContainsQuotationPageRangeElement = false;
                    }
                }
                // <span style="color: #FF0000;font-size: 16px;">(</span>{{P:MyPropertyP}}<span style="color: #FF0000;font-size: 16px;">, </span>{{Y:Order}}<span style="color: #FF0000;font-size: 16px;"> in </span>{{Y:Order}}{{QP:MyPropertyB}}<span style="color: #FF0000;font-size: 16px;">)</span>
                else if (_flatElementList.Count() == 8
                    && _flatElementList.ElementAt(0) is LiteralElement
                    && _flatElementList.ElementAt(1) is PersonFieldElement
                    && _flatElementList.ElementAt(2) is LiteralElement
                    && _flatElementList.ElementAt(3) is DateTimeFieldElement
                    && _flatElementList.ElementAt(4) is LiteralElement
                    && _flatElementList.ElementAt(5) is DateTimeFieldElement
                    && _flatElementList.ElementAt(6) is QuotationPageRangeFieldElement
                    && _flatElementList.ElementAt(7) is LiteralElement)
                {
                    _templateStructureType = TemplateStructureType.PersonYear;
                    _structuralPersonFieldElement = _flatElementList.ElementAt(1) as PersonFieldElement;
                    // A literal separates the person from the first date, so the later date is at
                    // index 5 and the page range at 6.
                    _dateTimeFieldElement = _flatElementList.ElementAt(5) as DateTimeFieldElement;
                    _quotationPageRangeFieldElement = _flatElementList.ElementAt(6) as QuotationPageRangeFieldElement;

                    if (this.AreElementsEncapsulated(new IElement[] { _flatElementList.ElementAt(2), _flatElementList.ElementAt(3), _flatElementList.ElementAt(4), _flatElementList.ElementAt(5) }, _flatElementList.ElementAt(1), _flatElementList.ElementAt(6)))
                    {
                        // The run of literal, date, literal and date is tried first, with the page
                        // range as successor. Only if that fails is the run extended by the page
                        // range, with the closing literal as successor.
                        _dateTimeComponentPart = _dateTimeFieldElement.ComponentPart;
                        _dateTimeComponentPartContainsOpeningAndClosingLiterals = false;
                        _dateTimeComponentPartContainsQuotationPageRangeElement = false;
                    }
                    else if (this.AreElementsEncapsulated(new IElement[] { _flatElementList.ElementAt(2), _flatElementList.ElementAt(3), _flatElementList.ElementAt(4), _flatElementList.ElementAt(5), _flatElementList.ElementAt(6) }, _flatElementList.ElementAt(1), _flatElementList.ElementAt(7)))
                    {
                        _dateTimeComponentPart = _dateTimeFieldElement.ComponentPart;
                        _dateTimeComponentPartContainsOpeningAndClosingLiterals = false;
                        _dateTimeComponentPartContainsQuotationPageRangeElement = true;
                    }
                }
                // <span style="color: #FF0000;font-size: 16px;">(</span>{{P:MyPropertyP}}<span style="color: #FF0000;font-size: 16px;">, </span>{{Y:Order}}<span style="color: #FF0000;font-size: 16px;"> in </span><span style="color: #FF0000;font-size: 16px;"> </span>{{Y:Order}}{{QP:MyPropertyB}}<span style="color: #FF0000;font-size: 16px;">)</span>
                else if (_flatElementList.Count() == 9
                    && _flatElementList.ElementAt(0) is LiteralElement
                    && _flatElementList.ElementAt(1) is PersonFieldElement
                    && _flatElementList.ElementAt(2) is LiteralElement
                    && _flatElementList.ElementAt(3) is DateTimeFieldElement
                    && _flatElementList.ElementAt(4) is LiteralElement
                    && _flatElementList.ElementAt(5) is LiteralElement
                    && _flatElementList.ElementAt(6) is DateTimeFieldElement
                    && _flatElementList.ElementAt(7) is QuotationPageRangeFieldElement
                    && _flatElementList.ElementAt(8) is LiteralElement)
                {
                    _templateStructureType = TemplateStructureType.PersonYear;
                    _structuralPersonFieldElement = _flatElementList.ElementAt(1) as PersonFieldElement;
                    // With two literals between the dates, the later date is at index 6 and the
                    // page range at 7.
                    _dateTimeFieldElement = _flatElementList.ElementAt(6) as DateTimeFieldElement;
                    _quotationPageRangeFieldElement = _flatElementList.ElementAt(7) as QuotationPageRangeFieldElement;

                    // special case for In-Text citations:
                    // if the person list printing only prints primary persons, the
                    // person field element found above will always be an already printed person.
                    // This special case will disable the hack for printing multiple persons
                    // only once.

                    if (this.AreElementsEncapsulated(new IElement[] { _flatElementList.ElementAt(2), _flatElementList.ElementAt(3), _flatElementList.ElementAt(4), _flatElementList.ElementAt(5), _flatElementList.ElementAt(6) }, _flatElementList.ElementAt(1), _flatElementList.ElementAt(7)))
                    {
                        // The run from the first literal to the second date must have the page
                        // range as successor in another part. If it does not, the run is extended
                        // to include the page range.
                        _dateTimeComponentPart = _dateTimeFieldElement.ComponentPart;
                        _dateTimeComponentPartContainsOpeningAndClosingLiterals = false;
                        _dateTimeComponentPartContainsQuotationPageRangeElement = false;
                    }
                    else if (AreElementsEncapsulated(new IElement[] { _flatElementList.ElementAt(2), _flatElementList.ElementAt(3), _flatElementList.ElementAt(4), _flatElementList.ElementAt(5), _flatElementList.ElementAt(6), _flatElementList.ElementAt(7) }, _flatElementList.ElementAt(1), _flatElementList.ElementAt(8)))
                    {
                        _dateTimeComponentPart = _dateTimeFieldElement.ComponentPart;
                        _dateTimeComponentPartContainsOpeningAndClosingLiterals = false;
                        _dateTimeComponentPartContainsQuotationPageRangeElement = true;
                    }
                }
                // {{P:MyPropertyP}}<span style="color: #FF0000;font-size: 16px;"> (</span>{{Y:Order}}<span style="color: #FF0000;font-size: 16px;">)</span>
                else if (_flatElementList.Count() == 4
                    && _flatElementList.ElementAt(0) is PersonFieldElement
                    && _flatElementList.ElementAt(1) is LiteralElement
                    && _flatElementList.ElementAt(2) is DateTimeFieldElement
                    && _flatElementList.ElementAt(3) is LiteralElement)
                {
                    // Parentheses variants: the literals directly around the date are stored as
                    // the date opening and closing literals, so GetTextUnits can suppress them
                    // apart from the date. Example: [Person, " (", Date, ")"].
                    _templateStructureType = TemplateStructureType.PersonYearInParentheses;
                    _structuralPersonFieldElement = _flatElementList.ElementAt(0) as PersonFieldElement;
                    _dateTimeOpeningLiteral = _flatElementList.ElementAt(1) as LiteralElement;
                    _dateTimeFieldElement = _flatElementList.ElementAt(2) as DateTimeFieldElement;
                    _dateTimeClosingLiteral = _flatElementList.ElementAt(3) as LiteralElement;

                    if (this.AreElementsEncapsulated(new IElement[] { _flatElementList.ElementAt(1), _flatElementList.ElementAt(2), _flatElementList.ElementAt(3) }, _flatElementList.ElementAt(0), null))
                    {
                        _dateTimeComponentPart = _dateTimeFieldElement.ComponentPart;
                        // Here the encapsulated run starts at the date opening literal and ends at
                        // the closing literal, so the part contains both.
                        _dateTimeComponentPartContainsOpeningAndClosingLiterals = true;
                    }
                }
                // {{P:MyPropertyP}}<span style="color: #FF0000;font-size: 16px;"> (</span>{{Y:Order}}<span style="color: #FF0000;font-size: 16px;"> </span><span style="color: #FF0000;font-size: 16px;">)</span>
                else if (_flatElementList.Count() == 5
                    && _flatElementList.ElementAt(0) is PersonFieldElement
                    && _flatElementList.ElementAt(1) is LiteralElement
                    && _flatElementList.ElementAt(2) is DateTimeFieldElement
                    && _flatElementList.ElementAt(3) is LiteralElement
                    && _flatElementList.ElementAt(4) is LiteralElement)
                {
                    _templateStructureType = TemplateStructureType.PersonYearInParentheses;
                    _structuralPersonFieldElement = _flatElementList.ElementAt(0) as PersonFieldElement;
                    _dateTimeOpeningLiteral = _flatElementList.ElementAt(1) as LiteralElement;
                    _dateTimeFieldElement = _flatElementList.ElementAt(2) as DateTimeFieldElement;
                    // The date closing literal is the last element at index 4, not the literal
                    // right after the date, which stays an ordinary element.
                    _dateTimeClosingLiteral = _flatElementList.ElementAt(4) as LiteralElement;

                    if (this.AreElementsEncapsulated(new IElement[] { _flatElementList.ElementAt(1), _flatElementList.ElementAt(2), _flatElementList.ElementAt(3), _flatElementList.ElementAt(4) }, _flatElementList.ElementAt(0), null))
                    {
                        _dateTimeComponentPart = _dateTimeFieldElement.ComponentPart;
                        _dateTimeComponentPartContainsOpeningAndClosingLiterals = true;
                    }
                }
                // {{P:MyPropertyP}}<span style="color: #FF0000;font-size: 16px;"> (</span>{{Y:Order}}{{QP:MyPropertyB}}<span style="color: #FF0000;font-size: 16px;">)</span>
                else if (_flatElementList.Count() == 5
                    && _flatElementList.ElementAt(0) is PersonFieldElement
                    && _flatElementList.ElementAt(1) is LiteralElement
                    && _flatElementList.ElementAt(2) is DateTimeFieldElement
                    && _flatElementList.ElementAt(3) is QuotationPageRangeFieldElement
                    && _flatElementList.ElementAt(4) is LiteralElement)
                {
                    _templateStructureType = TemplateStructureType.PersonYearInParentheses;
                    _structuralPersonFieldElement = _flatElementList.ElementAt(0) as PersonFieldElement;
                    _dateTimeOpeningLiteral = _flatElementList.ElementAt(1) as LiteralElement;
                    _dateTimeFieldElement = _flatElementList.ElementAt(2) as DateTimeFieldElement;
                    // The page range lies inside the parentheses, between the date and the closing
                    // literal.
                    _quotationPageRangeFieldElement = _flatElementList.ElementAt(3) as QuotationPageRangeFieldElement;
                    _dateTimeClosingLiteral = _flatElementList.ElementAt(4) as LiteralElement;

                    if (this.AreElementsEncapsulated(new IElement[] { _flatElementList.ElementAt(1), _flatElementList.ElementAt(2), _flatElementList.ElementAt(3), _flatElementList.ElementAt(4) }, _flatElementList.ElementAt(0), null))
                    {
                        _dateTimeComponentPart = _dateTimeFieldElement.ComponentPart;
                        // The page range is part of the run but only the literals flag is set
                        // here.
                        _dateTimeComponentPartContainsOpeningAndClosingLiterals = true;
                    }
                }
                // {{P:MyPropertyP}}<span style="color: #FF0000;font-size: 16px;"> (</span>{{Y:Order}}<span style="color: #FF0000;font-size: 16px;">, </span>{{QP:MyPropertyB}}<span style="color: #FF0000;font-size: 16px;">)</span>
                else if (_flatElementList.Count() == 6
                    && _flatElementList.ElementAt(0) is PersonFieldElement
                    && _flatElementList.ElementAt(1) is LiteralElement
                    && _flatElementList.ElementAt(2) is DateTimeFieldElement
                    && _flatElementList.ElementAt(3) is LiteralElement
                    && _flatElementList.ElementAt(4) is QuotationPageRangeFieldElement
                    && _flatElementList.ElementAt(5) is LiteralElement)
                {
                    _templateStructureType = TemplateStructureType.PersonYearInParentheses;
                    _structuralPersonFieldElement = _flatElementList.ElementAt(0) as PersonFieldElement;
                    _dateTimeOpeningLiteral = _flatElementList.ElementAt(1) as LiteralElement;
                    _dateTimeFieldElement = _flatElementList.ElementAt(2) as DateTimeFieldElement;
                    _quotationPageRangeFieldElement = _flatElementList.ElementAt(4) as QuotationPageRangeFieldElement;
                    // Closing literal at index 5, after a separator literal and the page range.
                    _dateTimeClosingLiteral = _flatElementList.ElementAt(5) as LiteralElement;

                    if (this.AreElementsEncapsulated(new IElement[] { _flatElementList.ElementAt(1), _flatElementList.ElementAt(2), _flatElementList.ElementAt(3), _flatElementList.ElementAt(4), _flatElementList.ElementAt(5) }, _flatElementList.ElementAt(0), null))
                    {
                        _dateTimeComponentPart = _dateTimeFieldElement.ComponentPart;
                        _dateTimeComponentPartContainsOpeningAndClosingLiterals = true;
                    }
                }
                // {{P:MyPropertyP}}<span style="color: #FF0000;font-size: 16px;"> (</span>{{Y:Order}}<span style="color: #FF0000;font-size: 16px;">)</span>{{QP:MyPropertyB}}
                else if (_flatElementList.Count() == 5
                    && _flatElementList.ElementAt(0) is PersonFieldElement
                    && _flatElementList.ElementAt(1) is LiteralElement
                    && _flatElementList.ElementAt(2) is DateTimeFieldElement
                    && _flatElementList.ElementAt(3) is LiteralElement
                    && _flatElementList.ElementAt(4) is QuotationPageRangeFieldElement)
                {
                    _templateStructureType = TemplateStructureType.PersonYearInParentheses;
                    _structuralPersonFieldElement = _flatElementList.ElementAt(0) as PersonFieldElement;
                    _dateTimeOpeningLiteral = _flatElementList.ElementAt(1) as LiteralElement;
                    _dateTimeFieldElement = _flatElementList.ElementAt(2) as DateTimeFieldElement;
                    _dateTimeClosingLiteral = _flatElementList.ElementAt(3) as LiteralElement;
                    // Page range after the closing parenthesis: the run of opening literal, date
                    // and closing literal must form its own part, with the page range as successor
                    // in another part.
                    _quotationPageRangeFieldElement = _flatElementList.ElementAt(4) as QuotationPageRangeFieldElement;

                    if (this.AreElementsEncapsulated(new IElement[] { _flatElementList.ElementAt(1), _flatElementList.ElementAt(2), _flatElementList.ElementAt(3) }, _flatElementList.ElementAt(0), _flatElementList.ElementAt(4)))
                    {
                        _dateTimeComponentPart = _dateTimeFieldElement.ComponentPart;
                        _dateTimeComponentPartContainsOpeningAndClosingLiterals = true;
                    }
                }
                // {{P:MyPropertyP}}<span style="color: #FF0000;font-size: 16px;"> (</span>{{Y:Order}}<span style="color: #FF0000;font-size: 16px;"> in </span>{{Y:Order}}<span style="color: #FF0000;font-size: 16px;">)</span>
                else if (_flatElementList.Count() == 6
                    && _flatElementList.ElementAt(0) is PersonFieldElement
                    && _flatElementList.ElementAt(1) is LiteralElement
                    && _flatElementList.ElementAt(2) is DateTimeFieldElement
                    && _flatElementList.ElementAt(3) is LiteralElement
                    && _flatElementList.ElementAt(4) is DateTimeFieldElement
                    && _flatElementList.ElementAt(5) is LiteralElement)
                {
                    _templateStructureType = TemplateStructureType.PersonYearInParentheses;
                    _structuralPersonFieldElement = _flatElementList.ElementAt(0) as PersonFieldElement;
                    _dateTimeOpeningLiteral = _flatElementList.ElementAt(1) as LiteralElement;
                    // The structural date is the later of the two dates, and the literal between
                    // them stays ordinary.
                    _dateTimeFieldElement = _flatElementList.ElementAt(4) as DateTimeFieldElement;
                    _dateTimeClosingLiteral = _flatElementList.ElementAt(5) as LiteralElement;
                    _dateTimeComponentPart = _dateTimeFieldElement.ComponentPart;

                    if (this.AreElementsEncapsulated(new IElement[] { _flatElementList.ElementAt(1), _flatElementList.ElementAt(2), _flatElementList.ElementAt(3), _flatElementList.ElementAt(4), _flatElementList.ElementAt(5) }, _flatElementList.ElementAt(0), null))
                    {
                        _dateTimeComponentPart = _dateTimeFieldElement.ComponentPart;
                        _dateTimeComponentPartContainsOpeningAndClosingLiterals = true;
                    }
                    else if (this.AreElementsEncapsulated(new IElement[] { _flatElementList.ElementAt(2), _flatElementList.ElementAt(3), _flatElementList.ElementAt(4) }, _flatElementList.ElementAt(1), _flatElementList.ElementAt(5)))
                    {
                        // The fallback checks only the inner run from the first date to the
                        // second, between the opening and closing literals. The literals are then
                        // reported as outside that part.
                        _dateTimeComponentPart = _dateTimeFieldElement.ComponentPart;
                        _dateTimeComponentPartContainsOpeningAndClosingLiterals = false;
                    }
                }
                // {{P:MyPropertyP}}<span style="color: #FF0000;font-size: 16px;"> (</span>{{Y:Order}}<span style="color: #FF0000;font-size: 16px;"> in </span>{{Y:Order}}{{QP:MyPropertyB}}<span style="color: #FF0000;font-size: 16px;">)</span>
                else if (_flatElementList.Count() == 7
                    && _flatElementList.ElementAt(0) is PersonFieldElement
                    && _flatElementList.ElementAt(1) is LiteralElement
                    && _flatElementList.ElementAt(2) is DateTimeFieldElement
                    && _flatElementList.ElementAt(3) is LiteralElement
                    && _flatElementList.ElementAt(4) is DateTimeFieldElement
                    && _flatElementList.ElementAt(5) is QuotationPageRangeFieldElement
                    && _flatElementList.ElementAt(6) is LiteralElement)
                {
                    _templateStructureType = TemplateStructureType.PersonYearInParentheses;
                    _structuralPersonFieldElement = _flatElementList.ElementAt(0) as PersonFieldElement;
                    _dateTimeOpeningLiteral = _flatElementList.ElementAt(1) as LiteralElement;
                    _dateTimeFieldElement = _flatElementList.ElementAt(4) as DateTimeFieldElement;
                    _quotationPageRangeFieldElement = _flatElementList.ElementAt(5) as QuotationPageRangeFieldElement;
                    _dateTimeClosingLiteral = _flatElementList.ElementAt(6) as LiteralElement;

                    if (this.AreElementsEncapsulated(new IElement[] { _flatElementList.ElementAt(1), _flatElementList.ElementAt(2), _flatElementList.ElementAt(3), _flatElementList.ElementAt(4), _flatElementList.ElementAt(5), _flatElementList.ElementAt(6) }, _flatElementList.ElementAt(0), null))
                    {
                        // Whole parenthesized tail, page range included, in one part after the
                        // person. Both contains-flags are set.
                        _dateTimeComponentPart = _dateTimeFieldElement.ComponentPart;
                        _dateTimeComponentPartContainsOpeningAndClosingLiterals = true;
                        _dateTimeComponentPartContainsQuotationPageRangeElement = true;
                    }
                    else if (this.AreElementsEncapsulated(new IElement[] { _flatElementList.ElementAt(2), _flatElementList.ElementAt(3), _flatElementList.ElementAt(4) }, _flatElementList.ElementAt(1), _flatElementList.ElementAt(5)))
                    {
                        // The fallback run has the page range as successor, so the page range flag
                        // is false.
                        _dateTimeComponentPart = _dateTimeFieldElement.ComponentPart;
                        _dateTimeComponentPartContainsOpeningAndClosingLiterals = false;
                        _dateTimeComponentPartContainsQuotationPageRangeElement = false;
                    }
                }
                // {{P:MyPropertyP}}<span style="color: #FF0000;font-size: 16px;"> (</span>{{Y:Order}}<span style="color: #FF0000;font-size: 16px;"> in </span>{{Y:Order}}<span style="color: #FF0000;font-size: 16px;">, </span>{{QP:MyPropertyB}}<span style="color: #FF0000;font-size: 16px;">)</span>
                else if (_flatElementList.Count() == 8
                    && _flatElementList.ElementAt(0) is PersonFieldElement
                    && _flatElementList.ElementAt(1) is LiteralElement
                    && _flatElementList.ElementAt(2) is DateTimeFieldElement
                    && _flatElementList.ElementAt(3) is LiteralElement
                    && _flatElementList.ElementAt(4) is DateTimeFieldElement
                    && _flatElementList.ElementAt(5) is LiteralElement
                    && _flatElementList.ElementAt(6) is QuotationPageRangeFieldElement
                    && _flatElementList.ElementAt(7) is LiteralElement)
                {
                    _templateStructureType = TemplateStructureType.PersonYearInParentheses;
                    _structuralPersonFieldElement = _flatElementList.ElementAt(0) as PersonFieldElement;
                    _dateTimeOpeningLiteral = _flatElementList.ElementAt(1) as LiteralElement;
                    _dateTimeFieldElement = _flatElementList.ElementAt(4) as DateTimeFieldElement;
                    _quotationPageRangeFieldElement = _flatElementList.ElementAt(6) as QuotationPageRangeFieldElement;
                    _dateTimeClosingLiteral = _flatElementList.ElementAt(7) as LiteralElement;

                    // Here the closing literal at index 7 is passed as successor to the wider run,
                    // which stops at the page range, so the closing literal lies outside the part
                    // even though the literals flag is set.
                    if (this.AreElementsEncapsulated(new IElement[] { _flatElementList.ElementAt(1), _flatElementList.ElementAt(2), _flatElementList.ElementAt(3), _flatElementList.ElementAt(4), _flatElementList.ElementAt(5), _flatElementList.ElementAt(6) }, _flatElementList.ElementAt(0), _flatElementList.ElementAt(7)))
                    {
                        _dateTimeComponentPart = _dateTimeFieldElement.ComponentPart;
                        _dateTimeComponentPartContainsOpeningAndClosingLiterals = true;
                        _dateTimeComponentPartContainsQuotationPageRangeElement = true;
                    }
                    else if (this.AreElementsEncapsulated(new IElement[] { _flatElementList.ElementAt(2), _flatElementList.ElementAt(3), _flatElementList.ElementAt(4) }, _flatElementList.ElementAt(0), _flatElementList.ElementAt(5)))
                    {
                        // The fallback run of date, literal and date uses the person at 0 as
                        // predecessor and the separator literal at 5 as successor.
                        _dateTimeComponentPart = _dateTimeFieldElement.ComponentPart;
                        _dateTimeComponentPartContainsOpeningAndClosingLiterals = false;
                        _dateTimeComponentPartContainsQuotationPageRangeElement = false;
                    }
                }
                // <span style="color: #FF0000;font-size: 16px;">(</span>{{P:MyPropertyP}}{{Y:Order}}<span style="color: #FF0000;font-size: 16px;">)</span>{{QP:MyPropertyB}}
                else if (_flatElementList.Count() == 5
                    && _flatElementList.ElementAt(0) is LiteralElement
                    && _flatElementList.ElementAt(1) is PersonFieldElement
                    && _flatElementList.ElementAt(2) is DateTimeFieldElement
                    && _flatElementList.ElementAt(3) is LiteralElement
                    && _flatElementList.ElementAt(4) is QuotationPageRangeFieldElement)
                {
                    // The parenthesis closes before the page range, which stays outside it. No
                    // date component part is recorded, and the bracketing analysis looks for the
                    // inner closing parenthesis later.
                    _templateStructureType = TemplateStructureType.PersonYearQuotationPageRangeOutsideParentheses;
                    _structuralPersonFieldElement = _flatElementList.ElementAt(1) as PersonFieldElement;
                    _dateTimeFieldElement = _flatElementList.ElementAt(2) as DateTimeFieldElement;
                    _quotationPageRangeFieldElement = _flatElementList.ElementAt(4) as QuotationPageRangeFieldElement;
                }
            }

            // IndexInBibliography
            if ((RuleSetType == RuleSetType.InTextCitation || RuleSetType == RuleSetType.Footnote)
                && _templateStructureType == TemplateStructureType.Unknown)
            {
                // {{SNR}}
                if (_flatElementList.Count() == 1
                    && _flatElementList.ElementAt(0) is IndexInBibliographyFieldElement)
                {
                    // Index-in-bibliography patterns: the index field at 0 or 1, optionally with a
                    // page range and wrapping literals. These run only when neither citation-key
                    // nor person-year patterns matched.
                    _templateStructureType = TemplateStructureType.IndexInBibliography;
                    _indexInBibliographyFieldElement = _flatElementList.ElementAt(0) as IndexInBibliographyFieldElement;
                }
                // {{SNR}}{{QP:PhysicalLocation}}
                else if (_flatElementList.Count() == 2
                         && _flatElementList.ElementAt(0) is IndexInBibliographyFieldElement
                         && _flatElementList.ElementAt(1) is QuotationPageRangeFieldElement)
                {
                    // Index directly followed by a page range, with no literal between.
                    _templateStructureType = TemplateStructureType.IndexInBibliography;
                    _indexInBibliographyFieldElement = _flatElementList.ElementAt(0) as IndexInBibliographyFieldElement;
                    _quotationPageRangeFieldElement = _flatElementList.ElementAt(1) as QuotationPageRangeFieldElement;
                }
                // <span style="color: #FF0000;font-size: 16px;">[</span>{{SNR}}<span style="color: #FF0000;font-size: 16px;">]</span>
                else if (_flatElementList.Count() == 3
                         && _flatElementList.ElementAt(0) is LiteralElement
                         && _flatElementList.ElementAt(1) is IndexInBibliographyFieldElement
                         && _flatElementList.ElementAt(2) is LiteralElement)
                {
                    // Index wrapped in two literals. The literals are left for the bracketing
                    // analysis.
                    _templateStructureType = TemplateStructureType.IndexInBibliography;
                    _indexInBibliographyFieldElement = _flatElementList.ElementAt(1) as IndexInBibliographyFieldElement;
                }
                // <span style="color: #FF0000;font-size: 16px;">[</span>{{SNR}}{{QP:PhysicalLocation}}<span style="color: #FF0000;font-size: 16px;">]</span>
                else if (_flatElementList.Count() == 4
                         && _flatElementList.ElementAt(0) is LiteralElement
                         && _flatElementList.ElementAt(1) is IndexInBibliographyFieldElement
                         && _flatElementList.ElementAt(2) is QuotationPageRangeFieldElement
                         && _flatElementList.ElementAt(3) is LiteralElement)
                {
                    _templateStructureType = TemplateStructureType.IndexInBibliography;
                    _indexInBibliographyFieldElement = _flatElementList.ElementAt(1) as IndexInBibliographyFieldElement;
                    _quotationPageRangeFieldElement = _flatElementList.ElementAt(2) as QuotationPageRangeFieldElement;
                }
                // {{SNR}}<span style="color: #FF0000;font-size: 16px;">[</span>{{QP:PhysicalLocation}}<span style="color: #FF0000;font-size: 16px;">]</span>
                else if (_flatElementList.Count() == 4
                         && _flatElementList.ElementAt(0) is IndexInBibliographyFieldElement
                         && _flatElementList.ElementAt(1) is LiteralElement
                         && _flatElementList.ElementAt(2) is QuotationPageRangeFieldElement
                         && _flatElementList.ElementAt(3) is LiteralElement)
                {
                    // Literals wrap only the page range; the index stands before them at index 0.
                    _templateStructureType = TemplateStructureType.IndexInBibliography;
                    _indexInBibliographyFieldElement = _flatElementList.ElementAt(0) as IndexInBibliographyFieldElement;
                    _quotationPageRangeFieldElement = _flatElementList.ElementAt(2) as QuotationPageRangeFieldElement;
                }
                // {{SNR}}<span style="color: #FF0000;font-size: 16px;">]</span>
                else if (_flatElementList.Count() == 2
                         && _flatElementList.ElementAt(0) is IndexInBibliographyFieldElement
                         && _flatElementList.ElementAt(1) is LiteralElement)
                {
                    // Index followed by a single literal. The bracketing analysis can classify
                    // that literal as a lone closing literal.
                    _templateStructureType = TemplateStructureType.IndexInBibliography;
                    _indexInBibliographyFieldElement = _flatElementList.ElementAt(0) as IndexInBibliographyFieldElement;
                }
            }

            if (_templateStructureType == TemplateStructureType.Unknown)
            {
                // Fallback for every unmatched template and for all bibliography templates, since
                // the pattern blocks above run only for in-text and footnote rule sets.
                _templateStructureType = TemplateStructureType.Other;

                // ReSharper disable once PossibleNullReferenceException
                _citationKeyElement = _flatElementList.OfType<TextFieldElement>().FirstOrDefault(element => element.PropertyId == ReferencePropertyId.CitationKey);

                PersonFieldElement primaryPersonFieldElement = _personFieldElements.ElementAtOrDefault(0);
                int index = primaryPersonFieldElement == null ? -1 : _flatElementList.IndexOf(primaryPersonFieldElement);

                PersonFieldElement secondaryPersonFieldElement = _personFieldElements.ElementAtOrDefault(1);

                // The first person is structural only when it stands at index 0 or 1. Example:
                // ["(", P1, ..., P2] gives structural P1 and secondary P2. [Title, Literal, P1,
                // ...] gives structural null and secondary P1, because a non-structural primary
                // person takes the secondary slot.
                _structuralPersonFieldElement = index != -1 && index < 2 ? primaryPersonFieldElement : null;
                _structuralSecondaryPersonFieldElement = _structuralPersonFieldElement == null && primaryPersonFieldElement != null ? primaryPersonFieldElement : secondaryPersonFieldElement;

                // For the listed reference types the position rule above stands. For any other
                // reference type the position is ignored, and the first and second person elements
                // become structural and secondary.
                switch (TemplateUseCase.ReferenceType.ReferenceTypeId)
                {
                    case ReferenceTypeId.ArchiveMaterial:
                    case ReferenceTypeId.AudioBook:
                    case ReferenceTypeId.AudioOrVideoDocument:
                    case ReferenceTypeId.Book:
                    case ReferenceTypeId.BookEdited:
                    case ReferenceTypeId.Broadcast:
                    case ReferenceTypeId.CollectedWorks:
                    case ReferenceTypeId.ComputerProgram:
                    case ReferenceTypeId.ConferenceProceedings:
                    case ReferenceTypeId.Contribution:
                    case ReferenceTypeId.ContributionInLegalCommentary:
                    case ReferenceTypeId.CourtDecision:
                    case ReferenceTypeId.File:
                    case ReferenceTypeId.InternetDocument:
                    case ReferenceTypeId.InterviewMaterial:
                    case ReferenceTypeId.JournalArticle:
                    case ReferenceTypeId.Lecture:
                    case ReferenceTypeId.LegalCommentary:
                    case ReferenceTypeId.Manuscript:
                    case ReferenceTypeId.Map:
                    case ReferenceTypeId.Movie:
                    case ReferenceTypeId.MusicAlbum:
                    case ReferenceTypeId.MusicTrack:
                    case ReferenceTypeId.NewsAgencyReport:
                    case ReferenceTypeId.NewspaperArticle:
                    case ReferenceTypeId.Patent:
                    case ReferenceTypeId.PersonalCommunication:
                    case ReferenceTypeId.PressRelease:
                    case ReferenceTypeId.RadioPlay:
                    case ReferenceTypeId.SpecialIssue:
                    case ReferenceTypeId.Standard:
                    case ReferenceTypeId.StatuteOrRegulation:
                    case ReferenceTypeId.Thesis:
                    case ReferenceTypeId.Unknown:
                    case ReferenceTypeId.UnpublishedWork:
                        break;

                    default:
                        // for all other reference types, we do the following hack with the person field elements, since they
                        // should not impact the printing of a reference as such (070)

                        _structuralPersonFieldElement = primaryPersonFieldElement;
                        // Either may be null when the template has fewer than two person elements.
                        _structuralSecondaryPersonFieldElement = secondaryPersonFieldElement;
                        break;
                }

                // ReSharper disable once PossibleNullReferenceException
                _dateTimeFieldElement = _flatElementList.OfType<DateTimeFieldElement>().FirstOrDefault(element => element.PropertyId == ReferencePropertyId.YearResolved
                                                                                                                 || element.PropertyId == ReferencePropertyId.Year);
                // Year fields are preferred. Only when no date element uses Year or YearResolved
                // is the first element on Date or Date2 taken.
                if (_dateTimeFieldElement == null)
                {
                    _dateTimeFieldElement = _flatElementList.OfType<DateTimeFieldElement>().FirstOrDefault(element => element.PropertyId == ReferencePropertyId.Date
                                                                                                                     || element.PropertyId == ReferencePropertyId.Date2);
                }
                if (_dateTimeFieldElement != null)
                {
                    // No encapsulation check here: for Other the date component part is simply the
                    // part holding that date, whatever else it contains.
                    _dateTimeComponentPart = _dateTimeFieldElement.ComponentPart;
                }

                // Index and quotation page range elements are structural only outside the
                // bibliography rule set; bibliography templates keep them null.
                _indexInBibliographyFieldElement = RuleSetType == RuleSetType.Bibliography
                                                       ? null
                                                       : _flatElementList.OfType<IndexInBibliographyFieldElement>().FirstOrDefault();

                _quotationPageRangeFieldElement = RuleSetType == RuleSetType.Bibliography
                                                      ? null
                                                      : _flatElementList.OfType<QuotationPageRangeFieldElement>().FirstOrDefault();

                // Marks the structure analyzed before the caller's remaining analyzers run.
                // AnalyzeStructure sets it again once they finish.
                IsStructureAnalyzed = true;
            }

        }

        /// <summary>
        /// Decides how the citation is wrapped; bibliography templates get none. Otherwise a
        /// template whose first and last flat elements are literals is tested for matching pairs.
        /// Failing that, index-in-bibliography templates are checked for a lone closing literal,
        /// and PersonYearQuotationPageRangeOutsideParentheses templates for a lone opening literal.
        /// </summary>
        private void AnalyzeTemplateBracketingType()
        {
            if (this.RuleSetType == RuleSetType.Bibliography)
            {
                _templateBracketingType = TemplateBracketingType.None;
                _structuralTemplateOpeningLiteral = null;
                _structuralTemplateClosingLiteral = null;
            }
            else
            {
                if (_flatElementList != null
                        && _flatElementList.Count() >= 2
                        && _flatElementList.First() is LiteralElement
                        && _flatElementList.Last() is LiteralElement)
                {
                    // Literal texts are trimmed and compared ordinally, so " (" and ") " count as
                    // parentheses. Example: "(" and ")" give OpeningAndClosingParentheses. "(" and
                    // "]" fail every pair test and the single-character test below, and end as
                    // None.
                    LiteralElement firstLiteralElement = (LiteralElement)_flatElementList.First();
                    LiteralElement lastLiteralElement = (LiteralElement)_flatElementList.Last();

                    // ReSharper disable once PossibleNullReferenceException
                    if (firstLiteralElement.Text.Trim().Equals("(", StringComparison.Ordinal))
                    {
                        if (lastLiteralElement.Text.Trim().Equals(")", StringComparison.Ordinal))
                        {
                            // Every recognized pair records both literals and then computes
                            // whether each sits alone in its own component part.
                            _templateBracketingType = TemplateBracketingType.OpeningAndClosingParentheses;
                            _structuralTemplateOpeningLiteral = firstLiteralElement;
                            _structuralTemplateClosingLiteral = lastLiteralElement;
                            AnalyzeIfTemplateBracketsAreOnTemplateLevel();
                            return;
                        }
                    }

                    // ReSharper disable once PossibleNullReferenceException
                    if (firstLiteralElement.Text.Trim().Equals("[", StringComparison.Ordinal))
                    {
                        if (lastLiteralElement.Text.Trim().Equals("]", StringComparison.Ordinal))
                        {
                            // Square brackets: "[" first and "]" last after trimming.
                            _templateBracketingType = TemplateBracketingType.OpeningAndClosingSquareBrackets;
                            _structuralTemplateOpeningLiteral = firstLiteralElement;
                            _structuralTemplateClosingLiteral = lastLiteralElement;
                            AnalyzeIfTemplateBracketsAreOnTemplateLevel();
                            return;
                        }
                    }

                    // ReSharper disable once PossibleNullReferenceException
                    if (firstLiteralElement.Text.Trim().Equals("{", StringComparison.Ordinal))
                    {
                        if (lastLiteralElement.Text.Trim().Equals("}", StringComparison.Ordinal))
                        {
                            // Curly brackets: "{" first and "}" last after trimming.
                            _templateBracketingType = TemplateBracketingType.OpeningAndClosingCurlyBrackets;
                            _structuralTemplateOpeningLiteral = firstLiteralElement;
                            _structuralTemplateClosingLiteral = lastLiteralElement;
                            AnalyzeIfTemplateBracketsAreOnTemplateLevel();
                            return;
                        }
                    }

                    // ReSharper disable once PossibleNullReferenceException
                    if (firstLiteralElement.Text.Trim().Equals("「", StringComparison.Ordinal))
                    {
                        if (lastLiteralElement.Text.Trim().Equals("」", StringComparison.Ordinal))
                        {
                            // Corner brackets: the opening and closing corner characters, compared
                            // ordinally after trimming.
                            _templateBracketingType = TemplateBracketingType.OpeningAndClosingCornerBrackets;
                            _structuralTemplateOpeningLiteral = firstLiteralElement;
                            _structuralTemplateClosingLiteral = lastLiteralElement;
                            AnalyzeIfTemplateBracketsAreOnTemplateLevel();
                            return;
                        }
                    }

                    // ReSharper disable once PossibleNullReferenceException
                    if (firstLiteralElement.Text.Trim().Equals("/", StringComparison.Ordinal))
                    {
                        if (lastLiteralElement.Text.Trim().Equals("/", StringComparison.Ordinal))
                        {
                            // The same slash at both ends.
                            _templateBracketingType = TemplateBracketingType.OpeningAndClosingSlashes;
                            _structuralTemplateOpeningLiteral = firstLiteralElement;
                            _structuralTemplateClosingLiteral = lastLiteralElement;
                            AnalyzeIfTemplateBracketsAreOnTemplateLevel();
                            return;
                        }
                    }

                    // ReSharper disable once PossibleNullReferenceException
                    if (firstLiteralElement.Text.Trim().StartsWith("|", StringComparison.Ordinal))
                    {
                        if (lastLiteralElement.Text.Trim().EndsWith("|", StringComparison.Ordinal))
                        {
                            // Vertical lines are matched by StartsWith and EndsWith rather than
                            // equality. "|x" and "y|" match, unlike the exact tests above.
                            _templateBracketingType = TemplateBracketingType.OpeningAndClosingVerticalLines;
                            _structuralTemplateOpeningLiteral = firstLiteralElement;
                            _structuralTemplateClosingLiteral = lastLiteralElement;
                            AnalyzeIfTemplateBracketsAreOnTemplateLevel();
                            return;
                        }
                    }

                    // ReSharper disable once PossibleNullReferenceException
                    if (firstLiteralElement.Text.Trim().Length == 1
                            && lastLiteralElement.Text.Trim().Length == 1
                            && firstLiteralElement.Text.Trim().Equals(lastLiteralElement.Text.Trim(), StringComparison.Ordinal))
                    {
                        // Any other single character that both opens and closes the template, for
                        // example "*" and "*", is accepted. A slash pair never gets here, because
                        // the slash test above returns first.
                        _templateBracketingType = TemplateBracketingType.OpeningAndClosingOtherLiterals;
                        _structuralTemplateOpeningLiteral = firstLiteralElement;
                        _structuralTemplateClosingLiteral = lastLiteralElement;
                        AnalyzeIfTemplateBracketsAreOnTemplateLevel();
                        return;
                    }

                    // First and last are literals but form no recognized pair. There is no
                    // bracketing, and the level flags come out false because both literals are
                    // null.
                    _templateBracketingType = TemplateBracketingType.None;
                    _structuralTemplateOpeningLiteral = null;
                    _structuralTemplateClosingLiteral = null;
                    AnalyzeIfTemplateBracketsAreOnTemplateLevel();
                    return;
                }
                else if (_templateBracketingType == TemplateBracketingType.Unknown
                            && _templateStructureType == TemplateStructureType.IndexInBibliography
                            && _flatElementList != null
                            && _flatElementList.Count() >= 1
                            && _flatElementList.Last() is LiteralElement)
                {
                    // Reached only when the first flat element is not a literal or the list is too
                    // short for a pair. An index-in-bibliography template ending in a literal has
                    // that literal recorded as its closing literal. Example: [Index, "]"] gives
                    // ClosingSingleOtherLiteral.
                    LiteralElement lastLiteralElement = (LiteralElement)_flatElementList.Last();

                    IEnumerable<LiteralElement> literalElementsWithoutLastLiteralElement = _flatElementList.OfType<LiteralElement>().Except(new[] { lastLiteralElement });

                    // ReSharper disable once PossibleNullReferenceException
                    if (lastLiteralElement.Text.Trim().Equals(")", StringComparison.Ordinal))
                    {
                        // [Index, ")"] becomes ClosingSingleParenthesis only if no other literal
                        // in the template is "(".
                        if (!literalElementsWithoutLastLiteralElement.Any(element => element.Text.Trim().Equals("(", StringComparison.Ordinal)))
                        {
                            _templateBracketingType = TemplateBracketingType.ClosingSingleParenthesis;
                        }
                    }
                    // ReSharper disable once PossibleNullReferenceException
                    else if (lastLiteralElement.Text.Trim().Length == 1)
                    {
                        // ReSharper disable once PossibleNullReferenceException
                        if (!lastLiteralElement.Text.Trim().Equals(")", StringComparison.Ordinal)
                                && !literalElementsWithoutLastLiteralElement.Any(element =>  element.Text.Trim().Equals(lastLiteralElement.Text.Trim(), StringComparison.Ordinal)))
                        {
                            // Another single character counts only if no other literal in the
                            // template has the same trimmed text.
                            _templateBracketingType = TemplateBracketingType.ClosingSingleOtherLiteral;
                        }
                    }

                    // The closing literal is recorded even when the type stays Unknown, for
                    // example for a last literal of two or more characters other than ")".
                    _structuralTemplateOpeningLiteral = null;
                    _structuralTemplateClosingLiteral = lastLiteralElement;
                    AnalyzeIfTemplateBracketsAreOnTemplateLevel();
                    return;
                }
                else if (_templateBracketingType == TemplateBracketingType.Unknown
                            && _templateStructureType == TemplateStructureType.PersonYearQuotationPageRangeOutsideParentheses
                            && _flatElementList != null
                            && _flatElementList.Count() >= 2
                            && _flatElementList.First() is LiteralElement
                            && _flatElementList.ElementAt(0).ComponentPart != _flatElementList.ElementAt(1).ComponentPart)
                {
                    // Applies when the first literal sits in a component part other than the one
                    // of the next element, so it can be handled apart from the rest.
                    LiteralElement firstLiteralElement = (LiteralElement)_flatElementList.First();

                    // ReSharper disable once PossibleNullReferenceException
                    if (firstLiteralElement.Text.Trim().Equals("(", StringComparison.Ordinal))
                    {
                        _templateBracketingType = TemplateBracketingType.OpeningSingleParenthesis;

                        IEnumerable<LiteralElement> literalElementsWithoutFirstElement = _flatElementList.OfType<LiteralElement>().Except(new[] { firstLiteralElement });

                        foreach (LiteralElement literalElement in literalElementsWithoutFirstElement)
                        {
                            // ReSharper disable once PossibleNullReferenceException
                            if (literalElement.Text.Trim().Equals(")", StringComparison.Ordinal))
                            {
                                // Every other literal whose trimmed text is ")" is visited, and
                                // the last one found is kept. GetTextUnits falls back to it when
                                // asked to suppress the closing literal.
                                _structuralSecondaryClosingLiteralElement = literalElement;
                            }
                        }
                    }
                    // ReSharper disable once PossibleNullReferenceException
                    else if (firstLiteralElement.Text.Trim().Length == 1)
                    {
                        // Any other single-character opener; no secondary closing literal is
                        // looked for.
                        _templateBracketingType = TemplateBracketingType.OpeningSingleOtherLiteral;
                    }

                    // The opening literal is recorded even when its text is longer than one
                    // character and the type stays Unknown.
                    _structuralTemplateOpeningLiteral = firstLiteralElement;
                    _structuralTemplateClosingLiteral = null;
                    AnalyzeIfTemplateBracketsAreOnTemplateLevel();
                    return;
                }

                else if (_templateBracketingType == TemplateBracketingType.Unknown)
                {
                    // Every remaining template gets no bracketing and no literals. The level flags
                    // keep the false values set during the cleanup.
                    _templateBracketingType = TemplateBracketingType.None;
                    _structuralTemplateOpeningLiteral = null;
                    _structuralTemplateClosingLiteral = null;
                    // NOTE: Above, we have turned off AnalyzeIfTemplateBracketsAreOnTemplateLevel() on purpose. If type text is None, we don't need to evaluate whether they are on the Template level. 
                }
            }
        }

        /// <summary>
        /// Each level flag is true only when its literal is the only element of its component part.
        /// A part holding just "(" gives true, while a "(" sharing its part with the person field
        /// gives false, and so does a null literal.
        /// </summary>
        private void AnalyzeIfTemplateBracketsAreOnTemplateLevel()
        {
            _structuralTemplateOpeningLiteralElementIsOnTemplateLevel = _structuralTemplateOpeningLiteral != null
                                                                           && _structuralTemplateOpeningLiteral.ComponentPart != null
                                                                           && _structuralTemplateOpeningLiteral.ComponentPart.Elements != null
                                                                           && _structuralTemplateOpeningLiteral.ComponentPart.Elements.Count == 1
                                                                           && _structuralTemplateOpeningLiteral.ComponentPart.Elements[0] == _structuralTemplateOpeningLiteral;

            _structuralTemplateClosingLiteralElementIsOnTemplateLevel = _structuralTemplateClosingLiteral != null
                                                                          && _structuralTemplateClosingLiteral.ComponentPart != null
                                                                          && _structuralTemplateClosingLiteral.ComponentPart.Elements != null
                                                                          && _structuralTemplateClosingLiteral.ComponentPart.Elements.Count == 1
                                                                          && _structuralTemplateClosingLiteral.ComponentPart.Elements[0] == _structuralTemplateClosingLiteral;
        }

        /// <summary>
        /// Resets the three flags, then sets each one when a built-in condition of a conditional
        /// template has the matching format option id, when a custom condition's macro code
        /// contains ".FormatOptionN", or when an active component part filter's code contains it.
        /// </summary>
        private void AnalyzeUsesFormatOptions()
        {
            _usesFormatOption1 = false;
            _usesFormatOption2 = false;
            _usesFormatOption3 = false;

            var conditionnalTemplate = this as ConditionalTemplate;
            if (conditionnalTemplate != null)
            {
                foreach (TemplateCondition condition in conditionnalTemplate.Conditions)
                {
                    var builtInTemplateCondition = condition as BuiltInTemplateCondition;
                    if (builtInTemplateCondition != null)
                    {
                        // Built-in conditions are matched by id. One condition can set only the
                        // flag for its own id.
                        if (builtInTemplateCondition.BuiltInTemplateConditionId == BuiltInTemplateConditionId.PlaceholderCitationFormatOption1)
                        {
                            _usesFormatOption1 = true;
                        }
                        if (builtInTemplateCondition.BuiltInTemplateConditionId == BuiltInTemplateConditionId.PlaceholderCitationFormatOption2)
                        {
                            _usesFormatOption2 = true;
                        }
                        if (builtInTemplateCondition.BuiltInTemplateConditionId == BuiltInTemplateConditionId.PlaceholderCitationFormatOption3)
                        {
                            _usesFormatOption3 = true;
                        }
                    }

                    var customTemplateCondition = condition as CustomTemplateCondition;
                    if (customTemplateCondition != null)
                    {
                        // The !flag tests only skip the substring search once a flag is already
                        // set. The search is ordinal and case-sensitive.
                        if (!_usesFormatOption1 && StringUtility.Contains(customTemplateCondition.MacroCode, ".FormatOption1", StringComparison.Ordinal))
                        {
                            _usesFormatOption1 = true;
                        }

                        if (!_usesFormatOption2 && StringUtility.Contains(customTemplateCondition.MacroCode, ".FormatOption2", StringComparison.Ordinal))
                        {
                            _usesFormatOption2 = true;
                        }

                        if (!_usesFormatOption3 && StringUtility.Contains(customTemplateCondition.MacroCode, ".FormatOption3", StringComparison.Ordinal))
                        {
                            _usesFormatOption3 = true;
                        }
                    }
                }
            }
            
            // Filters of parts whose filter is not activated are ignored, even if their code
            // mentions an option.
            foreach (ComponentPart componentPart in ComponentParts)
            {
                if (componentPart.IsFilterActivated)
                {
                    if (!_usesFormatOption1 && StringUtility.Contains(componentPart.FilterCode, ".FormatOption1", StringComparison.Ordinal))
                    {
                        _usesFormatOption1 = true;
                    }

                    if (!_usesFormatOption2 && StringUtility.Contains(componentPart.FilterCode, ".FormatOption2", StringComparison.Ordinal))
                    {
                        _usesFormatOption2 = true;
                    }

                    if (!_usesFormatOption3 && StringUtility.Contains(componentPart.FilterCode, ".FormatOption3", StringComparison.Ordinal))
                    {
                        _usesFormatOption3 = true;
                    }
                }
            }
        }

        /// <summary>
        /// Sets the flag when any condition or active filter needs page-in-publication data. That
        /// is a built-in SamePageInPublicationAsPrevious condition, or code that mentions
        /// ".SamePageInPublicationAsPrevious" or ".PageInPublication". Conditions are checked
        /// before filters, and the first hit returns at once. The flag becomes false only when
        /// nothing matched.
        /// </summary>
        private void AnalyzeRequirementForPageInPublicationCalculation()
        {
            const string parameterRequireModePageInPublication = ".PageInPublication";
            const string parameterRequireBuiltInTemplateCondition = ".SamePageInPublicationAsPrevious";

            if (this is ConditionalTemplate)
            {
                foreach (var Condition in ((ConditionalTemplate)this).Conditions)
                {
                    var CustomTemplateCondition = Condition as CustomTemplateCondition;
                    if (CustomTemplateCondition != null)
                    {
                        if (!string.IsNullOrWhiteSpace(CustomTemplateCondition.MacroCode))
                        {
                            // string.Contains is ordinal and case-sensitive, so only the exact
                            // spelling matches. It also matches any longer member name that begins
                            // with the searched text.
                            if (CustomTemplateCondition.MacroCode.Contains(parameterRequireBuiltInTemplateCondition) || CustomTemplateCondition.MacroCode.Contains(parameterRequireModePageInPublication))
                            {
                                _requiresPageInPublicationCalculation = true;
                                return;
                            }
                        }
                    }

                    var BuiltInTemplateCondition = Condition as BuiltInTemplateCondition;
                    if (BuiltInTemplateCondition != null)
                    {
                        // Only this built-in id counts among the built-in conditions. Any other
                        // built-in condition moves on to the next condition.
                        if (BuiltInTemplateCondition.BuiltInTemplateConditionId == BuiltInTemplateConditionId.SamePageInPublicationAsPrevious)
                        {
                            _requiresPageInPublicationCalculation = true;
                            return;
                        }

                        continue;
                    }
                }
            }

            if (_componentParts != null && _componentParts.Any())
            {
                foreach (var componentPart in _componentParts)
                {
                    // Only parts with an active filter and non-blank filter code are searched.
                    if (componentPart != null && componentPart.IsFilterActivated && !string.IsNullOrWhiteSpace(componentPart.FilterCode))
                    {
                        if (componentPart.FilterCode.Contains(parameterRequireBuiltInTemplateCondition) || componentPart.FilterCode.Contains(parameterRequireModePageInPublication))
                        {
                            _requiresPageInPublicationCalculation = true;
                            return;
                        }
                        continue;
                    }
                }
            }

            _requiresPageInPublicationCalculation = false;
        }

        /// <summary>
        /// Same scheme for paragraph data. It matches a built-in
        /// SameParagraphInPublicationAsPrevious condition, or code mentioning
        /// ".SameParagraphInPublicationAsPrevious" or ".ParagraphRangeStart".
        /// </summary>
        private void AnalyzeRequirementForParagraphInPublicationCalculation()
        {
            const string parameterRequireModeParagraphInPublication = ".ParagraphRangeStart";
            const string parameterRequireBuiltInTemplateCondition = ".SameParagraphInPublicationAsPrevious";

            if (this is ConditionalTemplate)
            {
                foreach (var Condition in ((ConditionalTemplate)this).Conditions)
                {
                    var CustomTemplateCondition = Condition as CustomTemplateCondition;
                    if (CustomTemplateCondition != null)
                    {
                        if (!string.IsNullOrWhiteSpace(CustomTemplateCondition.MacroCode))
                        {
                            if (CustomTemplateCondition.MacroCode.Contains(parameterRequireBuiltInTemplateCondition) || CustomTemplateCondition.MacroCode.Contains(parameterRequireModeParagraphInPublication))
                            {
                                _requiresParagraphInPublicationCalculation = true;
                                return;
                            }
                        }
                    }

                    var BuiltInTemplateCondition = Condition as BuiltInTemplateCondition;
                    if (BuiltInTemplateCondition != null)
                    {
                        if (BuiltInTemplateCondition.BuiltInTemplateConditionId == BuiltInTemplateConditionId.SameParagraphInPublicationAsPrevious)
                        {
                            _requiresParagraphInPublicationCalculation = true;
                            return;
                        }

                        continue;
                    }
                }
            }

            if (_componentParts != null && _componentParts.Any())
            {
                foreach (var componentPart in _componentParts)
                {
                    if (componentPart != null && componentPart.IsFilterActivated && !string.IsNullOrWhiteSpace(componentPart.FilterCode))
                    {
                        if (componentPart.FilterCode.Contains(parameterRequireBuiltInTemplateCondition) || componentPart.FilterCode.Contains(parameterRequireModeParagraphInPublication))
                        {
                            _requiresParagraphInPublicationCalculation = true;
                            return;
                        }
                        continue;
                    }
                }
            }

            _requiresParagraphInPublicationCalculation = false;
        }

        /// <summary>
        /// Same scheme for caption data. It matches the built-in CurrentReferenceIsPartOfCaption or
        /// CurrentReferenceIsNotPartOfCaption conditions, or code that mentions either of those
        /// names or ".IsPartOfCaption".
        /// </summary>
        private void AnalyzeRequirementForIsPartOfCaptionCalculation()
        {
            const string parameterRequireModeIsPartOfCaption = ".IsPartOfCaption";
            const string parameterRequireBuiltInTemplateConditionIsPartOfCaption = ".CurrentReferenceIsPartOfCaption";
            const string parameterRequireBuiltInTemplateConditionIsNotPartOfCaption = ".CurrentReferenceIsNotPartOfCaption";

            if (this is ConditionalTemplate)
            {
                foreach (var Condition in ((ConditionalTemplate)this).Conditions)
                {
                    var CustomTemplateCondition = Condition as CustomTemplateCondition;
                    if (CustomTemplateCondition != null)
                    {
                        if (!string.IsNullOrWhiteSpace(CustomTemplateCondition.MacroCode))
                        {
                            if (CustomTemplateCondition.MacroCode.Contains(parameterRequireBuiltInTemplateConditionIsPartOfCaption) || CustomTemplateCondition.MacroCode.Contains(parameterRequireBuiltInTemplateConditionIsNotPartOfCaption) || CustomTemplateCondition.MacroCode.Contains(parameterRequireModeIsPartOfCaption))
                            {
                                _requiresIsPartOfCaptionCalculation = true;
                                return;
                            }
                        }
                    }

                    var BuiltInTemplateCondition = Condition as BuiltInTemplateCondition;
                    if (BuiltInTemplateCondition != null)
                    {
                        if (BuiltInTemplateCondition.BuiltInTemplateConditionId == BuiltInTemplateConditionId.CurrentReferenceIsPartOfCaption || BuiltInTemplateCondition.BuiltInTemplateConditionId == BuiltInTemplateConditionId.CurrentReferenceIsNotPartOfCaption)
                        {
                            _requiresIsPartOfCaptionCalculation = true;
                            return;
                        }

                        continue;
                    }
                }
            }

            if (_componentParts != null && _componentParts.Any())
            {
                foreach (var componentPart in _componentParts)
                {
                    if (componentPart != null && componentPart.IsFilterActivated && !string.IsNullOrWhiteSpace(componentPart.FilterCode))
                    {
                        if (componentPart.FilterCode.Contains(parameterRequireBuiltInTemplateConditionIsPartOfCaption) || componentPart.FilterCode.Contains(parameterRequireBuiltInTemplateConditionIsNotPartOfCaption) || componentPart.FilterCode.Contains(parameterRequireModeIsPartOfCaption))
                        {
                            _requiresIsPartOfCaptionCalculation = true;
                            return;
                        }
                        continue;
                    }
                }
            }

            _requiresIsPartOfCaptionCalculation = false;
        }

        /// <summary>
        /// Appends the bibliography rule set's final character only for citations resolved to the
        /// bibliography rule set, only when there is output and the final character is not empty.
        /// AppendFinalCharacterSafe decides how it joins the last unit.
        /// </summary>
        private static void ApplyFinalCharacter(Citation citation, TextUnitCollection textUnits)
        {
            // ADD ONLY ONE FINAL CHARACTER
            if (citation.RuleSetTypeResolved == RuleSetType.Bibliography)
            {
                if (textUnits != null && textUnits.Any() && !string.IsNullOrEmpty(citation.CitationStyle.BibliographyRuleSet.FinalCharacter))
                {
                    TextUnitCollectionUtility.AppendFinalCharacterSafe(textUnits, citation.CitationStyle.BibliographyRuleSet.FinalCharacter);
                }
            }
        }

        /// <summary>
        /// True when every given element belongs to one component part, that of the first element,
        /// and the predecessor and successor, when given, each belong to another part. Example:
        /// parts X={Person}, Y={Date, " in ", Date}; Y's three elements with predecessor Person
        /// give true. Adding a page range from part Z fails the loop. A null element, or an element
        /// or neighbour without a part, gives false.
        /// </summary>
        private bool AreElementsEncapsulated(IEnumerable<IElement> elements, IElement predecessor, IElement successor)
        {
            if (elements == null || !elements.Any()) return false;

            IElement elementFirst = elements.FirstOrDefault();
            if (elementFirst == null) return false;

            IElement elementLast = elements.LastOrDefault();
            if (elementLast == null) return false;

            ComponentPart componentPart = elementFirst?.ComponentPart;
            if (componentPart == null) return false;

            if (predecessor != null)
            {
                var composantPartOfPredecessor = predecessor.ComponentPart;
                if (composantPartOfPredecessor == null) return false;
                if (composantPartOfPredecessor == componentPart) return false;
            }

            foreach (IElement element in elements)
            {
                if (element == null) return false;
                if (element.ComponentPart == null) return false;
                if (element.ComponentPart != componentPart) return false;
            }

            if (successor != null)
            {
                var componentPartOfSuccessor = successor.ComponentPart;
                if (componentPartOfSuccessor == null) return false;
                if (componentPartOfSuccessor == componentPart) return false;
            }

            return true;
        }

        /// <summary>
        /// Gets the name of the template with the full path.
        /// </summary>
        /// <param name="culture">The culture.</param>
        /// <returns>System.String.</returns>
        public string GetFullNameLocalized(CultureInfo culture)
        {
            // A null culture falls back to FullNameLocalized. Otherwise rule set and use case
            // names come in the given culture, while the template's own NameLocalized stays in the
            // current UI language.
            if (culture == null) return FullNameLocalized;

            if (this.TemplateUseCase.InheritFrom == null)
            {
                return string.Format(CultureInfo.CurrentCulture, "{0} - {1} - {2}", this.TemplateUseCase.RuleSet.GetNameLocalized(culture), this.TemplateUseCase.GetNameLocalized(culture), this.NameLocalized);
            }
            return string.Format(CultureInfo.CurrentCulture, "{0} - {1}", this.TemplateUseCase.RuleSet.GetNameLocalized(culture), this.TemplateUseCase.GetNameLocalized(culture));
        }

        /// <summary>
        /// Returns the previous person field element in the same template.
        /// </summary>
        public PersonFieldElement GetPreviousPersonFieldElement(PersonFieldElement thisPersonFieldElement, Citation citation = null)
        {
            // Works on the live component parts, not on the cached person list, so it needs no
            // structure analysis.
            if (this == null || ComponentParts == null || !ComponentParts.Any())
            {
                return null;
            }

            if (thisPersonFieldElement == null)
            {
                return null;
            }

            // A lazy query: Any, FindFirstIndex and every ElementAtOrDefault below enumerate the
            // parts again.
            IEnumerable<PersonFieldElement> personFieldElements = ComponentParts.SelectMany(part => part.Elements.OfType<PersonFieldElement>());

            if (personFieldElements == null || !personFieldElements.Any())
            {
                return null;
            }

            // Elements are matched by Id, not by reference. The first person with the same Id
            // gives the index, and index 0, the first person, has no predecessor.
            int index = personFieldElements.FindFirstIndex(item => item.Id.Equals(thisPersonFieldElement.Id));
            if (index == -1 || index == 0)
            {
                return null;
            }

            // Walks backwards from the element just before. Without a citation the immediate
            // predecessor is returned; with one, predecessors that yield no persons for it are
            // skipped. Example: [P1, P2, P3], asking for P3 while P2 has no persons, gives P1.
            for (int i = (index - 1); i >= 0; i--)
            {
                PersonFieldElement personFieldElement = personFieldElements.ElementAtOrDefault(i);

                if (personFieldElement != null)
                {
                    if (citation != null)
                    {
                        IEnumerable<Person> persons = personFieldElement.GetPersons(citation);

                        if (persons == null || !persons.Any())
                        {
                            continue;
                        }
                    }

                    return personFieldElement;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the element list by applying a citation to the current template.
        /// </summary>
        /// <param name="citation">The citation.</param>
        /// <returns>TextUnitCollection.</returns>
        public TextUnitCollection GetTextUnits(Citation citation)
        {
            // Default overload: nothing suppressed and the final character applied.
            return GetTextUnits(citation, TemplateStructuralElementSuppression.None, true);
        }

        /// <summary>
        /// Gets the element list by constructing a bibliography citation from the supplied reference and
        /// applying it to the current template.
        /// </summary>
        /// <param name="reference">The reference.</param>
        /// <returns>TextUnitCollection.</returns>
        public TextUnitCollection GetTextUnits(Reference reference)
        {
            // Builds a throwaway citation for the reference on a volatile engine, choosing the
            // citation class from this template's rule set type, and renders it through the main
            // overload. A rule set type outside the three cases gives an empty collection.
            CitationManager CitationManager = new CitationManager(CitaviEngine.CreateVolatileEngine(), this.CitationStyle);

            Citation Citation = null;

            switch (this.RuleSetType)
            {
                case RuleSetType.InTextCitation:
                    Citation = new InTextCitation(CitationManager, reference, false, false);
                    break;
                case RuleSetType.Footnote:
                    Citation = new FootnoteCitation(CitationManager, reference, false, false);
                    break;
                case RuleSetType.Bibliography:
                    Citation = new BibliographyCitation(CitationManager, reference, false);
                    break;
            }

            if (Citation == null)
            {
                return new TextUnitCollection();
            }

            return this.GetTextUnits(Citation);
        }


        /// <summary>
        /// Gets the element list by applying a citation to the current template.
        /// </summary>
        /// <param name="citation">The citation.</param>
        /// <param name="elementsToSuppress"></param>
        /// <returns>TextUnitCollection.</returns>
        public TextUnitCollection GetTextUnits(Citation citation, TemplateStructuralElementSuppression elementsToSuppress)
        {
            // Same as the main overload with the final character applied.
            return GetTextUnits(citation, elementsToSuppress, true);
        }

        /// <summary>
        /// Gets the element list by applying a citation to the current template.
        /// </summary>
        public TextUnitCollection GetTextUnits(Citation citation, bool applyFinalCharacter)
        {
            // Same as the main overload with nothing suppressed.
            return GetTextUnits(citation, TemplateStructuralElementSuppression.None, applyFinalCharacter);
        }

        /// <summary>
        /// Gets the element list by applying a citation to the current template.
        /// </summary>
        /// <param name="citation">The citation.</param>
        /// <param name="elementsToSuppress"></param>
        /// <param name="applyFinalCharacter"></param>
        /// <returns>TextUnitCollection.</returns>
        public TextUnitCollection GetTextUnits(Citation citation, TemplateStructuralElementSuppression elementsToSuppress, bool applyFinalCharacter)
        {
            TextUnitCollection RetVal = new TextUnitCollection();

            // For publication citations, the identifying-letter state is reset before rendering.
            // The property that gets the letter is then chosen depending on whether this template
            // has any citation key field.
            var CitationWithIdentifyingLetter = citation as PublicationCitation;

            // We are not checking if both types (person-year and index in bibliography) are new in the citation. Because we already check in PublicationCitation.IsIdentifyingLetterAppended.
            if (CitationWithIdentifyingLetter != null)
            {
                // Reset information about IsIdentifyingLetterAppended at the start of the style conversion
                CitationWithIdentifyingLetter.IsIdentifyingLetterAppended = false;

                bool isCitationKeyResolvedAvailable = this.TryGetFieldElement(ReferencePropertyId.CitationKey, out FieldElement fieldElement);
                CitationWithIdentifyingLetter.DetermineReferencePropertyToAppendIdentifyingLetterTo(isCitationKeyResolvedAvailable);
            }

            // All part caches are cleared before rendering, so no text from an earlier citation is
            // joined into this one.
            foreach (ComponentPart componentPart in ComponentParts)
            {
                ((IGetCachedTextUnits)componentPart).ClearCache();
            }

            var PlaceholderCitation = citation as PlaceholderCitation;
            // Placeholder citations marked BibOnly produce an empty result. The check comes after
            // the cache clearing, so those caches are also left empty.
            if (PlaceholderCitation != null && PlaceholderCitation.BibOnly)
            {
                return RetVal;
            }

            #region Track Element Suppression

            // Suppression marks the shared element objects found by the structure analysis, and
            // reading them may run AnalyzeStructure first. Example: OpeningLiteralElement together
            // with PersonFieldElement hides the template's opening literal and the structural
            // person.
            if (elementsToSuppress != TemplateStructuralElementSuppression.None)
            {
                LiteralElement literalElement = StructuralTemplateOpeningLiteralElement;
                if (literalElement != null && elementsToSuppress.HasFlag(TemplateStructuralElementSuppression.OpeningLiteralElement))
                {
                    literalElement.SuppressOutput = true;
                }

                // The template closing literal is preferred. The secondary closing literal is used
                // only when there is none, as in PersonYearQuotationPageRangeOutsideParentheses
                // templates.
                if (elementsToSuppress.HasFlag(TemplateStructuralElementSuppression.ClosingLiteralElement))
                {
                    LiteralElement lastLiteralElement = this.StructuralTemplateClosingLiteralElement;
                    LiteralElement secondLiteralElement = this.StructuralSecondaryClosingLiteralElement;
                    if (lastLiteralElement != null)
                    {
                        lastLiteralElement.SuppressOutput = true;
                    }
                    else if (secondLiteralElement != null)
                    {
                        secondLiteralElement.SuppressOutput = true;
                    }
                }

                PersonFieldElement personFieldElement = this.StructuralPersonFieldElement;
                if (personFieldElement != null && elementsToSuppress.HasFlag(TemplateStructuralElementSuppression.PersonFieldElement))
                {
                    personFieldElement.SuppressOutput = true;
                }

                DateTimeFieldElement dateTimeFieldElement = this.StructuralDateTimeFieldElement;
                if (dateTimeFieldElement != null && elementsToSuppress.HasFlag(TemplateStructuralElementSuppression.DateTimeFieldElement))
                {
                    dateTimeFieldElement.SuppressOutput = true;
                }

                LiteralElement dateTimeOpeningLiteral = this.StructuralDateTimeOpeningLiteralElement;
                if (dateTimeOpeningLiteral != null && elementsToSuppress.HasFlag(TemplateStructuralElementSuppression.DateTimeOpeningLiteralElement))
                {
                    dateTimeOpeningLiteral.SuppressOutput = true;
                }

                LiteralElement dateTimeClosingLiteral = this.StructuralDateTimeClosingLiteralElement;
                if (dateTimeClosingLiteral != null && elementsToSuppress.HasFlag(TemplateStructuralElementSuppression.DateTimeClosingLiteralElement))
                {
                    dateTimeClosingLiteral.SuppressOutput = true;
                }

                IndexInBibliographyFieldElement indexInBibliographyFieldElement = this.StructuralIndexInBibliographyFieldElement;
                // The main and sub index can be suppressed separately from the whole field.
                if (indexInBibliographyFieldElement != null)
                {
                    if (elementsToSuppress.HasFlag(TemplateStructuralElementSuppression.IndexInBibliographyFieldElement))
                    {
                        indexInBibliographyFieldElement.SuppressOutput = true;
                    }
                    if (elementsToSuppress.HasFlag(TemplateStructuralElementSuppression.IndexInBibliographyMainIndex))
                    {
                        indexInBibliographyFieldElement.SuppressMainIndexOutput = true;
                    }

                    if (elementsToSuppress.HasFlag(TemplateStructuralElementSuppression.IndexInBibliographySubIndex))
                    {
                        indexInBibliographyFieldElement.SuppressSubIndexOutput = true;
                    }
                }

                TextFieldElement citationKeyFieldElement = this.StructuralCitationKeyElement;
                if (citationKeyFieldElement != null && elementsToSuppress.HasFlag(TemplateStructuralElementSuppression.CitationKeyFieldElement))
                {
                    citationKeyFieldElement.SuppressOutput = true;
                }

                if (elementsToSuppress.HasFlag(TemplateStructuralElementSuppression.AllLiteralElements))
                {
                    // Walks the live component parts, so every literal element is hidden, not just
                    // the structural ones.
                    foreach (IElement allLiteralElement in ComponentParts.SelectMany(componentPart => componentPart.Elements, (componentPart, element) => new { componentPart, element }).Where(a => a.element is LiteralElement).Select(a => a.element))
                    {
                        allLiteralElement.SuppressOutput = true;
                    }
                }
            }

            #endregion

            foreach (ComponentPart componentPart in this.ComponentParts)
            {
                // Each part renders into its own cache. GetTextUnitsAndApplyPunctuation reads
                // those caches, so this loop must come first.
                componentPart.GetTextUnits(citation, this);
            }

            // RetVal is still the empty collection created above, so the joined result starts
            // empty.
            RetVal = GetTextUnitsAndApplyPunctuation(RetVal);

            if (elementsToSuppress.HasFlag(TemplateStructuralElementSuppression.AllLiteralElements))
            {
                // Suppressing all literals also removes literal units produced by the join, such
                // as punctuation. Units whose OriginAttribute is "Abbreviation" are kept.
                RetVal.RemoveAll(item => item is LiteralTextUnit && item.OriginAttribute != "Abbreviation");
            }

            // Caches are cleared again once their content has been copied into the result.
            foreach (ComponentPart componentPart in ComponentParts)
            {
                ((IGetCachedTextUnits)componentPart).ClearCache();
            }

            if (RetVal != null)
            {
                // Whitespace is trimmed only at the outer ends of the whole result.
                RetVal = RemoveLeadingAndTrailingWhitespace(RetVal);
            }
            
            if (applyFinalCharacter)
            {
                // The final character is added after trimming, so it sits directly after the last
                // visible text.
                ApplyFinalCharacter(citation, RetVal);
            }

            return RetVal;
        }

        /// <summary>
        /// Joins the part caches in order. For each part with output, its PunctuationBefore is
        /// added when there is already output, and its cached units are appended through
        /// CloneTextUnits. Its PunctuationAfter is added unless the next part with a non-null cache
        /// brings a PunctuationBefore of its own.
        /// </summary>
        private TextUnitCollection GetTextUnitsAndApplyPunctuation(TextUnitCollection textUnits)
        {
            if(textUnits == null)
            {
                textUnits = new TextUnitCollection();
            }

            for (int i = 0; i < ComponentParts.Count; i++)
            {
                bool IsPunctuationAfterNecessary;

                // Parts that produced nothing add neither text nor punctuation.
                if (ComponentParts[i].CachedTextUnits == null || ComponentParts[i].CachedTextUnits.Count() <= 0)
                {
                    continue;
                }

                // ADD LITERAL BEFORE
                if (ComponentParts[i].PunctuationBefore.Text.Length != 0 && textUnits.Any())
                {
                    // AVOID SPLICING LITERALS BETWEEN BRACKETS
                    //   when year is omitted for both references
                    if (textUnits.Count != 1 || string.IsNullOrEmpty(textUnits[0].Text) || string.CompareOrdinal(textUnits[0].Text.Trim(), "[") != 0 && string.CompareOrdinal(textUnits[0].Text.Trim(), "(") != 0 && string.CompareOrdinal(textUnits[0].Text.Trim(), "/") != 0)
                    {
                        // The before-punctuation is skipped only when the output so far is one
                        // unit whose trimmed text is "[", "(" or "/". Example: output ["("] with
                        // PunctuationBefore ", " adds nothing, while output ["(", "A"] adds ", ".
                        textUnits.Add(ComponentParts[i].PunctuationBefore.GetLiteralTextUnit());
                    }
                }



                // ADD SOURCE TEXTUNITS
                if (ComponentParts[i].CachedTextUnits != null)
                {
                    // The cached units are appended through CloneTextUnits, not the cache's own
                    // unit objects.
                    textUnits.AddRange(ComponentParts[i].CachedTextUnits.CloneTextUnits());
                }




                // ADD LITERAL AFTER
                if (!string.IsNullOrEmpty(ComponentParts[i].PunctuationAfter.Text))
                {
                    // Example: part A has PunctuationAfter ". " and part B, the next part with a
                    // non-null cache, has PunctuationBefore ", ". A's ". " is dropped. If no later
                    // part has a non-null cache, A's after-punctuation is added. A following part
                    // with an empty but non-null cache still counts.
                    IsPunctuationAfterNecessary = false;
                    for (int ii = i + 1; ii < ComponentParts.Count; ii++)
                    {
                        if (ComponentParts[ii].CachedTextUnits != null)
                        {
                            IsPunctuationAfterNecessary = !string.IsNullOrEmpty(ComponentParts[ii].PunctuationBefore.Text);
                            break;
                        }
                    }

                    if (IsPunctuationAfterNecessary == false)
                    {
                        textUnits.Add(ComponentParts[i].PunctuationAfter.GetLiteralTextUnit());
                    }
                }
            }

            return textUnits;
        }

        /// <summary>
        /// Returns no text units for the ambiguity check.
        /// </summary>
        public TextUnitCollection GetTextUnitsForAmbiguityCheck()
        {
            // Returns null rather than an empty collection, so callers have to handle null.
            return null;
        }

        /// <summary>
        /// Determines whether this template has a field element with the specified reference property id.
        /// </summary>
        /// <param name="propertyId">The reference property id.</param>
        /// <returns><c>true</c> if this template has a field element with the specified reference property id; otherwise, <c>false</c>.</returns>
        public bool HasFieldElement(ReferencePropertyId propertyId)
        {
            // Uses the cached flat list, so it may trigger an analysis. ReferencePropertyId.None
            // never matches.
            if (propertyId == ReferencePropertyId.None) return false;

            foreach (IElement element in Elements)
            {
                if (element is FieldElement && ((FieldElement)element).PropertyId == propertyId)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Strips square brackets around a placeholder citation's units. With NoPar or a
        /// placeholder inside brackets, both brackets go. Otherwise, in a printed group of several
        /// entries, the first loses its closing bracket, the last its opening one, and middle
        /// entries both. Example: "[A]", "[B]", "[C]" become "[A", "B", "C]".
        /// </summary>
        private static void RemoveLeadingAndTrailingBrackets(TextUnitCollection textUnits, PlaceholderCitation placeholderCitation, PlaceholderEntryCollection printingEntries)
        {
            // ReSharper disable once PossibleNullReferenceException
            if (textUnits[0].Text.StartsWith("[") && textUnits[textUnits.Count - 1].Text.EndsWith("]"))
            {
                // only remove output between direct brackets, if the brackets reach through all ungrouped placeholders 
                if (placeholderCitation.NoPar || placeholderCitation.Entry != null && placeholderCitation.Entry.Placeholder.IsInsideBrackets)
                {
                    textUnits[0].Text = StringUtility.TrimStartWithChecks(textUnits[0].Text, TrimOpeningBracket);
                    if (string.IsNullOrEmpty(textUnits[0].Text))
                    {
                        // A unit that held only the bracket is removed entirely.
                        textUnits.RemoveAt(0);
                    }

                    textUnits[textUnits.Count - 1].Text = StringUtility.TrimEndWithChecks(textUnits[textUnits.Count - 1].Text, TrimClosingBracket);
                    if (string.IsNullOrEmpty(textUnits[textUnits.Count - 1].Text))
                    {
                        textUnits.RemoveAt(textUnits.Count - 1);
                    }
                    return;
                }

                if (placeholderCitation.Entry != null && printingEntries != null && printingEntries.Count > 1 && printingEntries.Contains(placeholderCitation.Entry))
                {
                    if (printingEntries.IndexOf(placeholderCitation.Entry) == 0)
                    {
                        textUnits[textUnits.Count - 1].Text = StringUtility.TrimEndWithChecks(textUnits[textUnits.Count - 1].Text, TrimClosingBracket).TrimWithChecks(' ');
                        if (string.IsNullOrEmpty(textUnits[textUnits.Count - 1].Text))
                        {
                            textUnits.RemoveAt(textUnits.Count - 1);
                        }
                    }
                    else if (printingEntries.IndexOf(placeholderCitation.Entry) == printingEntries.Count - 1)
                    {
                        textUnits[0].Text = StringUtility.TrimStartWithChecks(textUnits[0].Text, TrimOpeningBracket).TrimWithChecks(' ');
                        if (string.IsNullOrEmpty(textUnits[0].Text))
                        {
                            // When the bracket was a unit of its own, the next unit is dropped too
                            // if it is its component part's PunctuationBefore literal, so the
                            // entry does not start with a separator.
                            textUnits.RemoveAt(0);
                            if (textUnits.Count > 0)
                            {
                                if (textUnits[0] is LiteralTextUnit literalTextUnit)
                                {
                                    // ReSharper disable once PossibleNullReferenceException
                                    if (literalTextUnit.LiteralElement == literalTextUnit.LiteralElement.ComponentPart.PunctuationBefore)
                                    {
                                        textUnits.RemoveAt(0);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        textUnits[0].Text = StringUtility.TrimStartWithChecks(textUnits[0].Text, TrimOpeningBracket).TrimWithChecks(' ');
                        if (string.IsNullOrEmpty(textUnits[0].Text))
                        {
                            textUnits.RemoveAt(0);
                            if (textUnits.Count > 0)
                            {
                                if (textUnits[0] is LiteralTextUnit literalTextUnit)
                                {
                                    // ReSharper disable once PossibleNullReferenceException
                                    if (literalTextUnit.LiteralElement == literalTextUnit.LiteralElement.ComponentPart.PunctuationBefore)
                                    {
                                        textUnits.RemoveAt(0);
                                    }
                                }
                            }
                        }

                        if (textUnits.Count > 0)
                        {
                            textUnits[textUnits.Count - 1].Text = StringUtility.TrimEndWithChecks(textUnits[textUnits.Count - 1].Text, TrimClosingBracket).TrimWithChecks(' ');
                            if (string.IsNullOrEmpty(textUnits[textUnits.Count - 1].Text))
                            {
                                textUnits.RemoveAt(textUnits.Count - 1);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same scheme for parentheses. Full removal is skipped for index-in-bibliography templates
        /// unless NoPar is set. Empty units at either end are removed in a loop rather than once,
        /// returning early when nothing remains.
        /// </summary>
        private static void RemoveLeadingAndTrailingParentheses(TextUnitCollection textUnits, PlaceholderCitation placeholderCitation, PlaceholderEntryCollection printingEntries)
        {
            // ReSharper disable once PossibleNullReferenceException
            if (textUnits[0].Text.StartsWith("(") && textUnits[textUnits.Count - 1].Text.EndsWith(")"))
            {
                // ReSharper disable once PossibleNullReferenceException
                if (placeholderCitation.NoPar || placeholderCitation.Entry != null && placeholderCitation.Entry.Placeholder.IsInsideParentheses && placeholderCitation.Template.StructureType != TemplateStructureType.IndexInBibliography)
                {
                    textUnits[0].Text = StringUtility.TrimStartWithChecks(textUnits[0].Text, TrimOpeningPar);
                    while (textUnits.Any() && string.IsNullOrEmpty(textUnits[0].Text))
                    {
                        textUnits.RemoveAt(0);
                    }

                    if (!textUnits.Any())
                    {
                        return;
                    }

                    textUnits[textUnits.Count - 1].Text = StringUtility.TrimEndWithChecks(textUnits[textUnits.Count - 1].Text, TrimClosingPar);
                    while (textUnits.Any() && string.IsNullOrEmpty(textUnits[textUnits.Count - 1].Text))
                    {
                        textUnits.RemoveAt(textUnits.Count - 1);
                    }

                    if (!textUnits.Any())
                    {
                        return;
                    }
                }
                else
                {
                    // ReSharper disable once PossibleNullReferenceException
                    if (placeholderCitation.Entry != null && printingEntries != null && printingEntries.Count > 1 && printingEntries.Contains(placeholderCitation.Entry))
                    {
                        if (printingEntries.IndexOf(placeholderCitation.Entry) == 0)
                        {
                            textUnits[textUnits.Count - 1].Text = StringUtility.TrimEndWithChecks(textUnits[textUnits.Count - 1].Text, TrimClosingPar).TrimWithChecks(' ');
                            if (string.IsNullOrEmpty(textUnits[textUnits.Count - 1].Text))
                            {
                                textUnits.RemoveAt(textUnits.Count - 1);
                            }
                        }
                        else if (printingEntries.IndexOf(placeholderCitation.Entry) == printingEntries.Count - 1)
                        {
                            textUnits[0].Text = StringUtility.TrimStartWithChecks(textUnits[0].Text, TrimOpeningPar).TrimWithChecks(' ');
                            if (string.IsNullOrEmpty(textUnits[0].Text))
                            {
                                textUnits.RemoveAt(0);
                                if (textUnits.Count > 0)
                                {
                                    if (textUnits[0] is LiteralTextUnit literalTextUnit)
                                    {
                                        // ReSharper disable once PossibleNullReferenceException
                                        if (literalTextUnit.LiteralElement != null && literalTextUnit.LiteralElement == literalTextUnit.LiteralElement.ComponentPart.PunctuationBefore)
                                        {
                                            textUnits.RemoveAt(0);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            textUnits[0].Text = StringUtility.TrimStartWithChecks(textUnits[0].Text, TrimOpeningPar).TrimWithChecks(' ');
                            if (string.IsNullOrEmpty(textUnits[0].Text))
                            {
                                textUnits.RemoveAt(0);
                                if (textUnits.Count > 0)
                                {
                                    if (textUnits[0] is LiteralTextUnit literalTextUnit)
                                    {
                                        // ReSharper disable once PossibleNullReferenceException
                                        if (literalTextUnit.LiteralElement != null && literalTextUnit.LiteralElement == literalTextUnit.LiteralElement.ComponentPart.PunctuationBefore)
                                        {
                                            textUnits.RemoveAt(0);
                                        }
                                    }
                                }
                            }

                            if (textUnits.Count > 0)
                            {
                                textUnits[textUnits.Count - 1].Text = StringUtility.TrimEndWithChecks(textUnits[textUnits.Count - 1].Text, TrimClosingPar).TrimWithChecks(' ');
                                if (string.IsNullOrEmpty(textUnits[textUnits.Count - 1].Text))
                                {
                                    textUnits.RemoveAt(textUnits.Count - 1);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same scheme for slashes, with guard clauses first. It returns unchanged when there are
        /// no printing entries, no units, no placeholder citation or entry, or when the output does
        /// not start and end with "/". A single-entry group without NoPar or IsInsideSlashes is
        /// left as is.
        /// </summary>
        private static void RemoveLeadingAndTrailingSlashes(TextUnitCollection textUnits, PlaceholderCitation placeholderCitation, PlaceholderEntryCollection printingEntries)
        {
            if (printingEntries == null || printingEntries.Count == 0) return;

            if (textUnits == null || textUnits.Count == 0) return;

            if (placeholderCitation == null) return;

            if (placeholderCitation.Entry == null) return;

            if (!textUnits[0].Text.StartsWith("/") || !textUnits[textUnits.Count - 1].Text.EndsWith("/")) return;

            // only remove output between slashes, if the slashes reach through all ungrouped placeholders 
            if (placeholderCitation.NoPar || placeholderCitation.Entry.Placeholder.IsInsideSlashes)
            {
                textUnits[0].Text = StringUtility.TrimStartWithChecks(textUnits[0].Text, TrimSlashes);
                if (string.IsNullOrEmpty(textUnits[0].Text))
                {
                    textUnits.RemoveAt(0);
                }

                textUnits[textUnits.Count - 1].Text = StringUtility.TrimEndWithChecks(textUnits[textUnits.Count - 1].Text, TrimSlashes);
                if (string.IsNullOrEmpty(textUnits[textUnits.Count - 1].Text))
                {
                    textUnits.RemoveAt(textUnits.Count - 1);
                }

                return;
            }

            if (printingEntries.Count <= 1) return;

            // Position in the printed group decides which slash goes: the first entry keeps the
            // opening slash, the last keeps the closing one, and others lose both.
            var firstEntry = printingEntries.IndexOf(placeholderCitation.Entry) == 0;
            var lastEntry = printingEntries.IndexOf(placeholderCitation.Entry) == printingEntries.Count - 1;
            var otherEntry = !firstEntry && !lastEntry;

            if (firstEntry)
            {
                textUnits[textUnits.Count - 1].Text = StringUtility.TrimEndWithChecks(textUnits[textUnits.Count - 1].Text, TrimSlashes);
                if (string.IsNullOrEmpty(textUnits[textUnits.Count - 1].Text))
                {
                    textUnits.RemoveAt(textUnits.Count - 1);
                }

                return;
            }

            if (lastEntry)
            {
                textUnits[0].Text = StringUtility.TrimStartWithChecks(textUnits[0].Text, TrimSlashes).TrimWithChecks(' ');
                if (string.IsNullOrEmpty(textUnits[0].Text))
                {
                    textUnits.RemoveAt(0);
                    if (textUnits.Count > 0)
                    {
                        if (textUnits[0] is LiteralTextUnit literalTextUnit)
                        {
                            if (literalTextUnit.LiteralElement == literalTextUnit.LiteralElement.ComponentPart.PunctuationBefore)
                            {
                                textUnits.RemoveAt(0);
                            }
                        }
                    }
                }

                return;
            }

            if (otherEntry)
            {
                textUnits[0].Text = StringUtility.TrimStartWithChecks(textUnits[0].Text, TrimSlashes).TrimWithChecks(' ');
                if (string.IsNullOrEmpty(textUnits[0].Text))
                {
                    textUnits.RemoveAt(0);
                    if (textUnits.Count > 0)
                    {
                        if (textUnits[0] is LiteralTextUnit literalTextUnit)
                        {
                            if (literalTextUnit.LiteralElement == literalTextUnit.LiteralElement.ComponentPart.PunctuationBefore)
                            {
                                textUnits.RemoveAt(0);
                            }
                        }
                    }
                }

                if (textUnits.Count > 0)
                {
                    textUnits[textUnits.Count - 1].Text = StringUtility.TrimEndWithChecks(textUnits[textUnits.Count - 1].Text, TrimSlashes).TrimWithChecks(' ');
                    if (string.IsNullOrEmpty(textUnits[textUnits.Count - 1].Text))
                    {
                        textUnits.RemoveAt(textUnits.Count - 1);
                    }
                }
            }
        }

        /// <summary>
        /// Trims the start of the first unit and the end of the last, dropping units that are or
        /// become empty. Example: ["  ", " (A", "B) "] → the first unit empties and goes, " (A"
        /// becomes "(A", and "B) " becomes "B)". Middle units are untouched, and texts are changed
        /// on the units themselves.
        /// </summary>
        private static TextUnitCollection RemoveLeadingAndTrailingWhitespace(TextUnitCollection textUnits)
        {
            while (textUnits.Any())
            {
                if (string.IsNullOrEmpty(textUnits[0].Text))
                {
                    textUnits.RemoveAt(0);
                    continue;
                }

                if (Char.IsWhiteSpace(textUnits[0].Text[0]))
                {
                    textUnits[0].Text = textUnits[0].Text.TrimStart();
                    if (string.IsNullOrEmpty(textUnits[0].Text))
                    {
                        textUnits.RemoveAt(0);
                    }
                    continue;
                }

                break;
            }

            while (textUnits.Any())
            {
                ITextUnit textUnit = textUnits[textUnits.Count - 1];

                if (string.IsNullOrEmpty(textUnit.Text))
                {
                    textUnits.RemoveAt(textUnits.Count - 1);
                    continue;
                }

                if (Char.IsWhiteSpace(textUnit.Text[textUnit.Text.Length - 1]))
                {
                    textUnit.Text = textUnit.Text.TrimEnd();
                    if (string.IsNullOrEmpty(textUnit.Text))
                    {
                        textUnits.RemoveAt(textUnits.Count - 1);
                    }

                    continue;
                }

                break;
            }

            return textUnits;
        }

        /// <summary>
        /// Save this object to XML.
        /// </summary>
        /// <param name="w">The XML writer to save it to.</param>
        protected virtual void Save(XmlWriterSafe w)
        {
            w.WriteStartElement("Template");

            // Only the Always and Never flags are written, each only when true. A missing element
            // reads back as false because the field keeps its default.
            if (AlwaysUseThisForAmbiguityResolving)
            {
                // ReSharper disable once PossibleNullReferenceException
                w.WriteElementString("AlwaysUseThisForAmbiguityResolving", _alwaysUseThisForAmbiguityResolving.ToString().ToLowerInvariant());
            }

            if (NeverUseThisForAmbiguityResolving)
            {
                // ReSharper disable once PossibleNullReferenceException
                w.WriteElementString("NeverUseThisForAmbiguityResolving", _neverUseThisForAmbiguityResolving.ToString().ToLowerInvariant());
            }

            // A name that is not user-defined is written as an empty element and reads back as the
            // empty string.
            string name = HasUserDefinedName ? Name : string.Empty;
            w.WriteElementString("Name", name);
            
            // Notes go in CDATA, so markup characters need no escaping. Empty notes give an empty
            // Notes element.
            w.WriteStartElement("Notes");
            if(!string.IsNullOrEmpty(Notes))
            {
                w.WriteCData(Notes);
            }
            w.WriteEndElement();

            w.WriteStartElement("ComponentParts");
            // Parts are saved by refid only. The XML constructor resolves these ids against the
            // style's ComponentParts and ParentComponentParts.
            foreach (ComponentPart componentPart in ComponentParts)
            {
                w.WriteStartElement("ComponentPart");
                w.WriteAttributeString("refid", componentPart.Id);
                w.WriteEndElement();
            }
            w.WriteEndElement();

            w.WriteEndElement();

            // Saving resets the analyzed flag, so the next structural read runs AnalyzeStructure
            // again.
            this.IsStructureAnalyzed = false;
        }

        /// <summary>
        /// Any change of the dirty flag also clears the analyzed flag directly through the field.
        /// Even clearing dirty therefore makes the next structural read re-analyze.
        /// </summary>
        internal void SetStructureDirty(bool value)
        {
            if (value == _isStructureDirty)
            {
                return;
            }

            _isStructureDirty = value;
            _isStructureAnalyzed = false;
        }

        /// <summary>
        /// Ignores requests from a null sender and from component parts that are filter clones.
        /// Only changes from real parts reach the overload above.
        /// </summary>
        internal void SetStructureDirty(bool value, ComponentPart sender)
        {
            // Only allow something to be dirty if it has changed
            if (value == _isStructureDirty)
            {
                return;
            }

            // Some ComponentPart sent this request
            // If not, we can happily ignore it
            if (sender == null)
            {
                return;
            }

            // If the sender is simply a generated copy
            // we can ignore it as it is not part of the
            // actual style
            if (sender.IsFilterComponentPartClone)
            {
                return;
            }

            SetStructureDirty(value);
        }

        /// <summary>
        /// Tries to get the field element with the specified reference property id.
        /// </summary>
        /// <param name="propertyId">The reference property id.</param>
        /// <param name="fieldElement">The field element.</param>
        /// <returns><c>true</c> if a field element was found with the specified reference property; otherwise, <c>false</c>.</returns>
        public bool TryGetFieldElement(ReferencePropertyId propertyId, out FieldElement fieldElement)
        {
            // Returns the first match in component part order, as decided by each part's
            // TryGetFieldElement. fieldElement is null on failure and for
            // ReferencePropertyId.None.
            if (propertyId == ReferencePropertyId.None)
            {
                fieldElement = null;
                return false;
            }

            foreach (ComponentPart componentPart in ComponentParts)
            {
                if (componentPart.TryGetFieldElement(propertyId, out fieldElement))
                {
                    return true;
                }
            }

            fieldElement = null;
            return false;
        }

        /// <summary>
        /// Tries to get the field element with the specified reference property id from component parts with the specified <see cref="ComponentPartScope"/>.
        /// </summary>
        /// <param name="propertyId"></param>
        /// <param name="scope"></param>
        /// <param name="fieldElement"></param>
        /// <returns></returns>
        public bool TryGetFieldElement(ReferencePropertyId propertyId, ComponentPartScope scope, out FieldElement fieldElement)
        {
            // Same search, limited to component parts whose Scope equals the given scope.
            if (propertyId == ReferencePropertyId.None)
            {
                fieldElement = null;
                return false;
            }

            foreach (ComponentPart componentPart in ComponentParts)
            {
                if (componentPart.Scope == scope)
                {
                    if (componentPart.TryGetFieldElement(propertyId, out fieldElement))
                    {
                        return true;
                    }
                }

            }

            fieldElement = null;
            return false;
        }

        /// <summary>
        /// Tries to get the field element with the specified reference property ids. <see cref="TryGetFieldElement(ReferencePropertyId, out FieldElement)"/>
        /// </summary>
        /// <returns><c>true</c> if a field element was found with the specified reference property; otherwise, <c>false</c>.</returns>
        public bool TryGetFieldElement(List<ReferencePropertyId> propertyIds, out FieldElement fieldElement)
        {
            // A null or empty list finds nothing. Which id wins inside one part is decided by
            // ComponentPart.TryGetFieldElement.
            if (propertyIds == null || !propertyIds.Any())
            {
                fieldElement = null;
                return false;
            }

            foreach (ComponentPart componentPart in ComponentParts)
            {
                if (componentPart.TryGetFieldElement(propertyIds, out fieldElement))
                {
                    return true;
                }
            }

            fieldElement = null;
            return false;
        }

        /// <summary>
        /// Tries to get the field element with the specified reference property ids from component parts with the specified <see cref="ComponentPartScope"/>.
        /// </summary>
        /// <param name="propertyIds"></param>
        /// <param name="scope"></param>
        /// <param name="fieldElement"></param>
        /// <returns></returns>
        public bool TryGetFieldElement(List<ReferencePropertyId> propertyIds, ComponentPartScope scope, out FieldElement fieldElement)
        {
            // List search limited to parts with the given scope, in part order.
            if (propertyIds == null || !propertyIds.Any())
            {
                fieldElement = null;
                return false;
            }

            foreach (ComponentPart componentPart in ComponentParts)
            {
                if (componentPart.Scope == scope)
                {
                    if (componentPart.TryGetFieldElement(propertyIds, out fieldElement))
                    {
                        return true;
                    }
                }

            }
            fieldElement = null;
            return false;
        }

        /// <summary>
        /// The explicit interface implementation sends IXmlSaveable callers to the protected
        /// virtual Save, so derived templates can change what is written.
        /// </summary>
        void IXmlSaveable.Save(XmlWriterSafe w)
        {
            this.Save(w);
        }
        /// <summary>
        /// One-character trim sets used by the parenthesis, bracket and slash removal helpers
        /// above.
        /// </summary>
        private static char[] TrimOpeningPar = { '(' };
        private static char[] TrimOpeningBracket = { '[' };
        private static char[] TrimClosingPar = { ')' };
        private static char[] TrimClosingBracket = { ']' };
        private static char[] TrimSlashes = { '/' };
        #endregion
    }
}
