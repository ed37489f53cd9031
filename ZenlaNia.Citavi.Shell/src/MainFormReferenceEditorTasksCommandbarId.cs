/*
 * Identifies the command bars of the reference editor tasks; Toolbar is the only one.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum MainFormReferenceEditorTasksCommandbarId
	{
		Toolbar
	}
}
