using System;
using System.Linq;
using System.Text;

namespace ZenlaNia.Citavi.Citations
{
	/// <summary>
	/// A contribution of this parent reference is cited before in the bibliography.
	/// </summary>
	[Serializable()]
	public sealed class InBibliographyContributionCitedBeforeParentReferenceTemplateCondition : BuiltInTemplateCondition, System.Runtime.Serialization.ISerializable
	{
		#region Constructors

		/// <summary>
		/// The private constructor leaves Default as the only instance.
		/// </summary>
		private InBibliographyContributionCitedBeforeParentReferenceTemplateCondition() : base() { }

		#endregion

		#region Properties

		/// <summary>
		/// Gets the associated BuiltInTemplateConditionId;
		/// </summary>
		public override BuiltInTemplateConditionId BuiltInTemplateConditionId
		{
			get { return BuiltInTemplateConditionId.InBibliographyContributionCitedBeforeParentReference; }
		}

		#endregion

		#region Static properties

		/// <summary>
		/// Built once with the type; the instance keeps no state between evaluations.
		/// </summary>
		private static InBibliographyContributionCitedBeforeParentReferenceTemplateCondition _default = new InBibliographyContributionCitedBeforeParentReferenceTemplateCondition();

		/// <summary>
		/// Access to the Default InBibliographyContributionCitedBeforeParentReferenceTemplateCondition.
		/// </summary>
		public static InBibliographyContributionCitedBeforeParentReferenceTemplateCondition Default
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
			get { return "A contribution of this parent reference is cited before in the bibliography."; }
		}

		/// <summary>
		/// Gets the Scope of this TemplateCondition.
		/// </summary>
		public override TemplateConditionScope Scope
		{
			get { return TemplateConditionScope.Context; }
		}

		/// <summary>
		/// Only bibliography citations can meet this condition. Null input, a missing reference or
		/// a footnote or in-text citation gives false.
		/// </summary>
		internal override bool IsMet(Citation citation)
		{
			if (citation == null) { return false; }
			if (citation.Reference == null) { return false; }

			var bibliographyCitation = citation as BibliographyCitation;
			if (bibliographyCitation == null) { return false; }

			// The answer comes wholly from HasChildCitationBefore, which the bibliography citation
			// supplies; this class does not work out the ordering itself.
			return bibliographyCitation.HasChildCitationBefore;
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
			// The key is built as the enum type name, an underscore and the member name; both must
			// match the resource entry.
			return ZenlaNia.Resources.StyleEditor.ResourceManager.GetString($"{typeof(BuiltInTemplateConditionId).Name}_{BuiltInTemplateConditionId.InBibliographyContributionCitedBeforeParentReference.ToString()}", culture);
		}

		/// <summary>
		/// Determines whether the current BuiltInTemplateCondition is relevant for the specified ReferenceType and parent ReferenceType.
		/// </summary>
		/// <param name="referenceType">The ReferenceType to check.</param>
		/// <param name="parentReferenceType">The parent ReferenceType to check.</param>
		/// <returns>True if the BuiltInTemplateCondition is relevant for the specified ReferenceType and parent ReferenceType.</returns>
		public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
		{
			// Offered only for reference types that can have children. A null type, a null
			// AllowedChildren list or an empty one all give false, since a type without children
			// cannot have a contribution cited before it.
			return referenceType != null && referenceType.AllowedChildren != null && referenceType.AllowedChildren.Any();
		}

		public override bool IsRelevantFor(RuleSetType ruleSetType)
		{
			// Offered only in the bibliography rule set, because the order it checks exists only
			// there.
			return ruleSetType == RuleSetType.Bibliography;
		}

		#endregion

		#region ISerializable

		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// Only the id is stored, under a fixed key name that the helper type has to read back.
			info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
			info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
		}

		#endregion
	}
}
