/*
 * Keeps the reference grid's display in step with the project. It localizes toolbar captions and
 * tooltips, re-sorts the grid, rewrites group captions with reference counts and fills the status
 * bar. It also saves column layout and sort order into settings, and applies grouping chosen in a
 * dialog. Refresh drives RefreshGroupByRowDescription for each group row, but only while the grid
 * is grouped. Exceptions in toolbar localization and in status bar updates go to telemetry instead
 * of propagating.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using static ZenlaNia.Controls.Control2;

namespace ZenlaNia.Citavi.Shell;

public sealed partial class ReferenceGridForm : ISupportReferenceSelection
{
	#region Methods

	/// <summary>
	/// Runs the base localization first, then overwrites captions and tooltips. If any step below
	/// throws, the exception goes to telemetry and the tools after that point keep their previous
	/// texts.
	/// </summary>
	protected override void LocalizeToolbars()
	{
		try
		{
			// call base methods
			base.LocalizeToolbars();
			#region Localize "Columns" toolbar

			foreach (ToolBase t in toolbarsManager.Tools)
			{
				var key = t.Key;

				if (!key.StartsWith("Column", StringComparison.Ordinal))
				{
					continue;
				}

				// Substring(6) drops the six-character "Column" prefix, so a key such as
				// "ColumnTitle" is parsed as "Title". Keys whose remainder is not a
				// ReferencePropertyId name keep their caption.
				if (Enum.TryParse(key.Substring(6), out ReferencePropertyId referencePropertyId))
				{
					var descriptor = ReferencePropertyDescriptor.GetPropertyDescriptor(referencePropertyId);

					t.SharedProps.Caption = descriptor.GetNameLocalized(Project);
				}
			}

			#endregion

			#region Toolbars
			ToolBase toolbar;

			// Delete
			toolbar = toolbarsManager.Toolbars["Standard"].Tools[DeleteKey];
			// SharedProps apply to every instance of a tool, while InstanceProps below change only
			// the copy on the "Standard" toolbar.
			toolbar.SharedProps.ToolTipTitle = Tools.Delete_ToolTipTitle;
			toolbar.SharedProps.ToolTipText = Tools.Delete_ToolTipText;

			// Lookup Full Text
			toolbar = toolbarsManager.Toolbars["Standard"].Tools["LookupFullText"];
			toolbar.InstanceProps.Caption = Tools.MainForm_LookupFullText_ToolbarInstance;
			toolbar.SharedProps.ToolTipTitle = Tools.MainForm_LookupFullText_ToolbarInstance;
			toolbar.SharedProps.ToolTipText = Tools.MainForm_LookupFullText_ToolTipText;

			// Search
			toolbar = toolbarsManager.Toolbars["Standard"].Tools["Search"];
			toolbar.InstanceProps.Caption = Tools.Search;
			toolbar.SharedProps.ToolTipTitle = Tools.Search_ToolTipTitle;
			toolbar.SharedProps.ToolTipText = Tools.Search_ToolTipText;

			// Print
			toolbar = toolbarsManager.Tools["PrintMenu"];
			toolbar.SharedProps.Caption = Tools.MainForm_PrintBibliographyMenu;
			toolbar.SharedProps.ToolTipTitle = Tools.MainForm_PrintBibliography_ToolTipTitle;
			toolbar.SharedProps.ToolTipText = Tools.MainForm_PrintBibliography_ToolTipText;

			// The shared caption for PrintMenu is set just above; this instance caption then
			// overrides it for the "Standard" toolbar copy only.
			toolbar = toolbarsManager.Toolbars["Standard"].Tools["PrintMenu"];
			toolbar.InstanceProps.Caption = Tools.MainForm_PrintBibliographyMenu_ToolbarInstance;

			var toolbars = toolbarsManager.Tools;
			// PrintMenu items
			toolbars["Print"].SharedProps.Caption = Tools.MainForm_PrintBibliography;

			toolbars["PrintSpecial"].SharedProps.Caption = Tools.MainForm_PrintBibliographyWithOptions;

			toolbars["PrintToFile"].SharedProps.Caption = Tools.MainForm_SaveBibliography;

			toolbars["PrintToFileSpecial"].SharedProps.Caption = Tools.MainForm_SaveBibliographyWithOptions;

			// Export / Update
			toolbar = toolbarsManager.Tools["ReferencesExportToExcel"];
			toolbar.SharedProps.ToolTipTitle = Tools.ReferencesExportToExcel_ToolTipTitle;
			toolbar.SharedProps.ToolTipText = Tools.ReferencesExportToExcel_ToolTipText;

			// tools under "Export / Update"
			toolbar = toolbarsManager.Tools["ExportUpdateExcel"];
			toolbar.SharedProps.ToolTipTitle = Tools.ExportUpdateExcel_ToolTipTitle;
			toolbar.SharedProps.ToolTipText = Tools.ExportUpdateExcel_ToolTipText;

			toolbarsManager.Tools["ExportUpdateExcel"].SharedProps.Caption = Tools.MainForm_ExportUpdateExcel;
			toolbarsManager.Tools["ExportToExcel"].SharedProps.Caption = Tools.MainForm_ExportToExcel;
			toolbarsManager.Tools[UpdateFromExcelKey].SharedProps.Caption = Tools.MainForm_UpdateFromExcel;

			// ViewColumns
			toolbar = toolbarsManager.Toolbars["Standard"].Tools["ViewColumns"];
			toolbar.InstanceProps.Caption = Tools.ViewColumns_ToolbarInstance;
			toolbar.SharedProps.ToolTipTitle = Tools.ViewColumns_ToolTipTitle;
			toolbar.SharedProps.ToolTipText = Tools.ViewColumns_ToolTipText;

			// ViewGroups
			toolbar = toolbarsManager.Tools["ViewGroups"];
			toolbar.SharedProps.ToolTipTitle = Tools.ViewGroups_ToolTipTitle;
			toolbar.SharedProps.ToolTipText = Tools.ViewGroups_ToolTipText;
			toolbarsManager.Toolbars["Standard"].Tools["ViewGroups"].InstanceProps.Caption = Tools.ViewGroups_ToolbarInstance;

			// ViewRefresh
			toolbar = toolbarsManager.Tools["ViewRefresh"];
			toolbar.SharedProps.ToolTipTitle = Tools.ViewRefresh_ToolTipTitle;
			toolbar.SharedProps.ToolTipText = Tools.ViewRefresh_ReferenceGrid_ToolTipText;
			#endregion
		}
		catch (Exception exception)
		{
			Telemetry.TrackException(exception);
		}
	}

	/// <summary>
	/// Pass true to attach and false to detach the filter-change handler. Calls should come in
	/// pairs, because attaching twice with += would run the handler twice per change.
	/// </summary>
	private void ObserveParentMainForm(bool start)
	{
		if (start)
			_parentMainForm.ReferenceEditorFilterSet.Filters.CollectionChanged += parentMainFormFilters_CollectionChanged;
		else
			_parentMainForm.ReferenceEditorFilterSet.Filters.CollectionChanged -= parentMainFormFilters_CollectionChanged;
	}

	/// <summary>
	/// When grouped, the bound collection is reset and refreshed, and the sort is reapplied with
	/// regrouping (true). Group captions are then rebuilt, since their counts may have changed.
	/// Without grouping, the sort is only reapplied. base.Refresh runs last in both cases.
	/// </summary>
	public override void Refresh()
	{
		if (mainGrid.IsGrouped)
		{
			// we have to trigger this.Rows to refresh
			_displayCollection.ResetBindings();
			_displayCollection.Refresh();
			// refresh sort on grid manually if grouping is on.
			mainGrid.DisplayLayout.Bands[0].SortedColumns.RefreshSort(true);
			var groupByRows = mainGrid.Rows.GetRowEnumerator(GridRowType.GroupByRow, null, null);
			foreach (UltraGridGroupByRow groupRow in groupByRows)
			{
				RefreshGroupByRowDescription(groupRow);
			}
		}
		else
		{
			mainGrid.DisplayLayout.Bands[0].SortedColumns.RefreshSort(false);
		}

		base.Refresh();
	}

	/// <summary>
	/// Counts the visible data rows under the group and writes the count into the group's caption.
	/// Boolean key columns also get an icon.
	/// </summary>
	private void RefreshGroupByRowDescription(UltraGridGroupByRow groupByRow)
	{
		var countValue = 0;
		// In fanned-out mode one reference can fill several rows, so references are counted rather
		// than rows. Example: visible rows for references A, A and B give a count of 2, not 3.
		if (_displayCollection.IsFannedOut)
		{
			// if we do have atc values the same reference is here more than once
			// get all possible references
			// where the row is not hide
			List<Reference> referenceList = new();
			foreach (UltraGridRow item in groupByRow.Rows.GetAllNonGroupByRows())
			{
				if (item.Hidden)
					continue;
				referenceList.Add(((ReferenceTableDisplayItem)item.ListObject).Reference);
			}

			// make the reference distinct
			referenceList = referenceList.Distinct().ToList();
			countValue = referenceList.Count;
		}
		else
		{
			countValue = groupByRow.Rows.GetAllNonGroupByRows().Count(item => item.Hidden == false);
		}

		// handle empty group by row
		if (groupByRow.Value == null || string.IsNullOrEmpty(groupByRow.Value.ToString()))
		{
			// A null or empty group value is shown as the NA text followed by the count.
			var row = StringUtility.FormatSmart(Strings.CountReferencesLabel_Smart, countValue);
			groupByRow.Description = "(" + Strings.NA + ") (" + row + ")";
		}
		else if (groupByRow.Column.GroupByMode == GroupByMode.OutlookDate)
		{
			// The weekday name, formatted with the UI culture, replaces the caption only when the
			// value parses as a date and the caption begins with "[DayOfWeek]". Any other date
			// group keeps the grid's caption and has the count appended.
			if (DateTime.TryParse(groupByRow.Value.ToString(), out var dateTime)
				&& groupByRow.Description.StartsWith("[DayOfWeek]"))
			{
				var rowLabel = StringUtility.FormatSmart(Strings.CountReferencesLabel_Smart, countValue);
				groupByRow.Description = dateTime.ToString("dddd", Program.Engine.Settings.General.UICulture.DateTimeFormat) + " (" + rowLabel + ")";
			}
			else
			{
				var rowLabel = StringUtility.FormatSmart(Strings.CountReferencesLabel_Smart, countValue);
				groupByRow.Description = groupByRow.Description + " (" + rowLabel + ")";
			}
		}
		else
		{
			var row = StringUtility.FormatSmart(Strings.CountReferencesLabel_Smart, countValue);

			// For the three boolean columns, the value is unboxed to choose both the text and the
			// icon; false gets the gray icon. Any other column shows the value's string form.
			switch (groupByRow.Column.Key)
			{
				case HasAttachmentKey:
					groupByRow.Description = ((bool)groupByRow.Value ? Strings.HasAttachment_True : Strings.HasAttachment_False) + " (" + row + ")";
					groupByRow.Appearance.Image = (bool)groupByRow.Value ? Properties.Resources.Attachment : Properties.Resources.AttachmentGray;
					break;
				case HasLabel1Key:
					groupByRow.Description = ((bool)groupByRow.Value ? Strings.HasLabel1_True : Strings.HasLabel1_False) + " (" + row + ")";
					groupByRow.Appearance.Image = (bool)groupByRow.Value ? Properties.Resources.Label1 : Properties.Resources.Label1Gray;
					break;
				case HasLabel2Key:
					groupByRow.Description = ((bool)groupByRow.Value ? Strings.HasLabel2_True : Strings.HasLabel2_False) + " (" + row + ")";
					groupByRow.Appearance.Image = (bool)groupByRow.Value ? Properties.Resources.Label2 : Properties.Resources.Label2Gray;
					break;
				default:
					groupByRow.Description = groupByRow.Value + " (" + row + ")";
					break;
			}
		}
	}

	/// <summary>
	/// Rebuilds the saved column list from scratch. Columns are written in visible-position order,
	/// and group-by columns are kept even when hidden.
	/// </summary>
	private void SaveColumnDescriptors()
	{
		// Clear column descriptors
		Program.Settings.ReferenceGridForm.ColumnDescriptors.Clear();

		// Save visible columns, included the hidden groupby-columns
		for (var i = 0; i < mainGrid.DisplayLayout.Bands[0].Columns.Count; i++)
		{
			// Finds the single column at position i; the break below stops after the first match.
			// Positions held by no column add nothing.
			foreach (var column in mainGrid.DisplayLayout.Bands[0].Columns)
			{
				// Skip columns at other positions
				if (column.Header.VisiblePosition != i)
				{
					continue;
				}

				// Add the column if it's a groupby column or if it is visible
				if (column.IsGroupByColumn || !column.Hidden)
				{
					// The width is divided by AutoScaleSize.Width and rounded. Example: 250 / 8 =
					// 31.25 is stored as 31.
					Program.Settings.ReferenceGridForm.ColumnDescriptors.Add(column.Key, Convert.ToInt32(column.Width / AutoScaleSize.Width));
				}

				break;
			}
		}

		// Store Sort Information
		var sortedColumns = mainGrid.DisplayLayout.Bands[0].SortedColumns;
		var columnDescriptors = Program.Settings.ReferenceGridForm.ColumnDescriptors;
		var index = 0;
		// The sort order is stored only on columns that were saved above; sorted columns missing
		// from the list are skipped. index rises only for stored columns, so sort indexes stay
		// contiguous. Example: sorted A, X (not saved), B gives A 0 and B 1.
		for (var i = 0; i < sortedColumns.Count; i++)
		{
			var sortedColumn = sortedColumns[i];
			var columnDescriptor = columnDescriptors.FirstOrDefault(item => item.Key == sortedColumn.Key);

			// Skip invalid column
			if (columnDescriptor == null)
			{
				continue;
			}

			columnDescriptor.IsGroupByColumn = sortedColumn.IsGroupByColumn;
			columnDescriptor.SortIndex = index++;
			// The two enum types are converted by numeric value.
			columnDescriptor.SortIndicator = (ColumnSortIndicator)sortedColumn.SortIndicator;
		}
	}

	/// <summary>
	/// Returns true only when the dialog closes with OK. Cancel leaves the grid unchanged.
	/// </summary>
	private bool ShowGroupsDialog()
	{
		using var frm = new ReferenceGridGroupsForm(this, mainGrid);

		if (frm.ShowDialog(this) == DialogResult.OK)
		{

			try
			{
				// BeginUpdate suspends redrawing while columns change. The finally block makes
				// sure EndUpdate runs even if adding a column throws.
				mainGrid.BeginUpdate();

				// Clearing removes every sort, plain ones included. The dialog's columns are then
				// added as ascending group-by columns (descending false, group-by true), in the
				// dialog's order.
				mainGrid.DisplayLayout.Bands[0].SortedColumns.Clear();

				foreach (var column in frm.GroupedColumns)
				{
					mainGrid.DisplayLayout.Bands[0].SortedColumns.Add(column.Key, false, true);
				}


				if (mainGrid.IsGrouped)
				{
					// The group-by box is only shown here, never hidden, so it stays visible after
					// grouping is removed.
					mainGrid.DisplayLayout.GroupByBox.Hidden = false;
				}
			}
			finally
			{
				mainGrid.EndUpdate();
			}

			return true;
		}
		return false;
	}

	/// <summary>
	/// Fills three counts: all references in the project, the parent form's visible rows and the
	/// current selection. The filter panel and the bar's color then reflect whether the parent's
	/// filter set is empty. base.UpdateStatusBar runs even when something above throws.
	/// </summary>
	protected override void UpdateStatusBar()
	{
		try
		{
			// All
			var referencesAll = StringUtility.FormatSmart(Strings.StatusBarNumberOfReferencesAll_Smart, Project.References.Count());
			statusBar.Panels["NumberOfReferencesAll"].Text = referencesAll;

			// Filtered
			var referencesFiltered = StringUtility.FormatSmart(Strings.StatusBarNumberOfReferencesFiltered_Smart, _parentMainForm.VisibleRowCount);
			statusBar.Panels["NumberOfReferencesFiltered"].Text = referencesFiltered;

			// Selected
			var referencesSelected = StringUtility.FormatSmart(Strings.StatusBarNumberOfReferencesSelected_Smart, GetSelectedReferences().Count);
			statusBar.Panels["NumberOfReferencesSelected"].Text = referencesSelected;

			// show warning if filter is set
			if (_parentMainForm != null
				&& _parentMainForm.ReferenceEditorFilterSet.IsEmpty)
			{
				// no active filter
				statusBar.Panels[ClearFilterKey].Visible = false;
				// With no active filter, the clear-filter panel is hidden and the normal dark
				// color is used. Otherwise the panel is shown with its caption, and the bar turns
				// to the warning color.
				statusBar.Appearance.BackColor = ColorScheme.Dark;
			}
			else
			{
				// not empty filter
				statusBar.Panels[ClearFilterKey].Text = Strings.StatusBarClearFilterButton;
				statusBar.Panels[ClearFilterKey].Visible = true;
				statusBar.Appearance.BackColor = KnownColors.MarkupStatusBarWarning;
			}

			if (_parentMainForm != null) _parentMainForm.RefreshStatusBar();
		}
		catch (Exception exception)
		{
			Telemetry.TrackException(exception);
		}

		base.UpdateStatusBar();
	}
	#endregion
}
