/*
 * A shared built-in condition for in-text citations that is met when the parent of the cited
 * reference was itself cited earlier in the text. It applies only to plain in-text citations (no
 * rule-set override, not year-only) whose reference has a parent, and only earlier entries in the
 * citation manager's list count. Default holds the single instance, and serialization stores only
 * the built-in id through a helper.
 */
using ZenlaNia.Citavi.Metadata;
using System;
using System.Globalization;
using System.Runtime.Serialization;
using System.Text;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Citations
{
    [Serializable]
    public sealed class RepeatingInTextCitationParentReferenceTemplateCondition : BuiltInTemplateCondition, ISerializable
    {
        #region Constructors

        /// <summary>
        /// Private, so the static _default is the only instance.
        /// </summary>
        private RepeatingInTextCitationParentReferenceTemplateCondition()
            : base()
        {

        }

        #endregion

        #region Properties

        /// <inheritdoc />
        public override BuiltInTemplateConditionId BuiltInTemplateConditionId => BuiltInTemplateConditionId.RepeatingInTextCitationParentReference;

        /// <summary>
        /// Gets the default.
        /// </summary>
        /// <value>
        /// The default.
        /// </value>
        public static RepeatingInTextCitationParentReferenceTemplateCondition Default => _default;

        /// <inheritdoc />
        public override string Notes => "Parent reference has been cited in the text before.";

        /// <inheritdoc />
        public override TemplateConditionScope Scope => TemplateConditionScope.Context;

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
            // The name comes from the key "BuiltInTemplateConditionId_" plus the enum member name;
            // a null culture means the current UI culture.
            return StyleEditor.ResourceManager.GetString($"{nameof(BuiltInTemplateConditionId)}_{BuiltInTemplateConditionId.RepeatingInTextCitationParentReference.ToString()}", culture);
        }

        internal override bool IsMet(Citation citation)
        {
            if (citation == null)
                return false;

            // Non-in-text citations never match.
            var inTextCitattion = citation as InTextCitation;

            if (inTextCitattion == null)
                return false;

            if (inTextCitattion.Reference == null)
                return false;

            // Without a parent reference there is nothing to find.
            if (inTextCitattion.Reference.ParentReference == null)
                return false;

            // Citations with a rule-set override or year-only citations are excluded before the
            // scan.
            if (inTextCitattion.RuleSetOverride != RuleSetOverride.None)
                return false;

            if (inTextCitattion.YearOnly)
                return false;

            // Walks the manager's in-text citations in order and stops at this one, so only
            // earlier citations count.
            foreach (var ic in inTextCitattion.CitationManager.InTextCitations)
            {
                if (ic == inTextCitattion)
                    break;

                if (ic.Reference != null)
                {
                    // Only the parent itself matches. For example, with chapters A and B of book
                    // P, citing P and then A makes A met, but citing A and then B does not.
                    if (ic.Reference == inTextCitattion.Reference.ParentReference)
                        return true;
                }
            }

            return false;
        }

        /// <inheritdoc />
        public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
        {
            //false positives are allowed, because the user does maybe not have reference types which use parent reference.
            return parentReferenceType != null;
        }

        /// <inheritdoc />
        public override bool IsRelevantFor(RuleSetType ruleSetType)
        {
            // Offered only for in-text citation rule sets.
            return ruleSetType == RuleSetType.InTextCitation;
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Only the id is stored, and the helper type is what gets deserialized.
            info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
            info.AddValue("_builtInTemplateConditionId", this.BuiltInTemplateConditionId);
        }

        #endregion

        #region Fields

        /// <summary>
        /// Created once during static initialization.
        /// </summary>
        private static RepeatingInTextCitationParentReferenceTemplateCondition _default = new RepeatingInTextCitationParentReferenceTemplateCondition();

        #endregion
    }
}
