/*
 * Holds what is known about a desktop project before and after it is opened: one connection info
 * object (SQLite file, SQL Server or cloud) and a shared ProjectPermissionInfo. Every OpenAsync
 * overload and OpenDemoProjectAsync goes through InitializeAsync. InitializeAsync binds the
 * engine, creates Permissions, then creates and initializes the info object for the requested
 * project type. Until a Project is attached, ProjectType is inferred from which info object is
 * present, and ConnectionIdentifier, ConnectionString, ErrorMessage and IsReadyToOpenAsync all
 * dispatch on it. Once a Project is attached, its type and engine take precedence, and a disposed
 * project makes the configuration report itself as neither loaded nor ready.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Net;
using System;
using System.ComponentModel;
using System.Data.SQLite;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi
{
    public class DesktopProjectConfiguration
    {
        #region Variables

        /// <summary>
        /// Engine passed to InitializeAsync. Engine returns it only while no Project is attached,
        /// and the Project setter checks every assigned project against it.
        /// </summary>
        private CitaviEngine _engine;
        /// <summary>
        /// Raw loaded flag. IsLoaded reports false instead whenever the attached project is
        /// disposed.
        /// </summary>
        private bool _isLoaded;
        private int _multiUserInstance = 0;
        private Project _project;
        /// <summary>
        /// Backing field for StaticIdFix; stays null until that property is first read.
        /// </summary>
        internal StaticIdFix _staticIdFix;

        #endregion Variables

        #region Constructors

        /// <summary>
        /// Private, so instances are built only through InitializeAsync, which sets the engine,
        /// Permissions and one info object.
        /// </summary>
        private DesktopProjectConfiguration() { }

        #endregion Constructors

        #region Properties

        public CloudProjectInfo CloudProjectInfo { get; internal set; }

        /// <summary>
        /// Returns the project file path for SQLite projects, the database name for TSQL projects and
        /// the international identifier of the cloud project for cloud projects. Use this properties
        /// when you want to compare the identities of projects.
        /// </summary>
        public string ConnectionIdentifier
        {
            get
            {
                // Dispatches on ProjectType, so it throws ProjectTypeNotImplementedException when
                // no info object is set and no Project is attached.
                switch (ProjectType)
                {
                    case ProjectType.DesktopCloud:
                        return CloudProjectInfo.ConnectionIdentifier;

                    case ProjectType.DesktopSQLite:
                        return SQLiteProjectInfo.FilePath;

                    case ProjectType.DesktopSqlServer:
                        return SqlServerProjectInfo.ConnectionIdentifier;

                    default:
                        throw new ProjectTypeNotImplementedException();
                }
            }
        }

        public string ConnectionString
        {
            get
            {
                // For SQLite the file path itself serves as the connection string, the same value
                // ConnectionIdentifier returns for that type.
                switch (ProjectType)
                {
                    case ProjectType.DesktopSQLite:

                        return SQLiteProjectInfo.FilePath;

                    case ProjectType.DesktopSqlServer:

                        return SqlServerProjectInfo.ConnectionString;

                    case ProjectType.DesktopCloud:

                        return CloudProjectInfo.ConnectionString;

                    default:
                        throw new ProjectTypeNotImplementedException();
                }
            }
        }

        public CitaviEngine Engine
        {
            // An attached Project's engine wins. The Project setter keeps the two equal whenever
            // _engine is set.
            get { return Project != null ? Project.Engine : _engine; }
        }

        public string ErrorMessage
        {
            get
            {
                // Checks run in a fixed priority. For SQLite that is an invalid Mac path, then a
                // newer file version, then the SQLite error code, then permissions. Cases that
                // find nothing reach ProjectInfo_NoErrorMessage at the end.
                switch (ProjectType)
                {
                    case ProjectType.DesktopSQLite:

                        if (SQLiteProjectInfo.HasInvalidMacFilePath)
                            return Resources.Strings.InvalidProjectPath;

                        if (SQLiteProjectInfo.IsNewerThanSupportedVersion == true)
                            return Resources.Strings.ProjectIsFromNewerVersion;

                        switch (SQLiteProjectInfo.SQLiteErrorCode)
                        {
                            case SQLiteErrorCode.Ok:

                                // With an Ok code, a failed open still reports the info object's
                                // own message. A successful open reports only a permission block,
                                // via Permissions.RestrictionMessage when PermissionResolved is
                                // None.
                                if (SQLiteProjectInfo.Success)
                                {
                                    if (Permissions.PermissionResolved == ProjectPermissionResolved.None)
                                        return Permissions.RestrictionMessage;
                                }
                                else
                                    return SQLiteProjectInfo.ErrorMessage;

                                break;

                            case SQLiteErrorCode.NotADb:
                                return Resources.Strings.CannotOpenCitaviProjectFile;

                            // Any other SQLite code is turned into a message by
                            // SQLiteExceptionUtility.
                            default:

                                return SQLiteExceptionUtility.GetExtendedMessage(SQLiteProjectInfo.SQLiteErrorCode);
                        }

                        break;

                    case ProjectType.DesktopSqlServer:

                        if (!string.IsNullOrEmpty(SqlServerProjectInfo.ErrorMessage))
                            return SqlServerProjectInfo.ErrorMessage;

                        break;

                    case ProjectType.DesktopCloud:

                        // Cloud never reaches the generic fallback: without its own message it
                        // reports CitaviCloudException_Unknown.
                        if (!string.IsNullOrEmpty(CloudProjectInfo.ErrorMessage))
                            return CloudProjectInfo.ErrorMessage;
                        else
                            return Resources.Strings.CitaviCloudException_Unknown;

                    default:
                        throw new ProjectTypeNotImplementedException();
                }

                return Resources.Strings.ProjectInfo_NoErrorMessage;
            }
        }

        public bool IsLoaded
        {
            get
            {
                // A disposed project overrides the stored flag, so a stale true is not reported
                // after disposal.
                if (Project?.IsDisposed == true)
                    return false;

                return _isLoaded;
            }
            internal set { _isLoaded = value; }
        }

        public bool IsTemporary { get; internal set; }

        public DateTime LastMultiUserCheck { get; internal set; }

        public ProjectLicensingType LicensingType { get; internal set; }

        /// <summary>
        /// Hidden from editor IntelliSense. A plain read/write value with no checks.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int MultiUserInstance
        {
            get { return _multiUserInstance; }
            set { _multiUserInstance = value; }
        }

        public ProjectPermissionInfo Permissions { get; internal set; }

        public Project Project
        {
            get { return _project; }
            internal set
            {
                // Rejects a project bound to a different engine than the one given at open time.
                // Assigning null clears the project and is always allowed.
                if (value != null && _engine != null && value.Engine != _engine)
                    throw new InvalidOperationException("The DesktopProjectConfiguration's engine is different from the project's engine.");

                _project = value;
            }
        }

        public ProjectType ProjectType
        {
            get
            {
                // Without a project, the type comes from the first non-null info object in the
                // order SQLite, SQL Server, cloud. InitializeAsync sets only one of them.
                if (Project == null)
                {
                    if (SQLiteProjectInfo != null)
                        return ProjectType.DesktopSQLite;
                    else if (SqlServerProjectInfo != null)
                        return ProjectType.DesktopSqlServer;
                    else if (CloudProjectInfo != null)
                        return ProjectType.DesktopCloud;
                    else
                        throw new ProjectTypeNotImplementedException();
                }
                else
                    return Project.ProjectType;
            }
        }

        public Azure.ProjectRoleType ProjectRoleType { get; internal set; }

        public SQLiteProjectInfo SQLiteProjectInfo { get; internal set; }
        public SQLiteFullTextInfo SQLiteFullTextInfo { get; internal set; }
        public SqlServerProjectInfo SqlServerProjectInfo { get; internal set; }

        internal StaticIdFix StaticIdFix
        {
            get
            {
                // LazyInitializer creates the StaticIdFix on first read and stores it in
                // _staticIdFix. Concurrent first reads may each run the factory, but all callers
                // get the one stored instance.
                return LazyInitializer.EnsureInitialized(ref _staticIdFix, () => new StaticIdFix(this));
            }
        }

        public bool WasUtcWhenLoaded { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Reports whether the project can be opened as it stands. A disposed attached project is
        /// never ready.
        /// </summary>
        public async Task<bool> IsReadyToOpenAsync()
        {
            if (Project?.IsDisposed == true)
                return false;

            switch (ProjectType)
            {
                case ProjectType.DesktopSQLite:
                    // SQLite is ready only if the path is valid, the open succeeded, permissions
                    // are not None and the file is not from a newer version. Any pending format
                    // conversion in the list also makes it false.
                    return !SQLiteProjectInfo.HasInvalidMacFilePath &&
                        SQLiteProjectInfo.Success &&
                        Permissions.PermissionResolved != ProjectPermissionResolved.None &&
                        SQLiteProjectInfo.IsNewerThanSupportedVersion == false &&
                        SQLiteProjectInfo.NeedsConversionToLastC3Version == false &&
                        SQLiteProjectInfo.NeedsConversionFromC3ToC5 == false &&
                        SQLiteProjectInfo.NeedsConversionFromC4ToC5 == false &&
                        SQLiteProjectInfo.NeedsConversionFromC5ToC6 == false &&
                        SQLiteProjectInfo.NeedsConversionToCurrentC6Version == false;

                case ProjectType.DesktopSqlServer:
                    return SqlServerProjectInfo.Success;

                case ProjectType.DesktopCloud:
                    bool isReady;

                    try
                    {
                        // Online, readiness depends on the cloud's minimum client version check.
                        // Offline, it depends only on a cached copy.
                        if (NetworkInformation.IsNetworkAvailable)
                        {
                            isReady = await CloudProjectInfo.CheckProjectMinClientVersion();
                        }
                        else
                        {
                            // There is not internet connection. We have to check if we cached the project
                            // already to decide if we can open it.
                            isReady = CloudProjectInfo.CheckCacheAvailable();
                        }
                    }
                    catch(NotConnectedToCloudException)
                    {
                        // There is not internet connection. We have to check if we cached the project
                        // already to decide if we can open it.
                        isReady = CloudProjectInfo.CheckCacheAvailable();
                    }
                    catch (Exception ex)
                    {
                        // Any other failure is logged as an error and swallowed, and the project
                        // counts as not ready.
                        Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Eat);

                        isReady = false;
                    }

                    return isReady;

                default:
                    throw new ProjectTypeNotImplementedException();
            }
        }

        private static async Task<DesktopProjectConfiguration> InitializeAsync(CitaviEngine engine, ProjectType projectType, string connectionString, bool ignoreLicense, CancellationToken cancellationToken)
        {
            // Both arguments are validated before any object is created. An empty connection
            // string throws ArgumentNullException, the same as null.
            if (engine == null)
                throw new ArgumentNullException("engine");

            if (string.IsNullOrEmpty(connectionString))
                throw new ArgumentNullException("connectionString");

            var configuration = new DesktopProjectConfiguration();
            configuration._engine = engine;

            // Permissions is created before the switch, so it already exists when the info
            // object's constructor and InitializeAsync run.
            configuration.Permissions = new ProjectPermissionInfo(configuration);
            configuration.Permissions.IgnoreLicense = ignoreLicense;

            switch (projectType)
            {
                case ProjectType.DesktopSQLite:

                    // The info object is assigned before its InitializeAsync is awaited, so
                    // ProjectType and ConnectionIdentifier already resolve to SQLite during that
                    // call.
                    configuration.SQLiteProjectInfo = new SQLiteProjectInfo(configuration);

                    await configuration.SQLiteProjectInfo.InitializeAsync(connectionString, cancellationToken);

                    break;

                case ProjectType.DesktopSqlServer:

                    configuration.SqlServerProjectInfo = new SqlServerProjectInfo(configuration);

                    await configuration.SqlServerProjectInfo.InitializeAsync(connectionString, cancellationToken);

                    break;

                case ProjectType.DesktopCloud:

                    // Cloud projects get no asynchronous initialization here: the connection
                    // string goes straight into the constructor, and readiness is checked later by
                    // IsReadyToOpenAsync.
                    configuration.CloudProjectInfo = new CloudProjectInfo(configuration, connectionString);

                    break;

                default:
                    throw new ProjectTypeNotImplementedException();
            }

            return configuration;
        }

        /// <summary>
        /// File-path overloads always open a SQLite project. Every OpenAsync overload without an
        /// ignoreLicense parameter passes false.
        /// </summary>
        public static Task<DesktopProjectConfiguration> OpenAsync(CitaviEngine engine, string filePath)
        {
            return InitializeAsync(engine, ProjectType.DesktopSQLite, filePath, false, CancellationToken.None);
        }

        public static Task<DesktopProjectConfiguration> OpenAsync(CitaviEngine engine, string filePath, CancellationToken cancellationToken)
        {
            return InitializeAsync(engine, ProjectType.DesktopSQLite, filePath, false, cancellationToken);
        }

        public static Task<DesktopProjectConfiguration> OpenAsync(CitaviEngine engine, ProjectType projectType, string connectionString)
        {
            return InitializeAsync(engine, projectType, connectionString, false, CancellationToken.None);
        }

        public static Task<DesktopProjectConfiguration> OpenAsync(CitaviEngine engine, ProjectType projectType, string connectionString, CancellationToken cancellationToken)
        {
            return InitializeAsync(engine, projectType, connectionString, false, cancellationToken);
        }

        /// <summary>
        /// Same as OpenAsync except that IgnoreLicense is set to true on Permissions.
        /// </summary>
        public static Task<DesktopProjectConfiguration> OpenDemoProjectAsync(CitaviEngine engine, ProjectType projectType, string connectionString, CancellationToken cancellationToken)
        {
            return InitializeAsync(engine, projectType, connectionString, true, cancellationToken);
        }

        public static Task<DesktopProjectConfiguration> OpenAsync(CitaviEngine engine, ProjectType projectType, string connectionString, bool ignoreLicense, CancellationToken cancellationToken)
        {
            return InitializeAsync(engine, projectType, connectionString, ignoreLicense, cancellationToken);
        }

        /// <summary>
        /// Acts only on a temporary SQLite project whose file exists. It then deletes every file
        /// and subdirectory in that file's folder and the folder itself, not just the project file.
        /// </summary>
        public void RemoveTemporaryFiles()
        {
            if (!IsTemporary)
                return;

            if (SQLiteProjectInfo == null)
                return;

            if (!SQLiteProjectInfo.FileExists)
                return;

            var directory = new FileInfo(SQLiteProjectInfo.FilePath).Directory;

            if (directory == null)
                return;

            // Deletion stops at the first failure, which is logged as a warning and swallowed, so
            // part of the folder may remain.
            try
            {
                foreach (var file in directory.GetFiles())
                    file.Delete();

                foreach (var subDirectory in directory.GetDirectories())
                    subDirectory.Delete(true);

                directory.Delete();
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Eat);
            }
        }

        /// <summary>
        /// Reading ConnectionString and ProjectType here throws when no project type can be
        /// determined.
        /// </summary>
        public override string ToString()
        {
            return string.Format(@"
                ConnectionString: {0}\r\n
                ProjectType: {1}", ConnectionString, ProjectType);
        }
        #endregion Methods
    }
}
