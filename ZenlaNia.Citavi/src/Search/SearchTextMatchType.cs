using System;

namespace ZenlaNia.Citavi.Search
{
	/// <summary>
	/// How search text is matched; the options combine.
	/// </summary>
	[Flags]
	public enum SearchTextMatchType
	{
		None = 0,
		MatchCase = 1,
		MatchEquivalentCharacters = 2,
		MatchWholeWord = 4
	}
}
