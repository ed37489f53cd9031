/*
 * Tells templates whether the cited reference's language is French, by handing the reference and
 * the code "fr" to ReferenceLanguageUtility. The private constructor leaves Default as the only
 * instance. Its display name is looked up in the StyleEditor resources under a key built from its
 * condition id.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using R = ZenlaNia.Resources.StyleEditor;

namespace ZenlaNia.Citavi.Citations
{
    /// <summary>
    /// Singleton condition that is met when the language of the cited reference is French ("fr").
    /// </summary>
    [Serializable]
    public sealed class ReferenceLanguageIsFrenchTemplateCondition : BuiltInTemplateCondition, ISerializable
    {
        #region Methods

        /// <summary>
        /// Private, so the one instance that the static field creates and Default returns is the
        /// only one.
        /// </summary>
        private ReferenceLanguageIsFrenchTemplateCondition()
        {
        }

        #endregion

        #region Properties

        public override BuiltInTemplateConditionId BuiltInTemplateConditionId =>
            BuiltInTemplateConditionId.ReferenceLanguageIsFrench;

        public static ReferenceLanguageIsFrenchTemplateCondition Default => _default;

        public override string Notes => "The language of the reference is French.";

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
            // The key is the enum's type name, an underscore and the member name, e.g.
            // "BuiltInTemplateConditionId_ReferenceLanguageIsFrench". A null culture means the
            // current UI culture.
            return R.ResourceManager.GetString(string.Format("{0}_{1}", typeof(BuiltInTemplateConditionId).Name,
                BuiltInTemplateConditionId.ReferenceLanguageIsFrench.ToString()), culture);
        }

        internal override bool IsMet(Citation citation)
        {
            // A missing citation or a citation without a reference counts as not met instead of
            // throwing.
            if (citation == null) return false;
            var reference = citation.Reference;
            if (reference == null) return false;
            return ReferenceLanguageUtility.IsLanguage(reference, "fr");
        }

        public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
        {
            // The condition is relevant for every reference type, and in the overload below for
            // every rule set type, so it is never filtered out.
            return true;
        }

        public override bool IsRelevantFor(RuleSetType ruleSetType)
        {
            return true;
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The stream names the helper type and carries only the condition id, so
            // deserialization goes through the helper, not this class.
            info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
            info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
        }

        #endregion

        #region Fields

        private static ReferenceLanguageIsFrenchTemplateCondition _default = new ReferenceLanguageIsFrenchTemplateCondition();

        #endregion
    }
}
