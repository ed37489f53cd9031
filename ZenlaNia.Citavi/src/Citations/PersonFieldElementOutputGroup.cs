/*
 * Two output groups: First (0) and Second (1).
 */
namespace ZenlaNia.Citavi.Citations
{
	public enum PersonFieldElementOutputGroup
	{
		First, Second
	}
}
