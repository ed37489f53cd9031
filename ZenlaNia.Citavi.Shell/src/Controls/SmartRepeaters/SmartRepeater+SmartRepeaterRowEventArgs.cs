/*
 * Row event handler for smart repeaters; T must be a reference type.
 */
namespace ZenlaNia.Citavi.Shell.Controls.SmartRepeaters
{
    public delegate void SmartRepeaterRowEventHandler<T>( object sender, SmartRepeaterRowEventArgs<T> e ) where T : class;
}
