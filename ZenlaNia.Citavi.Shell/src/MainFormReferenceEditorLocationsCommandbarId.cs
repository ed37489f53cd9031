/*
 * Identifies the command bars of the reference editor locations; Toolbar is the only one.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum MainFormReferenceEditorLocationsCommandbarId
	{
		Toolbar
	}
}
