/*
 * Identifies the menus of the category list command bar; Tools is the only one.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum CategoryListCommandbarMenuId
	{
		Tools
	}
}
