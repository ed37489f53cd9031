/*
 * Context-scoped template condition that holds when a citation's reference has the same
 * AuthorsOrEditorsOrOrganizations list, in order, as an earlier citation of the same kind. It does
 * not use PreviousCitation. Instead it walks the in-text, footnote or bibliography chain that
 * matches the citation, skipping citations with BibOnly set in the first two chains and NoBib set
 * in the third. After the lists match, placeholders must pass the override, year-only and entry
 * checks, bibliography citations pass, and all others fail. It is offered for every reference type
 * and rule set.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Citations
{
	[Serializable()]
	public sealed class SameAuthorsOrEditorsOrOrganizationsAsPreviousTemplateCondition : BuiltInTemplateCondition, ISerializable
	{
		#region Properties

		/// <summary>
		/// The one instance returned by Default; the constructor is private.
		/// </summary>
		private static SameAuthorsOrEditorsOrOrganizationsAsPreviousTemplateCondition _default = new SameAuthorsOrEditorsOrOrganizationsAsPreviousTemplateCondition();

		private SameAuthorsOrEditorsOrOrganizationsAsPreviousTemplateCondition() : base()
		{
		}

		public override BuiltInTemplateConditionId BuiltInTemplateConditionId
		{
			get { return BuiltInTemplateConditionId.SameAuthorsOrEditorsOrOrganizationsAsPrevious; }
		}

		public static SameAuthorsOrEditorsOrOrganizationsAsPreviousTemplateCondition Default
		{
			get { return _default; }
		}

		public override string Notes
		{
			get { return "Same authors or editors or organizations as previous citation."; }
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
			return StyleEditor.ResourceManager.GetString($"{nameof(BuiltInTemplateConditionId)}_{BuiltInTemplateConditionId.SameAuthorsOrEditorsOrOrganizationsAsPrevious.ToString()}", culture);
		}

		internal override bool IsMet(Citation citation)
		{
			if (citation == null) return false;
			if (citation.Reference == null) return false;

			// Stays null if the citation matches none of the three kinds, and the method then
			// returns false.
			Citation citationBeforePrevious = null;

			var reference = citation.Reference;

			// These casts are independent. If more than one succeeds, the block that runs last
			// sets citationBeforePrevious.
			var placeholderCitation = citation as PlaceholderCitation;
			var inTextCitation = citation as InTextCitation;
			var footnoteCitation = citation as FootnoteCitation;
			var bibliographyCitation = citation as BibliographyCitation;

			if (inTextCitation != null)
			{
				var  previousCitation = inTextCitation.PreviousInTextCitation;
				// Walks back past citations with BibOnly true. For example, with the chain A, then
				// B (BibOnly), then the current citation, the previous is B, so the loop moves to
				// A and stops; A is then compared.
				if (previousCitation != null && previousCitation.BibOnly == true)
				{
					do
					{
						previousCitation = previousCitation.PreviousInTextCitation;

					} while (previousCitation != null && previousCitation.BibOnly == true);
				}
				citationBeforePrevious = previousCitation;
			}

			if (footnoteCitation != null)
			{
				var previousFootnoteCitation = footnoteCitation.PreviousFootnoteCitation;

				// The footnote chain gets the same skip rule through PreviousFootnoteCitation,
				// ending on the first citation without BibOnly or on null.
				if (previousFootnoteCitation != null && previousFootnoteCitation.BibOnly == true)
				{
					do
					{
						previousFootnoteCitation = previousFootnoteCitation.PreviousFootnoteCitation;

					} while (previousFootnoteCitation != null && previousFootnoteCitation.BibOnly == true);
				}

				citationBeforePrevious = previousFootnoteCitation;
			}
			if(bibliographyCitation !=null)
			{
				var   previousBibliographyCitation = bibliographyCitation.PreviousBibliographyCitation;
				if (previousBibliographyCitation != null)
				{
					// NoBib is nullable and null counts as false, so only an explicit true is
					// skipped. The break ends the walk with null when the chain runs out.
					if (previousBibliographyCitation.NoBib.GetValueOrDefault(false) == true)
					{
						do
						{
							previousBibliographyCitation = previousBibliographyCitation.PreviousBibliographyCitation;
							if (previousBibliographyCitation == null) break;
						} while (previousBibliographyCitation.NoBib.GetValueOrDefault(false) == true);
					}
				}
				citationBeforePrevious = previousBibliographyCitation;
			}

			if (citationBeforePrevious == null) return false;
			
			// A found citation without a reference gives false rather than comparing against
			// nothing.
			var previousReference = citationBeforePrevious.Reference;
			if (previousReference == null) return false;

			var authorsOrEditorsOrOrganizations = reference.AuthorsOrEditorsOrOrganizations;
			var previousAuthorsOrEditorsOrOrganizations = previousReference.AuthorsOrEditorsOrOrganizations;
			

			// Both lists must be non-null, non-empty and equal element by element in order. Two
			// empty lists fail, and [X, Y] against [Y, X] fails.
			if (authorsOrEditorsOrOrganizations == null || previousAuthorsOrEditorsOrOrganizations == null || !authorsOrEditorsOrOrganizations.Any() || !previousAuthorsOrEditorsOrOrganizations.Any() || !authorsOrEditorsOrOrganizations.SequenceEqual(previousAuthorsOrEditorsOrOrganizations)) return false;

			if(placeholderCitation != null)
			{
				// A placeholder passes only if it has no override, or Footcit as a footnote, or
				// Textcit in text. It must also not be year-only and must have an Entry.
				if (((placeholderCitation.RuleSetOverride != RuleSetOverride.None
						&& !((placeholderCitation.CitationType == CitationType.Footnote && placeholderCitation.RuleSetOverride == RuleSetOverride.Footcit)
						|| (placeholderCitation.CitationType == CitationType.InText && placeholderCitation.RuleSetOverride == RuleSetOverride.Textcit)))
						|| placeholderCitation.YearOnly || placeholderCitation.Entry == null)) return false;
			}
			else
			{
				// Among non-placeholders only bibliography citations succeed. For example, a plain
				// in-text citation with matching names still returns false.
				if (bibliographyCitation != null)
					return true;
				return false;
			}
						
			return true;
		}

		public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
		{
			// True for every reference type, unlike the authors-only and editors-only conditions.
			return true;
		}

		public override bool IsRelevantFor(RuleSetType ruleSetType)
		{
			return true;
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Serialization records only the id and names the helper type for deserialization.
			info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
			info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
		}

		#endregion Methods
	}
}
