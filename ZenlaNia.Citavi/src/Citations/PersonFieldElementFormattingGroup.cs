/*
 * Four groups, numbered 0 to 3 in the order First, Second, Last, Suppressed.
 */
namespace ZenlaNia.Citavi.Citations
{
	public enum PersonFieldElementFormattingGroup
	{
		First, Second, Last, Suppressed
	}
}
