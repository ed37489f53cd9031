/*
 * Backs up each database listed in the backup configuration to a file on disk and reports how each
 * backup went. Main loads the configuration, and Run passes each database entry in turn to
 * InitializeDatabaseBackup. That method removes old backup files, runs a BACKUP DATABASE statement
 * through StartDatabaseBackup, and then reports one of three outcomes: success, incomplete (the
 * backup ran but removing old files hit problems) or failed (an exception was thrown). Each
 * reporting method sends its message to the event log, by email or nowhere, depending on the
 * entry's EmailNotification setting. All of them share the event log through the lazily created
 * Log property.
 */
using Microsoft.Data.SqlClient;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.DbServer.Management;
using ZenlaNia.Resources;
using System;
using System.Data;
using System.IO;
using System.Linq;

namespace ZenlaNia.Citavi.DbServer.Backup
{
    class Program
    {
        #region Variables

        /// <summary>
        /// Backing field for Log. It stays null until Log is first read.
        /// </summary>
        static EventLog2 _log;

        #endregion
        #region Methods

        /// <summary>
        /// Handles one configured database from start to finish. errorMessage gathers problems that
        /// are not fatal and decides between the success and incomplete reports. Any exception
        /// switches to the failure report instead.
        /// </summary>
        private static void InitializeDatabaseBackup(DatabaseBackupInfo databasebackupInfo)
        {
            var databaseBackup = new DatabaseBackup(databasebackupInfo);
            var directoryInfo = new DirectoryInfo(databaseBackup.Directory);
            var errorMessage = string.Empty;
            // These lines run before the try block, so an exception here is not caught below. It
            // escapes Run, reaches Main's handler, and the remaining databases are not processed.
            // The boolean result controls both whether old files are removed and whether an error
            // log file is written.
            var canCreateLogFile = Path2.TryCreateFile(directoryInfo, false);
            try
            {
                if (!directoryInfo.Exists)
                    throw new Exception(DbServerManager.DbServerManager_BackupConfig_DirectoryNotFoundException.FormatString(databaseBackup.Directory));

                // Matches earlier backups of this database. For example, database "Lit" with
                // extension "bak" gives the pattern "Lit *.bak".
                var backupFiles = Directory.GetFiles(databasebackupInfo.Directory, databaseBackup.Database + " *." + databaseBackup.Extension);
                // The +1 counts the backup about to be made. With 5 files and a maximum of 5, 6 >
                // 5, so 5 + 1 - 5 = 1 file is deleted.
                if (databasebackupInfo.RemoveOlderBackupFiles && (backupFiles.Count() + 1 > databasebackupInfo.MaximumBackupGenerations))
                {
                    if (canCreateLogFile)
                    {
                        // Sorts by creation time, oldest first, so Take selects the oldest files.
                        // ToList builds the whole list before any file is deleted.
                        foreach (var file in backupFiles
                                            .Select(backupFile => new { File = backupFile, CreateDate = new FileInfo(backupFile).CreationTime })
                                            .OrderBy(pair => pair.CreateDate)
                                            .Select(pair => pair.File)
                                            .Take(backupFiles.Count() + 1 - databasebackupInfo.MaximumBackupGenerations).ToList())
                        {
                            try
                            {
                                File.Delete(file);
                            }
                            catch (Exception ex)
                            {
                                // A failed delete does not stop the loop. The message is
                                // collected, and the run is later reported as incomplete rather
                                // than failed.
                                errorMessage += DbServerManager.DbServerManager_BackupConfig_RemoveOlderBackupFailed.FormatString(file, ex.Message) + "\n";
                            }
                        }
                    }
                    else
                    {
                        // Old files are kept. The backup still runs, and the outcome becomes
                        // incomplete.
                        errorMessage += DbServerManager.DbServerManager_BackupConfig_RemoveOlderBackupsFailed;
                    }
                }

                // Runs only after old files are removed. If it throws, the catch below reports a
                // failure.
                StartDatabaseBackup(databaseBackup);

                if (string.IsNullOrEmpty(errorMessage))
                    LogSuccessedBackup(databasebackupInfo, databaseBackup);
                else
                    LogIncompleteBackup(databasebackupInfo, databaseBackup, errorMessage);
            }
            catch (Exception ex)
            {

                var logPath = string.Empty;
                if (canCreateLogFile)
                {

                    // Any pruning messages collected so far come before the exception text, so the
                    // log file shows both.
                    var realException = string.IsNullOrEmpty(errorMessage)
                                                        ? DbServerManager.DbServerManager_BackupConfig_ErrorRaised.FormatString(ex.Message + "\n\n" + DbServerManager.DbServerManager_Details + "\n\n")
                                                        : DbServerManager.DbServerManager_BackupConfig_ErrorRaised.FormatString(errorMessage + "\n\n" + ex.Message + "\n\n" + DbServerManager.DbServerManager_Details + "\n\n");

                    try
                    {
                        File.WriteAllText(databaseBackup.LogFile, realException);
                        // logPath is set only after the write succeeds. Otherwise it stays empty
                        // when passed to the failure report.
                        logPath = databaseBackup.LogFile;
                    }
                    catch (Exception)
                    {
                        Log.WriteErrorEntry(DbServerManager.DbServerManager_BackupConfig_WriteLogFileFailed.FormatString(databaseBackup.Database, databaseBackup.Directory));
                    }
                }
                else
                {
                    Log.WriteErrorEntry(DbServerManager.DbServerManager_BackupConfig_WriteLogFileFailed.FormatString(databaseBackup.Database, databaseBackup.Directory));
                }

                // A failing failure report, such as an email that cannot be sent, must not escape.
                // Its own exception is written to the event log together with the backup details.
                try
                {
                    LogFailedBackup(databasebackupInfo, databaseBackup, ex, logPath, errorMessage);
                }
                catch (Exception e)
                {
                    var error = string.Format(DbServerManager.DbServerManager_BackupConfig_LogFailed, databaseBackup.DataSource, databaseBackup.Database, databaseBackup.Date.ToString("g"), e.Message + "\n\n" + DbServerManager.DbServerManager_Details + "\n\n" + e.ToString());
                    Log.WriteErrorEntry(error);
                }
            }

        }

        /// <summary>
        /// Builds the failure text from the full exception, with any earlier pruning messages put
        /// first. None writes it to the event log, All and OnlyFailure send it by email with
        /// logPath, and OnlySuccess sends nothing.
        /// </summary>
        private static void LogFailedBackup(DatabaseBackupInfo databasebackupInfo, DatabaseBackup databaseBackup, Exception backupException, string logPath, string errorMessage)
        {
            var log = (!string.IsNullOrEmpty(errorMessage))
                                ? string.Format(DbServerManager.DbServerManager_BackupConfig_BackupFailedMessage, databaseBackup.DataSource, databaseBackup.Database, databaseBackup.Date.ToString("g"), errorMessage + "\n\n" + backupException.ToString())
                                : string.Format(DbServerManager.DbServerManager_BackupConfig_BackupFailedMessage, databaseBackup.DataSource, databaseBackup.Database, databaseBackup.Date.ToString("g"), backupException.ToString());

            switch (databasebackupInfo.EmailNotification)
            {
                case EmailNotificationType.None:
                    Log.WriteErrorEntry(log);
                    break;
                case EmailNotificationType.All:
                case EmailNotificationType.OnlyFailure:
                    var subject = DbServerManager.DbServerManager_BackupConfig_BackupFailedSubject;
                    Email.Send(databasebackupInfo.EmailProvider, log, subject, logPath);
                    break;
                case EmailNotificationType.OnlySuccess:
                default:
                    break;
            }
        }

        private static void LogSuccessedBackup(DatabaseBackupInfo databasebackupInfo, DatabaseBackup databaseBackup)
        {
            // The "g" format gives the backup date as a general short date and time.
            var log = string.Format(DbServerManager.DbServerManager_BackupConfig_BackupSuccessMessage, databaseBackup.DataSource, databaseBackup.Database, databaseBackup.Date.ToString("g"));
            switch (databasebackupInfo.EmailNotification)
            {
                // OnlyFailure still records successes in the event log; All and OnlySuccess mail them.
                case EmailNotificationType.None:
                case EmailNotificationType.OnlyFailure:
                    Log.WriteSuccessEntry(log);
                    break;
                case EmailNotificationType.All:
                case EmailNotificationType.OnlySuccess:
                    var subject = DbServerManager.DbServerManager_BackupConfig_BackupSuccessSubject;
                    // Success has no log file, so null takes the place of a path.
                    Email.Send(databasebackupInfo.EmailProvider, log, subject, null);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Incomplete runs are written as error entries when email is off or limited to failures.
        /// Only All sends them by email.
        /// </summary>
        private static void LogIncompleteBackup(DatabaseBackupInfo databasebackupInfo, DatabaseBackup databaseBackup, string incompletedMessages)
        {
            var log = string.Format(DbServerManager.DbServerManager_BackupConfig_BackupIncompleteMessage, databaseBackup.DataSource, databaseBackup.Database, databaseBackup.Date.ToString("g"), incompletedMessages);
            switch (databasebackupInfo.EmailNotification)
            {
                case EmailNotificationType.None:
                case EmailNotificationType.OnlyFailure:
                    Log.WriteErrorEntry(log);
                    break;
                case EmailNotificationType.All:
                    var subject = DbServerManager.DbServerManager_BackupConfig_BackupIncompleteSubject;
                    Email.Send(databasebackupInfo.EmailProvider, log, subject, null);
                    break;
                case EmailNotificationType.OnlySuccess:
                default:
                    break;
            }
        }

        /// <summary>
        /// Databases are backed up one after another in configuration order. Each
        /// InitializeDatabaseBackup call finishes before the next starts.
        /// </summary>
        private static void Run(BackupConfiguration backupConfiguration)
        {
            foreach (var databaseBackupInfo in backupConfiguration.Databases)
            {
                InitializeDatabaseBackup(databaseBackupInfo);
            }
        }

        private static void StartDatabaseBackup(DatabaseBackup databaseBackup)
        {
            using (var connection = new SqlConnection(databaseBackup.ConnectionString))
            {
                connection.Open();

                using (var command = connection.CreateCommand())
                {
                    // One hour, which is 3600 seconds.
                    command.CommandTimeout = Convert.ToInt32(new TimeSpan(1, 0, 0).TotalSeconds);
                    // The parameter's size is set to the exact length of the path.
                    command.Parameters.Add("@PathName",
                                       SqlDbType.NVarChar, databaseBackup.FullName.Length).Value = databaseBackup.FullName;

                    // The database name cannot be a parameter, so it is quoted into the SQL text,
                    // while the target path stays a parameter. noinit appends to an existing media
                    // set instead of overwriting it, skip bypasses expiration checks, and stats =
                    // 10 reports progress every ten percent.
                    command.CommandText = @"BACKUP DATABASE " + SqlCommandExtensions.QuoteName(databaseBackup.Database) + @" to disk = @PathName with noformat, noinit, name = N'db_backup', skip, norewind, nounload, stats = 10";
                    command.ExecuteNonQuery();
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Creates the event log on first access and reuses the cached instance on later reads.
        /// </summary>
        internal static EventLog2 Log
        {
            get
            {
                if (_log is null)
                    _log = EventLog2.Create("Application", Environment.MachineName, "Citavi");
                return _log;
            }

        }

        #endregion

        #region Main

        static void Main(string[] args)
        {
            try
            {
                // register default services
                DesktopServices.RegisterDefaultDIServices();
                // Services and telemetry are set up before the configuration is loaded, which may
                // rely on them.
                ConsoleTelemetryClient.Initialize();

                var backupConfiguration = BackupConfiguration.Load();

                // With no databases configured, the program exits without touching the event log.
                if (!backupConfiguration.Databases.Any())
                    return;

                Run(backupConfiguration);
                // Run backup on existing thread

            }
            catch (Exception ex)
            {
                try
                {
                    // If the event log cannot be written either, the exception goes to the
                    // console, and ReadLine keeps the window open until Enter is pressed.
                    Log.WriteErrorEntry(ex.ToString());
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                    Console.ReadLine();
                }
            }
        }
        #endregion
    }
}
