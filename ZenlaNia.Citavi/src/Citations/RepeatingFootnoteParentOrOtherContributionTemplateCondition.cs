/*
 * Defines a context-scoped footnote condition. It is met when an earlier footnote cites either the
 * current reference's parent or another reference with the same parent. IsMet walks the citation
 * manager's footnote citations in order up to the current one, so only footnotes placed before it
 * count. Citations without a parent, with any rule set override, or citing only the year are
 * excluded. Relevance requires a parent reference type and the footnote rule set.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Citations
{
    [Serializable]
    public sealed class RepeatingFootnoteParentOrOtherContributionTemplateCondition : BuiltInTemplateCondition, ISerializable
    {
        #region Properties

        public override BuiltInTemplateConditionId BuiltInTemplateConditionId => BuiltInTemplateConditionId.RepeatingFootnoteParentOrOtherContribution;

        private RepeatingFootnoteParentOrOtherContributionTemplateCondition() { }

        /// <summary>
        /// The only instance, since construction is private.
        /// </summary>
        public static RepeatingFootnoteParentOrOtherContributionTemplateCondition Default => _default;
        static RepeatingFootnoteParentOrOtherContributionTemplateCondition _default = new RepeatingFootnoteParentOrOtherContributionTemplateCondition();

        public override string Notes => "Parent reference or other contribution in the same has been cited in a footnote before.";

        public override TemplateConditionScope Scope => TemplateConditionScope.Context;

        #endregion

        #region Methods

        internal override bool IsMet(Citation citation)
        {
            if (citation == null)
                return false;

            var footnoteCitation = citation as FootnoteCitation;

            if (footnoteCitation == null)
                return false;

            if (footnoteCitation.Reference == null)
                return false;

            if (footnoteCitation.Reference.ParentReference == null)
                return false;

            // Any override, including Footcit, makes the condition fail here.
            if (footnoteCitation.RuleSetOverride != RuleSetOverride.None)
                return false;

            if (footnoteCitation.YearOnly)
                return false;

            // Stops at the current footnote, so only earlier ones are compared. If the current
            // citation is not in the list, every footnote is scanned.
            foreach (var n in footnoteCitation.CitationManager.FootnoteCitations)
            {
                if (n == footnoteCitation)
                    break;

                // Earlier footnotes without a reference are skipped and do not end the scan.
                if (n.Reference == null) continue;

                // Parent is cited before in a footnote
                if (n.Reference == footnoteCitation.Reference.ParentReference)
                    return true;

                // Other contribution in the same parent is cited before in a footnote
                if (n.Reference != footnoteCitation.Reference && n.Reference.ParentReference != null && n.Reference.ParentReference == footnoteCitation.Reference.ParentReference)
                    return true;
            }
            // Reached when no earlier footnote cites the parent or a sibling, because a repeat of
            // the same reference is not enough. Example: footnotes for chapter X of book P and
            // then chapter Y of P make the condition met at Y. Citing X twice does not make it met
            // at the second footnote.
            return false;
        }

        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType) => GetNameLocalizedForReferenceType(referenceType, parentReferenceType, null);

        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType, CultureInfo culture)
        {
          // The reference types are ignored; the key comes from the id, and the culture may be
          // null.
          return StyleEditor.ResourceManager.GetString($"{ nameof(BuiltInTemplateConditionId) }_{ BuiltInTemplateConditionId.RepeatingFootnoteParentOrOtherContribution.ToString()}", culture);
        }

        /// <summary>
        /// Relevant only when a parent reference type is given, since the test needs a parent.
        /// </summary>
        public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType) => parentReferenceType != null;

        /// <summary>
        /// Restricted to the footnote rule set.
        /// </summary>
        public override bool IsRelevantFor(RuleSetType ruleSetType) => ruleSetType == RuleSetType.Footnote;

        /// <summary>
        /// Only the id is serialized, and the helper type is named for deserialization.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
            info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
        }

        #endregion
    }
}
