/*
 * Drives application startup. Application_Startup sets up assembly loading, services and
 * telemetry, records the command line and shows an AboutView as splash screen. When the splash
 * window loads, it calls ApplicationInitialize, which loads user settings into a new
 * MainViewModel. Then, on the UI thread, it closes the splash, applies the configured culture,
 * opens MainView and runs the view model's full initialization with the stored arguments. Closing
 * MainView flushes telemetry and shuts the app down, and unhandled dispatcher errors end in the
 * same shutdown path.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using ZenlaNia.ApplicationInsights;
using WPFLocalizeExtension.Engine;

namespace ZenlaNia.Citavi.DbServer.Management.Shell;

public partial class App
{
    public App()
    {
        // The delegate is stored here so that AboutView can start initialization through
        // App.Current without reaching the private method.
        ApplicationInitialize = applicationInitialized;
        StateStrings.Load();
    }

    #region Properties

    public static App Current => Application.Current as App;

    public static string Copyright
    {
        get
        {
            // Reads the first AssemblyCopyrightAttribute declared on this assembly, ignoring
            // inherited ones; Title below works the same way.
            var attribute = (AssemblyCopyrightAttribute)Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false)[0];
            if (attribute is null) return string.Empty;
            return attribute.Copyright;
        }
    }

    public static string Title
    {
        get
        {
            var attribute = (AssemblyTitleAttribute)Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false)[0];
            if (attribute is null) return string.Empty;
            return attribute.Title;
        }
    }

    public static string Version
    {
        get
        {
            var version = Environment.InformationalVersion;
            if (version == default) return string.Empty;
            return version.ToString();
        }
    }
    #endregion
    #region Methods

    internal delegate Task ApplicationInitializedDelegate(AboutView dialog);
    internal ApplicationInitializedDelegate ApplicationInitialize;
    /// <summary>
    /// Each phase's elapsed time is recorded as a telemetry trace with a Period value.
    /// </summary>
    private async Task applicationInitialized(AboutView window)
    {
        Telemetry.ApplicationVersion = Environment.InformationalVersion;
        window.SetState(StateStrings.LoadSettings);
        this._mainViewModel = new MainViewModel();
        var initialSettingsAsyncStart = DateTime.Now;
        await this._mainViewModel.InitializeSettingsAsync(CancellationToken.None);
        Telemetry.TrackTrace(nameof(MainViewModel.InitializeSettingsAsync) + "()", ApplicationInsights.SeverityLevel.Information, ("Period", (DateTime.Now - initialSettingsAsyncStart).ToReadableString()));

        // The remaining steps touch windows and thread cultures, so they are posted to the
        // application dispatcher and run on the UI thread.
        await Dispatcher.BeginInvoke(DispatcherPriority.Normal, (Invoker)(async () =>
        {
            window.Close();
            // The culture comes from the Langauge user setting, so settings must already be
            // loaded. It is applied to localized resources and to both thread cultures before
            // MainView is built, so the new window is created under that culture.
            this._mainViewModel.CurrentCulture = CultureInfo.GetCultureInfo(this._mainViewModel.UserSettings.Langauge);
            LocalizeDictionary.Instance.Culture = this._mainViewModel.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = this._mainViewModel.CurrentCulture;
            Thread.CurrentThread.CurrentUICulture = this._mainViewModel.CurrentCulture;
            this._mainViewModel.IsLogged = _isLogged;
            this._mainView = new MainView(this._mainViewModel);
            this._mainViewModel.Parent = this._mainView;
            // Closed is hooked before Show, so closing the main window ends the process through
            // MainView_Closed.
            this._mainView.Closed += MainView_Closed;
            this._mainView.Show();
            var initializeAsyncStart = DateTime.Now;
            // Uses the arguments captured in Application_Startup, which exclude the executable
            // path.
            await this._mainViewModel.InitializeAsync(this._args, CancellationToken.None);
            Telemetry.TrackTrace(nameof(MainViewModel.InitializeAsync) + "()", ApplicationInsights.SeverityLevel.Information, ("Period", (DateTime.Now - initializeAsyncStart).ToReadableString()));
            this._mainViewModel.IsStarting = false;
            // Unlike _args, GetCommandLineArgs includes the executable path as its first element.
            this._mainViewModel.InitializeCommandLineParameters(System.Environment.GetCommandLineArgs());
        }));
    }
    #endregion

    #region Private fields

    private string[] _args;
    /// <summary>
    /// Static and set in Application_Startup before the view model reads it; true when a log
    /// argument was given.
    /// </summary>
    private static bool _isLogged;
    private AboutView _aboutView;
    private MainView _mainView;
    private MainViewModel _mainViewModel;

    #endregion

    #region Events

    private void Application_Startup(object sender, StartupEventArgs e)
    {
        PDFNetLoader.Instance();
        // Assembly resolution is rooted at the directory that contains this executable.
        AssemblyResolver.Start((new FileInfo(Assembly.GetExecutingAssembly().Location)).Directory.FullName);
        DesktopServices.RegisterDefaultDIServices();
        DesktopTelemetryClient.Initialize();

        this._args = e.Args;

        /*
         * Log output is enabled by using the followed command line argument.
         */
        _isLogged = this._args.Where(arg => arg.Trim(' ', '/').Equals("log", StringComparison.OrdinalIgnoreCase)).Any();
        // An argument matches after trimming spaces and slashes and ignoring case. So "log",
        // "/log" and " LOG " all enable logging, while "-log" does not.
        if (_isLogged)
        {
            DesktopTelemetryClient.Instance.SetGlobalScope(ApplicationInsights.TelemetryScope.Application);
            Telemetry.TrackTrace("Number of command line arguments", SeverityLevel.Information

                , ("ArgCount", this._args.Count()));
            // Each argument is traced with its zero-based index and its raw value.
            for (int i = 0; i < this._args.Count(); i++)
            {
                Telemetry.TrackTrace("Command line argument", SeverityLevel.Information
                                  , ("Argument", i)
                                  , ("Value", this._args.ElementAt(i)));
            }
        }

        // The splash drives the rest of startup through its Loaded handler, which calls
        // ApplicationInitialize.
        this._aboutView = new AboutView(true);
        this._aboutView.Show();
    }

    private void MainView_Closed(object sender, EventArgs e)
    {
        // Flushing before Shutdown sends pending telemetry while the process is still running.
        Telemetry.Flush();
        this.Shutdown();
    }

    /// <summary>
    /// Errors are marked handled, then the main window is closed, which shuts the app down. If the
    /// error happens before the main window exists, the app is shut down directly.
    /// </summary>
    private void Application_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
    {
        Telemetry.TrackException(e.Exception);
        // Shows the full exception text, including its stack trace, rather than just the message.
        MessageBox.Show(e.Exception.ToString());
        e.Handled = true;
        if (this._mainView is null)
        {
            Telemetry.Flush();
            this.Shutdown();
        }
        else
            this._mainView.Close();
    }
    #endregion
}
