/*
 * Tabs of the right pane: Preview (0) or QuickHelp (1).
 */
namespace ZenlaNia.Citavi.Shell
{
    public enum RightPaneTab
    {
        Preview,
        QuickHelp
    }
}
