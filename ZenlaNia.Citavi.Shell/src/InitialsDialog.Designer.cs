using System;
using System.Windows.Forms;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
	public partial class InitialsDialog
	{
        private ZenlaNia.Controls.Label nameLabel;
        private ZenlaNia.Controls.TextEditor userNameEditor;
        private ZenlaNia.Controls.Button okButton;
        private ZenlaNia.Controls.TextEditor initialsEditor;
        private ZenlaNia.Controls.TextEditor infoEditor;
        private ZenlaNia.Controls.Label initialsLabel;
        private Panel contentPanel;
        private ZenlaNia.Controls.TextEditor captionEditor;
       
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Windows Forms Designer", "2010")]
        private void InitializeComponent()
        {
            this.nameLabel = new ZenlaNia.Controls.Label();
            this.userNameEditor = new ZenlaNia.Controls.TextEditor();
            this.okButton = new ZenlaNia.Controls.Button();
            this.initialsLabel = new ZenlaNia.Controls.Label();
            this.initialsEditor = new ZenlaNia.Controls.TextEditor();
            this.contentPanel = new System.Windows.Forms.Panel();
            this.captionEditor = new ZenlaNia.Controls.TextEditor();
            this.infoEditor = new ZenlaNia.Controls.TextEditor();
            this.contentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // nameLabel
            // 
            this.nameLabel.Location = new System.Drawing.Point(0, 33);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(110, 18);
            this.nameLabel.TabIndex = 1;
            this.nameLabel.Text = "Benutzername:";
            // 
            // userNameEditor
            // 
            this.userNameEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.userNameEditor.Location = new System.Drawing.Point(110, 30);
            this.userNameEditor.MaxLength = 50;
            this.userNameEditor.Name = "userNameEditor";
            this.userNameEditor.Size = new System.Drawing.Size(364, 21);
            this.userNameEditor.TabIndex = 2;
            this.userNameEditor.TextChanged += new System.EventHandler(this.userNameEditor_TextChanged);
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Enabled = false;
            this.okButton.Location = new System.Drawing.Point(389, 175);
            this.okButton.Margin = new System.Windows.Forms.Padding(6, 10, 0, 0);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(85, 23);
            this.okButton.TabIndex = 6;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // initialsLabel
            // 
            this.initialsLabel.Location = new System.Drawing.Point(0, 53);
            this.initialsLabel.Name = "initialsLabel";
            this.initialsLabel.Size = new System.Drawing.Size(110, 18);
            this.initialsLabel.TabIndex = 3;
            this.initialsLabel.Text = "Initialen:";
            // 
            // initialsEditor
            // 
            this.initialsEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.initialsEditor.Location = new System.Drawing.Point(110, 50);
            this.initialsEditor.MaxLength = 6;
            this.initialsEditor.Name = "initialsEditor";
            this.initialsEditor.Size = new System.Drawing.Size(364, 21);
            this.initialsEditor.TabIndex = 4;
            this.initialsEditor.TextChanged += new System.EventHandler(this.initialsEditor_TextChanged);
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.captionEditor);
            this.contentPanel.Controls.Add(this.infoEditor);
            this.contentPanel.Controls.Add(this.initialsLabel);
            this.contentPanel.Controls.Add(this.initialsEditor);
            this.contentPanel.Controls.Add(this.nameLabel);
            this.contentPanel.Controls.Add(this.userNameEditor);
            this.contentPanel.Controls.Add(this.okButton);
            this.contentPanel.Cursor = Cursors.Default;
            this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPanel.Location = new System.Drawing.Point(20, 20);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Size = new System.Drawing.Size(474, 198);
            this.contentPanel.TabIndex = 0;
            // 
            // captionEditor
            // 
            this.captionEditor.AllowCut = false;
            this.captionEditor.AllowPaste = false;
            this.captionEditor.AmbientBackColor = true;
            this.captionEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.captionEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.FixedSingle;
            this.captionEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.captionEditor.Location = new System.Drawing.Point(0, 0);
            this.captionEditor.Multiline = true;
            this.captionEditor.Name = "captionEditor";
            this.captionEditor.ReadOnly = true;
            this.captionEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Neutral;
            this.captionEditor.Size = new System.Drawing.Size(474, 20);
            this.captionEditor.TabIndex = 0;
            this.captionEditor.TabStop = false;
            this.captionEditor.Text = "Bitte geben Sie Ihren Benutzernamen und Ihre Initialen (max. 6 Zeichen) ein:";
            // 
            // infoEditor
            // 
            this.infoEditor.AllowCut = false;
            this.infoEditor.AllowPaste = false;
            this.infoEditor.AmbientBackColor = true;
            this.infoEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.infoEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.FixedSingle;
            this.infoEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.infoEditor.Location = new System.Drawing.Point(0, 85);
            this.infoEditor.Multiline = true;
            this.infoEditor.Name = "infoEditor";
            this.infoEditor.ReadOnly = true;
            this.infoEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Neutral;
            this.infoEditor.Size = new System.Drawing.Size(474, 80);
            this.infoEditor.TabIndex = 5;
            this.infoEditor.TabStop = false;
            // 
            // InitialsDialog
            // 
            this.AcceptButton = this.okButton;
            this.ClientSize = new System.Drawing.Size(514, 228);
            this.ControlBox = false;
            this.Controls.Add(this.contentPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "InitialsDialog";
            this.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Citavi";
            this.contentPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
