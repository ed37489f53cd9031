/*
 * Describes the three columns of the table that links knowledge items to keywords, each as a
 * shared descriptor instance keyed by its FieldId. The type overrides fix the CLR and SQL type per
 * column, and GetValueForDb and SetValueFromDb convert between a KnowledgeItemKeyword's ids and
 * index and their database form. The static lookups resolve enum members or exact column names to
 * the instances. The subset overload yields the same three columns, either knowledge item first or
 * keyword first.
 */
using ZenlaNia.Citavi.Persistence;
using System;
using System.Collections.Generic;
using System.Data;

namespace ZenlaNia.Citavi.Metadata;

internal class KnowledgeItemKeywordTableFieldDescriptor : TableFieldDescriptor, ITableFieldDescriptor<KnowledgeItemKeyword>
{
    /// <summary>
    /// These three instances are the only ones, because the constructor is private.
    /// </summary>
    public static readonly KnowledgeItemKeywordTableFieldDescriptor KnowledgeItemID = new(fieldId: KnowledgeItemKeywordTableFieldId.KnowledgeItemID);
    public static readonly KnowledgeItemKeywordTableFieldDescriptor KeywordID = new(fieldId: KnowledgeItemKeywordTableFieldId.KeywordID);
    public static readonly KnowledgeItemKeywordTableFieldDescriptor KnowledgeItemIndex = new(fieldId: KnowledgeItemKeywordTableFieldId.KnowledgeItemIndex);

    /// <summary>
    /// The id goes to the base and to the typed FieldId used by every switch below.
    /// </summary>
    private KnowledgeItemKeywordTableFieldDescriptor(KnowledgeItemKeywordTableFieldId fieldId) : base(fieldId)
    {
        FieldId = fieldId;
    }

    public override Type DataType
    {
        get
        {
            // Both ids are Guid and the index is a nullable int; an unlisted id throws rather than
            // falling back to the base.
            return FieldId switch
            {
                KnowledgeItemKeywordTableFieldId.KeywordID => typeof(Guid),
                KnowledgeItemKeywordTableFieldId.KnowledgeItemID => typeof(Guid),
                KnowledgeItemKeywordTableFieldId.KnowledgeItemIndex => typeof(int?),
                _ => throw new NotImplementedException(),
            };
        }
    }

    public KnowledgeItemKeywordTableFieldId FieldId { get; private set; }

    public override SqlDbType SqlDbType
    {
        get
        {
            return FieldId switch
            {
                KnowledgeItemKeywordTableFieldId.KnowledgeItemIndex => SqlDbType.SmallInt,
                _ => base.SqlDbType
            };
        }
    }

    public static KnowledgeItemKeywordTableFieldDescriptor GetTableFieldDescriptor(KnowledgeItemKeywordTableFieldId fieldId)
    {
        // This depends on the enum member names matching the strings in
        // TryGetTableFieldDescriptor.
        return KnowledgeItemKeywordTableFieldDescriptor.GetTableFieldDescriptor(fieldId.ToString());
    }

    public static KnowledgeItemKeywordTableFieldDescriptor GetTableFieldDescriptor(string fieldName)
    {
        KnowledgeItemKeywordTableFieldDescriptor fieldDescriptor = TryGetTableFieldDescriptor(fieldName);

        if (fieldDescriptor is null)
            throw new KeyNotFoundException("TableFieldDescriptor " + fieldName + " does not exist.");

        return fieldDescriptor;
    }

    public static KnowledgeItemKeywordTableFieldDescriptor TryGetTableFieldDescriptor(string fieldName)
    {
        // Matching is exact and case-sensitive; unknown names yield null.
        return fieldName switch
        {
            "KeywordID" => KeywordID,
            "KnowledgeItemID" => KnowledgeItemID,
            "KnowledgeItemIndex" => KnowledgeItemIndex,
            _ => null,
        };
    }

    public static IEnumerable<KnowledgeItemKeywordTableFieldDescriptor> GetTableFieldDescriptors()
    {
        // Default order puts the knowledge item id first: KnowledgeItemID, KeywordID,
        // KnowledgeItemIndex.
        yield return KnowledgeItemID;
        yield return KeywordID;
        yield return KnowledgeItemIndex;
    }

    public static IEnumerable<KnowledgeItemKeywordTableFieldDescriptor> GetTableFieldDescriptors(CloudProjectSubset subset)
    {
        // Both subsets yield the same three columns and differ only in which id comes first; any
        // other subset throws when enumeration starts.
        switch (subset)
        {
            case CloudProjectSubset.KeywordKnowledgeItem:
                yield return KeywordID;
                yield return KnowledgeItemID;
                yield return KnowledgeItemIndex;
                yield break;

            case CloudProjectSubset.KnowledgeItemKeyword:
                yield return KnowledgeItemID;
                yield return KeywordID;
                yield return KnowledgeItemIndex;
                yield break;

            default:
                throw new NotImplementedException(StringUtility.FormatString("KnowledgeItemKeywordTableFieldDescriptor.GetTableFieldDescriptors not implemented for CloudProjectSubset.{0}", subset));
        }
    }

    public object GetValueForDb(KnowledgeItemKeyword item)
    {
        // A missing index is written as DBNull.Value so that the column receives a database null.
        return FieldId switch
        {
            KnowledgeItemKeywordTableFieldId.KeywordID => item.KeywordId,
            KnowledgeItemKeywordTableFieldId.KnowledgeItemID => item.KnowledgeItemId,
            KnowledgeItemKeywordTableFieldId.KnowledgeItemIndex => item.KnowledgeItemIndex.HasValue ?
                item.KnowledgeItemIndex : DBNull.Value,
            _ => throw new NotImplementedException(),
        };
    }

    public void SetValueFromDb(KnowledgeItemKeyword item, object value)
    {
        switch (FieldId)
        {
            case KnowledgeItemKeywordTableFieldId.KeywordID:
                // The cast requires a boxed Guid; any other value, DBNull included, throws
                // InvalidCastException.
                item.KeywordId = (Guid)value;
                break;

            case KnowledgeItemKeywordTableFieldId.KnowledgeItemID:
                item.KnowledgeItemId = (Guid)value;
                break;

            case KnowledgeItemKeywordTableFieldId.KnowledgeItemIndex:
                // A DBNull value maps to null; a value boxed as short or int is converted to int.
                item.KnowledgeItemIndex = value is null || value is DBNull ? (int?)null : Convert.ToInt32(value);
                break;

            default:
                throw new NotImplementedException();
        };
    }

    /// <summary>
    /// None of these columns has a corresponding property descriptor, so interface callers always
    /// get null.
    /// </summary>
    ICitaviPropertyDescriptor ITableFieldDescriptor<KnowledgeItemKeyword>.CorrespondingPropertyDescriptor
    {
        get { return null; }
    }
}
