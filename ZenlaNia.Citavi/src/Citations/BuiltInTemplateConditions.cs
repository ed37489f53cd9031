/*
 * Defines built-in template conditions that decide, from a citation, whether a conditional
 * template applies, plus two ITemplateConditionMacro implementations. Each built-in condition here
 * is a sealed singleton reached through Default, because its constructor is private. Each one
 * serializes only its BuiltInTemplateConditionId and hands deserialization to
 * BuiltInTemplateConditionSerializationHelper. IsMet runs the test against a citation, while the
 * IsRelevantFor overloads and GetNameLocalizedForReferenceType let callers filter and label
 * conditions by reference type and rule set. The data-scoped conditions read only fields of the
 * cited reference, and the context-scoped one compares a citation with the citation before it.
 */
using ZenlaNia.Citavi.Metadata;
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace ZenlaNia.Citavi.Citations
{
	[Serializable]
	public sealed class SameReferenceAsPreviousTemplateCondition : BuiltInTemplateCondition, ISerializable
	{
		#region Fields

		/// <summary>
		/// Shared single instance; since the constructor is private, Default is the only way to
		/// reach this condition from outside the class.
		/// </summary>
		private static SameReferenceAsPreviousTemplateCondition _default = new SameReferenceAsPreviousTemplateCondition();

		#endregion

		#region Properties

		public override BuiltInTemplateConditionId BuiltInTemplateConditionId => BuiltInTemplateConditionId.SameReferenceAsPrevious;

		public static SameReferenceAsPreviousTemplateCondition Default => @_default;

		public override string Notes => "Same reference as previous, as for the second of the following placeholders:\r\n{Faulkner 2010 #177: 12} ... some text ... {Faulkner 2010 #177: 54}.";

		/// <summary>
		/// Context scope: the result depends on the neighbouring citation, not only on the
		/// reference's own data.
		/// </summary>
		public override TemplateConditionScope Scope => TemplateConditionScope.Context;

		#endregion

		#region Methods

		private SameReferenceAsPreviousTemplateCondition() { }

		public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType)
			=> GetNameLocalizedForReferenceType(referenceType, parentReferenceType, null);

		/// <summary>
		/// The resource key is the enum type name and the member name joined by an underscore; a
		/// null culture lets the ResourceManager fall back to the current UI culture.
		/// </summary>
		public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType, CultureInfo culture)
			=> Resources.StyleEditor.ResourceManager.GetString($"{nameof(BuiltInTemplateConditionId)}_{BuiltInTemplateConditionId.SameReferenceAsPrevious}", culture);

		/// <summary>
		/// Met only when a placeholder citation follows a placeholder citation with the same
		/// reference and rule set type, and the current placeholder is not year-only, has an Entry,
		/// and has no rule-set override that conflicts with its own citation type.
		/// </summary>
		internal override bool IsMet(Citation citation)
		{
			if (citation == null)
				return false;

			var reference = citation.Reference;

			if (reference == null)
				return false;

			// Only a PublicationCitation exposes PreviousCitation, so any other citation kind
			// fails at this point.
			if (!(citation is PublicationCitation pc))
				return false;

			var previousCitation = pc.PreviousCitation;
			if (previousCitation == null) return false;

			var previousReference = previousCitation.Reference;
			if (previousReference == null) return false;

			// Both reference and rule set type must match; for example, the same work cited first
			// with one rule set type and then with another fails here.
			if (!(reference == previousReference && pc.RuleSetType == previousCitation.RuleSetType)) return false;

			if (!(citation is PlaceholderCitation placeholderCitation))
				return false;

			if (!(previousCitation is PlaceholderCitation _))
				return false;

			// An override counts as neutral when it is None, Footcit on a footnote placeholder, or
			// Textcit on an in-text placeholder; for example, an in-text placeholder forced to
			// Footcit makes this false, so the condition is not met.
			var ruleSetOverride = placeholderCitation.RuleSetOverride == RuleSetOverride.None ||
								  (placeholderCitation.CitationType == CitationType.Footnote &&
								   placeholderCitation.RuleSetOverride == RuleSetOverride.Footcit) ||
								  (placeholderCitation.CitationType == CitationType.InText && placeholderCitation.RuleSetOverride == RuleSetOverride.Textcit);

			if (placeholderCitation.YearOnly || !ruleSetOverride || placeholderCitation.Entry == null) return false;

			return true;
		}

		public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType) => true;

		public override bool IsRelevantFor(RuleSetType ruleSetType)
			=> ruleSetType != RuleSetType.Bibliography;

		#endregion

		#region Serialization

		/// <summary>
		/// Writes only the condition id and switches the deserialized type to the helper, so
		/// deserializing yields whatever the helper resolves from that id rather than a new
		/// instance of this class.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));

			info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
		}

		#endregion
	}

	[Serializable]
	public sealed class SeriesTitleMissingTemplateCondition : BuiltInTemplateCondition, ISerializable
	{
		#region Fields

		private static SeriesTitleMissingTemplateCondition _default = new SeriesTitleMissingTemplateCondition();

		#endregion

		#region Properties

		public override BuiltInTemplateConditionId BuiltInTemplateConditionId => BuiltInTemplateConditionId.SeriesTitleMissing;

		public static SeriesTitleMissingTemplateCondition Default => @_default;

		public override string Notes => "Series Title is missing.";

		/// <summary>
		/// Data scope: decided from the cited reference's own fields alone.
		/// </summary>
		public override TemplateConditionScope Scope => TemplateConditionScope.Data;

		#endregion
		#region Methods

		private SeriesTitleMissingTemplateCondition() { }

		public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType)
			=> GetNameLocalizedForReferenceType(referenceType, parentReferenceType, null);

		public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType, CultureInfo culture)
		{
			// Without a reference type there is no type-specific field label, so the plain Name is
			// returned instead.
			if (referenceType is null) return Name;
			return string.Format(Resources.StyleEditor.BuiltInTemplateConditionFieldEmpty,
				ReferencePropertyDescriptor.SeriesTitle.GetNameLocalized(referenceType, culture));
		}

		internal override bool IsMet(Citation citation)
		{
			if (citation == null)
				return false;

			var reference = citation.Reference;

			if (reference == null)
				return false;

			// Reference types without a series title core field never report it as missing.
			if (!reference.ReferenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.SeriesTitle))
				return false;

			// Only null counts as missing here, unlike the volume check, which also treats empty
			// or whitespace text as missing.
			return reference.SeriesTitle == null;
		}

		public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
		{
			if (referenceType == null)
			{
				return false;
			}

			return referenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.SeriesTitle);
		}

		public override bool IsRelevantFor(RuleSetType ruleSetType) => true;

		#endregion

		#region Serialization

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));

			info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
		}

		#endregion
	}

	public class CustomTemplateConditionDebug : ITemplateConditionMacro
	{

		/// <summary>
		/// Returns true when an earlier citation in the same footnote cites a different reference
		/// with the same authors/editors/organizations text. For example, in footnote 3 citing A
		/// and then B, where both have the same author text, B yields true. An empty author text, a
		/// non-footnote citation or a missing CitationManager yields false.
		/// </summary>
		public bool IsTemplateForReference(ConditionalTemplate template, Citation citation)
		{
			if (citation == null)
				return false;

			var reference = citation.Reference;

			if (reference == null)
				return false;

			if (!(citation is FootnoteCitation footnoteCitation))
				return false;

			if (footnoteCitation.CitationManager == null)
				return false;

			var curFootnoteCitation = footnoteCitation;
			var curCitationIndex = curFootnoteCitation.FootnoteIndex;
			var curIndex = curFootnoteCitation.Index;

			var refKeyValue = reference?.AuthorsOrEditorsOrOrganizations?.ToString() ?? string.Empty;

			if (string.IsNullOrEmpty(refKeyValue))
				return false;

			var previousFootnoteCitation = footnoteCitation?.PreviousFootnoteCitation;
			var previousFootnoteIndex = previousFootnoteCitation?.FootnoteIndex ?? -1;

			// Walks back only while the previous citation shares this footnote's index, skipping
			// citations that have no reference or the same reference, and stops at the first
			// author-text match.
			while (previousFootnoteCitation != null && previousFootnoteCitation.FootnoteIndex == curCitationIndex)
			{
				var previousReference = previousFootnoteCitation?.Reference;

				if (previousReference == null || previousReference == reference)
				{
					previousFootnoteCitation = previousFootnoteCitation?.PreviousFootnoteCitation;
					continue;
				}

				var prevRefKeyValue = previousReference?.AuthorsOrEditorsOrOrganizations?.ToString() ?? string.Empty;

				if (!string.IsNullOrEmpty(prevRefKeyValue) && prevRefKeyValue.Equals(refKeyValue))
				{
					return true;
				}
				else
				{
					previousFootnoteCitation = previousFootnoteCitation?.PreviousFootnoteCitation;
				}
			}
			return false;
		}
	}

	public class Dummy1CustomTemplateCondition : ITemplateConditionMacro
	{
		/// <summary>
		/// Applies to every template and citation without inspecting either.
		/// </summary>
		public bool IsTemplateForReference(ConditionalTemplate template, Citation citation) => true;
	}

	[Serializable]
	public sealed class VolumeMissingTemplateCondition : BuiltInTemplateCondition, ISerializable
	{
		#region Fields

		private static VolumeMissingTemplateCondition _default = new VolumeMissingTemplateCondition();

		#endregion

		#region Properties

		public override BuiltInTemplateConditionId BuiltInTemplateConditionId => BuiltInTemplateConditionId.VolumeMissing;

		public static VolumeMissingTemplateCondition Default => @_default;

		public override string Notes => "Authors information missing on reference.";

		public override TemplateConditionScope Scope => TemplateConditionScope.Data;

		#endregion

		#region Methods

		private VolumeMissingTemplateCondition() { }

		public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType)
			=> GetNameLocalizedForReferenceType(referenceType, parentReferenceType, null);

		public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType, CultureInfo culture)
		{
			// Without a reference type there is no type-specific field label, so the plain Name is
			// returned instead.
			if (referenceType is null) return Name;
			return string.Format(Resources.StyleEditor.BuiltInTemplateConditionFieldEmpty,
				ReferencePropertyDescriptor.Volume.GetNameLocalized(referenceType, culture));
		}

		internal override bool IsMet(Citation citation)
		{
			if (citation == null)
				return false;

			var reference = citation.Reference;

			if (reference == null)
				return false;

			// Reference types without a volume core field never report it as missing.
			if (!reference.ReferenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Volume))
				return false;

			// Null, empty and whitespace-only volume text all count as missing.
			return string.IsNullOrWhiteSpace(reference.Volume);
		}

		public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
		{
			if (referenceType == null)
			{
				return false;
			}

			// Relevance uses the same core-field test as IsMet, so the condition is offered only
			// where it can ever be met.
			return referenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Volume);
		}

		public override bool IsRelevantFor(RuleSetType ruleSetType) => true;

		#endregion

		#region Serialization

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));

			info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
		}

		#endregion
	}
}
