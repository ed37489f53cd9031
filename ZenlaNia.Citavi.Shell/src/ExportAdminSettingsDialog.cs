/*
 * Runs a four-tab wizard keyed by the strings "StartTab", "InitialSettings", "UserDataPath" and
 * "AdminSettings", which must match the tab keys set in InitializeComponent. The start tab's three
 * links jump to the other tabs, and the back button returns to the start tab. The InitialSettings
 * and AdminSettings tabs each ask for a target file and write a settings file from their check
 * boxes through Program.Engine.Settings.Export. The UserDataPath tab instead edits an existing
 * settings XML file in place. Each action returns to the start tab after success, and the help box
 * follows the selected tab and a few individual controls.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTabControl;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using Gibraltar.Agent;

namespace ZenlaNia.Citavi.Shell
{
    public partial class ExportAdminSettingsDialog : ProjectShellForm
    {
        #region Constructors

        /// <summary>
        /// InitializeComponent creates the controls and subscribes the event handlers below, so
        /// every handler named in the designer must exist in this class.
        /// </summary>
        public ExportAdminSettingsDialog(ProjectShellForm dialogOwner)
            : base(dialogOwner)
        {
            InitializeComponent();
        }

        #endregion

        #region overriden Methods

        /// <summary>
        /// Change the color scheme.
        /// </summary>
        /// <param name="colorScheme">The color scheme.</param>
        protected override void ChangeColorScheme(ColorScheme colorScheme)
        {
            // The settings-file editor is read-only, so it takes the scheme's ReadOnly colour here
            // in place of the ControlLight colour set in the designer.
            this.userDataPathInitialSettingsEditor.BackColor = colorScheme.ReadOnly;
            base.ChangeColorScheme(colorScheme);
        }

        public override void Localize()
        {
            // Only the controls in this array are handed to LocalizationSupport; a new control
            // with visible text must be added here to take part.
            LocalizationSupport.LocalizeControls(this, new Control[]
			{
                           adminSettingsExportButton,
                           adminSettingsTitleLabel,
                           backButton,
                           closeButton,
                           disableAutoCheckForLiveUpdateCheckBox,
                           disableCacheCheckBox,
                           disableBackupCheckBox,
                           disableEMailCheckBox,
                           disableProxyConfigurationCheckBox,
                           exportBookstoreCheckBox,
                           exportOpenUrlCheckBox,
                           exportOrderByEMailCheckBox,
                           exportProxyConfigurationCheckBox,
                           exportRetrievalDefinitionCheckBox,
                           exportRetrievalDefinitionIsbnCheckBox,
                           this.exportLocationTransformerCheckBox,
                           exportRetrievalDefinitionWithCredentialsRadioButton,
                           exportRetrievalDefinitionWithCredentialsRestrictToOrganisationRadioButton,
                           exportRetrievalDefinitionWithoutCredentialsRadioButton,
                           this.expiryDateCheckBox,
                           exportTagDefinitionCheckBox,
                           exportUserNameCheckBox,
                           initialSettingsExportButton,
                           initialSettingsTitleLabel,
                           overviewAdminSettingsDescriptionLabel,
                           overviewAdminSettingsLinkLabel,
                           overviewAdminSettingsTitleLabel,
                           overviewInitialSettingsDescriptionLabel,
                           overviewInitialSettingsLinkLabel,
                           overviewInitialSettingsTitleLabel,
                           overviewUserDataPathDescriptionLabel,
                           overviewUserDataPathLinkLabel,
                           overviewUserDataPathTitleLabel,
                           proxyConfigurationCheckBox,
                           userDataPathExecuteButton,
                           userDataPathFolderButton,
                           userDataPathFolderLabel,
                           userDataPathInitialSettingsButton,
                           userDataPathInitialSettingsLabel,
                           userDataPathTitleLabel,
                           exportCitationStylesCheckBox
			});

            this.helpBox.Localize();

            base.Localize();
        }

        /// <summary>
        /// Besides the per-tab logic below, the back button is hidden only while the start tab is
        /// selected, since there is nothing to go back to.
        /// </summary>
        protected override void UpdateGui()
        {
            // Buttons
            this.backButton.Visible = this.mainTabControl.SelectedTab != this.mainTabControl.Tabs["StartTab"];

            // Only the UserDataPath tab has enablement rules; other tabs leave their buttons as
            // they are. The execute button needs both a folder and a settings file: folder
            // "D:\Data" with an empty file box gives false, so the button stays disabled.
            switch (this.mainTabControl.SelectedTab.Key)
            {
                case "UserDataPath":
                    this.userDataPathExecuteButton.Enabled = (!String.IsNullOrEmpty(this.userDataPathFolderEditor.Text) && !String.IsNullOrEmpty(this.userDataPathInitialSettingsEditor.Text));
                    break;
            }

            base.UpdateGui();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // A key already handled elsewhere skips the F1 handling but is still passed on to the
            // base class.
            if (e.Handled)
            {
                base.OnKeyDown(e);
                return;
            }

            switch (e.KeyCode)
            {
                // F1 opens the online installation help rather than the help box's context text,
                // and marks the key handled.
                case Keys.F1:
                    e.Handled = true;
                    OnlineLinks.ShowCitaviOnlineInstallationHelp(this);
                    break;
            }

            base.OnKeyDown(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            // The credential export options depend on the license. With
            // OnlineRequestCredentialExport, both credential radio buttons are enabled and the
            // organisation-restricted one becomes the default. Otherwise the expiry controls and
            // both credential options are disabled, and the radio button without credentials is
            // forced on. This overrides the designer default, which checks the unrestricted
            // credentials option.
            if (CitaviEngine.License.Permission == ZenlaNia.Citavi.Licensing.LicensePermission.OnlineRequestCredentialExport)
            {
                this.exportRetrievalDefinitionWithCredentialsRestrictToOrganisationRadioButton.Enabled = true;
                this.exportRetrievalDefinitionWithCredentialsRadioButton.Enabled = true;
                this.exportRetrievalDefinitionWithCredentialsRestrictToOrganisationRadioButton.Checked = true;
            }
            else
            {
                this.expiryDateTimeEditor.Enabled = false;
                this.expiryDateCheckBox.Enabled = false;
                this.exportRetrievalDefinitionWithCredentialsRadioButton.Enabled = false;
                this.exportRetrievalDefinitionWithCredentialsRestrictToOrganisationRadioButton.Enabled = false;
                this.exportRetrievalDefinitionWithoutCredentialsRadioButton.Enabled = true;
                this.exportRetrievalDefinitionWithoutCredentialsRadioButton.Checked = true;
            }
            // Replaces the designer's zero DateTime with a default expiry exactly one year after
            // today; it is only used if the expiry check box is ticked.
            this.expiryDateTimeEditor.SelectedDateTime = DateTime.Today.AddYears(1);
            // Starts with the help context that mainTabControl_SelectedTabChanged uses for the
            // start tab.
            this.helpBox.ShowHelp(HelpContext.ExportAdminSettings);
            base.OnLoad(e);
        }


        #endregion

        #region Events

        /// <summary>
        /// Asks for a target file, builds AdminSettingsExportOptions from the lock check boxes, and
        /// exports. Any exception from the dialog, the option building or the export is logged as
        /// an error and shown in a message box, and the wizard then stays on this tab.
        /// </summary>
        private void adminSettingsExportButton_Click(object sender, EventArgs e)
        {
            try
            {
                string filePath;

                using (var saveFileDialog = new SaveFileDialog())
                {
                    // The suggested file is AdminSettings.csd in the folder of the executing
                    // assembly.
                    var executingAssemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    saveFileDialog.FileName = Path.Combine(executingAssemblyPath, "AdminSettings.csd");
                    saveFileDialog.Filter = ZenlaNia.Resources.FileDialogFilters.CitaviSettings;
                    saveFileDialog.DefaultExt = ".csd";

                    // Only Cancel aborts; nothing is written before this point.
                    if (saveFileDialog.ShowDialog(this) == DialogResult.Cancel)
                        return;

                    filePath = saveFileDialog.FileName;
                }

                var options = new AdminSettingsExportOptions();
                options.DisableAutoCheckForLiveUpdate = this.disableAutoCheckForLiveUpdateCheckBox.Checked;
                options.DisableCache = this.disableCacheCheckBox.Checked;
                options.DisableBackup = this.disableBackupCheckBox.Checked;
                options.DisableEMail = this.disableEMailCheckBox.Checked;
                options.DisableProxyConfiguration = this.disableProxyConfigurationCheckBox.Checked;
                // This can only be true while the proxy lock is checked, because
                // disableProxyConfigurationCheckBox_CheckedChanged clears and disables the box
                // otherwise.
                options.IncludeProxyConfiguration = this.proxyConfigurationCheckBox.Checked;

                Program.Engine.Settings.Export(options, filePath);

                MessageBox.Show(ZenlaNia.Resources.Strings.CitaviSettingsExportOK, this.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                // After a successful export the wizard returns to the overview.
                this.mainTabControl.SelectedTab = this.mainTabControl.Tabs["StartTab"];
            }
            catch (Exception ex)
            {
                var msg = ex.Message;
                Log.Error(ex, string.Empty, msg, null);
                MessageBox.Show(this, ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void backButton_Click(object sender, EventArgs e)
        {
            this.mainTabControl.SelectedTab = this.mainTabControl.Tabs["StartTab"];
        }

        /// <summary>
        /// This handler is wired to Enter, MouseEnter and in some cases MouseHover of many
        /// controls, but only two senders change the help text; for every other control it does
        /// nothing.
        /// </summary>
        private void control_Enter(object sender, EventArgs e)
        {
            if (sender == this.userDataPathInitialSettingsEditor)
            {
                this.helpBox.ShowHelp(HelpContext.ExportAdminSettingsInitialSettings);
            }
            else if (sender == this.proxyConfigurationCheckBox)
            {
                this.helpBox.ShowHelp(HelpContext.ExportAdminSettingsDisableFeaturesProxyConfiguration);
            }
        }

        /// <summary>
        /// Leaving restores the help text of the tab the control sits on: the UserDataPath text for
        /// the settings-file editor and the AdminSettings text for the proxy box.
        /// </summary>
        private void control_Leave(object sender, EventArgs e)
        {
            if (sender == this.userDataPathInitialSettingsEditor)
            {
                this.helpBox.ShowHelp(HelpContext.ExportAdminSettingsUserDataPathFolder);
            }
            else if (sender == proxyConfigurationCheckBox)
            {
                this.helpBox.ShowHelp(HelpContext.ExportAdminSettingsAdminSettings);
            }
        }

        /// <summary>
        /// Keeps the rule that "use current proxy configuration" is selectable only while the proxy
        /// lock is checked. Unchecking the lock also clears the box, so a stale true is never
        /// exported.
        /// </summary>
        private void disableProxyConfigurationCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (this.disableProxyConfigurationCheckBox.Checked)
            {
                this.proxyConfigurationCheckBox.Enabled = true;
            }
            else
            {
                this.proxyConfigurationCheckBox.Checked = false;
                this.proxyConfigurationCheckBox.Enabled = false;
            }
        }

        /// <summary>
        /// Same flow as the admin export, but builds SettingsImportExportOptions from the
        /// initial-settings check boxes and passes the current Project to Export.
        /// </summary>
        private void initialSettingsExportButton_Click(object sender, EventArgs e)
        {
            try
            {
                string filePath;

                using (var saveFileDialog = new SaveFileDialog())
                {
                    var executingAssemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    // The suggested file is InitialSettings.csd next to the executing assembly,
                    // the same name userDataPathInitialSettingsButton_Click looks for.
                    saveFileDialog.FileName = Path.Combine(executingAssemblyPath, "InitialSettings.csd");
                    saveFileDialog.Filter = ZenlaNia.Resources.FileDialogFilters.CitaviSettings;
                    saveFileDialog.DefaultExt = ".csd";

                    if (saveFileDialog.ShowDialog(this) == DialogResult.Cancel)
                        return;

                    filePath = saveFileDialog.FileName;
                }

                var options = new SettingsImportExportOptions();
                options.Bookstores = this.exportBookstoreCheckBox.Checked;
                options.IsbnTransformerFavorites = this.exportRetrievalDefinitionIsbnCheckBox.Checked;
                options.OpenUrl = this.exportOpenUrlCheckBox.Checked;
                options.OrderByEMail = this.exportOrderByEMailCheckBox.Checked;
                options.OnlineTransformerFavorites = this.exportRetrievalDefinitionCheckBox.Checked;
                // Each credential flag reads one radio button. The "without credentials" radio
                // button is never read; choosing it simply leaves both flags false.
                options.OnlineTransformerCredentials = this.exportRetrievalDefinitionWithCredentialsRadioButton.Checked;
                options.RetrievalDefinitionCredentialsRestrictToOrganistation = this.exportRetrievalDefinitionWithCredentialsRestrictToOrganisationRadioButton.Checked;
                options.ImportTransformerFavorites = this.exportTagDefinitionCheckBox.Checked;
                options.Username = this.exportUserNameCheckBox.Checked;
                options.ProxyConfiguration = this.exportProxyConfigurationCheckBox.Checked;
                options.CitationStyles = this.exportCitationStylesCheckBox.Checked;
                // The default citation style is taken from the project's user settings only when
                // citation styles are exported; otherwise CitationStyleDefault keeps its initial
                // value.
                if (options.CitationStyles) options.CitationStyleDefault = this.Project.ProjectUserSettings.CitationStyle.Id;
                options.LocationTransformerFavorites = this.exportLocationTransformerCheckBox.Checked;

                // An expiry date is set only if the check box is ticked and the editor holds a
                // value; otherwise OnlineTransformerExpiryDate keeps its initial value.
                if (this.expiryDateCheckBox.Checked)
                {
                    if (this.expiryDateTimeEditor.SelectedDateTime.HasValue)
                    {
                        options.OnlineTransformerExpiryDate = this.expiryDateTimeEditor.SelectedDateTime.Value;
                    }
                }

                // Unlike the admin export, this overload also receives the current Project.
                Program.Engine.Settings.Export(Project, options, filePath);

                MessageBox.Show(ZenlaNia.Resources.Strings.CitaviSettingsExportOK, this.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                this.mainTabControl.SelectedTab = this.mainTabControl.Tabs["StartTab"];
            }
            catch (Exception ex)
            {
                var msg = ex.Message;
                Log.Error(ex, string.Empty, msg, null);
                MessageBox.Show(this, ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Maps each tab key to its help context. An unknown key leaves the current help text in
        /// place.
        /// </summary>
        private void mainTabControl_SelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
        {
            switch (this.mainTabControl.SelectedTab.Key)
            {
                case "StartTab":
                    this.helpBox.ShowHelp(HelpContext.ExportAdminSettings);
                    break;
                case "InitialSettings":
                    this.helpBox.ShowHelp(HelpContext.ExportAdminSettingsInitialSettings);
                    break;
                case "UserDataPath":
                    this.helpBox.ShowHelp(HelpContext.ExportAdminSettingsUserDataPathFolder);
                    break;
                case "AdminSettings":
                    this.helpBox.ShowHelp(HelpContext.ExportAdminSettingsAdminSettings);
                    break;
            }
        }

        /// <summary>
        /// The three overview links select their target tab by key; a key that matches no tab would
        /// not find a tab here.
        /// </summary>
        private void overviewAdminSettingsLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.mainTabControl.SelectedTab = this.mainTabControl.Tabs["AdminSettings"];
        }

        private void overviewInitialSettingsLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.mainTabControl.SelectedTab = this.mainTabControl.Tabs["InitialSettings"];
        }

        private void overviewUserDataPathLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.mainTabControl.SelectedTab = this.mainTabControl.Tabs["UserDataPath"];
        }

        /// <summary>
        /// The dialog pre-selects InitialSettings.csd from the assembly folder only if that file
        /// exists. Because the editor is read-only, this dialog is the only way its text gets set,
        /// and a cancelled dialog leaves the previous path in place.
        /// </summary>
        private void userDataPathInitialSettingsButton_Click(object sender, EventArgs e)
        {

            using (var openFileDialog = new OpenFileDialog())
            {
                var executingAssemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                var filePath = Path.Combine(executingAssemblyPath, "InitialSettings.csd");

                if (File.Exists(filePath))
                {
                    openFileDialog.FileName = filePath;
                }

                openFileDialog.Filter = ZenlaNia.Resources.FileDialogFilters.CitaviSettings;

                if (openFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    this.userDataPathInitialSettingsEditor.Text = openFileDialog.FileName;
                }
            }
        }

        /// <summary>
        /// Writes the chosen folder into the chosen settings file as a UserDataPath element.
        /// Invalid input (folder syntax, unreadable XML, missing root) stops with a warning before
        /// anything is saved, while failures after that point are logged as errors.
        /// </summary>
        private void userDataPathExecuteButton_Click(object sender, EventArgs e)
        {
            try
            {
                // selected folder valid?
                try
                {
                    // Constructing a DirectoryInfo only checks the path's form and throws on an
                    // empty or malformed string; the folder does not need to exist and is not
                    // created.
                    var test = new DirectoryInfo(userDataPathFolderEditor.Text);
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, string.Empty, ex.Message, null);
                    MessageBox.Show(this, String.Format(ZenlaNia.Resources.Strings.InvalidFolderPath, this.userDataPathFolderEditor.Text), ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                var xmlDocument = new System.Xml.XmlDocument();
                // With no resolver, loading the file does not fetch external DTDs or entities.
                xmlDocument.XmlResolver = null;

                // Load the setting files
                #region Load Settings File
                try
                {
                    // A missing file or malformed XML ends here with a warning, and the file is
                    // left untouched.
                    xmlDocument.Load(userDataPathInitialSettingsEditor.Text);
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, string.Empty, ex.Message, null);
                    MessageBox.Show(this, ZenlaNia.Resources.Strings.InvalidCitaviSettingsFile, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                #endregion

                // An XPath over the document matches only a root element named CitaviSettings; any
                // other root is rejected as an invalid settings file.
                var citaviSettingsNode = xmlDocument.SelectSingleNode("CitaviSettings");

                if (citaviSettingsNode == null)
                {
                    MessageBox.Show(this, ZenlaNia.Resources.Strings.InvalidCitaviSettingsFile, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // An existing UserDataPath child is overwritten, so running this twice leaves one
                // element holding the latest folder.
                var userDataPathNode = citaviSettingsNode.SelectSingleNode("UserDataPath");

                if (userDataPathNode == null)
                {
                    userDataPathNode = xmlDocument.CreateElement("UserDataPath");
                    userDataPathNode.InnerText = this.userDataPathFolderEditor.Text;

                    // The new element becomes the first child. If CitaviSettings has no children,
                    // ChildNodes[0] is null, and XmlNode.InsertBefore with a null reference
                    // appends instead.
                    citaviSettingsNode.InsertBefore(userDataPathNode, citaviSettingsNode.ChildNodes[0]);
                }
                else
                {
                    userDataPathNode.InnerText = this.userDataPathFolderEditor.Text;
                }

                // Saves over the same file that was loaded, replacing its contents.
                xmlDocument.Save(userDataPathInitialSettingsEditor.Text);

                MessageBox.Show(this, ZenlaNia.Resources.Strings.UserDataPathSuccessfullyAppended, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                this.mainTabControl.SelectedTab = this.mainTabControl.Tabs["StartTab"];
            }
            catch (Exception ex)
            {
                var msg = ex.Message;
                Log.Error(ex, string.Empty, msg, null);
                MessageBox.Show(this, ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Only OK copies the selected folder; cancelling keeps any text already typed into the
        /// editor.
        /// </summary>
        private void userDataPathFolderButton_Click(object sender, EventArgs e)
        {
            using (var folderBrowserDialog = new FolderBrowserDialog())
            {
                if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
                {
                    this.userDataPathFolderEditor.Text = folderBrowserDialog.SelectedPath;
                }
            }
        }

        #endregion


    }
}
