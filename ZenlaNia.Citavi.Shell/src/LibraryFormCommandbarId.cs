/*
 * Identifies the command bars of the library form; Common is the only one.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum LibraryFormCommandbarId
	{
		Common
	}
}
