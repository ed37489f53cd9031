/*
 * Keeps a single static ResourceCustomizer, created once when the class initializes.
 */
namespace Infragistics
{
    class ResourceCustomizerLocator
    {
        internal static readonly Infragistics.Shared.ResourceCustomizer Customizer = new Infragistics.Shared.ResourceCustomizer();
    }
}
