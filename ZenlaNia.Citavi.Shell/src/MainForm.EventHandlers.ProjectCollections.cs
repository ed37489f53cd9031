/*
 * Keeps the main form's navigation labels, editor refresh flags and filter sets in step with
 * changes to the project's collections, and drives the quick-edit popup and the explorer bar
 * filter toolbars. Keyword range removal is handled as a pair: the before-handler freezes the
 * affected grids and sets _removingKeywordRange, and the after-handler clears the flag, unfreezes
 * the grids and prunes filters whose keyword has left the project. The other collection handlers
 * either only set a pending-refresh flag or rewrite the "(All)", "no category", "no group" and "no
 * keyword" count labels. A one-shot timer shows, fades and repositions a single shared quick-edit
 * form. Filter dropdown closeups turn the chosen item into a filter on the filter set of the
 * active workspace.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;

using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Citavi.Shell.Controls.Editors;

using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
    public partial class MainForm : ProjectShellForm, ISupportReferenceSelection
    {
        #region Project Collections
        #region Categories

        /// <summary>
        /// Second half of the pair started by Keywords_BeforeRemoveRange. For each workspace it
        /// tests the same condition the before-handler used, so EndUpdate and re-enabling events
        /// match the earlier BeginUpdate only if the filter sets did not change in between. It then
        /// repairs any keyword filters left pointing at deleted keywords.
        /// </summary>
        private void Keywords_AfterRemoveRange(object sender, CollectionChangingEventArgs<Keyword> e)
        {
            // The grids and filter sets may already be torn down while the form is disposing, so
            // nothing is touched then.
            if (Disposing || IsDisposed) return;

            // Clears the flag set at the end of Keywords_BeforeRemoveRange, marking the range
            // removal as finished.
            _removingKeywordRange = false;

            // Grid events were switched off and BeginUpdate was called only when this same
            // condition held before the removal, so only then are they restored here.
            if (_referenceEditorFilterSet.ProjectCategoryAndKeywordEventsHandledExternally && _referenceEditorFilterSet.Filters.Exists(filter => filter.FilterTypeInternal == ReferenceFilterTypeInternal.Keyword))
            {
                referenceEditorNavigationGrid.EventManager.AllEventsEnabled = true;
                referenceEditorNavigationGrid.EndUpdate();

                // Filters are rebuilt only if at least one keyword filter refers to a keyword that
                // is no longer in Project.Keywords.
                if (_referenceEditorFilterSet.Filters.Exists(filter => filter.FilterTypeInternal == ReferenceFilterTypeInternal.Keyword && !Project.Keywords.Contains(filter.Keyword)))
                {
                    try
                    {
                        // Notification is suspended so that the removal or replacement raises no
                        // change events one by one. The single RaiseReset in the finally block
                        // then announces the final state.
                        _referenceEditorFilterSet.Filters.SuspendNotification();

                        // A keyword still selected on the active Keywords tab takes priority:
                        // every filter, not only the keyword ones, is replaced by one filter for
                        // it. Without a selection only the stale keyword filters go. Example:
                        // filters {keyword A (deleted), category C} become {category C} with
                        // nothing selected, or {keyword B} when B is selected.
                        var selectedKeyword = ActiveReferenceEditorFilterTab == ReferenceEditorFilterTab.Keywords ? GetSelectedReferenceEditorKeyword() : null;
                        if (selectedKeyword == null)
                            _referenceEditorFilterSet.Filters.RemoveAll(filter => filter.FilterTypeInternal == ReferenceFilterTypeInternal.Keyword && !Project.Keywords.Contains(filter.Keyword));
                        else
                        {
                            var filter = new ReferenceFilter(selectedKeyword);
                            _referenceEditorFilterSet.Filters.ReplaceBy(new List<ReferenceFilter>{filter});
                        }
                    }
                    catch (Exception ex)
                    {
                        // The exception is recorded and rethrown; the finally block still resumes
                        // notification and raises the reset.
                        Telemetry.TrackException(ex);
                        throw;
                    }
                    finally
                    {
                        // This runs on success and on failure, so the filter collection is never
                        // left with notification suspended.
                        _referenceEditorFilterSet.Filters.ResumeNotification();
                        _referenceEditorFilterSet.Filters.RaiseReset();
                    }

                }
            }

            #region KnowledgeOrganizer

            // Unlike the reference editor branch, this test has no external-handling check, and it
            // matches the test in Keywords_BeforeRemoveRange.
            if (_knowledgeOrganizerFilterSet.Filters.Exists(filter => filter.FilterTypeInternal == KnowledgeItemFilterTypeInternal.Keyword))
            {
                knowledgeOrganizerGrid.EventManager.AllEventsEnabled = true;
                knowledgeOrganizerGrid.EndUpdate();

                if (_knowledgeOrganizerFilterSet.Filters.Exists(filter => filter.FilterTypeInternal == KnowledgeItemFilterTypeInternal.Keyword && !Project.Keywords.Contains(filter.Keyword)))
                {
                    try
                    {
                        _knowledgeOrganizerFilterSet.Filters.SuspendNotification();

                        // This uses the same rule as the reference editor: a keyword selected on
                        // the active Keywords tab replaces all filters, otherwise only filters for
                        // deleted keywords are removed.
                        var selectedKeyword = ActiveKnowledgeOrganizerFilterTab == KnowledgeOrganizerFilterTab.Keywords ? GetSelectedKnowledgeOrganizerKeyword() : null;
                        if (selectedKeyword == null)
                            _knowledgeOrganizerFilterSet.Filters.RemoveAll(filter => filter.FilterTypeInternal == KnowledgeItemFilterTypeInternal.Keyword && !Project.Keywords.Contains(filter.Keyword));
                        else
                        {
                            var filter = new KnowledgeItemFilter(selectedKeyword);
                            _knowledgeOrganizerFilterSet.Filters.ReplaceBy(new List<KnowledgeItemFilter>{filter});
                        }
                    }
                    catch (Exception ex)
                    {
                        Telemetry.TrackException(ex);
                        throw;
                    }
                    finally
                    {
                        _knowledgeOrganizerFilterSet.Filters.ResumeNotification();
                        _knowledgeOrganizerFilterSet.Filters.RaiseReset();
                    }
                }
            }

            #endregion
        }

        /// <summary>
        /// First half of the keyword range-removal pair. Each grid that shows keyword-filtered
        /// items gets its events disabled and BeginUpdate called, so the grid does not react to
        /// each removed keyword in turn. Keywords_AfterRemoveRange undoes both under the same
        /// conditions.
        /// </summary>
        private void Keywords_BeforeRemoveRange(object sender, CollectionChangingEventArgs<Keyword> e)
        {
            if (Disposing || IsDisposed) return;
            
            // The reference editor grid is frozen only when its filter set leaves category and
            // keyword events to this form and holds a keyword filter.
            if (_referenceEditorFilterSet.ProjectCategoryAndKeywordEventsHandledExternally && _referenceEditorFilterSet.Filters.Exists(filter => filter.FilterTypeInternal == ReferenceFilterTypeInternal.Keyword))
            {
                referenceEditorNavigationGrid.EventManager.AllEventsEnabled = false;
                referenceEditorNavigationGrid.BeginUpdate();
            }

            #region KnowledgeOrganizer

            if (_knowledgeOrganizerFilterSet.Filters.Exists(filter => filter.FilterTypeInternal == KnowledgeItemFilterTypeInternal.Keyword))
            {
                knowledgeOrganizerGrid.EventManager.AllEventsEnabled = false;
                knowledgeOrganizerGrid.BeginUpdate();
            }

            #endregion

            // The flag is set last, after the grids are frozen, and Keywords_AfterRemoveRange
            // clears it.
            _removingKeywordRange = true;
        }

        /// <summary>
        /// The keyword editor is not rebuilt here; setting the pending flag only defers its
        /// refresh, whatever the change type.
        /// </summary>
        private void ProjectKeywords_CollectionChanged(object sender, CollectionChangedEventArgs<Keyword> e)
        {
            _refreshKeywordsEditorPending = true;
        }

        #endregion

        #region Periodicals

        /// <summary>
        /// The refresh of the periodical editor is deferred by setting a flag; every change type is
        /// treated the same.
        /// </summary>
        private void ProjectPeriodicals_CollectionChanged(object sender, CollectionChangedEventArgs<Periodical> e)
        {
            _refreshPeriodicalEditorPending = true;
        }

        #endregion

        #region Person

        /// <summary>
        /// Any change to the person collection flags all five person-related editors for refresh,
        /// whatever the change type.
        /// </summary>
        private void ProjectPersons_CollectionChanged(object sender, CollectionChangedEventArgs<Person> e)
        {
            _refreshAuthorsEditorPending = true;
            _refreshCollaboratorsEditorPending = true;
            _refreshEditorsEditorPending = true;
            _refreshOrganizationsEditorPending = true;
            _refreshOthersInvolvedEditorPending = true;
        }

        #endregion

        #region Publishers

        /// <summary>
        /// The refresh of the publisher editor is deferred by setting a flag.
        /// </summary>
        private void ProjectPublishers_CollectionChanged(object sender, CollectionChangedEventArgs<Publisher> e)
        {
            _refreshPublishersEditorPending = true;
        }

        #endregion

        #region References

        /// <summary>
        /// Rewrites the "(All) (n)" label on the four reference-editor top controls from
        /// Project.References.Count. Row 0 of each top grid and the tree node keyed "All" hold this
        /// label. Example: adding 3 references to 10 shows "(All) (13)", with the word taken from
        /// the localized Strings.All. Change types not listed are ignored.
        /// </summary>
        private void ProjectReferences_CollectionChanged(object sender, CollectionChangedEventArgs<Reference> e)
        {
            if (IsDisposed || Disposing) return;

            switch (e.ChangeType)
            {
                case CollectionChangeType.Add:
                case CollectionChangeType.AddRange:
                case CollectionChangeType.Remove:
                case CollectionChangeType.RemoveRange:
                case CollectionChangeType.Sort:

                    // -- Categories --
                    referenceEditorCategoriesTopTree.Nodes["All"].Text = $"({Strings.All}) ({Project.References.Count})";

                    // -- Keywords --
                    referenceEditorKeywordsTopGrid.Rows[0].Cells[0].Value = $"({Strings.All}) ({Project.References.Count})";

                    // -- Groups --
                    referenceEditorGroupsTopGrid.Rows[0].Cells[0].Value = $"({Strings.All}) ({Project.References.Count})";

                    // -- Import-Groups --
                    referenceEditorImportGroupsTopGrid.Rows[0].Cells[0].Value = $"({Strings.All}) ({Project.References.Count})";

                    break;
            }
        }

        /// <summary>
        /// Only the "NoCategory" node of the categories tree is updated, using the count of
        /// Project.ReferencesWithNoCategory.
        /// </summary>
        private void ProjectReferencesWithNoCategory_CollectionChanged(object sender, CollectionChangedEventArgs<Reference> e)
        {
            if (IsDisposed || Disposing) return;

            switch (e.ChangeType)
            {
                case CollectionChangeType.Add:
                case CollectionChangeType.AddRange:
                case CollectionChangeType.Remove:
                case CollectionChangeType.RemoveRange:
                case CollectionChangeType.Sort:

                    // -- Categories --
                    referenceEditorCategoriesTopTree.Nodes["NoCategory"].Text = $"({Strings.KnowledgeItemsWithNoCategory}) ({Project.ReferencesWithNoCategory.Count})";

                    break;
            }
        }

        /// <summary>
        /// Row 1 of the groups top grid holds the "no group" count, below the "(All)" row 0 that
        /// ProjectReferences_CollectionChanged maintains.
        /// </summary>
        private void ReferencesWithNoGroup_CollectionChanged(object sender, CollectionChangedEventArgs<Reference> e)
        {
            if (IsDisposed || Disposing) return;

            switch (e.ChangeType)
            {
                case CollectionChangeType.Add:
                case CollectionChangeType.AddRange:
                case CollectionChangeType.Remove:
                case CollectionChangeType.RemoveRange:
                case CollectionChangeType.Sort:

                    // -- Groups --
                    referenceEditorGroupsTopGrid.Rows[1].Cells[0].Value = $"({Strings.KnowledgeItemsWithNoGroup}) ({Project.ReferencesWithNoGroup.Count})";

                    break;
            }
        }

        /// <summary>
        /// Row 1 of the keywords top grid holds the "no keyword" count; row 0 is the "(All)" row.
        /// </summary>
        private void ProjectReferencesWithNoKeyword_CollectionChanged(object sender, CollectionChangedEventArgs<Reference> e)
        {
            if (IsDisposed || Disposing) return;

            switch (e.ChangeType)
            {
                case CollectionChangeType.Add:
                case CollectionChangeType.AddRange:
                case CollectionChangeType.Remove:
                case CollectionChangeType.RemoveRange:
                case CollectionChangeType.Sort:

                    // -- Keywords --
                    referenceEditorKeywordsTopGrid.Rows[1].Cells[0].Value = $"({Strings.KnowledgeItemsWithNoKeyword}) ({Project.ReferencesWithNoKeyword.Count})";

                    break;
            }
        }

        #endregion

        #region SeriesTitle

        /// <summary>
        /// The refresh of the series title editor is deferred like the other pending-flag handlers,
        /// but this handler first skips the work while the form is disposing.
        /// </summary>
        private void ProjectSeriesTitles_CollectionChanged(object sender, CollectionChangedEventArgs<SeriesTitle> e)
        {
            if (IsDisposed || Disposing) return;

            _refreshSeriesTitleEditorPending = true;
        }

        #endregion
        #endregion

        #region QuickEdit

        /// <summary>
        /// Clearing the field lets the next timer tick create a new form. It also ends the fade
        /// loops in quickEditTimer_Tick, which check for null after each DoEvents.
        /// </summary>
        private void quickEditForm_Closed(object sender, EventArgs e)
        {
            _quickEditForm = null;
        }

        /// <summary>
        /// Timer ticks that show the quick-edit popup for the item described by the timer's Tag.
        /// The timer is stopped first, so each tick fires once until it is restarted. The handler
        /// may close the popup, keep it, or fade it out, swap its Info, realign it and fade it back
        /// in, pumping messages while it waits.
        /// </summary>
        private void quickEditTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                _quickEditTimer.Stop();

                // A frozen popup is left exactly as it is.
                if (_quickEditForm != null && _quickEditForm.Freezed)
                    return;

                // A Tag that is missing or of another type means there is nothing to edit, so any
                // open popup is closed.
                var info = _quickEditTimer.Tag as ReferenceSmartRepeaterQuickEditInfo;
                if (info == null)
                {
                    _quickEditForm?.Close();
                    return;
                }

                // ShortTitle is accepted on its own. Any other property needs both a row and a
                // context and must not be ReferenceType.
                if (info.Property != ReferencePropertyDescriptor.ShortTitle && (info.Row == null || info.Context == null || info.Property == ReferencePropertyDescriptor.ReferenceType))
                {
                    _quickEditForm?.Close();
                    return;
                }

                // For one-to-many sub-collection properties this counts the items in the row's
                // collection; for all other properties the count stays 0.
                var count = info.Property.IsOneToManySubCollection ? ((ICollection)info.Property.GetValue(info.Row.ListItem)).Count : 0;
                var oldInfo = _quickEditForm?.Info;

                // The popup is kept unchanged when the pointer is on the same control as before,
                // or when the context is equal and the collection is empty. Example: moving back
                // onto the control already shown causes no flicker.
                if (oldInfo != null && (info.Control == oldInfo.Control || info.Context != null && count == 0 && info.Context.Equals(oldInfo.Context)))
                {
                    return;
                }

                // First use: the form is owned by this window, and its Closed handler resets the
                // field so a later tick can create a new form.
                if (_quickEditForm == null)
                {
                    _quickEditForm = new ReferenceSmartRepeaterQuickEditForm(this);
                    _quickEditForm.Owner = this;
                    _quickEditForm.Closed += quickEditForm_Closed;
                    _quickEditForm.Show(this);
                }
                else
                {
                    // An existing popup fades toward opacity 0 before its content is swapped. The
                    // loop pumps messages until that point. The form may be closed during
                    // DoEvents, which nulls the field, so the loop returns then.
                    _quickEditForm.Fade(5, 0);

                    while (_quickEditForm.Opacity > 0)
                    {
                        Application.DoEvents();
                        if (_quickEditForm == null) return;
                    }
                }

                _quickEditForm.Info = info;

                _quickEditForm.AlignToContext();

                // A Location still at Point.Empty after AlignToContext is treated as no placement
                // found, so the popup is closed instead of faded in.
                if (_quickEditForm.Location == System.Drawing.Point.Empty)
                    _quickEditForm.Close();
                else
                    _quickEditForm.Fade(20, 1);

                // In a terminal server session the fade-in is not waited for; instead the active
                // tab's control and its children are invalidated so they repaint.
                if (SystemInformation.TerminalServerSession)
                {
                    referenceEditorTabControl.ActiveTab.TabControl.Invalidate(true);
                }
                else
                {
                    // Messages are pumped until the fade-in completes, with the same null check in
                    // case the form is closed meanwhile.
                    while (_quickEditForm.Opacity < 1)
                    {
                        Application.DoEvents();
                        if (_quickEditForm == null) return;
                    }
                }
            }
            catch (Exception exception)
            {
                // Exceptions are recorded at Error severity and not rethrown, so a failing tick
                // does not end in an unhandled exception.
                Telemetry.TrackException(exception, SeverityLevel.Error);
            }
        }

        #endregion

        #region RecycleBin

        /// <summary>
        /// Choosing Yes in the capacity dialog sets Ignore; any other result leaves it false.
        /// </summary>
        private void OnMaxRecycleBinCapacityExceeded(object sender, MaxRecycleBinCapacityExceededEventArgs e)
        {
            using (var messageBox = new RecycleBinCapacityExceededMessageBox(this))
            {
                e.Ignore = messageBox.ShowDialog() == DialogResult.Yes;
            }
        }
        /// <summary>
        /// Button2 (No) is the default, so pressing Enter does not set Ignore; only an explicit Yes
        /// does.
        /// </summary>
        private void OnContainsUnsavedEntities(object sender, ContainsUnsavedEntititesEventArgs e)
        {
            e.Ignore = MessageBox.Show(this, Strings.RecycleBinContainsUnsavedEntitiesText, Strings.RecycleBinContainsUnsavedEntitiesCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes;
        }
        #endregion

        #region ExplorerBarFilterToolbar

        /// <summary>
        /// Handles the closing of a dropdown on the filter toolbar. A FilterEditor is reset. For a
        /// FilterDropDownControl closed with OK, the selected category, group, keyword, periodical,
        /// person, series title or reference type becomes a new filter on the active workspace's
        /// filter set. The control is reset asynchronously in every case.
        /// </summary>
        private async void explorerBarFilterToolbar_AfterToolCloseup(object sender, ToolDropdownEventArgs e)
        {
            if (e.Tool.Control is FilterEditor filterEditor)
            {
                // A disposed editor is left alone, and the handler returns before the dropdown
                // branch below.
                if (filterEditor.Disposing || filterEditor.IsDisposed) return;
                filterEditor.Reset();
            }

            if (e.Tool.Control is FilterDropDownControl filterDropDownControl && !filterDropDownControl.Disposing && !filterDropDownControl.IsDisposed)
            {
                try
                {
                    if (filterDropDownControl.DialogResult == DialogResult.OK)
                    {
                        // The toolbar manager follows the active workspace and is used only to
                        // close its "FilterByMore" popup.
                        ToolbarsManager tbm;
                        if (ActiveWorkspace == MainFormWorkspace.KnowledgeOrganizer)
                        {
                            tbm = KnowledgeOrganizerKnowledgeItemsTBM;
                        }
                        else
                        {
                            tbm = ReferenceEditorFilterTBM;
                        }

                        switch (filterDropDownControl.GoToType)
                        {
                            case GoToType.Category:
                                // The popup is closed only when the tool sits inside the
                                // "FilterByMore" menu rather than directly on a toolbar.
                                if (!e.Tool.OwnerIsToolbar)
                                    ((PopupMenuTool)tbm.Tools["FilterByMore"]).ClosePopup();

                                Category category = filterDropDownControl.SelectedCategory;
                                // Returning here still runs the outer finally, so the dropdown is
                                // reset even when nothing was selected.
                                if (category == null) return;

                                try
                                {
                                    // The wait cursor covers the filter add, which can refilter
                                    // the lists. The finally block restores the cursor even if
                                    // adding throws.
                                    Cursor = Cursors.WaitCursor;

                                    if (ActiveWorkspace == MainFormWorkspace.KnowledgeOrganizer)
                                    {
                                        var filter = new KnowledgeItemFilter(category);
                                        _knowledgeOrganizerFilterSet.Filters.Add(filter);
                                    }
                                    else
                                    {
                                        var filter = new ReferenceFilter(category);
                                        _referenceEditorFilterSet.Filters.Add(filter);
                                    }
                                }
                                finally
                                {

                                    Cursor = Cursors.Default;
                                }
                                break;

                            case GoToType.Group:
                                if (!e.Tool.OwnerIsToolbar)
                                    ((PopupMenuTool)tbm.Tools["FilterByMore"]).ClosePopup();

                                Group group = filterDropDownControl.SelectedGroup;
                                if (group == null)
                                {
                                    return;
                                }

                                try
                                {
                                    Cursor = Cursors.WaitCursor;

                                    if (ActiveWorkspace == MainFormWorkspace.KnowledgeOrganizer)
                                    {
                                        var filter = new KnowledgeItemFilter(group);
                                        _knowledgeOrganizerFilterSet.Filters.Add(filter);
                                    }
                                    else
                                    {

                                        var filter = new ReferenceFilter(group);
                                        _referenceEditorFilterSet.Filters.Add(filter);
                                    }
                                }
                                finally
                                {

                                    Cursor = Cursors.Default;
                                }
                                break;
                            case GoToType.Keyword:

                                if (!e.Tool.OwnerIsToolbar)
                                    ((PopupMenuTool)tbm.Tools["FilterByMore"]).ClosePopup();

                                var keyword = filterDropDownControl.SelectedKeyword;
                                if (keyword == null)
                                {
                                    return;
                                }

                                try
                                {
                                    Cursor = Cursors.WaitCursor;

                                    if (ActiveWorkspace == MainFormWorkspace.KnowledgeOrganizer)
                                    {
                                        var filter = new KnowledgeItemFilter(keyword);
                                        _knowledgeOrganizerFilterSet.Filters.Add(filter);
                                    }
                                    else
                                    {

                                        var filter = new ReferenceFilter(keyword);
                                        _referenceEditorFilterSet.Filters.Add(filter);
                                    }
                                }
                                finally
                                {

                                    Cursor = Cursors.Default;
                                }
                                break;
                            case GoToType.Periodical:
                                if (!e.Tool.OwnerIsToolbar)
                                    ((PopupMenuTool)tbm.Tools["FilterByMore"]).ClosePopup();

                                var periodical = filterDropDownControl.SelectedPeriodical;
                                if (periodical == null)
                                {
                                    return;
                                }

                                try
                                {
                                    Cursor = Cursors.WaitCursor;

                                    if (ActiveWorkspace == MainFormWorkspace.KnowledgeOrganizer)
                                    {
                                        var filter = new KnowledgeItemFilter(periodical);
                                        _knowledgeOrganizerFilterSet.Filters.Add(filter);
                                    }
                                    else
                                    {

                                        var filter = new ReferenceFilter(periodical);
                                        _referenceEditorFilterSet.Filters.Add(filter);
                                    }
                                }
                                finally
                                {

                                    Cursor = Cursors.Default;
                                }
                                break;
                            // Unlike the other cases, this case closes the popup without checking
                            // OwnerIsToolbar.
                            case GoToType.Person:
                                ((PopupMenuTool)tbm.Tools["FilterByMore"]).ClosePopup();

                                var person = filterDropDownControl.SelectedPerson;
                                if (person == null)
                                {
                                    return;
                                }

                                try
                                {
                                    Cursor = Cursors.WaitCursor;

                                    if (ActiveWorkspace == MainFormWorkspace.KnowledgeOrganizer)
                                    {
                                        var filter = new KnowledgeItemFilter(person);
                                        _knowledgeOrganizerFilterSet.Filters.Add(filter);
                                    }
                                    else
                                    {

                                        var filter = new ReferenceFilter(person);
                                        _referenceEditorFilterSet.Filters.Add(filter);
                                    }
                                }
                                finally
                                {

                                    Cursor = Cursors.Default;
                                }
                                break;

                            case GoToType.SeriesTitle:
                                if (!e.Tool.OwnerIsToolbar)
                                    ((PopupMenuTool)tbm.Tools["FilterByMore"]).ClosePopup();

                                var seriesTitle = filterDropDownControl.SelectedSeriesTitle;
                                if (seriesTitle == null)
                                {
                                    return;
                                }

                                try
                                {
                                    Cursor = Cursors.WaitCursor;

                                    if (ActiveWorkspace == MainFormWorkspace.KnowledgeOrganizer)
                                    {
                                        var filter = new KnowledgeItemFilter(seriesTitle);
                                        _knowledgeOrganizerFilterSet.Filters.Add(filter);
                                    }
                                    else
                                    {

                                        var filter = new ReferenceFilter(seriesTitle);
                                        _referenceEditorFilterSet.Filters.Add(filter);
                                    }
                                }
                                finally
                                {

                                    Cursor = Cursors.Default;
                                }
                                break;

                            // Reference types are filtered only in the reference editor: its popup
                            // is closed and a ReferenceFilter is added whatever workspace is
                            // active.
                            case GoToType.ReferenceType:
                                ((PopupMenuTool)ReferenceEditorFilterTBM.Tools["FilterByMore"]).ClosePopup();

                                var referenceType = filterDropDownControl.SelectedReferenceType;
                                if (referenceType == null)
                                {
                                    return;
                                }

                                try
                                {
                                    Cursor = Cursors.WaitCursor;

                                    var filter = new ReferenceFilter(referenceType);
                                    _referenceEditorFilterSet.Filters.Add(filter);
                                }
                                finally
                                {

                                    Cursor = Cursors.Default;
                                }
                                break;
                        }
                    }
                }
                finally
                {
                    // The reset is awaited in finally, so it follows every closeup: non-OK
                    // results, early returns and exceptions alike.
                    await filterDropDownControl.ResetAsync();
                }
            }
        }

        #endregion

        #region ReferencesExplorerBarFilterToolbar

        /// <summary>
        /// Leaving edit mode restores the placeholder look: gray italic text. The two known keys
        /// get their placeholder text back, while any other text box keeps its typed text but takes
        /// on the placeholder styling.
        /// </summary>
        private void referencesExplorerBarFilterToolbar_AfterToolExitEditMode(object sender, AfterToolExitEditModeEventArgs e)
        {
            if (e.Tool is not TextBoxTool textBoxTool) return;

            textBoxTool.EditAppearance.ForeColor = KnownColors.FontGray;
            textBoxTool.EditAppearance.FontData.Italic = DefaultableBoolean.True;

            switch (textBoxTool.Key)
            {
                case "FilterByRating":
                    textBoxTool.Text = Tools.FilterByRating_PlaceholderText;
                    break;
                case "FilterByYearCustom":
                    textBoxTool.Text = Tools.FilterByYearCustom_PlaceholderText;
                    break;
            }
        }
        /// <summary>
        /// The actual preparation is delegated to OnBeforeToolDropDown, which the references
        /// toolbar below also uses.
        /// </summary>
        private void referencesExplorerBarFilterToolbar_BeforeToolDropdown(object sender, BeforeToolDropdownEventArgs e)
        {
            OnBeforeToolDropDown(e);
        }

        /// <summary>
        /// The counterpart of the exit-mode handler: black, non-italic text, and ResetText clears
        /// the placeholder so the user types into an empty box.
        /// </summary>
        private void referencesExplorerBarFilterToolbar_BeforeToolEnterEditMode(object sender, BeforeToolEnterEditModeEventArgs e)
        {
            if (e.Tool is not TextBoxTool textBoxTool) return;

            textBoxTool.EditAppearance.ForeColor = System.Drawing.Color.Black;
            textBoxTool.EditAppearance.FontData.Italic = DefaultableBoolean.Default;

            textBoxTool.ResetText();
        }

        #endregion

        #region ReferencesExplorerBarToolbar

        private void referencesExplorerBarToolbar_AfterToolCloseup(object sender, ToolDropdownEventArgs e)
        {
        }

        /// <summary>
        /// The same preparation as the filter toolbar, through OnBeforeToolDropDown.
        /// </summary>
        private void referencesExplorerBarToolbar_BeforeToolDropdown(object sender, BeforeToolDropdownEventArgs e)
        {
            OnBeforeToolDropDown(e);
        }

        private void referencesExplorerBarToolbar_ToolClick(object sender, ToolClickEventArgs e)
        {
        }
        #endregion
    }
}
