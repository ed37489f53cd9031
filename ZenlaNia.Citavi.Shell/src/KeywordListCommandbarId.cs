/*
 * Identifies the command bars of the keyword list: menu and toolbar.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum KeywordListCommandbarId
	{
		Menu,
		Toolbar
	}
}
