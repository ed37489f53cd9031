namespace ZenlaNia.Citavi.Shell
{
	using System.Resources;
	using System.Windows.Forms;
	using Label = ZenlaNia.Controls.Label;
	using TextEditor = ZenlaNia.Controls.TextEditor;
	using Button = ZenlaNia.Controls.Button;
	using Panel = System.Windows.Forms.Panel;
	using ZenlaNia.Controls;

	public class LoginDialog : FormBase
	{
		private Label userNameLabel;
		private TextEditor userNameEditor;
		private Button cancelledButton;
		private Button okButton;
		private Panel contentPanel;
		private Label passwordLabel;
		private TextEditor passwordEditor;

		internal LoginDialog(Form dialogOwner)
			: base(dialogOwner)
		{
			InitializeComponent();
		}

		public string Password { get { return passwordEditor.Text; } }
		public string UserName { get { return userNameEditor.Text; } }

		public override void Localize()
		{
			LocalizationSupport.LocalizeControls(this, userNameLabel,
			                                     passwordLabel,
			                                     okButton,
			                                     cancelledButton);
			base.Localize();
		}

		protected override void UpdateGui()
		{
			okButton.Enabled = userNameEditor.TextLength != 0 && passwordEditor.TextLength != 0;
			base.UpdateGui();
		}


		[System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
		private void InitializeComponent()
		{
			this.userNameLabel = new ZenlaNia.Controls.Label();
			this.userNameEditor = new ZenlaNia.Controls.TextEditor();
			this.cancelledButton = new ZenlaNia.Controls.Button();
			this.okButton = new ZenlaNia.Controls.Button();
			this.contentPanel = new System.Windows.Forms.Panel();
			this.passwordEditor = new ZenlaNia.Controls.TextEditor();
			this.passwordLabel = new ZenlaNia.Controls.Label();
			this.contentPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// userNameLabel
			// 
			this.userNameLabel.AutoSize = false;
			this.userNameLabel.Location = new System.Drawing.Point(20, 23);
			this.userNameLabel.Name = "userNameLabel";
			this.userNameLabel.Size = new System.Drawing.Size(140, 15);
			this.userNameLabel.TabIndex = 0;
			this.userNameLabel.Text = "Benutzername:";
			// 
			// userNameEditor
			// 
			this.userNameEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.userNameEditor.EnterBehavior = ((ZenlaNia.Controls.TextEditorEnterBehavior)(1));
			this.userNameEditor.Location = new System.Drawing.Point(168, 20);
			this.userNameEditor.MaxLength = 50;
			this.userNameEditor.Name = "userNameEditor";
			this.userNameEditor.Size = new System.Drawing.Size(255, 21);
			this.userNameEditor.TabIndex = 1;
			// 
			// cancelledButton
			// 
			this.cancelledButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelledButton.Location = new System.Drawing.Point(338, 92);
			this.cancelledButton.Margin = new System.Windows.Forms.Padding(6, 10, 10, 10);
			this.cancelledButton.Name = "cancelledButton";
			this.cancelledButton.Size = new System.Drawing.Size(85, 23);
			this.cancelledButton.TabIndex = 8;
			this.cancelledButton.Text = "Cancel";
			// 
			// okButton
			// 
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(247, 92);
			this.okButton.Margin = new System.Windows.Forms.Padding(6, 10, 0, 10);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(85, 23);
			this.okButton.TabIndex = 7;
			this.okButton.Text = "OK";
			// 
			// contentPanel
			// 
			this.contentPanel.Controls.Add(this.passwordEditor);
			this.contentPanel.Controls.Add(this.userNameEditor);
			this.contentPanel.Controls.Add(this.cancelledButton);
			this.contentPanel.Controls.Add(this.okButton);
			this.contentPanel.Controls.Add(this.passwordLabel);
			this.contentPanel.Controls.Add(this.userNameLabel);
			this.contentPanel.Cursor = System.Windows.Forms.Cursors.Default;
			this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.contentPanel.Location = new System.Drawing.Point(0, 0);
			this.contentPanel.Margin = new System.Windows.Forms.Padding(0);
			this.contentPanel.Name = "contentPanel";
			this.contentPanel.Padding = new System.Windows.Forms.Padding(20);
			this.contentPanel.Size = new System.Drawing.Size(443, 135);
			this.contentPanel.TabIndex = 0;
			// 
			// passwordEditor
			// 
			this.passwordEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.passwordEditor.EnterBehavior = ((ZenlaNia.Controls.TextEditorEnterBehavior)(1));
			this.passwordEditor.Location = new System.Drawing.Point(168, 40);
			this.passwordEditor.MaxLength = 50;
			this.passwordEditor.Name = "passwordEditor";
			this.passwordEditor.PasswordChar = '*';
			this.passwordEditor.Size = new System.Drawing.Size(255, 21);
			this.passwordEditor.TabIndex = 3;
			// 
			// passwordLabel
			// 
			this.passwordLabel.AutoSize = false;
			this.passwordLabel.Location = new System.Drawing.Point(20, 43);
			this.passwordLabel.Name = "passwordLabel";
			this.passwordLabel.Size = new System.Drawing.Size(140, 15);
			this.passwordLabel.TabIndex = 2;
			this.passwordLabel.Text = "Passwort:";
			// 
			// LoginDialog
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelledButton;
			this.ClientSize = new System.Drawing.Size(443, 135);
			this.Controls.Add(this.contentPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LoginDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.contentPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
