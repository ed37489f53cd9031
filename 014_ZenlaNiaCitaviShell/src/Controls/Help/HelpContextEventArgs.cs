
namespace ZenlaNia.Citavi.Shell.Controls.Help
{
    /// <summary>
    /// Handler signature for help context events.
    /// </summary>
    public delegate void HelpContextEventHandler( object sender, HelpContextEventArgs e );
}
