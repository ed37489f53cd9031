/*
 * Hosts a view model passed in from outside, showing its error messages in an error dialog and
 * switching the UI culture when it raises a localization event. When the view model is a
 * MainViewModel, it also decides whether the window may close.
 */
using ZenlaNia.ApplicationInsights;
using System;
using System.Windows;

namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    public partial class MainView : Window
    {
        public MainView(object viewModel)
        {
            InitializeComponent();
            this.DataContext = viewModel;
            // Only an IViewModelBase gets these subscriptions; any other object still binds but
            // gets no error or culture handling.
            if(this.DataContext is IViewModelBase)
            {
                ((IViewModelBase)this.DataContext).ExceptionNotified += DataContext_ExceptionNotified;
                ((IViewModelBase)this.DataContext).Localized += DataContext_Localized;
            }
            if (this.DataContext is MainViewModel)
            {
                // Applies the current culture once at startup, passing it as the sender because
                // the Localized handler reads the culture from there.
                DataContext_Localized(((MainViewModel)this.DataContext).CurrentCulture, EventArgs.Empty);
            }
        }

        private void DataContext_ExceptionNotified(string message)
        {
            try
            {
                MessageBox.Show(this, message, App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            catch(Exception sve_exception)
            {
                // If the dialog itself fails, the failure goes to telemetry instead of back into
                // the view model.
                Telemetry.TrackException(sve_exception);
            }
        }

        private void DataContext_Localized(object sender, EventArgs e)
        {
            System.Globalization.CultureInfo sve_cultureInfo = sender as System.Globalization.CultureInfo;
            // Senders that are not a CultureInfo are ignored.
            if(sve_cultureInfo != null)
            {
                WPFLocalizeExtension.Engine.LocalizeDictionary.Instance.SetCurrentThreadCulture = true;
                WPFLocalizeExtension.Engine.LocalizeDictionary.Instance.Culture = sve_cultureInfo;
                System.Threading.Thread.CurrentThread.CurrentUICulture = sve_cultureInfo;
            }
        }

        private void window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.DataContext is MainViewModel)
            {
                // Canceling decides whether the close is stopped; the notice appears only when it
                // is stopped while IsUpdating is true.
                e.Cancel = ((MainViewModel)this.DataContext).Canceling();
                if (e.Cancel && ((MainViewModel)this.DataContext).IsUpdating)
                {
                    MessageBox.Show(this, ZenlaNia.Resources.DbServerManager.DbServerManager_CloseAppAfterProcess, App.Title, MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
        }
    }
}
