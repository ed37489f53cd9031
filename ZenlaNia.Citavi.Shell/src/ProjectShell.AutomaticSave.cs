/*
 * Runs one automatic save pass while the application, project and main form are still alive. It
 * stores the active reference id in the user settings, then either refreshes the cloud project
 * info when another user blocks saving, or saves the project and shows a rate-limited dialog on
 * popup-level failures.
 */
using System;

namespace ZenlaNia.Citavi.Shell
{
    public sealed partial class ProjectShell : IDisposable
    {
        #region Methods

        public async void PerformAutomaticSave()
        {
            if (!ZenlaNia.Controls.FormBase.SystemShutdown && !this.Closing && this._project != null && !this._project.IsDisposed && this._primaryMainForm != null && !this._primaryMainForm.Disposing && !this._primaryMainForm.IsDisposed)
            {
                // Wir merken uns die zuletzt aktive Literaturstelle, damit wir sie beim nächsten Öffnen schnell wieder finden.
                var lastActiveReference = this._primaryMainForm.ActiveReference;
                if (lastActiveReference != null)
                {
                    this._project.ProjectUserSettings.LastReferenceId = lastActiveReference.Id;
                }
                await this._project.ProjectUserSettings.SaveAsync();

                // User settings are saved first, so a project save already in progress skips only
                // the project save.
                if (this._project.IsSaving)
                    return;

                // Missing configuration or cloud info counts as not blocked, so the normal save
                // runs.
                if (this._project.DesktopProjectConfiguration?.CloudProjectInfo?.IsSaveDisabledByAnotherUser ?? false)
                {
                    if (AblyConnectivity.CurrentConnectivityState == CloudConnectivityState.Connected)
                        await this.Project.DesktopProjectConfiguration.CloudProjectInfo.UpdateProjectInfoAsync();
                }
                else
                {
                    // Sonst speichern wir Projekt.
                    await this.SaveAsync(this._primaryMainForm, SaveType.Auto);

                    // Falls beim Speichern ein Fehler auftrat, dann zeigen wir diesen im Interface an.
                    var saveTask = this._project.SaveTask;
                    if (this._project.IsSaveFaulted && saveTask?.ErrorInfo?.SeverityLevel == BackgroundTaskErrorInfo.BackgroundTaskErrorSeverityLevel.ApplicationPopup)
                    {
                        // Example: a failure 90 seconds after the last dialog shows nothing; two
                        // minutes must pass and the main form must have focus.
                        if (this._primaryMainForm.ContainsFocus && (DateTime.Now - this._lastSaveWarningMessage).TotalMinutes >= 2)
                        {
                            this._lastSaveWarningMessage = DateTime.Now;

                            Program.ShowBackgroundTaskErrorDialog(saveTask);
                        }
                    }
                }
            }
        }

        #endregion Methods
    }
}
