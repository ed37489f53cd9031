/*
 * Methods of the main form that switch the active reference, the active AI reference and the
 * right-pane tab, and that wait for linked files to finish attaching after a project copy.
 * ChangeActiveReference stops observing the previous reference and makes sure the new one belongs
 * to the project and to the navigation grid. It refreshes only the reference-editor tab on screen
 * and flags every other tab with its _refresh*Pending field. It then updates the label images, the
 * recent list, the saved last reference and the change event. ChangeActiveRightPaneTab swaps the
 * help box and the preview, restyles the two toolbar tools and stores the choice for the current
 * workspace.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Citavi.Shell.Controls.Preview;
using ZenlaNia.Citavi.Shell.Controls.SmartRepeaters;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Controls;
using ZenlaNia.Pdf;
using Strings = ZenlaNia.Resources.Strings;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Resources;
using System.Drawing;
using DrawingFont = System.Drawing.Font;

namespace ZenlaNia.Citavi.Shell
{
    public partial class MainForm
    {
        /// <summary>
        /// Awaits the result created when all LinkResrouces are attached
        /// </summary>
        /// <returns>Awaiteable Task</returns>
        private Task AwaitAttachingAsync(Project sourceProject)
        {
            // Nothing here runs yet: this is a deferred query over the current project's location
            // addresses, knowledge item addresses and reference cover paths. It is enumerated
            // first by the task query below and again on every pass of the polling loop.
            var linkedResources = Project.AllLocations.Select(i => i.Address).Concat(Project.AllKnowledgeItems.Select(i => i.Address)).Concat(Project.References.Select(i => i.CoverPath));
            // Empty resources are dropped, and so are resources whose GetAttachingTask returns
            // null. This query is also deferred, so the tasks are collected only when Task.WhenAll
            // enumerates it inside the delegate.
            var linkedResourceTasks = linkedResources.Where(i => !LinkedResource.IsNullOrEmpty(i)).Select(i => i.GetAttachingTask()).Where(i => i != null);

            // The waiting runs inside the delegate given to GenericProgressDialog.RunTask,
            // together with this form and the "attachments being moved" message. The returned task
            // completes when that run completes. sourceProject is read only to compare project
            // types.
            return GenericProgressDialog.RunTask(this, async (string c) =>
            {
                // Link update needs to be awaited
                await Task.WhenAll(linkedResourceTasks.Select(i => i.AwaitBackgroundTask()));

                // We want to wait until the files is moved if both projects are server projects (because this will take a longer time)
                if (Project.ProjectType == ProjectType.DesktopSqlServer && sourceProject.ProjectType == ProjectType.DesktopSqlServer)
                {
                    // linkedResources is a deferred query, so each pass re-reads the project's
                    // locations, knowledge items and cover paths. The loop ends once none of them
                    // reports Attaching, polling every 500 ms; missing ones are skipped.
                    while (linkedResources.Any(i => i != null && i.LinkedResourceStatus == LinkedResourceStatus.Attaching))
                        await Task.Delay(500);
                }
            }, Strings.CopyOrMoveToProjectWizard_AttachmentsBeeingMoved);
        }

        #region Handle State

        /// <summary>
        /// When a reference is passed that is neither _newReference nor already bound, it is added
        /// to Project.References, and the instance returned by Add becomes the active one. In the
        /// full-screen preview form an unbound reference is not added; the form closes if visible,
        /// and otherwise only the field and the URI repeater are updated.
        /// </summary>
        private void ChangeActiveReference(Reference reference)
        {
            ApplicationInsights.Telemetry.TrackTrace("ChangeActiveReference called");

            // Validate commits pending control edits against the outgoing reference before
            // observation of it is switched off. That step is skipped on the first call, when no
            // reference is active yet.
            if (_activeReference is not null)
            {
                Validate();
                ObserveActiveReference(false);
            }

            // This branch returns without calling ObserveActiveReference(true), refreshing tabs or
            // raising OnActiveReferenceChanged.
            if (IsPreviewFullScreenForm && !reference.IsBound)
            {
                if (Visible)
                {
                    Close();
                }
                else
                {
                    _activeReference = reference;
                    RefreshUriLocationsSmartRepeater();
                }
            }
            else
            {
                if (_quickEditForm != null)
                    _quickEditForm.Close();

                if (reference == _newReference)
                {
                    ApplicationInsights.Telemetry.TrackTrace("ChangeActiveReference - New Reference, Active reference will be changed to a new reference (empty input mask) of reference type", ApplicationInsights.SeverityLevel.Verbose, new("ReferenceType", reference.ReferenceType.ReferenceTypeId));
                    _activeReference = _newReference;

                    // The previous EventsSuspended value is saved and restored rather than reset
                    // to false. A caller that had already suspended events therefore keeps them
                    // suspended after the grid selection is cleared.
                    var eventsSuspended = EventsSuspended;
                    try
                    {
                        EventsSuspended = true;
                        referenceEditorNavigationGrid.Selected.Rows.Clear();
                        referenceEditorNavigationGrid.ActiveRow = null;
                    }
                    finally
                    {
                        EventsSuspended = eventsSuspended;
                    }
                }
                else
                {
                    if (reference == null)
                        throw new ArgumentNullException(nameof(reference));

                    ApplicationInsights.Telemetry.TrackTrace("ChangeActiveReference - Existing Reference, Active reference will be changed", ApplicationInsights.SeverityLevel.Verbose, new("Id", reference.Id), new("ReferenceType", reference.ReferenceType.ReferenceTypeId), new("ShortTitle", reference.ShortTitle));

                    // A reference from another project, or one not bound to any project, is added
                    // to this project first. The full-screen preview form skips this step.
                    if (!IsPreviewFullScreenForm && (reference.Project != Project || !reference.IsBound))
                    {
                        reference = Project.References.Add(reference);
                    }

                    // If the current grid filter would hide the reference, the filter is widened
                    // so the reference can show. A lone SelectedReferences filter gets the
                    // reference added to its include list. Any other combination of filters is
                    // cleared entirely.
                    if (!_referenceEditorFilterSet.IsMatch(reference, false))
                    {
                        if (_referenceEditorFilterSet.Filters.Count == 1 && _referenceEditorFilterSet.Filters[0].FilterTypeInternal == ReferenceFilterTypeInternal.SelectedReferences)
                        {
                            _referenceEditorFilterSet.Filters[0].IncludeReferences.Add(reference);
                        }
                        else
                        {
                            _referenceEditorFilterSet.Filters.Clear();
                        }
                    }

                    _activeReference = reference;

                    // A row change is needed when no row is active or the active row's source item
                    // is a different reference. Selection is forced separately when the grid has
                    // no selected rows.
                    var needsToActivateAndSelectRow = referenceEditorNavigationGrid.ActiveRow == null || referenceEditorNavigationGrid.ActiveRow.GetSourceItem<Reference, ReferenceNavigationGridDisplayItem>() != _activeReference;
                    bool nothingIsSelected = referenceEditorNavigationGrid.Selected.Rows.Count == 0;

                    if (needsToActivateAndSelectRow || nothingIsSelected)
                    {
                        bool allEventsEnabled = referenceEditorNavigationGrid.EventManager.AllEventsEnabled;
                        try
                        {
                            // All grid events are turned off while the row is activated and
                            // selected, so the grid's event handlers do not react to this change
                            // made from code. The previous setting is restored in finally.
                            referenceEditorNavigationGrid.EventManager.AllEventsEnabled = false;

                            if (needsToActivateAndSelectRow)
                                referenceEditorNavigationGrid.ActivateAndSelectRowWithListObject<Reference, ReferenceNavigationGridDisplayItem>(_activeReference);

                            // Selected rows are counted again after activation, because activating
                            // the row may already have selected it. ActiveRow.Selected is set only
                            // if nothing is selected after that.
                            nothingIsSelected = referenceEditorNavigationGrid.Selected.Rows.Count == 0;

                            if (nothingIsSelected)
                                referenceEditorNavigationGrid.ActiveRow.Selected = true;
                        }
                        finally
                        {
                            referenceEditorNavigationGrid.EventManager.AllEventsEnabled = allEventsEnabled;
                        }
                    }
                }

                ObserveActiveReference(true);

                switch (ActiveWorkspace)
                {
                    case MainFormWorkspace.ReferenceEditor:
                        if (_activeReference == _newReference)
                            headingLabel.Text = Strings.NewReference;
                        else
                            headingLabel.Text = _activeReference.ToString();

                        // Only the tab on screen is refreshed now. Every other tab gets its
                        // pending flag set, so it is rebuilt when it is shown instead of on each
                        // reference change. For example, on the Content tab only RefreshContent
                        // runs, and the other five tabs are flagged.
                        switch (ActiveReferenceEditorTabPage)
                        {
                            case MainFormReferencesTabPage.Overview:
                                _refreshReferencePending = true;
                                _refreshContextPending = true;
                                _refreshContentPending = true;
                                _refreshQuotationsPending = true;
                                _refreshTasksAndLocationsPending = true;
                                RefreshOverview();
                                break;
                            case MainFormReferencesTabPage.Reference:
                                _refreshOverviewPending = true;
                                _refreshContextPending = true;
                                _refreshContentPending = true;
                                _refreshQuotationsPending = true;
                                _refreshTasksAndLocationsPending = true;
                                RefreshReference();
                                break;
                            case MainFormReferencesTabPage.Content:
                                _refreshOverviewPending = true;
                                _refreshReferencePending = true;
                                _refreshContextPending = true;
                                _refreshQuotationsPending = true;
                                _refreshTasksAndLocationsPending = true;
                                RefreshContent();
                                break;
                            case MainFormReferencesTabPage.Context:
                                _refreshOverviewPending = true;
                                _refreshReferencePending = true;
                                _refreshContentPending = true;
                                _refreshQuotationsPending = true;
                                _refreshTasksAndLocationsPending = true;
                                RefreshContext();
                                break;
                            case MainFormReferencesTabPage.Quotations:
                                _refreshOverviewPending = true;
                                _refreshReferencePending = true;
                                _refreshContextPending = true;
                                _refreshContentPending = true;
                                _refreshTasksAndLocationsPending = true;
                                RefreshQuotations();
                                break;

                            case MainFormReferencesTabPage.TasksAndLocations:
                                _refreshOverviewPending = true;
                                _refreshReferencePending = true;
                                _refreshContextPending = true;
                                _refreshContentPending = true;
                                _refreshQuotationsPending = true;
                                RefreshTasksAndLocations();
                                break;
                        }

                        RefreshTabForeColor();

                        break;
                    // Outside the reference editor no tab is refreshed here; all six tabs are
                    // flagged as pending.
                    default:
                        _refreshOverviewPending = true;
                        _refreshReferencePending = true;
                        _refreshContextPending = true;
                        _refreshContentPending = true;
                        _refreshQuotationsPending = true;
                        _refreshTasksAndLocationsPending = true;
                        break;
                }

                // The quotations preview shows data of the active reference, so it is refreshed
                // here unless the Quotations tab case above has already done so.
                if (PreviewControl.ActivePreviewType == ZenlaNia.Citavi.Shell.Controls.Preview.PreviewType.ReferenceQuotations && ActiveReferenceEditorTabPage != MainFormReferencesTabPage.Quotations)
                {
                    RefreshQuotations();
                }

                if (Program.Settings.MainForm.ShowActiveReferenceInCitationStyle)
                {
                    // The new-reference mask has no labels or citation to show, so the label
                    // pictures are hidden and the citation editor is cleared. For any other
                    // reference, each label picture shows the coloured or the white bitmap
                    // depending on whether that label is set.
                    if (_activeReference == _newReference)
                    {
                        label2PictureBox.Visible = false;
                        label1PictureBox.Visible = false;
                        activeReferenceEditor.Clear();
                    }
                    else
                    {
                        label2PictureBox.Visible = true;
                        label1PictureBox.Visible = true;
                        label2PictureBox.Image = _activeReference.HasLabel2 ? Control2.ScaleBitmap(Properties.Resources.Label2) : Control2.ScaleBitmap(Properties.Resources.Label2White);
                        label1PictureBox.Image = _activeReference.HasLabel1 ? Control2.ScaleBitmap(Properties.Resources.Label1) : Control2.ScaleBitmap(Properties.Resources.Label1White);

                        RefreshActiveReferenceEditor();
                    }
                }

                LocalizeFormText();
                RefreshUriLocationsSmartRepeater();

                // The refresh calls above may have led to the form being disposed. In that case
                // the recent list, the saved setting and the change event are skipped.
                if (Disposing || IsDisposed)
                    return;

                if (_activeReference != _newReference)
                {
                    // The list is trimmed before the move to the front. With 22 entries,
                    // RemoveRange(19, 2) drops indexes 19 and 20 and leaves 20. Removing the
                    // active reference and inserting it at index 0 keeps it as a single entry at
                    // the head.
                    if (_recentReferences.Count > 20) _recentReferences.RemoveRange(19, _recentReferences.Count - 20);
                    _recentReferences.Remove(_activeReference);
                    _recentReferences.Insert(0, _activeReference);
                }

                // LastReferenceId is not written while the form is still initializing.
                if (!_initializing)
                {
                    Project.ProjectUserSettings.LastReferenceId = _activeReference.Id;
                }

                OnActiveReferenceChanged();
            }
        }

        /// <summary>
        /// Unlike ChangeActiveReference, this only assigns both _activeReference and
        /// _activeAIReference and relocalizes the form text. It does no validation, observation,
        /// grid selection or tab refresh. The heading is updated only when the AI assistant
        /// workspace is active.
        /// </summary>
        private void ChangeActiveAIReference(Reference reference)
        {
            ApplicationInsights.Telemetry.TrackTrace("ChangeActiveAIReference called");

            if (reference == null)
                throw new ArgumentNullException(nameof(reference));

            _activeReference = reference;
            _activeAIReference = reference;

            switch (ActiveWorkspace)
            {
                case MainFormWorkspace.AiAssistant:
                    headingLabel.Text = reference.ToString();
                    break;
            }

            LocalizeFormText();
        }

        #endregion Handle State

        #region Tabs

        private void ChangeActiveRightPaneTab(RightPaneTab value)
        {
            // In the task planner workspace only QuickHelp can be chosen. Any other value returns
            // without changing the stored tab or the panes.
            if (ActiveWorkspace == MainFormWorkspace.TaskPlanner && value != RightPaneTab.QuickHelp)
                return;

            _activeRightPaneTab = value;

            LocalizeSplitterPanes(ActiveWorkspace, ActiveKnowledgeOrganizerFilterTab);
            switch (value)
            {
                case RightPaneTab.QuickHelp:
                    helpBox.Visible = true;
                    PreviewControl.Visible = false;
                    var rightPaneTBMIsUpdating = RightPaneTBM.IsUpdating;
                    try
                    {
                        // BeginUpdate and EndUpdate are called only when the toolbar manager was
                        // not already updating. An outer batch update started by a caller is
                        // therefore not ended early by this method.
                        if (rightPaneTBMIsUpdating == false)
                            RightPaneTBM.BeginUpdate();
                        // The other tool's highlight is reset first. The chosen tool is then drawn
                        // with a vertical DarkDark gradient and white text, and its hot-track text
                        // is set to black. In this branch the help tool's image is switched to the
                        // white variant.
                        RightPaneTBM.Tools["ShowPreview"].SharedProps.AppearancesSmall.ResetAppearanceOnToolbar();
                        RightPaneTBM.Tools["ShowPreview"].SharedProps.AppearancesSmall.ResetHotTrackAppearanceOnToolbar();
                        var showQuickHelpToolSelectedAppearance = RightPaneTBM.Tools["ShowQuickHelp"].SharedProps.AppearancesSmall.AppearanceOnToolbar;
                        showQuickHelpToolSelectedAppearance.BackGradientStyle = GradientStyle.Vertical;
                        showQuickHelpToolSelectedAppearance.BackGradientAlignment = GradientAlignment.Element;
                        Color darkDark = ColorScheme.DarkDark;
                        showQuickHelpToolSelectedAppearance.BackColor = darkDark;
                        showQuickHelpToolSelectedAppearance.BackColor2 = ColorScheme.DarkDark;
                        showQuickHelpToolSelectedAppearance.ForeColor = Color.White;
                        RightPaneTBM.Tools["ShowQuickHelp"].SharedProps.AppearancesSmall.Appearance.Image = Properties.Resources.Help_White;
                        RightPaneTBM.Tools["ShowQuickHelp"].SharedProps.AppearancesSmall.HotTrackAppearanceOnToolbar.ForeColor = Color.Black;
                        RefreshRightPanePreviewTools();
                    }
                    finally
                    {
                        if (rightPaneTBMIsUpdating == false)
                            RightPaneTBM.EndUpdate();
                    }
                    break;

                case RightPaneTab.Preview:
                default:
                    var rightPaneToolbarIsUpdating = RightPaneTBM.IsUpdating;
                    try
                    {
                        if (rightPaneToolbarIsUpdating == false)
                            RightPaneTBM.BeginUpdate();
                        // Mirror of the QuickHelp branch: the help tool goes back to its default
                        // appearance and normal image, and the preview tool gets the highlight.
                        RightPaneTBM.Tools["ShowQuickHelp"].SharedProps.AppearancesSmall.ResetAppearanceOnToolbar();
                        RightPaneTBM.Tools["ShowQuickHelp"].SharedProps.AppearancesSmall.Appearance.Image = Properties.Resources.Help;
                        RightPaneTBM.Tools["ShowQuickHelp"].SharedProps.AppearancesSmall.ResetHotTrackAppearanceOnToolbar();
                        var showQuickPreviewToolSelectedAppearance = RightPaneTBM.Tools["ShowPreview"].SharedProps.AppearancesSmall.AppearanceOnToolbar;
                        showQuickPreviewToolSelectedAppearance.BackGradientStyle = GradientStyle.Vertical;
                        showQuickPreviewToolSelectedAppearance.BackGradientAlignment = GradientAlignment.Element;
                        Color darkDark = ColorScheme.DarkDark;
                        showQuickPreviewToolSelectedAppearance.BackColor = darkDark;
                        showQuickPreviewToolSelectedAppearance.BackColor2 = ColorScheme.DarkDark;
                        showQuickPreviewToolSelectedAppearance.ForeColor = Color.White;
                        RightPaneTBM.Tools["ShowPreview"].SharedProps.AppearancesSmall.HotTrackAppearanceOnToolbar.ForeColor = Color.Black;
                        RefreshRightPanePreviewTools();
                    }
                    finally
                    {
                        if (rightPaneToolbarIsUpdating == false)
                            RightPaneTBM.EndUpdate();
                    }
                    // A preview flagged as pending is rebuilt before the control is made visible.
                    if (_refreshPreviewPending) RefreshPreview(false, true);
                    PreviewControl.Visible = true;
                    helpBox.Visible = false;
                    break;
            }

            // The tab choice is saved per workspace: the reference editor and the AI assistant
            // share one setting, and the knowledge organizer has its own. Other workspaces do not
            // save it. The quotation repeater's links are refreshed only for the first two
            // workspaces.
            switch (ActiveWorkspace)
            {
                case MainFormWorkspace.ReferenceEditor:
                case MainFormWorkspace.AiAssistant:
                    Program.Settings.MainForm.ReferencesActiveRightPaneTab = value;
                    quotationSmartRepeater.Refresh(SmartRepeaterRefresh.RefreshLinks);
                    break;

                case MainFormWorkspace.KnowledgeOrganizer:
                    Program.Settings.MainForm.KnowledgeOrganizerActiveRightPaneTab = value;
                    break;
            }
        }

        #endregion Tabs
    }
}
