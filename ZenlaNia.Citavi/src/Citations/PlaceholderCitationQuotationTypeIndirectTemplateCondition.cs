/*
 * Implements a built-in template condition that holds when a placeholder citation points to a
 * knowledge item marked as an indirect quotation. Default exposes the only instance, because the
 * constructor is private. Serialization writes the condition id alone and names
 * BuiltInTemplateConditionSerializationHelper as the type to construct on deserialization. The
 * condition applies to every reference type, but only to in-text citation and footnote rule sets.
 * Its checks follow the same order as the other quotation-type conditions.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace ZenlaNia.Citavi.Citations
{
    [Serializable]
    public sealed class PlaceholderCitationQuotationTypeIndirectTemplateCondition : BuiltInTemplateCondition, ISerializable
    {
        #region Variables
        /// <summary>
        /// Created once, when the type is initialized, and returned by Default.
        /// </summary>
        static PlaceholderCitationQuotationTypeIndirectTemplateCondition _default = new PlaceholderCitationQuotationTypeIndirectTemplateCondition();
        #endregion

        #region Properties
        public override BuiltInTemplateConditionId BuiltInTemplateConditionId => BuiltInTemplateConditionId.PlaceholderCitationQuotationTypeIndirect;
        public static PlaceholderCitationQuotationTypeIndirectTemplateCondition Default => _default;
        /// <summary>
        /// The doubled braces are written as single braces, giving "{Faulkner 2010 #123I: 12-14}".
        /// </summary>
        public override string Notes => $"Placeholder refers to an indirect qutation: {{Faulkner 2010 #123I: 12-14}}.";
        public override TemplateConditionScope Scope => TemplateConditionScope.Placeholder;

        #endregion

        #region Constructors
        PlaceholderCitationQuotationTypeIndirectTemplateCondition() { }
        #endregion

        #region Methods

        #region Serialization
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Stores the helper type instead of this class, with the id under
            // "_builtInTemplateConditionId".
            info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
            info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
        }
        #endregion
        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType) =>
            GetNameLocalizedForReferenceType(referenceType, parentReferenceType, null);
        /// <summary>
        /// Resource key "BuiltInTemplateConditionId_PlaceholderCitationQuotationTypeIndirect"; the
        /// two-argument overload passes a null culture, which means the current UI culture.
        /// </summary>
        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType, CultureInfo culture) =>
            Resources.StyleEditor.ResourceManager.GetString($"{nameof(BuiltInTemplateConditionId)}_{ BuiltInTemplateConditionId.PlaceholderCitationQuotationTypeIndirect }", culture);

        internal override bool IsMet(Citation citation)
        {
            if (citation == null)
                return false;

            if (citation.Reference == null)
                return false;

            if (!(citation is PlaceholderCitation placeholderCitation))
                return false;

            // A placeholder citation with no Entry returns false before the quotation type is
            // read.
            if (placeholderCitation.Entry == null)
                return false;

            // Only IndirectQuotation matches.
            return placeholderCitation.Entry.QuotationType == QuotationType.IndirectQuotation;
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
