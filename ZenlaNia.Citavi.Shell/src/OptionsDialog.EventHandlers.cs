/*
 * Event handlers for the options dialog: folder pickers, navigation, links and option toggles,
 * each writing its result into editors or settings. A side column of check-editor buttons and the
 * main tab control are kept in step in both directions. A button handler selects the matching tab,
 * and a tab change checks the matching button. A shared _navigationChanging flag stops that round
 * trip from recursing. The _initializing flag is shared with the rest of the class, so that
 * prompts and help switches stay silent while the form is being filled.
 */
using Infragistics.Win.UltraWinToolbars;
using Microsoft.WindowsAPICodePack.Dialogs;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Controls;
using ZenlaNia.Logging;
using ZenlaNia.WordProcessing;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    public partial class OptionsDialog : FormBase
    {
        private void laTeXProjectFolderBrowseButton_Click(object sender, EventArgs e)
        {
            // The folder picker is disposed when the handler returns. A cancelled dialog leaves
            // the text editor unchanged.
            using var dialog = new CommonOpenFileDialog();
            dialog.IsFolderPicker = true;
            if (dialog.ShowDialog(Handle) == CommonFileDialogResult.Ok)
                laTeXProjectFolderTextEditor.Text = dialog.FileName;
        }

        private void mainTabControl_SelectedTabChanged(object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventArgs e)
        {
            // Checking a button raises navigationButton_CheckedChanged, which unchecks the others
            // and reselects this same tab. Keys with no case here leave the buttons as they are.
            switch (e.Tab.Key)
            {
                case "General":
                    generalNavigationButton.Checked = true;
                    break;

                case "SavePaths":
                    savePathsNavigationButton.Checked = true;
                    break;

                case "Research":
                    researchNavigationButton.Checked = true;
                    break;

                case "OpenUrl":
                    rssAndOpenUrlNavigationButton.Checked = true;
                    break;

                case "Formatting":
                    formattingNavigationButton.Checked = true;
                    break;

                case "Citation":
                    citationNavigationButton.Checked = true;
                    break;

                case "Updates":
                    // The updates button is made visible before it is checked, so selecting this
                    // tab shows its button even if it was hidden.
                    updatesNavigationButton.Visible = true;
                    updatesNavigationButton.Checked = true;
                    break;

                case "GarretraInternal":
                    garretraInternalNavigationButton.Checked = true;
                    break;

            }
        }

        private void navigationButton_CheckedChanged(object sender, EventArgs e)
        {
            // Only the button that became checked does the work. When this handler unchecks the
            // other buttons, each one raises this event again and returns at the first test.
            var currentButton = (Infragistics.Win.UltraWinEditors.UltraCheckEditor)sender;
            if (currentButton.Checked == false) return;
            // Selecting a tab below raises mainTabControl_SelectedTabChanged, which sets Checked
            // on a button again. This flag makes any such nested call return at once, and the
            // finally block clears it even if a tab lookup throws.
            if (_navigationChanging) return;
            try
            {
                _navigationChanging = true;
                if (_navigationButtons == null)
                {
                    // The list is built lazily on the first check and then reused. A button
                    // missing from it would never be unchecked when another one is chosen.
                    _navigationButtons = new List<Infragistics.Win.UltraWinEditors.UltraCheckEditor>()
                    {
                        generalNavigationButton,
                        savePathsNavigationButton,
                        researchNavigationButton,
                        aiNavigationButton,
                        rssAndOpenUrlNavigationButton,
                        formattingNavigationButton,
                        citationNavigationButton,
                        updatesNavigationButton,
                        garretraInternalNavigationButton
                    };
                }

                foreach (var button in _navigationButtons)
                {
                    // The sender is compared by reference, so exactly one button stays checked
                    // after the loop.
                    if (button != sender) button.Checked = false;
                }

                if (currentButton == generalNavigationButton)
                {
                    mainTabControl.Tabs["General"].Selected = true;
                }
                else if (currentButton == savePathsNavigationButton)
                {
                    mainTabControl.Tabs["SavePaths"].Selected = true;
                }
                else if (currentButton == researchNavigationButton)
                {
                    mainTabControl.Tabs["Research"].Selected = true;
                }
                else if (currentButton == aiNavigationButton)
                {
                    mainTabControl.Tabs["ArtificialIntelligence"].Selected = true;
                }
                else if (currentButton == rssAndOpenUrlNavigationButton)
                {
                    mainTabControl.Tabs["OpenUrl"].Selected = true;
                }
                else if (currentButton == formattingNavigationButton)
                {
                    mainTabControl.Tabs["Formatting"].Selected = true;
                }
                else if (currentButton == citationNavigationButton)
                {
                    mainTabControl.Tabs["Citation"].Selected = true;
                }
                else if (currentButton == updatesNavigationButton)
                {
                    mainTabControl.Tabs["Updates"].Selected = true;
                }
                else if (currentButton == garretraInternalNavigationButton)
                {
                    mainTabControl.Tabs["GarretraInternal"].Selected = true;
                }

            }
            finally
            {
                _navigationChanging = false;

            }
        }
        private void proxyConfigurationButton_Click(object sender, EventArgs e)
        {
            if (Settings.AdminSettings.DisableProxyConfiguration)
            {
                MessageBox.Show(this,
                    "Sie können keine Änderungen an der Proxy-Konfiguration vornehmen, weil der Systemadministrator diese Funktion deaktiviert hat.",
                    ProductName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
            }

            using (var proxyConfigurationDialog = new ProxyConfigurationDialog(this))
                proxyConfigurationDialog.ShowDialog(this);

        }
        private async void okButton_Click(object sender, EventArgs e)
        {
            // The form closes with OK only if AcceptAsync reports true. Otherwise the dialog stays
            // open, so the user can correct input.
            if (await AcceptAsync()) DialogResult = DialogResult.OK;
        }
        private void openFolderLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Both explorer links share this handler. The sender decides which folder editor's
                // text is opened, and any exception is shown to the user in a message box.
                if (!(sender is ZenlaNia.Controls.Label label)) return;
                if (label == showBackupFolderInExplorerLabel)
                    Program.ShowFileInWindowsExplorerSafe(this, backupFolderPathEditor.Text);

                else if (label == showUserDataFolderInExplorerLabel)
                    Program.ShowFileInWindowsExplorerSafe(this, userDataFolderPathEditor.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void openUrl_Add_Button_Click(object sender, EventArgs e)
        {
            PerformCommand("SetOpenURLServer", null, null, null);
        }
        private void baseUrlLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            PerformCommand("SetOpenURLServer", null, null, null);
        }
        private void openUrlBaseUrlEditor_Enter(object sender, EventArgs e)
        {
            ChangeHelpContext(sender, e);
            // Entering the base-URL editor switches to the manual choice, and entering the name
            // editor switches to the other one. Both radio buttons are set explicitly, so the two
            // never disagree.
            openUrl_Manuel_RadioButton.Checked = true;
            openUrl_BackOffice_RadioButton.Checked = false;
        }
        private void openUrl_Name_TextEditor_Enter(object sender, EventArgs e)
        {
            ChangeHelpContext(sender, e);
            openUrl_Manuel_RadioButton.Checked = false;
            openUrl_BackOffice_RadioButton.Checked = true;
        }
        private void orderByEMailTextEditor_Enter(object sender, EventArgs e)
        {
            // AcceptButton is cleared while this editor has focus, so pressing Return there does
            // not press OK. The Leave handler restores okButton.
            AcceptButton = null;
            ChangeHelpContext(sender, e);
        }
        private void orderByEMailTextEditor_Leave(object sender, EventArgs e)
        {
            AcceptButton = okButton;
        }
        private void preferredTextEditorTextEditor_AutoCompleted(object sender, EventArgs e)
        {
            // A null selection, for example after typing text that matches no item, is mapped to
            // AddressableTextEditorType.None.
            if (preferredTextEditorTextEditor.SelectedItem == null)
            {
                UpdatePreferredTextEditor(AddressableTextEditorType.None);
            }
            else
            {
                UpdatePreferredTextEditor((AddressableTextEditorType)preferredTextEditorTextEditor.SelectedItem);
            }
        }
        private void redrawPanel_MouseEnter(object sender, EventArgs e)
        {
            // Stops a pending help timer when the mouse enters the panel, so the options help is
            // not shown then.
            showHelpTimer.Stop();
        }
        private void resampleImagesInRtfCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            RefreshEmbedImagesOptions();
        }
        private void resetWarningsButton_Click(object sender, EventArgs e)
        {
            Program.Settings.Warnings.Reset();
        }
        private void rssFeedAddTextEditor_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Return in the feed editor adds the typed feed at once, without needing a button.
            if (e.KeyCode == Keys.Return)
                AddFeed();
        }
        private void rssFeedMarkAllAsUnreadButton_Click(object sender, EventArgs e)
        {
            Program.Engine.Settings.SyndicationFeed.ReadEntries.Clear();
        }
        private void rssFeedRemoveButton_Click(object sender, EventArgs e)
        {
            if (rssFeedGrid.ActiveRow == null)
                return;

            // The grid row index is used directly as the index into Feeds, so grid rows must match
            // the Feeds collection one to one and in the same order.
            var index = rssFeedGrid.ActiveRow.Index;
            Program.Engine.Settings.SyndicationFeed.Feeds.RemoveAt(index);
            // The grid reloads from the changed collection. The remove button stays enabled only
            // while at least one feed is left, and the first row is then activated.
            rssFeedGrid.Rows.Refresh(Infragistics.Win.UltraWinGrid.RefreshRow.ReloadData);
            rssFeedRemoveButton.Enabled = Program.Engine.Settings.SyndicationFeed.Feeds.Count > 0;

            rssFeedGrid.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.FirstRowInBand);
        }
        private void showFontNamesInFontCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            defaultFontForRtfNameEditor.ShowFontNamesInFont = showFontNamesInFontCheckBox.Checked;
        }
        private void showHelpTimer_Tick(object sender, EventArgs e)
        {
            // The timer is stopped first so it fires only once per start. A tick arriving while
            // the form is closing is ignored.
            showHelpTimer.Stop();
            if (IsDisposed || Disposing) return;

            helpBox.ShowHelp(HelpContext.Options);
        }
        private void telemetryScopeTraceCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Prompts only when tracing is switched on by the user, not while the dialog is
            // loading values. Switching it off needs no confirmation.
            if (!telemetryScopeTraceCheckBox.Checked || _initializing) return;

            using (var msgBox = new CitaviMessageBox(this))
            {
                msgBox.Description = Resources.Strings.QuestionTracingActivatedSendSessionId;
                msgBox.Icon = MessageBoxIcon.Question;
                if (msgBox.ShowDialog(this) == DialogResult.OK)
                {
                    // On confirmation, a web form is opened in the browser with the telemetry
                    // client's global session id. The form used depends on whether the current
                    // culture's language is German. If the user declines, the box is unchecked
                    // again; that re-raises this event, which returns at the first test.
                    if (System.Threading.Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName == "de")
                        Process.Start($"https://www.tracing-form.example/sub/machform/view.php?id=132352&element_6={((IDesktopTelemetryClient)Telemetry.Client).GlobalSessionId}");
                    else
                        Process.Start($"https://www.tracing-form.example/sub/machform/view.php?id=139375&element_6={((IDesktopTelemetryClient)Telemetry.Client).GlobalSessionId}");
                }
                else
                    telemetryScopeTraceCheckBox.Checked = false;
            }
        }
        private void userDataFolderPathBrowseButton_Click(object sender, EventArgs e)
        {
            string folderPath;
            // Repeats until the user picks a valid folder or gives up. A cancelled picker leaves
            // folderPath empty and returns at once. A Retry from validation shows the picker
            // again, and any other result ends without changing anything.
            while (true)
            {
                folderPath = string.Empty;
                using (var folderBrowserDialog = new CommonOpenFileDialog())
                {
                    folderBrowserDialog.IsFolderPicker = true;
                    folderBrowserDialog.Title = Resources.Strings.UserDataFolderPath_FolderBrowserDialogDescription;
                    try
                    {
                        // Starts in the current folder when it exists, and otherwise in the
                        // Personal folder. A failure here is only recorded, and the picker still
                        // opens.
                        if (System.IO.Directory.Exists(userDataFolderPathEditor.Text))
                            folderBrowserDialog.InitialDirectory = userDataFolderPathEditor.Text;
                        else
                            folderBrowserDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    }
                    catch (Exception ex)
                    {
                        Telemetry.TrackException(ex);
                    }

                    if (folderBrowserDialog.ShowDialog(Handle) == CommonFileDialogResult.Ok)
                    {
                        folderPath = folderBrowserDialog.FileName;
                    }
                }

                if (folderPath.Length == 0)
                {
                    return;
                }

                // folderPath is passed by ref, so validation may replace it with a different path
                // that is then used below.
                switch (UserDataFolderPathDialog.ValidateUserDataFolder(ref folderPath, this))
                {
                    case System.Windows.Forms.DialogResult.OK:
                        // The user data folder is valid.
                        // Now check the backup folder.
                        break;
                    case System.Windows.Forms.DialogResult.Retry:
                        // Do another try with the user-data folder
                        continue;

                    default:
                        return;
                }

                break;
            }

            // The old user data folder is read from the engine configuration, not from the editor.
            var userDataFolder = Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.UserData);
            var backupFolder = new System.IO.DirectoryInfo(backupFolderPathEditor.Text);

            try
            {
                // Backup folder is below user data path. Set new backup folder
                if (backupFolder.IsBelowFolder(userDataFolder))
                    backupFolderPathEditor.Text = System.IO.Path.Combine(folderPath, backupFolder.Name);
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex, SeverityLevel.Error);
            }
            // Set user data path
            userDataFolderPathEditor.Text = folderPath;
        }

        private async void installSetupBetaLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The two links differ only in the build type passed to the update check.
            await Program.CheckForCitaviUpdateAsync(this, true, BuildType.Beta);
        }
        private async void installSetupAlphaLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            await Program.CheckForCitaviUpdateAsync(this, true, BuildType.Alpha);
        }
        private void transformerTabControl_SelectedTabChanged(object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventArgs e)
        {
            // While the dialog is loading, the help box is left as it is.
            if (_initializing) return;
            //if the user has selected the transformer tab on the left side, then we switch to the transformer help output
            if (transformerTabControl.SelectedTab.Index == 0)
            {
                helpBox.ShowHelp(HelpContext.Transformers);
            }
            else
            {
                helpBox.ShowHelp(HelpContext.Transformers_Font);
            }
        }
    }
}
