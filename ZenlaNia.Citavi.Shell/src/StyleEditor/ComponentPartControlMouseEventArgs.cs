
/*
 * Mouse event handler for component part controls, carrying ComponentPartControlMouseEventArgs.
 */
namespace ZenlaNia.Citavi.Shell.StyleEditor
{
    internal delegate void ComponentPartControlMouseEventHandler( object sender, ComponentPartControlMouseEventArgs e );
}
