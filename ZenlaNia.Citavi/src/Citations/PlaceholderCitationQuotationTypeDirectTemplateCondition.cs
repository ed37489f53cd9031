/*
 * Implements a built-in template condition that holds when a placeholder citation points to a
 * knowledge item marked as a direct quotation. The private constructor limits the type to the
 * static Default instance. When serialized, the instance stores only its condition id and
 * redirects deserialization to BuiltInTemplateConditionSerializationHelper. Reference type never
 * limits where the condition applies, but it applies only to in-text citation and footnote rule
 * sets. PlaceholderCitationQuotationTypeNotDirectTemplateCondition returns the opposite result for
 * placeholders that have an entry.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace ZenlaNia.Citavi.Citations
{
    [Serializable]
    public sealed class PlaceholderCitationQuotationTypeDirectTemplateCondition : BuiltInTemplateCondition, ISerializable
    {
        #region Variables
        /// <summary>
        /// Created once when the type is initialized and returned by Default.
        /// </summary>
        static PlaceholderCitationQuotationTypeDirectTemplateCondition _default = new PlaceholderCitationQuotationTypeDirectTemplateCondition();
        #endregion

        #region Properties
        public override BuiltInTemplateConditionId BuiltInTemplateConditionId => BuiltInTemplateConditionId.PlaceholderCitationQuotationTypeDirect;
        public static PlaceholderCitationQuotationTypeDirectTemplateCondition Default => _default;
        /// <summary>
        /// The doubled braces produce single braces in the output: "{Faulkner 2010 #123D: 12-14}".
        /// </summary>
        public override string Notes => $"Placeholder refers to a direct quotation: {{Faulkner 2010 #123D: 12-14}}.";
        public override TemplateConditionScope Scope => TemplateConditionScope.Placeholder;

        #endregion

        #region Constructors
        PlaceholderCitationQuotationTypeDirectTemplateCondition() { }
        #endregion

        #region Methods

        #region Serialization
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The helper type is written in place of this class, together with the id as the only
            // value.
            info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
            info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
        }
        #endregion
        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType) =>
            GetNameLocalizedForReferenceType(referenceType, parentReferenceType, null);
        /// <summary>
        /// Resource key "BuiltInTemplateConditionId_PlaceholderCitationQuotationTypeDirect", looked
        /// up for the given culture, or for the current UI culture when the culture is null.
        /// </summary>
        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType, CultureInfo culture) =>
            Resources.StyleEditor.ResourceManager.GetString($"{nameof(BuiltInTemplateConditionId)}_{ BuiltInTemplateConditionId.PlaceholderCitationQuotationTypeDirect }", culture);

        internal override bool IsMet(Citation citation)
        {
            if (citation == null)
                return false;

            if (citation.Reference == null)
                return false;

            if (!(citation is PlaceholderCitation placeholderCitation))
                return false;

            // A placeholder citation without an Entry cannot carry a quotation type, so it returns
            // false.
            if (placeholderCitation.Entry == null)
                return false;

            // Only DirectQuotation matches.
            return placeholderCitation.Entry.QuotationType == QuotationType.DirectQuotation;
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
