/*
 * Actions on a transformer list: selection, reordering, sorting and removal.
 */
namespace ZenlaNia.Citavi.Shell.Controls.DataExchange
{
    public enum TransformerListAction
    {
        DeselectAll,
        MoveUp,
        MoveDown,
        SelectAll,
        SortAsc,
        SortDesc,
        Remove
    }
}
