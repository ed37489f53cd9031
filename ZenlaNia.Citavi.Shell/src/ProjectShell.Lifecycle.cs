/*
 * Manages the lifetime of one open project's window set: creating or reusing the shell for a
 * project, tracking the forms it owns, saving and closing them, and reacting to background-task
 * and autosave failures. CloseAsync closes secondary forms, then extra main windows, then the
 * primary main window, and stops as soon as any of them cancels, leaving the shell open.
 * ObserveForm sorts each registered form into _openForms or the main-window wiring, and that
 * wiring is what CloseAsync and Hide later walk. The UTC conversion, shutdown autosave and fault
 * handlers may end by calling CloseAsync. LoadProjectAndCreateShellAsync runs a caller-supplied
 * loader under a progress dialog and then builds the shell on the owner's UI thread.
 */
using System;
using System.Data.SQLite;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Data.SqlClient;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Azure;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Controls;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
    public sealed partial class ProjectShell : IDisposable
    {
        #region Methods

        public async Task<bool> CloseAsync(bool reOpen = false)
        {
            // Stored before any early return, so even a repeated call while a close is already
            // running updates the reopen request.
            ReOpen = reOpen;

            // The last-project path is recorded before the Closing guard, so every call refreshes
            // it, including one that is later cancelled by a form.
            if (_project != null && !_project.IsDisposed && _project.DesktopProjectConfiguration != null)
            {
                switch (_project.ProjectType)
                {
                    case ProjectType.DesktopSqlServer:
                        var builder = new CitaviSqlConnectionStringBuilder(_project.DesktopProjectConfiguration.ConnectionString);
                        // The password is never written into the remembered SQL Server connection
                        // string when the connection uses impersonation or the admin setting
                        // forbids it. Otherwise ToString may include it when one is needed.
                        var pwAction = builder.Impersonate || AdminSettings.DisableDbServerKnownProjectsPassword
                            ? PasswordHandling.DoNeverSave
                            : PasswordHandling.AlwaysSaveIfNeeded;
                        Program.Settings.General.LastProjectPath = builder.ToString(true, pwAction);
                        break;
                    default:
                        // Other project types store their connection string unchanged as the last
                        // project path.
                        Program.Settings.General.LastProjectPath = _project.DesktopProjectConfiguration.ConnectionString;
                        break;
                }
            }

            Telemetry.TrackTrace("ProjectShell.CloseAsync()");

            // Reentrancy guard: a Close on a form can lead back here, and the nested call reports
            // success without doing anything more.
            if (Closing)
                return true;

            Closing = true;

            if (KnowledgeItemInplaceEditor != null)
            {
                KnowledgeItemInplaceEditor.Close();
                KnowledgeItemInplaceEditor = null;
            }

            // Because i is decremented after each close, it stays at 0 and every pass closes the
            // current first form. The loop depends on each closed form leaving _openForms; it ends
            // only when that list is empty.
            for (var i = 0; i < _openForms.Count; i++)
            {
                var form = _openForms[i];

                form.Close();

                // A form whose closing was cancelled sets ClosingCancelled during Close. Both
                // flags are reset so a later CloseAsync starts clean, and false tells the caller
                // the shell stays open.
                if (ClosingCancelled)
                {
                    Closing = false;
                    ClosingCancelled = false;
                    return false;
                }

                i--;
            }

            // The primary main form is skipped here and closed last. For example, with [primary,
            // B, C], i=0 skips the primary, B is closed at i=1, C moves to index 1 and is closed
            // there, and the loop ends with only the primary left.
            for (var i = 0; i < _mainForms.Count; i++)
            {
                var form = _mainForms[i];
                // The continue skips the i-- below, so the index moves past the primary window;
                // decrementing here would revisit it forever.
                if (form == PrimaryMainForm) continue;

                form.Close();

                if (ClosingCancelled)
                {
                    Closing = false;
                    ClosingCancelled = false;
                    return false;
                }

                i--;
            }

            if (_primaryMainForm != null)
            {
                _primaryMainForm.Close();
                if (ClosingCancelled)
                {
                    Closing = false;
                    ClosingCancelled = false;
                    return false;
                }
            }

            // The shell is unregistered only after every form closed without cancellation, and
            // only if it is still in the program's list.
            if (Program.ProjectShells.Contains(this)) await Program.RemoveProjectShell(_project);
            return true;
        }

        /// <summary>
        /// Startet die Konvertierung des Projekts zu UTC.
        /// </summary>
        /// <returns>true wenn die Konvertierung durchgeführt wurde, ansonsten false.</returns>
        internal async Task<bool> StartConvertToUtcAsync(Form dialogOwner, bool showManualInstructions, bool ignoreTimespan = false)
        {
            // Only projects not yet in UTC, and only when permission resolved to ReadWrite.
            if (!Project.ProjectSettings.IsUtc && Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite)
            {
                // Only these two types are refused for non-managers; every other project type goes
                // on to the prompt.
                switch (Project.ProjectType)
                {
                    // Cloud projects and SQL Server projects need the project manager role.
                    // Any other project type goes on to the prompt.
                    case ProjectType.DesktopCloud when Project.DesktopProjectConfiguration.ProjectRoleType != ProjectRoleType.Manager:
                    case ProjectType.DesktopSqlServer when Project.DesktopProjectConfiguration.ProjectRoleType != ProjectRoleType.Manager:
                        return false;
                }

                var lastMessageDate = RegistryHelper.LastUtcConversionMessageDate;
                // The prompt is suppressed for seven days after it was last shown or declined. For
                // example, shown on day 1, day 1 + 7 = day 8 is later than today on days 1 to 7,
                // so the next prompt comes on day 8. With ignoreTimespan the check is skipped.
                if (!ignoreTimespan && lastMessageDate != null && lastMessageDate.Value.AddDays(7).TrimToDay() > DateTime.Today)
                    return false;

                using (var convertDialog = new ConvertToUtcDialog(dialogOwner, showManualInstructions))
                {
                    if (convertDialog.ShowDialog() == DialogResult.Yes)
                    {
                        try
                        {
                            // The conversion runs inside the progress dialog, which supplies the
                            // progress reporter and cancellation token; any exception it throws
                            // reaches the catch below.
                            await GenericProgressDialog.RunTask(dialogOwner, async (progress, cancellationToken) =>
                            {
                                await Project.ConvertToUtcAsync(Project, progress, cancellationToken);
                            });

                            if (Project.DesktopProjectConfiguration != null)
                            {
                                // Marks the loaded configuration as UTC before the shell closes
                                // and reopens the project.
                                Project.DesktopProjectConfiguration.WasUtcWhenLoaded = true;
                            }

                            // The prompt date is recorded only after a successful conversion; a
                            // failed one leaves it untouched, so the prompt can appear again.
                            RegistryHelper.LastUtcConversionMessageDate = DateTime.Today;

                            // Closes with reOpen set so the project is loaded again in its
                            // converted state. The method returns true even if a form cancels that
                            // close.
                            await CloseAsync(reOpen: true);

                            return true;
                        }
                        catch (Exception e)
                        {
                            Telemetry.TrackException(e, SeverityLevel.Warning, ExceptionFlow.Expected, ("Description", "ConvertToUtc"));
                            // After the error is shown, control falls through to return false.
                            MessageBox.Show(Strings.ConvertToUtc_Error);
                        }
                    }
                    else if (!ignoreTimespan)
                    {
                        // Declining restarts the seven-day quiet period, except when the caller
                        // asked to ignore it.
                        RegistryHelper.LastUtcConversionMessageDate = DateTime.Today;
                    }
                }
            }

            return false;
        }

        #region Dispose

        public void Dispose()
        {
            // Releases managed resources and suppresses finalization, following the standard
            // dispose pattern.
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Stops the autosave manager before the project is closed; the field is nulled so
                // a second Dispose does not repeat it.
                _autoSaveManager?.Dispose();
                _autoSaveManager = null;
                // The project is closed only while it is still alive, so disposing the shell after
                // the project was already disposed is harmless.
                if (_project != null && !_project.IsDisposed) _project.Close();
            }
        }

        #endregion

        public static ProjectShell CreateShell(Project project)
        {
            // At most one shell per project: an existing shell for the same Project instance is
            // reused instead of creating a second one.
            var shell = Program.ProjectShells.FirstOrDefault(item => item.Project == project);
            if (shell == null)
            {
                shell = new ProjectShell(project);
                Program.ProjectShells.AddItemInternal(shell);
            }
            // Runs for both new and reused shells, so each call opens one more main window for the
            // project.
            shell.ShowNewMainForm();
            return shell;
        }

        /// <summary>
        /// Returns null when no shell exists for the project; unlike CreateShell, it neither
        /// creates a shell nor opens a window.
        /// </summary>
        public static ProjectShell GetShell(Project project) =>
            Program.ProjectShells.FirstOrDefault(item => item.Project == project);

        [SuppressMessage("Microsoft.Design", "CA1022:AvoidExcessiveComplexity")]
        internal async Task<bool> HandleBackgroundTaskFaulted(BackgroundTask backgroundTask)
        {
            // A fault that arrives after the project is gone returns true without inspecting the
            // task.
            if (Project == null || Project.IsDisposed) return true;
            if (backgroundTask.Task?.Exception?.InnerException != null)
                Telemetry.TrackException(backgroundTask.Task?.Exception?.InnerException, SeverityLevel.Information);

            switch (backgroundTask)
            {
                // Upload faults return true without further handling when the parent entity is a
                // Reference, or when the target path turned out to be a directory.
                case UploadFileAttachmentTask uploadBackgroundTask when uploadBackgroundTask.ParentEntity is Reference:
                    return true;
                case UploadFileAttachmentTask uploadBackgroundTask when uploadBackgroundTask.Task?.Exception?.InnerException is
                    LocationIsDirectoryException:
                    return true;
                // The remaining attachment task types fall through to the final return false
                // without showing anything.
                case UploadFileAttachmentTask _:
                case CacheRemoteAttachmentTask _:
                case CopyCloudAttachmentBackgroundTask _:
                case StoreRemoteAttachmentTask _:
                    break;
                case PdfExportBackgroundTask _:
                    // After a failed PDF export, preview windows recorded for the export are
                    // reopened once and the record is cleared so they are not reopened again.
                    if (PrimaryMainForm._pdfExportPreviewTuples != null)
                    {
                        Program.ReopenPreview(PrimaryMainForm._pdfExportPreviewTuples);
                        PrimaryMainForm._pdfExportPreviewTuples = null;
                    }
                    break;
                case SaveProjectBackgroundTask saveProjectBackgroundTask:
                    var exception = saveProjectBackgroundTask.Task?.Exception?.InnerException;

                    if (exception != null)
                    {
                        // While the primary window lacks focus, the fault is left unmarked and
                        // false is returned, so a later call for the same task can still report
                        // it.
                        if (!PrimaryMainForm.ContainsFocus)
                        {
                            return false;
                        }

                        // ErrorWasHandled makes each save fault show its message only once, even
                        // if this handler is called repeatedly for the same task.
                        if (saveProjectBackgroundTask.ErrorWasHandled)
                        {
                            return false;
                        }

                        saveProjectBackgroundTask.ErrorWasHandled = true;
                        var options = saveProjectBackgroundTask.Tag as ProjectShellSaveOptions;

                        switch (exception)
                        {
                            case FreeLicenseLimitationExceededException freeLicenseLimitationExceededException:
                                // The free-license warning appears at most once a minute. For
                                // example, if it was shown 30 seconds ago, 30 s + 1 min is still
                                // in the future and the dialog is skipped.
                                if (!_lastFreeLicenseExceededMessage.HasValue || _lastFreeLicenseExceededMessage.Value.AddMinutes(1) <= DateTime.Now)
                                {
                                    using (var messageBox = new CitaviMessageBox2(PrimaryMainForm))
                                    {
                                        // The exception message is used as a format string and
                                        // filled with the project's current reference count.
                                        messageBox.Description = StringUtility.FormatString(
                                            freeLicenseLimitationExceededException.Message,
                                            Project.References.Count);

                                        messageBox.Icon = MessageBoxIcon.Warning;
                                        messageBox.HideCancelButton();
                                        messageBox.ShowDialog(PrimaryMainForm);
                                    }
                                    _lastFreeLicenseExceededMessage = DateTime.Now;
                                }
                                // The flag is reset for this case only, so each further failed
                                // save is evaluated again, subject to the one-minute throttle
                                // above.
                                saveProjectBackgroundTask.ErrorWasHandled = false;
                                break;
                            case CloudSaveForbiddenException cloudSaveForbiddenException:
                                using (var msgBox = new CitaviMessageBox2(PrimaryMainForm))
                                {
                                    msgBox.Description = Strings.SaveForbiddenMessageBox_Text;
                                    msgBox.AddRadioButton(Strings.SaveForbiddenMessageBox_RemoveLocalChanges, true);
                                    msgBox.AddRadioButton(Strings.SaveForbiddenMessageBox_KeepLocalChanges);
                                    msgBox.OkButton.Text = ControlTexts.CloseButton;
                                    msgBox.Icon = MessageBoxIcon.Warning;
                                    msgBox.HideCancelButton();
                                    msgBox.StartPosition = FormStartPosition.CenterScreen;
                                    msgBox.ShowDialog(PrimaryMainForm);
                                    // Result 0 is the first radio button, which discards local
                                    // changes. The project is then marked not to be cached and
                                    // removed from the local cache before the shell closes. Either
                                    // choice ends with the shell closing.
                                    if (msgBox.Result == 0)
                                    {
                                        Project.DesktopProjectConfiguration.CloudProjectInfo.DontCache = true;
                                        await LocalProjectCache.RemoveAsync(Project);
                                    }
                                    await CloseAsync();
                                }
                                break;
                            // The cloud project no longer exists, so after the error is shown the
                            // shell closes.
                            case CloudProjectNotFoundException _:
                                MessageBox.Show(PrimaryMainForm, Strings.CloudProjectDeletedErrorMessage,
                                    PrimaryMainForm.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                                await CloseAsync();
                                break;
                            case SQLiteException sqlLiteException:
                                // The exception's numeric code is cast to SQLiteErrorCode to pick
                                // the message branch.
                                var errorCode = (SQLiteErrorCode)sqlLiteException.ErrorCode;
                                switch (errorCode)
                                {
                                    case SQLiteErrorCode.Error:
                                    case SQLiteErrorCode.IoErr:
                                    case SQLiteErrorCode.CantOpen:
                                        // For general, IO and cannot-open errors, a file-not-found
                                        // message is shown only when the project file path no
                                        // longer exists on disk.
                                        if (!File.Exists(Project.DesktopProjectConfiguration.ConnectionIdentifier))
                                        {
                                            if (options.AllowUserInterface && options.ShowErrorMessages)
                                            {
                                                MessageBox.Show(PrimaryMainForm,
                                                    string.Format(Strings.ProjectFileNotExist, Project.DesktopProjectConfiguration.ConnectionIdentifier),
                                                     PrimaryMainForm.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            }
                                        }
                                        break;
                                    case SQLiteErrorCode.Corrupt:
                                        // A corruption message is shown here only for projects
                                        // marked as protected.
                                        if (Project.DesktopProjectConfiguration.SQLiteProjectInfo.IsProtected == true)
                                        {
                                            if (options.AllowUserInterface && options.ShowErrorMessages)
                                                MessageBox.Show(PrimaryMainForm, SQLiteExceptionUtility.GetExtendedMessage(errorCode), PrimaryMainForm.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        }
                                        break;
                                    case SQLiteErrorCode.NotFound:
                                        break;
                                    case SQLiteErrorCode.Full:
                                        break;
                                };

                                // After the code-specific handling, the extended message for the
                                // code is shown for every SQLite error whenever the save options
                                // allow user interface and error messages.
                                if (options.AllowUserInterface && options.ShowErrorMessages)
                                {
                                    MessageBox.Show(PrimaryMainForm, SQLiteExceptionUtility.GetExtendedMessage(errorCode), PrimaryMainForm.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                break;
                            case SqlException sqlException:

                                // The configuration is opened again to test the server connection.
                                // If that succeeds, the original exception text is shown;
                                // otherwise the configuration's own error message is shown.
                                DesktopProjectConfiguration configuration =
                                    await DesktopProjectConfiguration.OpenAsync(Program.Engine, ProjectType.DesktopSqlServer, Project.DesktopProjectConfiguration.ConnectionString);

                                if (configuration.SqlServerProjectInfo.Success)
                                {
                                    if (options.AllowUserInterface && options.ShowErrorMessages)
                                        MessageBox.Show(PrimaryMainForm, string.Format(Strings.ProjectSaveError, exception.Message),
                                            PrimaryMainForm.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                else
                                {
                                    if (options.AllowUserInterface && options.ShowErrorMessages)
                                        MessageBox.Show(PrimaryMainForm, string.Format(Strings.ProjectSaveError, configuration.ErrorMessage),
                                            PrimaryMainForm.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }

                                break;

                            // Missing cloud connectivity is ignored here and produces no message.
                            case NotConnectedToCloudException _:
                                break;

                            default:
                                // Any other save exception produces the primary window's
                                // save-failed desktop alert and no modal dialog.
                                PrimaryMainForm.ShowDesktopAlertSaveFaulted();
                                break;
                        }
                    }
                    break;
                default:
                    // Task types not listed above return true without handling.
                    return true;
            }

            return false;
        }

        [SuppressMessage("Microsoft.Usage", "CA2219:DoNotRaiseExceptionInExceptionClauses")]
        private async void HandleSystemShutdown(object sender)
        {
            // Only the primary main form's shutdown is handled, and nothing happens when the shell
            // has no main forms list.
            if (sender == null || _primaryMainForm == null || sender != _primaryMainForm || MainForms == null) return;

            // Runs only when the primary window is the sole main window; with several main
            // windows, nothing is saved from here.
            if (MainForms.Count != 1) return;

            try
            {
                // A failure to save window settings is logged and does not stop the project
                // autosave below.
                _primaryMainForm.SaveSettings();
            }
            catch (Exception ignored)
            {
                Telemetry.TrackException(ignored, SeverityLevel.Warning, ExceptionFlow.Expected);
            }

            // Cloud projects are skipped. Other projects get an immediate autosave with no
            // dialogs, because no user interaction is expected during shutdown.
            if (Project != null && !Project.IsDisposed && Project.ProjectType != ProjectType.DesktopCloud)
            {
                var options = new ProjectShellSaveOptions()
                {
                    AllowUserInterface = false,
                    ShowErrorMessages = false
                };

                var result = await SaveAsync(_primaryMainForm, SaveType.AutoImmediate, options);
                if (result.Success)
                {
                    Telemetry.TrackTrace("System shutdown detected. Autosave was successful.");
                }
                else
                {
                    // A save that failed with an exception is logged with its error and message;
                    // other unsuccessful outcomes log only the feedback value.
                    if (result.Feedback == ProjectSaveFeedback.Error)
                    {
                        Telemetry.TrackException(result.Error, SeverityLevel.Warning, ExceptionFlow.Expected, ("Description", "Autosave while system shutdown failed"),
                                                                                                              ("Reason", result.Message));
                    }
                    else
                    {
                        Telemetry.TrackTrace("Autosave while system shutdown failed", SeverityLevel.Warning, ("Reason", result.Feedback));
                    }
                }
            }
        }

        /// <summary>
        /// Only visibility changes; the forms stay open and registered, so they can be shown again
        /// without being rebuilt.
        /// </summary>
        public void Hide()
        {
            foreach (var form in MainForms)
            {
                form.Visible = false;
            }
            foreach (var form in OpenForms)
            {
                form.Visible = false;
            }
        }

        public static async Task<ProjectShell> LoadProjectAndCreateShellAsync(Form dialogOwner, Func<IProgress<PercentageAndTextProgressInfo>, CancellationToken, Task<Project>> loadingTask, CancellationToken cancellationToken = default, int maxLoadingTaskProgressPercentage = 78)
        {
            ProjectShell projectShell = null;
            try
            {
                await GenericProgressDialog.RunTask(dialogOwner, async (progress, token) =>
                {
                    // The loader's progress is capped at maxLoadingTaskProgressPercentage, leaving
                    // the rest of the bar for shell creation. For example, with the default 78, a
                    // reported 95 is shown as 78.
                    Progress<PercentageAndTextProgressInfo> internalProgress = new Progress<PercentageAndTextProgressInfo>(info =>
                    {
                        var percentage = Math.Min(maxLoadingTaskProgressPercentage, info.Percentage);
                        progress.ReportSafe(info.Text, percentage);
                    });
                    // The loader receives the caller's cancellationToken, not the dialog's token.
                    var project = await loadingTask(internalProgress, cancellationToken);

                    // A null project is logged and the method returns null, because projectShell
                    // stays unset.
                    if (project == null)
                    {
                        Telemetry.TrackTrace(Strings.OpenProject_CreateProjectShellFailed, SeverityLevel.Warning);
                        return;
                    }

                    // Jumps to at least 80 percent, above the default cap, to mark the switch from
                    // loading to opening.
                    progress.ReportSafe(StringUtility.FormatString(Strings.OpeningProject, project.Name), Math.Max(80, maxLoadingTaskProgressPercentage));

                    await Task.Delay(100);

                    // The shell and its main window are created through Invoke on the dialog
                    // owner's thread, because CreateShell builds forms.
                    dialogOwner.Invoke(new MethodInvoker(() =>
                    {
                        try
                        {
                            using (Telemetry.StartOperation("CreateProjectShell"))
                            {
                                projectShell = ProjectShell.CreateShell(project);
                            }
                        }
                        catch (Exception createProjectFailedException)
                        {

                            Telemetry.TrackException(createProjectFailedException, SeverityLevel.Error);
                            MessageBox.Show(
                                dialogOwner,
                                StringUtility.FormatString(Strings.OpenProject_CreateProjectShellFailed, createProjectFailedException.Message),
                                dialogOwner.ProductName,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);

                            // When shell creation fails, the project and any partial shell are
                            // disposed separately. Each dispose failure is only logged, and both
                            // variables are set to null so null is returned.
                            try
                            {
                                project?.Dispose();
                            }
                            catch (Exception disposingFailedException)
                            {
                                Telemetry.TrackException(disposingFailedException, SeverityLevel.Error);
                            }
                            finally
                            {
                                project = null;
                            }

                            try
                            {
                                projectShell?.Dispose();
                            }
                            catch (Exception disposingFailedException)
                            {
                                Telemetry.TrackException(disposingFailedException, SeverityLevel.Error);
                            }
                            finally
                            {
                                projectShell = null;
                            }
                        }
                    }));
                }, null, 1, null);
            }
            catch (CloudSpaceExceeded)
            {
                // Running out of cloud space is reported to the user and returns null; other
                // exceptions from the dialog reach the caller.
                MessageBox.Show(
                    dialogOwner,
                    Strings.CloudSpaceExceeded,
                    dialogOwner.ProductName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return null;
            }
            return projectShell;
        }

        public void ObserveForm(Form value, bool start = true)
        {
            if (start)
            {
                // Every observed form gets the Activated and Closed handlers; removing them when
                // observation stops mirrors these two lines.
                value.Activated += Form_Activated;
                value.Closed += Form_Closed;

                // Forms that are not MainForm, and full-screen preview MainForms, go into
                // _openForms, which CloseAsync and Hide walk.
                if (!(value is MainForm newForm))
                {
                    _openForms.Add(value);
                }
                else if (newForm.IsPreviewFullScreenForm)
                {
                    _openForms.Add(value);
                    // A new full-screen preview form is registered with every existing main
                    // window.
                    foreach (var form in _mainForms)
                    {
                        form.ObservePreviewFullScreenMainForms(newForm, true);
                    }
                }
                else
                {
                    // A regular main window is instead given every existing full-screen preview
                    // form, and it also gets the closing handler and update download progress
                    // events.
                    foreach (var form in _previewFullScreenForms)
                    {
                        newForm.ObservePreviewFullScreenMainForms(form, true);
                    }
                    newForm.FormClosing += MainForm_Closing;
                    UpdateInfo.OnDownloadProgress += newForm.UpdateInfo_OnDownloadProgress;
                }
            }
            else
            {
                value.Activated -= Form_Activated;
                value.Closed -= Form_Closed;

                // When observation stops, non-main and preview forms are removed from _openForms.
                // A regular main window is only detached from its closing and update events here
                // and is not removed from any list.
                if (!(value is MainForm oldForm) || oldForm.IsPreviewFullScreenForm)
                {
                    _openForms.Remove(value);
                }
                else
                {
                    oldForm.FormClosing -= MainForm_Closing;
                    UpdateInfo.OnDownloadProgress -= oldForm.UpdateInfo_OnDownloadProgress;
                }
            }
        }

        public Task SaveAsync(Form dialogOwner)
        {
            // Manual save with null options; the three-argument overload decides how null options
            // are handled.
            return SaveAsync(dialogOwner, SaveType.Manual, null);
        }

        private void AutoSaveManager_StateChanged(object sender, AutoSaveStateChangedEventArgs e)
        {
            // State changes are ignored once the primary window is gone, since there is no thread
            // left to marshal to.
            if (_primaryMainForm == null || _primaryMainForm.IsDisposed) return;

            // The event may come from a non-UI thread, so handling is queued with BeginInvoke onto
            // the primary window's thread.
            _primaryMainForm.BeginInvoke(new Action(() =>
            {
                try
                {
                    switch (e.State)
                    {
                        case AutoSaveState.Debouncing:
                            break;
                        case AutoSaveState.Saving:
                            break;
                        case AutoSaveState.Saved:
                            break;
                        // Of the four states, only Error has an effect: its exception, if any, is
                        // logged.
                        case AutoSaveState.Error:
                            if (e.Error != null)
                            {
                                Telemetry.TrackException(e.Error, SeverityLevel.Error);
                            }
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are caught inside the queued delegate so a failure while logging
                    // is recorded and does not escape on the UI thread.
                    Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Unexpected);
                }
            }));
        }

        #endregion
    }
}
