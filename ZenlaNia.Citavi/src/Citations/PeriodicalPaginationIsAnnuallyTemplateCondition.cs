/*
 * Defines a built-in template condition that holds when the cited reference's periodical uses
 * annual pagination. A private constructor and a static field give one shared instance, reached
 * through Default. IsMet walks from the citation to the reference, the periodical and its
 * pagination. Serialization writes only the condition id, and CitationsUtility.ContainsCondition
 * also compares built-in conditions by that id.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using R = ZenlaNia.Resources.StyleEditor;

namespace ZenlaNia.Citavi.Citations
{
    /// <summary>
    /// Singleton condition that is met when the periodical of the cited reference has annual pagination.
    /// </summary>
    [Serializable]
    public sealed class PeriodicalPaginationIsAnnuallyTemplateCondition : BuiltInTemplateCondition, ISerializable
    {
        #region Methods

        /// <summary>
        /// Private, so the instance in _default is the only one this class creates.
        /// </summary>
        private PeriodicalPaginationIsAnnuallyTemplateCondition()
        {
        }

        #endregion

        #region Properties

        public override BuiltInTemplateConditionId BuiltInTemplateConditionId =>
            BuiltInTemplateConditionId.PeriodicalPaginationIsAnnually;

        public static PeriodicalPaginationIsAnnuallyTemplateCondition Default => _default;

        public override string Notes => "The periodical is paginated annually.";

        public override TemplateConditionScope Scope => TemplateConditionScope.Data;

        #endregion

        #region Methods

        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType,
            ReferenceType parentReferenceType)
        {
            return GetNameLocalizedForReferenceType(referenceType, parentReferenceType, null);
        }

        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType,
            ReferenceType parentReferenceType, CultureInfo culture)
        {
            // The key is the enum type name and member joined by "_". Both reference types are
            // ignored. A null culture, as the two-argument overload passes, makes ResourceManager
            // use the current UI culture.
            return R.ResourceManager.GetString(string.Format("{0}_{1}", typeof(BuiltInTemplateConditionId).Name,
                BuiltInTemplateConditionId.PeriodicalPaginationIsAnnually.ToString()), culture);
        }

        /// <summary>
        /// A null citation, reference or periodical gives false, not an exception. Only Annually
        /// matches, so a periodical paginated in fascicles is not met.
        /// </summary>
        internal override bool IsMet(Citation citation)
        {
            if (citation == null) return false;
            var reference = citation.Reference;
            if (reference == null) return false;
            return reference.Periodical != null && reference.Periodical.Pagination == Pagination.Annually;
        }

        /// <summary>
        /// Relevant only where Periodical is a core field; the parent type plays no part.
        /// </summary>
        public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
        {
            if (referenceType == null)
                return false;

            return referenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Periodical);
        }

        public override bool IsRelevantFor(RuleSetType ruleSetType)
        {
            return true;
        }

        /// <summary>
        /// Only the id goes into the stream. SetType names
        /// BuiltInTemplateConditionSerializationHelper as the type built when reading, so no
        /// instance of this class is serialized.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
            info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
        }

        #endregion

        #region Fields

        private static PeriodicalPaginationIsAnnuallyTemplateCondition _default = new PeriodicalPaginationIsAnnuallyTemplateCondition();

        #endregion
    }
}
