/*
 * Identifies the command bars of the main form preview; Toolbar is the only one.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum MainFormPreviewCommandbarId
	{
		Toolbar
	}
}
