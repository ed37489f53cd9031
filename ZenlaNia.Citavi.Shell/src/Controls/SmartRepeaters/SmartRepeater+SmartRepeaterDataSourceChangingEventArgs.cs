/*
 * Handler signature for a smart repeater's data source changing event.
 */
namespace ZenlaNia.Citavi.Shell.Controls.SmartRepeaters
{
    public delegate void SmartRepeaterDataSourceChangingEventHandler<T>( object sender, SmartRepeaterDataSourceChangingEventArgs<T> e );
}
