/*
 * Defines a template condition that holds when a footnote or in-text citation is anything but the
 * first entry of its multiple citation. It exposes one shared instance through Default. It is
 * relevant to all rule sets except the bibliography, and serializes as the condition id under a
 * helper type.
 */
namespace ZenlaNia.Citavi.Citations
{
	using System;
	using System.Globalization;
	using System.Linq;
	using System.Runtime.Serialization;
	using Resources;

	[Serializable]
	public sealed class CurrentReferenceIsPartOfMultipleCitationAtSecondPlaceOrFollowingTemplateCondition : BuiltInTemplateCondition, ISerializable
	{
		#region Constructors

		private CurrentReferenceIsPartOfMultipleCitationAtSecondPlaceOrFollowingTemplateCondition()
		{

		}

		#endregion

		#region Properties

		public override BuiltInTemplateConditionId BuiltInTemplateConditionId => BuiltInTemplateConditionId.CurrentReferenceIsPartOfMultipleCitationAtSecondPlaceOrFollowing;

		public static CurrentReferenceIsPartOfMultipleCitationAtSecondPlaceOrFollowingTemplateCondition Default => _default;

		public override string Notes => "Current reference is part of multiple citation at second place or higher.";

		public override TemplateConditionScope Scope => TemplateConditionScope.Context;

		#endregion

		#region Methods

		/// <summary>
		/// Unlike the last-place condition, this method does not look at citation.Reference. Only a
		/// null citation, a non-footnote and non-in-text citation, or a null Entry leads straight
		/// to false.
		/// </summary>
		internal override bool IsMet(Citation citation)
		{
			if (citation == null)
			{
				return false;
			}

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

				// A null or empty entry list returns false here, because First() would throw on an
				// empty sequence.
				if (!footnoteCitation.MultipleCitation.Entries.Any())
				{
					return false;
				}

				var firstBibliographyEntry = footnoteCitation.MultipleCitation.Entries.First();

				// The result is true whenever the entry does not equal the first one. With entries
				// A, B, C, entries B and C give true and A gives false. A one-entry list A with
				// entry A gives false. An entry absent from the list also gives true.
				return !footnoteCitation.Entry.Equals(firstBibliographyEntry);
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

				var firstBibliographyEntry = inTextCitation.MultipleCitation.Entries.First();

				return !inTextCitation.Entry.Equals(firstBibliographyEntry);
			}

			return false;
		}

		public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType)
		{
			return GetNameLocalizedForReferenceType(referenceType, parentReferenceType, null);
		}

		public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType, CultureInfo culture)
		{
			return StyleEditor.ResourceManager.GetString($"{typeof(BuiltInTemplateConditionId).Name}_{BuiltInTemplateConditionId.CurrentReferenceIsPartOfMultipleCitationAtSecondPlaceOrFollowing.ToString()}", culture);
		}

		public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
		{
			return true;
		}

		public override bool IsRelevantFor(RuleSetType ruleSetType)
		{
			// Every rule set except Bibliography may use this condition.
			return ruleSetType != RuleSetType.Bibliography;
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
			info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
		}

		#endregion

		#region Fields

		private static CurrentReferenceIsPartOfMultipleCitationAtSecondPlaceOrFollowingTemplateCondition _default = new CurrentReferenceIsPartOfMultipleCitationAtSecondPlaceOrFollowingTemplateCondition();

		#endregion
	}
}
