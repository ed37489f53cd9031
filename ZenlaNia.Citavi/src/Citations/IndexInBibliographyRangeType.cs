/*
 * Tells main-index ranges apart from sub-index ranges.
 */
namespace ZenlaNia.Citavi.Citations
{
	public enum IndexInBibliographyRangeType
	{
		MainIndexRange,
		SubIndexRange
	}
}
