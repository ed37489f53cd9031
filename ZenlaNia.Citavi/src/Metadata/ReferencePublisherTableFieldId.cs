/*
 * Field ids for the reference, publisher and index columns, numbered 0 to 2 with no audit columns.
 */
namespace ZenlaNia.Citavi.Metadata
{
    internal enum ReferencePublisherTableFieldId
    {
        ReferenceID,
        PublisherID,
        Index
    }
}
