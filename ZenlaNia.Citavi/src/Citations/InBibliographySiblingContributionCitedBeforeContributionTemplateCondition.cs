using System;
using System.Text;

namespace ZenlaNia.Citavi.Citations
{
	/// <summary>
	/// Another contribution of the same parent reference is cited before this contribution in the bibliography.
	/// </summary>
	[Serializable()]
	public sealed class InBibliographySiblingContributionCitedBeforeContributionTemplateCondition : BuiltInTemplateCondition, System.Runtime.Serialization.ISerializable
	{
		#region Constructors

		/// <summary>
		/// Private so that Default stays the single instance.
		/// </summary>
		private InBibliographySiblingContributionCitedBeforeContributionTemplateCondition() : base() { }

		#endregion

		#region Properties

		/// <summary>
		/// Gets the associated BuiltInTemplateConditionId;
		/// </summary>
		public override BuiltInTemplateConditionId BuiltInTemplateConditionId
		{
			get { return BuiltInTemplateConditionId.InBibliographySiblingContributionCitedBeforeContribution; }
		}

		#endregion

		#region Static properties

		/// <summary>
		/// One instance, created on first use of the type and shared across all evaluations.
		/// </summary>
		private static InBibliographySiblingContributionCitedBeforeContributionTemplateCondition _default = new InBibliographySiblingContributionCitedBeforeContributionTemplateCondition();

		/// <summary>
		/// Access to the Default InBibliographySiblingContributionCitedBeforeContributionTemplateCondition.
		/// </summary>
		public static InBibliographySiblingContributionCitedBeforeContributionTemplateCondition Default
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
			get { return "Another contribution of the same parent reference is cited before this contribution in the bibliography."; }
		}

		/// <summary>
		/// Gets the Scope of this TemplateCondition.
		/// </summary>
		public override TemplateConditionScope Scope
		{
			get { return TemplateConditionScope.Context; }
		}

		/// <summary>
		/// Only bibliography citations qualify; null, a missing reference or another citation type
		/// gives false.
		/// </summary>
		internal override bool IsMet(Citation citation)
		{
			if (citation == null) { return false; }
			if (citation.Reference == null) { return false; }

			var bibliographyCitation = citation as BibliographyCitation;
			if (bibliographyCitation == null) { return false; }

			// Reads HasSiblingCitationBefore only. A parent reference cited earlier does not count
			// here; the combined condition covers that case.
			return bibliographyCitation.HasSiblingCitationBefore;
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
			// The key is the enum type name, an underscore and the member name, and it has to
			// match the StyleEditor resources.
			return ZenlaNia.Resources.StyleEditor.ResourceManager.GetString($"{typeof(BuiltInTemplateConditionId).Name}_{BuiltInTemplateConditionId.InBibliographySiblingContributionCitedBeforeContribution.ToString()}", culture);
		}

		/// <summary>
		/// Determines whether the current BuiltInTemplateCondition is relevant for the specified ReferenceType and parent ReferenceType.
		/// </summary>
		/// <param name="referenceType">The ReferenceType to check.</param>
		/// <param name="parentReferenceType">The parent ReferenceType to check.</param>
		/// <returns>True if the BuiltInTemplateCondition is relevant for the specified ReferenceType and parent ReferenceType.</returns>
		public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
		{
			// Offered only when there is a parent reference type, that is, when the reference is a
			// contribution that can have siblings.
			return parentReferenceType != null;
		}

		public override bool IsRelevantFor(RuleSetType ruleSetType)
		{
			// Restricted to the bibliography rule set, where the sibling order is known.
			return ruleSetType == RuleSetType.Bibliography;
		}

		#endregion

		#region ISerializable

		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// Stores the helper type and the id only, under the key name the helper expects.
			info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
			info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
		}

		#endregion
	}
}
