/*
 * Menus of the main form preview toolbar: More, Tasks and Tools.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum MainFormPreviewCommandbarMenuId
	{
		More,
		Tasks,
		Tools
	}
}
