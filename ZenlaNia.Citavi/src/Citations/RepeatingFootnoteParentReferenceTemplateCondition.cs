/*
 * Defines a context-scoped footnote condition. It is met when an earlier footnote cites the parent
 * of the current citation's reference. IsMet needs a footnote citation whose reference has a
 * parent, no rule set override and not year-only. It then scans the citation manager's footnote
 * citations in order until it reaches the current one. Sibling contributions of the same parent do
 * not count here. Relevance needs a parent reference type and the footnote rule set, and
 * serialization stores only the id.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Citations
{
    [Serializable]
    public sealed class RepeatingFootnoteParentReferenceTemplateCondition : BuiltInTemplateCondition, ISerializable
    {
        #region Properties

        public override BuiltInTemplateConditionId BuiltInTemplateConditionId => BuiltInTemplateConditionId.RepeatingFootnoteParentReference;

        private RepeatingFootnoteParentReferenceTemplateCondition() { }

        /// <summary>
        /// Shared instance; the private constructor makes this the only access path.
        /// </summary>
        public static RepeatingFootnoteParentReferenceTemplateCondition Default => _default;
        static RepeatingFootnoteParentReferenceTemplateCondition _default = new RepeatingFootnoteParentReferenceTemplateCondition();

        public override string Notes => "Parent reference has been cited in a footnote before.";
				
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

            // Without a reference, or a reference without a parent, there is nothing to look for
            // in earlier footnotes.
            if (footnoteCitation.Reference == null)
              return false;

            if (footnoteCitation.Reference.ParentReference == null)
              return false;

            // Any override at all, Footcit included, turns the condition off.
            if (footnoteCitation.RuleSetOverride != RuleSetOverride.None)
              return false;

            if (footnoteCitation.YearOnly)
              return false;

            // Only footnotes placed before the current one are compared, because the loop breaks
            // when it reaches it.
            foreach (var n in footnoteCitation.CitationManager.FootnoteCitations)
            {
              if (n == footnoteCitation)
                break;

              // Earlier footnotes with no reference are passed over.
              if (n.Reference == null) continue;

              // Parent is cited before in a footnote
              if (n.Reference == footnoteCitation.Reference.ParentReference)
                return true;
            }
            // No earlier footnote cited the parent. Example: a footnote for book P followed by one
            // for chapter X of P is met at X. A footnote for chapter Y of P followed by X is not,
            // because a sibling is not the parent.
            return false;
        }
        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType) => GetNameLocalizedForReferenceType(referenceType, parentReferenceType, null);

        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType, CultureInfo culture)
        {
          // The name is independent of the reference types; a null culture uses the current UI
          // culture.
          return StyleEditor.ResourceManager.GetString($"{ nameof(BuiltInTemplateConditionId) }_{ BuiltInTemplateConditionId.RepeatingFootnoteParentReference.ToString()}", culture);
        }

        /// <summary>
        /// The test depends on a parent existing, so only pairings with a parent reference type are
        /// relevant.
        /// </summary>
        public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType) => parentReferenceType != null;

        public override bool IsRelevantFor(RuleSetType ruleSetType) => ruleSetType == RuleSetType.Footnote;

        /// <summary>
        /// Stores only the id, using the shared helper type for reading it back.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
            info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
        }

        #endregion
    }
}
