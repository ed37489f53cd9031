/*
 * Top-level menus of the periodical list, File (0) through Help (4).
 */
namespace ZenlaNia.Citavi.Shell
{
    public enum PeriodicalListCommandbarMenuId
    {
        File,
        Edit,
        Periodicals,
        Window,
        Help
    }
}
