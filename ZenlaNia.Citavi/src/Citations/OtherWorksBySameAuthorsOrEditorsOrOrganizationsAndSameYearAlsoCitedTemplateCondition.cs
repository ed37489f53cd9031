/*
 * Defines a context-scoped built-in template condition. It is met when the bibliography entry
 * behind a citation reports that other works by the same authors, editors or organizations and
 * from the same year are also cited. Bibliography citations are read directly, and a placeholder
 * citation is redirected to its corresponding bibliography citation. All other citation kinds
 * fail. One shared instance is exposed through Default, and serialization writes only the id for
 * the shared helper to read.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Citations
{
    [Serializable]
    public sealed class OtherWorksBySameAuthorsOrEditorsOrOrganizationsAndSameYearAlsoCitedTemplateCondition : BuiltInTemplateCondition, ISerializable
    {
        #region Properties

        public override BuiltInTemplateConditionId BuiltInTemplateConditionId => BuiltInTemplateConditionId.OtherWorksBySameAuthorsOrEditorsOrOrganizationsAndSameYearAlsoCited;

        private OtherWorksBySameAuthorsOrEditorsOrOrganizationsAndSameYearAlsoCitedTemplateCondition() { }

        /// <summary>
        /// Single shared instance; the private constructor leaves this as the only way to obtain
        /// the condition.
        /// </summary>
        public static OtherWorksBySameAuthorsOrEditorsOrOrganizationsAndSameYearAlsoCitedTemplateCondition Default => _default;
        static OtherWorksBySameAuthorsOrEditorsOrOrganizationsAndSameYearAlsoCitedTemplateCondition _default = new OtherWorksBySameAuthorsOrEditorsOrOrganizationsAndSameYearAlsoCitedTemplateCondition();

        public override string Notes => "Other works by the same authors or editors or organizations from the same year are also cited in the publication.";

        public override TemplateConditionScope Scope => TemplateConditionScope.Context;

        #endregion

        #region Methods

        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType) => GetNameLocalizedForReferenceType(referenceType, parentReferenceType, null);

        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType, CultureInfo culture)
        {
            // The key is built as the enum type name plus "_" plus the id name. The reference
            // types do not change the result, and a null culture falls back to the current UI
            // culture.
            return StyleEditor.ResourceManager.GetString($"{ nameof(BuiltInTemplateConditionId) }_{ BuiltInTemplateConditionId.OtherWorksBySameAuthorsOrEditorsOrOrganizationsAndSameYearAlsoCited.ToString()}", culture);
        }

        /// <summary>
        /// The flag it finally reads is narrower than the one used by the condition without the
        /// year: it also needs a match on the year.
        /// </summary>
        internal override bool IsMet(Citation citation)
        {
            if (citation == null)
                return false;

            if (citation.Reference == null)
                return false;

            var bibliographyCitation = citation as BibliographyCitation;

            if (bibliographyCitation == null)
            {
                var placeholderCitation = citation as PlaceholderCitation;

                if (placeholderCitation == null)
                    return false;

                // For a placeholder, the result comes from its linked bibliography citation. When
                // no such citation is linked, the null check below returns false.
                bibliographyCitation = placeholderCitation.CorrespondingBibliographyCitation;
            }

            if (bibliographyCitation == null)
                return false;

            return bibliographyCitation.HasOtherCitationsBySameAuthorsEditorsOrOrganizationsAndYear;
        }

        /// <summary>
        /// Always relevant, since whether the condition is met comes from the set of citations and
        /// not from the reference type or rule set.
        /// </summary>
        public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType) => true;

        public override bool IsRelevantFor(RuleSetType ruleSetType) => true;

        /// <summary>
        /// Stores only the id and redirects the deserialized type to
        /// BuiltInTemplateConditionSerializationHelper.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
            info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
        }

        #endregion
    }
}
