/*
 * Groups placeholder citations that can be printed together as one combined citation and works out
 * how such a group may be shortened. Rangify walks a sequence of citations, drops those that
 * cannot take part, and starts a new group whenever RangifyHindranceDetected finds that a citation
 * does not fit with the one before it. For a group, CommonStructureType and CommonBracketingType
 * find what all members share, CollapsingType derives from that how names, years, bibliography
 * indices or keys may be merged, and the CommonOpening and CommonClosing members supply the shared
 * bracket literals. Properties are recomputed from the current list on every read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Citations
{
	public class PlaceholderCitationRange : IEnumerable<PlaceholderCitation>
	{
		#region Fields

		/// <summary>
		/// Citations in the order they were added; the first and last entries serve as reference
		/// points for grouping and collapsing, so order matters.
		/// </summary>
		private List<PlaceholderCitation> _list = new List<PlaceholderCitation>();

		private MultipleCitationPrefixSuffixCollapsing _prefixSuffixCollapsing;

		#endregion

		#region Constructors

		public PlaceholderCitationRange()
		{
		}

		public PlaceholderCitationRange(PlaceholderCitation placeholderCitation)
		{
			_list.Add(placeholderCitation);
		}

		public PlaceholderCitationRange(IEnumerable<PlaceholderCitation> placeholderCitations)
		{
			_list.AddRange(placeholderCitations);
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Style of the first citation, used for the whole group; null when the group is empty.
		/// </summary>
		private CitationStyle CitationStyle
		{
			get
			{
				if (this.Count() == 0)
					return null;
				return this.ElementAt(0).CitationStyle;
			}
		}


		/// <summary>
		/// Rule set of the first citation, falling back to the in-text rule set for an empty group.
		/// </summary>
		private RuleSetType RuleSetTypeResolved
		{
			get
			{
				if (this.Count() == 0)
					return RuleSetType.InTextCitation;
				return this.ElementAt(0).RuleSetTypeResolved;
			}
		}

		/// <summary>
		/// Chooses the collapsing from the group's shared structure type; a structure type without
		/// a branch here yields None.
		/// </summary>
		public MultipleCitationCollapsingType CollapsingType
		{
			get
			{
				switch (CommonStructureType)
				{
					// Name–year groups collapse only if the first citation's style allows omitting
					// repeated author names, the first citation has persons and a year, and its
					// year text is non-empty unless every citation is person-only. Example: three
					// citations with identical person lists and identical year output give
					// PersonNameYear; identical persons with different years give PersonName; any
					// differing person list gives None.
					case TemplateStructureType.PersonYear:
					{
						if (CitationStyle.InTextCitationRuleSet.MultipleEntryConsecutiveAuthorsOmitName == false)
							return MultipleCitationCollapsingType.None;

						var firstCitation = GetFirstCitation();
						if (firstCitation == null)
							return MultipleCitationCollapsingType.None;

						var firstPersons = firstCitation.GetTemplatePersons();
						if (firstPersons == null || firstPersons.Any() == false)
							return MultipleCitationCollapsingType.None;

						var allPersonOnly = this.All(citation => citation.PersonOnly);

						var firstYear     = firstCitation.GetTemplateDateTimeTextUnits(true);
						if (firstYear == null)
							return MultipleCitationCollapsingType.None;

						var firstYearOutput = firstYear.ToString();

						if (string.IsNullOrEmpty(firstYearOutput) && !allPersonOnly)
							return MultipleCitationCollapsingType.None;

						if (this.Count() == 1)
							return MultipleCitationCollapsingType.PersonName;

						// Every citation, the first included, is compared with the first
						// citation's values; person lists must match element by element in the
						// same order.
						var allYear          = this.All(citation => citation.GetTemplateDateTimeTextUnits(true).ToString() == firstYearOutput);
						var allPersonsEqual  = this.All(citation => citation.GetTemplatePersons().SequenceEqual(firstPersons));

						if (allPersonsEqual && allYear)
							return MultipleCitationCollapsingType.PersonNameYear;

						if (allPersonsEqual)
							return MultipleCitationCollapsingType.PersonName;

						return MultipleCitationCollapsingType.None;
					}
					// The style must allow omitting repeated names, and the first citation's
					// rendered person text and rendered year text must both be non-empty, before
					// any collapsing is considered.
					case TemplateStructureType.PersonYearInParentheses:
					{
						if (CitationStyle.InTextCitationRuleSet.MultipleEntryConsecutiveAuthorsOmitName == false)
							return MultipleCitationCollapsingType.None;

						var firstCitation = GetFirstCitation();
						if (firstCitation == null)
							return MultipleCitationCollapsingType.None;

						var firstPersonTextUnits = firstCitation.GetTemplatePersonTextUnits(false);
						if (firstPersonTextUnits == null)
							return MultipleCitationCollapsingType.None;

						var firstPersonOutput = firstPersonTextUnits.ToString();

						if (string.IsNullOrEmpty(firstPersonOutput))
							return MultipleCitationCollapsingType.None;

						var firstYearTextUnits = firstCitation.GetTemplateDateTimeTextUnits(false);
						if (firstYearTextUnits == null)
							return MultipleCitationCollapsingType.None;

						var firstYearOutput = firstYearTextUnits.ToString();

						if (string.IsNullOrEmpty(firstYearOutput))
							return MultipleCitationCollapsingType.None;

						if (this.Count() == 1)
							return MultipleCitationCollapsingType.PersonName;

						var allPersonOutputEqual = this.All(citation => citation.GetTemplatePersonTextUnits(false).ToString() == firstPersonOutput);
						var allYearOutputEqual   = this.All(citation => citation.GetTemplateDateTimeTextUnits(false).ToString() == firstYearOutput);

						// True when no member's template carries its opening and closing literals
						// inside the date component.
						var allStructuralTemplateClosingLiteralElementIsOnTemplateLevel = this.All(citation => !citation.Template.StructuralDateTimeComponentPartContainsOpeningAndClosingLiterals);

						// The result depends only on equal person output and this literal check,
						// since equal year output leads to the same result as unequal year output.
						// Example: the same rendered authors with template-level literals give
						// PersonNameWithYearsInParentheses, the same authors with literals inside
						// the date part give PersonName, and different authors give None.
						if (allPersonOutputEqual && allYearOutputEqual && allStructuralTemplateClosingLiteralElementIsOnTemplateLevel)
							return MultipleCitationCollapsingType.PersonNameWithYearsInParentheses;

						if (allPersonOutputEqual && allYearOutputEqual)
							return MultipleCitationCollapsingType.PersonName;

						if (allPersonOutputEqual && allStructuralTemplateClosingLiteralElementIsOnTemplateLevel)
							return MultipleCitationCollapsingType.PersonNameWithYearsInParentheses;

						if (allPersonOutputEqual)
							return MultipleCitationCollapsingType.PersonName;

						return MultipleCitationCollapsingType.None;
					}
					case TemplateStructureType.IndexInBibliography:
					{
						if (this == null || !this.Any())
							return MultipleCitationCollapsingType.None;

						// Each citation's position in the bibliography is looked up; indices is a
						// deferred query, so every Count, ElementAt and Zip below calls
						// IndexInBibliographyOf again for each citation.
						var indices = this.Select(citation => citation.CitationManager.BibliographyCitations.IndexInBibliographyOf(citation.Reference));

						if (indices == null || !indices.Any())
							return MultipleCitationCollapsingType.None;

						// A lone citation counts as a range of one, of sub or main kind according
						// to its index type.
						if (indices.Count() == 1)
						{
							if (indices.ElementAt(0).Type == IndexInBibliographyType.SubIndex)
								return MultipleCitationCollapsingType.SubIndexRange;

							return MultipleCitationCollapsingType.MainIndexRange;
						}

						var indexTypes = indices.Select(index => index.Type).Distinct();

						// Main and sub indices are never collapsed together.
						if (indexTypes.Count() > 1)
							return MultipleCitationCollapsingType.None;
						if (indexTypes.ElementAt(0) == IndexInBibliographyType.MainIndex)
						{
							// Successive differences must all be 1. Main indices 3, 4, 5 give
							// differences 1 and 1 and a MainIndexRange, while 3, 5 give a
							// difference of 2 and no collapsing.
							var allIndexInBibliographyDifferencesEqualToOne = indices.Zip(indices.Skip(1), (x, y) => y - x).All(difference => difference == 1);

							if (allIndexInBibliographyDifferencesEqualToOne)
								return MultipleCitationCollapsingType.MainIndexRange;

							return MultipleCitationCollapsingType.None;
						}
						else if (indexTypes.ElementAt(0) == IndexInBibliographyType.SubIndex)
						{

							// Sub-indices collapse only under a single main index; a consecutive
							// run becomes SubIndexRange and any gap yields SubIndexCluster.
							var mainIndexCount = indices.Select(index => index.MainIndex).Distinct().Count();
							if (mainIndexCount != 1)
								return MultipleCitationCollapsingType.None;

							var allIndexInBibliographyDifferencesEqualToOne = indices.Zip(indices.Skip(1), (x, y) => y - x).All(difference => difference == 1);

							if (allIndexInBibliographyDifferencesEqualToOne)
								return MultipleCitationCollapsingType.SubIndexRange;

							return MultipleCitationCollapsingType.SubIndexCluster;
						}

						return MultipleCitationCollapsingType.None;
					}
					// Citation-key groups collapse when the first rendered key is non-empty and
					// every member renders the same key text.
					case TemplateStructureType.CitationKey:
					{
						var firstCitation = GetFirstCitation();
						if (firstCitation == null)
							return MultipleCitationCollapsingType.None;

						var firstCitationKeyTextUnits = firstCitation.GetTemplateCitationKeyTextUnits(false);
						if (firstCitationKeyTextUnits == null)
							return MultipleCitationCollapsingType.None;

						var firstCitationKeyOutput = firstCitationKeyTextUnits.ToString();

						if (string.IsNullOrEmpty(firstCitationKeyOutput))
							return MultipleCitationCollapsingType.None;

						if (this.Count() == 1)
							return MultipleCitationCollapsingType.CitationKey;

						var allCitationKeyOutputEqual = this.All(citation => citation.GetTemplateCitationKeyTextUnits(false).ToString() == firstCitationKeyOutput);

						if (allCitationKeyOutputEqual)
							return MultipleCitationCollapsingType.CitationKey;

						return MultipleCitationCollapsingType.None;
					}
				}
				return MultipleCitationCollapsingType.None;
			}
		}

		/// <summary>
		/// Main bibliography index shared by a SubIndexRange group, read from the first citation;
		/// an empty group or any other collapsing type gives 0.
		/// </summary>
		public int MainIndex
		{
			get
			{
				if (this == null)
					return 0;

				if (this.Count() == 0)
					return 0;
				if (CollapsingType != MultipleCitationCollapsingType.SubIndexRange)
					return 0;

				var first = this.GetFirstCitation();
				return first.CitationManager.BibliographyCitations.IndexInBibliographyOf(first.Reference).MainIndex;
			}
		}

		public MultipleCitationPrefixSuffixCollapsing PrefixSuffixCollapsing
		{
			get
			{
				return _prefixSuffixCollapsing;
			}
			private set
			{
				if (value == _prefixSuffixCollapsing) return;
				_prefixSuffixCollapsing = value;
			}
		}

		/// <summary>
		/// Reports a structure type only when every member has that type; an empty or mixed group,
		/// or a shared type other than the three checked here, gives Other.
		/// </summary>
		public TemplateStructureType CommonStructureType
		{
			get
			{
				if (_list == null || _list.Count == 0)
					return TemplateStructureType.Other;

				if (_list.All(item => item.Template.StructureType == TemplateStructureType.PersonYear))
					return TemplateStructureType.PersonYear;

				if (_list.All(item => item.Template.StructureType == TemplateStructureType.PersonYearInParentheses))
					return TemplateStructureType.PersonYearInParentheses;

				if (_list.All(item => item.Template.StructureType == TemplateStructureType.IndexInBibliography))
					return TemplateStructureType.IndexInBibliography;

				return TemplateStructureType.Other;
			}
		}

		/// <summary>
		/// Returns the bracketing shared by all members. It returns None for an empty group, for a
		/// first member whose bracketing is Unknown or None, and for any mismatch.
		/// </summary>
		public TemplateBracketingType CommonBracketingType
		{
			get
			{
				if (_list == null || _list.Count == 0)
					return TemplateBracketingType.None;

				var firstBracketingType = _list.First().Template.BracketingType;

				if (firstBracketingType == TemplateBracketingType.Unknown || firstBracketingType == TemplateBracketingType.None)
					return TemplateBracketingType.None;

				var allBracketingTypesEqual = _list.All(item => item.Template.BracketingType == firstBracketingType);

				if (allBracketingTypesEqual == false)
					return TemplateBracketingType.None;

				switch (firstBracketingType)
				{
					// For bracketing made of other literals the texts must match as well: the
					// distinct opening texts and the distinct closing texts must each number
					// exactly one, and a missing element counts as the empty string. Example: a
					// template using ( and ) and one using [ and ] share the bracketing type but
					// give None.
					case TemplateBracketingType.OpeningAndClosingOtherLiterals:
					case TemplateBracketingType.ClosingSingleOtherLiteral:
					{
						var allOpeningLiteralElementSameStrings = _list.Select(item => item.Template.StructuralTemplateOpeningLiteralElement == null ? string.Empty : item.Template.StructuralTemplateOpeningLiteralElement.Text).Distinct();
						var allClosingLiteralElementSameStrings = _list.Select(item => item.Template.StructuralTemplateClosingLiteralElement == null ? string.Empty : item.Template.StructuralTemplateClosingLiteralElement.Text).Distinct();

						var openingLiteralsAreEquals = allOpeningLiteralElementSameStrings.Count() == 1;
						var closingLiteralsAreEquals = allClosingLiteralElementSameStrings.Count() == 1;

						if (openingLiteralsAreEquals && closingLiteralsAreEquals)
							return firstBracketingType;

						return TemplateBracketingType.None;
					}
					default:
					{
						return firstBracketingType;
					}
				}
			}
		}

		/// <summary>
		/// Opening literal of the first member's template with its font style. It is an empty
		/// literal with no font style when there is no common bracketing, no member or no opening
		/// element. Only the first template is read, because CommonBracketingType compares texts
		/// across members only for the two other-literal bracketing types.
		/// </summary>
		public LiteralTextUnit CommonOpeningLiteral
		{
			get
			{
				switch (CommonBracketingType)
				{
					case TemplateBracketingType.Unknown:
					case TemplateBracketingType.None:
					{
						return new LiteralTextUnit(string.Empty, null);
					}
				}

				if (_list == null || _list.Any() == false)
					return new LiteralTextUnit(string.Empty, null);

				var element = _list.First().Template.StructuralTemplateOpeningLiteralElement;
				if (element == null)
					return new LiteralTextUnit(string.Empty, null);

				return new LiteralTextUnit(element.Text, element.FontStyle);
			}
		}
		/// <summary>
		/// All over the list, so an empty group gives true while a null member or null template
		/// gives false.
		/// </summary>
		public bool CommonOpeningLiteralIsOnTemplateLevel
		{
			get
			{
				return _list.All(item => item != null && item.Template != null && item.Template.StructuralTemplateOpeningLiteralElementIsOnTemplateLevel);
			}
		}

		/// <summary>
		/// Same as CommonOpeningLiteral, but for the closing element of the first template.
		/// </summary>
		public LiteralTextUnit CommonClosingLiteral
		{
			get
			{
				switch (CommonBracketingType)
				{
					case TemplateBracketingType.Unknown:
					case TemplateBracketingType.None:
					{
						return new LiteralTextUnit(string.Empty, null);
					}
				}

				if (_list == null || _list.Any() == false)
					return new LiteralTextUnit(string.Empty, null);

				var element = _list.First().Template.StructuralTemplateClosingLiteralElement;
				if (element == null)
					return new LiteralTextUnit(string.Empty, null);

				return new LiteralTextUnit(element.Text, element.FontStyle);
			}
		}
		/// <summary>
		/// Same rule as the opening flag: true for an empty group, false if any member or its
		/// template is null.
		/// </summary>
		public bool CommonClosingLiteralIsOnTemplateLevel
		{
			get
			{
				return _list.All(item => item != null && item.Template != null && item.Template.StructuralTemplateClosingLiteralElementIsOnTemplateLevel);
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Appends without checks, so citations that RangifyHindranceDetected would keep apart can
		/// still be added directly.
		/// </summary>
		public void Add(PlaceholderCitation placeholderCitation)
		{
			_list.Add(placeholderCitation);
		}

		public void AddRange(IEnumerable<PlaceholderCitation> placeholderCitations)
		{
			_list.AddRange(placeholderCitations);
		}

		/// <summary>
		/// Returns null for an empty group instead of throwing; the collapsing properties turn that
		/// null into None.
		/// </summary>
		public PlaceholderCitation GetFirstCitation()
		{
			if (_list == null || _list.Any() == false)
				return null;

			return _list.First();
		}

		public PlaceholderCitation GetLastCitation()
		{
			if (_list == null || _list.Any() == false)
				return null;

			return _list.Last();
		}

		/// <summary>
		/// Writes each non-null member's text followed by a line break, and puts a single space
		/// before the next member's text; an empty group gives an empty string.
		/// </summary>
		public override string ToString()
		{
			if (_list == null || _list.Count() == 0)
				return string.Empty;

			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < _list.Count(); i++)
			{
				var item = _list.ElementAt(i);

				if (item != null)
				{
					sb.AppendLine(item.ToString());
					if (i < _list.Count() - 1)
						sb.Append(" ");
				}
			}

			string result = sb.ToString();

			if (string.IsNullOrEmpty(result) == false)
				return result;

			return string.Empty;
		}

		/// <summary>
		/// Grouping is lazy and nothing runs until the result is enumerated. Citations that are
		/// null, lack an entry or reference, or are bibliography-only are skipped. Each remaining
		/// citation is compared only with the last citation of the open group, so membership is
		/// decided pair by pair along the chain. Example: A and B with the same persons in
		/// name–year templates, followed by C with a bibliography-index template, give the groups
		/// [A, B] and [C]. If no citation qualifies, no group is yielded.
		/// </summary>
		public static IEnumerable<PlaceholderCitationRange> Rangify(IEnumerable<PlaceholderCitation> placeholderCitations, CitationStyle citationStyle)
		{
			PlaceholderCitationRange currentRange = null;

			foreach (var placeholderCitation in placeholderCitations)
			{
				if (placeholderCitation == null)
					continue;

				if (placeholderCitation.Entry == null)
					continue;

				if (placeholderCitation.Reference == null)
					continue;

				if (placeholderCitation.BibOnly)
					continue;

				if (currentRange == null || currentRange.Count() == 0)
				{
					currentRange = new PlaceholderCitationRange(placeholderCitation);
					continue;
				}

				var lastCitation = currentRange.GetLastCitation();
				if (lastCitation == null)
				{
					currentRange.Add(placeholderCitation);
					continue;
				}

				// On a break, the open group is yielded as a new range holding the same citations,
				// and the breaking citation opens the next group.
				if (RangifyHindranceDetected(placeholderCitation, lastCitation, citationStyle))
				{
					var finishedRange = new PlaceholderCitationRange(currentRange);
					currentRange = new PlaceholderCitationRange(placeholderCitation);
					yield return finishedRange;
					continue;
				}

				currentRange.Add(placeholderCitation);
			}

			// Catch last range
			if (currentRange != null)
				yield return currentRange;
		}

		/// <summary>
		/// Returns true when current may not join the group that ends with previous. The checks run
		/// in order and the first that fails decides: rule set, structure type (Other and the
		/// outside-parentheses page-range type never join), bracketing, and where the opening and
		/// closing literals sit.
		/// </summary>
		private static bool RangifyHindranceDetected(PlaceholderCitation current, PlaceholderCitation previous, CitationStyle citationStyle)
		{
			if (current.RuleSetTypeResolved != previous.RuleSetTypeResolved)
				return true;

			if (current.Template.StructureType == TemplateStructureType.Other)
				return true;

			if (current.Template.StructureType != previous.Template.StructureType)
				return true;

			// Note: Don't Rangify: (, 2007, Preface, pp. 12, 13 ;, 2007, Preface, pp. 22, 23)

			if (current.Template.StructureType == TemplateStructureType.PersonYearQuotationPageRangeOutsideParentheses)
				return true;

			if (current.Template.BracketingType != previous.Template.BracketingType)
				return true;

			if (current.Template.StructuralTemplateOpeningLiteralElementIsOnTemplateLevel != previous.Template.StructuralTemplateOpeningLiteralElementIsOnTemplateLevel)
				return true;

			if (current.Template.StructuralTemplateClosingLiteralElementIsOnTemplateLevel != previous.Template.StructuralTemplateClosingLiteralElementIsOnTemplateLevel)
				return true;

			// Prefixes and suffixes come from the style when one is given, otherwise from the
			// entry's own fields. A prefix on previous with none on current still joins, so a
			// group may start with a prefixed citation followed by unprefixed ones. A prefix
			// appearing on current, or a different one, breaks the group.
			var currentPrefix = citationStyle != null ? current.Entry.GetPrefixResolved(citationStyle) : current.Entry.Prefix;
			var previousPrefix = citationStyle != null ? previous.Entry.GetPrefixResolved(citationStyle) : previous.Entry.Prefix;

			if (string.IsNullOrEmpty(currentPrefix) == false && string.IsNullOrEmpty(previousPrefix))
				return true;

			if (string.IsNullOrEmpty(currentPrefix) == false && string.IsNullOrEmpty(previousPrefix) == false && currentPrefix != previousPrefix)
				return true;

			// Suffixes must match exactly, and an empty suffix equals only another empty one, so a
			// suffix on one side alone breaks the group.
			var currentSuffix = citationStyle != null ? current.Entry.GetSuffixResolved(citationStyle) : current.Entry.Suffix;
			var previousSuffix = citationStyle != null ? previous.Entry.GetSuffixResolved(citationStyle) : previous.Entry.Suffix;

			if (string.IsNullOrEmpty(currentSuffix) == false && string.IsNullOrEmpty(previousSuffix))
				return true;

			if (string.IsNullOrEmpty(currentSuffix) == false && string.IsNullOrEmpty(previousSuffix) == false && currentSuffix != previousSuffix)
				return true;

			if (string.IsNullOrEmpty(currentSuffix) == true && string.IsNullOrEmpty(previousSuffix) == false)
				return true;

			// Name–year citations join only when both references hold non-empty person lists, read
			// through each template's person field, that are equal element by element in the same
			// order.
			if (current.Template.StructureType == TemplateStructureType.PersonYear && previous.Template.StructureType == TemplateStructureType.PersonYear ||
				current.Template.StructureType == TemplateStructureType.PersonYearInParentheses && previous.Template.StructureType == TemplateStructureType.PersonYearInParentheses)
			{
				var currentKey = current.Template.StructuralPersonFieldElement.PropertyId;
				var previousKey = previous.Template.StructuralPersonFieldElement.PropertyId;

				var currentPersons = current.Reference.GetValue(currentKey) as IList<Person>;
				var previousPersons = previous.Reference.GetValue(previousKey) as IList<Person>;

				if (currentPersons == null || currentPersons.Count == 0)
					return true;

				if (previousPersons == null || previousPersons.Count == 0)
					return true;

				if (currentPersons.SequenceEqual(previousPersons) == false)
					return true;

				var currentTextUnits = current.Template.StructuralPersonFieldElement.ComponentPart.GetTextUnits(current, current.Template);
				var previousTextUnits = previous.Template.StructuralPersonFieldElement.ComponentPart.GetTextUnits(previous, previous.Template);

				// If neither side has person text, two year-only citations still join; if only one
				// side lacks person text, they break.
				if (currentTextUnits == null && previousTextUnits == null)
				{
					if (current.YearOnly && previous.YearOnly)
						return false;
				}

				if (currentTextUnits == null || previousTextUnits == null)
					return true;

				// When the person lists match and both sides have person text, the citations are
				// kept together.
				var currentOutput = currentTextUnits.ToString();
				var previousOutput = previousTextUnits.ToString();
				if (currentOutput != previousOutput)
					return false;
			}

			// Bibliography-index citations need the same index type. Main indices must follow one
			// another exactly: previous must equal current minus 1, so 4 then 5 joins but 4 then 6
			// breaks. Sub-indices must share one main index, but gaps between them are allowed
			// here.
			if (current.Template.StructureType == TemplateStructureType.IndexInBibliography && previous.Template.StructureType == TemplateStructureType.IndexInBibliography)
			{
				var currentIndex = current.CitationManager.BibliographyCitations.IndexInBibliographyOf(current.Reference);
				var previousIndex = previous.CitationManager.BibliographyCitations.IndexInBibliographyOf(previous.Reference);

				var currentType = currentIndex.Type;
				var previousType = previousIndex.Type;

				if (currentType != previousType)
					return true;

				if (currentType == IndexInBibliographyType.MainIndex && previousType == IndexInBibliographyType.MainIndex && previousIndex != currentIndex - 1)
					return true;

				if (currentType == IndexInBibliographyType.SubIndex && previousType == IndexInBibliographyType.SubIndex && currentIndex.MainIndex != previousIndex.MainIndex)
					return true;

				// A citation whose template has a quotation page-range field and whose start page
				// renders as non-empty text breaks the group, on either side.
				if (current.Template.StructuralQuotationPageRangeFieldElement != null)
					if (string.IsNullOrEmpty(current.PageRange.StartPage.ToString()) == false)
						return true;

				if (previous.Template.StructuralQuotationPageRangeFieldElement != null)
					if (string.IsNullOrEmpty(previous.PageRange.StartPage.ToString()) == false)
						return true;
			}

			// Citation-key citations join only when both references hold the same non-empty key
			// string under each template's key property.
			if (current.Template.StructureType == TemplateStructureType.CitationKey && previous.Template.StructureType == TemplateStructureType.CitationKey)
			{
				var currentConcreteCitationKey = current.Reference.GetValue(current.Template.StructuralCitationKeyElement.PropertyId) as string;
				var previousConcreteCitationKey = previous.Reference.GetValue(previous.Template.StructuralCitationKeyElement.PropertyId) as string;

				if (string.IsNullOrEmpty(currentConcreteCitationKey) || string.IsNullOrEmpty(previousConcreteCitationKey))
					return true;
				if (currentConcreteCitationKey != previousConcreteCitationKey)
					return true;
			}

			// Citations that pass every check join the open group.
			return false;
		}

		#endregion

		#region Private Methods

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _list.GetEnumerator();
		}

		/// <summary>
		/// Both enumerators come straight from the list, so adding to the group during enumeration
		/// throws, as with any List.
		/// </summary>
		public IEnumerator<PlaceholderCitation> GetEnumerator()
		{
			return _list.GetEnumerator();
		}

		#endregion
	}
}
