namespace ZenlaNia.Citavi.Shell
{
    partial class CitaviMessageBox2
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CitaviMessageBox2));
            Infragistics.Win.UltraWinTree.Override ultraTreeOverride = new Infragistics.Win.UltraWinTree.Override();
            Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            mainTree = new ZenlaNia.Controls.CheckBoxTreeView();
            iconPictureBox = new System.Windows.Forms.PictureBox();
            okButton = new ZenlaNia.Controls.Button();
            cancelledButton = new ZenlaNia.Controls.Button();
            dontShowMessageAgainCheckBox = new ZenlaNia.Controls.CheckBox();
            descriptionLabel = new ZenlaNia.Controls.FormattedLinkLabel();
            bottomPanel = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)mainTree).BeginInit();
            ((System.ComponentModel.ISupportInitialize)iconPictureBox).BeginInit();
            bottomPanel.SuspendLayout();
            SuspendLayout();
            // 
            // mainTree
            // 
            mainTree.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            appearance2.BackColor = System.Drawing.Color.Transparent;
            mainTree.Appearance = appearance2;
            mainTree.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            mainTree.ExpansionIndicatorImageCollapsed = Properties.Resources.TriangleClosed;
            mainTree.ExpansionIndicatorImageCollapsedHotTracked = Properties.Resources.TriangleClosedHover;
            mainTree.ExpansionIndicatorImageExpanded = Properties.Resources.TriangleOpen;
            mainTree.ExpansionIndicatorImageExpandedHotTracked = Properties.Resources.TriangleOpenHover;
            mainTree.ExpansionIndicatorSize = new System.Drawing.Size(16, 16);
            mainTree.Location = new System.Drawing.Point(72, 78);
            mainTree.Margin = new System.Windows.Forms.Padding(0, 20, 0, 20);
            mainTree.Name = "mainTree";
            ultraTreeOverride.MaxLabelWidth = 450;
            ultraTreeOverride.Multiline = Infragistics.Win.DefaultableBoolean.True;
            ultraTreeOverride.NodeSpacingAfter = 10;
            ultraTreeOverride.NodeStyle = Infragistics.Win.UltraWinTree.NodeStyle.OptionButton;
            ultraTreeOverride.ReserveImageSpace = Infragistics.Win.DefaultableBoolean.True;
            mainTree.Override = ultraTreeOverride;
            mainTree.Scrollable = Infragistics.Win.UltraWinTree.Scrollbar.ShowIfNeeded;
            mainTree.Size = new System.Drawing.Size(466, 0);
            mainTree.TabIndex = 1;
            mainTree.AfterSelect += mainTree_AfterSelect;
            mainTree.MouseDoubleClick += mainTree_MouseDoubleClick;
            // 
            // iconPictureBox
            // 
            iconPictureBox.Location = new System.Drawing.Point(20, 20);
            iconPictureBox.Margin = new System.Windows.Forms.Padding(0, 0, 20, 0);
            iconPictureBox.Name = "iconPictureBox";
            iconPictureBox.Size = new System.Drawing.Size(32, 32);
            iconPictureBox.TabIndex = 2;
            iconPictureBox.TabStop = false;
            // 
            // okButton
            // 
            okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            okButton.Location = new System.Drawing.Point(342, 9);
            okButton.Margin = new System.Windows.Forms.Padding(0);
            okButton.Name = "okButton";
            okButton.Size = new System.Drawing.Size(85, 23);
            okButton.TabIndex = 3;
            okButton.Text = "OK";
            // 
            // cancelledButton
            // 
            cancelledButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            cancelledButton.Location = new System.Drawing.Point(433, 9);
            cancelledButton.Name = "cancelledButton";
            cancelledButton.Size = new System.Drawing.Size(85, 23);
            cancelledButton.TabIndex = 4;
            cancelledButton.Text = "Cancel";
            // 
            // dontShowMessageAgainCheckBox
            // 
            dontShowMessageAgainCheckBox.AutoSize = true;
            dontShowMessageAgainCheckBox.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            dontShowMessageAgainCheckBox.Location = new System.Drawing.Point(0, 13);
            dontShowMessageAgainCheckBox.Margin = new System.Windows.Forms.Padding(0);
            dontShowMessageAgainCheckBox.Name = "dontShowMessageAgainCheckBox";
            dontShowMessageAgainCheckBox.Size = new System.Drawing.Size(216, 19);
            dontShowMessageAgainCheckBox.TabIndex = 2;
            dontShowMessageAgainCheckBox.Text = "Diese Meldung nicht mehr anzeigen";
            dontShowMessageAgainCheckBox.Visible = false;
            // 
            // descriptionLabel
            // 
            appearance.FontData.UnderlineAsString = "True";
            descriptionLabel.ActiveLinkAppearance = appearance;
            descriptionLabel.AutoSize = true;
            appearance4.FontData.UnderlineAsString = "True";
            descriptionLabel.HotTrackLinkAppearance = appearance4;
            appearance5.FontData.UnderlineAsString = "False";
            appearance5.ForeColor = System.Drawing.Color.FromArgb(0, 102, 204);
            descriptionLabel.LinkAppearance = appearance5;
            descriptionLabel.Location = new System.Drawing.Point(72, 20);
            descriptionLabel.MaximumSize = new System.Drawing.Size(472, 0);
            descriptionLabel.MinimumSize = new System.Drawing.Size(472, 0);
            descriptionLabel.Name = "descriptionLabel";
            descriptionLabel.Size = new System.Drawing.Size(472, 1);
            descriptionLabel.TabIndex = 5;
            descriptionLabel.TabStop = true;
            descriptionLabel.Value = "";
            appearance6.ForeColor = System.Drawing.Color.FromArgb(0, 102, 204);
            descriptionLabel.VisitedLinkAppearance = appearance6;
            // 
            // bottomPanel
            // 
            bottomPanel.Controls.Add(dontShowMessageAgainCheckBox);
            bottomPanel.Controls.Add(cancelledButton);
            bottomPanel.Controls.Add(okButton);
            bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            bottomPanel.Location = new System.Drawing.Point(20, 94);
            bottomPanel.Margin = new System.Windows.Forms.Padding(0);
            bottomPanel.Name = "bottomPanel";
            bottomPanel.Size = new System.Drawing.Size(518, 32);
            bottomPanel.TabIndex = 6;
            // 
            // CitaviMessageBox2
            // 
            AcceptButton = okButton;
            AutoSize = true;
            CancelButton = cancelledButton;
            ClientSize = new System.Drawing.Size(558, 136);
            ControlBox = false;
            Controls.Add(bottomPanel);
            Controls.Add(descriptionLabel);
            Controls.Add(iconPictureBox);
            Controls.Add(mainTree);
            DoubleBuffered = true;
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "CitaviMessageBox2";
            Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "CitaviMessageBox";
            ((System.ComponentModel.ISupportInitialize)mainTree).EndInit();
            ((System.ComponentModel.ISupportInitialize)iconPictureBox).EndInit();
            bottomPanel.ResumeLayout(false);
            bottomPanel.PerformLayout();
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion

        private ZenlaNia.Controls.CheckBoxTreeView mainTree;
        private ZenlaNia.Controls.Button okButton;
        private System.Windows.Forms.PictureBox iconPictureBox;
        private ZenlaNia.Controls.Button cancelledButton;
        private ZenlaNia.Controls.CheckBox dontShowMessageAgainCheckBox;
        private ZenlaNia.Controls.FormattedLinkLabel descriptionLabel;
        private System.Windows.Forms.Panel bottomPanel;
    }
}
