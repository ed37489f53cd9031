/*
 * Resolves reference property descriptors from enum values or names and reads their values from a
 * Reference. The lookup methods turn a ReferencePropertyId or a string into a descriptor. The
 * name-list overload builds sequences of descriptors and uses the fixed list as its source for
 * "Reset". Each instance dispatches on its PropertyId: GetValue returns the raw property,
 * GetValueAsString picks a text format for rich-text fields, GetValueAsGroupHeader derives
 * grouping keys, and GetObjectId and GetSubitemIds expose only the Guids of linked entities. Cases
 * not handled here fall through to the base class or, in GetValue, to the shared entity
 * descriptor.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Citavi.Metadata
{
	public sealed partial class ReferencePropertyDescriptor : CitaviPropertyDescriptor<Reference>, ICitaviPropertyDescriptorInternal, IEquatable<ReferencePropertyDescriptor>
	{
		/// <summary>
		/// Gives the name of this property as a given reference type labels it. A null type, or a
		/// property that is not a core field, yields the generic localized name. For a core field
		/// the type's own core-field entry supplies the name. If the type has no such entry, the
		/// generic name comes back in square brackets, so "Editors" becomes "[Editors]".
		/// shortVersion only affects the generic-name paths, since the core-field entry is asked
		/// with culture alone.
		/// </summary>
		public string GetNameLocalized(ReferenceType referenceType, bool shortVersion = false, System.Globalization.CultureInfo culture = null)
		{
			if (referenceType is null)
				return GetNameLocalized(shortVersion, culture);

			if (this.IsCoreField)
			{
				if (referenceType.CoreFields.TryGetCoreField(CoreFieldId, out ReferenceTypeCoreField result))
				{
					return result.GetNameLocalized(culture);
				}
				else
				{
					return $"[{GetNameLocalized(shortVersion, culture)}]";
				}
			}
			else
			{
				return GetNameLocalized(shortVersion, culture);
			}
		}

		/// <summary>
		/// Returns the Guid of the single linked entity for the parent reference, periodical or
		/// series title. When the linked object is set, its Id wins; otherwise the id kept from the
		/// data contract is returned, which may be null. Any other property throws
		/// NotSupportedException.
		/// </summary>
		internal Guid? GetObjectId(Reference reference)
		{
			switch (PropertyId)
			{
				case ReferencePropertyId.ParentReference:
					// The value is discarded, but reading it runs the Project.ProjectType getter
					// before the field access. A reference with no Project throws
					// NullReferenceException here. The same discard appears in each case below and
					// in the list and value methods further down.
					_ = reference.Project.ProjectType;
					if (reference._parentReference != null) return reference._parentReference.Id;
					return reference._dataContractParentReferenceId;
				case ReferencePropertyId.Periodical:
					_ = reference.Project.ProjectType;
					if (reference._periodical != null) return reference._periodical.Id;
					return reference._dataContractPeriodicalId;
				case ReferencePropertyId.SeriesTitle:
					_ = reference.Project.ProjectType;
					if (reference._seriesTitle != null) return reference._seriesTitle.Id;
					return reference._dataContractSeriesTitleId;
			}
			throw new NotSupportedException();
		}

		/// <summary>
		/// Unknown and None map to null rather than throwing. Every other id is looked up by its
		/// enum name, so that name must match a registered descriptor; a missing one raises
		/// KeyNotFoundException naming the id.
		/// </summary>
		public static ReferencePropertyDescriptor GetPropertyDescriptor(ReferencePropertyId propertyId)
		{
			if (propertyId == ReferencePropertyId.Unknown || propertyId == ReferencePropertyId.None)
				return null;

			// ToString on the enum gives the member name, so ParentReference is looked up as the
			// string "ParentReference".
			var propertyDescriptor = TryGetPropertyDescriptor(propertyId.ToString());

			if (propertyDescriptor is null)
				throw new KeyNotFoundException(String.Format("PropertyDescriptor {0} does not exist.", propertyId));

			return propertyDescriptor;
		}

		/// <summary>
		/// A string that parses as a ReferencePropertyId takes the enum path, so "None" yields null
		/// there. A string that does not parse is tried directly as a descriptor name and throws
		/// KeyNotFoundException when nothing matches.
		/// </summary>
		public static ReferencePropertyDescriptor GetPropertyDescriptor(string propertyId)
		{
			if (StringUtility.TryParseEnum(propertyId, out ReferencePropertyId integerId, false))
				return GetPropertyDescriptor(integerId);

			var propertyDescriptor = TryGetPropertyDescriptor(propertyId);

			if (propertyDescriptor is null)
				throw new KeyNotFoundException("PropertyDescriptor " + propertyId + " does not exist.");

			return propertyDescriptor;
		}

		/// <summary>
		/// Turns names into descriptors in input order, keeping duplicates; null or empty input
		/// gives an empty sequence. The Select is lazy, so an unknown name throws
		/// KeyNotFoundException only when the result is enumerated, not when this method returns.
		/// The input itself is walked up to three times, by Any, Contains and Select.
		/// </summary>
		public static IEnumerable<ReferencePropertyDescriptor> GetPropertyDescriptors(IEnumerable<string> propertyNames)
		{
			if (propertyNames == null || !propertyNames.Any())
				return Enumerable.Empty<ReferencePropertyDescriptor>();

			// if the propertyNames collection contains the string "Reset" then return all settable properties
			if (propertyNames.Contains("Reset"))
			{
				// Any other names in the list are ignored here; only descriptors whose CanSetValue
				// is true are yielded, in the order of the parameterless overload.
				return GetPropertyDescriptors().Where(propertyDescriptor => propertyDescriptor.CanSetValue);
			}


			return propertyNames.Select(propertyName => GetPropertyDescriptor(propertyName));
		}

		/// <summary>
		/// Iterator over the fixed set of descriptors. Each enumeration yields the same static
		/// instances again in the order written here, and "Reset" results follow that order. A
		/// descriptor not yielded here is never returned by this overload or by Reset.
		/// </summary>
		public static IEnumerable<ReferencePropertyDescriptor> GetPropertyDescriptors()
		{
			yield return Abstract;
			yield return AbstractHtml;
			yield return AbstractComplexity;
			yield return AbstractRtf;
			yield return AbstractSourceTextFormat;
			yield return AccessDate;
			yield return Additions;
			yield return Affiliation;
			yield return ArxivId;
			yield return Authors;
			yield return AuthorsOrEditorsOrOrganizations;
			yield return BibTeXKey;
			yield return Categories;
			yield return ChildReferences;
			yield return CitationKey;
			yield return CitationKeyUpdateType;
			yield return Collaborators;
			yield return CoverPath;
			yield return CreatedBy;
			yield return CreatedOn;
			yield return CustomField1;
			yield return CustomField2;
			yield return CustomField3;
			yield return CustomField4;
			yield return CustomField5;
			yield return CustomField6;
			yield return CustomField7;
			yield return CustomField8;
			yield return CustomField9;
			yield return Date;
			yield return Date2;
			yield return Doi;
			yield return Edition;
			yield return EditionNumberResolved;
			yield return Editors;
			yield return EntityLinks;
			yield return Evaluation;
			yield return EvaluationHtml;
			yield return EvaluationComplexity;
			yield return EvaluationRtf;
			yield return EvaluationSourceTextFormat;
			yield return FirstFootnoteCitationNumber;
			yield return Groups;
			yield return FormattedReference;
			yield return FullName;
			yield return HasLabel1;
			yield return HasLabel2;
			yield return Id;
			yield return IndexInBibliography;
			yield return IsBound;
			yield return Isbn;
			yield return Keywords;
			yield return Language;
			yield return Locations;
			yield return ModifiedBy;
			yield return ModifiedOn;
			yield return Notes;
			yield return Number;
			yield return NumberOfVolumes;
			yield return OnlineAddress;
			yield return Organizations;
			yield return OriginalCheckedBy;
			yield return OriginalPublication;
			yield return OthersInvolved;
			yield return PageCount;
			yield return PageRange;
			yield return ParallelTitle;
			yield return ParentReference;
			yield return Periodical;
			yield return PlaceOfPublication;
			yield return PmcId;
			yield return Price;
			yield return Project;
			yield return Publishers;
			yield return PubMedId;
			yield return QuotationPageRange;
			yield return Quotations;
			yield return QuotationsFiltered;
			yield return Rating;
			yield return ReferenceType;
			yield return TextLinks;
			yield return SeriesTitle;
			yield return SeriesTitleEditors;
			yield return ShortTitle;
			yield return ShortTitleUpdateType;
			yield return SourceOfBibliographicInformation;
			yield return SpecificField1;
			yield return SpecificField2;
			yield return SpecificField3;
			yield return SpecificField4;
			yield return SpecificField5;
			yield return SpecificField6;
			yield return SpecificField7;
			yield return StaticIds;
			yield return StorageMedium;
			yield return Subtitle;
			yield return SubtitleTagged;
			yield return TableOfContents;
			yield return TableOfContentsHtml;
			yield return TableOfContentsComplexity;
			yield return TableOfContentsRtf;
			yield return TableOfContentsSourceTextFormat;
			yield return Tasks;
			yield return Title;
			yield return TitleTagged;
			yield return TitleInOtherLanguages;
			yield return TitleSupplement;
			yield return TitleSupplementTagged;
			yield return Translators;
			yield return TranslatedTitle;
			yield return UniformTitle;
			yield return Volume;
			yield return Year;
			yield return YearResolved;
		}


		/// <summary>
		/// Returns the Guids of the items held in a list-valued property, read from the reference's
		/// backing collections through GetIds. Only the ten properties with a case are accepted;
		/// any other PropertyId throws NotSupportedException.
		/// </summary>
		internal IEnumerable<Guid> GetSubitemIds(Reference reference)
		{
			switch (PropertyId)
			{
				case ReferencePropertyId.Authors:
					_ = reference.Project.ProjectType;
					return reference._authors.GetIds();
				case ReferencePropertyId.Categories:
					_ = reference.Project.ProjectType;
					return reference._categories.GetIds();
				case ReferencePropertyId.Collaborators:
					_ = reference.Project.ProjectType;
					return reference._collaborators.GetIds();
				case ReferencePropertyId.Editors:
					_ = reference.Project.ProjectType;
					return reference._editors.GetIds();
				case ReferencePropertyId.Groups:
					_ = reference.Project.ProjectType;
					return reference._groups.GetIds();
				case ReferencePropertyId.Keywords:
					_ = reference.Project.ProjectType;
					return reference._keywords.GetIds();
				case ReferencePropertyId.Organizations:
					_ = reference.Project.ProjectType;
					return reference._organizations.GetIds();
				case ReferencePropertyId.OthersInvolved:
					_ = reference.Project.ProjectType;
					return reference._othersInvolved.GetIds();
				case ReferencePropertyId.Publishers:
					_ = reference.Project.ProjectType;
					return reference._publishers.GetIds();
				case ReferencePropertyId.Translators:
					_ = reference.Project.ProjectType;
					return reference._translators.GetIds();
			}
			throw new NotSupportedException();
		}

		/// <summary>
		/// Returns the raw value of this property for item, boxed as object. Rich-text properties
		/// read one facet of Abstract, Evaluation or TableOfContents: Text, TextHtml, TextRtf,
		/// TextComplexity or TextSourceTextFormat. Linked and list-valued properties first read
		/// Project.ProjectType, as in GetObjectId. FormattedReference is produced as plain text
		/// through GetValueAsString.
		/// </summary>
		public override object GetValue(Reference item)
		{
			switch (this.PropertyId)
			{
				case ReferencePropertyId.AbstractHtml:
					return item.Abstract.TextHtml;
				case ReferencePropertyId.AbstractComplexity:
					return item.Abstract.TextComplexity;
				case ReferencePropertyId.AbstractRtf:
					return item.Abstract.TextRtf;
				case ReferencePropertyId.AbstractSourceTextFormat:
					return item.Abstract.TextSourceTextFormat;
				case ReferencePropertyId.Affiliation:
					return item.Affiliation;
				case ReferencePropertyId.ArxivId:
					return item.ArxivId;
				case ReferencePropertyId.Authors:
					_ = item.Project.ProjectType;
					return item.Authors;
				case ReferencePropertyId.AuthorsOrEditorsOrOrganizations:
					return item.AuthorsOrEditorsOrOrganizations;
				case ReferencePropertyId.Abstract:
					return item.Abstract.Text;
				case ReferencePropertyId.AccessDate:
					return item.AccessDate;
				case ReferencePropertyId.Additions:
					return item.Additions;
				case ReferencePropertyId.BibTeXKey:
					return item.BibTeXKey;
				case ReferencePropertyId.Categories:
					_ = item.Project.ProjectType;
					return item.Categories;
				case ReferencePropertyId.CitationKey:
					return item.CitationKey;
				case ReferencePropertyId.Collaborators:
					_ = item.Project.ProjectType;
					return item.Collaborators;
				case ReferencePropertyId.CustomField1:
					return item.CustomField1;
				case ReferencePropertyId.CustomField2:
					return item.CustomField2;
				case ReferencePropertyId.CustomField3:
					return item.CustomField3;
				case ReferencePropertyId.CustomField4:
					return item.CustomField4;
				case ReferencePropertyId.CustomField5:
					return item.CustomField5;
				case ReferencePropertyId.CustomField6:
					return item.CustomField6;
				case ReferencePropertyId.CustomField7:
					return item.CustomField7;
				case ReferencePropertyId.CustomField8:
					return item.CustomField8;
				case ReferencePropertyId.CustomField9:
					return item.CustomField9;
				case ReferencePropertyId.Date:
					return item.Date;
				case ReferencePropertyId.Date2:
					return item.Date2;
				case ReferencePropertyId.Doi:
					return item.Doi;
				case ReferencePropertyId.Edition:
					return item.Edition;
				case ReferencePropertyId.EditionNumberResolved:
					return item.EditionNumberResolved;
				case ReferencePropertyId.Editors:
					_ = item.Project.ProjectType;
					return item.Editors;
				case ReferencePropertyId.Evaluation:
					return item.Evaluation.Text;
				case ReferencePropertyId.EvaluationHtml:
					return item.Evaluation.TextHtml;
				case ReferencePropertyId.EvaluationComplexity:
					return item.Evaluation.TextComplexity;
				case ReferencePropertyId.EvaluationRtf:
					return item.Evaluation.TextRtf;
				case ReferencePropertyId.EvaluationSourceTextFormat:
					return item.Evaluation.TextSourceTextFormat;
				// Returns 0 for every item without reading it; IndexInBibliography below does the
				// same.
				case ReferencePropertyId.FirstFootnoteCitationNumber:
					return 0;
				case ReferencePropertyId.Groups:
					_ = item.Project.ProjectType;
					return item.Groups;
				case ReferencePropertyId.HasLabel1:
					return item.HasLabel1;
				case ReferencePropertyId.HasLabel2:
					return item.HasLabel2;
				case ReferencePropertyId.IndexInBibliography:
					return 0;
				case ReferencePropertyId.Isbn:
					return item.Isbn;
				case ReferencePropertyId.Keywords:
					_ = item.Project.ProjectType;
					return item.Keywords;
				case ReferencePropertyId.Language:
					return item.Language;
				case ReferencePropertyId.Notes:
					return item.Notes;
				case ReferencePropertyId.Number:
					return item.Number;
				case ReferencePropertyId.NumberOfVolumes:
					return item.NumberOfVolumes;
				case ReferencePropertyId.OnlineAddress:
					return item.OnlineAddress;
				case ReferencePropertyId.Organizations:
					_ = item.Project.ProjectType;
					return item.Organizations;
				case ReferencePropertyId.OriginalCheckedBy:
					return item.OriginalCheckedBy;
				case ReferencePropertyId.OriginalPublication:
					return item.OriginalPublication;
				case ReferencePropertyId.OthersInvolved:
					_ = item.Project.ProjectType;
					return item.OthersInvolved;
				case ReferencePropertyId.PageCount:
					return item.PageCount;
				case ReferencePropertyId.PageRange:
					return item.PageRange;
				case ReferencePropertyId.ParallelTitle:
					return item.ParallelTitle;
				case ReferencePropertyId.ParentReference:
					_ = item.Project.ProjectType;
					return item.ParentReference;
				case ReferencePropertyId.Periodical:
					_ = item.Project.ProjectType;
					return item.Periodical;
				case ReferencePropertyId.PlaceOfPublication:
					return item.PlaceOfPublication;
				case ReferencePropertyId.PmcId:
					return item.PmcId;
				case ReferencePropertyId.Price:
					return item.Price;
				case ReferencePropertyId.Publishers:
					_ = item.Project.ProjectType;
					return item.Publishers;
				case ReferencePropertyId.PubMedId:
					return item.PubMedId;
				case ReferencePropertyId.Rating:
					return item.Rating;
				case ReferencePropertyId.ReferenceType:
					return item.ReferenceType;
				case ReferencePropertyId.TextLinks:
					return item.TextLinks;
				case ReferencePropertyId.SeriesTitle:
					_ = item.Project.ProjectType;
					return item.SeriesTitle;
				case ReferencePropertyId.SeriesTitleEditors:
					return item.SeriesTitleEditors;
				case ReferencePropertyId.ShortTitle:
					return item.ShortTitle;
				case ReferencePropertyId.SourceOfBibliographicInformation:
					return item.SourceOfBibliographicInformation;
				case ReferencePropertyId.SpecificField1:
					return item.SpecificField1;
				case ReferencePropertyId.SpecificField2:
					return item.SpecificField2;
				case ReferencePropertyId.SpecificField3:
					return item.SpecificField3;
				case ReferencePropertyId.SpecificField4:
					return item.SpecificField4;
				case ReferencePropertyId.SpecificField5:
					return item.SpecificField5;
				case ReferencePropertyId.SpecificField6:
					return item.SpecificField6;
				case ReferencePropertyId.SpecificField7:
					return item.SpecificField7;
				case ReferencePropertyId.StaticIds:
					return item.StaticIds;
				case ReferencePropertyId.StorageMedium:
					return item.StorageMedium;
				case ReferencePropertyId.Subtitle:
					return item.Subtitle;
				case ReferencePropertyId.SubtitleTagged:
					return item.SubtitleTagged;
				case ReferencePropertyId.TableOfContents:
					return item.TableOfContents.Text;
				case ReferencePropertyId.TableOfContentsHtml:
					return item.TableOfContents.TextHtml;
				case ReferencePropertyId.TableOfContentsComplexity:
					return item.TableOfContents.TextComplexity;
				case ReferencePropertyId.TableOfContentsRtf:
					return item.TableOfContents.TextRtf;
				case ReferencePropertyId.TableOfContentsSourceTextFormat:
					return item.TableOfContents.TextSourceTextFormat;
				case ReferencePropertyId.Title:
					return item.Title;
				case ReferencePropertyId.TitleTagged:
					return item.TitleTagged;
				case ReferencePropertyId.TitleInOtherLanguages:
					return item.TitleInOtherLanguages;
				case ReferencePropertyId.TitleSupplement:
					return item.TitleSupplement;
				case ReferencePropertyId.TitleSupplementTagged:
					return item.TitleSupplementTagged;
				case ReferencePropertyId.Translators:
					_ = item.Project.ProjectType;
					return item.Translators;
				case ReferencePropertyId.TranslatedTitle:
					return item.TranslatedTitle;
				case ReferencePropertyId.UniformTitle:
					return item.UniformTitle;
				case ReferencePropertyId.Volume:
					return item.Volume;
				case ReferencePropertyId.Year:
					return item.Year;
				case ReferencePropertyId.YearResolved:
					return item.YearResolved;
				case ReferencePropertyId.ChildReferences:
					return item.ChildReferences;
				case ReferencePropertyId.CitationKeyUpdateType:
					return item.CitationKeyUpdateType;
				case ReferencePropertyId.CoverPath:
					return item.CoverPath;
				case ReferencePropertyId.FormattedReference:
					// GetValueAsString with TextFormat.Text ends in
					// item.ToString(TextFormat.Text), so this value is always the plain-text form.
					return GetValueAsString(item, TextFormat.Text);
				case ReferencePropertyId.Locations:
					return item.Locations;
				case ReferencePropertyId.QuotationPageRange:
					// Always null, whatever the item holds.
					return null;
				case ReferencePropertyId.Quotations:
					return item.Quotations;
				case ReferencePropertyId.QuotationsFiltered:
					return item.QuotationsFiltered;
				case ReferencePropertyId.ShortTitleUpdateType:
					return item.ShortTitleUpdateType;
				case ReferencePropertyId.Tasks:
					return item.Tasks;
				default:
					// Properties without a case above, such as Id, CreatedOn or Project, end here.
					// Ids whose integer value is below 100 are cast to CitaviEntityPropertyId and
					// answered by the shared entity descriptor with the same number. For example,
					// a ReferencePropertyId worth 7 asks entity property 7. Ids of 100 or more
					// that reach this point return null.
					return ((int)PropertyId < 100 ? CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId).GetValue(item) : null);
			}
		}

		/// <summary>
		/// Returns the value used to group references under a header. Locations and Tasks give a
		/// distinct list of libraries or task names, so a reference with two locations in the same
		/// library falls under that library once. Tagged title fields group by their plain
		/// counterparts. Other properties use the base behaviour.
		/// </summary>
		public override object GetValueAsGroupHeader(Reference item)
		{
			var property = PropertyId;
			switch (property)
			{
				case ReferencePropertyId.Locations:
					// The typed range variable casts each element to Location, so an element of
					// another type throws InvalidCastException.
					return (from Location location in item.Locations select location.Library ).Distinct().ToList();
				case ReferencePropertyId.SubtitleTagged:
					return item.Subtitle;
				case ReferencePropertyId.Tasks:
					return (from TaskItem task in item.Tasks select task.Name).Distinct().ToList();
				case ReferencePropertyId.TitleSupplementTagged:
					return item.TitleSupplement;
				case ReferencePropertyId.TitleTagged:
					return item.Title;
				case ReferencePropertyId.YearResolved:
					// Only the year is kept: if YearResolved parses to a date in 1998, the header
					// is "1998". A value DateTimeInformation cannot parse gives null, not the raw
					// text.
					if (DateTimeInformation.TryParse(item.YearResolved, out System.DateTime date))
						return date.Year.ToString();
					return null;
			}
			return base.GetValueAsGroupHeader(item);
		}

		/// <summary>
		/// Renders rich-text properties in the requested format; other properties go to the base
		/// class. For Abstract, Evaluation and TableOfContents, Rtf picks TextRtf, Html picks
		/// TextHtml, and any other TextFormat falls back to plain Text. The Html and Rtf variants
		/// ignore textFormat and always return their own facet.
		/// </summary>
		internal override string GetValueAsString(Reference item, TextFormat textFormat)
		{
			switch (this.PropertyId)
			{
				case ReferencePropertyId.Abstract:
					if (textFormat == TextFormat.Rtf)
						return item.Abstract.TextRtf;
					return textFormat == TextFormat.Html ? item.Abstract.TextHtml : item.Abstract.Text;
				case ReferencePropertyId.AbstractHtml:
					return item.Abstract.TextHtml;
				case ReferencePropertyId.AbstractRtf:
					return item.Abstract.TextRtf;
				case ReferencePropertyId.FormattedReference:
					// GetValue calls this with TextFormat.Text, so the formatted reference follows
					// another format only when this method is called directly.
					return item.ToString(textFormat);
				case ReferencePropertyId.ParentReference:
					// A reference without a parent renders as an empty string instead of null.
					return item.ParentReference is null ? string.Empty : item.ParentReference.ToString();
				case ReferencePropertyId.Evaluation:
					if (textFormat == TextFormat.Rtf)
						return item.Evaluation.TextRtf;
					return textFormat == TextFormat.Html ? item.Evaluation.TextHtml : item.Evaluation.Text;
				case ReferencePropertyId.EvaluationHtml:
					return item.Evaluation.TextHtml;
				case ReferencePropertyId.EvaluationRtf:
					return item.Evaluation.TextRtf;
				case ReferencePropertyId.TableOfContents:
					if (textFormat == TextFormat.Rtf)
						return item.TableOfContents.TextRtf;
					return textFormat == TextFormat.Html ? item.TableOfContents.TextHtml : item.TableOfContents.Text;
				case ReferencePropertyId.TableOfContentsHtml:
					return item.TableOfContents.TextHtml;
				case ReferencePropertyId.TableOfContentsRtf:
					return item.TableOfContents.TextRtf;
				default:
					return base.GetValueAsString(item, textFormat);
			}
		}
	}
}
