/*
 * Identifies the command bars of the reference editor target entity links; Toolbar is the only
 * one.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum MainFormReferenceEditorTargetEntityLinksCommandbarId
	{
		Toolbar
	}
}
