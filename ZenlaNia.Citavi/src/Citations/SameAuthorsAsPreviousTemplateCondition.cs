/*
 * Context-scoped template condition that holds when a citation's reference has the same authors,
 * in the same order, as the reference of the previous citation. IsMet needs a publication citation
 * whose PreviousCitation exists, and both citations must have references. What happens next
 * depends on which of the two reference types list Authors among their core fields. When authors
 * are compared and match, only placeholders that pass the override checks and bibliography
 * citations succeed. Default returns the shared instance, and serialization writes just the id.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Citations
{
	[Serializable()]
	public sealed class SameAuthorsAsPreviousTemplateCondition : BuiltInTemplateCondition, ISerializable
	{
		#region Properties

		/// <summary>
		/// Single shared instance; the constructor is private.
		/// </summary>
		private static SameAuthorsAsPreviousTemplateCondition _default = new SameAuthorsAsPreviousTemplateCondition();

		private SameAuthorsAsPreviousTemplateCondition() : base()
		{
		}

		public override BuiltInTemplateConditionId BuiltInTemplateConditionId
		{
			get { return BuiltInTemplateConditionId.SameAuthorsAsPrevious; }
		}

		public static SameAuthorsAsPreviousTemplateCondition Default
		{
			get { return _default; }
		}

		public override string Notes
		{
			get { return "Same authors as previous citation."; }
		}

		public override TemplateConditionScope Scope
		{
			get { return TemplateConditionScope.Context; }
		}

		#endregion Properties

		#region Methods

		internal override bool IsMet(Citation citation)
		{
			if (citation == null) return false;

			var reference = citation.Reference;

			if (reference == null) return false;

			var publicationCitation = citation as PublicationCitation;
			if (publicationCitation == null) return false;

			// PreviousCitation, as set on the publication citation, decides which citation counts
			// as previous; without one the condition cannot hold.
			var previousCitation = publicationCitation.PreviousCitation;
			if (previousCitation == null) return false;

			var previousCitationReference = previousCitation.Reference;
			if (previousCitationReference == null) return false;

			// Either cast may be null; only the authors branch below uses them.
			var placeholderCitation = citation as PlaceholderCitation;

			var bibliographyCitation = citation as BibliographyCitation;

			// There are three cases. If both types have Authors, the lists are compared. If
			// exactly one has it, the result is false. If neither has it, the method falls through
			// to true for any publication citation with a previous referenced citation.
			if (reference.ReferenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Authors) && previousCitationReference.ReferenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Authors))
			{
				var authors = reference.Authors;
				var previousAuthors = previousCitationReference.Authors;
				// SequenceEqual compares element by element in order, so [A, B] against [B, A]
				// fails. Empty lists also fail, so two references without authors never match
				// here.
				if (authors == null || previousAuthors == null || !authors.Any() || !previousAuthors.Any() || !authors.SequenceEqual(previousAuthors)) return false;


				if(placeholderCitation != null)
				{
					// A placeholder passes only if it has no override, or Footcit on a footnote
					// placeholder, or Textcit on an in-text placeholder. It must also not be
					// year-only and must have a non-null Entry.
					if (((placeholderCitation.RuleSetOverride != RuleSetOverride.None
						&& !((placeholderCitation.CitationType == CitationType.Footnote && placeholderCitation.RuleSetOverride == RuleSetOverride.Footcit)
						|| (placeholderCitation.CitationType == CitationType.InText && placeholderCitation.RuleSetOverride == RuleSetOverride.Textcit)))
						|| placeholderCitation.YearOnly || placeholderCitation.Entry == null)) return false;

				}
				else
				{
					// A non-placeholder with matching authors passes only when it is a
					// bibliography citation; an ordinary in-text or footnote citation gets false.
					if (bibliographyCitation != null)
							return true;
					return false;
				}

			}
			else if (reference.ReferenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Authors) || previousCitationReference.ReferenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Authors)) return false;

			return true;
		}

		public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType)
		{
			return this.GetNameLocalizedForReferenceType(referenceType, parentReferenceType, null);
		}

		public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType, CultureInfo culture)
		{
			return StyleEditor.ResourceManager.GetString($"{nameof(BuiltInTemplateConditionId)}_{BuiltInTemplateConditionId.SameAuthorsAsPrevious.ToString()}", culture);
		}

		public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
		{
			if (referenceType == null) return false;
			// Offered only for reference types whose core fields include Authors; a null type
			// gives false.
			return referenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Authors);
		}

		public override bool IsRelevantFor(RuleSetType ruleSetType)
		{
			return true;
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Only the id is stored, under the helper type, so deserialization goes through that
			// helper.
			info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
			info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
		}

		#endregion Methods
	}
}
