/*
 * Rule set override choices, with None at 0 as the default value.
 */
namespace ZenlaNia.Citavi.Citations
{
	public enum RuleSetOverride
	{
		None,
		Bibcit,
		Textcit,
		Footcit
	}
}
