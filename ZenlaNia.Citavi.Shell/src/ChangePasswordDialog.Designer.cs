using System;
using System.CodeDom.Compiler;
using System.Resources;
using System.Windows.Forms;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Controls;
using ZenlaNia.Citavi.Properties;

namespace ZenlaNia.Citavi.Shell
{
	partial class ChangePasswordDialog
	{
        #region Windows Form Designer generated code

        /// <summary>Required method for Designer support - do not modify the contents of this method with the code editor.</summary>
        [GeneratedCode("Windows Forms Designer", "2010")]
        private void InitializeComponent()
		{
            this.contentPanel = new System.Windows.Forms.Panel();
            this.showPasswordCheckBox = new ZenlaNia.Controls.CheckBox();
            this.passwordInfoLabel = new ZenlaNia.Controls.Label();
            this.repeatPasswordEditor = new ZenlaNia.Controls.TextEditor();
            this.okButton = new ZenlaNia.Controls.Button();
            this.cancelledButton = new ZenlaNia.Controls.Button();
            this.repeatPasswordLabel = new ZenlaNia.Controls.Label();
            this.currentUserPasswordEditor = new ZenlaNia.Controls.TextEditor();
            this.currentUserPasswordLabel = new ZenlaNia.Controls.Label();
            this.contentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.showPasswordCheckBox);
            this.contentPanel.Controls.Add(this.passwordInfoLabel);
            this.contentPanel.Controls.Add(this.repeatPasswordEditor);
            this.contentPanel.Controls.Add(this.currentUserPasswordEditor);
            this.contentPanel.Controls.Add(this.okButton);
            this.contentPanel.Controls.Add(this.cancelledButton);
            this.contentPanel.Controls.Add(this.repeatPasswordLabel);
            this.contentPanel.Controls.Add(this.currentUserPasswordLabel);
            this.contentPanel.Cursor = System.Windows.Forms.Cursors.Default;
            this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPanel.Location = new System.Drawing.Point(20, 20);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Size = new System.Drawing.Size(499, 162);
            this.contentPanel.TabIndex = 0;
            // 
            // showPasswordCheckBox
            // 
            this.showPasswordCheckBox.AutoSize = true;
            this.showPasswordCheckBox.Location = new System.Drawing.Point(150, 46);
            this.showPasswordCheckBox.Margin = new System.Windows.Forms.Padding(0, 5, 0, 1);
            this.showPasswordCheckBox.Name = "showPasswordCheckBox";
            this.showPasswordCheckBox.Size = new System.Drawing.Size(123, 19);
            this.showPasswordCheckBox.TabIndex = 4;
            this.showPasswordCheckBox.Text = "Passwort anzeigen";
            this.showPasswordCheckBox.CheckedChanged += new System.EventHandler(this.showPasswordCheckBox_CheckedChanged);
            // 
            // passwordInfoLabel
            // 
            this.passwordInfoLabel.Location = new System.Drawing.Point(150, 89);
            this.passwordInfoLabel.Name = "passwordInfoLabel";
            this.passwordInfoLabel.Size = new System.Drawing.Size(114, 15);
            this.passwordInfoLabel.TabIndex = 5;
            this.passwordInfoLabel.Text = "Unsicheres Passwort";
            this.passwordInfoLabel.Visible = false;
            // 
            // repeatPasswordEditor
            // 
            this.repeatPasswordEditor.EnterBehavior = ZenlaNia.Controls.TextEditorEnterBehavior.FocusNextControl;
            this.repeatPasswordEditor.Anchor = (System.Windows.Forms.AnchorStyles) (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.repeatPasswordEditor.Location = new System.Drawing.Point(150, 20);
            this.repeatPasswordEditor.Name = "repeatPasswordEditor";
            this.repeatPasswordEditor.PasswordChar = '*';
            this.repeatPasswordEditor.Size = new System.Drawing.Size(349, 21);
            this.repeatPasswordEditor.TabIndex = 3;
            // 
            // okButton
            // 
            this.okButton.Anchor = (System.Windows.Forms.AnchorStyles) (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.okButton.Location = new System.Drawing.Point(324, 139);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(85, 23);
            this.okButton.TabIndex = 6;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelledButton
            // 
            this.cancelledButton.Anchor = (System.Windows.Forms.AnchorStyles) (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelledButton.Location = new System.Drawing.Point(414, 139);
            this.cancelledButton.Name = "cancelledButton";
            this.cancelledButton.Size = new System.Drawing.Size(85, 23);
            this.cancelledButton.TabIndex = 7;
            this.cancelledButton.Text = "Abbrechen";
            // 
            // repeatPasswordLabel
            // 
            this.repeatPasswordLabel.Location = new System.Drawing.Point(0, 23);
            this.repeatPasswordLabel.Name = "repeatPasswordLabel";
            this.repeatPasswordLabel.Size = new System.Drawing.Size(125, 15);
            this.repeatPasswordLabel.TabIndex = 2;
            this.repeatPasswordLabel.Text = "Passwort wiederholen:";
            // 
            // currentUserPasswordEditor
            // 
            this.currentUserPasswordEditor.EnterBehavior = ZenlaNia.Controls.TextEditorEnterBehavior.FocusNextControl;
            this.currentUserPasswordEditor.Anchor = (System.Windows.Forms.AnchorStyles) (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.currentUserPasswordEditor.Location = new System.Drawing.Point(150, 0);
            this.currentUserPasswordEditor.Name = "currentUserPasswordEditor";
            this.currentUserPasswordEditor.PasswordChar = '*';
            this.currentUserPasswordEditor.Size = new System.Drawing.Size(349, 21);
            this.currentUserPasswordEditor.TabIndex = 1;
            this.currentUserPasswordEditor.TextChanged += new System.EventHandler(this.currentUserPasswordEditor_TextChanged);
            // 
            // currentUserPasswordLabel
            // 
            this.currentUserPasswordLabel.Location = new System.Drawing.Point(0, 3);
            this.currentUserPasswordLabel.Name = "currentUserPasswordLabel";
            this.currentUserPasswordLabel.Size = new System.Drawing.Size(74, 15);
            this.currentUserPasswordLabel.TabIndex = 0;
            this.currentUserPasswordLabel.Text = "Ihr Passwort:";
            // 
            // ChangePasswordDialog
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelledButton;
            this.ClientSize = new System.Drawing.Size(539, 192);
            this.Controls.Add(this.contentPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChangePasswordDialog";
            this.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Login";
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            this.ResumeLayout(false);
        }

	    #endregion

        private System.Windows.Forms.Panel contentPanel;
        private ZenlaNia.Controls.Label currentUserPasswordLabel;
        private ZenlaNia.Controls.Label repeatPasswordLabel;
        private ZenlaNia.Controls.Button okButton;
        private ZenlaNia.Controls.Button cancelledButton;
        private ZenlaNia.Controls.TextEditor repeatPasswordEditor;
        private ZenlaNia.Controls.TextEditor currentUserPasswordEditor;
        private ZenlaNia.Controls.CheckBox showPasswordCheckBox;
        private ZenlaNia.Controls.Label passwordInfoLabel;
	}
}
