/*
 * How progress is reported: none, percentage, text, or both together.
 */
namespace ZenlaNia.Citavi.Shell
{
    public enum ProgressReportType
    {
        None,
        Percentage,
        Text,
        PercentageAndText
    }
}
