/*
 * Applies localized captions, tooltips and default editor text to the knowledge organizer's
 * toolbar tools and go-to editors. It works across several toolbar managers: the main one plus
 * separate ones for knowledge items, groups, categories, keywords and the explorer bar. Tools are
 * looked up by string key and given values from resource classes. One caption depends on the state
 * of the knowledge organizer filter set, so the result reflects that state at the moment of the
 * call. Any exception is reported to telemetry as a warning and swallowed.
 */
using ZenlaNia.ApplicationInsights;
using System;

namespace ZenlaNia.Citavi.Shell;

public partial class MainForm
{
    #region LocalizeTools
    /// <summary>
    /// Sets localized text on the knowledge organizer tools. The assignments run in order inside
    /// one try block, so the first failure (for example a key that is not in a Tools collection)
    /// skips every assignment after it, and those tools keep whatever text they had before.
    /// </summary>
    private void LocalizeKnowledgeOrganizerTools()
    {
        // The exception is tracked with ExceptionFlow.Eat, so a caller never sees a failure here.
        // The form stays usable, with any remaining tools unlocalized.
        try
        {
            #region Knowledge Organizer

            // The variable named toolbar holds a tool and is reused for several tools. Setting
            // SharedProps on a tool from MainTBM.Tools changes its caption everywhere that tool
            // appears.
            var toolbar = MainTBM.Tools["FileMenuKnowledgeOrganizer"];
            toolbar.SharedProps.Caption = Resources.Tools.FileMenu;
            toolbar = MainTBM.Tools["EditMenuKnowledgeOrganizer"];
            toolbar.SharedProps.Caption = Resources.Tools.EditMenu;
            toolbar = MainTBM.Tools["ViewMenuKnowledgeOrganizer"];
            toolbar.SharedProps.Caption = Resources.Tools.ViewMenu;
            // The `as` cast yields null if this tool is not a PopupMenuTool. In that case the next
            // line throws, the catch block handles it, and the rest of the method is skipped.
            var tool = MainTBM.Toolbars["KnowledgeOrganizer"].Tools["NewKnowledgeItemMenu"] as Infragistics.Win.UltraWinToolbars.PopupMenuTool;
            // The captions of the menu's child instances are set through InstanceProps. Only these
            // entries inside this popup menu get the "choose reference" wording, and the shared
            // caption of the same tools stays unchanged.
            tool.Tools["NewQuotationDirect"].InstanceProps.Caption = Resources.Tools.NewQuotationDirect_ChooseReference;
            tool.Tools["NewQuotationFile"].InstanceProps.Caption = Resources.Tools.NewQuotationFile_ChooseReference;
            tool.Tools["NewQuotationIndirect"].InstanceProps.Caption = Resources.Tools.NewQuotationIndirect_ChooseReference;
            tool.Tools["NewQuotationSummary"].InstanceProps.Caption = Resources.Tools.NewQuotationSummary_ChooseReference;
            tool.Tools["NewQuotationComment"].InstanceProps.Caption = Resources.Tools.NewQuotationComment_ChooseReference;
            // InstanceProps overrides the caption only for this tool's instance on the
            // KnowledgeOrganizer toolbar. Other instances keep the caption from SharedProps.
            toolbar = MainTBM.Toolbars["KnowledgeOrganizer"].Tools["NewCommentOnQuotation"];
            toolbar.InstanceProps.Caption = Resources.Tools.MainForm_NewCommentOnQuotation_ToolbarsInstance;
            toolbar = MainTBM.Toolbars["KnowledgeOrganizer"].Tools["CitationPlaceholderMenu"];
            toolbar.InstanceProps.Caption = Resources.Tools.CitationPlaceholderMenu_ToolbarInstance;
            // This is the same key as the popup menu above. It is fetched again here to give the
            // menu's toolbar instance its own caption, separate from the child captions set
            // earlier.
            toolbar = MainTBM.Toolbars["KnowledgeOrganizer"].Tools["NewKnowledgeItemMenu"];
            toolbar.InstanceProps.Caption = Resources.Tools.MainForm_NewKnowledgeItemMenu_ToolbarInstance;
            #endregion
            #region Knowledge Organizer → KnowledgeItems

            // Picks one of two captions. An empty filter set gives MainForm_FilterByMore, and a
            // non-empty one gives the ProjectShell variant. The choice is made only once per call,
            // so this method has to run again for the caption to follow a later filter change.
            KnowledgeOrganizerKnowledgeItemsTBM.Tools["FilterByMore"].SharedProps.Caption = _knowledgeOrganizerFilterSet.IsEmpty ?
            Resources.Tools.MainForm_FilterByMore: Resources.Tools.MainForm_FilterByMore_ProjectShell;
            KnowledgeOrganizerKnowledgeItemsTBM.Tools["FilterInFilterLabel"].SharedProps.Caption = Resources.Tools.MainForm_FilterInFilterLabel;
            KnowledgeOrganizerKnowledgeItemsTBM.Tools["ClearFilter"].SharedProps.Caption = Resources.Tools.ClearFilter;
            // The spring label gets an empty caption, so it shows no text.
            KnowledgeOrganizerKnowledgeItemsTBM.Tools["SpringLabel"].SharedProps.Caption = string.Empty;
            KnowledgeOrganizerKnowledgeItemsTBM.Tools["FilterByPerson"].SharedProps.Caption = Resources.Tools.MainForm_FilterByPerson;
            KnowledgeOrganizerKnowledgeItemsTBM.Tools["FilterByCategory"].SharedProps.Caption = Resources.Tools.MainForm_FilterByCategory;
            KnowledgeOrganizerKnowledgeItemsTBM.Tools["FilterByGroup"].SharedProps.Caption = Resources.Tools.MainForm_FilterByGroup;
            KnowledgeOrganizerKnowledgeItemsTBM.Tools["FilterByKeyword"].SharedProps.Caption = Resources.Tools.MainForm_FilterByKeyword;
            KnowledgeOrganizerKnowledgeItemsTBM.Tools["FilterBySavedSearch"].SharedProps.Caption = Resources.Tools.MainForm_FilterBySavedSearch;
            KnowledgeOrganizerKnowledgeItemsTBM.Tools["FilterByPeriodical"].SharedProps.Caption = Resources.Tools.MainForm_FilterByPeriodical;
            KnowledgeOrganizerKnowledgeItemsTBM.Tools["FilterBySeriesTitle"].SharedProps.Caption = Resources.Tools.MainForm_FilterBySeriesTitle;
            KnowledgeOrganizerKnowledgeItemsTBM.Tools["FilterByKnowledgeItemsInPublication"].SharedProps.Caption = Resources.Tools.MainForm_FilterByKnowledgeItemsInPublication;
            KnowledgeOrganizerKnowledgeItemsTBM.Tools["FilterByReferenceSelection"].SharedProps.Caption = Resources.Tools.MainForm_FilterByReferenceSelection;
            KnowledgeOrganizerKnowledgeItemsTBM.Tools["InvertFilter"].SharedProps.Caption = Resources.Tools.MainForm_InvertFilter;
            KnowledgeOrganizerKnowledgeItemsTBM.Tools["FilterBySelectedKnowledgeItems"].SharedProps.Caption = Resources.Tools.FilterBySelectedKnowledgeItems;
            KnowledgeOrganizerKnowledgeItemsTBM.Tools["RemoveSelectedKnowledgeItemsFromFilter"].SharedProps.Caption = Resources.Tools.RemoveSelectedKnowledgeItemsFromFilter;
            KnowledgeOrganizerKnowledgeItemsTBM.Tools["FilterByType"].SharedProps.Caption = Resources.Tools.KnowledgeItemsFilterByType;
            KnowledgeOrganizerKnowledgeItemsTBM.Tools["FilterByTypeQuotation"].SharedProps.Caption = Resources.Tools.FilterByTypeQuotation;
            KnowledgeOrganizerKnowledgeItemsTBM.Tools["FilterByTypeThought"].SharedProps.Caption = Resources.Tools.FilterByTypeThought;
            // The type filters for text, file and each quotation subtype take their captions from
            // Resources.Enums rather than Resources.Tools. They therefore read the same as the
            // type names that come from the enum resources.
            KnowledgeOrganizerKnowledgeItemsTBM.Tools["FilterByTypeText"].SharedProps.Caption = Resources.Enums.KnowledgeItemType_Text;
            KnowledgeOrganizerKnowledgeItemsTBM.Tools["FilterByTypeFile"].SharedProps.Caption = Resources.Enums.KnowledgeItemType_File;
            KnowledgeOrganizerKnowledgeItemsTBM.Tools["FilterByTypeDirectQuotation"].SharedProps.Caption = Resources.Enums.QuotationType_DirectQuotation;
            KnowledgeOrganizerKnowledgeItemsTBM.Tools["FilterByTypeIndirectQuotation"].SharedProps.Caption = Resources.Enums.QuotationType_IndirectQuotation;
            KnowledgeOrganizerKnowledgeItemsTBM.Tools["FilterByTypeSummary"].SharedProps.Caption = Resources.Enums.QuotationType_Summary;
            KnowledgeOrganizerKnowledgeItemsTBM.Tools["FilterByTypeComment"].SharedProps.Caption = Resources.Enums.QuotationType_Comment;
            KnowledgeOrganizerKnowledgeItemsTBM.Tools["FilterByTypeHighlight"].SharedProps.Caption = Resources.Enums.QuotationType_Highlight;
            KnowledgeOrganizerKnowledgeItemsTBM.Tools["FilterByTypeQuickReference"].SharedProps.Caption = Resources.Enums.QuotationType_QuickReference;
            // This one tool belongs to the groups toolbar manager, not the knowledge items manager
            // used by the lines above.
            KnowledgeOrganizerGroupsTBM.Tools["NewGroup"].SharedProps.Caption = Resources.Tools.NewGroup;
            #endregion
            #region Knowledge Organizer → Toolbars
            // The tooltip title and text for the comment-on-quotation tool are set on SharedProps
            // in MainTBM, so they apply to every instance of that tool. Its caption on the
            // KnowledgeOrganizer toolbar was set per instance earlier.
            MainTBM.Tools["NewCommentOnQuotation"].SharedProps.ToolTipTitle = Resources.Tools.MainForm_NewCommentOnQuotation_ToolTipTitle;
            MainTBM.Tools["NewCommentOnQuotation"].SharedProps.ToolTipText = Resources.Tools.MainForm_NewCommentOnQuotation_ToolTipText;
            // Search gets its caption per instance on the KnowledgeOrganizer toolbar, while its
            // tooltip is shared.
            var ksToolbar = MainTBM.Toolbars["KnowledgeOrganizer"].Tools["Search"];
            ksToolbar.InstanceProps.Caption = Resources.Tools.Search;
            ksToolbar.SharedProps.ToolTipTitle = Resources.Tools.Search_ToolTipTitle;
            ksToolbar.SharedProps.ToolTipText = Resources.Tools.Search_ToolTipText;
            // Move up and move down each use their caption as the tooltip title. Both share one
            // tooltip text.
            KnowledgeOrganizerKnowledgeItemsTBM.Tools["MoveKnowledgeItemsUp"].SharedProps.Caption = Resources.Tools.MoveUp;
            KnowledgeOrganizerKnowledgeItemsTBM.Tools["MoveKnowledgeItemsUp"].SharedProps.ToolTipTitle = Resources.Tools.MoveUp;
            KnowledgeOrganizerKnowledgeItemsTBM.Tools["MoveKnowledgeItemsUp"].SharedProps.ToolTipText = Resources.Tools.MainForm_MoveKnowledgeItems_ToolTipText;
            KnowledgeOrganizerKnowledgeItemsTBM.Tools["MoveKnowledgeItemsDown"].SharedProps.Caption = Resources.Tools.MoveDown;
            KnowledgeOrganizerKnowledgeItemsTBM.Tools["MoveKnowledgeItemsDown"].SharedProps.ToolTipTitle = Resources.Tools.MoveDown;
            KnowledgeOrganizerKnowledgeItemsTBM.Tools["MoveKnowledgeItemsDown"].SharedProps.ToolTipText = Resources.Tools.MainForm_MoveKnowledgeItems_ToolTipText;
            KnowledgeOrganizerKnowledgeItemsTBM.Tools["NewSubheading"].SharedProps.ToolTipTitle = Resources.Tools.MainForm_NewSubheading_ToolTipTitle;
            KnowledgeOrganizerKnowledgeItemsTBM.Tools["NewSubheading"].SharedProps.ToolTipText = Resources.Tools.MainForm_NewSubheading_ToolTipText;
            // The go-to tools of the category, keyword and group managers get empty captions.
            KnowledgeOrganizerCategoriesTBM.Tools["GoToCategory"].SharedProps.Caption = string.Empty;
            // The tooltip title is copied from CaptionResolved, the caption this tool shows at
            // this point, which this method does not set. Each of the four category movement tools
            // uses the same MoveCategory_ToolTipText.
            KnowledgeOrganizerCategoriesTBM.Tools["DemoteCategory"].SharedProps.ToolTipTitle = KnowledgeOrganizerCategoriesTBM.Tools["DemoteCategory"].CaptionResolved;
            KnowledgeOrganizerCategoriesTBM.Tools["DemoteCategory"].SharedProps.ToolTipText = Resources.Tools.MoveCategory_ToolTipText;
            KnowledgeOrganizerCategoriesTBM.Tools["MoveCategoryUp"].SharedProps.ToolTipTitle = KnowledgeOrganizerCategoriesTBM.Tools["MoveCategoryUp"].CaptionResolved;
            KnowledgeOrganizerCategoriesTBM.Tools["MoveCategoryUp"].SharedProps.ToolTipText = Resources.Tools.MoveCategory_ToolTipText;
            KnowledgeOrganizerCategoriesTBM.Tools["MoveCategoryDown"].SharedProps.ToolTipTitle = KnowledgeOrganizerCategoriesTBM.Tools["MoveCategoryDown"].CaptionResolved;
            KnowledgeOrganizerCategoriesTBM.Tools["MoveCategoryDown"].SharedProps.ToolTipText = Resources.Tools.MoveCategory_ToolTipText;
            KnowledgeOrganizerCategoriesTBM.Tools["PromoteCategory"].SharedProps.ToolTipTitle = KnowledgeOrganizerCategoriesTBM.Tools["PromoteCategory"].CaptionResolved;
            KnowledgeOrganizerCategoriesTBM.Tools["PromoteCategory"].SharedProps.ToolTipText = Resources.Tools.MoveCategory_ToolTipText;
            KnowledgeOrganizerCategoriesTBM.Tools["NewCategoryMenu"].SharedProps.Caption = Resources.Tools.NewCategoryMenu;
            KnowledgeOrganizerCategoriesTBM.Tools["ExpandAllCategories"].SharedProps.Caption = Resources.Tools.ExpandAllCategories;
            KnowledgeOrganizerCategoriesTBM.Tools["CollapseAllCategories"].SharedProps.Caption = Resources.Tools.CollapseAllCategories;
            KnowledgeOrganizerCategoriesTBM.Tools["ShowCategoryList"].SharedProps.Caption = Resources.Tools.ShowCategoryList_Long;
            KnowledgeOrganizerKeywordsTBM.Tools["GoToKeyword"].SharedProps.Caption = string.Empty;
            KnowledgeOrganizerGroupsTBM.Tools["GoToGroup"].SharedProps.Caption = string.Empty;
            KnowledgeOrganizerKeywordsTBM.Tools["ShowKeywordList"].SharedProps.Caption = Resources.Tools.ShowKeywordList_Long;
            KnowledgeOrganizerGroupsTBM.Tools["ShowGroupList"].SharedProps.Caption = Resources.Tools.ShowGroupList_Long;
            // The knowledge items go-to editor uses Strings.GoTo. The category, keyword and group
            // go-to editors below all use Strings.GoTo2.
            knowledgeOrganizerGoToEditor.DefaultText = Resources.Strings.GoTo;
            knowledgeOrganizerCategoriesGoToEditor.DefaultText = Resources.Strings.GoTo2;
            knowledgeOrganizerKeywordsGoToEditor.DefaultText = Resources.Strings.GoTo2;
            knowledgeOrganizerGroupsGoToEditor.DefaultText = Resources.Strings.GoTo2;
            #endregion
            #region KnowldgeOrganizer → ExploreBar
            // The explorer bar show tools take the reference editor's "_Show" strings for
            // categories, keywords and groups, so they share captions with those reference editor
            // texts.
            KnowledgeOrganizerExplorerBarTBM.Tools["ShowKnowledgeOrganizerCategories"].SharedProps.Caption = Resources.Tools.ShowHideReferenceEditorCategories_Show;
            KnowledgeOrganizerExplorerBarTBM.Tools["ShowKnowledgeOrganizerKeywords"].SharedProps.Caption = Resources.Tools.ShowHideReferenceEditorKeywords_Show;
            KnowledgeOrganizerExplorerBarTBM.Tools["ShowKnowledgeOrganizerGroups"].SharedProps.Caption = Resources.Tools.ShowHideReferenceEditorGroups_Show;
            #endregion
        }
        catch (Exception ex) { Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Eat); }
    }
    #endregion
}
