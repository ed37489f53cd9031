/*
 * Decides whether a journal article's year field marks it as in print, by matching the field
 * against a '|'-separated list of placeholder words taken from the resources. One shared instance
 * is exposed as Default. IsRelevantFor limits the condition to journal articles, the same type
 * IsMet accepts, and serialization stores only the condition id.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using ZenlaNia.Citavi.Properties;
using R = ZenlaNia.Resources.StyleEditor;

namespace ZenlaNia.Citavi.Citations
{
    [Serializable]
    public sealed class InPrintTemplateCondition : BuiltInTemplateCondition, ISerializable
    {
        #region Methods

        private InPrintTemplateCondition()
        {
        }

        #endregion

        #region Properties

        public override BuiltInTemplateConditionId BuiltInTemplateConditionId =>
            BuiltInTemplateConditionId.InPrint;

        public static InPrintTemplateCondition Default => _default;

        public override string Notes => "Reference is in print.";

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
            // Looks up the key "BuiltInTemplateConditionId_InPrint". A null culture makes
            // ResourceManager use the current UI culture.
            return R.ResourceManager.GetString(string.Format("{0}_{1}", typeof(BuiltInTemplateConditionId).Name,
                BuiltInTemplateConditionId.InPrint.ToString()), culture);
        }

        internal override bool IsMet(Citation citation)
        {
            if (citation == null) return false;
            var reference = citation.Reference;
            if (reference == null) return false;
            // Any reference type other than journal article is not met, which matches
            // IsRelevantFor.
            if (reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.JournalArticle) return false;

            // The list is split on '|' on every call, so with a resource value "X|Y" the loop
            // tries "X" and then "Y".
            string[] inPrintPlaceholders = Properties.Resources.InPrintPlaceholderLanguageVersions.Split('|');

            var period = reference.Year;
            // A null or empty year is not met, while a whitespace-only year still reaches the
            // loop.
            if (string.IsNullOrEmpty(period)) return false;
            foreach (string inPrintPlaceholder in inPrintPlaceholders)
            {
                // The first placeholder found anywhere in the year text makes the condition met,
                // with case ignored under the current culture. For example, a year "Y 2020"
                // matches the placeholder "y".
                if (StringUtility.Contains(period, inPrintPlaceholder, StringComparison.CurrentCultureIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
        {
            if (referenceType == null) return false;
            return referenceType.ReferenceTypeId == ReferenceTypeId.JournalArticle;
        }

        public override bool IsRelevantFor(RuleSetType ruleSetType)
        {
            return true;
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
            info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
        }

        #endregion

        #region Fields

        private static InPrintTemplateCondition _default = new InPrintTemplateCondition();

        #endregion
    }
}
