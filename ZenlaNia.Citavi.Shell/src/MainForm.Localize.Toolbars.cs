/*
 * Localizes the main window: it swaps one calendar caption, builds the window title and re-applies
 * toolbar captions, tooltips, images and visibility. The title comes from the project type and
 * product name, plus either the full-screen preview's active location or the active workspace.
 * Toolbar localization freezes six toolbar managers and lets the base class run first. It then
 * sets the shared main-toolbar tools and hands off to the reference-editor, knowledge-organizer
 * and task-planner localizers, the last two only once their workspace is initialized, and finally
 * to the workspace-specific localizer. Any exception is sent to telemetry and swallowed, and all
 * six managers are always unfrozen.
 */
using System;
using Infragistics.Shared;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
    public partial class MainForm
    {
        #region Methods

        /// <summary>
        /// Sets the Today date-button caption through the schedule library's static resource
        /// customizer, so the change reaches that library's controls rather than one control
        /// instance.
        /// </summary>
        private void LocalizeCalendar()
        {
            #region Calendar

            ResourceCustomizer resCustom = Infragistics.Win.UltraWinSchedule.Resources.Customizer;

            resCustom.SetCustomizedString("LDR_DateButton_DefCaption_Today", ZenlaNia.Resources.Strings.Today);

            #endregion
        }

        public override void LocalizeFormText()
        {
            // Common title suffix, e.g. project type name "Local" and product name "App" give
            // "Local - App".
            string text = $"{ResourceHelper.GetEnumName(Project.ProjectType)} - {ProductName}";

            // The location title is used only when the form is a full-screen preview and a
            // location is active; the null-conditional also covers a missing preview control.
            // Otherwise the workspace title is built.
            if (IsPreviewFullScreenForm && PreviewControl?.ActiveLocation != null)
            {
                // The location text is limited by Truncate(25, true) and joined with an en dash,
                // not the hyphen used elsewhere.
                Text = $"{PreviewControl.ActiveLocation.ToString().Truncate(25, true)} – {text}";
            }
            else
            {
                // Every branch yields "ShortName: label - suffix". The first three workspaces take
                // fixed form texts, and the AI assistant and any other workspace take the enum's
                // resource name.
                switch (ActiveWorkspace)
                {
                        case MainFormWorkspace.KnowledgeOrganizer:
                            Text = $@"{Project.ShortName}: {FormTexts.MainForm_KnowledgeOrganizer} - {text}";
                            break;
                        case MainFormWorkspace.ReferenceEditor:
                            Text = $@"{Project.ShortName}: {FormTexts.MainForm_ReferenceEditor} - {text}";
                            break;
                        case MainFormWorkspace.TaskPlanner:
                            Text = $@"{Project.ShortName}: {FormTexts.MainForm_TaskPlanner} - {text}";
                            break;
                        case MainFormWorkspace.AiAssistant:
                            Text = $@"{Project.ShortName}: {ResourceHelper.GetEnumName(MainFormWorkspace.AiAssistant)} - {text}";
                            break;
                        default:
                            Text = $@"{Project.ShortName}: {ResourceHelper.GetEnumName(ActiveWorkspace)} - {text}";
                            break;
                }
            }
        }

        protected override void LocalizeToolbars()
        {
            #region MainTBM

            // All six managers are frozen before any change so that the many property assignments
            // below are applied as one batch; the finally block unfreezes each of them.
            try
            {
                MainTBM.BeginUpdate();
                ReferenceEditorUriLocationsTBM.BeginUpdate();
                ReferenceEditorQuotationsTBM.BeginUpdate();
                ReferenceEditorTasksTBM.BeginUpdate();
                ReferenceEditorLocationsTBM.BeginUpdate();
                RightPaneTBM.BeginUpdate();

                // The base class runs first, so the assignments below overwrite whatever it set on
                // the same tools.
                base.LocalizeToolbars();

                MainTBM.Tools["SplitterLayoutSpringLabel"].SharedProps.Caption = string.Empty;

                #region Delete

                // One tool variable is reused across the following regions.
                ToolBase tool = MainTBM.Tools["Delete"];

                tool.SharedProps.ToolTipTitle = Tools.Delete_ToolTipTitle;
                tool.SharedProps.ToolTipText = Tools.Delete_ToolTipText;

                #endregion

                #region Edit

                tool = MainTBM.Tools["EditItem"];

                tool.SharedProps.ToolTipTitle = Tools.EditItem_ToolTipTitle;
                tool.SharedProps.ToolTipText = Tools.EditItem_ToolTipText;

                #endregion

                #region CitationPlaceholderMenu

                tool = MainTBM.Tools["CitationPlaceholderMenu"];

                tool.SharedProps.ToolTipTitle = Tools.MainForm_KnowledgeOrganizer_CitationPlaceholderMenu_ToolTipTitle;

                #endregion

                #region NewThoughtMenu

                // The cast below requires this tool to be a popup menu. If it isn't, the exception
                // is caught below and every later tool in this method stays unlocalized.
                tool = MainTBM.Tools["NewThoughtMenu"];

                tool.SharedProps.ToolTipTitle = Tools.MainForm_NewThoughtMenu_ToolTipTitle;
                tool.SharedProps.ToolTipText = Tools.MainForm_NewThoughtMenu_ToolTipText;

                ((PopupMenuTool) tool).Tools["NewThoughtText"].InstanceProps.Caption = Tools.MainForm_NewThoughtText_ToolbarsInstance;
                ((PopupMenuTool) tool).Tools["NewThoughtFile"].InstanceProps.Caption = Tools.MainForm_NewThoughtFile_ToolbarsInstance;

                #endregion

                #region ProofingTools

                MainTBM.Tools["ProofingTools"].SharedProps.Caption = Tools.MainForm_ProofingTools;

                #endregion

                #region MicrosoftWord

                // Only images are assigned here, no text.
                MainTBM.Tools["FormatBold"].SharedProps.AppearancesSmall.Appearance.Image = Properties.Resources.Bold;
                MainTBM.Tools["FormatItalic"].SharedProps.AppearancesSmall.Appearance.Image = Properties.Resources.Italic;

                #endregion

                #region Archive

                MainTBM.Tools["CreateArchive"].SharedProps.ToolTipTitle = Tools.CreateArchive_ToolTipTitle;
                // These tools take formatted tooltip text, while Delete and Edit use plain
                // ToolTipText.
                MainTBM.Tools["CreateArchive"].SharedProps.ToolTipTextFormatted = Tools.CreateArhive_ToolTipTextFormatted;


                MainTBM.Tools["CreateArchiveWithoutAttachments"].SharedProps.ToolTipTitle = Tools.CreateArchiveWithoutAttachments_ToolTipTitle;
                MainTBM.Tools["CreateArchiveWithoutAttachments"].SharedProps.ToolTipTextFormatted = Tools.CreateArchiveWithoutAttachments_ToolTipTextFormatted;

                #endregion

                #region ShareProject

                MainTBM.Tools["ShareProject"].SharedProps.ToolTipTitle = Tools.ShareProject_ToolTipTitle;
                MainTBM.Tools["ShareProject"].SharedProps.ToolTipTextFormatted = Tools.ShareProject_ToolTipTextFormatted;

                #endregion

                #region CopyProject

                MainTBM.Tools["CopyProject"].SharedProps.ToolTipTitle = Tools.CopyProject_ToolTipTitle;
                MainTBM.Tools["CopyProject"].SharedProps.ToolTipTextFormatted = Tools.CopyProject_ToolTipTextFormatted;

                #endregion

                #region ShowProjectProperties

                MainTBM.Tools["ShowProjectProperties"].SharedProps.ToolTipTitle = Tools.ProjectSettings_ToolTipTitle;
                MainTBM.Tools["ShowProjectProperties"].SharedProps.ToolTipTextFormatted = Tools.ProjectSettings_ToolTipTextFormatted;

                #endregion

                #region CreateBackup

                MainTBM.Tools["CreateBackup"].SharedProps.ToolTipTitle = Tools.CreateBackup_ToolTipTitle;
                MainTBM.Tools["CreateBackup"].SharedProps.ToolTipTextFormatted = Tools.CreateBackup_ToolTipTextFormatted;
                #endregion

                #region AddOnsShop

                // Visibility is recomputed from the admin setting on every localization pass, so
                // the add-on entry stays hidden while the store is disabled.
                MainTBM.Tools["AddOns"].SharedProps.Visible = !AdminSettings.DisableAddOnStore;
                MainTBM.Tools["AddOns"].SharedProps.Caption = Tools.AddOns;

                #endregion
                
                LocalizeReferenceEditorTools();

                // The knowledge-organizer and task-planner tools are localized only after their
                // workspace has been initialized.
                if (_knowledgeOrganizerInitialized)
                    LocalizeKnowledgeOrganizerTools();

                if (_taskPlannerInitialized)
                    LocalizeTaskPlannerTools();

                // Runs last, so settings for the current workspace and knowledge-organizer filter
                // tab take precedence over the general ones above.
                LocalizeWorkspaceSpecificTools(ActiveWorkspace, ActiveKnowledgeOrganizerFilterTab);

            }
            catch (Exception ex)
            {
                // The failure is eaten: the method returns normally, and any localization after
                // the throwing statement is skipped for this pass.
                Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Eat);
            }
            finally
            {
                // Runs on both success and failure, so no manager is left frozen. Each manager
                // gets exactly one EndUpdate to match its BeginUpdate, though in a different
                // order.
                MainTBM.EndUpdate();
                RightPaneTBM.EndUpdate();
                ReferenceEditorUriLocationsTBM.EndUpdate();
                ReferenceEditorQuotationsTBM.EndUpdate();
                ReferenceEditorTasksTBM.EndUpdate();
                ReferenceEditorLocationsTBM.EndUpdate();
            }

            #endregion
        }

        #endregion
    }
}
