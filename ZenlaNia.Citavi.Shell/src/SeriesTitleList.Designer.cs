using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
    partial class SeriesTitleList
    {
		#region Windows Form Designer generated code

		/// <summary>
		/// Required Method for Designer Support - do not modify
		/// the contents of this Method with the code editor.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Windows Forms Designer", "2010")]
		private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.UltraWinToolbars.UltraToolbar _SeriesTitleList_Toolbars_Dock_Area_Left_Toolbar = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Menu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool FileMenu_Tools_AllTool = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool EditMenu_Tools_AllTool = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("EditMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool SeriesTitlesMenu_Tools_AllTool = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SeriesTitlesMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool WindowMenu_Tools_AllTool = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("WindowMenu");
			Infragistics.Win.UltraWinToolbars.UltraToolbar _SeriesTitleList_Toolbars_Dock_Area_Left_Toolbar_1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Standard");
			Infragistics.Win.UltraWinToolbars.ButtonTool New_Toolbar4Tool = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
			Infragistics.Win.UltraWinToolbars.ButtonTool EditItem_Toolbar4Tool = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool Merge_Toolbar4Tool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Merge");
			Infragistics.Win.UltraWinToolbars.ButtonTool Delete_Toolbar4Tool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
			Infragistics.Win.UltraWinToolbars.ButtonTool ExpandAll_Toolbar4Tool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExpandAll");
			Infragistics.Win.UltraWinToolbars.ButtonTool CollapseAll_Toolbar4Tool = new Infragistics.Win.UltraWinToolbars.ButtonTool("CollapseAll");
			Infragistics.Win.UltraWinToolbars.ControlContainerTool ControlContainerTool1 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("GoTo");
			Infragistics.Win.UltraWinToolbars.ButtonTool Delete_Tool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
			Infragistics.Win.Appearance Delete_Tool_SmallImage = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool ContextMenu_Tool = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ContextMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool EditItem_Tool = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool New_Tool = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
			Infragistics.Win.UltraWinToolbars.ButtonTool ImportFromGarvetroProject_Tool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ImportFromGarvetroProject");
			Infragistics.Win.UltraWinToolbars.ButtonTool SelectUnused_Tool = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectUnused");
			Infragistics.Win.UltraWinToolbars.ButtonTool Merge_Tool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Merge");
			Infragistics.Win.UltraWinToolbars.ButtonTool Delete_Tool_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
			Infragistics.Win.UltraWinToolbars.ButtonTool Copy_Tool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool FileMenu_Tool = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool SaveAs_Tool = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveAs");
			Infragistics.Win.UltraWinToolbars.ButtonTool Print_Tool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
			Infragistics.Win.UltraWinToolbars.ButtonTool Close_Tool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool EditMenu_Tool = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("EditMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool Cut_Tool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
			Infragistics.Win.UltraWinToolbars.ButtonTool Copy_Tool_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.UltraWinToolbars.ButtonTool CopyWithOptions_Tool = new Infragistics.Win.UltraWinToolbars.ButtonTool("CopyWithOptions");
			Infragistics.Win.UltraWinToolbars.ButtonTool Paste_Tool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
			Infragistics.Win.UltraWinToolbars.ButtonTool SelectAll_Tool = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectAll");
			Infragistics.Win.UltraWinToolbars.ButtonTool SelectUnused_Tool_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectUnused");
			Infragistics.Win.UltraWinToolbars.ButtonTool SelectUnused_Tool_2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectUnused");
			Infragistics.Win.UltraWinToolbars.ButtonTool SelectAll_Tool_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectAll");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool WindowMenu_Tool = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("WindowMenu");
			Infragistics.Win.UltraWinToolbars.ListTool WindowList_Tool = new Infragistics.Win.UltraWinToolbars.ListTool("WindowList");
			Infragistics.Win.UltraWinToolbars.ListTool WindowList_Tools_AllTool = new Infragistics.Win.UltraWinToolbars.ListTool("WindowList");
			Infragistics.Win.UltraWinToolbars.ButtonTool New_Tools_AllTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
			Infragistics.Win.Appearance New_Tools_AllTool_SmallImage = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool SeriesTitlesMenu_Tool = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SeriesTitlesMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool New_Tool_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
			Infragistics.Win.UltraWinToolbars.ButtonTool Merge_Tool_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Merge");
			Infragistics.Win.UltraWinToolbars.ButtonTool ImportFromGarvetroProject_Tool_2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ImportFromGarvetroProject");
			Infragistics.Win.UltraWinToolbars.ButtonTool Search_Tool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Search");
			Infragistics.Win.UltraWinToolbars.ButtonTool ApplyRelatedReferencesAsSelection_Tool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ApplyRelatedReferencesAsSelection");
			Infragistics.Win.UltraWinToolbars.ButtonTool Delete_Tool_2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
			Infragistics.Win.UltraWinToolbars.ButtonTool Merge_Tool_2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Merge");
			Infragistics.Win.Appearance Merge_Tool_2_SmallImage = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool Print_Tool_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
			Infragistics.Win.Appearance Print_Tool_1_SmallImage = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool Copy_Tool_2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.Appearance Copy_Tool_2_SmallImage = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool Close_Tool_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
			Infragistics.Win.UltraWinToolbars.ButtonTool ImportFromGarvetroProject_Tools_AllTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ImportFromGarvetroProject");
			Infragistics.Win.UltraWinToolbars.ButtonTool Paste_Tool_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
			Infragistics.Win.UltraWinToolbars.ButtonTool Search_Tool_1_AllTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Search");
			Infragistics.Win.Appearance Search_Tool_1_AllTool_SmallImage = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool EditItem_Toolbar3Tool = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditItem");
			Infragistics.Win.Appearance EditItem_Toolbar3Tool_SmallImage = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool SaveAs_Toolbar3Tool = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveAs");
			Infragistics.Win.UltraWinToolbars.ButtonTool CopyWithOptions_Toolbar3Tool = new Infragistics.Win.UltraWinToolbars.ButtonTool("CopyWithOptions");
			Infragistics.Win.UltraWinToolbars.ControlContainerTool GoTo_Tool = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("GoTo");
			Infragistics.Win.UltraWinToolbars.ButtonTool ExpandAll_Tool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExpandAll");
			Infragistics.Win.Appearance ExpandAll_Tool_SmallImage = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool CollapseAll_Tool = new Infragistics.Win.UltraWinToolbars.ButtonTool("CollapseAll");
			Infragistics.Win.Appearance CollapseAll_Tool_SmallImage = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool Cut_Toolbar3Tool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
			Infragistics.Win.Appearance Cut_Toolbar3Tool_SmallImage = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ApplyRelatedReferencesAsSelection_Toolbar3Tool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ApplyRelatedReferencesAsSelection");
			Infragistics.Win.Appearance MainGrid_DisplayLayout_Appearance = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand MainGrid_DisplayLayout_Band0 = new Infragistics.Win.UltraWinGrid.UltraGridBand("SeriesTitleListDisplayItem", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn MainGrid_DisplayLayout_Band0_Column1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("AdditionalInformation");
			Infragistics.Win.UltraWinGrid.UltraGridColumn MainGrid_DisplayLayout_Band0_Column2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Editors");
			Infragistics.Win.UltraWinGrid.UltraGridColumn MainGrid_DisplayLayout_Band0_Column0 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
			Infragistics.Win.UltraWinGrid.UltraGridColumn MainGrid_DisplayLayout_Band0_Column3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("References");
			Infragistics.Win.Appearance MainGrid_DisplayLayout_Band0_RowAppearance = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand MainGrid_DisplayLayout_Band1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("AdditionalInformation", 0);
			Infragistics.Win.UltraWinGrid.UltraGridColumn MainGrid_DisplayLayout_Band1_Column0 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Value", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
			Infragistics.Win.UltraWinGrid.UltraGridBand MainGrid_DisplayLayout_Band2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Editors", 0);
			Infragistics.Win.UltraWinGrid.UltraGridColumn MainGrid_DisplayLayout_Band2_Column0 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
			Infragistics.Win.Appearance MainGrid_DisplayLayout_Band2_Header_Appearance = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance MainGrid_DisplayLayout_Band2_RowAppearance = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand MainGrid_DisplayLayout_Band3 = new Infragistics.Win.UltraWinGrid.UltraGridBand("References", 0);
			Infragistics.Win.UltraWinGrid.UltraGridColumn MainGrid_DisplayLayout_Band3_Column0 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ShortTitle");
			Infragistics.Win.Appearance MainGrid_DisplayLayout_Band3_Header_Appearance = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance MainGrid_DisplayLayout_Band3_RowAppearance = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance MainGrid_DisplayLayout_GroupByBox_Appearance = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance MainGrid_DisplayLayout_GroupByBox_BandLabelAppearance = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance MainGrid_DisplayLayout_GroupByBox_PromptAppearance = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance MainGrid_DisplayLayout_Override_GroupByRowAppearance = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance MainGrid_DisplayLayout_Override_HeaderAppearance = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance MainGrid_DisplayLayout_Override_RowAppearance = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance MainGrid_DisplayLayout_Override_TemplateAddRowAppearance = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinScrollBar.ScrollBarLook MainGrid_DisplayLayout_ScrollBarLook = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
			this.helpBox = new CitaviHelpBox();
			this.toolbarsManager = new ZenlaNia.Controls.ToolbarsManager(this.components);
			this._SeriesTitleList_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._SeriesTitleList_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._SeriesTitleList_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._SeriesTitleList_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.verticalLinePanel = new System.Windows.Forms.Panel();
			this.goToEditor = new ZenlaNia.Controls.TextEditor();
			this.mainGrid = new ZenlaNia.Controls.UltraGrid();
			this.mainGridBindingSource = new System.Windows.Forms.BindingSource(this.components);
			((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mainGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mainGridBindingSource)).BeginInit();
			this.SuspendLayout();
			// 
			// helpBox
			// 
			this.helpBox.Dock = System.Windows.Forms.DockStyle.Right;
			this.helpBox.Location = new System.Drawing.Point(550, 77);
			this.helpBox.Name = "helpBox";
			this.helpBox.Size = new System.Drawing.Size(200, 423);
			this.helpBox.TabIndex = 1;
			this.helpBox.Text = "garvetroHelpBox1";
			// 
			// toolbarsManager
			// 
			this.toolbarsManager.DesignerFlags = 1;
			this.toolbarsManager.DockWithinContainer = this;
			this.toolbarsManager.DockWithinContainerBaseType = typeof(ZenlaNia.Citavi.Shell.ProjectShellForm);
			this.toolbarsManager.ShowFullMenusDelay = 500;
			_SeriesTitleList_Toolbars_Dock_Area_Left_Toolbar.DockedColumn = 0;
			_SeriesTitleList_Toolbars_Dock_Area_Left_Toolbar.DockedRow = 0;
			_SeriesTitleList_Toolbars_Dock_Area_Left_Toolbar.IsMainMenuBar = true;
			_SeriesTitleList_Toolbars_Dock_Area_Left_Toolbar.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            FileMenu_Tools_AllTool,
            EditMenu_Tools_AllTool,
            SeriesTitlesMenu_Tools_AllTool,
            WindowMenu_Tools_AllTool});
			_SeriesTitleList_Toolbars_Dock_Area_Left_Toolbar.Text = "Menu";
			_SeriesTitleList_Toolbars_Dock_Area_Left_Toolbar_1.DockedColumn = 0;
			_SeriesTitleList_Toolbars_Dock_Area_Left_Toolbar_1.DockedRow = 1;
			New_Toolbar4Tool.InstanceProps.IsFirstInGroup = true;
			ExpandAll_Toolbar4Tool.InstanceProps.IsFirstInGroup = true;
			ControlContainerTool1.ControlName = "goToEditor";
			ControlContainerTool1.InstanceProps.IsFirstInGroup = true;
			_SeriesTitleList_Toolbars_Dock_Area_Left_Toolbar_1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            New_Toolbar4Tool,
            EditItem_Toolbar4Tool,
            Merge_Toolbar4Tool,
            Delete_Toolbar4Tool,
            ExpandAll_Toolbar4Tool,
            CollapseAll_Toolbar4Tool,
            ControlContainerTool1});
			_SeriesTitleList_Toolbars_Dock_Area_Left_Toolbar_1.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
			_SeriesTitleList_Toolbars_Dock_Area_Left_Toolbar_1.Text = "Standard";
			this.toolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            _SeriesTitleList_Toolbars_Dock_Area_Left_Toolbar,
            _SeriesTitleList_Toolbars_Dock_Area_Left_Toolbar_1});
			Delete_Tool_SmallImage.Image = Properties.Resources.Delete;
			Delete_Tool.SharedPropsInternal.AppearancesSmall.Appearance = Delete_Tool_SmallImage;
			Delete_Tool.SharedPropsInternal.Caption = "Delete";
			Delete_Tool.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.Del;
			ContextMenu_Tool.SharedPropsInternal.Caption = "ContextMenu";
			New_Tool.InstanceProps.IsFirstInGroup = true;
			SelectUnused_Tool.InstanceProps.IsFirstInGroup = true;
			Delete_Tool_1.InstanceProps.IsFirstInGroup = true;
			Copy_Tool.InstanceProps.IsFirstInGroup = true;
			ContextMenu_Tool.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            EditItem_Tool,
            New_Tool,
            ImportFromGarvetroProject_Tool,
            SelectUnused_Tool,
            Merge_Tool,
            Delete_Tool_1,
            Copy_Tool});
			FileMenu_Tool.SharedPropsInternal.Caption = "FileMenu";
			SaveAs_Tool.InstanceProps.IsFirstInGroup = true;
			Close_Tool.InstanceProps.IsFirstInGroup = true;
			FileMenu_Tool.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            SaveAs_Tool,
            Print_Tool,
            Close_Tool});
			EditMenu_Tool.SharedPropsInternal.Caption = "EditMenu";
			Cut_Tool.InstanceProps.IsFirstInGroup = true;
			SelectAll_Tool.InstanceProps.IsFirstInGroup = true;
			EditMenu_Tool.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            Cut_Tool,
            Copy_Tool_1,
            CopyWithOptions_Tool,
            Paste_Tool,
            SelectAll_Tool,
            SelectUnused_Tool_1});
			SelectUnused_Tool_2.SharedPropsInternal.Caption = "SelectUnused";
            SelectUnused_Tool_2.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlU;
			SelectAll_Tool_1.SharedPropsInternal.Caption = "SelectAll";
			SelectAll_Tool_1.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
			WindowMenu_Tool.SharedPropsInternal.Caption = "WindowMenu";
			WindowMenu_Tool.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            WindowList_Tool});
			WindowList_Tools_AllTool.SharedPropsInternal.Caption = "WindowList";
			New_Tools_AllTool_SmallImage.Image = Properties.Resources.SeriesTitleAdd;
			New_Tools_AllTool.SharedPropsInternal.AppearancesSmall.Appearance = New_Tools_AllTool_SmallImage;
			New_Tools_AllTool.SharedPropsInternal.Caption = "New";
			New_Tools_AllTool.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			New_Tools_AllTool.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
			SeriesTitlesMenu_Tool.SharedPropsInternal.Caption = "SeriesTitlesMenu";
			ImportFromGarvetroProject_Tool_2.InstanceProps.IsFirstInGroup = true;
			Search_Tool.InstanceProps.IsFirstInGroup = true;
			Delete_Tool_2.InstanceProps.IsFirstInGroup = true;
			SeriesTitlesMenu_Tool.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            New_Tool_1,
            Merge_Tool_1,
            ImportFromGarvetroProject_Tool_2,
            Search_Tool,
            ApplyRelatedReferencesAsSelection_Tool,
            Delete_Tool_2});
			Merge_Tool_2_SmallImage.Image = Properties.Resources.Merge;
			Merge_Tool_2.SharedPropsInternal.AppearancesSmall.Appearance = Merge_Tool_2_SmallImage;
			Merge_Tool_2.SharedPropsInternal.Caption = "Merge";
			Merge_Tool_2.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			Print_Tool_1_SmallImage.Image = Properties.Resources.Print;
			Print_Tool_1.SharedPropsInternal.AppearancesSmall.Appearance = Print_Tool_1_SmallImage;
			Print_Tool_1.SharedPropsInternal.Caption = "Print";
			Print_Tool_1.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
			Copy_Tool_2_SmallImage.Image = Properties.Resources.Copy;
			Copy_Tool_2.SharedPropsInternal.AppearancesSmall.Appearance = Copy_Tool_2_SmallImage;
			Copy_Tool_2.SharedPropsInternal.Caption = "Copy";
			Copy_Tool_2.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			Close_Tool_1.SharedPropsInternal.Caption = "Close";
			ImportFromGarvetroProject_Tools_AllTool.SharedPropsInternal.Caption = "ImportFromGarvetroProject";
			Paste_Tool_1.SharedPropsInternal.Caption = "Paste";
			Paste_Tool_1.SharedPropsInternal.Enabled = false;
			Paste_Tool_1.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
			Search_Tool_1_AllTool_SmallImage.Image = Properties.Resources.Search;
			Search_Tool_1_AllTool.SharedPropsInternal.AppearancesSmall.Appearance = Search_Tool_1_AllTool_SmallImage;
			Search_Tool_1_AllTool.SharedPropsInternal.Caption = "Search";
			Search_Tool_1_AllTool.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			Search_Tool_1_AllTool.SharedPropsInternal.Enabled = false;
			Search_Tool_1_AllTool.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftF;
			Search_Tool_1_AllTool.SharedPropsInternal.Visible = false;
			EditItem_Toolbar3Tool_SmallImage.Image = Properties.Resources.Edit;
			EditItem_Toolbar3Tool.SharedPropsInternal.AppearancesSmall.Appearance = EditItem_Toolbar3Tool_SmallImage;
			EditItem_Toolbar3Tool.SharedPropsInternal.Caption = "EditItem";
			EditItem_Toolbar3Tool.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			SaveAs_Toolbar3Tool.SharedPropsInternal.Caption = "SaveAs";
			SaveAs_Toolbar3Tool.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.F12;
			CopyWithOptions_Toolbar3Tool.SharedPropsInternal.Caption = "CopyWithOptions";
			CopyWithOptions_Toolbar3Tool.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftC;
			GoTo_Tool.ControlName = "goToEditor";
			GoTo_Tool.SharedPropsInternal.Caption = "GoTo";
			GoTo_Tool.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlE;
			ExpandAll_Tool_SmallImage.Image = Properties.Resources.ExpandAllCategories;
			ExpandAll_Tool.SharedPropsInternal.AppearancesSmall.Appearance = ExpandAll_Tool_SmallImage;
			ExpandAll_Tool.SharedPropsInternal.Caption = "ExpandAll";
			CollapseAll_Tool_SmallImage.Image = Properties.Resources.CollapseAllCategories;
			CollapseAll_Tool.SharedPropsInternal.AppearancesSmall.Appearance = CollapseAll_Tool_SmallImage;
			CollapseAll_Tool.SharedPropsInternal.Caption = "CollapseAll";
			Cut_Toolbar3Tool_SmallImage.Image = Properties.Resources.Cut;
			Cut_Toolbar3Tool.SharedPropsInternal.AppearancesSmall.Appearance = Cut_Toolbar3Tool_SmallImage;
			Cut_Toolbar3Tool.SharedPropsInternal.Caption = "Cut";
			Cut_Toolbar3Tool.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
			ApplyRelatedReferencesAsSelection_Toolbar3Tool.SharedPropsInternal.Caption = "ApplyRelatedReferencesAsSelection";
			this.toolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            Delete_Tool,
            ContextMenu_Tool,
            FileMenu_Tool,
            EditMenu_Tool,
            SelectUnused_Tool_2,
            SelectAll_Tool_1,
            WindowMenu_Tool,
            WindowList_Tools_AllTool,
            New_Tools_AllTool,
            SeriesTitlesMenu_Tool,
            Merge_Tool_2,
            Print_Tool_1,
            Copy_Tool_2,
            Close_Tool_1,
            ImportFromGarvetroProject_Tools_AllTool,
            Paste_Tool_1,
            Search_Tool_1_AllTool,
            EditItem_Toolbar3Tool,
            SaveAs_Toolbar3Tool,
            CopyWithOptions_Toolbar3Tool,
            GoTo_Tool,
            ExpandAll_Tool,
            CollapseAll_Tool,
            Cut_Toolbar3Tool,
            ApplyRelatedReferencesAsSelection_Toolbar3Tool});
			// 
			// _SeriesTitleList_Toolbars_Dock_Area_Left
			// 
			this._SeriesTitleList_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._SeriesTitleList_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.White;
			this._SeriesTitleList_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._SeriesTitleList_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._SeriesTitleList_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 77);
			this._SeriesTitleList_Toolbars_Dock_Area_Left.Name = "_SeriesTitleList_Toolbars_Dock_Area_Left";
			this._SeriesTitleList_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 423);
			this._SeriesTitleList_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolbarsManager;
			// 
			// _SeriesTitleList_Toolbars_Dock_Area_Right
			// 
			this._SeriesTitleList_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._SeriesTitleList_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.White;
			this._SeriesTitleList_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._SeriesTitleList_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._SeriesTitleList_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(750, 77);
			this._SeriesTitleList_Toolbars_Dock_Area_Right.Name = "_SeriesTitleList_Toolbars_Dock_Area_Right";
			this._SeriesTitleList_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 423);
			this._SeriesTitleList_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolbarsManager;
			// 
			// _SeriesTitleList_Toolbars_Dock_Area_Top
			// 
			this._SeriesTitleList_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._SeriesTitleList_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.White;
			this._SeriesTitleList_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._SeriesTitleList_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._SeriesTitleList_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._SeriesTitleList_Toolbars_Dock_Area_Top.Name = "_SeriesTitleList_Toolbars_Dock_Area_Top";
			this._SeriesTitleList_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(750, 77);
			this._SeriesTitleList_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolbarsManager;
			// 
			// _SeriesTitleList_Toolbars_Dock_Area_Bottom
			// 
			this._SeriesTitleList_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._SeriesTitleList_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.White;
			this._SeriesTitleList_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._SeriesTitleList_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._SeriesTitleList_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 500);
			this._SeriesTitleList_Toolbars_Dock_Area_Bottom.Name = "_SeriesTitleList_Toolbars_Dock_Area_Bottom";
			this._SeriesTitleList_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(750, 0);
			this._SeriesTitleList_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolbarsManager;
			// 
			// verticalLinePanel
			// 
			this.verticalLinePanel.Dock = System.Windows.Forms.DockStyle.Right;
			this.verticalLinePanel.Location = new System.Drawing.Point(549, 77);
			this.verticalLinePanel.Name = "verticalLinePanel";
			this.verticalLinePanel.Size = new System.Drawing.Size(1, 423);
			this.verticalLinePanel.TabIndex = 2;
			// 
			// goToEditor
			// 
			this.goToEditor.AllowUndo = false;
			this.goToEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
			this.goToEditor.Location = new System.Drawing.Point(399, 24);
			this.goToEditor.Name = "goToEditor";
			this.goToEditor.ResetTextOnLeave = true;
			this.goToEditor.Size = new System.Drawing.Size(150, 21);
			this.goToEditor.TabIndex = 3;
			this.goToEditor.TabStop = false;
			this.goToEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.goToEditor_CloseDropDownCustomForm);
			this.goToEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.goToEditor_InitializeDropDownCustomForm);
			this.goToEditor.UserInputChanged += new System.EventHandler(this.goToEditor_UserInputChanged);
			this.goToEditor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.goToEditor_KeyDown);
			// 
			// mainGrid
			// 
			this.mainGrid.AllowDrop = true;
			this.mainGrid.DataSource = this.mainGridBindingSource;
			MainGrid_DisplayLayout_Appearance.BackColor = System.Drawing.Color.White;
			this.mainGrid.DisplayLayout.Appearance = MainGrid_DisplayLayout_Appearance;
			this.mainGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			MainGrid_DisplayLayout_Band0.ColHeadersVisible = false;
			MainGrid_DisplayLayout_Band0_Column1.Header.VisiblePosition = 1;
			MainGrid_DisplayLayout_Band0_Column2.Header.VisiblePosition = 2;
            MainGrid_DisplayLayout_Band0_Column0.Header.VisiblePosition = 0;
			MainGrid_DisplayLayout_Band0_Column0.RowLayoutColumnInfo.OriginX = 0;
			MainGrid_DisplayLayout_Band0_Column0.RowLayoutColumnInfo.OriginY = 0;
			MainGrid_DisplayLayout_Band0_Column0.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(265, 0);
			MainGrid_DisplayLayout_Band0_Column0.RowLayoutColumnInfo.SpanX = 1;
			MainGrid_DisplayLayout_Band0_Column0.RowLayoutColumnInfo.SpanY = 2;
			MainGrid_DisplayLayout_Band0_Column0.Width = 530;
			MainGrid_DisplayLayout_Band0_Column3.Header.VisiblePosition = 3;
			MainGrid_DisplayLayout_Band0.Columns.AddRange(new object[] {
            MainGrid_DisplayLayout_Band0_Column1,
            MainGrid_DisplayLayout_Band0_Column2,
            MainGrid_DisplayLayout_Band0_Column0,
            MainGrid_DisplayLayout_Band0_Column3});
			MainGrid_DisplayLayout_Band0.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
			MainGrid_DisplayLayout_Band0.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
			MainGrid_DisplayLayout_Band0.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
			MainGrid_DisplayLayout_Band0.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
			MainGrid_DisplayLayout_Band0.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
			MainGrid_DisplayLayout_Band0_RowAppearance.Image = Properties.Resources.SeriesTitle;
			MainGrid_DisplayLayout_Band0.Override.RowAppearance = MainGrid_DisplayLayout_Band0_RowAppearance;
			MainGrid_DisplayLayout_Band1.ColHeadersVisible = false;
			MainGrid_DisplayLayout_Band1_Column0.CellDisplayStyle = Infragistics.Win.UltraWinGrid.CellDisplayStyle.FullEditing;
			MainGrid_DisplayLayout_Band1_Column0.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
			MainGrid_DisplayLayout_Band1_Column0.Header.VisiblePosition = 0;
			MainGrid_DisplayLayout_Band1_Column0.Width = 508;
			MainGrid_DisplayLayout_Band1.Columns.AddRange(new object[] {
            MainGrid_DisplayLayout_Band1_Column0});
			MainGrid_DisplayLayout_Band1.Indentation = 22;
			MainGrid_DisplayLayout_Band1.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			MainGrid_DisplayLayout_Band1.Override.CellDisplayStyle = Infragistics.Win.UltraWinGrid.CellDisplayStyle.FormattedText;
			MainGrid_DisplayLayout_Band1.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFree;
			MainGrid_DisplayLayout_Band2.ColHeadersVisible = false;
			MainGrid_DisplayLayout_Band2_Column0.Header.VisiblePosition = 0;
			MainGrid_DisplayLayout_Band2_Column0.RowLayoutColumnInfo.CellInsets.Left = 22;
			MainGrid_DisplayLayout_Band2_Column0.Width = 508;
			MainGrid_DisplayLayout_Band2.Columns.AddRange(new object[] {
            MainGrid_DisplayLayout_Band2_Column0});
			MainGrid_DisplayLayout_Band2_Header_Appearance.BackColor = System.Drawing.Color.White;
			MainGrid_DisplayLayout_Band2_Header_Appearance.FontData.ItalicAsString = "True";
			MainGrid_DisplayLayout_Band2.Header.Appearance = MainGrid_DisplayLayout_Band2_Header_Appearance;
			MainGrid_DisplayLayout_Band2.Header.Enabled = false;
			MainGrid_DisplayLayout_Band2.HeaderVisible = true;
			MainGrid_DisplayLayout_Band2.Indentation = 22;
			MainGrid_DisplayLayout_Band2.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			MainGrid_DisplayLayout_Band2_RowAppearance.Image = Properties.Resources.Person;
			MainGrid_DisplayLayout_Band2.Override.RowAppearance = MainGrid_DisplayLayout_Band2_RowAppearance;
			MainGrid_DisplayLayout_Band2.RowLayoutStyle = Infragistics.Win.UltraWinGrid.RowLayoutStyle.ColumnLayout;
			MainGrid_DisplayLayout_Band3.ColHeadersVisible = false;
			MainGrid_DisplayLayout_Band3_Column0.Header.VisiblePosition = 0;
			MainGrid_DisplayLayout_Band3_Column0.RowLayoutColumnInfo.CellInsets.Left = 22;
			MainGrid_DisplayLayout_Band3.Columns.AddRange(new object[] {
            MainGrid_DisplayLayout_Band3_Column0});
			MainGrid_DisplayLayout_Band3_Header_Appearance.BackColor = System.Drawing.Color.White;
			MainGrid_DisplayLayout_Band3_Header_Appearance.FontData.ItalicAsString = "True";
			MainGrid_DisplayLayout_Band3.Header.Appearance = MainGrid_DisplayLayout_Band3_Header_Appearance;
			MainGrid_DisplayLayout_Band3.Header.Enabled = false;
			MainGrid_DisplayLayout_Band3.HeaderVisible = true;
			MainGrid_DisplayLayout_Band3.Indentation = 22;
			MainGrid_DisplayLayout_Band3_RowAppearance.Image = Properties.Resources.References;
			MainGrid_DisplayLayout_Band3.Override.RowAppearance = MainGrid_DisplayLayout_Band3_RowAppearance;
			MainGrid_DisplayLayout_Band3.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
			MainGrid_DisplayLayout_Band3.RowLayoutStyle = Infragistics.Win.UltraWinGrid.RowLayoutStyle.ColumnLayout;
			this.mainGrid.DisplayLayout.BandsSerializer.Add(MainGrid_DisplayLayout_Band0);
			this.mainGrid.DisplayLayout.BandsSerializer.Add(MainGrid_DisplayLayout_Band1);
			this.mainGrid.DisplayLayout.BandsSerializer.Add(MainGrid_DisplayLayout_Band2);
			this.mainGrid.DisplayLayout.BandsSerializer.Add(MainGrid_DisplayLayout_Band3);
			this.mainGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			this.mainGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
			MainGrid_DisplayLayout_GroupByBox_Appearance.BackColor = System.Drawing.SystemColors.ActiveBorder;
			MainGrid_DisplayLayout_GroupByBox_Appearance.BackColor2 = System.Drawing.SystemColors.ControlDark;
			MainGrid_DisplayLayout_GroupByBox_Appearance.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			MainGrid_DisplayLayout_GroupByBox_Appearance.BorderColor = System.Drawing.SystemColors.Window;
			this.mainGrid.DisplayLayout.GroupByBox.Appearance = MainGrid_DisplayLayout_GroupByBox_Appearance;
			MainGrid_DisplayLayout_GroupByBox_BandLabelAppearance.ForeColor = System.Drawing.SystemColors.GrayText;
			this.mainGrid.DisplayLayout.GroupByBox.BandLabelAppearance = MainGrid_DisplayLayout_GroupByBox_BandLabelAppearance;
			this.mainGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			MainGrid_DisplayLayout_GroupByBox_PromptAppearance.BackColor = System.Drawing.SystemColors.ControlLightLight;
			MainGrid_DisplayLayout_GroupByBox_PromptAppearance.BackColor2 = System.Drawing.SystemColors.Control;
			MainGrid_DisplayLayout_GroupByBox_PromptAppearance.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			MainGrid_DisplayLayout_GroupByBox_PromptAppearance.ForeColor = System.Drawing.SystemColors.GrayText;
			this.mainGrid.DisplayLayout.GroupByBox.PromptAppearance = MainGrid_DisplayLayout_GroupByBox_PromptAppearance;
			this.mainGrid.DisplayLayout.InterBandSpacing = 0;
			this.mainGrid.DisplayLayout.MaxBandDepth = 2;
			this.mainGrid.DisplayLayout.MaxColScrollRegions = 1;
			this.mainGrid.DisplayLayout.MaxRowScrollRegions = 3;
			this.mainGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
			this.mainGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
			this.mainGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
			this.mainGrid.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.None;
			this.mainGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
			this.mainGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			this.mainGrid.DisplayLayout.Override.CellPadding = 0;
			this.mainGrid.DisplayLayout.Override.ExpansionIndicator = Infragistics.Win.UltraWinGrid.ShowExpansionIndicator.CheckOnExpand;
			MainGrid_DisplayLayout_Override_GroupByRowAppearance.BackColor = System.Drawing.SystemColors.Control;
			MainGrid_DisplayLayout_Override_GroupByRowAppearance.BackColor2 = System.Drawing.SystemColors.ControlDark;
			MainGrid_DisplayLayout_Override_GroupByRowAppearance.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
			MainGrid_DisplayLayout_Override_GroupByRowAppearance.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			MainGrid_DisplayLayout_Override_GroupByRowAppearance.BorderColor = System.Drawing.SystemColors.Window;
			this.mainGrid.DisplayLayout.Override.GroupByRowAppearance = MainGrid_DisplayLayout_Override_GroupByRowAppearance;
			MainGrid_DisplayLayout_Override_HeaderAppearance.TextHAlignAsString = "Left";
			this.mainGrid.DisplayLayout.Override.HeaderAppearance = MainGrid_DisplayLayout_Override_HeaderAppearance;
			this.mainGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
			this.mainGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
			MainGrid_DisplayLayout_Override_RowAppearance.BackColor = System.Drawing.SystemColors.Window;
			this.mainGrid.DisplayLayout.Override.RowAppearance = MainGrid_DisplayLayout_Override_RowAppearance;
			this.mainGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this.mainGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFree;
			this.mainGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.ExtendedAutoDrag;
			MainGrid_DisplayLayout_Override_TemplateAddRowAppearance.BackColor = System.Drawing.SystemColors.ControlLight;
			this.mainGrid.DisplayLayout.Override.TemplateAddRowAppearance = MainGrid_DisplayLayout_Override_TemplateAddRowAppearance;
			this.mainGrid.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
			MainGrid_DisplayLayout_ScrollBarLook.ShowMinMaxButtons = Infragistics.Win.DefaultableBoolean.True;
			this.mainGrid.DisplayLayout.ScrollBarLook = MainGrid_DisplayLayout_ScrollBarLook;
			this.mainGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
			this.mainGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			this.mainGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainGrid.Location = new System.Drawing.Point(0, 77);
			this.mainGrid.Name = "mainGrid";
			this.mainGrid.Size = new System.Drawing.Size(549, 423);
			this.mainGrid.TabIndex = 0;
			this.mainGrid.Text = "ultraGrid1";
			this.mainGrid.TypeAheadScrollBehavior = ZenlaNia.Controls.TypeAheadScrollBehavior.AlwaysShowItem;
			this.mainGrid.SelectionDrag += new System.ComponentModel.CancelEventHandler(this.mainGrid_SelectionDrag);
			this.mainGrid.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.mainGrid_DoubleClickRow);
			this.mainGrid.DragDrop += new System.Windows.Forms.DragEventHandler(this.mainGrid_DragDrop);
			this.mainGrid.DragEnter += new System.Windows.Forms.DragEventHandler(this.mainGrid_DragEnter);
			this.mainGrid.DragOver += new System.Windows.Forms.DragEventHandler(this.mainGrid_DragOver);
			this.mainGrid.DragLeave += new System.EventHandler(this.mainGrid_DragLeave);
			this.mainGrid.KeyPress += new System.Windows.Forms.KeyPressEventHandler(mainGrid_KeyPress);
			// 
			// mainGridBindingSource
			// 
			this.mainGridBindingSource.AllowNew = false;
			this.mainGridBindingSource.DataSource = typeof(ZenlaNia.Citavi.Shell.SeriesTitleListDisplayCollection);
			// 
			// SeriesTitleList
			// 
			this.ClientSize = new System.Drawing.Size(750, 500);
			this.Controls.Add(this.mainGrid);
			this.Controls.Add(this.goToEditor);
			this.Controls.Add(this.verticalLinePanel);
			this.Controls.Add(this.helpBox);
			this.Controls.Add(this._SeriesTitleList_Toolbars_Dock_Area_Left);
			this.Controls.Add(this._SeriesTitleList_Toolbars_Dock_Area_Right);
			this.Controls.Add(this._SeriesTitleList_Toolbars_Dock_Area_Bottom);
			this.Controls.Add(this._SeriesTitleList_Toolbars_Dock_Area_Top);
			this.MinimumSize = new System.Drawing.Size(500, 300);
			this.Name = "SeriesTitleList";
			this.StaticHelpContext = ZenlaNia.Citavi.HelpContext.SeriesTitleList;
			this.Text = "Schlagwörter";
			((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mainGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mainGridBindingSource)).EndInit();
			this.ResumeLayout(false);

        }
		#endregion

		private System.ComponentModel.IContainer components;
		private ZenlaNia.Controls.ToolbarsManager toolbarsManager;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _SeriesTitleList_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _SeriesTitleList_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _SeriesTitleList_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _SeriesTitleList_Toolbars_Dock_Area_Bottom;
		private System.Windows.Forms.Panel verticalLinePanel;
		private ZenlaNia.Controls.UltraGrid mainGrid;
		private ZenlaNia.Controls.TextEditor goToEditor;
		private System.Windows.Forms.BindingSource mainGridBindingSource;
		private CitaviHelpBox helpBox;
	}
}
