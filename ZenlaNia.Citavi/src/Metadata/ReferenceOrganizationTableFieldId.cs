/*
 * Field ids for the reference, person and index columns, numbered 0 to 2 with no audit columns.
 */
namespace ZenlaNia.Citavi.Metadata
{
    internal enum ReferenceOrganizationTableFieldId
    {
        ReferenceID,
        PersonID,
        Index
    }
}
