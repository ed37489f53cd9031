/*
 * Flags that combine; for example, Option1 | Option2 gives 0x3.
 */
using System;

namespace ZenlaNia.Citavi.Citations
{
	[Flags]
	public enum PlaceholderEntryOption
	{
		None	= 0x0,
		Option1 = 0x1,
		Option2 = 0x2,
		Option3 = 0x4
	}
}
