using System;
using System.Linq;
using System.Text;

namespace ZenlaNia.Citavi.Citations
{
	/// <summary>
	/// Previous Reference is Part of a multiple citation, at the last place.
	/// </summary>
	[Serializable()]
	public sealed class PreviousReferenceIsPartOfMultipleCitationAtLastPlaceTemplateCondition : BuiltInTemplateCondition, System.Runtime.Serialization.ISerializable
	{
		#region Constructors

		/// <summary>
		/// Private; Default is the only instance.
		/// </summary>
		private PreviousReferenceIsPartOfMultipleCitationAtLastPlaceTemplateCondition() : base() { }

		#endregion

		#region Properties

		/// <summary>
		/// Gets the associated BuiltInTemplateConditionId;
		/// </summary>
		public override BuiltInTemplateConditionId BuiltInTemplateConditionId
		{
			get { return BuiltInTemplateConditionId.PreviousReferenceIsPartOfMultipleCitationAtLastPlace; }
		}

		#endregion

		#region Static properties

		/// <summary>
		/// Created once with the type and shared; it has no per-citation state.
		/// </summary>
		private static PreviousReferenceIsPartOfMultipleCitationAtLastPlaceTemplateCondition _default = new PreviousReferenceIsPartOfMultipleCitationAtLastPlaceTemplateCondition();

		/// <summary>
		/// Access to the Default PreviousReferenceIsPartOfMultipleCitationAtLastPlaceTemplateCondition.
		/// </summary>
		public static PreviousReferenceIsPartOfMultipleCitationAtLastPlaceTemplateCondition Default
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
			get { return "Previous Reference is Part of a multiple citation, at the last place."; }
		}

		/// <summary>
		/// Gets the Scope of this TemplateCondition.
		/// </summary>
		public override TemplateConditionScope Scope
		{
			get { return TemplateConditionScope.Context; }
		}

		/// <summary>
		/// Looks at the citation just before this one of the same kind, not at the current
		/// citation. True when that previous citation's entry is the last entry of its multiple
		/// citation.
		/// </summary>
		internal override bool IsMet(Citation citation)
		{
			if (citation == null) { return false; }
			if (citation.Reference == null) { return false; }

			// For footnotes only the previous footnote citation is used, never a previous in-text
			// citation.
			var footnoteCitation = citation as FootnoteCitation;
			if (footnoteCitation != null)
			{
				var previousCitation = footnoteCitation.PreviousFootnoteCitation;

				// The first citation of its kind has no predecessor and gives false.
				if (previousCitation == null) { return false; }
				if (previousCitation.Entry == null) { return false; }

				// A missing multiple citation, a null entry list or an empty one all give false;
				// the empty check keeps Last() from throwing.
				if (previousCitation.MultipleCitation == null || previousCitation.MultipleCitation.Entries == null || !previousCitation.MultipleCitation.Entries.Any())
				{
					return false;
				}

				var lastCitation = previousCitation.MultipleCitation.Entries.Last();

				// Matched by equality with the last entry. Example: previous group A, B, C gives
				// true only when the previous entry is C, and a one-entry group A counts as both
				// first and last.
				return previousCitation.Entry.Equals(lastCitation);
			}

			var inTextCitation = citation as InTextCitation;
			// In-text citations follow the same rule using the previous in-text citation.
			if (inTextCitation != null)
			{
				var previousInTextCitation = inTextCitation.PreviousInTextCitation;

				if (previousInTextCitation == null) { return false; }
				if (previousInTextCitation.Entry == null) { return false; }

				// Null or empty entry lists give false here as well, so Last() is never called on
				// an empty sequence.
				if (previousInTextCitation.MultipleCitation == null || previousInTextCitation.MultipleCitation.Entries == null || !previousInTextCitation.MultipleCitation.Entries.Any())
				{
					return false;
				}

				var lastCitation = previousInTextCitation.MultipleCitation.Entries.Last();

				return previousInTextCitation.Entry.Equals(lastCitation);
			}

			// Bibliography and other citation kinds never meet this condition.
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
			return ZenlaNia.Resources.StyleEditor.ResourceManager.GetString($"{typeof(BuiltInTemplateConditionId).Name}_{BuiltInTemplateConditionId.PreviousReferenceIsPartOfMultipleCitationAtLastPlace.ToString()}", culture);
		}

		/// <summary>
		/// Determines whether the current BuiltInTemplateCondition is relevant for the specified ReferenceType and parent ReferenceType.
		/// </summary>
		/// <param name="referenceType">The ReferenceType to check.</param>
		/// <param name="parentReferenceType">The parent ReferenceType to check.</param>
		/// <returns>True if the BuiltInTemplateCondition is relevant for the specified ReferenceType and parent ReferenceType.</returns>
		public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
		{
			// Offered for every reference type, because only grouping is checked.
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
			// Writes the helper type and the id so deserializing gives back the shared instance.
			info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
			info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
		}

		#endregion
	}
}
