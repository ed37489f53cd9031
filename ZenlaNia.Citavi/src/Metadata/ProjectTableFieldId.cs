/*
 * Field ids of the project table, Key, ModifiedOn and Name, numbered 0 to 2.
 */
namespace ZenlaNia.Citavi.Metadata
{
    internal enum ProjectTableFieldId
    {
        Key,
        ModifiedOn,
        Name
    }
}
