/*
 * Exposes an object's help provider through a read-only property.
 */
namespace ZenlaNia.Citavi.Shell.Controls.Help
{
    public interface IHasCitaviHelpProvider
    {
        CitaviHelpProvider HelpProvider { get; }
    }
}
