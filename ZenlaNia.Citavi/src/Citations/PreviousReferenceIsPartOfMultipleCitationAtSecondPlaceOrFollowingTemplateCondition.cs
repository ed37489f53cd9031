using System;
using System.Linq;
using System.Text;

namespace ZenlaNia.Citavi.Citations
{
	/// <summary>
	/// Previous reference is part of multiple citation, at second place or following.
	/// </summary>
	[Serializable()]
	public sealed class PreviousReferenceIsPartOfMultipleCitationAtSecondPlaceOrFollowingTemplateCondition : BuiltInTemplateCondition, System.Runtime.Serialization.ISerializable
	{
		#region Constructors

		/// <summary>
		/// Private, leaving Default as the single instance.
		/// </summary>
		private PreviousReferenceIsPartOfMultipleCitationAtSecondPlaceOrFollowingTemplateCondition() : base() { }

		#endregion

		#region Properties

		/// <summary>
		/// Gets the associated BuiltInTemplateConditionId;
		/// </summary>
		public override BuiltInTemplateConditionId BuiltInTemplateConditionId
		{
			get { return BuiltInTemplateConditionId.PreviousReferenceIsPartOfMultipleCitationAtSecondPlaceOrFollowing; }
		}

		#endregion

		#region Static properties

		/// <summary>
		/// One shared instance with no state, created on first use of the type.
		/// </summary>
		private static PreviousReferenceIsPartOfMultipleCitationAtSecondPlaceOrFollowingTemplateCondition _default = new PreviousReferenceIsPartOfMultipleCitationAtSecondPlaceOrFollowingTemplateCondition();

		/// <summary>
		/// Access to the Default PreviousReferenceIsPartOfMultipleCitationAtSecondPlaceOrFollowingTemplateCondition.
		/// </summary>
		public static PreviousReferenceIsPartOfMultipleCitationAtSecondPlaceOrFollowingTemplateCondition Default
		{
			get { return _default; }
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Returns the Notes/Description of this BuiltInTemplateCondition instance.
		/// (e.g. for tooltips, in-app tutorials, etc.)
		/// </summary>
		public override string Notes
		{
			get { return "Previous reference is part of multiple citation, at second place or following."; }
		}

		/// <summary>
		/// Gets the Scope of this TemplateCondition.
		/// </summary>
		public override TemplateConditionScope Scope
		{
			get { return TemplateConditionScope.Context; }
		}

		/// <summary>
		/// Checks the previous citation of the same kind. True when its entry is anywhere in its
		/// multiple citation except the first place.
		/// </summary>
		internal override bool IsMet(Citation citation)
		{
			if (citation == null) { return false; }
			if (citation.Reference == null) { return false; }

			var footnoteCitation = citation as FootnoteCitation;
			if (footnoteCitation != null)
			{
				var previousCitation = footnoteCitation.PreviousFootnoteCitation;

				// No previous citation means false.
				if (previousCitation == null) { return false; }
				if (previousCitation.Entry == null) { return false; }

				// Without a non-empty multiple citation the previous entry has no place, so false;
				// this also keeps First() from throwing.
				if (previousCitation.MultipleCitation == null || previousCitation.MultipleCitation.Entries == null || !previousCitation.MultipleCitation.Entries.Any())
				{
					return false;
				}

				var firstCitation = previousCitation.MultipleCitation.Entries.First();

				// This is the negation of the first-place test, not a count of positions. Example:
				// in group A, B, C both B and C give true. A one-entry group gives false, because
				// its only entry is first.
				return !previousCitation.Entry.Equals(firstCitation);
			}

			var inTextCitation = citation as InTextCitation;
			// The same rule applies to in-text citations, using the previous in-text citation.
			if (inTextCitation != null)
			{
				var previousInTextCitation = inTextCitation.PreviousInTextCitation;

				if (previousInTextCitation == null) { return false; }
				if (previousInTextCitation.Entry == null) { return false; }

				// Null or empty entry lists give false before First() is reached.
				if (previousInTextCitation.MultipleCitation == null || previousInTextCitation.MultipleCitation.Entries == null || !previousInTextCitation.MultipleCitation.Entries.Any())
				{
					return false;
				}

				var firstCitation = previousInTextCitation.MultipleCitation.Entries.First();

				// Equality with the first entry decides the result; any later entry gives true.
				return !previousInTextCitation.Entry.Equals(firstCitation);
			}

			// Citations that are neither footnote nor in-text always give false.
			return false;
		}

		/// <summary>
		/// Gets the culture specific name that can be displayed in a UI.
		/// </summary>
		/// <returns>The BuiltInTemplateConditions's name (not null)</returns>
		public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType)
		{
			return GetNameLocalizedForReferenceType(referenceType, parentReferenceType, null);
		}

		/// <summary>
		/// Gets the culture specific name that can be displayed in a UI.
		/// </summary>
		/// <param name="culture">The culture (or null for current culture)</param>
		/// <returns>The BuiltInTemplateConditions's name (not null)</returns>
		public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType, System.Globalization.CultureInfo culture)
		{
			// The key is the enum type name and the member name joined with an underscore.
			return ZenlaNia.Resources.StyleEditor.ResourceManager.GetString($"{typeof(BuiltInTemplateConditionId).Name}_{BuiltInTemplateConditionId.PreviousReferenceIsPartOfMultipleCitationAtSecondPlaceOrFollowing.ToString()}", culture);
		}

		/// <summary>
		/// Determines whether the current BuiltInTemplateCondition is relevant for the specified ReferenceType and parent ReferenceType.
		/// </summary>
		/// <param name="referenceType">The ReferenceType to check.</param>
		/// <param name="parentReferenceType">The parent ReferenceType to check.</param>
		/// <returns>True if the BuiltInTemplateCondition is relevant for the specified ReferenceType and parent ReferenceType.</returns>
		public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
		{
			// Offered for every reference type.
			return true;
		}

		public override bool IsRelevantFor(RuleSetType ruleSetType)
		{
			// Offered in every rule set except the bibliography.
			return !(ruleSetType == RuleSetType.Bibliography);
		}

		#endregion

		#region ISerializable

		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// Only the helper type and the id are serialized.
			info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
			info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
		}

		#endregion
	}
}
