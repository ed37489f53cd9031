/*
 * Dispatches toolbar and menu commands of the reference grid window to their handlers, and handles
 * grid events for column moves, sorting with grouping, double clicks and layout setup.
 * PerformCommand first ends cell editing for most tools, then tries a chain of group handlers that
 * each return true when they recognise the key; keys none of them accept reach
 * PerformRemainingCommand. A sort change that involves grouping spans BeforeSortChange,
 * AfterSortChange and a one-shot timer tick, which share the flags _wasGroupByChange and
 * _gridUpdateBegunOnBeforeSortChange so that BeginUpdate is paired with EndUpdate. Column layout
 * changes are written back through SaveColumnDescriptors, and on layout initialization saved
 * descriptors are normalised so the three mark columns and ID come first, or a default column set
 * is built and recorded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Citavi.Composition;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// Represents the ReferenceGridForm.
	/// </summary>
	public sealed partial class ReferenceGridForm : ProjectShellForm, ZenlaNia.Citavi.Shell.ISupportReferenceSelection
	{

		#region Methods

		/// <summary>
		/// Shows or hides the grid column named by a "Column"-prefixed tool key, depending on the
		/// new checked state of its state button. When showing, the column takes the visible
		/// position of the column whose name is stored in the Columns menu tag. If that tag is
		/// empty, the method returns before unhiding and before saving. Hiding needs no tag. Both
		/// paths that change the grid end by persisting the layout.
		/// </summary>
		private void PerformColumnShowHide(string key, ToolBase tool)
		{
			// Strips the six-character "Column" prefix, so the key "ColumnTitle" yields the grid
			// column key "Title".
			var columnName = key.Substring(6);
			if (((StateButtonTool)tool).Checked)
			{
				string leftColumnName = (string)toolbarsManager.Tools[ColumnsMenuKey].SharedProps.Tag;
				if (string.IsNullOrEmpty(leftColumnName))
					return;

				mainGrid.DisplayLayout.Bands[0].Columns[columnName].Hidden = false;
				var pos = mainGrid.DisplayLayout.Bands[0].Columns[leftColumnName].Header.VisiblePosition;
				// Assigning the tag column's visible position places the shown column at that slot
				// in the header order.
				mainGrid.DisplayLayout.Bands[0].Columns[columnName].Header.VisiblePosition = pos;
			}
			else
			{
				mainGrid.DisplayLayout.Bands[0].Columns[columnName].Hidden = true;
			}

			SaveColumnDescriptors();
		}

		/// <summary>
		/// Tool keys for toggling updates, clipboard actions and select all leave the active cell's
		/// edit mode as it is. Every other tool commits and leaves edit mode first, so the command
		/// sees the grid outside of editing.
		/// </summary>
		private void ExitEditModeIfNeeded(ToolBase tool)
		{
			switch (tool.Key)
			{
				case AllowUpdateKey:
				case "Copy":
				case "Cut":
				case PasteKey:
				case SelectAllKey:
					break;
				default:
					mainGrid.PerformAction(UltraGridAction.ExitEditMode);
					break;
			}
		}

		/// <summary>
		/// Perform command logic.
		/// </summary>
		/// <param name="key">Key of <see cref="SubObjectBase"/>.</param>
		/// <param name="tool">Tool, that has been clicked.</param>
		/// <param name="listToolItem">List tool item, if any, that has been clicked.</param>
		/// <param name="tag">Tag, if any.</param>
		protected override void PerformCommand(string key, ToolBase tool, ListToolItem listToolItem, object tag)
		{
			// Any exception thrown by a handler, or by the base implementation, goes to
			// HandlePerformCommandException with the key, tool and list item.
			try
			{
				ExitEditModeIfNeeded(tool);

				// Handled before the chain and returns at once, so base.PerformCommand is not
				// called for this key.
				if (key == "LookupFullText")
				{
					ProjectShell.ShowLookupFullTextDialog(this);
					return;
				}

				// The && operators stop at the first handler that returns true, so later handlers
				// never see a key that an earlier one accepted. PerformRemainingCommand is reached
				// only when all seven handlers decline, and its return value does not change what
				// happens next.
				if (!PerformBatchCommand(key) &&
				    !PerformLabelCommand(key) &&
				    !PerformPrintCommand(key) &&
				    !PerformViewCommand(key) &&
				    !PerformShowListCommand(key) &&
				    !PerformExportCommand(key, listToolItem) &&
				    !PerformSearchCommand(key))
					if (PerformRemainingCommand(key, tool, listToolItem))
					{
					}
				// Runs after the chain whether or not a handler matched the key.
				base.PerformCommand(key, tool, listToolItem, tag);
			}
			catch (Exception ex)
			{
				HandlePerformCommandException(ex, key, tool, listToolItem);
			}
		}

		/// <summary>
		/// Last handler in the chain. It returns true for every key it handles, including any key
		/// beginning with "Column". Any other key is passed to HandlePerformCommandException with a
		/// null exception, and the method returns false.
		/// </summary>
		private bool PerformRemainingCommand(string key, ToolBase tool, ListToolItem listToolItem)
		{
			switch (key)
			{
				case AllowUpdateKey:
					PerformAllowUpdate();
					return true;

				case ClearFilterKey:
					// Clears every filter on the parent main form's reference editor filter set,
					// not only filters created in this window.
					_parentMainForm.ReferenceEditorFilterSet.Filters.Clear();
					return true;

				case "Close":
					Close();
					return true;

				case "Copy":
					PerformCopy();
					return true;

				case "CopyOrMoveReferencesToProject":
					ProjectShell.ShowCopyOrMoveToProjectWizard(this, ReferenceSelection.Selected);
					return true;

				case CopyPlaceholderKey:
					ReferenceCollectionUtility.CopyPlaceholdersToClipboard(GetSelectedReferences(), this, null);
					return true;

				case "Cut":
					PerformCut();
					return true;

				case DeleteKey:
					ReferenceCollectionUtility.DeleteFromProject(GetSelectedReferences(), this, false);
					return true;

				case DuplicateKey:
					PerformDuplicate();
					return true;

				case "EditItem":
					PerformEditItem();
					return true;

				case "FilterBySelectedReferences":
					PerformFilterBySelectedReferences();
					return true;

				case "FilterDuplicates":
					PerformFilterDuplicates();
					return true;

				case "HideColumn":
					PerformHideColumn();
					return true;

				case "InvertFilter":
					PerformInvertFilter();
					return true;

				case "InsertPlaceholder":
					var insertReferences = GetSelectedReferences();
					// Nothing is inserted when the selection is empty; the footnote variant below
					// differs only by passing true as the last argument.
					if (insertReferences.Any()) ReferenceCollectionUtility.InsertIntoPreferredTextEditor(insertReferences, this, null, false);
					return true;

				case "InsertPlaceholderAsFootnote":
					var insertReferencesAsFootnote = GetSelectedReferences();
					if (insertReferencesAsFootnote.Any()) ReferenceCollectionUtility.InsertIntoPreferredTextEditor(insertReferencesAsFootnote, this, null, true);
					return true;

				case "OpenUrlLink":
					ReferenceCollectionUtility.OpenUrlLink(GetSelectedReferences(), this);
					return true;

				case PasteKey:
					PerformPaste();
					return true;

				case "RemoveSelectedReferencesFromFilter":
					PerformRemoveSelectedReferencesFromFilter();
					return true;

				case SelectAllKey:
					PerformSelectAll();
					return true;

				case "WindowList":
					ProjectShell.ActivateWindowListForm(this, listToolItem);
					return true;

				default:
					// "HideColumn" is matched by its own case above, so it never reaches this
					// prefix test.
					if (key.StartsWith("Column"))
					{
						PerformColumnShowHide(key, tool);
						return true;
					}
					HandlePerformCommandException(null, key, tool, listToolItem);
					return false;
			}
		}

		/// <summary>
		/// Every batch action persists the current column layout before it runs on the selected
		/// references. Keys it does not know return false so the chain can continue.
		/// </summary>
		private bool PerformBatchCommand(string key)
		{
			switch (key)
			{
				case BatchAssignCategoriesKey:
					SaveColumnDescriptors();
					ReferenceCollectionUtility.BatchAssignCategories(GetSelectedReferences(), this);
					return true;
				case BatchAddPrivateCollectionLocationKey:
					SaveColumnDescriptors();
					ReferenceCollectionUtility.BatchAddLocation(GetSelectedReferences(), this, LocationType.PrivateCollection);
					return true;
				case BatchApplyGroupsKey:
					SaveColumnDescriptors();
					ReferenceCollectionUtility.BatchApplyGroups(GetSelectedReferences(), this);
					return true;
				case BatchApplyKeywordsKey:
					SaveColumnDescriptors();
					ReferenceCollectionUtility.BatchApplyKeywords(GetSelectedReferences(), this);
					return true;
				case BatchAddTaskKey:
					SaveColumnDescriptors();
					ReferenceCollectionUtility.BatchAddTask(GetSelectedReferences(), this);
					return true;
				case BatchRemoveCategoriesKey:
					SaveColumnDescriptors();
					ReferenceCollectionUtility.BatchRemoveCategories(GetSelectedReferences(), this);
					return true;
				case BatchRemoveGroupsKey:
					SaveColumnDescriptors();
					ReferenceCollectionUtility.BatchRemoveGroups(GetSelectedReferences(), this);
					return true;
				case BatchRemoveKeywordsKey:
					SaveColumnDescriptors();
					ReferenceCollectionUtility.BatchRemoveKeywords(GetSelectedReferences(), this);
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// The RemoveAll variants act on every reference in the project; the other four act only on
		/// the current selection.
		/// </summary>
		private bool PerformLabelCommand(string key)
		{
			switch (key)
			{
				case RemoveAllLabels1Key:
					Project.References.RemoveLabel1();
					return true;
				case RemoveAllLabels2Key:
					Project.References.RemoveLabel2();
					return true;
				case RemoveLabel1Key:
					GetSelectedReferences().RemoveLabel1();
					return true;
				case RemoveLabel2Key:
					GetSelectedReferences().RemoveLabel2();
					return true;
				case SetLabel1Key:
					GetSelectedReferences().SetLabel1();
					return true;
				case SetLabel2Key:
					GetSelectedReferences().SetLabel2();
					return true;
				default:
					return false;
			}
		}

		private bool PerformExportCommand(string key, ListToolItem listToolItem)
		{
			switch (key)
			{
				case "ExportReferences":
				case "ExportReferencesMenu":
					ProjectShell.ShowExportWizard(this);
					return true;
				case "CustomizeSavedExportDataExchangeProperties":
					ProjectShell.ShowDataExchangePropertyCustomizeDialog(this, ZenlaNia.Citavi.BackOffice.TransformerType.FileExport);
					return true;
				case "SavedExportDataExchangePropertyList":
					PerformSavedExportDataExchangePropertyList(listToolItem);
					return true;
				case UpdateFromExcelKey:
					// A new import form is created on each call, kept in the excelFile field, and
					// shown modally.
					excelFile = new importExcelFile(this);
					excelFile.ShowDialog();
					return true;
				case "Export":
				case "ExportToExcel":
					PerformExportToExcel();
					return true;
				default:
					return false;
			}
		}

		private bool PerformSearchCommand(string key)
		{
			switch (key)
			{
				case "AdvancedSearch":
					ProjectShell.ShowSearchForm(this, SearchFormWorkspace.Extended);
					return true;
				case "QuickSearchMenu":
				case "QuickSearch":
					ProjectShell.ShowSearchForm(this, SearchFormWorkspace.Quick);
					return true;
				case "Search":
					// Reopens the search form in the workspace recorded in the general settings as
					// the last one used.
					ProjectShell.ShowSearchForm(this, Program.Settings.General.LastSearchFormWorkspace);
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Replaces all existing filters with a single filter holding the selected references. With
		/// an empty selection the current filters are left unchanged.
		/// </summary>
		private void PerformFilterBySelectedReferences()
		{
			var references = GetSelectedReferences();
			if (references.Any())
			{
				var filter = new ReferenceFilter(references, ReferenceFilterTypeInternal.SelectedReferences);
				_parentMainForm.ReferenceEditorFilterSet.Filters.ReplaceBy(new List<ReferenceFilter> { filter });
			}
		}

		private void PerformHideColumn()
		{
			// Uses the same Columns menu tag as PerformColumnShowHide. Layout is saved even when
			// the named column does not exist, but not when the tag is empty.
			string leftColumnName = (string)toolbarsManager.Tools[ColumnsMenuKey].SharedProps.Tag;
			if (string.IsNullOrEmpty(leftColumnName))
				return;

			if (mainGrid.DisplayLayout.Bands[0].Columns.Exists(leftColumnName))
			{
				mainGrid.DisplayLayout.Bands[0].Columns[leftColumnName].Hidden = true;
			}
			SaveColumnDescriptors();
		}

		/// <summary>
		/// Cases that end with break fall through to the final return true; only the default case
		/// returns false.
		/// </summary>
		private bool PerformPrintCommand(string key)
		{
			switch (key)
			{
				case "Print":
				case "PrintMenu":
					// Plain print and print-to-file compose a bibliography from the filtered
					// references, not from the selection. The helper is disposed once output
					// completes.
					var references = GetFilteredReferences();
					var composer = new BibliographyComposer(Program.Engine, references);
					using (var helper = new OutputHelper(this, composer))
					{
						helper.CloseOutputOptionsFormOnFinish = false;
						helper.Output(OutputOption.Printer);
					}
					break;
				case "PrintSpecial":
					using (var dialog = new CreateBibliographyDialog(this, OutputOption.Printer))
					{
						dialog.ShowDialog(this);
					}
					break;
				case "PrintTable":
					PrintTablePreviewDialogWrapper.ShowPreview(this, mainGrid);
					return true;
				case "PrintToFile":
					var references2 = GetFilteredReferences();
					var composer2 = new BibliographyComposer(Program.Engine, references2);
					using (var helper = new OutputHelper(this, composer2))
					{
						helper.CloseOutputOptionsFormOnFinish = false;
						helper.Output(OutputOption.File);
					}
					break;
				case "PrintToFileSpecial":
					using (var dialog = new CreateBibliographyDialog(this, OutputOption.File))
					{
						dialog.ShowDialog(this);
					}
					break;
				default:
					return false;
			}
			return true;
		}

		private void PerformRemoveSelectedReferencesFromFilter()
		{
			var references = GetSelectedReferences();
			if (references.Any())
			{
				var filter = new ReferenceFilter(references, ReferenceFilterTypeInternal.ExcludeReferences);
				_parentMainForm.ReferenceEditorFilterSet.Filters.Add(filter);
			}
		}

		private bool PerformViewCommand(string key)
		{
			switch (key)
			{
				case "ViewColumns":
					PerformViewColumns();
					return true;
				case "ViewGroupByBox":
					// Toggles the visibility of the group-by box.
					mainGrid.DisplayLayout.GroupByBox.Hidden = !mainGrid.DisplayLayout.GroupByBox.Hidden;
					return true;
				case "ViewGroupsCollapseAll":
					mainGrid.Rows.CollapseAll(true);
					return true;
				case "ViewGroupsExpandAll":
					mainGrid.Rows.ExpandAll(true);
					return true;
				case "ViewGroups":
					ShowGroupsDialog();
					return true;
				case "ViewRefresh":
					try
					{
						Cursor = Cursors.WaitCursor;
						Refresh();
					}
					finally
					{
						// Runs in finally, so the default cursor is restored even when Refresh
						// throws.
						Cursor = Cursors.Default;
					}
					return true;
				default:
					return false;
			}
		}

		private bool PerformShowListCommand(string key)
		{
			switch (key)
			{
				case "ShowCategoryList":
					ProjectShell.ShowCategoryList();
					return true;
				case "ShowGroupList":
					ProjectShell.ShowGroupList();
					return true;
				case "ShowKeywordList":
					ProjectShell.ShowKeywordList();
					return true;
				case "ShowLibraryList":
					ProjectShell.ShowLibraryList();
					return true;
				case "ShowPeriodicalList":
					ProjectShell.ShowPeriodicalList();
					return true;
				case "ShowPersonList":
					ProjectShell.ShowPersonList();
					return true;
				case "ShowPublisherList":
					ProjectShell.ShowPublisherList();
					return true;
				case ShowReferenceTypeSelectionDialogKey:
					// The null is cast to Reference, which selects the overload that takes a
					// reference.
					ProjectShell.ShowReferenceTypeSelectionDialog(this, (Reference)null);
					return true;
				case "ShowSeriesTitleList":
					ProjectShell.ShowSeriesTitleList();
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Acts fully only when BeforeSortChange flagged a grouping change. It records the current
		/// group-by columns, refreshes the display collection, clears the flag and starts a timer
		/// for a second refresh. Otherwise it only restores the default cursor. In both cases it
		/// then updates the scroll tip field.
		/// </summary>
		private void mainGrid_AfterSortChange(object sender, BandEventArgs e)
		{
			try
			{
				if (_wasGroupByChange)
				{
					if (!mainGrid.DisplayLayout.Bands[0].HasSortedColumns || mainGrid.DisplayLayout.Bands[0].SortedColumns.Count == 0)
					{
						// A null list means no sorted or grouped columns are remembered.
						_previousGroupByColumns = null;
					}
					else
					{
						// AfterChange sometimes doesn't trigger,
						// so we memorize the GroupByColumns before any change
						_previousGroupByColumns = new List<UltraGridColumn>();
						foreach (UltraGridColumn column in mainGrid.DisplayLayout.Bands[0].SortedColumns)
						{
							if (column.IsGroupByColumn) _previousGroupByColumns.Add(column);
						}
					}
					_displayCollection.Refresh(false);
					_wasGroupByChange = false;

					// Sometimes all rows are drawn grey and black lines have appeared, so we refresh again.
					System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
					timer.Tick += sortTimer_Tick;
					timer.Start();
				}
				else
				{
					Cursor = Cursors.Default;
				}

				// auto-customize mainGrid's ScrollTipField as per user's sort selection
				foreach (UltraGridColumn column in mainGrid.DisplayLayout.Bands[0].SortedColumns)
				{
					// Group-by columns and the attachment and label mark columns are skipped. If
					// every sorted column is skipped, the scroll tip field keeps its previous
					// value.
					if
					(
						column.IsGroupByColumn
						||
						column.Key.Equals(HasAttachmentKey, StringComparison.Ordinal)
						||
						column.Key.Equals(HasLabel1Key, StringComparison.Ordinal)
						||
						column.Key.Equals(HasLabel2Key, StringComparison.Ordinal)
					)
						continue;

					// first SortedColumn that is not a GroupByColumn nor icon/mark will be use for setting mainGrid's ScrollTipField
					mainGrid.DisplayLayout.Bands[0].ScrollTipField = column.Key;
					break;
				}

				if (_wasGroupByChange)
					mainGrid.EndUpdate();
			}
			catch (Exception ex)
			{
				// While the grouping flag is still set, the exception is stored in
				// _exportException and the grid update is ended before rethrowing, so the grid is
				// not left in update mode.
				if (_wasGroupByChange)
				{
					_exportException = ex;
					mainGrid.EndUpdate();
				}
				throw;
			}
		}

		/// <summary>
		/// One-shot handler: it stops, unsubscribes and disposes the timer that raised it. It then
		/// resets the display bindings, rewrites the description of each group-by row, and ends the
		/// grid update only if BeforeSortChange was the one that began it. Exceptions are stored in
		/// _exportException and rethrown.
		/// </summary>
		private void sortTimer_Tick(object sender, EventArgs e)
		{
			try
			{
				var timer = sender as System.Windows.Forms.Timer;
				timer.Stop();
				timer.Tick -= sortTimer_Tick;
				timer.Dispose();
				timer = null;

				_displayCollection.ResetBindings();

				GridRowType rowType = GridRowType.GroupByRow;
				var rowsEnumerator = mainGrid.DisplayLayout.Bands[0].GetRowEnumerator(rowType);
				foreach (var row in rowsEnumerator)
				{
					// The enumerator is requested for group-by rows, but the type test still skips
					// any row that is not an UltraGridGroupByRow.
					if (!(row is UltraGridGroupByRow groupRow))
						continue;

					RefreshGroupByRowDescription(groupRow);
				}

				if (_gridUpdateBegunOnBeforeSortChange)
				{
					_gridUpdateBegunOnBeforeSortChange = false;
					mainGrid.EndUpdate();
				}
			}
			catch (Exception ex)
			{
				_exportException = ex;
				throw;
			}
		}

		/// <summary>
		/// Blocks moving a column in front of the visible mark and ID columns. Only moves are
		/// checked, and only the first moved header's target position is tested.
		/// </summary>
		private void mainGrid_BeforeColPosChanged(object sender, BeforeColPosChangedEventArgs e)
		{
			if (e.ColumnPosChangedType != ColumnPosChangedType.Moved)
				return;

			var protectedColumnsCount = 0;
			var columns = mainGrid.DisplayLayout.Bands[0].Columns;

			if (!columns[HasAttachmentKey].Hidden)
				protectedColumnsCount++;
			if (!columns[HasLabel1Key].Hidden)
				protectedColumnsCount++;
			if (!columns[HasLabel2Key].Hidden)
				protectedColumnsCount++;
			if (!columns["ID"].Hidden)
				protectedColumnsCount++;

			// Example: with all four protected columns visible, the count is 4, so a target
			// position of 4 or lower is cancelled and 5 is allowed. With ID hidden, the limit
			// drops to 3.
			if (e.ColumnHeaders[0].VisiblePosition < protectedColumnsCount + 1)
			{
				e.Cancel = true;

				MessageBox.Show(this, Strings.CannotMoveColumnBeforeMarks, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// Returns at once unless the new sort involves a grouping change. Otherwise it sets the
		/// shared flag and begins a grid update if none is running, recording that ownership so the
		/// timer tick ends it. It then rebuilds e.SortedColumns.
		/// </summary>
		private void mainGrid_BeforeSortChange(object sender, BeforeSortChangeEventArgs e)
		{
			try
			{
				if (!IsGroupByChange(e.SortedColumns))
					return;

				_wasGroupByChange = true;

				// I thought to put the code related to GroupByMode and GroupByFanOut into mainGrid_AfterSortChange,
				// but the view misbehaves if only one of those GroupByModes and GroupByFanOuts is removed.
				// grid.EndUpdate doesn't help. Or it sometimes helps, but might cause other side effects?
				if (!mainGrid.IsUpdating)
				{
					// BeginUpdate is called only when the grid is not already updating, so a
					// nested begin is avoided and only this handler's own update is ended later.
					mainGrid.BeginUpdate();
					_gridUpdateBegunOnBeforeSortChange = true;
				}

				var columnList = new List<KeyValuePair<UltraGridColumn, bool>>();
				foreach (UltraGridColumn column in e.SortedColumns)
				{
					if (column.IsGroupByColumn)
					{
						// A group-by column is swapped for its fan-out replacement if there is
						// one, otherwise for its mode replacement, otherwise kept as is. The
						// stored flag is the original column's group-by state.
						var replacementKeyForGroupByFanOut = GetGroupByFanOutReplacement(column.Key);
						var replacementKeyForGroupByMode = GetGroupByModeReplacement(column.Key);

						if (!string.IsNullOrEmpty(replacementKeyForGroupByFanOut))
						{
							columnList.Add(
								new KeyValuePair<UltraGridColumn, bool>(mainGrid.DisplayLayout.Bands[0].Columns[replacementKeyForGroupByFanOut], column.IsGroupByColumn));
						}
						else if (!string.IsNullOrEmpty(replacementKeyForGroupByMode))
						{
							columnList.Add(
								new KeyValuePair<UltraGridColumn, bool>(mainGrid.DisplayLayout.Bands[0].Columns[replacementKeyForGroupByMode], column.IsGroupByColumn));
						}
						else
						{
							columnList.Add(new KeyValuePair<UltraGridColumn, bool>(column, column.IsGroupByColumn));
						}
					}
					else
					{
						columnList.Add(new KeyValuePair<UltraGridColumn, bool>(column, column.IsGroupByColumn));
					}
				}
				// The sorted columns are rebuilt from the list in its order. When two entries map
				// to the same column, the Exists check keeps the first one.
				e.SortedColumns.Clear();
				for (int i = 0; i < columnList.Count; i++)
				{
					KeyValuePair<UltraGridColumn, bool> kvp = columnList[i];
					if (!e.SortedColumns.Exists(kvp.Key.Key))
					{
						// The second argument of Add is the descending flag and the third is
						// group-by. The listed date and year grouping columns are added
						// descending; every other column is added ascending.
						switch (kvp.Key.Key)
						{
							case "GroupByAccessDate":
							case "GroupByDate":
							case "GroupByDate2":
							case "GroupByOriginalCheckedBy":
							case "GroupByOriginalPublication":
							case "GroupByYear":
							case "GroupByYearResolved":
								e.SortedColumns.Add(kvp.Key, true, kvp.Value);
								break;
							default:
								e.SortedColumns.Add(kvp.Key, false, kvp.Value);
								break;
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (_wasGroupByChange)
				{
					_exportException = ex;
					mainGrid.EndUpdate();
				}
				throw;
			}
		}

		private void mainGrid_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
		{
			// Ignores group-by rows and double clicks while a cell is being edited.
			if (e.Row.IsGroupByRow || mainGrid.ActiveCell != null && mainGrid.ActiveCell.IsInEditMode)
				return;


			// Resolves the Reference behind the row. If the row has none, nothing happens.
			var reference = UltraGridUtility.GetSourceItem<Reference, ReferenceTableDisplayItem>(e.Row);
			if (reference == null)
				return;

			// Makes the reference active on the primary main form and brings that form forward.
			ProjectShell.PrimaryMainForm.ActiveReference = reference;
			Program.ActivateForm(ProjectShell.PrimaryMainForm);
		}

		private void mainGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
		{
			var columns = mainGrid.DisplayLayout.Bands[0].Columns;
			var columnDescriptors = Program.Settings.ReferenceGridForm.ColumnDescriptors;
			// Keeps grouped columns visible in the grid rather than hiding them once they are
			// grouped.
			mainGrid.DisplayLayout.Override.GroupByColumnsHidden = DefaultableBoolean.False;

			if (columnDescriptors.Any())
			{
				// Calls go in ascending position from 0 to 3, so each insert leaves the slots
				// before it settled. The final order is attachment, label 2, label 1, ID.
				EnsureColumnAtPosition(columnDescriptors, HasAttachmentKey, 0, 25);
				EnsureColumnAtPosition(columnDescriptors, HasLabel2Key, 1, 25);
				EnsureColumnAtPosition(columnDescriptors, HasLabel1Key, 2, 25);
				EnsureColumnAtPosition(columnDescriptors, "ID", 3, 100);

				ApplyColumnDescriptors(columns, columnDescriptors);
			}
			else
			{
				SetupDefaultColumns(columns);
			}

			// Runs on both paths, after positions and widths are set.
			ApplyColumnVisibilityAndEditors(columns);
			RestoreSortingAndGrouping(columns, columnDescriptors);
		}

		/// <summary>
		/// Moves or inserts a descriptor so the key sits at the given index. An entry already at
		/// that index keeps its width. One that is moved or newly added gets the passed width; for
		/// example, ID found at index 6 is removed and reinserted at 3 with width 100.
		/// </summary>
		private static void EnsureColumnAtPosition(ColumnDescriptorCollection columnDescriptors, string key, int position, int width)
		{
			if (columnDescriptors.Contains(key))
			{
				if (columnDescriptors.IndexOf(key) != position)
				{
					columnDescriptors.Remove(key);
					columnDescriptors.Insert(position, key, width);
				}
			}
			else
			{
				columnDescriptors.Insert(position, key, width);
			}
		}

		private static void ApplyColumnDescriptors(ColumnsCollection columns, ColumnDescriptorCollection columnDescriptors)
		{
			for (var i = 0; i < columnDescriptors.Count; i++)
			{
				var columnDescriptor = columnDescriptors[i];
				if (columns.Exists(columnDescriptor.Key))
				{
					// Descriptor index i becomes visible position i + 1. A descriptor whose column
					// is absent still uses up its position, which leaves a gap.
					columns[columnDescriptor.Key].Header.VisiblePosition = i + 1;
					columns[columnDescriptor.Key].Width = columnDescriptor.Width;

					// Only a descending indicator is applied; any other saved indicator leaves the
					// column's current indicator unchanged.
					if (columnDescriptor.SortIndicator == ColumnSortIndicator.Descending)
						columns[columnDescriptor.Key].SortIndicator = SortIndicator.Descending;
				}
			}
		}

		/// <summary>
		/// Applies a fixed default order and widths and records each applied column in the settings
		/// descriptors, so the collection is no longer empty afterwards.
		/// </summary>
		private static void SetupDefaultColumns(ColumnsCollection columns)
		{
			var sortDescriptors = new List<ColumnDescriptor>();
			sortDescriptors.Add(new ColumnDescriptor(HasAttachmentKey, 1, 25));
			sortDescriptors.Add(new ColumnDescriptor(HasLabel2Key, 2, 25));
			sortDescriptors.Add(new ColumnDescriptor(HasLabel1Key, 3, 25));
			sortDescriptors.Add(new ColumnDescriptor("ID", 4, 100));
			sortDescriptors.Add(new ColumnDescriptor("AuthorsOrEditorsOrOrganizations", 5, 220));
			sortDescriptors.Add(new ColumnDescriptor("YearResolved", 6, 80));
			sortDescriptors.Add(new ColumnDescriptor("Title", 7, 280));
			sortDescriptors.Add(new ColumnDescriptor("Subtitle", 8, 200));
			sortDescriptors.Add(new ColumnDescriptor("ReferenceType", 9, 90));
			sortDescriptors.Add(new ColumnDescriptor("Edition", 10, 100));
			sortDescriptors.Add(new ColumnDescriptor("PlaceOfPublication", 11, 120));
			sortDescriptors.Add(new ColumnDescriptor("Publishers", 12, 210));
			sortDescriptors.Add(new ColumnDescriptor("Isbn", 13, 120));
			sortDescriptors.Add(new ColumnDescriptor("Periodical", 14, 120));
			sortDescriptors.Add(new ColumnDescriptor("Doi", 15, 70));
			sortDescriptors.Add(new ColumnDescriptor("Volume", 16, 50));
			sortDescriptors.Add(new ColumnDescriptor("Number", 17, 50));
			sortDescriptors.Add(new ColumnDescriptor("Date", 18, 50));
			sortDescriptors.Add(new ColumnDescriptor("PageRange", 19, 50));
			var pos = 0;
			foreach (var descriptor in sortDescriptors)
			{
				if (columns.Exists(descriptor.Key))
				{
					// Positions come from a counter that advances only for columns the grid
					// actually has, so missing columns leave no gaps, and the descriptors' own
					// numbers are not used for placement.
					columns[descriptor.Key].Header.VisiblePosition = ++pos;
					columns[descriptor.Key].Width = descriptor.Width;
					Program.Settings.ReferenceGridForm.ColumnDescriptors.Add(descriptor.Key, descriptor.Width);
				}
			}
		}

		#endregion Methods
	}
}
