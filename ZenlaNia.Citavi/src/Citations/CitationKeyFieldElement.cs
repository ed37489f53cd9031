/*
 * Renders a reference's citation key as a formatted field in a citation template. It can fall back
 * to the title, and it can take the publication citation's identifying-letter text instead of the
 * plain key. Two settings, font style and the title fallback, are read from and written to the
 * style XML, and changing either marks the owning style dirty. GetTextUnits stores every result in
 * CachedTextUnits, including null when nothing is to be printed.
 */
using System;
using System.Xml;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Drawing;
using ZenlaNia.WordProcessing;

namespace ZenlaNia.Citavi.Citations
{
    [Serializable]
    public class CitationKeyFieldElement : FieldElement, IHasFontStyle
    {
        /// <summary>
        /// When true, a reference without a citation key prints its title in its place.
        /// </summary>
        private bool _useTitleIfCitationKeyIsMissing;
        FontStyle _fontStyle = CitationStyle.DefaultFontStyle;

        public CitationKeyFieldElement(ComponentPart componentPart) : base(componentPart, ReferencePropertyId.CitationKey)
        {
        }
        /// <summary>
        /// Reads child elements until ReadToElement returns false and ignores any element it does
        /// not recognise.
        /// </summary>
        internal CitationKeyFieldElement(ComponentPart componentPart, XmlReader r, Version savedSchemaVersion) : base(componentPart, r, savedSchemaVersion)
        {
            while (XmlReaderUtility.ReadToElement(r))
            {
                switch (r.Name)
                {
                    case "FontStyle":
                        _fontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
                        break;

                    case "UseTitleIfCitationKeyIsMissing":
                        _useTitleIfCitationKeyIsMissing = r.ReadElementContentAsBoolean();
                        break;

                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Copy constructor used by Clone; both settings are copied from the model.
        /// </summary>
        internal CitationKeyFieldElement(ComponentPart parent, CitationKeyFieldElement model) : base(parent, model)
        {
            _fontStyle = model._fontStyle;
            _useTitleIfCitationKeyIsMissing = model._useTitleIfCitationKeyIsMissing;
        }
        public FontStyle FontStyle
        {
            get
            {
                return _fontStyle;
            }
            set
            {
                // Unchanged values return early so the style is not marked dirty needlessly.
                if (value == _fontStyle)
                    return;
                _fontStyle = value;
                if (this.CitationStyle != null)
                {
                    this.CitationStyle.SetDirty(true, this.ComponentPart);
                }
            }
        }
        public bool UseTitleIfCitationKeyIsMissing
        {
            get
            {
                return _useTitleIfCitationKeyIsMissing;
            }
            set
            {
                if (value == _useTitleIfCitationKeyIsMissing)
                    return;
                _useTitleIfCitationKeyIsMissing = value;
                if (this.CitationStyle != null)
                {
                    this.CitationStyle.SetDirty(true, this.ComponentPart);
                }
            }
        }

        public override FieldElement Clone(ComponentPart parent)
        {
            return new CitationKeyFieldElement(parent, this);
        }

        public override TextUnitCollection GetTextUnits(Citation citation, Template template)
        {
            // Every early exit clears CachedTextUnits so no stale output from an earlier call is
            // reused.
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

            if (citation is PlaceholderCitation plc)
            {
                // A person-only placeholder prints nothing on a template with a structural person
                // element unless the template has the person-only condition; a year-only
                // placeholder follows the same rule with the date element.
                if ((plc.PersonOnly && (template.StructuralPersonFieldElement != null && !CitationsUtility.ContainsCondition(template, BuiltInTemplateCondition.PlaceholderCitationFormatPersonOnly)))
                 || (plc.YearOnly && (template.StructuralDateTimeFieldElement != null && !CitationsUtility.ContainsCondition(template, BuiltInTemplateCondition.PlaceholderCitationFormatYearOnly))))
                {
                    CachedTextUnits = null;
                    return null;
                }
            }

            var reference = citation.Reference;

            // Parent-reference scope reads the key of the containing reference, such as the book
            // that holds a chapter.
            if (this.ComponentPart.Scope == ComponentPartScope.ParentReference)
                reference = citation.Reference.ParentReference;

            if (reference == null)
            {
                CachedTextUnits = null;
                return null;
            }

            var citationKey = reference.CitationKey;

            if (string.IsNullOrEmpty(citationKey) && UseTitleIfCitationKeyIsMissing)
                citationKey = reference.Title;

            // When the key is still empty, a required field delegates to
            // HandleMissingRequiredField and returns whatever that left in CachedTextUnits; an
            // optional field prints nothing.
            if (string.IsNullOrEmpty(citationKey))
            {
                if (Required)
                    HandleMissingRequiredField(citation);
                else
                    CachedTextUnits = null;

                return CachedTextUnits;
            }

            if (citation is PublicationCitation pc)
            {
                // The key is replaced by the key-with-letter text when the letter targets the
                // citation key and has not been appended yet, or when the style appends to both
                // places and that text exists.
                if ((!pc.IsIdentifyingLetterAppended && pc.IdentifyingLetterPropertyId == ReferencePropertyId.CitationKey) || (pc.CitationStyle.AppendIdentifyingLetterTo == AppendIdentifyingLetterTo.Both && !string.IsNullOrEmpty(pc.IdentifyingLetterCitationKeyText)))
                {
                    citationKey = pc.IdentifyingLetterCitationKeyText;

                    // Outside Both mode the citation is flagged so the letter is appended only
                    // once; in Both mode the flag stays as it is.
                    if (CitationStyle.AppendIdentifyingLetterTo != AppendIdentifyingLetterTo.Both)
                        pc.IsIdentifyingLetterAppended = true;
                }
            }

            // Keys containing markup tags become several formatted units; plain keys become a
            // single field unit in this element's font style.
            if (WordProcessing.TaggedTextUtility.HasTags(citationKey))
            {
                CachedTextUnits = TextUnitCollectionUtility.TaggedTextToTextUnits(this, citationKey, FontStyle);
            }
            else
            {
                var textUnit = new FieldTextUnit(this, citationKey);
                textUnit.FontStyle = FontStyle;

                CachedTextUnits = new TextUnitCollection { textUnit };
            }


            return CachedTextUnits;
        }

        internal override void Save(XmlWriterSafe w)
        {
            w.WriteStartElement("Element");
            w.WriteAttributeString("type", GetType().Name);
            base.Save(w);
            CitationStyle.SaveFontStyle(w, this.FontStyle, "FontStyle");
            // Lowercased so it reads back as "true" or "false", the form
            // ReadElementContentAsBoolean accepts.
            w.WriteElementString("UseTitleIfCitationKeyIsMissing", this.UseTitleIfCitationKeyIsMissing.ToString().ToLowerInvariant());
            w.WriteEndElement();
        }
    }
}
