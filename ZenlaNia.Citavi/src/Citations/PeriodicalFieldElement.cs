/*
 * Renders the periodical of a citation's reference as a single formatted text unit, using the
 * parent reference when the ComponentPart's scope is ParentReference. PeriodicalNameUsage picks
 * which name or abbreviation to print, and Fallback picks the automatic variant of an
 * abbreviation. The result is stored in CachedTextUnits and returned; missing data yields null, or
 * the required-field placeholder for a missing periodical when Required is set. Settings changes
 * mark the CitationStyle dirty, and XML save and load handle Fallback, FontStyle and
 * PeriodicalNameUsage after the base fields.
 */
using System;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Drawing;
using System.Xml;

namespace ZenlaNia.Citavi.Citations
{
	[Serializable]
	public class PeriodicalFieldElement : FieldElement, IHasFontStyle
	{
		#region Properties
		FontStyle _fontStyle;

		PeriodicalNameUsage _periodicalNameUsage;
		/// <summary>
		/// Starts true, so the automatic abbreviation variants are used unless turned off.
		/// </summary>
		bool _fallback = true;

		public bool Fallback
		{
			get { return _fallback; }
			set
			{
				if (value == _fallback)
					return;

				_fallback = value;

				//Mark CitationStyle as dirty
				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		public FontStyle FontStyle
		{
			get { return _fontStyle; }
			set
			{
				if (value == FontStyle)
					return;

				_fontStyle = value;

				//Mark CitationStyle as dirty
				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		public PeriodicalNameUsage PeriodicalNameUsage
		{
			get { return _periodicalNameUsage; }
			set
			{
				if (value == _periodicalNameUsage)
					return;

				_periodicalNameUsage = value;

				//Mark CitationStyle as dirty
				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}
		#endregion

		#region Methods
		public override FieldElement Clone(ComponentPart parent)
		{
			if (parent == null)
				throw new System.ArgumentNullException("");

			return new PeriodicalFieldElement(parent, this);
		}

		/// <summary>
		/// Each early exit clears the cache before returning null, so no text from an earlier
		/// citation remains cached.
		/// </summary>
		public override TextUnitCollection GetTextUnits(Citation citation, Template template)
		{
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

			PlaceholderCitation placeholder = citation as PlaceholderCitation;
			if (placeholder != null)
			{
				// A person-only or year-only placeholder citation prints no periodical when the
				// template has the matching structural person or date element and lacks the
				// matching placeholder format condition.
				if ((placeholder.PersonOnly && template.StructuralPersonFieldElement != null && !CitationsUtility.ContainsCondition(template, BuiltInTemplateCondition.PlaceholderCitationFormatPersonOnly))
					|| ((placeholder.YearOnly && template.StructuralDateTimeFieldElement != null && !CitationsUtility.ContainsCondition(template, BuiltInTemplateCondition.PlaceholderCitationFormatYearOnly))))
				{
					//PlaceholderCitation which is only built from the structural elements
					CachedTextUnits = null;
					return null;
				}
			}

			Reference eReference = citation.Reference;
			if (ComponentPart != null && ComponentPart.Scope == ComponentPartScope.ParentReference)
				eReference = citation.Reference.ParentReference;
			if (eReference == null)
			{
				CachedTextUnits = null;
				return null;
			}

			Periodical periodical = eReference.Periodical;
			// Without a periodical, a required element gets the placeholder from
			// HandleMissingRequiredField; otherwise the cache is cleared.
			if (periodical == null)
			{
				if (Required)
					HandleMissingRequiredField(citation);
                else
                    CachedTextUnits = null;
            }
			else
			{
				string publicationTitle = "";

				// With Fallback the Auto property is read, without it the plain abbreviation; Name
				// and any other usage value print the full name.
				switch (PeriodicalNameUsage)
				{
					case PeriodicalNameUsage.UserAbbreviation2:
						if (Fallback)
							publicationTitle = periodical.UserAbbreviation2Auto;
						else
							publicationTitle = periodical.UserAbbreviation2;
						break;
					case PeriodicalNameUsage.UserAbbreviation1:
						if (Fallback)
							publicationTitle = periodical.UserAbbreviation1Auto;
						else
							publicationTitle = periodical.UserAbbreviation1;
						break;
					case PeriodicalNameUsage.StandardAbbreviation:
						if (Fallback)
							publicationTitle = periodical.StandardAbbreviationAuto;
						else
							publicationTitle = periodical.StandardAbbreviation;
						break;
					case PeriodicalNameUsage.Name:
					default:
						publicationTitle = periodical.Name;
						break;
				}

				// An empty chosen name yields null even when Required is set; the placeholder is
				// used only for a missing periodical.
				if (string.IsNullOrEmpty(publicationTitle))
				{
                    CachedTextUnits = null;
                }
				else
                {
                    FieldTextUnit textUnit = new FieldTextUnit(this, publicationTitle);
                    textUnit.FontStyle = FontStyle;

                    CachedTextUnits = new TextUnitCollection { textUnit };
                }
            }

			return CachedTextUnits;
		}

		public PeriodicalFieldElement(ComponentPart componentPart) : base(componentPart, ReferencePropertyId.Periodical) { }

		internal PeriodicalFieldElement(ComponentPart componentPart, XmlReader r, Version savedSchemaVersion) : base(componentPart, r, savedSchemaVersion)
		{
			// Continues on the reader after the base constructor stopped at Required;
			// JournalNameUsage is read as an alternative name for PeriodicalNameUsage.
			while (r.ReadToElement())
			{
				if (r.NodeType == XmlNodeType.Element)
				{
					switch (r.Name)
					{
						case "Fallback":
							_fallback = r.ReadElementContentAsBoolean();
							break;
						case "FontStyle":
							_fontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
							break;
						case "JournalNameUsage":
						case "PeriodicalNameUsage":
							_periodicalNameUsage = r.ReadEnum<PeriodicalNameUsage>();
							break;
					}
				}
			}
		}

		internal PeriodicalFieldElement(ComponentPart componentPart, PeriodicalFieldElement model) : base(componentPart, model)
		{
			_fontStyle = model._fontStyle;
			_fallback = model._fallback;
			_periodicalNameUsage = model._periodicalNameUsage;
		}

		/// <summary>
		/// Wraps the base fields and this element's settings in an Element node whose type
		/// attribute names the class, in the order the XML constructor reads them.
		/// </summary>
		internal override void Save(XmlWriterSafe w)
		{
			w.WriteStartElement("Element");
			w.WriteAttributeString("type", GetType().Name);
			base.Save(w);
			w.WriteElementString("Fallback", Fallback.ToString().ToLowerInvariant());
			CitationStyle.SaveFontStyle(w, FontStyle, "FontStyle");

			w.WriteElementString("PeriodicalNameUsage", _periodicalNameUsage.ToString());

			w.WriteEndElement();
		}
		#endregion
	}
}
