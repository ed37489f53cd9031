/*
 * Turns a date value of a reference into text units for a citation style, and loads, copies and
 * saves the settings that control this. The public constructor sets defaults, the XML constructor
 * reads the saved child elements, and the copy constructor backs Clone. GetTextUnits first rules
 * out suppressed, incomplete and placeholder-restricted cases, then picks the reference or its
 * parent and passes the non-empty value string to DateTimeFieldFormatter; every path stores its
 * result in CachedTextUnits before returning it. Setters other than Culture mark the owning
 * CitationStyle dirty for this ComponentPart, but only when the value really changes.
 */
using IText = ZenlaNia.Citavi.Citations.ITextUnit;
using SCUtils = ZenlaNia.Citavi.Citations.CitationsUtility;
using System;
using System.Xml;
using ZenlaNia.Drawing;

namespace ZenlaNia.Citavi.Citations
{
	/// <summary>
	/// Represents a <see cref="ZenlaNia.Citavi.Citations.FieldElement">Element</see> that formats the formats a DateTime value.
	/// </summary>
	[Serializable]
    public class DateTimeFieldElement : FieldElement, IHasFontStyle
    {
        #region Fields

        /// <summary>
        /// Copied by the copy constructor, but neither read by the XML constructor nor written by
        /// Save, so after loading from XML it stays null.
        /// </summary>
        private System.Globalization.CultureInfo _culture;
        /// <summary>
        /// Set to "D" by the public constructor; the XML constructor assigns it only when a Format
        /// element is present.
        /// </summary>
        private string _format;
        private FontStyle _fontStyle;
        /// <summary>
        /// Readonly, so it can only be assigned in a constructor; each constructor assigns it,
        /// which is why the XML constructor still assigns it after its read loop.
        /// </summary>
        private readonly LiteralElement _inPrintReplacement;
        /// <summary>
        /// The public constructor sets this to true, but after an XML load without a
        /// ReplaceInPrintPlaceholder element it keeps the default false.
        /// </summary>
        private bool _replaceInPrintPlaceholder;
        private bool _useFormat;

        #endregion

        #region Constructors

        ///// <summary>
        ///// Initializes a new instance of a <see cref="ZenlaNia.Citavi.Citations.DateTimeFieldElement">Element</see>.
        ///// </summary>
        ///// <param name="propertyId">
        ///// The <see cref="ZenlaNia.Citavi.Metadata.PropertyId">PropertyId</see>
        ///// which determines which property of a <see cref="ZenlaNia.Citavi.Reference">Reference</see> is to be formatted.
        ///// </param>
        public DateTimeFieldElement(ComponentPart componentPart, Metadata.ReferencePropertyId propertyId) : base(componentPart, propertyId)
        {
            _format                 = "D";
            _fontStyle              = FontStyle.None;

            // FieldElement and Attribute link the literal back to this element; LiteralTextUnit
            // copies them into its origin fields, so text built from the literal can be traced to
            // this element's in-print setting.
            _inPrintReplacement         = new LiteralElement(componentPart, Resources.Strings.InPrint)
            {
                FieldElement = this,
                Attribute    = "InPrintReplacement"
            };
            _replaceInPrintPlaceholder  = true;
            _useFormat                  = false;
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Reads this element's own settings after the base constructor has read the shared part.
        /// </summary>
        internal DateTimeFieldElement(ComponentPart componentPart, XmlReader r, Version savedSchemaVersion) : base(componentPart, r, savedSchemaVersion)
        {
            // Each known child element is handled by its own case; names the switch does not list
            // are left unhandled and do not stop the loop.
            while (r.ReadToElement())
                if (r.NodeType == XmlNodeType.Element)
                    switch (r.Name)
                    {
                        case "FontStyle":
                            _fontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
                            continue;
                        case "Format":
                            _format = r.ReadElementContentAsString();
                            continue;
                        case "InPrintReplacement":
                            // If the saved XML has no InPrintReplacement, a default literal is
                            // created after reading so Clone, Save and SetComponentPart can use it.
                            _inPrintReplacement = new LiteralElement(componentPart, r, savedSchemaVersion)
                            {
                                FieldElement = this,
                                Attribute    = "InPrintReplacement"
                            };
                            continue;
                        case "ReplaceInPrintPlaceholder":
                            _replaceInPrintPlaceholder = r.ReadElementContentAsBoolean();
                            continue;
                        case "UseFormat":
                            _useFormat = r.ReadElementContentAsBoolean();
                            continue;
                    }

            if (_inPrintReplacement == null)
                _inPrintReplacement = new LiteralElement(componentPart, Resources.Strings.InPrint)
                {
                    FieldElement = this,
                    Attribute    = "InPrintReplacement"
                };
        }

        /// <summary>
        /// Field-by-field copy under a new ComponentPart; only the in-print literal is cloned, so
        /// the copy does not share it with the model.
        /// </summary>
        internal DateTimeFieldElement(ComponentPart componentPart, DateTimeFieldElement model) : base(componentPart, model)
        {
            _culture                    = model._culture;
            _format                     = model._format;
            _fontStyle                  = model._fontStyle;
            // The literal is cloned with the new part so it belongs to the copy's ComponentPart
            // and not to the model's.
            _inPrintReplacement         = model._inPrintReplacement.Clone(componentPart);
            _replaceInPrintPlaceholder  = model._replaceInPrintPlaceholder;
            _useFormat                  = model._useFormat;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Culture.
        /// </summary>
        public System.Globalization.CultureInfo Culture
        {
            get
            {
                return _culture;
            }
            set
            {
                // Unlike the other setters, a change of culture does not mark the style dirty.
                if (value == _culture)
                    return;
                _culture = value;
            }
        }

        /// <summary>
        /// Gets or sets the DateTime's format.
        /// </summary>
        public string Format
        {
            get
            {
                return _format;
            }
            set
            {
                // The value is cleaned before the check, so the comparison and the stored value
                // both use the cleaned form; input whose cleaned form equals the current format is
                // a no-op.
                value = StringUtility.Clean(value, IllegalCharacters.ControlCharacters | IllegalCharacters.LineBreaks);
                // Ordinal, case-sensitive comparison: changing "D" to "d" counts as a change and
                // marks the style dirty.
                if (value.Equals(Format, StringComparison.Ordinal))
                    return;

                _format = value;
                // An element not yet attached to a style has nothing to mark dirty.
                if (CitationStyle != null)
                    CitationStyle.SetDirty(true, ComponentPart);
            }
        }

        /// <summary>
        /// Gets or sets the FontStyle.
        /// </summary>
        public FontStyle FontStyle
        {
            get
            {
                return _fontStyle;
            }
            set
            {
                if (value == _fontStyle)
                    return;
                _fontStyle = value;
                if (CitationStyle != null)
                    CitationStyle.SetDirty(true, ComponentPart);
            }
        }

        /// <summary>
        /// Gets the InPrintReplacement.
        /// </summary>
        public LiteralElement InPrintReplacement
        {
            get
            {
                return _inPrintReplacement;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance uses predefined In Print or Forthcoming text as placeholder.
        /// </summary>
        public bool ReplaceInPrintPlaceholder
        {
            get
            {
                return _replaceInPrintPlaceholder;
            }
            set
            {
                if (value == ReplaceInPrintPlaceholder)
                    return;
                _replaceInPrintPlaceholder = value;
                if (CitationStyle != null)
                    CitationStyle.SetDirty(true, ComponentPart);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance uses the format property.
        /// </summary>
        public bool UseFormat
        {
            get
            {
                return _useFormat;
            }
            set
            {
                if (value == _useFormat)
                    return;
                _useFormat = value;
                if (CitationStyle != null)
                    CitationStyle.SetDirty(true, ComponentPart);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Clones this instance using the specified parent <see cref="ZenlaNia.Citavi.Citations.ComponentPart">ComponentPart</see>.
        /// </summary>
        /// <param name="parent"></param>
        /// <returns>A clone of this <see cref="ZenlaNia.Citavi.Citations.DateTimeFieldElement">Element</see>.</returns>
        public override FieldElement Clone(ComponentPart parent)
        {
            if (parent == null)
                throw new ArgumentNullException("");
            return new DateTimeFieldElement(parent, this);
        }

        /// <summary>
        /// Converts this instance to a collection of text units.
        /// </summary>
        /// <param name="citation">The citation.</param>
        /// <param name="template">The template.</param>
        /// <returns>A collection of text units.</returns>
        public override TextUnitCollection GetTextUnits(Citation citation, Template template)
        {
            // Each early return clears CachedTextUnits, so no value from an earlier call is left
            // behind.
            if (SuppressOutput)
            {
                CachedTextUnits = null;
                return null;
            }

            if (template == null || citation == null || citation.Reference == null)
            {
                CachedTextUnits = null;
                return null;
            }

            // For personal and year only citations we don't show this field.
            if (citation is PlaceholderCitation placeholderCitation)
            {
                // A person-only placeholder hides the date when the template has a structural
                // person field and lacks the PersonOnly condition.
                if (placeholderCitation.PersonOnly
                    && template.StructuralPersonFieldElement != null
                    && !SCUtils.ContainsCondition(template, BuiltInTemplateCondition.PlaceholderCitationFormatPersonOnly))
                {
                    CachedTextUnits = null;
                    return null;
                }

                // A year-only placeholder without the YearOnly condition keeps only date-like
                // fields; any other property id returns null.
                if (placeholderCitation.YearOnly
                    && !SCUtils.ContainsCondition(template, BuiltInTemplateCondition.PlaceholderCitationFormatYearOnly))
                {
                    switch (PropertyId)
                    {
                        case Metadata.ReferencePropertyId.Date:
                            break;
                        // OriginalPublication is kept only when this element sits in the
                        // template's structural date/time part; otherwise the case does not match
                        // and it falls through to default, which returns null.
                        case Metadata.ReferencePropertyId.OriginalPublication when template.StructuralDateTimeComponentPart != null &&
                                                                                    ComponentPart == template.StructuralDateTimeComponentPart:
                            break;
                        case Metadata.ReferencePropertyId.PublishingYear:
                        case Metadata.ReferencePropertyId.EditionOrVersionYear:
                            break;
                        default:
                            CachedTextUnits = null;
                            return null;
                    }
                }
            }

            var reference = citation.Reference;
            // Elements scoped to the parent reference read the date of the parent, for example the
            // book that contains a chapter.
            if (ComponentPart != null && ComponentPart.Scope == ComponentPartScope.ParentReference)
                reference = citation.Reference.ParentReference;

            // A missing parent reference gives no output rather than falling back to the
            // citation's own reference.
            if (reference == null)
            {
                CachedTextUnits = null;
                return null;
            }

            var valueObject = reference.GetValue(PropertyId);

            // Null value
            if (valueObject == null)
            {
                // Here CachedTextUnits is not assigned, so the method returns whatever
                // HandleMissingRequiredField leaves in it.
                if (Required)
                    HandleMissingRequiredField(citation);
                else
                    CachedTextUnits = null;
            }
            else
            {
                var value = valueObject.ToString();
                // An empty string is treated the same as a null value.
                if (string.IsNullOrEmpty(value))
                {
                    if (Required)
                        HandleMissingRequiredField(citation);
                    else
                        CachedTextUnits = null;
                }
                else
                    CachedTextUnits = DateTimeFieldFormatter.Format(citation, this, value);
            }
            return CachedTextUnits;
        }

        /// <summary>
        /// Writes an Element node whose type attribute names the runtime class, then the base
        /// content, then this class's settings as child elements that the XML constructor reads
        /// back by name.
        /// </summary>
        internal override void Save(XmlWriterSafe w)
        {
            w.WriteStartElement("Element");
            w.WriteAttributeString("type", GetType().Name);

            base.Save(w);

            CitationStyle.SaveFontStyle(w, FontStyle, "FontStyle");

            w.WriteElementString("Format", Format);
            InPrintReplacement.Save(w,          "InPrintReplacement");
            // bool.ToString gives "True" or "False"; it is lowercased because
            // ReadElementContentAsBoolean accepts only the XML Schema forms such as "true" and
            // "false", so "True" would fail on reload.
            w.WriteElementString("ReplaceInPrintPlaceholder", ReplaceInPrintPlaceholder.ToString().ToLowerInvariant());
            w.WriteElementString("UseFormat", UseFormat.ToString().ToLowerInvariant());

            w.WriteEndElement();  // </Element type="DateTimeFieldElement">
        }

        /// <summary>
        /// The in-print literal is moved to the new part along with this element, so both keep the
        /// same ComponentPart.
        /// </summary>
        internal override void SetComponentPart(ComponentPart componentPart)
        {
            _inPrintReplacement.SetComponentPart(componentPart);
            base.SetComponentPart(componentPart);
        }

        #endregion
    }
}
