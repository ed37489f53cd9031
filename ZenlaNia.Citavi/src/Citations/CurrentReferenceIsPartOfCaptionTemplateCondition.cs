/*
 * Defines a template condition that holds when the current citation is a placeholder citation
 * whose reference sits inside an image or table caption. Default is the only instance the private
 * constructor allows outside code to reach. The condition is offered only to in-text citation rule
 * sets, but to all reference types.
 */
namespace ZenlaNia.Citavi.Citations
{
	using System;
	using System.Globalization;
	using System.Runtime.Serialization;
	using Resources;

	[Serializable]
	public sealed class CurrentReferenceIsPartOfCaptionTemplateCondition : BuiltInTemplateCondition, ISerializable
	{
		#region Constructors

		private CurrentReferenceIsPartOfCaptionTemplateCondition()
		{

		}

		#endregion

		#region Properties

		public override BuiltInTemplateConditionId BuiltInTemplateConditionId => BuiltInTemplateConditionId.CurrentReferenceIsPartOfCaption;

		public static CurrentReferenceIsPartOfCaptionTemplateCondition Default => _default;

		public override string Notes => "Current reference is part of an image or table caption.";

		public override TemplateConditionScope Scope => TemplateConditionScope.Context;

		#endregion

		#region Methods

		/// <summary>
		/// A null citation, a missing reference or a non-placeholder citation returns false. That
		/// makes this condition and the "not part of caption" condition both false for such
		/// citations, rather than exact opposites.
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

			return placeHolderCitation.IsPartOfCaption;
		}

		public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType)
		{
			return GetNameLocalizedForReferenceType(referenceType, parentReferenceType, null);
		}

		public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType, CultureInfo culture)
		{
			return StyleEditor.ResourceManager.GetString($"{typeof(BuiltInTemplateConditionId).Name}_{BuiltInTemplateConditionId.CurrentReferenceIsPartOfCaption.ToString()}", culture);
		}

		public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
		{
			return true;
		}

		public override bool IsRelevantFor(RuleSetType ruleSetType)
		{
			return ruleSetType == RuleSetType.InTextCitation;
		}

		/// <summary>
		/// SetType records the helper type in the serialized stream in place of this class. Only
		/// the condition id is stored, so no instance state travels with it.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
			info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
		}

		#endregion

		#region Fields

		private static CurrentReferenceIsPartOfCaptionTemplateCondition _default = new CurrentReferenceIsPartOfCaptionTemplateCondition();

		#endregion
	}
}
