/*
 * Wizard page where the user chooses the installation folder. Activate fills the text box from
 * InstallSettings.InstallPath only when the box is empty, so an edited path survives a return to
 * this page. ApplyInstallSettings overwrites the box every time. Text changes refresh the
 * free-space label and keep the parent's Next button enabled only for non-empty text. Validate
 * runs a chain of checks and writes the path back to InstallSettings only when every check passes.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace ZenlaNia.Installer.Controls.Installation
{
    class InstallFolderBrowserPanel : PanelBase
    {
        #region Fields

        private System.ComponentModel.IContainer components;
        private Label titleLabel;
        private Button folderDialogButton;
        private TextBox installFolderTextBox;
        private Label necessaryMemoryLabel;
        private Label freeMemoryLabel;

        #endregion

        #region Constructors

        internal InstallFolderBrowserPanel() : this(null)
        {
        }

        internal InstallFolderBrowserPanel(Forms.FormBase parent)
            : base(parent)
        {
            InitializeComponent();
        }

        #endregion

        #region Internal Overridden Methods

        internal override void Activate()
        {
            if (this.installFolderTextBox.Text.Length == 0)
                this.installFolderTextBox.Text = InstallSettings.InstallPath;
            this.freeMemoryLabel.Text = ResourceHelper.GetFreeDiskSpaceLabelText(installFolderTextBox.Text);
            this.Parent.NextButton.Enabled = (this.installFolderTextBox.Text.Length > 0);
           base.Activate();
        }

        internal override void ApplyInstallSettings()
        {
            this.installFolderTextBox.Text = InstallSettings.InstallPath;
        }

        internal override void Localize()
        {
            this.folderDialogButton.Text = Properties.Resources.InstallFolderBrowserPanel_Button_Search;
            // The required size comes from Environment.InstallSize, not from the chosen folder, so
            // it is set here rather than on each text change.
            this.necessaryMemoryLabel.Text = string.Format(Properties.Resources.InstallFolderBrowserPanel_Label_NecessaryMemory, Environment.InstallSize);
            // Only a fresh setup gets the versioned setup title; every other install type gets the
            // update title.
            if (InstallSettings.InstallType == Definitions.InstallType.Citavi_Setup)
                this.titleLabel.Text = string.Format(Properties.Resources.InstallFolderBrowserPanel_Setup_Title, InstallSettings.ProductVersionString);
            else
                this.titleLabel.Text = Properties.Resources.InstallFolderBrowserPanel_Update_Title;
        }

        internal override bool Validate()
        {
            // Checks run in a fixed order and stop at the first failure, each showing its own
            // message: folder validity, write access, drive type, then free space. InstallPath is
            // left untouched when any check fails.
            if (!IO.IsValidFolder(installFolderTextBox.Text))
            {
                Environment.ShowMessageBox(this, Properties.Resources.RootNotFound, MessageBoxIcon.Asterisk, MessageBoxButtons.OK);
                return false;
            }

            
            if (!IO.CanWriteIntoFolder(installFolderTextBox.Text))
            {
                Environment.ShowMessageBox(this, Properties.Resources.CannotWriteIntoCitaviFolder, MessageBoxIcon.Asterisk, MessageBoxButtons.OK);
                return false;
            }
            // A path with no DeviceInfos entry skips the drive-type check; remote and RAM-disk
            // drives are rejected.
            if (Environment.DeviceInfos[this.installFolderTextBox.Text] != null)
            {
                if (Environment.DeviceInfos[this.installFolderTextBox.Text].DeviceType == Definitions.DeviceType.DRIVE_REMOTE || Environment.DeviceInfos[this.installFolderTextBox.Text].DeviceType == Definitions.DeviceType.DRIVE_RAMDISK)
                {
                    Environment.ShowMessageBox(this, Properties.Resources.CitaviNetworkInstall, MessageBoxIcon.Asterisk, MessageBoxButtons.OK);
                    return false;
                }
            }
            if (!Environment.DeviceInfos.HasEnoughFreeDiskSpace(installFolderTextBox.Text))
            {
                // The first character of the path stands in the message as the drive letter; for
                // D:\Apps the message names D.
                Environment.ShowMessageBox(this, string.Format(Properties.Resources.NotEnoughFreeDiskSpace, installFolderTextBox.Text.Substring(0, 1)), MessageBoxIcon.Asterisk, MessageBoxButtons.OK);
                return false;
            }
            InstallSettings.InstallPath = installFolderTextBox.Text;
            return true;
        }

        #endregion

        #region Events
        #region InstallFolderTextBox

        /// <summary>
        /// Empty text leaves the free-space label at its last value but disables Next.
        /// </summary>
        private void installFolderTextBox_TextChanged(object sender, EventArgs e)
        {
            if (this.installFolderTextBox.Text.Length > 0)
                this.freeMemoryLabel.Text = ResourceHelper.GetFreeDiskSpaceLabelText(installFolderTextBox.Text);
            this.Parent.NextButton.Enabled = (this.installFolderTextBox.Text.Length > 0);
        }
        #endregion
        #region FolderDialogButton

        private void folderDialogButton_Click(object sender, EventArgs e)
        {
            // The using block disposes the dialog after it closes. A cancelled dialog leaves the
            // text box unchanged.
            using (var folderDialog = new FolderBrowserDialog())
            {
                if (folderDialog.ShowDialog(this) == DialogResult.OK)
                { 
                    // Appends the fixed subfolder name unless the chosen path already ends with
                    // it. Picking C:\Tools yields C:\Tools plus that subfolder, while picking the
                    // subfolder itself keeps the path as it is. The comparison is case-sensitive.
                    // Setting Text raises TextChanged, which refreshes the free-space label and
                    // the Next button.
                    if (!folderDialog.SelectedPath.EndsWith("Citavi 3"))
                        installFolderTextBox.Text = Path.Combine(folderDialog.SelectedPath, "Citavi 3");
                    else
                        installFolderTextBox.Text = folderDialog.SelectedPath;
                }
            }
        }

        #endregion
        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The text box and browse button are anchored to the bottom, so they move with the panel's
        /// lower edge while the labels stay at fixed positions.
        /// </summary>
        private void InitializeComponent()
        {
            this.titleLabel = new Label();
            this.installFolderTextBox = new TextBox();
            this.folderDialogButton = new Button();
            this.necessaryMemoryLabel = new Label();
            this.freeMemoryLabel = new Label();
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            this.titleLabel.Location = new System.Drawing.Point(0, 20);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(370, 30);
            this.titleLabel.TabIndex = 0;
            this.titleLabel.Text = "Citavi wird in folgendem Verzeichnis installiert (um einen anderen Ort zu wählen, klicken Sie auf \"Durchsuchen\"):";
            // 
            // installFolderTextBox
            // 
            this.installFolderTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.installFolderTextBox.Location = new System.Drawing.Point(3, 80);
            this.installFolderTextBox.Margin = new Padding(3, 3, 10, 3);
            this.installFolderTextBox.Name = "installFolderTextBox";
            this.installFolderTextBox.Size = new System.Drawing.Size(253, 20);
            this.installFolderTextBox.TabIndex = 1;
            this.installFolderTextBox.TextChanged += new EventHandler(this.installFolderTextBox_TextChanged);
            // 
            // folderDialogButton
            // 
            this.folderDialogButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.folderDialogButton.Location = new System.Drawing.Point(271, 78);
            this.folderDialogButton.Margin = new Padding(5);
            this.folderDialogButton.Name = "folderDialogButton";
            this.folderDialogButton.Size = new System.Drawing.Size(99, 23);
            this.folderDialogButton.TabIndex = 0;
            this.folderDialogButton.Text = "Durchsuchen...";
            this.folderDialogButton.UseVisualStyleBackColor = true;
            this.folderDialogButton.Click += new EventHandler(this.folderDialogButton_Click);
            // 
            // necessaryMemoryLabel
            // 
            this.necessaryMemoryLabel.Location = new System.Drawing.Point(0, 130);
            this.necessaryMemoryLabel.Margin = new Padding(3, 10, 3, 0);
            this.necessaryMemoryLabel.Name = "necessaryMemoryLabel";
            this.necessaryMemoryLabel.Size = new System.Drawing.Size(375, 15);
            this.necessaryMemoryLabel.TabIndex = 2;
            this.necessaryMemoryLabel.Text = "Benötigter Speicher: {0} MB";
            // 
            // freeMemoryLabel
            // 
            this.freeMemoryLabel.Location = new System.Drawing.Point(0, 150);
            this.freeMemoryLabel.Name = "freeMemoryLabel";
            this.freeMemoryLabel.Size = new System.Drawing.Size(375, 15);
            this.freeMemoryLabel.TabIndex = 2;
            this.freeMemoryLabel.Text = "Verfügbarer Speicher: {0} MB";
            // 
            // InstallFolderBrowserPanel
            // 
            this.Controls.Add(this.folderDialogButton);
            this.Controls.Add(this.installFolderTextBox);
            this.Controls.Add(this.freeMemoryLabel);
            this.Controls.Add(this.necessaryMemoryLabel);
            this.Controls.Add(this.titleLabel);
            this.Name = "InstallFolderBrowserPanel";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
