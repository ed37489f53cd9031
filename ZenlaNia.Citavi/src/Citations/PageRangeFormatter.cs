/*
 * Turns the page range of any IHasPageRange object into text units for a formatted citation,
 * driven by the settings of a PageRangeFieldElement. Format first settles the numbering type,
 * which may be borrowed from the parent reference of a placeholder citation. It then settles the
 * output numeral system and whether the range is copied verbatim as entered. After that it sizes
 * the range and emits prefix, start page, separator, end page and suffix in order. Each lookup
 * helper walks the same settings grid: one branch per numbering type, with One-page and Two-page
 * overrides used only when their special-format flag is set, and Multi settings otherwise.
 * GetEndPageFormatted may shorten the end page to its trailing digits, and the
 * GetStartPageFormatted overloads render numbers in the chosen numeral system.
 */
using ZenlaNia.Drawing;
using System.Collections.Generic;

namespace ZenlaNia.Citavi.Citations
{
    /// <summary>
    /// Holds no state: every method is static and works only on its arguments, so calls can be made
    /// in any order.
    /// </summary>
    internal static class PageRangeFormatter
    {
        #region Methods

        /// <summary>
        /// Entry point for callers that have no placeholder citation at hand. When hasPageRange is
        /// itself a PlaceholderCitation it is passed on, so the three-argument overload can borrow
        /// the numbering type of its entry's reference. Any other object is formatted with a null
        /// placeholder, which keeps the range's own numbering type.
        /// </summary>
        public static TextUnitCollection Format(IHasPageRange hasPageRange, PageRangeFieldElement element)
        {
            if (hasPageRange is Citation citation && citation is PlaceholderCitation placeholderCitation)
            {
                return Format(hasPageRange, element, placeholderCitation);
            }
            else
            {
                return Format(hasPageRange, element, null);
            }
        }

        /// <summary>
        /// Emits units in the fixed order prefix, start page, separator, end page, suffix, and
        /// skips any literal that is null or has empty text. Every path returns a collection and
        /// never null. For an empty range that collection is empty.
        /// </summary>
        public static TextUnitCollection Format(IHasPageRange hasPageRange, PageRangeFieldElement element, PlaceholderCitation placeholderCitation)
        {          
            var textUnits = new TextUnitCollection();

            var pageRange = hasPageRange.PageRange;
            // An empty range produces no units at all, not even the prefix or suffix.
            if (pageRange == PageRange.Empty) return textUnits;

            // determine number type
            var numberingType = pageRange.NumberingType;

            // The range's own numbering type (page, column, paragraph, margin or other) is
            // replaced only when all of these hold: the flag is set, a placeholder was passed, its
            // entry and reference exist, and the reference type lists PageRange among its core
            // fields. If any one of them fails, the range's own type stays.
            if (hasPageRange.UseNumberingTypeOfParentDocument && placeholderCitation != null)
            {
                if (placeholderCitation.Entry != null && placeholderCitation.Entry.Reference != null)
                {
                    if (placeholderCitation.Entry.Reference.ReferenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.PageRange))
                    {
                        numberingType = placeholderCitation.Entry.Reference.PageRange.NumberingType;
                    }
                }
            }

            // Uses the numbering type settled above, but any numeral system it takes from the
            // range is read from hasPageRange's own range, even when the numbering type came from
            // the parent reference.
            var numeralSystem = GetNumeralSystem(element, numberingType, hasPageRange);


            // Both flags are keyed to the same numbering type, so the per-type
            // UseNumeralSystemOfReference flag drives both the numeral system above and this
            // verbatim decision.
            var useNumeralSystemOfReference = DetermineIfOutputAsEnteredRequested(element, numberingType, hasPageRange);
            var hasCustomNumeralSystem = DetermineIfInputAsEnteredRequested(hasPageRange);

            // asEntered is true only when the element defers to the range's numeral system for
            // this numbering type and the range itself is stored as AsEntered. Example:
            // PageUseNumeralSystemOfReference is true and the range's system is AsEntered, so the
            // result is a single unit holding OriginalString, with no prefix, separator or suffix.
            var asEntered = useNumeralSystemOfReference & hasCustomNumeralSystem;

            // A start page with no numeric value can be neither sized nor abbreviated. The range
            // is then output as prefix, the start page's PrettyString and suffix, all looked up at
            // Default size, which every helper maps to the Multi settings. The end page is not
            // output on this path.
            if (!pageRange.StartPage.Number.HasValue && !asEntered)
            {
                var output = GetPrefix(element, numberingType, PageRangeSize.Default);

                // prefix
                if (output != null && !string.IsNullOrEmpty(output.Text))
                    textUnits.Add(output.GetLiteralTextUnit());
                // start page

                // 1. StartPage
                var startPageTextUnit = new FieldTextUnit(element, pageRange.StartPage.PrettyString);
                // Start font style is looked up at Default size here too, so it always comes from
                // the Multi setting of the numbering type.
                startPageTextUnit.FontStyle = GetStartPageFontStyle(element, numberingType, PageRangeSize.Default);
                textUnits.Add(startPageTextUnit);

                // suffix
                output = GetSuffix(element, numberingType, PageRangeSize.Default);
                if (output != null && !string.IsNullOrEmpty(output.Text))
                    textUnits.Add(output.GetLiteralTextUnit());

                // Returns early so that the sizing and abbreviation below, which rely on a numeric
                // start page, never run for it.
                return textUnits;
            }

            // determine page range size
            var pageRangeSize = PageRangeSize.Default;
            // When asEntered, the size stays Default, so the verbatim unit below takes the Multi
            // start font style.
            if (!asEntered)
            {
                // With no end page the range counts as one page, whatever Count reports.
                if (pageRange.EndPage == PageNumber.Empty)
                {
                    pageRangeSize = PageRangeSize.One;
                }
                else
                {
                    // A Count of 1, 2 or 3 maps to One, Two or Three, and any other count keeps
                    // Default. The helpers only check One and Two, so Three and Default both
                    // select the Multi settings. Example: a Count of 2 with
                    // PageTwoHasSpecialFormat set uses the PageTwo prefix, separator, styles and
                    // suffix.
                    switch (pageRange.Count)
                    {
                        case 1:
                            pageRangeSize = PageRangeSize.One;
                            break;
                        case 2:
                            pageRangeSize = PageRangeSize.Two;
                            break;
                        case 3:
                            pageRangeSize = PageRangeSize.Three;
                            break;
                        default:
                            break;
                    }
                }
            }

            // prefix
            if (!asEntered)
            {
                // The prefix is looked up with the final size, so a one-page range can have its
                // own prefix when OneHasSpecialFormat is set.
                var output = GetPrefix(element, numberingType, pageRangeSize);
                if (output != null && !string.IsNullOrEmpty(output.Text))
                    textUnits.Add(output.GetLiteralTextUnit());
            }

            // start page
            if (asEntered)
            {
                // 1. StartPage
                var startPageTextUnit = new FieldTextUnit(element, pageRange.OriginalString);
                // OriginalString already carries the whole range, so this is the only unit. No
                // separator or end page is added, and the end font style is not applied.
                var startPageFontStyle = GetStartPageFontStyle(element, numberingType, pageRangeSize);
                startPageTextUnit.FontStyle = startPageFontStyle;
                textUnits.Add(startPageTextUnit);
            }
            else
            {
                // Regular output:

                // 1. StartPage
                var startPageTextUnit = new FieldTextUnit(element, GetStartPageFormatted(pageRange.StartPage, numeralSystem, asEntered));
                // The start page is converted to the numeral system resolved above. asEntered is
                // always false on this branch, so the PrettyString shortcut in
                // GetStartPageFormatted is skipped.
                var startPageFontStyle = GetStartPageFontStyle(element, numberingType, pageRangeSize);
                startPageTextUnit.FontStyle = startPageFontStyle;
                textUnits.Add(startPageTextUnit);

                // For a one-page range without special format, GetNumberingStyle returns
                // StartPageOnly, so only the start page is written. Ranges with special format, or
                // larger ranges, continue with a separator and an end page.
                var numberingStyle = GetNumberingStyle(element, numberingType, pageRangeSize);
                if (numberingStyle != NumberingStyle.StartPageOnly)
                {
                    // 2. Separator
                    var output = GetSeparator(element, numberingType, pageRangeSize);
                    // The separator is emitted only when the end page follows. A null or empty
                    // separator simply places the end page directly after the start page.
                    if (output != null && !string.IsNullOrEmpty(output.Text))
                        textUnits.Add(output.GetLiteralTextUnit());
                    // 3. End Page
                    var endPageTextUnit = new FieldTextUnit(element, GetEndPageFormatted(pageRange, numberingStyle, numeralSystem, asEntered));
                    // The end text may be just a tail of the end page's digits, as produced by
                    // GetEndPageFormatted. Its font style is looked up separately from the start
                    // page's, so the two can differ.
                    endPageTextUnit.FontStyle = GetEndPageFontStyle(element, numberingType, pageRangeSize);
                    textUnits.Add(endPageTextUnit);
                }
            }

            // suffix
            if (!asEntered)
            {
                // The suffix uses the same size as the prefix, so both come from the same One, Two
                // or Multi group.
                var output = GetSuffix(element, numberingType, pageRangeSize);
                if (output != null && !string.IsNullOrEmpty(output.Text))
                    textUnits.Add(output.GetLiteralTextUnit());
            }
            return textUnits;
        }

        /// <summary>
        /// Returns the element's UseNumeralSystemOfReference flag for the numbering type; Page and
        /// any unlisted type share the Page flag. It is the same flag GetNumeralSystem tests, so
        /// when it is true the output numeral system is the range's own.
        /// </summary>
        private static bool DetermineIfOutputAsEnteredRequested(PageRangeFieldElement element, NumberingType numberingType, IHasPageRange hasPageRange)
        {
            switch (numberingType)
            {
                case NumberingType.Column:
                    return element.ColumnUseNumeralSystemOfReference;
                case NumberingType.Other:
                    return element.OtherUseNumeralSystemOfReference;
                case NumberingType.Paragraph:
                    return element.ParagraphUseNumeralSystemOfReference;
                case NumberingType.Margin:
                    return element.MarginUseNumeralSystemOfReference;
                case NumberingType.Page:
                default:
                    return element.PageUseNumeralSystemOfReference;
            }
        }

        /// <summary>
        /// True when the range was stored with the AsEntered numeral system. Format combines it
        /// with the flag above to choose verbatim output.
        /// </summary>
        private static bool DetermineIfInputAsEnteredRequested(IHasPageRange hasPageRange)
        {
            return hasPageRange.PageRange.NumeralSystem == NumeralSystem.AsEntered;
        }

        /// <summary>
        /// Within each numbering type, size One uses the One end style only when
        /// OneHasSpecialFormat is set, and size Two uses the Two end style only when
        /// TwoHasSpecialFormat is set. Every other case falls back to the Multi end style: Three,
        /// Default, or One and Two without special format. Page settings also serve any numbering
        /// type not listed.
        /// </summary>
        private static ZenlaNia.Drawing.FontStyle GetEndPageFontStyle(PageRangeFieldElement element, NumberingType numberingType, PageRangeSize pageRangeSize)
        {
            switch (numberingType)
            {
                case NumberingType.Column:
                    if (pageRangeSize == PageRangeSize.One && element.ColumnOneHasSpecialFormat)
                    {
                        return element.ColumnOneEndFontStyle;
                    }
                    else if (pageRangeSize == PageRangeSize.Two && element.ColumnTwoHasSpecialFormat)
                    {
                        return element.ColumnTwoEndFontStyle;
                    }
                    return element.ColumnMultiEndFontStyle;
                case NumberingType.Other:
                    if (pageRangeSize == PageRangeSize.One && element.OtherOneHasSpecialFormat)
                    {
                        return element.OtherOneEndFontStyle;
                    }
                    else if (pageRangeSize == PageRangeSize.Two && element.OtherTwoHasSpecialFormat)
                    {
                        return element.OtherTwoEndFontStyle;
                    }
                    return element.OtherMultiEndFontStyle;
                case NumberingType.Paragraph:
                    if (pageRangeSize == PageRangeSize.One && element.ParagraphOneHasSpecialFormat)
                    {
                        return element.ParagraphOneEndFontStyle;
                    }
                    else if (pageRangeSize == PageRangeSize.Two && element.ParagraphTwoHasSpecialFormat)
                    {
                        return element.ParagraphTwoEndFontStyle;
                    }
                    return element.ParagraphMultiEndFontStyle;
                case NumberingType.Margin:
                    if (pageRangeSize == PageRangeSize.One && element.MarginOneHasSpecialFormat)
                    {
                        return element.MarginOneEndFontStyle;
                    }
                    else if (pageRangeSize == PageRangeSize.Two && element.MarginTwoHasSpecialFormat)
                    {
                        return element.MarginTwoEndFontStyle;
                    }
                    return element.MarginMultiEndFontStyle;
                case NumberingType.Page:
                default:
                    if (pageRangeSize == PageRangeSize.One && element.PageOneHasSpecialFormat)
                    {
                        return element.PageOneEndFontStyle;
                    }
                    else if (pageRangeSize == PageRangeSize.Two && element.PageTwoHasSpecialFormat)
                    {
                        return element.PageTwoEndFontStyle;
                    }
                    return element.PageMultiEndFontStyle;
            }
        }

        /// <summary>
        /// Produces the end page text for a numbering style. With any numeral system other than
        /// Arabic, every style except StartPageOnly is forced to FullRange, so abbreviation only
        /// ever works on Arabic digits. The abbreviating branches therefore always return Arabic
        /// digit text.
        /// </summary>
        private static string GetEndPageFormatted(PageRange pageRange, NumberingStyle style, NumeralSystem numeralSystem, bool asEntered = false)
        {
            PageNumber startPage = pageRange.StartPage;
            // A missing end page is replaced by the start page. The equality checks below then
            // return it in full. Example: start 7 with no end page and FullRange gives "7".
            PageNumber endPage = (pageRange.EndPage.Equals(PageNumber.Empty)) ? startPage : pageRange.EndPage;

            // Don't abbreviate page ranges with custom numeral systems:
            if ((numeralSystem != NumeralSystem.Arabic) && (style != NumberingStyle.StartPageOnly))
                style = NumberingStyle.FullRange;

            // Format never calls this with StartPageOnly, but that style would reach the default
            // branch and return the full end page.
            switch (style)
            {
                case NumberingStyle.FullRange:
                    return GetStartPageFormatted(endPage, numeralSystem);
                case NumberingStyle.AbbreviateLastPage:
                case NumberingStyle.AbbreviateLastPageKeepingTwoDigits:
                    {
                        // Null numbers turn into empty strings here. On the Format path the start
                        // page is known to have a value.
                        string startPageString = startPage.Number.ToString();
                        string endPageString = endPage.Number.ToString();

                        // When the lengths or leading digits differ, no prefix can be shared, so
                        // the full end page is returned in Arabic. Example: 98–102 gives "102" and
                        // 321–421 gives "421".
                        if (startPageString.Length != endPageString.Length || startPageString[0] != endPageString[0])
                        {
                            return GetStartPageFormatted(endPage, NumeralSystem.Arabic);
                        }

                        // Equal pages return the full end page. Without this check, identical
                        // digits would let the loop run to the full length, and AbbreviateLastPage
                        // would take an empty substring.
                        if (startPage == endPage)
                        {
                            return GetStartPageFormatted(endPage, NumeralSystem.Arabic);
                        }

                        // i stops at the first position where the digits differ. It starts at 1
                        // because the first digit is already known to match.
                        int i;
                        for (i = 1; i < startPageString.Length; i++)
                        {
                            if (startPageString[i] != endPageString[i])
                                break;
                        }

                        string result;

                        // AbbreviateLastPage keeps the digits from i on. The two-digit variant
                        // does the same only when that leaves at least two digits; otherwise it
                        // steps back one position. Example: 321–328 has i = 2, giving "8" or "28";
                        // 321–345 has i = 1, giving "45" in both styles; 1234–1236 gives "6" or
                        // "36".
                        if (style == NumberingStyle.AbbreviateLastPage || i < (endPageString.Length - 1))
                        {
                            result = endPageString.Substring(i);
                        }
                        else
                        {
                            result = endPageString.Substring(i - 1);
                        }

                        // The digit tail is already Arabic text, and the string overload returns
                        // Arabic text unchanged.
                        return GetStartPageFormatted(result, NumeralSystem.Arabic);
                    }
                case NumberingStyle.ChicagoManualOfStyle:
                    {
                        // Chicago style reads null numbers as 0. It applies the same length,
                        // first-digit and equality gates, then decides by the start page's last
                        // two digits.
                        string startPageString = startPage.Number.GetValueOrDefault().ToString();
                        string endPageString = endPage.Number.GetValueOrDefault().ToString();

                        if (startPageString.Length != endPageString.Length || startPageString[0] != endPageString[0])
                        {
                            return GetStartPageFormatted(endPage, NumeralSystem.Arabic);
                        }

                        if (startPage == endPage)
                        {
                            return GetStartPageFormatted(endPage, NumeralSystem.Arabic);
                        }

                        // Start pages below 100 are never abbreviated: 71–72 gives "72".
                        if (startPage.Number.GetValueOrDefault() < 100)
                        {
                            return GetStartPageFormatted(endPage, NumeralSystem.Arabic);
                        }

                        // twoLast is the start page modulo 100: 1003 gives 3, 321 gives 21 and
                        // 1100 gives 0.
                        var twoLast = startPage.Number.GetValueOrDefault() % 100;

                        // A start page ending in 00 keeps the full end page: 100–104 gives "104"
                        // and 1100–1113 gives "1113".
                        if (twoLast == 0)
                        {
                            return GetStartPageFormatted(endPage, NumeralSystem.Arabic);
                        }

                        // Start pages ending in 01 to 09 keep only the differing digits. Example:
                        // 101–108 has i = 2 and gives "8"; 107–123 has i = 1 and gives "23";
                        // 1003–1025 has i = 2 and gives "25".
                        if (twoLast >= 1 && twoLast <= 9)
                        {
                            int i;
                            for (i = 1; i < startPageString.Length; i++)
                            {
                                if (startPageString[i] != endPageString[i])
                                    break;
                            }

                            // A four-digit start page whose second digit already differs is
                            // printed in full: 1002–1103 has i = 1 and gives "1103".
                            if (startPageString.Length == 4 && i == 1)
                            {
                                return GetStartPageFormatted(endPage, NumeralSystem.Arabic);
                            }

                            string result;
                            // If the loop finds no differing digit, i equals the length, and the
                            // whole end page string is used instead of an empty tail.
                            if ((endPageString.Length - i) >= 1)
                            {
                                result = endPageString.Substring(i);
                            }
                            else
                            {
                                result = endPageString;
                            }

                            return GetStartPageFormatted(result, NumeralSystem.Arabic);
                        }

                        // Start pages ending in 10 to 99 always keep at least two end digits.
                        if (twoLast >= 10 && twoLast <= 99)
                        {
                            int i;
                            for (i = 1; i < startPageString.Length; i++)
                            {
                                if (startPageString[i] != endPageString[i])
                                    break;
                            }

                            // As above, four-digit pages that differ from the second digit on are
                            // printed in full: 1496–1504 gives "1504".
                            if (startPageString.Length == 4 && i == 1)
                            {
                                return GetStartPageFormatted(endPage, NumeralSystem.Arabic);
                            }

                            string result;
                            // When fewer than two digits differ, one more leading digit is kept.
                            // Example: 321–328 has i = 2 and gives "28"; 321–345 has i = 1 and
                            // gives "45"; 1536–1538 has i = 3 and gives "38".
                            if ((endPageString.Length - i) >= 2)
                            {
                                result = endPageString.Substring(i);
                            }
                            else
                            {
                                result = endPageString.Substring(i - 1);
                            }

                            return GetStartPageFormatted(result, NumeralSystem.Arabic);
                        }

                        // Any remainder outside 0 to 99 falls back to the full end page in Arabic.
                        return GetStartPageFormatted(endPage, NumeralSystem.Arabic);
                    }
                default:
                    // StartPageOnly and any other style return the whole end page in the resolved
                    // numeral system.
                    return GetStartPageFormatted(endPage, numeralSystem);
            }
        }

        /// <summary>
        /// If the element's UseNumeralSystemOfReference flag for this numbering type is set, the
        /// range's own numeral system is used; otherwise the system configured on the element is
        /// used. Page settings cover unlisted types. Example: a column range stored as RomanLower,
        /// with ColumnUseNumeralSystemOfReference false and ColumnNumeralSystem Arabic, is printed
        /// in Arabic.
        /// </summary>
        private static NumeralSystem GetNumeralSystem(PageRangeFieldElement element, NumberingType numberingType, IHasPageRange hasPageRange)
        {
            switch (numberingType)
            {
                case NumberingType.Column:
                    if (element.ColumnUseNumeralSystemOfReference)
                        return hasPageRange.PageRange.NumeralSystem;
                    return element.ColumnNumeralSystem;
                case NumberingType.Other:
                    if (element.OtherUseNumeralSystemOfReference)
                        return hasPageRange.PageRange.NumeralSystem;
                    return element.OtherNumeralSystem;
                case NumberingType.Paragraph:
                    if (element.ParagraphUseNumeralSystemOfReference)
                        return hasPageRange.PageRange.NumeralSystem;
                    return element.ParagraphNumeralSystem;
                case NumberingType.Margin:
                    if (element.MarginUseNumeralSystemOfReference)
                        return hasPageRange.PageRange.NumeralSystem;
                    return element.MarginNumeralSystem;
                case NumberingType.Page:
                default:
                    if (element.PageUseNumeralSystemOfReference)
                        return hasPageRange.PageRange.NumeralSystem;
                    return element.PageNumeralSystem;
            }
        }

        /// <summary>
        /// Unlike the other lookups, a One-size range without special format does not fall back to
        /// Multi. It gets StartPageOnly, so a single page prints without a separator or end page.
        /// Two uses its own style only with TwoHasSpecialFormat, and everything else uses the Multi
        /// style.
        /// </summary>
        private static NumberingStyle GetNumberingStyle(PageRangeFieldElement element, NumberingType numberingType, PageRangeSize pageRangeSize)
        {
            switch (numberingType)
            {
                case NumberingType.Column:
                    if (pageRangeSize == PageRangeSize.One && element.ColumnOneHasSpecialFormat)
                    {
                        return element.ColumnOneNumberingStyle;
                    }
                    // Placed after the special-format check, so a one-page range with special
                    // format never reaches this line.
                    if (pageRangeSize == PageRangeSize.One && !element.ColumnOneHasSpecialFormat)
                    {
                        return NumberingStyle.StartPageOnly;
                    }
                    else if (pageRangeSize == PageRangeSize.Two && element.ColumnTwoHasSpecialFormat)
                    {
                        return element.ColumnTwoNumberingStyle;
                    }
                    return element.ColumnMultiNumberingStyle;
                case NumberingType.Other:
                    if (pageRangeSize == PageRangeSize.One && element.OtherOneHasSpecialFormat)
                    {
                        return element.OtherOneNumberingStyle;
                    }
                    if (pageRangeSize == PageRangeSize.One && !element.OtherOneHasSpecialFormat)
                    {
                        return NumberingStyle.StartPageOnly;
                    }
                    else if (pageRangeSize == PageRangeSize.Two && element.OtherTwoHasSpecialFormat)
                    {
                        return element.OtherTwoNumberingStyle;
                    }
                    return element.OtherMultiNumberingStyle;
                case NumberingType.Paragraph:
                    if (pageRangeSize == PageRangeSize.One && element.ParagraphOneHasSpecialFormat)
                    {
                        return element.ParagraphOneNumberingStyle;
                    }
                    if (pageRangeSize == PageRangeSize.One && !element.ParagraphOneHasSpecialFormat)
                    {
                        return NumberingStyle.StartPageOnly;
                    }
                    else if (pageRangeSize == PageRangeSize.Two && element.ParagraphTwoHasSpecialFormat)
                    {
                        return element.ParagraphTwoNumberingStyle;
                    }
                    return element.ParagraphMultiNumberingStyle;
                case NumberingType.Margin:
                    if (pageRangeSize == PageRangeSize.One && element.MarginOneHasSpecialFormat)
                    {
                        return element.MarginOneNumberingStyle;
                    }
                    if (pageRangeSize == PageRangeSize.One && !element.MarginOneHasSpecialFormat)
                    {
                        return NumberingStyle.StartPageOnly;
                    }
                    else if (pageRangeSize == PageRangeSize.Two && element.MarginTwoHasSpecialFormat)
                    {
                        return element.MarginTwoNumberingStyle;
                    }
                    return element.MarginMultiNumberingStyle;
                case NumberingType.Page:
                default:
                    if (pageRangeSize == PageRangeSize.One && element.PageOneHasSpecialFormat)
                    {
                        return element.PageOneNumberingStyle;
                    }
                    if (pageRangeSize == PageRangeSize.One && !element.PageOneHasSpecialFormat)
                    {
                        return NumberingStyle.StartPageOnly;
                    }
                    else if (pageRangeSize == PageRangeSize.Two && element.PageTwoHasSpecialFormat)
                    {
                        return element.PageTwoNumberingStyle;
                    }
                    return element.PageMultiNumberingStyle;

            }
        }

        /// <summary>
        /// Uses the same One, Two and Multi lookup as the font style methods and returns the prefix
        /// literal. Format skips a null result or one with empty text.
        /// </summary>
        private static LiteralElement GetPrefix(PageRangeFieldElement element, NumberingType numberingType, PageRangeSize pageRangeSize)
        {
            switch (numberingType)
            {
                case NumberingType.Column:
                    if (pageRangeSize == PageRangeSize.One && element.ColumnOneHasSpecialFormat)
                    {
                        return element.ColumnOnePrefix;
                    }
                    if (pageRangeSize == PageRangeSize.Two && element.ColumnTwoHasSpecialFormat)
                    {
                        return element.ColumnTwoPrefix;
                    }
                    return element.ColumnMultiPrefix;
                case NumberingType.Other:
                    if (pageRangeSize == PageRangeSize.One && element.OtherOneHasSpecialFormat)
                    {
                        return element.OtherOnePrefix;
                    }
                    if (pageRangeSize == PageRangeSize.Two && element.OtherTwoHasSpecialFormat)
                    {
                        return element.OtherTwoPrefix;
                    }
                    return element.OtherMultiPrefix;
                case NumberingType.Paragraph:
                    if (pageRangeSize == PageRangeSize.One && element.ParagraphOneHasSpecialFormat)
                    {
                        return element.ParagraphOnePrefix;
                    }
                    if (pageRangeSize == PageRangeSize.Two && element.ParagraphTwoHasSpecialFormat)
                    {
                        return element.ParagraphTwoPrefix;
                    }
                    return element.ParagraphMultiPrefix;
                case NumberingType.Margin:
                    if (pageRangeSize == PageRangeSize.One && element.MarginOneHasSpecialFormat)
                    {
                        return element.MarginOnePrefix;
                    }
                    if (pageRangeSize == PageRangeSize.Two && element.MarginTwoHasSpecialFormat)
                    {
                        return element.MarginTwoPrefix;
                    }
                    return element.MarginMultiPrefix;
                case NumberingType.Page:
                default:
                    if (pageRangeSize == PageRangeSize.One && element.PageOneHasSpecialFormat)
                    {
                        return element.PageOnePrefix;
                    }
                    if (pageRangeSize == PageRangeSize.Two && element.PageTwoHasSpecialFormat)
                    {
                        return element.PageTwoPrefix;
                    }
                    return element.PageMultiPrefix;
            }
        }

        /// <summary>
        /// The same lookup returns the separator literal, which Format writes only when the
        /// numbering style outputs an end page.
        /// </summary>
        private static LiteralElement GetSeparator(PageRangeFieldElement element, NumberingType numberingType, PageRangeSize pageRangeSize)
        {
            switch (numberingType)
            {
                case NumberingType.Column:
                    if (pageRangeSize == PageRangeSize.One && element.ColumnOneHasSpecialFormat)
                    {
                        return element.ColumnOneSeparator;
                    }
                    if (pageRangeSize == PageRangeSize.Two && element.ColumnTwoHasSpecialFormat)
                    {
                        return element.ColumnTwoSeparator;
                    }
                    return element.ColumnMultiSeparator;
                case NumberingType.Other:
                    if (pageRangeSize == PageRangeSize.One && element.OtherOneHasSpecialFormat)
                    {
                        return element.OtherOneSeparator;
                    }
                    if (pageRangeSize == PageRangeSize.Two && element.OtherTwoHasSpecialFormat)
                    {
                        return element.OtherTwoSeparator;
                    }
                    return element.OtherMultiSeparator;
                case NumberingType.Paragraph:
                    if (pageRangeSize == PageRangeSize.One && element.ParagraphOneHasSpecialFormat)
                    {
                        return element.ParagraphOneSeparator;
                    }
                    if (pageRangeSize == PageRangeSize.Two && element.ParagraphTwoHasSpecialFormat)
                    {
                        return element.ParagraphTwoSeparator;
                    }
                    return element.ParagraphMultiSeparator;
                case NumberingType.Margin:
                    if (pageRangeSize == PageRangeSize.One && element.MarginOneHasSpecialFormat)
                    {
                        return element.MarginOneSeparator;
                    }
                    if (pageRangeSize == PageRangeSize.Two && element.MarginTwoHasSpecialFormat)
                    {
                        return element.MarginTwoSeparator;
                    }
                    return element.MarginMultiSeparator;
                case NumberingType.Page:
                default:
                    if (pageRangeSize == PageRangeSize.One && element.PageOneHasSpecialFormat)
                    {
                        return element.PageOneSeparator;
                    }
                    if (pageRangeSize == PageRangeSize.Two && element.PageTwoHasSpecialFormat)
                    {
                        return element.PageTwoSeparator;
                    }
                    return element.PageMultiSeparator;
            }
        }

        /// <summary>
        /// The start font style is chosen like the end style. Both the verbatim unit and the early
        /// no-number path call this with Default, which selects the Multi style.
        /// </summary>
        private static ZenlaNia.Drawing.FontStyle GetStartPageFontStyle(PageRangeFieldElement element, NumberingType numberingType, PageRangeSize pageRangeSize)
        {
            switch (numberingType)
            {
                case NumberingType.Column:
                    if (pageRangeSize == PageRangeSize.One && element.ColumnOneHasSpecialFormat)
                    {
                        return element.ColumnOneStartFontStyle;
                    }
                    else if (pageRangeSize == PageRangeSize.Two && element.ColumnTwoHasSpecialFormat)
                    {
                        return element.ColumnTwoStartFontStyle;
                    }
                    return element.ColumnMultiStartFontStyle;
                case NumberingType.Other:
                    if (pageRangeSize == PageRangeSize.One && element.OtherOneHasSpecialFormat)
                    {
                        return element.OtherOneStartFontStyle;
                    }
                    else if (pageRangeSize == PageRangeSize.Two && element.OtherTwoHasSpecialFormat)
                    {
                        return element.OtherTwoStartFontStyle;
                    }
                    return element.OtherMultiStartFontStyle;
                case NumberingType.Paragraph:
                    if (pageRangeSize == PageRangeSize.One && element.ParagraphOneHasSpecialFormat)
                    {
                        return element.ParagraphOneStartFontStyle;
                    }
                    else if (pageRangeSize == PageRangeSize.Two && element.ParagraphTwoHasSpecialFormat)
                    {
                        return element.ParagraphTwoStartFontStyle;
                    }
                    return element.ParagraphMultiStartFontStyle;
                case NumberingType.Margin:
                    if (pageRangeSize == PageRangeSize.One && element.MarginOneHasSpecialFormat)
                    {
                        return element.MarginOneStartFontStyle;
                    }
                    else if (pageRangeSize == PageRangeSize.Two && element.MarginTwoHasSpecialFormat)
                    {
                        return element.MarginTwoStartFontStyle;
                    }
                    return element.MarginMultiStartFontStyle;
                case NumberingType.Page:
                default:
                    if (pageRangeSize == PageRangeSize.One && element.PageOneHasSpecialFormat)
                    {
                        return element.PageOneStartFontStyle;
                    }
                    else if (pageRangeSize == PageRangeSize.Two && element.PageTwoHasSpecialFormat)
                    {
                        return element.PageTwoStartFontStyle;
                    }
                    return element.PageMultiStartFontStyle;
            }
        }


        /// <summary>
        /// The same lookup returns the suffix literal, which Format writes last and skips when it
        /// is null or has empty text.
        /// </summary>
        private static LiteralElement GetSuffix(PageRangeFieldElement element, NumberingType numberingType, PageRangeSize pageRangeSize)
        {
            switch (numberingType)
            {
                case NumberingType.Column:
                    if (pageRangeSize == PageRangeSize.One && element.ColumnOneHasSpecialFormat)
                    {
                        return element.ColumnOneSuffix;
                    }
                    if (pageRangeSize == PageRangeSize.Two && element.ColumnTwoHasSpecialFormat)
                    {
                        return element.ColumnTwoSuffix;
                    }
                    return element.ColumnMultiSuffix;
                case NumberingType.Other:
                    if (pageRangeSize == PageRangeSize.One && element.OtherOneHasSpecialFormat)
                    {
                        return element.OtherOneSuffix;
                    }
                    if (pageRangeSize == PageRangeSize.Two && element.OtherTwoHasSpecialFormat)
                    {
                        return element.OtherTwoSuffix;
                    }
                    return element.OtherMultiSuffix;
                case NumberingType.Paragraph:
                    if (pageRangeSize == PageRangeSize.One && element.ParagraphOneHasSpecialFormat)
                    {
                        return element.ParagraphOneSuffix;
                    }
                    if (pageRangeSize == PageRangeSize.Two && element.ParagraphTwoHasSpecialFormat)
                    {
                        return element.ParagraphTwoSuffix;
                    }
                    return element.ParagraphMultiSuffix;
                case NumberingType.Margin:
                    if (pageRangeSize == PageRangeSize.One && element.MarginOneHasSpecialFormat)
                    {
                        return element.MarginOneSuffix;
                    }
                    if (pageRangeSize == PageRangeSize.Two && element.MarginTwoHasSpecialFormat)
                    {
                        return element.MarginTwoSuffix;
                    }
                    return element.MarginMultiSuffix;
                case NumberingType.Page:
                default:
                    if (pageRangeSize == PageRangeSize.One && element.PageOneHasSpecialFormat)
                    {
                        return element.PageOneSuffix;
                    }
                    if (pageRangeSize == PageRangeSize.Two && element.PageTwoHasSpecialFormat)
                    {
                        return element.PageTwoSuffix;
                    }
                    return element.PageMultiSuffix;
            }
        }

        /// <summary>
        /// Renders an integer through the string overload by way of its decimal text.
        /// </summary>
        private static string GetStartPageFormatted(int startPage, NumeralSystem numeralSystem)
        {
            return GetStartPageFormatted(startPage.ToString(), numeralSystem);
        }

        /// <summary>
        /// Roman and letter systems are produced by NumeralSystemConverter from the decimal text.
        /// Arabic, AsEntered and any other system return the input unchanged, which is why the
        /// digit tails above pass through untouched.
        /// </summary>
        private static string GetStartPageFormatted(string startPage, NumeralSystem numeralSystem)
        {
            switch (numeralSystem)
            {
                case NumeralSystem.RomanUpper:
                    return NumeralSystemConverter.ToRomanNumber(startPage, true);
                case NumeralSystem.RomanLower:
                    return NumeralSystemConverter.ToRomanNumber(startPage, false);
                case NumeralSystem.LetterUpper:
                    return NumeralSystemConverter.ToLetter(startPage, true);
                case NumeralSystem.LetterLower:
                    return NumeralSystemConverter.ToLetter(startPage, false);
                case NumeralSystem.Arabic:
                default:
                    return startPage;
            }
        }

        /// <summary>
        /// Renders a single PageNumber, converting it to the requested numeral system when needed.
        /// </summary>
        private static string GetStartPageFormatted(PageNumber pageNumber, NumeralSystem numeralSystem, bool asEntered = false)
        {
            if (asEntered)
            {
                // In verbatim mode, pages stored as AsEntered or not fully numeric keep their
                // PrettyString. Any other page is converted normally.
                if ((pageNumber.NumeralSystem == NumeralSystem.AsEntered) || (!pageNumber.IsFullyNumeric))
                {
                    return pageNumber.PrettyString;
                }
            }

            // Update yields a page number in the target system, and the variable is reassigned so
            // the checks below see the converted value.
            if (pageNumber.NumeralSystem != numeralSystem)
            {
                pageNumber = pageNumber.Update(numeralSystem);
            }

            // Arabic pages return only the numeric value's text, such as "12". A page with no
            // value gives an empty string.
            if (pageNumber.NumeralSystem == NumeralSystem.Arabic)
            {
                return pageNumber.Number.ToString();
            }

            // Roman, letter and other systems rely on PageNumber's own string form.
            return pageNumber.ToString();
        }

        #endregion
    }
}
