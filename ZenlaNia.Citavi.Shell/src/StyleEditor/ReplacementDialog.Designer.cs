using System.CodeDom.Compiler;
using ZenlaNia.Resources;
using System.Windows.Forms;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
	partial class ReplacementDialog
	{
		#region InitializeComponent

		[GeneratedCode("Windows Forms Designer", "2010")]
		private void InitializeComponent()
		{
			this.redrawPanel = new System.Windows.Forms.Panel();
			this.findEditor = new ZenlaNia.Controls.TextEditor();
			this.replacementEditor = new ZenlaNia.Controls.TextEditor();
			this.replacementLabel = new ZenlaNia.Controls.Label();
			this.findLabel = new ZenlaNia.Controls.Label();
			this.okButton = new ZenlaNia.Controls.Button();
			this.cancelledButton = new ZenlaNia.Controls.Button();
			this.redrawPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// redrawPanel
			// 
			this.redrawPanel.Controls.Add(this.findEditor);
			this.redrawPanel.Controls.Add(this.replacementEditor);
			this.redrawPanel.Controls.Add(this.replacementLabel);
			this.redrawPanel.Controls.Add(this.findLabel);
			this.redrawPanel.Controls.Add(this.okButton);
			this.redrawPanel.Controls.Add(this.cancelledButton);
			this.redrawPanel.Cursor = System.Windows.Forms.Cursors.Default;
			this.redrawPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.redrawPanel.Location = new System.Drawing.Point(0, 0);
			this.redrawPanel.Name = "redrawPanel";
			this.redrawPanel.Size = new System.Drawing.Size(200, 100);
			this.redrawPanel.TabIndex = 0;
			// 
			// findEditor
			// 
			this.findEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.findEditor.Location = new System.Drawing.Point(115, 10);
			this.findEditor.Margin = new System.Windows.Forms.Padding(0, 10, 10, 0);
			this.findEditor.Name = "findEditor";
			this.findEditor.Size = new System.Drawing.Size(75, 21);
			this.findEditor.TabIndex = 1;
			// 
			// replacementEditor
			// 
			this.replacementEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.replacementEditor.Location = new System.Drawing.Point(115, 30);
			this.replacementEditor.Margin = new System.Windows.Forms.Padding(0, 10, 10, 0);
			this.replacementEditor.Name = "replacementEditor";
			this.replacementEditor.Size = new System.Drawing.Size(75, 21);
			this.replacementEditor.TabIndex = 3;
			// 
			// replacementLabel
			// 
			this.replacementLabel.Location = new System.Drawing.Point(10, 33);
			this.replacementLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
			this.replacementLabel.Name = "replacementLabel";
			this.replacementLabel.Size = new System.Drawing.Size(87, 15);
			this.replacementLabel.TabIndex = 2;
			this.replacementLabel.Text = "Ersetzen durch:";
			// 
			// findLabel
			// 
			this.findLabel.Location = new System.Drawing.Point(10, 13);
			this.findLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
			this.findLabel.Name = "findLabel";
			this.findLabel.Size = new System.Drawing.Size(78, 15);
			this.findLabel.TabIndex = 0;
			this.findLabel.Text = "Suchen nach:";
			// 
			// okButton
			// 
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okButton.Location = new System.Drawing.Point(10, 67);
			this.okButton.Margin = new System.Windows.Forms.Padding(10);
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
			this.cancelledButton.Location = new System.Drawing.Point(105, 67);
			this.cancelledButton.Margin = new System.Windows.Forms.Padding(0, 10, 10, 10);
			this.cancelledButton.Name = "cancelledButton";
			this.cancelledButton.Size = new System.Drawing.Size(85, 23);
			this.cancelledButton.TabIndex = 5;
			this.cancelledButton.Text = "Cancel";
			// 
			// ReplacementDialog
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelledButton;
			this.ClientSize = new System.Drawing.Size(200, 100);
			this.Controls.Add(this.redrawPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ReplacementDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Ersetzen";
			this.redrawPanel.ResumeLayout(false);
			this.redrawPanel.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
		
		private Panel redrawPanel;
		private ZenlaNia.Controls.Button okButton;
		private ZenlaNia.Controls.Button cancelledButton;
		private ZenlaNia.Controls.Label findLabel;
		private TextEditor findEditor;
		private TextEditor replacementEditor;
		private ZenlaNia.Controls.Label replacementLabel;
	}
}
