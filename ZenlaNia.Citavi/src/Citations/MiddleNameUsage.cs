/*
 * Middle names to use: all of them, only the first, or none.
 */
namespace ZenlaNia.Citavi.Citations
{
	public enum MiddleNameUsage
	{
		All,
		FirstOnly,
		None
	}
}
