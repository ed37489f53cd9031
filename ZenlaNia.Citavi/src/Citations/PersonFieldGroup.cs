/*
 * Unknown comes first here, so First is 1, unlike 0 in the formatting groups.
 */
namespace ZenlaNia.Citavi.Citations
{
	public enum PersonFieldGroup
	{
		Unknown,
		First,
		Second,
		Last,
		Suppressed
	}
}
