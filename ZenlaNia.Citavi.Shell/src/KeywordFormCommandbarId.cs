/*
 * Identifies the command bars of the keyword form; Standard is the only one.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum KeywordFormCommandbarId
	{
		Standard
	}
}
