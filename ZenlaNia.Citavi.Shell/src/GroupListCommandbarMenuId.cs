/*
 * Menus of the group list: File, Edit, Groups, Window and Help.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum GroupListCommandbarMenuId
	{
		File,
		Edit,
		Groups,
		Window,
		Help
	}
}
