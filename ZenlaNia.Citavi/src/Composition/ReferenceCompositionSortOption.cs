/*
 * Reference sort order when composing: citation style, custom, or order of appearance.
 */
namespace ZenlaNia.Citavi.Composition
{
	public enum ReferenceCompositionSortOption
	{
		CitationStyle,
		Custom,
		OrderOfAppearance,
	}
}
