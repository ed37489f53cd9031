/*
 * Sets the captions and tooltips of the reference editor's toolbar tools from the resource
 * classes, and styles a few tools according to project state. The single method works through one
 * toolbars manager after another: the main manager's menus and reference editor toolbar, then the
 * explorer bar, navigation, filter, location, link, quotation, task and right-pane managers. Some
 * steps depend on state rather than text. The NVivo export button is shown and coloured according
 * to the project type and a cloud sharing flag, filter descriptions are reset before the filter
 * bar is redrawn, the new-task menu is re-sorted by its displayed captions, and the right-pane
 * preview tools are refreshed last. Any exception is caught and sent to telemetry, so a failure
 * partway leaves the later tools with their previous text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Controls;
using ZenlaNia.Logging;
using SR = ZenlaNia.Resources.Tools;
using Strings = ZenlaNia.Resources.Strings;

namespace ZenlaNia.Citavi.Shell
{
    public partial class MainForm : ProjectShellForm, ISupportReferenceSelection
    {
        /// <summary>
        /// Assigns each tool's text by looking it up by key, either in a manager's root Tools
        /// collection or in a named toolbar's Tools. In Infragistics, SharedProps apply to every
        /// instance of a tool, while InstanceProps apply only to the one instance they are read
        /// from. That is why toolbar captions here use InstanceProps and most tooltips use
        /// SharedProps.
        /// </summary>
        private void LocalizeReferenceEditorTools()
        {
            // Everything runs in one try block, so an exception thrown at any step (for example a
            // failed cast) skips all later steps. Captions assigned before that point stay in
            // place.
            try
            {
                #region MainTBM

                #region Menu

                #region File

                // The cast to PopupMenuTool is needed to reach the File menu's child Tools.
                // Setting InstanceProps changes the caption of the print entry in this menu only,
                // not of other PrintMenu instances.
                var fileMenu = (PopupMenuTool)MainTBM.Tools["FileMenu"];
                var printMenu = fileMenu.Tools["PrintMenu"];
                printMenu.InstanceProps.Caption = SR.MainForm_PrintBibliographyMenu;

                #endregion

                #endregion

                #region ReferenceEditor

                // From here on, printMenu is reused as a general holder for whichever tool is
                // being localized, not only print tools. The cast on the next line lets the code
                // reach the NewReference child inside the drop-down.
                printMenu = MainTBM.Toolbars["ReferenceEditor"].Tools["NewReferenceMenu"];
                var newReferenceMenu = (PopupMenuTool)printMenu;
                newReferenceMenu.Tools["NewReference"].InstanceProps.Caption = SR.MainForm_NewReference_ToolbarInstance;
                printMenu.SharedProps.ToolTipTitle = SR.MainForm_NewReference_ToolTipTitle;
                printMenu.SharedProps.ToolTipText = SR.MainForm_NewReference_ToolTipText;

                printMenu = MainTBM.Toolbars["ReferenceEditor"].Tools["NewReferenceAuto"];
                printMenu.InstanceProps.Caption = SR.MainForm_NewReferenceAuto_ToolbarInstance;
                printMenu.SharedProps.ToolTipTitle = SR.MainForm_NewReferenceAuto_ToolTipTitle;
                printMenu.SharedProps.ToolTipText = SR.MainForm_NewReferenceAuto_ToolTipText;

                printMenu = MainTBM.Toolbars["ReferenceEditor"].Tools["LookupFullText"];
                printMenu.InstanceProps.Caption = SR.MainForm_LookupFullText_ToolbarInstance;
                printMenu.SharedProps.ToolTipTitle = SR.MainForm_LookupFullText_ToolbarInstance;
                printMenu.SharedProps.ToolTipText = SR.MainForm_LookupFullText_ToolTipText;

                printMenu = MainTBM.Toolbars["ReferenceEditor"].Tools["SearchOnline"];
                printMenu.InstanceProps.Caption = SR.SearchOnline_ToolbarInstance;
                printMenu.SharedProps.ToolTipTitle = SR.MainForm_SearchOnline_ToolTipTitle;
                printMenu.SharedProps.ToolTipText = SR.MainForm_SearchOnline_ToolTipText;

                printMenu = MainTBM.Toolbars["ReferenceEditor"].Tools["PrintMenu"];
                printMenu.InstanceProps.Caption = SR.MainForm_PrintBibliographyMenu_ToolbarInstance;
                ((PopupMenuTool)printMenu).Tools["Print"].InstanceProps.Caption = SR.MainForm_PrintBibliography;
                ((PopupMenuTool)printMenu).Tools["PrintSpecial"].InstanceProps.Caption = SR.MainForm_PrintBibliographyWithOptions;

                // This tool comes from the manager's root Tools rather than a toolbar, so its
                // tooltip applies wherever the tool appears. No caption is assigned here.
                printMenu = MainTBM.Tools["ShowReferenceTable"];
                printMenu.SharedProps.ToolTipTitle = SR.MainForm_ShowReferenceTable_ToolTipTitle;
                printMenu.SharedProps.ToolTipText = SR.MainForm_ShowReferenceTable_ToolTipText;

                printMenu = MainTBM.Toolbars["ReferenceEditor"].Tools["CitationPlaceholderMenu"];
                printMenu.InstanceProps.Caption = SR.CitationPlaceholderMenu_ToolbarInstance;

                printMenu = MainTBM.Toolbars["ReferenceEditor"].Tools["Search"];
                printMenu.InstanceProps.Caption = SR.Search;
                printMenu.SharedProps.ToolTipTitle = SR.Search_ToolTipTitle;
                printMenu.SharedProps.ToolTipText = SR.Search_ToolTipText;

                #region Export
                // The export button gets the same string as its caption, tooltip title and tooltip
                // text. The text may be replaced again below when NVivo sharing is not allowed.
                var exportCommon = MainTBM.Toolbars["ReferenceEditor"].Tools["ExportCommon"];
                exportCommon.InstanceProps.Caption = SR.MainForm_ExportCommon;
                exportCommon.SharedProps.ToolTipTitle = SR.MainForm_ExportCommon;
                exportCommon.SharedProps.ToolTipText = SR.MainForm_ExportCommon;

                // The button is visible only for DesktopCloud projects. For other project types
                // the appearance set below still runs but is not seen.
                exportCommon.SharedProps.Visible = Project.ProjectType == ProjectType.DesktopCloud;

                // The banner text is set for every project type, independent of the export
                // button's state.
                nvivoTrialBannerLabel.Text = SR.MainForm_NvivoTrialBanner;

                // Because && short-circuits, CloudProjectInfo is read only for DesktopCloud
                // projects. A cloud project without NVivo sharing gets a white icon and white text
                // on a gray background, and a tooltip that replaces the one set above.
                if (Project.ProjectType == ProjectType.DesktopCloud && !Project.DesktopProjectConfiguration.CloudProjectInfo.AllowShareWithNVivo)
                {
                    exportCommon.SharedProps.AppearancesSmall.Appearance.Image = Shell.Properties.Resources.NvivoAppIconWhite;
                    exportCommon.SharedProps.AppearancesSmall.Appearance.ForeColor = System.Drawing.Color.White;
                    exportCommon.SharedProps.AppearancesSmall.Appearance.BackColor = System.Drawing.Color.FromArgb(175, 180, 182);
                    exportCommon.SharedProps.ToolTipText = SR.MainForm_NeedNVivoLicenseToAccess;
                }
                else
                {
                    // This branch covers cloud projects that allow sharing as well as all other
                    // project types. BackColor is reset to Empty, so if this method runs again
                    // after the flag changes, the gray background from the other branch does not
                    // remain.
                    exportCommon.SharedProps.AppearancesSmall.Appearance.Image = Shell.Properties.Resources.NvivoAppIcon;
                    exportCommon.SharedProps.AppearancesSmall.Appearance.ForeColor = System.Drawing.Color.FromArgb(2, 105, 174);
                    exportCommon.SharedProps.AppearancesSmall.Appearance.BackColor = System.Drawing.Color.Empty;
                }
                #endregion

                #endregion

                #region Toolbars
                #region ReferenceEditorExplorerBarTBM
                // These three tools get an empty caption, so no text is shown beside them.
                ReferenceEditorExplorerBarTBM.Tools["GoTo"].SharedProps.Caption = string.Empty;
                ReferenceEditorExplorerBarTBM.Tools["GoToKeyword"].SharedProps.Caption = string.Empty;
                ReferenceEditorExplorerBarTBM.Tools["GoToGroup"].SharedProps.Caption = string.Empty;
                ReferenceEditorExplorerBarTBM.Tools["ShowGroupList"].SharedProps.Caption = SR.ShowGroupList_Long;
                ReferenceEditorExplorerBarTBM.Tools["ShowKeywordList"].SharedProps.Caption = SR.ShowKeywordList_Long;
                ReferenceEditorExplorerBarTBM.Tools["ShowCategoryList"].SharedProps.Caption = SR.ShowCategoryList_Long;
                ReferenceEditorExplorerBarTBM.Tools["NewCategoryMenu"].SharedProps.Caption = SR.NewCategoryMenu;
                ReferenceEditorExplorerBarTBM.Tools["NewGroup"].SharedProps.Caption = SR.NewGroup;
                #endregion

                #region ReferenceEditorNavigationTBM
                ReferenceEditorNavigationTBM.Tools["Dummy"].SharedProps.Caption = string.Empty;
                // This text comes from the Strings resource class rather than SR, the class used
                // for most other texts here.
                referenceEditorFilterTabGoToEditor.DefaultText = Strings.GoTo2;
                #endregion

                #region ReferenceEditorFilterTBM
                // Each filter's description is reset so that it can be produced again with the
                // current resources. The redraw on the next line comes after the reset so the bar
                // shows the new descriptions, and it runs before the filter-tool captions below
                // are assigned.
                if (_referenceEditorFilterSet.Filters.Any())
                    foreach (var filter in _referenceEditorFilterSet.Filters) filter.ResetDescription();
                UpdateReferenceEditorFilterBar(true);
                ReferenceEditorFilterTBM.Tools["FilterByLabel1"].SharedProps.Caption = SR.MainForm_FilterByLabel1;
                ReferenceEditorFilterTBM.Tools["FilterByLabel2"].SharedProps.Caption = SR.MainForm_FilterByLabel2;
                ReferenceEditorFilterTBM.Tools["FilterByCategory"].SharedProps.Caption = SR.MainForm_FilterByCategory;
                ReferenceEditorFilterTBM.Tools["FilterByGroup"].SharedProps.Caption = SR.MainForm_FilterByGroup;
                ReferenceEditorFilterTBM.Tools["FilterByKeyword"].SharedProps.Caption = SR.MainForm_FilterByKeyword;
                ReferenceEditorFilterTBM.Tools["FilterBySavedSearch"].SharedProps.Caption = SR.MainForm_FilterBySavedSearch;
                // The caption is chosen once, at this moment. An empty filter set gets
                // MainForm_FilterByMore and a non-empty one gets the ProjectShell variant. Later
                // changes to the filter set do not update it here.
                ReferenceEditorFilterTBM.Tools["FilterByMore"].SharedProps.Caption = _referenceEditorFilterSet.IsEmpty ? SR.MainForm_FilterByMore : SR.MainForm_FilterByMore_ProjectShell;
                ReferenceEditorFilterTBM.Tools["FilterInFilterLabel"].SharedProps.Caption = SR.MainForm_FilterInFilterLabel;
                ReferenceEditorFilterTBM.Tools["ClearFilter"].SharedProps.Caption = SR.ClearFilter;
                ReferenceEditorFilterTBM.Tools["FilterByPeriodical"].SharedProps.Caption = SR.MainForm_FilterByPeriodical;
                ReferenceEditorFilterTBM.Tools["FilterByPerson"].SharedProps.Caption = SR.MainForm_FilterByPerson;
                ReferenceEditorFilterTBM.Tools["FilterByRating"].SharedProps.Caption = SR.MainForm_FilterByRating;
                ReferenceEditorFilterTBM.Tools["FilterByReferenceType"].SharedProps.Caption = SR.MainForm_FilterByReferenceType;
                ReferenceEditorFilterTBM.Tools["FilterBySeriesTitle"].SharedProps.Caption = SR.MainForm_FilterBySeriesTitle;
                ReferenceEditorFilterTBM.Tools["FilterByYear"].SharedProps.Caption = SR.MainForm_FilterByYear;
                ReferenceEditorFilterTBM.Tools["FilterByYearThisYear"].SharedProps.Caption = Strings.ThisYear;
                ReferenceEditorFilterTBM.Tools["FilterByYearLastYear"].SharedProps.Caption = Strings.ThisYearAndLastYear;
                ReferenceEditorFilterTBM.Tools["FilterByYearCustom"].SharedProps.Caption = SR.MainForm_FilterByYearCustom;
                ReferenceEditorFilterTBM.Tools["FilterByQuotedReferencesInPublication"].SharedProps.Caption = SR.MainForm_FilterByQuotedReferencesInPublication;
                ReferenceEditorFilterTBM.Tools["FilterBySelectedReferences"].SharedProps.Caption = SR.FilterBySelectedReferences;
                ReferenceEditorFilterTBM.Tools["RemoveSelectedReferencesFromFilter"].SharedProps.Caption = SR.RemoveSelectedReferencesFromFilter;
                ReferenceEditorFilterTBM.Tools["SuggestRelatedArticlesUsingAI"].SharedProps.Caption = SR.SuggestRelatedArticlesUsingAI;
                ReferenceEditorFilterTBM.Tools["InvertFilter"].SharedProps.Caption = SR.MainForm_InvertFilter;
                ReferenceEditorFilterTBM.Tools["SpringLabel"].SharedProps.Caption = string.Empty;
                ReferenceEditorFilterTBM.Tools["FilterByReferencesWithMissingFiles"].SharedProps.Caption = SR.MainForm_FilterByReferencesWithMissingFiles;
                ReferenceEditorFilterTBM.Tools["FilterMore"].SharedProps.Caption = SR.MainForm_FilterMore;
                // Each of these toggle tools gets its _Show string, whatever the current
                // visibility of the pane it controls.
                ReferenceEditorFilterTBM.Tools["ShowReferenceEditorCategories"].SharedProps.Caption = SR.ShowHideReferenceEditorCategories_Show;
                ReferenceEditorFilterTBM.Tools["ShowReferenceEditorKeywords"].SharedProps.Caption = SR.ShowHideReferenceEditorKeywords_Show;
                ReferenceEditorFilterTBM.Tools["ShowReferenceEditorGroups"].SharedProps.Caption = SR.ShowHideReferenceEditorGroups_Show;
                ReferenceEditorFilterTBM.Tools["ShowReferenceEditorImportGroups"].SharedProps.Caption = SR.ShowHideReferenceEditorImportGroups_Show;
                ReferenceEditorFilterTBM.Tools["ShowReferenceEditorExplorerBar"].SharedProps.Caption = SR.ShowHideReferenceEditorFilterTabs_Show;
                #endregion

                #region ReferenceEditorNavigationTopTBM
                // These keys also exist in the filter manager above, but each manager holds its
                // own tools, so the captions are assigned again for this manager.
                ReferenceEditorNavigationTopTBM.Tools["ShowReferenceEditorCategories"].SharedProps.Caption = SR.ShowHideReferenceEditorCategories_Show;
                ReferenceEditorNavigationTopTBM.Tools["ShowReferenceEditorKeywords"].SharedProps.Caption = SR.ShowHideReferenceEditorKeywords_Show;
                ReferenceEditorNavigationTopTBM.Tools["ShowReferenceEditorGroups"].SharedProps.Caption = SR.ShowHideReferenceEditorGroups_Show;
                ReferenceEditorNavigationTopTBM.Tools["ShowReferenceEditorImportGroups"].SharedProps.Caption = SR.ShowHideReferenceEditorImportGroups_Show;
                #endregion

                #region ReferenceEditorUriLocationsTBM
                // The two "new location" entries are localized only for their instances on the
                // Standard toolbar. Delete and the other tools use SharedProps, so every instance
                // gets the new caption.
                ReferenceEditorUriLocationsTBM.Toolbars["Standard"].Tools["NewLocationLocalFileUriMenu"].InstanceProps.Caption = SR.NewLocationLocalFileUriMenu;
                ReferenceEditorUriLocationsTBM.Toolbars["Standard"].Tools["NewLocationRemoteUri"].InstanceProps.Caption = SR.NewLocationRemoteUri_ToolbarInstance;
                ReferenceEditorUriLocationsTBM.Tools["Delete"].SharedProps.Caption = SR.MainForm_DeleteLocation;
                ReferenceEditorUriLocationsTBM.Tools["FindFullText"].SharedProps.Caption = SR.FindFullText;
                ReferenceEditorUriLocationsTBM.Tools["SetAsDefaultLocation"].SharedProps.Caption = SR.SetAsDefaultLocation;
                #endregion

                #region ReferenceEditorSourceEntityLinksTBM
                // Spring and spacer tools get an empty caption so that they show no text.
                ReferenceEditorSourceEntityLinksTBM.Tools["SpringLabel"].SharedProps.Caption = string.Empty;
                ReferenceEditorSourceEntityLinksTBM.Tools["Delete"].SharedProps.Caption = SR.MainForm_DeleteSourceEntityLink;
                #endregion

                #region ReferenceEditorTargetEntityLinksTBM
                ReferenceEditorTargetEntityLinksTBM.Tools["SpringLabel"].SharedProps.Caption = string.Empty;
                ReferenceEditorTargetEntityLinksTBM.Tools["Delete"].SharedProps.Caption = SR.MainForm_DeleteTargetEntityLink;
                #endregion

                #region ReferenceEditorQuotationsTBM
                ReferenceEditorQuotationsTBM.Tools["Spacer"].SharedProps.Caption = string.Empty;
                ReferenceEditorQuotationsTBM.Tools["Delete"].SharedProps.Caption = SR.MainForm_DeleteQuotation;
                // The quotation tools are localized through SharedProps. Caption, tooltip title
                // and tooltip text therefore apply to every instance, including any in menus.
                printMenu = ReferenceEditorQuotationsTBM.Tools["NewQuotationMenu"];
                printMenu.SharedProps.Caption = SR.New;
                printMenu = ReferenceEditorQuotationsTBM.Tools["NewQuotationDirect"];
                printMenu.SharedProps.Caption = SR.NewQuotationDirect;
                printMenu.SharedProps.ToolTipTitle = SR.MainForm_DirectQuotation_ToolTipTitle;
                printMenu.SharedProps.ToolTipText = SR.MainForm_DirectQuotation_ToolTipText;
                printMenu = ReferenceEditorQuotationsTBM.Tools["NewQuotationIndirect"];
                printMenu.SharedProps.Caption = SR.NewQuotationIndirect;
                printMenu.SharedProps.ToolTipTitle = SR.MainForm_IndirectQuotation_ToolTipTitle;
                printMenu.SharedProps.ToolTipText = SR.MainForm_IndirectQuotation_ToolTipText;
                printMenu = ReferenceEditorQuotationsTBM.Tools["NewQuotationSummary"];
                printMenu.SharedProps.Caption = SR.NewQuotationSummary;
                printMenu.SharedProps.ToolTipTitle = SR.MainForm_Summary_ToolTipTitle;
                printMenu.SharedProps.ToolTipText = SR.MainForm_Summary_ToolTipText;
                printMenu = ReferenceEditorQuotationsTBM.Tools["NewQuotationComment"];
                printMenu.SharedProps.Caption = SR.NewQuotationComment;
                printMenu.SharedProps.ToolTipTitle = SR.MainForm_Comment_ToolTipTitle;
                printMenu.SharedProps.ToolTipText = SR.MainForm_Comment_ToolTipText;
                printMenu = ReferenceEditorQuotationsTBM.Tools["NewQuotationFile"];
                printMenu.SharedProps.Caption = SR.NewQuotationFile;
                printMenu.SharedProps.ToolTipTitle = SR.MainForm_FileQuotation_ToolTipTitle;
                printMenu.SharedProps.ToolTipText = SR.MainForm_FileQuotation_ToolTipText;
                printMenu = ReferenceEditorQuotationsTBM.Tools["NewCommentOnQuotation"];
                printMenu.SharedProps.Caption = SR.MainForm_NewCommentOnQuotation;
                printMenu = ReferenceEditorQuotationsTBM.Tools["SwitchQuotationDisplay"];
                // The tooltip names the mode a click would switch to. When the setting shows the
                // core statement only, it offers core statement and text; otherwise it offers core
                // statement only. It is read once here and is not updated when the setting
                // changes.
                printMenu.SharedProps.ToolTipText = Program.Settings.MainForm.QuotationSmartRepeaterShowCoreStatementOnly ?
                                                    SR.MainForm_SwitchQuotationDisplay_CoreStatementAndText :
                                                    SR.MainForm_SwitchQuotationDisplay_CoreStatementOnly;
                printMenu = ReferenceEditorQuotationsTBM.Tools["PreviewShowQuotations"];
                printMenu.SharedProps.ToolTipTitle = SR.MainForm_PreviewShowQuotations_ToolTipTitle;
                // ToolTipTextFormatted takes formatted text instead of the plain ToolTipText used
                // elsewhere, so these resource strings can carry Infragistics formatting.
                printMenu.SharedProps.ToolTipTextFormatted = SR.MainForm_PreviewShowQuotations_ToolTipText;
                printMenu = ReferenceEditorQuotationsTBM.Tools["FilterByMore"];
                printMenu.SharedProps.ToolTipTitle = SR.MainForm_ReferenceEditorQuotations_FilterByMore_ToolTipTitle;
                printMenu.SharedProps.ToolTipTextFormatted = SR.MainForm_ReferenceEditorQuotations_FilterByMore_ToolTipText;
                #endregion

                #region ReferenceEditorTasksTBM

                ReferenceEditorTasksTBM.Toolbars["Standard"].Tools["NewReferenceTask"].InstanceProps.Caption = SR.MainForm_NewReferenceTask_OnScreen;
                ReferenceEditorTasksTBM.Tools["Delete"].SharedProps.Caption = SR.MainForm_DeleteTask;

                // The loop below declares its variable as ButtonTool, so foreach casts every child
                // of this menu. A child of any other tool type would throw InvalidCastException,
                // which the outer handler catches.
                PopupMenuTool referenceEditorTasksMenu = ReferenceEditorTasksTBM.Tools["NewReferenceTaskMenu"] as PopupMenuTool;

                // Get unsorted tools
                List<ButtonTool> referenceEditorTasksTools = new List<ButtonTool>();
                foreach (ButtonTool tool in referenceEditorTasksMenu.Tools) referenceEditorTasksTools.Add(tool);

                #region Sort tools

                // The tools are sorted by CaptionResolved, the text actually displayed, using the
                // current culture's comparison so that the order follows the user's language.
                // List.Sort is not stable, so tools with equal captions may end up in either
                // order.
                referenceEditorTasksTools.Sort((x, y) => System.StringComparer.CurrentCulture.Compare(x.CaptionResolved, y.CaptionResolved));

                // For each sorted position i, the tool is removed and then inserted again by key
                // at index i, which builds the sorted order from the front. Example: a menu [C, A,
                // B] sorted to [A, B, C]. At i=0, A is removed and reinserted at index 0, giving
                // [A, C, B]. At i=1, B moves to index 1, giving [A, B, C]. At i=2, C is removed
                // and reinserted at index 2, which changes nothing.
                for (int i = 0; i < referenceEditorTasksTools.Count; i++)
                {
                    referenceEditorTasksMenu.Tools.Remove(referenceEditorTasksTools[i]);
                    // The entry is inserted again by key, so the menu receives a new instance of
                    // the same tool rather than the removed instance object.
                    referenceEditorTasksMenu.Tools.InsertTool(i, referenceEditorTasksTools[i].Key);
                }
                #endregion

                #endregion

                #region ReferenceEditorLocationsTBM
                ReferenceEditorLocationsTBM.Tools["Delete"].SharedProps.Caption = SR.MainForm_DeleteLocation;

                // The cast reaches the children of this toolbar's NewLocationMenu instance. Their
                // captions are set per instance, so the same tools elsewhere keep their own
                // captions.
                var newLocationMenu = (PopupMenuTool)ReferenceEditorLocationsTBM.Toolbars["Standard"].Tools["NewLocationMenu"];
                newLocationMenu.Tools["NewLocationLibrary"].InstanceProps.Caption = SR.NewLocationLibrary_ToolbarInstance;
                newLocationMenu.Tools["NewLocationPrivateCollection"].InstanceProps.Caption = SR.NewLocationPrivateCollection_ToolbarInstance;
                newLocationMenu.Tools["NewLocationLocalFileUri"].InstanceProps.Caption = SR.NewLocationLocalFileUri_ToolbarInstance;
                newLocationMenu.Tools["NewLocationRemoteUri"].InstanceProps.Caption = SR.NewLocationRemoteUri_ToolbarInstance;
                #endregion

                #region RightPaneTBM
                RightPaneTBM.Tools["EditLocationFromPreview"].SharedProps.Caption = SR.MainForm_EditLocation;
                RightPaneTBM.Tools["DeleteLocationFromPreview"].SharedProps.Caption = SR.MainForm_DeleteLocation;
                // The preview tools are refreshed after their captions are set.
                RefreshRightPanePreviewTools();
                #endregion
                #endregion
                #endregion
            }
            catch (Exception ex)
            {
                // The exception is recorded in telemetry and not rethrown, so the form keeps
                // running with whatever captions were assigned before the failure.
                Telemetry.TrackException(ex);
            }
        }
    }
}
