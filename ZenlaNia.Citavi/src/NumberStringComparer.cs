/*
 * Sorts strings by the numbers they contain. Compare first runs both values through Prepare, which
 * trims them, turns null into an empty string, and can optionally read an empty value as "1" or a
 * lone Roman numeral as its decimal value. CompareMode then picks a strategy: the first number
 * found, digit and text runs compared pair by pair, digit runs zero-padded to a common width, or,
 * for any other mode, the whole value read as one number. All numeric paths parse through
 * ParseNumber, and a result of 0 falls through to CompareText.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace ZenlaNia.Citavi
{
	/// <summary>
	/// Compares strings that carry numbers (volumes, prices, call numbers, custom fields) so that
	/// "9" sorts before "10". CompareMode chooses how the numbers are found; values without a
	/// number, and ties, fall back to a culture-aware text comparison.
	/// </summary>
	public class NumberStringComparer : IComparer<string>, System.Collections.IComparer
	{
		#region Fields

		/// <summary>
		/// Both number patterns allow at most one decimal part, marked by a point or a comma;
		/// "-2,5" matches whole here, while _numberRegex finds "2,5" at index 1.
		/// </summary>
		static readonly Regex _signedNumberRegex = new Regex(@"-?\d+(?:[.,]\d+)?", RegexOptions.Compiled);
		static readonly Regex _numberRegex = new Regex(@"\d+(?:[.,]\d+)?", RegexOptions.Compiled);
		/// <summary>
		/// Splits a value into alternating digit and non-digit runs, e.g. "Box 9a" into "Box ", "9"
		/// and "a".
		/// </summary>
		static readonly Regex _segmentRegex = new Regex(@"\d+|\D+", RegexOptions.Compiled);
		static readonly Regex _digitRunRegex = new Regex(@"\d+", RegexOptions.Compiled);
		/// <summary>
		/// Accepts standard numerals from 1 to 4999 in any case; the lookahead rejects the empty
		/// string, and ordinary words such as "mix" (1009) also match.
		/// </summary>
		static readonly Regex _romanRegex = new Regex(@"^(?=[MDCLXVI])M{0,4}(CM|CD|D?C{0,3})(XC|XL|L?X{0,3})(IX|IV|V?I{0,3})$", RegexOptions.Compiled | RegexOptions.IgnoreCase);

		#endregion

		#region Properties

		public NumberStringCompareMode CompareMode { get; set; }

		/// <summary>
		/// A minus sign is not read as a sign, so "1-3" gives 1 and not 1 and -3.
		/// </summary>
		public bool UseAbsoluteNumbersOnly { get; set; }

		/// <summary>
		/// An empty value counts as "1".
		/// </summary>
		public bool TreatEmptyAsOne { get; set; }

		public RomanNumberMatchType RomanNumberMatchType { get; set; }

		#endregion

		#region Methods

		/// <summary>
		/// Non-string items compare by their ToString; null stays null and Prepare turns it into an
		/// empty string.
		/// </summary>
		int System.Collections.IComparer.Compare(object x, object y) => Compare(x?.ToString(), y?.ToString());

		public int Compare(string x, string y)
		{
			x = Prepare(x);
			y = Prepare(y);

			int result;
			switch (CompareMode)
			{
				case NumberStringCompareMode.ByNumbersExtractedFromString:
					result = CompareNumbers(ExtractNumber(x), ExtractNumber(y));
					break;

				case NumberStringCompareMode.ByTextAndNumbersSegmentwise:
					result = CompareSegmentwise(x, y);
					break;

				case NumberStringCompareMode.NumberStringLength:
				case NumberStringCompareMode.PadBothAndLexicographicCompare:
					result = ComparePadded(x, y);
					break;

				default:
					result = CompareNumbers(FullNumber(x), FullNumber(y));
					break;
			}

			// The tie-break compares the prepared values, so "Vol 3" and "vol 3" tie, and in
			// ExactMatch mode "xii" and "12" both arrive as "12".
			return result != 0 ? result : CompareText(x, y);
		}

		string Prepare(string value)
		{
			value = value?.Trim() ?? string.Empty;

			// The check runs after trimming, so a value of only blanks also becomes "1".
			if (value.Length == 0 && TreatEmptyAsOne)
				return "1";

			// Roman conversion happens before any mode runs, so in ExactMatch mode "IX" and "9"
			// compare as equal numbers.
			if (RomanNumberMatchType == RomanNumberMatchType.ExactMatch && _romanRegex.IsMatch(value))
				return RomanToInt(value).ToString(CultureInfo.InvariantCulture);

			return value;
		}

		/// <summary>
		/// Values with a number sort before values without one.
		/// </summary>
		static int CompareNumbers(decimal? x, decimal? y)
		{
			if (x.HasValue && y.HasValue)
				return x.Value.CompareTo(y.Value);
			if (x.HasValue)
				return -1;
			if (y.HasValue)
				return 1;
			return 0;
		}

		int CompareSegmentwise(string x, string y)
		{
			var xSegments = _segmentRegex.Matches(x);
			var ySegments = _segmentRegex.Matches(y);

			for (int i = 0; i < xSegments.Count && i < ySegments.Count; i++)
			{
				var xSegment = xSegments[i].Value;
				var ySegment = ySegments[i].Value;
				int result;

				// A pair compares as numbers only when both segments are digit runs; a digit run
				// against text compares as text. A run too long for decimal parses as null and
				// then sorts after any parsed number.
				if (char.IsDigit(xSegment[0]) && char.IsDigit(ySegment[0]))
					result = CompareNumbers(ParseNumber(xSegment), ParseNumber(ySegment));
				else
					result = CompareText(xSegment, ySegment);

				if (result != 0)
					return result;
			}

			// When all shared segments tie, the value with fewer segments comes first, so "A1"
			// sorts before "A1b"; an empty value has no segments and comes first.
			return xSegments.Count.CompareTo(ySegments.Count);
		}

		static int CompareText(string x, string y) => string.Compare(x, y, StringComparison.CurrentCultureIgnoreCase);

		static int ComparePadded(string x, string y)
		{
			int width = 0;
			// The blank keeps the last digit run of x from joining the first run of y, so "a12"
			// and "34" give a width of 2, not 4.
			foreach (Match match in _digitRunRegex.Matches(x + " " + y))
				width = Math.Max(width, match.Length);

			// Example: "a9" and "a10" become "a09" and "a10", which then sort correctly as text.
			return CompareText(_digitRunRegex.Replace(x, m => m.Value.PadLeft(width, '0')), _digitRunRegex.Replace(y, m => m.Value.PadLeft(width, '0')));
		}

		decimal? ExtractNumber(string value)
		{
			var match = (UseAbsoluteNumbersOnly ? _numberRegex : _signedNumberRegex).Match(value);
			return match.Success ? ParseNumber(match.Value) : null;
		}

		decimal? FullNumber(string value)
		{
			var match = (UseAbsoluteNumbersOnly ? _numberRegex : _signedNumberRegex).Match(value);
			// Only a value that is one number from end to end counts, so "12a" gives null; with
			// UseAbsoluteNumbersOnly, "-5" also gives null, because the match "5" starts at index
			// 1.
			return match.Success && match.Index == 0 && match.Length == value.Length ? ParseNumber(match.Value) : null;
		}

		static decimal? ParseNumber(string value)
		{
			// A comma becomes a point before the invariant parse, so "3,5" reads as 3.5; thousands
			// separators are not accepted.
			return decimal.TryParse(value.Replace(',', '.'), NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out var number) ? number : (decimal?)null;
		}

		static int RomanToInt(string roman)
		{
			int total = 0;
			int previous = 0;

			for (int i = roman.Length - 1; i >= 0; i--)
			{
				int value;
				switch (char.ToUpperInvariant(roman[i]))
				{
					case 'I': value = 1; break;
					case 'V': value = 5; break;
					case 'X': value = 10; break;
					case 'L': value = 50; break;
					case 'C': value = 100; break;
					case 'D': value = 500; break;
					// This case handles M, the only letter left once Prepare has checked the value
					// against the regex.
					default: value = 1000; break;
				}

				total += value < previous ? -value : value;
				previous = Math.Max(previous, value);
			}

			return total;
		}

		#endregion
	}
}
