/*
 * Command bars of the publisher list: a menu (0) and a toolbar (1).
 */
namespace ZenlaNia.Citavi.Shell
{
    public enum PublisherListCommandbarId
    {
        Menu,
        Toolbar
    }
}
