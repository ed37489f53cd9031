/*
 * Sort orders for citations, each with an explicit value from 0 to 11, so reordering the lines
 * changes no member's number.
 */
namespace ZenlaNia.Citavi.Citations
{
	public enum CitationStyleSortOption
	{
		AuthorYearTitle          = 0,
		AuthorThenYearAscendingThenTitle = 1,
		AuthorThenYearDescendingThenTitle = 2,
		FirstAuthorYearTitle = 3,
		FirstAuthorOnlyThenYearAscendingThenTitle = 4,
		FirstAuthorOnlyThenYearDescendingThenTitle = 5,
		APA = 6,
		OrderOfAppearance = 7,
		IndexInBibliography = 8,
		Custom = 9,
		CustomSortMacro = 10,
		CitationKeyThenYearAscendingThenTitle = 11,
	}
} 
