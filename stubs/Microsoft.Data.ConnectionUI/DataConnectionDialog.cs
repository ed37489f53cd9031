// Stands in for Microsoft.Data.ConnectionUI (DataConnectionDialog, DataSource, DataProvider): a plain
// WinForms dialog that edits a SQL Server connection string (server, sign-in, database).
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.Data.ConnectionUI
{
	public class DataProvider
	{
		DataProvider(string name, string displayName) { Name = name; DisplayName = displayName; }
		public string Name { get; }
		public string DisplayName { get; }
		public static DataProvider SqlDataProvider { get; } = new DataProvider("System.Data.SqlClient", ".NET Framework Data Provider for SQL Server");
		public override string ToString() => DisplayName;
	}

	public class DataSource
	{
		DataSource(string name, string displayName, DataProvider provider) { Name = name; DisplayName = displayName; Providers.Add(provider); }
		public string Name { get; }
		public string DisplayName { get; }
		public ICollection<DataProvider> Providers { get; } = new List<DataProvider>();
		public static DataSource SqlDataSource { get; } = new DataSource("MicrosoftSqlServer", "Microsoft SQL Server", DataProvider.SqlDataProvider);

		/// <summary>Adds the data sources this dialog can edit (SQL Server).</summary>
		public static void AddStandardDataSources(DataConnectionDialog dialog)
		{
			// Only SQL Server is added here, unlike the real method, which also adds other
			// standard sources such as Access and ODBC.
			if (!dialog.DataSources.Contains(SqlDataSource))
				dialog.DataSources.Add(SqlDataSource);
		}

		public override string ToString() => DisplayName;
	}

	public class DataConnectionDialog : Form
	{
		readonly TextBox _server = new TextBox(), _user = new TextBox(), _password = new TextBox { UseSystemPasswordChar = true }, _database = new TextBox();
		readonly CheckBox _integrated = new CheckBox { Text = "Windows authentication", AutoSize = true };
		readonly SqlConnectionStringBuilder _builder = new SqlConnectionStringBuilder();

		public DataConnectionDialog()
		{
			Text = "Connection Properties";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = MaximizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8), AutoSize = true };
			void Row(string label, Control control) { table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left }); control.Width = 260; table.Controls.Add(control); }
			Row("Server name:", _server);
			table.Controls.Add(new Label());
			table.Controls.Add(_integrated);
			Row("User name:", _user);
			Row("Password:", _password);
			Row("Database name:", _database);
			// This dialog has no Test Connection or Advanced button, both of which the real dialog
			// offers.
			var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
			var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
			var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Bottom, AutoSize = true };
			buttons.Controls.Add(cancel);
			buttons.Controls.Add(ok);
			Controls.Add(table);
			Controls.Add(buttons);
			AcceptButton = ok;
			CancelButton = cancel;
			ClientSize = new Size(400, 200);
			_integrated.CheckedChanged += (s, e) => _user.Enabled = _password.Enabled = !_integrated.Checked;
			FormClosing += (s, e) => { if (DialogResult == DialogResult.OK) ReadControls(); };
		}

		public ICollection<DataSource> DataSources { get; } = new List<DataSource>();
		/// <summary>
		/// These two are plain values here that the dialog neither shows nor reads, whereas the
		/// real dialog lets the user choose the source and provider.
		/// </summary>
		public DataSource SelectedDataSource { get; set; }
		public DataProvider SelectedDataProvider { get; set; }

		/// <summary>The connection string; setting it fills the dialog, closing with OK writes the edits back.</summary>
		public string ConnectionString
		{
			get => _builder.ConnectionString;
			set
			{
				_builder.ConnectionString = value ?? string.Empty;
				_server.Text = _builder.DataSource;
				_integrated.Checked = _builder.IntegratedSecurity;
				_user.Text = _builder.UserID;
				_password.Text = _builder.Password;
				_database.Text = _builder.InitialCatalog;
			}
		}

		void ReadControls()
		{
			_builder.DataSource = _server.Text.Trim();
			_builder.IntegratedSecurity = _integrated.Checked;
			if (_integrated.Checked)
			{
				_builder.Remove("User ID");
				_builder.Remove("Password");
			}
			else
			{
				_builder.UserID = _user.Text;
				_builder.Password = _password.Text;
			}
			if (string.IsNullOrWhiteSpace(_database.Text)) _builder.Remove("Initial Catalog");
			else _builder.InitialCatalog = _database.Text.Trim();
		}

		public static DialogResult Show(DataConnectionDialog dialog) => Show(dialog, null);
		public static DialogResult Show(DataConnectionDialog dialog, IWin32Window owner) => dialog.ShowDialog(owner);
	}
}
