/*
 * A category entity plus the layout types beside it. A layout has lists of rows and columns along
 * with sorting and display flags, and its defaults apply as soon as an instance is created.
 */
using System;
using System.Collections.Generic;

namespace ZenlaNia.Citavi.DataExchange.Export.Nvivo.Models
{
    /// <summary>
    /// Holds the layout as a string, keyed by item id.
    /// </summary>
    public class Category : IEntity
    {
        public Guid Item_Id { get; set; }
        public string Layout { get; set; }
    }

    public class CategoryLayout
    {
        public List<CategoryLayoutRow> ListRows { get; set; }
        public List<CategoryLayoutColumn> ListColumns { get; set; }
        public bool Transposed { get; set; }
        public bool RowsUserOrdered { get; set; }
        public bool IsAscending { get; set; } = true;
        public int SortedColumnIndex { get; set; } = -1;
        public int RecordHeaderWidth { get; set; } = 313;
        public bool ShowRowIDs { get; set; } = true;
        public bool ShowColumnIDs { get; set; } = true;
 
        public int NameSource { get; set; } = 1;
        public bool ColumnsUserOrdered { get; set; } = true;
    }

    /// <summary>
    /// Row and column entries share the same shape: a Guid identifier, an int id, an order and a
    /// hidden flag.
    /// </summary>
    public class CategoryLayoutRow
    {
        public Guid Identifier { get; set; }
        public int Id { get; set; }
        public int OrderId { get; set; }
        public bool Hidden { get; set; }
        public int Size { get; set; } = -1;
    }

    public class CategoryLayoutColumn
    {
        public Guid Identifier { get; set; }
        public int Id { get; set; }
        public int OrderId { get; set; }
        public bool Hidden { get; set; }
        public int Size { get; set; } = -1;
    }
}
