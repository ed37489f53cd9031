// Stand-in for the Infragistics WinForms suite (Infragistics.Win.UltraWinGrid): rows, group-by rows, cells and the row collections.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>A row of a band: one item of the bound list (or a group-by row).</summary>
	public class UltraGridRow : IConditionContextProvider, ISelectableItem
	{
		private CellsCollection cells;
		private ChildBandsCollection childBands;
		private Appearance appearance;
		private bool hidden;
		private bool expanded;

		internal UltraGridRow(UltraGridBand band, object listObject, int listIndex, UltraGridRow parentRow)
		{
			Band = band;
			ListObject = listObject;
			ListIndex = listIndex;
			ParentRow = parentRow;
		}

		internal UltraGrid Grid => Band?.Layout?.Grid;

		public UltraGridBand Band { get; }
		public object ListObject { get; internal set; }
		public int ListIndex { get; internal set; }
		public UltraGridRow ParentRow { get; }
		public RowsCollection ParentCollection { get; internal set; }
		public virtual bool IsGroupByRow => false;
		public bool IsDataRow => !IsGroupByRow;
		public bool IsAddRow { get; internal set; }
		/// <summary>The empty row shown for adding when the band allows it; typing into it adds an item.</summary>
		public bool IsTemplateAddRow { get; internal set; }
		/// <summary>A template row stays unmodified: the first value typed into it makes a new row of the list.</summary>
		public bool IsUnmodifiedTemplateAddRow => IsTemplateAddRow;
		/// <summary>This grid shows no row filter, so no row is filtered out.</summary>
		public bool IsFilteredOut => false;
		public bool Fixed { get; set; }
		public object Tag { get; set; }
		public string ToolTipText { get; set; }
		public virtual string Description { get; set; }
		public Activation Activation { get; set; }
		public int RowSpacingBefore { get; set; } = -1;
		public int RowSpacingAfter { get; set; } = -1;
		public ShowExpansionIndicator ExpansionIndicator { get; set; }
		public Appearance RowConnectorAppearance { get; set; } = new Appearance();
		public Appearance RowSelectorAppearance { get; set; } = new Appearance();
		public Appearance CellAppearance { get; set; } = new Appearance();
		public bool HasAppearance => appearance != null;
		public Appearance Appearance { get { return appearance ?? (appearance = new Appearance()); } set { appearance = value; Grid?.Dirty(); } }

		private int height;

		public int Height { get { return height > 0 ? height : Grid?.DefaultRowHeight ?? 20; } set { height = value; Grid?.Dirty(); } }

		public int Index => ParentCollection == null ? -1 : ParentCollection.IndexOf(this);

		public int VisibleIndex => Grid == null ? -1 : Grid.VisibleIndexOf(this);

		public object Context => this;

		public bool Hidden
		{
			get { return hidden; }
			set { if (hidden != value) { hidden = value; Grid?.Dirty(); } }
		}

		public bool Expanded
		{
			get { return expanded; }
			set
			{
				if (expanded == value)
					return;
				if (Grid != null && !Grid.RaiseBeforeExpansion(this, value))
					return;
				expanded = value;
				Grid?.OnRowExpansionChanged(this);
			}
		}

		public bool Selected
		{
			get { return Grid != null && Grid.Selected.Rows.Contains(this); }
			set { Grid?.SetRowSelected(this, value); }
		}

		public bool Activated => Grid != null && Grid.ActiveRow == this;

		public CellsCollection Cells => cells ?? (cells = new CellsCollection(this));

		public bool HasCell(UltraGridColumn column) => cells != null && cells.HasCellFor(column);

		/// <summary>Child rows by child band.</summary>
		public ChildBandsCollection ChildBands => childBands ?? (childBands = new ChildBandsCollection(this));

		public virtual bool HasChild(bool includeHidden) => ChildBands.Any(b => b.Rows.Any(r => includeHidden || !r.Hidden));

		public UltraGridRow GetSibling(SiblingRow sibling)
		{
			var list = ParentCollection;
			if (list == null)
				return null;
			int index = list.IndexOf(this);
			switch (sibling)
			{
				case SiblingRow.First: return list.FirstOrDefault();
				case SiblingRow.Last: return list.LastOrDefault();
				case SiblingRow.Next: return index + 1 < list.Count ? list[index + 1] : null;
				default: return index > 0 ? list[index - 1] : null;
			}
		}

		/// <summary>Value of a column: the item's property for bound columns, the cell's own value otherwise.</summary>
		public object GetCellValue(UltraGridColumn column)
		{
			if (column == null)
				return null;
			if (cells != null && cells.HasCellFor(column) && cells[column].HasOwnValue)
				return cells[column].OwnValue;
			if (column.PropertyDescriptor != null && ListObject != null)
			{
				try { return column.PropertyDescriptor.GetValue(ListObject); }
				catch (Exception) { return null; }
			}
			return column.DefaultCellValue;
		}

		public object GetCellValue(string columnKey) => GetCellValue(Band.Columns[columnKey]);

		public string GetCellText(string columnKey) => GetCellText(Band.Columns[columnKey]);

		/// <summary>Shown text of a column: the value list's text, else the value formatted.</summary>
		public string GetCellText(UltraGridColumn column)
		{
			object value = GetCellValue(column);
			if (value == null || value == DBNull.Value)
				return column.NullText ?? string.Empty;
			var valueList = (cells != null && cells.HasCellFor(column) ? cells[column].ValueList : null) ?? column.ValueList;
			if (valueList != null)
			{
				int index = -1;
				var text = valueList.GetText(value, ref index);
				if (text != null)
					return text;
			}
			if (!string.IsNullOrEmpty(column.Format) && value is IFormattable)
				return ((IFormattable)value).ToString(column.Format, column.FormatInfo);
			return Convert.ToString(value);
		}

		internal void SetCellValue(UltraGridColumn column, object value)
		{
			if (column.PropertyDescriptor != null && ListObject != null && !column.PropertyDescriptor.IsReadOnly)
			{
				var type = column.PropertyDescriptor.PropertyType;
				var target = System.Nullable.GetUnderlyingType(type) ?? type;
				if (value != null && value != DBNull.Value && !target.IsInstanceOfType(value))
				{
					var converter = TypeDescriptor.GetConverter(target);
					value = converter.CanConvertFrom(value.GetType()) ? converter.ConvertFrom(value) : Convert.ChangeType(value, target);
				}
				column.PropertyDescriptor.SetValue(ListObject, value == DBNull.Value ? null : value);
			}
			else
				Cells[column].SetOwnValue(value);
		}

		public bool IsActiveRow => Activated;

		public bool Activate()
		{
			if (Grid == null)
				return false;
			Grid.ActiveRow = this;
			return Grid.ActiveRow == this;
		}

		/// <summary>Commits the edit in progress into the row's item.</summary>
		public bool Update()
		{
			Grid?.UpdateData();
			return true;
		}

		public void CancelUpdate() => Grid?.Refresh();

		public bool Delete() => Delete(true);

		/// <summary>Removes the row's item from its list (BeforeRowsDeleted may cancel).</summary>
		public bool Delete(bool displayPrompt) => Grid != null && Grid.DeleteRows(new[] { this }, displayPrompt);

		public void Refresh() => Refresh(RefreshRow.RefreshDisplay);

		/// <summary>Moves the row to where the band's sort puts it now.</summary>
		public void RefreshSortPosition() => Band?.SortedColumns.RefreshSort(false);

		public void Refresh(RefreshRow action)
		{
			if (action == RefreshRow.FireInitializeRow || action == RefreshRow.ReloadData)
				Grid?.FireInitializeRow(this, true);
			Grid?.Dirty();
		}

		public void ExpandAll()
		{
			Expanded = true;
			foreach (var child in ChildBands.SelectMany(b => b.Rows))
				child.ExpandAll();
		}

		public void CollapseAll()
		{
			Expanded = false;
			foreach (var child in ChildBands.SelectMany(b => b.Rows))
				child.CollapseAll();
		}

		public UIElement GetUIElement() => Grid == null ? null : new RowUIElement(Grid.DisplayLayoutElement, this) { Rect = Grid.GetRowRectangle(this) };

		public override string ToString() => Convert.ToString(ListObject);
	}

	public enum ChildRow { First = 0, Last }
	public enum SiblingRow { First = 0, Last, Next, Previous }

	/// <summary>A row standing for the rows that share a value of a group-by column.</summary>
	public class UltraGridGroupByRow : UltraGridRow
	{
		internal UltraGridGroupByRow(UltraGridBand band, UltraGridColumn column, object value, UltraGridRow parentRow) : base(band, null, -1, parentRow)
		{
			Column = column;
			Value = value;
			Rows = new RowsCollection(band, this);
		}

		public override bool IsGroupByRow => true;
		public UltraGridColumn Column { get; }
		public object Value { get; }
		public RowsCollection Rows { get; }

		private string description;

		public override string Description
		{
			get { return description ?? string.Format("{0}: {1} ({2})", Column.Header.Caption, Convert.ToString(Value), Rows.GetAllNonGroupByRows().Length); }
			set { description = value; }
		}

		public override bool HasChild(bool includeHidden) => Rows.Count > 0;

		/// <summary>The group's value as the column shows it.</summary>
		public string ValueAsDisplayText
		{
			get
			{
				var first = Rows.GetAllNonGroupByRows().FirstOrDefault();
				return first != null && Column.GroupByMode != GroupByMode.FirstCharacter ? first.GetCellText(Column) : Convert.ToString(Value);
			}
		}

		/// <summary>Description followed by the summaries shown in group-by rows.</summary>
		public string DescriptionWithSummaries
		{
			get
			{
				var summaries = Rows.SummaryValues.Where(v => (v.SummarySettings.SummaryDisplayArea & SummaryDisplayAreas.InGroupByRows) != 0).Select(v => v.SummaryText).ToArray();
				return summaries.Length == 0 ? Description : Description + " " + string.Join(", ", summaries);
			}
		}
	}

	public class UltraGridChildBand
	{
		internal UltraGridChildBand(UltraGridBand band, UltraGridRow parentRow)
		{
			Band = band;
			Rows = new RowsCollection(band, parentRow);
		}

		public UltraGridBand Band { get; }
		public RowsCollection Rows { get; }
		public string Key => Band.Key;
	}

	public class ChildBandsCollection : IEnumerable<UltraGridChildBand>
	{
		private readonly UltraGridRow row;
		internal readonly List<UltraGridChildBand> Items = new List<UltraGridChildBand>();

		internal ChildBandsCollection(UltraGridRow row) { this.row = row; }

		public int Count => Items.Count;
		public UltraGridChildBand this[int index] => Items[index];
		public UltraGridChildBand this[string key] => Items.First(b => string.Equals(b.Band.Key, key, StringComparison.OrdinalIgnoreCase));
		public UltraGridChildBand this[UltraGridBand band] => Items.First(b => b.Band == band);
		public bool Exists(string key) => Items.Any(b => string.Equals(b.Band.Key, key, StringComparison.OrdinalIgnoreCase));

		/// <summary>First row of the first child band that has rows.</summary>
		public UltraGridRow FirstRow => Items.SelectMany(b => b.Rows).FirstOrDefault();
		public IEnumerator<UltraGridChildBand> GetEnumerator() => Items.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => Items.GetEnumerator();
	}

	/// <summary>A cell: a row's value in a column.</summary>
	public class UltraGridCell : IConditionContextProvider
	{
		private Appearance appearance;

		internal UltraGridCell(UltraGridRow row, UltraGridColumn column)
		{
			Row = row;
			Column = column;
		}

		public UltraGridRow Row { get; }
		public UltraGridColumn Column { get; }
		public UltraGridBand Band => Column.Band;
		public object Context => this;
		internal bool HasOwnValue { get; private set; }
		internal object OwnValue { get; private set; }

		internal void SetOwnValue(object value)
		{
			OwnValue = value;
			HasOwnValue = true;
		}

		public object Value
		{
			get { return Row.GetCellValue(Column); }
			set { SetValue(value, false); }
		}

		/// <summary>Writes the value into the row's item (BeforeCellUpdate may cancel) and raises AfterCellUpdate.</summary>
		public bool SetValue(object value, bool storeInUndoStatck)
		{
			var grid = Row.Grid;
			if (grid != null && !grid.RaiseBeforeCellUpdate(this, value))
				return false;
			Row.SetCellValue(Column, value);
			grid?.RaiseAfterCellUpdate(this);
			return true;
		}

		public string Text => Row.Grid != null && Row.Grid.ActiveCell == this && Row.Grid.EditText != null ? Row.Grid.EditText : Row.GetCellText(Column);

		public Activation Activation { get; set; }
		public Appearance Appearance { get { return appearance ?? (appearance = new Appearance()); } set { appearance = value; } }
		public bool HasAppearance => appearance != null;
		public Appearance ButtonAppearance { get; set; } = new Appearance();
		public Appearance SelectedAppearance { get; set; } = new Appearance();
		public CellDisplayStyle CellDisplayStyle { get; set; }
		public int Width => Row.Grid == null ? Column.Width : Row.Grid.GetCellRectangle(this).Width is int w && w > 0 ? w : Column.Width;
		public string ToolTipText { get; set; }
		public object Tag { get; set; }
		public IValueList ValueList { get; set; }
		public ColumnStyle Style { get; set; }
		public EmbeddableEditorBase Editor { get; set; }
		public object EditorComponent { get; set; }
		public EmbeddableEditorBase EditorResolved => Editor ?? Column.Editor;
		public bool Hidden { get; set; }

		public bool Selected
		{
			get { return Row.Grid != null && Row.Grid.Selected.Cells.Contains(this); }
			set
			{
				var grid = Row.Grid;
				if (grid == null) return;
				if (value && !grid.Selected.Cells.Contains(this)) grid.Selected.Cells.Add(this);
				else if (!value) grid.Selected.Cells.Remove(this);
			}
		}

		public bool IsInEditMode => Row.Grid != null && Row.Grid.ActiveCell == this && Row.Grid.IsInEditMode;

		public string SelText { get { return Row.Grid?.EditSelectedText ?? string.Empty; } set { Row.Grid?.ReplaceEditSelection(value); } }
		public int SelStart { get { return Row.Grid?.EditSelectionStart ?? 0; } set { Row.Grid?.SetEditSelection(value, SelLength); } }
		public int SelLength { get { return Row.Grid?.EditSelectionLength ?? 0; } set { Row.Grid?.SetEditSelection(SelStart, value); } }

		public void SelectAll() => Row.Grid?.SetEditSelection(0, int.MaxValue);

		public bool Activate()
		{
			var grid = Row.Grid;
			if (grid == null)
				return false;
			grid.ActiveCell = this;
			return grid.ActiveCell == this;
		}

		public void CancelUpdate() => Row.Grid?.CancelEdit();

		public void Refresh() => Row.Grid?.Dirty();

		public UIElement GetUIElement() => Row.Grid == null ? null : new CellUIElement(Row.GetUIElement(), this) { Rect = Row.Grid.GetCellRectangle(this) };

		public override string ToString() => Text;
	}

	public class CellsCollection : IEnumerable<UltraGridCell>
	{
		private readonly UltraGridRow row;
		private readonly Dictionary<UltraGridColumn, UltraGridCell> cells = new Dictionary<UltraGridColumn, UltraGridCell>();

		internal CellsCollection(UltraGridRow row) { this.row = row; }

		internal bool HasCellFor(UltraGridColumn column) => cells.ContainsKey(column);

		public int Count => row.Band.Columns.Count;

		public UltraGridCell this[UltraGridColumn column]
		{
			get
			{
				UltraGridCell cell;
				if (!cells.TryGetValue(column, out cell))
				{
					cell = new UltraGridCell(row, column);
					cells[column] = cell;
				}
				return cell;
			}
		}

		public UltraGridCell this[string key] => this[row.Band.Columns[key]];

		public UltraGridCell this[int index] => this[row.Band.Columns[index]];

		public bool Exists(string key) => row.Band.Columns.Exists(key);

		public IEnumerator<UltraGridCell> GetEnumerator() => row.Band.Columns.Select(c => this[c]).ToList().GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	/// <summary>Rows of one level: the top rows of the grid, the rows of a group or of a child band.</summary>
	public class RowsCollection : IEnumerable<UltraGridRow>
	{
		internal readonly List<UltraGridRow> Items = new List<UltraGridRow>();

		internal RowsCollection(UltraGridBand band, UltraGridRow parentRow)
		{
			Band = band;
			ParentRow = parentRow;
		}

		public UltraGridBand Band { get; internal set; }
		public UltraGridRow ParentRow { get; }
		public int Count => Items.Count;
		public UltraGridRow this[int index] => Items[index];
		public bool IsGroupByRows => Items.Count > 0 && Items[0].IsGroupByRow;
		public UltraGridRow[] All => Items.ToArray();
		internal UltraGrid Grid => Band?.Layout?.Grid;

		internal void SetItems(IEnumerable<UltraGridRow> rows)
		{
			Items.Clear();
			foreach (var row in rows)
			{
				row.ParentCollection = this;
				Items.Add(row);
			}
		}

		public int IndexOf(UltraGridRow row) => Items.IndexOf(row);

		public bool Contains(UltraGridRow row) => Items.Contains(row);

		/// <summary>Number of rows shown (not hidden) at this level and below expanded rows.</summary>
		public int VisibleRowCount => Items.Where(r => !r.Hidden).Sum(r => 1 + (r.Expanded ? ChildrenOf(r).VisibleRowCountSafe() : 0));

		internal static IEnumerable<RowsCollection> ChildCollections(UltraGridRow row)
		{
			var group = row as UltraGridGroupByRow;
			if (group != null)
				return new[] { group.Rows };
			return row.ChildBands.Select(b => b.Rows);
		}

		private static RowsAggregate ChildrenOf(UltraGridRow row) => new RowsAggregate(ChildCollections(row));

		private struct RowsAggregate
		{
			private readonly IEnumerable<RowsCollection> parts;
			public RowsAggregate(IEnumerable<RowsCollection> parts) { this.parts = parts; }
			public int VisibleRowCountSafe() => parts.Sum(p => p.VisibleRowCount);
		}

		private SummaryValuesCollection summaryValues;

		/// <summary>The band's summaries computed over these rows.</summary>
		public SummaryValuesCollection SummaryValues
		{
			get
			{
				if (summaryValues == null || summaryValues.Count != (Band?.Summaries.Count ?? 0))
					summaryValues = new SummaryValuesCollection(this);
				return summaryValues;
			}
		}

		/// <summary>The n-th row in display order (hidden rows skipped, children of expanded rows included).</summary>
		public UltraGridRow GetRowAtVisibleIndex(int visibleIndex)
		{
			int i = 0;
			foreach (var row in VisibleRows())
			{
				if (i++ == visibleIndex)
					return row;
			}
			return null;
		}

		internal IEnumerable<UltraGridRow> VisibleRows()
		{
			foreach (var row in Items)
			{
				if (row.Hidden)
					continue;
				yield return row;
				if (row.Expanded)
				{
					foreach (var children in ChildCollections(row))
					{
						foreach (var child in children.VisibleRows())
							yield return child;
					}
				}
			}
		}

		/// <summary>Data rows at this level and below, group-by rows left out.</summary>
		public UltraGridRow[] GetAllNonGroupByRows() => Descendants(false).Where(r => !r.IsGroupByRow).ToArray();

		internal IEnumerable<UltraGridRow> Descendants(bool includeChildBands)
		{
			foreach (var row in Items)
			{
				yield return row;
				var group = row as UltraGridGroupByRow;
				if (group != null)
				{
					foreach (var child in group.Rows.Descendants(includeChildBands))
						yield return child;
				}
				else if (includeChildBands)
				{
					foreach (var children in row.ChildBands)
						foreach (var child in children.Rows.Descendants(true))
							yield return child;
				}
			}
		}

		public UltraGridRow GetRowWithListIndex(int listIndex) => GetRowWithListIndex(listIndex, true);

		/// <summary>
		/// includeDescendants is ignored in this stub, and rows inside group-by rows are always
		/// searched. Infragistics searches only this collection's own rows when it is false.
		/// </summary>
		public UltraGridRow GetRowWithListIndex(int listIndex, bool includeDescendants) => Descendants(false).FirstOrDefault(r => !r.IsGroupByRow && r.ListIndex == listIndex);

		public UltraGridRow GetRowWithListObject(object listObject) => Descendants(true).FirstOrDefault(r => !r.IsGroupByRow && Equals(r.ListObject, listObject));

		/// <summary>Rows of a type between two bands (inclusive), at all levels.</summary>
		public IEnumerable GetRowEnumerator(GridRowType rowType, UltraGridBand lowestLevelBand, UltraGridBand highestLevelBand)
		{
			foreach (var row in Descendants(true))
			{
				if (rowType == GridRowType.GroupByRow ? !row.IsGroupByRow : row.IsGroupByRow)
					continue;
				if (lowestLevelBand != null && row.Band != lowestLevelBand && (highestLevelBand == null || row.Band != highestLevelBand))
					continue;
				yield return row;
			}
		}

		public void ExpandAll(bool recursive)
		{
			var grid = Grid;
			grid?.BeginUpdate();
			foreach (var row in Items)
			{
				if (recursive) row.ExpandAll(); else row.Expanded = true;
			}
			grid?.EndUpdate();
		}

		public void CollapseAll(bool recursive)
		{
			var grid = Grid;
			grid?.BeginUpdate();
			foreach (var row in Items)
			{
				if (recursive) row.CollapseAll(); else row.Expanded = false;
			}
			grid?.EndUpdate();
		}

		/// <summary>Redraws, raises InitializeRow again or reloads the rows from the data source.</summary>
		public void Refresh(RefreshRow action) => Refresh(action, false);

		public void Refresh(RefreshRow action, bool recursive)
		{
			var grid = Grid;
			if (grid == null)
				return;
			if (action == RefreshRow.ReloadData)
				grid.ReloadRows();
			else if (action == RefreshRow.FireInitializeRow)
			{
				foreach (var row in Descendants(recursive).Where(r => !r.IsGroupByRow).ToArray())
					grid.FireInitializeRow(row, true);
			}
			grid.Dirty();
		}

		public IEnumerator<UltraGridRow> GetEnumerator() => Items.ToList().GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	/// <summary>A summary computed over a rows collection.</summary>
	public class SummaryValue
	{
		internal SummaryValue(SummarySettings settings, RowsCollection rows)
		{
			SummarySettings = settings;
			ParentRows = rows;
		}

		public SummarySettings SummarySettings { get; }
		public RowsCollection ParentRows { get; }
		public object Tag { get; set; }
		public object Value => SummarySettings.Calculate(ParentRows.GetAllNonGroupByRows());
		public string SummaryText => string.IsNullOrEmpty(SummarySettings.DisplayFormat) ? Convert.ToString(Value, SummarySettings.DisplayFormatProvider) : string.Format(SummarySettings.DisplayFormatProvider, SummarySettings.DisplayFormat, Value);
		public Appearance Appearance { get; set; } = new Appearance();
	}

	public class SummaryValuesCollection : IEnumerable<SummaryValue>
	{
		private readonly List<SummaryValue> values;

		internal SummaryValuesCollection(RowsCollection rows)
		{
			values = rows.Band == null ? new List<SummaryValue>() : rows.Band.Summaries.Select(s => new SummaryValue(s, rows)).ToList();
		}

		public int Count => values.Count;
		public SummaryValue this[int index] => values[index];
		public SummaryValue this[string key] => values.First(v => string.Equals(v.SummarySettings.Key, key, StringComparison.OrdinalIgnoreCase));
		public IEnumerator<SummaryValue> GetEnumerator() => values.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => values.GetEnumerator();
	}

	/// <summary>The selected rows, cells and columns.</summary>
	public class Selected
	{
		internal Selected(UltraGrid grid)
		{
			Rows = new SelectedRowsCollection(grid);
			Cells = new SelectedCellsCollection();
			Columns = new SelectedColsCollection();
		}

		public SelectedRowsCollection Rows { get; }
		public SelectedCellsCollection Cells { get; }
		public SelectedColsCollection Columns { get; }
	}

	public class SelectedRowsCollection : SubObjectsCollectionBase<UltraGridRow>
	{
		private readonly UltraGrid grid;

		internal SelectedRowsCollection(UltraGrid grid) { this.grid = grid; }

		internal bool Silent { get; set; }

		public override int Add(UltraGridRow item)
		{
			if (Contains(item))
				return IndexOf(item);
			int index = base.Add(item);
			if (!Silent) grid.OnSelectionChangedByCode();
			return index;
		}

		public override bool Remove(UltraGridRow item)
		{
			bool removed = base.Remove(item);
			if (removed && !Silent) grid.OnSelectionChangedByCode();
			return removed;
		}

		public override void Clear()
		{
			if (Count == 0)
				return;
			base.Clear();
			if (!Silent) grid.OnSelectionChangedByCode();
		}

		public void AddRange(UltraGridRow[] rows)
		{
			bool silent = Silent;
			Silent = true;
			foreach (var row in rows)
				Add(row);
			Silent = silent;
			if (!Silent) grid.OnSelectionChangedByCode();
		}

		/// <summary>Adds the rows, after clearing the selection unless <paramref name="preserveSelection"/>; the last row becomes active if asked.</summary>
		public void AddRange(UltraGridRow[] rows, bool preserveSelection, bool setLastItemActive)
		{
			if (!preserveSelection) Clear();
			AddRange(rows);
			if (setLastItemActive && rows.Length > 0) rows[rows.Length - 1].Activate();
		}

		/// <summary>Puts the selected rows in display order.</summary>
		public void Sort()
		{
			var sorted = List.OrderBy(r => grid.VisibleIndexOf(r)).ToList();
			List.Clear();
			List.AddRange(sorted);
		}
	}

	public class SelectedCellsCollection : SubObjectsCollectionBase<UltraGridCell>
	{
	}

	public class SelectedColsCollection : SubObjectsCollectionBase<ColumnHeader>
	{
	}
}
