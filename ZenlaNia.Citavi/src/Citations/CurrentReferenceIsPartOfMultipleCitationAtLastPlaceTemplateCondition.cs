/*
 * Defines a template condition that holds when a footnote or in-text citation is the last entry of
 * the multiple citation it belongs to. Default is the shared instance. The condition is offered to
 * every rule set except the bibliography, and serialization stores only its condition id.
 */
namespace ZenlaNia.Citavi.Citations
{
	using System;
	using System.Globalization;
	using System.Linq;
	using System.Runtime.Serialization;
	using Resources;

	[Serializable]
	public sealed class CurrentReferenceIsPartOfMultipleCitationAtLastPlaceTemplateCondition : BuiltInTemplateCondition, ISerializable
	{
		#region Constructors

		private CurrentReferenceIsPartOfMultipleCitationAtLastPlaceTemplateCondition()
		{

		}

		#endregion

		#region Properties

		public override BuiltInTemplateConditionId BuiltInTemplateConditionId => BuiltInTemplateConditionId.CurrentReferenceIsPartOfMultipleCitationAtLastPlace;

		public static CurrentReferenceIsPartOfMultipleCitationAtLastPlaceTemplateCondition Default => _default;

		public override string Notes => "Current reference is part of a multiple citation at last place.";

		public override TemplateConditionScope Scope => TemplateConditionScope.Context;

		#endregion

		#region Methods

		/// <summary>
		/// The reference is required first. Then only footnote and in-text citations with a
		/// non-null Entry can pass; every other citation type, or either of these without an Entry,
		/// falls through to false.
		/// </summary>
		internal override bool IsMet(Citation citation)
		{
			if (citation == null)
			{
				return false;
			}

			if (citation.Reference == null)
			{
				return false;
			}

			// A missing multiple citation, a null entry list or an empty entry list each return
			// false before Last() is called. Last() would throw on an empty sequence.
			if (citation is FootnoteCitation footnoteCitation && footnoteCitation.Entry != null)
			{
				if (footnoteCitation.MultipleCitation == null)
				{
					return false;
				}

				if (footnoteCitation.MultipleCitation.Entries == null)
				{
					return false;
				}

				if (!footnoteCitation.MultipleCitation.Entries.Any())
				{
					return false;
				}

				var lastBibliographyEntry = footnoteCitation.MultipleCitation.Entries.Last();

				// Compares with Equals against the final entry. With entries A, B, C, entry C
				// gives true and B gives false. A multiple citation holding only A, with entry A,
				// also gives true, because A is both first and last.
				return footnoteCitation.Entry.Equals(lastBibliographyEntry);
			}

			if (citation is InTextCitation inTextCitation && inTextCitation.Entry != null)
			{
				if (inTextCitation.MultipleCitation == null)
				{
					return false;
				}

				if (inTextCitation.MultipleCitation.Entries == null)
				{
					return false;
				}

				if (!inTextCitation.MultipleCitation.Entries.Any())
				{
					return false;
				}

				var lastBibliographyEntry = inTextCitation.MultipleCitation.Entries.Last();

				// Same test as the footnote branch, applied to the in-text citation's own
				// MultipleCitation.
				return inTextCitation.Entry.Equals(lastBibliographyEntry);
			}

			return false;
		}

		public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType)
		{
			return GetNameLocalizedForReferenceType(referenceType, parentReferenceType, null);
		}

		public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType, CultureInfo culture)
		{
			return StyleEditor.ResourceManager.GetString($"{typeof(BuiltInTemplateConditionId).Name}_{BuiltInTemplateConditionId.CurrentReferenceIsPartOfMultipleCitationAtLastPlace.ToString()}", culture);
		}

		public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
		{
			return true;
		}

		public override bool IsRelevantFor(RuleSetType ruleSetType)
		{
			// The only rule set excluded is Bibliography, so footnote and in-text rule sets both
			// see this condition.
			return ruleSetType != RuleSetType.Bibliography;
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
			info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
		}

		#endregion

		#region Fields

		private static CurrentReferenceIsPartOfMultipleCitationAtLastPlaceTemplateCondition _default = new CurrentReferenceIsPartOfMultipleCitationAtLastPlaceTemplateCondition();

		#endregion
	}
}
