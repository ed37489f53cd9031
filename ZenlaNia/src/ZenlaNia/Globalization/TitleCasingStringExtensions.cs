using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace ZenlaNia.Globalization
{
	/// <summary>
	/// Word and character tests for changing the case of titles (title casing).
	/// </summary>
	public static class TitleCasingStringExtensions
	{
		#region Fields

		const string QuotationMarks = "\"\u201C\u201D\u201E\u00AB\u00BB\u2039\u203A'\u2018\u2019\u201A";
		const string Apostrophes = "'\u2019";
		const string SimilarApostrophes = "`\u00B4\u2018\u02BC";
		static readonly string[] TitleCasingPunctuation = { ":", ".", "?", "!", "\u2014", "\u2013" };

		#endregion

		#region Tests

		/// <summary>
		/// True when the text is not empty and consists of punctuation (with <paramref name="includeSymbols"/> also of symbols).
		/// </summary>
		public static bool IsPunctuation(this string text, bool includeSymbols = false) => !string.IsNullOrEmpty(text) && text.All(c => CharUnicodeInfo.IsPunctuation(c, includeSymbols));

		public static bool IsWhiteSpace(this string text) => !string.IsNullOrEmpty(text) && text.All(CharUnicodeInfo.IsWhitespace);

		/// <summary>
		/// True for an apostrophe; with <paramref name="includeSimilar"/> also for the accents and quotes typed in its place.
		/// </summary>
		public static bool IsApostroph(this string text, bool includeSimilar = false) =>
			text != null && text.Length == 1 && (Apostrophes.IndexOf(text[0]) >= 0 || includeSimilar && SimilarApostrophes.IndexOf(text[0]) >= 0);

		public static bool IsQuotationMark(this string text) => text != null && text.Length == 1 && QuotationMarks.IndexOf(text[0]) >= 0;

		/// <summary>
		/// True for the signs after which a title goes on with a capital letter (colon, full stop, question and exclamation mark, dashes).
		/// </summary>
		public static bool IsPunctuationForTitleCasing(this string text) => text != null && TitleCasingPunctuation.Contains(text.Trim());

		public static bool HasLowercase(this string text) => !string.IsNullOrEmpty(text) && text.Any(char.IsLower);

		public static bool EqualsOrdinal(this string text, string other) => string.Equals(text, other, StringComparison.Ordinal);

		#endregion

		#region Changes

		/// <summary>
		/// The word with its first letter in upper case. A word in capitals (an acronym) stays as it is, unless
		/// <paramref name="capitalizeAllCaseWords"/>, then only its first letter stays upper case.
		/// </summary>
		public static string ToUpperFirstLetter(this string word, bool capitalizeAllCaseWords, CultureInfo culture)
		{
			if (string.IsNullOrEmpty(word)) return word;
			culture = culture ?? CultureInfo.CurrentCulture;
			var letters = word.Where(char.IsLetter).ToList();
			var allUpper = letters.Count > 1 && letters.All(char.IsUpper);
			if (allUpper && !capitalizeAllCaseWords) return word;

			var index = word.TakeWhile(c => !char.IsLetter(c)).Count();
			if (index >= word.Length) return word;
			var rest = word.Substring(index + 1);
			if (allUpper) rest = rest.ToLower(culture);
			return word.Substring(0, index) + char.ToUpper(word[index], culture) + rest;
		}

		/// <summary>
		/// The text with the character at <paramref name="index"/> in upper case.
		/// </summary>
		public static string ToUppercase(this string text, int index)
		{
			if (string.IsNullOrEmpty(text) || index < 0 || index >= text.Length) return text;
			return text.Substring(0, index) + char.ToUpper(text[index], CultureInfo.CurrentCulture) + text.Substring(index + 1);
		}

		/// <summary>
		/// Splits into words, runs of whitespace and single punctuation signs, keeping all of them, so that joining the parts gives the text again.
		/// <paramref name="keptExpressions"/> (matched ignoring case, at word boundaries) stay one part each.
		/// </summary>
		public static IEnumerable<string> SplitAndKeepWhitespaceAndPunctuation(this string text, IEnumerable<string> keptExpressions = null)
		{
			var parts = new List<string>();
			if (string.IsNullOrEmpty(text)) return parts;
			var expressions = keptExpressions?.Where(e => !string.IsNullOrEmpty(e)).OrderByDescending(e => e.Length).ToList() ?? new List<string>();
			var word = new StringBuilder();

			void FlushWord()
			{
				if (word.Length == 0) return;
				parts.Add(word.ToString());
				word.Clear();
			}

			for (var i = 0; i < text.Length;)
			{
				if (word.Length == 0)
				{
					var expression = expressions.FirstOrDefault(e => string.Compare(text, i, e, 0, e.Length, StringComparison.OrdinalIgnoreCase) == 0
						&& (i + e.Length == text.Length || !char.IsLetterOrDigit(text[i + e.Length])));
					if (expression != null)
					{
						parts.Add(text.Substring(i, expression.Length));
						i += expression.Length;
						continue;
					}
				}

				var c = text[i];
				if (CharUnicodeInfo.IsWhitespace(c))
				{
					FlushWord();
					var start = i;
					while (i < text.Length && CharUnicodeInfo.IsWhitespace(text[i])) i++;
					parts.Add(text.Substring(start, i - start));
					continue;
				}
				if (CharUnicodeInfo.IsPunctuation(c, true))
				{
					FlushWord();
					parts.Add(c.ToString());
					i++;
					continue;
				}
				word.Append(c);
				i++;
			}
			FlushWord();
			return parts;
		}

		#endregion
	}
}
