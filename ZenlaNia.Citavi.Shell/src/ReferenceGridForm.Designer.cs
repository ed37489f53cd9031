using System.ComponentModel;

namespace ZenlaNia.Citavi.Shell
{
	public sealed partial class ReferenceGridForm
	{
		[System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.UltraWinToolbars.OptionSet optionSet1 = new Infragistics.Win.UltraWinToolbars.OptionSet("ColorScheme");
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("MainMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("EditMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool3 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ViewMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool4 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ReferencesMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool5 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ListsMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool6 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("WindowMenu");
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar2 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Standard");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ViewColumns");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ViewGroups");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool(DeleteKey);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("LookupFullText");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Search");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool7 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("PrintMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ReferencesExportToExcel");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool8 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ExportUpdateExcel");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool9 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("CitationPlaceholderMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ViewRefresh");
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar3 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Popups");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool10 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ContextMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool11 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool12 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ExportReferencesMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ReferencesExportToExcel");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool13 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("PrintMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool14 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("EditMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool(PasteKey);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool(DeleteKey);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool(SelectAllKey);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool(AllowUpdateKey);
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool15 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Label2Menu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool16 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Label1Menu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool17 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ViewMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ViewColumns");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ViewGroups");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewGroupByBox", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ViewGroupsExpandAll");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool19 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ViewGroupsCollapseAll");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool20 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ViewRefresh");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool18 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ReferencesMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool21 = new Infragistics.Win.UltraWinToolbars.ButtonTool("LookupFullText");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool22 = new Infragistics.Win.UltraWinToolbars.ButtonTool("OpenUrlLink");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool23 = new Infragistics.Win.UltraWinToolbars.ButtonTool(ShowReferenceTypeSelectionDialogKey);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool24 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Search");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool19 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ReferencesFilterMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool25 = new Infragistics.Win.UltraWinToolbars.ButtonTool(DuplicateKey);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool26 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FilterDuplicates");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool20 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("BatchModifyMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool27 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CopyOrMoveReferencesToProject");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool28 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ReferencesExportToExcel");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool29 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExportReferences");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool30 = new Infragistics.Win.UltraWinToolbars.ButtonTool(DeleteKey);
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool31 = new Infragistics.Win.UltraWinToolbars.ButtonTool(SetLabel1Key);
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool32 = new Infragistics.Win.UltraWinToolbars.ButtonTool(RemoveLabel1Key);
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool33 = new Infragistics.Win.UltraWinToolbars.ButtonTool(SetLabel2Key);
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool34 = new Infragistics.Win.UltraWinToolbars.ButtonTool(RemoveLabel2Key);
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool35 = new Infragistics.Win.UltraWinToolbars.ButtonTool(SelectAllKey);
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool21 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ContextMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool22 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("CitationPlaceholderMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool36 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool23 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ReferencesFilterMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool37 = new Infragistics.Win.UltraWinToolbars.ButtonTool(DeleteKey);
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool24 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("BatchModifyMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool38 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ReferencesExportToExcel");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool39 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ViewColumns");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool40 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ViewColumns");
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool41 = new Infragistics.Win.UltraWinToolbars.ButtonTool(RemoveAllLabels1Key);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool42 = new Infragistics.Win.UltraWinToolbars.ButtonTool(RemoveAllLabels2Key);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool43 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ReferencesDuplicate");
			Infragistics.Win.UltraWinToolbars.ListTool listTool1 = new Infragistics.Win.UltraWinToolbars.ListTool("WindowList");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool25 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("WindowMenu");
			Infragistics.Win.UltraWinToolbars.ListTool listTool2 = new Infragistics.Win.UltraWinToolbars.ListTool("WindowList");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool44 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ReferencesExportToExcel");
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool26 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Label1Menu");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool45 = new Infragistics.Win.UltraWinToolbars.ButtonTool(SetLabel1Key);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool46 = new Infragistics.Win.UltraWinToolbars.ButtonTool(RemoveLabel1Key);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool47 = new Infragistics.Win.UltraWinToolbars.ButtonTool(RemoveAllLabels1Key);
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool27 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Label2Menu");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool48 = new Infragistics.Win.UltraWinToolbars.ButtonTool(SetLabel2Key);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool49 = new Infragistics.Win.UltraWinToolbars.ButtonTool(RemoveLabel2Key);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool50 = new Infragistics.Win.UltraWinToolbars.ButtonTool(RemoveAllLabels2Key);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool51 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FilterDuplicates");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool52 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowDuplicateSettingsDialog");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool53 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Search");
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool54 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CopyOrMoveReferencesToProject");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool55 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool56 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool57 = new Infragistics.Win.UltraWinToolbars.ButtonTool(DuplicateKey);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool58 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowLibraryList");
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool59 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowPersonList");
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool60 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowSeriesTitleList");
			Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool61 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowKeywordList");
			Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool62 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowPublisherList");
			Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool63 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowPeriodicalList");
			Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool28 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ListsMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool64 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowCategoryList");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool65 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowKeywordList");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool66 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowGroupList");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool67 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowPersonList");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool68 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowPeriodicalList");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool69 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowPublisherList");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool70 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowLibraryList");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool71 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowSeriesTitleList");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool72 = new Infragistics.Win.UltraWinToolbars.ButtonTool("OpenUrlLink");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool73 = new Infragistics.Win.UltraWinToolbars.ButtonTool(BatchApplyKeywordsKey);
			Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool74 = new Infragistics.Win.UltraWinToolbars.ButtonTool(BatchAssignCategoriesKey);
			Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool29 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("BatchModifyMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool75 = new Infragistics.Win.UltraWinToolbars.ButtonTool(BatchAssignCategoriesKey);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool76 = new Infragistics.Win.UltraWinToolbars.ButtonTool(BatchRemoveCategoriesKey);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool77 = new Infragistics.Win.UltraWinToolbars.ButtonTool(BatchApplyKeywordsKey);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool78 = new Infragistics.Win.UltraWinToolbars.ButtonTool(BatchRemoveKeywordsKey);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool79 = new Infragistics.Win.UltraWinToolbars.ButtonTool(BatchApplyGroupsKey);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool80 = new Infragistics.Win.UltraWinToolbars.ButtonTool(BatchRemoveGroupsKey);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool81 = new Infragistics.Win.UltraWinToolbars.ButtonTool(BatchAddTaskKey);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool82 = new Infragistics.Win.UltraWinToolbars.ButtonTool(BatchAddPrivateCollectionLocationKey);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool83 = new Infragistics.Win.UltraWinToolbars.ButtonTool(BatchAddTaskKey);
			Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool84 = new Infragistics.Win.UltraWinToolbars.ButtonTool(PasteKey);
			Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool85 = new Infragistics.Win.UltraWinToolbars.ButtonTool(BatchRemoveCategoriesKey);
			Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool86 = new Infragistics.Win.UltraWinToolbars.ButtonTool(BatchRemoveKeywordsKey);
			Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewGroupByBox", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool87 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ViewRefresh");
			Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool88 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ViewGroups");
			Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool89 = new Infragistics.Win.UltraWinToolbars.ButtonTool(BatchAddPrivateCollectionLocationKey);
			Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool90 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ViewGroupsExpandAll");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool91 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ViewGroupsCollapseAll");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool30 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ReferencesFilterMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool92 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FilterBySelectedReferences");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool93 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RemoveSelectedReferencesFromFilter");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool94 = new Infragistics.Win.UltraWinToolbars.ButtonTool("InvertFilter");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool95 = new Infragistics.Win.UltraWinToolbars.ButtonTool(ClearFilterKey);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool96 = new Infragistics.Win.UltraWinToolbars.ButtonTool(ClearFilterKey);
			Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool97 = new Infragistics.Win.UltraWinToolbars.ButtonTool("InvertFilter");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool98 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RemoveSelectedReferencesFromFilter");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool99 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FilterBySelectedReferences");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool100 = new Infragistics.Win.UltraWinToolbars.ButtonTool(ShowReferenceTypeSelectionDialogKey);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool101 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowCategoryList");
			Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool31 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ExportReferencesMenu");
			Infragistics.Win.UltraWinToolbars.ListTool listTool3 = new Infragistics.Win.UltraWinToolbars.ListTool("SavedExportDataExchangePropertyList");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool102 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExportReferences");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool103 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CustomizeSavedExportDataExchangeProperties");
			Infragistics.Win.UltraWinToolbars.ListTool listTool4 = new Infragistics.Win.UltraWinToolbars.ListTool("SavedExportDataExchangePropertyList");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool104 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CustomizeSavedExportDataExchangeProperties");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool3 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ColumnTitle", "");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool32 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool(ColumnsMenuKey);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool105 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HideColumn");
			Infragistics.Win.UltraWinToolbars.LabelTool labelTool1 = new Infragistics.Win.UltraWinToolbars.LabelTool("ShowHideCommonColumns");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool4 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ColumnReferenceType", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool5 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ColumnShortTitle", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool6 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ColumnAuthorsOrEditorsOrOrganizations", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool7 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ColumnDate", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool8 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ColumnTitle", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool9 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ColumnSubtitle", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool10 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ColumnPeriodical", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool11 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ColumnVolume", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool12 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ColumnNumber", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool13 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ColumnPageRange", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool14 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ColumnDoi", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool15 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ColumnOnlineAddress", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool16 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ColumnEdition", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool17 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ColumnPlaceOfPublication", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool18 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ColumnPublishers", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool19 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ColumnIsbn", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool20 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ColumnLocations", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool21 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ColumnPrice", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool22 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ColumnRating", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool23 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ColumnModifiedBy", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool24 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ColumnModifiedOn", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool106 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ViewColumns");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool25 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ColumnShortTitle", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool26 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ColumnAuthorsOrEditorsOrOrganizations", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool27 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("YearResolved", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool28 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ColumnSubtitle", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool29 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ColumnReferenceType", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool30 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ColumnEdition", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool31 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ColumnPlaceOfPublication", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool32 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ColumnPublishers", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool33 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ColumnIsbn", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool34 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ColumnPeriodical", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool35 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ColumnDoi", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool36 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ColumnVolume", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool37 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ColumnNumber", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool38 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ColumnDate", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool39 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ColumnPageRange", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool40 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ColumnOnlineAddress", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool41 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ColumnRating", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool42 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ColumnPrice", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool43 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ColumnLocations", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool44 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ColumnModifiedBy", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool107 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HideColumn");
			Infragistics.Win.UltraWinToolbars.LabelTool labelTool2 = new Infragistics.Win.UltraWinToolbars.LabelTool("ShowHideCommonColumns");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool108 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PrintTable");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool45 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ColumnModifiedOn", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool109 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
			Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool110 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
			Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool111 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PrintSpecial");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool112 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PrintToFile");
			Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool113 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PrintToFileSpecial");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool33 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("PrintMenu");
			Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool114 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool115 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PrintSpecial");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool116 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PrintTable");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool117 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PrintToFile");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool118 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PrintToFileSpecial");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool119 = new Infragistics.Win.UltraWinToolbars.ButtonTool(AllowUpdateKey);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool120 = new Infragistics.Win.UltraWinToolbars.ButtonTool("QuickSearch");
			Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool121 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool122 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowGroupList");
			Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool123 = new Infragistics.Win.UltraWinToolbars.ButtonTool(BatchApplyGroupsKey);
			Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool124 = new Infragistics.Win.UltraWinToolbars.ButtonTool(BatchRemoveGroupsKey);
			Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool125 = new Infragistics.Win.UltraWinToolbars.ButtonTool("LookupFullText");
			Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool34 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("CitationPlaceholderMenu");
			Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool126 = new Infragistics.Win.UltraWinToolbars.ButtonTool(CopyPlaceholderKey);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool127 = new Infragistics.Win.UltraWinToolbars.ButtonTool("InsertPlaceholder");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool128 = new Infragistics.Win.UltraWinToolbars.ButtonTool("InsertPlaceholderAsFootnote");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool129 = new Infragistics.Win.UltraWinToolbars.ButtonTool("InsertPlaceholder");
			Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool130 = new Infragistics.Win.UltraWinToolbars.ButtonTool("InsertPlaceholderAsFootnote");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool131 = new Infragistics.Win.UltraWinToolbars.ButtonTool(CopyPlaceholderKey);
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool35 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ExportUpdateExcel");
			Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool132 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExportToExcel");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool133 = new Infragistics.Win.UltraWinToolbars.ButtonTool(UpdateFromExcelKey);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool134 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExportToExcel");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool135 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ButtonTool1");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool136 = new Infragistics.Win.UltraWinToolbars.ButtonTool(UpdateFromExcelKey);
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("ReferenceTableDisplayItem", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Abstract");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("AccessDate");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SourceEntityLinks");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Additions");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Affiliation");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ArxivId");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Authors");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("AuthorsOrEditorsOrOrganizations", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("BibTeXKey");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn10 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Categories");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn11 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CitationKey");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn12 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Collaborators");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn13 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Cover");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn14 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CreatedBy");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn15 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CreatedOn");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn16 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CustomField1");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn17 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CustomField2");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn18 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CustomField3");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn19 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CustomField4");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn20 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CustomField5");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn21 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CustomField6");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn22 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CustomField7");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn23 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CustomField8");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn24 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CustomField9");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn25 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Date");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn26 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Date2");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn27 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Doi");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn28 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Edition");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn29 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("EditionNumberResolved");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn30 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Editors");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn31 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Eissn");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn32 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Evaluation");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn33 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GroupByAccessDate");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn34 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GroupByAuthors");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn35 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GroupByAuthorsOrEditorsOrOrganizations");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn36 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GroupByCategories");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn37 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GroupByCollaborators");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn38 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GroupByCover");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn39 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GroupByDate");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn40 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GroupByDate2");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn41 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GroupByEditors");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn42 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GroupByGroups");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn43 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GroupByKeywords");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn44 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GroupByLocations");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn45 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GroupByLocationsElectronic");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn46 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GroupByLocationsInLibrary");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn47 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GroupByLocationsInPrivateCollection");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn48 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GroupByOnlineAddress");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn49 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GroupByOrganizations");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn50 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GroupByOriginalCheckedBy");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn51 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GroupByOriginalPublication");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn52 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GroupByOthersInvolved");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn53 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GroupByPublishers");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn54 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GroupByTasks");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn55 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GroupByTranslators");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn56 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GroupByYear");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn57 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GroupByYearResolved");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn58 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Groups");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn59 = new Infragistics.Win.UltraWinGrid.UltraGridColumn(HasAttachmentKey);
			Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn60 = new Infragistics.Win.UltraWinGrid.UltraGridColumn(HasLabel1Key);
			Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance43 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance44 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn61 = new Infragistics.Win.UltraWinGrid.UltraGridColumn(HasLabel2Key);
			Infragistics.Win.Appearance appearance45 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn62 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ID");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn63 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Isbn");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn64 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ISSN");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn65 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Keywords");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn66 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Language");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn67 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Library");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn68 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Locations");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn69 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("LocationsElectronic");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn70 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("LocationsInLibrary");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn71 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("LocationsInPrivateCollection");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn72 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("LocationsInLibraryCallNumber");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn73 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("LocationsInPrivateCollectionAddress");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn74 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("LocationsInPrivateCollectionCallNumber");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn75 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ModifiedBy");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn76 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ModifiedOn");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn77 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Notes");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn78 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Number");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn79 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NumberOfVolumes");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn80 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("OnlineAddress");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn81 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Organizations");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn82 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("OriginalCheckedBy");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn83 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("OriginalPublication");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn84 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("OthersInvolved");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn85 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("PageCount");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn86 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("PageRange");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn87 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ParallelTitle");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn88 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ParentReference");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn89 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("TargetEntityLinks");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn90 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Periodical");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn91 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("PlaceOfPublication");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn92 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("PmcId");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn93 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Price");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn94 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Publishers");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn95 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("PubMedId");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn96 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Rating");
			Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn97 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ReferenceType");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn98 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SeriesTitle");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn99 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SeriesTitleEditors");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn100 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ShortTitle");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn101 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SourceOfBibliographicInformation");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn102 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SpecificField1");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn103 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SpecificField2");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn104 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SpecificField3");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn105 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SpecificField4");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn106 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SpecificField5");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn107 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SpecificField6");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn108 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SpecificField7");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn109 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("StorageMedium");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn110 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Subtitle");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn111 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("TableOfContents");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn112 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Tasks");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn113 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("TextLinks");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn114 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Title");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn115 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("TitleInOtherLanguages");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn116 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("TitleSupplement");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn117 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("TranslatedTitle");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn118 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Translators");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn119 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("UniformTitle");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn120 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Volume");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn121 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Year");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn122 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("YearResolved");
			Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance51 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance52 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook1 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
			Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel1 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
			Infragistics.Win.Appearance appearance53 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel2 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
			Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel3 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
			Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel4 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
			this.toolbarsManager = new ZenlaNia.Controls.ToolbarsManager(this.components);
			this.redrawPanel = new System.Windows.Forms.Panel();
			this.ReferenceGridForm_Fill_Panel = new System.Windows.Forms.Panel();
			this.mainGrid = new ZenlaNia.Controls.UltraGrid();
			this.gridBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.statusBar = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
			this._redrawPanel_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._redrawPanel_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._redrawPanel_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._redrawPanel_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.gridExcelExporter = new Infragistics.Win.UltraWinGrid.ExcelExport.UltraGridExcelExporter(this.components);
			((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).BeginInit();
			this.redrawPanel.SuspendLayout();
			this.ReferenceGridForm_Fill_Panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.mainGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBar)).BeginInit();
			this.SuspendLayout();
			// 
			// toolbarsManager
			// 
			this.toolbarsManager.DesignerFlags = 1;
			this.toolbarsManager.DockWithinContainer = this.redrawPanel;
			optionSet1.AllowAllUp = false;
			this.toolbarsManager.OptionSets.Add(optionSet1);
			this.toolbarsManager.ShowFullMenusDelay = 500;
			ultraToolbar1.DockedColumn = 0;
			ultraToolbar1.DockedRow = 0;
			ultraToolbar1.IsMainMenuBar = true;
			ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool1,
            popupMenuTool2,
            popupMenuTool3,
            popupMenuTool4,
            popupMenuTool5,
            popupMenuTool6});
			ultraToolbar1.Text = "Menu";
			ultraToolbar2.DockedColumn = 0;
			ultraToolbar2.DockedRow = 1;
			buttonTool1.InstanceProps.IsFirstInGroup = true;
			buttonTool3.InstanceProps.IsFirstInGroup = true;
			buttonTool4.InstanceProps.IsFirstInGroup = true;
			popupMenuTool7.InstanceProps.IsFirstInGroup = true;
			popupMenuTool9.InstanceProps.IsFirstInGroup = true;
			buttonTool7.InstanceProps.IsFirstInGroup = true;
			ultraToolbar2.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool2,
            buttonTool3,
            buttonTool4,
            buttonTool5,
            popupMenuTool7,
            buttonTool6,
            popupMenuTool8,
            popupMenuTool9,
            buttonTool7});
			ultraToolbar2.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
			ultraToolbar2.Text = "Standard";
			ultraToolbar3.DockedColumn = 0;
			ultraToolbar3.DockedRow = 2;
			ultraToolbar3.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool10});
			ultraToolbar3.ShowInToolbarList = false;
			ultraToolbar3.Text = "Kontextmenüs";
			ultraToolbar3.Visible = false;
			this.toolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1,
            ultraToolbar2,
            ultraToolbar3});
			popupMenuTool11.SharedPropsInternal.Caption = "FileMenu";
			popupMenuTool13.InstanceProps.IsFirstInGroup = true;
			buttonTool9.InstanceProps.IsFirstInGroup = true;
			popupMenuTool11.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool12,
            buttonTool8,
            popupMenuTool13,
            buttonTool9});
			popupMenuTool14.SharedPropsInternal.Caption = "EditMenu";
			buttonTool10.InstanceProps.IsFirstInGroup = true;
			buttonTool13.InstanceProps.IsFirstInGroup = true;
			buttonTool15.InstanceProps.IsFirstInGroup = true;
			popupMenuTool15.InstanceProps.IsFirstInGroup = true;
			popupMenuTool14.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool10,
            buttonTool11,
            buttonTool12,
            buttonTool13,
            buttonTool14,
            buttonTool15,
            popupMenuTool15,
            popupMenuTool16});
			popupMenuTool17.SharedPropsInternal.Caption = "ViewMenu";
			buttonTool16.InstanceProps.IsFirstInGroup = true;
			stateButtonTool1.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
			buttonTool20.InstanceProps.IsFirstInGroup = true;
			popupMenuTool17.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool16,
            buttonTool17,
            stateButtonTool1,
            buttonTool18,
            buttonTool19,
            buttonTool20});
			popupMenuTool18.SharedPropsInternal.Caption = "ReferencesMenu";
			buttonTool21.InstanceProps.IsFirstInGroup = true;
			buttonTool23.InstanceProps.IsFirstInGroup = true;
			buttonTool24.InstanceProps.IsFirstInGroup = true;
			buttonTool25.InstanceProps.IsFirstInGroup = true;
			popupMenuTool20.InstanceProps.IsFirstInGroup = true;
			buttonTool27.InstanceProps.IsFirstInGroup = true;
			popupMenuTool18.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool21,
            buttonTool22,
            buttonTool23,
            buttonTool24,
            popupMenuTool19,
            buttonTool25,
            buttonTool26,
            popupMenuTool20,
            buttonTool27,
            buttonTool28});
			buttonTool29.SharedPropsInternal.Caption = "ExportReferences";
			appearance1.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Delete;
			buttonTool30.SharedPropsInternal.AppearancesSmall.Appearance = appearance1;
			buttonTool30.SharedPropsInternal.Caption = DeleteKey;
			buttonTool30.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.Del;
			appearance2.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Label1;
			buttonTool31.SharedPropsInternal.AppearancesSmall.Appearance = appearance2;
			buttonTool31.SharedPropsInternal.Caption = SetLabel1Key;
			buttonTool31.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.Ctrl0;
			appearance3.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Label1White;
			buttonTool32.SharedPropsInternal.AppearancesSmall.Appearance = appearance3;
			buttonTool32.SharedPropsInternal.Caption = RemoveLabel1Key;
			appearance4.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Label2;
			buttonTool33.SharedPropsInternal.AppearancesSmall.Appearance = appearance4;
			buttonTool33.SharedPropsInternal.Caption = SetLabel2Key;
			buttonTool33.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.Ctrl9;
			appearance5.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Label2White;
			buttonTool34.SharedPropsInternal.AppearancesSmall.Appearance = appearance5;
			buttonTool34.SharedPropsInternal.Caption = RemoveLabel2Key;
			buttonTool35.SharedPropsInternal.Caption = SelectAllKey;
			buttonTool35.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
			popupMenuTool21.SharedPropsInternal.Caption = "ContextMenu";
			buttonTool36.InstanceProps.IsFirstInGroup = true;
			popupMenuTool23.InstanceProps.IsFirstInGroup = true;
			buttonTool37.InstanceProps.IsFirstInGroup = true;
			popupMenuTool24.InstanceProps.IsFirstInGroup = true;
			buttonTool38.InstanceProps.IsFirstInGroup = true;
			buttonTool39.InstanceProps.IsFirstInGroup = true;
			popupMenuTool21.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool22,
            buttonTool36,
            popupMenuTool23,
            buttonTool37,
            popupMenuTool24,
            buttonTool38,
            buttonTool39});
			appearance6.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ColumnsAddRemove;
			buttonTool40.SharedPropsInternal.AppearancesSmall.Appearance = appearance6;
			buttonTool40.SharedPropsInternal.Caption = "ViewColumns";
			buttonTool40.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
			buttonTool41.SharedPropsInternal.Caption = RemoveAllLabels1Key;
			buttonTool42.SharedPropsInternal.Caption = RemoveAllLabels2Key;
			buttonTool43.SharedPropsInternal.Caption = "ReferencesDuplicate";
			listTool1.MoreItemsText = "Weitere...";
			listTool1.SharedPropsInternal.Caption = "WindowList";
			popupMenuTool25.SharedPropsInternal.Caption = "WindowMenu";
			popupMenuTool25.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            listTool2});
			appearance7.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Excel;
			buttonTool44.SharedPropsInternal.AppearancesSmall.Appearance = appearance7;
			buttonTool44.SharedPropsInternal.Caption = "ReferencesExportToExcel";
			buttonTool44.SharedPropsInternal.Visible = false;
			popupMenuTool26.SharedPropsInternal.Caption = "Label1Menu";
			popupMenuTool26.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool45,
            buttonTool46,
            buttonTool47});
			popupMenuTool27.SharedPropsInternal.Caption = "Label2Menu";
			buttonTool48.InstanceProps.IsFirstInGroup = true;
			popupMenuTool27.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool48,
            buttonTool49,
            buttonTool50});
			buttonTool51.SharedPropsInternal.Caption = "FilterDuplicates";
			buttonTool52.SharedPropsInternal.Caption = "ShowDuplicateSettingsDialog";
			appearance8.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.SearchMagnifier;
			buttonTool53.SharedPropsInternal.AppearancesSmall.Appearance = appearance8;
			buttonTool53.SharedPropsInternal.Caption = "Search";
			buttonTool53.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
			buttonTool53.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlF;
			buttonTool54.SharedPropsInternal.Caption = "CopyOrMoveReferencesToProject";
			appearance9.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Copy;
			buttonTool55.SharedPropsInternal.AppearancesSmall.Appearance = appearance9;
			buttonTool55.SharedPropsInternal.Caption = "Copy";
			buttonTool55.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			buttonTool56.SharedPropsInternal.Caption = "Close";
			buttonTool57.SharedPropsInternal.Caption = DuplicateKey;
			appearance10.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Library;
			buttonTool58.SharedPropsInternal.AppearancesSmall.Appearance = appearance10;
			buttonTool58.SharedPropsInternal.Caption = "ShowLibraryList";
			appearance11.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Person;
			buttonTool59.SharedPropsInternal.AppearancesSmall.Appearance = appearance11;
			buttonTool59.SharedPropsInternal.Caption = "ShowPersonList";
			appearance12.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.SeriesTitle;
			buttonTool60.SharedPropsInternal.AppearancesSmall.Appearance = appearance12;
			buttonTool60.SharedPropsInternal.Caption = "ShowSeriesTitleList";
			appearance13.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Keyword;
			buttonTool61.SharedPropsInternal.AppearancesSmall.Appearance = appearance13;
			buttonTool61.SharedPropsInternal.Caption = "ShowKeywordList";
			appearance14.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Publisher;
			buttonTool62.SharedPropsInternal.AppearancesSmall.Appearance = appearance14;
			buttonTool62.SharedPropsInternal.Caption = "ShowPublisherList";
			appearance15.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Periodical;
			buttonTool63.SharedPropsInternal.AppearancesSmall.Appearance = appearance15;
			buttonTool63.SharedPropsInternal.Caption = "ShowPeriodicalList";
			popupMenuTool28.SharedPropsInternal.Caption = "ListsMenu";
			buttonTool64.InstanceProps.IsFirstInGroup = true;
			popupMenuTool28.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool64,
            buttonTool65,
            buttonTool66,
            buttonTool67,
            buttonTool68,
            buttonTool69,
            buttonTool70,
            buttonTool71});
			buttonTool72.SharedPropsInternal.Caption = "OpenUrlLink";
			appearance16.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.KeywordAdd;
			buttonTool73.SharedPropsInternal.AppearancesSmall.Appearance = appearance16;
			buttonTool73.SharedPropsInternal.Caption = BatchApplyKeywordsKey;
			appearance17.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.CategoryAdd;
			buttonTool74.SharedPropsInternal.AppearancesSmall.Appearance = appearance17;
			buttonTool74.SharedPropsInternal.Caption = BatchAssignCategoriesKey;
			popupMenuTool29.SharedPropsInternal.Caption = "BatchModifyMenu";
			buttonTool77.InstanceProps.IsFirstInGroup = true;
			buttonTool79.InstanceProps.IsFirstInGroup = true;
			buttonTool81.InstanceProps.IsFirstInGroup = true;
			buttonTool82.InstanceProps.IsFirstInGroup = true;
			popupMenuTool29.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool75,
            buttonTool76,
            buttonTool77,
            buttonTool78,
            buttonTool79,
            buttonTool80,
            buttonTool81,
            buttonTool82});
			appearance18.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ReferenceTaskAdd;
			buttonTool83.SharedPropsInternal.AppearancesSmall.Appearance = appearance18;
			buttonTool83.SharedPropsInternal.Caption = BatchAddTaskKey;
			appearance19.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Paste;
			buttonTool84.SharedPropsInternal.AppearancesSmall.Appearance = appearance19;
			buttonTool84.SharedPropsInternal.Caption = PasteKey;
			buttonTool84.SharedPropsInternal.Enabled = false;
			buttonTool84.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
			appearance20.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.CategoryDelete;
			buttonTool85.SharedPropsInternal.AppearancesSmall.Appearance = appearance20;
			buttonTool85.SharedPropsInternal.Caption = BatchRemoveCategoriesKey;
			appearance21.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.KeywordDelete;
			buttonTool86.SharedPropsInternal.AppearancesSmall.Appearance = appearance21;
			buttonTool86.SharedPropsInternal.Caption = BatchRemoveKeywordsKey;
			stateButtonTool2.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
			stateButtonTool2.SharedPropsInternal.Caption = "ViewGroupByBox";
			appearance22.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Refresh;
			buttonTool87.SharedPropsInternal.AppearancesSmall.Appearance = appearance22;
			buttonTool87.SharedPropsInternal.Caption = "ViewRefresh";
			buttonTool87.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
			buttonTool87.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.F5;
			appearance23.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.GroupBox;
			buttonTool88.SharedPropsInternal.AppearancesSmall.Appearance = appearance23;
			buttonTool88.SharedPropsInternal.Caption = "ViewGroups";
			buttonTool88.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
			appearance24.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.LocationPrivateCollectionAdd;
			buttonTool89.SharedPropsInternal.AppearancesSmall.Appearance = appearance24;
			buttonTool89.SharedPropsInternal.Caption = BatchAddPrivateCollectionLocationKey;
			buttonTool90.SharedPropsInternal.Caption = "ViewGroupsExpandAll";
			buttonTool91.SharedPropsInternal.Caption = "ViewGroupsCollapseAll";
			popupMenuTool30.SharedPropsInternal.Caption = "ReferencesFilterMenu";
			buttonTool92.InstanceProps.IsFirstInGroup = true;
			popupMenuTool30.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool92,
            buttonTool93,
            buttonTool94,
            buttonTool95});
			appearance25.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.CancelSelection;
			buttonTool96.SharedPropsInternal.AppearancesSmall.Appearance = appearance25;
			buttonTool96.SharedPropsInternal.Caption = ClearFilterKey;
			buttonTool97.SharedPropsInternal.Caption = "InvertFilter";
			buttonTool98.SharedPropsInternal.Caption = "RemoveSelectedReferencesFromFilter";
			buttonTool99.SharedPropsInternal.Caption = "FilterBySelectedReferences";
			buttonTool100.SharedPropsInternal.Caption = ShowReferenceTypeSelectionDialogKey;
			buttonTool100.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlR;
			appearance26.Image = Properties.Resources.Category;
			buttonTool101.SharedPropsInternal.AppearancesSmall.Appearance = appearance26;
			buttonTool101.SharedPropsInternal.Caption = "ShowCategoryList";
			popupMenuTool31.DropDownArrowStyle = Infragistics.Win.UltraWinToolbars.DropDownArrowStyle.Segmented;
			popupMenuTool31.SharedPropsInternal.Caption = "ExportReferencesMenu";
			buttonTool103.InstanceProps.IsFirstInGroup = true;
			popupMenuTool31.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            listTool3,
            buttonTool102,
            buttonTool103});
			listTool4.SharedPropsInternal.Caption = "SavedExportDataExchangePropertyList";
			buttonTool104.SharedPropsInternal.Caption = "CustomizeSavedExportDataExchangeProperties";
			stateButtonTool3.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
			stateButtonTool3.SharedPropsInternal.Caption = "ColumnTitle";
			popupMenuTool32.SharedPropsInternal.Caption = ColumnsMenuKey;
			labelTool1.InstanceProps.IsFirstInGroup = true;
			stateButtonTool8.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
			buttonTool106.InstanceProps.IsFirstInGroup = true;
			popupMenuTool32.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool105,
            labelTool1,
            stateButtonTool4,
            stateButtonTool5,
            stateButtonTool6,
            stateButtonTool7,
            stateButtonTool8,
            stateButtonTool9,
            stateButtonTool10,
            stateButtonTool11,
            stateButtonTool12,
            stateButtonTool13,
            stateButtonTool14,
            stateButtonTool15,
            stateButtonTool16,
            stateButtonTool17,
            stateButtonTool18,
            stateButtonTool19,
            stateButtonTool20,
            stateButtonTool21,
            stateButtonTool22,
            stateButtonTool23,
            stateButtonTool24,
            buttonTool106});
			stateButtonTool25.SharedPropsInternal.Caption = "ColumnShortTitle";
			stateButtonTool26.SharedPropsInternal.Caption = "ColumnAuthorsOrEditorsOrOrganizations";
			stateButtonTool27.SharedPropsInternal.Caption = "YearResolved";
			stateButtonTool28.SharedPropsInternal.Caption = "ColumnSubtitle";
			stateButtonTool29.SharedPropsInternal.Caption = "ColumnReferenceType";
			stateButtonTool30.SharedPropsInternal.Caption = "ColumnEdition";
			stateButtonTool31.SharedPropsInternal.Caption = "ColumnPlaceOfPublication";
			stateButtonTool32.SharedPropsInternal.Caption = "ColumnPublishers";
			stateButtonTool33.SharedPropsInternal.Caption = "ColumnIsbn";
			stateButtonTool34.SharedPropsInternal.Caption = "ColumnPeriodical";
			stateButtonTool35.SharedPropsInternal.Caption = "ColumnDoi";
			stateButtonTool36.SharedPropsInternal.Caption = "ColumnVolume";
			stateButtonTool37.SharedPropsInternal.Caption = "ColumnNumber";
			stateButtonTool38.SharedPropsInternal.Caption = "ColumnDate";
			stateButtonTool39.SharedPropsInternal.Caption = "ColumnPageRange";
			stateButtonTool40.SharedPropsInternal.Caption = "ColumnOnlineAddress";
			stateButtonTool41.SharedPropsInternal.Caption = "ColumnRating";
			stateButtonTool42.SharedPropsInternal.Caption = "ColumnPrice";
			stateButtonTool43.SharedPropsInternal.Caption = "ColumnLocations";
			stateButtonTool44.SharedPropsInternal.Caption = "ColumnModifiedBy";
			buttonTool107.SharedPropsInternal.Caption = "HideColumn";
			labelTool2.SharedPropsInternal.Caption = "ShowHideCommonColumns";
			labelTool2.SharedPropsInternal.Enabled = false;
			buttonTool108.SharedPropsInternal.Caption = "PrintTable";
			stateButtonTool45.SharedPropsInternal.Caption = "ColumnModifiedOn";
			appearance27.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Cut;
			buttonTool109.SharedPropsInternal.AppearancesSmall.Appearance = appearance27;
			buttonTool109.SharedPropsInternal.Caption = "Cut";
			buttonTool109.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
			appearance28.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Print;
			buttonTool110.SharedPropsInternal.AppearancesSmall.Appearance = appearance28;
			buttonTool110.SharedPropsInternal.Caption = "Print";
			buttonTool110.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
			buttonTool111.SharedPropsInternal.Caption = "PrintSpecial";
			buttonTool111.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftP;
			appearance29.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.SaveBibliography;
			buttonTool112.SharedPropsInternal.AppearancesSmall.Appearance = appearance29;
			buttonTool112.SharedPropsInternal.Caption = "PrintToFile";
			buttonTool112.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.F12;
			buttonTool113.SharedPropsInternal.Caption = "PrintToFileSpecial";
			buttonTool113.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.ShiftF12;
			appearance30.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Print;
			popupMenuTool33.SharedPropsInternal.AppearancesSmall.Appearance = appearance30;
			popupMenuTool33.SharedPropsInternal.Caption = "PrintMenu";
			popupMenuTool33.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
			buttonTool117.InstanceProps.IsFirstInGroup = true;
			popupMenuTool33.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool114,
            buttonTool115,
            buttonTool116,
            buttonTool117,
            buttonTool118});
			buttonTool119.SharedPropsInternal.Caption = AllowUpdateKey;
			appearance31.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.SearchMagnifier;
			buttonTool120.SharedPropsInternal.AppearancesSmall.Appearance = appearance31;
			buttonTool120.SharedPropsInternal.Caption = "QuickSearch";
			buttonTool121.SharedPropsInternal.Caption = "EditItem";
			appearance32.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.GroupAdd;
			buttonTool122.SharedPropsInternal.AppearancesSmall.Appearance = appearance32;
			buttonTool122.SharedPropsInternal.Caption = "ShowGroupList";
			appearance33.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.GroupAdd;
			buttonTool123.SharedPropsInternal.AppearancesSmall.Appearance = appearance33;
			buttonTool123.SharedPropsInternal.Caption = BatchApplyGroupsKey;
			appearance34.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.GroupDelete;
			buttonTool124.SharedPropsInternal.AppearancesSmall.Appearance = appearance34;
			buttonTool124.SharedPropsInternal.Caption = BatchRemoveGroupsKey;
			appearance35.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.FindFullText;
			buttonTool125.SharedPropsInternal.AppearancesSmall.Appearance = appearance35;
			buttonTool125.SharedPropsInternal.Caption = "LookupFullText";
			buttonTool125.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
			appearance36.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Cite;
			popupMenuTool34.SharedPropsInternal.AppearancesSmall.Appearance = appearance36;
			popupMenuTool34.SharedPropsInternal.Caption = "CitationPlaceholderMenu";
			popupMenuTool34.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
			popupMenuTool34.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool126,
            buttonTool127,
            buttonTool128});
			appearance37.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.InsertPlaceholder;
			buttonTool129.SharedPropsInternal.AppearancesSmall.Appearance = appearance37;
			buttonTool129.SharedPropsInternal.Caption = "InsertPlaceholder";
			buttonTool129.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlW;
			buttonTool130.SharedPropsInternal.Caption = "InsertPlaceholderAsFootnote";
			buttonTool130.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftW;
			buttonTool131.SharedPropsInternal.Caption = CopyPlaceholderKey;
			appearance38.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Excel;
			popupMenuTool35.SharedPropsInternal.AppearancesSmall.Appearance = appearance38;
			popupMenuTool35.SharedPropsInternal.Caption = "ExportUpdateExcel";
			popupMenuTool35.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
			popupMenuTool35.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool132,
            buttonTool133});
			buttonTool134.SharedPropsInternal.Caption = "ExportToExcel";
			buttonTool135.SharedPropsInternal.Caption = "ButtonTool1";
			buttonTool136.SharedPropsInternal.Caption = UpdateFromExcelKey;
			this.toolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool11,
            popupMenuTool14,
            popupMenuTool17,
            popupMenuTool18,
            buttonTool29,
            buttonTool30,
            buttonTool31,
            buttonTool32,
            buttonTool33,
            buttonTool34,
            buttonTool35,
            popupMenuTool21,
            buttonTool40,
            buttonTool41,
            buttonTool42,
            buttonTool43,
            listTool1,
            popupMenuTool25,
            buttonTool44,
            popupMenuTool26,
            popupMenuTool27,
            buttonTool51,
            buttonTool52,
            buttonTool53,
            buttonTool54,
            buttonTool55,
            buttonTool56,
            buttonTool57,
            buttonTool58,
            buttonTool59,
            buttonTool60,
            buttonTool61,
            buttonTool62,
            buttonTool63,
            popupMenuTool28,
            buttonTool72,
            buttonTool73,
            buttonTool74,
            popupMenuTool29,
            buttonTool83,
            buttonTool84,
            buttonTool85,
            buttonTool86,
            stateButtonTool2,
            buttonTool87,
            buttonTool88,
            buttonTool89,
            buttonTool90,
            buttonTool91,
            popupMenuTool30,
            buttonTool96,
            buttonTool97,
            buttonTool98,
            buttonTool99,
            buttonTool100,
            buttonTool101,
            popupMenuTool31,
            listTool4,
            buttonTool104,
            stateButtonTool3,
            popupMenuTool32,
            stateButtonTool25,
            stateButtonTool26,
            stateButtonTool27,
            stateButtonTool28,
            stateButtonTool29,
            stateButtonTool30,
            stateButtonTool31,
            stateButtonTool32,
            stateButtonTool33,
            stateButtonTool34,
            stateButtonTool35,
            stateButtonTool36,
            stateButtonTool37,
            stateButtonTool38,
            stateButtonTool39,
            stateButtonTool40,
            stateButtonTool41,
            stateButtonTool42,
            stateButtonTool43,
            stateButtonTool44,
            buttonTool107,
            labelTool2,
            buttonTool108,
            stateButtonTool45,
            buttonTool109,
            buttonTool110,
            buttonTool111,
            buttonTool112,
            buttonTool113,
            popupMenuTool33,
            buttonTool119,
            buttonTool120,
            buttonTool121,
            buttonTool122,
            buttonTool123,
            buttonTool124,
            buttonTool125,
            popupMenuTool34,
            buttonTool129,
            buttonTool130,
            buttonTool131,
            popupMenuTool35,
            buttonTool134,
            buttonTool135,
            buttonTool136});
			// 
			// redrawPanel
			// 
			this.redrawPanel.Controls.Add(this.ReferenceGridForm_Fill_Panel);
			this.redrawPanel.Controls.Add(this._redrawPanel_Toolbars_Dock_Area_Left);
			this.redrawPanel.Controls.Add(this._redrawPanel_Toolbars_Dock_Area_Right);
			this.redrawPanel.Controls.Add(this._redrawPanel_Toolbars_Dock_Area_Bottom);
			this.redrawPanel.Controls.Add(this._redrawPanel_Toolbars_Dock_Area_Top);
			this.redrawPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.redrawPanel.Location = new System.Drawing.Point(0, 0);
			this.redrawPanel.Name = "redrawPanel";
			this.redrawPanel.Size = new System.Drawing.Size(984, 546);
			this.redrawPanel.TabIndex = 5;
			// 
			// ReferenceGridForm_Fill_Panel
			// 
			this.ReferenceGridForm_Fill_Panel.Controls.Add(this.mainGrid);
			this.ReferenceGridForm_Fill_Panel.Controls.Add(this.statusBar);
			this.ReferenceGridForm_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
			this.ReferenceGridForm_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ReferenceGridForm_Fill_Panel.Location = new System.Drawing.Point(0, 48);
			this.ReferenceGridForm_Fill_Panel.Name = "ReferenceGridForm_Fill_Panel";
			this.ReferenceGridForm_Fill_Panel.Size = new System.Drawing.Size(984, 498);
			this.ReferenceGridForm_Fill_Panel.TabIndex = 0;
			// 
			// mainGrid
			// 
			this.mainGrid.DataSource = this.gridBindingSource;
			ultraGridColumn1.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn1.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn1.Header.VisiblePosition = 0;
			ultraGridColumn1.Hidden = true;
			ultraGridColumn1.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn2.Header.VisiblePosition = 1;
			ultraGridColumn2.Hidden = true;
			ultraGridColumn2.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn3.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn3.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn3.Header.VisiblePosition = 2;
			ultraGridColumn4.Header.VisiblePosition = 3;
			ultraGridColumn4.Hidden = true;
			ultraGridColumn4.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn5.Header.VisiblePosition = 4;
			ultraGridColumn6.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn6.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn6.Header.VisiblePosition = 5;
			ultraGridColumn7.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn7.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn7.Header.VisiblePosition = 6;
			ultraGridColumn7.Hidden = true;
			ultraGridColumn7.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn8.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn8.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn8.Header.VisiblePosition = 9;
			ultraGridColumn8.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn8.Width = 220;
			ultraGridColumn9.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn9.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn9.Header.VisiblePosition = 11;
			ultraGridColumn9.Hidden = true;
			ultraGridColumn9.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn10.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn10.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn10.Header.VisiblePosition = 12;
			ultraGridColumn10.Hidden = true;
			ultraGridColumn10.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn11.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn11.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn11.Header.VisiblePosition = 13;
			ultraGridColumn11.Hidden = true;
			ultraGridColumn11.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn12.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn12.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn12.Header.VisiblePosition = 14;
			ultraGridColumn12.Hidden = true;
			ultraGridColumn12.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn13.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn13.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn13.Header.VisiblePosition = 15;
			ultraGridColumn13.Hidden = true;
			ultraGridColumn13.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn14.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn14.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn14.Header.VisiblePosition = 16;
			ultraGridColumn14.Hidden = true;
			ultraGridColumn14.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn15.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn15.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn15.GroupByMode = Infragistics.Win.UltraWinGrid.GroupByMode.OutlookDate;
			ultraGridColumn15.Header.VisiblePosition = 17;
			ultraGridColumn15.Hidden = true;
			ultraGridColumn15.HiddenWhenGroupBy = Infragistics.Win.DefaultableBoolean.False;
			ultraGridColumn15.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn16.Header.VisiblePosition = 18;
			ultraGridColumn16.Hidden = true;
			ultraGridColumn16.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn17.Header.VisiblePosition = 19;
			ultraGridColumn17.Hidden = true;
			ultraGridColumn17.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn18.Header.VisiblePosition = 20;
			ultraGridColumn18.Hidden = true;
			ultraGridColumn18.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn19.Header.VisiblePosition = 21;
			ultraGridColumn19.Hidden = true;
			ultraGridColumn19.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn20.Header.VisiblePosition = 22;
			ultraGridColumn20.Hidden = true;
			ultraGridColumn20.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn21.Header.VisiblePosition = 23;
			ultraGridColumn21.Hidden = true;
			ultraGridColumn21.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn22.Header.VisiblePosition = 24;
			ultraGridColumn22.Hidden = true;
			ultraGridColumn22.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn23.Header.VisiblePosition = 25;
			ultraGridColumn23.Hidden = true;
			ultraGridColumn23.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn24.Header.VisiblePosition = 26;
			ultraGridColumn24.Hidden = true;
			ultraGridColumn24.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn25.Header.VisiblePosition = 27;
			ultraGridColumn25.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn26.Header.VisiblePosition = 34;
			ultraGridColumn26.Hidden = true;
			ultraGridColumn26.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn27.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn27.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn27.Header.VisiblePosition = 36;
			ultraGridColumn27.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn27.Width = 70;
			ultraGridColumn28.Header.VisiblePosition = 38;
			ultraGridColumn28.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn28.Width = 100;
			ultraGridColumn29.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn29.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn29.Header.VisiblePosition = 39;
			ultraGridColumn29.Hidden = true;
			ultraGridColumn29.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn30.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn30.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn30.Header.VisiblePosition = 40;
			ultraGridColumn30.Hidden = true;
			ultraGridColumn30.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn31.Header.VisiblePosition = 31;
			ultraGridColumn32.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn32.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn32.Header.VisiblePosition = 41;
			ultraGridColumn32.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn33.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn33.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn33.GroupByMode = Infragistics.Win.UltraWinGrid.GroupByMode.OutlookDate;
			ultraGridColumn33.Header.VisiblePosition = 43;
			ultraGridColumn33.Hidden = true;
			ultraGridColumn33.HiddenWhenGroupBy = Infragistics.Win.DefaultableBoolean.False;
			ultraGridColumn33.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn34.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn34.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn34.Header.VisiblePosition = 44;
			ultraGridColumn34.Hidden = true;
			ultraGridColumn34.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn35.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn35.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn35.Header.VisiblePosition = 45;
			ultraGridColumn35.Hidden = true;
			ultraGridColumn35.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn36.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn36.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn36.Header.VisiblePosition = 46;
			ultraGridColumn36.Hidden = true;
			ultraGridColumn36.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn37.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn37.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn37.Header.VisiblePosition = 47;
			ultraGridColumn37.Hidden = true;
			ultraGridColumn37.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn38.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn38.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn38.Header.VisiblePosition = 48;
			ultraGridColumn38.Hidden = true;
			ultraGridColumn38.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn39.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn39.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn39.Header.VisiblePosition = 49;
			ultraGridColumn39.Hidden = true;
			ultraGridColumn39.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn40.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn40.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn40.Header.VisiblePosition = 50;
			ultraGridColumn40.Hidden = true;
			ultraGridColumn40.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn41.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn41.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn41.Header.VisiblePosition = 51;
			ultraGridColumn41.Hidden = true;
			ultraGridColumn41.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn42.Header.VisiblePosition = 42;
			ultraGridColumn43.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn43.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn43.Header.VisiblePosition = 52;
			ultraGridColumn43.Hidden = true;
			ultraGridColumn43.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn44.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn44.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn44.Header.VisiblePosition = 53;
			ultraGridColumn44.Hidden = true;
			ultraGridColumn44.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn45.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn45.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn45.Header.VisiblePosition = 54;
			ultraGridColumn45.Hidden = true;
			ultraGridColumn45.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn46.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn46.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn46.Header.VisiblePosition = 55;
			ultraGridColumn46.Hidden = true;
			ultraGridColumn46.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn47.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn47.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn47.Header.VisiblePosition = 57;
			ultraGridColumn47.Hidden = true;
			ultraGridColumn47.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn48.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn48.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn48.Header.VisiblePosition = 60;
			ultraGridColumn48.Hidden = true;
			ultraGridColumn48.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn49.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn49.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn49.Header.VisiblePosition = 61;
			ultraGridColumn49.Hidden = true;
			ultraGridColumn49.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn50.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn50.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn50.GroupByMode = Infragistics.Win.UltraWinGrid.GroupByMode.OutlookDate;
			ultraGridColumn50.Header.VisiblePosition = 63;
			ultraGridColumn50.Hidden = true;
			ultraGridColumn50.HiddenWhenGroupBy = Infragistics.Win.DefaultableBoolean.False;
			ultraGridColumn50.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn51.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn51.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn51.Header.VisiblePosition = 65;
			ultraGridColumn51.Hidden = true;
			ultraGridColumn51.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn52.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn52.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn52.Header.VisiblePosition = 66;
			ultraGridColumn52.Hidden = true;
			ultraGridColumn52.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn53.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn53.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn53.Header.VisiblePosition = 67;
			ultraGridColumn53.Hidden = true;
			ultraGridColumn53.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn54.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn54.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn54.Header.VisiblePosition = 69;
			ultraGridColumn54.Hidden = true;
			ultraGridColumn54.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn55.Header.VisiblePosition = 56;
			ultraGridColumn55.Hidden = true;
			ultraGridColumn56.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn56.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn56.Header.VisiblePosition = 70;
			ultraGridColumn56.Hidden = true;
			ultraGridColumn56.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn57.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn57.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn57.Header.VisiblePosition = 71;
			ultraGridColumn57.Hidden = true;
			ultraGridColumn57.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn58.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn58.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn58.Header.VisiblePosition = 58;
			ultraGridColumn59.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			appearance39.ImageHAlign = Infragistics.Win.HAlign.Center;
			ultraGridColumn59.CellAppearance = appearance39;
			ultraGridColumn59.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			appearance40.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Attachment;
			appearance40.ImageHAlign = Infragistics.Win.HAlign.Center;
			ultraGridColumn59.GroupByRowAppearance = appearance40;
			appearance41.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Attachment;
			appearance41.ImageHAlign = Infragistics.Win.HAlign.Center;
			ultraGridColumn59.Header.Appearance = appearance41;
			ultraGridColumn59.Header.Caption = "";
			ultraGridColumn59.Header.VisiblePosition = 59;
			ultraGridColumn59.Hidden = true;
			ultraGridColumn59.HiddenWhenGroupBy = Infragistics.Win.DefaultableBoolean.False;
			ultraGridColumn59.LockedWidth = true;
			ultraGridColumn59.MaxWidth = 25;
			ultraGridColumn59.MinWidth = 25;
			ultraGridColumn59.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn59.Width = 35;
			ultraGridColumn60.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			appearance42.ImageHAlign = Infragistics.Win.HAlign.Center;
			ultraGridColumn60.CellAppearance = appearance42;
			ultraGridColumn60.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			appearance43.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Label1;
			appearance43.ImageHAlign = Infragistics.Win.HAlign.Center;
			ultraGridColumn60.GroupByRowAppearance = appearance43;
			appearance44.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Label1;
			appearance44.ImageHAlign = Infragistics.Win.HAlign.Center;
			ultraGridColumn60.Header.Appearance = appearance44;
			ultraGridColumn60.Header.Caption = "";
			ultraGridColumn60.Header.VisiblePosition = 72;
			ultraGridColumn60.Hidden = true;
			ultraGridColumn60.HiddenWhenGroupBy = Infragistics.Win.DefaultableBoolean.False;
			ultraGridColumn60.LockedWidth = true;
			ultraGridColumn60.MaxWidth = 25;
			ultraGridColumn60.MinWidth = 25;
			ultraGridColumn60.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn61.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			appearance45.ImageHAlign = Infragistics.Win.HAlign.Center;
			ultraGridColumn61.CellAppearance = appearance45;
			ultraGridColumn61.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			appearance46.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Label2;
			appearance46.ImageHAlign = Infragistics.Win.HAlign.Center;
			ultraGridColumn61.GroupByRowAppearance = appearance46;
			appearance47.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Label2;
			appearance47.ImageHAlign = Infragistics.Win.HAlign.Center;
			ultraGridColumn61.Header.Appearance = appearance47;
			ultraGridColumn61.Header.Caption = "";
			ultraGridColumn61.Header.VisiblePosition = 73;
			ultraGridColumn61.Hidden = true;
			ultraGridColumn61.HiddenWhenGroupBy = Infragistics.Win.DefaultableBoolean.False;
			ultraGridColumn61.LockedWidth = true;
			ultraGridColumn61.MaxWidth = 25;
			ultraGridColumn61.MinWidth = 25;
			ultraGridColumn61.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn62.Header.VisiblePosition = 62;
			ultraGridColumn63.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn63.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn63.Header.VisiblePosition = 79;
			ultraGridColumn63.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn63.Width = 120;
			ultraGridColumn64.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn64.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn64.Header.VisiblePosition = 64;
			ultraGridColumn65.Header.VisiblePosition = 80;
			ultraGridColumn65.Hidden = true;
			ultraGridColumn65.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn66.Header.VisiblePosition = 81;
			ultraGridColumn66.Hidden = true;
			ultraGridColumn66.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn67.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn67.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn67.Header.VisiblePosition = 68;
			ultraGridColumn68.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn68.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn68.Header.VisiblePosition = 82;
			ultraGridColumn68.HiddenWhenGroupBy = Infragistics.Win.DefaultableBoolean.False;
			ultraGridColumn68.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn68.Width = 200;
			ultraGridColumn69.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn69.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn69.Header.VisiblePosition = 83;
			ultraGridColumn69.Hidden = true;
			ultraGridColumn69.HiddenWhenGroupBy = Infragistics.Win.DefaultableBoolean.False;
			ultraGridColumn69.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn70.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn70.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn70.Header.VisiblePosition = 84;
			ultraGridColumn70.Hidden = true;
			ultraGridColumn70.HiddenWhenGroupBy = Infragistics.Win.DefaultableBoolean.False;
			ultraGridColumn70.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn71.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn71.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn71.Header.VisiblePosition = 85;
			ultraGridColumn71.Hidden = true;
			ultraGridColumn71.HiddenWhenGroupBy = Infragistics.Win.DefaultableBoolean.False;
			ultraGridColumn71.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn72.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn72.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn72.Header.VisiblePosition = 74;
			ultraGridColumn73.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn73.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn73.Header.VisiblePosition = 75;
			ultraGridColumn74.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn74.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn74.Header.VisiblePosition = 77;
			ultraGridColumn75.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn75.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn75.Header.VisiblePosition = 88;
			ultraGridColumn75.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn75.Width = 100;
			ultraGridColumn76.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn76.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn76.GroupByMode = Infragistics.Win.UltraWinGrid.GroupByMode.OutlookDate;
			ultraGridColumn76.Header.VisiblePosition = 89;
			ultraGridColumn76.HiddenWhenGroupBy = Infragistics.Win.DefaultableBoolean.False;
			ultraGridColumn76.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn76.Width = 100;
			ultraGridColumn77.Header.VisiblePosition = 90;
			ultraGridColumn77.Hidden = true;
			ultraGridColumn77.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn78.Header.VisiblePosition = 33;
			ultraGridColumn78.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn78.Width = 50;
			ultraGridColumn79.Header.VisiblePosition = 91;
			ultraGridColumn79.Hidden = true;
			ultraGridColumn79.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn80.Header.VisiblePosition = 37;
			ultraGridColumn80.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn80.Width = 150;
			ultraGridColumn81.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn81.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn81.Header.VisiblePosition = 92;
			ultraGridColumn81.Hidden = true;
			ultraGridColumn81.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn82.Header.VisiblePosition = 94;
			ultraGridColumn82.Hidden = true;
			ultraGridColumn82.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn83.Header.VisiblePosition = 96;
			ultraGridColumn83.Hidden = true;
			ultraGridColumn83.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn84.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn84.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn84.Header.VisiblePosition = 97;
			ultraGridColumn84.Hidden = true;
			ultraGridColumn84.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn85.Header.VisiblePosition = 98;
			ultraGridColumn85.Hidden = true;
			ultraGridColumn85.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn86.Header.VisiblePosition = 35;
			ultraGridColumn86.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn86.Width = 50;
			ultraGridColumn87.Header.VisiblePosition = 99;
			ultraGridColumn87.Hidden = true;
			ultraGridColumn87.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn88.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn88.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn88.Header.VisiblePosition = 100;
			ultraGridColumn88.Hidden = true;
			ultraGridColumn88.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn89.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn89.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn89.Header.VisiblePosition = 95;
			ultraGridColumn90.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn90.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn90.Header.VisiblePosition = 30;
			ultraGridColumn90.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn90.Width = 60;
			ultraGridColumn91.Header.VisiblePosition = 76;
			ultraGridColumn91.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn91.Width = 120;
			ultraGridColumn92.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn92.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn92.Header.VisiblePosition = 93;
			ultraGridColumn93.Header.VisiblePosition = 86;
			ultraGridColumn93.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn93.Width = 90;
			ultraGridColumn94.Header.VisiblePosition = 78;
			ultraGridColumn94.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn94.Width = 210;
			ultraGridColumn95.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn95.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn95.Header.VisiblePosition = 101;
			ultraGridColumn95.Hidden = true;
			ultraGridColumn95.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn96.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			appearance48.ImageHAlign = Infragistics.Win.HAlign.Center;
			ultraGridColumn96.CellAppearance = appearance48;
			ultraGridColumn96.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			appearance49.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.RatingOneStar12px;
			appearance49.ImageHAlign = Infragistics.Win.HAlign.Left;
			ultraGridColumn96.Header.Appearance = appearance49;
			ultraGridColumn96.Header.Caption = "";
			ultraGridColumn96.Header.VisiblePosition = 87;
			ultraGridColumn96.HiddenWhenGroupBy = Infragistics.Win.DefaultableBoolean.False;
			ultraGridColumn96.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn96.Width = 90;
			ultraGridColumn97.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn97.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn97.Header.VisiblePosition = 7;
			ultraGridColumn97.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn97.Width = 130;
			ultraGridColumn98.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn98.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn98.Header.VisiblePosition = 102;
			ultraGridColumn98.Hidden = true;
			ultraGridColumn98.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn99.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn99.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn99.Header.VisiblePosition = 103;
			ultraGridColumn99.Hidden = true;
			ultraGridColumn99.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn100.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn100.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn100.Header.VisiblePosition = 8;
			ultraGridColumn100.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn100.Width = 340;
			ultraGridColumn101.Header.VisiblePosition = 104;
			ultraGridColumn101.Hidden = true;
			ultraGridColumn101.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn102.Header.VisiblePosition = 105;
			ultraGridColumn102.Hidden = true;
			ultraGridColumn102.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn103.Header.VisiblePosition = 106;
			ultraGridColumn103.Hidden = true;
			ultraGridColumn103.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn104.Header.VisiblePosition = 107;
			ultraGridColumn104.Hidden = true;
			ultraGridColumn104.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn105.Header.VisiblePosition = 108;
			ultraGridColumn105.Hidden = true;
			ultraGridColumn105.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn106.Header.VisiblePosition = 109;
			ultraGridColumn106.Hidden = true;
			ultraGridColumn106.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn107.Header.VisiblePosition = 110;
			ultraGridColumn107.Hidden = true;
			ultraGridColumn107.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn108.Header.VisiblePosition = 111;
			ultraGridColumn108.Hidden = true;
			ultraGridColumn108.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn109.Header.VisiblePosition = 112;
			ultraGridColumn109.Hidden = true;
			ultraGridColumn109.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn110.Header.VisiblePosition = 29;
			ultraGridColumn110.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn110.Width = 200;
			ultraGridColumn111.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn111.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn111.Header.VisiblePosition = 113;
			ultraGridColumn111.Hidden = true;
			ultraGridColumn111.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn112.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn112.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn112.Header.VisiblePosition = 114;
			ultraGridColumn112.Hidden = true;
			ultraGridColumn112.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn113.Header.VisiblePosition = 115;
			ultraGridColumn113.Hidden = true;
			ultraGridColumn113.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn114.Header.VisiblePosition = 28;
			ultraGridColumn114.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn114.Width = 280;
			ultraGridColumn115.Header.VisiblePosition = 116;
			ultraGridColumn115.Hidden = true;
			ultraGridColumn115.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn116.Header.VisiblePosition = 117;
			ultraGridColumn116.Hidden = true;
			ultraGridColumn116.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn117.Header.VisiblePosition = 118;
			ultraGridColumn117.Hidden = true;
			ultraGridColumn117.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn118.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn118.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn118.Header.VisiblePosition = 119;
			ultraGridColumn119.Header.VisiblePosition = 120;
			ultraGridColumn119.Hidden = true;
			ultraGridColumn119.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn120.Header.VisiblePosition = 32;
			ultraGridColumn120.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn120.Width = 50;
			ultraGridColumn121.Header.VisiblePosition = 121;
			ultraGridColumn121.Hidden = true;
			ultraGridColumn121.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn122.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn122.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn122.Header.VisiblePosition = 10;
			ultraGridColumn122.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn122.Width = 80;
			ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn5,
            ultraGridColumn6,
            ultraGridColumn7,
            ultraGridColumn8,
            ultraGridColumn9,
            ultraGridColumn10,
            ultraGridColumn11,
            ultraGridColumn12,
            ultraGridColumn13,
            ultraGridColumn14,
            ultraGridColumn15,
            ultraGridColumn16,
            ultraGridColumn17,
            ultraGridColumn18,
            ultraGridColumn19,
            ultraGridColumn20,
            ultraGridColumn21,
            ultraGridColumn22,
            ultraGridColumn23,
            ultraGridColumn24,
            ultraGridColumn25,
            ultraGridColumn26,
            ultraGridColumn27,
            ultraGridColumn28,
            ultraGridColumn29,
            ultraGridColumn30,
            ultraGridColumn31,
            ultraGridColumn32,
            ultraGridColumn33,
            ultraGridColumn34,
            ultraGridColumn35,
            ultraGridColumn36,
            ultraGridColumn37,
            ultraGridColumn38,
            ultraGridColumn39,
            ultraGridColumn40,
            ultraGridColumn41,
            ultraGridColumn42,
            ultraGridColumn43,
            ultraGridColumn44,
            ultraGridColumn45,
            ultraGridColumn46,
            ultraGridColumn47,
            ultraGridColumn48,
            ultraGridColumn49,
            ultraGridColumn50,
            ultraGridColumn51,
            ultraGridColumn52,
            ultraGridColumn53,
            ultraGridColumn54,
            ultraGridColumn55,
            ultraGridColumn56,
            ultraGridColumn57,
            ultraGridColumn58,
            ultraGridColumn59,
            ultraGridColumn60,
            ultraGridColumn61,
            ultraGridColumn62,
            ultraGridColumn63,
            ultraGridColumn64,
            ultraGridColumn65,
            ultraGridColumn66,
            ultraGridColumn67,
            ultraGridColumn68,
            ultraGridColumn69,
            ultraGridColumn70,
            ultraGridColumn71,
            ultraGridColumn72,
            ultraGridColumn73,
            ultraGridColumn74,
            ultraGridColumn75,
            ultraGridColumn76,
            ultraGridColumn77,
            ultraGridColumn78,
            ultraGridColumn79,
            ultraGridColumn80,
            ultraGridColumn81,
            ultraGridColumn82,
            ultraGridColumn83,
            ultraGridColumn84,
            ultraGridColumn85,
            ultraGridColumn86,
            ultraGridColumn87,
            ultraGridColumn88,
            ultraGridColumn89,
            ultraGridColumn90,
            ultraGridColumn91,
            ultraGridColumn92,
            ultraGridColumn93,
            ultraGridColumn94,
            ultraGridColumn95,
            ultraGridColumn96,
            ultraGridColumn97,
            ultraGridColumn98,
            ultraGridColumn99,
            ultraGridColumn100,
            ultraGridColumn101,
            ultraGridColumn102,
            ultraGridColumn103,
            ultraGridColumn104,
            ultraGridColumn105,
            ultraGridColumn106,
            ultraGridColumn107,
            ultraGridColumn108,
            ultraGridColumn109,
            ultraGridColumn110,
            ultraGridColumn111,
            ultraGridColumn112,
            ultraGridColumn113,
            ultraGridColumn114,
            ultraGridColumn115,
            ultraGridColumn116,
            ultraGridColumn117,
            ultraGridColumn118,
            ultraGridColumn119,
            ultraGridColumn120,
            ultraGridColumn121,
            ultraGridColumn122});
			this.mainGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
			this.mainGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			this.mainGrid.DisplayLayout.GroupByBox.Hidden = true;
			this.mainGrid.DisplayLayout.GroupByBox.Prompt = "Ziehen Sie eine Spaltenüberschrift hierhin, um nach ihr zu gruppieren";
			this.mainGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
			this.mainGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			this.mainGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			appearance50.BackColor = System.Drawing.Color.White;
			appearance50.ForeColor = System.Drawing.Color.Black;
			this.mainGrid.DisplayLayout.Override.EditCellAppearance = appearance50;
			this.mainGrid.DisplayLayout.Override.GroupByColumnsHidden = Infragistics.Win.DefaultableBoolean.True;
			this.mainGrid.DisplayLayout.Override.GroupByRowDescriptionMask = "[value]";
			this.mainGrid.DisplayLayout.Override.GroupByRowSpacingBefore = 10;
			appearance51.TextHAlignAsString = "Left";
			appearance51.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
			this.mainGrid.DisplayLayout.Override.HeaderAppearance = appearance51;
			this.mainGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
			appearance52.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
			this.mainGrid.DisplayLayout.Override.RowAlternateAppearance = appearance52;
			this.mainGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this.mainGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFixed;
			this.mainGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
			scrollBarLook1.ShowMinMaxButtons = Infragistics.Win.DefaultableBoolean.True;
			this.mainGrid.DisplayLayout.ScrollBarLook = scrollBarLook1;
			this.mainGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
			this.mainGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
			this.mainGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
			this.mainGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainGrid.Location = new System.Drawing.Point(0, 0);
			this.mainGrid.Name = "mainGrid";
			this.mainGrid.ShowAlternateRowBackColors = true;
			this.mainGrid.Size = new System.Drawing.Size(984, 475);
			this.mainGrid.TabIndex = 8;
			this.mainGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.mainGrid_InitializeLayout);
			this.mainGrid.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.mainGrid_DoubleClickRow);
			this.mainGrid.BeforeSortChange += new Infragistics.Win.UltraWinGrid.BeforeSortChangeEventHandler(this.mainGrid_BeforeSortChange);
			this.mainGrid.AfterSortChange += new Infragistics.Win.UltraWinGrid.BandEventHandler(this.mainGrid_AfterSortChange);
			this.mainGrid.BeforeColPosChanged += new Infragistics.Win.UltraWinGrid.BeforeColPosChangedEventHandler(this.mainGrid_BeforeColPosChanged);
			this.mainGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.mainGrid_MouseDown);
			this.mainGrid.MouseUp += new System.Windows.Forms.MouseEventHandler(this.mainGrid_MouseUp);
			// 
			// gridBindingSource
			// 
			this.gridBindingSource.DataSource = typeof(ReferenceTableDisplayCollection);
			// 
			// statusBar
			// 
			this.statusBar.Location = new System.Drawing.Point(0, 475);
			this.statusBar.Name = "statusBar";
			appearance53.TextHAlignAsString = "Center";
			ultraStatusPanel1.Appearance = appearance53;
			ultraStatusPanel1.Key = ClearFilterKey;
			ultraStatusPanel1.Padding = new System.Drawing.Size(5, 0);
			ultraStatusPanel1.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Automatic;
			ultraStatusPanel1.Style = Infragistics.Win.UltraWinStatusBar.PanelStyle.Button;
			ultraStatusPanel1.Text = "Auswahl aufheben";
			ultraStatusPanel1.Width = 140;
			ultraStatusPanel2.Key = "NumberOfReferencesAll";
			ultraStatusPanel2.Padding = new System.Drawing.Size(5, 0);
			ultraStatusPanel2.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Automatic;
			ultraStatusPanel3.Key = "NumberOfReferencesFiltered";
			ultraStatusPanel3.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Automatic;
			ultraStatusPanel4.Key = "NumberOfReferencesSelected";
			ultraStatusPanel4.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Automatic;
			this.statusBar.Panels.AddRange(new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel[] {
            ultraStatusPanel1,
            ultraStatusPanel2,
            ultraStatusPanel3,
            ultraStatusPanel4});
			this.statusBar.Size = new System.Drawing.Size(984, 23);
			this.statusBar.SizeGripVisible = Infragistics.Win.DefaultableBoolean.False;
			this.statusBar.TabIndex = 7;
			this.statusBar.WrapText = false;
			this.statusBar.ButtonClick += new Infragistics.Win.UltraWinStatusBar.PanelEventHandler(this.statusBar_ButtonClick);
			// 
			// _redrawPanel_Toolbars_Dock_Area_Left
			// 
			this._redrawPanel_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._redrawPanel_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.White;
			this._redrawPanel_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._redrawPanel_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._redrawPanel_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 48);
			this._redrawPanel_Toolbars_Dock_Area_Left.Name = "_redrawPanel_Toolbars_Dock_Area_Left";
			this._redrawPanel_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 498);
			this._redrawPanel_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolbarsManager;
			// 
			// _redrawPanel_Toolbars_Dock_Area_Right
			// 
			this._redrawPanel_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._redrawPanel_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.White;
			this._redrawPanel_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._redrawPanel_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._redrawPanel_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(984, 48);
			this._redrawPanel_Toolbars_Dock_Area_Right.Name = "_redrawPanel_Toolbars_Dock_Area_Right";
			this._redrawPanel_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 498);
			this._redrawPanel_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolbarsManager;
			// 
			// _redrawPanel_Toolbars_Dock_Area_Bottom
			// 
			this._redrawPanel_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._redrawPanel_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.White;
			this._redrawPanel_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._redrawPanel_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._redrawPanel_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 546);
			this._redrawPanel_Toolbars_Dock_Area_Bottom.Name = "_redrawPanel_Toolbars_Dock_Area_Bottom";
			this._redrawPanel_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(984, 0);
			this._redrawPanel_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolbarsManager;
			// 
			// _redrawPanel_Toolbars_Dock_Area_Top
			// 
			this._redrawPanel_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._redrawPanel_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.White;
			this._redrawPanel_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._redrawPanel_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._redrawPanel_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._redrawPanel_Toolbars_Dock_Area_Top.Name = "_redrawPanel_Toolbars_Dock_Area_Top";
			this._redrawPanel_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(984, 48);
			this._redrawPanel_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolbarsManager;
			// 
			// ReferenceGridForm
			// 
			this.ClientSize = new System.Drawing.Size(984, 546);
			this.Controls.Add(this.redrawPanel);
			this.MinimumSize = new System.Drawing.Size(300, 300);
			this.Name = "ReferenceGridForm";
			this.Text = "Tabelle";
			((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).EndInit();
			this.redrawPanel.ResumeLayout(false);
			this.ReferenceGridForm_Fill_Panel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.mainGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBar)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
