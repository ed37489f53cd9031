/*
 * Provides the single shared condition that is true when a citation's reference has a type
 * offering the Collaborators core field and at least one collaborator entered. Its localized name
 * inserts the field's localized label into a resource format, and serialization writes only the
 * condition id.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Citations
{
	///<summary>Represents the built-in template condition 'collaboratorsAvailable'</summary>
	[Serializable]
	public sealed class CollaboratorsAvailableTemplateCondition : BuiltInTemplateCondition, ISerializable
	{
		#region Constructors
		/// <summary>
		/// The private constructor limits instances to the shared Default created in this class.
		/// </summary>
		private CollaboratorsAvailableTemplateCondition() { }

		#endregion

		#region Overrides / Interface Implementation

		///<inheritdoc/>
		public override BuiltInTemplateConditionId BuiltInTemplateConditionId => BuiltInTemplateConditionId.CollaboratorsAvailable;

		#endregion

		#region Static methods

		/// <summary>
		/// Created during type initialization, so Default is ready before first use.
		/// </summary>
		private static CollaboratorsAvailableTemplateCondition _default = new CollaboratorsAvailableTemplateCondition();

		///<summary>Gets the default instance</summary>
		public static CollaboratorsAvailableTemplateCondition Default => _default;
		#endregion
        #region Methods

		///<inheritdoc/>		
		public override string Notes => "Collaborators available.";

		///<inheritdoc />
		public override TemplateConditionScope Scope => TemplateConditionScope.Data;

		///<inheritdoc/>
		public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType) => GetNameLocalizedForReferenceType(referenceType, parentReferenceType, null);

		///<inheritdoc/>
		public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType, CultureInfo culture)
		{
			// Without a reference type there is no field label to insert, so the id-derived Name
			// is returned.
			if (referenceType == null)
				return Name;

			// The two-argument overload passes a null culture into this call.
			return string.Format(StyleEditor.BuiltInTemplateConditionFieldNotEmpty, ReferencePropertyDescriptor.Collaborators.GetNameLocalized(referenceType, culture));
		}

		/// <summary>
		/// Checks run in order, and the first failing one returns false.
		/// </summary>
		internal override bool IsMet(Citation citation)
		{
			// A null citation counts as not met instead of throwing.
			if (citation == null) return false;

			var reference = citation.Reference;
			// A citation without a reference also counts as not met.
			if (reference == null) return false;

			// Types lacking the Collaborators core field fail here even if collaborators were
			// stored.
			if (!reference.ReferenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Collaborators))
				return false;

			// True as soon as one collaborator exists.
			return reference.Collaborators.Any();
		}

		///<inheritdoc/>
		public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
		{
			// A null type is treated as not relevant.
			if (referenceType == null)
				return false;
			// Mirrors the core-field check in IsMet, so relevance follows the reference type
			// alone.
			return referenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Collaborators);
		}

		///<inheritdoc/>
		public override bool IsRelevantFor(RuleSetType ruleSetType) => true;

		#endregion
		#region Serialization
		/// <summary>
		/// Explicit implementation, reached only through the ISerializable interface.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Deserialization builds the helper type rather than this class.
			info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));

			// Only the id is written, with no other state.
			info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
		}
		#endregion
	}
}
