/*
 * Where output goes: clipboard, printer or file; Clipboard (0) is the default.
 */
namespace ZenlaNia.Citavi.Shell
{
    public enum OutputOption
    {
        Clipboard,
        Printer,
        File
    }
}
