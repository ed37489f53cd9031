/*
 * Dialog for editing the default attachment folder and the user-override flag, both held in
 * dependency properties that XAML binds to through root's DataContext. Confirm runs
 * CheckParameter, a chain of checks on the trimmed and expanded path, each of which can stop with
 * a message box. Only a path that passes every check closes the window with DialogResult true, and
 * the properties then hold the edited values. Choose opens a folder picker that writes the chosen
 * folder into the path property.
 */
using System;
using System.Windows;
using System.IO;
using System.Windows.Input;
using Microsoft.WindowsAPICodePack.Dialogs;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    public partial class ManageDefaultAttachmentSettingsView : Window
    {
        #region Dependency Properties
        /// <summary>
        /// The registered name "DefaultAttachmentPath" differs from the field name, and bindings
        /// must use the registered name. The default is null.
        /// </summary>
        public static readonly DependencyProperty AttachmentsPathProperty = DependencyProperty.Register("DefaultAttachmentPath", typeof(string), typeof(ManageDefaultAttachmentSettingsView), new PropertyMetadata(null));
        public string DefaultAttachmentPath
        {
            get { return (string)GetValue(AttachmentsPathProperty); }
            set { SetValue(AttachmentsPathProperty, value); }
        }

        public static readonly DependencyProperty AllowUserOverrideProperty = DependencyProperty.Register("AllowUserOverride", typeof(bool), typeof(ManageDefaultAttachmentSettingsView), new PropertyMetadata(false));
        public bool AllowUserOverride
        {
            get { return (bool)GetValue(AllowUserOverrideProperty); }
            set { SetValue(AllowUserOverrideProperty, value); }
        }
        #endregion

        #region Constructors
        public ManageDefaultAttachmentSettingsView(string defaultAttachmentPath, bool allowUserOverride)
        {
            InitializeComponent();
            Title = App.Title;

            // The window is its own data context, so bindings under root resolve to the dependency
            // properties above.
            root.DataContext = this;

            this.DefaultAttachmentPath = defaultAttachmentPath;
            this.AllowUserOverride = allowUserOverride;
        }
        #endregion

        #region Methods
        private bool IsPathLongerThenAllowed(string path)
        {
            // The comparison is inclusive: a path whose length equals the configured limit already
            // counts as too long.
            return (path.Length >= Properties.Settings.Default.MaxPathLengthForNotification);
        }

        /// <summary>
        /// Returns true to accept. An empty or all-blank path is accepted as "no default".
        /// Otherwise the checks run in order: parse, exists, writable, length prompt, valid
        /// directory, network-drive prompt, UNC prompt.
        /// </summary>
        private bool CheckParameter()
        {
            if (!string.IsNullOrEmpty(DefaultAttachmentPath)) {
                // Trimming writes back to the bound property, so the dialog shows the trimmed
                // text.
                DefaultAttachmentPath = DefaultAttachmentPath.Trim();
            }

            if (string.IsNullOrEmpty(DefaultAttachmentPath)) {
                return true;
            }

            // All checks use the expanded path, while the property keeps the form that still
            // contains variables.
            var expandedPath = ZenlaNia.Environment.ExpandEnvironmentVariables(DefaultAttachmentPath);

            DirectoryInfo info;

            try {
                // A malformed path, for example one with illegal characters, throws here and is
                // reported and rejected.
                info = new DirectoryInfo(expandedPath);
            }
            catch (Exception ex) {
                MessageBox.Show(this, ex.Message, App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            if (!info.Exists) {
                MessageBox.Show(this, DbServerManager.DbServerManager_ProjectImport_PathNotExist, App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }

            try {
                // Any exception from this probe is shown and the path is rejected.
                Path2.TryCreateFile(info, true); //We need to run a check inside the folder, because of readonly folders
            }
            catch (Exception ex) {
                MessageBox.Show(this, ex.Message, App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }

            if (IsPathLongerThenAllowed(expandedPath)) {
                // Answering Yes rejects the path and No continues. The second figure is 254 minus
                // the length of the path joined with "RecycleBin": for "C:\Att",
                // "C:\Att\RecycleBin" has 17 characters, giving 237.
                if (MessageBox.Show(this, StringUtility.FormatString(DbServerManager.DbServerManager_ToLongPath, expandedPath.Length, 254 - Path.Combine(expandedPath, "RecycleBin").Length), App.Title, MessageBoxButton.YesNo, MessageBoxImage.Information) == MessageBoxResult.Yes) {
                    return false;
                }
            }

            if (!DrivePathValidator.IsValidDirectoryPath(expandedPath)) {
                MessageBox.Show(this, DbServerManager.DbServerManager_ProjectImport_NotValidAttachmentDirectoryPath, App.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }

            var isNetworkDrive = DrivePathValidator.IsNetWorkDrive(expandedPath);

            // A path that is not on a network drive passes only if the user answers Yes.
            if (!isNetworkDrive && (MessageBox.Show(this, DbServerManager.DbServerManager_ProjectImport_NotNetworkDrive, App.Title, MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.No)) {
                return false;
            }

            // Only a network drive not written in UNC form triggers this prompt, and No rejects
            // it. Local paths skip it because isNetworkDrive is false.
            if (!DrivePathValidator.IsUNCPath(expandedPath) && (isNetworkDrive && MessageBox.Show(this, DbServerManager.DbServerManager_ProjectImport_NotUncPath, App.Title, MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.No)) {
                return false;
            }

            return true;
        }
        #endregion

        #region Events

        private void Choose_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            using var dialog = new CommonOpenFileDialog() {
                IsFolderPicker = true,
                InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop)
            };

            // Directory.Exists sees the unexpanded text, so a path that still contains environment
            // variables makes the picker start on the desktop.
            if (!string.IsNullOrEmpty(DefaultAttachmentPath) && Directory.Exists(DefaultAttachmentPath)) {
                dialog.InitialDirectory = DefaultAttachmentPath;
            }

            if (dialog.ShowDialog(this) == CommonFileDialogResult.Ok) {
                DefaultAttachmentPath = dialog.FileName;
            }
        }

        private void Confirm_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void Confirm_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try {
                // On failure the message has already been shown, and the dialog stays open for
                // correction.
                if (!CheckParameter()) {
                    return;
                }

                // Setting DialogResult closes a window opened with ShowDialog.
                DialogResult = true;
            }
            catch (Exception ex) {
                // Unexpected errors are logged and shown, and the dialog stays open.
                Telemetry.TrackException(ex);
                MessageBox.Show(ex.Message);
            }
        }

        private void Cancel_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            DialogResult = false;
        }
        #endregion
    }
}
