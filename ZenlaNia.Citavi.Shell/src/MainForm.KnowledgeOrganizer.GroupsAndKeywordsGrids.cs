/*
 * Handles input on the knowledge organizer side of the main form: three go-to editors that jump to
 * a group, a keyword or a knowledge item, and the group, top-group and keyword grids that filter
 * the knowledge item grid and accept dropped knowledge items. Selecting a row in a group or
 * keyword grid rewrites the shared _knowledgeOrganizerFilterSet, either clearing it or replacing
 * it with a single KnowledgeItemFilter. Drops carry a KnowledgeOrganizerDragDropBag. DragOver only
 * decides the cursor effect, while DragDrop repeats the same checks and changes group or keyword
 * membership. For moves, DragDrop also pauses the knowledge item grid and the preview until all
 * changes are applied. Each go-to editor builds a fresh dropdown form on initialize, opens or
 * closes it as the text changes, and on close selects the chosen row and returns focus.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell;

public partial class MainForm : ProjectShellForm
{
    /// <summary>
    /// Runs when the group go-to dropdown closes. An OK result with a chosen Group finds the grid
    /// row whose display item wraps that group, then makes it the active and selected row. If no
    /// row shows the group, a telemetry trace is recorded and nothing is selected. An OK result
    /// without a Group returns at once, before the grid gets focus.
    /// </summary>
    private void knowledgeOrganizerGroupsGoToEditor_CloseDropDownCustomForm(object sender, ZenlaNia.Controls.DropDownCustomFormClosingEventArgs e)
    {
        if (e.DropDownCustomForm.DialogResult == DialogResult.OK)
        {
            if (e.DropDownCustomForm is not GoToDropDownForm { SelectedGroup: Group group })
                return;

            try
            {
                // The wait cursor covers the linear row search, and the finally block restores the
                // default cursor even when the search returns early or throws.
                Cursor = Cursors.WaitCursor;

                // Rows are compared by Group reference, not by name, so two groups that share a
                // name cannot be confused. The first matching row wins.
                var row = knowledgeOrganizerGroupsGrid.Rows.Where(g => g.GetSourceItem<KnowledgeOrganizerGroupDisplayItem>()?.Group == group).FirstOrDefault();
                if (row == null)
                {
                    ZenlaNia.ApplicationInsights.Telemetry.TrackTrace("Row with Group not found: " + group.Name);
                    return;
                }
                // Setting ActiveRow gives the row the keyboard focus, and setting Selected
                // highlights it; both are needed for the row to be current and visibly chosen.
                knowledgeOrganizerGroupsGrid.ActiveRow = row;
                row.Selected = true;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        // This runs for every result except an OK that returned early, so cancelling the dropdown
        // also sends focus back to the group grid.
        knowledgeOrganizerGroupsGrid.Select();
    }

    /// <summary>
    /// Each opening creates a new dropdown form set to look up groups, and the close handler reads
    /// its SelectedGroup.
    /// </summary>
    private void knowledgeOrganizerGroupsGoToEditor_InitializeDropDownCustomForm(object sender, ZenlaNia.Controls.DropDownCustomFormInitializingEventArgs e) { var f = new GoToDropDownForm(this); f.GoToType = GoToType.Group; e.DropDownCustomForm = f; }
    /// <summary>
    /// Escape is handled only while the editor is empty, so once text is typed the key is left to
    /// the editor. When the left pane is collapsed, the navigation flyout is closed and focus goes
    /// to the knowledge item grid. Otherwise the group grid takes focus.
    /// </summary>
    private void knowledgeOrganizerGroupsGoToEditor_KeyDown(object sender, KeyEventArgs e)
    {
        if (!string.IsNullOrEmpty(knowledgeOrganizerGroupsGoToEditor.Text)) return;
        switch (e.KeyCode)
        {
            case Keys.Escape:
                e.Handled = true;
                {if (IsLeftPaneCollapsed){mainExplorerBar.CloseNavigationPaneFlyout();knowledgeOrganizerGrid.Focus();}else{knowledgeOrganizerGroupsGrid.Focus();}}
                break;
        }
}
    /// <summary>
    /// Keeps the dropdown in step with typing. Clearing the text closes it, and non-empty text
    /// opens it only when the editor reports it should act as a filter editor. In any other case
    /// the dropdown is left as it was.
    /// </summary>
    private void knowledgeOrganizerGroupsGoToEditor_UserInputChanged(object sender, EventArgs e)
    {
        if (string.IsNullOrEmpty(knowledgeOrganizerGroupsGoToEditor.Text))
            knowledgeOrganizerGroupsGoToEditor.DroppedDown = false;
        else if (knowledgeOrganizerGroupsGoToEditor.ShouldDropDownAsFilterEditor)
            knowledgeOrganizerGroupsGoToEditor.DroppedDown = true;
    }
    /// <summary>
    /// Follows the same flow as the group go-to close handler, but for keywords. A keyword with no
    /// matching row returns silently, without a trace.
    /// </summary>
    private void knowledgeOrganizerKeywordsGoToEditor_CloseDropDownCustomForm(object sender, ZenlaNia.Controls.DropDownCustomFormClosingEventArgs e)
    {
        if (e.DropDownCustomForm.DialogResult == DialogResult.OK)
        {
            if (e.DropDownCustomForm is not GoToDropDownForm { SelectedKeyword: Keyword keyword })
                return;

            try
            {
                Cursor = Cursors.WaitCursor;

                // Rows are matched by the keyword they show rather than by index, because keyword
                // rows need not follow project order.
                var row = knowledgeOrganizerKeywordsGrid.Rows.Where(r => r.GetSourceItem<Keyword, KnowledgeOrganizerKeywordDisplayItem>() == keyword).FirstOrDefault();
                if (row == null)
                    return;
                knowledgeOrganizerKeywordsGrid.ActiveRow = row;
                row.Selected = true;
            }
            finally
            {
                // The default cursor is restored here even when the search finds no row and
                // returns early.
                Cursor = Cursors.Default;
            }
        }

        // Both a cancelled dropdown and a completed selection end with focus on the keyword grid.
        knowledgeOrganizerKeywordsGrid.Select();
    }

    /// <summary>
    /// Each opening creates a new dropdown form set to look up keywords, and the close handler
    /// reads its SelectedKeyword.
    /// </summary>
    private void knowledgeOrganizerKeywordsGoToEditor_InitializeDropDownCustomForm(object sender, ZenlaNia.Controls.DropDownCustomFormInitializingEventArgs e) { var f = new GoToDropDownForm(this); f.GoToType = GoToType.Keyword; e.DropDownCustomForm = f; }
    /// <summary>
    /// Behaves like the group editor's Escape handling: it acts only on empty text. When the left
    /// pane is collapsed it closes the flyout and focuses the knowledge item grid; otherwise the
    /// keyword grid takes focus.
    /// </summary>
    private void knowledgeOrganizerKeywordsGoToEditor_KeyDown(object sender, KeyEventArgs e)
    {
        if (!string.IsNullOrEmpty(knowledgeOrganizerKeywordsGoToEditor.Text)) return;
        switch (e.KeyCode)
        {
            case Keys.Escape:
                e.Handled = true;
                {if (IsLeftPaneCollapsed){mainExplorerBar.CloseNavigationPaneFlyout();knowledgeOrganizerGrid.Focus();}else{knowledgeOrganizerKeywordsGrid.Focus();}}
                break;
        }
}
    private void knowledgeOrganizerKeywordsGoToEditor_UserInputChanged(object sender, EventArgs e)
    {
        if (string.IsNullOrEmpty(knowledgeOrganizerKeywordsGoToEditor.Text))
            knowledgeOrganizerKeywordsGoToEditor.DroppedDown = false;
        else if (knowledgeOrganizerKeywordsGoToEditor.ShouldDropDownAsFilterEditor)
            knowledgeOrganizerKeywordsGoToEditor.DroppedDown = true;
    }

    
    /// <summary>
    /// Handles the knowledge item go-to dropdown. Unlike the group and keyword handlers, an OK
    /// result selects the item in the main knowledge item grid through
    /// ActivateAndSelectRowWithListObject and focuses that grid. Any other result hands focus to
    /// ActiveControlResolved, or to the knowledge item grid when that is null. An OK result without
    /// a chosen item returns and leaves focus unchanged.
    /// </summary>
    private void knowledgeOrganizerGoToEditor_CloseDropDownCustomForm(object sender, ZenlaNia.Controls.DropDownCustomFormClosingEventArgs e)
    {
        if (e.DropDownCustomForm.DialogResult == DialogResult.OK)
        {
            if (e.DropDownCustomForm is not GoToKnowledgeItemDropDownForm { SelectedKnowledgeItem: not null } form)
                return;

            try
            {
                Cursor = Cursors.WaitCursor;

                var knowledgeItem = form.SelectedKnowledgeItem;
                knowledgeOrganizerGrid.ActivateAndSelectRowWithListObject<KnowledgeItem, KnowledgeOrganizerDisplayItem>(knowledgeItem);
                knowledgeOrganizerGrid.Focus();
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
        else
        {
            // ActiveControlResolved may be null, so the knowledge item grid serves as the fallback
            // and focus still lands on a control.
            var activeControl = ActiveControlResolved;
            if (activeControl == null)
                ActiveControl = knowledgeOrganizerGrid;
            else
                ActiveControl = activeControl;
        }
    }

    /// <summary>
    /// This editor uses its own dropdown form type, whose SelectedKnowledgeItem the close handler
    /// reads.
    /// </summary>
    private void knowledgeOrganizerGoToEditor_InitializeDropDownCustomForm(object sender, ZenlaNia.Controls.DropDownCustomFormInitializingEventArgs e) => e.DropDownCustomForm = new GoToKnowledgeItemDropDownForm(this);
    /// <summary>
    /// Escape on an empty editor returns focus the same way a cancelled dropdown does. With text
    /// present, the key is left to the editor.
    /// </summary>
    private void knowledgeOrganizerGoToEditor_KeyDown(object sender, KeyEventArgs e)
    {
        if (!string.IsNullOrEmpty(knowledgeOrganizerGoToEditor.Text)) return;
        switch (e.KeyCode)
        {
            case Keys.Escape:
                e.Handled = true;
                var activeControl = ActiveControlResolved;
                if (activeControl == null)
                    ActiveControl = knowledgeOrganizerGrid;
                else
                    ActiveControl = activeControl;
                break;
        }
    }

    private void knowledgeOrganizerGoToEditor_UserInputChanged(object sender, EventArgs e)
    {
        if (string.IsNullOrEmpty(knowledgeOrganizerGoToEditor.Text))
            knowledgeOrganizerGoToEditor.DroppedDown = false;
        else if (knowledgeOrganizerGoToEditor.ShouldDropDownAsFilterEditor)
            knowledgeOrganizerGoToEditor.DroppedDown = true;
    }

    #region KnowledgeOrganizerGroupsGrid Events

    /// <summary>
    /// Skipped while a range of groups is being removed, while form events are suspended, or when
    /// the Groups tab is not active. No selected group clears every filter. Otherwise the filter
    /// set is replaced by one filter for that group, which drops any filter set before.
    /// </summary>
    private void knowledgeOrganizerGroupsGrid_AfterSelectChange(object sender, Infragistics.Win.UltraWinGrid.AfterSelectChangeEventArgs e)
    {
        if (_removingGroupRange || EventsSuspended || ActiveKnowledgeOrganizerFilterTab != KnowledgeOrganizerFilterTab.Groups) return;

        var selectedGroup = this.GetSelectedKnowledgeOrganizerGroup();
        if (selectedGroup == null)
            _knowledgeOrganizerFilterSet.Filters.Clear();

        else
            _knowledgeOrganizerFilterSet.Filters.ReplaceBy(new[] { new KnowledgeItemFilter(selectedGroup) });
    }

    /// <summary>
    /// Row deletion started inside the grid is always cancelled without a prompt, so this grid
    /// never removes group rows by itself.
    /// </summary>
    void knowledgeOrganizerGroupsGrid_BeforeRowsDeleted(object sender, Infragistics.Win.UltraWinGrid.BeforeRowsDeletedEventArgs e)
    {
        e.DisplayPromptMsg = false;
        e.Cancel = true;
    }

    /// <summary>
    /// Applies a drop of knowledge items onto a group row. The bag must come from this project
    /// (ordinal key match) and hold at least one selected row. The target must be a group other
    /// than the one the items were dragged from; otherwise the effect is None. The effect depends
    /// on the source: all-items-except-subheadings copies, items-without-group moves, and a source
    /// group copies with Ctrl held and moves without it. Any other source is refused.
    /// </summary>
    void knowledgeOrganizerGroupsGrid_DragDrop(object sender, DragEventArgs e)
    {
        if (!e.Data.GetDataPresent(typeof(KnowledgeOrganizerDragDropBag))) return;

        if (e.Data.GetData(typeof(KnowledgeOrganizerDragDropBag)) is KnowledgeOrganizerDragDropBag dragDropBag &&
            dragDropBag != null &&
            string.CompareOrdinal(dragDropBag.ProjectKey, this.Project.Key) == 0 &&
            dragDropBag.SelectedRows != null &&
            dragDropBag.SelectedRows.Count > 0)
        {
            // First, test if mouse is over a valid row:
            var point = this.knowledgeOrganizerGroupsGrid.PointToClient(new Point(e.X, e.Y));
            // A null row means the pointer is over empty grid space, and the drop ends with effect
            // None.
            var row = this.knowledgeOrganizerGroupsGrid.GetRowFromPoint(point);
            if (row != null)
            {
                var group = row.GetSourceItem<Group, KnowledgeOrganizerGroupDisplayItem>();
                if (group != null && group != dragDropBag.SourceGroup)
                {
                    // Moving items out of the without-group node suspends that node's tracking,
                    // while the other sources resume it. The desktop alert below checks this state
                    // after a move.
                    if (dragDropBag.SourceIsAllKnowledgeItemsExceptSubheadings)
                    {
                        e.Effect = DragDropEffects.Copy;
                        this.Project.ResumeTrackingOfKnowledgeItemsWithNoGroup();
                    }
                    else if (dragDropBag.SourceIsKnowledgeItemsWithNoGroup)
                    {
                        e.Effect = DragDropEffects.Move;
                        this.Project.SuspendTrackingOfKnowledgeItemsWithNoGroup();
                    }
                    else if (dragDropBag.SourceGroup != null)
                    {
                        // Bit 8 of KeyState is the Ctrl key. With Ctrl and the left button held,
                        // KeyState is 9, and 9 & 8 = 8 gives Copy. With only the left button held,
                        // KeyState is 1, and 1 & 8 = 0 gives Move.
                        e.Effect = (e.KeyState & 8) == 8 ? DragDropEffects.Copy : DragDropEffects.Move;
                        this.Project.ResumeTrackingOfKnowledgeItemsWithNoGroup();
                    }
                    else
                    {
                        e.Effect = DragDropEffects.None;
                        return;
                    }
                    // The current update, event and preview states are saved so the finally block
                    // restores exactly them. A grid that was already inside an update batch
                    // therefore stays in it.
                    var isUpdating = this.knowledgeOrganizerGrid.IsUpdating;
                    var allEventsEnabledWasEnabled = this.knowledgeOrganizerGrid.EventManager.AllEventsEnabled;
                    // The preview counts as suspended when it is not showing knowledge items or is
                    // already suspended. In that case this method never suspends, resumes or
                    // refreshes it.
                    var eventsSuspended = this.PreviewControl.ActivePreviewType != ZenlaNia.Citavi.Shell.Controls.Preview.PreviewType.KnowledgeItems || this.PreviewControl.EventsSuspended;
                    try
                    {
                        // Only moves batch the grid and silence its events and the preview. Copies
                        // apply their changes with both still live.
                        if (e.Effect == DragDropEffects.Move)
                        {
                            if (!isUpdating) this.knowledgeOrganizerGrid.BeginUpdate();
                            this.knowledgeOrganizerGrid.EventManager.AllEventsEnabled = false;
                            if (!eventsSuspended)
                                this.PreviewControl.EventsSuspended = true;
                        }

                        // Subheadings are skipped. Every other item gains the target group if it
                        // lacks it, so no duplicate is added. On a move from a group, the item
                        // also loses the source group. A move from the without-group node has no
                        // source group, so those items only gain the target.
                        foreach (KnowledgeItem knowledgeItem in dragDropBag.KnowledgeItems)
                        {
                            switch (knowledgeItem.KnowledgeItemType)
                            {
                                case KnowledgeItemType.Subheading:
                                    continue;
                                default:
                                    if (!knowledgeItem.Groups.Contains(group))
                                        knowledgeItem.Groups.Add(group);
                                    if (dragDropBag.SourceGroup != null && e.Effect == DragDropEffects.Move)
                                        knowledgeItem.Groups.Remove(dragDropBag.SourceGroup);

                                    break;
                            }
                        }
                    }
                    finally
                    {
                        // Restores in this order: grid events return to their saved setting, the
                        // update batch is closed only if it was opened here, then the preview is
                        // unsuspended and refreshed once for all the changes.
                        if (e.Effect == DragDropEffects.Move)
                        {
                            this.knowledgeOrganizerGrid.EventManager.AllEventsEnabled = allEventsEnabledWasEnabled;
                            if (!isUpdating) this.knowledgeOrganizerGrid.EndUpdate();
                            if (!eventsSuspended)
                                this.PreviewControl.EventsSuspended = false;
                            if(!eventsSuspended)
                                this.RefreshPreview(false, true);

                            // When the warning setting is on and without-group tracking is still
                            // suspended after the move, a desktop alert reports the lazy update of
                            // that node.
                            if (Program.Settings.Warnings.LazyUpdateOfNoCategoriesOrNoKeywordsNode)
                                if (this.Project.IsTrackingOfKnowledgeItemsWithNoGroupSuspended)
                                {
                                    this.ShowDesktopAlert(DesktopAlertContext.LazyUpdateOfKnowledgeItemsWithNoGroup);
                                }
                        }
                    }
                    // Returning here skips the final None assignment and keeps the effect chosen
                    // above.
                    return;
                }
            }
        }
        e.Effect = DragDropEffects.None;
    }

    /// <summary>
    /// Mirrors the DragDrop checks to choose the cursor effect without changing any data. It also
    /// auto-scrolls: a pointer within 20 pixels of the top scrolls one line up, and within 20 of
    /// the bottom one line down. For a grid 300 pixels high, a point at Y 285 exceeds 280 and
    /// scrolls down. Scrolling happens before the row check, so it also works over empty space.
    /// </summary>
    void knowledgeOrganizerGroupsGrid_DragOver(object sender, DragEventArgs e)
    {
        if (!e.Data.GetDataPresent(typeof(KnowledgeOrganizerDragDropBag))) return;

        if (e.Data.GetData(typeof(KnowledgeOrganizerDragDropBag)) is KnowledgeOrganizerDragDropBag dragDropBag &&
            dragDropBag != null &&
            string.CompareOrdinal(dragDropBag.ProjectKey, this.Project.Key) == 0 &&
            dragDropBag.SelectedRows != null &&
            dragDropBag.SelectedRows.Count > 0)
        {
            var point = this.knowledgeOrganizerGroupsGrid.PointToClient(new Point(e.X, e.Y));
            if (point.Y < 20)
                this.knowledgeOrganizerGroupsGrid.ActiveRowScrollRegion.Scroll(Infragistics.Win.UltraWinGrid.RowScrollAction.LineUp);
            else if (point.Y > knowledgeOrganizerGroupsGrid.Height - 20)
                this.knowledgeOrganizerGroupsGrid.ActiveRowScrollRegion.Scroll(Infragistics.Win.UltraWinGrid.RowScrollAction.LineDown);
            var row = this.knowledgeOrganizerGroupsGrid.GetRowFromPoint(point);
            if (row != null)
            {
                var group = row.GetSourceItem<Group, KnowledgeOrganizerGroupDisplayItem>();
                if (group != null && group != dragDropBag.SourceGroup)
                {
                    if (dragDropBag.SourceIsAllKnowledgeItemsExceptSubheadings)
                        e.Effect = DragDropEffects.Copy;

                    else if (dragDropBag.SourceIsKnowledgeItemsWithNoGroup)
                        e.Effect = DragDropEffects.Move;

                    else if (dragDropBag.SourceGroup != null)
                        e.Effect = (e.KeyState & 8) == 8 ? DragDropEffects.Copy : DragDropEffects.Move;
                    else
                        e.Effect = DragDropEffects.None;

                    return;
                }
            }
        }
        e.Effect = DragDropEffects.None;
    }

    /// <summary>
    /// Double-clicking a group row opens the group form for that group. A click on blank space or
    /// on any other list object does nothing.
    /// </summary>
    void knowledgeOrganizerGroupsGrid_MouseDoubleClick(object sender, MouseEventArgs e)
    {
        if (this.knowledgeOrganizerGroupsGrid.GetListObjectFromPoint(e.Location) is not KnowledgeOrganizerGroupDisplayItem group) return;
        ProjectShell.ShowGroupForm(group.Group);
    }

    /// <summary>
    /// The top grid holds fixed rows: visible index 0 stands for all items and clears the filters,
    /// and index 1 stands for items without a group and sets that single filter. The handler acts
    /// only when exactly one row is selected. A selected row at any other index leaves the filter
    /// set unchanged.
    /// </summary>
    void knowledgeOrganizerGroupsTopGrid_AfterSelectChange(object sender, Infragistics.Win.UltraWinGrid.AfterSelectChangeEventArgs e)
    {
        if (EventsSuspended || ActiveKnowledgeOrganizerFilterTab != KnowledgeOrganizerFilterTab.Groups) return;

        if (this.knowledgeOrganizerGroupsTopGrid.Selected.Rows.Count == 1)
        {
            if (this.knowledgeOrganizerGroupsTopGrid.Rows.GetRowAtVisibleIndex(0).Selected)//All Items
            {
                _knowledgeOrganizerFilterSet.Filters.Clear();
            }
            else if (this.knowledgeOrganizerGroupsTopGrid.Rows.GetRowAtVisibleIndex(1).Selected)//Items without Group
            {
                _knowledgeOrganizerFilterSet.Filters.ReplaceBy(new[] { new KnowledgeItemFilter(KnowledgeItemFilterType.KnowledgeItemsWithNoGroup) });
            }
        }
    }

    /// <summary>
    /// Dropping on any top row except the first removes every group from the dragged items, which
    /// puts them into the without-group set. Drops that come from the without-group node itself are
    /// refused. Bags left empty once subheadings are filtered out are refused as well.
    /// </summary>
    void knowledgeOrganizerGroupsTopGrid_DragDrop(object sender, DragEventArgs e)
    {
        if (!e.Data.GetDataPresent(typeof(KnowledgeOrganizerDragDropBag))) return;

        if (e.Data.GetData(typeof(KnowledgeOrganizerDragDropBag)) is KnowledgeOrganizerDragDropBag dragDropBag &&
            dragDropBag != null &&
            string.CompareOrdinal(dragDropBag.ProjectKey, this.Project.Key) == 0 &&
            dragDropBag.SelectedRows != null &&
            dragDropBag.SelectedRows.Count > 0)
        {
            // First, test if mouse is over a valid row:
            var point = this.knowledgeOrganizerGroupsTopGrid.PointToClient(new Point(e.X, e.Y));
            var row = this.knowledgeOrganizerGroupsTopGrid.GetRowFromPoint(point);
            if (row != null && row.VisibleIndex != 0 &&  //Anything except the first row
                !dragDropBag.SourceIsKnowledgeItemsWithNoGroup)
            {
                // The filtered sequence is deferred, so both Any() and the later loop enumerate
                // KnowledgeItems through the subheading filter.
                var items = dragDropBag.KnowledgeItems.Where(ZenlaNia.Citavi.Settings.KnowledgeItemFilter.ExcludeSubheadingsFilter);
                if (items.Any())
                {
                    e.Effect = DragDropEffects.Move;
                    // The change needs the user's confirmation, with Cancel as the default button.
                    // Cancelling falls through to set the effect to None.
                    if (MessageBox.Show(this, Resources.Strings.DragOnNoGroupsNode, this.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.OK)
                    {
                        // Unlike the group drop, this is always a move, so the grid and the
                        // preview are always batched.
                        var isUpdating = this.knowledgeOrganizerGrid.IsUpdating;
                        var allEventsEnabledWasEnabled = this.knowledgeOrganizerGrid.EventManager.AllEventsEnabled;
                        var eventsSuspended = this.PreviewControl.ActivePreviewType != ZenlaNia.Citavi.Shell.Controls.Preview.PreviewType.KnowledgeItems || this.PreviewControl.EventsSuspended;
                        try
                        {
                            if (!isUpdating) this.knowledgeOrganizerGrid.BeginUpdate();
                            this.knowledgeOrganizerGrid.EventManager.AllEventsEnabled = false;
                            if (!eventsSuspended)
                                this.PreviewControl.EventsSuspended = true;

                            foreach (KnowledgeItem knowledgeItem in items)
                                knowledgeItem.Groups.Clear();

                        }
                        finally
                        {
                            // Restores the saved grid event setting and update state, then resumes
                            // and refreshes the preview only if it was suspended here.
                            this.knowledgeOrganizerGrid.EventManager.AllEventsEnabled = allEventsEnabledWasEnabled;
                            if (!isUpdating) this.knowledgeOrganizerGrid.EndUpdate();
                            if (!eventsSuspended)
                                this.PreviewControl.EventsSuspended = false;
                            if (!eventsSuspended)
                                this.RefreshPreview(false, true);
                        }
                        return;
                    }
                }
            }
        }
        e.Effect = DragDropEffects.None;
    }

    /// <summary>
    /// Uses the same conditions as the top grid drop, so the cursor shows Move exactly where a drop
    /// would ask to clear groups.
    /// </summary>
    void knowledgeOrganizerGroupsTopGrid_DragOver(object sender, DragEventArgs e)
    {
        if (!e.Data.GetDataPresent(typeof(KnowledgeOrganizerDragDropBag))) return;

        if (e.Data.GetData(typeof(KnowledgeOrganizerDragDropBag)) is KnowledgeOrganizerDragDropBag dragDropBag &&
            dragDropBag != null &&
            string.CompareOrdinal(dragDropBag.ProjectKey, this.Project.Key) == 0 &&
            dragDropBag.SelectedRows != null &&
            dragDropBag.SelectedRows.Count > 0)
        {
            // First, test if mouse is over a valid row:
            var point = this.knowledgeOrganizerGroupsTopGrid.PointToClient(new Point(e.X, e.Y));
            var row = this.knowledgeOrganizerGroupsTopGrid.GetRowFromPoint(point);
            if (row != null && row.VisibleIndex != 0 && //Anything except the first row
                !dragDropBag.SourceIsKnowledgeItemsWithNoGroup)
            {
                var items = dragDropBag.KnowledgeItems.Where(ZenlaNia.Citavi.Settings.KnowledgeItemFilter.ExcludeSubheadingsFilter);
                if (items.Any())
                {
                    e.Effect = DragDropEffects.Move;
                    return;
                }
            }
        }
        e.Effect = DragDropEffects.None;
    }
    #endregion

    #region KnowledgeOrganizerKeywordsGrid Events
    /// <summary>
    /// Skipped while a range of keywords is being removed, while events are suspended, or when the
    /// Keywords tab is not active. No selected keyword clears all filters; otherwise a single
    /// filter for that keyword replaces them.
    /// </summary>
    void knowledgeOrganizerKeywordsGrid_AfterSelectChange(object sender, Infragistics.Win.UltraWinGrid.AfterSelectChangeEventArgs e)
    {
        if (_removingKeywordRange || EventsSuspended || ActiveKnowledgeOrganizerFilterTab != KnowledgeOrganizerFilterTab.Keywords) return;

        var selectedKeyword = this.GetSelectedKnowledgeOrganizerKeyword();
        if (selectedKeyword == null)
            _knowledgeOrganizerFilterSet.Filters.Clear();

        else
            _knowledgeOrganizerFilterSet.Filters.ReplaceBy(new[] { new KnowledgeItemFilter(selectedKeyword) });
    }

    /// <summary>
    /// Deletion started inside the keyword grid is always cancelled without a prompt.
    /// </summary>
    void knowledgeOrganizerKeywordsGrid_BeforeRowsDeleted(object sender, Infragistics.Win.UltraWinGrid.BeforeRowsDeletedEventArgs e)
    {
        e.DisplayPromptMsg = false;
        e.Cancel = true;
    }

    /// <summary>
    /// Keyword counterpart of the group drop, with the same bag checks, the same Ctrl rule, and
    /// tracking calls for the without-keyword node. Unlike the group drop, subheadings are not
    /// skipped here.
    /// </summary>
    void knowledgeOrganizerKeywordsGrid_DragDrop(object sender, DragEventArgs e)
    {
        if (!e.Data.GetDataPresent(typeof(KnowledgeOrganizerDragDropBag))) return;

        if (e.Data.GetData(typeof(KnowledgeOrganizerDragDropBag)) is KnowledgeOrganizerDragDropBag dragDropBag &&
            dragDropBag != null &&
            string.CompareOrdinal(dragDropBag.ProjectKey, this.Project.Key) == 0 &&
            dragDropBag.SelectedRows != null &&
            dragDropBag.SelectedRows.Count > 0)
        {
            // First, test if mouse is over a valid row:
            var point = this.knowledgeOrganizerKeywordsGrid.PointToClient(new Point(e.X, e.Y));
            var row = this.knowledgeOrganizerKeywordsGrid.GetRowFromPoint(point);
            if (row != null)
            {
                var keyword = row.GetSourceItem<Keyword, KnowledgeOrganizerKeywordDisplayItem>();
                if (keyword != null && keyword != dragDropBag.SourceKeyword)
                {
                    if (dragDropBag.SourceIsAllKnowledgeItemsExceptSubheadings)
                    {
                        e.Effect = DragDropEffects.Copy;
                        this.Project.ResumeTrackingOfKnowledgeItemsWithNoKeyword();
                    }
                    else if (dragDropBag.SourceIsKnowledgeItemsWithNoKeyword)
                    {
                        e.Effect = DragDropEffects.Move;
                        this.Project.SuspendTrackingOfKnowledgeItemsWithNoKeyword();
                    }
                    else if (dragDropBag.SourceKeyword != null)
                    {
                        e.Effect = (e.KeyState & 8) == 8 ? DragDropEffects.Copy : DragDropEffects.Move;
                        this.Project.ResumeTrackingOfKnowledgeItemsWithNoKeyword();
                    }
                    else
                    {
                        e.Effect = DragDropEffects.None;
                        return;
                    }
                    var isUpdating = this.knowledgeOrganizerGrid.IsUpdating;
                    var allEventsEnabledWasEnabled = this.knowledgeOrganizerGrid.EventManager.AllEventsEnabled;
                    var eventsSuspended = this.PreviewControl.ActivePreviewType != ZenlaNia.Citavi.Shell.Controls.Preview.PreviewType.KnowledgeItems || this.PreviewControl.EventsSuspended;
                    try
                    {
                        if (e.Effect == DragDropEffects.Move)
                        {
                            if (!isUpdating) this.knowledgeOrganizerGrid.BeginUpdate();
                            this.knowledgeOrganizerGrid.EventManager.AllEventsEnabled = false;
                            if (!eventsSuspended)
                                this.PreviewControl.EventsSuspended = true;
                        }

                        foreach (KnowledgeItem knowledgeItem in dragDropBag.KnowledgeItems)
                        {
                            switch (knowledgeItem.KnowledgeItemType)
                            {
                                // A copied subheading is duplicated rather than retagged: a new
                                // subheading with the same core statement and only the target
                                // keyword is added to the project's thoughts. A moved subheading
                                // has its whole keyword list replaced by the target keyword alone,
                                // not just the source keyword removed.
                                case KnowledgeItemType.Subheading:
                                    if (e.Effect == DragDropEffects.Copy)
                                    {
                                        var copy = new KnowledgeItem(this.Project, KnowledgeItemType.Subheading);
                                        copy.CoreStatement = knowledgeItem.CoreStatement;
                                        copy.Keywords.Add(keyword);
                                        this.Project.Thoughts.Add(copy);
                                    }
                                    else
                                    {
                                        knowledgeItem.Keywords.ReplaceBy(new List<Keyword> { keyword });
                                    }
                                    break;
                                // Other items gain the target keyword once. On a move from a
                                // keyword, they also lose the source keyword.
                                default:
                                    if (!knowledgeItem.Keywords.Contains(keyword))
                                        knowledgeItem.Keywords.Add(keyword);
                                    if (dragDropBag.SourceKeyword != null && e.Effect == DragDropEffects.Move)
                                        knowledgeItem.Keywords.Remove(dragDropBag.SourceKeyword);
                                    break;
                            }
                        }
                    }
                    finally
                    {
                        if (e.Effect == DragDropEffects.Move)
                        {
                            this.knowledgeOrganizerGrid.EventManager.AllEventsEnabled = allEventsEnabledWasEnabled;
                            if (!isUpdating) this.knowledgeOrganizerGrid.EndUpdate();
                            if (!eventsSuspended)
                                this.PreviewControl.EventsSuspended = false;
                            if (!eventsSuspended)
                                this.RefreshPreview(false, true);

                            // After a move, an alert is shown when the warning setting is on and
                            // without-keyword tracking is still suspended.
                            if (Program.Settings.Warnings.LazyUpdateOfNoCategoriesOrNoKeywordsNode)
                                if (this.Project.IsTrackingOfKnowledgeItemsWithNoKeywordSuspended)
                                {
                                    this.ShowDesktopAlert(DesktopAlertContext.LazyUpdateOfKnowledgeItemsWithNoKeyword);
                                }
                        }
                    }
                    // Returning here keeps the chosen effect instead of falling through to None.
                    return;
                }
            }
        }
        e.Effect = DragDropEffects.None;
    }
    #endregion

}
