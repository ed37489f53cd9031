/*
 * Outcome levels; Unknown (0) comes before None, Full and Partial.
 */
namespace ZenlaNia.Citavi.Citations
{
	public enum Success
	{
		Unknown,
		None,
		Full,
		Partial
	}
}
