/*
 * Defines a placeholder-scoped condition whose test is the NoPar flag of a placeholder citation.
 * Citations that are not placeholders, and placeholders without a reference, never meet it. It
 * applies to every reference type, but only to the in-text citation and footnote rule sets. The
 * localized name comes from a resource key derived from the condition id. Serialization stores
 * only that id.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Citations
{
    [Serializable]
    public sealed class PlaceholderCitationFormatNoParTemplateCondition : BuiltInTemplateCondition, ISerializable
    {
        #region Properties

        public override BuiltInTemplateConditionId BuiltInTemplateConditionId => BuiltInTemplateConditionId.PlaceholderCitationFormatNoPar;

        private PlaceholderCitationFormatNoParTemplateCondition() { }

        /// <summary>
        /// The single shared instance; the private constructor leaves no other route.
        /// </summary>
        public static PlaceholderCitationFormatNoParTemplateCondition Default => _default;
        static PlaceholderCitationFormatNoParTemplateCondition _default = new PlaceholderCitationFormatNoParTemplateCondition();

        public override string Notes => "Placeholder has nopar switch set: {Faulkner 2010 #123 /nopar}.";

        public override TemplateConditionScope Scope => TemplateConditionScope.Placeholder;

        #endregion

        #region Methods

        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType) => GetNameLocalizedForReferenceType(referenceType, parentReferenceType, null);

        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType, CultureInfo culture)
        {
          // Both overloads resolve here, ignoring the reference types, and a null culture means
          // the current UI culture.
          return StyleEditor.ResourceManager.GetString($"{ nameof(BuiltInTemplateConditionId) }_{ BuiltInTemplateConditionId.PlaceholderCitationFormatNoPar.ToString()}", culture);
        }

        internal override bool IsMet(Citation citation)
        {
            if (citation == null)
                return false;

            if (citation.Reference == null)
                return false;

            // Only placeholder citations carry the flag, so any other citation kind yields false.
            var placeholderCitation = citation as PlaceholderCitation;

            if (placeholderCitation == null)
                return false;

            // The result is the flag itself, with no further checks on the reference.
            return placeholderCitation.NoPar;
        }

        public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType) => true;

        /// <summary>
        /// Returns false for every rule set other than in-text citation and footnote.
        /// </summary>
        public override bool IsRelevantFor(RuleSetType ruleSetType) => ruleSetType == RuleSetType.InTextCitation || ruleSetType == RuleSetType.Footnote;

        /// <summary>
        /// Serializes just the id via the helper type.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
            info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
        }

        #endregion
    }
}
