/*
 * Whether a date or a date and time is added; DateTime aliases DateAndTime.
 */
namespace ZenlaNia.Citavi.Shell.AddOns.ExportToZip
{
    public enum SelectDataFormatPage_AddDateTimeOptions
    {
        Date,
        DateAndTime,
        DateTime = DateAndTime
    }
}
