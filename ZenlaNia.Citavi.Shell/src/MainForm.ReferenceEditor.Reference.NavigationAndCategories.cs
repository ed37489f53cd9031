/*
 * This part of MainForm links the reference navigation grid to the filter tabs of the reference
 * editor. Grid rows are mapped back to their Reference, Group, ImportGroup or Keyword objects
 * through UltraGridUtility to answer "filtered" and "selected" queries. Selections in the category
 * editor and the category top tree are turned into filters on _referenceEditorFilterSet.
 * Drag-and-drop onto the top tree clears the categories of the dragged references, and category
 * drag moves bracket their work with paired Starts/Finished handlers that share saved grid and
 * preview state. The remaining handlers route mouse and focus events of the URI locations repeater
 * to help, context menu, preview and location form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using ZenlaNia.Citavi.Shell.Controls.Preview;
using ZenlaNia.Citavi.Shell.Controls.Editors;
using ZenlaNia.Citavi.Shell.Controls.SmartRepeaters;
using ZenlaNia.Citavi.Shell.Controls.Help;

namespace ZenlaNia.Citavi.Shell;

/// <summary>
/// A form that displays and manages Citavi projects with reference management.
/// </summary>
public partial class MainForm : ZenlaNia.Citavi.Shell.ProjectShellForm, ISupportReferenceSelection
{
    #region Properties
    /// <summary>
    /// Delegates to the grid's own count of visible rows; nothing is cached here.
    /// </summary>
    internal int VisibleRowCount
    { get { return referenceEditorNavigationGrid.Rows.VisibleRowCount; } }

    /// <summary>
    /// Gets the <see cref="ZenlaNia.Citavi.ReferenceFilterSet"/> of the active <see cref="ZenlaNia.Citavi.Shell.ReferenceEditorFilterTab"/>.
    /// </summary>
    public ReferenceFilterSet ReferenceEditorFilterSet
    {
        // Within this part the field is never reassigned; the category handlers below change its
        // Filters collection in place.
        get { return _referenceEditorFilterSet; }
    }
    #endregion

    #region Methods

    #region Reference Navigation
    /// <summary>
    /// Refreshes the reference navigation.
    /// </summary>
    public void RefreshReferenceNavigationGrid() => _referenceEditorDisplayCollection?.ResetBindings();

    /// <summary>
    /// Refreshes the reference navigation grid for the specified project if any of the project's main forms are available.
    /// </summary>
    /// <param name="project">The project.</param>
    public static void RefreshReferenceNavigationGridForProject(Project project)
    {
        // Returns silently for a null project or when no shell is found for it; otherwise every
        // main form of that shell refreshes its own grid, so all windows on one project stay in
        // step.
        if (project is null)
            return;

        ProjectShell projectShell = ProjectShell.GetShell(project);

        if (projectShell is null)
            return;

        foreach (MainForm mainForm in projectShell.MainForms)
            mainForm.RefreshReferenceNavigationGrid();
    }

    /// <summary>
    /// Reloads only the one row bound to the reference, which is cheaper than resetting the
    /// bindings; it does nothing when the collection is missing or the reference has no row in the
    /// grid.
    /// </summary>
    private void RefreshReferenceNavigationGridRow(Reference reference)
    {
        if (reference is null || _referenceEditorDisplayCollection is null)
            return;

        UltraGridRow row = ZenlaNia.Controls.UltraGridUtility.GetRowWithListObject<Reference, ReferenceNavigationGridDisplayItem>(referenceEditorNavigationGrid.Rows, reference);

        if (row is null)
            return;

        row.Refresh(RefreshRow.ReloadData);
    }

    /// <summary>
    /// Gets the filtered references.
    /// </summary>
    public List<Reference> GetFilteredReferences()
    {
        // With no active filters, the result comes straight from the project, so its order follows
        // Project.References rather than the grid rows.
        if (_referenceEditorFilterSet.IsEmpty)
            return Project.References.ToList();
        else
        {
            // Otherwise walks the grid's rows, keeps those not hidden, maps each to its source
            // Reference and drops rows that yield null; the result keeps row order.
            return referenceEditorNavigationGrid.Rows
                                                .Where(row => row.Hidden == false)
                                                .Select(row => new { row, reference = ZenlaNia.Controls.UltraGridUtility.GetSourceItem<Reference, ReferenceNavigationGridDisplayItem>(row) })
                                                .Where(a => a.reference is not null)
                                                .Select(a => a.reference)
                                                .ToList();
        }
    }

    /// <summary>
    /// Gets the selected references.
    /// </summary>
    public List<Reference> GetSelectedReferences()

    {
        // Maps every selected row to its Reference, so the list follows the grid's selection
        // rather than the active row.
        return ZenlaNia.Controls.UltraGridUtility.GetSourceItems<Reference, ReferenceNavigationGridDisplayItem>(referenceEditorNavigationGrid.Selected.Rows);
    }
    #endregion

    #region ReferenceEditorFilter
        /// <summary>
    /// Gets the selected item in the <paramref name="referenceEditorCategoriesEditor"/>.
    /// </summary>
    /// <returns>The first selected Category object or null if no category is selected.</returns>
    public Category GetSelectedReferenceEditorCategory()
    {
        // Returns null until the filter tabs are initialized; when several categories are
        // selected, only the first one is returned.
        if (!_referenceEditorFilterTabsInitialized || !referenceEditorCategoriesEditor.SelectedCategories.Any())
            return null;

        return referenceEditorCategoriesEditor.SelectedCategories[0];
    }

    /// <summary>
    /// Gets the selected group.
    /// </summary>
    /// <returns>The selected Group object or null if no group is selected.</returns>
    public Group GetSelectedReferenceEditorGroup()
    {
        // Same pattern as the category lookup: null before initialization or with no selection,
        // otherwise only the first selected row counts.
        if (!_referenceEditorFilterTabsInitialized || referenceEditorGroupsGrid.Selected.Rows.Count == 0)
            return null;

        return ZenlaNia.Controls.UltraGridUtility.GetSourceItem<Group, ReferenceEditorGroupDisplayItem>(referenceEditorGroupsGrid.Selected.Rows[0]);
    }

    /// <summary>
    /// Gets the selected import group in the <paramref name="referenceEditorImportGroupsGrid"/>.
    /// </summary>
    /// <returns>The selected ImportGroup object or null if no import group is selected.</returns>
    public ImportGroup GetSelectedReferenceEditorImportGroup()
    {
        // Only the first selected import group row is mapped back; any further selected rows are
        // ignored.
        if (!_referenceEditorFilterTabsInitialized || referenceEditorImportGroupsGrid.Selected.Rows.Count == 0)
            return null;

        return ZenlaNia.Controls.UltraGridUtility.GetSourceItem<ImportGroup, ReferenceEditorImportGroupDisplayItem>(referenceEditorImportGroupsGrid.Selected.Rows[0]);
    }

    /// <summary>
    /// Gets the selected keyword.
    /// </summary>
    /// <returns>The selected Keyword object or null if no keyword is selected.</returns>
    public Keyword GetSelectedReferenceEditorKeyword()
    {
        // Only the first selected keyword row is mapped back; any further selected rows are
        // ignored.
        if (!_referenceEditorFilterTabsInitialized || referenceEditorKeywordsGrid.Selected.Rows.Count == 0)
            return null;

        return ZenlaNia.Controls.UltraGridUtility.GetSourceItem<Keyword, ReferenceEditorKeywordDisplayItem>(referenceEditorKeywordsGrid.Selected.Rows[0]);
    }

    /// <summary>
    /// Removes entries from the recent references that are not in the project references anymore
    /// and removes duplicates from the recent references.
    /// </summary>
    private void RecentReferencesCleanup()
    {
        // Stale entries are removed first, then Distinct keeps the first occurrence of each item
        // in order; for example [A, B, A, C] with C deleted becomes [A, B, A] and then [A, B].
        _recentReferences.RemoveAll(item => !Project.References.Contains(item));
        // This assigns a new list instance, so code holding the previous list keeps the old
        // contents.
        _recentReferences = _recentReferences.Distinct().ToList();
    }

    /// <summary>
    /// Undoes the Starts handler using the values it saved, so it must run after that handler. Grid
    /// events go back to their earlier setting, and EndUpdate is called only if the grid was not
    /// already updating before the move.
    /// </summary>
    private void referenceEditorCategoryEditor_ReferencesDragDropMoveEffectFinished(object sender, EventArgs e)
    {
        referenceEditorNavigationGrid.EventManager.AllEventsEnabled = _referenceEditorCategoryEditor_DragDrop_GridEventsEnabled;

        if (!_referenceEditorCategoryEditor_DragDrop_GridIsUpdating)
            referenceEditorNavigationGrid.EndUpdate();

        if (!_referenceEditorCategoryEditor_DragDrop_PreviewEventsSuspended)
            PreviewControl.EventsSuspended = false;

        // After the move, the active row is re-read; if it now maps to a different reference,
        // setting ActiveReference updates the editor. With no active row, the preview is refreshed
        // directly instead.
        if (referenceEditorNavigationGrid.ActiveRow is not null)
        {
            Reference reference = ZenlaNia.Controls.UltraGridUtility.GetSourceItem<Reference, ReferenceNavigationGridDisplayItem>(referenceEditorNavigationGrid.ActiveRow);

            if (reference != _activeReference)
                ActiveReference = reference;
        }
        else
        {
            if (!_referenceEditorCategoryEditor_DragDrop_PreviewEventsSuspended)
                RefreshPreview();
        }
    }

    /// <summary>
    /// Records the grid's update and event state before the move, so the Finished handler restores
    /// exactly that state and does not pair a BeginUpdate it never made.
    /// </summary>
    private void referenceEditorCategoryEditor_ReferencesDragDropMoveEffectStarts(object sender, EventArgs e)
    {
        _referenceEditorCategoryEditor_DragDrop_GridIsUpdating = referenceEditorNavigationGrid.IsUpdating;
        _referenceEditorCategoryEditor_DragDrop_GridEventsEnabled = referenceEditorNavigationGrid.EventManager.AllEventsEnabled;
        _referenceEditorCategoryEditor_DragDrop_PreviewEventsSuspended = false;

        if (!_referenceEditorCategoryEditor_DragDrop_GridIsUpdating)
            referenceEditorNavigationGrid.BeginUpdate();

        // Grid events stay off while categories change on the moved references, so per-row
        // handlers do not fire during the move.
        referenceEditorNavigationGrid.EventManager.AllEventsEnabled = false;

        if (!_referenceEditorCategoryEditor_DragDrop_PreviewEventsSuspended)
            PreviewControl.EventsSuspended = true;
    }

    /// <summary>
    /// Merging a category into one of its own descendants is refused with a message, and nothing
    /// changes.
    /// </summary>
    private void referenceEditorCategoryEditor_MergeCategories(object sender, MergeCategoriesEventArgs e)
    {
        if (e.Source.IsAncestorOf(e.Target))
        {
            MessageBox.Show(this, ZenlaNia.Resources.Strings.MergeCategoriesForbiddenSourceIsAncestorOfTarget, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return;
        }

        // The confirmation is shown only while the warning setting is on. Cancel aborts the merge;
        // ticking "don't show again" switches the setting off for later merges.
        if (Program.Settings.Warnings.MergeCategoriesDragDrop)
        {
            using (CitaviMessageBox confirmationDialog = new(this))
            {
                confirmationDialog.Caption = ProductName;
                confirmationDialog.Description = string.Format(ZenlaNia.Resources.Strings.MergeCategories, e.Source.ToString(), e.Target.ToString());
                confirmationDialog.Icon = MessageBoxIcon.Asterisk;
                confirmationDialog.DontShowAgainCheckBox.Visible = true;

                if (confirmationDialog.ShowDialog(this) == DialogResult.Cancel)
                    return;

                if (confirmationDialog.DontShowAgainCheckBox.Checked)
                    Program.Settings.Warnings.MergeCategoriesDragDrop = false;
            }
        }

        if (e.Source is not null && e.Target is not null)
            e.Target.Merge(e.Source);
    }

    private void ReferenceEditorCatgoriesEditor_SelectedCategories_CollectionChanged(object sender, ZenlaNia.Collections.CollectionChangedEventArgs<Category> e)
    {
        // Ignored during a category range removal, while form events are suspended, or when the
        // Categories tab is not active, so selection changes made elsewhere do not overwrite the
        // filter.
        if (_removingCategoryRange || EventsSuspended || ActiveReferenceEditorFilterTab != ReferenceEditorFilterTab.Categories)
            return;

        // BeforeChange, AfterChange and Clear notifications are skipped; only the other change
        // types rebuild the filter.
        switch (e.ChangeType)
        {
            case ZenlaNia.Collections.CollectionChangeType.BeforeChange:
            case ZenlaNia.Collections.CollectionChangeType.AfterChange:
            case ZenlaNia.Collections.CollectionChangeType.Clear:
                break;

            default:
                // With no selected category the filters are cleared. Otherwise the whole filter
                // list is replaced by one category filter, so category filters never pile up.
                Category category = GetSelectedReferenceEditorCategory();

                if (category is null)
                {
                    _referenceEditorFilterSet.Filters.Clear();
                    return;
                }

                _referenceEditorFilterSet.Filters.ReplaceBy(new[] { new ReferenceFilter(category) });
                break;
        }
    }

    /// <summary>
    /// Acts only when exactly one node is selected. Keys are compared ordinally: "All" clears the
    /// filters, "NoCategory" installs the no-category filter, and any other key leaves the filter
    /// as it is.
    /// </summary>
    private void referenceEditorCategoriesTopTree_AfterSelect(object sender, SelectEventArgs e)
    {
        if (EventsSuspended || ActiveReferenceEditorFilterTab != ReferenceEditorFilterTab.Categories)
            return;

        if (referenceEditorCategoriesTopTree.SelectedNodes.Count == 1)
        {
            if (referenceEditorCategoriesTopTree.SelectedNodes[0].Key.Equals("All", StringComparison.Ordinal))
                _referenceEditorFilterSet.Filters.Clear();
            else if (referenceEditorCategoriesTopTree.SelectedNodes[0].Key.Equals("NoCategory", StringComparison.Ordinal))
                _referenceEditorFilterSet.Filters.ReplaceBy(new[] { new ReferenceFilter(ReferenceFilterType.ReferencesWithNoCategory) });
        }
    }

    /// <summary>
    /// A drop is accepted only for a ReferenceEditorDragDropBag from this same project, compared by
    /// ordinal key, that carries at least one selected row.
    /// </summary>
    private void referenceEditorCategoriesTopTree_DragDrop(object sender, DragEventArgs e)
    {
        if (!e.Data.GetDataPresent(typeof(ReferenceEditorDragDropBag)))
        {
            e.Effect = DragDropEffects.None;
            return;
        }

        ReferenceEditorDragDropBag bag = e.Data.GetData(typeof(ReferenceEditorDragDropBag)) as ReferenceEditorDragDropBag;

        if (bag is null || string.CompareOrdinal(bag.ProjectKey, this.Project.Key) != 0 || bag.SelectedRows is null || bag.SelectedRows.Count == 0)
        {
            e.Effect = DragDropEffects.None;
            return;
        }

        // DragEventArgs gives screen coordinates, so they are converted to tree client coordinates
        // before the node lookup.
        Point point = referenceEditorCategoriesTopTree.PointToClient(new Point(e.X, e.Y));
        UltraTreeNode node = referenceEditorCategoriesTopTree.GetNodeFromPoint(point);

        // The drop must land on a node other than the first, must not come from the no-category
        // list, and must carry references. After OK on the confirmation, whose default button is
        // Cancel, every dragged reference loses all its categories.
        if (node is not null && node.Index != 0 && !bag.SourceIsReferencesWithNoCategory && bag.References.Any())
        {
            e.Effect = DragDropEffects.Move;

            if (MessageBox.Show(this, ZenlaNia.Resources.Strings.DragOnNoCategoriesNode, ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) != DialogResult.OK)
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            // Saves the grid and preview state and suspends them around the bulk clear. The
            // finally block restores exactly that state even if the clear throws, and it refreshes
            // the preview only if this handler was the one that suspended it.
            bool gridIsUpdating = referenceEditorNavigationGrid.IsUpdating;
            bool gridEventsEnabled = referenceEditorNavigationGrid.EventManager.AllEventsEnabled;
            bool previewEventsSuspended = PreviewControl.EventsSuspended;
            try
            {
                if (!gridIsUpdating) referenceEditorNavigationGrid.BeginUpdate();
                referenceEditorNavigationGrid.EventManager.AllEventsEnabled = false;
                if (!previewEventsSuspended) PreviewControl.EventsSuspended = true;

                GenericProgressDialog.RunAction(this, () =>
                {
                    foreach (Reference reference in bag.References)
                        reference.Categories.Clear();
                });
            }
            finally
            {
                referenceEditorNavigationGrid.EventManager.AllEventsEnabled = gridEventsEnabled;
                if (!gridIsUpdating) referenceEditorNavigationGrid.EndUpdate();
                if (!previewEventsSuspended) PreviewControl.EventsSuspended = false;
                if (!previewEventsSuspended) RefreshPreview();
            }
        }
        else
        {
            e.Effect = DragDropEffects.None;
        }
    }

    /// <summary>
    /// Repeats the DragDrop tests, so the cursor feedback matches what a drop would do; no dialog
    /// is shown and nothing is changed here.
    /// </summary>
    private void referenceEditorCategoriesTopTree_DragOver(object sender, DragEventArgs e)
    {
        if (!e.Data.GetDataPresent(typeof(ReferenceEditorDragDropBag)))
        {
            e.Effect = DragDropEffects.None;
            return;
        }

        ReferenceEditorDragDropBag bag = e.Data.GetData(typeof(ReferenceEditorDragDropBag)) as ReferenceEditorDragDropBag;

        if (bag is null || string.CompareOrdinal(bag.ProjectKey, this.Project.Key) != 0 || bag.SelectedRows is null || bag.SelectedRows.Count == 0)
        {
            e.Effect = DragDropEffects.None;
            return;
        }

        Point point = referenceEditorCategoriesTopTree.PointToClient(new Point(e.X, e.Y));
        UltraTreeNode node = referenceEditorCategoriesTopTree.GetNodeFromPoint(point);

        if (node is not null && node.Index != 0 && !bag.SourceIsReferencesWithNoCategory && bag.References.Any())
            e.Effect = DragDropEffects.Move;
        else
            e.Effect = DragDropEffects.None;
    }

    /// <summary>
    /// A right-click makes the clicked node active and selects it if needed. An existing
    /// multi-selection that already contains the node stays intact.
    /// </summary>
    private void referenceEditorCategoriesTopTree_MouseDown(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Right)
        {
            UltraTreeNode node = referenceEditorCategoriesTopTree.GetNodeFromPoint(e.Location);

            if (node is not null)
            {
                referenceEditorCategoriesTopTree.ActiveNode = node;

                if (!referenceEditorCategoriesTopTree.SelectedNodes.Contains(node))
                {
                    node.Selected = true;
                }
            }
        }
    }
    #endregion

    private void uriLocationsSmartRepeater_Enter(object sender, EventArgs e)
    {
        // Shows the help text for the URL locations repeater when it gains focus.
        helpBox.ShowHelp(HelpContext.URLLocationsSmartRepeater);
    }

    private void uriLocationsSmartRepeater_MouseUp(object sender, MouseEventArgs e)
    {
        // Exceptions thrown while showing the popup are reported to telemetry and swallowed, so
        // the mouse event does not escape the handler.
        try
        {
            switch (e.Button)
            {
                case MouseButtons.Right:
                    ReferenceEditorUriLocationsTBM.ShowPopup("ReferenceEditorUriLocationsContextMenu");
                    break;
            }
        }
        catch (Exception ex)
        {
            ApplicationInsights.Telemetry.TrackException(ex);
        }
    }

    private void uriLocationsSmartRepeater_RowDoubleClick(object sender, SmartRepeaterRowMouseEventArgs<Location> e)
    {
        // Opens the location form for the Location bound to the double-clicked row.
        ProjectShell.ShowLocationForm(this, e.Row.ListItem);
    }

    private void uriLocationsSmartRepeater_RowMouseUp(object sender, SmartRepeaterRowMouseEventArgs<Location> e)
    {
        try
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                    // A left click matters only when the preview control exists and the Preview
                    // tab is active.
                    if (_previewControl is not null && ActiveRightPaneTab == RightPaneTab.Preview)
                    {
                        // If the clicked location is already previewed, the preview is forced only
                        // while one of the four entry-page types is shown; other preview types are
                        // left as they are. A different location always forces a location preview.
                        if (PreviewControl.ActiveLocation == e.Row.ListItem)
                        {
                            switch (PreviewControl.ActivePreviewType)
                            {
                                case PreviewType.FileEntryPage:
                                case PreviewType.ImageViewerEntryPage:
                                case PreviewType.MediaPlayerEntryPage:
                                case PreviewType.WindowsPreviewEntryPage:
                                    RefreshPreview(forceLocationPreview: true);
                                    break;
                            }
                        }
                        else
                        {
                            RefreshPreview(forceLocationPreview: true);
                        }
                    }

                    break;

                case MouseButtons.Right:
                    // Right-clicking a row opens the same context menu as right-clicking the
                    // repeater itself.
                    ReferenceEditorUriLocationsTBM.ShowPopup("ReferenceEditorUriLocationsContextMenu");
                    break;
            }
        }
        catch (Exception ex)
        {
            // Exceptions are reported to telemetry and swallowed, so a failed preview refresh or
            // popup does not escape the handler.
            ApplicationInsights.Telemetry.TrackException(ex);
        }
    }
    #endregion
}
