/*
 * Implements a built-in template condition that holds when a citation is a placeholder citation
 * with its person-only switch set. The constructor is private, so the shared Default instance is
 * the only one. When serialized, the instance writes just its condition id and redirects the
 * stored type to BuiltInTemplateConditionSerializationHelper, which handles deserialization. The
 * condition applies to every reference type, but only to in-text citation and footnote rule sets.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace ZenlaNia.Citavi.Citations
{
    [Serializable]
    public sealed class PlaceholderCitationFormatPersonOnlyTemplateCondition : BuiltInTemplateCondition, ISerializable
    {
        /// <summary>
        /// The only instance, because the constructor is private.
        /// </summary>
        public static PlaceholderCitationFormatPersonOnlyTemplateCondition Default { get; } = new PlaceholderCitationFormatPersonOnlyTemplateCondition();

        #region Properties
        public override BuiltInTemplateConditionId BuiltInTemplateConditionId => BuiltInTemplateConditionId.PlaceholderCitationFormatPersonOnly;
        public override string Notes => "Placeholder has /persononly switch set: {Faulkner 2010 #123 /persononly}.";
        public override TemplateConditionScope Scope => TemplateConditionScope.Placeholder;

        #endregion

        #region Constructors
        PlaceholderCitationFormatPersonOnlyTemplateCondition() { }
        #endregion

        #region Methods

        #region Serialization
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // SetType makes the formatter record the helper type instead of this class. Only the
            // id is stored, under the key "_builtInTemplateConditionId".
            info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
            info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
        }
        #endregion
        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType) =>
            GetNameLocalizedForReferenceType(referenceType, parentReferenceType, null);
        /// <summary>
        /// The resource key combines the enum type name and the member name:
        /// "BuiltInTemplateConditionId_PlaceholderCitationFormatPersonOnly". A null culture makes
        /// ResourceManager use the current UI culture.
        /// </summary>
        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType, CultureInfo culture) =>
            Resources.StyleEditor.ResourceManager.GetString($"{nameof(BuiltInTemplateConditionId)}_{ BuiltInTemplateConditionId.PlaceholderCitationFormatPersonOnly }", culture);

        /// <summary>
        /// The checks run in order: a null citation, a citation without a reference, or a citation
        /// that is not a placeholder citation each return false before the switch is read.
        /// </summary>
        internal override bool IsMet(Citation citation)
        {
            if (citation == null)
                return false;

            if (citation.Reference == null)
                return false;

            if (!(citation is PlaceholderCitation placeholderCitation))
                return false;

            return placeholderCitation.PersonOnly;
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
