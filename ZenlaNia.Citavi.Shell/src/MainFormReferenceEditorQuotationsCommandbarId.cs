/*
 * Identifies the command bars of the reference editor quotations; Toolbar is the only one.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum MainFormReferenceEditorQuotationsCommandbarId
	{
		Toolbar
	}
}
