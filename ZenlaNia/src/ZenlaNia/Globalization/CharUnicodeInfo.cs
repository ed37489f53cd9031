using System.Globalization;

namespace ZenlaNia.Globalization
{
	/// <summary>
	/// Character classes as the citation formatting needs them, based on the Unicode categories.
	/// </summary>
	public static class CharUnicodeInfo
	{
		public static UnicodeCategory GetUnicodeCategory(char c) => System.Globalization.CharUnicodeInfo.GetUnicodeCategory(c);

		public static bool IsLetter(char c) => char.IsLetter(c);

		public static bool IsLowercaseLetter(char c) => GetUnicodeCategory(c) == UnicodeCategory.LowercaseLetter;

		/// <summary>
		/// Whitespace, the no-break and zero-width spaces included.
		/// </summary>
		public static bool IsWhitespace(char c) => char.IsWhiteSpace(c) || c == '\u200B' || c == '\uFEFF';

		/// <summary>
		/// Punctuation; with <paramref name="includeSymbols"/> also math, currency and other symbols (e.g. '+', '$', '§').
		/// </summary>
		public static bool IsPunctuation(char c, bool includeSymbols = false) => char.IsPunctuation(c) || includeSymbols && char.IsSymbol(c);
	}
}
