/*
 * Handles drag-and-drop and selection events for the reference editor's keyword grids and
 * navigation grid. Dropping dragged references or knowledge items on a keyword row adds that
 * keyword to them. For references, the drop can also remove the source keyword (move) or clear
 * every keyword when dropped on the top grid. The navigation grid handlers extend a Shift
 * selection from a programmatic anchor row, switch the active reference when a row activates, and
 * import dropped files as new references. Each DragOver handler repeats its DragDrop handler's
 * checks, so the cursor effect matches what the drop will do. Bulk edits first record the
 * navigation grid's update and event state and the preview's suspension, then restore exactly
 * those values in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Shell.Controls.SmartRepeaters;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
    public partial class MainForm : ISupportReferenceSelection
    {
        #region Event Handlers      

        #region Keywords

        /// <summary>
        /// Applies a drop on a keyword row. The result depends on the payload: a
        /// ReferenceEditorDragDropBag copies or moves references to the keyword; a knowledge-item
        /// collection has the keyword added to each item. Recognized payloads that fail a check
        /// reach the final line and get DragDropEffects.None.
        /// </summary>
        void referenceEditorKeywordsGrid_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ReferenceEditorDragDropBag)))
            {
                var referenceEditorDragDropBag = e.Data.GetData(typeof(ReferenceEditorDragDropBag)) as ReferenceEditorDragDropBag;
                // Accepts the bag only if it comes from this project, compared ordinally by key,
                // and carries at least one selected row.
                if (referenceEditorDragDropBag is not null && string.CompareOrdinal(referenceEditorDragDropBag.ProjectKey, Project.Key) == 0 && referenceEditorDragDropBag.SelectedRows is not null && referenceEditorDragDropBag.SelectedRows.Count > 0)
                {
                    var location = referenceEditorKeywordsGrid.PointToClient(new Point(e.X, e.Y));
                    var row = referenceEditorKeywordsGrid.GetRowFromPoint(location);
                    if (row is not null)
                    {
                        var targetKeyword = row.GetSourceItem<Keyword, ReferenceEditorKeywordDisplayItem>();
                        // Dropping onto the keyword the drag started from does nothing, and the
                        // effect falls through to None.
                        if (targetKeyword is not null && targetKeyword != referenceEditorDragDropBag.SourceKeyword)
                        {
                            // The source decides the effect. From the all-references node the drop
                            // is a Copy. From the no-keyword node it is a Move, and tracking of
                            // references without keywords is suspended. From a keyword, the Ctrl
                            // key decides. Any other source is rejected.
                            if (referenceEditorDragDropBag.SourceIsAllReferences)
                            {
                                e.Effect = DragDropEffects.Copy;
                                Project.ResumeTrackingOfReferencesWithNoKeyword();
                            }
                            else if (referenceEditorDragDropBag.SourceIsReferencesWithNoKeyword)
                            {
                                e.Effect = DragDropEffects.Move;
                                // Leaves tracking suspended after the drop; the alert in the
                                // finally block tells the user when that setting warns about it.
                                Project.SuspendTrackingOfReferencesWithNoKeyword();
                            }
                            else if (referenceEditorDragDropBag.SourceKeyword is not null)
                            {
                                // In DragEventArgs.KeyState, bit 8 is the Ctrl key. So Ctrl+drop
                                // copies, and a plain drop moves the references off the source
                                // keyword.
                                e.Effect = (e.KeyState & 8) == 8 ? DragDropEffects.Copy : DragDropEffects.Move;
                                Project.ResumeTrackingOfReferencesWithNoKeyword();
                            }
                            else
                            {
                                e.Effect = DragDropEffects.None;
                                return;
                            }

                            // Records the current states so the finally block puts back exactly
                            // what a caller had set. If the grid was already updating, this method
                            // neither begins nor ends the update.
                            var updatingCache = referenceEditorNavigationGrid.IsUpdating;
                            var eventsEnabled = referenceEditorNavigationGrid.EventManager.AllEventsEnabled;
                            var previewEventsSuspended = PreviewControl.EventsSuspended;

                            try
                            {
                                // Only a Move freezes the navigation grid and the preview. A Copy
                                // runs the edits with both live.
                                if (e.Effect == DragDropEffects.Move)
                                {
                                    if (!updatingCache)
                                        referenceEditorNavigationGrid.BeginUpdate();
                                    referenceEditorNavigationGrid.EventManager.AllEventsEnabled = false;

                                    if (!previewEventsSuspended)
                                        PreviewControl.EventsSuspended = true;
                                }

                                GenericProgressDialog.RunAction(this, () =>
                                {
                                    foreach (var reference in referenceEditorDragDropBag.References)
                                    {
                                        // The Contains check stops a reference from getting the
                                        // same keyword twice.
                                        if (!reference.Keywords.Contains(targetKeyword))
                                            reference.Keywords.Add(targetKeyword);
                                        // Removes a keyword only on a Move with a source keyword.
                                        // From the no-keyword node SourceKeyword is null, so the
                                        // keyword is only added.
                                        if (referenceEditorDragDropBag.SourceKeyword is not null && e.Effect == DragDropEffects.Move)
                                        {
                                            reference.Keywords.Remove(referenceEditorDragDropBag.SourceKeyword);
                                        }
                                    }
                                });
                            }
                            finally
                            {
                                if (e.Effect == DragDropEffects.Move)
                                {
                                    referenceEditorNavigationGrid.EventManager.AllEventsEnabled = eventsEnabled;
                                    if (!updatingCache)
                                        referenceEditorNavigationGrid.EndUpdate();

                                    if (!previewEventsSuspended)
                                        PreviewControl.EventsSuspended = false;

                                    // Grid events were off during the edits, so the active
                                    // reference is applied again by hand. This happens only if
                                    // events were enabled before the drop.
                                    if (eventsEnabled && referenceEditorNavigationGrid.ActiveRow is not null)
                                    {
                                        ChangeActiveReference(referenceEditorNavigationGrid.ActiveRow.GetSourceItem<Reference, ReferenceNavigationGridDisplayItem>());
                                    }

                                    if (!previewEventsSuspended)
                                        RefreshPreview(false, true);
                                }

                                // Warns that the no-keyword node is updated lazily, but only when
                                // the setting is on and tracking is still suspended after a drop
                                // from that node.
                                if (Program.Settings.Warnings.LazyUpdateOfNoCategoriesOrNoKeywordsNode && Project.IsTrackingOfReferencesWithNoKeywordSuspended)
                                {
                                    ShowDesktopAlert(DesktopAlertContext.LazyUpdateOfReferencesWithNoKeyword);
                                }
                            }

                            // Returns early so the None effect at the end does not overwrite the
                            // effect chosen above.
                            return;
                        }
                    }
                }
            }
            else if (e.Data.GetDataPresent(typeof(NotificationCollection<KnowledgeItem>)))
            {
                var MemoDropBag = e.Data.GetData(typeof(NotificationCollection<KnowledgeItem>)) as NotificationCollection<KnowledgeItem>;
                // Checks the project only on the first item. An empty collection is rejected.
                if (MemoDropBag is not null && MemoDropBag.Count != 0 && MemoDropBag[0].Project == Project)
                {
                    var location = referenceEditorKeywordsGrid.PointToClient(new Point(e.X, e.Y));
                    // A 20-pixel band at the top and bottom edges scrolls the grid one line, so
                    // rows outside the view can be reached during the drop.
                    if (location.Y < 20)
                        referenceEditorKeywordsGrid.ActiveRowScrollRegion.Scroll(RowScrollAction.LineUp);
                    else if (location.Y > referenceEditorKeywordsGrid.Height - 20)
                        referenceEditorKeywordsGrid.ActiveRowScrollRegion.Scroll(RowScrollAction.LineDown);

                    var row = referenceEditorKeywordsGrid.GetRowFromPoint(location);
                    if (row is not null)
                    {
                        var targetKeyword = row.GetSourceItem<Keyword, ReferenceEditorKeywordDisplayItem>();
                        if (targetKeyword is not null)
                        {
                            // Collects the quotation repeaters of every main form in this
                            // project's shell that shows the reference editor's Quotations tab,
                            // since those views show knowledge-item keywords.
                            var repeaters = ProjectShell.GetShell(Project).MainForms
                                .Where(mainForm => mainForm.ActiveWorkspace == MainFormWorkspace.ReferenceEditor && mainForm.ActiveReferenceEditorTabPage == MainFormReferencesTabPage.Quotations)
                                .Select(mainForm => mainForm.quotationSmartRepeater).ToList();

                            try
                            {
                                // Suspends refresh on each repeater while keywords are added. The
                                // finally block resumes them even if an add throws.
                                foreach (var repeater in repeaters)
                                    repeater.SuspendRefresh();

                                foreach (var knowledgeItem in MemoDropBag)
                                    if (!knowledgeItem.Keywords.Contains(targetKeyword))
                                        knowledgeItem.Keywords.Add(targetKeyword);
                            }
                            finally
                            {
                                foreach (var repeater in repeaters)
                                    repeater.ResumeRefresh();
                            }

                            return;
                        }
                    }
                }
            }
            else
            {
                // Returns for unknown data formats without touching e.Effect.
                return;
            }

            e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Sets the drag cursor effect using the same checks as the drop handler, without changing
        /// any data. For a reference bag it also auto-scrolls within 20 pixels of the grid's top
        /// and bottom edges.
        /// </summary>
        void referenceEditorKeywordsGrid_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ReferenceEditorDragDropBag)))
            {
                var referenceEditorDragDropBag = e.Data.GetData(typeof(ReferenceEditorDragDropBag)) as ReferenceEditorDragDropBag;
                if (referenceEditorDragDropBag is not null && string.CompareOrdinal(referenceEditorDragDropBag.ProjectKey, Project.Key) == 0 && referenceEditorDragDropBag.SelectedRows is not null && referenceEditorDragDropBag.SelectedRows.Count > 0)
                {
                    var location = referenceEditorKeywordsGrid.PointToClient(new Point(e.X, e.Y));
                    if (location.Y < 20)
                        referenceEditorKeywordsGrid.ActiveRowScrollRegion.Scroll(RowScrollAction.LineUp);
                    else if (location.Y > referenceEditorKeywordsGrid.Height - 20)
                        referenceEditorKeywordsGrid.ActiveRowScrollRegion.Scroll(RowScrollAction.LineDown);

                    var row = referenceEditorKeywordsGrid.GetRowFromPoint(location);
                    if (row is not null)
                    {
                        var targetKeyword = row.GetSourceItem<Keyword, ReferenceEditorKeywordDisplayItem>();
                        if (targetKeyword is not null && targetKeyword != referenceEditorDragDropBag.SourceKeyword)
                        {
                            // The three source cases match the drop: all references gives Copy,
                            // the no-keyword node gives Move, and a keyword source gives Copy with
                            // Ctrl held (bit 8), else Move.
                            if (referenceEditorDragDropBag.SourceIsAllReferences)
                            {
                                e.Effect = DragDropEffects.Copy;
                                return;
                            }
                            if (referenceEditorDragDropBag.SourceIsReferencesWithNoKeyword)
                            {
                                e.Effect = DragDropEffects.Move;
                                return;
                            }
                            if (referenceEditorDragDropBag.SourceKeyword is not null)
                            {
                                e.Effect = (e.KeyState & 8) == 8 ? DragDropEffects.Copy : DragDropEffects.Move;
                                return;
                            }
                        }
                    }
                }
            }
            else if (e.Data.GetDataPresent(typeof(NotificationCollection<KnowledgeItem>)))
            {
                var knowledgeItems = e.Data.GetData(typeof(NotificationCollection<KnowledgeItem>)) as NotificationCollection<KnowledgeItem>;
                if (knowledgeItems is not null && knowledgeItems.Count != 0 && knowledgeItems[0].Project == Project)
                {
                    var location = referenceEditorKeywordsGrid.PointToClient(new Point(e.X, e.Y));
                    if (location.Y < 20)
                        referenceEditorKeywordsGrid.ActiveRowScrollRegion.Scroll(RowScrollAction.LineUp);
                    else if (location.Y > referenceEditorKeywordsGrid.Height - 20)
                        referenceEditorKeywordsGrid.ActiveRowScrollRegion.Scroll(RowScrollAction.LineDown);

                    var row = referenceEditorKeywordsGrid.GetRowFromPoint(location);
                    if (row is not null)
                    {
                        var targetKeyword = row.GetSourceItem<Keyword, ReferenceEditorKeywordDisplayItem>();
                        if (targetKeyword is not null)
                        {
                            // Knowledge items can only gain keywords here, so their effect is
                            // always Copy.
                            e.Effect = DragDropEffects.Copy;
                            return;
                        }
                    }
                }
            }
            else
            {
                return;
            }

            // Reached when the payload is recognized but a check failed, such as another project,
            // no row under the cursor, or the source keyword itself.
            e.Effect = DragDropEffects.None;
        }

        void referenceEditorKeywordsGrid_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double-clicking anything that is not a keyword item, such as empty space, does
            // nothing.
            var item = referenceEditorKeywordsGrid.GetListObjectFromPoint(e.Location) as ReferenceEditorKeywordDisplayItem;
            if (item is null)
                return;
            ProjectShell.ShowKeywordForm(item.Keyword);
        }

        /// <summary>
        /// Turns a single selected row in the top keyword grid into a filter. Visible row 0 clears
        /// every filter, and visible row 1 replaces them with the references-with-no-keyword
        /// filter. Nothing happens while events are suspended, when another filter tab is active,
        /// or when more or fewer than one row is selected.
        /// </summary>
        void referenceEditorKeywordsTopGrid_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
        {
            if (EventsSuspended || ActiveReferenceEditorFilterTab != ReferenceEditorFilterTab.Keywords)
                return;

            if (referenceEditorKeywordsTopGrid.Selected.Rows.Count == 1)
            {
                if (referenceEditorKeywordsTopGrid.Rows.GetRowAtVisibleIndex(0).Selected)
                {
                    _referenceEditorFilterSet.Filters.Clear();
                }
                else if (referenceEditorKeywordsTopGrid.Rows.GetRowAtVisibleIndex(1).Selected)
                {
                    _referenceEditorFilterSet.Filters.ReplaceBy(new[] { new ReferenceFilter(ReferenceFilterType.ReferencesWithNoKeyword) });
                }
            }
        }

        /// <summary>
        /// Dropping references on a top-grid row other than visible index 0 removes all keywords
        /// from those references, after the user confirms. Drags that start from the no-keyword
        /// node, or that carry no references, are rejected.
        /// </summary>
        void referenceEditorKeywordsTopGrid_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ReferenceEditorDragDropBag)))
            {
                var bag = e.Data.GetData(typeof(ReferenceEditorDragDropBag)) as ReferenceEditorDragDropBag;
                if (bag is not null && string.CompareOrdinal(bag.ProjectKey, Project.Key) == 0 && bag.SelectedRows is not null && bag.SelectedRows.Count > 0)
                {
                    var location = referenceEditorKeywordsTopGrid.PointToClient(new Point(e.X, e.Y));
                    var row = referenceEditorKeywordsTopGrid.GetRowFromPoint(location);
                    if (row is not null && row.VisibleIndex != 0 && !bag.SourceIsReferencesWithNoKeyword && bag.References.Any())
                    {
                        // The default dialog button is Cancel (Button2). If the user cancels, the
                        // method does not return here, and the effect is reset to None at the end.
                        e.Effect = DragDropEffects.Move;
                        if (MessageBox.Show(this, Strings.DragOnNoKeywordsNode, ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.OK)
                        {
                            // Records and restores the navigation grid and preview states the same
                            // way the keyword-grid drop does, so a caller's update or suspension
                            // stays in place.
                            var updatingCache = referenceEditorNavigationGrid.IsUpdating;
                            var eventsEnabled = referenceEditorNavigationGrid.EventManager.AllEventsEnabled;
                            var previewEventsSuspended = PreviewControl.EventsSuspended;

                            try
                            {
                                if (!updatingCache)
                                    referenceEditorNavigationGrid.BeginUpdate();
                                referenceEditorNavigationGrid.EventManager.AllEventsEnabled = false;

                                if (!previewEventsSuspended)
                                    PreviewControl.EventsSuspended = true;

                                GenericProgressDialog.RunAction(this, () =>
                                {
                                    // Clear runs inside the progress dialog, so a large selection
                                    // shows progress.
                                    foreach (var reference in bag.References)
                                        reference.Keywords.Clear();
                                });
                            }
                            finally
                            {
                                referenceEditorNavigationGrid.EventManager.AllEventsEnabled = eventsEnabled;
                                if (!updatingCache)
                                    referenceEditorNavigationGrid.EndUpdate();
                                if (!previewEventsSuspended)
                                    PreviewControl.EventsSuspended = false;
                                if (!previewEventsSuspended)
                                    RefreshPreview(false, true);
                            }

                            return;
                        }
                    }
                }
            }

            e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Mirrors the top-grid drop checks and shows Move over any row except visible index 0.
        /// </summary>
        void referenceEditorKeywordsTopGrid_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ReferenceEditorDragDropBag)))
            {
                var bag = e.Data.GetData(typeof(ReferenceEditorDragDropBag)) as ReferenceEditorDragDropBag;
                if (bag is not null && string.CompareOrdinal(bag.ProjectKey, Project.Key) == 0 && bag.SelectedRows is not null && bag.SelectedRows.Count > 0)
                {
                    var location = referenceEditorKeywordsTopGrid.PointToClient(new Point(e.X, e.Y));
                    var row = referenceEditorKeywordsTopGrid.GetRowFromPoint(location);
                    if (row is not null && row.VisibleIndex != 0 && !bag.SourceIsReferencesWithNoKeyword && bag.References.Any())
                    {
                        e.Effect = DragDropEffects.Move;
                        return;
                    }
                }
            }

            e.Effect = DragDropEffects.None;
        }
        #endregion

        #region Navigation

        /// <summary>
        /// Keeps a Shift selection tied to the programmatic anchor row, selecting every visible row
        /// between the anchor and the active row. It does nothing when events are suspended or no
        /// anchor is set.
        /// </summary>
        void referenceEditorNavigationGrid_AfterSelectChange(Object sender, Infragistics.Win.UltraWinGrid.AfterSelectChangeEventArgs e)
        {
            if (EventsSuspended || _programmaticAnchorRow == null) return;

            // If Shift isn't held, the user's selection is now their own — 
            // drop the anchor and let their normal selection continue untouched.
            if ((ModifierKeys & Keys.Shift) == 0)
            {
                _programmaticAnchorRow = null;
                return;
            }

            // Preserve a sane anchor — if it's gone away, don't fight further.
            if (_programmaticAnchorRow.Hidden) return;

            var activeRow = referenceEditorNavigationGrid.ActiveRow;
            if (activeRow == null) return;

            // Works in visible indexes, so the order of the two ends does not matter. Example:
            // anchor at 7 and cursor at 3 give low 3 and high 7, and rows 3 to 7 are selected.
            int anchorIdx = _programmaticAnchorRow.VisibleIndex;
            int cursorIdx = activeRow.VisibleIndex;
            int low  = Math.Min(anchorIdx, cursorIdx);
            int high = Math.Max(anchorIdx, cursorIdx);

            bool previousEventsEnabled = referenceEditorNavigationGrid.EventManager.AllEventsEnabled;
            try
            {
                // Grid events are turned off while the selection is rebuilt, so clearing and
                // selecting rows does not fire this handler again. Afterwards they return to their
                // previous value, not simply to true.
                referenceEditorNavigationGrid.EventManager.AllEventsEnabled = false;
                referenceEditorNavigationGrid.Selected.Rows.Clear();
                for (int i = low; i <= high; i++)
                {
                    var row = referenceEditorNavigationGrid.Rows.GetRowAtVisibleIndex(i);
                    // Null rows are skipped, and so are hidden rows, so the range never selects a
                    // row that is not shown.
                    if (row != null && !row.Hidden) row.Selected = true;
                }
                // Leave ActiveRow alone — it's already where the user's eyes are.
            }
            finally
            {
                referenceEditorNavigationGrid.EventManager.AllEventsEnabled = previousEventsEnabled;
            }
        }

        /// <summary>
        /// Reacts to a new active row in the navigation grid. It does nothing while the form is
        /// disposing or events are suspended.
        /// </summary>
        void referenceEditorNavigationGrid_AfterRowActivate(object sender, EventArgs e)
        {
            if (IsDisposed || Disposing)
                return;

            if (EventsSuspended)
                return;

            // For an hidden row as active row disable grid selection.
            if (referenceEditorNavigationGrid.ActiveRow is not null && referenceEditorNavigationGrid.ActiveRow.Hidden)
            {
                // A hidden row must not stay active, so activation is cleared.
                referenceEditorNavigationGrid.ActiveRow = null;
            }
            else if (IsPreviewFullScreenForm)
            {
                // If the active reference was removed or deleted, close the preview.
                if (ActiveReference is not null && ActiveReference.IsBound == false)
                {
                    Close();
                }
            }
            else
            {
                if (referenceEditorNavigationGrid.ActiveRow is null)
                    return;

                // Get reference from navigation grid row
                var reference = referenceEditorNavigationGrid.ActiveRow.GetSourceItem<Reference, ReferenceNavigationGridDisplayItem>();
                // Activating the row of the reference that is already active does not reload it.
                if (reference is not null && reference == _activeReference)
                    return;

                try
                {
                    ChangeActiveReference(reference);
                }
                catch (AggregateException aggregateException)
                {
                    // An AggregateException from ChangeActiveReference is logged as a failed cloud
                    // load. The message names the active row's short title, or a fixed text when
                    // none can be read.
                    Telemetry.TrackTrace($"Failed to load reference from cloud during navigation", SeverityLevel.Warning, ("Exception", aggregateException.ToString()));

                    var currentRef = referenceEditorNavigationGrid.ActiveRow?.GetSourceItem<Reference, ReferenceNavigationGridDisplayItem>();
                    var title = currentRef?.ShortTitle ?? "Unknown reference";
                    
                    MessageBox.Show(this,
                        string.Format(Strings.DesktopAlert_LostCloudConnection_Text, title),
                        Strings.DesktopAlert_LostCloudConnection_Caption,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                }
                catch (Exception ex)
                {
                    // Any other exception is logged, and its message is shown instead of
                    // propagating out of the event handler.
                    Telemetry.TrackTrace($"Unexpected error during reference navigation", SeverityLevel.Warning, ("Exception", ex.ToString()));
                    
                    MessageBox.Show(this, string.Format(Strings.BackgroundTask_DefaultErrorMessage, ex.Message), 
                                       ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// When the navigation grid has no visible rows left, a new journal-article reference is
        /// created. This is skipped while a category or keyword range is being removed.
        /// </summary>
        void referenceEditorDisplayCollection_AfterVisibleRowsChanged(object sender, EventArgs e)
        {
            if (_removingCategoryRange || _removingKeywordRange)
                return;

            if (referenceEditorNavigationGrid.Rows.VisibleRowCount == 0)
            {
                NewReference(ReferenceType.JournalArticle, null, false);
            }
        }

        /// <summary>
        /// Imports files dropped on the navigation grid as new references. It is async void, so
        /// every exception is caught and logged here, because none can reach a caller.
        /// </summary>
        async void referenceEditorNavigationGrid_DragDrop(object sender, DragEventArgs e)
        {
            // Only projects with resolved ReadWrite permission accept drops. Others return before
            // importing.
            var write = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
            if (!write)
                return;

            if (!e.Data.GetFormats().Any(format => format == DataFormats.FileDrop))
                return;

            try
            {
                var files = (string[])e.Data.GetData(DataFormats.FileDrop);
                var attachmentAction = AttachmentAction.Copy;

                // Maps the drop effect to an attachment action: Move gives Move, Link gives None,
                // and anything else gives Copy.
                if (e.Effect == DragDropEffects.Move)
                    attachmentAction = AttachmentAction.Move;
                else if (e.Effect == DragDropEffects.Link)
                    attachmentAction = AttachmentAction.None;
                else
                    attachmentAction = AttachmentAction.Copy;

                // The import runs under a progress dialog. It reports a status text first, then
                // imports the dropped paths with the engine's transformers and the PDF attachment
                // naming setting.
                Func<IProgress<string>, System.Threading.Tasks.Task<System.Collections.Generic.IEnumerable<Reference>>> importFunc =
                    progress =>
                    {
                        progress.ReportSafe(Strings.ImportCompleteTitleData);
                        return new FileImportSupport().ImportFilesAsync(
                            Project,
                            Program.Engine.TransformerManager,
                            files.ToList(),
                            attachmentAction,
                            Program.Engine.Settings.DataExchange.PdfImportAttachmentNaming);
                    };
                var resultingReferences = await GenericProgressDialog.RunTask(this, importFunc);

                // Link ImportGroup
                if (resultingReferences.Any())
                {
                    // When keyword download is turned off, keywords found during import are
                    // cleared before the references join the project.
                    if (!Program.Engine.Settings.DataExchange.DownloadKeywords)
                    {
                        resultingReferences.ForEach(reference => reference.Keywords.Clear());
                    }

                    if (!Program.Engine.Settings.DataExchange.DownloadKeywords)
                    {
                        resultingReferences.ForEach(reference => reference.Keywords.Clear());
                    }
                    
                    // AddRange returns the references actually added. An import group is created
                    // only if at least one was added.
                    var importedReferences = Project.References.AddRange(resultingReferences);
                    if (importedReferences.Any())
                    {
                        var importGroup = new ImportGroup(Project, ImportGroupType.FileImport);
                        importGroup.References.AddRange(importedReferences);
                        Project.ImportGroups.Add(importGroup);
                    }

                    // Set the ReferenceFilter
                    var filter = new ReferenceFilter(importedReferences, ReferenceFilterTypeInternal.LastImport);
                    ProjectShell.PrimaryMainForm.ReferenceEditorFilterSet.Filters.ReplaceBy(new List<ReferenceFilter> { filter });
                    await ProjectShell.SaveAsync(this, SaveType.AutoImmediate);
                }
            }
            catch (Exception ignored)
            {
                // Import failures are only sent to telemetry. The user sees no message from this
                // handler.
                Telemetry.TrackException(ignored, SeverityLevel.Error);
            }
            finally
            {
                // Clears the drop helper state that DragEnter set up, using the same OS-version
                // check.
                if (Environment.OSVersion.Version.Major >= 6)
                    DropTargetHelper.DragLeave(referenceEditorNavigationGrid);
            }
        }

        /// <summary>
        /// Shows the drop helper image only for writable projects on OS major version 6 or later,
        /// and only when the dropped paths include at least one existing file. This handler leaves
        /// e.Effect unchanged.
        /// </summary>
        void referenceEditorNavigationGrid_DragEnter(object sender, DragEventArgs e)
        {
            var write = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
            if (!write)
                return;

            if (Environment.OSVersion.Version.Major >= 6 && e.Data.GetFormats().Any(format => format == DataFormats.FileDrop))
            {
                var dropItems = (string[])e.Data.GetData(DataFormats.FileDrop);
                if (dropItems is null || dropItems.Length == 0)
                    return;

                if (!dropItems.Any(item => File.Exists(item)))
                    return;
                DropTargetHelper.DragEnter(referenceEditorNavigationGrid, e.Data, new Point(e.X, e.Y), e.Effect);
            }
        }

        /// <summary>
        /// Ends the drop helper image when the drag leaves the grid, guarded by the same OS-version
        /// check as DragEnter.
        /// </summary>
        void referenceEditorNavigationGrid_DragLeave(object sender, EventArgs e)
        {
            if (Environment.OSVersion.Version.Major >= 6)
                DropTargetHelper.DragLeave(referenceEditorNavigationGrid);
        }
        #endregion
        #endregion
    }
}
