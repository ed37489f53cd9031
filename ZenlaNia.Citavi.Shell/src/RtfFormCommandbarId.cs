/*
 * Rtf form command bars: Menu (0), Toolbar (1) and SpecialChars (2).
 */
namespace ZenlaNia.Citavi.Shell
{
    public enum RtfFormCommandbarId
    {
        Menu,
        Toolbar,
        SpecialChars
    }
}
