namespace ZenlaNia.Citavi.Shell
{
	partial class SearchReplaceForm
	{
		private System.ComponentModel.IContainer components = null;

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("SearchReplaceDisplayItem", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("IsChecked");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			this.paddingPanel = new System.Windows.Forms.Panel();
			this.editEquivalentCharactersLabel = new ZenlaNia.Controls.Label();
			this.allCheckBox = new ZenlaNia.Controls.CheckBox();
			this.matchEquivalentCharactersCheckBox = new ZenlaNia.Controls.CheckBox();
			this.matchWholeWordCheckBox = new ZenlaNia.Controls.CheckBox();
			this.matchCaseCheckBox = new ZenlaNia.Controls.CheckBox();
			this.fieldsGrid = new ZenlaNia.Controls.UltraGrid();
			this.searchReplaceDisplayCollectionBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.replaceAllButton = new System.Windows.Forms.Button();
			this.replaceButton = new System.Windows.Forms.Button();
			this.findNextButton = new System.Windows.Forms.Button();
			this.cancelledButton = new System.Windows.Forms.Button();
			this.minMaxLabel = new ZenlaNia.Controls.Label();
			this.fieldsLabel = new ZenlaNia.Controls.Label();
			this.replaceLabel = new ZenlaNia.Controls.Label();
			this.searchLabel = new ZenlaNia.Controls.Label();
			this.replaceEditor = new ZenlaNia.Controls.TextEditor();
			this.searchEditor = new ZenlaNia.Controls.TextEditor();
			this.titleLabel = new ZenlaNia.Controls.Label();
			this.focusTimer = new System.Windows.Forms.Timer(this.components);
			this.statusBar = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
			this.paddingPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.fieldsGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.searchReplaceDisplayCollectionBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBar)).BeginInit();
			this.SuspendLayout();
			// 
			// paddingPanel
			// 
			this.paddingPanel.Controls.Add(this.editEquivalentCharactersLabel);
			this.paddingPanel.Controls.Add(this.allCheckBox);
			this.paddingPanel.Controls.Add(this.matchEquivalentCharactersCheckBox);
			this.paddingPanel.Controls.Add(this.matchWholeWordCheckBox);
			this.paddingPanel.Controls.Add(this.matchCaseCheckBox);
			this.paddingPanel.Controls.Add(this.fieldsGrid);
			this.paddingPanel.Controls.Add(this.replaceAllButton);
			this.paddingPanel.Controls.Add(this.replaceButton);
			this.paddingPanel.Controls.Add(this.findNextButton);
			this.paddingPanel.Controls.Add(this.cancelledButton);
			this.paddingPanel.Controls.Add(this.minMaxLabel);
			this.paddingPanel.Controls.Add(this.fieldsLabel);
			this.paddingPanel.Controls.Add(this.replaceLabel);
			this.paddingPanel.Controls.Add(this.searchLabel);
			this.paddingPanel.Controls.Add(this.replaceEditor);
			this.paddingPanel.Controls.Add(this.searchEditor);
			this.paddingPanel.Controls.Add(this.titleLabel);
			this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.paddingPanel.Location = new System.Drawing.Point(0, 0);
			this.paddingPanel.Name = "paddingPanel";
			this.paddingPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
			this.paddingPanel.Size = new System.Drawing.Size(452, 521);
			this.paddingPanel.TabIndex = 0;
			// 
			// editEquivalentCharactersLabel
			// 
			this.editEquivalentCharactersLabel.Location = new System.Drawing.Point(145, 166);
			this.editEquivalentCharactersLabel.Margin = new System.Windows.Forms.Padding(0);
			this.editEquivalentCharactersLabel.Name = "editEquivalentCharactersLabel";
			this.editEquivalentCharactersLabel.Size = new System.Drawing.Size(67, 15);
			this.editEquivalentCharactersLabel.Style = ZenlaNia.Controls.LabelStyle.Link;
			this.editEquivalentCharactersLabel.TabIndex = 9;
			this.editEquivalentCharactersLabel.TabStop = true;
			this.editEquivalentCharactersLabel.Text = "Anpassen...";
			this.editEquivalentCharactersLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.editEquivalentCharactersLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.editEquivalentCharactersLabel_LinkClicked);
			// 
			// allCheckBox
			// 
			this.allCheckBox.AutoSize = true;
			this.allCheckBox.Cursor = System.Windows.Forms.Cursors.Default;
			this.allCheckBox.Location = new System.Drawing.Point(27, 204);
			this.allCheckBox.Name = "allCheckBox";
			this.allCheckBox.Size = new System.Drawing.Size(15, 14);
			this.allCheckBox.TabIndex = 11;
			this.allCheckBox.ThreeState = true;
			this.allCheckBox.CheckStateChanged += new System.EventHandler(this.allCheckBox_CheckStateChanged);
			// 
			// matchEquivalentCharactersCheckBox
			// 
			this.matchEquivalentCharactersCheckBox.AutoSize = true;
			this.matchEquivalentCharactersCheckBox.Cursor = System.Windows.Forms.Cursors.Default;
			this.matchEquivalentCharactersCheckBox.Location = new System.Drawing.Point(130, 146);
			this.matchEquivalentCharactersCheckBox.Name = "matchEquivalentCharactersCheckBox";
			this.matchEquivalentCharactersCheckBox.Size = new System.Drawing.Size(58, 19);
			this.matchEquivalentCharactersCheckBox.TabIndex = 8;
			this.matchEquivalentCharactersCheckBox.Text = "ä = ae";
			this.matchEquivalentCharactersCheckBox.CheckedChanged += new System.EventHandler(this.matchOptionsCheckBoxes_CheckedChanged);
			// 
			// matchWholeWordCheckBox
			// 
			this.matchWholeWordCheckBox.AutoSize = true;
			this.matchWholeWordCheckBox.Location = new System.Drawing.Point(130, 126);
			this.matchWholeWordCheckBox.Name = "matchWholeWordCheckBox";
			this.matchWholeWordCheckBox.Size = new System.Drawing.Size(92, 19);
			this.matchWholeWordCheckBox.TabIndex = 7;
			this.matchWholeWordCheckBox.Text = "Ganzes Wort";
			this.matchWholeWordCheckBox.CheckedChanged += new System.EventHandler(this.matchOptionsCheckBoxes_CheckedChanged);
			// 
			// matchCaseCheckBox
			// 
			this.matchCaseCheckBox.AutoSize = true;
			this.matchCaseCheckBox.Location = new System.Drawing.Point(130, 106);
			this.matchCaseCheckBox.Name = "matchCaseCheckBox";
			this.matchCaseCheckBox.Size = new System.Drawing.Size(54, 19);
			this.matchCaseCheckBox.TabIndex = 6;
			this.matchCaseCheckBox.Text = "A = a";
			this.matchCaseCheckBox.CheckedChanged += new System.EventHandler(this.matchOptionsCheckBoxes_CheckedChanged);
			// 
			// fieldsGrid
			// 
			this.fieldsGrid.AllowCellActivation = true;
			this.fieldsGrid.DataSource = this.searchReplaceDisplayCollectionBindingSource;
			this.fieldsGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			ultraGridBand1.ColHeadersVisible = false;
			ultraGridColumn1.Header.VisiblePosition = 0;
			ultraGridColumn1.MaxWidth = 25;
			ultraGridColumn1.MinWidth = 25;
			ultraGridColumn1.Width = 25;
			ultraGridColumn2.CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
			ultraGridColumn2.Header.VisiblePosition = 1;
			ultraGridColumn2.Width = 385;
			ultraGridBand1.Columns.AddRange(new object[] {
			ultraGridColumn1,
			ultraGridColumn2});
			this.fieldsGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
			this.fieldsGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.fieldsGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
			this.fieldsGrid.DisplayLayout.GroupByBox.Hidden = true;
			this.fieldsGrid.DisplayLayout.GroupByBox.Prompt = "Drag a column header here to group by that column.";
			this.fieldsGrid.DisplayLayout.MaxBandDepth = 1;
			this.fieldsGrid.DisplayLayout.MaxRowScrollRegions = 1;
			this.fieldsGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
			this.fieldsGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			this.fieldsGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
			this.fieldsGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
			appearance1.TextTrimming = Infragistics.Win.TextTrimming.Word;
			this.fieldsGrid.DisplayLayout.Override.CellAppearance = appearance1;
			appearance2.TextVAlignAsString = "Middle";
			this.fieldsGrid.DisplayLayout.Override.RowAppearance = appearance2;
			this.fieldsGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this.fieldsGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
			this.fieldsGrid.DisplayLayout.Override.TipStyleScroll = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
			this.fieldsGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
			this.fieldsGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
			this.fieldsGrid.EnableTypeAhead = false;
			this.fieldsGrid.Location = new System.Drawing.Point(20, 224);
			this.fieldsGrid.Margin = new System.Windows.Forms.Padding(0, 0, 0, 20);
			this.fieldsGrid.Name = "fieldsGrid";
			this.fieldsGrid.Size = new System.Drawing.Size(412, 233);
			this.fieldsGrid.TabIndex = 12;
			this.fieldsGrid.CellChange += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.fieldsGrid_CellChange);
			this.fieldsGrid.ClickCell += new Infragistics.Win.UltraWinGrid.ClickCellEventHandler(this.fieldsGrid_ClickCell);
			this.fieldsGrid.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.fieldsGrid_KeyPress);
			// 
			// searchReplaceDisplayCollectionBindingSource
			// 
			this.searchReplaceDisplayCollectionBindingSource.DataSource = typeof(ZenlaNia.Citavi.Shell.SearchReplaceDisplayCollection);
			// 
			// replaceAllButton
			// 
			this.replaceAllButton.Location = new System.Drawing.Point(38, 479);
			this.replaceAllButton.Name = "replaceAllButton";
			this.replaceAllButton.Size = new System.Drawing.Size(121, 23);
			this.replaceAllButton.TabIndex = 14;
			this.replaceAllButton.Text = "Alles ersetzen";
			this.replaceAllButton.UseVisualStyleBackColor = true;
			this.replaceAllButton.Click += new System.EventHandler(this.replaceAllButton_Click);
			// 
			// replaceButton
			// 
			this.replaceButton.Enabled = false;
			this.replaceButton.Location = new System.Drawing.Point(165, 479);
			this.replaceButton.Name = "replaceButton";
			this.replaceButton.Size = new System.Drawing.Size(85, 23);
			this.replaceButton.TabIndex = 15;
			this.replaceButton.Text = "Ersetzen";
			this.replaceButton.UseVisualStyleBackColor = true;
			this.replaceButton.Click += new System.EventHandler(this.replaceButton_Click);
			// 
			// findNextButton
			// 
			this.findNextButton.Location = new System.Drawing.Point(256, 479);
			this.findNextButton.Name = "findNextButton";
			this.findNextButton.Size = new System.Drawing.Size(85, 23);
			this.findNextButton.TabIndex = 16;
			this.findNextButton.Text = "Next";
			this.findNextButton.UseVisualStyleBackColor = true;
			this.findNextButton.Click += new System.EventHandler(this.findNextButton_Click);
			// 
			// cancelledButton
			// 
			this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelledButton.Location = new System.Drawing.Point(347, 479);
			this.cancelledButton.Name = "cancelledButton";
			this.cancelledButton.Size = new System.Drawing.Size(85, 23);
			this.cancelledButton.TabIndex = 17;
			this.cancelledButton.Text = "Cancel";
			this.cancelledButton.UseVisualStyleBackColor = true;
			this.cancelledButton.Click += new System.EventHandler(this.cancelledButton_Click);
			// 
			// minMaxLabel
			// 
			this.minMaxLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.minMaxLabel.AutoSize = false;
			this.minMaxLabel.Location = new System.Drawing.Point(364, 25);
			this.minMaxLabel.Margin = new System.Windows.Forms.Padding(0, 0, 5, 5);
			this.minMaxLabel.Name = "minMaxLabel";
			this.minMaxLabel.Size = new System.Drawing.Size(68, 15);
			this.minMaxLabel.Style = ZenlaNia.Controls.LabelStyle.Link;
			this.minMaxLabel.TabIndex = 1;
			this.minMaxLabel.TabStop = true;
			this.minMaxLabel.Text = "Klein";
			this.minMaxLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.minMaxLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.minMaxLabel_LinkClicked);
			// 
			// fieldsLabel
			// 
			this.fieldsLabel.Location = new System.Drawing.Point(48, 200);
			this.fieldsLabel.Margin = new System.Windows.Forms.Padding(0, 0, 5, 5);
			this.fieldsLabel.Name = "fieldsLabel";
			this.fieldsLabel.Size = new System.Drawing.Size(163, 19);
			this.fieldsLabel.Style = ZenlaNia.Controls.LabelStyle.Heading;
			this.fieldsLabel.TabIndex = 10;
			this.fieldsLabel.Text = "In diesen Feldern suchen:";
			// 
			// replaceLabel
			// 
			this.replaceLabel.Location = new System.Drawing.Point(20, 82);
			this.replaceLabel.Name = "replaceLabel";
			this.replaceLabel.Size = new System.Drawing.Size(87, 15);
			this.replaceLabel.TabIndex = 4;
			this.replaceLabel.Text = "Ersetzen durch:";
			// 
			// searchLabel
			// 
			this.searchLabel.Location = new System.Drawing.Point(20, 62);
			this.searchLabel.Name = "searchLabel";
			this.searchLabel.Size = new System.Drawing.Size(78, 15);
			this.searchLabel.TabIndex = 2;
			this.searchLabel.Text = "Suchen nach:";
			// 
			// replaceEditor
			// 
			this.replaceEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.replaceEditor.EnterBehavior = ZenlaNia.Controls.TextEditorEnterBehavior.Ignore;
			this.replaceEditor.Location = new System.Drawing.Point(130, 80);
			this.replaceEditor.Name = "replaceEditor";
			this.replaceEditor.Size = new System.Drawing.Size(302, 21);
			this.replaceEditor.TabIndex = 5;
			this.replaceEditor.TextChanged += new System.EventHandler(this.replaceEditor_TextChanged);
			// 
			// searchEditor
			// 
			this.searchEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.searchEditor.EnterBehavior = ZenlaNia.Controls.TextEditorEnterBehavior.Ignore;
			this.searchEditor.Location = new System.Drawing.Point(130, 60);
			this.searchEditor.Name = "searchEditor";
			this.searchEditor.Size = new System.Drawing.Size(302, 21);
			this.searchEditor.TabIndex = 3;
			this.searchEditor.TextChanged += new System.EventHandler(this.searchEditor_TextChanged);
			// 
			// titleLabel
			// 
			this.titleLabel.Location = new System.Drawing.Point(20, 20);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(133, 21);
			this.titleLabel.Style = ZenlaNia.Controls.LabelStyle.Title;
			this.titleLabel.TabIndex = 0;
			this.titleLabel.Text = "Suchen / Ersetzen";
			// 
			// focusTimer
			// 
			this.focusTimer.Tick += new System.EventHandler(this.focusTimer_Tick);
			// 
			// statusBar
			// 
			this.statusBar.Location = new System.Drawing.Point(0, 521);
			this.statusBar.Name = "statusBar";
			this.statusBar.Size = new System.Drawing.Size(452, 23);
			this.statusBar.TabIndex = 1;
			// 
			// SearchReplaceForm
			// 
			this.CancelButton = this.cancelledButton;
			this.ClientSize = new System.Drawing.Size(452, 544);
			this.Controls.Add(this.paddingPanel);
			this.Controls.Add(this.statusBar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "SearchReplaceForm";
			this.Text = "SearchReplaceForm";
			this.paddingPanel.ResumeLayout(false);
			this.paddingPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.fieldsGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.searchReplaceDisplayCollectionBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBar)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.Panel paddingPanel;
		private ZenlaNia.Controls.Label fieldsLabel;
		private ZenlaNia.Controls.Label replaceLabel;
		private ZenlaNia.Controls.Label searchLabel;
		private ZenlaNia.Controls.TextEditor replaceEditor;
		private ZenlaNia.Controls.TextEditor searchEditor;
		private ZenlaNia.Controls.Label titleLabel;
		private ZenlaNia.Controls.UltraGrid fieldsGrid;
		private System.Windows.Forms.Button replaceAllButton;
		private System.Windows.Forms.Button replaceButton;
		private System.Windows.Forms.Button findNextButton;
		private System.Windows.Forms.Button cancelledButton;
		private ZenlaNia.Controls.Label minMaxLabel;
		private System.Windows.Forms.BindingSource searchReplaceDisplayCollectionBindingSource;
		private ZenlaNia.Controls.Label editEquivalentCharactersLabel;
		private ZenlaNia.Controls.CheckBox matchEquivalentCharactersCheckBox;
		private ZenlaNia.Controls.CheckBox matchWholeWordCheckBox;
		private ZenlaNia.Controls.CheckBox matchCaseCheckBox;
		private System.Windows.Forms.Timer focusTimer;
		private Infragistics.Win.UltraWinStatusBar.UltraStatusBar statusBar;
		private ZenlaNia.Controls.CheckBox allCheckBox;
	}
}
