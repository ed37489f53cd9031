/*
 * Field ids for the parent and child reference columns, numbered 0 and 1 with no audit columns.
 */
namespace ZenlaNia.Citavi.Metadata
{
    internal enum ReferenceReferenceTableFieldId
    {
        ParentReferenceID,
        ChildReferenceID
    }
}
