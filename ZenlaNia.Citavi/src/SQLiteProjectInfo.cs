/*
 * Opens a SQLite project file to learn its schema version, service release, encryption state and
 * whether it can be written, and uses those results to choose a conversion path. InitializeAsync
 * stores the path and, when the file exists, runs the evaluation. The evaluation fills Version,
 * ServiceRelease, Success and ErrorMessage here, and writes the permission, role type and
 * protection flag into the shared DesktopProjectConfiguration. The Needs... properties are derived
 * from Version and ServiceRelease. ConvertToCurrentVersionAsync reads them to reject unusable
 * projects, pick a destination and call ProjectConverter, so callers must initialize first.
 * ResetAsync swaps a fresh instance into the configuration and initializes that instance instead.
 */
using System.Data;
using System;
using System.ComponentModel;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Transactions;
using ZenlaNia.Azure;
using ZenlaNia.Citavi.Persistence;
using ZenlaNia.Security;
using ZenlaNia.Resources;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi
{
    /// <summary>
    /// Holds the probe results for one file and is tied to the DesktopProjectConfiguration passed
    /// to the constructor. ResetAsync replaces the instance rather than clearing this one.
    /// </summary>
    public class SQLiteProjectInfo
    {
        #region Fields

        private const int LastC2ServiceRelease = 1;

        /// <summary>
        /// Service release threshold paired with LastC3Version: a project at exactly that version
        /// with a lower service release still needs the C3 step.
        /// </summary>
        private const int LastC3ServiceRelease = 6;

        // ReSharper disable once InconsistentNaming
        private const int LastC4ServiceRelease = 1;

        /// <summary>
        /// Citavi 2
        /// </summary>
        private static readonly Version LastC2Version = new Version(2, 4, 4);
        /// <summary>
        /// Citavi 3
        /// </summary>
        private static readonly Version LastC3Version = new Version(3, 0, 0);
        /// <summary>
        /// Citavi 4
        /// </summary>
        private static readonly Version LastC4Version = new Version(3, 9, 9);
        /// <summary>
        /// Citavi 5
        /// </summary>
        private static readonly Version LastC5Version = new Version(5, 3, 3);

        /// <summary>
        /// Backing field for Version. It stays null until evaluation or SetOfflinePermission sets
        /// it, and while it is null every Needs... property returns null.
        /// </summary>
        private Version _version;
        /// <summary>
        /// Filled lazily from FilePath by ConnectionString and kept from then on, since nothing
        /// here clears it.
        /// </summary>
        private string _connectionString;

        #endregion

        #region Constructors

        /// <summary>
        /// The configuration is shared, so evaluation writes permissions, role type and IsProtected
        /// back into it.
        /// </summary>
        internal SQLiteProjectInfo(DesktopProjectConfiguration desktopConfiguration)
        {
            DesktopProjectConfiguration = desktopConfiguration;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Set on failures. It is also set when the write test reports ReadOnly, even though
        /// Success is then true.
        /// </summary>
        internal string ErrorMessage
        { get; set; }

        public bool FileExists
        {
            get
            {
                // A null or empty path counts as existing, so an uninitialized instance passes
                // FileExists checks; only a non-empty path is checked on disk.
                if (string.IsNullOrEmpty(FilePath))
                   return true;
               return File.Exists(FilePath);
            }
        }

        public string FilePath
        { get; private set; }

        /// <summary>
        /// Set by InitializeAsync for paths starting with \\. ; evaluation is skipped in that case.
        /// </summary>
        public bool HasInvalidMacFilePath
        { get; private set; }

        public bool? IsNewerThanSupportedVersion
        {
            get
            {
                // Null when evaluation did not succeed. Otherwise it compares against
                // CitaviEngine.DBVersion, e.g. 7.0 against 6.0 gives true and equal versions give
                // false.
                if (!Success)
                    return null;
                return Version.CompareTo(CitaviEngine.DBVersion) > 0;
            }
        }

        /// <summary>
        /// Taken from the open connection's IsEncrypted flag during evaluation. It stays null if
        /// evaluation never opened the file.
        /// </summary>
        public bool? IsProtected
        { get; internal set; }

        /// <summary>
        /// True if C2 to C3 conversion is needed.
        /// </summary>
        public bool? NeedsConversionToLastC3Version
        {
            get
            {
                if (Version == null || ServiceRelease == null)
                    return null;

                // Example: 3.0.0 with service release 5 gives true because 5 < 6; 3.0.0 with SR 6
                // and any higher version give false; any version below 3.0.0 gives true whatever
                // its SR.
                return Version < LastC3Version || (Version == LastC3Version && ServiceRelease.Value < LastC3ServiceRelease);
            }
        }

        /// <summary>
        /// True if C3 to C4 conversion is needed.
        /// </summary>
        public bool? NeedsConversionToLastC4Version
        {
            get
            {
                if (Version == null || ServiceRelease == null)
                    return null;

                // The C3 step takes precedence, so at most one of these two flags is true.
                // Otherwise, e.g., 3.5.0 with any SR gives true because it is below 3.9.9, 3.9.9
                // with SR 0 gives true, and 3.9.9 with SR 1 gives false.
                if (NeedsConversionToLastC3Version == true)
                    return false;

                // ReSharper disable once ConvertIfStatementToReturnStatement
                return Version < LastC4Version || (Version == LastC4Version && ServiceRelease.Value < LastC4ServiceRelease);
            }
        }

        /// <summary>
        /// True if project was created with Citavi 3, but changed its version number to 4 with SR4, SR5 or SR6
        /// </summary>
        public bool? NeedsConversionFromC3ToC5
        {
            get
            {

                if (Version == null || ServiceRelease == null)
                    return null;

                // Both values are known non-null here. Example: 3.0.0 with SR 7 gives true, 3.0.0
                // with SR 8 gives false, and 2.4.4 with SR 2 gives true.
                return Version <= LastC3Version && ServiceRelease <= 7;
            }
        }


        /// <summary>
        /// True if project was created with Citavi 4, and where the version number was changed from 3.5 to 4.0
        /// </summary>
        public bool? NeedsConversionFromC4ToC5
        {
            get
            {
                // This runs before the null test, but C3ToC5 itself is null when a value is
                // missing, so the outcome is still null. Otherwise any version up to 3.9.9 not
                // claimed by the C3 rule is true, e.g. 3.5.0 with SR 2.
                if (NeedsConversionFromC3ToC5 == true)
                    return false;

                if (Version == null || ServiceRelease == null)
                    return null;

                // ReSharper disable once ConvertIfStatementToReturnStatement
                return Version <= LastC4Version;
            }
        }

        public bool? NeedsConversionFromC5ToC6
        {
            get
            {
                // Only Version must be present. When ServiceRelease is null the two earlier
                // properties return null, not true, so they are passed over and the version alone
                // decides, e.g. 5.3.3 gives true and 5.4.0 gives false.
                if (Version == null)
                    return null;
                if (NeedsConversionFromC3ToC5 == true)
                    return false;
                if (NeedsConversionFromC4ToC5 == true)
                    return false;

                return Version <= LastC5Version;
            }
        }

        public bool? NeedsConversionToCurrentC6Version
        {
            get
            {
                if (Version == null)
                    return null;

                // These checks chain so that each later flag is false once an earlier one is true.
                // As a result, at most one of C3ToC5, C4ToC5, C5ToC6 and this property is true.
                if (NeedsConversionFromC3ToC5 == true)
                    return false;
                if (NeedsConversionFromC4ToC5 == true)
                    return false;
                if (NeedsConversionFromC5ToC6 == true)
                    return false;

                // Lifted comparison: a null ServiceRelease makes the second half false, so only
                // the version decides. Example: equal versions with SR 2 against an engine SR of 3
                // give true.
                return Version < CitaviEngine.DBVersion || ServiceRelease < CitaviEngine.SQLiteServiceRelease;
            }
        }

        public DesktopProjectConfiguration DesktopProjectConfiguration
        { get; private set; }

        /// <summary>
        /// Read during evaluation from DBVersion.ServiceRelease or ProjectSettings.BaseCtaSR, or
        /// copied from the engine by SetOfflinePermission.
        /// </summary>
        public int? ServiceRelease
        { get; internal set; }

        /// <summary>
        /// The last SQLite error code recorded by evaluation. It keeps its default value when no
        /// error was recorded.
        /// </summary>
        public SQLiteErrorCode SQLiteErrorCode
        { get; private set; }

        /// <summary>
        /// Set true by a successful write test, a read-only result or SetOfflinePermission.
        /// IsNewerThanSupportedVersion and ConvertToCurrentVersionAsync depend on it.
        /// </summary>
        public bool Success
        { get; internal set; }

        public Version Version
        {
            get
            {
                return _version;
            }

            internal set
            { _version = value; }
        }

        public string ConnectionString
        {
            get
            {
                // Built on first read and cached. An empty result is built again on the next read.
                if (String.IsNullOrEmpty(_connectionString))
                    _connectionString = SQLiteCSBuilder.Build(FilePath);

                return _connectionString;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Converts the product database to the most current format and saves the result to destination folder.
        /// </summary>
        /// <param name="engine">The engine instance used by this object.</param>
        /// <param name="c6ProjectFilePath">
        ///     Name (i.e. full physical path) of the c6 project database. If String.Empty, the
        ///     database will be saved in a temporary folder.
        /// </param>
        public async Task ConvertToCurrentVersionAsync(CitaviEngine engine, string c6ProjectFilePath, IProgress<PercentageAndTextProgressInfo> progress, CancellationToken cancellationToken)
        {
            // A configuration that is already ready to open returns at once, with no checks and no
            // conversion.
            if(await DesktopProjectConfiguration.IsReadyToOpenAsync())
                return;
            // A null IsNewerThanSupportedVersion counts as newer, so projects that were never
            // evaluated are rejected here too. The message comes from the configuration, not from
            // this object's ErrorMessage.
            if (HasInvalidMacFilePath || !FileExists || !Success || IsNewerThanSupportedVersion.GetValueOrDefault(true))
                throw new ArgumentException(DesktopProjectConfiguration.ErrorMessage);

            // project is too old for conversion to the current version
            if (NeedsConversionToLastC3Version.GetValueOrDefault())
            {
                // Only Read, None and Unknown throw; any other permission falls through to the
                // later checks and the conversion.
                switch (DesktopProjectConfiguration.Permissions.DbPermission)
                {
                    case ProjectDbPermission.Read:
                        throw new InvalidOperationException("This project must be converted to the newest Citavi 3 version, but it is read-only.");
                    case ProjectDbPermission.None:
                    case ProjectDbPermission.Unknown:
                        throw new InvalidOperationException("This project must be converted to the newest Citavi 3 version, but it is locked by another process.");
                }
            }

            // Same permission gate for the C4 step. It cannot fire together with the C3 gate,
            // because the C4 flag is false whenever the C3 flag is true.
            if (NeedsConversionToLastC4Version.GetValueOrDefault())
            {
                switch (DesktopProjectConfiguration.Permissions.DbPermission)
                {
                    case ProjectDbPermission.Read:
                        throw new InvalidOperationException("This project must be converted to the newest Citavi 4 version, but it is read-only.");
                    case ProjectDbPermission.None:
                    case ProjectDbPermission.Unknown:
                        throw new InvalidOperationException("This project must be converted to the newest Citavi 4 version, but it is locked by another process.");
                }
            }

            // A null flag counts as needing conversion. On these major-version paths only a
            // missing destination is handled: a temporary folder and project are created and the
            // configuration is marked temporary.
            if (NeedsConversionFromC3ToC5.GetValueOrDefault(true) || NeedsConversionFromC4ToC5.GetValueOrDefault(true) || NeedsConversionFromC5ToC6.GetValueOrDefault(true))
            {
                if (string.IsNullOrEmpty(c6ProjectFilePath))
                {
                    // Path.GetTempFileName creates an empty file in the temp folder. Only its base
                    // name is reused here, as both the folder name and the project name.
                    string projectName = Path.GetFileNameWithoutExtension(Path.GetTempFileName());
                    string projectPath = Path.Combine(Path.GetTempPath(), projectName);
                    c6ProjectFilePath = engine.Projects.CreateProjectFolders(new DirectoryInfo(projectPath), projectName, false);
                    DesktopProjectConfiguration.IsTemporary = true;
                }
            }
            else if (NeedsConversionToCurrentC6Version.GetValueOrDefault(true))
            {
                // No temporary destination is created on this branch, so c6ProjectFilePath is
                // passed on as given, and anything other than Write permission throws.
                if (DesktopProjectConfiguration.Permissions.DbPermission != ProjectDbPermission.Write)
                    throw new InvalidOperationException("This project must be converted to the newest Citavi 7 version, but it is in use by another process.");
            }

            // Also reached when no conversion flag is true. The converter receives the destination
            // path, which may have been replaced above.
            await ProjectConverter.ConvertAsync(engine, DesktopProjectConfiguration, c6ProjectFilePath,progress,cancellationToken);
        }

        internal async Task EvaluateDbVersionAndPermissionAsync(CancellationToken cancellationToken)
        {
            // Files with the .ctv extension are rejected without being opened: the permission
            // becomes None, Success is false, and Version and ServiceRelease are left unset.
            if (Path.GetExtension(DesktopProjectConfiguration.ConnectionIdentifier).Equals(".ctv", StringComparison.OrdinalIgnoreCase))
            {
                ErrorMessage = Strings.CannotOpenCitavi2Project;
                DesktopProjectConfiguration.Permissions.DbPermission = ProjectDbPermission.None;
                Success = false;
            }
            else
            {
                await EvaluateVersionAndPermissionAsync(true, cancellationToken);
            }
        }

        /// <summary>
        /// Opens the file inside a SQLite transaction scope, runs an integrity check on removable
        /// drives, reads version and service release, then probes writability with an UPDATE. The
        /// loop retries only on CantOpen, for up to three attempts in all, pausing one second
        /// between them; every other path leaves after one pass. The early returns skip the
        /// role-type assignment at the end.
        /// </summary>
        private async Task EvaluateVersionAndPermissionAsync(bool c2TestDone, CancellationToken cancellationToken)
        {
            // Carries the caught SQLiteException out of its catch block to the failCode switch
            // below.
            object sqliteExceptionStuff = default;
            int trials = 0;

            while (true)
            {
                // Reset on each pass; the value 1 marks that the outer SQLiteException handler
                // ran.
                int failCode = 0;
                try
                {
                    // Counted before the work, so the first attempt is 1 and the checks trials < 3
                    // let only attempts 1 and 2 retry.
                    trials++;

                    using (var transactionScope = GarretraTransaction.CreateTransactionScope(DatabaseType.SQLite, TransactionScopeOption.Required))
                    {
                        // The connection string is built from the configuration's
                        // ConnectionIdentifier, not from FilePath.
                        using (var connection = await GarretraSQLiteConnection.CreateAndOpenAsync(SQLiteCSBuilder.Build(DesktopProjectConfiguration.ConnectionIdentifier), cancellationToken))
                        {
                            // Written to the configuration's current info object, which after
                            // ResetAsync is the new instance.
                            DesktopProjectConfiguration.SQLiteProjectInfo.IsProtected = connection.IsEncrypted;

                            using (var command = connection.CreateCommand())
                            {
                                // A first result row other than ok raises a Corrupt
                                // SQLiteException. The outer handler turns it into Success false,
                                // permission None and that error code.
                                if (Path2.GetDriveType(DesktopProjectConfiguration.ConnectionIdentifier) == DriveType.Removable)
                                {
                                    Telemetry.TrackTrace("EvaluateC5DbVersionAndPermission > Removable Drive Integrity Check", SeverityLevel.Verbose, ("Description", "Doing a compulsory 'PRAGMA quick_check' because project is on removable drive"));
                                    command.CommandText = "PRAGMA quick_check";

                                    var problems = new System.Collections.Generic.List<string>();

                                    using (var dataReader = await command.ExecuteReaderAsync(cancellationToken))
                                    {
                                        while (await dataReader.ReadAsync(cancellationToken))
                                            problems.Add(dataReader[0].ToStringSafe());
                                    }

                                    // An empty result passes as well; only the first row is
                                    // compared and put into the message.
                                    if (problems.Count > 0 && problems[0] != "ok")
                                    {
                                        Telemetry.TrackTrace("SQLite corruption detected in ProjectDatabaseInfo.EvaluateC5DbVersionAndPermission, repair required",
                                            SeverityLevel.Error,
                                            ("Description", @"QLite Command ""PRAGMA integrity_check"" revealed the following issue"),
                                            ("problems.Count", problems.Count));

                                        throw new SQLiteException(SQLiteErrorCode.Corrupt,
                                            $"SQLite corruption detected in ProjectDatabaseInfo.EvaluateC5DbVersionAndPermission:\n\r{problems[0]}");
                                    }
                                }


                                // Files that have a DBVersion table are read from it; others are
                                // read from ProjectSettings.
                                bool hasDBVersionTable = DatabaseTool.TableExists(command, "DBVersion");

                                command.CommandText = hasDBVersionTable ? "SELECT Version FROM DBVersion" : "SELECT BaseCtaVersion FROM ProjectSettings";

                                try
                                {
                                    Telemetry.TrackTrace("EvaluateC5DbVersionAndPermission > Get Version", SeverityLevel.Verbose, ("Description", hasDBVersionTable
                                        ? "Reading from DBVersion: SELECT Version FROM DBVersion"
                                        : "Reading from ProjectSettings: SELECT BaseCtaVersion FROM ProjectSettings"));

                                    // A null scalar means no row, and the query then runs a second
                                    // time to fetch the value. DBNull is not null, so it passes
                                    // this test, but its text is not a version, and the
                                    // constructor below throws an ArgumentException that is
                                    // caught.
                                    if (await command.ExecuteScalarAsync(cancellationToken) == null)
                                    {
                                        // No matching row found.
                                        Telemetry.TrackTrace("No row with Version information found in database", SeverityLevel.Error);
                                        Success = false;
                                        ErrorMessage = Strings.ProjectSettingsCorruptionException;
                                        return;
                                    }
                                    object executeScalarResult = await command.ExecuteScalarAsync(cancellationToken);

                                    // Version parsing needs two to four dot-separated numbers,
                                    // e.g. "5.7.0". "5" throws ArgumentException, caught below; a
                                    // non-numeric part throws FormatException, which only the
                                    // outer general handler takes.
                                    Version = new Version(executeScalarResult.ToString());
                                }
                                catch (ArgumentException ex)
                                {
                                    // Argument out of range error occurs that (old) BaseCtaVersion is null in ProjectSettings. (i.e. ReadValue gives null when querying for value for BaseCtaVersion
                                    Telemetry.TrackException(ex);
                                    Success = false;
                                    ErrorMessage = Strings.ProjectSettingsCorruptionException;
                                    return;
                                }

                                // Same table choice as for the version.
                                command.CommandText = hasDBVersionTable ? "SELECT ServiceRelease FROM DBVersion" : "SELECT BaseCtaSR FROM ProjectSettings";

                                try
                                {
                                    object executeScalarResult = await command.ExecuteScalarAsync(cancellationToken);
                                    // With no row the scalar is null and Convert.ToInt32 returns
                                    // 0. Text that is not an integer throws FormatException,
                                    // handled below.
                                    ServiceRelease = Convert.ToInt32(executeScalarResult);
                                }
                                catch (FormatException ex)
                                {
                                    Telemetry.TrackException(ex);
                                    Success = false;
                                    ErrorMessage = Strings.ProjectSettingsCorruptionException;
                                    return;
                                }

                                try
                                {
                                    Telemetry.TrackTrace("EvaluateC5DbVersionAndPermission > Evaluate File Permission", SeverityLevel.Verbose, ("Description", "Trying to write"));
                                    (command.Parameters).Clear();

                                    // Example: 5.0 or 6.2 updates DBVersion.WriteTest, while 4.0
                                    // or 3.0 update ProjectSettings.CanWrite.
                                    if (Version >= new Version(5, 0)) // Forward compatibility C5 and above: Explicitly write a column that only exists in newer versions and don't rely on errors to occur.
                                    {
                                        command.CommandText = "UPDATE DBVersion SET WriteTest = @WriteTest";
                                        DatabaseTool.AddParameterWithValue(command, "@WriteTest", 1);
                                        await command.ExecuteNonQueryAsync(cancellationToken);
                                    }
                                    else
                                    {
                                        command.CommandText = "UPDATE ProjectSettings SET CanWrite = @CanWrite";
                                        DatabaseTool.AddParameterWithValue(command, "@CanWrite", true);
                                        await command.ExecuteNonQueryAsync(cancellationToken);
                                    }

                                    // Reaching this line means the UPDATE ran, so the project gets
                                    // Write permission and the role below becomes Owner.
                                    Success = true;
                                    DesktopProjectConfiguration.Permissions.DbPermission = ProjectDbPermission.Write;
                                }
                                catch (SQLiteException ex)
                                {
                                    // The error code is cast straight from ErrorCode. Only
                                    // ReadOnly and CantOpen change the outcome; for any other code
                                    // the message is recorded but Success is not set.
                                    SQLiteErrorCode = (SQLiteErrorCode)ex.ErrorCode;
                                    ErrorMessage = SQLiteExceptionUtility.GetExtendedMessage(SQLiteErrorCode);

                                    switch (SQLiteErrorCode)
                                    {
                                        case SQLiteErrorCode.ReadOnly:
                                            // A read-only file still counts as success, with Read
                                            // permission, so the role below becomes Reader.
                                            Success = true;
                                            DesktopProjectConfiguration.Permissions.DbPermission = ProjectDbPermission.Read;
                                            break;
                                        case SQLiteErrorCode.CantOpen:
                                            // Continuing leaves the using blocks, disposing the
                                            // connection and the uncompleted scope before the next
                                            // attempt. After the third attempt the loop falls
                                            // through with Success unchanged.
                                            if (trials < 3)
                                            {
                                                await Task.Delay(1000);
                                                continue;
                                            }
                                            break;
                                        default:
                                            break;
                                    }
                                }
                                catch (Exception exception)
                                {
                                    // Any other failure of the write test keeps only the message;
                                    // Success and the permission are left as they were.
                                    ErrorMessage = exception.Message;
                                    Telemetry.TrackException(exception);
                                }

                                // Licenses are checked only after a success. If the license
                                // manager is not ready, this first waits for its three collection
                                // tasks.
                                if (Success)
                                {
                                    // since ProjectInfo.EvaluateDbVersionAndPermissionAsync runs first and is needed for project preview / conversion -> make sure that the licenses are initialized
                                    if (!CitaviEngine.LicenseManager.IsReady)
                                        await Task.WhenAll(CitaviEngine.LicenseManager.BatchLicenseCollectionTask,CitaviEngine.LicenseManager.AccountLicenseCollectionTask, CitaviEngine.LicenseManager.DbServerLicenseCollectionTask);
                                    try
                                    {
                                        // Receives the still-open connection of this attempt.
                                        await CitaviEngine.LicenseManager.SetLicensePermissionAsync(DesktopProjectConfiguration, cancellationToken, connection);
                                    }
                                    catch
                                    {
                                        // A license failure ends the method quietly. Success and
                                        // permission stay as set above, but the scope completion
                                        // and the role assignment are skipped.
                                        return;
                                    }

                                }
                            }

                            // Reached only on a pass that neither returned nor threw; the break
                            // then leaves the retry loop.
                            transactionScope.Complete();
                            break;
                        }
                    }
                }
                catch (SQLiteException sqle)
                {
                    sqliteExceptionStuff = sqle;
                    failCode = 1;
                }
                catch (Exception exception)
                {
                    // Any failure other than SQLiteException, such as a FormatException from
                    // version parsing, marks the project unusable. failCode stays 0, so the loop
                    // ends below.
                    Success = false;
                    DesktopProjectConfiguration.Permissions.DbPermission = ProjectDbPermission.None;

                    ErrorMessage = exception.Message;
                    Telemetry.TrackException(exception);
                }

                switch (failCode)
                {
                    case 1:
                        {
                            var exception = (SQLiteException)sqliteExceptionStuff;
                            Success = false;
                            DesktopProjectConfiguration.Permissions.DbPermission = ProjectDbPermission.None;

                            var errorCode = (SQLiteErrorCode)exception.ErrorCode;
                            // CantOpen retries here as in the write-test branch, so the whole
                            // sequence, including the integrity check, runs again. After the third
                            // attempt SQLiteErrorCode is left unchanged.
                            switch (errorCode)
                            {
                                case SQLiteErrorCode.CantOpen:
                                    if (trials < 3)
                                    {
                                        await Task.Delay(1000);
                                        continue;
                                    }
                                    break;
                                // NotADb gets a fixed message instead of the extended SQLite text.
                                case SQLiteErrorCode.NotADb:
                                    SQLiteErrorCode = errorCode;
                                    ErrorMessage = Strings.CannotOpenCitaviProjectFile;
                                    break;
                                default:
                                    SQLiteErrorCode = errorCode;
                                    ErrorMessage = SQLiteExceptionUtility.GetExtendedMessage(SQLiteErrorCode);
                                    break;
                            }
                        }
                        break;
                }

                // Every path that does not continue leaves the loop here.
                break;
            }

            // Only Write permission yields Owner; Read, None and Unknown all yield Reader, so a
            // failed evaluation still ends with Reader.
            DesktopProjectConfiguration.ProjectRoleType = DesktopProjectConfiguration.Permissions.DbPermission == ProjectDbPermission.Write ? ProjectRoleType.Owner : ProjectRoleType.Reader;
        }

        /// <summary>
        /// Counts addresses beginning with ../ in KnowledgeItem and in Location and adds the two
        /// counts. Example: 2 matching KnowledgeItem rows and 0 Location rows give 2, so the result
        /// is true.
        /// </summary>
        public async Task<bool> HasRelativePaths()
        {
            // Uses the cached ConnectionString built from FilePath, whereas evaluation uses the
            // configuration's ConnectionIdentifier.
            using (var connection = await GarretraSQLiteConnection.CreateAndOpenAsync(ConnectionString, CancellationToken.None))
            {
                using (var command = connection.CreateCommand())
                {
                    const string COMMAND_TEXT_FORMAT = @"SELECT SUM (C) 
FROM 
  (SELECT 
    COUNT(*) AS C
  FROM   KnowledgeItem
    WHERE  KnowledgeItem.Address LIKE '../%'

  union all

  SELECT COUNT(*) AS C
  FROM   Location
  WHERE  Location.Address LIKE '../%')";

                    command.CommandText = COMMAND_TEXT_FORMAT;
                    // The scalar is read synchronously. Each COUNT yields one row, so the SUM is a
                    // number and not null.
                    return Convert.ToInt32(command.ExecuteScalar()) > 0;
                }
            }
        }

        internal async Task InitializeAsync(string filePath, CancellationToken cancellationToken)
        {
            Telemetry.TrackTrace("Initializing DesktopProjectConfiguration", SeverityLevel.Verbose, ("Description", "Initializing DesktopProjectConfiguration for"), ("filePath", filePath));
            FilePath = filePath;

            // FilePath is stored first, so the flagged path is still reported. No evaluation runs,
            // and Version stays null.
            if (filePath.StartsWith(@"\\."))
            {
                HasInvalidMacFilePath = true;
                Success = false;
                return;
            }

            // A missing file leaves Version, ServiceRelease and Success unset, so the
            // version-based properties stay null.
            if (FileExists)
            {
                await EvaluateDbVersionAndPermissionAsync(cancellationToken);
            }
        }

        internal Task ResetAsync()
        {
            // An empty FilePath passes this check, because FileExists treats it as existing, and
            // then fails in the overload with ArgumentNullException.
            if (!FileExists)
                throw new InvalidOperationException("Cannot reset DesktopProjectConfiguration when file does not exist.");

            return ResetAsync(FilePath);
        }

        internal Task ResetAsync(string filePath)
        {
            if (String.IsNullOrEmpty(filePath))
                throw new ArgumentNullException(nameof(filePath));

            // This clears the flag on this instance, although the configuration then points to a
            // new one.
            HasInvalidMacFilePath = false;
            // A new instance is built instead of clearing fields, so all probe results and the
            // cached connection string start fresh.
            var sqliteProjectInfo = new SQLiteProjectInfo(DesktopProjectConfiguration)
            {
                FilePath = filePath
            };

            // Swapped in before initializing, so evaluation writes IsProtected onto the new
            // instance. The returned task is the new instance's initialization; this instance is
            // not updated.
            DesktopProjectConfiguration.SQLiteProjectInfo = sqliteProjectInfo;
            return sqliteProjectInfo.InitializeAsync(filePath, CancellationToken.None);
        }

        internal void SetOfflinePermission()
        {
            // Marks the project as current without opening the file. With both values equal to the
            // engine's, IsNewerThanSupportedVersion is false and the final comparison in
            // NeedsConversionToCurrentC6Version is false.
            Success = true;
            ServiceRelease = CitaviEngine.SQLiteServiceRelease;
            Version = CitaviEngine.DBVersion;
        }

        /// <summary>
        /// Decrypts the project
        /// </summary>
        /// <param name="targetFilePath">Tha file path to the project.</param>
        /// <param name="email">The email for login.</param>
        /// <param name="password">The users password.</param>
        /// <exception cref="InvalidOperationException">Is thrown if user is no group system administrator and has not the permission to decrypt a project</exception>
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        public async Task UnprotectAsync(string targetFilePath, string email, string password)
        {
            // Opens the path given as the argument, not this instance's FilePath, and cannot be
            // cancelled.
            using var connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(SQLiteCSBuilder.Build(targetFilePath), CancellationToken.None);
            using var command = connectionInfo.CreateCommand();

            // Check if user is a group system administrator
            command.CommandText = "SELECT Count(*) FROM Account WHERE EMail = @EMail COLLATE NOCASE AND PasswordHash = @PasswordHash AND RoleID = 'B7A140C1-F88C-4931-806A-53B5EE95E194'";
            DatabaseTool.AddParameterWithValue(command, "EMail", email);
            // The password is compared as the value returned by SecurityUtility.GetSha1Hash, so
            // the column must hold hashes made the same way.
            DatabaseTool.AddParameterWithValue(command, "PasswordHash", SecurityUtility.GetSha1Hash(password));

            // A count of zero means no account matched the email (case-insensitively), the
            // password hash and the fixed role ID.
            if (Convert.ToInt32(await command.ExecuteScalarAsync()) == 0)
                throw new InvalidOperationException("You have no permission to decrypt this project.");

            // If user is group system administrator, decrypt
            command.CommandText = "PRAGMA rekey = ''";
            // Runs synchronously on the same command and is reached only after the account check
            // has passed.
            command.ExecuteNonQuery();
        }

        #endregion
    }
}
