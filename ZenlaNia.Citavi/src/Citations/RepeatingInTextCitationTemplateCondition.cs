/*
 * Context-scoped template condition that holds when an in-text citation repeats a reference
 * already cited in the text. IsMet keeps only in-text citations with no rule set override or with
 * the in-text override. The citation must also not be year-only and must have
 * IsRepeatingInTextCitation set. Default returns the single instance, and serialization keeps only
 * the condition id.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Citations
{
	[Serializable()]
	public sealed class RepeatingInTextCitationTemplateCondition : BuiltInTemplateCondition, ISerializable
	{
		#region Properties

		/// <summary>
		/// Only instance, created during type initialization and returned by Default.
		/// </summary>
		private static RepeatingInTextCitationTemplateCondition _default = new RepeatingInTextCitationTemplateCondition();

		private RepeatingInTextCitationTemplateCondition() : base()
		{
		}

		public override BuiltInTemplateConditionId BuiltInTemplateConditionId
		{
			get { return BuiltInTemplateConditionId.RepeatingInTextCitation; }
		}

		public static RepeatingInTextCitationTemplateCondition Default
		{
			get { return _default; }
		}

		public override string Notes
		{
			get { return "Reference has been cited in the text before."; }
		}

		public override TemplateConditionScope Scope
		{
			get { return TemplateConditionScope.Context; }
		}

		#endregion Properties

		#region Methods

		public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType)
		{
			return this.GetNameLocalizedForReferenceType(referenceType, parentReferenceType, null);
		}

		public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType, CultureInfo culture)
		{
			// The result depends only on the fixed RepeatingInTextCitation key and the culture,
			// where null means the current UI culture.
			return StyleEditor.ResourceManager.GetString($"{nameof(BuiltInTemplateConditionId)}_{BuiltInTemplateConditionId.RepeatingInTextCitation.ToString()}", culture);
		}

		internal override bool IsMet(Citation citation)
		{
			if (citation == null) return false;
			if (citation.Reference == null) return false;

			// Footnote, bibliography and other non-InTextCitation citations fail at the next
			// check.
			var inTextCitation = citation as InTextCitation;

			if (inTextCitation == null) return false;
			// Passes only when the override is None or Textcit, YearOnly is false, and
			// IsRepeatingInTextCitation is true. For example, an in-text citation overridden to
			// Footcit fails even if it repeats.
			if (((inTextCitation.RuleSetOverride != RuleSetOverride.None
				&& inTextCitation.RuleSetOverride != RuleSetOverride.Textcit) || inTextCitation.YearOnly || !inTextCitation.IsRepeatingInTextCitation)) return false;

			return true;

		}

		public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
		{
			return true;
		}

		public override bool IsRelevantFor(RuleSetType ruleSetType)
		{
			// Only the in-text citation rule set is accepted.
			return (ruleSetType == RuleSetType.InTextCitation);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The serialized form is just the id, written under the helper type, which handles
			// deserialization.
			info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
			info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
		}

		#endregion Methods
	}
}
