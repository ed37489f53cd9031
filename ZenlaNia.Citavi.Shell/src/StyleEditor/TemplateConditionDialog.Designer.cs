namespace ZenlaNia.Citavi.Shell.StyleEditor
{
	partial class TemplateConditionDialog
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

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.conditionsListBox = new System.Windows.Forms.CheckedListBox();
			this.okButton = new ZenlaNia.Controls.Button();
			this.cancelButton = new ZenlaNia.Controls.Button();
			this.SuspendLayout();
			// 
			// conditionsListBox
			// 
			this.conditionsListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.conditionsListBox.CheckOnClick = true;
			this.conditionsListBox.IntegralHeight = false;
			this.conditionsListBox.Location = new System.Drawing.Point(10, 10);
			this.conditionsListBox.Name = "conditionsListBox";
			this.conditionsListBox.Size = new System.Drawing.Size(464, 340);
			this.conditionsListBox.TabIndex = 0;
			this.conditionsListBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.conditionsListBox_ItemCheck);
			// 
			// okButton
			// 
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Enabled = false;
			this.okButton.Location = new System.Drawing.Point(294, 360);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(85, 23);
			this.okButton.TabIndex = 1;
			this.okButton.Text = "OK";
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(389, 360);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(85, 23);
			this.cancelButton.TabIndex = 2;
			this.cancelButton.Text = "Cancel";
			// 
			// TemplateConditionDialog
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(484, 393);
			this.Controls.Add(this.conditionsListBox);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.Name = "TemplateConditionDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Conditions";
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.CheckedListBox conditionsListBox;
		private ZenlaNia.Controls.Button okButton;
		private ZenlaNia.Controls.Button cancelButton;
	}
}
