/*
 * Identifies the command bars of the location form; Toolbar is the only one.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum LocationFormCommandbarId
	{
		Toolbar
	}
}
