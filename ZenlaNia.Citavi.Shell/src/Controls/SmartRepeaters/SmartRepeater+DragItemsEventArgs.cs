/*
 * Drag items event handler; T must be a reference type.
 */
namespace ZenlaNia.Citavi.Shell.Controls.SmartRepeaters
{
    public delegate void DragItemsEventHandler<T>( object sender, DragItemsEventArgs<T> e ) where T : class;
}
