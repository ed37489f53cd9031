/*
 * Defines a context-scoped built-in template condition. It is met when a citation's bibliography
 * entry reports that other works by the same authors, editors or organizations are also cited.
 * IsMet resolves a placeholder citation to its corresponding bibliography citation before it reads
 * that flag, so both kinds of citation are judged by the same bibliography entry. One shared
 * instance is exposed through Default, and serialization records only the condition id.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Citations
{
    [Serializable]
    public sealed class OtherWorksBySameAuthorsOrEditorsOrOrganizationsAlsoCitedTemplateCondition : BuiltInTemplateCondition, ISerializable
    {
        #region Properties

        public override BuiltInTemplateConditionId BuiltInTemplateConditionId => BuiltInTemplateConditionId.OtherWorksBySameAuthorsOrEditorsOrOrganizationsAlsoCited;

        private OtherWorksBySameAuthorsOrEditorsOrOrganizationsAlsoCitedTemplateCondition() { }

        /// <summary>
        /// Callers reach the condition only through this shared instance, because the constructor
        /// is private.
        /// </summary>
        public static OtherWorksBySameAuthorsOrEditorsOrOrganizationsAlsoCitedTemplateCondition Default => _default;
        static OtherWorksBySameAuthorsOrEditorsOrOrganizationsAlsoCitedTemplateCondition _default = new OtherWorksBySameAuthorsOrEditorsOrOrganizationsAlsoCitedTemplateCondition();

        public override string Notes => "Other works by the same authors or editors or organizations are also cited in the publication.";

        public override TemplateConditionScope Scope => TemplateConditionScope.Context;

        #endregion

        #region Methods

        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType) => GetNameLocalizedForReferenceType(referenceType, parentReferenceType, null);

        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType, CultureInfo culture)
        {
            // The resource key is the enum type name, an underscore and the id's name. Both
            // reference type arguments are ignored, and a null culture leaves the lookup to the
            // resource manager's current UI culture.
            return StyleEditor.ResourceManager.GetString($"{ nameof(BuiltInTemplateConditionId) }_{ BuiltInTemplateConditionId.OtherWorksBySameAuthorsOrEditorsOrOrganizationsAlsoCited.ToString()}", culture);
        }

        /// <summary>
        /// Returns false for a null citation, for a citation without a reference, and for any
        /// citation that is neither a bibliography citation nor a placeholder.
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

                // A placeholder has no flag of its own here, so it takes the answer from its
                // bibliography citation. That link may be null, which the next check turns into
                // false.
                bibliographyCitation = placeholderCitation.CorrespondingBibliographyCitation;
            }

            if (bibliographyCitation == null)
                return false;

            return bibliographyCitation.HasOtherCitationsBySameAuthorsEditorsOrOrganizations;
        }

        /// <summary>
        /// Relevant for every reference type pairing and every rule set, because the test depends
        /// on what else is cited and not on a field of the reference.
        /// </summary>
        public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType) => true;

        public override bool IsRelevantFor(RuleSetType ruleSetType) => true;

        /// <summary>
        /// Writes only the id and sets the helper as the type to deserialize, so the stored form
        /// carries just the id and is read back through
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
