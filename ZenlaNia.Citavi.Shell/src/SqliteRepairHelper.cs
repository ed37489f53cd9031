/*
 * Guides the user through repairing a damaged SQLite project and records the outcome on the
 * instance. RepairCorruptSqliteProjectAsync handles database corruption, and
 * RepairInconsistentSqliteProjectAsync handles data inconsistencies. Both set the Found flags,
 * bump their counters and leave RepairedConfiguration non-null only on success. The inconsistency
 * path hands over to the corruption path when its repair hits a Corrupt SQLite error. After the
 * repairs, CommunicateRepairResultsAsync writes RepairLog and Errors into a text log file and
 * shows a summary message. All dialogs use DialogOwner as owner and its ProductName as caption.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Persistence;
using ZenlaNia.Resources;
using SQLiteException = System.Data.SQLite.SQLiteException;
using SQLiteErrorCode = System.Data.SQLite.SQLiteErrorCode;

namespace ZenlaNia.Citavi.Shell
{
    internal class SqliteRepairHelper
    {

        #region Fields

        /// <summary>
        /// Created lazily by the Errors getter. HasErros reads this field directly, so testing for
        /// errors never allocates the list.
        /// </summary>
        private List<Exception> _errors;
        /// <summary>
        /// Created lazily by the RepairLog getter. HasRepairLog checks the field, so an untouched
        /// log counts as empty.
        /// </summary>
        private StringBuilder _repairLog;

        #endregion

        #region Construction

        internal SqliteRepairHelper(Form dialogOwner)
        {
            DialogOwner = dialogOwner;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Set only after a corruption repair succeeds and the repaired file has been opened. It
        /// fills the backup placeholder of the corruption messages.
        /// </summary>
        public string BackupFilePath { get; private set; }
        public bool CorruptionFound { get; private set; }
        /// <summary>
        /// Incremented before each corruption repair attempt, so failed attempts count too. While
        /// it is nonzero, the inconsistency path skips its confirmation prompt and no longer
        /// redirects a Corrupt error into another corruption repair.
        /// </summary>
        public int CorruptionRepairCounter { get; private set; }

        public List<Exception> Errors
        {
            get
            {
                if (_errors == null) _errors = new();
                return _errors;
            }
        }

        public bool HasErros => _errors is { } && _errors.Any();
        public bool HasRepairLog => _repairLog is { } && _repairLog.Length > 0;
        public bool InconsistenciesFound { get; private set; }
        /// <summary>
        /// Incremented before each inconsistency repair run. With the guard at "&gt; 1", the repair
        /// runs at most twice: after values 0 and 1 it proceeds, and at 2 it returns early.
        /// </summary>
        public int InconsistenciesRepairCounter { get; private set; }
        public Form DialogOwner { get; private set; }
        /// <summary>
        /// Reset to null at the start of each repair method. After a corruption repair it is a new
        /// configuration opened on the repaired file; after an inconsistency repair it is the
        /// configuration that was passed in.
        /// </summary>
        public DesktopProjectConfiguration RepairedConfiguration { get; private set; }
        public StringBuilder RepairLog
        {
            get
            {
                if (_repairLog == null) _repairLog = new();
                return _repairLog;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Does nothing unless there is a repair log or an error. The log file is always written in
        /// that case, but the message box appears only when a project shell exists. Exceptions from
        /// file writing are not caught here.
        /// </summary>
        internal async Task CommunicateRepairResultsAsync(OpenProjectHelper openProjectHelper)
        {
            if (!HasRepairLog && !HasErros) return;

            var logPath = string.Empty;
            var logPathURL = string.Empty;
            // ConnectionIdentifier is treated as the project file's path; its folder is the
            // preferred place for the log.
            var targetDirectory = new DirectoryInfo(Path.GetDirectoryName(openProjectHelper.DesktopProjectConfiguration.ConnectionIdentifier));
            // The result of this probe decides whether the log goes next to the project or into
            // the user's temp folder.
            var hasWritePermissionInTargetFolder = Path2.TryCreateFile(targetDirectory);
            if (!hasWritePermissionInTargetFolder) targetDirectory = new DirectoryInfo(Path.GetTempPath());
            logPath = "Project Error Log.txt";
            logPath = Path2.GetUniqueFilePath(targetDirectory, logPath);
            var projectName = Path.GetFileName(openProjectHelper.DesktopProjectConfiguration.ConnectionIdentifier);
            var logStringBuilder = new StringBuilder();
            // The header uses the local time and current culture formatting.
            logStringBuilder.AppendFormat("Error log for project \"{0}\" written on {1}", projectName, DateTime.Now);
            logStringBuilder.AppendLine();
            logStringBuilder.AppendLine("******************************");
            logStringBuilder.AppendLine();
            if (HasRepairLog)
            {
                // Repair output comes first. Each exception follows via
                // StringBuilder.Append(object), which writes its ToString text, and each is closed
                // by an asterisk separator line.
                logStringBuilder.Append(RepairLog);
                logStringBuilder.AppendLine();
            }
            if (HasErros)
            {
                foreach (var error in Errors)
                {
                    logStringBuilder.Append(error);
                    logStringBuilder.AppendLine();
                    logStringBuilder.AppendLine("******************************");
                }
            }
            using (var writer = new StreamWriter(logPath))
            {
                writer.Write(logStringBuilder.ToString());
                writer.Flush();
            }
            logPathURL = "file:///" + logPath.Replace("\\", "/");

            // Without a project shell there is no main form to wait for, so only the log file is
            // produced.
            if (openProjectHelper.ProjectShell == null) return;

            // With corruption plus inconsistencies, the format takes {0} = log URL and {1} =
            // backup path. With corruption alone, only the backup path is passed, as {0}.
            if (CorruptionFound)
            {
                var message = string.Empty;
                if (InconsistenciesFound)
                {
                    message = Strings.RepairCorruptedDatabase_RepairInProjectFolderSuccessful_InconsistenciesFound;
                    message = string.Format(message, logPathURL, BackupFilePath);
                }
                else
                {
                    message = Strings.RepairCorruptedDatabase_RepairInProjectFolderSuccessful_NoInconsistenciesFound;
                    message = string.Format(message, BackupFilePath);
                }
                while (openProjectHelper.ProjectShell.PrimaryMainForm.Opacity < 1) await Task.Delay(100);
                // The box is constructed with the main form but shown modally with DialogOwner as
                // owner.
                using (var messageBox = new CitaviMessageBox(openProjectHelper.ProjectShell.PrimaryMainForm))
                {
                    messageBox.CancelledButton.Visible = false;
                    messageBox.Caption = DialogOwner.ProductName;
                    messageBox.DescriptionEditor.ShowLinkTooltips = false;
                    messageBox.DescriptionEditor.DetectHiddenLinks = true;
                    messageBox.Description = message;
                    messageBox.Icon = MessageBoxIcon.Information;
                    messageBox.ShowDialog(DialogOwner);
                }
            }
            else if (InconsistenciesFound)
            {
                // Inconsistencies without corruption: the message only needs the log URL as {0}.
                var message = Strings.RepairIntegrity_UserMessage_Success;
                message = string.Format(message, logPathURL);
                while (openProjectHelper.ProjectShell.PrimaryMainForm.Opacity < 1) await Task.Delay(100);
                using (var messageBox = new CitaviMessageBox(openProjectHelper.ProjectShell.PrimaryMainForm))
                {
                    messageBox.CancelledButton.Visible = false;
                    messageBox.Caption = DialogOwner.ProductName;
                    messageBox.DescriptionEditor.ShowLinkTooltips = false;
                    messageBox.DescriptionEditor.DetectHiddenLinks = true;
                    messageBox.Description = message;
                    messageBox.Icon = MessageBoxIcon.Information;
                    messageBox.ShowDialog(DialogOwner);
                }
            }
        }

        /// <summary>
        /// CorruptionFound is set before any check, so declining or an encrypted project still
        /// counts as corruption found. An encrypted project only gets an error message. Otherwise
        /// the user must confirm, and a destination is requested if the project folder is not
        /// writable. The repair then runs behind a progress dialog, and the repaired file is opened
        /// as RepairedConfiguration. Failures are reported to telemetry and the user and are not
        /// rethrown.
        /// </summary>
        internal async Task RepairCorruptSqliteProjectAsync(DesktopProjectConfiguration desktopProjectConfiguration, SQLiteErrorCode errorCode, CancellationToken cancellationToken)
        {
            CorruptionFound = true;
            RepairedConfiguration = null;

            // A null IsProtected is treated as not protected.
            if (desktopProjectConfiguration.SQLiteProjectInfo.IsProtected.GetValueOrDefault() is true)
            {
                Telemetry.TrackTrace($"SQLiteError in encrypted team project", SeverityLevel.Error, ("ErrorCode", errorCode));
                MessageBox.Show(DialogOwner, errorCode.GetExtendedMessage(), DialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (MessageBox.Show(DialogOwner, Strings.RepairCorruptedDatabase_DBCorrupt, DialogOwner.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
            {
                Telemetry.TrackTrace($"User decided not to repair corruption");
                return;
            }

            // Stays empty when the project folder is writable; only the save dialog fills it.
            var repairedFilePathDesired = string.Empty;
            var directoryInfo = new DirectoryInfo(Path.GetDirectoryName(desktopProjectConfiguration.ConnectionIdentifier));
            var hasWritePermissionInProjectFolder = Path2.TryCreateFile(directoryInfo);
            if (!hasWritePermissionInProjectFolder)
            {
                if (MessageBox.Show(DialogOwner, string.Format(Strings.RepairCorruptedDatabase_NoWritePermissionInProjectFolder, directoryInfo.FullName), DialogOwner.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
                {
                    return;
                }
                using var saveFileDialog = new SaveFileDialog
                {
                    DefaultExt = FileDialogFilters.CitaviDefaultExtension,
                    Title = Strings.RepairCorruptedDatabase_SaveFileDialogTitle
                };
                if (saveFileDialog.ShowDialog(DialogOwner) == DialogResult.OK)
                {
                    repairedFilePathDesired = saveFileDialog.FileName;
                }
                else
                {
                    return;
                }
            }

            // Repair
            try
            {
                CorruptionRepairCounter++;
                // The repair gets the connection string and the desired path. Success requires a
                // result with a non-empty RepairedFilePath.
                var repairResult = await GenericProgressDialog.RunFunc<string, string, ProjectRepairResult>(DialogOwner, DatabaseTool.RepairCorruptDatabaseFile, desktopProjectConfiguration.ConnectionString, repairedFilePathDesired, FormTexts.GenericProgressDialog_RepairProject, null);

                if (repairResult is null || string.IsNullOrEmpty(repairResult.RepairedFilePath))
                {
                    MessageBox.Show(DialogOwner, Strings.RepairCorruptedDatabase_RepairFailed, DialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // The cancellation token is used only for this open. If the open throws,
                // BackupFilePath keeps its earlier value and the catch reports failure.
                RepairedConfiguration = await DesktopProjectConfiguration.OpenAsync(Program.Engine, ProjectType.DesktopSQLite, repairResult.RepairedFilePath, cancellationToken);
                BackupFilePath = repairResult.BackupFilePath;
            }
            catch (Exception exception)
            {
                // Exceptions here are not added to Errors, so they do not appear in the written
                // log.
                Telemetry.TrackException(exception);
                MessageBox.Show(DialogOwner, Strings.RepairCorruptedDatabase_RepairFailed, DialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// InconsistenciesFound is set even when the method returns without repairing. Only the
        /// default branch, meaning DbPermission values other than Write, None and Read, ever runs a
        /// repair. The other branches explain to the user why the project cannot be repaired.
        /// </summary>
        internal async Task RepairInconsistentSqliteProjectAsync(DesktopProjectConfiguration desktopProjectConfiguration, CancellationToken cancellationToken)
        {
            InconsistenciesFound = true;
            RepairedConfiguration = null;

            if (InconsistenciesRepairCounter > 1) return;

            var projectName = Path.GetFileName(desktopProjectConfiguration.ConnectionIdentifier);

            switch (desktopProjectConfiguration.Permissions.DbPermission)
            {
                case ProjectDbPermission.Write:
                    // Check if file is read-only
                    var fileInfo = new FileInfo(desktopProjectConfiguration.ConnectionIdentifier);
                    // The read-only attribute is checked before the ACL, so a read-only file gets
                    // the attribute message even if the ACL also denies writing.
                    if ((fileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    {
                        var message = string.Format(Strings.RepairIntegrity_UserMessage_FileReadOnly, projectName);
                        MessageBox.Show(DialogOwner, message, DialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // Check if the user can write to this file
                    var isWriteable = fileInfo.CheckAccess(WindowsIdentity.GetCurrent(), FileSystemRights.Write);
                    if (!isWriteable)
                    {
                        var message = string.Format(Strings.RepairIntegrity_UserMessage_AclNoWrite, projectName);
                        MessageBox.Show(DialogOwner, message, DialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // Reaching this point means both checks passed. The user still gets the
                    // unknown-reason message and no repair is attempted.
                    Telemetry.TrackTrace("Unexpected permission state encounter in HandleInconsistencyException", SeverityLevel.Error);
                    {
                        var message = string.Format(Strings.RepairIntegrity_UserMessage_FileReadOnlyForUnknownReason, projectName);
                        MessageBox.Show(DialogOwner, message, DialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    return;
                case ProjectDbPermission.None:
                case ProjectDbPermission.Read:
                    Telemetry.TrackTrace("Unexpected permission state encounter in HandleInconsistencyException", SeverityLevel.Error, ("DbPermission", desktopProjectConfiguration.Permissions.DbPermission));
                    {
                        var message = string.Format(Strings.RepairIntegrity_UserMessage_FileReadOnlyForUnknownReason, projectName);
                        MessageBox.Show(DialogOwner, message, DialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    return;
                default:
                    // The prompt appears only if neither kind of repair has run in this helper
                    // yet. For example, after a corruption repair the inconsistency repair
                    // proceeds without asking. The default button is No.
                    if (CorruptionRepairCounter == 0 && InconsistenciesRepairCounter == 0)
                    {
                        var message = string.Format(Strings.RepairIntegrity_UserMessage, projectName);

                        if (MessageBox.Show(DialogOwner, message, DialogOwner.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
                        {
                            Telemetry.TrackTrace($"User decided not to repair data inconsistency");
                            return;
                        }

                    }
                    try
                    {
                        InconsistenciesRepairCounter++;
                        // Unlike the corruption repair, this one receives ConnectionIdentifier,
                        // the file path, rather than the connection string.
                        var repairResult = await GenericProgressDialog.RunTask<string, ProjectRepairResult>(DialogOwner, DatabaseTool.RepairDataInconsistencyAsync, desktopProjectConfiguration.ConnectionIdentifier);
                        if (repairResult is null)
                        {
                            MessageBox.Show(DialogOwner, Strings.RepairDatabaseInconsistency_RepairFailed, DialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        else
                        {
                            // The log is extended only when the result reports inconsistencies. A
                            // non-null result counts as success either way.
                            if (repairResult.InconsistenciesFound)
                            {
                                RepairLog.AppendLine(repairResult.Log);
                            }
                            RepairedConfiguration = desktopProjectConfiguration;
                        }
                    }
                    catch (SQLiteException databaseException) when (databaseException.ErrorCode == (int)SQLiteErrorCode.Corrupt && CorruptionRepairCounter == 0)
                    {
                        await RepairCorruptSqliteProjectAsync(desktopProjectConfiguration, (SQLiteErrorCode)databaseException.ErrorCode, cancellationToken);
                    }
                    catch (Exception exception)
                    {
                        Telemetry.TrackException(exception);
                        MessageBox.Show(DialogOwner, Strings.RepairDatabaseInconsistency_RepairFailed, DialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    return;
            }
        }
        #endregion
    }
}
