/*
 * Defines a data-scoped condition that looks at a reference's parent. It is met when the parent
 * exists, the parent's reference type has a Publishers core field, and the parent's Publishers
 * collection is empty. IsRelevantFor mirrors this by requiring a parent reference type with that
 * field. The localized name uses a parent-field-empty format filled with the parent type's label
 * for Publishers. One shared instance is exposed through Default, and serialization stores only
 * the id.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Citations
{
    [Serializable]
    public sealed class ParentReferencePublisherMissingTemplateCondition : BuiltInTemplateCondition, ISerializable
    {
        #region Properties

        public override BuiltInTemplateConditionId BuiltInTemplateConditionId => BuiltInTemplateConditionId.ParentReferencePublisherMissing;

        private ParentReferencePublisherMissingTemplateCondition() { }

        public static ParentReferencePublisherMissingTemplateCondition Default => _default;
        /// <summary>
        /// Read-only static instance returned by Default; the private constructor prevents others.
        /// </summary>
        private static readonly ParentReferencePublisherMissingTemplateCondition _default = new ParentReferencePublisherMissingTemplateCondition();
        public override string Notes => "Periodical is missing.";
        public override TemplateConditionScope Scope => TemplateConditionScope.Data;

        #endregion

        #region Methods

        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType) => GetNameLocalizedForReferenceType(referenceType, parentReferenceType, null);

        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType, CultureInfo culture)
        {
            // The name describes a field of the parent, so it needs the parent reference type, and
            // without one the base name is returned. The child reference type is not used.
            if (parentReferenceType == null)
                return Name;

            return string.Format(StyleEditor.BuiltInTemplateConditionParentFieldEmpty, ReferencePropertyDescriptor.Publishers.GetNameLocalized(parentReferenceType, culture));
        }

        internal override bool IsMet(Citation citation)
        {
            if (citation == null) return false;

            var reference = citation.Reference;

            if (reference == null)
                return false;

            // A reference with no parent never meets this condition, whatever its own publishers
            // are.
            if (reference.ParentReference == null)
                return false;

            // Skip as parent reference type has no publishers
            if (!reference.ParentReference.ReferenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Publishers))
                return false;

            // Only the count is tested, so a publishers collection with any entry counts as
            // present.
            return reference.ParentReference.Publishers.Count == 0;
        }

        /// <summary>
        /// Needs both a reference type and a parent type that has a Publishers core field. Example:
        /// a reference type paired with a null parent type is not relevant.
        /// </summary>
        public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
        {
            if (referenceType == null)
                return false;

            return parentReferenceType != null && parentReferenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Publishers);
        }

        public override bool IsRelevantFor(RuleSetType ruleSetType) => true;

        /// <summary>
        /// Serializes just the id through the shared helper type.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
            info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
        }
        #endregion
    }
}
