/*
 * Ways to collapse several citations into one. None is 0 and the default, and the other members
 * are numbered by their position, so their order matters.
 */
namespace ZenlaNia.Citavi.Citations
{
	public enum MultipleCitationCollapsingType
	{
		None,
		
		SubIndexRange,
		
		FullSubIndexRange,
		
		SubIndexCluster,
		
		FullSubIndexCluster,
		
		MainIndexRange,
		
		MainIndexRangeWithFullSubIndexRangesOrClusters,
		
		PersonName,
		
		PersonNameWithYearsInParentheses,
		
		PersonNameYear,
		
		PersonNameYearWithYearsInParentheses,
		
		PersonNameYearSuffixRange,

		PersonNameYearSuffixRangeWithYearsInParentheses,

		CitationKey,

		CitationKeySuffixRange
	}
}
