/*
 * Describes each column of the reference table with one shared descriptor instance per
 * ReferenceTableFieldId, giving its data type, SQL type, default value, export and virtual flags
 * and its matching property descriptor. For a single field, GetValueForDb turns a Reference's
 * in-memory state into a database value, SetValueFromDb writes a loaded value back into the
 * reference's private storage, and WillUpdate predicts whether that write would change anything.
 * GetTableFieldDescriptors lists the full field set or the fields of a named CloudProjectSubset,
 * and ShouldSerialize answers per-subset questions from those lists. ValueEquals compares two
 * references through their database values, and EntityEquals chains every field, the related
 * collections and the parent reference into a whole-reference comparison.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ZenlaNia.Citavi.Comparers;
using ZenlaNia.Citavi.Serialization;
using ComplexityLevel = ZenlaNia.WordProcessing.ComplexityLevel;

namespace ZenlaNia.Citavi.Metadata
{
  /// <summary>
  /// Every member switches on FieldId, and a field without a case falls back to the
  /// TableFieldDescriptor behaviour. The constructor is private, so within this code instances come
  /// only from the static readonly fields at the end of the class. Lookups by name, subset lists
  /// and the Contains checks in ShouldSerialize all hand out or compare those same instances.
  /// </summary>
  internal class ReferenceTableFieldDescriptor : TableFieldDescriptor, ITableFieldDescriptor<Reference>
  {
    /// <summary>
    /// The id goes to the base class and is also kept in the typed FieldId property, which all the
    /// per-field switches in this class read.
    /// </summary>
    private ReferenceTableFieldDescriptor(ReferenceTableFieldId fieldId) : base(fieldId)
      => FieldId = fieldId;

    #region overrides

    /// <summary>
    /// Maps a table column to the ReferencePropertyDescriptor for the same data. Most names match,
    /// but several differ: AbstractFormatted maps to AbstractRtf, EvaluationFormatted to
    /// EvaluationRtf, TableOfContentsFormatted to TableOfContentsRtf, PeriodicalID to Periodical,
    /// SeriesTitleID to SeriesTitle, and DOI, ISBN, PMCID, PubMedID and ArXivID map to mixed-case
    /// names. The explicit ITableFieldDescriptor implementation at the end of the class returns
    /// this value.
    /// </summary>
    public ReferencePropertyDescriptor CorrespondingPropertyDescriptor
    {
      get
      {
        switch (FieldId)
        {
          case ReferenceTableFieldId.Abstract:
            return ReferencePropertyDescriptor.Abstract;
          case ReferenceTableFieldId.AbstractHtml:
            return ReferencePropertyDescriptor.AbstractHtml;
          case ReferenceTableFieldId.AbstractFormatted:
            return ReferencePropertyDescriptor.AbstractRtf;
          case ReferenceTableFieldId.AbstractComplexity:
            return ReferencePropertyDescriptor.AbstractComplexity;
          case ReferenceTableFieldId.AbstractSourceTextFormat:
            return ReferencePropertyDescriptor.AbstractSourceTextFormat;
          case ReferenceTableFieldId.AccessDate:
            return ReferencePropertyDescriptor.AccessDate;
          case ReferenceTableFieldId.Additions:
            return ReferencePropertyDescriptor.Additions;
          case ReferenceTableFieldId.Affiliation:
            return ReferencePropertyDescriptor.Affiliation;
          case ReferenceTableFieldId.ArXivID:
            return ReferencePropertyDescriptor.ArxivId;
          case ReferenceTableFieldId.BibTeXKey:
            return ReferencePropertyDescriptor.BibTeXKey;
          case ReferenceTableFieldId.CitationKey:
            return ReferencePropertyDescriptor.CitationKey;
          case ReferenceTableFieldId.CitationKeyUpdateType:
            return ReferencePropertyDescriptor.CitationKeyUpdateType;
          case ReferenceTableFieldId.CoverPath:
            return ReferencePropertyDescriptor.CoverPath;
          case ReferenceTableFieldId.CreatedBy:
            return ReferencePropertyDescriptor.CreatedBy;
          case ReferenceTableFieldId.CreatedOn:
            return ReferencePropertyDescriptor.CreatedOn;
          case ReferenceTableFieldId.CustomField1:
            return ReferencePropertyDescriptor.CustomField1;
          case ReferenceTableFieldId.CustomField2:
            return ReferencePropertyDescriptor.CustomField2;
          case ReferenceTableFieldId.CustomField3:
            return ReferencePropertyDescriptor.CustomField3;
          case ReferenceTableFieldId.CustomField4:
            return ReferencePropertyDescriptor.CustomField4;
          case ReferenceTableFieldId.CustomField5:
            return ReferencePropertyDescriptor.CustomField5;
          case ReferenceTableFieldId.CustomField6:
            return ReferencePropertyDescriptor.CustomField6;
          case ReferenceTableFieldId.CustomField7:
            return ReferencePropertyDescriptor.CustomField7;
          case ReferenceTableFieldId.CustomField8:
            return ReferencePropertyDescriptor.CustomField8;
          case ReferenceTableFieldId.CustomField9:
            return ReferencePropertyDescriptor.CustomField9;
          case ReferenceTableFieldId.Date:
            return ReferencePropertyDescriptor.Date;
          case ReferenceTableFieldId.Date2:
            return ReferencePropertyDescriptor.Date2;
          // DateForSorting, NumberOfAttachments, PageRangeNumber, PageRangeNumeralSystem and
          // ReservedData have no matching property descriptor, so each returns the default value
          // of ReferencePropertyDescriptor.
          case ReferenceTableFieldId.DateForSorting:
            return default;
          case ReferenceTableFieldId.DOI:
            return ReferencePropertyDescriptor.Doi;
          case ReferenceTableFieldId.Edition:
            return ReferencePropertyDescriptor.Edition;
          case ReferenceTableFieldId.Evaluation:
            return ReferencePropertyDescriptor.Evaluation;
          case ReferenceTableFieldId.EvaluationHtml:
            return ReferencePropertyDescriptor.EvaluationHtml;
          case ReferenceTableFieldId.EvaluationFormatted:
            return ReferencePropertyDescriptor.EvaluationRtf;
          case ReferenceTableFieldId.EvaluationComplexity:
            return ReferencePropertyDescriptor.EvaluationComplexity;
          case ReferenceTableFieldId.EvaluationSourceTextFormat:
            return ReferencePropertyDescriptor.EvaluationSourceTextFormat;
          case ReferenceTableFieldId.HasLabel1:
            return ReferencePropertyDescriptor.HasLabel1;
          case ReferenceTableFieldId.HasLabel2:
            return ReferencePropertyDescriptor.HasLabel2;
          case ReferenceTableFieldId.ID:
            return ReferencePropertyDescriptor.Id;
          case ReferenceTableFieldId.ISBN:
            return ReferencePropertyDescriptor.Isbn;
          case ReferenceTableFieldId.Language:
            return ReferencePropertyDescriptor.Language;
          case ReferenceTableFieldId.LanguageCode:
            return ReferencePropertyDescriptor.LanguageCode;
          case ReferenceTableFieldId.ModifiedBy:
            return ReferencePropertyDescriptor.ModifiedBy;
          case ReferenceTableFieldId.ModifiedOn:
            return ReferencePropertyDescriptor.ModifiedOn;
          case ReferenceTableFieldId.Notes:
            return ReferencePropertyDescriptor.Notes;
          case ReferenceTableFieldId.Number:
            return ReferencePropertyDescriptor.Number;
          case ReferenceTableFieldId.NumberOfAttachments:
            return default;
          case ReferenceTableFieldId.NumberOfVolumes:
            return ReferencePropertyDescriptor.NumberOfVolumes;
          case ReferenceTableFieldId.OnlineAddress:
            return ReferencePropertyDescriptor.OnlineAddress;
          case ReferenceTableFieldId.OriginalCheckedBy:
            return ReferencePropertyDescriptor.OriginalCheckedBy;
          case ReferenceTableFieldId.OriginalPublication:
            return ReferencePropertyDescriptor.OriginalPublication;
          case ReferenceTableFieldId.PageCount:
            return ReferencePropertyDescriptor.PageCount;
          case ReferenceTableFieldId.PageRange:
            return ReferencePropertyDescriptor.PageRange;
          case ReferenceTableFieldId.PageRangeNumber:
            return default;
          case ReferenceTableFieldId.PageRangeNumeralSystem:
            return default;
          case ReferenceTableFieldId.ParallelTitle:
            return ReferencePropertyDescriptor.ParallelTitle;
          case ReferenceTableFieldId.PeriodicalID:
            return ReferencePropertyDescriptor.Periodical;
          case ReferenceTableFieldId.PlaceOfPublication:
            return ReferencePropertyDescriptor.PlaceOfPublication;
          case ReferenceTableFieldId.PMCID:
            return ReferencePropertyDescriptor.PmcId;
          case ReferenceTableFieldId.Price:
            return ReferencePropertyDescriptor.Price;
          case ReferenceTableFieldId.PubMedID:
            return ReferencePropertyDescriptor.PubMedId;
          case ReferenceTableFieldId.Rating:
            return ReferencePropertyDescriptor.Rating;
          case ReferenceTableFieldId.ReferenceType:
            return ReferencePropertyDescriptor.ReferenceType;
          case ReferenceTableFieldId.ReservedData:
            return default;
          case ReferenceTableFieldId.SeriesTitleID:
            return ReferencePropertyDescriptor.SeriesTitle;
          case ReferenceTableFieldId.ShortTitle:
            return ReferencePropertyDescriptor.ShortTitle;
          case ReferenceTableFieldId.ShortTitleUpdateType:
            return ReferencePropertyDescriptor.ShortTitleUpdateType;
          case ReferenceTableFieldId.SourceOfBibliographicInformation:
            return ReferencePropertyDescriptor.SourceOfBibliographicInformation;
          case ReferenceTableFieldId.SpecificField1:
            return ReferencePropertyDescriptor.SpecificField1;
          case ReferenceTableFieldId.SpecificField2:
            return ReferencePropertyDescriptor.SpecificField2;
          case ReferenceTableFieldId.SpecificField3:
            return ReferencePropertyDescriptor.SpecificField3;
          case ReferenceTableFieldId.SpecificField4:
            return ReferencePropertyDescriptor.SpecificField4;
          case ReferenceTableFieldId.SpecificField5:
            return ReferencePropertyDescriptor.SpecificField5;
          case ReferenceTableFieldId.SpecificField6:
            return ReferencePropertyDescriptor.SpecificField6;
          case ReferenceTableFieldId.SpecificField7:
            return ReferencePropertyDescriptor.SpecificField7;
          case ReferenceTableFieldId.StaticIDs:
            return ReferencePropertyDescriptor.StaticIds;
          case ReferenceTableFieldId.StorageMedium:
            return ReferencePropertyDescriptor.StorageMedium;
          case ReferenceTableFieldId.Subtitle:
            return ReferencePropertyDescriptor.Subtitle;
          case ReferenceTableFieldId.SubtitleTagged:
            return ReferencePropertyDescriptor.SubtitleTagged;
          case ReferenceTableFieldId.TableOfContents:
            return ReferencePropertyDescriptor.TableOfContents;
          case ReferenceTableFieldId.TableOfContentsFormatted:
            return ReferencePropertyDescriptor.TableOfContentsRtf;
          case ReferenceTableFieldId.TableOfContentsHtml:
            return ReferencePropertyDescriptor.TableOfContentsHtml;
          case ReferenceTableFieldId.TableOfContentsComplexity:
            return ReferencePropertyDescriptor.TableOfContentsComplexity;
          case ReferenceTableFieldId.TableOfContentsSourceTextFormat:
            return ReferencePropertyDescriptor.TableOfContentsSourceTextFormat;
          case ReferenceTableFieldId.TextLinks:
            return ReferencePropertyDescriptor.TextLinks;
          case ReferenceTableFieldId.Title:
            return ReferencePropertyDescriptor.Title;
          case ReferenceTableFieldId.TitleInOtherLanguages:
            return ReferencePropertyDescriptor.TitleInOtherLanguages;
          case ReferenceTableFieldId.TitleSupplement:
            return ReferencePropertyDescriptor.TitleSupplement;
          case ReferenceTableFieldId.TitleSupplementTagged:
            return ReferencePropertyDescriptor.TitleSupplementTagged;
          case ReferenceTableFieldId.TitleTagged:
            return ReferencePropertyDescriptor.TitleTagged;
          case ReferenceTableFieldId.TranslatedTitle:
            return ReferencePropertyDescriptor.TranslatedTitle;
          case ReferenceTableFieldId.UniformTitle:
            return ReferencePropertyDescriptor.UniformTitle;
          case ReferenceTableFieldId.Volume:
            return ReferencePropertyDescriptor.Volume;
          case ReferenceTableFieldId.Year:
            return ReferencePropertyDescriptor.Year;
          case ReferenceTableFieldId.YearResolved:
            return ReferencePropertyDescriptor.YearResolved;
          // Any id without a case here throws, so a new ReferenceTableFieldId needs its own
          // mapping in this switch.
          default:

            throw new NotImplementedException("Which ReferenceTableFieldId has been forgotten here?");
        }
      }
    }

    /// <summary>
    /// Sets the CLR type of each column. DateForSorting is a nullable DateTime and the two label
    /// flags are bool. Twelve enum-backed or counting columns are int, PeriodicalID and
    /// SeriesTitleID are Guid, and the remaining content columns are string. ID and the four
    /// creation and modification columns have no case here and take the type from the base class.
    /// </summary>
    public override Type DataType
    {
      get
      {
        switch (FieldId)
        {
          case ReferenceTableFieldId.DateForSorting:
            return typeof(DateTime?);
          case ReferenceTableFieldId.HasLabel1:
          case ReferenceTableFieldId.HasLabel2:
            return typeof(bool);
          case ReferenceTableFieldId.AbstractComplexity:
          case ReferenceTableFieldId.AbstractSourceTextFormat:
          case ReferenceTableFieldId.CitationKeyUpdateType:
          case ReferenceTableFieldId.EvaluationComplexity:
          case ReferenceTableFieldId.EvaluationSourceTextFormat:
          case ReferenceTableFieldId.NumberOfAttachments:
          case ReferenceTableFieldId.PageRangeNumber:
          case ReferenceTableFieldId.PageRangeNumeralSystem:
          case ReferenceTableFieldId.Rating:
          case ReferenceTableFieldId.ShortTitleUpdateType:
          case ReferenceTableFieldId.TableOfContentsComplexity:
          case ReferenceTableFieldId.TableOfContentsSourceTextFormat:
            return typeof(int);
          case ReferenceTableFieldId.Abstract:
          case ReferenceTableFieldId.AbstractFormatted:
          case ReferenceTableFieldId.AbstractHtml:
          case ReferenceTableFieldId.AccessDate:
          case ReferenceTableFieldId.Additions:
          case ReferenceTableFieldId.Affiliation:
          case ReferenceTableFieldId.ArXivID:
          case ReferenceTableFieldId.BibTeXKey:
          case ReferenceTableFieldId.CitationKey:
          case ReferenceTableFieldId.CoverPath:
          case ReferenceTableFieldId.CustomField1:
          case ReferenceTableFieldId.CustomField2:
          case ReferenceTableFieldId.CustomField3:
          case ReferenceTableFieldId.CustomField4:
          case ReferenceTableFieldId.CustomField5:
          case ReferenceTableFieldId.CustomField6:
          case ReferenceTableFieldId.CustomField7:
          case ReferenceTableFieldId.CustomField8:
          case ReferenceTableFieldId.CustomField9:
          case ReferenceTableFieldId.Date:
          case ReferenceTableFieldId.Date2:
          case ReferenceTableFieldId.DOI:
          case ReferenceTableFieldId.Edition:
          case ReferenceTableFieldId.Evaluation:
          case ReferenceTableFieldId.EvaluationFormatted:
          case ReferenceTableFieldId.EvaluationHtml:
          case ReferenceTableFieldId.ISBN:
          case ReferenceTableFieldId.Language:
          case ReferenceTableFieldId.LanguageCode:
          case ReferenceTableFieldId.Notes:
          case ReferenceTableFieldId.Number:
          case ReferenceTableFieldId.NumberOfVolumes:
          case ReferenceTableFieldId.OnlineAddress:
          case ReferenceTableFieldId.OriginalCheckedBy:
          case ReferenceTableFieldId.OriginalPublication:
          case ReferenceTableFieldId.PageCount:
          case ReferenceTableFieldId.PageRange:
          case ReferenceTableFieldId.ParallelTitle:
          case ReferenceTableFieldId.PlaceOfPublication:
          case ReferenceTableFieldId.PMCID:
          case ReferenceTableFieldId.Price:
          case ReferenceTableFieldId.PubMedID:
          case ReferenceTableFieldId.ReferenceType:
          case ReferenceTableFieldId.ReservedData:
          case ReferenceTableFieldId.ShortTitle:
          case ReferenceTableFieldId.SourceOfBibliographicInformation:
          case ReferenceTableFieldId.SpecificField1:
          case ReferenceTableFieldId.SpecificField2:
          case ReferenceTableFieldId.SpecificField3:
          case ReferenceTableFieldId.SpecificField4:
          case ReferenceTableFieldId.SpecificField5:
          case ReferenceTableFieldId.SpecificField6:
          case ReferenceTableFieldId.SpecificField7:
          case ReferenceTableFieldId.StorageMedium:
          case ReferenceTableFieldId.StaticIDs:
          case ReferenceTableFieldId.Subtitle:
          case ReferenceTableFieldId.SubtitleTagged:
          case ReferenceTableFieldId.TableOfContents:
          case ReferenceTableFieldId.TableOfContentsFormatted:
          case ReferenceTableFieldId.TableOfContentsHtml:
          case ReferenceTableFieldId.TextLinks:
          case ReferenceTableFieldId.Title:
          case ReferenceTableFieldId.TitleTagged:
          case ReferenceTableFieldId.TitleInOtherLanguages:
          case ReferenceTableFieldId.TitleSupplement:
          case ReferenceTableFieldId.TitleSupplementTagged:
          case ReferenceTableFieldId.TranslatedTitle:
          case ReferenceTableFieldId.UniformTitle:
          case ReferenceTableFieldId.Volume:
          case ReferenceTableFieldId.Year:
          case ReferenceTableFieldId.YearResolved:
            return typeof(string);
          // ValueEquals treats any Guid-typed field as equal. As a result, a difference in the
          // linked periodical or series title never makes two references unequal through these
          // columns.
          case ReferenceTableFieldId.PeriodicalID:
          case ReferenceTableFieldId.SeriesTitleID:
            return typeof(Guid);
        }
        // ID, CreatedBy, CreatedOn, ModifiedBy and ModifiedOn reach this line.
        return base.DataType;
      }
    }

    /// <summary>
    /// The three source-format columns default to 0 and every other column uses the base default.
    /// GetValueForDb treats a source format of 0 as having no stored formatting, so with that
    /// default it writes DBNull to the matching RTF and HTML columns.
    /// </summary>
    public override object DefaultValue
    {
      get
      {
        switch (FieldId)
        {
          case ReferenceTableFieldId.AbstractSourceTextFormat:
          case ReferenceTableFieldId.EvaluationSourceTextFormat:
          case ReferenceTableFieldId.TableOfContentsSourceTextFormat:
            return 0;
        }

        return base.DefaultValue;
      }
    }

    /// <summary>
    /// Assigned once in the constructor and never changed afterwards. Every switch in the class
    /// keys on this value.
    /// </summary>
    public ReferenceTableFieldId FieldId { get; private set; }

    /// <summary>
    /// Only the four creation and modification columns return true. ValueEquals skips them unless
    /// its options set CheckCreationAndModificationInfo, and IncludeInXmlExport gates them
    /// separately through WriteCreationAndModificationInfo.
    /// </summary>
    public override bool IsCreationOrModificationInfo
    {
      get
      {
        switch (FieldId)
        {
          case ReferenceTableFieldId.CreatedBy:
          case ReferenceTableFieldId.CreatedOn:
          case ReferenceTableFieldId.ModifiedBy:
          case ReferenceTableFieldId.ModifiedOn:
            return true;
        }
        return base.IsCreationOrModificationInfo;
      }
    }

    /// <summary>
    /// Only NumberOfAttachments is virtual here. ValueEquals reports a virtual field as equal
    /// without reading it, and the ReferenceCloudDbXml subset leaves virtual fields out. On load,
    /// SetValueFromDb still copies the number into DataContractNumberOfAttachments.
    /// </summary>
    public override bool IsVirtual
    {
      get
      {
        if (FieldId == ReferenceTableFieldId.NumberOfAttachments)
          return true;
        return base.IsVirtual;
      }
    }

    /// <summary>
    /// Ten small enum-backed columns are stored as TinyInt. NumberOfAttachments and PageRangeNumber
    /// are also int by DataType but are not listed, so they keep the SQL type of the base class.
    /// </summary>
    public override System.Data.SqlDbType SqlDbType
    {
      get
      {
        switch (FieldId)
        {
          case ReferenceTableFieldId.AbstractComplexity:
          case ReferenceTableFieldId.AbstractSourceTextFormat:
          case ReferenceTableFieldId.CitationKeyUpdateType:
          case ReferenceTableFieldId.EvaluationComplexity:
          case ReferenceTableFieldId.EvaluationSourceTextFormat:
          case ReferenceTableFieldId.PageRangeNumeralSystem:
          case ReferenceTableFieldId.Rating:
          case ReferenceTableFieldId.ShortTitleUpdateType:
          case ReferenceTableFieldId.TableOfContentsComplexity:
          case ReferenceTableFieldId.TableOfContentsSourceTextFormat:
            return System.Data.SqlDbType.TinyInt;
        }

        return base.SqlDbType;
      }
    }

    /// <summary>
    /// Only the page range is written as a CDATA section in XML export. Its value is the XML text
    /// produced by PageRange.ToXml in GetValueForDb.
    /// </summary>
    public override XmlExportType XmlExportType
    {
      get
      {
        if (FieldId == ReferenceTableFieldId.PageRange)
          return XmlExportType.CData;
        return base.XmlExportType;
      }
    }

    #endregion overrides

    #region static members

    /// <summary>
    /// Returns true if all table fields are same.
    /// </summary>
    public static bool EntityEquals(ZenlaNia.Citavi.Reference x, ZenlaNia.Citavi.Reference y)
      => EntityEquals(x, y, default(CheckReferenceDifferenceOptions));

    /// <summary>
    /// Returns true if all table fields are same considering the specified options.
    /// </summary>
    public static bool EntityEquals(ZenlaNia.Citavi.Reference x, ZenlaNia.Citavi.Reference y, CheckReferenceDifferenceOptions options)
    {
      // Two null references count as equal, while a null paired with a non-null reference counts
      // as a difference.
      if (x == null)
        return y == null;

      if (y == null)
        return false;

      // Table fields are checked first, creation and modification info only when the options ask
      // for it, in the order GetTableFieldDescriptors yields them. Each related collection follows,
      // then the parent reference. The first difference ends the check.
      foreach (var tableFieldDescriptor in GetTableFieldDescriptors(true))
      {
        // ValueEquals already returns true for the virtual field, the two Guid link columns and,
        // unless the options ask for them, the creation and modification columns. Passing true to
        // GetTableFieldDescriptors therefore only makes those four columns eligible for
        // comparison.
        if (!tableFieldDescriptor.ValueEquals(x, y, options))
          return false;
      }

      // Each related collection is compared with the EntityCollectionEquals of its own descriptor
      // type. Authors, Collaborators, Editors, Organizations, OthersInvolved and Translators all
      // use the person descriptor. The caller's options are not passed to these collection checks.
      if (!Metadata.LocationTableFieldDescriptor.EntityCollectionEquals(x.Locations, y.Locations))
        return false;

      if (!Metadata.PersonTableFieldDescriptor.EntityCollectionEquals(x.Authors, y.Authors))
        return false;

      if (!Metadata.CategoryTableFieldDescriptor.EntityCollectionEquals(x.Categories, y.Categories))
        return false;

      if (!Metadata.PersonTableFieldDescriptor.EntityCollectionEquals(x.Collaborators, y.Collaborators))
        return false;

      if (!Metadata.PersonTableFieldDescriptor.EntityCollectionEquals(x.Editors, y.Editors))
        return false;

      if (!Metadata.GroupTableFieldDescriptor.EntityCollectionEquals(x.Groups, y.Groups))
        return false;

      if (!Metadata.KeywordTableFieldDescriptor.EntityCollectionEquals(x.Keywords, y.Keywords))
        return false;

      if (!Metadata.PersonTableFieldDescriptor.EntityCollectionEquals(x.Organizations, y.Organizations))
        return false;

      if (!Metadata.PersonTableFieldDescriptor.EntityCollectionEquals(x.OthersInvolved, y.OthersInvolved))
        return false;

      if (!Metadata.PublisherTableFieldDescriptor.EntityCollectionEquals(x.Publishers, y.Publishers))
        return false;

      // The parent is compared by a recursive call through the two-argument overload, so the
      // parent chain is walked with default options whatever options the caller passed. The walk
      // ends when both parents are null.
      if (!Metadata.ReferenceTableFieldDescriptor.EntityEquals(x.ParentReference, y.ParentReference))
        return false;

      if (!Metadata.PersonTableFieldDescriptor.EntityCollectionEquals(x.Translators, y.Translators))
        return false;

      return true;
    }

    /// <summary>
    /// Forwards to the three-argument overload with default(CheckReferenceDifferenceOptions) as the
    /// options.
    /// </summary>
    public static bool EntityCollectionEquals(ICollection<ZenlaNia.Citavi.Reference> xs, ICollection<ZenlaNia.Citavi.Reference> ys)
      => EntityCollectionEquals(xs, ys, default(CheckReferenceDifferenceOptions));

    /// <summary>
    /// The comparison is positional: both collections need the same count and the same EntityEquals
    /// result at each index. For example, [A, B] compared with [B, A] is false unless A and B are
    /// themselves equal. Null handling follows EntityEquals, so two nulls are equal and one null is
    /// a difference.
    /// </summary>
    public static bool EntityCollectionEquals(ICollection<ZenlaNia.Citavi.Reference> xs, ICollection<ZenlaNia.Citavi.Reference> ys, CheckReferenceDifferenceOptions options)
    {
      if (xs == null)
        return ys == null;

      if (ys == null)
        return false;

      if (xs.Count != ys.Count)
        return false;

      // Two empty collections are equal without entering the loop.
      if (xs.Count == 0)
        return true;

      for (var i = 0; i < xs.Count; i++)
      {
        // ElementAt fetches the i-th element of each collection, which keeps the comparison tied
        // to enumeration order rather than to any matching by id.
        if (!EntityEquals(xs.ElementAt(i), ys.ElementAt(i), options))
          return false;
      }

      return true;
    }

    /// <summary>
    /// Resolves the field through the enum's name. This works because TryGetTableFieldDescriptor
    /// also accepts the enum spellings such as ArXivID, DOI, ISBN, PMCID, PubMedID, SeriesTitleID
    /// and StaticIDs alongside the property descriptor names.
    /// </summary>
    public static ReferenceTableFieldDescriptor GetTableFieldDescriptor(ReferenceTableFieldId fieldId)
      => GetTableFieldDescriptor(fieldId.ToString());

    /// <summary>
    /// Unlike TryGetTableFieldDescriptor, an unknown name here throws KeyNotFoundException instead
    /// of returning null.
    /// </summary>
    public static ReferenceTableFieldDescriptor GetTableFieldDescriptor(string fieldName)
    {
      var tableFieldDescriptor = TryGetTableFieldDescriptor(fieldName);
      if (tableFieldDescriptor == null)
        throw new KeyNotFoundException($"TableFieldDescriptor {fieldName} does not exist.");

      return tableFieldDescriptor;
    }

    /// <summary>
    /// Lazily yields the canonical column order. ID and the two link ids come first, then the
    /// optional creation and modification columns, then the remaining columns, where each rich-text
    /// block puts its complexity and source format ahead of its texts. NumberOfAttachments and
    /// YearResolved are not yielded. EntityEquals checks fields in this order, and several subsets
    /// are built by filtering this list.
    /// </summary>
    public static IEnumerable<ReferenceTableFieldDescriptor> GetTableFieldDescriptors(bool includeModificationInfo = false)
    {
      yield return ID;

      yield return PeriodicalID;
      yield return SeriesTitleID;

      // With false, CreatedBy, CreatedOn, ModifiedBy and ModifiedOn are left out entirely, and the
      // list contains no other creation or modification field.
      if (includeModificationInfo)
      {
        yield return CreatedBy;
        yield return CreatedOn;
        yield return ModifiedBy;
        yield return ModifiedOn;
      }

      yield return AbstractComplexity;
      yield return AbstractSourceTextFormat;
      yield return Abstract;
      yield return AbstractFormatted;
      yield return AbstractHtml;
      yield return AccessDate;
      yield return Additions;
      yield return Affiliation;
      yield return ArxivID;
      yield return BibTeXKey;
      yield return CitationKey;
      yield return CitationKeyUpdateType;
      yield return CoverPath;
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
      yield return DateForSorting;
      yield return DOI;
      yield return Edition;
      yield return EvaluationComplexity;
      yield return EvaluationSourceTextFormat;
      yield return Evaluation;
      yield return EvaluationFormatted;
      yield return EvaluationHtml;
      yield return HasLabel1;
      yield return HasLabel2;
      yield return ISBN;
      yield return Language;
      yield return LanguageCode;
      // ModifiedXXX: see above.
      yield return Notes;
      yield return Number;
      yield return NumberOfVolumes;
      yield return OnlineAddress;
      yield return OriginalCheckedBy;
      yield return OriginalPublication;
      yield return PageCount;
      yield return PageRange;
      yield return PageRangeNumber;
      yield return PageRangeNumeralSystem;
      yield return ParallelTitle;
      yield return PlaceOfPublication;
      yield return PMCID;
      yield return Price;
      yield return PubMedID;
      yield return Rating;
      yield return ReferenceType;
      yield return ReservedData;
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
      yield return StorageMedium;
      yield return StaticIDs;
      yield return Subtitle;
      yield return SubtitleTagged;
      yield return TableOfContentsComplexity;
      yield return TableOfContentsSourceTextFormat;
      yield return TableOfContents;
      yield return TableOfContentsFormatted;
      yield return TableOfContentsHtml;
      yield return TextLinks;
      yield return Title;
      yield return TitleTagged;
      yield return TitleInOtherLanguages;
      yield return TitleSupplement;
      yield return TitleSupplementTagged;
      yield return TranslatedTitle;
      yield return UniformTitle;
      yield return Volume;
      yield return Year;
    }

    /// <summary>
    /// Lists the columns that belong to one serialization subset. This is an iterator, so the
    /// NotImplementedException for an unknown subset is raised on the first enumeration, not when
    /// the method is called. includeModificationInfo only matters for ReferenceCloudDbXml; every
    /// other case ignores it, and the full-list cases hard-code either true or their own selection.
    /// </summary>
    public static IEnumerable<ReferenceTableFieldDescriptor> GetTableFieldDescriptors(CloudProjectSubset subset, bool includeModificationInfo = false)
    {
      switch (subset)
      {
        // Only the HTML form of the abstract and table of contents is sent, together with the
        // complexity and source format needed to interpret it. Plain and RTF texts and evaluations
        // are not part of this subset.
        case CloudProjectSubset.ReferenceAbstractToC:
          yield return ID;
          yield return AbstractComplexity;
          yield return AbstractSourceTextFormat;
          yield return AbstractHtml;
          yield return TableOfContentsComplexity;
          yield return TableOfContentsSourceTextFormat;
          yield return TableOfContentsHtml;
          break;
        // Carries the bibliographic columns with CreatedOn and ModifiedOn but without CreatedBy
        // and ModifiedBy. It has no rich-text, label, cover or identifier columns such as ArXivID
        // or PMCID.
        case CloudProjectSubset.ReferenceBibliography:
          yield return ID;
          yield return PeriodicalID;
          yield return SeriesTitleID;
          yield return AccessDate;
          yield return Additions;
          yield return BibTeXKey;
          yield return CitationKey;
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
          yield return DateForSorting;
          yield return DOI;
          yield return Edition;
          yield return ISBN;
          yield return Language;
          yield return LanguageCode;
          yield return ModifiedOn;
          yield return Notes;
          yield return Number;
          yield return NumberOfVolumes;
          yield return OnlineAddress;
          yield return OriginalCheckedBy;
          yield return OriginalPublication;
          yield return PageCount;
          yield return PageRange;
          yield return ParallelTitle;
          yield return PlaceOfPublication;
          yield return Price;
          yield return PubMedID;
          yield return Rating;
          yield return ReferenceType;
          yield return ShortTitle;
          yield return SpecificField1;
          yield return SpecificField2;
          yield return SpecificField3;
          yield return SpecificField4;
          yield return SpecificField5;
          yield return SpecificField6;
          yield return SpecificField7;
          yield return StorageMedium;
          yield return Subtitle;
          yield return SubtitleTagged;
          yield return Title;
          yield return TitleTagged;
          yield return TitleInOtherLanguages;
          yield return TitleSupplement;
          yield return TitleSupplementTagged;
          yield return TranslatedTitle;
          yield return UniformTitle;
          yield return Volume;
          yield return Year;
          break;
        case CloudProjectSubset.ReferenceCloudDbXml:
          // Takes the full list, which honours the caller's includeModificationInfo, drops
          // YearResolved and then filters out virtual fields, so NumberOfAttachments can never
          // appear here.
          var fieldDescriptors = GetTableFieldDescriptors(includeModificationInfo).Except(new[] { YearResolved });
          foreach (var td in fieldDescriptors)
            if (!td.IsVirtual)
              yield return td;

          break;
        // Close to ReferenceBibliography, but it adds CoverPath, SourceOfBibliographicInformation
        // and TextLinks, and drops CreatedOn, ModifiedOn and LanguageCode.
        case CloudProjectSubset.ReferenceFormatPublication:
          yield return ID;
          yield return PeriodicalID;
          yield return SeriesTitleID;
          yield return AccessDate;
          yield return Additions;
          yield return BibTeXKey;
          yield return CitationKey;
          yield return CoverPath;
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
          yield return DateForSorting;
          yield return DOI;
          yield return Edition;
          yield return ISBN;
          yield return Language;
          yield return Notes;
          yield return Number;
          yield return NumberOfVolumes;
          yield return OnlineAddress;
          yield return OriginalCheckedBy;
          yield return OriginalPublication;
          yield return PageCount;
          yield return PageRange;
          yield return ParallelTitle;
          yield return PlaceOfPublication;
          yield return Price;
          yield return PubMedID;
          yield return Rating;
          yield return ReferenceType;
          yield return ShortTitle;
          yield return SourceOfBibliographicInformation;
          yield return SpecificField1;
          yield return SpecificField2;
          yield return SpecificField3;
          yield return SpecificField4;
          yield return SpecificField5;
          yield return SpecificField6;
          yield return SpecificField7;
          yield return StorageMedium;
          yield return Subtitle;
          yield return SubtitleTagged;
          yield return TextLinks;
          yield return Title;
          yield return TitleTagged;
          yield return TitleInOtherLanguages;
          yield return TitleSupplement;
          yield return TitleSupplementTagged;
          yield return TranslatedTitle;
          yield return UniformTitle;
          yield return Volume;
          yield return Year;
          break;
        case CloudProjectSubset.ReferenceFullWeb:
          // Always includes creation and modification info and removes all nine text bodies plus
          // the two derived page-range columns. The complexity and source-format columns stay in.
          // Except also removes duplicates, but the full list has none.
          var webFieldDescriptors = GetTableFieldDescriptors(true).Except(new[]
          {
            Abstract, AbstractFormatted, AbstractHtml,
            Evaluation, EvaluationFormatted, EvaluationHtml,
            TableOfContents, TableOfContentsFormatted, TableOfContentsHtml,
            PageRangeNumber, PageRangeNumeralSystem
          });
          foreach (var fieldDescriptor in webFieldDescriptors)
            yield return fieldDescriptor;

          break;
        case CloudProjectSubset.ReferenceFullDesktop:
        case CloudProjectSubset.ReferenceFullSQLite:
        case CloudProjectSubset.ReferenceFullExportCommon:
          // The desktop, SQLite and common export subsets keep plain and RTF texts but drop the
          // three HTML columns and the two derived page-range columns, with creation and
          // modification info always included.
          var fieldDescriptors2 = GetTableFieldDescriptors(true).Except(new[] { PageRangeNumber, PageRangeNumeralSystem, AbstractHtml, TableOfContentsHtml, EvaluationHtml });
          foreach (var fieldDescriptor in fieldDescriptors2)
            yield return fieldDescriptor;
          break;
        // Both subsets carry only the reference id; ShouldSerialize therefore returns false for
        // every other column under them.
        case CloudProjectSubset.ReferenceId:
        case CloudProjectSubset.ReferencePersons:
          yield return ID;
          break;
        case CloudProjectSubset.ReferenceSeriesTitlesPeriodicals:
          yield return ID;
          yield return PeriodicalID;
          yield return SeriesTitleID;
          break;
        // ID plus the external identifier columns and the reference type.
        case CloudProjectSubset.ReferenceIdentifiers:
          yield return ID;
          yield return ISBN;
          yield return ArxivID;
          yield return PubMedID;
          yield return DOI;
          yield return PMCID;
          yield return ReferenceType;
          break;
        // The list used for navigating references. Together with ReferenceShortTitleUpdate, which
        // reuses it, this is the only subset that yields the virtual NumberOfAttachments column.
        case CloudProjectSubset.ReferenceNavigation:
          yield return ID;
          yield return CoverPath;
          yield return Date;
          yield return DateForSorting;
          yield return HasLabel1;
          yield return HasLabel2;
          yield return Title;
          yield return TitleTagged;
          yield return Subtitle;
          yield return SubtitleTagged;
          yield return Year;
          yield return Rating;
          yield return ReferenceType;
          yield return ShortTitle;
          yield return ShortTitleUpdateType;
          yield return NumberOfAttachments;
          yield return BibTeXKey;
          yield return CitationKey;
          yield return CitationKeyUpdateType;
          yield return PageRange;
          yield return StaticIDs;
          yield return CreatedOn;
          yield return ModifiedOn;
          break;
        // Carries plain and HTML text for the abstract, evaluation and table of contents with
        // their complexity and source format, plus creation info, rating and reference type. It
        // carries no RTF columns.
        case CloudProjectSubset.ReferenceContent:
          yield return ID;
          yield return Abstract;
          yield return AbstractComplexity;
          yield return AbstractSourceTextFormat;
          yield return AbstractHtml;
          yield return AbstractComplexity;
          yield return CreatedBy;
          yield return CreatedOn;
          yield return Evaluation;
          yield return EvaluationComplexity;
          yield return EvaluationSourceTextFormat;
          yield return EvaluationHtml;
          yield return EvaluationComplexity;
          yield return ModifiedBy;
          yield return ModifiedOn;
          yield return TableOfContents;
          yield return TableOfContentsComplexity;
          yield return TableOfContentsSourceTextFormat;
          yield return TableOfContentsHtml;
          yield return TableOfContentsComplexity;
          yield return Rating;
          yield return ReferenceType;
          break;
        // Only the id, the four creation and modification columns and Notes.
        case CloudProjectSubset.ReferenceNotesLocationsTasks:
          yield return ID;
          yield return CreatedBy;
          yield return CreatedOn;
          yield return ModifiedBy;
          yield return ModifiedOn;
          yield return Notes;
          break;
        // Quotations are useing the scripts of the subset Notes-Locations-Tasks - Keep this in mind when changing fields here.
        case CloudProjectSubset.ReferenceQuotations:
          // Same columns as ReferenceNotesLocationsTasks except Notes.
          yield return ID;
          yield return CreatedBy;
          yield return CreatedOn;
          yield return ModifiedBy;
          yield return ModifiedOn;
          break;
        // Both subsets carry the minimal set of columns that identifies a reference by its short
        // title, date, year and type.
        case CloudProjectSubset.ReferenceShortTitle:
        case CloudProjectSubset.ReferenceLocationsWithAnnotations:
          yield return ID;
          yield return Date;
          yield return ReferenceType;
          yield return ShortTitle;
          yield return Year;
          break;
        case CloudProjectSubset.ReferenceShortTitleUpdate:
          // Reuses the navigation list without includeModificationInfo, then adds the three
          // columns listed below.
          foreach (var descriptor in GetTableFieldDescriptors(CloudProjectSubset.ReferenceNavigation))
            yield return descriptor;
          yield return OriginalPublication;
          yield return SpecificField2;
          yield return SpecificField4;
          break;
        // Carries most descriptive columns but leaves out Title, TitleTagged, Subtitle,
        // SubtitleTagged, ShortTitle, Year, Date, ReferenceType, BibTeXKey, CitationKey and all
        // rich-text columns.
        case CloudProjectSubset.ReferenceTitle:
          yield return ID;
          yield return AccessDate;
          yield return Affiliation;
          yield return ArxivID;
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
          yield return Date2;
          yield return Edition;
          yield return ISBN;
          yield return ModifiedBy;
          yield return ModifiedOn;
          yield return Number;
          yield return NumberOfVolumes;
          yield return OnlineAddress;
          yield return PageRange;
          yield return PeriodicalID;
          yield return PlaceOfPublication;
          yield return SeriesTitleID;
          yield return SpecificField1;
          yield return SpecificField2;
          yield return SpecificField3;
          yield return SpecificField4;
          yield return SpecificField5;
          yield return SpecificField6;
          yield return SpecificField7;
          yield return StorageMedium;
          yield return TitleSupplement;
          yield return TitleSupplementTagged;
          yield return Volume;

          yield return Notes;
          yield return OriginalPublication;
          yield return Language;
          yield return LanguageCode;
          yield return Additions;
          yield return Price;
          yield return PageCount;
          yield return DOI;
          yield return PubMedID;
          yield return PMCID;
          yield return TitleInOtherLanguages;
          yield return ParallelTitle;
          yield return UniformTitle;
          yield return TranslatedTitle;
          yield return SourceOfBibliographicInformation;
          yield return OriginalCheckedBy;
          break;
        case CloudProjectSubset.ReferenceIdAndStaticIds:
          yield return ID;
          yield return StaticIDs;
          break;
        // Yields nothing, so ShouldSerialize returns false for every column under this subset.
        case CloudProjectSubset.ReferenceReferrals:
          break;
        default:

          // Raised on enumeration, which includes the Contains calls in ShouldSerialize for a
          // subset without a case here.
          throw new NotImplementedException(StringUtility.FormatString("ReferenceTableFieldDescriptor.GetTableFieldDescriptors not implemented for CloudProjectSubset.{0}", subset));
      }
    }

    /// <summary>
    /// Produces the value written to the database for this field of item. Most cases read the
    /// private backing data (_valueData, _abstract, _evaluation, _tableOfContents) rather than
    /// public properties; DateForSorting, ShortTitle and the cover path status are the exceptions.
    /// ValueEquals reuses this method, so two references are equal on a field exactly when their
    /// database representations are equal. Fields without a case, such as ID and the creation
    /// columns, use the base implementation.
    /// </summary>
    public object GetValueForDb(ZenlaNia.Citavi.Reference item)
    {
      switch (FieldId)
      {
        case ReferenceTableFieldId.Abstract:
          return item._abstract.Text.GetDBValue();
        // The RTF column is filled only when the source format is neither 0 nor Html. An abstract
        // whose source format is Html therefore stores DBNull here and keeps its formatting only
        // in the HTML column.
        case ReferenceTableFieldId.AbstractFormatted:
          var abstractTextSourceTextFormat = item._abstract._valueData.TextSourceTextFormat;
          if (abstractTextSourceTextFormat == 0 || abstractTextSourceTextFormat == TextFormat.Html)
            return DBNull.Value;
          return item._abstract._valueData?.TextRtf.GetDBValue();
        // Unlike the RTF column, HTML is written for every non-zero source format, including Html
        // itself.
        case ReferenceTableFieldId.AbstractHtml:
          if (item._abstract._valueData.TextSourceTextFormat == 0)
            return DBNull.Value;
          return item._abstract.TextHtml.GetDBValue();
        // Complexity is stored as the Int32 value of the enum, and source format below as the
        // Int16 value of the enum.
        case ReferenceTableFieldId.AbstractComplexity:
          return Convert.ToInt32(item._abstract._valueData.TextComplexity);
        case ReferenceTableFieldId.AbstractSourceTextFormat:
          return Convert.ToInt16(item._abstract._valueData.TextSourceTextFormat);
        case ReferenceTableFieldId.AccessDate:
          return item._valueData.AccessDate.GetDBValue();
        case ReferenceTableFieldId.Additions:
          return item._valueData.Additions.GetDBValue();
        case ReferenceTableFieldId.Affiliation:
          return item._valueData.Affiliation.GetDBValue();
        case ReferenceTableFieldId.ArXivID:
          return item._valueData.ArxivId.GetDBValue();
        case ReferenceTableFieldId.BibTeXKey:
          return item._valueData.BibTeXKey.GetDBValue();
        case ReferenceTableFieldId.CitationKey:
          return item._valueData.CitationKey.GetDBValue();
        case ReferenceTableFieldId.CitationKeyUpdateType:
          return Convert.ToInt16(item._valueData.CitationKeyUpdateType);
        // The cover is serialized to JSON only when a linked resource exists and its status
        // carries the Attached flag. An empty or unattached cover is stored as DBNull.
        case ReferenceTableFieldId.CoverPath:
          if (!LinkedResource.IsNullOrEmpty(item._coverPath) && item.CoverPath.LinkedResourceStatus.HasFlag(LinkedResourceStatus.Attached))
            return CitaviJsonConvert.SerializeObject(item._coverPath, CitaviSerializationContextType.Reference_WriteToDb);
          return DBNull.Value;
        case ReferenceTableFieldId.CustomField1:
          return item._valueData.CustomField1.GetDBValue();
        case ReferenceTableFieldId.CustomField2:
          return item._valueData.CustomField2.GetDBValue();
        case ReferenceTableFieldId.CustomField3:
          return item._valueData.CustomField3.GetDBValue();
        case ReferenceTableFieldId.CustomField4:
          return item._valueData.CustomField4.GetDBValue();
        case ReferenceTableFieldId.CustomField5:
          return item._valueData.CustomField5.GetDBValue();
        case ReferenceTableFieldId.CustomField6:
          return item._valueData.CustomField6.GetDBValue();
        case ReferenceTableFieldId.CustomField7:
          return item._valueData.CustomField7.GetDBValue();
        case ReferenceTableFieldId.CustomField8:
          return item._valueData.CustomField8.GetDBValue();
        case ReferenceTableFieldId.CustomField9:
          return item._valueData.CustomField9.GetDBValue();
        case ReferenceTableFieldId.Date:
          return item._valueData.Date.GetDBValue();
        case ReferenceTableFieldId.Date2:
          return item._valueData.Date2.GetDBValue();
        // The value comes from the computed DateForSorting property of the reference, not from
        // stored value data.
        case ReferenceTableFieldId.DateForSorting:
          var projectType = item.Project.ProjectType;
          return item.DateForSorting.GetDBValue();
        case ReferenceTableFieldId.DOI:
          return item._valueData.Doi.GetDBValue();
        case ReferenceTableFieldId.Edition:
          return item._valueData.Edition.GetDBValue();
        case ReferenceTableFieldId.Evaluation:
          return item._evaluation.Text.GetDBValue();
        case ReferenceTableFieldId.EvaluationFormatted:
          var evaluationTextSourceTextFormat = item._evaluation._valueData.TextSourceTextFormat;
          if (evaluationTextSourceTextFormat == 0 || evaluationTextSourceTextFormat == TextFormat.Html)
            return DBNull.Value;
          return item._evaluation._valueData?.TextRtf.GetDBValue();
        case ReferenceTableFieldId.EvaluationHtml:
          if (item._evaluation._valueData.TextSourceTextFormat == 0)
            return DBNull.Value;
          return item._evaluation.TextHtml.GetDBValue();
        case ReferenceTableFieldId.EvaluationComplexity:
          return Convert.ToInt32(item._evaluation._valueData.TextComplexity);
        case ReferenceTableFieldId.EvaluationSourceTextFormat:
          return Convert.ToInt16(item._evaluation._valueData.TextSourceTextFormat);
        case ReferenceTableFieldId.HasLabel1:
          return item._valueData.HasLabel1;
        case ReferenceTableFieldId.HasLabel2:
          return item._valueData.HasLabel2;
        case ReferenceTableFieldId.ISBN:
          // Isbn is converted to its string form before the database conversion.
          return DatabaseUtility.GetDBValue((string)item._valueData.Isbn);
        case ReferenceTableFieldId.Language:
          return item._valueData.Language.GetDBValue();
        case ReferenceTableFieldId.LanguageCode:
          return item._valueData.LanguageCode.GetDBValue();
        case ReferenceTableFieldId.Notes:
          return item._valueData.Notes.GetDBValue();
        case ReferenceTableFieldId.Number:
          return item._valueData.Number.GetDBValue();
        case ReferenceTableFieldId.NumberOfVolumes:
          return item._valueData.NumberOfVolumes.GetDBValue();
        case ReferenceTableFieldId.OnlineAddress:
          return item._valueData.OnlineAddress.GetDBValue();
        case ReferenceTableFieldId.OriginalCheckedBy:
          return item._valueData.OriginalCheckedBy.GetDBValue();
        case ReferenceTableFieldId.OriginalPublication:
          return item._valueData.OriginalPublication.GetDBValue();
        case ReferenceTableFieldId.PageCount:
          // Page count and page range are stored as their XML text, and SetValueFromDb parses them
          // back with FromXml.
          return item._valueData.PageCount.ToXml().GetDBValue();
        case ReferenceTableFieldId.PageRange:
          return item._valueData.PageRange.ToXml().GetDBValue();
        case ReferenceTableFieldId.PageRangeNumber:
          // Derived from the page range. For example, a range starting at page 12 gives 12, an
          // empty range gives -1, and a start page with no numeric value gives int.MaxValue.
          return item._valueData.PageRange == ZenlaNia.PageRange.Empty ? -1 : item._valueData.PageRange.StartPage.Number ?? int.MaxValue;
        case ReferenceTableFieldId.PageRangeNumeralSystem:
          // Also derived from the page range. An empty range gives DBNull, None gives 10, Arabic
          // 20, Roman 30, and any other numeral system 100.
          if (item._valueData.PageRange == ZenlaNia.PageRange.Empty)
            return DBNull.Value;
          switch (item._valueData.PageRange.NumeralSystem)
          {
            case NumeralSystem.None:
              return 10;
            case NumeralSystem.Arabic:
              return 20;
            case NumeralSystem.Roman:
              return 30;
            default:
              return 100;
          }
        case ReferenceTableFieldId.ParallelTitle:
          return item._valueData.ParallelTitle.GetDBValue();
        case ReferenceTableFieldId.PeriodicalID:
          // Stores the Id of the linked periodical, or DBNull when the reference has none.
          var databaseTypePeriodical = item.Project.ProjectType;
          if (item._periodical != null)
            return item._periodical.Id;
          return DBNull.Value;
        case ReferenceTableFieldId.PlaceOfPublication:
          return item._valueData.PlaceOfPublication.GetDBValue();
        case ReferenceTableFieldId.PMCID:
          return item._valueData.PmcId.GetDBValue();
        case ReferenceTableFieldId.Price:
          return item._valueData.Price.GetDBValue();
        case ReferenceTableFieldId.PubMedID:
          return item._valueData.PubMedId.GetDBValue();
        case ReferenceTableFieldId.Rating:
          return item._valueData.Rating;
        case ReferenceTableFieldId.ReferenceType:
          // Stores the reference type by the string form of its ReferenceTypeId, which
          // SetValueFromDb resolves back through GetReferenceType.
          return item._referenceType.ReferenceTypeId.ToString();
        case ReferenceTableFieldId.ReservedData:
          return DatabaseUtility.GetDBValue(item._valueData.ReservedData);
        case ReferenceTableFieldId.SeriesTitleID:
          var databaseTypeSeriesTitle = item.Project.ProjectType;
          if (item._seriesTitle != null)
            return item._seriesTitle.Id;
          return DBNull.Value;
        case ReferenceTableFieldId.ShortTitle:
          // The short title is cut to at most 100 characters. For example, a 130-character short
          // title stores its first 100 characters, while a 40-character one is stored whole.
          return item.ShortTitle.GetDBValue()?.ToString().Substring(0, Math.Min(item.ShortTitle.Length, 100));
        case ReferenceTableFieldId.ShortTitleUpdateType:
          return Convert.ToInt16(item._valueData.ShortTitleUpdateType);
        case ReferenceTableFieldId.SourceOfBibliographicInformation:
          return item._valueData.SourceOfBibliographicInformation.GetDBValue();
        case ReferenceTableFieldId.SpecificField1:
          return item._valueData.SpecificField1.GetDBValue();
        case ReferenceTableFieldId.SpecificField2:
          return item._valueData.SpecificField2.GetDBValue();
        case ReferenceTableFieldId.SpecificField3:
          return item._valueData.SpecificField3.GetDBValue();
        case ReferenceTableFieldId.SpecificField4:
          return item._valueData.SpecificField4.GetDBValue();
        case ReferenceTableFieldId.SpecificField5:
          return item._valueData.SpecificField5.GetDBValue();
        case ReferenceTableFieldId.SpecificField6:
          return item._valueData.SpecificField6.GetDBValue();
        case ReferenceTableFieldId.SpecificField7:
          return item._valueData.SpecificField7.GetDBValue();
        case ReferenceTableFieldId.StaticIDs:
          // Static ids are stored as a JSON list using the Persistence_Consistency serialization
          // context.
          return DatabaseUtility.GetDBValue(CitaviJsonConvert.SerializeObject(item._valueData.StaticIds, CitaviSerializationContextType.Persistence_Consistency));
        case ReferenceTableFieldId.StorageMedium:
          return item._valueData.StorageMedium.GetDBValue();
        case ReferenceTableFieldId.Subtitle:
          return item._valueData.Subtitle.GetDBValue();
        case ReferenceTableFieldId.SubtitleTagged:
          return item._valueData.SubtitleTagged.GetDBValue();
        case ReferenceTableFieldId.TableOfContents:
          return item._tableOfContents.Text.GetDBValue();
        case ReferenceTableFieldId.TableOfContentsFormatted:
          var tableOfContentsTextSourceTextFormat = item._tableOfContents._valueData.TextSourceTextFormat;
          if (tableOfContentsTextSourceTextFormat == 0 || tableOfContentsTextSourceTextFormat == TextFormat.Html)
            return DBNull.Value;
          return item._tableOfContents._valueData?.TextRtf.GetDBValue();
        case ReferenceTableFieldId.TableOfContentsHtml:
          if (item._tableOfContents._valueData.TextSourceTextFormat == 0)
            return DBNull.Value;
          return item._tableOfContents.TextHtml.GetDBValue();
        case ReferenceTableFieldId.TableOfContentsComplexity:
          return Convert.ToInt32(item._tableOfContents._valueData.TextComplexity);
        case ReferenceTableFieldId.TableOfContentsSourceTextFormat:
          return Convert.ToInt16(item._tableOfContents._valueData.TextSourceTextFormat);
        case ReferenceTableFieldId.TextLinks:
          return DatabaseUtility.GetDBValue(item._valueData.TextLinks);
        case ReferenceTableFieldId.Title:
          return item._valueData.Title.GetDBValue();
        case ReferenceTableFieldId.TitleInOtherLanguages:
          return item._valueData.TitleInOtherLanguages.GetDBValue();
        case ReferenceTableFieldId.TitleSupplement:
          return item._valueData.TitleSupplement.GetDBValue();
        case ReferenceTableFieldId.TitleSupplementTagged:
          return item._valueData.TitleSupplementTagged.GetDBValue();
        case ReferenceTableFieldId.TitleTagged:
          return item._valueData.TitleTagged.GetDBValue();
        case ReferenceTableFieldId.TranslatedTitle:
          return item._valueData.TranslatedTitle.GetDBValue();
        case ReferenceTableFieldId.UniformTitle:
          return item._valueData.UniformTitle.GetDBValue();
        case ReferenceTableFieldId.Volume:
          return item._valueData.Volume.GetDBValue();
        case ReferenceTableFieldId.Year:
          return item._valueData.Year.GetDBValue();
        case ReferenceTableFieldId.YearResolved:
          return item._valueData.YearResolved.GetDBValue();
      }

      // Reached by ID, the creation and modification columns and NumberOfAttachments.
      return base.GetValueForDb(item);
    }

    /// <summary>
    /// Decides whether this column goes into an XML export. Without settings every column is
    /// exported. Otherwise each group of columns follows one flag on the settings, and columns
    /// without a case defer to the base class.
    /// </summary>
    public override bool IncludeInXmlExport(WriteProjectDataToXmlSettings settings)
    {
      if (settings == null)
        return true;

      switch (FieldId)
      {
        case ReferenceTableFieldId.CreatedBy:
        case ReferenceTableFieldId.CreatedOn:
        case ReferenceTableFieldId.ModifiedBy:
        case ReferenceTableFieldId.ModifiedOn:
          return settings.WriteCreationAndModificationInfo;
        case ReferenceTableFieldId.Notes:
          return settings.WriteNotes;
        case ReferenceTableFieldId.CitationKey:
        case ReferenceTableFieldId.CitationKeyUpdateType:
          return settings.SaveReferenceCitationKey;
        case ReferenceTableFieldId.BibTeXKey:
          return settings.SaveReferenceBibTeXKey;
        case ReferenceTableFieldId.HasLabel1:
        case ReferenceTableFieldId.HasLabel2:
          return settings.SaveReferenceLabels;
        case ReferenceTableFieldId.Rating:
          // Rating is tied to the same SaveReferenceContent flag as the rich-text columns below.
          return settings.SaveReferenceContent;
        case ReferenceTableFieldId.ReservedData:
        case ReferenceTableFieldId.TextLinks:
          return settings.SaveReservedData;
        case ReferenceTableFieldId.CustomField1:
        case ReferenceTableFieldId.CustomField2:
        case ReferenceTableFieldId.CustomField3:
        case ReferenceTableFieldId.CustomField4:
        case ReferenceTableFieldId.CustomField5:
        case ReferenceTableFieldId.CustomField6:
        case ReferenceTableFieldId.CustomField7:
        case ReferenceTableFieldId.CustomField8:
        case ReferenceTableFieldId.CustomField9:
          return settings.SaveReferenceCustomFields;
        case ReferenceTableFieldId.AbstractComplexity:
        case ReferenceTableFieldId.AbstractSourceTextFormat:
        case ReferenceTableFieldId.Abstract:
        case ReferenceTableFieldId.AbstractFormatted:
        case ReferenceTableFieldId.AbstractHtml:
        case ReferenceTableFieldId.EvaluationComplexity:
        case ReferenceTableFieldId.EvaluationSourceTextFormat:
        case ReferenceTableFieldId.Evaluation:
        case ReferenceTableFieldId.EvaluationFormatted:
        case ReferenceTableFieldId.EvaluationHtml:
        case ReferenceTableFieldId.TableOfContentsComplexity:
        case ReferenceTableFieldId.TableOfContentsSourceTextFormat:
        case ReferenceTableFieldId.TableOfContents:
        case ReferenceTableFieldId.TableOfContentsFormatted:
        case ReferenceTableFieldId.TableOfContentsHtml:
          return settings.SaveReferenceContent;
      }

      return base.IncludeInXmlExport(settings);
    }

    /// <summary>
    /// Writes one loaded database value into item, reversing GetValueForDb. Plain text columns take
    /// value?.ToString(), and because DBNull.ToString returns an empty string, a DBNull arrives as
    /// "" rather than null; ShortTitle and the cover path test for DBNull explicitly. Most cases
    /// write the private backing data directly, bypassing the public setters.
    /// </summary>
    public void SetValueFromDb(ZenlaNia.Citavi.Reference item, object value)
    {
      // True only when the project's persistence manager reports multi-user sync. It switches
      // Title, Subtitle, TitleSupplement and StaticIDs to their public setters, and for
      // DesktopCloud projects it switches PageCount to a string cast.
      var useBackslashLineFeedPatch = item.Project?.PersistenceManager?.IsMultiUserSync == true;

      switch (FieldId)
      {
        case ReferenceTableFieldId.Abstract:
          item._abstract._valueData.TextText = value?.ToString();
          break;
        case ReferenceTableFieldId.AbstractFormatted:
          item._abstract._valueData.TextRtf = value?.ToString();
          break;
        case ReferenceTableFieldId.AbstractHtml:
          item._abstract._valueData.TextHtml = value?.ToString();
          break;
        case ReferenceTableFieldId.AbstractComplexity:
          // The enum columns go through SetEnumValue, which receives a setter and a fallback
          // value: Simple for complexity, Text for source format and Automatic for the update
          // types.
          value.SetEnumValue((ComplexityLevel v) => item._abstract._valueData.TextComplexity = v, ComplexityLevel.Simple);
          break;
        case ReferenceTableFieldId.AbstractSourceTextFormat:
          value.SetEnumValue((TextFormat v) => item._abstract._valueData.TextSourceTextFormat = v, TextFormat.Text);
          break;
        case ReferenceTableFieldId.AccessDate:
          item._valueData.AccessDate = value?.ToString();
          break;
        case ReferenceTableFieldId.Additions:
          item._valueData.Additions = value?.ToString();
          break;
        case ReferenceTableFieldId.Affiliation:
          item._valueData.Affiliation = value?.ToString();
          break;
        case ReferenceTableFieldId.ArXivID:
          item._valueData.ArxivId = value?.ToString();
          break;
        case ReferenceTableFieldId.BibTeXKey:
          item._valueData.BibTeXKey = value?.ToString();
          break;
        case ReferenceTableFieldId.CitationKey:
          item._valueData.CitationKey = value?.ToString();
          break;
        case ReferenceTableFieldId.CitationKeyUpdateType:
          value.SetEnumValue((UpdateType v) => item._valueData.CitationKeyUpdateType = v, UpdateType.Automatic);
          break;
        case ReferenceTableFieldId.CoverPath:
          // A DBNull cover path deserializes to nothing and leaves any existing cover untouched.
          // Otherwise the JSON uses the same Reference_WriteToDb context that GetValueForDb wrote
          // it with.
          var coverPath = value == DBNull.Value ? null : CitaviJsonConvert.DeserializeObject<LinkedResource>(value?.ToString(), null, CitaviSerializationContextType.Reference_WriteToDb);
          if (coverPath == null)
            break;
          // The parent is attached to the new resource before it is stored on the reference.
          coverPath.ParentInternal = item;
          item._coverPath = coverPath;
          break;
        case ReferenceTableFieldId.CustomField1:
          item._valueData.CustomField1 = value?.ToString();
          break;
        case ReferenceTableFieldId.CustomField2:
          item._valueData.CustomField2 = value?.ToString();
          break;
        case ReferenceTableFieldId.CustomField3:
          item._valueData.CustomField3 = value?.ToString();
          break;
        case ReferenceTableFieldId.CustomField4:
          item._valueData.CustomField4 = value?.ToString();
          break;
        case ReferenceTableFieldId.CustomField5:
          item._valueData.CustomField5 = value?.ToString();
          break;
        case ReferenceTableFieldId.CustomField6:
          item._valueData.CustomField6 = value?.ToString();
          break;
        case ReferenceTableFieldId.CustomField7:
          item._valueData.CustomField7 = value?.ToString();
          break;
        case ReferenceTableFieldId.CustomField8:
          item._valueData.CustomField8 = value?.ToString();
          break;
        case ReferenceTableFieldId.CustomField9:
          item._valueData.CustomField9 = value?.ToString();
          break;
        case ReferenceTableFieldId.Date:
          item._valueData.Date = value?.ToString();
          break;
        case ReferenceTableFieldId.Date2:
          item._valueData.Date2 = value?.ToString();
          break;
        case ReferenceTableFieldId.DOI:
          item._valueData.Doi = value?.ToString();
          break;
        case ReferenceTableFieldId.Edition:
          item._valueData.Edition = value?.ToString();
          break;
        case ReferenceTableFieldId.Evaluation:
          item._evaluation._valueData.TextText = value?.ToString();
          break;
        case ReferenceTableFieldId.EvaluationFormatted:
          item._evaluation._valueData.TextRtf = value?.ToString();
          break;
        case ReferenceTableFieldId.EvaluationHtml:
          item._evaluation._valueData.TextHtml = value?.ToString();
          break;
        case ReferenceTableFieldId.EvaluationComplexity:
          value.SetEnumValue((ComplexityLevel v) => item._evaluation._valueData.TextComplexity = v, ComplexityLevel.Simple);
          break;
        case ReferenceTableFieldId.EvaluationSourceTextFormat:
          value.SetEnumValue((TextFormat v) => item._evaluation._valueData.TextSourceTextFormat = v, TextFormat.Text);
          break;
        case ReferenceTableFieldId.HasLabel1:
          // The label flags go through SetBoolValue with false as the fallback value.
          SetBoolValue(value, v => item._valueData.HasLabel1 = v, false);
          break;
        case ReferenceTableFieldId.HasLabel2:
          SetBoolValue(value, v => item._valueData.HasLabel2 = v, false);
          break;
        case ReferenceTableFieldId.ISBN:
          item._valueData.Isbn = (Isbn)value?.ToString();
          break;
        case ReferenceTableFieldId.Language:
          item._valueData.Language = value?.ToString();
          break;
        case ReferenceTableFieldId.LanguageCode:
          item._valueData.LanguageCode = value?.ToString();
          break;
        case ReferenceTableFieldId.Notes:
          item._valueData.Notes = value?.ToString();
          break;
        case ReferenceTableFieldId.Number:
          item._valueData.Number = value?.ToString();
          break;
        case ReferenceTableFieldId.NumberOfAttachments:
          // A value that does not parse as an int leaves DataContractNumberOfAttachments
          // unchanged. For example, "3" sets it to 3, while DBNull, which becomes "", sets
          // nothing.
          var numberOfAttachments = 0;
          if (!int.TryParse(value?.ToString(), out numberOfAttachments))
            break;
          item.DataContractNumberOfAttachments = numberOfAttachments;
          break;
        case ReferenceTableFieldId.NumberOfVolumes:
          item._valueData.NumberOfVolumes = value?.ToString();
          break;
        case ReferenceTableFieldId.OnlineAddress:
          item._valueData.OnlineAddress = value?.ToString();
          break;
        case ReferenceTableFieldId.OriginalCheckedBy:
          item._valueData.OriginalCheckedBy = value?.ToString();
          break;
        case ReferenceTableFieldId.OriginalPublication:
          item._valueData.OriginalPublication = value?.ToString();
          break;
        case ReferenceTableFieldId.PageCount:
          // In a DesktopCloud project under multi-user sync the page count is converted from its
          // string with a cast. Otherwise it is parsed from XML, and DBNull becomes
          // PageCount.Empty.
          if (item.Project.ProjectType == ProjectType.DesktopCloud && useBackslashLineFeedPatch)
            item._valueData.PageCount = (ZenlaNia.PageCount)value?.ToString();
          else
            item._valueData.PageCount = value == DBNull.Value ? ZenlaNia.PageCount.Empty : ZenlaNia.PageCount.FromXml(value?.ToString());
          break;
        case ReferenceTableFieldId.PageRange:
          // DBNull becomes PageRange.Empty, which GetValueForDb later writes back as -1 and DBNull
          // in the two derived columns.
          item._valueData.PageRange = value == DBNull.Value ? ZenlaNia.PageRange.Empty : ZenlaNia.PageRange.FromXml(value?.ToString());
          break;
        case ReferenceTableFieldId.ParallelTitle:
          item._valueData.ParallelTitle = value?.ToString();
          break;
        case ReferenceTableFieldId.PeriodicalID:
          // Required if the reference is part of an external group, e.g. reading a desktop reference in a cloud project on web)
          Func<Guid, Periodical> getPeriodical = item.Project.DesktopProjectConfiguration?.IsLoaded == true ? id => item.Project.Periodicals.FindId(id) : (Func<Guid, Periodical>)(id => item.Project.LoadBucket.FindId<Periodical>(id));
          this.SetNullableCrossReference(item, value, getPeriodical, (p, c) => p._periodical = c);
          break;
        case ReferenceTableFieldId.PlaceOfPublication:
          item._valueData.PlaceOfPublication = value?.ToString();
          break;
        case ReferenceTableFieldId.PMCID:
          item._valueData.PmcId = value?.ToString();
          break;
        case ReferenceTableFieldId.Price:
          item._valueData.Price = value?.ToString();
          break;
        case ReferenceTableFieldId.PubMedID:
          item._valueData.PubMedId = value?.ToString();
          break;
        case ReferenceTableFieldId.Rating:
          // Convert.ToInt16 turns a null value into 0.
          item._valueData.Rating = Convert.ToInt16(value);
          break;
        case ReferenceTableFieldId.ReferenceType:
          // The reference type is looked up from its id string, the form GetValueForDb writes.
          item._referenceType = ZenlaNia.Citavi.ReferenceType.GetReferenceType(value?.ToString());
          break;
        case ReferenceTableFieldId.ReservedData:
          item._valueData.ReservedData = value?.ToString();
          break;
        case ReferenceTableFieldId.SeriesTitleID:
          // Required if the reference is part of an external group, e.g. reading a desktop reference in a cloud project on web)
          Func<Guid, SeriesTitle> getSeriesTitle = item.Project.DesktopProjectConfiguration?.IsLoaded == true ? id => item.Project.SeriesTitles.FindId(id) : (Func<Guid, SeriesTitle>)(id => item.Project.LoadBucket.FindId<SeriesTitle>(id));
          this.SetNullableCrossReference(item, value, getSeriesTitle, (p, c) => p._seriesTitle = c);
          break;
        case ReferenceTableFieldId.ShortTitle:
          // Unlike the other text columns, DBNull is mapped to null here, so a missing short title
          // is stored as null rather than "".
          item._valueData.ShortTitle = (value == DBNull.Value ? null : value?.ToString());
          break;
        case ReferenceTableFieldId.ShortTitleUpdateType:
          value.SetEnumValue((UpdateType v) => item._valueData.ShortTitleUpdateType = v, UpdateType.Automatic);
          break;
        case ReferenceTableFieldId.SourceOfBibliographicInformation:
          item._valueData.SourceOfBibliographicInformation = value?.ToString();
          break;
        case ReferenceTableFieldId.SpecificField1:
          item._valueData.SpecificField1 = value?.ToString();
          break;
        case ReferenceTableFieldId.SpecificField2:
          item._valueData.SpecificField2 = value?.ToString();
          break;
        case ReferenceTableFieldId.SpecificField3:
          item._valueData.SpecificField3 = value?.ToString();
          break;
        case ReferenceTableFieldId.SpecificField4:
          item._valueData.SpecificField4 = value?.ToString();
          break;
        case ReferenceTableFieldId.SpecificField5:
          item._valueData.SpecificField5 = value?.ToString();
          break;
        case ReferenceTableFieldId.SpecificField6:
          item._valueData.SpecificField6 = value?.ToString();
          break;
        case ReferenceTableFieldId.SpecificField7:
          item._valueData.SpecificField7 = value?.ToString();
          break;
        // We don't set the StaticIdss directly, cause this here is really slow.
        // So we add them to the _valueData, so in OnFinished there can be added
        // all ids, cause this is maybe much faster.
        case ReferenceTableFieldId.StaticIDs:
          // A null, empty or DBNull value gives an empty list, since DBNull.ToString is empty; any
          // other value is parsed as a JSON list of Guids.
          var newStaticIds = string.IsNullOrEmpty(value?.ToString()) ? new List<Guid>() : CitaviJsonConvert.DeserializeObject<List<Guid>>(value?.ToString());
          // Under multi-user sync the new ids are appended to the current StaticIds through the
          // public property. Otherwise they are added to the private list in _valueData.
          if (useBackslashLineFeedPatch)
          {
            item.StaticIds = item.StaticIds.Concat(newStaticIds);
          }
          else
          {
            item._valueData.StaticIds.AddRange(newStaticIds);
          }
          break;
        case ReferenceTableFieldId.StorageMedium:
          item._valueData.StorageMedium = value?.ToString();
          break;
        case ReferenceTableFieldId.Subtitle:
          // Under multi-user sync the loaded text goes to the public SubtitleTagged setter instead
          // of the plain Subtitle field. Title and TitleSupplement below follow the same pattern.
          if (useBackslashLineFeedPatch)
            item.SubtitleTagged = value?.ToString();
          else
            item._valueData.Subtitle = value?.ToString();
          break;
        case ReferenceTableFieldId.SubtitleTagged:
          item._valueData.SubtitleTagged = value?.ToString();
          break;
        case ReferenceTableFieldId.TableOfContents:
          item._tableOfContents._valueData.TextText = value?.ToString();
          break;
        case ReferenceTableFieldId.TableOfContentsFormatted:
          item._tableOfContents._valueData.TextRtf = value?.ToString();
          break;
        case ReferenceTableFieldId.TableOfContentsHtml:
          item._tableOfContents._valueData.TextHtml = value?.ToString();
          break;
        case ReferenceTableFieldId.TableOfContentsComplexity:
          value.SetEnumValue((ComplexityLevel v) => item._tableOfContents._valueData.TextComplexity = v, ComplexityLevel.Simple);
          break;
        case ReferenceTableFieldId.TableOfContentsSourceTextFormat:
          value.SetEnumValue((TextFormat v) => item._tableOfContents._valueData.TextSourceTextFormat = v, TextFormat.Text);
          break;
        case ReferenceTableFieldId.TextLinks:
          item._valueData.TextLinks = value?.ToString();
          break;
        case ReferenceTableFieldId.Title:
          if (useBackslashLineFeedPatch)
            item.TitleTagged = value?.ToString();
          else
            item._valueData.Title = value?.ToString();
          break;
        case ReferenceTableFieldId.TitleTagged:
          item._valueData.TitleTagged = value?.ToString();
          break;
        case ReferenceTableFieldId.TitleInOtherLanguages:
          item._valueData.TitleInOtherLanguages = value?.ToString();
          break;
        case ReferenceTableFieldId.TitleSupplement:
          if (useBackslashLineFeedPatch)
            item.TitleSupplementTagged = value?.ToString();
          else
            item._valueData.TitleSupplement = value?.ToString();
          break;
        case ReferenceTableFieldId.TitleSupplementTagged:
          item._valueData.TitleSupplementTagged = value?.ToString();
          break;
        case ReferenceTableFieldId.TranslatedTitle:
          item._valueData.TranslatedTitle = value?.ToString();
          break;
        case ReferenceTableFieldId.UniformTitle:
          item._valueData.UniformTitle = value?.ToString();
          break;
        case ReferenceTableFieldId.Volume:
          item._valueData.Volume = value?.ToString();
          break;
        case ReferenceTableFieldId.Year:
          item._valueData.Year = value?.ToString();
          break;
        case ReferenceTableFieldId.YearResolved:
          item._valueData.YearResolved = value?.ToString();
          break;
        // Both columns are derived from PageRange by GetValueForDb, so loading them stores
        // nothing.
        case ReferenceTableFieldId.PageRangeNumber:
        case ReferenceTableFieldId.PageRangeNumeralSystem:
          break;
        default:

          // Reached by ID and the creation and modification columns.
          base.SetValueFromDb(item, value);
          break;
      }
    }

    /// <summary>
    /// Answers whether this column belongs to a subset by searching the subset's list for this
    /// instance. The nine rich-text columns search the list built without modification info, and
    /// every other column searches the list built with it. The flag only changes the
    /// ReferenceCloudDbXml list, so there the four creation and modification columns count as
    /// serialized. For example, AbstractHtml under ReferenceFullWeb gives false, and CreatedOn
    /// under ReferenceCloudDbXml gives true.
    /// </summary>
    public bool ShouldSerialize(CloudProjectSubset subset)
    {
      switch (FieldId)
      {
        case ReferenceTableFieldId.Abstract:
          return GetTableFieldDescriptors(subset).Contains(Abstract);
        case ReferenceTableFieldId.AbstractFormatted:
          return GetTableFieldDescriptors(subset).Contains(AbstractFormatted);
        case ReferenceTableFieldId.AbstractHtml:
          return GetTableFieldDescriptors(subset).Contains(AbstractHtml);
        case ReferenceTableFieldId.Evaluation:
          return GetTableFieldDescriptors(subset).Contains(Evaluation);
        case ReferenceTableFieldId.EvaluationFormatted:
          return GetTableFieldDescriptors(subset).Contains(EvaluationFormatted);
        case ReferenceTableFieldId.EvaluationHtml:
          return GetTableFieldDescriptors(subset).Contains(EvaluationHtml);
        case ReferenceTableFieldId.TableOfContents:
          return GetTableFieldDescriptors(subset).Contains(TableOfContents);
        case ReferenceTableFieldId.TableOfContentsFormatted:
          return GetTableFieldDescriptors(subset).Contains(TableOfContentsFormatted);
        case ReferenceTableFieldId.TableOfContentsHtml:
          return GetTableFieldDescriptors(subset).Contains(TableOfContentsHtml);
        default:
          return GetTableFieldDescriptors(subset, true).Contains(this);
      }
    }

    /// <summary>
    /// Forwards with default(CheckReferenceDifferenceOptions) as the options.
    /// </summary>
    public bool ValueEquals(ZenlaNia.Citavi.Reference x, ZenlaNia.Citavi.Reference y)
        => ValueEquals(x, y, default(CheckReferenceDifferenceOptions));

    /// <summary>
    /// Compares one field of two references. The order of the checks matters: virtual fields,
    /// Guid-typed fields and, unless the options ask for them, creation and modification fields are
    /// treated as equal first. The cover path may be decided by its comparison mode. Every other
    /// field compares the two GetValueForDb results through the base ValueEquals.
    /// </summary>
    public bool ValueEquals(ZenlaNia.Citavi.Reference x, ZenlaNia.Citavi.Reference y, CheckReferenceDifferenceOptions options)
    {
      if (IsVirtual)
        return true;

      if (DataType == typeof(Guid))
        return true;

      // Null options behave like options with CheckCreationAndModificationInfo switched off.
      if ((options == null || !options.CheckCreationAndModificationInfo) && IsCreationOrModificationInfo)
        return true;

      if (options != null && FieldId == ReferenceTableFieldId.CoverPath)
      {
        // Smart uses LinkedResource.IsEqualSmart on the two covers and None ignores the cover. Any
        // other mode falls through to comparing the serialized database values, where an
        // unattached cover is DBNull.
        switch (options.LinkedResourceComparisonMode)
        {
          case LinkedResourceComparisonMode.Smart:
            return LinkedResource.IsEqualSmart(x._coverPath, y._coverPath);
          case LinkedResourceComparisonMode.None:
            return true;
        }
      }

      // Because database values are compared, differences that the database form drops are
      // invisible. For example, if both abstracts have source format Html, AbstractFormatted is
      // DBNull for both, so any RTF they hold is never compared.
      var xValue = GetValueForDb(x);
      var yValue = GetValueForDb(y);

      return base.ValueEquals(xValue, yValue);
    }

    /// <summary>
    /// Determines whether the given member should be serialized.
    /// </summary>
    public static bool ShouldSerializeNonTableFieldDescriptorProperty(string propertyName, CloudProjectSubset subset)
    {
      // Decides whether a reference property that is not a table column, such as the id lists of
      // related entities, is serialized for a subset. NotesLocationsTasks, Quotations and
      // ShortTitle exclude every such property. The other listed subsets exclude or include named
      // id lists, and any subset not handled here includes everything.
      switch (subset)
      {
        case CloudProjectSubset.ReferenceNotesLocationsTasks:
        case CloudProjectSubset.ReferenceQuotations:
          return false;
        case CloudProjectSubset.ReferenceNavigation:
          if (propertyName == "PublishersIds")
            return false;
          break;
        case CloudProjectSubset.ReferenceTitle:
          if (propertyName == "KeywordsIds" ||
              propertyName == "CategoriesIds" ||
              propertyName == "GroupsIds")
            return false;
          break;
        case CloudProjectSubset.ReferenceShortTitle:
          return false;
        // ReferenceContent works the other way round from the other cases: only the keyword,
        // category and group id lists are included.
        case CloudProjectSubset.ReferenceContent:
          if (propertyName == "KeywordsIds" ||
              propertyName == "CategoriesIds" ||
              propertyName == "GroupsIds")
            return true;

          return false;
        // Locations and annotations do not contains this informations
        case CloudProjectSubset.LocationWithAnnotations:
          // This case matches CloudProjectSubset.LocationWithAnnotations.
          // ReferenceLocationsWithAnnotations has no case here and therefore includes every
          // property.
          if (propertyName == "AuthorsIds" ||
              propertyName == "CollaboratorsIds" ||
              propertyName == "OthersInvolvedIds" ||
              propertyName == "TranslatorsIds" ||
              propertyName == "EditorsIds" ||
              propertyName == "PublishersIds" ||
              propertyName == "KeywordsIds" ||
              propertyName == "CategoriesIds" ||
              propertyName == "GroupsIds")
            return false;
          break;
      }

      // Reached by ReferenceNavigation and ReferenceTitle for names they do not exclude, and by
      // every subset without a case.
      return true;
    }

    /// <summary>
    /// Maps a name to its descriptor, accepting both property descriptor names and column
    /// spellings. For example, "ArxivId", "ArxivID" and "ArXivID" all give ArxivID. The C# string
    /// switch compares case-sensitively, so "pubmedid" gives null. An unknown name returns null
    /// rather than throwing.
    /// </summary>
    public static ReferenceTableFieldDescriptor TryGetTableFieldDescriptor(string fieldName)
    {
      switch (fieldName)
      {
        case "ID":
          return ID;
        case nameof(ReferencePropertyDescriptor.CreatedBy):
          return CreatedBy;
        case nameof(ReferencePropertyDescriptor.CreatedOn):
          return CreatedOn;
        case nameof(ReferencePropertyDescriptor.ModifiedBy):
          return ModifiedBy;
        case nameof(ReferencePropertyDescriptor.ModifiedOn):
          return ModifiedOn;
        case nameof(ReferencePropertyDescriptor.Abstract):
          return Abstract;
        case nameof(ReferencePropertyDescriptor.AbstractRtf):
        case "AbstractFormatted":
          return AbstractFormatted;
        case nameof(ReferencePropertyDescriptor.AbstractHtml):
          return AbstractHtml;
        case nameof(ReferencePropertyDescriptor.AbstractComplexity):
          return AbstractComplexity;
        case nameof(ReferencePropertyDescriptor.AbstractSourceTextFormat):
          return AbstractSourceTextFormat;
        case nameof(ReferencePropertyDescriptor.AccessDate):
          return AccessDate;
        case nameof(ReferencePropertyDescriptor.Additions):
          return Additions;
        case nameof(ReferencePropertyDescriptor.Affiliation):
          return Affiliation;
        case nameof(ReferencePropertyDescriptor.ArxivId):
        case "ArxivID":
        case "ArXivID":
          return ArxivID;
        case nameof(ReferencePropertyDescriptor.BibTeXKey):
          return BibTeXKey;
        case nameof(ReferencePropertyDescriptor.CitationKey):
          return CitationKey;
        case nameof(ReferencePropertyDescriptor.CitationKeyUpdateType):
          return CitationKeyUpdateType;
        case nameof(ReferencePropertyDescriptor.CoverPath):
          return CoverPath;
        case nameof(ReferencePropertyDescriptor.CustomField1):
          return CustomField1;
        case nameof(ReferencePropertyDescriptor.CustomField2):
          return CustomField2;
        case nameof(ReferencePropertyDescriptor.CustomField3):
          return CustomField3;
        case nameof(ReferencePropertyDescriptor.CustomField4):
          return CustomField4;
        case nameof(ReferencePropertyDescriptor.CustomField5):
          return CustomField5;
        case nameof(ReferencePropertyDescriptor.CustomField6):
          return CustomField6;
        case nameof(ReferencePropertyDescriptor.CustomField7):
          return CustomField7;
        case nameof(ReferencePropertyDescriptor.CustomField8):
          return CustomField8;
        case nameof(ReferencePropertyDescriptor.CustomField9):
          return CustomField9;
        case nameof(ReferencePropertyDescriptor.Date):
          return Date;
        case nameof(ReferencePropertyDescriptor.Date2):
          return Date2;
        case "DateForSorting":
          return DateForSorting;
        case nameof(ReferencePropertyDescriptor.Doi):
        case "DOI":
          return DOI;
        case nameof(ReferencePropertyDescriptor.Edition):
          return Edition;
        case nameof(ReferencePropertyDescriptor.Evaluation):
          return Evaluation;
        case nameof(ReferencePropertyDescriptor.EvaluationRtf):
        case "EvaluationFormatted":
          return EvaluationFormatted;
        case nameof(ReferencePropertyDescriptor.EvaluationHtml):
          return EvaluationHtml;
        case nameof(ReferencePropertyDescriptor.EvaluationComplexity):
          return EvaluationComplexity;
        case nameof(ReferencePropertyDescriptor.EvaluationSourceTextFormat):
          return EvaluationSourceTextFormat;
        case nameof(ReferencePropertyDescriptor.HasLabel1):
          return HasLabel1;
        case nameof(ReferencePropertyDescriptor.HasLabel2):
          return HasLabel2;
        case nameof(ReferencePropertyDescriptor.Isbn):
        case "ISBN":
          return ISBN;
        case nameof(ReferencePropertyDescriptor.Language):
          return Language;
        case nameof(ReferencePropertyDescriptor.LanguageCode):
          return LanguageCode;
        case nameof(ReferencePropertyDescriptor.Notes):
          return Notes;
        case nameof(ReferencePropertyDescriptor.Number):
          return Number;
        case "NumberOfAttachments":
          return NumberOfAttachments;
        case nameof(ReferencePropertyDescriptor.NumberOfVolumes):
          return NumberOfVolumes;
        case nameof(ReferencePropertyDescriptor.OnlineAddress):
          return OnlineAddress;
        case nameof(ReferencePropertyDescriptor.OriginalCheckedBy):
          return OriginalCheckedBy;
        case nameof(ReferencePropertyDescriptor.OriginalPublication):
          return OriginalPublication;
        case nameof(ReferencePropertyDescriptor.PageCount):
          return PageCount;
        case nameof(ReferencePropertyDescriptor.PageRange):
          return PageRange;
        case "PageRangeNumber":
          return PageRangeNumber;
        case "PageRangeNumeralSystem":
          return PageRangeNumeralSystem;
        case nameof(ReferencePropertyDescriptor.ParallelTitle):
          return ParallelTitle;
        case "PeriodicalID":
          return PeriodicalID;
        case nameof(ReferencePropertyDescriptor.PlaceOfPublication):
          return PlaceOfPublication;
        case nameof(ReferencePropertyDescriptor.PmcId):
        case "PMCID":
          return PMCID;
        case nameof(ReferencePropertyDescriptor.Price):
          return Price;
        case nameof(ReferencePropertyDescriptor.PubMedId):
        case "PubMedid":
        case "PubMedID":
          return PubMedID;
        case nameof(ReferencePropertyDescriptor.Rating):
          return Rating;
        case nameof(ReferencePropertyDescriptor.ReferenceType):
          return ReferenceType;
        case "ReservedData":
          return ReservedData;
        case "SeriesTitleID":
          return SeriesTitleID;
        case nameof(ReferencePropertyDescriptor.ShortTitle):
          return ShortTitle;
        case nameof(ReferencePropertyDescriptor.ShortTitleUpdateType):
          return ShortTitleUpdateType;
        case nameof(ReferencePropertyDescriptor.SourceOfBibliographicInformation):
          return SourceOfBibliographicInformation;
        case nameof(ReferencePropertyDescriptor.SpecificField1):
          return SpecificField1;
        case nameof(ReferencePropertyDescriptor.SpecificField2):
          return SpecificField2;
        case nameof(ReferencePropertyDescriptor.SpecificField3):
          return SpecificField3;
        case nameof(ReferencePropertyDescriptor.SpecificField4):
          return SpecificField4;
        case nameof(ReferencePropertyDescriptor.SpecificField5):
          return SpecificField5;
        case nameof(ReferencePropertyDescriptor.SpecificField6):
          return SpecificField6;
        case nameof(ReferencePropertyDescriptor.SpecificField7):
          return SpecificField7;
        case nameof(ReferencePropertyDescriptor.StorageMedium):
          return StorageMedium;
        case "StaticIDs":
          return StaticIDs;
        case nameof(ReferencePropertyDescriptor.Subtitle):
          return Subtitle;
        case nameof(ReferencePropertyDescriptor.SubtitleTagged):
          return SubtitleTagged;
        case nameof(ReferencePropertyDescriptor.TableOfContents):
          return TableOfContents;
        case nameof(ReferencePropertyDescriptor.TableOfContentsRtf):
        case "TableOfContentsFormatted":
          return TableOfContentsFormatted;
        case nameof(ReferencePropertyDescriptor.TableOfContentsHtml):
          return TableOfContentsHtml;
        case nameof(ReferencePropertyDescriptor.TableOfContentsComplexity):
          return TableOfContentsComplexity;
        case nameof(ReferencePropertyDescriptor.TableOfContentsSourceTextFormat):
          return TableOfContentsSourceTextFormat;
        case nameof(ReferencePropertyDescriptor.TextLinks):
          return TextLinks;
        case nameof(ReferencePropertyDescriptor.Title):
          return Title;
        case nameof(ReferencePropertyDescriptor.TitleTagged):
          return TitleTagged;
        case nameof(ReferencePropertyDescriptor.TitleInOtherLanguages):
          return TitleInOtherLanguages;
        case nameof(ReferencePropertyDescriptor.TitleSupplement):
          return TitleSupplement;
        case nameof(ReferencePropertyDescriptor.TitleSupplementTagged):
          return TitleSupplementTagged;
        case nameof(ReferencePropertyDescriptor.TranslatedTitle):
          return TranslatedTitle;
        case nameof(ReferencePropertyDescriptor.UniformTitle):
          return UniformTitle;
        case nameof(ReferencePropertyDescriptor.Volume):
          return Volume;
        case nameof(ReferencePropertyDescriptor.Year):
          return Year;
        case nameof(ReferencePropertyDescriptor.YearResolved):
          return YearResolved;
        default:
          return null;
      }
    }

    #endregion static members

    /// <summary>
    /// Predicts whether SetValueFromDb with the same value would change item, using the same
    /// conversions and the same lookup choices. Text columns compare the string form of the value
    /// with the current backing field through Differs, so a DBNull input is compared as an empty
    /// string. Fields without a case defer to the base implementation.
    /// </summary>
    internal bool WillUpdate(ZenlaNia.Citavi.Reference item, object value)
    {
      var stringValue = value?.ToString();
      // Differs compares with NullEqualsEmptyOrdinalStringEqualityComparer.Default and is true
      // when the two strings are not equal under that comparer.
      bool Differs(string current) => !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(stringValue, current);

      switch (FieldId)
      {
        case ReferenceTableFieldId.Abstract:
          return Differs(item._abstract._valueData.TextText);
        case ReferenceTableFieldId.AbstractFormatted:
          return Differs(item._abstract._valueData.TextRtf);
        case ReferenceTableFieldId.AbstractHtml:
          return Differs(item._abstract._valueData.TextHtml);
        case ReferenceTableFieldId.AbstractComplexity:
          return EnumUtility.WillUpdate(value, () => item._abstract._valueData.TextComplexity, ComplexityLevel.Simple);
        case ReferenceTableFieldId.AbstractSourceTextFormat:
          return EnumUtility.WillUpdate(value, () => item._abstract._valueData.TextSourceTextFormat, TextFormat.Text);
        case ReferenceTableFieldId.AccessDate:
          return Differs(item._valueData.AccessDate);
        case ReferenceTableFieldId.Additions:
          return Differs(item._valueData.Additions);
        case ReferenceTableFieldId.Affiliation:
          return Differs(item._valueData.Affiliation);
        case ReferenceTableFieldId.ArXivID:
          return Differs(item._valueData.ArxivId);
        case ReferenceTableFieldId.BibTeXKey:
          return Differs(item._valueData.BibTeXKey);
        case ReferenceTableFieldId.CitationKey:
          return Differs(item._valueData.CitationKey);
        case ReferenceTableFieldId.CitationKeyUpdateType:
          return EnumUtility.WillUpdate(value, () => item._valueData.CitationKeyUpdateType, UpdateType.Automatic);
        case ReferenceTableFieldId.CoverPath:
          // The cover path is deserialized the same way as in SetValueFromDb, with DBNull giving
          // null.
          var newCoverPath = value == DBNull.Value ? null : CitaviJsonConvert.DeserializeObject<LinkedResource>(stringValue, null, CitaviSerializationContextType.Reference_WriteToDb);
          // A cover path counts as changing when an incoming resource exists and the reference has
          // no cover path yet or a different one. NULL input gives false.
          if (newCoverPath == null)
            return false;
          // The new cover is compared with the current one using LinkedResource.Equals.
          return item._coverPath == null || !item._coverPath.Equals(newCoverPath);
        case ReferenceTableFieldId.CustomField1:
          return Differs(item._valueData.CustomField1);
        case ReferenceTableFieldId.CustomField2:
          return Differs(item._valueData.CustomField2);
        case ReferenceTableFieldId.CustomField3:
          return Differs(item._valueData.CustomField3);
        case ReferenceTableFieldId.CustomField4:
          return Differs(item._valueData.CustomField4);
        case ReferenceTableFieldId.CustomField5:
          return Differs(item._valueData.CustomField5);
        case ReferenceTableFieldId.CustomField6:
          return Differs(item._valueData.CustomField6);
        case ReferenceTableFieldId.CustomField7:
          return Differs(item._valueData.CustomField7);
        case ReferenceTableFieldId.CustomField8:
          return Differs(item._valueData.CustomField8);
        case ReferenceTableFieldId.CustomField9:
          return Differs(item._valueData.CustomField9);
        case ReferenceTableFieldId.Date:
          return Differs(item._valueData.Date);
        case ReferenceTableFieldId.Date2:
          return Differs(item._valueData.Date2);
        case ReferenceTableFieldId.DOI:
          return Differs(item._valueData.Doi);
        case ReferenceTableFieldId.Edition:
          return Differs(item._valueData.Edition);
        case ReferenceTableFieldId.Evaluation:
          return Differs(item._evaluation._valueData.TextText);
        case ReferenceTableFieldId.EvaluationFormatted:
          return Differs(item._evaluation._valueData.TextRtf);
        case ReferenceTableFieldId.EvaluationHtml:
          return Differs(item._evaluation._valueData.TextHtml);
        case ReferenceTableFieldId.EvaluationComplexity:
          return EnumUtility.WillUpdate(value, () => item._evaluation._valueData.TextComplexity, ComplexityLevel.Simple);
        case ReferenceTableFieldId.EvaluationSourceTextFormat:
          return EnumUtility.WillUpdate(value, () => item._evaluation._valueData.TextSourceTextFormat, TextFormat.Text);
        case ReferenceTableFieldId.HasLabel1:
          return WillUpdateBool(value, () => item._valueData.HasLabel1, false);
        case ReferenceTableFieldId.HasLabel2:
          return WillUpdateBool(value, () => item._valueData.HasLabel2, false);
        case ReferenceTableFieldId.ISBN:
          var isbn = item._valueData.Isbn;
          // The stored Isbn is compared with the incoming string through Isbn.Equals.
          return !isbn.Equals(stringValue);
        case ReferenceTableFieldId.Language:
          return Differs(item._valueData.Language);
        case ReferenceTableFieldId.LanguageCode:
          return Differs(item._valueData.LanguageCode);
        case ReferenceTableFieldId.Notes:
          return Differs(item._valueData.Notes);
        case ReferenceTableFieldId.Number:
          return Differs(item._valueData.Number);
        case ReferenceTableFieldId.NumberOfAttachments:
          // An unparsable value gives false, matching SetValueFromDb, which leaves the count
          // unchanged in that case.
          if (int.TryParse(stringValue, out var numberOfAttachments))
            return item.DataContractNumberOfAttachments != numberOfAttachments;
          return false;
        case ReferenceTableFieldId.NumberOfVolumes:
          return Differs(item._valueData.NumberOfVolumes);
        case ReferenceTableFieldId.OnlineAddress:
          return Differs(item._valueData.OnlineAddress);
        case ReferenceTableFieldId.OriginalCheckedBy:
          return Differs(item._valueData.OriginalCheckedBy);
        case ReferenceTableFieldId.OriginalPublication:
          return Differs(item._valueData.OriginalPublication);
        case ReferenceTableFieldId.PageCount:
          ZenlaNia.PageCount newPageCount;
          // DesktopCloud projects convert the page count with a string cast. Other projects parse
          // it from XML, with DBNull treated as PageCount.Empty.
          if (item.Project.ProjectType == ProjectType.DesktopCloud)
            newPageCount = (ZenlaNia.PageCount)stringValue;
          else
            newPageCount = value == DBNull.Value ? ZenlaNia.PageCount.Empty : ZenlaNia.PageCount.FromXml(stringValue);
          return !item._valueData.PageCount.Equals(newPageCount);
        case ReferenceTableFieldId.PageRange:
          var newPageRange = value == DBNull.Value ? ZenlaNia.PageRange.Empty : ZenlaNia.PageRange.FromXml(stringValue);
          return !item._valueData.PageRange.Equals(newPageRange);
        case ReferenceTableFieldId.PageRangeNumber:
        // Both derived columns are never written on load, so they never count as an update.
        case ReferenceTableFieldId.PageRangeNumeralSystem:
          return false;
        case ReferenceTableFieldId.ParallelTitle:
          return Differs(item._valueData.ParallelTitle);
        case ReferenceTableFieldId.PeriodicalID:
          // The periodical is found with the same lookup choice as in SetValueFromDb, and
          // WillUpdateNullableCrossReference compares the result with _periodical.
          Func<Guid, Periodical> findPeriodical = item.Project.DesktopProjectConfiguration?.IsLoaded == true ? id => item.Project.Periodicals.FindId(id) : (Func<Guid, Periodical>)(id => item.Project.LoadBucket.FindId<Periodical>(id));
          return this.WillUpdateNullableCrossReference(item, value, findPeriodical, r => r._periodical);
        case ReferenceTableFieldId.PlaceOfPublication:
          return Differs(item._valueData.PlaceOfPublication);
        case ReferenceTableFieldId.PMCID:
          return Differs(item._valueData.PmcId);
        case ReferenceTableFieldId.Price:
          return Differs(item._valueData.Price);
        case ReferenceTableFieldId.PubMedID:
          return Differs(item._valueData.PubMedId);
        case ReferenceTableFieldId.Rating:
          // The incoming value is converted with Convert.ToInt16 and compared with the stored
          // rating, so null compares as 0.
          return item._valueData.Rating != Convert.ToInt16(value);
        case ReferenceTableFieldId.ReferenceType:
          // The type resolved from the incoming id string is compared with the current one using
          // !=.
          return item._referenceType != ZenlaNia.Citavi.ReferenceType.GetReferenceType(stringValue);
        case ReferenceTableFieldId.ReservedData:
          return Differs(item._valueData.ReservedData);
        case ReferenceTableFieldId.SeriesTitleID:
          Func<Guid, SeriesTitle> findSeriesTitle = item.Project.DesktopProjectConfiguration?.IsLoaded == true ? id => item.Project.SeriesTitles.FindId(id) : (Func<Guid, SeriesTitle>)(id => item.Project.LoadBucket.FindId<SeriesTitle>(id));
          return this.WillUpdateNullableCrossReference(item, value, findSeriesTitle, r => r._seriesTitle);
        case ReferenceTableFieldId.ShortTitle:
          // A null or empty incoming short title never counts as an update.
          if (string.IsNullOrEmpty(stringValue))
            return false;
          return Differs(item._valueData.ShortTitle);
        case ReferenceTableFieldId.ShortTitleUpdateType:
          return EnumUtility.WillUpdate(value, () => item._valueData.ShortTitleUpdateType, UpdateType.Automatic);
        case ReferenceTableFieldId.SourceOfBibliographicInformation:
          return Differs(item._valueData.SourceOfBibliographicInformation);
        case ReferenceTableFieldId.SpecificField1:
          return Differs(item._valueData.SpecificField1);
        case ReferenceTableFieldId.SpecificField2:
          return Differs(item._valueData.SpecificField2);
        case ReferenceTableFieldId.SpecificField3:
          return Differs(item._valueData.SpecificField3);
        case ReferenceTableFieldId.SpecificField4:
          return Differs(item._valueData.SpecificField4);
        case ReferenceTableFieldId.SpecificField5:
          return Differs(item._valueData.SpecificField5);
        case ReferenceTableFieldId.SpecificField6:
          return Differs(item._valueData.SpecificField6);
        case ReferenceTableFieldId.SpecificField7:
          return Differs(item._valueData.SpecificField7);
        case ReferenceTableFieldId.StaticIDs:
          // Predicts the result of merging: the current ids are concatenated with the loaded ones
          // and made distinct, then compared in order with the private list. For example, current
          // [a] plus loaded [a] merges to [a], which gives false if the private list is [a].
          var loadedStaticIds = string.IsNullOrEmpty(stringValue) ? new List<Guid>() : CitaviJsonConvert.DeserializeObject<List<Guid>>(stringValue);
          var mergedStaticIds = item.StaticIds.Concat(loadedStaticIds).Distinct();
          return !SequenceEqualityComparer<Guid>.Default.Equals(mergedStaticIds, item._valueData.StaticIds);
        case ReferenceTableFieldId.StorageMedium:
          return Differs(item._valueData.StorageMedium);
        case ReferenceTableFieldId.Subtitle:
          // When a tagged subtitle exists, the incoming value is compared with it, since the
          // multi-user load path writes the tagged form. Otherwise it is compared with the plain
          // subtitle. Title and TitleSupplement below follow the same rule.
          if (!string.IsNullOrEmpty(item._valueData.SubtitleTagged))
            return Differs(item._valueData.SubtitleTagged);
          return Differs(item._valueData.Subtitle);
        case ReferenceTableFieldId.SubtitleTagged:
          return Differs(item._valueData.SubtitleTagged);
        case ReferenceTableFieldId.TableOfContents:
          return Differs(item._tableOfContents._valueData.TextText);
        case ReferenceTableFieldId.TableOfContentsFormatted:
          return Differs(item._tableOfContents._valueData.TextRtf);
        case ReferenceTableFieldId.TableOfContentsHtml:
          return Differs(item._tableOfContents._valueData.TextHtml);
        case ReferenceTableFieldId.TableOfContentsComplexity:
          return EnumUtility.WillUpdate(value, () => item._tableOfContents._valueData.TextComplexity, ComplexityLevel.Simple);
        case ReferenceTableFieldId.TableOfContentsSourceTextFormat:
          return EnumUtility.WillUpdate(value, () => item._tableOfContents._valueData.TextSourceTextFormat, TextFormat.Text);
        case ReferenceTableFieldId.TextLinks:
          return Differs(item._valueData.TextLinks);
        case ReferenceTableFieldId.Title:
          if (!string.IsNullOrEmpty(item._valueData.TitleTagged))
            return Differs(item._valueData.TitleTagged);
          return Differs(item._valueData.Title);
        case ReferenceTableFieldId.TitleTagged:
          return Differs(item._valueData.TitleTagged);
        case ReferenceTableFieldId.TitleInOtherLanguages:
          return Differs(item._valueData.TitleInOtherLanguages);
        case ReferenceTableFieldId.TitleSupplement:
          if (!string.IsNullOrEmpty(item._valueData.TitleSupplementTagged))
            return Differs(item._valueData.TitleSupplementTagged);
          return Differs(item._valueData.TitleSupplement);
        case ReferenceTableFieldId.TitleSupplementTagged:
          return Differs(item._valueData.TitleSupplementTagged);
        case ReferenceTableFieldId.TranslatedTitle:
          return Differs(item._valueData.TranslatedTitle);
        case ReferenceTableFieldId.UniformTitle:
          return Differs(item._valueData.UniformTitle);
        case ReferenceTableFieldId.Volume:
          return Differs(item._valueData.Volume);
        case ReferenceTableFieldId.Year:
          return Differs(item._valueData.Year);
        case ReferenceTableFieldId.YearResolved:
          return Differs(item._valueData.YearResolved);
        default:
          // Reached by ID and the creation and modification columns.
          return base.WillUpdate(item, value);
      }
    }

    #region member definitions

    /// <summary>
    /// One shared instance per field id. GetTableFieldDescriptors, TryGetTableFieldDescriptor and
    /// ShouldSerialize return and look up these exact instances.
    /// </summary>
    public static readonly ReferenceTableFieldDescriptor ID = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.ID);
    public static readonly ReferenceTableFieldDescriptor CreatedBy = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.CreatedBy);
    public static readonly ReferenceTableFieldDescriptor CreatedOn = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.CreatedOn);
    public static readonly ReferenceTableFieldDescriptor ModifiedBy = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.ModifiedBy);
    public static readonly ReferenceTableFieldDescriptor ModifiedOn = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.ModifiedOn);
    public static readonly ReferenceTableFieldDescriptor Abstract = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.Abstract);
    public static readonly ReferenceTableFieldDescriptor AbstractFormatted = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.AbstractFormatted);
    public static readonly ReferenceTableFieldDescriptor AbstractHtml = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.AbstractHtml);
    public static readonly ReferenceTableFieldDescriptor AbstractComplexity = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.AbstractComplexity);
    public static readonly ReferenceTableFieldDescriptor AbstractSourceTextFormat = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.AbstractSourceTextFormat);
    public static readonly ReferenceTableFieldDescriptor AccessDate = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.AccessDate);
    public static readonly ReferenceTableFieldDescriptor Additions = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.Additions);
    public static readonly ReferenceTableFieldDescriptor Affiliation = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.Affiliation);
    public static readonly ReferenceTableFieldDescriptor ArxivID = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.ArXivID);
    public static readonly ReferenceTableFieldDescriptor BibTeXKey = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.BibTeXKey);
    public static readonly ReferenceTableFieldDescriptor CitationKey = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.CitationKey);
    public static readonly ReferenceTableFieldDescriptor CitationKeyUpdateType = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.CitationKeyUpdateType);
    public static readonly ReferenceTableFieldDescriptor CoverPath = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.CoverPath);
    public static readonly ReferenceTableFieldDescriptor CustomField1 = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.CustomField1);
    public static readonly ReferenceTableFieldDescriptor CustomField2 = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.CustomField2);
    public static readonly ReferenceTableFieldDescriptor CustomField3 = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.CustomField3);
    public static readonly ReferenceTableFieldDescriptor CustomField4 = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.CustomField4);
    public static readonly ReferenceTableFieldDescriptor CustomField5 = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.CustomField5);
    public static readonly ReferenceTableFieldDescriptor CustomField6 = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.CustomField6);
    public static readonly ReferenceTableFieldDescriptor CustomField7 = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.CustomField7);
    public static readonly ReferenceTableFieldDescriptor CustomField8 = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.CustomField8);
    public static readonly ReferenceTableFieldDescriptor CustomField9 = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.CustomField9);
    public static readonly ReferenceTableFieldDescriptor Date = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.Date);
    public static readonly ReferenceTableFieldDescriptor Date2 = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.Date2);
    public static readonly ReferenceTableFieldDescriptor DateForSorting = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.DateForSorting);
    public static readonly ReferenceTableFieldDescriptor DOI = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.DOI);
    public static readonly ReferenceTableFieldDescriptor Edition = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.Edition);
    public static readonly ReferenceTableFieldDescriptor Evaluation = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.Evaluation);
    public static readonly ReferenceTableFieldDescriptor EvaluationFormatted = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.EvaluationFormatted);
    public static readonly ReferenceTableFieldDescriptor EvaluationHtml = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.EvaluationHtml);
    public static readonly ReferenceTableFieldDescriptor EvaluationComplexity = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.EvaluationComplexity);
    public static readonly ReferenceTableFieldDescriptor EvaluationSourceTextFormat = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.EvaluationSourceTextFormat);
    public static readonly ReferenceTableFieldDescriptor HasLabel1 = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.HasLabel1);
    public static readonly ReferenceTableFieldDescriptor HasLabel2 = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.HasLabel2);
    public static readonly ReferenceTableFieldDescriptor ISBN = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.ISBN);
    public static readonly ReferenceTableFieldDescriptor Language = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.Language);
    public static readonly ReferenceTableFieldDescriptor LanguageCode = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.LanguageCode);
    public static readonly ReferenceTableFieldDescriptor Notes = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.Notes);
    public static readonly ReferenceTableFieldDescriptor Number = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.Number);
    public static readonly ReferenceTableFieldDescriptor NumberOfAttachments = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.NumberOfAttachments);
    public static readonly ReferenceTableFieldDescriptor NumberOfVolumes = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.NumberOfVolumes);
    public static readonly ReferenceTableFieldDescriptor OnlineAddress = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.OnlineAddress);
    public static readonly ReferenceTableFieldDescriptor OriginalCheckedBy = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.OriginalCheckedBy);
    public static readonly ReferenceTableFieldDescriptor OriginalPublication = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.OriginalPublication);
    public static readonly ReferenceTableFieldDescriptor PageCount = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.PageCount);
    public static readonly ReferenceTableFieldDescriptor PageRange = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.PageRange);
    public static readonly ReferenceTableFieldDescriptor PageRangeNumber = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.PageRangeNumber);
    public static readonly ReferenceTableFieldDescriptor PageRangeNumeralSystem = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.PageRangeNumeralSystem);
    public static readonly ReferenceTableFieldDescriptor ParallelTitle = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.ParallelTitle);
    public static readonly ReferenceTableFieldDescriptor PeriodicalID = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.PeriodicalID);
    public static readonly ReferenceTableFieldDescriptor PlaceOfPublication = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.PlaceOfPublication);
    public static readonly ReferenceTableFieldDescriptor PMCID = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.PMCID);
    public static readonly ReferenceTableFieldDescriptor Price = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.Price);
    public static readonly ReferenceTableFieldDescriptor PubMedID = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.PubMedID);
    public static readonly ReferenceTableFieldDescriptor Rating = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.Rating);
    public static readonly ReferenceTableFieldDescriptor ReferenceType = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.ReferenceType);
    public static readonly ReferenceTableFieldDescriptor ReservedData = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.ReservedData);
    public static readonly ReferenceTableFieldDescriptor SeriesTitleID = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.SeriesTitleID);
    public static readonly ReferenceTableFieldDescriptor ShortTitle = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.ShortTitle);
    public static readonly ReferenceTableFieldDescriptor ShortTitleUpdateType = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.ShortTitleUpdateType);
    public static readonly ReferenceTableFieldDescriptor SourceOfBibliographicInformation = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.SourceOfBibliographicInformation);
    public static readonly ReferenceTableFieldDescriptor SpecificField1 = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.SpecificField1);
    public static readonly ReferenceTableFieldDescriptor SpecificField2 = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.SpecificField2);
    public static readonly ReferenceTableFieldDescriptor SpecificField3 = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.SpecificField3);
    public static readonly ReferenceTableFieldDescriptor SpecificField4 = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.SpecificField4);
    public static readonly ReferenceTableFieldDescriptor SpecificField5 = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.SpecificField5);
    public static readonly ReferenceTableFieldDescriptor SpecificField6 = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.SpecificField6);
    public static readonly ReferenceTableFieldDescriptor SpecificField7 = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.SpecificField7);
    public static readonly ReferenceTableFieldDescriptor StorageMedium = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.StorageMedium);
    public static readonly ReferenceTableFieldDescriptor StaticIDs = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.StaticIDs);
    public static readonly ReferenceTableFieldDescriptor Subtitle = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.Subtitle);
    public static readonly ReferenceTableFieldDescriptor SubtitleTagged = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.SubtitleTagged);
    public static readonly ReferenceTableFieldDescriptor TableOfContents = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.TableOfContents);
    public static readonly ReferenceTableFieldDescriptor TableOfContentsFormatted = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.TableOfContentsFormatted);
    public static readonly ReferenceTableFieldDescriptor TableOfContentsHtml = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.TableOfContentsHtml);
    public static readonly ReferenceTableFieldDescriptor TableOfContentsComplexity = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.TableOfContentsComplexity);
    public static readonly ReferenceTableFieldDescriptor TableOfContentsSourceTextFormat = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.TableOfContentsSourceTextFormat);
    public static readonly ReferenceTableFieldDescriptor TextLinks = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.TextLinks);
    public static readonly ReferenceTableFieldDescriptor Title = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.Title);
    public static readonly ReferenceTableFieldDescriptor TitleTagged = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.TitleTagged);
    public static readonly ReferenceTableFieldDescriptor TitleInOtherLanguages = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.TitleInOtherLanguages);
    public static readonly ReferenceTableFieldDescriptor TitleSupplement = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.TitleSupplement);
    public static readonly ReferenceTableFieldDescriptor TitleSupplementTagged = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.TitleSupplementTagged);
    public static readonly ReferenceTableFieldDescriptor TranslatedTitle = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.TranslatedTitle);
    public static readonly ReferenceTableFieldDescriptor UniformTitle = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.UniformTitle);
    public static readonly ReferenceTableFieldDescriptor Volume = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.Volume);
    public static readonly ReferenceTableFieldDescriptor Year = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.Year);
    public static readonly ReferenceTableFieldDescriptor YearResolved = new ReferenceTableFieldDescriptor(ReferenceTableFieldId.YearResolved);

    /// <summary>
    /// The explicit ITableFieldDescriptor implementation exposes the typed
    /// CorrespondingPropertyDescriptor as an ICitaviPropertyDescriptor, so it also throws for any
    /// id without a mapping.
    /// </summary>
    ICitaviPropertyDescriptor ITableFieldDescriptor<Reference>.CorrespondingPropertyDescriptor
      => CorrespondingPropertyDescriptor;

    #endregion member definitions
  }
}
