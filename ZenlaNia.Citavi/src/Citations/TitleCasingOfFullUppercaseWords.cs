/*
 * Title casing for words in all capitals: auto, never, or always.
 */
namespace ZenlaNia.Citavi.Citations
{
	public enum TitleCasingOfFullUppercaseWords
	{
		Auto,
		Never,
		Always
	}
}
