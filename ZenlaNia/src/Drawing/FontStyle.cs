using System;

namespace ZenlaNia.Drawing
{
	/// <summary>
	/// Character formats of a text unit in citations and bibliographies, and the markers that steer how they are built.
	/// Several names stand for the same flag.
	/// </summary>
	[Flags]
	public enum FontStyle
	{
		None = 0,
		Regular = None,
		Normal = None,
		Empty = None,

		#region Character formats

		Bold = 1 << 0,
		Italic = 1 << 1,
		Underline = 1 << 2,
		DoubleUnderline = 1 << 3,
		StrikeThrough = 1 << 4,
		Strikethrough = StrikeThrough,
		StrikeOut = StrikeThrough,
		Strikeout = StrikeThrough,
		Superscript = 1 << 5,
		SuperScript = Superscript,
		Subscript = 1 << 6,
		SubScript = Subscript,
		Baseline = 1 << 7,
		SmallCaps = 1 << 8,
		OpenType_Special_Small_Caps = SmallCaps,
		AllCaps = 1 << 9,
		AlmostAllCaps = 1 << 10,
		NoCaps = 1 << 11,
		Title = 1 << 12,
		Bidi = 1 << 13,
		Neutral = 1 << 14,
		HiddenTextStart = 1 << 15,
		HiddenTextEnd = 1 << 16,

		#endregion

		#region Kinds of text

		General = 1 << 17,
		GeneralAndPagination = 1 << 18,
		PrefixSuffix = 1 << 19,

		#endregion

		#region Build markers

		NoBuild = 1 << 20,
		Indicator = 1 << 21,
		Align_Left = 1 << 22,
		Align_Right = 1 << 23,
		SameAsPrevious = 1 << 24,
		InheritFromPrevious = SameAsPrevious,
		PreviousElementStyle = SameAsPrevious,
		SameAsNext = 1 << 25,
		InheritFromNext = SameAsNext,
		NextElementStyle = SameAsNext,
		Inherited = 1 << 26,
		Mixed = 1 << 27,
		ToggleAutomaticBold = 1 << 28,
		ToggleAutomaticItalics = 1 << 29

		#endregion
	}
}
