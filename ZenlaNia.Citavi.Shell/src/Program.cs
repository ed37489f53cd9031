using System;
using System.Collections.Generic;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Licensing;
using ZenlaNia.Citavi.Shell.Controls.Preview;
using ZenlaNia.Citavi.Shell.StyleEditor;
using ZenlaNia.Controls;
using ZenlaNia.Net;
using AdminSettings = ZenlaNia.Citavi.Settings.AdminSettings;
using UISettings = ZenlaNia.Citavi.Settings.UISettings;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// The desktop program: its start, the open project shells, the engine and settings every window
	/// uses, and the program-wide windows (start form, style editor, background tasks).
	/// </summary>
	public static class Program
	{
		#region Fields
		private static ProjectShell _activeProjectShell;
		private static BackgroundTasksDialog _backgroundTasksDialog;
		private static BackgroundTaskErrorDialog _backgroundTaskErrorDialog;
		private static System.Windows.Forms.Timer _statusBarTimer;
		private static List<Form> _suspendedForms;
		#endregion

		#region Events
		public static event EventHandler ActiveProjectShellChanged;
		public static event SettingsEventHandler SettingsChanged;
		public static event EventHandler StatusBarTimerTick;
		#endregion

		#region Main
		/// <summary>
		/// Starts telemetry, then shows the splash, whose timer runs <see cref="Bootstrapper.BootAsync"/>
		/// with its progress: the boot opens the start form (and, from there, the project named on the
		/// command line). The message loop runs until <see cref="ExitAsync"/>.
		/// </summary>
		[STAThread]
		public static void Main()
		{
			// The desktop services the engine asks for (data protection, user principals…), as the other programs register them.
			DesktopServices.RegisterDefaultDIServices();
			DesktopTelemetryClient.Initialize();

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
			Application.ThreadException += (sender, e) => ErrorHandler.HandleApplicationThreadException(e.Exception);
			AppDomain.CurrentDomain.UnhandledException += (sender, e) => ErrorHandler.ShowClrExceptionDialog(e.ExceptionObject as Exception);

			_statusBarTimer = new System.Windows.Forms.Timer { Interval = 1000 };
			_statusBarTimer.Tick += (sender, e) => StatusBarTimerTick?.Invoke(sender, e);
			_statusBarTimer.Start();

			SplashForm.Instance = new SplashForm();
			Application.Run(SplashForm.Instance);

			_statusBarTimer.Stop();
			Engine?.Dispose();
			Telemetry.Flush();
		}
		#endregion

		#region Properties
		public static ProjectShell ActiveProjectShell => _activeProjectShell;

		/// <summary>
		/// The active project window, or the start form when no project is open.
		/// </summary>
		public static Form ActiveProjectFormNotNull => (Form)_activeProjectShell?.ActiveForm ?? StartForm;

		public static AddOnEngine AddOnEngine { get; } = new AddOnEngine();

		public static bool AllowLogInitializing { get; set; }

		/// <summary>
		/// When false, closing the last project shell asks nothing about quitting (no backup or update prompt).
		/// </summary>
		public static bool AskForQuit { get; set; } = true;

		internal static StyleEditorForm CitationStyleEditor { get; private set; }

		public static Image CitaviLogo => Properties.Resources.CitaviLogo;

		public static UpdateInfo CitaviUpdate { get; } = new UpdateInfo();

		public static CitaviEngine Engine { get; internal set; }

		public static HelpCenter HelpCenter { get; } = new HelpCenter();

		public static bool IsShuttingDown => AppLifetime.IsShuttingDown;

		public static bool IsUserActionSuspended => _suspendedForms != null;

		/// <summary>
		/// The text editor (Word or a LaTeX editor) into which references and knowledge items are inserted;
		/// kept in the publication assistant settings.
		/// </summary>
		public static AddressableTextEditor PreferredTextEditor
		{
			get { return AddressableTextEditor.GetLaTeXEditor(Settings.PublicationAssistant.PreferredTextEditorType); }
			set { Settings.PublicationAssistant.PreferredTextEditorType = value.EditorType; }
		}

		public static ProjectShellCollection ProjectShells { get; } = new ProjectShellCollection();

		public static UISettings Settings { get; internal set; }

		public static bool ShowStartFormAfterLastProjectShellQuit { get; set; }

		/// <summary>
		/// Checks the spelling of the text editors.
		/// </summary>
		public static SpellEngine SpellEngine { get; } = new SpellEngine();

		public static StartForm StartForm { get; internal set; }
		#endregion

		#region Methods
		public static void ActivateForm(Form form)
		{
			if (form == null || form.IsDisposed) return;

			if (!form.Visible) form.Show();
			if (form.WindowState == FormWindowState.Minimized) form.WindowState = FormWindowState.Normal;
			form.BringToFront();
			form.Activate();
		}

		public static Task<ProjectShell> AddProjectAsync(Form dialogOwner, ProjectType? projectType) =>
			RunOpenProjectHelperAsync(dialogOwner, helper => helper.AddProjectAsync(projectType));

		/// <summary>
		/// Whether the web service is reachable. If not and <paramref name="showMessage"/> is set, the user is
		/// told so with <paramref name="message"/> (or a general text).
		/// </summary>
		public static bool CanConnectToCitaviServer(IWin32Window owner, string message, bool showMessage)
		{
			var canConnect = false;
			if (NetworkInformation.IsNetworkAvailable && Uri.TryCreate(System.Configuration.ConfigurationManager.AppSettings["BackOfficeUrl"], UriKind.Absolute, out var uri))
			{
				canConnect = NetworkInformation.CanConnectToHost(uri.Host, uri.Port);
			}

			if (!canConnect && showMessage)
			{
				MessageBox.Show(owner, string.IsNullOrEmpty(message) ? ZenlaNia.Resources.Strings.ConnectionToCitaviServerFailed : message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			return canConnect;
		}

		public static void CheckForCitaviUpdate(Form dialogOwner, bool showNoUpdateMessage, bool silent) =>
			_ = CheckForCitaviUpdateAsync(dialogOwner, showNoUpdateMessage && !silent);

		/// <summary>
		/// Asks the update service for a newer build of the channel (the user's update channel by default) and
		/// offers it in the update dialog; a new major version is offered in the upgrade dialog.
		/// </summary>
		public static async Task CheckForCitaviUpdateAsync(Form dialogOwner, bool showNoUpdateMessage, BuildType? updateChannel = null)
		{
			try
			{
				await CitaviUpdate.CheckForUpdateAsync(updateChannel);
			}
			catch (Exception exception)
			{
				Telemetry.TrackException(exception, SeverityLevel.Warning);
				if (showNoUpdateMessage) MessageBox.Show(dialogOwner, exception.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			if (CitaviUpdate.State == UpdateInfoState.Available || CitaviUpdate.State == UpdateInfoState.Downloaded)
			{
				using (var dialog = new CitaviUpdateDialog(dialogOwner))
				{
					dialog.ShowDialog(dialogOwner);
				}
			}
			else if (CitaviUpdate.AvailableUpgrade != null && dialogOwner is ProjectShellForm projectShellForm)
			{
				using (var dialog = new CitaviUpgradeDialog(projectShellForm, CitaviUpdate.AvailableUpgrade))
				{
					dialog.ShowDialog(dialogOwner);
				}
			}
			else if (showNoUpdateMessage)
			{
				MessageBox.Show(dialogOwner, ZenlaNia.Resources.ResourceHelper.GetEnumName(CitaviUpdate.State), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// Shows nothing of the file at <paramref name="uri"/> in any preview, so other programs may change it.
		/// </summary>
		public static void ClosePreview(Uri uri)
		{
			if (uri == null) return;

			foreach (var previewControl in GetPreviewControls())
			{
				if (uri.Equals(previewControl.ActiveUri)) previewControl.ShowNoPreview();
			}
		}

		/// <summary>
		/// Empties every preview that shows one of the locations and returns them, so that
		/// <see cref="ReopenPreview"/> can show them again afterwards.
		/// </summary>
		public static List<(PreviewControl Control, Location Location)> ClosePreviewTemporarily(IEnumerable<Location> locations)
		{
			var closedPreviews = new List<(PreviewControl Control, Location Location)>();
			if (locations == null) return closedPreviews;

			var locationList = locations.ToList();
			foreach (var previewControl in GetPreviewControls())
			{
				var location = previewControl.ActiveLocation;
				if (location == null || !locationList.Contains(location)) continue;

				previewControl.ShowNoPreview();
				closedPreviews.Add((previewControl, location));
			}
			return closedPreviews;
		}

		/// <summary>
		/// Deletes the file. With <paramref name="ignoreErrors"/> a file that cannot be deleted is only logged.
		/// </summary>
		public static void DeleteFile(string path, bool ignoreErrors)
		{
			try
			{
				if (File.Exists(path)) File.Delete(path);
			}
			catch (Exception exception) when (ignoreErrors)
			{
				Telemetry.TrackException(exception, SeverityLevel.Warning);
			}
		}

		internal static void Engine_SettingsChanged(object sender, SettingsEventArgs e)
		{
			if (e.Name == "UICulture") Thread.CurrentThread.CurrentUICulture = Engine.Settings.General.UICulture;
		}

		/// <summary>
		/// Ends the program: stops the work in progress, saves the settings if asked to and the engine
		/// exists, and leaves the message loop of <see cref="Main"/>.
		/// </summary>
		public static async Task ExitAsync(bool saveSettings)
		{
			AppLifetime.BeginShutdown();

			if (saveSettings && Engine != null)
			{
				try
				{
					if (Settings != null) await Settings.SaveAsync();
					await Engine.Settings.SaveAsync();
				}
				catch (Exception exception)
				{
					Telemetry.TrackException(exception);
				}
			}

			CitaviCommunicationWindow.CloseConnection();
			Application.Exit();
		}

		private static IEnumerable<PreviewControl> GetPreviewControls() =>
			ProjectShells.SelectMany(shell => shell.MainForms).Select(mainForm => mainForm._previewControl).Where(previewControl => previewControl != null && !previewControl.IsDisposed).ToList();

		/// <summary>
		/// Raises <see cref="SettingsChanged"/> for a setting of the program's own (UI) settings.
		/// </summary>
		public static void OnSettingsChanged(object sender, [CallerMemberName] string name = null)
		{
			SettingsChanged?.Invoke(sender, new SettingsEventArgs(name));
		}

		public static void OpenAccountPage()
		{
			try
			{
				Process2.Start(UrlConstants.Authority, "");
			}
			catch (Exception exception)
			{
				MessageBox.Show(exception.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		public static void OpenNewsFlash()
		{
			OnlineLinks.ShowCitaviOnlineNews(ActiveProjectFormNotNull);
		}

		public static async void OpenProject(Form dialogOwner, string connectionString, string backupFilePath, bool openingDemoProject)
		{
			if (!string.IsNullOrEmpty(backupFilePath)) await RunOpenProjectHelperAsync(dialogOwner, helper => helper.OpenBackupAsync(backupFilePath));
			else await RunOpenProjectHelperAsync(dialogOwner, helper => helper.OpenProjectViaConnectionStringAsync(connectionString, CancellationToken.None, openingDemoProject));
		}

		/// <summary>
		/// Opens the project (or project backup) named by <paramref name="connectionString"/>; returns its shell,
		/// or null when it was not opened.
		/// </summary>
		public static Task<ProjectShell> OpenProjectAsync(Form dialogOwner, string connectionString, CancellationToken cancellationToken = default) =>
			RunOpenProjectHelperAsync(dialogOwner, helper => helper.OpenProjectViaConnectionStringAsync(connectionString, cancellationToken));

		/// <summary>
		/// Lets the user choose a project of the given type and opens it.
		/// </summary>
		public static Task<ProjectShell> OpenProjectAsync(Form dialogOwner, ProjectType projectType, CancellationToken cancellationToken) =>
			RunOpenProjectHelperAsync(dialogOwner, helper => helper.OpenAsync(projectType, cancellationToken));

		/// <summary>
		/// Lets the user choose any project and opens it.
		/// </summary>
		public static Task<ProjectShell> OpenProjectAsync(Form dialogOwner, CancellationToken cancellationToken) =>
			RunOpenProjectHelperAsync(dialogOwner, helper => helper.OpenAsync(cancellationToken));

		/// <summary>
		/// Takes the shell of the closed project out of the program. When it was the last one, the start form
		/// stays (or comes back, if asked for); without a visible start form the program ends.
		/// </summary>
		public static async Task RemoveProjectShell(Project project)
		{
			var projectShell = ProjectShells.FirstOrDefault(item => item.Project == project);
			if (projectShell == null) return;

			ProjectShells.RemoveItemInternal(projectShell);
			if (_activeProjectShell == projectShell) SetActiveProjectShell(ProjectShells.LastOrDefault());
			projectShell.Dispose();

			if (ProjectShells.Any()) return;

			if (ShowStartFormAfterLastProjectShellQuit && StartForm != null && !StartForm.IsDisposed)
			{
				ShowStartFormAfterLastProjectShellQuit = false;
				StartForm.Opacity = 100;
				ActivateForm(StartForm);
				StartForm.RefreshKnownProjectsPanel();
			}
			else if (StartForm == null || StartForm.IsDisposed || !StartForm.Visible)
			{
				await ExitAsync(true);
			}
		}

		/// <summary>
		/// Shows the previews closed by <see cref="ClosePreviewTemporarily"/> again.
		/// </summary>
		public static void ReopenPreview(List<(PreviewControl Control, Location Location)> closedPreviews)
		{
			if (closedPreviews == null) return;

			foreach (var (previewControl, location) in closedPreviews)
			{
				if (previewControl.IsDisposed || location.Project == null || location.Project.IsDisposed) continue;
				previewControl.ShowLocationPreview(location);
			}
		}

		public static void ResumeUserInteraction()
		{
			if (_suspendedForms == null) return;

			foreach (var form in _suspendedForms.Where(form => !form.IsDisposed)) form.Enabled = true;
			_suspendedForms = null;
		}

		private static async Task<ProjectShell> RunOpenProjectHelperAsync(Form dialogOwner, Func<OpenProjectHelper, Task> open)
		{
			var helper = new OpenProjectHelper(dialogOwner);
			await open(helper);
			return helper.ProjectShell;
		}

		/// <summary>
		/// Saves a picture of the form into the temporary folder and returns the file's path.
		/// </summary>
		public static string ScreenCaptureForm(Form form)
		{
			try
			{
				var fileName = Path.Combine(Path.GetTempPath(), $"{form.Name}_{DateTime.Now:yyyyMMdd_HHmmss_fff}.png");
				using (var bitmap = new Bitmap(form.Width, form.Height))
				{
					form.DrawToBitmap(bitmap, new Rectangle(Point.Empty, form.Size));
					bitmap.Save(fileName, System.Drawing.Imaging.ImageFormat.Png);
				}
				return fileName;
			}
			catch (Exception exception)
			{
				Telemetry.TrackException(exception, SeverityLevel.Warning);
				return null;
			}
		}

		/// <summary>
		/// Hands the operation id of a failed cloud operation to support: it is put on the clipboard and the
		/// support page is opened.
		/// </summary>
		public static void SendOperationId(string operationId)
		{
			if (string.IsNullOrEmpty(operationId)) return;

			Clipboard.SetText(operationId);
			StartProcessSafe(ActiveProjectFormNotNull, "https://www.reference-manager.example/support?operationId=" + Uri.EscapeDataString(operationId));
		}

		public static void SetActiveProjectShell(ProjectShell projectShell)
		{
			if (_activeProjectShell == projectShell) return;

			_activeProjectShell = projectShell;
			ActiveProjectShellChanged?.Invoke(null, EventArgs.Empty);
		}

		/// <summary>
		/// Shows the account login unless the account is switched off by the administrator or the user is
		/// logged in already; <paramref name="force"/> asks even a logged-in user, telling why.
		/// </summary>
		public static void ShowAccountLoginDialog(Form dialogOwner, bool force)
		{
			if (AdminSettings.DisableCitaviAccount) return;
			if (CitaviAccount.IsLoggedIn && !force) return;

			using (var dialog = new CitaviAccountLoginDialog(dialogOwner))
			{
				dialog.ShowInfoLabel = force;
				dialog.ShowDialog(dialogOwner);
			}

			StartForm?.AfterCitaviAccountLoggedInOut();
		}

		public static void ShowAddOnStore(Form dialogOwner)
		{
			using (var form = new AddOnsForm())
			{
				form.ShowDialog(dialogOwner);
			}
		}

		public static void ShowBackgroundTaskErrorDialog(BackgroundTask backgroundTask)
		{
			if (_backgroundTaskErrorDialog == null || _backgroundTaskErrorDialog.IsDisposed) _backgroundTaskErrorDialog = new BackgroundTaskErrorDialog();
			if (backgroundTask != null) _backgroundTaskErrorDialog.SelectedBackgroundTask = backgroundTask;
			ActivateForm(_backgroundTaskErrorDialog);
		}

		public static void ShowBackgroundTasksDialog()
		{
			if (_backgroundTasksDialog == null || _backgroundTasksDialog.IsDisposed) _backgroundTasksDialog = new BackgroundTasksDialog();
			ActivateForm(_backgroundTasksDialog);
		}

		/// <summary>
		/// Opens the citation style in the style editor, of which there is one for the whole program.
		/// </summary>
		public static void ShowCitationStyleEditor(Form dialogOwner, CitationStyle citationStyle)
		{
			if (CitationStyleEditor == null || CitationStyleEditor.IsDisposed)
			{
				CitationStyleEditor = new StyleEditorForm();
				CitationStyleEditor.FormClosed += (sender, e) => CitationStyleEditor = null;
			}

			if (citationStyle != null) CitationStyleEditor.CitationStyleEdited = citationStyle;
			if (dialogOwner is FormBase formBase) CitationStyleEditor.ColorScheme = formBase.ColorScheme;
			ActivateForm(CitationStyleEditor);
		}

		/// <summary>
		/// Tells the user of a failed call to the cloud service.
		/// </summary>
		public static void ShowCloudExceptionDialog(IWin32Window dialogOwner, Exception exception)
		{
			Telemetry.TrackException(exception, SeverityLevel.Warning, ExceptionFlow.Handled);
			CitaviMessageBox.Show(dialogOwner as Form ?? ActiveProjectFormNotNull, exception.Message, Application.ProductName, MessageBoxIcon.Warning, true);
		}

		public static void ShowFileInWindowsExplorerSafe(IWin32Window owner, string path)
		{
			try
			{
				if (File.Exists(path)) Process.Start("explorer.exe", "/select,\"" + path + "\"");
				else Process2.Start(path);
			}
			catch (Exception exception)
			{
				Telemetry.TrackException(exception, SeverityLevel.Warning);
				MessageBox.Show(owner, exception.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		public static void ShowOrganizationSettingsAdminDialog(Form dialogOwner)
		{
			using (var dialog = new OrganizationSettingsAdminDialog(dialogOwner))
			{
				dialog.ShowDialog(dialogOwner);
			}
		}

		public static void ShowOrganizationSettingsExportDialog(Form dialogOwner, bool isSqlServerOrganizationSettingExport)
		{
			using (var dialog = new OrganizationSettingsExportDialog(dialogOwner))
			{
				dialog.IsSqlServerOrganizationSettingExport = isSqlServerOrganizationSettingExport;
				dialog.ShowDialog(dialogOwner);
			}
		}

		public static void ShowOrganizationSettingsImportDialog(Form dialogOwner, string campusContractKey, string organizationSettingNameOrId)
		{
			using (var dialog = new OrganizationSettingsImportDialog(dialogOwner, campusContractKey, organizationSettingNameOrId))
			{
				dialog.ShowDialog(dialogOwner);
			}
		}

		/// <summary>
		/// Opens the file or web address with the program the system has for it; a failure is shown, not thrown.
		/// </summary>
		public static void StartProcessSafe(IWin32Window owner, string fileNameOrUrl)
		{
			try
			{
				Process2.Start(fileNameOrUrl);
			}
			catch (Exception exception)
			{
				Telemetry.TrackException(exception, SeverityLevel.Warning);
				MessageBox.Show(owner, exception.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Opens the file or address of <paramref name="uri"/> outside the program. A preview showing it lets go
		/// of the file first, so the other program may change it.
		/// </summary>
		public static void StartProcessSafe(IWin32Window owner, Uri uri, PreviewControl previewControl = null)
		{
			if (uri == null) return;

			if (previewControl != null && uri.IsFile && uri.Equals(previewControl.ActiveUri)) previewControl.ShowNoPreview();
			StartProcessSafe(owner, uri.IsFile ? uri.LocalPath : uri.AbsoluteUri);
		}

		/// <summary>
		/// Disables every program window except <paramref name="exceptForms"/> until <see cref="ResumeUserInteraction"/>.
		/// </summary>
		public static void SuspendUserInteraction(Form[] exceptForms = null)
		{
			if (_suspendedForms != null) return;

			_suspendedForms = Application.OpenForms.Cast<Form>().Where(form => form.Enabled && (exceptForms == null || !exceptForms.Contains(form))).ToList();
			foreach (var form in _suspendedForms) form.Enabled = false;
		}

		/// <summary>
		/// Makes sure the backup folder can take the backup. Otherwise the user chooses another folder (OK),
		/// closes without a backup (Abort) or does not close (Cancel).
		/// </summary>
		public static DialogResult ValidateBackupOptions(ProjectShellForm dialogOwner)
		{
			var folderPath = Settings.Backup.FolderPath;
			BackupFolderPathDialogContext context;
			if (string.IsNullOrEmpty(folderPath)) context = BackupFolderPathDialogContext.PathIsEmpty;
			else if (!Directory.Exists(folderPath)) context = BackupFolderPathDialogContext.DirectoryDoesNotExist;
			else if (!Path2.TryCreateFile(new DirectoryInfo(folderPath), false)) context = BackupFolderPathDialogContext.NoWritePermission;
			else return DialogResult.OK;

			using (var dialog = new BackupFolderPathDialog(dialogOwner, context))
			{
				return dialog.ShowDialog(dialogOwner);
			}
		}
		#endregion
	}
}
