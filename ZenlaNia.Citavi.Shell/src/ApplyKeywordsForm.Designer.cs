namespace ZenlaNia.Citavi.Shell
{
	partial class ApplyKeywordsForm
	{
		private global::System.ComponentModel.IContainer components;

		[global::System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
		private void InitializeComponent()
		{
			this.components = new global::System.ComponentModel.Container();
			global::Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new global::Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
			global::Infragistics.Win.Appearance appearance1 = new global::Infragistics.Win.Appearance();
			global::Infragistics.Win.Appearance appearance2 = new global::Infragistics.Win.Appearance();
			global::Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new global::Infragistics.Win.UltraWinToolbars.UltraToolbar("Standard");
			global::Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new global::Infragistics.Win.UltraWinToolbars.ButtonTool("New");
			global::Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new global::Infragistics.Win.UltraWinToolbars.ButtonTool("EditKeyword");
			global::Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool1 = new global::Infragistics.Win.UltraWinToolbars.ControlContainerTool("GoTo");
			global::Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new global::Infragistics.Win.UltraWinToolbars.ButtonTool("New");
			global::Infragistics.Win.Appearance appearance11 = new global::Infragistics.Win.Appearance();
			global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(ApplyKeywordsForm));
			global::Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new global::Infragistics.Win.UltraWinToolbars.ButtonTool("EditKeyword");
			global::Infragistics.Win.Appearance appearance12 = new global::Infragistics.Win.Appearance();
			global::Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool2 = new global::Infragistics.Win.UltraWinToolbars.ControlContainerTool("GoTo");
			global::Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new global::Infragistics.Win.UltraWinToolbars.ButtonTool("AddKeyword");
			global::Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new global::Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
			global::Infragistics.Win.Appearance appearance20 = new global::Infragistics.Win.Appearance();
			global::Infragistics.Win.Appearance appearance21 = new global::Infragistics.Win.Appearance();
			global::Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar2 = new global::Infragistics.Win.UltraWinToolbars.UltraToolbar("Standard");
			global::Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new global::Infragistics.Win.UltraWinToolbars.ButtonTool("EditKeyword");
			global::Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new global::Infragistics.Win.UltraWinToolbars.ButtonTool("EditKeyword");
			global::Infragistics.Win.Appearance appearance22 = new global::Infragistics.Win.Appearance();
			global::Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new global::Infragistics.Win.UltraWinToolbars.ButtonTool("SelectAll");
			global::Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new global::Infragistics.Win.UltraWinToolbars.ButtonTool("RemoveKeyword");
			global::Infragistics.Win.Appearance appearance30 = new global::Infragistics.Win.Appearance();
			global::Infragistics.Win.Appearance appearance31 = new global::Infragistics.Win.Appearance();
			this.paddingPanel = new System.Windows.Forms.Panel();
			this.contentPanel = new System.Windows.Forms.Panel();
			this.titleLabel = new ZenlaNia.Controls.Label();
			this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.allKeywordsPanel = new System.Windows.Forms.Panel();
			this.goToEditor = new ZenlaNia.Controls.TextEditor();
			this.allKeywordsGrid = new ZenlaNia.Controls.UltraGrid();
			this.allKeywordsLabel = new ZenlaNia.Controls.Label();
			this._allKeywordsPanel_Toolbars_Dock_Area_Left = new global::Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.toolbarsManagerAll = new ZenlaNia.Controls.ToolbarsManager(this.components);
			this._allKeywordsPanel_Toolbars_Dock_Area_Right = new global::Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._allKeywordsPanel_Toolbars_Dock_Area_Bottom = new global::Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._allKeywordsPanel_Toolbars_Dock_Area_Top = new global::Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.selectedKeywordsPanel = new System.Windows.Forms.Panel();
			this.selectedKeywordsGrid = new ZenlaNia.Controls.UltraGrid();
			this.selectedKeywordsLabel = new ZenlaNia.Controls.Label();
			this._selectedKeywordsPanel_Toolbars_Dock_Area_Left = new global::Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.toolbarsManagerSelected = new ZenlaNia.Controls.ToolbarsManager(this.components);
			this._selectedKeywordsPanel_Toolbars_Dock_Area_Right = new global::Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._selectedKeywordsPanel_Toolbars_Dock_Area_Bottom = new global::Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._selectedKeywordsPanel_Toolbars_Dock_Area_Top = new global::Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.buttonsPanel = new System.Windows.Forms.Panel();
			this.removeButton = new ZenlaNia.Controls.ImageButton();
			this.addButton = new ZenlaNia.Controls.ImageButton();
			this.cancelledButton = new ZenlaNia.Controls.Button();
			this.okButton = new ZenlaNia.Controls.Button();
			this.referenceLabel = new ZenlaNia.Controls.Label();
			this.shortTitleOrCoreStatementLabel = new ZenlaNia.Controls.Label();
			this.redrawPanel_Fill_Panel = new System.Windows.Forms.Panel();
			this.helpBox = new Citavi.Shell.Controls.Help.CitaviHelpBox();
			this.paddingPanel.SuspendLayout();
			this.contentPanel.SuspendLayout();
			this.mainTableLayoutPanel.SuspendLayout();
			this.allKeywordsPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.allKeywordsGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.toolbarsManagerAll)).BeginInit();
			this.selectedKeywordsPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.selectedKeywordsGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.toolbarsManagerSelected)).BeginInit();
			this.buttonsPanel.SuspendLayout();
			this.redrawPanel_Fill_Panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// paddingPanel
			// 
			this.paddingPanel.Controls.Add(this.contentPanel);
			this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.paddingPanel.Location = new global::System.Drawing.Point(0, 0);
			this.paddingPanel.Margin = new global::System.Windows.Forms.Padding(0);
			this.paddingPanel.Name = "paddingPanel";
			this.paddingPanel.Padding = new global::System.Windows.Forms.Padding(20, 20, 20, 10);
			this.paddingPanel.Size = new global::System.Drawing.Size(554, 464);
			this.paddingPanel.TabIndex = 0;
			// 
			// contentPanel
			// 
			this.contentPanel.Controls.Add(this.titleLabel);
			this.contentPanel.Controls.Add(this.mainTableLayoutPanel);
			this.contentPanel.Controls.Add(this.cancelledButton);
			this.contentPanel.Controls.Add(this.okButton);
			this.contentPanel.Controls.Add(this.referenceLabel);
			this.contentPanel.Controls.Add(this.shortTitleOrCoreStatementLabel);
			this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.contentPanel.Location = new System.Drawing.Point(20, 20);
			this.contentPanel.Name = "contentPanel";
			this.contentPanel.Padding = new global::System.Windows.Forms.Padding(0, 85, 0, 33);
			this.contentPanel.Size = new global::System.Drawing.Size(514, 434);
			this.contentPanel.TabIndex = 4;
			// 
			// titleLabel
			// 
			this.titleLabel.Location = new global::System.Drawing.Point(0, 0);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new global::System.Drawing.Size(170, 21);
			this.titleLabel.Style = ZenlaNia.Controls.LabelStyle.Subhead;
			this.titleLabel.TabIndex = 0;
			this.titleLabel.Text = "Schlagwörter zuweisen";
			// 
			// mainTableLayoutPanel
			// 
			this.mainTableLayoutPanel.ColumnCount = 3;
			this.mainTableLayoutPanel.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Percent, 50F));
			this.mainTableLayoutPanel.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Absolute, 120F));
			this.mainTableLayoutPanel.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Percent, 50F));
			this.mainTableLayoutPanel.Controls.Add(this.allKeywordsPanel, 0, 0);
			this.mainTableLayoutPanel.Controls.Add(this.selectedKeywordsPanel, 2, 0);
			this.mainTableLayoutPanel.Controls.Add(this.buttonsPanel, 1, 0);
			this.mainTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainTableLayoutPanel.Location = new global::System.Drawing.Point(0, 85);
			this.mainTableLayoutPanel.Margin = new global::System.Windows.Forms.Padding(0, 0, 0, 10);
			this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
			this.mainTableLayoutPanel.RowCount = 1;
			this.mainTableLayoutPanel.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Percent, 100F));
			this.mainTableLayoutPanel.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 425F));
			this.mainTableLayoutPanel.Size = new global::System.Drawing.Size(514, 316);
			this.mainTableLayoutPanel.TabIndex = 1;
			// 
			// allKeywordsPanel
			// 
			this.allKeywordsPanel.Controls.Add(this.goToEditor);
			this.allKeywordsPanel.Controls.Add(this.allKeywordsGrid);
			this.allKeywordsPanel.Controls.Add(this.allKeywordsLabel);
			this.allKeywordsPanel.Controls.Add(this._allKeywordsPanel_Toolbars_Dock_Area_Left);
			this.allKeywordsPanel.Controls.Add(this._allKeywordsPanel_Toolbars_Dock_Area_Right);
			this.allKeywordsPanel.Controls.Add(this._allKeywordsPanel_Toolbars_Dock_Area_Bottom);
			this.allKeywordsPanel.Controls.Add(this._allKeywordsPanel_Toolbars_Dock_Area_Top);
			this.allKeywordsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.allKeywordsPanel.Location = new global::System.Drawing.Point(0, 0);
			this.allKeywordsPanel.Margin = new global::System.Windows.Forms.Padding(0);
			this.allKeywordsPanel.Name = "allKeywordsPanel";
			this.allKeywordsPanel.Padding = new global::System.Windows.Forms.Padding(0, 30, 0, 0);
			this.allKeywordsPanel.Size = new global::System.Drawing.Size(197, 316);
			this.allKeywordsPanel.TabIndex = 0;
			// 
			// goToEditor
			// 
			this.goToEditor.AllowUndo = false;
			this.goToEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.Search;
			this.goToEditor.Location = new global::System.Drawing.Point(154, 31);
			this.goToEditor.Name = "goToEditor";
			this.goToEditor.ResetTextOnLeave = true;
			this.goToEditor.Size = new global::System.Drawing.Size(33, 21);
			this.goToEditor.TabIndex = 9;
			this.goToEditor.TabStop = false;
			this.goToEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.goToEditor_InitializeDropDownCustomForm);
			this.goToEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.goToEditor_CloseDropDownCustomForm);
			this.goToEditor.UserInputChanged += new global::System.EventHandler(this.goToEditor_UserInputChanged);
			this.goToEditor.Enter += new global::System.EventHandler(this.goToEditor_Enter);
			this.goToEditor.Leave += new global::System.EventHandler(this.goToEditor_Leave);
			this.goToEditor.KeyDown += new global::System.Windows.Forms.KeyEventHandler(this.goToEditor_KeyDown);
			// 
			// allKeywordsGrid
			// 
			this.allKeywordsGrid.DisplayLayout.AutoFitStyle = global::Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			ultraGridBand1.ColHeadersVisible = false;
			this.allKeywordsGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
			this.allKeywordsGrid.DisplayLayout.BorderStyle = global::Infragistics.Win.UIElementBorderStyle.Solid;
			this.allKeywordsGrid.DisplayLayout.GroupByBox.Hidden = true;
			this.allKeywordsGrid.DisplayLayout.GroupByBox.Prompt = "Drag a column header here to group by that column.";
			this.allKeywordsGrid.DisplayLayout.MaxBandDepth = 1;
			this.allKeywordsGrid.DisplayLayout.MaxRowScrollRegions = 1;
			this.allKeywordsGrid.DisplayLayout.Override.AllowAddNew = global::Infragistics.Win.UltraWinGrid.AllowAddNew.No;
			this.allKeywordsGrid.DisplayLayout.Override.AllowDelete = global::Infragistics.Win.DefaultableBoolean.False;
			this.allKeywordsGrid.DisplayLayout.Override.AllowUpdate = global::Infragistics.Win.DefaultableBoolean.False;
			this.allKeywordsGrid.DisplayLayout.Override.BorderStyleCell = global::Infragistics.Win.UIElementBorderStyle.None;
			this.allKeywordsGrid.DisplayLayout.Override.BorderStyleRow = global::Infragistics.Win.UIElementBorderStyle.None;
			appearance1.TextTrimming = global::Infragistics.Win.TextTrimming.EllipsisCharacter;
			this.allKeywordsGrid.DisplayLayout.Override.CellAppearance = appearance1;
			this.allKeywordsGrid.DisplayLayout.Override.CellClickAction = global::Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			this.allKeywordsGrid.DisplayLayout.Override.FixedHeaderIndicator = global::Infragistics.Win.UltraWinGrid.FixedHeaderIndicator.None;
			appearance2.TextVAlignAsString = "Middle";
			this.allKeywordsGrid.DisplayLayout.Override.RowAppearance = appearance2;
			this.allKeywordsGrid.DisplayLayout.Override.RowSelectors = global::Infragistics.Win.DefaultableBoolean.False;
			this.allKeywordsGrid.DisplayLayout.Override.SelectTypeRow = global::Infragistics.Win.UltraWinGrid.SelectType.Extended;
			this.allKeywordsGrid.DisplayLayout.ScrollBounds = global::Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
			this.allKeywordsGrid.DisplayLayout.ScrollStyle = global::Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			this.allKeywordsGrid.DisplayLayout.TabNavigation = global::Infragistics.Win.UltraWinGrid.TabNavigation.NextControl;
			this.allKeywordsGrid.DisplayLayout.ViewStyle = global::Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
			this.allKeywordsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.allKeywordsGrid.Location = new global::System.Drawing.Point(0, 57);
			this.allKeywordsGrid.Margin = new global::System.Windows.Forms.Padding(0);
			this.allKeywordsGrid.Name = "allKeywordsGrid";
			this.allKeywordsGrid.Size = new global::System.Drawing.Size(197, 259);
			this.allKeywordsGrid.TabIndex = 1;
			this.allKeywordsGrid.InitializeLayout += new global::Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.allKeywordsGrid_InitializeLayout);
			this.allKeywordsGrid.MouseDoubleClick += new global::System.Windows.Forms.MouseEventHandler(this.grid_MouseDoubleClick);
			// 
			// allKeywordsLabel
			// 
			this.allKeywordsLabel.Anchor = ((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left) 
            | global::System.Windows.Forms.AnchorStyles.Right)));
			this.allKeywordsLabel.Location = new global::System.Drawing.Point(0, 0);
			this.allKeywordsLabel.Margin = new global::System.Windows.Forms.Padding(0);
			this.allKeywordsLabel.Name = "allKeywordsLabel";
			this.allKeywordsLabel.Size = new global::System.Drawing.Size(114, 19);
			this.allKeywordsLabel.Style = ZenlaNia.Controls.LabelStyle.Header;
			this.allKeywordsLabel.TabIndex = 0;
			this.allKeywordsLabel.Text = "Alle Schlagwörter";
			// 
			// _allKeywordsPanel_Toolbars_Dock_Area_Left
			// 
			this._allKeywordsPanel_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._allKeywordsPanel_Toolbars_Dock_Area_Left.BackColor = global::System.Drawing.Color.White;
			this._allKeywordsPanel_Toolbars_Dock_Area_Left.DockedPosition = global::Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._allKeywordsPanel_Toolbars_Dock_Area_Left.ForeColor = global::System.Drawing.SystemColors.ControlText;
			this._allKeywordsPanel_Toolbars_Dock_Area_Left.Location = new global::System.Drawing.Point(0, 57);
			this._allKeywordsPanel_Toolbars_Dock_Area_Left.Name = "_allKeywordsPanel_Toolbars_Dock_Area_Left";
			this._allKeywordsPanel_Toolbars_Dock_Area_Left.Size = new global::System.Drawing.Size(0, 259);
			this._allKeywordsPanel_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolbarsManagerAll;
			// 
			// toolbarsManagerAll
			// 
			this.toolbarsManagerAll.DesignerFlags = 1;
			this.toolbarsManagerAll.DockWithinContainer = this.allKeywordsPanel;
			this.toolbarsManagerAll.DrawLineBelow = false;
			this.toolbarsManagerAll.InheritColorScheme = false;
			this.toolbarsManagerAll.ShowFullMenusDelay = 500;
			ultraToolbar1.DockedColumn = 0;
			ultraToolbar1.DockedRow = 0;
			buttonTool1.InstanceProps.IsFirstInGroup = true;
			controlContainerTool1.CanSetWidth = true;
			controlContainerTool1.ControlName = "goToEditor";
			controlContainerTool1.InstanceProps.IsFirstInGroup = true;
			ultraToolbar1.NonInheritedTools.AddRange(new global::Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool2,
            controlContainerTool1});
			ultraToolbar1.Text = "Standard";
			this.toolbarsManagerAll.Toolbars.AddRange(new global::Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1});
			this.toolbarsManagerAll.ToolbarSettings.ToolDisplayStyle = global::Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyInMenus;
			appearance11.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.KeywordAdd;
			buttonTool3.SharedPropsInternal.AppearancesSmall.Appearance = appearance11;
			buttonTool3.SharedPropsInternal.Caption = "New";
			buttonTool3.SharedPropsInternal.DisplayStyle = global::Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
			buttonTool3.SharedPropsInternal.Shortcut = global::System.Windows.Forms.Shortcut.CtrlN;
			appearance12.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Edit;
			buttonTool4.SharedPropsInternal.AppearancesSmall.Appearance = appearance12;
			buttonTool4.SharedPropsInternal.Caption = "EditKeyword";
			controlContainerTool2.CanSetWidth = true;
			controlContainerTool2.ControlName = "goToEditor";
			controlContainerTool2.SharedPropsInternal.Caption = "GoTo";
			controlContainerTool2.SharedPropsInternal.Shortcut = global::System.Windows.Forms.Shortcut.CtrlE;
			controlContainerTool2.SharedPropsInternal.Spring = true;
			buttonTool5.SharedPropsInternal.Caption = "AddKeyword";
			this.toolbarsManagerAll.Tools.AddRange(new global::Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool3,
            buttonTool4,
            controlContainerTool2,
            buttonTool5});
			// 
			// _allKeywordsPanel_Toolbars_Dock_Area_Right
			// 
			this._allKeywordsPanel_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._allKeywordsPanel_Toolbars_Dock_Area_Right.BackColor = global::System.Drawing.Color.White;
			this._allKeywordsPanel_Toolbars_Dock_Area_Right.DockedPosition = global::Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._allKeywordsPanel_Toolbars_Dock_Area_Right.ForeColor = global::System.Drawing.SystemColors.ControlText;
			this._allKeywordsPanel_Toolbars_Dock_Area_Right.Location = new global::System.Drawing.Point(197, 57);
			this._allKeywordsPanel_Toolbars_Dock_Area_Right.Name = "_allKeywordsPanel_Toolbars_Dock_Area_Right";
			this._allKeywordsPanel_Toolbars_Dock_Area_Right.Size = new global::System.Drawing.Size(0, 259);
			this._allKeywordsPanel_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolbarsManagerAll;
			// 
			// _allKeywordsPanel_Toolbars_Dock_Area_Bottom
			// 
			this._allKeywordsPanel_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._allKeywordsPanel_Toolbars_Dock_Area_Bottom.BackColor = global::System.Drawing.Color.White;
			this._allKeywordsPanel_Toolbars_Dock_Area_Bottom.DockedPosition = global::Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._allKeywordsPanel_Toolbars_Dock_Area_Bottom.ForeColor = global::System.Drawing.SystemColors.ControlText;
			this._allKeywordsPanel_Toolbars_Dock_Area_Bottom.Location = new global::System.Drawing.Point(0, 316);
			this._allKeywordsPanel_Toolbars_Dock_Area_Bottom.Name = "_allKeywordsPanel_Toolbars_Dock_Area_Bottom";
			this._allKeywordsPanel_Toolbars_Dock_Area_Bottom.Size = new global::System.Drawing.Size(197, 0);
			this._allKeywordsPanel_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolbarsManagerAll;
			// 
			// _allKeywordsPanel_Toolbars_Dock_Area_Top
			// 
			this._allKeywordsPanel_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._allKeywordsPanel_Toolbars_Dock_Area_Top.BackColor = global::System.Drawing.Color.White;
			this._allKeywordsPanel_Toolbars_Dock_Area_Top.DockedPosition = global::Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._allKeywordsPanel_Toolbars_Dock_Area_Top.ForeColor = global::System.Drawing.SystemColors.ControlText;
			this._allKeywordsPanel_Toolbars_Dock_Area_Top.Location = new global::System.Drawing.Point(0, 30);
			this._allKeywordsPanel_Toolbars_Dock_Area_Top.Name = "_allKeywordsPanel_Toolbars_Dock_Area_Top";
			this._allKeywordsPanel_Toolbars_Dock_Area_Top.Size = new global::System.Drawing.Size(197, 27);
			this._allKeywordsPanel_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolbarsManagerAll;
			// 
			// selectedKeywordsPanel
			// 
			this.selectedKeywordsPanel.Controls.Add(this.selectedKeywordsGrid);
			this.selectedKeywordsPanel.Controls.Add(this.selectedKeywordsLabel);
			this.selectedKeywordsPanel.Controls.Add(this._selectedKeywordsPanel_Toolbars_Dock_Area_Left);
			this.selectedKeywordsPanel.Controls.Add(this._selectedKeywordsPanel_Toolbars_Dock_Area_Right);
			this.selectedKeywordsPanel.Controls.Add(this._selectedKeywordsPanel_Toolbars_Dock_Area_Bottom);
			this.selectedKeywordsPanel.Controls.Add(this._selectedKeywordsPanel_Toolbars_Dock_Area_Top);
			this.selectedKeywordsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.selectedKeywordsPanel.Location = new global::System.Drawing.Point(317, 0);
			this.selectedKeywordsPanel.Margin = new global::System.Windows.Forms.Padding(0);
			this.selectedKeywordsPanel.Name = "selectedKeywordsPanel";
			this.selectedKeywordsPanel.Padding = new global::System.Windows.Forms.Padding(0, 30, 0, 0);
			this.selectedKeywordsPanel.Size = new global::System.Drawing.Size(197, 316);
			this.selectedKeywordsPanel.TabIndex = 2;
			// 
			// selectedKeywordsGrid
			// 
			this.selectedKeywordsGrid.DisplayLayout.AutoFitStyle = global::Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			ultraGridBand2.ColHeadersVisible = false;
			this.selectedKeywordsGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
			this.selectedKeywordsGrid.DisplayLayout.BorderStyle = global::Infragistics.Win.UIElementBorderStyle.Solid;
			this.selectedKeywordsGrid.DisplayLayout.GroupByBox.Hidden = true;
			this.selectedKeywordsGrid.DisplayLayout.GroupByBox.Prompt = "Drag a column header here to group by that column.";
			this.selectedKeywordsGrid.DisplayLayout.MaxBandDepth = 1;
			this.selectedKeywordsGrid.DisplayLayout.MaxRowScrollRegions = 1;
			this.selectedKeywordsGrid.DisplayLayout.Override.AllowAddNew = global::Infragistics.Win.UltraWinGrid.AllowAddNew.No;
			this.selectedKeywordsGrid.DisplayLayout.Override.AllowDelete = global::Infragistics.Win.DefaultableBoolean.False;
			this.selectedKeywordsGrid.DisplayLayout.Override.AllowUpdate = global::Infragistics.Win.DefaultableBoolean.False;
			this.selectedKeywordsGrid.DisplayLayout.Override.BorderStyleCell = global::Infragistics.Win.UIElementBorderStyle.None;
			this.selectedKeywordsGrid.DisplayLayout.Override.BorderStyleRow = global::Infragistics.Win.UIElementBorderStyle.None;
			appearance20.TextTrimming = global::Infragistics.Win.TextTrimming.EllipsisCharacter;
			this.selectedKeywordsGrid.DisplayLayout.Override.CellAppearance = appearance20;
			this.selectedKeywordsGrid.DisplayLayout.Override.CellClickAction = global::Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			this.selectedKeywordsGrid.DisplayLayout.Override.FixedHeaderIndicator = global::Infragistics.Win.UltraWinGrid.FixedHeaderIndicator.None;
			appearance21.TextVAlignAsString = "Middle";
			this.selectedKeywordsGrid.DisplayLayout.Override.RowAppearance = appearance21;
			this.selectedKeywordsGrid.DisplayLayout.Override.RowSelectors = global::Infragistics.Win.DefaultableBoolean.False;
			this.selectedKeywordsGrid.DisplayLayout.Override.SelectTypeRow = global::Infragistics.Win.UltraWinGrid.SelectType.Extended;
			this.selectedKeywordsGrid.DisplayLayout.ScrollBounds = global::Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
			this.selectedKeywordsGrid.DisplayLayout.ScrollStyle = global::Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			this.selectedKeywordsGrid.DisplayLayout.TabNavigation = global::Infragistics.Win.UltraWinGrid.TabNavigation.NextControl;
			this.selectedKeywordsGrid.DisplayLayout.ViewStyle = global::Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
			this.selectedKeywordsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.selectedKeywordsGrid.Location = new global::System.Drawing.Point(0, 57);
			this.selectedKeywordsGrid.Margin = new global::System.Windows.Forms.Padding(0);
			this.selectedKeywordsGrid.Name = "selectedKeywordsGrid";
			this.selectedKeywordsGrid.Size = new global::System.Drawing.Size(197, 259);
			this.selectedKeywordsGrid.TabIndex = 4;
			this.selectedKeywordsGrid.InitializeLayout += new global::Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.selectedKeywordsGrid_InitializeLayout);
			this.selectedKeywordsGrid.MouseDoubleClick += new global::System.Windows.Forms.MouseEventHandler(this.grid_MouseDoubleClick);
			// 
			// selectedKeywordsLabel
			// 
			this.selectedKeywordsLabel.Anchor = ((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left) 
            | global::System.Windows.Forms.AnchorStyles.Right)));
			this.selectedKeywordsLabel.Location = new global::System.Drawing.Point(0, 0);
			this.selectedKeywordsLabel.Margin = new global::System.Windows.Forms.Padding(0);
			this.selectedKeywordsLabel.Name = "selectedKeywordsLabel";
			this.selectedKeywordsLabel.Size = new global::System.Drawing.Size(170, 19);
			this.selectedKeywordsLabel.Style = ZenlaNia.Controls.LabelStyle.Header;
			this.selectedKeywordsLabel.TabIndex = 0;
			this.selectedKeywordsLabel.Text = "Ausgewählte Schlagwörter";
			// 
			// _selectedKeywordsPanel_Toolbars_Dock_Area_Left
			// 
			this._selectedKeywordsPanel_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._selectedKeywordsPanel_Toolbars_Dock_Area_Left.BackColor = global::System.Drawing.Color.White;
			this._selectedKeywordsPanel_Toolbars_Dock_Area_Left.DockedPosition = global::Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._selectedKeywordsPanel_Toolbars_Dock_Area_Left.ForeColor = global::System.Drawing.SystemColors.ControlText;
			this._selectedKeywordsPanel_Toolbars_Dock_Area_Left.Location = new global::System.Drawing.Point(0, 57);
			this._selectedKeywordsPanel_Toolbars_Dock_Area_Left.Name = "_selectedKeywordsPanel_Toolbars_Dock_Area_Left";
			this._selectedKeywordsPanel_Toolbars_Dock_Area_Left.Size = new global::System.Drawing.Size(0, 259);
			this._selectedKeywordsPanel_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolbarsManagerSelected;
			// 
			// toolbarsManagerSelected
			// 
			this.toolbarsManagerSelected.DesignerFlags = 1;
			this.toolbarsManagerSelected.DockWithinContainer = this.selectedKeywordsPanel;
			this.toolbarsManagerSelected.DrawLineBelow = false;
			this.toolbarsManagerSelected.InheritColorScheme = false;
			this.toolbarsManagerSelected.ShowFullMenusDelay = 500;
			ultraToolbar2.DockedColumn = 0;
			ultraToolbar2.DockedRow = 0;
			buttonTool6.InstanceProps.IsFirstInGroup = true;
			ultraToolbar2.NonInheritedTools.AddRange(new global::Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool6});
			ultraToolbar2.Text = "Standard";
			this.toolbarsManagerSelected.Toolbars.AddRange(new global::Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar2});
			appearance22.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Edit;
			buttonTool7.SharedPropsInternal.AppearancesSmall.Appearance = appearance22;
			buttonTool7.SharedPropsInternal.Caption = "EditKeyword";
			buttonTool8.SharedPropsInternal.Caption = "SelectAll";
			buttonTool8.SharedPropsInternal.Shortcut = global::System.Windows.Forms.Shortcut.CtrlA;
			buttonTool9.SharedPropsInternal.Caption = "RemoveKeyword";
			this.toolbarsManagerSelected.Tools.AddRange(new global::Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool7,
            buttonTool8,
            buttonTool9});
			// 
			// _selectedKeywordsPanel_Toolbars_Dock_Area_Right
			// 
			this._selectedKeywordsPanel_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._selectedKeywordsPanel_Toolbars_Dock_Area_Right.BackColor = global::System.Drawing.Color.White;
			this._selectedKeywordsPanel_Toolbars_Dock_Area_Right.DockedPosition = global::Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._selectedKeywordsPanel_Toolbars_Dock_Area_Right.ForeColor = global::System.Drawing.SystemColors.ControlText;
			this._selectedKeywordsPanel_Toolbars_Dock_Area_Right.Location = new global::System.Drawing.Point(197, 57);
			this._selectedKeywordsPanel_Toolbars_Dock_Area_Right.Name = "_selectedKeywordsPanel_Toolbars_Dock_Area_Right";
			this._selectedKeywordsPanel_Toolbars_Dock_Area_Right.Size = new global::System.Drawing.Size(0, 259);
			this._selectedKeywordsPanel_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolbarsManagerSelected;
			// 
			// _selectedKeywordsPanel_Toolbars_Dock_Area_Bottom
			// 
			this._selectedKeywordsPanel_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._selectedKeywordsPanel_Toolbars_Dock_Area_Bottom.BackColor = global::System.Drawing.Color.White;
			this._selectedKeywordsPanel_Toolbars_Dock_Area_Bottom.DockedPosition = global::Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._selectedKeywordsPanel_Toolbars_Dock_Area_Bottom.ForeColor = global::System.Drawing.SystemColors.ControlText;
			this._selectedKeywordsPanel_Toolbars_Dock_Area_Bottom.Location = new global::System.Drawing.Point(0, 316);
			this._selectedKeywordsPanel_Toolbars_Dock_Area_Bottom.Name = "_selectedKeywordsPanel_Toolbars_Dock_Area_Bottom";
			this._selectedKeywordsPanel_Toolbars_Dock_Area_Bottom.Size = new global::System.Drawing.Size(197, 0);
			this._selectedKeywordsPanel_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolbarsManagerSelected;
			// 
			// _selectedKeywordsPanel_Toolbars_Dock_Area_Top
			// 
			this._selectedKeywordsPanel_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._selectedKeywordsPanel_Toolbars_Dock_Area_Top.BackColor = global::System.Drawing.Color.White;
			this._selectedKeywordsPanel_Toolbars_Dock_Area_Top.DockedPosition = global::Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._selectedKeywordsPanel_Toolbars_Dock_Area_Top.ForeColor = global::System.Drawing.SystemColors.ControlText;
			this._selectedKeywordsPanel_Toolbars_Dock_Area_Top.Location = new global::System.Drawing.Point(0, 30);
			this._selectedKeywordsPanel_Toolbars_Dock_Area_Top.Name = "_selectedKeywordsPanel_Toolbars_Dock_Area_Top";
			this._selectedKeywordsPanel_Toolbars_Dock_Area_Top.Size = new global::System.Drawing.Size(197, 27);
			this._selectedKeywordsPanel_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolbarsManagerSelected;
			// 
			// buttonsPanel
			// 
			this.buttonsPanel.Controls.Add(this.removeButton);
			this.buttonsPanel.Controls.Add(this.addButton);
			this.buttonsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.buttonsPanel.Location = new global::System.Drawing.Point(197, 0);
			this.buttonsPanel.Margin = new global::System.Windows.Forms.Padding(0);
			this.buttonsPanel.Name = "buttonsPanel";
			this.buttonsPanel.Size = new global::System.Drawing.Size(120, 316);
			this.buttonsPanel.TabIndex = 1;
			// 
			// removeButton
			// 
			appearance30.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ArrowBlueLeft;
			this.removeButton.Appearance = appearance30;
			this.removeButton.Location = new global::System.Drawing.Point(10, 120);
			this.removeButton.Name = "removeButton";
			this.removeButton.Size = new global::System.Drawing.Size(100, 23);
			this.removeButton.TabIndex = 3;
			this.removeButton.Text = "Remove";
			this.removeButton.Click += new global::System.EventHandler(this.removeButton_Click);
			// 
			// addButton
			// 
			appearance31.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ArrowBlueRight;
			appearance31.ImageHAlign = global::Infragistics.Win.HAlign.Right;
			this.addButton.Appearance = appearance31;
			this.addButton.Location = new global::System.Drawing.Point(10, 90);
			this.addButton.Name = "addButton";
			this.addButton.Size = new global::System.Drawing.Size(100, 23);
			this.addButton.TabIndex = 2;
			this.addButton.Text = "Hinzufügen";
			this.addButton.Click += new global::System.EventHandler(this.addButton_Click);
			// 
			// cancelledButton
			// 
			this.cancelledButton.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right)));
			this.cancelledButton.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
			this.cancelledButton.Location = new global::System.Drawing.Point(429, 411);
			this.cancelledButton.Margin = new global::System.Windows.Forms.Padding(0);
			this.cancelledButton.Name = "cancelledButton";
			this.cancelledButton.Size = new global::System.Drawing.Size(85, 23);
			this.cancelledButton.TabIndex = 6;
			this.cancelledButton.Text = "Cancel";
			this.cancelledButton.Click += new global::System.EventHandler(this.cancelledButton_Click);
			// 
			// okButton
			// 
			this.okButton.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right)));
			this.okButton.Location = new global::System.Drawing.Point(334, 411);
			this.okButton.Margin = new global::System.Windows.Forms.Padding(0, 0, 10, 0);
			this.okButton.Name = "okButton";
			this.okButton.Size = new global::System.Drawing.Size(85, 23);
			this.okButton.TabIndex = 5;
			this.okButton.Text = "OK";
			this.okButton.Click += new global::System.EventHandler(this.okButton_Click);
			// 
			// referenceLabel
			// 
			this.referenceLabel.Location = new global::System.Drawing.Point(0, 51);
			this.referenceLabel.Margin = new global::System.Windows.Forms.Padding(0, 0, 0, 10);
			this.referenceLabel.Name = "referenceLabel";
			this.referenceLabel.Size = new global::System.Drawing.Size(33, 15);
			this.referenceLabel.Style = ZenlaNia.Controls.LabelStyle.Link;
			this.referenceLabel.TabIndex = 8;
			this.referenceLabel.TabStop = true;
			this.referenceLabel.Text = "Titel:";
			this.referenceLabel.LinkClicked += new global::System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.referenceLabel_LinkClicked);
			// 
			// shortTitleOrCoreStatementLabel
			// 
			this.shortTitleOrCoreStatementLabel.Location = new global::System.Drawing.Point(0, 31);
			this.shortTitleOrCoreStatementLabel.Margin = new global::System.Windows.Forms.Padding(0);
			this.shortTitleOrCoreStatementLabel.Name = "shortTitleOrCoreStatementLabel";
			this.shortTitleOrCoreStatementLabel.Size = new global::System.Drawing.Size(34, 15);
			this.shortTitleOrCoreStatementLabel.Style = ZenlaNia.Controls.LabelStyle.Link;
			this.shortTitleOrCoreStatementLabel.TabIndex = 7;
			this.shortTitleOrCoreStatementLabel.TabStop = true;
			this.shortTitleOrCoreStatementLabel.Text = "Zitat:";
			this.shortTitleOrCoreStatementLabel.LinkClicked += new global::System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.shortTitleOrCoreStatementLabel_LinkClicked);
			// 
			// redrawPanel_Fill_Panel
			// 
			this.redrawPanel_Fill_Panel.Controls.Add(this.paddingPanel);
			this.redrawPanel_Fill_Panel.Controls.Add(this.helpBox);
			this.redrawPanel_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.redrawPanel_Fill_Panel.Location = new global::System.Drawing.Point(0, 0);
			this.redrawPanel_Fill_Panel.Name = "redrawPanel_Fill_Panel";
			this.redrawPanel_Fill_Panel.Size = new global::System.Drawing.Size(754, 464);
			this.redrawPanel_Fill_Panel.TabIndex = 0;
			// 
			// helpBox
			// 
			this.helpBox.SetCitaviHelpProvider_HelpContext(this.helpBox, global::ZenlaNia.Citavi.HelpContext.ApplyKeywords);
			this.helpBox.Dock = System.Windows.Forms.DockStyle.Right;
			this.helpBox.Location = new global::System.Drawing.Point(554, 0);
			this.helpBox.Margin = new global::System.Windows.Forms.Padding(0);
			this.helpBox.Name = "helpBox";
			this.helpBox.Size = new global::System.Drawing.Size(200, 464);
			this.helpBox.TabIndex = 0;
			// 
			// ApplyKeywordsForm
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelledButton;
			this.ClientSize = new global::System.Drawing.Size(754, 464);
			this.Controls.Add(this.redrawPanel_Fill_Panel);
			this.MinimumSize = new global::System.Drawing.Size(770, 500);
			this.Name = "ApplyKeywordsForm";
			this.StaticHelpContext = global::ZenlaNia.Citavi.HelpContext.K_17_Grid_AssignKeyword_SelectedKeywords;
			this.Text = "Apply Keywords";
			this.paddingPanel.ResumeLayout(false);
			this.contentPanel.ResumeLayout(false);
			this.contentPanel.PerformLayout();
			this.mainTableLayoutPanel.ResumeLayout(false);
			this.allKeywordsPanel.ResumeLayout(false);
			this.allKeywordsPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.allKeywordsGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.toolbarsManagerAll)).EndInit();
			this.selectedKeywordsPanel.ResumeLayout(false);
			this.selectedKeywordsPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.selectedKeywordsGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.toolbarsManagerSelected)).EndInit();
			this.buttonsPanel.ResumeLayout(false);
			this.redrawPanel_Fill_Panel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		private global::System.Windows.Forms.Panel paddingPanel;
		private global::ZenlaNia.Controls.Label selectedKeywordsLabel;
		private global::ZenlaNia.Controls.Label allKeywordsLabel;
		private global::System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel;
		private global::System.Windows.Forms.Panel allKeywordsPanel;
		private global::System.Windows.Forms.Panel selectedKeywordsPanel;
		private global::System.Windows.Forms.Panel buttonsPanel;
		private global::ZenlaNia.Controls.UltraGrid allKeywordsGrid;
		private global::ZenlaNia.Controls.UltraGrid selectedKeywordsGrid;
		private ZenlaNia.Controls.Label shortTitleOrCoreStatementLabel;
		private System.Windows.Forms.Panel redrawPanel_Fill_Panel;
		private global::ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox helpBox;
		private global::ZenlaNia.Controls.Button okButton;
		private global::ZenlaNia.Controls.Button cancelledButton;
		private global::ZenlaNia.Controls.ImageButton removeButton;
		private global::ZenlaNia.Controls.ImageButton addButton;
		private global::Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _allKeywordsPanel_Toolbars_Dock_Area_Left;
		private global::ZenlaNia.Controls.ToolbarsManager toolbarsManagerAll;
		private global::Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _allKeywordsPanel_Toolbars_Dock_Area_Right;
		private global::Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _allKeywordsPanel_Toolbars_Dock_Area_Top;
		private global::Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _allKeywordsPanel_Toolbars_Dock_Area_Bottom;
		private global::ZenlaNia.Controls.TextEditor goToEditor;
		private global::Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _selectedKeywordsPanel_Toolbars_Dock_Area_Left;
		private global::ZenlaNia.Controls.ToolbarsManager toolbarsManagerSelected;
		private global::Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _selectedKeywordsPanel_Toolbars_Dock_Area_Right;
		private global::Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _selectedKeywordsPanel_Toolbars_Dock_Area_Top;
		private global::Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _selectedKeywordsPanel_Toolbars_Dock_Area_Bottom;
		private global::ZenlaNia.Controls.Label titleLabel;
		private global::System.Windows.Forms.Panel contentPanel;
		private global::ZenlaNia.Controls.Label referenceLabel;
	}
}
