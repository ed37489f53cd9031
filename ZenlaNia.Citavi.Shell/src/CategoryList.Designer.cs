using ZenlaNia.Citavi.Shell.Controls.Editors;
using SA=ZenlaNia.Controls;
using UIT4=Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Citavi.Shell.Properties;

namespace ZenlaNia.Citavi.Shell
{
    partial class CategoryList
    {
        #region Fields (12) 

        System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel categoriesPanel;
        private System.Windows.Forms.Panel contentPanel;
        private UIT4.UltraToolbarsDockArea _categoriesPanel_Toolbars_Dock_Area_Left;
        private UIT4.UltraToolbarsDockArea _categoriesPanel_Toolbars_Dock_Area_Right;
        private UIT4.UltraToolbarsDockArea _categoriesPanel_Toolbars_Dock_Area_Top;
        private UIT4.UltraToolbarsDockArea _categoriesPanel_Toolbars_Dock_Area_Bottom;
        private CategoryEditor mainCategoryEditor;
        private SA.TextEditor goToEditor;
        private SA.ToolbarsManager toolbarsManager;
        private System.Windows.Forms.Panel paddingPanel;
		private CitaviHelpBox helpBox;

        #endregion Fields 

        #region Protected Methods (1) 

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion Protected Methods 

        #region Private Methods (1) 

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            UIT4.UltraToolbar categoryListToolbar = new UIT4.UltraToolbar("Standard");
            UIT4.ButtonTool Standard_NewCategory = new UIT4.ButtonTool("NewCategory");
            UIT4.ButtonTool Standard_NewSubcategory = new UIT4.ButtonTool("NewSubcategory");
            UIT4.ButtonTool Standard_MoveCategoryUp = new UIT4.ButtonTool("MoveCategoryUp");
            UIT4.ButtonTool Standard_MoveCategoryDown = new UIT4.ButtonTool("MoveCategoryDown");
            UIT4.ButtonTool Standard_PromoteCategory = new UIT4.ButtonTool("PromoteCategory");
            UIT4.ButtonTool Standard_DemoteCategory = new UIT4.ButtonTool("DemoteCategory");
            UIT4.ButtonTool Standard_ExpandAllCategories = new UIT4.ButtonTool("ExpandAllCategories");
            UIT4.ButtonTool Standard_CollapseAllCategories = new UIT4.ButtonTool("CollapseAllCategories");
            UIT4.ButtonTool Standard_DeleteCategory = new UIT4.ButtonTool("DeleteCategory");
            UIT4.PopupMenuTool Standard_ToolsMenu = new UIT4.PopupMenuTool("ToolsMenu");
            UIT4.ControlContainerTool Standard_GoTo = new UIT4.ControlContainerTool("GoTo");
            UIT4.ButtonTool cmenuMain_NewCategory = new UIT4.ButtonTool("NewCategory");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            UIT4.ButtonTool cmenuMain_DeleteCategory = new UIT4.ButtonTool("DeleteCategory");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            UIT4.ButtonTool cmenuMain_RenameCategory = new UIT4.ButtonTool("RenameCategory");
            UIT4.PopupMenuTool cmenuMain = new UIT4.PopupMenuTool("ContextMenu");
            UIT4.ButtonTool ContextMenu_NewCategory = new UIT4.ButtonTool("NewCategory");
            UIT4.ButtonTool ContextMenu_NewSubcategory = new UIT4.ButtonTool("NewSubcategory");
            UIT4.ButtonTool ContextMenu_RenameCategory = new UIT4.ButtonTool("RenameCategory");
            UIT4.ButtonTool ContextMenu_DeleteCategory = new UIT4.ButtonTool("DeleteCategory");
            UIT4.ButtonTool ContextMenu_MoveCategoryUp = new UIT4.ButtonTool("MoveCategoryUp");
            UIT4.ButtonTool ContextMenu_MoveCategoryDown = new UIT4.ButtonTool("MoveCategoryDown");
            UIT4.ButtonTool ContextMenu_PromoteCategory = new UIT4.ButtonTool("PromoteCategory");
            UIT4.ButtonTool ContextMenu_DemoteCategory = new UIT4.ButtonTool("DemoteCategory");
            UIT4.ButtonTool ContextMenu_ExpandAllCategories = new UIT4.ButtonTool("ExpandAllCategories");
            UIT4.ButtonTool ContextMenu_CollapseAllCategories = new UIT4.ButtonTool("CollapseAllCategories");
            UIT4.ButtonTool cmenuMain_MoveCategoryUp = new UIT4.ButtonTool("MoveCategoryUp");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            UIT4.ButtonTool cmenuMain_MoveCategoryDown = new UIT4.ButtonTool("MoveCategoryDown");
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            UIT4.ButtonTool cmenuMain_PromoteCategory = new UIT4.ButtonTool("PromoteCategory");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            UIT4.ButtonTool cmenuMain_DemoteCategory = new UIT4.ButtonTool("DemoteCategory");
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            UIT4.ButtonTool MenuBar_ImportFromWordDocument = new UIT4.ButtonTool("ImportFromWordDocument");
            UIT4.ButtonTool MenuBar_ExportToWord = new UIT4.ButtonTool("ExportToWord");
            UIT4.ButtonTool Standard_ImportFromCitaviProject = new UIT4.ButtonTool("ImportFromCitaviProject");
            UIT4.ButtonTool Standard_Merge = new UIT4.ButtonTool("Merge");
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            UIT4.ButtonTool Standard_ImportFromMindManager = new UIT4.ButtonTool("ImportFromMindManager");
            UIT4.ButtonTool Standard_ExportToMindManager = new UIT4.ButtonTool("ExportToMindManager");
            UIT4.ButtonTool Standard_ExpandAllCategories1 = new UIT4.ButtonTool("ExpandAllCategories");
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            UIT4.ButtonTool Standard_CollapseAllCategories1 = new UIT4.ButtonTool("CollapseAllCategories");
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            UIT4.ButtonTool Standard_ImportFromFreeMind = new UIT4.ButtonTool("ImportFromFreeMind");
            UIT4.ButtonTool Standard_ExportToFreeMind = new UIT4.ButtonTool("ExportToFreeMind");
            UIT4.ButtonTool MenuBar_NewSubcategory = new UIT4.ButtonTool("NewSubcategory");
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            UIT4.PopupMenuTool MenuBar_CategoriesImportMenu = new UIT4.PopupMenuTool("CategoriesImportMenu");
            UIT4.ButtonTool MenuBar_CategoriesImportMenu_ImportFromCitaviProject = new UIT4.ButtonTool("ImportFromCitaviProject");
            UIT4.ButtonTool MenuBar_CategoriesImportMenu_ImportFromConceptDraw = new UIT4.ButtonTool("ImportFromConceptDraw");
            UIT4.ButtonTool MenuBar_CategoriesImportMenu_ImportFromFreeMind = new UIT4.ButtonTool("ImportFromFreeMind");
            UIT4.ButtonTool MenuBar_CategoriesImportMenu_ImportFromMindManager = new UIT4.ButtonTool("ImportFromMindManager");
            UIT4.ButtonTool MenuBar_CategoriesImportMenu_ImportFromWordDocument = new UIT4.ButtonTool("ImportFromWordDocument");
            UIT4.ButtonTool MenuBar_CategoriesImportMenu_ImportFromWriter = new UIT4.ButtonTool("ImportFromWriter");
            UIT4.PopupMenuTool MenuBar_CategoriesExportMenu = new UIT4.PopupMenuTool("CategoriesExportMenu");
            UIT4.ButtonTool MenuBar_CategoriesExportMenu_ExportToWord = new UIT4.ButtonTool("ExportToWord");
            UIT4.ButtonTool MenuBar_CategoriesExportMenu_ExportToWriter = new UIT4.ButtonTool("ExportToWriter");
            UIT4.ButtonTool MenuBar_CategoriesExportMenu_ExportToConceptDraw = new UIT4.ButtonTool("ExportToConceptDraw");
            UIT4.ButtonTool MenuBar_CategoriesExportMenu_ExportToFreeMind = new UIT4.ButtonTool("ExportToFreeMind");
            UIT4.ButtonTool MenuBar_CategoriesExportMenu_ExportToMindManager = new UIT4.ButtonTool("ExportToMindManager");
            UIT4.ButtonTool Standard_ImportFromWriter = new UIT4.ButtonTool("ImportFromWriter");
            UIT4.ButtonTool Standard_ExportToWriter = new UIT4.ButtonTool("ExportToWriter");
            UIT4.ButtonTool Standard_ImportFromConceptDraw = new UIT4.ButtonTool("ImportFromConceptDraw");
            UIT4.ButtonTool Standard_ExportToConceptDraw = new UIT4.ButtonTool("ExportToConceptDraw");
            UIT4.PopupMenuTool Standard_ToolsMenu1 = new UIT4.PopupMenuTool("ToolsMenu");
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            UIT4.ButtonTool Standard_RenameCategory = new UIT4.ButtonTool("RenameCategory");
            UIT4.ButtonTool Standard_Merge1 = new UIT4.ButtonTool("Merge");
            UIT4.PopupMenuTool Standard_CategoriesImportMenu = new UIT4.PopupMenuTool("CategoriesImportMenu");
            UIT4.PopupMenuTool Standard_CategoriesExportMenu = new UIT4.PopupMenuTool("CategoriesExportMenu");
            UIT4.ButtonTool Standard_ShowClassification = new UIT4.ButtonTool("ShowClassification");
            UIT4.ControlContainerTool Standard_GoTo1 = new UIT4.ControlContainerTool("GoTo");
            UIT4.ButtonTool Standard_ShowClassification1 = new UIT4.ButtonTool("ShowClassification");
            this.mainCategoryEditor = new CategoryEditor();
            this.contentPanel = new System.Windows.Forms.Panel();
            this.categoriesPanel = new System.Windows.Forms.Panel();
            this.goToEditor = new ZenlaNia.Controls.TextEditor();
            this._categoriesPanel_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.toolbarsManager = new ZenlaNia.Controls.ToolbarsManager(this.components);
            this._categoriesPanel_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._categoriesPanel_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._categoriesPanel_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.helpBox = new CitaviHelpBox();
            this.paddingPanel = new System.Windows.Forms.Panel();
            this.contentPanel.SuspendLayout();
            this.categoriesPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).BeginInit();
            this.paddingPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainCategoryEditor
            // 
            this.toolbarsManager.SetContextMenuUltra(this.mainCategoryEditor, "ContextMenu");
            this.mainCategoryEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainCategoryEditor.Location = new System.Drawing.Point(0, 76);
            this.mainCategoryEditor.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.mainCategoryEditor.Name = "mainCategoryEditor";
            this.mainCategoryEditor.Size = new System.Drawing.Size(564, 358);
            this.mainCategoryEditor.TabIndex = 1;
            this.mainCategoryEditor.MergeCategories += new ZenlaNia.Citavi.Shell.Controls.Editors.MergeCategoriesEventHandler(this.mainCategoryEditor_MergeCategories);
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.categoriesPanel);
            this.contentPanel.Cursor = System.Windows.Forms.Cursors.Default;
            this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPanel.Location = new System.Drawing.Point(20, 20);
            this.contentPanel.Margin = new System.Windows.Forms.Padding(0);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Padding = new System.Windows.Forms.Padding(0, 25, 0, 33);
            this.contentPanel.Size = new System.Drawing.Size(564, 434);
            this.contentPanel.TabIndex = 0;
            // 
            // categoriesPanel
            // 
            this.categoriesPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.categoriesPanel.Controls.Add(this.goToEditor);
            this.categoriesPanel.Controls.Add(this.mainCategoryEditor);
            this.categoriesPanel.Controls.Add(this._categoriesPanel_Toolbars_Dock_Area_Left);
            this.categoriesPanel.Controls.Add(this._categoriesPanel_Toolbars_Dock_Area_Right);
            this.categoriesPanel.Controls.Add(this._categoriesPanel_Toolbars_Dock_Area_Bottom);
            this.categoriesPanel.Controls.Add(this._categoriesPanel_Toolbars_Dock_Area_Top);
            this.categoriesPanel.Location = new System.Drawing.Point(0, 0);
            this.categoriesPanel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.categoriesPanel.Name = "categoriesPanel";
            this.categoriesPanel.Size = new System.Drawing.Size(564, 434);
            this.categoriesPanel.TabIndex = 2;
            // 
            // goToEditor
            // 
            this.goToEditor.AllowUndo = false;
            this.goToEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.FilterEditorFixedDropDown;
            this.goToEditor.Location = new System.Drawing.Point(477, 0);
            this.goToEditor.Name = "goToEditor";
            this.goToEditor.ResetTextOnLeave = true;
            this.goToEditor.Size = new System.Drawing.Size(44, 21);
            this.goToEditor.TabIndex = 0;
            this.goToEditor.TabStop = false;
            this.goToEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.goToEditor_CloseDropDownCustomForm);
            this.goToEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.goToEditor_InitializeDropDownCustomForm);
            this.goToEditor.UserInputChanged += new System.EventHandler(this.goToEditor_UserInputChanged);
            this.goToEditor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.goToEditor_KeyDown);
            // 
            // _categoriesPanel_Toolbars_Dock_Area_Left
            // 
            this._categoriesPanel_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._categoriesPanel_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.White;
            this._categoriesPanel_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._categoriesPanel_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._categoriesPanel_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 76);
            this._categoriesPanel_Toolbars_Dock_Area_Left.Name = "_categoriesPanel_Toolbars_Dock_Area_Left";
            this._categoriesPanel_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 358);
            this._categoriesPanel_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolbarsManager;
            // 
            // toolbarsManager
            // 
            this.toolbarsManager.DesignerFlags = 1;
            this.toolbarsManager.DockWithinContainer = this.categoriesPanel;
            this.toolbarsManager.DrawLineBelow = false;
            this.toolbarsManager.InheritColorScheme = false;
            this.toolbarsManager.ShowFullMenusDelay = 500;
            categoryListToolbar.DockedColumn = 0;
            categoryListToolbar.DockedRow = 0;
            Standard_MoveCategoryUp.InstanceProps.IsFirstInGroup = true;
            Standard_DeleteCategory.InstanceProps.IsFirstInGroup = true;
            Standard_ToolsMenu.InstanceProps.IsFirstInGroup = true;
            Standard_GoTo.CanSetWidth = true;
            Standard_GoTo.ControlName = "goToEditor";
            Standard_GoTo.InstanceProps.Width = 44;
            categoryListToolbar.NonInheritedTools.AddRange(new UIT4.ToolBase[] {
            Standard_NewCategory,
            Standard_NewSubcategory,
            Standard_MoveCategoryUp,
            Standard_MoveCategoryDown,
            Standard_PromoteCategory,
            Standard_DemoteCategory,
            Standard_ExpandAllCategories,
            Standard_CollapseAllCategories,
            Standard_DeleteCategory,
            Standard_ToolsMenu,
            Standard_GoTo});
            categoryListToolbar.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
            categoryListToolbar.Text = "Standard";
            this.toolbarsManager.Toolbars.AddRange(new UIT4.UltraToolbar[] {
            categoryListToolbar});
            appearance1.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.CategoryAdd;
            cmenuMain_NewCategory.SharedPropsInternal.AppearancesSmall.Appearance = appearance1;
            cmenuMain_NewCategory.SharedPropsInternal.Caption = "NewCategory";
            cmenuMain_NewCategory.SharedPropsInternal.DisplayStyle = UIT4.ToolDisplayStyle.TextOnlyAlways;
            appearance2.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Delete;
            cmenuMain_DeleteCategory.SharedPropsInternal.AppearancesSmall.Appearance = appearance2;
            cmenuMain_DeleteCategory.SharedPropsInternal.Caption = "DeleteCategory";
            cmenuMain_DeleteCategory.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.Del;
            cmenuMain_RenameCategory.SharedPropsInternal.Caption = "RenameCategory";
            cmenuMain_RenameCategory.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.F2;
            cmenuMain.SharedPropsInternal.Caption = "ContextMenu";
            ContextMenu_RenameCategory.InstanceProps.IsFirstInGroup = true;
            ContextMenu_MoveCategoryUp.InstanceProps.IsFirstInGroup = true;
            ContextMenu_PromoteCategory.InstanceProps.IsFirstInGroup = true;
            ContextMenu_ExpandAllCategories.InstanceProps.IsFirstInGroup = true;
            cmenuMain.Tools.AddRange(new UIT4.ToolBase[] {
            ContextMenu_NewCategory,
            ContextMenu_NewSubcategory,
            ContextMenu_RenameCategory,
            ContextMenu_DeleteCategory,
            ContextMenu_MoveCategoryUp,
            ContextMenu_MoveCategoryDown,
            ContextMenu_PromoteCategory,
            ContextMenu_DemoteCategory,
            ContextMenu_ExpandAllCategories,
            ContextMenu_CollapseAllCategories});
            appearance3.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ArrowBlueUp;
            cmenuMain_MoveCategoryUp.SharedPropsInternal.AppearancesSmall.Appearance = appearance3;
            cmenuMain_MoveCategoryUp.SharedPropsInternal.Caption = "MoveCategoryUp";
            appearance4.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ArrowBlueDown;
            cmenuMain_MoveCategoryDown.SharedPropsInternal.AppearancesSmall.Appearance = appearance4;
            cmenuMain_MoveCategoryDown.SharedPropsInternal.Caption = "MoveCategoryDown";
            appearance5.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ArrowBlueLeft;
            cmenuMain_PromoteCategory.SharedPropsInternal.AppearancesSmall.Appearance = appearance5;
            cmenuMain_PromoteCategory.SharedPropsInternal.Caption = "PromoteCategory";
            appearance6.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ArrowBlueRight;
            cmenuMain_DemoteCategory.SharedPropsInternal.AppearancesSmall.Appearance = appearance6;
            cmenuMain_DemoteCategory.SharedPropsInternal.Caption = "DemoteCategory";
            MenuBar_ImportFromWordDocument.SharedPropsInternal.Caption = "ImportFromWordDocument";
            MenuBar_ExportToWord.SharedPropsInternal.Caption = "ExportToWord";
            Standard_ImportFromCitaviProject.SharedPropsInternal.Caption = "ImportFromCitaviProject";
            appearance7.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Merge;
            Standard_Merge.SharedPropsInternal.AppearancesSmall.Appearance = appearance7;
            Standard_Merge.SharedPropsInternal.Caption = "Merge";
            Standard_ImportFromMindManager.SharedPropsInternal.Caption = "ImportFromMindManager";
            Standard_ExportToMindManager.SharedPropsInternal.Caption = "ExportToMindManager";
            appearance8.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ExpandAllCategories;
            Standard_ExpandAllCategories1.SharedPropsInternal.AppearancesSmall.Appearance = appearance8;
            Standard_ExpandAllCategories1.SharedPropsInternal.Caption = "ExpandAllCategories";
            appearance9.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.CollapseAllCategories;
            Standard_CollapseAllCategories1.SharedPropsInternal.AppearancesSmall.Appearance = appearance9;
            Standard_CollapseAllCategories1.SharedPropsInternal.Caption = "CollapseAllCategories";
            Standard_ImportFromFreeMind.SharedPropsInternal.Caption = "ImportFromFreeMind";
            Standard_ExportToFreeMind.SharedPropsInternal.Caption = "ExportToFreeMind";
            appearance10.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.CategoryAdd;
            MenuBar_NewSubcategory.SharedPropsInternal.AppearancesSmall.Appearance = appearance10;
            MenuBar_NewSubcategory.SharedPropsInternal.Caption = "NewSubcategory";
            MenuBar_NewSubcategory.SharedPropsInternal.DisplayStyle = UIT4.ToolDisplayStyle.TextOnlyAlways;
            MenuBar_CategoriesImportMenu.SharedPropsInternal.Caption = "CategoriesImportMenu";
            MenuBar_CategoriesImportMenu.Tools.AddRange(new UIT4.ToolBase[] {
            MenuBar_CategoriesImportMenu_ImportFromCitaviProject,
            MenuBar_CategoriesImportMenu_ImportFromConceptDraw,
            MenuBar_CategoriesImportMenu_ImportFromFreeMind,
            MenuBar_CategoriesImportMenu_ImportFromMindManager,
            MenuBar_CategoriesImportMenu_ImportFromWordDocument,
            MenuBar_CategoriesImportMenu_ImportFromWriter});
            MenuBar_CategoriesExportMenu.SharedPropsInternal.Caption = "CategoriesExportMenu";
            MenuBar_CategoriesExportMenu_ExportToConceptDraw.InstanceProps.IsFirstInGroup = true;
            MenuBar_CategoriesExportMenu.Tools.AddRange(new UIT4.ToolBase[] {
            MenuBar_CategoriesExportMenu_ExportToWord,
            MenuBar_CategoriesExportMenu_ExportToWriter,
            MenuBar_CategoriesExportMenu_ExportToConceptDraw,
            MenuBar_CategoriesExportMenu_ExportToFreeMind,
            MenuBar_CategoriesExportMenu_ExportToMindManager});
            Standard_ImportFromWriter.SharedPropsInternal.Caption = "ImportFromWriter";
            Standard_ExportToWriter.SharedPropsInternal.Caption = "ExportToWriter";
            Standard_ImportFromConceptDraw.SharedPropsInternal.Caption = "ImportFromConceptDraw";
            Standard_ExportToConceptDraw.SharedPropsInternal.Caption = "ExportToConceptDraw";
            Standard_ToolsMenu1.DropDownArrowStyle = Infragistics.Win.UltraWinToolbars.DropDownArrowStyle.None;
            appearance11.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Gear;
            Standard_ToolsMenu1.SharedPropsInternal.AppearancesSmall.Appearance = appearance11;
            Standard_ToolsMenu1.SharedPropsInternal.Caption = "ToolsMenu";
            Standard_ToolsMenu1.SharedPropsInternal.DisplayStyle = UIT4.ToolDisplayStyle.TextOnlyInMenus;
            Standard_RenameCategory.InstanceProps.IsFirstInGroup = true;
            Standard_CategoriesImportMenu.InstanceProps.IsFirstInGroup = true;
            Standard_ShowClassification.InstanceProps.IsFirstInGroup = true;
            Standard_ToolsMenu1.Tools.AddRange(new UIT4.ToolBase[] {
            Standard_RenameCategory,
            Standard_Merge1,
            Standard_CategoriesImportMenu,
            Standard_CategoriesExportMenu,
            Standard_ShowClassification});
            Standard_GoTo1.CanSetWidth = true;
            Standard_GoTo1.ControlName = "goToEditor";
            Standard_GoTo1.SharedPropsInternal.Caption = "GoTo";
            Standard_GoTo1.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlE;
            Standard_GoTo1.SharedPropsInternal.Spring = true;
            Standard_GoTo1.SharedPropsInternal.Width = 44;
            Standard_ShowClassification1.SharedPropsInternal.Caption = "ShowClassification";
            this.toolbarsManager.Tools.AddRange(new UIT4.ToolBase[] {
            cmenuMain_NewCategory,
            cmenuMain_DeleteCategory,
            cmenuMain_RenameCategory,
            cmenuMain,
            cmenuMain_MoveCategoryUp,
            cmenuMain_MoveCategoryDown,
            cmenuMain_PromoteCategory,
            cmenuMain_DemoteCategory,
            MenuBar_ImportFromWordDocument,
            MenuBar_ExportToWord,
            Standard_ImportFromCitaviProject,
            Standard_Merge,
            Standard_ImportFromMindManager,
            Standard_ExportToMindManager,
            Standard_ExpandAllCategories1,
            Standard_CollapseAllCategories1,
            Standard_ImportFromFreeMind,
            Standard_ExportToFreeMind,
            MenuBar_NewSubcategory,
            MenuBar_CategoriesImportMenu,
            MenuBar_CategoriesExportMenu,
            Standard_ImportFromWriter,
            Standard_ExportToWriter,
            Standard_ImportFromConceptDraw,
            Standard_ExportToConceptDraw,
            Standard_ToolsMenu1,
            Standard_GoTo1,
            Standard_ShowClassification1});
            // 
            // _categoriesPanel_Toolbars_Dock_Area_Right
            // 
            this._categoriesPanel_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._categoriesPanel_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.White;
            this._categoriesPanel_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._categoriesPanel_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._categoriesPanel_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(564, 76);
            this._categoriesPanel_Toolbars_Dock_Area_Right.Name = "_categoriesPanel_Toolbars_Dock_Area_Right";
            this._categoriesPanel_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 358);
            this._categoriesPanel_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolbarsManager;
            // 
            // _categoriesPanel_Toolbars_Dock_Area_Bottom
            // 
            this._categoriesPanel_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._categoriesPanel_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.White;
            this._categoriesPanel_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._categoriesPanel_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._categoriesPanel_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 434);
            this._categoriesPanel_Toolbars_Dock_Area_Bottom.Name = "_categoriesPanel_Toolbars_Dock_Area_Bottom";
            this._categoriesPanel_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(564, 0);
            this._categoriesPanel_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolbarsManager;
            // 
            // _categoriesPanel_Toolbars_Dock_Area_Top
            // 
            this._categoriesPanel_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._categoriesPanel_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.White;
            this._categoriesPanel_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._categoriesPanel_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._categoriesPanel_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._categoriesPanel_Toolbars_Dock_Area_Top.Name = "_categoriesPanel_Toolbars_Dock_Area_Top";
            this._categoriesPanel_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(564, 76);
            this._categoriesPanel_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolbarsManager;
            // 
            // helpBox
            // 
            this.helpBox.Dock = System.Windows.Forms.DockStyle.Right;
            this.helpBox.Location = new System.Drawing.Point(604, 0);
            this.helpBox.Name = "helpBox";
            this.helpBox.Size = new System.Drawing.Size(200, 464);
            this.helpBox.TabIndex = 0;
            // 
            // paddingPanel
            // 
            this.paddingPanel.Controls.Add(this.contentPanel);
            this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.paddingPanel.Location = new System.Drawing.Point(0, 0);
            this.paddingPanel.Name = "paddingPanel";
            this.paddingPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
            this.paddingPanel.Size = new System.Drawing.Size(604, 464);
            this.paddingPanel.TabIndex = 0;
            // 
            // CategoryList
            // 
            this.ClientSize = new System.Drawing.Size(804, 464);
            this.Controls.Add(this.paddingPanel);
            this.Controls.Add(this.helpBox);
            this.MinimumSize = new System.Drawing.Size(820, 500);
            this.Name = "CategoryList";
            this.StaticHelpContext = ZenlaNia.Citavi.HelpContext.Categories;
            this.Text = "Kategorien";
            this.contentPanel.ResumeLayout(false);
            this.categoriesPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).EndInit();
            this.paddingPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion Private Methods 
    }
}
