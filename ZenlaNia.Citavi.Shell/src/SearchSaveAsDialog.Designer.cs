namespace ZenlaNia.Citavi.Shell
{
	partial class SearchSaveAsDialog
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("SavedSearchDisplayItem", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			this.cancelledButton = new ZenlaNia.Controls.Button();
			this.okButton = new ZenlaNia.Controls.Button();
			this.titleLabel = new ZenlaNia.Controls.Label();
			this.contentPanel = new System.Windows.Forms.Panel();
			this.savedSearchesUltraGrid = new ZenlaNia.Controls.UltraGrid();
			this.savedSearchDisplayCollectionBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.nameTextEditor = new ZenlaNia.Controls.TextEditor();
			this.nameLabel = new ZenlaNia.Controls.Label();
			this.contentPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.savedSearchesUltraGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.savedSearchDisplayCollectionBindingSource)).BeginInit();
			this.SuspendLayout();
			// 
			// cancelledButton
			// 
			this.cancelledButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelledButton.Location = new System.Drawing.Point(359, 258);
			this.cancelledButton.Name = "cancelledButton";
			this.cancelledButton.Size = new System.Drawing.Size(85, 23);
			this.cancelledButton.TabIndex = 2;
			this.cancelledButton.Text = "Cancel";
			// 
			// okButton
			// 
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okButton.Location = new System.Drawing.Point(268, 258);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(85, 23);
			this.okButton.TabIndex = 3;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// titleLabel
			// 
			this.titleLabel.Location = new System.Drawing.Point(0, 0);
			this.titleLabel.Margin = new System.Windows.Forms.Padding(0);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(123, 21);
			this.titleLabel.Style = ZenlaNia.Controls.LabelStyle.Title;
			this.titleLabel.TabIndex = 0;
			this.titleLabel.Text = "Suche speichern";
			// 
			// contentPanel
			// 
			this.contentPanel.Controls.Add(this.savedSearchesUltraGrid);
			this.contentPanel.Controls.Add(this.nameTextEditor);
			this.contentPanel.Controls.Add(this.nameLabel);
			this.contentPanel.Controls.Add(this.titleLabel);
			this.contentPanel.Controls.Add(this.okButton);
			this.contentPanel.Controls.Add(this.cancelledButton);
			this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.contentPanel.Location = new System.Drawing.Point(20, 20);
			this.contentPanel.Name = "contentPanel";
			this.contentPanel.Size = new System.Drawing.Size(444, 281);
			this.contentPanel.TabIndex = 3;
			// 
			// savedSearchesUltraGrid
			// 
			this.savedSearchesUltraGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.savedSearchesUltraGrid.DataSource = this.savedSearchDisplayCollectionBindingSource;
			this.savedSearchesUltraGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
			ultraGridBand1.ColHeadersVisible = false;
			ultraGridColumn1.Header.VisiblePosition = 0;
			ultraGridBand1.Columns.AddRange(new object[] {
			ultraGridColumn1});
			ultraGridBand1.GroupHeadersVisible = false;
			this.savedSearchesUltraGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
			this.savedSearchesUltraGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.savedSearchesUltraGrid.DisplayLayout.GroupByBox.Hidden = true;
			this.savedSearchesUltraGrid.DisplayLayout.GroupByBox.Prompt = "Drag a column header here to group by that column.";
			this.savedSearchesUltraGrid.DisplayLayout.MaxBandDepth = 1;
			this.savedSearchesUltraGrid.DisplayLayout.MaxRowScrollRegions = 1;
			this.savedSearchesUltraGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
			this.savedSearchesUltraGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
			this.savedSearchesUltraGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			this.savedSearchesUltraGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
			this.savedSearchesUltraGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
			this.savedSearchesUltraGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
			appearance1.BorderColor = System.Drawing.Color.LightGray;
			appearance1.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
			this.savedSearchesUltraGrid.DisplayLayout.Override.CellAppearance = appearance1;
			this.savedSearchesUltraGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			appearance2.TextVAlignAsString = "Middle";
			this.savedSearchesUltraGrid.DisplayLayout.Override.RowAppearance = appearance2;
			this.savedSearchesUltraGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this.savedSearchesUltraGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
			this.savedSearchesUltraGrid.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControl;
			this.savedSearchesUltraGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
			this.savedSearchesUltraGrid.Location = new System.Drawing.Point(80, 31);
			this.savedSearchesUltraGrid.Margin = new System.Windows.Forms.Padding(10);
			this.savedSearchesUltraGrid.Name = "savedSearchesUltraGrid";
			this.savedSearchesUltraGrid.Size = new System.Drawing.Size(364, 182);
			this.savedSearchesUltraGrid.TabIndex = 1;
			this.savedSearchesUltraGrid.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.savedSearchesUltraGrid_AfterSelectChange);
			this.savedSearchesUltraGrid.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.savedSearchesUltraGrid_DoubleClickRow);
			// 
			// savedSearchDisplayCollectionBindingSource
			// 
			this.savedSearchDisplayCollectionBindingSource.DataSource = typeof(ZenlaNia.Citavi.Shell.SavedSearchDisplayCollection);
			// 
			// nameTextEditor
			// 
			this.nameTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.nameTextEditor.Location = new System.Drawing.Point(80, 223);
			this.nameTextEditor.Name = "nameTextEditor";
			this.nameTextEditor.Size = new System.Drawing.Size(364, 21);
			this.nameTextEditor.TabIndex = 0;
			this.nameTextEditor.TextChanged += new System.EventHandler(this.nameTextEditor_TextChanged);
			// 
			// nameLabel
			// 
			this.nameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.nameLabel.AutoSize = false;
			this.nameLabel.Location = new System.Drawing.Point(1, 225);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new System.Drawing.Size(74, 19);
			this.nameLabel.TabIndex = 3;
			this.nameLabel.Text = "Name:";
			// 
			// SearchSaveAsDialog
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelledButton;
			this.ClientSize = new System.Drawing.Size(484, 311);
			this.Controls.Add(this.contentPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SearchSaveAsDialog";
			this.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Citavi";
			this.contentPanel.ResumeLayout(false);
			this.contentPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.savedSearchesUltraGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.savedSearchDisplayCollectionBindingSource)).EndInit();
			this.ResumeLayout(false);
		}

		private ZenlaNia.Controls.Button cancelledButton;
		private ZenlaNia.Controls.Button okButton;
		private ZenlaNia.Controls.Label titleLabel;
		private System.Windows.Forms.Panel contentPanel;
		private ZenlaNia.Controls.Label nameLabel;
		private ZenlaNia.Controls.TextEditor nameTextEditor;
		private ZenlaNia.Controls.UltraGrid savedSearchesUltraGrid;
		private System.Windows.Forms.BindingSource savedSearchDisplayCollectionBindingSource;
	}
}
