using System;
using System.Text;

namespace ZenlaNia.Citavi.Citations
{
	/// <summary>
	/// The parent reference is cited before this contribution in the bibliography.
	/// </summary>
	[Serializable()]
	public sealed class InBibliographyParentReferenceCitedBeforeContributionTemplateCondition : BuiltInTemplateCondition, System.Runtime.Serialization.ISerializable
	{
		#region Constructors

		/// <summary>
		/// Private, leaving Default as the only instance.
		/// </summary>
		private InBibliographyParentReferenceCitedBeforeContributionTemplateCondition() : base() { }

		#endregion

		#region Properties

		/// <summary>
		/// Gets the associated BuiltInTemplateConditionId;
		/// </summary>
		public override BuiltInTemplateConditionId BuiltInTemplateConditionId
		{
			get { return BuiltInTemplateConditionId.InBibliographyParentReferenceCitedBeforeContribution; }
		}

		#endregion

		#region Static properties

		/// <summary>
		/// Created once when the type is first used; it keeps no state.
		/// </summary>
		private static InBibliographyParentReferenceCitedBeforeContributionTemplateCondition _default = new InBibliographyParentReferenceCitedBeforeContributionTemplateCondition();

		/// <summary>
		/// Access to the Default InBibliographyParentReferenceCitedBeforeContributionTemplateCondition.
		/// </summary>
		public static InBibliographyParentReferenceCitedBeforeContributionTemplateCondition Default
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
			get { return "The parent reference is cited before this contribution in the bibliography."; }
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

			// Reads HasParentCitationBefore only. Siblings cited earlier are left out here and are
			// covered by the sibling and combined conditions.
			return bibliographyCitation.HasParentCitationBefore;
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
			// The key is the enum type name, an underscore and the member name; renaming either
			// needs a matching resource.
			return ZenlaNia.Resources.StyleEditor.ResourceManager.GetString($"{typeof(BuiltInTemplateConditionId).Name}_{BuiltInTemplateConditionId.InBibliographyParentReferenceCitedBeforeContribution.ToString()}", culture);
		}

		/// <summary>
		/// Determines whether the current BuiltInTemplateCondition is relevant for the specified ReferenceType and parent ReferenceType.
		/// </summary>
		/// <param name="referenceType">The ReferenceType to check.</param>
		/// <param name="parentReferenceType">The parent ReferenceType to check.</param>
		/// <returns>True if the BuiltInTemplateCondition is relevant for the specified ReferenceType and parent ReferenceType.</returns>
		public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
		{
			// Relevant only when a parent reference type exists, meaning the reference is a
			// contribution.
			return parentReferenceType != null;
		}

		public override bool IsRelevantFor(RuleSetType ruleSetType)
		{
			// Bibliography only, since the order of parent and contribution is known there.
			return ruleSetType == RuleSetType.Bibliography;
		}

		#endregion

		#region ISerializable

		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// Only the id is written, under the fixed key name read back by the helper.
			info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
			info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
		}

		#endregion
	}
}
