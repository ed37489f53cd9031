/*
 * Declares only ToString, which every class already inherits from object.
 */
namespace ZenlaNia.Citavi
{
	public interface IMruFile
	{
		string ToString();
	}
}
