/*
 * Editing mode: the default mode or a separate window.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum EditMode
	{
		Default,
		Window
	}
}
