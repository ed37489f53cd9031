/*
 * Defines a placeholder-scoped condition that is met when a placeholder citation carries no
 * quotation page range, that is, when its PageRange equals PageRange.Empty. Any other citation
 * kind fails, as does a placeholder without a reference. It is relevant for every reference type
 * but only for the in-text citation and footnote rule sets. The name comes from the resource key
 * built from the condition id, and serialization stores only that id.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Citations
{
    [Serializable]
    public sealed class PlaceholderCitationEmptyQuotationPageRangeTemplateCondition : BuiltInTemplateCondition, ISerializable
    {
        #region Properties

        public override BuiltInTemplateConditionId BuiltInTemplateConditionId => BuiltInTemplateConditionId.PlaceholderCitationEmptyQuotationPageRange;

        private PlaceholderCitationEmptyQuotationPageRangeTemplateCondition() { }

        /// <summary>
        /// Shared instance handed out in place of construction.
        /// </summary>
        public static PlaceholderCitationEmptyQuotationPageRangeTemplateCondition Default => _default;
        static PlaceholderCitationEmptyQuotationPageRangeTemplateCondition _default = new PlaceholderCitationEmptyQuotationPageRangeTemplateCondition();

        public override string Notes => "Periodical is missing.";

        public override TemplateConditionScope Scope => TemplateConditionScope.Placeholder;

        #endregion

        #region Methods

        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType) => GetNameLocalizedForReferenceType(referenceType, parentReferenceType, null);

        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType, CultureInfo culture)
        {
          // The reference types do not affect the name; the key is the enum type name, "_" and the
          // id name, and the culture may be null.
          return StyleEditor.ResourceManager.GetString($"{ nameof(BuiltInTemplateConditionId) }_{ BuiltInTemplateConditionId.PlaceholderCitationEmptyQuotationPageRange.ToString()}", culture);
        }

        internal override bool IsMet(Citation citation)
        {
            if (citation == null)
                return false;

            // A placeholder without a reference is rejected before its page range is looked at.
            if (citation.Reference == null)
                return false;

            var placeholderCitation = citation as PlaceholderCitation;

            if (placeholderCitation == null)
                return false;

            // Tests the page range stored on the placeholder itself, not the reference's page
            // range field, by using the equality operator against PageRange.Empty.
            return placeholderCitation.PageRange == PageRange.Empty;
        }

        public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType) => true;

        /// <summary>
        /// Limited to in-text citation and footnote rule sets; every other rule set returns false.
        /// </summary>
        public override bool IsRelevantFor(RuleSetType ruleSetType) => ruleSetType == RuleSetType.InTextCitation || ruleSetType == RuleSetType.Footnote;

        /// <summary>
        /// Only the id is written, and the helper type is named for deserialization.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
            info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
        }

        #endregion
    }
}
