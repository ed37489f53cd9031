/*
 * Fills the main window's collapsed-pane labels, the Task Planner menu and toolbar captions, and
 * the Task Planner advanced-selection editors with localized texts. LocalizeSplitterPanes picks
 * its texts by workspace and, for the Knowledge Organizer, by filter tab. It also sets the
 * explorer bar library's customized tooltip string for the collapsed group area.
 * LocalizeTaskPlannerTools looks up tools by key in MainTBM and writes their captions and
 * tooltips. LocalizeTaskPlannerAdvancedSelectionTools turns ActiveTaskPlannerFilter into short
 * editor texts, either for every editor or only for the one passed in, and then refreshes the
 * panel. Each method reports any exception through Telemetry.TrackException instead of passing it
 * on.
 */
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Resources;
using ZenlaNia.Security;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinExplorerBar;

namespace ZenlaNia.Citavi.Shell
{
    public partial class MainForm
    {
        #region Methods (3) 

        // Private Methods (3) 

        private void LocalizeSplitterPanes(MainFormWorkspace workspace, KnowledgeOrganizerFilterTab knowledgeOrganizerFilterTab)
        {
            // An exception here, for example from a group key that is not found, is reported and
            // swallowed. Texts set before the failing step stay in place.
            try
            {
                // A workspace with no case leaves every label unchanged. AiPaperSearch does not
                // set the customized tooltip, so the tooltip from whichever workspace was
                // localized last stays in effect.
                switch (workspace)
                {
                    case MainFormWorkspace.ReferenceEditor:
                        Infragistics.Win.UltraWinExplorerBar.Resources.Customizer.SetCustomizedString("NavigationPaneCollapsedGroupArea_ToolTipText", ControlTexts.NavigationPaneCollapsedGroupArea_ToolTipText_ReferenceEditor);
                        centerPanel.CollapsedText = ControlTexts.ReferencesTabControlCollapsedText;
                        // The collapsed right pane names the action that reopens the active tab.
                        // Preview gives the show-preview text, and any other tab gives the
                        // quick-help text.
                        rightPanePanel.CollapsedText = ActiveRightPaneTab == RightPaneTab.Preview ? Tools.MainForm_ShowPreview : Tools.MainForm_ShowQuickHelp;
                        break;
                    case MainFormWorkspace.KnowledgeOrganizer:
                        // knowledgeOrganizerFilterTab is read only here. A tab value with no case
                        // leaves the group text and the tooltip as they were, but the center and
                        // right labels below are still set.
                        switch (knowledgeOrganizerFilterTab)
                        {
                            case KnowledgeOrganizerFilterTab.Categories:
                                // The explorer bar group is found by the enum's name string, so
                                // the group's key must equal
                                // MainFormWorkspace.KnowledgeOrganizer.ToString().
                                mainExplorerBar.Groups[MainFormWorkspace.KnowledgeOrganizer.ToString()].Settings.NavigationPaneCollapsedGroupAreaText = Entities.Categories;
                                Infragistics.Win.UltraWinExplorerBar.Resources.Customizer.SetCustomizedString("NavigationPaneCollapsedGroupArea_ToolTipText", ControlTexts.NavigationPaneCollapsedGroupArea_ToolTipText_KnowledgeOrganizer_Categories);
                                break;
                            case KnowledgeOrganizerFilterTab.Keywords:
                                mainExplorerBar.Groups[MainFormWorkspace.KnowledgeOrganizer.ToString()].Settings.NavigationPaneCollapsedGroupAreaText = Entities.Keywords;
                                Infragistics.Win.UltraWinExplorerBar.Resources.Customizer.SetCustomizedString("NavigationPaneCollapsedGroupArea_ToolTipText", ControlTexts.NavigationPaneCollapsedGroupArea_ToolTipText_KnowledgeOrganizer_Keywords);
                                break;
                            case KnowledgeOrganizerFilterTab.Groups:
                                mainExplorerBar.Groups[MainFormWorkspace.KnowledgeOrganizer.ToString()].Settings.NavigationPaneCollapsedGroupAreaText = ControlTexts.KnowledgeOrganizerNavigationPaneCollapsedGroups;
                                Infragistics.Win.UltraWinExplorerBar.Resources.Customizer.SetCustomizedString("NavigationPaneCollapsedGroupArea_ToolTipText", ControlTexts.NavigationPaneCollapsedGroupArea_ToolTipText_KnowledgeOrganizer_Groups);
                                break;
                        }
                        // The center pane label is the same for all three filter tabs.
                        centerPanel.CollapsedText = Entities.KnowledgeItems;
                        rightPanePanel.CollapsedText = ActiveRightPaneTab == RightPaneTab.Preview ? Tools.MainForm_ShowPreview : Tools.MainForm_ShowQuickHelp;
                        break;
                    case MainFormWorkspace.TaskPlanner:
                        Infragistics.Win.UltraWinExplorerBar.Resources.Customizer.SetCustomizedString("NavigationPaneCollapsedGroupArea_ToolTipText", ControlTexts.NavigationPaneCollapsedGroupArea_ToolTipText_TaskPlanner);
                        // The Task Planner reuses the Reference Editor's center-pane collapsed
                        // text.
                        centerPanel.CollapsedText = ControlTexts.ReferencesTabControlCollapsedText;
                        // Unlike the other workspaces, the Task Planner always labels the right
                        // pane with quick help, whatever ActiveRightPaneTab is.
                        rightPanePanel.CollapsedText = Tools.MainForm_ShowQuickHelp;
                        break;
                    case MainFormWorkspace.AiAssistant:
                        Infragistics.Win.UltraWinExplorerBar.Resources.Customizer.SetCustomizedString("NavigationPaneCollapsedGroupArea_ToolTipText", ControlTexts.NavigationPaneCollapsedGroupArea_ToolTipText_AiAssistant);
                        centerPanel.CollapsedText = ControlTexts.ReferencesTabControlCollapsedText;
                        rightPanePanel.CollapsedText = ActiveRightPaneTab == RightPaneTab.Preview ? Tools.MainForm_ShowPreview : Tools.MainForm_ShowQuickHelp;
                        break;
                    case MainFormWorkspace.AiPaperSearch:
                        centerPanel.CollapsedText = ControlTexts.ReferencesTabControlCollapsedText;
                        rightPanePanel.CollapsedText = ActiveRightPaneTab == RightPaneTab.Preview ? Tools.MainForm_ShowPreview : Tools.MainForm_ShowQuickHelp;
                        break;
                }
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
            }
        }

        /// <summary>
        /// Sets captions and tooltips of the Task Planner menus and toolbar tools, all looked up by
        /// string key in MainTBM.
        /// </summary>
        private void LocalizeTaskPlannerTools()
        {
            try
            {
                // Menus
                var popupMenuTool = MainTBM.Tools["FileMenuTaskPlanner"] as PopupMenuTool;
                // The lookup uses an as cast. If the key is missing or the tool is not a
                // PopupMenuTool, this line throws, the catch reports it, and all later captions
                // are left unset.
                popupMenuTool.SharedProps.Caption = Tools.FileMenu;
                // InstanceProps change only this instance of the tool. That lets the File menu's
                // PrintMenu and the toolbar's PrintMenu show different captions.
                var tool = popupMenuTool.Tools["PrintMenu"];
                tool.InstanceProps.Caption = Tools.MainForm_PrintTaskListMenu;
                ((PopupMenuTool)tool).Tools["Print"].InstanceProps.Caption = Tools.MainForm_PrintTaskList;

                // tool is reused for each lookup. The direct casts to PopupMenuTool throw on a
                // tool of another type, which ends the method in the catch.
                tool = MainTBM.Tools["EditMenuTaskPlanner"];
                // SharedProps apply to every instance of the tool, so this caption appears
                // wherever the Edit menu tool is placed.
                tool.SharedProps.Caption = Tools.EditMenu;
                ((PopupMenuTool)tool).Tools["Rename"].InstanceProps.Caption = Tools.MainForm_RenameSavedTaskPlannerFilter;

                tool = MainTBM.Tools["ViewMenuTaskPlanner"];
                tool.SharedProps.Caption = Tools.ViewMenu;

                // Toolbar
                popupMenuTool = MainTBM.Toolbars["TaskPlanner"].Tools["NewTaskMenu"] as PopupMenuTool;
                popupMenuTool.InstanceProps.Caption = Tools.MainForm_NewProjectTask_Toolbar_Instance;
                popupMenuTool.SharedProps.ToolTipTitle = Tools.MainForm_NewProjectTask_ToolTipTitle;
                popupMenuTool.SharedProps.ToolTipText = Tools.MainForm_NewProjectTask_ToolTipText;

                // The toolbar instance of PrintMenu gets its own caption, separate from the File
                // menu instance set above.
                tool = MainTBM.Toolbars["TaskPlanner"].Tools["PrintMenu"];
                tool.InstanceProps.Caption = Tools.MainForm_PrintTaskListMenu_ToolbarInstance;

                // ViewColumns gets shared tooltip texts plus a caption for this toolbar instance
                // only.
                tool = MainTBM.Toolbars["TaskPlanner"].Tools["ViewColumns"];
                tool.SharedProps.ToolTipTitle = Tools.ViewColumns_ToolTipTitle;
                tool.SharedProps.ToolTipText = Tools.ViewColumns_ToolTipText;
                tool.InstanceProps.Caption = Tools.ViewColumns_ToolbarInstance;

                // Search follows the same pattern: instance caption, shared tooltip title and
                // text.
                tool = MainTBM.Toolbars["TaskPlanner"].Tools["Search"];
                tool.InstanceProps.Caption = Tools.Search;
                tool.SharedProps.ToolTipTitle = Tools.Search_ToolTipTitle;
                tool.SharedProps.ToolTipText = Tools.Search_ToolTipText;
            }
            catch (Exception ex)
            {
                // Reporting here keeps a failed lookup from ending the caller's localization pass.
                Telemetry.TrackException(ex);
            }
        }

        /// <summary>
        /// With textEditor null every editor is refreshed. Otherwise only the editor equal to
        /// textEditor is updated. An editor matching none of them updates nothing, but the panel
        /// refresh at the end still runs.
        /// </summary>
        private void LocalizeTaskPlannerAdvancedSelectionTools(ZenlaNia.Controls.TextEditor textEditor = null)
        {
            try
            {
                // filterEmpty is checked before any ActiveTaskPlannerFilter member is read, so a
                // null filter never reaches those reads. A null filter and an empty filter both
                // reset every editor.
                var filterEmpty = ActiveTaskPlannerFilter == null || ActiveTaskPlannerFilter.IsEmpty;

                if (textEditor == null || textEditor == taskPlannerAssignedToEditor)
                {
                    // DefaultText is set before any reset, so a reset editor shows the localized
                    // "any" text.
                    taskPlannerAssignedToEditor.DefaultText = Strings.TaskPlannerFilter_Any;

                    if (filterEmpty || !ActiveTaskPlannerFilter.HasAssignedToCriteria)
                    {
                        taskPlannerAssignedToEditor.ResetText();
                    }
                    else
                    {
                        // A single contact shows that contact's full name, found with
                        // Project.Contacts.Get. Two or more contacts show Strings.CriteriaCount
                        // filled with the count, for example 3.
                        taskPlannerAssignedToEditor.Text = ActiveTaskPlannerFilter.AssignedToCriteria.Count == 1 ? Project.Contacts.Get(ActiveTaskPlannerFilter.AssignedToCriteria[0]).FullName : String.Format(Strings.CriteriaCount, ActiveTaskPlannerFilter.AssignedToCriteria.Count);
                    }
                }

                if (textEditor == null || textEditor == taskPlannerAssignedOnEditor)
                {
                    taskPlannerAssignedOnEditor.DefaultText = Strings.TaskPlannerFilter_Any;

                    // The date editors have no Has…Criteria check. A non-empty filter without a
                    // limit value reaches the else branch and resets the editor.
                    if (filterEmpty)
                    {
                        taskPlannerAssignedOnEditor.ResetText();
                    }
                    else if (ActiveTaskPlannerFilter.AssignedOnLimit.HasValue)
                    {
                        // A non-empty DateTimeFormat in the settings always wins. Without it, a
                        // limit at exactly 00:00 shows as a long date ("D"), and a limit at 09:15
                        // shows as full date and time ("F"). Seconds are not checked.
                        taskPlannerAssignedOnEditor.Text = 
                            !String.IsNullOrEmpty(Program.Engine.Settings.General.DateTimeFormat) ? 
                            ActiveTaskPlannerFilter.AssignedOnLimit.Value.ToString(Program.Engine.Settings.General.DateTimeFormat) : 
                            ActiveTaskPlannerFilter.AssignedOnLimit.Value.Hour == 0 && ActiveTaskPlannerFilter.AssignedOnLimit.Value.Minute == 0 ? 
                            ActiveTaskPlannerFilter.AssignedOnLimit.Value.ToString("D") : 
                            ActiveTaskPlannerFilter.AssignedOnLimit.Value.ToString("F");
                    }
                    else
                    {
                        taskPlannerAssignedOnEditor.ResetText();
                    }
                }

                if (textEditor == null || textEditor == taskPlannerCreatedByEditor)
                {
                    taskPlannerCreatedByEditor.DefaultText = Strings.TaskPlannerFilter_Any;

                    if (filterEmpty || !ActiveTaskPlannerFilter.HasCreatedByCriteria)
                    {
                        taskPlannerCreatedByEditor.ResetText();
                    }
                    else
                    {
                        // Creator criteria follow the same rule: one contact shows its full name,
                        // more show the count.
                        taskPlannerCreatedByEditor.Text = ActiveTaskPlannerFilter.CreatedByCriteria.Count == 1 ? Project.Contacts.Get(ActiveTaskPlannerFilter.CreatedByCriteria[0]).FullName : String.Format(Strings.CriteriaCount, ActiveTaskPlannerFilter.CreatedByCriteria.Count);
                    }
                }

                if (textEditor == null || textEditor == taskPlannerCreatedOnEditor)
                {
                    taskPlannerCreatedOnEditor.DefaultText = Strings.TaskPlannerFilter_Any;

                    if (filterEmpty)
                    {
                        taskPlannerCreatedOnEditor.ResetText();
                    }
                    else if (ActiveTaskPlannerFilter.CreatedOnLimit.HasValue)
                    {
                        // Same formatting rules as the assigned-on editor, applied to
                        // CreatedOnLimit.
                        taskPlannerCreatedOnEditor.Text = 
                            !String.IsNullOrEmpty(Program.Engine.Settings.General.DateTimeFormat)
                                ? ActiveTaskPlannerFilter.CreatedOnLimit.Value.ToString(Program.Engine.Settings.General.DateTimeFormat)
                                : ActiveTaskPlannerFilter.CreatedOnLimit.Value.Hour == 0 && ActiveTaskPlannerFilter.CreatedOnLimit.Value.Minute == 0
                                    ? ActiveTaskPlannerFilter.CreatedOnLimit.Value.ToString("D")
                                    : ActiveTaskPlannerFilter.CreatedOnLimit.Value.ToString("F");
                    }
                    else
                    {
                        taskPlannerCreatedOnEditor.ResetText();
                    }
                }

                if (textEditor == null || textEditor == taskPlannerDueDateEditor)
                {
                    taskPlannerDueDateEditor.DefaultText = Strings.TaskPlannerFilter_Any;

                    // The due-date states are tested in a fixed order: current, missing, overdue,
                    // then the explicit limit. If more than one flag is set, the first one decides
                    // the text.
                    if (filterEmpty)
                    {
                        taskPlannerDueDateEditor.ResetText();
                    }
                    else if (ActiveTaskPlannerFilter.DueDateCurrent)
                    {
                        taskPlannerDueDateEditor.Text = ControlTexts.TaskDueDateDropDownForm_currentRadioButton;
                    }
                    else if (ActiveTaskPlannerFilter.DueDateMissing)
                    {
                        taskPlannerDueDateEditor.Text = ControlTexts.TaskDueDateDropDownForm_missingRadioButton;
                    }
                    else if (ActiveTaskPlannerFilter.DueDateOverdue)
                    {
                        taskPlannerDueDateEditor.Text = ControlTexts.TaskDueDateDropDownForm_overdueRadioButton;
                    }
                    else if (ActiveTaskPlannerFilter.DueDateLimit.HasValue)
                    {
                        // An explicit due-date limit is formatted with the same custom, "D" or "F"
                        // rule as the other date editors.
                        taskPlannerDueDateEditor.Text = 
                            !String.IsNullOrEmpty(Program.Engine.Settings.General.DateTimeFormat)
                                ? ActiveTaskPlannerFilter.DueDateLimit.Value.ToString(Program.Engine.Settings.General.DateTimeFormat)
                                : ActiveTaskPlannerFilter.DueDateLimit.Value.Hour == 0 && ActiveTaskPlannerFilter.DueDateLimit.Value.Minute == 0
                                    ? ActiveTaskPlannerFilter.DueDateLimit.Value.ToString("D")
                                    : ActiveTaskPlannerFilter.DueDateLimit.Value.ToString("F");
                    }
                    else
                    {
                        taskPlannerDueDateEditor.ResetText();
                    }
                }

                if (textEditor == null || textEditor == taskPlannerImportanceEditor)
                {
                    taskPlannerImportanceEditor.DefaultText = Strings.TaskPlannerFilter_Any;

                    if (filterEmpty || !ActiveTaskPlannerFilter.HasImportanceCriteria)
                    {
                        taskPlannerImportanceEditor.ResetText();
                    }
                    else
                    {
                        // One importance value shows its enum name from
                        // ResourceHelper.GetEnumName. Several show the criteria count.
                        taskPlannerImportanceEditor.Text = ActiveTaskPlannerFilter.ImportanceCriteria.Count == 1 ? ResourceHelper.GetEnumName(ActiveTaskPlannerFilter.ImportanceCriteria[0]) : String.Format(Strings.CriteriaCount, ActiveTaskPlannerFilter.ImportanceCriteria.Count);
                    }
                }

                if (textEditor == null || textEditor == taskPlannerModifiedByEditor)
                {
                    taskPlannerModifiedByEditor.DefaultText = Strings.TaskPlannerFilter_Any;

                    if (filterEmpty || !ActiveTaskPlannerFilter.HasModifiedByCriteria)
                    {
                        taskPlannerModifiedByEditor.ResetText();
                    }
                    else
                    {
                        // Modifier criteria follow the same one-name or count rule as the other
                        // contact editors.
                        taskPlannerModifiedByEditor.Text = ActiveTaskPlannerFilter.ModifiedByCriteria.Count == 1 ? Project.Contacts.Get(ActiveTaskPlannerFilter.ModifiedByCriteria[0]).FullName : String.Format(Strings.CriteriaCount, ActiveTaskPlannerFilter.ModifiedByCriteria.Count);
                    }
                }

                if (textEditor == null || textEditor == taskPlannerModifiedOnEditor)
                {
                    taskPlannerModifiedOnEditor.DefaultText = Strings.TaskPlannerFilter_Any;

                    if (filterEmpty)
                    {
                        taskPlannerModifiedOnEditor.ResetText();
                    }
                    else if (ActiveTaskPlannerFilter.ModifiedOnLimit.HasValue)
                    {
                        // Same date formatting rule, applied to ModifiedOnLimit.
                        taskPlannerModifiedOnEditor.Text = 
                            !String.IsNullOrEmpty(Program.Engine.Settings.General.DateTimeFormat)
                                ? ActiveTaskPlannerFilter.ModifiedOnLimit.Value.ToString(Program.Engine.Settings.General.DateTimeFormat)
                                : ActiveTaskPlannerFilter.ModifiedOnLimit.Value.Hour == 0 && ActiveTaskPlannerFilter.ModifiedOnLimit.Value.Minute == 0
                                    ? ActiveTaskPlannerFilter.ModifiedOnLimit.Value.ToString("D")
                                    : ActiveTaskPlannerFilter.ModifiedOnLimit.Value.ToString("F");
                    }
                    else
                    {
                        taskPlannerModifiedOnEditor.ResetText();
                    }
                }

                if (textEditor == null || textEditor == taskPlannerLibraryEditor)
                {
                    taskPlannerLibraryEditor.DefaultText = Strings.TaskPlannerFilter_Any;

                    if (filterEmpty || !ActiveTaskPlannerFilter.HasLibraryNameCriteria)
                    {
                        taskPlannerLibraryEditor.ResetText();
                    }
                    else
                    {
                        // A single library criterion that is null shows Strings.NA, and a non-null
                        // one shows the name itself. Two or more criteria show the count.
                        taskPlannerLibraryEditor.Text = ActiveTaskPlannerFilter.LibraryNameCriteria.Count == 1 ? ActiveTaskPlannerFilter.LibraryNameCriteria[0] == null ? Strings.NA : ActiveTaskPlannerFilter.LibraryNameCriteria[0] : String.Format(Strings.CriteriaCount, ActiveTaskPlannerFilter.LibraryNameCriteria.Count);
                    }
                }

                if (textEditor == null || textEditor == taskPlannerStateEditor)
                {
                    taskPlannerStateEditor.DefaultText = Strings.TaskPlannerFilter_Any;

                    if (filterEmpty || !ActiveTaskPlannerFilter.HasStateCriteria)
                    {
                        taskPlannerStateEditor.ResetText();
                    }
                    else
                    {
                        // State criteria are shown like importance: one enum name, or the count.
                        taskPlannerStateEditor.Text = ActiveTaskPlannerFilter.StateCriteria.Count == 1 ? ResourceHelper.GetEnumName(ActiveTaskPlannerFilter.StateCriteria[0]) : String.Format(Strings.CriteriaCount, ActiveTaskPlannerFilter.StateCriteria.Count);
                    }
                }

                if (textEditor == null || textEditor == taskPlannerTaskNameEditor)
                {
                    taskPlannerTaskNameEditor.DefaultText = Strings.TaskPlannerFilter_Any;

                    // RemoveAllProjectTasks is nullable, and null counts as false through
                    // GetValueOrDefault. The editor resets when none of the three task-name
                    // conditions applies.
                    if (filterEmpty || (!ActiveTaskPlannerFilter.RemoveAllProjectTasks.GetValueOrDefault() && !ActiveTaskPlannerFilter.RemoveAllReferenceTasks && !ActiveTaskPlannerFilter.HasReferenceTaskNameCriteria))
                    {
                        taskPlannerTaskNameEditor.ResetText();
                    }
                    else
                    {
                        // Project tasks kept and all reference tasks removed: the editor shows the
                        // project-tasks label.
                        if (!ActiveTaskPlannerFilter.RemoveAllProjectTasks.GetValueOrDefault() && ActiveTaskPlannerFilter.RemoveAllReferenceTasks)
                        {
                            taskPlannerTaskNameEditor.Text = Enums.TaskPlannerQuickFilter_ProjectTasks;
                        }
                        else if (ActiveTaskPlannerFilter.RemoveAllProjectTasks.GetValueOrDefault() && ActiveTaskPlannerFilter.HasReferenceTaskNameCriteria && ActiveTaskPlannerFilter.ReferenceTaskNameCriteria.Count == 1)
                        {
                            // Project tasks removed and exactly one reference task name: the
                            // editor shows that name, localized from its uniform form.
                            taskPlannerTaskNameEditor.Text = TaskItem.GetNameLocalizedFromUniformTaskName(ActiveTaskPlannerFilter.ReferenceTaskNameCriteria[0]);
                        }
                        else
                        {
                            // Kept project tasks count as one extra criterion. For example, two
                            // reference task names with RemoveAllProjectTasks false or null give 2
                            // + 1 = 3. With RemoveAllProjectTasks true the count is just the
                            // names.
                            var taskNameCriteriaCount = ((ActiveTaskPlannerFilter.HasReferenceTaskNameCriteria ? ActiveTaskPlannerFilter.ReferenceTaskNameCriteria.Count : 0) + (ActiveTaskPlannerFilter.RemoveAllProjectTasks.GetValueOrDefault() ? 0 : 1));
                            taskPlannerTaskNameEditor.Text = String.Format(Strings.CriteriaCount, taskNameCriteriaCount);
                        }
                    }
                }

                // The refresh runs after any editor updates and whether or not an editor matched.
                // It is skipped only if an exception is thrown earlier.
                RefreshTaskPlannerAdvancedSelectionPanel();
            }
            catch (Exception ex)
            {
                // An exception here, such as a contact id that Project.Contacts.Get cannot
                // resolve, is reported. Editors processed before it keep their new texts, and the
                // refresh is skipped.
                Telemetry.TrackException(ex);
            }
        }

        #endregion Methods 
    }
}
