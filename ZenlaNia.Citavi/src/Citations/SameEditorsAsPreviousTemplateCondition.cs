/*
 * Context-scoped template condition that holds when a citation's reference has the same editors,
 * in the same order, as the reference of its PreviousCitation. Both citations need references, and
 * the comparison runs only when both reference types list Editors as a core field. If exactly one
 * has Editors the condition fails, and if neither has it the condition is met. After a match,
 * placeholders must pass the override and entry checks and bibliography citations pass. It is
 * offered only for reference types with Editors.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Citations
{
	[Serializable()]
	public sealed class SameEditorsAsPreviousTemplateCondition : BuiltInTemplateCondition, ISerializable
	{
		#region Properties

		/// <summary>
		/// Shared single instance behind Default.
		/// </summary>
		private static SameEditorsAsPreviousTemplateCondition _default = new SameEditorsAsPreviousTemplateCondition();

		private SameEditorsAsPreviousTemplateCondition() : base()
		{
		}

		public override BuiltInTemplateConditionId BuiltInTemplateConditionId
		{
			get { return BuiltInTemplateConditionId.SameEditorsAsPrevious; }
		}

		public static SameEditorsAsPreviousTemplateCondition Default
		{
			get { return _default; }
		}

		public override string Notes
		{
			get { return "Same editors as previous citation."; }
		}

		public override TemplateConditionScope Scope
		{
			get { return TemplateConditionScope.Context; }
		}

		#endregion Properties

		#region Methods

		public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType)
		{
			return this.GetNameLocalizedForReferenceType(referenceType, parentReferenceType, null);
		}

		public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType, CultureInfo culture)
		{
			// The key does not depend on the reference types; a null culture means the current UI
			// culture.
			return StyleEditor.ResourceManager.GetString($"{nameof(BuiltInTemplateConditionId)}_{BuiltInTemplateConditionId.SameEditorsAsPrevious.ToString()}", culture);
		}

		internal override bool IsMet(Citation citation)
		{
			if (citation == null) return false;

			var reference = citation.Reference;

			if (reference == null) return false;

			var publicationCitation = citation as PublicationCitation;
			if (publicationCitation == null) return false;

			// The previous citation comes from PublicationCitation.PreviousCitation; if there is
			// none, the result is false.
			var previousCitation = publicationCitation.PreviousCitation;
			if (previousCitation == null) return false;

			var previousCitationReference = previousCitation.Reference;
			if (previousCitationReference == null) return false;
			
			var placeholderCitation = citation as PlaceholderCitation;

			var bibliographyCitation = citation as BibliographyCitation;

			// Both types must have Editors to compare. If only one has it, the else branch returns
			// false; if neither does, the method reaches the final true.
			if (reference.ReferenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Editors) && previousCitationReference.ReferenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Editors))
			{
				var editors = reference.Editors;
				var previousEditors = previousCitationReference.Editors;
				// Null or empty editor lists fail, and SequenceEqual needs the same editors in the
				// same order, so [E1, E2] against [E2, E1] is false.
				if (editors == null || previousEditors == null || !editors.Any() || !previousEditors.Any() || !editors.SequenceEqual(previousEditors)) return false;

				if(placeholderCitation != null)
				{
					// The placeholder needs no override, or the override that matches its own
					// citation type (Footcit for a footnote, Textcit in text). It must also not be
					// year-only and must have an Entry.
					if (((placeholderCitation.RuleSetOverride != RuleSetOverride.None
						&& !((placeholderCitation.CitationType == CitationType.Footnote && placeholderCitation.RuleSetOverride == RuleSetOverride.Footcit)
						|| (placeholderCitation.CitationType == CitationType.InText && placeholderCitation.RuleSetOverride == RuleSetOverride.Textcit)))
						|| placeholderCitation.YearOnly || placeholderCitation.Entry == null)) return false;
				}
				else
				{
					// Non-placeholder citations pass only if they are bibliography citations.
					if (bibliographyCitation != null)
						return true;
					return false;
				}

			}
			else if (reference.ReferenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Editors) || previousCitationReference.ReferenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Editors)) return false;

			return true;
		}

		public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
		{
			if (referenceType == null) return false;
            // A null reference type or one without Editors gives false, so the condition is not
            // offered there.
            return referenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Editors);
        }

		public override bool IsRelevantFor(RuleSetType ruleSetType)
		{
			return true;
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Writes just the id under the helper type.
			info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
			info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
		}

		#endregion Methods
	}
}
