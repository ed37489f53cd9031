/*
 * Offers a choice between two project types, a cloud project and a local SQLite project, and
 * collects the details the caller reads after the dialog closes with OK: the selected type, a
 * project name, a folder path and a share flag. Each type is a clickable panel, and each panel has
 * a tab page that holds its input fields. OnLoad calls Initialize, which registers the selectable
 * panels, fills both name editors with the old file name and picks a default type. Clicks, Up/Down
 * keys and Return all go through SelectProjectControl or the OK handler. UpdateGui then enables OK
 * only while the selected type's name is non-empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZenlaNia.Drawing;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Citavi.Shell.Properties;
using Label = ZenlaNia.Controls.Label;
using ToolTip = System.Windows.Forms.ToolTip;
using Control2 = ZenlaNia.Controls.Control2;
using LabelStyle = ZenlaNia.Controls.LabelStyle;
using Keys = System.Windows.Forms.Keys;
using Microsoft.WindowsAPICodePack.Dialogs;

namespace ZenlaNia.Citavi.Shell
{
    public class ConvertSQLiteProjectDialog : ZenlaNia.Controls.FormBase
    {
        #region Fields

        /// <summary>
        /// Holds the types the user can select. SelectNextProjectControl cycles through them in the
        /// dictionary's enumeration order. A type that is absent here (cloud when accounts are
        /// disabled) can never become ProjectType.
        /// </summary>
        private readonly Dictionary<ProjectType, Panel> _projectPanels = new Dictionary<ProjectType, Panel>();
         
        /// <summary>
        /// Supplies the default project name for both name editors in Initialize.
        /// </summary>
        private string _oldProjectFileName;
        #endregion
        #region Constructors

        internal ConvertSQLiteProjectDialog(System.Windows.Forms.Form dialogOwner,string oldProjectFileName)
            : base(dialogOwner)
        {
            _oldProjectFileName = oldProjectFileName;

            InitializeComponent();
            cloudProjectPictureBox.BackgroundImage = Control2.ScaleBitmap((Bitmap)cloudProjectPictureBox.BackgroundImage);
            sqliteProjectPictureBox.BackgroundImage = Control2.ScaleBitmap((Bitmap)sqliteProjectPictureBox.BackgroundImage);
        }

        #endregion

        #region Overrides
        protected override void OnLoad(EventArgs e)
        {
            // Initialize runs before base.OnLoad, so the panel map, the prefilled names and the
            // selection already exist when the base form's load handling runs.
            Initialize();
            base.OnLoad(e);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Up and Down are consumed here, before the focused text editor sees them, and they
            // move the selection between panels instead of the caret.
            if (keyData == Keys.Up || keyData == Keys.Down)
            {
                SelectNextProjectControl(keyData == Keys.Down);
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion

        #region Properties
        public string FolderPath { get; private set; }
        /// <summary>
        /// Reads whichever name editor belongs to the selected type. It returns null while no type
        /// is selected.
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

        /// <summary>
        /// Stays null until SelectProjectControl assigns a type that is registered in
        /// _projectPanels.
        /// </summary>
        internal ProjectType? ProjectType { get; private set; }

        /// <summary>
        /// The caller reads this after OK. Only the cloud tab shows this check box.
        /// </summary>
        internal bool ShowShareCloudProjectDialog
        {
            get { return cloudProjectShareProjectCheckBox.Checked; }
        }

        #endregion

        #region Methods

        public override void Localize()
        {
            ZenlaNia.Controls.LocalizationSupport.LocalizeControls(this, cancelledButton);
            titleLabel.Value = ZenlaNia.Resources.ControlTexts.ConvertSQLiteProjectDialog_titleLabel;
            cloudProjectShareProjectCheckBox.Text = ZenlaNia.Resources.ControlTexts.CreateProjectDialogEx_cloudProjectShareProjectCheckBox;
            cloudProjectShareProjectLabel.Text = ZenlaNia.Resources.ControlTexts.CreateProjectDialogEx_cloudProjectShareProjectLabel;
            cloudProjectTitleLabel.Text = ZenlaNia.Resources.ControlTexts.CreateProjectDialogEx_cloudProjectTitleLabel_Recommended;
            sqliteProjectTitleLabel.Text = ZenlaNia.Resources.ControlTexts.CreateProjectDialogEx_sqliteProjectTitleLabel;
            sqliteProjectDescriptionLabel.Text = ZenlaNia.Resources.ControlTexts.CreateProjectDialogEx_sqliteProjectDescriptionLabel;
            sqliteProjectFolderLabel.Text = ZenlaNia.Resources.ControlTexts.CopyProjectDialog_sqliteProjectFolderLabel;
            sqliteProjectNameLabel.Text = ZenlaNia.Resources.ControlTexts.CopyOrMoveToProjectWizard_projectNameLabel;
            cloudProjectNameLabel.Text = ZenlaNia.Resources.ControlTexts.CopyOrMoveToProjectWizard_projectNameLabel;
            sqliteProjectFolderValueLabel.Text = ZenlaNia.Resources.Strings.Default;
            // Tests the same flag that Initialize uses to disable the cloud panel, so the
            // description can match that state.
            if (AdminSettings.DisableCitaviAccount)
            {
                cloudProjectDescriptionLabel.Text = ZenlaNia.Resources.ControlTexts.CreateProjectDialogEx_cloudProjectDescriptionLabel_Disabled;
            }
            else
            {
                cloudProjectDescriptionLabel.Text = ZenlaNia.Resources.ControlTexts.CreateProjectDialogEx_cloudProjectDescriptionLabel;
            }
             
            base.Localize();
        }

        private void Initialize()
        {
            // When accounts are allowed, cloud is registered first and preselected. Otherwise its
            // panel is disabled and never registered, so clicks on its children are ignored by
            // SelectProjectControl.
            if (!AdminSettings.DisableCitaviAccount)
            {
                _projectPanels.Add(Citavi.ProjectType.DesktopCloud, cloudProjectPanel);
                SelectProjectControl(Citavi.ProjectType.DesktopCloud);
            }
            else
            {
                cloudProjectPanel.Enabled = false;
            }
            // The configured projects folder is the starting FolderPath. The tooltip shows this
            // full path behind the "Default" label text.
            FolderPath = Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Projects);
            sqliteProjectNameTextEditor.Text = _oldProjectFileName;
            cloudProjectNameTextEditor.Text = _oldProjectFileName;
            // SQLite is registered after cloud, so cycling goes cloud, then SQLite.
            _projectPanels.Add(Citavi.ProjectType.DesktopSQLite, sqliteProjectPanel);
          
            projectFolderToolTip.SetToolTip(sqliteProjectFolderValueLabel, FolderPath);

            // ProjectType is still null only if cloud was not registered. In that case SQLite
            // becomes the default.
            if (!ProjectType.HasValue)
                SelectProjectControl(Citavi.ProjectType.DesktopSQLite);
          
        }

        private void SelectNextProjectControl(bool forward)
        {
            // Example with both panels: SQLite is at index 1, and Down makes it 2. That is past
            // Count - 1 = 1, so it wraps to 0 (cloud). Up from index 0 gives -1, which wraps to 1.
            var currentIndex = _projectPanels.FindIndex(i => i.Key == ProjectType);
            if (forward)
                currentIndex++;
            else
                currentIndex--;

            if (currentIndex < 0)
                currentIndex = _projectPanels.Count - 1;

            if (currentIndex > _projectPanels.Count - 1)
                currentIndex = 0;

            SelectProjectControl(_projectPanels.ElementAt(currentIndex).Key);

        }
        private void SelectProjectControl(ProjectType tag)
        {
            // Ignores unregistered types, for example cloud from a panel click while accounts are
            // disabled.
            if (!_projectPanels.ContainsKey(tag))
                return;
            ProjectType = tag;

            var panel = _projectPanels[ProjectType.Value];
            // The selected panel turns blue and every other registered panel is reset to white, so
            // only one panel is highlighted.
            panel.BackColor = KnownColors.Blue;

            _projectPanels
              .Where(i => i.Key != ProjectType)
              .ForEach(i => i.Value.BackColor = KnownColors.White);

            // The tab keys are "DesktopCloud" and "DesktopSQLite", the enum member names. ToString
            // on the nullable yields that name. Renaming either side breaks this lookup.
            createProjectTabControl.Tabs[ProjectType.ToString()].Selected = true;

            // Focus moves to the name editor of the chosen type, so typing goes straight into it.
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

        /// <summary>
        /// OK is enabled only when the selected type's name editor has text. With no selection,
        /// neither case matches and the button keeps its current state.
        /// </summary>
        protected override void UpdateGui()
        {
            switch (ProjectType)
            {
                case Citavi.ProjectType.DesktopCloud:
                    okButton.Enabled = cloudProjectNameTextEditor.Text.Length > 0;
                    break;
                case Citavi.ProjectType.DesktopSQLite:
                    okButton.Enabled = sqliteProjectNameTextEditor.Text.Length > 0;
                    break;
            }
            base.UpdateGui();
        }

        #endregion

        #region Event Handler
        private void okButton_Click(object sender, EventArgs e)
        {
            // This only sets the result. The caller then reads ProjectType, ProjectName,
            // FolderPath and ShowShareCloudProjectDialog.
            DialogResult = DialogResult.OK;
        }

        private void Control_Click(object sender, EventArgs e)
        {
            // The designer sets each panel and its picture, title and description to the Tag
            // "DesktopCloud" or "DesktopSQLite". That string is parsed into the enum.
            var tag = ((Control)sender).Tag;
            SelectProjectControl(tag.ToString().ParseEnum<ProjectType>());
        }
        /// <summary>
        /// Mirrors ProcessCmdKey for Up/Down and marks the key handled. Return acts like OK.
        /// </summary>
        private void projectNameTextEditor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                SelectNextProjectControl(e.KeyCode == Keys.Down);
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Return && !String.IsNullOrEmpty(ProjectName))
            {
                // Return only confirms when the selected type has a non-empty name, which is the
                // same rule UpdateGui uses for the OK button.
                okButton_Click(sender, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Lets the user pick a folder for the local project. The label then shows either "Default"
        /// or the chosen path.
        /// </summary>
        private void sqlliteProjectFolderLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The default folder is read again here so the choice can be compared against it.
            var defaultFolder = Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Projects);
            using (var dialog = new CommonOpenFileDialog())
            {
                dialog.IsFolderPicker = true;
                // The picker opens at the current FolderPath, which may be a folder chosen
                // earlier.
                dialog.InitialDirectory = FolderPath;
                // Cancelling leaves FolderPath, the label and the tooltip unchanged.
                if (dialog.ShowDialog(Handle) != CommonFileDialogResult.Ok)
                    return;

                // This is an exact string comparison. A path that differs from the default only in
                // letter case or a trailing separator is treated as a custom folder.
                if (String.Equals(defaultFolder, dialog.FileName))
                {
                    sqliteProjectFolderValueLabel.Text = ZenlaNia.Resources.Strings.Default;
                }
                else
                {
                    sqliteProjectFolderValueLabel.Text = dialog.FileName;
                }

                FolderPath = dialog.FileName;
                // A custom path is already shown in full by the label, so the tooltip is dropped.
                // The default path is hidden behind "Default", so it gets the tooltip back.
                if (FolderPath != defaultFolder)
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

        #region Component-Designer-Generated-Code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        private ZenlaNia.Controls.Button okButton;
        private ZenlaNia.Controls.Button cancelledButton;
        private Panel paddingPanel;
        private ToolTip projectFolderToolTip;
        private Panel buttonPanel;
        private Panel contentPanel;
        /// <summary>
        /// Shows one tab page per project type. Each tab's Key equals the enum name that
        /// SelectProjectControl looks up.
        /// </summary>
        private ZenlaNia.Controls.TabControl createProjectTabControl;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl sqliteProjectTabPageControl;
        private ZenlaNia.Controls.Label sqliteProjectFolderValueLabel;
        private ZenlaNia.Controls.Label sqliteProjectFolderLabel;
        private ZenlaNia.Controls.TextEditor sqliteProjectNameTextEditor;
        private ZenlaNia.Controls.Label sqliteProjectNameLabel;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl cloudProjectTabPageControl;
        private ZenlaNia.Controls.Label cloudProjectShareProjectLabel;
        private ZenlaNia.Controls.CheckBox cloudProjectShareProjectCheckBox;
        private ZenlaNia.Controls.TextEditor cloudProjectNameTextEditor;
        private ZenlaNia.Controls.Label cloudProjectNameLabel;
        private Panel openProjectPanel;
        private ZenlaNia.Controls.FormattedLinkLabel titleLabel;
        /// <summary>
        /// Its Tag, and the Tags of its children, name the cloud type for Control_Click. Initialize
        /// disables it when accounts are disabled.
        /// </summary>
        private Panel cloudProjectPanel;
        private ZenlaNia.Controls.Label cloudProjectDescriptionLabel;
        private ZenlaNia.Controls.Label cloudProjectTitleLabel;
        private PictureBox cloudProjectPictureBox;
        /// <summary>
        /// Its Tag, and the Tags of its children, name the SQLite type. It is always registered in
        /// _projectPanels.
        /// </summary>
        private Panel sqliteProjectPanel;
        private ZenlaNia.Controls.Label sqliteProjectDescriptionLabel;
        private ZenlaNia.Controls.Label sqliteProjectTitleLabel;
        private PictureBox sqliteProjectPictureBox;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConvertSQLiteProjectDialog));
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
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
            this.okButton = new ZenlaNia.Controls.Button();
            this.cancelledButton = new ZenlaNia.Controls.Button();
            this.paddingPanel = new System.Windows.Forms.Panel();
            this.contentPanel = new System.Windows.Forms.Panel();
            this.createProjectTabControl = new ZenlaNia.Controls.TabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.openProjectPanel = new System.Windows.Forms.Panel();
            this.titleLabel = new ZenlaNia.Controls.FormattedLinkLabel();
            this.cloudProjectPanel = new System.Windows.Forms.Panel();
            this.cloudProjectDescriptionLabel = new ZenlaNia.Controls.Label();
            this.cloudProjectTitleLabel = new ZenlaNia.Controls.Label();
            this.cloudProjectPictureBox = new System.Windows.Forms.PictureBox();
            this.sqliteProjectPanel = new System.Windows.Forms.Panel();
            this.sqliteProjectDescriptionLabel = new ZenlaNia.Controls.Label();
            this.sqliteProjectTitleLabel = new ZenlaNia.Controls.Label();
            this.sqliteProjectPictureBox = new System.Windows.Forms.PictureBox();
            this.buttonPanel = new System.Windows.Forms.Panel();
            this.projectFolderToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.cloudProjectTabPageControl.SuspendLayout();
            this.sqliteProjectTabPageControl.SuspendLayout();
            this.paddingPanel.SuspendLayout();
            this.contentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.createProjectTabControl)).BeginInit();
            this.createProjectTabControl.SuspendLayout();
            this.openProjectPanel.SuspendLayout();
            this.cloudProjectPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cloudProjectPictureBox)).BeginInit();
            this.sqliteProjectPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sqliteProjectPictureBox)).BeginInit();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // cloudProjectTabPageControl
            // 
            this.cloudProjectTabPageControl.Controls.Add(this.cloudProjectShareProjectLabel);
            this.cloudProjectTabPageControl.Controls.Add(this.cloudProjectShareProjectCheckBox);
            this.cloudProjectTabPageControl.Controls.Add(this.cloudProjectNameTextEditor);
            this.cloudProjectTabPageControl.Controls.Add(this.cloudProjectNameLabel);
            this.cloudProjectTabPageControl.Location = new System.Drawing.Point(0, 0);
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
            this.sqliteProjectTabPageControl.Location = new System.Drawing.Point(-10000, -10000);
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
            this.sqliteProjectFolderLabel.Location = new System.Drawing.Point(0, 27);
            this.sqliteProjectFolderLabel.Margin = new System.Windows.Forms.Padding(0, 10, 5, 0);
            this.sqliteProjectFolderLabel.Name = "sqliteProjectFolderLabel";
            this.sqliteProjectFolderLabel.Size = new System.Drawing.Size(70, 15);
            this.sqliteProjectFolderLabel.Style = ZenlaNia.Controls.LabelStyle.Strong;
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
            this.sqliteProjectNameTextEditor.Size = new System.Drawing.Size(444, 21);
            this.sqliteProjectNameTextEditor.TabIndex = 1;
            this.sqliteProjectNameTextEditor.Tag = "ProjectName";
            // 
            // sqliteProjectNameLabel
            // 
            this.sqliteProjectNameLabel.Location = new System.Drawing.Point(0, 2);
            this.sqliteProjectNameLabel.Name = "sqliteProjectNameLabel";
            this.sqliteProjectNameLabel.Size = new System.Drawing.Size(77, 15);
            this.sqliteProjectNameLabel.TabIndex = 0;
            this.sqliteProjectNameLabel.Text = "Projektname:";
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(418, 0);
            this.okButton.Margin = new System.Windows.Forms.Padding(0);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(85, 23);
            this.okButton.TabIndex = 3;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelledButton
            // 
            this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelledButton.Location = new System.Drawing.Point(509, 0);
            this.cancelledButton.Name = "cancelledButton";
            this.cancelledButton.Size = new System.Drawing.Size(85, 23);
            this.cancelledButton.TabIndex = 4;
            this.cancelledButton.Text = "Cancel";
            // 
            // paddingPanel
            // 
            this.paddingPanel.Controls.Add(this.contentPanel);
            this.paddingPanel.Controls.Add(this.buttonPanel);
            this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.paddingPanel.Location = new System.Drawing.Point(0, 0);
            this.paddingPanel.Name = "paddingPanel";
            this.paddingPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
            this.paddingPanel.Size = new System.Drawing.Size(634, 426);
            this.paddingPanel.TabIndex = 0;
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.createProjectTabControl);
            this.contentPanel.Controls.Add(this.openProjectPanel);
            this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPanel.Location = new System.Drawing.Point(20, 20);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Size = new System.Drawing.Size(594, 373);
            this.contentPanel.TabIndex = 8;
            // 
            // createProjectTabControl
            // 
            this.createProjectTabControl.Controls.Add(this.ultraTabSharedControlsPage1);
            this.createProjectTabControl.Controls.Add(this.sqliteProjectTabPageControl);
            this.createProjectTabControl.Controls.Add(this.cloudProjectTabPageControl);
            this.createProjectTabControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.createProjectTabControl.InterRowSpacing = new Infragistics.Win.DefaultableInteger(0);
            this.createProjectTabControl.InterTabSpacing = new Infragistics.Win.DefaultableInteger(0);
            this.createProjectTabControl.Location = new System.Drawing.Point(0, 290);
            this.createProjectTabControl.Margin = new System.Windows.Forms.Padding(3, 20, 3, 3);
            this.createProjectTabControl.Name = "createProjectTabControl";
            this.createProjectTabControl.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.createProjectTabControl.Size = new System.Drawing.Size(594, 83);
            this.createProjectTabControl.SpaceAfterTabs = new Infragistics.Win.DefaultableInteger(0);
            this.createProjectTabControl.SpaceBeforeTabs = new Infragistics.Win.DefaultableInteger(0);
            this.createProjectTabControl.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.ButtonSide;
            this.createProjectTabControl.TabIndex = 6;
            ultraTab1.Key = "DesktopCloud";
            ultraTab1.TabPage = this.cloudProjectTabPageControl;
            ultraTab1.Text = "DesktopCloud";
            ultraTab2.Key = "DesktopSQLite";
            ultraTab2.TabPage = this.sqliteProjectTabPageControl;
            ultraTab2.Text = "DesktopSQLite";
            this.createProjectTabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2});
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
            this.openProjectPanel.Controls.Add(this.titleLabel);
            this.openProjectPanel.Controls.Add(this.cloudProjectPanel);
            this.openProjectPanel.Controls.Add(this.sqliteProjectPanel);
            this.openProjectPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.openProjectPanel.Location = new System.Drawing.Point(0, 0);
            this.openProjectPanel.Name = "openProjectPanel";
            this.openProjectPanel.Size = new System.Drawing.Size(594, 255);
            this.openProjectPanel.TabIndex = 5;
            // 
            // titleLabel
            // 
            appearance1.FontData.UnderlineAsString = "True";
            this.titleLabel.ActiveLinkAppearance = appearance1;
            appearance2.FontData.BoldAsString = "False";
            appearance2.FontData.ItalicAsString = "False";
            appearance2.FontData.Name = "Segoe UI";
            appearance2.FontData.SizeInPoints = 9F;
            appearance2.FontData.StrikeoutAsString = "False";
            appearance2.FontData.UnderlineAsString = "False";
            this.titleLabel.Appearance = appearance2;
            appearance3.FontData.UnderlineAsString = "True";
            this.titleLabel.HotTrackLinkAppearance = appearance3;
            appearance4.FontData.UnderlineAsString = "False";
            appearance4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.titleLabel.LinkAppearance = appearance4;
            this.titleLabel.Location = new System.Drawing.Point(3, 3);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(588, 49);
            this.titleLabel.TabIndex = 1;
            this.titleLabel.TabStop = true;
            this.titleLabel.Value = resources.GetString("titleLabel.Value");
            appearance5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.titleLabel.VisitedLinkAppearance = appearance5;
            // 
            // cloudProjectPanel
            // 
            this.cloudProjectPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cloudProjectPanel.Controls.Add(this.cloudProjectDescriptionLabel);
            this.cloudProjectPanel.Controls.Add(this.cloudProjectTitleLabel);
            this.cloudProjectPanel.Controls.Add(this.cloudProjectPictureBox);
            this.cloudProjectPanel.Location = new System.Drawing.Point(0, 100);
            this.cloudProjectPanel.Name = "cloudProjectPanel";
            this.cloudProjectPanel.Size = new System.Drawing.Size(594, 70);
            this.cloudProjectPanel.TabIndex = 0;
            this.cloudProjectPanel.Tag = "DesktopCloud";
            this.cloudProjectPanel.Click += new System.EventHandler(this.Control_Click);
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
    "eltweit freigegeben.  ";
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
            this.cloudProjectTitleLabel.Style = ZenlaNia.Controls.LabelStyle.H2;
            this.cloudProjectTitleLabel.TabIndex = 1;
            this.cloudProjectTitleLabel.Tag = "DesktopCloud";
            this.cloudProjectTitleLabel.Text = "Cloud-Projekt (empfohlen)  ";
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
            // sqliteProjectPanel
            // 
            this.sqliteProjectPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sqliteProjectPanel.Controls.Add(this.sqliteProjectDescriptionLabel);
            this.sqliteProjectPanel.Controls.Add(this.sqliteProjectTitleLabel);
            this.sqliteProjectPanel.Controls.Add(this.sqliteProjectPictureBox);
            this.sqliteProjectPanel.Location = new System.Drawing.Point(0, 175);
            this.sqliteProjectPanel.Name = "sqliteProjectPanel";
            this.sqliteProjectPanel.Size = new System.Drawing.Size(594, 70);
            this.sqliteProjectPanel.TabIndex = 0;
            this.sqliteProjectPanel.Tag = "DesktopSQLite";
            this.sqliteProjectPanel.Click += new System.EventHandler(this.Control_Click);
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
    " sind für Einzelnutzer oder kleine Teams gedacht.";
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
            this.sqliteProjectTitleLabel.Style = ZenlaNia.Controls.LabelStyle.H2;
            this.sqliteProjectTitleLabel.TabIndex = 1;
            this.sqliteProjectTitleLabel.Tag = "DesktopSQLite";
            this.sqliteProjectTitleLabel.Text = "Lokales Projekt  ";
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
            // buttonPanel
            // 
            this.buttonPanel.Controls.Add(this.okButton);
            this.buttonPanel.Controls.Add(this.cancelledButton);
            this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonPanel.Location = new System.Drawing.Point(20, 393);
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.Size = new System.Drawing.Size(594, 23);
            this.buttonPanel.TabIndex = 7;
            // 
            // ConvertSQLiteProjectDialog
            // 
            this.CancelButton = this.cancelledButton;
            this.ClientSize = new System.Drawing.Size(634, 426);
            this.Controls.Add(this.paddingPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 300);
            this.Name = "ConvertSQLiteProjectDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Projekt konvertieren";
            this.cloudProjectTabPageControl.ResumeLayout(false);
            this.cloudProjectTabPageControl.PerformLayout();
            this.sqliteProjectTabPageControl.ResumeLayout(false);
            this.sqliteProjectTabPageControl.PerformLayout();
            this.paddingPanel.ResumeLayout(false);
            this.contentPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.createProjectTabControl)).EndInit();
            this.createProjectTabControl.ResumeLayout(false);
            this.openProjectPanel.ResumeLayout(false);
            this.cloudProjectPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cloudProjectPictureBox)).EndInit();
            this.sqliteProjectPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sqliteProjectPictureBox)).EndInit();
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
