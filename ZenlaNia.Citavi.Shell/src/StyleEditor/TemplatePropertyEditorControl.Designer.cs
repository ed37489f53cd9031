namespace ZenlaNia.Citavi.Shell.StyleEditor
{
    partial class TemplatePropertyEditorControl
    {
        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.notesEditor = new ZenlaNia.Controls.TextEditor();
            this.notesLabel = new ZenlaNia.Controls.Label();
            this.nameEditor = new ZenlaNia.Controls.TextEditor();
            this.nameLabel = new ZenlaNia.Controls.Label();
            this.conditionButton = new ZenlaNia.Controls.Button();
            this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.ambiguityResolvingPanel = new System.Windows.Forms.Panel();
            this.neverUseThisForAmbiguityResolvingCheckBox = new ZenlaNia.Controls.CheckBox();
            this.alwaysUseThisForAmbiguityResolvingCheckBox = new ZenlaNia.Controls.CheckBox();
            this.namePanel = new System.Windows.Forms.Panel();
            this.mainTableLayoutPanel.SuspendLayout();
            this.ambiguityResolvingPanel.SuspendLayout();
            this.namePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // notesEditor
            // 
            this.notesEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.notesEditor.Location = new System.Drawing.Point(183, 20);
            this.notesEditor.MaxLength = 2000;
            this.notesEditor.Multiline = true;
            this.notesEditor.Name = "notesEditor";
            this.notesEditor.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.notesEditor.Size = new System.Drawing.Size(478, 80);
            this.notesEditor.TabIndex = 3;
            this.notesEditor.UserInputChanged += new System.EventHandler(this.notesEditor_UserInputChanged);
            this.notesEditor.Validated += new System.EventHandler(this.notesEditor_Validated);
            // 
            // notesLabel
            // 
            this.notesLabel.AutoSize = false;
            this.notesLabel.Location = new System.Drawing.Point(0, 23);
            this.notesLabel.Name = "notesLabel";
            this.notesLabel.Size = new System.Drawing.Size(180, 17);
            this.notesLabel.TabIndex = 2;
            this.notesLabel.Text = "Notiz:";
            // 
            // nameEditor
            // 
            this.nameEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.nameEditor.Location = new System.Drawing.Point(183, 0);
            this.nameEditor.MaxLength = 100;
            this.nameEditor.Name = "nameEditor";
            this.nameEditor.Size = new System.Drawing.Size(478, 21);
            this.nameEditor.TabIndex = 1;
            this.nameEditor.UserInputChanged += new System.EventHandler(this.nameEditor_UserInputChanged);
            this.nameEditor.Validated += new System.EventHandler(this.nameEditor_Validated);
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = false;
            this.nameLabel.Location = new System.Drawing.Point(0, 2);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(180, 17);
            this.nameLabel.TabIndex = 0;
            this.nameLabel.Text = "Name:";
            // 
            // conditionButton
            // 
            this.conditionButton.Location = new System.Drawing.Point(0, 0);
            this.conditionButton.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.conditionButton.Name = "conditionButton";
            this.conditionButton.Size = new System.Drawing.Size(260, 23);
            this.conditionButton.TabIndex = 4;
            this.conditionButton.Text = "Bedingung ...";
            this.conditionButton.Click += new System.EventHandler(this.conditionButton_Click);
            // 
            // mainTableLayoutPanel
            // 
            this.mainTableLayoutPanel.AutoSize = true;
            this.mainTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mainTableLayoutPanel.BackColor = System.Drawing.Color.Transparent;
            this.mainTableLayoutPanel.ColumnCount = 1;
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.mainTableLayoutPanel.Controls.Add(this.ambiguityResolvingPanel, 0, 2);
            this.mainTableLayoutPanel.Controls.Add(this.namePanel, 0, 1);
            this.mainTableLayoutPanel.Controls.Add(this.conditionButton, 0, 0);
            this.mainTableLayoutPanel.Location = new System.Drawing.Point(10, 10);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            this.mainTableLayoutPanel.RowCount = 3;
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.mainTableLayoutPanel.Size = new System.Drawing.Size(690, 218);
            this.mainTableLayoutPanel.TabIndex = 6;
            // 
            // ambiguityResolvingPanel
            // 
            this.ambiguityResolvingPanel.Controls.Add(this.neverUseThisForAmbiguityResolvingCheckBox);
            this.ambiguityResolvingPanel.Controls.Add(this.alwaysUseThisForAmbiguityResolvingCheckBox);
            this.ambiguityResolvingPanel.Location = new System.Drawing.Point(10, 162);
            this.ambiguityResolvingPanel.Margin = new System.Windows.Forms.Padding(10);
            this.ambiguityResolvingPanel.Name = "ambiguityResolvingPanel";
            this.ambiguityResolvingPanel.Size = new System.Drawing.Size(670, 46);
            this.ambiguityResolvingPanel.TabIndex = 7;
            // 
            // neverUseThisForAmbiguityResolvingCheckBox
            // 
            this.neverUseThisForAmbiguityResolvingCheckBox.AutoSize = true;
            this.neverUseThisForAmbiguityResolvingCheckBox.Location = new System.Drawing.Point(0, 26);
            this.neverUseThisForAmbiguityResolvingCheckBox.Name = "neverUseThisForAmbiguityResolvingCheckBox";
            this.neverUseThisForAmbiguityResolvingCheckBox.Size = new System.Drawing.Size(475, 17);
            this.neverUseThisForAmbiguityResolvingCheckBox.TabIndex = 1;
            this.neverUseThisForAmbiguityResolvingCheckBox.Text = "alle Zitationen, die nach diesem Template ausgegeben werden, nicht auf Mehrdeutigkeit prüfen";
            this.neverUseThisForAmbiguityResolvingCheckBox.UseVisualStyleBackColor = true;
            this.neverUseThisForAmbiguityResolvingCheckBox.CheckedChanged += new System.EventHandler(this.neverUseThisForAmbiguityResolving_CheckedChanged);
            // 
            // alwaysUseThisForAmbiguityResolvingCheckBox
            // 
            this.alwaysUseThisForAmbiguityResolvingCheckBox.AutoSize = true;
            this.alwaysUseThisForAmbiguityResolvingCheckBox.Location = new System.Drawing.Point(0, 0);
            this.alwaysUseThisForAmbiguityResolvingCheckBox.Name = "alwaysUseThisForAmbiguityResolvingCheckBox";
            this.alwaysUseThisForAmbiguityResolvingCheckBox.Size = new System.Drawing.Size(546, 17);
            this.alwaysUseThisForAmbiguityResolvingCheckBox.TabIndex = 0;
            this.alwaysUseThisForAmbiguityResolvingCheckBox.Text = "alle Zitationen dieses Dokumententyps und Regelsets (auch) nach diesem Template auf Mehrdeutigkeit prüfen";
            this.alwaysUseThisForAmbiguityResolvingCheckBox.UseVisualStyleBackColor = true;
            this.alwaysUseThisForAmbiguityResolvingCheckBox.CheckedChanged += new System.EventHandler(this.alwaysUseThisForAmbiguityResolving_CheckedChanged);
            // 
            // namePanel
            // 
            this.namePanel.Controls.Add(this.notesEditor);
            this.namePanel.Controls.Add(this.nameLabel);
            this.namePanel.Controls.Add(this.notesLabel);
            this.namePanel.Controls.Add(this.nameEditor);
            this.namePanel.Location = new System.Drawing.Point(10, 38);
            this.namePanel.Margin = new System.Windows.Forms.Padding(10);
            this.namePanel.Name = "namePanel";
            this.namePanel.Size = new System.Drawing.Size(670, 104);
            this.namePanel.TabIndex = 7;
            // 
            // TemplatePropertyEditorControl
            // 
            this.AutoScroll = true;
            this.AutoScrollMargin = new System.Drawing.Size(10, 10);
            this.Controls.Add(this.mainTableLayoutPanel);
            this.Name = "TemplatePropertyEditorControl";
            this.Size = new System.Drawing.Size(762, 692);
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.ambiguityResolvingPanel.ResumeLayout(false);
            this.ambiguityResolvingPanel.PerformLayout();
            this.namePanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private ZenlaNia.Controls.TextEditor notesEditor;
        private ZenlaNia.Controls.Label notesLabel;
        private ZenlaNia.Controls.TextEditor nameEditor;
        private ZenlaNia.Controls.Label nameLabel;
        private ZenlaNia.Controls.Button conditionButton;
        private System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel;
        private System.Windows.Forms.Panel namePanel;
        private System.Windows.Forms.Panel ambiguityResolvingPanel;
        private ZenlaNia.Controls.CheckBox alwaysUseThisForAmbiguityResolvingCheckBox;
        private ZenlaNia.Controls.CheckBox neverUseThisForAmbiguityResolvingCheckBox;
    }
}
