namespace ZenlaNia.Citavi.Shell {
	partial class ReferenceSmartRepeaterQuickEditForm {
		private System.ComponentModel.IContainer components = null;
		private ZenlaNia.Controls.ToolbarsManager toolbar;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ReferenceSmartRepeaterQuickEditForm_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ReferenceSmartRepeaterQuickEditForm_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ReferenceSmartRepeaterQuickEditForm_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ReferenceSmartRepeaterQuickEditForm_Toolbars_Dock_Area_Bottom;

		[System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar17 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Standard");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Edit");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Open");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Add");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("AddLocationMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool3 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("AddQuotationMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool4 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("AddCoverMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ToolsMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Preview");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewLocationLocalFileUri");
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewLocationRemoteUri");
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewLocationPrivateCollection");
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewLocationLibrary");
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewLocationLocalFolderUri");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Edit");
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Preview");
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Add");
			Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool5 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("AddLocationMenu");
			Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewLocationLocalFileUri");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewLocationRemoteUri");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewLocationLibrary");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewLocationPrivateCollection");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool19 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Open");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool7 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("AddQuotationMenu");
			Infragistics.Win.Appearance appearance64 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool20 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewQuotationDirect");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool21 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewQuotationIndirect");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool22 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewQuotationSummary");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool23 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewQuotationComment");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool24 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewQuotationFile");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool25 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewQuotationDirect");
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool26 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewQuotationIndirect");
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool27 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewQuotationSummary");
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool28 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewQuotationComment");
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool29 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewQuotationFile");
			Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool2Exa = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ToolsMenu");
			Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool30 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowCover");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool31 = new Infragistics.Win.UltraWinToolbars.ButtonTool("OpenCover");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool32 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool33 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool34 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddCoverFromIsbnDownload");
			Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool35 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool36 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PasteCover");
			Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool37 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
			Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool3Exa = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("AddCoverMenu");
			Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool38 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddCoverFromFile");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool39 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PasteCover");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool40 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddCoverFromIsbnDownload");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool41 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddCoverFromPreviewScreenshot");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool42 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddCoverFromFile");
			Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool43 = new Infragistics.Win.UltraWinToolbars.ButtonTool("OpenCover");
			Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool44 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddCoverFromPreviewScreenshot");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool45 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowCover");
			this.toolbar = new ZenlaNia.Controls.ToolbarsManager(this.components);
			this._ReferenceSmartRepeaterQuickEditForm_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._ReferenceSmartRepeaterQuickEditForm_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._ReferenceSmartRepeaterQuickEditForm_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._ReferenceSmartRepeaterQuickEditForm_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			((System.ComponentModel.ISupportInitialize)(this.toolbar)).BeginInit();
			this.SuspendLayout();
			// 
			// toolbar
			// 
			appearance9.BackColor = System.Drawing.Color.White;
			this.toolbar.Appearance = appearance9;
			this.toolbar.DesignerFlags = 1;
			this.toolbar.DockWithinContainer = this;
			this.toolbar.DockWithinContainerBaseType = typeof(ProjectShellForm);
			this.toolbar.DrawLineBelow = false;
			this.toolbar.ShowFullMenusDelay = 500;
			ultraToolbar17.DockedColumn = 0;
			ultraToolbar17.DockedRow = 0;
			ultraToolbar17.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			buttonTool1,
			buttonTool2,
			buttonTool3,
			popupMenuTool1,
			popupMenuTool3,
			popupMenuTool4,
			popupMenuTool2,
			buttonTool4});
			ultraToolbar17.Text = "Standard";
			this.toolbar.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
			ultraToolbar17});
			this.toolbar.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
			this.toolbar.ToolbarSettings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
			this.toolbar.ToolbarSettings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
			this.toolbar.ToolbarSettings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
			this.toolbar.ToolbarSettings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
			this.toolbar.ToolbarSettings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
			this.toolbar.ToolbarSettings.ToolDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			appearance3.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.LocationLocalFileAdd;
			buttonTool5.SharedPropsInternal.AppearancesSmall.Appearance = appearance3;
			buttonTool5.SharedPropsInternal.Caption = "NewLocationLocalFileUri";
			appearance6.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.LocationInternetAdd;
			buttonTool6.SharedPropsInternal.AppearancesSmall.Appearance = appearance6;
			buttonTool6.SharedPropsInternal.Caption = "NewLocationRemoteUri";
			appearance7.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.LocationPrivateCollectionAdd;
			buttonTool7.SharedPropsInternal.AppearancesSmall.Appearance = appearance7;
			buttonTool7.SharedPropsInternal.Caption = "NewLocationPrivateCollection";
			appearance8.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.LibraryAdd;
			buttonTool8.SharedPropsInternal.AppearancesSmall.Appearance = appearance8;
			buttonTool8.SharedPropsInternal.Caption = "NewLocationLibrary";
			buttonTool9.SharedPropsInternal.Caption = "NewLocationLocalFolderUri";
			appearance5.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Edit;
			buttonTool11.SharedPropsInternal.AppearancesSmall.Appearance = appearance5;
			buttonTool11.SharedPropsInternal.Caption = "Edit";
			appearance4.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Preview;
			buttonTool13.SharedPropsInternal.AppearancesSmall.Appearance = appearance4;
			buttonTool13.SharedPropsInternal.Caption = "Preview";
			appearance19.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Add;
			buttonTool14.SharedPropsInternal.AppearancesSmall.Appearance = appearance19;
			buttonTool14.SharedPropsInternal.Caption = "Add";
			appearance14.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Add;
			popupMenuTool5.SharedPropsInternal.AppearancesSmall.Appearance = appearance14;
			popupMenuTool5.SharedPropsInternal.Caption = "AddLocationMenu";
			popupMenuTool5.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			buttonTool15,
			buttonTool16,
			buttonTool17,
			buttonTool18});
			buttonTool19.SharedPropsInternal.Caption = "Open";
			appearance64.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Add;
			popupMenuTool7.SharedPropsInternal.AppearancesSmall.Appearance = appearance64;
			popupMenuTool7.SharedPropsInternal.Caption = "AddQuotationMenu";
			popupMenuTool7.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			buttonTool20,
			buttonTool21,
			buttonTool22,
			buttonTool23,
			buttonTool24});
			appearance1.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.QuotationTextAdd;
			buttonTool25.SharedPropsInternal.AppearancesSmall.Appearance = appearance1;
			buttonTool25.SharedPropsInternal.Caption = "NewQuotationDirect";
			appearance2.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.QuotationIndirectAdd;
			buttonTool26.SharedPropsInternal.AppearancesSmall.Appearance = appearance2;
			buttonTool26.SharedPropsInternal.Caption = "NewQuotationIndirect";
			appearance10.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.QuotationSummaryAdd;
			buttonTool27.SharedPropsInternal.AppearancesSmall.Appearance = appearance10;
			buttonTool27.SharedPropsInternal.Caption = "NewQuotationSummary";
			appearance11.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.QuotationCommentAdd;
			buttonTool28.SharedPropsInternal.AppearancesSmall.Appearance = appearance11;
			buttonTool28.SharedPropsInternal.Caption = "NewQuotationComment";
			appearance12.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.QuotationFileAdd;
			buttonTool29.SharedPropsInternal.AppearancesSmall.Appearance = appearance12;
			buttonTool29.SharedPropsInternal.Caption = "NewQuotationFile";
			popupMenuTool2Exa.DropDownArrowStyle = Infragistics.Win.UltraWinToolbars.DropDownArrowStyle.None;
			appearance13.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Gear;
			popupMenuTool2Exa.SharedPropsInternal.AppearancesSmall.Appearance = appearance13;
			popupMenuTool2Exa.SharedPropsInternal.Caption = "ToolsMenu";
			buttonTool32.InstanceProps.IsFirstInGroup = true;
			popupMenuTool2Exa.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			buttonTool30,
			buttonTool31,
			buttonTool32,
			buttonTool33});
			appearance15.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.OnlineSearch;
			buttonTool34.SharedPropsInternal.AppearancesSmall.Appearance = appearance15;
			buttonTool34.SharedPropsInternal.Caption = "AddCoverFromIsbnDownload";
			appearance16.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Copy;
			buttonTool35.SharedPropsInternal.AppearancesSmall.Appearance = appearance16;
			buttonTool35.SharedPropsInternal.Caption = "Copy";
			appearance17.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Paste;
			buttonTool36.SharedPropsInternal.AppearancesSmall.Appearance = appearance17;
			buttonTool36.SharedPropsInternal.Caption = "PasteCover";
			appearance18.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Delete;
			buttonTool37.SharedPropsInternal.AppearancesSmall.Appearance = appearance18;
			buttonTool37.SharedPropsInternal.Caption = "Delete";
			appearance20.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Add;
			popupMenuTool3Exa.SharedPropsInternal.AppearancesSmall.Appearance = appearance20;
			popupMenuTool3Exa.SharedPropsInternal.Caption = "AddCoverMenu";
			popupMenuTool3Exa.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			buttonTool38,
			buttonTool39,
			buttonTool40,
			buttonTool41});
			appearance21.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Open;
			buttonTool42.SharedPropsInternal.AppearancesSmall.Appearance = appearance21;
			buttonTool42.SharedPropsInternal.Caption = "AddCoverFromFile";
			appearance22.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Open;
			buttonTool43.SharedPropsInternal.AppearancesSmall.Appearance = appearance22;
			buttonTool43.SharedPropsInternal.Caption = "OpenCover";
			buttonTool44.SharedPropsInternal.Caption = "AddCoverFromPreviewScreenshot";
			buttonTool45.SharedPropsInternal.Caption = "ShowCover";
			this.toolbar.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			buttonTool5,
			buttonTool6,
			buttonTool7,
			buttonTool8,
			buttonTool9,
			buttonTool11,
			buttonTool13,
			buttonTool14,
			popupMenuTool5,
			buttonTool19,
			popupMenuTool7,
			buttonTool25,
			buttonTool26,
			buttonTool27,
			buttonTool28,
			buttonTool29,
			popupMenuTool2Exa,
			buttonTool34,
			buttonTool35,
			buttonTool36,
			buttonTool37,
			popupMenuTool3Exa,
			buttonTool42,
			buttonTool43,
			buttonTool44,
			buttonTool45});
			// 
			// _ReferenceSmartRepeaterQuickEditForm_Toolbars_Dock_Area_Left
			// 
			this._ReferenceSmartRepeaterQuickEditForm_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._ReferenceSmartRepeaterQuickEditForm_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.White;
			this._ReferenceSmartRepeaterQuickEditForm_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._ReferenceSmartRepeaterQuickEditForm_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._ReferenceSmartRepeaterQuickEditForm_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 27);
			this._ReferenceSmartRepeaterQuickEditForm_Toolbars_Dock_Area_Left.Name = "_ReferenceSmartRepeaterQuickEditForm_Toolbars_Dock_Area_Left";
			this._ReferenceSmartRepeaterQuickEditForm_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 11);
			this._ReferenceSmartRepeaterQuickEditForm_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolbar;
			// 
			// _ReferenceSmartRepeaterQuickEditForm_Toolbars_Dock_Area_Right
			// 
			this._ReferenceSmartRepeaterQuickEditForm_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._ReferenceSmartRepeaterQuickEditForm_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.White;
			this._ReferenceSmartRepeaterQuickEditForm_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._ReferenceSmartRepeaterQuickEditForm_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._ReferenceSmartRepeaterQuickEditForm_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(326, 27);
			this._ReferenceSmartRepeaterQuickEditForm_Toolbars_Dock_Area_Right.Name = "_ReferenceSmartRepeaterQuickEditForm_Toolbars_Dock_Area_Right";
			this._ReferenceSmartRepeaterQuickEditForm_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 11);
			this._ReferenceSmartRepeaterQuickEditForm_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolbar;
			// 
			// _ReferenceSmartRepeaterQuickEditForm_Toolbars_Dock_Area_Top
			// 
			this._ReferenceSmartRepeaterQuickEditForm_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._ReferenceSmartRepeaterQuickEditForm_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.White;
			this._ReferenceSmartRepeaterQuickEditForm_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._ReferenceSmartRepeaterQuickEditForm_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._ReferenceSmartRepeaterQuickEditForm_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._ReferenceSmartRepeaterQuickEditForm_Toolbars_Dock_Area_Top.Name = "_ReferenceSmartRepeaterQuickEditForm_Toolbars_Dock_Area_Top";
			this._ReferenceSmartRepeaterQuickEditForm_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(326, 27);
			this._ReferenceSmartRepeaterQuickEditForm_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolbar;
			// 
			// _ReferenceSmartRepeaterQuickEditForm_Toolbars_Dock_Area_Bottom
			// 
			this._ReferenceSmartRepeaterQuickEditForm_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._ReferenceSmartRepeaterQuickEditForm_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.White;
			this._ReferenceSmartRepeaterQuickEditForm_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._ReferenceSmartRepeaterQuickEditForm_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._ReferenceSmartRepeaterQuickEditForm_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 38);
			this._ReferenceSmartRepeaterQuickEditForm_Toolbars_Dock_Area_Bottom.Name = "_ReferenceSmartRepeaterQuickEditForm_Toolbars_Dock_Area_Bottom";
			this._ReferenceSmartRepeaterQuickEditForm_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(326, 0);
			this._ReferenceSmartRepeaterQuickEditForm_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolbar;
			// 
			// ReferenceSmartRepeaterQuickEditForm
			// 
			this.ClientSize = new System.Drawing.Size(326, 38);
			this.Controls.Add(this._ReferenceSmartRepeaterQuickEditForm_Toolbars_Dock_Area_Left);
			this.Controls.Add(this._ReferenceSmartRepeaterQuickEditForm_Toolbars_Dock_Area_Right);
			this.Controls.Add(this._ReferenceSmartRepeaterQuickEditForm_Toolbars_Dock_Area_Bottom);
			this.Controls.Add(this._ReferenceSmartRepeaterQuickEditForm_Toolbars_Dock_Area_Top);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "ReferenceSmartRepeaterQuickEditForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			((System.ComponentModel.ISupportInitialize)(this.toolbar)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
