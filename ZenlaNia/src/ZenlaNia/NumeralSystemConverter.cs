using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace ZenlaNia
{
	/// <summary>
	/// Converts numbers between Arabic, Roman and letter forms.
	/// </summary>
	public static class NumeralSystemConverter
	{
		#region Fields

		static readonly int[] RomanValues = { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };
		static readonly string[] RomanSymbols = { "M", "CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I" };
		static readonly Regex RomanRegex = new Regex("^M{0,4}(CM|CD|D?C{0,3})(XC|XL|L?X{0,3})(IX|IV|V?I{0,3})$", RegexOptions.Compiled | RegexOptions.IgnoreCase);

		#endregion

		#region Roman

		/// <summary>
		/// The number in Roman numerals (1 to 4999); other numbers stay Arabic.
		/// </summary>
		public static string ToRomanNumber(int number, bool lowercase)
		{
			if (number <= 0 || number >= 5000) return number.ToString(CultureInfo.InvariantCulture);
			var sb = new StringBuilder();
			for (var i = 0; i < RomanValues.Length; i++)
			{
				while (number >= RomanValues[i])
				{
					sb.Append(RomanSymbols[i]);
					number -= RomanValues[i];
				}
			}
			return lowercase ? sb.ToString().ToLowerInvariant() : sb.ToString();
		}

		/// <summary>
		/// An Arabic number text in Roman numerals; text that is no number is returned as it is.
		/// </summary>
		public static string ToRomanNumber(string number, bool lowercase) => int.TryParse(number?.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? ToRomanNumber(value, lowercase) : number;

		public static bool IsRomanNumber(string text) => !string.IsNullOrWhiteSpace(text) && RomanRegex.IsMatch(text.Trim());

		public static bool IsLowercaseRomanNumber(string text) => IsRomanNumber(text) && text.Trim().All(char.IsLower);

		/// <summary>
		/// A Roman number as Arabic digits; an Arabic number is returned as it is, other text gives an empty string.
		/// </summary>
		public static string ToArabicNumber(string text)
		{
			if (IsArabicNumber(text)) return text.Trim();
			if (!IsRomanNumber(text)) return string.Empty;
			var roman = text.Trim().ToUpperInvariant();
			var value = 0;
			for (var i = 0; i < roman.Length; i++)
			{
				var current = RomanDigit(roman[i]);
				var next = i + 1 < roman.Length ? RomanDigit(roman[i + 1]) : 0;
				value += current < next ? -current : current;
			}
			return value.ToString(CultureInfo.InvariantCulture);
		}

		static int RomanDigit(char c)
		{
			switch (c)
			{
				case 'I': return 1;
				case 'V': return 5;
				case 'X': return 10;
				case 'L': return 50;
				case 'C': return 100;
				case 'D': return 500;
				case 'M': return 1000;
				default: return 0;
			}
		}

		#endregion

		#region Arabic and letters

		public static bool IsArabicNumber(string text) => !string.IsNullOrWhiteSpace(text) && text.Trim().All(c => c >= '0' && c <= '9');

		/// <summary>
		/// The number as letters: 1 = a, 26 = z, 27 = aa, 28 = ab …
		/// </summary>
		public static string ToLetter(int number, bool lowercase)
		{
			if (number <= 0) return string.Empty;
			var sb = new StringBuilder();
			while (number > 0)
			{
				number--;
				sb.Insert(0, (char)((lowercase ? 'a' : 'A') + number % 26));
				number /= 26;
			}
			return sb.ToString();
		}

		/// <summary>
		/// An Arabic number text as letters; text that is no number is returned as it is.
		/// </summary>
		public static string ToLetter(string number, bool lowercase) => int.TryParse(number?.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? ToLetter(value, lowercase) : number;

		/// <summary>
		/// The number in <paramref name="numeralSystem"/>; Arabic numbers are padded on the left to <paramref name="minimumLength"/>
		/// with <paramref name="fillWith"/>.
		/// </summary>
		public static string IntToString(int number, NumeralSystem numeralSystem, int minimumLength = 0, string fillWith = null)
		{
			switch (numeralSystem)
			{
				case NumeralSystem.RomanUpper:
					return ToRomanNumber(number, false);
				case NumeralSystem.RomanLower:
					return ToRomanNumber(number, true);
				case NumeralSystem.LetterUpper:
					return ToLetter(number, false);
				case NumeralSystem.LetterLower:
					return ToLetter(number, true);
				default:
					var text = number.ToString(CultureInfo.InvariantCulture);
					if (string.IsNullOrEmpty(fillWith) || text.Length >= minimumLength) return text;
					var padding = new StringBuilder();
					while (padding.Length + text.Length < minimumLength) padding.Append(fillWith);
					return padding.ToString().Substring(0, minimumLength - text.Length) + text;
			}
		}

		#endregion
	}
}
