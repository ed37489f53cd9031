/*
 * Intercepts sort changes on the dialog's main grid so it can rewrite group-by requests and
 * rebuild the grouped display. MainGrid_BeforeSortChange detects a change of grouping, suspends
 * painting with BeginUpdate, and swaps each group-by column for a fan-out or mode replacement
 * column before the grid applies it. MainGrid_AfterSortChange then stores the resulting group-by
 * columns in _previousGroupByColumns for the next comparison, refreshes _displayCollection and
 * starts a one-shot timer. SortTimer_Tick rebinds, refreshes the group-by row captions and ends
 * the update begun earlier, so the _wasGroupByChange and _gridUpdateBegunOnBeforeSortChange flags
 * tie the three handlers together in that order.
 */
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Controls;
using ZenlaNia.Citavi.Shell;
using ZenlaNia.Controls;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Drawing;
using ZenlaNia.Logging;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Properties;
using System.ComponentModel.Design;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Citavi.Shell.AddOns.ExportToZip;


namespace ZenlaNia.Citavi.Shell.AddOns.ExportToZip
{
    public partial class ExportToZipDialog : ProjectShellForm
    {
        #region Event

        #region mainGrid

        void MainGrid_AfterSortChange(object sender, BandEventArgs e)
        {
            try
            {
                // Only MainGrid_BeforeSortChange sets this flag, so a plain column sort skips the
                // bookkeeping below.
                if (_wasGroupByChange)
                {
                    if (!mainGrid.DisplayLayout.Bands[0].HasSortedColumns || mainGrid.DisplayLayout.Bands[0].SortedColumns.Count == 0)
                    {
                        // With nothing sorted there is no grouping to compare against, so the next
                        // BeforeSortChange compares with null.
                        _previousGroupByColumns = null;
                    }
                    else
                    {
                        _previousGroupByColumns = new List<UltraGridColumn>();
                        // Only group-by entries are kept, because sort-only columns in the same
                        // collection don't count as grouping.
                        foreach (UltraGridColumn gridColumn in mainGrid.DisplayLayout.Bands[0].SortedColumns)
                        {
                            if (gridColumn.IsGroupByColumn) _previousGroupByColumns.Add(gridColumn);
                        }
                    }
                    _displayCollection?.Refresh(false);
                    // The flag is cleared before the timer starts, so the catch below ends the
                    // update only if the failure happened earlier in this block.
                    _wasGroupByChange = false;

                    // A Windows Forms timer with its default 100 ms interval ticks on the UI
                    // thread after this event has returned, which defers the rebinding to
                    // SortTimer_Tick. The tick handler stops and disposes the timer, so it fires
                    // once.
                    Timer sortTimer = new Timer();
                    sortTimer.Tick += SortTimer_Tick;
                    sortTimer.Start();
                }
                else
                {
                    // Plain sort changes need no deferred work, so the cursor is reset to default
                    // here instead of in the timer.
                    Cursor = Cursors.Default;
                }

                // Hotfix to prevent the exception of trying to access null or referenced fields
                foreach (UltraGridColumn gridColumn in mainGrid.DisplayLayout.Bands[0].SortedColumns)
                {
                    // The first sorted column that isn't a grouping and isn't one of the three
                    // flag columns becomes the scroll tip field. If none qualifies, the previous
                    // setting stays.
                    if (!gridColumn.IsGroupByColumn &&
                        !gridColumn.Key.Equals("HasAttachment", StringComparison.Ordinal) &&
                        !gridColumn.Key.Equals("HasLabel1", StringComparison.Ordinal) &&
                        !gridColumn.Key.Equals("HasLabel2", StringComparison.Ordinal))
                    {
                        mainGrid.DisplayLayout.Bands[0].ScrollTipField = gridColumn.Key;
                        break;
                    }
                }
                if (_wasGroupByChange) mainGrid.EndUpdate();
            }
            catch (Exception exception)
            {
                if (_wasGroupByChange)
                {
                    // The exception is kept in _exportException before it is rethrown, and
                    // EndUpdate keeps the grid from staying suspended.
                    _exportException = exception;
                    mainGrid.EndUpdate();
                }
                throw;
            }
        }

        void MainGrid_BeforeSortChange(object sender, BeforeSortChangeEventArgs e)
        {
            try
            {
                // Ordinary sorts return early, leaving e.SortedColumns untouched and
                // _wasGroupByChange false.
                if (!InfragisticsUtilities.IsGroupByChange(e.SortedColumns, _previousGroupByColumns)) return;

                _wasGroupByChange = true;

                // Prevent flickering of the apply of the group by modes one after another.
                if (!mainGrid.IsUpdating)
                {
                    // An update is begun only if none is in progress, and the flag records this so
                    // SortTimer_Tick ends exactly the update started here.
                    mainGrid.BeginUpdate();
                    _gridUpdateBegunOnBeforeSortChange = true;
                }

                // This will take the sorted columns and switch with if there is any fan out column mode or modes if there is any.
                var sortedColumns = new List<KeyValuePair<UltraGridColumn, bool>>();

                foreach (UltraGridColumn gridColumn in e.SortedColumns)
                {
                    if (gridColumn.IsGroupByColumn)
                    {
                        // The fan-out replacement wins over the mode replacement, and an empty or
                        // null result means there is no replacement of that kind.
                        string groupByFanOutReplacement = GetGroupByFanOutReplacement(gridColumn.Key);
                        string groupByModeReplacement = GetGroupByModeReplacement(gridColumn.Key);

                        if (!string.IsNullOrEmpty(groupByFanOutReplacement))
                        {
                            sortedColumns.Add(new KeyValuePair<UltraGridColumn, bool>(mainGrid.DisplayLayout.Bands[0].Columns[groupByFanOutReplacement], gridColumn.IsGroupByColumn));
                        }
                        else if (!string.IsNullOrEmpty(groupByModeReplacement))
                        {
                            sortedColumns.Add(new KeyValuePair<UltraGridColumn, bool>(mainGrid.DisplayLayout.Bands[0].Columns[groupByModeReplacement], gridColumn.IsGroupByColumn));
                        }
                        else
                        {
                            sortedColumns.Add(new KeyValuePair<UltraGridColumn, bool>(gridColumn, gridColumn.IsGroupByColumn));
                        }
                    }
                    else
                    {
                        // kvp.Value carries IsGroupByColumn, so sort-only columns stay sort-only
                        // when they are re-added.
                        sortedColumns.Add(new KeyValuePair<UltraGridColumn, bool>(gridColumn, gridColumn.IsGroupByColumn));
                    }
                }

                // The collection is rebuilt from scratch so the replacements take the place of the
                // chosen columns.
                e.SortedColumns.Clear();

                // Adding in the original order keeps the result matching it, so the
                // grid receives the same grouping and sorting sequence the user chose.
                for (var i = 0; i < sortedColumns.Count; i++)
                {
                    var kvp = sortedColumns[i];
                    // A fan-out or mode replacement can map two chosen columns to the same
                    // group-mode column, and only its first occurrence is added.
                    if (!e.SortedColumns.Exists(kvp.Key.Key))
                    {
                        // For example, grouping by two columns whose fan-out replacement is
                        // GroupByYear for both yields a single GroupByYear group, sorted
                        // descending.
                        switch (kvp.Key.Key)
                        {
                            // Those sortings are full enough to have itself in the descending order.
                            case "GroupByAccessDate":
                            case "GroupByDate":
                            case "GroupByDate2":
                            case "GroupByOriginalCheckedBy":
                            case "GroupByOriginalPublication":
                            case "GroupByYear":
                            case "GroupByYearResolved":
                                e.SortedColumns.Add(kvp.Key, descending: true, kvp.Value);
                                break;

                            default:
                                e.SortedColumns.Add(kvp.Key, descending: false, kvp.Value);
                                break;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                if (_wasGroupByChange)
                {
                    _exportException = exception;
                    mainGrid.EndUpdate();
                }
                throw;
            }
        }

        void SortTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                Timer sortTimer = sender as Timer;
                // The timer is stopped, unhooked and disposed first so the tick runs once even if
                // the code below throws.
                sortTimer.Stop();
                sortTimer.Tick -= SortTimer_Tick;
                sortTimer.Dispose();
                sortTimer = null;

                // We have to trigger the reset bines here because the refresh is executed due to the displayCollection.Refresh(false); call.
                // So the GardStablePropertiesCollection are ready. If we call this in the Layout_GroupByRowDescriptionNeeded it is not ready yet.
                _displayCollection?.ResetBindings();

                // Every group-by row in band 0 gets its description recomputed after rebinding,
                // and rows of other types are skipped.
                var enumerable = mainGrid.DisplayLayout.Bands[0].GetRowEnumerator(GridRowType.GroupByRow);
                foreach (UltraGridRow x in enumerable)
                {
                    if (!(x is UltraGridGroupByRow gridRow)) continue;
                    RefreshGroupByRowDescription(gridRow);
                }

                // An update begun elsewhere is left for that caller to end.
                if (_gridUpdateBegunOnBeforeSortChange)
                {
                    _gridUpdateBegunOnBeforeSortChange = false;
                    mainGrid.EndUpdate();
                }
            }
            catch (Exception exception)
            {
                // The exception is recorded in _exportException before it is rethrown.
                _exportException = exception;
                throw;
            }
        }

        #endregion


        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            // components holds designer-created components and is disposed only on explicit
            // disposal, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
