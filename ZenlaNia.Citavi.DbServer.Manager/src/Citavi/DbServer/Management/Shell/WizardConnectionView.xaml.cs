/*
 * Runs a WPF wizard that collects SQL Server connection details and checks them against a live
 * server. It then lets the user pick an existing database or name a new one, and connects to,
 * creates or converts that database. Dependency properties, bound through root.DataContext, hold
 * the form state. The private _server field holds the server object built from the last accepted
 * connection string, and database listing and validation read from it. Routed command handlers
 * move CurrentWizardProcessStep from Welcome to ServerConnection to Database; only a successful
 * Next from ServerConnection reaches Database, and that step sets _server and fills
 * ServerDatabases. Confirm validates the chosen database and then runs
 * InitializeWizardProcessAsync, which reports progress into Process and sets DialogResult.
 */
using Microsoft.Data.SqlClient;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.DbServer.Management.Shell.Properties;
using ZenlaNia.Citavi.Persistence;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace ZenlaNia.Citavi.DbServer.Management.Shell;

public partial class WizardConnectionView : Window
{
	#region Properties

	/// <summary>
	/// Set by NextPage from the server type: false for Express servers, where the wizard clears the
	/// new name and forces an existing database.
	/// </summary>
	public static readonly DependencyProperty CanCreateDatabaseProperty = DependencyProperty.Register(nameof(CanCreateDatabase), typeof(bool), typeof(WizardConnectionView), new PropertyMetadata(false));
	/// <summary>
	/// The Next, Previous and Confirm handlers and their CanExecute checks switch on this value;
	/// Error is set only when the database process throws, and it disables Previous.
	/// </summary>
	public static readonly DependencyProperty CurrentWizardProcessStepProperty = DependencyProperty.Register(nameof(CurrentWizardProcessStep), typeof(WizardProcessSteps), typeof(WizardConnectionView), new PropertyMetadata(WizardProcessSteps.Welcome));
	public static readonly DependencyProperty ServerProperty = DependencyProperty.Register(nameof(Server), typeof(WizardServer), typeof(WizardConnectionView), new PropertyMetadata(new WizardServer()));
	public static readonly DependencyProperty ServerAccessProperty = DependencyProperty.Register(nameof(ServerAccess), typeof(WizardServerAccess), typeof(WizardConnectionView), new PropertyMetadata(new WizardServerAccess()));
	/// <summary>
	/// Filled in place by RefreshDatabaseListAsync and then handed to Database.ServerDatabases, so
	/// both refer to the same list for name lookups.
	/// </summary>
	public static readonly DependencyProperty ServerDatabasesProperty = DependencyProperty.Register(nameof(ServerDatabases), typeof(List<Database>), typeof(WizardConnectionView), new PropertyMetadata(new List<Database>()));
	/// <summary>
	/// Holds only names of databases typed Citavi5 or Citavi6; each refresh assigns a new
	/// collection instead of editing this one.
	/// </summary>
	public static readonly DependencyProperty CitaviCompatibleServerDatabasesProperty = DependencyProperty.Register(nameof(CitaviCompatibleServerDatabases), typeof(ObservableCollection<string>), typeof(WizardConnectionView), new PropertyMetadata(new ObservableCollection<string>()));
	public static readonly DependencyProperty DatabaseProperty = DependencyProperty.Register(nameof(Database), typeof(WizardDatabase), typeof(WizardConnectionView), new PropertyMetadata(new WizardDatabase()));
	public static readonly DependencyProperty ProcessProperty = DependencyProperty.Register(nameof(Process), typeof(WizardProcess), typeof(WizardConnectionView), new PropertyMetadata(new WizardProcess()));
	/// <summary>
	/// True while Confirm or Next awaits validation; it disables Cancel, Open, Previous and Next
	/// from ServerConnection, and it makes Window_Closing refuse to close.
	/// </summary>
	public static readonly DependencyProperty IsUpdatingProperty = DependencyProperty.Register(nameof(IsUpdating), typeof(bool), typeof(WizardConnectionView), new PropertyMetadata(false));

	#region CanCreateDatabase
	public bool CanCreateDatabase
	{
		get => (bool)GetValue(CanCreateDatabaseProperty);
		set => SetValue(CanCreateDatabaseProperty, value);
	}
	#endregion

	#region CurrentWizardProcessStep
	public WizardProcessSteps CurrentWizardProcessStep
	{
		get => (WizardProcessSteps)GetValue(CurrentWizardProcessStepProperty);
		set => SetValue(CurrentWizardProcessStepProperty, value);
	}
	#endregion

	#region Server
	public WizardServer Server
	{
		get => (WizardServer)GetValue(ServerProperty);
		set => SetValue(ServerProperty, value);
	}
	#endregion

	#region ServerAccess
	public WizardServerAccess ServerAccess
	{
		get => (WizardServerAccess)GetValue(ServerAccessProperty);
		set => SetValue(ServerAccessProperty, value);
	}
	#endregion

	#region ServerDatabases
	public List<Database> ServerDatabases
	{
		get => (List<Database>)GetValue(ServerDatabasesProperty);
		set => SetValue(ServerDatabasesProperty, value);
	}
	#endregion

	#region CitaviCompatibleServerDatabases
	public ObservableCollection<string> CitaviCompatibleServerDatabases
	{
		get => (ObservableCollection<string>)GetValue(CitaviCompatibleServerDatabasesProperty);
		set => SetValue(CitaviCompatibleServerDatabasesProperty, value);
	}
	#endregion

	#region Database
	public WizardDatabase Database
	{
		get => (WizardDatabase)GetValue(DatabaseProperty);
		set => SetValue(DatabaseProperty, value);
	}
	#endregion

	#region Process
	public WizardProcess Process
	{
		get => (WizardProcess)GetValue(ProcessProperty);
		set => SetValue(ProcessProperty, value);
	}
	#endregion

	#region IsUpdating
	public bool IsUpdating
	{
		get => (bool)GetValue(IsUpdatingProperty);
		set => SetValue(IsUpdatingProperty, value);
	}
	#endregion
	#endregion

	/// <summary>
	/// Null until a connection check in NextPage or the Open dialog succeeds; BuildConnectionString
	/// starts from its connection string, so keywords other than data source and credentials carry
	/// over.
	/// </summary>
	private Server _server;

	private RightsManager _rightsManager;
	/// <summary>
	/// Initialize resets every wizard property after the XAML is loaded; setting root.DataContext
	/// to this makes the bindings resolve against these dependency properties.
	/// </summary>
	public WizardConnectionView()
	{
		InitializeComponent();
		Initialize();
		_rightsManager = new RightsManager();
		root.DataContext = this;
		Title = App.Title;
	}

	/// <summary>
	/// Runs the default constructor first, then pre-fills the instance name from a previously known
	/// connection string.
	/// </summary>
	public WizardConnectionView(string connectionString) : this()
	{
		AnalysePreConnectionString(connectionString);
	}

	/// <summary>
	/// A Uri parameter is opened through the shell; the string "ManualURI" opens the ManualURL
	/// setting instead. Exceptions are sent to telemetry and shown to the user.
	/// </summary>
	private void BrowseTo_Executed(object sender, ExecutedRoutedEventArgs e)
	{
		try
		{
			var url = e.Parameter as Uri;
			if (url == null)
			{
				var param = e.Parameter as string;
				// for manual we use this parameter to be localized
				if (param != null && param.Equals("ManualURI", StringComparison.OrdinalIgnoreCase))
				{
					System.Diagnostics.Process.Start(Properties.Settings.Default.ManualURL);
					return;
				}
			}
			System.Diagnostics.Process.Start(url.ToString());
		}
		catch (Exception ex)
		{
			Telemetry.TrackException(ex);
			MessageBox.Show(this, ex.Message, App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
		}
	}

	/// <summary>
	/// Cancel stays available while the database process runs, because the handler then asks for
	/// confirmation, but it is blocked during validation.
	/// </summary>
	private void Cancel_CanExecute(object sender, CanExecuteRoutedEventArgs e)
	{
		e.CanExecute = !IsUpdating;
	}

	/// <summary>
	/// While the process runs, a confirmed answer calls Process.Cancel and the window stays open.
	/// Otherwise setting DialogResult closes the dialog, returning Process.IsComplete to the
	/// caller.
	/// </summary>
	private void Cancel_Executed(object sender, ExecutedRoutedEventArgs e)
	{
		if (Process.IsRunning)
		{
			var result = MessageBox.Show(this, ZenlaNia.Resources.DbServerManager.DbServerManager_CancelProcess, App.Title, MessageBoxButton.YesNo, MessageBoxImage.Question);

			if (result == MessageBoxResult.Yes)
			{
				Process.Cancel();
			}
		}
		else
		{
			DialogResult = Process.IsComplete;
		}
	}

	/// <summary>
	/// Validates the database page and may show the backup warning; the long process starts only
	/// after the finally block has cleared the busy state.
	/// </summary>
	private async void Confirm_Executed(object sender, ExecutedRoutedEventArgs e)
	{
		var token = System.Threading.CancellationToken.None;
		Cursor = Cursors.Wait;
		IsUpdating = true;

		try
		{
			switch (CurrentWizardProcessStep)
			{
				case WizardProcessSteps.Database:
					var (successful, message) = await IsDatabaseInputValidAsync(token);

					if (!successful)
					{
						MessageBox.Show(this, message, App.Title, MessageBoxButton.OK, MessageBoxImage.Hand);
						return;
					}

					// Converting a Citavi 5 database requires the user to accept the backup
					// warning; an explicit false from the dialog aborts before anything runs.
					if (Database.ConvertToCitavi6)
					{
						var warningView = new ConvertionBackupWarningView
						{
							Owner = this
						};
						if (warningView.ShowDialog() == false)
						{
							return;
						}
					}
					break;
			}
		}
		catch (Exception ex)
		{
			Telemetry.TrackException(ex);
			MessageBox.Show(this, ex.Message, App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
			return;
		}
		finally
		{
			IsUpdating = false;
			Cursor = Cursors.Arrow;
			// Forces WPF to re-evaluate every CanExecute handler so the buttons reflect the
			// cleared IsUpdating flag right away.
			CommandManager.InvalidateRequerySuggested();
		}

		// Runs after the finally block, so the busy flag and wait cursor are already cleared when
		// the long process starts. Returning early from a failed or throwing check or a declined
		// backup warning skips this call.
		await InitializeWizardProcessAsync();
	}

	/// <summary>
	/// Confirm is enabled only on the Database page, with a valid name in the Exist or New state,
	/// and never while the process runs.
	/// </summary>
	private void Confirm_CanExecute(object sender, CanExecuteRoutedEventArgs e)
	{
		e.CanExecute = CurrentWizardProcessStep == WizardProcessSteps.Database && IsDatabasesInputCompleted() && !Process.IsRunning;
	}

	/// <summary>
	/// Advances one page after the checks for the current page pass; any exception leaves the page
	/// unchanged and is shown to the user.
	/// </summary>
	private async void NextPage_Executed(object sender, ExecutedRoutedEventArgs e)
	{
		Cursor = Cursors.Wait;
		IsUpdating = true;
		try
		{
			switch (CurrentWizardProcessStep)
			{
				case WizardProcessSteps.Welcome:
					CurrentWizardProcessStep = WizardProcessSteps.ServerConnection;
					break;

				case WizardProcessSteps.ServerConnection:

					// Opens a real connection; a failure throws into the catch block, so the
					// wizard stays on ServerConnection and _server is not replaced.
					await IsServerConnectionInputValidAsync(System.Threading.CancellationToken.None);
					// Depends on _server, which the previous call has just rebuilt from the
					// current inputs.
					await RefreshDatabaseListAsync(System.Threading.CancellationToken.None);
					// Example: on an Express server CanCreateDatabase becomes false,
					// NewDatabaseName is cleared and State is forced to Exist.
					CanCreateDatabase = !(_server.Properties.Type == ServerType.Express);

					if (!CanCreateDatabase)
					{
						Database.NewDatabaseName = string.Empty;
						Database.State = WizardDatabaseState.Exist;
					}

					// Passes the same list instance, so later lookups by name in
					// InitializeWizardProcessAsync see the refreshed entries.
					Database.ServerDatabases = ServerDatabases;
					CurrentWizardProcessStep = WizardProcessSteps.Database;

					break;
				// Only validates and shows the failure message; it does not change the page.
				case WizardProcessSteps.Database:
					var (successful, message) = await IsDatabaseInputValidAsync(System.Threading.CancellationToken.None);

					if(!successful)
					{
						MessageBox.Show(this, message, App.Title, MessageBoxButton.OK, MessageBoxImage.Hand);
						return;
					}

					break;
			}
		}
		catch (Exception ex)
		{
			Telemetry.TrackException(ex);
			MessageBox.Show(this, ex.Message, App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
		}
		finally
		{
			IsUpdating = false;
			Cursor = Cursors.Arrow;
			CommandManager.InvalidateRequerySuggested();
		}
	}
	/// <summary>
	/// Welcome is always enabled and ServerConnection needs a valid Server and no running check;
	/// Database and every later step return false, so Confirm is the only way forward from
	/// Database.
	/// </summary>
	private void NextPage_CanExecute(object sender, CanExecuteRoutedEventArgs e)
	{
		switch (CurrentWizardProcessStep)
		{
			case WizardProcessSteps.Welcome:
				e.CanExecute = true;
				break;

			case WizardProcessSteps.ServerConnection:
				e.CanExecute = IsServerConnectionInputComplete() && !IsUpdating;
				break;

			default:
				e.CanExecute = false;
				break;
		}
	}

	private void Open_CanExecute(object sender, CanExecuteRoutedEventArgs e)
	{
		e.CanExecute = !IsUpdating;
	}

	/// <summary>
	/// Seeds the connection dialog with a string built from the current inputs, then parses the
	/// returned string back into the form; a null or empty result means the user cancelled.
	/// </summary>
	private async void Open_Executed(object sender, ExecutedRoutedEventArgs e)
	{
		try
		{
			string connectionString = BuildConnectionString();
			connectionString = ServerConnectionDialog.Show(this.ToFormsParent(), connectionString);

			if (string.IsNullOrEmpty(connectionString))
			{
				return;
			}

			// Assigned before the fields are parsed, so later BuildConnectionString calls start
			// from the dialog's full connection string.
			_server = await SqlConnectionParser.ConvertToServerConnectionAsync(connectionString);

			var parser = new SqlConnectionStringBuilder(connectionString);
			// Integrated security maps to the ActiveDirectory login type; otherwise the SQL user
			// name and password are copied from the string.
			if (parser.IntegratedSecurity)
			{
				ServerAccess.LoginType = LoginType.ActiveDirectory;
			}
			else
			{
				ServerAccess.LoginType = LoginType.SQL;
				ServerAccess.SqlLoginName = parser.UserID;
				ServerAccess.SqlLoginPassword = parser.Password;
			}

			var dataSource = parser.DataSource;
			// Examples: "myhost\SQLEXPRESS" gives ["myhost", "SQLEXPRESS"], which sets instance
			// SQLEXPRESS and clears the port; "myhost,1433" gives ["myhost", "1433"], which sets
			// port 1433 and clears the instance.
			var parts = dataSource.Split(new string[] { @"\\", @"\", @":", @"," }, StringSplitOptions.RemoveEmptyEntries).ToList();

			if (parts.Count > 0)
			{
				// The match is case-insensitive; a local match keeps the previous
				// NetworkServerName and switches only the location.
				if (parts[0].Equals(Server.LocalServerName, StringComparison.OrdinalIgnoreCase))
				{
					Server.ServerLocation = WizardServerLocation.Local;
				}
				else
				{
					Server.NetworkServerName = parts[0];
					Server.ServerLocation = WizardServerLocation.Network;
				}
			}
			if (parts.Count > 1)
			{
				var port = -1;
				if (int.TryParse(parts[1], out port))
				{
					Server.NetworkServerPort = port.ToString();
					Server.InstanceName = null; // no port and not instance in common format
				}
				else
				{
					Server.InstanceName = parts[1]; // seems a not numeric value, instance name
					Server.NetworkServerPort = null;
				}
			}
			// maybe in other standard format also port e.g. localhost:54XXX or localhost,54XXX
			if (parts.Count > 2)
			{
				// A numeric third part sets the port but keeps the instance set from the second
				// part; for example, "myhost\inst,1433" yields instance inst and port 1433.
				var port = -1;
				if (int.TryParse(parts[2], out port))
				{
					Server.NetworkServerPort = port.ToString();
				}
			}
		}
		catch (Exception ex)
		{
			Telemetry.TrackException(ex);
			MessageBox.Show(this, ex.Message, App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
		}
	}

	/// <summary>
	/// Steps back one page; any other step is left as it is.
	/// </summary>
	private void PreviousPage_Executed(object sender, ExecutedRoutedEventArgs e)
	{
		switch (CurrentWizardProcessStep)
		{
			case WizardProcessSteps.ServerConnection:
				CurrentWizardProcessStep = WizardProcessSteps.Welcome;
				break;

			case WizardProcessSteps.Database:
				CurrentWizardProcessStep = WizardProcessSteps.ServerConnection;
				break;
		}
	}

	/// <summary>
	/// Blocked on Welcome and Error, while the process runs and while validation is busy.
	/// </summary>
	private void PreviousPage_CanExecute(object sender, CanExecuteRoutedEventArgs e)
	{
		e.CanExecute = CurrentWizardProcessStep != WizardProcessSteps.Welcome && !Process.IsRunning && CurrentWizardProcessStep != WizardProcessSteps.Error && !IsUpdating;
	}

	/// <summary>
	/// While the process runs, a Yes answer cancels it and lets the window close, and a No answer
	/// keeps it open. While validation is busy, closing is always refused after a notice.
	/// </summary>
	private void Window_Closing(object sender, CancelEventArgs e)
	{
		if (Process.IsRunning)
		{
			var result = MessageBox.Show(this, ZenlaNia.Resources.DbServerManager.DbServerManager_CancelProcess, App.Title, MessageBoxButton.YesNo, MessageBoxImage.Question);

			if (result == MessageBoxResult.Yes)
			{
				Process.Cancel();
			}
			else
			{
				e.Cancel = true;
			}
		}
		else if (IsUpdating)
		{
			var result = MessageBox.Show(this, ZenlaNia.Resources.DbServerManager.DbServerManager_CancelDialogAfterProcess, App.Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
			e.Cancel = true;
		}
	}

	/// <summary>
	/// Example: data source "host\inst" sets InstanceName to "inst"; a data source without a
	/// backslash uses "CitaviServer". Failures are only tracked, so the default Server stays
	/// unchanged.
	/// </summary>
	private void AnalysePreConnectionString(string connectionString)
	{
		try
		{
			// Get source from database created in Citavi 5 also the known database if there is not a local Citavi 6 server existing 
			var dataSource = SqlConnectionParser.GetDataSource(connectionString);
			Server.InstanceName = dataSource.Contains(@"\")
				? dataSource.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries).LastOrDefault()
				: "CitaviServer";
		}
		catch(Exception ex)
		{
			Telemetry.TrackException(ex);
		}
	}

	/// <summary>
	/// Data source comes from Server.ToString(). For SQL login, an empty name or password leaves
	/// the value inherited from _server in place, and the integrated security keyword is removed;
	/// the builder matches keywords case-insensitively.
	/// </summary>
	private string BuildConnectionString()
	{
		var dataSource = Server.ToString();

		var connectionParser = _server != null ? new SqlConnectionStringBuilder(_server.ConnectionString) : new SqlConnectionStringBuilder();
		connectionParser.DataSource = dataSource;

		if(ServerAccess.LoginType == LoginType.SQL)
		{
			if (!string.IsNullOrEmpty(ServerAccess.SqlLoginName))
			{
				connectionParser.UserID = ServerAccess.SqlLoginName;
			}
			if (!string.IsNullOrEmpty(ServerAccess.SqlLoginPassword))
			{
				connectionParser.Password = ServerAccess.SqlLoginPassword;
			}
			connectionParser.Remove("integrated Security");
		}
		else
		{
			connectionParser.IntegratedSecurity = true;
		}

		return connectionParser.ConnectionString;
	}
	/// <summary>
	/// Replaces the wizard objects with new instances but clears the two database lists in place.
	/// </summary>
	private void Initialize()
	{
		CurrentWizardProcessStep = WizardProcessSteps.Welcome;
		Server = new WizardServer();
		ServerAccess = new WizardServerAccess();
		ServerDatabases.Clear();
		CitaviCompatibleServerDatabases.Clear();
		Database = new WizardDatabase();
		Process = new WizardProcess();
	}
	/// <summary>
	/// Maximum of 3 matches the largest number of progress reports: connect to server, convert,
	/// then connect. Each report advances Value, and Progress&lt;T&gt; raises its callback on the
	/// context it was created in. Value is then forced to Maximum, because runs without conversion
	/// report only twice.
	/// </summary>
	public async Task InitializeWizardProcessAsync()
	{
		try
		{
			Process.Reset();
			Process.IsRunning = true;
			Process.Maximum = 3;
			await RunWizardProcessAsync(BuildConnectionString(), Database.ToString(), Process.CancellationToken, new Progress<string>((message) =>
			{
				Process.Message = message;
				Process.Value++;
			}), Database.ConvertToCitavi6, Database.ServerDatabases.SingleOrDefault(i => i.Name == Database.ToString()));
			Process.Value = Process.Maximum;
			Process.Message = ZenlaNia.Resources.DbServerManager.DbServerManager_Wizard_Process_Completed;
			await Task.Delay(2);
			Process.IsSuccesfull = !Process.CancellationToken.IsCancellationRequested;
			Process.IsRunning = false;
			// The result is the connection string with the chosen database as initial catalog;
			// setting DialogResult to true closes the dialog.
			Process.Result = SqlConnectionParser.AddInitialCatalog(BuildConnectionString(), Database.ToString());
			DialogResult = true;
		}
		catch (OperationCanceledException)
		{
			Process.Message = ZenlaNia.Resources.DbServerManager.DbServerManager_Wizard_Process_Canceled;
			Process.IsRunning = false;
			Process.IsSuccesfull = false;
			DialogResult = false;
		}
		catch (Exception ex)
		{
			Telemetry.TrackException(ex, SeverityLevel.Error);
			Process.IsRunning = false;
			Process.IsSuccesfull = false;
			Process.IsComplete = false;
			Process.Error = ex.ToString();
			CurrentWizardProcessStep = WizardProcessSteps.Error;
		}
		finally
		{
			var message = Process.Message;
			Process.Reset();
			Process.Message = message;
			Process.IsComplete = Process.IsSuccesfull;
		}
	}
	private bool IsServerConnectionInputComplete()
	{
		return Server.IsValid;
	}

	/// <summary>
	/// Opening and disposing a connection proves the server is reachable and the credentials work;
	/// any failure propagates to NextPage. After the check, _server is rebuilt from the string with
	/// the pooling keyword removed.
	/// </summary>
	private async Task IsServerConnectionInputValidAsync(System.Threading.CancellationToken cancellationToken)
	{
		var connectionString = BuildConnectionString();
		var isPooling = SqlConnectionParser.GetPooling(connectionString);
		if (isPooling)
		{
			// Setting to never reuse a connection from the pool.
			connectionString = SqlConnectionParser.SetPooling(connectionString, false);
		}

		using (var sqlConnection = new SqlConnection(connectionString))
		{
			await sqlConnection.OpenAsync(cancellationToken);
		}
		if (isPooling)
		{
			// Resetting the state back.
			connectionString = SqlConnectionParser.RemovePooling(connectionString);
		}

		_server = await SqlConnectionParser.ConvertToServerConnectionAsync(connectionString, cancellationToken);

	}

	/// <summary>
	/// Requires a valid Database and a state of Exist or New; any other state keeps Confirm
	/// disabled.
	/// </summary>
	private bool IsDatabasesInputCompleted()
	{
		return Database.IsValid && (Database.State == WizardDatabaseState.Exist || Database.State == WizardDatabaseState.New);
	}

	/// <summary>
	/// Runs three checks in order and returns the first failure: invalid characters, the
	/// server-side validity check through _server, then for new databases a case-insensitive name
	/// clash. Example: a new name "Refs" while "REFS" exists returns DatabaseIsInUse.
	/// </summary>
	private async Task<(bool successful, string message)> IsDatabaseInputValidAsync(System.Threading.CancellationToken cancellationToken)
	{
		string message = null;
		var invalidCharacters = SqlNameParser.GetInvalidCharacters(Database.Name);

		if (invalidCharacters.Any())
		{
			message = $"{ZenlaNia.Resources.DbServerManager.DbServerManager_DatabaseInvalidCharacters}\n{invalidCharacters.ToString(" ")}";
			return (false, message);
		}
		var isValid = await _server.IsDatabaseValidAsync(Database.Name, cancellationToken);
		if (!isValid)
		{
			message = ZenlaNia.Resources.DbServerManager.DbServerManager_Wizard_InvalidDatabase.FormatString(Database.Name);
			return (false, message);
		}

		if (Database.State == WizardDatabaseState.New && ServerDatabases.FirstOrDefault(db => db.Name.Equals(Database.Name, StringComparison.OrdinalIgnoreCase)) != null)
		{
			message = ZenlaNia.Resources.DbServerManager.DbServerManager_DatabaseIsInUse;
			return (false, message);
		}
		message = null;
		return (true, message);
	}

	/// <summary>
	/// GetIsCitavi5DatabaseAsync is awaited for each database not typed Access before the filter
	/// reads Properties.Type. The first compatible name is preselected, or null when none exists.
	/// </summary>
	private async Task RefreshDatabaseListAsync(System.Threading.CancellationToken cancellationToken)
	{
		var databases = (await _server.GetDatabasesAsync(cancellationToken)).ToList();

		ServerDatabases.Clear();
		ServerDatabases.AddRange(databases);

		foreach (var database in ServerDatabases)
		{
			if (database.Properties.Type != DatabaseType.Access)
				await database.GetIsCitavi5DatabaseAsync(cancellationToken);
		}

		CitaviCompatibleServerDatabases = new ObservableCollection<string>(ServerDatabases.Where(sdb => sdb.Properties.Type == DatabaseType.Citavi6 ||  sdb.Properties.Type == DatabaseType.Citavi5).Select(db => db.Name).ToList());
		Database.ExistingDatabaseName = CitaviCompatibleServerDatabases.FirstOrDefault();
	}

	/// <summary>
	/// Traces a copy of the connection string with Password removed. It derives the syntax version
	/// from the server, then creates the schema in an empty existing database, converts a non-empty
	/// one on request, or creates a missing database. Cancellation is checked between steps.
	/// </summary>
	private static async Task RunWizardProcessAsync(string connectionString, string databaseName, System.Threading.CancellationToken cancellationToken, IProgress<string> progress, bool convertToCitavi6, Database database)
	{
		cancellationToken.ThrowIfCancellationRequested();

		var connectionStringWithInitialCatalog = SqlConnectionParser.AddInitialCatalog(connectionString, databaseName);
		var loggedConnectionString = new SqlConnectionStringBuilder(connectionStringWithInitialCatalog);
		loggedConnectionString.Remove("Password");
		Telemetry.TrackTrace("DatabaseWizard.RunWizardProcessAsync()", SeverityLevel.Information, ("connectionStringWithInitialCatalog", loggedConnectionString.ConnectionString));
		var server = await SqlConnectionParser.ConvertToServerConnectionAsync(connectionStringWithInitialCatalog, cancellationToken);
		Telemetry.TrackTrace("DatabaseWizard.RunWizardProcessAsync()", SeverityLevel.Information, ("ServerType", server.Properties.Type));

		var syntaxVersion = server.ConvertToSyntaxVersion();
		Telemetry.TrackTrace("DatabaseWizard.RunWizardProcessAsync()", SeverityLevel.Information, ("SyntaxVersion", syntaxVersion));

		cancellationToken.ThrowIfCancellationRequested();

		progress.ReportSafe(ZenlaNia.Resources.DbServerManager.DbServerManager_Wizard_Process_ConnectToServer.FormatString(SqlConnectionParser.GetDataSource(connectionStringWithInitialCatalog)));

		var isDatabaseAvailable = await server.IsDatabaseAvailableAsync(databaseName, cancellationToken);

		if (isDatabaseAvailable)
		{
			cancellationToken.ThrowIfCancellationRequested();
			var isEmpty = await server.IsDatabaseEmptyAsync(databaseName, cancellationToken);

			if (isEmpty)
			{
				cancellationToken.ThrowIfCancellationRequested();
				// Pooling is turned off and the initial catalog is removed, so the creator
				// connects at server level with a fresh connection.
				connectionStringWithInitialCatalog = SqlConnectionParser.SetPooling(connectionStringWithInitialCatalog, false);
				var creator = new SqlServerDatabaseCreator(SqlConnectionParser.RemoveInitialCatalog(connectionStringWithInitialCatalog), databaseName)
				{
					IsDatabaseCreated = true,
					SyntaxVersion = syntaxVersion
				};
				await creator.CreateAsync(cancellationToken);
				await server.GetDatabasesAsync(cancellationToken, databaseName);
			}
			else if(convertToCitavi6)
			{
				progress.ReportSafe(ZenlaNia.Resources.DbServerManager.DbServerManager_Wizard_ConvertingDatabase);
				try
				{
					await server.ConvertC5DatabaseToC6Database(connectionString, databaseName, cancellationToken);
					await SettingsProvider.CleanCitavi5SettingsAsync(cancellationToken);
				}
				catch
				{
					// On a failed conversion the batch log is saved to a file named after the
					// database, and the original exception is then rethrown.
					await Task.Run(() => SqlServerExtensions.BatchLogger.Save(SqlServerExtensions.CreateC5ToC6LogFileName(databaseName)));
					throw;
				}
			}
			progress.ReportSafe(ZenlaNia.Resources.DbServerManager.DbServerManager_Wizard_Process_ConnectToDatabase.FormatString(databaseName));
		}
		else
		{
			progress.ReportSafe(ZenlaNia.Resources.DbServerManager.DbServerManager_Wizard_Process_CreateDatabase.FormatString(databaseName));
			// This branch builds the creator without IsDatabaseCreated, unlike the empty-database
			// branch above.
			connectionStringWithInitialCatalog = SqlConnectionParser.SetPooling(connectionStringWithInitialCatalog, false);
			var creator = new SqlServerDatabaseCreator(SqlConnectionParser.RemoveInitialCatalog(connectionStringWithInitialCatalog), databaseName)
			{
				SyntaxVersion = syntaxVersion
			};
			await creator.CreateAsync(cancellationToken);
			await server.GetDatabasesAsync(cancellationToken, databaseName);
		}
	}
}
