/*
 * A flags enum of character groups: each group owns one bit from 1 << 0 to 1 << 16, and the other
 * names are aliases or ORed unions of those bits, so callers can pass any union and
 * StringUtility.Clean tests each group with HasFlag.
 */
namespace System
{
	/// <summary>
	/// Groups of characters that <see cref="StringUtility.Clean(string, IllegalCharacters, bool, char[])"/> removes or replaces.
	/// Several names stand for the same group because callers use them interchangeably.
	/// </summary>
	[Flags]
	public enum IllegalCharacters
	{
		None = 0,

		#region Control characters

		ControlCharacters = 1 << 0,
		Control = ControlCharacters,
		ControlCodesAndTabs = ControlCharacters | Tabs,
		Delete = 1 << 1,
		FormFeed = 1 << 2,
		Break = FormFeed,

		#endregion

		#region Whitespace

		Tabs = 1 << 3,
		TABS = Tabs,
		TabStop = Tabs,
		LineFeed = 1 << 4,
		ReturnCarriage = 1 << 5,
		CRLF = LineFeed | ReturnCarriage,
		/// <summary>
		/// Bit 6 is the Line bit, so LineBreaks also covers the Unicode line and paragraph
		/// separators and U+0085, not just CR and LF.
		/// </summary>
		LineBreaks = CRLF | 1 << 6,
		Linebreaks = LineBreaks,
		NewLine = LineBreaks,
		NewLines = LineBreaks,
		Line = 1 << 6,
		Line_Separators = Line,
		ExtendedWhitespace = 1 << 7,
		Whitespace = 1 << 8,
		LeadingOrTrailingWhiteSpace = 1 << 9,

		#endregion

		#region Special characters

		BackSlash = 1 << 10,
		ForwardSlash = 1 << 11,
		CommaList = 1 << 12,
		RtfChars = 1 << 13,
		FormField = 1 << 14,
		SpecialCharacters = 1 << 15,
		InvalidText = ControlCharacters | Delete | 1 << 16,

		#endregion

		#region Combinations

		NameFields = ControlCharacters | Delete | FormFeed | Tabs | LineBreaks | ExtendedWhitespace | LeadingOrTrailingWhiteSpace,
		CategoryName = NameFields | BackSlash,
		Sort = NameFields | SpecialCharacters,
		All = ~0

		#endregion
	}
}
