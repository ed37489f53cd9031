/*
 * Reference filter kinds; Other is 0, and the other members name specific filters.
 */
namespace ZenlaNia.Citavi.Shell
{
    public enum ReferenceFilterType
    {
        Other,
        Label1,
        Label2,
        ReferencesWithNoCategory,
        ReferencesWithNoGroup,
        ReferencesWithNoKeyword,
        ReferencesInPublication
    }
}
