/*
 * Field ids for the reference and keyword columns, numbered 0 and 1 with no audit columns.
 */
namespace ZenlaNia.Citavi.Metadata
{
    internal enum ReferenceKeywordTableFieldId
    {
        ReferenceID,
        KeywordID
    }
}
