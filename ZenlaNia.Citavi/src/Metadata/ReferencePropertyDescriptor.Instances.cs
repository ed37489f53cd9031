/*
 * Defines the shared descriptor instances for reference properties, one static readonly field per
 * listed ReferencePropertyId, and the object-typed interface members that let callers holding
 * plain objects reach the typed Reference overloads. Those explicit implementations cast the
 * incoming object to Reference and forward to the typed methods. The async string path resolves
 * creator and modifier names itself and leaves every other property to the synchronous formatter.
 * Serialization writes only the component type name and property id and redirects to a helper
 * type, so a descriptor travels as an identity rather than as state. Private static
 * NumberStringComparer instances with number-extraction settings are held at class level and
 * shared by every descriptor.
 */
using System;
using System.Data;
using System.Globalization;
using System.Resources;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.Metadata;

public sealed partial class ReferencePropertyDescriptor : CitaviPropertyDescriptor<Reference>, ICitaviPropertyDescriptorInternal, ICitaviPropertyDescriptor, ISerializable
{
    #region Static Properties

    /// <summary>
    /// Each field wraps exactly one ReferencePropertyId value and is created once, during static
    /// initialization of the class, so every use of a given descriptor such as Title refers to the
    /// same object; a new property needs a new field here with its matching id.
    /// </summary>
    public static readonly ReferencePropertyDescriptor Id = new(ReferencePropertyId.Id);

    /// <summary>
    /// CreatedBy is one of the two ids that GetValueAsStringAsync handles itself, by awaiting the
    /// reference's created information instead of calling GetValueAsString.
    /// </summary>
    public static readonly ReferencePropertyDescriptor CreatedBy = new(ReferencePropertyId.CreatedBy);

    public static readonly ReferencePropertyDescriptor CreatedOn = new(ReferencePropertyId.CreatedOn);

    public static readonly ReferencePropertyDescriptor EntityLinks = new(ReferencePropertyId.EntityLinks);

    public static readonly ReferencePropertyDescriptor FullName = new(ReferencePropertyId.FullName);

    public static readonly ReferencePropertyDescriptor IsBound = new(ReferencePropertyId.IsBound);

    /// <summary>
    /// ModifiedBy is the other id with its own branch in the async string path below, so changes to
    /// how either name is produced should cover both branches.
    /// </summary>
    public static readonly ReferencePropertyDescriptor ModifiedBy = new(ReferencePropertyId.ModifiedBy);

    public static readonly ReferencePropertyDescriptor ModifiedOn = new(ReferencePropertyId.ModifiedOn);

    public static readonly ReferencePropertyDescriptor Project = new(ReferencePropertyId.Project);

    public static readonly ReferencePropertyDescriptor Abstract = new(ReferencePropertyId.Abstract);

    public static readonly ReferencePropertyDescriptor AbstractHtml = new(ReferencePropertyId.AbstractHtml);

    public static readonly ReferencePropertyDescriptor AbstractComplexity = new(ReferencePropertyId.AbstractComplexity);

    public static readonly ReferencePropertyDescriptor AbstractRtf = new(ReferencePropertyId.AbstractRtf);

    public static readonly ReferencePropertyDescriptor AbstractSourceTextFormat = new(ReferencePropertyId.AbstractSourceTextFormat);

    public static readonly ReferencePropertyDescriptor AccessDate = new(ReferencePropertyId.AccessDate);

    public static readonly ReferencePropertyDescriptor Additions = new(ReferencePropertyId.Additions);

    public static readonly ReferencePropertyDescriptor Affiliation = new(ReferencePropertyId.Affiliation);

    public static readonly ReferencePropertyDescriptor ArxivId = new(ReferencePropertyId.ArxivId);

    public static readonly ReferencePropertyDescriptor Authors = new(ReferencePropertyId.Authors);

    public static readonly ReferencePropertyDescriptor AuthorsOrEditorsOrOrganizations = new(ReferencePropertyId.AuthorsOrEditorsOrOrganizations);

    public static readonly ReferencePropertyDescriptor BibTeXKey = new(ReferencePropertyId.BibTeXKey);

    public static readonly ReferencePropertyDescriptor Categories = new(ReferencePropertyId.Categories);

    public static readonly ReferencePropertyDescriptor ChildReferences = new(ReferencePropertyId.ChildReferences);

    public static readonly ReferencePropertyDescriptor CitationKey = new(ReferencePropertyId.CitationKey);

    public static readonly ReferencePropertyDescriptor CitationKeyUpdateType = new(ReferencePropertyId.CitationKeyUpdateType);

    public static readonly ReferencePropertyDescriptor Collaborators = new(ReferencePropertyId.Collaborators);

    public static readonly ReferencePropertyDescriptor CoverPath = new(ReferencePropertyId.CoverPath);

    public static readonly ReferencePropertyDescriptor CustomField1 = new(ReferencePropertyId.CustomField1);

    public static readonly ReferencePropertyDescriptor CustomField2 = new(ReferencePropertyId.CustomField2);

    public static readonly ReferencePropertyDescriptor CustomField3 = new(ReferencePropertyId.CustomField3);

    public static readonly ReferencePropertyDescriptor CustomField4 = new(ReferencePropertyId.CustomField4);

    public static readonly ReferencePropertyDescriptor CustomField5 = new(ReferencePropertyId.CustomField5);

    public static readonly ReferencePropertyDescriptor CustomField6 = new(ReferencePropertyId.CustomField6);

    public static readonly ReferencePropertyDescriptor CustomField7 = new(ReferencePropertyId.CustomField7);

    public static readonly ReferencePropertyDescriptor CustomField8 = new(ReferencePropertyId.CustomField8);

    public static readonly ReferencePropertyDescriptor CustomField9 = new(ReferencePropertyId.CustomField9);

    public static readonly ReferencePropertyDescriptor Date = new(ReferencePropertyId.Date);

    public static readonly ReferencePropertyDescriptor Date2 = new(ReferencePropertyId.Date2);

    public static readonly ReferencePropertyDescriptor DateForSorting = new(ReferencePropertyId.DateForSorting);

    public static readonly ReferencePropertyDescriptor Doi = new(ReferencePropertyId.Doi);

    public static readonly ReferencePropertyDescriptor Edition = new(ReferencePropertyId.Edition);

    public static readonly ReferencePropertyDescriptor EditionNumberResolved = new(ReferencePropertyId.EditionNumberResolved);

    public static readonly ReferencePropertyDescriptor Editors = new(ReferencePropertyId.Editors);

    public static readonly ReferencePropertyDescriptor Evaluation = new(ReferencePropertyId.Evaluation);

    public static readonly ReferencePropertyDescriptor EvaluationHtml = new(ReferencePropertyId.EvaluationHtml);

    public static readonly ReferencePropertyDescriptor EvaluationComplexity = new(ReferencePropertyId.EvaluationComplexity);

    public static readonly ReferencePropertyDescriptor EvaluationRtf = new(ReferencePropertyId.EvaluationRtf);

    public static readonly ReferencePropertyDescriptor EvaluationSourceTextFormat = new(ReferencePropertyId.EvaluationSourceTextFormat);

    public static readonly ReferencePropertyDescriptor FirstFootnoteCitationNumber = new(ReferencePropertyId.FirstFootnoteCitationNumber);

    public static readonly ReferencePropertyDescriptor FormattedReference = new(ReferencePropertyId.FormattedReference);

    public static readonly ReferencePropertyDescriptor Groups = new(ReferencePropertyId.Groups);

    public static readonly ReferencePropertyDescriptor HasLabel1 = new(ReferencePropertyId.HasLabel1);

    public static readonly ReferencePropertyDescriptor HasLabel2 = new(ReferencePropertyId.HasLabel2);

    public static readonly ReferencePropertyDescriptor IdentifyingLetter = new(ReferencePropertyId.IdentifyingLetter);

    public static readonly ReferencePropertyDescriptor IndexInBibliography = new(ReferencePropertyId.IndexInBibliography);

    public static readonly ReferencePropertyDescriptor Isbn = new(ReferencePropertyId.Isbn);

    public static readonly ReferencePropertyDescriptor Keywords = new(ReferencePropertyId.Keywords);

    public static readonly ReferencePropertyDescriptor Language = new(ReferencePropertyId.Language);

    public static readonly ReferencePropertyDescriptor LanguageCode = new(ReferencePropertyId.LanguageCode);

    public static readonly ReferencePropertyDescriptor Locations = new(ReferencePropertyId.Locations);

    public static readonly ReferencePropertyDescriptor Notes = new(ReferencePropertyId.Notes);

    public static readonly ReferencePropertyDescriptor Number = new(ReferencePropertyId.Number);

    public static readonly ReferencePropertyDescriptor NumberOfVolumes = new(ReferencePropertyId.NumberOfVolumes);

    public static readonly ReferencePropertyDescriptor OnlineAddress = new(ReferencePropertyId.OnlineAddress);

    public static readonly ReferencePropertyDescriptor Organizations = new(ReferencePropertyId.Organizations);

    public static readonly ReferencePropertyDescriptor OriginalCheckedBy = new(ReferencePropertyId.OriginalCheckedBy);

    public static readonly ReferencePropertyDescriptor OriginalPublication = new(ReferencePropertyId.OriginalPublication);

    public static readonly ReferencePropertyDescriptor OthersInvolved = new(ReferencePropertyId.OthersInvolved);

    public static readonly ReferencePropertyDescriptor PageCount = new(ReferencePropertyId.PageCount);

    public static readonly ReferencePropertyDescriptor PageRange = new(ReferencePropertyId.PageRange);

    public static readonly ReferencePropertyDescriptor ParallelTitle = new(ReferencePropertyId.ParallelTitle);

    public static readonly ReferencePropertyDescriptor ParentReference = new(ReferencePropertyId.ParentReference);

    public static readonly ReferencePropertyDescriptor Periodical = new(ReferencePropertyId.Periodical);

    public static readonly ReferencePropertyDescriptor PlaceOfPublication = new(ReferencePropertyId.PlaceOfPublication);

    public static readonly ReferencePropertyDescriptor PmcId = new(ReferencePropertyId.PmcId);

    public static readonly ReferencePropertyDescriptor Price = new(ReferencePropertyId.Price);

    public static readonly ReferencePropertyDescriptor Publishers = new(ReferencePropertyId.Publishers);

    public static readonly ReferencePropertyDescriptor PubMedId = new(ReferencePropertyId.PubMedId);

    public static readonly ReferencePropertyDescriptor QuotationPageRange = new(ReferencePropertyId.QuotationPageRange);

    public static readonly ReferencePropertyDescriptor Quotations = new(ReferencePropertyId.Quotations);

    public static readonly ReferencePropertyDescriptor QuotationsFiltered = new(ReferencePropertyId.QuotationsFiltered);

    public static readonly ReferencePropertyDescriptor Rating = new(ReferencePropertyId.Rating);

    public static readonly ReferencePropertyDescriptor ReferenceType = new(ReferencePropertyId.ReferenceType);

    public static readonly ReferencePropertyDescriptor SeriesTitle = new(ReferencePropertyId.SeriesTitle);

    public static readonly ReferencePropertyDescriptor SeriesTitleEditors = new(ReferencePropertyId.SeriesTitleEditors);

    public static readonly ReferencePropertyDescriptor ShortTitle = new(ReferencePropertyId.ShortTitle);

    public static readonly ReferencePropertyDescriptor ShortTitleUpdateType = new(ReferencePropertyId.ShortTitleUpdateType);

    public static readonly ReferencePropertyDescriptor SourceOfBibliographicInformation = new(ReferencePropertyId.SourceOfBibliographicInformation);

    public static readonly ReferencePropertyDescriptor SpecificField1 = new(ReferencePropertyId.SpecificField1);

    public static readonly ReferencePropertyDescriptor SpecificField2 = new(ReferencePropertyId.SpecificField2);

    public static readonly ReferencePropertyDescriptor SpecificField3 = new(ReferencePropertyId.SpecificField3);

    public static readonly ReferencePropertyDescriptor SpecificField4 = new(ReferencePropertyId.SpecificField4);

    public static readonly ReferencePropertyDescriptor SpecificField5 = new(ReferencePropertyId.SpecificField5);

    public static readonly ReferencePropertyDescriptor SpecificField6 = new(ReferencePropertyId.SpecificField6);

    public static readonly ReferencePropertyDescriptor SpecificField7 = new(ReferencePropertyId.SpecificField7);

    public static readonly ReferencePropertyDescriptor StaticIds = new(ReferencePropertyId.StaticIds);

    public static readonly ReferencePropertyDescriptor StorageMedium = new(ReferencePropertyId.StorageMedium);

    public static readonly ReferencePropertyDescriptor Subtitle = new(ReferencePropertyId.Subtitle);

    public static readonly ReferencePropertyDescriptor SubtitleTagged = new(ReferencePropertyId.SubtitleTagged);

    public static readonly ReferencePropertyDescriptor TableOfContents = new(ReferencePropertyId.TableOfContents);

    public static readonly ReferencePropertyDescriptor TableOfContentsHtml = new(ReferencePropertyId.TableOfContentsHtml);

    public static readonly ReferencePropertyDescriptor TableOfContentsComplexity = new(ReferencePropertyId.TableOfContentsComplexity);

    public static readonly ReferencePropertyDescriptor TableOfContentsRtf = new(ReferencePropertyId.TableOfContentsRtf);

    public static readonly ReferencePropertyDescriptor TableOfContentsSourceTextFormat = new(ReferencePropertyId.TableOfContentsSourceTextFormat);

    public static readonly ReferencePropertyDescriptor Tasks = new(ReferencePropertyId.Tasks);

    public static readonly ReferencePropertyDescriptor TextLinks = new(ReferencePropertyId.TextLinks);

    public static readonly ReferencePropertyDescriptor Title = new(ReferencePropertyId.Title);

    public static readonly ReferencePropertyDescriptor TitleInOtherLanguages = new(ReferencePropertyId.TitleInOtherLanguages);

    public static readonly ReferencePropertyDescriptor TitleSupplement = new(ReferencePropertyId.TitleSupplement);

    public static readonly ReferencePropertyDescriptor TitleSupplementTagged = new(ReferencePropertyId.TitleSupplementTagged);

    public static readonly ReferencePropertyDescriptor TitleTagged = new(ReferencePropertyId.TitleTagged);

    public static readonly ReferencePropertyDescriptor Translators = new(ReferencePropertyId.Translators);

    public static readonly ReferencePropertyDescriptor TranslatedTitle = new(ReferencePropertyId.TranslatedTitle);

    public static readonly ReferencePropertyDescriptor UniformTitle = new(ReferencePropertyId.UniformTitle);

    public static readonly ReferencePropertyDescriptor Volume = new(ReferencePropertyId.Volume);

    public static readonly ReferencePropertyDescriptor Year = new(ReferencePropertyId.Year);

    public static readonly ReferencePropertyDescriptor YearResolved = new(ReferencePropertyId.YearResolved);

    #endregion

    #region ICitaviPropertyDescriptor

    /// <summary>
    /// Uses as-casts, so a null argument or an argument that is not a Reference both reach the
    /// typed Compare as null, and no cast exception is raised here for a wrong type.
    /// </summary>
    int ICitaviPropertyDescriptor.Compare(object x, object y)
    {
        return Compare(x as Reference, y as Reference);
    }

    string ICitaviPropertyDescriptor.GetNameLocalized(object item, bool shortVersion)
    {
        var reference = item as Reference;
        // The test is on item rather than on the cast result. A non-null object of another type
        // therefore passes this line and reaches the next call as a null reference.
        if (item == null) return GetNameLocalized(shortVersion);
        // The explicit cast gives the null culture a static type, which fixes the overload the
        // compiler binds to.
        return GetNameLocalized(reference, shortVersion, (CultureInfo)null);
    }

    object ICitaviPropertyDescriptor.GetValue(object item)
    {
        var reference = item as Reference;
        // As in GetNameLocalized, only a null item returns null directly; a non-null item that is
        // not a Reference reaches the typed GetValue as null.
        if (item == null) return null;
        return GetValue(reference);
    }

    /// <summary>
    /// Unlike the synchronous members above, this returns an empty string both for null and for
    /// non-Reference items. For the creator and modifier ids, the name comes from FullName on the
    /// awaited result; every other property is formatted synchronously by GetValueAsString.
    /// </summary>
    async Task<string> ICitaviPropertyDescriptor.GetValueAsStringAsync(object item)
    {
        var reference = item as Reference;
        if (reference == null) return string.Empty;

        // These two checks must come before the general return, because their values need the
        // awaited call. If the awaited result is null, reading FullName throws
        // NullReferenceException.
        if (PropertyId == ReferencePropertyId.CreatedBy) return (await reference.GetCreatedAsync()).FullName;
        if (PropertyId == ReferencePropertyId.ModifiedBy) return (await reference.GetModifiedAsync()).FullName;

        return GetValueAsString(reference);
    }

    void ICitaviPropertyDescriptor.SetValue(object item, object value)
    {
        // This is a direct cast, so an item that is not a Reference throws InvalidCastException
        // here, while a null item passes through to the typed SetValue as null.
        SetValue((Reference)item, value);
    }

    #endregion

    #region ICitaviPropertyDescriptorInternal

    /// <summary>
    /// Mirrors CanSetValue: a descriptor whose value can be set reports true here, and a read-only
    /// one reports false.
    /// </summary>
    bool ICitaviPropertyDescriptorInternal.SetModifiedOnReset => CanSetValue;

    /// <summary>
    /// Exposes the class's own CorrespondingTableFieldDescriptor through the internal interface
    /// without change.
    /// </summary>
    ITableFieldDescriptor ICitaviPropertyDescriptorInternal.CorrespondingTableFieldDescriptor => CorrespondingTableFieldDescriptor;

    #endregion

    #region ISerializable

    /// <summary>
    /// Writes nothing but the descriptor's identity. SetType makes the formatter create
    /// ReferencePropertyDescriptorSerializationHelper during deserialization instead of this sealed
    /// class, and that helper receives only the two values added below.
    /// </summary>
    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.SetType(typeof(ReferencePropertyDescriptorSerializationHelper));
        // Stores the short type Name, not an assembly-qualified name. The key strings must match
        // the ones the helper reads, so renaming either key breaks streams that were written
        // earlier.
        info.AddValue("_componentType", ComponentType.Name);
        info.AddValue("_propertyId", PropertyId);
    }

    #endregion

    #region Private static Fields
    /// <summary>
    /// Static field initializers in one file run in textual order, so these comparers are still
    /// null while the descriptor fields above are being constructed; nothing run during that
    /// construction may read them. This comparer and _priceComparer carry identical settings but
    /// are separate objects, so either one can be retuned without touching the other.
    /// </summary>
    private static NumberStringComparer _customFieldNumberComparer = new()
    {
        CompareMode = NumberStringCompareMode.ByNumbersExtractedFromString
    };
    /// <summary>
    /// Uses the same single setting as the custom field comparer: comparison by numbers extracted
    /// from the string, with every other option left at the type's default.
    /// </summary>
    private static NumberStringComparer _priceComparer = new()
    {
        CompareMode = NumberStringCompareMode.ByNumbersExtractedFromString,
    };

    /// <summary>
    /// On top of number extraction, this enables UseAbsoluteNumbersOnly, TreatEmptyAsOne and
    /// RomanNumberMatchType.ExactMatch. These three settings are the whole difference from the
    /// custom field and price comparers.
    /// </summary>
    private static NumberStringComparer _volumeComparer = new()
    {
        CompareMode = NumberStringCompareMode.ByNumbersExtractedFromString,
        UseAbsoluteNumbersOnly = true,
        TreatEmptyAsOne = true,
        RomanNumberMatchType = RomanNumberMatchType.ExactMatch
    };


    /// <summary>
    /// Matches _volumeComparer except that TreatEmptyAsOne is not set, so for this comparer that
    /// option keeps whatever default NumberStringComparer gives it.
    /// </summary>
    private static NumberStringComparer _volumeTableRowComparer = new()
    {
        CompareMode = NumberStringCompareMode.ByNumbersExtractedFromString,
        UseAbsoluteNumbersOnly = true,        
        RomanNumberMatchType = RomanNumberMatchType.ExactMatch
    };
    #endregion
}
