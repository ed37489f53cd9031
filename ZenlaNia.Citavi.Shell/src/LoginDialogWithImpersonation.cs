using ApplicationInsights = ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.Shell
{
	using Microsoft.Data.SqlClient;
	using ZenlaNia.Controls;
	using Label = ZenlaNia.Controls.Label;
	using Panel = System.Windows.Forms.Panel;
	using Button = ZenlaNia.Controls.Button;
	using System;
	using System.Linq;
	using System.Windows.Forms;

	public class LoginDialogWithImpersonation : FormBase
	{
		private string _connectionString;
		private Label userNameLabel;
		private TextEditor userNameEditor;
		private Button cancelledButton;
		private Button okButton;
		private Panel contentPanel;
		private Label passwordLabel;
		private TextEditor passwordEditor;
		private TextEditor domainEditor;
		private Label domainLabel;

		protected override void OnLoad(EventArgs e)
		{
			if(!string.IsNullOrEmpty(_connectionString))
			{
				try
				{
					var sqlServerConnectionStringBuilder = new CitaviSqlConnectionStringBuilder(_connectionString);
					DefaultDomain = sqlServerConnectionStringBuilder.ServerDomain;
				}
				catch(Exception exception)
				{
					ApplicationInsights.Telemetry.TrackException(exception);
					DefaultDomain = Environment.MachineName;
				}

				domainEditor.Text = DefaultDomain;
			}
			base.OnLoad(e);
		}

		internal LoginDialogWithImpersonation(Form dialogOwner, string connectionString)
			: base(dialogOwner)
		{
			_connectionString = connectionString;
			InitializeComponent();
		}

		public string Domain { get { return domainEditor.Text; } }
		public string DefaultDomain { get; set; }
		public string Password { get { return passwordEditor.Text; } }

		public string UserName
		{
			get
			{
				var parts = userNameEditor.Text.Split('\\')
										   .Select(item => new
															{
																original = item,
																trimmed = item.Trim()
															})
										   .Where(a => !string.IsNullOrWhiteSpace(a.trimmed))
										   .Select(a => a.trimmed);

				if(parts.Count() == 2)
				{
					// The user name includes a domain.
					return parts.Last();
				}

				return userNameEditor.Text;
			}
		}

		public override void Localize()
		{
			userNameLabel.Text = ZenlaNia.Resources.ControlTexts.LoginDialog_userNameLabel;
			passwordLabel.Text = ZenlaNia.Resources.ControlTexts.LoginDialog_passwordLabel;

			LocalizationSupport.LocalizeControls(this, okButton, cancelledButton);
			base.Localize();
		}

		protected override void UpdateGui()
		{
			okButton.Enabled = userNameEditor.TextLength != 0 && passwordEditor.TextLength != 0;
			base.UpdateGui();
		}

		private void userNameEditor_TextChanged(object sender, EventArgs e)
		{
			var parts = userNameEditor.Text.Split('\\')
									   .Select(item => new
														{
															original = item,
															trimmed = item.Trim()
														})
									   .Where(a => !string.IsNullOrWhiteSpace(a.trimmed))
									   .Select(a => a.trimmed);

			if(parts.Count() == 2)
			{
				// The user name includes a domain.
				domainEditor.Text = parts.First();
			}
			else
			{
				domainEditor.Text = DefaultDomain;
			}
		}

		private async void okButton_Click(object sender, EventArgs e)
		{
			try
			{
				CitaviSqlConnectionStringBuilder connectionString = new CitaviSqlConnectionStringBuilder(_connectionString);
				connectionString.UserID = $"{Domain}\\{UserName}";
				connectionString.Password = Password;

				await GenericProgressDialog.RunAction(this, SqlServerInfo.CheckConnection, connectionString.ToString());

				DialogResult = DialogResult.OK;
			}
			catch( Exception exception )
			{
				MessageBox.Show(this, exception.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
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
			this.domainEditor = new ZenlaNia.Controls.TextEditor();
			this.domainLabel = new ZenlaNia.Controls.Label();
			this.passwordLabel = new ZenlaNia.Controls.Label();
			this.contentPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// userNameLabel
			// 
			this.userNameLabel.AutoSize = false;
			this.userNameLabel.Location = new System.Drawing.Point(20, 44);
			this.userNameLabel.Name = "userNameLabel";
			this.userNameLabel.Size = new System.Drawing.Size(140, 15);
			this.userNameLabel.TabIndex = 2;
			this.userNameLabel.Text = "Benutzername:";
			// 
			// userNameEditor
			// 
			this.userNameEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.userNameEditor.EnterBehavior = ((ZenlaNia.Controls.TextEditorEnterBehavior)(1));
			this.userNameEditor.Location = new System.Drawing.Point(168, 41);
			this.userNameEditor.MaxLength = 50;
			this.userNameEditor.Name = "userNameEditor";
			this.userNameEditor.Size = new System.Drawing.Size(255, 21);
			this.userNameEditor.TabIndex = 3;
			this.userNameEditor.TextChanged += new System.EventHandler(this.userNameEditor_TextChanged);
			// 
			// cancelledButton
			// 
			this.cancelledButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelledButton.Location = new System.Drawing.Point(338, 112);
			this.cancelledButton.Margin = new System.Windows.Forms.Padding(6, 10, 10, 10);
			this.cancelledButton.Name = "cancelledButton";
			this.cancelledButton.Size = new System.Drawing.Size(85, 23);
			this.cancelledButton.TabIndex = 7;
			this.cancelledButton.Text = "Cancel";
			// 
			// okButton
			// 
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okButton.Location = new System.Drawing.Point(247, 112);
			this.okButton.Margin = new System.Windows.Forms.Padding(6, 10, 0, 10);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(85, 23);
			this.okButton.TabIndex = 6;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// contentPanel
			// 
			this.contentPanel.Controls.Add(this.passwordEditor);
			this.contentPanel.Controls.Add(this.domainEditor);
			this.contentPanel.Controls.Add(this.userNameEditor);
			this.contentPanel.Controls.Add(this.cancelledButton);
			this.contentPanel.Controls.Add(this.okButton);
			this.contentPanel.Controls.Add(this.domainLabel);
			this.contentPanel.Controls.Add(this.passwordLabel);
			this.contentPanel.Controls.Add(this.userNameLabel);
			this.contentPanel.Cursor = System.Windows.Forms.Cursors.Default;
			this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.contentPanel.Location = new System.Drawing.Point(0, 0);
			this.contentPanel.Margin = new System.Windows.Forms.Padding(0);
			this.contentPanel.Name = "contentPanel";
			this.contentPanel.Padding = new System.Windows.Forms.Padding(20);
			this.contentPanel.Size = new System.Drawing.Size(443, 155);
			this.contentPanel.TabIndex = 0;
			// 
			// passwordEditor
			// 
			this.passwordEditor.AllowCut = false;
			this.passwordEditor.AllowPaste = false;
			this.passwordEditor.AllowUndo = false;
			this.passwordEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.passwordEditor.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.passwordEditor.EnterBehavior = ((ZenlaNia.Controls.TextEditorEnterBehavior)(1));
			this.passwordEditor.Location = new System.Drawing.Point(168, 61);
			this.passwordEditor.MaxLength = 50;
			this.passwordEditor.Name = "passwordEditor";
			this.passwordEditor.PasswordChar = '*';
			this.passwordEditor.Size = new System.Drawing.Size(255, 21);
			this.passwordEditor.TabIndex = 5;
			// 
			// domainEditor
			// 
			this.domainEditor.AllowCut = false;
			this.domainEditor.AllowPaste = false;
			this.domainEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.domainEditor.BorderStyle = ((ZenlaNia.Controls.BorderStyle)(0));
			this.domainEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.domainEditor.EnterBehavior = ((ZenlaNia.Controls.TextEditorEnterBehavior)(1));
			this.domainEditor.Location = new System.Drawing.Point(168, 20);
			this.domainEditor.MaxLength = 50;
			this.domainEditor.Name = "domainEditor";
			this.domainEditor.ReadOnly = true;
			this.domainEditor.SelectionMode = ((ZenlaNia.Controls.SelectionMode)(1));
			this.domainEditor.Size = new System.Drawing.Size(255, 21);
			this.domainEditor.TabIndex = 1;
			this.domainEditor.TabStop = false;
			// 
			// domainLabel
			// 
			this.domainLabel.AutoSize = false;
			this.domainLabel.Location = new System.Drawing.Point(20, 23);
			this.domainLabel.Name = "domainLabel";
			this.domainLabel.Size = new System.Drawing.Size(140, 15);
			this.domainLabel.TabIndex = 0;
			this.domainLabel.Text = "Domain:";
			// 
			// passwordLabel
			// 
			this.passwordLabel.AutoSize = false;
			this.passwordLabel.Location = new System.Drawing.Point(20, 64);
			this.passwordLabel.Name = "passwordLabel";
			this.passwordLabel.Size = new System.Drawing.Size(140, 15);
			this.passwordLabel.TabIndex = 4;
			this.passwordLabel.Text = "Passwort:";
			// 
			// LoginDialogWithImpersonation
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelledButton;
			this.ClientSize = new System.Drawing.Size(443, 155);
			this.Controls.Add(this.contentPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LoginDialogWithImpersonation";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.contentPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
