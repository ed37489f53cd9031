/*
 * Holds the bibliography-specific settings of a citation style: heading, final punctuation,
 * indentation and spacing, the numbering of main and sub index entries, separators for multiple
 * entries, sort options and custom sort comparers. Each property setter stores a value only when
 * it differs from the current one and then calls CitationStyle.SetDirty(true) so the owning style
 * knows it has unsaved changes. Load fills the backing fields straight from XML, skipping the
 * setters, so it neither marks the style dirty nor applies their validation. Many settings are
 * accepted under two element names, and SaveLocalProperties writes one of them per setting before
 * handing over to the base class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Xml;

using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Citations
{
	/// <summary>
	/// Rule set for the bibliography part of a citation style; RuleSetType reports Bibliography,
	/// and every property change is routed to the CitationStyle passed to the constructor.
	/// </summary>
	[Serializable]
	public class BibliographyRuleSet : RuleSet
	{
		/// <summary>
		/// Only the style is passed to the base; every setting starts at its field initializer
		/// until Load or a setter changes it.
		/// </summary>
		internal BibliographyRuleSet(CitationStyle citationStyle)
			: base(citationStyle)
		{
		}

		#region Properties

		/// <summary>
		/// Every property below follows the same pattern: an unchanged value returns early without
		/// touching the dirty flag, and a changed value is stored and then marks the style dirty.
		/// </summary>
		bool _autoIncludeParentReferences = false;
		public bool AutoIncludeParentReferences
		{
			get => _autoIncludeParentReferences;
			set
			{
				if (value == _autoIncludeParentReferences)
					return;
				_autoIncludeParentReferences = value;
				CitationStyle.SetDirty(true);
			}
		}

		bool _autoIncludeParentReferencesOnlyIfQuotingMultipleChildren = false;
		public bool AutoIncludeParentReferencesOnlyIfQuotingMultipleChildren
		{
			get => _autoIncludeParentReferencesOnlyIfQuotingMultipleChildren;
			set
			{
				if (value == _autoIncludeParentReferencesOnlyIfQuotingMultipleChildren)
					return;
				_autoIncludeParentReferencesOnlyIfQuotingMultipleChildren = value;
				CitationStyle.SetDirty(true);
			}
		}

		/// <summary>
		/// An empty backing field means "use the default": the getter then returns the localized
		/// Strings.Bibliography text instead of an empty string.
		/// </summary>
		string _bibliographyHeading = string.Empty;
		public string BibliographyHeading
		{
			get
			{
				if (string.IsNullOrEmpty(_bibliographyHeading))
					return Strings.Bibliography;

				return _bibliographyHeading;
			}
			set
			{
				// The incoming value is passed through Clean before the comparison, so the stored
				// heading and the equality check both use the cleaned form.
				value = value.Clean();
				if (value == _bibliographyHeading)
					return;
				_bibliographyHeading = value;
				CitationStyle.SetDirty(true);
			}
		}

		string _finalCharacter = ".";
		public string FinalCharacter
		{
			get => _finalCharacter;
			set
			{
				// Ordinal comparison, so values that differ only by culture-specific rules still
				// count as a change.
				if (string.CompareOrdinal(value, _finalCharacter) == 0)
					return;
				_finalCharacter = value;
				CitationStyle.SetDirty(true);
			}
		}

		int _hangingIndentation = 0;
		public int HangingIndentation
		{
			get => _hangingIndentation;
			set
			{
				if (value == _hangingIndentation)
					return;
				_hangingIndentation = value;
				CitationStyle.SetDirty(true);
			}
		}

		bool _insertBibliographyHeading = true;
		public bool InsertBibliographyHeading
		{
			get => _insertBibliographyHeading;
			set
			{
				// Compares against the property rather than the field; the getter returns the
				// field unchanged, so the result is the same.
				if (value == InsertBibliographyHeading)
					return;
				_insertBibliographyHeading = value;
				CitationStyle.SetDirty(true);
			}
		}

		CitationStyleListFormat _listFormat;
		public CitationStyleListFormat ListFormat
		{
			get => _listFormat;
			set
			{
				if (value == _listFormat)
					return;
				_listFormat = value;
				CitationStyle.SetDirty(true);
			}
		}

		string _mainIndexLeadingText = string.Empty;
		public string MainIndexLeadingText
		{
			get => _mainIndexLeadingText;
			set
			{
				if (value == _mainIndexLeadingText)
					return;
				_mainIndexLeadingText = value;
				CitationStyle.SetDirty(true);
			}
		}

		FontStyle _mainIndexLeadingTextFontStyle = FontStyle.InheritFromNext;
		public FontStyle MainIndexLeadingTextFontStyle
		{
			get => _mainIndexLeadingTextFontStyle;
			set
			{
				if (value == _mainIndexLeadingTextFontStyle)
					return;
				_mainIndexLeadingTextFontStyle = value;
				CitationStyle.SetDirty(true);
			}
		}

		NumeralSystem _mainIndexNumeralSystem;
		public NumeralSystem MainIndexNumeralSystem
		{
			get => _mainIndexNumeralSystem;
			set
			{
				if (value == _mainIndexNumeralSystem)
					return;
				_mainIndexNumeralSystem = value;
				CitationStyle.SetDirty(true);
			}
		}

		/// <summary>
		/// MinimumLength. Can range from 1 through 10.
		/// </summary>
		int _mainIndexMinimumLength = 1;
		/// <summary>
		/// Values outside 1 through 10 are coerced to 1 rather than rejected, e.g. setting 12
		/// stores 1; Load writes the field directly and does not apply this range.
		/// </summary>
		public int MainIndexMinimumLength
		{
			get => _mainIndexMinimumLength;
			set
			{
				if (value == _mainIndexMinimumLength)
					return;

				if ((value < 1) || (value > 10))
					value = 1;

				_mainIndexMinimumLength = value;
				CitationStyle.SetDirty(true);
			}
		}

		string _mainIndexFillMinimumLengthWith = "0";
		/// <summary>
		/// A null or empty fill string is replaced by "0", so FillIndexNumberToMinimumLength always
		/// has something to insert.
		/// </summary>
		public string MainIndexFillMinimumLengthWith
		{
			get => _mainIndexFillMinimumLengthWith;
			set
			{
				if (value == _mainIndexFillMinimumLengthWith)
					return;
				if (string.IsNullOrEmpty(value))
					value = "0";
				_mainIndexFillMinimumLengthWith = value;
				CitationStyle.SetDirty(true);
			}
		}

		FontStyle _mainIndexFontStyle;
		public FontStyle MainIndexFontStyle
		{
			get => _mainIndexFontStyle;
			set
			{
				if (value == _mainIndexFontStyle)
					return;
				_mainIndexFontStyle = value;
				CitationStyle.SetDirty(true);
			}
		}

		string _mainIndexTrailingText = string.Empty;
		public string MainIndexTrailingText
		{
			get => _mainIndexTrailingText;
			set
			{
				if (value == _mainIndexTrailingText)
					return;
				_mainIndexTrailingText = value;
				CitationStyle.SetDirty(true);
			}
		}

		FontStyle _mainIndexTrailingTextFontStyle = FontStyle.InheritFromPrevious;
		public FontStyle MainIndexTrailingTextFontStyle
		{
			get => _mainIndexTrailingTextFontStyle;
			set
			{
				if (value == _mainIndexTrailingTextFontStyle)
					return;
				_mainIndexTrailingTextFontStyle = value;
				CitationStyle.SetDirty(true);
			}
		}

		string _mainIndexSegregatingText = "\t";
		public string MainIndexSegregatingText
		{
			get => _mainIndexSegregatingText;
			set
			{
				if (value == _mainIndexSegregatingText)
					return;
				_mainIndexSegregatingText = value;
				CitationStyle.SetDirty(true);
			}
		}

		string _multipleEntrySeparator = "; ";
		public string MultipleEntrySeparator
		{
			get => _multipleEntrySeparator;
			set
			{
				if (value == _multipleEntrySeparator)
					return;
				_multipleEntrySeparator = value;
				CitationStyle.SetDirty(true);
			}
		}

		FontStyle _multipleEntrySeparatorFontStyle;
		public FontStyle MultipleEntrySeparatorFontStyle
		{
			get => _multipleEntrySeparatorFontStyle;
			set
			{
				if (value == _multipleEntrySeparatorFontStyle)
					return;
				_multipleEntrySeparatorFontStyle = value;
				CitationStyle.SetDirty(true);
			}
		}

		bool _multipleEntrySeparatorReplacesFinalCharacter;
		public bool MultipleEntrySeparatorReplacesFinalCharacter
		{
			get => _multipleEntrySeparatorReplacesFinalCharacter;
			set
			{
				if (value == _multipleEntrySeparatorReplacesFinalCharacter)
					return;
				_multipleEntrySeparatorReplacesFinalCharacter = value;
				CitationStyle.SetDirty(true);
			}
		}

		public override RuleSetType RuleSetType
		{
			get => RuleSetType.Bibliography;
		}

		/// <summary>
		/// Default spacing is 6 points expressed in twentieths of an inch and rounded to an int, so
		/// SpacingAfter and values loaded from XML are in that unit.
		/// </summary>
		int _spacingAfter = Convert.ToInt32(MeasurementUnit.Points.ConvertValue(6f, MeasurementUnitType.TwentiethOfAnInch));
		public int SpacingAfter
		{
			get => _spacingAfter;
			set
			{
				if (value == _spacingAfter)
					return;
				_spacingAfter = value;
				CitationStyle.SetDirty(true);
			}
		}

		CitationStyleSortOption _sortOption = CitationStyleSortOption.AuthorThenYearAscendingThenTitle;
		public CitationStyleSortOption SortOption
		{
			get => _sortOption;
			set
			{
				if (value == _sortOption)
					return;
				_sortOption = value;
				CitationStyle.SetDirty(true);
			}
		}

		List<PropertySortDescriptor<Reference>> _sortCustomProperties;
		/// <summary>
		/// Lists are compared element by element with SequenceEqual, so assigning a new list with
		/// equal items does not mark the style dirty; the list is stored by reference, so later
		/// edits to it never reach this setter.
		/// </summary>
		public override List<PropertySortDescriptor<Reference>> SortCustomProperties
		{
			get => _sortCustomProperties;
			set
			{
				if (value is null && _sortCustomProperties is null)
					return;
				if (value is not null && _sortCustomProperties is not null && value.SequenceEqual(_sortCustomProperties))
					return;

				_sortCustomProperties = value;
				CitationStyle.SetDirty(true);
			}
		}

		CustomMacroCitationComparer _customCitationComparer;
		/// <summary>
		/// Assigning null always clears the comparer and marks the style dirty, even when it was
		/// already null.
		/// </summary>
		public CustomMacroCitationComparer CustomSorting
		{
			get => _customCitationComparer;
			set
			{
				if (value is null)
				{
					_customCitationComparer = null;
					CitationStyle.SetDirty(true);
					return;
				}

				// ReSharper disable once PossibleUnintendedReferenceComparison
				if (_customCitationComparer != value)
				{
					// A non-null comparer must belong to this rule set's CitationStyle; one with
					// no style or with another style throws InvalidOperationException and leaves
					// the current comparer unchanged.
					if (value.CitationStyle == null) throw new InvalidOperationException("Cannot set the "+nameof(BibliographyRuleSet)+"." + nameof(CustomSorting) + " to a "+nameof(CustomMacroCitationComparer)+" that does not point to the current CitationStyle.");
					if (value.CitationStyle != null && value.CitationStyle != CitationStyle) throw new InvalidOperationException("Cannot set the "+nameof(BibliographyRuleSet)+"." + nameof(CustomSorting) + " to a "+nameof(CustomMacroCitationComparer)+" used with a different style.");
					_customCitationComparer = value;
					CitationStyle.SetDirty(true);
				}
			}
		}

		/// <summary>
		/// Sort order used for the entries inside a composite citation; it starts as order of
		/// appearance, independent of SortOption.
		/// </summary>
		CitationStyleSortOption _compositeCitationSortOption = CitationStyleSortOption.OrderOfAppearance;
		public CitationStyleSortOption CompositeCitationSortOption
		{
			get => _compositeCitationSortOption;
			set
			{
				if (value == _compositeCitationSortOption)
					return;
				_compositeCitationSortOption = value;
				CitationStyle.SetDirty(true);
			}
		}

		List<PropertySortDescriptor<Reference>> _compositeCitationSortCustomProperties;
		/// <summary>
		/// Same null and element-wise comparison rules as SortCustomProperties, applied to the
		/// composite-citation sort list.
		/// </summary>
		public List<PropertySortDescriptor<Reference>> CompositeCitationSortCustomProperties
		{
			get => _compositeCitationSortCustomProperties;
			set
			{
				if (value is null && _compositeCitationSortCustomProperties is null)
					return;
				if (value is not null && _compositeCitationSortCustomProperties is not null && value.SequenceEqual(_compositeCitationSortCustomProperties))
					return;

				_compositeCitationSortCustomProperties = value;
				CitationStyle.SetDirty(true);
			}
		}

		CustomMacroCitationComparer _customCompositeCitationComparer;
		/// <summary>
		/// Mirrors CustomSorting for composite citations: null always clears and marks dirty, and a
		/// non-null comparer must point to this same CitationStyle or the setter throws.
		/// </summary>
		public CustomMacroCitationComparer CustomCompositeCitationSorting
		{
			get => _customCompositeCitationComparer;
			set
			{
				if (value is null)
				{
					_customCompositeCitationComparer = null;
					CitationStyle.SetDirty(true);
					return;
				}

				// ReSharper disable once PossibleUnintendedReferenceComparison
				if (_customCompositeCitationComparer != value)
				{
					if (value.CitationStyle == null) throw new InvalidOperationException("Cannot set the "+nameof(BibliographyRuleSet)+"." + nameof(CustomCompositeCitationSorting) + " to a CustomReferenceComparer that does not point to the current CitationStyle.");
					if (value.CitationStyle != null && value.CitationStyle != CitationStyle) throw new InvalidOperationException("Cannot set the "+nameof(BibliographyRuleSet)+"." + nameof(CustomCompositeCitationSorting) + " to a "+nameof(CustomMacroCitationComparer)+" used with a different style.");
					_customCompositeCitationComparer = value;
					CitationStyle.SetDirty(true);
				}
			}
		}

		/// <summary>
		/// Sub index entries are numbered alphabetically unless configured otherwise.
		/// </summary>
		NumeralSystem _subIndexNumeralSystem = NumeralSystem.Alphabetical;
		public NumeralSystem SubIndexNumeralSystem
		{
			get => _subIndexNumeralSystem;
			set
			{
				if (value == _subIndexNumeralSystem)
					return;
				_subIndexNumeralSystem = value;
				CitationStyle.SetDirty(true);
			}
		}

		FontStyle _subIndexFontStyle = FontStyle.InheritFromPrevious;
		public FontStyle SubIndexFontStyle
		{
			get => _subIndexFontStyle;
			set
			{
				if (value == _subIndexFontStyle)
					return;
				_subIndexFontStyle = value;
				CitationStyle.SetDirty(true);
			}
		}

		string _subIndexLeadingText = string.Empty;
		public string SubIndexLeadingText
		{
			get => _subIndexLeadingText;
			set
			{
				if (value == _subIndexLeadingText)
					return;
				_subIndexLeadingText = value;
				CitationStyle.SetDirty(true);
			}
		}

		FontStyle _subIndexLeadingTextFontStyle = FontStyle.InheritFromNext;
		public FontStyle SubIndexLeadingTextFontStyle
		{
			get => _subIndexLeadingTextFontStyle;
			set
			{
				if (value == _subIndexLeadingTextFontStyle)
					return;
				_subIndexLeadingTextFontStyle = value;
				CitationStyle.SetDirty(true);
			}
		}

		bool _subIndexHasRepeatedMainIndex;
		public bool SubIndexHasRepeatedMainIndex
		{
			get => _subIndexHasRepeatedMainIndex;
			set
			{
				if (value == _subIndexHasRepeatedMainIndex)
					return;
				_subIndexHasRepeatedMainIndex = value;
				CitationStyle.SetDirty(true);
			}
		}

		FontStyle _subIndexRepeatedMainIndexFontStyle;
		public FontStyle SubIndexRepeatedMainIndexFontStyle
		{
			get => _subIndexRepeatedMainIndexFontStyle;
			set
			{
				if (value == _subIndexRepeatedMainIndexFontStyle)
					return;
				_subIndexRepeatedMainIndexFontStyle = value;
				CitationStyle.SetDirty(true);
			}
		}

		string _subIndexTextAfterRepeatedMainIndex = ".";
		public string SubIndexTextAfterRepeatedMainIndex
		{
			get => _subIndexTextAfterRepeatedMainIndex;
			set
			{
				if (value == _subIndexTextAfterRepeatedMainIndex)
					return;
				_subIndexTextAfterRepeatedMainIndex = value;
				CitationStyle.SetDirty(true);
			}
		}

		FontStyle _subIndexTextAfterRepeatedMainIndexFontStyle = FontStyle.InheritFromPrevious;
		public FontStyle SubIndexTextAfterRepeatedMainIndexFontStyle
		{
			get => _subIndexTextAfterRepeatedMainIndexFontStyle;
			set
			{
				if (value == _subIndexTextAfterRepeatedMainIndexFontStyle)
					return;
				_subIndexTextAfterRepeatedMainIndexFontStyle = value;
				CitationStyle.SetDirty(true);
			}
		}

		string _subIndexTrailingText = ") ";
		public string SubIndexTrailingText
		{
			get => _subIndexTrailingText;
			set
			{
				if (value == _subIndexTrailingText)
					return;
				_subIndexTrailingText = value;
				CitationStyle.SetDirty(true);
			}
		}

		FontStyle _subIndexTrailingTextFontStyle = FontStyle.InheritFromPrevious;
		public FontStyle SubIndexTrailingTextFontStyle
		{
			get => _subIndexTrailingTextFontStyle;
			set
			{
				if (value == _subIndexTrailingTextFontStyle)
					return;
				_subIndexTrailingTextFontStyle = value;
				CitationStyle.SetDirty(true);
			}
		}

		bool _suppressBibliography;
		public bool SuppressBibliography
		{
			get => _suppressBibliography;
			set
			{
				if (value == _suppressBibliography)
					return;
				_suppressBibliography = value;
				CitationStyle.SetDirty(true);
			}
		}

		string _unorderedListLeadingText = "•";
		public string UnorderedListLeadingText
		{
			get => _unorderedListLeadingText;
			set
			{
				// Like the heading, the leading text is cleaned before it is compared and stored.
				value = value.Clean();
				if (value == _unorderedListLeadingText)
					return;
				_unorderedListLeadingText = value;
				CitationStyle.SetDirty(true);
			}
		}

		string _unorderedListSegregatingText = "\t";
		public string UnorderedListSegregatingText
		{
			get => _unorderedListSegregatingText;
			set
			{
				if (value == _unorderedListSegregatingText)
					return;
				_unorderedListSegregatingText = value;
				CitationStyle.SetDirty(true);
			}
		}

		#endregion

		/// <summary>
		/// Pads the decimal form of number on the left with the fill string until it reaches the
		/// minimum length. Example: number 7, minimum length 3, fill "0" gives charCount 2 and
		/// "007". The fill string is inserted whole charCount times, so a two-character fill "ab"
		/// with the same inputs yields "abab7", longer than the minimum. A negative number counts
		/// its sign, so -5 with minimum 3 gives "0-5".
		/// </summary>
		public string FillIndexNumberToMinimumLength(int number)
		{
			var result = number.ToString();
			if (result.Length < _mainIndexMinimumLength)
			{
				var sb = new System.Text.StringBuilder(result);
				var charCount = _mainIndexMinimumLength - result.Length;
				for (var i = 0; i < charCount; i++)
				{
					sb.Insert(0, _mainIndexFillMinimumLengthWith);
				}
				return sb.ToString();
			}
			else
			{
				return result;
			}
		}

		/// <summary>
		/// Loads the state of this citation style from <paramref name="r"/> into this object.
		/// </summary>
		/// <param name="citationStyle"></param>
		/// <param name="r"></param>
		/// <param name="savedSchemaVersion">Version of citation style loaded from file.</param>
		internal void Load(CitationStyle citationStyle, XmlReader r, Version savedSchemaVersion)
		{
			// Consumes every remaining node of r, so the caller decides how much is read by the
			// reader it passes. Element names that match no case are ignored, and their child
			// elements are visited by the same loop.
			try
			{
				while (r.Read())
				{
					if (r.NodeType == XmlNodeType.Element)
					{
						switch (r.Name)
						{
							#region Load Properties
							// Values are read into the backing fields directly, bypassing setter
							// validation and SetDirty.
							case nameof(AutoIncludeParentReferences):
								_autoIncludeParentReferences = r.ReadElementContentAsBoolean();
								break;

							case nameof(AutoIncludeParentReferencesOnlyIfQuotingMultipleChildren):
								_autoIncludeParentReferencesOnlyIfQuotingMultipleChildren = r.ReadElementContentAsBoolean();
								break;

							// Each pair of case labels maps two element names onto one field;
							// whichever occurs last in the XML wins.
							case "BibliographyCaption":
							case nameof(BibliographyHeading):
								_bibliographyHeading = r.ReadElementContentAsString();
								break;

							case nameof(FinalCharacter):
								_finalCharacter = r.ReadElementContentAsString();
								break;

							case nameof(HangingIndentation):
								_hangingIndentation = r.ReadElementContentAsInt();
								break;

							case "InsertBibliographyCaption":
							case nameof(InsertBibliographyHeading):
								_insertBibliographyHeading = r.ReadElementContentAsBoolean();
								break;

							case nameof(ListFormat):
								_listFormat = r.ReadEnum<CitationStyleListFormat>();
								break;

							case "OrderedListLeadingText":
							case nameof(MainIndexLeadingText):
								_mainIndexLeadingText = r.ReadElementContentAsString();
								break;

							case "OrderedListLeadingTextFontStyle":
							case nameof(MainIndexLeadingTextFontStyle):
								_mainIndexLeadingTextFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
								break;

							case nameof(MainIndexNumeralSystem):
							case "OrderedListNumeralSystem":
								_mainIndexNumeralSystem = r.ReadEnum<NumeralSystem>();
								break;

							case nameof(MainIndexMinimumLength):
							case "OrderedListMinimumLength":
								_mainIndexMinimumLength = r.ReadElementContentAsInt();
								break;

							case "OrderedListFillMinimumLengthWith":
							case nameof(MainIndexFillMinimumLengthWith):
								_mainIndexFillMinimumLengthWith = r.ReadElementContentAsString();
								break;

							case nameof(MainIndexFontStyle):
							case "OrderedListFontStyle":
								_mainIndexFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
								break;

							case "OrderedListTrailingText":
							case nameof(MainIndexTrailingText):
								// The read text is prepended to whatever is already in the field,
								// because the segregating-text case below may already have
								// appended to it. Example: "OrderedListTrailingText" "]" and
								// "OrderedListSegregatingText" ".\t" end with a trailing text of
								// "]." in either element order.
								_mainIndexTrailingText = r.ReadElementContentAsString() + _mainIndexTrailingText;
								break;

							case "OrderedListTrailingTextFontStyle":
							case nameof(MainIndexTrailingTextFontStyle):
								_mainIndexTrailingTextFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
								break;

							// Splits the stored text into a part that belongs to the trailing text
							// and the whitespace that really separates the index from the entry.
							case "MainIndexSegregatingText":
							case "OrderedListSegregatingText":
								var value = r.ReadElementContentAsString();

								// Do not trim null or empty.
								if (string.IsNullOrEmpty(value))
								{
									_mainIndexSegregatingText = string.Empty;
									// Inside the switch, continue moves on to the next node of the
									// outer while loop, which has the same effect as break here.
									continue;
								}

								// A value starting with a tab or a space is taken unchanged as the
								// separator.
								var c = value[0];
								// Set exact values.
								if (c == '\t' || c == ' ')
								{
									_mainIndexSegregatingText = value;
									continue;
								}

								// Analyze values.
								var sb = new StringBuilder(value.Length);
								// Collects characters up to the first space or tab. Example: "x\t"
								// moves "x" to the trailing text and keeps "\t" as the separator;
								// "abc" moves everything and leaves the separator empty.
								var input = value;
								for (var i = 0; i < input.Length; i++)
								{
									var item = input[i];
									if (item == ' ' || item == '\t')
										break;
									sb.Append(item);
								}
								_mainIndexTrailingText += sb.ToString();
								_mainIndexSegregatingText = value.Substring(sb.Length);
								break;

							case nameof(MultipleEntrySeparator):
							case "CompositeCitationSeparatingText":
								_multipleEntrySeparator = r.ReadElementContentAsString();
								break;

							case nameof(MultipleEntrySeparatorFontStyle):
							case "CompositeCitationSeparatingTextFontStyle":
								_multipleEntrySeparatorFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
								break;

							case "CompositeCitationSeparatingTextReplacesFinalCharacter":
							case nameof(MultipleEntrySeparatorReplacesFinalCharacter):
								_multipleEntrySeparatorReplacesFinalCharacter = r.ReadElementContentAsBoolean();
								break;

							case nameof(SpacingAfter):
								_spacingAfter = r.ReadElementContentAsInt();
								break;

							// Two sort options are replaced on load by the options they map to
							// here, so those two values are never kept in _sortOption after Load.
							case nameof(SortOption):
								_sortOption = r.ReadEnum<CitationStyleSortOption>();
								switch (_sortOption)
								{
									case CitationStyleSortOption.CitationKeyThenYearAscendingThenTitle:
										_sortOption = CitationStyleSortOption.AuthorThenYearAscendingThenTitle;
										break;

									case CitationStyleSortOption.FirstAuthorYearTitle:
										_sortOption = CitationStyleSortOption.FirstAuthorOnlyThenYearAscendingThenTitle;
										break;
								}
								break;

							case "SortCustomPropertyIds":
								// Files saved with a schema version below the one in this check
								// skip the list; the outer loop then walks its child elements,
								// none of which matches a case.
								if (savedSchemaVersion < new Version(2, 3, 0, 4))
									break;

								using (var r2 = r.ReadSubtree())
									while (r2.ReadToFollowing("SortCustomPropertyId"))
									{
										// The list is created only when at least one item element
										// exists, so an empty container leaves
										// _sortCustomProperties as it was; items are appended to
										// any existing list.
										_sortCustomProperties ??= new List<PropertySortDescriptor<Reference>>();
										using (var r3 = r2.ReadSubtree())
										{
											ReferencePropertyDescriptor property = null;
											// Direction defaults to ascending when the item has no
											// ListSortDirection element.
											var sortDirection = ListSortDirection.Ascending;

											while (r3.Read())
												if (r3.NodeType == XmlNodeType.Element)
													switch (r3.Name)
													{
														case "ReferencePropertyId":
															property = ReferencePropertyDescriptor.GetPropertyDescriptor(CitationStyle.ParseReferencePropertyId(r3.ReadElementContentAsString()));
															break;

														case "ListSortDirection":
															sortDirection = r3.ReadEnum<ListSortDirection>();
															break;
													}

											// Items whose property id resolves to no descriptor
											// are dropped without error.
											if (property is not null)
												_sortCustomProperties.Add(new(property, sortDirection));
										}
									}
								break;

							case "SortCustomMacro":
								// Only the first CustomReferenceComparer inside the element is
								// read; the comparer is created for this rule set and assigned to
								// the field, so the style checks in CustomSorting are not run.
								using (var r2 = r.ReadSubtree())
									if (r2.ReadToFollowing("CustomReferenceComparer"))
										using (var r3 = r2.ReadSubtree())
											_customCitationComparer = citationStyle.LoadUpdatableCitationStyleElement<CustomMacroCitationComparer>(r3, (r4, id, v) => new CustomMacroCitationComparer(this, r4, id, v));

								break;

							case "CompositeCitationSortOption":
								_compositeCitationSortOption = r.ReadEnum<CitationStyleSortOption>();
								break;

							case "CompositeCitationSortCustomPropertyIds":
								// Same item format as SortCustomPropertyIds, but read for every
								// schema version.
								using (var r2 = r.ReadSubtree())
									while (r2.ReadToFollowing("SortCustomPropertyId"))
									{
										_compositeCitationSortCustomProperties ??= new List<PropertySortDescriptor<Reference>>();
										using (var r3 = r2.ReadSubtree())
										{
											ReferencePropertyDescriptor property = null;
											var sortDirection = ListSortDirection.Ascending;

											while (r3.Read())
												if (r3.NodeType == XmlNodeType.Element)
													switch (r3.Name)
													{
														case "ReferencePropertyId":
															property = ReferencePropertyDescriptor.GetPropertyDescriptor(CitationStyle.ParseReferencePropertyId(r3.ReadElementContentAsString()));
															break;

														case "ListSortDirection":
															sortDirection = r3.ReadEnum<ListSortDirection>();
															break;
													}

											if (property is not null)
												_compositeCitationSortCustomProperties.Add(new(property, sortDirection));
										}
									}
								break;

							case "SortCompositeCitationCustomMacro":
								// Loaded like SortCustomMacro, into the composite-citation
								// comparer.
								using (var r2 = r.ReadSubtree())
									if (r2.ReadToFollowing("CustomReferenceComparer"))
										using (var r3 = r2.ReadSubtree())
											_customCompositeCitationComparer = citationStyle.LoadUpdatableCitationStyleElement<CustomMacroCitationComparer>(r3, (r4, id, v) => new CustomMacroCitationComparer(this, r4, id, v));

								break;

							case "CompositeCitationNumeralSystem":
							case "SubIndexNumeralSystem":
								_subIndexNumeralSystem = r.ReadEnum<NumeralSystem>();
								break;

							case "CompositeCitationNumeralFontStyle":
							case "SubIndexFontStyle":
								_subIndexFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
								break;

							case "SubIndexLeadingText":
							case "CompositeCitationNumeralLeadingText":
								_subIndexLeadingText = r.ReadElementContentAsString();
								break;

							case "CompositeCitationNumeralLeadingTextFontStyle":
							case "SubIndexLeadingTextFontStyle":
								_subIndexLeadingTextFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
								break;

							case "SubIndexHasRepeatedMainIndex":
							case "CompositeCitationNumeralRepeatIndexNumber":
								_subIndexHasRepeatedMainIndex = r.ReadElementContentAsBoolean();
								break;

							case "CompositeCitationNumeralRepeatedIndexNumberFontStyle":
							case "SubIndexRepeatedMainIndexFontStyle":
								_subIndexRepeatedMainIndexFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
								break;

							case "CompositeCitationNumeralTextAfterRepeatedIndexNumber":
							case "SubIndexTextAfterRepeatedMainIndex":
								_subIndexTextAfterRepeatedMainIndex = r.ReadElementContentAsString();
								break;

							case "CompositeCitationNumeralTextAfterRepeatedIndexNumberFontStyle":
							case "SubIndexTextAfterRepeatedMainIndexFontStyle":
								_subIndexTextAfterRepeatedMainIndexFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
								break;

							case "SubIndexTrailingText":
							case "CompositeCitationNumeralTrailingText":
								_subIndexTrailingText = r.ReadElementContentAsString();
								break;

							case "SubIndexTrailingTextFontStyle":
							case "CompositeCitationNumeralTrailingTextFontStyle":
								_subIndexTrailingTextFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
								break;

							case nameof(SuppressBibliography):
								_suppressBibliography = r.ReadElementContentAsBoolean();
								break;

							case "TemplateUseCases":
								// Each TemplateUseCase element becomes a new item appended to the
								// TemplateUseCases collection; existing items are kept.
								using (var r2 = r.ReadSubtree())
									while (r2.ReadToFollowing("TemplateUseCase"))
										using (var r3 = r2.ReadSubtree())
											TemplateUseCases.Items.Add(new TemplateUseCase(this, r3, savedSchemaVersion));

								break;

							case nameof(UnorderedListLeadingText):
								_unorderedListLeadingText = r.ReadElementContentAsString();
								break;

							case nameof(UnorderedListSegregatingText):
								_unorderedListSegregatingText = r.ReadElementContentAsString();
								break;
							#endregion
						}
					}
				}
			}
			catch (Exception ex)
			{
				// The exception is recorded with telemetry and rethrown with "throw;", which keeps
				// the original stack trace for the caller.
				Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Rethrow);
				throw;
			}

		}

		/// <summary>
		/// Writes every setting as a child element of the writer's current element, then lets the
		/// base class add its own properties.
		/// </summary>
		internal override void SaveLocalProperties(XmlWriterSafe w)
		{
			// Booleans are lowercased because XML boolean content, as read back by
			// ReadElementContentAsBoolean, accepts "true" and "false" but not "True" or "False".
			w.WriteElementString(nameof(AutoIncludeParentReferences), _autoIncludeParentReferences.ToString().ToLowerInvariant());
			w.WriteElementString(nameof(AutoIncludeParentReferencesOnlyIfQuotingMultipleChildren), _autoIncludeParentReferencesOnlyIfQuotingMultipleChildren.ToString().ToLowerInvariant());
			// Writes the property rather than the field, so an empty heading is saved as the
			// localized default text.
			w.WriteElementString(nameof(BibliographyHeading), BibliographyHeading);
			w.WriteElementString(nameof(FinalCharacter), _finalCharacter);
			w.WriteElementString(nameof(HangingIndentation), HangingIndentation.ToString());
			w.WriteElementString(nameof(InsertBibliographyHeading), InsertBibliographyHeading.ToString().ToLowerInvariant());
			w.WriteElementString(nameof(ListFormat), ListFormat.ToString());
			// The main index settings are written under their "OrderedList" names, which Load
			// accepts as aliases of the MainIndex properties.
			w.WriteElementString("OrderedListLeadingText", _mainIndexLeadingText);
			CitationStyle.SaveFontStyle(w, _mainIndexLeadingTextFontStyle, "OrderedListLeadingTextFontStyle");
			w.WriteElementString("OrderedListNumeralSystem", _mainIndexNumeralSystem.ToString());
			w.WriteElementString("OrderedListMinimumLength", _mainIndexMinimumLength.ToString());
			w.WriteElementString("OrderedListFillMinimumLengthWith", _mainIndexFillMinimumLengthWith);
			CitationStyle.SaveFontStyle(w, _mainIndexFontStyle, "OrderedListFontStyle");
			w.WriteElementString("OrderedListTrailingText", _mainIndexTrailingText);
			CitationStyle.SaveFontStyle(w, _mainIndexTrailingTextFontStyle, "OrderedListTrailingTextFontStyle");
			// The separator is written as stored; on reload any characters before the first space
			// or tab move into the trailing text, e.g. "x\t" comes back as trailing "x" and
			// separator "\t".
			w.WriteElementString("OrderedListSegregatingText", _mainIndexSegregatingText);
			w.WriteElementString("CompositeCitationSeparatingText", _multipleEntrySeparator);
			CitationStyle.SaveFontStyle(w, _multipleEntrySeparatorFontStyle, "CompositeCitationSeparatingTextFontStyle");
			w.WriteElementString("CompositeCitationSeparatingTextReplacesFinalCharacter", _multipleEntrySeparatorReplacesFinalCharacter.ToString().ToLowerInvariant());
			w.WriteElementString(nameof(SpacingAfter), SpacingAfter.ToString());
			w.WriteElementString(nameof(SortOption), SortOption.ToString());
			// The container element is always written, even when the list is null; loading an
			// empty container leaves the list null.
			w.WriteStartElement("SortCustomPropertyIds");
			if (_sortCustomProperties is not null)
				foreach (var sortField in _sortCustomProperties)
				{
					w.WriteStartElement("SortCustomPropertyId");
					// Each item stores the descriptor's ToString text, which Load turns back into
					// a descriptor through CitationStyle.ParseReferencePropertyId.
					w.WriteElementString("ReferencePropertyId", sortField.PropertyDescriptor.ToString());
					w.WriteElementString("ListSortDirection", sortField.SortDirection.ToString());
					w.WriteEndElement();
				}
			w.WriteEndElement();
			// A comparer is saved only when its macro code is not blank, so a comparer with empty
			// code is not written and is absent after reload.
			if (_customCitationComparer is not null && !string.IsNullOrWhiteSpace(_customCitationComparer.MacroCode))
			{
				w.WriteStartElement("SortCustomMacro");
				_customCitationComparer.Save(w);
				w.WriteEndElement();
			}
			// Composite-citation settings and all sub index settings are written under the
			// "CompositeCitation" names that Load accepts as aliases.
			w.WriteElementString("CompositeCitationSortOption", CompositeCitationSortOption.ToString());
			w.WriteStartElement("CompositeCitationSortCustomPropertyIds");
			if (_compositeCitationSortCustomProperties is not null)
				foreach (var sortField in _compositeCitationSortCustomProperties)
				{
					w.WriteStartElement("SortCustomPropertyId");
					w.WriteElementString("ReferencePropertyId", sortField.PropertyDescriptor.ToString());
					w.WriteElementString("ListSortDirection", sortField.SortDirection.ToString());
					w.WriteEndElement();
				}
			w.WriteEndElement();
			// Same rule as for the main comparer: blank macro code means the element is not
			// written.
			if (_customCompositeCitationComparer is not null && !string.IsNullOrWhiteSpace(_customCompositeCitationComparer.MacroCode))
			{
				w.WriteStartElement("SortCompositeCitationCustomMacro");
				_customCompositeCitationComparer.Save(w);
				w.WriteEndElement();
			}
			w.WriteElementString("CompositeCitationNumeralSystem", _subIndexNumeralSystem.ToString());
			CitationStyle.SaveFontStyle(w, _subIndexFontStyle, "CompositeCitationNumeralFontStyle");
			w.WriteElementString("CompositeCitationNumeralLeadingText", _subIndexLeadingText);
			CitationStyle.SaveFontStyle(w, _subIndexLeadingTextFontStyle, "CompositeCitationNumeralLeadingTextFontStyle");
			w.WriteElementString("CompositeCitationNumeralRepeatIndexNumber", _subIndexHasRepeatedMainIndex.ToString().ToLowerInvariant());
			CitationStyle.SaveFontStyle(w, _subIndexRepeatedMainIndexFontStyle, "CompositeCitationNumeralRepeatedIndexNumberFontStyle");
			w.WriteElementString("CompositeCitationNumeralTextAfterRepeatedIndexNumber", _subIndexTextAfterRepeatedMainIndex);
			CitationStyle.SaveFontStyle(w, _subIndexTextAfterRepeatedMainIndexFontStyle, "CompositeCitationNumeralTextAfterRepeatedIndexNumberFontStyle");
			w.WriteElementString("CompositeCitationNumeralTrailingText", _subIndexTrailingText);
			CitationStyle.SaveFontStyle(w, _subIndexTrailingTextFontStyle, "CompositeCitationNumeralTrailingTextFontStyle");
			w.WriteElementString(nameof(SuppressBibliography), _suppressBibliography.ToString().ToLowerInvariant());
			// Writes the property, which returns the field unchanged.
			w.WriteElementString(nameof(UnorderedListLeadingText), UnorderedListLeadingText);
			w.WriteElementString(nameof(UnorderedListSegregatingText), _unorderedListSegregatingText);
			// Runs last, so the base class's elements follow the bibliography settings in the
			// output.
			base.SaveLocalProperties(w);
		}
	}
}
