/*
 * Identifies the command bars of the reference editor filter; Toolbar is the only one.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum MainFormReferenceEditorFilterCommandbarId
	{
		Toolbar
	}
}
