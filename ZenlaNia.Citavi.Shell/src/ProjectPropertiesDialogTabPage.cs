/*
 * Project properties dialog tabs, numbered Project (0) through Paths (3).
 */
namespace ZenlaNia.Citavi.Shell
{
    public enum ProjectPropertiesDialogTabPage
    {
        Project,
        Statistics,
        Database,
        Paths
    }
}
