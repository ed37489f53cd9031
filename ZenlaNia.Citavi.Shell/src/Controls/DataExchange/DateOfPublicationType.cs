/*
 * Publication date range choices, from All (0) to LastTenYears (5).
 */
namespace ZenlaNia.Citavi.Shell.Controls.DataExchange
{
    public enum DateOfPublicationType
    {
        All,
        ThisYear,
        LastYear,
        LastTwoYears,
        LastFiveYears,
        LastTenYears
    }
}
