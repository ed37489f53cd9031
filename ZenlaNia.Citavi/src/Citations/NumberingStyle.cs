/*
 * Page numbering styles; FullRange, value 0, is the default.
 */
namespace ZenlaNia.Citavi.Citations
{
	public enum NumberingStyle
	{
		FullRange,
		StartPageOnly,
		AbbreviateLastPage,
		AbbreviateLastPageKeepingTwoDigits,
		ChicagoManualOfStyle,
		Empty,
		Numeric,
	}
}
