/*
 * Tests whether the citation's reference holds non-blank text in custom field 8, through one
 * shared instance exposed as Default. Callers read its id, data scope and localized name, may ask
 * IsRelevantFor, which accepts every reference and rule set type, and call IsMet per citation.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using R = ZenlaNia.Resources.StyleEditor;

namespace ZenlaNia.Citavi.Citations
{
    [Serializable]
    public sealed class CustomField8NotEmptyTemplateCondition : BuiltInTemplateCondition, ISerializable
    {
        #region Methods

        /// <summary>
        /// Private, so code outside this class cannot create further instances and uses Default
        /// instead.
        /// </summary>
        private CustomField8NotEmptyTemplateCondition()
        {
        }

        #endregion

        #region Properties

        public override BuiltInTemplateConditionId BuiltInTemplateConditionId =>
            BuiltInTemplateConditionId.CustomField8NotEmpty;

        public static CustomField8NotEmptyTemplateCondition Default => _default;

        public override string Notes => "Custom field 8 contains data.";

        public override TemplateConditionScope Scope => TemplateConditionScope.Data;

        #endregion

        #region Methods

        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType,
            ReferenceType parentReferenceType)
        {
            return GetNameLocalizedForReferenceType(referenceType, parentReferenceType, null);
        }

        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType,
            ReferenceType parentReferenceType, CultureInfo culture)
        {
            // Looks up the key "BuiltInTemplateConditionId_CustomField8NotEmpty" (enum type name,
            // underscore, member name). A null culture makes ResourceManager use the current UI
            // culture, and both reference types are ignored.
            return R.ResourceManager.GetString(string.Format("{0}_{1}", typeof(BuiltInTemplateConditionId).Name,
                BuiltInTemplateConditionId.CustomField8NotEmpty.ToString()), culture);
        }

        internal override bool IsMet(Citation citation)
        {
            // A missing citation or reference counts as not met rather than throwing, and
            // whitespace-only text such as "  " also counts as empty.
            if (citation == null) return false;
            var reference = citation.Reference;
            if (reference == null) return false;
            return !string.IsNullOrWhiteSpace(reference.CustomField8);
        }

        public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
        {
            return true;
        }

        public override bool IsRelevantFor(RuleSetType ruleSetType)
        {
            return true;
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Names the helper type as the object to build on deserialization and stores only the
            // id, so no instance state of this class is written.
            info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
            info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
        }

        #endregion

        #region Fields

        private static CustomField8NotEmptyTemplateCondition _default = new CustomField8NotEmptyTemplateCondition();

        #endregion
    }
}
