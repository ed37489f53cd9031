using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using ZenlaNia.Drawing;

namespace ZenlaNia.Controls
{
	/// <summary>How the grid scrolls to the row found by type-ahead.</summary>
	public enum TypeAheadScrollBehavior
	{
		ScrollTypeAheadRow, ScrollToTop, StringSearchQueue, AlwaysShowItem, FirstVisibleRow
	}

	/// <summary>The text typed so far for type-ahead in a grid.</summary>
	public class TypeAheadBufferChangedEventArgs : EventArgs
	{
		public TypeAheadBufferChangedEventArgs(string typeAheadBuffer)
		{
			TypeAheadBuffer = typeAheadBuffer;
		}

		public string TypeAheadBuffer { get; }
	}

	public delegate void TypeAheadBufferChangedEventHandler(TypeAheadBufferChangedEventArgs e);

	/// <summary>
	/// The program's grid, built on the Infragistics grid. Its rows hold display items; the source items behind them
	/// are read with <see cref="GetSourceItem{TSource, TDisplayItem}()"/>. Typed letters select the next row whose
	/// <see cref="ColumnForTypeAhead"/> starts with them.
	/// </summary>
	public class UltraGrid : Infragistics.Win.UltraWinGrid.UltraGrid
	{
		#region Events

		public event TypeAheadBufferChangedEventHandler TypeAheadBufferChanged;

		/// <summary>Raised when the user starts dragging selected rows; cancel to keep them from being dragged.</summary>
		public event CancelEventHandler SelectionDrag;

		#endregion

		#region Properties

		/// <summary>Cells can be entered for editing; otherwise clicks only select rows.</summary>
		[DefaultValue(false)] public bool AllowCellActivation { get; set; }
		[DefaultValue(false)] public bool ShowAlternateRowBackColors { get; set; }
		[DefaultValue(true)] public bool EnableTypeAhead { get; set; } = true;
		[DefaultValue(TypeAheadScrollBehavior.ScrollTypeAheadRow)] public TypeAheadScrollBehavior TypeAheadScrollBehavior { get; set; }

		/// <summary>The column whose text type-ahead compares; null for the first visible column.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraGridColumn ColumnForTypeAhead { get; set; }

		/// <summary>True when the rows are grouped by one or more columns.</summary>
		[Browsable(false)]
		public bool IsGrouped
		{
			get { return Rows.IsGroupByRows; }
		}

		#endregion

		#region Rows and items

		public UltraGridColumn GetColumnWithKey(string key)
		{
			var band = DisplayLayout.Bands.Count == 0 ? null : DisplayLayout.Bands[0];
			return band != null && band.Columns.Exists(key) ? band.Columns[key] : null;
		}

		/// <summary>The data row under the client point, or null.</summary>
		public UltraGridRow GetRowFromPoint(Point clientPoint)
		{
			return RowFromPoint(clientPoint);
		}

		/// <summary>The list object of the row under the client point, or null.</summary>
		public object GetListObjectFromPoint(Point clientPoint)
		{
			var row = RowFromPoint(clientPoint);
			return row == null || row.IsGroupByRow ? null : row.ListObject;
		}

		/// <summary>True when exactly one data row is selected and it is the active row.</summary>
		public bool HasSingleActiveAndSelectedRow()
		{
			return ActiveRow != null && !ActiveRow.IsGroupByRow && Selected.Rows.Count == 1 && Selected.Rows[0] == ActiveRow;
		}

		public void ActivateAndSelectFirstRow()
		{
			UltraGridUtility.ActivateAndSelectFirstRow(this);
		}

		public void ActivateAndSelectRowWithListObject(object listObject)
		{
			UltraGridUtility.ActivateAndSelectRowWithListObject(this, listObject);
		}

		/// <summary>Activates and selects the row whose display item stands for <paramref name="sourceItem"/>.</summary>
		public void ActivateAndSelectRowWithListObject<TSource, TDisplayItem>(TSource sourceItem) where TDisplayItem : class, IDisplayItem<TSource>
		{
			UltraGridUtility.ActivateAndSelectRowWithListObject<TSource, TDisplayItem>(this, sourceItem);
		}

		/// <summary>The source item behind the active row.</summary>
		public TSource GetSourceItem<TSource, TDisplayItem>() where TDisplayItem : class, IDisplayItem<TSource>
		{
			return UltraGridUtility.GetSourceItem<TSource, TDisplayItem>(ActiveRow);
		}

		/// <summary>The source item behind the row.</summary>
		public TSource GetSourceItem<TSource, TDisplayItem>(UltraGridRow row) where TDisplayItem : class, IDisplayItem<TSource>
		{
			return UltraGridUtility.GetSourceItem<TSource, TDisplayItem>(row);
		}

		/// <summary>The source items behind the rows, in row order.</summary>
		public List<TSource> GetSourceItems<TSource, TDisplayItem>(System.Collections.IEnumerable rows) where TDisplayItem : class, IDisplayItem<TSource>
		{
			return UltraGridUtility.GetSourceItems<TSource, TDisplayItem>(rows);
		}

		/// <summary>The source items behind the selected rows, in selection order.</summary>
		public List<TSource> GetSourceItems<TSource, TDisplayItem>() where TDisplayItem : class, IDisplayItem<TSource>
		{
			return UltraGridUtility.GetSourceItems<TSource, TDisplayItem>(this);
		}

		/// <summary>The display items of the selected rows, in selection order.</summary>
		public List<TDisplayItem> GetSourceItems<TDisplayItem>() where TDisplayItem : class
		{
			return Selected.Rows.Where(row => !row.IsGroupByRow).Select(row => row.ListObject as TDisplayItem).Where(item => item != null).ToList();
		}

		#endregion

		#region Colours

		/// <summary>Colours the selection and headers of the grid with the scheme.</summary>
		public void ChangeColorScheme(ColorScheme colorScheme)
		{
			if (colorScheme == null) return;
			DisplayLayout.Override.SelectedRowAppearance.BackColor = colorScheme.Middle;
			DisplayLayout.Override.ActiveRowAppearance.BackColor = colorScheme.Middle;
			DisplayLayout.Override.HeaderAppearance.BackColor = colorScheme.Light;
			if (ShowAlternateRowBackColors) DisplayLayout.Override.RowAlternateAppearance.BackColor = colorScheme.Light;
		}

		#endregion

		#region Type-ahead and dragging

		string _typeAheadBuffer = string.Empty;
		DateTime _lastTypeAhead;

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (e.Handled || !EnableTypeAhead || char.IsControl(e.KeyChar)) return;

			if ((DateTime.Now - _lastTypeAhead).TotalMilliseconds > 1000) _typeAheadBuffer = string.Empty;
			_lastTypeAhead = DateTime.Now;
			_typeAheadBuffer += e.KeyChar;
			TypeAheadBufferChanged?.Invoke(new TypeAheadBufferChangedEventArgs(_typeAheadBuffer));

			var column = ColumnForTypeAhead;
			var rows = Rows.GetAllNonGroupByRows();
			var match = rows.FirstOrDefault(row => GetTypeAheadText(row, column).StartsWith(_typeAheadBuffer, StringComparison.CurrentCultureIgnoreCase));
			if (match == null) return;
			e.Handled = true;
			UltraGridUtility.ActivateAndSelectRowWithListObject(this, match.ListObject);
		}

		static string GetTypeAheadText(UltraGridRow row, UltraGridColumn column)
		{
			var value = column != null ? row.Cells[column].Value : row.ListObject;
			return value == null ? string.Empty : value.ToString();
		}

		Point _mouseDownPoint;

		protected override void OnMouseDown(MouseEventArgs e)
		{
			_mouseDownPoint = e.Location;
			base.OnMouseDown(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (e.Button != MouseButtons.Left || SelectionDrag == null || Selected.Rows.Count == 0) return;
			var dragSize = SystemInformation.DragSize;
			if (Math.Abs(e.X - _mouseDownPoint.X) < dragSize.Width && Math.Abs(e.Y - _mouseDownPoint.Y) < dragSize.Height) return;
			_mouseDownPoint = new Point(int.MinValue / 2, int.MinValue / 2);
			SelectionDrag(this, new CancelEventArgs());
		}

		#endregion
	}

	/// <summary>Helpers for grids whose rows hold display items over source items.</summary>
	public static class UltraGridUtility
	{
		public static void ActivateAndSelectFirstRow(Infragistics.Win.UltraWinGrid.UltraGrid grid)
		{
			var row = grid?.Rows.GetAllNonGroupByRows().FirstOrDefault(r => !r.Hidden);
			if (row == null) return;
			grid.Selected.Rows.Clear();
			row.Activate();
			row.Selected = true;
		}

		/// <summary>Activates and selects the row that shows <paramref name="listObject"/>; nothing when no row does.</summary>
		public static void ActivateAndSelectRowWithListObject(Infragistics.Win.UltraWinGrid.UltraGrid grid, object listObject)
		{
			if (grid == null || listObject == null) return;
			var row = GetRowWithListObject(grid.Rows, listObject);
			if (row == null) return;
			grid.Selected.Rows.Clear();
			row.Activate();
			row.Selected = true;
		}

		/// <summary>Activates and selects the row whose display item stands for <paramref name="sourceItem"/>.</summary>
		public static void ActivateAndSelectRowWithListObject<TSource, TDisplayItem>(Infragistics.Win.UltraWinGrid.UltraGrid grid, TSource sourceItem) where TDisplayItem : class, IDisplayItem<TSource>
		{
			ActivateAndSelectRowWithListObject(grid, GetRowWithListObject<TSource, TDisplayItem>(grid?.Rows, sourceItem)?.ListObject);
		}

		public static UltraGridRow GetRowWithListObject(RowsCollection rows, object listObject)
		{
			return rows == null || listObject == null ? null : rows.GetRowWithListObject(listObject);
		}

		/// <summary>The row whose display item stands for <paramref name="sourceItem"/>, or null.</summary>
		public static UltraGridRow GetRowWithListObject<TSource, TDisplayItem>(this RowsCollection rows, TSource sourceItem) where TDisplayItem : class, IDisplayItem<TSource>
		{
			if (rows == null || sourceItem == null) return null;
			return rows.GetAllNonGroupByRows().FirstOrDefault(row => row.ListObject is TDisplayItem item && Equals(item.SourceItem, sourceItem));
		}

		public static TSource GetSourceItem<TSource, TDisplayItem>(this UltraGridRow row) where TDisplayItem : class, IDisplayItem<TSource>
		{
			return row != null && row.ListObject is TDisplayItem item ? item.SourceItem : default(TSource);
		}

		/// <summary>The list object of the row as <typeparamref name="T"/>, or null.</summary>
		public static T GetSourceItem<T>(this UltraGridRow row) where T : class
		{
			return row?.ListObject as T;
		}

		public static List<TSource> GetSourceItems<TSource, TDisplayItem>(Infragistics.Win.UltraWinGrid.UltraGrid grid) where TDisplayItem : class, IDisplayItem<TSource>
		{
			return grid == null ? new List<TSource>() : grid.Selected.Rows.Where(row => row.ListObject is TDisplayItem).Select(row => ((TDisplayItem)row.ListObject).SourceItem).ToList();
		}

		/// <summary>The source items of the rows whose list object is a <typeparamref name="TDisplayItem"/>, in row order.</summary>
		public static List<TSource> GetSourceItems<TSource, TDisplayItem>(this System.Collections.IEnumerable rows) where TDisplayItem : class, IDisplayItem<TSource>
		{
			return rows == null ? new List<TSource>() : rows.OfType<UltraGridRow>().Select(row => row.ListObject).OfType<TDisplayItem>().Select(item => item.SourceItem).ToList();
		}

		/// <summary>The list objects of the rows that are <typeparamref name="T"/>, in row order.</summary>
		public static List<T> GetSourceItems<T>(this System.Collections.IEnumerable rows) where T : class
		{
			return rows == null ? new List<T>() : rows.OfType<UltraGridRow>().Select(row => row.ListObject).OfType<T>().ToList();
		}

		/// <summary>All visible data rows below the rows, through groups and child bands.</summary>
		public static List<UltraGridRow> GetVisibleChildDataRowsRecursively(RowsCollection rows)
		{
			return rows == null ? new List<UltraGridRow>() : rows.GetAllNonGroupByRows().Where(row => !row.Hidden).ToList();
		}

		/// <summary>The visible data rows of a group row; a data row stands for itself.</summary>
		public static List<UltraGridRow> GetVisibleChildDataRowsRecursively(UltraGridRow row)
		{
			if (row is UltraGridGroupByRow groupByRow) return GetVisibleChildDataRowsRecursively(groupByRow.Rows);
			return row == null ? new List<UltraGridRow>() : new List<UltraGridRow> { row };
		}
	}

	/// <summary>A display item that stands for a source item in a grid or list.</summary>
	public interface IDisplayItem<out T>
	{
		T SourceItem { get; }
	}
}
