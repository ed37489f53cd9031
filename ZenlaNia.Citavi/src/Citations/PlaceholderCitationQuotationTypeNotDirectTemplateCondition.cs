/*
 * Implements a built-in template condition that holds when a placeholder citation has an entry
 * whose quotation type is anything other than a direct quotation. The private constructor limits
 * the type to the static Default instance. Serialization writes only the condition id and
 * redirects deserialization to BuiltInTemplateConditionSerializationHelper. The condition applies
 * to every reference type, but only to in-text citation and footnote rule sets. A placeholder with
 * no entry fails this condition and the direct-quotation condition alike.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace ZenlaNia.Citavi.Citations
{
    [Serializable]
    public sealed class PlaceholderCitationQuotationTypeNotDirectTemplateCondition : BuiltInTemplateCondition, ISerializable
    {
        #region Variables
        /// <summary>
        /// Created once, when the type is initialized, and returned by Default.
        /// </summary>
        static PlaceholderCitationQuotationTypeNotDirectTemplateCondition _default = new PlaceholderCitationQuotationTypeNotDirectTemplateCondition();
        #endregion

        #region Properties
        public override BuiltInTemplateConditionId BuiltInTemplateConditionId => BuiltInTemplateConditionId.PlaceholderCitationQuotationTypeNotDirect;
        public static PlaceholderCitationQuotationTypeNotDirectTemplateCondition Default => _default;
        /// <summary>
        /// The doubled braces produce single braces, giving "{Faulkner 2010 #123D: 12-14}".
        /// </summary>
        public override string Notes => $"Placeholder does not refer to a direct qutation, i.e. not: {{Faulkner 2010 #123D: 12-14}}.";
        public override TemplateConditionScope Scope => TemplateConditionScope.Placeholder;

        #endregion

        #region Constructors
        PlaceholderCitationQuotationTypeNotDirectTemplateCondition() { }
        #endregion

        #region Methods

        #region Serialization
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Stores the helper type in place of this class, with the id as the only value.
            info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
            info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
        }
        #endregion
        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType) =>
            GetNameLocalizedForReferenceType(referenceType, parentReferenceType, null);
        /// <summary>
        /// Resource key "BuiltInTemplateConditionId_PlaceholderCitationQuotationTypeNotDirect"; a
        /// null culture means the current UI culture.
        /// </summary>
        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType, CultureInfo culture) =>
            Resources.StyleEditor.ResourceManager.GetString($"{nameof(BuiltInTemplateConditionId)}_{ BuiltInTemplateConditionId.PlaceholderCitationQuotationTypeNotDirect }", culture);

        internal override bool IsMet(Citation citation)
        {
            if (citation == null)
                return false;

            if (citation.Reference == null)
                return false;

            if (!(citation is PlaceholderCitation placeholderCitation))
                return false;

            // A missing Entry returns false rather than counting as "not direct".
            if (placeholderCitation.Entry == null)
                return false;

            // Comment, IndirectQuotation, Summary and None all match; only DirectQuotation returns
            // false.
            return placeholderCitation.Entry.QuotationType != QuotationType.DirectQuotation;
        }

        public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType) => true;
        /// <summary>
        /// Any rule set type other than InTextCitation or Footnote returns false.
        /// </summary>
        public override bool IsRelevantFor(RuleSetType ruleSetType)
        {
            return ruleSetType == RuleSetType.InTextCitation ||
                ruleSetType == RuleSetType.Footnote;
        }
        #endregion
    }
}
