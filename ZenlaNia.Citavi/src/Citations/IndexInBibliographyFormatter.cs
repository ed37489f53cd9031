/*
 * Turns bibliography index numbers into text units. A single index becomes optional literal text,
 * a formatted main number and an optional sub number with its own literals. A range is built by
 * formatting its start and end indexes with the style's range characters between them; for
 * sub-index ranges, the element's suppress flags are temporarily overridden and then restored. The
 * two Rangify methods group integers into consecutive runs, the second also sorting its input and
 * splitting short runs.
 */
using ZenlaNia.Drawing;
using System;
using System.Collections.Generic;

namespace ZenlaNia.Citavi.Citations
{
    /// <summary>
    /// Formats index in bibliography and index in text.
    /// </summary>
    public static class IndexInBibliographyFormatter
    {
        /// <summary>
        /// A main index of 0 yields an empty collection even when a sub index is set. The main part
        /// is written only if it is not suppressed and its numeral system is not None; the sub part
        /// only if SubIndex is positive, it is not suppressed and its system is not None. Example:
        /// index (3, 2) with both systems arabic and all literals empty gives the units "3" then
        /// "2".
        /// </summary>
        public static TextUnitCollection Format(IndexInBibliography index, IndexInBibliographyFieldElement element)
        {
            var result = new TextUnitCollection();


            var suppressMain = element.SuppressMainIndexOutput;
            var suppressSub = element.SuppressSubIndexOutput;

            if (index.MainIndex == 0)
                return result;

            if (!suppressMain && element.MainIndexNumberNumeralSystem != NumeralSystem.None)
            {
                // Text before number
                var beforeLiteral = element.MainIndexTextBeforeNumber;
                if (!string.IsNullOrEmpty(beforeLiteral.Text))
                    result.Add(beforeLiteral.GetLiteralTextUnit());

                // Number
                var numeralSystem = element.MainIndexNumberNumeralSystem;
                // The number becomes a FieldTextUnit linked to the element, in the element's
                // main-number font style. The literals around it use their own text units, and an
                // empty literal adds nothing.
                var tu = new FieldTextUnit(element, GetIndexFormatted(index.MainIndex, numeralSystem)) { FontStyle = element.MainIndexNumberFontStyle };
                result.Add(tu);

                // Text after number
                var afterLiteral = element.MainIndexTextAfterNumber;
                if (!string.IsNullOrEmpty(afterLiteral.Text))
                {
                    result.Add(afterLiteral.GetLiteralTextUnit());
                }
            }

            if (index.SubIndex > 0 && !suppressSub && element.SubIndexNumberNumeralSystem != NumeralSystem.None)
            {
                // Text between index parts
                var beforeLiteral = element.TextBetweenIndexParts;
                // TextBetweenIndexParts is added inside the sub-index block, so it appears only
                // when a sub number is written, even if the main part was suppressed.
                if (!string.IsNullOrEmpty(beforeLiteral.Text))
                    result.Add(beforeLiteral.GetLiteralTextUnit());

                // Text before number
                beforeLiteral = element.SubIndexTextBeforeNumber;
                if (!string.IsNullOrEmpty(beforeLiteral.Text))
                    result.Add(beforeLiteral.GetLiteralTextUnit());

                // Number
                var numeralSystem = element.SubIndexNumberNumeralSystem;
                var tu = new FieldTextUnit(element, GetIndexFormatted(index.SubIndex, numeralSystem)) { FontStyle = element.SubIndexNumberFontStyle };
                result.Add(tu);

                // Text after number
                var afterLiteral = element.SubIndexTextAfterNumber;
                if (!string.IsNullOrEmpty(afterLiteral.Text))
                {
                    result.Add(afterLiteral.GetLiteralTextUnit());
                }
            }

            return result;
        }
        /// <summary>
        /// Range types other than main-index and sub-index ranges fall through to an empty
        /// collection. With a null CitationStyle, no range characters are written, and the
        /// null-coalescing default suppresses sub numbers on full sub-index ranges.
        /// </summary>
        public static TextUnitCollection Format(IndexInBibliographyRange range, IndexInBibliographyFieldElement element)
        {
            var result = new TextUnitCollection();

            var style = element.CitationStyle;
            // True only when a style exists and its rule set is not set to Once. It later becomes
            // the suppress-main flag for the end of a sub-index range.
            var showManyCitationIndexes = style != null && style.InTextCitationRuleSet.ShowMainIndexNumbersInMultipleCitation != ShowMainIndexNumbersInMultipleCitation.Once;
            var suppressSubSepIndex = style?.InTextCitationRuleSet.SuppressSubIndexNumbersOnFullRange ?? true;

            if (range.RangeType == IndexInBibliographyRangeType.MainIndexRange)
            {
                // Start main index
                result.AddRange(Format(range.StartIndex, element));

                // The end index is added only when it differs from the start and from (0, 0);
                // otherwise the range prints as its start alone. Example: start 4, end 7 and range
                // characters "-" give "4", "-", "7".
                if (range.EndIndex != range.StartIndex && range.EndIndex != new IndexInBibliography(0, 0))
                {
                    // Rangify chars
                    var rangify = style?.InTextCitationRuleSet.RangifyMainIndexRangeCharacters;
                    if (!string.IsNullOrEmpty(rangify))
                    {
                        var rangifyFontStyle = style.InTextCitationRuleSet.RangifyMainIndexRangeCharactersFontStyle;
                        result.Add(new LiteralTextUnit(rangify, rangifyFontStyle));
                    }

                    // End main index
                    result.AddRange(Format(range.EndIndex, element));
                }
                return result;
            }

            if (range.RangeType == IndexInBibliographyRangeType.SubIndexRange)
            {
                // Quote is for example 4-8a, which is actually a full range,
                // thus show main_index only.
                if (range.IsFullSubIndexRange && suppressSubSepIndex)
                {
                    // The original flags are captured before the main-only override and put back
                    // afterwards, so the shared element is left as the caller had it.
                    var originalMainSetting = element.SuppressMainIndexOutput;
                    var originalSubSetting = element.SuppressSubIndexOutput;
                    element.SuppressMainIndexOutput = false;
                    element.SuppressSubIndexOutput = true;
                    result.AddRange(Format(range.StartIndex, element));
                    element.SuppressMainIndexOutput = originalMainSetting;
                    element.SuppressSubIndexOutput = originalSubSetting;
                    return result;
                }

                result.AddRange(Format(range.StartIndex, element));

                if (range.EndIndex != range.StartIndex && range.EndIndex != new IndexInBibliography(0, 0))
                {
                    // Rangify chars
                    var rangify = style?.InTextCitationRuleSet.RangifySubIndexRangeCharacters;
                    if (!string.IsNullOrEmpty(rangify))
                    {
                        var rangifyFontStyle = style.InTextCitationRuleSet.RangifySubIndexRangeCharactersFontStyle;
                        result.Add(new LiteralTextUnit(rangify, rangifyFontStyle));
                    }

                    var originalMainSetting = element.SuppressMainIndexOutput;
                    var originalSubSetting = element.SuppressSubIndexOutput;
                    // The end shows its main number only when showManyCitationIndexes is false,
                    // that is, with no style or with the rule set at Once. Its sub number is
                    // always enabled. Example with Once: start (4, 1) to end (4, 3) renders both
                    // numbers of the end index.
                    element.SuppressMainIndexOutput = showManyCitationIndexes;
                    element.SuppressSubIndexOutput = false;
                    result.AddRange(Format(range.EndIndex, element));
                    element.SuppressMainIndexOutput = originalMainSetting;
                    element.SuppressSubIndexOutput = originalSubSetting;
                }
            }
            return result;
        }

        private static string GetIndexFormatted(int index, NumeralSystem numeralSystem)
        {
            // None yields an empty string, and any value not listed falls to the decimal form used
            // for ArabicNumeral.
            switch (numeralSystem)
            {
                case NumeralSystem.None:
                    return string.Empty;
                case NumeralSystem.RomanNumber:
                    return NumeralSystemConverter.ToRomanNumber(index, false);
                case NumeralSystem.RomanNumberUpper:
                    return NumeralSystemConverter.ToRomanNumber(index, true);
                case NumeralSystem.Letters:
                    return NumeralSystemConverter.ToLetter(index, true);
                case NumeralSystem.LettersUpper:
                    return NumeralSystemConverter.ToLetter(index, false);
                case NumeralSystem.ArabicNumeral:
                default:
                    return index.ToString();
            }
        }

        /// <summary>
        /// Enumerate numbers list into discrete ranges
        /// </summary>
        /// <param name="numList">The int array to convert</param>
        /// <returns>An number range which contains an item1 as start and item2 as end of a range</returns>
        public static IEnumerable<Tuple<int, int>> Rangify(int[] numList)
        {
            // The input is not sorted, so only adjacent ascending steps of one are joined. [1, 2,
            // 3, 5, 7, 8] gives (1, 3), (5, 5), (7, 8); [3, 2] gives (3, 3), (2, 2); a duplicate
            // such as [2, 2] gives (2, 2) twice. An empty array yields nothing.
            Tuple<int, int> current = null;

            foreach (var n in numList)
            {
                if (current == null)
                {
                    current = Tuple.Create(n, n);
                }
                else if (current.Item2 == n - 1)
                {
                    current = Tuple.Create(current.Item1, n);
                }
                else
                {
                    yield return current;
                    current = Tuple.Create(n, n);
                }
            }

            // Flushes the last open run; current is still null here only for an empty array.
            if (current != null)
            {
                yield return current;
            }
        }

        /// <summary>
        /// Enumerate numbers list into discrete ranges
        /// </summary>
        /// <param name="numList">The int array to convert</param>
        /// <param name="minDelta">Minimum span a range must have; shorter ranges are returned as single numbers</param>
        /// <returns>An number range which contains an item1 as start and item2 as end of a range</returns>
        public static IEnumerable<Tuple<int, int>> Rangify(int[] numList, int minDelta)
        {
            // Sorts the caller's array in place. Because this is an iterator, the sort runs when
            // enumeration begins, not when Rangify is called.
            Array.Sort(numList);

            Tuple<int, int> currentRange = null;

            foreach (var number in numList)
            {
                if (currentRange == null)
                {
                    currentRange = Tuple.Create(number, number);
                }
                else if (currentRange.Item2 == number - 1)
                {
                    currentRange = Tuple.Create(currentRange.Item1, number);
                }
                else
                {
                    // A run whose span (end minus start) reaches minDelta stays a range; a shorter
                    // run is expanded into single-number tuples. Example with minDelta 2: [5, 1,
                    // 2, 3, 7, 8] sorts to [1, 2, 3, 5, 7, 8] and yields (1, 3), (5, 5), (7, 7),
                    // (8, 8).
                    if (currentRange.Item2 - currentRange.Item1 >= minDelta)
                    {
                        yield return currentRange;
                    }
                    else
                    {
                        for (int i = currentRange.Item1; i <= currentRange.Item2; i++)
                        {
                            yield return Tuple.Create(i, i);
                        }
                    }
                    currentRange = Tuple.Create(number, number);
                }
            }

            // Applies the same minDelta rule to the final run. With minDelta 0, every run stays
            // whole, matching the single-argument overload on sorted input.
            if (currentRange != null)
            {
                if (currentRange.Item2 - currentRange.Item1 >= minDelta)
                {
                    yield return currentRange;
                }
                else
                {
                    for (int i = currentRange.Item1; i <= currentRange.Item2; i++)
                    {
                        yield return Tuple.Create(i, i);
                    }
                }
            }
        }
    }
}
