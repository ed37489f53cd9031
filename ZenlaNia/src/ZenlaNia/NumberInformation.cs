using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace ZenlaNia
{
	/// <summary>
	/// A number found in a text.
	/// </summary>
	public class NumberMatch
	{
		internal NumberMatch(Match match, decimal number)
		{
			Match = match;
			Number = number;
		}

		/// <summary>
		/// Where the number stands in the text.
		/// </summary>
		public Match Match { get; }

		public decimal Number { get; }

		public override string ToString() => Match.Value;
	}

	/// <summary>
	/// Finds the numbers in a text (whole numbers and decimals with '.' or ','), in the order they stand.
	/// </summary>
	public static class NumberInformation
	{
		static readonly Regex StandaloneNumberRegex = new Regex(@"(?<![\p{L}\d])\d+(?:[.,]\d+)?(?![\p{L}\d])", RegexOptions.Compiled);
		static readonly Regex AnyNumberRegex = new Regex(@"\d+(?:[.,]\d+)?", RegexOptions.Compiled);

		/// <summary>
		/// The numbers that stand on their own (not joined to letters, as in "p12" or "ISBN978").
		/// </summary>
		public static List<NumberMatch> Matches(string text) => Matches(text, false);

		/// <summary>
		/// The numbers in the text; with <paramref name="includeNumbersInWords"/> also those joined to letters.
		/// </summary>
		public static List<NumberMatch> Matches(string text, bool includeNumbersInWords)
		{
			if (string.IsNullOrEmpty(text)) return new List<NumberMatch>();
			var regex = includeNumbersInWords ? AnyNumberRegex : StandaloneNumberRegex;
			return regex.Matches(text).Cast<Match>()
				.Select(match => decimal.TryParse(match.Value.Replace(',', '.'), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out var number) ? new NumberMatch(match, number) : null)
				.Where(numberMatch => numberMatch != null)
				.ToList();
		}
	}
}
