/*
 * Defines a data-scoped built-in condition. It is met when a citation's reference type has a page
 * range core field and the start page of the reference's page range, as text, is null, empty or
 * whitespace. IsRelevantFor applies the same core-field test to a reference type, so the condition
 * is offered only where a page range can exist. The localized name fills a generic field-empty
 * format with the reference type's localized label for the page range field.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Citations
{
    [Serializable]
    public sealed class PageRangeMissingTemplateCondition : BuiltInTemplateCondition, ISerializable
    {
        #region Properties

        public override BuiltInTemplateConditionId BuiltInTemplateConditionId => BuiltInTemplateConditionId.PageRangeMissing;

        private PageRangeMissingTemplateCondition() { }

        /// <summary>
        /// Shared instance; the constructor is private, so callers use this property.
        /// </summary>
        public static PageRangeMissingTemplateCondition Default => _default;
        static PageRangeMissingTemplateCondition _default = new PageRangeMissingTemplateCondition();
        public override string Notes => "Periodical is missing.";
        public override TemplateConditionScope Scope => TemplateConditionScope.Data;

        #endregion

        #region Methods

        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType) => GetNameLocalizedForReferenceType(referenceType, parentReferenceType, null);

        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType, CultureInfo culture)
        {
            // Without a reference type there is no field label to localize, so the base name is
            // returned instead.
            if (referenceType == null)
                return Name;

            // Both overloads end here. The parent reference type is ignored, and the culture,
            // possibly null, is passed on to the field label lookup.
            return string.Format(StyleEditor.BuiltInTemplateConditionFieldEmpty, ReferencePropertyDescriptor.PageRange.GetNameLocalized(referenceType, culture));
        }

        internal override bool IsMet(Citation citation)
        {
            if (citation == null) return false;

            var reference = citation.Reference;

            if (reference == null)
                return false;

            // Skip as citation type has no page range
            if (!reference.ReferenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.PageRange))
                return false;

            // The test goes through the string form of StartPage only, so the end page is never
            // examined. Example: a page range whose start page prints as "" meets the condition,
            // while one whose start page prints as "12" does not.
            return string.IsNullOrWhiteSpace(citation.Reference.PageRange.StartPage.ToString());
        }

        /// <summary>
        /// A null reference type is never relevant. Otherwise relevance matches the core-field
        /// guard in IsMet.
        /// </summary>
        public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
        {
            if (referenceType == null)
                return false;

            return referenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.PageRange);
        }

        public override bool IsRelevantFor(RuleSetType ruleSetType) => true;

        /// <summary>
        /// Only the id is stored, and the helper type is named for deserialization.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
            info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
        }
        #endregion
    }
}
