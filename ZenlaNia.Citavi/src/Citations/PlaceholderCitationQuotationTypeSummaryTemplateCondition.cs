/*
 * Implements a built-in template condition that holds when a placeholder citation points to a
 * knowledge item marked as a summary. Default returns the only instance, because the constructor
 * is private. When serialized, the instance stores its condition id alone and names
 * BuiltInTemplateConditionSerializationHelper as the type to rebuild. Reference type never limits
 * where the condition applies, but it applies only to in-text citation and footnote rule sets. Its
 * checks follow the same order as the other quotation-type conditions.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace ZenlaNia.Citavi.Citations
{
    [Serializable]
    public sealed class PlaceholderCitationQuotationTypeSummaryTemplateCondition : BuiltInTemplateCondition, ISerializable
    {
        #region Variables
        /// <summary>
        /// Created once, when the type is initialized, and returned by Default.
        /// </summary>
        static PlaceholderCitationQuotationTypeSummaryTemplateCondition _default = new PlaceholderCitationQuotationTypeSummaryTemplateCondition();
        #endregion

        #region Properties
        public override BuiltInTemplateConditionId BuiltInTemplateConditionId => BuiltInTemplateConditionId.PlaceholderCitationQuotationTypeSummary;
        public static PlaceholderCitationQuotationTypeSummaryTemplateCondition Default => _default;
        /// <summary>
        /// The doubled braces are written as single braces, giving "{Faulkner 2010 #123S: 12-14}".
        /// </summary>
        public override string Notes => $"Placeholder refers to a summary: {{Faulkner 2010 #123S: 12-14}}.";
        public override TemplateConditionScope Scope => TemplateConditionScope.Placeholder;

        #endregion

        #region Constructors
        PlaceholderCitationQuotationTypeSummaryTemplateCondition() { }
        #endregion

        #region Methods

        #region Serialization
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The formatter records the helper type instead of this class, with the id under
            // "_builtInTemplateConditionId".
            info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
            info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
        }
        #endregion
        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType) =>
            GetNameLocalizedForReferenceType(referenceType, parentReferenceType, null);
        /// <summary>
        /// Resource key "BuiltInTemplateConditionId_PlaceholderCitationQuotationTypeSummary",
        /// looked up for the given culture, or for the current UI culture when the culture is null.
        /// </summary>
        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType, CultureInfo culture) =>
            Resources.StyleEditor.ResourceManager.GetString($"{nameof(BuiltInTemplateConditionId)}_{ BuiltInTemplateConditionId.PlaceholderCitationQuotationTypeSummary }", culture);

        internal override bool IsMet(Citation citation)
        {
            if (citation == null)
                return false;

            if (citation.Reference == null)
                return false;

            if (!(citation is PlaceholderCitation placeholderCitation))
                return false;

            // A placeholder citation with no Entry returns false before the quotation type is
            // compared.
            if (placeholderCitation.Entry == null)
                return false;

            // Only QuotationType.Summary matches.
            return placeholderCitation.Entry.QuotationType == QuotationType.Summary;
        }

        public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType) => true;
        /// <summary>
        /// Returns true only for InTextCitation and Footnote.
        /// </summary>
        public override bool IsRelevantFor(RuleSetType ruleSetType)
        {
            return ruleSetType == RuleSetType.InTextCitation ||
                ruleSetType == RuleSetType.Footnote;
        }
        #endregion
    }
}
