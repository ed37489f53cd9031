/*
 * Where ungrouped references go: top or bottom.
 */
namespace ZenlaNia.Citavi.Citations
{
	public enum UngroupedReferencesPosition
	{
		Top,
		Bottom
	}
}
