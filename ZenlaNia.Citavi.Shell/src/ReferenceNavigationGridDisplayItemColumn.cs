/*
 * Columns of reference navigation grid display items; AuthorsOrEditorsOrOrganizations is 0.
 */
namespace ZenlaNia.Citavi.Shell
{
    public enum ReferenceNavigationGridDisplayItemColumn
    {
        AuthorsOrEditorsOrOrganizations,
        BibTeXKey,
        CitationKey,
        Title,
        YearAndReferenceType
    }
}
