/*
 * A shared built-in condition that is met when the cited reference has no DOI. Its constructor is
 * private, so the only instance is the one exposed by Default. Serialization writes just the
 * built-in id and names BuiltInTemplateConditionSerializationHelper as the type to rebuild from.
 */
using ZenlaNia.Citavi.Metadata;
using System;
using System.Globalization;
using System.Runtime.Serialization;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Citations
{
    [Serializable]
    public sealed class DoiMissingTemplateCondition : BuiltInTemplateCondition, ISerializable
    {
        #region Constructors

        /// <summary>
        /// Private, so the static _default is the only instance.
        /// </summary>
        private DoiMissingTemplateCondition()
            : base()
        {

        }

        #endregion

        #region Properties

        /// <inheritdoc />
        public override BuiltInTemplateConditionId BuiltInTemplateConditionId => BuiltInTemplateConditionId.DoiMissing;

        /// <summary>
        /// Gets the default.
        /// </summary>
        /// <value>
        /// The default.
        /// </value>
        public static DoiMissingTemplateCondition Default => _default;

        /// <inheritdoc />
        public override string Notes => "Reference has no DOI.";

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
            // Without a reference type there is no field to name, so the base Name is returned.
            if (referenceType == null)
                return Name;

            // Fills the localized field-empty pattern with the DOI field's name as localized for
            // this reference type and culture.
            return string.Format(StyleEditor.BuiltInTemplateConditionFieldEmpty, ReferencePropertyDescriptor.Doi.GetNameLocalized(referenceType, culture));
        }

        internal override bool IsMet(Citation citation)
        {
            // A null citation, or a citation without a reference, is never met.
            if (citation == null)
                return false;

            Reference r = citation.Reference;

            if (r == null)
                return false;

            // Unlike the editors and year conditions, no core-field check is made, so any
            // reference type can match; a DOI of "   " counts as missing.
            return string.IsNullOrWhiteSpace(r.Doi);
        }

        /// <inheritdoc />
        public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
        {
            // Relevant to every reference type, matching IsMet, which ignores the type.
            return true;
        }

        /// <inheritdoc />
        public override bool IsRelevantFor(RuleSetType ruleSetType)
        {
            return true;
        }

        /// <summary>
        /// The deserializer builds the helper type instead of this class, and the helper receives
        /// only the id.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
            info.AddValue("_builtInTemplateConditionId", this.BuiltInTemplateConditionId);
        }

        #endregion

        #region Fields

        /// <summary>
        /// Created once during static initialization.
        /// </summary>
        private static DoiMissingTemplateCondition _default = new DoiMissingTemplateCondition();


        #endregion
    }
}
