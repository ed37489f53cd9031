/*
 * Command bars of the periodical list: a menu (0) and a toolbar (1).
 */
namespace ZenlaNia.Citavi.Shell
{
    public enum PeriodicalListCommandbarId
    {
        Menu,
        Toolbar
    }
}
