/*
 * The gender makeup of a single person or a team; Unknown at 0 comes before the single and team
 * cases.
 */
namespace ZenlaNia.Citavi.Citations
{
	public enum PersonTeamGenderStructure
	{
		Unknown,
		SingleFemale,
		SingleMale,
		SingleNeuter,
		TeamOfFemalesOnly,
		TeamOfMalesOnly,
		TeamOfNeutersOnly,
		TeamOfMalesAndFemales,
		TeamOfFemalesAndNeuters,
		TeamOfMalesAndNeuters,
		TeamOfMalesFemalesAndNeuters
	}
}
