using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using ZenlaNia.ApplicationInsights;


namespace ZenlaNia.Citavi.DbServer.Management.Shell;

public partial class AboutView
{
    #region Dependency properties

    public static readonly DependencyProperty UseAsSplashScreenProperty = DependencyProperty.Register(nameof(UseAsSplashScreen), typeof(bool), typeof(AboutView), new PropertyMetadata(false));

    #endregion

    public AboutView(bool useAsSplashScreen = false)
    {
        InitializeComponent();
        UseAsSplashScreen = useAsSplashScreen;
        appCopyright.Content = App.Copyright;
        appTitle.Content = App.Title;
        appVersion.Content = App.Version;
        root.DataContext = this;
        // The property is assigned first because this check and Confirm_CanExecute both read it.
        if (UseAsSplashScreen)
        {
            Loaded += AboutDialog_Loaded;
            Unloaded += AboutDialog_Unloaded;
        }
    }

    #region Public properties

    public bool UseAsSplashScreen
    {
        get => (bool)GetValue(UseAsSplashScreenProperty);
        set => SetValue(UseAsSplashScreenProperty, value);
    }

    #endregion
    
    #region Methods

    private void AboutDialog_Unloaded(object sender, RoutedEventArgs e)
    {
        if (UseAsSplashScreen)
        {
            Loaded -= AboutDialog_Loaded;
            Unloaded -= AboutDialog_Unloaded;
        }
        if (e is not null)
        {
            e.Handled = true;
        }
    }

    private async void AboutDialog_Loaded(object sender, RoutedEventArgs e)
    {
        try
        {
            // Awaited so that a failure while loading settings is caught below; e.Handled is set
            // only on success.
            await App.Current.ApplicationInitialize(this);
            e.Handled = true;
        }
        catch (Exception exception)
        {
            Telemetry.TrackException(exception);
            MessageBox.Show(exception.Message, App.Title);
        }
    }
    
    #endregion

    #region Commands

    private void Confirm_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        Close();
    }

    private void Confirm_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        // In splash mode the confirm command stays disabled, so only the startup code can close
        // the window.
        e.CanExecute = !UseAsSplashScreen;
    }

    
    internal void SetState(string state)
    {
        // BeginInvoke queues the label update on this window's dispatcher and returns at once, so
        // callers need not be on the UI thread.
        Dispatcher.BeginInvoke(DispatcherPriority.Normal, (Invoker)delegate { appState.Content = state; });
    }
    #endregion
}
