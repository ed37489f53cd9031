/*
 * Reacts to base-form hooks for the main reference window: changes to project settings and user
 * settings, window maximize, resize and restore, the first time the form is shown, and its initial
 * placement. Settings changes that affect a tab the user cannot currently see are not applied at
 * once; they set `_refreshOverviewPending` or `_refreshReferencePending` so the work can be done
 * later. `_initializing` is shared state: `SetStartLocationAndSize` raises it while positioning,
 * and `OnUserSettingsChanged` returns early while it is set. `OnShown` sets `shouldSetSize` before
 * calling `SetStartLocationAndSize`, because that method does nothing until the flag is true.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Design.Shared.Palette;
using Infragistics.Design.Shared.Styles;
using Infragistics.Win;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinToolbars;
using Microsoft.WindowsAPICodePack.Taskbar;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Composition;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Citavi.Shell.Controls.Preview;
using ZenlaNia.Citavi.Shell.Controls.SmartRepeaters;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Controls;
using ZenlaNia.Desktop;
using ZenlaNia.Logging;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
    public partial class MainForm : ProjectShellForm, ISupportReferenceSelection
    {
        #region Events

        /// <summary>
        /// Handles three kinds of project-settings change. The nine custom-field settings are
        /// turned into the matching reference property so its editor pair can be reloaded. A
        /// citation-style change refreshes the active reference editor and the overview. Every
        /// other settings type passes straight to the base class.
        /// </summary>
        protected override void OnProjectSettingsChanged(ProjectSettingsEventArgs e)
        {
            // A disposing or disposed form returns here without calling the base, so base handling
            // is skipped as well.
            if (IsDisposed || Disposing) return;
        
            // Before the project is initialized there are no editors to update, so only the base
            // class handles the change.
            if (!IsProjectInitialized)
            {
                base.OnProjectSettingsChanged(e);
                return;
            }

            // This stays null for any settings type other than the nine custom fields, so the
            // editor-pair block below is skipped in those cases.
            ReferencePropertyDescriptor customFieldProperty = null;
            switch (e.ProjectSettingsType)
            {
                case ProjectSettingsType.CustomField1:
                    customFieldProperty = ReferencePropertyDescriptor.CustomField1;
                    break;
                case ProjectSettingsType.CustomField2:
                    customFieldProperty = ReferencePropertyDescriptor.CustomField2;
                    break;
                case ProjectSettingsType.CustomField3:
                    customFieldProperty = ReferencePropertyDescriptor.CustomField3;
                    break;
                case ProjectSettingsType.CustomField4:
                    customFieldProperty = ReferencePropertyDescriptor.CustomField4;
                    break;
                case ProjectSettingsType.CustomField5:
                    customFieldProperty = ReferencePropertyDescriptor.CustomField5;
                    break;
                case ProjectSettingsType.CustomField6:
                    customFieldProperty = ReferencePropertyDescriptor.CustomField6;
                    break;
                case ProjectSettingsType.CustomField7:
                    customFieldProperty = ReferencePropertyDescriptor.CustomField7;
                    break;
                case ProjectSettingsType.CustomField8:
                    customFieldProperty = ReferencePropertyDescriptor.CustomField8;
                    break;
                case ProjectSettingsType.CustomField9:
                    customFieldProperty = ReferencePropertyDescriptor.CustomField9;
                    break;
                case ProjectSettingsType.CitationStyle:
                    Telemetry.TrackTrace("RefreshActiveReferenceEditor Check", SeverityLevel.Verbose, ("ProjectSettingsType", "CitationStyle"));
                    // The active reference editor is refreshed only when this form is not the
                    // full-screen preview and the user has enabled showing the active reference in
                    // citation style.
                    var showActiveReference = Program.Settings.MainForm.ShowActiveReferenceInCitationStyle;
                    if (!IsPreviewFullScreenForm & showActiveReference)
                    {
                        RefreshActiveReferenceEditor();
                        Telemetry.TrackTrace("RefreshActiveReferenceEditor Done", SeverityLevel.Verbose, ("ProjectSettingsType", "CitationStyle"));
                    }

                    Telemetry.TrackTrace("OverviewSmartRepeater ReloadData Check", SeverityLevel.Verbose, ("ProjectSettingsType", "CitationStyle"));
                    // The overview is reloaded immediately only when the Overview tab of the
                    // reference editor is the visible page and the repeater exists. Otherwise the
                    // pending flag records that the overview is stale.
                    if (!IsPreviewFullScreenForm && ActiveWorkspace == MainFormWorkspace.ReferenceEditor && ActiveReferenceEditorTabPage == MainFormReferencesTabPage.Overview && overviewSmartRepeater != null)
                    {
                        overviewSmartRepeater.Refresh(SmartRepeaterRefresh.ReloadData);
                        // The reload has just happened, so any earlier pending request is cleared.
                        _refreshOverviewPending = false;
                        Telemetry.TrackTrace("OverviewSmartRepeater ReloadData Done", SeverityLevel.Verbose, ("ProjectSettingsType", "CitationStyle"));
                    }
                    else
                    {
                        _refreshOverviewPending = true;
                        Telemetry.TrackTrace("OverviewSmartRepeater ReloadData Leave Pending", SeverityLevel.Verbose, ("ProjectSettingsType", "CitationStyle"));
                    }

                    break;
            }

            if (customFieldProperty != null)
            {
                Telemetry.TrackTrace("SetProperty to AdditionalFieldsLabelAndEditorPairs", SeverityLevel.Verbose, ("customFieldProperty", customFieldProperty));
                // The match is by reference identity, so a pair is found only when its Property
                // holds this exact descriptor instance. If no additional-fields pair shows this
                // custom field, nothing is reloaded.
                var pair = _additionalFieldsLabelAndEditorPairs.Find(item => ReferenceEquals(item.Property, customFieldProperty));
                
                if (pair != null)
                {
                    // Applies the field's new settings again to the pair, using the currently
                    // active reference, which may be null.
                    pair.SetProperty(customFieldProperty, _activeReference, true);
                    Telemetry.TrackTrace("SetProperty to AdditionalFieldsLabelAndEditorPairs Done", SeverityLevel.Verbose, ("customFieldProperty", customFieldProperty));
                }
            }
            // The base class runs after the form's own handling, so both the custom-field and
            // citation-style updates are finished before it is called.
            base.OnProjectSettingsChanged(e);
        }

        /// <summary>
        /// After the window is maximized, the splitters are laid out again for the new client size
        /// before the base handler runs.
        /// </summary>
        protected override void OnMaximized()
        {
            if (IsDisposed || Disposing) return;
            Telemetry.TrackTrace("Beschreibung", SeverityLevel.Information);

            AdjustSplittersAfterResize();
            base.OnMaximized();
        }

        /// <summary>
        /// At the end of a drag-resize, splitter adjustment runs inside BeginUpdate/EndUpdate. The
        /// finally block makes sure EndUpdate runs even if the adjustment throws, so the form is
        /// never left in update mode.
        /// </summary>
        protected override void OnResizeEnd(EventArgs e)
        {
            if (IsDisposed || Disposing) return;
            try
            {
                this.BeginUpdate();
                AdjustSplittersAfterResize();
            }
            finally
            {
                this.EndUpdate();
            }
            base.OnResizeEnd(e);
        }

        /// <summary>
        /// On restore, the splitters are adjusted first. The preview is redrawn only if a preview
        /// control already exists and the Preview tab is the active right-pane tab.
        /// </summary>
        protected override void OnRestored()
        {
            if (IsDisposed || Disposing) return;
            AdjustSplittersAfterResize();

            if (_previewControl != null && ActiveRightPaneTab == RightPaneTab.Preview)
                PreviewControl.RefreshView();

            base.OnRestored();
        }

        #region Workspaces

        /// <summary>
        /// Runs once when the form first appears. It sets opacity, size and layout, hides the start
        /// form, and then, for the only main form, runs a series of awaited startup checks. The
        /// method is async void, so the base class does not wait for the awaited steps.
        /// </summary>
        protected override async void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (IsDisposed || Disposing) return;
            // A normal main form starts fully transparent so it can be faded in after it has been
            // sized. The full-screen preview form skips both the transparency and the fade.
            if (!IsPreviewFullScreenForm) Opacity = 0;

            // SetStartLocationAndSize returns immediately unless this flag is true, so it must be
            // set before the call.
            shouldSetSize = true;
            SetStartLocationAndSize(true);

            if (!IsPreviewFullScreenForm) Fade();
            if (mainExplorerBar.NavigationPaneExpandedState == NavigationPaneExpandedState.Expanded)
            {
                UpdateSplitterLayout();
            }

            // Adjusting the ReferenceEditorNavigationSplitContainer Size
            if (Program.Settings.MainForm.ReferenceEditorFilterTabsVisible && !referenceEditorNavigationSplitContainer.Panel1Collapsed)
            {
                // The distance is the saved relative fraction of the container width, but never
                // less than a scaled 200. For example, a width of 1000 with a fraction of 0.3
                // gives 300; a width of 500 gives 150, so the scaled 200 is used instead.
                int splitterDistance = Math.Max(Control2.ScaleX(200), Convert.ToInt32(referenceEditorNavigationSplitContainer.Width * Program.Settings.MainForm.ReferenceEditorNavigationSplitterRelativeDistance));
                FormUtility.SetSplitterDistance(referenceEditorNavigationSplitContainer, splitterDistance);
            }

            // The form is brought to the front before the start form is hidden, so focus does not
            // fall to another application in between.
            if (Program.StartForm.HideStartFormAfterMainFormShown && Program.StartForm.Visible)
            {
                FormUtility.BringToFrontEx(this);
                Program.StartForm.Hide();
            }

            // The startup checks run only for the primary main form, and only while it is the one
            // and only main form, so additional windows do not repeat them.
            if (ReferenceEquals(this, ProjectShell.PrimaryMainForm) && ProjectShell.MainForms.Count == 1)
            {
                // When the UTC conversion reports true, every remaining startup step is skipped.
                if (await ProjectShell.StartConvertToUtcAsync(this, showManualInstructions: true)) return;

                #region Restore

                // Unsaved changes are restored only when a restore change map exists and the
                // project resolved to read-write permission. Restoring into a read-only project is
                // never attempted.
                if (Project.RestoreChangeMapExists && Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite)
                {
                    if (MessageBox.Show(this, Strings.UnsavedChangesFoundDescription, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning) == DialogResult.OK)
                    {
                        try
                        {
                            // The restore sync runs under a progress dialog. The success message
                            // appears only if the sync did not throw.
                            await GenericProgressDialog.RunTask(this, () => Project.SyncRestoreChangeMapAsync());
                            MessageBox.Show(this, Strings.UnsavedChangesRestoredSuccessfully, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        catch (RestoreFailedException exc)
                        {
                            // On a failed restore, the user is told the backup file's name, and
                            // Explorer is then opened with that file selected.
                            MessageBox.Show(this, StringUtility.FormatString(Strings.ErrorRecoveringData, Path.GetFileName(exc.BackupFileName)), ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                            try
                            {
                                ProcessStartInfo info = new ProcessStartInfo();
                                info.FileName = "explorer";
                                // The backup path is wrapped in quotes so a path containing spaces
                                // reaches Explorer as a single argument.
                                info.Arguments = "/e, /select, \"" + exc.BackupFileName + "\"";
                                Process.Start(info);
                            }
                            catch (Exception exception)
                            { 
                                // A failure to launch Explorer is recorded and swallowed, so the
                                // rest of the startup sequence still runs.
                                Telemetry.TrackException(exception, SeverityLevel.Verbose, ExceptionFlow.Eat);
                            }
                        }
                    }
                } 
                #endregion

                if (Project.ProjectType == ProjectType.DesktopSqlServer && Project.DesktopProjectConfiguration.SqlServerProjectInfo.ShowSUserSNameWarning)
                {
                    MessageBox.Show(this, Strings.SqlAzure_SUserSName_Warning, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                
                // Licences and the attachments folder are validated synchronously, before the
                // first of the awaited network-style steps.
                ValidateLicences();
                ValidateAttachmentsFolder();

                #region Upgrade
                // After each awaited step the shutdown state is checked again, so later steps
                // never start once the application has begun shutting down during an await.
                await CheckForUpgrade();
                if (AppLifetime.IsShuttingDown) return; 
                #endregion

                #region Cloud Alert
                await CheckForCloudAlertAsync();
                if (AppLifetime.IsShuttingDown) return; 
                #endregion

                await AddAsProjectUserAsync();
                if (AppLifetime.IsShuttingDown) return;

                // The shutdown token is passed along so that fetching full-text extraction results
                // can be cancelled when the application shuts down.
                await FetchFullTextExtractionResultsAsync(ShutdownToken);
            }


        }
        #endregion

        private event PreviewFullScreenFormHiddenEventHandler PreviewFullScreenFormHidden;
        /// <summary>
        /// Raises PreviewFullScreenFormHidden with the given location. The event-args object is
        /// created only when at least one handler is attached.
        /// </summary>
        private void OnPreviewFullScreenFormHidden(Location location)
        {
            if (PreviewFullScreenFormHidden != null) {
                var e = new PreviewFullScreenFormHiddenEventArgs(location);
                PreviewFullScreenFormHidden(this, e);
            }
        }
        /// <summary>
        /// Handles user-settings changes by switching on the setting's name. Names that are not
        /// listed only reach the base class. Nothing happens while _initializing is set, which
        /// SetStartLocationAndSize relies on to suppress these updates during startup placement.
        /// </summary>
        protected override void OnUserSettingsChanged(SettingsEventArgs e)
        {
            if (IsDisposed || Disposing || _initializing) return;
            if (InvokeRequired)
            {
                // A call from another thread is sent to the UI thread and re-enters this method
                // there, so every branch below runs on the UI thread.
                SafeInvoke(this, () => OnUserSettingsChanged(e));
                return;
            }
            if (!IsProjectInitialized) { base.OnUserSettingsChanged(e); return; }

            switch (e.Name)
            {
                case "DefaultFontForRtf":
                    RefreshActiveReferenceEditor();
                    // The RTF default font size is converted from points to twips; for example, 10
                    // pt becomes 200 twips. The abstract, table-of-contents and evaluation editors
                    // all receive the same font name, size and spell-check culture.
                    var fontSize = Convert.ToInt32(MeasurementUnit.Points.ConvertValue(Environment.DefaultFontForRtf.SizeInPoints, MeasurementUnitType.Twips));
                    abstractEditor.Editor.SetTerDefaultFont(Environment.DefaultFontForRtf.Name, -fontSize, 0, Color.Black, Program.Settings.ProofingTools.DefaultSpellCheckCulture);
                    tableOfContentsEditor.Editor.SetTerDefaultFont(Environment.DefaultFontForRtf.Name, -fontSize, 0, Color.Black, Program.Settings.ProofingTools.DefaultSpellCheckCulture);
                    evaluationEditor.Editor.SetTerDefaultFont(Environment.DefaultFontForRtf.Name, -fontSize, 0, Color.Black, Program.Settings.ProofingTools.DefaultSpellCheckCulture);
                    break;
                case "DefaultSpellCheckCulture":
                    // A change of spell-check culture applies the same default font again to the
                    // three editors, so the new culture takes effect. Unlike a font change, it
                    // does not refresh the active reference editor.
                    var fontSize2 = Convert.ToInt32(MeasurementUnit.Points.ConvertValue(Environment.DefaultFontForRtf.SizeInPoints, MeasurementUnitType.Twips));
                    abstractEditor.Editor.SetTerDefaultFont(Environment.DefaultFontForRtf.Name, -fontSize2, 0, Color.Black, Program.Settings.ProofingTools.DefaultSpellCheckCulture);
                    tableOfContentsEditor.Editor.SetTerDefaultFont(Environment.DefaultFontForRtf.Name, -fontSize2, 0, Color.Black, Program.Settings.ProofingTools.DefaultSpellCheckCulture);
                    evaluationEditor.Editor.SetTerDefaultFont(Environment.DefaultFontForRtf.Name, -fontSize2, 0, Color.Black, Program.Settings.ProofingTools.DefaultSpellCheckCulture);
                    break;
                case "IsTeXEnabled":
                    // The BibTeX key column is hidden or shown from the engine setting. The bottom
                    // inset of 5 (scaled) then goes to the lowest visible key row: CitationKey if
                    // it is shown, otherwise BibTeXKey, otherwise YearAndReferenceType. The rows
                    // above it get an inset of 0.
                    referenceEditorNavigationGrid.DisplayLayout.Bands[0].Columns[nameof(ReferenceNavigationGridDisplayItem.BibTeXKey)].Hidden = !Program.Engine.Settings.BibTeXCitationKey.IsTeXEnabled;
                    if (!referenceEditorNavigationGrid.DisplayLayout.Bands[0].Columns[nameof(ReferenceNavigationGridDisplayItem.CitationKey)].Hidden)
                    {
                        // Wir haben noch den CitationKey, also nehmen wir den
                        referenceEditorNavigationGrid.DisplayLayout.Bands[0].Columns[nameof(ReferenceNavigationGridDisplayItem.YearAndReferenceType)].RowLayoutColumnInfo.CellInsets.Bottom = 0;
                        referenceEditorNavigationGrid.DisplayLayout.Bands[0].Columns[nameof(ReferenceNavigationGridDisplayItem.BibTeXKey)].RowLayoutColumnInfo.CellInsets.Bottom = 0;
                        referenceEditorNavigationGrid.DisplayLayout.Bands[0].Columns[nameof(ReferenceNavigationGridDisplayItem.CitationKey)].RowLayoutColumnInfo.CellInsets.Bottom = Control2.ScaleY(5);
                    }
                    else if (!referenceEditorNavigationGrid.DisplayLayout.Bands[0].Columns[nameof(ReferenceNavigationGridDisplayItem.BibTeXKey)].Hidden)
                    {
                        // Es gibt keinen CitationKey, also nehmen wir den BibTeXCitationKey (falls vorhanden)
                        referenceEditorNavigationGrid.DisplayLayout.Bands[0].Columns[nameof(ReferenceNavigationGridDisplayItem.YearAndReferenceType)].RowLayoutColumnInfo.CellInsets.Bottom = 0;
                        referenceEditorNavigationGrid.DisplayLayout.Bands[0].Columns[nameof(ReferenceNavigationGridDisplayItem.BibTeXKey)].RowLayoutColumnInfo.CellInsets.Bottom = Control2.ScaleY(5);
                    }
                    else
                    {
                        referenceEditorNavigationGrid.DisplayLayout.Bands[0].Columns[nameof(ReferenceNavigationGridDisplayItem.YearAndReferenceType)].RowLayoutColumnInfo.CellInsets.Bottom = Control2.ScaleY(5);
                    } 

                    // Overview
                    var refreshOverview = false;
                    // The overview only ever hides its BibTeX key row here, when TeX is disabled
                    // and the row is currently visible. Enabling TeX does not make the row visible
                    // again.
                    if (!Program.Engine.Settings.BibTeXCitationKey.IsTeXEnabled && overviewSmartRepeater.BibliographyComposition.Rows[ReferencePropertyDescriptor.BibTeXKey].Visible)
                    {
                        refreshOverview = true;
                        overviewSmartRepeater.BibliographyComposition.Rows[ReferencePropertyDescriptor.BibTeXKey].Visible = false;
                    }

                    // The overview and the Reference tab's additional fields are refreshed now if
                    // their tab is visible; otherwise the matching pending flag is set.
                    if (refreshOverview)
                    {
                        if (ActiveWorkspace == MainFormWorkspace.ReferenceEditor && ActiveReferenceEditorTabPage == MainFormReferencesTabPage.Overview)
                            RefreshOverview();
                        else
                            _refreshOverviewPending = true;
                    }

                    // Reference Tab (Additional Fields)
                    if (ActiveWorkspace == MainFormWorkspace.ReferenceEditor && ActiveReferenceEditorTabPage == MainFormReferencesTabPage.Reference)
                        RefreshAdditionalFields();
                    else
                        _refreshReferencePending = true;

                    break;
                case "IsCitationKeyEnabled":
                    // Mirrors the IsTeXEnabled case for the citation key column. The same
                    // lowest-visible-row rule decides which row receives the scaled bottom inset
                    // of 5.
                    referenceEditorNavigationGrid.DisplayLayout.Bands[0].Columns[nameof(ReferenceNavigationGridDisplayItem.CitationKey)].Hidden = !Program.Engine.Settings.BibTeXCitationKey.IsCitationKeyEnabled;
                    if (!referenceEditorNavigationGrid.DisplayLayout.Bands[0].Columns[nameof(ReferenceNavigationGridDisplayItem.CitationKey)].Hidden)
                    {
                        // Wir haben noch den CitationKey, also nehmen wir den
                        referenceEditorNavigationGrid.DisplayLayout.Bands[0].Columns[nameof(ReferenceNavigationGridDisplayItem.YearAndReferenceType)].RowLayoutColumnInfo.CellInsets.Bottom = 0;
                        referenceEditorNavigationGrid.DisplayLayout.Bands[0].Columns[nameof(ReferenceNavigationGridDisplayItem.BibTeXKey)].RowLayoutColumnInfo.CellInsets.Bottom = 0;
                        referenceEditorNavigationGrid.DisplayLayout.Bands[0].Columns[nameof(ReferenceNavigationGridDisplayItem.CitationKey)].RowLayoutColumnInfo.CellInsets.Bottom = Control2.ScaleY(5);
                    }
                    else if (!referenceEditorNavigationGrid.DisplayLayout.Bands[0].Columns[nameof(ReferenceNavigationGridDisplayItem.BibTeXKey)].Hidden)
                    {
                        // Es gibt keinen CitationKey, also nehmen wir den BibTeXCitationKey (falls vorhanden)
                        referenceEditorNavigationGrid.DisplayLayout.Bands[0].Columns[nameof(ReferenceNavigationGridDisplayItem.YearAndReferenceType)].RowLayoutColumnInfo.CellInsets.Bottom = 0;
                        referenceEditorNavigationGrid.DisplayLayout.Bands[0].Columns[nameof(ReferenceNavigationGridDisplayItem.BibTeXKey)].RowLayoutColumnInfo.CellInsets.Bottom = Control2.ScaleY(5);
                    }
                    else
                    {
                        referenceEditorNavigationGrid.DisplayLayout.Bands[0].Columns[nameof(ReferenceNavigationGridDisplayItem.YearAndReferenceType)].RowLayoutColumnInfo.CellInsets.Bottom = Control2.ScaleY(5);
                    }

                    // Overview
                    var refreshOverview2 = false;
                    // Only hiding is handled here: the overview's citation key row is turned off
                    // when citation keys are disabled and the row is currently visible.
                    if (!Program.Engine.Settings.BibTeXCitationKey.IsCitationKeyEnabled && overviewSmartRepeater.BibliographyComposition.Rows[ReferencePropertyDescriptor.CitationKey].Visible)
                    {
                        refreshOverview2 = true;
                        overviewSmartRepeater.BibliographyComposition.Rows[ReferencePropertyDescriptor.CitationKey].Visible = false;
                    }

                    if (refreshOverview2)
                    {
                        if (ActiveWorkspace == MainFormWorkspace.ReferenceEditor && ActiveReferenceEditorTabPage == MainFormReferencesTabPage.Overview)
                            RefreshOverview();
                        else
                            _refreshOverviewPending = true;
                    }

                    // Reference Tab (Additional Fields)
                    if (ActiveWorkspace == MainFormWorkspace.ReferenceEditor && ActiveReferenceEditorTabPage == MainFormReferencesTabPage.Reference)
                        RefreshAdditionalFields();
                    else
                        _refreshReferencePending = true;

                    break;
                case "QuotationSmartRepeaterShowCoreStatementOnly":
                    // In core-statement-only mode, a new composition is built with the Text and
                    // Address rows hidden; inside this branch the assigned values always evaluate
                    // to false. Otherwise, the saved quotation composition from the settings is
                    // used again.
                    if (Program.Settings.MainForm.QuotationSmartRepeaterShowCoreStatementOnly)
                    {
                        var kic = new KnowledgeItemComposition();
                        kic.Rows[KnowledgeItemPropertyDescriptor.Text].Visible = !Program.Settings.MainForm.QuotationSmartRepeaterShowCoreStatementOnly;
                        kic.Rows[KnowledgeItemPropertyDescriptor.Address].Visible = !Program.Settings.MainForm.QuotationSmartRepeaterShowCoreStatementOnly;
                        quotationSmartRepeater.KnowledgeItemComposition = kic;
                    }
                    else
                    {
                        quotationSmartRepeater.KnowledgeItemComposition = Program.Settings.MainForm.QuotationSmartRepeaterComposition;
                    }

                    try
                    {
                        // Toolbar events are switched off while the toggle button's state is set
                        // to match the setting, so setting Checked here does not fire the tool's
                        // own handler. The finally block turns events back on even if the tool
                        // lookup throws.
                        ReferenceEditorQuotationsTBM.EventManager.AllEventsEnabled = false;
                        var bt = (StateButtonTool)ReferenceEditorQuotationsTBM.Tools["SwitchQuotationDisplay"];
                        bt.Checked = Program.Settings.MainForm.QuotationSmartRepeaterShowCoreStatementOnly;
                        // The tooltip names the display mode that clicking the button would switch
                        // to, not the mode currently shown.
                        bt.SharedProps.ToolTipText = Program.Settings.MainForm.QuotationSmartRepeaterShowCoreStatementOnly ? Tools.MainForm_SwitchQuotationDisplay_CoreStatementAndText : Tools.MainForm_SwitchQuotationDisplay_CoreStatementOnly;
                    }
                    finally
                    {
                        ReferenceEditorQuotationsTBM.EventManager.AllEventsEnabled = true;
                    }
                    break;
                case "ReferenceEditorFilterTabsVisible":
                    if (Program.Settings.MainForm.ReferenceEditorFilterTabsVisible)
                    {
                        // The filter tabs are built the first time they are shown and only
                        // re-shown after that.
                        if (_referenceEditorFilterTabsInitialized)
                            ShowReferenceEditorFilterTabs();
                        else
                            InitializeReferenceEditorFilterTabs(true);
                    }
                    else
                    {
                        HideReferenceEditorFilterTabs();
                    }
                    break;
                case "ReferenceEditorQuotationsTBMQuickTools":
                    RefreshReferenceEditorQuotationsTBMQuickTools();
                    break;
                case "ReferenceTabFields":
                    // The additional fields and the reference values are refreshed together only
                    // while the Reference tab is visible; otherwise the Reference tab is marked as
                    // pending.
                    if (ActiveWorkspace == MainFormWorkspace.ReferenceEditor && ActiveReferenceEditorTabPage == MainFormReferencesTabPage.Reference)
                    {
                        RefreshAdditionalFields();
                        RefreshReferenceValues();
                    }
                    else
                    {
                        _refreshReferencePending = true;
                    }                    

                    break;
                case "ShowActiveReferenceInCitationStyle":
                    if (Program.Settings.MainForm.ShowActiveReferenceInCitationStyle && _activeReference != null)
                    {
                        // The label images read _activeReference, so they are updated only while
                        // a reference is active.
                        label2PictureBox.Image = _activeReference.HasLabel2 ? Control2.ScaleBitmap(Properties.Resources.Label2) : Control2.ScaleBitmap(Properties.Resources.Label2White);
                        label1PictureBox.Image = _activeReference.HasLabel1 ? Control2.ScaleBitmap(Properties.Resources.Label1) : Control2.ScaleBitmap(Properties.Resources.Label1White);
                    }                    
                    // The active reference editor is refreshed in both directions of the setting,
                    // but only when a reference is active.
                    if (_activeReference != null) RefreshActiveReferenceEditor();
                    activeReferencePanel.Visible = Program.Settings.MainForm.ShowActiveReferenceInCitationStyle;
                    referenceEditorActiveReferenceDistancePanel.Visible = Program.Settings.MainForm.ShowActiveReferenceInCitationStyle;

                    // When visible, the panel is moved to the back of the z-order, which gives it
                    // first place in WinForms docking among its sibling controls.
                    if (activeReferencePanel.Visible) activeReferencePanel.SendToBack();
                    break;
                case "TaskPlannerTaskItemFilters":
                    // The quick-selection panel is rebuilt only once the task planner has been
                    // initialized.
                    if (_taskPlannerInitialized) RefreshTaskPlannerQuickSelectionPanel();
                    break;
                case "UICulture":
                    // A UI culture change refreshes the active reference editor and the overview
                    // straight away, whichever tab is visible.
                    RefreshActiveReferenceEditor();
                    RefreshOverview();
                    break;
                case "WordProcessorShowGridLines":
                    ShowWordProcessorGridLines = Program.Settings.WordProcessor.ShowGridLines;
                    break;
            }

            // The base class sees every user-settings change once the cases above have been
            // handled.
            base.OnUserSettingsChanged(e);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Positions and sizes the form once shouldSetSize is true, then switches to the
        /// ReferenceEditor workspace. The previous _initializing value is saved and then forced to
        /// true, so user-settings handlers ignore changes caused during placement. The finally
        /// block restores the saved value rather than false, so a caller that had already set the
        /// flag keeps it set.
        /// </summary>
        protected override void SetStartLocationAndSize(bool ignoreOriginalStartPosition = false)
        {
            if (!shouldSetSize) return;

            // Suppress events triggered in called methods
            var suppressEvents = _initializing;
            try
            {
                _initializing = true;
                base.SetStartLocationAndSize(ignoreOriginalStartPosition);

                // Order is important in this case because there is the possibility, that on startup the ReferenceEditor WorkspaceContentPane is deleted.
                ChangeActiveWorkspace(MainFormWorkspace.ReferenceEditor);
            }
            finally
            {
                _initializing = suppressEvents;
            }
        }

        #endregion

        /// <summary>
        /// Reports events as suspended when they were suspended explicitly or when the project is
        /// present and already disposed. The setter stores only the explicit flag, so setting false
        /// still reads back as true while the project is disposed.
        /// </summary>
        public bool EventsSuspended
        {
            get => _eventsSuspended || (Project != null && Project.IsDisposed);
            set => _eventsSuspended = value;
        }
    }
}
