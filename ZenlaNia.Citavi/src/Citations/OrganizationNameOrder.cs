/*
 * Orders or reductions of an organization name and its abbreviation.
 */
namespace ZenlaNia.Citavi.Citations
{
	public enum OrganizationNameOrder
	{
		NameAbbreviation,
		AbbreviationName,
		NameOnly,
		AbbreviationOnly
	}
}
