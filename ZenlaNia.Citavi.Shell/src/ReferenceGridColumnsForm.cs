using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Media;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Resources = ZenlaNia.Citavi.Shell.Properties.Resources;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
  internal class ReferenceGridColumnsForm : ProjectShellForm
  {
    #region Fields

    private ZenlaNia.Controls.Button okButton;
    private ZenlaNia.Controls.Button cancelledButton;
    private System.Windows.Forms.Panel contentPanel;
    private ZenlaNia.Controls.Label selectedColumnsLabel;
    private ZenlaNia.Controls.Label allColumnsLabel;
    private System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel;
    private System.Windows.Forms.Panel paddingPanel;
    private Controls.Help.CitaviHelpBox helpBox;
    private ImageButton showButton;
    private ImageButton hideButton;
    private System.ComponentModel.IContainer components;
    private ZenlaNia.Controls.UltraGrid selectedColumnsGrid;
    private ReferenceGridColumnDisplayCollection _allColumns;
    private ReferenceGridColumnDisplayCollection _selectedColumns;
    private ZenlaNia.Controls.UltraGrid allColumnsGrid;
    private System.Windows.Forms.Panel allColumnsPanel;
    private System.Windows.Forms.Panel buttonsPanel;
    private System.Windows.Forms.Panel selectedColumnsPanel;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _allColumnsPanel_Toolbars_Dock_Area_Left;
    private ToolbarsManager toolbarsManagerAll;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _allColumnsPanel_Toolbars_Dock_Area_Right;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _allColumnsPanel_Toolbars_Dock_Area_Top;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _allColumnsPanel_Toolbars_Dock_Area_Bottom;
    private TextEditor goToEditor;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _selectedColumnsPanel_Toolbars_Dock_Area_Left;
    private ToolbarsManager toolbarsManagerSelected;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _selectedColumnsPanel_Toolbars_Dock_Area_Right;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _selectedColumnsPanel_Toolbars_Dock_Area_Top;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _selectedColumnsPanel_Toolbars_Dock_Area_Bottom;
    private ZenlaNia.Controls.Label titleLabel;
    private ZenlaNia.Controls.UltraGrid _grid;

    #endregion

    #region Override

    [System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
    private void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
      Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
      Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Standard");
      Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("GoTo");
      Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool2 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("GoTo");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddColumn");
      Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
      Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar2 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Standard");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveColumnDown");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveColumnUp");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveColumnUp");
      Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
      System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(ReferenceGridColumnsForm));
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveColumnDown");
      Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectAll");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RemoveColumn");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RemoveColumn2");
      okButton = new ZenlaNia.Controls.Button();
      cancelledButton = new ZenlaNia.Controls.Button();
      paddingPanel = new System.Windows.Forms.Panel();
      contentPanel = new System.Windows.Forms.Panel();
      titleLabel = new ZenlaNia.Controls.Label();
      mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
      allColumnsPanel = new System.Windows.Forms.Panel();
      goToEditor = new ZenlaNia.Controls.TextEditor();
      allColumnsLabel = new ZenlaNia.Controls.Label();
      allColumnsGrid = new ZenlaNia.Controls.UltraGrid();
      _allColumnsPanel_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      toolbarsManagerAll = new ZenlaNia.Controls.ToolbarsManager(components);
      _allColumnsPanel_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      _allColumnsPanel_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      _allColumnsPanel_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      buttonsPanel = new System.Windows.Forms.Panel();
      showButton = new ZenlaNia.Controls.ImageButton();
      hideButton = new ZenlaNia.Controls.ImageButton();
      selectedColumnsPanel = new System.Windows.Forms.Panel();
      selectedColumnsGrid = new ZenlaNia.Controls.UltraGrid();
      selectedColumnsLabel = new ZenlaNia.Controls.Label();
      _selectedColumnsPanel_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      toolbarsManagerSelected = new ZenlaNia.Controls.ToolbarsManager(components);
      _selectedColumnsPanel_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      _selectedColumnsPanel_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      _selectedColumnsPanel_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      helpBox = new ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox();
      paddingPanel.SuspendLayout();
      contentPanel.SuspendLayout();
      mainTableLayoutPanel.SuspendLayout();
      allColumnsPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)allColumnsGrid).BeginInit();
      ((System.ComponentModel.ISupportInitialize)toolbarsManagerAll).BeginInit();
      buttonsPanel.SuspendLayout();
      selectedColumnsPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)selectedColumnsGrid).BeginInit();
      ((System.ComponentModel.ISupportInitialize)toolbarsManagerSelected).BeginInit();
      SuspendLayout();
      ((System.Windows.Forms.Control)okButton).Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      ((System.Windows.Forms.Control)okButton).Location = new System.Drawing.Point(398, 465);
      okButton.Margin = new System.Windows.Forms.Padding(6, 10, 0, 0);
      ((System.Windows.Forms.Control)okButton).Name = "okButton";
      ((System.Windows.Forms.Control)okButton).Size = new System.Drawing.Size(85, 23);
      ((System.Windows.Forms.Control)okButton).TabIndex = 1;
      ((System.Windows.Forms.Control)okButton).Text = "OK";
      ((System.Windows.Forms.Control)okButton).Click += new System.EventHandler(okButton_Click);
      ((System.Windows.Forms.Control)cancelledButton).Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      ((System.Windows.Forms.Button)cancelledButton).DialogResult = System.Windows.Forms.DialogResult.Cancel;
      ((System.Windows.Forms.Control)cancelledButton).Location = new System.Drawing.Point(489, 465);
      cancelledButton.Margin = new System.Windows.Forms.Padding(6, 10, 0, 0);
      ((System.Windows.Forms.Control)cancelledButton).Name = "cancelledButton";
      ((System.Windows.Forms.Control)cancelledButton).Size = new System.Drawing.Size(85, 23);
      ((System.Windows.Forms.Control)cancelledButton).TabIndex = 2;
      ((System.Windows.Forms.Control)cancelledButton).Text = "Cancel";
      paddingPanel.Controls.Add(contentPanel);
      paddingPanel.Cursor = System.Windows.Forms.Cursors.Default;
      paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      paddingPanel.Location = new System.Drawing.Point(0, 0);
      paddingPanel.Name = "paddingPanel";
      paddingPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
      paddingPanel.Size = new System.Drawing.Size(619, 521);
      paddingPanel.TabIndex = 0;
      contentPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      contentPanel.Controls.Add(titleLabel);
      contentPanel.Controls.Add((System.Windows.Forms.Control)cancelledButton);
      contentPanel.Controls.Add(mainTableLayoutPanel);
      contentPanel.Controls.Add((System.Windows.Forms.Control)okButton);
      contentPanel.Location = new System.Drawing.Point(23, 23);
      contentPanel.Margin = new System.Windows.Forms.Padding(0);
      contentPanel.Name = "contentPanel";
      contentPanel.Padding = new System.Windows.Forms.Padding(0, 50, 0, 0);
      contentPanel.Size = new System.Drawing.Size(573, 488);
      contentPanel.TabIndex = 0;
      ((System.Windows.Forms.Control)titleLabel).Location = new System.Drawing.Point(0, 0);
      ((System.Windows.Forms.Control)titleLabel).Name = "titleLabel";
      ((System.Windows.Forms.Control)titleLabel).Size = new System.Drawing.Size(140, 21);
      titleLabel.Style = ZenlaNia.Controls.LabelStyle.Headline2;
      ((System.Windows.Forms.Control)titleLabel).TabIndex = 0;
      ((System.Windows.Forms.Control)titleLabel).Text = "Spalten auswählen";
      mainTableLayoutPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      mainTableLayoutPanel.ColumnCount = 3;
      mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50f));
      mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120f));
      mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50f));
      mainTableLayoutPanel.Controls.Add(allColumnsPanel, 0, 0);
      mainTableLayoutPanel.Controls.Add(buttonsPanel, 1, 0);
      mainTableLayoutPanel.Controls.Add(selectedColumnsPanel, 2, 0);
      mainTableLayoutPanel.Location = new System.Drawing.Point(0, 50);
      mainTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
      mainTableLayoutPanel.Name = "mainTableLayoutPanel";
      mainTableLayoutPanel.RowCount = 1;
      mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100f));
      mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20f));
      mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20f));
      mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20f));
      mainTableLayoutPanel.Size = new System.Drawing.Size(573, 405);
      mainTableLayoutPanel.TabIndex = 1;
      allColumnsPanel.Controls.Add(goToEditor);
      allColumnsPanel.Controls.Add(allColumnsLabel);
      allColumnsPanel.Controls.Add(allColumnsGrid);
      allColumnsPanel.Controls.Add(_allColumnsPanel_Toolbars_Dock_Area_Left);
      allColumnsPanel.Controls.Add(_allColumnsPanel_Toolbars_Dock_Area_Right);
      allColumnsPanel.Controls.Add(_allColumnsPanel_Toolbars_Dock_Area_Bottom);
      allColumnsPanel.Controls.Add(_allColumnsPanel_Toolbars_Dock_Area_Top);
      allColumnsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      allColumnsPanel.Location = new System.Drawing.Point(0, 0);
      allColumnsPanel.Margin = new System.Windows.Forms.Padding(0);
      allColumnsPanel.Name = "allColumnsPanel";
      allColumnsPanel.Padding = new System.Windows.Forms.Padding(0, 30, 0, 0);
      allColumnsPanel.Size = new System.Drawing.Size(226, 405);
      allColumnsPanel.TabIndex = 0;
      goToEditor.AllowUndo = false;
      ((TextEditor)goToEditor).DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownForm;
      ((System.Windows.Forms.Control)goToEditor).Location = new System.Drawing.Point(0, 28);
      ((System.Windows.Forms.Control)goToEditor).Name = "goToEditor";
      goToEditor.ResetTextOnLeave = true;
      ((System.Windows.Forms.Control)goToEditor).Size = new System.Drawing.Size(33, 21);
      ((System.Windows.Forms.Control)goToEditor).TabIndex = 1;
      ((System.Windows.Forms.Control)goToEditor).TabStop = false;
      goToEditor.UserInputChanged += goToEditor_UserInputChanged;
      goToEditor.CloseDropDownCustomForm += goToEditor_CloseDropDownCustomForm;
      goToEditor.InitializeDropDownCustomForm += goToEditor_InitializeDropDownCustomForm;
      ((System.Windows.Forms.Control)goToEditor).Enter += goToEditor_Enter;
      ((System.Windows.Forms.Control)goToEditor).KeyDown += goToEditor_KeyDown;
      ((System.Windows.Forms.Control)goToEditor).Leave += goToEditor_Leave;
      ((System.Windows.Forms.Control)allColumnsLabel).Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      ((System.Windows.Forms.Control)allColumnsLabel).BackColor = System.Drawing.Color.White;
      ((System.Windows.Forms.Control)allColumnsLabel).Location = new System.Drawing.Point(0, 0);
      allColumnsLabel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 3);
      ((System.Windows.Forms.Control)allColumnsLabel).Name = "allColumnsLabel";
      ((System.Windows.Forms.Control)allColumnsLabel).Size = new System.Drawing.Size(80, 19);
      allColumnsLabel.Style = ZenlaNia.Controls.LabelStyle.Grid;
      ((System.Windows.Forms.Control)allColumnsLabel).TabIndex = 0;
      ((System.Windows.Forms.Control)allColumnsLabel).Text = "Alle Spalten";
      ((UltraGridBase)allColumnsGrid).DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
      ultraGridBand.ColHeadersVisible = false;
      ((UltraGridBase)allColumnsGrid).DisplayLayout.BandsSerializer.Add(ultraGridBand);
      ((UltraGridBase)allColumnsGrid).DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
      ((UltraGridBase)allColumnsGrid).DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
      ((UltraGridBase)allColumnsGrid).DisplayLayout.GroupByBox.Hidden = true;
      ((UltraGridBase)allColumnsGrid).DisplayLayout.GroupByBox.Prompt = "Drag a column header here to group by that column.";
      ((UltraGridBase)allColumnsGrid).DisplayLayout.MaxBandDepth = 1;
      ((UltraGridBase)allColumnsGrid).DisplayLayout.MaxRowScrollRegions = 1;
      ((UltraGridBase)allColumnsGrid).DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
      ((UltraGridBase)allColumnsGrid).DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
      ((UltraGridBase)allColumnsGrid).DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
      ((UltraGridBase)allColumnsGrid).DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
      ((UltraGridBase)allColumnsGrid).DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
      ((Infragistics.Win.AppearanceBase)appearance).TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
      ((UltraGridBase)allColumnsGrid).DisplayLayout.Override.CellAppearance = appearance;
      ((UltraGridBase)allColumnsGrid).DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
      ((UltraGridBase)allColumnsGrid).DisplayLayout.Override.FixedHeaderIndicator = Infragistics.Win.UltraWinGrid.FixedHeaderIndicator.None;
      ((Infragistics.Win.AppearanceBase)appearance2).TextVAlignAsString = "Middle";
      ((UltraGridBase)allColumnsGrid).DisplayLayout.Override.RowAppearance = appearance2;
      ((UltraGridBase)allColumnsGrid).DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
      ((UltraGridBase)allColumnsGrid).DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
      ((UltraGridBase)allColumnsGrid).DisplayLayout.Override.TipStyleScroll = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
      ((UltraGridBase)allColumnsGrid).DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
      ((UltraGridBase)allColumnsGrid).DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControl;
      ((UltraGridBase)allColumnsGrid).DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
      ((System.Windows.Forms.Control)allColumnsGrid).Dock = System.Windows.Forms.DockStyle.Fill;
      ((System.Windows.Forms.Control)allColumnsGrid).Location = new System.Drawing.Point(0, 57);
      ((System.Windows.Forms.Control)allColumnsGrid).Margin = new System.Windows.Forms.Padding(0);
      ((System.Windows.Forms.Control)allColumnsGrid).Name = "allColumnsGrid";
      ((System.Windows.Forms.Control)allColumnsGrid).Size = new System.Drawing.Size(226, 348);
      ((System.Windows.Forms.Control)allColumnsGrid).TabIndex = 2;
      ((System.Windows.Forms.Control)allColumnsGrid).MouseDoubleClick += grid_MouseDoubleClick;
      ((System.Windows.Forms.Control)_allColumnsPanel_Toolbars_Dock_Area_Left).AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      ((System.Windows.Forms.Control)_allColumnsPanel_Toolbars_Dock_Area_Left).BackColor = System.Drawing.Color.White;
      _allColumnsPanel_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
      ((System.Windows.Forms.Control)_allColumnsPanel_Toolbars_Dock_Area_Left).ForeColor = System.Drawing.SystemColors.ControlText;
      ((System.Windows.Forms.Control)_allColumnsPanel_Toolbars_Dock_Area_Left).Location = new System.Drawing.Point(0, 57);
      ((System.Windows.Forms.Control)_allColumnsPanel_Toolbars_Dock_Area_Left).Name = "_allColumnsPanel_Toolbars_Dock_Area_Left";
      ((System.Windows.Forms.Control)_allColumnsPanel_Toolbars_Dock_Area_Left).Size = new System.Drawing.Size(0, 348);
      _allColumnsPanel_Toolbars_Dock_Area_Left.ToolbarsManager = toolbarsManagerAll;
      ((UltraToolbarsManager)toolbarsManagerAll).DesignerFlags = 1;
      ((UltraToolbarsManager)toolbarsManagerAll).DockWithinContainer = allColumnsPanel;
      toolbarsManagerAll.DrawLineBelow = false;
      toolbarsManagerAll.InheritColorScheme = false;
      ((UltraToolbarsManager)toolbarsManagerAll).ShowFullMenusDelay = 500;
      ultraToolbar.DockedColumn = 0;
      ultraToolbar.DockedRow = 0;
      controlContainerTool.CanSetWidth = true;
      controlContainerTool.ControlName = "goToEditor";
      ((ToolBase)controlContainerTool).InstanceProps.IsFirstInGroup = true;
      ultraToolbar.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[1]
      {
        controlContainerTool
      });
      ultraToolbar.Text = "Standard";
      ((UltraToolbarsManager)toolbarsManagerAll).Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[1]
      {
        ultraToolbar
      });
      ((UltraToolbarsManager)toolbarsManagerAll).ToolbarSettings.PaddingBottom = 5;
      ((UltraToolbarsManager)toolbarsManagerAll).ToolbarSettings.ToolDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
      controlContainerTool2.CanSetWidth = true;
      controlContainerTool2.ControlName = "goToEditor";
      ((ToolPropsBase)((ToolBase)controlContainerTool2).SharedPropsInternal).Caption = "GoTo";
      ((ToolBase)controlContainerTool2).SharedPropsInternal.Shortcut = Shortcut.CtrlE;
      ((ToolBase)controlContainerTool2).SharedPropsInternal.Spring = true;
      ((ToolPropsBase)((ToolBase)buttonTool).SharedPropsInternal).Caption = "AddColumn";
      ((ToolsCollectionBase)((UltraToolbarsManager)toolbarsManagerAll).Tools).AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[2]
      {
        controlContainerTool2,
        buttonTool
      });
      ((System.Windows.Forms.Control)_allColumnsPanel_Toolbars_Dock_Area_Right).AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      ((System.Windows.Forms.Control)_allColumnsPanel_Toolbars_Dock_Area_Right).BackColor = System.Drawing.Color.White;
      _allColumnsPanel_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
      ((System.Windows.Forms.Control)_allColumnsPanel_Toolbars_Dock_Area_Right).ForeColor = System.Drawing.SystemColors.ControlText;
      ((System.Windows.Forms.Control)_allColumnsPanel_Toolbars_Dock_Area_Right).Location = new System.Drawing.Point(226, 57);
      ((System.Windows.Forms.Control)_allColumnsPanel_Toolbars_Dock_Area_Right).Name = "_allColumnsPanel_Toolbars_Dock_Area_Right";
      ((System.Windows.Forms.Control)_allColumnsPanel_Toolbars_Dock_Area_Right).Size = new System.Drawing.Size(0, 348);
      _allColumnsPanel_Toolbars_Dock_Area_Right.ToolbarsManager = toolbarsManagerAll;
      ((System.Windows.Forms.Control)_allColumnsPanel_Toolbars_Dock_Area_Top).AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      ((System.Windows.Forms.Control)_allColumnsPanel_Toolbars_Dock_Area_Top).BackColor = System.Drawing.Color.White;
      _allColumnsPanel_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
      ((System.Windows.Forms.Control)_allColumnsPanel_Toolbars_Dock_Area_Top).ForeColor = System.Drawing.SystemColors.ControlText;
      ((System.Windows.Forms.Control)_allColumnsPanel_Toolbars_Dock_Area_Top).Location = new System.Drawing.Point(0, 30);
      ((System.Windows.Forms.Control)_allColumnsPanel_Toolbars_Dock_Area_Top).Name = "_allColumnsPanel_Toolbars_Dock_Area_Top";
      ((System.Windows.Forms.Control)_allColumnsPanel_Toolbars_Dock_Area_Top).Size = new System.Drawing.Size(226, 27);
      _allColumnsPanel_Toolbars_Dock_Area_Top.ToolbarsManager = toolbarsManagerAll;
      ((System.Windows.Forms.Control)_allColumnsPanel_Toolbars_Dock_Area_Bottom).AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      ((System.Windows.Forms.Control)_allColumnsPanel_Toolbars_Dock_Area_Bottom).BackColor = System.Drawing.Color.White;
      _allColumnsPanel_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
      ((System.Windows.Forms.Control)_allColumnsPanel_Toolbars_Dock_Area_Bottom).ForeColor = System.Drawing.SystemColors.ControlText;
      ((System.Windows.Forms.Control)_allColumnsPanel_Toolbars_Dock_Area_Bottom).Location = new System.Drawing.Point(0, 405);
      ((System.Windows.Forms.Control)_allColumnsPanel_Toolbars_Dock_Area_Bottom).Name = "_allColumnsPanel_Toolbars_Dock_Area_Bottom";
      ((System.Windows.Forms.Control)_allColumnsPanel_Toolbars_Dock_Area_Bottom).Size = new System.Drawing.Size(226, 0);
      _allColumnsPanel_Toolbars_Dock_Area_Bottom.ToolbarsManager = toolbarsManagerAll;
      buttonsPanel.Controls.Add(showButton);
      buttonsPanel.Controls.Add(hideButton);
      buttonsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      buttonsPanel.Location = new System.Drawing.Point(226, 0);
      buttonsPanel.Margin = new System.Windows.Forms.Padding(0);
      buttonsPanel.Name = "buttonsPanel";
      buttonsPanel.Size = new System.Drawing.Size(120, 405);
      buttonsPanel.TabIndex = 2;
      ((Infragistics.Win.AppearanceBase)appearance5).Image = Properties.Resources.ArrowBlueRight;
      ((Infragistics.Win.AppearanceBase)appearance5).ImageHAlign = Infragistics.Win.HAlign.Right;
      ((Infragistics.Win.Misc.ControlBase)showButton).Appearance = appearance5;
      ((System.Windows.Forms.Control)showButton).Location = new System.Drawing.Point(10, 90);
      ((System.Windows.Forms.Control)showButton).Margin = new System.Windows.Forms.Padding(10, 0, 10, 10);
      ((System.Windows.Forms.Control)showButton).Name = "showButton";
      ((System.Windows.Forms.Control)showButton).Size = new System.Drawing.Size(100, 23);
      ((System.Windows.Forms.Control)showButton).TabIndex = 0;
      ((System.Windows.Forms.Control)showButton).Text = "Anzeigen";
      ((System.Windows.Forms.Control)showButton).Click += addButton_Click;
      ((Infragistics.Win.AppearanceBase)appearance6).Image = Properties.Resources.ArrowBlueLeft;
      ((Infragistics.Win.Misc.ControlBase)hideButton).Appearance = appearance6;
      ((System.Windows.Forms.Control)hideButton).Location = new System.Drawing.Point(10, 123);
      ((System.Windows.Forms.Control)hideButton).Margin = new System.Windows.Forms.Padding(10, 0, 10, 10);
      ((System.Windows.Forms.Control)hideButton).Name = "hideButton";
      ((System.Windows.Forms.Control)hideButton).Size = new System.Drawing.Size(100, 23);
      ((System.Windows.Forms.Control)hideButton).TabIndex = 1;
      ((System.Windows.Forms.Control)hideButton).Text = "Ausblenden";
      ((System.Windows.Forms.Control)hideButton).Click += removeButton_Click;
      selectedColumnsPanel.Controls.Add(selectedColumnsGrid);
      selectedColumnsPanel.Controls.Add(selectedColumnsLabel);
      selectedColumnsPanel.Controls.Add(_selectedColumnsPanel_Toolbars_Dock_Area_Left);
      selectedColumnsPanel.Controls.Add(_selectedColumnsPanel_Toolbars_Dock_Area_Right);
      selectedColumnsPanel.Controls.Add(_selectedColumnsPanel_Toolbars_Dock_Area_Bottom);
      selectedColumnsPanel.Controls.Add(_selectedColumnsPanel_Toolbars_Dock_Area_Top);
      selectedColumnsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      selectedColumnsPanel.Location = new System.Drawing.Point(346, 0);
      selectedColumnsPanel.Margin = new System.Windows.Forms.Padding(0);
      selectedColumnsPanel.Name = "selectedColumnsPanel";
      selectedColumnsPanel.Padding = new System.Windows.Forms.Padding(0, 30, 0, 0);
      selectedColumnsPanel.Size = new System.Drawing.Size(227, 405);
      selectedColumnsPanel.TabIndex = 1;
      ((UltraGridBase)selectedColumnsGrid).DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
      ultraGridBand2.ColHeadersVisible = false;
      ((UltraGridBase)selectedColumnsGrid).DisplayLayout.BandsSerializer.Add(ultraGridBand2);
      ((UltraGridBase)selectedColumnsGrid).DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
      ((UltraGridBase)selectedColumnsGrid).DisplayLayout.GroupByBox.Hidden = true;
      ((UltraGridBase)selectedColumnsGrid).DisplayLayout.GroupByBox.Prompt = "Drag a column header here to group by that column.";
      ((UltraGridBase)selectedColumnsGrid).DisplayLayout.MaxBandDepth = 1;
      ((UltraGridBase)selectedColumnsGrid).DisplayLayout.MaxRowScrollRegions = 1;
      ((UltraGridBase)selectedColumnsGrid).DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
      ((UltraGridBase)selectedColumnsGrid).DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
      ((UltraGridBase)selectedColumnsGrid).DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
      ((UltraGridBase)selectedColumnsGrid).DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
      ((UltraGridBase)selectedColumnsGrid).DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
      ((Infragistics.Win.AppearanceBase)appearance3).TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
      ((UltraGridBase)selectedColumnsGrid).DisplayLayout.Override.CellAppearance = appearance3;
      ((UltraGridBase)selectedColumnsGrid).DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
      ((UltraGridBase)selectedColumnsGrid).DisplayLayout.Override.FixedHeaderIndicator = Infragistics.Win.UltraWinGrid.FixedHeaderIndicator.None;
      ((Infragistics.Win.AppearanceBase)appearance4).TextVAlignAsString = "Middle";
      ((UltraGridBase)selectedColumnsGrid).DisplayLayout.Override.RowAppearance = appearance4;
      ((UltraGridBase)selectedColumnsGrid).DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
      ((UltraGridBase)selectedColumnsGrid).DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
      ((UltraGridBase)selectedColumnsGrid).DisplayLayout.Override.TipStyleScroll = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
      ((UltraGridBase)selectedColumnsGrid).DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
      ((UltraGridBase)selectedColumnsGrid).DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControl;
      ((UltraGridBase)selectedColumnsGrid).DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
      ((System.Windows.Forms.Control)selectedColumnsGrid).Dock = System.Windows.Forms.DockStyle.Fill;
      ((System.Windows.Forms.Control)selectedColumnsGrid).Location = new System.Drawing.Point(0, 57);
      ((System.Windows.Forms.Control)selectedColumnsGrid).Margin = new System.Windows.Forms.Padding(0);
      ((System.Windows.Forms.Control)selectedColumnsGrid).Name = "selectedColumnsGrid";
      ((System.Windows.Forms.Control)selectedColumnsGrid).Size = new System.Drawing.Size(227, 348);
      ((System.Windows.Forms.Control)selectedColumnsGrid).TabIndex = 1;
      ((System.Windows.Forms.Control)selectedColumnsGrid).MouseDoubleClick += grid_MouseDoubleClick;
      ((System.Windows.Forms.Control)selectedColumnsLabel).Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      ((System.Windows.Forms.Control)selectedColumnsLabel).BackColor = System.Drawing.Color.White;
      ((System.Windows.Forms.Control)selectedColumnsLabel).Location = new System.Drawing.Point(0, 0);
      selectedColumnsLabel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 3);
      ((System.Windows.Forms.Control)selectedColumnsLabel).Name = "selectedColumnsLabel";
      ((System.Windows.Forms.Control)selectedColumnsLabel).Size = new System.Drawing.Size(136, 19);
      selectedColumnsLabel.Style = ZenlaNia.Controls.LabelStyle.Grid;
      ((System.Windows.Forms.Control)selectedColumnsLabel).TabIndex = 0;
      ((System.Windows.Forms.Control)selectedColumnsLabel).Text = "Ausgewählte Spalten";
      ((System.Windows.Forms.Control)_selectedColumnsPanel_Toolbars_Dock_Area_Left).AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      ((System.Windows.Forms.Control)_selectedColumnsPanel_Toolbars_Dock_Area_Left).BackColor = System.Drawing.Color.White;
      _selectedColumnsPanel_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
      ((System.Windows.Forms.Control)_selectedColumnsPanel_Toolbars_Dock_Area_Left).ForeColor = System.Drawing.SystemColors.ControlText;
      ((System.Windows.Forms.Control)_selectedColumnsPanel_Toolbars_Dock_Area_Left).Location = new System.Drawing.Point(0, 57);
      ((System.Windows.Forms.Control)_selectedColumnsPanel_Toolbars_Dock_Area_Left).Name = "_selectedColumnsPanel_Toolbars_Dock_Area_Left";
      ((System.Windows.Forms.Control)_selectedColumnsPanel_Toolbars_Dock_Area_Left).Size = new System.Drawing.Size(0, 348);
      _selectedColumnsPanel_Toolbars_Dock_Area_Left.ToolbarsManager = toolbarsManagerSelected;
      ((UltraToolbarsManager)toolbarsManagerSelected).DesignerFlags = 1;
      ((UltraToolbarsManager)toolbarsManagerSelected).DockWithinContainer = selectedColumnsPanel;
      toolbarsManagerSelected.DrawLineBelow = false;
      toolbarsManagerSelected.InheritColorScheme = false;
      ((UltraToolbarsManager)toolbarsManagerSelected).ShowFullMenusDelay = 500;
      ultraToolbar2.DockedColumn = 0;
      ultraToolbar2.DockedRow = 0;
      ultraToolbar2.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[2]
      {
        buttonTool7,
        buttonTool8
      });
      ultraToolbar2.Text = "Standard";
      ((UltraToolbarsManager)toolbarsManagerSelected).Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[1]
      {
        ultraToolbar2
      });
      ((Infragistics.Win.AppearanceBase)appearance10).Image = Properties.Resources.ArrowBlueUp;
      ((ToolPropsBase)((ToolBase)buttonTool9).SharedPropsInternal).AppearancesSmall.Appearance = appearance10;
      ((ToolPropsBase)((ToolBase)buttonTool9).SharedPropsInternal).Caption = "MoveColumnUp";
      ((Infragistics.Win.AppearanceBase)appearance9).Image = Properties.Resources.ArrowBlueDown;
      ((ToolPropsBase)((ToolBase)buttonTool10).SharedPropsInternal).AppearancesSmall.Appearance = appearance9;
      ((ToolPropsBase)((ToolBase)buttonTool10).SharedPropsInternal).Caption = "MoveColumnDown";
      ((ToolPropsBase)((ToolBase)buttonTool11).SharedPropsInternal).Caption = "SelectAll";
      ((ToolBase)buttonTool11).SharedPropsInternal.Shortcut = Shortcut.CtrlA;
      ((ToolPropsBase)((ToolBase)buttonTool12).SharedPropsInternal).Caption = "RemoveColumn";
      ((ToolBase)buttonTool12).SharedPropsInternal.Shortcut = Shortcut.Del;
      ((ToolPropsBase)((ToolBase)buttonTool13).SharedPropsInternal).Caption = "RemoveColumn2";
      ((ToolsCollectionBase)((UltraToolbarsManager)toolbarsManagerSelected).Tools).AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[5]
      {
        buttonTool9,
        buttonTool10,
        buttonTool11,
        buttonTool12,
        buttonTool13
      });
      ((System.Windows.Forms.Control)_selectedColumnsPanel_Toolbars_Dock_Area_Right).AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      ((System.Windows.Forms.Control)_selectedColumnsPanel_Toolbars_Dock_Area_Right).BackColor = System.Drawing.Color.White;
      _selectedColumnsPanel_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
      ((System.Windows.Forms.Control)_selectedColumnsPanel_Toolbars_Dock_Area_Right).ForeColor = System.Drawing.SystemColors.ControlText;
      ((System.Windows.Forms.Control)_selectedColumnsPanel_Toolbars_Dock_Area_Right).Location = new System.Drawing.Point(227, 57);
      ((System.Windows.Forms.Control)_selectedColumnsPanel_Toolbars_Dock_Area_Right).Name = "_selectedColumnsPanel_Toolbars_Dock_Area_Right";
      ((System.Windows.Forms.Control)_selectedColumnsPanel_Toolbars_Dock_Area_Right).Size = new System.Drawing.Size(0, 348);
      _selectedColumnsPanel_Toolbars_Dock_Area_Right.ToolbarsManager = toolbarsManagerSelected;
      ((System.Windows.Forms.Control)_selectedColumnsPanel_Toolbars_Dock_Area_Top).AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      ((System.Windows.Forms.Control)_selectedColumnsPanel_Toolbars_Dock_Area_Top).BackColor = System.Drawing.Color.White;
      _selectedColumnsPanel_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
      ((System.Windows.Forms.Control)_selectedColumnsPanel_Toolbars_Dock_Area_Top).ForeColor = System.Drawing.SystemColors.ControlText;
      ((System.Windows.Forms.Control)_selectedColumnsPanel_Toolbars_Dock_Area_Top).Location = new System.Drawing.Point(0, 30);
      ((System.Windows.Forms.Control)_selectedColumnsPanel_Toolbars_Dock_Area_Top).Name = "_selectedColumnsPanel_Toolbars_Dock_Area_Top";
      ((System.Windows.Forms.Control)_selectedColumnsPanel_Toolbars_Dock_Area_Top).Size = new System.Drawing.Size(227, 27);
      _selectedColumnsPanel_Toolbars_Dock_Area_Top.ToolbarsManager = toolbarsManagerSelected;
      ((System.Windows.Forms.Control)_selectedColumnsPanel_Toolbars_Dock_Area_Bottom).AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      ((System.Windows.Forms.Control)_selectedColumnsPanel_Toolbars_Dock_Area_Bottom).BackColor = System.Drawing.Color.White;
      _selectedColumnsPanel_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
      ((System.Windows.Forms.Control)_selectedColumnsPanel_Toolbars_Dock_Area_Bottom).ForeColor = System.Drawing.SystemColors.ControlText;
      ((System.Windows.Forms.Control)_selectedColumnsPanel_Toolbars_Dock_Area_Bottom).Location = new System.Drawing.Point(0, 405);
      ((System.Windows.Forms.Control)_selectedColumnsPanel_Toolbars_Dock_Area_Bottom).Name = "_selectedColumnsPanel_Toolbars_Dock_Area_Bottom";
      ((System.Windows.Forms.Control)_selectedColumnsPanel_Toolbars_Dock_Area_Bottom).Size = new System.Drawing.Size(227, 0);
      _selectedColumnsPanel_Toolbars_Dock_Area_Bottom.ToolbarsManager = toolbarsManagerSelected;
      helpBox.Dock = System.Windows.Forms.DockStyle.Right;
      helpBox.Location = new System.Drawing.Point(619, 0);
      helpBox.Margin = new System.Windows.Forms.Padding(0);
      helpBox.Name = "helpBox";
      helpBox.Size = new System.Drawing.Size(200, 521);
      helpBox.TabIndex = 3;
      base.AcceptButton = okButton;
      base.CancelButton = cancelledButton;
      base.ClientSize = new System.Drawing.Size(819, 521);
      base.Controls.Add(paddingPanel);
      base.Controls.Add(helpBox);
      base.MaximizeBox = false;
      base.MinimizeBox = false;
      MinimumSize = new System.Drawing.Size(788, 557);
      base.Name = "ReferenceGridColumnsForm";
      base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      StaticHelpContext = (HelpContext)538;
      Text = "Spalten";
      paddingPanel.ResumeLayout(false);
      contentPanel.ResumeLayout(false);
      contentPanel.PerformLayout();
      mainTableLayoutPanel.ResumeLayout(false);
      allColumnsPanel.ResumeLayout(false);
      allColumnsPanel.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)allColumnsGrid).EndInit();
      ((System.ComponentModel.ISupportInitialize)toolbarsManagerAll).EndInit();
      buttonsPanel.ResumeLayout(false);
      selectedColumnsPanel.ResumeLayout(false);
      selectedColumnsPanel.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)selectedColumnsGrid).EndInit();
      ((System.ComponentModel.ISupportInitialize)toolbarsManagerSelected).EndInit();
      ResumeLayout(false);
    }

    protected override void OnLoad(System.EventArgs e)
    {
      toolbarsManagerAll.Tools["AddColumn"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Right);
      toolbarsManagerSelected.Tools["MoveColumnUp"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Up);
      toolbarsManagerSelected.Tools["MoveColumnDown"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Down);
      toolbarsManagerSelected.Tools["RemoveColumn"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Left);
      toolbarsManagerSelected.Tools["RemoveColumn2"].SharedProps.Shortcut = Shortcut.Del;
      allColumnsGrid.DisplayLayout.Appearance.BorderColor = ZenlaNia.Drawing.KnownColors.DarkLineGray;
      selectedColumnsGrid.DisplayLayout.Appearance.BorderColor = ZenlaNia.Drawing.KnownColors.DarkLineGray;
      Reset();

      base.OnLoad(e);
    }

    #endregion

    #region Property

    private bool _dirty = false;

    #endregion

    #region Constructors

    public ReferenceGridColumnsForm(ProjectShellForm dialogOwner, ZenlaNia.Controls.UltraGrid grid) : base(dialogOwner)
    {
      this.InitializeComponent();
      _grid = grid;
    }

    #endregion

    #region Properties

    private Infragistics.Win.UltraWinGrid.ColumnsCollection Columns
    {
      get { return _grid.DisplayLayout.Bands[0].Columns; }
    }

    internal ReferenceGridColumnDisplayCollection SelectedColumns
    {
      get { return _selectedColumns; }
    }

    #endregion

    #region Methods

    private void AddColumns()
    {
      if (allColumnsGrid.Selected.Rows.Count == 0) return;

      var selectedRows = new List<UltraGridRow>(allColumnsGrid.Selected.Rows.Count);

      foreach (UltraGridRow row in allColumnsGrid.Selected.Rows)
        selectedRows.Add(row);

      if (selectedRows.Any() == false) return;

      List<UltraGridColumn> columns = selectedRows.ConvertAll(row => ((ReferenceGridColumnDisplayItem)row.ListObject).UltraGridColumn).FindAll(column => _selectedColumns.Contains(column) == false);

      _dirty = columns.Any();

      _selectedColumns.AddRange(columns);

      selectedColumnsGrid.Selected.Rows.Clear();

      var highlightedRowsSelected = new List<UltraGridRow>(selectedRows.Count);

      selectedRows.ForEach(row => highlightedRowsSelected.Add(selectedColumnsGrid.Rows.FirstOrDefault(selectedRow => ((ReferenceGridColumnDisplayItem)selectedRow.ListObject).UltraGridColumn == ((ReferenceGridColumnDisplayItem)row.ListObject).UltraGridColumn)));

      selectedColumnsGrid.Selected.Rows.AddRange(highlightedRowsSelected.ToArray());

      selectedColumnsGrid.DisplayLayout.RowScrollRegions[0].ScrollRowIntoView(highlightedRowsSelected[highlightedRowsSelected.Count - 1]);

      if (selectedColumnsGrid.Rows.Count > 0 && selectedColumnsGrid.Enabled == false)
      {
        selectedColumnsGrid.Enabled = true;
      }
    }

    /// <inheritdoc />
    protected override void ChangeColorScheme(ZenlaNia.Drawing.ColorScheme colorScheme)
    {
      this.allColumnsGrid.ChangeColorScheme(colorScheme);
      this.selectedColumnsGrid.ChangeColorScheme(colorScheme);

      base.ChangeColorScheme(colorScheme);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    public override void Localize()
    {
      LocalizationSupport.LocalizeControls(this,
        allColumnsLabel,
        selectedColumnsLabel,
        cancelledButton,
        titleLabel,
        showButton,
        hideButton,
        okButton);

      goToEditor.DefaultText = ZenlaNia.Resources.Strings.GoTo;
      
      base.Localize();
    }

    private void RemoveColumns()
    {
      if (this.selectedColumnsGrid.Selected.Rows.Count == 0) return;

      var highlightedRowIndex = this.selectedColumnsGrid.ActiveRow.Index;

      var selectedItems = new List<ReferenceGridColumnDisplayItem>();
      

      // Sammle alle selektierten Zeilen vor der Bearbeitung
      foreach (UltraGridRow row in this.selectedColumnsGrid.Selected.Rows)
      {
        if (row.ListObject is ReferenceGridColumnDisplayItem item)
          selectedItems.Add(item);
      }

      // Entferne die gesammelten Spalten
      foreach (ReferenceGridColumnDisplayItem item in selectedItems)
        this._selectedColumns.Remove(item);

      for (int i = highlightedRowIndex; i >= 0; i--)
      {
        if (this.selectedColumnsGrid.Rows.Count > i)
        {
          this.selectedColumnsGrid.Rows[i].Selected = true;
          this.selectedColumnsGrid.Rows[i].Activate();
          break;
        }
      }

      if (this.selectedColumnsGrid.Rows.Any() == false)
      {
        this.allColumnsGrid.Focus();
        this.selectedColumnsGrid.Enabled = false;
      }
    }

    private void Reset()
    {
      this._allColumns     = new ReferenceGridColumnDisplayCollection();
      this._selectedColumns = new ReferenceGridColumnDisplayCollection();

      var columns = this.Columns;

      for (var position = 0; position < columns.Count; position++)
      {
        foreach (var column in columns)
        {
          if (column.Header.VisiblePosition != position) continue;

          // Nicht in der Liste auflisten, wenn:
          if (ReferenceTableDisplayItem.IsGroupByFanOutKey(column.Key)
              || ReferenceTableDisplayItem.IsGroupByModeKey(column.Key)
              || column.Key.Equals("HasAttachment", StringComparison.Ordinal)
              || column.Key.Equals("HasLabel1", StringComparison.Ordinal)
              || column.Key.Equals("HasLabel2", StringComparison.Ordinal)
              || column.Key.Equals("ID", StringComparison.Ordinal))
            continue;

          // Hinzufügen zu Allen Spalten
          _allColumns.Add(column);

          // Hinzufügen, wenn Spalte nicht ausgeblendet ist.
          if (!column.Hidden) _selectedColumns.Add(column);
        }
      }

      _allColumns.Sort();

      // Alle Spalten
      allColumnsGrid.DataSource = _allColumns;
      allColumnsGrid.DisplayLayout.Bands[0].Columns["Caption"].Header.Caption = ZenlaNia.Resources.Strings.Column;
      allColumnsGrid.DisplayLayout.Bands[0].ScrollTipField = "Caption";
      allColumnsGrid.DisplayLayout.Override.TipStyleScroll = Infragistics.Win.UltraWinGrid.TipStyle.Show;

      // Ausgewählte Spalten
      selectedColumnsGrid.DataSource = _selectedColumns;
      selectedColumnsGrid.DisplayLayout.Bands[0].Columns["Caption"].Header.Caption = ZenlaNia.Resources.Strings.Column;
      selectedColumnsGrid.DisplayLayout.Bands[0].ScrollTipField = "Caption";
      selectedColumnsGrid.DisplayLayout.Override.TipStyleScroll = Infragistics.Win.UltraWinGrid.TipStyle.Show;

      if (selectedColumnsGrid.Rows.Count >= 1)
      {
        selectedColumnsGrid.Enabled = true;
        selectedColumnsGrid.Rows[0].Selected = true;
      }
      else
      {
        selectedColumnsGrid.Enabled = false;
      }

      if (allColumnsGrid.Rows.Count >= 1)
      {
        allColumnsGrid.Rows[0].Selected = true;
        allColumnsGrid.Select();
        allColumnsGrid.Focus();
      }
    }

    /// <inheritdoc />
    protected override void UpdateGui()
    {
      try
      {
        okButton.Enabled = this._selectedColumns.Count != 0;
        showButton.Enabled = this.allColumnsGrid.Selected.Rows.Count != 0;
        hideButton.Enabled = this.selectedColumnsGrid.Selected.Rows.Count != 0;
      }
      catch (Exception ex)
      {
        ZenlaNia.ApplicationInsights.Telemetry.TrackException(ex);
      }

      base.UpdateGui();
    }

    /// <inheritdoc />
    protected override void UpdateToolbars()
    {
      this.toolbarsManagerSelected.Tools["MoveColumnDown"].SharedProps.Enabled = this.selectedColumnsGrid.Focused && this.selectedColumnsGrid.Selected.Rows.Count != 0 && selectedColumnsGrid.Selected.Rows.Contains(selectedColumnsGrid.Rows[this.selectedColumnsGrid.Rows.Count - 1]) == false;
      this.toolbarsManagerSelected.Tools["MoveColumnUp"].SharedProps.Enabled = this.selectedColumnsGrid.Focused && this.selectedColumnsGrid.Selected.Rows.Count != 0 && selectedColumnsGrid.Selected.Rows.Contains(selectedColumnsGrid.Rows[0]) == false;
      base.UpdateToolbars();
    }

    #endregion

    #region Events

    #region PerformCommand

    protected override void PerformCommand(string key, Infragistics.Win.UltraWinToolbars.ToolBase tool, Infragistics.Win.UltraWinToolbars.ListToolItem listToolItem, object tag)
    {
      try
      {
        switch (key)
        {
          case "AddColumn":
            if (this.allColumnsGrid.Focused)
            {
              AddColumns();
            }

            break;

          case "GoTo":
            this.goToEditor.Focus();
            break;

          case "MoveColumnDown":
            if (this.selectedColumnsGrid.Focused == false)
            {
              break;
            }

            if (this.selectedColumnsGrid.Selected.Rows.Count != 0 && this.selectedColumnsGrid.Selected.Rows.Contains(this.selectedColumnsGrid.Rows[this.selectedColumnsGrid.Rows.Count - 1]) == false)
            {
              var columns = new List<UltraGridColumn>();

              foreach (UltraGridRow row in this.selectedColumnsGrid.Selected.Rows)
              {
                columns.Add(((ReferenceGridColumnDisplayItem)row.ListObject).UltraGridColumn);
              }

              columns.Reverse();

              foreach (UltraGridColumn column in columns)
              {
                var position = _selectedColumns.IndexOf(column) + 1;
                _selectedColumns.Move(position, column);
              }

              this.selectedColumnsGrid.DisplayLayout.RowScrollRegions[0].ScrollRowIntoView(selectedColumnsGrid.Rows.GetRowAtVisibleIndex(_selectedColumns.IndexOf(columns[0])));
            }

            break;

          case "MoveColumnUp":
            if (this.selectedColumnsGrid.Focused == false)
            {
              break;
            }

            if (this.selectedColumnsGrid.Selected.Rows.Count != 0 && this.selectedColumnsGrid.Selected.Rows.Contains(this.selectedColumnsGrid.Rows[0]) == false)
            {
              var columns = new List<UltraGridColumn>();

              foreach (UltraGridRow row in this.selectedColumnsGrid.Selected.Rows)
              {
                columns.Add(((ReferenceGridColumnDisplayItem)row.ListObject).UltraGridColumn);
              }

              var position = 0;

              foreach (UltraGridColumn column in columns)
              {
                position = _selectedColumns.IndexOf(column) - 1;
                _selectedColumns.Move(position, column);
              }

              this.selectedColumnsGrid.DisplayLayout.RowScrollRegions[0].ScrollRowIntoView(selectedColumnsGrid.Rows.GetRowAtVisibleIndex(_selectedColumns.IndexOf(columns[0])));
            }

            break;

          case "RemoveColumn":
          case "RemoveColumn2":
            RemoveColumns();
            break;

          case "SelectAll":
            if (this.allColumnsGrid.Focused)
              this.allColumnsGrid.Selected.Rows.AddRange((UltraGridRow[])this.allColumnsGrid.Rows.All);
            else
              this.selectedColumnsGrid.Selected.Rows.AddRange((UltraGridRow[])this.selectedColumnsGrid.Rows.All);
            break;

          default:
            this.HandlePerformCommandException(null, key, tool, listToolItem);
            break;
        }

        base.PerformCommand(key, tool, listToolItem, tag);
      }
      catch (Exception ex)
      {
        this.HandlePerformCommandException(ex, key, tool, listToolItem);
      }
    }

    #endregion

    private void addButton_Click(object sender, System.EventArgs e)
    {
      AddColumns();
    }

    private void goToEditor_CloseDropDownCustomForm(object sender, DropDownCustomFormClosingEventArgs e)
    {
      if (e.DropDownCustomForm.DialogResult == System.Windows.Forms.DialogResult.OK)
      {
        var goToDropDownForm = e.DropDownCustomForm as GoToDropDownForm;

        if (goToDropDownForm == null) return;

        var selectedColumnDisplayItem = goToDropDownForm.SelectedColumnDisplayItem;

        if (selectedColumnDisplayItem == null) return;

        try
        {
          this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

          foreach (UltraGridRow row in this.allColumnsGrid.Rows)
          {
            if (row.ListObject == selectedColumnDisplayItem)
            {
              this.allColumnsGrid.Selected.Rows.Clear();
              row.Selected = true;
              this.allColumnsGrid.ActiveRow = row;
              break;
            }
          }
        }
        finally
        {
          this.Cursor = System.Windows.Forms.Cursors.Default;
        }
      }

      this.allColumnsGrid.Select();
    }

    private void goToEditor_Enter(object sender, System.EventArgs e)
    {
      AcceptButton = null;
      CancelButton = null;
    }

    private void InitializeAutoRepeat(Infragistics.Win.Misc.UltraButton button)
    {
      if (button.Name == "MoveColumnUp" || button.Name == "MoveColumnDown")
      {
        button.AutoRepeatDelay = 500;
        button.AutoRepeatInterval = 200;
        button.AutoRepeat = true;
      }
    }

    private void goToEditor_InitializeDropDownCustomForm(object sender, DropDownCustomFormInitializingEventArgs e)
    {
      var goToDropDownForm = new GoToDropDownForm(this);
      goToDropDownForm.ReferenceGridColumnDisplayCollection = _allColumns;
      goToDropDownForm.GoToType = GoToType.ReferenceGridColumns;

      e.DropDownCustomForm = goToDropDownForm;
    }

    private void goToEditor_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      if ((e.Handled) || (string.IsNullOrEmpty(this.goToEditor.Text) == false))
        return;

      switch (e.KeyCode)
      {
        case Keys.Escape:
          e.Handled = true;
          this.allColumnsGrid.Select();
          return;

        case Keys.Return:
          break;

        default:
          return;
      }

      e.Handled = true;
      this.allColumnsGrid.Select();
      SendKeys.Send("{enter}");
    }

    private void goToEditor_Leave(object sender, System.EventArgs e)
    {
      AcceptButton = okButton;
      CancelButton = cancelledButton;
    }

    private void goToEditor_UserInputChanged(object sender, System.EventArgs e)
    {
      if (string.IsNullOrEmpty(this.goToEditor.Text))
      {
        this.goToEditor.DroppedDown = false;
      }
      else if (this.goToEditor.ShouldDropDownAsFilterEditor)
      {
        this.goToEditor.DroppedDown = true;
      }
    }

    private void grid_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      var grid = sender as ZenlaNia.Controls.UltraGrid;

      if (grid.GetRowFromPoint(e.Location) == null)
        return;

      if (grid == this.allColumnsGrid)
        AddColumns();
      else if (grid == this.selectedColumnsGrid)
        RemoveColumns();
    }

    private void okButton_Click(object sender, System.EventArgs e)
    {
      if (Program.Settings.Warnings.YearField)
      {
        ReferenceGridColumnDisplayItem yearColumn            = null;
        ReferenceGridColumnDisplayItem yearResolvedColumn = null;

        foreach (ReferenceGridColumnDisplayItem column in this._selectedColumns)
        {
          if (column.UltraGridColumn.Key == "Year")
            yearColumn = column;
          else if (column.UltraGridColumn.Key == "YearResolved")
            yearResolvedColumn = column;
        }

        if (yearColumn != null && yearResolvedColumn == null)
        {
          using (var yearWarningDialog = new CitaviMessageBox(this))
          {
            yearWarningDialog.Description = ZenlaNia.Resources.Strings.YearFieldWarningDescription;
            yearWarningDialog.AddRadioButton(ZenlaNia.Resources.Strings.YearFieldWarning_ReplaceByYearResolved, true);
            yearWarningDialog.AddRadioButton(ZenlaNia.Resources.Strings.YearFieldWarning_Ignore);
            yearWarningDialog.CancelledButton.Visible = true;
            yearWarningDialog.DontShowAgainCheckBox.Visible = true;
            yearWarningDialog.Icon = MessageBoxIcon.Exclamation;
            yearWarningDialog.ShowDialog(this);

            if (yearWarningDialog.DialogResult == DialogResult.OK)
            {
              switch (yearWarningDialog.Result)
              {
                case 0:
                  foreach (ReferenceGridColumnDisplayItem column in this._allColumns)
                  {
                    if (column.UltraGridColumn.Key == "YearResolved")
                    {
                      int index = this._selectedColumns.IndexOf(yearColumn.UltraGridColumn);
                      this._selectedColumns.Insert(index, column.UltraGridColumn);
                      this._selectedColumns.Remove(yearColumn);
                      break;
                    }
                  }

                  break;
                case 1:
                  break;
              }

              if (yearWarningDialog.DontShowAgainCheckBox.Checked)
              {
                Program.Settings.Warnings.YearField = false;
              }

              DialogResult = DialogResult.OK;
            }
          }
        }
        else
        {
          DialogResult = DialogResult.OK;
        }
      }
      else
      {
        DialogResult = DialogResult.OK;
      }
    }

    private void removeButton_Click(object sender, System.EventArgs e)
    {
      RemoveColumns();
    }

    #endregion
  }
}
