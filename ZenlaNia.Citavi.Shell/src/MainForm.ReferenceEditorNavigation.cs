/*
 * Keeps the reference editor's filter panels in step with the current filter set whenever that set
 * changes, and then reapplies the filter to the reference list. For each structural change, the
 * handler looks at the first filter, its Invert flag and the active filter tab. From these it
 * picks which panel control should show the selection and be the tab stop, selects the matching
 * tree node or grid row there, and clears the selection in the other control on that tab. Every
 * panel update runs with EventsSuspended set, and the flag is restored to its previous value
 * afterwards. After that the display collection is refiltered, the filter bar is redrawn, the
 * navigation grid reselects the active reference or falls back to the first visible row, and the
 * status bar is updated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Controls;
#nullable enable
namespace ZenlaNia.Citavi.Shell
{
    public partial class MainForm : ISupportReferenceSelection
    {
        /// <summary>
        /// Handles every change to _referenceEditorFilterSet. The panel branches are tested in
        /// order and only the first match runs. Only Filters[0] decides which panel is
        /// synchronised, so a second or later filter never changes which tree node or grid row is
        /// selected here. A change confined to a filter's Description only redraws the filter bar.
        /// Every other change re-syncs the panels, refilters, reselects and updates the status bar.
        /// </summary>
        private void referenceEditorFilters_CollectionChanged(object sender, ZenlaNia.Collections.CollectionChangedEventArgs<ReferenceFilter> e)
        {
            // Logs the full filter set with Information severity before any branching, so the
            // trace records the state that triggered the handler, including Description-only
            // changes.
            Telemetry.TrackTrace("ReferenceEditorFilters have changed", SeverityLevel.Information, ("MainForm._referenceEditorFilterSet now contains", _referenceEditorFilterSet));
            // Project is required because the panel branches read and change its
            // ReferencesWithNoCategory, ReferencesWithNoKeyword and ReferencesWithNoGroup
            // collections.
            if (Project is null)
                throw new NullReferenceException("Project must not be null");
            // A property change whose trigger is Description only affects the text shown in the
            // filter bar. This path skips panel selection, RefreshFilter, navigation-grid
            // reselection and the status bar update entirely.
            if (e.ChangeType == ZenlaNia.Collections.CollectionChangeType.PropertyChanged && e.FirstRecordTriggerProperty == ReferenceFilterPropertyDescriptor.Description)
                UpdateReferenceEditorFilterBar();
            else
            {
                // Panel synchronisation is skipped until the filter tabs are initialized. Before
                // that, execution goes straight to the refilter and reselection steps below.
                if (_referenceEditorFilterTabsInitialized)
                {
                    // All three tracking resumes run on every structural change, before any branch
                    // is chosen, whichever tab or filter type is involved.
                    Project.ResumeTrackingOfReferencesWithNoCategory();
                    Project.ResumeTrackingOfReferencesWithNoKeyword();
                    Project.ResumeTrackingOfReferencesWithNoGroup();
                    // Case: the first filter is a non-inverted "no category" filter while the
                    // Categories tab is active. An inverted one, or the same filter seen from
                    // another tab, falls through to the final else branch.
                    if (_referenceEditorFilterSet.Filters.Any() &&
                               _referenceEditorFilterSet.Filters[0].FilterTypeInternal == ReferenceFilterTypeInternal.ReferencesWithNoCategory &&
                               !_referenceEditorFilterSet.Filters[0].Invert &&
                               ActiveReferenceEditorFilterTab == ReferenceEditorFilterTab.Categories)
                    {
                        // The previous EventsSuspended value is saved and restored in finally,
                        // rather than reset to false. This keeps suspension in force when the
                        // handler runs while events are already suspended, and it survives an
                        // exception from the control calls.
                        var eventsSuspendedBackup = EventsSuspended;
                        try
                        {
                            EventsSuspended = true;
                            // Exactly one of the eight panel controls gets TabStop true in each
                            // branch: the one that holds the selection for the current filter.
                            // Here that is the category top tree.
                            referenceEditorCategoriesTopTree.TabStop = true;
                            referenceEditorCategoriesEditor.TabStop = false;
                            referenceEditorKeywordsTopGrid.TabStop = false;
                            referenceEditorKeywordsGrid.TabStop = false;
                            referenceEditorGroupsTopGrid.TabStop = false;
                            referenceEditorGroupsGrid.TabStop = false;
                            referenceEditorImportGroupsTopGrid.TabStop = false;
                            referenceEditorImportGroupsGrid.TabStop = false;
                            // Clears the category editor's selection so that the "NoCategory" node
                            // in the top tree is the only visible selection on the Categories tab.
                            if (referenceEditorCategoriesEditor.SelectedCategories.Any())
                                referenceEditorCategoriesEditor.SelectedCategories.Clear();
                            // The top tree node is looked up by its key.
                            var targetNode = referenceEditorCategoriesTopTree.Nodes["NoCategory"];
                            // Selection is rewritten only when it differs from the wanted state:
                            // the target is the active node and is the single selected node. When
                            // the state already matches, no control calls are made.
                            if (referenceEditorCategoriesTopTree.ActiveNode != targetNode || referenceEditorCategoriesTopTree.SelectedNodes.Count != 1 || referenceEditorCategoriesTopTree.SelectedNodes[0] != targetNode)
                            {
                                referenceEditorCategoriesTopTree.SelectedNodes.Clear();
                                referenceEditorCategoriesTopTree.ActiveNode = targetNode;
                                // Clearing first, then activating, then selecting leaves exactly
                                // one selected node, the active one.
                                referenceEditorCategoriesTopTree.ActiveNode.Selected = true;
                            }
                            // Switches the no-category collection to AutoSort while its
                            // notifications are suspended, and only if AutoSort is not already on.
                            if (!Project.ReferencesWithNoCategory.AutoSort)
                            {
                                Project.ReferencesWithNoCategory.SuspendNotification();
                                Project.ReferencesWithNoCategory.AutoSort = true;
                                Project.ReferencesWithNoCategory.ResumeNotification(resort: false); // false so CollectionChanged event doesn't cause loops.
                            }
                        }
                        finally
                        {
                            EventsSuspended = eventsSuspendedBackup;
                        }
                    }
                    else if (_referenceEditorFilterSet.Filters.Any() &&
                             _referenceEditorFilterSet.Filters[0].FilterTypeInternal == ReferenceFilterTypeInternal.ReferencesWithNoKeyword &&
                             !_referenceEditorFilterSet.Filters[0].Invert &&
                             ActiveReferenceEditorFilterTab == ReferenceEditorFilterTab.Keywords)
                    {
                        // Case: a non-inverted "no keyword" filter on the Keywords tab. It follows
                        // the same pattern as the no-category case, but works with the keyword top
                        // grid and the keyword list grid.
                        var eventsSuspendedBackup = EventsSuspended;
                        try
                        {
                            EventsSuspended = true;
                            referenceEditorCategoriesTopTree.TabStop = false;
                            referenceEditorCategoriesEditor.TabStop = false;
                            // Only the keyword top grid, which holds the "no keyword" row, is a
                            // tab stop in this case.
                            referenceEditorKeywordsTopGrid.TabStop = true;
                            referenceEditorKeywordsGrid.TabStop = false;
                            referenceEditorGroupsTopGrid.TabStop = false;
                            referenceEditorGroupsGrid.TabStop = false;
                            referenceEditorImportGroupsTopGrid.TabStop = false;
                            referenceEditorImportGroupsGrid.TabStop = false;
                            // Deactivates and deselects any row in the keyword list grid so that
                            // the top grid's row is the only selection on the tab. ActiveRow is
                            // cleared before the selected rows.
                            if (referenceEditorKeywordsGrid.Selected.Rows.Count != 0 || referenceEditorKeywordsGrid.ActiveRow != null)
                            {
                                referenceEditorKeywordsGrid.ActiveRow = null;
                                referenceEditorKeywordsGrid.Selected.Rows.Clear();
                            }
                            // The "no keyword" entry is at Rows[1], while the default branch
                            // selects Rows[0] of this grid. The code therefore relies on the top
                            // grid having at least two rows; with fewer, the indexer throws.
                            var targetRow = referenceEditorKeywordsTopGrid.Rows[1]; // index 0 is no longer visibe
                            // As with the tree, the grid's selection is rewritten only when the
                            // target is not already the active row and the sole selected row.
                            if (referenceEditorKeywordsTopGrid.ActiveRow != targetRow || referenceEditorKeywordsTopGrid.Selected.Rows.Count != 1 || referenceEditorKeywordsTopGrid.Selected.Rows[0] != targetRow)
                            {
                                referenceEditorKeywordsTopGrid.Selected.Rows.Clear();
                                referenceEditorKeywordsTopGrid.ActiveRow = targetRow;
                                referenceEditorKeywordsTopGrid.ActiveRow.Selected = true;
                            }
                            // Turns on AutoSort for the no-keyword collection under suspended
                            // notification, with resort disabled, as in the no-category case.
                            if (!Project.ReferencesWithNoKeyword.AutoSort)
                            {
                                Project.ReferencesWithNoKeyword.SuspendNotification();
                                Project.ReferencesWithNoKeyword.AutoSort = true;
                                Project.ReferencesWithNoKeyword.ResumeNotification(resort: false);
                            }
                        }
                        finally
                        {
                            EventsSuspended = eventsSuspendedBackup;
                        }
                    }
                    else if (_referenceEditorFilterSet.Filters.Any() &&
                             _referenceEditorFilterSet.Filters[0].FilterTypeInternal == ReferenceFilterTypeInternal.ReferencesWithNoGroup &&
                             !_referenceEditorFilterSet.Filters[0].Invert &&
                             ActiveReferenceEditorFilterTab == ReferenceEditorFilterTab.Groups)
                    {
                        // Case: a non-inverted "no group" filter on the Groups tab. It mirrors the
                        // no-keyword case using the group top grid and group list grid.
                        var eventsSuspendedBackup = EventsSuspended;
                        try
                        {
                            EventsSuspended = true;
                            referenceEditorCategoriesTopTree.TabStop = false;
                            referenceEditorCategoriesEditor.TabStop = false;
                            referenceEditorKeywordsTopGrid.TabStop = false;
                            referenceEditorKeywordsGrid.TabStop = false;
                            referenceEditorGroupsTopGrid.TabStop = true;
                            referenceEditorGroupsGrid.TabStop = false;
                            referenceEditorImportGroupsTopGrid.TabStop = false;
                            referenceEditorImportGroupsGrid.TabStop = false;
                            // Clears the group list grid's active row and selection so that only
                            // the "no group" row in the top grid is selected.
                            if (referenceEditorGroupsGrid.Selected.Rows.Count != 0 || referenceEditorGroupsGrid.ActiveRow != null)
                            {
                                referenceEditorGroupsGrid.ActiveRow = null;
                                referenceEditorGroupsGrid.Selected.Rows.Clear();
                            }
                            // Like the keyword top grid, the "no group" row is read from Rows[1],
                            // so at least two rows are expected.
                            var targetRow = referenceEditorGroupsTopGrid.Rows[1]; // index 0 is no longer visibe
                            if (referenceEditorGroupsTopGrid.ActiveRow != targetRow || referenceEditorGroupsTopGrid.Selected.Rows.Count != 1 || referenceEditorGroupsTopGrid.Selected.Rows[0] != targetRow)
                            {
                                referenceEditorGroupsTopGrid.Selected.Rows.Clear();
                                referenceEditorGroupsTopGrid.ActiveRow = targetRow;
                                referenceEditorGroupsTopGrid.ActiveRow.Selected = true;
                            }
                            // AutoSort for the no-group collection is switched on only if it is
                            // off, under suspended notification, with resort disabled.
                            if (!Project.ReferencesWithNoGroup.AutoSort)
                            {
                                Project.ReferencesWithNoGroup.SuspendNotification();
                                Project.ReferencesWithNoGroup.AutoSort = true;
                                Project.ReferencesWithNoGroup.ResumeNotification(resort: false);
                            }
                        }
                        finally
                        {
                            EventsSuspended = eventsSuspendedBackup;
                        }
                    }
                    else if (_referenceEditorFilterSet.Filters.Any() &&
                             (_referenceEditorFilterSet.Filters[0].FilterTypeInternal == ReferenceFilterTypeInternal.Category ||
                              _referenceEditorFilterSet.Filters[0].FilterTypeInternal == ReferenceFilterTypeInternal.CategoryAndSubcategories) &&
                             !_referenceEditorFilterSet.Filters[0].Invert &&
                             ActiveReferenceEditorFilterTab == ReferenceEditorFilterTab.Categories)
                    {
                        // Case: a non-inverted Category or CategoryAndSubcategories filter on the
                        // Categories tab. Both types select the same single category in the
                        // category editor, so they are handled together.
                        var eventsSuspendedBackup = EventsSuspended;
                        try
                        {
                            EventsSuspended = true;
                            referenceEditorCategoriesTopTree.TabStop = false;
                            // The category editor, not the top tree, becomes the tab stop because
                            // it now holds the selection.
                            referenceEditorCategoriesEditor.TabStop = true;
                            referenceEditorKeywordsTopGrid.TabStop = false;
                            referenceEditorKeywordsGrid.TabStop = false;
                            referenceEditorGroupsTopGrid.TabStop = false;
                            referenceEditorGroupsGrid.TabStop = false;
                            referenceEditorImportGroupsTopGrid.TabStop = false;
                            referenceEditorImportGroupsGrid.TabStop = false;
                            // The top tree's "All" or "NoCategory" node is deactivated and
                            // deselected so that it does not compete with the editor's selection.
                            if (referenceEditorCategoriesTopTree.ActiveNode is not null || referenceEditorCategoriesTopTree.SelectedNodes.Count != 0)
                            {
                                referenceEditorCategoriesTopTree.SelectedNodes.Clear();
                                referenceEditorCategoriesTopTree.ActiveNode = null;
                            }
                            // Replaces the editor selection with a one-element list holding the
                            // filter's category, unless that category is already the only one
                            // selected. The null-forgiving operator relies on Category being set
                            // for these two filter types.
                            if (referenceEditorCategoriesEditor.SelectedCategories.Count != 1 || referenceEditorCategoriesEditor.SelectedCategories[0] != _referenceEditorFilterSet.Filters[0].Category)
                                referenceEditorCategoriesEditor.SelectedCategories.ReplaceBy(new List<Category>() { _referenceEditorFilterSet.Filters[0].Category! });
                        }
                        finally
                        {
                            EventsSuspended = eventsSuspendedBackup;
                        }
                    }
                    else if (_referenceEditorFilterSet.Filters.Any() &&
                             _referenceEditorFilterSet.Filters[0].FilterTypeInternal == ReferenceFilterTypeInternal.Keyword &&
                             !_referenceEditorFilterSet.Filters[0].Invert &&
                             ActiveReferenceEditorFilterTab == ReferenceEditorFilterTab.Keywords)
                    {
                        // Case: a non-inverted Keyword filter on the Keywords tab. The matching
                        // row in the keyword list grid is selected, and the top grid is cleared.
                        var eventsSuspendedBackup = EventsSuspended;
                        try
                        {
                            EventsSuspended = true;
                            referenceEditorCategoriesTopTree.TabStop = false;
                            referenceEditorCategoriesEditor.TabStop = false;
                            referenceEditorKeywordsTopGrid.TabStop = false;
                            referenceEditorKeywordsGrid.TabStop = true;
                            referenceEditorGroupsTopGrid.TabStop = false;
                            referenceEditorGroupsGrid.TabStop = false;
                            referenceEditorImportGroupsTopGrid.TabStop = false;
                            referenceEditorImportGroupsGrid.TabStop = false;
                            if (referenceEditorKeywordsTopGrid.ActiveRow is not null || referenceEditorKeywordsTopGrid.Selected.Rows.Count != 0)
                            {
                                referenceEditorKeywordsTopGrid.Selected.Rows.Clear();
                                referenceEditorKeywordsTopGrid.ActiveRow = null;
                            }
                            // Searches the grid's rows for the one whose source Keyword is the
                            // filter's Keyword. FirstOrDefault yields null when no row carries it.
                            var targetRow = referenceEditorKeywordsGrid.Rows.FirstOrDefault(item => item.GetSourceItem<Keyword, ReferenceEditorKeywordDisplayItem>() == _referenceEditorFilterSet.Filters[0].Keyword);
                            // When the keyword has no row, EventsSuspended is restored before the
                            // filter set is cleared, so the Clear runs under the caller's original
                            // setting. The return then skips RefreshFilter, the filter bar,
                            // reselection and the status bar for this call. The finally block
                            // still runs and restores the same value again.
                            if (targetRow is null)
                            {
                                EventsSuspended = eventsSuspendedBackup;
                                _referenceEditorFilterSet.Filters.Clear();
                                return;
                            }
                            // The found row is made the active and only selected row unless it
                            // already is.
                            if (referenceEditorKeywordsGrid.ActiveRow != targetRow || referenceEditorKeywordsGrid.Selected.Rows.Count != 1 || referenceEditorKeywordsGrid.Selected.Rows[0] != targetRow)
                            {
                                referenceEditorKeywordsGrid.Selected.Rows.Clear();
                                referenceEditorKeywordsGrid.ActiveRow = targetRow;
                                referenceEditorKeywordsGrid.ActiveRow.Selected = true;
                            }
                        }
                        finally
                        {
                            EventsSuspended = eventsSuspendedBackup;
                        }
                    }
                    else if (_referenceEditorFilterSet.Filters.Any() &&
                             _referenceEditorFilterSet.Filters[0].FilterTypeInternal == ReferenceFilterTypeInternal.Group &&
                             !_referenceEditorFilterSet.Filters[0].Invert &&
                             ActiveReferenceEditorFilterTab == ReferenceEditorFilterTab.Groups)
                    {
                        // Case: a non-inverted Group filter on the Groups tab. It matches the
                        // Keyword case, using the group list grid and the filter's Group.
                        var eventsSuspendedBackup = EventsSuspended;
                        try
                        {
                            EventsSuspended = true;
                            referenceEditorCategoriesTopTree.TabStop = false;
                            referenceEditorCategoriesEditor.TabStop = false;
                            referenceEditorKeywordsTopGrid.TabStop = false;
                            referenceEditorKeywordsGrid.TabStop = false;
                            referenceEditorGroupsTopGrid.TabStop = false;
                            referenceEditorGroupsGrid.TabStop = true;
                            referenceEditorImportGroupsTopGrid.TabStop = false;
                            referenceEditorImportGroupsGrid.TabStop = false;
                            if (referenceEditorGroupsTopGrid.ActiveRow is not null || referenceEditorGroupsTopGrid.Selected.Rows.Count != 0)
                            {
                                referenceEditorGroupsTopGrid.Selected.Rows.Clear();
                                referenceEditorGroupsTopGrid.ActiveRow = null;
                            }
                            // Finds the row whose source Group equals the filter's Group. A
                            // missing row leads to the same early clear-and-return as for
                            // keywords.
                            var targetRow = referenceEditorGroupsGrid.Rows.FirstOrDefault(item => item.GetSourceItem<Group, ReferenceEditorGroupDisplayItem>() == _referenceEditorFilterSet.Filters[0].Group);
                            if (targetRow is null)
                            {
                                // Restores suspension before clearing the filter set and leaving,
                                // as in the keyword case. The remaining refresh steps are not run
                                // in this call.
                                EventsSuspended = eventsSuspendedBackup;
                                _referenceEditorFilterSet.Filters.Clear();
                                return;
                            }
                            // Selects the matching group row only when the selection is not
                            // already exactly that row.
                            if (referenceEditorGroupsGrid.ActiveRow != targetRow || referenceEditorGroupsGrid.Selected.Rows.Count != 1 || referenceEditorGroupsGrid.Selected.Rows[0] != targetRow)
                            {
                                referenceEditorGroupsGrid.Selected.Rows.Clear();
                                referenceEditorGroupsGrid.ActiveRow = targetRow;
                                referenceEditorGroupsGrid.ActiveRow.Selected = true;
                            }
                        }
                        finally
                        {
                            EventsSuspended = eventsSuspendedBackup;
                        }
                    }
                    else if (_referenceEditorFilterSet.Filters.Any() &&
                             _referenceEditorFilterSet.Filters[0].FilterTypeInternal == ReferenceFilterTypeInternal.ImportGroup &&
                             !_referenceEditorFilterSet.Filters[0].Invert &&
                             ActiveReferenceEditorFilterTab == ReferenceEditorFilterTab.ImportGroups)
                    {
                        // Case: a non-inverted ImportGroup filter on the ImportGroups tab. There
                        // is no separate "no import group" case above, so this is the only
                        // specific import group branch.
                        var eventsSuspendedBackup = EventsSuspended;
                        try
                        {
                            EventsSuspended = true;
                            referenceEditorCategoriesTopTree.TabStop = false;
                            referenceEditorCategoriesEditor.TabStop = false;
                            referenceEditorKeywordsTopGrid.TabStop = false;
                            referenceEditorKeywordsGrid.TabStop = false;
                            referenceEditorGroupsTopGrid.TabStop = false;
                            referenceEditorGroupsGrid.TabStop = false;
                            referenceEditorImportGroupsTopGrid.TabStop = false;
                            referenceEditorImportGroupsGrid.TabStop = true;
                            // Deactivates and deselects the import group top grid so that only the
                            // list row is selected.
                            if (referenceEditorImportGroupsTopGrid.ActiveRow is not null || referenceEditorImportGroupsTopGrid.Selected.Rows.Count != 0)
                            {
                                referenceEditorImportGroupsTopGrid.Selected.Rows.Clear();
                                referenceEditorImportGroupsTopGrid.ActiveRow = null;
                            }
                            // Matches rows by their source ImportGroup against the filter's
                            // ImportGroup. A null result means the import group has no row in the
                            // grid.
                            var targetRow = referenceEditorImportGroupsGrid.Rows.FirstOrDefault(item => item.GetSourceItem<ImportGroup, ReferenceEditorImportGroupDisplayItem>() == _referenceEditorFilterSet.Filters[0].ImportGroup);
                            if (targetRow is null)
                            {
                                // Same early exit as for keywords and groups: suspension is
                                // restored, the filter set is cleared and the method returns
                                // before refiltering.
                                EventsSuspended = eventsSuspendedBackup;
                                _referenceEditorFilterSet.Filters.Clear();
                                return;
                            }
                            // The matched import group row becomes the active and only selected
                            // row, unless it already is.
                            if (referenceEditorImportGroupsGrid.ActiveRow != targetRow || referenceEditorImportGroupsGrid.Selected.Rows.Count != 1 || referenceEditorImportGroupsGrid.Selected.Rows[0] != targetRow)
                            {
                                referenceEditorImportGroupsGrid.Selected.Rows.Clear();
                                referenceEditorImportGroupsGrid.ActiveRow = targetRow;
                                referenceEditorImportGroupsGrid.ActiveRow.Selected = true;
                            }
                        }
                        finally
                        {
                            EventsSuspended = eventsSuspendedBackup;
                        }
                    }
                    else
                    {
                        // Fallback for an empty filter set, an inverted first filter, or a filter
                        // whose type does not belong to the active tab. For example, a Keyword
                        // filter while the Categories tab is active ends here and selects "All" in
                        // the category tree.
                        var eventsSuspendedBackup = EventsSuspended;
                        try
                        {
                            EventsSuspended = true;
                            // The switch has no default case, so any other tab value leaves every
                            // selection and TabStop as it was.
                            switch (ActiveReferenceEditorFilterTab)
                            {
                                case ReferenceEditorFilterTab.Categories:
                                    {
                                        // Clears the category editor's selection so that only the
                                        // top tree's "All" node is selected.
                                        if (referenceEditorCategoriesEditor.SelectedCategories.Any())
                                            referenceEditorCategoriesEditor.SelectedCategories.Clear();
                                        // "All" is the top-tree node for the unfiltered state, in
                                        // contrast to "NoCategory" used above.
                                        var targetNode = referenceEditorCategoriesTopTree.Nodes["All"];
                                        // The tree selection is rewritten only when "All" is not
                                        // already the active node and sole selection.
                                        if (referenceEditorCategoriesTopTree.ActiveNode != targetNode || referenceEditorCategoriesTopTree.SelectedNodes.Count != 1 || referenceEditorCategoriesTopTree.SelectedNodes[0] != targetNode)
                                        {
                                            referenceEditorCategoriesTopTree.SelectedNodes.Clear();
                                            referenceEditorCategoriesTopTree.ActiveNode = targetNode;
                                            referenceEditorCategoriesTopTree.ActiveNode.Selected = true;
                                        }
                                        // In this branch TabStops are set after the selection, not
                                        // before. This case and the Keywords and Groups cases
                                        // leave the two import group grids' TabStop unchanged.
                                        referenceEditorCategoriesTopTree.TabStop = true;
                                        referenceEditorCategoriesEditor.TabStop = false;
                                        referenceEditorKeywordsTopGrid.TabStop = false;
                                        referenceEditorKeywordsGrid.TabStop = false;
                                        referenceEditorGroupsTopGrid.TabStop = false;
                                        referenceEditorGroupsGrid.TabStop = false;
                                    }
                                    break;
                                case ReferenceEditorFilterTab.Keywords:
                                    {
                                        // Clears the keyword list grid so that the top grid's
                                        // first row is the only selection on the tab.
                                        if (referenceEditorKeywordsGrid.Selected.Rows.Count != 0 || referenceEditorKeywordsGrid.ActiveRow != null)
                                        {
                                            referenceEditorKeywordsGrid.ActiveRow = null;
                                            referenceEditorKeywordsGrid.Selected.Rows.Clear();
                                        }
                                        // Rows[0] of the keyword top grid is the unfiltered entry,
                                        // while Rows[1] is used for "no keyword".
                                        var targetRow = referenceEditorKeywordsTopGrid.Rows[0];
                                        if (referenceEditorKeywordsTopGrid.ActiveRow != targetRow || referenceEditorKeywordsTopGrid.Selected.Rows.Count != 1 || referenceEditorKeywordsTopGrid.Selected.Rows[0] != targetRow)
                                        {
                                            referenceEditorKeywordsTopGrid.Selected.Rows.Clear();
                                            referenceEditorKeywordsTopGrid.ActiveRow = targetRow;
                                            referenceEditorKeywordsTopGrid.ActiveRow.Selected = true;
                                        }
                                        referenceEditorCategoriesTopTree.TabStop = false;
                                        referenceEditorCategoriesEditor.TabStop = false;
                                        // The keyword top grid, which holds the selection, is the
                                        // tab stop for this case.
                                        referenceEditorKeywordsTopGrid.TabStop = true;
                                        referenceEditorKeywordsGrid.TabStop = false;
                                        referenceEditorGroupsTopGrid.TabStop = false;
                                        referenceEditorGroupsGrid.TabStop = false;
                                    }
                                    break;
                                case ReferenceEditorFilterTab.Groups:
                                    {
                                        // Deactivates and deselects the group list grid so that
                                        // only the top grid's first row stays selected.
                                        if (referenceEditorGroupsGrid.Selected.Rows.Count != 0 || referenceEditorGroupsGrid.ActiveRow != null)
                                        {
                                            referenceEditorGroupsGrid.ActiveRow = null;
                                            referenceEditorGroupsGrid.Selected.Rows.Clear();
                                        }
                                        // Rows[0] of the group top grid is the unfiltered entry,
                                        // next to Rows[1] for "no group".
                                        var targetRow = referenceEditorGroupsTopGrid.Rows[0];
                                        if (referenceEditorGroupsTopGrid.ActiveRow != targetRow || referenceEditorGroupsTopGrid.Selected.Rows.Count != 1 || referenceEditorGroupsTopGrid.Selected.Rows[0] != targetRow)
                                        {
                                            referenceEditorGroupsTopGrid.Selected.Rows.Clear();
                                            referenceEditorGroupsTopGrid.ActiveRow = targetRow;
                                            referenceEditorGroupsTopGrid.ActiveRow.Selected = true;
                                        }
                                        referenceEditorCategoriesTopTree.TabStop = false;
                                        referenceEditorCategoriesEditor.TabStop = false;
                                        referenceEditorKeywordsTopGrid.TabStop = false;
                                        referenceEditorKeywordsGrid.TabStop = false;
                                        // Only the group top grid is a tab stop. The import group
                                        // grids' TabStop are left as they were.
                                        referenceEditorGroupsTopGrid.TabStop = true;
                                        referenceEditorGroupsGrid.TabStop = false;
                                    }
                                    break;
                                case ReferenceEditorFilterTab.ImportGroups:
                                    {
                                        // Clears the import group list grid before selecting the
                                        // top grid's first row.
                                        if (referenceEditorImportGroupsGrid.Selected.Rows.Count != 0 || referenceEditorImportGroupsGrid.ActiveRow != null)
                                        {
                                            referenceEditorImportGroupsGrid.ActiveRow = null;
                                            referenceEditorImportGroupsGrid.Selected.Rows.Clear();
                                        }
                                        // Rows[0] of the import group top grid is selected as the
                                        // unfiltered entry.
                                        var targetRow = referenceEditorImportGroupsTopGrid.Rows[0];
                                        if (referenceEditorImportGroupsTopGrid.ActiveRow != targetRow || referenceEditorImportGroupsTopGrid.Selected.Rows.Count != 1 || referenceEditorImportGroupsTopGrid.Selected.Rows[0] != targetRow)
                                        {
                                            referenceEditorImportGroupsTopGrid.Selected.Rows.Clear();
                                            referenceEditorImportGroupsTopGrid.ActiveRow = targetRow;
                                            referenceEditorImportGroupsTopGrid.ActiveRow.Selected = true;
                                        }
                                        // This case sets the import group top grid as the tab stop
                                        // but does not touch the two group grids' TabStop.
                                        referenceEditorCategoriesTopTree.TabStop = false;
                                        referenceEditorCategoriesEditor.TabStop = false;
                                        referenceEditorKeywordsTopGrid.TabStop = false;
                                        referenceEditorKeywordsGrid.TabStop = false;
                                        referenceEditorImportGroupsTopGrid.TabStop = true;
                                        referenceEditorImportGroupsGrid.TabStop = false;
                                    }
                                    break;
                            }
                        }
                        finally
                        {
                            EventsSuspended = eventsSuspendedBackup;
                        }
                    }
                }
                // Logged for every structural change, whether or not the panel sync above ran.
                Telemetry.TrackTrace("ReferenceEditorFilters have changed");
                // Reapplies the current filter set to the reference display collection. The
                // navigation grid's visible rows are read only after this step, so the reselection
                // below sees the filtered result.
                _referenceEditorDisplayCollection.RefreshFilter();
                // The filter bar is redrawn after refiltering so that it shows the set that was
                // just applied.
                UpdateReferenceEditorFilterBar();
                // With no visible rows, the navigation grid's selection and active row are left
                // alone, and only the status bar is updated.
                if (referenceEditorNavigationGrid.Rows.VisibleRowCount != 0)
                {
                    // Looks up the grid row for the currently active reference, if there is one.
                    // The row may exist but be hidden by the new filter.
                    UltraGridRow? activeRow = null;
                    if (_activeReference is not null)
                    {
                        activeRow = referenceEditorNavigationGrid.Rows.GetRowWithListObject<Reference, ReferenceNavigationGridDisplayItem>(_activeReference);
                    }
                    // When _suppressSelectionOnFilterChange is set, the grid keeps its previous
                    // selection and active row. The status bar update still follows.
                    if (!_suppressSelectionOnFilterChange)
                    {
                        // The grid's events are switched off only while clearing the selection, so
                        // the intermediate empty selection raises no selection events. The
                        // previous value is restored in finally.
                        var allEventsEnabledBackup = referenceEditorNavigationGrid.EventManager.AllEventsEnabled;
                        try
                        {
                            referenceEditorNavigationGrid.EventManager.AllEventsEnabled = false;
                            referenceEditorNavigationGrid.Selected.Rows.Clear();
                        }
                        finally
                        {
                            referenceEditorNavigationGrid.EventManager.AllEventsEnabled = allEventsEnabledBackup;
                        }
                        // Falls back to the first visible row when the active reference has no row
                        // or the filter hid it. For example, with references A, B and C and a
                        // filter hiding A while A was active, B at visible index 0 becomes active
                        // and selected.
                        if (activeRow is null || activeRow.Hidden)
                        { 
                            referenceEditorNavigationGrid.ActiveRow = referenceEditorNavigationGrid.Rows.GetRowAtVisibleIndex(0);
                            // GetRowAtVisibleIndex can return null, so the row is selected only if
                            // it is present.
                            if (referenceEditorNavigationGrid.ActiveRow is not null)
                                referenceEditorNavigationGrid.ActiveRow.Selected = true;
                        }
                        else
                        {
                            // The active reference is still visible, so its row is reactivated and
                            // selected. Events are enabled again at this point, so this selection
                            // is reported normally.
                            activeRow.Activate();
                            activeRow.Selected = true;
                        }
                    }
                }
                // The status bar is refreshed after every structural change that reaches this
                // point, including when selection was suppressed or no rows are visible.
                UpdateStatusBar();
            }
        }
    }
}
