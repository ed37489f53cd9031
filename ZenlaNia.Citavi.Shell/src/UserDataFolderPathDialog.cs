/*
 * Shows a fixed-size dialog in which the user chooses the folder for user data, either because a
 * problem state was detected or because the dialog was opened by hand with the Shift key. OnLoad
 * picks the icon, the explanation and the preset path, depending on which constructor was used.
 * The browse button opens a folder picker and passes the choice to ValidateUserDataFolder. That
 * method may ask questions, rewrite the path and return OK, Retry or Cancel. On Retry the picker
 * opens again. Only an accepted choice sets the flag that UpdateGui uses to enable OK, and callers
 * read the result through UserDataFolderPath.
 */
using Microsoft.WindowsAPICodePack.Dialogs;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace ZenlaNia.Citavi.Shell
{
    public class UserDataFolderPathDialog : FormBase
    {
        #region Fields

        /// <summary>
        /// Becomes true only when browseButton_Click gets OK from validation. UpdateGui keeps
        /// okButton disabled until then, so a preset path alone cannot be confirmed with OK.
        /// </summary>
        private bool _folderPathChanged;
        /// <summary>
        /// Set only by the bool constructor. When true, OnLoad shows the informational icon and the
        /// manual-call text, and it sets no path.
        /// </summary>
        private bool _shiftKeyDown;
        private string _userDataFolderPath;
        /// <summary>
        /// Read only in OnLoad when _shiftKeyDown is false, to choose the description text and the
        /// preset path.
        /// </summary>
        private UserDataFolderState _userDataFolderState;
        private ZenlaNia.Controls.Button okButton;
        private ZenlaNia.Controls.Button cancelledButton;
        private PictureBox iconPictureBox;
        private TextEditor folderPathEditor;
        private TextEditor descriptionEditor;
        private ZenlaNia.Controls.Label folderPathSelectionLabel;
        private ZenlaNia.Controls.Button browseButton;

        #endregion

        #region Methods

        /// <summary>
        /// The icon and texts are assigned before base.OnLoad, so they are already in place when
        /// the base load handling runs.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (_shiftKeyDown)
            {
                iconPictureBox.Image = ZenlaNia.Citavi.Shell.Properties.Resources.Information32;
                descriptionEditor.Text = Strings.UserDataFolderSelection_ManualCall;
            }
            else
            {
                iconPictureBox.Image = ZenlaNia.Citavi.Shell.Properties.Resources.Exclamation32;

                switch (_userDataFolderState)
                {
                    case UserDataFolderState.CannotCreateDefaultFolder:
                        descriptionEditor.Text = Enums.UserDataFolderState_CannotCreateDefaultFolder;
                        // The default folder could not be created, so the user's Personal
                        // (Documents) folder is offered as the starting path instead of the failed
                        // one.
                        folderPathEditor.Text = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                        break;

                    case UserDataFolderState.ExistsButCannotWrite:
                        descriptionEditor.Text = Enums.UserDataFolderState_ExistsButCannotWrite;
                        folderPathEditor.Text = _userDataFolderPath;
                        break;

                    case UserDataFolderState.UserDataFolderForInstallationNotFound:
                        descriptionEditor.Text = Enums.UserDataFolderState_InstallationSpecificUserDataFolderDoesNotExist;
                        folderPathEditor.Text = _userDataFolderPath;
                        break;

                    case UserDataFolderState.IllegalUncPath:
                        descriptionEditor.Text = Strings.UserDataFolderSelection_InvalidUncDrive;
                        folderPathEditor.Text = _userDataFolderPath;
                        break;

                    // For these two states no path is written into the editor, so
                    // UserDataFolderPath only has a value after a successful browse.
                    case UserDataFolderState.UnknownInstallation:
                        descriptionEditor.Text = Enums.UserDataFolderState_UnknownInstallation;
                        break;

                    case UserDataFolderState.UnknownState:
                        descriptionEditor.Text = Enums.UserDataFolderState_UnknownState;
                        break;
                }
            }

            base.OnLoad(e);
        }

        public UserDataFolderPathDialog(UserDataFolderState userDataFolderState, string userDataFolderPath)
        {
            _userDataFolderState = userDataFolderState;
            _userDataFolderPath  = userDataFolderPath;

            InitializeComponent();
        }

        public UserDataFolderPathDialog(bool shiftKeyDown)
        {
            _shiftKeyDown = shiftKeyDown;

            InitializeComponent();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Reads the editor directly. Because the editor is read-only, its text comes only from
        /// OnLoad or from a validated browse.
        /// </summary>
        public string UserDataFolderPath => folderPathEditor.Text;

        #endregion

        #region Protected Methods

        protected override void ChangeColorScheme(ZenlaNia.Drawing.ColorScheme colorScheme)
        {
            // The path editor is read-only, so it takes the read-only color of the current scheme.
            folderPathEditor.BackColor = colorScheme.ReadOnly;

            base.ChangeColorScheme(colorScheme);
        }

        public override void Localize()
        {
            LocalizationSupport.LocalizeControls(this, folderPathSelectionLabel, browseButton, okButton, cancelledButton);

            base.Localize();
        }

        protected override void UpdateGui()
        {
            try
            {
                // An exception here is only reported to telemetry, so base.UpdateGui still runs.
                okButton.Enabled = _folderPathChanged;
            }
            catch (Exception exception)
            {
                Telemetry.TrackException(exception);
            }

            base.UpdateGui();
        }

        #endregion Protected Methods

        #region Internal Methods

        /// <summary>
        /// Checks run in a fixed order: existence, device-style path, parent user data folder,
        /// writability, root directory, non-empty folder. Cancel means abandon, Retry means pick
        /// again, and OK means accept the path. The path is passed by reference because it may be
        /// replaced by a parent folder or by a new subfolder path.
        /// </summary>
        internal static DialogResult ValidateUserDataFolder(ref string folderPath, Form dialogOwner)
        {
            // For a missing folder, OK on the warning becomes Retry, so the caller shows the
            // picker again instead of accepting the path.
            if (!Directory.Exists(folderPath))
            {
                // Specified directory does not exist
                switch (MessageBox.Show(dialogOwner, Strings.UserDataFolderSelection_SpecifiedFolderDoesNotExist, dialogOwner.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning))
                {
                    case DialogResult.Cancel:
                        return DialogResult.Cancel;
                    case DialogResult.OK:
                        return DialogResult.Retry;
                }
            }

            // Warn about invalid Unc drives like \\.\Remote.
            if (folderPath.StartsWith("\\\\."))
            {
                // Both answers map the same way as the other warnings: Cancel abandons the choice
                // and OK asks for another folder.
                using (var invalidUncDrive = new CitaviMessageBox(dialogOwner))
                {
                    invalidUncDrive.CancelledButton.Visible = true;
                    invalidUncDrive.Caption                 = dialogOwner.ProductName;
                    invalidUncDrive.Description             = Strings.UserDataFolderSelection_InvalidUncDrive;
                    invalidUncDrive.Icon                    = MessageBoxIcon.Error;
                    switch (invalidUncDrive.ShowDialog(dialogOwner))
                    {
                        case DialogResult.Cancel:
                            return DialogResult.Cancel;
                        case DialogResult.OK:
                            return DialogResult.Retry;
                    }
                }
            }

            // Check if Citavi can write into the specified directory
            var folder = new DirectoryInfo(folderPath);

            // Selected folder lies inside an existing user data folder: use that folder instead
            var parentFolder = folder.Parent;
            // If the parent holds the settings folder with the settings file, the parent is
            // already a user data folder. For example, picking D:\Data\Sub, where D:\Data holds
            // those settings, switches both the folder and folderPath to D:\Data.
            if (parentFolder != null)
            {
                var parentSettingsPath = Path.Combine(parentFolder.FullName, CitaviDesktopEngineConfiguration.SettingsFolderName);
                if (Directory.Exists(parentSettingsPath))
                {
                    parentSettingsPath = Path.Combine(parentSettingsPath, CitaviEngineSettings.FileName);
                    if (File.Exists(parentSettingsPath))
                    {
                        folder     = parentFolder;
                        folderPath = folder.FullName;
                    }
                }
            }

            // This runs after the parent redirection, so the folder whose write test is performed
            // is the one that will actually be returned.
            if (!Path2.TryCreateFile(folder, false))
            {
                // Specified directory cannot be used
                switch (MessageBox.Show(dialogOwner, Strings.UserDataFolderSelection_CannotWriteIntoSpecifiedFolder, dialogOwner.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning))
                {
                    case DialogResult.Cancel:
                        return DialogResult.Cancel;
                    case DialogResult.OK:
                        return DialogResult.Retry;
                }
            }

            // A drive root matches its own Root, for example C:\ and C:\. If the user answers No,
            // the root is kept as is and the method falls through to return OK.
            if (folder.Root != null && folder.Root.FullName.Equals(folder.FullName, StringComparison.OrdinalIgnoreCase)) // Root directory cannot be directly used
            {
                if (MessageBox.Show(dialogOwner, StringUtility.FormatString(Strings.UserDataFolderSelection_RootDirectoryWarning, folder.FullName), dialogOwner.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // Candidate names are tried in order while each one already exists. Assuming
                    // DisplayVersionMajor is 6, the order is "Citavi 6", then "Citavi 6 User
                    // Files", then "Citavi 6 User Data", then the result of GetUniqueFilePath.
                    // Only the path is chosen here; nothing in this method creates the folder.
                    string folderName = StringUtility.FormatString("Citavi {0}", Environment.DisplayVersionMajor);
                    // Find free folder name
                    while (Directory.Exists(Path.Combine(folder.FullName, folderName)))
                    {
                        if (folderName.Equals(StringUtility.FormatString("Citavi {0}", Environment.DisplayVersionMajor), StringComparison.Ordinal))
                        {
                            folderName = StringUtility.FormatString("Citavi {0} User Files", Environment.DisplayVersionMajor);
                        }
                        else if (folderName.Equals(StringUtility.FormatString("Citavi {0} User Files", Environment.DisplayVersionMajor), StringComparison.Ordinal))
                        {
                            folderName = StringUtility.FormatString("Citavi {0} User Data", Environment.DisplayVersionMajor);
                        }
                        else if (folderName.Equals(StringUtility.FormatString("Citavi {0} User Data", Environment.DisplayVersionMajor), StringComparison.Ordinal))
                        {
                            // The break ends the search, so the value from GetUniqueFilePath is
                            // used without another existence check by this loop.
                            folderName = Path2.GetUniqueFilePath(folder, StringUtility.FormatString("Citavi User Files {0}", Environment.DisplayVersionMajor), null);
                            break;
                        }
                    }
                    folder     = new DirectoryInfo(Path.Combine(folder.FullName, folderName));
                    folderPath = folder.FullName;
                }
            }
            else
            {
                // A folder counts as non-empty if it holds any file or any subdirectory. An empty
                // folder skips all further prompts and is accepted.
                if (Path2.GetFilesSafe(folder).Length != 0 || Directory.GetDirectories(folderPath).Length != 0)
                {
                    var engineSettingsPath = Path.Combine(folder.FullName, "Settings");
                    engineSettingsPath = Path.Combine(engineSettingsPath, CitaviEngineSettings.FileName);
                    if (File.Exists(engineSettingsPath)) // Directory already contains a Citavi user data folder
                    {
                        try
                        {
                            // The version is read from the first attribute of the root element of
                            // the settings file.
                            using (XmlReader reader = XmlReader.Create(engineSettingsPath))
                            {
                                reader.MoveToContent();
                                reader.MoveToFirstAttribute();
                                Version version = new Version(reader.ReadContentAsString());
                                // This compares only the major part. A file at 5.x with
                                // DisplayVersionMajor 6 triggers the prompt. Yes accepts the
                                // folder, and No returns Cancel rather than Retry. Either answer
                                // returns at once, so the newer-version check is not reached.
                                if (version.Major < Environment.DisplayVersionMajor) // User data folder is from an older Citavi version
                                {
                                    switch (MessageBox.Show(dialogOwner, Strings.UserDataFolderSelection_SpecifiedFolderContainsDataFromOlderCitaviVersion, dialogOwner.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
                                    {
                                        case DialogResult.Yes:
                                            return DialogResult.OK;
                                        case DialogResult.No:
                                            return DialogResult.Cancel;
                                    }
                                }

                                // This compares the full version against InformationalVersion, so
                                // a settings file with the same major but a higher minor or build
                                // also triggers the prompt.
                                if (version > Environment.InformationalVersion) // User data folder is from a newer Citavi version
                                {
                                    switch (MessageBox.Show(dialogOwner, Strings.UserDataFolderSelection_SpecifiedFolderContainsDataFromNewerCitaviVersion, dialogOwner.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
                                    {
                                        case DialogResult.Yes:
                                            return DialogResult.OK;
                                        case DialogResult.No:
                                            return DialogResult.Cancel;
                                    }
                                }

                            }
                        }
                        catch (Exception ex)
                        {
                            // A malformed file, a missing attribute or an unparsable version
                            // string is only reported. Execution then continues to the final
                            // return, so the folder is accepted.
                            Telemetry.TrackException(ex);
                        }
                    }
                    else // Folder is not empty but also does not contain a Citavi user data folder
                    {
                        // Yes places the data in a new subfolder chosen by the same name sequence
                        // as for a root directory. No keeps the non-empty folder and accepts it as
                        // is.
                        if (MessageBox.Show(dialogOwner, StringUtility.FormatString(Strings.UserDataFolderSelection_DirectoryContainsFilesWarning, folder.FullName), dialogOwner.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            string folderName = StringUtility.FormatString("Citavi {0}", Environment.DisplayVersionMajor);
                            // Find free folder name
                            while (Directory.Exists(Path.Combine(folder.FullName, folderName)))
                            {
                                if (folderName.Equals(StringUtility.FormatString("Citavi {0}", Environment.DisplayVersionMajor), StringComparison.Ordinal))
                                {
                                    folderName = StringUtility.FormatString("Citavi {0} User Files", Environment.DisplayVersionMajor);
                                }
                                else if (folderName.Equals(StringUtility.FormatString("Citavi {0} User Files", Environment.DisplayVersionMajor), StringComparison.Ordinal))
                                {
                                    folderName = StringUtility.FormatString("Citavi {0} User Data", Environment.DisplayVersionMajor);
                                }
                                else if (folderName.Equals(StringUtility.FormatString("Citavi {0} User Data", Environment.DisplayVersionMajor), StringComparison.Ordinal))
                                {
                                    folderName = Path2.GetUniqueFilePath(folder, StringUtility.FormatString("Citavi User Files {0}", Environment.DisplayVersionMajor), null);
                                    break;
                                }
                            }
                            folder     = new DirectoryInfo(Path.Combine(folder.FullName, folderName));
                            folderPath = folder.FullName;
                        }
                    }
                }
            }

            // Reached when every check passed, or when the user declined the offered subfolder.
            return DialogResult.OK;
        }

        /// <summary>
        /// Each Retry calls this handler again from inside the using block. The earlier picker is
        /// therefore disposed only after the nested call returns.
        /// </summary>
        private void browseButton_Click(object sender, EventArgs e)
        {
            var folder = string.Empty;
            using (CommonOpenFileDialog fbd = new CommonOpenFileDialog())
            {
                fbd.IsFolderPicker = true;
                fbd.Title          = Strings.UserDataFolderPath_FolderBrowserDialogDescription;

                // The picker starts in the Personal folder only when that folder exists. Otherwise
                // the picker chooses its own start location.
                if (Directory.Exists(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal)))
                {
                    fbd.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                }

                // Cancelling the picker leaves the path and _folderPathChanged untouched.
                if (fbd.ShowDialog(Handle) == CommonFileDialogResult.Ok)
                {
                    folder = fbd.FileName;
                    switch (ValidateUserDataFolder(ref folder, this))
                    {
                        case DialogResult.Cancel:
                            break;
                        case DialogResult.Retry:
                            browseButton_Click(this, EventArgs.Empty); // Recursive call
                            break;
                        case DialogResult.OK:
                            // The flag is what UpdateGui reads to enable OK. The text receives the
                            // folder as validation may have rewritten it, for example the parent
                            // folder or a new subfolder path.
                            _folderPathChanged     = true;
                            folderPathEditor.Text = folder;
                            break;
                    }
                }
            }
        }

        #endregion Internal Methods

        #region Private Methods

        /// <summary>
        /// okButton and cancelledButton close the dialog with their DialogResult. folderPathEditor
        /// is read-only, so the user cannot type a path and can set it only through browseButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.okButton = new ZenlaNia.Controls.Button();
            this.cancelledButton = new ZenlaNia.Controls.Button();
            this.descriptionEditor = new ZenlaNia.Controls.TextEditor();
            this.folderPathSelectionLabel = new ZenlaNia.Controls.Label();
            this.folderPathEditor = new ZenlaNia.Controls.TextEditor();
            this.iconPictureBox = new System.Windows.Forms.PictureBox();
            this.browseButton = new ZenlaNia.Controls.Button();
            ((System.ComponentModel.ISupportInitialize)(this.iconPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(468, 298);
            this.okButton.Margin = new System.Windows.Forms.Padding(0);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(100, 23);
            this.okButton.TabIndex = 4;
            this.okButton.Text = "OK";
            // 
            // cancelledButton
            // 
            this.cancelledButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelledButton.Location = new System.Drawing.Point(574, 298);
            this.cancelledButton.Name = "cancelledButton";
            this.cancelledButton.Size = new System.Drawing.Size(100, 23);
            this.cancelledButton.TabIndex = 5;
            this.cancelledButton.Text = "Cancel";
            // 
            // descriptionEditor
            // 
            this.descriptionEditor.AllowCut = false;
            this.descriptionEditor.AllowPaste = false;
            this.descriptionEditor.AmbientBackColor = true;
            this.descriptionEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.descriptionEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
            this.descriptionEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.descriptionEditor.DetectHiddenLinks = true;
            this.descriptionEditor.Location = new System.Drawing.Point(62, 20);
            this.descriptionEditor.Multiline = true;
            this.descriptionEditor.Name = "descriptionEditor";
            this.descriptionEditor.ReadOnly = true;
            this.descriptionEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.IBeam;
            this.descriptionEditor.ShowLinkTooltips = false;
            this.descriptionEditor.Size = new System.Drawing.Size(612, 200);
            this.descriptionEditor.TabIndex = 0;
            // 
            // folderPathSelectionLabel
            // 
            this.folderPathSelectionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.folderPathSelectionLabel.Location = new System.Drawing.Point(59, 243);
            this.folderPathSelectionLabel.Margin = new System.Windows.Forms.Padding(0, 0, 20, 0);
            this.folderPathSelectionLabel.Name = "folderPathSelectionLabel";
            this.folderPathSelectionLabel.Size = new System.Drawing.Size(153, 15);
            this.folderPathSelectionLabel.TabIndex = 1;
            this.folderPathSelectionLabel.Text = "Ordner für Benutzerdateien:";
            // 
            // folderPathEditor
            // 
            this.folderPathEditor.AllowCut = false;
            this.folderPathEditor.AllowPaste = false;
            this.folderPathEditor.AllowUndo = false;
            this.folderPathEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.folderPathEditor.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.folderPathEditor.Location = new System.Drawing.Point(232, 240);
            this.folderPathEditor.Margin = new System.Windows.Forms.Padding(0, 20, 0, 0);
            this.folderPathEditor.Name = "folderPathEditor";
            this.folderPathEditor.ReadOnly = true;
            this.folderPathEditor.Size = new System.Drawing.Size(336, 21);
            this.folderPathEditor.TabIndex = 2;
            // 
            // iconPictureBox
            // 
            this.iconPictureBox.Location = new System.Drawing.Point(20, 20);
            this.iconPictureBox.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.iconPictureBox.Name = "iconPictureBox";
            this.iconPictureBox.Size = new System.Drawing.Size(32, 32);
            this.iconPictureBox.TabIndex = 3;
            this.iconPictureBox.TabStop = false;
            // 
            // browseButton
            // 
            this.browseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.browseButton.Location = new System.Drawing.Point(574, 239);
            this.browseButton.Name = "browseButton";
            this.browseButton.Size = new System.Drawing.Size(100, 23);
            this.browseButton.TabIndex = 3;
            this.browseButton.Text = "Durchsuchen...";
            this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
            // 
            // UserDataFolderPathDialog
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelledButton;
            this.ClientSize = new System.Drawing.Size(694, 331);
            this.Controls.Add(this.folderPathSelectionLabel);
            this.Controls.Add(this.descriptionEditor);
            this.Controls.Add(this.folderPathEditor);
            this.Controls.Add(this.browseButton);
            this.Controls.Add(this.iconPictureBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelledButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserDataFolderPathDialog";
            this.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Citavi-Ordner für Benutzerdateien";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.iconPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
