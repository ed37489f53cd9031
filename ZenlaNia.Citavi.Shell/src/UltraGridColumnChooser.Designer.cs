using ZenlaNia.Citavi.Shell.Controls.Help;
namespace ZenlaNia.Citavi.Shell
{
   partial class UltraGridColumnChooser
   {
      #region Windows Form Designer generated code

      [System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand4 = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
         Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
         Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar2 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Standard");
         Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddColumn");
         Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
         Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Standard");
         Infragistics.Win.UltraWinToolbars.LabelTool labelTool1 = new Infragistics.Win.UltraWinToolbars.LabelTool("Spacer");
         Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveColumnDown");
         Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveColumnUp");
         Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveColumnUp");
         Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZenlaNia.Citavi.Shell.UltraGridColumnChooser));
         Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveColumnDown");
         Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
         Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectAll");
         Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RemoveColumn");
         Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RemoveColumn2");
         Infragistics.Win.UltraWinToolbars.LabelTool labelTool2 = new Infragistics.Win.UltraWinToolbars.LabelTool("Spacer");
         Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand5 = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
         Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
         this.okButton = new ZenlaNia.Controls.Button();
         this.cancelledButton = new ZenlaNia.Controls.Button();
         this.paddingPanel = new System.Windows.Forms.Panel();
         this.contentPanel = new System.Windows.Forms.Panel();
         this.titleLabel = new ZenlaNia.Controls.Label();
         this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
         this.allColumnsPanel = new System.Windows.Forms.Panel();
         this.allColumnsLabel = new ZenlaNia.Controls.Label();
         this.allColumnsGrid = new ZenlaNia.Controls.UltraGrid();
         this._allColumnsPanel_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
         this.allColumnsToolbarsManager = new ZenlaNia.Controls.ToolbarsManager(this.components);
         this._allColumnsPanel_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
         this._allColumnsPanel_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
         this._allColumnsPanel_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
         this.buttonsPanel = new System.Windows.Forms.Panel();
         this.showButton = new ZenlaNia.Controls.ImageButton();
         this.hideButton = new ZenlaNia.Controls.ImageButton();
         this.selectedColumnsPanel = new System.Windows.Forms.Panel();
         this.selectedToolbarsManagerPanel = new System.Windows.Forms.Panel();
         this.selectedColumnsLabel = new ZenlaNia.Controls.Label();
         this._selectedToolbarsManagerPanel_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
         this.selectedColumnsToolbarsManager = new ZenlaNia.Controls.ToolbarsManager(this.components);
         this._selectedToolbarsManagerPanel_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
         this._selectedToolbarsManagerPanel_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
         this._selectedToolbarsManagerPanel_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
         this.selectedColumnsGrid = new ZenlaNia.Controls.UltraGrid();
         this.helpBox = new ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox();
         this.paddingPanel.SuspendLayout();
         this.contentPanel.SuspendLayout();
         this.mainTableLayoutPanel.SuspendLayout();
         this.allColumnsPanel.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.allColumnsGrid)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.allColumnsToolbarsManager)).BeginInit();
         this.buttonsPanel.SuspendLayout();
         this.selectedColumnsPanel.SuspendLayout();
         this.selectedToolbarsManagerPanel.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.selectedColumnsToolbarsManager)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.selectedColumnsGrid)).BeginInit();
         this.SuspendLayout();
         // 
         // okButton
         // 
         this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
         this.okButton.Location = new System.Drawing.Point(351, 306);
         this.okButton.Margin = new System.Windows.Forms.Padding(6, 10, 0, 0);
         this.okButton.Name = "okButton";
         this.okButton.Size = new System.Drawing.Size(85, 23);
         this.okButton.TabIndex = 1;
         this.okButton.Text = "OK";
         this.okButton.Click += new System.EventHandler(this.okButton_Click);
         // 
         // cancelledButton
         // 
         this.cancelledButton.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
         this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this.cancelledButton.Location = new System.Drawing.Point(442, 306);
         this.cancelledButton.Margin = new System.Windows.Forms.Padding(6, 10, 0, 0);
         this.cancelledButton.Name = "cancelledButton";
         this.cancelledButton.Size = new System.Drawing.Size(85, 23);
         this.cancelledButton.TabIndex = 2;
         this.cancelledButton.Text = "Cancel";
         // 
         // paddingPanel
         // 
         this.paddingPanel.Controls.Add(this.contentPanel);
         this.paddingPanel.Cursor = System.Windows.Forms.Cursors.Default;
         this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
         this.paddingPanel.Location = new System.Drawing.Point(0, 0);
         this.paddingPanel.Name = "paddingPanel";
         this.paddingPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
         this.paddingPanel.Size = new System.Drawing.Size(572, 362);
         this.paddingPanel.TabIndex = 0;
         // 
         // contentPanel
         // 
         this.contentPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.contentPanel.Controls.Add(this.titleLabel);
         this.contentPanel.Controls.Add(this.cancelledButton);
         this.contentPanel.Controls.Add(this.mainTableLayoutPanel);
         this.contentPanel.Controls.Add(this.okButton);
         this.contentPanel.Location = new System.Drawing.Point(23, 23);
         this.contentPanel.Margin = new System.Windows.Forms.Padding(0);
         this.contentPanel.Name = "contentPanel";
         this.contentPanel.Padding = new System.Windows.Forms.Padding(0, 40, 0, 0);
         this.contentPanel.Size = new System.Drawing.Size(526, 329);
         this.contentPanel.TabIndex = 0;
         // 
         // titleLabel
         // 
         this.titleLabel.Location = new System.Drawing.Point(0, 0);
         this.titleLabel.Name = "titleLabel";
         this.titleLabel.Size = new System.Drawing.Size(140, 21);
         this.titleLabel.Style = ZenlaNia.Controls.LabelStyle.LargeSingleLine7;
         this.titleLabel.TabIndex = 0;
         this.titleLabel.Text = "Spalten auswählen";
         // 
         // mainTableLayoutPanel
         // 
         this.mainTableLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.mainTableLayoutPanel.ColumnCount = 3;
         this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
         this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
         this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
         this.mainTableLayoutPanel.Controls.Add(this.allColumnsPanel, 0, 0);
         this.mainTableLayoutPanel.Controls.Add(this.buttonsPanel, 1, 0);
         this.mainTableLayoutPanel.Controls.Add(this.selectedColumnsPanel, 2, 0);
         this.mainTableLayoutPanel.Location = new System.Drawing.Point(0, 40);
         this.mainTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
         this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
         this.mainTableLayoutPanel.RowCount = 1;
         this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
         this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
         this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
         this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
         this.mainTableLayoutPanel.Size = new System.Drawing.Size(526, 256);
         this.mainTableLayoutPanel.TabIndex = 1;
         // 
         // allColumnsPanel
         // 
         this.allColumnsPanel.Controls.Add(this.allColumnsLabel);
         this.allColumnsPanel.Controls.Add(this.allColumnsGrid);
         this.allColumnsPanel.Controls.Add(this._allColumnsPanel_Toolbars_Dock_Area_Left);
         this.allColumnsPanel.Controls.Add(this._allColumnsPanel_Toolbars_Dock_Area_Right);
         this.allColumnsPanel.Controls.Add(this._allColumnsPanel_Toolbars_Dock_Area_Bottom);
         this.allColumnsPanel.Controls.Add(this._allColumnsPanel_Toolbars_Dock_Area_Top);
         this.allColumnsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
         this.allColumnsPanel.Location = new System.Drawing.Point(0, 0);
         this.allColumnsPanel.Margin = new System.Windows.Forms.Padding(0);
         this.allColumnsPanel.Name = "allColumnsPanel";
         this.allColumnsPanel.Padding = new System.Windows.Forms.Padding(0, 35, 0, 0);
         this.allColumnsPanel.Size = new System.Drawing.Size(203, 256);
         this.allColumnsPanel.TabIndex = 0;
         // 
         // allColumnsLabel
         // 
         this.allColumnsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.allColumnsLabel.BackColor = System.Drawing.Color.White;
         this.allColumnsLabel.Location = new System.Drawing.Point(0, 5);
         this.allColumnsLabel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 3);
         this.allColumnsLabel.Name = "allColumnsLabel";
         this.allColumnsLabel.Size = new System.Drawing.Size(80, 19);
         this.allColumnsLabel.Style = ZenlaNia.Controls.LabelStyle.Bold2;
         this.allColumnsLabel.TabIndex = 0;
         this.allColumnsLabel.Text = "Alle Spalten";
         // 
         // allColumnsGrid
         // 
         this.allColumnsGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
         ultraGridBand4.ColHeadersVisible = false;
         this.allColumnsGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand4);
         this.allColumnsGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
         this.allColumnsGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
         this.allColumnsGrid.DisplayLayout.GroupByBox.Hidden = true;
         this.allColumnsGrid.DisplayLayout.GroupByBox.Prompt = "Drag a column header here to group by that column.";
         this.allColumnsGrid.DisplayLayout.MaxBandDepth = 1;
         this.allColumnsGrid.DisplayLayout.MaxRowScrollRegions = 1;
         this.allColumnsGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
         this.allColumnsGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
         this.allColumnsGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
         this.allColumnsGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
         this.allColumnsGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
         appearance18.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
         this.allColumnsGrid.DisplayLayout.Override.CellAppearance = appearance18;
         this.allColumnsGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
         this.allColumnsGrid.DisplayLayout.Override.FixedHeaderIndicator = Infragistics.Win.UltraWinGrid.FixedHeaderIndicator.None;
         appearance19.TextVAlignAsString = "Middle";
         this.allColumnsGrid.DisplayLayout.Override.RowAppearance = appearance19;
         this.allColumnsGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
         this.allColumnsGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
         this.allColumnsGrid.DisplayLayout.Override.TipStyleScroll = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
         this.allColumnsGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
         this.allColumnsGrid.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControl;
         this.allColumnsGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
         this.allColumnsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
         this.allColumnsGrid.Location = new System.Drawing.Point(0, 35);
         this.allColumnsGrid.Margin = new System.Windows.Forms.Padding(0);
         this.allColumnsGrid.Name = "allColumnsGrid";
         this.allColumnsGrid.Size = new System.Drawing.Size(203, 221);
         this.allColumnsGrid.TabIndex = 2;
         this.allColumnsGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.grid_MouseDoubleClick);
         // 
         // _allColumnsPanel_Toolbars_Dock_Area_Left
         // 
         this._allColumnsPanel_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
         this._allColumnsPanel_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.White;
         this._allColumnsPanel_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
         this._allColumnsPanel_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
         this._allColumnsPanel_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 35);
         this._allColumnsPanel_Toolbars_Dock_Area_Left.Name = "_allColumnsPanel_Toolbars_Dock_Area_Left";
         this._allColumnsPanel_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 221);
         this._allColumnsPanel_Toolbars_Dock_Area_Left.ToolbarsManager = this.allColumnsToolbarsManager;
         // 
         // allColumnsToolbarsManager
         // 
         this.allColumnsToolbarsManager.DesignerFlags = 1;
         this.allColumnsToolbarsManager.DockWithinContainer = this.allColumnsPanel;
         this.allColumnsToolbarsManager.DrawLineBelow = false;
         this.allColumnsToolbarsManager.InheritColorScheme = false;
         this.allColumnsToolbarsManager.ShowFullMenusDelay = 500;
         ultraToolbar2.DockedColumn = 0;
         ultraToolbar2.DockedRow = 0;
         ultraToolbar2.Text = "Standard";
         ultraToolbar2.Visible = false;
         this.allColumnsToolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar2});
         this.allColumnsToolbarsManager.ToolbarSettings.PaddingBottom = 5;
         this.allColumnsToolbarsManager.ToolbarSettings.ToolDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
         buttonTool1.SharedPropsInternal.Caption = "AddColumn";
         this.allColumnsToolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1});
         // 
         // _allColumnsPanel_Toolbars_Dock_Area_Right
         // 
         this._allColumnsPanel_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
         this._allColumnsPanel_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.White;
         this._allColumnsPanel_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
         this._allColumnsPanel_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
         this._allColumnsPanel_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(203, 35);
         this._allColumnsPanel_Toolbars_Dock_Area_Right.Name = "_allColumnsPanel_Toolbars_Dock_Area_Right";
         this._allColumnsPanel_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 221);
         this._allColumnsPanel_Toolbars_Dock_Area_Right.ToolbarsManager = this.allColumnsToolbarsManager;
         // 
         // _allColumnsPanel_Toolbars_Dock_Area_Bottom
         // 
         this._allColumnsPanel_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
         this._allColumnsPanel_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.White;
         this._allColumnsPanel_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
         this._allColumnsPanel_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
         this._allColumnsPanel_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 256);
         this._allColumnsPanel_Toolbars_Dock_Area_Bottom.Name = "_allColumnsPanel_Toolbars_Dock_Area_Bottom";
         this._allColumnsPanel_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(203, 0);
         this._allColumnsPanel_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.allColumnsToolbarsManager;
         // 
         // _allColumnsPanel_Toolbars_Dock_Area_Top
         // 
         this._allColumnsPanel_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
         this._allColumnsPanel_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.White;
         this._allColumnsPanel_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
         this._allColumnsPanel_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
         this._allColumnsPanel_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 35);
         this._allColumnsPanel_Toolbars_Dock_Area_Top.Name = "_allColumnsPanel_Toolbars_Dock_Area_Top";
         this._allColumnsPanel_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(203, 0);
         this._allColumnsPanel_Toolbars_Dock_Area_Top.ToolbarsManager = this.allColumnsToolbarsManager;
         // 
         // buttonsPanel
         // 
         this.buttonsPanel.Controls.Add(this.showButton);
         this.buttonsPanel.Controls.Add(this.hideButton);
         this.buttonsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
         this.buttonsPanel.Location = new System.Drawing.Point(203, 0);
         this.buttonsPanel.Margin = new System.Windows.Forms.Padding(0);
         this.buttonsPanel.Name = "buttonsPanel";
         this.buttonsPanel.Size = new System.Drawing.Size(120, 256);
         this.buttonsPanel.TabIndex = 2;
         // 
         // showButton
         // 
         appearance1.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ArrowBlueRight;
         appearance1.ImageHAlign = Infragistics.Win.HAlign.Right;
         this.showButton.Appearance = appearance1;
         this.showButton.Location = new System.Drawing.Point(10, 90);
         this.showButton.Margin = new System.Windows.Forms.Padding(10, 0, 10, 10);
         this.showButton.Name = "showButton";
         this.showButton.Size = new System.Drawing.Size(100, 23);
         this.showButton.TabIndex = 0;
         this.showButton.Text = "Anzeigen";
         this.showButton.Click += new System.EventHandler(this.addButton_Click);
         // 
         // hideButton
         // 
         appearance2.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ArrowBlueLeft;
         this.hideButton.Appearance = appearance2;
         this.hideButton.Location = new System.Drawing.Point(10, 123);
         this.hideButton.Margin = new System.Windows.Forms.Padding(10, 0, 10, 10);
         this.hideButton.Name = "hideButton";
         this.hideButton.Size = new System.Drawing.Size(100, 23);
         this.hideButton.TabIndex = 1;
         this.hideButton.Text = "Ausblenden";
         this.hideButton.Click += new System.EventHandler(this.removeButton_Click);
         // 
         // selectedColumnsPanel
         // 
         this.selectedColumnsPanel.Controls.Add(this.selectedToolbarsManagerPanel);
         this.selectedColumnsPanel.Controls.Add(this.selectedColumnsGrid);
         this.selectedColumnsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
         this.selectedColumnsPanel.Location = new System.Drawing.Point(323, 0);
         this.selectedColumnsPanel.Margin = new System.Windows.Forms.Padding(0);
         this.selectedColumnsPanel.Name = "selectedColumnsPanel";
         this.selectedColumnsPanel.Padding = new System.Windows.Forms.Padding(0, 35, 0, 0);
         this.selectedColumnsPanel.Size = new System.Drawing.Size(203, 256);
         this.selectedColumnsPanel.TabIndex = 1;
         // 
         // selectedToolbarsManagerPanel
         // 
         this.selectedToolbarsManagerPanel.Controls.Add(this.selectedColumnsLabel);
         this.selectedToolbarsManagerPanel.Controls.Add(this._selectedToolbarsManagerPanel_Toolbars_Dock_Area_Left);
         this.selectedToolbarsManagerPanel.Controls.Add(this._selectedToolbarsManagerPanel_Toolbars_Dock_Area_Right);
         this.selectedToolbarsManagerPanel.Controls.Add(this._selectedToolbarsManagerPanel_Toolbars_Dock_Area_Bottom);
         this.selectedToolbarsManagerPanel.Controls.Add(this._selectedToolbarsManagerPanel_Toolbars_Dock_Area_Top);
         this.selectedToolbarsManagerPanel.Location = new System.Drawing.Point(0, 0);
         this.selectedToolbarsManagerPanel.Name = "selectedToolbarsManagerPanel";
         this.selectedToolbarsManagerPanel.Size = new System.Drawing.Size(203, 30);
         this.selectedToolbarsManagerPanel.TabIndex = 3;
         // 
         // selectedColumnsLabel
         // 
         this.selectedColumnsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.selectedColumnsLabel.BackColor = System.Drawing.Color.White;
         this.selectedColumnsLabel.Location = new System.Drawing.Point(0, 5);
         this.selectedColumnsLabel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 3);
         this.selectedColumnsLabel.Name = "selectedColumnsLabel";
         this.selectedColumnsLabel.Size = new System.Drawing.Size(80, 19);
         this.selectedColumnsLabel.Style = ZenlaNia.Controls.LabelStyle.Bold2;
         this.selectedColumnsLabel.TabIndex = 0;
         this.selectedColumnsLabel.Text = "Ausgewählt";
         // 
         // _selectedToolbarsManagerPanel_Toolbars_Dock_Area_Left
         // 
         this._selectedToolbarsManagerPanel_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
         this._selectedToolbarsManagerPanel_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.White;
         this._selectedToolbarsManagerPanel_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
         this._selectedToolbarsManagerPanel_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
         this._selectedToolbarsManagerPanel_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 27);
         this._selectedToolbarsManagerPanel_Toolbars_Dock_Area_Left.Name = "_selectedToolbarsManagerPanel_Toolbars_Dock_Area_Left";
         this._selectedToolbarsManagerPanel_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 3);
         this._selectedToolbarsManagerPanel_Toolbars_Dock_Area_Left.ToolbarsManager = this.selectedColumnsToolbarsManager;
         // 
         // selectedColumnsToolbarsManager
         // 
         this.selectedColumnsToolbarsManager.DesignerFlags = 1;
         this.selectedColumnsToolbarsManager.DockWithinContainer = this.selectedToolbarsManagerPanel;
         this.selectedColumnsToolbarsManager.DrawLineBelow = false;
         this.selectedColumnsToolbarsManager.InheritColorScheme = false;
         this.selectedColumnsToolbarsManager.ShowFullMenusDelay = 500;
         ultraToolbar1.DockedColumn = 0;
         ultraToolbar1.DockedRow = 0;
         ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            labelTool1,
            buttonTool5,
            buttonTool6});
         ultraToolbar1.Text = "Standard";
         this.selectedColumnsToolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1});
         appearance22.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ArrowBlueUp;
         buttonTool7.SharedPropsInternal.AppearancesSmall.Appearance = appearance22;
         buttonTool7.SharedPropsInternal.Caption = "MoveColumnUp";
         appearance23.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ArrowBlueDown;
         buttonTool8.SharedPropsInternal.AppearancesSmall.Appearance = appearance23;
         buttonTool8.SharedPropsInternal.Caption = "MoveColumnDown";
         buttonTool2.SharedPropsInternal.Caption = "SelectAll";
         buttonTool2.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
         buttonTool3.SharedPropsInternal.Caption = "RemoveColumn";
         buttonTool3.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.Del;
         buttonTool4.SharedPropsInternal.Caption = "RemoveColumn2";
         labelTool2.SharedPropsInternal.Caption = "Spacer";
         labelTool2.SharedPropsInternal.Enabled = false;
         labelTool2.SharedPropsInternal.MaxWidth = 1000;
         labelTool2.SharedPropsInternal.MinWidth = 1;
         labelTool2.SharedPropsInternal.Spring = true;
         this.selectedColumnsToolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool7,
            buttonTool8,
            buttonTool2,
            buttonTool3,
            buttonTool4,
            labelTool2});
         // 
         // _selectedToolbarsManagerPanel_Toolbars_Dock_Area_Right
         // 
         this._selectedToolbarsManagerPanel_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
         this._selectedToolbarsManagerPanel_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.White;
         this._selectedToolbarsManagerPanel_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
         this._selectedToolbarsManagerPanel_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
         this._selectedToolbarsManagerPanel_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(203, 27);
         this._selectedToolbarsManagerPanel_Toolbars_Dock_Area_Right.Name = "_selectedToolbarsManagerPanel_Toolbars_Dock_Area_Right";
         this._selectedToolbarsManagerPanel_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 3);
         this._selectedToolbarsManagerPanel_Toolbars_Dock_Area_Right.ToolbarsManager = this.selectedColumnsToolbarsManager;
         // 
         // _selectedToolbarsManagerPanel_Toolbars_Dock_Area_Bottom
         // 
         this._selectedToolbarsManagerPanel_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
         this._selectedToolbarsManagerPanel_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.White;
         this._selectedToolbarsManagerPanel_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
         this._selectedToolbarsManagerPanel_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
         this._selectedToolbarsManagerPanel_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 30);
         this._selectedToolbarsManagerPanel_Toolbars_Dock_Area_Bottom.Name = "_selectedToolbarsManagerPanel_Toolbars_Dock_Area_Bottom";
         this._selectedToolbarsManagerPanel_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(203, 0);
         this._selectedToolbarsManagerPanel_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.selectedColumnsToolbarsManager;
         // 
         // _selectedToolbarsManagerPanel_Toolbars_Dock_Area_Top
         // 
         this._selectedToolbarsManagerPanel_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
         this._selectedToolbarsManagerPanel_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.White;
         this._selectedToolbarsManagerPanel_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
         this._selectedToolbarsManagerPanel_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
         this._selectedToolbarsManagerPanel_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
         this._selectedToolbarsManagerPanel_Toolbars_Dock_Area_Top.Name = "_selectedToolbarsManagerPanel_Toolbars_Dock_Area_Top";
         this._selectedToolbarsManagerPanel_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(203, 27);
         this._selectedToolbarsManagerPanel_Toolbars_Dock_Area_Top.ToolbarsManager = this.selectedColumnsToolbarsManager;
         // 
         // selectedColumnsGrid
         // 
         this.selectedColumnsGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
         ultraGridBand5.ColHeadersVisible = false;
         this.selectedColumnsGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand5);
         this.selectedColumnsGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
         this.selectedColumnsGrid.DisplayLayout.GroupByBox.Hidden = true;
         this.selectedColumnsGrid.DisplayLayout.GroupByBox.Prompt = "Drag a column header here to group by that column.";
         this.selectedColumnsGrid.DisplayLayout.MaxBandDepth = 1;
         this.selectedColumnsGrid.DisplayLayout.MaxRowScrollRegions = 1;
         this.selectedColumnsGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
         this.selectedColumnsGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
         this.selectedColumnsGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
         this.selectedColumnsGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
         this.selectedColumnsGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
         appearance20.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
         this.selectedColumnsGrid.DisplayLayout.Override.CellAppearance = appearance20;
         this.selectedColumnsGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
         this.selectedColumnsGrid.DisplayLayout.Override.FixedHeaderIndicator = Infragistics.Win.UltraWinGrid.FixedHeaderIndicator.None;
         appearance21.TextVAlignAsString = "Middle";
         this.selectedColumnsGrid.DisplayLayout.Override.RowAppearance = appearance21;
         this.selectedColumnsGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
         this.selectedColumnsGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
         this.selectedColumnsGrid.DisplayLayout.Override.TipStyleScroll = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
         this.selectedColumnsGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
         this.selectedColumnsGrid.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControl;
         this.selectedColumnsGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
         this.selectedColumnsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
         this.selectedColumnsGrid.Location = new System.Drawing.Point(0, 35);
         this.selectedColumnsGrid.Margin = new System.Windows.Forms.Padding(0);
         this.selectedColumnsGrid.Name = "selectedColumnsGrid";
         this.selectedColumnsGrid.Size = new System.Drawing.Size(203, 221);
         this.selectedColumnsGrid.TabIndex = 1;
         this.selectedColumnsGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.grid_MouseDoubleClick);
         // 
         // helpBox
         // 
         this.helpBox.Dock = System.Windows.Forms.DockStyle.Right;
         this.helpBox.Location = new System.Drawing.Point(572, 0);
         this.helpBox.Margin = new System.Windows.Forms.Padding(0);
         this.helpBox.Name = "helpBox";
         this.helpBox.Size = new System.Drawing.Size(200, 362);
         this.helpBox.TabIndex = 3;
         // 
         // UltraGridColumnChooser
         // 
         this.AcceptButton = this.okButton;
         this.CancelButton = this.cancelledButton;
         this.ClientSize = new System.Drawing.Size(772, 362);
         this.Controls.Add(this.paddingPanel);
         this.Controls.Add(this.helpBox);
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.MinimumSize = new System.Drawing.Size(788, 400);
         this.Name = "UltraGridColumnChooser";
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
         this.StaticHelpContext = ZenlaNia.Citavi.HelpContext.ReferenceGridColumns;
         this.paddingPanel.ResumeLayout(false);
         this.contentPanel.ResumeLayout(false);
         this.contentPanel.PerformLayout();
         this.mainTableLayoutPanel.ResumeLayout(false);
         this.allColumnsPanel.ResumeLayout(false);
         this.allColumnsPanel.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.allColumnsGrid)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.allColumnsToolbarsManager)).EndInit();
         this.buttonsPanel.ResumeLayout(false);
         this.selectedColumnsPanel.ResumeLayout(false);
         this.selectedToolbarsManagerPanel.ResumeLayout(false);
         this.selectedToolbarsManagerPanel.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.selectedColumnsToolbarsManager)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.selectedColumnsGrid)).EndInit();
         this.ResumeLayout(false);

      }

      #endregion
      private System.ComponentModel.IContainer components = null;
      private ZenlaNia.Controls.Button okButton;
      private ZenlaNia.Controls.Button cancelledButton;
      private System.Windows.Forms.Panel contentPanel;
      private ZenlaNia.Controls.Label selectedColumnsLabel;
      private ZenlaNia.Controls.Label allColumnsLabel;
      private System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel;
      private System.Windows.Forms.Panel paddingPanel;
      private ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox helpBox;
      private ZenlaNia.Controls.ImageButton showButton;
      private ZenlaNia.Controls.ImageButton hideButton;
      private ZenlaNia.Controls.UltraGrid selectedColumnsGrid;
      private ZenlaNia.Controls.UltraGrid allColumnsGrid;
      private System.Windows.Forms.Panel allColumnsPanel;
      private System.Windows.Forms.Panel buttonsPanel;
      private System.Windows.Forms.Panel selectedColumnsPanel;
      private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _allColumnsPanel_Toolbars_Dock_Area_Left;
      private ZenlaNia.Controls.ToolbarsManager allColumnsToolbarsManager;
      private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _allColumnsPanel_Toolbars_Dock_Area_Right;
      private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _allColumnsPanel_Toolbars_Dock_Area_Top;
      private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _allColumnsPanel_Toolbars_Dock_Area_Bottom;
      private ZenlaNia.Controls.ToolbarsManager selectedColumnsToolbarsManager;
      private ZenlaNia.Controls.Label titleLabel;
      private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _selectedToolbarsManagerPanel_Toolbars_Dock_Area_Left;
      private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _selectedToolbarsManagerPanel_Toolbars_Dock_Area_Right;
      private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _selectedToolbarsManagerPanel_Toolbars_Dock_Area_Top;
      private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _selectedToolbarsManagerPanel_Toolbars_Dock_Area_Bottom;
      private System.Windows.Forms.Panel selectedToolbarsManagerPanel;
   }
}
