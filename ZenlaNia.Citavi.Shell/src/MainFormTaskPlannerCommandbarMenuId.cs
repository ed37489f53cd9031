/*
 * Menus of the task planner, covering file, project, new task, print, tasks, tools, view and
 * window.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum MainFormTaskPlannerCommandbarMenuId
	{
		ChangeProjectColor,
		Edit,
		File,
		FileThisProject,
		Help,
		Language,
		Lists,
		NewTask,
		NewThought,
		OpenProject,
		Print,
		PrintToFile,
		Tasks,
		Tools,
		View,
		Window
	}
}
