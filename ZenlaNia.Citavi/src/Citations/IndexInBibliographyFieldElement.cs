/*
 * Formats a reference's position in the bibliography as a main number and an optional sub number,
 * each with its own numeral system, font style and literal text before and after, plus literal
 * text between the two parts. The element is built with defaults, read from XML or copied from a
 * model, and Save writes the element names the XML constructor reads. GetTextUnits uses the
 * citation type to choose between no output, a fixed sample index and the reference's real index,
 * and hands the index with this element to IndexInBibliographyFormatter. GetMainIndexTextUnits and
 * GetSubIndexTextUnits reuse that formatter by setting the two suppress flags on this instance
 * around the call.
 */
using System.Threading;
using System.ComponentModel;
using System.Xml;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Citations
{
    [System.Serializable]
    public class IndexInBibliographyFieldElement : FieldElement
    {
        #region Private Fields

        /// <summary>
        /// Settings for the main number: literal text before and after it, its numeral system and
        /// its font style.
        /// </summary>
        private LiteralElement _mainIndexTextBeforeNumber;
        private NumeralSystem _mainIndexNumberNumeralSystem;
        private Drawing.FontStyle _mainIndexNumberFontStyle;
        private LiteralElement _mainIndexTextAfterNumber;

        /// <summary>
        /// Settings for the sub number; its numeral system starts at small Roman numerals even
        /// before a constructor runs.
        /// </summary>
        private LiteralElement _subIndexTextBeforeNumber;
        private NumeralSystem _subIndexNumberNumeralSystem = NumeralSystem.SmallRomanNumerals;
        private Drawing.FontStyle _subIndexNumberFontStyle;
        private LiteralElement _subIndexTextAfterNumber;

        private LiteralElement _textBetweenIndexParts;

        /// <summary>
        /// The suppress flags exist only at runtime: they are excluded from binary serialization,
        /// not written by Save and not read from XML, though the copy constructor carries them
        /// over.
        /// </summary>
        [System.NonSerialized]
        private bool _suppressMainIndexOutput;
        [System.NonSerialized]
        private bool _suppressSubIndexOutput;

        /// <summary>
        /// The event's backing field is excluded from serialization so subscribers are not
        /// serialized with the element.
        /// </summary>
        [field: System.NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // The handler is raised inside a callback passed to Environment.SendEvent rather
                // than being invoked here.
                Environment.SendEvent(new SendOrPostCallback(d => PropertyChanged(this, new PropertyChangedEventArgs(propertyName))));
            }
        }

        #endregion
        #region Single Instance

        /// <summary>
        /// A fresh element has every literal text empty and regular, the main number in plain
        /// numerals, the sub number in small Roman numerals and both numbers in regular style. Each
        /// LiteralElement gets this as its FieldElement and the matching property name as its
        /// Attribute.
        /// </summary>
        public IndexInBibliographyFieldElement(ComponentPart componentPart) : base(componentPart, ReferencePropertyId.IndexInBibliography)
        {
            _mainIndexTextBeforeNumber = new LiteralElement(componentPart, "") {FontStyle = Drawing.FontStyle.Regular, FieldElement = this, Attribute = nameof(this.MainIndexTextBeforeNumber) };
            _mainIndexNumberNumeralSystem = NumeralSystem.Numeric;
            _mainIndexNumberFontStyle = Drawing.FontStyle.Regular;
            _mainIndexTextAfterNumber = new LiteralElement(componentPart, "") { FontStyle = Drawing.FontStyle.Regular, FieldElement = this, Attribute = nameof(this.MainIndexTextAfterNumber) };

            _subIndexTextBeforeNumber = new LiteralElement(componentPart, "") { FontStyle = Drawing.FontStyle.Regular, FieldElement = this, Attribute = nameof(this.SubIndexTextBeforeNumber) };
            _subIndexNumberNumeralSystem = NumeralSystem.SmallRomanNumerals;
            _subIndexNumberFontStyle = Drawing.FontStyle.Regular;
            _subIndexTextAfterNumber = new LiteralElement(componentPart, "") { FontStyle = Drawing.FontStyle.Regular, FieldElement = this, Attribute = nameof(this.SubIndexTextAfterNumber) };

            _textBetweenIndexParts = new LiteralElement(componentPart, "") { FontStyle = Drawing.FontStyle.Regular, FieldElement = this, Attribute = nameof(this.TextBetweenIndexParts) };
        }

        internal IndexInBibliographyFieldElement(ComponentPart componentPart, XmlReader r, System.Version savedSchemaVersion) : base(componentPart, r, savedSchemaVersion)
        {
            if (savedSchemaVersion < new System.Version(4, 0, 0, 2))
            {
                _mainIndexTextBeforeNumber = new LiteralElement(componentPart, string.Empty) { FontStyle = Drawing.FontStyle.Regular, FieldElement = this, Attribute = nameof(this.MainIndexTextBeforeNumber) };
                _mainIndexNumberNumeralSystem = NumeralSystem.Numeric;
                _mainIndexNumberFontStyle = Drawing.FontStyle.Regular;
                _mainIndexTextAfterNumber = new LiteralElement(componentPart, string.Empty) { FontStyle = Drawing.FontStyle.Regular, FieldElement = this, Attribute = nameof(this.MainIndexTextAfterNumber) };

                _textBetweenIndexParts = new LiteralElement(componentPart, string.Empty) { FontStyle = Drawing.FontStyle.Regular, FieldElement = this, Attribute = nameof(this.TextBetweenIndexParts) };

                _subIndexTextBeforeNumber = new LiteralElement(componentPart, string.Empty) { FontStyle = Drawing.FontStyle.Regular, FieldElement = this, Attribute = nameof(this.SubIndexTextBeforeNumber) };
                _subIndexNumberNumeralSystem = NumeralSystem.SmallRomanNumerals;
                _subIndexNumberFontStyle = Drawing.FontStyle.Regular;
                _subIndexTextAfterNumber = new LiteralElement(componentPart, string.Empty) { FontStyle = Drawing.FontStyle.Regular, FieldElement = this, Attribute = nameof(this.SubIndexTextAfterNumber) };
            }

            // Element names not listed in the switch are ignored.
            while (r.ReadToElement())
            {
                if (r.NodeType == XmlNodeType.Element)
                {
                    switch (r.Name)
                    {
                        case "MainIndexTextBeforeNumber":
                            // Literal texts read from XML get the same FieldElement and Attribute
                            // links as the defaults.
                            _mainIndexTextBeforeNumber = new LiteralElement(componentPart, r, savedSchemaVersion) {FieldElement = this, Attribute = nameof(this.MainIndexTextBeforeNumber) };
                            break;
                        case "MainIndexNumberNumeralSystem":
                            _mainIndexNumberNumeralSystem = r.ReadEnum<NumeralSystem>();
                            break;
                        // A single FontStyle element sets both number font styles; a
                        // MainIndexNumberFontStyle or SubIndexNumberFontStyle element read after
                        // it overrides its own part, while one read before it is overwritten.
                        case "FontStyle":
                            _mainIndexNumberFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
                            _subIndexNumberFontStyle = _mainIndexNumberFontStyle;
                            break;
                        case "MainIndexNumberFontStyle":
                            _mainIndexNumberFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
                            break;
                        case "MainIndexTextAfterNumber":
                            _mainIndexTextAfterNumber = new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = nameof(this.MainIndexTextAfterNumber) };
                            break;
                        case "SubIndexTextBeforeNumber":
                            _subIndexTextBeforeNumber = new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = nameof(this.SubIndexTextBeforeNumber) };
                            break;
                        case "SubIndexNumberNumeralSystem":
                            _subIndexNumberNumeralSystem = r.ReadEnum<NumeralSystem>();
                            break;
                        case "SubIndexNumberFontStyle":
                            _subIndexNumberFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
                            break;
                        case "SubIndexTextAfterNumber":
                            _subIndexTextAfterNumber = new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = nameof(this.SubIndexTextAfterNumber) };
                            break;
                        case "TextBetweenIndexParts":
                            _textBetweenIndexParts = new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = nameof(this.TextBetweenIndexParts) };
                            break;
                    }
                }
            }
        }

        internal IndexInBibliographyFieldElement(ComponentPart componentPart, IndexInBibliographyFieldElement model) : base(componentPart, model)
        {
            // Each literal text is cloned against the new component part; numeral systems and font
            // styles are value assignments.
            _mainIndexTextBeforeNumber = model._mainIndexTextBeforeNumber.Clone(componentPart);
            _mainIndexNumberNumeralSystem = model._mainIndexNumberNumeralSystem;
            _mainIndexNumberFontStyle = model._mainIndexNumberFontStyle;
            _mainIndexTextAfterNumber = model._mainIndexTextAfterNumber.Clone(componentPart);

            _subIndexTextBeforeNumber = model._subIndexTextBeforeNumber.Clone(componentPart);
            _subIndexNumberNumeralSystem = model._subIndexNumberNumeralSystem;
            _subIndexNumberFontStyle = model._subIndexNumberFontStyle;
            _subIndexTextAfterNumber = model._subIndexTextAfterNumber.Clone(componentPart);

            _textBetweenIndexParts = model._textBetweenIndexParts.Clone(componentPart);

            // The suppress flags are copied as well, so a clone made while one is set keeps it.
            _suppressSubIndexOutput = model._suppressSubIndexOutput;
            _suppressMainIndexOutput = model._suppressMainIndexOutput;
        }

        #endregion
        #region Public Properties

        public LiteralElement MainIndexTextBeforeNumber => _mainIndexTextBeforeNumber;

        public NumeralSystem MainIndexNumberNumeralSystem
        {
            get => _mainIndexNumberNumeralSystem;
            set
            {
                // Equal values return early, so neither the change event nor SetDirty fires;
                // CitationStyle may be null, which the null-conditional call tolerates.
                if (value == _mainIndexNumberNumeralSystem) return;
                _mainIndexNumberNumeralSystem = value;
                OnPropertyChanged(nameof(MainIndexNumberNumeralSystem));
                CitationStyle?.SetDirty(true, ComponentPart);
            }
        }

        public Drawing.FontStyle MainIndexNumberFontStyle
        {
            get => _mainIndexNumberFontStyle;
            set
            {
                if (value == _mainIndexNumberFontStyle) return;
                _mainIndexNumberFontStyle = value;
                OnPropertyChanged(nameof(MainIndexNumberFontStyle));
                CitationStyle?.SetDirty(true, ComponentPart);
            }
        }

        public LiteralElement MainIndexTextAfterNumber => _mainIndexTextAfterNumber;
        public LiteralElement SubIndexTextBeforeNumber => _subIndexTextBeforeNumber;

        public NumeralSystem SubIndexNumberNumeralSystem
        {
            get => _subIndexNumberNumeralSystem;
            set
            {
                if (value == _subIndexNumberNumeralSystem) return;
                _subIndexNumberNumeralSystem = value;
                OnPropertyChanged(nameof(SubIndexNumberNumeralSystem));
                CitationStyle?.SetDirty(true, ComponentPart);
            }
        }

        public Drawing.FontStyle SubIndexNumberFontStyle
        {
            get => _subIndexNumberFontStyle;
            set
            {
                if (value == _subIndexNumberFontStyle) return;
                _subIndexNumberFontStyle = value;
                OnPropertyChanged(nameof(SubIndexNumberFontStyle));
                CitationStyle?.SetDirty(true, ComponentPart);
            }
        }

        public LiteralElement SubIndexTextAfterNumber => _subIndexTextAfterNumber;

        public LiteralElement TextBetweenIndexParts => _textBetweenIndexParts;

        public bool SuppressMainIndexOutput
        {
            get => _suppressMainIndexOutput;
            set
            {
                // Unlike the number settings, changing a suppress flag raises no event and does
                // not mark the style dirty.
                if (value == _suppressMainIndexOutput) return;
                _suppressMainIndexOutput = value;
            }
        }

        public bool SuppressSubIndexOutput
        {
            get => _suppressSubIndexOutput;
            set
            {
                if (value == _suppressSubIndexOutput) return;
                _suppressSubIndexOutput = value;
            }
        }

        #endregion
        #region Public Methods

        public override FieldElement Clone(ComponentPart parent)
        {
            // A null parent is rejected before the copy constructor would clone the literal texts
            // against it.
            if (parent == null) throw new System.ArgumentNullException();
            return new IndexInBibliographyFieldElement(parent, this);
        }

        public override TextUnitCollection GetTextUnits(Citation citation, Template template)
        {
            // Every early exit also clears CachedTextUnits so an earlier result does not remain
            // cached.
            if (this.SuppressOutput)
            {
                CachedTextUnits = null;
                return null;
            }

            if (template == null || citation == null || citation.Reference == null || citation.CitationStyle == null)
            {
                CachedTextUnits = null;
                return null;
            }

            if (citation is PlaceholderCitation pc)
            {
                // A person-only placeholder citation gets no index when the template has a
                // structural person field element but lacks the PersonOnly condition; year-only
                // citations work the same way with the date-time field element and the YearOnly
                // condition.
                if ((pc.PersonOnly && template.StructuralPersonFieldElement != null && !template.ContainsCondition(BuiltInTemplateCondition.PlaceholderCitationFormatPersonOnly))
                ||  (pc.YearOnly   && template.StructuralDateTimeFieldElement != null && !template.ContainsCondition(BuiltInTemplateCondition.PlaceholderCitationFormatYearOnly)))
                {
                    CachedTextUnits = null;
                    return null;
                }
            }

            var reference = citation.Reference;

            if (this.ComponentPart is ComponentPart cp)
            {
                // A component part scoped to the parent reference looks up the parent's index; a
                // reference without a parent then yields null below.
                if (cp.Scope == ComponentPartScope.ParentReference)
                {
                    reference = citation.Reference.ParentReference;
                }
            }

            if (reference == null)
            {
                CachedTextUnits = null;
                return null;
            }

            // The citation type picks the outcome: nothing for previews, a sample index for the
            // style editor, the real index otherwise.
            switch (citation.CitationTypeInternal)
            {
                // Preview citations show no bibliography index, so the result is null.
                case CitationTypeInternal.Preview:
                case CitationTypeInternal.LargeTitlePreview:
                    {
                        CachedTextUnits = null;
                        break;
                    }
                case CitationTypeInternal.StyleEditorPreview:
                    {
                        // The style editor formats a fixed sample index whose second value is 1
                        // only when either merge option of the in-text rule set is on, giving
                        // (1,1) with merging and (1,0) without.
                        var mergeBibItems = citation.CitationStyle.InTextCitationRuleSet.MergeAllReferencesFromMultipleCitationsInCompositeBibliographyCitations
                                         || citation.CitationStyle.InTextCitationRuleSet.MergeNonRecurringReferencesFromMultipleCitationsInCompositeBibliographyCitations;

                        var index = mergeBibItems ? new IndexInBibliography(1, 1) : new IndexInBibliography(1, 0);
                        CachedTextUnits = IndexInBibliographyFormatter.Format(index, this);
                        break;
                    }
                default:
                    {
                        // Real citations ask the manager's bibliography citations for the index of
                        // the resolved reference; null means it is not found there, which goes to
                        // HandleMissingRequiredField only when Required.
                        var index = citation.CitationManager.BibliographyCitations.IndexInBibliographyOf(reference);

                        if (index == null)
                        {
                            if (this.Required) HandleMissingRequiredField(citation);
                            else CachedTextUnits = null;
                        }
                        else
                        {
                            CachedTextUnits = IndexInBibliographyFormatter.Format(index, this);
                        }
                        break;
                    }
            }

            // Returns whatever value CachedTextUnits now holds.
            return CachedTextUnits;
        }

        /// <summary>
        /// Formats only the main part of the index; unlike GetTextUnits it ignores SuppressOutput,
        /// the template and the citation type. Returns null when the citation or its reference is
        /// missing and an empty collection when the bibliography has no index for the reference.
        /// </summary>
        public TextUnitCollection GetMainIndexTextUnits(Citation citation, Template template)
        {
            if (citation == null || citation.Reference == null)
            {
                return null;
            }
            var reference = citation.Reference;

            if (this.ComponentPart is ComponentPart cp)
            {
                if (cp.Scope == ComponentPartScope.ParentReference)
                {
                    reference = citation.Reference.ParentReference;
                }
            }

            if (reference == null)
            {
                CachedTextUnits = null;
                return null;
            }

            var textUnits = new TextUnitCollection();

            var index = citation.CitationManager.BibliographyCitations.IndexInBibliographyOf(reference);

            if (index == null)
            {
                return textUnits;
            }

            // The current flags are saved, set so only the main part is produced, and restored
            // after formatting; the setters only assign the field, so this toggling raises no
            // event and does not mark the style dirty.
            var suppressMainIndexOutput = this.SuppressMainIndexOutput;
            var suppressSubIndexOutput = this.SuppressSubIndexOutput;
            this.SuppressMainIndexOutput = false;
            this.SuppressSubIndexOutput = true;

            // Format receives this instance while the adjusted flags are in place.
            textUnits = IndexInBibliographyFormatter.Format(index, this);

            this.SuppressMainIndexOutput = suppressMainIndexOutput;
            this.SuppressSubIndexOutput = suppressSubIndexOutput;

            return textUnits;
        }

        /// <summary>
        /// Mirror of GetMainIndexTextUnits that produces only the sub part, with the same null and
        /// empty results.
        /// </summary>
        public TextUnitCollection GetSubIndexTextUnits(Citation citation, Template template)
        {
            if (citation == null || citation.Reference == null)
            {
                return null;
            }
            var reference = citation.Reference;

            if (this.ComponentPart is ComponentPart cp)
            {
                if (cp.Scope == ComponentPartScope.ParentReference)
                {
                    reference = citation.Reference.ParentReference;
                }
            }

            if (reference == null)
            {
                CachedTextUnits = null;
                return null;
            }

            var textUnits = new TextUnitCollection();

            var index = citation.CitationManager.BibliographyCitations.IndexInBibliographyOf(reference);

            if (index == null)
            {
                return textUnits;
            }

            var suppressMainIndexOutput = this.SuppressMainIndexOutput;
            var suppressSubIndexOutput = this.SuppressSubIndexOutput;
            // The main part is suppressed and the sub part shown for the single Format call, after
            // which both flags get their earlier values back.
            this.SuppressMainIndexOutput = true;
            this.SuppressSubIndexOutput = false;

            textUnits = IndexInBibliographyFormatter.Format(index, this);

            this.SuppressMainIndexOutput = suppressMainIndexOutput;
            this.SuppressSubIndexOutput = suppressSubIndexOutput;

            return textUnits;
        }

        #endregion
        #region Internal Methods

        internal override void Save(XmlWriterSafe w)
        {
            // Written as an Element node whose type attribute holds the runtime class name,
            // followed by the base data and then the parts in a fixed order.
            w.WriteStartElement("Element");
            w.WriteAttributeString("type", GetType().Name);
            base.Save(w);
            this.MainIndexTextBeforeNumber.Save(w, "MainIndexTextBeforeNumber");
            w.WriteElementString("MainIndexNumberNumeralSystem", this.MainIndexNumberNumeralSystem.ToString());
            // Font styles are written under the separate main and sub names, never under the
            // combined FontStyle name the reader also accepts.
            CitationStyle.SaveFontStyle(w, this.MainIndexNumberFontStyle, "MainIndexNumberFontStyle");
            this.MainIndexTextAfterNumber.Save(w, "MainIndexTextAfterNumber");

            this.SubIndexTextBeforeNumber.Save(w, "SubIndexTextBeforeNumber");
            w.WriteElementString("SubIndexNumberNumeralSystem", this.SubIndexNumberNumeralSystem.ToString());
            CitationStyle.SaveFontStyle(w, this.SubIndexNumberFontStyle, "SubIndexNumberFontStyle");
            this.SubIndexTextAfterNumber.Save(w, "SubIndexTextAfterNumber");

            this.TextBetweenIndexParts.Save(w, "TextBetweenIndexParts");
            w.WriteEndElement();
        }

        internal override void SetComponentPart(ComponentPart componentPart)
        {
            // Each literal text is moved to the new component part before the base element itself.
            _mainIndexTextBeforeNumber.SetComponentPart(componentPart);
            _mainIndexTextAfterNumber.SetComponentPart(componentPart);
            _subIndexTextBeforeNumber.SetComponentPart(componentPart);
            _subIndexTextAfterNumber.SetComponentPart(componentPart);
            _textBetweenIndexParts.SetComponentPart(componentPart);
            base.SetComponentPart(componentPart);
        }

        #endregion
    }
}
