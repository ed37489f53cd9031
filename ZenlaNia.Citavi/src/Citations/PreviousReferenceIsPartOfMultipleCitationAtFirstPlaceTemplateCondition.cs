using System;
using System.Linq;
using System.Text;

namespace ZenlaNia.Citavi.Citations
{
	/// <summary>
	/// Previous reference is part of a multiple citation, at first place.
	/// </summary>
	[Serializable()]
	public sealed class PreviousReferenceIsPartOfMultipleCitationAtFirstPlaceTemplateCondition : BuiltInTemplateCondition, System.Runtime.Serialization.ISerializable
	{
		#region Constructors

		/// <summary>
		/// Private; Default is the only instance.
		/// </summary>
		private PreviousReferenceIsPartOfMultipleCitationAtFirstPlaceTemplateCondition() : base() { }

		#endregion

		#region Properties

		/// <summary>
		/// Gets the associated BuiltInTemplateConditionId;
		/// </summary>
		public override BuiltInTemplateConditionId BuiltInTemplateConditionId
		{
			get { return BuiltInTemplateConditionId.PreviousReferenceIsPartOfMultipleCitationAtFirstPlace; }
		}

		#endregion

		#region Static properties

		/// <summary>
		/// Created once with the type and shared; it keeps no state.
		/// </summary>
		private static PreviousReferenceIsPartOfMultipleCitationAtFirstPlaceTemplateCondition _default = new PreviousReferenceIsPartOfMultipleCitationAtFirstPlaceTemplateCondition();

		/// <summary>
		/// Access to the Default PreviousReferenceIsPartOfMultipleCitationAtFirstPlaceTemplateCondition.
		/// </summary>
		public static PreviousReferenceIsPartOfMultipleCitationAtFirstPlaceTemplateCondition Default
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
			get { return "Previous reference is part of a multiple citation, at first place."; }
		}

		/// <summary>
		/// Gets the Scope of this TemplateCondition.
		/// </summary>
		public override TemplateConditionScope Scope
		{
			get { return TemplateConditionScope.Context; }
		}

		/// <summary>
		/// Checks the previous citation of the same kind. True when its entry is the first entry of
		/// its multiple citation. This complements the second-place-or-following condition for any
		/// non-empty group.
		/// </summary>
		internal override bool IsMet(Citation citation)
		{
			if (citation == null) { return false; }
			if (citation.Reference == null) { return false; }

			var footnoteCitation = citation as FootnoteCitation;
			if (footnoteCitation != null)
			{
				var previousCitation = footnoteCitation.PreviousFootnoteCitation;

				// The first citation of its kind has no predecessor and gives false.
				if (previousCitation == null) { return false; }
				if (previousCitation.Entry == null) { return false; }

				// A missing multiple citation, a null entry list or an empty one all give false,
				// which keeps First() from throwing.
				if (previousCitation.MultipleCitation == null || previousCitation.MultipleCitation.Entries == null || !previousCitation.MultipleCitation.Entries.Any())
				{
					return false;
				}

				var firstCitation = previousCitation.MultipleCitation.Entries.First();

				// Example: in previous group A, B, C only A gives true. A one-entry group counts
				// as first place.
				return previousCitation.Entry.Equals(firstCitation);
			}

			var inTextCitation = citation as InTextCitation;
			// In-text citations use the previous in-text citation under the same rule.
			if (inTextCitation != null)
			{
				var previousInTextCitation = inTextCitation.PreviousInTextCitation;

				if (previousInTextCitation == null) { return false; }
				if (previousInTextCitation.Entry == null) { return false; }

				// The null and empty checks come before First() so that it never runs on an empty
				// sequence.
				if (previousInTextCitation.MultipleCitation == null || previousInTextCitation.MultipleCitation.Entries == null || !previousInTextCitation.MultipleCitation.Entries.Any())
				{
					return false;
				}

				var firstCitation = previousInTextCitation.MultipleCitation.Entries.First();

				return previousInTextCitation.Entry.Equals(firstCitation);
			}

			// Other citation kinds never meet this condition.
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
			// The key is the enum type name, an underscore and the member name.
			return ZenlaNia.Resources.StyleEditor.ResourceManager.GetString($"{typeof(BuiltInTemplateConditionId).Name}_{BuiltInTemplateConditionId.PreviousReferenceIsPartOfMultipleCitationAtFirstPlace.ToString()}", culture);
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
			// Excluded only from the bibliography rule set.
			return !(ruleSetType == RuleSetType.Bibliography);
		}

		#endregion

		#region ISerializable

		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// Serializes the helper type and the id so the singleton can be restored on load.
			info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
			info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
		}

		#endregion
	}
}
