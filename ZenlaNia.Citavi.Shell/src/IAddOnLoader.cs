/*
 * Contract for loading a CitaviAddOn from a binary at a given path.
 */
namespace ZenlaNia.Citavi.Shell
{
	public interface IAddOnLoader
	{
		CitaviAddOn LoadBinary(string path);
	}
}
