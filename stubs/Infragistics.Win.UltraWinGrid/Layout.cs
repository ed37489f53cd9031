// Stand-in for the Infragistics WinForms suite (Infragistics.Win.UltraWinGrid): layout, bands, columns, headers and override settings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.Layout;
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>Settings that a band takes over from the layout unless it sets its own.</summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class UltraGridOverride
	{
		public Appearance ActiveCellAppearance { get; set; } = new Appearance();
		public Appearance ActiveRowAppearance { get; set; } = new Appearance();
		public Appearance AddRowAppearance { get; set; } = new Appearance();
		public Appearance CardAreaAppearance { get; set; } = new Appearance();
		public Appearance CellAppearance { get; set; } = new Appearance();
		public Appearance EditCellAppearance { get; set; } = new Appearance();
		public Appearance FixedCellAppearance { get; set; } = new Appearance();
		public Appearance GroupByRowAppearance { get; set; } = new Appearance();
		public Appearance GroupByRowConnectorAppearance { get; set; } = new Appearance();
		public Appearance HeaderAppearance { get; set; } = new Appearance();
		public Appearance HotTrackRowAppearance { get; set; } = new Appearance();
		public Appearance RowAlternateAppearance { get; set; } = new Appearance();
		public Appearance RowAppearance { get; set; } = new Appearance();
		public Appearance RowSelectorAppearance { get; set; } = new Appearance();
		public Appearance SelectedRowAppearance { get; set; } = new Appearance();
		public Appearance TemplateAddRowAppearance { get; set; } = new Appearance();
		public Appearance TemplateAddRowCellAppearance { get; set; } = new Appearance();
		public AddRowEditNotificationInterface AddRowEditNotificationInterface { get; set; }
		public AllowAddNew AllowAddNew { get; set; }
		public AllowColMoving AllowColMoving { get; set; }
		public AllowColSizing AllowColSizing { get; set; }
		public AllowColSwapping AllowColSwapping { get; set; }
		public DefaultableBoolean AllowDelete { get; set; }
		public DefaultableBoolean AllowGroupBy { get; set; }
		public AllowGroupMoving AllowGroupMoving { get; set; }
		public AllowGroupSwapping AllowGroupSwapping { get; set; }
		public AllowMultiCellOperation AllowMultiCellOperations { get; set; }
		public DefaultableBoolean AllowRowFiltering { get; set; }
		public RowLayoutSizing AllowRowLayoutCellSizing { get; set; }
		public GridBagLayoutAllowSpanSizing AllowRowLayoutCellSpanSizing { get; set; }
		public GridBagLayoutAllowMoving AllowRowLayoutColMoving { get; set; }
		public RowLayoutSizing AllowRowLayoutLabelSizing { get; set; }
		public GridBagLayoutAllowSpanSizing AllowRowLayoutLabelSpanSizing { get; set; }
		public DefaultableBoolean AllowUpdate { get; set; }
		public UIElementBorderStyle BorderStyleCell { get; set; }
		public UIElementBorderStyle BorderStyleHeader { get; set; }
		public UIElementBorderStyle BorderStyleRow { get; set; }
		public UIElementButtonStyle ButtonStyle { get; set; }
		public CellClickAction CellClickAction { get; set; }
		public CellDisplayStyle CellDisplayStyle { get; set; }
		public DefaultableBoolean CellMultiLine { get; set; }
		public int CellPadding { get; set; } = -1;
		public int CellSpacing { get; set; } = -1;
		public ColumnAutoSizeMode ColumnAutoSizeMode { get; set; }
		public int DefaultRowHeight { get; set; } = -1;
		public ShowExpansionIndicator ExpansionIndicator { get; set; }
		public Color FixedCellSeparatorColor { get; set; }
		public FixedHeaderIndicator FixedHeaderIndicator { get; set; }
		public DefaultableBoolean GroupByColumnsHidden { get; set; }
		public string GroupByRowDescriptionMask { get; set; }
		public GroupByRowExpansionStyle GroupByRowExpansionStyle { get; set; }
		public int GroupByRowSpacingBefore { get; set; } = -1;
		public HeaderClickAction HeaderClickAction { get; set; }
		public HeaderPlacement HeaderPlacement { get; set; }
		public HeaderStyle HeaderStyle { get; set; }
		public FixedRowStyle FixedRowStyle { get; set; }
		public DefaultableBoolean SelectedAppearancesEnabled { get; set; }
		public RowSelectorNumberStyle RowSelectorNumberStyle { get; set; }
		public InvalidValueBehavior InvalidValueBehavior { get; set; }
		public int MaxSelectedCells { get; set; }
		public int MaxSelectedRows { get; set; }
		public int MinRowHeight { get; set; } = -1;
		public RowSelectorHeaderStyle RowSelectorHeaderStyle { get; set; }
		public int RowSelectorWidth { get; set; }
		public DefaultableBoolean RowSelectors { get; set; }
		public RowSizing RowSizing { get; set; }
		public RowSizingArea RowSizingArea { get; set; }
		public int RowSizingAutoMaxLines { get; set; }
		public int RowSpacingAfter { get; set; } = -1;
		public int RowSpacingBefore { get; set; } = -1;
		public SelectType SelectTypeCell { get; set; }
		public SelectType SelectTypeCol { get; set; }
		public SelectType SelectTypeGroupByRow { get; set; }
		public SelectType SelectTypeRow { get; set; }
		public SummaryDisplayAreas SummaryDisplayArea { get; set; }
		public string TemplateAddRowPrompt { get; set; }
		public TipStyle TipStyleCell { get; set; }
		public TipStyle TipStyleHeader { get; set; }
		public TipStyle TipStyleScroll { get; set; }
	}

	/// <summary>Box above the grid into which columns are dragged to group by them.</summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class GroupByBox
	{
		public bool Hidden { get; set; }
		public string Prompt { get; set; }
		public Appearance Appearance { get; set; } = new Appearance();
		public Appearance BandLabelAppearance { get; set; } = new Appearance();
		public Appearance PromptAppearance { get; set; } = new Appearance();
		public UIElementBorderStyle BorderStyle { get; set; }
		public UIElementBorderStyle ButtonBorderStyle { get; set; }
		public Color ButtonConnectorColor { get; set; }
	}

	public class EmptyRowSettings
	{
		public bool ShowEmptyRows { get; set; }
	}

	public class CardSettings
	{
		public CardStyle Style { get; set; }
	}

	/// <summary>A vertical scroll region; the grid has one.</summary>
	public class RowScrollRegion
	{
		private readonly UltraGrid grid;

		internal RowScrollRegion(UltraGrid grid) { this.grid = grid; }

		/// <summary>
		/// Every region here forwards to the one grid, so separate regions never scroll apart from
		/// each other, unlike the Infragistics grid, where each row scroll region has its own first
		/// row.
		/// </summary>
		public UltraGridRow FirstRow
		{
			get { return grid.FirstDisplayedRow; }
			set { grid.ScrollRowIntoView(value, true); }
		}

		public void ScrollRowIntoView(UltraGridRow row) => grid.ScrollRowIntoView(row, false);

		public void Scroll(RowScrollAction action) => grid.ScrollBy(action);
	}

	public class RowScrollRegionsCollection : SubObjectsCollectionBase<RowScrollRegion> { }

	public enum PerformAutoSizeType { None = 0, VisibleRows, AllRowsInBand }

	/// <summary>The grid's layout: bands, override settings and how the grid looks.</summary>
	public class UltraGridLayout
	{
		private ValueListsCollection valueLists;

		public UltraGridLayout()
		{
			Bands = new BandsCollection(this);
		}

		public UltraGrid Grid { get; internal set; }
		public bool IsDisplayLayout => Grid != null && Grid.DisplayLayout == this;
		public BandsCollection Bands { get; }
		[EditorBrowsable(EditorBrowsableState.Never)]
		public BandsCollection BandsSerializer => Bands;
		public UltraGridOverride Override { get; set; } = new UltraGridOverride();
		public Appearance Appearance { get; set; } = new Appearance();
		public Appearance CaptionAppearance { get; set; } = new Appearance();
		public GroupByBox GroupByBox { get; } = new GroupByBox();
		public EmptyRowSettings EmptyRowSettings { get; } = new EmptyRowSettings();
		public UIElementBorderStyle BorderStyle { get; set; }
		public UIElementBorderStyle BorderStyleCaption { get; set; }
		public DefaultableBoolean CaptionVisible { get; set; }
		public ScrollBounds ScrollBounds { get; set; }
		public ScrollStyle ScrollStyle { get; set; }
		public int MaxRowScrollRegions { get; set; }
		public int MaxColScrollRegions { get; set; }
		public int MaxBandDepth { get; set; } = 100;
		public AutoFitStyle AutoFitStyle { get; set; }
		public TabNavigation TabNavigation { get; set; }
		public int InterBandSpacing { get; set; }
		public RowConnectorStyle RowConnectorStyle { get; set; }
		public ScrollBarLook ScrollBarLook { get; set; } = new ScrollBarLook();
		public Color DefaultSelectedBackColor { get; set; }
		public Color DefaultSelectedForeColor { get; set; }
		public DefaultableBoolean ColumnChooserEnabled { get; set; }
		public bool UseFixedHeaders { get; set; }
		public LoadStyle LoadStyle { get; set; }
		public GridBagLayoutAllowMoving GridBagLayoutAllowMoving { get; set; }
		public GridBagLayoutAllowSpanSizing GridBagLayoutAllowSpanSizing { get; set; }
		public UIElement UIElement => Grid?.DisplayLayoutElement;
		public ValueListsCollection ValueLists => valueLists ?? (valueLists = new ValueListsCollection());
		public RowsCollection Rows => Grid?.Rows;
		public UltraGridRow ActiveRow => Grid?.ActiveRow;
		public RowScrollRegionsCollection RowScrollRegions { get; } = new RowScrollRegionsCollection();

		private ViewStyle viewStyle;
		private ViewStyleBand viewStyleBand;

		public ViewStyle ViewStyle { get { return viewStyle; } set { viewStyle = value; Grid?.Dirty(); } }
		public ViewStyleBand ViewStyleBand { get { return viewStyleBand; } set { viewStyleBand = value; Grid?.Dirty(); } }

		/// <summary>Sizes the visible columns of every band to their contents.</summary>
		public void PerformAutoResizeColumns(bool sizeHiddenColumns, PerformAutoSizeType autoSizeType)
		{
			foreach (var band in Bands)
			{
				foreach (var column in band.Columns)
				{
					if (sizeHiddenColumns || !column.Hidden)
						column.PerformAutoResize(autoSizeType);
				}
			}
		}
	}

	public class BandsCollection : KeyedSubObjectsCollectionBase<UltraGridBand>
	{
		internal BandsCollection(UltraGridLayout layout) { Layout = layout; }

		public UltraGridLayout Layout { get; }

		protected override void OnAdding(UltraGridBand item) => item.Layout = Layout;
	}

	public class BandHeader
	{
		public bool Fixed { get; set; }
		public string Caption { get; set; }
		public Appearance Appearance { get; set; } = new Appearance();
		public bool Enabled { get; set; } = true;
	}

	/// <summary>A level of the data: the rows of one list and its columns.</summary>
	public class UltraGridBand : KeyedSubObjectBase
	{
		private UltraGridOverride bandOverride;

		public UltraGridBand(string key, int parentIndex)
		{
			Key = key;
			ParentIndex = parentIndex;
			Columns = new ColumnsCollection(this);
			SortedColumns = new SortedColumnsCollection(this);
			Groups = new GroupsCollection(this);
			Summaries = new SummarySettingsCollection(this);
		}

		internal int ParentIndex { get; set; }
		internal PropertyDescriptor ParentProperty { get; set; }

		public UltraGridLayout Layout { get; internal set; }
		public int Index => Layout == null ? -1 : Layout.Bands.IndexOf(this);
		public UltraGridBand ParentBand => Layout == null || ParentIndex < 0 || ParentIndex >= Layout.Bands.Count ? null : Layout.Bands[ParentIndex];
		public ColumnsCollection Columns { get; }
		public SortedColumnsCollection SortedColumns { get; }
		public GroupsCollection Groups { get; }
		public SummarySettingsCollection Summaries { get; }
		public BandHeader Header { get; } = new BandHeader();
		public UltraGridOverride Override { get { return bandOverride ?? (bandOverride = new UltraGridOverride()); } set { bandOverride = value; } }
		internal UltraGridOverride OwnOverride => bandOverride;
		public CardSettings CardSettings { get; } = new CardSettings();
		public bool ColHeadersVisible { get; set; } = true;
		public bool HeaderVisible { get; set; }
		public bool GroupHeadersVisible { get; set; } = true;
		public bool Hidden { get; set; }
		public int Indentation { get; set; } = -1;
		public RowLayoutStyle RowLayoutStyle { get; set; }
		public LabelPosition RowLayoutLabelPosition { get; set; }
		public string ScrollTipField { get; set; }
		public ExcludeFromColumnChooser ExcludeFromColumnChooser { get; set; }

		/// <summary>Visible columns in their header order.</summary>
		public IEnumerable<UltraGridColumn> VisibleColumns => Columns.Where(c => !c.Hidden && !c.IsChaptered && !(c.IsGroupByColumn && c.HiddenWhenGroupBy != DefaultableBoolean.False && Layout?.ViewStyleBand == ViewStyleBand.OutlookGroupBy)).OrderBy(c => c.Header.VisiblePosition).ThenBy(c => c.Index);

		public bool HasSortedColumns => SortedColumns.Count > 0;

		/// <summary>Rows of this band of a type, in all levels of the grid.</summary>
		public System.Collections.IEnumerable GetRowEnumerator(GridRowType rowType)
		{
			var grid = Layout?.Grid;
			return grid == null ? Enumerable.Empty<UltraGridRow>() : grid.Rows.GetRowEnumerator(rowType, this, null);
		}

		/// <summary>Adds a new item to the band's list (band 0 only) and makes its row active.</summary>
		public UltraGridRow AddNew() => Layout?.Grid?.AddNewRow(this);

		/// <summary>Setting of the band, else of the layout's override.</summary>
		internal T Resolve<T>(Func<UltraGridOverride, T> get, T unset)
		{
			if (bandOverride != null && !EqualityComparer<T>.Default.Equals(get(bandOverride), unset))
				return get(bandOverride);
			return Layout == null ? unset : get(Layout.Override);
		}

		public override string ToString() => Key;
	}

	/// <summary>Placeholder for the column scroll region argument some calls take; the grid has one region.</summary>
	public class ColScrollRegion { }

	public class ColumnHeader
	{
		private string caption;
		private int visiblePosition;

		internal ColumnHeader(UltraGridColumn column) { Column = column; }

		public UltraGridColumn Column { get; }
		public string Caption { get { return caption ?? Column.Key; } set { caption = value; Column.Band?.Layout?.Grid?.Dirty(); } }
		public int VisiblePosition { get { return visiblePosition; } set { visiblePosition = value; Column.Band?.Layout?.Grid?.Dirty(); } }
		public Appearance Appearance { get; set; } = new Appearance();
		public bool Enabled { get; set; } = true;
		public bool Fixed { get; set; }
		public DefaultableBoolean FixOnRight { get; set; }
		public FixedHeaderIndicator FixedHeaderIndicator { get; set; }
		public HeaderCheckBoxVisibility CheckBoxVisibility { get; set; }
		public string ToolTipText { get; set; }
		public UltraGridBand Band => Column.Band;
		public bool Selected { get; set; }
	}

	public class RowLayoutColumnInfo
	{
		public int OriginX { get; set; }
		public int OriginY { get; set; }
		public int SpanX { get; set; } = 2;
		public int SpanY { get; set; } = 2;
		public Size PreferredCellSize { get; set; }
		public Size MinimumCellSize { get; set; }
		public Size PreferredLabelSize { get; set; }
		public Size MinimumLabelSize { get; set; }
		public Insets CellInsets { get; } = new Insets();
		public RowLayoutSizing AllowCellSizing { get; set; }
		public RowLayoutSizing AllowLabelSizing { get; set; }
		public string ParentGroupKey { get; set; }
		public int ParentGroupIndex { get; set; } = -1;
		public LabelPosition LabelPosition { get; set; }
		public int LabelSpan { get; set; }
	}

	public class Insets
	{
		public int Left { get; set; }
		public int Top { get; set; }
		public int Right { get; set; }
		public int Bottom { get; set; }
	}

	/// <summary>A column of a band: bound to a property of the band's items, or unbound (values kept in cells).</summary>
	public class UltraGridColumn : KeyedSubObjectBase
	{
		private bool hidden;
		private int width;
		private Appearance cellAppearance;
		private SortIndicator sortIndicator;

		public UltraGridColumn(string key)
		{
			Key = key;
			Header = new ColumnHeader(this);
		}

		public UltraGridColumn(string key, int visiblePosition) : this(key)
		{
			Header.VisiblePosition = visiblePosition;
		}

		public UltraGridColumn(string key, int visiblePosition, int bandIndex) : this(key, visiblePosition) { }

		public UltraGridColumn(string key, int visiblePosition, object valueList, int sortIndex, SortIndicator sortIndicator, bool isGroupByColumn) : this(key, visiblePosition)
		{
			ValueList = valueList as IValueList;
			this.sortIndicator = sortIndicator;
			InitialSort = sortIndicator == SortIndicator.Ascending || sortIndicator == SortIndicator.Descending;
			InitialGroupBy = isGroupByColumn;
		}

		internal bool InitialSort { get; }
		internal bool InitialGroupBy { get; }

		public UltraGridBand Band { get; internal set; }
		public int Index => Band == null ? -1 : Band.Columns.IndexOf(this);
		public ColumnHeader Header { get; }
		public PropertyDescriptor PropertyDescriptor { get; internal set; }
		public bool IsBound => PropertyDescriptor != null;
		internal bool IsChaptered { get; set; }
		public bool IsGroupByColumn => Band != null && Band.SortedColumns.IsGroupBy(this);

		public bool Hidden { get { return hidden; } set { if (hidden != value) { hidden = value; Band?.Layout?.Grid?.Dirty(); } } }

		public int Width { get { return width; } set { if (width != value) { width = value; Band?.Layout?.Grid?.Dirty(); } } }

		public int MinWidth { get; set; }
		public int MaxWidth { get; set; }
		public bool LockedWidth { get; set; }
		public Nullable Nullable { get; set; }
		public string NullText { get; set; }
		public Activation CellActivation { get; set; }
		public CellClickAction CellClickAction { get; set; }
		public CellDisplayStyle CellDisplayStyle { get; set; }
		public DefaultableBoolean CellMultiLine { get; set; }
		public ColumnStyle Style { get; set; }
		public ButtonDisplayStyle ButtonDisplayStyle { get; set; }
		public IValueList ValueList { get; set; }
		public EmbeddableEditorBase Editor { get; set; }
		public object EditorComponent { get; set; }
		public ConditionValueAppearance ValueBasedAppearance { get; set; }
		public IComparer SortComparer { get; set; }
		public IComparer GroupByComparer { get; set; }
		public IGroupByEvaluator GroupByEvaluator { get; set; }
		public GroupByMode GroupByMode { get; set; }
		public DefaultableBoolean AllowGroupBy { get; set; }
		public DefaultableBoolean HiddenWhenGroupBy { get; set; }
		public Appearance GroupByRowAppearance { get; set; } = new Appearance();
		public RowLayoutColumnInfo RowLayoutColumnInfo { get; private set; } = new RowLayoutColumnInfo();
		public Appearance CellButtonAppearance { get; set; } = new Appearance();

		public void ResetRowLayoutColumnInfo() => RowLayoutColumnInfo = new RowLayoutColumnInfo();
		public TipStyle TipStyleCell { get; set; }
		public string Format { get; set; }
		public IFormatProvider FormatInfo { get; set; }
		public object DefaultCellValue { get; set; }
		public string ColumnName => Key;
		public bool Selected { get; set; }

		private Type dataType;

		public Type DataType
		{
			get { return dataType ?? PropertyDescriptor?.PropertyType ?? typeof(string); }
			set { dataType = value; }
		}

		public Appearance CellAppearance
		{
			get { return cellAppearance ?? (cellAppearance = new Appearance()); }
			set { cellAppearance = value; }
		}

		public SortIndicator SortIndicator
		{
			get { return sortIndicator; }
			set
			{
				sortIndicator = value;
				if (Band == null)
					return;
				if (value == SortIndicator.Ascending || value == SortIndicator.Descending)
				{
					if (!Band.SortedColumns.Contains(this))
						Band.SortedColumns.Add(this, value == SortIndicator.Descending, false);
					else
						Band.SortedColumns.RefreshSort(false);
				}
				else if (Band.SortedColumns.Contains(this))
					Band.SortedColumns.Remove(this);
			}
		}

		internal void SetSortIndicatorSilently(SortIndicator value) => sortIndicator = value;

		public void ResetValueBasedAppearance() => ValueBasedAppearance = null;

		/// <summary>Sets the width to fit the header and the texts of the band's rows.</summary>
		public void PerformAutoResize(PerformAutoSizeType autoSizeType)
		{
			var grid = Band?.Layout?.Grid;
			var font = grid?.Font ?? Control.DefaultFont;
			int max = TextRenderer.MeasureText(Header.Caption ?? string.Empty, font).Width + 12;
			if (grid != null && autoSizeType != PerformAutoSizeType.None)
			{
				foreach (var row in grid.Rows.GetAllNonGroupByRows().Where(r => r.Band == Band))
					max = Math.Max(max, TextRenderer.MeasureText(row.GetCellText(this) ?? string.Empty, font).Width + 8);
			}
			if (MaxWidth > 0)
				max = Math.Min(max, MaxWidth);
			Width = Math.Max(max, MinWidth);
		}

		public override string ToString() => Key;
	}

	/// <summary>Gives the value rows are grouped by and the text of the group.</summary>
	public interface IGroupByEvaluator
	{
		object GetGroupByValue(UltraGridGroupByRow groupByRow, UltraGridRow row);
		bool DoesGroupContainRow(UltraGridGroupByRow groupByRow, UltraGridRow row);
	}

	public class ColumnsCollection : KeyedSubObjectsCollectionBase<UltraGridColumn>
	{
		internal ColumnsCollection(UltraGridBand band) { Band = band; }

		public UltraGridBand Band { get; }

		protected override void OnAdding(UltraGridColumn item) => item.Band = Band;

		/// <summary>Adds an unbound column.</summary>
		public UltraGridColumn Add(string key)
		{
			var column = new UltraGridColumn(key) { };
			column.Header.VisiblePosition = Count;
			Add(column);
			Band.Layout?.Grid?.Dirty();
			return column;
		}

		/// <summary>Inserts an unbound column at a header position.</summary>
		public UltraGridColumn Insert(int index, string key)
		{
			var column = new UltraGridColumn(key);
			column.Header.VisiblePosition = index;
			foreach (var other in this.Where(c => c.Header.VisiblePosition >= index))
				other.Header.VisiblePosition++;
			Insert(Math.Min(index, Count), column);
			Band.Layout?.Grid?.Dirty();
			return column;
		}

		public void AddRange(object[] columns)
		{
			foreach (UltraGridColumn column in columns)
			{
				if (!Exists(column.Key))
					Add(column);
			}
		}

		public bool Exists(UltraGridColumn column) => Contains(column);
	}

	/// <summary>Columns the band is sorted by, in order, and those it is grouped by.</summary>
	public class SortedColumnsCollection : KeyedSubObjectsCollectionBase<UltraGridColumn>
	{
		private readonly HashSet<UltraGridColumn> groupBy = new HashSet<UltraGridColumn>();

		internal SortedColumnsCollection(UltraGridBand band) { Band = band; }

		public UltraGridBand Band { get; }

		internal bool IsGroupBy(UltraGridColumn column) => groupBy.Contains(column);

		internal IEnumerable<UltraGridColumn> GroupByColumns => this.Where(c => groupBy.Contains(c));

		public int Add(UltraGridColumn column, bool descending) => Add(column, descending, false);

		public int Add(UltraGridColumn column, bool descending, bool groupBy)
		{
			column.SetSortIndicatorSilently(descending ? SortIndicator.Descending : SortIndicator.Ascending);
			if (groupBy)
				this.groupBy.Add(column);
			else
				this.groupBy.Remove(column);
			int index = IndexOf(column);
			if (index < 0)
			{
				List.Add(column);
				index = List.Count - 1;
			}
			RefreshSort(groupBy);
			return index;
		}

		public int Add(string key, bool descending) => Add(Band.Columns[key], descending, false);

		public int Add(string key, bool descending, bool groupBy) => Add(Band.Columns[key], descending, groupBy);

		protected override void OnRemoved(UltraGridColumn item)
		{
			groupBy.Remove(item);
			item.SetSortIndicatorSilently(SortIndicator.None);
			RefreshSort(true);
		}

		public override void Clear()
		{
			foreach (var column in List)
				column.SetSortIndicatorSilently(SortIndicator.None);
			groupBy.Clear();
			List.Clear();
			RefreshSort(true);
		}

		/// <summary>Sorts (and regroups) the rows of the band again.</summary>
		public void RefreshSort(bool regroup)
		{
			Band.Layout?.Grid?.ResortRows(Band, regroup);
		}
	}

	public class UltraGridGroup : KeyedSubObjectBase
	{
		public UltraGridGroup() { }

		public UltraGridGroup(string key, int index) { Key = key; }

		public BandHeader Header { get; } = new BandHeader();
		public RowLayoutColumnInfo RowLayoutGroupInfo { get; } = new RowLayoutColumnInfo();
		public UltraGridBand Band { get; internal set; }
		public int Width { get; set; }
		public bool Hidden { get; set; }
	}

	public class GroupsCollection : KeyedSubObjectsCollectionBase<UltraGridGroup>
	{
		internal GroupsCollection(UltraGridBand band) { Band = band; }

		public UltraGridBand Band { get; }

		protected override void OnAdding(UltraGridGroup item) => item.Band = Band;

		public UltraGridGroup Add(string key)
		{
			var group = new UltraGridGroup(key, Count);
			Add(group);
			return group;
		}

		public void AddRange(UltraGridGroup[] groups) => base.AddRange(groups);
	}

	/// <summary>A summary computed over the rows of a band (or of a group-by row).</summary>
	public class SummarySettings : KeyedSubObjectBase
	{
		public SummarySettings(string key, SummaryType type, ICustomSummaryCalculator customSummaryCalculator, UltraGridColumn sourceColumn, SummaryPosition position, UltraGridColumn summaryPositionColumn)
		{
			Key = key;
			SummaryType = type;
			CustomSummaryCalculator = customSummaryCalculator;
			SourceColumn = sourceColumn;
			SummaryPosition = position;
			SummaryPositionColumn = summaryPositionColumn;
		}

		public SummaryType SummaryType { get; set; }
		public ICustomSummaryCalculator CustomSummaryCalculator { get; set; }
		public UltraGridColumn SourceColumn { get; set; }
		public SummaryPosition SummaryPosition { get; set; }
		public UltraGridColumn SummaryPositionColumn { get; set; }
		public SummaryDisplayAreas SummaryDisplayArea { get; set; }
		public string DisplayFormat { get; set; }
		public IFormatProvider DisplayFormatProvider { get; set; }
		public Appearance Appearance { get; set; } = new Appearance();

		/// <summary>Computes the summary over rows.</summary>
		public object Calculate(IEnumerable<UltraGridRow> rows)
		{
			var list = rows.Where(r => !r.IsGroupByRow).ToList();
			Func<UltraGridRow, double> number = r => { double d; return double.TryParse(Convert.ToString(r.GetCellValue(SourceColumn)), out d) ? d : 0; };
			switch (SummaryType)
			{
				case SummaryType.Count: return list.Count;
				case SummaryType.Sum: return list.Sum(number);
				case SummaryType.Average: return list.Count == 0 ? 0 : list.Average(number);
				case SummaryType.Maximum: return list.Count == 0 ? 0 : list.Max(number);
				case SummaryType.Minimum: return list.Count == 0 ? 0 : list.Min(number);
				case SummaryType.Custom:
					if (CustomSummaryCalculator == null)
						return null;
					CustomSummaryCalculator.BeginCustomSummary(this, null);
					foreach (var row in list)
						CustomSummaryCalculator.AggregateCustomSummary(this, row);
					return CustomSummaryCalculator.EndCustomSummary(this, null);
			}
			return null;
		}
	}

	/// <summary>Computes a custom summary row by row.</summary>
	public interface ICustomSummaryCalculator
	{
		void BeginCustomSummary(SummarySettings summarySettings, RowsCollection rows);
		void AggregateCustomSummary(SummarySettings summarySettings, UltraGridRow row);
		object EndCustomSummary(SummarySettings summarySettings, RowsCollection rows);
	}

	public class SummarySettingsCollection : KeyedSubObjectsCollectionBase<SummarySettings>
	{
		internal SummarySettingsCollection(UltraGridBand band) { Band = band; }

		public UltraGridBand Band { get; }

		public SummarySettings Add(string key, SummaryType type, ICustomSummaryCalculator customSummaryCalculator, UltraGridColumn sourceColumn, SummaryPosition position, UltraGridColumn summaryPositionColumn)
		{
			var settings = new SummarySettings(key, type, customSummaryCalculator, sourceColumn, position, summaryPositionColumn);
			Add(settings);
			return settings;
		}
	}
}
