namespace ZenlaNia.Citavi.Shell {
    
    
    /// <summary>
    /// Represents the <see cref="CreateBibliographyOptionsDialog" />.
    /// </summary>
    public partial class CreateBibliographyOptionsDialog : ZenlaNia.Citavi.Shell.ProjectShellForm {
        
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #region Windows Form Designer generated code
        
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Windows Forms Designer", "2010")]
        private void InitializeComponent() {
            this.contentPanel = new System.Windows.Forms.Panel();
            this.printNumberOfReferencesCheckBox = new ZenlaNia.Controls.CheckBox();
            this.sortOptionEditor = new ZenlaNia.Controls.TextEditor();
            this.printFieldNamesCheckBox = new ZenlaNia.Controls.CheckBox();
            this.groupByRowInformationLabel = new ZenlaNia.Controls.Label();
            this.sortOptionLabel = new ZenlaNia.Controls.Label();
            this.okButton = new ZenlaNia.Controls.Button();
            this.contentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.printNumberOfReferencesCheckBox);
            this.contentPanel.Controls.Add(this.sortOptionEditor);
            this.contentPanel.Controls.Add(this.printFieldNamesCheckBox);
            this.contentPanel.Controls.Add(this.groupByRowInformationLabel);
            this.contentPanel.Controls.Add(this.sortOptionLabel);
            this.contentPanel.Controls.Add(this.okButton);
            this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPanel.Location = new System.Drawing.Point(20, 20);
            this.contentPanel.Margin = new System.Windows.Forms.Padding(0);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Padding = new System.Windows.Forms.Padding(10);
            this.contentPanel.Size = new System.Drawing.Size(385, 199);
            this.contentPanel.TabIndex = 0;
            // 
            // printNumberOfReferencesCheckBox
            // 
            this.printNumberOfReferencesCheckBox.AutoSize = true;
            this.printNumberOfReferencesCheckBox.Location = new System.Drawing.Point(0, 54);
            this.printNumberOfReferencesCheckBox.Name = "printNumberOfReferencesCheckBox";
            this.printNumberOfReferencesCheckBox.Size = new System.Drawing.Size(371, 19);
            this.printNumberOfReferencesCheckBox.TabIndex = 2;
            this.printNumberOfReferencesCheckBox.Text = "Anzahl der Titel einschließen (z.B. \"Zeitschriftenaufsatz (23 Titel)\")";
            // 
            // sortOptionEditor
            // 
            this.sortOptionEditor.AllowCut = false;
            this.sortOptionEditor.AllowPaste = false;
            this.sortOptionEditor.AllowUndo = false;
            this.sortOptionEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.sortOptionEditor.DropDownAutoWidth = false;
            this.sortOptionEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
            this.sortOptionEditor.Location = new System.Drawing.Point(0, 135);
            this.sortOptionEditor.Margin = new System.Windows.Forms.Padding(0, 0, 0, 20);
            this.sortOptionEditor.Name = "sortOptionEditor";
            this.sortOptionEditor.ReadOnly = true;
            this.sortOptionEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.One;
            this.sortOptionEditor.Size = new System.Drawing.Size(270, 21);
            this.sortOptionEditor.TabIndex = 4;
            // 
            // printFieldNamesCheckBox
            // 
            this.printFieldNamesCheckBox.AutoSize = true;
            this.printFieldNamesCheckBox.Location = new System.Drawing.Point(0, 35);
            this.printFieldNamesCheckBox.Margin = new System.Windows.Forms.Padding(0);
            this.printFieldNamesCheckBox.Name = "printFieldNamesCheckBox";
            this.printFieldNamesCheckBox.Size = new System.Drawing.Size(391, 19);
            this.printFieldNamesCheckBox.TabIndex = 1;
            this.printFieldNamesCheckBox.Text = "Feldnamen einschließen (z.B. \"Dokumententyp: Zeitschriftenaufsatz\")";
            // 
            // groupByRowInformationLabel
            // 
            this.groupByRowInformationLabel.Location = new System.Drawing.Point(0, 0);
            this.groupByRowInformationLabel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 14);
            this.groupByRowInformationLabel.Name = "groupByRowInformationLabel";
            this.groupByRowInformationLabel.Size = new System.Drawing.Size(274, 21);
            this.groupByRowInformationLabel.Style = ZenlaNia.Controls.LabelStyle.Header;
            this.groupByRowInformationLabel.TabIndex = 0;
            this.groupByRowInformationLabel.Text = "Darstellung der Gruppenüberschriften";
            // 
            // sortOptionLabel
            // 
            this.sortOptionLabel.Location = new System.Drawing.Point(0, 100);
            this.sortOptionLabel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 14);
            this.sortOptionLabel.Name = "sortOptionLabel";
            this.sortOptionLabel.Size = new System.Drawing.Size(84, 21);
            this.sortOptionLabel.Style = ZenlaNia.Controls.LabelStyle.Header;
            this.sortOptionLabel.TabIndex = 3;
            this.sortOptionLabel.Text = "Sortierung";
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(300, 176);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(85, 23);
            this.okButton.TabIndex = 5;
            this.okButton.Text = "OK";
            // 
            // CreateBibliographyOptionsDialog
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.okButton;
            this.ClientSize = new System.Drawing.Size(425, 229);
            this.Controls.Add(this.contentPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreateBibliographyOptionsDialog";
            this.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Optionen für die Gliederung";
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            this.ResumeLayout(false);

        }
        
        #endregion
        
        private System.Windows.Forms.Panel contentPanel;
        
        private ZenlaNia.Controls.Button okButton;
        
        private ZenlaNia.Controls.CheckBox printNumberOfReferencesCheckBox;
        
        private ZenlaNia.Controls.CheckBox printFieldNamesCheckBox;
        
        private ZenlaNia.Controls.TextEditor sortOptionEditor;
        
        private ZenlaNia.Controls.Label sortOptionLabel;
        
        private ZenlaNia.Controls.Label groupByRowInformationLabel;
    }
}
