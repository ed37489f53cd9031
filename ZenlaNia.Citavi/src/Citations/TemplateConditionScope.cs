/*
 * The scope a template condition looks at, with Unknown as 0.
 */
namespace ZenlaNia.Citavi.Citations
{
	public enum TemplateConditionScope
	{
		Unknown,
		Data,
		Placeholder,
		Context,
		Other
	}
}
