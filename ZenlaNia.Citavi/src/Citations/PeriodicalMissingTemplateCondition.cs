/*
 * Defines a data-scoped built-in condition. It is met when a citation's reference type has a
 * periodical core field and the reference either has no periodical or has one whose full name is
 * blank. Reference types without that field never meet it, and IsRelevantFor applies the same
 * field test to a given reference type. The localized name fills the generic field-empty format
 * with the reference type's label for the periodical field.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Citations
{
    [Serializable]
    public sealed class PeriodicalMissingTemplateCondition : BuiltInTemplateCondition, ISerializable
    {
        #region Properties

        public override BuiltInTemplateConditionId BuiltInTemplateConditionId => BuiltInTemplateConditionId.PeriodicalMissing;

        private PeriodicalMissingTemplateCondition() { }

        /// <summary>
        /// The only instance, since the constructor is private.
        /// </summary>
        public static PeriodicalMissingTemplateCondition Default => _default;
        static PeriodicalMissingTemplateCondition _default = new PeriodicalMissingTemplateCondition();

        public override string Notes => "Periodical is missing.";

        public override TemplateConditionScope Scope => TemplateConditionScope.Data;

        #endregion

        #region Methods

        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType) => GetNameLocalizedForReferenceType(referenceType, parentReferenceType, null);

        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType, CultureInfo culture)
        {
            // With no reference type there is no field label to format, so the base name is used.
            if(referenceType == null) 
                return Name;

            // The parent reference type is ignored; the culture is passed through to the label
            // lookup.
            return string.Format(StyleEditor.BuiltInTemplateConditionFieldEmpty, ReferencePropertyDescriptor.Periodical.GetNameLocalized(referenceType, culture));
        }

        internal override bool IsMet(Citation citation)
        {
            if (citation == null) return false;

            var reference = citation.Reference;

            if (reference == null)
                return false;

            // Skip as citation type has no periodical
            if (!reference.ReferenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Periodical))
                return false;

            // Two cases meet the condition: no linked periodical, or a linked one whose FullName
            // is null, empty or whitespace. Only FullName is looked at.
            if (citation.Reference.Periodical == null)
                return true;

            if (string.IsNullOrWhiteSpace(citation.Reference.Periodical.FullName))
                return true;

            return false;
        }

        /// <summary>
        /// Null is never relevant; otherwise relevance follows the same core-field check as IsMet.
        /// </summary>
        public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
        {
            if (referenceType == null)
                return false;

            return referenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Periodical);
        }

        public override bool IsRelevantFor(RuleSetType ruleSetType) => true;

        /// <summary>
        /// Stores only the id, with the helper type named for reading it back.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
            info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
        }
        #endregion
    }
}
