/*
 * Renders the reference's IdentifyingLetter property as a single text unit in the element's font
 * style. It follows the same precondition chain as ElectronicAddressFieldElement: suppressed
 * output, missing template or reference, placeholder citations, and parent-reference scope. It has
 * no template-condition exceptions and no URI rewriting. The font style is loaded from XML, copied
 * by the clone constructor, written by Save, and marks the style dirty when changed.
 */
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Drawing;
using ZenlaNia.WordProcessing;
using System;
using System.Collections;
using System.Linq;
using System.Xml;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Citations
{
    [Serializable]
    public class IdentifyingLetterFieldElement : FieldElement, IHasFontStyle
    {
        #region Variables

        FontStyle _fontStyle = CitationStyle.DefaultFontStyle;

        #endregion

        #region Constructors

        /// <summary>
        /// The public constructor fixes PropertyId to IdentifyingLetter.
        /// </summary>
        public IdentifyingLetterFieldElement(ComponentPart componentPart) : base(componentPart, ReferencePropertyId.IdentifyingLetter) { }

        internal IdentifyingLetterFieldElement(ComponentPart componentPart, XmlReader r, Version savedSchemaVersion) : base(componentPart, r, savedSchemaVersion)
        {
            while (XmlReaderUtility.ReadToElement(r))
            {
                switch (r.Name)
                {
                    // An XYZ element is matched and ignored; nothing from it is stored on this
                    // instance.
                    case "XYZ":
                        // At the moment data no longer relevant.
                        break;

                    case "FontStyle":
                        _fontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
                        break;
                }
            }
        }


        /// <summary>
        /// Besides the base data, only the font style is copied.
        /// </summary>
        internal IdentifyingLetterFieldElement(ComponentPart parent, IdentifyingLetterFieldElement model) : base(parent, model)
        {
            _fontStyle = model._fontStyle;
        }

        #endregion

        public FontStyle FontStyle
        {
            get { return _fontStyle; }
            set
            {
                // An unchanged value returns early so the style is not marked dirty.
                if (value == _fontStyle)
                    return;
                _fontStyle = value;
                if (CitationStyle != null)
                    CitationStyle.SetDirty(true, ComponentPart);
            }
        }

        public override FieldElement Clone(ComponentPart parent) => new IdentifyingLetterFieldElement(parent, this);

        public override TextUnitCollection GetTextUnits(Citation citation, Template template)
        {
            #region Preconditions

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

            if (citation is PlaceholderCitation placeholderCitation)
            {
                // Unlike ElectronicAddressFieldElement, a placeholder showing only the person or
                // only the year always suppresses this element when the template has the matching
                // structural element.
                if ((placeholderCitation.PersonOnly && template.StructuralPersonFieldElement != null) || (placeholderCitation.YearOnly && template.StructuralDateTimeFieldElement != null))
                {
                    CachedTextUnits = null;
                    return null;
                }
            }

            var reference = citation.Reference;
            if (ComponentPart != null)
                if (ComponentPart.Scope == ComponentPartScope.ParentReference)
                    reference = citation.Reference.ParentReference;

            // The value is null?
            if (reference == null)
            {
                CachedTextUnits = null;
                return null;
            }
            #endregion

            string value;
            bool hasTaggedText = false;
            // With the public constructor, PropertyId is IdentifyingLetter, so the GetValue branch
            // below is the one taken.
            if (PropertyId == ReferencePropertyId.OnlineAddress)
            {
                value = reference.OnlineAddress;
                hasTaggedText = TaggedTextUtility.HasTags(value);
            }
            else
            {
                var referenceValue = reference.GetValue(PropertyId);

                // Skip if empty
                if (referenceValue == null)
                {
                    // For required fields, the result is whatever HandleMissingRequiredField
                    // leaves in CachedTextUnits; otherwise it is null.
                    if (Required)
                        HandleMissingRequiredField(citation);
                    else
                        CachedTextUnits = null;

                    return CachedTextUnits;
                }

                if (referenceValue is ICollection referenceValueCollection)
                {
                    // Collection values are joined with a semicolon and a space.
                    value = string.Join("; ", referenceValueCollection.Cast<object>());
                }
                else
                {
                    value = referenceValue.ToString();
                }
            }

            // Skip if value is still empty
            if (string.IsNullOrEmpty(value))
            {
                if (Required)
                    HandleMissingRequiredField(citation);
                else
                    CachedTextUnits = null;

                return CachedTextUnits;
            }

            if (hasTaggedText)
            {
                // If the field have tagged texts
                CachedTextUnits = TextUnitCollectionUtility.TaggedTextToTextUnits(this, value, FontStyle);
            }
            else
            {
                // Untagged values become one unit carrying the element's font style.
                var fieldTextUnit = new FieldTextUnit(this, value);
                fieldTextUnit.FontStyle = FontStyle;
                CachedTextUnits = new TextUnitCollection { fieldTextUnit };
            }

            return CachedTextUnits;
        }

        internal override void Save(XmlWriterSafe w)
        {
            // Writes the base data and then the font style inside an Element whose type attribute
            // names this class.
            w.WriteStartElement("Element");
            w.WriteAttributeString("type", GetType().Name);
            base.Save(w);
            CitationStyle.SaveFontStyle(w, FontStyle, "FontStyle");
            w.WriteEndElement();
        }
    }
}
