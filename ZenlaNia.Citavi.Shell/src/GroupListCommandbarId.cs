/*
 * Identifies the command bars of the group list: menu and toolbar.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum GroupListCommandbarId
	{
		Menu,
		Toolbar
	}
}
