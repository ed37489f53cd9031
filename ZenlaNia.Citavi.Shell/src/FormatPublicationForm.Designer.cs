namespace ZenlaNia.Citavi.Shell
{
	public partial class FormatPublicationForm : ProjectShellForm
	{
		[System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.UltraWinTree.Override ultraTreeNodeOverridePlaceholder = new Infragistics.Win.UltraWinTree.Override();
			Infragistics.Win.UltraWinTree.Override ultraTreeNodeOverrideReference = new Infragistics.Win.UltraWinTree.Override();
			Infragistics.Win.UltraWinGrid.UltraGridBand referenceGrid_DisplayLayout_Band0 = new Infragistics.Win.UltraWinGrid.UltraGridBand("FormatPublicationDisplayItem", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn referenceGrid_DisplayLayout_Band0_Column0 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Checked");
			Infragistics.Win.UltraWinGrid.UltraGridColumn referenceGrid_DisplayLayout_Band0_Column1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FormattedReference");
			Infragistics.Win.Appearance referenceGrid_DisplayLayout_GroupByBox_Appearance = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance referenceGrid_DisplayLayout_GroupByBox_BandLabelAppearance = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance referenceGrid_DisplayLayout_GroupByBox_PromptAppearance = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinStatusBar.UltraStatusPanel mainStatusBar_Panel0 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
			Infragistics.Win.UltraWinStatusBar.UltraStatusPanel mainStatusBar_Panel1 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
			Infragistics.Win.UltraWinStatusBar.UltraStatusPanel mainStatusBar_Panel2 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
			Infragistics.Win.UltraWinStatusBar.UltraStatusPanel mainStatusBar_Panel3 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
			Infragistics.Win.Appearance mainStatusBar_Panel3_Appearance = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinStatusBar.UltraStatusPanel mainStatusBar_Panel4 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
			Infragistics.Win.UltraWinToolbars.OptionSet toolbarsManager_OptionSet0 = new Infragistics.Win.UltraWinToolbars.OptionSet("BibliographyOptions");
			Infragistics.Win.UltraWinToolbars.OptionSet toolbarsManager_OptionSet1 = new Infragistics.Win.UltraWinToolbars.OptionSet("Preview");
			Infragistics.Win.UltraWinToolbars.OptionSet toolbarsManager_OptionSet2 = new Infragistics.Win.UltraWinToolbars.OptionSet("NumberingType");
			Infragistics.Win.UltraWinToolbars.OptionSet toolbarsManager_OptionSet3 = new Infragistics.Win.UltraWinToolbars.OptionSet("NumeralSystem");
			Infragistics.Win.UltraWinToolbars.OptionSet toolbarsManager_OptionSet4 = new Infragistics.Win.UltraWinToolbars.OptionSet("ColorScheme");
			Infragistics.Win.UltraWinToolbars.OptionSet toolbarsManager_OptionSet5 = new Infragistics.Win.UltraWinToolbars.OptionSet("RuleSetOverride");
			Infragistics.Win.UltraWinToolbars.UltraToolbar toolbarsManager_Toolbar0 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Menu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool toolbarsManager_Toolbar0_Tool0 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool toolbarsManager_Toolbar0_Tool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("EditMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool toolbarsManager_Toolbar0_Tool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ViewMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool toolbarsManager_Toolbar0_Tool3 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FormatMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool toolbarsManager_Toolbar0_Tool4 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("CitationMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool toolbarsManager_Toolbar0_Tool5 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("WindowMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool toolbarsManager_Toolbar0_Tool6 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("HelpMenu");
			Infragistics.Win.UltraWinToolbars.UltraToolbar toolBarManager_Toolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Standard");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool toolBarManager_Toolbar1_Tool0 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileAdd");
			Infragistics.Win.UltraWinToolbars.ButtonTool toolBarManager_Toolbar1_Tool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileRescanDocument");
			Infragistics.Win.UltraWinToolbars.ButtonTool toolBarManager_Toolbar1_Tool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditMoveUp");
			Infragistics.Win.UltraWinToolbars.ButtonTool toolBarManager_Toolbar1_Tool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditMoveDown");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool fileMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool fileAdd = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileAdd");
			Infragistics.Win.UltraWinToolbars.ButtonTool fileRescanDocument0 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileRescanDocument");
			Infragistics.Win.UltraWinToolbars.ButtonTool fileOpenOriginalDocument = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileOpenOriginalDocument");
			Infragistics.Win.UltraWinToolbars.ButtonTool fileRemoveDocument1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileRemoveDocument");
			Infragistics.Win.UltraWinToolbars.ButtonTool fileFormatPublication = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileFormatPublication");
			Infragistics.Win.UltraWinToolbars.ButtonTool close = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
			Infragistics.Win.UltraWinToolbars.ButtonTool fileRemoveDocument0 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileRemoveDocument");
			Infragistics.Win.UltraWinToolbars.ButtonTool fileRescanDocument1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileRescanDocument");
			Infragistics.Win.Appearance fileRescanDocumentAppearance;
			Infragistics.Win.UltraWinToolbars.ButtonTool editMoveUp0 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditMoveUp");
			Infragistics.Win.Appearance editMoveUpAppearance;
			Infragistics.Win.UltraWinToolbars.ButtonTool editMoveDown0 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditMoveDown");
			Infragistics.Win.Appearance editMoveDownAppearance;
			Infragistics.Win.UltraWinToolbars.PopupMenuTool editMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("EditMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool copy = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.UltraWinToolbars.ButtonTool editMoveUp1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditMoveUp");
			Infragistics.Win.UltraWinToolbars.ButtonTool editMoveDown1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditMoveDown");
			Infragistics.Win.UltraWinToolbars.ButtonTool editShowReference = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditShowReference");
			Infragistics.Win.UltraWinToolbars.ButtonTool createFilterWithCitedReferences = new Infragistics.Win.UltraWinToolbars.ButtonTool("CreateFilterWithCitedReferences");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool viewMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ViewMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool viewPreview0 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ViewPreview");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool viewPreview1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ViewPreview");
			Infragistics.Win.UltraWinToolbars.StateButtonTool viewPreviewSmall0 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewPreviewSmall", "Preview");
			Infragistics.Win.UltraWinToolbars.StateButtonTool viewPreviewDefault0 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewPreviewDefault", "Preview");
			Infragistics.Win.UltraWinToolbars.StateButtonTool viewPreviewLarge0 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewPreviewLarge", "Preview");
			Infragistics.Win.UltraWinToolbars.ButtonTool fileOpenOriginalDocument1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileOpenOriginalDocument");
			Infragistics.Win.UltraWinToolbars.StateButtonTool viewPreviewSmall1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewPreviewSmall", "Preview");
			Infragistics.Win.UltraWinToolbars.StateButtonTool viewPreviewDefault1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewPreviewDefault", "Preview");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool formatMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FormatMenu");
			Infragistics.Win.UltraWinToolbars.StateButtonTool formatYearOnly0 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatYearOnly", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool formatPersonOnly0 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatPersonOnly", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool formatNoPar0 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatNoPar", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool formatNoBib0 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatNoBib", "BibliographyOptions");
			Infragistics.Win.UltraWinToolbars.StateButtonTool formatBibOnly0 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatBibOnly", "BibliographyOptions");
			Infragistics.Win.UltraWinToolbars.StateButtonTool formatBibCit0 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatBibCit", "RuleSetOverride");
			Infragistics.Win.UltraWinToolbars.StateButtonTool formatFootCit0 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatFootCit", "RuleSetOverride");
			Infragistics.Win.UltraWinToolbars.StateButtonTool formatTextCit0 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatTextCit", "RuleSetOverride");
			Infragistics.Win.UltraWinToolbars.ButtonTool formatPageNumbers0 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatPageNumbers");
			Infragistics.Win.UltraWinToolbars.ButtonTool formatAssignReference0 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatAssignReference");
			Infragistics.Win.UltraWinToolbars.StateButtonTool formatIgnoreSequenceNumbers0 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatIgnoreSequenceNumbers", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool formatNoPar1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatNoPar", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool formatBibOnly1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatBibOnly", "BibliographyOptions");
			Infragistics.Win.UltraWinToolbars.StateButtonTool formatNoBib1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatNoBib", "BibliographyOptions");
			Infragistics.Win.UltraWinToolbars.StateButtonTool formatBibCit1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatBibCit", "RuleSetOverride");
			Infragistics.Win.UltraWinToolbars.StateButtonTool formatTextCit1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatTextCit", "RuleSetOverride");
			Infragistics.Win.UltraWinToolbars.StateButtonTool formatFootCit1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatFootCit", "RuleSetOverride");
			Infragistics.Win.UltraWinToolbars.StateButtonTool formatPersonOnly1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatPersonOnly", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool formatYearOnly1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatYearOnly", "");
			Infragistics.Win.UltraWinToolbars.ListTool windowList0 = new Infragistics.Win.UltraWinToolbars.ListTool("WindowList");
			Infragistics.Win.UltraWinToolbars.StateButtonTool viewPreviewLarge1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewPreviewLarge", "Preview");
			Infragistics.Win.UltraWinToolbars.ButtonTool formatAssignReference1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatAssignReference");
			Infragistics.Win.UltraWinToolbars.ButtonTool formatPageNumbers1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatPageNumbers");
			Infragistics.Win.UltraWinToolbars.ButtonTool copy1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.Appearance copyAppearance;
			Infragistics.Win.UltraWinToolbars.ButtonTool close1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
			Infragistics.Win.UltraWinToolbars.ButtonTool fileFormatPublication1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileFormatPublication");
			Infragistics.Win.UltraWinToolbars.ButtonTool helpCitaviOnlineFAQ = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpCitaviOnlineFAQ");
			Infragistics.Win.Appearance helpCitaviOnlineFAQAppearance;
			Infragistics.Win.UltraWinToolbars.ButtonTool helpCitaviOnlineFeedback = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpCitaviOnlineFeedback");
			Infragistics.Win.UltraWinToolbars.ButtonTool helpLicense = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpLicense");
			Infragistics.Win.UltraWinToolbars.ButtonTool helpInfo = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpInfo");
			Infragistics.Win.UltraWinToolbars.ButtonTool helpLiveUpdate = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpLiveUpdate");
			Infragistics.Win.Appearance helpLiveUpdateAppearance;
			Infragistics.Win.UltraWinToolbars.ButtonTool helpCitaviOnlineSupport = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpCitaviOnlineSupport");
			Infragistics.Win.Appearance helpCitaviOnlineSupportAppearance;
			Infragistics.Win.UltraWinToolbars.ButtonTool helpCitaviOnline = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpCitaviOnline");
			Infragistics.Win.UltraWinToolbars.ButtonTool helpCitaviManual = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpCitaviManual");
			Infragistics.Win.Appearance helpCitaviManualAppearance;
			Infragistics.Win.UltraWinToolbars.ButtonTool showPublicationAssistant = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowPublicationAssistant");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool windowMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("WindowMenu");
			Infragistics.Win.UltraWinToolbars.ListTool windowList1 = new Infragistics.Win.UltraWinToolbars.ListTool("WindowList");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool helpMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("HelpMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool helpCitaviManualLarge = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpCitaviManual");
			Infragistics.Win.UltraWinToolbars.ButtonTool helpCitaviOnlineSupportLarge = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpCitaviOnlineSupport");
			Infragistics.Win.UltraWinToolbars.ButtonTool helpCitaviOnlineFeedbackLarge = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpCitaviOnlineFeedback");
			Infragistics.Win.UltraWinToolbars.ButtonTool helpLiveUpdateLarge = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpLiveUpdate");
			Infragistics.Win.UltraWinToolbars.ButtonTool helpSetupUsbInstallationLarge = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpSetupUSBInstallation");
			Infragistics.Win.UltraWinToolbars.ButtonTool helpSetupRepairLarge = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpSetupRepair");
			Infragistics.Win.UltraWinToolbars.ButtonTool helpSetupChange = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpSetupChange");
			Infragistics.Win.UltraWinToolbars.ButtonTool helpBuyCitaviLarge = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpBuyCitavi");
			Infragistics.Win.UltraWinToolbars.ButtonTool helpLicenseLarge = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpLicense");
			Infragistics.Win.UltraWinToolbars.ButtonTool helpInfoLarge = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpInfo");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool citations = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("CitationMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool showPublicationAssistantLarge = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowPublicationAssistant");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool showCitationStyleList1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ShowCitationStyleList");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool fileAddLarge = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileAdd");
			Infragistics.Win.Appearance fileAddLargeAppearance;
			Infragistics.Win.UltraWinToolbars.ListTool recentDocumentsLarge = new Infragistics.Win.UltraWinToolbars.ListTool("RecentList");
			Infragistics.Win.UltraWinToolbars.ListTool recentDocumentsList = new Infragistics.Win.UltraWinToolbars.ListTool("RecentList");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool documentsNodeContextMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("DocumentNodeContextMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool fileAdd0 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileAdd");
			Infragistics.Win.UltraWinToolbars.ButtonTool editMoveUp2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditMoveUp");
			Infragistics.Win.UltraWinToolbars.ButtonTool editMoveDown2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditMoveDown");
			Infragistics.Win.UltraWinToolbars.ButtonTool fileOpenOriginalDocument2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileOpenOriginalDocument");
			Infragistics.Win.UltraWinToolbars.ButtonTool fileRescanDocument2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileRescanDocument");
			Infragistics.Win.UltraWinToolbars.ButtonTool fileRemoveDocument2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileRemoveDocument");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool citationMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("CitationMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool standardContextMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("StandardContextMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool fileAdd1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileAdd");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool citationMenu1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("CitationMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool previewEditorContextMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("PreviewEditorContextMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool copy2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool fileAdd2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileAdd");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool citationMenu2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("CitationMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool viewPreview2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ViewPreview");
			Infragistics.Win.UltraWinToolbars.ButtonTool editShowReference0 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditShowReference");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool placeholdersNodeContextMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("PlaceholderNodeContextMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool copy3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.UltraWinToolbars.StateButtonTool formatYearOnly2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatYearOnly", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool formatPersonOnly2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatPersonOnly", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool formatNoPar2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatNoPar", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool formatBibOnly2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatBibOnly", "BibliographyOptions");
			Infragistics.Win.UltraWinToolbars.StateButtonTool formatNoBib2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatNoBib", "BibliographyOptions");
			Infragistics.Win.UltraWinToolbars.StateButtonTool formatTextCit2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatTextCit", "RuleSetOverride");
			Infragistics.Win.UltraWinToolbars.StateButtonTool formatBibCit2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatBibCit", "RuleSetOverride");
			Infragistics.Win.UltraWinToolbars.StateButtonTool formatFootCit2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatFootCit", "RuleSetOverride");
			Infragistics.Win.UltraWinToolbars.ButtonTool formatPageNumbers2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatPageNumbers");
			Infragistics.Win.UltraWinToolbars.ButtonTool editShowReference1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditShowReference");
			Infragistics.Win.UltraWinToolbars.ButtonTool formatAssignReference2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatAssignReference");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool viewPreview3 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ViewPreview");
			Infragistics.Win.UltraWinToolbars.StateButtonTool formatIgnoreSequenceNumbers1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatIgnoreSequenceNumbers", "");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool showCitationStyleList0 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ShowCitationStyleList");
			Infragistics.Win.UltraWinToolbars.ButtonTool changeCitationStyle0 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ChangeCitationStyle");
			Infragistics.Win.UltraWinToolbars.ListTool citationStyleList0 = new Infragistics.Win.UltraWinToolbars.ListTool("CitationStyleList");
			Infragistics.Win.UltraWinToolbars.ButtonTool editCitationStyles0 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditCitationStyles");
			Infragistics.Win.UltraWinToolbars.ListTool citationStyleList1 = new Infragistics.Win.UltraWinToolbars.ListTool("CitationStyleList");
			Infragistics.Win.UltraWinToolbars.ButtonTool changeCitationStyle1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ChangeCitationStyle");
			Infragistics.Win.UltraWinToolbars.ButtonTool editCitationStyles1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditCitationStyles");
			Infragistics.Win.UltraWinToolbars.ButtonTool helpBuyCitavi0 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpBuyCitavi");
			Infragistics.Win.UltraWinToolbars.ButtonTool helpSetupRepair0 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpSetupRepair");
			Infragistics.Win.UltraWinToolbars.ButtonTool helpSetupChange0 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpSetupChange");
			Infragistics.Win.UltraWinToolbars.ButtonTool helpSetupUsbInstallation0 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpSetupUSBInstallation");
			Infragistics.Win.UltraWinToolbars.ButtonTool createFilterWithCitedReferences1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CreateFilterWithCitedReferences");
			this.cancelledButton = new ZenlaNia.Controls.Button();
			this.splitterWrapperPanel = new System.Windows.Forms.Panel();
			this.horizontalSplitContainer = new ZenlaNia.Controls.SplitContainerEx();
			this.verticalSplitContainer = new System.Windows.Forms.SplitContainer();
			this.placeholdersLabel = new ZenlaNia.Controls.Label();
			this.mainTree = new ZenlaNia.Controls.Tree();
			this.previewEditor = new ZenlaNia.Controls.TextEditor();
			this.previewLabel = new ZenlaNia.Controls.Label();
			this.foundReferencesPanel = new System.Windows.Forms.Panel();
			this.referenceGrid = new ZenlaNia.Controls.UltraGrid();
			this.referenceGridBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.referencesLabel = new ZenlaNia.Controls.Label();
			this.noReferencesFoundPanel = new System.Windows.Forms.Panel();
			this.noReferencesFoundLabel = new ZenlaNia.Controls.Label();
			this.assignReferenceButton = new ZenlaNia.Controls.Button();
			this.citationStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.citationStyleLabel = new ZenlaNia.Controls.Label();
			this.paddingPanel = new System.Windows.Forms.Panel();
			this.formatButton = new ZenlaNia.Controls.Button();
			this.helpBox = new ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox();
			this.mainStatusBar = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
			this.redrawPanel = new System.Windows.Forms.Panel();
			this.suspendUserInteractionPanel = new System.Windows.Forms.Panel();
			this._suspendUserInteractionPanel_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.toolbarsManager = new ZenlaNia.Controls.ToolbarsManager(this.components);
			this._suspendUserInteractionPanel_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._suspendUserInteractionPanel_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._suspendUserInteractionPanel_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.startTimer = new System.Windows.Forms.Timer(this.components);
			this.splitterWrapperPanel.SuspendLayout();
			this.horizontalSplitContainer.Panel1.SuspendLayout();
			this.horizontalSplitContainer.Panel2.SuspendLayout();
			this.horizontalSplitContainer.SuspendLayout();
			this.verticalSplitContainer.Panel1.SuspendLayout();
			this.verticalSplitContainer.Panel2.SuspendLayout();
			this.verticalSplitContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.mainTree)).BeginInit();
			this.foundReferencesPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.referenceGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.referenceGridBindingSource)).BeginInit();
			this.noReferencesFoundPanel.SuspendLayout();
			this.paddingPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.mainStatusBar)).BeginInit();
			this.redrawPanel.SuspendLayout();
			this.suspendUserInteractionPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).BeginInit();
			this.SuspendLayout();
			this.cancelledButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelledButton.Location = new System.Drawing.Point(565, 429);
			this.cancelledButton.Margin = new System.Windows.Forms.Padding(6, 10, 0, 10);
			this.cancelledButton.Name = "cancelledButton";
			this.cancelledButton.Size = new System.Drawing.Size(85, 23);
			this.cancelledButton.TabIndex = 4;
			this.cancelledButton.Text = "Abbrechen";
			this.cancelledButton.Click += new System.EventHandler(this.cancelledButton_Click);
			this.splitterWrapperPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.splitterWrapperPanel.Controls.Add(this.horizontalSplitContainer);
			this.splitterWrapperPanel.Location = new System.Drawing.Point(20, 20);
			this.splitterWrapperPanel.Margin = new System.Windows.Forms.Padding(0);
			this.splitterWrapperPanel.Name = "splitterWrapperPanel";
			this.splitterWrapperPanel.Size = new System.Drawing.Size(630, 399);
			this.splitterWrapperPanel.TabIndex = 0;
			this.horizontalSplitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.horizontalSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
			this.horizontalSplitContainer.Location = new System.Drawing.Point(10, 10);
			this.horizontalSplitContainer.Margin = new System.Windows.Forms.Padding(3, 3, 3, 10);
			this.horizontalSplitContainer.MinimumSize = new System.Drawing.Size(610, 408);
			this.horizontalSplitContainer.Name = "horizontalSplitContainer";
			this.horizontalSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.horizontalSplitContainer.Panel1.Controls.Add(this.verticalSplitContainer);
			this.horizontalSplitContainer.Panel1MinSize = 250;
			this.horizontalSplitContainer.Panel2.Controls.Add(this.foundReferencesPanel);
			this.horizontalSplitContainer.Panel2.Controls.Add(this.noReferencesFoundPanel);
			this.horizontalSplitContainer.Panel2MinSize = 40;
			this.horizontalSplitContainer.Size = new System.Drawing.Size(610, 408);
			this.horizontalSplitContainer.SplitterDistance = 290;
			this.horizontalSplitContainer.SplitterWidth = 6;
			this.horizontalSplitContainer.TabIndex = 0;
			this.verticalSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.verticalSplitContainer.Location = new System.Drawing.Point(0, 0);
			this.verticalSplitContainer.Name = "verticalSplitContainer";
			this.verticalSplitContainer.Panel1.Controls.Add(this.placeholdersLabel);
			this.verticalSplitContainer.Panel1.Controls.Add(this.mainTree);
			this.verticalSplitContainer.Panel2.Controls.Add(this.previewEditor);
			this.verticalSplitContainer.Panel2.Controls.Add(this.previewLabel);
			this.verticalSplitContainer.Size = new System.Drawing.Size(610, 290);
			this.verticalSplitContainer.SplitterDistance = 287;
			this.verticalSplitContainer.SplitterWidth = 3;
			this.verticalSplitContainer.TabIndex = 3;
			this.placeholdersLabel.Location = new System.Drawing.Point(0, 0);
			this.placeholdersLabel.Name = "placeholdersLabel";
			this.placeholdersLabel.Size = new System.Drawing.Size(93, 15);
			this.placeholdersLabel.TabIndex = 0;
			this.placeholdersLabel.Text = "Titel-Platzhalter:";
			this.mainTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.mainTree.HideSelection = false;
			this.mainTree.Location = new System.Drawing.Point(0, 21);
			this.mainTree.Margin = new System.Windows.Forms.Padding(3, 3, 10, 0);
			this.mainTree.Name = "mainTree";
			ultraTreeNodeOverridePlaceholder.NodeSpacingBefore = 8;
			ultraTreeNodeOverrideReference.NodeSpacingBefore = 4;
			this.mainTree.NodeLevelOverrides.Add(ultraTreeNodeOverridePlaceholder);
			this.mainTree.NodeLevelOverrides.Add(ultraTreeNodeOverrideReference);
			this.mainTree.ScrollBounds = Infragistics.Win.UltraWinTree.ScrollBounds.ScrollToLastItem;
			this.mainTree.SettingsKey = "FormatPublicationForm.mainTree";
			this.mainTree.Size = new System.Drawing.Size(287, 240);
			this.mainTree.TabIndex = 1;
			this.mainTree.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.mainTree_AfterSelect);
			this.mainTree.MouseUp += new System.Windows.Forms.MouseEventHandler(this.mainTree_MouseUp);
			this.previewEditor.AllowCut = false;
			this.previewEditor.AllowPaste = false;
			this.previewEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.previewEditor.Location = new System.Drawing.Point(0, 21);
			this.previewEditor.Multiline = true;
			this.previewEditor.Name = "previewEditor";
			this.previewEditor.ReadOnly = true;
			this.previewEditor.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
			this.previewEditor.Size = new System.Drawing.Size(320, 240);
			this.previewEditor.TabIndex = 1;
			this.previewEditor.MouseUp += new System.Windows.Forms.MouseEventHandler(this.previewEditor_MouseUp);
			this.previewLabel.Location = new System.Drawing.Point(0, 0);
			this.previewLabel.Name = "previewLabel";
			this.previewLabel.Size = new System.Drawing.Size(59, 15);
			this.previewLabel.TabIndex = 0;
			this.previewLabel.Text = "Vorschau:";
			this.foundReferencesPanel.Controls.Add(this.referenceGrid);
			this.foundReferencesPanel.Controls.Add(this.referencesLabel);
			this.foundReferencesPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.foundReferencesPanel.Location = new System.Drawing.Point(0, 0);
			this.foundReferencesPanel.Name = "foundReferencesPanel";
			this.foundReferencesPanel.Padding = new System.Windows.Forms.Padding(0, 30, 0, 0);
			this.foundReferencesPanel.Size = new System.Drawing.Size(610, 112);
			this.foundReferencesPanel.TabIndex = 2;
			this.referenceGrid.DataSource = this.referenceGridBindingSource;
			this.referenceGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
			referenceGrid_DisplayLayout_Band0.ColHeadersVisible = false;
			referenceGrid_DisplayLayout_Band0_Column0.Header.VisiblePosition = 0;
			referenceGrid_DisplayLayout_Band0_Column0.MaxWidth = 30;
			referenceGrid_DisplayLayout_Band0_Column0.MinWidth = 30;
			referenceGrid_DisplayLayout_Band0_Column0.Width = 30;
			referenceGrid_DisplayLayout_Band0_Column1.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			referenceGrid_DisplayLayout_Band0_Column1.CellDisplayStyle = Infragistics.Win.UltraWinGrid.CellDisplayStyle.PlainText;
			referenceGrid_DisplayLayout_Band0_Column1.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
			referenceGrid_DisplayLayout_Band0_Column1.Header.VisiblePosition = 1;
			referenceGrid_DisplayLayout_Band0.Columns.AddRange(new object[] {
            referenceGrid_DisplayLayout_Band0_Column0,
            referenceGrid_DisplayLayout_Band0_Column1});
			this.referenceGrid.DisplayLayout.BandsSerializer.Add(referenceGrid_DisplayLayout_Band0);
			this.referenceGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			referenceGrid_DisplayLayout_GroupByBox_Appearance.BackColor = System.Drawing.SystemColors.ActiveBorder;
			referenceGrid_DisplayLayout_GroupByBox_Appearance.BackColor2 = System.Drawing.SystemColors.ControlDark;
			referenceGrid_DisplayLayout_GroupByBox_Appearance.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			referenceGrid_DisplayLayout_GroupByBox_Appearance.BorderColor = System.Drawing.SystemColors.Window;
			this.referenceGrid.DisplayLayout.GroupByBox.Appearance = referenceGrid_DisplayLayout_GroupByBox_Appearance;
			referenceGrid_DisplayLayout_GroupByBox_BandLabelAppearance.ForeColor = System.Drawing.SystemColors.GrayText;
			this.referenceGrid.DisplayLayout.GroupByBox.BandLabelAppearance = referenceGrid_DisplayLayout_GroupByBox_BandLabelAppearance;
			this.referenceGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Etched;
			referenceGrid_DisplayLayout_GroupByBox_PromptAppearance.BackColor = System.Drawing.SystemColors.ControlLightLight;
			referenceGrid_DisplayLayout_GroupByBox_PromptAppearance.BackColor2 = System.Drawing.SystemColors.Control;
			referenceGrid_DisplayLayout_GroupByBox_PromptAppearance.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			referenceGrid_DisplayLayout_GroupByBox_PromptAppearance.ForeColor = System.Drawing.SystemColors.GrayText;
			this.referenceGrid.DisplayLayout.GroupByBox.PromptAppearance = referenceGrid_DisplayLayout_GroupByBox_PromptAppearance;
			this.referenceGrid.DisplayLayout.MaxColScrollRegions = 1;
			this.referenceGrid.DisplayLayout.MaxRowScrollRegions = 1;
			this.referenceGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
			this.referenceGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Solid;
			this.referenceGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this.referenceGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Free;
			this.referenceGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
			this.referenceGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			this.referenceGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
			this.referenceGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.referenceGrid.Location = new System.Drawing.Point(0, 30);
			this.referenceGrid.Name = "referenceGrid";
			this.referenceGrid.Size = new System.Drawing.Size(610, 82);
			this.referenceGrid.TabIndex = 2;
			this.referenceGrid.CellChange += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.referenceGrid_CellChange);
			this.referenceGridBindingSource.DataSource = typeof(ZenlaNia.Citavi.Shell.FormatPublicationDisplayCollection);
			this.referencesLabel.Location = new System.Drawing.Point(0, 0);
			this.referencesLabel.Name = "referencesLabel";
			this.referencesLabel.Size = new System.Drawing.Size(94, 15);
			this.referencesLabel.TabIndex = 1;
			this.referencesLabel.Text = "Gefundene Titel:";
			this.noReferencesFoundPanel.Controls.Add(this.noReferencesFoundLabel);
			this.noReferencesFoundPanel.Controls.Add(this.assignReferenceButton);
			this.noReferencesFoundPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.noReferencesFoundPanel.Location = new System.Drawing.Point(0, 0);
			this.noReferencesFoundPanel.Name = "noReferencesFoundPanel";
			this.noReferencesFoundPanel.Padding = new System.Windows.Forms.Padding(0, 65, 0, 0);
			this.noReferencesFoundPanel.Size = new System.Drawing.Size(610, 112);
			this.noReferencesFoundPanel.TabIndex = 3;
			this.noReferencesFoundPanel.Visible = false;
			this.noReferencesFoundLabel.Location = new System.Drawing.Point(0, 0);
			this.noReferencesFoundLabel.Name = "noReferencesFoundLabel";
			this.noReferencesFoundLabel.Size = new System.Drawing.Size(257, 15);
			this.noReferencesFoundLabel.TabIndex = 0;
			this.noReferencesFoundLabel.Text = "Keine Titel für diesen Titel-Platzhalter gefunden";
			this.assignReferenceButton.Location = new System.Drawing.Point(0, 31);
			this.assignReferenceButton.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
			this.assignReferenceButton.Name = "assignReferenceButton";
			this.assignReferenceButton.Size = new System.Drawing.Size(130, 23);
			this.assignReferenceButton.TabIndex = 1;
			this.assignReferenceButton.Text = "Titel zuweisen...";
			this.assignReferenceButton.Click += new System.EventHandler(this.assignReferenceButton_Click);
			this.citationStyleEditor.AllowCut = false;
			this.citationStyleEditor.AllowPaste = false;
			this.citationStyleEditor.AllowUndo = false;
			this.citationStyleEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.citationStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.citationStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
			this.citationStyleEditor.Location = new System.Drawing.Point(96, 429);
			this.citationStyleEditor.Margin = new System.Windows.Forms.Padding(0, 10, 0, 10);
			this.citationStyleEditor.Name = "citationStyleEditor";
			this.citationStyleEditor.ReadOnly = true;
			this.citationStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.FullSelectedItem;
			this.citationStyleEditor.Size = new System.Drawing.Size(319, 21);
			this.citationStyleEditor.TabIndex = 2;
			this.citationStyleEditor.AutoCompleted += new System.EventHandler(this.citationStyleEditor_AutoCompleted);
			this.citationStyleEditor.MouseUp += new System.Windows.Forms.MouseEventHandler(this.citationStyleEditor_MouseUp);
			this.citationStyleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.citationStyleLabel.Location = new System.Drawing.Point(17, 432);
			this.citationStyleLabel.Margin = new System.Windows.Forms.Padding(3, 0, 10, 0);
			this.citationStyleLabel.Name = "citationStyleLabel";
			this.citationStyleLabel.Size = new System.Drawing.Size(71, 15);
			this.citationStyleLabel.Style = ZenlaNia.Controls.LabelStyle.Link;
			this.citationStyleLabel.TabIndex = 1;
			this.citationStyleLabel.TabStop = true;
			this.citationStyleLabel.Text = "Zitationsstil:";
			this.citationStyleLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.citationStyleLabel_LinkClicked);
			this.paddingPanel.Controls.Add(this.citationStyleEditor);
			this.paddingPanel.Controls.Add(this.citationStyleLabel);
			this.paddingPanel.Controls.Add(this.splitterWrapperPanel);
			this.paddingPanel.Controls.Add(this.cancelledButton);
			this.paddingPanel.Controls.Add(this.formatButton);
			this.paddingPanel.Cursor = System.Windows.Forms.Cursors.Default;
			this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.paddingPanel.Location = new System.Drawing.Point(0, 77);
			this.paddingPanel.Margin = new System.Windows.Forms.Padding(0);
			this.paddingPanel.Name = "paddingPanel";
			this.paddingPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
			this.paddingPanel.Size = new System.Drawing.Size(670, 465);
			this.paddingPanel.TabIndex = 0;
			this.formatButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.formatButton.Enabled = false;
			this.formatButton.Location = new System.Drawing.Point(429, 429);
			this.formatButton.Margin = new System.Windows.Forms.Padding(10, 10, 0, 10);
			this.formatButton.Name = "formatButton";
			this.formatButton.Size = new System.Drawing.Size(130, 23);
			this.formatButton.TabIndex = 3;
			this.formatButton.Text = "Jetzt formatieren...";
			this.formatButton.Click += new System.EventHandler(this.formatButton_Click);
			this.helpBox.Dock = System.Windows.Forms.DockStyle.Right;
			this.helpBox.Location = new System.Drawing.Point(670, 77);
			this.helpBox.Name = "helpBox";
			this.helpBox.Size = new System.Drawing.Size(200, 465);
			this.helpBox.TabIndex = 1;
			this.mainStatusBar.Location = new System.Drawing.Point(0, 542);
			this.mainStatusBar.Name = "mainStatusBar";
			mainStatusBar_Panel0.Key = "Info";
			mainStatusBar_Panel0.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Spring;
			mainStatusBar_Panel1.Key = "DocumentName";
			mainStatusBar_Panel1.Visible = false;
			mainStatusBar_Panel1.Width = 150;
			mainStatusBar_Panel2.Key = "Progress";
			mainStatusBar_Panel2.Style = Infragistics.Win.UltraWinStatusBar.PanelStyle.ProgressBar;
			mainStatusBar_Panel2.Visible = false;
			mainStatusBar_Panel2.Width = 300;
			mainStatusBar_Panel3_Appearance.TextHAlignAsString = "Center";
			mainStatusBar_Panel3.Appearance = mainStatusBar_Panel3_Appearance;
			mainStatusBar_Panel3.Key = "CancelButton";
			mainStatusBar_Panel3.Style = Infragistics.Win.UltraWinStatusBar.PanelStyle.Button;
			mainStatusBar_Panel3.Text = "Abbrechen";
			mainStatusBar_Panel3.Visible = false;
			mainStatusBar_Panel3.Width = 85;
			mainStatusBar_Panel4.Key = "ProgressInfo";
			mainStatusBar_Panel4.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Spring;
			mainStatusBar_Panel4.Visible = false;
			this.mainStatusBar.Panels.AddRange(new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel[] {
            mainStatusBar_Panel0,
            mainStatusBar_Panel1,
            mainStatusBar_Panel2,
            mainStatusBar_Panel3,
            mainStatusBar_Panel4});
			this.mainStatusBar.Size = new System.Drawing.Size(870, 23);
			this.mainStatusBar.SizeGripVisible = Infragistics.Win.DefaultableBoolean.False;
			this.mainStatusBar.TabIndex = 5;
			this.mainStatusBar.ButtonClick += new Infragistics.Win.UltraWinStatusBar.PanelEventHandler(this.mainStatusBar_ButtonClick);
			this.redrawPanel.Controls.Add(this.suspendUserInteractionPanel);
			this.redrawPanel.Controls.Add(this.mainStatusBar);
			this.redrawPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.redrawPanel.Location = new System.Drawing.Point(0, 0);
			this.redrawPanel.Name = "redrawPanel";
			this.redrawPanel.Size = new System.Drawing.Size(870, 565);
			this.redrawPanel.TabIndex = 0;
			this.suspendUserInteractionPanel.Controls.Add(this.paddingPanel);
			this.suspendUserInteractionPanel.Controls.Add(this.helpBox);
			this.suspendUserInteractionPanel.Controls.Add(this._suspendUserInteractionPanel_Toolbars_Dock_Area_Left);
			this.suspendUserInteractionPanel.Controls.Add(this._suspendUserInteractionPanel_Toolbars_Dock_Area_Right);
			this.suspendUserInteractionPanel.Controls.Add(this._suspendUserInteractionPanel_Toolbars_Dock_Area_Top);
			this.suspendUserInteractionPanel.Controls.Add(this._suspendUserInteractionPanel_Toolbars_Dock_Area_Bottom);
			this.suspendUserInteractionPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.suspendUserInteractionPanel.Location = new System.Drawing.Point(0, 0);
			this.suspendUserInteractionPanel.Name = "suspendUserInteractionPanel";
			this.suspendUserInteractionPanel.Size = new System.Drawing.Size(870, 542);
			this.suspendUserInteractionPanel.TabIndex = 0;
			this._suspendUserInteractionPanel_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._suspendUserInteractionPanel_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.White;
			this._suspendUserInteractionPanel_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._suspendUserInteractionPanel_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._suspendUserInteractionPanel_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 77);
			this._suspendUserInteractionPanel_Toolbars_Dock_Area_Left.Name = "_suspendUserInteractionPanel_Toolbars_Dock_Area_Left";
			this._suspendUserInteractionPanel_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 465);
			this._suspendUserInteractionPanel_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolbarsManager;
			this.toolbarsManager.DesignerFlags = 1;
			this.toolbarsManager.DockWithinContainer = this.suspendUserInteractionPanel;
			this.toolbarsManager.OptionSets.Add(toolbarsManager_OptionSet0);
			toolbarsManager_OptionSet1.AllowAllUp = false;
			this.toolbarsManager.OptionSets.Add(toolbarsManager_OptionSet1);
			this.toolbarsManager.OptionSets.Add(toolbarsManager_OptionSet2);
			this.toolbarsManager.OptionSets.Add(toolbarsManager_OptionSet3);
			toolbarsManager_OptionSet4.AllowAllUp = false;
			this.toolbarsManager.OptionSets.Add(toolbarsManager_OptionSet4);
			this.toolbarsManager.OptionSets.Add(toolbarsManager_OptionSet5);
			this.toolbarsManager.ShowFullMenusDelay = 500;
			toolbarsManager_Toolbar0.DockedColumn = 0;
			toolbarsManager_Toolbar0.DockedRow = 0;
			toolbarsManager_Toolbar0.IsMainMenuBar = true;
			toolbarsManager_Toolbar0.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            toolbarsManager_Toolbar0_Tool0,
            toolbarsManager_Toolbar0_Tool1,
            toolbarsManager_Toolbar0_Tool2,
            toolbarsManager_Toolbar0_Tool3,
            toolbarsManager_Toolbar0_Tool4,
            toolbarsManager_Toolbar0_Tool5,
            toolbarsManager_Toolbar0_Tool6});
			toolbarsManager_Toolbar0.Text = "Menu";
			toolBarManager_Toolbar1.DockedColumn = 0;
			toolBarManager_Toolbar1.DockedRow = 1;
			toolBarManager_Toolbar1_Tool1.InstanceProps.Caption = "FileRescanDocument";
			toolBarManager_Toolbar1_Tool2.InstanceProps.IsFirstInGroup = true;
			toolBarManager_Toolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            toolBarManager_Toolbar1_Tool0,
            toolBarManager_Toolbar1_Tool1,
            toolBarManager_Toolbar1_Tool2,
            toolBarManager_Toolbar1_Tool3});
			toolBarManager_Toolbar1.Text = "Standard";
			this.toolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            toolbarsManager_Toolbar0,
            toolBarManager_Toolbar1});
			fileMenu.SharedPropsInternal.Caption = "FileMenu";
			fileOpenOriginalDocument.InstanceProps.IsFirstInGroup = true;
			fileRemoveDocument1.InstanceProps.IsFirstInGroup = true;
			fileFormatPublication.InstanceProps.IsFirstInGroup = true;
			close.InstanceProps.IsFirstInGroup = true;
			fileMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            fileAdd,
            fileRescanDocument0,
            fileOpenOriginalDocument,
            fileRemoveDocument1,
            fileFormatPublication,
            close});
			fileRemoveDocument0.SharedPropsInternal.Caption = "FileRemoveDocument";
			fileRemoveDocument0.SharedPropsInternal.Enabled = false;
			fileRemoveDocument0.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlDel;
			fileRescanDocumentAppearance = new Infragistics.Win.Appearance();
			fileRescanDocumentAppearance.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Refresh;
			fileRescanDocument1.SharedPropsInternal.AppearancesSmall.Appearance = fileRescanDocumentAppearance;
			fileRescanDocument1.SharedPropsInternal.Caption = "FileRescanDocument";
			fileRescanDocument1.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnLarge;
			fileRescanDocument1.SharedPropsInternal.Enabled = false;
			fileRescanDocument1.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.F5;
			editMoveUpAppearance = new Infragistics.Win.Appearance();
			editMoveUpAppearance.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ArrowBlueUp;
			editMoveUp0.SharedPropsInternal.AppearancesSmall.Appearance = editMoveUpAppearance;
			editMoveUp0.SharedPropsInternal.Caption = "EditMoveUp";
			editMoveUp0.SharedPropsInternal.Enabled = false;
			editMoveUp0.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.AltUpArrow;
			editMoveDownAppearance = new Infragistics.Win.Appearance();
			editMoveDownAppearance.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ArrowBlueDown;
			editMoveDown0.SharedPropsInternal.AppearancesSmall.Appearance = editMoveDownAppearance;
			editMoveDown0.SharedPropsInternal.Caption = "EditMoveDown";
			editMoveDown0.SharedPropsInternal.Enabled = false;
			editMoveDown0.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.AltDownArrow;
			editMenu.SharedPropsInternal.Caption = "EditMenu";
			copy.InstanceProps.IsFirstInGroup = true;
			editMoveUp1.InstanceProps.IsFirstInGroup = true;
			editShowReference.InstanceProps.IsFirstInGroup = true;
			editMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            copy,
            editMoveUp1,
            editMoveDown1,
            editShowReference,
            createFilterWithCitedReferences});
			viewMenu.SharedPropsInternal.Caption = "ViewMenu";
			viewMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            viewPreview0});
			viewPreview1.SharedPropsInternal.Caption = "ViewPreview";
			viewPreviewSmall0.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.AlwaysShowText;
			viewPreviewDefault0.Checked = true;
			viewPreviewDefault0.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.AlwaysShowText;
			viewPreviewLarge0.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.AlwaysShowText;
			viewPreview1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            viewPreviewSmall0,
            viewPreviewDefault0,
            viewPreviewLarge0});
			fileOpenOriginalDocument1.SharedPropsInternal.Caption = "FileOpenOriginalDocument";
			fileOpenOriginalDocument1.SharedPropsInternal.Enabled = false;
			viewPreviewSmall1.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.AlwaysShowText;
			viewPreviewSmall1.OptionSetKey = "Preview";
			viewPreviewSmall1.SharedPropsInternal.Caption = "ViewPreviewSmall";
			viewPreviewDefault1.Checked = true;
			viewPreviewDefault1.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.AlwaysShowText;
			viewPreviewDefault1.OptionSetKey = "Preview";
			viewPreviewDefault1.SharedPropsInternal.Caption = "ViewPreviewDefault";
			formatMenu.SharedPropsInternal.Caption = "FormatMenu";
			formatYearOnly0.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.AlwaysShowText;
			formatPersonOnly0.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.AlwaysShowText;
			formatNoPar0.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.AlwaysShowText;
			formatNoBib0.InstanceProps.IsFirstInGroup = true;
			formatNoBib0.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.AlwaysShowText;
			formatBibOnly0.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.AlwaysShowText;
			formatBibCit0.InstanceProps.IsFirstInGroup = true;
			formatBibCit0.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.AlwaysShowText;
			formatFootCit0.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.AlwaysShowText;
			formatTextCit0.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.AlwaysShowText;
			formatPageNumbers0.InstanceProps.IsFirstInGroup = true;
			formatAssignReference0.InstanceProps.IsFirstInGroup = true;
			formatIgnoreSequenceNumbers0.InstanceProps.IsFirstInGroup = true;
			formatIgnoreSequenceNumbers0.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.AlwaysShowText;
			formatMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            formatYearOnly0,
            formatPersonOnly0,
            formatNoPar0,
            formatNoBib0,
            formatBibOnly0,
            formatBibCit0,
            formatFootCit0,
            formatTextCit0,
            formatPageNumbers0,
            formatAssignReference0,
            formatIgnoreSequenceNumbers0});
			formatNoPar1.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.AlwaysShowText;
			formatNoPar1.SharedPropsInternal.Caption = "FormatNoPar";
			formatNoPar1.SharedPropsInternal.Enabled = false;
			formatBibOnly1.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.AlwaysShowText;
			formatBibOnly1.OptionSetKey = "BibliographyOptions";
			formatBibOnly1.SharedPropsInternal.Caption = "FormatBibOnly";
			formatBibOnly1.SharedPropsInternal.Enabled = false;
			formatNoBib1.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.AlwaysShowText;
			formatNoBib1.OptionSetKey = "BibliographyOptions";
			formatNoBib1.SharedPropsInternal.Caption = "FormatNoBib";
			formatNoBib1.SharedPropsInternal.Enabled = false;
			formatBibCit1.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.AlwaysShowText;
			formatBibCit1.OptionSetKey = "RuleSetOverride";
			formatBibCit1.SharedPropsInternal.Caption = "FormatBibCit";
			formatBibCit1.SharedPropsInternal.Enabled = false;
			formatTextCit1.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.AlwaysShowText;
			formatTextCit1.OptionSetKey = "RuleSetOverride";
			formatTextCit1.SharedPropsInternal.Caption = "FormatTextCit";
			formatTextCit1.SharedPropsInternal.Enabled = false;
			formatFootCit1.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.AlwaysShowText;
			formatFootCit1.OptionSetKey = "RuleSetOverride";
			formatFootCit1.SharedPropsInternal.Caption = "FormatFootCit";
			formatFootCit1.SharedPropsInternal.Enabled = false;
			formatPersonOnly1.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.AlwaysShowText;
			formatPersonOnly1.SharedPropsInternal.Caption = "FormatPersonOnly";
			formatPersonOnly1.SharedPropsInternal.Enabled = false;
			formatYearOnly1.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.AlwaysShowText;
			formatYearOnly1.SharedPropsInternal.Caption = "FormatYearOnly";
			formatYearOnly1.SharedPropsInternal.Enabled = false;
			windowList0.SharedPropsInternal.Caption = "WindowList";
			viewPreviewLarge1.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.AlwaysShowText;
			viewPreviewLarge1.OptionSetKey = "Preview";
			viewPreviewLarge1.SharedPropsInternal.Caption = "ViewPreviewLarge";
			formatAssignReference1.SharedPropsInternal.Caption = "FormatAssignReference";
			formatAssignReference1.SharedPropsInternal.Enabled = false;
			formatPageNumbers1.SharedPropsInternal.Caption = "FormatPageNumbers";
			formatPageNumbers1.SharedPropsInternal.Enabled = false;
			copyAppearance = new Infragistics.Win.Appearance();
			copyAppearance.Image = Properties.Resources.Copy;
			copy1.SharedPropsInternal.AppearancesSmall.Appearance = copyAppearance;
			copy1.SharedPropsInternal.Caption = "Copy";
			copy1.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			close1.SharedPropsInternal.Caption = "Close";
			fileFormatPublication1.SharedPropsInternal.Caption = "FileFormatPublication";
			fileFormatPublication1.SharedPropsInternal.Enabled = false;
			helpCitaviOnlineFAQAppearance = new Infragistics.Win.Appearance();
			helpCitaviOnlineFAQAppearance.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.FAQ;
			helpCitaviOnlineFAQ.SharedPropsInternal.AppearancesSmall.Appearance = helpCitaviOnlineFAQAppearance;
			helpCitaviOnlineFAQ.SharedPropsInternal.Caption = "HelpCitaviOnlineFAQ";
			helpCitaviOnlineFeedback.SharedPropsInternal.Caption = "HelpCitaviOnlineFeedback";
			helpLicense.SharedPropsInternal.Caption = "HelpLicense";
			helpInfo.SharedPropsInternal.Caption = "HelpInfo";
			helpLiveUpdateAppearance = new Infragistics.Win.Appearance();
			helpLiveUpdateAppearance.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.CitaviUpdate;
			helpLiveUpdate.SharedPropsInternal.AppearancesSmall.Appearance = helpLiveUpdateAppearance;
			helpLiveUpdate.SharedPropsInternal.Caption = "HelpLiveUpdate";
			helpCitaviOnlineSupportAppearance = new Infragistics.Win.Appearance();
			helpCitaviOnlineSupportAppearance.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Support;
			helpCitaviOnlineSupport.SharedPropsInternal.AppearancesSmall.Appearance = helpCitaviOnlineSupportAppearance;
			helpCitaviOnlineSupport.SharedPropsInternal.Caption = "HelpCitaviOnlineSupport";
			helpCitaviOnline.SharedPropsInternal.Caption = "HelpCitaviOnline";
			helpCitaviManualAppearance = new Infragistics.Win.Appearance();
			helpCitaviManualAppearance.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Manual;
			helpCitaviManual.SharedPropsInternal.AppearancesSmall.Appearance = helpCitaviManualAppearance;
			helpCitaviManual.SharedPropsInternal.Caption = "HelpCitaviManual";
			helpCitaviManual.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.F1;
			showPublicationAssistant.SharedPropsInternal.Caption = "ShowPublicationAssistant";
			showPublicationAssistant.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.F7;
			windowMenu.SharedPropsInternal.Caption = "WindowMenu";
			windowMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            windowList1});
			helpMenu.SharedPropsInternal.Caption = "HelpMenu";
			helpCitaviManualLarge.InstanceProps.IsFirstInGroup = true;
			helpLiveUpdateLarge.InstanceProps.IsFirstInGroup = true;
			helpBuyCitaviLarge.InstanceProps.IsFirstInGroup = true;
			helpMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            helpCitaviManualLarge,
            helpCitaviOnlineSupportLarge,
            helpCitaviOnlineFeedbackLarge,
            helpLiveUpdateLarge,
            helpSetupUsbInstallationLarge,
            helpSetupRepairLarge,
            helpSetupChange,
            helpBuyCitaviLarge,
            helpLicenseLarge,
            helpInfoLarge});
			citations.SharedPropsInternal.Caption = "CitationMenu";
			showCitationStyleList1.InstanceProps.IsFirstInGroup = true;
			citations.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            showPublicationAssistantLarge,
            showCitationStyleList1});
			fileAddLarge.DropDownArrowStyle = Infragistics.Win.UltraWinToolbars.DropDownArrowStyle.Segmented;
			fileAddLargeAppearance = new Infragistics.Win.Appearance();
			fileAddLargeAppearance.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Open;
			fileAddLarge.SharedPropsInternal.AppearancesSmall.Appearance = fileAddLargeAppearance;
			fileAddLarge.SharedPropsInternal.Caption = "FileAdd";
			fileAddLarge.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnLarge;
			fileAddLarge.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
			fileAddLarge.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            recentDocumentsLarge});
			recentDocumentsList.MoreItemsText = "Weitere...";
			recentDocumentsList.SharedPropsInternal.Caption = "RecentList";
			documentsNodeContextMenu.SharedPropsInternal.Caption = "DocumentNodeContextMenu";
			editMoveUp2.InstanceProps.IsFirstInGroup = true;
			fileOpenOriginalDocument2.InstanceProps.IsFirstInGroup = true;
			citationMenu.InstanceProps.IsFirstInGroup = true;
			documentsNodeContextMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            fileAdd0,
            editMoveUp2,
            editMoveDown2,
            fileOpenOriginalDocument2,
            fileRescanDocument2,
            fileRemoveDocument2,
            citationMenu});
			standardContextMenu.SharedPropsInternal.Caption = "StandardContextMenu";
			citationMenu1.InstanceProps.IsFirstInGroup = true;
			standardContextMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            fileAdd1,
            citationMenu1});
			previewEditorContextMenu.SharedPropsInternal.Caption = "PreviewEditorContextMenu";
			fileAdd2.InstanceProps.IsFirstInGroup = true;
			citationMenu2.InstanceProps.IsFirstInGroup = true;
			viewPreview2.InstanceProps.IsFirstInGroup = true;
			previewEditorContextMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            copy2,
            fileAdd2,
            citationMenu2,
            viewPreview2});
			editShowReference0.SharedPropsInternal.Caption = "EditShowReference";
			placeholdersNodeContextMenu.SharedPropsInternal.Caption = "PlaceholderNodeContextMenu";
			formatYearOnly2.InstanceProps.IsFirstInGroup = true;
			formatYearOnly2.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.AlwaysShowText;
			formatPersonOnly2.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.AlwaysShowText;
			formatNoPar2.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.AlwaysShowText;
			formatBibOnly2.InstanceProps.IsFirstInGroup = true;
			formatBibOnly2.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.AlwaysShowText;
			formatNoBib2.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.AlwaysShowText;
			formatTextCit2.InstanceProps.IsFirstInGroup = true;
			formatTextCit2.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.AlwaysShowText;
			formatBibCit2.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.AlwaysShowText;
			formatFootCit2.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.AlwaysShowText;
			formatPageNumbers2.InstanceProps.IsFirstInGroup = true;
			editShowReference1.InstanceProps.IsFirstInGroup = true;
			viewPreview3.InstanceProps.IsFirstInGroup = true;
			placeholdersNodeContextMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            copy3,
            formatYearOnly2,
            formatPersonOnly2,
            formatNoPar2,
            formatBibOnly2,
            formatNoBib2,
            formatTextCit2,
            formatBibCit2,
            formatFootCit2,
            formatPageNumbers2,
            editShowReference1,
            formatAssignReference2,
            viewPreview3});
			formatIgnoreSequenceNumbers1.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.AlwaysShowText;
			formatIgnoreSequenceNumbers1.SharedPropsInternal.Caption = "FormatIgnoreSequenceNumbers";
			showCitationStyleList0.SharedPropsInternal.Caption = "ShowCitationStyleList";
			changeCitationStyle0.InstanceProps.IsFirstInGroup = true;
			editCitationStyles0.InstanceProps.IsFirstInGroup = true;
			showCitationStyleList0.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            changeCitationStyle0,
            citationStyleList0,
            editCitationStyles0});
			citationStyleList1.SharedPropsInternal.Caption = "CitationStyleList";
			changeCitationStyle1.SharedPropsInternal.Caption = "ChangeCitationStyle";
			editCitationStyles1.SharedPropsInternal.Caption = "EditCitationStyles";
			helpBuyCitavi0.SharedPropsInternal.Caption = "HelpBuyCitavi";
			helpSetupRepair0.SharedPropsInternal.Caption = "HelpSetupRepair";
			helpSetupChange0.SharedPropsInternal.Caption = "HelpSetupChange";
			helpSetupUsbInstallation0.SharedPropsInternal.Caption = "HelpSetupUSBInstallation";
			createFilterWithCitedReferences1.SharedPropsInternal.Caption = "CreateFilterWithCitedReferences";
			this.toolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            fileMenu,
            fileRemoveDocument0,
            fileRescanDocument1,
            editMoveUp0,
            editMoveDown0,
            editMenu,
            viewMenu,
            viewPreview1,
            fileOpenOriginalDocument1,
            viewPreviewSmall1,
            viewPreviewDefault1,
            formatMenu,
            formatNoPar1,
            formatBibOnly1,
            formatNoBib1,
            formatBibCit1,
            formatTextCit1,
            formatFootCit1,
            formatPersonOnly1,
            formatYearOnly1,
            windowList0,
            viewPreviewLarge1,
            formatAssignReference1,
            formatPageNumbers1,
            copy1,
            close1,
            fileFormatPublication1,
            helpCitaviOnlineFAQ,
            helpCitaviOnlineFeedback,
            helpLicense,
            helpInfo,
            helpLiveUpdate,
            helpCitaviOnlineSupport,
            helpCitaviOnline,
            helpCitaviManual,
            showPublicationAssistant,
            windowMenu,
            helpMenu,
            citations,
            fileAddLarge,
            recentDocumentsList,
            documentsNodeContextMenu,
            standardContextMenu,
            previewEditorContextMenu,
            editShowReference0,
            placeholdersNodeContextMenu,
            formatIgnoreSequenceNumbers1,
            showCitationStyleList0,
            citationStyleList1,
            changeCitationStyle1,
            editCitationStyles1,
            helpBuyCitavi0,
            helpSetupRepair0,
            helpSetupChange0,
            helpSetupUsbInstallation0,
            createFilterWithCitedReferences1});
			this._suspendUserInteractionPanel_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._suspendUserInteractionPanel_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.White;
			this._suspendUserInteractionPanel_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._suspendUserInteractionPanel_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._suspendUserInteractionPanel_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(870, 77);
			this._suspendUserInteractionPanel_Toolbars_Dock_Area_Right.Name = "_suspendUserInteractionPanel_Toolbars_Dock_Area_Right";
			this._suspendUserInteractionPanel_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 465);
			this._suspendUserInteractionPanel_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolbarsManager;
			this._suspendUserInteractionPanel_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._suspendUserInteractionPanel_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.White;
			this._suspendUserInteractionPanel_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._suspendUserInteractionPanel_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._suspendUserInteractionPanel_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._suspendUserInteractionPanel_Toolbars_Dock_Area_Top.Name = "_suspendUserInteractionPanel_Toolbars_Dock_Area_Top";
			this._suspendUserInteractionPanel_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(870, 77);
			this._suspendUserInteractionPanel_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolbarsManager;
			this._suspendUserInteractionPanel_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._suspendUserInteractionPanel_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.White;
			this._suspendUserInteractionPanel_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._suspendUserInteractionPanel_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._suspendUserInteractionPanel_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 542);
			this._suspendUserInteractionPanel_Toolbars_Dock_Area_Bottom.Name = "_suspendUserInteractionPanel_Toolbars_Dock_Area_Bottom";
			this._suspendUserInteractionPanel_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(870, 0);
			this._suspendUserInteractionPanel_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolbarsManager;
			this.startTimer.Tick += new System.EventHandler(this.startTimer_Tick);
			this.AcceptButton = this.formatButton;
			this.CancelButton = this.cancelledButton;
			this.ClientSize = new System.Drawing.Size(870, 565);
			this.Controls.Add(this.redrawPanel);
			this.MinimumSize = new System.Drawing.Size(730, 600);
			this.Name = "FormatPublicationForm";
			this.Text = "Publikation formatieren";
			this.splitterWrapperPanel.ResumeLayout(false);
			this.horizontalSplitContainer.Panel1.ResumeLayout(false);
			this.horizontalSplitContainer.Panel2.ResumeLayout(false);
			this.horizontalSplitContainer.ResumeLayout(false);
			this.verticalSplitContainer.Panel1.ResumeLayout(false);
			this.verticalSplitContainer.Panel1.PerformLayout();
			this.verticalSplitContainer.Panel2.ResumeLayout(false);
			this.verticalSplitContainer.Panel2.PerformLayout();
			this.verticalSplitContainer.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.mainTree)).EndInit();
			this.foundReferencesPanel.ResumeLayout(false);
			this.foundReferencesPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.referenceGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.referenceGridBindingSource)).EndInit();
			this.noReferencesFoundPanel.ResumeLayout(false);
			this.noReferencesFoundPanel.PerformLayout();
			this.paddingPanel.ResumeLayout(false);
			this.paddingPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.mainStatusBar)).EndInit();
			this.redrawPanel.ResumeLayout(false);
			this.suspendUserInteractionPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
