/*
 * Content control targets: undefined (0), or placeholder.
 */
namespace ZenlaNia.Citavi.Citations
{
	public enum ContentControlTargetType
	{
		Undefined,
		Placeholder
	}
}
