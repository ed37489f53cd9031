/*
 * Handles the main form's reference-editor tab switches, status bar clicks, a timed banner and the
 * form's lifecycle overrides. When the user picks a reference-editor tab, the Changing handler
 * first refreshes whatever data for the target tab is flagged as pending. The Changed handler then
 * lays out that tab once, setting split container minimum sizes and restoring saved splitter
 * positions, and moves focus into it. Status bar panel clicks open dialogs, popups or small
 * floating forms placed just above the clicked panel. The lifecycle overrides refresh the preview
 * and hand shared state to other forms on activation, tidy up on close, and apply scaling and
 * fonts on load.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace ZenlaNia.Citavi.Shell {
    public partial class MainForm {

        #region Controls

        /// <summary>
        /// Runs after the new tab is shown. It only does one-time layout per tab and sets focus,
        /// while data refreshes happen in the Changing handler. Nothing happens until the project
        /// is initialized, so tabs switched during startup neither lay out nor take focus.
        /// </summary>
        private void referenceEditorTabControl_SelectedTabChanged(object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventArgs e) {
            // Return if the project is not initialized yet
            if (!IsProjectInitialized) return;

            LocalizeFormText();
            // This is true only when the resolved permission is exactly Read. It is used below to
            // lock the categories editor when the Context tab is first laid out.
            bool isReadonly = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.Read;

            switch (ActiveReferenceEditorTabPage) {
                case MainFormReferencesTabPage.Overview:
                    overviewSmartRepeater.Select();
                    helpBox.ShowHelp(HelpContext.Overview);
                break;

                case MainFormReferencesTabPage.Reference:

                    // The reference data is also refreshed here when still flagged as pending.
                    // This keeps it current even when the Changing handler returned early, for
                    // instance because the reference editor was not the active workspace.
                    if (_refreshReferencePending) RefreshReference();
                    RefreshUriLocationsSmartRepeaterHeight(null);

                    // Focus goes to the first core field's text editor, which requires the core
                    // field pair list to hold at least one entry.
                    _coreFieldsLabelAndEditorPairs[0].TextEditor.Select();
                break;

                case MainFormReferencesTabPage.Content:

                    #region Initialize Content Tab

                    // The flag is set before the layout work, so a failure below is not retried on
                    // the next visit and layout runs at most once per form.
                    if (_contentTabPageInitialized is false) {
                        _contentTabPageInitialized = true;

                        ShowWordProcessorGridLines = Program.Settings.WordProcessor.ShowGridLines;
                            
                        // Minimum sizes are scaled with ScaleY so they stay proportional at higher
                        // DPI. They must be set before the saved distances are checked, because
                        // those checks read them.
                        try {
                            // GUI
                            contentSplitContainer.Panel1MinSize = ZenlaNia.Controls.Control2.ScaleY(80);
                            contentSplitContainer.Panel2MinSize = ZenlaNia.Controls.Control2.ScaleY(200);
                            tableOfContentsEvaluationSplitContainer.Panel1MinSize = ZenlaNia.Controls.Control2.ScaleY(80);
                            tableOfContentsEvaluationSplitContainer.Panel2MinSize = ZenlaNia.Controls.Control2.ScaleY(80);

                            // SplitContainer
                            if (Program.Settings.MainForm.ContentSplitterRelativeDistance != 0L) {
                                try {
                                    // The saved value is a fraction of the container height. For
                                    // example, height 600 and fraction 0.4 give 240. With minimums
                                    // of 80 and 200, the accepted range is 80 up to but not
                                    // including 400, so 240 is applied. Convert.ToInt32 rounds to
                                    // the nearest integer and throws OverflowException for
                                    // infinity, NaN or results outside the int range.
                                    int splitterDistance = System.Convert.ToInt32(contentSplitContainer.Height * Program.Settings.MainForm.ContentSplitterRelativeDistance);
                                    // Out-of-range values are ignored rather than clamped, which
                                    // leaves the current splitter position in place.
                                    if (splitterDistance >= contentSplitContainer.Panel1MinSize && 
                                        splitterDistance < contentSplitContainer.Height - contentSplitContainer.Panel2MinSize) {
                                        contentSplitContainer.SplitterDistance = splitterDistance;
                                    }
                                } catch (OverflowException ex) {
                                    // An overflow only skips this splitter, and the table of
                                    // contents splitter below is still restored. It is reported as
                                    // handled warning telemetry that includes the height and the
                                    // fraction.
                                    ApplicationInsights.Telemetry.TrackException(ex,
                                        ApplicationInsights.SeverityLevel.Warning,
                                        ApplicationInsights.ExceptionFlow.Handled,
                                        ("Description", "Int overflow with splitter distance"),
                                        ("contentSplitContainer.Height", contentSplitContainer.Height),
                                        ("Program.Settings.MainForm.ContentSplitterRelativeDistance", Program.Settings.MainForm.ContentSplitterRelativeDistance));
                                }
                            }
                            
                            // Restores the table of contents splitter by the same rule, but
                            // applies it through FormUtility.SetSplitterDistance instead of the
                            // property setter.
                            if (Program.Settings.MainForm.TableOfContentsEvaluationSplitterRelativeDistance != 0L) {
                                try {
                                    int splitterDistance = System.Convert.ToInt32(tableOfContentsEvaluationSplitContainer.Height * Program.Settings.MainForm.TableOfContentsEvaluationSplitterRelativeDistance);
                                    if (splitterDistance >= tableOfContentsEvaluationSplitContainer.Panel1MinSize && 
                                        splitterDistance < tableOfContentsEvaluationSplitContainer.Height - tableOfContentsEvaluationSplitContainer.Panel2MinSize) {
                                        System.Windows.Forms.FormUtility.SetSplitterDistance(tableOfContentsEvaluationSplitContainer, splitterDistance);
                                    }
                                } catch (OverflowException ex) {
                                    ApplicationInsights.Telemetry.TrackException(ex,
                                        ApplicationInsights.SeverityLevel.Warning,
                                        ApplicationInsights.ExceptionFlow.Handled,
                                        ("Description", "Int overflow with splitter distance"),
                                        ("tableOfContentsEvaluationSplitContainer.Height", tableOfContentsEvaluationSplitContainer.Height),
                                        ("Program.Settings.MainForm.TableOfContentsEvaluationSplitterRelativeDistance", Program.Settings.MainForm.TableOfContentsEvaluationSplitterRelativeDistance));
                                }
                            }
                        }
                        catch(Exception ex) {
                            // Reset SplitterDistance if the previous settings were incorrect because of changed control sizes or other layout changes.
                            Program.Settings.MainForm.ContentSplitterRelativeDistance = 0;
                            Program.Settings.MainForm.TableOfContentsEvaluationSplitterRelativeDistance = 0;
                            // With both fractions now zero, later visits skip restoration for
                            // these two splitters. The exception is logged as a handled warning
                            // and the tab still opens.
                            ApplicationInsights.Telemetry.TrackException(ex,
                                ApplicationInsights.SeverityLevel.Warning,
                                ApplicationInsights.ExceptionFlow.Handled);
                        }
                    }

                    #endregion Initialize ReferenceEditorContentsTabPage

                    // Focus lands in the abstract editor on every switch to this tab, whether or
                    // not layout ran.
                    abstractEditor.Select();
                break;

                case MainFormReferencesTabPage.Context:

                    #region Initialize Context Tab

                    // As with the Content tab, the flag is set first, so this layout runs once per
                    // form even if it throws.
                    if (_contextTabPageInitialized is false) {
                        _contextTabPageInitialized = true;

                        // The categories editor takes its read-only state from the permission
                        // resolved above, but only on this first visit. A later permission change
                        // is not applied here.
                        try {
                            // GUI
                            categoriesEditor.ReadOnly = isReadonly;
                            contextSplitContainer.Panel1MinSize = ZenlaNia.Controls.Control2.ScaleY(200);
                            contextSplitContainer.Panel2MinSize = ZenlaNia.Controls.Control2.ScaleY(250);
                            // This splitter is placed a fixed scaled amount above the bottom
                            // rather than taken from settings. For example, at 100% scaling with
                            // height 300, 300 - 17 - 21 - 7 = 255, which leaves 45 pixels below
                            // the splitter.
                            categoriesGroupsSplitContainer.SetSplitterDistance(categoriesGroupsSplitContainer.Height - 
                                ZenlaNia.Controls.Control2.ScaleY(17) - 
                                ZenlaNia.Controls.Control2.ScaleY(21) - 
                                ZenlaNia.Controls.Control2.ScaleY(7));
                            keywordsCategoriesSplitContainer.Panel1MinSize = ZenlaNia.Controls.Control2.ScaleY(60);
                            keywordsCategoriesSplitContainer.Panel2MinSize = ZenlaNia.Controls.Control2.ScaleY(100);

                            entityLinksSplitContainer.Panel1MinSize = ZenlaNia.Controls.Control2.ScaleY(60);
                            entityLinksSplitContainer.Panel2MinSize = ZenlaNia.Controls.Control2.ScaleY(60);

                            entityLinksTextLinksSplitContainer.Panel1MinSize = ZenlaNia.Controls.Control2.ScaleY(160);
                            entityLinksTextLinksSplitContainer.Panel2MinSize = ZenlaNia.Controls.Control2.ScaleY(50);

                            // SplitContainer
                            if (Program.Settings.MainForm.ContextSplitterRelativeDistance != 0L && !float.IsInfinity(Program.Settings.MainForm.ContextSplitterRelativeDistance)) {
                                // These restorations also skip infinite fractions, but unlike the
                                // Content tab they have no overflow catch of their own. An
                                // overflow, such as from NaN, therefore falls through to the outer
                                // catch.
                                int splitterDistance = System.Convert.ToInt32(contextSplitContainer.Height * Program.Settings.MainForm.ContextSplitterRelativeDistance);
                                if (splitterDistance >= contextSplitContainer.Panel1MinSize && 
                                    splitterDistance < contextSplitContainer.Height - contextSplitContainer.Panel2MinSize) {
                                    contextSplitContainer.SetSplitterDistance(splitterDistance);
                                }
                            }
                            // Restores the keywords and categories splitter with the same fraction
                            // rule and range check.
                            if (Program.Settings.MainForm.KeywordsCategoriesSplitterRelativeDistance != 0L && !float.IsInfinity(Program.Settings.MainForm.KeywordsCategoriesSplitterRelativeDistance)) {
                                int splitterDistance = System.Convert.ToInt32(keywordsCategoriesSplitContainer.Height * Program.Settings.MainForm.KeywordsCategoriesSplitterRelativeDistance);
                                if (splitterDistance >= keywordsCategoriesSplitContainer.Panel1MinSize && 
                                    splitterDistance < keywordsCategoriesSplitContainer.Height - keywordsCategoriesSplitContainer.Panel2MinSize) {
                                    keywordsCategoriesSplitContainer.SetSplitterDistance(splitterDistance);
                                }
                            }
                            // Restores the entity links and text links splitter the same way, with
                            // minimums of 160 and 50 scaled pixels.
                            if (Program.Settings.MainForm.EntityLinksTextLinksSplitterRelativeDistance != 0L && !float.IsInfinity(Program.Settings.MainForm.EntityLinksTextLinksSplitterRelativeDistance)) {
                                int splitterDistance = System.Convert.ToInt32(entityLinksTextLinksSplitContainer.Height * Program.Settings.MainForm.EntityLinksTextLinksSplitterRelativeDistance);
                                if (splitterDistance >= entityLinksTextLinksSplitContainer.Panel1MinSize && 
                                    splitterDistance < entityLinksTextLinksSplitContainer.Height - entityLinksTextLinksSplitContainer.Panel2MinSize) {
                                    entityLinksTextLinksSplitContainer.SetSplitterDistance(splitterDistance);
                                }
                            }
                        }
                        catch(Exception ex) {
                            // Reset SplitterDistance if the previous settings were incorrect because of changed control sizes or other layout changes.
                            Program.Settings.MainForm.ContextSplitterRelativeDistance = 0L;
                            Program.Settings.MainForm.KeywordsCategoriesSplitterRelativeDistance = 0L;
                            // At this point the context and keywords-categories fractions are
                            // zero, while the entity links fraction keeps its stored value. The
                            // exception is logged as a handled warning.
                            ApplicationInsights.Telemetry.TrackException(ex,
                                ApplicationInsights.SeverityLevel.Warning,
                                ApplicationInsights.ExceptionFlow.Handled);
                        }
                    }

                    #endregion Initialize ReferenceEditorContextTabPage
                    
                    // Focus moves to the keywords editor on every visit to this tab.
                    keywordsEditor.Select();
                break;

                // The Quotations tab has no layout step here, because its one-time setup happens
                // in the Changing handler.
                case MainFormReferencesTabPage.Quotations:
                    helpBox.ShowHelp(HelpContext.Quotations);
                    quotationSmartRepeater.Select();
                break;

                case MainFormReferencesTabPage.TasksAndLocations:

                    #region Initialize ReferenceEditorTasksAndLocationsTab

                    // Runs once per form, and only the splitter between tasks and locations is
                    // laid out.
                    if (_tasksAndLocationsTabPageInitialized is false) {
                        _tasksAndLocationsTabPageInitialized = true;

                        try {
                            // GUI
                            tasksAndLocationsSplitContainer.Panel1MinSize = ZenlaNia.Controls.Control2.ScaleY(200);
                            tasksAndLocationsSplitContainer.Panel2MinSize = ZenlaNia.Controls.Control2.ScaleY(200);

                            // SplitContainer
                            if (Program.Settings.MainForm.TasksAndLocationsSplitterRelativeDistance != 0L) {
                                // For example, height 500 and fraction 0.5 give 250. That lies
                                // inside the accepted range of 200 up to but not including 300 at
                                // 100% scaling, so it is applied. A height of 400 or less leaves
                                // no valid value at all.
                                int splitterDistance = System.Convert.ToInt32(tasksAndLocationsSplitContainer.Height * Program.Settings.MainForm.TasksAndLocationsSplitterRelativeDistance);
                                if (splitterDistance >= tasksAndLocationsSplitContainer.Panel1MinSize &&
                                    splitterDistance < tasksAndLocationsSplitContainer.Height - tasksAndLocationsSplitContainer.Panel2MinSize) {
                                    tasksAndLocationsSplitContainer.SetSplitterDistance(splitterDistance);
                                }
                            }
                        }
                        catch (Exception ex) {
                            // Reset SplitterDistance if the previous settings were incorrect because of changed control sizes or other layout changes.
                            Program.Settings.MainForm.TasksAndLocationsSplitterRelativeDistance = 0L;
                            // Any failure, including an overflow from the conversion, zeroes the
                            // saved fraction and is logged as a handled warning.
                            ApplicationInsights.Telemetry.TrackException(ex,
                                ApplicationInsights.SeverityLevel.Warning,
                                ApplicationInsights.ExceptionFlow.Handled);
                        }
                    }
                    #endregion

                    // Focus goes to the tasks repeater on every visit.
                    tasksSmartRepeater.Select();
                break;
            }
        }

        /// <summary>
        /// Runs before the new tab is shown, so pending data for the target tab is refreshed while
        /// the wait cursor is up. It does nothing before the project is initialized, when no tab is
        /// selected yet, or when another workspace is active.
        /// </summary>
        private void referenceEditorTabControl_SelectedTabChanging(object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangingEventArgs e) {
            if (IsProjectInitialized == false || referenceEditorTabControl.SelectedTab is null) return;
            if (ActiveWorkspace != MainFormWorkspace.ReferenceEditor) return;

            try {
                // Set the Cursor to a "Wait" cursor
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                // The target tab, not the currently selected one, is found by parsing the key of
                // e.Tab into a MainFormReferencesTabPage value.
                switch (System.StringUtility.ParseEnum<MainFormReferencesTabPage>(e.Tab.Key)) {
                    case MainFormReferencesTabPage.Overview:
                        // Each case refreshes only when its pending flag is set, so a tab with no
                        // pending change is shown as it is.
                        if (_refreshOverviewPending) RefreshOverview();
                    break;


                    case MainFormReferencesTabPage.Reference:
                        if (_refreshReferencePending) RefreshReference();
                        RefreshUriLocationsSmartRepeaterHeight(null);
                    break;


                    case MainFormReferencesTabPage.Content:

                        if (_refreshContentPending) RefreshContent();
                    break;

                    case MainFormReferencesTabPage.Context:
                        if (_refreshContextPending) RefreshContext();
                    break;

                    case MainFormReferencesTabPage.Quotations:
                        #region Initialize Quotations Tab

                        // One-time setup of the quotations repeater's row composition and its
                        // display toggle, guarded by a flag that is set before the work.
                        if (_referenceQuotationsInitalized is false) {
                            _referenceQuotationsInitalized = true;

                            if (Program.Settings.MainForm.QuotationSmartRepeaterShowCoreStatementOnly is true) {
                                // In core-statement-only mode, a new composition is built with the
                                // Text and Address rows hidden, since the comparisons evaluate to
                                // false in this branch. Otherwise, the composition saved in
                                // settings is used as it is.
                                var knowledgeItemComposition = new ZenlaNia.Citavi.Composition.KnowledgeItemComposition();
                                knowledgeItemComposition.Rows[Metadata.KnowledgeItemPropertyDescriptor.Text].Visible = Program.Settings.MainForm.QuotationSmartRepeaterShowCoreStatementOnly == false;
                                knowledgeItemComposition.Rows[Metadata.KnowledgeItemPropertyDescriptor.Address].Visible = Program.Settings.MainForm.QuotationSmartRepeaterShowCoreStatementOnly == false;
                                quotationSmartRepeater.KnowledgeItemComposition = knowledgeItemComposition;
                            }
                            else {
                                quotationSmartRepeater.KnowledgeItemComposition = Program.Settings.MainForm.QuotationSmartRepeaterComposition;
                            }
                            // Toolbar events are switched off while the toggle's Checked state is
                            // set, so restoring the saved mode does not raise the toolbar's tool
                            // events. They are switched back on right after.
                            ReferenceEditorQuotationsTBM.EventManager.AllEventsEnabled = false;

                            var stVisibleCoreStatement = (ReferenceEditorQuotationsTBM.Tools["SwitchQuotationDisplay"] as Infragistics.Win.UltraWinToolbars.StateButtonTool);
                            stVisibleCoreStatement.Checked = Program.Settings.MainForm.QuotationSmartRepeaterShowCoreStatementOnly;
                            // The tooltip names the other mode: core statement and text while
                            // core-statement-only is on, and core statement only otherwise.
                            stVisibleCoreStatement.SharedProps.ToolTipText = Program.Settings.MainForm.QuotationSmartRepeaterShowCoreStatementOnly ? Resources.Tools.MainForm_SwitchQuotationDisplay_CoreStatementAndText : Resources.Tools.MainForm_SwitchQuotationDisplay_CoreStatementOnly;
                            ReferenceEditorQuotationsTBM.EventManager.AllEventsEnabled = true;
                        }

                        #endregion
                        // The pending refresh runs after the composition is assigned, so the first
                        // load already uses the chosen rows.
                        if (_refreshQuotationsPending) RefreshQuotations();
                    break;


                    case MainFormReferencesTabPage.TasksAndLocations:
                        if (_refreshTasksAndLocationsPending) RefreshTasksAndLocations();
                    break;
                }
            }
            finally {
                // Revert back to "Default" cursor
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Only the ClearFilter button is handled. It clears the knowledge organizer filter set
        /// when that workspace is active, and the reference editor filter set in every other
        /// workspace. Clicks during or after disposal, or without a panel, are ignored.
        /// </summary>
        private void statusBar_ButtonClick(object sender, Infragistics.Win.UltraWinStatusBar.PanelEventArgs e) {
            if (IsDisposed || Disposing) return;
            if (e.Panel is null) return;

            switch (e.Panel.Key) {
                case "ClearFilter":
                    if (ActiveWorkspace == MainFormWorkspace.KnowledgeOrganizer) {
                        _knowledgeOrganizerFilterSet.Filters.Clear();
                    }
                    else {
                        _referenceEditorFilterSet.Filters.Clear();
                    }
                    break;
            }
        }

        /// <summary>
        /// Routes status bar panel clicks by panel key. Any exception inside the switch is logged
        /// as a handled error and swallowed, so a failing click does not propagate out of the
        /// handler.
        /// </summary>
        private void statusBar_PanelClick(object sender, Infragistics.Win.UltraWinStatusBar.PanelClickEventArgs e) {
            if (IsDisposed || Disposing) return;
            if (e is null) return;
            if (e.Panel is null) return;
            if (e.Panel.Key is null) return;

            try {
                switch (e.Panel.Key) {
                    // For this panel and the citation style panel, a left click opens a dialog and
                    // a right click opens a toolbar popup. Other mouse buttons do nothing.
                    case AiPaperSearchStatusPanelKey:
                        if (e.Button == System.Windows.Forms.MouseButtons.Left) {
                            ProjectShell!.ShowBibliographyGroupingSetsForm(this);
                            return;
                        } else if (e.Button == System.Windows.Forms.MouseButtons.Right) {
                            MainTBM!.ShowPopup("BibliographyGroupingSetsMenu");
                        }
                    break;

                    case "CitationStylePanel":
                        if (e.Button == System.Windows.Forms.MouseButtons.Left) {
                            ProjectShell!.ShowCitationStyleListDialog(this, false);
                            return;
                        } else if (e.Button == System.Windows.Forms.MouseButtons.Right) {
                            MainTBM!.ShowPopup("CitationStyleContextMenu");
                        }
                    break;

                    case "ModificationInfo":
                        ModificationInfoForm modificationInfoForm = new ModificationInfoForm(this);
                        modificationInfoForm.Show(this);
                        // The form is placed above the clicked panel, with its right edge 2 pixels
                        // left of the panel's right edge and its bottom 1 pixel above the status
                        // bar. For example, with the panel at screen point (900, 700), panel top 3
                        // within the bar, panel width 120 and a 300 by 200 form, x = 900 - 300 +
                        // 120 - 2 = 718 and y = 700 - 200 - 3 - 1 = 496.
                        System.Drawing.Point loc = statusBar.PointToScreen(e.Panel.UIElement.Rect.Location);
                        loc.Offset(-modificationInfoForm.Width + e.Panel.WidthResolved - 2, -modificationInfoForm.Height - e.Panel.UIElement.Rect.Top - 1);
                        modificationInfoForm.Location = loc;
                        modificationInfoForm.Fade(20, 1);
                    return;

                    case "ChatStateImage":
                        ProjectShell.ShowChatWindow(this);
                    break;

                    case "CloudUsersInfo":
                        // No user list is shown while the cloud connection is disconnected.
                        if (AblyConnectivity.CurrentConnectivityState == CloudConnectivityState.Disconnected) return;

                        var cloudUsersInfoForm = new CloudUsersInfoForm(this);
                        // Unlike the modification info form, this one is shown without an owner.
                        // Its right edge lines up exactly with the panel's right edge rather than
                        // 2 pixels inside it.
                        cloudUsersInfoForm.Show();
                        System.Drawing.Point location = statusBar.PointToScreen(e.Panel.UIElement.Rect.Location);
                        location.Offset(-cloudUsersInfoForm.Width + e.Panel.WidthResolved, -cloudUsersInfoForm.Height - e.Panel.UIElement.Rect.Top - 1);
                        cloudUsersInfoForm.Location = location;
                        cloudUsersInfoForm.Fade(20, 1);
                        break;

                    case "BackgroundTaskSuceededImage":
                        Program.ShowBackgroundTasksDialog();
                    break;

                    case "BackgroundTaskFaultedImage":
                        Program.ShowBackgroundTaskErrorDialog(null);
                    break;
                }
            }
            catch (Exception ex) {
                ApplicationInsights.Telemetry.TrackException(ex,
                    ApplicationInsights.SeverityLevel.Error,
                    ApplicationInsights.ExceptionFlow.Handled);
            }
        }

        /// <summary>
        /// Both busy indicator handlers open the same background tasks dialog, whether the click
        /// comes from the control or from its animation.
        /// </summary>
        private void BusyIndicatorControlClick(object sender, EventArgs e) {
            Program.ShowBackgroundTasksDialog();
        }

        private void BusyIndicatorAnimation_Clicked(object sender, System.Windows.Forms.MouseEventArgs e) {
            Program.ShowBackgroundTasksDialog();
        }

        /// <summary>
        /// Workspace toolbar clicks are forwarded unchanged to the shared OnToolClick handling.
        /// </summary>
        private void workspaceTBM_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e) {
			OnToolClick(e);
		}

        private void nvivoTrialBannerLabel_Click(object sender, EventArgs e) {
            // Starts a process for the trial URL built from the shared authority constant.
            System.Diagnostics.Process.Start(System.UrlBuilder.Combine(ZenlaNia.UrlConstants.Authority, "trial"));
        }

        private void buttonTool1289_AfterToolActivate(object sender, Infragistics.Win.UltraWinToolbars.ToolEventArgs e) {
            // The banner is shown only for desktop cloud projects whose cloud info has the share
            // flag off. Restarting the timer keeps the banner visible for one full interval
            // counted from the latest activation.
            nvivoTrialBannerLabel.Visible = Project.ProjectType == ProjectType.DesktopCloud && Project.DesktopProjectConfiguration.CloudProjectInfo.AllowShareWithNVivo is false;
            nvivoTrialBannerTimer.Stop();
            nvivoTrialBannerTimer.Start();
        }

        private void nvivoTrialBannerTimer_Tick(object sender, EventArgs e) {
            // Stopping first makes the timer one-shot: the banner hides after one tick and stays
            // hidden until the tool is activated again.
            nvivoTrialBannerTimer.Stop();
            nvivoTrialBannerLabel.Visible = false;
        }

        #endregion Controls

        #region Events

        /// <summary>
        /// Occurs when <see cref="ActiveReference"/> has been changed.
        /// </summary>
        public event EventHandler ActiveReferenceChanged;

        /// <summary>
        /// Raised through the null-conditional operator, so having no subscribers is allowed.
        /// </summary>
        void OnActiveReferenceChanged() {
            ActiveReferenceChanged?.Invoke(this, EventArgs.Empty);
        }


        /// <summary>
        /// Occurs when reference editor completed the UI for reference change
        /// </summary>
        public event EventHandler ActiveReferenceChangeUICompleted;

        /// <summary>
        /// Raised the same way, with no subscribers allowed.
        /// </summary>
        void OnActiveReferenceChangeUICompleted() {
            ActiveReferenceChangeUICompleted?.Invoke(this, EventArgs.Empty);
        }


        /// <summary>
        /// Occurs when <see cref="ActiveWorkspace"/> has been changed.
        /// </summary>
        public event EventHandler ActiveWorkspaceChanged;

        /// <summary>
        /// Raised the same way, with no subscribers allowed.
        /// </summary>
        void OnActiveWorkspaceChanged() {
            ActiveWorkspaceChanged?.Invoke(this, EventArgs.Empty);
        }



        #endregion Events

        /// <summary>
        /// Runs on every activation, and a pending workspace change refreshes the preview once and
        /// then clears the flag. Because the method is async void, when a faulted save task exists,
        /// everything after its awaited handling runs only once that handling finishes. This
        /// includes base.OnActivated.
        /// </summary>
        protected override async void OnActivated(EventArgs e) {
            if (_changeActiveWorkspace) {
                RefreshPreview(false, true);
                _changeActiveWorkspace = false;
            }
            
            // Only the first faulted save task is taken, so one activation handles at most one
            // faulted save.
            var faultedSaveBackgroundTask = CitaviEngine.BackgroundTasks
                .OfType<SaveProjectBackgroundTask>()
                .Where(e => e.Status == BackgroundTaskStatus.Faulted)
                .FirstOrDefault();
            
            if (faultedSaveBackgroundTask is not null) {
                await ProjectShell.HandleBackgroundTaskFaulted(faultedSaveBackgroundTask);
            }

            // Set the parent of the reference grid to the most recent MainForm that had focus to ensure still proper navigation behavior after a search or refine action from another form like the PreviewFullScreenForm, EditableKnowledgeOrganizerForm or DataEditorSingleEntryForm.
            
            if (ProjectShell is not null && 
                ProjectShell.ReferenceGridForm is not null && 
                ReferenceEditorFilterSet is not null && 
                IsPreviewFullScreenForm is false) {
                
                // Skipped for the full-screen preview form itself, so the reference grid keeps
                // pointing at a regular main form.
                ProjectShell.ReferenceGridForm.ParentMainForm = this;
            }
            
            try {
                if (ProjectShell is not null && IsPreviewFullScreenForm is false) {
                    // Full-screen preview forms are given this form's quotations filter set. A
                    // NullReferenceException from this loop is logged at information level and
                    // otherwise ignored.
                    foreach (var previewFullScreenForm in ProjectShell?._previewFullScreenForms) {
                        previewFullScreenForm.ReferenceEditorQuotationsFilterSet = ReferenceEditorQuotationsFilterSet;
                    }
                }
            }
            catch (NullReferenceException ex) {
                ApplicationInsights.Telemetry.TrackException(ex,
                    ApplicationInsights.SeverityLevel.Information,
                    ApplicationInsights.ExceptionFlow.Handled);
            }
            
            base.OnActivated(e);
        }

        protected override void OnApplicationIdle() {
            if (this.IsDisposed || !IsHandleCreated) return;

            if (_previewControl != null) {
                try {
                    // The preview gets its own idle processing, with disposed-object and
                    // invalid-operation exceptions swallowed.
                    _previewControl.OnApplicationIdle();
                }
                catch (ObjectDisposedException) {
                }
                catch (InvalidOperationException) {
                }
            }

            // While the navigation pane flyout is open and this form cannot take focus or does not
            // hold it, the toolbars, GUI state and status bar are updated on idle.
            if ((CanFocus == false || ContainsFocus == false) && mainExplorerBar.IsNavigationPaneFlyoutVisible) {
                UpdateToolbars();
                UpdateGui();
                UpdateStatusBar();
            }
            
            base.OnApplicationIdle();
        }

        protected override void OnClosing(CancelEventArgs e) {
            // Timers are stopped and the UI disabled before anything else. This happens even when
            // ProjectShell is null, in which case the method returns without DisposeOwned or
            // base.OnClosing.
            StopKnownTimers();
            DisableUiForShutdown();

            if (ProjectShell is null) return;

            // Stop the closing if this is a PreviewFullScreenForm.
            if (IsPreviewFullScreenForm) {
                // When the shell itself is closing, the hidden-form callback is cleared and the
                // form goes on to dispose its owned resources.
                if (ProjectShell.Closing) {
                    PreviewFullScreenFormHidden = null;
                } else {
                    // Stop the closing and only hide this form if the user closes it with the typical key commands or button.
                    if (this.Visible) {
                        if (this.PreviewControl is null) return;

                        // For a PDF preview, the current entry point is saved before the form is
                        // hidden.
                        if (this.PreviewControl?.ActivePreviewType == ZenlaNia.Citavi.Shell.Controls.Preview.PreviewType.Pdf) {
                            // Try to save the current entry point
                            PreviewControl.PdfViewControl?.SaveEntryPoint();
                        }


                        this.Visible = false;
                        // The active location is read before ActiveReference is replaced with a
                        // new Reference for the same project. It is then passed to
                        // OnPreviewFullScreenFormHidden.
                        Location location = PreviewControl.ActiveLocation;
                        ActiveReference = new Reference(this.Project);
                        OnPreviewFullScreenFormHidden(location);
                    }
                    // Cancelling keeps the form open, only hidden, whenever the shell is not
                    // closing.
                    e.Cancel = true;
                }
            }

            DisposeOwned();

            base.OnClosing(e);
        }

        protected override void OnLoad(EventArgs e) {
            // The explorer bar's small image size is set to 26 by 26 scaled pixels before
            // ApplyScaling and Initialize run.
            mainExplorerBar.ImageSizeSmall = new System.Drawing.Size(ZenlaNia.Controls.Control2.ScaleX(26), ZenlaNia.Controls.Control2.ScaleY(26));

            ApplyScaling();
            
            Initialize();

            base.OnLoad(e);
            // The icon is set after base.OnLoad, from the color scheme's identifier.
            Icon = ColorSchemeUtility.GetIcon(ColorScheme.Identifier, false);
            
            // A 10.5 point font in the default family is built once. Its name and size are copied
            // into the workspace toolbar appearance, while the heading label uses the font object
            // itself.
            var font = new System.Drawing.Font(Environment.DefaultFont.FontFamily, 10.5f);
            workspaceTBM.Appearance.FontData.Name = font.Name;
            workspaceTBM.Appearance.FontData.SizeInPoints = font.SizeInPoints;
            headingLabel.Font = font;
        }
    }
}
