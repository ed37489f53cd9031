using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
    partial class PeriodicalListOutputOptionsDialog
    {

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.contentPanel = new System.Windows.Forms.Panel();
            this.includeUserAbbreviation1CheckBox = new ZenlaNia.Controls.CheckBox();
            this.includeUserAbbreviation2CheckBox = new ZenlaNia.Controls.CheckBox();
            this.includeFieldsLabel = new ZenlaNia.Controls.Label();
            this.includeNotesCheckBox = new ZenlaNia.Controls.CheckBox();
            this.includeReferencesCheckBox = new ZenlaNia.Controls.CheckBox();
            this.allItemsRadioButton = new ZenlaNia.Controls.RadioButton();
            this.selectedItemsRadioButton = new ZenlaNia.Controls.RadioButton();
            this.includeItemsLabel = new ZenlaNia.Controls.Label();
            this.okButton = new ZenlaNia.Controls.Button();
            this.cancelledButton = new ZenlaNia.Controls.Button();
            this.mainProgressBar = new System.Windows.Forms.ProgressBar();
            this.contentPanel.SuspendLayout();
            this.SuspendLayout();
            //
            // contentPanel
            //
            this.contentPanel.Controls.Add(this.includeUserAbbreviation1CheckBox);
            this.contentPanel.Controls.Add(this.includeUserAbbreviation2CheckBox);
            this.contentPanel.Controls.Add(this.includeFieldsLabel);
            this.contentPanel.Controls.Add(this.includeNotesCheckBox);
            this.contentPanel.Controls.Add(this.includeReferencesCheckBox);
            this.contentPanel.Controls.Add(this.allItemsRadioButton);
            this.contentPanel.Controls.Add(this.selectedItemsRadioButton);
            this.contentPanel.Controls.Add(this.includeItemsLabel);
            this.contentPanel.Controls.Add(this.okButton);
            this.contentPanel.Controls.Add(this.cancelledButton);
            this.contentPanel.Controls.Add(this.mainProgressBar);
            this.contentPanel.Cursor = System.Windows.Forms.Cursors.Default;
            this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPanel.Location = new System.Drawing.Point(20, 20);
            this.contentPanel.Margin = new System.Windows.Forms.Padding(0);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Size = new System.Drawing.Size(336, 251);
            this.contentPanel.TabIndex = 0;
            //
            // includeUserAbbreviation1CheckBox
            //
            this.includeUserAbbreviation1CheckBox.AutoSize = true;
            this.includeUserAbbreviation1CheckBox.Checked = true;
            this.includeUserAbbreviation1CheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.includeUserAbbreviation1CheckBox.Location = new System.Drawing.Point(0, 131);
            this.includeUserAbbreviation1CheckBox.Name = "includeUserAbbreviation1CheckBox";
            this.includeUserAbbreviation1CheckBox.Size = new System.Drawing.Size(123, 19);
            this.includeUserAbbreviation1CheckBox.TabIndex = 6;
            this.includeUserAbbreviation1CheckBox.Text = "UserAbbreviation1";
            //
            // includeUserAbbreviation2CheckBox
            //
            this.includeUserAbbreviation2CheckBox.AutoSize = true;
            this.includeUserAbbreviation2CheckBox.Checked = true;
            this.includeUserAbbreviation2CheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.includeUserAbbreviation2CheckBox.Location = new System.Drawing.Point(0, 151);
            this.includeUserAbbreviation2CheckBox.Name = "includeUserAbbreviation2CheckBox";
            this.includeUserAbbreviation2CheckBox.Size = new System.Drawing.Size(123, 19);
            this.includeUserAbbreviation2CheckBox.TabIndex = 7;
            this.includeUserAbbreviation2CheckBox.Text = "UserAbbreviation2";
            //
            // includeFieldsLabel
            //
            this.includeFieldsLabel.Location = new System.Drawing.Point(0, 100);
            this.includeFieldsLabel.Name = "includeFieldsLabel";
            this.includeFieldsLabel.Size = new System.Drawing.Size(295, 21);
            this.includeFieldsLabel.Style = ZenlaNia.Controls.LabelStyle.GroupTitle;
            this.includeFieldsLabel.TabIndex = 4;
            this.includeFieldsLabel.Text = "Welche Felder möchten Sie einschließen?";
            //
            // includeNotesCheckBox
            //
            this.includeNotesCheckBox.AutoSize = true;
            this.includeNotesCheckBox.Checked = true;
            this.includeNotesCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.includeNotesCheckBox.Location = new System.Drawing.Point(0, 171);
            this.includeNotesCheckBox.Name = "includeNotesCheckBox";
            this.includeNotesCheckBox.Size = new System.Drawing.Size(57, 19);
            this.includeNotesCheckBox.TabIndex = 8;
            this.includeNotesCheckBox.Text = "Notes";
            //
            // includeReferencesCheckBox
            //
            this.includeReferencesCheckBox.AutoSize = true;
            this.includeReferencesCheckBox.Checked = true;
            this.includeReferencesCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.includeReferencesCheckBox.Location = new System.Drawing.Point(0, 191);
            this.includeReferencesCheckBox.Name = "includeReferencesCheckBox";
            this.includeReferencesCheckBox.Size = new System.Drawing.Size(83, 19);
            this.includeReferencesCheckBox.TabIndex = 9;
            this.includeReferencesCheckBox.Text = "References";
            //
            // allItemsRadioButton
            //
            this.allItemsRadioButton.AutoSize = true;
            this.allItemsRadioButton.Location = new System.Drawing.Point(0, 50);
            this.allItemsRadioButton.Name = "allItemsRadioButton";
            this.allItemsRadioButton.Size = new System.Drawing.Size(117, 19);
            this.allItemsRadioButton.TabIndex = 3;
            this.allItemsRadioButton.TabStop = true;
            this.allItemsRadioButton.Text = "Die gesamte Liste";
            //
            // selectedItemsRadioButton
            //
            this.selectedItemsRadioButton.AutoSize = true;
            this.selectedItemsRadioButton.Location = new System.Drawing.Point(0, 31);
            this.selectedItemsRadioButton.Name = "selectedItemsRadioButton";
            this.selectedItemsRadioButton.Size = new System.Drawing.Size(154, 19);
            this.selectedItemsRadioButton.TabIndex = 2;
            this.selectedItemsRadioButton.TabStop = true;
            this.selectedItemsRadioButton.Text = "Die markierten Elemente";
            //
            // includeItemsLabel
            //
            this.includeItemsLabel.Location = new System.Drawing.Point(0, 0);
            this.includeItemsLabel.Name = "includeItemsLabel";
            this.includeItemsLabel.Size = new System.Drawing.Size(297, 21);
            this.includeItemsLabel.Style = ZenlaNia.Controls.LabelStyle.GroupTitle;
            this.includeItemsLabel.TabIndex = 0;
            this.includeItemsLabel.Text = "Welche Elemente möchten Sie ausgeben?";
            //
            // okButton
            //
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(160, 228);
            this.okButton.Margin = new System.Windows.Forms.Padding(0);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(85, 23);
            this.okButton.TabIndex = 10;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            //
            // cancelledButton
            //
            this.cancelledButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelledButton.Location = new System.Drawing.Point(251, 228);
            this.cancelledButton.Name = "cancelledButton";
            this.cancelledButton.Size = new System.Drawing.Size(85, 23);
            this.cancelledButton.TabIndex = 11;
            this.cancelledButton.Text = "Cancel";
            //
            // mainProgressBar
            //
            this.mainProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) |
            System.Windows.Forms.AnchorStyles.Right)));
        this.mainProgressBar.Location = new System.Drawing.Point(0, 231);
        this.mainProgressBar.Margin = new System.Windows.Forms.Padding(0, 20, 20, 0);
        this.mainProgressBar.Name = "mainProgressBar";
        this.mainProgressBar.Size = new System.Drawing.Size(140, 15);
        this.mainProgressBar.TabIndex = 4;
        this.mainProgressBar.Visible = false;
        //
        // PeriodicalListOutputOptionsDialog
        //
        this.AcceptButton = this.okButton;
        this.CancelButton = this.cancelledButton;
        this.ClientSize = new System.Drawing.Size(376, 281);
        this.Controls.Add(this.contentPanel);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "PeriodicalListOutputOptionsDialog";
        this.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Optionen für die Ausgabe";
        this.contentPanel.ResumeLayout(false);
        this.contentPanel.PerformLayout();
        this.ResumeLayout(false);
        }

        #endregion

        #region Controls
        private System.Windows.Forms.Panel contentPanel;
        private ZenlaNia.Controls.Button okButton;
        private ZenlaNia.Controls.Button cancelledButton;
        private ZenlaNia.Controls.RadioButton selectedItemsRadioButton;
        private ZenlaNia.Controls.CheckBox includeReferencesCheckBox;
        private ZenlaNia.Controls.CheckBox includeNotesCheckBox;
        private ZenlaNia.Controls.CheckBox includeUserAbbreviation2CheckBox;
        private CheckBox includeUserAbbreviation1CheckBox;
        private RadioButton allItemsRadioButton;
        private System.Windows.Forms.ProgressBar mainProgressBar;
        private Label includeItemsLabel;
        private Label includeFieldsLabel;
        #endregion
    }
}
