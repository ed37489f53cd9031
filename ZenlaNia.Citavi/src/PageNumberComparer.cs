/*
 * Orders page-number strings so that empty values come first, then Roman numerals, then strings
 * containing an Arabic number, then other text. Each side is normalised and classified as Arabic
 * if any number match is found; if not, it is tested as a Roman numeral. The pair of classes then
 * picks the result. Any exception is tracked and replaced by a culture-aware string comparison.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi
{
    public class PageNumberComparer : IComparer<string>, IComparer
    {
        // ➤ FIELDS
        private static PageNumberComparer _default;

        // ➤ CONSTRUCTORS

        // ➤ PROPERTIES

        public static PageNumberComparer Default
        {
            get
            {
                // Creates the shared instance on first access and returns the same one afterwards.
                if (_default == null)
                {
                    _default = new PageNumberComparer();
                }
                return _default;
            }
        }

        // ➤ METHODS
        public int Compare(string xStart, string yStart)
        {
            try
            {
                var numberX = decimal.Zero;
                var numberY = decimal.Zero;
                var xIsArabicNumber = false;
                var yIsArabicNumber = false;
                var xIsRomanNumber = false;
                var yIsRomanNumber = false;

                // Null and empty count the same and sort before any value, so comparing null with
                // an empty string returns 0.
                if (string.IsNullOrEmpty(xStart))
                {
                    return string.IsNullOrEmpty(yStart) ? 0 : -1;
                }

                if (string.IsNullOrEmpty(yStart))
                {
                    return 1;
                }

                // Because the parameters are reassigned here, the catch block compares the
                // normalised strings if a failure happens later on.
                xStart = StringUtility.GetCompareValue(xStart);
                yStart = StringUtility.GetCompareValue(yStart);

                // Arabic detection takes precedence: a string with any number match is never
                // tested as a Roman numeral, and only the first match is used.
                List<NumberMatch> xMatches = NumberInformation.Matches(xStart);
                if (xMatches.Any())
                {
                    //--> The first number at the start is the number to compare against
                    numberX = xMatches[0].Number;
                    xIsArabicNumber = true;
                }
                else
                {
                    xIsRomanNumber = NumeralSystemConverter.IsRomanNumber(xStart);
                }

                List<NumberMatch> yMatches = NumberInformation.Matches(yStart);
                if (yMatches.Any())
                {
                    //--> The first number at the start is the number to compare against
                    numberY = yMatches[0].Number;
                    yIsArabicNumber = true;
                }
                else
                {
                    yIsRomanNumber = NumeralSystemConverter.IsRomanNumber(yStart);
                }

                // For example, "12" against "5" compares 12 with 5 and returns 1, while "12"
                // against a recognised Roman numeral returns 1 without converting it.
                if (xIsArabicNumber)
                {
                    if (yIsArabicNumber)
                    {
                        return numberX.CompareTo(numberY);
                    }

                    if (yIsRomanNumber)
                    {
                        return 1;
                    }

                    return -1;
                }
                else if (xIsRomanNumber)
                {
                    if (yIsArabicNumber)
                    {
                        return -1;
                    }

                    // Roman numerals are converted to their Arabic values only when both sides are
                    // Roman, so X against IX compares 10 with 9.
                    if (yIsRomanNumber)
                    {
                        numberX = decimal.Parse(NumeralSystemConverter.ToArabicNumber(xStart));
                        numberY = decimal.Parse(NumeralSystemConverter.ToArabicNumber(yStart));

                        return decimal.Compare(numberX, numberY);
                    }

                    return -1;
                }
                else
                {
                    if (yIsArabicNumber || yIsRomanNumber)
                    {
                        return 1;
                    }

                    // Only two values that are neither Arabic nor Roman reach this culture-aware
                    // text comparison.
                    return StringComparer.CurrentCulture.Compare(xStart, yStart);
                }
            }
            catch (Exception ex)
            {
                ex.TrackException();
                return StringComparer.CurrentCulture.Compare(xStart, yStart);
            }
        }

        int IComparer.Compare(object x, object y)
        {
            return this.Compare(x as string, y as string);
        }
    }
}
