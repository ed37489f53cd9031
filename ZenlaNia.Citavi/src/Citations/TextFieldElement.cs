/*
 * A citation field element that outputs one reference property as text, with a font style that is
 * loaded from and saved to XML and copied on clone. GetTextUnits walks through guards for
 * suppression, missing input, placeholder citations and parent scope, then picks the property
 * value and turns it into text units. The result is stored in CachedTextUnits on every path that
 * returns.
 */
using System;
using System.Linq;
using System.Xml;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Drawing;
using ZenlaNia.WordProcessing;

namespace ZenlaNia.Citavi.Citations
{
	/// <summary>
	/// Describes basic reference information using a simple single value string.
	/// </summary>
	[Serializable]
	public class TextFieldElement : FieldElement, IHasFontStyle
	{
		#region Fields

		/// <summary>
		/// A new element replaces this default in its constructor; an XML-loaded element keeps it
		/// when no FontStyle node is present.
		/// </summary>
		private ZenlaNia.Drawing.FontStyle _fontStyle = FontStyle.Regular | FontStyle.Baseline;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Default <see cref="TextFieldElement"/> constructor. Use this construct for new <see cref="TextFieldElement"/>.
        /// </summary>
        public TextFieldElement(ComponentPart componentPart, ReferencePropertyId propertyId) : base(componentPart, propertyId)
		{
			_fontStyle = CitationStyle.DefaultFontStyle;
		}

		/// <summary>
		/// <see cref="XmlReader"/> constructor. Use this constructor when loading the <see cref="TextFieldElement"/> from an <see cref="XmlReader"/>.
		/// </summary>
		internal TextFieldElement(ComponentPart componentPart, XmlReader r, Version savedSchemaVersion) : base(componentPart, r, savedSchemaVersion)
		{
			// Reads child elements until none are left; only FontStyle is taken, and every other
			// name is passed over.
			while (r.ReadToElement())
			{
				switch (r.Name)
				{
					case "FontStyle":
						_fontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
						break;
				}
			}
		}

        /// <summary>
		/// Copy constructor.
		/// </summary>
		internal TextFieldElement(ComponentPart parent, TextFieldElement model) : base(parent, model)
		{
			_fontStyle = model._fontStyle;
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// Gets or sets the font style which should be applied to the element.
		/// </summary>
		public ZenlaNia.Drawing.FontStyle FontStyle
		{
			get
			{
                return _fontStyle;
			}
			set
			{
                // Unchanged values return early, so the style is not marked dirty; a null
                // CitationStyle is tolerated.
                if (value == _fontStyle)
                    return;

                _fontStyle = value;

                CitationStyle?.SetDirty( true, ComponentPart );
			}
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Returns inherited <see cref="FieldElement"/>.
        /// </summary>
        public override FieldElement Clone(ComponentPart parent)
        {
            return new TextFieldElement(parent, this);
        }

        /// <summary>
        /// Generates <see cref="FieldTextUnit"/> including the <see cref="ITextUnit.Text"/> for the current <see cref="TextFieldElement"/>.
        /// </summary>
        public override TextUnitCollection GetTextUnits(Citation citation, Template template)
		{
            if (SuppressOutput)
            {
                CachedTextUnits = null;
                return null;
            }

            if ((template == null) || (citation == null) || (citation.Reference == null))
            {
                CachedTextUnits = null;
                return null;
            }

            // Person-only or year-only placeholder citations produce nothing from this element
            // when the template has the matching structural element but lacks the matching format
            // condition.
            if (citation is PlaceholderCitation placeholderCitation)
            {
                if ((placeholderCitation.PersonOnly && (template.StructuralPersonFieldElement != null) && !template.ContainsCondition(BuiltInTemplateCondition.PlaceholderCitationFormatPersonOnly)) ||
                    (placeholderCitation.YearOnly && (template.StructuralDateTimeFieldElement != null) && !template.ContainsCondition(BuiltInTemplateCondition.PlaceholderCitationFormatYearOnly)))
                {
                    CachedTextUnits = null;
                    return null;
                }
            }

            var reference = citation.Reference;

            // For parent-scoped component parts the value comes from the parent reference, and a
            // missing parent yields no output.
            if (ComponentPart.Scope == ComponentPartScope.ParentReference)
				reference = citation.Reference.ParentReference;

			if (reference == null)
			{
				CachedTextUnits = null;
				return null;
            }

            // Title, subtitle and title supplement use their tagged variants so that inline
            // formatting survives. Additions, notes and affiliation turn CR into LF and then
            // collapse doubled LFs, e.g. "a\r\nb" becomes "a\n\nb" and then "a\nb". Other values
            // become text, and collections are joined, e.g. two items become "x; y".
            var s = PropertyId switch
            {
                ReferencePropertyId.Subtitle => reference.SubtitleTagged,
                ReferencePropertyId.Title => reference.TitleTagged,
                ReferencePropertyId.TitleSupplement => reference.TitleSupplementTagged,

                // preserving newlines does not always work...
                ReferencePropertyId.Additions or ReferencePropertyId.Notes or ReferencePropertyId.Affiliation
                => (reference.GetValue(this.PropertyId) is string value && !string.IsNullOrEmpty(value))
                    ? value.Replace('\r', '\n').Replace("\n\n", "\n")
                    : string.Empty,

                _ => reference.GetValue(PropertyId) switch
                {
                    null => string.Empty,
                    var value => (value is not System.Collections.ICollection values) ? value.ToString() : string.Join("; ", values.Cast<object>())
                },
            };

            if (string.IsNullOrEmpty(s))
			{
				// HandleMissingRequiredField decides what CachedTextUnits holds, and that value is
				// returned as is.
				if (Required)
					HandleMissingRequiredField(citation);
				else
					CachedTextUnits = null;

				return CachedTextUnits;
			}

            if (TaggedTextUtility.HasTags(s))
            {
                // Tagged text is split into units whose base style is this element's FontStyle.
                CachedTextUnits = TextUnitCollectionUtility.TaggedTextToTextUnits(this, s, FontStyle);
            }
            else
			{
				CachedTextUnits = new TextUnitCollection
                {
                    new FieldTextUnit(this, s)
                    {
                        FontStyle = this.FontStyle,
                    }
                };
			}

			return CachedTextUnits;
		}

		/// <summary>
		/// Saves the <see cref="TextFieldElement"/> using the specified <see cref="XmlWriterSafe"/>.
		/// </summary>
		internal override void Save(XmlWriterSafe w)
		{
			// The type attribute carries the runtime type name, and FontStyle is written after the
			// base content, matching the node the XmlReader constructor looks for.
			w.WriteStartElement("Element");
			w.WriteAttributeString("type", this.GetType().Name);
			base.Save(w);
			CitationStyle.SaveFontStyle( w, this.FontStyle, "FontStyle" );
			w.WriteEndElement();
		}

		#endregion Methods
	}
}
