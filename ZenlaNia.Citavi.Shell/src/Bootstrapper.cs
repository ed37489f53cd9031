/*
 * Runs the desktop application's startup sequence and reports progress from 20 to 100 percent.
 * BootAsync first applies overrides and command-line options. If another instance is running, it
 * hands that instance any backup, project or direct-import argument through a window message and
 * exits. It then resolves the user data folder through GetDesktopEngineConfiguration and starts
 * account validation in the background. Only after the engine exists does it load licenses,
 * citation styles, form settings and UI settings, because those steps read Program.Engine and
 * Program.Settings. Finally it creates and shows the start form while add-ons are scanned in the
 * background.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Licensing;
using ZenlaNia.Drawing;
using ZenlaNia.Net;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Threading;
using System;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Desktop.Services;

namespace ZenlaNia.Citavi.Shell
{
    internal static class Bootstrapper
    {
        /// <summary>
        /// The cancellation token reaches the background account, add-on and loading tasks, but
        /// engine creation below deliberately receives CancellationToken.None. Only the phase
        /// inside the try block is caught; an exception thrown earlier propagates to the caller.
        /// </summary>
        internal static async Task BootAsync(CancellationToken cancellationToken, IProgress<PercentageAndTextProgressInfo> progress)
        {
            var totalStartupTimer = Stopwatch.StartNew();
            // Set only when a direct-import argument is given and no other instance is found; it
            // is read after the start form exists.
            var showDirectImportForm = false;

            RegistryHelper.RegisterCustomUriScheme();

            // The admin setting takes precedence over the per-user registry value. When both are
            // empty, nothing is written and the Authority setting keeps the value it already has.
            if (!string.IsNullOrEmpty(AdminSettings.Authority))
            {
                Telemetry.TrackTrace("Set Authority from AdminSettings: " + AdminSettings.Authority);
                ConfigurationManager.AppSettings["Authority"] = AdminSettings.Authority;
            }
            else if (!string.IsNullOrEmpty(RegistryHelper.CurrentUserAuthority))
            {
                Telemetry.TrackTrace("Set Authority from CurrentUserAuthority: " + RegistryHelper.CurrentUserAuthority);
                ConfigurationManager.AppSettings["Authority"] = RegistryHelper.CurrentUserAuthority;
            }

            // Must run before any CommandLineArgs property below is read.
            CommandLineArgs.Initialize();
            // The log switch forces the full telemetry scope and marks it as set externally, then
            // traces every argument with its index. For example, two arguments produce one count
            // trace followed by two argument traces.
            if (CommandLineArgs.Log)
            {
                GeneralSettings.TelemetryScopeIsSetFromOutside = true;
                ((IDesktopTelemetryClient)Telemetry.Client).SetGlobalScope(TelemetryScope.Full);
                Telemetry.TrackTrace("Number of command line arguments", SeverityLevel.Information, ("CommandLine.Args.Length", CommandLineArgs.Args.Length));
                for (var i = 0; i < CommandLineArgs.Args.Length; i++)
                    Telemetry.TrackTrace("Command line argument", SeverityLevel.Information, ("Argument", i), ("Value", CommandLineArgs.Args[i]));
            }

            // Only one of backup, project or direct import is handled, in that order of
            // precedence; a backup path wins when several are given.
            if (!string.IsNullOrEmpty(CommandLineArgs.BackupFilePath))
            {
                // The file path goes into telemetry only when the scope is Full; otherwise the
                // same message is sent without it.
                if (Telemetry.GetCurrentScope() == TelemetryScope.Full)
                    Telemetry.TrackTrace("Opening Project Backup from command line parameter", SeverityLevel.Information, ("Backup file path", CommandLineArgs.BackupFilePath));
                else
                    Telemetry.TrackTrace("Opening Project Backup from command line parameter", SeverityLevel.Information);
                // A non-zero handle means another instance's communication window exists. The path
                // is passed to it and this process exits before any engine is created.
                if (CitaviCommunicationWindow.FindInstance() != IntPtr.Zero)
                {
                    CitaviCommunicationWindow.SendMessage(CitaviWindowMessages.WM_CITAVI_OPEN_BACKUP, CommandLineArgs.BackupFilePath);
                    await Program.ExitAsync(false);
                    return;
                }
            }
            else if (!string.IsNullOrEmpty(CommandLineArgs.StartupProjectPath))
            {
                if (Telemetry.GetCurrentScope() == TelemetryScope.Full)
                    Telemetry.TrackTrace("Opening Project from command line parameter", SeverityLevel.Information, ("Project file path", CommandLineArgs.StartupProjectPath));
                else
                    Telemetry.TrackTrace("Opening Project from command line parameter", SeverityLevel.Information);
                if (CitaviCommunicationWindow.FindInstance() != IntPtr.Zero)
                {
                    CitaviCommunicationWindow.SendMessage(CitaviWindowMessages.WM_CITAVI_OPEN_PROJECT, CommandLineArgs.StartupProjectPath);
                    await Program.ExitAsync(false);
                    return;
                }
            }
            else if (!string.IsNullOrEmpty(CommandLineArgs.DirectImport))
            {
                Telemetry.TrackTrace("CommandLineArgs.DirectImportArgs", SeverityLevel.Verbose, ("CommandLineArgs.DirectImport", CommandLineArgs.DirectImport));
                if (CitaviCommunicationWindow.FindInstance() != IntPtr.Zero)
                {
                    CitaviCommunicationWindow.SendMessage(CitaviWindowMessages.WM_CITAVI_DIRECTIMPORT, CommandLineArgs.DirectImport);
                    await Program.ExitAsync(false);
                    return;
                }
                // No running instance took the import, so this process shows the direct-import
                // dialog itself once startup has finished.
                showDirectImportForm = true;
            }

            progress.ReportSafe(20);
            // Even without arguments, a second instance exits unless AllowMultipleInstances is
            // set. The argument handoffs above happen regardless of that switch.
            if (!CommandLineArgs.AllowMultipleInstances && CitaviCommunicationWindow.FindInstance() != IntPtr.Zero)
            {
                Telemetry.TrackTrace("Citavi.Program.Main() is called, but Citavi is already running", SeverityLevel.Information);
                await Program.ExitAsync(false);
                return;
            }

            // Created only after every early exit, so later processes find this instance through
            // FindInstance.
            CitaviCommunicationWindow.CreateInstance();

            Telemetry.TrackTrace("Calling GetEngineConfiguration()");
            var desktopEngineConfiguration = GetDesktopEngineConfiguration();
            // The state is non-OK only when the user cancelled the folder dialog, in which case
            // startup stops here.
            if(desktopEngineConfiguration.UserDataFolderState != UserDataFolderState.OK)
            {
                await Program.ExitAsync(false);
                return;
            }

            Telemetry.TrackTrace("SetDefaultWebProxy");
            progress.ReportSafe(30);
            // The proxy is configured before any of the network calls below.
            desktopEngineConfiguration.SetDefaultWebProxy();

            progress.ReportSafe(35);
            Telemetry.TrackTrace("IsVeryFirstStartOfCitavi6");
            // Starts as a completed task so the variable is valid even when no background login is
            // started; BootAsync never awaits it.
            Task backgroundAccountTask = Task.CompletedTask;
            // All account handling is skipped on the very first start.
            if (!VeryFirstStartHelper.IsVeryFirstStartOfCitavi6())
            {
                Telemetry.TrackTrace("HasCachedToken");
                if (CitaviAccount.HasCachedToken())
                {
                    Telemetry.TrackTrace("CanConnectToCitaviWeb");
                    if (NetworkInformation.IsNetworkAvailable)
                    {
                        // Runs on the thread pool, so the engine and UI start without waiting for
                        // the account check.
                        backgroundAccountTask = Task.Run(async () =>
                        {
                            var accountStartTime = Stopwatch.StartNew();
                            try
                            {
                                // If no principal can be built from the cached token, the token is
                                // revoked and a fresh login dialog is shown.
                                if (!await CitaviAccount.CreatePrincipalFromCacheAsync(cancellationToken))
                                {
                                    Telemetry.TrackTrace("RevokeCachedTokenAsync");
                                    await CitaviAccount.RevokeCachedTokenAsync(cancellationToken);

                                    Telemetry.TrackTrace("ShowAccountLoginDialog");
                                    int startFormWaitCount = 0;
                                    // The start form is created later by BootAsync on the UI
                                    // thread. This loop polls every 100 ms at most 50 times, about
                                    // 5 seconds, and shows no dialog if the form still does not
                                    // exist. Cancellation makes Task.Delay throw into the catch
                                    // below.
                                    while (Program.StartForm == null && startFormWaitCount < 50)
                                    {
                                        await Task.Delay(100, cancellationToken);
                                        startFormWaitCount++;
                                    }
                                    if (Program.StartForm != null)
                                    {
                                        // This lambda runs on a worker thread, so the dialog is
                                        // marshalled to the form's UI thread with Invoke.
                                        if (Program.StartForm.InvokeRequired)
                                            Program.StartForm.Invoke(new Action(() => Program.ShowAccountLoginDialog(Program.StartForm, false)));
                                        else
                                            Program.ShowAccountLoginDialog(Program.StartForm, false);
                                    }
                                }
                                else
                                {
                                    Telemetry.TrackTrace("RunPostLoginTasksAsync");
                                    // Successful login path: post-login tasks run first, then the
                                    // cloud cache validation is started and the AI terms status is
                                    // fetched.
                                    await CitaviAccount.RunPostLoginTasksAsync(false, cancellationToken);
                                    new ValidateCloudCacheTask().Start();
                                    await CheckAiTermsAcceptanceAsync(cancellationToken);
                                }
                                accountStartTime.Stop();
                            }
                            catch (Exception ignored)
                            {
                                // Any failure, including cancellation, is traced and then ends in
                                // a logout instead of propagating.
                                Telemetry.TrackException(ignored);
                                await CitaviAccount.LogoutAsync();
                            }
                        }, cancellationToken);
                    }
                    else
                    {
                        // Offline with a cached token: the token is kept, and the reconnect retry
                        // below takes over.
                        Telemetry.TrackTrace("CanConnectToCitaviWeb: false");
                    }
                }
                else if (!AdminSettings.SkipLoginWindow && NetworkInformation.IsNetworkAvailable)
                {
                    // No cached token: the login dialog is shown synchronously over the splash
                    // unless the admin setting skips it or the network is down.
                    Program.ShowAccountLoginDialog(SplashForm.Instance, false);
                }
            }

            // If the user has a cached token but isn't connected yet, start reconnect retry.
            // After ShowAccountLoginDialog, this is a no-op if login succeeded.
            if (!CitaviAccount.IsLoggedIn && CitaviAccount.HasCachedToken())
            {
                AblyConnectivity.StartReconnectTask();
            }

            progress.ReportSafe(50);
            try
            {
                // The first-start check is skipped when the executable runs from a removable
                // drive.
                if (Path2.GetDriveType(Application.StartupPath) != DriveType.Removable)
                {
                    Telemetry.TrackTrace("CheckFirstStart");
                    VeryFirstStartHelper.CheckFirstStart(desktopEngineConfiguration);
                }

                progress.ReportSafe(60);
                Telemetry.TrackTrace("CreateDesktopEngineAsync");
                Program.Engine = await CitaviEngine.CreateDesktopEngineAsync(desktopEngineConfiguration, CancellationToken.None);
                // The UI culture is applied right after the engine loads, before any form below is
                // constructed.
                System.Threading.Thread.CurrentThread.CurrentUICulture = Program.Engine.Settings.General.UICulture;
                // The telemetry scope is overwritten with the value from the ResetTelemetryScope
                // setting.
                Program.Engine.Settings.General.TelemetryScope = Program.Engine.Settings.General.ResetTelemetryScope;
                progress.ReportSafe(80);
                CSharpCompiler.Initalize();
                // UISettings needs the engine, so it must follow engine creation.
                Program.Settings = new Settings.UISettings(Program.Engine);
                Program.Engine.SettingsChanged += Program.Engine_SettingsChanged;

                Telemetry.TrackTrace("SetLicensesAsync");
                // Licenses are awaited before the update check is started. The update check itself
                // is not awaited.
                await SetLicensesAsync();
                DataExchange.HunterManager.RunUpdateCheckAsync(Program.Engine, cancellationToken);

                Telemetry.TrackTrace("ValidateFileExtensions");
                ValidateFileExtensions();

                // The three loads run concurrently and are awaited together; a failure in any of
                // them surfaces through WhenAll into the catch below.
                var citationStyleTask = Program.Engine.CitationStyleManager.InitializeAsync(true, cancellationToken);
                // This task assigns the static FormBase.FormSettings, so it has to finish before
                // the start form is created.
                var formSettingsTask = LoadFormSettingsAsync(cancellationToken);
                var uiSettingsTask = Program.Settings.LoadAsync();

                Telemetry.TrackTrace("citationStyleTask|formSettingsTask|uiSettingsTask");
                await Task.WhenAll(citationStyleTask, formSettingsTask, uiSettingsTask);

                Task backgroundAddOnScanTask = Task.CompletedTask;

                Telemetry.TrackTrace("BackgroundTaskConsolidationManager.Init");
                BackgroundTaskConsolidationManager.Init();

                Telemetry.TrackTrace("BootAsync complete");
                progress.ReportSafe(100);
                // Processes pending window messages, such as the splash repaint at 100 percent,
                // before the start form is constructed.
                Application.DoEvents();
                // Assigning StartForm also ends the wait loop in the background login task.
                Program.StartForm = new StartForm();

                // Start AddOn scanning as true background task
                backgroundAddOnScanTask = Task.Run(async () =>
                {
                    var addOnStartTime = Stopwatch.StartNew();
                    Telemetry.TrackTrace("ScanAddOnsAsync (background)");
                    try
                    {
                        await ScanAddOnsAsync();
                        addOnStartTime.Stop();
                    }
                    catch (Exception ex)
                    {
                        Telemetry.TrackException(ex);
                    }
                }, cancellationToken);
                // The wizard runs modally over the start form with the splash hidden.
                if (VeryFirstStartHelper.ShowWelcomeWizard)
                {
                    SplashForm.Instance.Hide();
                    using (var dialog = new WelcomeWizardDialog(Program.StartForm))
                        dialog.ShowDialog();
                }

                // The direct-import dialog replaces the start form; the start form is shown only
                // if the import is cancelled.
                if (showDirectImportForm && !VeryFirstStartHelper.IsVeryFirstStartOfCitavi6())
                {
                    SplashForm.Instance.Hide();
                    var result = await ProjectShell.ShowDirectImportDialogAsync(CommandLineArgs.DirectImport);
                    if (result == CancelableMethodResult.Canceled)
                        Program.StartForm.Show();
                }
                else
                {
                    // The start form is shown fully transparent before the splash is hidden. It
                    // stays invisible when HideAfterLoadComplete is set.
                    Program.StartForm.Opacity = 0;
                    Program.StartForm.Show();
                    SplashForm.Instance.Hide();
                    if (!Program.StartForm.HideAfterLoadComplete)
                    {
                        Program.StartForm.Opacity = 100;
                    }
                }

                totalStartupTimer.Stop();
                Telemetry.TrackTrace($"Startup complete in {totalStartupTimer.ElapsedMilliseconds}ms (UI shown, background tasks running)", SeverityLevel.Information);
            }
            catch (Exception exception)
            {
                // A failure anywhere in the main phase is shown to the user and ends the process.
                Telemetry.TrackException(exception, SeverityLevel.Critical);
                ErrorHandler.ShowExceptionDialog(exception);
                await Program.ExitAsync(true);
            }
        }

        /// <summary>
        /// Returns a configuration whose UserDataFolderState is OK unless the user cancels a folder
        /// dialog.
        /// </summary>
        internal static CitaviDesktopEngineConfiguration GetDesktopEngineConfiguration()
        {
            var initialSettingsFilePath = Path.Combine(Application.StartupPath, "InitialSettings.csd");
            // Stays empty unless the user confirms the Shift-triggered dialog.
            var userDataFolderPath = string.Empty;
            // Holding Shift at startup opens the folder picker before the configuration is built;
            // cancelling it leaves the path empty.
            if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
            {
                Telemetry.TrackTrace("Opening UserDataFolderDialog since Shift key was pressed during startup", SeverityLevel.Information);
                using (var userDataFolderPathDialog = new UserDataFolderPathDialog(true))
                {
                    var dialogResult = userDataFolderPathDialog.ShowDialog();
                    Telemetry.TrackTrace("userDataFolderPathDialog.ShowDialog() returns", SeverityLevel.Verbose, ("dialogResult", dialogResult));
                    if (dialogResult == DialogResult.OK)
                        userDataFolderPath = userDataFolderPathDialog.UserDataFolderPath;
                }
            }
            var configuration = new CitaviDesktopEngineConfiguration(initialSettingsFilePath, userDataFolderPath);
            // The dialog repeats until the folder state is OK. Cancelling breaks out with a
            // non-OK state, which BootAsync treats as a reason to exit.
            while (configuration.UserDataFolderState != UserDataFolderState.OK)
            {
                // The dialog receives the current state and folder so it can show what is wrong
                // with them.
                using (var userDataFolderPathDialog = new UserDataFolderPathDialog(configuration.UserDataFolderState, configuration.UserDataFolder))
                {
                    var dialogResult = userDataFolderPathDialog.ShowDialog();
                    Telemetry.TrackTrace("userDataFolderPathDialog.ShowDialog() returns", SeverityLevel.Verbose, ("dialogResult", dialogResult));
                    if (dialogResult == DialogResult.OK)
                    {
                        Telemetry.TrackTrace("userDataFolderPathDialog.UserDataFolderPath is", SeverityLevel.Verbose, ("userDataFolderPathDialog", userDataFolderPathDialog));
                        // The loop ends only when an assignment here yields an OK state, so
                        // setting UserDataFolder must re-evaluate UserDataFolderState.
                        configuration.UserDataFolder = userDataFolderPathDialog.UserDataFolderPath;
                    }
                    else
                    {
                        break;
                    }
                }
            }
            return configuration;
        }

        /// <summary>
        /// Runs on the thread pool and reads Program.Engine, so it can be called only after the
        /// engine exists.
        /// </summary>
        private static Task LoadFormSettingsAsync(CancellationToken cancellationToken) => Task.Run(async () =>
        {
            var formSettingsProvider = new CitaviSettingsProvider(Program.Engine, CitaviSettingsType.UI);
            var formSettings = new ZenlaNia.Controls.FormSettings(formSettingsProvider);
            await formSettings.LoadAsync(Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.UserSettings));
            // Published only after loading completes, as one static instance shared by all forms.
            ZenlaNia.Controls.FormBase.FormSettings = formSettings;
        });

        private static Task ScanAddOnsAsync() => Program.AddOnEngine.InitalizeAsync(Program.Settings.AddOns);

        /// <summary>
        /// Checks if the logged-in user has accepted the AI Terms of Use via the backend.
        /// Stores the result in <see cref="CitaviAccount.AiTermsAccepted"/>.
        /// Errors are tracked but don't throw.
        /// </summary>
        private static async Task CheckAiTermsAcceptanceAsync(CancellationToken cancellationToken)
        {
            try
            {
                // Takes the first valid account license; a null LicenseManager also yields null
                // here.
                var license = CitaviEngine.LicenseManager?.Licenses.OfType<AccountLicense>().FirstOrDefault(lic => lic.IsValid);
                if (license == null || string.IsNullOrEmpty(license.Key))
                {
                    // Null means unknown, not declined.
                    CitaviAccount.AiTermsAccepted = null;
                    return;
                }

                var contactKey = CitaviAccount.ContactKey;
                if (string.IsNullOrEmpty(contactKey))
                {
                    CitaviAccount.AiTermsAccepted = null;
                    return;
                }

                var response = await AiApiService.Instance.CheckTermsAcceptanceAsync(license.Key, contactKey).ConfigureAwait(false);
                // A null response counts as not accepted (false), whereas a missing license, a
                // missing contact key or an exception leaves the value null.
                CitaviAccount.AiTermsAccepted = response?.Accepted ?? false;
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
                CitaviAccount.AiTermsAccepted = null; // unknown state, don't block
            }
        }

        /// <summary>
        /// Both calls run together on a thread-pool thread, off the UI thread.
        /// </summary>
        private static Task SetLicensesAsync() => Task.Run(() =>
        {
            CitaviEngine.D214981FAE84AF489AA7BF3DC17F500();
            ZenlaNia.Controls.ImageViewer.Initalize();
        });

        private static void ValidateFileExtensions()
        {
            try
            {
                // The registry is not touched when associating import extensions is disabled.
                // Registry errors are traced and never stop startup.
                if (!Program.Engine.Settings.DataExchange.AssociateImportFileExtensions) return;
                RegistryHelper.ValidateFileExtensions();
            }
            catch (Exception exception)
            {
                Telemetry.TrackException(exception);
            }
        }
    }
}
