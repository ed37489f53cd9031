// Stand-in for the Infragistics WinForms suite (Infragistics.Win.UltraWinGrid): the grid's enums.
using System;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Declares the grid's enums as plain value lists with no behavior. Most of them start at a
	/// Default or None member equal to zero, so default(T) of such an enum is that member.
	/// AllowMultiCellOperation and SummaryDisplayAreas are flag sets whose members can be combined
	/// with bitwise OR. In AllowMultiCellOperation, All equals 510, the sum of every member from
	/// Copy (2) to SetCellValue (256), so it leaves out None (1).
	/// </summary>
	public enum Activation { AllowEdit = 0, ActivateOnly, NoEdit, Disabled }
	public enum AllowAddNew { Default = 0, No, Yes, TemplateOnBottom, TemplateOnTop, FixedAddRowOnTop, FixedAddRowOnBottom }
	public enum AllowColMoving { Default = 0, NotAllowed, WithinBand, WithinGroup }
	public enum AllowColSizing { Default = 0, None, Free, Synchronized }
	public enum AllowColSwapping { Default = 0, NotAllowed, WithinBand, WithinGroup }
	public enum AllowGroupMoving { Default = 0, NotAllowed, WithinBand }
	public enum AllowGroupSwapping { Default = 0, NotAllowed, WithinBand }
	[Flags]
	public enum AllowMultiCellOperation { Default = 0, None = 1, Copy = 2, CopyWithHeaders = 4, Cut = 8, Delete = 16, Paste = 32, Undo = 64, Redo = 128, SetCellValue = 256, All = 510 }
	public enum AutoFitStyle { None = 0, ResizeAllColumns, ExtendLastColumn }
	public enum CellClickAction { Default = 0, Edit, RowSelect, CellSelect, EditAndSelectText }
	public enum CellDisplayStyle { Default = 0, FullEditorDisplay, FormattedText, PlainText, FullEditing }
	public enum ColumnAutoSizeMode { Default = 0, None, VisibleRows, SiblingRowsOnly, AllRowsInBand }
	public enum ColumnStyle { Default = 0, Edit, EditButton, CheckBox, TriStateCheckBox, DropDown, DropDownList, DropDownValidate, Button, DropDownCalendar, Date, Image, URL, FormattedText, Integer, Double }
	public enum FixedHeaderIndicator { Default = 0, Button, None, InSwapDropDown }
	public enum GroupByMode { Default = 0, Value, Text, Date, FirstCharacter, OutlookDate }
	public enum HeaderCheckBoxVisibility { Default = 0, Never, Always, WhenUsingCheckEditor }
	public enum HeaderClickAction { Default = 0, Select, SortSingle, SortMulti, ExternalSortSingle, ExternalSortMulti }
	public enum HeaderPlacement { Default = 0, RepeatOnBreak, FixedOnTop, OncePerRowIsland, OncePerGroupedRowIsland }
	public enum LoadStyle { PreloadRows = 0, LoadOnDemand }
	public enum Nullable { Automatic = 0, Null, EmptyString, Nothing, Disallow }
	public enum RefreshRow { RefreshDisplay = 0, FireInitializeRow, ReloadData }
	public enum RowConnectorStyle { Default = 0, None, Dotted, Dashed, Solid, Inset, Raised }
	public enum RowLayoutSizing { Default = 0, None, Horizontal, Vertical, Both }
	public enum RowLayoutStyle { None = 0, ColumnLayout, GroupLayout }
	public enum RowScrollAction { LineUp = 0, LineDown, PageUp, PageDown, Top, Bottom, DataRowHome }
	public enum RowSizing { Default = 0, Fixed, Free, Sychronized, AutoFixed, AutoFree }
	public enum RowSizingArea { Default = 0, RowSelectorsOnly, RowBordersOnly, EntireRow }
	public enum ScrollBounds { ScrollToLastItem = 0, ScrollToFill }
	public enum ScrollStyle { Deferred = 0, Immediate }
	public enum SelectType { Default = 0, None, Single, Extended, SingleAutoDrag, ExtendedAutoDrag }
	public enum ShowExpansionIndicator { Default = 0, Always, Never, CheckOnExpand, CheckOnDisplay }
	public enum SortIndicator { None = 0, Ascending, Descending, Disabled }
	public enum TabNavigation { NextCell = 0, NextControl, NextControlOnLastCell }
	public enum TipStyle { Default = 0, Show, Hide }
	public enum UpdateMode { OnRowChangeOrLostFocus = 0, OnRowChange, OnUpdate, OnCellChange, OnCellChangeOrLostFocus }
	public enum ViewStyle { MultiBand = 0, SingleBand }
	public enum ViewStyleBand { Vertical = 0, Horizontal, OutlookGroupBy }
	public enum AddRowEditNotificationInterface { Default = 0, IEditableObject, ICancelAddNew, IEditableObjectAndICancelAddNew }
	public enum GridRowType { DataRow = 0, GroupByRow }
	public enum GroupByRowExpansionStyle { Default = 0, Disabled, DoubleClick, ExpansionIndicator, ExpansionIndicatorAndDoubleClick, OnClientArea }
	public enum LabelPosition { Default = 0, None, Top, Bottom, Left, Right, LabelOnly }
	public enum RowSelectorHeaderStyle { Default = 0, None, ExtendFirstColumn, SeparateElement, ColumnChooserButton, ColumnChooserButtonFixedSize }
	public enum CardStyle { StandardLabels = 0, MergedLabels, Compressed, VariableHeight }
	public enum SummaryType { Average = 0, Count, Formula, Maximum, Minimum, Sum, Custom }
	public enum SummaryPosition { Left = 0, Center, Right, UseSummaryPositionColumn }
	[Flags]
	public enum SummaryDisplayAreas { None = 0, Top = 1, Bottom = 2, InGroupByRows = 4, GroupByRowsFooter = 8, Default = 16 }
	public enum ButtonDisplayStyle { Always = 0, OnMouseEnter, OnRowActivate, OnCellActivate }
	public enum ColumnPosChangedType { Moved = 0, Swapped, Sized, Fixed, Unfixed }
	public enum FixedRowStyle { Default = 0, Top, Bottom }
	public enum RowSelectorNumberStyle { Default = 0, None, RowIndex, VisibleIndex, ListIndex }
	public enum InvalidValueBehavior { Default = 0, RevertValue, RevertValueAndRetainFocus, RetainValueAndFocus }
	public enum MultiCellOperation { Copy = 0, Cut, Delete, Paste, Undo, Redo, SetCellValue }
	public enum ExcludeFromColumnChooser { Default = 0, True, False }

	/// <summary>Actions PerformAction carries out on the grid.</summary>
	public enum UltraGridAction
	{
		NextRow, PrevRow, FirstRowInBand, LastRowInBand, FirstRowInGrid, LastRowInGrid, AboveRowFromEditor, BelowRowFromEditor,
		ActivateCellAndEnterEditMode, EnterEditMode, ExitEditMode, EditCell, ToggleCellSel, SelectAllRowsInBand, AutoSizeColumns, DeleteRows, UndoCell, UndoRow,
		NextCell, PrevCell, PageDownRow, PageUpRow, ExpandRow, CollapseRow, ToggleRowExpansion
	}
}
