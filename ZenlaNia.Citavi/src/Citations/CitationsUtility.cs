using System.Linq;

namespace ZenlaNia.Citavi.Citations
{
	/// <summary>
	/// Helpers shared by the citation elements and the style analysis.
	/// </summary>
	public static class CitationsUtility
	{
		/// <summary>
		/// Whether <paramref name="template"/> is a conditional template that tests
		/// <paramref name="condition"/>. A built-in condition counts by its id, any other by
		/// identity.
		/// </summary>
		public static bool ContainsCondition(this Template template, TemplateCondition condition)
		{
			if (condition == null || !(template is ConditionalTemplate conditionalTemplate) || conditionalTemplate.Conditions == null)
				return false;

			if (condition is BuiltInTemplateCondition builtInCondition)
			{
				return conditionalTemplate.Conditions
					.OfType<BuiltInTemplateCondition>()
					.Any(item => item.BuiltInTemplateConditionId == builtInCondition.BuiltInTemplateConditionId);
			}

			return conditionalTemplate.Conditions.Any(item => ReferenceEquals(item, condition));
		}
	}
}
