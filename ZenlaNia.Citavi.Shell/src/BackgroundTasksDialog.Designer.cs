namespace ZenlaNia.Citavi.Shell
{
  partial class BackgroundTasksDialog
  {
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Panel paddingPanel;
    private System.Windows.Forms.Panel redrawPanel;
    private System.Windows.Forms.Panel redrawPanel_Fill_Panel;
    private System.Windows.Forms.Panel contentPanel;
    private System.Windows.Forms.FlowLayoutPanel consolidateBackgroundTaskPanel;
    private System.Windows.Forms.Panel linePanel;
    private System.Windows.Forms.Panel wrapperPanel;
    private ZenlaNia.Controls.UltraGrid backgroundTasksUltraGrid;
    private System.Windows.Forms.BindingSource backgroundTasksDisplayCollectionBindingSource;
    private ZenlaNia.Controls.Label labelActiveConsolidatedBackgroundTask;
    private Infragistics.Win.UltraWinStatusBar.UltraStatusBar statusBar;

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("BackgroundTaskDisplayItem", -1);
      Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
      Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Percentage");
      Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ProjectName");
      Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CurrentStatus");
      Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CancelButton", 0);
      Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FillColumn", 1);
      Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook1 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
      Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel1 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
      Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
      this.paddingPanel = new System.Windows.Forms.Panel();
      this.contentPanel = new System.Windows.Forms.Panel();
      this.backgroundTasksUltraGrid = new ZenlaNia.Controls.UltraGrid();
      this.backgroundTasksDisplayCollectionBindingSource = new System.Windows.Forms.BindingSource(this.components);
      this.labelActiveConsolidatedBackgroundTask = new ZenlaNia.Controls.Label();
      this.wrapperPanel = new System.Windows.Forms.Panel();
      this.consolidateBackgroundTaskPanel = new System.Windows.Forms.FlowLayoutPanel();
      this.linePanel = new System.Windows.Forms.Panel();
      this.redrawPanel = new System.Windows.Forms.Panel();
      this.redrawPanel_Fill_Panel = new System.Windows.Forms.Panel();
      this.statusBar = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
      this.paddingPanel.SuspendLayout();
      this.contentPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.backgroundTasksUltraGrid)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.backgroundTasksDisplayCollectionBindingSource)).BeginInit();
      this.wrapperPanel.SuspendLayout();
      this.redrawPanel.SuspendLayout();
      this.redrawPanel_Fill_Panel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.statusBar)).BeginInit();
      this.SuspendLayout();
      // 
      // paddingPanel
      // 
      this.paddingPanel.Controls.Add(this.contentPanel);
      this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.paddingPanel.Location = new System.Drawing.Point(0, 0);
      this.paddingPanel.Margin = new System.Windows.Forms.Padding(0);
      this.paddingPanel.Name = "paddingPanel";
      this.paddingPanel.Padding = new System.Windows.Forms.Padding(10);
      this.paddingPanel.Size = new System.Drawing.Size(584, 485);
      this.paddingPanel.TabIndex = 0;
      // 
      // contentPanel
      // 
      this.contentPanel.Controls.Add(this.backgroundTasksUltraGrid);
      this.contentPanel.Controls.Add(this.labelActiveConsolidatedBackgroundTask);
      this.contentPanel.Controls.Add(this.wrapperPanel);
      this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.contentPanel.Location = new System.Drawing.Point(10, 10);
      this.contentPanel.Margin = new System.Windows.Forms.Padding(0);
      this.contentPanel.Name = "contentPanel";
      this.contentPanel.Size = new System.Drawing.Size(564, 465);
      this.contentPanel.TabIndex = 0;
      // 
      // backgroundTasksUltraGrid
      // 
      this.backgroundTasksUltraGrid.DataSource = this.backgroundTasksDisplayCollectionBindingSource;
      appearance1.BackColor = System.Drawing.Color.White;
      this.backgroundTasksUltraGrid.DisplayLayout.Appearance = appearance1;
      this.backgroundTasksUltraGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
      ultraGridColumn1.Header.VisiblePosition = 0;
      ultraGridColumn1.MinWidth = 23;
      ultraGridColumn1.Width = 240;
      ultraGridColumn2.Header.VisiblePosition = 1;
      ultraGridColumn2.MinWidth = 23;
      ultraGridColumn2.Width = 100;
      ultraGridColumn3.Header.VisiblePosition = 2;
      ultraGridColumn3.Hidden = true;
      ultraGridColumn3.MinWidth = 23;
      ultraGridColumn3.Width = 461;
      ultraGridColumn4.Header.VisiblePosition = 3;
      ultraGridColumn4.Hidden = true;
      ultraGridColumn4.MinWidth = 23;
      ultraGridColumn4.Width = 380;
      appearance2.ImageVAlign = Infragistics.Win.VAlign.Middle;
      ultraGridColumn5.CellAppearance = appearance2;
      ultraGridColumn5.DataType = typeof(System.Drawing.Bitmap);
      ultraGridColumn5.Header.VisiblePosition = 4;
      ultraGridColumn5.MinWidth = 23;
      ultraGridColumn5.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Image;
      ultraGridColumn5.Width = 23;
      ultraGridColumn6.Header.VisiblePosition = 5;
      ultraGridColumn6.MinWidth = 23;
      ultraGridColumn6.Width = 23;
      ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn5,
            ultraGridColumn6});
      ultraGridBand1.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
      ultraGridBand1.Override.HeaderPlacement = Infragistics.Win.UltraWinGrid.HeaderPlacement.FixedOnTop;
      ultraGridBand1.Override.RowSpacingAfter = 13;
      ultraGridBand1.Override.RowSpacingBefore = 13;
      this.backgroundTasksUltraGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
      this.backgroundTasksUltraGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
      this.backgroundTasksUltraGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
      appearance3.BackColor = System.Drawing.SystemColors.ActiveBorder;
      appearance3.BackColor2 = System.Drawing.SystemColors.ControlDark;
      appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
      appearance3.BorderColor = System.Drawing.SystemColors.Window;
      this.backgroundTasksUltraGrid.DisplayLayout.GroupByBox.Appearance = appearance3;
      appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
      this.backgroundTasksUltraGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance4;
      this.backgroundTasksUltraGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
      appearance5.BackColor = System.Drawing.SystemColors.ControlLightLight;
      appearance5.BackColor2 = System.Drawing.SystemColors.Control;
      appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
      appearance5.ForeColor = System.Drawing.SystemColors.GrayText;
      this.backgroundTasksUltraGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance5;
      this.backgroundTasksUltraGrid.DisplayLayout.InterBandSpacing = 0;
      this.backgroundTasksUltraGrid.DisplayLayout.MaxBandDepth = 1;
      this.backgroundTasksUltraGrid.DisplayLayout.MaxColScrollRegions = 1;
      this.backgroundTasksUltraGrid.DisplayLayout.MaxRowScrollRegions = 1;
      this.backgroundTasksUltraGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
      this.backgroundTasksUltraGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
      this.backgroundTasksUltraGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
      this.backgroundTasksUltraGrid.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.None;
      this.backgroundTasksUltraGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
      this.backgroundTasksUltraGrid.DisplayLayout.Override.ColumnAutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.None;
      this.backgroundTasksUltraGrid.DisplayLayout.Override.ExpansionIndicator = Infragistics.Win.UltraWinGrid.ShowExpansionIndicator.CheckOnExpand;
      appearance6.TextHAlignAsString = "Left";
      this.backgroundTasksUltraGrid.DisplayLayout.Override.HeaderAppearance = appearance6;
      this.backgroundTasksUltraGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.Standard;
      this.backgroundTasksUltraGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
      this.backgroundTasksUltraGrid.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
      scrollBarLook1.ShowMinMaxButtons = Infragistics.Win.DefaultableBoolean.True;
      this.backgroundTasksUltraGrid.DisplayLayout.ScrollBarLook = scrollBarLook1;
      this.backgroundTasksUltraGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
      this.backgroundTasksUltraGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
      this.backgroundTasksUltraGrid.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControl;
      this.backgroundTasksUltraGrid.Dock = System.Windows.Forms.DockStyle.Fill;
      this.backgroundTasksUltraGrid.EnableTypeAhead = false;
      this.backgroundTasksUltraGrid.Location = new System.Drawing.Point(0, 110);
      this.backgroundTasksUltraGrid.Name = "backgroundTasksUltraGrid";
      this.backgroundTasksUltraGrid.Size = new System.Drawing.Size(564, 355);
      this.backgroundTasksUltraGrid.TabIndex = 0;
      this.backgroundTasksUltraGrid.TabStop = false;
      this.backgroundTasksUltraGrid.Text = "ultraGrid1";
      this.backgroundTasksUltraGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.InitializeLayout);
      // 
      // backgroundTasksDisplayCollectionBindingSource
      // 
      this.backgroundTasksDisplayCollectionBindingSource.DataSource = typeof(BackgroundTasksDisplayCollection);
      // 
      // labelActiveConsolidatedBackgroundTask
      // 
      this.labelActiveConsolidatedBackgroundTask.Dock = System.Windows.Forms.DockStyle.Top;
      this.labelActiveConsolidatedBackgroundTask.Location = new System.Drawing.Point(0, 81);
      this.labelActiveConsolidatedBackgroundTask.Name = "labelActiveConsolidatedBackgroundTask";
      this.labelActiveConsolidatedBackgroundTask.Padding = new System.Windows.Forms.Padding(0, 0, 0, 10);
      this.labelActiveConsolidatedBackgroundTask.Size = new System.Drawing.Size(0, 29);
      this.labelActiveConsolidatedBackgroundTask.Style = ZenlaNia.Controls.LabelStyle.Heading;
      this.labelActiveConsolidatedBackgroundTask.TabIndex = 0;
      // 
      // wrapperPanel
      // 
      this.wrapperPanel.AutoSize = true;
      this.wrapperPanel.Controls.Add(this.consolidateBackgroundTaskPanel);
      this.wrapperPanel.Controls.Add(this.linePanel);
      this.wrapperPanel.Dock = System.Windows.Forms.DockStyle.Top;
      this.wrapperPanel.Location = new System.Drawing.Point(0, 0);
      this.wrapperPanel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
      this.wrapperPanel.Name = "wrapperPanel";
      this.wrapperPanel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 10);
      this.wrapperPanel.Size = new System.Drawing.Size(564, 81);
      this.wrapperPanel.TabIndex = 4;
      // 
      // consolidateBackgroundTaskPanel
      // 
      this.consolidateBackgroundTaskPanel.AutoSize = true;
      this.consolidateBackgroundTaskPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.consolidateBackgroundTaskPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
      this.consolidateBackgroundTaskPanel.Location = new System.Drawing.Point(0, 0);
      this.consolidateBackgroundTaskPanel.Margin = new System.Windows.Forms.Padding(0);
      this.consolidateBackgroundTaskPanel.MinimumSize = new System.Drawing.Size(504, 70);
      this.consolidateBackgroundTaskPanel.Name = "consolidateBackgroundTaskPanel";
      this.consolidateBackgroundTaskPanel.Size = new System.Drawing.Size(564, 70);
      this.consolidateBackgroundTaskPanel.TabIndex = 3;
      this.consolidateBackgroundTaskPanel.WrapContents = false;
      // 
      // linePanel
      // 
      this.linePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.linePanel.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.linePanel.Location = new System.Drawing.Point(0, 70);
      this.linePanel.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
      this.linePanel.Name = "linePanel";
      this.linePanel.Size = new System.Drawing.Size(564, 1);
      this.linePanel.TabIndex = 0;
      // 
      // redrawPanel
      // 
      this.redrawPanel.Controls.Add(this.redrawPanel_Fill_Panel);
      this.redrawPanel.Cursor = System.Windows.Forms.Cursors.Default;
      this.redrawPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.redrawPanel.Location = new System.Drawing.Point(0, 0);
      this.redrawPanel.Name = "redrawPanel";
      this.redrawPanel.Size = new System.Drawing.Size(584, 485);
      this.redrawPanel.TabIndex = 0;
      // 
      // redrawPanel_Fill_Panel
      // 
      this.redrawPanel_Fill_Panel.Controls.Add(this.paddingPanel);
      this.redrawPanel_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
      this.redrawPanel_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.redrawPanel_Fill_Panel.Location = new System.Drawing.Point(0, 0);
      this.redrawPanel_Fill_Panel.Name = "redrawPanel_Fill_Panel";
      this.redrawPanel_Fill_Panel.Size = new System.Drawing.Size(584, 485);
      this.redrawPanel_Fill_Panel.TabIndex = 0;
      // 
      // statusBar
      // 
      this.statusBar.Location = new System.Drawing.Point(0, 485);
      this.statusBar.Name = "statusBar";
      appearance7.FontData.BoldAsString = "False";
      appearance7.ForeColor = System.Drawing.Color.Red;
      ultraStatusPanel1.Appearance = appearance7;
      ultraStatusPanel1.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Automatic;
      ultraStatusPanel1.Text = "23151 ungespeicherte Änderungen. Bitte schließen Sie Citavi nicht.";
      this.statusBar.Panels.AddRange(new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel[] {
            ultraStatusPanel1});
      this.statusBar.Size = new System.Drawing.Size(584, 23);
      this.statusBar.TabIndex = 5;
      this.statusBar.WrapText = false;
      // 
      // BackgroundTasksDialog
      // 
      this.ClientSize = new System.Drawing.Size(584, 508);
      this.Controls.Add(this.redrawPanel);
      this.Controls.Add(this.statusBar);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.MinimumSize = new System.Drawing.Size(600, 500);
      this.Name = "BackgroundTasksDialog";
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.Text = "Hintergrund-Aufgaben";
      this.paddingPanel.ResumeLayout(false);
      this.contentPanel.ResumeLayout(false);
      this.contentPanel.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.backgroundTasksUltraGrid)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.backgroundTasksDisplayCollectionBindingSource)).EndInit();
      this.wrapperPanel.ResumeLayout(false);
      this.wrapperPanel.PerformLayout();
      this.redrawPanel.ResumeLayout(false);
      this.redrawPanel_Fill_Panel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.statusBar)).EndInit();
      this.ResumeLayout(false);
    }

    #endregion
  }
}
