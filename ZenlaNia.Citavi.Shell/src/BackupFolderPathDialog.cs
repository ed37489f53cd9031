using Microsoft.WindowsAPICodePack.Dialogs;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.IO;
using System.Windows.Forms;
using static ZenlaNia.Controls.Control2;

namespace ZenlaNia.Citavi.Shell
{
    public class BackupFolderPathDialog : FormBase
    {
        private bool _showNoBackupButton;

        private BackupFolderPathDialogContext _context;

        protected override void OnLoad(EventArgs e)
        {
            ChangeColorScheme(ColorScheme);
            this.backupFolderPathEditor.Text = Program.Settings.Backup.FolderPath;

            switch (this._context)
            {
                case BackupFolderPathDialogContext.DirectoryDoesNotExist:
                    this.informationLabel.Text = string.Format(Enums.BackupFolderPathDialogContext_DirectoryDoesNotExist, Program.Settings.Backup.FolderPath);
                    this.informationLabel.Height += ScaleY(20);
                    this.backupFolderPathEditor.Location = new System.Drawing.Point(this.backupFolderPathEditor.Location.X, this.backupFolderPathEditor.Location.Y + ScaleY(20));
                    this.backupFolderPathLabel.Location = new System.Drawing.Point(this.backupFolderPathLabel.Location.X, this.backupFolderPathLabel.Location.Y+ ScaleY(20));
                    this._showNoBackupButton = Program.Settings.Backup.CreateBackup;
                    break;
                case BackupFolderPathDialogContext.NoWritePermission:
                    this.informationLabel.Text = string.Format(Enums.BackupFolderPathDialogContext_NoWritePermission, Program.Settings.Backup.FolderPath);
                    this.informationLabel.Height += ScaleY(20);
                    this.backupFolderPathEditor.Location = new System.Drawing.Point(this.backupFolderPathEditor.Location.X, this.backupFolderPathEditor.Location.Y + ScaleY(20));
                    this.backupFolderPathLabel.Location = new System.Drawing.Point(this.backupFolderPathLabel.Location.X, this.backupFolderPathLabel.Location.Y + ScaleY(20));
                    this._showNoBackupButton = Program.Settings.Backup.CreateBackup;
                    break;
                case BackupFolderPathDialogContext.PathIsEmpty:
                    this.informationLabel.Text = Enums.BackupFolderPathDialogContext_PathIsEmpty;
                    this._showNoBackupButton = Program.Settings.Backup.CreateBackup;
                    break;

                case BackupFolderPathDialogContext.UserSettingsManagement:
                    this.informationLabel.Text = Enums.BackupFolderPathDialogContext_UserSettingsManagement;
                    break;
            }

            if (this._showNoBackupButton)
            {
                this.cancelledButton.Left = this.noBackupButton.Left - this.cancelledButton.Width - ScaleY(6);
                this.okButton.Left = this.cancelledButton.Left - this.okButton.Width - ScaleY(6);
                this.noBackupButton.Visible = true;
            }

            this.helpBox.ShowHelp(HelpContext.BackupFolderPathDialog);
          
            base.OnLoad(e);


        }
        
        public BackupFolderPathDialog(FormBase dialogOwner, BackupFolderPathDialogContext context) : base(dialogOwner)
        {
            this._context = context;
            this.InitializeComponent();
            this.okButton.Top -= 1;
            this.cancelledButton.Top -= 1;
        }

        public string SelectedPath
        {
            get
            {
                return this.backupFolderPathEditor.Text;
            }
        }

       
        protected override void ChangeColorScheme(ColorScheme colorScheme)
        {
            this.helpBox.ChangeColorScheme(colorScheme);
            this.backupFolderPathEditor.BackColor = colorScheme.ReadOnly;
            base.ChangeColorScheme(colorScheme);
        }

        public override void Localize()
        {
            LocalizationSupport.LocalizeControls(this, backupFolderPathLabel, okButton, cancelledButton, noBackupButton);
            helpBox.Localize();
            base.Localize();
        }

        private void backupFolderPathLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (var dialog = new CommonOpenFileDialog { IsFolderPicker = true })
            {
                dialog.Title = Strings.BackupFolderBrowserDialog_Caption;
                 
                if (dialog.ShowDialog(this.Handle) == CommonFileDialogResult.Ok)
                {
                    this.backupFolderPathEditor.Text = dialog.FileName;
                }
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(this.backupFolderPathEditor.Text))
                {
                    MessageBox.Show(this, Strings.BackupFolderPath_SelectedNodeIsNull, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (!Directory.Exists(this.backupFolderPathEditor.Text))
                {
                    MessageBox.Show(this, Strings.BackupFolderPath_SelectedPathIsInvalid, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (Path2.TryCreateFile(new DirectoryInfo(this.backupFolderPathEditor.Text), false) == false)
                {
                    MessageBox.Show(this, Strings.BackupFolderPath_NoWritePermissionInSelectedFolder, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                Program.Settings.Backup.FolderPath = this.backupFolderPathEditor.Text;
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                string message = string.Format(Strings.BackupFolderPath_FolderSelectionFailed, ex.Message);
                MessageBox.Show(this, message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
        private void InitializeComponent()
        {
            this.paddingPanel = new System.Windows.Forms.Panel();
            this.contentPanel = new System.Windows.Forms.Panel();
            this.informationLabel = new ZenlaNia.Controls.Label();
            this.backupFolderPathLabel = new ZenlaNia.Controls.Label();
            this.cancelledButton = new ZenlaNia.Controls.Button();
            this.backupFolderPathEditor = new ZenlaNia.Controls.TextEditor();
            this.okButton = new ZenlaNia.Controls.Button();
            this.noBackupButton = new ZenlaNia.Controls.Button();
            this.helpBox = new ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox();
            this.paddingPanel.SuspendLayout();
            this.contentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // paddingPanel
            // 
            this.paddingPanel.Controls.Add(this.contentPanel);
            this.paddingPanel.Cursor = System.Windows.Forms.Cursors.Default;
            this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.paddingPanel.Location = new System.Drawing.Point(0, 0);
            this.paddingPanel.Margin = new System.Windows.Forms.Padding(0);
            this.paddingPanel.Name = "paddingPanel";
            this.paddingPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
            this.paddingPanel.Size = new System.Drawing.Size(367, 272);
            this.paddingPanel.TabIndex = 0;
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.informationLabel);
            this.contentPanel.Controls.Add(this.backupFolderPathLabel);
            this.contentPanel.Controls.Add(this.cancelledButton);
            this.contentPanel.Controls.Add(this.backupFolderPathEditor);
            this.contentPanel.Controls.Add(this.okButton);
            this.contentPanel.Controls.Add(this.noBackupButton);
            this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPanel.Location = new System.Drawing.Point(20, 20);
            this.contentPanel.Margin = new System.Windows.Forms.Padding(0);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Size = new System.Drawing.Size(327, 242);
            this.contentPanel.TabIndex = 0;
            // 
            // informationLabel
            // 
            this.informationLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.informationLabel.AutoSize = false;
            this.informationLabel.Location = new System.Drawing.Point(0, 0);
            this.informationLabel.Name = "informationLabel";
            this.informationLabel.Size = new System.Drawing.Size(327, 77);
            this.informationLabel.TabIndex = 6;
            // 
            // backupFolderPathLabel
            // 
            this.backupFolderPathLabel.Location = new System.Drawing.Point(0, 155);
            this.backupFolderPathLabel.Margin = new System.Windows.Forms.Padding(0, 10, 0, 20);
            this.backupFolderPathLabel.Name = "backupFolderPathLabel";
            this.backupFolderPathLabel.Size = new System.Drawing.Size(219, 15);
            this.backupFolderPathLabel.Style = ZenlaNia.Controls.LabelStyle.Link;
            this.backupFolderPathLabel.TabIndex = 2;
            this.backupFolderPathLabel.TabStop = true;
            this.backupFolderPathLabel.Text = "Hier klicken, um den Ordner festzulegen";
            this.backupFolderPathLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.backupFolderPathLabel_LinkClicked);
            // 
            // cancelledButton
            // 
            this.cancelledButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelledButton.Location = new System.Drawing.Point(242, 219);
            this.cancelledButton.Name = "cancelledButton";
            this.cancelledButton.Size = new System.Drawing.Size(85, 23);
            this.cancelledButton.TabIndex = 5;
            this.cancelledButton.Text = "Cancel";
            // 
            // backupFolderPathEditor
            // 
            this.backupFolderPathEditor.AllowCut = false;
            this.backupFolderPathEditor.AllowPaste = false;
            this.backupFolderPathEditor.AmbientBackColor = true;
            this.backupFolderPathEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.backupFolderPathEditor.Location = new System.Drawing.Point(0, 91);
            this.backupFolderPathEditor.Multiline = true;
            this.backupFolderPathEditor.Name = "backupFolderPathEditor";
            this.backupFolderPathEditor.ReadOnly = true;
            this.backupFolderPathEditor.Size = new System.Drawing.Size(327, 54);
            this.backupFolderPathEditor.TabIndex = 1;
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(151, 219);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(85, 23);
            this.okButton.TabIndex = 3;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // noBackupButton
            // 
            this.noBackupButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.noBackupButton.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.noBackupButton.Location = new System.Drawing.Point(182, 219);
            this.noBackupButton.Name = "noBackupButton";
            this.noBackupButton.Size = new System.Drawing.Size(145, 23);
            this.noBackupButton.TabIndex = 4;
            this.noBackupButton.Text = "Kein Backup erstellen";
            this.noBackupButton.Visible = false;
            // 
            // helpBox
            // 
            this.helpBox.Dock = System.Windows.Forms.DockStyle.Right;
            this.helpBox.Location = new System.Drawing.Point(367, 0);
            this.helpBox.Margin = new System.Windows.Forms.Padding(0);
            this.helpBox.Name = "helpBox";
            this.helpBox.Size = new System.Drawing.Size(240, 272);
            this.helpBox.TabIndex = 1;
            // 
            // BackupFolderPathDialog
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelledButton;
            this.ClientSize = new System.Drawing.Size(607, 272);
            this.Controls.Add(this.paddingPanel);
            this.Controls.Add(this.helpBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BackupFolderPathDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Ordner für Sicherungskopien";
            this.paddingPanel.ResumeLayout(false);
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel paddingPanel;
        private ZenlaNia.Controls.Button okButton;
        private ZenlaNia.Controls.Button cancelledButton;
        private CitaviHelpBox helpBox;
        private TextEditor backupFolderPathEditor;
        private ZenlaNia.Controls.Label backupFolderPathLabel;
        private System.Windows.Forms.Panel contentPanel;
        private ZenlaNia.Controls.Button noBackupButton;
        private ZenlaNia.Controls.Label informationLabel;
    }
}
