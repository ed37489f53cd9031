/*
 * How far person teams match: none, partial, or full.
 */
namespace ZenlaNia.Citavi.Citations
{
	public enum PersonTeamsIdentity
	{
		None,
		Partial,
		Full
	}
}
