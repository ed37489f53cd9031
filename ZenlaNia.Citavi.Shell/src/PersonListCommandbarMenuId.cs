/*
 * Top-level menus of the person list, File (0) through Help (4).
 */
namespace ZenlaNia.Citavi.Shell
{
    public enum PersonListCommandbarMenuId
    {
        File,
        Edit,
        Persons,
        Window,
        Help
    }
}
