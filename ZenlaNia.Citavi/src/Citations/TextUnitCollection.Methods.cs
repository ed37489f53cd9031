/*
 * Extension methods that post-process lists of ITextUnit, the styled text fragments of a citation:
 * they append a closing character, capitalise the first letter, run string replacements,
 * title-case, clean text and reorder right-to-left spans. The replacement methods treat the list
 * as one continuous string and map character offsets back onto units by summing each unit's Text
 * length, editing, shrinking or removing units in place. ExecuteBidiReordering replaces every unit
 * with a BidiInfoTextUnit wrapper, and bookmark detection and casing preparation look through that
 * wrapper to its BaseTextUnit. TaggedTextToTextUnits builds units from tagged text through an
 * Aspose.Words document, while TextUnitsToTaggedText and TextUnitsToLiteralElements turn units
 * back into markup or literal elements. Font handling keeps a unit's FontStyle apart from its
 * TemporaryFontStyle and treats the ToggleAutomaticBold and ToggleAutomaticItalics flags as
 * markers rather than real styles.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Aspose.Words;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations.Html;
using ZenlaNia.Drawing;
using ZenlaNia.Globalization;
using ZenlaNia.WordProcessing;
using CharUnicodeInfo = ZenlaNia.Globalization.CharUnicodeInfo;
using Document = Aspose.Words.Document;
using FontStyle = ZenlaNia.Drawing.FontStyle;
using Run = Aspose.Words.Run;

namespace ZenlaNia.Citavi.Citations
{
	public static class TextUnitCollectionUtility
	{
		#region Properties

		/// <summary>
		/// Words and names that ToTitleCase writes exactly as listed, matched against whole tokens
		/// ignoring case; the list is built once, on first use.
		/// </summary>
		private static readonly Lazy<IEnumerable<string>> _defaultOutputAsStatedExpressions = new(() =>
		{
			//inspired by https://owl.purdue.edu/owl/research_and_citation/apa_style/apa_formatting_and_style_guide/general_format.html
			List<string> expressions = new()
				{
					"Monday",
					"Tuesday",
					"Wednesday",
					"Thursday",
					"Friday",
					"Saturday",
					"Sunday",
					"January",
					"February",
					"March",
					"April",
					"May",
					"June",
					"July",
					"August",
					"September",
					"October",
					"November",
					"December",
					"Austria",
					"Belgium",
					"Croatia",
					"Czech Republic",
					"Denmark",
					"Estonia",
					"Finland",
					"France",
					"Germany",
					"Greece",
					"Great Britain",
					"Hungary",
					"Iceland",
					"Ireland",
					"Italy",
					"Latvia",
					"Liechtenstein",
					"Lithuania",
					"Luxembourg",
					"Malta",
					"Netherlands",
					"Norway",
					"Poland",
					"Portugal",
					"Russia",
					"Slovakia",
					"Slovenia",
					"Spain",
					"Sweden",
					"Switzerland",
					"Turkey",
					"United Kingdom",
					"UK",
					"European Union",
					"European",
					"United Nations",
					"UN",
					"Canada",
					"Canadadian",
					"Japan",
					"Japanese",
					"US‐Japanese",
					"U",
					"US",
					"USA",
					"United States of America",
					"American",
					"Amsterdam",
					"Brussels",
					"Cologne",
					"Columbia",
					"Den Haag",
					"London",
					"Moscow",
					"Munich",
					"Paris",
					"Vienna",
					"Zurich",
					"AG",
					"ARD",
					"ZDF",
					"GmbH",
					"WDR",
					"Amazon",
					"Google",
					"Microsoft",
					"CEO",
					"CEOs",
					"CFO",
					"CSR",
					"DAX",
					"F&E",
					"I",
					"Inc",
					"Ltd",
					"MBA",
					"M&A",
					"M&As",
					"NASDAQ",
					"R&D",
					"VC",
					"VCs",
                    "De Facto",
                    "In Vitro"
                };
			//expressions must be sorted by it's length descending so that LINQ longest expressions are matching first! 
			expressions.Sort((x, y) => y.Length.CompareTo(x.Length));
			return expressions.AsEnumerable();
		});
		/// <summary>
		/// Words that ToTitleCase lowercases, unless an earlier rule (first token, after
		/// punctuation or after a quotation mark) capitalises them first.
		/// </summary>
		private static readonly Lazy<IEnumerable<string>> _defaultLowercaseParticles = new(() => new[] { "a", "an", "and", "as", "at", "but", "by", "down", "for", "from", "in", "into", "nor", "of", "on", "onto", "or", "over", "so", "the", "till", "to", "up", "via", "with", "yet" });
		#endregion

		internal static void AppendFinalCharacterSafe(this IList<ITextUnit> textUnits, char value) => AppendFinalCharacterSafe(textUnits, value.ToString());
		/// <summary>
		/// Appends value as a new regular literal unit unless the last unit with text, skipping
		/// bookmark units and empty texts, already ends in one of the listed punctuation marks or
		/// an ellipsis. Example: a last text "Smith" gets a new unit "." appended, "Smith." is left
		/// as is, and "Smith " counts as unpunctuated. If no unit has text, nothing is added.
		/// </summary>
		internal static void AppendFinalCharacterSafe(this IList<ITextUnit> textUnits, string value)
		{
			if (textUnits is null || !textUnits.Any()) return;
			for (var i = textUnits.Count - 1; i >= 0; i--)
			{
				var item = textUnits[i];
				if (item.IsBookmarkTextUnit()) continue;
				var textUnitText = item.Text;
				if (string.IsNullOrEmpty(textUnitText)) continue;
				switch (textUnitText[textUnitText.Length - 1])
				{
					case '!': case ',': case '.': case ':': case ';': case '?': case '…':
						return;
					default:
						textUnits.Add(new LiteralTextUnit(value, FontStyle.Regular));
						return;
				}
			}
		}
		/// <summary>
		/// Finds the first two units whose text is not blank and capitalises the first letter
		/// through ExecuteCharacterCasing only when the citation type, the citation's class and the
		/// style's AutoFirstLetterCapitalization setting agree. Exceptions inside each branch are
		/// reported to Telemetry and do not propagate.
		/// </summary>
		internal static void PrepareCharacterCasing(this IList<ITextUnit> textUnits, Citation citation)
		{
			#region Guard Clauses

			if (textUnits is null || !textUnits.Any()) return;

			#endregion

			ITextUnit firstPrintingUnit = null;
			ITextUnit secondPrintingUnit = null;

			int i;
			// The second printing unit is collected as well because ExecuteCharacterCasing falls
			// back to it when the first holds only punctuation and whitespace.
			for (i = 0; i < textUnits.Count; i++)
			{
				if (string.IsNullOrWhiteSpace(textUnits[i].Text)) continue;
				if (firstPrintingUnit is null)
				{
					firstPrintingUnit = textUnits[i];
					continue;
				}

				secondPrintingUnit = textUnits[i];
				break;
			}

			if (firstPrintingUnit is null) return;
			// Casing is applied to the wrapped BaseTextUnit rather than to a BidiInfoTextUnit
			// wrapper.
			firstPrintingUnit = firstPrintingUnit is BidiInfoTextUnit bidiInfoTextUnit ? bidiInfoTextUnit.BaseTextUnit : firstPrintingUnit;
			secondPrintingUnit = secondPrintingUnit != null && secondPrintingUnit is BidiInfoTextUnit bidiInfo2TextUnit ? bidiInfo2TextUnit.BaseTextUnit : secondPrintingUnit;

			switch (citation.CitationTypeInternal)
			{
				#region CitationTypeInternal.Bibliography

				// Bibliography entries are capitalised only under the Always setting; a citation
				// whose class does not match its type returns without change.
				case CitationTypeInternal.Bibliography:

					if (citation is not BibliographyCitation) return;
					try
					{
						if (citation.CitationStyle.AutoFirstLetterCapitalization == AutoFirstLetterCapitalization.Always)
						{
							ExecuteCharacterCasing(firstPrintingUnit, secondPrintingUnit);
						}
					}
					catch (Exception ex)
					{
						Telemetry.TrackException(ex);
					}
					break;

				#endregion

				#region CitationTypeInternal.Footnote

				// For footnotes the entry's Placeholder decides through
				// NeedsCharacterCasingForFootnoteCitation; under the literal-only setting the
				// first printing unit must also be a LiteralTextUnit or AffixTextUnit, so a
				// leading field value keeps its case.
				case CitationTypeInternal.Footnote:

					if (citation is not FootnoteCitation footnoteCitation) return;
					try
					{
						if (citation.CitationStyle.AutoFirstLetterCapitalization != AutoFirstLetterCapitalization.None)
						{
							if (footnoteCitation.Entry != null && footnoteCitation.Entry.Placeholder != null)
							{
								var setting = citation.CitationStyle.AutoFirstLetterCapitalization;
								switch (setting)
								{
									case AutoFirstLetterCapitalization.StartTextInFootnotesForLiteralElements:
										if ((firstPrintingUnit is LiteralTextUnit || firstPrintingUnit is AffixTextUnit) && footnoteCitation.Entry.Placeholder.NeedsCharacterCasingForFootnoteCitation(citation.CitationStyle.AutoFirstLetterCapitalization))
										{
											ExecuteCharacterCasing(firstPrintingUnit, secondPrintingUnit);
										}
										break;

									case AutoFirstLetterCapitalization.StartTextInFootnotesForAllElements:
									case AutoFirstLetterCapitalization.Always:
										if (footnoteCitation.Entry.Placeholder.NeedsCharacterCasingForFootnoteCitation(citation.CitationStyle.AutoFirstLetterCapitalization))
										{
											ExecuteCharacterCasing(firstPrintingUnit, secondPrintingUnit);
										}
										break;
								}
							}
						}
					}
					catch (Exception ex)
					{
						Telemetry.TrackException(ex);
					}
					break;

				#endregion

				#region CitationTypeInternal.InText

				// In-text citations are capitalised only under Always and only when the entry's
				// Placeholder asks for it; a missing Entry or Placeholder leaves the text
				// unchanged.
				case CitationTypeInternal.InText:

				{
					if (citation is not InTextCitation inTextCitation) return;
					try
					{
						switch (citation.CitationStyle.AutoFirstLetterCapitalization)
						{
							case AutoFirstLetterCapitalization.Always:
								if (inTextCitation.Entry != null)
								{
									if (inTextCitation.Entry.Placeholder != null)
									{
										if (inTextCitation.Entry.Placeholder.NeedsCharacterCasingForInTextCitation())
										{
											ExecuteCharacterCasing(firstPrintingUnit, secondPrintingUnit);
										}
									}
								}
								break;
						}
					}
					catch (Exception ex)
					{
						Telemetry.TrackException(ex);
					}
				}
				break;
					#endregion
			}
		}

		/// <summary>
		/// Skips leading punctuation and whitespace and stops at the first other character: a
		/// letter's position is passed to ToUppercase, while anything else, such as a digit, ends
		/// the search with no change. Example: "(smith" becomes "(Smith" and "2nd ed." is left
		/// alone. The second unit is searched the same way only when the whole first unit is
		/// punctuation or whitespace.
		/// </summary>
		internal static void ExecuteCharacterCasing(ITextUnit firstPrintingTextUnit, ITextUnit secondPrintingTextUnit)
		{
			for (int j = 0; j < firstPrintingTextUnit.Text.Length; j++)
			{
				if (!CharUnicodeInfo.IsPunctuation(firstPrintingTextUnit.Text[j], true) && !CharUnicodeInfo.IsWhitespace(firstPrintingTextUnit.Text[j]))
				{
					if (CharUnicodeInfo.IsLetter(firstPrintingTextUnit.Text[j]))
					{
						firstPrintingTextUnit.Text = firstPrintingTextUnit.Text.ToUppercase(j);
					}
					return;
				}
			}
			if (secondPrintingTextUnit is null) return;
			for (int k = 0; k < secondPrintingTextUnit.Text.Length; k++)
			{
				if (!CharUnicodeInfo.IsPunctuation(secondPrintingTextUnit.Text[k], true) && !CharUnicodeInfo.IsWhitespace(secondPrintingTextUnit.Text[k]))
				{
					if (CharUnicodeInfo.IsLetter(secondPrintingTextUnit.Text[k]))
					{
						secondPrintingTextUnit.Text = secondPrintingTextUnit.Text.ToUppercase(k);
					}
					return;
				}
			}
		}
		/// <summary>
		/// Applies each pair of the style's ReplacementsDictionary to the text of all units at
		/// once, so a key may span several units. Offsets are found in the collection's ToString
		/// and handed to ExecuteReplacement, which maps them back onto units.
		/// </summary>
		internal static void ExecuteReplacements(this IList<ITextUnit> textUnits, CitationStyle citationStyle)
		{
			foreach (var replacementsDictionaryItem in citationStyle.ReplacementsDictionary)
			{
				#region Ignore neutral replacements

				// A key equal to its value would change nothing, so the pair is skipped.
				if (replacementsDictionaryItem.Key.EqualsOrdinal(replacementsDictionaryItem.Value)) continue;

				#endregion

				var index = textUnits.ToString().IndexOf(replacementsDictionaryItem.Key, StringComparison.Ordinal);
				while (index != -1)
				{
					try
					{
						textUnits.ExecuteReplacement(replacementsDictionaryItem, index);
						// The next search starts just after the inserted value, so text produced
						// by the replacement is not searched again. Example: key "--" replaced by
						// "–" at offset 5 resumes the search at offset 6.
						index = textUnits.ToString().IndexOf(replacementsDictionaryItem.Key, index + replacementsDictionaryItem.Value.Length, StringComparison.Ordinal);
					}
					catch (Exception ex)
					{
						// A failed replacement is logged as a warning and abandons only the
						// current key; later pairs still run.
						Telemetry.TrackException(ex, severityLevel: SeverityLevel.Warning);
						break;
					}
				}
			}
		}
		/// <summary>
		/// Same algorithm as the overload above, for a dictionary passed in directly instead of the
		/// style's ReplacementsDictionary.
		/// </summary>
		internal static void ExecuteReplacements(this IList<ITextUnit> textUnits, Dictionary<string, string> replacementsDictionary)
		{
			foreach (var replacementsDictionaryItem in replacementsDictionary)
			{
				#region Ignore neutral replacements

				if (replacementsDictionaryItem.Key.EqualsOrdinal(replacementsDictionaryItem.Value)) continue;

				#endregion

				var index = textUnits.ToString().IndexOf(replacementsDictionaryItem.Key, StringComparison.Ordinal);
				while (index != -1)
				{
					try
					{
						textUnits.ExecuteReplacement(replacementsDictionaryItem, index);
						index = textUnits.ToString().IndexOf(replacementsDictionaryItem.Key, index + replacementsDictionaryItem.Value.Length, StringComparison.Ordinal);
					}
					catch (Exception ex)
					{
						Telemetry.TrackException(ex, severityLevel: SeverityLevel.Warning);
						break;
					}
				}
			}
		}
		/// <summary>
		/// Replaces the key occurrence that starts at index in the concatenated unit texts. Inside
		/// one unit the key is spliced in place; otherwise the first unit keeps its text before the
		/// key plus the value, units the key fully covers are removed and the last unit keeps only
		/// its text after the key.
		/// </summary>
		private static void ExecuteReplacement(this IList<ITextUnit> textUnits, KeyValuePair<string, string> keyValuePair, int index)
		{
			#region Find printed text unit (starting index)

			// counter ends as the number of characters in the units before unit i, the unit
			// holding offset index. Example: texts "ab", "cd--", "ef" and index 4 stop at i = 1
			// with counter 2.
			var counter = 0;
			var i = 0;
			while (counter + textUnits[i].Text.Length <= index)
			{
				counter += textUnits[i].Text.Length;
				i++;
			}

			#endregion

			var textUnit = textUnits[i];
			// Searching from the local offset finds the key when it lies entirely inside this
			// unit; -1 means it runs on into later units.
			var keyExistsInSameTextUnit = textUnit.Text.IndexOf(keyValuePair.Key, index - counter, StringComparison.Ordinal);
			if (keyExistsInSameTextUnit != -1)
			{
				textUnit.Text = $"{textUnit.Text.Substring(0, keyExistsInSameTextUnit)}{keyValuePair.Value}{textUnit.Text.Substring(keyExistsInSameTextUnit + keyValuePair.Key.Length)}";
				return;
			}

			i++;
			// index2 is the key's offset within the first unit, and length counts the key
			// characters covered so far.
			var index2 = index - counter;
			var otherTextUnits = new TextUnitCollection();
			{

				var length = textUnit.Text.Length - index2; // First length

				// Units that the key covers completely are collected in otherTextUnits; the loop
				// stops at the unit holding the key's last character.
				while (length + textUnits[i].Text.Length < keyValuePair.Key.Length)
				{
					otherTextUnits.Add(textUnits[i]);
					length += textUnits[i].Text.Length;
					i++;
				}

				var finalTextUnit = textUnits[i];
				// index3 is the number of characters of the final unit that follow the key.
				// Example: texts "ab-", "-", "-cd" with key "---" at index 2 give index2 = 2, one
				// middle unit "-" and index3 = 2, leaving "ab" plus the value and "cd".
				var index3 = finalTextUnit.Text.Length - (keyValuePair.Key.Length - length); // Second length

				// When the key starts at the unit's first character, the unit's text becomes the
				// value; with an empty value the unit is removed, except a bookmark, which stays
				// with empty text.
				if (index2 == 0)
				{
					if (string.IsNullOrEmpty(keyValuePair.Value) && !textUnit.IsBookmarkTextUnit())
					{
						textUnits.Remove(textUnit);
					}
					else
					{
						textUnit.Text = keyValuePair.Value;
					}
				}
				else
				{
					textUnit.Text = textUnit.Text.Substring(0, index2) + keyValuePair.Value;
				}
				// Bookmark units inside the key's range are kept so bookmarks survive the
				// replacement.
				foreach (var unit in otherTextUnits)
				{
					if (unit.IsBookmarkTextUnit()) continue;
					textUnits.Remove(unit);
				}
				// A final unit consumed up to its end is removed unless it is a bookmark.
				if (index3 == 0 && !finalTextUnit.IsBookmarkTextUnit())
				{
					textUnits.Remove(finalTextUnit);
					return;
				}
				finalTextUnit.Text = finalTextUnit.Text.Substring(finalTextUnit.Text.Length - index3);
			}
		}
		/// <summary>
		/// Splits units into runs of one writing direction, sets Bidi on right-to-left spans and,
		/// when reverse is true, reverses the order of units within each span. The list is then
		/// refilled with BidiInfoTextUnit wrappers, so callers afterwards see wrappers instead of
		/// the original units.
		/// </summary>
		internal static void ExecuteBidiReordering(this IList<ITextUnit> textUnits, bool reverse)
		{
			if (textUnits is null) return;
			var bidiInfoTextUnits = new List<BidiInfoTextUnit>(textUnits.Count);
			foreach (var textUnit in textUnits)
			{
				// A unit with a single direction group is wrapped unchanged; with several groups
				// it is replaced by one new unit per group, copying its font, highlight and origin
				// properties.
				var bidiGroups = textUnit.Text.GetBidiGroups();
				if (bidiGroups.Count == 1)
				{
					var bidiInfoTextUnit = new BidiInfoTextUnit(textUnit, bidiGroups[0].BidiCategorySimplified);
					bidiInfoTextUnits.Add(bidiInfoTextUnit);
				}
				else
				{
					#region Handle BookmarkTextUnit

					// A bookmark is kept as a neutral wrapper around the original unit, placed
					// before the pieces split from its text.
					if (textUnit is BookmarkTextUnit)
					{
						var bidiInfoTextUnit = new BidiInfoTextUnit(textUnit, BidiCategorySimplified.Neutral);
						bidiInfoTextUnits.Add(bidiInfoTextUnit);
					}

					#endregion

					foreach (var bidiGroup in bidiGroups)
					{
						ITextUnit itemTextUnit;
						// Pieces of a field value stay FieldTextUnits tied to the same
						// FieldElement; all other pieces become LiteralTextUnits carrying the
						// source LiteralElement when there is one.
						if (textUnit is FieldTextUnit fieldTextUnit)
						{
							itemTextUnit = new FieldTextUnit(fieldTextUnit.FieldElement, bidiGroup.Text);
						}
						else
						{
							var literalUnit = textUnit as LiteralTextUnit;
							itemTextUnit = new LiteralTextUnit(bidiGroup.Text) { LiteralElement = literalUnit?.LiteralElement };
						}
						itemTextUnit.FontName = textUnit.FontName;
						itemTextUnit.FontSize = textUnit.FontSize;
						itemTextUnit.FontStyle = textUnit.FontStyle;
						itemTextUnit.TemporaryFontStyle = textUnit.TemporaryFontStyle;
						itemTextUnit.HighlightColor = textUnit.HighlightColor;
						itemTextUnit.OriginComponentPart = textUnit.OriginComponentPart;
						itemTextUnit.OriginTemplate = textUnit.OriginTemplate;

						var bidiInfoTextUnit = new BidiInfoTextUnit(itemTextUnit, bidiGroup.BidiCategorySimplified);
						bidiInfoTextUnits.Add(bidiInfoTextUnit);
					}
				}
			}
			// rtlStart is the first unit of the open right-to-left span, or -1 when none is open;
			// rtlEnd is the exclusive end handed to SetBidiValue.
			var rtlStart = -1;
			var rtlEnd = -1;
			for (var i = 0; i < bidiInfoTextUnits.Count; i++)
			{
				switch (bidiInfoTextUnits[i].BidiCategorySimplified)
				{
					case BidiCategorySimplified.RightToLeft:
						if (rtlStart == -1)
						{
							rtlStart = i;
						}
						break;

					// A neutral unit stays inside the span when the next directional unit is
					// right-to-left again; otherwise it closes the span and stays outside it.
					// Example: categories L N R N R N L give one span covering units 2 to 4.
					case BidiCategorySimplified.Neutral:
						var nextInfo = bidiInfoTextUnits.FindNextUnambiguousDirection(i);
						if (nextInfo.HasValue)
						{
							switch (nextInfo.Value)
							{
								case BidiCategorySimplified.RightToLeft:
									continue;
							}
						}
						if (rtlStart != -1)
						{
							rtlEnd = i; //first neutral after rtl start
							bidiInfoTextUnits.SetBidiValue(rtlStart, rtlEnd, reverse);
						}
						rtlStart = -1;
						rtlEnd = -1;
						break;

					// A left-to-right unit closes an open span directly before itself.
					case BidiCategorySimplified.LeftToRight:
						if (rtlStart == -1) continue;
						rtlEnd = i;
						bidiInfoTextUnits.SetBidiValue(rtlStart, rtlEnd, reverse);
						rtlStart = -1;
						rtlEnd = -1;
						break;
				}
			}

			// A span still open at the end runs to the last unit. The exclusive end is the list
			// count, so the final unit is inside the span.
			if (rtlStart != -1 && rtlEnd == -1)
			{
				bidiInfoTextUnits.SetBidiValue(rtlStart, bidiInfoTextUnits.Count, reverse);
			}

			// The caller's list is refilled in place, so the same reference now holds the
			// reordered wrappers.
			textUnits.Clear();
			foreach (var textUnit in bidiInfoTextUnits.ConvertAll(item => (ITextUnit)item))
			{
				textUnits.Add(textUnit);
			}
		}
		/// <summary>
		/// Returns the direction of the first non-neutral unit after start, or null when only
		/// neutral units follow.
		/// </summary>
		private static BidiCategorySimplified? FindNextUnambiguousDirection(this List<BidiInfoTextUnit> bidiInfoTextUnits, int start)
		{
			for (var index = start + 1; index < bidiInfoTextUnits.Count; index++)
			{
				if (bidiInfoTextUnits[index].BidiCategorySimplified != BidiCategorySimplified.Neutral)
				{
					return bidiInfoTextUnits[index].BidiCategorySimplified;
				}
			}
			return null;
		}
		/// <summary>
		/// Returns the index of the first unit at or after startIndex whose font style has neither
		/// automatic toggle flag, or -1; units that do not implement IHasFontStyle are skipped.
		/// </summary>
		internal static int FindNextFontStyleIndex(this IList<ITextUnit> textUnits, int startIndex)
		{
			for (var i = startIndex; i < textUnits.Count; i++)
			{
				if (textUnits[i] is not IHasFontStyle textUnit) continue;
				if (textUnit.FontStyle.HasFlag(FontStyle.ToggleAutomaticBold)) continue;
				if (textUnit.FontStyle.HasFlag(FontStyle.ToggleAutomaticItalics)) continue;
				return i;
			}

			return -1;
		}
		/// <summary>
		/// True only for a non-null unit whose TemporaryFontStyle is set and is not exactly one
		/// automatic toggle; a toggle combined with other flags still counts.
		/// </summary>
		public static bool HasTemporaryFontStyle(this ITextUnit textUnit)
		{
			#region Guard Clauses

			if (textUnit is null) return false;
			if (textUnit.TemporaryFontStyle == 0) return false;
			if (textUnit.TemporaryFontStyle == FontStyle.ToggleAutomaticBold) return false;
			if (textUnit.TemporaryFontStyle == FontStyle.ToggleAutomaticItalics) return false;
			return true;

			#endregion
		}
		/// <summary>
		/// Matches the exact BookmarkTextUnit type, directly or as the BaseTextUnit of a bidi
		/// wrapper; subclasses do not match.
		/// </summary>
		private static bool IsBookmarkTextUnit(this ITextUnit textUnit)
		{
			#region Guard Clauses

			if (textUnit is null) return false;
			if (textUnit.GetType() == typeof(BookmarkTextUnit)) return true;
			return textUnit is BidiInfoTextUnit bidiInfoTextUnit && bidiInfoTextUnit.BaseTextUnit.GetType() == typeof(BookmarkTextUnit);

			#endregion
		}
		/// <summary>
	    /// Checks if the series of TextUnits contains text in italic font. Bookmarks and whitespaces are ignored.
		/// </summary>
		public static bool IsInItalics(this IEnumerable<ITextUnit> textUnits)
		{
			if (textUnits is null || !textUnits.Any()) return false;

			const FontStyle italic = FontStyle.Italic;
			// A unit counts when either FontStyle or TemporaryFontStyle has Italic, so a single
			// italic unit among regular ones makes the result true.
			var isItalicPredicate = new Func<ITextUnit, bool>(unit =>
			{
				if (unit.IsBookmarkTextUnit()) return false;
				if (string.IsNullOrWhiteSpace(unit.Text)) return false;
				return unit.FontStyle.HasFlag(italic) || unit.TemporaryFontStyle.HasFlag(italic);
			});

			if (textUnits.FirstOrDefault(isItalicPredicate) is null) return false;
			if (textUnits.LastOrDefault(isItalicPredicate) is null) return false;

			return true;
		}
		/// <summary>
		/// Replaces every unit's text with its Clean result for the given illegalCharacters,
		/// changing the units in place.
		/// </summary>
		public static void Clean(this IList<ITextUnit> textUnits, IllegalCharacters illegalCharacters)
		{
			foreach (var textUnit in textUnits)
			{
				textUnit.Text = textUnit.Text.Clean(illegalCharacters);
			}
		}

		/// <summary>
		/// Covers units from rtlStart up to but excluding rtlEnd; the order is reversed first, and
		/// then every position in the range gets Bidi set.
		/// </summary>
		private static void SetBidiValue(this List<BidiInfoTextUnit> bidiInfoTextUnits, int rtlStart, int rtlEnd, bool reverse)
		{
			if (reverse)
			{
				bidiInfoTextUnits.Reverse(rtlStart, rtlEnd - rtlStart);
			}

			for (var x = rtlStart; x < rtlEnd; x++)
			{
				bidiInfoTextUnits[x].Bidi = true;
			}
		}

		/// <summary>
		/// Text without tags becomes a single unit in defaultFontStyle; tagged text is parsed into
		/// an Aspose.Words document with hyperlinks stripped, and each run of each paragraph
		/// becomes one unit. A null or empty string yields an empty collection.
		/// </summary>
		public static TextUnitCollection TaggedTextToTextUnits(this IElement element, string taggedText, FontStyle defaultFontStyle = FontStyle.Regular)
		{
			var textUnits = new TextUnitCollection();
			if (string.IsNullOrEmpty(taggedText)) return textUnits;

			ITextUnit textUnit;
			var fieldElement = element as FieldElement;
			var literalElement = element as LiteralElement;

			if (!taggedText.HasTags())
			{
				// A FieldElement source yields a FieldTextUnit, a LiteralElement source a
				// LiteralTextUnit built from that element, and no element a plain literal unit.
				textUnit = fieldElement != null ? new FieldTextUnit(fieldElement, taggedText) :
					literalElement != null ? new LiteralTextUnit(literalElement) : (ITextUnit)new LiteralTextUnit(taggedText);
				textUnit.FontStyle = defaultFontStyle;
				textUnits.Add(textUnit);
			}
			else
			{
				var document = taggedText.TaggedTextToDocument();
				document.StripHyperlinks();

				var paragraphs = document.GetChildNodes(NodeType.Paragraph, true);

				var first = true;

				var hasFontFamilyTags = taggedText.HasFontFamilyTags();
				var hasFontSizeTags = taggedText.HasFontSizeTags();

				foreach (Paragraph paragraph in paragraphs)
				{
					if (first)
					{
						first = false;
					}
					else
					{
						// Paragraphs after the first are preceded by a "\r\n" literal unit, so two
						// paragraphs give the first one's runs, a line-break unit, then the second
						// one's runs.
						textUnits.Add(new LiteralTextUnit("\r\n", defaultFontStyle));
					}
					foreach (var run in paragraph.Runs)
					{
						textUnit = fieldElement != null ? new FieldTextUnit(fieldElement, run.Text) :
							literalElement != null ? new LiteralTextUnit(literalElement) : (ITextUnit)new LiteralTextUnit(run.Text);
						// defaultFontStyle is the unit's base style; formatting read from the run
						// is gathered separately into TemporaryFontStyle.
						textUnit.FontStyle = defaultFontStyle;
						var fontStyle = FontStyle.Regular;

						if (run.Font.Bold) fontStyle |= FontStyle.Bold;
						if (run.Font.Italic)
						{
							if ((fontStyle & FontStyle.Italic) == FontStyle.Italic)
							{
								fontStyle &= ~FontStyle.Italic;
							}
							else
							{
								fontStyle |= FontStyle.Italic;
							}
						}
						if (run.Font.StrikeThrough)
						{
							if ((fontStyle & FontStyle.Strikethrough) == FontStyle.Strikethrough)
							{
								fontStyle &= ~FontStyle.Strikethrough;
							}
							else
							{
								fontStyle |= FontStyle.Strikethrough;
							}
						}
						if (run.Font.Subscript)
						{
							if ((fontStyle & FontStyle.Subscript) == FontStyle.Subscript)
							{
								fontStyle &= ~FontStyle.Subscript;
							}
							else
							{
								fontStyle |= FontStyle.Subscript;
							}
						}
						if (run.Font.Superscript)
						{
							if ((fontStyle & FontStyle.Superscript) == FontStyle.Superscript)
							{
								fontStyle &= ~FontStyle.Superscript;
							}
							else
							{
								fontStyle |= FontStyle.Superscript;
							}
						}
						// Only single underlining maps to Underline; other underline kinds are
						// ignored.
						if (run.Font.Underline == Underline.Single)
						{
							if ((fontStyle & FontStyle.Underline) == FontStyle.Underline)
							{
								fontStyle &= ~FontStyle.Underline;
							}
							else
							{
								fontStyle |= FontStyle.Underline;
							}
						}
						if (run.Font.AllCaps)
						{
							if ((fontStyle & FontStyle.AllCaps) == FontStyle.AllCaps)
							{
								fontStyle &= ~FontStyle.AllCaps;
							}
							else
							{
								fontStyle |= FontStyle.AllCaps;
							}
						}
						if (run.Font.SmallCaps)
						{
							if ((fontStyle & FontStyle.SmallCaps) == FontStyle.SmallCaps)
							{
								fontStyle &= ~FontStyle.SmallCaps;
							}
							else
							{
								fontStyle |= FontStyle.SmallCaps;
							}
						}

						textUnit.TemporaryFontStyle = fontStyle;
						// Font name and size are set only when the tagged text carried such tags
						// and the run differs from Environment.DefaultFont; runs in the default
						// font leave these properties untouched.
						if (hasFontFamilyTags)
						{
							if (!run.Font.Name.Equals(Environment.DefaultFont.FontFamily.Name, StringComparison.OrdinalIgnoreCase))
							{
								textUnit.FontName = run.Font.Name;
							}
						}
						if(hasFontSizeTags)
						{
							if (!run.Font.Size.Equals(Environment.DefaultFont.SizeInPoints))
							{
								textUnit.FontSize = (float)run.Font.Size;
							}
						}

						textUnits.Add(textUnit);
					}
				}
			}
			return textUnits;
		}
		/// <summary>
		/// Produces one LiteralElement per unit in the given componentPart, keeping the text and
		/// origin attribute, plus the origin element when it is a FieldElement. TemporaryFontStyle
		/// is merged only when HasTemporaryFontStyle holds: Bold with temporary Italic gives Bold
		/// and Italic, while a temporary style of only ToggleAutomaticBold is dropped.
		/// </summary>
		public static List<LiteralElement> TextUnitsToLiteralElements(this IList<ITextUnit> textUnits, ComponentPart componentPart)
		{
			var literalElements = new List<LiteralElement>();

			foreach (var textUnit in textUnits)
			{
				var literalElement = new LiteralElement(componentPart, textUnit.Text)
				{
					FieldElement = textUnit.OriginIElement as FieldElement,
					Attribute = textUnit.OriginAttribute
				};

				if (textUnit.HasTemporaryFontStyle())
				{
					literalElement.FontStyle = textUnit.FontStyle | textUnit.TemporaryFontStyle;
				}
				else
				{
					literalElement.FontStyle = textUnit.FontStyle;
				}

				literalElements.Add(literalElement);
			}

			return literalElements;
		}
		/// <summary>
		/// Renders the units through HtmlBuilder and returns the raw markup string it produced.
		/// </summary>
		public static string TextUnitsToTaggedText(this IList<ITextUnit> textUnits)
		{
			var writer = new HtmlBuilder(false);
			writer.Emit(textUnits);
			return writer.RawString;
		}
		public static void ToTitleCaseAPA(this IEnumerable<ITextUnit> textUnits, IEnumerable<string> lowerCaseParticles = null, TitleCasingOfFullUppercaseWords convertFullUppercaseWords = TitleCasingOfFullUppercaseWords.Auto, IEnumerable<string> keepCasingExpressions = null)
		{
			#region Guard Clauses

			if (textUnits is null || !textUnits.Any()) return;

			#endregion

			lowerCaseParticles ??= new[] { "a", "an", "and", "as", "at", "but", "by", "down", "for", "from", "in", "into", "nor", "of", "on", "onto", "or", "over", "so", "the", "till", "to", "up", "via", "with", "yet" };

			var text = string.Empty;
			for (var i = 0; i < textUnits.Count(); i++)
			{
				text = textUnits.ElementAt(i).Text;
			}
		}
		 
		/// <summary>
		/// Title-cases the text of every unit in place, carrying word context across unit
		/// boundaries; unless given, the culture is en-US and the built-in particle and expression
		/// lists are used.
		/// </summary>
		public static void ToTitleCase(this IEnumerable<ITextUnit> textUnits, IEnumerable<string> lowerCaseParticles = null, TitleCasingOfFullUppercaseWords convertFullUppercaseWords = TitleCasingOfFullUppercaseWords.Auto, IEnumerable<string> outputAsStatedExpressions = null, CultureInfo culture = null)
		{
			#region Guard Clauses

			if (textUnits is null || !textUnits.Any()) return;

			#endregion

			#region Init default values

			culture ??= new CultureInfo("en-US");
			lowerCaseParticles ??= _defaultLowercaseParticles.Value;
			outputAsStatedExpressions ??= _defaultOutputAsStatedExpressions.Value;
			#endregion

			#region Prepare capitalization of all words

			var capitalizeAllCaseWords = false;
			var textUnitCollectionText = textUnits.ToString();
			// Auto treats input with no lowercase at all, such as "THE ART OF WAR", as all
			// capitals and sets the flag passed to ToUpperFirstLetter; Always and Never set the
			// flag directly.
			switch (convertFullUppercaseWords)
			{
				case TitleCasingOfFullUppercaseWords.Always:
					capitalizeAllCaseWords = true;
					break;
				case TitleCasingOfFullUppercaseWords.Never:
					capitalizeAllCaseWords = false;
					break;
				default: //TitleCasingOfFullUppercaseWords.Auto
					if (textUnitCollectionText.HasLowercase())
					{
						capitalizeAllCaseWords = false;
					}
					else
					{
						capitalizeAllCaseWords = true;
					}
					break;
			}

			#endregion

			// lastWord is the previous token and currentWord the one before it; both persist
			// across units. A token right after an apostrophe that follows a word is lowercased,
			// as in a possessive s.
			var currentWord = string.Empty;
			var lastWord = string.Empty;
			var nextConcatenationWord = string.Empty;

			IEnumerable<string> words = null;
			IEnumerable<string> nextConcatenationWords = null;


			for (int i = 0; i < textUnits.Count(); i++)
			{
				var text = textUnits.ElementAt(i).Text;
				var follow_text = i < textUnits.Count() - 1 ? textUnits.ElementAt(i + 1).Text : null;
				// Each unit's text is split into word, whitespace and punctuation tokens, keeping
				// listed expressions whole; from the second unit on, the split made when it was
				// the following unit is reused.
				words = i > 0 ? nextConcatenationWords : outputAsStatedExpressions != null && outputAsStatedExpressions.Any() ? text.SplitAndKeepWhitespaceAndPunctuation(outputAsStatedExpressions) : text.SplitAndKeepWhitespaceAndPunctuation();
				nextConcatenationWords = !string.IsNullOrEmpty(follow_text) ? outputAsStatedExpressions != null && outputAsStatedExpressions.Any() ? follow_text.SplitAndKeepWhitespaceAndPunctuation(outputAsStatedExpressions) : follow_text.SplitAndKeepWhitespaceAndPunctuation() : Enumerable.Empty<string>();

				var wordCounter = 0;
				text = string.Empty;
				foreach (var word in words)
				{
					wordCounter++;
					// The token after the current one, taken from the next unit when this is the
					// unit's last token, and null at the very end.
					nextConcatenationWord = wordCounter < words.Count() ? words.ElementAt(wordCounter) : nextConcatenationWords != null && nextConcatenationWords.Any() ? nextConcatenationWords.First() : null;

					// A token equal to a listed expression, ignoring case, is written in the
					// list's spelling, so "usa" becomes "USA"; the continue also skips the
					// lastWord and currentWord update for it.
					var outputAsStatedExpression = outputAsStatedExpressions != null ? outputAsStatedExpressions.FirstOrDefault(ex => ex.Equals(word, StringComparison.OrdinalIgnoreCase)) : null;
					if (!string.IsNullOrEmpty(outputAsStatedExpression))
					{
						text += outputAsStatedExpression;
						continue;
					}

					else if (wordCounter == 1 && i == 0)
					{
						// The very first token of the whole text is capitalised unless it is
						// punctuation, even if it is a particle such as "the".
						if (word.IsPunctuation(true))
						{
							text += word;
						}
						else
						{
							text += word.ToUpperFirstLetter(capitalizeAllCaseWords, culture);
						}
					}
					else if (word.IsPunctuation(true) || word.IsWhiteSpace())
					{
						text += word;
					}
					else if (word.Length == 1 && !string.IsNullOrEmpty(nextConcatenationWord) && nextConcatenationWord == ".")
					{
						// A single character followed by "." is taken as an initial and
						// capitalised, as in "j." within a name.
						text += word.ToUpperFirstLetter(capitalizeAllCaseWords, culture);
					}
					else if (lastWord.IsApostroph(true) && !currentWord.IsWhiteSpace() && !currentWord.IsQuotationMark() && !currentWord.IsPunctuationForTitleCasing())
					{
						// all s`
						text += word.ToLower(culture);
					}
					else if (lastWord.IsPunctuationForTitleCasing() || (!string.IsNullOrWhiteSpace(currentWord) && currentWord.IsPunctuationForTitleCasing() && string.IsNullOrWhiteSpace(lastWord)))
					{
						// A word directly after title-casing punctuation, or after such
						// punctuation and one whitespace token, is capitalised.
						text += word.ToUpperFirstLetter(capitalizeAllCaseWords, culture);
					}
					else if (lastWord.IsQuotationMark())
					{
						// A word directly after a quotation mark token is capitalised.
						text += word.ToUpperFirstLetter(capitalizeAllCaseWords, culture);
					}
					else if (lowerCaseParticles.Contains(word.ToLower(culture)))
					{
						// Listed particles are lowercased everywhere else, so "Of" becomes "of";
						// every remaining word gets an uppercase first letter.
						text += word.ToLower(culture);
					}
					else
					{
						text += word.ToUpperFirstLetter(capitalizeAllCaseWords, culture);
					}

					currentWord = lastWord;
					lastWord = word;
				}
				// The rebuilt text replaces the unit's text; unit count and order stay unchanged.
				textUnits.ElementAt(i).Text = text;
			}
		}
		/// <summary>
		/// Determines the font style of the text unit without the automatic toggle flags.
		/// Returns false if the text unit has no font style or its font style is only an automatic toggle.
		/// </summary>
		/// <param name="textUnit">The text unit to inspect; automatic toggle flags are removed from its font style.</param>
		/// <param name="applicableFontStyleInformation">The font style without automatic toggle flags; regular if false is returned.</param>
		internal static bool TryExtractApplicableFontStyleInformation(this ITextUnit textUnit, out FontStyle applicableFontStyleInformation)
		{
			applicableFontStyleInformation = FontStyle.Regular;

			if (textUnit is not IHasFontStyle hasFontStyle)
			{
				return false;
			}

			#region if the set fontStyle is a selected ToggleAutomatic action then we apply the default font style

			// A style that is exactly one toggle leaves the unit untouched and reports false with
			// Regular.
			if (hasFontStyle.FontStyle == FontStyle.ToggleAutomaticBold)
			{
				return false;
			}
			if (hasFontStyle.FontStyle == FontStyle.ToggleAutomaticItalics)
			{
				return false;
			}

            #endregion

            #region If the set fontStyle contains a ToggleAutomation then we remove this item before the comparison

            // Example: Bold with ToggleAutomaticItalics is reduced to Bold on the unit itself, and
            // Bold is returned with true.
            if (hasFontStyle.FontStyle.HasFlag(FontStyle.ToggleAutomaticBold))
			{
				hasFontStyle.FontStyle &= ~FontStyle.ToggleAutomaticBold;
			}
			if (hasFontStyle.FontStyle.HasFlag(FontStyle.ToggleAutomaticItalics))
			{
				hasFontStyle.FontStyle &= ~FontStyle.ToggleAutomaticItalics;
			}

			#endregion

			applicableFontStyleInformation = hasFontStyle.FontStyle;
			return true;
		}
    }
}
