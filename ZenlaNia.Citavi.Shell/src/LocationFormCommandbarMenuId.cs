/*
 * Identifies the menus of the location form command bar; Tools is the only one.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum LocationFormCommandbarMenuId
	{
		Tools
	}
}
