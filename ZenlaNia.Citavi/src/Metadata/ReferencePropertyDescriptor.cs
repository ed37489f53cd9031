/*
 * Describes each property of a Reference, selected by a ReferencePropertyId, in several
 * independent ways: whether it may be written, which table field descriptor stores it, which
 * reference-type core field it stands for, what .NET type its value has, and how it is classed as
 * a field element. Every member is a switch over the one PropertyId value the descriptor holds, so
 * the members share no other state and can be read in any order. Ids not listed in CanSetValue or
 * DataType are passed to CitaviPropertyDescriptorServices after a cast to CitaviEntityPropertyId,
 * whereas CorrespondingTableFieldDescriptor throws for any id it does not name. A new
 * ReferencePropertyId therefore has to be added to each switch, or it falls through to these
 * defaults.
 */
using ZenlaNia.Collections;
using ZenlaNia.WordProcessing;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZenlaNia.Citavi.Metadata
{
	[Serializable]
	public sealed partial class ReferencePropertyDescriptor : CitaviPropertyDescriptor<Reference>, ICitaviPropertyDescriptorInternal, ICitaviPropertyDescriptor, ISerializable, IEquatable<ReferencePropertyDescriptor>
	{
		/// <summary>
		/// Assigns no PropertyId, so every switch below sees whatever value PropertyId already
		/// holds until it is given one elsewhere.
		/// </summary>
		public ReferencePropertyDescriptor()
		{
		}

		/// <summary>
		/// Being private, only code inside this class, across all its partial parts, can create a
		/// descriptor bound to a chosen id.
		/// </summary>
		private ReferencePropertyDescriptor(ReferencePropertyId propertyId)
		{
			// This is the only state the members below read; each answer is derived from this id
			// alone.
			PropertyId = propertyId;
		}
		/// <summary>
		/// Sorts ids three ways: an explicit writable list, an explicit read-only list of derived
		/// or computed values, and a fallback to the shared entity descriptor for everything else.
		/// For example, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn, Id, Project and None are in
		/// neither list, so their answer comes from CitaviPropertyDescriptorServices rather than
		/// from this switch.
		/// </summary>
		public override bool CanSetValue
		{
			get
			{
				switch (PropertyId)
				{
					// Being writable here does not imply a backing column: Authors, Categories,
					// Keywords, Tasks and other collections in this group get null from
					// CorrespondingTableFieldDescriptor.
					case ReferencePropertyId.Abstract:
					case ReferencePropertyId.AbstractHtml:
					case ReferencePropertyId.AbstractRtf:
					case ReferencePropertyId.AccessDate:
					case ReferencePropertyId.Additions:
					case ReferencePropertyId.Authors:
					case ReferencePropertyId.BibTeXKey:
					case ReferencePropertyId.Categories:
					case ReferencePropertyId.CitationKey:
					case ReferencePropertyId.CitationKeyUpdateType:
					case ReferencePropertyId.Collaborators:
					case ReferencePropertyId.Groups:
					case ReferencePropertyId.CoverPath:
					case ReferencePropertyId.CustomField1:
					case ReferencePropertyId.CustomField2:
					case ReferencePropertyId.CustomField3:
					case ReferencePropertyId.CustomField4:
					case ReferencePropertyId.CustomField5:
					case ReferencePropertyId.CustomField6:
					case ReferencePropertyId.CustomField7:
					case ReferencePropertyId.CustomField8:
					case ReferencePropertyId.CustomField9:
					case ReferencePropertyId.Date:
					case ReferencePropertyId.Date2:
					case ReferencePropertyId.Doi:
					case ReferencePropertyId.Edition:
					case ReferencePropertyId.Editors:
					case ReferencePropertyId.Evaluation:
					case ReferencePropertyId.EvaluationHtml:
					case ReferencePropertyId.EvaluationRtf:
					case ReferencePropertyId.HasLabel1:
					case ReferencePropertyId.HasLabel2:
					case ReferencePropertyId.Isbn:
					case ReferencePropertyId.Keywords:
					case ReferencePropertyId.Language:
					case ReferencePropertyId.LanguageCode:
					case ReferencePropertyId.Locations:
					case ReferencePropertyId.Notes:
					case ReferencePropertyId.Number:
					case ReferencePropertyId.NumberOfVolumes:
					case ReferencePropertyId.OnlineAddress:
					case ReferencePropertyId.Organizations:
					case ReferencePropertyId.OriginalCheckedBy:
					case ReferencePropertyId.OriginalPublication:
					case ReferencePropertyId.OthersInvolved:
					case ReferencePropertyId.PageCount:
					case ReferencePropertyId.PageRange:
					case ReferencePropertyId.ParallelTitle:
					case ReferencePropertyId.ParentReference:
					case ReferencePropertyId.Periodical:
					case ReferencePropertyId.PlaceOfPublication:
					case ReferencePropertyId.Price:
					case ReferencePropertyId.Publishers:
					case ReferencePropertyId.PubMedId:
					case ReferencePropertyId.Quotations:
					case ReferencePropertyId.Rating:
					case ReferencePropertyId.ReferenceType:
					case ReferencePropertyId.SeriesTitle:
					case ReferencePropertyId.ShortTitle:
					case ReferencePropertyId.ShortTitleUpdateType:
					case ReferencePropertyId.SourceOfBibliographicInformation:
					case ReferencePropertyId.SpecificField1:
					case ReferencePropertyId.SpecificField2:
					case ReferencePropertyId.SpecificField3:
					case ReferencePropertyId.SpecificField4:
					case ReferencePropertyId.SpecificField5:
					case ReferencePropertyId.SpecificField6:
					case ReferencePropertyId.SpecificField7:
					case ReferencePropertyId.StorageMedium:
					case ReferencePropertyId.Subtitle:
					case ReferencePropertyId.SubtitleTagged:
					case ReferencePropertyId.TableOfContents:
					case ReferencePropertyId.TableOfContentsHtml:
					case ReferencePropertyId.TableOfContentsRtf:
					case ReferencePropertyId.Tasks:
					case ReferencePropertyId.TextLinks:
					case ReferencePropertyId.Title:
					case ReferencePropertyId.TitleInOtherLanguages:
					case ReferencePropertyId.TitleSupplement:
					case ReferencePropertyId.TitleSupplementTagged:
					case ReferencePropertyId.TitleTagged:
					case ReferencePropertyId.TranslatedTitle:
					case ReferencePropertyId.UniformTitle:
					case ReferencePropertyId.Volume:
					case ReferencePropertyId.Year:
					case ReferencePropertyId.Translators:
					case ReferencePropertyId.Affiliation:
					case ReferencePropertyId.ArxivId:
					case ReferencePropertyId.PmcId:
						return true;

					// These ids always report false, even when a table field exists for them;
					// StaticIds, for instance, maps to ReferenceTableFieldDescriptor.StaticIDs
					// below but still cannot be set through this descriptor.
					case ReferencePropertyId.AbstractComplexity:
					case ReferencePropertyId.AbstractSourceTextFormat:
					case ReferencePropertyId.AuthorsOrEditorsOrOrganizations:
					case ReferencePropertyId.ChildReferences:
					case ReferencePropertyId.EditionNumberResolved:
					case ReferencePropertyId.EvaluationComplexity:
					case ReferencePropertyId.EvaluationSourceTextFormat:
					case ReferencePropertyId.FirstFootnoteCitationNumber:
					case ReferencePropertyId.FormattedReference:
					case ReferencePropertyId.IdentifyingLetter:
					case ReferencePropertyId.IndexInBibliography:
					case ReferencePropertyId.QuotationPageRange:
					case ReferencePropertyId.SeriesTitleEditors:
					case ReferencePropertyId.TableOfContentsComplexity:
					case ReferencePropertyId.TableOfContentsSourceTextFormat:
					case ReferencePropertyId.YearResolved:
					case ReferencePropertyId.QuotationsFiltered:
					case ReferencePropertyId.StaticIds:
					case ReferencePropertyId.DateForSorting:
						return false;

					default:
						// The cast reuses the numeric value of the reference id as an entity-wide
						// id, so this branch gives a correct answer only when the two enums agree
						// in value for the shared properties that reach it.
						return CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId).CanSetValue;
				}
			}
		}
		/// <summary>
		/// Fixed for every id, because this descriptor only ever describes properties of Reference.
		/// </summary>
		public override Type ComponentType => typeof(Reference);
		/// <summary>
		/// Maps the id to the table field descriptor that stores it, or returns null when no single
		/// field is associated, as for person, category, keyword and other collection properties
		/// and for computed values. Callers must handle null. An id missing from this switch
		/// throws, unlike CanSetValue and DataType, which fall back to the shared service.
		/// </summary>
		internal override ITableFieldDescriptor<Reference> CorrespondingTableFieldDescriptor
		{
			get
			{
				switch (PropertyId)
				{
					case ReferencePropertyId.Abstract:
						return ReferenceTableFieldDescriptor.Abstract;

					case ReferencePropertyId.AbstractHtml:
						return ReferenceTableFieldDescriptor.AbstractHtml;

					case ReferencePropertyId.AbstractComplexity:
						return ReferenceTableFieldDescriptor.AbstractComplexity;

					// The Rtf variants map to fields named Formatted, as also happens for
					// EvaluationRtf and TableOfContentsRtf, so the property name and the field
					// name differ here.
					case ReferencePropertyId.AbstractRtf:
						return ReferenceTableFieldDescriptor.AbstractFormatted;

					case ReferencePropertyId.AbstractSourceTextFormat:
						return ReferenceTableFieldDescriptor.AbstractSourceTextFormat;

					case ReferencePropertyId.AccessDate:
						return ReferenceTableFieldDescriptor.AccessDate;

					case ReferencePropertyId.Additions:
						return ReferenceTableFieldDescriptor.Additions;

					case ReferencePropertyId.Affiliation:
						return ReferenceTableFieldDescriptor.Affiliation;

					case ReferencePropertyId.ArxivId:
						return ReferenceTableFieldDescriptor.ArxivID;

					// No table field descriptor is associated with the author list. The same holds
					// for the other person roles such as Editors, Collaborators, Organizations,
					// OthersInvolved and Translators.
					case ReferencePropertyId.Authors:
						return null;

					case ReferencePropertyId.AuthorsOrEditorsOrOrganizations:
						return null;

					case ReferencePropertyId.BibTeXKey:
						return ReferenceTableFieldDescriptor.BibTeXKey;

					case ReferencePropertyId.Categories:
						return null;

					case ReferencePropertyId.ChildReferences:
						return null;

					case ReferencePropertyId.CitationKey:
						return ReferenceTableFieldDescriptor.CitationKey;

					case ReferencePropertyId.CitationKeyUpdateType:
						return ReferenceTableFieldDescriptor.CitationKeyUpdateType;

					case ReferencePropertyId.Collaborators:
						return null;

					case ReferencePropertyId.CoverPath:
						return ReferenceTableFieldDescriptor.CoverPath;

					// CreatedBy, CreatedOn, ModifiedBy, ModifiedOn and Id have fields here, even
					// though CanSetValue leaves their writability to the shared entity descriptor.
					case ReferencePropertyId.CreatedBy:
						return ReferenceTableFieldDescriptor.CreatedBy;

					case ReferencePropertyId.CreatedOn:
						return ReferenceTableFieldDescriptor.CreatedOn;

					case ReferencePropertyId.CustomField1:
						return ReferenceTableFieldDescriptor.CustomField1;

					case ReferencePropertyId.CustomField2:
						return ReferenceTableFieldDescriptor.CustomField2;

					case ReferencePropertyId.CustomField3:
						return ReferenceTableFieldDescriptor.CustomField3;

					case ReferencePropertyId.CustomField4:
						return ReferenceTableFieldDescriptor.CustomField4;

					case ReferencePropertyId.CustomField5:
						return ReferenceTableFieldDescriptor.CustomField5;

					case ReferencePropertyId.CustomField6:
						return ReferenceTableFieldDescriptor.CustomField6;

					case ReferencePropertyId.CustomField7:
						return ReferenceTableFieldDescriptor.CustomField7;

					case ReferencePropertyId.CustomField8:
						return ReferenceTableFieldDescriptor.CustomField8;

					case ReferencePropertyId.CustomField9:
						return ReferenceTableFieldDescriptor.CustomField9;

					case ReferencePropertyId.Date:
						return ReferenceTableFieldDescriptor.Date;

					case ReferencePropertyId.Date2:
						return ReferenceTableFieldDescriptor.Date2;

					case ReferencePropertyId.DateForSorting:
						return null;

					case ReferencePropertyId.Doi:
						return ReferenceTableFieldDescriptor.DOI;

					case ReferencePropertyId.Edition:
						return ReferenceTableFieldDescriptor.Edition;

					case ReferencePropertyId.EditionNumberResolved:
						return null;

					case ReferencePropertyId.Editors:
						return null;

					// EntityLinks, FullName, IsBound and Project return null here, although
					// CanSetValue does not name them and defers them to the shared service.
					case ReferencePropertyId.EntityLinks:
						return null;

					case ReferencePropertyId.Evaluation:
						return ReferenceTableFieldDescriptor.Evaluation;

					case ReferencePropertyId.EvaluationHtml:
						return ReferenceTableFieldDescriptor.EvaluationHtml;

					case ReferencePropertyId.EvaluationComplexity:
						return ReferenceTableFieldDescriptor.EvaluationComplexity;

					case ReferencePropertyId.EvaluationRtf:
						return ReferenceTableFieldDescriptor.EvaluationFormatted;

					case ReferencePropertyId.EvaluationSourceTextFormat:
						return ReferenceTableFieldDescriptor.EvaluationSourceTextFormat;

					case ReferencePropertyId.FirstFootnoteCitationNumber:
						return null;

					case ReferencePropertyId.FormattedReference:
						return null;

					case ReferencePropertyId.FullName:
						return null;

					case ReferencePropertyId.Groups:
						return null;

					case ReferencePropertyId.HasLabel1:
						return ReferenceTableFieldDescriptor.HasLabel1;

					case ReferencePropertyId.HasLabel2:
						return ReferenceTableFieldDescriptor.HasLabel2;

					case ReferencePropertyId.Id:
						return ReferenceTableFieldDescriptor.ID;

					case ReferencePropertyId.IdentifyingLetter:
						return null;

					case ReferencePropertyId.IndexInBibliography:
						return null;

					case ReferencePropertyId.Isbn:
						return ReferenceTableFieldDescriptor.ISBN;

					case ReferencePropertyId.IsBound:
						return null;

					case ReferencePropertyId.Keywords:
						return null;

					case ReferencePropertyId.Language:
						return ReferenceTableFieldDescriptor.Language;

					case ReferencePropertyId.LanguageCode:
						return ReferenceTableFieldDescriptor.LanguageCode;

					case ReferencePropertyId.Locations:
						return null;

					case ReferencePropertyId.ModifiedBy:
						return ReferenceTableFieldDescriptor.ModifiedBy;

					case ReferencePropertyId.ModifiedOn:
						return ReferenceTableFieldDescriptor.ModifiedOn;

					// None is named explicitly so that it yields null instead of reaching the
					// throwing default.
					case ReferencePropertyId.None:
						return null;

					case ReferencePropertyId.Notes:
						return ReferenceTableFieldDescriptor.Notes;

					case ReferencePropertyId.Number:
						return ReferenceTableFieldDescriptor.Number;

					case ReferencePropertyId.NumberOfVolumes:
						return ReferenceTableFieldDescriptor.NumberOfVolumes;

					case ReferencePropertyId.OnlineAddress:
						return ReferenceTableFieldDescriptor.OnlineAddress;

					case ReferencePropertyId.Organizations:
						return null;

					case ReferencePropertyId.OriginalCheckedBy:
						return ReferenceTableFieldDescriptor.OriginalCheckedBy;

					case ReferencePropertyId.OriginalPublication:
						return ReferenceTableFieldDescriptor.OriginalPublication;

					case ReferencePropertyId.OthersInvolved:
						return null;

					case ReferencePropertyId.PageCount:
						return ReferenceTableFieldDescriptor.PageCount;

					case ReferencePropertyId.PageRange:
						return ReferenceTableFieldDescriptor.PageRange;

					case ReferencePropertyId.ParallelTitle:
						return ReferenceTableFieldDescriptor.ParallelTitle;

					case ReferencePropertyId.ParentReference:
						return null;

					case ReferencePropertyId.Periodical:
						// The object-valued Periodical property maps to an ID field; SeriesTitle
						// below does the same with SeriesTitleID, so the stored value is a key
						// rather than the object.
						return ReferenceTableFieldDescriptor.PeriodicalID;

					case ReferencePropertyId.PlaceOfPublication:
						return ReferenceTableFieldDescriptor.PlaceOfPublication;

					case ReferencePropertyId.PmcId:
						return ReferenceTableFieldDescriptor.PMCID;

					case ReferencePropertyId.Price:
						return ReferenceTableFieldDescriptor.Price;

					case ReferencePropertyId.Project:
						return null;

					case ReferencePropertyId.Publishers:
						return null;

					case ReferencePropertyId.PubMedId:
						return ReferenceTableFieldDescriptor.PubMedID;

					case ReferencePropertyId.QuotationPageRange:
						return null;

					case ReferencePropertyId.Quotations:
						return null;

					case ReferencePropertyId.QuotationsFiltered:
						return null;

					case ReferencePropertyId.Rating:
						return ReferenceTableFieldDescriptor.Rating;

					case ReferencePropertyId.ReferenceType:
						return ReferenceTableFieldDescriptor.ReferenceType;

					case ReferencePropertyId.SeriesTitle:
						return ReferenceTableFieldDescriptor.SeriesTitleID;

					case ReferencePropertyId.SeriesTitleEditors:
						return null;

					case ReferencePropertyId.ShortTitle:
						return ReferenceTableFieldDescriptor.ShortTitle;

					case ReferencePropertyId.ShortTitleUpdateType:
						return ReferenceTableFieldDescriptor.ShortTitleUpdateType;

					case ReferencePropertyId.SourceOfBibliographicInformation:
						return ReferenceTableFieldDescriptor.SourceOfBibliographicInformation;

					case ReferencePropertyId.SpecificField1:
						return ReferenceTableFieldDescriptor.SpecificField1;

					case ReferencePropertyId.SpecificField2:
						return ReferenceTableFieldDescriptor.SpecificField2;

					case ReferencePropertyId.SpecificField3:
						return ReferenceTableFieldDescriptor.SpecificField3;

					case ReferencePropertyId.SpecificField4:
						return ReferenceTableFieldDescriptor.SpecificField4;

					case ReferencePropertyId.SpecificField5:
						return ReferenceTableFieldDescriptor.SpecificField5;

					case ReferencePropertyId.SpecificField6:
						return ReferenceTableFieldDescriptor.SpecificField6;

					case ReferencePropertyId.SpecificField7:
						return ReferenceTableFieldDescriptor.SpecificField7;

					case ReferencePropertyId.StorageMedium:
						return ReferenceTableFieldDescriptor.StorageMedium;

					case ReferencePropertyId.Subtitle:
						return ReferenceTableFieldDescriptor.Subtitle;

					case ReferencePropertyId.SubtitleTagged:
						return ReferenceTableFieldDescriptor.SubtitleTagged;

					case ReferencePropertyId.StaticIds:
						// A field exists even though CanSetValue reports false for StaticIds, so
						// readers of this mapping cannot infer writability from it.
						return ReferenceTableFieldDescriptor.StaticIDs;

					case ReferencePropertyId.TableOfContents:
						return ReferenceTableFieldDescriptor.TableOfContents;

					case ReferencePropertyId.TableOfContentsHtml:
						return ReferenceTableFieldDescriptor.TableOfContentsHtml;

					case ReferencePropertyId.TableOfContentsComplexity:
						return ReferenceTableFieldDescriptor.TableOfContentsComplexity;

					case ReferencePropertyId.TableOfContentsRtf:
						return ReferenceTableFieldDescriptor.TableOfContentsFormatted;

					case ReferencePropertyId.TableOfContentsSourceTextFormat:
						return ReferenceTableFieldDescriptor.TableOfContentsSourceTextFormat;

					case ReferencePropertyId.Tasks:
						return null;

					case ReferencePropertyId.TextLinks:
						return ReferenceTableFieldDescriptor.TextLinks;

					case ReferencePropertyId.Title:
						return ReferenceTableFieldDescriptor.Title;

					case ReferencePropertyId.TitleInOtherLanguages:
						return ReferenceTableFieldDescriptor.TitleInOtherLanguages;

					case ReferencePropertyId.TitleSupplement:
						return ReferenceTableFieldDescriptor.TitleSupplement;

					case ReferencePropertyId.TitleSupplementTagged:
						return ReferenceTableFieldDescriptor.TitleSupplementTagged;

					case ReferencePropertyId.TitleTagged:
						return ReferenceTableFieldDescriptor.TitleTagged;

					case ReferencePropertyId.Translators:
						return null;

					case ReferencePropertyId.TranslatedTitle:
						return ReferenceTableFieldDescriptor.TranslatedTitle;

					case ReferencePropertyId.UniformTitle:
						return ReferenceTableFieldDescriptor.UniformTitle;

					case ReferencePropertyId.Volume:
						return ReferenceTableFieldDescriptor.Volume;

					case ReferencePropertyId.Year:
						return ReferenceTableFieldDescriptor.Year;

					case ReferencePropertyId.YearResolved:
						return null;

					default:
						// Any id value not named above throws, including a numeric value outside
						// the declared cases. A newly added ReferencePropertyId must get a case
						// here, even if it only returns null.
						throw new NotImplementedException("Which ReferencePropertyId has been forgotten here?");
				}
			}
		}
		/// <summary>
		/// Translates the property into the ReferenceTypeCoreFieldId it represents, collapsing
		/// tagged variants onto their plain field and returning None for properties that have no
		/// core field. Unlike the overrides, this member is specific to reference descriptors.
		/// </summary>
		public ReferenceTypeCoreFieldId CoreFieldId
		{
			get
			{
				switch (PropertyId)
				{
					// Each case here returns the core field of the same name; only the tagged
					// title variants below share a result with another id.
					case ReferencePropertyId.AccessDate:
						return ReferenceTypeCoreFieldId.AccessDate;

					case ReferencePropertyId.Authors:
						return ReferenceTypeCoreFieldId.Authors;

					case ReferencePropertyId.Collaborators:
						return ReferenceTypeCoreFieldId.Collaborators;

					case ReferencePropertyId.Date:
						return ReferenceTypeCoreFieldId.Date;

					case ReferencePropertyId.Date2:
						return ReferenceTypeCoreFieldId.Date2;

					case ReferencePropertyId.Edition:
						return ReferenceTypeCoreFieldId.Edition;

					case ReferencePropertyId.Editors:
						return ReferenceTypeCoreFieldId.Editors;

					case ReferencePropertyId.Organizations:
						return ReferenceTypeCoreFieldId.Organizations;

					case ReferencePropertyId.Isbn:
						return ReferenceTypeCoreFieldId.Isbn;

					case ReferencePropertyId.Periodical:
						return ReferenceTypeCoreFieldId.Periodical;

					case ReferencePropertyId.Number:
						return ReferenceTypeCoreFieldId.Number;

					case ReferencePropertyId.NumberOfVolumes:
						return ReferenceTypeCoreFieldId.NumberOfVolumes;

					case ReferencePropertyId.OnlineAddress:
						return ReferenceTypeCoreFieldId.OnlineAddress;

					case ReferencePropertyId.PageRange:
						return ReferenceTypeCoreFieldId.PageRange;

					case ReferencePropertyId.ParentReference:
						return ReferenceTypeCoreFieldId.ParentReference;

					case ReferencePropertyId.PlaceOfPublication:
						return ReferenceTypeCoreFieldId.PlaceOfPublication;

					case ReferencePropertyId.Publishers:
						return ReferenceTypeCoreFieldId.Publishers;

					case ReferencePropertyId.SeriesTitle:
						return ReferenceTypeCoreFieldId.SeriesTitle;

					case ReferencePropertyId.SpecificField1:
						return ReferenceTypeCoreFieldId.SpecificField1;

					case ReferencePropertyId.SpecificField2:
						return ReferenceTypeCoreFieldId.SpecificField2;

					case ReferencePropertyId.SpecificField3:
						return ReferenceTypeCoreFieldId.SpecificField3;

					case ReferencePropertyId.SpecificField4:
						return ReferenceTypeCoreFieldId.SpecificField4;

					case ReferencePropertyId.SpecificField5:
						return ReferenceTypeCoreFieldId.SpecificField5;

					case ReferencePropertyId.SpecificField6:
						return ReferenceTypeCoreFieldId.SpecificField6;

					case ReferencePropertyId.SpecificField7:
						return ReferenceTypeCoreFieldId.SpecificField7;

					case ReferencePropertyId.StorageMedium:
						return ReferenceTypeCoreFieldId.StorageMedium;

					// Title and TitleTagged both report Title, so code keyed on the core field
					// treats the plain and tagged forms as one field; Subtitle and TitleSupplement
					// follow the same pattern.
					case ReferencePropertyId.Title:
					case ReferencePropertyId.TitleTagged:
						return ReferenceTypeCoreFieldId.Title;

					case ReferencePropertyId.Subtitle:
					case ReferencePropertyId.SubtitleTagged:
						return ReferenceTypeCoreFieldId.Subtitle;

					case ReferencePropertyId.TitleSupplement:
					case ReferencePropertyId.TitleSupplementTagged:
						return ReferenceTypeCoreFieldId.TitleSupplement;

					case ReferencePropertyId.Volume:
						return ReferenceTypeCoreFieldId.Volume;

					case ReferencePropertyId.Year:
						return ReferenceTypeCoreFieldId.Year;

					default:
						// Everything unlisted, such as Abstract, CitationKey, Doi, Keywords or the
						// custom fields, has no core field and gets None instead of an error.
						return ReferenceTypeCoreFieldId.None;
				}
			}
		}
		/// <summary>
		/// Returns the CLR type of the property's value. Collections, enums, value objects and
		/// related entities are named explicitly. The default applies a numeric threshold before
		/// deferring to the shared entity descriptor, so it never throws on its own.
		/// </summary>
		public override Type DataType
		{
			get
			{
				switch (PropertyId)
				{
					case ReferencePropertyId.Authors:
					case ReferencePropertyId.Collaborators:
					case ReferencePropertyId.Editors:
					case ReferencePropertyId.Organizations:
					case ReferencePropertyId.OthersInvolved:
					case ReferencePropertyId.Translators:
						// The six single-role person lists share one collection type, while the
						// combined AuthorsOrEditorsOrOrganizations below uses
						// NotificationCollection<Person> instead.
						return typeof(ReferencePersonCollection);

					case ReferencePropertyId.AuthorsOrEditorsOrOrganizations:
						return typeof(NotificationCollection<Person>);

					case ReferencePropertyId.Categories:
						return typeof(ReferenceCategoryCollection);

					case ReferencePropertyId.ChildReferences:
						return typeof(ReferenceChildReferenceCollection);

					case ReferencePropertyId.CoverPath:
						// CoverPath is typed as a LinkedResource, not as a path string, even
						// though CorrespondingTableFieldDescriptor maps it to a CoverPath field.
						return typeof(LinkedResource);

					case ReferencePropertyId.AbstractSourceTextFormat:
					case ReferencePropertyId.EvaluationSourceTextFormat:
					case ReferencePropertyId.TableOfContentsSourceTextFormat:
						return typeof(TextFormat);

					case ReferencePropertyId.CitationKeyUpdateType:
					case ReferencePropertyId.ShortTitleUpdateType:
						return typeof(UpdateType);

					case ReferencePropertyId.FirstFootnoteCitationNumber:
					case ReferencePropertyId.IdentifyingLetter:
					case ReferencePropertyId.IndexInBibliography:
						// These three computed bibliography values are plain integers, and
						// CanSetValue reports each of them as read-only.
						return typeof(Int32);

					case ReferencePropertyId.AbstractComplexity:
					case ReferencePropertyId.EvaluationComplexity:
					case ReferencePropertyId.TableOfContentsComplexity:
						return typeof(ComplexityLevel);

					case ReferencePropertyId.HasLabel1:
					case ReferencePropertyId.HasLabel2:
						return typeof(Boolean);

					case ReferencePropertyId.Isbn:
						// Isbn, PageCount, PageRange, Periodical and SeriesTitle return dedicated
						// types, so consumers must not assume these properties hold strings.
						return typeof(Isbn);

					case ReferencePropertyId.Groups:
						return typeof(ReferenceGroupCollection);

					case ReferencePropertyId.Keywords:
						return typeof(ReferenceKeywordCollection);

					case ReferencePropertyId.Locations:
						return typeof(ReferenceLocationCollection);

					case ReferencePropertyId.PageCount:
						return typeof(PageCount);

					case ReferencePropertyId.PageRange:
						return typeof(PageRange);

					case ReferencePropertyId.ParentReference:
						return typeof(Reference);

					case ReferencePropertyId.Periodical:
						return typeof(Periodical);

					case ReferencePropertyId.Publishers:
						return typeof(ReferencePublisherCollection);

					case ReferencePropertyId.Quotations:
						return typeof(ReferenceQuotationCollection);

					case ReferencePropertyId.QuotationsFiltered:
						return typeof(NotificationCollection<KnowledgeItem>);

					case ReferencePropertyId.ReferenceType:
						return typeof(ReferenceType);

					case ReferencePropertyId.SeriesTitle:
						return typeof(SeriesTitle);

					case ReferencePropertyId.SeriesTitleEditors:
						// Delegating to the series-title descriptor keeps this type identical to
						// whatever SeriesTitlePropertyDescriptor.Editors reports, rather than
						// repeating it here.
						return SeriesTitlePropertyDescriptor.Editors.DataType;

					case ReferencePropertyId.StaticIds:
						// Typed as a sequence of Guid values, not a concrete collection.
						return typeof(IEnumerable<Guid>);

					case ReferencePropertyId.Tasks:
						return typeof(ReferenceReferenceTaskCollection);

					default:
						// This check runs before the fallback, so an id whose numeric value is 100
						// or more always yields string and never reaches the cast below. For
						// example, a value of 150 returns typeof(string), while an unlisted value
						// of 5 asks the shared service.
						if ((int)PropertyId >= 100)
						{
							return typeof(string);
						}
						// Below 100, unlisted ids such as CreatedOn or Title get their type from
						// the entity-wide descriptor under the same numeric value.
						return CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId).DataType;
				}
			}
		}
		/// <summary>
		/// Classes each property into a FieldElementType by what kind of content it holds: dates,
		/// numbers, persons, page ranges, addresses and so on. Any id not named falls back to Text.
		/// Not an override, so it exists only on reference descriptors.
		/// </summary>
		public FieldElementType FieldElementType
		{
			get
			{
				switch (PropertyId)
				{
					case ReferencePropertyId.CitationKey:
						return FieldElementType.CitationKey;

					case ReferencePropertyId.AccessDate:
					// YearResolved is grouped with the date fields even though it is read-only and
					// has no table field; OriginalPublication is also treated as a date here.
					case ReferencePropertyId.Date:
					case ReferencePropertyId.Date2:
					case ReferencePropertyId.OriginalPublication:
					case ReferencePropertyId.Year:
					case ReferencePropertyId.YearResolved:
						return FieldElementType.DateTime;

					case ReferencePropertyId.OnlineAddress:
						return FieldElementType.ElectronicAddress;

					case ReferencePropertyId.FirstFootnoteCitationNumber:
						return FieldElementType.FirstFootnoteCitationNumber;

					case ReferencePropertyId.IdentifyingLetter:
						return FieldElementType.IdentifyingLetter;

					case ReferencePropertyId.IndexInBibliography:
						return FieldElementType.IndexInBibliography;

					case ReferencePropertyId.Locations:
						return FieldElementType.Location;

					case ReferencePropertyId.Edition:
					// PageCount counts as a plain number, while PageRange and QuotationPageRange
					// each get their own element type below.
					case ReferencePropertyId.EditionNumberResolved:
					case ReferencePropertyId.Number:
					case ReferencePropertyId.NumberOfVolumes:
					case ReferencePropertyId.PageCount:
					case ReferencePropertyId.Volume:
						return FieldElementType.Number;

					case ReferencePropertyId.PageRange:
						return FieldElementType.PageRange;

					case ReferencePropertyId.Periodical:
						return FieldElementType.Periodical;

					case ReferencePropertyId.Authors:
					// The person class covers every person-valued id, including the combined
					// AuthorsOrEditorsOrOrganizations and SeriesTitleEditors, which DataType types
					// differently from the single-role lists.
					case ReferencePropertyId.AuthorsOrEditorsOrOrganizations:
					case ReferencePropertyId.Collaborators:
					case ReferencePropertyId.Editors:
					case ReferencePropertyId.Organizations:
					case ReferencePropertyId.OthersInvolved:
					case ReferencePropertyId.SeriesTitleEditors:
					case ReferencePropertyId.Translators:
						return FieldElementType.Person;

					case ReferencePropertyId.PlaceOfPublication:
						return FieldElementType.PlaceOfPublication;

					case ReferencePropertyId.QuotationPageRange:
						// QuotationPageRange gets its own element type, distinct from the
						// reference's own PageRange.
						return FieldElementType.QuotationPageRange;

					case ReferencePropertyId.SeriesTitle:
						return FieldElementType.SeriesTitle;

					default:
						// Titles, abstracts, notes, Isbn, Doi, the custom and specific fields and
						// any id not named above are all treated as text.
						return FieldElementType.Text;
				}
			}
		}
	}
}
