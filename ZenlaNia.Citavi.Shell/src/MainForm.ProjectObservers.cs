/*
 * This partial MainForm attaches and detaches the form's event handlers on the project's
 * collections, the active reference, background tasks, the preview control, editors and the
 * location repeaters, and it also removes imported references from the AI paper search result
 * list. Nearly every Observe method takes a start flag: true adds a set of handlers and false
 * removes the same set, so calls must come in matching pairs. Five of them keep an _observing
 * field, which turns a repeated call with the same value into a no-op and skips detaching once
 * Project is disposed. Location tracking has three layers: a repeater's DataSourceChanged
 * subscribes to its collection, and the collection's Add and Remove changes keep a per-location
 * PropertyChanged subscription set in _smartRepeaterLocationSubscriptions. An Address change then
 * reloads both repeaters and may refresh the preview.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinStatusBar;
using ZenlaNia.Citavi.Shell.Controls.Editors;
using ZenlaNia.Citavi.Shell.Controls.Preview;
using ZenlaNia.Citavi.Shell.Controls.SmartRepeaters;
using ZenlaNia.Collections;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
    public partial class MainForm : ISupportReferenceSelection
    {

        /// <summary>
        /// Finds cards by the Reference stored in each result checkbox's Tag. It removes and
        /// disposes the parent Panel of each match, resets the right pane if the selected card was
        /// among them, and then updates the counters and the status and button texts.
        /// </summary>
        private void RemoveImportedAiPaperSearchCards(ICollection<Reference> importedReferences)
        {
            // With no results panel there are no cards, so the method returns before touching the
            // counters.
            if (_aiPaperSearchResultsPanel == null)
                return;

            // Turns the imported references into a set, so each checkbox costs one hash lookup
            // instead of a scan of the collection.
            var importedReferenceSet = new HashSet<Reference>(importedReferences);
            var removedSelectedCard = false;

            // Loops over a snapshot because the loop body removes entries from
            // _aiPaperSearchResultCheckBoxes, and changing a list while enumerating it directly
            // would throw.
            foreach (var checkBox in _aiPaperSearchResultCheckBoxes.ToList())
            {
                // Skips checkboxes whose Tag is not a Reference, as well as references that were
                // not imported.
                if (checkBox.Tag is not Reference reference || !importedReferenceSet.Contains(reference))
                    continue;

                _aiPaperSearchResultCheckBoxes.Remove(checkBox);

                // The card is removed only when the checkbox sits directly in a Panel. If it does
                // not, the checkbox leaves the list but its control stays on screen.
                if (checkBox.Parent is System.Windows.Forms.Panel card)
                {
                    // Clears both the selected card and the active reference, so neither keeps
                    // pointing at a disposed card.
                    if (_aiPaperSearchSelectedCard == card)
                    {
                        _aiPaperSearchSelectedCard = null;
                        _aiPaperSearchActiveReference = null;
                        removedSelectedCard = true;
                    }

                    _aiPaperSearchResultsPanel.Controls.Remove(card);
                    // Removing a control from Controls does not dispose it, so the card is
                    // disposed here after it leaves the panel.
                    card.Dispose();
                }
            }

            // The right pane is reset once after the loop, not once per removed card, and only
            // when the selected card was removed. The preview mode goes back to Abstract.
            if (removedSelectedCard)
            {
                _aiPaperSearchPreviewMode = AiPaperSearchPreviewMode.Abstract;
                ClearAiPaperSearchRightPane();
                RefreshRightPanePreviewTools();
            }

            // Both counters move by the full size of importedReferences, even when some references
            // had no card. Math.Max keeps the displayed count from going negative: with 3
            // displayed and 5 imported, it becomes 0 and the already-in-project count rises by 5.
            _aiPaperSearchDisplayedCount = Math.Max(0, _aiPaperSearchDisplayedCount - importedReferences.Count);
            _aiPaperSearchAlreadyInProjectCount += importedReferences.Count;
            UpdateAiPaperSearchStatusBarText();
            UpdateAiPaperSearchAddButton();
        }
        /// <summary>
        /// Works on whatever _activeReference holds when called. A stop call must therefore run
        /// before the field is replaced, or the handlers stay on the old reference.
        /// </summary>
        void ObserveActiveReference(bool start)
        {
            if (start)
            {
                _activeReference.PropertyChanged += activeReference_PropertyChanged;
                _activeReference.Tasks.CollectionChanged += activeReferenceTasks_CollectionChanged;
            }
            else
            {
                _activeReference.PropertyChanged -= activeReference_PropertyChanged;
                _activeReference.Tasks.CollectionChanged -= activeReferenceTasks_CollectionChanged;
            }
        }
        /// <summary>
        /// Looks up the status bar panel by the key "BusyIndicatorAnimation" and hooks its
        /// control's Click together with five BackgroundTasks events, all added or all removed as
        /// one group.
        /// </summary>
        private void ObserveBackgroundTasks(bool start)
        {
            if (start)
            {
                statusBar.Panels["BusyIndicatorAnimation"].Control.Click += this.BusyIndicatorControlClick;
                CitaviEngine.BackgroundTasks.CollectionChanged += this.BackgroundTasks_CollectionChanged;
                CitaviEngine.BackgroundTasks.BackgroundTaskFaulted += this.BackgroundTasks_BackgroundTaskFaulted;
                CitaviEngine.BackgroundTasks.BackgroundTaskCompleted += this.BackgroundTasks_BackgroundTaskCompleted;
                CitaviEngine.BackgroundTasks.BackgroundTaskCleanupCompleted += this.BackgroundTasks_BackgroundTaskCleanupCompleted;
                CitaviEngine.BackgroundTasks.BackgroundTaskRestarted += this.BackgroundTasks_BackgroundTaskRestarted;
            }
            else
            {
                statusBar.Panels["BusyIndicatorAnimation"].Control.Click -= this.BusyIndicatorControlClick;
                CitaviEngine.BackgroundTasks.CollectionChanged -= this.BackgroundTasks_CollectionChanged;
                CitaviEngine.BackgroundTasks.BackgroundTaskFaulted -= this.BackgroundTasks_BackgroundTaskFaulted;
                CitaviEngine.BackgroundTasks.BackgroundTaskCompleted -= this.BackgroundTasks_BackgroundTaskCompleted;
                CitaviEngine.BackgroundTasks.BackgroundTaskCleanupCompleted -= this.BackgroundTasks_BackgroundTaskCleanupCompleted;
                CitaviEngine.BackgroundTasks.BackgroundTaskRestarted -= this.BackgroundTasks_BackgroundTaskRestarted;
            }
        }
        /// <summary>
        /// For projects that are not DesktopCloud, both start and stop return without doing
        /// anything, because CloudProjectInfo is only reached for that project type.
        /// </summary>
        private void ObserveChat(bool start)
        {
            if (Project.ProjectType != ProjectType.DesktopCloud)
                return;

            if (start)
            {
                Project.DesktopProjectConfiguration.CloudProjectInfo.ReceivedChatMessage += CloudProjectInfo_ReceivedChatMessage;
            }
            else
            {
                Project.DesktopProjectConfiguration.CloudProjectInfo.ReceivedChatMessage -= CloudProjectInfo_ReceivedChatMessage;
            }
        }
        /// <summary>
        /// Uses the same DesktopCloud guard as ObserveChat, so cloud user list changes are followed
        /// only for cloud projects.
        /// </summary>
        private void ObserveCloudUsers(bool start)
        {
            if (Project.ProjectType != ProjectType.DesktopCloud)
                return;

            if (start)
            {
                Project.DesktopProjectConfiguration.CloudProjectInfo.UserInfos.CollectionChanged += UserInfos_CollectionChanged;
            }
            else
            {
                Project.DesktopProjectConfiguration.CloudProjectInfo.UserInfos.CollectionChanged -= UserInfos_CollectionChanged;
            }
        }
        /// <summary>
        /// Makes this form listen to a different MainForm instance's PreviewFullScreenFormHidden
        /// event. The caller passes the form to watch and must stop with the same instance.
        /// </summary>
        internal void ObservePreviewFullScreenMainForms(MainForm mainForm, bool start)
        {
            if (start)
            {
                mainForm.PreviewFullScreenFormHidden += MainForm_PreviewFullScreenFormHidden;
            }
            else
            {
                mainForm.PreviewFullScreenFormHidden -= MainForm_PreviewFullScreenFormHidden;
            }
        }
        /// <summary>
        /// Hooks three drag-drop notifications and the selection changes of the knowledge organizer
        /// categories editor.
        /// </summary>
        void ObserveKnowledgeOrganizerCategoryEditor(bool start)
        {
            if (start)
            {
                knowledgeOrganizerCategoriesEditor.KnowledgeItemsDragDropMoveEffectStarts += knowledgeOrganizerCategoryEditor_KnowledgeItemsDragDropMoveEffectStarts;
                knowledgeOrganizerCategoriesEditor.KnowledgeItemsDragDropMoveEffectFinished += knowledgeOrganizerCategoryEditor_KnowledgeItemsDragDropMoveEffectFinished;
                knowledgeOrganizerCategoriesEditor.KnowledgeItemsDragDropEffectFinished += knowledgeOrganizerCategoryEditor_KnowledgeItemsDragDropEffectFinished;
                knowledgeOrganizerCategoriesEditor.SelectedCategories.CollectionChanged += KnowledgeOrganizerCatgoriesEditor_SelectedCategories_CollectionChanged;
            }
            else
            {
                knowledgeOrganizerCategoriesEditor.KnowledgeItemsDragDropMoveEffectStarts -= knowledgeOrganizerCategoryEditor_KnowledgeItemsDragDropMoveEffectStarts;
                knowledgeOrganizerCategoriesEditor.KnowledgeItemsDragDropMoveEffectFinished -= knowledgeOrganizerCategoryEditor_KnowledgeItemsDragDropMoveEffectFinished;
                knowledgeOrganizerCategoriesEditor.KnowledgeItemsDragDropEffectFinished -= knowledgeOrganizerCategoryEditor_KnowledgeItemsDragDropEffectFinished;
                knowledgeOrganizerCategoriesEditor.SelectedCategories.CollectionChanged -= KnowledgeOrganizerCatgoriesEditor_SelectedCategories_CollectionChanged;
            }
        }
        void ObserveKnowledgeOrganizerFilterSet(bool start)
        {
            // Acts on the filter set held at call time. If _knowledgeOrganizerFilterSet is
            // swapped, stop must run on the old set first.
            if (start) _knowledgeOrganizerFilterSet.Filters.CollectionChanged += knowledgeOrganizerFilters_CollectionChanged;
            else _knowledgeOrganizerFilterSet.Filters.CollectionChanged -= knowledgeOrganizerFilters_CollectionChanged;
        }
        void ObserveReferenceEditorQuotationsFilterSet(bool start)
        {
            // If the filter set is null at start, nothing is attached, and a set assigned later is
            // not observed until this method is called again.
            if (_referenceEditorQuotationsFilterSet == null) return;
            if (start) _referenceEditorQuotationsFilterSet.Filters.CollectionChanged += referenceEditorQuotationsFilters_CollectionChanged;
            else _referenceEditorQuotationsFilterSet.Filters.CollectionChanged -= referenceEditorQuotationsFilters_CollectionChanged;
        }
        /// <summary>
        /// Start hooks only the repeater-level events, because per-location subscriptions are
        /// created later through DataSourceChanged. Stop also drops every per-location
        /// subscription, so none outlive the repeaters.
        /// </summary>
        private void ObserveLocations(bool start)
        {
            if (start)
            {
                uriLocationsSmartRepeater.RetryButtonClicked += RetryButtonClicked;
                locationsSmartRepeater.RetryButtonClicked += RetryButtonClicked;
                uriLocationsSmartRepeater.DataSourceChanged += LocationSmartRepeater_DataSourceChanged;
                locationsSmartRepeater.DataSourceChanged += LocationSmartRepeater_DataSourceChanged;
            }
            else
            {
                uriLocationsSmartRepeater.RetryButtonClicked -= RetryButtonClicked;
                locationsSmartRepeater.RetryButtonClicked -= RetryButtonClicked;
                uriLocationsSmartRepeater.DataSourceChanged -= LocationSmartRepeater_DataSourceChanged;
                locationsSmartRepeater.DataSourceChanged -= LocationSmartRepeater_DataSourceChanged;
                // Removes every Location PropertyChanged handler recorded in the tracking set,
                // whichever repeater created it.
                UnsubscribeAllLocationPropertyChanged();
            }
        }

        /// <summary>
        /// Runs when a repeater gets a new data source. It attaches the collection handler and
        /// subscribes each location already in the collection, because those locations raise no Add
        /// event.
        /// </summary>
        private void LocationSmartRepeater_DataSourceChanged(object sender, EventArgs e)
        {
            if (sender is not LocationSmartRepeater repeater || repeater.DataSource == null)
                return;

            // Unsubscribe to avoid double subscription
            repeater.DataSource.CollectionChanged -= LocationDataSource_CollectionChanged;
            // Removing first makes the add idempotent for the same collection: C# events accept
            // one delegate several times, and each copy would fire.
            repeater.DataSource.CollectionChanged += LocationDataSource_CollectionChanged;

            foreach (var location in repeater.DataSource)
            {
                // Locations already tracked, for example ones shown by both repeaters, are skipped
                // inside the subscribe helper.
                SubscribeLocationPropertyChangedForSmartRepeater(location);
            }
        }

        /// <summary>
        /// Keeps the per-location subscriptions in step with the collection: Add subscribes and
        /// Remove unsubscribes. Other change types, and events without records, are ignored.
        /// </summary>
        private void LocationDataSource_CollectionChanged(object sender, CollectionChangedEventArgs<Location> e)
        {
            if (!e.HasRecords)
                return;

            // A lazy projection; it is enumerated only in the branch that matches the change type.
            var affectedLocations = e.Records.Select(record => record.Item);

            if (e.ChangeType == CollectionChangeType.Add)
            {
                foreach (var location in affectedLocations)
                {
                    SubscribeLocationPropertyChangedForSmartRepeater(location);
                }
            }
            else if (e.ChangeType == CollectionChangeType.Remove)
            {
                foreach (var location in affectedLocations)
                {
                    UnsubscribeLocationPropertyChangedForSmartRepeater(location);
                }
            }
        }
        /// <summary>
        /// The tracking set ensures each location gets at most one handler, even when several
        /// sources or repeated events report it. Null locations are ignored.
        /// </summary>
        private void SubscribeLocationPropertyChangedForSmartRepeater(Location location)
        {
            if (location == null || _smartRepeaterLocationSubscriptions.Contains(location))
                return;

            _smartRepeaterLocationSubscriptions.Add(location);
            location.PropertyChanged += Location_PropertyChangedForSmartRepeater;
        }

        /// <summary>
        /// Only a location found in the tracking set is detached, so an unknown or null location is
        /// a no-op.
        /// </summary>
        private void UnsubscribeLocationPropertyChangedForSmartRepeater(Location location)
        {
            if (location == null || !_smartRepeaterLocationSubscriptions.Contains(location))
                return;

            location.PropertyChanged -= Location_PropertyChangedForSmartRepeater;
            _smartRepeaterLocationSubscriptions.Remove(location);
        }

        private void UnsubscribeAllLocationPropertyChanged()
        {
            // Iterates over a copy of the set, then clears it, so a later subscribe call attaches
            // the handler again.
            foreach (var location in _smartRepeaterLocationSubscriptions.ToList())
            {
                location.PropertyChanged -= Location_PropertyChangedForSmartRepeater;
            }
            _smartRepeaterLocationSubscriptions.Clear();
        }

        private void Location_PropertyChangedForSmartRepeater(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only changes to "Address" trigger a refresh; all other property changes are ignored.
            if (e.PropertyName != "Address") return;
            var changedLocation = sender as Location;
            if (changedLocation == null) return;
            // PropertyChanged may be raised off the UI thread. In that case BeginInvoke queues the
            // refresh on the form's thread without waiting for it.
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)(() => RefreshLocationSmartRepeatersAndPreview(changedLocation)));
            }
            else
            {
                RefreshLocationSmartRepeatersAndPreview(changedLocation);
            }
        }

        /// <summary>
        /// Reloads both location repeaters. The preview is redrawn only when the changed location
        /// is the one PreviewControl is showing and its address status is Processing.
        /// </summary>
        private void RefreshLocationSmartRepeatersAndPreview(Location changedLocation)
        {
            locationsSmartRepeater?.Refresh(SmartRepeaterRefresh.ReloadData);
            uriLocationsSmartRepeater?.Refresh(SmartRepeaterRefresh.ReloadData);
            if (changedLocation != null &&
                PreviewControl?.ActiveLocation == changedLocation &&
                changedLocation.Address?.LinkedResourceStatus == LinkedResourceStatus.Processing)
            {
                PreviewControl.ShowLocationPreview(changedLocation);
            }
        }
        /// <summary>
        /// ActiveReferenceChanged and ActiveUriChanged share one handler,
        /// _previewControl_PreviewChanged, so both kinds of change take the same path.
        /// </summary>
        void ObservePreviewControl(bool start)
        {
            if (start)
            {
                _previewControl.ActivePreviewTypeChanged += _previewControl_ActivePreviewTypeChanged;
                _previewControl.ActiveReferenceChanged += _previewControl_PreviewChanged;
                _previewControl.ActiveUriChanged += _previewControl_PreviewChanged;
                _previewControl.BrowserDocumentCompleted += _previewControl_BrowserDocumentCompleted;
            }
            else
            {
                _previewControl.ActivePreviewTypeChanged -= _previewControl_ActivePreviewTypeChanged;
                _previewControl.ActiveReferenceChanged -= _previewControl_PreviewChanged;
                _previewControl.ActiveUriChanged -= _previewControl_PreviewChanged;
                _previewControl.BrowserDocumentCompleted -= _previewControl_BrowserDocumentCompleted;
            }
        }
        void ObserveProjectAllCategories(bool start)
        {
            // A repeated call with the current state returns at once, so the handlers are never
            // added twice or removed when they were never added.
            if (start == _observingProjectAllCategories)
                return;

            // The flag changes before the disposed check below. A stop on a disposed project still
            // records the form as no longer observing, so a later start can attach again.
            _observingProjectAllCategories = start;
            if (start)
            {
                Project.AllCategories.BeforeRemoveRange += ProjectAllCategories_BeforeRemoveRange;
                Project.AllCategories.AfterRemoveRange += ProjectAllCategories_AfterRemoveRange;
            }
            else
            {
                // Once Project is disposed, the collections are not touched and the handlers are
                // not detached.
                if (Project.IsDisposed)
                    return;

                Project.AllCategories.BeforeRemoveRange -= ProjectAllCategories_BeforeRemoveRange;
                Project.AllCategories.AfterRemoveRange -= ProjectAllCategories_AfterRemoveRange;
            }
        }
        /// <summary>
        /// Uses the same flag guard and disposed check for the four filtered knowledge item
        /// collections.
        /// </summary>
        void ObserveProjectKnowledgeItems(bool start)
        {
            if (start == _observingProjectKnowledgeItems)
                return;

            _observingProjectKnowledgeItems = start;
            if (start)
            {
                Project.AllKnowledgeItemsFiltered.CollectionChanged += AllKnowledgeItems_CollectionChanged;
                Project.KnowledgeItemsWithNoCategoryFiltered.CollectionChanged += ProjectKnowledgeItemsWithNoCategoryFiltered_CollectionChanged;
                Project.KnowledgeItemsWithNoGroupFiltered.CollectionChanged += KnowledgeItemsWithNoGroupFiltered_CollectionChanged;
                Project.KnowledgeItemsWithNoKeywordFiltered.CollectionChanged += ProjectKnowledgeItemsWithNoKeywordFiltered_CollectionChanged;
            }
            else
            {
                if (Project.IsDisposed)
                    return;

                Project.AllKnowledgeItemsFiltered.CollectionChanged -= AllKnowledgeItems_CollectionChanged;
                Project.KnowledgeItemsWithNoCategoryFiltered.CollectionChanged -= ProjectKnowledgeItemsWithNoCategoryFiltered_CollectionChanged;
                Project.KnowledgeItemsWithNoGroupFiltered.CollectionChanged -= KnowledgeItemsWithNoGroupFiltered_CollectionChanged;
                Project.KnowledgeItemsWithNoKeywordFiltered.CollectionChanged -= ProjectKnowledgeItemsWithNoKeywordFiltered_CollectionChanged;
            }
        }
        /// <summary>
        /// Uses the same flag guard and disposed check for the project's task items collection.
        /// </summary>
        void ObserveProjectAllTaskItems(bool start)
        {
            if (start == _observingProjectAllTaskItems)
                return;

            _observingProjectAllTaskItems = start;
            if (start)
            {
                Project.AllTaskItems.CollectionChanged += ProjectAllTaskItems_CollectionChanged;
            }
            else
            {
                if (Project.IsDisposed)
                    return;

                Project.AllTaskItems.CollectionChanged -= ProjectAllTaskItems_CollectionChanged;
            }
        }
        /// <summary>
        /// Has no flag guard, so a second start attaches the handler a second time; start and stop
        /// calls must stay balanced.
        /// </summary>
        void ObserveProjectEntityLinks(bool start)
        {
            if (start) Project.EntityLinks.CollectionChanged += EntityLinks_CollectionChanged;
            else Project.EntityLinks.CollectionChanged -= EntityLinks_CollectionChanged;
        }
        /// <summary>
        /// CloudSpaceExceeded is hooked with no project type check, unlike the chat and user
        /// methods above.
        /// </summary>
        void ObserveCloudSpaceExceeded(bool start)
        {
            if (start)
            {
                Project.CloudSpaceExceeded += this.CloudSpaceExceeded;
            }
            else
            {
                Project.CloudSpaceExceeded -= this.CloudSpaceExceeded;
            }
        }
        /// <summary>
        /// Groups get the plain change event plus the before and after range-removal events, added
        /// and removed together.
        /// </summary>
        void ObserveProjectGroups(bool start)
        {
            if (start)
            {
                Project.Groups.CollectionChanged += Groups_CollectionChanged;
                Project.Groups.BeforeRemoveRange += Groups_BeforeRemoveRange;
                Project.Groups.AfterRemoveRange += Groups_AfterRemoveRange;
            }
            else
            {
                Project.Groups.CollectionChanged -= Groups_CollectionChanged;
                Project.Groups.BeforeRemoveRange -= Groups_BeforeRemoveRange;
                Project.Groups.AfterRemoveRange -= Groups_AfterRemoveRange;
            }
        }
        /// <summary>
        /// For import groups, only the range-removal pair is observed, not ordinary collection
        /// changes.
        /// </summary>
        void ObserveProjectImportGroups(bool start)
        {
            if (start)
            {
                Project.ImportGroups.BeforeRemoveRange += ImportGroups_BeforeRemoveRange;
                Project.ImportGroups.AfterRemoveRange += ImportGroups_AfterRemoveRange;
            }
            else
            {
                Project.ImportGroups.BeforeRemoveRange -= ImportGroups_BeforeRemoveRange;
                Project.ImportGroups.AfterRemoveRange -= ImportGroups_AfterRemoveRange;
            }
        }
        /// <summary>
        /// Keywords observe the same three events as Groups.
        /// </summary>
        void ObserveProjectKeywords(bool start)
        {
            if (start)
            {
                Project.Keywords.BeforeRemoveRange += Keywords_BeforeRemoveRange;
                Project.Keywords.CollectionChanged += ProjectKeywords_CollectionChanged;
                Project.Keywords.AfterRemoveRange += Keywords_AfterRemoveRange;
            }
            else
            {
                Project.Keywords.BeforeRemoveRange -= Keywords_BeforeRemoveRange;
                Project.Keywords.CollectionChanged -= ProjectKeywords_CollectionChanged;
                Project.Keywords.AfterRemoveRange -= Keywords_AfterRemoveRange;
            }
        }
        void ObserveProjectPeriodicals(bool start)
        {
            if (start) Project.Periodicals.CollectionChanged += ProjectPeriodicals_CollectionChanged;
            else Project.Periodicals.CollectionChanged -= ProjectPeriodicals_CollectionChanged;
        }
        void ObserveProjectPersons(bool start)
        {
            if (start) Project.Persons.CollectionChanged += ProjectPersons_CollectionChanged;
            else Project.Persons.CollectionChanged -= ProjectPersons_CollectionChanged;
        }
        void ObserveProjectPublishers(bool start)
        {
            if (start) Project.Publishers.CollectionChanged += ProjectPublishers_CollectionChanged;
            else Project.Publishers.CollectionChanged -= ProjectPublishers_CollectionChanged;
        }
        /// <summary>
        /// Guarded by _observingProjectReferences in the same way as ObserveProjectAllCategories,
        /// including the early return on a disposed project.
        /// </summary>
        void ObserveProjectReferences(bool start)
        {
            if (start == _observingProjectReferences)
                return;

            _observingProjectReferences = start;

            if (start)
            {
                Project.References.CollectionChanged += ProjectReferences_CollectionChanged;
            }
            else
            {
                if (Project.IsDisposed)
                    return;

                Project.References.CollectionChanged -= ProjectReferences_CollectionChanged;
            }
        }
        /// <summary>
        /// Subscribes the three no-category, no-keyword and no-group reference lists under one
        /// flag, so they always start and stop together.
        /// </summary>
        void ObserveProjectReferencesWithNoCatgoryOrKeywordOrGroup(bool start)
        {
            if (start == _observingProjectReferencesWithNoCatgoryOrKeyword)
                return;

            _observingProjectReferencesWithNoCatgoryOrKeyword = start;
            if (start)
            {
                Project.ReferencesWithNoCategory.CollectionChanged += ProjectReferencesWithNoCategory_CollectionChanged;
                Project.ReferencesWithNoKeyword.CollectionChanged += ProjectReferencesWithNoKeyword_CollectionChanged;
                Project.ReferencesWithNoGroup.CollectionChanged += ReferencesWithNoGroup_CollectionChanged;
            }
            else
            {
                if (Project.IsDisposed)
                    return;

                Project.ReferencesWithNoCategory.CollectionChanged -= ProjectReferencesWithNoCategory_CollectionChanged;
                Project.ReferencesWithNoKeyword.CollectionChanged -= ProjectReferencesWithNoKeyword_CollectionChanged;
                Project.ReferencesWithNoGroup.CollectionChanged -= ReferencesWithNoGroup_CollectionChanged;
            }
        }
        /// <summary>
        /// Has no flag guard, like the periodicals, persons and publishers methods, so start and
        /// stop calls must stay paired.
        /// </summary>
        void ObserveProjectSeriesTitles(bool start)
        {
            if (start) Project.SeriesTitles.CollectionChanged += ProjectSeriesTitles_CollectionChanged;
            else Project.SeriesTitles.CollectionChanged -= ProjectSeriesTitles_CollectionChanged;
        }
    }
}
