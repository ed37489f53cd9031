/*
 * Flags that combine; Prefix | Suffix gives 0x3, and None is 0.
 */
using System;

namespace ZenlaNia.Citavi.Citations
{
	[Flags]
	public enum MultipleCitationPrefixSuffixCollapsing
	{
		None	= 0x0,
		Prefix	= 0x1,
		Suffix	= 0x2
	}
}
