/*
 * Handles project collection events for the main form: removal of category, group and import-group
 * ranges, changes to entity links, and the cloud space limit. Removal is handled in pairs. Each
 * BeforeRemoveRange handler suspends events and updates on a grid that has a matching filter, then
 * sets a removing flag. The matching AfterRemoveRange handler clears the flag, resumes the grid
 * and drops or rebuilds filters that point at items no longer in the project. Entity-link changes
 * are applied to the Context tab's two link repeaters only while that tab is visible; otherwise a
 * pending-refresh flag is set for a later rebuild.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinStatusBar;
using Microsoft.Data.SqlClient;
using Microsoft.Web.WebView2.Core;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Shell.Controls.SmartRepeaters;
using ZenlaNia.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    public partial class MainForm : ProjectShellForm, ISupportReferenceSelection
    {
        #region Project Event Handling

        #region IProjectCategories

        /// <summary>
        /// Runs after categories are removed, clearing the flag set by
        /// ProjectAllCategories_BeforeRemoveRange. Each grid is resumed under the same condition
        /// that suspended it there, so each EndUpdate balances a BeginUpdate as long as the filter
        /// set did not change in between.
        /// </summary>
        private void ProjectAllCategories_AfterRemoveRange(object sender, Collections.CollectionChangingEventArgs<Category> e)
        {
            _removingCategoryRange = false;

            // Make sure events for the NavigationGrid are handled externally.
            if (_referenceEditorFilterSet.ProjectCategoryAndKeywordEventsHandledExternally
                && _referenceEditorFilterSet.Filters.Exists(filter => filter.FilterTypeInternal == ReferenceFilterTypeInternal.Category))
            {
                // Reverses the suspension from BeforeRemoveRange: events are turned back on, then
                // the update batch is closed.
                referenceEditorNavigationGrid.EventManager.AllEventsEnabled = true;
                referenceEditorNavigationGrid.EndUpdate();
                // Only acts when at least one category filter refers to a category that is no
                // longer in Project.AllCategories, such as one that was just removed.
                if (_referenceEditorFilterSet.Filters.Exists(filter => filter.FilterTypeInternal == ReferenceFilterTypeInternal.Category && !Project.AllCategories.Contains(filter.Category)))
                {
                    // If the Categories tab is not active, activeFilter is null and stale filters
                    // are removed. If a category is selected on that tab, nothing is removed here;
                    // unlike the group handlers, there is no else branch.
                    var activeFilter = ActiveReferenceEditorFilterTab == ReferenceEditorFilterTab.Categories
                                            // get the active category if there are filters by category or keyword
                                            ? GetSelectedReferenceEditorCategory()
                                            : null;
                    // Active Category is deleted
                    if (activeFilter == null)
                    {
                        try
                        {
                            // Notification is suspended around RemoveAll. The finally block
                            // resumes it and raises a single reset, even when RemoveAll throws.
                            // For example, with three stale category filters, listeners see one
                            // reset.
                            _referenceEditorFilterSet.Filters.SuspendNotification();
                            _referenceEditorFilterSet.Filters.RemoveAll(filter => filter.FilterTypeInternal == ReferenceFilterTypeInternal.Category && !Project.AllCategories.Contains(filter.Category));
                        }
                        catch (Exception exception)
                        {
                            // The exception is recorded and then rethrown with a bare throw, which
                            // keeps the original stack trace. The finally block still runs.
                            Telemetry.TrackException(exception);

                            throw;
                        }
                        finally
                        {
                            _referenceEditorFilterSet.Filters.ResumeNotification();
                            _referenceEditorFilterSet.Filters.RaiseReset();
                        }
                    }
                }
            }

            // Make sure events for the KnowledgeOrganizerGrid are handled externally.
            if (_knowledgeOrganizerFilterSet.Filters.Exists(filter => filter.FilterTypeInternal == KnowledgeItemFilterTypeInternal.Category))
            {
                // Unlike the reference editor branch, this one does not check
                // ProjectCategoryAndKeywordEventsHandledExternally, matching the condition used in
                // BeforeRemoveRange.
                knowledgeOrganizerGrid.EventManager.AllEventsEnabled = true;
                knowledgeOrganizerGrid.EndUpdate();
                if (_knowledgeOrganizerFilterSet.Filters.Exists(filter => filter.FilterTypeInternal == KnowledgeItemFilterTypeInternal.Category && !Project.AllCategories.Contains(filter.Category)))
                {
                    // Same selection rule as for the reference editor: a null result, including
                    // when another tab is active, removes every filter whose category is gone.
                    var activeKnowledgeOrganizerCategory = ActiveKnowledgeOrganizerFilterTab == KnowledgeOrganizerFilterTab.Categories
                                                            ? GetSelectedKnowledgeOrganizerCategory()
                                                            : null;
                    // Active Category is deleted
                    if (activeKnowledgeOrganizerCategory == null)
                    {
                        try
                        {
                            _knowledgeOrganizerFilterSet.Filters.SuspendNotification();
                            _knowledgeOrganizerFilterSet.Filters.RemoveAll(filter => filter.FilterTypeInternal == KnowledgeItemFilterTypeInternal.Category && !Project.AllCategories.Contains(filter.Category));
                        }
                        catch (Exception exception)
                        {
                            Telemetry.TrackException(exception);

                            throw;
                        }
                        finally
                        {
                            _knowledgeOrganizerFilterSet.Filters.ResumeNotification();
                            _knowledgeOrganizerFilterSet.Filters.RaiseReset();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs before categories are removed. It suspends events and updates on each grid that
        /// currently has a category filter while the removal runs, and sets _removingCategoryRange.
        /// </summary>
        private void ProjectAllCategories_BeforeRemoveRange(object sender, Collections.CollectionChangingEventArgs<Category> e)
        {
            if (_referenceEditorFilterSet.ProjectCategoryAndKeywordEventsHandledExternally
                && _referenceEditorFilterSet.Filters.Exists(filter => filter.FilterTypeInternal == ReferenceFilterTypeInternal.Category))
            {
                referenceEditorNavigationGrid.EventManager.AllEventsEnabled = false;
                referenceEditorNavigationGrid.BeginUpdate();
            }

            if (_knowledgeOrganizerFilterSet.Filters.Exists(filter => filter.FilterTypeInternal == KnowledgeItemFilterTypeInternal.Category))
            {
                knowledgeOrganizerGrid.EventManager.AllEventsEnabled = false;
                knowledgeOrganizerGrid.BeginUpdate();
            }

            // The flag is set after both grids are suspended. It stays true until
            // ProjectAllCategories_AfterRemoveRange clears it.
            _removingCategoryRange = true;
        }

        #endregion

        #region Reference

        /// <summary>
        /// Keeps the Context tab's two lists in step with entity-link changes: links whose Source
        /// is the active reference, and links whose Target is it. Every change type first checks
        /// whether the Context tab of the Reference Editor is showing. If it is not, only
        /// _refreshContextPending is set. If a refresh is already pending, RefreshContext is called
        /// instead of applying the change.
        /// </summary>
        private void EntityLinks_CollectionChanged(object sender, Collections.CollectionChangedEventArgs<EntityLink> e)
        {
            // Events can still arrive while the form is being torn down. Its controls are not
            // touched then.
            if (this.Disposing || this.IsDisposed)
                return;

            // Called for every change type before any early break, so it runs even when the
            // Context tab is hidden.
            RefreshTabForeColor();

            switch (e.ChangeType)
            {
                // The hidden-tab check and the pending-refresh check below are repeated in each
                // case of this switch.
                case Collections.CollectionChangeType.Added:
                    // We're refreshing the Links anyway later when the Tab is opened.
                    if (ActiveWorkspace != MainFormWorkspace.ReferenceEditor ||
                        !(ActiveReferenceEditorTabPage == MainFormReferencesTabPage.Context))
                    {
                        _refreshContextPending = true;
                        break;
                    }

                    // A pending flag means the repeaters missed earlier changes. A full
                    // RefreshContext is therefore used rather than a delta.
                    if (_refreshContextPending)
                        // Just refresh.
                        this.RefreshContext();
                    else
                    {
                        // Added links are split by direction. Links whose Source is the active
                        // reference go to the source repeater, and links whose Target is it go to
                        // the target repeater. A link that points from the active reference to
                        // itself lands in both. The query is deferred, so it is evaluated once by
                        // Any and again by AddRange.
                        var addedSourceItems = e.Records.Where(record => record.Item.Source == _activeReference).Select(record => record.Item);
                        if (addedSourceItems.Any())
                            sourceEntityLinksSmartRepeater.DataSource.AddRange(addedSourceItems);

                        // The same variable is reused for the target-side query.
                        addedSourceItems = e.Records.Where(record => record.Item.Target == _activeReference).Select(record => record.Item);
                        if (addedSourceItems.Any())
                            targetEntityLinksSmartRepeater.DataSource.AddRange(addedSourceItems);
                    }
                    break;
                // For removals, records are compared with what each repeater currently shows, not
                // only with the active reference.
                case Collections.CollectionChangeType.Removed:
                    // We're refreshing the Links anyway later when the Tab is opened.
                    if (ActiveWorkspace != MainFormWorkspace.ReferenceEditor ||
                        !(ActiveReferenceEditorTabPage == MainFormReferencesTabPage.Context))
                    {
                        _refreshContextPending = true;
                        break;
                    }

                    if (_refreshContextPending)
                        // Just refresh.
                        this.RefreshContext();
                    else
                    {
                        // Links where the current reference is the source in the collection.
                        var sourceEntityLinksInRecords = e.Records.Where(record => sourceEntityLinksSmartRepeater.DataSource.Contains(record.Item)).Select(record => record.Item);
                        // These are records not shown in the source repeater whose Indication is
                        // exactly "ReferenceLink" (ordinal, case-sensitive). They are added below
                        // if their Source is the active reference.
                        var targetEntityLinksInRecords = e.Records.Where(record => record.Item.Indication.Equals(@"ReferenceLink", StringComparison.Ordinal) && !sourceEntityLinksSmartRepeater.DataSource.Contains(record.Item)).Select(record => record.Item);

                        // Example: a record not yet listed, with Indication "ReferenceLink" and
                        // Source equal to _activeReference, is added. A record already listed
                        // whose Source is now a different reference is removed.
                        sourceEntityLinksSmartRepeater.DataSource.AddRange(targetEntityLinksInRecords.Where(item => item.Source == _activeReference));
                        // This Reference is *no longer* the Source of the Link, a *new* Reference object must be shown.
                        sourceEntityLinksSmartRepeater.DataSource.RemoveRange(sourceEntityLinksInRecords.Where(item => item.Source != _activeReference));

                        // Links where the current reference is the target in the collection.
                        sourceEntityLinksInRecords = e.Records.Where(record => targetEntityLinksSmartRepeater.DataSource.Contains(record.Item)).Select(record => record.Item);
                        // The target side follows the same pattern, but without the Indication
                        // filter.
                        targetEntityLinksInRecords = e.Records.Where(record => !targetEntityLinksSmartRepeater.DataSource.Contains(record.Item)).Select(record => record.Item);
                        targetEntityLinksSmartRepeater.DataSource.AddRange(targetEntityLinksInRecords.Where(item => item.Target == _activeReference));
                        // This Reference is *no longer* the Target of the Link, a new Reference object must be shown.
                        targetEntityLinksSmartRepeater.DataSource.RemoveRange(sourceEntityLinksInRecords.Where(item => item.Target != _activeReference));
                    }
                    break;
                // For a clear, each repeater drops only the cleared records that point at the
                // active reference in its own direction.
                case Collections.CollectionChangeType.Cleared:
                    // We're refreshing the Links anyway later when the Tab is opened.
                    if (ActiveWorkspace != MainFormWorkspace.ReferenceEditor ||
                        !(ActiveReferenceEditorTabPage == MainFormReferencesTabPage.Context))
                    {
                        _refreshContextPending = true;
                        break;
                    }

                    if (_refreshContextPending)
                        // Just refresh.
                        this.RefreshContext();
                    else
                    {
                        // Records whose Source is another reference are ignored here, even if the
                        // repeater lists them.
                        sourceEntityLinksSmartRepeater.DataSource.RemoveRange(e.Records.Where(record => record.Item.Source == _activeReference).Select(record => record.Item));
                        targetEntityLinksSmartRepeater.DataSource.RemoveRange(e.Records.Where(record => record.Item.Target == _activeReference).Select(record => record.Item));
                    }
                    break;
                // A refresh rebuilds both lists from the active reference itself rather than from
                // the event records.
                case Collections.CollectionChangeType.Refresh:
                    // We're refreshing the Links anyway later when the Tab is opened.
                    if (ActiveWorkspace != MainFormWorkspace.ReferenceEditor ||
                        !(ActiveReferenceEditorTabPage == MainFormReferencesTabPage.Context))
                    {
                        _refreshContextPending = true;
                        break;
                    }

                    if (_refreshContextPending)
                        // Just refresh.
                        this.RefreshContext();
                    else
                    {
                        // Only links with Indication exactly "ReferenceLink" are shown. ToList
                        // materialises them once, so both filters below read the same snapshot.
                        var visibleLinks = _activeReference.EntityLinks
                                                             .Where(item => item.Indication.Equals(@"ReferenceLink", StringComparison.Ordinal))
                                                             .ToList();

                        // Each repeater gets a new NotificationCollection rather than having its
                        // old one edited. AutoSort is set to true on both.
                        sourceEntityLinksSmartRepeater.DataSource = new NotificationCollection<EntityLink>(false, false, true, false, visibleLinks.Where(item => item.Source == _activeReference).ToList()) {AutoSort = true};
                        targetEntityLinksSmartRepeater.DataSource = new NotificationCollection<EntityLink>(false, false, true, false, visibleLinks.Where(item => item.Target == _activeReference).ToList()) {AutoSort = true};
                    }
                    break;
            }
        }

        #endregion

        #region CloudSpace

        /// <summary>
        /// Raised when cloud space runs out. It only shows the matching desktop alert.
        /// </summary>
        private void CloudSpaceExceeded(object sender, EventArgs e)
        {
            this.ShowDesktopAlertCloudSpaceExceededKey();
        }

        #endregion

        #region Groups

        /// <summary>
        /// Group counterpart of the category after-handler, with two differences. It returns at
        /// once while the form is disposing. And when a group is selected on the Groups tab, the
        /// filter list is replaced instead of pruned. RemoveAll here runs without
        /// SuspendNotification.
        /// </summary>
        private void Groups_AfterRemoveRange(object sender, Collections.CollectionChangingEventArgs<Group> e)
        {
            if (this.Disposing || this.IsDisposed)
                return;

            _removingGroupRange = false;

            // Make sure events for the NavigationGrid are handled externally.
            if (_referenceEditorFilterSet.ProjectCategoryAndKeywordEventsHandledExternally
                && _referenceEditorFilterSet.Filters.Exists(filter => filter.FilterTypeInternal == ReferenceFilterTypeInternal.Group))
            {
                referenceEditorNavigationGrid.EventManager.AllEventsEnabled = true;
                referenceEditorNavigationGrid.EndUpdate();
                // Only acts when some group filter refers to a group no longer in Project.Groups.
                if (_referenceEditorFilterSet.Filters.Exists(filter => filter.FilterTypeInternal == ReferenceFilterTypeInternal.Group && !Project.Groups.Contains(filter.Group)))
                {
                    // Example: filters on groups A and B exist, B is removed, and A is selected on
                    // the Groups tab. The filter list becomes one filter built from A. If another
                    // tab is active, activeFilter is null and only the filter on B is removed.
                    var activeFilter = ActiveReferenceEditorFilterTab == ReferenceEditorFilterTab.Groups
                                            ? this.GetSelectedReferenceEditorGroup()
                                            : null;
                    // Active Group is deleted
                    if (activeFilter == null)
                        _referenceEditorFilterSet.Filters.RemoveAll(filter => filter.FilterTypeInternal == ReferenceFilterTypeInternal.Group && !Project.Groups.Contains(filter.Group));
                    // Active Group is not deleted but another Group is deleted
                    else
                    {
                        var group = new ReferenceFilter(activeFilter);
                        // ReplaceBy is given a one-element list holding a filter built from the
                        // selected group.
                        _referenceEditorFilterSet.Filters.ReplaceBy(new List<ReferenceFilter> { group });
                    }
                }
            }

            // Make sure events for the KnowledgeOrganizerGrid are handled externally.
            if (_knowledgeOrganizerFilterSet.Filters.Exists(filter => filter.FilterTypeInternal == KnowledgeItemFilterTypeInternal.Group))
            {
                knowledgeOrganizerGrid.EventManager.AllEventsEnabled = true;
                knowledgeOrganizerGrid.EndUpdate();
                // Same logic applied to the knowledge organizer filters, using the selection from
                // its own Groups tab.
                if (_knowledgeOrganizerFilterSet.Filters.Exists(filter => filter.FilterTypeInternal == KnowledgeItemFilterTypeInternal.Group && !Project.Groups.Contains(filter.Group)))
                {
                    var activeGroup = ActiveKnowledgeOrganizerFilterTab == KnowledgeOrganizerFilterTab.Groups
                                           ? this.GetSelectedKnowledgeOrganizerGroup()
                                           : null;
                    // Active Group is deleted
                    if (activeGroup == null)
                        _knowledgeOrganizerFilterSet.Filters.RemoveAll(filter => filter.FilterTypeInternal == KnowledgeItemFilterTypeInternal.Group && !Project.Groups.Contains(filter.Group));
                    // Active Group is not deleted but another Group is deleted
                    else
                    {
                        var group = new KnowledgeItemFilter(activeGroup);
                        // As in the reference editor branch, the filter list is replaced by a
                        // single filter for the selected group.
                        _knowledgeOrganizerFilterSet.Filters.ReplaceBy(new List<KnowledgeItemFilter> { group });
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors ProjectAllCategories_BeforeRemoveRange for groups, but returns before suspending
        /// anything while the form is disposing.
        /// </summary>
        private void Groups_BeforeRemoveRange(object sender, Collections.CollectionChangingEventArgs<Group> e)
        {
            if (this.Disposing || this.IsDisposed)
                return;

            // Make sure events for the NavigationGrid are handled externally.
            if (_referenceEditorFilterSet.ProjectCategoryAndKeywordEventsHandledExternally
                && _referenceEditorFilterSet.Filters.Exists(filter => filter.FilterTypeInternal == ReferenceFilterTypeInternal.Group))
            {
                referenceEditorNavigationGrid.EventManager.AllEventsEnabled = false;
                referenceEditorNavigationGrid.BeginUpdate();
            }

            if (_knowledgeOrganizerFilterSet.Filters.Exists(filter => filter.FilterTypeInternal == KnowledgeItemFilterTypeInternal.Group))
            {
                knowledgeOrganizerGrid.EventManager.AllEventsEnabled = false;
                knowledgeOrganizerGrid.BeginUpdate();
            }
            // It stays true until Groups_AfterRemoveRange clears it.
            _removingGroupRange = true;
        }

        /// <summary>
        /// Any group change only marks the groups editor for refresh. The rebuild itself is not
        /// done here.
        /// </summary>
        private void Groups_CollectionChanged(object sender, Collections.CollectionChangedEventArgs<Group> e)
        {
            _refreshGroupsEditorPending = true;
        }

        #endregion

        #region ImportGroups

        /// <summary>
        /// Import-group counterpart of Groups_AfterRemoveRange. Only the reference editor grid is
        /// resumed, matching ImportGroups_BeforeRemoveRange, which suspends only that grid.
        /// </summary>
        private void ImportGroups_AfterRemoveRange(object sender, Collections.CollectionChangingEventArgs<ImportGroup> e)
        {
            if (this.Disposing || this.IsDisposed)
                return;

            _removingImportGroupRange = false;

            // Make sure events for the NavigationGrid are handled externally.
            if (_referenceEditorFilterSet.ProjectCategoryAndKeywordEventsHandledExternally
                && _referenceEditorFilterSet.Filters.Exists(filter => filter.FilterTypeInternal == ReferenceFilterTypeInternal.ImportGroup))
            {
                referenceEditorNavigationGrid.EventManager.AllEventsEnabled = true;
                referenceEditorNavigationGrid.EndUpdate();

                // Only acts when some import-group filter points at an import group no longer in
                // Project.ImportGroups.
                if (_referenceEditorFilterSet.Filters.Exists(filter => filter.FilterTypeInternal == ReferenceFilterTypeInternal.ImportGroup && !Project.ImportGroups.Contains(filter.ImportGroup)))
                {
                    // If the ImportGroups tab is not active, the selection is null and every stale
                    // import-group filter is removed. Otherwise the list is replaced by a single
                    // filter for the selected import group.
                    var activeFilter = ActiveReferenceEditorFilterTab == ReferenceEditorFilterTab.ImportGroups
                                            // get the active Group if there are filters by importName
                                            ? GetSelectedReferenceEditorImportGroup()
                                            : null;
                    // Active importGroup is deleted
                    if (activeFilter == null)
                    {
                        _referenceEditorFilterSet.Filters.RemoveAll(filter => filter.FilterTypeInternal == ReferenceFilterTypeInternal.ImportGroup && !Project.ImportGroups.Contains(filter.ImportGroup));
                    }
                    // Active importGroup is not deleted but another importGroup is deleted
                    else
                    {
                        var importGroup = new ReferenceFilter(activeFilter);
                        _referenceEditorFilterSet.Filters.ReplaceBy(new List<ReferenceFilter> { importGroup });
                    }
                }
            }
        }

        /// <summary>
        /// Only the reference editor navigation grid is suspended here. The knowledge organizer is
        /// not checked for import groups.
        /// </summary>
        private void ImportGroups_BeforeRemoveRange(object sender, Collections.CollectionChangingEventArgs<ImportGroup> e)
        {
            if (this.Disposing || this.IsDisposed)
                return;

            // Make sure events for the NavigationGrid are handled externally.
            if (_referenceEditorFilterSet.ProjectCategoryAndKeywordEventsHandledExternally
                && _referenceEditorFilterSet
                    .Filters.Exists(filter => filter.FilterTypeInternal == ReferenceFilterTypeInternal.ImportGroup))
            {
                referenceEditorNavigationGrid.EventManager.AllEventsEnabled = false;
                referenceEditorNavigationGrid.BeginUpdate();
            }

            // Cleared again in ImportGroups_AfterRemoveRange, unless that handler returns early
            // because the form is disposing.
            _removingImportGroupRange = true;
        }

        #endregion

        #endregion
    }
}
