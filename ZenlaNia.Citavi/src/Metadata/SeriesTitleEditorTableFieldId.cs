/*
 * Field ids for the series title, person and index columns, numbered 0 to 2 with no audit columns.
 */
namespace ZenlaNia.Citavi.Metadata
{
    internal enum SeriesTitleEditorTableFieldId
    {
        SeriesTitleID,
        PersonID,
        Index
    }
}
