/*
 * Kinds of template condition: built in or custom.
 */
namespace ZenlaNia.Citavi.Citations
{
	public enum TemplateConditionType
	{
		BuiltIn,
		Custom
	}
}
