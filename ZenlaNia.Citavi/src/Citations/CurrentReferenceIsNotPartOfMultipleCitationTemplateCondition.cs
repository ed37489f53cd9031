using System;
using System.Text;

namespace ZenlaNia.Citavi.Citations
{
	/// <summary>
	/// Current Reference is not part of a multiple citation.
	/// </summary>
	[Serializable()]
	public sealed class CurrentReferenceIsNotPartOfMultipleCitationTemplateCondition : BuiltInTemplateCondition, System.Runtime.Serialization.ISerializable
	{
		#region Constructors

		/// <summary>
		/// Private so that Default is the single shared instance.
		/// </summary>
		private CurrentReferenceIsNotPartOfMultipleCitationTemplateCondition() : base() { }

		#endregion

		#region Properties

		/// <summary>
		/// Gets the associated BuiltInTemplateConditionId;
		/// </summary>
		public override BuiltInTemplateConditionId BuiltInTemplateConditionId
		{
			get { return BuiltInTemplateConditionId.CurrentReferenceIsNotPartOfMultipleCitation; }
		}

		#endregion

		#region Static properties

		/// <summary>
		/// One stateless instance, built on first use of the type.
		/// </summary>
		private static CurrentReferenceIsNotPartOfMultipleCitationTemplateCondition _default = new CurrentReferenceIsNotPartOfMultipleCitationTemplateCondition();

		/// <summary>
		/// Access to the Default CurrentReferenceIsNotPartOfMultipleCitationTemplateCondition.
		/// </summary>
		public static CurrentReferenceIsNotPartOfMultipleCitationTemplateCondition Default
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
			get { return "Current reference is not part of a multiple citation."; }
		}

		/// <summary>
		/// Gets the Scope of this TemplateCondition.
		/// </summary>
		public override TemplateConditionScope Scope
		{
			get { return TemplateConditionScope.Context; }
		}

		/// <summary>
		/// The citation must be a PlaceholderCitation before the footnote and in-text checks run.
		/// Any other citation, null or a citation without a reference gives false.
		/// </summary>
		internal override bool IsMet(Citation citation)
		{
			if (citation == null) { return false; }
			if (citation.Reference == null) { return false; }
			// The citation has to pass this type test as well as the footnote or in-text cast
			// below; one that fails it returns false whatever its grouping.
			if (!(citation is PlaceholderCitation)) { return false; }

			var footnoteCitation = citation as FootnoteCitation;
			// Footnote citations are decided by their own flag and never reach the in-text check.
			if (footnoteCitation != null)
				return !footnoteCitation.IsPartOfMultipleCitation;

			var inTextCitation = citation as InTextCitation;

			// A citation that is neither footnote nor in-text gives false, so a standalone
			// citation of another kind does not count as "not part of" a group.
			return inTextCitation != null && !inTextCitation.IsPartOfMultipleCitation;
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
			return ZenlaNia.Resources.StyleEditor.ResourceManager.GetString($"{typeof(BuiltInTemplateConditionId).Name}_{BuiltInTemplateConditionId.CurrentReferenceIsNotPartOfMultipleCitation.ToString()}", culture);
		}

		/// <summary>
		/// Determines whether the current BuiltInTemplateCondition is relevant for the specified ReferenceType and parent ReferenceType.
		/// </summary>
		/// <param name="referenceType">The ReferenceType to check.</param>
		/// <param name="parentReferenceType">The parent ReferenceType to check.</param>
		/// <returns>True if the BuiltInTemplateCondition is relevant for the specified ReferenceType and parent ReferenceType.</returns>
		public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
		{
			// Grouping does not depend on the reference type, so the condition is offered for all
			// types.
			return true;
		}

		public override bool IsRelevantFor(RuleSetType ruleSetType)
		{
			// Offered in every rule set except the bibliography, where multiple citations do not
			// occur.
			return !(ruleSetType == RuleSetType.Bibliography);
		}

		#endregion

		#region ISerializable

		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// Serializes the helper type and the id only, so the singleton comes back on load.
			info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
			info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
		}

		#endregion
	}
}
