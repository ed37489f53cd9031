/*
 * Edits the settings object from DbServerSettings.MaxConcurrentUsersReachedSettings directly. Add
 * and Remove change its address list at once, and the list box is refilled after each change. The
 * send-mail flag is copied from its checkbox only at OK, just before Save; Cancel closes without
 * calling Save. A failed save is logged to telemetry, shown, and leaves the dialog open.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Settings;

namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    /// <summary>
    /// Edits who is told by e-mail when all concurrent licences of the database are in use
    /// (DbServerSettings.MaxConcurrentUsersReachedSettings); OK saves the settings.
    /// </summary>
    public partial class ManageLicenseSettingsView : Window
    {
        /// <summary>
        /// Kept for the window's lifetime; every add, remove and flag change goes into this object.
        /// </summary>
        private readonly ConcurrentUsersExceededSettings _settings;

        public ManageLicenseSettingsView()
        {
            InitializeComponent();
            Title = App.Title;
            _settings = DbServerSettings.MaxConcurrentUsersReachedSettings;
            allowSendMailEditor.IsChecked = _settings.AllowSendMail;
            RefreshMails();
        }

        /// <summary>
        /// Assigning a new copy after each change makes the list show the current addresses without
        /// depending on change notification from the settings.
        /// </summary>
        private void RefreshMails() => mailList.ItemsSource = _settings.MailAddresses.ToList();

        private void Add_CanExecute(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = !string.IsNullOrWhiteSpace(mailEditor.Text);

        /// <summary>
        /// A duplicate or malformed address is refused with the settings' message.
        /// </summary>
        private void Add_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                _settings.AddMail(mailEditor.Text.Trim());
                // The editor is cleared only after the address was accepted, so a refused address
                // stays for correction.
                mailEditor.Clear();
                RefreshMails();
            }
            catch (Exception exception) when (exception is ArgumentException || exception is InvalidOperationException)
            {
                MessageBox.Show(this, exception.Message, App.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Enabled only while a string is selected, which makes the cast in Remove_Executed valid.
        /// </summary>
        private void Remove_CanExecute(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = mailList.SelectedItem is string;

        private void Remove_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _settings.RemoveMail((string)mailList.SelectedItem);
            RefreshMails();
        }

        private void Confirm_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // Copied before Save so the flag is included in what is saved.
                _settings.AllowSendMail = allowSendMailEditor.IsChecked == true;
                _settings.Save();
                DialogResult = true;
            }
            catch (Exception exception)
            {
                // Catches any failure of Save; DialogResult stays unset, so the user can retry or
                // cancel.
                Telemetry.TrackException(exception);
                MessageBox.Show(this, exception.Message, App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void Cancel_Executed(object sender, ExecutedRoutedEventArgs e) => DialogResult = false;
    }
}
