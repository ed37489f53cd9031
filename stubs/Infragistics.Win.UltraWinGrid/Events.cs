// Stand-in for the Infragistics WinForms suite (Infragistics.Win.UltraWinGrid): event arguments, delegates and the event manager of the grid.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	public class InitializeLayoutEventArgs : EventArgs
	{
		public InitializeLayoutEventArgs(UltraGridLayout layout) { Layout = layout; }
		public UltraGridLayout Layout { get; }
	}

	public class InitializeRowEventArgs : EventArgs
	{
		public InitializeRowEventArgs(UltraGridRow row, bool reInitialize) { Row = row; ReInitialize = reInitialize; }
		public UltraGridRow Row { get; }
		public bool ReInitialize { get; }
	}

	public class InitializeGroupByRowEventArgs : EventArgs
	{
		public InitializeGroupByRowEventArgs(UltraGridGroupByRow row, bool reInitialize) { Row = row; ReInitialize = reInitialize; }
		public UltraGridGroupByRow Row { get; }
		public bool ReInitialize { get; }
	}

	public class AfterSelectChangeEventArgs : EventArgs
	{
		public AfterSelectChangeEventArgs(Type type) { Type = type; }
		public Type Type { get; }
	}

	public class BeforeSelectChangeEventArgs : CancelEventArgs
	{
		public BeforeSelectChangeEventArgs(Type type, Selected newSelections) { Type = type; NewSelections = newSelections; }
		public Type Type { get; }
		public Selected NewSelections { get; }
	}

	public class RowEventArgs : EventArgs
	{
		public RowEventArgs(UltraGridRow row) { Row = row; }
		public UltraGridRow Row { get; }
	}

	public class CancelableRowEventArgs : CancelEventArgs
	{
		public CancelableRowEventArgs(UltraGridRow row) { Row = row; }
		public UltraGridRow Row { get; }
	}

	public class CellEventArgs : EventArgs
	{
		public CellEventArgs(UltraGridCell cell) { Cell = cell; }
		public UltraGridCell Cell { get; }
	}

	public class CancelableCellEventArgs : CancelEventArgs
	{
		public CancelableCellEventArgs(UltraGridCell cell) { Cell = cell; }
		public UltraGridCell Cell { get; }
	}

	public class BeforeCellUpdateEventArgs : CancelableCellEventArgs
	{
		public BeforeCellUpdateEventArgs(UltraGridCell cell, object newValue) : base(cell) { NewValue = newValue; }
		public object NewValue { get; }
	}

	public class ClickCellEventArgs : CellEventArgs
	{
		public ClickCellEventArgs(UltraGridCell cell) : base(cell) { }
	}

	public class DoubleClickCellEventArgs : CellEventArgs
	{
		public DoubleClickCellEventArgs(UltraGridCell cell) : base(cell) { }
	}

	public enum RowArea { Cells = 0, RowSelectorArea, GroupByRowArea }

	public class DoubleClickRowEventArgs : EventArgs
	{
		public DoubleClickRowEventArgs(UltraGridRow row, RowArea rowArea) { Row = row; RowArea = rowArea; }
		public UltraGridRow Row { get; }
		public RowArea RowArea { get; }
	}

	public class BandEventArgs : EventArgs
	{
		public BandEventArgs(UltraGridBand band) { Band = band; }
		public UltraGridBand Band { get; }
	}

	public class BeforeSortChangeEventArgs : CancelEventArgs
	{
		public BeforeSortChangeEventArgs(UltraGridBand band, SortedColumnsCollection sortedColumns) { Band = band; SortedColumns = sortedColumns; }
		public UltraGridBand Band { get; }
		public SortedColumnsCollection SortedColumns { get; }
	}

	public class BeforeRowsDeletedEventArgs : CancelEventArgs
	{
		public BeforeRowsDeletedEventArgs(UltraGridRow[] rows, bool displayPromptMsg) { Rows = rows; DisplayPromptMsg = displayPromptMsg; }
		public UltraGridRow[] Rows { get; }
		public bool DisplayPromptMsg { get; set; }
	}

	public class BeforeColPosChangedEventArgs : CancelEventArgs
	{
		public BeforeColPosChangedEventArgs(ColumnPosChangedType type, ColumnHeader[] columnHeaders) { PosChanged = type; ColumnHeaders = columnHeaders; }
		public ColumnPosChangedType PosChanged { get; }
		public ColumnPosChangedType ColumnPosChangedType => PosChanged;
		public ColumnHeader[] ColumnHeaders { get; }
	}

	public class AfterColPosChangedEventArgs : EventArgs
	{
		public AfterColPosChangedEventArgs(ColumnPosChangedType type, ColumnHeader[] columnHeaders) { PosChanged = type; ColumnHeaders = columnHeaders; }
		public ColumnPosChangedType PosChanged { get; }
		public ColumnHeader[] ColumnHeaders { get; }
	}

	public class AfterHeaderCheckStateChangedEventArgs : EventArgs
	{
		public AfterHeaderCheckStateChangedEventArgs(UltraGridColumn column, RowsCollection rows) { Column = column; Rows = rows; }
		public UltraGridColumn Column { get; }
		public RowsCollection Rows { get; }
	}

	public class BeforeExitEditModeEventArgs : CancelEventArgs
	{
		public BeforeExitEditModeEventArgs(bool forceExit, bool cancellingEditOperation) { ForceExit = forceExit; CancellingEditOperation = cancellingEditOperation; }
		public bool ForceExit { get; }
		public bool CancellingEditOperation { get; }
	}

	public class BeforeMultiCellOperationEventArgs : CancelEventArgs
	{
		public BeforeMultiCellOperationEventArgs(MultiCellOperation operation, IList<UltraGridCell> cells) { Operation = operation; Cells = cells; }
		public MultiCellOperation Operation { get; }
		public IList<UltraGridCell> Cells { get; }
	}

	public class CancelableAutoSizeEditEventArgs : CancelEventArgs { }

	public delegate void InitializeLayoutEventHandler(object sender, InitializeLayoutEventArgs e);
	public delegate void InitializeRowEventHandler(object sender, InitializeRowEventArgs e);
	public delegate void InitializeGroupByRowEventHandler(object sender, InitializeGroupByRowEventArgs e);
	public delegate void AfterSelectChangeEventHandler(object sender, AfterSelectChangeEventArgs e);
	public delegate void BeforeSelectChangeEventHandler(object sender, BeforeSelectChangeEventArgs e);
	public delegate void RowEventHandler(object sender, RowEventArgs e);
	public delegate void CancelableRowEventHandler(object sender, CancelableRowEventArgs e);
	public delegate void CellEventHandler(object sender, CellEventArgs e);
	public delegate void CancelableCellEventHandler(object sender, CancelableCellEventArgs e);
	public delegate void BeforeCellUpdateEventHandler(object sender, BeforeCellUpdateEventArgs e);
	public delegate void ClickCellEventHandler(object sender, ClickCellEventArgs e);
	public delegate void DoubleClickCellEventHandler(object sender, DoubleClickCellEventArgs e);
	public delegate void DoubleClickRowEventHandler(object sender, DoubleClickRowEventArgs e);
	public delegate void BandEventHandler(object sender, BandEventArgs e);
	public delegate void BeforeSortChangeEventHandler(object sender, BeforeSortChangeEventArgs e);
	public delegate void BeforeRowsDeletedEventHandler(object sender, BeforeRowsDeletedEventArgs e);
	public delegate void BeforeColPosChangedEventHandler(object sender, BeforeColPosChangedEventArgs e);
	public delegate void AfterColPosChangedEventHandler(object sender, AfterColPosChangedEventArgs e);
	public delegate void AfterHeaderCheckStateChangedEventHandler(object sender, AfterHeaderCheckStateChangedEventArgs e);
	public delegate void BeforeExitEditModeEventHandler(object sender, BeforeExitEditModeEventArgs e);
	public delegate void BeforeMultiCellOperationEventHandler(object sender, BeforeMultiCellOperationEventArgs e);

	public enum GridEventIds
	{
		InitializeLayout, InitializeRow, InitializeGroupByRow, AfterSelectChange, BeforeSelectChange, BeforeRowActivate, AfterRowActivate, AfterCellActivate,
		BeforeCellDeactivate, ClickCell, ClickCellButton, DoubleClickRow, DoubleClickCell, CellChange, BeforeCellUpdate, AfterCellUpdate, AfterRowUpdate,
		BeforeSortChange, AfterSortChange, BeforeRowsDeleted, AfterRowsDeleted, BeforeColPosChanged, AfterColPosChanged, AfterHeaderCheckStateChanged,
		BeforeExitEditMode, AfterExitEditMode, BeforeEnterEditMode, AfterEnterEditMode, BeforeMultiCellOperation, BeforeRowExpanded, AfterRowExpanded,
		BeforeRowCollapsed, AfterRowCollapsed, BeforeCellListDropDown, AfterCellListCloseUp
	}

	public enum EventGroups { AllEvents = 0, BeforeEvents, AfterEvents, InProgressEvents }

	/// <summary>Switches the grid's events on or off.</summary>
	public class GridEventManager
	{
		private readonly HashSet<GridEventIds> disabled = new HashSet<GridEventIds>();

		public bool AllEventsEnabled { get; set; } = true;

		public bool IsEnabled(GridEventIds eventId) => AllEventsEnabled && !disabled.Contains(eventId);

		public void SetEnabled(GridEventIds eventId, bool enabled)
		{
			if (enabled) disabled.Remove(eventId); else disabled.Add(eventId);
		}

		/// <summary>
		/// Only AllEvents has an effect in this stub, where it sets AllEventsEnabled. BeforeEvents,
		/// AfterEvents and InProgressEvents are ignored, whereas the Infragistics event manager
		/// switches every event in the named group on or off.
		/// </summary>
		public void SetEnabled(EventGroups group, bool enabled)
		{
			if (group == EventGroups.AllEvents)
				AllEventsEnabled = enabled;
		}
	}
}
