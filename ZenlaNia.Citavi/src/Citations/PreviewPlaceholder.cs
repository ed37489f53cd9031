using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Citavi.Citations
{
	public class PreviewPlaceholder : Placeholder
	{
		#region Constructors

		public PreviewPlaceholder()
		{
		}

		public PreviewPlaceholder(PreviewPlaceholderEntry entry)
		{
		}

		#endregion Constructors

		#region Properties

		public List<PreviewPlaceholderEntry> Entries { get; set; }

		private List<PreviewPlaceholderEntry> _entriesSorted;
		/// <summary>
		/// Lazily copies Entries on first read, so Entries must be set before this is first read;
		/// afterwards the copy only changes through SortEntries.
		/// </summary>
		public List<PreviewPlaceholderEntry> EntriesSorted
		{
			get
			{
				if (_entriesSorted == null)
				{
					_entriesSorted = new List<PreviewPlaceholderEntry>(Entries);
				}

				return _entriesSorted;
			}
		}

		public override int FootnoteIndex { get; set; }

		public override string FootnoteReference { get; set; }

		public string Id { get; set; }

		public int IndexForSorting { get; set; }

		public override bool IsEndOfFootnote { get; set; }

		public override bool IsPartOfCaption { get; }

		public override bool IsInsideBrackets => false;

		public override bool IsInsideParentheses => false;

		public override bool IsInsideSlashes => false;

		/// <summary>
		/// True only when every entry has a reference; an empty entry list counts as ready.
		/// </summary>
		public override bool IsReady
		{
			get
			{
				return Entries.TrueForAll(item => item.Reference != null);
			}
		}

		/// <summary>
		/// Used exclusively for preview placeholders. A flag for the callback which causes the word add-in to set the character formatting according to auto letter casing for footnote citations.
		/// </summary>
		public bool NeedsCharacterCasingFor_FootnoteCitation_Always { get; set; }

		/// <summary>
		/// Used exclusively for preview placeholders. A flag for the callback which causes the word add-in to set the character formatting according to auto letter casing at the beginning for footnote citations.
		/// </summary>
		public bool NeedsCharacterCasingFor_FootnoteCitation_StartOnly { get; set; }

		/// <summary>
		/// Used exclusively for preview placeholders. A flag for the callback which causes the word add-in to set the character formatting according to auto letter casing for in-text citations.
		/// </summary>
		public bool NeedsCharacterCasingFor_InTextCitation { get; set; }

		public override Publication Publication => null;

		public override int PageInPublication { get; set; }

		public override int ParagraphRangeStart { get; set; }

		public int SectionNumber { get; set; }

		public StoryRangeType StoryType { get; set; }

		public override StoryRangeType StoryRangeType
		{
			get
			{
				return StoryType;
			}
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Preview placeholders are never written into a document, so emitting one always throws.
		/// </summary>
		internal override void Emit()
		{
			throw new NotSupportedException();
		}

		public override IEnumerable<PlaceholderEntry> GetEntries()
		{
			return EntriesSorted.Cast<PlaceholderEntry>();
		}

		/// <summary>
		/// Both start-only capitalization modes share one flag; any other mode never needs casing.
		/// </summary>
		internal override bool NeedsCharacterCasingForFootnoteCitation(AutoFirstLetterCapitalization autoFirstLetterCapitalization)
		{
			switch (autoFirstLetterCapitalization)
			{
				case AutoFirstLetterCapitalization.Always:
					return NeedsCharacterCasingFor_FootnoteCitation_Always;

				case AutoFirstLetterCapitalization.StartTextInFootnotesForLiteralElements:
				case AutoFirstLetterCapitalization.StartTextInFootnotesForAllElements:
					return NeedsCharacterCasingFor_FootnoteCitation_StartOnly;

				default: return false;
			}
		}

		internal override bool NeedsCharacterCasingForInTextCitation()
		{
			return NeedsCharacterCasingFor_InTextCitation;
		}

		/// <summary>
		/// Rebuilds the sorted copy from Entries each time, so earlier sorting never carries over;
		/// with fewer than two entries the copy is left in original order.
		/// </summary>
		internal override void SortEntries(CitationStyle citationStyle)
		{
			var entries = EntriesSorted;
			entries.Clear();
			entries.AddRange(Entries);
			if (Entries.Count < 2) return;

			// Stays at order of appearance for story types other than body text and footnote, and
			// for any sort option not listed below.
			var sortOption = CitationStyleSortOption.OrderOfAppearance;
			switch (StoryRangeType)
			{
				case StoryRangeType.BodyText:
					switch (citationStyle.InTextCitationRuleSet.SortOption)
					{
						case CitationStyleSortOption.AuthorYearTitle:
							sortOption = CitationStyleSortOption.AuthorYearTitle;
							break;

						case CitationStyleSortOption.Custom:
							sortOption = CitationStyleSortOption.Custom;
							break;

						case CitationStyleSortOption.IndexInBibliography:
							sortOption = CitationStyleSortOption.IndexInBibliography;
							break;
					}
					break;

				case StoryRangeType.Footnote:
					switch (citationStyle.FootnoteRuleSet.SortOption)
					{
						case CitationStyleSortOption.AuthorYearTitle:
							sortOption = CitationStyleSortOption.AuthorYearTitle;
							break;

						case CitationStyleSortOption.Custom:
							sortOption = CitationStyleSortOption.Custom;
							break;

						case CitationStyleSortOption.IndexInBibliography:
							sortOption = CitationStyleSortOption.IndexInBibliography;
							break;
					}
					break;
			}

			//use original sorting
			if (sortOption == CitationStyleSortOption.OrderOfAppearance) return;

			//get a list of all references by their sort
			var references = new List<Reference>();

			switch (sortOption)
			{
				// Duplicates are dropped so each reference gets a single rank, taken from its
				// position in the bibliography.
				case CitationStyleSortOption.IndexInBibliography:
					//do not add a reference which is already member of the list
					var indexReferences = new List<Reference>();
					foreach (var entry in entries)
					{
						if (entry.Reference != null)
						{
							if (!indexReferences.Contains(entry.Reference))
							{
								indexReferences.Add(entry.Reference);
							}
						}
					}

					// IndexOf gives -1 for a reference absent from the bibliography, so such
					// references sort ahead of all listed ones. Without a publication there is no
					// bibliography, and the references keep their order of appearance.
					if (Publication != null)
						indexReferences.Sort((x, y) => Publication.CitationManager.BibliographyCitations.IndexOf(x).CompareTo(Publication.CitationManager.BibliographyCitations.IndexOf(y)));

					references.AddRange(indexReferences);

					break;
				case CitationStyleSortOption.AuthorYearTitle:
				case CitationStyleSortOption.Custom:
					//do not add a reference which is already member of the list
					foreach (var entry in entries)
					{
						if (entry.Reference != null)
						{
							if (!references.Contains(entry.Reference))
							{
								references.Add(entry.Reference);
							}
						}
					}

					switch (sortOption)
					{
						case CitationStyleSortOption.AuthorYearTitle:
							references.Sort(ReferenceComparer.AuthorYearTitle);
							break;

						case CitationStyleSortOption.Custom:
							// Footnote and body text each carry their own custom sort properties;
							// for any other story type this stays null and the references keep
							// order of appearance.
							List<ZenlaNia.Collections.PropertySortDescriptor<Reference>> sortDescriptors = null;
							switch (StoryRangeType)
							{
								case StoryRangeType.BodyText:
									sortDescriptors = citationStyle.InTextCitationRuleSet.SortCustomProperties;
									break;

								case StoryRangeType.Footnote:
									sortDescriptors = citationStyle.FootnoteRuleSet.SortCustomProperties;
									break;
							}

							if (sortDescriptors != null)
							{
								references.Sort((x, y) =>
								{
									var compareResult = 0;
									foreach (ZenlaNia.Collections.PropertySortDescriptor<Reference> sortDescriptor in sortDescriptors)
									{
										// Descending properties flip the sign of the comparison.
										var multiplier = sortDescriptor.SortDirection == System.ComponentModel.ListSortDirection.Ascending ? 1 : -1;
										// Descriptors that are not reference property descriptors
										// are skipped and leave the current result unchanged.
										if (sortDescriptor.PropertyDescriptor is ZenlaNia.Citavi.Metadata.ReferencePropertyDescriptor propertyDescriptor)
										{
											compareResult = propertyDescriptor.Compare(x, y) * multiplier;
											if (compareResult != 0)
											{
												break; // all equal properties skipped so far are of no further interest
											}
										}
									}
									return compareResult;
								});
							}
							break;
					}
					break;
			}

			// Entries without a reference go last, keeping their original relative order; the rest
			// follow the rank of their reference, so entries sharing a reference stay together.
			entries.Sort((x, y) =>
			{
				if (x.Reference == null)
				{
					if (y.Reference == null) return Entries.IndexOf(x).CompareTo(Entries.IndexOf(y));
					else return 1;
				}
				else if (y.Reference == null) return -1;
				else return references.IndexOf(x.Reference).CompareTo(references.IndexOf(y.Reference));
			});
		}

		/// <summary>
		/// Sorts the current sorted copy in place and does not rebuild it from Entries first.
		/// </summary>
		internal override void SortEntries(Comparer<PlaceholderEntry> comparer)
		{
			if (EntriesSorted.Count < 2) return;

			EntriesSorted.Sort(comparer);
		}
		#endregion Methods
	}
}
