/*
 * Identifies the menus of the reference editor tasks; NewRoutineTask is the only one.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum MainFormReferenceEditorTasksCommandbarMenuId
	{
		NewRoutineTask
	}
}
