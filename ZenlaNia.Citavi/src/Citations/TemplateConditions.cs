/*
 * Built-in template conditions that a citation style checks for one citation at a time to decide
 * whether a template applies. Each sealed class exposes one shared instance through Default and
 * reports its identifier, scope and rule-set relevance. Each one also answers IsMet for a given
 * citation. Context conditions compare the current footnote or in-text citation with the previous
 * citation of the same kind, reached through PreviousFootnoteCitation or PreviousInTextCitation.
 * Data conditions look only at fields of the cited reference. Localized names come from the
 * StyleEditor resources, and serialization writes only the condition identifier through a shared
 * helper type.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Citations
{
	#region Placeholder Citation

	/// <summary>
	/// Context condition met when the current citation and the previous citation of the same kind
	/// both belong to one non-null multiple citation.
	/// </summary>
	[Serializable]
	public sealed class PreviousReferenceIsPartOfSameMultipleCitationAsCurrentTemplateCondition : BuiltInTemplateCondition, ISerializable
	{
		/// <summary>
		/// The constructor is private, so instances come only from the static Default field.
		/// </summary>
		private PreviousReferenceIsPartOfSameMultipleCitationAsCurrentTemplateCondition() { }

		#region Properties

		/// <summary>
		/// This identifier is the only value GetObjectData writes, so it alone identifies this
		/// condition in a serialized stream.
		/// </summary>
		public override BuiltInTemplateConditionId BuiltInTemplateConditionId => BuiltInTemplateConditionId.PreviousReferenceIsPartOfSameMultipleCitationAsCurrent;

		#region Default

		/// <summary>
		/// Shared instance. The class has no instance fields, so one object serves every caller and
		/// every style.
		/// </summary>
		public static PreviousReferenceIsPartOfSameMultipleCitationAsCurrentTemplateCondition Default
		{
			get
			{
				return _default;
			}
		}
		private static PreviousReferenceIsPartOfSameMultipleCitationAsCurrentTemplateCondition _default = new PreviousReferenceIsPartOfSameMultipleCitationAsCurrentTemplateCondition();

		#endregion

		public override string Notes => "Previous reference is part of the same multiple citation as the current reference.";

		/// <summary>
		/// Context scope: the result depends on the citation's neighbours, not only on the
		/// reference's own data.
		/// </summary>
		public override TemplateConditionScope Scope => TemplateConditionScope.Context;

		#endregion

		#region Methods

		/// <summary>
		/// A null citation or a missing reference gives false before any comparison. Citations that
		/// are neither footnote nor in-text citations fall through to the final false.
		/// </summary>
		internal override bool IsMet(Citation citation)
		{
			if (citation == null)
				return false;

			if (citation.Reference == null)
				return false;

			// A footnote citation is compared only with the previous footnote citation, never with
			// an in-text one.
			var currentFootnoteCitation = citation as FootnoteCitation;
			if (currentFootnoteCitation != null)
			{
				var previousFootnoteCitation = currentFootnoteCitation.PreviousFootnoteCitation;
				if (previousFootnoteCitation == null)
					return false;

				// Both sides must be non-null, so two citations that each lack a multiple citation
				// do not count as matching. For example, previous and current both in group M
				// gives true, while previous in M and current outside any group gives false.
				return previousFootnoteCitation.MultipleCitation != null && currentFootnoteCitation.MultipleCitation != null && previousFootnoteCitation.MultipleCitation == currentFootnoteCitation.MultipleCitation;
			}

			// The in-text branch mirrors the footnote branch, using PreviousInTextCitation
			// instead.
			var currentInTextCitation = citation as InTextCitation;
			if (currentInTextCitation != null)
			{
				var previousInTextCitation = currentInTextCitation.PreviousInTextCitation;
				if (previousInTextCitation == null)
					return false;

				return previousInTextCitation.MultipleCitation != null && currentInTextCitation.MultipleCitation != null && previousInTextCitation.MultipleCitation == currentInTextCitation.MultipleCitation;
			}

			return false;
		}

		/// <summary>
		/// Overload without a culture; it delegates with null, which makes ResourceManager use the
		/// current UI culture.
		/// </summary>
		public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType)
		{
			return GetNameLocalizedForReferenceType(referenceType, parentReferenceType, null);
		}

		/// <summary>
		/// The resource key is built with nameof, giving "BuiltInTemplateConditionId_" followed by
		/// the enum member name. Renaming the enum member changes the key, and
		/// ResourceManager.GetString returns null for a key the resources do not contain.
		/// </summary>
		public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType, CultureInfo culture)
		{
			var resourceString = $"{nameof(BuiltInTemplateConditionId)}_{nameof(BuiltInTemplateConditionId.PreviousReferenceIsPartOfSameMultipleCitationAsCurrent)}";

			return StyleEditor.ResourceManager.GetString(resourceString, culture);
		}

		/// <summary>
		/// Applies to every reference type, since the test looks only at citation order and
		/// grouping.
		/// </summary>
		public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
		{
			return true;
		}

		/// <summary>
		/// Offered for every rule set except the bibliography one.
		/// </summary>
		public override bool IsRelevantFor(RuleSetType ruleSetType)
		{
			return (ruleSetType != RuleSetType.Bibliography);
		}

		/// <summary>
		/// Writes only the identifier under "_builtInTemplateConditionId" and records
		/// BuiltInTemplateConditionSerializationHelper as the type to deserialize, so this class
		/// itself never appears in the stream. The key name must stay in step with what the helper
		/// reads.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
			info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
		}

		#endregion
	}

	/// <summary>
	/// Context condition met when the citation before the current one is not in a multiple
	/// citation, or when there is no earlier citation at all.
	/// </summary>
	[Serializable]
	public sealed class PreviousReferenceIsNotPartOfMultipleCitationTemplateCondition : BuiltInTemplateCondition, ISerializable
	{
		private PreviousReferenceIsNotPartOfMultipleCitationTemplateCondition() { }

		#region Properties

		public override BuiltInTemplateConditionId BuiltInTemplateConditionId => BuiltInTemplateConditionId.PreviousReferenceIsNotPartOfMultipleCitation;

		#region Default

		public static PreviousReferenceIsNotPartOfMultipleCitationTemplateCondition Default
		{
			get
			{
				return _default;
			}
		}
		private static PreviousReferenceIsNotPartOfMultipleCitationTemplateCondition _default = new PreviousReferenceIsNotPartOfMultipleCitationTemplateCondition();

		#endregion

		public override string Notes => "Previous reference is not part of a multiple citation.";

		public override TemplateConditionScope Scope => TemplateConditionScope.Context;

		#endregion

		#region Methods

		/// <summary>
		/// Unlike the previous condition, this one first requires a PlaceholderCitation. Any other
		/// citation type returns false, even a plain footnote or in-text citation.
		/// </summary>
		internal override bool IsMet(Citation citation)
		{
			var placeholderCitation = citation as PlaceholderCitation;
			if (placeholderCitation == null)
				return false;

			if (placeholderCitation.Reference == null)
				return false;

			// The later casts test the same object again, so a branch runs only when the
			// placeholder citation is also a FootnoteCitation or InTextCitation. Otherwise the
			// method ends in false.
			var currentFootnoteCitation = citation as FootnoteCitation;
			if (currentFootnoteCitation != null)
			{
				var previousFootnoteCitation = currentFootnoteCitation.PreviousFootnoteCitation;
				// A missing predecessor counts as met: for example, the first footnote citation of
				// a document returns true here, whereas the same-multiple-citation condition
				// returns false.
				if (previousFootnoteCitation == null)
					return true;

				// Only the predecessor's membership is tested. Whether the current citation is
				// itself part of a multiple citation has no effect on the result.
				return !previousFootnoteCitation.IsPartOfMultipleCitation;
			}

			var currentInTextCitation = citation as InTextCitation;
			if (currentInTextCitation != null)
			{
				var previousInTextCitation = currentInTextCitation.PreviousInTextCitation;
				if (previousInTextCitation == null)
					return true;

				return !previousInTextCitation.IsPartOfMultipleCitation;
			}

			return false;
		}

		public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType)
		{
			return GetNameLocalizedForReferenceType(referenceType, parentReferenceType, null);
		}

		public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType, CultureInfo culture)
		{
			var resourceString = $"{nameof(BuiltInTemplateConditionId)}_{nameof(BuiltInTemplateConditionId.PreviousReferenceIsNotPartOfMultipleCitation)}";

			return StyleEditor.ResourceManager.GetString(resourceString, culture);
		}

		public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
		{
			return true;
		}

		public override bool IsRelevantFor(RuleSetType ruleSetType)
		{
			return (ruleSetType != RuleSetType.Bibliography);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
			info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
		}

		#endregion
	}

	#endregion

	#region FootnoteCitation - In-Footnote

	/// <summary>
	/// Footnote-only condition met when the previous footnote citation is the sole citation in its
	/// footnote.
	/// </summary>
	[Serializable]
	public sealed class InFootnotePreviousIsInFootnoteOfItsOwnTemplateCondition : BuiltInTemplateCondition, ISerializable
	{
		private InFootnotePreviousIsInFootnoteOfItsOwnTemplateCondition() { }

		#region Properties

		public override BuiltInTemplateConditionId BuiltInTemplateConditionId => BuiltInTemplateConditionId.InFootnotePreviousIsInFootnoteOfItsOwn;

		#region Default

		public static InFootnotePreviousIsInFootnoteOfItsOwnTemplateCondition Default
		{
			get
			{
				return _default;
			}
		}
		private static InFootnotePreviousIsInFootnoteOfItsOwnTemplateCondition _default = new InFootnotePreviousIsInFootnoteOfItsOwnTemplateCondition();

		#endregion

		public override string Notes => "Reference has been cited in a footnote before.";

		public override TemplateConditionScope Scope => TemplateConditionScope.Context;

		#endregion

		#region Methods

		/// <summary>
		/// This condition needs a footnote citation with a reference, a previous footnote citation,
		/// and a citation manager holding at least one footnote citation. If any of these is
		/// missing, the result is false.
		/// </summary>
		internal override bool IsMet(Citation citation)
		{
			#region Sanity checks

			if (citation == null)
				return false;

			if (citation.Reference == null)
				return false;

			var currentCitation = citation as FootnoteCitation;
			if (currentCitation == null)
				return false;

			var previousCitation = currentCitation.PreviousFootnoteCitation;
			if (previousCitation == null)
				return false;

			// A null manager, or a null or empty FootnoteCitations list, ends the test with false.
			// A missing list is therefore never read as "no other citation in that footnote".
			var citationManager = citation.CitationManager;
			if (citationManager?.FootnoteCitations == null ||
			    !citationManager.FootnoteCitations.Any())
				return false;

			#endregion

			// Scans all footnote citations for one, other than the predecessor, that has the same
			// FootnoteIndex. For example, a predecessor alone in footnote 3 and a current citation
			// in footnote 4 gives true. If the current citation also sits in footnote 3, it counts
			// as such a citation and the result is false. The scan runs over the whole list on
			// each call.
			return !citationManager.FootnoteCitations.Where(footnoteCitation =>
				footnoteCitation.FootnoteIndex == previousCitation.FootnoteIndex &&
				footnoteCitation != previousCitation).Any();
		}

		public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType)
		{
			return GetNameLocalizedForReferenceType(referenceType, parentReferenceType, null);
		}

		public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType, CultureInfo culture)
		{
			var resourceString = $"{nameof(BuiltInTemplateConditionId)}_{nameof(BuiltInTemplateConditionId.InFootnotePreviousIsInFootnoteOfItsOwn)}";

			return StyleEditor.ResourceManager.GetString(resourceString, culture);
		}

		public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
		{
			return true;
		}

		/// <summary>
		/// Restricted to the footnote rule set, since the test depends on footnote indexes.
		/// </summary>
		public override bool IsRelevantFor(RuleSetType ruleSetType)
		{
			return ruleSetType == RuleSetType.Footnote;
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
			info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
		}

		#endregion
	}

	/// <summary>
	/// Footnote-only condition met when the previous footnote citation lies in a footnote with a
	/// lower index than the current one.
	/// </summary>
	[Serializable]
	public sealed class InFootnotePreviousIsInOtherFootnoteOnlySeparatedByReferenceFreeFootnotesTemplateCondition : BuiltInTemplateCondition, ISerializable
	{
		private InFootnotePreviousIsInOtherFootnoteOnlySeparatedByReferenceFreeFootnotesTemplateCondition() { }

		#region Properties

		public override BuiltInTemplateConditionId BuiltInTemplateConditionId => BuiltInTemplateConditionId.InFootnotePreviousIsInOtherFootnoteOnlySeparatedByReferenceFreeFootnotes;

		#region Default

		public static InFootnotePreviousIsInOtherFootnoteOnlySeparatedByReferenceFreeFootnotesTemplateCondition Default
		{
			get
			{
				return _default;
			}
		}
		private static InFootnotePreviousIsInOtherFootnoteOnlySeparatedByReferenceFreeFootnotesTemplateCondition _default = new InFootnotePreviousIsInOtherFootnoteOnlySeparatedByReferenceFreeFootnotesTemplateCondition();

		#endregion

		public override string Notes => "Previous reference is inside a previous footnote, only (if at all) separated by reference-free footnotes.";

		public override TemplateConditionScope Scope => TemplateConditionScope.Context;

		#endregion

		#region Methods

		/// <summary>
		/// Uses the same guard chain as the other footnote conditions: a null citation, missing
		/// reference, non-footnote citation or missing predecessor gives false.
		/// </summary>
		internal override bool IsMet(Citation citation)
		{
			#region Sanity checks

			if (citation == null)
				return false;

			if (citation.Reference == null)
				return false;

			var currentCitation = citation as FootnoteCitation;
			if (currentCitation == null)
				return false;

			var previousCitation = currentCitation.PreviousFootnoteCitation;
			if (previousCitation == null)
				return false;

			#endregion

			// Only the order of the indexes is compared, not the gap between them. Previous in
			// footnote 2 and current in 5 gives true; both in 5 gives false. Footnotes lying
			// between the two are not looked at here.
			return previousCitation.FootnoteIndex < currentCitation.FootnoteIndex;
		}

		public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType)
		{
			return GetNameLocalizedForReferenceType(referenceType, parentReferenceType, null);
		}

		public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType, CultureInfo culture)
		{
			var resourceString = $"{nameof(BuiltInTemplateConditionId)}_{nameof(BuiltInTemplateConditionId.InFootnotePreviousIsInOtherFootnoteOnlySeparatedByReferenceFreeFootnotes)}";

			return StyleEditor.ResourceManager.GetString(resourceString, culture);
		}

		public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
		{
			return true;
		}

		public override bool IsRelevantFor(RuleSetType ruleSetType)
		{
			return ruleSetType == RuleSetType.Footnote;
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
			info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
		}

		#endregion
	}

	/// <summary>
	/// Footnote-only condition met when the current citation's footnote immediately follows the
	/// previous footnote citation's footnote.
	/// </summary>
	[Serializable]
	public sealed class InFootnotePreviousAndCurrentAreInConsecutiveFootnotesTemplateCondition : BuiltInTemplateCondition, ISerializable
	{

		private InFootnotePreviousAndCurrentAreInConsecutiveFootnotesTemplateCondition() { }

		#region Properties

		public override BuiltInTemplateConditionId BuiltInTemplateConditionId => BuiltInTemplateConditionId.InFootnotePreviousAndCurrentAreInConsecutiveFootnotes;

		#region Default

		public static InFootnotePreviousAndCurrentAreInConsecutiveFootnotesTemplateCondition Default
		{
			get
			{
				return _default;
			}
		}
		private static InFootnotePreviousAndCurrentAreInConsecutiveFootnotesTemplateCondition _default = new InFootnotePreviousAndCurrentAreInConsecutiveFootnotesTemplateCondition();

		#endregion

		public override string Notes => "Reference has been cited in a footnote before.";

		public override TemplateConditionScope Scope => TemplateConditionScope.Context;

		#endregion

		#region Methods

		internal override bool IsMet(Citation citation)
		{
			#region Sanity checks

			if (citation == null)
				return false;

			if (citation.Reference == null)
				return false;

			var currentCitation = citation as FootnoteCitation;
			if (currentCitation == null)
				return false;

			var previousCitation = currentCitation.PreviousFootnoteCitation;
			if (previousCitation == null)
				return false;

			#endregion

			// Requires an index difference of exactly one. Previous 3 and current 4 gives true;
			// previous 3 and current 5, or both in 3, gives false.
			return currentCitation.FootnoteIndex.Equals(previousCitation.FootnoteIndex + 1);
		}

		public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType)
		{
			return GetNameLocalizedForReferenceType(referenceType, parentReferenceType, null);
		}

		public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType, CultureInfo culture)
		{
			var resourceString = $"{nameof(BuiltInTemplateConditionId)}_{nameof(BuiltInTemplateConditionId.InFootnotePreviousAndCurrentAreInConsecutiveFootnotes)}";

			return StyleEditor.ResourceManager.GetString(resourceString, culture);
		}

		public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
		{
			return true;
		}

		public override bool IsRelevantFor(RuleSetType ruleSetType)
		{
			return ruleSetType == RuleSetType.Footnote;
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
			info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
		}

		#endregion
	}

	/// <summary>
	/// Footnote-only condition met when the current citation and the previous footnote citation sit
	/// in the same footnote.
	/// </summary>
	[Serializable]
	public sealed class InFootnotePreviousIsInSameFootnoteTemplateCondition : BuiltInTemplateCondition, ISerializable
	{
		private InFootnotePreviousIsInSameFootnoteTemplateCondition() { }

		#region Properties

		public override BuiltInTemplateConditionId BuiltInTemplateConditionId => BuiltInTemplateConditionId.InFootnotePreviousIsInSameFootnote;

		#region Default

		public static InFootnotePreviousIsInSameFootnoteTemplateCondition Default
		{
			get
			{
				return _default;
			}
		}
		private static InFootnotePreviousIsInSameFootnoteTemplateCondition _default = new InFootnotePreviousIsInSameFootnoteTemplateCondition();

		#endregion

		public override string Notes => "Previous reference is part of the same footnote.";

		public override TemplateConditionScope Scope => TemplateConditionScope.Context;

		#endregion

		#region Methods

		internal override bool IsMet(Citation citation)
		{
			#region Sanity checks

			if (citation == null)
				return false;

			if (citation.Reference == null)
				return false;

			var currentCitation = citation as FootnoteCitation;
			if (currentCitation == null)
				return false;

			var previousCitation = currentCitation.PreviousFootnoteCitation;
			if (previousCitation == null)
				return false;

			#endregion

			// Equal indexes mean one footnote holds both citations: 6 and 6 gives true, 6 and 7
			// gives false.
			return currentCitation.FootnoteIndex.Equals(previousCitation.FootnoteIndex);
		}

		public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType)
		{
			return GetNameLocalizedForReferenceType(referenceType, parentReferenceType, null);
		}

		public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType, CultureInfo culture)
		{
			var resourceString = $"{nameof(BuiltInTemplateConditionId)}_{nameof(BuiltInTemplateConditionId.InFootnotePreviousIsInSameFootnote)}";

			return StyleEditor.ResourceManager.GetString(resourceString, culture);
		}

		public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
		{
			return true;
		}

		public override bool IsRelevantFor(RuleSetType ruleSetType)
		{
			return ruleSetType == RuleSetType.Footnote;
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
			info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
		}

		#endregion
	}

	#endregion

	#region FootnoteCitation/InTextCitation - Paragraph/Page Reference

	/// <summary>
	/// Context condition for footnote and in-text citations, met when the current citation and its
	/// predecessor of the same kind share a ParagraphRangeStart.
	/// </summary>
	[Serializable]
	public sealed class SameParagraphInPublicationAsPreviousTemplateCondition : BuiltInTemplateCondition, ISerializable
	{
		private SameParagraphInPublicationAsPreviousTemplateCondition() { }

		#region Properties

		public override BuiltInTemplateConditionId BuiltInTemplateConditionId => BuiltInTemplateConditionId.SameParagraphInPublicationAsPrevious;

		#region Default

		public static SameParagraphInPublicationAsPreviousTemplateCondition Default
		{
			get
			{
				return _default;
			}
		}
		private static SameParagraphInPublicationAsPreviousTemplateCondition _default = new SameParagraphInPublicationAsPreviousTemplateCondition();

		#endregion

		public override string Notes => "Same paragraph in publication as previous.";

		public override TemplateConditionScope Scope => TemplateConditionScope.Context;

		#endregion

		public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType)
		{
			return GetNameLocalizedForReferenceType(referenceType, parentReferenceType, null);
		}

		public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType, CultureInfo culture)
		{
			var resourceString = $"{nameof(BuiltInTemplateConditionId)}_{nameof(BuiltInTemplateConditionId.SameParagraphInPublicationAsPrevious)}";

			return StyleEditor.ResourceManager.GetString(resourceString, culture);
		}

		/// <summary>
		/// Only a null citation is rejected up front. Unlike the footnote conditions, there is no
		/// check on citation.Reference.
		/// </summary>
		internal override bool IsMet(Citation citation)
		{
			#region Sanity Check

			if (citation == null)
				return false;

			#endregion

			var footnoteCitation = citation as FootnoteCitation;
			if (footnoteCitation != null)
			{
				var previousFootnoteCitation = footnoteCitation.PreviousFootnoteCitation;
				if (previousFootnoteCitation == null)
					return false;

				// A value of -1 on either side gives false, so two citations that both hold -1
				// never match. For example, starts 12 and 12 give true, while 12 and -1 give
				// false.
				if (footnoteCitation.ParagraphRangeStart == -1 || previousFootnoteCitation.ParagraphRangeStart == -1)
					return false;

				// Only ParagraphRangeStart takes part in the comparison; nothing else about the
				// range is looked at.
				return footnoteCitation.ParagraphRangeStart.Equals(previousFootnoteCitation.ParagraphRangeStart);
			}

			var inTextCitation = citation as InTextCitation;
			if (inTextCitation != null)
			{
				var previousInTextCitation = inTextCitation.PreviousInTextCitation;
				if (previousInTextCitation == null)
					return false;

				// Applies the same -1 rule to an in-text citation and its in-text predecessor.
				if (inTextCitation.ParagraphRangeStart == -1 || previousInTextCitation.ParagraphRangeStart == -1)
					return false;

				return inTextCitation.ParagraphRangeStart.Equals(previousInTextCitation.ParagraphRangeStart);
			}

			return false;
		}

		public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
		{
			return true;
		}

		/// <summary>
		/// Usable in every rule set except the bibliography one.
		/// </summary>
		public override bool IsRelevantFor(RuleSetType ruleSetType)
		{
			return (ruleSetType != RuleSetType.Bibliography);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
			info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
		}
	}

	/// <summary>
	/// Context condition met when the current citation and its predecessor of the same kind share a
	/// non-zero PageInPublication.
	/// </summary>
	[Serializable]
	public sealed class SamePageInPublicationAsPreviousTemplateCondition : BuiltInTemplateCondition, ISerializable
	{
		private SamePageInPublicationAsPreviousTemplateCondition() { }

		#region Properties

		public override BuiltInTemplateConditionId BuiltInTemplateConditionId => BuiltInTemplateConditionId.SamePageInPublicationAsPrevious;

		#region Default

		public static SamePageInPublicationAsPreviousTemplateCondition Default
		{
			get
			{
				return _default;
			}
		}
		private static SamePageInPublicationAsPreviousTemplateCondition _default = new SamePageInPublicationAsPreviousTemplateCondition();

		#endregion

		public override string Notes => "Same page in publication as previous.";

		public override TemplateConditionScope Scope => TemplateConditionScope.Context;

		#endregion

		public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType)
		{
			return GetNameLocalizedForReferenceType(referenceType, parentReferenceType, null);
		}

		public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType, CultureInfo culture)
		{
			var resourceString = $"{nameof(BuiltInTemplateConditionId)}_{nameof(BuiltInTemplateConditionId.SamePageInPublicationAsPrevious)}";

			return StyleEditor.ResourceManager.GetString(resourceString, culture);
		}

		internal override bool IsMet(Citation citation)
		{
			#region Sanity Check

			if (citation == null)
				return false;

			#endregion

			var footnoteCitation = citation as FootnoteCitation;
			if (footnoteCitation != null)
			{
				var previousFootnoteCitation = footnoteCitation.PreviousFootnoteCitation;
				if (previousFootnoteCitation == null)
					return false;

				// Zero on either side gives false, so two citations that both hold 0 never match.
				// Pages 45 and 45 give true; 45 and 0 give false.
				if (footnoteCitation.PageInPublication == 0 || previousFootnoteCitation.PageInPublication == 0)
					return false;

				return footnoteCitation.PageInPublication.Equals(previousFootnoteCitation.PageInPublication);
			}

			var inTextCitation = citation as InTextCitation;
			if (inTextCitation != null)
			{
				var previousInTextCitation = inTextCitation.PreviousInTextCitation;
				if (previousInTextCitation == null)
					return false;

				// Applies the same zero rule to the in-text branch.
				if (inTextCitation.PageInPublication == 0 || previousInTextCitation.PageInPublication == 0)
					return false;

				return inTextCitation.PageInPublication.Equals(previousInTextCitation.PageInPublication);
			}

			return false;
		}

		public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
		{
			return true;
		}

		public override bool IsRelevantFor(RuleSetType ruleSetType)
		{
			return (ruleSetType != RuleSetType.Bibliography);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
			info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
		}
	}

	#endregion

    #region Missing Fields

    /// <summary>
    /// Data condition met when the cited reference has no authors, editors or organizations.
    /// </summary>
    [Serializable]
    public sealed class AuthorsOrEditorsOrOrganizationsMissingTemplateCondition : BuiltInTemplateCondition, ISerializable
    {
	    private AuthorsOrEditorsOrOrganizationsMissingTemplateCondition()
	    {
	    }

	    #region Properties

	    public override BuiltInTemplateConditionId BuiltInTemplateConditionId =>
		    BuiltInTemplateConditionId.AuthorsOrEditorsOrOrganizationsMissing;

	    #region Default

	    public static AuthorsOrEditorsOrOrganizationsMissingTemplateCondition Default =>
		    _default;

	    private static AuthorsOrEditorsOrOrganizationsMissingTemplateCondition _default =
		    new AuthorsOrEditorsOrOrganizationsMissingTemplateCondition();

	    #endregion

	    public override string Notes =>
		    "Authors, Editors or Organizations information missing on reference.";

	    /// <summary>
	    /// Data scope: the answer depends only on the cited reference, not on neighbouring
	    /// citations.
	    /// </summary>
	    public override TemplateConditionScope Scope => TemplateConditionScope.Data;

	    #endregion

	    #region Methods

	    public override string GetNameLocalizedForReferenceType(
		    ReferenceType referenceType, ReferenceType parentReferenceType)
	    {
		    return GetNameLocalizedForReferenceType(referenceType, parentReferenceType,
			    null);
	    }

	    /// <summary>
	    /// Without a reference type there is no field name to insert, so the base Name is returned.
	    /// Otherwise the field's localized name for that type fills the
	    /// BuiltInTemplateConditionFieldEmpty format. The culture argument reaches only the
	    /// field-name lookup, not the format string or string.Format.
	    /// </summary>
	    public override string GetNameLocalizedForReferenceType(
		    ReferenceType referenceType, ReferenceType parentReferenceType,
		    CultureInfo culture)
	    {
		    if (referenceType == null)
			    return Name;

		    return string.Format(StyleEditor.BuiltInTemplateConditionFieldEmpty,
			    ReferencePropertyDescriptor.AuthorsOrEditorsOrOrganizations
				    .GetNameLocalized(referenceType, culture));
	    }

	    /// <summary>
	    /// A null list and an empty list both count as missing and give true. A missing citation or
	    /// reference gives false, so the condition is never met without a reference to inspect.
	    /// </summary>
	    internal override bool IsMet(Citation citation)
	    {
		    if (citation == null)
			    return false;

		    var reference = citation.Reference;
		    if (reference == null)
			    return false;

		    if (reference.AuthorsOrEditorsOrOrganizations == null)
			    return true;

		    return !reference.AuthorsOrEditorsOrOrganizations.Any();
	    }

	    /// <summary>
	    /// Relevant for any non-null reference type; a null type gives false.
	    /// </summary>
	    public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
	    {
		    if (referenceType == null)
			    return false;

		    return true;
	    }

	    /// <summary>
	    /// Applies in every rule set, the bibliography included.
	    /// </summary>
	    public override bool IsRelevantFor(RuleSetType ruleSetType)
	    {
		    return true;
	    }

	    /// <summary>
	    /// Follows the same pattern as the other conditions: only the identifier is written, and
	    /// the helper type stands in for this class.
	    /// </summary>
	    void ISerializable.GetObjectData(SerializationInfo info,
		    StreamingContext context)
	    {
		    info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
		    info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
	    }

	    #endregion
    }

    /// <summary>
    /// Data condition met when the reference's NumberOfVolumes text holds something other than
    /// white space.
    /// </summary>
    [Serializable]
    public sealed class NumberOfVolumesNotEmptyTemplateCondition : BuiltInTemplateCondition, ISerializable
    {
	    private NumberOfVolumesNotEmptyTemplateCondition()
	    {
	    }

	    #region Properties

	    public override BuiltInTemplateConditionId BuiltInTemplateConditionId =>
		    BuiltInTemplateConditionId
			    .NumberOfVolumesNotEmpty;

	    #region Default

	    public static NumberOfVolumesNotEmptyTemplateCondition Default =>
		    _default;

	    private static NumberOfVolumesNotEmptyTemplateCondition _default =
		    new NumberOfVolumesNotEmptyTemplateCondition();

	    #endregion

	    public override string Notes => "\"Number of volumes\" contains data.";

	    /// <summary>
	    /// Data scope, like the missing-authors condition: only the cited reference is examined.
	    /// </summary>
	    public override TemplateConditionScope Scope => TemplateConditionScope.Data;

	    #endregion

	    #region Methods

	    public override string GetNameLocalizedForReferenceType(
		    ReferenceType referenceType, ReferenceType parentReferenceType)
	    {
		    return GetNameLocalizedForReferenceType(referenceType, parentReferenceType,
			    null);
	    }

	    /// <summary>
	    /// Uses the same naming scheme as the missing-authors condition, but with the FieldNotEmpty
	    /// format and the NumberOfVolumes field name.
	    /// </summary>
	    public override string GetNameLocalizedForReferenceType(
		    ReferenceType referenceType, ReferenceType parentReferenceType,
		    CultureInfo culture)
	    {
		    if (referenceType == null)
			    return Name;

		    return string.Format(StyleEditor.BuiltInTemplateConditionFieldNotEmpty,
			    ReferencePropertyDescriptor.NumberOfVolumes
				    .GetNameLocalized(referenceType, culture));
	    }

	    internal override bool IsMet(Citation citation)
	    {
		    if (citation == null)
			    return false;

		    var reference = citation.Reference;
		    if (reference == null)
			    return false;

		    // Null, empty and white-space-only values all count as empty. For example, "3" gives
		    // true, while "  " gives false.
		    return !string.IsNullOrWhiteSpace(reference.NumberOfVolumes);
	    }

	    /// <summary>
	    /// Relevant only when the reference type's CoreFields include NumberOfVolumes; a null type
	    /// gives false.
	    /// </summary>
	    public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
	    {
		    if (referenceType == null)
			    return false;

		    return referenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.NumberOfVolumes);
	    }

	    /// <summary>
	    /// No rule-set restriction: every rule set, the bibliography included, may use this
	    /// condition.
	    /// </summary>
	    public override bool IsRelevantFor(RuleSetType ruleSetType)
	    {
		    return true;
	    }

	    void ISerializable.GetObjectData(SerializationInfo info,
		    StreamingContext context)
	    {
		    info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
		    info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
	    }

	    #endregion
    }

    #endregion
}
