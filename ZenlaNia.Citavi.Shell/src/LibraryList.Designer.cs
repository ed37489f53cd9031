using Infragistics.Win;
using Infragistics.Win.Layout;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinScrollBar;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	partial class LibraryList
	{
		private IContainer components = null;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _LibraryList_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _LibraryList_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _LibraryList_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _LibraryList_Toolbars_Dock_Area_Bottom;
		private ZenlaNia.Controls.ToolbarsManager toolbarsManager;
		private ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox helpBox;
		private System.Windows.Forms.Panel verticalLinePanel;
		private ZenlaNia.Controls.TextEditor goToEditor;
		private ZenlaNia.Controls.UltraGrid mainGrid;
		private System.Windows.Forms.BindingSource mainGridBindingSource;

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		[System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("LibraryListDisplayItem", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("AdditionalInformation");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Locations");
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LibraryList));
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("AdditionalInformation", 0);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Value");
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand3 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Locations", 0);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CallNumber");
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ShortTitle");
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook1 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Menu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("EditMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool3 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("LibrariesMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool4 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("WindowMenu");
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar2 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Standard");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Merge");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool20 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool22 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Promote");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool24 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Demote");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool28 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExpandAll");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool30 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CollapseAll");
			Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool1 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("GoTo");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool39 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
			Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool5 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ContextMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool43 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool45 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool48 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ImportFromCitaviProject");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool49 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectUnused");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool50 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Merge");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool51 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool52 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool6 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool53 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveAs");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool54 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool58 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool7 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("EditMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool59 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool60 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool61 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CopyWithOptions");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool63 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool67 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectAll");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool69 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectUnused");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool120 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectUnused");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool122 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectAll");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool8 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("WindowMenu");
			Infragistics.Win.UltraWinToolbars.ListTool listTool5 = new Infragistics.Win.UltraWinToolbars.ListTool("WindowList");
			Infragistics.Win.UltraWinToolbars.ListTool listTool6 = new Infragistics.Win.UltraWinToolbars.ListTool("WindowList");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool69Small = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
			Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool9 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("LibrariesMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool70 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool72 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Merge");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool73 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ImportFromCitaviProject");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool74 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Search");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool75 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ApplyRelatedReferencesAsSelection");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool78 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool80 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Merge");
			Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool82 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
			Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool84 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool85 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool87 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ImportFromCitaviProject");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool88 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool89 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Search");
			Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool90 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditItem");
			Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool91 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveAs");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool92 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CopyWithOptions");
			Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool2 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("GoTo");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool93 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExpandAll");
			Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool94 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CollapseAll");
			Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool95 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
			Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool96 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Promote");
			Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool97 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Demote");
			Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool98 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ApplyRelatedReferencesAsSelection");
			this.mainGrid = new ZenlaNia.Controls.UltraGrid();
			this.mainGridBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.goToEditor = new ZenlaNia.Controls.TextEditor();
			this.verticalLinePanel = new System.Windows.Forms.Panel();
			this._LibraryList_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.toolbarsManager = new ZenlaNia.Controls.ToolbarsManager(this.components);
			this._LibraryList_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._LibraryList_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._LibraryList_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.helpBox = new ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox();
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
			this.mainGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			ultraGridBand1.ColHeadersVisible = false;
			ultraGridColumn1.Header.VisiblePosition = 1;
			ultraGridColumn2.Header.VisiblePosition = 0;
			ultraGridColumn3.Header.VisiblePosition = 2;
			ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3});
			appearance2.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Library;
			ultraGridBand1.Override.RowAppearance = appearance2;
			ultraGridBand2.ColHeadersVisible = false;
			ultraGridColumn4.CellDisplayStyle = Infragistics.Win.UltraWinGrid.CellDisplayStyle.FormattedText;
			ultraGridColumn4.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
			ultraGridColumn4.Header.VisiblePosition = 0;
			ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn4});
			ultraGridBand2.Indentation = 22;
			ultraGridBand2.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFree;
			ultraGridBand3.ColHeadersVisible = false;
			appearance3.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.BallWithArrows;
			ultraGridColumn5.CellAppearance = appearance3;
			ultraGridColumn5.Header.VisiblePosition = 0;
			ultraGridColumn5.RowLayoutColumnInfo.CellInsets.Left = 22;
			ultraGridColumn6.Header.VisiblePosition = 1;
			ultraGridBand3.Columns.AddRange(new object[] {
            ultraGridColumn5,
            ultraGridColumn6});
			appearance5.BackColor = System.Drawing.Color.White;
			appearance5.FontData.ItalicAsString = "True";
			ultraGridBand3.Header.Appearance = appearance5;
			ultraGridBand3.Header.Enabled = false;
			ultraGridBand3.HeaderVisible = true;
			ultraGridBand3.Indentation = 22;
			ultraGridBand3.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			ultraGridBand3.RowLayoutStyle = Infragistics.Win.UltraWinGrid.RowLayoutStyle.ColumnLayout;
			this.mainGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
			this.mainGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
			this.mainGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand3);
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
			this.mainGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
			this.mainGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.Standard;
			appearance11.BackColor = System.Drawing.SystemColors.Window;
			this.mainGrid.DisplayLayout.Override.RowAppearance = appearance11;
			this.mainGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this.mainGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
			appearance4.BackColor = System.Drawing.SystemColors.ControlLight;
			this.mainGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance4;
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
			this.mainGrid.TypeAheadScrollBehavior = ZenlaNia.Controls.TypeAheadScrollBehavior.ScrollTypeAheadRow;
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
			this.mainGridBindingSource.DataSource = typeof(ZenlaNia.Citavi.Shell.LibraryListDisplayCollection);
			// 
			// goToEditor
			// 
			this.goToEditor.AllowUndo = false;
			this.goToEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDown;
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
			// verticalLinePanel
			// 
			this.verticalLinePanel.Dock = System.Windows.Forms.DockStyle.Right;
			this.verticalLinePanel.Location = new System.Drawing.Point(549, 77);
			this.verticalLinePanel.Name = "verticalLinePanel";
			this.verticalLinePanel.Size = new System.Drawing.Size(1, 423);
			this.verticalLinePanel.TabIndex = 2;
			// 
			// _LibraryList_Toolbars_Dock_Area_Left
			// 
			this._LibraryList_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._LibraryList_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.White;
			this._LibraryList_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._LibraryList_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._LibraryList_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 77);
			this._LibraryList_Toolbars_Dock_Area_Left.Name = "_LibraryList_Toolbars_Dock_Area_Left";
			this._LibraryList_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 423);
			this._LibraryList_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolbarsManager;
			// 
			// toolbarsManager
			// 
			this.toolbarsManager.DesignerFlags = 1;
			this.toolbarsManager.DockWithinContainer = this;
			this.toolbarsManager.DockWithinContainerBaseType = typeof(ZenlaNia.Citavi.Shell.ProjectShellForm);
			this.toolbarsManager.ShowFullMenusDelay = 500;
			ultraToolbar1.DockedColumn = 0;
			ultraToolbar1.DockedRow = 0;
			ultraToolbar1.FloatingLocation = new System.Drawing.Point(278, 293);
			ultraToolbar1.FloatingSize = new System.Drawing.Size(469, 24);
			ultraToolbar1.IsMainMenuBar = true;
			ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool1,
            popupMenuTool2,
            popupMenuTool3,
            popupMenuTool4});
			ultraToolbar1.Text = "Menu";
			ultraToolbar2.DockedColumn = 0;
			ultraToolbar2.DockedRow = 1;
			buttonTool13.InstanceProps.IsFirstInGroup = true;
			buttonTool22.InstanceProps.IsFirstInGroup = true;
			buttonTool28.InstanceProps.IsFirstInGroup = true;
			controlContainerTool1.ControlName = "goToEditor";
			controlContainerTool1.InstanceProps.IsFirstInGroup = true;
			ultraToolbar2.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool13,
            buttonTool15,
            buttonTool18,
            buttonTool20,
            buttonTool22,
            buttonTool24,
            buttonTool28,
            buttonTool30,
            controlContainerTool1});
			ultraToolbar2.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
			ultraToolbar2.Text = "Standard";
			this.toolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1,
            ultraToolbar2});
			appearance12.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Delete;
			buttonTool39.SharedPropsInternal.AppearancesSmall.Appearance = appearance12;
			buttonTool39.SharedPropsInternal.Caption = "Delete";
			buttonTool39.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.Del;
			popupMenuTool5.SharedPropsInternal.Caption = "ContextMenu";
			buttonTool45.InstanceProps.IsFirstInGroup = true;
			buttonTool49.InstanceProps.IsFirstInGroup = true;
			buttonTool51.InstanceProps.IsFirstInGroup = true;
			buttonTool52.InstanceProps.IsFirstInGroup = true;
			popupMenuTool5.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool43,
            buttonTool45,
            buttonTool48,
            buttonTool49,
            buttonTool50,
            buttonTool51,
            buttonTool52});
			popupMenuTool6.SharedPropsInternal.Caption = "FileMenu";
			buttonTool53.InstanceProps.IsFirstInGroup = true;
			buttonTool58.InstanceProps.IsFirstInGroup = true;
			popupMenuTool6.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool53,
            buttonTool54,
            buttonTool58});
			popupMenuTool7.SharedPropsInternal.Caption = "EditMenu";
			buttonTool59.InstanceProps.IsFirstInGroup = true;
			buttonTool67.InstanceProps.IsFirstInGroup = true;
			popupMenuTool7.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool59,
            buttonTool60,
            buttonTool61,
            buttonTool63,
            buttonTool67,
            buttonTool69});
			buttonTool120.SharedPropsInternal.Caption = "SelectUnused";
			buttonTool120.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlU;
			buttonTool122.SharedPropsInternal.Caption = "SelectAll";
			buttonTool122.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
			popupMenuTool8.SharedPropsInternal.Caption = "WindowMenu";
			popupMenuTool8.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            listTool5});
			listTool6.SharedPropsInternal.Caption = "WindowList";
			appearance13.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.LibraryAdd;
			buttonTool69Small.SharedPropsInternal.AppearancesSmall.Appearance = appearance13;
			buttonTool69Small.SharedPropsInternal.Caption = "New";
			buttonTool69Small.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			buttonTool69Small.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
			popupMenuTool9.SharedPropsInternal.Caption = "LibrariesMenu";
			buttonTool73.InstanceProps.IsFirstInGroup = true;
			buttonTool74.InstanceProps.IsFirstInGroup = true;
			buttonTool78.InstanceProps.IsFirstInGroup = true;
			popupMenuTool9.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool70,
            buttonTool72,
            buttonTool73,
            buttonTool74,
            buttonTool75,
            buttonTool78});
			appearance14.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Merge;
			buttonTool80.SharedPropsInternal.AppearancesSmall.Appearance = appearance14;
			buttonTool80.SharedPropsInternal.Caption = "Merge";
			buttonTool80.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			appearance15.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Print;
			buttonTool82.SharedPropsInternal.AppearancesSmall.Appearance = appearance15;
			buttonTool82.SharedPropsInternal.Caption = "Print";
			buttonTool82.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
			appearance16.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Copy;
			buttonTool84.SharedPropsInternal.AppearancesSmall.Appearance = appearance16;
			buttonTool84.SharedPropsInternal.Caption = "Copy";
			buttonTool84.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			buttonTool85.SharedPropsInternal.Caption = "Close";
			buttonTool87.SharedPropsInternal.Caption = "ImportFromCitaviProject";
			buttonTool88.SharedPropsInternal.Caption = "Paste";
			buttonTool88.SharedPropsInternal.Enabled = false;
			buttonTool88.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
			appearance17.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Search;
			buttonTool89.SharedPropsInternal.AppearancesSmall.Appearance = appearance17;
			buttonTool89.SharedPropsInternal.Caption = "Search";
			buttonTool89.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			buttonTool89.SharedPropsInternal.Enabled = false;
			buttonTool89.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftF;
			buttonTool89.SharedPropsInternal.Visible = false;
			appearance18.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Edit;
			buttonTool90.SharedPropsInternal.AppearancesSmall.Appearance = appearance18;
			buttonTool90.SharedPropsInternal.Caption = "EditItem";
			buttonTool90.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			buttonTool91.SharedPropsInternal.Caption = "SaveAs";
			buttonTool91.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.F12;
			buttonTool92.SharedPropsInternal.Caption = "CopyWithOptions";
			buttonTool92.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftC;
			controlContainerTool2.ControlName = "goToEditor";
			controlContainerTool2.SharedPropsInternal.Caption = "GoTo";
			controlContainerTool2.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlE;
			appearance19.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ExpandAllCategories;
			buttonTool93.SharedPropsInternal.AppearancesSmall.Appearance = appearance19;
			buttonTool93.SharedPropsInternal.Caption = "ExpandAll";
			appearance20.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.CollapseAllCategories;
			buttonTool94.SharedPropsInternal.AppearancesSmall.Appearance = appearance20;
			buttonTool94.SharedPropsInternal.Caption = "CollapseAll";
			appearance21.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Cut;
			buttonTool95.SharedPropsInternal.AppearancesSmall.Appearance = appearance21;
			buttonTool95.SharedPropsInternal.Caption = "Cut";
			buttonTool95.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
			appearance22.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ArrowBlueUp;
			buttonTool96.SharedPropsInternal.AppearancesSmall.Appearance = appearance22;
			buttonTool96.SharedPropsInternal.Caption = "Promote";
			appearance23.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ArrowBlueDown;
			buttonTool97.SharedPropsInternal.AppearancesSmall.Appearance = appearance23;
			buttonTool97.SharedPropsInternal.Caption = "Demote";
			buttonTool98.SharedPropsInternal.Caption = "ApplyRelatedReferencesAsSelection";
			this.toolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool39,
            popupMenuTool5,
            popupMenuTool6,
            popupMenuTool7,
            buttonTool120,
            buttonTool122,
            popupMenuTool8,
            listTool6,
            buttonTool69Small,
            popupMenuTool9,
            buttonTool80,
            buttonTool82,
            buttonTool84,
            buttonTool85,
            buttonTool87,
            buttonTool88,
            buttonTool89,
            buttonTool90,
            buttonTool91,
            buttonTool92,
            controlContainerTool2,
            buttonTool93,
            buttonTool94,
            buttonTool95,
            buttonTool96,
            buttonTool97,
            buttonTool98});
			// 
			// _LibraryList_Toolbars_Dock_Area_Right
			// 
			this._LibraryList_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._LibraryList_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.White;
			this._LibraryList_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._LibraryList_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._LibraryList_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(750, 77);
			this._LibraryList_Toolbars_Dock_Area_Right.Name = "_LibraryList_Toolbars_Dock_Area_Right";
			this._LibraryList_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 423);
			this._LibraryList_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolbarsManager;
			// 
			// _LibraryList_Toolbars_Dock_Area_Top
			// 
			this._LibraryList_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._LibraryList_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.White;
			this._LibraryList_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._LibraryList_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._LibraryList_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._LibraryList_Toolbars_Dock_Area_Top.Name = "_LibraryList_Toolbars_Dock_Area_Top";
			this._LibraryList_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(750, 77);
			this._LibraryList_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolbarsManager;
			// 
			// _LibraryList_Toolbars_Dock_Area_Bottom
			// 
			this._LibraryList_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._LibraryList_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.White;
			this._LibraryList_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._LibraryList_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._LibraryList_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 500);
			this._LibraryList_Toolbars_Dock_Area_Bottom.Name = "_LibraryList_Toolbars_Dock_Area_Bottom";
			this._LibraryList_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(750, 0);
			this._LibraryList_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolbarsManager;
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
			// LibraryList
			// 
			this.ClientSize = new System.Drawing.Size(750, 500);
			this.Controls.Add(this.mainGrid);
			this.Controls.Add(this.goToEditor);
			this.Controls.Add(this.verticalLinePanel);
			this.Controls.Add(this.helpBox);
			this.Controls.Add(this._LibraryList_Toolbars_Dock_Area_Left);
			this.Controls.Add(this._LibraryList_Toolbars_Dock_Area_Right);
			this.Controls.Add(this._LibraryList_Toolbars_Dock_Area_Bottom);
			this.Controls.Add(this._LibraryList_Toolbars_Dock_Area_Top);
			this.MinimumSize = new System.Drawing.Size(500, 300);
			this.Name = "LibraryList";
			this.StaticHelpContext = ((ZenlaNia.Citavi.HelpContext)(330));
			this.Text = "Bibliotheken";
			((System.ComponentModel.ISupportInitialize)(this.mainGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mainGridBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
