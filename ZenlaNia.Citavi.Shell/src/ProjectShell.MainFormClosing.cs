/*
 * Handles the closing of a project's main window, and runs the project's shutdown sequence when
 * that window is the primary one and the last one open. A dirty citation style editor is settled
 * first. The closing form then stops observing full-screen previews and saves its PDF entry point.
 * For the last primary window, the handler saves the project, then waits for or warns about this
 * project's background tasks, closes the inplace editor and open forms, and stores the local cache
 * and user settings. It may then ask about an update restart or backup options, create a backup
 * and dispose the web preview. Several steps cancel by setting e.Cancel together with
 * ClosingCancelled; a system shutdown bypasses the whole sequence.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Azure;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Persistence;
using ZenlaNia.Citavi.Shell.Backup;
using ZenlaNia.Citavi.Shell.Dialogs;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Citavi.Licensing;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using ZenlaNia.Citavi.Shell.Properties;
using System.Threading;
using Microsoft.WindowsAPICodePack.Taskbar;
using Newtonsoft.Json;
using ActiproSoftware.Text;
using System.Drawing.Printing;
using System.Runtime.CompilerServices;
using Keys = System.Windows.Forms.Keys;
using MessageBox = System.Windows.Forms.MessageBox;
using Process = System.Diagnostics.Process;
using ZenlaNia.Controls;
using ZenlaNia.Net;
using System.ComponentModel;
using Strings = ZenlaNia.Resources.Strings;

namespace ZenlaNia.Citavi.Shell
{
    ///-------------------------------------------------------------------------------------------------
    /// <summary>   A project shell. </summary>
    ///-------------------------------------------------------------------------------------------------

    public sealed partial class ProjectShell : System.IDisposable
    {
        #region Methods

        /// <summary>
        /// Runs for every main form of the shell, but the save, task and backup work below happens
        /// only for the primary form when it is the last one left. Cancelling any step records the
        /// cancellation in ClosingCancelled as well as in e.Cancel.
        /// </summary>
        private async void MainForm_Closing(object sender, CancelEventArgs e)
        {
            // During a system shutdown no dialogs are shown; the shutdown path is handed off and
            // nothing below runs.
            if (FormBase.SystemShutdown)
            {
                HandleSystemShutdown(sender);
                return;
            }

            #region CitationStyleEditorForm

            // The style editor is settled before anything else, so cancelling its save prompt
            // stops the close before any project state is touched.
            if (Program.CitationStyleEditor != null)
            {
                if (Program.CitationStyleEditor.CitationStyle != null && Program.CitationStyleEditor.CitationStyle.Dirty)
                {
                    // Yes saves and leaves the editor open. No switches off the editor's own quit
                    // prompt before closing it, so the user is not asked twice. Cancel aborts
                    // closing of the main form.
                    var result = MessageBox.Show(Program.CitationStyleEditor, Strings.SaveChanges, Program.CitationStyleEditor.ProductName, MessageBoxButtons.YesNoCancel);
                    switch (result)
                    {
                        case DialogResult.Yes:
                            Program.CitationStyleEditor.Save();
                            break;
                        case DialogResult.No:
                            Program.CitationStyleEditor.AskForQuit = false;
                            Program.CitationStyleEditor.Close();
                            break;
                        case DialogResult.Cancel:
                            e.Cancel = true;
                            if (Closing) ClosingCancelled = true;
                            break;
                    }
                }
                else
                {
                    // An editor without a style or without unsaved changes is closed without
                    // asking.
                    Program.CitationStyleEditor.Close();
                }
            }
            // Covers the Cancel answer above and any cancellation already set on the event
            // arguments before this handler ran.
            if (e.Cancel)
            {
                ClosingCancelled = true;
                return;
            }

            #endregion

            #region PreviewFullScreenForms

            var mainForm = (MainForm)sender;

            // Passing false detaches this main form from each full-screen preview form it was
            // observing.
            foreach (var previewFullScreenForm in _previewFullScreenForms)
            {
                mainForm.ObservePreviewFullScreenMainForms(previewFullScreenForm, false);
            }

            #endregion

            #region SaveEntryPoint

            // The null-conditional chain skips this step when the form has no preview control or
            // no PDF viewer.
            mainForm._previewControl?._pdfViewControl?.SaveEntryPoint();

            #endregion

            // Closing a secondary main form, or the primary form while others remain, ends here
            // after the steps above.
            if (sender == _primaryMainForm && MainForms.Count == 1)
            {
                var projectShellSaveResult = await GenericProgressDialog.RunTask(_primaryMainForm, () => SaveAsync(_primaryMainForm, SaveType.Auto, new ProjectShellSaveOptions()
                {
                    ShowErrorMessages = true,
                    AllowUserInterface = true
                }));

                // A failed form validation keeps the window open so the user can correct the
                // input; any other feedback lets closing continue.
                if (projectShellSaveResult.Feedback == ProjectSaveFeedback.FormValidationFailed)
                {
                    e.Cancel = true;
                    return;
                }

                #region SaveTask

                var tasks = CitaviEngine.BackgroundTasks.GetByProject(Project, out var tasksExist, out var tasksFaulted);

                // Because && binds tighter than ||, this waits when this project has tasks, or
                // when it is dirty and neither a task nor the last save has faulted. For example,
                // with no tasks, IsDirty true and no faults, the handler waits with the bound 5000
                // and then saves again if needed.
                if (tasks != null && tasks.Any() || Project.IsDirty && !tasksFaulted && !Project.IsSaveFaulted)
                {
                    await GenericProgressDialog.RunTask(_primaryMainForm, () => CitaviEngine.BackgroundTasks.WaitAllTasks(5000));

                    //After waiting for the Background Task to be completed, the project may be dirty again
                    if (Project.IsDirty && !Project.IsSaveFaulted && CitaviEngine.BackgroundTasks.GetByProject(Project, out tasksExist, out tasksFaulted) is var remainingTasks && (remainingTasks == null || !remainingTasks.Any()))
                    {
                        projectShellSaveResult = await GenericProgressDialog.RunTask(_primaryMainForm, () => SaveAsync(_primaryMainForm, SaveType.Auto, new ProjectShellSaveOptions()
                        {
                            ShowErrorMessages = true,
                            AllowUserInterface = true
                        }));

                        if (projectShellSaveResult.Feedback == ProjectSaveFeedback.FormValidationFailed)
                        {
                            e.Cancel = true;
                            return;
                        }
                    }
                }

                // Set only when the user confirms closing despite running or faulted tasks; it
                // later selects how the local cache is stored.
                bool closeAlthoughFaulted = false;
                var saveTask = Project.SaveTask;
                // Queried again because the waits and saves above may have finished or added
                // tasks; tasksExist and tasksFaulted are refreshed here.
                var backgroundTasks = CitaviEngine.BackgroundTasks.GetByProject(Project, out tasksExist, out tasksFaulted);

                bool checkBackgroundTasks;
                if (backgroundTasks != null && backgroundTasks.Any())
                {
                    checkBackgroundTasks = true;
                }
                else if (Project.IsSaveFaulted || Project.IsDirty)
                {
                    // For a cloud project with a cached account token, three save error codes end
                    // the task check. For example, a save task whose ErrorCode is NotAcceptable
                    // gives false and closing goes on without a warning. A missing save task or
                    // ErrorInfo makes each comparison true, so the check runs.
                    if (Project.ProjectType == ProjectType.DesktopCloud && CitaviAccount.HasCachedToken())
                    {
                        checkBackgroundTasks = saveTask?.ErrorInfo?.ErrorCode != BackgroundTaskErrorInfo.BackgroundTaskErrorCode.UnsupportedMediaType
                            && saveTask?.ErrorInfo?.ErrorCode != BackgroundTaskErrorInfo.BackgroundTaskErrorCode.ProxyAuthenticationRequired
                            && saveTask?.ErrorInfo?.ErrorCode != BackgroundTaskErrorInfo.BackgroundTaskErrorCode.NotAcceptable;
                    }
                    else
                    {
                        checkBackgroundTasks = true;
                    }
                }
                else
                {
                    checkBackgroundTasks = false;
                }

                if (checkBackgroundTasks)
                {
                    // True only when at least one task exists, none has faulted, and every task is
                    // a SaveProjectBackgroundTask in the Running state.
                    var onlySaveTasksRunning = !tasksFaulted
                        && backgroundTasks != null
                        && backgroundTasks.Any()
                        && backgroundTasks.All(task => task is SaveProjectBackgroundTask && task.Status == BackgroundTaskStatus.Running);

                    // tasksExist holds GetByProject's containsOnlyHiddenTasks: tasks that the list
                    // does not show are waited for rather than warned about.
                    if ((tasksExist || onlySaveTasksRunning) && !tasksFaulted)
                    {
                        // Waits for the tasks with no bound passed, instead of warning the user.
                        await GenericProgressDialog.RunTask(_primaryMainForm, () => CitaviEngine.BackgroundTasks.WaitAllTasks());
                    }
                    else
                    {
                        // The warning is the default; the cloud checks below may suppress it.
                        var showWarning = true;

                        if (!tasksFaulted && Project.ProjectType == ProjectType.DesktopCloud)
                        {
                            // Only this project's save tasks are considered. Without one, the
                            // project's own save task is kept.
                            saveTask = backgroundTasks?.OfType<SaveProjectBackgroundTask>().FirstOrDefault() ?? saveTask;
                            // A save refused with CloudSaveForbiddenException is not reported as a
                            // running or faulted task on close.
                            if (saveTask?.Task?.Exception?.InnerException is CloudSaveForbiddenException)
                            {
                                showWarning = false;
                            }
                            else if (AblyConnectivity.CurrentConnectivityState != CloudConnectivityState.Connected && Project.IsDirty && !Project.IsSaveFaulted)
                            {
                                showWarning = false;
                            }
                        }

                        if (showWarning)
                        {
                            var messageBox = new CitaviMessageBox(_primaryMainForm);
                            messageBox.Icon = MessageBoxIcon.Exclamation;
                            messageBox.HideCancelButton();

                            // With faulted tasks, force close is preselected. With tasks still
                            // running, keeping the project open is preselected.
                            if (tasksFaulted)
                            {
                                messageBox.AddRadioButton(Strings.WarningBackgroundTasksFaultedCloseProject_DontCloseAndShowList);
                                messageBox.AddRadioButton(Strings.WarningBackgroundTasksFaultedCloseProject_ForceClose).CheckedState = CheckState.Checked;
                                messageBox.Description = Strings.WarningBackgroundTasksFaultedCloseProject_Description;
                            }
                            else
                            {
                                messageBox.AddRadioButton(Strings.WarningBackgroundTasksRunningCloseProject_DontCloseAndShowList).CheckedState = CheckState.Checked;
                                messageBox.AddRadioButton(Strings.WarningBackgroundTasksRunningCloseProject_ForceClose);
                                messageBox.Description = Strings.WarningBackgroundTasksRunningCloseProject_Description;
                            }

                            messageBox.ShowDialog();
                            Program.ActivateForm(messageBox);

                            // Result 0 is the first radio button added, which is always the "don't
                            // close and show list" choice, so the close is cancelled and the
                            // matching task dialog is opened.
                            var messageBoxResult = messageBox.Result;
                            if (messageBoxResult == 0)
                            {
                                e.Cancel = true;
                                ClosingCancelled = true;

                                if (tasksFaulted)
                                {
                                    Program.ShowBackgroundTaskErrorDialog(null);
                                }
                                else
                                {
                                    Program.ShowBackgroundTasksDialog();
                                }
                                return;
                            }

                            // Closing anyway removes the project from the local cache; the cache
                            // is then stored through StoreLiveMapBackgroundTask instead of
                            // LocalProjectCache.SaveAsync.
                            closeAlthoughFaulted = true;
                            LocalProjectCache.Remove(Project);
                        }
                    }
                }

                #endregion

                // Stays set while the inplace editor and the open forms are closed, so a form that
                // refuses to close can report this through ClosingCancelled.
                Closing = true;

                if (KnowledgeItemInplaceEditor != null)
                {
                    KnowledgeItemInplaceEditor.Close();
                    KnowledgeItemInplaceEditor = null;
                }

                // The i-- undoes the loop increment, so every pass reads index 0 again. The loop
                // ends only when _openForms is empty or a form sets ClosingCancelled. On cancel
                // the flags are reset and the main form stays open.
                for (int i = 0; i < _openForms.Count; i++)
                {
                    Form form = _openForms[i];
                    form.Close();
                    if (ClosingCancelled)
                    {
                        e.Cancel = true;
                        Closing = false;
                        ClosingCancelled = false;
                        return;
                    }
                    i--;
                }

                Closing = false;

                // Only SQLite desktop projects are candidates for a backup; other project types
                // skip the backup prompt and the backup step.
                CreateBackup = Project.ProjectType == ProjectType.DesktopSQLite;

                // Failures while storing the cache or the settings are tracked in telemetry and
                // swallowed, so they do not stop the close.
                try
                {
                    if (Project.IsDisposed == false && _primaryMainForm != null)
                    {
                        if (closeAlthoughFaulted)
                        {
                            // After a forced close, the cache is stored by starting the live-map
                            // task with true and blocking until it finishes, inside the progress
                            // dialog.
                            await GenericProgressDialog.RunAction(_primaryMainForm, () =>
                                    Task.WaitAll(StoreLiveMapBackgroundTask.StartIfNeededAsync(Project, true))
                                , Strings.StoringProjectCache, null
                            );
                        }
                        else
                        {
                            await GenericProgressDialog.RunTask(_primaryMainForm, () => LocalProjectCache.SaveAsync(Project), Strings.StoringProjectCache, null);
                        }

                        _primaryMainForm?.SaveSettings();

                        void MapLastReferenceId()
                        {
                            var activeReference = _primaryMainForm?.ActiveReference;
                            if (activeReference != null)
                            {
                                Project.ProjectUserSettings.LastReferenceId = activeReference.Id;
                            }
                        }

                        // User settings, including the last active reference, are written only with
                        // read-write permission (on SQL Server as elsewhere).
                        if (Project?.DesktopProjectConfiguration?.Permissions?.PermissionResolved is ProjectPermissionResolved.ReadWrite
                            || Project?.ProjectType is ProjectType.DesktopSqlServer && Project?.DesktopProjectConfiguration?.Permissions?.PermissionResolved is ProjectPermissionResolved.ReadWrite)
                        {
                            MapLastReferenceId();
                            await GenericProgressDialog.RunTask(_primaryMainForm, () => Project.ProjectUserSettings.SaveAsync());
                        }
                    }
                }
                catch (Exception ex)
                {
                    ZenlaNia.ApplicationInsights.Telemetry.TrackException(ex);
                }

                // Cancellation set on the event arguments at this point is carried into
                // ClosingCancelled before returning.
                if (e.Cancel)
                {
                    ClosingCancelled = true;
                    return;
                }

                // A downloaded update forces the quit dialog below even when no backup question
                // applies.
                bool storeCloudDataForWelcomeScreen = Program.CitaviUpdate.State == UpdateInfoState.Downloaded;
                if ((Program.AskForQuit && !FormBase.SystemShutdown && CreateBackup) || storeCloudDataForWelcomeScreen)
                {
                    int result = 0;
                    DialogResult dialogResult;

                    // Show RestartDialog when citaviupdate has downloaded a newer version
                    if (Control.ModifierKeys != Keys.Shift && storeCloudDataForWelcomeScreen)
                    {
                        // Holding Shift skips this dialog and falls through to the backup check.
                        // OK with a dialog result of 1 makes the start form appear after the last
                        // shell quits; any other dialog result cancels closing.
                        using (var dialog = new QuitCitaviDialog(sender as ProjectShellForm))
                        {
                            dialog.ShowDialog(sender as Form);
                            ((Form)sender)!.Refresh();
                            dialogResult = dialog.DialogResult;
                            result = dialog.Result;
                        }

                        if (dialogResult == DialogResult.OK)
                        {
                            Program.ShowStartFormAfterLastProjectShellQuit = result == 1;
                        }
                        else
                        {

                            e.Cancel = true;
                            ClosingCancelled = true;
                        }
                    }

                    else if (Program.Settings.Backup.CreateBackup && CreateBackup)
                    {
                        // Abort skips the backup and Cancel keeps the project open. Any other
                        // result confirms the backup.
                        dialogResult = Program.ValidateBackupOptions(sender as ProjectShellForm);

                        if (dialogResult == DialogResult.Abort)
                            CreateBackup = false;
                        else if (dialogResult == DialogResult.Cancel)
                        {
                            ClosingCancelled = true;
                            e.Cancel = true;
                        }
                        else
                            CreateBackup = true;
                    }
                }

                #region Backup

                // Runs only when nothing cancelled, the project qualifies, and backups are enabled
                // in the settings. The backup is created in the configured folder, keeping the
                // configured number of generations.
                if (!e.Cancel && CreateBackup && Program.Settings.Backup.CreateBackup)
                {
                    var citaviBackup = new CitaviBackup(Project);
                    try
                    {
                        await GenericProgressDialog.RunFunc(sender as ProjectShellForm, citaviBackup.Create, Program.Settings.Backup.FolderPath, Program.Settings.Backup.NumberOfGenerations);
                    }
                    catch (Exception ex)
                    {
                        ApplicationInsights.Telemetry.TrackException(ex, ApplicationInsights.SeverityLevel.Error);
                        // An exception from the backup is reported to the user as an unknown error
                        // and does not stop the close.
                        citaviBackup.Result = BackupWorkerErrorCodes.UnknownError;
                    }
                    var projectShellForm = sender as ProjectShellForm;
                    var backupWorkerErrorCode = citaviBackup.Result;
                    // Only the four listed error codes produce a message, and the two permission
                    // codes share the same text; any other result closes silently.
                    switch (backupWorkerErrorCode)
                    {
                        case BackupWorkerErrorCodes.PermissionDeniedNetwork:
                            {
                                MessageBox.Show(projectShellForm, Strings.BackupFolderPath_NoWritePermissionInSelectedFolder, projectShellForm.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                break;
                            }
                        case BackupWorkerErrorCodes.InvalidNetworkPath:
                            {
                                MessageBox.Show(projectShellForm, Strings.BackupFolderPath_SelectedPathIsInvalid, projectShellForm.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                break;
                            }
                        case BackupWorkerErrorCodes.PermissionDeniedLocal:
                            {
                                MessageBox.Show(projectShellForm, Strings.BackupFolderPath_NoWritePermissionInSelectedFolder, projectShellForm.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                break;
                            }
                        case BackupWorkerErrorCodes.UnknownError:
                            {
                                MessageBox.Show(projectShellForm, Strings.Backup_UnknownError, projectShellForm.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                break;
                            }
                    }
                    // Reset so the backup is not run again by a later close of this shell.
                    CreateBackup = false;
                    citaviBackup = null;
                }

                #endregion

                #region Clear WebView2 browser temp folders

                if (mainForm.PreviewControl._webView2Browser != null)
                {
                    try
                    {
                        var tempPath = Path.Combine(System.IO.Path.GetTempPath(), "ZenlaNia Software");
                        // Only the "Edge" and "ExportToZip" folders under the temp path's
                        // "ZenlaNia Software" folder are checked, and only the ones that exist
                        // count.
                        var existingPaths = new string[] { Path.Combine(tempPath, "Edge"), Path.Combine(tempPath, "ExportToZip") }.Where(Directory.Exists).ToArray();
                        if (existingPaths.Any())
                        {
                            // The preview control is disposed only when one of these folders
                            // exists; the UI thread is then blocked for one second.
                            mainForm.PreviewControl.Dispose();
                            Thread.Sleep(1000);
                        }
                    }
                    catch (Exception ex)
                    {
                        ApplicationInsights.Telemetry.TrackException(ex);
                    }
                }

                #endregion

                #region Clear AI stuff

                ClearWebView2Cache();

                #endregion
            }
        }

        #endregion
    }
}
