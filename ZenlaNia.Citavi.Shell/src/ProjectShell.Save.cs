/*
 * Saves a project shell's project and reports the outcome as a SaveProjectResult. When nothing is
 * dirty, it may still issue a save that refreshes the local repository. Otherwise it validates the
 * owning form, fills in missing BibTeX and citation keys, and then either awaits the save or
 * starts it in the background. Manual saves pause the auto-save manager for the whole method, and
 * the finally block resumes it on every exit path, including early returns and rethrown
 * exceptions.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Forms;
using ZenlaNia.Citavi.Persistence;
using Infragistics.Win.UltraWinTabbedMdi;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.Shell
{
	public sealed partial class ProjectShell : IDisposable
	{
		// IMPORTANT: This method can not return null.
		internal async Task<SaveProjectResult> SaveAsync(Form dialogOwner, SaveType saveType, ProjectShellSaveOptions options = null)
		{
			if (options == null)
				options = ProjectShellSaveOptions.Default;

			// Only Manual and ManualImmediate saves pause the auto-save manager, and this same
			// flag decides whether the finally block resumes it.
			bool doResumeAutoSaveManager = saveType == SaveType.Manual || saveType == SaveType.ManualImmediate;
			if (doResumeAutoSaveManager && _autoSaveManager != null)
			{
				_autoSaveManager.Pause();
			}

			// IMPORTANT: This try-finally block ends at the end of the method.
			try
			{
				// Disable the user interface if dialog owner is null or disposed.
				if (dialogOwner is null || dialogOwner.IsDisposed || dialogOwner.Disposing)
				{
					Telemetry.TrackTrace("ProjectShell.Save: Owning form null or disposed");
					// Switching the UI off here makes the validation block below skip dialogOwner,
					// which would otherwise be used while null or disposed.
					options.AllowUserInterface = false;
					options.ShowErrorMessages = false;
				}

				var cancellationTokenSource = new CancellationTokenSource();

				// A clean project has nothing new to write, but SQLite and cloud projects still
				// get a save with ForceMultiUserUpdate. SQL Server projects get it only when
				// Project.UpdateLocalRepository is set.
				if (!Project.IsDirty)
				{
					var updateLocalRepository = false;
					var projectType = Project.ProjectType;
					switch (projectType)
					{
						case ProjectType.DesktopSQLite:
						case ProjectType.DesktopCloud:
							updateLocalRepository = true;
							break;
						case ProjectType.DesktopSqlServer:
							updateLocalRepository = Project.UpdateLocalRepository;
							break;
					}

					if (updateLocalRepository)
					{
						try
						{
							if (options?.AwaitSaving ?? false)
							{
								await
									Project.SaveAsync(new DesktopDatabaseSaveOptions()
									{
										ForceMultiUserUpdate = true,
										RetryIfFaulted = true,
										Tag = options,
									}, cancellationTokenSource.Token);
							}
							else
							{
								Project.SaveAsync(new DesktopDatabaseSaveOptions()
								{
									ForceMultiUserUpdate = true,
									Tag = options,
								}, cancellationTokenSource.Token);
							}
						}
						catch (Exception ex)
						{
							// Exceptions are recorded and swallowed, so the clean path reports
							// success even when this save throws.
							Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Eat);
						}
					}

					return new(true,
							   ProjectSaveFeedback.Empty,
							   null,
							   null);
				}

				// Validate Open Forms.
				if (options.AllowUserInterface)
				{
					// The result is captured through the closure when Validate is marshalled to
					// the form's thread with Invoke.
					var valid = false;
					// Validate() can only be called from the UI-Thread.

					if (dialogOwner.InvokeRequired)
						dialogOwner.Invoke(new MethodInvoker(() => valid = dialogOwner.Validate()));
					else
						valid = dialogOwner.Validate();

					if (!valid)
					{
						Telemetry.TrackTrace("Form Validation Failed", SeverityLevel.Warning);
						// Failed validation returns before any key generation or save takes place.
						return new(false, ProjectSaveFeedback.FormValidationFailed, null, null);
					}
				}

				// BibTex Keys
				if (options.GenerateMissingBibTeXCitationKeys)
				{
					// BibTeX
					if (Program.Engine.Settings.BibTeXCitationKey.IsTeXEnabled)
					{
						Telemetry.TrackTrace("Generate Missing BibTeXKeys", SeverityLevel.Warning);
						Project.GenerateMissingBibTeXKeys();
					}
					// CitationKeys
					if (Program.Engine.Settings.BibTeXCitationKey.IsCitationKeyEnabled)
					{
						Telemetry.TrackTrace("Generate Missing CitationKeys", SeverityLevel.Warning);
						Project.GenerateMissingCitationKeys();
					}
				}

				var desktopDatabaseSaveOptions = new DesktopDatabaseSaveOptions
				{
					UserSettingsHandling = saveType == SaveType.Manual ? UserSettingsSaveHandling.OnlyIfProjectIsDirty : UserSettingsSaveHandling.NotSaved,
					Tag = options
				};

				if (options?.AwaitSaving ?? false)
				{
					// On the awaited path, a backup is requested only for SQLite projects.
					CreateBackup = Project.ProjectType == ProjectType.DesktopSQLite;
					desktopDatabaseSaveOptions.RetryIfFaulted = true;
					await Project.SaveAsync(desktopDatabaseSaveOptions, cancellationTokenSource.Token);

					// After an awaited save, a fault can be surfaced when the caller asks for it.
					// The exception comes from the single background save task for this project
					// and is rethrown, still passing through the finally block.
					if (Project.IsSaveFaulted && options?.RethrowExceptionsFromBackgroundTask == true)
					{
						var saveBackgroundTask = CitaviEngine.BackgroundTasks.OfType<SaveProjectBackgroundTask>().SingleOrDefault(task => task.Project == Project);
						if (saveBackgroundTask?.Task.Exception?.InnerException is not null)
						{
							throw saveBackgroundTask.Task.Exception.InnerException;
						}
					}

					// Success is reported as the inverse of IsSaveFaulted.
					return new(!Project.IsSaveFaulted,
							   ProjectSaveFeedback.Empty,
							   null,
							   null);
				}
				else
				{
					// The save is started and not awaited, so AsyncStart only means it began; its
					// outcome does not reach this result.
					Project.SaveAsync(desktopDatabaseSaveOptions, cancellationTokenSource.Token);

					return new(true,
							   ProjectSaveFeedback.AsyncStart,
							   null,
							   null);
				}
			}
			finally
			{
				if (doResumeAutoSaveManager && _autoSaveManager != null)
				{
					_autoSaveManager.Resume();
				}
			}
		}
	}
}
