/*
 * Tests whether a citation's reference has a non-blank DOI, using one shared instance exposed as
 * Default. Its localized name is built from a format resource plus the DOI field's localized label
 * for the given reference type. IsRelevantFor accepts every reference and rule set type, and
 * serialization stores only the condition id.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using ZenlaNia.Citavi.Metadata;
using R = ZenlaNia.Resources.StyleEditor;

namespace ZenlaNia.Citavi.Citations
{
    [Serializable]
    public sealed class DoiAvailableTemplateCondition : BuiltInTemplateCondition, ISerializable
    {
        #region Methods
        /// <summary>
        /// Private, so code outside this class cannot create further instances and uses Default
        /// instead.
        /// </summary>
        private DoiAvailableTemplateCondition()
        {
        }

        #endregion

        #region Properties

        public override BuiltInTemplateConditionId BuiltInTemplateConditionId => BuiltInTemplateConditionId.DoiAvailable;

        public static DoiAvailableTemplateCondition Default => _default;

        public override string Notes => "Doi available.";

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
            // Without a reference type there is no field label to insert, so the base Name is
            // returned. Otherwise the label fills the format string, and a null culture is passed
            // on unchanged.
            if (referenceType == null) return Name;
            return string.Format(R.BuiltInTemplateConditionFieldNotEmpty,
            ReferencePropertyDescriptor.Doi.GetNameLocalized(referenceType, culture));
        }

        internal override bool IsMet(Citation citation)
        {
            // A null citation or reference is not met, and whitespace-only DOI text counts as
            // absent.
            if (citation == null) return false;
            var reference = citation.Reference;
            if (reference == null) return false;
            return !string.IsNullOrWhiteSpace(reference.Doi);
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
            // Only the id is written, and the helper type is named as the object to build on
            // deserialization.
            info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
            info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
        }

        #endregion

        #region Fields

        private static DoiAvailableTemplateCondition _default = new DoiAvailableTemplateCondition();

        #endregion
    }
}
