/*
 * Defines a template condition that holds when the current citation is a placeholder citation with
 * a reference that is not inside an image or table caption. Its private constructor leaves Default
 * as the single shared instance. It applies to in-text citation rule sets for every reference
 * type, and serialization writes only its condition id.
 */
namespace ZenlaNia.Citavi.Citations
{
	using System;
	using System.Globalization;
	using System.Runtime.Serialization;
	using Resources;

	[Serializable]
	public sealed class CurrentReferenceIsNotPartOfCaptionTemplateCondition : BuiltInTemplateCondition, ISerializable
	{
		#region Constructors

		private CurrentReferenceIsNotPartOfCaptionTemplateCondition()
		{

		}

		#endregion

		#region Properties

		public override BuiltInTemplateConditionId BuiltInTemplateConditionId => BuiltInTemplateConditionId.CurrentReferenceIsNotPartOfCaption;

		public static CurrentReferenceIsNotPartOfCaptionTemplateCondition Default => _default;

		public override string Notes => "Current reference is not part of an image or table caption.";

		public override TemplateConditionScope Scope => TemplateConditionScope.Context;

		#endregion

		#region Methods

		/// <summary>
		/// Each guard returns false, so a null citation, a citation without a reference, or any
		/// citation that is not a PlaceholderCitation fails both this check and its caption
		/// counterpart. Only placeholder citations get the negated IsPartOfCaption.
		/// </summary>
		internal override bool IsMet(Citation citation)
		{
			if (citation == null)
			{
				return false;
			}

			if (citation.Reference == null)
			{
				return false;
			}

			if (citation is not PlaceholderCitation placeHolderCitation)
			{
				return false;
			}

			return !placeHolderCitation.IsPartOfCaption;
		}

		public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType)
		{
			return GetNameLocalizedForReferenceType(referenceType, parentReferenceType, null);
		}

		public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType, CultureInfo culture)
		{
			// The key joins the enum type name and member name, giving
			// BuiltInTemplateConditionId_CurrentReferenceIsNotPartOfCaption; the reference types
			// are not used.
			return StyleEditor.ResourceManager.GetString($"{typeof(BuiltInTemplateConditionId).Name}_{BuiltInTemplateConditionId.CurrentReferenceIsNotPartOfCaption.ToString()}", culture);
		}

		public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
		{
			return true;
		}

		public override bool IsRelevantFor(RuleSetType ruleSetType)
		{
			return ruleSetType == RuleSetType.InTextCitation;
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
			info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
		}

		#endregion

		#region Fields

		private static CurrentReferenceIsNotPartOfCaptionTemplateCondition _default = new CurrentReferenceIsNotPartOfCaptionTemplateCondition();

		#endregion
	}
}
