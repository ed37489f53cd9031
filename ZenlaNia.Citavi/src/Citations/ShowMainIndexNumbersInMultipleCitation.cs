/*
 * When main index numbers show in a multiple citation; AllEntries is an alias of Always, and both
 * are 0.
 */
namespace ZenlaNia.Citavi.Citations
{
	public enum ShowMainIndexNumbersInMultipleCitation
	{
		Always,
		AlwaysButOncePerRange,
		Once,
		OnceOnlyWhenAllReferencesAreOfSingleMainIndex,
		AllEntries = Always
	}
}
