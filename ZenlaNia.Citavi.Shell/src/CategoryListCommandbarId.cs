/*
 * Identifies the command bars of the category list; Standard is the only one.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum CategoryListCommandbarId
	{
		Standard
	}
}
