/*
 * Decides whether a citation's reference lacks a number while its reference type lists Number
 * among its core fields. One shared instance is exposed as Default. The localized name inserts the
 * Number field's label into an "empty field" format, IsRelevantFor offers the condition only for
 * types with a Number core field, and serialization stores only the id.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using ZenlaNia.Citavi.Metadata;
using R = ZenlaNia.Resources.StyleEditor;

namespace ZenlaNia.Citavi.Citations
{
    [Serializable]
    public sealed class NumberMissingTemplateCondition : BuiltInTemplateCondition, ISerializable
    {
        #region Methods
        /// <summary>
        /// Private, so code outside this class cannot create further instances and uses Default
        /// instead.
        /// </summary>
        private NumberMissingTemplateCondition()
        {
        }

        #endregion

        #region Properties
        public override BuiltInTemplateConditionId BuiltInTemplateConditionId => BuiltInTemplateConditionId.NumberMissing;

        public static NumberMissingTemplateCondition Default => _default;

        public override string Notes => "Periodical is missing.";

        public override TemplateConditionScope Scope => TemplateConditionScope.Data;

        #endregion

        #region Methods
        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType)
        {
            return GetNameLocalizedForReferenceType(referenceType, parentReferenceType, null);
        }

        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType, CultureInfo culture)
        {
            // Without a reference type there is no field label to insert, so the base Name is
            // returned.
            if (referenceType == null) return Name;
            return string.Format(R.BuiltInTemplateConditionFieldEmpty,
            ReferencePropertyDescriptor.Number.GetNameLocalized(referenceType, culture));
        }

        internal override bool IsMet(Citation citation)
        {
            if (citation == null) return false;
            var reference = citation.Reference;
            if (reference == null) return false;
            // A type without a Number core field never meets the condition, so a field the type
            // doesn't use is not reported as missing. This mirrors IsRelevantFor.
            if (!reference.ReferenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Number)) return false;
            // A null, empty or whitespace-only number counts as missing, so " " gives true.
            return string.IsNullOrWhiteSpace(citation.Reference.Number);
        }

        public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
        {
            if (referenceType == null) return false;
            return referenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Number);
        }

        public override bool IsRelevantFor(RuleSetType ruleSetType)
        {
            return true;
        }

        #region ISerializable Members

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
            info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
        }

        #endregion

        #endregion

        #region Fields
        private static NumberMissingTemplateCondition _default = new NumberMissingTemplateCondition();

        #endregion
    }
}
