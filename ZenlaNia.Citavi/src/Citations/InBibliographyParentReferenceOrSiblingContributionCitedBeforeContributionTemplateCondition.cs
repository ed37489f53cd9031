using System;
using System.Text;

namespace ZenlaNia.Citavi.Citations
{
	/// <summary>
	/// The parent reference or another contribution is cited before this contribution in the bibliography.
	/// </summary>
	[Serializable()]
	public sealed class InBibliographyParentReferenceOrSiblingContributionCitedBeforeContributionTemplateCondition : BuiltInTemplateCondition, System.Runtime.Serialization.ISerializable
	{
		#region Constructors

		/// <summary>
		/// Private; every user goes through Default.
		/// </summary>
		private InBibliographyParentReferenceOrSiblingContributionCitedBeforeContributionTemplateCondition() : base() { }

		#endregion

		#region Properties

		/// <summary>
		/// Gets the associated BuiltInTemplateConditionId;
		/// </summary>
		public override BuiltInTemplateConditionId BuiltInTemplateConditionId
		{
			get { return BuiltInTemplateConditionId.InBibliographyParentReferenceOrSiblingContributionCitedBeforeContribution; }
		}

		#endregion

		#region Static properties

		/// <summary>
		/// A single stateless instance shared by all evaluations.
		/// </summary>
		private static InBibliographyParentReferenceOrSiblingContributionCitedBeforeContributionTemplateCondition _default = new InBibliographyParentReferenceOrSiblingContributionCitedBeforeContributionTemplateCondition();

		/// <summary>
		/// Access to the Default InBibliographyParentReferenceOrSiblingContributionCitedBeforeContributionTemplateCondition.
		/// </summary>
		public static InBibliographyParentReferenceOrSiblingContributionCitedBeforeContributionTemplateCondition Default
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
			get { return "The parent reference or another contribution is cited before this contribution in the bibliography."; }
		}

		/// <summary>
		/// Gets the Scope of this TemplateCondition.
		/// </summary>
		public override TemplateConditionScope Scope
		{
			get { return TemplateConditionScope.Context; }
		}

		/// <summary>
		/// Combines the parent and sibling checks. Null, a missing reference or a citation that is
		/// not a bibliography citation gives false.
		/// </summary>
		internal override bool IsMet(Citation citation)
		{
			if (citation == null) { return false; }
			if (citation.Reference == null) { return false; }

			var bibliographyCitation = citation as BibliographyCitation;
			if (bibliographyCitation == null) { return false; }

			// Either flag is enough. Example: parent cited earlier and no sibling gives true, a
			// sibling cited earlier and no parent gives true, neither gives false. This equals the
			// parent-only and sibling-only conditions joined by OR.
			return bibliographyCitation.HasParentCitationBefore || bibliographyCitation.HasSiblingCitationBefore;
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
			// The resource key is the enum type name and the member name joined with an
			// underscore.
			return ZenlaNia.Resources.StyleEditor.ResourceManager.GetString($"{typeof(BuiltInTemplateConditionId).Name}_{BuiltInTemplateConditionId.InBibliographyParentReferenceOrSiblingContributionCitedBeforeContribution.ToString()}", culture);
		}

		/// <summary>
		/// Determines whether the current BuiltInTemplateCondition is relevant for the specified ReferenceType and parent ReferenceType.
		/// </summary>
		/// <param name="referenceType">The ReferenceType to check.</param>
		/// <param name="parentReferenceType">The parent ReferenceType to check.</param>
		/// <returns>True if the BuiltInTemplateCondition is relevant for the specified ReferenceType and parent ReferenceType.</returns>
		public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
		{
			// Offered only for contributions, which means a parent reference type must be present.
			return parentReferenceType != null;
		}

		public override bool IsRelevantFor(RuleSetType ruleSetType)
		{
			// Bibliography only, because parent and sibling order is defined there.
			return ruleSetType == RuleSetType.Bibliography;
		}

		#endregion

		#region ISerializable

		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// Serializes as the helper type with the id, so the singleton can be restored on load.
			info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
			info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
		}

		#endregion
	}
}
