/*
 * The series title name form to use: full, standard, or a user abbreviation.
 */
namespace ZenlaNia.Citavi.Citations
{
	public enum SeriesTitleNameUsage
	{
		Name,
		StandardAbbreviation,
		UserAbbreviation1,
		UserAbbreviation2
	}
}
