/*
 * Manages a set of SQL Server connections for a desktop management window: it loads saved
 * connections, chooses a current server, schema and permission, and exposes commands for schema,
 * database, backup, user and settings work. InitializeSettingsAsync must run before
 * InitializeAsync, because it creates the Servers collection that InitializeAsync reads and
 * extends with connections from the command line, the admin settings and a second settings store
 * offered for import. InitializeAsync then picks the current server through SetCurrentServerAsync.
 * All commands share CurrentServer, CurrentSchema and RightsManager. Long operations set
 * IsUpdating with an UpdateMessage, report failures to telemetry and OnExceptionNotified, and
 * usually finish by refreshing through Refresh_Execute. Canceling writes the connection list,
 * backup configuration and UI language back when the window closes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;
using Microsoft.Data.SqlClient;
using ZenlaNia.Citavi.Persistence;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Resources;
using System.Data.Common;

namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    using IO = System.IO;
    /// <summary>
    /// Properties with a backing field go through the base class's Set helper. UserSettings and
    /// IsTracingActivated write their field directly and raise OnPropertyChanged themselves.
    /// Command availability comes from RightsManager, which the constructor creates and
    /// CurrentSchema keeps in step with the selection.
    /// </summary>
    public class MainViewModel : ViewModelBase
    {
        #region fields
        /// <summary>
        /// Set once in InitializeAsync from a File.Exists check on BackupHelper.exe in the
        /// application's base directory. ConfigBackup_Execute uses it both to show the
        /// backup-program option and to decide whether SaveAndRun may start that program.
        /// </summary>
        private bool _isBackupProgramAvailable;
        private string _backupProgramPath;
        private CultureInfo _currentCulture;
        /// <summary>
        /// Holds the first permission of the current schema, as chosen in SetCurrentServerAsync.
        /// Every path that clears the current server also sets this to null.
        /// </summary>
        private Permission _currentPermission;
        private Schema _currentSchema;
        private Server _currentServer;
        /// <summary>
        /// Exposed through IsLogged; no method in this class assigns it.
        /// </summary>
        private bool _isLogged;
        private bool _isUpdating;
        private bool _isTracingActivated;
        private RightsManager _rightsManager;
        /// <summary>
        /// Stays null until InitializeSettingsAsync runs, so Canceling, GetUniqueDatabaseName and
        /// InitializeAsync all depend on that call having happened.
        /// </summary>
        private ServerCollection _servers;
        private string _updateMessage;
        /// <summary>
        /// Built on the first read of Roles and reused afterwards.
        /// </summary>
        private List<SchemaRole> _roles;
        /// <summary>
        /// Loaded at the end of InitializeSettingsAsync; Canceling stores the current thread's
        /// language in it and saves it, so it must be loaded before the window closes.
        /// </summary>
        private UserSettings _userSettings;
        #endregion

        #region ctor
        /// <summary>
        /// RightsManager is created first because the CurrentSchema setter writes through to it.
        /// Assemblies are registered here, before any connection is parsed.
        /// </summary>
        public MainViewModel()
        {
            RightsManager = new RightsManager();

            // The class never sets this back to false; while it stays true, Refresh does not
            // auto-select the first online server when no server is current.
            this.IsStarting = true;
            CitaviEngine.RegisterAssemblies();

            // Tracing starts switched on when the global telemetry scope is already DevOnly, which
            // is the scope ToggleTracingCommand sets when tracing is enabled.
            if (ZenlaNia.ApplicationInsights.Telemetry.GlobalScope == ApplicationInsights.TelemetryScope.DevOnly)
            {
                IsTracingActivated = true;
            }
        }
        #endregion

        #region properties
        /// <summary>
        /// Loaded at the start of InitializeAsync and saved by Canceling, ShowBackupOverview and
        /// ConfigBackup_Execute; until InitializeAsync runs it is null, and those members would
        /// fail on it.
        /// </summary>
        public BackupConfiguration BackupConfiguration { get; private set; }

        public CultureInfo CurrentCulture
        {
            get { return _currentCulture; }
            set { Set(ref _currentCulture, value); }
        }
        public Permission CurrentPermission
        {
            get { return _currentPermission; }
            set { Set(ref _currentPermission, value); }
        }
        public Schema CurrentSchema
        {
            get { return _currentSchema; }
            // The value is also pushed into RightsManager, so rights checks such as CanDropSchema
            // follow the selected schema; assigning null here clears the manager's schema as well.
            set { Set(ref _currentSchema, value); RightsManager.CurrentSchema = value; }
        }
        public Server CurrentServer
        {
            get { return _currentServer; }
            set { Set(ref _currentServer, value); }
        }
        /// <summary>
        /// Read from the saved settings, replaced by the import dialog's choice, and written back
        /// by Canceling; when true, InitializeAsync skips the import step completely.
        /// </summary>
        public bool IgnoreGarvetro5Settings { get; internal set; }
        public bool IsLogged
        {
            get { return _isLogged; }
            set { Set(ref _isLogged, value); }
        }
        public bool IsStarting { get; set; }
        public bool IsUpdating
        {
            get { return _isUpdating; }
            set { Set(ref _isUpdating, value); }
        }
        /// <summary>
        /// Unlike the other properties, the setter raises the change notification on every
        /// assignment without going through Set.
        /// </summary>
        public bool IsTracingActivated
        {
            get
            {
                return this._isTracingActivated;
            }
            set
            {
                this._isTracingActivated = value;
                this.OnPropertyChanged("IsTracingActivated");
            }
        }
        public RightsManager RightsManager
        {
            get { return _rightsManager; }
            set { Set(ref _rightsManager, value); }
        }
        public ServerCollection Servers
        {
            get { return _servers; }
            set { Set(ref _servers, value); }
        }
        public String UpdateMessage
        {
            get { return _updateMessage; }
            set { Set(ref _updateMessage, value); }
        }
        public string Header => App.Title;
        /// <summary>
        /// Title for showing in the application header.
        /// </summary>
        public string Title => (CurrentServer != null && CurrentServer.CurrentUser != null) ? string.Format("{0} [{1}]", App.Title, StringUtility.FormatString(DbServerManager.DbServerManager_LoggedInAs, CurrentServer.CurrentUser.DisplayName)) : App.Title;
        public Window Parent { get; set; }
        /// <summary>
        /// The list is created once, with the three roles Lecturer, Reader and Writer, and the same
        /// instance is returned on every read, so a caller that changes it changes it for all later
        /// readers.
        /// </summary>
        public List<SchemaRole> Roles
        {
            get
            {
                if (_roles == null)
                {
                    _roles = new List<SchemaRole>
                    {
                        SchemaRole.Lecturer, SchemaRole.Reader, SchemaRole.Writer
                    };
                }
                return _roles;
            }
        }

        public UserSettings UserSettings
        {
            get { return _userSettings; }
            set
            {
                _userSettings = value;
                OnPropertyChanged("UserSettings");
            }
        }
        #endregion

        #region methodes
        /// <summary>
        /// Returns (raw connection-string argument, server, schema name). No arguments give three
        /// nulls. An argument ending in "cdm6" wins over everything else and yields (null, server,
        /// null), where the server is null if the file has no connection string. Otherwise the
        /// first argument that parses as a connection string yields (arg, server, schema) when it
        /// names a schema, or (arg, null, null) when it doesn't, so the wizard can still be
        /// prefilled with it.
        /// </summary>
        private async Task<Tuple<string, Server, string>> CheckCommandLineArgumentsAsync(string[] args, CancellationToken cancellationToken)
        {
            if (args.Length == 0)
                return Tuple.Create<string, Server, string>(null, null, null);

            var argToFile = args.FirstOrDefault(arg => arg.EndsWith("cdm6"));
            if (argToFile != null)
            {
                var cs = SqlConnectionParser.GetConnectionStringByFile(argToFile);
                Server connection = null;

                if (string.IsNullOrEmpty(cs))
                {
                    connection = null;
                }
                else
                {
                    connection = await SqlConnectionParser.ConvertToServerConnectionAsync(cs, cancellationToken);
                }

                return Tuple.Create<string, Server, string>(null, connection, null);
            }
            else
            {
                // The same variable is reused here for the first argument that is a valid
                // connection string; the file branch above has already returned.
                argToFile = args.FirstOrDefault(arg => SqlConnectionParser.IsValidConnectionString(arg));
                if (argToFile != null)
                {
                    var builder = new CitaviSqlConnectionStringBuilder(argToFile);
                    if (!string.IsNullOrEmpty(builder.Schema))
                    {
                        var connection = await SqlConnectionParser.ConvertToServerConnectionAsync(builder.ConnectionString, cancellationToken);
                        return Tuple.Create<string, Server, string>(argToFile, connection, builder.Schema);
                    }
                    return Tuple.Create<string, Server, string>(argToFile, null, null);
                }
            }
            return Tuple.Create<string, Server, string>(null, null, null);
        }
        /// <summary>
        /// While an update is running this returns true at once and saves nothing. Otherwise it
        /// persists the connection list and the import flag, saves the backup configuration and
        /// user settings, and returns false. A failure in the first two saves is only reported, and
        /// the user settings are still written. A failure in UserSettings.Save is not caught here.
        /// </summary>
        internal bool Canceling()
        {
            if (this.IsUpdating)
                return true;

            var settings = new Settings();
            // Each server is stored as name, database name and connection string. Impersonation is
            // cleared on the plain string first, and only then is the string encrypted.
            settings.Servers = this.Servers.Select(connection => new ServerEntry { Name = connection.Name, DatabaseName = connection.Database.Name, ConnectionString = SqlConnectionParser.GetEncryptedConnectionString(SqlConnectionParser.ClearImpersonation(connection.ConnectionString)) }).ToList();
            settings.IgnoreGarvetro5Settings = this.IgnoreGarvetro5Settings;
            try
            {
                SettingsProvider.Save(settings);
                this.BackupConfiguration.Save();
            }
            catch (Exception exc)
            {
                ApplicationInsights.Telemetry.TrackException(exc);
                this.OnExceptionNotified(exc.Message);
            }

            UserSettings.Langauge = System.Threading.Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName;
            UserSettings.Save();

            return false;
        }
        /// <summary>
        /// Compares against the database names of all listed servers, ignoring case. For example,
        /// with "Lib RECOVERED" taken, "Lib RECOVERED2" is tried next, then "Lib RECOVERED3", and
        /// so on. If every suffix from 2 to 99999 is taken, the unchanged name is returned.
        /// </summary>
        private string GetUniqueDatabaseName(string initName)
        {
            if (!Servers.Any())
                return initName;

            if (!Servers.Any(sc => sc.Database.Name.Equals(initName, StringComparison.OrdinalIgnoreCase)))
                return initName;

            for (int i = 2; i < 100000; i++)
            {
                var newInitName = initName + i.ToString();

                if (!Servers.Any(sc => sc.Database.Name.Equals(newInitName, StringComparison.OrdinalIgnoreCase)))
                    return newInitName;
            }
            return initName;
        }
        /// <summary>
        /// Initialize the database connection of Garvetro DBServeer.
        /// </summary>
        /// <param name="args">Command Line Argument forwarded from App.</param>
        /// <param name="cancellationToken">The cancellation token during Task.</param>
        public async Task InitializeAsync(string[] args, CancellationToken cancellationToken)
        {
            try
            {
                // The backup configuration is loaded first, because the import and wizard steps
                // below may add servers whose backup entries are looked up later.
                this.BackupConfiguration = BackupConfiguration.Load();
                _backupProgramPath = IO.Path.Combine(Thread.GetDomain().BaseDirectory, "BackupHelper.exe");
                _isBackupProgramAvailable = IO.File.Exists(_backupProgramPath);

                // Kept true for the whole initialization; the finally block resets it on every
                // return path, including the early returns below.
                IsUpdating = true;
                var tuple = await CheckCommandLineArgumentsAsync(args, cancellationToken);
                string cmdConnectionstring = tuple.Item1;
                Server server = tuple.Item2;
                string schema = tuple.Item3;
                // An authenticated command-line server is rechecked if it or its database reports
                // offline. It is added only if no listed server has the same connection string,
                // compared ignoring case.
                if (server != null)
                {
                    if (server.Properties.IsAuthenticated)
                    {
                        if (!server.IsOnline || !server.Database.IsOnline)
                            await server.CheckOnlineStatusAsync(cancellationToken);
                    }
                    if (!Servers.Any() || Servers.Any() && Servers.FirstOrDefault(sc => sc.ConnectionString.Equals(server.ConnectionString, StringComparison.OrdinalIgnoreCase)) == null)
                    {
                        Servers.Add(server);
                    }
                }

                // The admin-configured connection overwrites the command-line server in this
                // variable. If conversion returns null, the variable becomes null, and the later
                // steps no longer target the command-line server.
                if (!string.IsNullOrEmpty(AdminSettings.DbServerConnectionString) && SqlConnectionParser.IsValidConnectionString(AdminSettings.DbServerConnectionString))
                {
                    server = await SqlConnectionParser.ConvertToServerConnectionAsync(AdminSettings.DbServerConnectionString, cancellationToken);
                    if (server != null)
                    {
                        if (server.Properties.IsAuthenticated)
                        {
                            if (!server.IsOnline || !server.Database.IsOnline)
                                await server.CheckOnlineStatusAsync(cancellationToken);
                        }

                        if (!Servers.Any(s => s.ConnectionString.Equals(server.ConnectionString, StringComparison.OrdinalIgnoreCase)))
                        {
                            Servers.Add(server);
                        }
                    }
                }

                // Every entry of the import settings store is decrypted and converted with
                // CancellationToken.None, so the init token cannot stop this check. Entries that
                // throw are logged and skipped. Only servers whose server and database are both
                // online are offered in the conversion dialog.
                if (!IgnoreGarvetro5Settings)
                {
                    var onlineServers = new List<KeyValuePair<ServerEntry, Server>>();
                    await SettingsProvider.CleanCitavi5SettingsAsync(cancellationToken);
                    Settings garvetro5Settings = SettingsProvider.LoadGarvetro5Settings();
                    if (garvetro5Settings.Servers != null && garvetro5Settings.Servers.Any())
                    {
                        foreach (ServerEntry connection in garvetro5Settings.Servers)
                        {
                            Server srv = null;
                            try
                            {
                                srv = await SqlConnectionParser.ConvertToServerConnectionAsync(SqlConnectionParser.GetDecryptedConnectionString(connection.ConnectionString), CancellationToken.None);
                            }
                            catch (Exception exc)
                            {
                                ApplicationInsights.Telemetry.TrackException(exc);
                            }
                            if (srv != null && srv.IsOnline && srv.Database.IsOnline)
                            {
                                onlineServers.Add(new KeyValuePair<ServerEntry, Server>(connection, srv));
                            }
                        }
                        // Converted databases join Servers and are removed from the import store.
                        // The store is saved and the ignore flag is taken from the dialog even
                        // when the dialog is cancelled.
                        if (onlineServers.Any())
                        {
                            var convView = new ConvertGarvetro5DatabasesView(onlineServers) { Owner = Parent };
                            bool? result = convView.ShowDialog();
                            if (result.GetValueOrDefault())
                            {
                                foreach (ImportDatabase db in convView.Servers.Where(i => i.ConvertionState == ConvertionState.Converted))
                                {
                                    Servers.Add(db.Server);
                                    garvetro5Settings.Servers.Remove(db.ServerEntry);
                                }
                            }
                            this.IgnoreGarvetro5Settings = convView.IgnoreGarvetro5Settings;
                            SettingsProvider.SaveGarvetro5Settings(garvetro5Settings);
                        }
                    }
                }

                // With no connections at all, the wizard decides the outcome and the method
                // returns either way. Success creates the database if needed, loads it, adds it
                // and makes it current, and any failure there shows a message. Cancelling the
                // wizard requests closing the view through Close_Execute.
                if (this.Servers.Count == 0)
                {
                    // show the configuration dialog if the connection list is empty
                    var wizardView = new WizardConnectionView(cmdConnectionstring) { Owner = Parent };
                    wizardView.Database.NewDatabaseName = "GarvetroDB"; // default name
                    wizardView.ShowDialog();
                    if (wizardView.Process.IsSuccesfull)
                    {
                        IsUpdating = true;
                        UpdateMessage = DbServerManager.DbServerManager_RefreshData;
                        var connectionString = wizardView.Process.Result;
                        try
                        {
                            // create new database server connection
                            var connection = await SqlConnectionParser.ConvertToServerConnectionAsync(connectionString, cancellationToken);
                            if (connection != null)
                            {
                                await connection.Database.CreateIfNotExistsAsync(cancellationToken);
                                await connection.UpdateAsync(cancellationToken);
                                Servers.Add(connection);
                                await this.SetCurrentServerAsync(connection, cancellationToken);
                            }
                        }
                        catch (Exception exc)
                        {
                            MessageBox.Show(DbServerManager.DbServerManager_InValidDatabaseInitilization);
                            ApplicationInsights.Telemetry.TrackException(exc);
                        }
                        return;
                    }
                    else
                    {
                        Close_Execute(this);
                        return;
                    }
                }
                else if (server != null && !Servers.Contains(server))
                {
                    // find server in common connection list
                    server = Servers.FirstOrDefault(sc => sc.ConnectionString.Equals(server.ConnectionString, StringComparison.OrdinalIgnoreCase));
                }
                // The lookup just above replaces a requested server that dedup left out of the
                // list with the listed instance that has the same connection string, so the
                // Contains checks below match it. A server counts as available when both it and
                // its database are online, or when it is authenticated even though offline.
                List<Server> availableServer = Servers.Where(sc => (sc.IsOnline && sc.Database.IsOnline) || sc.Properties.IsAuthenticated).ToList();

                // With nothing available, the user sees one of two errors, depending on whether a
                // specific server was requested, and no server becomes current.
                if (availableServer.Count == 0)
                {
                    // no database server is available (so user have to account)
                    if (server != null)
                        MessageBox.Show(this.Parent, DbServerManager.DbServerManager_OpeningDatabaseNotAvailable, App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                    else if (server == null)
                        // show dialog, that there are no server available
                        MessageBox.Show(this.Parent, DbServerManager.DbServerManager_NoDataSourcesAvailable, App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                // With exactly one available server, no choice is offered. If a different server
                // was requested, a LocalDb request is still opened, and any other type only gets
                // an error. An available entry that is authenticated but offline also ends in an
                // error.
                if (availableServer.Count == 1)
                {
                    // only one database is available so it is not necessary that user must select a server
                    if (server != null && availableServer.First() != server)
                    {
                        // server is not available, because offile
                        if (server.Properties.Type != ServerType.LocalDb)
                            MessageBox.Show(this.Parent, DbServerManager.DbServerManager_OpeningDatabaseNotAvailable, App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                        else
                            await this.SetCurrentServerAsync(server, cancellationToken);
                            
                        return;
                    }
                    if (!availableServer.First().IsOnline || !availableServer.First().Database.IsOnline)
                    {
                        // no database server is available (so user can not be logged on garvetro database)
                        MessageBox.Show(this.Parent, DbServerManager.DbServerManager_OpeningDatabaseNotAvailable, App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }

                    await this.SetCurrentServerAsync(availableServer.First(), cancellationToken);
                    return;
                }
                else if (server != null && !availableServer.Contains(server))
                {
                    // server is not available, because offile
                    if (server.Properties.Type != ServerType.LocalDb)
                        MessageBox.Show(this.Parent, DbServerManager.DbServerManager_OpeningDatabaseNotAvailable, App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                    else
                        await this.SetCurrentServerAsync(server, cancellationToken);
                }
                else if (server != null && availableServer.Contains(server))
                {
                    // A requested server that is available is opened directly. In the branch
                    // above, an unavailable LocalDb request is opened anyway, while other types
                    // only show the error and fall through to the selection dialog below.
                    await this.SetCurrentServerAsync(server, cancellationToken);
                }
                // Reached with no current server when nothing was requested or opening failed, for
                // example after a cancelled credentials dialog. The dialog starts on the first
                // available server, and its final selection is applied even if it is null, which
                // clears the selection.
                if (CurrentServer == null)
                {
                    // no database server is available, user can select one
                    var dialog = new SelectDatabaseView() { Owner = Parent, SelectedServer = availableServer.First(), Servers = ServerCollection.Convert(availableServer) };
                    dialog.Focus();
                    dialog.ShowDialog();
                    await SetCurrentServerAsync(dialog.SelectedServer, cancellationToken);
                }
                else if (!string.IsNullOrEmpty(schema))
                {
                    // A command-line schema is matched by exact, case-sensitive name; an unknown
                    // name keeps the schema that SetCurrentServerAsync chose.
                    var sc = CurrentServer.Database.Schemas.FirstOrDefault(i => i.Name == schema);
                    if (sc != null)
                        this.CurrentSchema = sc;
                }
            }
            finally
            {
                IsUpdating = false;
            }
        }
        /// <summary>
        /// Initializes the command line parameters.
        /// </summary>
        /// <param name="arguments">The arguments.</param>
        internal void InitializeCommandLineParameters(string[] arguments)
        {
            // create new project
            if (arguments.Any(argument => argument.Equals("-newproject", StringComparison.OrdinalIgnoreCase)))
            {
                // The "-newproject" switch is matched ignoring case. It opens the create-schema
                // flow only when rights allow it; a null RightsManager counts as not allowed.
                if (RightsManager?.CanCreateSchema == true)
                    this.CreateSchema_Execute(null);
            }
        }

        /// <summary>
        /// Replaces Servers with a new collection built from the saved settings. A version mismatch
        /// drops that entry and saves the settings at once. Any other failure adds an
        /// UnknownServer, so the connection stays listed as offline. Missing settings leave an
        /// empty list and the ignore flag unchanged. The returned object is always null.
        /// </summary>
        public async Task<object> InitializeSettingsAsync(CancellationToken cancellationToken)
        {
            Settings settings = SettingsProvider.Load();
            Servers = new ServerCollection();
            if (settings != null)
            {
                IgnoreGarvetro5Settings = settings.IgnoreGarvetro5Settings;

                if (settings.Servers != null)
                {
                    // The loop runs over a copy, because the version-mismatch handler removes
                    // entries from settings.Servers during the loop.
                    foreach (ServerEntry connection in settings.Servers.ToList())
                    {
                        try
                        {
                            var srv = await SqlConnectionParser.ConvertToServerConnectionAsync(SqlConnectionParser.GetDecryptedConnectionString(connection.ConnectionString), cancellationToken);
                            if (srv != null)
                            {
                                Servers.Add(srv);
                            }
                        }
                        catch (DbServerVersionMismatchException)
                        {
                            // lets assume it has been deleted
                            settings.Servers.Remove(connection);
                            SettingsProvider.Save(settings);
                        }
                        catch (Exception exc)
                        {
                            ApplicationInsights.Telemetry.TrackException(exc);
                            // show databaseserver as offline
                            Servers.Add(new UnknownServer(SqlConnectionParser.GetDecryptedConnectionString(connection.ConnectionString)));
                        }
                    }
                }
            }
            UserSettings = Shell.UserSettings.Load();

            return null;
        }
        /// <summary>
        /// Does nothing while another update is running. Otherwise it checks all connections, then
        /// reloads the current server if it is still online and looks its schema up again by name,
        /// ignoring case. A dropped or renamed schema leaves CurrentSchema null. An offline current
        /// server is reported and deselected. With no current server, and once startup is over, the
        /// first online server is selected.
        /// </summary>
        public async Task Refresh(CancellationToken cancellationToken)
        {
            try
            {
                if (!IsUpdating)
                {
                    IsUpdating = true;
                    UpdateMessage = DbServerManager.DbServerManager_RefreshData;

                    if (this.Servers != null)
                    {
                        // check all connections
                        await this.Servers.CheckAllAsync(this.CurrentServer, cancellationToken);
                    }

                    if (CurrentServer != null)
                    {
                        await CurrentServer.CheckOnlineStatusAsync(cancellationToken);
                        if (CurrentServer.IsOnline && CurrentServer.Database.IsOnline)
                        {
                            // if single refresh ... load the data again ...

                            var currentSchemaName = CurrentSchema?.Name;
                            // Both static caches are emptied before UpdateAsync reloads the
                            // current server.
                            SqlServerExtensions._databases.Clear();
                            SqlServerExtensions._databaseSchemas.Clear();
                            await CurrentServer.UpdateAsync(cancellationToken);

                            if (currentSchemaName != null)
                            {
                                CurrentSchema = CurrentServer.Database.Schemas.FirstOrDefault(sc => sc.Name.Equals(currentSchemaName, StringComparison.OrdinalIgnoreCase));
                            }

                            // The user is reassigned after the reload, so rights checks use the
                            // user object from the updated server.
                            RightsManager.CurrentUser = CurrentServer.CurrentUser;
                        }
                        else
                        {
                            MessageBox.Show(Parent, DbServerManager.DbServerManager_CurrentConnectionNotAvailable, App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                            await this.SetCurrentServerAsync(null, cancellationToken);
                        }
                    }
                    else if (!IsStarting)
                    {
                        // get first online connection
                        Server connection = Servers.FirstOrDefault(sc => sc.IsOnline && sc.Database.IsOnline);
                        if (connection != null)
                        {
                            await SetCurrentServerAsync(connection, cancellationToken);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                ApplicationInsights.Telemetry.TrackException(exc);
                OnExceptionNotified(exc.Message);
            }
            finally
            {
                IsUpdating = false;
            }
        }
        /// <summary>
        /// After the refresh, Title and CurrentServer are announced explicitly, and WPF is asked to
        /// re-query every command's CanExecute, because rights may have changed.
        /// </summary>
        public async Task RefreshAndUpdateGui(CancellationToken cancellationToken)
        {
            await Refresh(cancellationToken);
            OnPropertyChanged("Title");
            OnPropertyChanged("CurrentServer");
            System.Windows.Input.CommandManager.InvalidateRequerySuggested();
        }
        private void ShowAboutView()
        {
            var aboutView = new AboutView(false) { Owner = Parent };
            aboutView.ShowDialog();
        }
        /// <summary>
        /// The backup configuration is saved after the dialog closes, whatever result the dialog
        /// returns.
        /// </summary>
        private void ShowBackupOverview()
        {
            var view = new BackupConfigurationOverview(this.BackupConfiguration) { Owner = Parent };
            view.ShowDialog();
            this.BackupConfiguration.Save();
        }
        /// <summary>
        /// Returns true only when the dialog returns true; a null server, Cancel, or a closed
        /// dialog all give false.
        /// </summary>
        private bool ShowCredentialsView(Server server)
        {
            if (server == null)
                return false;

            var view = new CredentialsView(server) { Owner = Parent };
            if (view.ShowDialog().GetValueOrDefault(false) == false)
                return false;

            return true;
        }

        /// <summary>
        /// After the dialog closes, a new server is chosen when none is current or the current one
        /// is no longer in the dialog's list: the dialog's choice, or else the first online server.
        /// An empty list clears the selection. An exception closes the dialog and is reported, and
        /// a refresh always follows.
        /// </summary>
        private async Task ShowManageConnectionsViewAsync(CancellationToken cancellationToken)
        {
            var dialog = new ManageConnectionsView(Servers, this.BackupConfiguration) { Owner = Parent, CurrentServer = CurrentServer ?? Servers.FirstOrDefault() };
            
            try
            {
                dialog.ShowDialog();
                if (CurrentServer == null || (dialog.Servers.Any() && !dialog.Servers.Contains(CurrentServer)))
                {
                    var newCurrentServer = dialog.CurrentServer == null ? dialog.Servers.FirstOrDefault(sc => sc.IsOnline && sc.Database.IsOnline) : dialog.CurrentServer;
                    await SetCurrentServerAsync(newCurrentServer, cancellationToken);
                }
                else if (!dialog.Servers.Any())
                {
                    CurrentServer = null;
                    CurrentSchema = null;
                    CurrentPermission = null;
                    RightsManager.CurrentUser = null;
                }
            }
            catch (Exception exc)
            {
                dialog.Close();
                ApplicationInsights.Telemetry.TrackException(exc);
                OnExceptionNotified(exc.Message);
            }
            Refresh_Execute(null);
        }
        private void ShowHelpView()
        {
            // open help in browser ...
            Process.Start(Properties.Settings.Default.ManualURL);
        }
        private void ShowLicenseView()
        {
            ManageLicenseView view = new ManageLicenseView(CurrentServer) { Owner = Parent };
            view.ShowDialog();
        }
        /// <summary>
        /// Role availability, users, databases and the current user are loaded in this order before
        /// the modal dialog opens. IsUpdating is cleared before ShowDialog, and the finally block
        /// clears it again for the error path. The refresh after the dialog always runs.
        /// </summary>
        private async Task ShowManageUsersViewAsync(CancellationToken cancellationToken)
        {
            try
            {
                this.IsUpdating = true;
                this.UpdateMessage = DbServerManager.DbServerManager_LoadDialog;
                // Role availability is checked and users are loaded before the dialog opens. Every
                // user not yet enabled for Garvetro is enabled automatically beforehand.
                await CurrentServer.CheckGarvetroRoleAvailabilityAsync(cancellationToken);
                IEnumerable<ManagedUser> managedUsers = await CurrentServer.GetManagedUsersAsync(cancellationToken);
                IEnumerable<Database> databases = await CurrentServer.GetDatabasesAsync(cancellationToken);

                ManagedUser managedCurrentDbUSer = await CurrentServer.GetCurrentUserAsManagedUserAsync(cancellationToken);

                // The dialog is given the managedUsers list loaded before this loop; the list is
                // not reloaded after the users are enabled.
                foreach (var managedUser in await CurrentServer.GetNotGarvetroUsersAsync(managedUsers, cancellationToken))
                {
                    await CurrentServer.AllowUserCitaviUsingAsync(managedUser.User, cancellationToken);
                }

                this.IsUpdating = false;
                var manageUserView = new ManageUsersView(CurrentServer, RightsManager, managedUsers, databases) { Owner = Parent, ManagedCurrentDbUser = managedCurrentDbUSer };
                manageUserView.ShowDialog();
            }
            catch (Exception exc)
            {
                ApplicationInsights.Telemetry.TrackException(exc);
                OnExceptionNotified(exc.Message);
            }
            finally
            {
                IsUpdating = false;
            }
            Refresh_Execute(null);
        }

        /// <summary>
        /// Makes a server current, or clears everything on null. An unauthenticated server asks for
        /// credentials, except LocalContainer, is converted again from its database connection
        /// string, and replaces the old instance in Servers. A LocalContainer server always ends in
        /// an error and a cleared selection. A WrongLicense exception is reported and the same
        /// server is tried again, which repeats for as long as that code keeps coming back. Any
        /// other exception clears the selection. Early returns skip the Title notification and the
        /// command requery at the end.
        /// </summary>
        private async Task SetCurrentServerAsync(Server server, CancellationToken cancellationToken)
        {
            try
            {
                if (server == null)
                {
                    this.CurrentServer = null;
                    this.CurrentSchema = null;
                    this.CurrentPermission = null;
                    this.RightsManager.CurrentUser = null;
                    this.RightsManager.CurrentSchema = null;
                    DbServerSettings.DbServerConnectionString = null;
                }
                else
                {
                    try
                    {
                        if (!server.Properties.IsAuthenticated)
                        {
                            if (server.Properties.Type != ServerType.LocalContainer)
                            {
                                // A cancelled credentials dialog clears the selection;
                                // CurrentSchema's setter also clears RightsManager.CurrentSchema.
                                if (!ShowCredentialsView(server))
                                {
                                    this.CurrentServer = null;
                                    this.CurrentSchema = null;
                                    this.CurrentPermission = null;
                                    this.RightsManager.CurrentUser = null;
                                    return;
                                }
                            }

                            this.IsUpdating = true;
                            this.UpdateMessage = DbServerManager.DbServerManager_RefreshData;
                            var authenticatedServer = await SqlConnectionParser.ConvertToServerConnectionAsync(server.Database.ConnectionString, cancellationToken);
                            // The old, unauthenticated instance is removed and the new one is
                            // added in its place.
                            _ = this.Servers.Remove(server);
                            server = authenticatedServer;
                            this.Servers.Add(server);

                            if (server.Properties.Type != ServerType.LocalContainer)
                            {
                                await server.UpdateAsync(cancellationToken);
                            }

                            this.IsUpdating = false;
                            if (server.Properties.Type == ServerType.LocalContainer)
                            {
                                this.CurrentServer = null;
                                this.CurrentSchema = null;
                                this.CurrentPermission = null;
                                this.RightsManager.CurrentUser = null;
                                this.RightsManager.CurrentSchema = null;
                                System.Windows.MessageBox.Show(this.Parent, DbServerManager.DbServerManager_OpeningDatabaseNotAvailable, App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                                return;
                            }
                        }
                        else
                        {
                            this.IsUpdating = true;
                            this.UpdateMessage = DbServerManager.DbServerManager_RefreshData;
                            await server.UpdateAsync(cancellationToken);
                        }
                        this.CurrentServer = server;
                        // The first schema of type Garvetro becomes current, and the first
                        // permission of that schema is preselected. A database without such a
                        // schema leaves both null.
                        this.CurrentSchema = this.CurrentServer == null ? null : this.CurrentServer.Database.Schemas.FirstOrDefault(sc => sc.Properties.Type == SchemaType.Garvetro);
                        this.CurrentPermission = this.CurrentSchema == null ? null : this.CurrentSchema.Properties.Permissions.FirstOrDefault();
                        // The user comes from the server that was just loaded, so command rights
                        // match the new selection.
                        this.RightsManager.CurrentUser = this.CurrentServer == null ? null : this.CurrentServer.CurrentUser;

                        // The chosen connection string is remembered in DbServerSettings; every
                        // path that clears the selection with an error sets it back to null.
                        DbServerSettings.DbServerConnectionString = CurrentServer.ConnectionString;
                    }
                    catch (DbServerLicenseException exc) when (exc.Code == DbServerLicenseExceptionCode.WrongLicense)
                    {
                        this.OnExceptionNotified(exc.Message);
                        await SetCurrentServerAsync(server, cancellationToken);
                    }
                    catch (Exception exc)
                    {
                        this.CurrentServer = null;
                        this.CurrentSchema = null;
                        this.CurrentPermission = null;
                        this.RightsManager.CurrentUser = null;
                        this.RightsManager.CurrentSchema = null;
                        DbServerSettings.DbServerConnectionString = null;

                        ApplicationInsights.Telemetry.TrackException(exc);
                        this.OnExceptionNotified(exc.Message);
                    }
                }
            }
            finally
            {
                IsUpdating = false;
            }
            base.OnPropertyChanged("Title");
            CommandManager.InvalidateRequerySuggested();
        }
        #endregion

        #region commands

        #region ChangeAttachmentsPathCommand
        /// <summary>
        /// Each command is created once, on first access, as a RelayCommand; WPF evaluates its
        /// CanExecute delegate, which reads the current rights. The execute handlers are async
        /// void, so each catches its own exceptions.
        /// </summary>
        ICommand _changeAttachmentsPathCommand;
        public ICommand ChangeAttachmentsPathCommand => _changeAttachmentsPathCommand ?? (_changeAttachmentsPathCommand = new RelayCommand(ChangeAttachmentsPath_Execute, ChangeAttachmentsPath_CanExecute));

        private bool ChangeAttachmentsPath_CanExecute(Object sender) => RightsManager.CanChangeAttachmentsPath;

        /// <summary>
        /// Flow: confirm, load schemas, show SchemaView prefilled with the current schema's path,
        /// then write the new path. The early returns after a No or a cancelled dialog leave the
        /// method before Refresh_Execute; the finally block still clears IsUpdating.
        /// </summary>
        private async void ChangeAttachmentsPath_Execute(Object sender)
        {
            try
            {
                if (System.Windows.MessageBox.Show(DbServerManager.DbServerManager_UserFeedbackRenameAttachmentsPath, App.Title, MessageBoxButton.YesNo, MessageBoxImage.Warning) != MessageBoxResult.Yes)
                    return;

                IsUpdating = true;
                UpdateMessage = DbServerManager.DbServerManager_LoadDialog;
                IEnumerable<Schema> schemas = await CurrentServer.GetDatabaseSchemasAsync(CancellationToken.None);
                IsUpdating = false;
                var view = new SchemaView(schemas, CurrentSchema.Properties.GarvetroAttachmentsPath) { Owner = Parent, State = SchemaViewState.ChangeAttachmentsPath };
                if (view.ShowDialog().GetValueOrDefault(false) == false)
                    return;

                var attachmentsPath = view.AttachmentsPath;
                IsUpdating = true;
                UpdateMessage = StringUtility.FormatString(DbServerManager.DbServerManager_RunFunction, DbServerManager.DbServerManager_ChangeAttachmentsPath);
  
                await CurrentServer.AddAtachmentsPathToSchemaAsync(CurrentSchema.Name, attachmentsPath, CancellationToken.None);
            }
            catch (Exception exc)
            {
                ApplicationInsights.Telemetry.TrackException(exc);
                this.OnExceptionNotified(exc.Message);
            }
            finally
            {
                IsUpdating = false;
            }
            Refresh_Execute(sender);
        }
        #endregion

        #region ConfigBackupCommand
        ICommand _configBackupCommand;
        public ICommand ConfigBackupCommand => _configBackupCommand ?? (_configBackupCommand = new RelayCommand(ConfigBackup_Execute, ConfigBackup_CanExecute));

        private bool ConfigBackup_CanExecute(Object sender) => RightsManager.CanConfigBackup;

        /// <summary>
        /// The backup entry is found by the current connection string, ignoring case; if none
        /// exists, a new entry fills the form with its defaults. Port and generation count come
        /// back as text and are parsed with Convert.ToInt32, and a parse failure ends in the catch.
        /// A new entry gets its connection string and is added to the configuration only when
        /// saved.
        /// </summary>
        private void ConfigBackup_Execute(Object sender)
        {
            // config
            try
            {
                var config = this.BackupConfiguration.Databases.FirstOrDefault(db => db.ConnectionString.Equals(CurrentServer.ConnectionString, StringComparison.OrdinalIgnoreCase));
                if (config == null)
                    config = new DatabaseBackupInfo();                
                var view = new BackupConfigurationView
                {
                    Owner = this.Parent,
                    BackupPath = config.Directory,
                    RemoveOlderBackupFiles = config.RemoveOlderBackupFiles,
                    RemoveOlderBackupFilesCount = config.MaximumBackupGenerations.ToString(),
                    EmailNotification = config.EmailNotification,
                    BackupProgrammAvailable = this._isBackupProgramAvailable ? Visibility.Visible : Visibility.Collapsed,
                    SmtpPort = config.EmailProvider.Port.ToString(),
                    SmtpServer = config.EmailProvider.Host,
                    EnableSsl = config.EmailProvider.EnableSSL,
                    UserName = config.EmailProvider.UserName,
                    Password = config.EmailProvider.Password,
                    Receiver = config.EmailProvider.Targets
                };

                BackupConfigurationViewResult result = view.ShowDialog2();
                if(result == BackupConfigurationViewResult.Save || result == BackupConfigurationViewResult.SaveAndRun)
                {
                    config.Directory = view.BackupPath;
                    config.RemoveOlderBackupFiles = view.RemoveOlderBackupFiles;
                    config.MaximumBackupGenerations = Convert.ToInt32(view.RemoveOlderBackupFilesCount);
                    config.EmailNotification = view.EmailNotification;
                    config.EmailProvider.Port = Convert.ToInt32(view.SmtpPort);
                    config.EmailProvider.Host = view.SmtpServer;
                    config.EmailProvider.EnableSSL = view.EnableSsl;
                    config.EmailProvider.UserName = view.UserName;
                    config.EmailProvider.Password = view.Password;
                    config.EmailProvider.Targets = view.Receiver;
                    
                    if (!this.BackupConfiguration.Databases.Contains(config))
                    {
                        config.ConnectionString = CurrentServer.ConnectionString;
                        this.BackupConfiguration.Databases.Add(config);
                    }
                    this.BackupConfiguration.Save();
                }
                // SaveAndRun starts the helper program only when it was found during
                // InitializeAsync; otherwise nothing runs after saving.
                if (result == BackupConfigurationViewResult.SaveAndRun)
                {
                    if (this._isBackupProgramAvailable)
                    {
                        Process.Start(this._backupProgramPath);
                        MessageBox.Show(Parent, DbServerManager.DbServerManager_BackupConfig_ScriptRuns, App.Title, MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }
            }
            catch(Exception exc)
            {
                ApplicationInsights.Telemetry.TrackException(exc);
                this.OnExceptionNotified(exc.Message);
            }
        }
        #endregion

        #region ConfigFullTextSearchCommand
        ICommand _configFullTextSearchCommand;
        public ICommand ConfigFullTextSearchCommand => _configFullTextSearchCommand ?? (_configFullTextSearchCommand = new RelayCommand(ConfigFullTextSearch_Execute, ConfigFullTextSearch_CanExecute));

        private bool ConfigFullTextSearch_CanExecute(Object sender) => RightsManager.CanConfigFullTextSearch;

        private async void ConfigFullTextSearch_Execute(Object sender)
        {
            try
            {
                // Fetched fresh on each invocation; the view gets no Owner, unlike the other
                // dialogs here.
                FullTextSearchManager fulltextsearchmanager = await CurrentServer.GetFullTextSearchManagerAsync(CancellationToken.None);
                var view = new FullTextSearchConfigurationView(fulltextsearchmanager);
                view.ShowDialog();
            }
            catch (Exception exc)
            {
                ApplicationInsights.Telemetry.TrackException(exc);
                this.OnExceptionNotified(exc.Message);
            }
        }
        #endregion
        #region CreateSchemaCommand
        ICommand _createSchemaCommand;
        public ICommand CreateSchemaCommand => _createSchemaCommand ?? (_createSchemaCommand = new RelayCommand(CreateSchema_Execute, CreateSchema_CanExecute));

        private bool CreateSchema_CanExecute(Object sender) => RightsManager.CanCreateSchema;

        /// <summary>
        /// Gets the schema name from SchemaView, trimmed. When the database supports FileTable, the
        /// attachments path is the file namespace path joined with that name; otherwise it is the
        /// path typed in the dialog. After creating the schema and reloading the server, it stores
        /// the path and inserts a ProjectSettings row with key ProjectSettings_IsUtc_1 and value
        /// True. Finally it refreshes and selects the new schema by name, ignoring case.
        /// </summary>
        private async void CreateSchema_Execute(Object sender)
        {
            var cancellationToken = CancellationToken.None;
            IProgress<int> progress = null;
            string name = null;
            try
            {
                IsUpdating = true;
                UpdateMessage = DbServerManager.DbServerManager_LoadDialog;

                IEnumerable<Schema> schemas = await CurrentServer.GetDatabaseSchemasAsync(cancellationToken);
                IsUpdating = false;
                // Without FileTable support, the dialog gets the enum's default state instead of
                // AddSchemaTable.
                SchemaViewState state = CurrentServer.Database.Properties.SupportsFileTable ? SchemaViewState.AddSchemaTable : default;
                var dialog = new SchemaView(schemas) { Owner = Parent, State = state };

                if (!dialog.ShowDialog().Value)
                    return;

                name = dialog.ProjectName.Trim();
                string path;
                if (CurrentServer.Database.Properties.SupportsFileTable)
                {
                    path = System.IO.Path.Combine(CurrentServer.Database.Properties.FileNamespacePath, name);
                }
                else
                {
                    path = dialog.AttachmentsPath;
                }

                IsUpdating = true;
                UpdateMessage = StringUtility.FormatString(DbServerManager.DbServerManager_RunFunction, DbServerManager.DbServerManager_AddProject);
                await CurrentServer.CreateDatabaseSchemaAsync(name, progress, cancellationToken);
                await CurrentServer.UpdateAsync(CancellationToken.None);
                var schemaResult = CurrentServer.Database.Schemas.Find(dialog.ProjectName);
                // set path and times
                if (schemaResult != null)
                {
                    await CurrentServer.AddAtachmentsPathToSchemaAsync(schemaResult.Name, path, cancellationToken);
                    // The connection opened here is released in the finally block, whether or not
                    // the insert succeeds.
                    var connection = CurrentServer.Database.Connect();
                    try
                    {
                        using (var cmd = connection.CreateCommand())
                        {
                            cmd.CommandText = $"insert into {schemaResult.Name.QuoteName()}.ProjectSettings ([Key], [Value]) values ('ProjectSettings_IsUtc_1', 'True')";
                            await cmd.ExecuteNonQueryAsync(cancellationToken);
                        }
                    }
                    finally
                    {
                        CurrentServer.Disconnect(connection);
                    }
                }
            }
            catch (Exception exc)
            {
                ApplicationInsights.Telemetry.TrackException(exc);
                this.OnExceptionNotified(exc.Message);
            }
            finally
            {
                IsUpdating = false;
            }
            Refresh_Execute(sender);
            if (name != null)
            {
                CurrentSchema = CurrentServer.Database.Schemas.FirstOrDefault(sc => sc.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
            }
        }
        #endregion
        #region ChangeSchemaCommand
        ICommand _changeSchemaCommand;
        public ICommand ChangeSchemaCommand => _changeSchemaCommand ?? (_changeSchemaCommand = new RelayCommand(ChangeSchema_Execute, ChangeSchema_CanExecute));

        private bool ChangeSchema_CanExecute(Object sender) => RightsManager.CanChangeSchema;

        /// <summary>
        /// Needs a Yes on the warning, then a name from SchemaView; the trimmed name is passed with
        /// CurrentSchema to RenameSchemaAsync. Cancelling either prompt returns before
        /// Refresh_Execute runs.
        /// </summary>
        private async void ChangeSchema_Execute(Object sender)
        {
            try
            {
                if (System.Windows.MessageBox.Show(DbServerManager.DbServerManager_UserFeedbackRenameProjectName, App.Title, MessageBoxButton.YesNo, MessageBoxImage.Warning) != MessageBoxResult.Yes)
                    return;

                IsUpdating = true;
                UpdateMessage = DbServerManager.DbServerManager_LoadDialog;

                IEnumerable<Schema> schemas = await CurrentServer.GetDatabaseSchemasAsync(CancellationToken.None);
                IsUpdating = false;
                var view = new SchemaView(schemas) { Owner = Parent, State = SchemaViewState.ChangeSchema };

                if (!view.ShowDialog().Value)
                    return;

                IsUpdating = true;
                UpdateMessage = StringUtility.FormatString(DbServerManager.DbServerManager_RunFunction, DbServerManager.DbServerManager_ChangeProjectName);
                var name = view.ProjectName.Trim();
                await CurrentServer.RenameSchemaAsync(CurrentSchema, name, CancellationToken.None);
            }
            catch (Exception exc)
            {
                ApplicationInsights.Telemetry.TrackException(exc);
                this.OnExceptionNotified(exc.Message);
            }
            finally
            {
                IsUpdating = false;
            }
            Refresh_Execute(sender);
        }
        #endregion                                 
        #region UpdateSchemaVersionCommand
        ICommand _updateSchemaVersionCommand;
        public ICommand UpdateSchemaVersionCommand => _updateSchemaVersionCommand ?? (_updateSchemaVersionCommand = new RelayCommand(UpdateSchemaVersion_Execute, UpdateSchemaVersion_CanExecute));

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, the command is enabled when the schema's
        /// version is known and either lower than the engine's DBVersion, or equal to it with a
        /// lower service release. For example, equal versions with service release 3 against 4
        /// enable it, while a higher schema version disables it.
        /// </summary>
        private bool UpdateSchemaVersion_CanExecute(Object sender) =>
                CurrentSchema != null
            &&  CurrentServer != null
            &&  CurrentServer.CurrentUser != null
            &&  RightsManager.CanUpdateSchemaVersion
            && (CurrentSchema.Properties.GarvetroVersion != null
                && (CurrentSchema.Properties.GarvetroVersion < CitaviEngine.DBVersion
                    || CurrentSchema.Properties.GarvetroVersion == CitaviEngine.DBVersion
                    && CurrentSchema.Properties.GarvetroServiceRelease < CitaviEngine.SqlServerServiceRelease));

        /// <summary>
        /// The converter gets the server connection string with its initial catalog set to the
        /// current database, plus the schema name; success is confirmed with a message box.
        /// </summary>
        private async void UpdateSchemaVersion_Execute(Object sender)
        {
            try
            {
                this.UpdateMessage = DbServerManager.DbServerManager_Updating_Schema;
                IsUpdating = true;
                string connectionString = SqlConnectionParser.AddInitialCatalog(CurrentServer.ConnectionString, CurrentServer.Database.Name);
                var converter = new SqlServerProjectConverter(connectionString, CurrentSchema.Name);
                await converter.ConvertAsync();
                MessageBox.Show(Parent, Strings.SqlServerProjectConversionSuccessful, App.Title, MessageBoxButton.OK);
            }
            catch (Exception exc)
            {
                ApplicationInsights.Telemetry.TrackException(exc);
                OnExceptionNotified(exc.Message);
            }
            finally
            {
                IsUpdating = false;
            }
            Refresh_Execute(sender);
        }
        #endregion
        #region CopyLocalProjectToSchema
        ICommand _copyLocalProjectToSchema;
        public ICommand CopyLocalProjectToSchema => _copyLocalProjectToSchema ?? (_copyLocalProjectToSchema = new RelayCommand(CopyLocalProjectToSchema_Execute, CopyLocalProjectToSchema_CanExecute));

        private bool CopyLocalProjectToSchema_CanExecute(Object sender) => RightsManager.CanCopyLocalProjectToSchema;

        /// <summary>
        /// The import dialog receives the current server and its schemas. A successful import
        /// records the trimmed schema name. Awaiting RefreshAndUpdateGui means the lookup below
        /// runs against the refreshed schema list, and it matches the name ignoring case.
        /// </summary>
        private async void CopyLocalProjectToSchema_Execute(Object sender)
        {
            string name = null;
            try
            {
                IsUpdating = true;
                UpdateMessage = DbServerManager.DbServerManager_LoadDialog;
                var server = CurrentServer;
                var schemas = await CurrentServer.GetDatabaseSchemasAsync(CancellationToken.None);
                ProjectImportView projectImport = new ProjectImportView(server, schemas) { Owner = Parent };
                IsUpdating = false;

                projectImport.ShowDialog();
                if(projectImport.IsSucceded)
                {
                    name = projectImport.ProjectSchemaName.Trim();
                }
            }
            catch (Exception exc)
            {
                ApplicationInsights.Telemetry.TrackException(exc);
                OnExceptionNotified(exc.Message);
            }
            finally
            {
                IsUpdating = false;
            }
            await RefreshAndUpdateGui(CancellationToken.None);
            if (name != null)
            {
                CurrentSchema = CurrentServer.Database.Schemas.FirstOrDefault(sc => sc.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
            }
        }
        #endregion                                 
        #region DropDatabaseCommand
        ICommand _dropDatabaseCommand;
        public ICommand DropDatabaseCommand => _dropDatabaseCommand ?? (_dropDatabaseCommand = new RelayCommand(DropDatabase_Execute, DropDatabase_CanExecute));

        private bool DropDatabase_CanExecute(Object sender) => RightsManager.CanDropDatabase;

        /// <summary>
        /// Needs two confirmations: Yes on the warning, then the database name entered in
        /// UserInputView. After the drop, the server leaves Servers and its backup entry is
        /// removed. The lookup still works because CurrentServer is only reassigned afterwards.
        /// </summary>
        private async void DropDatabase_Execute(Object sender)
        {
            try
            {
                if (MessageBox.Show(Parent, StringUtility.FormatString(DbServerManager.DbServerManager_PreDropDatabaseRequest, CurrentServer.Database.Name), App.Title, MessageBoxButton.YesNo, MessageBoxImage.Warning) != MessageBoxResult.Yes)
                    return;

                var userinput = new UserInputView() { Owner = Parent, RequestedInputValue = CurrentServer.Database.Name };
                if (!userinput.ShowDialog().GetValueOrDefault(false))
                    return;

                IsUpdating = true;
                UpdateMessage = StringUtility.FormatString(DbServerManager.DbServerManager_RunFunction, DbServerManager.DbServerManager_DropDatabase);
                await CurrentServer.DropDatabaseAsync(CancellationToken.None);
                Servers.Remove(CurrentServer);
                DatabaseBackupInfo databaseBackupInfo = this.BackupConfiguration.Databases.FirstOrDefault(db => db.ConnectionString.Equals(CurrentServer.ConnectionString, StringComparison.OrdinalIgnoreCase));
                if (databaseBackupInfo != null)
                {
                    this.BackupConfiguration.Databases.Remove(databaseBackupInfo);
                }
                // The dropped server is no longer in Servers, so when any servers remain, the
                // first online one is selected, and null clears everything. An empty list clears
                // the selection directly.
                if (CurrentServer == null || (Servers.Any() && !Servers.Contains(CurrentServer)))
                {
                    // set first online connection in 
                    await SetCurrentServerAsync(Servers.FirstOrDefault(sc => sc.IsOnline && sc.Database.IsOnline), CancellationToken.None);
                }
                else if (!Servers.Any())
                {
                    CurrentServer = null;
                    CurrentSchema = null;
                    CurrentPermission = null;
                    RightsManager.CurrentUser = null;
                    RightsManager.CurrentSchema = null;
                }
            }
            catch (Exception exc)
            {
                ApplicationInsights.Telemetry.TrackException(exc);
                OnExceptionNotified(exc.Message);
            }
            finally
            {
                IsUpdating = false;
            }
            Refresh_Execute(sender);
        }
        #endregion

        #region DropSchemaCommand
        ICommand _dropSchemaCommand;
        public ICommand DropSchemaCommand => _dropSchemaCommand ?? (_dropSchemaCommand = new RelayCommand(DropSchema_Execute, DropSchema_CanExecute));

        private bool DropSchema_CanExecute(Object sender) => RightsManager.CanDropSchema;

        /// <summary>
        /// Confirmation uses a Yes/No box without an icon. The schema is dropped through
        /// CurrentServer.DropDatabaseSchemaAsync, and the refresh and reselection below run even
        /// when the user declines, because that return skips only the work inside the try block.
        /// </summary>
        private async void DropSchema_Execute(Object sender)
        {
            try
            {
                if (MessageBox.Show(Parent, DbServerManager.DbServerManager_RemoveSchema, App.Title, MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                {
                    return;
                }

                IsUpdating = true;
                UpdateMessage = StringUtility.FormatString(DbServerManager.DbServerManager_RunFunction, DbServerManager.DbServerManager_RemoveProject);
                await CurrentServer.DropDatabaseSchemaAsync(CurrentSchema, CancellationToken.None);
            }
            catch (Exception exc)
            {
                ApplicationInsights.Telemetry.TrackException(exc);
                ApplicationInsights.Telemetry.TrackException(exc);
                OnExceptionNotified(exc.Message);
            }
            finally
            {
                IsUpdating = false;
            }
            Refresh_Execute(sender);
            // The first Garvetro schema becomes current after a drop. RightsManager is set again
            // here as well.
            if (CurrentServer != null)
            {
                CurrentSchema = CurrentServer.Database.Schemas.FirstOrDefault(sm => sm.Properties.Type == SchemaType.Garvetro);
                RightsManager.CurrentSchema = CurrentSchema;
            }
            else
            {
                CurrentServer = null;
                CurrentSchema = null;
                CurrentPermission = null;
                RightsManager.CurrentUser = null;
                RightsManager.CurrentSchema = null;
            }
        }
        #endregion

        #region SaveSchemaCommand
        ICommand _saveSchemaCommand;
        public ICommand SaveSchemaCommand => _saveSchemaCommand ?? (_saveSchemaCommand = new RelayCommand(SaveSchema_Execute, SaveSchema_CanExecute));

        private bool SaveSchema_CanExecute(Object sender) => CurrentSchema != null;

        /// <summary>
        /// Writes a connection file for the current schema. Impersonation credentials are stripped
        /// first. Integrated or Mixed login lets the user pick the login the file will use:
        /// Integrate with a domain sets "domain\User", Basic sets "User", both with the fixed
        /// password string shown. Any non-integrated result ends with UserID "User". The password
        /// goes through PasswordHandling.Encrypt. A CurrentServer that is not a LocalSqlServer
        /// makes the cast throw, and the catch reports it.
        /// </summary>
        private void SaveSchema_Execute(Object sender)
        {
            try
            {
                var connectionString = CurrentServer.ConnectionString;
                var authResult = ServerAuthenticationValidator.Validate(connectionString);
                var builder = new SqlConnectionStringBuilder(connectionString);
                if (authResult.AuthentificationType == AuthentificationType.Impersonation)
                {
                    // clear impersonation settings: username and password
                    builder.Remove("User ID");
                    builder.Remove("Password");
                }
                var db = (LocalSqlServer)CurrentServer;
                if (db.LoginMode == LoginMode.Integrate || db.LoginMode == LoginMode.Mixed)
                {
                    var view = new SelectLoginModeForExportView(db.LoginMode, true) {Owner = Parent, Description = StringUtility.FormatString(DbServerManager.DbServerManager_LoginMode_UserDescriptionForExport, DbServerManager.DbServerManager_TheProject)};
                    if (view.ShowDialog().GetValueOrDefault(false) == false)
                        return;

                    switch (view.LoginMode)
                    {
                        case LoginMode.Integrate:
                            builder.IntegratedSecurity = true;
                            if (String.IsNullOrEmpty(view.ImpersonateDomain))
                            {
                                builder.Remove("User ID");
                                builder.Remove("Password");
                            }
                            else
                            {
                                builder.UserID = view.ImpersonateDomain + "\\" + "User";
                                builder.Password = "******";
                            }
                            break;
                        case LoginMode.Basic:
                            builder.Remove("Integrated Security");
                            builder.UserID = "User";
                            builder.Password = "******";
                            break;
                    }
                }
                var saveDialog = new SaveFileDialog
                {
                    Filter = FileDialogFilters.GarvetroDBServerProject,
                    FileName = CurrentSchema.Name,
                    CheckPathExists = true,
                    InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop)
                };

                if (saveDialog.ShowDialog().Value)
                {
                    var createConnection = new CitaviSqlConnectionStringBuilder(builder.ConnectionString)
                    {
                        Schema = CurrentSchema.Name
                    };

                    if (!createConnection.IntegratedSecurity)
                    {
                        createConnection.UserID = "User";
                    }
                    using (var stream = new FileStream(saveDialog.FileName, FileMode.Create))
                    {
                        SqlServerInfo.CreateConnectionFile(stream, createConnection.ToString(true, PasswordHandling.Encrypt));
                    }
                }
            }
            catch (Exception exc)
            {
                ApplicationInsights.Telemetry.TrackException(exc);
                OnExceptionNotified(exc.Message);
            }
        }
        #endregion
        #region SaveDatabaseCommand
        ICommand _saveDatabaseCommand;
        public ICommand SaveDatabaseCommand => _saveDatabaseCommand ?? (_saveDatabaseCommand = new RelayCommand(SaveDatabase_Execute, SaveDatabase_CanExecute));

        private bool SaveDatabase_CanExecute(Object sender) => CurrentServer != null && CurrentServer.CurrentUser != null;

        /// <summary>
        /// Works like SaveSchema_Execute, but the file has no Schema key, is named
        /// "server-database", and only Mixed login asks the user; Integrate-only servers keep their
        /// connection string as it is.
        /// </summary>
        private void SaveDatabase_Execute(Object sender)
        {
            try
            {
                var connectionString = CurrentServer.ConnectionString;
                var authResult = ServerAuthenticationValidator.Validate(connectionString);
                var builder = new SqlConnectionStringBuilder(connectionString);
                if (authResult.AuthentificationType == AuthentificationType.Impersonation)
                {
                    // clear impersonation settings: username and password
                    builder.Remove("User ID");
                    builder.Remove("Password");
                }

                var db = (LocalSqlServer)CurrentServer;
                // save connection file...
                if (db.LoginMode == LoginMode.Mixed)
                {
                    var view = new SelectLoginModeForExportView(db.LoginMode, false) {Owner = Parent, Description = StringUtility.FormatString(DbServerManager.DbServerManager_LoginMode_UserDescriptionForExport, DbServerManager.DbServerManager_TheDatabase)};
                    if (view.ShowDialog().GetValueOrDefault(false) == false)
                        return;

                    switch (view.LoginMode)
                    {
                        case LoginMode.Integrate:
                            builder.IntegratedSecurity = true;
                            if (String.IsNullOrEmpty(view.ImpersonateDomain))
                            {
                                builder.Remove("User ID");
                                builder.Remove("Password");
                            }
                            else
                            {
                                builder.UserID = view.ImpersonateDomain + "\\" + "User";
                                builder.Password = "******";
                            }
                            break;
                        case LoginMode.Basic:
                            builder.Remove("Integrated Security");
                            builder.UserID = "User";
                            builder.Password = "******";
                            break;
                    }

                }

                var saveDialog = new SaveFileDialog
                {
                    Filter = FileDialogFilters.GarvetroDBServerDatabase,
                    FileName = CurrentServer.Name + "-" + CurrentServer.Database.Name,
                    CheckPathExists = true,
                    InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop)
                };

                if (saveDialog.ShowDialog().Value)
                {
                    var createConnection = new CitaviSqlConnectionStringBuilder(builder.ConnectionString);

                    if (!createConnection.IntegratedSecurity)
                    {
                        createConnection.UserID = "User";
                    }

                    using (var stream = new FileStream(saveDialog.FileName, FileMode.Create))
                    {
                        SqlServerInfo.CreateConnectionFile(stream, createConnection.ToString(true, PasswordHandling.Encrypt));
                    }
                }
            }
            catch (Exception exc)
            {
                ApplicationInsights.Telemetry.TrackException(exc);
                OnExceptionNotified(exc.Message);
            }
        }
        #endregion
        #region RenameDatabaseCommand
        ICommand _renameDatabaseCommand;
        public ICommand RenameDatabaseCommand => _renameDatabaseCommand ?? (_renameDatabaseCommand = new RelayCommand(RenameDatabase_Execute, RenameDatabase_CanExecute));

        private bool RenameDatabase_CanExecute(Object sender) => RightsManager.CanRenameDatabase;

        /// <summary>
        /// Needs Yes, then a name from DatabaseView; a name equal to the old one, ignoring case,
        /// returns, and the finally block clears IsUpdating. After the rename, the old server
        /// object is replaced by one converted from the connection string with the new catalog. A
        /// backup entry found under the server's current connection string is moved to that new
        /// string, and the new server becomes current.
        /// </summary>
        private async void RenameDatabase_Execute(Object sender)
        {
            try
            {
                if (MessageBox.Show(Parent, DbServerManager.DbServerManager_RenameDatabaseInformation, App.Title, MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                    return;

                string oldDatabaseName = CurrentServer.Database.Name;
                var view = new DatabaseView(CurrentServer, oldDatabaseName) { Owner = Parent };
                if (view.ShowDialog().GetValueOrDefault(false) == false)
                    return;

                IsUpdating = true;
                UpdateMessage = StringUtility.FormatString(DbServerManager.DbServerManager_RunFunction, DbServerManager.DbServerManager_RenameDatabase);
                string newDatabaseName = view.Name;
                if (newDatabaseName.Equals(oldDatabaseName, StringComparison.OrdinalIgnoreCase))
                    return;

                await CurrentServer.RenameDatabaseAsync(newDatabaseName, CancellationToken.None);

                // Update backup entry
                DatabaseBackupInfo dbConfig = this.BackupConfiguration.Databases.FirstOrDefault(db => db.ConnectionString.Equals(CurrentServer.ConnectionString, StringComparison.OrdinalIgnoreCase));
                string newConnectionString = SqlConnectionParser.AddInitialCatalog(CurrentServer.ConnectionString, newDatabaseName);
                Servers.Remove(CurrentServer);
                CurrentServer = null;
                var connection = await SqlConnectionParser.ConvertToServerConnectionAsync(newConnectionString, CancellationToken.None);
                Servers.Add(connection);
                if (dbConfig != null)
                {
                    dbConfig.ConnectionString = newConnectionString;
                }
                MessageBox.Show(Parent, StringUtility.FormatString(DbServerManager.DbServerManager_RenameDatabaseCompleted, oldDatabaseName, newDatabaseName), App.Title, MessageBoxButton.OK);
                IsUpdating = false;
                await this.SetCurrentServerAsync(connection, CancellationToken.None);
            }
            catch (Exception exc)
            {
                ApplicationInsights.Telemetry.TrackException(exc);
                OnExceptionNotified(exc.Message);
            }
            finally
            {
                IsUpdating = false;
            }
            Refresh_Execute(sender);
        }
        #endregion
        #region RestoreDatabaseCommand
        ICommand _restoreDatabaseCommand;
        public ICommand RestoreDatabaseCommand => _restoreDatabaseCommand ?? (_restoreDatabaseCommand = new RelayCommand(RestoreDatabase_Execute, RestoreDatabase_CanExecute));

        private bool RestoreDatabase_CanExecute(Object sender) => RightsManager.CanRestoreBackup;

        /// <summary>
        /// The backup entry is looked up before the dialog and seeds its start folder. The database
        /// name comes from the Name group of NameFromBackupFileRegex, or the current name when that
        /// group is blank. The proposal is that name plus " RECOVERED", made unique; for example,
        /// "Lib" with "Lib RECOVERED" taken becomes "Lib RECOVERED2". The restore goes into a new
        /// Server for the chosen name, a copy of the backup entry follows it, and it becomes
        /// current.
        /// </summary>
        private async void RestoreDatabase_Execute(Object sender)
        {
            DatabaseBackupInfo backupConfigEntry = this.BackupConfiguration.Databases.FirstOrDefault(db => db.ConnectionString.Equals(CurrentServer.ConnectionString, StringComparison.OrdinalIgnoreCase));
            try
            {
                var openFileDalog = new OpenFileDialog
                {
                    Filter = $"{DbServerManager.DbServerManager_BackupConfig_FileCaption}|*.bak",
                    CheckFileExists = true,
                    CheckPathExists = true,
                    Multiselect = false,
                    InitialDirectory = (backupConfigEntry != null) ? backupConfigEntry.Directory : Environment.GetFolderPath(Environment.SpecialFolder.Desktop)
                };

                if (openFileDalog.ShowDialog(Parent).GetValueOrDefault(false))
                {
                    string connectionString = CurrentServer.ConnectionString;
                    var backupFileMatch = SqlServerExtensions.NameFromBackupFileRegex.Match(IO.Path.GetFileName(openFileDalog.FileName));

                    if (!backupFileMatch.Success)
                    {
                        MessageBox.Show(Parent, DbServerManager.DbServerManager_BackupFileDoesNotCorrespondToExpectedFormat, App.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }

                    string originalDatabaseName = backupFileMatch.Groups["Name"].Value;
                    if (String.IsNullOrWhiteSpace(originalDatabaseName))
                    {
                        originalDatabaseName = CurrentServer.Database.Name;
                    }

                    string targetDatabaseName = GetUniqueDatabaseName(originalDatabaseName + " RECOVERED");
                    var inputView = new EnterDatabaseBackupNameView(targetDatabaseName);
                    if (inputView.ShowDialog() == true)
                    {
                        targetDatabaseName = inputView.InputValue;
                        Server backupConnection = await SqlConnectionParser.ConvertToServerConnectionAsync(SqlConnectionParser.AddInitialCatalog(connectionString, targetDatabaseName), CancellationToken.None);
                        await backupConnection.RestoreDatabaseAsync(CurrentServer.Database, openFileDalog.FileName, CancellationToken.None);

                        // Duplicate backup entry to new database
                        if (backupConfigEntry != null)
                        {
                            DatabaseBackupInfo newBackupEntry = backupConfigEntry.Clone();
                            newBackupEntry.ConnectionString = backupConnection.ConnectionString;
                            this.BackupConfiguration.Databases.Add(newBackupEntry);
                        }

                        MessageBox.Show(Parent, StringUtility.FormatString(DbServerManager.DbServerManager_BackupConfig_RestoreComplete, System.IO.Path.GetFileName(openFileDalog.FileName), backupConnection.Database.Name), App.Title, MessageBoxButton.OK, MessageBoxImage.Information);
                        Servers.Add(backupConnection);
                        await SetCurrentServerAsync(backupConnection, CancellationToken.None);
                    }
                }
            }
            catch (Exception exc)
            {
                ApplicationInsights.Telemetry.TrackException(exc);
                OnExceptionNotified(exc.Message);
            }
            // refresh database list ...
            Refresh_Execute(sender);
        }
        #endregion

        #region SettingsCommand
        ICommand _settingsCommand;
        public ICommand SettingsCommand => _settingsCommand ?? (_settingsCommand = new RelayCommand(SettingsCommandExecute, SettingsCommandCanExecute));

        /// <summary>
        /// The default attachment path and the override flag are changed and saved only when the
        /// dialog returns true.
        /// </summary>
        private void SettingsCommandExecute(object parameter)
        {
            var view = new ManageDefaultAttachmentSettingsView(DbServerSettings.DefaultAttachmentPathSettings.DefaultAttachmentPath, DbServerSettings.DefaultAttachmentPathSettings.AllowUserOverride) { Owner = Parent };
            if (view.ShowDialog().GetValueOrDefault())
            {
                DefaultAttachmentPathSettings defaultAttachmentSettings = DbServerSettings.DefaultAttachmentPathSettings;
                defaultAttachmentSettings.DefaultAttachmentPath = view.DefaultAttachmentPath;
                defaultAttachmentSettings.AllowUserOverride = view.AllowUserOverride;
                defaultAttachmentSettings.Save();
            }
        }
        private bool SettingsCommandCanExecute(object parameter)
        {
            return RightsManager.CanChangeDatabaseSettings;
        }
        #endregion

        #region CellEditEndingCommand
        ICommand _cellEditEndingCommand;
        public ICommand CellEditEndingCommand => _cellEditEndingCommand ?? (_cellEditEndingCommand = new RelayCommand(CellEditEnding_Execute));

        /// <summary>
        /// Runs when a permission cell is edited; any sender that is not a Permission, or a missing
        /// schema or server, ends it. The role change is written to the server and then to the
        /// local object. Changing the current user, or one of its groups matched by ordinal name,
        /// reloads users and schemas and selects the schema again. The inner finally clears
        /// IsUpdating before the outer catch reports an error and refreshes.
        /// </summary>
        private async void CellEditEnding_Execute(object sender)
        {
            var cancellationToken = CancellationToken.None;
            var permission = sender as Permission;
            if (permission == null || CurrentSchema == null || CurrentServer == null)
                return;
            var view = new ManageRolePermissionView(permission) { Owner = Parent };
            if (!view.ShowDialog().GetValueOrDefault(false))
                return;

            var schemaName = CurrentSchema.Name;
            try
            {
                try
                {
                    await CurrentServer.ChangeUserSchemaPermissionAsync(CurrentSchema, permission.User, view.SelectedRole, cancellationToken);
                    permission.Role = view.SelectedRole;

                    if (permission.User == CurrentServer.CurrentUser || CurrentServer.CurrentUser.Groups.FirstOrDefault(g => g.Name.Equals(permission.User.Name, System.StringComparison.Ordinal)) != null)
                    {
                        this.IsUpdating = true;
                        this.UpdateMessage = DbServerManager.DbServerManager_RefreshData;
                        await CurrentServer.UpdateUsersAsync(cancellationToken);
                        await CurrentServer.UpdateSchemasAsync(cancellationToken);
                        CurrentSchema = CurrentServer.Database.Schemas.FirstOrDefault(s => s.Name.Equals(schemaName, StringComparison.Ordinal));
                        // If the schema is no longer visible after the change, the first Garvetro
                        // schema is selected instead.
                        if (CurrentSchema == null)
                            CurrentSchema = CurrentServer.Database.Schemas.FirstOrDefault(sc => sc.Properties.Type == SchemaType.Garvetro);
                    }
                }
                finally
                {
                    this.IsUpdating = false;
                }
            }
            catch (Exception exc)
            {
                ApplicationInsights.Telemetry.TrackException(exc);
                OnExceptionNotified(exc.Message);
                Refresh_Execute(sender);
            }
        }
        #endregion

        #region ChangeConnectionCommand
        ICommand _changeConnectionCommand;
        public ICommand ChangeConnectionCommand => _changeConnectionCommand ?? (_changeConnectionCommand = new RelayCommand(ChangedConnection_Execute));

        /// <summary>
        /// A sender that is not a Server becomes null, which clears the selection.
        /// </summary>
        private async void ChangedConnection_Execute(object sender)
        {
            Server server = sender as Server;

            await SetCurrentServerAsync(server, CancellationToken.None);
        }
        #endregion

        #region CloseCommand
        ICommand _closeCommand;
        public ICommand CloseCommand => _closeCommand ?? (_closeCommand = new RelayCommand(Close_Execute));

        /// <summary>
        /// InitializeAsync also calls this when the connection wizard is cancelled.
        /// </summary>
        private void Close_Execute(object sender)
        {
            ViewClose = true;
        }
        #endregion

        #region LocalizeCommand
        /// <summary>
        /// Localize application to a dedicated language, the input must be a CultureInfo from type string
        /// </summary>
        ICommand _localizeCommand;
        public ICommand LocalizeCommand => _localizeCommand ?? (_localizeCommand = new RelayCommand(Localize_Execute));

        /// <summary>
        /// Ignores anything that is not a non-empty string, such as "de".
        /// CultureInfo.GetCultureInfo throws CultureNotFoundException for unknown names, and this
        /// method does not catch it.
        /// </summary>
        public void Localize_Execute(object parameter)
        {
            if (!(parameter is string localizeCommand) || string.IsNullOrEmpty(localizeCommand)) return;

            var culture = CultureInfo.GetCultureInfo(localizeCommand);
            CurrentCulture = culture;
            this.OnLocalized(culture);
            this.OnPropertyChanged("Title");
        }
        #endregion

        #region RefreshCommand
        ICommand _refreshCommand;
        public ICommand RefreshCommand => _refreshCommand ?? (_refreshCommand = new RelayCommand(Refresh_Execute));

        /// <summary>
        /// Runs with CancellationToken.None; Refresh catches its own exceptions, so none escape
        /// this async void handler.
        /// </summary>
        private async void Refresh_Execute(object sender)
        {
            await this.RefreshAndUpdateGui(CancellationToken.None);
        }
        #endregion

        #region ToggleTracingCommand
        ICommand _toggleTracingCommand;
        /// <summary>
        /// Flips tracing. On enabling, a false result from the consent view switches it off again,
        /// while true or null counts as accepted and opens one of two web forms with the telemetry
        /// session id, chosen by whether the thread culture's two-letter name is "de". The
        /// telemetry scope then follows the final state.
        /// </summary>
        public ICommand ToggleTracingCommand => _toggleTracingCommand ?? (_toggleTracingCommand = new RelayCommand(sender =>
        {
            IsTracingActivated ^= true;
            if (IsTracingActivated)
            {
                var view = new TracingActivatedView() { Owner = Parent };
                if (view.ShowDialog() == false)
                {
                    IsTracingActivated = false;
                }
                else if (Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName == "de")
                {
                    Process.Start("https://forms.example/sub/machform/view.php?id=132352&element_6=" + ZenlaNia.ApplicationInsights.DesktopTelemetryClient.Instance.GlobalSessionId.ToString());
                }
                else
                {
                    Process.Start("https://forms.example/sub/machform/view.php?id=139375&element_6=" + ZenlaNia.ApplicationInsights.DesktopTelemetryClient.Instance.GlobalSessionId.ToString());
                }
            }
            ZenlaNia.ApplicationInsights.DesktopTelemetryClient.Instance.SetGlobalScope(IsTracingActivated ? ZenlaNia.ApplicationInsights.TelemetryScope.DevOnly : ZenlaNia.ApplicationInsights.TelemetryScope.Default);
        }));

        #endregion

        #region ShowViewCommand
        ICommand _showViewCommand;
        public ICommand ShowViewCommand => _showViewCommand ?? (_showViewCommand = new RelayCommand(ShowView_Execute, ShowView_CanExecute));

        /// <summary>
        /// A parameter that does not cast to ApplicationViews disables the command. About,
        /// connections, help and backup overview are always allowed, licence and users depend on
        /// rights, and NoView or any other value is refused.
        /// </summary>
        private bool ShowView_CanExecute(object parameter)
        {
            ApplicationViews view = ApplicationViews.NoView;
            try
            {
                view = (ApplicationViews)parameter;
            }
            catch (Exception)
            {
                return false;
            }
            switch (view)
            {
                case ApplicationViews.AboutView:
                case ApplicationViews.ManageConnectionsView:
                case ApplicationViews.HelpView:
                case ApplicationViews.BackupOverview:
                    return true;
                case ApplicationViews.ManageLicenceView:
                    return RightsManager.CanManageLicense;
                case ApplicationViews.ManageUsersView:

                    return RightsManager.CanManageUsers;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Uses the same cast guard as ShowView_CanExecute. The two asynchronous views are awaited,
        /// so their own refresh finishes inside this handler.
        /// </summary>
        public async void ShowView_Execute(object parameter)
        {
            ApplicationViews view = ApplicationViews.NoView;
            try
            {
                view = (ApplicationViews)parameter;
            }
            catch (Exception)
            {
                return;
            }

            switch (view)
            {
                case ApplicationViews.AboutView:
                    this.ShowAboutView();
                    break;
                case ApplicationViews.ManageConnectionsView:
                    await this.ShowManageConnectionsViewAsync(CancellationToken.None);
                    break;
                case ApplicationViews.HelpView:
                    this.ShowHelpView();
                    break;
                case ApplicationViews.ManageLicenceView:
                    this.ShowLicenseView();
                    break;
                case ApplicationViews.ManageUsersView:
                    await this.ShowManageUsersViewAsync(CancellationToken.None);
                    break;
                case ApplicationViews.BackupOverview:
                    this.ShowBackupOverview();
                    break;
            }
        }
        #endregion
        #endregion
    }
}
