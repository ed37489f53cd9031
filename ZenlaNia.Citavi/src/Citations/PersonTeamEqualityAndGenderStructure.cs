/*
 * Has the same members as PersonTeamGenderStructure, except that None takes the place of Unknown
 * at 0, so the values match one to one.
 */
namespace ZenlaNia.Citavi.Citations
{
	public enum PersonTeamEqualityAndGenderStructure
	{
		None,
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
