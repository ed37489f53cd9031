/*
 * Runs the duplicate-project dialog, which lets the user copy the active project either as a cloud
 * project or as a local SQLite project. OnLoad captures the active project, and Initialize
 * registers the panels for the project types the admin settings allow, then preselects one of
 * them. On the first tab, panel clicks, arrow keys and the name editors all route through
 * SelectProjectControl, which sets ProjectType. When OK is pressed, HasNextStep decides between
 * closing the dialog and moving to a second tab, where RemoveSourceProject is chosen from the
 * panels stored in _removeSourceProjectPanels. The caller then reads ProjectType, ProjectName,
 * FolderPath, RemoveSourceProject and ShowShareCloudProjectDialog.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.WindowsAPICodePack.Dialogs;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using CitaviProjectType = ZenlaNia.Citavi.ProjectType;

namespace ZenlaNia.Citavi.Shell
{
  public partial class CopyProjectDialog : ZenlaNia.Controls.FormBase
  {
    /// <summary>
    /// Set in OnLoad before Initialize runs, so every method that reads it runs after load.
    /// </summary>
    private Project _project;
    /// <summary>
    /// Holds only the project types that are enabled, in insertion order, which is cloud first and
    /// then SQLite.
    /// </summary>
    private Dictionary<ProjectType, Panel> _projectPanels = new Dictionary<ProjectType, Panel>();
    /// <summary>
    /// Maps a remove-source choice to its panel: true means archive or delete, false means keep. It
    /// stays empty until InitializeRemoveSourceProjectPanels fills it for the second tab.
    /// </summary>
    private Dictionary<bool, Panel> _removeSourceProjectPanels = new Dictionary<bool, Panel>();

    internal CopyProjectDialog(Form dialogOwner)
      : base(dialogOwner)
    {
      InitializeComponent();
    }

    protected override void OnLoad(EventArgs e)
    {
      _project = Program.ActiveProjectShell.Project;
      Initialize();
      base.OnLoad(e);
    }

    /// <summary>
    /// Up and Down are always consumed here by returning true, so the base class never sees them.
    /// On the first tab they cycle through the project types, and on the second tabs they flip the
    /// remove-source choice.
    /// </summary>
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
      if (keyData == Keys.Up || keyData == Keys.Down)
      {
        switch (CurrentTab)
        {
          case TabKey.Initial:
            SelectNextProjectControl(keyData == Keys.Down);
            break;

          case TabKey.LocalToCloud:
          case TabKey.CloudToLocal:
            SelectNextRemoveSourceProjectControl(keyData == Keys.Down);
            break;
        }
        return true;
      }
      return base.ProcessCmdKey(ref msg, keyData);
    }

    private TabKey CurrentTab
    {
      // Parses the selected tab's key into TabKey, so the designer keys Initial, LocalToCloud and
      // CloudToLocal must match the enum names exactly, or Enum.Parse throws.
      get => (TabKey)Enum.Parse(typeof(TabKey), mainTabControl.SelectedTab.Key);
      set => mainTabControl.SelectedTab = mainTabControl.Tabs[value.ToString()];
    }

    public string FolderPath { get; private set; }

    /// <summary>
    /// Returns the text of the name editor for the selected type, or null while no type is
    /// selected.
    /// </summary>
    public string ProjectName
    {
      get
      {
        switch (ProjectType)
        {
          case CitaviProjectType.DesktopCloud:
            return cloudProjectNameTextEditor.Text;

          case CitaviProjectType.DesktopSQLite:
            return sqliteProjectNameTextEditor.Text;
        }
        return null;
      }
    }

    internal ProjectType? ProjectType { get; private set; }

    public bool RemoveSourceProject { get; private set; }

    internal bool ShowShareCloudProjectDialog
    {
      get { return cloudProjectShareProjectCheckBox.Checked; }
    }

    /// <summary>
    /// The admin settings choose between the normal and the disabled description texts for each
    /// option, matching the panels that Initialize disables.
    /// </summary>
    public override void Localize()
    {
      ZenlaNia.Controls.LocalizationSupport.LocalizeControls(this, new Control[]
      {
        archiveLocalProjectTitleLabel,
        cancelledButton,
        sqliteProjectTitleLabel,
        sqliteProjectFolderLabel,
        cloudProjectTitleLabel,
        cloudProjectShareProjectCheckBox,
        cloudProjectShareProjectLabel,
        localToCloudTitleLabel,
        keepLocalProjectTitleLabel,
        cloudToLocalTitleLabel,
        deleteCloudProjectTitleLabel,
        keepCloudProjectTitleLabel,
        keepCloudProjectDescriptionLabel
      });

      sqliteProjectNameLabel.Text = ControlTexts.CopyOrMoveToProjectWizard_projectNameLabel;
      cloudProjectNameLabel.Text = ControlTexts.CopyOrMoveToProjectWizard_projectNameLabel;
      sqliteProjectFolderValueLabel.Text = Strings.Default;

      archiveLocalProjectDescriptionLabel.Value = ControlTexts.CopyProjectDialog_archiveLocalProjectDescriptionLabel;
      keepLocalProjectDescriptionLabel.Value = ControlTexts.CopyProjectDialog_keepLocalProjectDescriptionLabel;
      deleteCloudProjectDescriptionLabel.Value = ControlTexts.CopyProjectDialog_deleteCloudProjectDescriptionLabel;
      keepCloudProjectDescriptionLabel.Value = ControlTexts.CopyProjectDialog_keepCloudProjectDescriptionLabel;

      if (ZenlaNia.Citavi.Settings.AdminSettings.DisableCitaviAccount)
      {
        cloudProjectDescriptionLabel.Text = ControlTexts.CopyProjectDialog_cloudProjectDescriptionLabel_Disabled;
      }
      else
      {
        cloudProjectDescriptionLabel.Text = ControlTexts.CopyProjectDialog_cloudProjectDescriptionLabel;
      }

      if (ZenlaNia.Citavi.Settings.AdminSettings.DisableNewLocalProjects)
      {
        sqliteProjectDescriptionLabel.Text = ControlTexts.CopyProjectDialog_sqliteProjectDescriptionLabel_Disabled;
      }
      else
      {
        sqliteProjectDescriptionLabel.Text = ControlTexts.CopyProjectDialog_sqliteProjectDescriptionLabel;
      }

      base.Localize();
    }

    /// <summary>
    /// Item1 says whether a second tab follows, and Item2 names that tab. Copying to the cloud from
    /// a SQLite project always leads to LocalToCloud, while copying from a SQL Server project leads
    /// there only if the current contact is Owner. Copying a cloud project to SQLite leads to
    /// CloudToLocal only for the Owner. Every other combination returns (false, null). A null
    /// ProjectRoleType becomes the enum default through GetValueOrDefault before the comparison
    /// with Owner.
    /// </summary>
    private (bool, TabKey?) HasNextStep()
    {
      switch (ProjectType)
      {
        case CitaviProjectType.DesktopCloud:
          switch (_project.ProjectType)
          {
            case CitaviProjectType.DesktopSQLite:
              return (true, TabKey.LocalToCloud);

            case CitaviProjectType.DesktopSqlServer:
              var currentContact = _project.Contacts.GetCurrentContact();
              return (currentContact != null && currentContact.ProjectRoleType.GetValueOrDefault() == ZenlaNia.Azure.ProjectRoleType.Owner, TabKey.LocalToCloud);
          }
          break;

        case CitaviProjectType.DesktopSQLite:
          if (_project.ProjectType == CitaviProjectType.DesktopCloud)
          {
            var contact = _project.Contacts.GetCurrentContact();
            return (contact != null && contact.ProjectRoleType.GetValueOrDefault() == ZenlaNia.Azure.ProjectRoleType.Owner, TabKey.CloudToLocal);
          }
          break;
      }
      return (false, null);
    }

    /// <summary>
    /// Cloud is preferred: SQLite is preselected only when cloud is disabled. If both are disabled,
    /// ProjectType stays null, the SelectProjectControl call below returns early because no panel
    /// is registered, and the focus goes to the OK button. FolderPath is left null when local
    /// projects are disabled.
    /// </summary>
    private void Initialize()
    {
      if (!ZenlaNia.Citavi.Settings.AdminSettings.DisableCitaviAccount)
      {
        _projectPanels.Add(CitaviProjectType.DesktopCloud, cloudProjectPanel);
        SelectProjectControl(CitaviProjectType.DesktopCloud);
      }
      else
      {
        cloudProjectPanel.Enabled = false;
      }

      if (!ZenlaNia.Citavi.Settings.AdminSettings.DisableNewLocalProjects)
      {
        FolderPath = Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Projects, null);
        _projectPanels.Add(CitaviProjectType.DesktopSQLite, sqliteProjectPanel);
        projectFolderToolTip.SetToolTip(sqliteProjectFolderValueLabel, FolderPath);
        if (!ProjectType.HasValue) SelectProjectControl(CitaviProjectType.DesktopSQLite);
      }
      else
      {
        sqliteProjectPanel.Enabled = false;
      }

      if (!ProjectType.HasValue)
      {
        SelectProjectControl(CitaviProjectType.DesktopCloud);
        ActiveControl = okButton;
      }

      // These are the panels for the true choice, highlighted in advance to match okButton_Click,
      // which sets RemoveSourceProject to true.
      archiveLocalProjectPanel.BackColor = KnownColors.Blue;
      deleteCloudProjectPanel.BackColor = KnownColors.Blue;
    }

    private void SelectNextProjectControl(bool forward)
    {
      // Navigation relies on the dictionary's insertion order, which is cloud first and then
      // SQLite, as added in Initialize. The index wraps at both ends; for example, Down from the
      // last of two panels gives 2, which wraps to 0. With no panels there is nothing to select.
      if (_projectPanels.Count == 0) return;
      var index = LinqUtility.FindIndex(_projectPanels, i => i.Key == ProjectType);

      if (forward) index++;
      else index--;

      if (index < 0) index = _projectPanels.Count - 1;
      if (index > _projectPanels.Count - 1) index = 0;

      SelectProjectControl(_projectPanels.ElementAt(index).Key);
    }

    /// <summary>
    /// Types without a registered panel are ignored, so a disabled option can never become
    /// ProjectType. The lower tab control is switched by the enum name, which must equal the tab
    /// keys DesktopCloud and DesktopSQLite. The OK button reads Next when HasNextStep reports a
    /// second tab.
    /// </summary>
    private void SelectProjectControl(ProjectType tag)
    {
      if (!_projectPanels.ContainsKey(tag)) return;

      ProjectType = tag;
      var panel = _projectPanels[ProjectType.Value];
      panel.BackColor = KnownColors.Blue;
      CollectionUtility.ForEach(_projectPanels.Where(i => i.Key != ProjectType), i => i.Value.BackColor = KnownColors.White);

      createProjectTabControl.Tabs[ProjectType.ToString()].Selected = true;

      switch (ProjectType)
      {
        case CitaviProjectType.DesktopCloud:
          okButton.Text = HasNextStep().Item1 ? ControlTexts.NextButton : ControlTexts.okButton;
          ActiveControl = cloudProjectNameTextEditor;
          break;

        case CitaviProjectType.DesktopSQLite:
          okButton.Text = HasNextStep().Item1 ? ControlTexts.NextButton : ControlTexts.okButton;
          ActiveControl = sqliteProjectNameTextEditor;
          break;
      }
    }

    /// <summary>
    /// Unlike the project panels, this does not wrap. The true panel sits at index 0 and the false
    /// panel at index 1, so Up on index 0 gives -1 and does nothing, while Down gives 1 and flips
    /// the choice to false.
    /// </summary>
    private void SelectNextRemoveSourceProjectControl(bool forward)
    {
      var index = LinqUtility.FindIndex(_removeSourceProjectPanels, i => i.Key == RemoveSourceProject);
      index = forward ? index + 1 : index - 1;
      if (index > 1 || index < 0) return;

      RemoveSourceProject = !RemoveSourceProject;
      SelectRemoveSourceProjectControl();
    }

    private void SelectRemoveSourceProjectControl()
    {
      // Single needs exactly one true key and one false key, so this throws if it runs before
      // InitializeRemoveSourceProjectPanels has filled the dictionary.
      var removePanel = _removeSourceProjectPanels.Single(i => i.Key).Value;
      var keepPanel = _removeSourceProjectPanels.Single(i => !i.Key).Value;

      if (RemoveSourceProject)
      {
        removePanel.BackColor = KnownColors.Blue;
        keepPanel.BackColor = KnownColors.White;
      }
      else
      {
        removePanel.BackColor = KnownColors.White;
        keepPanel.BackColor = KnownColors.Blue;
      }
    }

    protected override void UpdateGui()
    {
      // OK is enabled only while the selected type's name is non-empty. With no type selected, the
      // button's state is left unchanged.
      switch (ProjectType)
      {
        case CitaviProjectType.DesktopCloud:
          okButton.Enabled = cloudProjectNameTextEditor.Text.Length > 0;
          break;

        case CitaviProjectType.DesktopSQLite:
          okButton.Enabled = sqliteProjectNameTextEditor.Text.Length > 0;
          break;
      }
      base.UpdateGui();
    }

    private void CloudToLocalControl_Click(object sender, EventArgs e)
    {
      var control = (Control)sender;
      // The designer tags are the strings True or False, and Convert.ToBoolean turns them into the
      // choice.
      RemoveSourceProject = Convert.ToBoolean(control.Tag);
      SelectRemoveSourceProjectControl();
    }

    private void LocalToCloudControl_Click(object sender, EventArgs e)
    {
      var control = (Control)sender;
      RemoveSourceProject = Convert.ToBoolean(control.Tag);
      SelectRemoveSourceProjectControl();
    }

    private void okButton_Click(object sender, EventArgs e)
    {
      // On the second tabs this check fails, so OK always closes the dialog from there.
      if (CurrentTab == TabKey.Initial)
      {
        var nextStep = HasNextStep();
        if (nextStep.Item1)
        {
          if (nextStep.Item2 == TabKey.LocalToCloud)
          {
            // Moving to a cloud copy requires a login. If the login dialog is closed without
            // logging in, the second check keeps the dialog on the first tab.
            if (!ZenlaNia.Citavi.Licensing.CitaviAccount.IsLoggedIn)
            {
              using (var loginDialog = new CitaviAccountLoginDialog(this))
              {
                loginDialog.ShowDialog();
              }
            }
            if (!ZenlaNia.Citavi.Licensing.CitaviAccount.IsLoggedIn) return;
          }

          // This order matters: the tab must be switched before
          // InitializeRemoveSourceProjectPanels runs, because that method reads CurrentTab.
          RemoveSourceProject = true;
          CurrentTab = nextStep.Item2.Value;
          InitializeRemoveSourceProjectPanels();
          return;
        }
      }
      DialogResult = DialogResult.OK;
    }

    private void ArchiveLocalProjectDescriptionLabel_LinkClicked(object sender, Infragistics.Win.FormattedLinkLabel.LinkClickedEventArgs e)
    {
      // Only the link whose reference is OpenArchiveFolder is handled. The archive folder is
      // created if it is missing, and its path is passed to Process.Start.
      if (e.LinkRef != "OpenArchiveFolder") return;

      var archiveFolder = Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Archive, null);
      if (!Directory.Exists(archiveFolder)) Directory.CreateDirectory(archiveFolder);
      Process.Start(archiveFolder);
    }

    private void Control_Click(object sender, EventArgs e)
    {
      // The tag holds the text DesktopCloud or DesktopSQLite, which is parsed into a ProjectType.
      var tag = ((Control)sender).Tag;
      SelectProjectControl(StringUtility.ParseEnum<ProjectType>(tag.ToString()));
    }

    private void projectNameTextEditor_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
      {
        SelectNextProjectControl(e.KeyCode == Keys.Down);
        e.Handled = true;
      }
      else if (e.KeyCode == Keys.Return && !string.IsNullOrEmpty(ProjectName))
      {
        okButton_Click(sender, EventArgs.Empty);
      }
    }

    private void sqlliteProjectFolderLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      var defaultFolderPath = Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Projects, null);

      using (var folderDialog = new CommonOpenFileDialog())
      {
        folderDialog.IsFolderPicker = true;
        folderDialog.InitialDirectory = FolderPath;

        // If the picker is cancelled, FolderPath and the label are left unchanged.
        if (folderDialog.ShowDialog(Handle) != CommonFileDialogResult.Ok) return;

        // string.Equals compares exactly, so a path that differs only in case or in a trailing
        // separator counts as a custom folder. For a custom folder, the label shows the path
        // itself and the tooltip is removed. For the default folder, the label shows Default and
        // the tooltip keeps the full path.
        if (string.Equals(defaultFolderPath, folderDialog.FileName))
        {
          sqliteProjectFolderValueLabel.Text = Strings.Default;
        }
        else
        {
          sqliteProjectFolderValueLabel.Text = folderDialog.FileName;
        }

        FolderPath = folderDialog.FileName;

        if (FolderPath != defaultFolderPath)
        {
          projectFolderToolTip.RemoveAll();
        }
        else
        {
          projectFolderToolTip.SetToolTip(sqliteProjectFolderValueLabel, FolderPath);
        }
      }
    }

    private void InitializeRemoveSourceProjectPanels()
    {
      // Adding true first places the remove panel at index 0 for the arrow-key navigation. On the
      // Initial tab the dictionary is left empty.
      _removeSourceProjectPanels.Clear();

      switch (CurrentTab)
      {
        case TabKey.CloudToLocal:
          _removeSourceProjectPanels.Add(true, deleteCloudProjectPanel);
          _removeSourceProjectPanels.Add(false, keepCloudProjectPanel);
          break;

        case TabKey.LocalToCloud:
          _removeSourceProjectPanels.Add(true, archiveLocalProjectPanel);
          _removeSourceProjectPanels.Add(false, keepLocalProjectPanel);
          break;
      }
    }

    /// <summary>
    /// The names must match the keys of mainTabControl's tabs, because CurrentTab converts between
    /// the two by name.
    /// </summary>
    private enum TabKey
    {
      Initial = 0,
      LocalToCloud = 1,
      CloudToLocal = 2
    }
  }
}
