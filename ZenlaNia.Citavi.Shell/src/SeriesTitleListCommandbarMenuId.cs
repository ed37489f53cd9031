/*
 * Top-level menus of the series title list, File (0) through Help (4).
 */
namespace ZenlaNia.Citavi.Shell
{
    public enum SeriesTitleListCommandbarMenuId
    {
        File,
        Edit,
        SeriesTitles,
        Window,
        Help
    }
}
