using System;
using System.Linq;
using System.Text;

namespace ZenlaNia.Citavi.Citations
{
	/// <summary>
	/// Current Reference is part of multiple citation at first place.
	/// </summary>
	[Serializable()]
	public sealed class CurrentReferenceIsPartOfMultipleCitationAtFirstPlaceTemplateCondition : BuiltInTemplateCondition, System.Runtime.Serialization.ISerializable
	{
		#region Constructors

		/// <summary>
		/// The constructor is private, so the only instance is the shared Default; callers compare
		/// and reuse that one object.
		/// </summary>
		private CurrentReferenceIsPartOfMultipleCitationAtFirstPlaceTemplateCondition() : base() { }

		#endregion

		#region Properties

		/// <summary>
		/// Gets the associated BuiltInTemplateConditionId;
		/// </summary>
		public override BuiltInTemplateConditionId BuiltInTemplateConditionId
		{
			get { return BuiltInTemplateConditionId.CurrentReferenceIsPartOfMultipleCitationAtFirstPlace; }
		}

		#endregion

		#region Static properties

		/// <summary>
		/// Created once when the type is first used; holds no per-citation state, so one instance
		/// serves every evaluation.
		/// </summary>
		private static CurrentReferenceIsPartOfMultipleCitationAtFirstPlaceTemplateCondition _default = new CurrentReferenceIsPartOfMultipleCitationAtFirstPlaceTemplateCondition();

		/// <summary>
		/// Access to the Default CurrentReferenceIsPartOfMultipleCitationAtFirstPlaceTemplateCondition.
		/// </summary>
		public static CurrentReferenceIsPartOfMultipleCitationAtFirstPlaceTemplateCondition Default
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
			get { return "Current reference is part of multiple citation at first place."; }
		}

		/// <summary>
		/// Gets the Scope of this TemplateCondition.
		/// </summary>
		public override TemplateConditionScope Scope
		{
			get { return TemplateConditionScope.Context; }
		}

		/// <summary>
		/// True only when the citation is a footnote or in-text citation whose entry is the first
		/// entry of its multiple citation. Null input, a missing reference or any other citation
		/// type gives false.
		/// </summary>
		internal override bool IsMet(Citation citation)
		{
			if (citation == null) { return false; }
			if (citation.Reference == null) { return false; }
			var footnoteCitation = citation as FootnoteCitation;

			// Footnote citations are checked first; a citation without an entry falls through to
			// the in-text check rather than returning here.
			if (footnoteCitation?.Entry != null)
			{
				// A citation that stands alone has no multiple citation, so it cannot be at the
				// first place of one.
				if (footnoteCitation.MultipleCitation == null)
				{
					return false;
				}

				var firstCitation = footnoteCitation.MultipleCitation.Entries.First();

				// Position is decided by equality with the first entry. Example: for entries A, B,
				// C only A meets the condition, and a single-entry group also counts as first
				// place.
				return footnoteCitation.Entry.Equals(firstCitation);
			}

			var inTextCitation = citation as InTextCitation;

			// Same rule as for footnotes, applied to in-text citations and their own multiple
			// citation.
			if (inTextCitation?.Entry != null)
			{
				if (inTextCitation.MultipleCitation == null)
				{
					return false;
				}

				var firstCitation = inTextCitation.MultipleCitation.Entries.First();

				return inTextCitation.Entry.Equals(firstCitation);
			}

			// Bibliography citations and any other kind never meet this condition.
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
			// The resource key is the enum type name joined to the member name with an underscore,
			// so renaming either member changes the key and needs a matching resource entry.
			return ZenlaNia.Resources.StyleEditor.ResourceManager.GetString($"{typeof(BuiltInTemplateConditionId).Name}_{BuiltInTemplateConditionId.CurrentReferenceIsPartOfMultipleCitationAtFirstPlace.ToString()}", culture);
		}

		/// <summary>
		/// Determines whether the current BuiltInTemplateCondition is relevant for the specified ReferenceType and parent ReferenceType.
		/// </summary>
		/// <param name="referenceType">The ReferenceType to check.</param>
		/// <param name="parentReferenceType">The parent ReferenceType to check.</param>
		/// <returns>True if the BuiltInTemplateCondition is relevant for the specified ReferenceType and parent ReferenceType.</returns>
		public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
		{
			// Position inside a multiple citation does not depend on the reference type, so the
			// condition is offered for every type.
			return true;
		}

		public override bool IsRelevantFor(RuleSetType ruleSetType)
		{
			// Offered for every rule set except the bibliography, where citations are not grouped
			// into multiple citations.
			return !(ruleSetType == RuleSetType.Bibliography);
		}

		#endregion

		#region ISerializable

		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// Serialization writes only the helper type and the id, so deserializing goes through
			// the helper and can resolve back to the shared Default instead of a new copy.
			info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
			info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
		}

		#endregion
	}
}
