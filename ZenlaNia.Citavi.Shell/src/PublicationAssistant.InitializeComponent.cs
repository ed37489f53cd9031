using Infragistics.Win;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    public partial class PublicationAssistant : ProjectShellForm, IUIElementDrawFilter
	{
		#region Windows Forms Designer generated code
		
		// Required by the Windows Form Designer
		[System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
        private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PublicationAssistant));
			Infragistics.Win.UltraWinTree.Override Override1 = new Infragistics.Win.UltraWinTree.Override();
			Infragistics.Win.UltraWinTree.Override Override2 = new Infragistics.Win.UltraWinTree.Override();
			Infragistics.Win.UltraWinTabControl.UltraTab UltraTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab UltraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinToolbars.OptionSet OptionSel_Arrangement = new Infragistics.Win.UltraWinToolbars.OptionSet("Arrangement");
			Infragistics.Win.UltraWinToolbars.OptionSet OptionSel_ViewStyle = new Infragistics.Win.UltraWinToolbars.OptionSet("ViewStyle");
			Infragistics.Win.UltraWinToolbars.OptionSet OptionSel_ColorScheme = new Infragistics.Win.UltraWinToolbars.OptionSet("ColorScheme");
			Infragistics.Win.UltraWinToolbars.UltraToolbar UltraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("MainMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool FileMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool ViewMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ViewMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool PlaceholderMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("PlaceholderMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool KnowledgeItemMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("KnowledgeItemMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool WindowMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("WindowMenu");
			Infragistics.Win.UltraWinToolbars.UltraToolbar UltraToolbar2 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Standard");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool PlaceholderInsertMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("PlaceholderInsertMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool KnowledgeItemInsertMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("KnowledgeItemInsertMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool ViewMiniaturize = new Infragistics.Win.UltraWinToolbars.ButtonTool("ViewMiniaturize");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewKeepWindowInForeground = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewKeepWindowInForeground", "");
			Infragistics.Win.UltraWinToolbars.TextBoxTool KnowledgeItemFilterText = new Infragistics.Win.UltraWinToolbars.TextBoxTool("KnowledgeItemFilterText");
			Infragistics.Win.UltraWinToolbars.ButtonTool KnowledgeItemClearFilter = new Infragistics.Win.UltraWinToolbars.ButtonTool("KnowledgeItemClearFilter");
			Infragistics.Win.UltraWinToolbars.TextBoxTool PlaceholderFilterText = new Infragistics.Win.UltraWinToolbars.TextBoxTool("PlaceholderFilterText");
			Infragistics.Win.UltraWinToolbars.ButtonTool PlaceholderClearFilter = new Infragistics.Win.UltraWinToolbars.ButtonTool("PlaceholderClearFilter");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool ViewMenu7 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ViewMenu");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewMenu_ArrangeByShortTitles = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ArrangeByShortTitles", "Arrangement");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewMenu_ArrangeByCoreStatement = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ArrangeByCoreStatement", "Arrangement");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewMenu_ArrangeByTitles = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ArrangeByTitles", "Arrangement");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewMenu_ArrangeByCategories = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ArrangeByCategories", "Arrangement");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewMenu_ArrangeByKeywords = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ArrangeByKeywords", "Arrangement");
			Infragistics.Win.UltraWinToolbars.ButtonTool ViewMenu_ViewMiniaturize = new Infragistics.Win.UltraWinToolbars.ButtonTool("ViewMiniaturize");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewMenu_ViewKeepWindowInForeground = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewKeepWindowInForeground", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewMenu_ViewPreviewPanel = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewPreviewPanel", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ArrangeByCategories = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ArrangeByCategories", "Arrangement");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ArrangeByShortTitles = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ArrangeByShortTitles", "Arrangement");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ArrangeByKeywords = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ArrangeByKeywords", "Arrangement");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ArrangeByTitles = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ArrangeByTitles", "Arrangement");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool FileMenu51 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool Close = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
			Infragistics.Win.UltraWinToolbars.ButtonTool PlaceholderInsert = new Infragistics.Win.UltraWinToolbars.ButtonTool("PlaceholderInsert");
			Infragistics.Win.UltraWinToolbars.ButtonTool Close1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewKeepWindowInForeground1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewKeepWindowInForeground", "");
			Infragistics.Win.Appearance Appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool PlaceholderMenu1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("PlaceholderMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool PlaceholderAssignCategories = new Infragistics.Win.UltraWinToolbars.ButtonTool("PlaceholderAssignCategories");
			Infragistics.Win.UltraWinToolbars.ButtonTool PlaceholderApplyKeywords = new Infragistics.Win.UltraWinToolbars.ButtonTool("PlaceholderApplyKeywords");
			Infragistics.Win.UltraWinToolbars.ButtonTool ShowReference = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowReference");
			Infragistics.Win.UltraWinToolbars.ButtonTool PlaceholderCopy = new Infragistics.Win.UltraWinToolbars.ButtonTool("PlaceholderCopy");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewPreviewPanel1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewPreviewPanel", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool PlaceholderInsertAsFootnote = new Infragistics.Win.UltraWinToolbars.ButtonTool("PlaceholderInsertAsFootnote");
			Infragistics.Win.Appearance Appearance = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.TextBoxTool PlaceholderFilterText1 = new Infragistics.Win.UltraWinToolbars.TextBoxTool("PlaceholderFilterText");
			Infragistics.Win.UltraWinToolbars.ButtonTool PlaceholderClearFilter1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PlaceholderClearFilter");
			Infragistics.Win.Appearance Appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ShowReference1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowReference");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool ReferenceNodeContextMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ReferenceNodeContextMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool PlaceholderCopy1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PlaceholderCopy");
			Infragistics.Win.UltraWinToolbars.ButtonTool PlaceholderInsert1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PlaceholderInsert");
			Infragistics.Win.UltraWinToolbars.ButtonTool PlaceholderInsertAsFootnote1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PlaceholderInsertAsFootnote");
			Infragistics.Win.UltraWinToolbars.ButtonTool PlaceholderAssignCategories1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PlaceholderAssignCategories");
			Infragistics.Win.UltraWinToolbars.ButtonTool PlaceholderApplyKeywords1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PlaceholderApplyKeywords");
			Infragistics.Win.UltraWinToolbars.ButtonTool ReferenceNodeContextMenu51 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowReference");
			Infragistics.Win.UltraWinToolbars.ButtonTool ReferenceNodeContextMenu_ViewMiniaturize = new Infragistics.Win.UltraWinToolbars.ButtonTool("ViewMiniaturize");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewKeepWindowInForeground2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewKeepWindowInForeground", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewPreviewPanel2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewPreviewPanel", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ReferenceNodeContextMenu_ArrangeByShortTitles = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ArrangeByShortTitles", "Arrangement");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ReferenceNodeContextMenu_ArrangeByTitles = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ArrangeByTitles", "Arrangement");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ReferenceNodeContextMenu_ArrangeByCategories = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ArrangeByCategories", "Arrangement");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ReferenceNodeContextMenu_ArrangeByKeywords = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ArrangeByKeywords", "Arrangement");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool StandardContextMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("StandardContextMenu");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewKeepWindowInForeground3 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewKeepWindowInForeground", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool ViewMiniaturize1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ViewMiniaturize");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewPreviewPanel3 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewPreviewPanel", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool StandardContextMenu_ArrangeByShortTitles = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ArrangeByShortTitles", "Arrangement");
			Infragistics.Win.UltraWinToolbars.StateButtonTool StandardContextMenu_ArrangeByCoreStatement = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ArrangeByCoreStatement", "Arrangement");
			Infragistics.Win.UltraWinToolbars.StateButtonTool StandardContextMenu_ArrangeByTitles = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ArrangeByTitles", "Arrangement");
			Infragistics.Win.UltraWinToolbars.StateButtonTool StandardContextMenu_ArrangeByCategories = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ArrangeByCategories", "Arrangement");
			Infragistics.Win.UltraWinToolbars.StateButtonTool StandardContextMenu_ArrangeByKeywords = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ArrangeByKeywords", "Arrangement");
			Infragistics.Win.UltraWinToolbars.ListTool WindowList = new Infragistics.Win.UltraWinToolbars.ListTool("WindowList");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool WindowMenu1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("WindowMenu");
			Infragistics.Win.UltraWinToolbars.ListTool WindowList1 = new Infragistics.Win.UltraWinToolbars.ListTool("WindowList");
			Infragistics.Win.UltraWinToolbars.ButtonTool Miniaturiseren = new Infragistics.Win.UltraWinToolbars.ButtonTool("ViewMiniaturize");
			Infragistics.Win.Appearance Appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool PlaceholderInsertMenu1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("PlaceholderInsertMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool PlaceholderInsert2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PlaceholderInsert");
			Infragistics.Win.UltraWinToolbars.ButtonTool PlaceholderInsertAsFootnote2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PlaceholderInsertAsFootnote");
			Infragistics.Win.UltraWinToolbars.ButtonTool ShowOptions = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowOptions");
			Infragistics.Win.UltraWinToolbars.ButtonTool PlaceholderAssignCategories2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PlaceholderAssignCategories");
			Infragistics.Win.UltraWinToolbars.ButtonTool PlaceholderApplyKeywords2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PlaceholderApplyKeywords");
			Infragistics.Win.UltraWinToolbars.ButtonTool ShowKnowledgeItem = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowKnowledgeItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool ShowQuotationReference = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowQuotationReference");
			Infragistics.Win.UltraWinToolbars.ButtonTool KnowledgeItemAssignCategories = new Infragistics.Win.UltraWinToolbars.ButtonTool("KnowledgeItemAssignCategories");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool KnowledgeItemMenu1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("KnowledgeItemMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool KnowledgeItemAssignCategories1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("KnowledgeItemAssignCategories");
			Infragistics.Win.UltraWinToolbars.ButtonTool KnowledgeItemAssignKeywords = new Infragistics.Win.UltraWinToolbars.ButtonTool("KnowledgeItemAssignKeywords");
			Infragistics.Win.UltraWinToolbars.ButtonTool KnowledgeItemMenu51 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowKnowledgeItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool ShowQuotationReference1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowQuotationReference");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ArrangeByCoreStatement = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ArrangeByCoreStatement", "Arrangement");
			Infragistics.Win.UltraWinToolbars.ButtonTool KnowledgeItemInsert = new Infragistics.Win.UltraWinToolbars.ButtonTool("KnowledgeItemInsert");
			Infragistics.Win.UltraWinToolbars.ButtonTool KnowledgeItemCopy = new Infragistics.Win.UltraWinToolbars.ButtonTool("KnowledgeItemCopy");
			Infragistics.Win.UltraWinToolbars.ButtonTool KnowledgeItemInsertAsFootnote = new Infragistics.Win.UltraWinToolbars.ButtonTool("KnowledgeItemInsertAsFootnote");
			Infragistics.Win.Appearance Appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool KnowledgeItemIncludeCoreStatement = new Infragistics.Win.UltraWinToolbars.StateButtonTool("KnowledgeItemIncludeCoreStatement", "");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool KnowledgeItemInsertMenu1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("KnowledgeItemInsertMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool KnowledgeItemInsert1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("KnowledgeItemInsert");
			Infragistics.Win.UltraWinToolbars.ButtonTool KnowledgeItemInsertAsFootnote1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("KnowledgeItemInsertAsFootnote");
			Infragistics.Win.UltraWinToolbars.StateButtonTool KnowledgeItemIncludeCoreStatement1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("KnowledgeItemIncludeCoreStatement", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool ShowOptions2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowOptions");
			Infragistics.Win.UltraWinToolbars.ButtonTool KnowledgeItemClearFilter1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("KnowledgeItemClearFilter");
			Infragistics.Win.Appearance Appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool KnowledgeItemPreviewContextMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ThoughtOrQuotationShootMenu");
			Infragistics.Win.UltraWinToolbars.TextBoxTool KnowledgeItemFilterText1 = new Infragistics.Win.UltraWinToolbars.TextBoxTool("KnowledgeItemFilterText");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool KnowledgeItemNodeContextMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("KnowledgeItemNodeContextMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool KnowledgeItemCopy1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("KnowledgeItemCopy");
			Infragistics.Win.UltraWinToolbars.ButtonTool KnowledgeItemInsert2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("KnowledgeItemInsert");
			Infragistics.Win.UltraWinToolbars.ButtonTool KnowledgeItemInsertAsFootnote2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("KnowledgeItemInsertAsFootnote");
			Infragistics.Win.UltraWinToolbars.ButtonTool KnowledgeItemAssignCategories2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("KnowledgeItemAssignCategories");
			Infragistics.Win.UltraWinToolbars.ButtonTool KnowledgeItemAssignKeywords2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("KnowledgeItemAssignKeywords");
			Infragistics.Win.UltraWinToolbars.ButtonTool KnowledgeItemMenu52 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowKnowledgeItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool ShowQuotationReference2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowQuotationReference");
			Infragistics.Win.UltraWinToolbars.ButtonTool KnowledgeItemNodeContextMenu_ViewMiniaturize = new Infragistics.Win.UltraWinToolbars.ButtonTool("ViewMiniaturize");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewKeepWindowInForeground4 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewKeepWindowInForeground", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewPreviewPanel4 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewPreviewPanel", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ArrangeByCoreStatement2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ArrangeByCoreStatement", "Arrangement");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ArrangeByTitles2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ArrangeByTitles", "Arrangement");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ArrangeByCategories2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ArrangeByCategories", "Arrangement");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ArrangeByKeywords2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ArrangeByKeywords", "Arrangement");
			Infragistics.Win.UltraWinToolbars.ButtonTool ShowOptions3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowOptions");
			Infragistics.Win.UltraWinToolbars.ButtonTool KnowledgeItemAssignKeywords1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("KnowledgeItemAssignKeywords");
			referenceTabPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			referenceSplitContainer = new System.Windows.Forms.SplitContainer();
			referenceTree = new ZenlaNia.Controls.Tree();
			referencePreviewEditor = new ZenlaNia.Controls.TextEditor();
			knowledgeTabPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			knowledgeSplitContainer = new System.Windows.Forms.SplitContainer();
			knowledgeTree = new ZenlaNia.Controls.Tree();
			knowledgePreviewEditor = new ZenlaNia.Controls.TextEditor();
			mainTabControl = new ZenlaNia.Controls.TabControl();
			sharedControlsPage = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
			redrawPanel = new System.Windows.Forms.Panel();
			paddingPanel = new System.Windows.Forms.Panel();
			_redrawPanel_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			toolbarsManager = new ZenlaNia.Controls.ToolbarsManager(components);
			_redrawPanel_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			_redrawPanel_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			_redrawPanel_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			filterTimer = new System.Windows.Forms.Timer(components);
			focusTimer = new System.Windows.Forms.Timer(components);
			referenceTabPageControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)referenceSplitContainer).BeginInit();
			referenceSplitContainer.Panel1.SuspendLayout();
			referenceSplitContainer.Panel2.SuspendLayout();
			referenceSplitContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)referenceTree).BeginInit();
			knowledgeTabPageControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)knowledgeSplitContainer).BeginInit();
			knowledgeSplitContainer.Panel1.SuspendLayout();
			knowledgeSplitContainer.Panel2.SuspendLayout();
			knowledgeSplitContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)knowledgeTree).BeginInit();
			((System.ComponentModel.ISupportInitialize)mainTabControl).BeginInit();
			mainTabControl.SuspendLayout();
			redrawPanel.SuspendLayout();
			paddingPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)toolbarsManager).BeginInit();
			SuspendLayout();
			//
			//referenceTabPageControl
			//
			this.referenceTabPageControl.Controls.Add(this.referenceSplitContainer);
			this.referenceTabPageControl.Location = new System.Drawing.Point(1, 28);
			this.referenceTabPageControl.Name = "referenceTabPageControl";
			this.referenceTabPageControl.Padding = new System.Windows.Forms.Padding(5);
			this.referenceTabPageControl.Size = new System.Drawing.Size(470, 336);
			//
			//referenceSplitContainer
			//
			this.referenceSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.referenceSplitContainer.Location = new System.Drawing.Point(5, 5);
			this.referenceSplitContainer.Name = "referenceSplitContainer";
			this.referenceSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
			//
			//referenceSplitContainer.Panel1
			//
			this.referenceSplitContainer.Panel1.Controls.Add(this.referenceTree);
			//
			//referenceSplitContainer.Panel2
			//
			this.referenceSplitContainer.Panel2.Controls.Add(this.referencePreviewEditor);
			this.referenceSplitContainer.Size = new System.Drawing.Size(460, 326);
			this.referenceSplitContainer.SplitterDistance = 186;
			this.referenceSplitContainer.SplitterWidth = 6;
			this.referenceSplitContainer.TabIndex = 1;
			//
			//referenceTree
			//
			this.referenceTree.AllowDrop = true;
			this.referenceTree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.referenceTree.ExpansionIndicatorImageCollapsed = Properties.Resources.TriangleClosed;
			this.referenceTree.ExpansionIndicatorImageCollapsedHotTracked = Properties.Resources.TriangleClosedHover;
			this.referenceTree.ExpansionIndicatorImageExpanded = Properties.Resources.TriangleOpen;
			this.referenceTree.ExpansionIndicatorImageExpandedHotTracked = Properties.Resources.TriangleOpenHover;
			this.referenceTree.ExpansionIndicatorSize = new System.Drawing.Size(16, 16);
			this.referenceTree.HideSelection = false;
			this.referenceTree.Location = new System.Drawing.Point(0, 0);
			this.referenceTree.Name = "referenceTree";
			Override1.SelectionType = Infragistics.Win.UltraWinTree.SelectType.Single;
			Override1.Sort = Infragistics.Win.UltraWinTree.SortType.None;
			this.referenceTree.Override = Override1;
			this.referenceTree.ScrollBounds = Infragistics.Win.UltraWinTree.ScrollBounds.ScrollToFill;
			this.referenceTree.SettingsKey = "PublicationAssistantForm.referenceTree";
			this.referenceTree.Size = new System.Drawing.Size(460, 186);
			this.referenceTree.TabIndex = 0;
			this.referenceTree.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(referenceTree_AfterSelect);
			this.referenceTree.KeyDown += new System.Windows.Forms.KeyEventHandler(referenceTree_KeyDown);
			this.referenceTree.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(referenceTree_MouseDoubleClick);
			this.referenceTree.MouseUp += new System.Windows.Forms.MouseEventHandler(referenceTree_MouseUp);
			//
			//referencePreviewEditor
			//
			this.referencePreviewEditor.AllowCut = false;
			this.referencePreviewEditor.AllowPaste = false;
			this.referencePreviewEditor.AllowZoom = false;
			this.referencePreviewEditor.Dock = System.Windows.Forms.DockStyle.Fill;
			this.referencePreviewEditor.Location = new System.Drawing.Point(0, 0);
			this.referencePreviewEditor.Multiline = true;
			this.referencePreviewEditor.Name = "referencePreviewEditor";
			this.referencePreviewEditor.ReadOnly = true;
			this.referencePreviewEditor.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
			this.referencePreviewEditor.Size = new System.Drawing.Size(460, 134);
			this.referencePreviewEditor.TabIndex = 0;
			//
			//knowledgeTabPageControl
			//
			this.knowledgeTabPageControl.Controls.Add(this.knowledgeSplitContainer);
			this.knowledgeTabPageControl.Location = new System.Drawing.Point(-10000, -10000);
			this.knowledgeTabPageControl.Name = "knowledgeTabPageControl";
			this.knowledgeTabPageControl.Padding = new System.Windows.Forms.Padding(5);
			this.knowledgeTabPageControl.Size = new System.Drawing.Size(470, 336);
			//
			//knowledgeSplitContainer
			//
			this.knowledgeSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.knowledgeSplitContainer.Location = new System.Drawing.Point(5, 5);
			this.knowledgeSplitContainer.Name = "knowledgeSplitContainer";
			this.knowledgeSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
			//
			//knowledgeSplitContainer.Panel1
			//
			this.knowledgeSplitContainer.Panel1.Controls.Add(this.knowledgeTree);
			//
			//knowledgeSplitContainer.Panel2
			//
			this.knowledgeSplitContainer.Panel2.Controls.Add(this.knowledgePreviewEditor);
			this.knowledgeSplitContainer.Size = new System.Drawing.Size(460, 326);
			this.knowledgeSplitContainer.SplitterDistance = 203;
			this.knowledgeSplitContainer.SplitterWidth = 6;
			this.knowledgeSplitContainer.TabIndex = 2;
			//
			//knowledgeTree
			//
			this.knowledgeTree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.knowledgeTree.ExpansionIndicatorImageCollapsed = Properties.Resources.TriangleClosed;
			this.knowledgeTree.ExpansionIndicatorImageCollapsedHotTracked = Properties.Resources.TriangleClosedHover;
			this.knowledgeTree.ExpansionIndicatorImageExpanded = Properties.Resources.TriangleOpen;
			this.knowledgeTree.ExpansionIndicatorImageExpandedHotTracked = Properties.Resources.TriangleOpenHover;
			this.knowledgeTree.ExpansionIndicatorSize = new System.Drawing.Size(16, 16);
			this.knowledgeTree.HideSelection = false;
			this.knowledgeTree.Location = new System.Drawing.Point(0, 0);
			this.knowledgeTree.Name = "knowledgeTree";
			Override2.SelectionType = Infragistics.Win.UltraWinTree.SelectType.Single;
			this.knowledgeTree.Override = Override2;
			this.knowledgeTree.ScrollBounds = Infragistics.Win.UltraWinTree.ScrollBounds.ScrollToFill;
			this.knowledgeTree.SettingsKey = "PublicationAssistantForm.knowledgeTree";
			this.knowledgeTree.Size = new System.Drawing.Size(460, 203);
			this.knowledgeTree.TabIndex = 0;
			this.knowledgeTree.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(knowledgeTree_AfterSelect);
			this.knowledgeTree.KeyUp += new System.Windows.Forms.KeyEventHandler(knowledgeTree_KeyUp);
			this.knowledgeTree.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(knowledgeTree_MouseDoubleClick);
			this.knowledgeTree.MouseUp += new System.Windows.Forms.MouseEventHandler(knowledgeTree_MouseUp);
			//
			//knowledgePreviewEditor
			//
			this.knowledgePreviewEditor.AllowCut = false;
			this.knowledgePreviewEditor.AllowPaste = false;
			this.knowledgePreviewEditor.Dock = System.Windows.Forms.DockStyle.Fill;
			this.knowledgePreviewEditor.Location = new System.Drawing.Point(0, 0);
			this.knowledgePreviewEditor.Multiline = true;
			this.knowledgePreviewEditor.Name = "knowledgePreviewEditor";
			this.knowledgePreviewEditor.ReadOnly = true;
			this.knowledgePreviewEditor.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
			this.knowledgePreviewEditor.Size = new System.Drawing.Size(460, 117);
			this.knowledgePreviewEditor.TabIndex = 0;
			//
			//mainTabControl
			//
			this.mainTabControl.AllowDrop = true;
			this.mainTabControl.Controls.Add(this.sharedControlsPage);
			this.mainTabControl.Controls.Add(this.referenceTabPageControl);
			this.mainTabControl.Controls.Add(this.knowledgeTabPageControl);
			this.mainTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainTabControl.InterRowSpacing = new Infragistics.Win.DefaultableInteger(0);
			this.mainTabControl.InterTabSpacing = new Infragistics.Win.DefaultableInteger(0);
			this.mainTabControl.Location = new System.Drawing.Point(10, 10);
			this.mainTabControl.Name = "mainTabControl";
			this.mainTabControl.SharedControlsPage = this.sharedControlsPage;
			this.mainTabControl.ShowTabListButton = Infragistics.Win.DefaultableBoolean.False;
			this.mainTabControl.Size = new System.Drawing.Size(472, 365);
			this.mainTabControl.SpaceAfterTabs = new Infragistics.Win.DefaultableInteger(0);
			this.mainTabControl.SpaceBeforeTabs = new Infragistics.Win.DefaultableInteger(0);
			this.mainTabControl.TabIndex = 0;
			UltraTab.Key = "References";
			UltraTab.TabPage = this.referenceTabPageControl;
			UltraTab.Text = "Titel";
			UltraTab2.Key = "Knowledge";
			UltraTab2.TabPage = this.knowledgeTabPageControl;
			UltraTab2.Text = "Wissen";
			this.mainTabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {UltraTab, UltraTab2});
			this.mainTabControl.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(mainTabControl_SelectedTabChanged);
			//
			//sharedControlsPage
			//
			this.sharedControlsPage.Location = new System.Drawing.Point(-10000, -10000);
			this.sharedControlsPage.Name = "sharedControlsPage";
			this.sharedControlsPage.Size = new System.Drawing.Size(470, 336);
			//
			//redrawPanel
			//
			this.redrawPanel.Controls.Add(this.paddingPanel);
			this.redrawPanel.Controls.Add(this._redrawPanel_Toolbars_Dock_Area_Left);
			this.redrawPanel.Controls.Add(this._redrawPanel_Toolbars_Dock_Area_Right);
			this.redrawPanel.Controls.Add(this._redrawPanel_Toolbars_Dock_Area_Bottom);
			this.redrawPanel.Controls.Add(this._redrawPanel_Toolbars_Dock_Area_Top);
			this.redrawPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.redrawPanel.Location = new System.Drawing.Point(0, 0);
			this.redrawPanel.Name = "redrawPanel";
			this.redrawPanel.Size = new System.Drawing.Size(492, 524);
			this.redrawPanel.TabIndex = 5;
			//
			//paddingPanel
			//
			this.paddingPanel.Controls.Add(this.mainTabControl);
			this.paddingPanel.Cursor = System.Windows.Forms.Cursors.Default;
			this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.paddingPanel.Location = new System.Drawing.Point(0, 139);
			this.paddingPanel.Name = "paddingPanel";
			this.paddingPanel.Padding = new System.Windows.Forms.Padding(10);
			this.paddingPanel.Size = new System.Drawing.Size(492, 385);
			this.paddingPanel.TabIndex = 0;
			//
			//_redrawPanel_Toolbars_Dock_Area_Left
			//
			this._redrawPanel_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._redrawPanel_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.White;
			this._redrawPanel_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._redrawPanel_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._redrawPanel_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 139);
			this._redrawPanel_Toolbars_Dock_Area_Left.Name = "_redrawPanel_Toolbars_Dock_Area_Left";
			this._redrawPanel_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 385);
			this._redrawPanel_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolbarsManager;
			//
			//toolbarsManager
			//
			this.toolbarsManager.DesignerFlags = 1;
			this.toolbarsManager.DockWithinContainer = this.redrawPanel;
			OptionSel_Arrangement.AllowAllUp = false;
			OptionSel_ViewStyle.AllowAllUp = false;
			OptionSel_ColorScheme.AllowAllUp = false;
			this.toolbarsManager.OptionSets.Add(OptionSel_Arrangement);
			this.toolbarsManager.OptionSets.Add(OptionSel_ViewStyle);
			this.toolbarsManager.OptionSets.Add(OptionSel_ColorScheme);
			this.toolbarsManager.ShowFullMenusDelay = 500;
			UltraToolbar1.DockedColumn = 0;
			UltraToolbar1.DockedRow = 0;
			UltraToolbar1.IsMainMenuBar = true;
			UltraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {FileMenu, ViewMenu, PlaceholderMenu, KnowledgeItemMenu, WindowMenu});
			UltraToolbar1.Text = "Menu";
			UltraToolbar2.DockedColumn = 0;
			UltraToolbar2.DockedRow = 1;
			ViewMiniaturize.InstanceProps.IsFirstInGroup = true;
			KnowledgeItemFilterText.InstanceProps.IsFirstInGroup = true;
			KnowledgeItemFilterText.InstanceProps.Width = 86;
			PlaceholderFilterText.InstanceProps.IsFirstInGroup = true;
			PlaceholderFilterText.InstanceProps.Width = 90;
			UltraToolbar2.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {PlaceholderInsertMenu, KnowledgeItemInsertMenu, ViewMiniaturize, ViewKeepWindowInForeground, KnowledgeItemFilterText, KnowledgeItemClearFilter, PlaceholderFilterText, PlaceholderClearFilter});
			UltraToolbar2.Text = "Standard";
			this.toolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {UltraToolbar1, UltraToolbar2});
			ViewMenu7.SharedPropsInternal.Caption = "ViewMenu";
			ViewMenu_ArrangeByShortTitles.InstanceProps.IsFirstInGroup = true;
			ViewMenu_ArrangeByShortTitles.InstanceProps.RecentlyUsed = false;
			ViewMenu_ArrangeByShortTitles.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			ViewMenu_ArrangeByCoreStatement.Checked = true;
			ViewMenu_ArrangeByCoreStatement.InstanceProps.RecentlyUsed = false;
			ViewMenu_ArrangeByCoreStatement.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			ViewMenu_ArrangeByTitles.InstanceProps.RecentlyUsed = false;
			ViewMenu_ArrangeByTitles.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			ViewMenu_ArrangeByCategories.InstanceProps.RecentlyUsed = false;
			ViewMenu_ArrangeByCategories.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			ViewMenu_ArrangeByKeywords.InstanceProps.RecentlyUsed = false;
			ViewMenu_ArrangeByKeywords.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			ViewMenu_ViewMiniaturize.InstanceProps.IsFirstInGroup = true;
			ViewMenu_ViewPreviewPanel.Checked = true;
			ViewMenu_ViewPreviewPanel.InstanceProps.IsFirstInGroup = true;
			ViewMenu_ViewPreviewPanel.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			ViewMenu7.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {ViewMenu_ArrangeByShortTitles, ViewMenu_ArrangeByCoreStatement, ViewMenu_ArrangeByTitles, ViewMenu_ArrangeByCategories, ViewMenu_ArrangeByKeywords, ViewMenu_ViewMiniaturize, ViewMenu_ViewKeepWindowInForeground, ViewMenu_ViewPreviewPanel});
			ArrangeByCategories.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			ArrangeByCategories.OptionSetKey = "Arrangement";
			ArrangeByCategories.SharedPropsInternal.Caption = "ArrangeByCategories";
			ArrangeByShortTitles.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			ArrangeByShortTitles.OptionSetKey = "Arrangement";
			ArrangeByShortTitles.SharedPropsInternal.Caption = "ArrangeByShortTitles";
			ArrangeByKeywords.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			ArrangeByKeywords.OptionSetKey = "Arrangement";
			ArrangeByKeywords.SharedPropsInternal.Caption = "ArrangeByKeywords";
			ArrangeByTitles.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			ArrangeByTitles.OptionSetKey = "Arrangement";
			ArrangeByTitles.SharedPropsInternal.Caption = "ArrangeByTitles";
			FileMenu51.SharedPropsInternal.Caption = "FileMenu";
			Close.InstanceProps.IsFirstInGroup = true;
			FileMenu51.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {Close});
			PlaceholderInsert.SharedPropsInternal.Caption = "PlaceholderInsert";
			PlaceholderInsert.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlW;
			Close1.SharedPropsInternal.Caption = "Close";
			Appearance3.Image = Properties.Resources.WindowInForegroundTrue;
			ViewKeepWindowInForeground1.SharedPropsInternal.AppearancesSmall.Appearance = Appearance3;
			ViewKeepWindowInForeground1.SharedPropsInternal.Caption = "ViewKeepWindowInForeground";
			ViewKeepWindowInForeground1.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
			ViewKeepWindowInForeground1.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlT;
			PlaceholderMenu1.SharedPropsInternal.Caption = "PlaceholderMenu";
			PlaceholderAssignCategories.InstanceProps.IsFirstInGroup = true;
			ShowReference.InstanceProps.IsFirstInGroup = true;
			PlaceholderMenu1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {PlaceholderAssignCategories, PlaceholderApplyKeywords, ShowReference});
			PlaceholderCopy.SharedPropsInternal.Caption = "PlaceholderCopy";
			PlaceholderCopy.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
			PlaceholderCopy.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			ViewPreviewPanel1.Checked = true;
			ViewPreviewPanel1.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			ViewPreviewPanel1.SharedPropsInternal.Caption = "ViewPreviewPanel";
			Appearance.Image = Properties.Resources.InsertFootnote;
			PlaceholderInsertAsFootnote.SharedPropsInternal.AppearancesSmall.Appearance = Appearance;
			PlaceholderInsertAsFootnote.SharedPropsInternal.Caption = "PlaceholderInsertAsFootnote";
			PlaceholderInsertAsFootnote.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftW;
			PlaceholderFilterText1.SharedPropsInternal.Caption = "PlaceholderFilterText";
			PlaceholderFilterText1.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
			PlaceholderFilterText1.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlE;
			PlaceholderFilterText1.SharedPropsInternal.Spring = true;
			Appearance4.Image = Properties.Resources.ClearFilter;
			PlaceholderClearFilter1.SharedPropsInternal.AppearancesSmall.Appearance = Appearance4;
			PlaceholderClearFilter1.SharedPropsInternal.Caption = "PlaceholderClearFilter";
			PlaceholderClearFilter1.SharedPropsInternal.Visible = false;
			ShowReference1.SharedPropsInternal.Caption = "ShowReference";
			ShowReference1.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.Ctrl1;
			ReferenceNodeContextMenu.SharedPropsInternal.Caption = "ReferenceNodeContextMenu";
			PlaceholderAssignCategories1.InstanceProps.IsFirstInGroup = true;
			ReferenceNodeContextMenu_ViewMiniaturize.InstanceProps.IsFirstInGroup = true;
			ViewPreviewPanel2.Checked = true;
			ViewPreviewPanel2.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			ReferenceNodeContextMenu_ArrangeByShortTitles.InstanceProps.IsFirstInGroup = true;
			ReferenceNodeContextMenu_ArrangeByShortTitles.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			ReferenceNodeContextMenu_ArrangeByTitles.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			ReferenceNodeContextMenu_ArrangeByCategories.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			ReferenceNodeContextMenu_ArrangeByKeywords.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			ReferenceNodeContextMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {PlaceholderCopy1, PlaceholderInsert1, PlaceholderInsertAsFootnote1, PlaceholderAssignCategories1, PlaceholderApplyKeywords1, ReferenceNodeContextMenu51, ReferenceNodeContextMenu_ViewMiniaturize, ViewKeepWindowInForeground2, ViewPreviewPanel2, ReferenceNodeContextMenu_ArrangeByShortTitles, ReferenceNodeContextMenu_ArrangeByTitles, ReferenceNodeContextMenu_ArrangeByCategories, ReferenceNodeContextMenu_ArrangeByKeywords});
			StandardContextMenu.SharedPropsInternal.Caption = "StandardContextMenu";
			ViewPreviewPanel3.Checked = true;
			ViewPreviewPanel3.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			StandardContextMenu_ArrangeByShortTitles.InstanceProps.IsFirstInGroup = true;
			StandardContextMenu_ArrangeByShortTitles.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			StandardContextMenu_ArrangeByCoreStatement.Checked = true;
			StandardContextMenu_ArrangeByCoreStatement.InstanceProps.IsFirstInGroup = true;
			StandardContextMenu_ArrangeByCoreStatement.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			StandardContextMenu_ArrangeByTitles.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			StandardContextMenu_ArrangeByCategories.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			StandardContextMenu_ArrangeByKeywords.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			StandardContextMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {ViewKeepWindowInForeground3, ViewMiniaturize1, ViewPreviewPanel3, StandardContextMenu_ArrangeByShortTitles, StandardContextMenu_ArrangeByCoreStatement, StandardContextMenu_ArrangeByTitles, StandardContextMenu_ArrangeByCategories, StandardContextMenu_ArrangeByKeywords});
			WindowList.SharedPropsInternal.Caption = "WindowList";
			WindowMenu1.SharedPropsInternal.Caption = "WindowMenu";
			WindowMenu1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {WindowList1});
			Appearance5.Image = Properties.Resources.ViewMinimize;
			Miniaturiseren.SharedPropsInternal.AppearancesSmall.Appearance = Appearance5;
			Miniaturiseren.SharedPropsInternal.Caption = "ViewMiniaturize";
			Miniaturiseren.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
			Miniaturiseren.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlM;
			PlaceholderInsertMenu1.SharedPropsInternal.Caption = "PlaceholderInsertMenu";
			PlaceholderInsertMenu1.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
			ShowOptions.InstanceProps.IsFirstInGroup = true;
			PlaceholderInsertMenu1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {PlaceholderInsert2, PlaceholderInsertAsFootnote2, ShowOptions});
			PlaceholderAssignCategories2.SharedPropsInternal.Caption = "PlaceholderAssignCategories";
			PlaceholderApplyKeywords2.SharedPropsInternal.Caption = "PlaceholderApplyKeywords";
			ShowKnowledgeItem.SharedPropsInternal.Caption = "ShowKnowledgeItem";
			ShowKnowledgeItem.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.Ctrl2;
			ShowQuotationReference.SharedPropsInternal.Caption = "ShowQuotationReference";
			ShowQuotationReference.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.Ctrl1;
			KnowledgeItemAssignCategories.SharedPropsInternal.Caption = "KnowledgeItemAssignCategories";
			KnowledgeItemMenu1.SharedPropsInternal.Caption = "KnowledgeItemMenu";
			KnowledgeItemAssignCategories1.InstanceProps.IsFirstInGroup = true;
			KnowledgeItemMenu51.InstanceProps.IsFirstInGroup = true;
			KnowledgeItemMenu1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {KnowledgeItemAssignCategories1, KnowledgeItemAssignKeywords, KnowledgeItemMenu51, ShowQuotationReference1});
			ArrangeByCoreStatement.Checked = true;
			ArrangeByCoreStatement.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			ArrangeByCoreStatement.OptionSetKey = "Arrangement";
			ArrangeByCoreStatement.SharedPropsInternal.Caption = "ArrangeByCoreStatement";
			KnowledgeItemInsert.SharedPropsInternal.Caption = "KnowledgeItemInsert";
			KnowledgeItemInsert.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlW;
			KnowledgeItemCopy.SharedPropsInternal.Caption = "KnowledgeItemCopy";
			KnowledgeItemCopy.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			Appearance6.Image = Properties.Resources.InsertFootnote;
			KnowledgeItemInsertAsFootnote.SharedPropsInternal.AppearancesSmall.Appearance = Appearance6;
			KnowledgeItemInsertAsFootnote.SharedPropsInternal.Caption = "KnowledgeItemInsertAsFootnote";
			KnowledgeItemInsertAsFootnote.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftW;
			KnowledgeItemIncludeCoreStatement.SharedPropsInternal.Caption = "KnowledgeItemIncludeCoreStatement";
			KnowledgeItemInsertMenu1.SharedPropsInternal.Caption = "KnowledgeItemInsertMenu";
			KnowledgeItemInsertMenu1.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
			KnowledgeItemIncludeCoreStatement1.InstanceProps.IsFirstInGroup = true;
			ShowOptions2.InstanceProps.IsFirstInGroup = true;
			KnowledgeItemInsertMenu1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {KnowledgeItemInsert1, KnowledgeItemInsertAsFootnote1, KnowledgeItemIncludeCoreStatement1, ShowOptions2});
			Appearance7.Image = Properties.Resources.ClearFilter;
			KnowledgeItemClearFilter1.SharedPropsInternal.AppearancesSmall.Appearance = Appearance7;
			KnowledgeItemClearFilter1.SharedPropsInternal.Caption = "KnowledgeItemClearFilter";
			KnowledgeItemClearFilter1.SharedPropsInternal.Visible = false;
			KnowledgeItemPreviewContextMenu.SharedPropsInternal.Caption = "ThoughtOrQuotationShootMenu";
			KnowledgeItemPreviewContextMenu.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
			KnowledgeItemFilterText1.SharedPropsInternal.Caption = "KnowledgeItemFilterText";
			KnowledgeItemFilterText1.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
			KnowledgeItemFilterText1.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlE;
			KnowledgeItemFilterText1.SharedPropsInternal.Spring = true;
			KnowledgeItemNodeContextMenu.SharedPropsInternal.Caption = "KnowledgeItemNodeContextMenu";
			KnowledgeItemAssignCategories2.InstanceProps.IsFirstInGroup = true;
			KnowledgeItemNodeContextMenu_ViewMiniaturize.InstanceProps.IsFirstInGroup = true;
			ViewPreviewPanel4.Checked = true;
			ViewPreviewPanel4.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			ArrangeByCoreStatement2.Checked = true;
			ArrangeByCoreStatement2.InstanceProps.IsFirstInGroup = true;
			ArrangeByCoreStatement2.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			ArrangeByTitles2.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			ArrangeByCategories2.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			ArrangeByKeywords2.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			KnowledgeItemNodeContextMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {KnowledgeItemCopy1, KnowledgeItemInsert2, KnowledgeItemInsertAsFootnote2, KnowledgeItemAssignCategories2, KnowledgeItemAssignKeywords2, KnowledgeItemMenu52, ShowQuotationReference2, KnowledgeItemNodeContextMenu_ViewMiniaturize, ViewKeepWindowInForeground4, ViewPreviewPanel4, ArrangeByCoreStatement2, ArrangeByTitles2, ArrangeByCategories2, ArrangeByKeywords2});
			ShowOptions3.SharedPropsInternal.Caption = "ShowOptions";
			KnowledgeItemAssignKeywords1.SharedPropsInternal.Caption = "KnowledgeItemAssignKeywords";
			toolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {ViewMenu7, ArrangeByCategories, ArrangeByShortTitles, ArrangeByKeywords, ArrangeByTitles, FileMenu51, PlaceholderInsert, Close1, ViewKeepWindowInForeground1, PlaceholderMenu1, PlaceholderCopy, ViewPreviewPanel1, PlaceholderInsertAsFootnote, PlaceholderFilterText1, PlaceholderClearFilter1, ShowReference1, ReferenceNodeContextMenu, StandardContextMenu, WindowList, WindowMenu1, Miniaturiseren, PlaceholderInsertMenu1, PlaceholderAssignCategories2, PlaceholderApplyKeywords2, ShowKnowledgeItem, ShowQuotationReference, KnowledgeItemAssignCategories, KnowledgeItemMenu1, ArrangeByCoreStatement, KnowledgeItemInsert, KnowledgeItemCopy, KnowledgeItemInsertAsFootnote, KnowledgeItemIncludeCoreStatement, KnowledgeItemInsertMenu1, KnowledgeItemClearFilter1, KnowledgeItemPreviewContextMenu, KnowledgeItemFilterText1, KnowledgeItemNodeContextMenu, ShowOptions3, KnowledgeItemAssignKeywords1});
			this.toolbarsManager.ToolKeyUp += new Infragistics.Win.UltraWinToolbars.ToolKeyEventHandler(toolbarsManager_ToolKeyUp);
			//
			//_redrawPanel_Toolbars_Dock_Area_Right
			//
			this._redrawPanel_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._redrawPanel_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.White;
			this._redrawPanel_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._redrawPanel_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._redrawPanel_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(492, 139);
			this._redrawPanel_Toolbars_Dock_Area_Right.Name = "_redrawPanel_Toolbars_Dock_Area_Right";
			this._redrawPanel_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 385);
			this._redrawPanel_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolbarsManager;
			//
			//_redrawPanel_Toolbars_Dock_Area_Bottom
			//
			this._redrawPanel_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._redrawPanel_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.White;
			this._redrawPanel_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._redrawPanel_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._redrawPanel_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 524);
			this._redrawPanel_Toolbars_Dock_Area_Bottom.Name = "_redrawPanel_Toolbars_Dock_Area_Bottom";
			this._redrawPanel_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(492, 0);
			this._redrawPanel_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolbarsManager;
			//
			//_redrawPanel_Toolbars_Dock_Area_Top
			//
			this._redrawPanel_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._redrawPanel_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.White;
			this._redrawPanel_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._redrawPanel_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._redrawPanel_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._redrawPanel_Toolbars_Dock_Area_Top.Name = "_redrawPanel_Toolbars_Dock_Area_Top";
			this._redrawPanel_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(492, 139);
			this._redrawPanel_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolbarsManager;
			//
			//filterTimer
			//
			this.filterTimer.Interval = 500;
			this.filterTimer.Tick += new System.EventHandler(filterTimer_Tick);
			//
			//focusTimer
			//
			this.focusTimer.Tick += new System.EventHandler(focusTimer_Tick);
			//
			//PublicationAssistant
			//
			this.ClientSize = new System.Drawing.Size(492, 524);
			this.Controls.Add(this.redrawPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.MinimumSize = new System.Drawing.Size(500, 550);
			this.Name = "PublicationAssistant";
			this.Text = "PublicationAssistant";
			this.Resize += new System.EventHandler(PublicationAssistant_Resize);
			this.referenceTabPageControl.ResumeLayout(false);
			this.referenceSplitContainer.Panel1.ResumeLayout(false);
			this.referenceSplitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)referenceSplitContainer).EndInit();
			this.referenceSplitContainer.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)referenceTree).EndInit();
			this.knowledgeTabPageControl.ResumeLayout(false);
			this.knowledgeSplitContainer.Panel1.ResumeLayout(false);
			this.knowledgeSplitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)knowledgeSplitContainer).EndInit();
			this.knowledgeSplitContainer.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)knowledgeTree).EndInit();
			((System.ComponentModel.ISupportInitialize)mainTabControl).EndInit();
			this.mainTabControl.ResumeLayout(false);
			this.redrawPanel.ResumeLayout(false);
			this.paddingPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)toolbarsManager).EndInit();
			ResumeLayout(false);
			
		}
		
		#endregion
	}
}
