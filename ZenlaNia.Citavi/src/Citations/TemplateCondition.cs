/*
 * Abstract base for template conditions: it declares the naming, relevance and evaluation members
 * that concrete conditions implement, and it gives conditions an ordering. Ordering compares
 * TemplateConditionType first and Scope second, so two conditions with equal type and scope
 * compare as equal whatever their names.
 */
using System;
using System.Globalization;

namespace ZenlaNia.Citavi.Citations
{
	[Serializable]
	public abstract class TemplateCondition : IComparable<TemplateCondition>
	{
		public abstract bool HasUserDefinedName { get; }
		public abstract string Name { get; set; }
		public abstract string Notes { get; set; }
		public abstract TemplateConditionType TemplateConditionType { get; }
		public abstract TemplateConditionScope Scope { get; }
		public abstract string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType);
		public abstract string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType, CultureInfo culture);
		public bool IsBuiltInCondition => this is CustomTemplateCondition customCondition && customCondition.Version != null;
    
		/// <summary>
		/// The public overload also receives the template, while the internal one judges the
		/// citation alone.
		/// </summary>
		public abstract bool IsMet(Template template, Citation citation);
		internal abstract bool IsMet(Citation citation);
		public abstract bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType);
		public abstract bool IsRelevantFor(RuleSetType ruleSetType);
        /// <summary>
        /// Any instance sorts after null; otherwise enum CompareTo orders by each enum's underlying
        /// value.
        /// </summary>
        int IComparable<TemplateCondition>.CompareTo(TemplateCondition other)
        {
            if (other == null)
            {
                return 1;
            }
			if (TemplateConditionType != other.TemplateConditionType)
            {
                return TemplateConditionType.CompareTo(other.TemplateConditionType);
            }
			if (Scope != other.Scope)
            {
                return Scope.CompareTo(other.Scope);
            }
            return 0;
        }
    }
}
