/*
 * Contract for a keyed item collection: Add takes key, text and checked state, returning the new
 * item.
 */
namespace Infragistics.Win.UltraWinToolbars
{
    internal interface IListToolItemsCollectionDesignerInfo 
    {
        IListToolItemDesignerInfo Add( string key, string text, bool isChecked );
        void Clear();
        IListToolItemDesignerInfo this[ string key ] { get; }
    }
}
