using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;

namespace ZenlaNia.Citavi.Shell.Controls.Preview
{
    partial class PreviewControl
    {
        [System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
        private void InitializeComponentPart4()
        {
            ButtonTool openTool = new ButtonTool("Open");
            ButtonTool refreshTool = new ButtonTool("Refresh");
            Infragistics.Win.Appearance refreshAppearance = new Infragistics.Win.Appearance();
            ButtonTool backTool = new ButtonTool("Back");
            Infragistics.Win.Appearance backAppearance = new Infragistics.Win.Appearance();
            ButtonTool forwardTool = new ButtonTool("Forward");
            Infragistics.Win.Appearance forwardAppearance = new Infragistics.Win.Appearance();
            ButtonTool printTool = new ButtonTool("Print");
            Infragistics.Win.Appearance printAppearance = new Infragistics.Win.Appearance();
            ButtonTool saveAsTool = new ButtonTool("SaveAs");
            Infragistics.Win.Appearance saveAsAppearance = new Infragistics.Win.Appearance();
            ButtonTool propertiesTool = new ButtonTool("Properties");
            ButtonTool newQuotationDirectTool = new ButtonTool("NewQuotationDirect");
            Infragistics.Win.Appearance newQuotationDirectAppearance = new Infragistics.Win.Appearance();
            ButtonTool quoteTableOfContentsTool = new ButtonTool("QuoteTableOfContents");
            PopupMenuTool moreMenuTool = new PopupMenuTool("MoreMenu");
            Infragistics.Win.Appearance moreMenuAppearance = new Infragistics.Win.Appearance();
            ButtonTool moreMenuNewKeywordTool = new ButtonTool("NewKeyword");
            ButtonTool moreMenuQuoteAbstractTool = new ButtonTool("QuoteAbstract");
            ButtonTool moreMenuQuoteTableOfContentsTool = new ButtonTool("QuoteTableOfContents");
            ButtonTool moreMenuSearchBibliographyTool = new ButtonTool("SearchBibliography");
            StateButtonTool panTool = new StateButtonTool("Pan", "PdfTools");
            Infragistics.Win.Appearance panAppearance = new Infragistics.Win.Appearance();
            ButtonTool searchBibliographyTool = new ButtonTool("SearchBibliography");
            Infragistics.Win.Appearance searchBibliographyAppearance = new Infragistics.Win.Appearance();
            PopupMenuTool toolsMenuTool = new PopupMenuTool("ToolsMenu");
            Infragistics.Win.Appearance toolsMenuAppearance = new Infragistics.Win.Appearance();
            StateButtonTool toolsMenuTextSelectionRectangleTool = new StateButtonTool("TextSelectionRectangle", "PdfTools");
            StateButtonTool toolsMenuDrawAnnotationsTool = new StateButtonTool("DrawAnnotations", "");
            ButtonTool toolsMenuCopyToProjectTool = new ButtonTool("CopyToProject");
            ButtonTool toolsMenuMoveToProjectTool = new ButtonTool("MoveToProject");
            ButtonTool toolsMenuSaveCopyAsTool = new ButtonTool("SaveCopyAs");
            ButtonTool toolsMenuGoToPreviousAnnotationTool = new ButtonTool("GoToPreviousAnnotation");
            ButtonTool toolsMenuGoToNextAnnotationTool = new ButtonTool("GoToNextAnnotation");
            ButtonTool toolsMenuExportFileTool = new ButtonTool("ExportFile");
            ButtonTool toolsMenuPrintTool = new ButtonTool("Print");
            ButtonTool toolsMenuAiKeyFindingsTool = new ButtonTool("AiKeyFindings");
            StateButtonTool toolsMenuSkipPreviewEntryPageTool = new StateButtonTool("SkipPreviewEntryPage", "");
            StateButtonTool toolsMenuScriptErrorsSuppressedTool = new StateButtonTool("ScriptErrorsSuppressed", "");
            ButtonTool toolsMenuPropertiesTool = new ButtonTool("Properties");
            ButtonTool toolsMenuOpenTool = new ButtonTool("Open");
            ButtonTool stopTool = new ButtonTool("Stop");
            Infragistics.Win.Appearance stopAppearance = new Infragistics.Win.Appearance();
            StateButtonTool skipPreviewEntryPageTool = new StateButtonTool("SkipPreviewEntryPage", "");
            ButtonTool copyToProjectTool = new ButtonTool("CopyToProject");
            ButtonTool moveToProjectTool = new ButtonTool("MoveToProject");
            ButtonTool saveCopyAsTool = new ButtonTool("SaveCopyAs");
            Infragistics.Win.Appearance saveCopyAsAppearance = new Infragistics.Win.Appearance();
            ButtonTool showAllKnowledgeItemFieldsTool = new ButtonTool("ShowAllKnowledgeItemFields");
            ButtonTool showMinimumKnowledgeItemFieldsTool = new ButtonTool("ShowMinimumKnowledgeItemFields");
            ButtonTool knowledgeItemsSwitchShortTitleFullReferenceTool = new ButtonTool("KnowledgeItemsSwitchShortTitleFullReference");
            ButtonTool showHideKnowledgeItemsKeywordsTool = new ButtonTool("ShowHideKnowledgeItemsKeywords");
            ButtonTool showHideKnowledgeItemsCategoriesTool = new ButtonTool("ShowHideKnowledgeItemsCategories");
            ButtonTool showHideKnowledgeItemsModificationTextTool = new ButtonTool("ShowHideKnowledgeItemsModificationText");
            ButtonTool showHideKnowledgeItemsImageDescriptionTool = new ButtonTool("ShowHideKnowledgeItemsImageDescription");
            PopupMenuTool knowledgeOrganizerPreviewContextMenuTool = new PopupMenuTool("KnowledgeOrganizerPreviewContextMenu");
            ButtonTool knowledgeMenuNewCommentOnQuotationTool = new ButtonTool("NewCommentOnQuotation");
            ButtonTool knowledgeMenuEditItemTool = new ButtonTool("EditItem");
            ButtonTool knowledgeMenuDeleteTool = new ButtonTool("Delete");
            ButtonTool knowledgeMenuBatchAssignCategoriesTool = new ButtonTool("BatchAssignCategories");
            ButtonTool knowledgeMenuBatchApplyKeywordsTool = new ButtonTool("BatchApplyKeywords");
            ButtonTool knowledgeMenuBatchApplyGroupsTool = new ButtonTool("BatchApplyGroups");
            PopupMenuTool knowledgeMenuCitationPlaceholderMenuTool = new PopupMenuTool("CitationPlaceholderMenu");
            ButtonTool knowledgeMenuOpenAssignedReferenceTool = new ButtonTool("OpenAssignedReference");
            ButtonTool knowledgeMenuOpenAssignedReferenceInNewWindowTool = new ButtonTool("OpenAssignedReferenceInNewWindow");
            PopupMenuTool knowledgeMenuViewMenuTool = new PopupMenuTool("ViewMenu");
            PopupMenuTool viewMenuTool = new PopupMenuTool("ViewMenu");
            ButtonTool viewMenuShowAllKnowledgeItemFieldsTool = new ButtonTool("ShowAllKnowledgeItemFields");
            ButtonTool viewMenuShowMinimumKnowledgeItemFieldsTool = new ButtonTool("ShowMinimumKnowledgeItemFields");
            ButtonTool viewMenuKnowledgeItemsSwitchShortTitleFullReferenceTool = new ButtonTool("KnowledgeItemsSwitchShortTitleFullReference");
            ButtonTool viewMenuShowHideKnowledgeItemsKeywordsTool = new ButtonTool("ShowHideKnowledgeItemsKeywords");
            ButtonTool viewMenuShowHideKnowledgeItemsCategoriesTool = new ButtonTool("ShowHideKnowledgeItemsCategories");
            ButtonTool viewMenuShowHideKnowledgeItemsModificationTextTool = new ButtonTool("ShowHideKnowledgeItemsModificationText");
            ButtonTool viewMenuShowHideKnowledgeItemsImageDescriptionTool = new ButtonTool("ShowHideKnowledgeItemsImageDescription");
            ButtonTool batchAssignCategoriesTool = new ButtonTool("BatchAssignCategories");
            Infragistics.Win.Appearance batchAssignCategoriesAppearance = new Infragistics.Win.Appearance();
            ButtonTool batchApplyKeywordsTool = new ButtonTool("BatchApplyKeywords");
            Infragistics.Win.Appearance batchApplyKeywordsAppearance = new Infragistics.Win.Appearance();
            ButtonTool openAssignedReferenceTool = new ButtonTool("OpenAssignedReference");
            ButtonTool openAssignedReferenceInNewWindowTool = new ButtonTool("OpenAssignedReferenceInNewWindow");
            PopupMenuTool citationPlaceholderMenuTool = new PopupMenuTool("CitationPlaceholderMenu");
            Infragistics.Win.Appearance citationPlaceholderMenuAppearance = new Infragistics.Win.Appearance();
            ButtonTool placeholderMenuCopyPlaceholderTool = new ButtonTool("CopyPlaceholder");
            ButtonTool placeholderMenuInsertPlaceholderTool = new ButtonTool("InsertPlaceholder");
            ButtonTool placeholderMenuInsertPlaceholderAsFootnoteTool = new ButtonTool("InsertPlaceholderAsFootnote");
            ButtonTool copyPlaceholderTool = new ButtonTool("CopyPlaceholder");
            ButtonTool insertPlaceholderTool = new ButtonTool("InsertPlaceholder");
            ButtonTool insertPlaceholderAsFootnoteTool = new ButtonTool("InsertPlaceholderAsFootnote");
            ButtonTool editItemTool = new ButtonTool("EditItem");
            Infragistics.Win.Appearance editItemAppearance = new Infragistics.Win.Appearance();
            ButtonTool deleteTool = new ButtonTool("Delete");
            Infragistics.Win.Appearance deleteAppearance = new Infragistics.Win.Appearance();
            PopupMenuTool referenceQuotationsPreviewContextMenuTool = new PopupMenuTool("ReferenceQuotationsPreviewContextMenu");
            ButtonTool quotationsMenuNewCommentOnQuotationTool = new ButtonTool("NewCommentOnQuotation");
            ButtonTool quotationsMenuEditItemTool = new ButtonTool("EditItem");
            ButtonTool quotationsMenuDeleteTool = new ButtonTool("Delete");
            ButtonTool quotationsMenuBatchAssignCategoriesTool = new ButtonTool("BatchAssignCategories");
            ButtonTool quotationsMenuBatchApplyKeywordsTool = new ButtonTool("BatchApplyKeywords");
            ButtonTool quotationsMenuBatchApplyGroupsTool = new ButtonTool("BatchApplyGroups");
            PopupMenuTool quotationsMenuCitationPlaceholderMenuTool = new PopupMenuTool("CitationPlaceholderMenu");
            ButtonTool newCommentOnQuotationTool = new ButtonTool("NewCommentOnQuotation");
            Infragistics.Win.Appearance newCommentOnQuotationAppearance = new Infragistics.Win.Appearance();
            ButtonTool quoteAbstractTool = new ButtonTool("QuoteAbstract");
            Infragistics.Win.Appearance quoteAbstractAppearance = new Infragistics.Win.Appearance();
            ButtonTool copyTool = new ButtonTool("Copy");
            Infragistics.Win.Appearance copyAppearance = new Infragistics.Win.Appearance();
            StateButtonTool scriptErrorsSuppressedTool = new StateButtonTool("ScriptErrorsSuppressed", "");
            StateButtonTool screenshotTool = new StateButtonTool("Screenshot", "PdfTools");
            Infragistics.Win.Appearance screenshotAppearance = new Infragistics.Win.Appearance();
            StateButtonTool textMarkerYellowTool = new StateButtonTool("TextMarkerYellow", "PdfTools");
            Infragistics.Win.Appearance textMarkerYellowAppearance = new Infragistics.Win.Appearance();
            StateButtonTool textMarkerRedTool = new StateButtonTool("TextMarkerRed", "PdfTools");
            Infragistics.Win.Appearance textMarkerRedAppearance = new Infragistics.Win.Appearance();
            LabelTool springLabelTool = new LabelTool("SpringLabel");
            StateButtonTool textSelectionPlusTool = new StateButtonTool("TextSelectionPlus", "PdfTools");
            Infragistics.Win.Appearance textSelectionPlusAppearance = new Infragistics.Win.Appearance();
            StateButtonTool textSelectionMinusTool = new StateButtonTool("TextSelectionMinus", "PdfTools");
            Infragistics.Win.Appearance textSelectionMinusAppearance = new Infragistics.Win.Appearance();
            ButtonTool importFileTool = new ButtonTool("ImportFile");
            ButtonTool exportFileTool = new ButtonTool("ExportFile");
            ControlContainerTool progressBarContainerTool = new ControlContainerTool("progressBarContainer");
            PopupMenuTool taskMenuTool = new PopupMenuTool("TaskMenu");
            Infragistics.Win.Appearance taskMenuAppearance = new Infragistics.Win.Appearance();
            ButtonTool taskMenuNewReferenceTaskDiscussTool = new ButtonTool("NewReferenceTaskDiscuss");
            ButtonTool taskMenuNewReferenceTaskGoThroughBibliographyTool = new ButtonTool("NewReferenceTaskGoThroughBibliography");
            ButtonTool taskMenuNewReferenceTaskReadTool = new ButtonTool("NewReferenceTaskRead");
            ButtonTool taskMenuNewReferenceTaskExamineAndAssessTool = new ButtonTool("NewReferenceTaskExamineAndAssess");
            ButtonTool taskMenuNewReferenceTaskTool = new ButtonTool("NewReferenceTask");
            ButtonTool newReferenceTaskReadTool = new ButtonTool("NewReferenceTaskRead");
            ButtonTool newReferenceTaskGoThroughBibliographyTool = new ButtonTool("NewReferenceTaskGoThroughBibliography");
            ButtonTool newReferenceTaskDiscussTool = new ButtonTool("NewReferenceTaskDiscuss");
            ButtonTool newReferenceTaskTool = new ButtonTool("NewReferenceTask");
            ButtonTool newReferenceTaskExamineAndAssessTool = new ButtonTool("NewReferenceTaskExamineAndAssess");
            ButtonTool newQuotationIndirectTool = new ButtonTool("NewQuotationIndirect");
            Infragistics.Win.Appearance newQuotationIndirectAppearance = new Infragistics.Win.Appearance();
            ButtonTool newQuotationSummaryTool = new ButtonTool("NewQuotationSummary");
            Infragistics.Win.Appearance newQuotationSummaryAppearance = new Infragistics.Win.Appearance();
            ButtonTool newQuotationAiSummaryTool = new ButtonTool("NewQuotationAiSummary");
            Infragistics.Win.Appearance newQuotationAiSummaryAppearance = new Infragistics.Win.Appearance();
            ButtonTool newQuotationCommentTool = new ButtonTool("NewQuotationComment");
            Infragistics.Win.Appearance newQuotationCommentAppearance = new Infragistics.Win.Appearance();
            ButtonTool saveLocalPdfCopyTool = new ButtonTool("SaveLocalPdfCopy");
            ButtonTool saveLocalCopyAsPdfLabelTool = new ButtonTool("browserSaveLocalCopyAsPdfLabel");
            Infragistics.Win.Appearance saveLocalCopyAsPdfLabelAppearance = new Infragistics.Win.Appearance();
            ButtonTool saveLocalCopyAsPdfWaitLabelTool = new ButtonTool("browserSaveLocalCopyAsPdfWaitLabel");
            ButtonTool newKeywordTool = new ButtonTool("NewKeyword");
            Infragistics.Win.Appearance newKeywordAppearance = new Infragistics.Win.Appearance();
            ButtonTool goToNextAnnotationTool = new ButtonTool("GoToNextAnnotation");
            ButtonTool goToPreviousAnnotationTool = new ButtonTool("GoToPreviousAnnotation");
            ButtonTool batchApplyGroupsTool = new ButtonTool("BatchApplyGroups");
            Infragistics.Win.Appearance batchApplyGroupsAppearance = new Infragistics.Win.Appearance();
            ButtonTool showHideSearchBarTool = new ButtonTool("ShowHideSearchBar");
            ButtonTool setFocusToSearchInputBoxTool = new ButtonTool("SetFocusToSearchInputBox");
            ButtonTool showFullScreenTool = new ButtonTool("ShowFullScreen");
            Infragistics.Win.Appearance showFullScreenAppearance = new Infragistics.Win.Appearance();
            StateButtonTool textSelectionRectangleTool = new StateButtonTool("TextSelectionRectangle", "PdfTools");
            ButtonTool showFullScreenReferenceInPrimaryMainFormTool = new ButtonTool("ShowFullScreenReferenceInPrimaryMainForm");
            ButtonTool showNewFullScreenTool = new ButtonTool("ShowNewFullScreen");
            StateButtonTool drawAnnotationsTool = new StateButtonTool("DrawAnnotations", "");
            ButtonTool aiKeyFindingsTool = new ButtonTool("AiKeyFindings");
            Infragistics.Win.Appearance aiKeyFindingsAppearance = new Infragistics.Win.Appearance();
            ButtonTool pasteTool = new ButtonTool("Paste");

            refreshAppearance.Image = Properties.Resources.Refresh;
            refreshTool.SharedPropsInternal.AppearancesSmall.Appearance = refreshAppearance;
            refreshTool.SharedPropsInternal.Caption = "Refresh";
            backAppearance.Image = Properties.Resources.BrowserGoBack;
            backTool.SharedPropsInternal.AppearancesSmall.Appearance = backAppearance;
            backTool.SharedPropsInternal.Caption = "Back";
            backTool.SharedPropsInternal.Visible = false;
            forwardAppearance.Image = Properties.Resources.BrowserGoForward;
            forwardTool.SharedPropsInternal.AppearancesSmall.Appearance = forwardAppearance;
            forwardTool.SharedPropsInternal.Caption = "Forward";
            forwardTool.SharedPropsInternal.Visible = false;
            printAppearance.Image = Properties.Resources.Print;
            printTool.SharedPropsInternal.AppearancesSmall.Appearance = printAppearance;
            printTool.SharedPropsInternal.Caption = "Print";
            saveAsAppearance.Image = Properties.Resources.Save;
            saveAsTool.SharedPropsInternal.AppearancesSmall.Appearance = saveAsAppearance;
            saveAsTool.SharedPropsInternal.Caption = "SaveAs";
            propertiesTool.SharedPropsInternal.Caption = "Properties";
            propertiesTool.SharedPropsInternal.Visible = false;
            newQuotationDirectAppearance.Image = Properties.Resources.QuotationText;
            newQuotationDirectTool.SharedPropsInternal.AppearancesSmall.Appearance = newQuotationDirectAppearance;
            newQuotationDirectTool.SharedPropsInternal.Caption = "NewQuotationDirect";
            newQuotationDirectTool.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            quoteTableOfContentsTool.SharedPropsInternal.Caption = "QuoteTableOfContents";
            moreMenuAppearance.Image = Properties.Resources.AbstractAdd;
            moreMenuTool.SharedPropsInternal.AppearancesSmall.Appearance = moreMenuAppearance;
            moreMenuTool.SharedPropsInternal.Caption = "MoreMenu";
            moreMenuNewKeywordTool.InstanceProps.IsFirstInGroup = true;
            moreMenuQuoteAbstractTool.InstanceProps.IsFirstInGroup = true;
            moreMenuSearchBibliographyTool.InstanceProps.IsFirstInGroup = true;
            moreMenuTool.Tools.AddRange(new ToolBase[] {
                moreMenuNewKeywordTool,
                moreMenuQuoteAbstractTool,
                moreMenuQuoteTableOfContentsTool,
                moreMenuSearchBibliographyTool});
            panTool.OptionSetKey = "PdfTools";
            panAppearance.Image = Properties.Resources.Pan;
            panTool.SharedPropsInternal.AppearancesSmall.Appearance = panAppearance;
            panTool.SharedPropsInternal.Caption = "Pan";
            searchBibliographyAppearance.Image = Properties.Resources.OnlineSearch;
            searchBibliographyTool.SharedPropsInternal.AppearancesSmall.Appearance = searchBibliographyAppearance;
            searchBibliographyTool.SharedPropsInternal.Caption = "SearchBibliography";
            searchBibliographyTool.SharedPropsInternal.Visible = false;
            toolsMenuTool.DropDownArrowStyle = Infragistics.Win.UltraWinToolbars.DropDownArrowStyle.Default;
            toolsMenuAppearance.Image = Properties.Resources.Gear;
            toolsMenuTool.SharedPropsInternal.AppearancesSmall.Appearance = toolsMenuAppearance;
            toolsMenuTool.SharedPropsInternal.Caption = "ToolsMenu";
            toolsMenuTool.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            toolsMenuTextSelectionRectangleTool.InstanceProps.IsFirstInGroup = true;
            toolsMenuDrawAnnotationsTool.MenuDisplayStyle = StateButtonMenuDisplayStyle.DisplayToolImage;
            toolsMenuGoToPreviousAnnotationTool.InstanceProps.IsFirstInGroup = true;
            toolsMenuSkipPreviewEntryPageTool.InstanceProps.IsFirstInGroup = true;
            toolsMenuTool.Tools.AddRange(new ToolBase[] {
                toolsMenuOpenTool,
                toolsMenuTextSelectionRectangleTool,
                toolsMenuDrawAnnotationsTool,
                toolsMenuAiKeyFindingsTool,
                toolsMenuCopyToProjectTool,
                toolsMenuMoveToProjectTool,
                toolsMenuSaveCopyAsTool,
                toolsMenuGoToPreviousAnnotationTool,
                toolsMenuGoToNextAnnotationTool,
                toolsMenuExportFileTool,
                toolsMenuPrintTool,
                toolsMenuSkipPreviewEntryPageTool,
                toolsMenuScriptErrorsSuppressedTool,
                toolsMenuPropertiesTool});
            stopAppearance.Image = Properties.Resources.StopLoading;
            stopTool.SharedPropsInternal.AppearancesSmall.Appearance = stopAppearance;
            stopTool.SharedPropsInternal.Caption = "Stop";
            skipPreviewEntryPageTool.SharedPropsInternal.Caption = "SkipPreviewEntryPage";
            copyToProjectTool.SharedPropsInternal.Caption = "CopyToProject";
            moveToProjectTool.SharedPropsInternal.Caption = "MoveToProject";
            saveCopyAsAppearance.Image = Properties.Resources.Save;
            saveCopyAsTool.SharedPropsInternal.AppearancesSmall.Appearance = saveCopyAsAppearance;
            saveCopyAsTool.SharedPropsInternal.Caption = "SaveCopyAs";
            showAllKnowledgeItemFieldsTool.SharedPropsInternal.Caption = "ShowAllKnowledgeItemFields";
            showMinimumKnowledgeItemFieldsTool.SharedPropsInternal.Caption = "ShowMinimumKnowledgeItemFields";
            knowledgeItemsSwitchShortTitleFullReferenceTool.SharedPropsInternal.Caption = "KnowledgeItemsSwitchShortTitleFullReference";
            showHideKnowledgeItemsKeywordsTool.SharedPropsInternal.Caption = "ShowHideKnowledgeItemsKeywords";
            showHideKnowledgeItemsCategoriesTool.SharedPropsInternal.Caption = "ShowHideKnowledgeItemsCategories";
            showHideKnowledgeItemsModificationTextTool.SharedPropsInternal.Caption = "ShowHideKnowledgeItemsModificationText";
            showHideKnowledgeItemsImageDescriptionTool.SharedPropsInternal.Caption = "ShowHideKnowledgeItemsImageDescription";
            knowledgeOrganizerPreviewContextMenuTool.SharedPropsInternal.Caption = "KnowledgeOrganizerPreviewContextMenu";
            knowledgeMenuEditItemTool.InstanceProps.IsFirstInGroup = true;
            knowledgeMenuBatchAssignCategoriesTool.InstanceProps.IsFirstInGroup = true;
            knowledgeMenuCitationPlaceholderMenuTool.InstanceProps.IsFirstInGroup = true;
            knowledgeMenuOpenAssignedReferenceTool.InstanceProps.IsFirstInGroup = true;
            knowledgeMenuViewMenuTool.InstanceProps.IsFirstInGroup = true;
            knowledgeOrganizerPreviewContextMenuTool.Tools.AddRange(new ToolBase[] {
                knowledgeMenuNewCommentOnQuotationTool,
                knowledgeMenuEditItemTool,
                knowledgeMenuDeleteTool,
                knowledgeMenuBatchAssignCategoriesTool,
                knowledgeMenuBatchApplyKeywordsTool,
                knowledgeMenuBatchApplyGroupsTool,
                knowledgeMenuCitationPlaceholderMenuTool,
                knowledgeMenuOpenAssignedReferenceTool,
                knowledgeMenuOpenAssignedReferenceInNewWindowTool,
                knowledgeMenuViewMenuTool});
            viewMenuTool.SharedPropsInternal.Caption = "ViewMenu";
            viewMenuKnowledgeItemsSwitchShortTitleFullReferenceTool.InstanceProps.IsFirstInGroup = true;
            viewMenuShowHideKnowledgeItemsImageDescriptionTool.InstanceProps.IsFirstInGroup = true;
            viewMenuTool.Tools.AddRange(new ToolBase[] {
                viewMenuShowAllKnowledgeItemFieldsTool,
                viewMenuShowMinimumKnowledgeItemFieldsTool,
                viewMenuKnowledgeItemsSwitchShortTitleFullReferenceTool,
                viewMenuShowHideKnowledgeItemsKeywordsTool,
                viewMenuShowHideKnowledgeItemsCategoriesTool,
                viewMenuShowHideKnowledgeItemsModificationTextTool,
                viewMenuShowHideKnowledgeItemsImageDescriptionTool});
            batchAssignCategoriesAppearance.Image = Properties.Resources.CategoryAdd;
            batchAssignCategoriesTool.SharedPropsInternal.AppearancesSmall.Appearance = batchAssignCategoriesAppearance;
            batchAssignCategoriesTool.SharedPropsInternal.Caption = "BatchAssignCategories";
            batchApplyKeywordsAppearance.Image = Properties.Resources.KeywordAdd;
            batchApplyKeywordsTool.SharedPropsInternal.AppearancesSmall.Appearance = batchApplyKeywordsAppearance;
            batchApplyKeywordsTool.SharedPropsInternal.Caption = "BatchApplyKeywords";
            openAssignedReferenceTool.SharedPropsInternal.Caption = "OpenAssignedReference";
            openAssignedReferenceInNewWindowTool.SharedPropsInternal.Caption = "OpenAssignedReferenceInNewWindow";
            citationPlaceholderMenuAppearance.Image = Properties.Resources.Cite;
            citationPlaceholderMenuTool.SharedPropsInternal.AppearancesSmall.Appearance = citationPlaceholderMenuAppearance;
            citationPlaceholderMenuTool.SharedPropsInternal.Caption = "CitationPlaceholderMenu";
            citationPlaceholderMenuTool.Tools.AddRange(new ToolBase[] {
                placeholderMenuCopyPlaceholderTool,
                placeholderMenuInsertPlaceholderTool,
                placeholderMenuInsertPlaceholderAsFootnoteTool});
            copyPlaceholderTool.SharedPropsInternal.Caption = "CopyPlaceholder";
            insertPlaceholderTool.SharedPropsInternal.Caption = "InsertPlaceholder";
            insertPlaceholderAsFootnoteTool.SharedPropsInternal.Caption = "InsertPlaceholderAsFootnote";
            editItemAppearance.Image = Properties.Resources.Edit;
            editItemTool.SharedPropsInternal.AppearancesSmall.Appearance = editItemAppearance;
            editItemTool.SharedPropsInternal.Caption = "EditItem";
            deleteAppearance.Image = Properties.Resources.Delete;
            deleteTool.SharedPropsInternal.AppearancesSmall.Appearance = deleteAppearance;
            deleteTool.SharedPropsInternal.Caption = "Delete";
            referenceQuotationsPreviewContextMenuTool.SharedPropsInternal.Caption = "ReferenceQuotationsPreviewContextMenu";
            quotationsMenuEditItemTool.InstanceProps.IsFirstInGroup = true;
            quotationsMenuBatchAssignCategoriesTool.InstanceProps.IsFirstInGroup = true;
            quotationsMenuCitationPlaceholderMenuTool.InstanceProps.IsFirstInGroup = true;
            referenceQuotationsPreviewContextMenuTool.Tools.AddRange(new ToolBase[] {
                quotationsMenuNewCommentOnQuotationTool,
                quotationsMenuEditItemTool,
                quotationsMenuDeleteTool,
                quotationsMenuBatchAssignCategoriesTool,
                quotationsMenuBatchApplyKeywordsTool,
                quotationsMenuBatchApplyGroupsTool,
                quotationsMenuCitationPlaceholderMenuTool});
            newCommentOnQuotationAppearance.Image = Properties.Resources.QuotationCommentAdd;
            newCommentOnQuotationTool.SharedPropsInternal.AppearancesSmall.Appearance = newCommentOnQuotationAppearance;
            newCommentOnQuotationTool.SharedPropsInternal.Caption = "NewCommentOnQuotation";
            quoteAbstractAppearance.Image = Properties.Resources.AbstractAdd;
            quoteAbstractTool.SharedPropsInternal.AppearancesSmall.Appearance = quoteAbstractAppearance;
            quoteAbstractTool.SharedPropsInternal.Caption = "QuoteAbstract";
            copyAppearance.Image = Properties.Resources.Copy;
            copyTool.SharedPropsInternal.AppearancesSmall.Appearance = copyAppearance;
            copyTool.SharedPropsInternal.Caption = "Copy";
            copyTool.SharedPropsInternal.Shortcut = Shortcut.CtrlC;
            scriptErrorsSuppressedTool.SharedPropsInternal.Caption = "ScriptErrorsSuppressed";
            scriptErrorsSuppressedTool.SharedPropsInternal.Visible = false;
            screenshotTool.OptionSetKey = "PdfTools";
            screenshotAppearance.Image = Properties.Resources.QuotationScreenshot3;
            screenshotTool.SharedPropsInternal.AppearancesSmall.Appearance = screenshotAppearance;
            screenshotTool.SharedPropsInternal.Caption = "Screenshot";
            textMarkerYellowTool.OptionSetKey = "PdfTools";
            textMarkerYellowAppearance.Image = Properties.Resources.TextMarkerYellow;
            textMarkerYellowTool.SharedPropsInternal.AppearancesSmall.Appearance = textMarkerYellowAppearance;
            textMarkerYellowTool.SharedPropsInternal.Caption = "TextMarkerYellow";
            textMarkerRedTool.OptionSetKey = "PdfTools";
            textMarkerRedAppearance.Image = Properties.Resources.TextMarkerRed;
            textMarkerRedTool.SharedPropsInternal.AppearancesSmall.Appearance = textMarkerRedAppearance;
            textMarkerRedTool.SharedPropsInternal.Caption = "TextMarkerRed";
            springLabelTool.SharedPropsInternal.Caption = "SpringLabel";
            springLabelTool.SharedPropsInternal.Enabled = false;
            springLabelTool.SharedPropsInternal.Spring = true;
            textSelectionPlusTool.OptionSetKey = "PdfTools";
            textSelectionPlusAppearance.Image = Properties.Resources.TextSelection;
            textSelectionPlusTool.SharedPropsInternal.AppearancesSmall.Appearance = textSelectionPlusAppearance;
            textSelectionPlusTool.SharedPropsInternal.Caption = "TextSelectionPlus";
            textSelectionMinusTool.OptionSetKey = "PdfTools";
            textSelectionMinusAppearance.Image = Properties.Resources.TextSelectionMinus;
            textSelectionMinusTool.SharedPropsInternal.AppearancesSmall.Appearance = textSelectionMinusAppearance;
            textSelectionMinusTool.SharedPropsInternal.Caption = "TextSelectionMinus";
            importFileTool.SharedPropsInternal.Caption = "ImportFile";
            exportFileTool.SharedPropsInternal.Caption = "ExportFile";
            exportFileTool.SharedPropsInternal.Shortcut = Shortcut.F9;
            progressBarContainerTool.ControlName = "browserSaveLocalCopyAsPdfProgressBar";
            progressBarContainerTool.SharedPropsInternal.Caption = "progressBarContainer";
            progressBarContainerTool.SharedPropsInternal.Visible = false;
            taskMenuAppearance.Image = Properties.Resources.ReferenceTask;
            taskMenuTool.SharedPropsInternal.AppearancesSmall.Appearance = taskMenuAppearance;
            taskMenuTool.SharedPropsInternal.Caption = "TaskMenu";
            taskMenuTool.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            taskMenuNewReferenceTaskTool.InstanceProps.IsFirstInGroup = true;
            taskMenuTool.Tools.AddRange(new ToolBase[] {
                taskMenuNewReferenceTaskDiscussTool,
                taskMenuNewReferenceTaskGoThroughBibliographyTool,
                taskMenuNewReferenceTaskReadTool,
                taskMenuNewReferenceTaskExamineAndAssessTool,
                taskMenuNewReferenceTaskTool});
            newReferenceTaskReadTool.SharedPropsInternal.Caption = "NewReferenceTaskRead";
            newReferenceTaskGoThroughBibliographyTool.SharedPropsInternal.Caption = "NewReferenceTaskGoThroughBibliography";
            newReferenceTaskDiscussTool.SharedPropsInternal.Caption = "NewReferenceTaskDiscuss";
            newReferenceTaskTool.SharedPropsInternal.Caption = "NewReferenceTask";
            newReferenceTaskExamineAndAssessTool.SharedPropsInternal.Caption = "NewReferenceTaskExamineAndAssess";
            newQuotationIndirectAppearance.Image = Properties.Resources.QuotationIndirect;
            newQuotationIndirectTool.SharedPropsInternal.AppearancesSmall.Appearance = newQuotationIndirectAppearance;
            newQuotationIndirectTool.SharedPropsInternal.Caption = "NewQuotationIndirect";
            newQuotationSummaryAppearance.Image = Properties.Resources.QuotationSummary;
            newQuotationSummaryTool.SharedPropsInternal.AppearancesSmall.Appearance = newQuotationSummaryAppearance;
            newQuotationSummaryTool.SharedPropsInternal.Caption = "NewQuotationSummary";
            newQuotationAiSummaryAppearance.Image = Properties.Resources.QuotationAiSummary;
            newQuotationAiSummaryTool.SharedPropsInternal.AppearancesSmall.Appearance = newQuotationAiSummaryAppearance;
            newQuotationAiSummaryTool.SharedPropsInternal.Caption = "NewQuotationAiSummary";
            newQuotationCommentAppearance.Image = Properties.Resources.QuotationComment;
            newQuotationCommentTool.SharedPropsInternal.AppearancesSmall.Appearance = newQuotationCommentAppearance;
            newQuotationCommentTool.SharedPropsInternal.Caption = "NewQuotationComment";
            saveLocalPdfCopyTool.SharedPropsInternal.Caption = "SaveLocalPdfCopy";
            saveLocalPdfCopyTool.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            saveLocalCopyAsPdfLabelAppearance.Image = Properties.Resources.ReviewActive;
            saveLocalCopyAsPdfLabelTool.SharedPropsInternal.AppearancesSmall.Appearance = saveLocalCopyAsPdfLabelAppearance;
            saveLocalCopyAsPdfLabelTool.SharedPropsInternal.Caption = "browserSaveLocalCopyAsPdfLabel";
            saveLocalCopyAsPdfLabelTool.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            saveLocalCopyAsPdfWaitLabelTool.SharedPropsInternal.Caption = "browserSaveLocalCopyAsPdfWaitLabel";
            saveLocalCopyAsPdfWaitLabelTool.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            newKeywordAppearance.Image = Properties.Resources.Keyword;
            newKeywordTool.SharedPropsInternal.AppearancesSmall.Appearance = newKeywordAppearance;
            newKeywordTool.SharedPropsInternal.Caption = "NewKeyword";
            goToNextAnnotationTool.SharedPropsInternal.Caption = "GoToNextAnnotation";
            goToNextAnnotationTool.SharedPropsInternal.Shortcut = Shortcut.F8;
            goToPreviousAnnotationTool.SharedPropsInternal.Caption = "GoToPreviousAnnotation";
            goToPreviousAnnotationTool.SharedPropsInternal.Shortcut = Shortcut.ShiftF8;
            batchApplyGroupsAppearance.Image = Properties.Resources.GroupAdd;
            batchApplyGroupsTool.SharedPropsInternal.AppearancesSmall.Appearance = batchApplyGroupsAppearance;
            batchApplyGroupsTool.SharedPropsInternal.Caption = "BatchApplyGroups";
            showHideSearchBarTool.SharedPropsInternal.Caption = "ShowHideSearchBar";
            setFocusToSearchInputBoxTool.SharedPropsInternal.Caption = "SetFocusToSearchInputBox";
            showFullScreenAppearance.Image = Properties.Resources.ShowFullScreen;
            showFullScreenTool.SharedPropsInternal.AppearancesSmall.Appearance = showFullScreenAppearance;
            showFullScreenTool.SharedPropsInternal.Caption = "ShowFullScreen";
            showFullScreenTool.SharedPropsInternal.Shortcut = Shortcut.F11;
            showFullScreenTool.SharedPropsInternal.Visible = false;
            textSelectionRectangleTool.OptionSetKey = "PdfTools";
            textSelectionRectangleTool.SharedPropsInternal.Caption = "TextSelectionRectangle";
            showFullScreenReferenceInPrimaryMainFormTool.SharedPropsInternal.Caption = "ShowFullScreenReferenceInPrimaryMainForm";
            showFullScreenReferenceInPrimaryMainFormTool.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            showFullScreenReferenceInPrimaryMainFormTool.SharedPropsInternal.Visible = false;
            showNewFullScreenTool.SharedPropsInternal.Caption = "ShowNewFullScreen";
            showNewFullScreenTool.SharedPropsInternal.Visible = false;
            aiKeyFindingsTool.SharedPropsInternal.Caption = "AiKeyFindings";
            aiKeyFindingsAppearance.Image = Properties.Resources.QuotationAiSummary;
            aiKeyFindingsTool.SharedPropsInternal.AppearancesSmall.Appearance = aiKeyFindingsAppearance;
            drawAnnotationsTool.MenuDisplayStyle = StateButtonMenuDisplayStyle.DisplayToolImage;
            drawAnnotationsTool.SharedPropsInternal.Caption = "DrawAnnotations";
            pasteTool.SharedPropsInternal.Caption = "Paste";
            pasteTool.SharedPropsInternal.Shortcut = Shortcut.CtrlV;
            pasteTool.SharedPropsInternal.Visible = false;
            toolbarsManager.Tools.AddRange(new ToolBase[] {
                openTool,
                refreshTool,
                backTool,
                forwardTool,
                printTool,
                saveAsTool,
                propertiesTool,
                newQuotationDirectTool,
                quoteTableOfContentsTool,
                moreMenuTool,
                panTool,
                searchBibliographyTool,
                toolsMenuTool,
                stopTool,
                skipPreviewEntryPageTool,
                copyToProjectTool,
                moveToProjectTool,
                saveCopyAsTool,
                showAllKnowledgeItemFieldsTool,
                showMinimumKnowledgeItemFieldsTool,
                knowledgeItemsSwitchShortTitleFullReferenceTool,
                showHideKnowledgeItemsKeywordsTool,
                showHideKnowledgeItemsCategoriesTool,
                showHideKnowledgeItemsModificationTextTool,
                showHideKnowledgeItemsImageDescriptionTool,
                knowledgeOrganizerPreviewContextMenuTool,
                viewMenuTool,
                batchAssignCategoriesTool,
                batchApplyKeywordsTool,
                openAssignedReferenceTool,
                openAssignedReferenceInNewWindowTool,
                citationPlaceholderMenuTool,
                copyPlaceholderTool,
                insertPlaceholderTool,
                insertPlaceholderAsFootnoteTool,
                editItemTool,
                deleteTool,
                referenceQuotationsPreviewContextMenuTool,
                newCommentOnQuotationTool,
                quoteAbstractTool,
                copyTool,
                scriptErrorsSuppressedTool,
                screenshotTool,
                textMarkerYellowTool,
                textMarkerRedTool,
                springLabelTool,
                textSelectionPlusTool,
                textSelectionMinusTool,
                importFileTool,
                exportFileTool,
                progressBarContainerTool,
                taskMenuTool,
                newReferenceTaskReadTool,
                newReferenceTaskGoThroughBibliographyTool,
                newReferenceTaskDiscussTool,
                newReferenceTaskTool,
                newReferenceTaskExamineAndAssessTool,
                newQuotationIndirectTool,
                newQuotationSummaryTool,
                newQuotationAiSummaryTool,
                newQuotationCommentTool,
                saveLocalPdfCopyTool,
                saveLocalCopyAsPdfLabelTool,
                saveLocalCopyAsPdfWaitLabelTool,
                newKeywordTool,
                goToNextAnnotationTool,
                goToPreviousAnnotationTool,
                batchApplyGroupsTool,
                showHideSearchBarTool,
                setFocusToSearchInputBoxTool,
                showFullScreenTool,
                textSelectionRectangleTool,
                showFullScreenReferenceInPrimaryMainFormTool,
                showNewFullScreenTool,
                aiKeyFindingsTool,
                drawAnnotationsTool,
                pasteTool});
            toolbarsManager.BeforeShortcutKeyProcessed += new BeforeShortcutKeyProcessedEventHandler(toolbarsManager_BeforeShortcutKeyProcessed);
            toolbarsManager.BeforeToolDropdown += new BeforeToolDropdownEventHandler(toolbarsManager_BeforeToolDropdown);
            toolbarsManager.ToolClick += new ToolClickEventHandler(toolbar_ToolClick);
            // 
            // _WebBrowserPreviewControl_Toolbars_Dock_Area_Right
            // 
            _WebBrowserPreviewControl_Toolbars_Dock_Area_Right.AccessibleRole = AccessibleRole.Grouping;
            _WebBrowserPreviewControl_Toolbars_Dock_Area_Right.BackColor = SystemColors.Control;
            _WebBrowserPreviewControl_Toolbars_Dock_Area_Right.DockedPosition = DockedPosition.Right;
            _WebBrowserPreviewControl_Toolbars_Dock_Area_Right.ForeColor = SystemColors.ControlText;
            _WebBrowserPreviewControl_Toolbars_Dock_Area_Right.Location = new Point(803, 27);
            _WebBrowserPreviewControl_Toolbars_Dock_Area_Right.Name = "_WebBrowserPreviewControl_Toolbars_Dock_Area_Right";
            _WebBrowserPreviewControl_Toolbars_Dock_Area_Right.Size = new Size(0, 449);
            _WebBrowserPreviewControl_Toolbars_Dock_Area_Right.ToolbarsManager = toolbarsManager;
            // 
            // _WebBrowserPreviewControl_Toolbars_Dock_Area_Top
            // 
            _WebBrowserPreviewControl_Toolbars_Dock_Area_Top.AccessibleRole = AccessibleRole.Grouping;
            _WebBrowserPreviewControl_Toolbars_Dock_Area_Top.BackColor = SystemColors.Control;
            _WebBrowserPreviewControl_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
            _WebBrowserPreviewControl_Toolbars_Dock_Area_Top.ForeColor = SystemColors.ControlText;
            _WebBrowserPreviewControl_Toolbars_Dock_Area_Top.Location = new Point(0, 0);
            _WebBrowserPreviewControl_Toolbars_Dock_Area_Top.Name = "_WebBrowserPreviewControl_Toolbars_Dock_Area_Top";
            _WebBrowserPreviewControl_Toolbars_Dock_Area_Top.Size = new Size(803, 27);
            _WebBrowserPreviewControl_Toolbars_Dock_Area_Top.ToolbarsManager = toolbarsManager;
            // 
            // _WebBrowserPreviewControl_Toolbars_Dock_Area_Bottom
            // 
            _WebBrowserPreviewControl_Toolbars_Dock_Area_Bottom.AccessibleRole = AccessibleRole.Grouping;
            _WebBrowserPreviewControl_Toolbars_Dock_Area_Bottom.BackColor = SystemColors.Control;
            _WebBrowserPreviewControl_Toolbars_Dock_Area_Bottom.DockedPosition = DockedPosition.Bottom;
            _WebBrowserPreviewControl_Toolbars_Dock_Area_Bottom.ForeColor = SystemColors.ControlText;
            _WebBrowserPreviewControl_Toolbars_Dock_Area_Bottom.Location = new Point(0, 476);
            _WebBrowserPreviewControl_Toolbars_Dock_Area_Bottom.Name = "_WebBrowserPreviewControl_Toolbars_Dock_Area_Bottom";
            _WebBrowserPreviewControl_Toolbars_Dock_Area_Bottom.Size = new Size(803, 0);
            _WebBrowserPreviewControl_Toolbars_Dock_Area_Bottom.ToolbarsManager = toolbarsManager;
            // 
            // statusBar
            // 
            statusBar.BorderStylePanel = UIElementBorderStyle.None;
        }
    }
}
