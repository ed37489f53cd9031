/*
 * Identifies the command bars of the reference editor navigation; Toolbar is the only one.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum MainFormReferenceEditorNavigationCommandbarId
	{
		Toolbar
	}
}
