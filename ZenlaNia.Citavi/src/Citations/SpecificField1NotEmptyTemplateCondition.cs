/*
 * Built-in template condition met when the cited reference's specific field 1 holds non-whitespace
 * text. With a private constructor, its only instance is the static Default. It is relevant for
 * every reference type and rule set, and it is serialized as a helper type that carries just the
 * condition id.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using R = ZenlaNia.Resources.StyleEditor;

namespace ZenlaNia.Citavi.Citations
{
    /// <summary>
    /// Singleton condition that is met when specific field 1 of the cited reference holds visible text.
    /// </summary>
    [Serializable]
    public sealed class SpecificField1NotEmptyTemplateCondition : BuiltInTemplateCondition, ISerializable
    {
        #region Methods

        /// <summary>
        /// Private so that code outside the class can only use Default.
        /// </summary>
        private SpecificField1NotEmptyTemplateCondition()
        {
        }

        #endregion

        #region Properties

        public override BuiltInTemplateConditionId BuiltInTemplateConditionId =>
            BuiltInTemplateConditionId.SpecificField1NotEmpty;

        public static SpecificField1NotEmptyTemplateCondition Default => _default;

        public override string Notes => "Specific field 1 contains data.";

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
            // The key is "<enum type name>_<member>", here
            // BuiltInTemplateConditionId_SpecificField1NotEmpty; a null culture makes
            // ResourceManager use the current UI culture.
            return R.ResourceManager.GetString(string.Format("{0}_{1}", typeof(BuiltInTemplateConditionId).Name,
                BuiltInTemplateConditionId.SpecificField1NotEmpty.ToString()), culture);
        }

        internal override bool IsMet(Citation citation)
        {
            // A missing citation or reference counts as not met rather than throwing, and text
            // made only of spaces also counts as empty.
            if (citation == null) return false;
            var reference = citation.Reference;
            if (reference == null) return false;
            return !string.IsNullOrWhiteSpace(reference.SpecificField1);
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
            // SetType makes the formatter record the helper type instead of this class, with the
            // condition id as its only value.
            info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
            info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
        }

        #endregion

        #region Fields

        private static SpecificField1NotEmptyTemplateCondition _default = new SpecificField1NotEmptyTemplateCondition();

        #endregion
    }
}
