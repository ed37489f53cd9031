/*
 * Context-scoped template condition that holds when a footnote citation repeats a reference
 * already cited in a footnote. IsMet accepts only footnote citations with no rule set override or
 * with the footnote override. They must also not be year-only and must have IsRepeatingFootnote
 * set. Default gives the single shared instance, and serialization stores only the condition id.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Citations
{
	[Serializable()]
	public sealed class RepeatingFootnoteTemplateCondition : BuiltInTemplateCondition, ISerializable
	{
		#region Properties

		/// <summary>
		/// Shared instance, created once; the private constructor prevents others.
		/// </summary>
		private static RepeatingFootnoteTemplateCondition _default = new RepeatingFootnoteTemplateCondition();

		private RepeatingFootnoteTemplateCondition() : base()
		{
		}

		public override BuiltInTemplateConditionId BuiltInTemplateConditionId
		{
			get { return BuiltInTemplateConditionId.RepeatingFootnote; }
		}

		public static RepeatingFootnoteTemplateCondition Default
		{
			get { return _default; }
		}

		public override string Notes
		{
			get { return "Reference has been cited in a footnote before."; }
		}

		public override TemplateConditionScope Scope
		{
			get { return TemplateConditionScope.Context; }
		}

		#endregion Properties

		#region Methods

		internal override bool IsMet(Citation citation)
		{
			if (citation == null) return false;
			if (citation.Reference == null) return false;

			// Any citation that is not a FootnoteCitation, such as an in-text citation, fails
			// here.
			var footnoteCitation = citation as FootnoteCitation;

			if (footnoteCitation == null) return false;
			// The override must be None or Footcit. For example, a repeating footnote forced to
			// Textcit fails, and so does a year-only footnote even when it repeats.
			if (((footnoteCitation.RuleSetOverride != RuleSetOverride.None
				&& footnoteCitation.RuleSetOverride != RuleSetOverride.Footcit) || footnoteCitation.YearOnly || !footnoteCitation.IsRepeatingFootnote)) return false;

			return true;

		}

		public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType)
		{
			return this.GetNameLocalizedForReferenceType(referenceType, parentReferenceType, null);
		}

		public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType, CultureInfo culture)
		{
			// Reference types are ignored; the key is fixed to the RepeatingFootnote id, and a
			// null culture means the current UI culture.
			return StyleEditor.ResourceManager.GetString($"{nameof(BuiltInTemplateConditionId)}_{BuiltInTemplateConditionId.RepeatingFootnote.ToString()}", culture);
		}

		public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
		{
			return true;
		}

		public override bool IsRelevantFor(RuleSetType ruleSetType)
		{
			// Offered for the footnote rule set alone; in-text and bibliography rule sets get
			// false.
			return (ruleSetType == RuleSetType.Footnote);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Writes just the id and hands deserialization to the helper type.
			info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
			info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
		}

		#endregion Methods
	}
}
