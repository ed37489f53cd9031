/*
 * Defines a context-scoped condition for footnotes. It is met when a footnote citation is marked
 * as repeating and the citation immediately before it is a footnote for a different reference.
 * IsMet looks only at that one preceding citation through PreviousCitation, then rules out
 * overrides other than None or Footcit, year-only citations and non-repeating footnotes. The
 * condition is relevant only to the footnote rule set. One shared instance is exposed through
 * Default, and serialization keeps only the id.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Citations
{
    [Serializable]
    public sealed class RepeatingFootnoteNonConsecutiveTemplateCondition : BuiltInTemplateCondition, ISerializable
    {
        #region Properties

        public override BuiltInTemplateConditionId BuiltInTemplateConditionId => BuiltInTemplateConditionId.RepeatingFootnoteNonConsecutive;

        private RepeatingFootnoteNonConsecutiveTemplateCondition() { }

        /// <summary>
        /// Shared instance; the constructor is private.
        /// </summary>
        public static RepeatingFootnoteNonConsecutiveTemplateCondition Default => _default;
        static RepeatingFootnoteNonConsecutiveTemplateCondition _default = new RepeatingFootnoteNonConsecutiveTemplateCondition();

        public override string Notes => "Reference has been cited in a footnote before (but not immediately before; non-consecutively)";

        public override TemplateConditionScope Scope => TemplateConditionScope.Context;

        #endregion

        #region Methods

        /// <summary>
        /// Every missing piece, whether a citation, a reference, a footnote or a previous footnote,
        /// leads to false rather than an exception.
        /// </summary>
        internal override bool IsMet(Citation citation)
        {
            if (citation == null)
                return false;

            if (citation.Reference == null)
                return false;

            var footnoteCitation = citation as FootnoteCitation;

            if (footnoteCitation == null)
                return false;

            if (footnoteCitation.Reference == null)
                return false;

            // Only the immediately preceding citation is checked, and it must itself be a footnote
            // citation. When there is none, or it is of another kind, the condition is not met.
            var previousFootnoteCitation = citation.PreviousCitation as FootnoteCitation;

            if (previousFootnoteCitation == null)
                return false;

            if (previousFootnoteCitation.Reference == null)
                return false;

            // Because && binds tighter than ||, this rejects on four grounds: an override other
            // than None or Footcit, a year-only citation, a footnote not flagged as repeating, or
            // a previous footnote that cites the same reference object. Example: a repeating
            // footnote for A right after a footnote for B with no override is met; right after a
            // footnote for A it is not.
            if (footnoteCitation.RuleSetOverride != RuleSetOverride.None
                && footnoteCitation.RuleSetOverride != RuleSetOverride.Footcit
                || footnoteCitation.YearOnly
                || footnoteCitation.IsRepeatingFootnote == false
                || footnoteCitation.Reference == previousFootnoteCitation.Reference)
                return false;

            return true;
        }

        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType) => GetNameLocalizedForReferenceType(referenceType, parentReferenceType, null);

        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType, CultureInfo culture)
        {
          // The name does not depend on the reference types; a null culture uses the current UI
          // culture.
          return StyleEditor.ResourceManager.GetString($"{ nameof(BuiltInTemplateConditionId) }_{ BuiltInTemplateConditionId.RepeatingFootnoteNonConsecutive.ToString()}", culture);
        }

        public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType) => true;

        /// <summary>
        /// Only the footnote rule set can use this condition.
        /// </summary>
        public override bool IsRelevantFor(RuleSetType ruleSetType) => ruleSetType == RuleSetType.Footnote;

        /// <summary>
        /// Writes only the id and names the helper type for reading it back.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
            info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
        }

        #endregion
    }
}
