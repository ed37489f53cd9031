namespace ZenlaNia.Citavi.Shell
{
	partial class EditCitationStyleGARRETRAInternalDialog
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditCitationStyleGARRETRAInternalDialog));
			this.contentPanel = new System.Windows.Forms.Panel();
			this.iconPictureBox = new System.Windows.Forms.PictureBox();
			this.nameOfCopyLabel = new ZenlaNia.Controls.Label();
			this.nameOfCopyTextEditor = new ZenlaNia.Controls.TextEditor();
			this.option3ActionLabel = new ZenlaNia.Controls.Label();
			this.option2ActionLabel = new ZenlaNia.Controls.Label();
			this.option1ActionLabel = new ZenlaNia.Controls.Label();
			this.cancelledButton = new ZenlaNia.Controls.Button();
			this.option3DescriptionLabel = new ZenlaNia.Controls.Label();
			this.option2DescriptionLabel = new ZenlaNia.Controls.Label();
			this.option1DescriptionLabel = new ZenlaNia.Controls.Label();
			this.introductionLabel = new ZenlaNia.Controls.Label();
			this.titleLabel = new ZenlaNia.Controls.Label();
			this.contentPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.iconPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// contentPanel
			// 
			this.contentPanel.Controls.Add(this.iconPictureBox);
			this.contentPanel.Controls.Add(this.nameOfCopyLabel);
			this.contentPanel.Controls.Add(this.nameOfCopyTextEditor);
			this.contentPanel.Controls.Add(this.option3ActionLabel);
			this.contentPanel.Controls.Add(this.option2ActionLabel);
			this.contentPanel.Controls.Add(this.option1ActionLabel);
			this.contentPanel.Controls.Add(this.cancelledButton);
			this.contentPanel.Controls.Add(this.option3DescriptionLabel);
			this.contentPanel.Controls.Add(this.option2DescriptionLabel);
			this.contentPanel.Controls.Add(this.option1DescriptionLabel);
			this.contentPanel.Controls.Add(this.introductionLabel);
			this.contentPanel.Controls.Add(this.titleLabel);
			this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.contentPanel.Location = new System.Drawing.Point(20, 20);
			this.contentPanel.Name = "contentPanel";
			this.contentPanel.Size = new System.Drawing.Size(554, 448);
			this.contentPanel.TabIndex = 0;
			// 
			// iconPictureBox
			// 
			this.iconPictureBox.Image = ZenlaNia.Citavi.Shell.Properties.Resources.Information32;
			this.iconPictureBox.InitialImage = null;
			this.iconPictureBox.Location = new System.Drawing.Point(0, 0);
			this.iconPictureBox.Name = "iconPictureBox";
			this.iconPictureBox.Size = new System.Drawing.Size(32, 32);
			this.iconPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.iconPictureBox.TabIndex = 10;
			this.iconPictureBox.TabStop = false;
			// 
			// nameOfCopyLabel
			// 
			this.nameOfCopyLabel.Location = new System.Drawing.Point(51, 235);
			this.nameOfCopyLabel.Name = "nameOfCopyLabel";
			this.nameOfCopyLabel.Size = new System.Drawing.Size(95, 15);
			this.nameOfCopyLabel.TabIndex = 15;
			this.nameOfCopyLabel.Text = "Name der Kopie:";
			// 
			// nameOfCopyTextEditor
			// 
			this.nameOfCopyTextEditor.Location = new System.Drawing.Point(161, 233);
			this.nameOfCopyTextEditor.Name = "nameOfCopyTextEditor";
			this.nameOfCopyTextEditor.Size = new System.Drawing.Size(372, 21);
			this.nameOfCopyTextEditor.TabIndex = 14;
			// 
			// option3ActionLabel
			// 
			this.option3ActionLabel.Location = new System.Drawing.Point(50, 283);
			this.option3ActionLabel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
			this.option3ActionLabel.Name = "option3ActionLabel";
			this.option3ActionLabel.Size = new System.Drawing.Size(216, 19);
			this.option3ActionLabel.Style = ZenlaNia.Controls.LabelStyle.Link;
			this.option3ActionLabel.TabIndex = 13;
			this.option3ActionLabel.TabStop = true;
			this.option3ActionLabel.Text = "Abgeleiteten Stil direkt bearbeiten";
			this.option3ActionLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.option3ActionLabel_LinkClicked);
			// 
			// option2ActionLabel
			// 
			this.option2ActionLabel.Location = new System.Drawing.Point(50, 154);
			this.option2ActionLabel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
			this.option2ActionLabel.Name = "option2ActionLabel";
			this.option2ActionLabel.Size = new System.Drawing.Size(262, 19);
			this.option2ActionLabel.Style = ZenlaNia.Controls.LabelStyle.Link;
			this.option2ActionLabel.TabIndex = 12;
			this.option2ActionLabel.TabStop = true;
			this.option2ActionLabel.Text = "Abgeleiteten Stil kopieren und bearbeiten";
			this.option2ActionLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.option2ActionLabel_LinkClicked);
			// 
			// option1ActionLabel
			// 
			this.option1ActionLabel.Location = new System.Drawing.Point(50, 82);
			this.option1ActionLabel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
			this.option1ActionLabel.Name = "option1ActionLabel";
			this.option1ActionLabel.Size = new System.Drawing.Size(210, 19);
			this.option1ActionLabel.Style = ZenlaNia.Controls.LabelStyle.Link;
			this.option1ActionLabel.TabIndex = 11;
			this.option1ActionLabel.TabStop = true;
			this.option1ActionLabel.Text = "Master-Stil laden und bearbeiten";
			this.option1ActionLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.option1ActionLabel_LinkClicked);
			// 
			// cancelledButton
			// 
			this.cancelledButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelledButton.Location = new System.Drawing.Point(469, 425);
			this.cancelledButton.Name = "cancelledButton";
			this.cancelledButton.Size = new System.Drawing.Size(85, 23);
			this.cancelledButton.TabIndex = 6;
			this.cancelledButton.Text = "Cancel";
			// 
			// option3DescriptionLabel
			// 
			this.option3DescriptionLabel.AutoSize = false;
			this.option3DescriptionLabel.Location = new System.Drawing.Point(51, 307);
			this.option3DescriptionLabel.Name = "option3DescriptionLabel";
			this.option3DescriptionLabel.Size = new System.Drawing.Size(482, 81);
			this.option3DescriptionLabel.TabIndex = 5;
			this.option3DescriptionLabel.Text = resources.GetString("option3DescriptionLabel.Text");
			// 
			// option2DescriptionLabel
			// 
			this.option2DescriptionLabel.AutoSize = false;
			this.option2DescriptionLabel.Location = new System.Drawing.Point(51, 178);
			this.option2DescriptionLabel.Name = "option2DescriptionLabel";
			this.option2DescriptionLabel.Size = new System.Drawing.Size(483, 59);
			this.option2DescriptionLabel.TabIndex = 4;
			this.option2DescriptionLabel.Text = "Der abgeleitete Stil wird kopiert und zum Bearbeiten geöffnet. Die Kopie ist nicht mehr mit dem Master-Stil verbunden und kann z.B. als unabhängiger System-Stil in die Cloud geladen werden.";
			// 
			// option1DescriptionLabel
			// 
			this.option1DescriptionLabel.AutoSize = false;
			this.option1DescriptionLabel.Location = new System.Drawing.Point(51, 107);
			this.option1DescriptionLabel.Name = "option1DescriptionLabel";
			this.option1DescriptionLabel.Size = new System.Drawing.Size(482, 48);
			this.option1DescriptionLabel.TabIndex = 3;
			this.option1DescriptionLabel.Text = "Statt des abgeleiteten Stils wird der Master-Stil '{0}'zum Bearbeiten geöffnet.";
			// 
			// introductionLabel
			// 
			this.introductionLabel.Location = new System.Drawing.Point(50, 47);
			this.introductionLabel.Name = "introductionLabel";
			this.introductionLabel.Size = new System.Drawing.Size(379, 15);
			this.introductionLabel.TabIndex = 2;
			this.introductionLabel.Text = "Der Stil '{0}' ist ein abgeleiteter Stil, der auf dem Master-Stil '{1}' basiert.";
			// 
			// titleLabel
			// 
			this.titleLabel.Location = new System.Drawing.Point(50, 5);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(258, 21);
			this.titleLabel.Style = ZenlaNia.Controls.LabelStyle.Title;
			this.titleLabel.TabIndex = 1;
			this.titleLabel.Text = "Abgeleiteten System-Stil bearbeiten";
			// 
			// EditCitationStyleGARRETRAInternalDialog
			// 
			this.ClientSize = new System.Drawing.Size(594, 488);
			this.Controls.Add(this.contentPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditCitationStyleGARRETRAInternalDialog";
			this.Padding = new System.Windows.Forms.Padding(20);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.contentPanel.ResumeLayout(false);
			this.contentPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.iconPictureBox)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.Panel contentPanel;
		private ZenlaNia.Controls.Label titleLabel;
		private ZenlaNia.Controls.Label introductionLabel;
		private ZenlaNia.Controls.Label option3DescriptionLabel;
		private ZenlaNia.Controls.Label option2DescriptionLabel;
		private ZenlaNia.Controls.Label option1DescriptionLabel;
		private ZenlaNia.Controls.Button cancelledButton;
		private System.Windows.Forms.PictureBox iconPictureBox;
		private ZenlaNia.Controls.Label option1ActionLabel;
		private ZenlaNia.Controls.Label option2ActionLabel;
		private ZenlaNia.Controls.Label option3ActionLabel;
		private ZenlaNia.Controls.Label nameOfCopyLabel;
		private ZenlaNia.Controls.TextEditor nameOfCopyTextEditor;
	}
}
