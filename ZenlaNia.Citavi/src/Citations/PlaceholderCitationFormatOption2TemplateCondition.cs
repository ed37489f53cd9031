/*
 * Template condition that is met when a placeholder citation has its second format option switch
 * set. The private constructor leaves Default as the only instance. IsMet checks the citation,
 * casts it to a placeholder and returns its switch. Relevance is limited to in-text and footnote
 * rule sets, and serialization records only the condition id.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Citations
{
	[Serializable()]
	public sealed class PlaceholderCitationFormatOption2TemplateCondition : BuiltInTemplateCondition, ISerializable
	{
		#region Properties

		/// <summary>
		/// Single instance, built during type initialization and returned by Default.
		/// </summary>
		private static PlaceholderCitationFormatOption2TemplateCondition _default = new PlaceholderCitationFormatOption2TemplateCondition();

		private PlaceholderCitationFormatOption2TemplateCondition() : base()
		{
		}

		public override BuiltInTemplateConditionId BuiltInTemplateConditionId
		{
			get { return BuiltInTemplateConditionId.PlaceholderCitationFormatOption2; }
		}

		public static PlaceholderCitationFormatOption2TemplateCondition Default
		{
			get { return _default; }
		}

		public override string Notes
		{
			get { return @"Placeholder has option2 switch set: {Faulkner 2010 #123 /option2}."; }
		}

		public override TemplateConditionScope Scope
		{
			get { return TemplateConditionScope.Placeholder; }
		}

		#endregion Properties

		#region Methods

		public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType)
		{
			return this.GetNameLocalizedForReferenceType(referenceType, parentReferenceType, null);
		}

		public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType, CultureInfo culture)
		{
			// The key is built from the enum name and the member name and does not depend on the
			// reference types passed in; a null culture falls back to the current UI culture.
			return StyleEditor.ResourceManager.GetString($"{nameof(BuiltInTemplateConditionId)}_{BuiltInTemplateConditionId.PlaceholderCitationFormatOption2.ToString()}", culture);
		}

		internal override bool IsMet(Citation citation)
		{
			// Fails for a null citation, a missing reference, or any citation type other than
			// PlaceholderCitation.
			if (citation == null) return false;
			if (citation.Reference == null) return false;

			var placeholder = citation as PlaceholderCitation;
			if (placeholder == null) return false;

			return placeholder.FormatOption2;
		}

		public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
		{
			return true;
		}

		public override bool IsRelevantFor(RuleSetType ruleSetType)
		{
			// Only in-text citation and footnote rule sets get true; the bibliography and any
			// other rule set get false.
			return (ruleSetType == RuleSetType.InTextCitation || ruleSetType == RuleSetType.Footnote);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Only the id is stored, under the type of
			// BuiltInTemplateConditionSerializationHelper, which then handles deserialization.
			info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
			info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
		}

		#endregion Methods
	}
}
