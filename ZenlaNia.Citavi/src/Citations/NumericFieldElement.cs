/*
 * Defines a citation-template field element that renders a numeric reference property. It holds
 * literal prefixes and suffixes for singular, plural and text values, a font style, and
 * ordinal-abbreviation literals. Elements are built with defaults, read back from XML, or
 * deep-copied onto another component part. At render time GetTextUnits picks the reference, reads
 * the property value as text and hands it to NumericFieldFormatter together with this element's
 * settings. The XML tag names written by Save match the names the XML constructor's switch reads
 * back.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using ZenlaNia.Citavi.Metadata;

using ZenlaNia.Drawing;

namespace ZenlaNia.Citavi.Citations
{

	/// <summary>
	/// Each prefix, suffix and abbreviation is a LiteralElement that points back to this field and
	/// records its own property name in Attribute, so every literal knows which slot of this
	/// element it fills.
	/// </summary>
	[Serializable]
	public class NumericFieldElement : FieldElement, IHasFontStyle
	{
		#region Fields

		LiteralElement _defaultNumericAbbreviation;
		FontStyle _fontStyle;
		LiteralElement _pluralPrefix;
		LiteralElement _pluralSuffix;
		LiteralElement _singularPrefix;
		LiteralElement _singularSuffix;
		/// <summary>
		/// Pipe-separated list that alternates a number key and its abbreviation;
		/// SpecialNumericAbbreviationsDictionary parses it.
		/// </summary>
		LiteralElement _specialNumericAbbreviations;
		/// <summary>
		/// A cache that is built on first use from _specialNumericAbbreviations and left out of
		/// serialization, so a deserialized or cloned element rebuilds it lazily.
		/// </summary>
		[NonSerialized]
		Dictionary<string, string> _specialNumericAbbreviationsDictionary;
		LiteralElement _textPrefix;
		LiteralElement _textSuffix;
		bool _useNumericAbbreviations;

		#endregion

		#region Constructors
		public NumericFieldElement(ComponentPart componentPart, ReferencePropertyId propertyId) : base(componentPart, propertyId)
		{
			_fontStyle = FontStyle.Normal;

			_pluralPrefix = new LiteralElement(componentPart, string.Empty)
			{
				FieldElement = this,
				Attribute = nameof(PluralPrefix)
			};
			_pluralSuffix = new LiteralElement(componentPart, string.Empty)
			{
				FieldElement = this,
				Attribute = nameof(PluralSuffix)
			};
			_singularPrefix = new LiteralElement(componentPart, string.Empty)
			{
				FieldElement = this,
				Attribute = nameof(SingularPrefix)
			};
			_singularSuffix = new LiteralElement(componentPart, string.Empty)
			{
				FieldElement = this,
				Attribute = nameof(SingularSuffix)
			};
			_textPrefix = new LiteralElement(componentPart, string.Empty)
			{
				FieldElement = this,
				Attribute = nameof(TextPrefix)
			};
			_textSuffix = new LiteralElement(componentPart, string.Empty)
			{
				FieldElement = this,
				Attribute = nameof(TextSuffix)
			};


			// The ordinal defaults are rendered superscript: "th" is the general abbreviation, and
			// the special list overrides it for 1, 2 and 3.
			_defaultNumericAbbreviation = new LiteralElement(componentPart, "th")
			{
				FontStyle = FontStyle.Superscript,
				FieldElement = this,
				Attribute = nameof(DefaultNumericAbbreviation),
			};
			_specialNumericAbbreviations = new LiteralElement(componentPart, "1|st|2|nd|3|rd")
			{
				FontStyle = FontStyle.Superscript,
				FieldElement = this,
				Attribute = nameof(SpecialNumericAbbreviations),
			};

			_useNumericAbbreviations = false;
		}

		/// <summary>
		/// Fields start out null here because the public constructor is not chained, so any literal
		/// that the stream does not name stays null until the fallbacks after the loop.
		/// </summary>
		internal NumericFieldElement(ComponentPart componentPart, XmlReader r, Version savedSchemaVersion) : base(componentPart, r, savedSchemaVersion)
		{
			// The reader is consumed until it ends. Unknown element names are skipped, and any
			// literal not found in the stream gets the default the public constructor sets.
			while (r.ReadToElement())
			{
				if (r.NodeType == XmlNodeType.Element)
				{
					switch (r.Name)
					{
						case "DefaultNumericAbbreviation":
							_defaultNumericAbbreviation = new LiteralElement(componentPart, r, savedSchemaVersion)
							{
								FieldElement = this,
								Attribute = nameof(DefaultNumericAbbreviation)
							};
							break;
						case "FontStyle":
							_fontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
							break;
						// A NumberPrefix tag fills both the plural and the singular prefix from
						// one value; the singular copy is renamed so that Save writes it under its
						// own tag. A PluralPrefix or SingularPrefix tag read later in the stream
						// replaces the matching copy.
						case "NumberPrefix":
							_pluralPrefix = new LiteralElement(componentPart, r, savedSchemaVersion)
							{
								FieldElement = this,
								Attribute = nameof(PluralPrefix),
							};
							_singularPrefix = _pluralPrefix.Clone(null);
							_singularPrefix.Attribute = nameof(SingularPrefix);
							break;
						// Same pairing for suffixes: one NumberSuffix value seeds both plural and
						// singular, and later specific tags override it.
						case "NumberSuffix":
							_pluralSuffix = new LiteralElement(componentPart, r, savedSchemaVersion)
							{
								FieldElement = this,
								Attribute = nameof(PluralSuffix),
							};
							_singularSuffix = _pluralSuffix.Clone(null);
							_singularSuffix.Attribute = nameof(SingularSuffix);
							break;
						case "PluralPrefix":
							_pluralPrefix = new LiteralElement(componentPart, r, savedSchemaVersion)
							{
								FieldElement = this,
								Attribute = nameof(PluralPrefix),
							};
							break;
						case "PluralSuffix":
							_pluralSuffix = new LiteralElement(componentPart, r, savedSchemaVersion)
							{
								FieldElement = this,
								Attribute = nameof(PluralSuffix),
							};
							break;
						case "SingularPrefix":
							_singularPrefix = new LiteralElement(componentPart, r, savedSchemaVersion)
							{
								FieldElement = this,
								Attribute = nameof(SingularPrefix),
							};
							break;
						case "SingularSuffix":
							_singularSuffix = new LiteralElement(componentPart, r, savedSchemaVersion)
							{
								FieldElement = this,
								Attribute = nameof(SingularSuffix),
							};
							break;
						case "SpecialNumericAbbreviations":
							_specialNumericAbbreviations = new LiteralElement(componentPart, r, savedSchemaVersion)
							{
								FieldElement = this,
								Attribute = nameof(SpecialNumericAbbreviations)
							};
							break;
						case "TextPrefix":
							_textPrefix = new LiteralElement(componentPart, r, savedSchemaVersion)
							{
								FieldElement = this,
								Attribute = nameof(TextPrefix)
							};
							break;
						case "TextSuffix":
							_textSuffix = new LiteralElement(componentPart, r, savedSchemaVersion)
							{
								FieldElement = this,
								Attribute = nameof(TextSuffix)
							};
							break;
						case "UseNumericAbbreviations":
							// ReadElementContentAsBoolean moves the reader past the element;
							// ReadToElement then hands out the next sibling without skipping it.
							_useNumericAbbreviations = r.ReadElementContentAsBoolean();
							break;
					}
				}
			}

			// These fallback values must match the public constructor's defaults, or a loaded
			// style would differ from a freshly created one.
			_pluralPrefix ??= new LiteralElement(componentPart, string.Empty) { FieldElement = this, Attribute = nameof(PluralPrefix) };
			_pluralSuffix ??= new LiteralElement(componentPart, string.Empty) { FieldElement = this, Attribute = nameof(PluralSuffix) };
			_singularPrefix ??= new LiteralElement(componentPart, string.Empty) { FieldElement = this, Attribute = nameof(SingularPrefix) };
			_singularSuffix ??= new LiteralElement(componentPart, string.Empty) { FieldElement = this, Attribute = nameof(SingularSuffix) };
			_textPrefix ??= new LiteralElement(componentPart, string.Empty) { FieldElement = this, Attribute = nameof(TextPrefix) };
			_textSuffix ??= new LiteralElement(componentPart, string.Empty) { FieldElement = this, Attribute = nameof(TextSuffix) };
			_defaultNumericAbbreviation ??= new LiteralElement(componentPart, "th") { FontStyle = FontStyle.Superscript, FieldElement = this, Attribute = nameof(DefaultNumericAbbreviation) };
			_specialNumericAbbreviations ??= new LiteralElement(componentPart, "1|st|2|nd|3|rd") { FontStyle = FontStyle.Superscript, FieldElement = this, Attribute = nameof(SpecialNumericAbbreviations) };
		}

		/// <summary>
		/// Copy constructor: each literal is cloned onto the new component part rather than shared,
		/// so edits to the copy do not reach the template. The value fields are copied directly,
		/// and the dictionary cache is left null so it rebuilds from the cloned list.
		/// </summary>
		internal NumericFieldElement(ComponentPart componentPart, NumericFieldElement template) : base(componentPart, template)
		{
			_defaultNumericAbbreviation = template._defaultNumericAbbreviation.Clone(componentPart);
			_fontStyle = template._fontStyle;
			_pluralPrefix = template._pluralPrefix.Clone(componentPart);
			_pluralSuffix = template._pluralSuffix.Clone(componentPart);
			_singularPrefix = template._singularPrefix.Clone(componentPart);
			_singularSuffix = template._singularSuffix.Clone(componentPart);
			_specialNumericAbbreviations = template._specialNumericAbbreviations.Clone(componentPart);
			_textPrefix = template._textPrefix.Clone(componentPart);
			_textSuffix = template._textSuffix.Clone(componentPart);
			_useNumericAbbreviations = template._useNumericAbbreviations;
		}
		#endregion


		#region Properties

		public LiteralElement DefaultNumericAbbreviation
		{
			get
			{
				return _defaultNumericAbbreviation;
			}
		}

		public FontStyle FontStyle
		{
			get
			{
				return _fontStyle;
			}
			set
			{
				// Setting the same value does nothing; a real change marks the owning style dirty
				// for this component part when a CitationStyle is attached.
				if (value == _fontStyle) return;
				_fontStyle = value;
				CitationStyle?.SetDirty(true, ComponentPart);
			}
		}

		public LiteralElement PluralPrefix
		{
			get
			{
				return _pluralPrefix;
			}
		}

		public LiteralElement PluralSuffix
		{
			get
			{
				return _pluralSuffix;
			}
		}

		public LiteralElement SingularPrefix
		{
			get
			{
				return _singularPrefix;
			}
		}

		public LiteralElement SingularSuffix
		{
			get
			{
				return _singularSuffix;
			}
		}

		public LiteralElement SpecialNumericAbbreviations
		{
			get
			{
				return _specialNumericAbbreviations;
			}
		}

		/// <summary>
		/// Builds the map on first access by splitting the list text on '|' and stepping two at a
		/// time. Keys are trimmed and lowercased, values only trimmed, and the first occurrence of
		/// a key wins. Example: "1|st|2|nd|3|rd" gives {1:st, 2:nd, 3:rd}; "1|st|1|x|5" gives
		/// {1:st, 5:""} because the duplicate 1 is skipped and the unpaired last key gets an empty
		/// value. Empty or null text gives an empty map.
		/// </summary>
		internal Dictionary<string, string> SpecialNumericAbbreviationsDictionary
		{
			get
			{
				if (_specialNumericAbbreviationsDictionary == null)
				{
					_specialNumericAbbreviationsDictionary = new Dictionary<string, string>();


					if (!string.IsNullOrEmpty(_specialNumericAbbreviations.Text))
					{
					    var specialNumericAbbreviations = _specialNumericAbbreviations.Text.Split('|');
						for (int i = 0; i < specialNumericAbbreviations.Length; i++, i++)
						{
							string key = specialNumericAbbreviations[i].ToLower().Trim();
							if (_specialNumericAbbreviationsDictionary.ContainsKey(key) == false)
							{
								if (i == specialNumericAbbreviations.Length - 1)
									_specialNumericAbbreviationsDictionary.Add(key, string.Empty);
								else
									_specialNumericAbbreviationsDictionary.Add(key, specialNumericAbbreviations[i + 1].Trim());
							}
						}
					}
				}
				return _specialNumericAbbreviationsDictionary;
			}
		}

		public LiteralElement TextPrefix
		{
			get
			{
				return _textPrefix;
			}
		}

		public LiteralElement TextSuffix
		{
			get
			{
				return _textSuffix;
			}
		}

		public bool UseNumericAbbreviations
		{
			get
			{
				return _useNumericAbbreviations;
			}
			set
			{
				// Same dirty-marking rule as FontStyle: only an actual change flags the style.
				if (value == _useNumericAbbreviations) return;
				_useNumericAbbreviations = value;
				CitationStyle?.SetDirty(true, ComponentPart);
			}
		}
		#endregion

		#region Methods

		/// <summary>
		/// A null parent throws; any other parent gets a deep copy through the copy constructor.
		/// </summary>
		public override FieldElement Clone(ComponentPart parent)
		{
			if (parent == null)
				throw new ArgumentNullException("");

			return new NumericFieldElement(parent, this);
		}

		/// <summary>
		/// Returns null, and clears CachedTextUnits, when output is suppressed, when the template,
		/// citation or reference is missing, or when a placeholder format disables the field, so no
		/// stale units from an earlier call survive.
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

			// A person-only or year-only placeholder citation hides this field if the template has
			// a structural person or date field and lacks the matching placeholder condition.
			if (citation is PlaceholderCitation phc)
			{
				//The addin is now inserting placeholder citations in a format that was used as the regular citation format until Citavi 5.4.
				//Since there is no way to override the citation format we can easiliy insert placeholder citations with the new format
				//and if the citation format contains placeholders structural date and time field elements we disable numerous fields
				if (phc.PersonOnly && template.StructuralPersonFieldElement != null && !CitationsUtility.ContainsCondition(template, BuiltInTemplateCondition.PlaceholderCitationFormatPersonOnly) ||
					phc.YearOnly && template.StructuralDateTimeFieldElement != null && !CitationsUtility.ContainsCondition(template, BuiltInTemplateCondition.PlaceholderCitationFormatYearOnly))
				{
					CachedTextUnits = null;
					return null;
				}
			}

			var reference = citation.Reference;

			// If the ComponentPart references a dependent reference and a reference is available access the property
			if (ComponentPart is {Scope: ComponentPartScope.ParentReference})
			{
				reference = citation.Reference.ParentReference; 
				
			}

			// If the dependent reference is not available return null.
			if (reference == null)
			{
				CachedTextUnits = null;
				return null;
			}

			// Null and empty text are handled alike: a required field goes to
			// HandleMissingRequiredField, and an optional one ends with null units.
			var value = reference.GetValue(PropertyId);

			if (value == null)
			{
				if (Required)
					HandleMissingRequiredField(citation);
				else
					CachedTextUnits = null;
			}
			else
			{
				var text = value.ToString();
				if (string.IsNullOrEmpty(text))
				{
					if (Required)
						HandleMissingRequiredField(citation);
					else
						CachedTextUnits = null;
				}
				else
				{
					// Only non-empty text reaches the formatter; this element is passed along so
					// the formatter can use its prefixes, suffixes and abbreviation settings.
					CachedTextUnits = NumericFieldFormatter.Format(citation, this, text);
				}
			}

			return CachedTextUnits;
		}

		/// <summary>
		/// Writes an Element node whose type attribute is this class name, then the base data, then
		/// one child per setting. Only the specific singular and plural tags are written, never the
		/// combined NumberPrefix or NumberSuffix tags.
		/// </summary>
		internal override void Save(XmlWriterSafe w)
		{
			w.WriteStartElement("Element");
			w.WriteAttributeString("type", GetType().Name);
			base.Save(w);

			DefaultNumericAbbreviation.Save(w, "DefaultNumericAbbreviation");
			CitationStyle.SaveFontStyle(w, FontStyle, nameof(FontStyle));
			PluralPrefix.Save(w, nameof(PluralPrefix));
			PluralSuffix.Save(w, nameof(PluralSuffix));
			SingularPrefix.Save(w, nameof(SingularPrefix));
			SingularSuffix.Save(w, nameof(SingularSuffix));
			SpecialNumericAbbreviations.Save(w, "SpecialNumericAbbreviations");
			TextPrefix.Save(w, nameof(TextPrefix));
			TextSuffix.Save(w, nameof(TextSuffix));

			// The boolean is lowercased because XML Schema boolean content accepts "true" and
			// "false" but not the "True" that bool.ToString produces, and the loader reads it back
			// with ReadElementContentAsBoolean.
			w.WriteElementString(nameof(UseNumericAbbreviations), UseNumericAbbreviations.ToString().ToLowerInvariant());

			w.WriteEndElement();
		}
		/// <summary>
		/// Moves all eight literals to the new component part before the base class updates its
		/// own, so the literals and the field agree on their owner.
		/// </summary>
		internal override void SetComponentPart(ComponentPart componentPart)
		{
			_pluralPrefix.SetComponentPart(componentPart);
			_pluralSuffix.SetComponentPart(componentPart);
			_singularPrefix.SetComponentPart(componentPart);
			_singularSuffix.SetComponentPart(componentPart);
			_textPrefix.SetComponentPart(componentPart);
			_textSuffix.SetComponentPart(componentPart);
			_defaultNumericAbbreviation.SetComponentPart(componentPart);
			_specialNumericAbbreviations.SetComponentPart(componentPart);
			base.SetComponentPart(componentPart);
		}

		#endregion
	}
}
