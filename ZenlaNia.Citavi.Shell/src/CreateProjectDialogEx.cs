/*
 * Shows a dialog where the user picks the kind of new project (cloud, local SQLite or SQL Server)
 * and, for cloud and local, enters a name. Each offered type has a clickable panel registered in
 * _projectPanels, and SelectProjectControl is the one path that highlights a panel, switches the
 * lower tab page, moves focus and records ProjectType. Loading runs in order: OnLoad hides the
 * form and the SQL Server panel, LoadAsync re-adds that panel for database server admins, then
 * Initialize registers the panels AdminSettings allows and picks the starting type.
 */
using Microsoft.WindowsAPICodePack.Dialogs;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    /// <summary>
    /// After the dialog closes, the choice is read through ProjectType, ProjectName, FolderPath and
    /// ShowShareCloudProjectDialog.
    /// </summary>
    public class CreateProjectDialogEx : FormBase
    {
        #region Fields

        private ZenlaNia.Controls.Button okButton;
        private ZenlaNia.Controls.Button cancelledButton;
        private Panel paddingPanel;
        private Panel contentPanel;
        private System.ComponentModel.IContainer components;
        private Panel openProjectPanel;
        private Panel cloudProjectPanel;
        private PictureBox cloudProjectPictureBox;
        private ZenlaNia.Controls.Label cloudProjectDescriptionLabel;
        private ZenlaNia.Controls.Label cloudProjectTitleLabel;
        private Panel sqlServerProjectPanel;
        private ZenlaNia.Controls.Label sqlServerProjectDescriptionLabel;
        private ZenlaNia.Controls.Label sqlServerProjectTitleLabel;
        private PictureBox sqlServerProjectPictureBox;
        private Panel sqliteProjectPanel;
        private ZenlaNia.Controls.Label sqliteProjectDescriptionLabel;
        private ZenlaNia.Controls.Label sqliteProjectTitleLabel;
        private PictureBox sqliteProjectPictureBox;
        private ZenlaNia.Controls.TabControl createProjectTabControl;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl sqliteProjectTabPageControl;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl cloudProjectTabPageControl;
        private TextEditor sqliteProjectNameTextEditor;
        private ZenlaNia.Controls.Label sqliteProjectNameLabel;
        private ZenlaNia.Controls.Label sqliteProjectFolderValueLabel;
        private ZenlaNia.Controls.Label sqliteProjectFolderLabel;
        private TextEditor cloudProjectNameTextEditor;
        private ZenlaNia.Controls.Label cloudProjectNameLabel;
        private ZenlaNia.Controls.Label cloudProjectShareProjectLabel;
        private ZenlaNia.Controls.CheckBox cloudProjectShareProjectCheckBox;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private ToolTip projectFolderToolTip;
        #endregion

        #region Methods

        #region Events

        // ---------------
        /// <summary>
        /// Raised when the <see cref="T:System.Windows.Forms.Form" /> is first loaded.
        /// </summary>
        /// <param name="e">A <see cref="T:System.EventArgs" /> that contains the event data. </param>
        protected override void OnLoad(EventArgs e)
        {
            //Hide the Dialog before we have the chance to resize it so the user does not notice.
            Opacity = 0;

            // The form shrinks by the panel's height so no gap is left; LoadAsync adds the same
            // height back when it shows the panel again.
            Height -= sqlServerProjectPanel.Height;
            sqlServerProjectPanel.Hide();

            //Set the Picture
            cloudProjectPictureBox.BackgroundImage = Control2.ScaleBitmap((Bitmap)cloudProjectPictureBox.BackgroundImage);
            sqliteProjectPictureBox.BackgroundImage = Control2.ScaleBitmap((Bitmap)sqliteProjectPictureBox.BackgroundImage);
            sqlServerProjectPictureBox.BackgroundImage = Control2.ScaleBitmap((Bitmap)sqlServerProjectPictureBox.BackgroundImage);
            base.OnLoad(e);
        }

        /// <summary>
        /// Returning true consumes Up and Down so they cycle the project type instead of moving
        /// focus or reaching the focused control.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Up || keyData == Keys.Down)
            {
                SelectNextProjectControl(keyData == Keys.Down);
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion

        /// <summary>
        /// Holds only the project types the user may choose right now. Selection, arrow-key cycling
        /// and the empty-dialog check all depend on which keys are present here.
        /// </summary>
        private Dictionary<ProjectType, Panel> _projectPanels = new Dictionary<ProjectType, Panel>();

        /// <summary>
        /// ProjectType is stored before the controls exist; Initialize later applies it as the
        /// preselected type.
        /// </summary>
        internal CreateProjectDialogEx(Form dialogOwner, ProjectType? projectType = null) : base(dialogOwner)
        {
            ProjectType = projectType;
            InitializeComponent();
        }

        #endregion

        protected override bool IsLoadedAsynchronously => true;

        /// <summary>
        /// Set by Initialize to the configured projects folder when local projects are allowed, and
        /// replaced by the folder chosen through the location link.
        /// </summary>
        public string FolderPath { get; private set; }

        /// <summary>
        /// Returns the text of the name editor for the selected type, and null for SQL Server
        /// projects or when no type is selected.
        /// </summary>
        public string ProjectName
        {
            get
            {
                switch (ProjectType)
                {
                    case Citavi.ProjectType.DesktopCloud:
                        return cloudProjectNameTextEditor.Text;

                    case Citavi.ProjectType.DesktopSQLite:
                        return sqliteProjectNameTextEditor.Text;
                }

                return null;
            }
        }

        internal ProjectType? ProjectType { get; private set; }

        /// <summary>
        /// Reflects only the check box state, whatever project type is selected.
        /// </summary>
        internal bool ShowShareCloudProjectDialog => cloudProjectShareProjectCheckBox.Checked;

        /// <summary>
        /// An asynchronous task that waits until the form has been loaded.
        /// </summary>
        protected override async Task LoadAsync()
        {
            // The outer handler shows any error from registering panels, and finally restores
            // opacity so the dialog becomes visible even after a failure.
            try
            {
                var isDbServerAdmin = false;
                try
                {
                    if (Program.Engine.HasDbServerConfiguration)
                    {
                        // A cancelled progress dialog is ignored silently. Other errors are
                        // tracked and then swallowed; in both cases isDbServerAdmin stays false
                        // and the SQL Server option stays hidden.
                        isDbServerAdmin = await GenericProgressDialog.RunTask(this, Program.Engine.SqlServerInfo.IsDbServerAdmin);
                    }
                }
                catch (TaskCanceledException)
                {
                }
                catch (Exception ex)
                {
                    Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Eat);
                }

                if (isDbServerAdmin)
                {
                    _projectPanels.Add(Citavi.ProjectType.DesktopSqlServer, sqlServerProjectPanel);
                    // Selects SQL Server only if nothing has focus yet. Once ProjectType is set
                    // here, Initialize no longer preselects cloud or local.
                    if (ActiveControl == null) SelectProjectControl(Citavi.ProjectType.DesktopSqlServer);
                    Height += sqlServerProjectPanel.Height;
                    sqlServerProjectPanel.Show();
                }

                Initialize();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                //Show the Dialog only if we are finished, so the Dialog will be prerendered and not resized in front of the user.
                Opacity = 100;
            }
        }
        /// <summary>
        /// Variant texts depend on admin settings: a disabled account or disabled local projects
        /// show the _Disabled descriptions. The "recommended" cloud title appears only when the
        /// account is enabled and no database server is configured.
        /// </summary>
        public override void Localize()
        {
            LocalizationSupport.LocalizeControls(this,
                okButton, cancelledButton,
                sqliteProjectTitleLabel, sqlServerProjectTitleLabel,
                sqlServerProjectDescriptionLabel, cloudProjectShareProjectCheckBox, cloudProjectShareProjectLabel);

            sqliteProjectFolderLabel.Text = ControlTexts.CopyProjectDialog_sqliteProjectFolderLabel;
            sqliteProjectNameLabel.Text = ControlTexts.CopyOrMoveToProjectWizard_projectNameLabel;
            cloudProjectNameLabel.Text = ControlTexts.CopyOrMoveToProjectWizard_projectNameLabel;

            sqliteProjectFolderValueLabel.Text = Strings.Default;

            if (AdminSettings.DisableCitaviAccount)
            {
                cloudProjectTitleLabel.Text = ControlTexts.CreateProjectDialogEx_cloudProjectTitleLabel;
                cloudProjectDescriptionLabel.Text = ControlTexts.CreateProjectDialogEx_cloudProjectDescriptionLabel_Disabled;
            }
            else
            {
                cloudProjectTitleLabel.Text = Program.Engine.HasDbServerConfiguration ? ControlTexts.CreateProjectDialogEx_cloudProjectTitleLabel : ControlTexts.CreateProjectDialogEx_cloudProjectTitleLabel_Recommended;
                cloudProjectDescriptionLabel.Text = ControlTexts.CreateProjectDialogEx_cloudProjectDescriptionLabel;

            }

            if (AdminSettings.DisableNewLocalProjects)
            {
                sqliteProjectDescriptionLabel.Text = ControlTexts.CreateProjectDialogEx_sqliteProjectDescriptionLabel_Disabled;
            }
            else
            {
                sqliteProjectDescriptionLabel.Text = ControlTexts.CreateProjectDialogEx_sqliteProjectDescriptionLabel;
            }

            base.Localize();
        }

        /// <summary>
        /// The null checks are evaluated again after each selection, so the first allowed type
        /// wins. With no preset and no SQL Server: cloud if the account is enabled, otherwise
        /// local. If both are disabled, the selection at 234 finds no panel and nothing is
        /// selected. If the requested type has no panel, SelectProjectControl returns unchanged and
        /// ProjectType keeps the requested value.
        /// </summary>
        private void Initialize()
        {
            if (!AdminSettings.DisableCitaviAccount)
            {
                _projectPanels.Add(Citavi.ProjectType.DesktopCloud, cloudProjectPanel);
                if (ProjectType == null) SelectProjectControl(Citavi.ProjectType.DesktopCloud);
            }
            else
            {
                cloudProjectPanel.Enabled = false;
            }

            if (!AdminSettings.DisableNewLocalProjects)
            {
                FolderPath = Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Projects);
                _projectPanels.Add(Citavi.ProjectType.DesktopSQLite, sqliteProjectPanel);
                projectFolderToolTip.SetToolTip(sqliteProjectFolderValueLabel, FolderPath);
                if (ProjectType == null) SelectProjectControl(Citavi.ProjectType.DesktopSQLite);
            }
            else
            {
                sqliteProjectPanel.Enabled = false;
            }

            if (ProjectType == null)
            {
                SelectProjectControl(Citavi.ProjectType.DesktopSqlServer);
                // Nothing can be created, so the input area is hidden and OK is disabled.
                // UpdateGui has no case for a null type, so OK stays disabled.
                if (_projectPanels.Count == 0)
                {
                    createProjectTabControl.Hide();
                    okButton.Enabled = false;
                }
            }
            else
            {
                SelectProjectControl(ProjectType.Value);
            }
        }

        private void SelectNextProjectControl(bool forward)
        {
            // FindIndex returns -1 when the current type has no panel; moving forward from -1
            // lands on index 0 and moving back lands on -2, which wraps to the last panel. With no
            // panels at all there is nothing to select, so the method returns.
            if (_projectPanels.Count == 0) return;
            int currentIndex = _projectPanels.FindIndex(i => i.Key == ProjectType);
            if (forward)
            {
                currentIndex++;
            }
            else
            {
                currentIndex--;
            }

            if (currentIndex < 0)
            {
                currentIndex = _projectPanels.Count - 1;
            }

            // Example with three panels: moving forward from index 2 gives 3, which wraps to 0.
            // The order follows the dictionary's enumeration, not the vertical position of the
            // panels.
            if (currentIndex > _projectPanels.Count - 1)
            {
                currentIndex = 0;
            }

            SelectProjectControl(_projectPanels.ElementAt(currentIndex).Key);
        }

        private void SelectProjectControl(ProjectType tag)
        {
            // Types without a registered panel (disabled or not offered) are ignored, so
            // ProjectType never points at a missing panel through this path.
            if (!_projectPanels.ContainsKey(tag))
                return;

            // Runs before ProjectType changes, so it sees the outgoing type. It copies the typed
            // name into the other editor, so a name entered for cloud carries over when switching
            // to local and back.
            switch (ProjectType)
            {
                case Citavi.ProjectType.DesktopCloud:
                    sqliteProjectNameTextEditor.Text = cloudProjectNameTextEditor.Text;
                    break;
                case Citavi.ProjectType.DesktopSQLite:
                    cloudProjectNameTextEditor.Text = sqliteProjectNameTextEditor.Text;
                    break;
            }

            ProjectType = tag;
            Panel currentPanel = _projectPanels[ProjectType.Value];
            currentPanel.BackColor = KnownColors.Blue;
            _projectPanels.Where(i => i.Key != ProjectType).ForEach(i => i.Value.BackColor = KnownColors.White);

            // The designer keys the tabs by the enum names, so ToString finds the matching page.
            // SQL Server's page is empty because it needs no input here.
            createProjectTabControl.Tabs[ProjectType.ToString()].Selected = true;
            sqlServerProjectDescriptionLabel.Text = ProjectType == Citavi.ProjectType.DesktopSqlServer
                            ? ControlTexts.CreateProjectDialogEx_sqlServerProjectDescriptionLabel_Selected
                            : ControlTexts.CreateProjectDialogEx_sqlServerProjectDescriptionLabel;

            // Focus moves only for types with a name field; SQL Server leaves focus where it was.
            switch (ProjectType)
            {
                case Citavi.ProjectType.DesktopCloud:
                    ActiveControl = cloudProjectNameTextEditor;
                    break;

                case Citavi.ProjectType.DesktopSQLite:
                    ActiveControl = sqliteProjectNameTextEditor;
                    break;
            }
        }

        protected override void UpdateGui()
        {
            // OK needs a non-empty name for cloud and local projects. SQL Server needs no input
            // because the external manager collects the details.
            switch (ProjectType)
            {
                case Citavi.ProjectType.DesktopCloud:
                    okButton.Enabled = cloudProjectNameTextEditor.Text.Length > 0;
                    break;
                case Citavi.ProjectType.DesktopSQLite:
                    okButton.Enabled = sqliteProjectNameTextEditor.Text.Length > 0;
                    break;
                case Citavi.ProjectType.DesktopSqlServer:
                    okButton.Enabled = true;
                    break;
            }

            base.UpdateGui();
        }

        #region Event Handlers

        private void okButton_Click(object sender, EventArgs e)
        {
            // SQL Server projects are created by starting the DBServer manager from the
            // application folder with "-newproject". The dialog still returns OK for every type.
            if (ProjectType == Citavi.ProjectType.DesktopSqlServer)
            {
                var path = Path.Combine(Application.StartupPath, "Citavi DBServer Manager.exe");
                Process2.Start(path, "-newproject");
            }

            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Attached to Click, MouseClick and, on the panels, Enter, so one click can run this
        /// twice. Selecting the same type again leaves the selection as it was. Every sender's Tag
        /// is set in the designer to a ProjectType name, which ParseEnum turns back into the enum
        /// value.
        /// </summary>
        private void Control_Click(object sender, EventArgs e)
        {
            var projectTag = ((Control)sender).Tag;
            SelectProjectControl(StringUtility.ParseEnum<ProjectType>(projectTag.ToString()));
        }

        private void projectNameTextEditor_KeyDown(object sender, KeyEventArgs e)
        {
            // Lets the arrow keys switch types while the caret is in a name editor, and marks the
            // key handled so the editor does not act on it.
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                SelectNextProjectControl(e.KeyCode == Keys.Down);
                e.Handled = true;
            }
        }
        private void sqlliteProjectFolderLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var defaultSqlitePath = Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Projects);
            using (CommonOpenFileDialog dialog = new CommonOpenFileDialog())
            {
                dialog.IsFolderPicker = true;
                dialog.InitialDirectory = FolderPath;
                // Cancelling the picker leaves FolderPath and the label unchanged.
                if (dialog.ShowDialog(Handle) != CommonFileDialogResult.Ok)
                    return;
                
                // string.Equals compares ordinally and case-sensitively, so "c:\Projects" chosen
                // against a default of "C:\Projects" counts as a custom folder and is shown in
                // full.
                if (string.Equals(dialog.FileName, defaultSqlitePath))
                {
                    sqliteProjectFolderValueLabel.Text = Strings.Default;
                }
                else
                {
                    sqliteProjectFolderValueLabel.Text = dialog.FileName;
                }
                FolderPath = dialog.FileName;

                // The tooltip reveals the full path only while the label shows the default text; a
                // custom path is already visible in the label, so the tooltip is removed.
                if (FolderPath != defaultSqlitePath)
                {
                    projectFolderToolTip.RemoveAll();
                }
                else
                {
                    projectFolderToolTip.SetToolTip(sqliteProjectFolderValueLabel, FolderPath);
                }
            }
        }

        #endregion

        #region Designer Code

        /// <summary>
        /// Every Tag on the type panels, titles, descriptions and icons is a ProjectType name read
        /// by Control_Click, and the tab keys use the same names for SelectProjectControl.
        /// KeyPreview lets the form see keys before the focused control.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.cloudProjectTabPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.cloudProjectShareProjectLabel = new ZenlaNia.Controls.Label();
            this.cloudProjectShareProjectCheckBox = new ZenlaNia.Controls.CheckBox();
            this.cloudProjectNameTextEditor = new ZenlaNia.Controls.TextEditor();
            this.cloudProjectNameLabel = new ZenlaNia.Controls.Label();
            this.sqliteProjectTabPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.sqliteProjectFolderValueLabel = new ZenlaNia.Controls.Label();
            this.sqliteProjectFolderLabel = new ZenlaNia.Controls.Label();
            this.sqliteProjectNameTextEditor = new ZenlaNia.Controls.TextEditor();
            this.sqliteProjectNameLabel = new ZenlaNia.Controls.Label();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.okButton = new ZenlaNia.Controls.Button();
            this.cancelledButton = new ZenlaNia.Controls.Button();
            this.paddingPanel = new System.Windows.Forms.Panel();
            this.sqlServerProjectPanel = new System.Windows.Forms.Panel();
            this.sqlServerProjectDescriptionLabel = new ZenlaNia.Controls.Label();
            this.sqlServerProjectTitleLabel = new ZenlaNia.Controls.Label();
            this.sqlServerProjectPictureBox = new System.Windows.Forms.PictureBox();
            this.cloudProjectPanel = new System.Windows.Forms.Panel();
            this.cloudProjectDescriptionLabel = new ZenlaNia.Controls.Label();
            this.cloudProjectTitleLabel = new ZenlaNia.Controls.Label();
            this.cloudProjectPictureBox = new System.Windows.Forms.PictureBox();
            this.contentPanel = new System.Windows.Forms.Panel();
            this.createProjectTabControl = new ZenlaNia.Controls.TabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.openProjectPanel = new System.Windows.Forms.Panel();
            this.sqliteProjectPanel = new System.Windows.Forms.Panel();
            this.sqliteProjectDescriptionLabel = new ZenlaNia.Controls.Label();
            this.sqliteProjectTitleLabel = new ZenlaNia.Controls.Label();
            this.sqliteProjectPictureBox = new System.Windows.Forms.PictureBox();
            this.projectFolderToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.cloudProjectTabPageControl.SuspendLayout();
            this.sqliteProjectTabPageControl.SuspendLayout();
            this.paddingPanel.SuspendLayout();
            this.sqlServerProjectPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sqlServerProjectPictureBox)).BeginInit();
            this.cloudProjectPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cloudProjectPictureBox)).BeginInit();
            this.contentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.createProjectTabControl)).BeginInit();
            this.createProjectTabControl.SuspendLayout();
            this.openProjectPanel.SuspendLayout();
            this.sqliteProjectPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sqliteProjectPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // cloudProjectTabPageControl
            // 
            this.cloudProjectTabPageControl.Controls.Add(this.cloudProjectShareProjectLabel);
            this.cloudProjectTabPageControl.Controls.Add(this.cloudProjectShareProjectCheckBox);
            this.cloudProjectTabPageControl.Controls.Add(this.cloudProjectNameTextEditor);
            this.cloudProjectTabPageControl.Controls.Add(this.cloudProjectNameLabel);
            this.cloudProjectTabPageControl.Location = new System.Drawing.Point(-10000, -10000);
            this.cloudProjectTabPageControl.Name = "cloudProjectTabPageControl";
            this.cloudProjectTabPageControl.Size = new System.Drawing.Size(594, 83);
            // 
            // cloudProjectShareProjectLabel
            // 
            this.cloudProjectShareProjectLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cloudProjectShareProjectLabel.AutoSize = false;
            this.cloudProjectShareProjectLabel.Location = new System.Drawing.Point(166, 51);
            this.cloudProjectShareProjectLabel.Name = "cloudProjectShareProjectLabel";
            this.cloudProjectShareProjectLabel.Size = new System.Drawing.Size(428, 36);
            this.cloudProjectShareProjectLabel.TabIndex = 5;
            this.cloudProjectShareProjectLabel.Text = "Sie können das Projekt auch zu einem späteren Zeitpunkt freigeben.";
            // 
            // cloudProjectShareProjectCheckBox
            // 
            this.cloudProjectShareProjectCheckBox.AutoSize = true;
            this.cloudProjectShareProjectCheckBox.Location = new System.Drawing.Point(150, 31);
            this.cloudProjectShareProjectCheckBox.Margin = new System.Windows.Forms.Padding(0, 10, 0, 1);
            this.cloudProjectShareProjectCheckBox.Name = "cloudProjectShareProjectCheckBox";
            this.cloudProjectShareProjectCheckBox.Size = new System.Drawing.Size(181, 19);
            this.cloudProjectShareProjectCheckBox.TabIndex = 4;
            this.cloudProjectShareProjectCheckBox.Text = "Nach dem Anlegen freigeben";
            this.cloudProjectShareProjectCheckBox.UseVisualStyleBackColor = true;
            // 
            // cloudProjectNameTextEditor
            // 
            this.cloudProjectNameTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cloudProjectNameTextEditor.Location = new System.Drawing.Point(150, 0);
            this.cloudProjectNameTextEditor.Name = "cloudProjectNameTextEditor";
            this.cloudProjectNameTextEditor.Size = new System.Drawing.Size(443, 21);
            this.cloudProjectNameTextEditor.TabIndex = 3;
            this.cloudProjectNameTextEditor.Tag = "";
            this.cloudProjectNameTextEditor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.projectNameTextEditor_KeyDown);
            // 
            // cloudProjectNameLabel
            // 
            this.cloudProjectNameLabel.Location = new System.Drawing.Point(0, 2);
            this.cloudProjectNameLabel.Name = "cloudProjectNameLabel";
            this.cloudProjectNameLabel.Size = new System.Drawing.Size(77, 15);
            this.cloudProjectNameLabel.TabIndex = 2;
            this.cloudProjectNameLabel.Text = "Projektname:";
            // 
            // sqliteProjectTabPageControl
            // 
            this.sqliteProjectTabPageControl.Controls.Add(this.sqliteProjectFolderValueLabel);
            this.sqliteProjectTabPageControl.Controls.Add(this.sqliteProjectFolderLabel);
            this.sqliteProjectTabPageControl.Controls.Add(this.sqliteProjectNameTextEditor);
            this.sqliteProjectTabPageControl.Controls.Add(this.sqliteProjectNameLabel);
            this.sqliteProjectTabPageControl.Location = new System.Drawing.Point(0, 0);
            this.sqliteProjectTabPageControl.Name = "sqliteProjectTabPageControl";
            this.sqliteProjectTabPageControl.Size = new System.Drawing.Size(594, 83);
            // 
            // sqliteProjectFolderValueLabel
            // 
            this.sqliteProjectFolderValueLabel.Location = new System.Drawing.Point(147, 27);
            this.sqliteProjectFolderValueLabel.Name = "sqliteProjectFolderValueLabel";
            this.sqliteProjectFolderValueLabel.Size = new System.Drawing.Size(54, 15);
            this.sqliteProjectFolderValueLabel.TabIndex = 3;
            this.sqliteProjectFolderValueLabel.Text = "Standard";
            // 
            // sqliteProjectFolderLabel
            // 
            this.sqliteProjectFolderLabel.AutoSize = false;
            this.sqliteProjectFolderLabel.Location = new System.Drawing.Point(0, 27);
            this.sqliteProjectFolderLabel.Margin = new System.Windows.Forms.Padding(0, 10, 5, 0);
            this.sqliteProjectFolderLabel.Name = "sqliteProjectFolderLabel";
            this.sqliteProjectFolderLabel.Size = new System.Drawing.Size(142, 38);
            this.sqliteProjectFolderLabel.Style = ZenlaNia.Controls.LabelStyle.Link;
            this.sqliteProjectFolderLabel.TabIndex = 2;
            this.sqliteProjectFolderLabel.TabStop = true;
            this.sqliteProjectFolderLabel.Text = "Speicherort:";
            this.sqliteProjectFolderLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.sqlliteProjectFolderLabel_LinkClicked);
            // 
            // sqliteProjectNameTextEditor
            // 
            this.sqliteProjectNameTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sqliteProjectNameTextEditor.Location = new System.Drawing.Point(150, 0);
            this.sqliteProjectNameTextEditor.Name = "sqliteProjectNameTextEditor";
            this.sqliteProjectNameTextEditor.Size = new System.Drawing.Size(443, 21);
            this.sqliteProjectNameTextEditor.TabIndex = 1;
            this.sqliteProjectNameTextEditor.Tag = "ProjectName";
            this.sqliteProjectNameTextEditor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.projectNameTextEditor_KeyDown);
            // 
            // sqliteProjectNameLabel
            // 
            this.sqliteProjectNameLabel.Location = new System.Drawing.Point(0, 2);
            this.sqliteProjectNameLabel.Name = "sqliteProjectNameLabel";
            this.sqliteProjectNameLabel.Size = new System.Drawing.Size(77, 15);
            this.sqliteProjectNameLabel.TabIndex = 0;
            this.sqliteProjectNameLabel.Text = "Projektname:";
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(594, 83);
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(418, 342);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(85, 23);
            this.okButton.TabIndex = 3;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelledButton
            // 
            this.cancelledButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelledButton.Location = new System.Drawing.Point(509, 342);
            this.cancelledButton.Name = "cancelledButton";
            this.cancelledButton.Size = new System.Drawing.Size(85, 23);
            this.cancelledButton.TabIndex = 4;
            this.cancelledButton.Text = "Cancel";
            // 
            // paddingPanel
            // 
            this.paddingPanel.Controls.Add(this.sqlServerProjectPanel);
            this.paddingPanel.Controls.Add(this.cloudProjectPanel);
            this.paddingPanel.Controls.Add(this.contentPanel);
            this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.paddingPanel.Location = new System.Drawing.Point(0, 0);
            this.paddingPanel.Name = "paddingPanel";
            this.paddingPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
            this.paddingPanel.Size = new System.Drawing.Size(634, 395);
            this.paddingPanel.TabIndex = 0;
            // 
            // sqlServerProjectPanel
            // 
            this.sqlServerProjectPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sqlServerProjectPanel.Controls.Add(this.sqlServerProjectDescriptionLabel);
            this.sqlServerProjectPanel.Controls.Add(this.sqlServerProjectTitleLabel);
            this.sqlServerProjectPanel.Controls.Add(this.sqlServerProjectPictureBox);
            this.sqlServerProjectPanel.Location = new System.Drawing.Point(20, 172);
            this.sqlServerProjectPanel.Name = "sqlServerProjectPanel";
            this.sqlServerProjectPanel.Size = new System.Drawing.Size(594, 70);
            this.sqlServerProjectPanel.TabIndex = 0;
            this.sqlServerProjectPanel.Tag = "DesktopSqlServer";
            this.sqlServerProjectPanel.Click += new System.EventHandler(this.Control_Click);
            this.sqlServerProjectPanel.Enter += new System.EventHandler(this.Control_Click);
            this.sqlServerProjectPanel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Control_Click);
            // 
            // sqlServerProjectDescriptionLabel
            // 
            this.sqlServerProjectDescriptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sqlServerProjectDescriptionLabel.AutoSize = false;
            this.sqlServerProjectDescriptionLabel.Location = new System.Drawing.Point(43, 27);
            this.sqlServerProjectDescriptionLabel.Name = "sqlServerProjectDescriptionLabel";
            this.sqlServerProjectDescriptionLabel.Size = new System.Drawing.Size(547, 33);
            this.sqlServerProjectDescriptionLabel.TabIndex = 2;
            this.sqlServerProjectDescriptionLabel.Tag = "DesktopSqlServer";
            this.sqlServerProjectDescriptionLabel.Text = "Große Teams können mit dem DBServer-Projekten auf einem Datenbankserver effizient z" +
    "usammenarbeiten.";
            this.sqlServerProjectDescriptionLabel.Click += new System.EventHandler(this.Control_Click);
            this.sqlServerProjectDescriptionLabel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Control_Click);
            // 
            // sqlServerProjectTitleLabel
            // 
            this.sqlServerProjectTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sqlServerProjectTitleLabel.AutoSize = false;
            this.sqlServerProjectTitleLabel.Location = new System.Drawing.Point(42, 5);
            this.sqlServerProjectTitleLabel.Name = "sqlServerProjectTitleLabel";
            this.sqlServerProjectTitleLabel.Size = new System.Drawing.Size(547, 21);
            this.sqlServerProjectTitleLabel.Style = ZenlaNia.Controls.LabelStyle.Heading3;
            this.sqlServerProjectTitleLabel.TabIndex = 1;
            this.sqlServerProjectTitleLabel.Tag = "DesktopSqlServer";
            this.sqlServerProjectTitleLabel.Text = "DBServer-Projekt";
            this.sqlServerProjectTitleLabel.Click += new System.EventHandler(this.Control_Click);
            this.sqlServerProjectTitleLabel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Control_Click);
            // 
            // sqlServerProjectPictureBox
            // 
            this.sqlServerProjectPictureBox.BackgroundImage = global::ZenlaNia.Citavi.Shell.Properties.Resources.ProjectType_SqlServer_32;
            this.sqlServerProjectPictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.sqlServerProjectPictureBox.Location = new System.Drawing.Point(5, 5);
            this.sqlServerProjectPictureBox.Margin = new System.Windows.Forms.Padding(5);
            this.sqlServerProjectPictureBox.Name = "sqlServerProjectPictureBox";
            this.sqlServerProjectPictureBox.Size = new System.Drawing.Size(32, 32);
            this.sqlServerProjectPictureBox.TabIndex = 0;
            this.sqlServerProjectPictureBox.TabStop = false;
            this.sqlServerProjectPictureBox.Tag = "DesktopSqlServer";
            this.sqlServerProjectPictureBox.Click += new System.EventHandler(this.Control_Click);
            this.sqlServerProjectPictureBox.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Control_Click);
            // 
            // cloudProjectPanel
            // 
            this.cloudProjectPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cloudProjectPanel.Controls.Add(this.cloudProjectDescriptionLabel);
            this.cloudProjectPanel.Controls.Add(this.cloudProjectTitleLabel);
            this.cloudProjectPanel.Controls.Add(this.cloudProjectPictureBox);
            this.cloudProjectPanel.Location = new System.Drawing.Point(20, 20);
            this.cloudProjectPanel.Name = "cloudProjectPanel";
            this.cloudProjectPanel.Size = new System.Drawing.Size(594, 70);
            this.cloudProjectPanel.TabIndex = 0;
            this.cloudProjectPanel.Tag = "DesktopCloud";
            this.cloudProjectPanel.Click += new System.EventHandler(this.Control_Click);
            this.cloudProjectPanel.Enter += new System.EventHandler(this.Control_Click);
            this.cloudProjectPanel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Control_Click);
            // 
            // cloudProjectDescriptionLabel
            // 
            this.cloudProjectDescriptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cloudProjectDescriptionLabel.AutoSize = false;
            this.cloudProjectDescriptionLabel.Location = new System.Drawing.Point(43, 27);
            this.cloudProjectDescriptionLabel.Name = "cloudProjectDescriptionLabel";
            this.cloudProjectDescriptionLabel.Size = new System.Drawing.Size(547, 33);
            this.cloudProjectDescriptionLabel.TabIndex = 2;
            this.cloudProjectDescriptionLabel.Tag = "DesktopCloud";
            this.cloudProjectDescriptionLabel.Text = "Cloud-Projekte können Sie auf jedem Computer mit Citavi 6 öffnen und bei Bedarf w" +
    "eltweit freigeben.";
            this.cloudProjectDescriptionLabel.Click += new System.EventHandler(this.Control_Click);
            this.cloudProjectDescriptionLabel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Control_Click);
            // 
            // cloudProjectTitleLabel
            // 
            this.cloudProjectTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cloudProjectTitleLabel.AutoSize = false;
            this.cloudProjectTitleLabel.Location = new System.Drawing.Point(42, 5);
            this.cloudProjectTitleLabel.Name = "cloudProjectTitleLabel";
            this.cloudProjectTitleLabel.Size = new System.Drawing.Size(547, 21);
            this.cloudProjectTitleLabel.Style = ZenlaNia.Controls.LabelStyle.Heading3;
            this.cloudProjectTitleLabel.TabIndex = 1;
            this.cloudProjectTitleLabel.Tag = "DesktopCloud";
            this.cloudProjectTitleLabel.Text = "Cloud-Projekt";
            this.cloudProjectTitleLabel.Click += new System.EventHandler(this.Control_Click);
            this.cloudProjectTitleLabel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Control_Click);
            // 
            // cloudProjectPictureBox
            // 
            this.cloudProjectPictureBox.BackgroundImage = global::ZenlaNia.Citavi.Shell.Properties.Resources.ProjectType_Cloud_32;
            this.cloudProjectPictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.cloudProjectPictureBox.Location = new System.Drawing.Point(5, 5);
            this.cloudProjectPictureBox.Margin = new System.Windows.Forms.Padding(5);
            this.cloudProjectPictureBox.Name = "cloudProjectPictureBox";
            this.cloudProjectPictureBox.Size = new System.Drawing.Size(32, 32);
            this.cloudProjectPictureBox.TabIndex = 0;
            this.cloudProjectPictureBox.TabStop = false;
            this.cloudProjectPictureBox.Tag = "DesktopCloud";
            this.cloudProjectPictureBox.Click += new System.EventHandler(this.Control_Click);
            this.cloudProjectPictureBox.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Control_Click);
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.createProjectTabControl);
            this.contentPanel.Controls.Add(this.openProjectPanel);
            this.contentPanel.Controls.Add(this.okButton);
            this.contentPanel.Controls.Add(this.cancelledButton);
            this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPanel.Location = new System.Drawing.Point(20, 20);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Size = new System.Drawing.Size(594, 365);
            this.contentPanel.TabIndex = 0;
            // 
            // createProjectTabControl
            // 
            this.createProjectTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.createProjectTabControl.Controls.Add(this.ultraTabSharedControlsPage1);
            this.createProjectTabControl.Controls.Add(this.sqliteProjectTabPageControl);
            this.createProjectTabControl.Controls.Add(this.cloudProjectTabPageControl);
            this.createProjectTabControl.Controls.Add(this.ultraTabPageControl1);
            this.createProjectTabControl.InterRowSpacing = new Infragistics.Win.DefaultableInteger(0);
            this.createProjectTabControl.InterTabSpacing = new Infragistics.Win.DefaultableInteger(0);
            this.createProjectTabControl.Location = new System.Drawing.Point(0, 245);
            this.createProjectTabControl.Margin = new System.Windows.Forms.Padding(3, 20, 3, 3);
            this.createProjectTabControl.Name = "createProjectTabControl";
            this.createProjectTabControl.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.createProjectTabControl.Size = new System.Drawing.Size(594, 83);
            this.createProjectTabControl.SpaceAfterTabs = new Infragistics.Win.DefaultableInteger(0);
            this.createProjectTabControl.SpaceBeforeTabs = new Infragistics.Win.DefaultableInteger(0);
            this.createProjectTabControl.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Wizard;
            this.createProjectTabControl.TabIndex = 6;
            ultraTab1.Key = "DesktopCloud";
            ultraTab1.TabPage = this.cloudProjectTabPageControl;
            ultraTab1.Text = "DesktopCloud";
            ultraTab2.Key = "DesktopSQLite";
            ultraTab2.TabPage = this.sqliteProjectTabPageControl;
            ultraTab2.Text = "DesktopSQLite";
            ultraTab3.Key = "DesktopSqlServer";
            ultraTab3.TabPage = this.ultraTabPageControl1;
            ultraTab3.Text = "DesktopSqlServer";
            this.createProjectTabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3});
            this.createProjectTabControl.TabStop = false;
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(594, 83);
            // 
            // openProjectPanel
            // 
            this.openProjectPanel.Controls.Add(this.sqliteProjectPanel);
            this.openProjectPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.openProjectPanel.Location = new System.Drawing.Point(0, 0);
            this.openProjectPanel.Name = "openProjectPanel";
            this.openProjectPanel.Size = new System.Drawing.Size(594, 225);
            this.openProjectPanel.TabIndex = 5;
            // 
            // sqliteProjectPanel
            // 
            this.sqliteProjectPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sqliteProjectPanel.Controls.Add(this.sqliteProjectDescriptionLabel);
            this.sqliteProjectPanel.Controls.Add(this.sqliteProjectTitleLabel);
            this.sqliteProjectPanel.Controls.Add(this.sqliteProjectPictureBox);
            this.sqliteProjectPanel.Location = new System.Drawing.Point(0, 76);
            this.sqliteProjectPanel.Name = "sqliteProjectPanel";
            this.sqliteProjectPanel.Size = new System.Drawing.Size(594, 70);
            this.sqliteProjectPanel.TabIndex = 0;
            this.sqliteProjectPanel.Tag = "DesktopSQLite";
            this.sqliteProjectPanel.Click += new System.EventHandler(this.Control_Click);
            this.sqliteProjectPanel.Enter += new System.EventHandler(this.Control_Click);
            this.sqliteProjectPanel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Control_Click);
            // 
            // sqliteProjectDescriptionLabel
            // 
            this.sqliteProjectDescriptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sqliteProjectDescriptionLabel.AutoSize = false;
            this.sqliteProjectDescriptionLabel.Location = new System.Drawing.Point(43, 27);
            this.sqliteProjectDescriptionLabel.Name = "sqliteProjectDescriptionLabel";
            this.sqliteProjectDescriptionLabel.Size = new System.Drawing.Size(547, 33);
            this.sqliteProjectDescriptionLabel.TabIndex = 2;
            this.sqliteProjectDescriptionLabel.Tag = "DesktopSQLite";
            this.sqliteProjectDescriptionLabel.Text = "Lokale Projekte werden auf Ihrer Festplatte oder einem Netzlaufwerk angelegt. Sie" +
    " sind für Einzelnutzer und kleine Teams gedacht.";
            this.sqliteProjectDescriptionLabel.Click += new System.EventHandler(this.Control_Click);
            this.sqliteProjectDescriptionLabel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Control_Click);
            // 
            // sqliteProjectTitleLabel
            // 
            this.sqliteProjectTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sqliteProjectTitleLabel.AutoSize = false;
            this.sqliteProjectTitleLabel.Location = new System.Drawing.Point(42, 5);
            this.sqliteProjectTitleLabel.Name = "sqliteProjectTitleLabel";
            this.sqliteProjectTitleLabel.Size = new System.Drawing.Size(547, 21);
            this.sqliteProjectTitleLabel.Style = ZenlaNia.Controls.LabelStyle.Heading3;
            this.sqliteProjectTitleLabel.TabIndex = 1;
            this.sqliteProjectTitleLabel.Tag = "DesktopSQLite";
            this.sqliteProjectTitleLabel.Text = "Lokales Projekt";
            this.sqliteProjectTitleLabel.Click += new System.EventHandler(this.Control_Click);
            this.sqliteProjectTitleLabel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Control_Click);
            // 
            // sqliteProjectPictureBox
            // 
            this.sqliteProjectPictureBox.BackgroundImage = global::ZenlaNia.Citavi.Shell.Properties.Resources.ProjectType_SQLite_32;
            this.sqliteProjectPictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.sqliteProjectPictureBox.Location = new System.Drawing.Point(5, 5);
            this.sqliteProjectPictureBox.Margin = new System.Windows.Forms.Padding(5);
            this.sqliteProjectPictureBox.Name = "sqliteProjectPictureBox";
            this.sqliteProjectPictureBox.Size = new System.Drawing.Size(32, 32);
            this.sqliteProjectPictureBox.TabIndex = 0;
            this.sqliteProjectPictureBox.TabStop = false;
            this.sqliteProjectPictureBox.Tag = "DesktopSQLite";
            this.sqliteProjectPictureBox.Click += new System.EventHandler(this.Control_Click);
            this.sqliteProjectPictureBox.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Control_Click);
            // 
            // CreateProjectDialogEx
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelledButton;
            this.ClientSize = new System.Drawing.Size(634, 395);
            this.Controls.Add(this.paddingPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 300);
            this.Name = "CreateProjectDialogEx";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Neues Projekt";
            this.cloudProjectTabPageControl.ResumeLayout(false);
            this.cloudProjectTabPageControl.PerformLayout();
            this.sqliteProjectTabPageControl.ResumeLayout(false);
            this.sqliteProjectTabPageControl.PerformLayout();
            this.paddingPanel.ResumeLayout(false);
            this.sqlServerProjectPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sqlServerProjectPictureBox)).EndInit();
            this.cloudProjectPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cloudProjectPictureBox)).EndInit();
            this.contentPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.createProjectTabControl)).EndInit();
            this.createProjectTabControl.ResumeLayout(false);
            this.openProjectPanel.ResumeLayout(false);
            this.sqliteProjectPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sqliteProjectPictureBox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
