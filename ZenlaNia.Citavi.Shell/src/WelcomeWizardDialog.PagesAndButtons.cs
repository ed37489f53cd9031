/*
 * Drives the welcome wizard's pages. ShowCurrentPage switches on CurrentPage to prepare that
 * page's controls and then selects the tab whose key is the enum name, between
 * NativeMethods.SuspendDrawing and ResumeDrawing calls on the tab control. Several pages use
 * tag-keyed option panels: the Update*Buttons methods give the chosen panel a light blue
 * background, reset the others to white, and some of them store the chosen tag in a property or
 * write a setting. The migration-complete page reads VeryFirstStartHelper.LastMigrationReport into
 * a summary tree and wires buttons that open the source and destination folders in Explorer.
 * UpdateGui enables the add and remove buttons on the project conversion page from the current
 * tree selections.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Licensing;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    public partial class WelcomeWizardDialog : ZenlaNia.Controls.FormBase
    {
        /// <summary>
        /// Prepares the page named by CurrentPage, then selects its tab at the end. The outer
        /// finally resumes drawing on mainTabControl even when a case returns early, so the early
        /// returns in ConvertProjects and ConvertProjectsSelection still restore painting.
        /// </summary>
        private void ShowCurrentPage()
        {
            try
            {
                // ReSharper disable once RedundantNameQualifier
                NativeMethods.SuspendDrawing(mainTabControl);

                switch (CurrentPage)
                {
                    case WelcomeTabPages.Account:

                        // Each visit resets the account choice to the first panel's tag and gives
                        // keyboard focus to Next.
                        UpdateAccountButtons(accountButton1Panel.Tag.ToString());
                        accountNextButton.Select();
                        break;

                    case WelcomeTabPages.CEIP:

                        // The page always starts with "no" selected, which through
                        // UpdateCEIPButtons also sets the telemetry scope to Minimum.
                        UpdateCEIPButtons("ceipNo");

                        convertProjectsProgressBar.Text = string.Empty;
                        convertProjectsProgressBar.ChangeColorScheme(ColorSchemes.Blue);
                        // With conversion jobs queued, the tab is selected first and Next is
                        // disabled. Conversion starts after a 500 ms delay, so the page is already
                        // visible when ConvertProjectsAsync runs. If admins disabled CEIP, only
                        // the conversion panel remains.
                        if (_convertJobs.Any())
                        {
                            ceipNextButton.Enabled = false;
                            ceipTitleLabel.Text = ControlTexts.WelcomeWizardDialog_ceipTitleLabel;
                            mainTabControl.SelectedTab = mainTabControl.Tabs[CurrentPage.ToString()];
                            // ContinueWith with an async lambda yields a Task<Task> that is not
                            // awaited here, so ShowCurrentPage returns without waiting for the
                            // conversion to finish.
                            Task.Delay(500).ContinueWith(async r => await ConvertProjectsAsync(_convertJobs));

                            if (AdminSettings.DisableCeip)
                            {
                                ceipPanel.Hide();
                            }
                        }
                        else
                        {
                            // Without conversion jobs the conversion panel is hidden, the CEIP
                            // panel moves into its place, and Next is enabled at once. If CEIP is
                            // also disabled by an admin, the page has nothing left to show and the
                            // dialog closes.
                            convertProjectsPanel.Hide();
                            ceipPanel.Location = convertProjectsPanel.Location;
                            ceipTitleLabel.Text = ControlTexts.WelcomeWizardDialog_ceipTitleLabel_NoLegacyProjects;
                            ceipNextButton.Enabled = true;

                            if (AdminSettings.DisableCeip)
                            {
                                Close();
                            }
                        }
                        break;

                    case WelcomeTabPages.CreateAccount:
                        // Each visit resets the highlight to the OK option.
                        UpdateCreateAccountButtons(createAccountOkPanel.Tag.ToString());
                        break;

                    case WelcomeTabPages.ConvertProjects:
                        try
                        {
                            // With no legacy projects the dialog closes. The return skips the
                            // shared tab selection at the end of the method, while both finally
                            // blocks still run.
                            if (!LegacyProjects.Any())
                            {
                                Close();
                                return;
                            }

                            // ReSharper disable once RedundantNameQualifier
                            NativeMethods.SuspendDrawing(projectsPanel);

                            // Without a login the cloud target is hidden and the SQLite panel
                            // takes the full projectsPanel height. Its add and remove buttons move
                            // down by half the cloud panel's height; for example, a 200-pixel
                            // cloud panel shifts them by 100 pixels.
                            if (!CitaviAccount.IsLoggedIn)
                            {
                                cloudProjectsPanel.Hide();
                                sqliteProjectsPanel.Height = projectsPanel.Height;

                                sqliteProjectsAddButton.Location = new Point(sqliteProjectsAddButton.Location.X, sqliteProjectsAddButton.Location.Y + cloudProjectsPanel.Height / 2);
                                sqliteProjectsRemoveButton.Location = new Point(sqliteProjectsRemoveButton.Location.X, sqliteProjectsRemoveButton.Location.Y + cloudProjectsPanel.Height / 2);
                            }

                            // All three trees are cleared before refilling, so a revisit rebuilds
                            // the lists from LegacyProjects and drops earlier cloud or SQLite
                            // assignments.
                            cloudProjectsTree.Nodes.Clear();
                            sqliteProjectsTree.Nodes.Clear();
                            legacyProjectsTree.Nodes.Clear();

                            foreach (var project in LegacyProjects)
                            {
                                // Projects whose Exists() returns false are skipped and only
                                // traced at Verbose level, so the tree can end up empty even
                                // though LegacyProjects is not.
                                if (!project.Exists())
                                {
                                    Telemetry.TrackTrace("Project not found: " + project.ConnectionString, SeverityLevel.Verbose);
                                    continue;
                                }

                                AddProjectNode(legacyProjectsTree, project);
                            }

                            mainTabControl.SelectedTab = mainTabControl.Tabs[CurrentPage.ToString()];
                            // Moves the tree to its first legacy node after the tab is selected.
                            legacyProjectsTree.PerformAction(Infragistics.Win.UltraWinTree.UltraTreeAction.FirstNode, false, false);
                        }
                        finally
                        {
                            // ReSharper disable once RedundantNameQualifier
                            NativeMethods.ResumeDrawing(projectsPanel);
                        }

                        // The tab was already selected above, so return skips the shared selection
                        // at the end; the outer finally still resumes drawing.
                        return;

                    case WelcomeTabPages.ConvertProjectsSelection:

                        // For logged-in users who may create local projects, a description is
                        // appended to each label's existing text after a CR LF line break.
                        if (CitaviAccount.IsLoggedIn && !AdminSettings.DisableNewLocalProjects)
                        {
                            convertProjectsSelectionCloudTitleInfoLabel.Text += "\r\n" + ControlTexts.WelcomeWizardDialog_convertProjectsSelectionCloudDescriptionLabel;
                            convertProjectsSelectionSqliteTitleInfoLabel.Text += "\r\n" + ControlTexts.WelcomeWizardDialog_convertProjectsSelectionSqliteDescriptionLabel;
                        }

                        // The cloud option is selected by default. Without a login it is hidden
                        // and the SQLite option is selected instead, unless local projects are
                        // also disabled; then no target remains and the dialog closes.
                        UpdateConvertProjectsSelectioButtons(convertProjectsSelectionCloudButtonPanel.Tag.ToString());

                        if (!CitaviAccount.IsLoggedIn)
                        {
                            if (AdminSettings.DisableNewLocalProjects)
                            {
                                Close();
                                return;
                            }

                            convertProjectsSelectionCloudButtonPanel.Hide();
                            UpdateConvertProjectsSelectioButtons(convertProjectsSelectionSqliteButtonPanel.Tag.ToString());
                            convertProjectsSelectionIndividuelTitleInfoLabel.Text = ControlTexts.WelcomeWizardDialog_convertProjectsSelectionIndividuel2TitleInfoLabel;
                        }

                        // This admin setting hides the SQLite option; for logged-in users the
                        // cloud option stays selected.
                        if (AdminSettings.DisableNewLocalProjects)
                        {
                            convertProjectsSelectionSqliteButtonPanel.Hide();
                        }

                        break;

                    case WelcomeTabPages.MigrationComplete:
                        // Each handler is removed before it is added, so repeated visits leave
                        // exactly one subscription and each click runs its handler once. Any
                        // exception is tracked as terminating and shown in a message box, and the
                        // tab is still selected afterwards.
                        try
                        {
                            PopulateMigrationDetails();

                            // PopulateMigrationDetails hides the summary label, so the tree and
                            // the label are both made visible here. showDetailsButton_Click
                            // toggles them from this state.
                            migrationDetailsTree.Visible = true;
                            migrationSummaryLabel.Visible = true;

                            showDetailsButton.Text = ControlTexts.WelcomeWizardDialog_ShowDetailsButton;
                            showDetailsButton.Click -= showDetailsButton_Click;
                            showDetailsButton.Click += showDetailsButton_Click;

                            openSourceFolderButton.Click -= openSourceFolderButton_Click;
                            openSourceFolderButton.Click += openSourceFolderButton_Click;
                            openSourceFolderButton.Text = ControlTexts.WelcomeWizardDialog_OpenSourceFolderButton;

                            openDestinationFolderButton.Click -= openDestinationFolderButton_Click;
                            openDestinationFolderButton.Click += openDestinationFolderButton_Click;
                            openDestinationFolderButton.Text = ControlTexts.WelcomeWizardDialog_OpenDestinationFolderButton;

                            closeButton.Click -= closeButton_Click;
                            closeButton.Click += closeButton_Click;
                            closeButton.Text = ControlTexts.CloseButton;
                        }
                        catch (Exception ex)
                        {
                            Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Terminating);
                            MessageBox.Show(this, ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        break;
                        
                    case WelcomeTabPages.SkipAccountLogin:
                        // Sets the skip-login picture from the resources and focuses Next.
                        skipAccountLoginPictureBox.BackgroundImage = Properties.Resources.WelcomeDialog_SkipAccountLogin;
                        skipLoginNextButton.Select();
                        break;

                    // Welcome page
                    case WelcomeTabPages.Welcome:
                        welcomeStartButton.Select();
                        break;
                }

                // The shared last step for every case that breaks. Tab keys must match the
                // WelcomeTabPages names exactly, because the lookup uses CurrentPage.ToString().
                mainTabControl.SelectedTab = mainTabControl.Tabs[CurrentPage.ToString()];
            }
            finally
            {
                // ReSharper disable once RedundantNameQualifier
                NativeMethods.ResumeDrawing(mainTabControl);
            }
        }

        /// <summary>
        /// Shows the no-connection page directly, without going through ShowCurrentPage or
        /// suspending drawing. The "check again" option is highlighted, and CurrentPage is updated
        /// only after the tab is selected.
        /// </summary>
        private void ShowNoInternetConnectifity()
        {
            UpdateNoInternetConnectifityButtons(noInternetConnectifityCheckAgainLabel.Tag.ToString());
            mainTabControl.SelectedTab = mainTabControl.Tabs[WelcomeTabPages.NoInternetConnectifity.ToString()];
            CurrentPage = WelcomeTabPages.NoInternetConnectifity;
        }

        /// <summary>
        /// Only awaits the Ably connectivity check; no result is returned to the caller.
        /// </summary>
        private async Task TryConnectAsync()
        {
            await AblyConnectivity.CheckAblyConnectionAsync();
        }
            
        /// <summary>
        /// Records the tag and highlights the panel keyed by it in _accountButtons. Panels 2 and 3
        /// first collapse to panel 1's height with their info labels hidden; then only the selected
        /// one grows by its label. For example, a 40-pixel panel 1 and a 20-pixel info label give
        /// panel 2 a height of 60. Any tag other than panel 2's or panel 3's bolds option 1.
        /// </summary>
        private void UpdateAccountButtons(string selectedTag)
        {
            SelectedAccountButtonTag = selectedTag;
            _accountButtons[selectedTag].BackColor = ColorSchemes.Blue.Light;
            _accountButtons.Where(i => i.Key != selectedTag).ForEach(i => i.Value.BackColor = Color.White);

            accountButton2InfoLabel.Visible = false;
            accountButton3InfoLabel.Visible = false;
            accountButton2Panel.Height = accountButton1Panel.Height;
            accountButton3Panel.Height = accountButton1Panel.Height;

            accountButton1Label.Font = _fontNormal;
            accountButton2Label.Font = _fontNormal;
            accountButton3Label.Font = _fontNormal;

            if (selectedTag == accountButton2Panel.Tag.ToString())
            {
                accountButton2Panel.Height += accountButton2InfoLabel.Height;
                accountButton2InfoLabel.Visible = true;
                accountButton2Label.Font = _fontBold;
            }
            else if (selectedTag == accountButton3Panel.Tag.ToString())
            {
                accountButton3Panel.Height += accountButton3InfoLabel.Height;

                accountButton3InfoLabel.Visible = true;
                accountButton3Label.Font = _fontBold;
            }
            else
            {
                accountButton1Label.Font = _fontBold;
            }
        }

        /// <summary>
        /// Both dictionaries are keyed by the same tags. The chosen panel is highlighted and its
        /// radio button checked, while every other radio button is cleared, so exactly one stays
        /// checked. The tag is stored in SelectedConvertProjectsButtonTag.
        /// </summary>
        private void UpdateConvertProjectsSelectioButtons(string selectedTag)
        {
            SelectedConvertProjectsButtonTag = selectedTag;
            _convertProjectsSelectionButtons[selectedTag].BackColor = ColorSchemes.Blue.Light;
            _convertProjectsSelectionRadioButtons[selectedTag].Checked = true;

            _convertProjectsSelectionButtons.Where(i => i.Key != selectedTag).ForEach(i => i.Value.BackColor = Color.White);
            _convertProjectsSelectionRadioButtons.Where(i => i.Key != selectedTag).ForEach(i => i.Value.Checked = false);
        }

        /// <summary>
        /// Only "ceipYes" selects Extended telemetry; any other tag, including "ceipNo", selects
        /// Minimum. Every call writes the engine setting immediately.
        /// </summary>
        private void UpdateCEIPButtons(string tag)
        {
            if (tag == "ceipYes")
            {
                ceipYesPanel.BackColor = ColorSchemes.Blue.Light;
                ceipNoPanel.BackColor = Color.White;
                ceipYesRadioButton.Checked = true;
                ceipNoRadioButton.Checked = false;
                Program.Engine.Settings.General.TelemetryScope = TelemetryScope.Extended;
            }
            else
            {
                ceipNoPanel.BackColor = ColorSchemes.Blue.Light;
                ceipYesPanel.BackColor = Color.White;
                ceipYesRadioButton.Checked = false;
                ceipNoRadioButton.Checked = true;
                Program.Engine.Settings.General.TelemetryScope = TelemetryScope.Minimum;
            }
        }

        /// <summary>
        /// A tag equal to the OK panel's tag selects OK; any other tag selects "not OK" and shows
        /// its extra info label.
        /// </summary>
        private void UpdateCreateAccountButtons(string selectedTag)
        {
            if (selectedTag == createAccountOkPanel.Tag.ToString())
            {
                createAccountOkTitleLabel.Font = _fontBold;
                createAccountNotOkTitleLabel.Font = _fontNormal;
                createAccountOkPanel.BackColor = ColorSchemes.Blue.Light;
                createAccountNotOkPanel.BackColor = Color.White;
                createAccountNotOkTitleInfoLabel.Visible = false;
            }
            else
            {
                createAccountOkTitleLabel.Font = _fontNormal;
                createAccountNotOkTitleLabel.Font = _fontBold;
                createAccountNotOkPanel.BackColor = ColorSchemes.Blue.Light;
                createAccountOkPanel.BackColor = Color.White;
                createAccountNotOkTitleInfoLabel.Visible = true;
            }
        }

        /// <summary>
        /// The check-again label is an Infragistics control, so its bold state goes through
        /// Appearance.FontData with DefaultableBoolean, while the ignore label takes a Font object.
        /// Any tag other than the ignore panel's tag selects check again.
        /// </summary>
        private void UpdateNoInternetConnectifityButtons(string selectedTag)
        {
            if (selectedTag == noInternetConnectifityIgnorePanel.Tag.ToString())
            {
                noInternetConnectifityIgnoreLabel.Font = _fontBold;
                noInternetConnectifityCheckAgainLabel.Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.False;
                noInternetConnectifityIgnorePanel.BackColor = ColorSchemes.Blue.Light;
                noInternetConnectifityCheckAgainPanel.BackColor = Color.White;
            }
            else
            {
                noInternetConnectifityCheckAgainLabel.Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
                noInternetConnectifityIgnoreLabel.Font = _fontNormal;
                noInternetConnectifityCheckAgainPanel.BackColor = ColorSchemes.Blue.Light;
                noInternetConnectifityIgnorePanel.BackColor = Color.White;
            }
        }

        protected override void UpdateGui()
        {
            // Adjusts buttons only on the conversion page; every page then runs the base update.
            if (CurrentPage == WelcomeTabPages.ConvertProjects)
            {

                // Enable the buttons for cloud and sqlite projects, only if at least one project is selected from the legacy projects.
                // Enable the cloud and sqlite project remove buttons, only if at least one project is selected from cloud or sqlite projects tree.
                var nodesSelected = legacyProjectsTree.SelectedNodes.Count > 0;
                cloudProjectsAddButton.Enabled = nodesSelected;
                sqliteProjectsAddButton.Enabled = nodesSelected;

                cloudProjectsRemoveButton.Enabled = cloudProjectsTree.SelectedNodes.Count > 0;
                sqliteProjectsRemoveButton.Enabled = sqliteProjectsTree.SelectedNodes.Count > 0;
            }

            base.UpdateGui();
        }

        #region Migration Summary Methods

        /// <summary>
        /// A null report is traced as a warning and returns early, leaving the labels and the tree
        /// unchanged; ShowCurrentPage still makes them visible afterwards.
        /// </summary>
        private void PopulateMigrationDetails()
        {
            var report = VeryFirstStartHelper.LastMigrationReport;

            if (report == null)
            {
                Telemetry.TrackTrace("Migration report object is null ", SeverityLevel.Warning);
                return;
            }

            // Update header
            if (migrationCompleteTitleLabel != null)
            {
                migrationCompleteTitleLabel.Text = ControlTexts.WelcomeWizardDialog_MigrationCompleteTitleLabel;
            }

            // Update folder paths
            if (migrationSourcePathLabel != null)
            {
                migrationSourcePathLabel.Text = $@"{ControlTexts.WelcomeWizardDialog_MigrationCompleteSourceLabel} {report.SourcePath}";
            }
            if (migrationDestinationPathLabel != null)
            {
                migrationDestinationPathLabel.Text = $@"{ControlTexts.WelcomeWizardDialog_MigrationCompleteDestinationLabel} {report.DestinationPath}";
            }

            // Clean summary label - remove the numbers
            migrationSummaryLabel.Text = $@"{ControlTexts.WelcomeWizardDialog_ProjectsCopiedLabel}";
            // The label is hidden here; ShowCurrentPage makes it visible again after this method
            // returns.
            migrationSummaryLabel.Visible = false;
            
            PopulateMigrationTree(report);
        }

        /// <summary>
        /// Rebuilds the tree from scratch with projects, citation styles and settings nodes, plus a
        /// backups node only when backups exist.
        /// </summary>
        private void PopulateMigrationTree(MigrationReport report)
        {
            migrationDetailsTree.Nodes.Clear();

            // Projects node
            var projectsNode = new Infragistics.Win.UltraWinTree.UltraTreeNode($@"{ControlTexts.WelcomeWizardDialog_ProjectsNodeLabel} {report.ProjectCount ?? 0}");
            
            if (report.ProjectsCopied != null)
            {
                foreach (var project in report.ProjectsCopied)
                {
                    // A case-sensitive substring test, so "ctv6" anywhere in the path matches,
                    // while "CTV6" does not.
                    if (project.Contains("ctv6"))
                    {
                        var projectNode = new Infragistics.Win.UltraWinTree.UltraTreeNode($"{Path.GetFileName(project)}");
                        projectNode.Nodes.Add($"{ControlTexts.WelcomeWizardDialog_Origin}{project}");
                        // Builds the destination path by replacing every occurrence of SourcePath;
                        // for example, source C:\Old with destination D:\New maps C:\Old\A\A.ctv6
                        // to D:\New\A\A.ctv6.
                        var newProject = project.Replace(report.SourcePath, report.DestinationPath);
                        projectNode.Nodes.Add($"{ControlTexts.WelcomeWizardDialog_To}{newProject}");
                        projectsNode.Nodes.Add(projectNode);
                    }
                }
            }
            migrationDetailsTree.Nodes.Add(projectsNode);

            // Citation Styles node
            var stylesNode = new Infragistics.Win.UltraWinTree.UltraTreeNode($"{ControlTexts.WelcomeWizardDialog_CitationStylesNodeLabel} {report.CitationStylesCopied?.Count ?? 0}");
            if (report.CitationStylesCopied != null)
            {
                foreach (var style in report.CitationStylesCopied)
                {
                    stylesNode.Nodes.Add(Path.GetFileName(style));
                }
            }
            migrationDetailsTree.Nodes.Add(stylesNode);

            // Settings node
            var settingsNode = new Infragistics.Win.UltraWinTree.UltraTreeNode(ControlTexts.WelcomeWizardDialog_SettingsNodeLabel);
            // Both settings lines are always added with a check mark, whatever the report
            // contains.
            settingsNode.Nodes.Add($"✓ {ControlTexts.WelcomeWizardDialog_UserPreferencesMigrated}");
            settingsNode.Nodes.Add($"✓ {ControlTexts.WelcomeWizardDialog_SettingsPreservedLabel}");

            // The backup count appears both as a settings line and as the header of the separate
            // backups node below.
            if (report.BackupsCopied?.Count > 0)
            {
                settingsNode.Nodes.Add($"✓ {string.Format(ControlTexts.WelcomeWizardDialog_BackupsNodeLabel, report.BackupsCopied.Count)}");
            }

            migrationDetailsTree.Nodes.Add(settingsNode);

            // Backups node
            if (report.BackupsCopied?.Count > 0)
            {
                var backupsNode = new Infragistics.Win.UltraWinTree.UltraTreeNode(
                    string.Format(ControlTexts.WelcomeWizardDialog_BackupsNodeLabel, report.BackupsCopied.Count)
                );
                foreach (var backup in report.BackupsCopied)
                {
                    backupsNode.Nodes.Add(Path.GetFileName(backup));
                }
                migrationDetailsTree.Nodes.Add(backupsNode);
            }

            // Expand all nodes initially
            foreach (var node in migrationDetailsTree.Nodes)
            {
                node.ExpandAll();
            }
        }

        private void showDetailsButton_Click(object sender, EventArgs e)
        {
            // Toggles the tree and keeps the summary label in step; the button text follows the
            // new state.
            migrationDetailsTree.Visible = !migrationDetailsTree.Visible;
            migrationSummaryLabel.Visible = migrationDetailsTree.Visible;
            showDetailsButton.Text = migrationDetailsTree.Visible ? ControlTexts.WelcomeWizardDialog_HideDetailsButton : ControlTexts.WelcomeWizardDialog_ShowDetailsButton;
        }

        private void openSourceFolderButton_Click(object sender, EventArgs e)
        {
            var report = VeryFirstStartHelper.LastMigrationReport;
            // The click does nothing unless the report exists, the path is non-empty and the
            // directory exists. A launch failure is shown in a message box.
            if (report != null && !string.IsNullOrEmpty(report.SourcePath) && Directory.Exists(report.SourcePath))
            {
                try
                {
                    Process.Start("explorer.exe", report.SourcePath);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void openDestinationFolderButton_Click(object sender, EventArgs e)
        {
            var report = VeryFirstStartHelper.LastMigrationReport;
            // Uses the same checks as the source button, applied to DestinationPath.
            if (report != null && !string.IsNullOrEmpty(report.DestinationPath) && Directory.Exists(report.DestinationPath))
            {
                try
                {
                    Process.Start("explorer.exe", report.DestinationPath);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            // Closes the dialog from the migration-complete page.
            Close();
        }

        #endregion

        #region Events

        /// <summary>
        /// Shared by panels and labels, so each label's Tag must equal its panel's tag to select
        /// the same option.
        /// </summary>
        private void accountButton_Click(object sender, EventArgs e)
        {
            // Get the tag from the source control (either panel or label)
            var tag = ((Control)sender).Tag.ToString();
            UpdateAccountButtons(tag);
        }

        private void cloudProjectsAddButton_Click(object sender, EventArgs e)
        {
            // The query is deferred, so each ForEach below reads SelectedNodes.All again when it
            // runs. Tags are cast with as, so a node whose Tag is not a KnownProject yields null.
            var selectedNodes = legacyProjectsTree.SelectedNodes.All.Select(node => ((Infragistics.Win.UltraWinTree.UltraTreeNode)node).Tag as ZenlaNia.Citavi.Settings.KnownProject);

            // Remove projects from the legacy projects tree
            selectedNodes.ForEach(kp => RemoveProjectNode(legacyProjectsTree, kp));

            // Add projects to the cloud projects tree
            selectedNodes.ForEach(kp => AddProjectNode(cloudProjectsTree, kp));
        }

        #endregion
    }
}
