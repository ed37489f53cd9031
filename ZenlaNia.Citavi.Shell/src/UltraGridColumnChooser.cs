/*
 * Lets the user choose which columns of the first band of a given grid are shown, and in what
 * order. Reset reads that band into two lists. The left list holds all columns sorted by caption.
 * The right list holds the currently visible columns in their present order. Each list is bound to
 * one of the two grids through a display collection. The add, remove and move commands only change
 * the right-hand list (_selectedColumns); the source grid is left alone until OK writes positions
 * and Hidden flags back and closes the dialog. Columns whose special row is protected at the
 * beginning are never listed and never changed.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Citavi.Shell.Controls.Help;
using UltraGrid = ZenlaNia.Controls.UltraGrid;

namespace ZenlaNia.Citavi.Shell
{
   internal partial class UltraGridColumnChooser : ProjectShellForm
   {
      #region Fields

      /// <summary>
      /// Source grid whose first band is read by Reset and rewritten by okButton_Click.
      /// </summary>
      private UltraGrid _grid;
      /// <summary>
      /// Every column of the band except protected ones; it backs the left grid.
      /// </summary>
      private NotificationCollection<UltraGridColumn> _allColumns;
      /// <summary>
      /// The columns to be shown, in display order; it backs the right grid. AddColumns looks up
      /// rows in that grid right after changing this list, so it relies on the grid reflecting the
      /// change at once.
      /// </summary>
      private NotificationCollection<UltraGridColumn> _selectedColumns;
      /// <summary>
      /// Optional. Every use checks for null, and if present it supplies caption overrides and the
      /// protected-at-beginning flag.
      /// </summary>
      private UltraGridColumnChooserSpecialRowCollection _specialRows;

      private bool _dirty;

      #endregion

      #region Overrides

      protected override void OnLoad(EventArgs e)
      {
         // The designer gave RemoveColumn the Del shortcut; here it becomes Ctrl+Left and
         // RemoveColumn2 takes Del, so both keys reach RemoveColumns through PerformCommand.
         allColumnsToolbarsManager.Tools["AddColumn"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Right);
         selectedColumnsToolbarsManager.Tools["MoveColumnDown"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Down);
         selectedColumnsToolbarsManager.Tools["MoveColumnUp"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Up);
         selectedColumnsToolbarsManager.Tools["RemoveColumn"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Left);
         selectedColumnsToolbarsManager.Tools["RemoveColumn2"].SharedProps.Shortcut = Shortcut.Del;

         allColumnsGrid.DisplayLayout.Appearance.BorderColor      = KnownColors.DarkLineGray;
         selectedColumnsGrid.DisplayLayout.Appearance.BorderColor = KnownColors.DarkLineGray;

         // Both grids are filled before base.OnLoad runs.
         Reset();

         base.OnLoad(e);
      }

      #endregion
      #region Constructors

      /// <summary>
      /// Only stores its arguments; the column lists are built later in OnLoad, so the grid's
      /// columns are read when the dialog loads.
      /// </summary>
      public UltraGridColumnChooser(ProjectShellForm dialogOwner, UltraGrid grid, UltraGridColumnChooserSpecialRowCollection specialRows = null) : base(dialogOwner)
      {
         _grid = grid;
         _specialRows = specialRows;

         InitializeComponent();
      }

      #endregion

      #region Methods

      /// <summary>
      /// Copies the left grid's selected rows and maps each to its column. Only columns not already
      /// chosen are appended to the end of _selectedColumns. The right grid's selection is then
      /// rebuilt from all the rows that were picked, including ones already present. For example,
      /// picking A and B while B is already shown appends only A but highlights both.
      /// </summary>
      private void AddColumns()
      {
         if (allColumnsGrid.Selected.Rows.Count == 0) return;

         var selectedRows = new List<UltraGridRow>(allColumnsGrid.Selected.Rows.Count);

         foreach (UltraGridRow row in allColumnsGrid.Selected.Rows)
            selectedRows.Add(row);

         if (!selectedRows.Any()) return;

         var columnsToBeAdded = selectedRows.ConvertAll((row) => ((UltraGridColumnDisplayItem)row.ListObject).UltraGridColumn).FindAll((column) => !_selectedColumns.Contains(column));

         _dirty = columnsToBeAdded.Any();

         _selectedColumns.AddRange(columnsToBeAdded);

         selectedColumnsGrid.Selected.Rows.Clear();

         // select items in grid after selectedColumns is updated
         var highlightedRowsSelected = new List<UltraGridRow>(selectedRows.Count);
         selectedRows.ForEach((row) => highlightedRowsSelected.Add(selectedColumnsGrid.Rows.FirstOrDefault((selectedRow) => ((UltraGridColumnDisplayItem)selectedRow.ListObject).UltraGridColumn == ((UltraGridColumnDisplayItem)row.ListObject).UltraGridColumn)));
         selectedColumnsGrid.Selected.Rows.AddRange(highlightedRowsSelected.ToArray());

         // Scrolls to the row of the last picked column. The list is not empty, because the method
         // returned earlier when nothing was selected.
         selectedColumnsGrid.DisplayLayout.RowScrollRegions[0].ScrollRowIntoView(highlightedRowsSelected[highlightedRowsSelected.Count - 1]);

         // Re-enables the right grid, which Reset or RemoveColumns disable when it has no rows.
         if (selectedColumnsGrid.Rows.Count > 0 && !selectedColumnsGrid.Enabled)
         {
            selectedColumnsGrid.Enabled = true;
         }
      }

      /// <summary>
      /// Both grids get the new scheme before the form itself does.
      /// </summary>
      protected override void ChangeColorScheme(ColorScheme colorScheme)
      {
         allColumnsGrid.ChangeColorScheme(colorScheme);
         selectedColumnsGrid.ChangeColorScheme(colorScheme);

         base.ChangeColorScheme(colorScheme);
      }
      protected override void Dispose(bool disposing)
      {
         if (disposing)
         {
            if (components != null) { components.Dispose(); }
         }

         base.Dispose(disposing);
      }
      public override void Localize()
      {
         LocalizationSupport.LocalizeControls(this, allColumnsLabel, selectedColumnsLabel, cancelledButton, titleLabel, showButton, hideButton, okButton);

         base.Localize();
      }
      protected override void LocalizeToolbars()
      {
         selectedColumnsToolbarsManager.Tools["MoveColumnDown"].SharedProps.Caption = ZenlaNia.Resources.Tools.ReferenceGridColumnsForm_MoveColumnDown;
         selectedColumnsToolbarsManager.Tools["MoveColumnUp"].SharedProps.Caption = ZenlaNia.Resources.Tools.ReferenceGridColumnsForm_MoveColumnUp;
         // Clears the spring spacer's caption so it only takes up space.
         selectedColumnsToolbarsManager.Tools["Spacer"].SharedProps.Caption = String.Empty;

         base.LocalizeToolbars();
      }
      /// <summary>
      /// Returns a new list in the chosen order, so a caller cannot change the dialog's list
      /// through it.
      /// </summary>
      public List<UltraGridColumn> GetSelectedColumns()
      {
         return _selectedColumns.ToList();
      }
      /// <summary>
      /// Removes the columns behind the selected rows, then selects a neighbour. It starts at the
      /// active row's index, or the first selected row's index if no row is active, and walks down
      /// until a row exists. For example, with five rows, active index 4 and rows 3 and 4 removed,
      /// three rows remain; indexes 4 and 3 fail and row 2 is selected and activated.
      /// </summary>
      private void RemoveColumns()
      {
         if (selectedColumnsGrid.Selected.Rows.Count == 0) return;

         int activeRowIndex = selectedColumnsGrid.ActiveRow != null ? selectedColumnsGrid.ActiveRow.Index : selectedColumnsGrid.Selected.Rows[0].Index;
         var columnsToBeRemoved = UltraGridUtility.GetSourceItems<UltraGridColumn, UltraGridColumnDisplayItem>(selectedColumnsGrid.Selected.Rows);

         foreach (var column in columnsToBeRemoved)
            _selectedColumns.Remove(column);

         for (int index = activeRowIndex; index >= 0; index--)
         {
            if (selectedColumnsGrid.Rows.Count > index)
            {
               selectedColumnsGrid.Rows[index].Selected = true;
               selectedColumnsGrid.Rows[index].Activate();
               break;
            }
         }

         // With nothing left, focus moves to the left grid before the right one is disabled.
         if (!selectedColumnsGrid.Rows.Any())
         {
            allColumnsGrid.Focus();
            selectedColumnsGrid.Enabled = false;
         }
      }
      /// <summary>
      /// Rebuilds both lists from the source grid, discarding any unsaved edits, and rebinds the
      /// grids.
      /// </summary>
      private void Reset()
      {
         _allColumns      = new NotificationCollection<UltraGridColumn>();
         _selectedColumns = new NotificationCollection<UltraGridColumn>(false, false, false, true);

         var columns = _grid.DisplayLayout.Bands[0].Columns;
         UltraGridColumnChooserSpecialRow specialRow = null;

         foreach (UltraGridColumn column in columns)
         {
            if (_specialRows != null) specialRow = _specialRows.GetRow(column);
            // Protected columns are skipped entirely, so they never appear in either list.
            if (specialRow != null && specialRow.IsProtectedAtBeginning) continue;
            _allColumns.Add(column);

            // Hidden columns go only into the left list.
            if (!column.Hidden) _selectedColumns.Add(column);
         }

         // Sorts by caption, using the special row's caption when one exists and the header
         // caption otherwise.
         _allColumns.Sort((x, y) =>
         {
            var xSpecialRow = _specialRows == null ? null : _specialRows.GetRow(x);
            string xCaption = xSpecialRow == null ? x.Header.Caption : xSpecialRow.Caption;

            var ySpecialRow = _specialRows == null ? null : _specialRows.GetRow(y);
            string yCaption = ySpecialRow == null ? y.Header.Caption : ySpecialRow.Caption;

            return xCaption.CompareTo(yCaption);
         });

         // Reads the current order the same way okButton_Click writes it: by OriginX in column
         // layout, otherwise by VisiblePosition.
         switch (_grid.DisplayLayout.Bands[0].RowLayoutStyle)
         {
            case RowLayoutStyle.ColumnLayout:
               _selectedColumns.Sort((x, y) => x.RowLayoutColumnInfo.OriginX.CompareTo(y.RowLayoutColumnInfo.OriginX));
               break;
            default:
               _selectedColumns.Sort((x, y) => x.Header.VisiblePosition.CompareTo(y.Header.VisiblePosition));
               break;
         }

         allColumnsGrid.DataSource      = new UltraGridColumnDisplayCollection(allColumnsGrid, _allColumns, _specialRows);
         selectedColumnsGrid.DataSource = new UltraGridColumnDisplayCollection(selectedColumnsGrid, _selectedColumns, _specialRows);

         if (selectedColumnsGrid.Rows.Count >= 1)
         {
            selectedColumnsGrid.Enabled     = true;
            selectedColumnsGrid.ActiveRow   = selectedColumnsGrid.Rows[0];
            selectedColumnsGrid.ActiveRow.Selected = true;
         }
         else
         {
            selectedColumnsGrid.Enabled = false;
         }

         // Starts with focus on the left grid and its first row selected.
         if (allColumnsGrid.Rows.Count >= 1)
         {
            allColumnsGrid.ActiveRow     = allColumnsGrid.Rows[0];
            allColumnsGrid.ActiveRow.Selected = true;
            allColumnsGrid.Select();
            allColumnsGrid.Focus();
         }
      }
      /// <summary>
      /// Each arrow button is enabled only while its grid has a selection. A failure is logged to
      /// telemetry, and base.UpdateGui still runs.
      /// </summary>
      protected override void UpdateGui()
      {
         try
         {
            showButton.Enabled = allColumnsGrid.Selected.Rows.Count != 0;
            hideButton.Enabled = selectedColumnsGrid.Selected.Rows.Count != 0;
         }
         catch (Exception ex)
         {
            Telemetry.TrackException(ex);
         }

         base.UpdateGui();
      }
      protected override void UpdateToolbars()
      {
         // Moving is disabled when the selection includes the edge row it would push past. Because
         // the selection count is checked first, Rows[Count - 1] is only read when rows exist.
         selectedColumnsToolbarsManager.Tools["MoveColumnDown"].SharedProps.Enabled = selectedColumnsGrid.Selected.Rows.Count != 0 && !selectedColumnsGrid.Selected.Rows.Contains(selectedColumnsGrid.Rows[selectedColumnsGrid.Rows.Count -1]);
         selectedColumnsToolbarsManager.Tools["MoveColumnUp"].SharedProps.Enabled   = selectedColumnsGrid.Selected.Rows.Count != 0 && !selectedColumnsGrid.Selected.Rows.Contains(selectedColumnsGrid.Rows[0]);
         
         base.UpdateToolbars();
      }
      protected override void PerformCommand(string key, ToolBase tool, ListToolItem listToolItem, object tag)
      {
         try
         {
            switch (key)
            {
               case "AddColumn":
                  // Acts only while the left grid has focus, so the Ctrl+Right shortcut does
                  // nothing elsewhere.
                  if (allColumnsGrid.Focused) AddColumns();
                  break;
               case "MoveColumnDown":
                  {
                     // Selected columns are gathered in visible order and then reversed, so the
                     // lowest one moves first. Each target is looked up after the previous move.
                     // For example, with B and C selected in A, B, C, D, C is moved against D;
                     // then B's target is whatever follows B at that point.
                     if (selectedColumnsGrid.Selected.Rows.Count != 0 && !selectedColumnsGrid.Selected.Rows.Contains(selectedColumnsGrid.Rows[selectedColumnsGrid.Rows.Count - 1]))
                     {
                        var selectedRows = new List<UltraGridRow>(selectedColumnsGrid.Selected.Rows.Count);
                        foreach (UltraGridRow row in selectedColumnsGrid.Selected.Rows) selectedRows.Add(row);
                        selectedRows.Sort((x, y) => x.VisibleIndex.CompareTo(y.VisibleIndex));

                        var selectedColumns = new List<UltraGridColumn>();
                        foreach(UltraGridRow row in selectedRows) selectedColumns.Add(((UltraGridColumnDisplayItem)row.ListObject).UltraGridColumn);
                        selectedColumns.Reverse();
                        foreach (var column in selectedColumns)
                        {
                           var columnBefore = _selectedColumns[_selectedColumns.IndexOf(column) + 1];
                           _selectedColumns.Move(column, columnBefore);
                        }


                        // After Reverse, selectedColumns[0] is the lowest moved column, so the
                        // view follows the leading edge of the move.
                        selectedColumnsGrid.DisplayLayout.RowScrollRegions[0].ScrollRowIntoView(selectedColumnsGrid.Rows.GetRowAtVisibleIndex(_selectedColumns.IndexOf(selectedColumns[0])));
                     }
                  }

                  break;
               case "MoveColumnUp":
                  {
                     if (selectedColumnsGrid.Selected.Rows.Count != 0 && !selectedColumnsGrid.Selected.Rows.Contains(selectedColumnsGrid.Rows[0]))
                     {
                        var selectedRows = new List<UltraGridRow>(selectedColumnsGrid.Selected.Rows.Count);
                        foreach (UltraGridRow row in selectedColumnsGrid.Selected.Rows) selectedRows.Add(row);
                        selectedRows.Sort((x, y) => x.VisibleIndex.CompareTo(y.VisibleIndex));

                        var selectedColumns = new List<UltraGridColumn>();
                        foreach (UltraGridRow row in selectedRows)
                        {
                           selectedColumns.Add(((UltraGridColumnDisplayItem)row.ListObject).UltraGridColumn);
                        }
                        // Here the columns are handled top-down. Each is passed the item two
                        // places above it, or null when it sits at index 1, as the existing note
                        // explains.
                        foreach (var column in selectedColumns)
                        {
                           var columnBefore = _selectedColumns.IndexOf(column) == 1 ? null :_selectedColumns[_selectedColumns.IndexOf(column) - 2]; // move item visually up, it yields -2.. -1 is by default one higher
                           _selectedColumns.Move(column, columnBefore);
                        }

                        // Scrolls to the topmost moved column, which leads when moving up.
                        selectedColumnsGrid.DisplayLayout.RowScrollRegions[0].ScrollRowIntoView(selectedColumnsGrid.Rows.GetRowAtVisibleIndex(_selectedColumns.IndexOf(selectedColumns[0])));
                     }
                  }
                  break;
               case "RemoveColumn":
               case "RemoveColumn2":
                  RemoveColumns();
                  break;
               case "SelectAll":
                  // Applies to the left grid when it has focus; otherwise it selects all rows of
                  // the right grid.
                  if (allColumnsGrid.Focused) allColumnsGrid.Selected.Rows.AddRange((UltraGridRow[])allColumnsGrid.Rows.All);
                  else selectedColumnsGrid.Selected.Rows.AddRange((UltraGridRow[])selectedColumnsGrid.Rows.All);

                  break;
               default:
                  // An unknown key is reported with a null exception, and base.PerformCommand is
                  // still called afterwards.
                  HandlePerformCommandException(null, key, tool, listToolItem);
                  break;
            }

            base.PerformCommand(key, tool, listToolItem, tag);
         }
         catch (Exception ex)
         {
             HandlePerformCommandException(ex, key, tool, listToolItem);
         }
      }
      private void addButton_Click(object sender, EventArgs e)
      {
         AddColumns();
      }
      private void grid_MouseDoubleClick(object sender, MouseEventArgs e)
      {
         var grid = sender as UltraGrid;

         // Double-clicks outside any row are ignored. A double-click on a row adds from the left
         // grid or removes from the right grid.
         if (grid.GetRowFromPoint(e.Location) == null) return;

         if (grid == allColumnsGrid) AddColumns();
         else if (grid == selectedColumnsGrid) RemoveColumns();
      }
      private void okButton_Click(object sender, EventArgs e)
      {
         try
         {
            // Painting of the source grid is suspended for the whole write-back. The finally block
            // resumes it even if an assignment throws, in which case Close is not reached.
            _grid.BeginUpdate();
            // extract specialRows which are already inserted at the beginning
            List<UltraGridColumnChooserSpecialRow> specialRowsInserted = _specialRows == null ? new List<UltraGridColumnChooserSpecialRow>() : _specialRows.FindAll((UltraGridColumnChooserSpecialRow item) => item.IsProtectedAtBeginning);
            switch (_grid.DisplayLayout.Bands[0].RowLayoutStyle)
            {
               case RowLayoutStyle.ColumnLayout:
                  // Chosen columns are laid out left to right after the protected ones. For
                  // example, one protected column with SpanX 2, followed by chosen spans 1 and 3,
                  // gives OriginX values 2 and 3.
                  int originX = 0;
                  foreach (UltraGridColumnChooserSpecialRow specialRow in specialRowsInserted)
                  {
                     UltraGridColumn column = _grid.DisplayLayout.Bands[0].Columns[specialRow.Key];
                     originX += column.RowLayoutColumnInfo.SpanX;
                  }
                  foreach (var column in _selectedColumns)
                  {
                     column.RowLayoutColumnInfo.OriginX = originX;
                     originX += column.RowLayoutColumnInfo.SpanX;
                  }
                  break;
               default:
                  for (int i = 0; i < _selectedColumns.Count; i++)
                  {
                     // For example, with one protected column the chosen columns get positions 2,
                     // 3, 4 and so on.
                     _selectedColumns[i].Header.VisiblePosition = specialRowsInserted.Count + i + 1; // positions after the protected special rows
                  }
                  break;
            }
            // Every column that is not protected is hidden unless it was chosen; protected columns
            // keep their current Hidden state.
            foreach (var column in _grid.DisplayLayout.Bands[0].Columns)
            {
               UltraGridColumnChooserSpecialRow specialRow = _specialRows == null ? null : _specialRows.GetRow(column);
               if (specialRow != null && specialRow.IsProtectedAtBeginning) continue;
               column.Hidden = !_selectedColumns.Contains(column);
            }
         }
         finally
         {
            _grid.EndUpdate();
         }
         Close();
      }

      private void removeButton_Click(object sender, EventArgs e)
      {
         RemoveColumns();
      }

      #endregion
   }
}
