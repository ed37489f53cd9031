namespace ZenlaNia.Citavi.Shell
{
  internal partial class GoToReferenceDropDownForm
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
      Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
      this.redrawPanel = new System.Windows.Forms.Panel();
      this.mainSplitContainer = new System.Windows.Forms.SplitContainer();
      this.mainGrid = new ZenlaNia.Controls.UltraGrid();
      this.invisiblePropertyHitEditor = new ZenlaNia.Controls.TextEditor();
      this.invisiblePropertyHitLabel = new ZenlaNia.Controls.Label();
      this.editEquivalentCharactersLabel = new ZenlaNia.Controls.Label();
      this.fullTitleEditor = new ZenlaNia.Controls.TextEditor();
      this.filterTimer = new System.Windows.Forms.Timer(this.components);
      this.redrawPanel.SuspendLayout();
      this.mainSplitContainer.Panel1.SuspendLayout();
      this.mainSplitContainer.Panel2.SuspendLayout();
      this.mainSplitContainer.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.mainGrid)).BeginInit();
      this.SuspendLayout();
      // 
      // redrawPanel
      // 
      this.redrawPanel.Controls.Add(this.mainSplitContainer);
      this.redrawPanel.Cursor = System.Windows.Forms.Cursors.Default;
      this.redrawPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.redrawPanel.Location = new System.Drawing.Point(1, 1);
      this.redrawPanel.Margin = new System.Windows.Forms.Padding(0);
      this.redrawPanel.Name = "redrawPanel";
      this.redrawPanel.Size = new System.Drawing.Size(427, 404);
      this.redrawPanel.TabIndex = 0;
      // 
      // mainSplitContainer
      // 
      this.mainSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
      this.mainSplitContainer.Location = new System.Drawing.Point(0, 0);
      this.mainSplitContainer.Name = "mainSplitContainer";
      this.mainSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
      // 
      // mainSplitContainer.Panel1
      // 
      this.mainSplitContainer.Panel1.Controls.Add(this.mainGrid);
      this.mainSplitContainer.Panel1MinSize = 150;
      // 
      // mainSplitContainer.Panel2
      // 
      this.mainSplitContainer.Panel2.Controls.Add(this.invisiblePropertyHitEditor);
      this.mainSplitContainer.Panel2.Controls.Add(this.invisiblePropertyHitLabel);
      this.mainSplitContainer.Panel2.Controls.Add(this.editEquivalentCharactersLabel);
      this.mainSplitContainer.Panel2.Controls.Add(this.fullTitleEditor);
      this.mainSplitContainer.Panel2.Padding = new System.Windows.Forms.Padding(10, 10, 1, 40);
      this.mainSplitContainer.Panel2MinSize = 150;
      this.mainSplitContainer.Size = new System.Drawing.Size(427, 404);
      this.mainSplitContainer.SplitterDistance = 207;
      this.mainSplitContainer.TabIndex = 0;
      // 
      // mainGrid
      // 
      this.mainGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
      ultraGridBand1.ColHeadersVisible = false;
      this.mainGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
      this.mainGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
      this.mainGrid.DisplayLayout.GroupByBox.Hidden = true;
      this.mainGrid.DisplayLayout.GroupByBox.Prompt = "Drag a column header here to group by that column.";
      this.mainGrid.DisplayLayout.MaxBandDepth = 1;
      this.mainGrid.DisplayLayout.MaxRowScrollRegions = 1;
      this.mainGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
      this.mainGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
      this.mainGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
      this.mainGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
      this.mainGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
      appearance1.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
      this.mainGrid.DisplayLayout.Override.CellAppearance = appearance1;
      this.mainGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
      this.mainGrid.DisplayLayout.Override.FixedHeaderIndicator = Infragistics.Win.UltraWinGrid.FixedHeaderIndicator.Button;
      appearance2.TextVAlignAsString = "Middle";
      this.mainGrid.DisplayLayout.Override.RowAppearance = appearance2;
      this.mainGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
      this.mainGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
      this.mainGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
      this.mainGrid.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControl;
      this.mainGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
      this.mainGrid.Dock = System.Windows.Forms.DockStyle.Fill;
      this.mainGrid.Location = new System.Drawing.Point(0, 0);
      this.mainGrid.Margin = new System.Windows.Forms.Padding(0);
      this.mainGrid.Name = "mainGrid";
      this.mainGrid.Size = new System.Drawing.Size(427, 207);
      this.mainGrid.TabIndex = 2;
      this.mainGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.mainGrid_InitializeLayout);
      this.mainGrid.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.mainGrid_AfterSelectChange);
      this.mainGrid.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.mainGrid_DoubleClickRow);
      // 
      // invisiblePropertyHitEditor
      // 
      this.invisiblePropertyHitEditor.AllowCut = false;
      this.invisiblePropertyHitEditor.AllowPaste = false;
      this.invisiblePropertyHitEditor.AmbientBackColor = true;
      this.invisiblePropertyHitEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.invisiblePropertyHitEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
      this.invisiblePropertyHitEditor.Location = new System.Drawing.Point(115, 118);
      this.invisiblePropertyHitEditor.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
      this.invisiblePropertyHitEditor.Multiline = true;
      this.invisiblePropertyHitEditor.Name = "invisiblePropertyHitEditor";
      this.invisiblePropertyHitEditor.ReadOnly = true;
      this.invisiblePropertyHitEditor.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
      this.invisiblePropertyHitEditor.Size = new System.Drawing.Size(301, 36);
      this.invisiblePropertyHitEditor.TabIndex = 3;
      this.invisiblePropertyHitEditor.Visible = false;
      // 
      // invisiblePropertyHitLabel
      // 
      this.invisiblePropertyHitLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.invisiblePropertyHitLabel.AutoSize = false;
      this.invisiblePropertyHitLabel.Location = new System.Drawing.Point(10, 118);
      this.invisiblePropertyHitLabel.Name = "invisiblePropertyHitLabel";
      this.invisiblePropertyHitLabel.Size = new System.Drawing.Size(100, 17);
      this.invisiblePropertyHitLabel.TabIndex = 2;
      this.invisiblePropertyHitLabel.Text = "invisiblePropertyHitLabel";
      this.invisiblePropertyHitLabel.Visible = false;
      // 
      // editEquivalentCharactersLabel
      // 
      this.editEquivalentCharactersLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.editEquivalentCharactersLabel.Location = new System.Drawing.Point(10, 166);
      this.editEquivalentCharactersLabel.Margin = new System.Windows.Forms.Padding(0);
      this.editEquivalentCharactersLabel.Name = "editEquivalentCharactersLabel";
      this.editEquivalentCharactersLabel.Size = new System.Drawing.Size(114, 15);
      this.editEquivalentCharactersLabel.Style = ZenlaNia.Controls.LabelStyle.SmallLink;
      this.editEquivalentCharactersLabel.TabIndex = 1;
      this.editEquivalentCharactersLabel.Text = "Zeichenäquivalenz...";
      this.editEquivalentCharactersLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.editEquivalentCharactersLabel_LinkClicked);
      // 
      // fullTitleEditor
      // 
      this.fullTitleEditor.AllowCut = false;
      this.fullTitleEditor.AllowPaste = false;
      this.fullTitleEditor.AmbientBackColor = true;
      this.fullTitleEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
      this.fullTitleEditor.Dock = System.Windows.Forms.DockStyle.Fill;
      this.fullTitleEditor.Location = new System.Drawing.Point(10, 10);
      this.fullTitleEditor.Multiline = true;
      this.fullTitleEditor.Name = "fullTitleEditor";
      this.fullTitleEditor.ReadOnly = true;
      this.fullTitleEditor.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
      this.fullTitleEditor.Size = new System.Drawing.Size(416, 143);
      this.fullTitleEditor.TabIndex = 0;
      // 
      // filterTimer
      // 
      this.filterTimer.Interval = 500;
      this.filterTimer.Tick += new System.EventHandler(this.filterTimer_Tick);
      // 
      // GoToReferenceDropDownForm
      // 
      this.ClientSize = new System.Drawing.Size(429, 406);
      this.Controls.Add(this.redrawPanel);
      this.Name = "GoToReferenceDropDownForm";
      this.Padding = new System.Windows.Forms.Padding(1);
      this.redrawPanel.ResumeLayout(false);
      this.mainSplitContainer.Panel1.ResumeLayout(false);
      this.mainSplitContainer.Panel2.ResumeLayout(false);
      this.mainSplitContainer.Panel2.PerformLayout();
      this.mainSplitContainer.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.mainGrid)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.Panel redrawPanel;
    private System.Windows.Forms.SplitContainer mainSplitContainer;
    private ZenlaNia.Controls.TextEditor fullTitleEditor;
    private ZenlaNia.Controls.UltraGrid mainGrid;
    private System.Windows.Forms.Timer filterTimer;
    private ZenlaNia.Controls.TextEditor invisiblePropertyHitEditor;
    private ZenlaNia.Controls.Label invisiblePropertyHitLabel;
    private ZenlaNia.Controls.Label editEquivalentCharactersLabel;
  }
}
