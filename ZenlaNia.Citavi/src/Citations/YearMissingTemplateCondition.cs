/*
 * A shared built-in condition that is met when a reference whose type has a Year core field has an
 * empty or whitespace-only year. The private constructor leaves Default as the single instance.
 * IsRelevantFor applies the same core-field test as IsMet, and serialization stores only the
 * built-in id through BuiltInTemplateConditionSerializationHelper.
 */
using ZenlaNia.Citavi.Metadata;
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Citations
{
    [Serializable]
    public sealed class YearMissingTemplateCondition : BuiltInTemplateCondition, ISerializable
    {
        #region Constructors

        /// <summary>
        /// Private, so Default returns the only instance.
        /// </summary>
        private YearMissingTemplateCondition()
            : base()
        {

        }

        #endregion

        #region Properties

        /// <inheritdoc />
        public override BuiltInTemplateConditionId BuiltInTemplateConditionId => BuiltInTemplateConditionId.YearMissing;

        /// <summary>
        /// Gets the default.
        /// </summary>
        /// <value>
        /// The default.
        /// </value>
        public static YearMissingTemplateCondition Default => _default;

        /// <inheritdoc />
        public override string Notes => "Periodical is missing.";

        /// <inheritdoc />
        public override TemplateConditionScope Scope => TemplateConditionScope.Data;

        #endregion

        #region Methods

        /// <inheritdoc />
        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType)
        {
            return GetNameLocalizedForReferenceType(referenceType, parentReferenceType, null);
        }

        /// <inheritdoc />
        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType, CultureInfo culture)
        {
            // A null reference type falls back to the base Name.
            if (referenceType == null)
                return Name;

            // The year field's name, localized for the reference type and culture, is placed into
            // the field-empty pattern.
            return string.Format(StyleEditor.BuiltInTemplateConditionFieldEmpty, ReferencePropertyDescriptor.Year.GetNameLocalized(referenceType, culture));
        }

        internal override bool IsMet(Citation citation)
        {
            // A null citation or reference is never met.
            if (citation == null)
                return false;

            Reference r = citation.Reference;

            if (r == null)
                return false;

            // A reference type without a Year core field is never met, whatever its year value.
            if (!r.ReferenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Year))
                return false;

            // A year of "" or "  " counts as missing, while any non-blank text counts as present.
            return string.IsNullOrWhiteSpace(r.Year);
        }

        /// <inheritdoc />
        public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
        {
            // Without a reference type, the condition is not offered.
            if (referenceType == null)
                return false;

            // Relevant exactly where IsMet can return true.
            return referenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Year);
        }

        /// <inheritdoc />
        public override bool IsRelevantFor(RuleSetType ruleSetType)
        {
            return true;
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The deserializer builds the helper type from the stored id.
            info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
            info.AddValue("_builtInTemplateConditionId", this.BuiltInTemplateConditionId);
        }

        #endregion

        #region Fields

        /// <summary>
        /// Created once during static initialization.
        /// </summary>
        private static YearMissingTemplateCondition _default = new YearMissingTemplateCondition();

        #endregion
    }
}
