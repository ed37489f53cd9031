/*
 * Top-level menus of the publisher list, File (0) through Help (4).
 */
namespace ZenlaNia.Citavi.Shell
{
    public enum PublisherListCommandbarMenuId
    {
        File,
        Edit,
        Publishers,
        Window,
        Help
    }
}
