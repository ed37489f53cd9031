namespace ZenlaNia.Citavi.Shell
{
    partial class BackOfficeCitationStyleElementsDialog
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Designermethode - Inhalt der Methode mit dem Code-Editor nicht ändern.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BackOfficeCitationStyleElementsDialog));
            Infragistics.Win.UltraWinTree.Override appearance1 = new Infragistics.Win.UltraWinTree.Override();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            this.elementsTree = new ZenlaNia.Controls.Tree();
            this.closeButton = new ZenlaNia.Controls.Button();
            this.addButton = new ZenlaNia.Controls.Button();
            this.contentPanel = new System.Windows.Forms.Panel();
            this.line2Label = new System.Windows.Forms.Label();
            this.line1Label = new System.Windows.Forms.Label();
            this.titleLabel = new ZenlaNia.Controls.Label();
            this.languagePanel = new System.Windows.Forms.Panel();
            this.languageTextEditor = new ZenlaNia.Controls.TextEditor();
            this.languageLabel = new ZenlaNia.Controls.Label();
            this.descriptionPanel = new System.Windows.Forms.Panel();
            this.descriptionLinkLabel = new ZenlaNia.Controls.FormattedLinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.elementsTree)).BeginInit();
            this.contentPanel.SuspendLayout();
            this.languagePanel.SuspendLayout();
            this.descriptionPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // elementsTree
            // 
            this.elementsTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.elementsTree.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.elementsTree.DrawsFocusRect = Infragistics.Win.DefaultableBoolean.False;
            this.elementsTree.ExpansionIndicatorImageCollapsed = global::ZenlaNia.Citavi.Shell.Properties.Resources.TriangleClosed;
            this.elementsTree.ExpansionIndicatorImageCollapsedHotTracked = global::ZenlaNia.Citavi.Shell.Properties.Resources.TriangleClosedHover;
            this.elementsTree.ExpansionIndicatorImageExpanded = global::ZenlaNia.Citavi.Shell.Properties.Resources.TriangleOpen;
            this.elementsTree.ExpansionIndicatorImageExpandedHotTracked = global::ZenlaNia.Citavi.Shell.Properties.Resources.TriangleOpenHover;
            this.elementsTree.ExpansionIndicatorSize = new System.Drawing.Size(16, 16);
            this.elementsTree.FullRowSelect = true;
            this.elementsTree.HideSelection = false;
            this.elementsTree.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.elementsTree.Location = new System.Drawing.Point(23, 100);
            this.elementsTree.Name = "elementsTree";
            this.elementsTree.NodeConnectorColor = System.Drawing.SystemColors.ControlDark;
            appearance1.AllowCopy = Infragistics.Win.DefaultableBoolean.False;
            appearance1.AllowCut = Infragistics.Win.DefaultableBoolean.False;
            appearance1.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            appearance1.AllowPaste = Infragistics.Win.DefaultableBoolean.False;
            appearance1.CellClickAction = Infragistics.Win.UltraWinTree.CellClickAction.ActivateAndEdit;
            appearance2.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            appearance1.NodeAppearance = appearance2;
            appearance1.NodeStyle = Infragistics.Win.UltraWinTree.NodeStyle.CheckBox;
            appearance1.ReserveImageSpace = Infragistics.Win.DefaultableBoolean.True;
            appearance1.SelectionType = Infragistics.Win.UltraWinTree.SelectType.Single;
            appearance1.Sort = Infragistics.Win.UltraWinTree.SortType.Ascending;
            this.elementsTree.Override = appearance1;
            this.elementsTree.Scrollable = Infragistics.Win.UltraWinTree.Scrollbar.Both;
            this.elementsTree.ScrollBounds = Infragistics.Win.UltraWinTree.ScrollBounds.ScrollToFill;
            this.elementsTree.ShowLines = false;
            this.elementsTree.ShowRootLines = false;
            this.elementsTree.Size = new System.Drawing.Size(404, 298);
            this.elementsTree.TabIndex = 4;
            this.elementsTree.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.elementsTree_AfterSelect);
            // 
            // closeButton
            // 
            this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeButton.Location = new System.Drawing.Point(571, 408);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(100, 23);
            this.closeButton.TabIndex = 6;
            this.closeButton.Text = "Schließen";
            // 
            // addButton
            // 
            this.addButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.addButton.Location = new System.Drawing.Point(465, 408);
            this.addButton.Name = "addButton";
            this.addButton.Size = new System.Drawing.Size(100, 23);
            this.addButton.TabIndex = 5;
            this.addButton.Text = "Hinzufügen";
            this.addButton.Click += new System.EventHandler(this.addButton_Click);
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.line2Label);
            this.contentPanel.Controls.Add(this.line1Label);
            this.contentPanel.Controls.Add(this.titleLabel);
            this.contentPanel.Controls.Add(this.languagePanel);
            this.contentPanel.Controls.Add(this.descriptionPanel);
            this.contentPanel.Controls.Add(this.addButton);
            this.contentPanel.Controls.Add(this.closeButton);
            this.contentPanel.Controls.Add(this.elementsTree);
            this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPanel.Location = new System.Drawing.Point(0, 0);
            this.contentPanel.Margin = new System.Windows.Forms.Padding(0);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Padding = new System.Windows.Forms.Padding(20, 20, 10, 10);
            this.contentPanel.Size = new System.Drawing.Size(684, 441);
            this.contentPanel.TabIndex = 0;
            // 
            // line2Label
            // 
            this.line2Label.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.line2Label.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.line2Label.Location = new System.Drawing.Point(433, 87);
            this.line2Label.Name = "line2Label";
            this.line2Label.Size = new System.Drawing.Size(238, 1);
            this.line2Label.TabIndex = 12;
            // 
            // line1Label
            // 
            this.line1Label.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.line1Label.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.line1Label.Location = new System.Drawing.Point(20, 87);
            this.line1Label.Name = "line1Label";
            this.line1Label.Size = new System.Drawing.Size(408, 1);
            this.line1Label.TabIndex = 11;
            // 
            // titleLabel
            // 
            this.titleLabel.Location = new System.Drawing.Point(20, 20);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(291, 21);
            this.titleLabel.Style = ZenlaNia.Controls.LabelStyle.Header1;
            this.titleLabel.TabIndex = 10;
            this.titleLabel.Text = "Gruppierungsdefinitionen herunterladen";
            // 
            // languagePanel
            // 
            this.languagePanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.languagePanel.Controls.Add(this.languageTextEditor);
            this.languagePanel.Controls.Add(this.languageLabel);
            this.languagePanel.Location = new System.Drawing.Point(20, 55);
            this.languagePanel.Name = "languagePanel";
            this.languagePanel.Size = new System.Drawing.Size(409, 30);
            this.languagePanel.TabIndex = 9;
            // 
            // languageTextEditor
            // 
            this.languageTextEditor.AllowCut = false;
            this.languageTextEditor.AllowPaste = false;
            this.languageTextEditor.AllowUndo = false;
            this.languageTextEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.languageTextEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.ListOnly;
            this.languageTextEditor.Location = new System.Drawing.Point(195, 0);
            this.languageTextEditor.Name = "languageTextEditor";
            this.languageTextEditor.ReadOnly = true;
            this.languageTextEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.List;
            this.languageTextEditor.Size = new System.Drawing.Size(212, 21);
            this.languageTextEditor.TabIndex = 1;
            this.languageTextEditor.TextChanged += new System.EventHandler(this.languageTextEditor_TextChanged);
            // 
            // languageLabel
            // 
            this.languageLabel.AutoSize = false;
            this.languageLabel.Location = new System.Drawing.Point(2, 2);
            this.languageLabel.Name = "languageLabel";
            this.languageLabel.Size = new System.Drawing.Size(189, 17);
            this.languageLabel.TabIndex = 0;
            this.languageLabel.Text = "Sprache:";
            // 
            // descriptionPanel
            // 
            this.descriptionPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.descriptionPanel.Controls.Add(this.descriptionLinkLabel);
            this.descriptionPanel.Location = new System.Drawing.Point(436, 100);
            this.descriptionPanel.Name = "descriptionPanel";
            this.descriptionPanel.Size = new System.Drawing.Size(238, 298);
            this.descriptionPanel.TabIndex = 8;
            // 
            // descriptionLinkLabel
            // 
            appearance4.FontData.UnderlineAsString = "True";
            this.descriptionLinkLabel.ActiveLinkAppearance = appearance4;
            this.descriptionLinkLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            appearance5.FontData.UnderlineAsString = "True";
            this.descriptionLinkLabel.HotTrackLinkAppearance = appearance5;
            appearance6.FontData.UnderlineAsString = "False";
            appearance6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.descriptionLinkLabel.LinkAppearance = appearance6;
            this.descriptionLinkLabel.Location = new System.Drawing.Point(0, 0);
            this.descriptionLinkLabel.MaximumSize = new System.Drawing.Size(238, 5000);
            this.descriptionLinkLabel.Name = "descriptionLinkLabel";
            this.descriptionLinkLabel.ScrollBarDisplayStyle = Infragistics.Win.UltraWinScrollBar.ScrollBarDisplayStyle.RequiredOnly;
            this.descriptionLinkLabel.Size = new System.Drawing.Size(238, 298);
            this.descriptionLinkLabel.TabIndex = 7;
            this.descriptionLinkLabel.TabStop = true;
            this.descriptionLinkLabel.Value = "";
            appearance3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.descriptionLinkLabel.VisitedLinkAppearance = appearance3;
            // 
            // BackOfficeCitationStyleElementsDialog
            // 
            this.CancelButton = this.closeButton;
            this.ClientSize = new System.Drawing.Size(684, 441);
            this.Controls.Add(this.contentPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(700, 480);
            this.Name = "BackOfficeCitationStyleElementsDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Vorlagen-Bedingungen vom Citavi-Server";
            ((System.ComponentModel.ISupportInitialize)(this.elementsTree)).EndInit();
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            this.languagePanel.ResumeLayout(false);
            this.descriptionPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel contentPanel;
        private ZenlaNia.Controls.Tree elementsTree;
        private ZenlaNia.Controls.Button closeButton;
        private ZenlaNia.Controls.Button addButton;
        private ZenlaNia.Controls.FormattedLinkLabel descriptionLinkLabel;
        private System.Windows.Forms.Panel descriptionPanel;
        private System.Windows.Forms.Panel languagePanel;
        private ZenlaNia.Controls.TextEditor languageTextEditor;
        private ZenlaNia.Controls.Label languageLabel;
        private ZenlaNia.Controls.Label titleLabel;
        private System.Windows.Forms.Label line2Label;
        private System.Windows.Forms.Label line1Label;
    }
}
