/*
 * Bit options that combine; for example, Option1 | Option3 gives 0x5, and None is zero.
 */
using System;

namespace ZenlaNia.Citavi.Citations
{
	[Flags]
	public enum FormatOptions
	{
		None = 0,
		Option1 = 0x1,
		Option2 = 0x2,
		Option3 = 0x4
	}
}
