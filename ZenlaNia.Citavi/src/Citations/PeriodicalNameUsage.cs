/*
 * The periodical name form to use: full, standard, or a user abbreviation.
 */
namespace ZenlaNia.Citavi.Citations
{
	public enum PeriodicalNameUsage
	{
		Name,
		StandardAbbreviation,
		UserAbbreviation1,
		UserAbbreviation2
	}
}
