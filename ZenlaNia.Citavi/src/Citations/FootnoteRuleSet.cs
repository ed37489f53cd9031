using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;
using ZenlaNia.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;

namespace ZenlaNia.Citavi.Citations
{
	/// <summary>
	/// Contains specific rules complementary to the <see cref="RuleSet" />
	/// </summary>
	[System.Serializable]
	public class FootnoteRuleSet : RuleSet
	{
		#region MemberVariables
		private bool _autoDotAfterReferencesAtEndOfFootnotes = true;
		private bool _multipleEntryConsecutiveAuthorsOmitName;
		private string _multipleEntryConsecutiveAuthorsSeparator = ", ";
		private ZenlaNia.Drawing.FontStyle _multipleEntryConsecutiveAuthorsSeparatorFontStyle;
		private string _multipleEntrySeparator = "; ";
		private ZenlaNia.Drawing.FontStyle _multipleEntrySeparatorFontStyle;
		private CitationStyleSortOption _sortOption = CitationStyleSortOption.OrderOfAppearance;
		private List<PropertySortDescriptor<Reference>> _sortCustomProperties;
		private CustomMacroCitationComparer _customCitationComparer;

		private StandardAffixForQuotationTypeCollection _standardPrefixForQuotationType;
		private StandardAffixForQuotationTypeCollection _standardSuffixForQuotationType;
		private bool _useSameReferenceAsPreviousConditionsForMultipleCitations;
		#endregion
		#region Constructors
		internal FootnoteRuleSet(CitationStyle citationStyle) : base(citationStyle)
		{
		}
		#endregion
		#region Properties
		/// <summary>
		/// Gets or sets the dot behavior for footnotes and end notes. True causes AutoDot at the end of footnotes, false doesn't auto dot the footnote
		/// </summary>
		public bool AutoDotAfterReferencesAtEndOfFootnotes
		{
			get => _autoDotAfterReferencesAtEndOfFootnotes;
			set
			{
				if (value != _autoDotAfterReferencesAtEndOfFootnotes)
				{
					_autoDotAfterReferencesAtEndOfFootnotes = value;
					// Every setter only marks the style dirty when the value actually changes, so
					// assigning the same value does not register as an unsaved edit.
					CitationStyle.SetDirty(true);
				}
			}
		}

		/// <summary>
		/// Gets or sets if the name should be omitted if two consecutive references have the same authors
		/// </summary>
		public bool MultipleEntryConsecutiveAuthorsOmitName
		{
			get => _multipleEntryConsecutiveAuthorsOmitName;
			set
			{
				if (value != _multipleEntryConsecutiveAuthorsOmitName)
				{
					_multipleEntryConsecutiveAuthorsOmitName = value;
					CitationStyle.SetDirty(true);
				}
			}
		}

		/// <summary>
		/// Gets or sets the separator for multiple entries with consecutive authors
		/// </summary>
		public string MultipleEntryConsecutiveAuthorsSeparator
		{
			get => _multipleEntryConsecutiveAuthorsSeparator;
			set
			{
				if (value != _multipleEntryConsecutiveAuthorsSeparator)
				{
					_multipleEntryConsecutiveAuthorsSeparator = value;
					CitationStyle.SetDirty(true);
				}
			}
		}

		/// <summary>
		/// Gets or sets the font style for the multiple entry consecutive authors separator.
		/// </summary>
		public FontStyle MultipleEntryConsecutiveAuthorsSeparatorFontStyle
		{
			get => _multipleEntryConsecutiveAuthorsSeparatorFontStyle;
			set
			{
				if (value != _multipleEntryConsecutiveAuthorsSeparatorFontStyle)
				{
					_multipleEntryConsecutiveAuthorsSeparatorFontStyle = value;
					CitationStyle.SetDirty(true);
				}
			}
		}

		/// <summary>
		/// Gets or sets the separator between two entries for multiple entry consecutive authors
		/// </summary>
		public string MultipleEntrySeparator
		{
			get => _multipleEntrySeparator;
			set
			{
				if (value != _multipleEntrySeparator)
				{
					_multipleEntrySeparator = value;
					CitationStyle.SetDirty(true);
				}
			}
		}

		/// <summary>
		/// Gets or sets the font style for the multiple entry separator.
		/// </summary>
		public FontStyle MultipleEntrySeparatorFontStyle
		{
			get => _multipleEntrySeparatorFontStyle;
			set
			{
				if (value != _multipleEntrySeparatorFontStyle)
				{
					_multipleEntrySeparatorFontStyle = value;
					CitationStyle.SetDirty(true);
				}
			}
		}
		/// <summary>
		/// <see cref="RuleSetType.Footnote" />
		/// </summary>
		public override RuleSetType RuleSetType { get { return RuleSetType.Footnote; } }

		/// <summary>
		/// Gets or sets the citation sort order.
		/// </summary>
		/// <value>The sort option.</value>
		public CitationStyleSortOption SortOption
		{
			get => _sortOption;
			set
			{
				if (value != _sortOption)
				{
					_sortOption = value;
					CitationStyle.SetDirty(true);
				}
			}
		}

		/// <summary>
		/// Gets the property descriptors to sort the citations by if <see cref="SortOption"/> is set to <see cref="CitationStyleSortOption.Custom"/>.
		/// </summary>
		public override List<PropertySortDescriptor<Reference>> SortCustomProperties
		{
			get => _sortCustomProperties;
			// Unlike the other setters, this one marks the style dirty even when the same list is
			// assigned again. Changing the list's contents in place does not mark it dirty.
			set
			{
				_sortCustomProperties = value;
				CitationStyle.SetDirty(true);
			}
		}

		/// <summary>
		///  Gets or sets the custom comparer to sort the citations by if <see cref="SortOption"/> is set to <see cref="CitationStyleSortOption.Custom"/>.
		/// </summary>
		public CustomMacroCitationComparer CustomSorting
		{
			get => _customCitationComparer;

			set
			{
				// Clearing the comparer always marks the style dirty, even if it was already null.
				if (value == null)
				{
					_customCitationComparer = null;
					CitationStyle.SetDirty(true);
					return;
				}

				if (_customCitationComparer != value)
				{
					// The comparer must belong to this rule set's CitationStyle. A comparer with
					// no style, or bound to another style, is rejected before any state changes.
					if (value.CitationStyle == null)
					{
						throw new System.InvalidOperationException($"Cannot set the {nameof(FootnoteRuleSet)}.{nameof(CustomSorting)} to a {nameof(CustomMacroCitationComparer)} that does not point to the current {nameof(ZenlaNia.Citavi.Citations.CitationStyle)}.");
					}
					if (value.CitationStyle != null && value.CitationStyle != CitationStyle)
					{
						throw new System.InvalidOperationException($"Cannot set the {nameof(FootnoteRuleSet)}.{nameof(CustomSorting)} to a {nameof(CustomMacroCitationComparer)} used with a different style.");
					}
					_customCitationComparer = value;
					CitationStyle.SetDirty(true);
				}
			}
		}

		/// <summary>
		/// Created lazily on first access. Save checks the field for null so that reading the
		/// settings for output never creates an empty collection.
		/// </summary>
		public StandardAffixForQuotationTypeCollection StandardPrefixForQuotationType
		{ get => _standardPrefixForQuotationType ?? (_standardPrefixForQuotationType = new StandardAffixForQuotationTypeCollection(this)); }

		public StandardAffixForQuotationTypeCollection StandardSuffixForQuotationType
		{ get => _standardSuffixForQuotationType ?? (_standardSuffixForQuotationType = new StandardAffixForQuotationTypeCollection(this)); }

		/// <summary>
		/// Determines if multiple citation should use same reference as previous conditions.
		/// </summary>
		/// <remarks>This option is described in detail in the official Citavi Citation Styler Guide, chapter: Multiple Citations -> Repeated Citations</remarks>
		public bool UseSameReferenceAsPreviousConditionsForMultipleCitations
		{
			get => _useSameReferenceAsPreviousConditionsForMultipleCitations;
			set
			{
				if (value != _useSameReferenceAsPreviousConditionsForMultipleCitations)
				{
					_useSameReferenceAsPreviousConditionsForMultipleCitations = value;
					CitationStyle.SetDirty(true);
				}
			}
		}
		#endregion
		#region Methods
		/// <summary>
		/// Only overwrites the fields for elements that are present. Anything absent keeps its
		/// current value, for example the ", " and "; " defaults. It loads straight into the fields
		/// without calling SetDirty, so loading does not mark the style as changed.
		/// </summary>
		internal void Load(CitationStyle citationStyle, XmlReader r, System.Version savedSchemaVersion)
		{
			while (r.Read())
			{
				// Skips every node that is not an element. Element names that are not listed here
				// are ignored, so unknown content does not break the load.
				if (r.NodeType != XmlNodeType.Element) continue;
				switch (r.Name)
				{
					case nameof(AutoDotAfterReferencesAtEndOfFootnotes):
						_autoDotAfterReferencesAtEndOfFootnotes = r.ReadElementContentAsBoolean();
						break;

					case nameof(MultipleEntryConsecutiveAuthorsOmitName):
						_multipleEntryConsecutiveAuthorsOmitName = r.ReadElementContentAsBoolean();
						break;

					case nameof(MultipleEntryConsecutiveAuthorsSeparator):
						_multipleEntryConsecutiveAuthorsSeparator = r.ReadElementContentAsString();
						break;

					case nameof(MultipleEntryConsecutiveAuthorsSeparatorFontStyle):
						_multipleEntryConsecutiveAuthorsSeparatorFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
						break;

					case nameof(MultipleEntrySeparator):
						_multipleEntrySeparator = r.ReadElementContentAsString();
						break;

					case nameof(MultipleEntrySeparatorFontStyle):
						_multipleEntrySeparatorFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
						break;

					case nameof(SortOption):
						_sortOption = r.ReadEnum<CitationStyleSortOption>();
						break;

					case "SortCustomPropertyIds":
						// An old bug caused problems in our styles where a duplicate empty "SortCustomPropertyIds"
						// element was created under <FootNoteRuleSet>. Because this element was created first,
						// it was not loaded by the following code and we could ignore it.
						// With the 2.3 release we introduced SortCustomPropertyIds and until
						// version 2.3.0.4 there was a bug which created this duplicate empty element.
						// For the sake of backwards compatibility with other versions we still want to ignore
						// the empty element instead of reading it.
						if (savedSchemaVersion < new System.Version(2, 3, 0, 4)) break;

						using (var referencePropertyDescriptorsReader = r.ReadSubtree())
						{
							// Each SortCustomPropertyId gets its own subtree reader, so a missing
							// or unknown child element cannot move the outer read past the next
							// entry.
							while (referencePropertyDescriptorsReader.ReadToFollowing("SortCustomPropertyId"))
							{
								// The list is created only when at least one entry exists. A save
								// with no entries writes an empty element, and loading that leaves
								// the list null.
								if (_sortCustomProperties == null) _sortCustomProperties = new List<PropertySortDescriptor<Reference>>();
								using (var referencePropertyDescriptorReader = referencePropertyDescriptorsReader.ReadSubtree())
								{
									ReferencePropertyDescriptor referencePropertyDescriptor = null;
									ListSortDirection listSortDirection = ListSortDirection.Ascending;

									while (referencePropertyDescriptorReader.Read())
									{
										if (referencePropertyDescriptorReader.NodeType != XmlNodeType.Element) continue;
										switch (referencePropertyDescriptorReader.Name)
										{
											case "ReferencePropertyId":
												referencePropertyDescriptor = ReferencePropertyDescriptor.GetPropertyDescriptor(CitationStyle.ParseReferencePropertyId(referencePropertyDescriptorReader.ReadElementContentAsString()));
												break;

											case "ListSortDirection":
												// Reads through the subtree reader that found the
												// element, so the direction comes from this
												// SortCustomPropertyId.
												listSortDirection = referencePropertyDescriptorReader.ReadEnum<ListSortDirection>();
												break;
										}

									}
									// An entry whose ReferencePropertyId is missing or resolves to
									// no descriptor is dropped. A missing ListSortDirection falls
									// back to Ascending.
									if (referencePropertyDescriptor != null) _sortCustomProperties.Add(new PropertySortDescriptor<Reference>(referencePropertyDescriptor, listSortDirection));
								}
							}
						}
						break;
					case "SortCustomMacro":
						using (var customReferenceComparerReader = r.ReadSubtree())
						{
							if (customReferenceComparerReader.ReadToFollowing("CustomReferenceComparer"))
							{
								using (var customReferenceComparer = customReferenceComparerReader.ReadSubtree())
								{
									// The lambda builds the comparer bound to this rule set, which
									// keeps it pointing at the same CitationStyle that the
									// CustomSorting setter checks for.
									_customCitationComparer = citationStyle.LoadUpdatableCitationStyleElement(customReferenceComparer, (r4, id, v) => new CustomMacroCitationComparer(this, r4, id, v));
								}
							}
						}

						break;

					case nameof(StandardPrefixForQuotationType):
						{
							var quotationType = QuotationType.None;
							var prefix = string.Empty;

							// Prefix and suffix entries are stored as attributes on a single
							// element, so they are read by walking the attributes instead of child
							// elements. Attribute order does not matter.
							while (r.MoveToNextAttribute())
							{
								switch (r.Name)
								{
									case nameof(QuotationType):
										quotationType = System.StringUtility.ParseEnum<QuotationType>(r.ReadContentAsString());
										break;

									case "Prefix":
										prefix = r.ReadContentAsString();
										break;
								}
							}

							// Entries without a quotation type, or with a blank prefix, are
							// skipped, so a blank affix never makes it into the collection. If the
							// same type appears twice, the later entry wins.
							if (quotationType != QuotationType.None && !string.IsNullOrWhiteSpace(prefix)) this.StandardPrefixForQuotationType[quotationType] = prefix;
						}
						break;

					case nameof(StandardSuffixForQuotationType):
						{
							var quotationType = QuotationType.None;
							var suffix = string.Empty;

							while (r.MoveToNextAttribute())
							{
								switch (r.Name)
								{
									case nameof(QuotationType):
										quotationType = System.StringUtility.ParseEnum<QuotationType>(r.ReadContentAsString());
										break;

									case "Suffix":
										suffix = r.ReadContentAsString();
										break;
								}
							}

							// Follows the same rule as prefixes. A missing type or a
							// whitespace-only suffix is not loaded.
							if (quotationType != QuotationType.None && !string.IsNullOrWhiteSpace(suffix)) this.StandardSuffixForQuotationType[quotationType] = suffix;
						}

						break;

					case nameof(TemplateUseCases):
						using (var useCasesReader = r.ReadSubtree())
						{
							while (useCasesReader.ReadToFollowing(nameof(TemplateUseCase)))
							{
								using (var useCaseReader = useCasesReader.ReadSubtree())
									TemplateUseCases.Items.Add(new TemplateUseCase(this, useCaseReader, savedSchemaVersion));
							}
						}
						break;

					case nameof(UseSameReferenceAsPreviousConditionsForMultipleCitations):
						_useSameReferenceAsPreviousConditionsForMultipleCitations = r.ReadElementContentAsBoolean();
						break;
				}
			}
		}

		internal override void SaveLocalProperties(XmlWriterSafe w)
		{
			// Booleans are written in lower case ("true"/"false") because
			// ReadElementContentAsBoolean accepts the XML Schema form. The capitalized "True" that
			// bool.ToString produces would not parse.
			w.WriteElementString(nameof(AutoDotAfterReferencesAtEndOfFootnotes), _autoDotAfterReferencesAtEndOfFootnotes.ToString().ToLowerInvariant());

			w.WriteElementString(nameof(MultipleEntryConsecutiveAuthorsOmitName), _multipleEntryConsecutiveAuthorsOmitName.ToString().ToLowerInvariant());

			w.WriteElementString(nameof(MultipleEntryConsecutiveAuthorsSeparator), MultipleEntryConsecutiveAuthorsSeparator);
			CitationStyle.SaveFontStyle(w, _multipleEntryConsecutiveAuthorsSeparatorFontStyle, nameof(MultipleEntryConsecutiveAuthorsSeparatorFontStyle));

			w.WriteElementString(nameof(MultipleEntrySeparator), MultipleEntrySeparator);
			CitationStyle.SaveFontStyle(w, _multipleEntrySeparatorFontStyle, nameof(MultipleEntrySeparatorFontStyle));

			w.WriteElementString(nameof(SortOption), SortOption.ToString());

			// The container element is always written, even when it is empty. Load treats an empty
			// container as "no custom properties".
			w.WriteStartElement("SortCustomPropertyIds");
			if (_sortCustomProperties != null)
			{
				foreach (var customProperty in _sortCustomProperties)
				{
					w.WriteStartElement("SortCustomPropertyId");
					// Load turns this text back into a descriptor through
					// ParseReferencePropertyId, so the ToString format has to stay readable by
					// that parser.
					w.WriteElementString("ReferencePropertyId", customProperty.PropertyDescriptor.ToString());
					w.WriteElementString("ListSortDirection", customProperty.SortDirection.ToString());
					w.WriteEndElement();
				}
			}
			w.WriteEndElement();

			// A comparer with no macro code, or only whitespace, is not saved. After a reload,
			// CustomSorting is therefore null.
			if (_customCitationComparer?.MacroCode != null && !string.IsNullOrWhiteSpace(_customCitationComparer.MacroCode))
			{
				w.WriteStartElement("SortCustomMacro");
				_customCitationComparer.Save(w);
				w.WriteEndElement();
			}

			if (_standardPrefixForQuotationType != null && _standardPrefixForQuotationType.Count > 0)
			{
				foreach (var kvp in _standardPrefixForQuotationType)
				{
					// QuotationType.None is never written, which matches Load, where None is
					// rejected.
					if (kvp.Key == QuotationType.None) continue;

					w.WriteStartElement(nameof(StandardPrefixForQuotationType));
					w.WriteAttributeString(nameof(QuotationType), kvp.Key.ToString());
					w.WriteAttributeString("Prefix", kvp.Value);
					w.WriteEndElement();
				}
			}

			if (_standardSuffixForQuotationType != null && _standardSuffixForQuotationType.Count > 0)
			{
				foreach (var kvp in _standardSuffixForQuotationType)
				{
					if (kvp.Key == QuotationType.None) continue;

					w.WriteStartElement(nameof(StandardSuffixForQuotationType));
					w.WriteAttributeString(nameof(QuotationType), kvp.Key.ToString());
					w.WriteAttributeString("Suffix", kvp.Value);
					w.WriteEndElement();
				}
			}

			w.WriteElementString(nameof(UseSameReferenceAsPreviousConditionsForMultipleCitations), _useSameReferenceAsPreviousConditionsForMultipleCitations.ToString().ToLowerInvariant());

			// The base properties are written after the local ones. Load takes each element by
			// name, so this order does not affect the values that are read back.
			base.SaveLocalProperties(w);
		}
		#endregion
	}
}
