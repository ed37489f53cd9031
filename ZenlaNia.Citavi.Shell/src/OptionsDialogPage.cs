/*
 * Options dialog pages, numbered General (0) through Citation (8) in declaration order.
 */
namespace ZenlaNia.Citavi.Shell
{
    public enum OptionsDialogPage
    {
        General,
        SavePaths,
        Research,
        ResearchIsbn,
        ResearchLocation,
        OpenUrl,
        Formatting,
        Scanner,
        Citation
    }
}
