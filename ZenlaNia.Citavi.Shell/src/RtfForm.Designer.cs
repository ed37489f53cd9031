using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Controls;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    public partial class RtfForm : ProjectShellForm, ICitaviEntityDataForm
    {
        [GeneratedCode("Windows Forms Designer", "2010")]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinToolbars.OptionSet OptionSet5 = new Infragistics.Win.UltraWinToolbars.OptionSet("BulletsAndNumbering");
            Infragistics.Win.UltraWinToolbars.OptionSet OptionSet1 = new Infragistics.Win.UltraWinToolbars.OptionSet("ParagraphAlignment");
            Infragistics.Win.UltraWinToolbars.UltraToolbar _EditorMainMenu_Toolbar = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Menu");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool FileMenu10 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileMenu");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool EditMenu1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("EditMenu");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool ViewMenu1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ViewMenu");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool FormatMenu1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FormatMenu");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool TableMenu1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("TableMenu");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool WindowMenu1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("WindowMenu");
            Infragistics.Win.UltraWinToolbars.UltraToolbar _EditorMainMenu_Toolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Standard");
            Infragistics.Win.UltraWinToolbars.ButtonTool FileSave1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save");
            Infragistics.Win.UltraWinToolbars.ButtonTool EditCut18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
            Infragistics.Win.UltraWinToolbars.ButtonTool EditCopy24 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
            Infragistics.Win.UltraWinToolbars.ButtonTool EditPaste7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
            Infragistics.Win.UltraWinToolbars.ButtonTool EditUndo4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Undo");
            Infragistics.Win.UltraWinToolbars.ButtonTool EditRedo4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Redo");
            Infragistics.Win.UltraWinToolbars.FontListTool FormatFontName1 = new Infragistics.Win.UltraWinToolbars.FontListTool("FormatFontName");
            Infragistics.Win.UltraWinToolbars.ComboBoxTool FormatFontSize1 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("FormatFontSize");
            Infragistics.Win.UltraWinToolbars.StateButtonTool FormatBold2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatBold", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool FormatItalic2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatItalic", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool FormatUnderline2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatUnderline", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool FormatSubscript2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatSubscript", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool FormatSuperscript2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatSuperscript", "");
            Infragistics.Win.UltraWinToolbars.ButtonTool FormatCharacter2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatCharacter");
            Infragistics.Win.UltraWinToolbars.ButtonTool FormatParagraph2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatParagraph");
            Infragistics.Win.UltraWinToolbars.StateButtonTool FormatBullets8 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatBullets", "BulletsAndNumbering");
            Infragistics.Win.UltraWinToolbars.StateButtonTool FormatNumbering8 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatNumbering", "BulletsAndNumbering");
            Infragistics.Win.UltraWinToolbars.ButtonTool FormatIndentDecreaseLevel1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatIndentDecreaseLevel");
            Infragistics.Win.UltraWinToolbars.ButtonTool FormatIndentIncreaseLevel1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatIndentIncreaseLevel");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool SpellCheckMenu2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SpellCheckMenu");
            Infragistics.Win.UltraWinToolbars.UltraToolbar _EditorMainMenu_Toolbar2 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("SpecialCharacters");
            Infragistics.Win.UltraWinToolbars.ButtonTool rtbtSCNonBreakingSpace3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsNonBreakingSpace");
            Infragistics.Win.UltraWinToolbars.ButtonTool rtbtSCNonBreakingHyphen4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsNonBreakingHyphen");
            Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsBracketsWithEllipsis4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsBracketsWithEllipsis");
            Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsParenthesesWithEllipsis3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsParenthesesWithEllipsis");
            Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsEllipsis3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsEllipsis");
            Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsDash4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsDash");
            Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsLowerUpperQuotes3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsLowerUpperQuotes");
            Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsLowerUpperQuotesSingle3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsLowerUpperQuotesSingle");
            Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsUpperQuotes3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsUpperQuotes");
            Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsUpperQuotesSingle3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsUpperQuotesSingle");
            Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsGuillemets3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsGuillemets");
            Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsGuillemetsSingle3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsGuillemetsSingle");
            Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsGuillemetsGerman3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsGuillemetsGerman");
            Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsGuillemetsSingleGerman3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsGuillemetsSingleGerman");
            Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsBrackets3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsBrackets");
            Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsParentheses3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsParentheses");
            Infragistics.Win.UltraWinToolbars.ButtonTool rtbtSCHalf7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsHalf");
            Infragistics.Win.UltraWinToolbars.ButtonTool rtbtSCOneThird7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsOneThird");
            Infragistics.Win.UltraWinToolbars.ButtonTool rtbtSCOneQuarter7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsOneQuarter");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool GeneralContextMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ContextMenu");
            Infragistics.Win.UltraWinToolbars.ListTool SpellSuggestions1 = new Infragistics.Win.UltraWinToolbars.ListTool("SpellSuggestions");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool SpellSuggestions2Menu1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SpellSuggestions2Menu");
            Infragistics.Win.UltraWinToolbars.ButtonTool SpellCheckAddWord1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpellCheckAddWord");
            Infragistics.Win.UltraWinToolbars.ButtonTool EditCut16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
            Infragistics.Win.UltraWinToolbars.ButtonTool EditCopy22 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
            Infragistics.Win.UltraWinToolbars.ButtonTool EditPaste6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
            Infragistics.Win.UltraWinToolbars.ButtonTool EditSelectAll3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectAll");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool SpellCheckMenu5 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SpellCheckMenu");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool TableMenu4 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("TableMenu");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool FormatTextColor2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FormatTextColor");
            Infragistics.Win.UltraWinToolbars.ButtonTool FormatResetAll1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatResetAll");
            Infragistics.Win.UltraWinToolbars.ButtonTool FormatRemoveReturnsAndTabs1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatRemoveReturnsAndTabs");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool SpecialChars2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SpecialChars");
            Infragistics.Win.UltraWinToolbars.StateButtonTool FormatBold1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatBold", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool FormatItalic1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatItalic", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool FormatUnderline1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatUnderline", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool FormatSubscript1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatSubscript", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool FormatSuperscript1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatSuperscript", "");
            Infragistics.Win.UltraWinToolbars.ButtonTool EditDelete18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool FileMenu9 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool FileSave13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save");
            Infragistics.Win.UltraWinToolbars.ButtonTool FilePrint15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
            Infragistics.Win.UltraWinToolbars.ButtonTool FileClose12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool EditMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("EditMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool EditUndo1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Undo");
            Infragistics.Win.UltraWinToolbars.ButtonTool EditRedo1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Redo");
            Infragistics.Win.UltraWinToolbars.ButtonTool EditCut11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
            Infragistics.Win.UltraWinToolbars.ButtonTool EditCopy12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
            Infragistics.Win.UltraWinToolbars.ButtonTool EditPaste1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
            Infragistics.Win.UltraWinToolbars.ButtonTool EditPasteRtf2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PasteRtf");
            Infragistics.Win.UltraWinToolbars.ButtonTool EditPasteText3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PasteText");
            Infragistics.Win.UltraWinToolbars.ButtonTool EditFind1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SearchEditor");
            Infragistics.Win.UltraWinToolbars.ButtonTool EditDelete13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
            Infragistics.Win.UltraWinToolbars.ButtonTool EditSelectAll1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectAll");
            Infragistics.Win.UltraWinToolbars.ButtonTool EditCopy7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
            Infragistics.Win.Appearance Appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool EditPaste2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
            Infragistics.Win.Appearance Appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool EditCut12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
            Infragistics.Win.Appearance Appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool FormatMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FormatMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool FormatCharacter1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatCharacter");
            Infragistics.Win.UltraWinToolbars.ButtonTool FormatParagraph1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatParagraph");
            Infragistics.Win.UltraWinToolbars.ButtonTool FormatTabStop1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatTabStop");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool SpellCheckMenu1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SpellCheckMenu");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool FormatParagraphFlow = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FormatParagraphFlow");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool SpecialChars1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SpecialChars");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool FormatTextColor1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FormatTextColor");
            Infragistics.Win.UltraWinToolbars.ButtonTool FormatResetAll2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatResetAll");
            Infragistics.Win.UltraWinToolbars.ButtonTool FormatRemoveReturnsAndTabs2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatRemoveReturnsAndTabs");
            Infragistics.Win.UltraWinToolbars.ButtonTool FileClose = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
            Infragistics.Win.UltraWinToolbars.StateButtonTool FormatBold = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatBold", "");
            Infragistics.Win.Appearance Appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool FormatItalic = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatItalic", "");
            Infragistics.Win.Appearance Appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool FormatCharacter = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatCharacter");
            Infragistics.Win.Appearance Appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool FormatParagraph = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatParagraph");
            Infragistics.Win.Appearance Appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool EditDelete11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
            Infragistics.Win.Appearance Appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool EditSelectAll = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectAll");
            Infragistics.Win.UltraWinToolbars.ButtonTool FormatUndo = new Infragistics.Win.UltraWinToolbars.ButtonTool("Undo");
            Infragistics.Win.Appearance Appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool FormatRedo = new Infragistics.Win.UltraWinToolbars.ButtonTool("Redo");
            Infragistics.Win.Appearance Appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.FontListTool FormatFontName = new Infragistics.Win.UltraWinToolbars.FontListTool("FormatFontName");
            Infragistics.Win.UltraWinToolbars.StateButtonTool rtbtnSetParagraphAlignmentLeft = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatParagraphAlignmentLeft", "ParagraphAlignment");
            Infragistics.Win.Appearance Appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool rtbtSetParagraphAligmentRight = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatParagraphAlignmentRight", "ParagraphAlignment");
            Infragistics.Win.Appearance Appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool FormatParagraphAlignmentCenter = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatParagraphAlignmentCenter", "ParagraphAlignment");
            Infragistics.Win.Appearance Appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ComboBoxTool FormatFontSize = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("FormatFontSize");
            Infragistics.Win.ValueList FontSizeList = new Infragistics.Win.ValueList(0);
            Infragistics.Win.ValueListItem ValueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem ValueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem ValueListItem3 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem ValueListItem4 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem ValueListItem5 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem ValueListItem6 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem ValueListItem8 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem ValueListItem9 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem ValueListItem10 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem ValueListItem11 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.UltraWinToolbars.StateButtonTool rtbtSetAlignmentJustify = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatParagraphAlignmentJustify", "ParagraphAlignment");
            Infragistics.Win.Appearance Appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool EditFind = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditFind");
            Infragistics.Win.UltraWinToolbars.ButtonTool EditReplace = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditReplace");
            Infragistics.Win.UltraWinToolbars.ButtonTool FormatBulletsAndNumbering = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatBulletsAndNumbering");
            Infragistics.Win.UltraWinToolbars.StateButtonTool FormatBullets = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatBullets", "BulletsAndNumbering");
            Infragistics.Win.Appearance Appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool FormatNumbering = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatNumbering", "BulletsAndNumbering");
            Infragistics.Win.Appearance Appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool FormatIndentIncreaseLevel = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatIndentIncreaseLevel");
            Infragistics.Win.Appearance Appearance39 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool FormatIndentDecreaseLevel = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatIndentDecreaseLevel");
            Infragistics.Win.Appearance Appearance40 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool FormatResetAll = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatResetAll");
            Infragistics.Win.UltraWinToolbars.ButtonTool TableInsertTable = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableInsertTable");
            Infragistics.Win.UltraWinToolbars.ButtonTool TableInsertColumn1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableInsertColumnToTheLeft");
            Infragistics.Win.UltraWinToolbars.ButtonTool TableInsertColumn2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableInsertColumnToTheRight");
            Infragistics.Win.UltraWinToolbars.ButtonTool TableInsertRowAbove = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableInsertRowAbove");
            Infragistics.Win.UltraWinToolbars.ButtonTool TableInsertRow = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableInsertRowBelow");
            Infragistics.Win.UltraWinToolbars.ButtonTool TableDeleteTable = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableDeleteTable");
            Infragistics.Win.UltraWinToolbars.ButtonTool TableDeleteColumn = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableDeleteColumn");
            Infragistics.Win.UltraWinToolbars.ButtonTool TableDeleteRow = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableDeleteRow");
            Infragistics.Win.UltraWinToolbars.ButtonTool TableSplitAbove = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableSplitAbove");
            Infragistics.Win.UltraWinToolbars.ButtonTool TableSplitBelow = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableSplitBelow");
            Infragistics.Win.UltraWinToolbars.StateButtonTool TableGridLines = new Infragistics.Win.UltraWinToolbars.StateButtonTool("TableGridLines", "");
            Infragistics.Win.UltraWinToolbars.ButtonTool TableProperties = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableProperties");
            Infragistics.Win.UltraWinToolbars.ButtonTool TableSelectTable = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableSelectTable");
            Infragistics.Win.UltraWinToolbars.ButtonTool TableSelectRow = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableSelectRow");
            Infragistics.Win.UltraWinToolbars.ButtonTool TableSelectColumn = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableSelectColumn");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool TableMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("TableMenu");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool TableInsertMenu1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("TableInsertMenu");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool TableDeleteMenu1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("TableDeleteMenu");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool TableSelectMenu1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("TableSelectMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool TableSplitCells1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableSplitCells");
            Infragistics.Win.UltraWinToolbars.ButtonTool TableMergeCells1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableMergeCells");
            Infragistics.Win.UltraWinToolbars.StateButtonTool TableGridLines1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("TableGridLines", "");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool TableInsertMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("TableInsertMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool TableInsertTable1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableInsertTable");
            Infragistics.Win.UltraWinToolbars.ButtonTool TableInsertColumnToTheLeft1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableInsertColumnToTheLeft");
            Infragistics.Win.UltraWinToolbars.ButtonTool TableInsertColumnToTheRight1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableInsertColumnToTheRight");
            Infragistics.Win.UltraWinToolbars.ButtonTool TableInsertRowAbove1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableInsertRowAbove");
            Infragistics.Win.UltraWinToolbars.ButtonTool TableInsertRowBelow1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableInsertRowBelow");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool TableDeleteMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("TableDeleteMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool TableDeleteTable1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableDeleteTable");
            Infragistics.Win.UltraWinToolbars.ButtonTool TableDeleteColumn1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableDeleteColumn");
            Infragistics.Win.UltraWinToolbars.ButtonTool TableDeleteRow1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableDeleteRow");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool TableSplitMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("TableSplitMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool TableSplitAbove1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableSplitAbove");
            Infragistics.Win.UltraWinToolbars.ButtonTool TableSplitBelow1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableSplitBelow");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool TableSelectMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("TableSelectMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool TableSelectTable1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableSelectTable");
            Infragistics.Win.UltraWinToolbars.ButtonTool TableSelectRow1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableSelectRow");
            Infragistics.Win.UltraWinToolbars.ButtonTool TableSelectColumn1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableSelectColumn");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool WindowMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("WindowMenu");
            Infragistics.Win.UltraWinToolbars.ListTool WindowList1 = new Infragistics.Win.UltraWinToolbars.ListTool("WindowList");
            Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsCharMap = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsCharMap");
            Infragistics.Win.Appearance Appearance41 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool FormatTabStop = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatTabStop");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool ViewMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ViewMenu");
            Infragistics.Win.UltraWinToolbars.StateButtonTool ViewRuler = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewRuler", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool ViewShowHiddenText = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewShowHiddenText", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool ViewShowParagraphMarker = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewShowParagraphMarker", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool ViewRuler1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewRuler", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool ViewShowHiddenText1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewShowHiddenText", "");
            Infragistics.Win.UltraWinToolbars.ButtonTool TableSplitCells = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableSplitCells");
            Infragistics.Win.UltraWinToolbars.ButtonTool TableMergeCells = new Infragistics.Win.UltraWinToolbars.ButtonTool("TableMergeCells");
            Infragistics.Win.UltraWinToolbars.StateButtonTool ViewShowParagraphMarker1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewShowParagraphMarker", "");
            Infragistics.Win.UltraWinToolbars.ButtonTool FormatParagraphFlowRightToLeft = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatParagraphFlowRightToLeft");
            Infragistics.Win.UltraWinToolbars.ButtonTool FormatParagraphFlowLeftToRight = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatParagraphFlowLeftToRight");
            Infragistics.Win.UltraWinToolbars.ButtonTool FormatParagraphFlowDefault = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatParagraphFlowDefault");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool FormatParagraphFlow1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FormatParagraphFlow");
            Infragistics.Win.UltraWinToolbars.ButtonTool FormatParagraphFlowDefault1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatParagraphFlowDefault");
            Infragistics.Win.UltraWinToolbars.ButtonTool FormatParagraphFlowLeftToRight1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatParagraphFlowLeftToRight");
            Infragistics.Win.UltraWinToolbars.ButtonTool FormatParagraphFlowRightToLeft1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatParagraphFlowRightToLeft");
            Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsConvertTextToCharacter1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsConvertTextToUnicodeCharacter");
            Infragistics.Win.UltraWinToolbars.StateButtonTool FormatAllCaps = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatAllCaps", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool FormatUnderline = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatUnderline", "");
            Infragistics.Win.Appearance Appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool FormatDoubleUnderline = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatDoubleUnderline", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool FormatHidden = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatHidden", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool FormatSmallCaps = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatSmallCaps", "");
            Infragistics.Win.UltraWinToolbars.ButtonTool EditPasteRtf = new Infragistics.Win.UltraWinToolbars.ButtonTool("PasteRtf");
            Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsBrackets = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsBrackets");
            Infragistics.Win.Appearance Appearance62 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsDash = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsDash");
            Infragistics.Win.Appearance Appearance43 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsGuillemets = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsGuillemets");
            Infragistics.Win.Appearance Appearance45 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsGuillemetsSingle = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsGuillemetsSingle");
            Infragistics.Win.Appearance Appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsEllipsis = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsEllipsis");
            Infragistics.Win.Appearance Appearance48 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsParentheses = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsParentheses");
            Infragistics.Win.Appearance Appearance49 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsUpperQuotes = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsUpperQuotes");
            Infragistics.Win.Appearance Appearance50 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsUpperQuotesSingle = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsUpperQuotesSingle");
            Infragistics.Win.Appearance Appearance51 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsBracketsWithEllipsis1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsBracketsWithEllipsis");
            Infragistics.Win.Appearance Appearance52 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsGuillemetsGerman = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsGuillemetsGerman");
            Infragistics.Win.Appearance Appearance53 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsGuillemetsSingleGerman = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsGuillemetsSingleGerman");
            Infragistics.Win.Appearance Appearance54 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance55 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsLowerUpperQuotes1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsLowerUpperQuotes");
            Infragistics.Win.Appearance Appearance56 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsLowerUpperQuotesSingle1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsLowerUpperQuotesSingle");
            Infragistics.Win.Appearance Appearance57 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsParenthesesWithEllipsis1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsParenthesesWithEllipsis");
            Infragistics.Win.Appearance Appearance58 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool SpecialChars = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SpecialChars");
            Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsNonBreakingSpace2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsNonBreakingSpace");
            Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsNonBreakingHyphen2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsNonBreakingHyphen");
            Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsZeroWidthBreakOpportunity2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsZeroWidthBreakOpportunity");
            Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsSoftHyphen2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsSoftHyphen");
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
            Infragistics.Win.UltraWinToolbars.ButtonTool rtbtSCHalf2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsHalf");
            Infragistics.Win.UltraWinToolbars.ButtonTool rtbtSCOneThird2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsOneThird");
            Infragistics.Win.UltraWinToolbars.ButtonTool rtbtSCOneQuarter2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsOneQuarter");
            Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsBrackets2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsBrackets");
            Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsParentheses2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsParentheses");
            Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsConvertTextToCharacter = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsConvertTextToUnicodeCharacter");
            Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsCharMap2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsCharMap");
            Infragistics.Win.UltraWinToolbars.ButtonTool FileSave = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save");
            Infragistics.Win.Appearance Appearance59 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool rtbtSCHalf1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsHalf");
            Infragistics.Win.Appearance Appearance47 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool rtbtSCOneThird1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsOneThird");
            Infragistics.Win.Appearance Appearance60 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool rtbtSCOneQuart1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsOneQuarter");
            Infragistics.Win.Appearance Appearance61 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool FormatRemoveReturnsAndTabs = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatRemoveReturnsAndTabs");
            Infragistics.Win.UltraWinToolbars.ListTool WindowList = new Infragistics.Win.UltraWinToolbars.ListTool("WindowList");
            Infragistics.Win.UltraWinToolbars.ButtonTool rtbtnSCNonBreakingSpace1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsNonBreakingSpace");
            Infragistics.Win.Appearance Appearance42 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool rtbtSCNonBreakingHyphen1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsNonBreakingHyphen");
            Infragistics.Win.Appearance Appearance44 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool FormatTextColorDarkRed = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatTextColorDarkRed");
            Infragistics.Win.Appearance Appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool FormatTextColorRed = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatTextColorRed");
            Infragistics.Win.Appearance Appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool FormatTextColorOrange = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatTextColorOrange");
            Infragistics.Win.Appearance Appearance46 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool FormatTextColorYellow = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatTextColorYellow");
            Infragistics.Win.Appearance Appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool FormatTextColorLightGreen = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatTextColorLightGreen");
            Infragistics.Win.Appearance Appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool FormatTextColorGreen = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatTextColorGreen");
            Infragistics.Win.Appearance Appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool FormatTextColorLightBlue = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatTextColorLightBlue");
            Infragistics.Win.Appearance Appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool FormatTextColorBlue = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatTextColorBlue");
            Infragistics.Win.Appearance Appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool FormatTextColorDarkBlue = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatTextColorDarkBlue");
            Infragistics.Win.Appearance Appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool FormatTextColorPurple = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatTextColorPurple");
            Infragistics.Win.Appearance Appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool FormatTextColorBlack = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatTextColorBlack");
            Infragistics.Win.Appearance Appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool FormatTextColor = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FormatTextColor");
            Infragistics.Win.UltraWinToolbars.ButtonTool FormatTextColorBlack1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatTextColorBlack");
            Infragistics.Win.UltraWinToolbars.ButtonTool FormatTextColorDarkRed1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatTextColorDarkRed");
            Infragistics.Win.UltraWinToolbars.ButtonTool FormatTextColorRed1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatTextColorRed");
            Infragistics.Win.UltraWinToolbars.ButtonTool FormatTextColorOrange1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatTextColorOrange");
            Infragistics.Win.UltraWinToolbars.ButtonTool FormatTextColorYellow1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatTextColorYellow");
            Infragistics.Win.UltraWinToolbars.ButtonTool FormatTextColorLightGreen1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatTextColorLightGreen");
            Infragistics.Win.UltraWinToolbars.ButtonTool FormatTextColorGreen1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatTextColorGreen");
            Infragistics.Win.UltraWinToolbars.ButtonTool FormatTextColorLightBlue1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatTextColorLightBlue");
            Infragistics.Win.UltraWinToolbars.ButtonTool FormatTextColorBlue1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatTextColorBlue");
            Infragistics.Win.UltraWinToolbars.ButtonTool FormatTextColorDarkBlue1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatTextColorDarkBlue");
            Infragistics.Win.UltraWinToolbars.ButtonTool FormatTextColorPurple1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FormatTextColorPurple");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool SpellCheckMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SpellCheckMenu");
            Infragistics.Win.Appearance Appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ListTool LanguageList1 = new Infragistics.Win.UltraWinToolbars.ListTool("LanguageList");
            Infragistics.Win.UltraWinToolbars.StateButtonTool NoSpellCheckForSelection1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("NoSpellCheckForSelection", "");
            Infragistics.Win.UltraWinToolbars.ButtonTool SwitchSpellCheck1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchSpellCheck");
            Infragistics.Win.UltraWinToolbars.ButtonTool ProofingTools1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ProofingTools");
            Infragistics.Win.UltraWinToolbars.ListTool LanguageList = new Infragistics.Win.UltraWinToolbars.ListTool("LanguageList");
            Infragistics.Win.UltraWinToolbars.StateButtonTool NoSpellCheckForSelection = new Infragistics.Win.UltraWinToolbars.StateButtonTool("NoSpellCheckForSelection", "");
            Infragistics.Win.UltraWinToolbars.ListTool SpellSuggestions8 = new Infragistics.Win.UltraWinToolbars.ListTool("SpellSuggestions");
            Infragistics.Win.Appearance Appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ListTool SpellSuggestions32 = new Infragistics.Win.UltraWinToolbars.ListTool("SpellSuggestions2");
            Infragistics.Win.Appearance Appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool SpellSuggestions2Menu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SpellSuggestions2Menu");
            Infragistics.Win.UltraWinToolbars.ListTool SpellSuggestions33 = new Infragistics.Win.UltraWinToolbars.ListTool("SpellSuggestions2");
            Infragistics.Win.UltraWinToolbars.ButtonTool ProofingTools = new Infragistics.Win.UltraWinToolbars.ButtonTool("ProofingTools");
            Infragistics.Win.UltraWinToolbars.ButtonTool SwitchSpellCheck = new Infragistics.Win.UltraWinToolbars.ButtonTool("SwitchSpellCheck");
            Infragistics.Win.UltraWinToolbars.ButtonTool FilePrint16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
            Infragistics.Win.Appearance Appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool FormatSubscript = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatSubscript", "");
            Infragistics.Win.Appearance Appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool FormatSuperscript = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatSuperscript", "");
            Infragistics.Win.Appearance Appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool EditPasteText1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PasteText");
            Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsZeroWidthBreakOpportunity = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsZeroWidthBreakOpportunity");
            Infragistics.Win.Appearance Appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool SpecialCharsSoftHyphen = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpecialCharsSoftHyphen");
            Infragistics.Win.Appearance Appearance63 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool SpellCheckAddWord = new Infragistics.Win.UltraWinToolbars.ButtonTool("SpellCheckAddWord");
            Infragistics.Win.UltraWinToolbars.ButtonTool SearchEditor = new Infragistics.Win.UltraWinToolbars.ButtonTool("SearchEditor");
            contentPanel = new System.Windows.Forms.Panel();
            chainButton = new ZenlaNia.Controls.MenuButton3();
            okButton = new ZenlaNia.Controls.Button();
            cancelledButton = new ZenlaNia.Controls.Button();
            wordProcessor = new ZenlaNia.Controls.WordProcessor.WordProcessorControlEx();
            textLabel = new ZenlaNia.Controls.Label();
            referenceLabel = new ZenlaNia.Controls.Label();
            toolbarsManager = new ZenlaNia.Controls.ToolbarsManager(this.components);
            autoSaveTimer = new System.Windows.Forms.Timer(this.components);
            _RtfForm_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            _RtfForm_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            _RtfForm_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            _RtfForm_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            paddingPanel = new System.Windows.Forms.Panel();
            helpBox = new ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox();
            startTimer = new System.Windows.Forms.Timer(this.components);
            contentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)wordProcessor).BeginInit();
            ((System.ComponentModel.ISupportInitialize)toolbarsManager).BeginInit();
            paddingPanel.SuspendLayout();
            SuspendLayout();
            // 
            // contentPanel
            // 
            contentPanel.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;
            contentPanel.Controls.Add(chainButton);
            contentPanel.Controls.Add(okButton);
            contentPanel.Controls.Add(cancelledButton);
            contentPanel.Controls.Add(wordProcessor);
            contentPanel.Controls.Add(textLabel);
            contentPanel.Controls.Add(referenceLabel);
            contentPanel.Location = new System.Drawing.Point(20, 20);
            contentPanel.Margin = new System.Windows.Forms.Padding(0);
            contentPanel.Name = "contentPanel";
            contentPanel.Padding = new System.Windows.Forms.Padding(0, 60, 0, 35);
            contentPanel.Size = new System.Drawing.Size(510, 265);
            contentPanel.TabIndex = 0;
            // 
            // chainButton
            // 
            chainButton.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            chainButton.CausesValidation = false;
            chainButton.Image = Shell.Properties.Resources.Chain;
            chainButton.Location = new System.Drawing.Point(486, 0);
            chainButton.Name = "chainButton";
            chainButton.Size = new System.Drawing.Size(24, 24);
            chainButton.TabIndex = 4;
            chainButton.Click += new System.EventHandler(chainButton_Click);
            // 
            // okButton
            // 
            okButton.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
            okButton.Location = new System.Drawing.Point(334, 242);
            okButton.Name = "okButton";
            okButton.Size = new System.Drawing.Size(85, 23);
            okButton.TabIndex = 1;
            okButton.Text = "OK";
            okButton.Click += new System.EventHandler(okButton_Click);
            // 
            // cancelledButton
            // 
            cancelledButton.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
            cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            cancelledButton.Location = new System.Drawing.Point(425, 242);
            cancelledButton.Name = "cancelledButton";
            cancelledButton.Size = new System.Drawing.Size(85, 23);
            cancelledButton.TabIndex = 2;
            cancelledButton.Text = "Cancel";
            cancelledButton.Click += new System.EventHandler(cancelledButton_Click);
            // 
            // wordProcessor
            // 
            toolbarsManager.SetContextMenuUltra(wordProcessor, "ContextMenu");
            wordProcessor.Dock = DockStyle.Fill;
            wordProcessor.IsSearchPanelVisible = false;
            wordProcessor.Location = new System.Drawing.Point(0, 60);
            wordProcessor.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            wordProcessor.Name = "wordProcessor";
            wordProcessor.Rtf = "";
            wordProcessor.Size = new System.Drawing.Size(510, 170);
            wordProcessor.TabIndex = 0;
            // 
            // textLabel
            // 
            textLabel.Location = new System.Drawing.Point(0, 0);
            textLabel.Name = "textLabel";
            textLabel.Size = new System.Drawing.Size(133, 21);
            textLabel.Style = LabelStyle.Heading01;
            textLabel.TabIndex = 3;
            textLabel.Text = "Inhaltsverzeichnis";
            // 
            // referenceLabel
            // 
            referenceLabel.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            referenceLabel.Location = new System.Drawing.Point(0, 40);
            referenceLabel.Name = "referenceLabel";
            referenceLabel.Size = new System.Drawing.Size(30, 15);
            referenceLabel.Style = LabelStyle.Normal;
            referenceLabel.TabIndex = 5;
            referenceLabel.TabStop = true;
            referenceLabel.Text = "Titel";
            referenceLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(referenceLabel_LinkClicked);
            // 
            // toolbarsManager
            // 
            toolbarsManager.DesignerFlags = 1;
            toolbarsManager.DockWithinContainer = this;
            toolbarsManager.DockWithinContainerBaseType = typeof(ProjectShellForm);
            toolbarsManager.OptionSets.Add(OptionSet5);
            toolbarsManager.OptionSets.Add(OptionSet1);
            toolbarsManager.ShowFullMenusDelay = 500;
            _EditorMainMenu_Toolbar.DockedColumn = 0;
            _EditorMainMenu_Toolbar.DockedRow = 0;
            _EditorMainMenu_Toolbar.FloatingLocation = new System.Drawing.Point(216, 169);
            _EditorMainMenu_Toolbar.FloatingSize = new System.Drawing.Size(341, 46);
            _EditorMainMenu_Toolbar.IsMainMenuBar = true;
            _EditorMainMenu_Toolbar.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			FileMenu10,
			EditMenu1,
			ViewMenu1,
			FormatMenu1,
			TableMenu1,
			WindowMenu1});
            _EditorMainMenu_Toolbar.Text = "Menu";
            _EditorMainMenu_Toolbar1.DockedColumn = 0;
            _EditorMainMenu_Toolbar1.DockedRow = 1;
            EditCut18.InstanceProps.IsFirstInGroup = true;
            EditUndo4.InstanceProps.IsFirstInGroup = true;
            FormatFontName1.InstanceProps.Width = 150;
            FormatFontSize1.InstanceProps.Width = 51;
            FormatBullets8.InstanceProps.IsFirstInGroup = true;
            SpellCheckMenu2.InstanceProps.IsFirstInGroup = true;
            _EditorMainMenu_Toolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			FileSave1,
			EditCut18,
			EditCopy24,
			EditPaste7,
			EditUndo4,
			EditRedo4,
			FormatFontName1,
			FormatFontSize1,
			FormatBold2,
			FormatItalic2,
			FormatUnderline2,
			FormatSubscript2,
			FormatSuperscript2,
			FormatCharacter2,
			FormatParagraph2,
			FormatBullets8,
			FormatNumbering8,
			FormatIndentDecreaseLevel1,
			FormatIndentIncreaseLevel1,
			SpellCheckMenu2});
            _EditorMainMenu_Toolbar1.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
            _EditorMainMenu_Toolbar1.Text = "Standard";
            _EditorMainMenu_Toolbar2.DockedColumn = 0;
            _EditorMainMenu_Toolbar2.DockedRow = 2;
            SpecialCharsBracketsWithEllipsis4.InstanceProps.IsFirstInGroup = true;
            SpecialCharsLowerUpperQuotes3.InstanceProps.IsFirstInGroup = true;
            SpecialCharsBrackets3.InstanceProps.IsFirstInGroup = true;
            _EditorMainMenu_Toolbar2.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			rtbtSCNonBreakingSpace3,
			rtbtSCNonBreakingHyphen4,
			SpecialCharsBracketsWithEllipsis4,
			SpecialCharsParenthesesWithEllipsis3,
			SpecialCharsEllipsis3,
			SpecialCharsDash4,
			SpecialCharsLowerUpperQuotes3,
			SpecialCharsLowerUpperQuotesSingle3,
			SpecialCharsUpperQuotes3,
			SpecialCharsUpperQuotesSingle3,
			SpecialCharsGuillemets3,
			SpecialCharsGuillemetsSingle3,
			SpecialCharsGuillemetsGerman3,
			SpecialCharsGuillemetsSingleGerman3,
			SpecialCharsBrackets3,
			SpecialCharsParentheses3,
			rtbtSCHalf7,
			rtbtSCOneThird7,
			rtbtSCOneQuarter7});
            _EditorMainMenu_Toolbar2.Text = "Sonderzeichen";
            toolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
			_EditorMainMenu_Toolbar,
			_EditorMainMenu_Toolbar1,
			_EditorMainMenu_Toolbar2});
            GeneralContextMenu.SharedPropsInternal.Caption = "ContextMenu";
            EditCut16.InstanceProps.IsFirstInGroup = true;
            EditSelectAll3.InstanceProps.IsFirstInGroup = true;
            SpellCheckMenu5.InstanceProps.IsFirstInGroup = true;
            FormatResetAll1.InstanceProps.IsFirstInGroup = true;
            SpecialChars2.InstanceProps.IsFirstInGroup = true;
            EditDelete18.InstanceProps.IsFirstInGroup = true;
            GeneralContextMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			SpellSuggestions1,
			SpellSuggestions2Menu1,
			SpellCheckAddWord1,
			EditCut16,
			EditCopy22,
			EditPaste6,
			EditSelectAll3,
			SpellCheckMenu5,
			TableMenu4,
			FormatTextColor2,
			FormatResetAll1,
			FormatRemoveReturnsAndTabs1,
			SpecialChars2,
			FormatBold1,
			FormatItalic1,
			FormatUnderline1,
			FormatSubscript1,
			FormatSuperscript1,
			EditDelete18});
            FileMenu9.SharedPropsInternal.Caption = "FileMenu";
            FileMenu9.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			FileSave13,
			FilePrint15,
			FileClose12});
            EditMenu.SharedPropsInternal.Caption = "EditMenu";
            EditCut11.InstanceProps.IsFirstInGroup = true;
            EditFind1.InstanceProps.IsFirstInGroup = true;
            EditMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			EditUndo1,
			EditRedo1,
			EditCut11,
			EditCopy12,
			EditPaste1,
			EditPasteRtf2,
			EditPasteText3,
			EditFind1,
			EditDelete13,
			EditSelectAll1});
            Appearance8.Image = Shell.Properties.Resources.Copy;
            EditCopy7.SharedPropsInternal.AppearancesSmall.Appearance = Appearance8;
            EditCopy7.SharedPropsInternal.Caption = "Copy";
            EditCopy7.SharedPropsInternal.Shortcut = Shortcut.CtrlC;
            Appearance23.Image = Shell.Properties.Resources.Paste;
            EditPaste2.SharedPropsInternal.AppearancesSmall.Appearance = Appearance23;
            EditPaste2.SharedPropsInternal.Caption = "Paste";
            EditPaste2.SharedPropsInternal.Shortcut = Shortcut.CtrlV;
            Appearance24.Image = Shell.Properties.Resources.Cut;
            EditCut12.SharedPropsInternal.AppearancesSmall.Appearance = Appearance24;
            EditCut12.SharedPropsInternal.Caption = "Cut";
            EditCut12.SharedPropsInternal.Shortcut = Shortcut.CtrlX;
            FormatMenu.SharedPropsInternal.Caption = "FormatMenu";
            SpellCheckMenu1.InstanceProps.IsFirstInGroup = true;
            FormatResetAll2.InstanceProps.IsFirstInGroup = true;
            FormatMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			FormatCharacter1,
			FormatParagraph1,
			FormatTabStop1,
			SpellCheckMenu1,
			FormatParagraphFlow,
			SpecialChars1,
			FormatTextColor1,
			FormatResetAll2,
			FormatRemoveReturnsAndTabs2});
            FileClose.SharedPropsInternal.Caption = "Close";
            Appearance26.Image = Shell.Properties.Resources.Bold;
            FormatBold.SharedPropsInternal.AppearancesSmall.Appearance = Appearance26;
            FormatBold.SharedPropsInternal.Caption = "FormatBold";
            FormatBold.SharedPropsInternal.Shortcut = Shortcut.CtrlShiftF;
            Appearance27.Image = Shell.Properties.Resources.Italic;
            FormatItalic.SharedPropsInternal.AppearancesSmall.Appearance = Appearance27;
            FormatItalic.SharedPropsInternal.Caption = "FormatItalic";
            FormatItalic.SharedPropsInternal.Shortcut = Shortcut.CtrlShiftK;
            Appearance28.Image = Shell.Properties.Resources.Character;
            FormatCharacter.SharedPropsInternal.AppearancesSmall.Appearance = Appearance28;
            FormatCharacter.SharedPropsInternal.Caption = "FormatCharacter";
            FormatCharacter.SharedPropsInternal.Shortcut = Shortcut.CtrlD;
            Appearance29.Image = Shell.Properties.Resources.Paragraph;
            FormatParagraph.SharedPropsInternal.AppearancesSmall.Appearance = Appearance29;
            FormatParagraph.SharedPropsInternal.Caption = "FormatParagraph";
            Appearance30.Image = Shell.Properties.Resources.Delete;
            EditDelete11.SharedPropsInternal.AppearancesSmall.Appearance = Appearance30;
            EditDelete11.SharedPropsInternal.Caption = "Delete";
            EditDelete11.SharedPropsInternal.Shortcut = Shortcut.Del;
            EditSelectAll.SharedPropsInternal.Caption = "SelectAll";
            EditSelectAll.SharedPropsInternal.Shortcut = Shortcut.CtrlA;
            Appearance31.Image = Shell.Properties.Resources.Undo;
            FormatUndo.SharedPropsInternal.AppearancesSmall.Appearance = Appearance31;
            FormatUndo.SharedPropsInternal.Caption = "Undo";
            FormatUndo.SharedPropsInternal.Shortcut = Shortcut.CtrlZ;
            Appearance32.Image = Shell.Properties.Resources.Redo;
            FormatRedo.SharedPropsInternal.AppearancesSmall.Appearance = Appearance32;
            FormatRedo.SharedPropsInternal.Caption = "Redo";
            FormatRedo.SharedPropsInternal.Shortcut = Shortcut.CtrlY;
            FormatFontName.SharedPropsInternal.Caption = "FormatFontName";
            rtbtnSetParagraphAlignmentLeft.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
            rtbtnSetParagraphAlignmentLeft.OptionSetKey = "ParagraphAlignment";
            Appearance33.Image = Shell.Properties.Resources.ParagraphAlignmentLeft;
            rtbtnSetParagraphAlignmentLeft.SharedPropsInternal.AppearancesSmall.Appearance = Appearance33;
            rtbtnSetParagraphAlignmentLeft.SharedPropsInternal.Caption = "FormatParagraphAlignmentLeft";
            rtbtnSetParagraphAlignmentLeft.SharedPropsInternal.Shortcut = Shortcut.CtrlL;
            rtbtSetParagraphAligmentRight.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
            rtbtSetParagraphAligmentRight.OptionSetKey = "ParagraphAlignment";
            Appearance34.Image = Shell.Properties.Resources.ParagraphAlignmentRight;
            rtbtSetParagraphAligmentRight.SharedPropsInternal.AppearancesSmall.Appearance = Appearance34;
            rtbtSetParagraphAligmentRight.SharedPropsInternal.Caption = "FormatParagraphAlignmentRight";
            rtbtSetParagraphAligmentRight.SharedPropsInternal.Shortcut = Shortcut.CtrlR;
            FormatParagraphAlignmentCenter.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
            FormatParagraphAlignmentCenter.OptionSetKey = "ParagraphAlignment";
            Appearance35.Image = Shell.Properties.Resources.ParagraphAlignmentCenter;
            FormatParagraphAlignmentCenter.SharedPropsInternal.AppearancesSmall.Appearance = Appearance35;
            FormatParagraphAlignmentCenter.SharedPropsInternal.Caption = "FormatParagraphAlignmentCenter";
            FormatParagraphAlignmentCenter.SharedPropsInternal.Shortcut = Shortcut.CtrlE;
            FormatFontSize.DropDownStyle = Infragistics.Win.DropDownStyle.Default;
            FormatFontSize.SharedPropsInternal.Caption = "FormatFontSize";
            ValueListItem1.DataValue = "8";
            ValueListItem2.DataValue = "9";
            ValueListItem3.DataValue = "10";
            ValueListItem4.DataValue = "11";
            ValueListItem5.DataValue = "12";
            ValueListItem6.DataValue = "14";
            ValueListItem8.DataValue = "16";
            ValueListItem9.DataValue = "20";
            ValueListItem10.DataValue = "24";
            ValueListItem11.DataValue = "36";
            FontSizeList.ValueListItems.AddRange(new Infragistics.Win.ValueListItem[] {
			ValueListItem1,
			ValueListItem2,
			ValueListItem3,
			ValueListItem4,
			ValueListItem5,
			ValueListItem6,
			ValueListItem8,
			ValueListItem9,
			ValueListItem10,
			ValueListItem11});
            FormatFontSize.ValueList = FontSizeList;
            rtbtSetAlignmentJustify.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
            rtbtSetAlignmentJustify.OptionSetKey = "ParagraphAlignment";
            Appearance36.Image = Shell.Properties.Resources.ParagraphAlignmentJustify;
            rtbtSetAlignmentJustify.SharedPropsInternal.AppearancesSmall.Appearance = Appearance36;
            rtbtSetAlignmentJustify.SharedPropsInternal.Caption = "FormatParagraphAlignmentJustify";
            rtbtSetAlignmentJustify.SharedPropsInternal.Shortcut = Shortcut.CtrlB;
            EditFind.SharedPropsInternal.Caption = "EditFind";
            EditReplace.SharedPropsInternal.Caption = "EditReplace";
            FormatBulletsAndNumbering.SharedPropsInternal.Caption = "FormatBulletsAndNumbering";
            FormatBullets.OptionSetKey = "BulletsAndNumbering";
            Appearance37.Image = Shell.Properties.Resources.Bullets;
            FormatBullets.SharedPropsInternal.AppearancesSmall.Appearance = Appearance37;
            FormatBullets.SharedPropsInternal.Caption = "FormatBullets";
            FormatNumbering.OptionSetKey = "BulletsAndNumbering";
            Appearance38.Image = Shell.Properties.Resources.Numbering;
            FormatNumbering.SharedPropsInternal.AppearancesSmall.Appearance = Appearance38;
            FormatNumbering.SharedPropsInternal.Caption = "FormatNumbering";
            Appearance39.Image = Shell.Properties.Resources.IndentIncreaseLevel;
            FormatIndentIncreaseLevel.SharedPropsInternal.AppearancesSmall.Appearance = Appearance39;
            FormatIndentIncreaseLevel.SharedPropsInternal.Caption = "FormatIndentIncreaseLevel";
            FormatIndentIncreaseLevel.SharedPropsInternal.Shortcut = Shortcut.CtrlM;
            Appearance40.Image = Shell.Properties.Resources.IndentDecreaseLevel;
            FormatIndentDecreaseLevel.SharedPropsInternal.AppearancesSmall.Appearance = Appearance40;
            FormatIndentDecreaseLevel.SharedPropsInternal.Caption = "FormatIndentDecreaseLevel";
            FormatIndentDecreaseLevel.SharedPropsInternal.Shortcut = Shortcut.CtrlShiftM;
            FormatResetAll.SharedPropsInternal.Caption = "FormatResetAll";
            TableInsertTable.SharedPropsInternal.Caption = "TableInsertTable";
            TableInsertColumn1.SharedPropsInternal.Caption = "TableInsertColumnToTheLeft";
            TableInsertColumn2.SharedPropsInternal.Caption = "TableInsertColumnToTheRight";
            TableInsertRowAbove.SharedPropsInternal.Caption = "TableInsertRowAbove";
            TableInsertRow.SharedPropsInternal.Caption = "TableInsertRowBelow";
            TableDeleteTable.SharedPropsInternal.Caption = "TableDeleteTable";
            TableDeleteColumn.SharedPropsInternal.Caption = "TableDeleteColumn";
            TableDeleteRow.SharedPropsInternal.Caption = "TableDeleteRow";
            TableSplitAbove.SharedPropsInternal.Caption = "TableSplitAbove";
            TableSplitBelow.SharedPropsInternal.Caption = "TableSplitBelow";
            TableGridLines.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
            TableGridLines.SharedPropsInternal.Caption = "TableGridLines";
            TableProperties.SharedPropsInternal.Caption = "TableProperties";
            TableSelectTable.SharedPropsInternal.Caption = "TableSelectTable";
            TableSelectRow.SharedPropsInternal.Caption = "TableSelectRow";
            TableSelectColumn.SharedPropsInternal.Caption = "TableSelectColumn";
            TableMenu.SharedPropsInternal.Caption = "TableMenu";
            TableSplitCells1.InstanceProps.IsFirstInGroup = true;
            TableGridLines1.InstanceProps.IsFirstInGroup = true;
            TableGridLines1.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
            TableMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			TableInsertMenu1,
			TableDeleteMenu1,
			TableSelectMenu1,
			TableSplitCells1,
			TableMergeCells1,
			TableGridLines1});
            TableInsertMenu.SharedPropsInternal.Caption = "TableInsertMenu";
            TableInsertColumnToTheLeft1.InstanceProps.IsFirstInGroup = true;
            TableInsertRowAbove1.InstanceProps.IsFirstInGroup = true;
            TableInsertMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			TableInsertTable1,
			TableInsertColumnToTheLeft1,
			TableInsertColumnToTheRight1,
			TableInsertRowAbove1,
			TableInsertRowBelow1});
            TableDeleteMenu.SharedPropsInternal.Caption = "TableDeleteMenu";
            TableDeleteMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			TableDeleteTable1,
			TableDeleteColumn1,
			TableDeleteRow1});
            TableSplitMenu.SharedPropsInternal.Caption = "TableSplitMenu";
            TableSplitMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			TableSplitAbove1,
			TableSplitBelow1});
            TableSelectMenu.SharedPropsInternal.Caption = "TableSelectMenu";
            TableSelectMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			TableSelectTable1,
			TableSelectRow1,
			TableSelectColumn1});
            WindowMenu.SharedPropsInternal.Caption = "WindowMenu";
            WindowMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			WindowList1});
            Appearance41.Image = Shell.Properties.Resources.CharMap;
            SpecialCharsCharMap.SharedPropsInternal.AppearancesSmall.Appearance = Appearance41;
            SpecialCharsCharMap.SharedPropsInternal.Caption = "SpecialCharsCharMap";
            FormatTabStop.SharedPropsInternal.Caption = "FormatTabStop";
            ViewMenu.SharedPropsInternal.Caption = "ViewMenu";
            ViewRuler.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
            ViewShowHiddenText.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
            ViewShowParagraphMarker.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
            ViewMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			ViewRuler,
			ViewShowHiddenText,
			ViewShowParagraphMarker});
            ViewRuler1.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
            ViewRuler1.SharedPropsInternal.Caption = "ViewRuler";
            ViewShowHiddenText1.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
            ViewShowHiddenText1.SharedPropsInternal.Caption = "ViewShowHiddenText";
            TableSplitCells.SharedPropsInternal.Caption = "TableSplitCells";
            TableMergeCells.SharedPropsInternal.Caption = "TableMergeCells";
            ViewShowParagraphMarker1.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
            ViewShowParagraphMarker1.SharedPropsInternal.Caption = "ViewShowParagraphMarker";
            ViewShowParagraphMarker1.SharedPropsInternal.Shortcut = Shortcut.CtrlShift3;
            FormatParagraphFlowRightToLeft.SharedPropsInternal.Caption = "FormatParagraphFlowRightToLeft";
            FormatParagraphFlowLeftToRight.SharedPropsInternal.Caption = "FormatParagraphFlowLeftToRight";
            FormatParagraphFlowDefault.SharedPropsInternal.Caption = "FormatParagraphFlowDefault";
            FormatParagraphFlow1.SharedPropsInternal.Caption = "FormatParagraphFlow";
            FormatParagraphFlow1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			FormatParagraphFlowDefault1,
			FormatParagraphFlowLeftToRight1,
			FormatParagraphFlowRightToLeft1});
            SpecialCharsConvertTextToCharacter1.SharedPropsInternal.Caption = "SpecialCharsConvertTextToUnicodeCharacter";
            FormatAllCaps.SharedPropsInternal.Caption = "FormatAllCaps";
            FormatAllCaps.SharedPropsInternal.Shortcut = Shortcut.CtrlShiftG;
            Appearance14.Image = Shell.Properties.Resources.Underline;
            FormatUnderline.SharedPropsInternal.AppearancesSmall.Appearance = Appearance14;
            FormatUnderline.SharedPropsInternal.Caption = "FormatUnderline";
            FormatUnderline.SharedPropsInternal.Shortcut = Shortcut.CtrlShiftU;
            FormatDoubleUnderline.SharedPropsInternal.Caption = "FormatDoubleUnderline";
            FormatDoubleUnderline.SharedPropsInternal.Shortcut = Shortcut.CtrlShiftD;
            FormatHidden.SharedPropsInternal.Caption = "FormatHidden";
            FormatHidden.SharedPropsInternal.Shortcut = Shortcut.CtrlShiftH;
            FormatSmallCaps.SharedPropsInternal.Caption = "FormatSmallCaps";
            FormatSmallCaps.SharedPropsInternal.Shortcut = Shortcut.CtrlShiftQ;
            EditPasteRtf.SharedPropsInternal.Caption = "PasteRtf";
            EditPasteRtf.SharedPropsInternal.Shortcut = Shortcut.CtrlShiftV;
            Appearance62.Image = Shell.Properties.Resources.Brackets;
            SpecialCharsBrackets.SharedPropsInternal.AppearancesSmall.Appearance = Appearance62;
            SpecialCharsBrackets.SharedPropsInternal.Caption = "SpecialCharsBrackets";
            Appearance43.Image = Shell.Properties.Resources.EnDash;
            SpecialCharsDash.SharedPropsInternal.AppearancesSmall.Appearance = Appearance43;
            SpecialCharsDash.SharedPropsInternal.Caption = "SpecialCharsDash";
            Appearance45.Image = Shell.Properties.Resources.Guillemets;
            SpecialCharsGuillemets.SharedPropsInternal.AppearancesSmall.Appearance = Appearance45;
            SpecialCharsGuillemets.SharedPropsInternal.Caption = "SpecialCharsGuillemets";
            Appearance10.Image = Shell.Properties.Resources.GuillemetsSingle;
            SpecialCharsGuillemetsSingle.SharedPropsInternal.AppearancesLarge.Appearance = Appearance10;
            Appearance17.Image = Shell.Properties.Resources.GuillemetsSingle;
            SpecialCharsGuillemetsSingle.SharedPropsInternal.AppearancesSmall.Appearance = Appearance17;
            SpecialCharsGuillemetsSingle.SharedPropsInternal.Caption = "SpecialCharsGuillemetsSingle";
            Appearance48.Image = Shell.Properties.Resources.Ellipsis;
            SpecialCharsEllipsis.SharedPropsInternal.AppearancesSmall.Appearance = Appearance48;
            SpecialCharsEllipsis.SharedPropsInternal.Caption = "SpecialCharsEllipsis";
            Appearance49.Image = Shell.Properties.Resources.Parentheses;
            SpecialCharsParentheses.SharedPropsInternal.AppearancesSmall.Appearance = Appearance49;
            SpecialCharsParentheses.SharedPropsInternal.Caption = "SpecialCharsParentheses";
            Appearance50.Image = Shell.Properties.Resources.UpperDoubleQuotationmarks;
            SpecialCharsUpperQuotes.SharedPropsInternal.AppearancesSmall.Appearance = Appearance50;
            SpecialCharsUpperQuotes.SharedPropsInternal.Caption = "SpecialCharsUpperQuotes";
            Appearance51.Image = Shell.Properties.Resources.UpperSingleQuotationmarks;
            SpecialCharsUpperQuotesSingle.SharedPropsInternal.AppearancesSmall.Appearance = Appearance51;
            SpecialCharsUpperQuotesSingle.SharedPropsInternal.Caption = "SpecialCharsUpperQuotesSingle";
            Appearance52.Image = Shell.Properties.Resources.BracketsWithEllipsis;
            SpecialCharsBracketsWithEllipsis1.SharedPropsInternal.AppearancesSmall.Appearance = Appearance52;
            SpecialCharsBracketsWithEllipsis1.SharedPropsInternal.Caption = "SpecialCharsBracketsWithEllipsis";
            Appearance53.Image = Shell.Properties.Resources.GuillemetsGerman;
            SpecialCharsGuillemetsGerman.SharedPropsInternal.AppearancesSmall.Appearance = Appearance53;
            SpecialCharsGuillemetsGerman.SharedPropsInternal.Caption = "SpecialCharsGuillemetsGerman";
            Appearance54.Image = Shell.Properties.Resources.GuillemetsSingleGerman;
            SpecialCharsGuillemetsSingleGerman.SharedPropsInternal.AppearancesLarge.Appearance = Appearance54;
            Appearance55.Image = Shell.Properties.Resources.GuillemetsSingleGerman;
            SpecialCharsGuillemetsSingleGerman.SharedPropsInternal.AppearancesSmall.Appearance = Appearance55;
            SpecialCharsGuillemetsSingleGerman.SharedPropsInternal.Caption = "SpecialCharsGuillemetsSingleGerman";
            Appearance56.Image = Shell.Properties.Resources.LowerUpperDoubleQuotationMarks;
            SpecialCharsLowerUpperQuotes1.SharedPropsInternal.AppearancesSmall.Appearance = Appearance56;
            SpecialCharsLowerUpperQuotes1.SharedPropsInternal.Caption = "SpecialCharsLowerUpperQuotes";
            Appearance57.Image = Shell.Properties.Resources.LowerUpperSingleQuotationMarks;
            SpecialCharsLowerUpperQuotesSingle1.SharedPropsInternal.AppearancesSmall.Appearance = Appearance57;
            SpecialCharsLowerUpperQuotesSingle1.SharedPropsInternal.Caption = "SpecialCharsLowerUpperQuotesSingle";
            Appearance58.Image = Shell.Properties.Resources.ParenthesesWithEllipsis;
            SpecialCharsParenthesesWithEllipsis1.SharedPropsInternal.AppearancesSmall.Appearance = Appearance58;
            SpecialCharsParenthesesWithEllipsis1.SharedPropsInternal.Caption = "SpecialCharsParenthesesWithEllipsis";
            SpecialChars.SharedPropsInternal.Caption = "SpecialChars";
            SpecialCharsBracketsWithEllipsis2.InstanceProps.IsFirstInGroup = true;
            SpecialCharsLowerUpperQuotes2.InstanceProps.IsFirstInGroup = true;
            SpecialCharsBrackets2.InstanceProps.IsFirstInGroup = true;
            SpecialCharsConvertTextToCharacter.InstanceProps.IsFirstInGroup = true;
            SpecialChars.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			SpecialCharsNonBreakingSpace2,
			SpecialCharsNonBreakingHyphen2,
			SpecialCharsZeroWidthBreakOpportunity2,
			SpecialCharsSoftHyphen2,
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
			rtbtSCHalf2,
			rtbtSCOneThird2,
			rtbtSCOneQuarter2,
			SpecialCharsBrackets2,
			SpecialCharsParentheses2,
			SpecialCharsConvertTextToCharacter,
			SpecialCharsCharMap2});
            Appearance59.Image = Shell.Properties.Resources.Save;
            FileSave.SharedPropsInternal.AppearancesSmall.Appearance = Appearance59;
            FileSave.SharedPropsInternal.Caption = "Save";
            FileSave.SharedPropsInternal.Shortcut = Shortcut.CtrlS;
            Appearance47.Image = Shell.Properties.Resources.OneHalf;
            rtbtSCHalf1.SharedPropsInternal.AppearancesSmall.Appearance = Appearance47;
            rtbtSCHalf1.SharedPropsInternal.Caption = "SpecialCharsHalf";
            Appearance60.Image = Shell.Properties.Resources.OneThird;
            rtbtSCOneThird1.SharedPropsInternal.AppearancesSmall.Appearance = Appearance60;
            rtbtSCOneThird1.SharedPropsInternal.Caption = "SpecialCharsOneThird";
            Appearance61.Image = Shell.Properties.Resources.OneFourth;
            rtbtSCOneQuart1.SharedPropsInternal.AppearancesSmall.Appearance = Appearance61;
            rtbtSCOneQuart1.SharedPropsInternal.Caption = "SpecialCharsOneQuarter";
            FormatRemoveReturnsAndTabs.SharedPropsInternal.Caption = "FormatRemoveReturnsAndTabs";
            WindowList.SharedPropsInternal.Caption = "WindowList";
            Appearance42.Image = Shell.Properties.Resources.NonBreakingSpace;
            rtbtnSCNonBreakingSpace1.SharedPropsInternal.AppearancesSmall.Appearance = Appearance42;
            rtbtnSCNonBreakingSpace1.SharedPropsInternal.Caption = "SpecialCharsNonBreakingSpace";
            Appearance44.Image = Shell.Properties.Resources.NonBreakingHyphen;
            rtbtSCNonBreakingHyphen1.SharedPropsInternal.AppearancesSmall.Appearance = Appearance44;
            rtbtSCNonBreakingHyphen1.SharedPropsInternal.Caption = "SpecialCharsNonBreakingHyphen";
            Appearance9.Image = Shell.Properties.Resources.ForeColorDarkRed;
            FormatTextColorDarkRed.SharedPropsInternal.AppearancesSmall.Appearance = Appearance9;
            FormatTextColorDarkRed.SharedPropsInternal.Caption = "FormatTextColorDarkRed";
            Appearance19.Image = Shell.Properties.Resources.ForeColorRed;
            FormatTextColorRed.SharedPropsInternal.AppearancesSmall.Appearance = Appearance19;
            FormatTextColorRed.SharedPropsInternal.Caption = "FormatTextColorRed";
            Appearance46.Image = Shell.Properties.Resources.ForeColorOrange;
            FormatTextColorOrange.SharedPropsInternal.AppearancesSmall.Appearance = Appearance46;
            FormatTextColorOrange.SharedPropsInternal.Caption = "FormatTextColorOrange";
            Appearance3.Image = Shell.Properties.Resources.ForeColorYellow;
            FormatTextColorYellow.SharedPropsInternal.AppearancesSmall.Appearance = Appearance3;
            FormatTextColorYellow.SharedPropsInternal.Caption = "FormatTextColorYellow";
            Appearance15.Image = Shell.Properties.Resources.ForeColorLightGreen;
            FormatTextColorLightGreen.SharedPropsInternal.AppearancesSmall.Appearance = Appearance15;
            FormatTextColorLightGreen.SharedPropsInternal.Caption = "FormatTextColorLightGreen";
            Appearance5.Image = Shell.Properties.Resources.ForeColorGreen;
            FormatTextColorGreen.SharedPropsInternal.AppearancesSmall.Appearance = Appearance5;
            FormatTextColorGreen.SharedPropsInternal.Caption = "FormatTextColorGreen";
            Appearance21.Image = Shell.Properties.Resources.ForeColorLightBlue;
            FormatTextColorLightBlue.SharedPropsInternal.AppearancesSmall.Appearance = Appearance21;
            FormatTextColorLightBlue.SharedPropsInternal.Caption = "FormatTextColorLightBlue";
            Appearance1.Image = Shell.Properties.Resources.ForeColorBlue;
            FormatTextColorBlue.SharedPropsInternal.AppearancesSmall.Appearance = Appearance1;
            FormatTextColorBlue.SharedPropsInternal.Caption = "FormatTextColorBlue";
            Appearance11.Image = Shell.Properties.Resources.ForeColorDarkBlue;
            FormatTextColorDarkBlue.SharedPropsInternal.AppearancesSmall.Appearance = Appearance11;
            FormatTextColorDarkBlue.SharedPropsInternal.Caption = "FormatTextColorDarkBlue";
            Appearance16.Image = Shell.Properties.Resources.ForeColorPurple;
            FormatTextColorPurple.SharedPropsInternal.AppearancesSmall.Appearance = Appearance16;
            FormatTextColorPurple.SharedPropsInternal.Caption = "FormatTextColorPurple";
            Appearance22.Image = Shell.Properties.Resources.ForeColorBlack;
            FormatTextColorBlack.SharedPropsInternal.AppearancesSmall.Appearance = Appearance22;
            FormatTextColorBlack.SharedPropsInternal.Caption = "FormatTextColorBlack";
            FormatTextColor.SharedPropsInternal.Caption = "FormatTextColor";
            FormatTextColorDarkRed1.InstanceProps.IsFirstInGroup = true;
            FormatTextColor.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			FormatTextColorBlack1,
			FormatTextColorDarkRed1,
			FormatTextColorRed1,
			FormatTextColorOrange1,
			FormatTextColorYellow1,
			FormatTextColorLightGreen1,
			FormatTextColorGreen1,
			FormatTextColorLightBlue1,
			FormatTextColorBlue1,
			FormatTextColorDarkBlue1,
			FormatTextColorPurple1});
            Appearance12.Image = Shell.Properties.Resources.ProofingTools;
            SpellCheckMenu.SharedPropsInternal.AppearancesSmall.Appearance = Appearance12;
            SpellCheckMenu.SharedPropsInternal.Caption = "SpellCheckMenu";
            SpellCheckMenu.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
            SwitchSpellCheck1.InstanceProps.IsFirstInGroup = true;
            SpellCheckMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			LanguageList1,
			NoSpellCheckForSelection1,
			SwitchSpellCheck1,
			ProofingTools1});
            LanguageList.SharedPropsInternal.Caption = "LanguageList";
            NoSpellCheckForSelection.SharedPropsInternal.Caption = "NoSpellCheckForSelection";
            Appearance18.FontData.BoldAsString = "True";
            SpellSuggestions8.SharedPropsInternal.AppearancesSmall.Appearance = Appearance18;
            SpellSuggestions8.SharedPropsInternal.Caption = "SpellSuggestions";
            SpellSuggestions8.SharedPropsInternal.Visible = false;
            Appearance20.FontData.BoldAsString = "True";
            SpellSuggestions32.SharedPropsInternal.AppearancesSmall.Appearance = Appearance20;
            SpellSuggestions32.SharedPropsInternal.Caption = "SpellSuggestions2";
            SpellSuggestions2Menu.SharedPropsInternal.Caption = "SpellSuggestions2Menu";
            SpellSuggestions2Menu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			SpellSuggestions33});
            ProofingTools.SharedPropsInternal.Caption = "ProofingTools";
            SwitchSpellCheck.SharedPropsInternal.Caption = "SwitchSpellCheck";
            Appearance2.Image = Shell.Properties.Resources.Print;
            FilePrint16.SharedPropsInternal.AppearancesSmall.Appearance = Appearance2;
            FilePrint16.SharedPropsInternal.Caption = "Print";
            FilePrint16.SharedPropsInternal.Shortcut = Shortcut.CtrlP;
            Appearance4.Image = Shell.Properties.Resources.Subscript;
            FormatSubscript.SharedPropsInternal.AppearancesSmall.Appearance = Appearance4;
            FormatSubscript.SharedPropsInternal.Caption = "FormatSubscript";
            FormatSubscript.SharedPropsInternal.Shortcut = Shortcut.CtrlShift2;
            Appearance6.Image = Shell.Properties.Resources.Superscript;
            FormatSuperscript.SharedPropsInternal.AppearancesSmall.Appearance = Appearance6;
            FormatSuperscript.SharedPropsInternal.Caption = "FormatSuperscript";
            FormatSuperscript.SharedPropsInternal.Shortcut = Shortcut.CtrlShift1;
            EditPasteText1.SharedPropsInternal.Caption = "PasteText";
            Appearance7.Image = Shell.Properties.Resources.ZeroWidthBreakOpportunity;
            SpecialCharsZeroWidthBreakOpportunity.SharedPropsInternal.AppearancesSmall.Appearance = Appearance7;
            SpecialCharsZeroWidthBreakOpportunity.SharedPropsInternal.Caption = "SpecialCharsZeroWidthBreakOpportunity";
            Appearance63.Image = Shell.Properties.Resources.SoftHyphen;
            SpecialCharsSoftHyphen.SharedPropsInternal.AppearancesSmall.Appearance = Appearance63;
            SpecialCharsSoftHyphen.SharedPropsInternal.Caption = "SpecialCharsSoftHyphen";
            SpellCheckAddWord.SharedPropsInternal.Caption = "SpellCheckAddWord";
            SearchEditor.SharedPropsInternal.Caption = "SearchEditor";
            SearchEditor.SharedPropsInternal.Shortcut = Shortcut.CtrlF;
            toolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			GeneralContextMenu,
			FileMenu9,
			EditMenu,
			EditCopy7,
			EditPaste2,
			EditCut12,
			FormatMenu,
			FileClose,
			FormatBold,
			FormatItalic,
			FormatCharacter,
			FormatParagraph,
			EditDelete11,
			EditSelectAll,
			FormatUndo,
			FormatRedo,
			FormatFontName,
			rtbtnSetParagraphAlignmentLeft,
			rtbtSetParagraphAligmentRight,
			FormatParagraphAlignmentCenter,
			FormatFontSize,
			rtbtSetAlignmentJustify,
			EditFind,
			EditReplace,
			FormatBulletsAndNumbering,
			FormatBullets,
			FormatNumbering,
			FormatIndentIncreaseLevel,
			FormatIndentDecreaseLevel,
			FormatResetAll,
			TableInsertTable,
			TableInsertColumn1,
			TableInsertColumn2,
			TableInsertRowAbove,
			TableInsertRow,
			TableDeleteTable,
			TableDeleteColumn,
			TableDeleteRow,
			TableSplitAbove,
			TableSplitBelow,
			TableGridLines,
			TableProperties,
			TableSelectTable,
			TableSelectRow,
			TableSelectColumn,
			TableMenu,
			TableInsertMenu,
			TableDeleteMenu,
			TableSplitMenu,
			TableSelectMenu,
			WindowMenu,
			SpecialCharsCharMap,
			FormatTabStop,
			ViewMenu,
			ViewRuler1,
			ViewShowHiddenText1,
			TableSplitCells,
			TableMergeCells,
			ViewShowParagraphMarker1,
			FormatParagraphFlowRightToLeft,
			FormatParagraphFlowLeftToRight,
			FormatParagraphFlowDefault,
			FormatParagraphFlow1,
			SpecialCharsConvertTextToCharacter1,
			FormatAllCaps,
			FormatUnderline,
			FormatDoubleUnderline,
			FormatHidden,
			FormatSmallCaps,
			EditPasteRtf,
			SpecialCharsBrackets,
			SpecialCharsDash,
			SpecialCharsGuillemets,
			SpecialCharsGuillemetsSingle,
			SpecialCharsEllipsis,
			SpecialCharsParentheses,
			SpecialCharsUpperQuotes,
			SpecialCharsUpperQuotesSingle,
			SpecialCharsBracketsWithEllipsis1,
			SpecialCharsGuillemetsGerman,
			SpecialCharsGuillemetsSingleGerman,
			SpecialCharsLowerUpperQuotes1,
			SpecialCharsLowerUpperQuotesSingle1,
			SpecialCharsParenthesesWithEllipsis1,
			SpecialChars,
			FileSave,
			rtbtSCHalf1,
			rtbtSCOneThird1,
			rtbtSCOneQuart1,
			FormatRemoveReturnsAndTabs,
			WindowList,
			rtbtnSCNonBreakingSpace1,
			rtbtSCNonBreakingHyphen1,
			FormatTextColorDarkRed,
			FormatTextColorRed,
			FormatTextColorOrange,
			FormatTextColorYellow,
			FormatTextColorLightGreen,
			FormatTextColorGreen,
			FormatTextColorLightBlue,
			FormatTextColorBlue,
			FormatTextColorDarkBlue,
			FormatTextColorPurple,
			FormatTextColorBlack,
			FormatTextColor,
			SpellCheckMenu,
			LanguageList,
			NoSpellCheckForSelection,
			SpellSuggestions8,
			SpellSuggestions32,
			SpellSuggestions2Menu,
			ProofingTools,
			SwitchSpellCheck,
			FilePrint16,
			FormatSubscript,
			FormatSuperscript,
			EditPasteText1,
			SpecialCharsZeroWidthBreakOpportunity,
			SpecialCharsSoftHyphen,
			SpellCheckAddWord,
			SearchEditor});
            toolbarsManager.AfterToolEnterEditMode += new Infragistics.Win.UltraWinToolbars.AfterToolEnterEditModeEventHandler(toolbarsManager_AfterToolEnterEditMode);
            toolbarsManager.ToolKeyDown += new Infragistics.Win.UltraWinToolbars.ToolKeyEventHandler(toolbarsManager_ToolKeyDown);
            // 
            // autoSaveTimer
            // 
            autoSaveTimer.Enabled = true;
            autoSaveTimer.Interval = 5000;
            autoSaveTimer.Tick += new System.EventHandler(autoSaveTimer_Tick);
            // 
            // _RtfForm_Toolbars_Dock_Area_Left
            // 
            _RtfForm_Toolbars_Dock_Area_Left.AccessibleRole = AccessibleRole.Grouping;
            _RtfForm_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.White;
            _RtfForm_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            _RtfForm_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            _RtfForm_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 128);
            _RtfForm_Toolbars_Dock_Area_Left.Name = "_RtfForm_Toolbars_Dock_Area_Left";
            _RtfForm_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 295);
            _RtfForm_Toolbars_Dock_Area_Left.ToolbarsManager = toolbarsManager;
            // 
            // _RtfForm_Toolbars_Dock_Area_Right
            // 
            _RtfForm_Toolbars_Dock_Area_Right.AccessibleRole = AccessibleRole.Grouping;
            _RtfForm_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.White;
            _RtfForm_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            _RtfForm_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            _RtfForm_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(750, 128);
            _RtfForm_Toolbars_Dock_Area_Right.Name = "_RtfForm_Toolbars_Dock_Area_Right";
            _RtfForm_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 295);
            _RtfForm_Toolbars_Dock_Area_Right.ToolbarsManager = toolbarsManager;
            // 
            // _RtfForm_Toolbars_Dock_Area_Top
            // 
            _RtfForm_Toolbars_Dock_Area_Top.AccessibleRole = AccessibleRole.Grouping;
            _RtfForm_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.White;
            _RtfForm_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            _RtfForm_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            _RtfForm_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            _RtfForm_Toolbars_Dock_Area_Top.Name = "_RtfForm_Toolbars_Dock_Area_Top";
            _RtfForm_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(750, 128);
            _RtfForm_Toolbars_Dock_Area_Top.ToolbarsManager = toolbarsManager;
            // 
            // _RtfForm_Toolbars_Dock_Area_Bottom
            // 
            _RtfForm_Toolbars_Dock_Area_Bottom.AccessibleRole = AccessibleRole.Grouping;
            _RtfForm_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.White;
            _RtfForm_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            _RtfForm_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            _RtfForm_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 423);
            _RtfForm_Toolbars_Dock_Area_Bottom.Name = "_RtfForm_Toolbars_Dock_Area_Bottom";
            _RtfForm_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(750, 0);
            _RtfForm_Toolbars_Dock_Area_Bottom.ToolbarsManager = toolbarsManager;
            // 
            // paddingPanel
            // 
            paddingPanel.Controls.Add(contentPanel);
            paddingPanel.Dock = DockStyle.Fill;
            paddingPanel.Location = new System.Drawing.Point(0, 128);
            paddingPanel.Margin = new System.Windows.Forms.Padding(0);
            paddingPanel.Name = "paddingPanel";
            paddingPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
            paddingPanel.Size = new System.Drawing.Size(550, 295);
            paddingPanel.TabIndex = 0;
            // 
            // helpBox
            // 
            helpBox.Dock = DockStyle.Right;
            helpBox.Location = new System.Drawing.Point(550, 128);
            helpBox.Margin = new System.Windows.Forms.Padding(0);
            helpBox.Name = "helpBox";
            helpBox.Size = new System.Drawing.Size(200, 295);
            helpBox.TabIndex = 1;
            // 
            // startTimer
            // 
            startTimer.Tick += new System.EventHandler(startTimer_Tick);
            // 
            // RtfForm
            // 
            CancelButton = cancelledButton;
            ClientSize = new System.Drawing.Size(750, 423);
            Controls.Add(paddingPanel);
            Controls.Add(helpBox);
            Controls.Add(_RtfForm_Toolbars_Dock_Area_Left);
            Controls.Add(_RtfForm_Toolbars_Dock_Area_Right);
            Controls.Add(_RtfForm_Toolbars_Dock_Area_Bottom);
            Controls.Add(_RtfForm_Toolbars_Dock_Area_Top);
            MinimumSize = new System.Drawing.Size(750, 450);
            Name = "RtfForm";
            Text = "Inhaltsverzeichnis";
            contentPanel.ResumeLayout(false);
            contentPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)wordProcessor).EndInit();
            ((System.ComponentModel.ISupportInitialize)toolbarsManager).EndInit();
            paddingPanel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
