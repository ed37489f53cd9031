/*
 * Content kinds in the reference editor preview; None (0) is the default.
 */
namespace ZenlaNia.Citavi.Shell
{
    public enum ReferenceEditorPreviewContentType
    {
        None,
        Location,
        Content,
        Quotations,
        Cover,
        Notes,
        Affiliation
    }
}
