/*
 * Menus of the keyword list: File, Edit, Keywords, Window and Help.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum KeywordListCommandbarMenuId
	{
		File,
		Edit,
		Keywords,
		Window,
		Help
	}
}
