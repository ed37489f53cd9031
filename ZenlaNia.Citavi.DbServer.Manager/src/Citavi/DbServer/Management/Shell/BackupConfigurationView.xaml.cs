/*
 * Code-behind of a modal window that edits one database's backup settings through dependency
 * properties bound to its own controls. The caller sets the properties and Password, calls
 * ShowDialog2, and reads them back together with the returned result. The Confirm and SaveAndRun
 * commands go through the same private Close, which checks the folder, copies the password out of
 * the password box and records the result. Cancel, and closing the window any other way, leave the
 * result at Cancel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Input;
using Microsoft.WindowsAPICodePack.Dialogs;

namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    /// <summary>
    /// Edits the backup settings of a database: backup folder, how many backups are kept, and the
    /// e-mail report with its SMTP account. ShowDialog2 tells whether the settings are to be saved and
    /// whether a backup is to be started right away.
    /// </summary>
    public partial class BackupConfigurationView : Window
    {
        /// <summary>
        /// The number of kept backups and the SMTP port are held as typed text; Confirm_CanExecute
        /// checks that they parse as numbers.
        /// </summary>
        public static readonly DependencyProperty BackupPathProperty = DependencyProperty.Register(nameof(BackupPath), typeof(string), typeof(BackupConfigurationView), new PropertyMetadata(null));
        public static readonly DependencyProperty RemoveOlderBackupFilesProperty = DependencyProperty.Register(nameof(RemoveOlderBackupFiles), typeof(bool), typeof(BackupConfigurationView), new PropertyMetadata(false));
        public static readonly DependencyProperty RemoveOlderBackupFilesCountProperty = DependencyProperty.Register(nameof(RemoveOlderBackupFilesCount), typeof(string), typeof(BackupConfigurationView), new PropertyMetadata(null));
        public static readonly DependencyProperty EmailNotificationProperty = DependencyProperty.Register(nameof(EmailNotification), typeof(EmailNotificationType), typeof(BackupConfigurationView), new PropertyMetadata(EmailNotificationType.None));
        /// <summary>
        /// A Visibility rather than a flag, so the XAML can bind it straight to a control's
        /// Visibility; it starts collapsed.
        /// </summary>
        public static readonly DependencyProperty BackupProgrammAvailableProperty = DependencyProperty.Register(nameof(BackupProgrammAvailable), typeof(Visibility), typeof(BackupConfigurationView), new PropertyMetadata(Visibility.Collapsed));
        public static readonly DependencyProperty SmtpPortProperty = DependencyProperty.Register(nameof(SmtpPort), typeof(string), typeof(BackupConfigurationView), new PropertyMetadata(null));
        public static readonly DependencyProperty SmtpServerProperty = DependencyProperty.Register(nameof(SmtpServer), typeof(string), typeof(BackupConfigurationView), new PropertyMetadata(null));
        public static readonly DependencyProperty EnableSslProperty = DependencyProperty.Register(nameof(EnableSsl), typeof(bool), typeof(BackupConfigurationView), new PropertyMetadata(false));
        public static readonly DependencyProperty UserNameProperty = DependencyProperty.Register(nameof(UserName), typeof(string), typeof(BackupConfigurationView), new PropertyMetadata(null));
        public static readonly DependencyProperty ReceiverProperty = DependencyProperty.Register(nameof(Receiver), typeof(string), typeof(BackupConfigurationView), new PropertyMetadata(null));

        /// <summary>
        /// Starts at Cancel, so closing the window without either confirming command reports
        /// Cancel.
        /// </summary>
        private BackupConfigurationViewResult _result = BackupConfigurationViewResult.Cancel;

        public BackupConfigurationView()
        {
            InitializeComponent();
            Title = App.Title;
            root.DataContext = this;
        }

        public string BackupPath
        {
            get => (string)GetValue(BackupPathProperty);
            set => SetValue(BackupPathProperty, value);
        }

        public bool RemoveOlderBackupFiles
        {
            get => (bool)GetValue(RemoveOlderBackupFilesProperty);
            set => SetValue(RemoveOlderBackupFilesProperty, value);
        }

        public string RemoveOlderBackupFilesCount
        {
            get => (string)GetValue(RemoveOlderBackupFilesCountProperty);
            set => SetValue(RemoveOlderBackupFilesCountProperty, value);
        }

        public EmailNotificationType EmailNotification
        {
            get => (EmailNotificationType)GetValue(EmailNotificationProperty);
            set => SetValue(EmailNotificationProperty, value);
        }

        public Visibility BackupProgrammAvailable
        {
            get => (Visibility)GetValue(BackupProgrammAvailableProperty);
            set => SetValue(BackupProgrammAvailableProperty, value);
        }

        public string SmtpPort
        {
            get => (string)GetValue(SmtpPortProperty);
            set => SetValue(SmtpPortProperty, value);
        }

        public string SmtpServer
        {
            get => (string)GetValue(SmtpServerProperty);
            set => SetValue(SmtpServerProperty, value);
        }

        public bool EnableSsl
        {
            get => (bool)GetValue(EnableSslProperty);
            set => SetValue(EnableSslProperty, value);
        }

        public string UserName
        {
            get => (string)GetValue(UserNameProperty);
            set => SetValue(UserNameProperty, value);
        }

        public string Receiver
        {
            get => (string)GetValue(ReceiverProperty);
            set => SetValue(ReceiverProperty, value);
        }

        /// <summary>
        /// All values of EmailNotificationType, for the XAML to offer as choices.
        /// </summary>
        public IEnumerable<EmailNotificationType> EmailNotificationTypes { get; } = (EmailNotificationType[])Enum.GetValues(typeof(EmailNotificationType));

        /// <summary>
        /// The SMTP password; the password box is filled from it when the window opens.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Shows the window modally and tells how it was closed.
        /// </summary>
        public BackupConfigurationViewResult ShowDialog2()
        {
            // Blocks until the window closes; by then _result has been set by the command that
            // closed it, or still holds Cancel.
            ShowDialog();
            return _result;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The password box's Password cannot be bound, so it is filled here and read back in
            // Close; a null Password gives an empty box.
            passwordEditor.Password = Password ?? string.Empty;
        }

        /// <summary>
        /// A folder is required; the number of kept backups and the SMTP port must be numbers where they
        /// are used.
        /// </summary>
        private void Confirm_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Because && binds tighter than ||, each option reads as "off, or all of its fields
            // valid". With RemoveOlderBackupFiles on, a count of "0" is refused because it must be
            // above zero, while "5" passes. With a notification chosen, a port, a server and a
            // receiver are all needed, and a port of "abc" fails int.TryParse.
            e.CanExecute = !string.IsNullOrWhiteSpace(BackupPath)
                && (!RemoveOlderBackupFiles || int.TryParse(RemoveOlderBackupFilesCount, out var count) && count > 0)
                && (EmailNotification == EmailNotificationType.None || int.TryParse(SmtpPort, out _) && !string.IsNullOrWhiteSpace(SmtpServer) && !string.IsNullOrWhiteSpace(Receiver));
        }

        private void Confirm_Executed(object sender, ExecutedRoutedEventArgs e) => Close(BackupConfigurationViewResult.Save);

        private void SaveAndRun_Executed(object sender, ExecutedRoutedEventArgs e) => Close(BackupConfigurationViewResult.SaveAndRun);

        private void Cancel_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _result = BackupConfigurationViewResult.Cancel;
            // Setting DialogResult to false closes the modal window and makes ShowDialog return.
            DialogResult = false;
        }

        private void Choose_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The picker opens at the current folder when it exists, otherwise at the desktop; the
            // chosen folder replaces BackupPath only on OK.
            using (var dialog = new CommonOpenFileDialog { IsFolderPicker = true, InitialDirectory = Directory.Exists(BackupPath) ? BackupPath : System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop) })
            {
                if (dialog.ShowDialog(this) == CommonFileDialogResult.Ok)
                    BackupPath = dialog.FileName;
            }
        }

        private void Close(BackupConfigurationViewResult result)
        {
            // The trimmed path is stored back, so the caller gets it without surrounding blanks.
            BackupPath = BackupPath.Trim();
            // A missing folder keeps the window open with a message; the password is not copied
            // and _result does not change.
            if (!Directory.Exists(BackupPath))
            {
                MessageBox.Show(this, ZenlaNia.Resources.DbServerManager.DbServerManager_BackupConfig_DirectoryNotFoundException.FormatString(BackupPath), App.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            // The password is taken from the box only on a successful confirm, so a cancelled edit
            // leaves Password as the caller set it.
            Password = passwordEditor.Password;
            _result = result;
            // Closes the modal window after _result is set, so ShowDialog2 returns Save or
            // SaveAndRun.
            DialogResult = true;
        }
    }
}
