/*
 * Decides, as a bool, whether a conditional template applies to a citation.
 */
namespace ZenlaNia.Citavi.Citations
{
	public interface ITemplateConditionMacro
	{
		bool IsTemplateForReference(ConditionalTemplate template, Citation citation);
	}
}
