namespace ZenlaNia.Citavi.Shell
{
    partial class FullTextListForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _paddingPanel_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _paddingPanel_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _paddingPanel_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _paddingPanel_Toolbars_Dock_Area_Bottom;
        private System.Windows.Forms.Panel paddingPanel;
        private System.Windows.Forms.Panel mainPanel;
        private ZenlaNia.Controls.Button closeButton;
        private ZenlaNia.Controls.Label titleLabel;
        private ZenlaNia.Controls.ProgressBar mainProgressBar;
        private ZenlaNia.Controls.UltraGrid mainGrid;
        private System.Windows.Forms.BindingSource fullTextExtractionDisplayCollectionBindingSource;
        private ZenlaNia.Controls.Label extractLabel;
        private ZenlaNia.Controls.Button extractButton;
        private ZenlaNia.Controls.RadioButton extractNotExtractedRadioButton;
        private ZenlaNia.Controls.RadioButton extractSelectedRadioButton;
        private Controls.Help.CitaviHelpBox helpBox;
        private ZenlaNia.Controls.Label updateLabel;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Windows Forms Designer", "2010")]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("FullTextExtractionDisplayItem", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Address");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("LinkedResourceType");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ExtractionResult");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ExtractionStatus", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Descending, true);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ShortTitle", -1, null, 1, Infragistics.Win.UltraWinGrid.SortIndicator.Descending, false);
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook1 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
            this._paddingPanel_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._paddingPanel_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._paddingPanel_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._paddingPanel_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.paddingPanel = new System.Windows.Forms.Panel();
            this.mainPanel = new System.Windows.Forms.Panel();
            this.extractNotExtractedRadioButton = new ZenlaNia.Controls.RadioButton();
            this.extractSelectedRadioButton = new ZenlaNia.Controls.RadioButton();
            this.mainGrid = new ZenlaNia.Controls.UltraGrid();
            this.fullTextExtractionDisplayCollectionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.mainProgressBar = new ZenlaNia.Controls.ProgressBar();
            this.extractLabel = new ZenlaNia.Controls.Label();
            this.updateLabel = new ZenlaNia.Controls.Label();
            this.titleLabel = new ZenlaNia.Controls.Label();
            this.extractButton = new ZenlaNia.Controls.Button();
            this.closeButton = new ZenlaNia.Controls.Button();
            this.helpBox = new ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox();
            this.paddingPanel.SuspendLayout();
            this.mainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fullTextExtractionDisplayCollectionBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // _paddingPanel_Toolbars_Dock_Area_Left
            // 
            this._paddingPanel_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._paddingPanel_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.White;
            this._paddingPanel_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._paddingPanel_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._paddingPanel_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 0);
            this._paddingPanel_Toolbars_Dock_Area_Left.Name = "_paddingPanel_Toolbars_Dock_Area_Left";
            this._paddingPanel_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 532);            
            // 
            // _paddingPanel_Toolbars_Dock_Area_Right
            // 
            this._paddingPanel_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._paddingPanel_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.White;
            this._paddingPanel_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._paddingPanel_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._paddingPanel_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(934, 0);
            this._paddingPanel_Toolbars_Dock_Area_Right.Name = "_paddingPanel_Toolbars_Dock_Area_Right";
            this._paddingPanel_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 532);            
            // 
            // _paddingPanel_Toolbars_Dock_Area_Top
            // 
            this._paddingPanel_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._paddingPanel_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
            this._paddingPanel_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._paddingPanel_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._paddingPanel_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._paddingPanel_Toolbars_Dock_Area_Top.Name = "_paddingPanel_Toolbars_Dock_Area_Top";
            this._paddingPanel_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(934, 0);            
            // 
            // _paddingPanel_Toolbars_Dock_Area_Bottom
            // 
            this._paddingPanel_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._paddingPanel_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.White;
            this._paddingPanel_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._paddingPanel_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._paddingPanel_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 532);
            this._paddingPanel_Toolbars_Dock_Area_Bottom.Name = "_paddingPanel_Toolbars_Dock_Area_Bottom";
            this._paddingPanel_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(934, 0);            
            // 
            // paddingPanel
            // 
            this.paddingPanel.AutoScroll = true;
            this.paddingPanel.Controls.Add(this.mainPanel);
            this.paddingPanel.Cursor = System.Windows.Forms.Cursors.Default;
            this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.paddingPanel.Location = new System.Drawing.Point(0, 0);
            this.paddingPanel.Name = "paddingPanel";
            this.paddingPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
            this.paddingPanel.Size = new System.Drawing.Size(734, 532);
            this.paddingPanel.TabIndex = 0;
            // 
            // mainPanel
            // 
            this.mainPanel.AutoScroll = true;
            this.mainPanel.Controls.Add(this.extractNotExtractedRadioButton);
            this.mainPanel.Controls.Add(this.extractSelectedRadioButton);
            this.mainPanel.Controls.Add(this.mainGrid);
            this.mainPanel.Controls.Add(this.mainProgressBar);
            this.mainPanel.Controls.Add(this.extractLabel);
            this.mainPanel.Controls.Add(this.updateLabel);
            this.mainPanel.Controls.Add(this.titleLabel);
            this.mainPanel.Controls.Add(this.extractButton);
            this.mainPanel.Controls.Add(this.closeButton);
            this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainPanel.Location = new System.Drawing.Point(20, 20);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Padding = new System.Windows.Forms.Padding(0, 50, 0, 130);
            this.mainPanel.Size = new System.Drawing.Size(694, 502);
            this.mainPanel.TabIndex = 0;
            // 
            // extractNotExtractedRadioButton
            // 
            this.extractNotExtractedRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.extractNotExtractedRadioButton.AutoSize = true;
            this.extractNotExtractedRadioButton.Location = new System.Drawing.Point(0, 430);
            this.extractNotExtractedRadioButton.Name = "extractNotExtractedRadioButton";
            this.extractNotExtractedRadioButton.Size = new System.Drawing.Size(224, 19);
            this.extractNotExtractedRadioButton.TabIndex = 3;
            this.extractNotExtractedRadioButton.Text = "Die 7 bisher nicht extrahierten Dateien";
            this.extractNotExtractedRadioButton.CheckedChanged += new System.EventHandler(this.RadioButtonCheckedChanged);
            // 
            // extractSelectedRadioButton
            // 
            this.extractSelectedRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.extractSelectedRadioButton.AutoSize = true;
            this.extractSelectedRadioButton.Checked = true;
            this.extractSelectedRadioButton.Location = new System.Drawing.Point(0, 450);
            this.extractSelectedRadioButton.Name = "extractSelectedRadioButton";
            this.extractSelectedRadioButton.Size = new System.Drawing.Size(154, 19);
            this.extractSelectedRadioButton.TabIndex = 4;
            this.extractSelectedRadioButton.TabStop = true;
            this.extractSelectedRadioButton.Text = "Die 4 markierten Dateien";
            this.extractSelectedRadioButton.CheckedChanged += new System.EventHandler(this.RadioButtonCheckedChanged);
            // 
            // mainGrid
            // 
            this.mainGrid.DataSource = this.fullTextExtractionDisplayCollectionBindingSource;
            ultraGridColumn1.Header.VisiblePosition = 1;
            ultraGridColumn1.Width = 83;
            ultraGridColumn2.Header.VisiblePosition = 2;
            ultraGridColumn3.Header.VisiblePosition = 4;
            ultraGridColumn3.Width = 103;
            ultraGridColumn4.Header.VisiblePosition = 3;
            ultraGridColumn4.Width = 83;
            ultraGridColumn5.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn5.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            ultraGridColumn5.Header.VisiblePosition = 0;
            ultraGridColumn5.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
            ultraGridColumn5.Width = 339;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn5});
            this.mainGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.mainGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.mainGrid.DisplayLayout.GroupByBox.Prompt = "Ziehen Sie eine Spaltenüberschrift hierhin, um nach ihr zu gruppieren";
            this.mainGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.mainGrid.DisplayLayout.MaxRowScrollRegions = 2;
            this.mainGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.mainGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.mainGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            appearance2.BackColor = System.Drawing.Color.White;
            appearance2.ForeColor = System.Drawing.Color.Black;
            this.mainGrid.DisplayLayout.Override.EditCellAppearance = appearance2;
            this.mainGrid.DisplayLayout.Override.GroupByColumnsHidden = Infragistics.Win.DefaultableBoolean.True;
            this.mainGrid.DisplayLayout.Override.GroupByRowDescriptionMask = "[value]";
            this.mainGrid.DisplayLayout.Override.GroupByRowSpacingBefore = 10;
            appearance1.TextHAlignAsString = "Left";
            appearance1.TextTrimming = Infragistics.Win.TextTrimming.Word;
            this.mainGrid.DisplayLayout.Override.HeaderAppearance = appearance1;
            this.mainGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            appearance4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.mainGrid.DisplayLayout.Override.RowAlternateAppearance = appearance4;
            this.mainGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.mainGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFree;
            this.mainGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            scrollBarLook1.ShowMinMaxButtons = Infragistics.Win.DefaultableBoolean.True;
            this.mainGrid.DisplayLayout.ScrollBarLook = scrollBarLook1;
            this.mainGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
            this.mainGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.mainGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.mainGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainGrid.Location = new System.Drawing.Point(0, 50);
            this.mainGrid.Name = "mainGrid";
            this.mainGrid.ShowAlternateRowBackColors = true;
            this.mainGrid.Size = new System.Drawing.Size(694, 322);
            this.mainGrid.TabIndex = 1;
            this.mainGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.mainGrid_InitializeLayout);
            this.mainGrid.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.mainGrid_InitializeRow);
            this.mainGrid.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.mainGrid_AfterSelectChange);
            this.mainGrid.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.mainGrid_DoubleClickRow);
            this.mainGrid.AfterSortChange += new Infragistics.Win.UltraWinGrid.BandEventHandler(this.mainGrid_AfterSortChange);
            // 
            // fullTextExtractionDisplayCollectionBindingSource
            // 
            this.fullTextExtractionDisplayCollectionBindingSource.DataSource = typeof(ZenlaNia.Citavi.Shell.FullTextExtractionDisplayCollection);
            // 
            // mainProgressBar
            // 
            this.mainProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mainProgressBar.Location = new System.Drawing.Point(237, 479);
            this.mainProgressBar.Margin = new System.Windows.Forms.Padding(3, 3, 10, 3);
            this.mainProgressBar.Name = "mainProgressBar";
            this.mainProgressBar.Size = new System.Drawing.Size(329, 23);
            this.mainProgressBar.TabIndex = 6;
            this.mainProgressBar.Text = "[Formatted]";
            this.mainProgressBar.Visible = false;
            // 
            // extractLabel
            // 
            this.extractLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.extractLabel.Location = new System.Drawing.Point(0, 401);
            this.extractLabel.Name = "extractLabel";
            this.extractLabel.Size = new System.Drawing.Size(109, 19);
            this.extractLabel.Style = ZenlaNia.Controls.LabelStyle.Small;
            this.extractLabel.TabIndex = 2;
            this.extractLabel.Text = "Neu extrahieren:";
            // 
            // updateLabel
            // 
            this.updateLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.updateLabel.AutoSize = false;
            this.updateLabel.Location = new System.Drawing.Point(600, 32);
            this.updateLabel.Name = "updateLabel";
            this.updateLabel.Size = new System.Drawing.Size(94, 21);
            this.updateLabel.Style = ZenlaNia.Controls.LabelStyle.Link;
            this.updateLabel.TabIndex = 8;
            this.updateLabel.TabStop = true;
            this.updateLabel.Text = "Aktualisieren";
            this.updateLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.updateLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.updateLabel_LinkClicked);
            // 
            // titleLabel
            // 
            this.titleLabel.Location = new System.Drawing.Point(0, 0);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(267, 21);
            this.titleLabel.Style = ZenlaNia.Controls.LabelStyle.BoldHuge;
            this.titleLabel.TabIndex = 0;
            this.titleLabel.Text = "Übersicht über die Volltext-Extraktion";
            // 
            // extractButton
            // 
            this.extractButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.extractButton.Location = new System.Drawing.Point(0, 479);
            this.extractButton.Margin = new System.Windows.Forms.Padding(3, 10, 10, 10);
            this.extractButton.Name = "extractButton";
            this.extractButton.Size = new System.Drawing.Size(224, 23);
            this.extractButton.TabIndex = 5;
            this.extractButton.Tag = "";
            this.extractButton.Text = "Extraktion starten";
            this.extractButton.Click += new System.EventHandler(this.extractButton_Click);
            // 
            // closeButton
            // 
            this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeButton.Location = new System.Drawing.Point(579, 479);
            this.closeButton.Margin = new System.Windows.Forms.Padding(3, 10, 10, 10);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(115, 23);
            this.closeButton.TabIndex = 7;
            this.closeButton.Tag = "";
            this.closeButton.Text = "Schließen";
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // helpBox
            // 
            this.helpBox.Dock = System.Windows.Forms.DockStyle.Right;
            this.helpBox.Location = new System.Drawing.Point(734, 0);
            this.helpBox.Margin = new System.Windows.Forms.Padding(0);
            this.helpBox.Name = "helpBox";
            this.helpBox.Size = new System.Drawing.Size(200, 532);
            this.helpBox.TabIndex = 5;
            // 
            // FullTextListForm
            // 
            this.CancelButton = this.closeButton;
            this.ClientSize = new System.Drawing.Size(934, 532);
            this.Controls.Add(this.paddingPanel);
            this.Controls.Add(this.helpBox);
            this.Controls.Add(this._paddingPanel_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._paddingPanel_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._paddingPanel_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this._paddingPanel_Toolbars_Dock_Area_Top);
            this.MinimumSize = new System.Drawing.Size(950, 570);
            this.Name = "FullTextListForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.StaticHelpContext = ZenlaNia.Citavi.HelpContext.FullTextListForm;
            this.Text = "Citavi";
            this.paddingPanel.ResumeLayout(false);
            this.mainPanel.ResumeLayout(false);
            this.mainPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fullTextExtractionDisplayCollectionBindingSource)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
