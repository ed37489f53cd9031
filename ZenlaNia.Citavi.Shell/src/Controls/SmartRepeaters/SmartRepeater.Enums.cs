/*
 * Row selection styles and refresh kinds for smart repeaters: display, data reload or links.
 */
namespace ZenlaNia.Citavi.Shell.Controls.SmartRepeaters
{
    public enum SmartRepeaterRowSelectionType
    {
        Default,
        FocusRectangle,
        None,
        FullRow,
        Single
    }

    public enum SmartRepeaterRefresh
    { 
        RefreshDisplay,
        ReloadData,
        RefreshLinks
    }
}
