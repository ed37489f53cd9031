/*
 * The periodical form's only command bar is its toolbar, value 0.
 */
namespace ZenlaNia.Citavi.Shell
{
    public enum PeriodicalFormCommandbarId
    {
        Toolbar
    }
}
