/*
 * Implements a built-in template condition that holds when a placeholder citation has its
 * year-only switch set. A private constructor means the static Default instance is the only one.
 * Serialization stores only the condition id and substitutes
 * BuiltInTemplateConditionSerializationHelper as the type to rebuild. Reference type never limits
 * where the condition applies, but it applies only to in-text citation and footnote rule sets.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace ZenlaNia.Citavi.Citations
{
    [Serializable]
    public sealed class PlaceholderCitationFormatYearOnlyTemplateCondition : BuiltInTemplateCondition, ISerializable
    {
        /// <summary>
        /// The only instance, because no other code can call the private constructor.
        /// </summary>
        public static PlaceholderCitationFormatYearOnlyTemplateCondition Default { get; } = new PlaceholderCitationFormatYearOnlyTemplateCondition();

        #region Properties
        public override BuiltInTemplateConditionId BuiltInTemplateConditionId => BuiltInTemplateConditionId.PlaceholderCitationFormatYearOnly;
        public override string Notes => "Placeholder has /yearonly switch set: {Faulkner 2010 #123 /yearonly}.";
        public override TemplateConditionScope Scope => TemplateConditionScope.Placeholder;

        #endregion

        #region Constructors
        PlaceholderCitationFormatYearOnlyTemplateCondition() { }
        #endregion

        #region Methods

        #region Serialization
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The stored type is the helper rather than this class, and only the id is written,
            // under "_builtInTemplateConditionId".
            info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
            info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
        }
        #endregion
        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType) =>
            GetNameLocalizedForReferenceType(referenceType, parentReferenceType, null);
        /// <summary>
        /// Looks up the key "BuiltInTemplateConditionId_PlaceholderCitationFormatYearOnly". The
        /// two-argument overload passes a null culture, so the current UI culture is used.
        /// </summary>
        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType, CultureInfo culture) =>
            Resources.StyleEditor.ResourceManager.GetString($"{nameof(BuiltInTemplateConditionId)}_{ BuiltInTemplateConditionId.PlaceholderCitationFormatYearOnly }", culture);

        /// <summary>
        /// Returns false for a null citation, for a citation with no reference, and for any
        /// citation that is not a PlaceholderCitation. Otherwise it returns the YearOnly flag.
        /// </summary>
        internal override bool IsMet(Citation citation)
        {
            if (citation == null)
                return false;

            if (citation.Reference == null)
                return false;

            if (!(citation is PlaceholderCitation placeholderCitation))
                return false;

            return placeholderCitation.YearOnly;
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
