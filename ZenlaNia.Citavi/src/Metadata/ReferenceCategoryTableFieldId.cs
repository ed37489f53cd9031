/*
 * Field ids for the reference and category columns, numbered 0 and 1 with no audit columns.
 */
namespace ZenlaNia.Citavi.Metadata
{
    internal enum ReferenceCategoryTableFieldId
    {
        ReferenceID,
        CategoryID
    }
}
