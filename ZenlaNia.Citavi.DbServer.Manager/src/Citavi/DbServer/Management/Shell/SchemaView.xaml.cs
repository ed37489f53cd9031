/*
 * Code-behind for a WPF dialog that collects a project (schema) name and an attachments folder,
 * then validates them before closing with a result. The constructor seeds the folder from the
 * default attachment path settings and collects the existing schema names for duplicate checks.
 * While the name is typed, the folder can follow it under the default folder. State selects which
 * fields are required by Confirm_CanExecute, which checks CheckParameter runs, and which editor
 * gets focus on load. Confirm_Executed runs CheckParameter and sets DialogResult to true only when
 * every check passes; Cancel sets it to false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.WindowsAPICodePack.Dialogs;
using Microsoft.WindowsAPICodePack.Taskbar;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Resources;
using System.IO;
using ZenlaNia.ApplicationInsights;
using Path=System.IO.Path;
using Environment=ZenlaNia.Environment;
using ZenlaNia.Citavi.DbServer.Management.Shell.Properties;

namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    /// <summary>
    /// Interaction logic for SchemaView.xaml
    /// </summary>
    public partial class SchemaView
    {
        #region DependencyProperties
        public static readonly DependencyProperty AttachmentsPathProperty =
        DependencyProperty.Register("AttachmentsPath",
        typeof(string),
        typeof(SchemaView),
        new PropertyMetadata(null));

        public static readonly DependencyProperty CanChangeAttachmentPathProperty =
        DependencyProperty.Register("CanChangeAttachmentPath",
        typeof(bool),
        typeof(SchemaView),
        new PropertyMetadata(true));

        public static readonly DependencyProperty ProjectNameProperty =
        DependencyProperty.Register("ProjectName",
        typeof(string),
        typeof(SchemaView),
        new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty SchemasProperty =
        DependencyProperty.Register("Schemas",
        typeof(List<string>),
        typeof(SchemaView),
        new PropertyMetadata(null));

        /// <summary>
        /// Defaults to NewSchema, so a caller that never sets State gets the full name and folder
        /// validation.
        /// </summary>
        public static readonly DependencyProperty StateProperty =
        DependencyProperty.Register("State",
        typeof(SchemaViewState),
        typeof(SchemaView),
        new PropertyMetadata(SchemaViewState.NewSchema));
        #endregion

        #region Private Fields
        /// <summary>
        /// Folder the dialog opened with; in ChangeAttachmentsPath, confirming this same folder
        /// again skips the remaining folder checks.
        /// </summary>
        private string _currentAttachmentPath;
        /// <summary>
        /// Set only when the settings define a default folder; while it is non-empty, editing the
        /// name rewrites AttachmentsPath.
        /// </summary>
        private string _defaultAttachmentPath;
        #endregion

        #region Constrctors
        public SchemaView(IEnumerable<Schema> schemas)
        {
            InitializeComponent();
            Title = App.Title;
            root.DataContext = this;
            // Only the names are kept, for the case-insensitive duplicate check in CheckParameter.
            Schemas = new List<string>(schemas.Select(s => s.Name).ToList());
            if (!string.IsNullOrEmpty(DbServerSettings.DefaultAttachmentPathSettings.DefaultAttachmentPath))
            {
                _defaultAttachmentPath = DbServerSettings.DefaultAttachmentPathSettings.DefaultAttachmentPath;
                AttachmentsPath = DbServerSettings.DefaultAttachmentPathSettings.DefaultAttachmentPath;
                _currentAttachmentPath = AttachmentsPath;
                // CanChangeAttachmentPath keeps its default of true unless a default folder is
                // configured, in which case the setting decides.
                CanChangeAttachmentPath = DbServerSettings.DefaultAttachmentPathSettings.AllowUserOverride;
            }
            Loaded += SchemaView_Loaded;
        }
        public SchemaView(IEnumerable<Schema> schemas, string attachmentPath) : this(schemas)
        {
            // Runs after the base constructor, so an explicit path replaces the default one.
            // _defaultAttachmentPath stays set, so a later name edit can still overwrite this
            // path.
            AttachmentsPath = attachmentPath;
            _currentAttachmentPath = attachmentPath;
        }
        #endregion

        #region Public Properties
        public string AttachmentsPath
        {
            get => (string)GetValue(AttachmentsPathProperty);
            set => SetValue(AttachmentsPathProperty, value);
        }
        public bool CanChangeAttachmentPath
        {
            get => (bool)GetValue(CanChangeAttachmentPathProperty);
            set => SetValue(CanChangeAttachmentPathProperty, value);
        }
        public string ProjectName
        {
            get => (string)GetValue(ProjectNameProperty);
            set => SetValue(ProjectNameProperty, value);
        }
        public List<string> Schemas
        {
            get => (List<string>)GetValue(SchemasProperty);
            set => SetValue(SchemasProperty, value);
        }
        public SchemaViewState State
        {
            get => (SchemaViewState)GetValue(StateProperty);
            set => SetValue(StateProperty, value);
        }
        private bool IsPathLongerThenAllowed(string path)
        {
            // The limit comes from application settings, and a path exactly as long as the limit
            // already counts as too long.
            return path.Length >= Properties.Settings.Default.MaxPathLengthForNotification;
        }
        #endregion

        #region Private Methods 
        private bool CheckParameter()
        {
            // Name checks run in every state except ChangeAttachmentsPath, and each failure shows
            // a message and stops at the first problem.
            if (State != SchemaViewState.ChangeAttachmentsPath)
            {
                //Project Name validation 
                if (ProjectName.StartsWith("db_", StringComparison.OrdinalIgnoreCase))
                {
                    MessageBox.Show(this, DbServerManager.DBServerManager_InvalidSchemaName, App.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return false;
                }

                // The pattern match only names the result. The found characters are appended after
                // a line break in the message.
                if (SqlNameParser.GetInvalidCharacters(ProjectName) is var invalidCharacters &&
                    invalidCharacters.Any())
                {
                    var message = DbServerManager.DbServerManager_ProjectImport_UnvalidCharactersInName +
                                  "\n" + invalidCharacters.ToString(" ");
                    MessageBox.Show(this, message, App.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return false;
                }

                // Both sides are lowercased, but only the entered name is trimmed: "Lib " matches
                // an existing "LIB", while an existing "Lib " is not matched.
                if(Schemas.Any(s => s.ToLower().Equals(ProjectName.ToLower().Trim(), StringComparison.Ordinal)))
                {
                    MessageBox.Show(this, DbServerManager.DbServerManager_ProjectImport_ExistProjectName, App.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return false;
                }
            }
            // Folder checks run in every state except ChangeSchema. Trimming writes back to the
            // bound property, so the editor shows the trimmed text.
            if (State != SchemaViewState.ChangeSchema)
            {
                if (!string.IsNullOrEmpty(AttachmentsPath))
                    AttachmentsPath = AttachmentsPath.Trim();
                //Attachments validations
                if (string.IsNullOrEmpty(AttachmentsPath))
                {
                    MessageBox.Show(this, DbServerManager.DbServerManager_ProjectImport_InputAttachmentsPath, App.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return false;
                }

                // Environment variables are expanded once; all later checks and the length message
                // use the expanded path.
                var path = Environment.ExpandEnvironmentVariables(AttachmentsPath);
                // Equality ignores case and leading or trailing backslashes, so "C:\Att\" and
                // "c:\att" count as unchanged, and no existence, empty-folder or drive checks run.
                if (State == SchemaViewState.ChangeAttachmentsPath && !string.IsNullOrEmpty(_currentAttachmentPath) && Environment.ExpandEnvironmentVariables(_currentAttachmentPath).Trim('\\').Equals(path.Trim('\\'), StringComparison.OrdinalIgnoreCase))
                    return true;

                DirectoryInfo directory;
                try
                {
                    // The DirectoryInfo constructor rejects malformed paths, and its exception
                    // text is shown as is.
                    directory = new DirectoryInfo(path);
                }
                catch (System.Exception exception)
                {
                    MessageBox.Show(this, exception.Message, App.Title, MessageBoxButton.OK, MessageBoxImage.Hand);
                    return false;
                }

                if (!directory.Exists)
                {
                    if (!string.IsNullOrEmpty(DbServerSettings.DefaultAttachmentPathSettings?.DefaultAttachmentPath))
                    {
                        var defaultDirectory = new DirectoryInfo(Environment.ExpandEnvironmentVariables(DbServerSettings.DefaultAttachmentPathSettings.DefaultAttachmentPath));
                        // A missing folder is created only when it lies in or below the configured
                        // default folder. Creation errors are only recorded at verbose level, and
                        // the existence recheck below reports the failure.
                        if (Path2.IsBelowOrInSameFolder(directory, defaultDirectory))
                        {
                            try
                            {
                                directory.Create();
                            }
                            catch (System.Exception ex)
                            {
                                Telemetry.TrackException(ex, SeverityLevel.Verbose);
                            }
                        }
                    }
                    // DirectoryInfo caches Exists, so Refresh is needed to see a folder that
                    // Create has just made.
                    directory.Refresh();
                    if (!directory.Exists)
                    {
                        MessageBox.Show(this, DbServerManager.DbServerManager_ProjectImport_PathNotExist, App.Title, MessageBoxButton.OK, MessageBoxImage.Hand);
                        return false;
                    }
                }

                if (State != SchemaViewState.ChangeAttachmentsPath)
                {
                    // Only outside ChangeAttachmentsPath must the folder be empty. Hidden entries
                    // are ignored, so a folder holding only hidden files passes.
                    if (directory.GetFileSystemInfos().Any(i => !i.Attributes.HasFlag(FileAttributes.Hidden)))
                    {
                        MessageBox.Show(this, DbServerManager.DbServerManager_AttachmentFolderMustBeEmpty, App.Title, MessageBoxButton.OK, MessageBoxImage.Hand);
                        return false;
                    }
                }

                try
                {
                    // Any exception from TryCreateFile is shown to the user and blocks
                    // confirmation.
                    Path2.TryCreateFile(directory, true);
                }
                catch (System.Exception exception)
                {
                    MessageBox.Show(this, exception.Message, App.Title, MessageBoxButton.OK, MessageBoxImage.Hand);
                    return false;
                }

                // The message receives the path length and 254 minus the length of the path joined
                // with "RecycleBin". For a 100-character path, that combined path is 111
                // characters, which gives 143. Answering Yes rejects the input, and No continues.
                if (IsPathLongerThenAllowed(path) && MessageBox.Show(this, StringUtility.FormatString(DbServerManager.DbServerManager_ToLongPath, path.Length, 254 - Path.Combine(path, "RecycleBin").Length), App.Title, MessageBoxButton.YesNo, MessageBoxImage.Asterisk) == MessageBoxResult.Yes)
                {
                    return false;
                }
                // This check runs after the length question, so an invalid path can still trigger
                // the length prompt first.
                if (!DrivePathValidator.IsValidDirectoryPath(path))
                {
                    MessageBox.Show(this, DbServerManager.DbServerManager_ProjectImport_NotValidAttachmentDirectoryPath, App.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return false;
                }

                //network drive validator
                var isNetwork = DrivePathValidator.IsNetWorkDrive(path);
                // A local path is allowed only if the user confirms the warning; No rejects it.
                if (!isNetwork)
                {
                    if (MessageBox.Show(this, DbServerManager.DbServerManager_ProjectImport_NotNetworkDrive, App.Title, MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.No)
                    {
                        return false;
                    }
                }

                //UNC validator
                if (!DrivePathValidator.IsUNCPath(path) & isNetwork)
                {
                    // Reached only for network paths that are not UNC; the user may still accept
                    // them.
                    if (MessageBox.Show(this, DbServerManager.DbServerManager_ProjectImport_NotUncPath, App.Title, MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.No)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        #endregion

        #region Event Handler
        private void Choose_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The picker starts on the desktop unless a configured default folder exists on disk.
            using (var dialog = new CommonOpenFileDialog { IsFolderPicker = true, InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop) }) //IsFolderPicker = false is for choosing file; IsFolderPicker = true is for choosing folder
            {
                if (!string.IsNullOrEmpty(DbServerSettings.DefaultAttachmentPathSettings?.DefaultAttachmentPath))
                    if (Directory.Exists(DbServerSettings.DefaultAttachmentPathSettings.DefaultAttachmentPath))
                        dialog.InitialDirectory = DbServerSettings.DefaultAttachmentPathSettings.DefaultAttachmentPath;
                // With IsFolderPicker set, FileName holds the chosen folder path.
                if (dialog.ShowDialog(this) == CommonFileDialogResult.Ok)
                    AttachmentsPath = dialog.FileName;
            }
        }
        private void Confirm_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // A State value not listed here leaves CanExecute at its default of false.
            switch (State)
            {
                case SchemaViewState.NewSchema:
                    e.CanExecute = !string.IsNullOrEmpty(ProjectName) && !string.IsNullOrEmpty(AttachmentsPath);
                    break;
                case SchemaViewState.ChangeSchema:
                    e.CanExecute = !string.IsNullOrEmpty(ProjectName);
                    break;
                case SchemaViewState.ChangeAttachmentsPath:
                    e.CanExecute = !string.IsNullOrEmpty(AttachmentsPath);
                    break;
            }
        }
        private void Confirm_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                if (!CheckParameter())
                    return;
                switch (State)
                {
                    case SchemaViewState.NewSchema:
                    case SchemaViewState.ChangeAttachmentsPath:
                        // A second trim after CheckParameter, which skips its own trimming in
                        // ChangeSchema only.
                        AttachmentsPath = AttachmentsPath.Trim();
                        break;
                }
                // Setting DialogResult closes a window shown with ShowDialog and hands the value
                // back to the caller.
                DialogResult = true;
            }
            catch(System.Exception ex)
            {
                Telemetry.TrackException(ex);
                // Unexpected errors are sent to telemetry and shown without an owner window, and
                // the dialog stays open.
                MessageBox.Show(ex.Message);
            }
        }
        private void Cancel_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            DialogResult = false;
        }
        /// <summary>
        /// With a default folder, every name edit without invalid path characters resets the path
        /// to the default folder plus the name, discarding manual path edits. An empty name yields
        /// the default folder itself.
        /// </summary>
        private void projectNameEditor_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Example: default folder "D:\Att" and name "Lib" give "D:\Att\Lib".
            if (!string.IsNullOrEmpty(_defaultAttachmentPath) && (ProjectName ?? string.Empty).IndexOfAny(Path.GetInvalidPathChars()) < 0)
                AttachmentsPath = Path.Combine(_defaultAttachmentPath, ProjectName);
        }
        private void SchemaView_Loaded(object sender, RoutedEventArgs e)
        {
            // Focus goes to the editor whose value the current State lets the user change.
            switch (State)
            {
                case SchemaViewState.NewSchema:
                case SchemaViewState.ChangeSchema:
                    projectNameEditor.Focus();
                    break;
                case SchemaViewState.ChangeAttachmentsPath:
                    projectPathEditor.Focus();
                    break;
                default:
                    break;
            }
        }
        #endregion
    }
}
