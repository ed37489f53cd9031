/*
 * Export file naming choice: ProjectName (0), the default, or FreeName (1).
 */
namespace ZenlaNia.Citavi.Shell.AddOns.ExportToZip
{
    public enum SelectDataFormatPage_FileNameOptions
    {
        ProjectName,
        FreeName
    }
}
