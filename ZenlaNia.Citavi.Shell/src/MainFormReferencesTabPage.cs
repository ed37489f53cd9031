/*
 * Tab pages of the references workspace, from Overview to TasksAndLocations.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum MainFormReferencesTabPage
	{
		Overview,
		Reference,
		Content,
		Context,
		Quotations,
		TasksAndLocations
	}
}
