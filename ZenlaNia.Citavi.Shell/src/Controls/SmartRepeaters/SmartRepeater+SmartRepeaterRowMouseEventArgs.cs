/*
 * Row mouse event handler for smart repeaters; T must be a reference type.
 */
namespace ZenlaNia.Citavi.Shell.Controls.SmartRepeaters
{
    public delegate void SmartRepeaterRowMouseEventHandler<T>( object sender, SmartRepeaterRowMouseEventArgs<T> e ) where T : class;
}
