/*
 * Export target, a ZIP archive or a directory; Zip aliases ZIP, value 0.
 */
namespace ZenlaNia.Citavi.Shell.AddOns.ExportToZip
{
    public enum SelectExportTargetPage_Options
    {
        ZIP,
        Directory,
        Zip = ZIP
    }
}
