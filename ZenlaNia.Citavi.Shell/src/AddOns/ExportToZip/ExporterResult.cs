/*
 * Outcome of an export run; Succeeded aliases Completed, so both equal 0.
 */
namespace ZenlaNia.Citavi.Shell.AddOns.ExportToZip
{
    public enum ExporterResult
    {
        Completed,
        Errored,
        Canceled,
        Succeeded = Completed
    }
}
