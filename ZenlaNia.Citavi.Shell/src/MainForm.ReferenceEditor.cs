/*
 * Handles the main form's reference editor: the navigation grid's drag, double-click and layout
 * events, the go-to-reference search box, the AI assistant results grid and button, and switching
 * between workspaces. ChangeActiveWorkspace is the single switching path: it freezes the explorer
 * bar, tab control, toolbar manager and main panel, runs one ChangeTo* method, then restores each
 * control's earlier update state. ChangeToReferenceEditor reconfigures panes, menus, toolbars and
 * status bar panels, then refreshes only the active tab if its pending flag is set. Several
 * handlers share one focus rule: return to ActiveControlResolved unless it is null or the split
 * container, otherwise the navigation grid.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Microsoft.WindowsAPICodePack.Dialogs;
using Microsoft.WindowsAPICodePack.Dialogs.Controls;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Citavi.Shell.Dialogs;
using ZenlaNia.WordProcessing;
using ZenlaNia.Drawing;
using ZenlaNia.Citavi.Shell.HelperClasses;

namespace ZenlaNia.Citavi.Shell
{
    public partial class MainForm
    {
        #region Methods

        /// <summary>
        /// Offers a drop effect only when the project resolves to read-write and at least one
        /// dragged path is an existing file; in every other case it returns without setting
        /// e.Effect, so the cursor keeps its no-drop state.
        /// </summary>
        private void referenceEditorNavigationGrid_DragOver(object sender, DragEventArgs e)
        {
            // Check if the grid is read only
            if (Project.DesktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.ReadWrite)
                return;

            // Check if the dragged data contains files (link files)
            if (!e.Data.GetFormats().Any(format => format == DataFormats.FileDrop))
                return;

            // Obtain the list of dragged files (link files)
            var files = (string[])e.Data.GetData(DataFormats.FileDrop);

            // GetData can yield null or an empty array even when the FileDrop format is listed, so
            // both are rejected before Any or File.Exists runs.
            if (files == null || files.Length == 0)
                return;

            // Check if the dragged data contains files (link files)
            if (!files.Any(item => File.Exists(item)))
                return;

            // Check if either Shift or Alt key pressed, to set the correct drop operation
            // Shift = move
            // Alt = create shortcuts (links)
            // default ohterwise = copy
            if (ModifierKeys == Keys.Shift)
                e.Effect = DragDropEffects.Move;
            else if (ModifierKeys == Keys.Alt)
                e.Effect = DragDropEffects.Link;
            else
                e.Effect = DragDropEffects.Copy;

            // The modifier test uses exact equality, so Shift+Ctrl matches neither Shift nor Alt
            // and falls through to Copy; only a lone Shift gives Move and a lone Alt gives Link.
            if (Environment.OSVersion.Version.Major >= 6)
            {
                // The cast converts the effect by its numeric value, so it assumes DropImageType
                // uses the same values as DragDropEffects; the helper call then updates the drag
                // image at the cursor's screen position.
                e.Data.SetDropDescription((DropImageType)e.Effect, null, null);
                DropTargetHelper.DragOver(new Point(e.X, e.Y), e.Effect);
            }
        }

        /// <summary>
        /// Switches to the reference editor workspace even when no reference is active; focus is
        /// moved into the editor only when _activeReference is set.
        /// </summary>
        private void referenceEditorNavigationGrid_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            // Set the active workspace to ReferenceEditor
            ActiveWorkspace = MainFormWorkspace.ReferenceEditor;

            // With no active reference the tab's editors have nothing to show, so only the
            // workspace change takes effect.
            if (_activeReference == null)
                return;

            // Select appropriate control of the reference editor element to bring focus to the respective element
            switch (ActiveReferenceEditorTabPage)
            {
                case MainFormReferencesTabPage.Overview:
                    overviewSmartRepeater.Select();
                    break;
                // The Reference tab refreshes lazily; the pending refresh must run before
                // selecting the first core-field editor so focus lands in a control that already
                // shows the current reference.
                case MainFormReferencesTabPage.Reference:
                    if (_refreshReferencePending)
                        RefreshReference();
                    _coreFieldsLabelAndEditorPairs[0].TextEditor.Select();
                    break;
                case MainFormReferencesTabPage.Content:
                    abstractEditor.Select();
                    break;
                case MainFormReferencesTabPage.Context:
                    keywordsEditor.Select();
                    break;
                case MainFormReferencesTabPage.Quotations:
                    quotationSmartRepeater.Select();
                    break;
                case MainFormReferencesTabPage.TasksAndLocations:
                    tasksSmartRepeater.Select();
                    break;
            }
        }

        /// <summary>
        /// Replaces the default cell editors for the label-state and attachment columns with custom
        /// painters and gives those cells a minimum size scaled by Control2.ScaleX, so they stay
        /// the same visual size at other display scalings.
        /// </summary>
        private void referenceEditorNavigationGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            UltraGridBand band = e.Layout.Bands[0]; //This is a wrapping band with other bands
            e.Layout.Override.RowAppearance.BorderColor = Drawing.KnownColors.DarkLineGray;

            band.Columns["LabelState"].Editor = new LabelStateEmbeddableEditor();
            band.Columns["LabelState"].RowLayoutColumnInfo.MinimumCellSize = new Size(Control2.ScaleX(25), Control2.ScaleX(25));

            band.Columns["HasAttachment"].Editor = new HasAttachmentEmbeddableEditor();
            band.Columns["HasAttachment"].RowLayoutColumnInfo.MinimumCellSize = new Size(Control2.ScaleX(20), Control2.ScaleX(20));

            // The BibTeX key and citation key columns follow the citation-key settings; the three
            // checks below then give a bottom inset of 5 to exactly one column.
            band.Columns["BibTeXKey"].Hidden = !Program.Engine.Settings.BibTeXCitationKey.IsTeXEnabled;
            band.Columns["CitationKey"].Hidden = !Program.Engine.Settings.BibTeXCitationKey.IsCitationKeyEnabled;
            // Both keys hidden puts the inset on YearAndReferenceType; BibTeX shown with citation
            // key hidden puts it on BibTeXKey; citation key shown puts it on CitationKey, whatever
            // BibTeXKey does.
            if (band.Columns["BibTeXKey"].Hidden && band.Columns["CitationKey"].Hidden)
            {
                band.Columns["YearAndReferenceType"].RowLayoutColumnInfo.CellInsets.Bottom = 5;
            }
            if (!band.Columns["BibTeXKey"].Hidden && band.Columns["CitationKey"].Hidden)
            {
                band.Columns["BibTeXKey"].RowLayoutColumnInfo.CellInsets.Bottom = 5;
            }
            if (!band.Columns["CitationKey"].Hidden)
            {
                band.Columns["CitationKey"].RowLayoutColumnInfo.CellInsets.Bottom = 5;
            }

            band.Columns["Title"].RowLayoutColumnInfo.CellInsets.Left = 2;
            band.Columns["Title"].CellAppearance.ForeColor = Color.Black;
            band.Columns["Title"].CellAppearance.FontData.Bold = DefaultableBoolean.True;
        }

        /// <summary>
        /// Starts a drag of the selected rows, carrying a bag that holds the rows, the project key
        /// and the source chosen in the active filter tab; a drop target can use that source to
        /// tell where the rows came from.
        /// </summary>
        private void referenceEditorNavigationGrid_SelectionDrag(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Check if the grid is read only
            if (Project.DesktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.ReadWrite)
                return;

            // SelectedRows takes the grid's live selection collection as it is, not a snapshot
            // taken here.
            var item = new ReferenceEditorDragDropBag();
            item.SelectedRows = referenceEditorNavigationGrid.Selected.Rows;
            item.ProjectKey = Project.Key;

            switch (ActiveReferenceEditorFilterTab)
            {
                // With no real category selected, the drag proceeds only when exactly one node is
                // selected and it is node 0 (all references) or node 1 (references with no
                // category); any other selection cancels.
                case ReferenceEditorFilterTab.Categories:
                    var category = GetSelectedReferenceEditorCategory();

                    // Special case: All references node or no category node is selected
                    if (category == null)
                    {
                        if (referenceEditorCategoriesTopTree.SelectedNodes.Count == 1)
                        {
                            if (referenceEditorCategoriesTopTree.Nodes[0].Selected)
                            {
                                item.SourceIsAllReferences = true;
                            }
                            else if (referenceEditorCategoriesTopTree.Nodes[1].Selected)
                            {
                                item.SourceIsReferencesWithNoCategory = true;
                            }
                            else
                            {
                                goto returnStatement;
                            }
                        }
                        else
                        {
                            goto returnStatement;
                        }
                    }
                    else
                    {
                        item.SourceCategory = category;
                    }
                    break;
                // The keyword tab uses the same rule as categories, but reads the special rows by
                // visible index 0 and 1 of the top grid, so sorting or filtering that grid changes
                // which rows these checks see.
                case ReferenceEditorFilterTab.Keywords:
                    var keyword = GetSelectedReferenceEditorKeyword();

                    // Special case: All references node or no keyword node is selected
                    if (keyword == null)
                    {
                        if (referenceEditorKeywordsTopGrid.Selected.Rows.Count == 1)
                        {
                            if (referenceEditorKeywordsTopGrid.Rows.GetRowAtVisibleIndex(0).Selected)
                            {
                                item.SourceIsAllReferences = true;
                            }
                            else if (referenceEditorKeywordsTopGrid.Rows.GetRowAtVisibleIndex(1).Selected)
                            {
                                item.SourceIsReferencesWithNoKeyword = true;
                            }
                            else
                            {
                                goto returnStatement;
                            }
                        }
                        else
                        {
                            goto returnStatement;
                        }
                    }
                    else
                    {
                        item.SourceKeyword = keyword;
                    }
                    break;
                // For groups, a null group with exactly one selected row keeps the same rule:
                // visible row 0 marks all references, row 1 marks references with no group, and
                // any other row cancels.
                case ReferenceEditorFilterTab.Groups:
                    var group = GetSelectedReferenceEditorGroup();

                    // Special case: All references node or no group node is selected
                    if (group == null)
                    {
                        if (referenceEditorGroupsTopGrid.Selected.Rows.Count == 1)
                        {
                            if (referenceEditorGroupsTopGrid.Rows.GetRowAtVisibleIndex(0).Selected)
                            {
                                item.SourceIsAllReferences = true;
                            }
                            else if (referenceEditorGroupsTopGrid.Rows.GetRowAtVisibleIndex(1).Selected)
                            {
                                item.SourceIsReferencesWithNoGroup = true;
                            }
                            else
                            {
                                goto returnStatement;
                            }
                        }
                    }
                    else
                    {
                        item.SourceGroup = group;
                    }
                    break;
                // Import groups never give a draggable source, so a drag started from that tab is
                // always cancelled.
                case ReferenceEditorFilterTab.ImportGroups:
                    goto returnStatement;
            }

            // DoDragDrop blocks until the drop ends or is cancelled; only Copy and Move are
            // allowed, so a target cannot accept these rows as a link.
            referenceEditorNavigationGrid.DoDragDrop(item, DragDropEffects.Copy | DragDropEffects.Move);

            return;

            // Every cancelling branch jumps here; setting e.Cancel stops the grid's own selection
            // drag.
            returnStatement:
            e.Cancel = true;
        }

        /// <summary>
        /// Mirrors the grid's type-ahead text in the go-to box and disables that box while a search
        /// is being typed, so both inputs are not edited at once; an empty buffer clears the box
        /// and enables it again.
        /// </summary>
        private void referenceEditorNavigationGrid_TypeAheadBufferChanged(TypeAheadBufferChangedEventArgs e)
        {
            string buffer = e.TypeAheadBuffer;

            if (string.IsNullOrEmpty(buffer))
            {
                referenceEditorNavigationGoToEditor.ResetText();
                referenceEditorNavigationGoToEditor.Enabled = true;
            }
            else
            {
                referenceEditorNavigationGoToEditor.Text = buffer;
                referenceEditorNavigationGoToEditor.Enabled = false;
            }
        }

        /// <summary>
        /// When the drop-down closes with OK and a selected reference, that reference becomes
        /// active and focus moves to the navigation grid; any other close returns focus to the
        /// control that was last resolved as active.
        /// </summary>
        private void referenceEditorNavigationGoToEditor_CloseDropDownCustomForm(object sender, DropDownCustomFormClosingEventArgs e)
        {
            if (e.DropDownCustomForm.DialogResult == DialogResult.OK)
            {
                if (e.DropDownCustomForm is GoToReferenceDropDownForm dropDownForm && dropDownForm.SelectedReference != null)
                {
                    // Changing ActiveReference can load the whole editor, so a wait cursor is
                    // shown and failures are logged to telemetry and swallowed; finally always
                    // resets the cursor.
                    try
                    {
                        Cursor = Cursors.WaitCursor;
                        ActiveReference = dropDownForm.SelectedReference;
                        ActiveControl = referenceEditorNavigationGrid;
                    }
                    catch (Exception exception)
                    {
                        Telemetry.TrackException(exception);
                    }
                    finally
                    {
                        Cursor = Cursors.Default;
                    }
                }
            }
            else
            {
                // ActiveControlResolved is read before the try so the fallback compares against
                // the split container, which holds the grid but is not itself a useful focus
                // target.
                var activeControl = ActiveControlResolved;

                try
                {
                    if (activeControl != null && activeControl != referenceEditorNavigationSplitContainer)
                    {
                        ActiveControl = activeControl;
                    }
                    else
                    {
                        ActiveControl = referenceEditorNavigationGrid;
                    }
                }
                catch (ArgumentException ex)
                {
                    Telemetry.TrackException(ex);
                }
            }
        }

        /// <summary>
        /// A new drop-down form is made each time the list opens, bound to this form so it can set
        /// the active reference when a choice is confirmed.
        /// </summary>
        private void referenceEditorNavigationGoToEditor_InitializeDropDownCustomForm(object sender, DropDownCustomFormInitializingEventArgs e)
        {
            e.DropDownCustomForm = new GoToReferenceDropDownForm(this);
        }

        /// <summary>
        /// Escape leaves the go-to box and returns focus using the same rule as a cancelled
        /// drop-down; keys already handled by another handler are ignored.
        /// </summary>
        private void referenceEditorNavigationGoToEditor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Handled)
                return;

            // While the list is open, Escape belongs to the drop-down, which closes itself; focus
            // moves away only on a later Escape.
            if (referenceEditorNavigationGoToEditor.DroppedDown)
                return;

            switch (e.KeyCode)
            {
                // Focus active control
                case Keys.Escape:
                    e.Handled = true;

                    var activeControl = ActiveControlResolved;


                    if (activeControl != null && activeControl != referenceEditorNavigationSplitContainer)
                    {
                        ActiveControl = activeControl;
                    }
                    else
                    {
                        ActiveControl = referenceEditorNavigationGrid;
                    }

                    break;
            }
        }

        /// <summary>
        /// Opens the suggestion list as the user types and closes it when the text is emptied.
        /// </summary>
        private void referenceEditorNavigationGoToEditor_UserInputChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(referenceEditorNavigationGoToEditor.Text))
            {
                referenceEditorNavigationGoToEditor.DroppedDown = false;
            }
            else if (referenceEditorNavigationGoToEditor.ShouldDropDownAsFilterEditor && !(referenceEditorNavigationGoToEditor.Text[0] == '#'))
            {
                referenceEditorNavigationGoToEditor.DroppedDown = true;
            }
        }

        /// <summary>
        /// ParseEnum turns the tab key into a MainFormWorkspace, so each workspace tab's key must
        /// match an enum member name exactly.
        /// </summary>
        private void workspaceTabControl_SelectedTabChanged(object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventArgs e)
        {
            this.ActiveWorkspace = e.Tab.Key.ParseEnum<MainFormWorkspace>();
        }
        
        #region AI Assistant

        /// <summary>
        /// Uses the same attachment editor, scaled minimum size and bold black title as the
        /// navigation grid layout, without the label-state or key columns.
        /// </summary>
        private void AiAssistantSearchResultsGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            UltraGridBand band = e.Layout.Bands[0]; //This is a wrapping band with other bands

            band.Columns["HasAttachment"].Editor = new HasAttachmentEmbeddableEditor();
            band.Columns["HasAttachment"].RowLayoutColumnInfo.MinimumCellSize = new Size(Control2.ScaleX(20), Control2.ScaleX(20));

            band.Columns["Title"].RowLayoutColumnInfo.CellInsets.Left = 2;
            band.Columns["Title"].CellAppearance.ForeColor = Color.Black;
            band.Columns["Title"].CellAppearance.FontData.Bold = DefaultableBoolean.True;
        }
        /// <summary>
        /// The save button is shown exactly when the results grid is shown, so it cannot appear
        /// without results to save.
        /// </summary>
        private void AiAssistantSearchResultsGrid_VisibleChanged(object sender, EventArgs e) => AiAssistant_SaveReferencesButton.Visible = AiAssistantSearchResultsGrid.Visible;

        /// <summary>
        /// An enabled save button gets the solid RGB (0, 84, 159) fill; a disabled one goes back to
        /// ButtonFace with visual styles so it looks like an ordinary inactive button.
        /// </summary>
        private void AiAssistant_SaveButtonEnableChanged(object sender, EventArgs e)
        {
            if (AiAssistant_SaveReferencesButton.Enabled)
            {
                AiAssistant_SaveReferencesButton.BackColor = System.Drawing.Color.FromArgb(0, 84, 159);
            }
            else
            {
                AiAssistant_SaveReferencesButton.BackColor = SystemColors.ButtonFace;
                AiAssistant_SaveReferencesButton.UseVisualStyleBackColor = true;
            }
        }


        #endregion

        /// <summary>
        /// When AI features are disabled, requests for either AI workspace are redirected to the
        /// reference editor, so callers never land on a hidden AI workspace.
        /// </summary>
        private void ChangeActiveWorkspace(MainFormWorkspace workspace)
        {
            if (!AiConfiguration.AiFeaturesEnabled && (workspace == MainFormWorkspace.AiAssistant || workspace == MainFormWorkspace.AiPaperSearch))
            {
                workspace = MainFormWorkspace.ReferenceEditor;
            }
            
            //Save initial update state
            var mainExplorerBarIsUpdating = mainExplorerBar.IsUpdating;
            // Each control's update and event state is saved first so that, when an outer caller
            // already began an update, this method neither begins a second one nor ends the
            // caller's.
            var mainExplorerBarEventsEnabled = mainExplorerBar.EventManager.AllEventsEnabled;
            var mainTabControlIsUpdating = mainTabControl.IsUpdating;
            var MainTBMIsUpdating = MainTBM.IsUpdating;

            try
            {
                this.Cursor = Cursors.WaitCursor;
                mainPanel.BeginUpdate();

                if (!mainExplorerBarIsUpdating) mainExplorerBar.BeginUpdate();
                // Explorer bar events stay off while the groups switch so selecting a group does
                // not call back into workspace switching.
                mainExplorerBar.EventManager.AllEventsEnabled = false;

                if (!mainTabControl.IsUpdating) mainTabControl.BeginUpdate();

                if (!MainTBMIsUpdating) MainTBM.BeginUpdate();

                // An open quick-edit window belongs to the workspace being left, so it is closed
                // before switching.
                if (_quickEditForm != null) _quickEditForm.Close();

                // This reads ActiveWorkspace before the switch, so the status bar is restored only
                // when the current workspace is AI paper search and the target is a different one.
                if (ActiveWorkspace == MainFormWorkspace.AiPaperSearch && workspace != MainFormWorkspace.AiPaperSearch) RestoreStatusBarAfterAiPaperSearch();

                switch (workspace)
                {
                    // Returning to the reference editor drops the AI reference and brings back the
                    // reference saved when the AI assistant opened, if there is one.
                    case MainFormWorkspace.ReferenceEditor:
                        _activeAIReference = null;
                        if (OldReference != null) ActiveReference = OldReference;
                        ChangeToReferenceEditor();
                        
                        break;
                    case MainFormWorkspace.KnowledgeOrganizer:
                        ChangeToKnowledgeOrganizer();
                        break;
                    case MainFormWorkspace.TaskPlanner:
                        ChangeToTaskPlanner();
                        break;
                    // The reference is recorded after ChangeToAiAssistant, so OldReference holds
                    // whatever ActiveReference is once that switch has run.
                    case MainFormWorkspace.AiAssistant:
                        ChangeToAiAssistant();
                        OldReference = ActiveReference;

                        break;
                    case MainFormWorkspace.AiPaperSearch:
                        ChangeToAiPaperSearch();
                        break;
                }

                // Form text is localized after the switch because the workspace-specific tools set
                // visible above need their captions for the new workspace.
                LocalizeFormText();

            }
            finally
            {
                //Restore initial update state
                if (!MainTBMIsUpdating) MainTBM.EndUpdate();

                // Only controls this method put into update mode are ended, and the explorer bar's
                // event flag goes back to its saved value rather than to true.
                if (!mainExplorerBarIsUpdating) mainExplorerBar.EndUpdate();
                mainExplorerBar.EventManager.AllEventsEnabled = mainExplorerBarEventsEnabled;

                if (!mainTabControlIsUpdating) mainTabControl.EndUpdate();
                mainPanel.EndUpdate();
                this.Cursor = Cursors.Default;

                //Hier wird für das MenüBand die Aktualisierung aufgerufen. Ansonsten kommt es zum Anzeigefehler, der zw. dem TaskPlannerMenü (Aufgaben-Menü) und danach zum ReferenceEditor (Bearbeiten-Menü) wechselt.
                OnActiveWorkspaceChanged();
            }
        }

        /// <summary>
        /// Sets up the reference editor: pane minimum widths, explorer group and tab, menus and
        /// toolbars, and status bar panels, then refreshes the active tab and preview and focuses
        /// the navigation grid.
        /// </summary>
        private void ChangeToReferenceEditor()
        {

            // When leaving the knowledge organizer, its category editor settings and right-pane
            // tab are saved before the shared right pane is switched to the reference editor tab.
            if (this.ActiveWorkspace == MainFormWorkspace.KnowledgeOrganizer)
            {
                knowledgeOrganizerCategoriesEditor.SaveSettings();
                Program.Settings.MainForm.KnowledgeOrganizerActiveRightPaneTab = ActiveRightPaneTab;
            }

            // The left pane needs a minimum width of 420 scaled pixels when the filter tabs are
            // visible and 200 when they are not; the center pane's collapse threshold equals its
            // 450 minimum, so it collapses below that width.
            ChangeLeftPaneMinExpandedWidth(Program.Settings.MainForm.ReferenceEditorFilterTabsVisible ? Control2.ScaleX(420) : Control2.ScaleX(200));
            CenterPaneMinExpandedWidth = Control2.ScaleX(450);
            centerPanel.CollapseThreshold = CenterPaneMinExpandedWidth;

            // Groups and tabs are looked up by the workspace enum name, so their keys must equal
            // the ReferenceEditor member name.
            mainExplorerBar.SelectedGroup = mainExplorerBar.Groups[MainFormWorkspace.ReferenceEditor.ToString()];
            mainTabControl.SelectedTab = mainTabControl.Tabs[MainFormWorkspace.ReferenceEditor.ToString()];

            // The workspace toolbar button is checked only when unchecked, which avoids setting a
            // state it already has.
            var showReferenceEditorTool = (StateButtonTool)workspaceTBM.Tools["ShowReferenceEditor"];
            if (!showReferenceEditorTool.Checked)
                showReferenceEditorTool.Checked = true;
    

            // Show active reference
            if (_activeReference != null)
                headingLabel.Text = _activeReference.ToString();

            // Set the correct context menu for the heading label (that is used in smaller environments than 1024x768)
            MainTBM.SetContextMenuUltra(headingLabel, "ShortTitleContextMenu");

            // The right pane tab is changed only when it differs from the one saved for
            // references, so an already shown tab is not rebuilt.
            if (ActiveRightPaneTab != Program.Settings.MainForm.ReferencesActiveRightPaneTab)
                ChangeActiveRightPaneTab(Program.Settings.MainForm.ReferencesActiveRightPaneTab);

            ChangeSplitterLayout(Program.Settings.MainForm.ReferencesActiveSplitterLayout);

            var toolManagerIsUpdating = MainTBM.IsUpdating;
            var eventEnabled = MainTBM.EventManager.AllEventsEnabled;

            // All tool changes happen with toolbar events off and inside one update, so toggling
            // Checked or visibility raises no tool handlers and the menu bar redraws once; finally
            // restores both saved states.
            try
            {
                if (!toolManagerIsUpdating) MainTBM.BeginUpdate();
                MainTBM.EventManager.AllEventsEnabled = false;

                // Tools
                MainTBM.Tools["EditQuotation"].SharedProps.Visible = false;

                // Toolbars
                MainTBM.Toolbars["KnowledgeOrganizer"].Visible = false;
                // Each workspace has its own File, Edit and View menus; only the reference
                // editor's are shown, and the toolbar is docked in row 1.
                MainTBM.Toolbars["TaskPlanner"].Visible = false;

                MainTBM.Toolbars["ReferenceEditor"].Visible = true;
                MainTBM.Toolbars["ReferenceEditor"].DockedRow = 1;
                MainTBM.Tools["FileMenu"].SharedProps.Visible = true;
                MainTBM.Tools["FileMenuKnowledgeOrganizer"].SharedProps.Visible = false;
                MainTBM.Tools["FileMenuTaskPlanner"].SharedProps.Visible = false;
                MainTBM.Tools["EditMenu"].SharedProps.Visible = true;
                MainTBM.Tools["EditMenuKnowledgeOrganizer"].SharedProps.Visible = false;
                MainTBM.Tools["EditMenuTaskPlanner"].SharedProps.Visible = false;
                MainTBM.Tools["ViewMenu"].SharedProps.Visible = true;
                MainTBM.Tools["ViewMenuKnowledgeOrganizer"].SharedProps.Visible = false;
                MainTBM.Tools["ViewMenuTaskPlanner"].SharedProps.Visible = false;

                ((StateButtonTool)MainTBM.Tools["ShowReferenceEditor"]).Checked = true;
                MainTBM.Tools["KnowledgeItemsMenu"].SharedProps.Visible = false;
                MainTBM.Tools["ReferencesMenu"].SharedProps.Visible = true;
                MainTBM.Tools["TasksMenu"].SharedProps.Visible = false;
                MainTBM.Tools["CitationMenu"].SharedProps.Visible = true;
                MainTBM.Tools["SwitchCenterPaneVisibility"].SharedProps.Enabled = true;
                LocalizeWorkspaceSpecificTools(MainFormWorkspace.ReferenceEditor, ActiveKnowledgeOrganizerFilterTab);
            }
            finally
            {
                MainTBM.EventManager.AllEventsEnabled = eventEnabled;
                if (!toolManagerIsUpdating) MainTBM.EndUpdate();
            }

            // The refresh and recolor calls need an active reference, so each one is skipped when
            // _activeReference is null.
            LocalizeSplitterPanes(MainFormWorkspace.ReferenceEditor, ActiveKnowledgeOrganizerFilterTab);
            if (_activeReference != null && Program.Settings.MainForm.ShowActiveReferenceInCitationStyle)
                RefreshActiveReferenceEditor();

            if (_activeReference != null)
                RefreshTabForeColor();

            // Refresh content of active tab
            switch (ActiveReferenceEditorTabPage)
            {
                // Tabs refresh lazily: each pending flag means the tab's content is stale, so its
                // refresh runs only now that the tab is shown; the tab's main control then gets
                // focus, or the help box shows that tab's help.
                case MainFormReferencesTabPage.Overview:
                    if (_refreshOverviewPending)
                        RefreshOverview();
                    helpBox.ShowHelp(HelpContext.Overview);
                    break;
                case MainFormReferencesTabPage.Reference:
                    if (_refreshReferencePending)
                        RefreshReference();
                    // Called with null after the Reference tab refresh so the URI locations list
                    // is sized to fit its current rows.
                    RefreshUriLocationsSmartRepeaterHeight(null);
                    _coreFieldsLabelAndEditorPairs[0].TextEditor.Select();
                    break;
                case MainFormReferencesTabPage.Content:
                    if (_refreshContentPending)
                        RefreshContent();
                    abstractEditor.Select();
                    break;
                case MainFormReferencesTabPage.Context:
                    if (_refreshContextPending)
                        RefreshContext();
                    keywordsEditor.Select();
                    break;
                case MainFormReferencesTabPage.Quotations:
                    if (_refreshQuotationsPending)
                        RefreshQuotations();
                    helpBox.ShowHelp(HelpContext.Quotations);
                    break;
                case MainFormReferencesTabPage.TasksAndLocations:
                    if (_refreshTasksAndLocationsPending)
                        RefreshTasksAndLocations();
                    tasksSmartRepeater.Select();
                    break;
            }

            // Panels are toggled inside BeginUpdate so the status bar lays out once; reference and
            // task counters plus citation style are shown, knowledge item and task detail counters
            // hidden.
            try
            {
                statusBar.BeginUpdate();

                // Set status bar
                statusBar.Panels["NumberOfReferencesAll"].Visible = true;
                statusBar.Panels["NumberOfReferencesFiltered"].Visible = true;
                statusBar.Panels["NumberOfReferencesSelected"].Visible = true;

                statusBar.Panels["DueTasksPanel"].Visible = true;
                statusBar.Panels["OverdueTasksPanel"].Visible = true;

                statusBar.Panels["CitationStylePanel"].Visible = true;

                statusBar.Panels["NumberOfKnowledgeItemsAll"].Visible = false;
                statusBar.Panels["NumberOfKnowledgeItemsFiltered"].Visible = false;
                statusBar.Panels["NumberOfKnowledgeItemsSelected"].Visible = false;

                statusBar.Panels["NumberOfTasksAll"].Visible = false;
                statusBar.Panels["NumberOfTasksDone"].Visible = false;
                statusBar.Panels["NumberOfTasksNotDone"].Visible = false;
                statusBar.Panels["NumberOfTasksFiltered"].Visible = false;
                statusBar.Panels["NumberOfTasksSelected"].Visible = false;
            }
            finally
            {
                statusBar.EndUpdate();
            }

            // The preview style is set before RefreshPreview so the active reference is drawn in
            // main-form style.
            PreviewControl.Style = Shell.Controls.Preview.PreviewControlStyle.MainFormPreview;
            if (_activeReference != null)
                RefreshPreview();

            // Focus the reference editor navigation grid
            if (!referenceEditorNavigationGrid.ContainsFocus && !referenceEditorTabControl.ContainsFocus && !helpBox.ContainsFocus)
            {
                referenceEditorNavigationGrid.Select();
            }
        }

        #endregion Methods
    }
}
