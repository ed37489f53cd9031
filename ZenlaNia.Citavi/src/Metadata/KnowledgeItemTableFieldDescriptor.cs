/*
 * Maps each column of the knowledge-item table onto a KnowledgeItem. Each column is described by
 * its .NET type, SQL type, default value, select expression and XML export rule, and every column
 * has one shared static instance. Values go to the database through GetValueForDb and come back
 * through SetValueFromDb. WillUpdate decodes an incoming cell the same way SetValueFromDb does and
 * reports whether applying it would change the item. GetTableFieldDescriptors fixes the column
 * order and the column set for each cloud project subset, and ShouldSerialize and EntityEquals are
 * built on those lists. EntityEquals compares two items column by column through their database
 * form, then compares their groups, keywords and categories.
 */
using ZenlaNia.Citavi.Serialization;
using ZenlaNia.Logging;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ZenlaNia.Citavi.Metadata
{
    /// <summary>
    /// Instances come only from the private constructor, through the static readonly fields at the
    /// end of the class. Each column therefore has one descriptor object, and the lists, lookups
    /// and Except/Contains calls below all hand out and compare those shared objects.
    /// </summary>
    internal class KnowledgeItemTableFieldDescriptor : TableFieldDescriptor, ITableFieldDescriptor<KnowledgeItem>
    {
        #region Properties
        /// <summary>
        /// Fields that exist only in the database (AnnotationId, PageRangeNumber,
        /// PageRangeNumeralSystem, ReservedData, SortFullName) map to null. An id added to the enum without a
        /// case here throws.
        /// </summary>
        public KnowledgeItemPropertyDescriptor CorrespondingPropertyDescriptor
        {
            get
            {
                switch (FieldId)
                {
                    // Most ids map to the property of the same name. ReferenceID maps to Reference
                    // and TextFormatted maps to TextRtf, so the column name and the property name
                    // differ for these two.
                    case KnowledgeItemTableFieldId.ID:
                        return KnowledgeItemPropertyDescriptor.Id;
                    case KnowledgeItemTableFieldId.CreatedBy:
                        return KnowledgeItemPropertyDescriptor.CreatedBy;
                    case KnowledgeItemTableFieldId.CreatedOn:
                        return KnowledgeItemPropertyDescriptor.CreatedOn;
                    case KnowledgeItemTableFieldId.ModifiedBy:
                        return KnowledgeItemPropertyDescriptor.ModifiedBy;
                    case KnowledgeItemTableFieldId.ModifiedOn:
                        return KnowledgeItemPropertyDescriptor.ModifiedOn;
                    case KnowledgeItemTableFieldId.Address:
                        return KnowledgeItemPropertyDescriptor.Address;
                    case KnowledgeItemTableFieldId.AnnotationId:
                        return null;
                    case KnowledgeItemTableFieldId.CoreStatement:
                        return KnowledgeItemPropertyDescriptor.CoreStatement;
                    case KnowledgeItemTableFieldId.CoreStatementUpdateType:
                        return KnowledgeItemPropertyDescriptor.CoreStatementUpdateType;
                    case KnowledgeItemTableFieldId.ImageDescription:
                        return KnowledgeItemPropertyDescriptor.ImageDescription;
                    case KnowledgeItemTableFieldId.KnowledgeItemType:
                        return KnowledgeItemPropertyDescriptor.KnowledgeItemType;
                    case KnowledgeItemTableFieldId.PageRange:
                        return KnowledgeItemPropertyDescriptor.PageRange;
                    case KnowledgeItemTableFieldId.PageRangeNumber:
                        return null;
                    case KnowledgeItemTableFieldId.PageRangeNumeralSystem:
                        return null;
                    case KnowledgeItemTableFieldId.QuotationIndex:
                        return KnowledgeItemPropertyDescriptor.QuotationIndex;
                    case KnowledgeItemTableFieldId.QuotationType:
                        return KnowledgeItemPropertyDescriptor.QuotationType;
                    case KnowledgeItemTableFieldId.ReferenceID:
                        return KnowledgeItemPropertyDescriptor.Reference;
                    case KnowledgeItemTableFieldId.Relevance:
                        return KnowledgeItemPropertyDescriptor.Relevance;
                    case KnowledgeItemTableFieldId.ReservedData:
                        return null;
                    case KnowledgeItemTableFieldId.SortFullName:
                        return null;
                    case KnowledgeItemTableFieldId.StaticIDs:
                        return KnowledgeItemPropertyDescriptor.StaticIds;
                    case KnowledgeItemTableFieldId.Text:
                        return KnowledgeItemPropertyDescriptor.Text;
                    case KnowledgeItemTableFieldId.TextFormatted:
                        return KnowledgeItemPropertyDescriptor.TextRtf;
                    case KnowledgeItemTableFieldId.TextHtml:
                        return KnowledgeItemPropertyDescriptor.TextHtml;
                    case KnowledgeItemTableFieldId.TextSourceTextFormat:
                        return KnowledgeItemPropertyDescriptor.TextSourceTextFormat;
                    case KnowledgeItemTableFieldId.TextComplexity:
                        return KnowledgeItemPropertyDescriptor.TextComplexity;
                    default:
                        throw new NotImplementedException("Which KnowledgeItemTableFieldId has been forgotten here?");
                }
            }
        }

        /// <summary>
        /// Explicit interface implementation, so generic code that only sees
        /// ITableFieldDescriptor&lt;KnowledgeItem&gt; gets the same mapping. A null result for a
        /// database-only column is passed on unchanged.
        /// </summary>
        ICitaviPropertyDescriptor ITableFieldDescriptor<KnowledgeItem>.CorrespondingPropertyDescriptor => CorrespondingPropertyDescriptor;

        /// <summary>
        /// The .NET type of the column's value. Address and StaticIDs are reported as string
        /// because GetValueForDb writes them as serialized text, and PageRange is written as an XML
        /// string. ID and the four creation and modification columns are not listed and take the
        /// base type.
        /// </summary>
        public override Type DataType
        {
            get
            {
                switch (FieldId)
                {
                    case KnowledgeItemTableFieldId.Address:
                    case KnowledgeItemTableFieldId.CoreStatement:
                    case KnowledgeItemTableFieldId.ImageDescription:
                    case KnowledgeItemTableFieldId.PageRange:
                    case KnowledgeItemTableFieldId.ReservedData:
                    case KnowledgeItemTableFieldId.StaticIDs:
                    case KnowledgeItemTableFieldId.SortFullName:
                    case KnowledgeItemTableFieldId.Text:
                    case KnowledgeItemTableFieldId.TextFormatted:
                    case KnowledgeItemTableFieldId.TextHtml:
                        return typeof(string);
                    // These two columns are Guid-typed. ValueEquals treats every Guid-typed column
                    // as equal, so neither one ever makes two items differ.
                    case KnowledgeItemTableFieldId.AnnotationId:
                    case KnowledgeItemTableFieldId.ReferenceID:
                        return typeof(Guid);
                    // Every enum-backed or numeric column reports int here, even though SqlDbType
                    // narrows several of them to TinyInt or SmallInt. SetValueFromDb also reads
                    // Relevance back as a short.
                    case KnowledgeItemTableFieldId.CoreStatementUpdateType:
                    case KnowledgeItemTableFieldId.KnowledgeItemType:
                    case KnowledgeItemTableFieldId.PageRangeNumber:
                    case KnowledgeItemTableFieldId.PageRangeNumeralSystem:
                    case KnowledgeItemTableFieldId.QuotationIndex:
                    case KnowledgeItemTableFieldId.QuotationType:
                    case KnowledgeItemTableFieldId.Relevance:
                    case KnowledgeItemTableFieldId.TextSourceTextFormat:
                    case KnowledgeItemTableFieldId.TextComplexity:
                        return typeof(int);
                    default:
                        return base.DataType;
                }
            }
        }

        /// <summary>
        /// Relevance defaults to 0, the same value that SetValueFromDb and WillUpdate substitute
        /// for a null or DBNull Relevance cell. Columns other than these two use the base default.
        /// </summary>
        public override object DefaultValue
        {
            get
            {
                switch (FieldId)
                {
                    case KnowledgeItemTableFieldId.Relevance:
                        return 0;
                    case KnowledgeItemTableFieldId.TextSourceTextFormat:
                        return 0;
                    default:
                        return base.DefaultValue;
                }
            }
        }

        /// <summary>
        /// Set once in the constructor. Every switch in the class dispatches on this value.
        /// </summary>
        public KnowledgeItemTableFieldId FieldId { get; private set; }

        /// <summary>
        /// ValueEquals skips these four columns unless the options passed in set
        /// CheckCreationAndModificationInfo. IncludeInXmlExport ties them to
        /// WriteCreationAndModificationInfo.
        /// </summary>
        public override bool IsCreationOrModificationInfo
        {
            get
            {
                switch (FieldId)
                {
                    case KnowledgeItemTableFieldId.CreatedBy:
                    case KnowledgeItemTableFieldId.CreatedOn:
                    case KnowledgeItemTableFieldId.ModifiedBy:
                    case KnowledgeItemTableFieldId.ModifiedOn:
                        return true;
                    default:
                        return base.IsCreationOrModificationInfo;
                }
            }
        }

        /// <summary>
        /// AnnotationId is forced virtual because its value comes from the subquery in GetSql
        /// rather than a stored column. ValueEquals ignores virtual columns, and the
        /// KnowledgeItemCloudDbXml subset drops them. Other columns use the base answer.
        /// </summary>
        public override bool IsVirtual
        {
            get
            {
                if (FieldId == KnowledgeItemTableFieldId.AnnotationId)
                    return true;

                return base.IsVirtual;
            }
        }

        /// <summary>
        /// The SQL parameter type for each column. The enum-backed columns are narrowed to TinyInt,
        /// and QuotationIndex is narrowed to SmallInt.
        /// </summary>
        public override SqlDbType SqlDbType
        {
            get
            {
                switch (FieldId)
                {
                    case KnowledgeItemTableFieldId.AnnotationId:
                    case KnowledgeItemTableFieldId.ImageDescription:
                    case KnowledgeItemTableFieldId.PageRange:
                    case KnowledgeItemTableFieldId.PageRangeNumber:
                    case KnowledgeItemTableFieldId.ReferenceID:
                        // break leaves the switch without returning, so these columns reach
                        // base.SqlDbType below, the same as ids that are not listed at all.
                        break;
                    case KnowledgeItemTableFieldId.CoreStatementUpdateType:
                    case KnowledgeItemTableFieldId.KnowledgeItemType:
                    case KnowledgeItemTableFieldId.PageRangeNumeralSystem:
                    case KnowledgeItemTableFieldId.QuotationType:
                    case KnowledgeItemTableFieldId.Relevance:
                    case KnowledgeItemTableFieldId.TextSourceTextFormat:
                    case KnowledgeItemTableFieldId.TextComplexity:
                        return SqlDbType.TinyInt;

                    // QuotationIndex gets the wider SmallInt while the enum-backed columns above
                    // get TinyInt.
                    case KnowledgeItemTableFieldId.QuotationIndex:
                        return SqlDbType.SmallInt;
                }

                return base.SqlDbType;
            }
        }

        /// <summary>
        /// GetValueForDb stores PageRange as an XML string. The column is exported as CDATA so that
        /// its markup is kept as text and is not parsed as part of the surrounding XML document.
        /// </summary>
        public override XmlExportType XmlExportType
        {
            get
            {
                if (FieldId == KnowledgeItemTableFieldId.PageRange)
                    return XmlExportType.CData;

                return base.XmlExportType;
            }
        }

        #endregion
        #region Constructors

        /// <summary>
        /// The id is passed to the base and also kept in the strongly typed FieldId that all the
        /// switches use.
        /// </summary>
        private KnowledgeItemTableFieldDescriptor(KnowledgeItemTableFieldId fieldId) : base(fieldId)
        {
            FieldId = fieldId;
        }

        #endregion
        #region Methods

        /// <summary>
        /// Passing null options means the creation and modification columns are skipped. Address is
        /// then compared by its database form.
        /// </summary>
        public static bool EntityEquals(KnowledgeItem x, KnowledgeItem y)
        {
            return EntityEquals(x, y, (CheckKnowledgeItemDifferenceOptions)null);
        }

        /// <summary>
        /// Two nulls are equal, and exactly one null is unequal. Otherwise each scalar column goes
        /// through ValueEquals in list order, and the first mismatch ends the comparison with
        /// false.
        /// </summary>
        public static bool EntityEquals(KnowledgeItem x, KnowledgeItem y, CheckKnowledgeItemDifferenceOptions options)
        {
            if (x is null)
                return y is null;

            if (y is null)
                return false;

            // Passing true includes the creation and modification columns in the list. ValueEquals
            // can then honour options.CheckCreationAndModificationInfo; with false those columns
            // would never be compared whatever the options say.
            IEnumerable<KnowledgeItemTableFieldDescriptor> tableFieldDescriptors = GetTableFieldDescriptors(true);
            foreach (KnowledgeItemTableFieldDescriptor tableFieldDescriptor in tableFieldDescriptors)
            {
                if (!tableFieldDescriptor.ValueEquals(x, y, options))
                    return false;
            }

            // The related collections are compared with freshly built default options, not with
            // options derived from the ones passed in. So LinkedResourceComparisonMode and the
            // creation-info flag do not reach groups, keywords or categories.
            CheckGroupDifferenceOptions groupOptions = new CheckGroupDifferenceOptions();
            if (!GroupTableFieldDescriptor.EntityCollectionEquals(x.Groups, y.Groups, groupOptions))
                return false;

            CheckKeywordDifferenceOptions keywordOptions = new CheckKeywordDifferenceOptions();
            if (!KeywordTableFieldDescriptor.EntityCollectionEquals(x.Keywords, y.Keywords, keywordOptions))
                return false;

            CheckCategoryDifferenceOptions categoryOptions = new CheckCategoryDifferenceOptions();
            if (!CategoryTableFieldDescriptor.EntityCollectionEquals(x.Categories, y.Categories, categoryOptions))
                return false;

            return true;
        }

        /// <summary>
        /// Passing null options gives the same defaults as the two-argument EntityEquals.
        /// </summary>
        public static bool EntityCollectionEquals(ICollection<KnowledgeItem> xs, ICollection<KnowledgeItem> ys)
        {
            return EntityCollectionEquals(xs, ys, (CheckKnowledgeItemDifferenceOptions)null);
        }
        /// <summary>
        /// Items are paired by position, so two collections holding the same items in a different
        /// order compare unequal. The null and count checks behave like those in EntityEquals.
        /// </summary>
        internal static bool EntityCollectionEquals(ICollection<KnowledgeItem> xs, ICollection<KnowledgeItem> ys, CheckKnowledgeItemDifferenceOptions options)
        {
            if (xs is null)
                return ys is null;

            if (ys is null)
                return false;

            if (xs.Count != ys.Count)
                return false;

            // Two empty collections are equal without any item comparison.
            if (xs.Count == 0)
                return true;

            // ElementAt indexes directly when the collection is a list and otherwise enumerates up
            // to position i.
            for (int i = 0; i < xs.Count; i++)
            {
                if (!EntityEquals(xs.ElementAt(i), ys.ElementAt(i), options))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// The column list in a select is built from GetSql. Every column except AnnotationId uses
        /// the base expression.
        /// </summary>
        public override string GetSql()
        {
            // AnnotationId has no stored column. A correlated subquery reads the TargetID of the
            // EntityLink row whose SourceID equals the outer row's ID, with Indication being one
            // of the three listed kinds, and names the result AnnotationID. It relies on the outer
            // query aliasing the knowledge-item table as a.
            if (FieldId == KnowledgeItemTableFieldId.AnnotationId)
            {
                return "(SELECT el.TargetID FROM [Schema].EntityLink el WHERE el.SourceID = a.ID AND el.Indication in ('PdfKnowledgeItem', 'PdfAbstract', 'PdfTableOfContents') ) AnnotationID"; 
            }

            return base.GetSql();
        }

        /// <summary>
        /// The lookup goes through the enum member's name, so it works only for ids whose name
        /// TryGetTableFieldDescriptor knows. Any other id throws KeyNotFoundException.
        /// </summary>
        public static KnowledgeItemTableFieldDescriptor GetTableFieldDescriptor(KnowledgeItemTableFieldId fieldId)
        {
            return GetTableFieldDescriptor(fieldId.ToString());
        }
        /// <summary>
        /// Unlike TryGetTableFieldDescriptor, an unknown or null name throws instead of returning
        /// null.
        /// </summary>
        public static KnowledgeItemTableFieldDescriptor GetTableFieldDescriptor(string fieldName)
        {
            KnowledgeItemTableFieldDescriptor tfd = TryGetTableFieldDescriptor(fieldName);
            if (tfd == null)
                throw new KeyNotFoundException("TableFieldDescriptor " + fieldName + " does not exist.");

            return tfd;
        }

        /// <summary>
        /// Yields the columns in a fixed order: ID first, then the four creation and modification
        /// columns only when requested, then the rest. TextSourceTextFormat comes before the three
        /// text columns. As an iterator, the method builds the sequence again on each enumeration.
        /// </summary>
        public static IEnumerable<KnowledgeItemTableFieldDescriptor> GetTableFieldDescriptors(bool includeModificationInfo = false)
        {
            yield return ID;

            // The audit columns are left out by default, so callers see them only when they ask
            // for them. EntityEquals and the Web and Desktop subsets always ask for them.
            if (includeModificationInfo)
            {
                yield return CreatedBy;
                yield return CreatedOn;
                yield return ModifiedBy;
                yield return ModifiedOn;
            }

            yield return Address;
            yield return AnnotationId;
            yield return CoreStatement;
            yield return CoreStatementUpdateType;
            yield return ImageDescription;
            yield return KnowledgeItemType;
            yield return PageRange;
            yield return PageRangeNumber;
            yield return PageRangeNumeralSystem;
            yield return QuotationIndex;
            yield return QuotationType;
            yield return ReferenceID;
            yield return Relevance;
            yield return ReservedData;
            yield return SortFullName;
            yield return StaticIDs;
            yield return TextSourceTextFormat;
            yield return Text;
            yield return TextComplexity;
            yield return TextFormatted;
            yield return TextHtml;
        }

        /// <summary>
        /// Each subset is a column set over the same shared descriptors, and ShouldSerialize
        /// answers by membership in these sets. Sets derived from the full list keep its order with
        /// the excluded descriptors removed.
        /// </summary>
        public static IEnumerable<KnowledgeItemTableFieldDescriptor> GetTableFieldDescriptors(CloudProjectSubset subset, bool includeModificationInfo = false)
        {
            switch (subset)
            {
                // Only the key column.
                case CloudProjectSubset.KnowledgeItemId:
                    yield return ID;
                    break;
                case CloudProjectSubset.KnowledgeItemEdit:
                    // Every column except TextFormatted. The audit columns follow
                    // includeModificationInfo.
                    foreach (KnowledgeItemTableFieldDescriptor tfd in GetTableFieldDescriptors(includeModificationInfo).Except(new[] { TextFormatted }))
                    {
                        yield return tfd;
                    }
                    break;
                case CloudProjectSubset.KnowledgeItemFullSQLite:
                    // Drops AnnotationId, the two page range columns computed from PageRange,
                    // SortFullName and TextHtml. The audit columns follow includeModificationInfo.
                    foreach (KnowledgeItemTableFieldDescriptor tfd in GetTableFieldDescriptors(includeModificationInfo).Except(new[] { AnnotationId, PageRangeNumber, PageRangeNumeralSystem, SortFullName, TextHtml }))
                    {
                        yield return tfd;
                    }
                    break;
                case CloudProjectSubset.KnowledgeItemFullWeb:
                case CloudProjectSubset.KnowledgeItemFullDesktop:
                    // Both subsets ignore includeModificationInfo and always include the audit
                    // columns. AnnotationId is the only column removed.
                    foreach (KnowledgeItemTableFieldDescriptor tfd in GetTableFieldDescriptors(true).Except(new[] { AnnotationId }))
                    {
                        yield return tfd;
                    }
                    break;
                case CloudProjectSubset.KnowledgeItemQuotation:
                    // A hand-picked set in its own order, with ReferenceID second. CreatedBy and
                    // ModifiedBy are included but CreatedOn and ModifiedOn are not, whatever
                    // includeModificationInfo says. ImageDescription, Relevance, ReservedData,
                    // SortFullName, StaticIDs and TextFormatted are left out.
                    yield return ID;
                    yield return ReferenceID;
                    yield return Address;
                    yield return AnnotationId;
                    yield return CoreStatement;
                    yield return CoreStatementUpdateType;
                    yield return KnowledgeItemType;
                    yield return PageRange;
                    yield return PageRangeNumber;
                    yield return PageRangeNumeralSystem;
                    yield return QuotationIndex;
                    yield return QuotationType;
                    yield return TextSourceTextFormat;
                    yield return TextComplexity;
                    yield return Text;
                    yield return TextHtml;
                    yield return CreatedBy;
                    yield return ModifiedBy;
                    break;
                case CloudProjectSubset.KnowledgeItemCloudDbXml:
                    // Drops SortFullName here and every virtual column in the loop below. Because
                    // IsVirtual is true for AnnotationId, AnnotationId is removed as well.
                    IEnumerable<KnowledgeItemTableFieldDescriptor> e = GetTableFieldDescriptors(includeModificationInfo).Except(new[] { SortFullName });
                    foreach (KnowledgeItemTableFieldDescriptor tfd in e)
                    {
                        if (!tfd.IsVirtual)
                            yield return tfd;
                    }
                    break;
                case CloudProjectSubset.KnowledgeItemIdAndStaticIds:
                    // Only the key and the static ids.
                    yield return ID;
                    yield return StaticIDs;
                    break;
                default:
                    // The method is an iterator, so a subset without a case throws when
                    // enumeration starts, not when the method is called.
                    throw new NotImplementedException("KnowledgeItemTableFieldDescriptor.GetTableFieldDescriptors not implemented for CloudProjectSubset.{0}".FormatString(subset));
            }
        }

        /// <summary>
        /// The string switch is an exact, case-sensitive match on the enum spelling. TextRtf is
        /// also accepted for TextFormatted, mirroring the property name that
        /// CorrespondingPropertyDescriptor returns. An unknown or null name returns null.
        /// </summary>
        public static KnowledgeItemTableFieldDescriptor TryGetTableFieldDescriptor(string fieldName)
        {
            switch (fieldName)
            {
                case "ID":
                    return ID;
                case "CreatedBy":
                    return CreatedBy;
                case "CreatedOn":
                    return CreatedOn;
                case "ModifiedBy":
                    return ModifiedBy;
                case "ModifiedOn":
                    return ModifiedOn;
                case "Address":
                    return Address;
                case "AnnotationId":
                    return AnnotationId;
                case "CoreStatement":
                    return CoreStatement;
                case "CoreStatementUpdateType":
                    return CoreStatementUpdateType;
                case "ImageDescription":
                    return ImageDescription;
                case "KnowledgeItemType":
                    return KnowledgeItemType;
                case "PageRange":
                    return PageRange;
                case "PageRangeNumber":
                    return PageRangeNumber;
                case "PageRangeNumeralSystem":
                    return PageRangeNumeralSystem;
                case "QuotationIndex":
                    return QuotationIndex;
                case "QuotationType":
                    return QuotationType;
                case "ReferenceID":
                    return ReferenceID;
                case "Relevance":
                    return Relevance;
                case "ReservedData":
                    return ReservedData;
                case "StaticIDs":
                    return StaticIDs;
                case "SortFullName":
                    return SortFullName;
                case "Text":
                    return Text;
                case "TextRtf":
                case "TextFormatted":
                    return TextFormatted;
                case "TextHtml":
                    return TextHtml;
                case "TextSourceTextFormat":
                    return TextSourceTextFormat;
                case "TextComplexity":
                    return TextComplexity;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns the value in the form it is written to the table: DBNull for absent values,
        /// integers for enums, and serialized strings for Address, PageRange and StaticIDs.
        /// ValueEquals compares these forms, so changing an encoding here also changes what counts
        /// as a difference between two items.
        /// </summary>
        public object GetValueForDb(KnowledgeItem item)
        {
            switch (FieldId)
            {
                case KnowledgeItemTableFieldId.Address:
                    // An address is written only when it is non-empty and carries the Attached
                    // flag. Otherwise the column gets DBNull even though the item may hold an
                    // address.
                    if (!LinkedResource.IsNullOrEmpty(item._address) && item._address.LinkedResourceStatus.HasFlag(LinkedResourceStatus.Attached))
                    {
                        return CitaviJsonConvert.SerializeObject(item._address, CitaviSerializationContextType.Cloud);
                    }
                    return DBNull.Value;
                case KnowledgeItemTableFieldId.CoreStatement:
                    return item._valueData.CoreStatement.GetDBValue();
                case KnowledgeItemTableFieldId.CoreStatementUpdateType:
                    // Convert.ToInt32 on an enum gives its underlying integer value.
                    return Convert.ToInt32(item._valueData.CoreStatementUpdateType);
                case KnowledgeItemTableFieldId.ImageDescription:
                    return item._valueData.ImageDescription.GetDBValue();
                case KnowledgeItemTableFieldId.KnowledgeItemType:
                    return Convert.ToInt32(item._valueData.KnowledgeItemType);
                case KnowledgeItemTableFieldId.PageRange:
                    // The page range is stored as its XML form. SetValueFromDb reads it back with
                    // FromXml except under DesktopCloud multi-user sync, where the cell is read as
                    // JSON.
                    return item._valueData.PageRange.ToXml().GetDBValue();
                case KnowledgeItemTableFieldId.PageRangeNumber:
                    // Worked values: an empty range gives -1, a range starting at numbered page 12
                    // gives 12, and a non-empty range whose start page has no number gives
                    // int.MaxValue. In an ascending sort on this column, empty ranges therefore
                    // come first and unnumbered ones last.
                    return item._valueData.PageRange == ZenlaNia.PageRange.Empty ? -1 : item._valueData.PageRange.StartPage.Number.HasValue ? item._valueData.PageRange.StartPage.Number.Value : int.MaxValue;
                case KnowledgeItemTableFieldId.PageRangeNumeralSystem:
                    // An empty range stores DBNull rather than a numeral system code.
                    if (item._valueData.PageRange == ZenlaNia.PageRange.Empty)
                        return DBNull.Value;

                    // Each numeral system is written as a fixed code: 10, 20 or 30 for the three
                    // listed systems, and 100 for any other system.
                    switch (item._valueData.PageRange.NumeralSystem)
                    {
                        case ZenlaNia.NumeralSystem.Arabic: return 10;
                        case ZenlaNia.NumeralSystem.Roman: return 20;
                        case ZenlaNia.NumeralSystem.LowerRoman: return 30;
                        default: return 100;
                    }
                case KnowledgeItemTableFieldId.QuotationIndex:
                    ProjectType projectType = item.Project.ProjectType;
                    // QuotationIndex is written only when the item has a reference; otherwise the
                    // column gets DBNull. SetValueFromDb reads it back into
                    // _dataContractQuotationIndex.
                    if (item._reference != null)
                        return item.QuotationIndex;

                    return DBNull.Value;
                case KnowledgeItemTableFieldId.QuotationType:
                    // This reads the QuotationType property, while the other enum columns read
                    // _valueData directly.
                    return Convert.ToInt32(item.QuotationType);
                case KnowledgeItemTableFieldId.ReferenceID:
                    projectType = item.Project.ProjectType;
                    // Only the referenced item's Id is stored. Without a reference the column gets
                    // DBNull.
                    if (item._reference != null)
                        return item._reference.Id;

                    return DBNull.Value;
                case KnowledgeItemTableFieldId.Relevance:
                    return item._valueData.Relevance;
                case KnowledgeItemTableFieldId.ReservedData:
                    return item._valueData.ReservedData.GetDBValue();
                case KnowledgeItemTableFieldId.StaticIDs:
                    // The static id list is serialized with the Csv serialization context.
                    // SetValueFromDb and WillUpdate deserialize it with the default context.
                    return CitaviJsonConvert.SerializeObject(item._valueData.StaticIds, CitaviSerializationContextType.Csv).GetDBValue();
                case KnowledgeItemTableFieldId.SortFullName:
                    // A derived column. The core statement is lower-cased with the invariant
                    // culture, passed through GetCompareValue and then through Truncate with a
                    // limit of 100. SetValueFromDb ignores this column on read.
                    return System.StringUtility.Truncate(item._valueData.CoreStatement.ToLowerInvariant().GetCompareValue(), 100, false).GetDBValue();
                case KnowledgeItemTableFieldId.Text:
                    // Clean(false) is applied to the text before it is stored.
                    return item.Text.Clean(false).GetDBValue();
                case KnowledgeItemTableFieldId.TextFormatted:
                    // RTF is stored only when the source format is Rtf. Text and Html sources
                    // store DBNull, and any other format value throws NotImplementedException.
                    switch (item._valueData.TextSourceTextFormat)
                    {
                        case TextFormat.Text:
                        case TextFormat.Html:
                            return DBNull.Value;
                        case TextFormat.Rtf:
                            return item._valueData.TextRtf.GetDBValue();
                    }
                    throw new NotImplementedException();
                case KnowledgeItemTableFieldId.TextHtml:
                    // A plain-text source stores DBNull here. Html and Rtf sources store the
                    // item's TextHtml.
                    if (item._valueData.TextSourceTextFormat == TextFormat.Text)
                        return DBNull.Value;

                    return item.TextHtml.GetDBValue();
                case KnowledgeItemTableFieldId.TextSourceTextFormat:
                    return Convert.ToInt32(item._valueData.TextSourceTextFormat);
                case KnowledgeItemTableFieldId.TextComplexity:
                    // TextComplexity is converted to Int16, while the other enum columns are
                    // converted to Int32.
                    return Convert.ToInt16(item._valueData.TextComplexity);
                default:
                    // ID, the four audit columns and AnnotationId are handled by the base.
                    return base.GetValueForDb(item);
            }
        }

        /// <summary>
        /// With no settings every column is exported, AnnotationId included, because the method
        /// returns before the switch.
        /// </summary>
        public override bool IncludeInXmlExport(WriteProjectDataToXmlSettings settings)
        {
            if (settings is null)
                return true;

            switch (FieldId)
            {
                case KnowledgeItemTableFieldId.CreatedBy:
                case KnowledgeItemTableFieldId.CreatedOn:
                case KnowledgeItemTableFieldId.ModifiedBy:
                case KnowledgeItemTableFieldId.ModifiedOn:
                    // The audit columns follow WriteCreationAndModificationInfo.
                    return settings.WriteCreationAndModificationInfo;
                case KnowledgeItemTableFieldId.ReservedData:
                // ReservedData and all the text body columns are tied to SaveReservedData, so with
                // that flag off no text bodies are exported. CoreStatement is not in this group
                // and falls to the base answer.
                case KnowledgeItemTableFieldId.TextSourceTextFormat:
                case KnowledgeItemTableFieldId.Text:
                case KnowledgeItemTableFieldId.TextFormatted:
                case KnowledgeItemTableFieldId.TextHtml:
                case KnowledgeItemTableFieldId.TextComplexity:
                    return settings.SaveReservedData;
                case KnowledgeItemTableFieldId.AnnotationId:
                    // Once settings are given, AnnotationId is never exported.
                    return false;
            }

            return base.IncludeInXmlExport(settings);
        }

        /// <summary>
        /// Decodes a raw cell and writes it straight into the item's backing fields, bypassing the
        /// public setters. Columns that GetValueForDb derives from other fields are ignored on
        /// read. WillUpdate decodes each column the same way and has to be kept in step with this
        /// method.
        /// </summary>
        public void SetValueFromDb(KnowledgeItem item, object value)
        {
            switch (FieldId)
            {
                case KnowledgeItemTableFieldId.Address:
                    // A null or DBNull cell leaves any existing address in place instead of
                    // clearing it. A non-null cell is deserialized as JSON in the Cloud context.
                    var llr = (LinkedResource)(value == DBNull.Value || value is null ? null : CitaviJsonConvert.DeserializeObject<LinkedResource>(value.ToString(), null, CitaviSerializationContextType.Cloud));
                    if (llr != null)
                    {
                        // The parent is set on the resource before it becomes the item's address.
                        llr.ParentInternal = item;
                        item._address = llr;
                    }
                    return;
                case KnowledgeItemTableFieldId.CoreStatement:
                    // DBNull.Value.ToString() returns an empty string, so a DBNull cell becomes ""
                    // while a null value stays null.
                    item._valueData.CoreStatement = value?.ToString();
                    return;
                case KnowledgeItemTableFieldId.CoreStatementUpdateType:
                    // The last argument to SetEnumValue is the fallback enum value. WillUpdate
                    // passes the same fallback for this column.
                    value.SetEnumValue<UpdateType>(v => item._valueData.CoreStatementUpdateType = v, UpdateType.Automatic);
                    return;
                case KnowledgeItemTableFieldId.ImageDescription:
                    item._valueData.ImageDescription = value?.ToString();
                    return;
                case KnowledgeItemTableFieldId.KnowledgeItemType:
                    value.SetEnumValue(v => item._valueData.KnowledgeItemType = v, ZenlaNia.Citavi.KnowledgeItemType.Text);
                    return;
                case KnowledgeItemTableFieldId.PageRange:
                    // Multi-user sync counts only for DesktopCloud projects whose persistence
                    // manager reports it. A missing project or persistence manager gives false.
                    var isMultiUserSync = item.Project?.ProjectType == ProjectType.DesktopCloud ? item.Project?.PersistenceManager?.IsMultiUserSync is true : false;
                    // Under sync the cell is read as JSON with Newtonsoft.Json, and a null, DBNull
                    // or empty value gives PageRange.Empty. Otherwise the cell is read as XML with
                    // FromXml, and null or DBNull gives Empty. The same expression appears in
                    // WillUpdate.
                    var cloudPageRange = isMultiUserSync ? string.IsNullOrEmpty(value?.ToString()) ? ZenlaNia.PageRange.Empty : Newtonsoft.Json.JsonConvert.DeserializeObject<ZenlaNia.PageRange>(value.ToString()) : value == DBNull.Value || value is null ? ZenlaNia.PageRange.Empty : ZenlaNia.PageRange.FromXml(value.ToString());

                    item._valueData.PageRange = cloudPageRange;
                    return;
                case KnowledgeItemTableFieldId.QuotationIndex:
                    // DBNull, null or empty text becomes null; any other value goes through
                    // Convert.ToInt32, so a cell holding "3" becomes 3.
                    item._dataContractQuotationIndex = (value == DBNull.Value || String.IsNullOrEmpty(value is null ? null : value.ToString()) ? default(int?) : Convert.ToInt32(value));
                    return;
                case KnowledgeItemTableFieldId.QuotationType:
                    value.SetEnumValue(v => item._valueData.QuotationType = v, ZenlaNia.Citavi.QuotationType.None);
                    return;
                case KnowledgeItemTableFieldId.Relevance:
                    // Null or DBNull becomes 0. Other values go through Convert.ToInt16, which
                    // throws OverflowException for a value outside the short range.
                    item._valueData.Relevance = value == DBNull.Value || value is null ? (short)0 : Convert.ToInt16(value);
                    return;
                case KnowledgeItemTableFieldId.ReservedData:
                    item._valueData.ReservedData = value?.ToString();
                    return;
                case KnowledgeItemTableFieldId.ReferenceID:
                    // When the desktop configuration is loaded, the reference is looked up in the
                    // project's References. Otherwise it is looked up in the project's LoadBucket.
                    // SetNullableCrossReference receives the lookup and the setter that stores the
                    // result in _reference.
                    Func<Guid, Reference> retrieveReferenceFunction = item.Project.DesktopProjectConfiguration?.IsLoaded is true ?
                        new Func<Guid, Reference>((System.Guid id) => item.Project.References.FindId(id)) :
                        (System.Guid id) => item.Project.LoadBucket.FindId<Reference>(id);
                    SetNullableCrossReference(item, value, retrieveReferenceFunction, (p,
                    c) => p._reference = c);
                    return;
                case KnowledgeItemTableFieldId.StaticIDs:
                    // A null, DBNull or empty cell parses to an empty list. The sync branch uses
                    // this list as it is.
                    List<Guid> ids = string.IsNullOrEmpty(value?.ToString()) ? new List<Guid>() : CitaviJsonConvert.DeserializeObject<List<Guid>>(value.ToString());

                    // Under multi-user sync the incoming ids are appended after the ids the item
                    // already has, through the StaticIds property.
                    if (item.Project?.PersistenceManager?.IsMultiUserSync is true)
                    {
                        item.StaticIds = item.StaticIds.Concat(ids);
                    }
                    else
                    {
                        // Outside sync, a null cell or one whose text is shorter than 40
                        // characters counts as holding no ids. DBNull is included in this, since
                        // its text is empty. A longer cell is parsed again, and an empty result
                        // also counts as no ids.
                        var staticIdsDeserializationResultIsInvalid = value == null || value.ToString().Length < 40;
                        if (!staticIdsDeserializationResultIsInvalid)
                        {
                            ids = CitaviJsonConvert.DeserializeObject<List<Guid>>(value.ToString());
                            if (!ids.Any())
                                staticIdsDeserializationResultIsInvalid = true;
                        }
                        // With no usable static ids, the item's own Id becomes its static id, but
                        // only when the project grants write access. For DesktopCloud that means
                        // the user holds any project role; otherwise the database permission
                        // must be Write. With no permission the list stays empty.
                        if (staticIdsDeserializationResultIsInvalid)
                        {
                            ids = new List<Guid>();
                            var permission = false;
                            if (item.Project.ProjectType == ProjectType.DesktopCloud)
                            {
                                // The four listed roles grant permission, Reader included. Any
                                // other role value leaves permission false.
                                switch (item.Project.DesktopProjectConfiguration.ProjectRoleType)
                                {
                                    case Azure.ProjectRoleType.Owner:
                                    case Azure.ProjectRoleType.Manager:
                                    case Azure.ProjectRoleType.Author:
                                    case Azure.ProjectRoleType.Reader:
                                        permission = true;
                                        break;
                                }
                            }
                            else
                            {
                                // For every other project type, permission requires the database
                                // permission Write.
                                permission = item.Project.DesktopProjectConfiguration.Permissions.DbPermission == ProjectDbPermission.Write;
                            }
                            if (permission)
                            {
                                // The item's Id becomes its static id. For DesktopSQLite,
                                // DesktopCloud and WebProject the Id-to-static-id pair is also
                                // recorded in StaticIdFix.StaticIds, keyed by the item's Id. Other
                                // project types get only the list entry.
                                var staticId = item.Id;
                                ids.Add(staticId);
                                switch (item.Project.ProjectType)
                                {
                                    case ProjectType.DesktopSQLite:
                                    case ProjectType.DesktopCloud:
                                    case ProjectType.WebProject:
                                        item.Project.DesktopProjectConfiguration.StaticIdFix.StaticIds[item.Id] = staticId;
                                        break;
                                }
                            }
                        }
                        // AddRange appends to the existing _valueData.StaticIds without clearing
                        // it, so ids the item already holds are kept.
                        item._valueData.StaticIds.AddRange(ids);
                    }

                    return;
                case KnowledgeItemTableFieldId.Text:
                    item._valueData.TextText = value?.ToString();
                    return;
                case KnowledgeItemTableFieldId.TextFormatted:
                    // The TextFormatted column fills TextRtf, matching the property that
                    // CorrespondingPropertyDescriptor maps it to.
                    item._valueData.TextRtf = value?.ToString();
                    return;
                case KnowledgeItemTableFieldId.TextHtml:
                    item._valueData.TextHtml = value?.ToString();
                    return;
                case KnowledgeItemTableFieldId.TextComplexity:
                    value.SetEnumValue(v => item._valueData.TextComplexity = v, ZenlaNia.WordProcessing.ComplexityLevel.Low);
                    return;
                case KnowledgeItemTableFieldId.TextSourceTextFormat:
                    value.SetEnumValue(v => item._valueData.TextSourceTextFormat = v, TextFormat.Text);
                    return;
                // These columns are never read back. PageRangeNumber, PageRangeNumeralSystem and
                // SortFullName are derived in GetValueForDb from PageRange and CoreStatement, and
                // AnnotationId comes from the subquery in GetSql.
                case KnowledgeItemTableFieldId.AnnotationId:
                case KnowledgeItemTableFieldId.PageRangeNumber:
                case KnowledgeItemTableFieldId.PageRangeNumeralSystem:
                case KnowledgeItemTableFieldId.SortFullName:
                    return;
                default:
                    // ID and the four audit columns are read by the base.
                    base.SetValueFromDb(item, value);
                    return;
            }
        }

        /// <summary>
        /// The three text columns are checked against the subset built without audit columns, and
        /// every other column against the subset built with them. Worked case for
        /// KnowledgeItemEdit: TextFormatted gives false, Text gives true, and CreatedOn gives true.
        /// Each call builds and scans the subset list again.
        /// </summary>
        public bool ShouldSerialize(CloudProjectSubset subset)
        {
            switch (FieldId)
            {
                case KnowledgeItemTableFieldId.Text:
                    return GetTableFieldDescriptors(subset, false).Contains(Text);
                case KnowledgeItemTableFieldId.TextFormatted:
                    return GetTableFieldDescriptors(subset, false).Contains(TextFormatted);
                case KnowledgeItemTableFieldId.TextHtml:
                    return GetTableFieldDescriptors(subset, false).Contains(TextHtml);
                default:
                    return GetTableFieldDescriptors(subset, true).Contains(this);
            }
        }

        /// <summary>
        /// Null options: audit columns are skipped and Address is compared by its database form.
        /// </summary>
        public bool ValueEquals(KnowledgeItem x, KnowledgeItem y)
        {
            return ValueEquals(x, y, (CheckKnowledgeItemDifferenceOptions)null);
        }
        /// <summary>
        /// Returns true, meaning no difference, for columns that must not count: virtual ones,
        /// Guid-typed ones such as AnnotationId and ReferenceID, and audit ones unless the options
        /// enable them. A change of reference alone is therefore not seen here. Remaining columns
        /// are compared through their GetValueForDb form.
        /// </summary>
        public bool ValueEquals(KnowledgeItem x, KnowledgeItem y, CheckKnowledgeItemDifferenceOptions options)
        {
            if (this.IsVirtual)
                return true;

            if (this.DataType == typeof(Guid))
                return true;

            if ((options is null || !options.CheckCreationAndModificationInfo) && this.IsCreationOrModificationInfo)
                return true;

            // Address comparison depends on the mode. Smart compares the two addresses with
            // IsEqualSmart, None treats them as always equal, and any other mode, or null options,
            // falls through to the database-form comparison below.
            if (options != null && FieldId == KnowledgeItemTableFieldId.Address)
            {
                switch (options.LinkedResourceComparisonMode)
                {
                    case LinkedResourceComparisonMode.Smart:
                        return LinkedResource.IsEqualSmart(x.Address, y.Address);
                    case LinkedResourceComparisonMode.None:
                        return true;
                }
            }

            // Both items are encoded exactly as they would be written. For example, two items
            // whose addresses are not attached both give DBNull here and compare equal even if the
            // addresses differ.
            object xValueForDb = GetValueForDb(x);
            object yValueForDb = GetValueForDb(y);
            return base.ValueEquals(xValueForDb, yValueForDb);
        }

        /// <summary>
        /// Decodes the incoming cell like SetValueFromDb and reports whether applying it would
        /// change the item. It does not change the item itself. In the StaticIDs fallback path,
        /// however, it still writes the item's Id into StaticIdFix, just as SetValueFromDb does.
        /// </summary>
        internal bool WillUpdate(KnowledgeItem item, object value)
        {
            switch (FieldId)
            {
                case KnowledgeItemTableFieldId.Address:
                    var llr = (LinkedResource)(value == DBNull.Value || value is null ? null : CitaviJsonConvert.DeserializeObject<LinkedResource>(value.ToString(), null, CitaviSerializationContextType.Cloud));
                    // A null or DBNull address reports no change, because SetValueFromDb keeps the
                    // existing address in that case. Otherwise a change is reported when the item
                    // has no address or Equals finds the two addresses different.
                    if (llr is null)
                        return false;
                     return item._address is null || !item._address.Equals(llr);
                // Read-only or derived columns never count as updates.
                case KnowledgeItemTableFieldId.AnnotationId:
                    return false;
                case KnowledgeItemTableFieldId.CoreStatement:
                    // An empty or missing incoming core statement never counts as a change here,
                    // whatever the item currently holds.
                    if (String.IsNullOrEmpty(value is null ? null : value.ToString()))
                        return false;

                    return !ZenlaNia.Citavi.Comparers.NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value is null ? null : value.ToString(), item._valueData.CoreStatement);
                case KnowledgeItemTableFieldId.CoreStatementUpdateType:
                    return value.WillUpdate<UpdateType>(() => item._valueData.CoreStatementUpdateType, UpdateType.Automatic);
                case KnowledgeItemTableFieldId.ImageDescription:
                    // Unlike CoreStatement, an empty incoming description is compared against the
                    // current one and can count as a change.
                    return !ZenlaNia.Citavi.Comparers.NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value is null ? null : value.ToString(), item._valueData.ImageDescription);
                case KnowledgeItemTableFieldId.KnowledgeItemType:
                    return value.WillUpdate<KnowledgeItemType>(() => item._valueData.KnowledgeItemType, ZenlaNia.Citavi.KnowledgeItemType.Text);
                case KnowledgeItemTableFieldId.PageRange:
                    var isMultiUserSync = item.Project?.ProjectType == ProjectType.DesktopCloud ? item.Project?.PersistenceManager?.IsMultiUserSync is true : false;
                    // Decodes the cell with the same expression as SetValueFromDb, then compares
                    // the result with the current range using Equals.
                    var cloudPageRange = isMultiUserSync? string.IsNullOrEmpty(value?.ToString()) ? ZenlaNia.PageRange.Empty : Newtonsoft.Json.JsonConvert.DeserializeObject<ZenlaNia.PageRange>(value.ToString()) : value == DBNull.Value || value is null ? ZenlaNia.PageRange.Empty : ZenlaNia.PageRange.FromXml(value.ToString());
                    return !cloudPageRange.Equals(item._valueData.PageRange);
                case KnowledgeItemTableFieldId.PageRangeNumber:
                case KnowledgeItemTableFieldId.PageRangeNumeralSystem:
                    return false;
                case KnowledgeItemTableFieldId.QuotationIndex:
                    // Both the value and whether it is present must match. For example, incoming
                    // DBNull against a stored 0 gives 0 == 0 but differing HasValue, so the result
                    // is true. Two nulls give false.
                    int? xQuotationIndex = (value == DBNull.Value || String.IsNullOrEmpty(value is null ? null : value.ToString()) ? default(int?) : Convert.ToInt32(value));
                    int? yQuotationIndex = item._dataContractQuotationIndex;
                    return xQuotationIndex.GetValueOrDefault() != yQuotationIndex.GetValueOrDefault() || (xQuotationIndex.HasValue != yQuotationIndex.HasValue);
                case KnowledgeItemTableFieldId.QuotationType:
                    return value.WillUpdate<QuotationType>(() => item._valueData.QuotationType, ZenlaNia.Citavi.QuotationType.None);
                case KnowledgeItemTableFieldId.Relevance:
                    // Null or DBNull is read as 0, the same as in SetValueFromDb, and the result
                    // is compared with the stored relevance.
                    int newValue = (value == DBNull.Value || value is null ? 0 : Convert.ToInt16(value));
                    return newValue != item._valueData.Relevance;
                case KnowledgeItemTableFieldId.ReservedData:
                    return !ZenlaNia.Citavi.Comparers.NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value is null ? null : value.ToString(), item._valueData.ReservedData);
                case KnowledgeItemTableFieldId.ReferenceID:
                    // The same reference lookup as in SetValueFromDb. The getter lets
                    // WillUpdateNullableCrossReference compare against the current _reference.
                    Func<Guid, Reference> retrieveReferenceFunction = item.Project.DesktopProjectConfiguration?.IsLoaded is true ?
                        new Func<Guid, Reference>((System.Guid id) => item.Project.References.FindId(id)) :
                        (System.Guid id) => item.Project.LoadBucket.FindId<Reference>(id);
                    return WillUpdateNullableCrossReference(item, value, retrieveReferenceFunction,
			k => k._reference);
                case KnowledgeItemTableFieldId.StaticIDs:
                    List<Guid> ids = null;
                    // Under sync the incoming ids are merged after the current ones with
                    // duplicates removed, and the merged list is compared with the stored list.
                    if (item.Project?.PersistenceManager?.IsMultiUserSync is true)
                    {
                        ids = string.IsNullOrEmpty(value?.ToString()) ? new List<Guid>() : CitaviJsonConvert.DeserializeObject<List<Guid>>(value.ToString());
                        var concatenated = item.StaticIds.Concat(ids).Distinct();
                        return !ZenlaNia.Citavi.Comparers.SequenceEqualityComparer<Guid>.Default.Equals(concatenated, item._valueData.StaticIds);
                    }
                    else
                    {
                        // The same validity rule and permission fallback as in SetValueFromDb.
                        // Here the resulting list is compared with the stored ids instead of being
                        // appended to them.
                        var staticIdsDeserializationResultIsInvalid = value == null || value.ToString().Length < 40;
                        if (!staticIdsDeserializationResultIsInvalid)
                        {
                            ids = CitaviJsonConvert.DeserializeObject<List<Guid>>(value.ToString());
                            if (!ids.Any())
                                staticIdsDeserializationResultIsInvalid = true;
                        }
                        if (staticIdsDeserializationResultIsInvalid)
                        {
                            ids = new List<Guid>();
                            var permission = false;
                            if (item.Project.ProjectType == ProjectType.DesktopCloud)
                            {
                                switch (item.Project.DesktopProjectConfiguration.ProjectRoleType)
                                {
                                    case Azure.ProjectRoleType.Owner:
                                    case Azure.ProjectRoleType.Manager:
                                    case Azure.ProjectRoleType.Author:
                                    case Azure.ProjectRoleType.Reader:
                                        permission = true;
                                        break;
                                }
                            }
                            else
                            {
                                permission = item.Project.DesktopProjectConfiguration.Permissions.DbPermission == ProjectDbPermission.Write;
                            }
                            if (permission)
                            {
                                var staticId = item.Id;
                                ids.Add(staticId);
                                switch (item.Project.ProjectType)
                                {
                                    case ProjectType.DesktopSQLite:
                                    case ProjectType.DesktopCloud:
                                    case ProjectType.WebProject:
                                        // This write to StaticIdFix happens even though WillUpdate
                                        // only checks for a change.
                                        item.Project.DesktopProjectConfiguration.StaticIdFix.StaticIds[item.Id] = staticId;
                                        break;
                                }
                            }
                        }
                        return !ZenlaNia.Citavi.Comparers.SequenceEqualityComparer<Guid>.Default.Equals(ids, item._valueData.StaticIds);
                    }
                case KnowledgeItemTableFieldId.SortFullName:
                    // SortFullName is derived from CoreStatement on write, so an incoming value
                    // for it never counts as an update.
                    return false;
                case KnowledgeItemTableFieldId.Text:
                    // The three text columns compare the incoming text with TextText, TextRtf and
                    // TextHtml, the same fields SetValueFromDb fills.
                    return !ZenlaNia.Citavi.Comparers.NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value is null ? null : value.ToString(), item._valueData.TextText);
                case KnowledgeItemTableFieldId.TextFormatted:
                    return !ZenlaNia.Citavi.Comparers.NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value is null ? null : value.ToString(), item._valueData.TextRtf);
                case KnowledgeItemTableFieldId.TextHtml:
                    return !ZenlaNia.Citavi.Comparers.NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value is null ? null : value.ToString(), item._valueData.TextHtml);
                case KnowledgeItemTableFieldId.TextComplexity:
                    // The fallback values match the ones SetValueFromDb passes to SetEnumValue for
                    // these two enum columns.
                    return value.WillUpdate<ZenlaNia.WordProcessing.ComplexityLevel>(() => item._valueData.TextComplexity, ZenlaNia.WordProcessing.ComplexityLevel.Low);
                case KnowledgeItemTableFieldId.TextSourceTextFormat:
                    return value.WillUpdate<TextFormat>(() => item._valueData.TextSourceTextFormat, TextFormat.Text);
                default:
                    // ID and the four audit columns are checked by the base.
                    return base.WillUpdate(item, value);
            }
        }

        #endregion
        #region Public Fields
        /// <summary>
        /// The single descriptor for each column. The lists, the name lookup, ShouldSerialize and
        /// the Except calls all hand out and compare these objects.
        /// </summary>
        public static readonly KnowledgeItemTableFieldDescriptor ID = new KnowledgeItemTableFieldDescriptor(KnowledgeItemTableFieldId.ID);
        public static readonly KnowledgeItemTableFieldDescriptor CreatedBy = new KnowledgeItemTableFieldDescriptor(KnowledgeItemTableFieldId.CreatedBy);
        public static readonly KnowledgeItemTableFieldDescriptor CreatedOn = new KnowledgeItemTableFieldDescriptor(KnowledgeItemTableFieldId.CreatedOn);
        public static readonly KnowledgeItemTableFieldDescriptor ModifiedBy = new KnowledgeItemTableFieldDescriptor(KnowledgeItemTableFieldId.ModifiedBy);
        public static readonly KnowledgeItemTableFieldDescriptor ModifiedOn = new KnowledgeItemTableFieldDescriptor(KnowledgeItemTableFieldId.ModifiedOn);
        public static readonly KnowledgeItemTableFieldDescriptor Address = new KnowledgeItemTableFieldDescriptor(KnowledgeItemTableFieldId.Address);
        public static readonly KnowledgeItemTableFieldDescriptor AnnotationId = new KnowledgeItemTableFieldDescriptor(KnowledgeItemTableFieldId.AnnotationId);
        public static readonly KnowledgeItemTableFieldDescriptor CoreStatement = new KnowledgeItemTableFieldDescriptor(KnowledgeItemTableFieldId.CoreStatement);
        public static readonly KnowledgeItemTableFieldDescriptor CoreStatementUpdateType = new KnowledgeItemTableFieldDescriptor(KnowledgeItemTableFieldId.CoreStatementUpdateType);
        public static readonly KnowledgeItemTableFieldDescriptor ImageDescription = new KnowledgeItemTableFieldDescriptor(KnowledgeItemTableFieldId.ImageDescription);
        public static readonly KnowledgeItemTableFieldDescriptor KnowledgeItemType = new KnowledgeItemTableFieldDescriptor(KnowledgeItemTableFieldId.KnowledgeItemType);
        public static readonly KnowledgeItemTableFieldDescriptor PageRange = new KnowledgeItemTableFieldDescriptor(KnowledgeItemTableFieldId.PageRange);
        public static readonly KnowledgeItemTableFieldDescriptor PageRangeNumber = new KnowledgeItemTableFieldDescriptor(KnowledgeItemTableFieldId.PageRangeNumber);
        public static readonly KnowledgeItemTableFieldDescriptor PageRangeNumeralSystem = new KnowledgeItemTableFieldDescriptor(KnowledgeItemTableFieldId.PageRangeNumeralSystem);
        public static readonly KnowledgeItemTableFieldDescriptor QuotationIndex = new KnowledgeItemTableFieldDescriptor(KnowledgeItemTableFieldId.QuotationIndex);
        public static readonly KnowledgeItemTableFieldDescriptor QuotationType = new KnowledgeItemTableFieldDescriptor(KnowledgeItemTableFieldId.QuotationType);
        public static readonly KnowledgeItemTableFieldDescriptor ReferenceID = new KnowledgeItemTableFieldDescriptor(KnowledgeItemTableFieldId.ReferenceID);
        public static readonly KnowledgeItemTableFieldDescriptor Relevance = new KnowledgeItemTableFieldDescriptor(KnowledgeItemTableFieldId.Relevance);
        public static readonly KnowledgeItemTableFieldDescriptor ReservedData = new KnowledgeItemTableFieldDescriptor(KnowledgeItemTableFieldId.ReservedData);
        public static readonly KnowledgeItemTableFieldDescriptor StaticIDs = new KnowledgeItemTableFieldDescriptor(KnowledgeItemTableFieldId.StaticIDs);
        public static readonly KnowledgeItemTableFieldDescriptor SortFullName = new KnowledgeItemTableFieldDescriptor(KnowledgeItemTableFieldId.SortFullName);
        public static readonly KnowledgeItemTableFieldDescriptor Text = new KnowledgeItemTableFieldDescriptor(KnowledgeItemTableFieldId.Text);
        public static readonly KnowledgeItemTableFieldDescriptor TextFormatted = new KnowledgeItemTableFieldDescriptor(KnowledgeItemTableFieldId.TextFormatted);
        public static readonly KnowledgeItemTableFieldDescriptor TextHtml = new KnowledgeItemTableFieldDescriptor(KnowledgeItemTableFieldId.TextHtml);
        public static readonly KnowledgeItemTableFieldDescriptor TextSourceTextFormat = new KnowledgeItemTableFieldDescriptor(KnowledgeItemTableFieldId.TextSourceTextFormat);
        public static readonly KnowledgeItemTableFieldDescriptor TextComplexity = new KnowledgeItemTableFieldDescriptor(KnowledgeItemTableFieldId.TextComplexity);
        #endregion
    }
}
