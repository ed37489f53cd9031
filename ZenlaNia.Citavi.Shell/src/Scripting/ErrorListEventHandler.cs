/*
 * Handler signature for error list events, carrying ErrorListEventArgs.
 */
namespace ZenlaNia.Citavi.Shell.Scripting
{
    public delegate void ErrorListEventHandler( object sender, ErrorListEventArgs e );
}
