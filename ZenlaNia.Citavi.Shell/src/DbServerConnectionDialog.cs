using Microsoft.Data.ConnectionUI;
using Microsoft.Data.SqlClient;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Licensing;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
	public class DbServerConnectionDialog : FormBase
	{
		private string _lastPassword;
		private bool _testSucceeded;

		private System.Windows.Forms.Panel contentPanel;
		private ZenlaNia.Controls.Label titleLabel;
		private ZenlaNia.Controls.Button okButton;
		private ZenlaNia.Controls.Button cancelledButton;
		private ZenlaNia.Controls.TextEditor connectionStringEditor;
		private ZenlaNia.Controls.Button testConnectionButton;
		private System.Windows.Forms.ProgressBar testProgressBar;
		private ZenlaNia.Controls.TextEditor connectionStringInfoEditor;
		private ZenlaNia.Controls.Label projectsLabel;
		private ZenlaNia.Controls.Label usersLabel;
		private System.Windows.Forms.Label testConnectionSucceededLabel;
		private ZenlaNia.Controls.Label licenseLabel;
		private ZenlaNia.Controls.TextEditor licenseEditor;
		private ZenlaNia.Controls.TextEditor usersEditor;
		private ZenlaNia.Controls.TextEditor projectsEditor;
		private ZenlaNia.Controls.Label showCurrentUsersLabel;

		protected override void OnLoad(EventArgs e)
		{

			if (Program.Engine.HasDbServerConfiguration)
			{
				try
				{
					CitaviSqlConnectionStringBuilder builder = new CitaviSqlConnectionStringBuilder(Program.Engine.SqlServerInfo.ConnectionString);
					if (!builder.IsPasswordMasked)
						_lastPassword = builder.Password;

					connectionStringEditor.Text = builder.ToString(false, PasswordHandling.Masked);
				}
				catch (Exception ex)
				{
					Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Handled);
					connectionStringEditor.Text = Program.Engine.SqlServerInfo.ConnectionString;
				}
			}

			var adminConnection = !string.IsNullOrEmpty(AdminSettings.DbServerConnectionString);
			if (adminConnection)
			{
				connectionStringEditor.ReadOnly = true;
				connectionStringEditor.BackColor = KnownColors.LightGray;
			}
			connectionStringInfoEditor.Enabled = !adminConnection;

			base.OnLoad(e);
		}

		internal DbServerConnectionDialog(Form dialogOwner) : base(dialogOwner)
		{
			InitializeComponent();
		}

		public override void Localize() 	{
			LocalizationSupport.LocalizeControls(this,
				titleLabel, 
				testConnectionButton,
				testConnectionSucceededLabel,
				licenseLabel,
				projectsLabel,
				usersLabel,
				showCurrentUsersLabel,
				okButton,
				cancelledButton);
			connectionStringInfoEditor.Text = ControlTexts.DbServerConnectionDialog_connectionStringInfoEditor;

			base.Localize();
		}

		async Task RefreshUsersEditorAsync(CitaviSqlConnectionStringBuilder builder, CancellationToken cancellationToken)
		{
			try
			{
				var perSeatConcurrent = 
					(await SqlServerInfo.GetProjectUsersAsync(builder.ToString(false, PasswordHandling.UseCredentialManagerInfo), cancellationToken))
					.Select(item => new
					{
						item.UserId,
						item.Concurrent,
					})
					.Distinct()
					.GroupBy(item => item.Concurrent, item => item.UserId)
					.Select(g => (Key: g.Key, Items: g));
				var perSeatCount = 0;
				var concurrentCount = 0;
				foreach (var item in perSeatConcurrent)
				{
					if (item.Key)
						concurrentCount = item.Items.Count();
					else
						perSeatCount = item.Items.Count();
				}

				usersEditor.InvokeSetText($"{Strings.DbServerUsersPerSeat.FormatSmart(perSeatCount)}\r\n{ Strings.DbServerUsersConcurrent.FormatSmart(concurrentCount) }");
			}
			catch (Exception ex)
			{
				usersEditor.InvokeSetText(ex.Message);
			}
		}

		async Task TestConnectionAsync(CancellationToken cancellationToken)
		{
			try
			{

				var hadInitialCatalog = true;

				CitaviSqlConnectionStringBuilder builder = new CitaviSqlConnectionStringBuilder(connectionStringEditor.InvokeGetText());
				if (string.IsNullOrEmpty(builder.InitialCatalog))
				{
					hadInitialCatalog = false;
					builder.InitialCatalog = "CitaviDB";
				}

				if (builder.IsPasswordMasked)
				{
					if (!string.IsNullOrEmpty(_lastPassword))
					{
						builder.Password = _lastPassword;
					}
					else
					{
						Invoke(new MethodInvoker(() =>
						{
							using LoginDialog loginDialog = new LoginDialog(this);
							if (loginDialog.ShowDialog(this) != DialogResult.OK)
								return;

							builder.UserID = loginDialog.UserName;
							builder.Password = loginDialog.Password;
							_lastPassword = loginDialog.Password;
							connectionStringEditor.Text = builder.ToString(false, PasswordHandling.Masked);
						}));
					}
				}
				else if (builder.Impersonate)
				{
					using LoginDialogWithImpersonation loginDialog = new LoginDialogWithImpersonation(this, builder.ToString());
					Invoke(new MethodInvoker(() =>
					{
						if (loginDialog.ShowDialog(this) != DialogResult.OK)
							return;

						builder.UserID = $"{loginDialog.Domain}\\{loginDialog.UserName}";
						builder.Password = loginDialog.Password;
						_lastPassword = loginDialog.Password;
						connectionStringEditor.Text = builder.ToString(false, PasswordHandling.Masked);
					}));
				}
				else if (!string.IsNullOrEmpty(builder.Password))
				{
					_lastPassword = builder.Password;
				}

				var exceptionMessage = string.Empty;

				var connectionString = builder.ToString(false, PasswordHandling.UseCredentialManagerInfo);

				if (!await SqlServerInfo.IsLatestCitaviDBServerMajorVersionAsync(connectionString, cancellationToken))
				{
					throw new ApplicationException(Strings.CitaviSqlServerOutOfDate);
				}

				try
				{
					var projectIds = await SqlServerInfo.GetProjectProxiesAsync(connectionString, cancellationToken);
					projectsEditor.InvokeSetText(projectIds.Count().ToString());

					_testSucceeded = true;
					await RefreshUsersEditorAsync(builder, cancellationToken);

					try
					{
						var license = await DbServerLicense.GetCompiledLicenseAsync(connectionString, cancellationToken);
						licenseEditor.InvokeSetText(license.ToString());
					}
					catch (Exception licenseException)
					{
						licenseEditor.InvokeSetText(licenseException.Message);
					}
					return;
				}
				catch (Exception ex)
				{
					exceptionMessage = ex.Message;
				}

				if (builder.DataSource.Contains('\\'))
				{
					var message = hadInitialCatalog ? exceptionMessage : Strings.TestConnectionFailedInitialCatalogMissing.FormatString(exceptionMessage);

					_testSucceeded = false;
					projectsEditor.InvokeClear();
					usersEditor.InvokeClear();
					licenseEditor.InvokeClear();
					throw new ApplicationException(message);
				}

				builder.DataSource = $"{builder.DataSource}\\CitaviServer";

				try
				{
					var projectIds = await SqlServerInfo.GetProjectProxiesAsync(builder.ToString(false, PasswordHandling.UseCredentialManagerInfo), cancellationToken);
					connectionStringEditor.InvokeSetText(builder.ToString(false, PasswordHandling.Masked));
					projectsEditor.InvokeSetText(projectIds.Count.ToString());

					_testSucceeded = true;
					await RefreshUsersEditorAsync(builder, cancellationToken);

					try
					{
						var license = await DbServerLicense.GetCompiledLicenseAsync(builder.ToString(false, PasswordHandling.UseCredentialManagerInfo), cancellationToken);
						licenseEditor.InvokeSetText(license.ToString());
					}
					catch (Exception licenseException)
					{
						licenseEditor.InvokeSetText(licenseException.Message);
					}
				}
				catch
				{
					_testSucceeded = false;
					projectsEditor.InvokeClear();
					usersEditor.InvokeClear();
					licenseEditor.InvokeClear();
					throw;
				}
			}
			catch
			{
				_testSucceeded = false;
				projectsEditor.InvokeClear();
				usersEditor.InvokeClear();
				licenseEditor.InvokeClear();
				throw;
			}
		}

		protected override void UpdateGui()
		{
			testConnectionButton.Enabled = connectionStringEditor.TextLength > 0;
			okButton.Enabled = connectionStringEditor.TextLength == 0 || _testSucceeded;
			testConnectionSucceededLabel.Visible = _testSucceeded;
			showCurrentUsersLabel.Enabled = _testSucceeded;

			base.UpdateGui();
		}

		protected override void PerformCommand(string key, ToolBase tool, ListToolItem listToolItem, object tag)
		{
			try
			{
				switch (key)
				{
					case "OpenDataConnectionDialog":
						using (var dataConnectionDialog = new DataConnectionDialog())
						{
							DataSource.AddStandardDataSources(dataConnectionDialog);
							dataConnectionDialog.SelectedDataSource = DataSource.SqlDataSource;
							dataConnectionDialog.SelectedDataProvider = DataProvider.SqlDataProvider;

							if (connectionStringEditor.TextLength > 0)
							{
								CitaviSqlConnectionStringBuilder builder;
								try
								{
									builder = new CitaviSqlConnectionStringBuilder(connectionStringEditor.Text);
									if (builder.IsPasswordMasked)
										builder.Password = _lastPassword;
									dataConnectionDialog.ConnectionString = builder.ToString(false, PasswordHandling.UseCredentialManagerInfo);
								}
								catch (Exception)
								{ }
							}

							if (DataConnectionDialog.Show(dataConnectionDialog) != DialogResult.OK)
								return;

							var builder2 = new CitaviSqlConnectionStringBuilder(dataConnectionDialog.ConnectionString);

							if (!string.IsNullOrEmpty(builder2.Password))
								_lastPassword = builder2.Password;

							connectionStringEditor.Text = builder2.ToString(false, PasswordHandling.Masked);
						}
						break;
					default:
						HandlePerformCommandException(null, key, tool, listToolItem);
						break;
				}

				base.PerformCommand(key, tool, listToolItem, tag);
			}
			catch (Exception ex)
			{
				HandlePerformCommandException(ex, key, tool, listToolItem);
			}
		}

		private void connectionStringEditor_TextChanged(object sender, EventArgs e)
		{
			_testSucceeded = false;
		}

		async void okButton_Click(object sender, EventArgs e)
		{
			if (connectionStringEditor.TextLength == 0)
			{
				Program.Engine.SqlServerInfo = null;
			}
			else
			{
				try
				{
					var builder = new CitaviSqlConnectionStringBuilder(connectionStringEditor.Text);

					if (builder.IsPasswordMasked)
					{
						builder.Password = _lastPassword ?? string.Empty;
					}

					var sqlServerInfo = new SqlServerInfo(builder.ToString(false, PasswordHandling.UseCredentialManagerInfo), true);
					Program.Engine.SqlServerInfo = sqlServerInfo;

					var licenseTask = CitaviEngine.LicenseManager.DbServerLicenseCollectionTask;
					if (licenseTask != null)
					{
						var completedTask = await Task.WhenAny(licenseTask, Task.Delay(TimeSpan.FromSeconds(10)));
						if (completedTask != licenseTask)
						{
							Telemetry.TrackTrace("DBServer license collection timed out after 10 seconds", SeverityLevel.Warning);
						}
					}
				}
				catch (Exception ex)
				{
					Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Handled);
					MessageBox.Show(this, ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}

			DialogResult = DialogResult.OK;
		}

		private void showCurrentUsersLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			var builder = new CitaviSqlConnectionStringBuilder(connectionStringEditor.Text);

			if (builder.IsPasswordMasked)
			{
				builder.Password = _lastPassword ?? string.Empty;
			}

			using var currentUsersDialog = new DbServerCurrentUsersDialog(this, builder.ToString(false, PasswordHandling.UseCredentialManagerInfo));
			currentUsersDialog.ShowDialog(this);
		}

		async void testConnectionButton_Click(object sender, EventArgs e)
		{
			try
			{
				await GenericProgressDialog.RunTask(this, TestConnectionAsync);
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		[System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
		private void InitializeComponent()
		{
			this.contentPanel = new System.Windows.Forms.Panel();
			this.licenseEditor = new ZenlaNia.Controls.TextEditor();
			this.usersEditor = new ZenlaNia.Controls.TextEditor();
			this.projectsEditor = new ZenlaNia.Controls.TextEditor();
			this.testProgressBar = new System.Windows.Forms.ProgressBar();
			this.usersLabel = new ZenlaNia.Controls.Label();
			this.projectsLabel = new ZenlaNia.Controls.Label();
			this.showCurrentUsersLabel = new ZenlaNia.Controls.Label();
			this.licenseLabel = new ZenlaNia.Controls.Label();
			this.connectionStringInfoEditor = new ZenlaNia.Controls.TextEditor();
			this.connectionStringEditor = new ZenlaNia.Controls.TextEditor();
			this.testConnectionButton = new ZenlaNia.Controls.Button();
			this.okButton = new ZenlaNia.Controls.Button();
			this.cancelledButton = new ZenlaNia.Controls.Button();
			this.titleLabel = new ZenlaNia.Controls.Label();
			this.testConnectionSucceededLabel = new System.Windows.Forms.Label();
			this.contentPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// contentPanel
			// 
			this.contentPanel.Controls.Add(this.licenseEditor);
			this.contentPanel.Controls.Add(this.usersEditor);
			this.contentPanel.Controls.Add(this.projectsEditor);
			this.contentPanel.Controls.Add(this.testProgressBar);
			this.contentPanel.Controls.Add(this.usersLabel);
			this.contentPanel.Controls.Add(this.projectsLabel);
			this.contentPanel.Controls.Add(this.showCurrentUsersLabel);
			this.contentPanel.Controls.Add(this.licenseLabel);
			this.contentPanel.Controls.Add(this.connectionStringInfoEditor);
			this.contentPanel.Controls.Add(this.connectionStringEditor);
			this.contentPanel.Controls.Add(this.testConnectionButton);
			this.contentPanel.Controls.Add(this.okButton);
			this.contentPanel.Controls.Add(this.cancelledButton);
			this.contentPanel.Controls.Add(this.titleLabel);
			this.contentPanel.Controls.Add(this.testConnectionSucceededLabel);
			this.contentPanel.Cursor = System.Windows.Forms.Cursors.Default;
			this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.contentPanel.Location = new System.Drawing.Point(20, 20);
			this.contentPanel.Name = "contentPanel";
			this.contentPanel.Size = new System.Drawing.Size(533, 468);
			this.contentPanel.TabIndex = 0;
			// 
			// licenseEditor
			// 
			this.licenseEditor.AllowCut = false;
			this.licenseEditor.AllowPaste = false;
			this.licenseEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.licenseEditor.Location = new System.Drawing.Point(155, 353);
			this.licenseEditor.Multiline = true;
			this.licenseEditor.Name = "licenseEditor";
			this.licenseEditor.ReadOnly = true;
			this.licenseEditor.Size = new System.Drawing.Size(378, 67);
			this.licenseEditor.TabIndex = 11;
			// 
			// usersEditor
			// 
			this.usersEditor.AllowCut = false;
			this.usersEditor.AllowPaste = false;
			this.usersEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.usersEditor.Location = new System.Drawing.Point(155, 278);
			this.usersEditor.Multiline = true;
			this.usersEditor.Name = "usersEditor";
			this.usersEditor.ReadOnly = true;
			this.usersEditor.Size = new System.Drawing.Size(378, 36);
			this.usersEditor.TabIndex = 8;
			// 
			// projectsEditor
			// 
			this.projectsEditor.AllowCut = false;
			this.projectsEditor.AllowPaste = false;
			this.projectsEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.projectsEditor.Location = new System.Drawing.Point(155, 248);
			this.projectsEditor.Name = "projectsEditor";
			this.projectsEditor.ReadOnly = true;
			this.projectsEditor.Size = new System.Drawing.Size(378, 21);
			this.projectsEditor.TabIndex = 6;
			// 
			// testProgressBar
			// 
			this.testProgressBar.Location = new System.Drawing.Point(155, 178);
			this.testProgressBar.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
			this.testProgressBar.Name = "testProgressBar";
			this.testProgressBar.Size = new System.Drawing.Size(81, 15);
			this.testProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
			this.testProgressBar.TabIndex = 3;
			this.testProgressBar.Visible = false;
			// 
			// usersLabel
			// 
			this.usersLabel.Location = new System.Drawing.Point(1, 280);
			this.usersLabel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 20);
			this.usersLabel.Name = "usersLabel";
			this.usersLabel.Size = new System.Drawing.Size(56, 15);
			this.usersLabel.TabIndex = 7;
			this.usersLabel.Text = "Benutzer:";
			// 
			// projectsLabel
			// 
			this.projectsLabel.Location = new System.Drawing.Point(0, 250);
			this.projectsLabel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 20);
			this.projectsLabel.Name = "projectsLabel";
			this.projectsLabel.Size = new System.Drawing.Size(53, 15);
			this.projectsLabel.TabIndex = 5;
			this.projectsLabel.Text = "Projekte:";
			// 
			// showCurrentUsersLabel
			// 
			this.showCurrentUsersLabel.Location = new System.Drawing.Point(155, 319);
			this.showCurrentUsersLabel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 20);
			this.showCurrentUsersLabel.Name = "showCurrentUsersLabel";
			this.showCurrentUsersLabel.Size = new System.Drawing.Size(127, 15);
			this.showCurrentUsersLabel.Style = ZenlaNia.Controls.LabelStyle.Link;
			this.showCurrentUsersLabel.TabIndex = 9;
			this.showCurrentUsersLabel.TabStop = true;
			this.showCurrentUsersLabel.Text = "Projektnutzer anzeigen";
			this.showCurrentUsersLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.showCurrentUsersLabel_LinkClicked);
			// 
			// licenseLabel
			// 
			this.licenseLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.licenseLabel.Location = new System.Drawing.Point(1, 355);
			this.licenseLabel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 20);
			this.licenseLabel.Name = "licenseLabel";
			this.licenseLabel.Size = new System.Drawing.Size(42, 15);
			this.licenseLabel.TabIndex = 10;
			this.licenseLabel.Text = "Lizenz:";
			// 
			// connectionStringInfoEditor
			// 
			this.connectionStringInfoEditor.AllowCut = false;
			this.connectionStringInfoEditor.AllowPaste = false;
			this.connectionStringInfoEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.connectionStringInfoEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
			this.connectionStringInfoEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.connectionStringInfoEditor.DetectHiddenLinks = true;
			this.connectionStringInfoEditor.Location = new System.Drawing.Point(0, 41);
			this.connectionStringInfoEditor.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
			this.connectionStringInfoEditor.Multiline = true;
			this.connectionStringInfoEditor.Name = "connectionStringInfoEditor";
			this.connectionStringInfoEditor.ReadOnly = true;
			this.connectionStringInfoEditor.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
			this.connectionStringInfoEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.None;
			this.connectionStringInfoEditor.Size = new System.Drawing.Size(533, 36);
			this.connectionStringInfoEditor.TabIndex = 12;
			this.connectionStringInfoEditor.TabStop = false;
			this.connectionStringInfoEditor.Text = "Geben Sie die Verbindungsinformation ein, die Sie von Ihrem Server-Administrator erhalten haben oder rufen Sie den <a fref=\"OpenDataConnectionDialog\">Verbindungsdialog</a> auf.";
			// 
			// connectionStringEditor
			// 
			this.connectionStringEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.connectionStringEditor.Location = new System.Drawing.Point(0, 87);
			this.connectionStringEditor.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
			this.connectionStringEditor.Multiline = true;
			this.connectionStringEditor.Name = "connectionStringEditor";
			this.connectionStringEditor.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
			this.connectionStringEditor.Size = new System.Drawing.Size(533, 77);
			this.connectionStringEditor.TabIndex = 0;
			this.connectionStringEditor.TextChanged += new System.EventHandler(this.connectionStringEditor_TextChanged);
			// 
			// testConnectionButton
			// 
			this.testConnectionButton.Location = new System.Drawing.Point(0, 174);
			this.testConnectionButton.Name = "testConnectionButton";
			this.testConnectionButton.Size = new System.Drawing.Size(145, 23);
			this.testConnectionButton.TabIndex = 1;
			this.testConnectionButton.Text = "Verbindung testen";
			this.testConnectionButton.Click += new System.EventHandler(this.testConnectionButton_Click);
			// 
			// okButton
			// 
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okButton.Location = new System.Drawing.Point(358, 445);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(85, 23);
			this.okButton.TabIndex = 12;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelledButton
			// 
			this.cancelledButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelledButton.Location = new System.Drawing.Point(448, 445);
			this.cancelledButton.Name = "cancelledButton";
			this.cancelledButton.Size = new System.Drawing.Size(85, 23);
			this.cancelledButton.TabIndex = 13;
			this.cancelledButton.Text = "Cancel";
			// 
			// titleLabel
			// 
			this.titleLabel.Location = new System.Drawing.Point(0, 0);
			this.titleLabel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 20);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(256, 21);
			this.titleLabel.Style = ZenlaNia.Controls.LabelStyle.Title;
			this.titleLabel.TabIndex = 14;
			this.titleLabel.Text = "Verbindung zum Datenbank-Server";
			// 
			// testConnectionSucceededLabel
			// 
			this.testConnectionSucceededLabel.AutoSize = true;
			this.testConnectionSucceededLabel.ForeColor = System.Drawing.Color.Green;
			this.testConnectionSucceededLabel.Location = new System.Drawing.Point(155, 178);
			this.testConnectionSucceededLabel.Name = "testConnectionSucceededLabel";
			this.testConnectionSucceededLabel.Size = new System.Drawing.Size(196, 15);
			this.testConnectionSucceededLabel.TabIndex = 4;
			this.testConnectionSucceededLabel.Text = "Der Verbindungstest war erfolgreich";
			this.testConnectionSucceededLabel.Visible = false;
			// 
			// DbServerConnectionDialog
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelledButton;
			this.ClientSize = new System.Drawing.Size(573, 498);
			this.Controls.Add(this.contentPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DbServerConnectionDialog";
			this.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Verbindung zum Datenbank-Server";
			this.contentPanel.ResumeLayout(false);
			this.contentPanel.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
