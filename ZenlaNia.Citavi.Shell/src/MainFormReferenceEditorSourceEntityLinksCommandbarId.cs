/*
 * Identifies the command bars of the reference editor source entity links; Standard is the only
 * one.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum MainFormReferenceEditorSourceEntityLinksCommandbarId
	{
		Standard
	}
}
