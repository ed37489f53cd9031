// Stand-in for the Infragistics WinForms suite (Infragistics.Win.UltraWinGrid): the grid control, showing its bands, rows and cells in a WinForms DataGridView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>Grid bound to a list: band 0 shows the list's items, list-valued properties become child bands; rows can be sorted, grouped, selected and edited.</summary>
	public class UltraGrid : UltraGridBase
	{
		private readonly DataGridView view;
		private UltraGridLayout displayLayout;
		private object dataSource;
		private string dataMember = string.Empty;
		private IList list;
		private IBindingList bindingList;
		private RowsCollection rows;
		private List<UltraGridRow> displayRows = new List<UltraGridRow>();
		private List<UltraGridColumn> displayColumns = new List<UltraGridColumn>();
		private UltraGridRow activeRow;
		private UltraGridCell activeCell;
		private int updateCount;
		private bool syncing;
		private bool dirtyPosted;
		private readonly HashSet<object> expandedObjects = new HashSet<object>();
		private readonly HashSet<string> expandedGroups = new HashSet<string>();

		public UltraGrid()
		{
			Selected = new Selected(this);
			view = new DataGridView
			{
				Dock = DockStyle.Fill,
				VirtualMode = true,
				AllowUserToAddRows = false,
				AllowUserToDeleteRows = false,
				AllowUserToResizeRows = false,
				RowHeadersVisible = false,
				BorderStyle = System.Windows.Forms.BorderStyle.None,
				BackgroundColor = SystemColors.Window,
				SelectionMode = DataGridViewSelectionMode.FullRowSelect,
				EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2,
				AutoGenerateColumns = false,
			};
			view.CellValueNeeded += View_CellValueNeeded;
			view.CellValuePushed += View_CellValuePushed;
			view.CellFormatting += View_CellFormatting;
			view.SelectionChanged += View_SelectionChanged;
			view.CurrentCellChanged += View_CurrentCellChanged;
			view.CellClick += View_CellClick;
			view.CellDoubleClick += View_CellDoubleClick;
			view.CellContentClick += View_CellContentClick;
			view.ColumnHeaderMouseClick += View_ColumnHeaderMouseClick;
			view.CellBeginEdit += View_CellBeginEdit;
			view.CellEndEdit += View_CellEndEdit;
			view.CellValidating += View_CellValidating;
			view.CurrentCellDirtyStateChanged += (s, e) => Raise(GridEventIds.CellChange, () => CellChange?.Invoke(this, new CellEventArgs(ActiveCell)));
			view.ColumnDisplayIndexChanged += View_ColumnDisplayIndexChanged;
			view.ColumnWidthChanged += (s, e) => { if (!syncing && e.Column.Tag is UltraGridColumn) ((UltraGridColumn)e.Column.Tag).Width = e.Column.Width; };
			view.KeyDown += (s, e) => { OnKeyDown(e); if (!e.Handled && !view.IsCurrentCellInEditMode) e.Handled = HandleMultiCellKey(e) || (e.KeyCode == Keys.Delete && DeleteSelectedRows(true)); };
			view.DataError += (s, e) => e.ThrowException = false;
			view.EditingControlShowing += View_EditingControlShowing;
			view.KeyUp += (s, e) => OnKeyUp(e);
			view.KeyPress += (s, e) => OnKeyPress(e);
			view.MouseDown += (s, e) => OnMouseDown(e);
			view.MouseUp += (s, e) => OnMouseUp(e);
			view.MouseMove += (s, e) => { TrackMouseElement(new Point(e.X + view.Left, e.Y + view.Top)); OnMouseMove(e); };
			view.MouseClick += (s, e) => OnMouseClick(e);
			view.MouseDoubleClick += (s, e) => OnMouseDoubleClick(e);
			view.MouseEnter += (s, e) => OnMouseEnter(e);
			view.MouseLeave += (s, e) => { ClearMouseElement(); OnMouseLeave(e); };
			view.DragEnter += (s, e) => OnDragEnter(e);
			view.DragOver += (s, e) => OnDragOver(e);
			view.DragDrop += (s, e) => OnDragDrop(e);
			view.DragLeave += (s, e) => OnDragLeave(e);
			view.GotFocus += (s, e) => OnGotFocus(e);
			view.Enter += (s, e) => OnEnter(e);
			view.Leave += (s, e) => OnLeave(e);
			view.Paint += View_Paint;
			Controls.Add(view);
			SetDisplayLayout(new UltraGridLayout());
		}

		#region Properties
		/// <summary>The DataGridView the rows are shown in.</summary>
		protected DataGridView View => view;

		public override UltraGridLayout DisplayLayout => displayLayout;

		private void SetDisplayLayout(UltraGridLayout value)
		{
			displayLayout = value ?? new UltraGridLayout();
			displayLayout.Grid = this;
			if (rows == null || rows.Band == null)
				rows = new RowsCollection(null, null);
		}

		public Selected Selected { get; }
		public GridEventManager EventManager { get; } = new GridEventManager();
		public bool SyncWithCurrencyManager { get; set; } = true;
		public UpdateMode UpdateMode { get; set; }
		public bool IsUpdating => updateCount > 0;
		public ImageList ImageList { get; set; }
		public new bool AllowDrop { get { return view.AllowDrop; } set { view.AllowDrop = value; base.AllowDrop = value; } }
		public override ContextMenuStrip ContextMenuStrip { get { return view.ContextMenuStrip; } set { view.ContextMenuStrip = value; } }
		public override bool Focused => view.Focused || base.Focused;
		internal int DefaultRowHeight => DisplayLayout.Override.DefaultRowHeight > 0 ? DisplayLayout.Override.DefaultRowHeight : view.RowTemplate.Height;
		internal UIElement DisplayLayoutElement => new ControlUIElementBase(this, this);

		/// <summary>Top level rows (group-by rows when the band is grouped).</summary>
		public override RowsCollection Rows => rows;

		public RowScrollRegion ActiveRowScrollRegion => new RowScrollRegion(this);

		public object DataSource
		{
			get { return dataSource; }
			set { SetDataBinding(value, dataMember); }
		}

		public string DataMember
		{
			get { return dataMember; }
			set { SetDataBinding(dataSource, value); }
		}

		public UltraGridRow ActiveRow
		{
			get { return activeRow; }
			set { SetActiveRow(value, true); }
		}

		public UltraGridCell ActiveCell
		{
			get { return activeCell; }
			set
			{
				if (value != null)
					SetActiveRow(value.Row, true);
				if (activeCell == value)
					return;
				activeCell = value;
				SyncCurrentCell();
				Raise(GridEventIds.AfterCellActivate, () => AfterCellActivate?.Invoke(this, EventArgs.Empty));
			}
		}

		internal UltraGridRow FirstDisplayedRow
		{
			get
			{
				int index = view.FirstDisplayedScrollingRowIndex;
				return index >= 0 && index < displayRows.Count ? displayRows[index] : null;
			}
		}

		public bool IsInEditMode => view.IsCurrentCellInEditMode;
		internal string EditText => view.IsCurrentCellInEditMode ? view.EditingControl?.Text : null;
		internal string EditSelectedText => (view.EditingControl as TextBoxBase)?.SelectedText;
		internal int EditSelectionStart => (view.EditingControl as TextBoxBase)?.SelectionStart ?? 0;
		internal int EditSelectionLength => (view.EditingControl as TextBoxBase)?.SelectionLength ?? 0;

		internal void SetEditSelection(int start, int length)
		{
			var box = view.EditingControl as TextBoxBase;
			if (box == null) return;
			start = Math.Min(start, box.TextLength);
			box.Select(start, Math.Min(length, box.TextLength - start));
		}

		internal void ReplaceEditSelection(string text)
		{
			var box = view.EditingControl as TextBoxBase;
			if (box != null) box.SelectedText = text ?? string.Empty;
		}
		#endregion

		#region Events
		public event InitializeLayoutEventHandler InitializeLayout;
		public event InitializeRowEventHandler InitializeRow;
		public event InitializeGroupByRowEventHandler InitializeGroupByRow;
		public event AfterSelectChangeEventHandler AfterSelectChange;
		public event BeforeSelectChangeEventHandler BeforeSelectChange;
		public event RowEventHandler BeforeRowActivate;
		public event EventHandler AfterRowActivate;
		public event EventHandler AfterCellActivate;
		public event CancelEventHandler BeforeCellDeactivate;
		public event ClickCellEventHandler ClickCell;
		public event CellEventHandler ClickCellButton;
		public event DoubleClickRowEventHandler DoubleClickRow;
		public event DoubleClickCellEventHandler DoubleClickCell;
		public event CellEventHandler CellChange;
		public event BeforeCellUpdateEventHandler BeforeCellUpdate;
		public event CellEventHandler AfterCellUpdate;
		public event RowEventHandler AfterRowUpdate;
		public event BeforeSortChangeEventHandler BeforeSortChange;
		public event BandEventHandler AfterSortChange;
		public event BeforeRowsDeletedEventHandler BeforeRowsDeleted;
		public event EventHandler AfterRowsDeleted;
		public event BeforeColPosChangedEventHandler BeforeColPosChanged;
		public event AfterColPosChangedEventHandler AfterColPosChanged;
		public event AfterHeaderCheckStateChangedEventHandler AfterHeaderCheckStateChanged;
		public event BeforeExitEditModeEventHandler BeforeExitEditMode;
		public event EventHandler AfterExitEditMode;
		public event CancelEventHandler BeforeEnterEditMode;
		public event EventHandler AfterEnterEditMode;
		public event BeforeMultiCellOperationEventHandler BeforeMultiCellOperation;
		public event CancelableRowEventHandler BeforeRowExpanded;
		public event RowEventHandler AfterRowExpanded;
		public event CancelableRowEventHandler BeforeRowCollapsed;
		public event RowEventHandler AfterRowCollapsed;
		public event CancelableCellEventHandler BeforeCellListDropDown;
		public event CellEventHandler AfterCellListCloseUp;

		private void Raise(GridEventIds id, Action raise)
		{
			if (!EventManager.IsEnabled(id))
				return;
			raise();
		}

		protected virtual void OnInitializeLayout(InitializeLayoutEventArgs e) => Raise(GridEventIds.InitializeLayout, () => InitializeLayout?.Invoke(this, e));
		protected virtual void OnInitializeRow(InitializeRowEventArgs e) => Raise(GridEventIds.InitializeRow, () => InitializeRow?.Invoke(this, e));
		protected virtual void OnInitializeGroupByRow(InitializeGroupByRowEventArgs e) => Raise(GridEventIds.InitializeGroupByRow, () => InitializeGroupByRow?.Invoke(this, e));
		protected virtual void OnAfterSelectChange(AfterSelectChangeEventArgs e) => Raise(GridEventIds.AfterSelectChange, () => AfterSelectChange?.Invoke(this, e));
		protected virtual void OnDoubleClickRow(DoubleClickRowEventArgs e) => Raise(GridEventIds.DoubleClickRow, () => DoubleClickRow?.Invoke(this, e));
		protected virtual void OnClickCell(ClickCellEventArgs e) => Raise(GridEventIds.ClickCell, () => ClickCell?.Invoke(this, e));
		protected virtual void OnAfterRowActivate(EventArgs e) => Raise(GridEventIds.AfterRowActivate, () => AfterRowActivate?.Invoke(this, e));

		internal void FireInitializeRow(UltraGridRow row, bool reInitialize)
		{
			if (row is UltraGridGroupByRow)
				OnInitializeGroupByRow(new InitializeGroupByRowEventArgs((UltraGridGroupByRow)row, reInitialize));
			else
				OnInitializeRow(new InitializeRowEventArgs(row, reInitialize));
		}

		internal bool RaiseBeforeCellUpdate(UltraGridCell cell, object value)
		{
			var e = new BeforeCellUpdateEventArgs(cell, value);
			Raise(GridEventIds.BeforeCellUpdate, () => BeforeCellUpdate?.Invoke(this, e));
			return !e.Cancel;
		}

		internal void RaiseAfterCellUpdate(UltraGridCell cell)
		{
			Raise(GridEventIds.AfterCellUpdate, () => AfterCellUpdate?.Invoke(this, new CellEventArgs(cell)));
			// AfterRowUpdate is raised here after every single cell update. Infragistics raises it
			// only when the row's pending changes are committed to the data source, such as on
			// leaving the row or through UpdateData.
			Raise(GridEventIds.AfterRowUpdate, () => AfterRowUpdate?.Invoke(this, new RowEventArgs(cell.Row)));
			Dirty();
		}
		#endregion

		#region Binding and rows
		/// <summary>Binds the grid to a list (a data table, binding source, binding list or plain list), builds the bands and rows, and raises InitializeLayout and InitializeRow.</summary>
		public void SetDataBinding(object dataSource, string dataMember)
		{
			this.dataSource = dataSource;
			this.dataMember = dataMember ?? string.Empty;
			if (bindingList != null)
				bindingList.ListChanged -= BindingList_ListChanged;
			list = dataSource == null ? null : ListBindingHelper.GetList(dataSource, this.dataMember) as IList;
			if (list == null && dataSource is IEnumerable && !(dataSource is string))
				list = ((IEnumerable)dataSource).Cast<object>().ToList();
			bindingList = list as IBindingList;
			if (bindingList != null)
				bindingList.ListChanged += BindingList_ListChanged;
			BuildBands();
			OnInitializeLayout(new InitializeLayoutEventArgs(DisplayLayout));
			ReloadRows();
		}

		/// <summary>
		/// hideNewColumns is ignored and the call simply rebinds. In Infragistics, passing true
		/// hides the columns that the data source adds beyond those already in the layout.
		/// </summary>
		public void SetDataBinding(object dataSource, string dataMember, bool hideNewColumns) => SetDataBinding(dataSource, dataMember);

		private void BindingList_ListChanged(object sender, ListChangedEventArgs e)
		{
			if (e.ListChangedType == ListChangedType.ItemChanged && e.NewIndex >= 0 && e.NewIndex < list.Count)
			{
				var row = rows.GetRowWithListObject(list[e.NewIndex]);
				if (row != null)
				{
					FireInitializeRow(row, true);
					Dirty();
					return;
				}
			}
			if (e.ListChangedType == ListChangedType.PropertyDescriptorAdded || e.ListChangedType == ListChangedType.PropertyDescriptorDeleted || e.ListChangedType == ListChangedType.PropertyDescriptorChanged)
				BuildBands();
			ReloadRows();
		}

		private static bool IsChildList(PropertyDescriptor property)
		{
			var type = property.PropertyType;
			return type != typeof(string) && type != typeof(byte[]) && typeof(IList).IsAssignableFrom(type) || (type.IsGenericType && type.GetInterfaces().Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IList<>)) && type != typeof(string));
		}

		/// <summary>Band 0 from the list's item properties (taking the designer's band and column settings), child bands from list-valued properties.</summary>
		private void BuildBands()
		{
			var bands = DisplayLayout.Bands;
			if (list == null)
				return;
			var root = bands.FirstOrDefault(b => b.ParentIndex < 0);
			if (root == null)
			{
				root = new UltraGridBand(ListBindingHelper.GetListName(list, null) ?? string.Empty, -1);
				bands.Insert(0, root);
			}
			else if (bands.IndexOf(root) != 0)
			{
				bands.Remove(root);
				bands.Insert(0, root);
			}
			BindColumns(root, ListBindingHelper.GetListItemProperties(list));
		}

		private void BindColumns(UltraGridBand band, PropertyDescriptorCollection properties)
		{
			int position = band.Columns.Count == 0 ? 0 : band.Columns.Max(c => c.Header.VisiblePosition) + 1;
			foreach (PropertyDescriptor property in properties)
			{
				if (!property.IsBrowsable)
					continue;
				var column = band.Columns.Exists(property.Name) ? band.Columns[property.Name] : null;
				if (column == null)
				{
					column = new UltraGridColumn(property.Name);
					column.Header.VisiblePosition = position++;
					band.Columns.Add(column);
				}
				column.PropertyDescriptor = property;
				column.IsChaptered = IsChildList(property);
			}
			foreach (var column in band.Columns)
			{
				if (column.InitialSort && !band.SortedColumns.Contains(column))
					band.SortedColumns.Add(column, column.SortIndicator == SortIndicator.Descending, column.InitialGroupBy);
			}
		}

		/// <summary>Builds the rows again from the list, keeping selection, active row and expansion by item.</summary>
		internal void ReloadRows()
		{
			var selectedObjects = Selected.Rows.Where(r => !r.IsGroupByRow).Select(r => r.ListObject).ToList();
			var activeObject = activeRow?.ListObject;
			foreach (var row in rows.Descendants(true).Where(r => r.Expanded))
			{
				if (row is UltraGridGroupByRow)
					expandedGroups.Add(GroupKey((UltraGridGroupByRow)row));
				else if (row.ListObject != null)
					expandedObjects.Add(row.ListObject);
			}
			var root = DisplayLayout.Bands.Count > 0 ? DisplayLayout.Bands[0] : null;
			rows = new RowsCollection(root, null);
			if (root != null && list != null)
			{
				var dataRows = new List<UltraGridRow>();
				for (int i = 0; i < list.Count; i++)
					dataRows.Add(CreateRow(root, list[i], i, null));
				Arrange(rows, root, dataRows, null);
			}
			Selected.Rows.Silent = true;
			Selected.Rows.Clear();
			foreach (var row in rows.Descendants(true).Where(r => !r.IsGroupByRow && selectedObjects.Contains(r.ListObject)))
				Selected.Rows.Add(row);
			Selected.Rows.Silent = false;
			activeRow = activeObject == null ? null : rows.GetRowWithListObject(activeObject);
			activeCell = null;
			RebuildView();
		}

		/// <summary>Type of the items of a list type (IEnumerable&lt;T&gt;, else the type of its indexer).</summary>
		private static Type ItemTypeOf(Type listType)
		{
			var enumerable = listType.IsGenericType && listType.GetGenericTypeDefinition() == typeof(IEnumerable<>) ? listType : listType.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));
			if (enumerable != null)
				return enumerable.GetGenericArguments()[0];
			var indexer = listType.GetProperties().FirstOrDefault(p => p.GetIndexParameters().Length == 1 && p.GetIndexParameters()[0].ParameterType == typeof(int));
			return indexer?.PropertyType ?? typeof(object);
		}

		private static int Depth(UltraGridBand band)
		{
			int depth = 0;
			for (var b = band.ParentBand; b != null; b = b.ParentBand)
				depth++;
			return depth;
		}

		/// <summary>The band under a list-valued column, made (and bound) when rows first have items there; none past MaxBandDepth or in single-band view.</summary>
		private UltraGridBand EnsureChildBand(UltraGridBand parent, UltraGridColumn column)
		{
			if (DisplayLayout.ViewStyle == ViewStyle.SingleBand || Depth(parent) + 1 >= DisplayLayout.MaxBandDepth)
				return null;
			int parentIndex = parent.Index;
			var child = DisplayLayout.Bands.FirstOrDefault(b => b.ParentIndex == parentIndex && string.Equals(b.Key, column.Key, StringComparison.OrdinalIgnoreCase));
			if (child == null)
			{
				child = new UltraGridBand(column.Key, parentIndex);
				DisplayLayout.Bands.Add(child);
			}
			if (child.ParentProperty == null)
			{
				child.ParentProperty = column.PropertyDescriptor;
				BindColumns(child, TypeDescriptor.GetProperties(ItemTypeOf(column.PropertyDescriptor.PropertyType)));
			}
			return child;
		}

		private UltraGridRow CreateRow(UltraGridBand band, object item, int listIndex, UltraGridRow parent)
		{
			var row = new UltraGridRow(band, item, listIndex, parent);
			foreach (var column in band.Columns.Where(c => c.IsChaptered).ToArray())
			{
				var childItems = item == null ? null : (column.PropertyDescriptor.GetValue(item) as IEnumerable)?.Cast<object>().ToList();
				if (childItems == null || childItems.Count == 0)
					continue;
				var childBand = EnsureChildBand(band, column);
				if (childBand == null)
					continue;
				var children = new UltraGridChildBand(childBand, row);
				int index = 0;
				var childRows = childItems.Select(o => CreateRow(childBand, o, index++, row)).ToList();
				Arrange(children.Rows, childBand, childRows, row);
				row.ChildBands.Items.Add(children);
			}
			if (item != null && expandedObjects.Contains(item))
				row.Expanded = true;
			return row;
		}

		/// <summary>Sorts the rows by the band's sorted columns and puts them under group-by rows for its group-by columns.</summary>
		private void Arrange(RowsCollection target, UltraGridBand band, List<UltraGridRow> dataRows, UltraGridRow parent)
		{
			var sorted = Sort(band, dataRows);
			var groupColumns = DisplayLayout.ViewStyleBand == ViewStyleBand.OutlookGroupBy ? band.SortedColumns.GroupByColumns.ToList() : new List<UltraGridColumn>();
			target.SetItems(Group(band, sorted, groupColumns, 0, parent));
			foreach (var row in target.Descendants(false).ToArray())
				FireInitializeRow(row, false);
		}

		private List<UltraGridRow> Sort(UltraGridBand band, List<UltraGridRow> dataRows)
		{
			var sortColumns = band.SortedColumns.ToList();
			if (sortColumns.Count == 0)
				return dataRows;
			var result = dataRows.ToList();
			result.Sort((x, y) =>
			{
				foreach (var column in sortColumns)
				{
					int c = column.SortComparer != null ? column.SortComparer.Compare(x.Cells[column], y.Cells[column]) : CompareValues(x.GetCellValue(column), y.GetCellValue(column));
					if (c != 0)
						return column.SortIndicator == SortIndicator.Descending ? -c : c;
				}
				return x.ListIndex.CompareTo(y.ListIndex);
			});
			return result;
		}

		private static int CompareValues(object x, object y)
		{
			if (x == null || x == DBNull.Value) return y == null || y == DBNull.Value ? 0 : -1;
			if (y == null || y == DBNull.Value) return 1;
			if (x is string || y is string) return string.Compare(Convert.ToString(x), Convert.ToString(y), StringComparison.CurrentCultureIgnoreCase);
			var comparable = x as IComparable;
			if (comparable != null && x.GetType() == y.GetType())
				return comparable.CompareTo(y);
			return string.Compare(Convert.ToString(x), Convert.ToString(y), StringComparison.CurrentCultureIgnoreCase);
		}

		private static object GroupValue(UltraGridColumn column, UltraGridRow row)
		{
			var value = row.GetCellValue(column);
			switch (column.GroupByMode)
			{
				case GroupByMode.Date:
				case GroupByMode.OutlookDate:
					return value is DateTime ? (object)((DateTime)value).Date : value;
				case GroupByMode.FirstCharacter:
					var text = row.GetCellText(column);
					return string.IsNullOrEmpty(text) ? string.Empty : text.Substring(0, 1).ToUpperInvariant();
				case GroupByMode.Text:
					return row.GetCellText(column);
			}
			return value;
		}

		private IEnumerable<UltraGridRow> Group(UltraGridBand band, List<UltraGridRow> sorted, List<UltraGridColumn> groupColumns, int level, UltraGridRow parent)
		{
			if (level >= groupColumns.Count)
				return sorted;
			var column = groupColumns[level];
			var groups = new List<UltraGridGroupByRow>();
			var members = new Dictionary<UltraGridGroupByRow, List<UltraGridRow>>();
			foreach (var row in sorted)
			{
				UltraGridGroupByRow group = null;
				foreach (var candidate in groups)
				{
					bool belongs = column.GroupByEvaluator != null ? column.GroupByEvaluator.DoesGroupContainRow(candidate, row) : Equals(candidate.Value, GroupValue(column, row));
					if (belongs) { group = candidate; break; }
				}
				if (group == null)
				{
					var probe = new UltraGridGroupByRow(band, column, null, parent);
					object value = column.GroupByEvaluator != null ? column.GroupByEvaluator.GetGroupByValue(probe, row) : GroupValue(column, row);
					group = new UltraGridGroupByRow(band, column, value, parent);
					groups.Add(group);
					members[group] = new List<UltraGridRow>();
				}
				members[group].Add(row);
			}
			if (column.GroupByComparer != null)
				groups.Sort((x, y) => column.GroupByComparer.Compare(x, y) * (column.SortIndicator == SortIndicator.Descending ? -1 : 1));
			foreach (var group in groups)
			{
				group.Rows.SetItems(Group(band, members[group], groupColumns, level + 1, group));
				if (expandedGroups.Contains(GroupKey(group)))
					group.Expanded = true;
			}
			return groups;
		}

		private static string GroupKey(UltraGridGroupByRow row) => row.Column.Key + "\u0001" + Convert.ToString(row.Value) + "\u0001" + (row.ParentRow is UltraGridGroupByRow ? GroupKey((UltraGridGroupByRow)row.ParentRow) : string.Empty);

		internal void ResortRows(UltraGridBand band, bool regroup)
		{
			if (band == null || band.Layout != DisplayLayout || list == null)
				return;
			ReloadRows();
		}

		internal UltraGridRow AddNewRow(UltraGridBand band)
		{
			if (band != DisplayLayout.Bands.FirstOrDefault() || list == null || list.IsReadOnly || list.IsFixedSize)
				return null;
			object item = bindingList != null && bindingList.AllowNew ? bindingList.AddNew() : null;
			if (item == null)
			{
				var type = ItemTypeOf(list.GetType());
				item = Activator.CreateInstance(type);
				list.Add(item);
			}
			if (bindingList == null)
				ReloadRows();
			var row = rows.GetRowWithListObject(item);
			if (row != null)
			{
				row.IsAddRow = true;
				ActiveRow = row;
			}
			return row;
		}

		/// <summary>
		/// Only ends edit mode of the current cell. Infragistics UpdateData also commits the active
		/// row's pending changes to the data source.
		/// </summary>
		public void UpdateData()
		{
			if (view.IsCurrentCellInEditMode)
				view.EndEdit();
		}
		#endregion

		#region Display
		/// <summary>Posts one rebuild of the shown rows and columns.</summary>
		internal void Dirty()
		{
			if (updateCount > 0 || dirtyPosted || !IsHandleCreated || IsDisposed)
				return;
			dirtyPosted = true;
			BeginInvoke((Action)(() => { dirtyPosted = false; RebuildView(); }));
		}

		public void BeginUpdate() => updateCount++;

		public void EndUpdate() => EndUpdate(true);

		/// <summary>
		/// invalidate is ignored: the view is rebuilt whenever the count drops to zero. In
		/// Infragistics, passing false ends the update without invalidating the control.
		/// </summary>
		public void EndUpdate(bool invalidate)
		{
			if (updateCount > 0 && --updateCount == 0)
				RebuildView();
		}

		public override void Refresh()
		{
			RebuildView();
			base.Refresh();
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			RebuildView();
		}

		/// <summary>Fills the DataGridView: the visible columns of band 0, then one line per shown row.</summary>
		private bool inViewEdit;

		private void RebuildView()
		{
			if (updateCount > 0 || IsDisposed)
				return;
			if (inViewEdit)
			{
				Dirty();
				return;
			}
			syncing = true;
			try
			{
				var root = DisplayLayout.Bands.Count > 0 ? DisplayLayout.Bands[0] : null;
				var columns = root == null ? new List<UltraGridColumn>() : root.VisibleColumns.ToList();
				int depth = DisplayLayout.Bands.Count(b => b.ParentIndex >= 0);
				if (depth > 0 && root != null)
				{
					int maxChildColumns = DisplayLayout.Bands.Where(b => b.ParentIndex >= 0).Select(b => b.VisibleColumns.Count()).DefaultIfEmpty(0).Max();
					while (columns.Count < maxChildColumns)
						columns.Add(null);
				}
				if (!columns.SequenceEqual(displayColumns) || view.Columns.Count != columns.Count)
				{
					view.Rows.Clear();
					view.Columns.Clear();
					foreach (var column in columns)
						view.Columns.Add(CreateViewColumn(column));
					displayColumns = columns;
				}
				for (int i = 0; i < columns.Count; i++)
				{
					var column = columns[i];
					var viewColumn = view.Columns[i];
					if (column == null)
						continue;
					viewColumn.HeaderText = column.Header.CheckBoxVisibility == HeaderCheckBoxVisibility.Always ? (HeaderChecked(column) ? "\u2611 " : "\u2610 ") + column.Header.Caption : column.Header.Caption;
					if (column.Width > 0 && DisplayLayout.AutoFitStyle != AutoFitStyle.ResizeAllColumns)
						viewColumn.Width = column.Width;
					if (column.MinWidth > 0)
						viewColumn.MinimumWidth = Math.Min(column.MinWidth, 65535);
					viewColumn.ReadOnly = !IsEditable(root, column);
					viewColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
					viewColumn.HeaderCell.SortGlyphDirection = column.SortIndicator == SortIndicator.Ascending ? SortOrder.Ascending : column.SortIndicator == SortIndicator.Descending ? SortOrder.Descending : SortOrder.None;
				}
				if (DisplayLayout.AutoFitStyle == AutoFitStyle.ResizeAllColumns)
					view.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
				else
				{
					view.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
					if (DisplayLayout.AutoFitStyle == AutoFitStyle.ExtendLastColumn && view.Columns.Count > 0)
						view.Columns[view.Columns.Count - 1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
				}
				view.ColumnHeadersVisible = root == null || root.ColHeadersVisible;
				view.RowHeadersVisible = DisplayLayout.Override.RowSelectors == DefaultableBoolean.True;
				var clickAction = root?.Resolve(o => o.CellClickAction, CellClickAction.Default) ?? CellClickAction.Default;
				view.SelectionMode = clickAction == CellClickAction.CellSelect || clickAction == CellClickAction.Edit || clickAction == CellClickAction.EditAndSelectText ? DataGridViewSelectionMode.CellSelect : DataGridViewSelectionMode.FullRowSelect;
				var selectType = root?.Resolve(o => o.SelectTypeRow, SelectType.Default) ?? SelectType.Default;
				view.MultiSelect = selectType != SelectType.Single && selectType != SelectType.SingleAutoDrag && selectType != SelectType.None;
				view.EditMode = clickAction == CellClickAction.Edit || clickAction == CellClickAction.EditAndSelectText ? DataGridViewEditMode.EditOnEnter : DataGridViewEditMode.EditOnKeystrokeOrF2;
				if (DisplayLayout.Appearance.BackColor != Color.Empty && DisplayLayout.Appearance.BackColor != Color.Transparent)
					view.BackgroundColor = DisplayLayout.Appearance.BackColor;

				displayRows = rows.VisibleRows().ToList();
				var template = TemplateRow(root);
				if (template != null)
				{
					var addNew = root.Resolve(o => o.AllowAddNew, AllowAddNew.Default);
					if (addNew == AllowAddNew.TemplateOnTop || addNew == AllowAddNew.FixedAddRowOnTop)
						displayRows.Insert(0, template);
					else
						displayRows.Add(template);
				}
				view.RowCount = 0;
				view.RowCount = displayRows.Count;
				for (int i = 0; i < displayRows.Count; i++)
				{
					int height = displayRows[i].Height;
					if (height > 2 && view.Rows[i].Height != height)
						view.Rows[i].Height = Math.Min(height, 65536);
				}
				view.ClearSelection();
				foreach (var row in Selected.Rows)
				{
					int index = displayRows.IndexOf(row);
					if (index >= 0)
						view.Rows[index].Selected = true;
				}
				SyncCurrentCell();
			}
			finally
			{
				syncing = false;
			}
			view.Invalidate();
		}

		private DataGridViewColumn CreateViewColumn(UltraGridColumn column)
		{
			DataGridViewColumn viewColumn;
			var type = column == null ? typeof(string) : System.Nullable.GetUnderlyingType(column.DataType) ?? column.DataType;
			if (column != null && (type == typeof(bool) || column.Style == ColumnStyle.CheckBox || column.Style == ColumnStyle.TriStateCheckBox))
				viewColumn = new DataGridViewCheckBoxColumn { ThreeState = column.Style == ColumnStyle.TriStateCheckBox };
			else if (column != null && (typeof(Image).IsAssignableFrom(type) || column.Style == ColumnStyle.Image))
				viewColumn = new DataGridViewImageColumn { ImageLayout = DataGridViewImageCellLayout.Zoom };
			else if (column != null && column.ValueList is ValueList && ((ValueList)column.ValueList).ValueListItems.Count > 0)
			{
				var combo = new DataGridViewComboBoxColumn { DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing, FlatStyle = FlatStyle.Flat };
				foreach (var item in ((ValueList)column.ValueList).ValueListItems)
					if (!combo.Items.Contains(item.DisplayText ?? string.Empty)) combo.Items.Add(item.DisplayText ?? string.Empty);
				viewColumn = combo;
			}
			else if (column != null && (column.Style == ColumnStyle.Button || column.Style == ColumnStyle.EditButton))
				viewColumn = new DataGridViewButtonColumn();
			else if (column != null && column.Style == ColumnStyle.URL)
				viewColumn = new DataGridViewLinkColumn();
			else
				viewColumn = new DataGridViewTextBoxColumn();
			viewColumn.Tag = column;
			viewColumn.Name = column?.Key ?? string.Empty;
			viewColumn.HeaderText = column?.Header.Caption ?? string.Empty;
			return viewColumn;
		}

		private bool IsEditable(UltraGridBand band, UltraGridColumn column)
		{
			if (column == null || band == null)
				return false;
			if (column.CellActivation != Activation.AllowEdit)
				return false;
			if (band.Resolve(o => o.AllowUpdate, DefaultableBoolean.Default) == DefaultableBoolean.False)
				return false;
			return column.PropertyDescriptor == null || !column.PropertyDescriptor.IsReadOnly;
		}

		/// <summary>The band column shown in a view column for a row (child rows show their own band's columns in order).</summary>
		private UltraGridColumn ColumnFor(UltraGridRow row, int viewColumnIndex)
		{
			if (row == null || viewColumnIndex < 0)
				return null;
			var root = DisplayLayout.Bands.Count > 0 ? DisplayLayout.Bands[0] : null;
			if (row.Band == root)
				return viewColumnIndex < displayColumns.Count ? displayColumns[viewColumnIndex] : null;
			var columns = row.Band.VisibleColumns.ToList();
			return viewColumnIndex < columns.Count ? columns[viewColumnIndex] : null;
		}

		internal UltraGridRow RowAt(int index) => index >= 0 && index < displayRows.Count ? displayRows[index] : null;

		internal int VisibleIndexOf(UltraGridRow row) => displayRows.IndexOf(row);

		private string Indent(UltraGridRow row)
		{
			int level = 0;
			for (var p = row.ParentRow; p != null; p = p.ParentRow)
				level++;
			string marker = row.HasChild(false) ? (row.Expanded ? "\u25BE " : "\u25B8 ") : string.Empty;
			return new string(' ', level * 3) + marker;
		}

		private void View_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
		{
			var row = RowAt(e.RowIndex);
			if (row == null)
				return;
			if (row.IsGroupByRow)
			{
				e.Value = e.ColumnIndex == 0 ? Indent(row) + row.Description : null;
				return;
			}
			var column = ColumnFor(row, e.ColumnIndex);
			if (column == null)
			{
				e.Value = null;
				return;
			}
			var viewColumn = view.Columns[e.ColumnIndex];
			if (viewColumn is DataGridViewCheckBoxColumn || viewColumn is DataGridViewImageColumn)
			{
				var value = row.GetCellValue(column);
				if (viewColumn is DataGridViewImageColumn && !(value is Image))
					value = (row.HasCell(column) ? row.Cells[column].Appearance.Image : null) as Image ?? column.CellAppearance.Image as Image;
				e.Value = value;
			}
			else
				e.Value = (e.ColumnIndex == 0 && viewColumn is DataGridViewTextBoxColumn ? Indent(row) : string.Empty) + row.GetCellText(column);
		}

		private UltraGridRow templateRow;

		/// <summary>The add row of band 0 while the band allows adding with a template row and the list can grow.</summary>
		private UltraGridRow TemplateRow(UltraGridBand root)
		{
			var addNew = root == null ? AllowAddNew.No : root.Resolve(o => o.AllowAddNew, AllowAddNew.Default);
			bool template = addNew == AllowAddNew.TemplateOnTop || addNew == AllowAddNew.TemplateOnBottom || addNew == AllowAddNew.FixedAddRowOnTop || addNew == AllowAddNew.FixedAddRowOnBottom;
			if (!template || list == null || list.IsReadOnly || list.IsFixedSize)
				return null;
			if (templateRow == null || templateRow.Band != root)
				templateRow = new UltraGridRow(root, null, -1, null) { IsTemplateAddRow = true };
			return templateRow;
		}

		private void View_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
		{
			var row = RowAt(e.RowIndex);
			var column = ColumnFor(row, e.ColumnIndex);
			if (row == null || row.IsGroupByRow || column == null)
				return;
			inViewEdit = true;
			try
			{
				var value = e.Value;
				var indent = e.ColumnIndex == 0 && view.Columns[0] is DataGridViewTextBoxColumn ? Indent(row) : string.Empty;
				if (indent.Length > 0 && value is string && ((string)value).StartsWith(indent, StringComparison.Ordinal))
					value = ((string)value).Substring(indent.Length);
				PushValue(row, column, value);
			}
			finally
			{
				inViewEdit = false;
			}
		}

		private void PushValue(UltraGridRow row, UltraGridColumn column, object value)
		{
			if (row.IsTemplateAddRow)
			{
				row = AddNewRow(row.Band);
				if (row == null)
					return;
			}
			if (column.ValueList != null && value is string)
			{
				int index = -1;
				var mapped = column.ValueList.GetValue((string)value, ref index);
				if (index >= 0)
					value = mapped;
			}
			if ((value as string) == string.Empty && column.Nullable != Nullable.EmptyString)
				value = null;
			try
			{
				row.Cells[column].SetValue(value, false);
			}
			catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is ArgumentException || ex is NotSupportedException)
			{
				MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		private void View_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			var row = RowAt(e.RowIndex);
			if (row == null)
				return;
			var style = e.CellStyle;
			var band = row.Band;
			var data = new AppearanceData();
			if (row.IsGroupByRow)
			{
				band.Resolve(o => o.GroupByRowAppearance, null)?.MergeData(ref data);
				style.Font = new Font(Font, FontStyle.Bold);
			}
			else
			{
				var column = ColumnFor(row, e.ColumnIndex);
				if (column != null)
				{
					if (row.HasCell(column) && row.Cells[column].HasAppearance)
						row.Cells[column].Appearance.MergeData(ref data);
					if (column.ValueBasedAppearance != null)
						column.ValueBasedAppearance.GetMatchingAppearance(row.GetCellValue(column), row.Cells[column])?.MergeData(ref data);
					column.CellAppearance.MergeData(ref data);
				}
				if (row.HasAppearance)
					row.Appearance.MergeData(ref data);
				if (band.OwnOverride != null)
					band.OwnOverride.RowAppearance.MergeData(ref data);
				DisplayLayout.Override.RowAppearance.MergeData(ref data);
				if (row.Activation == Activation.Disabled)
					style.ForeColor = SystemColors.GrayText;
			}
			if (!data.BackColor.IsEmpty && data.BackColor != Color.Transparent) style.BackColor = data.BackColor;
			if (!data.ForeColor.IsEmpty) style.ForeColor = data.ForeColor;
			if (data.FontData != null && data.FontData.ShouldSerialize()) style.Font = data.FontData.CreateFont(style.Font ?? Font);
			if (data.TextHAlign == HAlign.Right) style.Alignment = DataGridViewContentAlignment.MiddleRight;
			else if (data.TextHAlign == HAlign.Center) style.Alignment = DataGridViewContentAlignment.MiddleCenter;
			if (!DisplayLayout.DefaultSelectedBackColor.IsEmpty) style.SelectionBackColor = DisplayLayout.DefaultSelectedBackColor;
			if (!DisplayLayout.DefaultSelectedForeColor.IsEmpty) style.SelectionForeColor = DisplayLayout.DefaultSelectedForeColor;
			if (!string.IsNullOrEmpty(row.ToolTipText))
				view.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = row.ToolTipText;
		}

		private void View_Paint(object sender, PaintEventArgs e)
		{
			if (DrawFilter == null)
				return;
			var element = DisplayLayoutElement;
			element.Draw(e.Graphics);
		}
		#endregion

		#region Selection and activation
		private void View_SelectionChanged(object sender, EventArgs e)
		{
			if (syncing)
				return;
			var selected = view.SelectedRows.Cast<DataGridViewRow>().Select(r => RowAt(r.Index)).Where(r => r != null).ToList();
			if (view.SelectionMode == DataGridViewSelectionMode.CellSelect)
				selected = view.SelectedCells.Cast<DataGridViewCell>().Select(c => RowAt(c.RowIndex)).Where(r => r != null).Distinct().ToList();
			if (selected.SequenceEqual(Selected.Rows))
				return;
			// NewSelections here is the grid's own Selected object, which still holds the old rows
			// while BeforeSelectChange handlers run. In Infragistics it holds the selection that
			// is about to take effect.
			var args = new BeforeSelectChangeEventArgs(typeof(UltraGridRow), Selected);
			Raise(GridEventIds.BeforeSelectChange, () => BeforeSelectChange?.Invoke(this, args));
			if (args.Cancel)
			{
				RebuildView();
				return;
			}
			Selected.Rows.Silent = true;
			Selected.Rows.Clear();
			foreach (var row in selected.OrderBy(r => displayRows.IndexOf(r)))
				Selected.Rows.Add(row);
			Selected.Rows.Silent = false;
			OnAfterSelectChange(new AfterSelectChangeEventArgs(typeof(UltraGridRow)));
		}

		internal void OnSelectionChangedByCode()
		{
			if (syncing)
				return;
			syncing = true;
			try
			{
				view.ClearSelection();
				foreach (var row in Selected.Rows)
				{
					int index = displayRows.IndexOf(row);
					if (index >= 0 && index < view.RowCount)
						view.Rows[index].Selected = true;
				}
			}
			finally { syncing = false; }
			OnAfterSelectChange(new AfterSelectChangeEventArgs(typeof(UltraGridRow)));
		}

		internal void SetRowSelected(UltraGridRow row, bool selected)
		{
			if (selected)
			{
				if (!view.MultiSelect)
				{
					Selected.Rows.Silent = true;
					Selected.Rows.Clear();
					Selected.Rows.Silent = false;
				}
				Selected.Rows.Add(row);
			}
			else
				Selected.Rows.Remove(row);
		}

		private void View_CurrentCellChanged(object sender, EventArgs e)
		{
			if (syncing || view.CurrentCell == null)
				return;
			var row = RowAt(view.CurrentCell.RowIndex);
			if (row != activeRow)
				SetActiveRow(row, false);
			var column = ColumnFor(row, view.CurrentCell.ColumnIndex);
			var cell = row == null || row.IsGroupByRow || column == null ? null : row.Cells[column];
			if (cell != activeCell)
			{
				activeCell = cell;
				Raise(GridEventIds.AfterCellActivate, () => AfterCellActivate?.Invoke(this, EventArgs.Empty));
			}
		}

		private void SetActiveRow(UltraGridRow row, bool syncView)
		{
			if (row == activeRow)
				return;
			if (row != null)
			{
				var args = new RowEventArgs(row);
				Raise(GridEventIds.BeforeRowActivate, () => BeforeRowActivate?.Invoke(this, args));
			}
			activeRow = row;
			if (activeCell != null && activeCell.Row != row)
				activeCell = null;
			if (syncView)
				SyncCurrentCell();
			OnAfterRowActivate(EventArgs.Empty);
		}

		private void SyncCurrentCell()
		{
			int index = activeRow == null ? -1 : displayRows.IndexOf(activeRow);
			if (index < 0 || view.ColumnCount == 0 || index >= view.RowCount)
				return;
			int columnIndex = activeCell == null ? Math.Max(0, view.CurrentCell?.ColumnIndex ?? 0) : Math.Max(0, displayColumns.IndexOf(activeCell.Column));
			if (columnIndex >= view.ColumnCount || !view.Columns[columnIndex].Visible)
				columnIndex = 0;
			bool old = syncing;
			syncing = true;
			try
			{
				if (view.CurrentCell == null || view.CurrentCell.RowIndex != index)
				{
					var selectedBefore = view.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).ToList();
					view.CurrentCell = view.Rows[index].Cells[columnIndex];
					view.ClearSelection();
					foreach (var row in Selected.Rows)
					{
						int i = displayRows.IndexOf(row);
						if (i >= 0) view.Rows[i].Selected = true;
					}
				}
			}
			catch (InvalidOperationException) { }
			finally { syncing = old; }
		}

		internal void ScrollRowIntoView(UltraGridRow row, bool top)
		{
			int index = displayRows.IndexOf(row);
			if (index < 0 || index >= view.RowCount)
				return;
			if (top || index < view.FirstDisplayedScrollingRowIndex || index >= view.FirstDisplayedScrollingRowIndex + view.DisplayedRowCount(false))
				view.FirstDisplayedScrollingRowIndex = index;
		}

		internal void ScrollBy(RowScrollAction action)
		{
			if (view.RowCount == 0)
				return;
			int first = Math.Max(0, view.FirstDisplayedScrollingRowIndex);
			int page = Math.Max(1, view.DisplayedRowCount(false));
			switch (action)
			{
				case RowScrollAction.LineUp: first--; break;
				case RowScrollAction.LineDown: first++; break;
				case RowScrollAction.PageUp: first -= page; break;
				case RowScrollAction.PageDown: first += page; break;
				case RowScrollAction.Top: case RowScrollAction.DataRowHome: first = 0; break;
				case RowScrollAction.Bottom: first = view.RowCount - 1; break;
			}
			view.FirstDisplayedScrollingRowIndex = Math.Max(0, Math.Min(view.RowCount - 1, first));
		}
		#endregion

		#region Mouse and keys on the view
		private void View_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			var row = RowAt(e.RowIndex);
			if (row == null)
				return;
			if (e.ColumnIndex == 0 && row.HasChild(false) && !row.IsGroupByRow)
			{
				var rect = view.GetCellDisplayRectangle(0, e.RowIndex, false);
				var point = view.PointToClient(MousePosition);
				if (point.X - rect.X < 16 + 18 * Depth(row))
					ToggleExpansion(row);
			}
			var column = ColumnFor(row, e.ColumnIndex);
			if (row.IsGroupByRow || column == null)
				return;
			OnClickCell(new ClickCellEventArgs(row.Cells[column]));
		}

		private static int Depth(UltraGridRow row)
		{
			int depth = 0;
			for (var p = row.ParentRow; p != null; p = p.ParentRow) depth++;
			return depth;
		}

		private void View_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			var row = RowAt(e.RowIndex);
			var column = ColumnFor(row, e.ColumnIndex);
			if (row == null || row.IsGroupByRow || column == null)
				return;
			if (view.Columns[e.ColumnIndex] is DataGridViewButtonColumn || view.Columns[e.ColumnIndex] is DataGridViewLinkColumn)
				Raise(GridEventIds.ClickCellButton, () => ClickCellButton?.Invoke(this, new CellEventArgs(row.Cells[column])));
			else if (view.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn && !view.Columns[e.ColumnIndex].ReadOnly)
				view.CommitEdit(DataGridViewDataErrorContexts.Commit);
		}

		private void View_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			var row = RowAt(e.RowIndex);
			if (row == null)
				return;
			if (row.IsGroupByRow)
			{
				ToggleExpansion(row);
				return;
			}
			var column = ColumnFor(row, e.ColumnIndex);
			if (column != null)
				Raise(GridEventIds.DoubleClickCell, () => DoubleClickCell?.Invoke(this, new DoubleClickCellEventArgs(row.Cells[column])));
			OnDoubleClickRow(new DoubleClickRowEventArgs(row, e.ColumnIndex < 0 ? RowArea.RowSelectorArea : RowArea.Cells));
		}

		private void ToggleExpansion(UltraGridRow row) => row.Expanded = !row.Expanded;

		internal bool RaiseBeforeExpansion(UltraGridRow row, bool expand)
		{
			var args = new CancelableRowEventArgs(row);
			if (expand)
				Raise(GridEventIds.BeforeRowExpanded, () => BeforeRowExpanded?.Invoke(this, args));
			else
				Raise(GridEventIds.BeforeRowCollapsed, () => BeforeRowCollapsed?.Invoke(this, args));
			return !args.Cancel;
		}

		internal void OnRowExpansionChanged(UltraGridRow row)
		{
			if (row.Expanded)
				Raise(GridEventIds.AfterRowExpanded, () => AfterRowExpanded?.Invoke(this, new RowEventArgs(row)));
			else
				Raise(GridEventIds.AfterRowCollapsed, () => AfterRowCollapsed?.Invoke(this, new RowEventArgs(row)));
			if (row is UltraGridGroupByRow)
			{
				var key = GroupKey((UltraGridGroupByRow)row);
				if (row.Expanded) expandedGroups.Add(key); else expandedGroups.Remove(key);
			}
			else if (row.ListObject != null)
			{
				if (row.Expanded) expandedObjects.Add(row.ListObject); else expandedObjects.Remove(row.ListObject);
			}
			Dirty();
		}

		/// <summary>Clicking a header sorts by its column (BeforeSortChange may cancel); a second click reverses.</summary>
		private void View_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			var column = e.ColumnIndex >= 0 && e.ColumnIndex < displayColumns.Count ? displayColumns[e.ColumnIndex] : null;
			if (column == null || e.Button != MouseButtons.Left)
				return;
			if (ToggleHeaderCheckBox(column))
				return;
			var band = column.Band;
			var action = band.Resolve(o => o.HeaderClickAction, HeaderClickAction.Default);
			if (action != HeaderClickAction.SortSingle && action != HeaderClickAction.SortMulti && action != HeaderClickAction.ExternalSortSingle && action != HeaderClickAction.ExternalSortMulti)
				return;
			if (column.SortIndicator == SortIndicator.Disabled)
				return;
			// SortedColumns here is the band's live collection, still in its old order when
			// BeforeSortChange handlers run. In Infragistics it carries the sort that is about to
			// be applied.
			var args = new BeforeSortChangeEventArgs(band, band.SortedColumns);
			Raise(GridEventIds.BeforeSortChange, () => BeforeSortChange?.Invoke(this, args));
			if (args.Cancel)
				return;
			bool descending = column.SortIndicator == SortIndicator.Ascending;
			bool multi = (action == HeaderClickAction.SortMulti || action == HeaderClickAction.ExternalSortMulti) && (ModifierKeys & Keys.Control) != 0;
			if (!multi)
			{
				foreach (var other in band.SortedColumns.Where(c => c != column && !c.IsGroupByColumn).ToArray())
					band.SortedColumns.Remove(other);
			}
			band.SortedColumns.Add(column, descending, column.IsGroupByColumn);
			Raise(GridEventIds.AfterSortChange, () => AfterSortChange?.Invoke(this, new BandEventArgs(band)));
		}

		private void View_ColumnDisplayIndexChanged(object sender, DataGridViewColumnEventArgs e)
		{
			if (syncing || !(e.Column.Tag is UltraGridColumn))
				return;
			var column = (UltraGridColumn)e.Column.Tag;
			var headers = new[] { column.Header };
			var args = new BeforeColPosChangedEventArgs(ColumnPosChangedType.Moved, headers);
			Raise(GridEventIds.BeforeColPosChanged, () => BeforeColPosChanged?.Invoke(this, args));
			if (args.Cancel)
			{
				Dirty();
				return;
			}
			foreach (DataGridViewColumn viewColumn in view.Columns)
			{
				if (viewColumn.Tag is UltraGridColumn)
					((UltraGridColumn)viewColumn.Tag).Header.VisiblePosition = viewColumn.DisplayIndex;
			}
			Raise(GridEventIds.AfterColPosChanged, () => AfterColPosChanged?.Invoke(this, new AfterColPosChangedEventArgs(ColumnPosChangedType.Moved, headers)));
		}

		private void View_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
		{
			var row = RowAt(e.RowIndex);
			var column = ColumnFor(row, e.ColumnIndex);
			if (row == null || row.IsGroupByRow || column == null || row.Activation != Activation.AllowEdit || (row.HasCell(column) && row.Cells[column].Activation != Activation.AllowEdit))
			{
				e.Cancel = true;
				return;
			}
			var args = new CancelEventArgs();
			Raise(GridEventIds.BeforeEnterEditMode, () => BeforeEnterEditMode?.Invoke(this, args));
			e.Cancel = args.Cancel;
			if (!e.Cancel)
				BeginInvoke((Action)(() => Raise(GridEventIds.AfterEnterEditMode, () => AfterEnterEditMode?.Invoke(this, EventArgs.Empty))));
		}

		private void View_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			if (syncing)
				return;
			var deactivate = new CancelEventArgs();
			Raise(GridEventIds.BeforeCellDeactivate, () => BeforeCellDeactivate?.Invoke(this, deactivate));
			if (deactivate.Cancel)
			{
				e.Cancel = true;
				return;
			}
			if (!view.IsCurrentCellInEditMode)
				return;
			var args = new BeforeExitEditModeEventArgs(false, false);
			Raise(GridEventIds.BeforeExitEditMode, () => BeforeExitEditMode?.Invoke(this, args));
			e.Cancel = args.Cancel;
		}

		private void View_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			Raise(GridEventIds.AfterExitEditMode, () => AfterExitEditMode?.Invoke(this, EventArgs.Empty));
		}

		/// <summary>Value-list cells: BeforeCellListDropDown may keep the list closed, AfterCellListCloseUp follows its closing.</summary>
		private void View_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
		{
			var combo = e.Control as ComboBox;
			if (combo == null || activeCell == null)
				return;
			combo.DropDown -= Combo_DropDown;
			combo.DropDownClosed -= Combo_DropDownClosed;
			combo.DropDown += Combo_DropDown;
			combo.DropDownClosed += Combo_DropDownClosed;
		}

		private void Combo_DropDown(object sender, EventArgs e)
		{
			if (activeCell == null)
				return;
			var args = new CancelableCellEventArgs(activeCell);
			Raise(GridEventIds.BeforeCellListDropDown, () => BeforeCellListDropDown?.Invoke(this, args));
			if (args.Cancel)
				BeginInvoke((Action)(() => ((ComboBox)sender).DroppedDown = false));
		}

		private void Combo_DropDownClosed(object sender, EventArgs e)
		{
			if (activeCell != null)
				Raise(GridEventIds.AfterCellListCloseUp, () => AfterCellListCloseUp?.Invoke(this, new CellEventArgs(activeCell)));
		}

		private bool HeaderChecked(UltraGridColumn column)
		{
			var data = rows.GetAllNonGroupByRows().Where(r => r.Band == column.Band).ToList();
			return data.Count > 0 && data.All(r => r.GetCellValue(column) is bool && (bool)r.GetCellValue(column));
		}

		/// <summary>A header check box (CheckBoxVisibility Always) checks or unchecks the column in every row, then AfterHeaderCheckStateChanged is raised.</summary>
		private bool ToggleHeaderCheckBox(UltraGridColumn column)
		{
			if (column.Header.CheckBoxVisibility != HeaderCheckBoxVisibility.Always)
				return false;
			bool value = !HeaderChecked(column);
			BeginUpdate();
			foreach (var row in rows.GetAllNonGroupByRows().Where(r => r.Band == column.Band))
				row.Cells[column].SetValue(value, false);
			EndUpdate();
			Raise(GridEventIds.AfterHeaderCheckStateChanged, () => AfterHeaderCheckStateChanged?.Invoke(this, new AfterHeaderCheckStateChangedEventArgs(column, rows)));
			return true;
		}

		/// <summary>Ctrl+C, Ctrl+X, Ctrl+V and Delete on selected cells when the band allows these multi-cell operations (BeforeMultiCellOperation may cancel). Copy writes tab-separated texts to the clipboard; paste fills the cells from the active one.</summary>
		private bool HandleMultiCellKey(KeyEventArgs e)
		{
			var band = activeRow?.Band;
			if (band == null)
				return false;
			var allowed = band.Resolve(o => o.AllowMultiCellOperations, AllowMultiCellOperation.Default);
			MultiCellOperation operation;
			AllowMultiCellOperation flag;
			if (e.Control && e.KeyCode == Keys.C) { operation = MultiCellOperation.Copy; flag = AllowMultiCellOperation.Copy; }
			else if (e.Control && e.KeyCode == Keys.X) { operation = MultiCellOperation.Cut; flag = AllowMultiCellOperation.Cut; }
			else if (e.Control && e.KeyCode == Keys.V) { operation = MultiCellOperation.Paste; flag = AllowMultiCellOperation.Paste; }
			else if (e.Control && e.KeyCode == Keys.Z) { operation = MultiCellOperation.Undo; flag = AllowMultiCellOperation.Undo; }
			else if (e.Control && e.KeyCode == Keys.Y) { operation = MultiCellOperation.Redo; flag = AllowMultiCellOperation.Redo; }
			else return false;
			if ((allowed & flag) == 0)
				return false;
			var cells = view.SelectedCells.Cast<DataGridViewCell>().Select(c => new { Row = RowAt(c.RowIndex), c.ColumnIndex }).Where(c => c.Row != null && !c.Row.IsGroupByRow && ColumnFor(c.Row, c.ColumnIndex) != null).Select(c => c.Row.Cells[ColumnFor(c.Row, c.ColumnIndex)]).ToList();
			var args = new BeforeMultiCellOperationEventArgs(operation, cells);
			Raise(GridEventIds.BeforeMultiCellOperation, () => BeforeMultiCellOperation?.Invoke(this, args));
			if (args.Cancel)
				return true;
			// Only Copy, Cut and Paste change anything below. An Undo or Redo that passes the
			// allowed check and the event returns true without touching any cell, whereas
			// Infragistics restores or reapplies the last multi-cell change.
			if (operation == MultiCellOperation.Copy || operation == MultiCellOperation.Cut)
			{
				var text = string.Join(Environment.NewLine, cells.GroupBy(c => c.Row).Select(g => string.Join("\t", g.OrderBy(c => c.Column.Header.VisiblePosition).Select(c => c.Text))));
				if (text.Length > 0)
					Clipboard.SetText(text);
				if (operation == MultiCellOperation.Cut)
					foreach (var cell in cells.Where(c => c.Column.CellActivation == Activation.AllowEdit))
						cell.SetValue(null, false);
			}
			else if (operation == MultiCellOperation.Paste && activeCell != null && Clipboard.ContainsText())
			{
				var lines = Clipboard.GetText().Replace("\r\n", "\n").Split('\n');
				int rowIndex = displayRows.IndexOf(activeCell.Row);
				int columnIndex = displayColumns.IndexOf(activeCell.Column);
				for (int i = 0; i < lines.Length && rowIndex + i < displayRows.Count; i++)
				{
					var target = displayRows[rowIndex + i];
					var values = lines[i].Split('\t');
					for (int j = 0; j < values.Length && columnIndex + j < displayColumns.Count; j++)
					{
						var column = ColumnFor(target, columnIndex + j);
						if (column != null && !target.IsGroupByRow && column.CellActivation == Activation.AllowEdit)
							PushValue(target, column, values[j]);
					}
				}
			}
			return true;
		}

		internal void CancelEdit()
		{
			if (view.IsCurrentCellInEditMode)
				view.CancelEdit();
		}
		#endregion

		#region Actions
		/// <summary>Deletes the selected data rows' items from the list (BeforeRowsDeleted may cancel).</summary>
		public bool DeleteSelectedRows(bool displayPrompt)
		{
			var band = DisplayLayout.Bands.Count > 0 ? DisplayLayout.Bands[0] : null;
			if (band != null && band.Resolve(o => o.AllowDelete, DefaultableBoolean.Default) == DefaultableBoolean.False)
				return false;
			return DeleteRows(Selected.Rows.Where(r => !r.IsGroupByRow).ToArray(), displayPrompt);
		}

		public bool DeleteSelectedRows() => DeleteSelectedRows(true);

		internal bool DeleteRows(UltraGridRow[] rowsToDelete, bool displayPrompt)
		{
			if (rowsToDelete.Length == 0)
				return false;
			var args = new BeforeRowsDeletedEventArgs(rowsToDelete, displayPrompt);
			Raise(GridEventIds.BeforeRowsDeleted, () => BeforeRowsDeleted?.Invoke(this, args));
			if (args.Cancel)
				return false;
			var prompt = Resources.Customizer.GetCustomizedString(rowsToDelete.Length == 1 ? "DeleteSingleRowPrompt" : "DeleteMultipleRowsPrompt") ?? "Delete {0} row(s)?";
			if (args.DisplayPromptMsg && MessageBox.Show(this, string.Format(prompt, rowsToDelete.Length), Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return false;
			foreach (var row in rowsToDelete)
			{
				var owner = row.ParentRow == null || row.ParentRow is UltraGridGroupByRow ? list : row.Band.ParentProperty?.GetValue(row.ParentRow.ListObject) as IList;
				if (owner != null && !owner.IsReadOnly && !owner.IsFixedSize)
					owner.Remove(row.ListObject);
			}
			Raise(GridEventIds.AfterRowsDeleted, () => AfterRowsDeleted?.Invoke(this, EventArgs.Empty));
			if (bindingList == null)
				ReloadRows();
			return true;
		}

		/// <summary>Carries out a keyboard-like action on the grid.</summary>
		public bool PerformAction(UltraGridAction action) => PerformAction(action, false, false);

		public bool PerformAction(UltraGridAction action, bool shift, bool control)
		{
			int index = activeRow == null ? -1 : displayRows.IndexOf(activeRow);
			UltraGridRow target = null;
			switch (action)
			{
				case UltraGridAction.NextRow:
				case UltraGridAction.BelowRowFromEditor:
					target = RowAt(index + 1); break;
				case UltraGridAction.PrevRow:
				case UltraGridAction.AboveRowFromEditor:
					target = RowAt(index - 1); break;
				case UltraGridAction.FirstRowInBand:
				case UltraGridAction.FirstRowInGrid:
					target = displayRows.FirstOrDefault(r => activeRow == null || r.Band == activeRow.Band); break;
				case UltraGridAction.LastRowInBand:
				case UltraGridAction.LastRowInGrid:
					target = displayRows.LastOrDefault(r => activeRow == null || r.Band == activeRow.Band); break;
				case UltraGridAction.PageDownRow:
					target = RowAt(Math.Min(displayRows.Count - 1, index + Math.Max(1, view.DisplayedRowCount(false)))); break;
				case UltraGridAction.PageUpRow:
					target = RowAt(Math.Max(0, index - Math.Max(1, view.DisplayedRowCount(false)))); break;
				case UltraGridAction.EnterEditMode:
				case UltraGridAction.EditCell:
				case UltraGridAction.ActivateCellAndEnterEditMode:
					if (activeCell == null && activeRow != null && displayColumns.Count > 0 && !activeRow.IsGroupByRow)
						ActiveCell = activeRow.Cells[displayColumns.First(c => c != null)];
					return view.CurrentCell != null && view.BeginEdit(true);
				case UltraGridAction.ExitEditMode:
					return view.EndEdit();
				case UltraGridAction.ToggleCellSel:
					if (activeRow != null) activeRow.Selected = !activeRow.Selected;
					return activeRow != null;
				case UltraGridAction.SelectAllRowsInBand:
					Selected.Rows.AddRange(displayRows.Where(r => !r.IsGroupByRow && (activeRow == null || r.Band == activeRow.Band)).ToArray());
					return true;
				case UltraGridAction.AutoSizeColumns:
					DisplayLayout.PerformAutoResizeColumns(false, PerformAutoSizeType.VisibleRows);
					return true;
				case UltraGridAction.DeleteRows:
					return DeleteSelectedRows(true);
				case UltraGridAction.UndoCell:
				case UltraGridAction.UndoRow:
					CancelEdit();
					return true;
				case UltraGridAction.ExpandRow:
					if (activeRow != null) activeRow.Expanded = true;
					return activeRow != null;
				case UltraGridAction.CollapseRow:
					if (activeRow != null) activeRow.Expanded = false;
					return activeRow != null;
				case UltraGridAction.ToggleRowExpansion:
					if (activeRow != null) ToggleExpansion(activeRow);
					return activeRow != null;
				case UltraGridAction.NextCell:
				case UltraGridAction.PrevCell:
					if (view.CurrentCell == null) return false;
					int col = view.CurrentCell.ColumnIndex + (action == UltraGridAction.NextCell ? 1 : -1);
					if (col < 0 || col >= view.ColumnCount) return false;
					view.CurrentCell = view.Rows[view.CurrentCell.RowIndex].Cells[col];
					return true;
			}
			// An action with no case above leaves target null, so the call returns false with
			// nothing done. Infragistics carries out the rest of its UltraGridAction values as
			// well.
			if (target == null)
				return false;
			if (!shift && !control)
			{
				Selected.Rows.Silent = true;
				Selected.Rows.Clear();
				Selected.Rows.Silent = false;
			}
			ActiveRow = target;
			if (!target.IsGroupByRow)
				Selected.Rows.Add(target);
			ScrollRowIntoView(target, false);
			return true;
		}

		/// <summary>Row under a point of the control.</summary>
		public UltraGridRow RowFromPoint(Point clientPoint)
		{
			var hit = view.HitTest(clientPoint.X - view.Left, clientPoint.Y - view.Top);
			return RowAt(hit.RowIndex);
		}

		internal Rectangle GetRowRectangle(UltraGridRow row)
		{
			int index = displayRows.IndexOf(row);
			return index < 0 ? Rectangle.Empty : view.GetRowDisplayRectangle(index, false);
		}

		internal Rectangle GetCellRectangle(UltraGridCell cell)
		{
			int index = displayRows.IndexOf(cell.Row);
			int column = displayColumns.IndexOf(cell.Column);
			return index < 0 || column < 0 ? Rectangle.Empty : view.GetCellDisplayRectangle(column, index, false);
		}

		/// <summary>Row or cell under a point: the element there, with the row or cell as context.</summary>
		public override UIElement ElementFromPoint(Point clientPoint)
		{
			var hit = view.HitTest(clientPoint.X - view.Left, clientPoint.Y - view.Top);
			var row = RowAt(hit.RowIndex);
			if (row == null)
				return DisplayLayoutElement;
			var column = ColumnFor(row, hit.ColumnIndex);
			if (column != null && !row.IsGroupByRow)
				return row.Cells[column].GetUIElement();
			return row.GetUIElement();
		}

		public void ResetLayouts()
		{
			DisplayLayout.Bands.Clear();
			displayColumns.Clear();
			if (dataSource != null)
				SetDataBinding(dataSource, dataMember);
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && bindingList != null)
				bindingList.ListChanged -= BindingList_ListChanged;
			base.Dispose(disposing);
		}
	}
}
