/*
 * A shared built-in condition that is met when a reference whose type has an Editors core field
 * lists no editors. Default exposes the single instance, created by a private constructor.
 * IsRelevantFor uses the same core-field test as IsMet, and serialization stores only the built-in
 * id through BuiltInTemplateConditionSerializationHelper.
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
    public sealed class EditorsMissingTemplateCondition : BuiltInTemplateCondition, ISerializable
    {
        #region Constructors

        /// <summary>
        /// Private, so Default returns the only instance.
        /// </summary>
        private EditorsMissingTemplateCondition()
            : base()
        {

        }

        #endregion

        #region Properties

        /// <inheritdoc />
        public override BuiltInTemplateConditionId BuiltInTemplateConditionId => BuiltInTemplateConditionId.EditorsMissing;

        /// <summary>
        /// Gets the default.
        /// </summary>
        /// <value>
        /// The default.
        /// </value>
        public static EditorsMissingTemplateCondition Default => _default;

        /// <inheritdoc />
        public override string Notes => "Field \"Editors\" is empty on the current reference.";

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

            // The editors field's name, localized for this reference type and culture, is placed
            // into the field-empty pattern.
            return string.Format(StyleEditor.BuiltInTemplateConditionFieldEmpty, ReferencePropertyDescriptor.Editors.GetNameLocalized(referenceType, culture));
        }

        internal override bool IsMet(Citation citation)
        {
            // A null citation or reference counts as not met.
            if (citation == null)
                return false;

            Reference r = citation.Reference;

            if (r == null)
                return false;

            // A reference type without an Editors core field is never met, even though it has no
            // editors.
            if (!r.ReferenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Editors))
                return false;

            // A null editors collection counts as empty, so the condition is met.
            if (r.Editors == null)
                return true;

            // Met when the collection has no entries.
            return !r.Editors.Any();
        }

        /// <inheritdoc />
        public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
        {
            // With no reference type to check, the condition is not offered.
            if (referenceType == null)
                return false;

            // Relevant exactly where IsMet can return true.
            return referenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Editors);
        }

        /// <inheritdoc />
        public override bool IsRelevantFor(RuleSetType ruleSetType)
        {
            return true;
        }

        /// <summary>
        /// Only the id is stored, and the helper type is what gets deserialized.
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
        private static EditorsMissingTemplateCondition _default = new EditorsMissingTemplateCondition();

        #endregion
    }
}
