/*
 * Exposes one integer constant, Await, usable in compile-time expressions.
 */
namespace ZenlaNia.Citavi
{
	public static class Pragmas
	{
		public const int Await = 4014;
	}
}
