/*
 * Implements a built-in template condition that holds when a placeholder citation points to a
 * knowledge item whose quotation type is Comment. One static instance, created when the type is
 * initialized, is exposed through Default; the constructor is private. Serialization writes only
 * the condition id and names BuiltInTemplateConditionSerializationHelper as the type to rebuild.
 * The condition applies to every reference type, but only to in-text citation and footnote rule
 * sets.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace ZenlaNia.Citavi.Citations
{
    [Serializable]
    public sealed class PlaceholderCitationQuotationTypeCommentTemplateCondition : BuiltInTemplateCondition, ISerializable
    {
        #region Variables
        /// <summary>
        /// Backing field for Default, created once when the type is initialized.
        /// </summary>
        static PlaceholderCitationQuotationTypeCommentTemplateCondition _default = new PlaceholderCitationQuotationTypeCommentTemplateCondition();
        #endregion

        #region Properties
        public override BuiltInTemplateConditionId BuiltInTemplateConditionId => BuiltInTemplateConditionId.PlaceholderCitationQuotationTypeComment;
        public static PlaceholderCitationQuotationTypeCommentTemplateCondition Default => _default;
        /// <summary>
        /// The doubled braces in the interpolated string are written as single braces, so the text
        /// reads "{Faulkner 2010 #123C: 12-14}".
        /// </summary>
        public override string Notes => $"Placeholder refers to a comment: {{Faulkner 2010 #123C: 12-14}}.";
        public override TemplateConditionScope Scope => TemplateConditionScope.Placeholder;

        #endregion

        #region Constructors
        PlaceholderCitationQuotationTypeCommentTemplateCondition() { }
        #endregion

        #region Methods

        #region Serialization
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The formatter records the helper type instead of this class, and the id is the only
            // stored value.
            info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
            info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
        }
        #endregion
        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType) =>
            GetNameLocalizedForReferenceType(referenceType, parentReferenceType, null);
        /// <summary>
        /// Resource key "BuiltInTemplateConditionId_PlaceholderCitationQuotationTypeComment"; a
        /// null culture falls back to the current UI culture.
        /// </summary>
        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType, CultureInfo culture) =>
            Resources.StyleEditor.ResourceManager.GetString($"{nameof(BuiltInTemplateConditionId)}_{ BuiltInTemplateConditionId.PlaceholderCitationQuotationTypeComment }", culture);

        internal override bool IsMet(Citation citation)
        {
            if (citation == null)
                return false;

            if (citation.Reference == null)
                return false;

            if (!(citation is PlaceholderCitation placeholderCitation))
                return false;

            // A placeholder citation with no Entry returns false, so a citation without a
            // knowledge item never matches.
            if (placeholderCitation.Entry == null)
                return false;

            // Only QuotationType.Comment matches; every other quotation type returns false.
            return placeholderCitation.Entry.QuotationType == QuotationType.Comment;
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
