/*
 * Export source kind; Local aliases CitaviReferenceSelection, so both equal 1.
 */
namespace ZenlaNia.Citavi.Shell.AddOns.ExportToZip
{
    public enum SelectExportSourcePage_SourceType
    {
        WordBibliography,
        CitaviReferenceSelection,
        Local = CitaviReferenceSelection
    }
}
