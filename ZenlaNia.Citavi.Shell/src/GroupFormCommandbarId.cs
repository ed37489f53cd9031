/*
 * Identifies the command bars of the group form; Standard is the only one.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum GroupFormCommandbarId
	{
		Standard
	}
}
