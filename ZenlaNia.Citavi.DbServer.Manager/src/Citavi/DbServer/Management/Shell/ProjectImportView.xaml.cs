/*
 * Runs a dialog that imports a desktop SQLite project file, and its attachment files, into a new
 * schema on a database server. The constructor records the existing schema names and the server,
 * and sets up the attachment path from the default settings. Choose_Executed fills in the project
 * file and the target folder. Confirm_Executed then runs CheckParameters, which shows a message
 * and returns false at the first failed check, and then runs RunImportProcessAsync on a worker
 * thread, which reports progress back to the bound CurrentState and CurrentPercentage properties.
 * _isRunningProcess and _cancellationTokenSource hold the state of a running import, which the
 * command handlers and Window_Closing read.
 */
using Microsoft.Data.SqlClient;
using Microsoft.WindowsAPICodePack.Dialogs;
using Microsoft.WindowsAPICodePack.Shell;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.DbServer.Management.Shell.Properties;
using ZenlaNia.Citavi.Persistence;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Controls;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    public partial class ProjectImportView : Window
    {
        #region Field

        /// <summary>
        /// Created fresh by Confirm_Executed for each import, then disposed and set back to null
        /// when it ends; Window_Closing cancels it only while it is non-null.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        #endregion Field

        #region Property

        /// <summary>
        /// Defaults to true. The constructor sets it from AllowUserOverride when a default
        /// attachment path is configured, and forces it to false when the database supports
        /// FileTable.
        /// </summary>
        public static readonly DependencyProperty CanChangeAttachmentPathProperty = DependencyProperty.Register(nameof(CanChangeAttachmentPath), typeof(bool), typeof(ProjectImportView), new PropertyMetadata(true));
        public         bool                       CanChangeAttachmentPath
        {
            get { return (bool) GetValue(CanChangeAttachmentPathProperty); }
            set { SetValue(CanChangeAttachmentPathProperty, value); }
        }

        /// <summary>
        /// Status text shown during the import. Progress_ProgressChanged writes it from each
        /// ProjectImportProcessState.
        /// </summary>
        public static readonly DependencyProperty CurrentStateProperty = DependencyProperty.Register(nameof(CurrentState), typeof(string), typeof(ProjectImportView), new PropertyMetadata(string.Empty));
        public         string                     CurrentState
        {
            get { return (string) GetValue(CurrentStateProperty); }
            set { SetValue(CurrentStateProperty, value); }
        }

        /// <summary>
        /// Runs from 0 to 100 during an import: fixed steps of 5, 10, 15, 20 and 50, then 50 plus
        /// half of the copy helper's own percentage.
        /// </summary>
        public static readonly DependencyProperty CurrentPercentageProperty = DependencyProperty.Register(nameof(CurrentPercentage), typeof(double), typeof(ProjectImportView), new PropertyMetadata(0d));
        public         double                     CurrentPercentage
        {
            get { return (double) GetValue(CurrentPercentageProperty); }
            set { SetValue(CurrentPercentageProperty, value); }
        }

        /// <summary>
        /// Set by Choose_Executed from the encryption state of the chosen file. When true,
        /// CheckParameters requires a user name and a password.
        /// </summary>
        public static readonly DependencyProperty IsProtectedProjectProperty = DependencyProperty.Register(nameof(IsProtectedProject), typeof(bool), typeof(ProjectImportView), new PropertyMetadata(false));
        public         bool                       IsProtectedProject
        {
            get { return (bool) GetValue(IsProtectedProjectProperty); }
            set { SetValue(IsProtectedProjectProperty, value); }
        }

        /// <summary>
        /// Written only at the end of Confirm_Executed. The dialog result is true on success and on
        /// failure alike, so this flag is what tells the two apart.
        /// </summary>
        public bool IsSucceded { get; set; }

        /// <summary>
        /// Target folder for the imported attachments. It may hold environment variables, which are
        /// expanded for the checks and the copy. The unexpanded text is what gets stored on the
        /// schema.
        /// </summary>
        public static readonly DependencyProperty ProjectAttachmentsPathProperty = DependencyProperty.Register(nameof(ProjectAttachmentsPath), typeof(string), typeof(ProjectImportView), new PropertyMetadata(string.Empty));
        public         string                     ProjectAttachmentsPath
        {
            get { return (string) GetValue(ProjectAttachmentsPathProperty); }
            set { SetValue(ProjectAttachmentsPathProperty, value); }
        }

        public static readonly DependencyProperty ProjectPathProperty = DependencyProperty.Register(nameof(ProjectPath), typeof(string), typeof(ProjectImportView), new PropertyMetadata(string.Empty));
        public         string                     ProjectPath
        {
            get { return (string) GetValue(ProjectPathProperty); }
            set { SetValue(ProjectPathProperty, value); }
        }

        public static readonly DependencyProperty ProjectSchemaNameProperty = DependencyProperty.Register(nameof(ProjectSchemaName), typeof(string), typeof(ProjectImportView), new PropertyMetadata(string.Empty));
        public         string                     ProjectSchemaName
        {
            get { return (string) GetValue(ProjectSchemaNameProperty); }
            set { SetValue(ProjectSchemaNameProperty, value); }
        }

        public static readonly DependencyProperty ProjectUserNameProperty = DependencyProperty.Register(nameof(ProjectUserName), typeof(string), typeof(ProjectImportView), new PropertyMetadata(string.Empty));
        public         string                     ProjectUserName
        {
            get { return (string) GetValue(ProjectUserNameProperty); }
            set { SetValue(ProjectUserNameProperty, value); }
        }

        /// <summary>
        /// Held as a plain string dependency property and passed unchanged to UnprotectAsync
        /// through ProjectImportParameters.
        /// </summary>
        public static readonly DependencyProperty ProjectUserPasswordProperty = DependencyProperty.Register(nameof(ProjectUserPassword), typeof(string), typeof(ProjectImportView), new PropertyMetadata(string.Empty));
        public         string                     ProjectUserPassword
        {
            get { return (string) GetValue(ProjectUserPasswordProperty); }
            set { SetValue(ProjectUserPasswordProperty, value); }
        }

        /// <summary>
        /// Collapsed when the database supports FileTable, hiding the attachment path input in that
        /// case.
        /// </summary>
        public static readonly DependencyProperty AttachmentsPathPropertyVisibilityProperty = DependencyProperty.Register(nameof(AttachmentsPathPropertyVisibility), typeof(Visibility), typeof(ProjectImportView), new PropertyMetadata(Visibility.Visible));
        public         Visibility                 AttachmentsPathPropertyVisibility
        {
            get { return (Visibility) GetValue(AttachmentsPathPropertyVisibilityProperty); }
            set { SetValue(AttachmentsPathPropertyVisibilityProperty, value); }
        }

        #endregion Property

        #region Constructor

        private IEnumerable<string> _expectedAttachmentsPathExtensions = new List<string>() { "ctv4", "ctt4", "ctv3", "ctt3", "ctv" };
        public ProjectImportView(Server server, IEnumerable<Schema> schemas)
        {
            InitializeComponent();

            // Only the names are kept. AnyParametersEmptyOrNotValidOrNotUnique compares them
            // against the entered schema name.
            _schemas = new List<string>(schemas.Select(s => s.Name).ToList());
            _server  = server;

            // Bindings in the XAML root resolve against this window's own dependency properties.
            root.DataContext = this;

            // _defaultAttachmentPath stays null unless a default is configured.
            // TextBox_TextChanged relies on that to decide whether to rewrite the attachment path.
            if (!string.IsNullOrEmpty(DbServerSettings.DefaultAttachmentPathSettings.DefaultAttachmentPath))
            {
                _defaultAttachmentPath     = DbServerSettings.DefaultAttachmentPathSettings.DefaultAttachmentPath;
                ProjectAttachmentsPath     = DbServerSettings.DefaultAttachmentPathSettings.DefaultAttachmentPath;
                CanChangeAttachmentPath = DbServerSettings.DefaultAttachmentPathSettings.AllowUserOverride;
            }

            // A FileTable-capable database disables editing even when the settings allow an
            // override. If editing was already turned off, it stays off.
            if(CanChangeAttachmentPath )
            {
                CanChangeAttachmentPath = !server.Database.Properties.SupportsFileTable;
            }

            AttachmentsPathPropertyVisibility = server.Database.Properties.SupportsFileTable ? Visibility.Collapsed : Visibility.Visible;
        }

        #endregion Constructor

        #region Method

        /// <summary>
        /// True while an import runs. It disables the Confirm and Choose commands, and
        /// Window_Closing uses it to ask before closing.
        /// </summary>
        private bool _isRunningProcess;
        private Server _server;
        private IEnumerable<string> _schemas;
        private string _defaultAttachmentPath;

        /// <summary>
        /// Validates the inputs in a fixed order: names, target folder (exists or can be created,
        /// differs from the source, is empty, is writable, path lengths), drive type, credentials,
        /// and finally relative paths inside the project. Each failure shows its own message and
        /// returns false. Yes/No prompts let the user stop or go on. Exceptions not caught here
        /// reach Confirm_Executed, which shows them.
        /// </summary>
        private async Task<bool> CheckParameters()
        {
            if (AnyParametersEmptyOrNotValidOrNotUnique())
            {
                return false;
            }

            // All later file-system checks use the expanded form, e.g. "%USERPROFILE%\Att" becomes
            // the real profile folder path.
            var expandedAttachmentsPath = Environment.ExpandEnvironmentVariables(ProjectAttachmentsPath);
            DirectoryInfo projectAttachmentsDirectory;
            try
            {
                // The DirectoryInfo constructor throws on malformed paths; that message is shown
                // and validation stops.
                projectAttachmentsDirectory = new DirectoryInfo(expandedAttachmentsPath);
            }
            catch(Exception exception)
            {
                MessageBox.Show(this, exception.Message, App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }

            if (!projectAttachmentsDirectory.Exists)
            {
                // A missing folder is created only when it lies in or below the configured default
                // attachment folder. Anywhere else the user must create it first.
                if (!string.IsNullOrEmpty(DbServerSettings.DefaultAttachmentPathSettings?.DefaultAttachmentPath))
                {
                    var userDefinedAttachmentDirectory = new DirectoryInfo(Environment.ExpandEnvironmentVariables(DbServerSettings.DefaultAttachmentPathSettings.DefaultAttachmentPath));
                    if (Path2.IsBelowOrInSameFolder(projectAttachmentsDirectory, userDefinedAttachmentDirectory))
                    {
                        try
                        {
                            projectAttachmentsDirectory.Create();
                        }
                        catch(Exception e)
                        {
                            // A failed create is only tracked. The Refresh and Exists check below
                            // then reports the folder as missing.
                            Telemetry.TrackException(e);
                        }
                    }
                }

                // DirectoryInfo caches Exists, so without Refresh a folder just created would
                // still read as missing.
                projectAttachmentsDirectory.Refresh();

                if(!projectAttachmentsDirectory.Exists)
                {
                    MessageBox.Show(this, DbServerManager.DbServerManager_ProjectImport_PathNotExist, App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                    return false;
                }
            }

            string sourceProjectAttachmentFolder           = null;
            string sourceProjectCoversFolder               = null;
            bool   isLegacyVersion                         = false;
            // Picks where the source attachments live. ".ctv" sets no source folder, which skips
            // the same-folder and path-length checks. The 3 and 4 formats use fixed sibling
            // folders. Any other extension is opened as SQLite to read its stored attachments
            // setting.
            string extension                               = Path.GetExtension(ProjectPath).ToLowerInvariant().Trim('.');
            if (extension != "ctv")
            {
                if (extension == "ctv3" || extension == "ctt3" || extension == "ctv4" || extension == "ctt4")
                {
                    // For example, C:\P\proj.ctv4 gives C:\P\CitaviFiles and C:\P\CitaviCovers.
                    sourceProjectAttachmentFolder = Path.Combine(new FileInfo(ProjectPath).DirectoryName, "CitaviFiles");
                    sourceProjectCoversFolder     = Path.Combine(new FileInfo(ProjectPath).DirectoryName, "CitaviCovers");
                    isLegacyVersion               = true;
                }
                else
                {
                    // Reads the AttachmentsFolderPath value from the project's own ProjectSettings
                    // store. If it is empty, the fallback below is used: for C:\P\proj.ctv6 that
                    // is C:\P\Citavi Attachments.
                    string attachmentsPath =  await new SQLiteSettingsStore(ProjectPath, "ProjectSettings").ReadAsync(new CitaviSettingsProperty("AttachmentsFolderPath", "ProjectSettings", 1), CancellationToken.None);
                    sourceProjectAttachmentFolder = attachmentsPath;
                    if (string.IsNullOrEmpty(sourceProjectAttachmentFolder))
                    {
                        sourceProjectAttachmentFolder = Path.Combine(new FileInfo(ProjectPath).DirectoryName, "Citavi Attachments");
                    }
                }
            }

            // Trailing or leading backslashes and letter case are ignored, so "D:\A\" and "d:\a"
            // count as the same folder and the import is refused.
            if (!string.IsNullOrEmpty(sourceProjectAttachmentFolder) && expandedAttachmentsPath.Trim('\\').Equals(sourceProjectAttachmentFolder.Trim('\\'), StringComparison.OrdinalIgnoreCase))
            {
                MessageBox.Show(this, DbServerManager.DbServerManager_ProjectImport_SameTargetDirectoryForAttachments, App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }

            // Any file or subfolder in the target stops the import.
            if (projectAttachmentsDirectory.GetFileSystemInfos().Any())
            {
                MessageBox.Show(this, DbServerManager.DbServerManager_AttachmentFolderMustBeEmpty, App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }

            try
            {
                // Any exception from this call aborts validation and shows its message.
                Path2.TryCreateFile(projectAttachmentsDirectory, true);
            }
            catch(Exception exception)
            {
                MessageBox.Show(this, exception.Message, App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }

            // Above the configured threshold the user is warned. The second number in the message
            // is 255 minus the length of the RecycleBin subpath, minus 1: a 200-character path
            // gives 255 - 211 - 1 = 43. Answering Yes stops; No goes on.
            if (IsPathLongerThenAllowed(expandedAttachmentsPath) && MessageBox.Show(this, StringUtility.FormatString(DbServerManager.DbServerManager_ToLongPath, new object[] { expandedAttachmentsPath.Length, 255 - Path.Combine(expandedAttachmentsPath, "RecycleBin").Length - 1 }), App.Title, MessageBoxButton.YesNo, MessageBoxImage.Asterisk) == MessageBoxResult.Yes)
            {
                return false;
            }

            if (!string.IsNullOrEmpty(sourceProjectAttachmentFolder) && Directory.Exists(sourceProjectAttachmentFolder))
            {
                // Each source file's path is rewritten by replacing the source folder text with
                // the target path. Any result over 255 characters blocks the import.
                var tryProjectPaths = Directory.GetFiles(sourceProjectAttachmentFolder, "*", SearchOption.AllDirectories);
                var tooLongNewPaths = tryProjectPaths.Select(filePath => new { filePath, newFilePath = filePath.Replace(sourceProjectAttachmentFolder, expandedAttachmentsPath) }).Where(a => a.newFilePath.Length > 255).Select(a => a.newFilePath);
                if (tooLongNewPaths.Any())
                {
                    MessageBox.Show(this, DbServerManager.DbServerManager_ProjectImport_FoundTitleWithToLongNamesAfterImport, App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                    return false;
                }

                // Legacy projects also have their covers folder checked the same way.
                if (isLegacyVersion && Directory.Exists(sourceProjectCoversFolder))
                {
                    tryProjectPaths = Directory.GetFiles(sourceProjectCoversFolder, "*", SearchOption.AllDirectories);
                    tooLongNewPaths = tryProjectPaths.Select(filePath => new { filePath, newFilePath = filePath.Replace(sourceProjectAttachmentFolder, expandedAttachmentsPath) }).Where(a => a.newFilePath.Length > 255).Select(a => a.newFilePath);
                    if (tooLongNewPaths.Any())
                    {
                        MessageBox.Show(this, DbServerManager.DbServerManager_ProjectImport_FoundTitleWithToLongNamesAfterImport, App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                        return false;
                    }
                }
            }

            // Checks run from hard to soft: an invalid path stops the import at once, while a
            // local drive or a mapped drive without a UNC path only asks for confirmation.
            if (!DrivePathValidator.IsValidDirectoryPath(expandedAttachmentsPath))
            {
                MessageBox.Show(this, DbServerManager.DbServerManager_ProjectImport_NotValidAttachmentDirectoryPath, App.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }

            var isNetWorkDrive = DrivePathValidator.IsNetWorkDrive(expandedAttachmentsPath);
            // No stops the import; Yes accepts a target that is not on a network drive.
            if (!isNetWorkDrive && MessageBox.Show(this, DbServerManager.DbServerManager_ProjectImport_NotNetworkDrive, App.Title, MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.No)
            {
                return false;
            }

            // Asked only for network drives. Both sides of & are always evaluated, but the prompt
            // still appears only when isNetWorkDrive is true.
            if (!DrivePathValidator.IsUNCPath(expandedAttachmentsPath) & isNetWorkDrive && MessageBox.Show(this, DbServerManager.DbServerManager_ProjectImport_NotUncPath, App.Title, MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.No)
            {
                return false;
            }

            if (IsProtectedProject)
            {
                // Both values are required. Whether they are correct only shows up later, in
                // UnprotectAsync during the import.
                if (string.IsNullOrEmpty(ProjectUserName) || string.IsNullOrEmpty(ProjectUserPassword))
                {
                    MessageBox.Show(this, DbServerManager.DbServerManager_ProjectImport_InputCredentialsForProtectedProject, App.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                    return false;
                }
            }

            // The desktop engine needs a settings directory. A random temp folder serves that here
            // and is removed in the finally block on every exit, including the early return below.
            var tempSettingsDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            try
            {
                var desktopEngineConfiguration = new CitaviDesktopEngineConfiguration(CitaviEngineType.DbServerManager, tempSettingsDirectory.FullName);
                using (var citaviEngine = await CitaviEngine.CreateDesktopEngineAsync(desktopEngineConfiguration, CancellationToken.None))
                {
                    var desktopProjectConfiguration = await DesktopProjectConfiguration.OpenAsync(citaviEngine, ProjectType.DesktopSQLite, ProjectPath);

                    // OK continues despite relative paths in the project; Cancel stops the import.
                    if (await desktopProjectConfiguration.SQLiteProjectInfo.HasRelativePaths() && MessageBox.Show(this, DbServerManager.DbServerManager_ProjectHasRelativePathes, App.Title, MessageBoxButton.OKCancel, MessageBoxImage.Warning) == MessageBoxResult.Cancel)
                    {
                        return false;
                    }
                }
            }
            finally
            {
                if (tempSettingsDirectory.Exists)
                {
                    tempSettingsDirectory.Delete(true);
                }
            }

            return true;
        }

        /// <summary>
        /// Returns true, after showing a warning, at the first problem: empty name, invalid SQL
        /// name characters, a name that already exists, or an empty attachment path. It also trims
        /// ProjectAttachmentsPath in place, which updates the bound text box.
        /// </summary>
        private bool AnyParametersEmptyOrNotValidOrNotUnique()
        {
            if (string.IsNullOrEmpty(ProjectSchemaName))
            {
                MessageBox.Show(this, DbServerManager.DbServerManager_ProjectImport_InputProjectName, App.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                return true;
            }

            // The characters found are listed in the message, separated by spaces.
            var invalidCharacters = SqlNameParser.GetInvalidCharacters(ProjectSchemaName);
            if (invalidCharacters.Any())
            {
                var message = DbServerManager.DbServerManager_ProjectImport_UnvalidCharactersInName + "\n" + CollectionUtility.ToString(invalidCharacters, " ");
                MessageBox.Show(this, message, App.Title, MessageBoxButton.OK, MessageBoxImage.Warning);

                return true;
            }

            // The entered name is lowercased and trimmed; the existing names are only lowercased.
            // So "Proj " matches an existing "proj".
            if (_schemas.Any(s => s.ToLower().Equals(ProjectSchemaName.ToLower().Trim(), StringComparison.Ordinal)))
            {
                MessageBox.Show(this, DbServerManager.DbServerManager_ProjectImport_ExistProjectName, App.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                return true;
            }

            // Trimming first means a path of only spaces counts as empty in the next check.
            if (!string.IsNullOrEmpty(ProjectAttachmentsPath))
            {
                ProjectAttachmentsPath = ProjectAttachmentsPath.Trim();
            }

            if (string.IsNullOrEmpty(ProjectAttachmentsPath))
            {
                MessageBox.Show(this, DbServerManager.DbServerManager_ProjectImport_InputAttachmentsPath, App.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                return true;
            }

            return false;
        }

        private bool IsPathLongerThenAllowed(string path)
        {
            // The threshold comes from application settings, and a path exactly that long already
            // triggers the warning.
            return path.Length >= Properties.Settings.Default.MaxPathLengthForNotification;
        }

        /// <summary>
        /// ".ctv" files count as unprotected without being opened. Other files are opened as SQLite
        /// and reported as protected when the connection is encrypted. Open failures propagate to
        /// Choose_Executed.
        /// </summary>
        private async Task<bool> ProjectProtected(string path)
        {
            if (Path.GetExtension(path).Equals(".ctv", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            using (var connection = await GarretraSQLiteConnection.CreateAndOpenAsync(SQLiteCSBuilder.Build(path)))
            {
                return connection.IsEncrypted;
            }
        }

        /// <summary>
        /// Wraps the whole import in a TaskCompletionSource so the caller can await work that runs
        /// on the thread pool. The task completes with null on success, or faults with the first
        /// exception. Temporary folders and any unprotected copy are removed in finally on both
        /// paths.
        /// </summary>
        private Task<object> RunImportProcessAsync(ProjectImportParameters parameters, IProgress<ProjectImportProcessState> progress, CancellationToken cancellationToken)
        {
            var tsc = new TaskCompletionSource<object>();

            Task.Run(async () =>
                     {
                         // Declared outside try so the finally block can clean up whatever was
                         // created before a failure.
                         DirectoryInfo tempSettingsDirectory    = null;
                         DirectoryInfo tempDirectory            = null;
                         DirectoryInfo tempAttachmentsFolder    = null;
                         FileInfo      tempUnprotectedProjectFile = null;
                         try
                         {
                             // Three locations: engine settings, a working folder for the project
                             // copy, and a "Citavi Attachments" folder inside it that the copy
                             // helper reads attachments from.
                             tempSettingsDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
                             tempDirectory         = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
                             tempAttachmentsFolder = Directory.CreateDirectory(Path.Combine(tempDirectory.FullName, "Citavi Attachments"));

                             progress.ReportSafe(new ProjectImportProcessState(5, DbServerManager.DbServerManager_ProjectImport_LoadProject));

                             var desktopEngineConfiguration = new CitaviDesktopEngineConfiguration(CitaviEngineType.DbServerManager, tempSettingsDirectory.FullName);
                             using (var citaviEngine = await CitaviEngine.CreateDesktopEngineAsync(desktopEngineConfiguration, cancellationToken))
                             {
                                 var desktopProjectConfiguration = await DesktopProjectConfiguration.OpenAsync(citaviEngine, ProjectType.DesktopSQLite, parameters.ProjectPath);
                                 var tempProjectPath             = Path.Combine(tempDirectory.FullName, Path.GetFileName(parameters.ProjectPath));

                                 progress.ReportSafe(new ProjectImportProcessState(10, DbServerManager.DbServerManager_ProjectImport_CheckProject));

                                 if (desktopProjectConfiguration.SQLiteProjectInfo.Success == false)
                                 {
                                     throw new Exception(DbServerManager.DbServerManager_OpenImportProjectFailed);
                                 }

                                 // An unknown version (null) is treated as newer and rejected. An
                                 // unknown protection state (null) below is treated as
                                 // unprotected.
                                 if (desktopProjectConfiguration.SQLiteProjectInfo.IsNewerThanSupportedVersion ?? true)
                                 {
                                     throw new Exception(Strings.ProjectIsFromNewerVersion);
                                 }

                                 if (desktopProjectConfiguration.SQLiteProjectInfo.IsProtected ?? false)
                                 {
                                     progress.ReportSafe(new ProjectImportProcessState(15, DbServerManager.DbServerManager_ProjectImport_UnprotectProject));

                                     // The decrypted copy gets a random name in the source
                                     // project's own folder. It is recorded in
                                     // tempUnprotectedProjectFile so finally deletes it. The
                                     // configuration is reopened on that copy so the later steps
                                     // read the unprotected data.
                                     var unprotectedProjectFile = Path.Combine(Path.GetDirectoryName(parameters.ProjectPath), Path.GetRandomFileName());
                                     File.Copy(parameters.ProjectPath, unprotectedProjectFile);
                                     await desktopProjectConfiguration.SQLiteProjectInfo.UnprotectAsync(unprotectedProjectFile, parameters.ProjectUserName, parameters.ProjectUserPassword);
                                     desktopProjectConfiguration = await DesktopProjectConfiguration.OpenAsync(citaviEngine, ProjectType.DesktopSQLite, unprotectedProjectFile);
                                     tempUnprotectedProjectFile  = new FileInfo(unprotectedProjectFile);
                                 }

                                 progress.ReportSafe(new ProjectImportProcessState(20, DbServerManager.DbServerManager_ProjectImport_ConvertProject));

                                 // Any of the three format conversions writes the converted
                                 // project straight to tempProjectPath. Otherwise the file is
                                 // copied there after an optional in-place update below.
                                 if ((desktopProjectConfiguration.SQLiteProjectInfo.NeedsConversionFromC3ToC5 ?? false) ||
                                     (desktopProjectConfiguration.SQLiteProjectInfo.NeedsConversionFromC4ToC5 ?? false) ||
                                     (desktopProjectConfiguration.SQLiteProjectInfo.NeedsConversionFromC5ToC6 ?? false))
                                 {
                                     await desktopProjectConfiguration.SQLiteProjectInfo.ConvertToCurrentVersionAsync(citaviEngine, tempProjectPath, null, CancellationToken.None);
                                 }
                                 else
                                 {
                                     if (desktopProjectConfiguration.SQLiteProjectInfo.NeedsConversionToCurrentC6Version ?? false)
                                     {
                                         // Converts in place without a target path, and the file
                                         // is then copied from the unprotected copy when one
                                         // exists, otherwise from parameters.ProjectPath.
                                         await desktopProjectConfiguration.SQLiteProjectInfo.ConvertToCurrentVersionAsync(citaviEngine, null, null, CancellationToken.None);
                                     }

                                     // Overwrite is allowed because tempProjectPath lies inside
                                     // the fresh random working folder.
                                     File.Copy(tempUnprotectedProjectFile?.FullName ?? parameters.ProjectPath, tempProjectPath,true);
                                     // The attachment setting is read from the original project
                                     // path, not from the unprotected copy, with the same "Citavi
                                     // Attachments" fallback as in CheckParameters.
                                     var attachmentFolderPath = await new SQLiteSettingsStore(parameters.ProjectPath, "ProjectSettings").ReadAsync(new CitaviSettingsProperty("AttachmentsFolderPath", "ProjectSettings", 1), CancellationToken.None);
                                     if (string.IsNullOrEmpty(attachmentFolderPath))
                                     {
                                         attachmentFolderPath = Path.Combine(new FileInfo(parameters.ProjectPath).DirectoryName, "Citavi Attachments");
                                     }

                                     if (!string.IsNullOrEmpty(attachmentFolderPath) && Directory.Exists(attachmentFolderPath))
                                     {
                                         DirectoryInfo attachmentsToImport = new DirectoryInfo(attachmentFolderPath);
                                         attachmentsToImport.CopyTo(tempAttachmentsFolder);
                                     }
                                 }

                                 progress.ReportSafe(new ProjectImportProcessState(50, DbServerManager.DbServerManager_ProjectImport_StartImport));

                                 // The connection string is bound to the new schema name, and its
                                 // password is written in encrypted form for the copy helper.
                                 var builder        = new CitaviSqlConnectionStringBuilder(parameters.ConnectionString, parameters.ProjectSchemaName);
                                 var connectionString =  builder.ToString(true, PasswordHandling.Encrypt);
                                 var attachmentPath = Environment.ExpandEnvironmentVariables(parameters.AttachmentPath);

                                 // The helper reads the temp project and the temp attachments and
                                 // writes to the server and to the expanded target attachment
                                 // folder.
                                 var converter = new SqliteToSqlServerCopyHelper(tempProjectPath, connectionString, tempAttachmentsFolder.FullName, attachmentPath)
                                 {
                                     SyntaxVersion = parameters.SyntaxVersion,
                                     UserName      = parameters.UserName,
                                     OwnerName     = parameters.OwnerName
                                 };

                                 // Maps the helper's 0–100 onto the remaining half of the bar. For
                                 // example, 40 becomes 50 + 20 = 70.
                                 var p = new Progress<PercentageAndTextProgressInfo>(info => progress.ReportSafe(new ProjectImportProcessState(50 + (info.Percentage / 2), info.Text)));

                                 await converter.RunAsync(p, cancellationToken);

                                 // Copied files may be read-only, and a recursive Delete fails on
                                 // read-only files, so all attributes are reset first.
                                 foreach (var file in tempAttachmentsFolder.GetFileSystemInfos("*.*", SearchOption.AllDirectories).OfType<FileInfo>())
                                 {
                                     file.Attributes = FileAttributes.Normal;
                                 }

                                 tempAttachmentsFolder.Delete(true);

                                 foreach (var file in tempDirectory.GetFileSystemInfos("*.*", SearchOption.AllDirectories).OfType<FileInfo>())
                                 {
                                     file.Attributes = FileAttributes.Normal;
                                 }

                                 tempDirectory.Delete(true);

                                 if (parameters.Server != null)
                                 {
                                     // Stores the unexpanded attachment path, as typed, for the
                                     // new schema. This is skipped when no server is set.
                                     await  parameters.Server.AddAtachmentsPathToSchemaAsync(parameters.ProjectSchemaName, parameters.AttachmentPath, cancellationToken);
                                 }

                                 progress.ReportSafe(new ProjectImportProcessState(100, DbServerManager.DbServerManager_ProjectImport_EndImport));
                                 // Set inside the using block, so the result is signalled before
                                 // the engine is disposed and before the finally cleanup runs.
                                 tsc.SetResult(null);
                             }
                         }
                         catch(Exception ex)
                         {
                             tsc.SetException(ex);
                         }
                         finally
                         {
                             if (tempSettingsDirectory?.Exists ?? false)
                             {
                                 tempSettingsDirectory.Delete(true);
                             }

                             if (tempDirectory?.Exists ?? false)
                             {
                                 tempDirectory.Delete(true);
                             }

                             if (tempAttachmentsFolder?.Exists ?? false)
                             {
                                 tempAttachmentsFolder.Delete(true);
                             }

                             if (tempUnprotectedProjectFile?.Exists ?? false)
                             {
                                 tempUnprotectedProjectFile?.Delete();
                             }
                             
                         }
                     });

            return tsc.Task;
        }

        #endregion Method

        #region Event

        #region CanExecute

        /// <summary>
        /// Confirm stays disabled until a project file is chosen, and while an import runs.
        /// </summary>
        private void Confirm_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = !string.IsNullOrEmpty(ProjectPath) && !_isRunningProcess;
        }

        #endregion CanExecute

        #region Executed

        /// <summary>
        /// Validates, runs the import, then refreshes the server model and, for users without owner
        /// or security-admin roles, grants them the Public role on the new schema. Errors in either
        /// phase are shown. Validation errors leave the dialog open; import errors close it with
        /// IsSucceded false.
        /// </summary>
        private async void Confirm_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                if (!await CheckParameters())
                {
                    return;
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, exception.Message, App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // From here until the reset below, the Confirm and Choose commands are disabled and
            // closing the window asks for confirmation.
            _cancellationTokenSource = new CancellationTokenSource();
            _isRunningProcess        = true;

            // Created on the UI thread, so Progress<T> posts each report back there, and
            // Progress_ProgressChanged can set dependency properties safely.
            var progress = new Progress<ProjectImportProcessState>(Progress_ProgressChanged);
            try
            {
                var projectImportParameters = new ProjectImportParameters()
                                              {
                                                  ConnectionString   = _server.Database.ConnectionString,
                                                  ProjectPath        = ProjectPath,
                                                  AttachmentPath     = ProjectAttachmentsPath,
                                                  ProjectUserName    = ProjectUserName,
                                                  ProjectUserPassword= ProjectUserPassword,
                                                  ProjectSchemaName  = ProjectSchemaName.Trim(),
                                                  SyntaxVersion      = _server.ConvertToSyntaxVersion(),
                                                  Server             = _server,
                                                  UserName           = _server.CurrentUser.GetUserNameForDatabaseRight(DatabaseRight.CopyProject),
                                                  OwnerName          = _server.CurrentUser.GetOwnerNameForDatabaseRight(DatabaseRight.CopyProject),
                                                  
                                              };

                // Runs on a worker thread, while this handler resumes on the UI thread once it
                // completes.
                await RunImportProcessAsync(projectImportParameters, progress, _cancellationTokenSource.Token);

                // Drops the cached schema list for this database before UpdateAsync, so the
                // refreshed model can contain the new schema.
                SqlServerExtensions._databaseSchemas.Remove(_server.Database.Name);
                await _server.UpdateAsync(CancellationToken.None);
                // The lookup ignores case and uses the trimmed name, matching how the schema was
                // created.
                var schema = _server.Database.Schemas.FirstOrDefault(sc => sc.Name.Equals(ProjectSchemaName.Trim(), StringComparison.OrdinalIgnoreCase));
                var user   = _server.CurrentUser;
                if (schema != null && user != null && !user.DatabaseRoles.HasFlag(DatabaseRole.DatabaseOwner) && !user.ServerRoles.HasFlag(ServerRole.SecurityAdmin))
                {
                    await _server.ChangeUserSchemaPermissionAsync(schema, user, SchemaRole.Public);
                }
                IsSucceded = true;
            }
            catch (Exception exception)
            {
                Telemetry.TrackException(exception, severityLevel:SeverityLevel.Error);
                MessageBox.Show(this, exception.Message, App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                IsSucceded = false;
            }

            progress = null;
            _cancellationTokenSource.Dispose();
            _cancellationTokenSource = null;
            _isRunningProcess        = false;

            try
            {
                // DialogResult is set even after a failed import. WPF throws when setting it after
                // the window has closed, for example after a confirmed close during the import,
                // and the empty catch absorbs that.
                DialogResult = true;
            }
            catch { }
        }

        private void Cancel_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Closing this way still raises Window_Closing, which asks first while an import is
            // running.
            DialogResult = false;
        }

        /// <summary>
        /// The command parameter selects the mode: "project" (any case) opens a file picker for
        /// project files; any other value opens a folder picker for the attachment target. A null
        /// parameter throws and ends in the general error message.
        /// </summary>
        private async void Choose_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                var applicationName = e.Parameter.ToString();

                using (var commonFileDialog = new CommonOpenFileDialog())
                {
                    if (applicationName.Equals("project", StringComparison.OrdinalIgnoreCase))
                    {
                        commonFileDialog.IsFolderPicker  = false;
                        commonFileDialog.Multiselect     = false;
                        commonFileDialog.EnsureFileExists = true;

                        commonFileDialog.Filters.Add(new CommonFileDialogFilter("Citavi Projects", "*.ctv6,*.ctv5,*.ctv4,*.ctt4,*.ctv3,*.ctt3"));

                        commonFileDialog.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);

                        if (commonFileDialog.ShowDialog(this) == CommonFileDialogResult.Ok)
                        {
                            // The encryption check runs before ProjectPath is set, so a file that
                            // fails to open leaves the previous path unchanged.
                            IsProtectedProject = await ProjectProtected(commonFileDialog.FileName);
                            ProjectPath        = commonFileDialog.FileName;
                        }
                    }
                    else
                    {
                        commonFileDialog.IsFolderPicker = true;
                        commonFileDialog.Multiselect    = false;
                        commonFileDialog.EnsureFileExists = false;
                        commonFileDialog.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);

                        if (commonFileDialog.ShowDialog(this) == CommonFileDialogResult.Ok)
                        {
                            ProjectAttachmentsPath = commonFileDialog.FileName;
                        }
                    }
                }
            }
            catch (SQLiteException ex) when (ex.ErrorCode == 26)
            {
                MessageBox.Show(this, Strings.CannotOpenCitaviProjectFile, App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, string.Format(Strings.CopyProjectUnknownError, ex.Message), App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// With a default attachment path set, every edit to the name without invalid path
        /// characters replaces the attachment path with a subfolder named after the project,
        /// discarding manual edits.
        /// </summary>
        private void TextBox_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if(!string.IsNullOrEmpty(_defaultAttachmentPath) && (ProjectSchemaName ?? string.Empty).IndexOfAny(Path.GetInvalidPathChars()) < 0)
            {
                // For example, default "D:\Att" and name "Proj" give "D:\Att\Proj".
                ProjectAttachmentsPath = Path.Combine(_defaultAttachmentPath, ProjectSchemaName);
            }
        }

        #endregion Executed

        #region ProgressChanged

        /// <summary>
        /// Runs on the UI thread through the Progress&lt;T&gt; created in Confirm_Executed.
        /// </summary>
        private void Progress_ProgressChanged(ProjectImportProcessState pips)
        {
            CurrentState      = pips.State;
            CurrentPercentage = pips.Percentage;
        }

        #endregion ProgressChanged

        #region Closing

        /// <summary>
        /// While an import runs, No keeps the window open. Yes lets it close and cancels the token,
        /// which stops the steps that observe it. The pending Confirm_Executed still finishes
        /// afterwards.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (_isRunningProcess)
            {
                e.Cancel = MessageBox.Show(this, DbServerManager.DbServerManager_CancelProcess, App.Title, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No;
                if (!e.Cancel && _cancellationTokenSource != null)
                {
                    _cancellationTokenSource.Cancel();
                }
            }
        }

        #endregion Closing

        #region Choose_CanExecute

        /// <summary>
        /// Both pickers are locked while an import runs, so the inputs cannot change underneath it.
        /// </summary>
        private void Choose_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = !_isRunningProcess;
        }

        #endregion Choose_CanExecute


        #endregion Event
    }
}
