/*
 * Context-scoped template condition that holds when a placeholder repeats the previous
 * placeholder's reference and page range. IsMet takes PreviousCitation once and requires both
 * citations to be placeholders citing the same reference under the same rule set type. It checks
 * the current placeholder's override and year-only flag, then compares the two entries' page
 * ranges. It is offered for every rule set except the bibliography, and serialization stores only
 * the id.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Citations
{
	[Serializable()]
	public sealed class SameReferenceAndSamePageAsPreviousTemplateCondition : BuiltInTemplateCondition, ISerializable
	{
		#region Properties

		/// <summary>
		/// The single instance exposed by Default.
		/// </summary>
		private static SameReferenceAndSamePageAsPreviousTemplateCondition _default = new SameReferenceAndSamePageAsPreviousTemplateCondition();

		private SameReferenceAndSamePageAsPreviousTemplateCondition() : base()
		{
		}

		public override BuiltInTemplateConditionId BuiltInTemplateConditionId
		{
			get { return BuiltInTemplateConditionId.SameReferenceAndSamePageAsPrevious; }
		}

		public static SameReferenceAndSamePageAsPreviousTemplateCondition Default
		{
			get { return _default; }
		}

		public override string Notes
		{
			get { return "Same Reference and same page(s) as previous, as for the second of the following placeholders:"  + "\r\n"  + "{Faulkner 2010 #177: 12-14} ... some text ... {Faulkner 2010 #177: 12-14}."; 
			}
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
			// Resource lookup uses the fixed SameReferenceAndSamePageAsPrevious key; the reference
			// types are ignored and a null culture means the current UI culture.
			return StyleEditor.ResourceManager.GetString($"{nameof(BuiltInTemplateConditionId)}_{BuiltInTemplateConditionId.SameReferenceAndSamePageAsPrevious.ToString()}", culture);
		}

		internal override bool IsMet(Citation citation)
		{
			if (citation == null) return false;

			var reference = citation.Reference;

			if (reference == null) return false;

			PublicationCitation currentPublicationCitation = citation as PublicationCitation;
			if (currentPublicationCitation == null) return false;

			var previousPublicationCitation = currentPublicationCitation.PreviousCitation;

			if (previousPublicationCitation == null) return false;

			var previousReference = previousPublicationCitation.Reference;

			if (previousReference == null) return false;

			// The references are compared with != and the RuleSetType values must match. A
			// previous citation of the same reference under a different rule set type fails.
			if (reference != previousReference || currentPublicationCitation.RuleSetType != previousPublicationCitation.RuleSetType) return false;

			var placeholderCitation = citation as PlaceholderCitation;

			if (placeholderCitation == null) return false;

			var previousplaceholderCitation = previousPublicationCitation as PlaceholderCitation;

			// The previous citation must also be a placeholder, because its Entry supplies the
			// page range compared below.
			if (previousplaceholderCitation == null) return false;

			// Only the current placeholder's override and YearOnly are checked. The override must
			// be None, or Footcit for a footnote, or Textcit for an in-text placeholder.
			if (((placeholderCitation.RuleSetOverride != RuleSetOverride.None
			     && !((placeholderCitation.CitationType == CitationType.Footnote && placeholderCitation.RuleSetOverride == RuleSetOverride.Footcit)
			         || (placeholderCitation.CitationType == CitationType.InText && placeholderCitation.RuleSetOverride == RuleSetOverride.Textcit)))
			     || placeholderCitation.YearOnly)) return false;
			
			// Both entries must exist, and their PageRange values are compared with !=. For
			// example, 12-14 against 12-14 passes, while 12-14 against 12-15 fails.
			if (placeholderCitation.Entry == null || previousplaceholderCitation.Entry == null || placeholderCitation.Entry.PageRange != previousplaceholderCitation.Entry.PageRange) return false;

			return true;
		}

		public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
		{
			return true;
		}

		public override bool IsRelevantFor(RuleSetType ruleSetType)
		{
			// True for every rule set type except Bibliography.
			return (ruleSetType != RuleSetType.Bibliography);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Serialization keeps only the id and defers deserialization to the helper type.
			info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
			info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
		}

		#endregion Methods
	}
}
