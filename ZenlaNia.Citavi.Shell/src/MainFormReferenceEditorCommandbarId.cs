/*
 * Identifies the command bars of the reference editor: menu and toolbar.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum MainFormReferenceEditorCommandbarId
	{
		Menu,
		Toolbar
	}
}
