/*
 * Implements a built-in template condition that holds when a placeholder citation has an entry
 * whose quotation type is None. The static Default instance is the only one, because the
 * constructor is private. Serialization records only the condition id and names
 * BuiltInTemplateConditionSerializationHelper as the type to rebuild. Reference type never limits
 * where the condition applies, but it applies only to in-text citation and footnote rule sets.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace ZenlaNia.Citavi.Citations
{
    [Serializable]
    public sealed class PlaceholderCitationQuotationTypeNoneTemplateCondition : BuiltInTemplateCondition, ISerializable
    {
        #region Variables
        /// <summary>
        /// Created once, when the type is initialized, and returned by Default.
        /// </summary>
        static PlaceholderCitationQuotationTypeNoneTemplateCondition _default = new PlaceholderCitationQuotationTypeNoneTemplateCondition();
        #endregion

        #region Properties
        public override BuiltInTemplateConditionId BuiltInTemplateConditionId => BuiltInTemplateConditionId.PlaceholderCitationQuotationTypeNone;
        public static PlaceholderCitationQuotationTypeNoneTemplateCondition Default => _default;
        /// <summary>
        /// The doubled braces become single braces, giving "{Faulkner 2010 #123}".
        /// </summary>
        public override string Notes => $"Placeholder refers to a reference in general, no knownledge item: {{Faulkner 2010 #123}}.";
        public override TemplateConditionScope Scope => TemplateConditionScope.Placeholder;

        #endregion

        #region Constructors
        PlaceholderCitationQuotationTypeNoneTemplateCondition() { }
        #endregion

        #region Methods

        #region Serialization
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The helper type replaces this class in the serialized data, and the id is the only
            // stored value.
            info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
            info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
        }
        #endregion
        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType) =>
            GetNameLocalizedForReferenceType(referenceType, parentReferenceType, null);
        /// <summary>
        /// Resource key "BuiltInTemplateConditionId_PlaceholderCitationQuotationTypeNone", looked
        /// up for the given culture, or for the current UI culture when the culture is null.
        /// </summary>
        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType, CultureInfo culture) =>
            Resources.StyleEditor.ResourceManager.GetString($"{nameof(BuiltInTemplateConditionId)}_{ BuiltInTemplateConditionId.PlaceholderCitationQuotationTypeNone }", culture);

        internal override bool IsMet(Citation citation)
        {
            if (citation == null)
                return false;

            if (citation.Reference == null)
                return false;

            if (!(citation is PlaceholderCitation placeholderCitation))
                return false;

            // A placeholder citation whose Entry is null returns false here, so this condition
            // matches only when an entry exists and its quotation type is None.
            if (placeholderCitation.Entry == null)
                return false;

            // Only QuotationType.None matches.
            return placeholderCitation.Entry.QuotationType == QuotationType.None;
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
