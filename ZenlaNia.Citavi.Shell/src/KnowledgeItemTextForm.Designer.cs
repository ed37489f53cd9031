using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace ZenlaNia.Citavi.Shell
{
	public partial class KnowledgeItemTextForm : ProjectShellForm, ICitaviEntityDataForm, System.Windows.Forms.IMessageFilter
	{
		[System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.UltraWinToolbars.OptionSet BulletsAndNumbering = new Infragistics.Win.UltraWinToolbars.OptionSet("BulletsAndNumbering");
			Infragistics.Win.UltraWinToolbars.OptionSet QuotationType = new Infragistics.Win.UltraWinToolbars.OptionSet("QuotationType");
			Infragistics.Win.UltraWinToolbars.OptionSet ParagraphAlignment = new Infragistics.Win.UltraWinToolbars.OptionSet("ParagraphAlignment");
			Infragistics.Win.UltraWinToolbars.OptionSet ParagraphFlow = new Infragistics.Win.UltraWinToolbars.OptionSet("ParagraphFlow");
			Infragistics.Win.UltraWinToolbars.UltraToolbar Menu = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Menu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool FileMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool EditMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("EditMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool ViewMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ViewMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool FormatMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FormatMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool TableMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("TableMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool WindowMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("WindowMenu");
			Infragistics.Win.UltraWinToolbars.UltraToolbar Standard = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Standard");
			Infragistics.Win.UltraWinToolbars.ButtonTool Save = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save");
			Infragistics.Win.UltraWinToolbars.ButtonTool Cut = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
			Infragistics.Win.UltraWinToolbars.ButtonTool Copy = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.UltraWinToolbars.ButtonTool Paste = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
			Infragistics.Win.UltraWinToolbars.ButtonTool Undo = new Infragistics.Win.UltraWinToolbars.ButtonTool("Undo");
			Infragistics.Win.UltraWinToolbars.ButtonTool Redo = new Infragistics.Win.UltraWinToolbars.ButtonTool("Redo");
			Infragistics.Win.UltraWinToolbars.FontListTool FormatFontName = new Infragistics.Win.UltraWinToolbars.FontListTool("FormatFontName");
			Infragistics.Win.UltraWinToolbars.ComboBoxTool FormatFontSize = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("FormatFontSize");
			Infragistics.Win.UltraWinToolbars.StateButtonTool FormatBold = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatBold", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool FormatItalic = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatItalic", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool FormatUnderline = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatUnderline", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatCharacter = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatCharacter");
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatParagraph = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatParagraph");
			Infragistics.Win.UltraWinToolbars.StateButtonTool FormatBullets = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatBullets", "BulletsAndNumbering");
			Infragistics.Win.UltraWinToolbars.StateButtonTool FormatNumbering = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatNumbering", "BulletsAndNumbering");
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatIndentIncreaseLevel = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatIndentIncreaseLevel");
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatIndentDecreaseLevel = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatIndentDecreaseLevel");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool SpellCheckMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SpellCheckMenu");
			Infragistics.Win.UltraWinToolbars.UltraToolbar SpecialCharacters = new Infragistics.Win.UltraWinToolbars.UltraToolbar("SpecialCharacters");
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsNonBreakingSpace = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsNonBreakingSpace");
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsNonBreakingHyphen = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsNonBreakingHyphen");
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsBracketsWithEllipsis = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsBracketsWithEllipsis");
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsParenthesesWithEllipsis = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsParenthesesWithEllipsis");
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsEllipsis = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsEllipsis");
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsDash = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsDash");
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsLowerUpperQuotes = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsLowerUpperQuotes");
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsLowerUpperQuotesSingle = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsLowerUpperQuotesSingle");
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsUpperQuotes = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsUpperQuotes");
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsUpperQuotesSingle = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsUpperQuotesSingle");
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsGuillemets = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsGuillemets");
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsGuillemetsSingle = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsGuillemetsSingle");
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsGuillemetsGerman = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsGuillemetsGerman");
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsGuillemetsSingleGerman = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsGuillemetsSingleGerman");
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsBrackets = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsBrackets");
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsParentheses = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsParentheses");
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsHalf = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsHalf");
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsOneThird = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsOneThird");
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsOneQuarter = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsOneQuarter");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool FileMenu1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool NewCommentOnQuotation = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewCommentOnQuotation");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool NewKnowledgeItemMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("NewKnowledgeItemMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool Save1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save");
			Infragistics.Win.UltraWinToolbars.ButtonTool FileDelete = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileDelete");
			Infragistics.Win.UltraWinToolbars.ButtonTool Close = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool EditMenu1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("EditMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool Undo1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Undo");
			Infragistics.Win.UltraWinToolbars.ButtonTool Redo1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Redo");
			Infragistics.Win.UltraWinToolbars.ButtonTool Cut1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
			Infragistics.Win.UltraWinToolbars.ButtonTool Copy1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.UltraWinToolbars.ButtonTool Paste1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
			Infragistics.Win.UltraWinToolbars.ButtonTool PasteRtf = new Infragistics.Win.UltraWinToolbars.ButtonTool("PasteRtf");
			Infragistics.Win.UltraWinToolbars.ButtonTool PasteText = new Infragistics.Win.UltraWinToolbars.ButtonTool("PasteText");
			Infragistics.Win.UltraWinToolbars.ButtonTool SearchEditor = new Infragistics.Win.UltraWinToolbars.ButtonTool("SearchEditor");
			Infragistics.Win.UltraWinToolbars.ButtonTool Delete = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
			Infragistics.Win.UltraWinToolbars.ButtonTool SelectAll = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectAll");
			Infragistics.Win.UltraWinToolbars.ButtonTool Copy2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool Paste2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
			Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool Cut2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
			Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool FormatMenu1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FormatMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatCharacter1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatCharacter");
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatParagraph1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatParagraph");
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatTabStop = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatTabStop");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool SpellCheckMenu1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SpellCheckMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool FormatParagraphFlow = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FormatParagraphFlow");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool SpecialChars = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SpecialChars");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool FormatTextColor = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FormatTextColor");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool FormatChangeTextCase = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FormatChangeTextCase");
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatResetAll = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatResetAll");
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatRemoveReturnsAndTabs = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatRemoveReturnsAndTabs");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool ViewMenu1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ViewMenu");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewRuler = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewRuler", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewShowHiddenText = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewShowHiddenText", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewShowParagraphMarker = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewShowParagraphMarker", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool ShowZoomWindow = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowZoomWindow");
			Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool FormatBold1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatBold", "");
			Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool FormatItalic1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatItalic", "");
			Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatCharacter2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatCharacter");
			Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatParagraph2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatParagraph");
			Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool Delete1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
			Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool SelectAll1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectAll");
			Infragistics.Win.UltraWinToolbars.ButtonTool Undo2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Undo");
			Infragistics.Win.Appearance appearance43 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool Redo2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Redo");
			Infragistics.Win.Appearance appearance44 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.FontListTool FormatFontName1 = new Infragistics.Win.UltraWinToolbars.FontListTool("FormatFontName");
			Infragistics.Win.UltraWinToolbars.StateButtonTool FormatParagraphAlignmentLeft = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatParagraphAlignmentLeft", "ParagraphAlignment");
			Infragistics.Win.Appearance appearance45 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool FormatParagraphAlignmentRight = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatParagraphAlignmentRight", "ParagraphAlignment");
			Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool FormatParagraphAlignmentCenter = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatParagraphAlignmentCenter", "ParagraphAlignment");
			Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ComboBoxTool FormatFontSize1 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("FormatFontSize");
			Infragistics.Win.ValueList valueList1 = new Infragistics.Win.ValueList(0);
			Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem5 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem6 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem7 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem8 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem9 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem10 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.UltraWinToolbars.StateButtonTool FormatParagraphAlignmentJustify = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatParagraphAlignmentJustify", "ParagraphAlignment");
			Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool EditFind = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditFind");
			Infragistics.Win.UltraWinToolbars.ButtonTool EditReplace = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditReplace");
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatBulletsAndNumbering = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatBulletsAndNumbering");
			Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool FormatBullets1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatBullets", "BulletsAndNumbering");
			Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool FormatNumbering1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatNumbering", "BulletsAndNumbering");
			Infragistics.Win.Appearance appearance51 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatIndentIncreaseLevel1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatIndentIncreaseLevel");
			Infragistics.Win.Appearance appearance52 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatIndentDecreaseLevel1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatIndentDecreaseLevel");
			Infragistics.Win.Appearance appearance53 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatResetAll1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatResetAll");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool NewKnowledgeItemMenu1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("NewKnowledgeItemMenu");
			Infragistics.Win.Appearance appearance54 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool NewQuotationDirect = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewQuotationDirect");
			Infragistics.Win.UltraWinToolbars.ButtonTool NewQuotationIndirect = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewQuotationIndirect");
			Infragistics.Win.UltraWinToolbars.ButtonTool NewQuotationSummary = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewQuotationSummary");
			Infragistics.Win.UltraWinToolbars.ButtonTool NewQuotationFile = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewQuotationFile");
			Infragistics.Win.UltraWinToolbars.ButtonTool NewQuotationComment = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewQuotationComment");
			Infragistics.Win.UltraWinToolbars.ButtonTool NewThoughtText = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewThoughtText");
			Infragistics.Win.UltraWinToolbars.ButtonTool NewThoughtFile = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewThoughtFile");
			Infragistics.Win.UltraWinToolbars.ButtonTool NewQuotationFile1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewQuotationFile");
			Infragistics.Win.Appearance appearance55 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool NewThoughtText1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewThoughtText");
			Infragistics.Win.Appearance appearance56 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance57 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool NewThoughtFile1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewThoughtFile");
			Infragistics.Win.Appearance appearance58 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ShowPropertyEditor = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowPropertyEditor");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool CoreStatementEditorContextMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("CoreStatementEditorContextMenu");
			Infragistics.Win.UltraWinToolbars.StateButtonTool GenerateCoreStatementAutomatically = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GenerateCoreStatementAutomatically", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool Cut3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
			Infragistics.Win.UltraWinToolbars.ButtonTool Copy3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.UltraWinToolbars.ButtonTool Paste3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool SpecialChars1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SpecialChars");
			Infragistics.Win.UltraWinToolbars.ButtonTool Delete2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
			Infragistics.Win.UltraWinToolbars.ButtonTool ShowZoomWindow1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowZoomWindow");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool CategoriesEditorContextMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("CategoriesEditorContextMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool ShowPropertyEditor1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowPropertyEditor");
			Infragistics.Win.UltraWinToolbars.ButtonTool Cut4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
			Infragistics.Win.UltraWinToolbars.ButtonTool Copy4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.UltraWinToolbars.ButtonTool Paste4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool TableMenu1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("TableMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool TableInsertMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("TableInsertMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool TableDeleteMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("TableDeleteMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool TableSelectMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("TableSelectMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool TableSplitCells = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableSplitCells");
			Infragistics.Win.UltraWinToolbars.ButtonTool TableMergeCells = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableMergeCells");
			Infragistics.Win.UltraWinToolbars.StateButtonTool TableGridLines = new Infragistics.Win.UltraWinToolbars.StateButtonTool("TableGridLines", "");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool TableInsertMenu1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("TableInsertMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool TableInsertTable = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableInsertTable");
			Infragistics.Win.UltraWinToolbars.ButtonTool TableInsertColumnToTheLeft = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableInsertColumnToTheLeft");
			Infragistics.Win.UltraWinToolbars.ButtonTool TableInsertColumnToTheRight = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableInsertColumnToTheRight");
			Infragistics.Win.UltraWinToolbars.ButtonTool TableInsertRowAbove = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableInsertRowAbove");
			Infragistics.Win.UltraWinToolbars.ButtonTool TableInsertRowBelow = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableInsertRowBelow");
			Infragistics.Win.UltraWinToolbars.ButtonTool TableInsertTable1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableInsertTable");
			Infragistics.Win.UltraWinToolbars.ButtonTool TableInsertColumnToTheLeft1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableInsertColumnToTheLeft");
			Infragistics.Win.UltraWinToolbars.ButtonTool TableInsertColumnToTheRight1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableInsertColumnToTheRight");
			Infragistics.Win.UltraWinToolbars.ButtonTool TableInsertRowAbove1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableInsertRowAbove");
			Infragistics.Win.UltraWinToolbars.ButtonTool TableInsertRowBelow1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableInsertRowBelow");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool TableDeleteMenu1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("TableDeleteMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool TableDeleteTable = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableDeleteTable");
			Infragistics.Win.UltraWinToolbars.ButtonTool TableDeleteColumn = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableDeleteColumn");
			Infragistics.Win.UltraWinToolbars.ButtonTool TableDeleteRow = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableDeleteRow");
			Infragistics.Win.UltraWinToolbars.ButtonTool TableDeleteTable1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableDeleteTable");
			Infragistics.Win.UltraWinToolbars.ButtonTool TableDeleteColumn1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableDeleteColumn");
			Infragistics.Win.UltraWinToolbars.ButtonTool TableDeleteRow1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableDeleteRow");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool TableSplitMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("TableSplitMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool TableSplitAbove = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableSplitAbove");
			Infragistics.Win.UltraWinToolbars.ButtonTool TableSplitBelow = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableSplitBelow");
			Infragistics.Win.UltraWinToolbars.ButtonTool TableSplitAbove1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableSplitAbove");
			Infragistics.Win.UltraWinToolbars.ButtonTool TableSplitBelow1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableSplitBelow");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool TableSelectMenu1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("TableSelectMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool TableSelectTable = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableSelectTable");
			Infragistics.Win.UltraWinToolbars.ButtonTool TableSelectColumn = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableSelectColumn");
			Infragistics.Win.UltraWinToolbars.ButtonTool TableSelectRow = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableSelectRow");
			Infragistics.Win.UltraWinToolbars.StateButtonTool TableGridLines1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("TableGridLines", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool TableProperties = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableProperties");
			Infragistics.Win.UltraWinToolbars.ButtonTool TableSelectTable1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableSelectTable");
			Infragistics.Win.UltraWinToolbars.ButtonTool TableSelectRow1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableSelectRow");
			Infragistics.Win.UltraWinToolbars.ButtonTool Close1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool WindowMenu1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("WindowMenu");
			Infragistics.Win.UltraWinToolbars.ListTool WindowList = new Infragistics.Win.UltraWinToolbars.ListTool("WindowList");
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsCharMap = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsCharMap");
			Infragistics.Win.Appearance appearance59 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewRuler1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewRuler", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewShowHiddenText1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewShowHiddenText", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewShowParagraphMarker1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewShowParagraphMarker", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatTabStop1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatTabStop");
			Infragistics.Win.UltraWinToolbars.ButtonTool TableSelectColumn1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableSelectColumn");
			Infragistics.Win.UltraWinToolbars.ButtonTool TableSplitCells1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableSplitCells");
			Infragistics.Win.UltraWinToolbars.ButtonTool TableMergeCells1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableMergeCells");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool FormatParagraphFlow1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FormatParagraphFlow");
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatParagraphFlowDefault = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatParagraphFlowDefault");
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatParagraphFlowLeftToRight = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatParagraphFlowLeftToRight");
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatParagraphFlowRightToLeft = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatParagraphFlowRightToLeft");
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatParagraphFlowDefault1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatParagraphFlowDefault");
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatParagraphFlowLeftToRight1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatParagraphFlowLeftToRight");
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatParagraphFlowRightToLeft1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatParagraphFlowRightToLeft");
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsConvertTextToUnicodeCharacter = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsConvertTextToUnicodeCharacter");
			Infragistics.Win.UltraWinToolbars.StateButtonTool FormatAllCaps = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatAllCaps", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool FormatUnderline1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatUnderline", "");
			Infragistics.Win.Appearance appearance60 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool FormatDoubleUnderline = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatDoubleUnderline", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool FormatHidden = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatHidden", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool FormatSmallCaps = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatSmallCaps", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool PasteRtf1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PasteRtf");
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsBrackets1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsBrackets");
			Infragistics.Win.Appearance appearance61 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsDash1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsDash");
			Infragistics.Win.Appearance appearance62 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsGuillemets1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsGuillemets");
			Infragistics.Win.Appearance appearance63 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsGuillemetsSingle1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsGuillemetsSingle");
			Infragistics.Win.Appearance appearance64 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsEllipsis1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsEllipsis");
			Infragistics.Win.Appearance appearance65 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsParentheses1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsParentheses");
			Infragistics.Win.Appearance appearance66 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsUpperQuotes1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsUpperQuotes");
			Infragistics.Win.Appearance appearance67 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsUpperQuotesSingle1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsUpperQuotesSingle");
			Infragistics.Win.Appearance appearance68 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsBracketsWithEllipsis1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsBracketsWithEllipsis");
			Infragistics.Win.Appearance appearance69 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsGuillemetsGerman1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsGuillemetsGerman");
			Infragistics.Win.Appearance appearance70 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsGuillemetsSingleGerman1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsGuillemetsSingleGerman");
			Infragistics.Win.Appearance appearance71 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsLowerUpperQuotes1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsLowerUpperQuotes");
			Infragistics.Win.Appearance appearance72 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsLowerUpperQuotesSingle1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsLowerUpperQuotesSingle");
			Infragistics.Win.Appearance appearance73 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsParenthesesWithEllipsis1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsParenthesesWithEllipsis");
			Infragistics.Win.Appearance appearance74 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool SpecialChars2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SpecialChars");
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsNonBreakingSpace1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsNonBreakingSpace");
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsNonBreakingHyphen1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsNonBreakingHyphen");
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsZeroWidthBreakOpportunity = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsZeroWidthBreakOpportunity");
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsSoftHyphen = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsSoftHyphen");
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsBracketsWithEllipsis2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsBracketsWithEllipsis");
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsParenthesesWithEllipsis2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsParenthesesWithEllipsis");
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsEllipsis2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsEllipsis");
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsDash2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsDash");
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsLowerUpperQuotes2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsLowerUpperQuotes");
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsLowerUpperQuotesSingle2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsLowerUpperQuotesSingle");
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsUpperQuotes2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsUpperQuotes");
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsUpperQuotesSingle2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsUpperQuotesSingle");
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsGuillemets2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsGuillemets");
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsGuillemetsSingle2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsGuillemetsSingle");
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsGuillemetsGerman2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsGuillemetsGerman");
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsGuillemetsSingleGerman2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsGuillemetsSingleGerman");
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsBrackets2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsBrackets");
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsParentheses2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsParentheses");
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsHalf1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsHalf");
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsOneThird1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsOneThird");
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsOneQuarter1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsOneQuarter");
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsConvertTextToUnicodeCharacter1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsConvertTextToUnicodeCharacter");
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsCharMap1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsCharMap");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool WordProcessorContextMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("WordProcessorContextMenu");
			Infragistics.Win.UltraWinToolbars.ListTool SpellSuggestions = new Infragistics.Win.UltraWinToolbars.ListTool("SpellSuggestions");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool SpellSuggestions2Menu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SpellSuggestions2Menu");
			Infragistics.Win.UltraWinToolbars.ButtonTool SpellCheckAddWord = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpellCheckAddWord");
			Infragistics.Win.UltraWinToolbars.ButtonTool Cut5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
			Infragistics.Win.UltraWinToolbars.ButtonTool Copy5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.UltraWinToolbars.ButtonTool Paste5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool SpellCheckMenu2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SpellCheckMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool FormatMenuContextMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FormatMenuContextMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool FormatTextColor1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FormatTextColor");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool TableMenu2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("TableMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool SpecialChars3 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SpecialChars");
			Infragistics.Win.UltraWinToolbars.ButtonTool Save2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save");
			Infragistics.Win.Appearance appearance75 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsHalf2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsHalf");
			Infragistics.Win.Appearance appearance76 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsOneThird2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsOneThird");
			Infragistics.Win.Appearance appearance77 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsOneQuarter2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsOneQuarter");
			Infragistics.Win.Appearance appearance78 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatRemoveReturnsAndTabs1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatRemoveReturnsAndTabs");
			Infragistics.Win.UltraWinToolbars.ListTool WindowList1 = new Infragistics.Win.UltraWinToolbars.ListTool("WindowList");
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsNonBreakingSpace2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsNonBreakingSpace");
			Infragistics.Win.Appearance appearance79 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsNonBreakingHyphen2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsNonBreakingHyphen");
			Infragistics.Win.Appearance appearance80 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool FileDelete1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileDelete");
			Infragistics.Win.Appearance appearance81 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool FormatTextColor2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FormatTextColor");
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatTextColorBlack = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatTextColorBlack");
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatTextColorDarkRed = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatTextColorDarkRed");
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatTextColorRed = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatTextColorRed");
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatTextColorOrange = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatTextColorOrange");
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatTextColorYellow = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatTextColorYellow");
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatTextColorLightGreen = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatTextColorLightGreen");
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatTextColorGreen = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatTextColorGreen");
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatTextColorLightBlue = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatTextColorLightBlue");
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatTextColorBlue = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatTextColorBlue");
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatTextColorDarkBlue = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatTextColorDarkBlue");
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatTextColorPurple = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatTextColorPurple");
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatTextColorDarkRed1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatTextColorDarkRed");
			Infragistics.Win.Appearance appearance82 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatTextColorRed1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatTextColorRed");
			Infragistics.Win.Appearance appearance83 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatTextColorOrange1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatTextColorOrange");
			Infragistics.Win.Appearance appearance84 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatTextColorYellow1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatTextColorYellow");
			Infragistics.Win.Appearance appearance85 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatTextColorLightGreen1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatTextColorLightGreen");
			Infragistics.Win.Appearance appearance86 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatTextColorGreen1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatTextColorGreen");
			Infragistics.Win.Appearance appearance87 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatTextColorLightBlue1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatTextColorLightBlue");
			Infragistics.Win.Appearance appearance88 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatTextColorBlue1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatTextColorBlue");
			Infragistics.Win.Appearance appearance89 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatTextColorDarkBlue1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatTextColorDarkBlue");
			Infragistics.Win.Appearance appearance90 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatTextColorPurple1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatTextColorPurple");
			Infragistics.Win.Appearance appearance91 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatTextColorBlack1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatTextColorBlack");
			Infragistics.Win.Appearance appearance92 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool FormatChangeTextCase1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FormatChangeTextCase");
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatChangeTextCaseLowercase = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatChangeTextCaseLowercase");
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatChangeTextCaseUppercase = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatChangeTextCaseUppercase");
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatChangeTextCaseInitialUppercase = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatChangeTextCaseInitialUppercase");
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatChangeTextCaseLowercase1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatChangeTextCaseLowercase");
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatChangeTextCaseUppercase1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatChangeTextCaseUppercase");
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatChangeTextCaseInitialUppercase1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatChangeTextCaseInitialUppercase");
			Infragistics.Win.UltraWinToolbars.ListTool LanguageList = new Infragistics.Win.UltraWinToolbars.ListTool("LanguageList");
			Infragistics.Win.UltraWinToolbars.ListTool SpellSuggestions1 = new Infragistics.Win.UltraWinToolbars.ListTool("SpellSuggestions");
			Infragistics.Win.Appearance appearance93 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ListTool SpellSuggestions2 = new Infragistics.Win.UltraWinToolbars.ListTool("SpellSuggestions2");
			Infragistics.Win.Appearance appearance94 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool SpellCheckMenu3 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SpellCheckMenu");
			Infragistics.Win.Appearance appearance95 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ListTool LanguageList1 = new Infragistics.Win.UltraWinToolbars.ListTool("LanguageList");
			Infragistics.Win.UltraWinToolbars.StateButtonTool NoSpellCheckForSelection = new Infragistics.Win.UltraWinToolbars.StateButtonTool("NoSpellCheckForSelection", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool SwitchSpellCheck = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchSpellCheck");
			Infragistics.Win.UltraWinToolbars.ButtonTool ProofingTools = new Infragistics.Win.UltraWinToolbars.ButtonTool("ProofingTools");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool SpellSuggestions2Menu1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SpellSuggestions2Menu");
			Infragistics.Win.UltraWinToolbars.ListTool SpellSuggestions2_1 = new Infragistics.Win.UltraWinToolbars.ListTool("SpellSuggestions2");
			Infragistics.Win.UltraWinToolbars.ButtonTool ProofingTools1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ProofingTools");
			Infragistics.Win.UltraWinToolbars.StateButtonTool NoSpellCheckForSelection1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("NoSpellCheckForSelection", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool SwitchSpellCheck1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchSpellCheck");
			Infragistics.Win.UltraWinToolbars.ButtonTool NewQuotationDirect1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewQuotationDirect");
			Infragistics.Win.Appearance appearance96 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool NewQuotationIndirect1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewQuotationIndirect");
			Infragistics.Win.Appearance appearance97 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool NewQuotationSummary1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewQuotationSummary");
			Infragistics.Win.Appearance appearance98 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool NewQuotationComment1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewQuotationComment");
			Infragistics.Win.Appearance appearance99 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool NewCommentOnQuotation1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewCommentOnQuotation");
			Infragistics.Win.Appearance appearance100 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool PasteText1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PasteText");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool WordProcessorContextMenuReadOnly = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("WordProcessorContextMenuReadOnly");
			Infragistics.Win.UltraWinToolbars.ButtonTool Copy6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool FormatMenuContextMenu1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FormatMenuContextMenu");
			Infragistics.Win.UltraWinToolbars.FontListTool FormatFontName2 = new Infragistics.Win.UltraWinToolbars.FontListTool("FormatFontName");
			Infragistics.Win.UltraWinToolbars.ComboBoxTool FormatFontSize2 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("FormatFontSize");
			Infragistics.Win.UltraWinToolbars.StateButtonTool FormatBold2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatBold", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool FormatItalic2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatItalic", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool FormatUnderline2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatUnderline", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool FormatParagraphAlignmentLeft1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatParagraphAlignmentLeft", "ParagraphAlignment");
			Infragistics.Win.UltraWinToolbars.StateButtonTool FormatParagraphAlignmentCenter1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatParagraphAlignmentCenter", "ParagraphAlignment");
			Infragistics.Win.UltraWinToolbars.StateButtonTool FormatParagraphAlignmentRight1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatParagraphAlignmentRight", "ParagraphAlignment");
			Infragistics.Win.UltraWinToolbars.StateButtonTool FormatParagraphAlignmentJustify1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatParagraphAlignmentJustify", "ParagraphAlignment");
			Infragistics.Win.UltraWinToolbars.StateButtonTool FormatBullets2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatBullets", "BulletsAndNumbering");
			Infragistics.Win.UltraWinToolbars.StateButtonTool FormatNumbering2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatNumbering", "BulletsAndNumbering");
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatResetAll2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatResetAll");
			Infragistics.Win.UltraWinToolbars.ButtonTool FormatRemoveReturnsAndTabs2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatRemoveReturnsAndTabs");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool PageRangeEditorContextMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("PageRangeEditorContextMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool ShowPropertyEditor2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowPropertyEditor");
			Infragistics.Win.UltraWinToolbars.ButtonTool Copy7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.UltraWinToolbars.ButtonTool Cut6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
			Infragistics.Win.UltraWinToolbars.ButtonTool Paste6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
			Infragistics.Win.UltraWinToolbars.ButtonTool SelectAll2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectAll");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool SpecialChars4 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SpecialChars");
			Infragistics.Win.UltraWinToolbars.ButtonTool ShowZoomWindow2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowZoomWindow");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool KeywordsEditorContextMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("KeywordsEditorContextMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool ShowPropertyEditor3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowPropertyEditor");
			Infragistics.Win.UltraWinToolbars.ButtonTool Cut7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
			Infragistics.Win.UltraWinToolbars.ButtonTool Copy8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.UltraWinToolbars.ButtonTool Paste7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
			Infragistics.Win.UltraWinToolbars.ButtonTool PasteKeywords = new Infragistics.Win.UltraWinToolbars.ButtonTool("PasteKeywords");
			Infragistics.Win.UltraWinToolbars.ButtonTool SelectAll3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectAll");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool SpecialChars5 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SpecialChars");
			Infragistics.Win.UltraWinToolbars.StateButtonTool GenerateCoreStatementAutomatically1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GenerateCoreStatementAutomatically", "");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool QuotationTypeMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("QuotationTypeMenu");
			Infragistics.Win.UltraWinToolbars.StateButtonTool QuotationTypeDirectQuotation = new Infragistics.Win.UltraWinToolbars.StateButtonTool("QuotationTypeDirectQuotation", "QuotationType");
			Infragistics.Win.UltraWinToolbars.StateButtonTool QuotationTypeIndirectQuotation = new Infragistics.Win.UltraWinToolbars.StateButtonTool("QuotationTypeIndirectQuotation", "QuotationType");
			Infragistics.Win.UltraWinToolbars.StateButtonTool QuotationTypeSummary = new Infragistics.Win.UltraWinToolbars.StateButtonTool("QuotationTypeSummary", "QuotationType");
			Infragistics.Win.UltraWinToolbars.StateButtonTool QuotationTypeQuickReference = new Infragistics.Win.UltraWinToolbars.StateButtonTool("QuotationTypeQuickReference", "QuotationType");
			Infragistics.Win.UltraWinToolbars.StateButtonTool QuotationTypeComment = new Infragistics.Win.UltraWinToolbars.StateButtonTool("QuotationTypeComment", "QuotationType");
			Infragistics.Win.UltraWinToolbars.StateButtonTool QuotationTypeComment1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("QuotationTypeComment", "QuotationType");
			Infragistics.Win.Appearance appearance101 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool QuotationTypeDirectQuotation1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("QuotationTypeDirectQuotation", "QuotationType");
			Infragistics.Win.Appearance appearance102 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool QuotationTypeIndirectQuotation1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("QuotationTypeIndirectQuotation", "QuotationType");
			Infragistics.Win.Appearance appearance103 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool QuotationTypeSummary1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("QuotationTypeSummary", "QuotationType");
			Infragistics.Win.Appearance appearance104 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsZeroWidthBreakOpportunity1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsZeroWidthBreakOpportunity");
			Infragistics.Win.Appearance appearance105 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsSoftHyphen1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsSoftHyphen");
			Infragistics.Win.Appearance appearance106 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool QuotationTypeQuickReference1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("QuotationTypeQuickReference", "QuotationType");
			Infragistics.Win.Appearance appearance107 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool PasteKeywords1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PasteKeywords");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool GroupsEditorContextMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("GroupsEditorContextMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool ShowPropertyEditor4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowPropertyEditor");
			Infragistics.Win.UltraWinToolbars.ButtonTool Cut8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
			Infragistics.Win.UltraWinToolbars.ButtonTool Copy9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.UltraWinToolbars.ButtonTool Paste8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
			Infragistics.Win.UltraWinToolbars.ButtonTool SelectAll4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectAll");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool SpecialChars6 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SpecialChars");
			Infragistics.Win.UltraWinToolbars.ButtonTool SpellCheckAddWord1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpellCheckAddWord");
			Infragistics.Win.UltraWinToolbars.ButtonTool SearchEditor1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SearchEditor");
			this.contentPanel = new System.Windows.Forms.Panel();
			this.createdModifedInfoMenuButton = new ZenlaNia.Controls.MenuButton3();
			this.chainButton = new ZenlaNia.Controls.MenuButton3();
			this.okButton2 = new ZenlaNia.Controls.MenuButton3();
			this.categoriesButton = new ZenlaNia.Controls.MenuButton3();
			this.groupsButton = new ZenlaNia.Controls.MenuButton3();
			this.keywordsButton = new ZenlaNia.Controls.MenuButton3();
			this.quotationTypeButton = new ZenlaNia.Controls.MenuButton3();
			this.openInWindowButton = new ZenlaNia.Controls.MenuButton3();
			this.groupsEditor = new ZenlaNia.Controls.TextEditor();
			this.keywordsEditor = new ZenlaNia.Controls.TextEditor();
			this.cancelledButton = new ZenlaNia.Controls.Button();
			this.groupsLabel = new ZenlaNia.Controls.Label();
			this.okButton = new ZenlaNia.Controls.Button();
			this.keywordsLabel = new ZenlaNia.Controls.Label();
			this.wordProcessor = new ZenlaNia.Controls.WordProcessor.WordProcessorControlEx();
			this.quotationTypeEditor = new ZenlaNia.Controls.TextEditor();
			this.referenceEditor = new ZenlaNia.Controls.TextEditor();
			this.pageRangeEditor = new ZenlaNia.Controls.TextEditor();
			this.coreStatementEditor = new ZenlaNia.Controls.TextEditor();
			this.categoriesLabel = new ZenlaNia.Controls.Label();
			this.categoriesEditor = new ZenlaNia.Citavi.Shell.Controls.Editors.CitaviCategoryTextEditor();
			this.pageRangeLabel = new ZenlaNia.Controls.Label();
			this.coreStatementLabel = new ZenlaNia.Controls.Label();
			this.textLabel = new ZenlaNia.Controls.Label();
			this.referenceLabel = new ZenlaNia.Controls.Label();
			this.quotationTypeLabel = new ZenlaNia.Controls.Label();
			this.helpBox = new ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox();
			this.paddingPanel = new System.Windows.Forms.Panel();
			this.autoSaveTimer = new System.Windows.Forms.Timer(this.components);
			this.focusTimer = new System.Windows.Forms.Timer(this.components);
			this._KnowledgeItemForm_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.toolbarsManager = new ZenlaNia.Controls.ToolbarsManager(this.components);
			this._KnowledgeItemForm_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._KnowledgeItemForm_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._KnowledgeItemForm_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.contentPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.wordProcessor)).BeginInit();
			this.paddingPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).BeginInit();
			this.SuspendLayout();
			// 
			// contentPanel
			// 
			this.contentPanel.Controls.Add(this.createdModifedInfoMenuButton);
			this.contentPanel.Controls.Add(this.chainButton);
			this.contentPanel.Controls.Add(this.okButton2);
			this.contentPanel.Controls.Add(this.categoriesButton);
			this.contentPanel.Controls.Add(this.groupsButton);
			this.contentPanel.Controls.Add(this.keywordsButton);
			this.contentPanel.Controls.Add(this.quotationTypeButton);
			this.contentPanel.Controls.Add(this.openInWindowButton);
			this.contentPanel.Controls.Add(this.groupsEditor);
			this.contentPanel.Controls.Add(this.keywordsEditor);
			this.contentPanel.Controls.Add(this.cancelledButton);
			this.contentPanel.Controls.Add(this.groupsLabel);
			this.contentPanel.Controls.Add(this.okButton);
			this.contentPanel.Controls.Add(this.keywordsLabel);
			this.contentPanel.Controls.Add(this.wordProcessor);
			this.contentPanel.Controls.Add(this.quotationTypeEditor);
			this.contentPanel.Controls.Add(this.referenceEditor);
			this.contentPanel.Controls.Add(this.pageRangeEditor);
			this.contentPanel.Controls.Add(this.coreStatementEditor);
			this.contentPanel.Controls.Add(this.categoriesLabel);
			this.contentPanel.Controls.Add(this.categoriesEditor);
			this.contentPanel.Controls.Add(this.pageRangeLabel);
			this.contentPanel.Controls.Add(this.coreStatementLabel);
			this.contentPanel.Controls.Add(this.textLabel);
			this.contentPanel.Controls.Add(this.referenceLabel);
			this.contentPanel.Controls.Add(this.quotationTypeLabel);
			this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.contentPanel.Location = new System.Drawing.Point(20, 20);
			this.contentPanel.Name = "contentPanel";
			this.contentPanel.Size = new System.Drawing.Size(644, 405);
			this.contentPanel.TabIndex = 0;
			this.contentPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.contentPanel_MouseDown);
			// 
			// createdModifedInfoMenuButton
			// 
			this.createdModifedInfoMenuButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.createdModifedInfoMenuButton.FlatAppearance.BorderSize = 0;
			this.createdModifedInfoMenuButton.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.CreatedModifiedInfo;
			this.createdModifedInfoMenuButton.Location = new System.Drawing.Point(0, 381);
			this.createdModifedInfoMenuButton.Name = "createdModifedInfoMenuButton";
			this.createdModifedInfoMenuButton.Padding = new System.Windows.Forms.Padding(0, 0, 2, 1);
			this.createdModifedInfoMenuButton.Size = new System.Drawing.Size(24, 24);
			this.createdModifedInfoMenuButton.TabIndex = 23;
			this.createdModifedInfoMenuButton.UseVisualStyleBackColor = true;
			this.createdModifedInfoMenuButton.Click += new System.EventHandler(this.createdModifedInfoMenuButton_Click);
			// 
			// chainButton
			// 
			this.chainButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.chainButton.CausesValidation = false;
			this.chainButton.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Chain;
			this.chainButton.Location = new System.Drawing.Point(620, 0);
			this.chainButton.Name = "chainButton";
			this.chainButton.Size = new System.Drawing.Size(24, 24);
			this.chainButton.TabIndex = 17;
			this.chainButton.Visible = false;
			this.chainButton.Click += new System.EventHandler(this.chainButton_Click);
			// 
			// okButton2
			// 
			this.okButton2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okButton2.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Okay;
			this.okButton2.Location = new System.Drawing.Point(620, 354);
			this.okButton2.Name = "okButton2";
			this.okButton2.Size = new System.Drawing.Size(24, 24);
			this.okButton2.TabIndex = 20;
			this.okButton2.Visible = false;
			this.okButton2.Click += new System.EventHandler(this.okButton_Click);
			// 
			// categoriesButton
			// 
			this.categoriesButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.categoriesButton.CausesValidation = false;
			this.helpBox.SetCitaviHelpProvider_HelpContext(this.categoriesButton, ((ZenlaNia.Citavi.HelpContext)(311)));
			this.categoriesButton.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Category;
			this.categoriesButton.Location = new System.Drawing.Point(103, 314);
			this.categoriesButton.Name = "categoriesButton";
			this.categoriesButton.Size = new System.Drawing.Size(24, 24);
			this.categoriesButton.TabIndex = 13;
			this.categoriesButton.Visible = false;
			this.categoriesButton.Click += new System.EventHandler(this.categoriesButton_Click);
			// 
			// groupsButton
			// 
			this.groupsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.groupsButton.CausesValidation = false;
			this.helpBox.SetCitaviHelpProvider_HelpContext(this.groupsButton, ((ZenlaNia.Citavi.HelpContext)(315)));
			this.groupsButton.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Group;
			this.groupsButton.Location = new System.Drawing.Point(103, 334);
			this.groupsButton.Name = "groupsButton";
			this.groupsButton.Size = new System.Drawing.Size(24, 24);
			this.groupsButton.TabIndex = 16;
			this.groupsButton.Visible = false;
			this.groupsButton.Click += new System.EventHandler(this.groupsButton_Click);
			// 
			// keywordsButton
			// 
			this.keywordsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.keywordsButton.CausesValidation = false;
			this.helpBox.SetCitaviHelpProvider_HelpContext(this.keywordsButton, ((ZenlaNia.Citavi.HelpContext)(316)));
			this.keywordsButton.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Keyword;
			this.keywordsButton.Location = new System.Drawing.Point(103, 294);
			this.keywordsButton.Name = "keywordsButton";
			this.keywordsButton.Size = new System.Drawing.Size(24, 24);
			this.keywordsButton.TabIndex = 10;
			this.keywordsButton.Visible = false;
			this.keywordsButton.Click += new System.EventHandler(this.keywordsButton_Click);
			// 
			// quotationTypeButton
			// 
			this.quotationTypeButton.CausesValidation = false;
			this.quotationTypeButton.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.QuotationText;
			this.quotationTypeButton.Location = new System.Drawing.Point(103, 27);
			this.quotationTypeButton.Name = "quotationTypeButton";
			this.quotationTypeButton.Size = new System.Drawing.Size(24, 24);
			this.quotationTypeButton.TabIndex = 16;
			this.quotationTypeButton.Visible = false;
			this.quotationTypeButton.Click += new System.EventHandler(this.quotationTypeButton_Click);
			// 
			// openInWindowButton
			// 
			this.openInWindowButton.CausesValidation = false;
			this.openInWindowButton.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.OpenInWindow;
			this.openInWindowButton.Location = new System.Drawing.Point(576, 0);
			this.openInWindowButton.Name = "openInWindowButton";
			this.openInWindowButton.Size = new System.Drawing.Size(24, 24);
			this.openInWindowButton.TabIndex = 16;
			this.openInWindowButton.Visible = false;
			this.openInWindowButton.Click += new System.EventHandler(this.openInWindowButton_Click);
			// 
			// groupsEditor
			// 
			this.groupsEditor.AllowContextMenu = false;
			this.groupsEditor.AllowUndo = false;
			this.groupsEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.helpBox.SetCitaviHelpProvider_HelpContext(this.groupsEditor, ((ZenlaNia.Citavi.HelpContext)(315)));
			this.toolbarsManager.SetContextMenuUltra(this.groupsEditor, "GroupsEditorContextMenu");
			this.groupsEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
			this.groupsEditor.Location = new System.Drawing.Point(130, 335);
			this.groupsEditor.Name = "groupsEditor";
			this.groupsEditor.Size = new System.Drawing.Size(514, 21);
			this.groupsEditor.TabIndex = 17;
			this.groupsEditor.BeforeDropDown += new System.EventHandler(this.groupsEditor_BeforeDropDown);
			this.groupsEditor.Enter += new System.EventHandler(this.nonWordProcessorTextEditor_Enter);
			this.groupsEditor.Validating += new System.ComponentModel.CancelEventHandler(this.groupsEditor_Validating);
			// 
			// keywordsEditor
			// 
			this.keywordsEditor.AllowContextMenu = false;
			this.keywordsEditor.AllowUndo = false;
			this.keywordsEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.helpBox.SetCitaviHelpProvider_HelpContext(this.keywordsEditor, ((ZenlaNia.Citavi.HelpContext)(316)));
			this.toolbarsManager.SetContextMenuUltra(this.keywordsEditor, "KeywordsEditorContextMenu");
			this.keywordsEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
			this.keywordsEditor.Location = new System.Drawing.Point(130, 295);
			this.keywordsEditor.Name = "keywordsEditor";
			this.keywordsEditor.Size = new System.Drawing.Size(514, 21);
			this.keywordsEditor.TabIndex = 11;
			this.keywordsEditor.BeforeDropDown += new System.EventHandler(this.keywordsEditor_BeforeDropDown);
			this.keywordsEditor.Enter += new System.EventHandler(this.nonWordProcessorTextEditor_Enter);
			this.keywordsEditor.Validating += new System.ComponentModel.CancelEventHandler(this.keywordsEditor_Validating);
			// 
			// cancelledButton
			// 
			this.cancelledButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelledButton.Location = new System.Drawing.Point(559, 382);
			this.cancelledButton.Name = "cancelledButton";
			this.cancelledButton.Size = new System.Drawing.Size(85, 23);
			this.cancelledButton.TabIndex = 22;
			this.cancelledButton.Text = "Cancel";
			this.cancelledButton.Click += new System.EventHandler(this.cancelledButton_Click);
			// 
			// groupsLabel
			// 
			this.groupsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.helpBox.SetCitaviHelpProvider_HelpContext(this.groupsLabel, ((ZenlaNia.Citavi.HelpContext)(315)));
			this.groupsLabel.Location = new System.Drawing.Point(0, 338);
			this.groupsLabel.Name = "groupsLabel";
			this.groupsLabel.Size = new System.Drawing.Size(56, 15);
			this.groupsLabel.Style = ZenlaNia.Controls.LabelStyle.Bold;
			this.groupsLabel.TabIndex = 15;
			this.groupsLabel.TabStop = true;
			this.groupsLabel.Text = "Gruppen:";
			this.groupsLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.groupsLabel_LinkClicked);
			this.groupsLabel.Enter += new System.EventHandler(this.nonWordProcessorTextEditor_Enter);
			// 
			// okButton
			// 
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okButton.Location = new System.Drawing.Point(468, 382);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(85, 23);
			this.okButton.TabIndex = 21;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// keywordsLabel
			// 
			this.keywordsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.helpBox.SetCitaviHelpProvider_HelpContext(this.keywordsLabel, ((ZenlaNia.Citavi.HelpContext)(316)));
			this.keywordsLabel.Location = new System.Drawing.Point(0, 298);
			this.keywordsLabel.Name = "keywordsLabel";
			this.keywordsLabel.Size = new System.Drawing.Size(79, 15);
			this.keywordsLabel.Style = ZenlaNia.Controls.LabelStyle.Bold;
			this.keywordsLabel.TabIndex = 9;
			this.keywordsLabel.TabStop = true;
			this.keywordsLabel.Text = "Schlagwörter:";
			this.keywordsLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.keywordsLabel_LinkClicked);
			this.keywordsLabel.Enter += new System.EventHandler(this.nonWordProcessorTextEditor_Enter);
			// 
			// wordProcessor
			// 
			this.wordProcessor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.helpBox.SetCitaviHelpProvider_HelpContext(this.wordProcessor, ((ZenlaNia.Citavi.HelpContext)(320)));
			this.wordProcessor.IsSearchPanelVisible = false;
			this.wordProcessor.Location = new System.Drawing.Point(130, 90);
			this.wordProcessor.Name = "wordProcessor";
			this.wordProcessor.Rtf = "";
			this.wordProcessor.Size = new System.Drawing.Size(514, 186);
			this.wordProcessor.TabIndex = 6;
			// 
			// quotationTypeEditor
			// 
			this.quotationTypeEditor.AllowCut = false;
			this.quotationTypeEditor.AllowPaste = false;
			this.quotationTypeEditor.AllowUndo = false;
			this.quotationTypeEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.helpBox.SetCitaviHelpProvider_HelpContext(this.quotationTypeEditor, ((ZenlaNia.Citavi.HelpContext)(321)));
			this.quotationTypeEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.quotationTypeEditor.DetectLinks = true;
			this.quotationTypeEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
			this.quotationTypeEditor.Location = new System.Drawing.Point(130, 30);
			this.quotationTypeEditor.Name = "quotationTypeEditor";
			this.quotationTypeEditor.ReadOnly = true;
			this.quotationTypeEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.WholeText;
			this.quotationTypeEditor.ShowLeftIcon = true;
			this.quotationTypeEditor.Size = new System.Drawing.Size(514, 21);
			this.quotationTypeEditor.TabIndex = 2;
			this.quotationTypeEditor.AutoCompleted += new System.EventHandler(this.quotationTypeEditor_AutoCompleted);
			this.quotationTypeEditor.DrawItem += new ZenlaNia.Controls.TextEditorDrawItemEventHandler(this.quotationTypeEditor_DrawItem);
			this.quotationTypeEditor.Enter += new System.EventHandler(this.nonWordProcessorTextEditor_Enter);
			this.quotationTypeEditor.Validating += new System.ComponentModel.CancelEventHandler(this.pageRangeEditor_Validating);
			// 
			// referenceEditor
			// 
			this.referenceEditor.AllowContextMenu = false;
			this.referenceEditor.AllowCut = false;
			this.referenceEditor.AllowPaste = false;
			this.referenceEditor.AmbientBackColor = true;
			this.referenceEditor.AutoHeight = true;
			this.referenceEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.FixedDark;
			this.referenceEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.referenceEditor.DetectLinks = true;
			this.referenceEditor.Location = new System.Drawing.Point(48, 0);
			this.referenceEditor.Multiline = true;
			this.referenceEditor.Name = "referenceEditor";
			this.referenceEditor.ReadOnly = true;
			this.referenceEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.WholeText;
			this.referenceEditor.Size = new System.Drawing.Size(58, 21);
			this.referenceEditor.TabIndex = 8;
			this.referenceEditor.TabStop = false;
			this.referenceEditor.Visible = false;
			this.referenceEditor.Enter += new System.EventHandler(this.nonWordProcessorTextEditor_Enter);
			this.referenceEditor.Validating += new System.ComponentModel.CancelEventHandler(this.pageRangeEditor_Validating);
			// 
			// pageRangeEditor
			// 
			this.pageRangeEditor.AllowContextMenu = false;
			this.pageRangeEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.helpBox.SetCitaviHelpProvider_HelpContext(this.pageRangeEditor, ((ZenlaNia.Citavi.HelpContext)(318)));
			this.toolbarsManager.SetContextMenuUltra(this.pageRangeEditor, "PageRangeEditorContextMenu");
			this.pageRangeEditor.DetectLinks = true;
			this.pageRangeEditor.Location = new System.Drawing.Point(130, 275);
			this.pageRangeEditor.Name = "pageRangeEditor";
			this.pageRangeEditor.Size = new System.Drawing.Size(514, 21);
			this.pageRangeEditor.TabIndex = 8;
			this.pageRangeEditor.Enter += new System.EventHandler(this.nonWordProcessorTextEditor_Enter);
			this.pageRangeEditor.Validating += new System.ComponentModel.CancelEventHandler(this.pageRangeEditor_Validating);
			// 
			// coreStatementEditor
			// 
			this.coreStatementEditor.AllowContextMenu = false;
			this.coreStatementEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.helpBox.SetCitaviHelpProvider_HelpContext(this.coreStatementEditor, ((ZenlaNia.Citavi.HelpContext)(319)));
			this.toolbarsManager.SetContextMenuUltra(this.coreStatementEditor, "CoreStatementEditorContextMenu");
			this.coreStatementEditor.EnterBehavior = ZenlaNia.Controls.TextEditorEnterBehavior.StopIgnoreProtected;
			this.coreStatementEditor.Location = new System.Drawing.Point(130, 50);
			this.coreStatementEditor.Multiline = true;
			this.coreStatementEditor.Name = "coreStatementEditor";
			this.coreStatementEditor.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
			this.coreStatementEditor.Size = new System.Drawing.Size(514, 41);
			this.coreStatementEditor.TabIndex = 4;
			this.coreStatementEditor.Enter += new System.EventHandler(this.nonWordProcessorTextEditor_Enter);
			this.coreStatementEditor.Validating += new System.ComponentModel.CancelEventHandler(this.coreStatementEditor_Validating);
			// 
			// categoriesLabel
			// 
			this.categoriesLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.helpBox.SetCitaviHelpProvider_HelpContext(this.categoriesLabel, ((ZenlaNia.Citavi.HelpContext)(311)));
			this.categoriesLabel.Location = new System.Drawing.Point(0, 318);
			this.categoriesLabel.Name = "categoriesLabel";
			this.categoriesLabel.Size = new System.Drawing.Size(67, 15);
			this.categoriesLabel.Style = ZenlaNia.Controls.LabelStyle.Bold;
			this.categoriesLabel.TabIndex = 12;
			this.categoriesLabel.TabStop = true;
			this.categoriesLabel.Text = "Kategorien:";
			this.categoriesLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.categoriesLabel_LinkClicked);
			this.categoriesLabel.Enter += new System.EventHandler(this.nonWordProcessorTextEditor_Enter);
			// 
			// categoriesEditor
			// 
			this.categoriesEditor.AllowContextMenu = false;
			this.categoriesEditor.AllowCut = false;
			this.categoriesEditor.AllowPaste = false;
			this.categoriesEditor.AllowZoom = false;
			this.categoriesEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.helpBox.SetCitaviHelpProvider_HelpContext(this.categoriesEditor, ((ZenlaNia.Citavi.HelpContext)(311)));
			this.toolbarsManager.SetContextMenuUltra(this.categoriesEditor, "CategoriesEditorContextMenu");
			this.categoriesEditor.Location = new System.Drawing.Point(130, 315);
			this.categoriesEditor.Name = "categoriesEditor";
			this.categoriesEditor.Size = new System.Drawing.Size(514, 21);
			this.categoriesEditor.TabIndex = 14;
			this.categoriesEditor.Enter += new System.EventHandler(this.nonWordProcessorTextEditor_Enter);
			// 
			// pageRangeLabel
			// 
			this.pageRangeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.helpBox.SetCitaviHelpProvider_HelpContext(this.pageRangeLabel, ((ZenlaNia.Citavi.HelpContext)(318)));
			this.pageRangeLabel.Location = new System.Drawing.Point(0, 278);
			this.pageRangeLabel.Name = "pageRangeLabel";
			this.pageRangeLabel.Size = new System.Drawing.Size(42, 15);
			this.pageRangeLabel.Style = ZenlaNia.Controls.LabelStyle.Bold;
			this.pageRangeLabel.TabIndex = 7;
			this.pageRangeLabel.TabStop = true;
			this.pageRangeLabel.Text = "Seiten:";
			this.pageRangeLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.pageRangeLabel_LinkClicked);
			this.pageRangeLabel.Enter += new System.EventHandler(this.nonWordProcessorTextEditor_Enter);
			// 
			// coreStatementLabel
			// 
			this.helpBox.SetCitaviHelpProvider_HelpContext(this.coreStatementLabel, ((ZenlaNia.Citavi.HelpContext)(319)));
			this.coreStatementLabel.Location = new System.Drawing.Point(0, 53);
			this.coreStatementLabel.Name = "coreStatementLabel";
			this.coreStatementLabel.Size = new System.Drawing.Size(76, 15);
			this.coreStatementLabel.TabIndex = 3;
			this.coreStatementLabel.Text = "Kernaussage:";
			this.coreStatementLabel.Enter += new System.EventHandler(this.nonWordProcessorTextEditor_Enter);
			// 
			// textLabel
			// 
			this.helpBox.SetCitaviHelpProvider_HelpContext(this.textLabel, ((ZenlaNia.Citavi.HelpContext)(320)));
			this.textLabel.Location = new System.Drawing.Point(0, 92);
			this.textLabel.Name = "textLabel";
			this.textLabel.Size = new System.Drawing.Size(31, 15);
			this.textLabel.TabIndex = 5;
			this.textLabel.Text = "Text:";
			// 
			// referenceLabel
			// 
			this.referenceLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.referenceLabel.Location = new System.Drawing.Point(0, 0);
			this.referenceLabel.Name = "referenceLabel";
			this.referenceLabel.Size = new System.Drawing.Size(30, 15);
			this.referenceLabel.Style = ZenlaNia.Controls.LabelStyle.Bold;
			this.referenceLabel.TabIndex = 0;
			this.referenceLabel.TabStop = true;
			this.referenceLabel.Text = "Titel";
			this.referenceLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.referenceLabel_LinkClicked);
			// 
			// quotationTypeLabel
			// 
			this.helpBox.SetCitaviHelpProvider_HelpContext(this.quotationTypeLabel, ((ZenlaNia.Citavi.HelpContext)(321)));
			this.quotationTypeLabel.Location = new System.Drawing.Point(0, 33);
			this.quotationTypeLabel.Name = "quotationTypeLabel";
			this.quotationTypeLabel.Size = new System.Drawing.Size(51, 15);
			this.quotationTypeLabel.TabIndex = 1;
			this.quotationTypeLabel.Text = "Zitattyp:";
			// 
			// helpBox
			// 
			this.helpBox.Dock = System.Windows.Forms.DockStyle.Right;
			this.helpBox.Location = new System.Drawing.Point(684, 104);
			this.helpBox.Name = "helpBox";
			this.helpBox.Size = new System.Drawing.Size(200, 435);
			this.helpBox.TabIndex = 1;
			// 
			// paddingPanel
			// 
			this.paddingPanel.Controls.Add(this.contentPanel);
			this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.paddingPanel.Location = new System.Drawing.Point(0, 104);
			this.paddingPanel.Name = "paddingPanel";
			this.paddingPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
			this.paddingPanel.Size = new System.Drawing.Size(684, 435);
			this.paddingPanel.TabIndex = 0;
			// 
			// autoSaveTimer
			// 
			this.autoSaveTimer.Enabled = true;
			this.autoSaveTimer.Interval = 5000;
			this.autoSaveTimer.Tick += new System.EventHandler(this.autoSaveTimer_Tick);
			// 
			// focusTimer
			// 
			this.focusTimer.Interval = 10;
			this.focusTimer.Tick += new System.EventHandler(this.focusTimer_Tick);
			// 
			// _KnowledgeItemForm_Toolbars_Dock_Area_Left
			// 
			this._KnowledgeItemForm_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._KnowledgeItemForm_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.White;
			this._KnowledgeItemForm_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._KnowledgeItemForm_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._KnowledgeItemForm_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 104);
			this._KnowledgeItemForm_Toolbars_Dock_Area_Left.Name = "_KnowledgeItemForm_Toolbars_Dock_Area_Left";
			this._KnowledgeItemForm_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 435);
			this._KnowledgeItemForm_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolbarsManager;
			// 
			// toolbarsManager
			// 
			this.toolbarsManager.DesignerFlags = 1;
			this.toolbarsManager.DockWithinContainer = this;
			this.toolbarsManager.DockWithinContainerBaseType = typeof(ZenlaNia.Citavi.Shell.ProjectShellForm);
			QuotationType.AllowAllUp = false;
			ParagraphFlow.AllowAllUp = false;
			this.toolbarsManager.OptionSets.Add(BulletsAndNumbering);
			this.toolbarsManager.OptionSets.Add(QuotationType);
			this.toolbarsManager.OptionSets.Add(ParagraphAlignment);
			this.toolbarsManager.OptionSets.Add(ParagraphFlow);
			this.toolbarsManager.ShowFullMenusDelay = 500;
			Menu.DockedColumn = 0;
			Menu.DockedRow = 0;
			Menu.FloatingLocation = new System.Drawing.Point(45, 161);
			Menu.FloatingSize = new System.Drawing.Size(600, 24);
			Menu.IsMainMenuBar = true;
			Menu.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            FileMenu,
            EditMenu,
            ViewMenu,
            FormatMenu,
            TableMenu,
            WindowMenu});
			Menu.Text = "Menu";
			Standard.DockedColumn = 0;
			Standard.DockedRow = 1;
			Standard.FloatingLocation = new System.Drawing.Point(69, 193);
			Standard.FloatingSize = new System.Drawing.Size(759, 26);
			Save.InstanceProps.IsFirstInGroup = true;
			Cut.InstanceProps.IsFirstInGroup = true;
			Undo.InstanceProps.IsFirstInGroup = true;
			FormatFontName.InstanceProps.Width = 143;
			FormatFontSize.InstanceProps.Width = 44;
			FormatBullets.InstanceProps.IsFirstInGroup = true;
			SpellCheckMenu.InstanceProps.IsFirstInGroup = true;
			Standard.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            Save,
            Cut,
            Copy,
            Paste,
            Undo,
            Redo,
            FormatFontName,
            FormatFontSize,
            FormatBold,
            FormatItalic,
            FormatUnderline,
            FormatCharacter,
            FormatParagraph,
            FormatBullets,
            FormatNumbering,
            FormatIndentIncreaseLevel,
            FormatIndentDecreaseLevel,
            SpellCheckMenu});
			Standard.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
			Standard.Text = "Standard";
			SpecialCharacters.DockedColumn = 0;
			SpecialCharacters.DockedRow = 2;
			SpecialCharsBracketsWithEllipsis.InstanceProps.IsFirstInGroup = true;
			SpecialCharsLowerUpperQuotes.InstanceProps.IsFirstInGroup = true;
			SpecialCharsBrackets.InstanceProps.IsFirstInGroup = true;
			SpecialCharacters.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            SpecialCharsNonBreakingSpace,
            SpecialCharsNonBreakingHyphen,
            SpecialCharsBracketsWithEllipsis,
            SpecialCharsParenthesesWithEllipsis,
            SpecialCharsEllipsis,
            SpecialCharsDash,
            SpecialCharsLowerUpperQuotes,
            SpecialCharsLowerUpperQuotesSingle,
            SpecialCharsUpperQuotes,
            SpecialCharsUpperQuotesSingle,
            SpecialCharsGuillemets,
            SpecialCharsGuillemetsSingle,
            SpecialCharsGuillemetsGerman,
            SpecialCharsGuillemetsSingleGerman,
            SpecialCharsBrackets,
            SpecialCharsParentheses,
            SpecialCharsHalf,
            SpecialCharsOneThird,
            SpecialCharsOneQuarter});
			SpecialCharacters.Text = "SpecialChars";
			this.toolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            Menu,
            Standard,
            SpecialCharacters});
			FileMenu1.SharedPropsInternal.Caption = "FileMenu";
			Save1.InstanceProps.IsFirstInGroup = true;
			FileDelete.InstanceProps.IsFirstInGroup = true;
			Close.InstanceProps.IsFirstInGroup = true;
			FileMenu1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            NewCommentOnQuotation,
            NewKnowledgeItemMenu,
            Save1,
            FileDelete,
            Close});
			EditMenu1.SharedPropsInternal.Caption = "EditMenu";
			Cut1.InstanceProps.IsFirstInGroup = true;
			SearchEditor.InstanceProps.IsFirstInGroup = true;
			EditMenu1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            Undo1,
            Redo1,
            Cut1,
            Copy1,
            Paste1,
            PasteRtf,
            PasteText,
            SearchEditor,
            Delete,
            SelectAll});
			appearance34.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Copy;
			Copy2.SharedPropsInternal.AppearancesSmall.Appearance = appearance34;
			Copy2.SharedPropsInternal.Caption = "Copy";
			Copy2.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			appearance35.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Paste;
			Paste2.SharedPropsInternal.AppearancesSmall.Appearance = appearance35;
			Paste2.SharedPropsInternal.Caption = "Paste";
			Paste2.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
			appearance36.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Cut;
			Cut2.SharedPropsInternal.AppearancesSmall.Appearance = appearance36;
			Cut2.SharedPropsInternal.Caption = "Cut";
			Cut2.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
			FormatMenu1.SharedPropsInternal.Caption = "FormatMenu";
			FormatParagraphFlow.InstanceProps.IsFirstInGroup = true;
			FormatResetAll.InstanceProps.IsFirstInGroup = true;
			FormatMenu1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            FormatCharacter1,
            FormatParagraph1,
            FormatTabStop,
            SpellCheckMenu1,
            FormatParagraphFlow,
            SpecialChars,
            FormatTextColor,
            FormatChangeTextCase,
            FormatResetAll,
            FormatRemoveReturnsAndTabs});
			ViewMenu1.SharedPropsInternal.Caption = "ViewMenu";
			ViewRuler.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.Text;
			ViewShowHiddenText.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.Text;
			ViewShowParagraphMarker.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.Text;
			ViewMenu1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            ViewRuler,
            ViewShowHiddenText,
            ViewShowParagraphMarker});
			appearance37.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Zoom;
			ShowZoomWindow.SharedPropsInternal.AppearancesSmall.Appearance = appearance37;
			ShowZoomWindow.SharedPropsInternal.Caption = "ShowZoomWindow";
			appearance38.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Bold;
			FormatBold1.SharedPropsInternal.AppearancesSmall.Appearance = appearance38;
			FormatBold1.SharedPropsInternal.Caption = "FormatBold";
			FormatBold1.SharedPropsInternal.Enabled = false;
			FormatBold1.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftF;
			appearance39.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Italic;
			FormatItalic1.SharedPropsInternal.AppearancesSmall.Appearance = appearance39;
			FormatItalic1.SharedPropsInternal.Caption = "FormatItalic";
			FormatItalic1.SharedPropsInternal.Enabled = false;
			FormatItalic1.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftK;
			appearance40.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Character;
			FormatCharacter2.SharedPropsInternal.AppearancesSmall.Appearance = appearance40;
			FormatCharacter2.SharedPropsInternal.Caption = "FormatCharacter";
			FormatCharacter2.SharedPropsInternal.Enabled = false;
			FormatCharacter2.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlD;
			appearance41.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Paragraph;
			FormatParagraph2.SharedPropsInternal.AppearancesSmall.Appearance = appearance41;
			FormatParagraph2.SharedPropsInternal.Caption = "FormatParagraph";
			FormatParagraph2.SharedPropsInternal.Enabled = false;
			appearance42.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Delete;
			Delete1.SharedPropsInternal.AppearancesSmall.Appearance = appearance42;
			Delete1.SharedPropsInternal.Caption = "Delete";
			Delete1.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.Del;
			SelectAll1.SharedPropsInternal.Caption = "SelectAll";
			SelectAll1.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
			appearance43.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Undo;
			Undo2.SharedPropsInternal.AppearancesSmall.Appearance = appearance43;
			Undo2.SharedPropsInternal.Caption = "Undo";
			Undo2.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlZ;
			appearance44.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Redo;
			Redo2.SharedPropsInternal.AppearancesSmall.Appearance = appearance44;
			Redo2.SharedPropsInternal.Caption = "Redo";
			Redo2.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlY;
			FormatFontName1.SharedPropsInternal.Caption = "FormatFontName";
			FormatFontName1.SharedPropsInternal.Enabled = false;
			FormatParagraphAlignmentLeft.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.Text;
			FormatParagraphAlignmentLeft.OptionSetKey = "ParagraphAlignment";
			appearance45.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ParagraphAlignmentLeft;
			FormatParagraphAlignmentLeft.SharedPropsInternal.AppearancesSmall.Appearance = appearance45;
			FormatParagraphAlignmentLeft.SharedPropsInternal.Caption = "FormatParagraphAlignmentLeft";
			FormatParagraphAlignmentLeft.SharedPropsInternal.Enabled = false;
			FormatParagraphAlignmentLeft.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlL;
			FormatParagraphAlignmentRight.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.Text;
			FormatParagraphAlignmentRight.OptionSetKey = "ParagraphAlignment";
			appearance46.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ParagraphAlignmentRight;
			FormatParagraphAlignmentRight.SharedPropsInternal.AppearancesSmall.Appearance = appearance46;
			FormatParagraphAlignmentRight.SharedPropsInternal.Caption = "FormatParagraphAlignmentRight";
			FormatParagraphAlignmentRight.SharedPropsInternal.Enabled = false;
			FormatParagraphAlignmentRight.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlR;
			FormatParagraphAlignmentCenter.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.Text;
			FormatParagraphAlignmentCenter.OptionSetKey = "ParagraphAlignment";
			appearance47.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ParagraphAlignmentCenter;
			FormatParagraphAlignmentCenter.SharedPropsInternal.AppearancesSmall.Appearance = appearance47;
			FormatParagraphAlignmentCenter.SharedPropsInternal.Caption = "FormatParagraphAlignmentCenter";
			FormatParagraphAlignmentCenter.SharedPropsInternal.Enabled = false;
			FormatParagraphAlignmentCenter.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlE;
			FormatFontSize1.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
			FormatFontSize1.SharedPropsInternal.Caption = "FormatFontSize";
			FormatFontSize1.SharedPropsInternal.Enabled = false;
			valueListItem1.DataValue = "8";
			valueListItem2.DataValue = "9";
			valueListItem3.DataValue = "10";
			valueListItem4.DataValue = "11";
			valueListItem5.DataValue = "12";
			valueListItem6.DataValue = "14";
			valueListItem7.DataValue = "16";
			valueListItem8.DataValue = "20";
			valueListItem9.DataValue = "24";
			valueListItem10.DataValue = "36";
			valueList1.ValueListItems.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3,
            valueListItem4,
            valueListItem5,
            valueListItem6,
            valueListItem7,
            valueListItem8,
            valueListItem9,
            valueListItem10});
			FormatFontSize1.ValueList = valueList1;
			FormatParagraphAlignmentJustify.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.Text;
			FormatParagraphAlignmentJustify.OptionSetKey = "ParagraphAlignment";
			appearance48.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ParagraphAlignmentJustify;
			FormatParagraphAlignmentJustify.SharedPropsInternal.AppearancesSmall.Appearance = appearance48;
			FormatParagraphAlignmentJustify.SharedPropsInternal.Caption = "FormatParagraphAlignmentJustify";
			FormatParagraphAlignmentJustify.SharedPropsInternal.Enabled = false;
			FormatParagraphAlignmentJustify.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlJ;
			EditFind.SharedPropsInternal.Caption = "EditFind";
			EditReplace.SharedPropsInternal.Caption = "EditReplace";
			appearance49.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Bullets;
			FormatBulletsAndNumbering.SharedPropsInternal.AppearancesSmall.Appearance = appearance49;
			FormatBulletsAndNumbering.SharedPropsInternal.Caption = "FormatBulletsAndNumbering";
			FormatBulletsAndNumbering.SharedPropsInternal.Enabled = false;
			FormatBullets1.OptionSetKey = "BulletsAndNumbering";
			appearance50.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Bullets;
			FormatBullets1.SharedPropsInternal.AppearancesSmall.Appearance = appearance50;
			FormatBullets1.SharedPropsInternal.Caption = "FormatBullets";
			FormatBullets1.SharedPropsInternal.Enabled = false;
			FormatNumbering1.OptionSetKey = "BulletsAndNumbering";
			appearance51.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Numbering;
			FormatNumbering1.SharedPropsInternal.AppearancesSmall.Appearance = appearance51;
			FormatNumbering1.SharedPropsInternal.Caption = "FormatNumbering";
			FormatNumbering1.SharedPropsInternal.Enabled = false;
			appearance52.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.IndentIncreaseLevel;
			FormatIndentIncreaseLevel1.SharedPropsInternal.AppearancesSmall.Appearance = appearance52;
			FormatIndentIncreaseLevel1.SharedPropsInternal.Caption = "FormatIndentIncreaseLevel";
			FormatIndentIncreaseLevel1.SharedPropsInternal.Enabled = false;
			FormatIndentIncreaseLevel1.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlM;
			appearance53.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.IndentDecreaseLevel;
			FormatIndentDecreaseLevel1.SharedPropsInternal.AppearancesSmall.Appearance = appearance53;
			FormatIndentDecreaseLevel1.SharedPropsInternal.Caption = "FormatIndentDecreaseLevel";
			FormatIndentDecreaseLevel1.SharedPropsInternal.Enabled = false;
			FormatIndentDecreaseLevel1.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftM;
			FormatResetAll1.SharedPropsInternal.Caption = "FormatResetAll";
			FormatResetAll1.SharedPropsInternal.Enabled = false;
			appearance54.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.QuotationTextAdd;
			NewKnowledgeItemMenu1.SharedPropsInternal.AppearancesSmall.Appearance = appearance54;
			NewKnowledgeItemMenu1.SharedPropsInternal.Caption = "NewKnowledgeItemMenu";
			NewThoughtText.InstanceProps.IsFirstInGroup = true;
			NewKnowledgeItemMenu1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            NewQuotationDirect,
            NewQuotationIndirect,
            NewQuotationSummary,
            NewQuotationFile,
            NewQuotationComment,
            NewThoughtText,
            NewThoughtFile});
			appearance55.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.QuotationFileAdd;
			NewQuotationFile1.SharedPropsInternal.AppearancesSmall.Appearance = appearance55;
			NewQuotationFile1.SharedPropsInternal.Caption = "NewQuotationFile";
			appearance56.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ThoughtTextOff;
			NewThoughtText1.SharedPropsInternal.AppearancesSmall.Appearance = appearance56;
			appearance57.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ThoughtTextOn;
			NewThoughtText1.SharedPropsInternal.AppearancesSmall.HotTrackAppearance = appearance57;
			NewThoughtText1.SharedPropsInternal.Caption = "NewThoughtText";
			appearance58.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ThoughtFileAdd;
			NewThoughtFile1.SharedPropsInternal.AppearancesSmall.Appearance = appearance58;
			NewThoughtFile1.SharedPropsInternal.Caption = "NewThoughtFile";
			ShowPropertyEditor.SharedPropsInternal.Caption = "ShowPropertyEditor";
			ShowPropertyEditor.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.F9;
			CoreStatementEditorContextMenu.SharedPropsInternal.Caption = "CoreStatementEditorContextMenu";
			Cut3.InstanceProps.IsFirstInGroup = true;
			SpecialChars1.InstanceProps.IsFirstInGroup = true;
			Delete2.InstanceProps.IsFirstInGroup = true;
			ShowZoomWindow1.InstanceProps.IsFirstInGroup = true;
			CoreStatementEditorContextMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            GenerateCoreStatementAutomatically,
            Cut3,
            Copy3,
            Paste3,
            SpecialChars1,
            Delete2,
            ShowZoomWindow1});
			CategoriesEditorContextMenu.SharedPropsInternal.Caption = "CategoriesEditorContextMenu";
			Cut4.InstanceProps.IsFirstInGroup = true;
			CategoriesEditorContextMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            ShowPropertyEditor1,
            Cut4,
            Copy4,
            Paste4});
			TableMenu1.SharedPropsInternal.Caption = "TableMenu";
			TableSplitCells.InstanceProps.IsFirstInGroup = true;
			TableGridLines.InstanceProps.IsFirstInGroup = true;
			TableGridLines.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.Text;
			TableMenu1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            TableInsertMenu,
            TableDeleteMenu,
            TableSelectMenu,
            TableSplitCells,
            TableMergeCells,
            TableGridLines});
			TableInsertMenu1.SharedPropsInternal.Caption = "TableInsertMenu";
			TableInsertColumnToTheLeft.InstanceProps.IsFirstInGroup = true;
			TableInsertRowAbove.InstanceProps.IsFirstInGroup = true;
			TableInsertMenu1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            TableInsertTable,
            TableInsertColumnToTheLeft,
            TableInsertColumnToTheRight,
            TableInsertRowAbove,
            TableInsertRowBelow});
			TableInsertTable1.SharedPropsInternal.Caption = "TableInsertTable";
			TableInsertColumnToTheLeft1.SharedPropsInternal.Caption = "TableInsertColumnToTheLeft";
			TableInsertColumnToTheRight1.SharedPropsInternal.Caption = "TableInsertColumnToTheRight";
			TableInsertRowAbove1.SharedPropsInternal.Caption = "TableInsertRowAbove";
			TableInsertRowBelow1.SharedPropsInternal.Caption = "TableInsertRowBelow";
			TableDeleteMenu1.SharedPropsInternal.Caption = "TableDeleteMenu";
			TableDeleteMenu1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            TableDeleteTable,
            TableDeleteColumn,
            TableDeleteRow});
			TableDeleteTable1.SharedPropsInternal.Caption = "TableDeleteTable";
			TableDeleteColumn1.SharedPropsInternal.Caption = "TableDeleteColumn";
			TableDeleteRow1.SharedPropsInternal.Caption = "TableDeleteRow";
			TableSplitMenu.SharedPropsInternal.Caption = "TableSplitMenu";
			TableSplitMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            TableSplitAbove,
            TableSplitBelow});
			TableSplitAbove1.SharedPropsInternal.Caption = "TableSplitAbove";
			TableSplitBelow1.SharedPropsInternal.Caption = "TableSplitBelow";
			TableSelectMenu1.SharedPropsInternal.Caption = "TableSelectMenu";
			TableSelectMenu1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            TableSelectTable,
            TableSelectColumn,
            TableSelectRow});
			TableGridLines1.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.Text;
			TableGridLines1.SharedPropsInternal.Caption = "TableGridLines";
			TableProperties.SharedPropsInternal.Caption = "TableProperties";
			TableSelectTable1.SharedPropsInternal.Caption = "TableSelectTable";
			TableSelectRow1.SharedPropsInternal.Caption = "TableSelectRow";
			Close1.SharedPropsInternal.Caption = "Close";
			WindowMenu1.SharedPropsInternal.Caption = "WindowMenu";
			WindowMenu1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            WindowList});
			appearance59.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.CharMap;
			SpecialCharsCharMap.SharedPropsInternal.AppearancesSmall.Appearance = appearance59;
			SpecialCharsCharMap.SharedPropsInternal.Caption = "SpecialCharsCharMap";
			ViewRuler1.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.Text;
			ViewRuler1.SharedPropsInternal.Caption = "ViewRuler";
			ViewShowHiddenText1.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.Text;
			ViewShowHiddenText1.SharedPropsInternal.Caption = "ViewShowHiddenText";
			ViewShowParagraphMarker1.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.Text;
			ViewShowParagraphMarker1.SharedPropsInternal.Caption = "ViewShowParagraphMarker";
			ViewShowParagraphMarker1.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlShift3;
			FormatTabStop1.SharedPropsInternal.Caption = "FormatTabStop";
			FormatTabStop1.SharedPropsInternal.Enabled = false;
			TableSelectColumn1.SharedPropsInternal.Caption = "TableSelectColumn";
			TableSplitCells1.SharedPropsInternal.Caption = "TableSplitCells";
			TableMergeCells1.SharedPropsInternal.Caption = "TableMergeCells";
			FormatParagraphFlow1.SharedPropsInternal.Caption = "FormatParagraphFlow";
			FormatParagraphFlow1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            FormatParagraphFlowDefault,
            FormatParagraphFlowLeftToRight,
            FormatParagraphFlowRightToLeft});
			FormatParagraphFlowDefault1.SharedPropsInternal.Caption = "FormatParagraphFlowDefault";
			FormatParagraphFlowDefault1.SharedPropsInternal.Enabled = false;
			FormatParagraphFlowLeftToRight1.SharedPropsInternal.Caption = "FormatParagraphFlowLeftToRight";
			FormatParagraphFlowLeftToRight1.SharedPropsInternal.Enabled = false;
			FormatParagraphFlowRightToLeft1.SharedPropsInternal.Caption = "FormatParagraphFlowRightToLeft";
			FormatParagraphFlowRightToLeft1.SharedPropsInternal.Enabled = false;
			SpecialCharsConvertTextToUnicodeCharacter.SharedPropsInternal.Caption = "SpecialCharsConvertTextToUnicodeCharacter";
			FormatAllCaps.SharedPropsInternal.Caption = "FormatAllCaps";
			FormatAllCaps.SharedPropsInternal.Enabled = false;
			FormatAllCaps.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftG;
			appearance60.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Underline;
			FormatUnderline1.SharedPropsInternal.AppearancesSmall.Appearance = appearance60;
			FormatUnderline1.SharedPropsInternal.Caption = "FormatUnderline";
			FormatUnderline1.SharedPropsInternal.Enabled = false;
			FormatUnderline1.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftU;
			FormatDoubleUnderline.SharedPropsInternal.Caption = "FormatDoubleUnderline";
			FormatDoubleUnderline.SharedPropsInternal.Enabled = false;
			FormatDoubleUnderline.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftD;
			FormatHidden.SharedPropsInternal.Caption = "FormatHidden";
			FormatHidden.SharedPropsInternal.Enabled = false;
			FormatHidden.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftH;
			FormatSmallCaps.SharedPropsInternal.Caption = "FormatSmallCaps";
			FormatSmallCaps.SharedPropsInternal.Enabled = false;
			FormatSmallCaps.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftQ;
			PasteRtf1.SharedPropsInternal.Caption = "PasteRtf";
			PasteRtf1.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftV;
			appearance61.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Brackets;
			SpecialCharsBrackets1.SharedPropsInternal.AppearancesSmall.Appearance = appearance61;
			SpecialCharsBrackets1.SharedPropsInternal.Caption = "SpecialCharsBrackets";
			appearance62.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.EnDash;
			SpecialCharsDash1.SharedPropsInternal.AppearancesSmall.Appearance = appearance62;
			SpecialCharsDash1.SharedPropsInternal.Caption = "SpecialCharsDash";
			appearance63.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Guillemets;
			SpecialCharsGuillemets1.SharedPropsInternal.AppearancesSmall.Appearance = appearance63;
			SpecialCharsGuillemets1.SharedPropsInternal.Caption = "SpecialCharsGuillemets";
			appearance64.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.GuillemetsSingle;
			SpecialCharsGuillemetsSingle1.SharedPropsInternal.AppearancesSmall.Appearance = appearance64;
			SpecialCharsGuillemetsSingle1.SharedPropsInternal.Caption = "SpecialCharsGuillemetsSingle";
			appearance65.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Ellipsis;
			SpecialCharsEllipsis1.SharedPropsInternal.AppearancesSmall.Appearance = appearance65;
			SpecialCharsEllipsis1.SharedPropsInternal.Caption = "SpecialCharsEllipsis";
			appearance66.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Parentheses;
			SpecialCharsParentheses1.SharedPropsInternal.AppearancesSmall.Appearance = appearance66;
			SpecialCharsParentheses1.SharedPropsInternal.Caption = "SpecialCharsParentheses";
			appearance67.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.UpperDoubleQuotationmarks;
			SpecialCharsUpperQuotes1.SharedPropsInternal.AppearancesSmall.Appearance = appearance67;
			SpecialCharsUpperQuotes1.SharedPropsInternal.Caption = "SpecialCharsUpperQuotes";
			appearance68.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.UpperSingleQuotationmarks;
			SpecialCharsUpperQuotesSingle1.SharedPropsInternal.AppearancesSmall.Appearance = appearance68;
			SpecialCharsUpperQuotesSingle1.SharedPropsInternal.Caption = "SpecialCharsUpperQuotesSingle";
			appearance69.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.BracketsWithEllipsis;
			SpecialCharsBracketsWithEllipsis1.SharedPropsInternal.AppearancesSmall.Appearance = appearance69;
			SpecialCharsBracketsWithEllipsis1.SharedPropsInternal.Caption = "SpecialCharsBracketsWithEllipsis";
			appearance70.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.GuillemetsGerman;
			SpecialCharsGuillemetsGerman1.SharedPropsInternal.AppearancesSmall.Appearance = appearance70;
			SpecialCharsGuillemetsGerman1.SharedPropsInternal.Caption = "SpecialCharsGuillemetsGerman";
			appearance71.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.GuillemetsSingleGerman;
			SpecialCharsGuillemetsSingleGerman1.SharedPropsInternal.AppearancesSmall.Appearance = appearance71;
			SpecialCharsGuillemetsSingleGerman1.SharedPropsInternal.Caption = "SpecialCharsGuillemetsSingleGerman";
			appearance72.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.LowerUpperDoubleQuotationMarks;
			SpecialCharsLowerUpperQuotes1.SharedPropsInternal.AppearancesSmall.Appearance = appearance72;
			SpecialCharsLowerUpperQuotes1.SharedPropsInternal.Caption = "SpecialCharsLowerUpperQuotes";
			appearance73.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.LowerUpperSingleQuotationMarks;
			SpecialCharsLowerUpperQuotesSingle1.SharedPropsInternal.AppearancesSmall.Appearance = appearance73;
			SpecialCharsLowerUpperQuotesSingle1.SharedPropsInternal.Caption = "SpecialCharsLowerUpperQuotesSingle";
			appearance74.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ParenthesesWithEllipsis;
			SpecialCharsParenthesesWithEllipsis1.SharedPropsInternal.AppearancesSmall.Appearance = appearance74;
			SpecialCharsParenthesesWithEllipsis1.SharedPropsInternal.Caption = "SpecialCharsParenthesesWithEllipsis";
			SpecialChars2.SharedPropsInternal.Caption = "SpecialChars";
			SpecialCharsBracketsWithEllipsis2.InstanceProps.IsFirstInGroup = true;
			SpecialCharsLowerUpperQuotes2.InstanceProps.IsFirstInGroup = true;
			SpecialCharsBrackets2.InstanceProps.IsFirstInGroup = true;
			SpecialCharsConvertTextToUnicodeCharacter1.InstanceProps.IsFirstInGroup = true;
			SpecialChars2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            SpecialCharsNonBreakingSpace1,
            SpecialCharsNonBreakingHyphen1,
            SpecialCharsZeroWidthBreakOpportunity,
            SpecialCharsSoftHyphen,
            SpecialCharsBracketsWithEllipsis2,
            SpecialCharsParenthesesWithEllipsis2,
            SpecialCharsEllipsis2,
            SpecialCharsDash2,
            SpecialCharsLowerUpperQuotes2,
            SpecialCharsLowerUpperQuotesSingle2,
            SpecialCharsUpperQuotes2,
            SpecialCharsUpperQuotesSingle2,
            SpecialCharsGuillemets2,
            SpecialCharsGuillemetsSingle2,
            SpecialCharsGuillemetsGerman2,
            SpecialCharsGuillemetsSingleGerman2,
            SpecialCharsBrackets2,
            SpecialCharsParentheses2,
            SpecialCharsHalf1,
            SpecialCharsOneThird1,
            SpecialCharsOneQuarter1,
            SpecialCharsConvertTextToUnicodeCharacter1,
            SpecialCharsCharMap1});
			WordProcessorContextMenu.SharedPropsInternal.Caption = "WordProcessorContextMenu";
			SpellCheckAddWord.InstanceProps.IsFirstInGroup = true;
			Cut5.InstanceProps.IsFirstInGroup = true;
			SpellCheckMenu2.InstanceProps.IsFirstInGroup = true;
			FormatMenuContextMenu.InstanceProps.IsFirstInGroup = true;
			WordProcessorContextMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            SpellSuggestions,
            SpellSuggestions2Menu,
            SpellCheckAddWord,
            Cut5,
            Copy5,
            Paste5,
            SpellCheckMenu2,
            FormatMenuContextMenu,
            FormatTextColor1,
            TableMenu2,
            SpecialChars3});
			appearance75.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Save;
			Save2.SharedPropsInternal.AppearancesSmall.Appearance = appearance75;
			Save2.SharedPropsInternal.Caption = "Save";
			Save2.SharedPropsInternal.Enabled = false;
			Save2.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			appearance76.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.OneHalf;
			SpecialCharsHalf2.SharedPropsInternal.AppearancesSmall.Appearance = appearance76;
			SpecialCharsHalf2.SharedPropsInternal.Caption = "SpecialCharsHalf";
			appearance77.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.OneThird;
			SpecialCharsOneThird2.SharedPropsInternal.AppearancesSmall.Appearance = appearance77;
			SpecialCharsOneThird2.SharedPropsInternal.Caption = "SpecialCharsOneThird";
			appearance78.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.OneFourth;
			SpecialCharsOneQuarter2.SharedPropsInternal.AppearancesSmall.Appearance = appearance78;
			SpecialCharsOneQuarter2.SharedPropsInternal.Caption = "SpecialCharsOneQuarter";
			FormatRemoveReturnsAndTabs1.SharedPropsInternal.Caption = "FormatRemoveReturnsAndTabs";
			FormatRemoveReturnsAndTabs1.SharedPropsInternal.Enabled = false;
			WindowList1.SharedPropsInternal.Caption = "WindowList";
			appearance79.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.NonBreakingSpace;
			SpecialCharsNonBreakingSpace2.SharedPropsInternal.AppearancesSmall.Appearance = appearance79;
			SpecialCharsNonBreakingSpace2.SharedPropsInternal.Caption = "SpecialCharsNonBreakingSpace";
			SpecialCharsNonBreakingSpace2.SharedPropsInternal.Enabled = false;
			appearance80.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.NonBreakingHyphen;
			SpecialCharsNonBreakingHyphen2.SharedPropsInternal.AppearancesSmall.Appearance = appearance80;
			SpecialCharsNonBreakingHyphen2.SharedPropsInternal.Caption = "SpecialCharsNonBreakingHyphen";
			SpecialCharsNonBreakingHyphen2.SharedPropsInternal.Enabled = false;
			appearance81.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Delete;
			FileDelete1.SharedPropsInternal.AppearancesSmall.Appearance = appearance81;
			FileDelete1.SharedPropsInternal.Caption = "FileDelete";
			FormatTextColor2.SharedPropsInternal.Caption = "FormatTextColor";
			FormatTextColorDarkRed.InstanceProps.IsFirstInGroup = true;
			FormatTextColor2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            FormatTextColorBlack,
            FormatTextColorDarkRed,
            FormatTextColorRed,
            FormatTextColorOrange,
            FormatTextColorYellow,
            FormatTextColorLightGreen,
            FormatTextColorGreen,
            FormatTextColorLightBlue,
            FormatTextColorBlue,
            FormatTextColorDarkBlue,
            FormatTextColorPurple});
			appearance82.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ForeColorDarkRed;
			FormatTextColorDarkRed1.SharedPropsInternal.AppearancesSmall.Appearance = appearance82;
			FormatTextColorDarkRed1.SharedPropsInternal.Caption = "FormatTextColorDarkRed";
			appearance83.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ForeColorRed;
			FormatTextColorRed1.SharedPropsInternal.AppearancesSmall.Appearance = appearance83;
			FormatTextColorRed1.SharedPropsInternal.Caption = "FormatTextColorRed";
			appearance84.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ForeColorOrange;
			FormatTextColorOrange1.SharedPropsInternal.AppearancesSmall.Appearance = appearance84;
			FormatTextColorOrange1.SharedPropsInternal.Caption = "FormatTextColorOrange";
			appearance85.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ForeColorYellow;
			FormatTextColorYellow1.SharedPropsInternal.AppearancesSmall.Appearance = appearance85;
			FormatTextColorYellow1.SharedPropsInternal.Caption = "FormatTextColorYellow";
			appearance86.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ForeColorLightGreen;
			FormatTextColorLightGreen1.SharedPropsInternal.AppearancesSmall.Appearance = appearance86;
			FormatTextColorLightGreen1.SharedPropsInternal.Caption = "FormatTextColorLightGreen";
			appearance87.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ForeColorGreen;
			FormatTextColorGreen1.SharedPropsInternal.AppearancesSmall.Appearance = appearance87;
			FormatTextColorGreen1.SharedPropsInternal.Caption = "FormatTextColorGreen";
			appearance88.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ForeColorLightBlue;
			FormatTextColorLightBlue1.SharedPropsInternal.AppearancesSmall.Appearance = appearance88;
			FormatTextColorLightBlue1.SharedPropsInternal.Caption = "FormatTextColorLightBlue";
			appearance89.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ForeColorBlue;
			FormatTextColorBlue1.SharedPropsInternal.AppearancesSmall.Appearance = appearance89;
			FormatTextColorBlue1.SharedPropsInternal.Caption = "FormatTextColorBlue";
			appearance90.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ForeColorDarkBlue;
			FormatTextColorDarkBlue1.SharedPropsInternal.AppearancesSmall.Appearance = appearance90;
			FormatTextColorDarkBlue1.SharedPropsInternal.Caption = "FormatTextColorDarkBlue";
			appearance91.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ForeColorPurple;
			FormatTextColorPurple1.SharedPropsInternal.AppearancesSmall.Appearance = appearance91;
			FormatTextColorPurple1.SharedPropsInternal.Caption = "FormatTextColorPurple";
			appearance92.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ForeColorBlack;
			FormatTextColorBlack1.SharedPropsInternal.AppearancesSmall.Appearance = appearance92;
			FormatTextColorBlack1.SharedPropsInternal.Caption = "FormatTextColorBlack";
			FormatChangeTextCase1.SharedPropsInternal.Caption = "FormatChangeTextCase";
			FormatChangeTextCase1.SharedPropsInternal.Visible = false;
			FormatChangeTextCase1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            FormatChangeTextCaseLowercase,
            FormatChangeTextCaseUppercase,
            FormatChangeTextCaseInitialUppercase});
			FormatChangeTextCaseLowercase1.SharedPropsInternal.Caption = "FormatChangeTextCaseLowercase";
			FormatChangeTextCaseUppercase1.SharedPropsInternal.Caption = "FormatChangeTextCaseUppercase";
			FormatChangeTextCaseInitialUppercase1.SharedPropsInternal.Caption = "FormatChangeTextCaseInitialUppercase";
			LanguageList.SharedPropsInternal.Caption = "LanguageList";
			appearance93.FontData.BoldAsString = "True";
			SpellSuggestions1.SharedPropsInternal.AppearancesSmall.Appearance = appearance93;
			SpellSuggestions1.SharedPropsInternal.Caption = "SpellSuggestions";
			SpellSuggestions1.SharedPropsInternal.Visible = false;
			appearance94.FontData.BoldAsString = "True";
			SpellSuggestions2.SharedPropsInternal.AppearancesSmall.Appearance = appearance94;
			SpellSuggestions2.SharedPropsInternal.Caption = "SpellSuggestions2";
			appearance95.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ProofingTools;
			SpellCheckMenu3.SharedPropsInternal.AppearancesSmall.Appearance = appearance95;
			SpellCheckMenu3.SharedPropsInternal.Caption = "SpellCheckMenu";
			SpellCheckMenu3.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.DefaultForToolType;
			SwitchSpellCheck.InstanceProps.IsFirstInGroup = true;
			SpellCheckMenu3.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            LanguageList1,
            NoSpellCheckForSelection,
            SwitchSpellCheck,
            ProofingTools});
			SpellSuggestions2Menu1.SharedPropsInternal.Caption = "SpellSuggestions2Menu";
			SpellSuggestions2Menu1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            SpellSuggestions2_1});
			ProofingTools1.SharedPropsInternal.Caption = "ProofingTools";
			NoSpellCheckForSelection1.SharedPropsInternal.Caption = "NoSpellCheckForSelection";
			SwitchSpellCheck1.SharedPropsInternal.Caption = "SwitchSpellCheck";
			appearance96.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.QuotationTextAdd;
			NewQuotationDirect1.SharedPropsInternal.AppearancesSmall.Appearance = appearance96;
			NewQuotationDirect1.SharedPropsInternal.Caption = "NewQuotationDirect";
			NewQuotationDirect1.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
			appearance97.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.QuotationIndirectAdd;
			NewQuotationIndirect1.SharedPropsInternal.AppearancesSmall.Appearance = appearance97;
			NewQuotationIndirect1.SharedPropsInternal.Caption = "NewQuotationIndirect";
			appearance98.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.QuotationSummaryAdd;
			NewQuotationSummary1.SharedPropsInternal.AppearancesSmall.Appearance = appearance98;
			NewQuotationSummary1.SharedPropsInternal.Caption = "NewQuotationSummary";
			appearance99.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.QuotationCommentAdd;
			NewQuotationComment1.SharedPropsInternal.AppearancesSmall.Appearance = appearance99;
			NewQuotationComment1.SharedPropsInternal.Caption = "NewQuotationComment";
			appearance100.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.QuotationComment;
			NewCommentOnQuotation1.SharedPropsInternal.AppearancesSmall.Appearance = appearance100;
			NewCommentOnQuotation1.SharedPropsInternal.Caption = "NewCommentOnQuotation";
			PasteText1.SharedPropsInternal.Caption = "PasteText";
			WordProcessorContextMenuReadOnly.SharedPropsInternal.Caption = "WordProcessorContextMenuReadOnly";
			WordProcessorContextMenuReadOnly.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            Copy6});
			FormatMenuContextMenu1.SharedPropsInternal.Caption = "FormatMenuContextMenu";
			FormatParagraphAlignmentLeft1.InstanceProps.IsFirstInGroup = true;
			FormatParagraphAlignmentLeft1.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.Text;
			FormatParagraphAlignmentCenter1.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.Text;
			FormatParagraphAlignmentRight1.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.Text;
			FormatParagraphAlignmentJustify1.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.Text;
			FormatBullets2.InstanceProps.IsFirstInGroup = true;
			FormatResetAll2.InstanceProps.IsFirstInGroup = true;
			FormatMenuContextMenu1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            FormatFontName2,
            FormatFontSize2,
            FormatBold2,
            FormatItalic2,
            FormatUnderline2,
            FormatParagraphAlignmentLeft1,
            FormatParagraphAlignmentCenter1,
            FormatParagraphAlignmentRight1,
            FormatParagraphAlignmentJustify1,
            FormatBullets2,
            FormatNumbering2,
            FormatResetAll2,
            FormatRemoveReturnsAndTabs2});
			PageRangeEditorContextMenu.SharedPropsInternal.Caption = "PageRangeEditorContextMenu";
			Copy7.InstanceProps.IsFirstInGroup = true;
			SelectAll2.InstanceProps.IsFirstInGroup = true;
			SpecialChars4.InstanceProps.IsFirstInGroup = true;
			ShowZoomWindow2.InstanceProps.IsFirstInGroup = true;
			PageRangeEditorContextMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            ShowPropertyEditor2,
            Copy7,
            Cut6,
            Paste6,
            SelectAll2,
            SpecialChars4,
            ShowZoomWindow2});
			KeywordsEditorContextMenu.SharedPropsInternal.Caption = "KeywordsEditorContextMenu";
			Cut7.InstanceProps.IsFirstInGroup = true;
			SelectAll3.InstanceProps.IsFirstInGroup = true;
			SpecialChars5.InstanceProps.IsFirstInGroup = true;
			KeywordsEditorContextMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            ShowPropertyEditor3,
            Cut7,
            Copy8,
            Paste7,
            PasteKeywords,
            SelectAll3,
            SpecialChars5});
			GenerateCoreStatementAutomatically1.SharedPropsInternal.Caption = "GenerateCoreStatementAutomatically";
			QuotationTypeMenu.SharedPropsInternal.Caption = "QuotationTypeMenu";
			QuotationTypeDirectQuotation.Checked = true;
			QuotationTypeMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            QuotationTypeDirectQuotation,
            QuotationTypeIndirectQuotation,
            QuotationTypeSummary,
            QuotationTypeQuickReference,
            QuotationTypeComment});
			QuotationTypeComment1.OptionSetKey = "QuotationType";
			appearance101.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.QuotationComment;
			QuotationTypeComment1.SharedPropsInternal.AppearancesSmall.Appearance = appearance101;
			QuotationTypeComment1.SharedPropsInternal.Caption = "QuotationTypeComment";
			QuotationTypeDirectQuotation1.Checked = true;
			QuotationTypeDirectQuotation1.OptionSetKey = "QuotationType";
			appearance102.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.QuotationText;
			QuotationTypeDirectQuotation1.SharedPropsInternal.AppearancesSmall.Appearance = appearance102;
			QuotationTypeDirectQuotation1.SharedPropsInternal.Caption = "QuotationTypeDirectQuotation";
			QuotationTypeIndirectQuotation1.OptionSetKey = "QuotationType";
			appearance103.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.QuotationIndirect;
			QuotationTypeIndirectQuotation1.SharedPropsInternal.AppearancesSmall.Appearance = appearance103;
			QuotationTypeIndirectQuotation1.SharedPropsInternal.Caption = "QuotationTypeIndirectQuotation";
			QuotationTypeSummary1.OptionSetKey = "QuotationType";
			appearance104.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.QuotationSummary;
			QuotationTypeSummary1.SharedPropsInternal.AppearancesSmall.Appearance = appearance104;
			QuotationTypeSummary1.SharedPropsInternal.Caption = "QuotationTypeSummary";
			appearance105.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ZeroWidthBreakOpportunity;
			SpecialCharsZeroWidthBreakOpportunity1.SharedPropsInternal.AppearancesSmall.Appearance = appearance105;
			SpecialCharsZeroWidthBreakOpportunity1.SharedPropsInternal.Caption = "SpecialCharsZeroWidthBreakOpportunity";
			appearance106.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.SoftHyphen;
			SpecialCharsSoftHyphen1.SharedPropsInternal.AppearancesSmall.Appearance = appearance106;
			SpecialCharsSoftHyphen1.SharedPropsInternal.Caption = "SpecialCharsSoftHyphen";
			QuotationTypeQuickReference1.OptionSetKey = "QuotationType";
			appearance107.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.QuotationQuickReference;
			QuotationTypeQuickReference1.SharedPropsInternal.AppearancesSmall.Appearance = appearance107;
			QuotationTypeQuickReference1.SharedPropsInternal.Caption = "QuotationTypeQuickReference";
			PasteKeywords1.SharedPropsInternal.Caption = "PasteKeywords";
			GroupsEditorContextMenu.SharedPropsInternal.Caption = "GroupsEditorContextMenu";
			Cut8.InstanceProps.IsFirstInGroup = true;
			SelectAll4.InstanceProps.IsFirstInGroup = true;
			SpecialChars6.InstanceProps.IsFirstInGroup = true;
			GroupsEditorContextMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            ShowPropertyEditor4,
            Cut8,
            Copy9,
            Paste8,
            SelectAll4,
            SpecialChars6});
			SpellCheckAddWord1.SharedPropsInternal.Caption = "SpellCheckAddWord";
			SearchEditor1.SharedPropsInternal.Caption = "SearchEditor";
			SearchEditor1.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlF;
			this.toolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            FileMenu1,
            EditMenu1,
            Copy2,
            Paste2,
            Cut2,
            FormatMenu1,
            ViewMenu1,
            ShowZoomWindow,
            FormatBold1,
            FormatItalic1,
            FormatCharacter2,
            FormatParagraph2,
            Delete1,
            SelectAll1,
            Undo2,
            Redo2,
            FormatFontName1,
            FormatParagraphAlignmentLeft,
            FormatParagraphAlignmentRight,
            FormatParagraphAlignmentCenter,
            FormatFontSize1,
            FormatParagraphAlignmentJustify,
            EditFind,
            EditReplace,
            FormatBulletsAndNumbering,
            FormatBullets1,
            FormatNumbering1,
            FormatIndentIncreaseLevel1,
            FormatIndentDecreaseLevel1,
            FormatResetAll1,
            NewKnowledgeItemMenu1,
            NewQuotationFile1,
            NewThoughtText1,
            NewThoughtFile1,
            ShowPropertyEditor,
            CoreStatementEditorContextMenu,
            CategoriesEditorContextMenu,
            TableMenu1,
            TableInsertMenu1,
            TableInsertTable1,
            TableInsertColumnToTheLeft1,
            TableInsertColumnToTheRight1,
            TableInsertRowAbove1,
            TableInsertRowBelow1,
            TableDeleteMenu1,
            TableDeleteTable1,
            TableDeleteColumn1,
            TableDeleteRow1,
            TableSplitMenu,
            TableSplitAbove1,
            TableSplitBelow1,
            TableSelectMenu1,
            TableGridLines1,
            TableProperties,
            TableSelectTable1,
            TableSelectRow1,
            Close1,
            WindowMenu1,
            SpecialCharsCharMap,
            ViewRuler1,
            ViewShowHiddenText1,
            ViewShowParagraphMarker1,
            FormatTabStop1,
            TableSelectColumn1,
            TableSplitCells1,
            TableMergeCells1,
            FormatParagraphFlow1,
            FormatParagraphFlowDefault1,
            FormatParagraphFlowLeftToRight1,
            FormatParagraphFlowRightToLeft1,
            SpecialCharsConvertTextToUnicodeCharacter,
            FormatAllCaps,
            FormatUnderline1,
            FormatDoubleUnderline,
            FormatHidden,
            FormatSmallCaps,
            PasteRtf1,
            SpecialCharsBrackets1,
            SpecialCharsDash1,
            SpecialCharsGuillemets1,
            SpecialCharsGuillemetsSingle1,
            SpecialCharsEllipsis1,
            SpecialCharsParentheses1,
            SpecialCharsUpperQuotes1,
            SpecialCharsUpperQuotesSingle1,
            SpecialCharsBracketsWithEllipsis1,
            SpecialCharsGuillemetsGerman1,
            SpecialCharsGuillemetsSingleGerman1,
            SpecialCharsLowerUpperQuotes1,
            SpecialCharsLowerUpperQuotesSingle1,
            SpecialCharsParenthesesWithEllipsis1,
            SpecialChars2,
            WordProcessorContextMenu,
            Save2,
            SpecialCharsHalf2,
            SpecialCharsOneThird2,
            SpecialCharsOneQuarter2,
            FormatRemoveReturnsAndTabs1,
            WindowList1,
            SpecialCharsNonBreakingSpace2,
            SpecialCharsNonBreakingHyphen2,
            FileDelete1,
            FormatTextColor2,
            FormatTextColorDarkRed1,
            FormatTextColorRed1,
            FormatTextColorOrange1,
            FormatTextColorYellow1,
            FormatTextColorLightGreen1,
            FormatTextColorGreen1,
            FormatTextColorLightBlue1,
            FormatTextColorBlue1,
            FormatTextColorDarkBlue1,
            FormatTextColorPurple1,
            FormatTextColorBlack1,
            FormatChangeTextCase1,
            FormatChangeTextCaseLowercase1,
            FormatChangeTextCaseUppercase1,
            FormatChangeTextCaseInitialUppercase1,
            LanguageList,
            SpellSuggestions1,
            SpellSuggestions2,
            SpellCheckMenu3,
            SpellSuggestions2Menu1,
            ProofingTools1,
            NoSpellCheckForSelection1,
            SwitchSpellCheck1,
            NewQuotationDirect1,
            NewQuotationIndirect1,
            NewQuotationSummary1,
            NewQuotationComment1,
            NewCommentOnQuotation1,
            PasteText1,
            WordProcessorContextMenuReadOnly,
            FormatMenuContextMenu1,
            PageRangeEditorContextMenu,
            KeywordsEditorContextMenu,
            GenerateCoreStatementAutomatically1,
            QuotationTypeMenu,
            QuotationTypeComment1,
            QuotationTypeDirectQuotation1,
            QuotationTypeIndirectQuotation1,
            QuotationTypeSummary1,
            SpecialCharsZeroWidthBreakOpportunity1,
            SpecialCharsSoftHyphen1,
            QuotationTypeQuickReference1,
            PasteKeywords1,
            GroupsEditorContextMenu,
            SpellCheckAddWord1,
            SearchEditor1});
			this.toolbarsManager.AfterToolEnterEditMode += new Infragistics.Win.UltraWinToolbars.AfterToolEnterEditModeEventHandler(this.toolbarsManager_AfterToolEnterEditMode);
			this.toolbarsManager.ToolKeyDown += new Infragistics.Win.UltraWinToolbars.ToolKeyEventHandler(this.toolbarsManager_ToolKeyDown);
			// 
			// _KnowledgeItemForm_Toolbars_Dock_Area_Right
			// 
			this._KnowledgeItemForm_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._KnowledgeItemForm_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.White;
			this._KnowledgeItemForm_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._KnowledgeItemForm_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._KnowledgeItemForm_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(884, 104);
			this._KnowledgeItemForm_Toolbars_Dock_Area_Right.Name = "_KnowledgeItemForm_Toolbars_Dock_Area_Right";
			this._KnowledgeItemForm_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 435);
			this._KnowledgeItemForm_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolbarsManager;
			// 
			// _KnowledgeItemForm_Toolbars_Dock_Area_Bottom
			// 
			this._KnowledgeItemForm_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._KnowledgeItemForm_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.White;
			this._KnowledgeItemForm_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._KnowledgeItemForm_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._KnowledgeItemForm_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 539);
			this._KnowledgeItemForm_Toolbars_Dock_Area_Bottom.Name = "_KnowledgeItemForm_Toolbars_Dock_Area_Bottom";
			this._KnowledgeItemForm_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(884, 0);
			this._KnowledgeItemForm_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolbarsManager;
			// 
			// _KnowledgeItemForm_Toolbars_Dock_Area_Top
			// 
			this._KnowledgeItemForm_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._KnowledgeItemForm_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.White;
			this._KnowledgeItemForm_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._KnowledgeItemForm_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._KnowledgeItemForm_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._KnowledgeItemForm_Toolbars_Dock_Area_Top.Name = "_KnowledgeItemForm_Toolbars_Dock_Area_Top";
			this._KnowledgeItemForm_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(884, 104);
			this._KnowledgeItemForm_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolbarsManager;
			// 
			// KnowledgeItemTextForm
			// 
			this.ClientSize = new System.Drawing.Size(884, 539);
			this.Controls.Add(this.paddingPanel);
			this.Controls.Add(this.helpBox);
			this.Controls.Add(this._KnowledgeItemForm_Toolbars_Dock_Area_Left);
			this.Controls.Add(this._KnowledgeItemForm_Toolbars_Dock_Area_Right);
			this.Controls.Add(this._KnowledgeItemForm_Toolbars_Dock_Area_Bottom);
			this.Controls.Add(this._KnowledgeItemForm_Toolbars_Dock_Area_Top);
			this.HasDynamicHelpContext = true;
			this.KeyPreview = true;
			this.MinimumSize = new System.Drawing.Size(540, 450);
			this.Name = "KnowledgeItemTextForm";
			this.Text = "Zitat";
			this.contentPanel.ResumeLayout(false);
			this.contentPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.wordProcessor)).EndInit();
			this.paddingPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
