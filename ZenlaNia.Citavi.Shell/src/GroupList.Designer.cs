using ZenlaNia.Citavi.Shell.Controls.Help;

namespace ZenlaNia.Citavi.Shell
{
	partial class GroupList
	{
		private ZenlaNia.Controls.ToolbarsManager toolbarsManager;
		private ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox helpBox;
		private System.ComponentModel.IContainer components;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _GroupList_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _GroupList_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _GroupList_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _GroupList_Toolbars_Dock_Area_Bottom;
		private System.Windows.Forms.Panel verticalLinePanel;
		private ZenlaNia.Controls.TextEditor goToEditor;
		private ZenlaNia.Controls.UltraGrid mainGrid;
		private System.Windows.Forms.BindingSource mainGridBindingSource;

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("GroupListDisplayItem", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("AdditionalInformation");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("KnowledgeItems");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("References");
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("AdditionalInformation", 0);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Value");
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand3 = new Infragistics.Win.UltraWinGrid.UltraGridBand("KnowledgeItems", 0);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CoreStatement");
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand4 = new Infragistics.Win.UltraWinGrid.UltraGridBand("References", 0);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ShortTitle");
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook1 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Menu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("EditMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool3 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("GroupsMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool4 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("WindowMenu");
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar2 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Standard");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Merge");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExpandAll");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CollapseAll");
			Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool1 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("GoTo");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
			Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool5 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ContextMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ImportFromCitaviProject");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectUnused");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Merge");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool6 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveAs");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool7 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("EditMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool19 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool20 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CopyWithOptions");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool21 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool22 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectAll");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool23 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectUnused");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool24 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectUnused");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool25 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectAll");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool8 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("WindowMenu");
			Infragistics.Win.UltraWinToolbars.ListTool listTool1 = new Infragistics.Win.UltraWinToolbars.ListTool("WindowList");
			Infragistics.Win.UltraWinToolbars.ListTool listTool2 = new Infragistics.Win.UltraWinToolbars.ListTool("WindowList");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool26 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
			Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool9 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("GroupsMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool27 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool28 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Merge");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool29 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ImportFromCitaviProject");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool30 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Search");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool31 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ApplyRelatedReferencesAsSelection");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool32 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool33 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Merge");
			Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool34 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
			Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool35 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool36 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool37 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ImportFromCitaviProject");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool38 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool39 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Search");
			Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool40 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditItem");
			Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool41 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveAs");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool42 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CopyWithOptions");
			Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool2 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("GoTo");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool43 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExpandAll");
			Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool44 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CollapseAll");
			Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool45 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
			Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool46 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ApplyRelatedReferencesAsSelection");
			this.mainGrid = new ZenlaNia.Controls.UltraGrid();
			this.mainGridBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.goToEditor = new ZenlaNia.Controls.TextEditor();
			this.verticalLinePanel = new System.Windows.Forms.Panel();
			this.helpBox = new ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox();
			this._GroupList_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.toolbarsManager = new ZenlaNia.Controls.ToolbarsManager(this.components);
			this._GroupList_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._GroupList_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._GroupList_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			((System.ComponentModel.ISupportInitialize)(this.mainGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mainGridBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).BeginInit();
			this.SuspendLayout();
			// 
			// mainGrid
			// 
			this.mainGrid.AllowDrop = true;
			this.mainGrid.DataSource = this.mainGridBindingSource;
			appearance1.BackColor = System.Drawing.Color.White;
			this.mainGrid.DisplayLayout.Appearance = appearance1;
			this.mainGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
			ultraGridBand1.ColHeadersVisible = false;
			ultraGridColumn1.Header.VisiblePosition = 1;
			ultraGridColumn2.Header.VisiblePosition = 2;
			ultraGridColumn3.Header.VisiblePosition = 0;
			ultraGridColumn4.Header.VisiblePosition = 3;
			ultraGridBand1.Columns.AddRange(new object[] {
			ultraGridColumn1,
			ultraGridColumn2,
			ultraGridColumn3,
			ultraGridColumn4});
			appearance2.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.GroupAdd;
			ultraGridBand1.Override.RowAppearance = appearance2;
			ultraGridBand2.ColHeadersVisible = false;
			ultraGridColumn5.CellDisplayStyle = Infragistics.Win.UltraWinGrid.CellDisplayStyle.FormattedText;
			ultraGridColumn5.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
			ultraGridColumn5.Header.VisiblePosition = 0;
			ultraGridBand2.Columns.AddRange(new object[] {
			ultraGridColumn5});
			ultraGridBand2.Indentation = 22;
			ultraGridBand2.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			ultraGridBand2.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFree;
			ultraGridBand3.ColHeadersVisible = false;
			ultraGridColumn6.Header.VisiblePosition = 0;
			ultraGridColumn6.RowLayoutColumnInfo.CellInsets.Left = 22;
			ultraGridBand3.Columns.AddRange(new object[] {
			ultraGridColumn6});
			appearance3.BackColor = System.Drawing.Color.White;
			appearance3.FontData.ItalicAsString = "True";
			ultraGridBand3.Header.Appearance = appearance3;
			ultraGridBand3.Header.Enabled = false;
			ultraGridBand3.HeaderVisible = true;
			ultraGridBand3.Indentation = 22;
			ultraGridBand3.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			ultraGridBand3.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
			ultraGridBand3.RowLayoutStyle = Infragistics.Win.UltraWinGrid.RowLayoutStyle.ColumnLayout;
			ultraGridBand4.ColHeadersVisible = false;
			ultraGridColumn7.Header.VisiblePosition = 0;
			ultraGridColumn7.RowLayoutColumnInfo.CellInsets.Left = 22;
			ultraGridBand4.Columns.AddRange(new object[] {
			ultraGridColumn7});
			appearance4.BackColor = System.Drawing.Color.White;
			appearance4.FontData.ItalicAsString = "True";
			ultraGridBand4.Header.Appearance = appearance4;
			ultraGridBand4.Header.Enabled = false;
			ultraGridBand4.HeaderVisible = true;
			ultraGridBand4.Indentation = 22;
			ultraGridBand4.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			appearance5.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.References;
			ultraGridBand4.Override.RowAppearance = appearance5;
			ultraGridBand4.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
			ultraGridBand4.RowLayoutStyle = Infragistics.Win.UltraWinGrid.RowLayoutStyle.ColumnLayout;
			this.mainGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
			this.mainGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
			this.mainGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand3);
			this.mainGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand4);
			this.mainGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			this.mainGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
			appearance6.BackColor = System.Drawing.SystemColors.ActiveBorder;
			appearance6.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance6.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance6.BorderColor = System.Drawing.SystemColors.Window;
			this.mainGrid.DisplayLayout.GroupByBox.Appearance = appearance6;
			appearance7.ForeColor = System.Drawing.SystemColors.GrayText;
			this.mainGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance7;
			this.mainGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			appearance8.BackColor = System.Drawing.SystemColors.ControlLightLight;
			appearance8.BackColor2 = System.Drawing.SystemColors.Control;
			appearance8.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance8.ForeColor = System.Drawing.SystemColors.GrayText;
			this.mainGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance8;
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
			appearance9.BackColor = System.Drawing.SystemColors.Control;
			appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
			appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance9.BorderColor = System.Drawing.SystemColors.Window;
			this.mainGrid.DisplayLayout.Override.GroupByRowAppearance = appearance9;
			appearance10.TextHAlignAsString = "Left";
			this.mainGrid.DisplayLayout.Override.HeaderAppearance = appearance10;
			this.mainGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
			this.mainGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.Standard;
			appearance11.BackColor = System.Drawing.SystemColors.Window;
			this.mainGrid.DisplayLayout.Override.RowAppearance = appearance11;
			this.mainGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this.mainGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.SingleAutoDrag;
			appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
			this.mainGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
			this.mainGrid.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
			scrollBarLook1.ShowMinMaxButtons = Infragistics.Win.DefaultableBoolean.True;
			this.mainGrid.DisplayLayout.ScrollBarLook = scrollBarLook1;
			this.mainGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
			this.mainGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			this.mainGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainGrid.Location = new System.Drawing.Point(0, 77);
			this.mainGrid.Name = "mainGrid";
			this.mainGrid.Size = new System.Drawing.Size(549, 423);
			this.mainGrid.TabIndex = 0;
			this.mainGrid.Text = "ultraGrid1";
			this.mainGrid.TypeAheadScrollBehavior = ZenlaNia.Controls.TypeAheadScrollBehavior.ScrollToTop;
			this.mainGrid.SelectionDrag += new System.ComponentModel.CancelEventHandler(this.mainGrid_SelectionDrag);
			this.mainGrid.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.mainGrid_DoubleClickRow);
			this.mainGrid.DragDrop += new System.Windows.Forms.DragEventHandler(this.mainGrid_DragDrop);
			this.mainGrid.DragEnter += new System.Windows.Forms.DragEventHandler(this.mainGrid_DragEnter);
			this.mainGrid.DragOver += new System.Windows.Forms.DragEventHandler(this.mainGrid_DragOver);
			this.mainGrid.DragLeave += new System.EventHandler(this.mainGrid_DragLeave);
			this.mainGrid.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.mainGrid_KeyPress);
			// 
			// mainGridBindingSource
			// 
			this.mainGridBindingSource.AllowNew = false;
			this.mainGridBindingSource.DataSource = typeof(ZenlaNia.Citavi.Shell.GroupListDisplayCollection);
			// 
			// goToEditor
			// 
			this.goToEditor.AllowUndo = false;
			this.goToEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.CustomForm;
			this.goToEditor.Location = new System.Drawing.Point(399, 24);
			this.goToEditor.Name = "goToEditor";
			this.goToEditor.Size = new System.Drawing.Size(150, 21);
			this.goToEditor.TabIndex = 3;
			this.goToEditor.TabStop = false;
			this.goToEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.goToEditor_CloseDropDownCustomForm);
			this.goToEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.goToEditor_InitializeDropDownCustomForm);
			this.goToEditor.UserInputChanged += new System.EventHandler(this.goToEditor_UserInputChanged);
			this.goToEditor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.goToEditor_KeyDown);
			// 
			// verticalLinePanel
			// 
			this.verticalLinePanel.Dock = System.Windows.Forms.DockStyle.Right;
			this.verticalLinePanel.Location = new System.Drawing.Point(549, 77);
			this.verticalLinePanel.Name = "verticalLinePanel";
			this.verticalLinePanel.Size = new System.Drawing.Size(1, 423);
			this.verticalLinePanel.TabIndex = 2;
			// 
			// helpBox
			// 
			this.helpBox.Dock = System.Windows.Forms.DockStyle.Right;
			this.helpBox.Location = new System.Drawing.Point(550, 77);
			this.helpBox.Name = "helpBox";
			this.helpBox.Size = new System.Drawing.Size(200, 423);
			this.helpBox.TabIndex = 1;
			this.helpBox.Text = "citaviHelpBox1";
			// 
			// _GroupList_Toolbars_Dock_Area_Left
			// 
			this._GroupList_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._GroupList_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.White;
			this._GroupList_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._GroupList_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._GroupList_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 77);
			this._GroupList_Toolbars_Dock_Area_Left.Name = "_GroupList_Toolbars_Dock_Area_Left";
			this._GroupList_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 423);
			this._GroupList_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolbarsManager;
			// 
			// toolbarsManager
			// 
			this.toolbarsManager.DesignerFlags = 1;
			this.toolbarsManager.DockWithinContainer = this;
			this.toolbarsManager.DockWithinContainerBaseType = typeof(ZenlaNia.Citavi.Shell.ProjectShellForm);
			this.toolbarsManager.ShowFullMenusDelay = 500;
			ultraToolbar1.DockedColumn = 0;
			ultraToolbar1.DockedRow = 0;
			ultraToolbar1.FloatingLocation = new System.Drawing.Point(238, 129);
			ultraToolbar1.FloatingSize = new System.Drawing.Size(369, 44);
			ultraToolbar1.IsMainMenuBar = true;
			ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			popupMenuTool1,
			popupMenuTool2,
			popupMenuTool3,
			popupMenuTool4});
			ultraToolbar1.Text = "Menu";
			ultraToolbar2.DockedColumn = 0;
			ultraToolbar2.DockedRow = 1;
			buttonTool1.InstanceProps.IsFirstInGroup = true;
			buttonTool5.InstanceProps.IsFirstInGroup = true;
			controlContainerTool1.ControlName = "goToEditor";
			controlContainerTool1.InstanceProps.IsFirstInGroup = true;
			ultraToolbar2.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			buttonTool1,
			buttonTool2,
			buttonTool3,
			buttonTool4,
			buttonTool5,
			buttonTool6,
			controlContainerTool1});
			ultraToolbar2.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
			ultraToolbar2.Text = "Standard";
			this.toolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
			ultraToolbar1,
			ultraToolbar2});
			appearance13.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Delete;
			buttonTool7.SharedPropsInternal.AppearancesSmall.Appearance = appearance13;
			buttonTool7.SharedPropsInternal.Caption = "Delete";
			buttonTool7.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.Del;
			popupMenuTool5.SharedPropsInternal.Caption = "ContextMenu";
			buttonTool9.InstanceProps.IsFirstInGroup = true;
			buttonTool11.InstanceProps.IsFirstInGroup = true;
			buttonTool13.InstanceProps.IsFirstInGroup = true;
			buttonTool14.InstanceProps.IsFirstInGroup = true;
			popupMenuTool5.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			buttonTool8,
			buttonTool9,
			buttonTool10,
			buttonTool11,
			buttonTool12,
			buttonTool13,
			buttonTool14});
			popupMenuTool6.SharedPropsInternal.Caption = "FileMenu";
			buttonTool15.InstanceProps.IsFirstInGroup = true;
			buttonTool17.InstanceProps.IsFirstInGroup = true;
			popupMenuTool6.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			buttonTool15,
			buttonTool16,
			buttonTool17});
			popupMenuTool7.SharedPropsInternal.Caption = "EditMenu";
			buttonTool18.InstanceProps.IsFirstInGroup = true;
			buttonTool22.InstanceProps.IsFirstInGroup = true;
			popupMenuTool7.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			buttonTool18,
			buttonTool19,
			buttonTool20,
			buttonTool21,
			buttonTool22,
			buttonTool23});
			buttonTool24.SharedPropsInternal.Caption = "SelectUnused";
			buttonTool24.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlU;
			buttonTool25.SharedPropsInternal.Caption = "SelectAll";
			buttonTool25.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
			popupMenuTool8.SharedPropsInternal.Caption = "WindowMenu";
			popupMenuTool8.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			listTool1});
			listTool2.SharedPropsInternal.Caption = "WindowList";
			appearance14.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Add;
			buttonTool26.SharedPropsInternal.AppearancesSmall.Appearance = appearance14;
			buttonTool26.SharedPropsInternal.Caption = "New";
			buttonTool26.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			buttonTool26.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
			popupMenuTool9.SharedPropsInternal.Caption = "GroupsMenu";
			buttonTool29.InstanceProps.IsFirstInGroup = true;
			buttonTool30.InstanceProps.IsFirstInGroup = true;
			buttonTool32.InstanceProps.IsFirstInGroup = true;
			popupMenuTool9.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			buttonTool27,
			buttonTool28,
			buttonTool29,
			buttonTool30,
			buttonTool31,
			buttonTool32});
			appearance15.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Merge;
			buttonTool33.SharedPropsInternal.AppearancesSmall.Appearance = appearance15;
			buttonTool33.SharedPropsInternal.Caption = "Merge";
			buttonTool33.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			appearance16.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Print;
			buttonTool34.SharedPropsInternal.AppearancesSmall.Appearance = appearance16;
			buttonTool34.SharedPropsInternal.Caption = "Print";
			buttonTool34.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
			appearance17.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Copy;
			buttonTool35.SharedPropsInternal.AppearancesSmall.Appearance = appearance17;
			buttonTool35.SharedPropsInternal.Caption = "Copy";
			buttonTool35.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			buttonTool36.SharedPropsInternal.Caption = "Close";
			buttonTool37.SharedPropsInternal.Caption = "ImportFromCitaviProject";
			buttonTool38.SharedPropsInternal.Caption = "Paste";
			buttonTool38.SharedPropsInternal.Enabled = false;
			buttonTool38.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
			appearance18.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Search;
			buttonTool39.SharedPropsInternal.AppearancesSmall.Appearance = appearance18;
			buttonTool39.SharedPropsInternal.Caption = "Search";
			buttonTool39.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			buttonTool39.SharedPropsInternal.Enabled = false;
			buttonTool39.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftF;
			buttonTool39.SharedPropsInternal.Visible = false;
			appearance19.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Edit;
			buttonTool40.SharedPropsInternal.AppearancesSmall.Appearance = appearance19;
			buttonTool40.SharedPropsInternal.Caption = "EditItem";
			buttonTool40.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			buttonTool41.SharedPropsInternal.Caption = "SaveAs";
			buttonTool41.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.F12;
			buttonTool42.SharedPropsInternal.Caption = "CopyWithOptions";
			buttonTool42.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftC;
			controlContainerTool2.ControlName = "goToEditor";
			controlContainerTool2.SharedPropsInternal.Caption = "GoTo";
			controlContainerTool2.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlE;
			appearance20.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ExpandAllCategories;
			buttonTool43.SharedPropsInternal.AppearancesSmall.Appearance = appearance20;
			buttonTool43.SharedPropsInternal.Caption = "ExpandAll";
			appearance21.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.CollapseAllCategories;
			buttonTool44.SharedPropsInternal.AppearancesSmall.Appearance = appearance21;
			buttonTool44.SharedPropsInternal.Caption = "CollapseAll";
			appearance22.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Cut;
			buttonTool45.SharedPropsInternal.AppearancesSmall.Appearance = appearance22;
			buttonTool45.SharedPropsInternal.Caption = "Cut";
			buttonTool45.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
			buttonTool46.SharedPropsInternal.Caption = "ApplyRelatedReferencesAsSelection";
			this.toolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			buttonTool7,
			popupMenuTool5,
			popupMenuTool6,
			popupMenuTool7,
			buttonTool24,
			buttonTool25,
			popupMenuTool8,
			listTool2,
			buttonTool26,
			popupMenuTool9,
			buttonTool33,
			buttonTool34,
			buttonTool35,
			buttonTool36,
			buttonTool37,
			buttonTool38,
			buttonTool39,
			buttonTool40,
			buttonTool41,
			buttonTool42,
			controlContainerTool2,
			buttonTool43,
			buttonTool44,
			buttonTool45,
			buttonTool46});
			// 
			// _GroupList_Toolbars_Dock_Area_Right
			// 
			this._GroupList_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._GroupList_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.White;
			this._GroupList_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._GroupList_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._GroupList_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(750, 77);
			this._GroupList_Toolbars_Dock_Area_Right.Name = "_GroupList_Toolbars_Dock_Area_Right";
			this._GroupList_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 423);
			this._GroupList_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolbarsManager;
			// 
			// _GroupList_Toolbars_Dock_Area_Bottom
			// 
			this._GroupList_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._GroupList_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.White;
			this._GroupList_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._GroupList_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._GroupList_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 500);
			this._GroupList_Toolbars_Dock_Area_Bottom.Name = "_GroupList_Toolbars_Dock_Area_Bottom";
			this._GroupList_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(750, 0);
			this._GroupList_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolbarsManager;
			// 
			// _GroupList_Toolbars_Dock_Area_Top
			// 
			this._GroupList_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._GroupList_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.White;
			this._GroupList_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._GroupList_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._GroupList_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._GroupList_Toolbars_Dock_Area_Top.Name = "_GroupList_Toolbars_Dock_Area_Top";
			this._GroupList_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(750, 77);
			this._GroupList_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolbarsManager;
			// 
			// GroupList
			// 
			this.ClientSize = new System.Drawing.Size(750, 500);
			this.Controls.Add(this.mainGrid);
			this.Controls.Add(this.goToEditor);
			this.Controls.Add(this.verticalLinePanel);
			this.Controls.Add(this.helpBox);
			this.Controls.Add(this._GroupList_Toolbars_Dock_Area_Left);
			this.Controls.Add(this._GroupList_Toolbars_Dock_Area_Right);
			this.Controls.Add(this._GroupList_Toolbars_Dock_Area_Bottom);
			this.Controls.Add(this._GroupList_Toolbars_Dock_Area_Top);
			this.MinimumSize = new System.Drawing.Size(500, 300);
			this.Name = "GroupList";
			this.StaticHelpContext = HelpContext.GroupList;
			this.Text = "Schlagwörter";
			((System.ComponentModel.ISupportInitialize)(this.mainGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mainGridBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
