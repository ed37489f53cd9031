using ZenlaNia.Controls;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
    partial class EquivalentCharactersPairDialog
    {
        #region Vom Windows Form-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
			this.paddingPanel = new System.Windows.Forms.Panel();
			this.sourceEditor = new TextEditor();
			this.destinationEditor = new TextEditor();
			this.replacementLabel = new Label();
			this.findLabel = new Label();
			this.okButton = new Button();
			this.cancelledButton = new Button();
			this.paddingPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// paddingPanel
			// 
			this.paddingPanel.Controls.Add(this.sourceEditor);
			this.paddingPanel.Controls.Add(this.destinationEditor);
			this.paddingPanel.Controls.Add(this.replacementLabel);
			this.paddingPanel.Controls.Add(this.findLabel);
			this.paddingPanel.Controls.Add(this.okButton);
			this.paddingPanel.Controls.Add(this.cancelledButton);
			this.paddingPanel.Cursor = System.Windows.Forms.Cursors.Default;
			this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.paddingPanel.Location = new System.Drawing.Point(0, 0);
			this.paddingPanel.Name = "paddingPanel";
			this.paddingPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
			this.paddingPanel.Size = new System.Drawing.Size(325, 104);
			this.paddingPanel.TabIndex = 0;
			// 
			// sourceEditor
			// 
			this.sourceEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.sourceEditor.Location = new System.Drawing.Point(130, 40);
			this.sourceEditor.Margin = new System.Windows.Forms.Padding(0, 10, 10, 10);
			this.sourceEditor.Name = "sourceEditor";
			this.sourceEditor.Size = new System.Drawing.Size(176, 21);
			this.sourceEditor.TabIndex = 3;
			this.sourceEditor.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.editor_KeyPress);
			// 
			// destinationEditor
			// 
			this.destinationEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.destinationEditor.Location = new System.Drawing.Point(130, 20);
			this.destinationEditor.Margin = new System.Windows.Forms.Padding(0, 10, 10, 0);
			this.destinationEditor.Name = "destinationEditor";
			this.destinationEditor.Size = new System.Drawing.Size(176, 21);
			this.destinationEditor.TabIndex = 1;
			this.destinationEditor.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.editor_KeyPress);
			// 
			// replacementLabel
			// 
			this.replacementLabel.Location = new System.Drawing.Point(20, 45);
			this.replacementLabel.Name = "replacementLabel";
			this.replacementLabel.Size = new System.Drawing.Size(124, 16);
			this.replacementLabel.TabIndex = 2;
			this.replacementLabel.Text = "Findet auch:";
			// 
			// findLabel
			// 
			this.findLabel.Location = new System.Drawing.Point(20, 23);
			this.findLabel.Name = "findLabel";
			this.findLabel.Size = new System.Drawing.Size(124, 18);
			this.findLabel.TabIndex = 0;
			this.findLabel.Text = "Suchen nach:";
			// 
			// okButton
			// 
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okButton.Location = new System.Drawing.Point(130, 71);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(85, 23);
			this.okButton.TabIndex = 4;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelledButton
			// 
			this.cancelledButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelledButton.Location = new System.Drawing.Point(221, 71);
			this.cancelledButton.Name = "cancelledButton";
			this.cancelledButton.Size = new System.Drawing.Size(85, 23);
			this.cancelledButton.TabIndex = 5;
			this.cancelledButton.Text = "Cancel";
			// 
			// EquivalentCharactersPairDialog
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelledButton;
			this.ClientSize = new System.Drawing.Size(325, 104);
			this.Controls.Add(this.paddingPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EquivalentCharactersPairDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Zeichenäquivalenz";
			this.paddingPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.Panel paddingPanel;
		private Button okButton;
        private Button cancelledButton;
        private Label findLabel;
        private TextEditor sourceEditor;
        private TextEditor destinationEditor;
        private Label replacementLabel;

        #endregion
    }
}
