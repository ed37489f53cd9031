using System;
using System.Xml;
using ZenlaNia.Drawing;
using ZenlaNia.WordProcessing;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Citations
{
	/// <summary>
	/// <see cref="FieldElement"/> representing a series title.
	/// </summary>
	[Serializable]
	public class SeriesTitleFieldElement : FieldElement, IHasFontStyle
	{
		#region Fields

		private bool _fallback;
		private ZenlaNia.Drawing.FontStyle _fontStyle = CitationStyle.DefaultFontStyle;
		private SeriesTitleNameUsage _seriesTitleNameUsage;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Default <see cref="SeriesTitleFieldElement"/> constructor. Use this construct for new <see cref="SeriesTitleFieldElement"/>.
		/// </summary>
		public SeriesTitleFieldElement(ComponentPart componentPart) : base(componentPart, ReferencePropertyId.SeriesTitle)
		{
			_fallback = true;
			_fontStyle = FontStyle.Regular;
			_seriesTitleNameUsage = SeriesTitleNameUsage.Name;
		}

		/// <summary>
		/// <see cref="XmlReader"/> constructor. Use this constructor when loading the <see cref="SeriesTitleFieldElement"/> from an <see cref="XmlReader"/>.
		/// </summary>
		internal SeriesTitleFieldElement(ComponentPart componentPart, XmlReader r, Version savedSchemaVersion) : base(componentPart, r, savedSchemaVersion)
		{
			// Reads every remaining node to the end of the reader; unknown element names are
			// skipped, so a missing element keeps the field initializer value.
			while (r.ReadToElement())
			{
				if (r.NodeType == XmlNodeType.Element)
				{
					switch (r.Name)
					{
						case "Fallback":
							this._fallback = r.ReadElementContentAsBoolean();
							break;

						case "FontStyle":
							_fontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
							break;

						case "SeriesTitleNameUsage":
							// Unrecognized enum text is handled by ReadEnum, not here; a missing
							// element leaves the usage at its default enum value rather than Name
							// as set by the public constructor.
							_seriesTitleNameUsage = r.ReadEnum<SeriesTitleNameUsage>();
							break;
					}
				}
			}
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		private SeriesTitleFieldElement(ComponentPart componentPart, SeriesTitleFieldElement model) : base(componentPart, model)
		{
			_fallback = model._fallback;
			_fontStyle = model._fontStyle;
			_seriesTitleNameUsage = model._seriesTitleNameUsage;
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// Gets or sets a value indicating whether to use the automatic fallback value of the selected abbreviation.
		/// </summary>
		public bool Fallback
		{
			get
			{
                return _fallback;
			}
			set
			{
				// Skipping equal values keeps the style from being marked dirty when nothing
				// changed.
				if (value == this.Fallback) return;
				_fallback = value;
				CitationStyle.SetDirty( true );
			}
		}

		/// <summary>
		/// Gets or sets the font style which should be applied to the series title.
		/// </summary>
		public ZenlaNia.Drawing.FontStyle FontStyle
		{
			get
			{
                return _fontStyle;
			}
			set
			{
				if (value == FontStyle) return;

                _fontStyle = value;
                CitationStyle.SetDirty( true );
			}
		}

		/// <summary>
		/// Gets or sets which name or abbreviation of the series title should be output.
		/// </summary>
		public SeriesTitleNameUsage SeriesTitleNameUsage
		{
			get
			{
				return _seriesTitleNameUsage;
			}
			set
			{
				if (value == _seriesTitleNameUsage) return;

				_seriesTitleNameUsage = value;

				// Unlike the other setters, this tolerates a null CitationStyle and passes the
				// component part so only its owner is flagged dirty.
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
			// A clone must have a parent; the copy constructor passes it straight to the base.
			if (parent == null) throw new ArgumentException("");
			return new SeriesTitleFieldElement(parent, this);
		}

		/// <summary>
		/// Generates <see cref="FieldTextUnit"/> including the <see cref="ITextUnit.Text"/> for the current <see cref="SeriesTitleFieldElement"/>.
		/// </summary>
        /// <returns>An <see cref="TextUnitCollection"/> including the <see cref="ITextUnit.Text"/> for the current <see cref="FieldElement"/>.</returns>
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

            // A placeholder citation asking for only the person or only the year suppresses this
            // field when the template has a structural person or date field, unless the template
            // explicitly carries the matching format condition.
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

            // Parent-scoped component parts read the series title from the parent reference, which
            // may be null and is then treated as no output.
            if ((ComponentPart != null) && (ComponentPart.Scope == ComponentPartScope.ParentReference))
                reference = citation.Reference.ParentReference;

            if (reference == null)
            {
                CachedTextUnits = null;
                return null;
            }

            var seriesTitle = reference.SeriesTitle;

            if (seriesTitle == null)
            {
                // A missing required field lets the base handler set CachedTextUnits, which is why
                // the cache, not null, is returned.
                if (this.Required)
                    this.HandleMissingRequiredField(citation);
                else
                    CachedTextUnits = null;

                return CachedTextUnits;
            }

            string name;
            switch (SeriesTitleNameUsage)
            {
                case SeriesTitleNameUsage.UserAbbreviation2:
                    // The Auto variants supply the fallback value when the chosen abbreviation is
                    // empty; without Fallback an empty abbreviation produces no output.
                    if (Fallback)
                        name = seriesTitle.UserAbbreviation2Auto;
                    else
                        name = seriesTitle.UserAbbreviation2;
                    break;

                case SeriesTitleNameUsage.UserAbbreviation1:
                    if (Fallback)
                        name = seriesTitle.UserAbbreviation1Auto;
                    else
                        name = seriesTitle.UserAbbreviation1;
                    break;

                case SeriesTitleNameUsage.StandardAbbreviation:
                    if (Fallback)
                        name = seriesTitle.StandardAbbreviationAuto;
                    else
                        name = seriesTitle.StandardAbbreviation;
                    break;

                // Unknown usage values fall through to the full name.
                case SeriesTitleNameUsage.Name:
                default:
                    name = seriesTitle.Name;
                    break;
            }

            // An empty resolved name yields no output even if the field is Required; the
            // missing-field handler only covers an absent series title.
            if (string.IsNullOrEmpty(name))
                CachedTextUnits = null;
            else
                CachedTextUnits = new TextUnitCollection
                {
                    new FieldTextUnit(this, name) { FontStyle = FontStyle },
                };

            return CachedTextUnits;
        }

        /// <summary>
        /// Saves the <see cref="SeriesTitleFieldElement"/> using the specified <see cref="XmlWriterSafe"/>.
        /// </summary>
        internal override void Save(XmlWriterSafe w)
		{
			w.WriteStartElement("Element");
			w.WriteAttributeString("type", this.GetType().Name);
			base.Save(w);
			// Written lowercase so ReadElementContentAsBoolean, which accepts only xsd boolean
			// forms, can read it back.
			w.WriteElementString("Fallback", Fallback.ToString().ToLowerInvariant());
			CitationStyle.SaveFontStyle( w, FontStyle, "FontStyle" );
			w.WriteElementString("SeriesTitleNameUsage", _seriesTitleNameUsage.ToString());
			w.WriteEndElement();
		}

		#endregion Methods
	}
}
