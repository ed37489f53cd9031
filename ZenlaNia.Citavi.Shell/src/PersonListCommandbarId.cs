/*
 * Command bars of the person list: a menu (0) and a toolbar (1).
 */
namespace ZenlaNia.Citavi.Shell
{
    public enum PersonListCommandbarId
    {
        Menu,
        Toolbar
    }
}
