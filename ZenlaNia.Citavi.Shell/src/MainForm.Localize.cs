/*
 * Re-applies the current UI language to the main form and re-lays out the controls whose size
 * depends on their text. Localize returns at once until the project is initialized. It then
 * localizes a fixed list of controls, the status bar and the active reference's field labels and
 * editors, and closes any open knowledge item inplace editor. The rest runs inside one try block:
 * toolbar captions and widths, the heading, explorer bar groups, the base form, filter-tab counts,
 * repeaters, task planner texts and the calendar. The `_referenceEditorFilterTabsInitialized`,
 * `_knowledgeOrganizerInitialized` and `_taskPlannerInitialized` flags skip workspaces whose
 * controls have not been filled yet. A finally block closes the tab control update.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinToolTip;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.HelperClasses;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using System;
using System.Linq;

namespace ZenlaNia.Citavi.Shell
{
    public partial class MainForm
    {
        /// <summary>
        /// Can be called again whenever the language changes; each call overwrites texts and
        /// positions from the current resources rather than tracking what changed before.
        /// </summary>
        public override void Localize()
        {
            // Nothing below runs before the project is initialized, since most steps read Project.
            // A call made earlier changes no text and has to be repeated once IsProjectInitialized
            // is true.
            if (!IsProjectInitialized) return;

            // Covers labels, check boxes and buttons from the reference editor, task planner and
            // AI assistant panels in one call; controls not in this array are handled one by one
            // further down.
            LocalizationSupport.LocalizeControls(this, new System.Windows.Forms.Control[] { referenceTypeLabelLabel, sourceEntityLinksTitleLabel, abstractLabel, addChildReferenceLabel, categoriesLabel, customizeOverviewLabel, evaluationLabel, groupsLabel, keywordsLabel, locationsLabel, entityLinksTitleLabel, parentReferenceLabel, targetEntityLinksTitleLabel, textLinksLabel, showMoreFieldsLabel, tableOfContentsLabel, tasksLabel, parentReferenceLocationsLabel, taskPlannerStandardSearchesTitleLabel, taskPlannerSavedSearchesTitleLabel, taskPlannerQuickSelectionHideDoneTasksCheckBox, taskPlannerCreatedByOnGroupLabel, taskPlannerCreatedByLabel, taskPlannerCreatedOnLabel, taskPlannerAssignedToGroupLabel, taskPlannerAssignedOnLabel, taskPlannerAssignedToLabel, taskPlannerModifiedByOnGroupLabel, taskPlannerModifiedByLabel, taskPlannerModifiedOnLabel, taskPlannerSaveSearchLinkLabel, taskPlannerAdvancedSelectionHideDoneTasksCheckBox, AiAssistant_FindPapersLabel, AiAssistant_NoResultsLabel, AiAssistant_RecordsCountTextLabel, AiAssistant_FindPapersAttributionLabel, AiAssistant_FindSearchButton, AiAssistant_FindSearchCheckBox, AiAssistant_MoreResultsButton, AiAssistant_SaveReferencesButton });

            // Update the statusbar panel
            if (Project.ProjectType == ProjectType.DesktopSQLite)
            {
                // The panel shows the normal modification text only when the resolved permission
                // is ReadWrite; any other resolved permission gives the read-only text.
                statusBar.Panels["ModificationInfo"].Text = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite ? ControlTexts.MainForm_StatusBarPanel_ModificationInfo : ControlTexts.MainForm_StatusBarPanel_ModificationInfoReadOnly;
            }
            else
            {
                statusBar.Panels["ModificationInfo"].Text = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite ? ControlTexts.MainForm_StatusBarPanel_ModificationInfo : ControlTexts.MainForm_StatusBarPanel_ModificationInfoReadOnly;
            }

            // Only cloud projects refresh the user info shown for the signed-in user.
            if (Project.ProjectType == ProjectType.DesktopCloud)
            {
                UpdateCloudUserInfo();
            }

            // Without an active reference, the reference field labels and editors keep whatever
            // text and layout they had before.
            if (_activeReference is not null)
            {
                // The label shows the reference type's name in its child form, and its Left sets
                // the left edge that the parent and child reference labels copy below.
                referenceTypeLabel.Text = _activeReference.ReferenceType.NameLocalizedAsChild;
                referenceTypeLabel.Left = Control2.ScaleX(EditorLeft);

                // The child references label is refreshed only for reference types that allow
                // children; otherwise its text is left unchanged.
                if (_activeReference.ReferenceType.AllowedChildren.Any())
                    UpdateChildReferencesLabel();
                
                parentReferenceLabel.Left = referenceTypeLabel.Left;
                childReferencesLabel.Left = referenceTypeLabel.Left;
                // Placed after the child label's Left is set, so the add link sits 15 scaled
                // pixels right of the child label's current right edge.
                addChildReferenceLabel.Left = childReferencesLabel.Right + Control2.ScaleX(15);

                foreach(var pair in _coreFieldsLabelAndEditorPairs)
                {
                    // Label width is the editor column minus 2 before scaling, so each label ends
                    // just short of where its editor starts.
                    pair.Label.Width = Control2.ScaleX(EditorLeft - 2);
                    // The name comes from the property for this reference, so the same field can
                    // get a different caption on another reference type.
                    pair.Label.Text = ResourceHelper.AppendColon(pair.Property.GetNameLocalized(_activeReference));
                    pair.TextEditor.Left = Control2.ScaleX(EditorLeft);
                    // Editor fills the panel minus a right margin: if ScaleX gives 180 for the
                    // left edge and 10 for the margin on a 600-pixel panel, the editor is 600 -
                    // 180 - 10 = 410 wide.
                    pair.TextEditor.Width = referenceTabSplitContainer.Panel1.ClientRectangle.Width - pair.TextEditor.Left - Control2.ScaleX(10);
                    
                    // Each editor is localized in its own try block, so one failing editor is
                    // tracked and the loop goes on with the next field.
                    try 
                    { 
                        pair.TextEditor.Localize(); 
                    }
                    catch (Exception ex) 
                    { 
                        ex.Track(); 
                    }
                }

                // The page range pair is searched in the core fields first and then in the
                // additional fields; it is null if neither list holds it.
                var pairPageRange = _coreFieldsLabelAndEditorPairs.Find(item => item.Property == ReferencePropertyDescriptor.PageRange) ?? _additionalFieldsLabelAndEditorPairs.Find(item => item.Property == ReferencePropertyDescriptor.PageRange);

                // A refreshed page range label gets a caption chosen by numbering type. The
                // resource key is the fixed prefix followed by the enum name of the reference's
                // NumberingType.
                if (pairPageRange is not null && pairPageRange.IsRefreshed)
                {
                    pairPageRange.Label.Text = ResourceHelper.AppendColon(ControlTexts.ResourceManager.GetString($"PageRangeNumberingTypeFormCaption_{_activeReference.PageRange.NumberingType}"));
                }

                // Same layout and localization as the core fields loop, applied to the additional
                // fields.
                foreach (var pair in _additionalFieldsLabelAndEditorPairs)
                {
                    pair.Label.Width = Control2.ScaleX(EditorLeft - 2);
                    pair.Label.Text = ResourceHelper.AppendColon(pair.Property.GetNameLocalized(_activeReference));
                    pair.TextEditor.Left = Control2.ScaleX(EditorLeft);
                    pair.TextEditor.Width = referenceTabSplitContainer.Panel1.ClientRectangle.Width - pair.TextEditor.Left - Control2.ScaleX(10);

                    try 
                    { 
                        pair.TextEditor.Localize(); 
                    }
                    catch (Exception ex) 
                    { 
                        ex.Track(); 
                    }
                }

                // Only the additional fields are searched for this property; if it is not shown
                // there, the step is skipped.
                var sourceOfBibliographicInformationPair = _additionalFieldsLabelAndEditorPairs.Find(pair => pair.Property == ReferencePropertyDescriptor.SourceOfBibliographicInformation);

                if (sourceOfBibliographicInformationPair is not null)
                {
                    RefreshSourceOfBibliographicInformationEditor(sourceOfBibliographicInformationPair.TextEditor);
                    // The text is written after the refresh, so the editor ends up showing the
                    // reference's stored value.
                    sourceOfBibliographicInformationPair.TextEditor.Text = _activeReference.SourceOfBibliographicInformation;
                }
            }

            // Close the in place editor
            if (ProjectShell.KnowledgeItemInplaceEditor is not null)
            {
                // The open inplace editor is closed instead of being localized, and the shared
                // ProjectShell reference is cleared so later code finds no open editor.
                ProjectShell.KnowledgeItemInplaceEditor.Close();
                ProjectShell.KnowledgeItemInplaceEditor = null;
            }

            // Runs outside the try block below, so an exception from the preview control leaves
            // Localize before any of the following steps.
            PreviewControl.Localize();

            // We use a try catch here to localize as much as possible.
            // If there is a bug in one place, let's try the rest instead of crashing at the start of Citavi.
            try
            {
                // References
                workspaceTBM.Tools["ShowReferenceEditor"].SharedProps.Caption = Resources.Enums.MainFormWorkspace_References;
                // Each workspace tool gets its caption from the workspace enum resources and its
                // tooltip from the tool resources.
                workspaceTBM.Tools["ShowReferenceEditor"].SharedProps.ToolTipText = Tools.ShowReferenceEditor_ToolTipText;

                // Knowledge
                workspaceTBM.Tools["ShowKnowledgeOrganizer"].SharedProps.Caption = Resources.Enums.MainFormWorkspace_Knowledge;
                workspaceTBM.Tools["ShowKnowledgeOrganizer"].SharedProps.ToolTipText = Tools.ShowKnowledgeOrganizer_ToolTipText;

                // Tasks
                workspaceTBM.Tools["ShowTaskPlanner"].SharedProps.Caption = Resources.Enums.MainFormWorkspace_Tasks;
                workspaceTBM.Tools["ShowTaskPlanner"].SharedProps.ToolTipText = Tools.ShowTaskPlanner_ToolTipText;

                // AiAssistant
                workspaceTBM.Tools["ShowAiAssistant"].SharedProps.Caption = Resources.Enums.MainFormWorkspace_AiAssistant;
                workspaceTBM.Tools["ShowAiAssistant"].SharedProps.ToolTipText = Tools.ShowAiAssistant_ToolTipText;

                // AiPaperSearch
                workspaceTBM.Tools["ShowAiPaperSearch"].SharedProps.Caption = Resources.Enums.MainFormWorkspace_AiPaperSearch;
                workspaceTBM.Tools["ShowAiPaperSearch"].SharedProps.ToolTipText = Tools.ShowAiPaperSearch_ToolTipText;

                // These two captions are set on the Standard toolbar instances as well. The width
                // sum below reads WidthResolved from that toolbar; with widths of 90, 100 and 80,
                // an AI paper search width of 110 and a padding of 50, the panel becomes 430 wide,
                // or 320 when AI features are disabled.
                workspaceTBM.Toolbars["Standard"].Tools["ShowAiAssistant"].SharedProps.Caption = Resources.Enums.MainFormWorkspace_AiAssistant;
                workspaceTBM.Toolbars["Standard"].Tools["ShowAiPaperSearch"].SharedProps.Caption = Resources.Enums.MainFormWorkspace_AiPaperSearch;

                // Update widths of the NavigationPanel
                workspacePanel.Width = workspaceTBM.Toolbars["Standard"].Tools["ShowReferenceEditor"].WidthResolved
                    + workspaceTBM.Toolbars["Standard"].Tools["ShowKnowledgeOrganizer"].WidthResolved
                    + workspaceTBM.Toolbars["Standard"].Tools["ShowTaskPlanner"].WidthResolved
                    + (AiConfiguration.AiFeaturesEnabled ? workspaceTBM.Toolbars["Standard"].Tools["ShowAiPaperSearch"].WidthResolved : 0)
                    + Control2.ScaleX(50);

                // Set minimum left-x-position for the reference navigation panel
                outsourcedReferenceNavigationPanel.Left = Math.Max(Control2.ScaleX(int.Parse(Properties.Resources.OutsourcedReferenceNavigationPanelLeft)), workspacePanel.Left + workspacePanel.Width + Control2.ScaleX(4));

                // Adjust the location of the headingLabel relative to where the referenceNavigationPanel is docked
                if (ReferenceEditorNavigationTBM.DockWithinContainer == outsourcedReferenceNavigationPanel)
                    headingLabel.Left = outsourcedReferenceNavigationPanel.Right + Control2.ScaleX(CONNECTIVITY_DELAY_SECONDS);
                else
                    headingLabel.Left = outsourcedReferenceNavigationPanel.Left;

                // Update widths for the headingLabel
                headingLabel.Width = Width - headingLabel.Left - Control2.ScaleX(10);

                // Refresh headingLabel Text on Language changes
                switch (ActiveWorkspace)
                {
                    // The heading label's position and width were set just above from the
                    // navigation panel; its text now depends on the active workspace.
                    case MainFormWorkspace.KnowledgeOrganizer:
                        RefreshKnowledgeOrganizerHeadingLabelText();
                        break;
                    case MainFormWorkspace.TaskPlanner:
                        RefreshTaskPlannerHeadingLabelText();
                        break;
                    // The AI assistant workspace also gets its tooltips localized again here.
                    case MainFormWorkspace.AiAssistant:
                        RefreshAiAssistantHeadingLabelText();
                        // Re-localize tooltips when switching to AI workspace
                        LocalizeAiAssistantTooltips();
                        break;
                    // The reference editor and any other workspace not listed show the active
                    // reference's ToString. With no active reference the heading keeps its
                    // previous text.
                    default:
                        if(_activeReference is not null)
                            headingLabel.Text = _activeReference.ToString();
                        break;
                }

                // Navigation
                var resources = Infragistics.Win.UltraWinExplorerBar.Resources.Customizer;

                // The explorer bar customizer is reached through a static member. For English the
                // two menu strings are reset to the library defaults; every other language sets
                // them from Strings.
                switch (Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName)
                {
                    case "en":
                        resources.ResetCustomizedString("NavigationQuickCustomizeMenu_ShowMoreButtons");
                        resources.ResetCustomizedString("NavigationQuickCustomizeMenu_ShowFewerButtons");
                        break;
                    default:
                        resources.SetCustomizedString("NavigationQuickCustomizeMenu_ShowMoreButtons", Strings.NavigationQuickCustomizeMenu_ShowMoreButtons);
                        resources.SetCustomizedString("NavigationQuickCustomizeMenu_ShowFewerButtons", Strings.NavigationQuickCustomizeMenu_ShowFewerButtons);
                        break;
                }

                // Group keys are the workspace enum names; the visible group text is the enum's
                // localized name.
                mainExplorerBar.Groups[MainFormWorkspace.ReferenceEditor.ToString()].Text = ResourceHelper.GetEnumName(MainFormWorkspace.ReferenceEditor);
                mainExplorerBar.Groups[MainFormWorkspace.KnowledgeOrganizer.ToString()].Text = ResourceHelper.GetEnumName(MainFormWorkspace.KnowledgeOrganizer);
                mainExplorerBar.Groups[MainFormWorkspace.TaskPlanner.ToString()].Text = ResourceHelper.GetEnumName(MainFormWorkspace.TaskPlanner);
                mainExplorerBar.Groups[MainFormWorkspace.AiAssistant.ToString()].Text = ResourceHelper.GetEnumName(MainFormWorkspace.AiAssistant);
                mainExplorerBar.Groups[MainFormWorkspace.AiPaperSearch.ToString()].Text = ResourceHelper.GetEnumName(MainFormWorkspace.AiPaperSearch);
                // Only the reference editor and task planner groups get a text for their collapsed
                // navigation pane area.
                mainExplorerBar.Groups[MainFormWorkspace.ReferenceEditor.ToString()].Settings.NavigationPaneCollapsedGroupAreaText = ControlTexts.ReferencesNavigationPaneCollapsedText;
                mainExplorerBar.Groups[MainFormWorkspace.TaskPlanner.ToString()].Settings.NavigationPaneCollapsedGroupAreaText = ControlTexts.TaskPlannerNavigationPaneCollapsedText;

                // Localize SplitterPanes
                LocalizeSplitterPanes(ActiveWorkspace, ActiveKnowledgeOrganizerFilterTab);

                // BeginUpdate is paired with the EndUpdate in the finally block, so the tab
                // control leaves update mode even if a later step throws.
                referenceEditorTabControl.BeginUpdate();
                referenceEditorTabControl.Tabs[MainFormReferencesTabPage.Overview.ToString()].Text = ControlTexts.MainForm_ReferencesTabControl_Overview;
                referenceEditorTabControl.Tabs[MainFormReferencesTabPage.Reference.ToString()].Text = ControlTexts.MainForm_ReferencesTabControl_Reference;
                referenceEditorTabControl.Tabs[MainFormReferencesTabPage.Content.ToString()].Text = ControlTexts.MainForm_ReferencesTabControl_Content;
                referenceEditorTabControl.Tabs[MainFormReferencesTabPage.Context.ToString()].Text = ControlTexts.MainForm_ReferencesTabControl_Context;
                referenceEditorTabControl.Tabs[MainFormReferencesTabPage.Quotations.ToString()].Text = ControlTexts.MainForm_ReferencesTabControl_Quotations;
                referenceEditorTabControl.Tabs[MainFormReferencesTabPage.TasksAndLocations.ToString()].Text = ControlTexts.MainForm_ReferencesTabControl_TasksAndLocations;

                // The base localization runs inside the try block, so an exception from it skips
                // the remaining steps here and is only tracked.
                base.Localize();

                // Reference tabs in the ReferenceEditor
                referenceEditorNavigationGoToEditor.DefaultText = Strings.GoTo;
                // Only band 0 of the navigation grid is given a localized Title header.
                referenceEditorNavigationGrid.DisplayLayout.Bands[0].Columns["Title"].Header.Caption = Entities.Reference_Title;

                // The filter tab rows exist only after those tabs have been built. Each entry
                // joins a localized label and a live count, for example "(All) (250)"; row 0 is
                // always All and row 1 the "no keyword" or "no group" entry.
                if (_referenceEditorFilterTabsInitialized)
                {
                    referenceEditorCategoriesTopTree.Nodes["All"].Text = $"({Strings.All}) ({Project.References.Count})";
                    referenceEditorCategoriesTopTree.Nodes["NoCategory"].Text = $"({Strings.KnowledgeItemsWithNoCategory}) ({Project.ReferencesWithNoCategory.Count})";

                    referenceEditorKeywordsTopGrid.Rows[0].Cells[0].Value = $"({Strings.All}) ({Project.References.Count})";
                    referenceEditorKeywordsTopGrid.Rows[1].Cells[0].Value = $"({Strings.KnowledgeItemsWithNoKeyword}) ({Project.ReferencesWithNoKeyword.Count})";

                    referenceEditorGroupsTopGrid.Rows[0].Cells[0].Value = $"({Strings.All}) ({Project.References.Count})";
                    referenceEditorGroupsTopGrid.Rows[1].Cells[0].Value = $"({Strings.KnowledgeItemsWithNoGroup}) ({Project.ReferencesWithNoGroup.Count})";

                    // The import groups top grid has only an All row here.
                    referenceEditorImportGroupsTopGrid.Rows[0].Cells[0].Value = $"({Strings.All}) ({Project.References.Count})";

                    // Forces the import groups grid to repaint with the new language.
                    referenceEditorImportGroupsGrid.Invalidate();
                }

                // ReferenceProperties
                overviewSmartRepeater.Localize();
                // Each smart repeater localizes its own items.
                uriLocationsSmartRepeater.Localize();
                sourceEntityLinksSmartRepeater.Localize();
                targetEntityLinksSmartRepeater.Localize();
                quotationSmartRepeater.Localize();
                tasksSmartRepeater.Localize();
                locationsSmartRepeater.Localize();

                // The category and keyword All entries count knowledge items through the filter
                // that excludes subheadings.
                if (_knowledgeOrganizerInitialized)
                {
                    // Knowledge
                    knowledgeOrganizerCategoriesTopTree.Nodes["All"].Text = $"({Strings.All}) ({Project.AllKnowledgeItemsFiltered.Count(ZenlaNia.Citavi.Settings.KnowledgeItemFilter.ExcludeSubheadingsFilter)})";
                    knowledgeOrganizerCategoriesTopTree.Nodes["NoCategory"].Text = $"({Strings.KnowledgeItemsWithNoCategory}) ({Project.KnowledgeItemsWithNoCategoryFiltered.Count})";

                    knowledgeOrganizerKeywordsTopGrid.Rows[0].Cells[0].Value = $"({Strings.All}) ({Project.AllKnowledgeItemsFiltered.Count(ZenlaNia.Citavi.Settings.KnowledgeItemFilter.ExcludeSubheadingsFilter)})";
                    knowledgeOrganizerKeywordsTopGrid.Rows[1].Cells[0].Value = $"({Strings.KnowledgeItemsWithNoKeyword}) ({Project.KnowledgeItemsWithNoKeywordFiltered.Count})";

                    // This All entry uses the plain Count of the filtered collection without the
                    // subheading filter, so its number can differ from the two All entries above.
                    knowledgeOrganizerGroupsTopGrid.Rows[0].Cells[0].Value = $"({Strings.All}) ({Project.AllKnowledgeItemsFiltered.Count})";
                    knowledgeOrganizerGroupsTopGrid.Rows[1].Cells[0].Value = $"({Strings.KnowledgeItemsWithNoGroup}) ({Project.KnowledgeItemsWithNoGroupFiltered.Count})";

                    knowledgeOrganizerGroupsGrid.Invalidate();
                }

                // TaskPlanner
                if (_taskPlannerInitialized)
                {
                    // Overwrite DataErrorMessage when empty value is entered in grid
                    var gridResources = Infragistics.Win.UltraWinGrid.Resources.Customizer;

                    // Same pattern as the explorer bar strings: English resets the grid's error
                    // texts to the library defaults, and other languages set them from Strings.
                    // The keys must match the grid library's resource names exactly.
                    switch (Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName)
                    {
                        case "en":
                            gridResources.ResetCustomizedString("DataErrorCellUpdateUnableToUpdateValue");
                            gridResources.ResetCustomizedString("ErrMSgEditorValNotValid");
                            gridResources.ResetCustomizedString("DataErrorMessageTitle");
                            break;
                        default:
                            gridResources.SetCustomizedString("DataErrorCellUpdateUnableToUpdateValue", Strings.DataErrorCellUpdateUnableToUpdateValue);
                            gridResources.SetCustomizedString("ErrMSgEditorValNotValid", Strings.ErrMsgEditorValNotValid);
                            gridResources.SetCustomizedString("DataErrorMessageTitle", Strings.DataErrorMessageTitle);
                            break;
                    }

                    taskPlannerAllRadioButton.Text = Enums.TaskPlannerQuickFilter_AllTaskItems;

                    taskPlannerImportantRadioButton.Text = Enums.TaskPlannerQuickFilter_ImportantTaskItems;
                    // A new tooltip info is built on every call, and SetUltraToolTip replaces the
                    // one previously attached to the button.
                    var taskPlannerImportantRadioButtonToolTipInfo = new UltraToolTipInfo { ToolTipText = ControlTexts.MainForm_TaskPlanner_ImportantTasks_ToolTipText, ToolTipTitle = ControlTexts.MainForm_TaskPlanner_ImportantTasks_ToolTipTitle };
                    toolTipManager.SetUltraToolTip(taskPlannerImportantRadioButton, taskPlannerImportantRadioButtonToolTipInfo);

                    // The My Tasks and All buttons get no tooltip here.
                    taskPlannerMyTasksRadioButton.Text = Enums.TaskPlannerQuickFilter_MyTasks;

                    taskPlannerCurrentRadioButton.Text = Enums.TaskPlannerQuickFilter_CurrentTaskItems;
                    var taskPlannerCurrentRadioButtonToolTipInfo = new UltraToolTipInfo { ToolTipText = ControlTexts.MainForm_TaskPlanner_CurrentTasks_ToolTipText, ToolTipTitle = ControlTexts.MainForm_TaskPlanner_CurrentTasks_ToolTipTitle };
                    toolTipManager.SetUltraToolTip(taskPlannerCurrentRadioButton, taskPlannerCurrentRadioButtonToolTipInfo);

                    taskPlannerProjectTasksRadioButton.Text = Enums.TaskPlannerQuickFilter_ProjectTasks;
                    var taskPlannerProjectTasksRadioButtonToolTipInfo = new UltraToolTipInfo { ToolTipText = ControlTexts.MainForm_TaskPlanner_ProjectTasks_ToolTipText, ToolTipTitle = ControlTexts.MainForm_TaskPlanner_ProjectTasks_ToolTipTitle };
                    toolTipManager.SetUltraToolTip(taskPlannerProjectTasksRadioButton, taskPlannerProjectTasksRadioButtonToolTipInfo);

                    taskPlannerQuickSelectionRefreshLabel.Text = Tools.ViewRefresh;
                    taskPlannerAdvancedSelectionRefreshLabel.Text = Tools.ViewRefresh;

                    taskPlannerSavedSearchesRenameOrDeleteEditor.ResetText();
                    taskPlannerSavedSearchesRenameOrDeleteEditor.Text = ControlTexts.taskPlannerSavedSearchesRenameOrDeleteEditor;

                    taskPlannerImportanceLabel.Text = ControlTexts.TaskItemForm_importanceLabel;
                    taskPlannerStateLabel.Text = ControlTexts.TaskItemForm_stateLabel;
                    taskPlannerDueDateLabel.Text = ControlTexts.TaskItemForm_dueDateLabel;
                    taskPlannerTaskNameLabel.Text = ControlTexts.TaskItemForm_nameLabel;
                    taskPlannerLibraryLabel.Text = ControlTexts.LocationForm_libraryLabel;

                    // Advanced selection tools are localized only while that filter tab is active;
                    // with the quick filter tab active they are left as they are.
                    if (ActiveTaskPlannerFilterTab == TaskPlannerFilterTab.AdvancedFilter)
                        LocalizeTaskPlannerAdvancedSelectionTools();

                    // Columns
                    foreach (var columnObj in taskPlannerGrid.DisplayLayout.Bands[0].Columns)
                    {
                        // The column collection yields objects, so each entry is cast before its
                        // Key is read.
                        var column = (UltraGridColumn)columnObj;
                        switch (column.Key)
                        {
                            // This column is left without a caption or tool change.
                            case "HasPdfTaskItemLink":
                                break;

                            // Importance changes only the caption of its column chooser tool, not
                            // the column header.
                            case "Importance":
                                MainTBM.Tools["TaskPlannerGridColumnImportance"].SharedProps.Caption = Entities.TaskItem_Importance;
                                break;

                            case "LibraryLocations":
                                column.Header.Caption = ControlTexts.MainForm_TaskPlannerGrid_ColumnHeader_LibraryLocations;
                                // The tool caption is copied from the header just set, so the grid
                                // header and its toolbar tool show the same text.
                                MainTBM.Tools["TaskPlannerGridColumnLibraryLocations"].SharedProps.Caption = column.Header.Caption;
                                break;

                            case "Name":
                                // Name updates only the header; no toolbar tool is touched.
                                column.Header.Caption = Entities.TaskItem_Name;
                                break;

                            case "ShortTitle":
                                column.Header.Caption = ControlTexts.MainForm_TaskPlannerGrid_ColumnHeader_ShortTitle;
                                MainTBM.Tools["TaskPlannerGridColumnShortTitle"].SharedProps.Caption = column.Header.Caption;
                                break;

                            case "State":
                                // The minimum width comes from a resource string parsed with
                                // int.Parse and then scaled. A value that is not a number throws,
                                // and the catch below skips everything left in the block.
                                column.RowLayoutColumnInfo.MinimumCellSize = new System.Drawing.Size(Control2.ScaleX(int.Parse(Properties.Resources.MainFormTaskPlannerGridStateColumnWidth)), 0);
                                column.Header.Caption = Entities.ResourceManager.GetString("TaskItem_" + column.Key);
                                MainTBM.Tools["TaskPlannerGridColumn" + column.Key].SharedProps.Caption = column.Header.Caption;
                                break;

                            default:
                                // Caption and tool are looked up by column key, so a column keyed
                                // DueDate reads resource TaskItem_DueDate and updates tool
                                // TaskPlannerGridColumnDueDate. A missing resource key gives a
                                // null caption.
                                column.Header.Caption = Entities.ResourceManager.GetString("TaskItem_" + column.Key);
                                MainTBM.Tools["TaskPlannerGridColumn" + column.Key].SharedProps.Caption = column.Header.Caption;
                                break;
                        }
                    }
                }

                // The calendar is localized last, so any earlier exception in this block skips it.
                LocalizeCalendar();
            }
            catch (Exception ex)
            {
                // The exception is tracked and swallowed, so Localize returns normally with the
                // remaining steps of the block left undone.
                ex.Track();
            }
            finally
            {
                // Always runs, ending the update started on the tab control so its tab captions
                // are drawn.
                referenceEditorTabControl.EndUpdate();
            }
        }
    }
}
