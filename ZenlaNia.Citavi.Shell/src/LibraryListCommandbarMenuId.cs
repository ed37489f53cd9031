/*
 * Menus of the library list: File, Edit, Libraries, Window and Help.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum LibraryListCommandbarMenuId
	{
		File,
		Edit,
		Libraries,
		Window,
		Help
	}
}
