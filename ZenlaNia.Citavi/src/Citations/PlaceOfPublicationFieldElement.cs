/*
 * Turns a reference's place-of-publication string into citation text. The string is split at
 * semicolons and trimmed, and each place becomes a field text unit joined by a separator literal.
 * The output can optionally stop after a set number of places and end with an abbreviation
 * literal. The constructors build defaults, read settings from XML, or copy a model element, and
 * Save writes the element names the XML constructor reads. Setters mark the owning citation style
 * dirty only when a value actually changes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Drawing;

namespace ZenlaNia.Citavi.Citations
{
	[Serializable]
	public class PlaceOfPublicationFieldElement : FieldElement, IHasFontStyle
	{
		#region Variables

		private bool _abbreviate;
		/// <summary>
		/// Threshold place count; abbreviating needs it to be positive and the place count to
		/// exceed it.
		/// </summary>
		private int _abbreviateIfMoreThanPlaces;
		private LiteralElement _abbreviation;
		private int _abbreviateUpToPlace;  //default = -1 -> as past if more than given places 
		/// <summary>
		/// The public constructor overrides this with Regular; the XML constructor keeps this
		/// default unless a FontStyle element is read.
		/// </summary>
		private FontStyle _fontStyle = CitationStyle.DefaultFontStyle;
		private LiteralElement _separator;

		#endregion

		#region Constructors

		public PlaceOfPublicationFieldElement(ComponentPart componentPart) : base(componentPart, ReferencePropertyId.PlaceOfPublication)
		{
			_abbreviate = false;
			_abbreviateIfMoreThanPlaces = -1;
			// The defaults are ", et al." for the abbreviation and ", " for the separator, each a
			// literal linked back to this element.
			_abbreviation = new LiteralElement(componentPart, ", et al.") { FieldElement = this, Attribute = "Abbreviation" };
			_abbreviateUpToPlace = -1;
			_fontStyle = FontStyle.Regular;
			_separator = new LiteralElement(componentPart, ", ") { FieldElement = this, Attribute = "Separator" };
		}

		internal PlaceOfPublicationFieldElement(ComponentPart componentPart, XmlReader r, Version savedSchemaVersion) : base(componentPart, r, savedSchemaVersion)
		{
			// Unknown element names are skipped. Settings that are not present keep C# defaults
			// (false, 0, or null for the literals), not the values the public constructor sets.
			while (r.ReadToElement())
			{
				switch (r.Name)
				{
					case "Abbreviate":
						_abbreviate = r.ReadElementContentAsBoolean();
						break;
					case "AbbreviateIfMoreThanPlaces":
						_abbreviateIfMoreThanPlaces = r.ReadElementContentAsInt();
						break;
					case "AbbreviateUpToPlace":
						_abbreviateUpToPlace = r.ReadElementContentAsInt();
						break;
					case "Abbreviation":
						_abbreviation = new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = "Abbreviation" };
						break;
					case "FontStyle":
						_fontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
						break;
					case "Separator":
						_separator = new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = "Separator" };
						break;
				}
			}
		}

		/// <summary>
		/// Scalar settings are copied as they are, and both literals are passed through Clone with
		/// the new component part.
		/// </summary>
		internal PlaceOfPublicationFieldElement(ComponentPart componentPart, PlaceOfPublicationFieldElement model) : base(componentPart, model)
		{
			_abbreviate = model._abbreviate;
			_abbreviateIfMoreThanPlaces = model._abbreviateIfMoreThanPlaces;
			_abbreviation = model._abbreviation.Clone(componentPart);
			_abbreviateUpToPlace = model._abbreviateUpToPlace;
			_fontStyle = model._fontStyle;
			_separator = model._separator.Clone(componentPart);
		}

		#endregion // Constructors

		#region Properties

		public bool Abbreviate
		{
			get { return _abbreviate; }
			set
			{
				if (value == _abbreviate)
					return;

				_abbreviate = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		public int AbbreviateIfMoreThanPlaces
		{
			get { return _abbreviateIfMoreThanPlaces; }
			set
			{
				if (value == _abbreviateIfMoreThanPlaces)
					return;

				_abbreviateIfMoreThanPlaces = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		public LiteralElement Abbreviation
		{
			get { return _abbreviation; }
		}

		public int AbbreviateUpToPlace
		{
			get { return _abbreviateUpToPlace; }
			set
			{
				if (value == _abbreviateUpToPlace)
					return;

				_abbreviateUpToPlace = value;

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

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		public LiteralElement Separator
		{
			get { return _separator; }
		}

		#endregion // Properties

		#region Methods

		public override FieldElement Clone(ComponentPart parent)
		{
			if (parent == null)
				throw new ArgumentNullException("");

			return new PlaceOfPublicationFieldElement(parent, this);
		}

		/// <summary>
		/// Returns a collection of <see cref="ITextUnit"/> instances for an instance of <see cref="Citation"/>, based on the specified <see cref="ComponentPart"/> instance.
		/// </summary>
		/// <returns>An instance of <see cref="IEnumerable{ITextUnit}"/> that contains all text units for the specified <see cref="Citation"/>.</returns>
		public override TextUnitCollection GetTextUnits(Citation citation, Template template)
		{
			// Suppressed output and missing inputs clear CachedTextUnits before returning null.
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

			// && binds tighter than ||, so each placeholder kind (person only, year only) is
			// checked separately against its own structural field and condition.
			var placeholderCitation = citation as PlaceholderCitation;

			//in case this PlaceOfPublicationFieldElement is within an template with conditions that suppresses placeholder citations with PersonOnly a DateTimeOnly we need to stop the processing and return here
			if (placeholderCitation != null)
				if (placeholderCitation.PersonOnly && template.StructuralPersonFieldElement != null && !CitationsUtility.ContainsCondition(template, BuiltInTemplateCondition.PlaceholderCitationFormatPersonOnly) ||
					placeholderCitation.YearOnly && template.StructuralDateTimeFieldElement != null && !CitationsUtility.ContainsCondition(template, BuiltInTemplateCondition.PlaceholderCitationFormatYearOnly))
				{
					CachedTextUnits = null;
					return null;
				}

			// A component part scoped to the parent reference reads the place from the parent
			// reference, which may be null.
			var reference = (ComponentPart != null && ComponentPart.Scope == ComponentPartScope.ParentReference) ? citation.Reference.ParentReference : citation.Reference;

			if (reference == null)
			{
				CachedTextUnits = null;
				return null;
			}

			// For an empty place, a required field goes to HandleMissingRequiredField and whatever
			// CachedTextUnits then holds is returned; otherwise the result is null.
			if (string.IsNullOrEmpty(reference.PlaceOfPublication))
			{
				if (Required)
					HandleMissingRequiredField(citation);
				else
					CachedTextUnits = null;

				return CachedTextUnits;
			}

			//get all different publisher and trim and remove empty entries
			var allPlaceOfPublications = from place in reference.PlaceOfPublication.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
										 select place.Trim();

			// For "Berlin; ;New York", RemoveEmptyEntries keeps " " as a piece, Trim turns it into
			// "", and this filter drops it, leaving Berlin and New York. The query is deferred, so
			// each Count and ElementAt runs it again.
			allPlaceOfPublications = allPlaceOfPublications.Where(place => !string.IsNullOrWhiteSpace(place));

			// This local hides the property. Example: 4 places, threshold 2 and
			// AbbreviateUpToPlace 1 give true, so only the first place is output, followed by the
			// abbreviation.
			bool Abbreviate = _abbreviate && _abbreviateIfMoreThanPlaces > 0 && allPlaceOfPublications.Count() > _abbreviateIfMoreThanPlaces && allPlaceOfPublications.Count() > AbbreviateUpToPlace;
			int count = Abbreviate ? _abbreviateUpToPlace : allPlaceOfPublications.Count();

			CachedTextUnits = new TextUnitCollection();


			// The separator goes only between places, never after the last one.
			for (int index = 0; index < count; index++)
			{
				CachedTextUnits.Add(new FieldTextUnit(this, allPlaceOfPublications.ElementAt(index)) { FontStyle = FontStyle });

				if (index < count - 1)
					CachedTextUnits.Add(Separator.GetLiteralTextUnit());
			}

			// The abbreviation follows the last place directly, with no separator before it.
			if (Abbreviate)
				CachedTextUnits.Add(Abbreviation.GetLiteralTextUnit());

			return CachedTextUnits;
		}

		/// <summary>
		/// Writes a typed Element wrapper, then the base content, then these settings. The boolean
		/// is lower-cased and numbers use invariant culture, so ReadElementContentAsBoolean and
		/// ReadElementContentAsInt can read them back.
		/// </summary>
		internal override void Save(XmlWriterSafe w)
		{
			w.WriteStartElement("Element");
			w.WriteAttributeString("type", GetType().Name);

			base.Save(w);

			CitationStyle.SaveFontStyle(w, FontStyle, "FontStyle");
			w.WriteElementString("Abbreviate", Abbreviate.ToString().ToLowerInvariant());
			w.WriteElementString("AbbreviateIfMoreThanPlaces", AbbreviateIfMoreThanPlaces.ToString(CultureInfo.InvariantCulture));
			w.WriteElementString("AbbreviateUpToPlace", AbbreviateUpToPlace.ToString(CultureInfo.InvariantCulture));
			Abbreviation.Save(w, "Abbreviation");
			Separator.Save(w, "Separator");

			w.WriteEndElement();
		}

		#endregion // Methods
	}
}
