/*
 * Tells a main bibliography index apart from a sub-index.
 */
namespace ZenlaNia.Citavi.Citations
{
	public enum IndexInBibliographyType
	{
		MainIndex,
		SubIndex
	}
}
