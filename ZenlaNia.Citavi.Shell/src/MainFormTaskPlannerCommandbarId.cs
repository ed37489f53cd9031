/*
 * Identifies the command bars of the task planner: menu and toolbar.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum MainFormTaskPlannerCommandbarId
	{
		Menu,
		Toolbar
	}
}
