namespace ZenlaNia.Citavi.Shell
{
	public partial class KnowledgeItemFileForm : ProjectShellForm, ICitaviEntityDataForm
	{
		private void InitializeComponent()
		{
			this.components = new global::System.ComponentModel.Container();
			Infragistics.Win.UltraWinToolbars.OptionSet toolbarsManager_OptionSet = new Infragistics.Win.UltraWinToolbars.OptionSet("ParagraphAlignment");
			Infragistics.Win.UltraWinToolbars.OptionSet toolbarsManager_OptionSet_1 = new Infragistics.Win.UltraWinToolbars.OptionSet("BulletsAndNumbering");
			Infragistics.Win.UltraWinToolbars.UltraToolbar toolbarsManager_UltraToolbar_Menu = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Menu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool menu_FileMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool menu_EditMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("EditMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool menu_WindowMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("WindowMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool menu_HelpMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("HelpMenu");
			Infragistics.Win.UltraWinToolbars.UltraToolbar toolbarsManager_UltraToolbar_Standard = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Standard");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_Save = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_Copy = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_Copy_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_Paste = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool menu_ImageContextMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ImageContextMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_Cut = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_Copy_2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_Paste_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_Delete = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool menu_FileMenu_1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_NewCommentOnQuotation = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewCommentOnQuotation");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool menu_NewKnowledgeItemMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("NewKnowledgeItemMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_Save_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_FileDelete = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileDelete");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_Close = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool menu_EditMenu_1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("EditMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_Cut_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_Copy_3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_Paste_2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_Delete_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_SelectAll = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectAll");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_Copy_4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_Paste_3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
			Infragistics.Win.Appearance appearance_1 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_Cut_2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
			Infragistics.Win.Appearance appearance_2 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_Delete_2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
			Infragistics.Win.Appearance appearance_3 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_SelectAll_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectAll");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool menu_NewKnowledgeItemMenu_1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("NewKnowledgeItemMenu");
			Infragistics.Win.Appearance appearance_4 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_NewQuotationDirect = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewQuotationDirect");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_NewQuotationIndirect = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewQuotationIndirect");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_NewQuotationSummary = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewQuotationSummary");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_NewQuotationFile = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewQuotationFile");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_NewQuotationComment = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewQuotationComment");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_NewThoughtText = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewThoughtText");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_NewThoughtFile = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewThoughtFile");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_NewQuotationFile_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewQuotationFile");
			Infragistics.Win.Appearance appearance_5 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_NewThoughtText_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewThoughtText");
			Infragistics.Win.Appearance appearance_6 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance_7 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_NewThoughtFile_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewThoughtFile");
			Infragistics.Win.Appearance appearance_8 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance_9 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool menu_CategoriesEditorContextMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("CategoriesEditorContextMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_ShowPropertyEditor = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowPropertyEditor");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_Copy_5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool menu_CoreStatementEditorContextMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("CoreStatementEditorContextMenu");
			Infragistics.Win.UltraWinToolbars.StateButtonTool btn_GenerateCoreStatementAutomatically = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GenerateCoreStatementAutomatically", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_Cut_3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_Copy_6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_Paste_4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_SelectAll_2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectAll");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool menu_SpecialChars = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SpecialChars");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_Close_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_HelpCitaviOnlineFAQ = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpCitaviOnlineFAQ");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_HelpAccount = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpAccount");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_HelpInfo = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpInfo");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_HelpLiveUpdate = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpLiveUpdate");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_HelpCitaviOnlineSupport = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpCitaviOnlineSupport");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_Feedback = new Infragistics.Win.UltraWinToolbars.ButtonTool("Feedback");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_HelpCitaviOnline = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpCitaviOnline");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_HelpCitaviManual = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpCitaviManual");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool menu_HelpMenu_1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("HelpMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_HelpCitaviManual_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpCitaviManual");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_HelpCitaviOnline_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpCitaviOnline");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_HelpCitaviOnlineFAQ_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpCitaviOnlineFAQ");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_HelpCitaviOnlineSupport_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpCitaviOnlineSupport");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_Feedback_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Feedback");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_HelpLiveUpdate_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpLiveUpdate");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_HelpAccount_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpAccount");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_HelpInfo_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpInfo");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_Save_2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save");
			Infragistics.Win.Appearance appearance_10 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ListTool tool_WindowList = new Infragistics.Win.UltraWinToolbars.ListTool("WindowList");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool menu_WindowMenu_1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("WindowMenu");
			Infragistics.Win.UltraWinToolbars.ListTool tool_WindowList_1 = new Infragistics.Win.UltraWinToolbars.ListTool("WindowList");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_FileDelete_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileDelete");
			Infragistics.Win.Appearance appearance_11 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_SpecialCharsCharMap = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsCharMap");
			Infragistics.Win.Appearance appearance_12 = new Infragistics.Win.Appearance();
			global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(KnowledgeItemFileForm));
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_SpecialCharsConvertTextToUnicodeCharacter = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsConvertTextToUnicodeCharacter");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_SpecialCharsBrackets = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsBrackets");
			Infragistics.Win.Appearance appearance_13 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_SpecialCharsDash = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsDash");
			Infragistics.Win.Appearance appearance_14 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_SpecialCharsGuillemets = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsGuillemets");
			Infragistics.Win.Appearance appearance_15 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_SpecialCharsGuillemetsSingle = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsGuillemetsSingle");
			Infragistics.Win.Appearance appearance_16 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance_17 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_SpecialCharsEllipsis = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsEllipsis");
			Infragistics.Win.Appearance appearance_18 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_SpecialCharsParentheses = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsParentheses");
			Infragistics.Win.Appearance appearance_19 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_SpecialCharsUpperQuotes = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsUpperQuotes");
			Infragistics.Win.Appearance appearance_20 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_SpecialCharsUpperQuotesSingle = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsUpperQuotesSingle");
			Infragistics.Win.Appearance appearance_21 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_SpecialCharsBracketsWithEllipsis = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsBracketsWithEllipsis");
			Infragistics.Win.Appearance appearance_22 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_SpecialCharsGuillemetsGerman = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsGuillemetsGerman");
			Infragistics.Win.Appearance appearance_23 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_SpecialCharsGuillemetsSingleGerman = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsGuillemetsSingleGerman");
			Infragistics.Win.Appearance appearance_24 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance_25 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_SpecialCharsLowerUpperQuotes = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsLowerUpperQuotes");
			Infragistics.Win.Appearance appearance_26 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_SpecialCharsLowerUpperQuotesSingle = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsLowerUpperQuotesSingle");
			Infragistics.Win.Appearance appearance_27 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_SpecialCharsParenthesesWithEllipsis = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsParenthesesWithEllipsis");
			Infragistics.Win.Appearance appearance_28 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_SpecialCharsHalf = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsHalf");
			Infragistics.Win.Appearance appearance_29 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_SpecialCharsOneThird = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsOneThird");
			Infragistics.Win.Appearance appearance_30 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_SpecialCharsOneQuarter = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsOneQuarter");
			Infragistics.Win.Appearance appearance_31 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_SpecialCharsNonBreakingSpace = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsNonBreakingSpace");
			Infragistics.Win.Appearance appearance_32 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_SpecialCharsNonBreakingHyphen = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsNonBreakingHyphen");
			Infragistics.Win.Appearance appearance_33 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool menu_SpecialChars_1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SpecialChars");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_SpecialCharsNonBreakingSpace_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsNonBreakingSpace");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_SpecialCharsNonBreakingHyphen_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsNonBreakingHyphen");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_SpecialCharsZeroWidthBreakingOpportunity = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsZeroWidthBreakingOpportunity");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_SpecialCharsSoftHyphen = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsSoftHyphen");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_SpecialCharsBracketsWithEllipsis_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsBracketsWithEllipsis");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_SpecialCharsParenthesesWithEllipsis_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsParenthesesWithEllipsis");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_SpecialCharsEllipsis_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsEllipsis");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_SpecialCharsDash_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsDash");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_SpecialCharsLowerUpperQuotes_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsLowerUpperQuotes");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_SpecialCharsLowerUpperQuotesSingle_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsLowerUpperQuotesSingle");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_SpecialCharsUpperQuotes_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsUpperQuotes");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_SpecialCharsUpperQuotesSingle_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsUpperQuotesSingle");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_SpecialCharsGuillemets_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsGuillemets");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_SpecialCharsGuillemetsSingle_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsGuillemetsSingle");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_SpecialCharsGuillemetsGerman_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsGuillemetsGerman");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_SpecialCharsGuillemetsSingleGerman_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsGuillemetsSingleGerman");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_SpecialCharsHalf_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsHalf");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_SpecialCharsOneThird_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsOneThird");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_SpecialCharsOneQuarter_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsOneQuarter");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_SpecialCharsBrackets_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsBrackets");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_SpecialCharsParentheses_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsParentheses");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_SpecialCharsConvertTextToUnicodeCharacter_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsConvertTextToUnicodeCharacter");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_SpecialCharsCharMap_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsCharMap");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_NewQuotationDirect_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewQuotationDirect");
			Infragistics.Win.Appearance appearance_34 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_NewQuotationIndirect_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewQuotationIndirect");
			Infragistics.Win.Appearance appearance_35 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_NewQuotationSummary_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewQuotationSummary");
			Infragistics.Win.Appearance appearance_36 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_NewQuotationComment_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewQuotationComment");
			Infragistics.Win.Appearance appearance_37 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_NewCommentOnQuotation_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewCommentOnQuotation");
			Infragistics.Win.Appearance appearance_38 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_ShowPropertyEditor_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowPropertyEditor");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool menu_PageRangeEditorContextMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("PageRangeEditorContextMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_ShowPropertyEditor_2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowPropertyEditor");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_Cut_4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_Copy_7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_Paste_5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_SelectAll_3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectAll");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool menu_SpecialChars_2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SpecialChars");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool menu_KeywordsEditorContextMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("KeywordsEditorContextMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_ShowPropertyEditor_3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowPropertyEditor");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_Cut_5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_Copy_8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_Paste_6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_PasteKeywords = new Infragistics.Win.UltraWinToolbars.ButtonTool("PasteKeywords");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_SelectAll_4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectAll");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool menu_SpecialChars_3 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SpecialChars");
			Infragistics.Win.UltraWinToolbars.StateButtonTool btn_GenerateCoreStatementAutomatically_1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GenerateCoreStatementAutomatically", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_SpecialCharsZeroWidthBreakingOpportunity_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsZeroWidthBreakingOpportunity");
			Infragistics.Win.Appearance appearance_39 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_SpecialCharsSoftHyphen_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsSoftHyphen");
			Infragistics.Win.Appearance appearance_40 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_PasteKeywords_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PasteKeywords");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool menu_GroupsEditorContextMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("GroupsEditorContextMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_ShowPropertyEditor_4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowPropertyEditor");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_Cut_6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_Copy_9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_Paste_7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
			Infragistics.Win.UltraWinToolbars.ButtonTool btn_SelectAll_5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectAll");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool menu_SpecialChars_4 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SpecialChars");
			this.pageRangeEditor = new ZenlaNia.Controls.TextEditor();
			this.coreStatementEditor = new ZenlaNia.Controls.TextEditor();
			this.categoriesLabel = new ZenlaNia.Controls.Label();
			this.categoriesEditor = new ZenlaNia.Citavi.Shell.Controls.Editors.CitaviCategoryTextEditor();
			this.pageRangeLabel = new ZenlaNia.Controls.Label();
			this.coreStatementLabel = new ZenlaNia.Controls.Label();
			this.previewLabel = new ZenlaNia.Controls.Label();
			this.cancelledButton = new ZenlaNia.Controls.Button();
			this.okButton = new ZenlaNia.Controls.Button();
			this.paddingPanel = new global::System.Windows.Forms.Panel();
			this.contentPanel = new global::System.Windows.Forms.Panel();
			this.createdModifedInfoMenuButton = new ZenlaNia.Controls.MenuButton3();
			this.chainButton = new ZenlaNia.Controls.MenuButton3();
			this.previewControlPanel = new global::System.Windows.Forms.Panel();
			this.previewControl = new ZenlaNia.Citavi.Shell.Controls.Preview.PreviewControl();
			this.addressBrowseButton = new ZenlaNia.Controls.Button();
			this.groupsEditor = new ZenlaNia.Controls.TextEditor();
			this.keywordsEditor = new ZenlaNia.Controls.TextEditor();
			this.groupsLabel = new ZenlaNia.Controls.Label();
			this.keywordsLabel = new ZenlaNia.Controls.Label();
			this.imageDescriptionEditor = new ZenlaNia.Controls.TextEditor();
			this.addressEditor = new ZenlaNia.Controls.TextEditor();
			this.addressLabel = new ZenlaNia.Controls.Label();
			this.imageDescriptionLabel = new ZenlaNia.Controls.Label();
			this.referenceLabel = new ZenlaNia.Controls.Label();
			this.helpBox = new ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox();
			this.toolbarsManager = new ZenlaNia.Controls.ToolbarsManager(this.components);
			this._KnowledgeItemImageForm_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._KnowledgeItemImageForm_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._KnowledgeItemImageForm_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._KnowledgeItemImageForm_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.focusTimer = new global::System.Windows.Forms.Timer(this.components);
			this.paddingPanel.SuspendLayout();
			this.contentPanel.SuspendLayout();
			this.previewControlPanel.SuspendLayout();
			((global::System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).BeginInit();
			this.SuspendLayout();
			// 
			// pageRangeEditor
			// 
			this.pageRangeEditor.AllowContextMenu = false;
			this.pageRangeEditor.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
			this.helpBox.SetCitaviHelpProvider_HelpContext(this.pageRangeEditor, (global::ZenlaNia.Citavi.HelpContext)(318));
			this.toolbarsManager.SetContextMenuUltra(this.pageRangeEditor, "PageRangeEditorContextMenu");
			this.pageRangeEditor.Cursor = global::System.Windows.Forms.Cursors.IBeam;
			this.pageRangeEditor.DetectLinks = true;
			this.pageRangeEditor.Location = new global::System.Drawing.Point(130, 274);
			this.pageRangeEditor.Name = "pageRangeEditor";
			this.pageRangeEditor.Size = new global::System.Drawing.Size(514, 21);
			this.pageRangeEditor.TabIndex = 7;
			this.pageRangeEditor.Validating += new global::System.ComponentModel.CancelEventHandler(this.pageRangeEditor_Validating);
			// 
			// coreStatementEditor
			// 
			this.coreStatementEditor.AllowContextMenu = false;
			this.coreStatementEditor.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
			this.helpBox.SetCitaviHelpProvider_HelpContext(this.coreStatementEditor, (global::ZenlaNia.Citavi.HelpContext)(310));
			this.toolbarsManager.SetContextMenuUltra(this.coreStatementEditor, "CoreStatementEditorContextMenu");
			this.coreStatementEditor.EnterBehavior = ZenlaNia.Controls.TextEditorEnterBehavior.SuppressEnterAndTab;
			this.coreStatementEditor.Location = new global::System.Drawing.Point(130, 30);
			this.coreStatementEditor.Multiline = true;
			this.coreStatementEditor.Name = "coreStatementEditor";
			this.coreStatementEditor.ScrollBars = global::System.Windows.Forms.RichTextBoxScrollBars.Vertical;
			this.coreStatementEditor.Size = new global::System.Drawing.Size(514, 36);
			this.coreStatementEditor.TabIndex = 2;
			this.coreStatementEditor.Validating += new global::System.ComponentModel.CancelEventHandler(this.coreStatementEditor_Validating);
			// 
			// categoriesLabel
			// 
			this.categoriesLabel.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left;
			this.helpBox.SetCitaviHelpProvider_HelpContext(this.categoriesLabel, (global::ZenlaNia.Citavi.HelpContext)(311));
			this.categoriesLabel.Location = new global::System.Drawing.Point(0, 357);
			this.categoriesLabel.Name = "categoriesLabel";
			this.categoriesLabel.Size = new global::System.Drawing.Size(67, 15);
			this.categoriesLabel.Style = ZenlaNia.Controls.LabelStyle.Link;
			this.categoriesLabel.TabIndex = 13;
			this.categoriesLabel.TabStop = true;
			this.categoriesLabel.Text = "Kategorien:";
			this.categoriesLabel.LinkClicked += new global::System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.categoriesLabel_LinkClicked);
			// 
			// categoriesEditor
			// 
			this.categoriesEditor.AllowContextMenu = false;
			this.categoriesEditor.AllowPaste = false;
			this.categoriesEditor.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
			this.helpBox.SetCitaviHelpProvider_HelpContext(this.categoriesEditor, (global::ZenlaNia.Citavi.HelpContext)(311));
			this.toolbarsManager.SetContextMenuUltra(this.categoriesEditor, "CategoriesEditorContextMenu");
			this.categoriesEditor.Location = new global::System.Drawing.Point(130, 354);
			this.categoriesEditor.Name = "categoriesEditor";
			this.categoriesEditor.Size = new global::System.Drawing.Size(514, 21);
			this.categoriesEditor.TabIndex = 14;
			// 
			// pageRangeLabel
			// 
			this.pageRangeLabel.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left;
			this.helpBox.SetCitaviHelpProvider_HelpContext(this.pageRangeLabel, (global::ZenlaNia.Citavi.HelpContext)(318));
			this.pageRangeLabel.Location = new global::System.Drawing.Point(0, 276);
			this.pageRangeLabel.Name = "pageRangeLabel";
			this.pageRangeLabel.Size = new global::System.Drawing.Size(42, 15);
			this.pageRangeLabel.Style = ZenlaNia.Controls.LabelStyle.Link;
			this.pageRangeLabel.TabIndex = 6;
			this.pageRangeLabel.TabStop = true;
			this.pageRangeLabel.Text = "Seiten:";
			this.pageRangeLabel.LinkClicked += new global::System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.pageRangeLabel_LinkClicked);
			// 
			// coreStatementLabel
			// 
			this.helpBox.SetCitaviHelpProvider_HelpContext(this.coreStatementLabel, (global::ZenlaNia.Citavi.HelpContext)(310));
			this.coreStatementLabel.Location = new global::System.Drawing.Point(0, 33);
			this.coreStatementLabel.Name = "coreStatementLabel";
			this.coreStatementLabel.Size = new global::System.Drawing.Size(55, 15);
			this.coreStatementLabel.TabIndex = 1;
			this.coreStatementLabel.Text = "Legende:";
			// 
			// previewLabel
			// 
			this.previewLabel.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
			this.helpBox.SetCitaviHelpProvider_HelpContext(this.previewLabel, (global::ZenlaNia.Citavi.HelpContext)(313));
			this.previewLabel.Location = new global::System.Drawing.Point(0, 79);
			this.previewLabel.Name = "previewLabel";
			this.previewLabel.Size = new global::System.Drawing.Size(59, 15);
			this.previewLabel.TabIndex = 3;
			this.previewLabel.Text = "Vorschau:";
			// 
			// cancelledButton
			// 
			this.cancelledButton.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right;
			this.cancelledButton.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
			this.cancelledButton.Location = new global::System.Drawing.Point(559, 409);
			this.cancelledButton.Margin = new global::System.Windows.Forms.Padding(6, 10, 20, 10);
			this.cancelledButton.Name = "cancelledButton";
			this.cancelledButton.Size = new global::System.Drawing.Size(85, 23);
			this.cancelledButton.TabIndex = 20;
			this.cancelledButton.Text = "Cancel";
			this.cancelledButton.Click += new global::System.EventHandler(this.cancelledButton_Click);
			// 
			// okButton
			// 
			this.okButton.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right;
			this.okButton.Location = new global::System.Drawing.Point(468, 409);
			this.okButton.Name = "okButton";
			this.okButton.Size = new global::System.Drawing.Size(85, 23);
			this.okButton.TabIndex = 19;
			this.okButton.Text = "OK";
			this.okButton.Click += new global::System.EventHandler(this.okButton_Click);
			// 
			// paddingPanel
			// 
			this.paddingPanel.Controls.Add(this.contentPanel);
			this.paddingPanel.Cursor = global::System.Windows.Forms.Cursors.Default;
			this.paddingPanel.Dock = global::System.Windows.Forms.DockStyle.Fill;
			this.paddingPanel.Location = new global::System.Drawing.Point(0, 77);
			this.paddingPanel.Name = "paddingPanel";
			this.paddingPanel.Padding = new global::System.Windows.Forms.Padding(20, 20, 20, 10);
			this.paddingPanel.Size = new global::System.Drawing.Size(684, 462);
			this.paddingPanel.TabIndex = 0;
			// 
			// contentPanel
			// 
			this.contentPanel.Controls.Add(this.createdModifedInfoMenuButton);
			this.contentPanel.Controls.Add(this.chainButton);
			this.contentPanel.Controls.Add(this.pageRangeEditor);
			this.contentPanel.Controls.Add(this.previewControlPanel);
			this.contentPanel.Controls.Add(this.addressBrowseButton);
			this.contentPanel.Controls.Add(this.groupsEditor);
			this.contentPanel.Controls.Add(this.keywordsEditor);
			this.contentPanel.Controls.Add(this.okButton);
			this.contentPanel.Controls.Add(this.groupsLabel);
			this.contentPanel.Controls.Add(this.cancelledButton);
			this.contentPanel.Controls.Add(this.keywordsLabel);
			this.contentPanel.Controls.Add(this.coreStatementEditor);
			this.contentPanel.Controls.Add(this.categoriesLabel);
			this.contentPanel.Controls.Add(this.categoriesEditor);
			this.contentPanel.Controls.Add(this.imageDescriptionEditor);
			this.contentPanel.Controls.Add(this.addressEditor);
			this.contentPanel.Controls.Add(this.pageRangeLabel);
			this.contentPanel.Controls.Add(this.coreStatementLabel);
			this.contentPanel.Controls.Add(this.previewLabel);
			this.contentPanel.Controls.Add(this.addressLabel);
			this.contentPanel.Controls.Add(this.imageDescriptionLabel);
			this.contentPanel.Controls.Add(this.referenceLabel);
			this.contentPanel.Dock = global::System.Windows.Forms.DockStyle.Fill;
			this.contentPanel.Location = new global::System.Drawing.Point(20, 20);
			this.contentPanel.Name = "contentPanel";
			this.contentPanel.Size = new global::System.Drawing.Size(644, 432);
			this.contentPanel.TabIndex = 0;
			// 
			// createdModifedInfoMenuButton
			// 
			this.createdModifedInfoMenuButton.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left;
			this.createdModifedInfoMenuButton.FlatAppearance.BorderSize = 0;
			this.createdModifedInfoMenuButton.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.CreatedModifiedInfo;
			this.createdModifedInfoMenuButton.Location = new global::System.Drawing.Point(0, 408);
			this.createdModifedInfoMenuButton.Name = "createdModifedInfoMenuButton";
			this.createdModifedInfoMenuButton.Padding = new global::System.Windows.Forms.Padding(0, 0, 2, 1);
			this.createdModifedInfoMenuButton.Size = new global::System.Drawing.Size(24, 24);
			this.createdModifedInfoMenuButton.TabIndex = 21;
			this.createdModifedInfoMenuButton.UseVisualStyleBackColor = true;
			this.createdModifedInfoMenuButton.Click += new global::System.EventHandler(this.createdModifedInfoMenuButton_Click);
			// 
			// chainButton
			// 
			this.chainButton.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right;
			this.chainButton.CausesValidation = false;
			this.chainButton.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Chain;
			this.chainButton.Location = new global::System.Drawing.Point(620, 0);
			this.chainButton.Name = "chainButton";
			this.chainButton.Size = new global::System.Drawing.Size(24, 24);
			this.chainButton.TabIndex = 21;
			this.chainButton.Visible = false;
			this.chainButton.Click += new global::System.EventHandler(this.chainButton_Click);
			// 
			// previewControlPanel
			// 
			this.previewControlPanel.Anchor = ((global::System.Windows.Forms.AnchorStyles)((((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom) 
									| global::System.Windows.Forms.AnchorStyles.Left) 
									| global::System.Windows.Forms.AnchorStyles.Right)));
			this.previewControlPanel.Controls.Add(this.previewControl);
			this.previewControlPanel.Location = new global::System.Drawing.Point(130, 76);
			this.previewControlPanel.Margin = new global::System.Windows.Forms.Padding(0, 10, 0, 0);
			this.previewControlPanel.Name = "previewControlPanel";
			this.previewControlPanel.Padding = new global::System.Windows.Forms.Padding(1);
			this.previewControlPanel.Size = new global::System.Drawing.Size(514, 152);
			this.previewControlPanel.TabIndex = 4;
			this.previewControlPanel.Paint += new global::System.Windows.Forms.PaintEventHandler(this.previewControlPanel_Paint);
			// 
			// previewControl
			// 
			this.previewControl.AllowDrop = true;
			this.helpBox.SetCitaviHelpProvider_HelpContext(this.previewControl, (global::ZenlaNia.Citavi.HelpContext)(313));
			this.previewControl.Dock = global::System.Windows.Forms.DockStyle.Fill;
			this.previewControl.Location = new global::System.Drawing.Point(1, 1);
			this.previewControl.Name = "previewControl";
			this.previewControl.Size = new global::System.Drawing.Size(512, 150);
			this.previewControl.Style = ZenlaNia.Citavi.Shell.Controls.Preview.PreviewControlStyle.KnowledgeItemFileForm;
			this.previewControl.TabIndex = 0;
			this.previewControl.DragDrop += new global::System.Windows.Forms.DragEventHandler(this.previewControl_DragDrop);
			this.previewControl.DragEnter += new global::System.Windows.Forms.DragEventHandler(this.previewControl_DragEnter);
			this.previewControl.Enter += new global::System.EventHandler(this.previewControl_Enter);
			this.previewControl.Leave += new global::System.EventHandler(this.previewControl_Leave);
			// 
			// addressBrowseButton
			// 
			this.addressBrowseButton.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right;
			this.addressBrowseButton.Location = new global::System.Drawing.Point(544, 303);
			this.addressBrowseButton.Name = "addressBrowseButton";
			this.addressBrowseButton.Size = new global::System.Drawing.Size(100, 23);
			this.addressBrowseButton.TabIndex = 10;
			this.addressBrowseButton.Text = "Durchsuchen...";
			this.addressBrowseButton.Click += new global::System.EventHandler(this.addressBrowseButton_Click);
			// 
			// groupsEditor
			// 
			this.groupsEditor.AllowContextMenu = false;
			this.groupsEditor.AllowUndo = false;
			this.groupsEditor.Anchor = ((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left) 
									| global::System.Windows.Forms.AnchorStyles.Right)));
			this.helpBox.SetCitaviHelpProvider_HelpContext(this.groupsEditor, (global::ZenlaNia.Citavi.HelpContext)(315));
			this.toolbarsManager.SetContextMenuUltra(this.groupsEditor, "GroupsEditorContextMenu");
			this.groupsEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
			this.groupsEditor.Location = new global::System.Drawing.Point(130, 374);
			this.groupsEditor.Name = "groupsEditor";
			this.groupsEditor.Size = new global::System.Drawing.Size(514, 21);
			this.groupsEditor.TabIndex = 16;
			this.groupsEditor.BeforeDropDown += new global::System.EventHandler(this.groupsEditor_BeforeDropDown);
			this.groupsEditor.Validating += new global::System.ComponentModel.CancelEventHandler(this.groupsEditor_Validating);
			// 
			// keywordsEditor
			// 
			this.keywordsEditor.AllowContextMenu = false;
			this.keywordsEditor.AllowUndo = false;
			this.keywordsEditor.Anchor = ((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left) 
									| global::System.Windows.Forms.AnchorStyles.Right)));
			this.helpBox.SetCitaviHelpProvider_HelpContext(this.keywordsEditor, (global::ZenlaNia.Citavi.HelpContext)(316));
			this.toolbarsManager.SetContextMenuUltra(this.keywordsEditor, "KeywordsEditorContextMenu");
			this.keywordsEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
			this.keywordsEditor.Location = new global::System.Drawing.Point(130, 334);
			this.keywordsEditor.Name = "keywordsEditor";
			this.keywordsEditor.Size = new global::System.Drawing.Size(514, 21);
			this.keywordsEditor.TabIndex = 12;
			this.keywordsEditor.BeforeDropDown += new global::System.EventHandler(this.keywordsEditor_BeforeDropDown);
			this.keywordsEditor.Validating += new global::System.ComponentModel.CancelEventHandler(this.keywordsEditor_Validating);
			// 
			// groupsLabel
			// 
			this.groupsLabel.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left;
			this.helpBox.SetCitaviHelpProvider_HelpContext(this.groupsLabel, (global::ZenlaNia.Citavi.HelpContext)(315));
			this.groupsLabel.Location = new global::System.Drawing.Point(-1, 377);
			this.groupsLabel.Name = "groupsLabel";
			this.groupsLabel.Size = new global::System.Drawing.Size(56, 15);
			this.groupsLabel.Style = ZenlaNia.Controls.LabelStyle.Link;
			this.groupsLabel.TabIndex = 15;
			this.groupsLabel.TabStop = true;
			this.groupsLabel.Text = "Gruppen:";
			this.groupsLabel.LinkClicked += new global::System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.groupsLabel_LinkClicked);
			// 
			// keywordsLabel
			// 
			this.keywordsLabel.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left;
			this.helpBox.SetCitaviHelpProvider_HelpContext(this.keywordsLabel, (global::ZenlaNia.Citavi.HelpContext)(316));
			this.keywordsLabel.Location = new global::System.Drawing.Point(0, 337);
			this.keywordsLabel.Name = "keywordsLabel";
			this.keywordsLabel.Size = new global::System.Drawing.Size(79, 15);
			this.keywordsLabel.Style = ZenlaNia.Controls.LabelStyle.Link;
			this.keywordsLabel.TabIndex = 11;
			this.keywordsLabel.TabStop = true;
			this.keywordsLabel.Text = "Schlagwörter:";
			this.keywordsLabel.LinkClicked += new global::System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.keywordsLabel_LinkClicked);
			// 
			// imageDescriptionEditor
			// 
			this.imageDescriptionEditor.Anchor = ((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left) 
									| global::System.Windows.Forms.AnchorStyles.Right)));
			this.helpBox.SetCitaviHelpProvider_HelpContext(this.imageDescriptionEditor, (global::ZenlaNia.Citavi.HelpContext)(314));
			this.imageDescriptionEditor.Cursor = global::System.Windows.Forms.Cursors.IBeam;
			this.imageDescriptionEditor.DetectLinks = true;
			this.imageDescriptionEditor.EnterBehavior = ZenlaNia.Controls.TextEditorEnterBehavior.SuppressEnterAndTab;
			this.imageDescriptionEditor.Location = new global::System.Drawing.Point(130, 239);
			this.imageDescriptionEditor.Multiline = true;
			this.imageDescriptionEditor.Name = "imageDescriptionEditor";
			this.imageDescriptionEditor.ScrollBars = global::System.Windows.Forms.RichTextBoxScrollBars.Vertical;
			this.imageDescriptionEditor.Size = new global::System.Drawing.Size(514, 36);
			this.imageDescriptionEditor.TabIndex = 5;
			this.imageDescriptionEditor.Validating += new global::System.ComponentModel.CancelEventHandler(this.imageDescriptionEditor_Validating);
			// 
			// addressEditor
			// 
			this.addressEditor.Anchor = ((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left) 
									| global::System.Windows.Forms.AnchorStyles.Right)));
			this.helpBox.SetCitaviHelpProvider_HelpContext(this.addressEditor, (global::ZenlaNia.Citavi.HelpContext)(312));
			this.addressEditor.Location = new global::System.Drawing.Point(130, 304);
			this.addressEditor.Margin = new global::System.Windows.Forms.Padding(0, 10, 0, 10);
			this.addressEditor.Name = "addressEditor";
			this.addressEditor.Size = new global::System.Drawing.Size(408, 21);
			this.addressEditor.TabIndex = 9;
			this.addressEditor.Validated += new global::System.EventHandler(this.addressEditor_Validated);
			// 
			// addressLabel
			// 
			this.addressLabel.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left;
			this.helpBox.SetCitaviHelpProvider_HelpContext(this.addressLabel, (global::ZenlaNia.Citavi.HelpContext)(312));
			this.addressLabel.Location = new global::System.Drawing.Point(0, 305);
			this.addressLabel.Name = "addressLabel";
			this.addressLabel.Size = new global::System.Drawing.Size(34, 15);
			this.addressLabel.TabIndex = 8;
			this.addressLabel.LinkClicked += new global::System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.addressLabel_LinkClicked);
			this.addressLabel.Text = "Pfad:";
			// 
			// imageDescriptionLabel
			// 
			this.imageDescriptionLabel.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left;
			this.helpBox.SetCitaviHelpProvider_HelpContext(this.imageDescriptionLabel, (global::ZenlaNia.Citavi.HelpContext)(314));
			this.imageDescriptionLabel.Location = new global::System.Drawing.Point(0, 242);
			this.imageDescriptionLabel.Name = "imageDescriptionLabel";
			this.imageDescriptionLabel.Size = new global::System.Drawing.Size(82, 15);
			this.imageDescriptionLabel.TabIndex = 4;
			this.imageDescriptionLabel.Text = "Beschreibung:";
			// 
			// referenceLabel
			// 
			this.referenceLabel.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
			this.referenceLabel.Location = new global::System.Drawing.Point(0, 0);
			this.referenceLabel.Name = "referenceLabel";
			this.referenceLabel.Size = new global::System.Drawing.Size(30, 15);
			this.referenceLabel.Style = ZenlaNia.Controls.LabelStyle.Link;
			this.referenceLabel.TabIndex = 0;
			this.referenceLabel.TabStop = true;
			this.referenceLabel.Text = "Titel";
			this.referenceLabel.LinkClicked += new global::System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.referenceLabel_LinkClicked);
			// 
			// helpBox
			// 
			this.helpBox.Dock = global::System.Windows.Forms.DockStyle.Right;
			this.helpBox.Location = new global::System.Drawing.Point(684, 77);
			this.helpBox.Name = "helpBox";
			this.helpBox.Size = new global::System.Drawing.Size(200, 462);
			this.helpBox.TabIndex = 1;
			// 
			// toolbarsManager
			// 
			this.toolbarsManager.DesignerFlags = 1;
			this.toolbarsManager.DockWithinContainer = this;
			this.toolbarsManager.DockWithinContainerBaseType = typeof(ZenlaNia.Citavi.Shell.ProjectShellForm);
			this.toolbarsManager.OptionSets.Add(toolbarsManager_OptionSet);
			this.toolbarsManager.OptionSets.Add(toolbarsManager_OptionSet_1);
			this.toolbarsManager.ShowFullMenusDelay = 500;
			toolbarsManager_UltraToolbar_Menu.DockedColumn = 0;
			toolbarsManager_UltraToolbar_Menu.DockedRow = 0;
			toolbarsManager_UltraToolbar_Menu.IsMainMenuBar = true;
			toolbarsManager_UltraToolbar_Menu.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            menu_FileMenu,
            menu_EditMenu,
            menu_WindowMenu,
            menu_HelpMenu});
			toolbarsManager_UltraToolbar_Menu.Text = "Menu";
			btn_Save.InstanceProps.IsFirstInGroup = true;
			toolbarsManager_UltraToolbar_Standard.DockedColumn = 0;
			toolbarsManager_UltraToolbar_Standard.DockedRow = 1;
			btn_Copy.InstanceProps.IsFirstInGroup = true;
			toolbarsManager_UltraToolbar_Standard.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            btn_Save,
            btn_Copy,
            btn_Copy_1,
            btn_Paste});
			toolbarsManager_UltraToolbar_Standard.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
			toolbarsManager_UltraToolbar_Standard.Text = "Standard";
			this.toolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            toolbarsManager_UltraToolbar_Menu,
            toolbarsManager_UltraToolbar_Standard});
			menu_ImageContextMenu.SharedPropsInternal.Caption = "ImageContextMenu";
			btn_Cut.InstanceProps.IsFirstInGroup = true;
			btn_Delete.InstanceProps.IsFirstInGroup = true;
			menu_ImageContextMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            btn_Cut,
            btn_Copy_2,
            btn_Paste_1,
            btn_Delete});
			menu_FileMenu_1.SharedPropsInternal.Caption = "FileMenu";
			btn_Save_1.InstanceProps.IsFirstInGroup = true;
			btn_FileDelete.InstanceProps.IsFirstInGroup = true;
			btn_Close.InstanceProps.IsFirstInGroup = true;
			menu_FileMenu_1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            btn_NewCommentOnQuotation,
            menu_NewKnowledgeItemMenu,
            btn_Save_1,
            btn_FileDelete,
            btn_Close});
			menu_EditMenu_1.SharedPropsInternal.Caption = "EditMenu";
			btn_Cut_1.InstanceProps.IsFirstInGroup = true;
			btn_Delete_1.InstanceProps.IsFirstInGroup = true;
			menu_EditMenu_1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            btn_Cut_1,
            btn_Copy_3,
            btn_Paste_2,
            btn_Delete_1,
            btn_SelectAll});
			appearance.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Copy;
			btn_Copy_4.SharedPropsInternal.AppearancesSmall.Appearance = appearance;
			btn_Copy_4.SharedPropsInternal.Caption = "Copy";
			btn_Copy_4.SharedPropsInternal.Shortcut = global::System.Windows.Forms.Shortcut.CtrlC;
			appearance_1.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Paste;
			btn_Paste_3.SharedPropsInternal.AppearancesSmall.Appearance = appearance_1;
			btn_Paste_3.SharedPropsInternal.Caption = "Paste";
			btn_Paste_3.SharedPropsInternal.Shortcut = global::System.Windows.Forms.Shortcut.CtrlV;
			appearance_2.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Cut;
			btn_Cut_2.SharedPropsInternal.AppearancesSmall.Appearance = appearance_2;
			btn_Cut_2.SharedPropsInternal.Caption = "Cut";
			btn_Cut_2.SharedPropsInternal.Shortcut = global::System.Windows.Forms.Shortcut.CtrlX;
			appearance_3.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Delete;
			btn_Delete_2.SharedPropsInternal.AppearancesSmall.Appearance = appearance_3;
			btn_Delete_2.SharedPropsInternal.Caption = "Delete";
			btn_Delete_2.SharedPropsInternal.Shortcut = global::System.Windows.Forms.Shortcut.Del;
			btn_SelectAll_1.SharedPropsInternal.Caption = "SelectAll";
			btn_SelectAll_1.SharedPropsInternal.Shortcut = global::System.Windows.Forms.Shortcut.CtrlA;
			appearance_4.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.QuotationTextAdd;
			menu_NewKnowledgeItemMenu_1.SharedPropsInternal.AppearancesSmall.Appearance = appearance_4;
			menu_NewKnowledgeItemMenu_1.SharedPropsInternal.Caption = "NewKnowledgeItemMenu";
			btn_NewThoughtText.InstanceProps.IsFirstInGroup = true;
			menu_NewKnowledgeItemMenu_1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            btn_NewQuotationDirect,
            btn_NewQuotationIndirect,
            btn_NewQuotationSummary,
            btn_NewQuotationFile,
            btn_NewQuotationComment,
            btn_NewThoughtText,
            btn_NewThoughtFile});
			appearance_5.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.QuotationFileAdd;
			btn_NewQuotationFile_1.SharedPropsInternal.AppearancesSmall.Appearance = appearance_5;
			btn_NewQuotationFile_1.SharedPropsInternal.Caption = "NewQuotationFile";
			appearance_6.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ThoughtTextOff;
			btn_NewThoughtText_1.SharedPropsInternal.AppearancesSmall.Appearance = appearance_6;
			appearance_7.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ThoughtTextOn;
			btn_NewThoughtText_1.SharedPropsInternal.AppearancesSmall.HotTrackAppearance = appearance_7;
			btn_NewThoughtText_1.SharedPropsInternal.Caption = "NewThoughtText";
			appearance_8.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ThoughtFileAdd;
			btn_NewThoughtFile_1.SharedPropsInternal.AppearancesSmall.Appearance = appearance_8;
			appearance_9.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ThoughtFile;
			btn_NewThoughtFile_1.SharedPropsInternal.AppearancesSmall.HotTrackAppearance = appearance_9;
			btn_NewThoughtFile_1.SharedPropsInternal.Caption = "NewThoughtFile";
			menu_CategoriesEditorContextMenu.SharedPropsInternal.Caption = "CategoriesEditorContextMenu";
			btn_Copy_5.InstanceProps.IsFirstInGroup = true;
			menu_CategoriesEditorContextMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            btn_ShowPropertyEditor,
            btn_Copy_5});
			menu_CoreStatementEditorContextMenu.SharedPropsInternal.Caption = "CoreStatementEditorContextMenu";
			btn_Cut_3.InstanceProps.IsFirstInGroup = true;
			menu_SpecialChars.InstanceProps.IsFirstInGroup = true;
			menu_CoreStatementEditorContextMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            btn_GenerateCoreStatementAutomatically,
            btn_Cut_3,
            btn_Copy_6,
            btn_Paste_4,
            btn_SelectAll_2,
            menu_SpecialChars});
			btn_Close_1.SharedPropsInternal.Caption = "Close";
			btn_HelpCitaviOnlineFAQ.SharedPropsInternal.Caption = "HelpCitaviOnlineFAQ";
			btn_HelpAccount.SharedPropsInternal.Caption = "HelpAccount";
			btn_HelpInfo.SharedPropsInternal.Caption = "HelpInfo";
			btn_HelpLiveUpdate.SharedPropsInternal.Caption = "HelpLiveUpdate";
			btn_HelpCitaviOnlineSupport.SharedPropsInternal.Caption = "HelpCitaviOnlineSupport";
			btn_Feedback.SharedPropsInternal.Caption = "Feedback";
			btn_HelpCitaviOnline.SharedPropsInternal.Caption = "HelpCitaviOnline";
			btn_HelpCitaviManual.SharedPropsInternal.Caption = "HelpCitaviManual";
			btn_HelpCitaviManual.SharedPropsInternal.Shortcut = global::System.Windows.Forms.Shortcut.F1;
			menu_HelpMenu_1.SharedPropsInternal.Caption = "HelpMenu";
			btn_HelpCitaviManual_1.InstanceProps.IsFirstInGroup = true;
			btn_HelpCitaviOnline_1.InstanceProps.IsFirstInGroup = true;
			btn_HelpLiveUpdate_1.InstanceProps.IsFirstInGroup = true;
			btn_HelpInfo_1.InstanceProps.IsFirstInGroup = true;
			menu_HelpMenu_1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            btn_HelpCitaviManual_1,
            btn_HelpCitaviOnline_1,
            btn_HelpCitaviOnlineFAQ_1,
            btn_HelpCitaviOnlineSupport_1,
            btn_Feedback_1,
            btn_HelpLiveUpdate_1,
            btn_HelpAccount_1,
            btn_HelpInfo_1});
			appearance_10.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Save;
			btn_Save_2.SharedPropsInternal.AppearancesSmall.Appearance = appearance_10;
			btn_Save_2.SharedPropsInternal.Caption = "Save";
			btn_Save_2.SharedPropsInternal.Shortcut = global::System.Windows.Forms.Shortcut.CtrlS;
			tool_WindowList.SharedPropsInternal.Caption = "WindowList";
			menu_WindowMenu_1.SharedPropsInternal.Caption = "WindowMenu";
			menu_WindowMenu_1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            tool_WindowList_1});
			appearance_11.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Delete;
			btn_FileDelete_1.SharedPropsInternal.AppearancesSmall.Appearance = appearance_11;
			btn_FileDelete_1.SharedPropsInternal.Caption = "FileDelete";
			appearance_12.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.CharMap;
			btn_SpecialCharsCharMap.SharedPropsInternal.AppearancesSmall.Appearance = appearance_12;
			btn_SpecialCharsCharMap.SharedPropsInternal.Caption = "SpecialCharsCharMap";
			btn_SpecialCharsConvertTextToUnicodeCharacter.SharedPropsInternal.Caption = "SpecialCharsConvertTextToUnicodeCharacter";
			appearance_13.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Brackets;
			btn_SpecialCharsBrackets.SharedPropsInternal.AppearancesSmall.Appearance = appearance_13;
			btn_SpecialCharsBrackets.SharedPropsInternal.Caption = "SpecialCharsBrackets";
			appearance_14.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.EmDash;
			btn_SpecialCharsDash.SharedPropsInternal.AppearancesSmall.Appearance = appearance_14;
			btn_SpecialCharsDash.SharedPropsInternal.Caption = "SpecialCharsDash";
			appearance_15.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Guillemets;
			btn_SpecialCharsGuillemets.SharedPropsInternal.AppearancesSmall.Appearance = appearance_15;
			btn_SpecialCharsGuillemets.SharedPropsInternal.Caption = "SpecialCharsGuillemets";
			appearance_16.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.GuillemetsSingle;
			btn_SpecialCharsGuillemetsSingle.SharedPropsInternal.AppearancesLarge.Appearance = appearance_16;
			appearance_17.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.GuillemetsSingle;
			btn_SpecialCharsGuillemetsSingle.SharedPropsInternal.AppearancesSmall.Appearance = appearance_17;
			btn_SpecialCharsGuillemetsSingle.SharedPropsInternal.Caption = "SpecialCharsGuillemetsSingle";
			appearance_18.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Ellipsis;
			btn_SpecialCharsEllipsis.SharedPropsInternal.AppearancesSmall.Appearance = appearance_18;
			btn_SpecialCharsEllipsis.SharedPropsInternal.Caption = "SpecialCharsEllipsis";
			appearance_19.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Parentheses;
			btn_SpecialCharsParentheses.SharedPropsInternal.AppearancesSmall.Appearance = appearance_19;
			btn_SpecialCharsParentheses.SharedPropsInternal.Caption = "SpecialCharsParentheses";
			appearance_20.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.UpperDoubleQuotationmarks;
			btn_SpecialCharsUpperQuotes.SharedPropsInternal.AppearancesSmall.Appearance = appearance_20;
			btn_SpecialCharsUpperQuotes.SharedPropsInternal.Caption = "SpecialCharsUpperQuotes";
			appearance_21.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.UpperSingleQuotationmarks;
			btn_SpecialCharsUpperQuotesSingle.SharedPropsInternal.AppearancesSmall.Appearance = appearance_21;
			btn_SpecialCharsUpperQuotesSingle.SharedPropsInternal.Caption = "SpecialCharsUpperQuotesSingle";
			appearance_22.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.BracketsWithEllipsis;
			btn_SpecialCharsBracketsWithEllipsis.SharedPropsInternal.AppearancesSmall.Appearance = appearance_22;
			btn_SpecialCharsBracketsWithEllipsis.SharedPropsInternal.Caption = "SpecialCharsBracketsWithEllipsis";
			appearance_23.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.GuillemetsGerman;
			btn_SpecialCharsGuillemetsGerman.SharedPropsInternal.AppearancesSmall.Appearance = appearance_23;
			btn_SpecialCharsGuillemetsGerman.SharedPropsInternal.Caption = "SpecialCharsGuillemetsGerman";
			appearance_24.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.GuillemetsSingleGerman;
			btn_SpecialCharsGuillemetsSingleGerman.SharedPropsInternal.AppearancesLarge.Appearance = appearance_24;
			appearance_25.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.GuillemetsSingleGerman;
			btn_SpecialCharsGuillemetsSingleGerman.SharedPropsInternal.AppearancesSmall.Appearance = appearance_25;
			btn_SpecialCharsGuillemetsSingleGerman.SharedPropsInternal.Caption = "SpecialCharsGuillemetsSingleGerman";
			appearance_26.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.LowerUpperDoubleQuotationMarks;
			btn_SpecialCharsLowerUpperQuotes.SharedPropsInternal.AppearancesSmall.Appearance = appearance_26;
			btn_SpecialCharsLowerUpperQuotes.SharedPropsInternal.Caption = "SpecialCharsLowerUpperQuotes";
			appearance_27.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.LowerUpperSingleQuotationMarks;
			btn_SpecialCharsLowerUpperQuotesSingle.SharedPropsInternal.AppearancesSmall.Appearance = appearance_27;
			btn_SpecialCharsLowerUpperQuotesSingle.SharedPropsInternal.Caption = "SpecialCharsLowerUpperQuotesSingle";
			appearance_28.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ParenthesesWithEllipsis;
			btn_SpecialCharsParenthesesWithEllipsis.SharedPropsInternal.AppearancesSmall.Appearance = appearance_28;
			btn_SpecialCharsParenthesesWithEllipsis.SharedPropsInternal.Caption = "SpecialCharsParenthesesWithEllipsis";
			appearance_29.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.OneHalf;
			btn_SpecialCharsHalf.SharedPropsInternal.AppearancesSmall.Appearance = appearance_29;
			btn_SpecialCharsHalf.SharedPropsInternal.Caption = "SpecialCharsHalf";
			appearance_30.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.OneThird;
			btn_SpecialCharsOneThird.SharedPropsInternal.AppearancesSmall.Appearance = appearance_30;
			btn_SpecialCharsOneThird.SharedPropsInternal.Caption = "SpecialCharsOneThird";
			appearance_31.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.OneFourth;
			btn_SpecialCharsOneQuarter.SharedPropsInternal.AppearancesSmall.Appearance = appearance_31;
			btn_SpecialCharsOneQuarter.SharedPropsInternal.Caption = "SpecialCharsOneQuarter";
			appearance_32.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.NonBreakingSpace;
			btn_SpecialCharsNonBreakingSpace.SharedPropsInternal.AppearancesSmall.Appearance = appearance_32;
			btn_SpecialCharsNonBreakingSpace.SharedPropsInternal.Caption = "SpecialCharsNonBreakingSpace";
			appearance_33.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.NonBreakingHyphen;
			btn_SpecialCharsNonBreakingHyphen.SharedPropsInternal.AppearancesSmall.Appearance = appearance_33;
			btn_SpecialCharsNonBreakingHyphen.SharedPropsInternal.Caption = "SpecialCharsNonBreakingHyphen";
			menu_SpecialChars_1.SharedPropsInternal.Caption = "SpecialChars";
			btn_SpecialCharsBracketsWithEllipsis_1.InstanceProps.IsFirstInGroup = true;
			btn_SpecialCharsLowerUpperQuotes_1.InstanceProps.IsFirstInGroup = true;
			btn_SpecialCharsBrackets_1.InstanceProps.IsFirstInGroup = true;
			btn_SpecialCharsConvertTextToUnicodeCharacter_1.InstanceProps.IsFirstInGroup = true;
			menu_SpecialChars_1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            btn_SpecialCharsNonBreakingSpace_1,
            btn_SpecialCharsNonBreakingHyphen_1,
            btn_SpecialCharsZeroWidthBreakingOpportunity,
            btn_SpecialCharsSoftHyphen,
            btn_SpecialCharsBracketsWithEllipsis_1,
            btn_SpecialCharsParenthesesWithEllipsis_1,
            btn_SpecialCharsEllipsis_1,
            btn_SpecialCharsDash_1,
            btn_SpecialCharsLowerUpperQuotes_1,
            btn_SpecialCharsLowerUpperQuotesSingle_1,
            btn_SpecialCharsUpperQuotes_1,
            btn_SpecialCharsUpperQuotesSingle_1,
            btn_SpecialCharsGuillemets_1,
            btn_SpecialCharsGuillemetsSingle_1,
            btn_SpecialCharsGuillemetsGerman_1,
            btn_SpecialCharsGuillemetsSingleGerman_1,
            btn_SpecialCharsHalf_1,
            btn_SpecialCharsOneThird_1,
            btn_SpecialCharsOneQuarter_1,
            btn_SpecialCharsBrackets_1,
            btn_SpecialCharsParentheses_1,
            btn_SpecialCharsConvertTextToUnicodeCharacter_1,
            btn_SpecialCharsCharMap_1});
			appearance_34.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.QuotationTextAdd;
			btn_NewQuotationDirect_1.SharedPropsInternal.AppearancesSmall.Appearance = appearance_34;
			btn_NewQuotationDirect_1.SharedPropsInternal.Caption = "NewQuotationDirect";
			btn_NewQuotationDirect_1.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			appearance_35.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.QuotationIndirectAdd;
			btn_NewQuotationIndirect_1.SharedPropsInternal.AppearancesSmall.Appearance = appearance_35;
			btn_NewQuotationIndirect_1.SharedPropsInternal.Caption = "NewQuotationIndirect";
			appearance_36.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.QuotationSummaryAdd;
			btn_NewQuotationSummary_1.SharedPropsInternal.AppearancesSmall.Appearance = appearance_36;
			btn_NewQuotationSummary_1.SharedPropsInternal.Caption = "NewQuotationSummary";
			appearance_37.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.QuotationCommentAdd;
			btn_NewQuotationComment_1.SharedPropsInternal.AppearancesSmall.Appearance = appearance_37;
			btn_NewQuotationComment_1.SharedPropsInternal.Caption = "NewQuotationComment";
			appearance_38.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.QuotationComment;
			btn_NewCommentOnQuotation_1.SharedPropsInternal.AppearancesSmall.Appearance = appearance_38;
			btn_NewCommentOnQuotation_1.SharedPropsInternal.Caption = "NewCommentOnQuotation";
			btn_ShowPropertyEditor_1.SharedPropsInternal.Caption = "ShowPropertyEditor";
			btn_ShowPropertyEditor_1.SharedPropsInternal.Shortcut = global::System.Windows.Forms.Shortcut.F9;
			menu_PageRangeEditorContextMenu.SharedPropsInternal.Caption = "PageRangeEditorContextMenu";
			btn_Cut_4.InstanceProps.IsFirstInGroup = true;
			menu_SpecialChars_2.InstanceProps.IsFirstInGroup = true;
			menu_PageRangeEditorContextMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            btn_ShowPropertyEditor_2,
            btn_Cut_4,
            btn_Copy_7,
            btn_Paste_5,
            btn_SelectAll_3,
            menu_SpecialChars_2});
			menu_KeywordsEditorContextMenu.SharedPropsInternal.Caption = "KeywordsEditorContextMenu";
			btn_Cut_5.InstanceProps.IsFirstInGroup = true;
			menu_SpecialChars_3.InstanceProps.IsFirstInGroup = true;
			menu_KeywordsEditorContextMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            btn_ShowPropertyEditor_3,
            btn_Cut_5,
            btn_Copy_8,
            btn_Paste_6,
            btn_PasteKeywords,
            btn_SelectAll_4,
            menu_SpecialChars_3});
			btn_GenerateCoreStatementAutomatically_1.SharedPropsInternal.Caption = "GenerateCoreStatementAutomatically";
			appearance_39.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.SoftHyphen;
			btn_SpecialCharsZeroWidthBreakingOpportunity_1.SharedPropsInternal.AppearancesSmall.Appearance = appearance_39;
			btn_SpecialCharsZeroWidthBreakingOpportunity_1.SharedPropsInternal.Caption = "SpecialCharsZeroWidthBreakingOpportunity";
			appearance_40.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.SoftHyphen;
			btn_SpecialCharsSoftHyphen_1.SharedPropsInternal.AppearancesSmall.Appearance = appearance_40;
			btn_SpecialCharsSoftHyphen_1.SharedPropsInternal.Caption = "SpecialCharsSoftHyphen";
			btn_PasteKeywords_1.SharedPropsInternal.Caption = "PasteKeywords";
			menu_GroupsEditorContextMenu.SharedPropsInternal.Caption = "GroupsEditorContextMenu";
			btn_Cut_6.InstanceProps.IsFirstInGroup = true;
			menu_SpecialChars_4.InstanceProps.IsFirstInGroup = true;
			menu_GroupsEditorContextMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            btn_ShowPropertyEditor_4,
            btn_Cut_6,
            btn_Copy_9,
            btn_Paste_7,
            btn_SelectAll_5,
            menu_SpecialChars_4});
			this.toolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            menu_ImageContextMenu,
            menu_FileMenu_1,
            menu_EditMenu_1,
            btn_Copy_4,
            btn_Paste_3,
            btn_Cut_2,
            btn_Delete_2,
            btn_SelectAll_1,
            menu_NewKnowledgeItemMenu_1,
            btn_NewQuotationFile_1,
            btn_NewThoughtText_1,
            btn_NewThoughtFile_1,
            menu_CategoriesEditorContextMenu,
            menu_CoreStatementEditorContextMenu,
            btn_Close_1,
            btn_HelpCitaviOnlineFAQ,
            btn_HelpAccount,
            btn_HelpInfo,
            btn_HelpLiveUpdate,
            btn_HelpCitaviOnlineSupport,
            btn_HelpCitaviOnline,
            btn_HelpCitaviManual,
            btn_Feedback,
            menu_HelpMenu_1,
            btn_Save_2,
            tool_WindowList,
            menu_WindowMenu_1,
            btn_FileDelete_1,
            btn_SpecialCharsCharMap,
            btn_SpecialCharsConvertTextToUnicodeCharacter,
            btn_SpecialCharsBrackets,
            btn_SpecialCharsDash,
            btn_SpecialCharsGuillemets,
            btn_SpecialCharsGuillemetsSingle,
            btn_SpecialCharsEllipsis,
            btn_SpecialCharsParentheses,
            btn_SpecialCharsUpperQuotes,
            btn_SpecialCharsUpperQuotesSingle,
            btn_SpecialCharsBracketsWithEllipsis,
            btn_SpecialCharsGuillemetsGerman,
            btn_SpecialCharsGuillemetsSingleGerman,
            btn_SpecialCharsLowerUpperQuotes,
            btn_SpecialCharsLowerUpperQuotesSingle,
            btn_SpecialCharsParenthesesWithEllipsis,
            btn_SpecialCharsHalf,
            btn_SpecialCharsOneThird,
            btn_SpecialCharsOneQuarter,
            btn_SpecialCharsNonBreakingSpace,
            btn_SpecialCharsNonBreakingHyphen,
            menu_SpecialChars_1,
            btn_NewQuotationDirect_1,
            btn_NewQuotationIndirect_1,
            btn_NewQuotationSummary_1,
            btn_NewQuotationComment_1,
            btn_NewCommentOnQuotation_1,
            btn_ShowPropertyEditor_1,
            menu_PageRangeEditorContextMenu,
            menu_KeywordsEditorContextMenu,
            btn_GenerateCoreStatementAutomatically_1,
            btn_SpecialCharsZeroWidthBreakingOpportunity_1,
            btn_SpecialCharsSoftHyphen_1,
            btn_PasteKeywords_1,
            menu_GroupsEditorContextMenu});
			// 
			// _KnowledgeItemImageForm_Toolbars_Dock_Area_Left
			// 
			this._KnowledgeItemImageForm_Toolbars_Dock_Area_Left.AccessibleRole = global::System.Windows.Forms.AccessibleRole.Grouping;
			this._KnowledgeItemImageForm_Toolbars_Dock_Area_Left.BackColor = global::System.Drawing.Color.White;
			this._KnowledgeItemImageForm_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._KnowledgeItemImageForm_Toolbars_Dock_Area_Left.ForeColor = global::System.Drawing.SystemColors.ControlText;
			this._KnowledgeItemImageForm_Toolbars_Dock_Area_Left.Location = new global::System.Drawing.Point(0, 77);
			this._KnowledgeItemImageForm_Toolbars_Dock_Area_Left.Name = "_KnowledgeItemImageForm_Toolbars_Dock_Area_Left";
			this._KnowledgeItemImageForm_Toolbars_Dock_Area_Left.Size = new global::System.Drawing.Size(0, 462);
			this._KnowledgeItemImageForm_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolbarsManager;
			// 
			// _KnowledgeItemImageForm_Toolbars_Dock_Area_Right
			// 
			this._KnowledgeItemImageForm_Toolbars_Dock_Area_Right.AccessibleRole = global::System.Windows.Forms.AccessibleRole.Grouping;
			this._KnowledgeItemImageForm_Toolbars_Dock_Area_Right.BackColor = global::System.Drawing.Color.White;
			this._KnowledgeItemImageForm_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._KnowledgeItemImageForm_Toolbars_Dock_Area_Right.ForeColor = global::System.Drawing.SystemColors.ControlText;
			this._KnowledgeItemImageForm_Toolbars_Dock_Area_Right.Location = new global::System.Drawing.Point(884, 77);
			this._KnowledgeItemImageForm_Toolbars_Dock_Area_Right.Name = "_KnowledgeItemImageForm_Toolbars_Dock_Area_Right";
			this._KnowledgeItemImageForm_Toolbars_Dock_Area_Right.Size = new global::System.Drawing.Size(0, 462);
			this._KnowledgeItemImageForm_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolbarsManager;
			// 
			// _KnowledgeItemImageForm_Toolbars_Dock_Area_Top
			// 
			this._KnowledgeItemImageForm_Toolbars_Dock_Area_Top.AccessibleRole = global::System.Windows.Forms.AccessibleRole.Grouping;
			this._KnowledgeItemImageForm_Toolbars_Dock_Area_Top.BackColor = global::System.Drawing.Color.White;
			this._KnowledgeItemImageForm_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._KnowledgeItemImageForm_Toolbars_Dock_Area_Top.ForeColor = global::System.Drawing.SystemColors.ControlText;
			this._KnowledgeItemImageForm_Toolbars_Dock_Area_Top.Location = new global::System.Drawing.Point(0, 0);
			this._KnowledgeItemImageForm_Toolbars_Dock_Area_Top.Name = "_KnowledgeItemImageForm_Toolbars_Dock_Area_Top";
			this._KnowledgeItemImageForm_Toolbars_Dock_Area_Top.Size = new global::System.Drawing.Size(884, 77);
			this._KnowledgeItemImageForm_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolbarsManager;
			// 
			// _KnowledgeItemImageForm_Toolbars_Dock_Area_Bottom
			// 
			this._KnowledgeItemImageForm_Toolbars_Dock_Area_Bottom.AccessibleRole = global::System.Windows.Forms.AccessibleRole.Grouping;
			this._KnowledgeItemImageForm_Toolbars_Dock_Area_Bottom.BackColor = global::System.Drawing.Color.White;
			this._KnowledgeItemImageForm_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._KnowledgeItemImageForm_Toolbars_Dock_Area_Bottom.ForeColor = global::System.Drawing.SystemColors.ControlText;
			this._KnowledgeItemImageForm_Toolbars_Dock_Area_Bottom.Location = new global::System.Drawing.Point(0, 539);
			this._KnowledgeItemImageForm_Toolbars_Dock_Area_Bottom.Name = "_KnowledgeItemImageForm_Toolbars_Dock_Area_Bottom";
			this._KnowledgeItemImageForm_Toolbars_Dock_Area_Bottom.Size = new global::System.Drawing.Size(884, 0);
			this._KnowledgeItemImageForm_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolbarsManager;
			// 
			// focusTimer
			// 
			this.focusTimer.Tick += new global::System.EventHandler(this.focusTimer_Tick);
			// 
			// KnowledgeItemFileForm
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelledButton;
			this.ClientSize = new global::System.Drawing.Size(884, 539);
			this.Controls.Add(this.paddingPanel);
			this.Controls.Add(this.helpBox);
			this.Controls.Add(this._KnowledgeItemImageForm_Toolbars_Dock_Area_Left);
			this.Controls.Add(this._KnowledgeItemImageForm_Toolbars_Dock_Area_Right);
			this.Controls.Add(this._KnowledgeItemImageForm_Toolbars_Dock_Area_Bottom);
			this.Controls.Add(this._KnowledgeItemImageForm_Toolbars_Dock_Area_Top);
			this.HasDynamicHelpContext = true;
			this.MinimumSize = new global::System.Drawing.Size(540, 450);
			this.Name = "KnowledgeItemFileForm";
			this.Text = "Bildzitat";
			this.paddingPanel.ResumeLayout(false);
			this.contentPanel.ResumeLayout(false);
			this.contentPanel.PerformLayout();
			this.previewControlPanel.ResumeLayout(false);
			((global::System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
