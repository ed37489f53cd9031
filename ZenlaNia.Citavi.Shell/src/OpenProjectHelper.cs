/*
 * Creates and opens projects from the desktop UI and loads each into a ProjectShell, reporting
 * most failures to the user in message boxes. Opening runs in two stages. First, a connection
 * string or file path is classified by EvaluateProjectTypeAndConnectionString and turned into a
 * DesktopProjectConfiguration by a type-specific configuration method. Then
 * OpenProjectViaDesktopProjectConfigurationAsync sends that configuration to a cloud, SQLite or
 * SQL Server opener, which loads the project through ProjectShell.LoadProjectAndCreateShellAsync,
 * using LoadAsync for existing projects. The DesktopProjectConfiguration, Project and ProjectShell
 * properties are the state shared between these steps, so the configuration must be set before any
 * opener runs. On most failures Project and ProjectShell are cleared, and a shell that was only
 * partly created is disposed.
 */
using Microsoft.Data.SqlClient;
using ZenlaNia.Azure;
using ZenlaNia.Citavi.Licensing;
using ZenlaNia.Citavi.Shell.Backup;
using ZenlaNia.Citavi.Shell.Dialogs;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Citavi.Shell;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Logging;
using ZenlaNia.Net;
using ZenlaNia.ApplicationInsights;
using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    public partial class OpenProjectHelper
    {
        /// <summary>
        /// Assigned only when a configuration step finishes successfully, or directly by
        /// OpenProjectViaDesktopProjectConfigurationAsync. An early return from a configuration
        /// step leaves the previous value in place. LoadAsync, CommunicatePermissions and the
        /// type-specific openers all read this property rather than taking a parameter.
        /// </summary>
        public DesktopProjectConfiguration DesktopProjectConfiguration { get; private set; }

        /// <summary>
        /// The form passed here owns every dialog and message box the helper shows, and its
        /// ProductName is used as their caption. All other properties start as null.
        /// </summary>
        public OpenProjectHelper(Form dialogOwner) => DialogOwner = dialogOwner;

        public Form DialogOwner { get; private set; }

        /// <summary>
        /// A null value counts as the defaults: users are offered removal of missing projects from
        /// the known-projects list, and the run is not treated as a list import.
        /// </summary>
        public OpenProjectHelperOptions Options { get; set; }

        /// <summary>
        /// Set as a side effect inside the load callbacks. It is set back to null when LoadAsync
        /// finds no permission and in the cleanup paths after a failure.
        /// </summary>
        public Project Project { get; private set; }

        /// <summary>
        /// The <see cref="Shell.ProjectShell"/> which holds the MainForm.
        /// </summary>
        public ProjectShell ProjectShell { get; private set; }

        /// <summary>
        /// Created on the first corrupt SQLite file and reused after that, so RepairedConfiguration
        /// always reflects the most recent repair attempt.
        /// </summary>
        internal SqliteRepairHelper SqliteRepairHelper { get; set; }

        /// <summary>
        /// Interactive creation. It checks the admin restrictions, asks for a name and type,
        /// creates the folders for a SQLite project, and for a cloud project requires a login and
        /// free cloud space. It then builds the project inside the shell loader and can open the
        /// share command for the new project.
        /// </summary>
        public async Task AddProjectAsync(ProjectType? projectType = null)
        {
            #region Licensing Restrictions
            // Creation is blocked only when all three hold together: there is no database server
            // configuration, the online account is disabled, and new local projects are disabled.
            // If any one of them is false, creation is allowed.
            if (!Program.Engine.HasDbServerConfiguration && Settings.AdminSettings.DisableCitaviAccount && Settings.AdminSettings.DisableNewLocalProjects)
            {
                MessageBox.Show(Resources.Strings.CreateProjectNotAllowed, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            #endregion
            // Starts as the configured default projects folder. It is replaced only when the user
            // picked a different folder; the comparison ignores case, so "C:\Projects" and
            // "c:\projects" count as the same folder.
            var projectFolder = new DirectoryInfo(Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Projects));
            var options = new ProjectCreationOptions();
            var showShareCloudProjectDialog = false;
            // The dialog result is used only when it is OK, the type is not DesktopSqlServer, and
            // the name is not empty. Any other outcome returns without creating anything, so SQL
            // Server projects are never created by this method.
            using (var createProjectDialog = new CreateProjectDialogEx(DialogOwner, projectType))
                if (createProjectDialog.ShowDialog(DialogOwner) == DialogResult.OK &&
                    createProjectDialog.ProjectType != ProjectType.DesktopSqlServer &&
                    !string.IsNullOrEmpty(createProjectDialog.ProjectName))
                {
                    options.ProjectName = createProjectDialog.ProjectName;
                    options.ProjectType = createProjectDialog.ProjectType.Value;
                    if (createProjectDialog.ProjectType == ProjectType.DesktopSQLite)
                    {
                        if (!projectFolder.FullName.Equals(createProjectDialog.FolderPath, StringComparison.OrdinalIgnoreCase))
                        {
                            projectFolder = new DirectoryInfo(createProjectDialog.FolderPath);
                        }

                        // The connectionString value will contain the valid path to the new SQLite file
                        options.ConnectionString = Program.Engine.Projects.CreateProjectFolders(projectFolder,  createProjectDialog.ProjectName);
                    }
                    else showShareCloudProjectDialog = createProjectDialog.ShowShareCloudProjectDialog;
                }
                else return;

            if (options.ProjectType == ProjectType.DesktopCloud)
            {
                // The login dialog is forced open. If the user is still not logged in afterwards,
                // the method returns without a message.
                if (!CitaviAccount.IsLoggedIn)
                {
                    Program.ShowAccountLoginDialog(DialogOwner, force: true);
                    if (!CitaviAccount.IsLoggedIn) return;
                }

                // The false argument is passed as it stands; its meaning is not shown here.
                var freeCloudSpaceInBytes = await CloudProjectInfo.GetCloudSpaceUserStatisticAsync(false);
                // The comparison is negated so that every value that is not strictly greater than
                // zero stops creation. Zero or a negative value blocks, and so does a missing
                // value if the result is nullable.
                if (!(freeCloudSpaceInBytes > 0))
                {
                    MessageBox.Show(DialogOwner,Resources.Strings.CloudSpaceExceeded, DialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
            }

            // The callback creates the project inside the loader, keeps it in Project and turns on
            // AutoSort for its references before the shell is built around it. A null shell means
            // loading did not produce a window, so the method stops here.
            ProjectShell = await Shell.ProjectShell.LoadProjectAndCreateShellAsync(DialogOwner, async (progress, token) =>
            {
                Project = await Program.Engine.Projects.AddAsync(options, progress, token);
                Project.References.AutoSort = true;
                return Project;
            });
            if (ProjectShell == null) return;

            ProjectShell.PrimaryMainForm?.BringToFront();
            if (showShareCloudProjectDialog)
            {
                // The share command is sent only after the new main form exists, because it is
                // performed by that form.
                ProjectShell.PrimaryMainForm?.PerformCommand("ShareProject", null);
            }
        }

        /// <summary>
        /// Non-interactive creation from prepared options. SQLite and SQL Server types require a
        /// connection string, while cloud and any other type pass the check as they are. Exceptions
        /// thrown while loading are tracked and shown, so they do not reach the caller; the
        /// argument checks throw before that try block.
        /// </summary>
        public async Task AddProjectAsync(ProjectCreationOptions options)
        {
            if(options == null) throw new ArgumentNullException(nameof(options));
            switch (options.ProjectType)
            {
                case ProjectType.DesktopSQLite:
                case ProjectType.DesktopSqlServer:
                    // nameof(options.ConnectionString) gives just "ConnectionString" as the
                    // parameter name of the exception.
                    if (string.IsNullOrEmpty(options.ConnectionString)) throw new ArgumentNullException(nameof(options.ConnectionString));
                    break;
                default:
                    break;
            }

            try
            {
                ProjectShell = await Shell.ProjectShell.LoadProjectAndCreateShellAsync(DialogOwner,
                    async (progres, token) =>
                    {
                        Project = await Program.Engine.Projects.AddAsync(options);
                        Project.References.AutoSort = true;
                        return Project;
                    });
                if (ProjectShell == null) return;
                ProjectShell.PrimaryMainForm?.BringToFront();
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
                MessageBox.Show(DialogOwner, ex.Message, DialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning); 
            }
        }

        /// <summary>
        /// Tells the user why the project is not fully writable. It needs
        /// DesktopProjectConfiguration to be set, and it returns at once for ReadWrite. The
        /// restriction reason decides the context: a ProjectDbPermission reason means File, a
        /// LicensePermission reason means License, and anything else means Unknown.
        /// </summary>
        internal void CommunicatePermissions()
        {
            if (DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite) return;
            var restrictionMessage = string.Empty;
            var context = CommunicatePermissionsContext.Unknown;
            restrictionMessage = DesktopProjectConfiguration.Permissions.RestrictionMessage;
            if (DesktopProjectConfiguration.Permissions.RestrictionReason is ProjectDbPermission)
            {
                context = CommunicatePermissionsContext.File;
            }
            else if (DesktopProjectConfiguration.Permissions.RestrictionReason is LicensePermission)
            {
                context = CommunicatePermissionsContext.License;
            }
            else
            {
                context = CommunicatePermissionsContext.Unknown;
            }

            var show = false;
            // File warnings follow the user's OpenReadOnlyProjectFile setting. License and Unknown
            // restrictions are always shown, because there is no setting to turn them off.
            switch (context)
            {
                case CommunicatePermissionsContext.File:
                    show = Program.Settings.Warnings.OpenReadOnlyProjectFile;
                    break;
                case CommunicatePermissionsContext.License:
                case CommunicatePermissionsContext.Unknown:
                default:
                    show = true;
                    break;
            }

            if (show)
            {
                // When there is no shell yet, the null-conditional passes null, so the box opens
                // without a main form as its owner.
                using (var messageBox = new CitaviMessageBox(ProjectShell?.PrimaryMainForm))
                {
                    messageBox.Description = restrictionMessage;
                    messageBox.Icon = MessageBoxIcon.Information;
                    messageBox.CancelledButton.Visible = false;
                    // Only File warnings offer "don't show again". The opt-out is saved only for
                    // that context, by turning off the same setting that is checked above.
                    messageBox.DontShowAgainCheckBox.Visible = context == CommunicatePermissionsContext.File;
                    messageBox.ShowDialog(ProjectShell?.PrimaryMainForm);
                    if (messageBox.DontShowAgainCheckBox.Checked)
                    {
                        switch (context)
                        {
                            case CommunicatePermissionsContext.File:
                                Program.Settings.Warnings.OpenReadOnlyProjectFile = false;
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Classifies the input in a fixed order. First comes a SQL Server connection string, which
        /// must match all three patterns (data source, initial catalog and security). Next comes a
        /// cloud project key. Last, the input is treated as a file path and sorted by its
        /// extension. Unknown extensions, and any exception while building the FileInfo, show a
        /// message and return null. Callers must pass a non-null string, because Regex.IsMatch
        /// throws on null; OpenProjectConfigurationAsync checks for this first.
        /// </summary>
        public EvaluateProjectTypeResult EvaluateProjectTypeAndConnectionString(string connectionString)
        {
            if (CitaviSqlConnectionStringBuilder.DataSourceRegex.IsMatch(connectionString) &&
                CitaviSqlConnectionStringBuilder.InitialCatalogRegex.IsMatch(connectionString) &&
                CitaviSqlConnectionStringBuilder.SecurityRegex.IsMatch(connectionString))
            {
                return new EvaluateProjectTypeResult
                {
                    ProjectType = ProjectType.DesktopSqlServer,
                    ConnectionString = connectionString
                };
            }
            
            if (CloudCSBuilder.CloudProjectKeyRegex.IsMatch(connectionString))
            {
                return new EvaluateProjectTypeResult
                {
                    ProjectType = ProjectType.DesktopCloud,
                    ConnectionString = connectionString
                };
            }

            try
            {
                var file = new FileInfo(connectionString);
                // Lowercasing makes the match case-insensitive: "Project.CTV6" becomes ".ctv6" and
                // is handled as SQLite, with FilePath set to the full path. A path with no
                // extension gives an empty string and ends in the default branch.
                switch (file.Extension.ToLowerInvariant())
                {
                    case ".ctv":
                    case ".ctv3":
                    case ".ctt3":
                    case ".ctv4":
                    case ".ctt4":
                    case ".ctv5":
                    case ".ctv6":
                    case ".ctv6bak":
                        return new EvaluateProjectTypeResult
                        {
                            ProjectType = ProjectType.DesktopSQLite,
                            FilePath = file.FullName
                        };
                    // Archives are still SQLite projects. IsArchive tells
                    // OpenSqliteProjectConfigurationAsync to extract the archive before opening
                    // it.
                    case ".ctv6archive":
                        return new EvaluateProjectTypeResult
                        {
                            ProjectType = ProjectType.DesktopSQLite,
                            FilePath = file.FullName,
                            IsArchive = true
                        };
                    // These files hold a SQL Server connection rather than being one. Only
                    // FilePath is set, and OpenSqlServerProjectConfigurationAsync reads the
                    // connection string from the file later.
                    case ".ctvdbs5":
                    case ".ctvdbs6":
                        return new EvaluateProjectTypeResult
                        {
                            ProjectType = ProjectType.DesktopSqlServer,
                            FilePath = file.FullName
                        };
                    // Cloud project files work the same way: the connection string is read from
                    // the file later by OpenCloudProjectConfigurationAsync.
                    case ".ctvc6":
                        return new EvaluateProjectTypeResult
                        {
                            ProjectType = ProjectType.DesktopCloud,
                            FilePath = file.FullName
                        };
                    default:
                        MessageBox.Show(DialogOwner, Resources.Strings.UnknownFileFormat, DialogOwner.ProductName, MessageBoxButtons.OK);
                        break;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(DialogOwner, e.Message, DialogOwner.ProductName, MessageBoxButtons.OK);
            }

            return null;
        }

        private async Task<string> ExtractArchiveAsync(string archiveFilePath, bool extractToOriginalProject = false)
            => await GenericProgressDialog.RunTask(DialogOwner, async () => await CitaviBackup.ExtractArchiveAsync(Program.Engine, archiveFilePath, extractToOriginalProject));

        /// <summary>
        /// Used as the load callback for existing projects. It opens the project from the current
        /// DesktopProjectConfiguration. If permission resolves to None, it closes the project and
        /// sets Project to null, which is how the callers find out. Otherwise it makes sure the
        /// references are auto-sorted by the user's sort order and starts a background warm-up of
        /// RTF formatting.
        /// </summary>
        private async Task LoadAsync(IProgress<PercentageAndTextProgressInfo> progress, CancellationToken token)
        {
            Project = await Program.Engine.Projects.OpenAsync(DesktopProjectConfiguration, progress, token);
            if (Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.None)
            {
                Project.Close();
                Project = null;
                return;
            }

            // Notifications are suspended while the comparer and AutoSort are changed, so
            // listeners are notified only after both changes are in place.
            if (!Project.References.AutoSort)
            {
                Project.References.SuspendNotification();
                Project.References.Comparer = new PropertyComparer<Reference>(Project.ProjectUserSettings.SortOrder);
                Project.References.AutoSort = true;
                Project.References.ResumeNotification();
            }

            // A project with no references has nothing to warm up, so loading ends here.
            if (!Project.References.Any()) return;

            // The telemetry scope covers only scheduling the task. Task.Run is not awaited, so the
            // scope ends before the formatting actually runs.
            using (Telemetry.StartOperation("Init Reference.ToString(TextFormat.Rtf)"))
            {
                // The first reference is captured now, so the background task works on the
                // reference that was first when loading finished.
                var firstReference = Project.References.Count > 0 ? Project.References[0] : null;
                _ = Task.Run(() =>
                {
                    if (firstReference != null)
                    {
                        try
                        {
                            firstReference.ToString(TextFormat.Rtf);
                        }
                        catch (Exception ex)
                        {
                            // Warm-up failures are only recorded. The discarded task is never
                            // awaited, so nothing else observes its errors.
                            Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Eat);
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Entry point for the open command. A license exists if there is at least one license or
        /// if the offline expiry date has not passed yet; for example, no licenses and an expiry
        /// date of yesterday means no license. Without a current configuration, the open dialog is
        /// shown first, and without a license the project is not opened and a license message
        /// appears instead. Cloud API errors get the cloud error dialog; any other error gets a
        /// message box.
        /// </summary>
        internal async Task OpenAsync(CancellationToken cancellationToken)
        {
            try
            {
                var hasLicense = false;
                if (CitaviEngine.LicenseManager.Licenses.Count() > 0 || (CitaviEngine.LicenseManager.OfflineExpiryDate is DateTime dt && dt >= DateTime.Now))
                {
                    hasLicense = true;
                }

                if (DesktopProjectConfiguration == null)
                {
                    // The dialog's starting type is cloud when logged in, otherwise SQL Server
                    // when a server is configured, otherwise SQLite.
                    var projectType = CitaviAccount.IsLoggedIn ? ProjectType.DesktopCloud : Program.Engine.HasDbServerConfiguration ? ProjectType.DesktopSqlServer : ProjectType.DesktopSQLite;
                    string connectionString;
                    using (var openCloudProjectDialog = new OpenProjectDialog(DialogOwner, projectType))
                    {
                        if (openCloudProjectDialog.ShowDialog(DialogOwner) != DialogResult.OK) return;
                        connectionString = openCloudProjectDialog.ConnectionString;
                    }

                    if (hasLicense) await OpenProjectViaConnectionStringAsync(connectionString, cancellationToken);
                }
                else
                {
                    if (hasLicense) await OpenProjectViaDesktopProjectConfigurationAsync(DesktopProjectConfiguration, cancellationToken);
                }
                
                if (!hasLicense)
                {
                    CitaviMessageBox.Show(DialogOwner, Resources.Strings.YouNeedALicenseToOpenProjects, DialogOwner.ProductName, MessageBoxIcon.Hand, true);
                }
            }
            catch (CitaviWebApiException cwae)
            {
                Program.ShowCloudExceptionDialog(DialogOwner, cwae);
            }
            catch (Exception e)
            {
                MessageBox.Show(DialogOwner, e.Message, DialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Two steps: build a configuration through the dialogs for the given type, then open it.
        /// Returning when the property is null covers a cancelled dialog when no configuration was
        /// set before.
        /// </summary>
        internal async Task OpenAsync(ProjectType projectType, CancellationToken cancellationToken)
        {
            await OpenProjectConfigurationAsync(projectType);
            if (DesktopProjectConfiguration == null) return;
            await OpenProjectViaDesktopProjectConfigurationAsync(DesktopProjectConfiguration, cancellationToken);
        }

        /// <summary>
        /// Backup files skip the configuration stage completely and are restored by
        /// OpenBackupAsync. Everything else is classified, configured, and then opened if a
        /// configuration results.
        /// </summary>
        internal async Task OpenProjectViaConnectionStringAsync(string connectionString, CancellationToken cancellationToken, bool openingDemoProject = false)
        {
            if(connectionString.EndsWith(Resources.FileDialogFilters.CitaviBackupExtension))
            {
                await OpenBackupAsync(connectionString);
                return;
            }

            await OpenProjectConfigurationAsync(connectionString,openingDemoProject);
            if (DesktopProjectConfiguration == null) return;
            await OpenProjectViaDesktopProjectConfigurationAsync(DesktopProjectConfiguration, cancellationToken);
        }

        /// <summary>
        /// Makes the given configuration the current one, then sends it to the opener for its type;
        /// the openers read the property, not a parameter. An unsupported type throws. If a main
        /// form exists afterwards, it is marked to change the active workspace and is brought to
        /// the front.
        /// </summary>
        internal async Task OpenProjectViaDesktopProjectConfigurationAsync(DesktopProjectConfiguration configuration, CancellationToken cancellationToken = default)
        {
            if(configuration == null) throw new ArgumentNullException(nameof(configuration));
            // This assignment must happen before the dispatch, because OpenCloudProjectAsync,
            // OpenSqlServerProjectAsync and LoadAsync all read DesktopProjectConfiguration.
            if(DesktopProjectConfiguration != configuration) DesktopProjectConfiguration = configuration;
            switch (configuration.ProjectType)
            {
                case ProjectType.DesktopCloud:
                    await OpenCloudProjectAsync(cancellationToken);
                    break;
                case ProjectType.DesktopSQLite:
                    await OpenSqliteProjectAsync(cancellationToken);
                    break;
                case ProjectType.DesktopSqlServer:
                    await OpenSqlServerProjectAsync(cancellationToken);
                    break;
                default:
                    throw new ProjectTypeNotImplementedException();
            }
            if(ProjectShell?.PrimaryMainForm != null)
            {
                ProjectShell.PrimaryMainForm._changeActiveWorkspace = true;
                ProjectShell.PrimaryMainForm.BringToFront();
            }
        }

        /// <summary>
        /// Extracts the archive, builds a configuration from the extracted file and opens it. On
        /// any failure it disposes the shell, clears Project and then rethrows, so unlike the other
        /// open paths the caller must report the error.
        /// </summary>
        internal async Task OpenArchiveAsync(string archiveFilePath, CancellationToken cancellationToken)
        {
            try
            {
                var projectFileName = await ExtractArchiveAsync(archiveFilePath);
                var config = await DesktopProjectConfiguration.OpenAsync(Program.Engine, projectFileName);
                await OpenProjectViaDesktopProjectConfigurationAsync(config, cancellationToken);
            }
            catch
            {
                ProjectShell?.Dispose();
                ProjectShell = null;
                Project = null;
                throw;
            }
        }

        /// <summary>
        /// Restores a project from a backup inside the shell loader. Errors do not reach the
        /// caller: a cancellation is ignored, and any other exception is tracked and shown after
        /// the state has been cleared.
        /// </summary>
        public async Task OpenBackupAsync(string backupFilePath)
        {
            Telemetry.TrackTrace("OpenBackup", SeverityLevel.Verbose, new("backupFilePath", backupFilePath));
            var backup = new CitaviBackup(backupFilePath);
            try
            {
                ProjectShell = await Shell.ProjectShell.LoadProjectAndCreateShellAsync(DialogOwner, async (progress, token) =>
                {
                    Project = await backup.RecoverAsync(progress);
                    return Project;
                });
            }
            catch
            {
                if (ProjectShell != null) ProjectShell.Dispose();
                ProjectShell = null;
                Project = null;
                try
                {
                    // Rethrowing inside a nested try lets the cleanup above run first for every
                    // exception. The typed catch clauses then decide how each exception is
                    // reported.
                    throw;
                }
                catch (OperationCanceledException) { /* User has cancelled the loading process. Just ignore the exception */ }
                catch (Exception e)
                {
                    Telemetry.TrackException(e);
                    MessageBox.Show(DialogOwner, e.Message, DialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }

        /// <summary>
        /// Gets a connection string from the open dialog for the given type, after that type's
        /// prerequisites are met, and passes it to the string overload. A cancelled dialog returns
        /// without touching DesktopProjectConfiguration.
        /// </summary>
        public async Task OpenProjectConfigurationAsync(ProjectType projectType)
        {
            string connectionString;
            switch (projectType)
            {
                case ProjectType.DesktopSQLite:
                    using (var openDbServerProjectDialog = new OpenProjectDialog(DialogOwner, ProjectType.DesktopSQLite))
                        if (openDbServerProjectDialog.ShowDialog(DialogOwner) == DialogResult.OK)
                            connectionString = openDbServerProjectDialog.ConnectionString;
                        else
                            return;
                    break;
                
                case ProjectType.DesktopCloud:
                    // A login is attempted only when the user is not logged in and a network is
                    // available. A cached token is tried first; if it cannot create a principal it
                    // is revoked, and if it can, the post-login tasks run. If the user is still
                    // logged out, the login dialog is forced. The project dialog opens whatever
                    // the login outcome is.
                    if (!CitaviAccount.IsLoggedIn && NetworkInformation.IsNetworkAvailable)
                    {
                        if (CitaviAccount.HasCachedToken())
                        {
                            if (!await CitaviAccount.CreatePrincipalFromCacheAsync(default))
                            {
                                await CitaviAccount.RevokeCachedTokenAsync(default);
                            }
                            else
                            {
                                await CitaviAccount.RunPostLoginTasksAsync();
                            }
                        }

                        if (!CitaviAccount.IsLoggedIn)
                        {
                            Program.ShowAccountLoginDialog(DialogOwner, force: true);
                        }
                    }

                    using (var openCloudProjectDialog = new OpenProjectDialog(DialogOwner, ProjectType.DesktopCloud))
                        if (openCloudProjectDialog.ShowDialog(DialogOwner) == DialogResult.OK)
                            connectionString = openCloudProjectDialog.ConnectionString;
                        else
                            return;
                    break;
                
                case ProjectType.DesktopSqlServer:
                    // SQL Server projects need server information. The connection dialog is given
                    // the chance to provide it, and if it is still missing afterwards, the method
                    // returns without opening the project dialog.
                    if (Program.Engine.SqlServerInfo == null)
                    {
                        new DbServerConnectionDialog(DialogOwner).ShowDialog(DialogOwner);
                        if (Program.Engine.SqlServerInfo == null)
                            return;
                    }

                    using (var openDbServerProjectDialog = new OpenProjectDialog(DialogOwner, ProjectType.DesktopSqlServer))
                        if (openDbServerProjectDialog.ShowDialog(DialogOwner) == DialogResult.OK)
                            connectionString = openDbServerProjectDialog.ConnectionString;
                        else
                            return;
                    break;
                default:
                    throw new ProjectTypeNotImplementedException();
            }

            await OpenProjectConfigurationAsync(connectionString);
        }

        /// <summary>
        /// Rejects a null or empty string, classifies it, and sends it to the configuration method
        /// for its type. Classification shows its own messages and returns null, which ends the
        /// method quietly. These steps use CancellationToken.None, so the caller cannot cancel
        /// them.
        /// </summary>
        public async Task OpenProjectConfigurationAsync(string connectionString, bool openingDemoProject = false)
        {
            if (string.IsNullOrEmpty(connectionString)) throw new ArgumentNullException(nameof(connectionString));
            var cancellationToken = CancellationToken.None;
            var evaluationResult = EvaluateProjectTypeAndConnectionString(connectionString);
            if (evaluationResult == null) return;

            switch (evaluationResult.ProjectType)
            {
                case ProjectType.DesktopCloud:
                    await OpenCloudProjectConfigurationAsync(evaluationResult, cancellationToken);
                    break;
                case ProjectType.DesktopSQLite:
                    await OpenSqliteProjectConfigurationAsync(evaluationResult, cancellationToken, openingDemoProject);
                    break;
                case ProjectType.DesktopSqlServer:
                    await OpenSqlServerProjectConfigurationAsync(evaluationResult, cancellationToken);
                    break;
                default:
                    throw new ProjectTypeNotImplementedException();
            }
        }

        /// <summary>
        /// Opens a cloud project from the current configuration in this order: readiness check,
        /// reuse of a project that is already loaded, waiting for license registration, license
        /// check, load, and finally the permission notice. Every exception from the load is turned
        /// into a user message after the partial state has been cleared.
        /// </summary>
        private async Task OpenCloudProjectAsync(CancellationToken cancellationToken)
        {
            if (!await DesktopProjectConfiguration.IsReadyToOpenAsync())
            {
                CitaviMessageBox2.Show(DialogOwner, DesktopProjectConfiguration.ErrorMessage, DialogOwner.ProductName, MessageBoxIcon.Hand, true);
                return;
            }

            // A project that is already loaded is not loaded again. Its existing shell is
            // activated, or a new shell is created for it; the permission notice is shown only in
            // the new-shell case.
            if (Program.Engine.Projects.IsLoaded(DesktopProjectConfiguration))
            {
                Project = Program.Engine.Projects[DesktopProjectConfiguration];
                ProjectShell = Shell.ProjectShell.GetShell(Project);
                if (ProjectShell == null)
                {
                    ProjectShell = Shell.ProjectShell.CreateShell(Project);
                    CommunicatePermissions();
                }
                else
                {
                    Program.ActivateForm(ProjectShell.PrimaryMainForm);
                }
                return;
            }

            //We need to wait for the LicenseManager to finish registering the licenses!
            await CitaviEngine.LicenseManager.WhenAllLicenseTasks;

            // Opening is refused only when both checks fail: there is no valid license and the
            // offline expiry check does not pass.
            if (!CitaviEngine.LicenseManager.Licenses.AnyValidLicense && !CitaviEngine.LicenseManager.CheckOfflineExpiryDate())
            {
                CitaviMessageBox2.Show(DialogOwner, Resources.Strings.ProjectPermissions_License_None, DialogOwner.ProductName, MessageBoxIcon.Warning, true);
                return;
            }

            try
            {
                ProjectShell = await Shell.ProjectShell.LoadProjectAndCreateShellAsync(DialogOwner,
                    async (progress, token) =>
                    {
                        await LoadAsync(progress, token);
                        return Project;
                    }, cancellationToken, 100);
                // A null project with permission None means LoadAsync refused it, so the user sees
                // the permission notice and execution continues to the shell check below. Any
                // other null result is unexpected, so it is traced and a generic error is shown.
                if (Project == null)
                {
                    if (DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.None)
                    {
                        CommunicatePermissions();
                    }
                    else
                    {
                        Telemetry.TrackTrace("OpenProjectHelper.OpenCloudProject has loaded the project, but it still null. However, no exception has occurred", SeverityLevel.Error);
                        MessageBox.Show(DialogOwner, Resources.Strings.OpenDbServerProject_UnknownError, DialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }
                }

                if (ProjectShell == null) return;
                CommunicatePermissions();
            }
            catch (Exception exception)
            {
                // The shell is disposed and the state cleared before any message appears, so no
                // half-opened project is left behind. After that, the exception type decides what
                // the user sees.
                if (ProjectShell != null) ProjectShell.Dispose();
                ProjectShell = null;
                Project = null;
                switch (exception)
                {
                    case LicenseException _:
                        CommunicatePermissions();
                        break;
                    case OperationCanceledException _:
                        break;
                    case TimeoutException _:
                        MessageBox.Show(DialogOwner, Resources.Strings.ConnectionToCitaviServerFailed, DialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        break;
                    case CitaviWebApiException apiException:
                        // HttpStatusCode.Gone (410) from the server is shown as a project that was
                        // deleted or can no longer be accessed. Every other status code goes to
                        // the general cloud error dialog.
                        if (apiException.StatusCode == HttpStatusCode.Gone)
                        {
                            MessageBox.Show(DialogOwner, Resources.Strings.ProjectDeletetOrNoAccessText, DialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else
                        {
                            var cwae = apiException;
                            Program.ShowCloudExceptionDialog(DialogOwner, cwae);
                        }

                        break;
                    case CitaviWebJobException webJobException:
                        Program.ShowCloudExceptionDialog(DialogOwner,webJobException);
                        break;
                    case NotConnectedToCloudException _:
                        using (var messageBox = new CitaviMessageBox2(DialogOwner))
                        {
                            messageBox.Description = Resources.Strings.MessageBox_ConnectionCouldNotBeEstablished;
                            messageBox.Icon = MessageBoxIcon.Warning;
                            messageBox.ShowDialog();
                        }

                        break;
                    default:
                        Telemetry.TrackException(exception);
                        // For unexpected errors, the configuration's own error message is
                        // preferred. Without one, the exception text is inserted into a generic
                        // message.
                        if (!string.IsNullOrEmpty(DesktopProjectConfiguration.ErrorMessage))
                        {
                            CitaviMessageBox2.Show(DialogOwner, DesktopProjectConfiguration.ErrorMessage, DialogOwner.ProductName, MessageBoxIcon.Hand, true);
                        }
                        else
                        {
                            MessageBox.Show(DialogOwner, StringUtility.FormatString(Resources.Strings.OpenCloudProject_UnknownError_WithException, exception.Message), DialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Needs either a connection string or a file path; having neither throws. When only a path
        /// is given, as for a cloud project file, the connection string is read from the file. A
        /// missing file shows a message, and a failed read counts as an unknown format. The result
        /// becomes the current configuration.
        /// </summary>
        private async Task OpenCloudProjectConfigurationAsync(EvaluateProjectTypeResult evaluationResult, CancellationToken cancellationToken)
        {
            if (string.IsNullOrEmpty(evaluationResult.ConnectionString))
            {
                if (string.IsNullOrEmpty(evaluationResult.FilePath)) throw new NotImplementedException("Either ConnectionString or FilePath must be specified.");
                if (!File.Exists(evaluationResult.FilePath))
                {
                    MessageBox.Show(DialogOwner, StringUtility.FormatString(Resources.Strings.FileNotFound, evaluationResult.FilePath), DialogOwner.ProductName, MessageBoxButtons.OK);
                    return;
                }

                // Only the reading is wrapped. An exception while opening the stream itself is not
                // caught here and goes up to the caller.
                using (var fileStream = new FileStream(evaluationResult.FilePath, FileMode.Open, FileAccess.Read))
                {
                    try
                    {
                        evaluationResult.ConnectionString = CloudProjectInfo.GetConnectionStringFromFile(fileStream);
                    }
                    catch { /* we don't mind if it fails, because then the GetConnectionString will handle it */ }
                }

                if (string.IsNullOrEmpty(evaluationResult.ConnectionString))
                {
                    MessageBox.Show(DialogOwner, Resources.Strings.UnknownFileFormat, DialogOwner.ProductName, MessageBoxButtons.OK);
                    return;
                }
            }

            DesktopProjectConfiguration = await DesktopProjectConfiguration.OpenAsync(Program.Engine, ProjectType.DesktopCloud, evaluationResult.ConnectionString, cancellationToken);
        }

        /// <summary>
        /// Opens a SQL Server project from the current configuration. If it is not ready to open, a
        /// server that answered but has no such project may lead to an offer to remove the entry
        /// from the known projects; otherwise the configuration's error is shown. A project that is
        /// already loaded is reused, just as for cloud projects.
        /// </summary>
        private async Task OpenSqlServerProjectAsync(CancellationToken cancellationToken)
        {
            if (!await DesktopProjectConfiguration.IsReadyToOpenAsync())
            {
                if (DesktopProjectConfiguration.SqlServerProjectInfo.SqlServerInfo.Success && !DesktopProjectConfiguration.SqlServerProjectInfo.Exists)
                {
                    // The removal offer is made only when Options is null or allows it, and only
                    // when the connection identifier matches a known project, ignoring case.
                    // Otherwise execution falls through to the generic error message below.
                    if ((Options == null || Options.RemoveFromRecentProjectsIfMissing) && Program.Engine.Settings.General.KnownProjects.Any(kp => kp.ConnectionIdentifier.Equals(DesktopProjectConfiguration.ConnectionIdentifier, StringComparison.OrdinalIgnoreCase)))
                    {
                        var dialogResult = MessageBox.Show(DialogOwner, StringUtility.FormatString(Resources.Strings.SqlServerInfo_ProjectCouldNotBeFound_RemoveFromKnownProjects, DesktopProjectConfiguration.SqlServerProjectInfo.Schema), DialogOwner.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                        if (dialogResult == DialogResult.Yes) Program.Engine.Settings.General.KnownProjects.Remove(DesktopProjectConfiguration.ConnectionIdentifier);
                        return;
                    }
                }

                CitaviMessageBox2.Show(DialogOwner, DesktopProjectConfiguration.ErrorMessage, DialogOwner.ProductName, MessageBoxIcon.Hand, true);
                return;
            }

            if (Program.Engine.Projects.IsLoaded(DesktopProjectConfiguration))
            {
                Project = Program.Engine.Projects[DesktopProjectConfiguration];
                ProjectShell = Shell.ProjectShell.GetShell(Project);
                if (ProjectShell == null)
                {
                    ProjectShell = Shell.ProjectShell.CreateShell(Project);
                    CommunicatePermissions();
                }
                else
                {
                    Program.ActivateForm(ProjectShell.PrimaryMainForm);
                }
                return;
            }

            try
            {
                ProjectShell = await Shell.ProjectShell.LoadProjectAndCreateShellAsync(DialogOwner,
                    async (progres, token) =>
                    {
                        await LoadAsync(progres, token);
                        return Project;
                    }, cancellationToken);
                // A null project here covers both a refusal by LoadAsync for missing permission
                // and any other empty result. Both get the same generic message.
                if (Project == null)
                {
                    Telemetry.TrackTrace("OpenProjectHelper.OpenSqlServerProject has loaded the project, but it still null. However, no exception has occurred", SeverityLevel.Error);
                    MessageBox.Show(DialogOwner, Resources.Strings.OpenDbServerProject_UnknownError, DialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                if (ProjectShell == null) return;
                CommunicatePermissions();
            }
            catch (InvalidOperationException ex) when (ex.InnerException is NotAllProjectsClosedException)
            {
                if (ProjectShell != null) ProjectShell.Dispose();
                ProjectShell = null;
                Project = null;
                MessageBox.Show(DialogOwner, ex.Message, DialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception exception)
            {
                if (ProjectShell != null) ProjectShell.Dispose();
                ProjectShell = null;
                Project = null;
                Telemetry.TrackException(exception);
                MessageBox.Show(DialogOwner, StringUtility.FormatString(Resources.Strings.OpenDbServerProject_UnknownError_WithException, exception.Message), DialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Gets the connection string from a SQL Server project file if only a path was given,
        /// using the same rules as the cloud version. It then fills in credentials when the string
        /// uses impersonation or a masked password. The final string becomes the current
        /// configuration.
        /// </summary>
        private async Task OpenSqlServerProjectConfigurationAsync(EvaluateProjectTypeResult evaluationResult, CancellationToken cancellationToken)
        {
            if (string.IsNullOrEmpty(evaluationResult.ConnectionString))
            {
                if (string.IsNullOrEmpty(evaluationResult.FilePath)) throw new NotImplementedException("Either ConnectionString or FilePath must be specified.");
                if (!File.Exists(evaluationResult.FilePath))
                {
                    MessageBox.Show(DialogOwner, StringUtility.FormatString(Resources.Strings.FileNotFound, evaluationResult.FilePath), DialogOwner.ProductName, MessageBoxButtons.OK);
                    return;
                }

                using (var fileStream = new FileStream(evaluationResult.FilePath, FileMode.Open, FileAccess.Read))
                {
                    try
                    {
                        evaluationResult.ConnectionString = SqlServerInfo.GetConnectionStringFromFile(fileStream);
                    }
                    catch { /* we don't mind if it fails, because then the GetConnectionString will handle it */ }
                }

                if (string.IsNullOrEmpty(evaluationResult.ConnectionString))
                {
                    MessageBox.Show(DialogOwner, Resources.Strings.UnknownFileFormat, DialogOwner.ProductName, MessageBoxButtons.OK);
                    return;
                }
            }

            var builder = new CitaviSqlConnectionStringBuilder(evaluationResult.ConnectionString);
            // Saved credentials are tried first: the first known project whose identifier matches
            // ignoring case, as long as its stored password is not empty and not masked. Only if
            // that fails is the user asked; cancelling a login dialog returns without a
            // configuration.
            if (builder.Impersonate || builder.IsPasswordMasked)
            {
                var success = false;
                var knownProject = Program.Engine.Settings.General.KnownProjects.Where(item => item.ConnectionIdentifier.Equals(builder.Identifier, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                if (knownProject != null)
                {
                    var knownProjectBuilder = new CitaviSqlConnectionStringBuilder(knownProject.ConnectionString);
                    if (!string.IsNullOrEmpty(knownProjectBuilder.Password) && !knownProjectBuilder.IsPasswordMasked)
                    {
                        builder.UserID = knownProjectBuilder.UserID;
                        builder.Password = knownProjectBuilder.Password;
                        success = true;
                    }
                }

                if (!success)
                {
                    if (builder.Impersonate)
                    {
                        using (var loginDialog = new LoginDialogWithImpersonation(DialogOwner, builder.ToString()))
                            if (loginDialog.ShowDialog(DialogOwner) == DialogResult.OK)
                            {
                                builder.UserID = loginDialog.Domain + "\\" + loginDialog.UserName;
                                builder.Password = loginDialog.Password;
                            }
                            else
                            {
                                return;
                            }
                    }
                    else if (builder.IsPasswordMasked)
                    {
                        using (var loginDialog = new LoginDialog(DialogOwner))
                            if (loginDialog.ShowDialog(DialogOwner) == DialogResult.OK)
                            {
                                builder.UserID = loginDialog.UserName;
                                builder.Password = loginDialog.Password;
                            }
                            else
                            {
                                return;
                            }
                    }
                }

                // Only strings that needed credentials are rebuilt here. All others are passed on
                // exactly as they came in.
                evaluationResult.ConnectionString = builder.ToString(true);
            }

            DesktopProjectConfiguration = await DesktopProjectConfiguration.OpenAsync(Program.Engine, ProjectType.DesktopSqlServer, evaluationResult.ConnectionString, cancellationToken);
        }

        /// <summary>
        /// Runs a chain of checks in order, and any check that fails shows a message and returns.
        /// The checks are: archive extraction, opening the configuration (demo or normal), an
        /// invalid Mac file path, a missing file, open errors with a repair attempt for corruption,
        /// a newer unsupported version, missing permissions, and required conversions.
        /// DesktopProjectConfiguration is set only when every check passes.
        /// </summary>
        private async Task OpenSqliteProjectConfigurationAsync(EvaluateProjectTypeResult evaluationResult, CancellationToken cancellationToken, bool openingDemoProject = false)
        {
            if (evaluationResult.IsArchive)
            {
                // The original-project flag is set only when the archive path ends with the backup
                // extension. The extracted file's path then replaces FilePath for all later steps.
                evaluationResult.FilePath = await ExtractArchiveAsync(evaluationResult.FilePath, evaluationResult.FilePath.EndsWith(Resources.FileDialogFilters.CitaviBackupExtension));
            }

            DesktopProjectConfiguration desktopProjectConfiguration;
            if (openingDemoProject)
            {
                desktopProjectConfiguration = await DesktopProjectConfiguration.OpenDemoProjectAsync(Program.Engine, ProjectType.DesktopSQLite, evaluationResult.FilePath, cancellationToken);
            }
            else
            {
                desktopProjectConfiguration = await DesktopProjectConfiguration.OpenAsync(Program.Engine, ProjectType.DesktopSQLite, evaluationResult.FilePath, cancellationToken);
            }

            if (desktopProjectConfiguration.SQLiteProjectInfo.HasInvalidMacFilePath)
            {
                CitaviMessageBox2.Show(DialogOwner, desktopProjectConfiguration.ErrorMessage, DialogOwner.ProductName, MessageBoxIcon.Warning, true);
                return;
            }

            // List imports skip the missing-file check and go straight on to the checks below.
            // Otherwise the user is offered removal from the known projects, or, when that option
            // is off, just a file-not-found notice.
            if (!desktopProjectConfiguration.SQLiteProjectInfo.FileExists && (Options == null || !Options.ForListImport))
            {
                if (Options == null || Options.RemoveFromRecentProjectsIfMissing)
                {
                    if (MessageBox.Show(DialogOwner, Resources.Strings.ProjectFileCouldNotBeFound, DialogOwner.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                    {
                        Program.Engine.Settings.General.KnownProjects.Remove(evaluationResult.FilePath);
                    }
                }
                else
                {
                    MessageBox.Show(DialogOwner, StringUtility.FormatString(Resources.Strings.FileNotFound, evaluationResult.FilePath), DialogOwner.ProductName, MessageBoxButtons.OK);
                }
                return;
            }

            // Only a Corrupt error gets a repair attempt. The repair counts only if it produced a
            // configuration and that configuration is no longer Corrupt, and the method returns
            // quietly otherwise. Every other error code shows the configuration's error message.
            if (!desktopProjectConfiguration.SQLiteProjectInfo.Success)
            {
                var repaired = false;
                switch (desktopProjectConfiguration.SQLiteProjectInfo.SQLiteErrorCode)
                {
                    case SQLiteErrorCode.Corrupt:
                        this.SqliteRepairHelper ??= new SqliteRepairHelper(DialogOwner);
                        await this.SqliteRepairHelper.RepairCorruptSqliteProjectAsync(desktopProjectConfiguration, desktopProjectConfiguration.SQLiteProjectInfo.SQLiteErrorCode, cancellationToken);
                        if (this.SqliteRepairHelper.RepairedConfiguration == null || this.SqliteRepairHelper.RepairedConfiguration.SQLiteProjectInfo.SQLiteErrorCode == SQLiteErrorCode.Corrupt)
                        {
                            return;
                        }

                        desktopProjectConfiguration = this.SqliteRepairHelper.RepairedConfiguration;
                        repaired = true;
                        break;
                    default:
                        break;
                }

                if (!repaired)
                {
                    CitaviMessageBox2.Show(DialogOwner, desktopProjectConfiguration.ErrorMessage, DialogOwner.ProductName, MessageBoxIcon.Hand, true);
                    return;
                }
            }

            // GetValueOrDefault(true) treats an unknown version as newer than supported, so a file
            // whose version cannot be read is blocked as well.
            if (desktopProjectConfiguration.SQLiteProjectInfo.IsNewerThanSupportedVersion.GetValueOrDefault(true))
            {
                CitaviMessageBox2.Show(DialogOwner, desktopProjectConfiguration.ErrorMessage, DialogOwner.ProductName, MessageBoxIcon.Warning, true);
                return;
            }

            // This first permission check stops only an explicit None for the license or the
            // database permission. Any other None result reaches the conversion check below and is
            // stopped at the second permission check.
            if (desktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.None)
            {
                if (desktopProjectConfiguration.Permissions.LicensePermission == LicensePermission.None ||
                    desktopProjectConfiguration.Permissions.DbPermission == ProjectDbPermission.None)
                {
                    using (var messageBox = new CitaviMessageBox2(DialogOwner))
                    {
                        messageBox.HideCancelButton();
                        messageBox.Description = desktopProjectConfiguration.ErrorMessage;
                        messageBox.Icon = MessageBoxIcon.Warning;
                        messageBox.ShowDialog(DialogOwner);
                    }
                    return;
                }
            }

            if ((Options == null || !Options.ForListImport) &&
                desktopProjectConfiguration.SQLiteProjectInfo.NeedsConversionToLastC3Version == true)
            {
                // A project that needs this conversion opens only with a permission that allows
                // writing. Read gets the read-only notice, None and Locked get the locked notice,
                // and any other value falls through.
                switch (desktopProjectConfiguration.Permissions.DbPermission)
                {
                    case ProjectDbPermission.Read:
                        MessageBox.Show(DialogOwner, Resources.Strings.ProjectNeedsConversion_ReadOnly, DialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    case ProjectDbPermission.None:
                    case ProjectDbPermission.Locked:
                        MessageBox.Show(DialogOwner, Resources.Strings.ProjectNeedsConversionFromC2_Locked, DialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                }
            }

            if (desktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.None)
            {
                using (var messageBox = new CitaviMessageBox2(DialogOwner))
                {
                    messageBox.HideCancelButton();
                    messageBox.Description = desktopProjectConfiguration.ErrorMessage;
                    messageBox.Icon = MessageBoxIcon.Warning;
                    messageBox.ShowDialog(DialogOwner);
                }
                return;
            }

            // Converting to the current format needs ReadWrite. The notice includes the
            // restriction message so the user can see which permission is missing.
            if ((Options == null || !Options.ForListImport) &&
                desktopProjectConfiguration.SQLiteProjectInfo.NeedsConversionToCurrentC6Version == true)
            {
                if (desktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.ReadWrite)
                {
                    using (var messageBox = new CitaviMessageBox(DialogOwner))
                    {
                        messageBox.Description = StringUtility.FormatString(Resources.Strings.ProjectNeedsConversion_InsufficientPermissions, desktopProjectConfiguration.Permissions.RestrictionMessage);
                        messageBox.Icon = MessageBoxIcon.Warning;
                        messageBox.CancelledButton.Visible = false;
                        messageBox.ShowDialog(DialogOwner);
                    }
                    return;
                }
            }

            // This is the only assignment of the current configuration in this method, so callers
            // that find it set know that every check above passed.
            DesktopProjectConfiguration = desktopProjectConfiguration;
        }
    }
}
