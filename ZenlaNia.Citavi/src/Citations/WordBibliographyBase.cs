/*
 * Turns a publication's bibliography into Word text units and can export a bibliography range to a
 * file. PrepareEmit loads the document's bibliography styles into a per-instance cache and adds an
 * optional heading. It then walks either the grouping tree or the flat list of bibliography
 * citations, appending units to one placeholder citation. It returns the result only when it
 * differs from the last one built or a reformat is forced. Subclasses supply the bibliography
 * type, its placeholders, the emit and export steps and the range test; the three classes after it
 * are plain field holders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Word;
using ZenlaNia.Citavi.WordAddIn.Interop;
using Document = Microsoft.Office.Interop.Word.Document;
using WdSaveFormat = Microsoft.Office.Interop.Word.WdSaveFormat;

namespace ZenlaNia.Citavi.Citations
{
	public abstract class WordBibliographyBase
	{
		#region Variables

		/// <summary>
		/// Maps each Citavi style kind to the document's Word style. LoadWordStyles fills it, and
		/// GetWordStyleName and the grouping captions read it; entries are only added, never
		/// removed.
		/// </summary>
		private Dictionary<CitaviUsedWordStyle, Style> _styles = new Dictionary<CitaviUsedWordStyle, Style>();

		#endregion Variables

		#region Properties

		/// <summary>
		/// Holds the last bibliography PrepareEmit returned; each new build is compared with it, so
		/// unchanged content yields null instead of a rewrite.
		/// </summary>
		public WordBibliographyCitation CachedWordBibliographyCitation { get; protected set; } = new WordBibliographyCitation();

		internal List<BibliographyCitation> CachedBibliographyCitation { get; set; } = new List<BibliographyCitation>();

		protected Document Document { get; set; }

		public WordPublication Publication { get; private set; }

		public abstract WordBibliographyType BibliographyType { get; }

		public abstract IEnumerable<WordPlaceholder> WordPlaceholders { get; }

		#endregion Properties

		#region Constructors

		/// <summary>
		/// The document is read from the publication once here; later changes to
		/// publication.Document are not followed.
		/// </summary>
		internal WordBibliographyBase(WordPublication publication)
		{
			Publication = publication;
			Document = publication.Document;
		}

		#endregion Constructors

		#region Methods

		internal abstract void Emit(WordBibliographyCitation citation);

		public abstract void Export(string path, WdSaveFormat wdSaveFormat);

		public abstract bool InRange(Range range);

		/// <summary>
		/// Maps a heading depth to a subheading style: 1 to 7 map to the matching level, and every
		/// other value, such as 0, 8 or 12, falls to BibliographySubheading8.
		/// </summary>
		private static CitaviUsedWordStyle GetCitaviUsedWordStyleByLevel(int level)
		{
			switch (level)
			{
				case 1:
					return CitaviUsedWordStyle.BibliographySubheading1;

				case 2:
					return CitaviUsedWordStyle.BibliographySubheading2;

				case 3:
					return CitaviUsedWordStyle.BibliographySubheading3;

				case 4:
					return CitaviUsedWordStyle.BibliographySubheading4;

				case 5:
					return CitaviUsedWordStyle.BibliographySubheading5;

				case 6:
					return CitaviUsedWordStyle.BibliographySubheading6;

				case 7:
					return CitaviUsedWordStyle.BibliographySubheading7;

				default:
					return CitaviUsedWordStyle.BibliographySubheading8;
			}
		}

		/// <summary>
		/// Copies the range into a new, hidden document, saves that in the given format (Word or PDF)
		/// and closes it again.
		/// </summary>
		protected void ExportRange(Range range, string path, WdSaveFormat wdSaveFormat)
		{
			if (range == null)
				throw new InvalidOperationException("The bibliography is not in the document.");

			// Type.Missing fills the optional COM arguments, and passing visible as false keeps
			// the new document hidden from the user.
			object missing = Type.Missing;
			object visible = false;
			var exportDocument = Document.Application.Documents.Add(ref missing, ref missing, ref missing, ref visible);

			try
			{
				// Missing start and end make the target the whole, still empty, new document.
				object start = missing;
				object end = missing;
				// Assigning FormattedText copies the text together with its formatting.
				exportDocument.Range(ref start, ref end).FormattedText = range.FormattedText;

				object fileName = path;
				object fileFormat = wdSaveFormat;
				exportDocument.SaveAs2(ref fileName, ref fileFormat);
			}
			finally
			{
				// This runs in finally, so the hidden document is closed even when copying or
				// saving throws; it is closed without saving because SaveAs2 has already written
				// the file or failed.
				object saveChanges = false;
				exportDocument.Close(ref saveChanges, ref missing, ref missing);
			}
		}

		/// <summary>
		/// The local name of a Word style the bibliography uses; null if the document does not have it.
		/// </summary>
		private string GetWordStyleName(CitaviUsedWordStyle citaviUsedWordStyle)
		{
			return _styles.TryGetValue(citaviUsedWordStyle, out var style) ? style?.NameLocal : null;
		}

		/// <summary>
		/// Looks up, once per bibliography, the document's styles for the heading, the entries and the
		/// eight subheading levels. Styles the document does not give are left out.
		/// </summary>
		private void LoadWordStyles()
		{
			// Ten kinds in all: entry, heading and subheading levels 1 to 8, where level 8 reaches
			// BibliographySubheading8 through the default case.
			var citaviUsedWordStyles = new List<CitaviUsedWordStyle> { CitaviUsedWordStyle.BibliographyEntry, CitaviUsedWordStyle.BibliographyHeading };
			for (var level = 1; level <= 8; level++)
				citaviUsedWordStyles.Add(GetCitaviUsedWordStyleByLevel(level));

			foreach (var citaviUsedWordStyle in citaviUsedWordStyles)
			{
				// Kinds already cached are skipped, so repeated PrepareEmit calls run the macro
				// only for styles not found before. A kind for which the macro returned null is
				// asked for again on the next call.
				if (_styles.ContainsKey(citaviUsedWordStyle))
					continue;

				// The style kind is passed to the macro as its integer value.
				var style = VBABridge.RunMacro<Style>(Document, WordMacro.GetWordStyleByUsedCitaviWordStyle, (int)citaviUsedWordStyle);
				if (style != null)
					_styles[citaviUsedWordStyle] = style;
			}
		}

		/// <summary>
		/// Builds the bibliography to write: for the document's main bibliography the style's heading,
		/// then all entries of the citation manager in one placeholder citation, under their group
		/// captions when a grouping is active. Returns null when there is nothing to write: for the
		/// empty pseudo bibliography, or when the result equals the one last written and no reformat is
		/// forced.
		/// </summary>
		internal WordBibliographyCitation PrepareEmit(bool forceReformat, bool withHyperlinks)
		{
			if (BibliographyType == WordBibliographyType.None)
				return null;

			var citationManager = Publication.CitationManager;
			var ruleSet = Publication.CitationStyle.BibliographyRuleSet;

			// Styles must be loaded before the heading and the grouping captions read them from
			// the cache.
			LoadWordStyles();

			var bibliographyCitation = new WordBibliographyCitation { BibliographyHeading = new WordTextUnit[0] };
			var placeholderCitation = new WordPlaceholderCitation { TextUnits = new WordTextUnit[0] };
			// Is true while the last thing added is a caption or an empty group, so a following
			// group without a caption adds no extra empty paragraph; it is shared by ref with
			// PrepareEmitGroupingResults.
			var followsCaption = false;

			// A section bibliography has its own heading in the document, ahead of its cross-reference.
			if (BibliographyType == WordBibliographyType.Default && ruleSet.InsertBibliographyHeading && !string.IsNullOrEmpty(ruleSet.BibliographyHeading))
			{
				var heading = new WordTextUnit();
				heading.Text = ruleSet.BibliographyHeading;
				heading.FontStyle.Name = GetWordStyleName(CitaviUsedWordStyle.BibliographyHeading);
				// The paragraph break after the heading text keeps the entries out of the
				// heading's paragraph.
				heading.InsertParagraphAfter = true;
				bibliographyCitation.AddHeadingTextUnit(heading);

				// An empty unit switches the following text back to the entry style after the heading.
				var entryStyleMarker = new WordTextUnit();
				entryStyleMarker.FontStyle.Name = GetWordStyleName(CitaviUsedWordStyle.BibliographyEntry);
				placeholderCitation.Add(entryStyleMarker);

				// Marks the heading as just written, so a first group without a caption does not
				// add a blank paragraph after it.
				followsCaption = true;
			}

			// Grouping is used only when both the grouping set and its results exist; otherwise
			// all bibliography citations go out as one flat list.
			if (citationManager.GroupingSet != null && citationManager.GroupingResults != null)
				PrepareEmitGroupingResults(citationManager.GroupingResults, placeholderCitation, withHyperlinks, ref followsCaption);
			else
				PrepareEmitBibliographyCitations(citationManager.BibliographyCitations, placeholderCitation, withHyperlinks);

			bibliographyCitation.AddPlaceholderCitation(placeholderCitation);

			// ContentEquals against the cache decides; with forceReformat the result is returned
			// even when it is unchanged.
			if (!forceReformat && CachedWordBibliographyCitation.ContentEquals(bibliographyCitation))
				return null;

			// The cache is replaced only when a result is returned, so a null return leaves it as
			// it was.
			CachedWordBibliographyCitation = bibliographyCitation;
			return bibliographyCitation;
		}

		/// <summary>
		/// Appends each citation's units to the placeholder citation. Each gets a list prefix for
		/// the rule set's list format, then the citation text or, for merged references, one
		/// sub-indexed block per merged reference, and a paragraph break separates citations. The
		/// optional callback receives each reference id, the plain prefix text and the plain full
		/// text.
		/// </summary>
		internal void PrepareEmitBibliographyCitations(IEnumerable<BibliographyCitation> citations, WordPlaceholderCitation placeholderCitation, bool withHyperlinks, Action<Guid, string, string> onCitationFormatted = null)
		{
			var ruleSet = Publication.CitationStyle.BibliographyRuleSet;


			// The count includes suppressed citations, and they still advance citationCount, so
			// the last-entry test below goes by position in the whole sequence.
			var totalCount = citations.Count();
			var citationCount = 0;
			foreach (var citation in citations)
			{
				//do not create a placeholder for suppressed bibliography citations
				if (citation.NoBib.GetValueOrDefault(false))
				{
					citationCount++;
					continue;
				}

				// The plain text of the list prefix, built alongside the formatted units for the
				// callback.
				var plainBibliographyCitation = string.Empty;

				switch (ruleSet.ListFormat)
				{
					case CitationStyleListFormat.OrderedList:
						var unrestrictedIndex = citation.IndexInBibliography.MainIndex;
						var indexInBibliography = NumeralSystemConverter.IntToString(unrestrictedIndex, ruleSet.MainIndexNumeralSystem, ruleSet.MainIndexMinimumLength,
														ruleSet.MainIndexFillMinimumLengthWith);

						// Leading text, number and trailing text are written only when the
						// converted number is not empty.
						if (!string.IsNullOrEmpty(indexInBibliography))
						{
							if (!string.IsNullOrEmpty(ruleSet.MainIndexLeadingText))
							{
								var leadingText = new WordTextUnit();
								leadingText.Text = ruleSet.MainIndexLeadingText;
								leadingText.MergeFontStyle(ruleSet.MainIndexLeadingTextFontStyle);
								placeholderCitation.Add(leadingText);
								plainBibliographyCitation += leadingText.Text;
							}

							var wordTextUnit = new WordTextUnit();
							wordTextUnit.Text = indexInBibliography;
							wordTextUnit.MergeFontStyle(ruleSet.MainIndexFontStyle);
							placeholderCitation.Add(wordTextUnit);
							plainBibliographyCitation += wordTextUnit.Text;

							if (!string.IsNullOrEmpty(ruleSet.MainIndexTrailingText))
							{
								var trailingText = new WordTextUnit();
								trailingText.Text = ruleSet.MainIndexTrailingText;
								trailingText.MergeFontStyle(ruleSet.MainIndexTrailingTextFontStyle);
								placeholderCitation.Add(trailingText);
								plainBibliographyCitation += trailingText.Text;
							}
						}

						// The segregating text is added for every ordered entry, even when the
						// number came out empty.
						var textUnit = new WordTextUnit();
						textUnit.Text = ruleSet.MainIndexSegregatingText;
						placeholderCitation.Add(textUnit);
						plainBibliographyCitation += textUnit.Text;

						break;

					case CitationStyleListFormat.UnorderedList:
						// In an unordered list the segregating text is written only together with
						// a non-empty leading text.
						if (!string.IsNullOrEmpty(ruleSet.UnorderedListLeadingText))
						{
							var leadingText = new WordTextUnit();
							leadingText.Text = ruleSet.UnorderedListLeadingText;
							placeholderCitation.Add(leadingText);
							plainBibliographyCitation += leadingText.Text;

							var segregatingText = new WordTextUnit();
							segregatingText.Text = ruleSet.UnorderedListSegregatingText;
							placeholderCitation.Add(segregatingText);
							plainBibliographyCitation += segregatingText.Text;
						}

						break;
				}

				// Merged references are written as one block each, numbered by a sub index, and
				// the citation itself is not written as a whole.
				if (citation.HasMergedReferences)
				{
					for (var i = 0; i < citation.MergedReferences.Count; i++)
					{
						var subIndexInBibliography = new TextUnitCollection();
						// With an Undefined sub-index numeral system the sub index stays empty,
						// and only the merged text is written.
						if (ruleSet.SubIndexNumeralSystem != NumeralSystem.Undefined)
						{
							if (!string.IsNullOrEmpty(ruleSet.SubIndexLeadingText))
							{
								subIndexInBibliography.Add(new LiteralTextUnit(ruleSet.SubIndexLeadingText, ruleSet.SubIndexLeadingTextFontStyle));
							}

							if (ruleSet.SubIndexHasRepeatedMainIndex)
							{
								// The repeated main index is citation.Index + 1, so a citation
								// with Index 1 is printed from the value 2 before minimum-length
								// filling.
								subIndexInBibliography.Add(new LiteralTextUnit(ruleSet.FillIndexNumberToMinimumLength(citation.Index + 1), ruleSet.SubIndexRepeatedMainIndexFontStyle));
								if (!string.IsNullOrEmpty(ruleSet.SubIndexTextAfterRepeatedMainIndex))
								{
									subIndexInBibliography.Add(new LiteralTextUnit(ruleSet.SubIndexTextAfterRepeatedMainIndex, ruleSet.SubIndexTextAfterRepeatedMainIndexFontStyle));
								}
							}

							// Sub numbers count from 1: the third merged reference gets 3 in the
							// sub-index numeral system.
							subIndexInBibliography.Add(new LiteralTextUnit(NumeralSystemConverter.IntToString(i + 1, ruleSet.SubIndexNumeralSystem), ruleSet.SubIndexFontStyle));

							if (!string.IsNullOrEmpty(ruleSet.SubIndexTrailingText))
							{
								subIndexInBibliography.Add(new LiteralTextUnit(ruleSet.SubIndexTrailingText, ruleSet.SubIndexTrailingTextFontStyle));
							}
						}

						var mergedReference = citation.MergedReferences[i];
						// A separate BibliographyCitation is built for each merged reference to
						// get its own text units.
						var mergedReferencedBibliographyCitation = new BibliographyCitation(Publication.CitationManager, mergedReference, false);

						var trailingTextUnit = new TextUnitCollection();
						// Every merged reference but the last ends with the multiple-entry
						// separator. A blank or whitespace-only separator uses GetTextUnits(true)
						// and appends the separator only if it is whitespace; a separator with
						// visible characters uses GetTextUnits(false) and is always appended. With
						// three merged references, the first two carry it.
						if (i < citation.MergedReferences.Count - 1)
						{
							var separator = ruleSet.MultipleEntrySeparator;
							if (string.IsNullOrEmpty(separator) || string.IsNullOrEmpty(separator.Trim()))
							{
								trailingTextUnit = mergedReferencedBibliographyCitation.GetTextUnits(true);
								if (!string.IsNullOrEmpty(separator)) trailingTextUnit.Add(new LiteralTextUnit(ruleSet.MultipleEntrySeparator, ruleSet.MultipleEntrySeparatorFontStyle));
							}
							else
							{
								trailingTextUnit = mergedReferencedBibliographyCitation.GetTextUnits(false);
								trailingTextUnit.Add(new LiteralTextUnit(ruleSet.MultipleEntrySeparator, ruleSet.MultipleEntrySeparatorFontStyle));
							}
						}
						else if (ruleSet.MultipleEntrySeparatorReplacesFinalCharacter &&
								 !string.IsNullOrEmpty(ruleSet.MultipleEntrySeparator))
						{
							// The last reference gets the separator only when the separator is set
							// to replace the final character and is not empty.
							trailingTextUnit = mergedReferencedBibliographyCitation.GetTextUnits(false);
							trailingTextUnit.Add(new LiteralTextUnit(ruleSet.MultipleEntrySeparator, ruleSet.MultipleEntrySeparatorFontStyle));
						}
						else
						{
							// Otherwise the last reference is written with GetTextUnits(true) and
							// no separator.
							trailingTextUnit = mergedReferencedBibliographyCitation.GetTextUnits(true);
						}
						// Both strings are built by joining the plain prefix with the string forms
						// of the collections.
						onCitationFormatted?.Invoke(
							mergedReference.Id,
							plainBibliographyCitation + subIndexInBibliography,
							plainBibliographyCitation + subIndexInBibliography + trailingTextUnit);

						// The sub index is added on its own so the hyperlink id can go on its
						// first unit.
						var textUnits = placeholderCitation.AddTextUnitCollection(subIndexInBibliography, Publication.IsRTLDocument, true);

						// When the sub-index call returns no units, as with an empty sub index,
						// this merged reference gets no hyperlink id.
						if (withHyperlinks) if ((textUnits?.Length ?? 0) > 0) textUnits[0].HyperlinkId = RangeUtility.CreateHyperlinkBookmarkId(mergedReference.Id.ToString());
						placeholderCitation.AddTextUnitCollection(trailingTextUnit, Publication.IsRTLDocument, true);
					}
				}
				else
				{
					var citationText = citation.GetTextUnits();
					onCitationFormatted?.Invoke(
						citation.Reference.Id, plainBibliographyCitation,
						plainBibliographyCitation + citationText);
					var textUnits = placeholderCitation.AddTextUnitCollection(citationText, Publication.IsRTLDocument, true);
					// Here the hyperlink id goes on the first unit of the citation text itself.
					if (withHyperlinks) if ((textUnits?.Length ?? 0) > 0) textUnits[0].HyperlinkId = RangeUtility.CreateHyperlinkBookmarkId(citation.Reference.Id.ToString());
				}

				// Every citation but the last in the sequence ends its paragraph: the break goes
				// on the last unit written, or on a new empty unit when there is none.
				if (citationCount < totalCount - 1)
				{
					if (placeholderCitation.TextUnits.Length != 0)
					{
						placeholderCitation.TextUnits[placeholderCitation.TextUnits.Length - 1].InsertParagraphAfter = true;
					}
					else
					{
						var paragraphMarker = new WordTextUnit();
						paragraphMarker.InsertParagraphAfter = true;
						placeholderCitation.Add(paragraphMarker);
					}
				}

				citationCount++;
			}
		}

		/// <summary>
		/// Walks the grouping tree depth-first. Each group gets an optional caption in the
		/// subheading style for its level, then its citations, then its subgroups, with
		/// followsCaption carried by ref across all levels.
		/// </summary>
		private void PrepareEmitGroupingResults(List<BibliographyGroupingResult> results, WordPlaceholderCitation placeholderCitation, bool withHyperlinks, ref bool followsCaption)
		{
			foreach (var result in results)
			{
				// A group without a caption gets only an empty paragraph, and none when it
				// directly follows a caption or an empty group.
				if (string.IsNullOrEmpty(result.Caption))
				{
					if (followsCaption == false)
					{
						var paragraphMarker = new WordTextUnit();
						paragraphMarker.InsertParagraphAfter = true;
						placeholderCitation.Add(paragraphMarker);
					}
				}
				else
				{
					var paragraphMarker = new WordTextUnit();
					// The caption uses the cached style for its level; for example, Level 3 gives
					// BibliographySubheading3. The indexer needs that style and the entry style to
					// have been found by LoadWordStyles.
					paragraphMarker.FontStyle.Name = _styles[GetCitaviUsedWordStyleByLevel(result.Level)].NameLocal;
					paragraphMarker.Text = result.Caption;
					paragraphMarker.InsertParagraphAfter = true;
					placeholderCitation.Add(paragraphMarker);

					// An empty unit in the entry style switches the group's entries back from the
					// caption style.
					paragraphMarker = new WordTextUnit();
					paragraphMarker.FontStyle.Name = _styles[CitaviUsedWordStyle.BibliographyEntry].NameLocal;
					placeholderCitation.Add(paragraphMarker);
				}

				var hasCitations = result.Citations.Any();
				// An empty group leaves followsCaption true, so a following group without a
				// caption adds no blank paragraph.
				followsCaption = !hasCitations;

				if (hasCitations)
				{
					PrepareEmitBibliographyCitations(result.Citations, placeholderCitation, withHyperlinks);
					// After the group's citations the last unit always gets a paragraph break,
					// closing the group, because PrepareEmitBibliographyCitations leaves the break
					// off its last entry.
					if (placeholderCitation.TextUnits != null && placeholderCitation.TextUnits.Length != 0)
					{
						placeholderCitation.TextUnits[placeholderCitation.TextUnits.Length - 1].InsertParagraphAfter = true;
					}
					else
					{
						var paragraphMarker = new WordTextUnit();
						paragraphMarker.InsertParagraphAfter = true;
						placeholderCitation.Add(paragraphMarker);
					}
				}

				if (result.HasResults)
				{
					// Subgroups are written after the group's own citations.
					PrepareEmitGroupingResults(result.Results, placeholderCitation, withHyperlinks, ref followsCaption);
				}
			}
		}
		#endregion Methods
	}

	public class WordBibliographyDetails
	{
		#region Variables

		public IEnumerable<WordBibliographyInfo> Bibliographies;

		public BackOffice.CitationSystem CitationSystem;

		public string CitationStyleName;

		#endregion Variables
	}

	public class WordBibliographyInfo
	{
		#region Variables

		public IEnumerable<WordBibliographyCitationInfo> BibliographyCitations;

		public string CrossReferenceText;

		public string Id;

		public int CrossRefStartIndex;

		#endregion Variables
	}

	public class WordBibliographyCitationInfo
	{
		#region Variables

		public string NumberInBibliography;

		public string FullCitation;

		public Guid ReferenceId;

		#endregion Variables
	}
}
