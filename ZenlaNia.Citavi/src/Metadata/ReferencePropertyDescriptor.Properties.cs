/*
 * Sorts each reference property, identified by the ReferencePropertyId value this descriptor
 * wraps, into groups: help topics, citation field groups, sorting and key-definition sets,
 * collection shapes and person roles. Every member here is a read-only property that switches on
 * PropertyId each time it is read. Each returns a fixed answer for the ids it lists and a default
 * for all others, and nothing is cached. IsCoreField also reads CoreFieldId, and IsPartOfKey reads
 * nothing at all. The switches are independent, so a new ReferencePropertyId takes the default in
 * every switch that does not list it. Only PersonRole can fail; it throws for ids that have no
 * person role.
 */
using System;
using System.Runtime.Serialization;

namespace ZenlaNia.Citavi.Metadata
{
    /// <summary>
    ///     Represents a descriptor for a reference metadata property.
    /// </summary>
    public sealed partial class ReferencePropertyDescriptor : CitaviPropertyDescriptor<Reference>, ICitaviPropertyDescriptorInternal, ISerializable, IEquatable<ReferencePropertyDescriptor>
    {
        #region Properties

        /// <summary>
        /// Maps each property id to the help topic shown for it. Several ids share one topic: the
        /// Rtf and Tagged variants resolve to their plain field, QuotationsFiltered to Quotations,
        /// and Rating to Evaluation. Any id that is not listed returns HelpContext.None instead of
        /// throwing, so the result can be read for every descriptor. Groups, ReferenceType,
        /// CreatedOn, ModifiedOn, Id, YearResolved and AuthorsOrEditorsOrOrganizations are examples
        /// of such ids.
        /// </summary>
        public HelpContext HelpContext
        {
            get
            {
                // Each case returns at once, so the order of the cases has no effect on the
                // result. C# rejects a duplicate case label, so each id can lead to only one
                // topic.
                switch (PropertyId)
                {
                    // AbstractRtf has no topic of its own and falls through to the Abstract topic.
                    // Quotations, Evaluation and the three Tagged title fields are grouped the
                    // same way further down.
                    case ReferencePropertyId.Abstract:
                    case ReferencePropertyId.AbstractRtf:
                        return HelpContext.Abstract;

                    case ReferencePropertyId.AccessDate:
                        return HelpContext.AccessDate;

                    case ReferencePropertyId.Additions:
                        return HelpContext.Additions;

                    case ReferencePropertyId.Affiliation:
                        return HelpContext.Affiliation;

                    case ReferencePropertyId.ArxivId:
                        return HelpContext.ArxivId;

                    case ReferencePropertyId.Authors:
                        return HelpContext.Authors;

                    case ReferencePropertyId.BibTeXKey:
                        return HelpContext.BibTeXKey;

                    case ReferencePropertyId.Categories:
                        return HelpContext.Categories;

                    case ReferencePropertyId.CitationKey:
                        return HelpContext.CitationKey;

                    case ReferencePropertyId.Collaborators:
                        return HelpContext.Collaborators;

                    case ReferencePropertyId.CoverPath:
                        return HelpContext.CoverPath;

                    case ReferencePropertyId.CreatedBy:
                        return HelpContext.CreatedBy;

                    // Each of the nine custom fields has its own help topic with the same number.
                    // SpecificField1 to SpecificField7 are handled the same way further down.
                    case ReferencePropertyId.CustomField1:
                        return HelpContext.CustomField1;

                    case ReferencePropertyId.CustomField2:
                        return HelpContext.CustomField2;

                    case ReferencePropertyId.CustomField3:
                        return HelpContext.CustomField3;

                    case ReferencePropertyId.CustomField4:
                        return HelpContext.CustomField4;

                    case ReferencePropertyId.CustomField5:
                        return HelpContext.CustomField5;

                    case ReferencePropertyId.CustomField6:
                        return HelpContext.CustomField6;

                    case ReferencePropertyId.CustomField7:
                        return HelpContext.CustomField7;

                    case ReferencePropertyId.CustomField8:
                        return HelpContext.CustomField8;

                    case ReferencePropertyId.CustomField9:
                        return HelpContext.CustomField9;

                    case ReferencePropertyId.Date:
                        return HelpContext.Date;

                    case ReferencePropertyId.Date2:
                        return HelpContext.Date2;

                    case ReferencePropertyId.Doi:
                        return HelpContext.Doi;

                    case ReferencePropertyId.Edition:
                        return HelpContext.Edition;

                    case ReferencePropertyId.Editors:
                        return HelpContext.Editors;

                    case ReferencePropertyId.Isbn:
                        return HelpContext.Isbn;

                    case ReferencePropertyId.Keywords:
                        return HelpContext.Keywords;

                    case ReferencePropertyId.Language:
                        return HelpContext.Language;

                    // ModifiedBy and CreatedBy have topics, but their companions ModifiedOn and
                    // CreatedOn have no case and return None.
                    case ReferencePropertyId.ModifiedBy:
                        return HelpContext.ModifiedBy;

                    case ReferencePropertyId.Locations:
                        return HelpContext.Locations;

                    case ReferencePropertyId.Number:
                        return HelpContext.Number;

                    case ReferencePropertyId.NumberOfVolumes:
                        return HelpContext.NumberOfVolumes;

                    case ReferencePropertyId.Notes:
                        return HelpContext.Notes;

                    case ReferencePropertyId.OnlineAddress:
                        return HelpContext.OnlineAddress;

                    case ReferencePropertyId.Organizations:
                        return HelpContext.Organizations;

                    case ReferencePropertyId.OriginalCheckedBy:
                        return HelpContext.OriginalCheckedBy;

                    case ReferencePropertyId.OriginalPublication:
                        return HelpContext.OriginalPublication;

                    case ReferencePropertyId.OthersInvolved:
                        return HelpContext.OthersInvolved;

                    case ReferencePropertyId.PageCount:
                        return HelpContext.PageCount;

                    case ReferencePropertyId.PageRange:
                        return HelpContext.PageRange;

                    case ReferencePropertyId.ParallelTitle:
                        return HelpContext.ParallelTitle;

                    // ParentReference and SeriesTitle, which IsCitaviEntity marks as entities, get
                    // help topics. ReferenceType, the third entity id, has no case here.
                    case ReferencePropertyId.ParentReference:
                        return HelpContext.ParentReference;

                    case ReferencePropertyId.Periodical:
                        return HelpContext.Periodical;

                    case ReferencePropertyId.PlaceOfPublication:
                        return HelpContext.PlaceOfPublication;

                    case ReferencePropertyId.PmcId:
                        return HelpContext.PmcId;

                    case ReferencePropertyId.Price:
                        return HelpContext.Price;

                    case ReferencePropertyId.Publishers:
                        return HelpContext.Publishers;

                    case ReferencePropertyId.PubMedId:
                        return HelpContext.PubMedId;

                    // QuotationsFiltered has no topic of its own. It reaches the same topic as
                    // Quotations.
                    case ReferencePropertyId.Quotations:
                    case ReferencePropertyId.QuotationsFiltered:
                        return HelpContext.Quotations;

                    // Rating shares the Evaluation topic with both forms of Evaluation. Rating is
                    // also a sorting id in IsEndUserSorting, but it appears in no citation set.
                    case ReferencePropertyId.Evaluation:
                    case ReferencePropertyId.EvaluationRtf:
                    case ReferencePropertyId.Rating:
                        return HelpContext.Evaluation;

                    case ReferencePropertyId.TextLinks:
                        return HelpContext.TextLinks;

                    case ReferencePropertyId.SeriesTitle:
                        return HelpContext.SeriesTitle;

                    case ReferencePropertyId.ShortTitle:
                        return HelpContext.ShortTitle;

                    case ReferencePropertyId.SourceOfBibliographicInformation:
                        return HelpContext.SourceOfBibliographicInformation;

                    case ReferencePropertyId.SpecificField1:
                        return HelpContext.SpecificField1;

                    case ReferencePropertyId.SpecificField2:
                        return HelpContext.SpecificField2;

                    case ReferencePropertyId.SpecificField3:
                        return HelpContext.SpecificField3;

                    case ReferencePropertyId.SpecificField4:
                        return HelpContext.SpecificField4;

                    case ReferencePropertyId.SpecificField5:
                        return HelpContext.SpecificField5;

                    case ReferencePropertyId.SpecificField6:
                        return HelpContext.SpecificField6;

                    case ReferencePropertyId.SpecificField7:
                        return HelpContext.SpecificField7;

                    case ReferencePropertyId.StorageMedium:
                        return HelpContext.StorageMedium;

                    // The Tagged variants of Subtitle, Title and TitleSupplement each resolve to
                    // the topic of their untagged field. These three Tagged ids are exactly the
                    // ones that IsCoreField excludes before it checks CoreFieldId.
                    case ReferencePropertyId.Subtitle:
                    case ReferencePropertyId.SubtitleTagged:
                        return HelpContext.Subtitle;

                    case ReferencePropertyId.TableOfContents:
                        return HelpContext.TableOfContents;

                    case ReferencePropertyId.Tasks:
                        return HelpContext.Tasks;

                    case ReferencePropertyId.Title:
                    case ReferencePropertyId.TitleTagged:
                        return HelpContext.Title;

                    case ReferencePropertyId.TitleInOtherLanguages:
                        return HelpContext.TitleInOtherLanguages;

                    case ReferencePropertyId.TitleSupplement:
                    case ReferencePropertyId.TitleSupplementTagged:
                        return HelpContext.TitleSupplement;

                    case ReferencePropertyId.Translators:
                        return HelpContext.Translators;

                    case ReferencePropertyId.TranslatedTitle:
                        return HelpContext.TranslatedTitle;

                    case ReferencePropertyId.UniformTitle:
                        return HelpContext.UniformTitle;

                    case ReferencePropertyId.Volume:
                        return HelpContext.Volume;

                    case ReferencePropertyId.Year:
                        return HelpContext.Year;

                    // This is the path for any id without a case, for example YearResolved,
                    // EditionNumberResolved, SeriesTitleEditors, Groups or the bibliography ids
                    // FirstFootnoteCitationNumber and IndexInBibliography. They all get None
                    // rather than an exception.
                    default:
                        return HelpContext.None;
                }
            }
        }

        /// <summary>
        ///     Gets a value indicating whether this ReferenceProperty is part of a generic Citavi key.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is part of a Citavi key; otherwise, <c>false</c>.
        /// </value>
        public bool IsPartOfKey
        {
            // Returns false for every property id without reading PropertyId, so no descriptor
            // reports itself as part of a key through this member. Key-related membership is kept
            // in IsKeyDefinition, which returns true for ids such as Id and Title while this
            // property stays false for them.
            get { return false; }
        }

        /// <summary>
        ///     Gets a value indicating whether this instance is an additional field.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is an additional field; otherwise, <c>false</c>.
        /// </value>
        public bool IsAdditionalField
        {
            get
            {
                // Marks the additional-field group: CreatedBy, ModifiedBy, Additions, all nine
                // custom fields, and secondary descriptive or identifier fields such as Language,
                // Notes, Price and PubMedId. CreatedOn, ModifiedOn, Title, Authors, the dates, Doi
                // and Isbn are not listed, so they return false.
                switch (PropertyId)
                {
                    case ReferencePropertyId.CreatedBy:
                    case ReferencePropertyId.ModifiedBy:
                    case ReferencePropertyId.Additions:
                    // The nine custom fields listed here are exactly the ids for which
                    // IsCustomField is true. So every custom field is an additional field, but
                    // most additional fields are not custom fields.
                    case ReferencePropertyId.CustomField1:
                    case ReferencePropertyId.CustomField2:
                    case ReferencePropertyId.CustomField3:
                    case ReferencePropertyId.CustomField4:
                    case ReferencePropertyId.CustomField5:
                    case ReferencePropertyId.CustomField6:
                    case ReferencePropertyId.CustomField7:
                    case ReferencePropertyId.CustomField8:
                    case ReferencePropertyId.CustomField9:
                    case ReferencePropertyId.Language:
                    case ReferencePropertyId.Notes:
                    case ReferencePropertyId.OriginalCheckedBy:
                    case ReferencePropertyId.OriginalPublication:
                    case ReferencePropertyId.OthersInvolved:
                    case ReferencePropertyId.PageCount:
                    case ReferencePropertyId.ParallelTitle:
                    case ReferencePropertyId.Price:
                    case ReferencePropertyId.PubMedId:
                    case ReferencePropertyId.SourceOfBibliographicInformation:
                    case ReferencePropertyId.TitleInOtherLanguages:
                    case ReferencePropertyId.TranslatedTitle:
                    case ReferencePropertyId.UniformTitle:
                    case ReferencePropertyId.Translators:
                    case ReferencePropertyId.Affiliation:
                    // ArxivId and PmcId are additional fields together with PubMedId. Doi and
                    // Isbn, the other identifier ids, have no case and return false.
                    case ReferencePropertyId.ArxivId:
                    case ReferencePropertyId.PmcId:
                        return true;

                    default:
                        return false;
                }
            }
        }

        /// <summary>
        ///     Gets a value indicating whether this instance is auto rename property.
        /// </summary>
        public bool IsAutoRenameProperty
        {
            get
            {
                // Returns true for a short set of ids: the combined
                // AuthorsOrEditorsOrOrganizations id, the nine custom fields, Periodical,
                // ShortTitle, Subtitle, Title and YearResolved. Authors, Editors, Organizations
                // and Year on their own are not listed. For example, Year gives false here while
                // YearResolved gives true.
                switch (PropertyId)
                {
                    case ReferencePropertyId.AuthorsOrEditorsOrOrganizations:
                    case ReferencePropertyId.CustomField1:
                    case ReferencePropertyId.CustomField2:
                    case ReferencePropertyId.CustomField3:
                    case ReferencePropertyId.CustomField4:
                    case ReferencePropertyId.CustomField5:
                    case ReferencePropertyId.CustomField6:
                    case ReferencePropertyId.CustomField7:
                    case ReferencePropertyId.CustomField8:
                    case ReferencePropertyId.CustomField9:
                    case ReferencePropertyId.Periodical:
                    case ReferencePropertyId.ShortTitle:
                    case ReferencePropertyId.Subtitle:
                    case ReferencePropertyId.Title:
                    case ReferencePropertyId.YearResolved:
                        return true;

                    default:
                        return false;
                }
            }
        }

        /// <summary>
        ///     Gets a value indicating whether this instance is citation core.
        /// </summary>
        public bool IsCitationCore
        {
            get
            {
                // This core citation set holds every id of IsCitationParentCore plus YearResolved;
                // that one id is the only difference between the two switches. Translators is also
                // true in IsCitationGeneral, so a property can be both core and general. No other
                // id here appears in the general set.
                switch (PropertyId)
                {
                    case ReferencePropertyId.AccessDate:
                    case ReferencePropertyId.Authors:
                    case ReferencePropertyId.AuthorsOrEditorsOrOrganizations:
                    case ReferencePropertyId.Collaborators:
                    case ReferencePropertyId.Date:
                    case ReferencePropertyId.Date2:
                    case ReferencePropertyId.Edition:
                    // EditionNumberResolved and, further down, SeriesTitleEditors count as core
                    // even though HelpContext gives them no topic of their own.
                    case ReferencePropertyId.EditionNumberResolved:
                    case ReferencePropertyId.Editors:
                    case ReferencePropertyId.Isbn:
                    case ReferencePropertyId.Number:
                    case ReferencePropertyId.NumberOfVolumes:
                    case ReferencePropertyId.OnlineAddress:
                    case ReferencePropertyId.Organizations:
                    case ReferencePropertyId.PageRange:
                    case ReferencePropertyId.Periodical:
                    case ReferencePropertyId.PlaceOfPublication:
                    case ReferencePropertyId.Publishers:
                    case ReferencePropertyId.SeriesTitle:
                    case ReferencePropertyId.SeriesTitleEditors:
                    case ReferencePropertyId.SpecificField1:
                    case ReferencePropertyId.SpecificField2:
                    case ReferencePropertyId.SpecificField3:
                    case ReferencePropertyId.SpecificField4:
                    case ReferencePropertyId.SpecificField5:
                    case ReferencePropertyId.SpecificField6:
                    case ReferencePropertyId.SpecificField7:
                    case ReferencePropertyId.StorageMedium:
                    case ReferencePropertyId.Subtitle:
                    case ReferencePropertyId.Title:
                    case ReferencePropertyId.TitleSupplement:
                    case ReferencePropertyId.Volume:
                    case ReferencePropertyId.Year:
                    // YearResolved is the one entry with no counterpart in IsCitationParentCore.
                    // For YearResolved this property is true and IsCitationParentCore is false,
                    // while Year is true in both.
                    case ReferencePropertyId.YearResolved:
                    case ReferencePropertyId.Translators:
                        return true;

                    default:
                        return false;
                }
            }
        }

        /// <summary>
        ///     Gets a value indicating whether this instance is citation general.
        /// </summary>
        public bool IsCitationGeneral
        {
            get
            {
                // The general citation set covers descriptive, organising and identifier fields
                // such as Abstract, Keywords, Categories, Doi, Notes and the nine custom fields.
                // It also lists FirstFootnoteCitationNumber, IdentifyingLetter,
                // IndexInBibliography and QuotationPageRange, which appear in no other switch in
                // this file. Apart from Translators, it shares no id with IsCitationCore.
                switch (PropertyId)
                {
                    case ReferencePropertyId.Abstract:
                    case ReferencePropertyId.Additions:
                    case ReferencePropertyId.BibTeXKey:
                    case ReferencePropertyId.Categories:
                    case ReferencePropertyId.CitationKey:
                    // Groups is a general field here and a many-to-many collection below. It has
                    // no help topic, so HelpContext returns None for it.
                    case ReferencePropertyId.Groups:
                    case ReferencePropertyId.CustomField1:
                    case ReferencePropertyId.CustomField2:
                    case ReferencePropertyId.CustomField3:
                    case ReferencePropertyId.CustomField4:
                    case ReferencePropertyId.CustomField5:
                    case ReferencePropertyId.CustomField6:
                    case ReferencePropertyId.CustomField7:
                    case ReferencePropertyId.CustomField8:
                    case ReferencePropertyId.CustomField9:
                    case ReferencePropertyId.Doi:
                    case ReferencePropertyId.Evaluation:
                    case ReferencePropertyId.FirstFootnoteCitationNumber:
                    case ReferencePropertyId.IdentifyingLetter:
                    case ReferencePropertyId.IndexInBibliography:
                    case ReferencePropertyId.Keywords:
                    case ReferencePropertyId.Language:
                    case ReferencePropertyId.Locations:
                    case ReferencePropertyId.Notes:
                    case ReferencePropertyId.OriginalCheckedBy:
                    case ReferencePropertyId.OriginalPublication:
                    case ReferencePropertyId.OthersInvolved:
                    case ReferencePropertyId.PageCount:
                    case ReferencePropertyId.ParallelTitle:
                    case ReferencePropertyId.Price:
                    case ReferencePropertyId.PubMedId:
                    case ReferencePropertyId.QuotationPageRange:
                    case ReferencePropertyId.ShortTitle:
                    case ReferencePropertyId.SourceOfBibliographicInformation:
                    case ReferencePropertyId.TableOfContents:
                    case ReferencePropertyId.Tasks:
                    case ReferencePropertyId.TextLinks:
                    case ReferencePropertyId.TitleInOtherLanguages:
                    case ReferencePropertyId.TranslatedTitle:
                    case ReferencePropertyId.UniformTitle:
                    // Translators is the single id this list shares with IsCitationCore and
                    // IsCitationParentCore.
                    case ReferencePropertyId.Translators:
                    case ReferencePropertyId.Affiliation:
                    case ReferencePropertyId.ArxivId:
                    case ReferencePropertyId.PmcId:
                        return true;

                    default:
                        return false;
                }
            }
        }

        /// <summary>
        ///     Gets a value indicating whether this instance is citation parent core.
        /// </summary>
        public bool IsCitationParentCore
        {
            get
            {
                // Matches IsCitationCore entry for entry, except that YearResolved is missing and
                // takes the default false. The Translators overlap with IsCitationGeneral is kept
                // here as well.
                switch (PropertyId)
                {
                    case ReferencePropertyId.AccessDate:
                    case ReferencePropertyId.Authors:
                    case ReferencePropertyId.AuthorsOrEditorsOrOrganizations:
                    case ReferencePropertyId.Collaborators:
                    case ReferencePropertyId.Date:
                    case ReferencePropertyId.Date2:
                    case ReferencePropertyId.Edition:
                    case ReferencePropertyId.EditionNumberResolved:
                    case ReferencePropertyId.Editors:
                    case ReferencePropertyId.Isbn:
                    case ReferencePropertyId.Number:
                    case ReferencePropertyId.NumberOfVolumes:
                    case ReferencePropertyId.OnlineAddress:
                    case ReferencePropertyId.Organizations:
                    case ReferencePropertyId.PageRange:
                    case ReferencePropertyId.Periodical:
                    case ReferencePropertyId.PlaceOfPublication:
                    case ReferencePropertyId.Publishers:
                    case ReferencePropertyId.SeriesTitle:
                    case ReferencePropertyId.SeriesTitleEditors:
                    case ReferencePropertyId.SpecificField1:
                    case ReferencePropertyId.SpecificField2:
                    case ReferencePropertyId.SpecificField3:
                    case ReferencePropertyId.SpecificField4:
                    case ReferencePropertyId.SpecificField5:
                    case ReferencePropertyId.SpecificField6:
                    case ReferencePropertyId.SpecificField7:
                    case ReferencePropertyId.StorageMedium:
                    case ReferencePropertyId.Subtitle:
                    case ReferencePropertyId.Title:
                    case ReferencePropertyId.TitleSupplement:
                    case ReferencePropertyId.Volume:
                    case ReferencePropertyId.Year:
                    case ReferencePropertyId.Translators:
                        return true;

                    default:
                        return false;
                }
            }
        }

        /// <summary>
        ///     Gets a value indicating whether this instance is a Citavi entity.
        /// </summary>
        public bool IsCitaviEntity
        {
            get
            {
                // Only ParentReference, ReferenceType and SeriesTitle return true. SeriesTitle is
                // the only one of the three that also belongs to the citation core sets.
                // ParentReference and ReferenceType appear instead in IsShortTitleDefinition and
                // IsEndUserSorting.
                switch (PropertyId)
                {
                    case ReferencePropertyId.ParentReference:
                    case ReferencePropertyId.ReferenceType:
                    case ReferencePropertyId.SeriesTitle:
                        return true;

                    default:
                        return false;
                }
            }
        }

        /// <summary>
        ///     Gets a value indicating whether this instance is a core field.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is a core field; otherwise, <c>false</c>.
        /// </value>
        public bool IsCoreField
        {
            get
            {
                switch (PropertyId)
                {
                    // The three Tagged ids are rejected first, so they report false whatever
                    // CoreFieldId holds for them.
                    case ReferencePropertyId.SubtitleTagged:
                    case ReferencePropertyId.TitleSupplementTagged:
                    case ReferencePropertyId.TitleTagged:
                        return false;

                    // Every other id is a core field exactly when CoreFieldId is non-zero, and
                    // zero means it is not a core field. For example, Title with a non-zero
                    // CoreFieldId gives true, while TitleTagged gives false before CoreFieldId is
                    // checked.
                    default:
                        return CoreFieldId != 0;
                }
            }
        }

        /// <summary>
        ///     Gets a value indicating whether this instance is a custom field.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is a custom field; otherwise, <c>false</c>.
        /// </value>
        public bool IsCustomField
        {
            get
            {
                // True only for CustomField1 through CustomField9. The same nine ids are also true
                // in IsAdditionalField, IsAutoRenameProperty, IsCitationGeneral, IsEndUserSorting
                // and IsKeyDefinition, and each has its own HelpContext topic. A further custom
                // field id therefore needs a case in each of those switches to behave like the
                // existing nine.
                switch (PropertyId)
                {
                    case ReferencePropertyId.CustomField1:
                    case ReferencePropertyId.CustomField2:
                    case ReferencePropertyId.CustomField3:
                    case ReferencePropertyId.CustomField4:
                    case ReferencePropertyId.CustomField5:
                    case ReferencePropertyId.CustomField6:
                    case ReferencePropertyId.CustomField7:
                    case ReferencePropertyId.CustomField8:
                    case ReferencePropertyId.CustomField9:
                        return true;

                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is an end user sorting candidate.
        /// </summary>
        public bool IsEndUserSorting
        {
            get
            {
                // The ids offered for end-user sorting. Unlike most other sets, it includes
                // CreatedOn, ModifiedOn, HasLabel1, HasLabel2, LanguageCode, Rating and
                // ReferenceType. Longer text and list fields such as Abstract, Notes, Keywords,
                // Categories, Quotations and Tasks are not listed and return false, and so do Year
                // and Edition.
                switch (PropertyId)
                {
                    case ReferencePropertyId.CreatedBy:
                    case ReferencePropertyId.CreatedOn:
                    case ReferencePropertyId.ModifiedBy:
                    case ReferencePropertyId.ModifiedOn:
                    case ReferencePropertyId.AccessDate:
                    case ReferencePropertyId.Authors:
                    case ReferencePropertyId.AuthorsOrEditorsOrOrganizations:
                    case ReferencePropertyId.BibTeXKey:
                    case ReferencePropertyId.CitationKey:
                    case ReferencePropertyId.Collaborators:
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
                    case ReferencePropertyId.Editors:
                    case ReferencePropertyId.HasLabel1:
                    case ReferencePropertyId.HasLabel2:
                    case ReferencePropertyId.Isbn:
                    case ReferencePropertyId.Language:
                    case ReferencePropertyId.LanguageCode:
                    case ReferencePropertyId.Locations:
                    case ReferencePropertyId.Number:
                    case ReferencePropertyId.NumberOfVolumes:
                    case ReferencePropertyId.OnlineAddress:
                    case ReferencePropertyId.Organizations:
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
                    case ReferencePropertyId.Rating:
                    case ReferencePropertyId.ReferenceType:
                    case ReferencePropertyId.SeriesTitle:
                    case ReferencePropertyId.ShortTitle:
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
                    case ReferencePropertyId.Title:
                    case ReferencePropertyId.TitleInOtherLanguages:
                    case ReferencePropertyId.TitleSupplement:
                    case ReferencePropertyId.TranslatedTitle:
                    case ReferencePropertyId.UniformTitle:
                    case ReferencePropertyId.Volume:
                    // YearResolved is listed while the plain Year is not; IsKeyDefinition and
                    // IsAutoRenameProperty make the same choice. IsShortTitleDefinition and
                    // IsCitationParentCore list Year instead, and IsCitationCore lists both.
                    case ReferencePropertyId.YearResolved:
                    case ReferencePropertyId.Translators:
                    case ReferencePropertyId.ArxivId:
                    case ReferencePropertyId.PmcId:
                        return true;

                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is an identifier for <see cref="Reference" /> ambiguity resolving.
        /// </summary>
        public bool IsIdentifierForReferenceAmbiguityResolving
        {
            get
            {
                // True for the person-list ids Authors, Collaborators, Editors, Organizations and
                // Translators, and for the combined AuthorsOrEditorsOrOrganizations. It is also
                // true for the title variants Title, ParallelTitle, TitleInOtherLanguages,
                // TranslatedTitle and UniformTitle, plus Periodical and CitationKey.
                // OthersInvolved has a PersonRole but is not listed, and dates, years and Subtitle
                // return false.
                switch (PropertyId)
                {
                    case ReferencePropertyId.Authors:
                    case ReferencePropertyId.AuthorsOrEditorsOrOrganizations:
                    case ReferencePropertyId.CitationKey:
                    case ReferencePropertyId.Collaborators:
                    case ReferencePropertyId.Editors:
                    case ReferencePropertyId.Organizations:
                    case ReferencePropertyId.ParallelTitle:
                    case ReferencePropertyId.Periodical:
                    case ReferencePropertyId.Title:
                    case ReferencePropertyId.TitleInOtherLanguages:
                    case ReferencePropertyId.TranslatedTitle:
                    case ReferencePropertyId.UniformTitle:
                    case ReferencePropertyId.Translators:
                        return true;

                    default:
                        return false;
                }
            }
        }

        /// <summary>
        ///     Gets a value indicating whether this instance is key definition.
        /// </summary>
        public bool IsKeyDefinition
        {
            get
            {
                // The ids accepted in a key definition. Id appears here and in no other switch in
                // this file. Even for these ids, IsPartOfKey stays false. Language,
                // OriginalPublication and PubMedId are listed although they are also additional
                // fields, and the other additional fields are not.
                switch (PropertyId)
                {
                    case ReferencePropertyId.Id:
                    case ReferencePropertyId.AccessDate:
                    case ReferencePropertyId.Authors:
                    case ReferencePropertyId.AuthorsOrEditorsOrOrganizations:
                    case ReferencePropertyId.Collaborators:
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
                    case ReferencePropertyId.Edition:
                    case ReferencePropertyId.Editors:
                    case ReferencePropertyId.Isbn:
                    case ReferencePropertyId.Language:
                    case ReferencePropertyId.Number:
                    case ReferencePropertyId.Organizations:
                    case ReferencePropertyId.OriginalPublication:
                    case ReferencePropertyId.PageRange:
                    case ReferencePropertyId.Periodical:
                    case ReferencePropertyId.PlaceOfPublication:
                    case ReferencePropertyId.Publishers:
                    case ReferencePropertyId.PubMedId:
                    case ReferencePropertyId.SeriesTitle:
                    case ReferencePropertyId.SpecificField1:
                    case ReferencePropertyId.SpecificField2:
                    case ReferencePropertyId.SpecificField3:
                    case ReferencePropertyId.SpecificField4:
                    case ReferencePropertyId.SpecificField5:
                    case ReferencePropertyId.SpecificField6:
                    case ReferencePropertyId.SpecificField7:
                    case ReferencePropertyId.Subtitle:
                    case ReferencePropertyId.Title:
                    case ReferencePropertyId.TitleSupplement:
                    case ReferencePropertyId.Volume:
                    case ReferencePropertyId.YearResolved:
                    case ReferencePropertyId.Translators:
                        return true;

                    default:
                        return false;
                }
            }
        }

        /// <summary>
        ///     Gets a value indicating whether this ReferencePropertyDescriptor is a one to many sub collection.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is a one to many sub collection; otherwise, <c>false</c>.
        /// </value>
        public bool IsOneToManySubCollection
        {
            get
            {
                // True for Locations, Quotations and Tasks. None of these is in
                // IsManyToManySubCollection, so the two collection flags never both return true
                // for the same id. QuotationsFiltered is not listed and reports false.
                switch (PropertyId)
                {
                    case ReferencePropertyId.Locations:
                    case ReferencePropertyId.Quotations:
                    case ReferencePropertyId.Tasks:
                        return true;

                    default:
                        return false;
                }
            }
        }

        /// <summary>
        ///     Gets a value indicating whether this ReferenceProperty defines a sub collection of a many to many relation.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is a many to many sub collection; otherwise, <c>false</c>.
        /// </value>
        public bool IsManyToManySubCollection
        {
            get
            {
                // Ten ids form many-to-many collections. Six of them (Authors, Collaborators,
                // Editors, Organizations, OthersInvolved, Translators) have a PersonRole.
                // Categories, Groups, Keywords and Publishers make PersonRole throw.
                // SeriesTitleEditors has a PersonRole but is not listed here, so it returns false.
                switch (PropertyId)
                {
                    case ReferencePropertyId.Authors:
                    case ReferencePropertyId.Categories:
                    case ReferencePropertyId.Collaborators:
                    case ReferencePropertyId.Groups:
                    case ReferencePropertyId.Editors:
                    case ReferencePropertyId.Keywords:
                    case ReferencePropertyId.Organizations:
                    case ReferencePropertyId.OthersInvolved:
                    case ReferencePropertyId.Publishers:
                    case ReferencePropertyId.Translators:
                        return true;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        ///     Gets a value indicating whether this instance is a default short title definition.
        /// </summary>
        public bool IsShortTitleDefinition
        {
            get
            {
                // The ids in the default short-title definition: Authors, Editors, Organizations,
                // Date, Year, Title, OriginalPublication, ParentReference and ReferenceType. Of
                // the specific fields, only the second and fourth are listed; SpecificField1, 3,
                // 5, 6 and 7 return false.
                switch (PropertyId)
                {
                    case ReferencePropertyId.Authors:
                    case ReferencePropertyId.Date:
                    case ReferencePropertyId.Editors:
                    case ReferencePropertyId.Organizations:
                    case ReferencePropertyId.OriginalPublication:
                    case ReferencePropertyId.ParentReference:
                    case ReferencePropertyId.ReferenceType:
                    case ReferencePropertyId.SpecificField2:
                    case ReferencePropertyId.SpecificField4:
                    case ReferencePropertyId.Title:
                    case ReferencePropertyId.Year:
                        return true;

                    default:
                        return false;
                }
            }
        }

        /// <summary>
        ///     Gets the person role.
        /// </summary>
        public PersonRole PersonRole
        {
            get
            {
                // Maps seven ids to a role. Each role name matches its id, except that
                // SeriesTitleEditors maps to the singular SeriesTitleEditor and the other plural
                // ids map to singular roles as well.
                switch (PropertyId)
                {
                    case ReferencePropertyId.Authors:
                        return PersonRole.Author;
                    case ReferencePropertyId.Collaborators:
                        return PersonRole.Collaborator;
                    case ReferencePropertyId.Editors:
                        return PersonRole.Editor;
                    case ReferencePropertyId.Organizations:
                        return PersonRole.Organization;
                    case ReferencePropertyId.OthersInvolved:
                        return PersonRole.OthersInvolved;
                    case ReferencePropertyId.SeriesTitleEditors:
                        return PersonRole.SeriesTitleEditor;
                    case ReferencePropertyId.Translators:
                        return PersonRole.Translator;
                    default:
                        // Any other id throws ArgumentException from the getter instead of
                        // returning a default, so this property can be read only for the seven ids
                        // above. string.Format puts the enum's name into the message. For example,
                        // reading it for Title gives: ReferenceProperty "Title" does not map to a
                        // PersonRole. Publishers is a many-to-many collection, yet it still throws
                        // here.
                        throw new ArgumentException(string.Format("ReferenceProperty \"{0}\" does not map to a PersonRole.",PropertyId));
                }
            }
        }

        /// <summary>
        ///     Gets the reference property id.
        /// </summary>
        public ReferencePropertyId PropertyId { get; private set; }

        /// <summary>
        /// Gets the wrapped <see cref="Enum" /> value.
        /// </summary>
        /// <value>
        /// The wrapped <see cref="Enum" /> value.
        /// </value>
        public override Enum PropertyEnum
        {
            // Exposes PropertyId through the Enum-typed member of the base class, so generic
            // descriptor code can read the id without knowing ReferencePropertyId. The value is
            // boxed on each read. Equals on two results compares enum type and value, while == on
            // the Enum references compares object identity.
            get
            {
                return PropertyId;
            }
        }

        #endregion
    }
}
