/*
 * Handles the options dialog's commands and control events. Toolbar and button keys go through
 * PerformCommand, which opens sub-dialogs, while control events either update editors directly or
 * set the _showBibTeXKeyMessageBox and _showCitationKeyMessageBox flags. Those flags record that
 * keys may need generating for the current project's references. ShowBibTeXMessageBox and
 * ShowCitationKeyMessageBox clear the flags, ask the user how to generate, and run the generation.
 * The date format list is rebuilt from _lastDateTimeFormat, and the publication assistant editors
 * are rebuilt for the chosen text editor type. ChangeHelpContext maps a control to a help topic
 * and starts showHelpTimer when no topic matches.
 */
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Citavi.WordAddIn.Interop;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.WordProcessing;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    public partial class OptionsDialog : FormBase
    {
        #region Methods

        #region Private

        /// <summary>
        /// Rebuilds the date format drop-down from scratch so the list always matches
        /// _lastDateTimeFormat. Each entry's key is the format string and its text is the current
        /// time rendered with that format, so the user sees a sample date rather than the pattern.
        /// It is called after the format dialog returns OK, so a new custom format appears as its
        /// own entry.
        /// </summary>
        private void RefreshDateTimeFormatEditor()
        {
            // True when the current format is already one of the three built-in entries, in which
            // case no extra entry is added for it.
            bool setCustomItem = false;
            switch (_lastDateTimeFormat)
            {
                case "d":
                case "D":
                case "yyyy-MM-dd":
                    setCustomItem = true;
                    break;
            }

            // A new collection replaces the old one, so a custom format from an earlier call does
            // not linger. Example: with _lastDateTimeFormat "dd.MM.yyyy" the list becomes d, D,
            // yyyy-MM-dd, dd.MM.yyyy, Customized; with "D" it holds only four entries.
            _comboBoxHelpers = new ComboBoxHelperCollection();
            _comboBoxHelpers.Add("d", DateTime.Now.ToString("d"));
            _comboBoxHelpers.Add("D", DateTime.Now.ToString("D"));
            _comboBoxHelpers.Add("yyyy-MM-dd", DateTime.Now.ToString("yyyy-MM-dd"));
            // Adding a built-in key a second time would duplicate an entry, hence the guard.
            if (!setCustomItem)
            {
                _comboBoxHelpers.Add(_lastDateTimeFormat, DateTime.Now.ToString(_lastDateTimeFormat));
            }
            // The "Customized" key is the sentinel that dateTimeFormatEditor_AutoCompleted checks
            // to open the format dialog instead of storing it as a format.
            _comboBoxHelpers.Add("Customized", Resources.Strings.Customized);

            dateTimeFormatEditor.ListItems = _comboBoxHelpers;
            // Selecting by key works because every path above adds an entry whose key equals
            // _lastDateTimeFormat.
            dateTimeFormatEditor.SelectedItem = _lastDateTimeFormat;
        }

        /// <summary>
        /// Asks how BibTeX keys should be generated for the project's references, then runs the
        /// generation and refreshes the reference grid.
        /// </summary>
        private void ShowBibTeXMessageBox()
        {
            // Cleared before any early return, so the prompt runs at most once each time the flag
            // is set.
            _showBibTeXKeyMessageBox = false;

            // Nothing is asked while TeX support is off in the engine settings.
            if (!Project.Engine.Settings.BibTeXCitationKey.IsTeXEnabled)
                return;

            // Stays None if the dialog closes without OK or the third option is chosen.
            var createKeyType = CreateKeyType.None;

            using (var messageBox = new CitaviMessageBox(this))
            {
                // With the cancel button hidden, declining is done through the third radio button.
                messageBox.CancelledButton.Visible = false;
                messageBox.Description = Resources.Strings.OptionsDialog_BibTeXKey;
                messageBox.AddRadioButton(Resources.Strings.OptionsDialog_BibTeXKey_Overwrite);
                // The second option, mapped to CreateKeyType.Complete below, is preselected.
                messageBox.AddRadioButton(Resources.Strings.OptionsDialog_BibTeXKey_Complete).CheckedState = CheckState.Checked;
                messageBox.AddRadioButton(Resources.Strings.OptionsDialog_BibTeXKey_None);
                messageBox.Icon = MessageBoxIcon.Asterisk;

                if (messageBox.ShowDialog(this) == DialogResult.OK)
                {
                    // Result is the zero-based index of the checked radio button in the order they
                    // were added: 0 gives Overwrite, 1 gives Complete, and 2 leaves None.
                    if (messageBox.Result == 0)
                    {
                        createKeyType = CreateKeyType.Overwrite;
                    }
                    else if (messageBox.Result == 1)
                    {
                        createKeyType = CreateKeyType.Complete;
                    }
                }
            }

            // The setting is checked again after the modal dialog before keys are generated for
            // all references; the grid refresh then shows the new keys.
            if (createKeyType != CreateKeyType.None && Project.Engine.Settings.BibTeXCitationKey.IsTeXEnabled)
            {
                Project.BibTeXKeyAssistant.GenerateAll(createKeyType, false);
                MainForm.RefreshReferenceNavigationGridForProject(Project);
            }
        }

        /// <summary>
        /// Citation key counterpart of ShowBibTeXMessageBox; the choice comes from a dedicated
        /// dialog instead of radio buttons.
        /// </summary>
        private void ShowCitationKeyMessageBox()
        {
            _showCitationKeyMessageBox = false;

            if (!Project.Engine.Settings.BibTeXCitationKey.IsCitationKeyEnabled)
                return;

            var createKeyType = CreateKeyType.None;

            // The dialog uses the options dialog's color scheme and is disposed as soon as the
            // choice is read.
            using (var dlg = new CreateCitationKeyDialog(this))
            {
                dlg.ColorScheme = ColorScheme;
                // Any result but OK ends the method without generating keys; the flag was already
                // cleared above.
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;

                createKeyType = dlg.CreateKeyType;
            }


            // Generation runs only for a choice other than None and while the citation key setting
            // is still on; afterwards the reference grid is refreshed.
            if (createKeyType != CreateKeyType.None && Project.Engine.Settings.BibTeXCitationKey.IsCitationKeyEnabled)
            {
                Project.CitationKeyAssistant.GenerateAll(createKeyType);
                MainForm.RefreshReferenceNavigationGridForProject(Project);
            }
        }

        /// <summary>
        /// Switches the link resolver section between manual entry and a server-provided entry. A
        /// null info means manual mode: the editors are filled from the stored settings and both
        /// indicator labels are hidden.
        /// </summary>
        private void SetOpenUrlInfo(Citavi.BackOffice.OpenUrlInfo info)
        {
            if (info == null)
            {
                openUrl_Manuel_RadioButton.Checked = true;
                openUrl_BackOffice_RadioButton.Checked = false;
                openUrlBaseUrlEditor.Text = Program.Engine.Settings.DataExchange.OpenUrl.Url;
                ezProxyUrlTextEditor.Text = Program.Engine.Settings.DataExchange.EZProxyUrl;
                hasOpenURLLabel.Visible = false;
                hasEZProxyHANLabel.Visible = false;
            }
            else
            {
                // With a server entry, the manual editors are emptied and only the entry's name is
                // shown; each label appears only when the stored settings still hold a non-empty
                // value for it.
                openUrl_BackOffice_RadioButton.Checked = true;
                openUrl_Manuel_RadioButton.Checked = false;
                openUrlBaseUrlEditor.Text = string.Empty;
                ezProxyUrlTextEditor.Text = string.Empty;
                openUrl_Name_TextEditor.Text = info.Name;
                hasOpenURLLabel.Visible = !string.IsNullOrEmpty(Program.Engine.Settings.DataExchange.OpenUrl.Url);
                hasEZProxyHANLabel.Visible = !string.IsNullOrEmpty(Program.Engine.Settings.DataExchange.EZProxyUrl);
            }
        }

        /// <summary>
        /// Prepares both publication assistant double-click editors for the chosen text editor
        /// type. With None, both are cleared, given the read-only color and disabled; in that case
        /// the group box visibility is left as it is.
        /// </summary>
        private void UpdatePreferredTextEditor(AddressableTextEditorType preferredTextEditor)
        {
            if (preferredTextEditor == AddressableTextEditorType.None)
            {
                publicationAssitantReferenceDoubleClickActionEditor.SelectedItem = null;
                publicationAssitantReferenceDoubleClickActionEditor.BackColor = ColorScheme.ReadOnly;
                publicationAssitantReferenceDoubleClickActionEditor.Enabled = false;
                publicationAssistantKnowledgeItemDoubleClickActionEditor.SelectedItem = null;
                publicationAssistantKnowledgeItemDoubleClickActionEditor.BackColor = ColorScheme.ReadOnly;
                publicationAssistantKnowledgeItemDoubleClickActionEditor.Enabled = false;
            }
            else
            {
                // The group box is hidden when Word is the chosen editor.
                publicationAssistantGroupBox.Visible = preferredTextEditor != AddressableTextEditorType.Word;
                // Empty list, so no enum value is excluded when the items are built.
                List<Enum> obsoleteValues = new List<Enum>();
                publicationAssitantReferenceDoubleClickActionEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
                // Rebuilding the items from the enum on each call restores the unformatted texts,
                // so the string.Format calls below never run on text that was already formatted.
                publicationAssitantReferenceDoubleClickActionEditor.SetListItemsFromEnum(typeof(PublicationAssistantDoubleClickAction), false, obsoleteValues.ToArray());
                publicationAssitantReferenceDoubleClickActionEditor.Enabled = true;

                publicationAssistantKnowledgeItemDoubleClickActionEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
                publicationAssistantKnowledgeItemDoubleClickActionEditor.SetListItemsFromEnum(typeof(PublicationAssistantDoubleClickAction), false, obsoleteValues.ToArray());
                publicationAssistantKnowledgeItemDoubleClickActionEditor.Enabled = true;

                publicationAssitantReferenceDoubleClickActionEditor.BackColor = Color.White;
                publicationAssistantKnowledgeItemDoubleClickActionEditor.BackColor = Color.White;

                // For Insert and InsertAsFootnote, the item text serves as a format string whose
                // placeholder receives the chosen editor's display name. Editor types without a
                // case leave the text unchanged. Example: for LaTeX_WinEdt, the Insert text gets
                // Resources.Enums.LaTeXEditor_WinEdt in place of its first placeholder.
                foreach (ComboBoxHelper helper in publicationAssitantReferenceDoubleClickActionEditor.ListItems)
                {
                    if ((PublicationAssistantDoubleClickAction)helper.Value == PublicationAssistantDoubleClickAction.Insert ||
                       (PublicationAssistantDoubleClickAction)helper.Value == PublicationAssistantDoubleClickAction.InsertAsFootnote)
                    {
                        switch (preferredTextEditor)
                        {
                            case AddressableTextEditorType.LaTeX_LEd:
                                helper.Text = string.Format(helper.Text, Resources.Enums.LaTeXEditor_LEd);
                                break;
                            case AddressableTextEditorType.LaTeX_LyX:
                                helper.Text = string.Format(helper.Text, Resources.Enums.LaTeXEditor_LyX);
                                break;
                            case AddressableTextEditorType.LaTeX_TeXMaker:
                                helper.Text = string.Format(helper.Text, Resources.Enums.LaTeXEditor_TeXMaker);
                                break;
                            case AddressableTextEditorType.LaTeX_TeXstudio:
                                helper.Text = string.Format(helper.Text, Resources.Enums.LaTeXEditor_TeXstudio);
                                break;
                            case AddressableTextEditorType.LaTeX_TeXworks:
                                helper.Text = string.Format(helper.Text, Resources.Enums.LaTeXEditor_TeXworks);
                                break;
                            case AddressableTextEditorType.LaTeX_TeXnicCenter:
                                helper.Text = string.Format(helper.Text, Resources.Enums.LaTeXEditor_TeXnicCenter);
                                break;
                            case AddressableTextEditorType.LaTeX_WinEdt:
                                helper.Text = string.Format(helper.Text, Resources.Enums.LaTeXEditor_WinEdt);
                                break;
                            case AddressableTextEditorType.LaTeX_WinShell:
                                helper.Text = string.Format(helper.Text, Resources.Enums.LaTeXEditor_WinShell);
                                break;
                            case AddressableTextEditorType.Word:
                                helper.Text = string.Format(helper.Text, Resources.Enums.AddressableTextEditor_Word);
                                break;
                        }
                    }
                }

                // The knowledge item list gets the same formatting, and its Show entry is also
                // given a wording specific to knowledge items.
                foreach (ComboBoxHelper helper in publicationAssistantKnowledgeItemDoubleClickActionEditor.ListItems)
                {
                    if ((PublicationAssistantDoubleClickAction)helper.Value == PublicationAssistantDoubleClickAction.Show)
                    {
                        helper.Text = Resources.Enums.PublicationAssistantKnowledgeItemDoubleClickAction_Show;
                    }
                    else if ((PublicationAssistantDoubleClickAction)helper.Value == PublicationAssistantDoubleClickAction.Insert
                        || (PublicationAssistantDoubleClickAction)helper.Value == PublicationAssistantDoubleClickAction.InsertAsFootnote)
                    {
                        switch (preferredTextEditor)
                        {
                            case AddressableTextEditorType.LaTeX_LEd:
                                helper.Text = string.Format(helper.Text, Resources.Enums.LaTeXEditor_LEd);
                                break;
                            case AddressableTextEditorType.LaTeX_LyX:
                                helper.Text = string.Format(helper.Text, Resources.Enums.LaTeXEditor_LyX);
                                break;
                            case AddressableTextEditorType.LaTeX_TeXMaker:
                                helper.Text = string.Format(helper.Text, Resources.Enums.LaTeXEditor_TeXMaker);
                                break;
                            case AddressableTextEditorType.LaTeX_TeXnicCenter:
                                helper.Text = string.Format(helper.Text, Resources.Enums.LaTeXEditor_TeXnicCenter);
                                break;
                            case AddressableTextEditorType.LaTeX_TeXstudio:
                                helper.Text = string.Format(helper.Text, Resources.Enums.LaTeXEditor_TeXstudio);
                                break;
                            case AddressableTextEditorType.LaTeX_TeXworks:
                                helper.Text = string.Format(helper.Text, Resources.Enums.LaTeXEditor_TeXworks);
                                break;
                            case AddressableTextEditorType.LaTeX_WinEdt:
                                helper.Text = string.Format(helper.Text, Resources.Enums.LaTeXEditor_WinEdt);
                                break;
                            case AddressableTextEditorType.LaTeX_WinShell:
                                helper.Text = string.Format(helper.Text, Resources.Enums.LaTeXEditor_WinShell);
                                break;
                            case AddressableTextEditorType.Word:
                                helper.Text = string.Format(helper.Text, Resources.Enums.AddressableTextEditor_Word);
                                break;
                        }
                    }
                }

                // Selection happens last, after the items exist, and restores the values stored in
                // the program settings.
                publicationAssistantKnowledgeItemDoubleClickActionEditor.SelectedItem = Program.Settings.PublicationAssistant.KnowledgeItemDoubleClickAction;

                publicationAssitantReferenceDoubleClickActionEditor.SelectedItem = Program.Settings.PublicationAssistant.ReferenceDoubleClickAction;
            }
        }
        #endregion
        #endregion

        #region Overrides
        /// <summary>
        /// Runs the dialog's named commands. Each handled case ends in break, so
        /// base.PerformCommand runs afterwards; the early returns in the bookseller and link server
        /// cases skip it. Any exception, including one from a sub-dialog, goes to
        /// HandlePerformCommandException.
        /// </summary>
        protected override void PerformCommand(string key, Infragistics.Win.UltraWinToolbars.ToolBase tool, Infragistics.Win.UltraWinToolbars.ListToolItem listToolItem, object tag)
        {
            try
            {
                switch (key)
                {
                    case "CustomizeBibTeXKey":
                        {
                            // The dialog is constructed with true here and with false in the
                            // citation key case; otherwise the two cases differ only in the flag
                            // they set.
                            using (KeyConfigurationDialog dialog = new KeyConfigurationDialog(this, true))
                            {
                                dialog.ColorScheme = ColorScheme;
                                dialog.Project = Project;
                                dialog.ShowDialog(this);

                                // Without a project there are no references to generate keys for;
                                // this break leaves the switch and disposes the dialog.
                                if (Project == null)
                                {
                                    _showBibTeXKeyMessageBox = false;
                                    break;
                                }
                                // The prompt is queued only for a project with references, and
                                // only when the dialog's ShowMessageBoxBeforeClose is false.
                                _showBibTeXKeyMessageBox = Project.References.Any() && !dialog.ShowMessageBoxBeforeClose;
                            }
                            break;
                        }
                    case "CustomizeCitationKey":
                        {
                            using (KeyConfigurationDialog dialog = new KeyConfigurationDialog(this, false))
                            {
                                dialog.ColorScheme = ColorScheme;
                                dialog.Project = Project;
                                dialog.ShowDialog(this);

                                if (Project == null)
                                {
                                    _showCitationKeyMessageBox = false;
                                    break;
                                }
                                _showCitationKeyMessageBox = Project.References.Any() && !dialog.ShowMessageBoxBeforeClose;
                            }

                            break;
                        }
                    case "CustomizeDateTimeFormat":
                        {
                            // The dialog starts from the current format.
                            using (var dtfdlg = new DateTimeFormatDialog(this, _lastDateTimeFormat))
                            {
                                dtfdlg.ColorScheme = ColorScheme;
                                dtfdlg.ShowDialog(this);

                                // Repaints the options dialog after the modal dialog closes.
                                Refresh();
                                // On OK the list is rebuilt so the new format gets its own entry.
                                // Otherwise, reselecting the last format moves the selection off
                                // the Customized entry that opened the dialog.
                                if (dtfdlg.DialogResult == DialogResult.OK)
                                {
                                    _lastDateTimeFormat = dtfdlg.DateTimeFormat;
                                    RefreshDateTimeFormatEditor();
                                }
                                else
                                {
                                    dateTimeFormatEditor.SelectedItem = _lastDateTimeFormat;
                                }
                            }
                            break;
                        }
                    case "ShowUpdateChannelOptions":
                        {
                            mainTabControl.SelectedTab = mainTabControl.Tabs["Updates"];
                            break;
                        }
                    case "SelectNextTab":
                        {
                            // The action that prefers visible tabs is tried first; if it reports
                            // failure, the plain next-tab action is used.
                            if (!mainTabControl.PerformAction(Infragistics.Win.UltraWinTabControl.UltraTabControlAction.NextTabPreferVisible))
                            {
                                mainTabControl.PerformAction(Infragistics.Win.UltraWinTabControl.UltraTabControlAction.NextTab);
                            }
                            break;
                        }
                    case "SelectPreviousTab":
                        {
                            if (!mainTabControl.PerformAction(Infragistics.Win.UltraWinTabControl.UltraTabControlAction.PrevTabPreferVisible))
                            {
                                mainTabControl.PerformAction(Infragistics.Win.UltraWinTabControl.UltraTabControlAction.PrevTab);
                            }
                            break;
                        }
                    case "SetOnlineBooksellers":
                        {
                            // Without a server connection the command ends here, which also skips
                            // base.PerformCommand.
                            if (!Program.CanConnectToCitaviServer(this, null, true)) return;
                            using (var dlg = new BookstoreFavoriteDialog())
                            {
                                dlg.ShowDialog(this);
                            }

                            // More than one favorite shows the Multiple text; otherwise the first
                            // favorite's name is shown. An empty list makes First throw, and the
                            // catch below hands that to HandlePerformCommandException.
                            if (Program.Engine.Settings.DataExchange.BookstoreFavorites.Count > 1)
                            {
                                favoriteBookstoreEditor.Text = Resources.Strings.Multiple;
                            }
                            else
                            {
                                favoriteBookstoreEditor.Text = Program.Engine.Settings.DataExchange.BookstoreFavorites.First().Name;
                            }
                            Refresh();
                            break;
                        }
                    case "SetOpenURLServer":
                        {
                            if (!Program.CanConnectToCitaviServer(this, null, true)) return;
                            using (var dlg = new OpenUrlFavoriteDialog())
                            {
                                dlg.ColorScheme = ColorScheme;
                                dlg.StartPosition = FormStartPosition.CenterScreen;
                                // Only an OK result changes the section; SetOpenUrlInfo treats a
                                // null OpenUrlInfo as manual mode.
                                if (dlg.ShowDialog(this) == DialogResult.OK)
                                {
                                    SetOpenUrlInfo(dlg.OpenUrlInfo);
                                }
                            }
                            break;
                        }
                    // Unknown keys are reported with a null exception, and base.PerformCommand
                    // still runs for them.
                    default:
                        HandlePerformCommandException(null, key, tool, listToolItem);
                        break;
                }
                base.PerformCommand(key, tool, listToolItem, tag);
            }
            catch (Exception pcex)
            {
                HandlePerformCommandException(pcex, key, tool, listToolItem);
            }
        }
        #endregion

        #region Forms events

        private void addFeedButton_Click(object sender, EventArgs e)
        {
            AddFeed();
        }

        /// <summary>
        /// The event signature returns void, so the handler is async void, and the click returns to
        /// the message loop while AcceptAsync runs.
        /// </summary>
        private async void applyButton_Click(object sender, EventArgs e)
        {
            await AcceptAsync();
        }

        private void backupFolderPathBrowseButton_Click(object sender, EventArgs e)
        {

            using (var dialog = new BackupFolderPathDialog(this, BackupFolderPathDialogContext.UserSettingsManagement))
            {
                dialog.ShowDialog(this);
                // The editor is reloaded from the stored backup folder setting whatever the dialog
                // result, so it shows the value the settings hold after the dialog.
                backupFolderPathEditor.Text = Program.Settings.Backup.FolderPath;
            }
        }

        /// <summary>
        /// Shows the TeX-related controls only while the box is checked, and keeps the preferred
        /// text editor consistent with it.
        /// </summary>
        private void teXCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // The group box stays hidden for Word even with TeX on, which matches
            // UpdatePreferredTextEditor.
            publicationAssistantGroupBox.Visible = teXCheckBox.Checked && Program.PreferredTextEditor != AddressableTextEditor.Word;
            configureBibTeXKeyButton.Visible = teXCheckBox.Checked;
            preferredTextEditorTextEditor.Visible = teXCheckBox.Checked;
            preferredTextEditorLabel.Visible = teXCheckBox.Checked;

            // Unchecking falls back to Word, and checking with no editor chosen also picks Word,
            // so UpdatePreferredTextEditor below never receives None from here.
            if (!teXCheckBox.Checked)
            {
                Program.PreferredTextEditor = AddressableTextEditor.Word;
                preferredTextEditorTextEditor.SelectedItem = AddressableTextEditor.Word.EditorType;
            }
            else if (Program.PreferredTextEditor.EditorType == AddressableTextEditorType.None)
                Program.PreferredTextEditor = AddressableTextEditor.Word;

            UpdatePreferredTextEditor(Program.PreferredTextEditor.EditorType);

            // The prompt is queued only when TeX is being turned on while the engine setting is
            // still off, for a project with references; every other case clears the flag.
            if (teXCheckBox.Checked && Project != null && !Program.Engine.Settings.BibTeXCitationKey.IsTeXEnabled && Project.References.Any())
            {
                _showBibTeXKeyMessageBox = true;
            }
            else
            {
                _showBibTeXKeyMessageBox = false;
            }
        }

        private void configureBibTeXKeyButton_Click(object sender, EventArgs e)
        {
            // Routed through PerformCommand, so the same flag logic and exception handling apply
            // as for the toolbar command.
            PerformCommand("CustomizeBibTeXKey", null);
        }

        /// <summary>
        /// With no project open, the flag is left as it was.
        /// </summary>
        private void citationKeyCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            configureCitationKeyButton.Visible = citationKeyCheckBox.Checked;

            if (Project != null)
            {
                // Queued only when the option is turned on for a project with references while the
                // engine setting is still off; unchecking clears it.
                _showCitationKeyMessageBox = citationKeyCheckBox.Checked && Project.References.Any() && !Program.Engine.Settings.BibTeXCitationKey.IsCitationKeyEnabled;
            }
        }

        private void configureCitationKeyLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            PerformCommand("CustomizeCitationKey", null);
        }

        private void configureCitationKeyButton_Click(object sender, EventArgs e)
        {
            PerformCommand("CustomizeCitationKey", null);
        }

        /// <summary>
        /// Clears the known project list and, if a project is open, its search history, then
        /// confirms with a message box.
        /// </summary>
        private void clearHistoryButton_Click(object sender, EventArgs e)
        {
            Program.Engine.Settings.General.KnownProjects.Clear();
            Project?.ProjectUserSettings.SearchMruQueries.Clear();
            MessageBox.Show(this, Resources.Strings.ClearHistorySuccessful, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <param name="control">The Control for that the HelpContext should be changed</param>
        private void ChangeHelpContext(Control control)
        {
            // Shows the help topic for the given control. In the else-if chain below, the first
            // matching branch wins and each branch sets helpIsSet. A null control returns without
            // touching showHelpTimer.
            if (control == null)
                return;

            bool helpIsSet = false;

            #region Allgemein Options
            if (control == autoDownloadCoverFromLehmannCheckBox)
            {
                helpBox.ShowHelp(HelpContext.OptionsAutoDownloadCoverFromLehmann);
                helpIsSet = true;
            }
            else if (control == clearHistoryButton)
            {
                helpBox.ShowHelp(HelpContext.OptionsClearHistory);
                helpIsSet = true;
            }
            #endregion

            #region LaTeX Options
            #region LaTeXQuoteCommandMessageBox
            else if (control == laTeXQuoteCommandTextEditor)
            {
                helpBox.ShowHelp(HelpContext.OptionsLaTeXQuoteCommand);
                helpIsSet = true;
            }
            #endregion
            else if (control == laTeXCiteTextEditor)
            {
                helpBox.ShowHelp(HelpContext.OptionsLaTeXCiteCommand);
                helpIsSet = true;
            }
            else if (control == laTeXProjectFolderTextEditor)
            {
                helpBox.ShowHelp(HelpContext.OptionsLaTeXProjectFolder);
                helpIsSet = true;
            }
            else if (control == teXCheckBox || control == configureBibTeXKeyButton)
            {
                helpBox.ShowHelp(HelpContext.OptionsTeX);
                helpIsSet = true;
            }
            else if (control == laTeXEncodingForKnowledgeItemsCheckBox)
            {
                helpBox.ShowHelp(HelpContext.OptionsLaTeXEncodingForKnowledgeItems);
                helpIsSet = true;
            }
            #endregion
            #region Allgmein Options
            else if (control == dateTimeFormatEditor)
            {
                helpBox.ShowHelp(HelpContext.OptionsDateTimeFormat);
                helpIsSet = true;
            }
            else if (control == ezProxyUrlTextEditor || control == ezProxyUrlLabel)
            {
                helpBox.ShowHelp(HelpContext.OptionsEZProxy);
                helpIsSet = true;
            }
            else if (control == favoriteBookstoreEditor)
            {
                helpBox.ShowHelp(HelpContext.OptionsFavoriteBookstore);
                helpIsSet = true;
            }
            else if (control == includeOriginalPublicationForYearResolvedCheckBox)
            {
                helpBox.ShowHelp(HelpContext.OptionsIncludeOriginalPublicationForYearResolved);
                helpIsSet = true;
            }
            else if (control == pdfCompressionCheckBox)
            {
                helpBox.ShowHelp(HelpContext.PDFCompression);
                helpIsSet = true;
            }
            else if (control == openLastProjectDirectlyCheckBox)
            {
                helpBox.ShowHelp(HelpContext.OptionsOpenLastProjectDirect);
                helpIsSet = true;
            }
            else if (control == proxyConfigurationButton)
            {
                helpBox.ShowHelp(HelpContext.OptionsProxyConfiguration);
                helpIsSet = true;
            }
            else if (control == preferredTextEditorTextEditor)
            {
                helpBox.ShowHelp(HelpContext.OptionsPreferredTextEditor);
                helpIsSet = true;
            }
            else if (control == userDataFolderPathEditor)
            {
                helpBox.ShowHelp(HelpContext.OptionsUserDataFolderPath);
                helpIsSet = true;
            }
            else if (control == userNameEditor)
            {
                helpBox.ShowHelp(HelpContext.OptionsUserName);
                helpIsSet = true;
            }
            else if (control == isbnDownloadLocationsCheckBox)
            {
                helpBox.ShowHelp(HelpContext.OptionsDownloadLocations);
                helpIsSet = true;
            }
            else if (control == isbnDownloadKeywordsCheckBox)
            {
                helpBox.ShowHelp(HelpContext.OptionsDownloadKeywords);
                helpIsSet = true;
            }
            #endregion

            #region Datenaustausch options
            else if (control == baseUrlLabel || control == openUrlBaseUrlEditor)
            {
                helpBox.ShowHelp(HelpContext.OptionsOpenUrlBaseUrl);
                helpIsSet = true;
            }
            else if (control == directImportCheckBox)
            {
                helpBox.ShowHelp(HelpContext.OptionsDirectImport);
                helpIsSet = true;
            }
            else if (control == downloadKeywordsCheckBox)
            {
                helpBox.ShowHelp(HelpContext.DataExOption_SearchRessources_Keywords);
                helpIsSet = true;
            }
            else if (control == downloadLocationsCheckBox)
            {
                helpBox.ShowHelp(HelpContext.DataExOption_SearchRessources_Contenttable);
                helpIsSet = true;
            }
            else if (control == changeOnlineCredentialsLabel)
            {
                helpBox.ShowHelp(HelpContext.OptionsOnlineRequestCredential);
                helpIsSet = true;
            }
            #endregion

            #region Darstellung Options
            //Key standard font
            else if (control == defaultFontForRtfGroupBox || control == defaultFontForRtfNameEditor || control == defaultFontForRtfSizeEditor || control == showFontNamesInFontCheckBox)
            {
                helpBox.ShowHelp(HelpContext.DarstellungOption_KeySettings_FontForContentKeys);
                helpIsSet = true;
            }

            else if (control == resetWarningsButton)
            {
                helpBox.ShowHelp(HelpContext.OptionsResetMessages);
                helpIsSet = true;
            }
            else if (control == publicationAssitantReferenceDoubleClickActionEditor)
            {
                helpBox.ShowHelp(HelpContext.OptionsPublicationAssistantReferenceDoubleClickAction);
                helpIsSet = true;
            }
            else if (control == publicationAssistantKnowledgeItemDoubleClickActionEditor)
            {
                helpBox.ShowHelp(HelpContext.OptionsPublicationAssistantKnowledgeItemDoubleClickAction);
                helpIsSet = true;
            }
            #endregion

            #region Backup options
            else if (control == backupFolderPathEditor)
            {
                helpBox.ShowHelp(HelpContext.OptionsBackupFolderPath);
                helpIsSet = true;
            }
            else if (control == numberOfBackupGenerationsEditor)
            {
                helpBox.ShowHelp(HelpContext.OptionsNumberOfBackupGenerations);
                helpIsSet = true;
            }
            #endregion

            #region Schlüsselvergabe options
            else if (control == citationKeyCheckBox || control == configureCitationKeyButton)
            {
                helpBox.ShowHelp(HelpContext.OptionsCitationKey);
                helpIsSet = true;
            }
            #endregion

            #region Writing Assistant options
            else if (control == includeCoreStatementWhenInsertingKnowledgeItemCheckBox)
            {
                helpBox.ShowHelp(HelpContext.OptionsIncludeCoreStatementWhenInsertingKnowledgeItem);
                helpIsSet = true;
            }
            #endregion

            #region Rtf Editor Options
            else if (control == embedImagesInRtfCheckBox)
            {
                helpBox.ShowHelp(HelpContext.OptionsEmbedImagesInRtf);
                helpIsSet = true;
            }
            else if (control == resampleImagesInRtfCheckBox)
            {
                helpBox.ShowHelp(HelpContext.OptionsResampleImagesInRtf);
                helpIsSet = true;
            }
            #endregion

            #region Allgmein Options
            else if (!helpIsSet && control == createBackupCheckBox)
            {
                helpBox.ShowHelp(HelpContext.BackupOption_BackupUserSetting);
                helpIsSet = true;
            }
            #endregion

            #region ProqlamationHelp
            else if (control == rssFeedGroupBox
                || control == rssFeedAddTextEditor
                || control == rssFeedGrid
                || control == rssFeedMarkAllAsUnreadButton
                || control == rssFeedRemoveButton
                || control == rssFeedTitleLabel
                || control == rssFeedAddLabel)
            {
                helpBox.ShowHelp(HelpContext.Proclamation);
                helpIsSet = true;
            }
            #endregion

            else if (control == installSetupBetaLabel || control == updateChannelTextEditor)
            {
                helpBox.ShowHelp(HelpContext.Update_InstallableBetaPackages);
                helpIsSet = true;
            }
            #region Formatvorlagen
            else if (control == transformerTabControl)
            {
                // The topic depends on the selected tab: index 0 gets the first-tab topic, and any
                // other index gets the second.
                if (transformerTabControl.SelectedTab.Index == 0)
                {
                    helpBox.ShowHelp(HelpContext.UserHandbook_Transformer_FirstTab);
                }
                else
                {
                    helpBox.ShowHelp(HelpContext.UserHandbook_Transformer_SecondTab);
                }
                helpIsSet = true;
            }
            #endregion

            #region Result
            // A matched topic stops showHelpTimer; an unmatched control starts it.
            if (helpIsSet)
            {
                showHelpTimer.Stop();
            }
            else
            {
                showHelpTimer.Start();
            }
            #endregion
        }

        /// <summary>
        /// Shared event handler. A sender that is not a Control becomes null, so the overload above
        /// returns at once.
        /// </summary>
        private void ChangeHelpContext(object sender, EventArgs e)
        {
            var control = sender as Control;
            ChangeHelpContext(control);
        }

        private void changeOnlineCredentialsLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (var dialog = new OnlineSearchCredentialConfigurationDialog(this))
            {
                dialog.ShowDialog(this);
            }
        }

        /// <summary>
        /// Selecting the Customized sentinel opens the format dialog, which then rebuilds or
        /// reselects the list; any other item's key is stored directly as the format.
        /// </summary>
        private void dateTimeFormatEditor_AutoCompleted(object sender, EventArgs e)
        {
            if (dateTimeFormatEditor.SelectedItem.ToString() == "Customized")
                PerformCommand("CustomizeDateTimeFormat", null);
            else
                _lastDateTimeFormat = dateTimeFormatEditor.SelectedItem.ToString();
        }

        /// <summary>
        /// Resets the default RTF font to the environment's default font family at size 9.
        /// </summary>
        private void defaultFontButton_Click(object sender, EventArgs e)
        {
            defaultFontForRtfNameEditor.Text = Environment.DefaultFont.FontFamily.Name;
            defaultFontForRtfSizeEditor.NumericValue = 9;
        }

        private void embedImagesInRtfCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            RefreshEmbedImagesOptions();
        }

        private void favoriteBookstoreLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Routed through PerformCommand, so the server connection check and exception handling
            // apply here too.
            PerformCommand("SetOnlineBooksellers", null);
        }
        #endregion
    }
}
