/*
 * Identifies the command bars of the library list: menu and toolbar.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum LibraryListCommandbarId
	{
		Menu,
		Toolbar
	}
}
