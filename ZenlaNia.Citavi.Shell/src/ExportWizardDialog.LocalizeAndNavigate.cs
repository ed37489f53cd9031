/*
 * Runs a multi-page export wizard whose pages are the tabs of mainTabControl, with `_tabIndex`
 * naming the current page. Navigate picks the next page from the current one or pops `_tabHistory`
 * to go back, then calls InititalizeTab to select that tab and fill its controls from
 * `_activeTransformer` and the owner's reference selection. On the last page, Execute turns the
 * chosen reference scope into a reference list and passes it to ExportReferences inside
 * `_dataExchangeProperty`. Localize translates the controls and then re-fills the current page.
 * Page 0 may call Navigate from inside InititalizeTab, so the two methods can recurse into each
 * other.
 */
#region Using
using Infragistics.Win.UltraWinTabControl;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
#endregion Using

namespace ZenlaNia.Citavi.Shell
{
    public partial class ExportWizardDialog : ProjectShellForm
    {
        #region Methods

        /// <summary>
        /// Gives the transformer list and help box the new scheme and paints the export-file and
        /// TeX-scan path editors in the scheme's read-only colour, then lets the base form apply it
        /// to the rest.
        /// </summary>
        protected override void ChangeColorScheme(ColorScheme colorScheme)
        {
            transformerListControl1.ChangeColorScheme(colorScheme);

            exportFileNameTextEditor.BackColor = colorScheme.ReadOnly;
            scanTeXFileTextEditor.BackColor = colorScheme.ReadOnly;
            helpBox.ChangeColorScheme(colorScheme);

            base.ChangeColorScheme(colorScheme);
        }

        /// <summary>
        /// Resolves which references to export and starts the export. Example: if the user picked
        /// Selected but the owner reports everything selected, the choice becomes Filter; if the
        /// owner also has no filter, it becomes All and the whole project's reference list is
        /// exported.
        /// </summary>
        private void Execute()
        {

            IList<Reference> references;
            // The cast yields null when the dialog owner cannot report a selection or filter, and
            // the export then covers every project reference.
            var owner = DialogOwner as ISupportReferenceSelection;

            if (owner is null)
            {
                references = Project.References.ToList();
            }
            else
            {
                var selection = _referenceSelection;

                // Two downgrades run in this order, so a Selected choice can fall through Filter
                // all the way to All. This matches page 0, which hides the selected and filtered
                // options in the same situations.
                if (selection == ReferenceSelection.Selected && owner.IsAllSelected)
                    selection = ReferenceSelection.Filter;

                if (selection == ReferenceSelection.Filter && !owner.HasFilter)
                    selection = ReferenceSelection.All;

                switch (selection)
                {
                    case ReferenceSelection.Filter:
                        references = owner.GetFilteredReferences();
                        break;

                    case ReferenceSelection.Selected:
                        references = owner.GetSelectedReferences();
                        break;
                    // Covers All and any other selection value.
                    default:
                        references = Project.References.ToList();
                        break;
                }
            }
            // The list is stored on the exchange property before the call, because
            // ExportReferences receives only that property.
            _dataExchangeProperty.ExportReferences = references;

            ExportReferences(_dataExchangeProperty);
        }

        /// <summary>
        /// Adds the double-click handler to each ZenlaNia radio button that is a direct child of
        /// the page. Buttons nested inside other containers are not visited, and calling this twice
        /// on a page attaches the handler twice.
        /// </summary>
        private void ObserveRadioButtonDoubleClick(UltraTabPageControl c)
        {
            foreach (Control control in c.Controls)
            {
                if (control is ZenlaNia.Controls.RadioButton)
                {
                    control.DoubleClick += new System.EventHandler(control_DoubleClick);
                }
            }
        }

        /// <summary>
        /// Localizes the listed controls, runs the base localization, copies shared captions to
        /// their twin controls, and finally rebuilds the current page.
        /// </summary>
        public override void Localize()
        {
            LocalizationSupport.LocalizeControls(this,
                                               backButton,
                                               exportSettingsModifyBibTeXTransformerLabel,
                                               bibTeXExportTransformerExportTaggedFieldsCheckBox,
                                               bibTeXExportTransformerFieldDelimiterLabel,
                                               bibTeXExportTransformerKeywordSplitterLabel,
                                               bibTeXExportTransformerMaxFieldLengthCheckBox,
                                               bibTeXExportTransformerMergeTitleFieldsCheckBox,
                                               bibTeXExportTransformerMergeTitleFieldsShortTitleLabel,
                                               bibTeXExportTransformerMergeTitleFieldsTitleSupplementLabel,
                                               bibTeXExportTransformerPersonNameSequenceLabel,
                                               bibTeXExportTransformerPersonNameSplitterLabel,
                                               bibTeXExportTransformerSaveNoRadioButton,
                                               bibTeXExportTransformerSaveYesRadioButton,
                                               bibTeXExportTransformerTextFormatLabel,
                                               bibTeXExportTransformerUseBracesCheckBox,
                                               bibTeXExportTransformerUseCrossRefCheckBox,
                                               bibTeXExportTransformerUseLaTeXCheckBox,
                                               bibTeXExportTransformerUseBibLaTeXCheckBox,
                                               bibTeXExportTransformerUseLaTeXUrlCheckBox,
                                               bibTeXExportTransformerUseUnixFormatCheckBox,
                                               bibTeXExportTransformerYearTwoDigitsCheckBox,
                                               scanTeXFileCheckBox,
                                               scanTeXFileLabel,
                                               exportSettingsBibTeXTitleLabel,
                                               cancelledButton,
                                               customTransformerHelpContextLabel,
                                               exportToClipboardRadioButton,
                                               exportToFileRadioButton,
                                               fileSelectionDialogButton,
                                               mergeTitleFieldsParentReferenceCheckBox,
                                               mergeTitleFieldsShortTitleCheckBox,
                                               mergeTitleFieldsTitleSupplementCheckBox,
                                               nextButton,
                                               onlineExportGroupLabel,
                                               onlineExportPasswordLabel,
                                               onlineExportUsernameLabel,
                                               referenceTypeLabel,
                                               saveDataExchangePropertyNoRadioButton,
                                               saveDataExchangePropertyYesRadioButton,
                                               saveExportCredentialsCheckBox,
                                               titleLabel
                                               );

            base.Localize();

            // These twin controls are not in the list above. They take their text from their
            // already-localized counterparts, so these lines must run after LocalizeControls.
            exportSettingsBibTeXUseBracesCheckBox.Text = bibTeXExportTransformerUseBracesCheckBox.Text;
            exportSettingsBibTeXUseLaTeXCheckBox.Text = bibTeXExportTransformerUseLaTeXCheckBox.Text;
            exportSettingsBibTeXUseLaTeXURLCheckBox.Text = bibTeXExportTransformerUseLaTeXUrlCheckBox.Text;
            scanTeXFileDialogButton.Text = fileSelectionDialogButton.Text;


            // Page texts such as the title and the reference counts come from resources, so the
            // current page is filled again in the new language. On page 0 this can also move the
            // wizard forward.
            InititalizeTab();
        }

        /// <summary>
        /// Moves one page forward or back and then refreshes help and page content, with form
        /// layout suspended for the whole step. The finally block resumes layout even when page 3
        /// closes the dialog or an exception escapes.
        /// </summary>
        private void Navigate(bool forward)
        {
            try
            {
                SuspendLayout();

                if (forward)
                {
                    // The page being left is pushed before the jump, so going back returns exactly
                    // to it. Example: 0→1→8→3 stores 0, 1, 8, and Back from page 3 goes to 8, then
                    // to 1.
                    _tabHistory.Add(_tabIndex);

                    switch (_tabIndex)
                    {
                        case 1:
                            // Transformers with online export settings skip to the credentials
                            // page 8, which then leads to page 3. All other transformers go from 1
                            // to 2.
                            if (_activeTransformer.OnlineExportSettings != null)
                            {
                                _tabIndex = 8;
                            }
                            else
                            {
                                _tabIndex++;
                            }
                            break;

                        // Page 3 is the last one: going forward exports, closes with OK and
                        // returns early, so neither help nor page content is refreshed.
                        case 3:
                            Execute();
                            DialogResult = DialogResult.OK;
                            Close();
                            return;

                        // Runs the reference-type text handler once for the last active editor
                        // before leaving page 4, so its latest text is handled even if the editor
                        // never raised the event itself.
                        case 4:
                            if (_activeBibTeXRefEditor != null)
                                referenceTypeTextEditor_TextChanged(_activeBibTeXRefEditor, System.EventArgs.Empty);
                            _tabIndex++;
                            break;

                        // Pages 4, 5 and 6 step forward one by one through the default case, and
                        // page 7 leads back to page 2.
                        case 7:
                            _tabIndex = 2;
                            break;

                        case 8:
                            _tabIndex = 3;
                            break;

                        default:
                            _tabIndex++;
                            break;
                    }
                }
                else
                {
                    // Back pops the most recent history entry. History must not be empty: with
                    // Count 0 the index is -1 and the list indexer throws.
                    _tabIndex = _tabHistory[_tabHistory.Count - 1];
                    _tabHistory.RemoveAt(_tabHistory.Count - 1);
                }

                // Help context is refreshed before the page is filled.
                RefreshHelpContext();

                InititalizeTab();
            }
            finally
            {
                ResumeLayout();
            }
        }

        /// <summary>
        /// Selects the tab for `_tabIndex`, sets the page title and fills that page's controls.
        /// Page 3 has no case and only gets its tab and title. Any exception is logged to telemetry
        /// and swallowed, which can leave a page partly filled.
        /// </summary>
        private void InititalizeTab()
        {
            try
            {
                mainTabControl.SuspendLayout();
                mainTabControl.SelectedTab = mainTabControl.Tabs[_tabIndex];

                titleLabel.Text = Resources.ResourceHelper.ExportWizardTitle(_tabIndex);

                switch (_tabIndex)
                {
                    case 0:

                        // The same owner cast as in Execute, so the options shown here follow the
                        // same rules Execute uses.
                        var owner = DialogOwner as ISupportReferenceSelection;

                        // Selected references are fetched only when the owner's selection is
                        // partial, and filtered references only when a filter exists. Otherwise
                        // each list stays null and its option is hidden.
                        IList<Reference> selected = owner is not null && !owner.IsAllSelected ? owner.GetSelectedReferences() : null;
                        IList<Reference> filtered = owner is not null && owner.HasFilter ? owner.GetFilteredReferences() : null;

                        referenceSelectionSelectedRadioButton.Tag = HelpContext.ExportWizardReferenceSelectionSelected;
                        // A non-empty selection shows the Selected option with its count and makes
                        // it the default choice.
                        if (selected != null && selected.Any())
                        {
                            referenceSelectionSelectedRadioButton.Text = Resources.Strings.ReferenceSelectionSelected_Smart.FormatSmart(selected.Count());
                            referenceSelectionSelectedRadioButton.Visible = true;
                            referenceSelectionSelectedRadioButton.Checked = true;
                        }
                        else
                        {
                            referenceSelectionSelectedRadioButton.Text = Resources.Strings.ReferenceSelectionSelected_Smart.FormatSmart(0);
                            referenceSelectionSelectedRadioButton.Visible = false;
                        }

                        if (filtered != null && filtered.Any())
                        {
                            referenceSelectionFilteredRadioButton.Text = Resources.Strings.ReferenceSelectionFiltered_Smart.FormatSmart(filtered.Count());
                            referenceSelectionFilteredRadioButton.Visible = true;
                            // When the Selected option is hidden, the Filtered option becomes the
                            // default and moves into the Selected slot so no gap appears.
                            if (!referenceSelectionSelectedRadioButton.Visible)
                                referenceSelectionFilteredRadioButton.Checked = true;
                            if (!referenceSelectionSelectedRadioButton.Visible)
                                referenceSelectionFilteredRadioButton.Location = referenceSelectionSelectedRadioButton.Location;
                        }
                        else
                        {
                            referenceSelectionFilteredRadioButton.Text = Resources.Strings.ReferenceSelectionFiltered_Smart.FormatSmart(0);
                            referenceSelectionFilteredRadioButton.Visible = false;
                        }

                        referenceSelectionFilteredRadioButton.Tag = HelpContext.ExportWizardReferenceSelectionFilter;

                        // A hidden Filtered option gives its current position to All, moving All
                        // up one slot.
                        if (!referenceSelectionFilteredRadioButton.Visible)
                        {
                            referenceSelectionAllRadionButton.Location = referenceSelectionFilteredRadioButton.Location;
                        }

                        // All always shows the project's full reference count.
                        referenceSelectionAllRadionButton.Text = Resources.Strings.ReferenceSelectionAll_Smart.FormatSmart(Project.References.Count());
                        referenceSelectionAllRadionButton.Tag = HelpContext.ExportWizardReferenceSelectionAll;

                        helpBox.ShowHelp(HelpContext.DataExchange);

                        // skip selection dialog
                        if (!referenceSelectionFilteredRadioButton.Visible && !referenceSelectionSelectedRadioButton.Visible)
                        {
                            referenceSelectionAllRadionButton.Checked = true;
                            Navigate(true);
                        }


                        break;

                    case 1:
                        // Reaching page 1 sets the flag that the save-exchange-property step
                        // relies on.
                        _showSaveDataExchangePropertyPage = true;
                        // New transformers may be created only when TeX is enabled in the BibTeX
                        // citation-key settings. The list is then loaded with export favorites.
                        transformerListControl1.AllowCreateNewTransformer = Program.Engine.Settings.BibTeXCitationKey.IsTeXEnabled;
                        transformerListControl1.Initialize(TransformerFavoriteType.Export);
                        break;

                    case 2:

                        // Clipboard export is disabled for the EndNote export, for one further
                        // transformer fixed by its Guid, and for any transformer whose file export
                        // settings do not allow the clipboard. Transformers without file export
                        // settings keep clipboard export enabled unless they are one of those two.
                        exportToClipboardRadioButton.Enabled = _activeTransformer.Id != EndNoteExport.Id && _activeTransformer.Id != new System.Guid("20c04203-bf67-45e1-8dd6-513803ac0c36") && (_activeTransformer.FileExportSettings == null || _activeTransformer.FileExportSettings.SupportExportToClipobard);

                        // Transformers with their own file export settings hide the BibTeX
                        // settings tabs. Otherwise the tabs are shown, reset to the first one, and
                        // filled with default BibTeX values for the transformer.
                        if (_activeTransformer.FileExportSettings != null)
                        {
                            exportSettingsUltraTabControl.Visible = false;
                        }
                        else
                        {
                            exportSettingsUltraTabControl.Visible = true;
                            exportSettingsUltraTabControl.SelectedTab = exportSettingsUltraTabControl.Tabs[0];
                            InitializeDefaultBibTeXExportSettings(_activeTransformer);
                        }

                        // The encoding dictionary is filled only once, keyed by display name. If
                        // two encodings share a display name, the first one kept wins.
                        if (!_encodingDic.Any())
                        {
                            foreach (var encoding in Encoding.GetEncodings())
                            {
                                if (!_encodingDic.ContainsKey(encoding.DisplayName))
                                {
                                    _encodingDic.Add(encoding.DisplayName, encoding);
                                }
                            }
                        }
                        break;

                    case 4:
                        // Builds the mapping page, then writes the transformer's pattern into each
                        // TextEditor placed directly on the page, using the reference type held in
                        // the editor's Tag. A Tag that is not that type makes the cast throw,
                        // which the outer catch logs.
                        InitializeBibTeXReferenceTypeMapping();
                        var tab = mainTabControl.Tabs[_tabIndex].TabPage;

                        foreach (var c in tab.Controls)
                        {
                            if (c is TextEditor)
                            {
                                var referenceType = (ImportReferenceType)((TextEditor)c).Tag;
                                ((TextEditor)c).Text = _activeTransformer.Mapping.ReferenceTypeMapping.GetReferenceTypePattern(referenceType);

                                if (((TextEditor)c).TextLength > 0)
                                {
                                    // Any non-empty pattern marks the mapping as valid. This loop
                                    // only ever sets the flag, and never clears it.
                                    _bibTeXReferenceTypeMappingIsValid = true;
                                }
                            }
                        }
                        break;

                    case 5:
                        // The field-mapping page always opens on Book, with the selector showing
                        // Book's localized name.
                        InitializeBibTeXFieldMapping(ImportReferenceType.Book);
                        referenceTypeSelectionTextEditor.SelectedItem = Resources.ResourceHelper.GetImportReferenceTypeNameLocalized(nameof(ImportReferenceType.Book));
                        break;

                    case 6:

                        // The three lists are built only while the name-sequence list is still
                        // empty, so later visits to page 6 only reload values. One collection is
                        // filled, assigned and cleared for each list in turn.
                        if (!bibTeXExportTransformerPersonNameSequenceTextEditor.ListItems.Any())
                        {
                            var items = new ComboBoxHelperCollection();

                            items.Add(PersonNameSequence.FirstnameLastname, Resources.Enums.PersonNameSequence_FirstnameLastname);
                            items.Add(PersonNameSequence.LastnameFirstnameWithComma, Resources.Enums.PersonNameSequence_LastnameFirstnameWithComma);
                            items.Add(PersonNameSequence.LastnameFirstnameWithoutComma, Resources.Enums.PersonNameSequence_LastnameFirstnameWithoutComma);

                            bibTeXExportTransformerPersonNameSequenceTextEditor.ListItems = items;

                            items.Clear();

                            foreach (var encoding in Encoding.GetEncodings())
                            {
                                // Each entry's value is the Encoding and its text is the display
                                // name. The list is sorted before being assigned.
                                items.Add(encoding.GetEncoding(), encoding.DisplayName);
                            }
                            items.Sort();

                            bibTeXExportTransformerTextFormatTextEditor.ListItems = items;
                            items.Clear();

                            items.Add(BibTeXFieldDelimiter.Braces, Resources.Strings.Braces);
                            items.Add(BibTeXFieldDelimiter.Quotes, Resources.Strings.Quotes);
                            items.Add(BibTeXFieldDelimiter.QuotesBraces, Resources.Strings.QuotesAndBraces);
                            bibTeXExportTransformerFieldDelimiterTextEditor.ListItems = items;
                        }

                        var bibSettings = _activeTransformer.BibTeXExportSettings;

                        // The enum value is used as the list index, so it relies on FieldDelimiter
                        // numbering matching the order Braces, Quotes, QuotesAndBraces added
                        // above.
                        bibTeXExportTransformerFieldDelimiterTextEditor.SelectedIndex = (int)bibSettings.FieldDelimiter;

                        // The master merge box is checked when either the short-title or the
                        // supplement merge is on, and the three sub-boxes are enabled only when it
                        // is. The parent-reference setting alone does not check the master box.
                        bibTeXExportTransformerMergeTitleFieldsCheckBox.Checked = bibSettings.MergeTitleFieldsShortTitle || bibSettings.MergeTitleFieldsTitleSupplement;
                        mergeTitleFieldsParentReferenceCheckBox.Checked = bibSettings.MergeTitleFieldsParentReference;
                        mergeTitleFieldsParentReferenceCheckBox.Enabled = bibTeXExportTransformerMergeTitleFieldsCheckBox.Checked;
                        mergeTitleFieldsShortTitleCheckBox.Enabled = bibTeXExportTransformerMergeTitleFieldsCheckBox.Checked;
                        mergeTitleFieldsShortTitleCheckBox.Checked = bibSettings.MergeTitleFieldsShortTitle;
                        mergeTitleFieldsTitleSupplementCheckBox.Enabled = bibTeXExportTransformerMergeTitleFieldsCheckBox.Checked;
                        mergeTitleFieldsTitleSupplementCheckBox.Checked = bibSettings.MergeTitleFieldsTitleSupplement;

                        bibTeXExportTransformerUseCrossRefCheckBox.Checked = bibSettings.UseCrossRefPackage;
                        bibTeXExportTransformerUseLaTeXUrlCheckBox.Checked = bibSettings.UseLaTeXURLPackage;
                        bibTeXExportTransformerUseBibLaTeXCheckBox.Checked = bibSettings.UseBibLaTeXPackage;

                        bibTeXExportTransformerUseUnixFormatCheckBox.Checked = bibSettings.UseUnixFormat;

                        // A MaxFieldLength of -1 means no limit, so the box is unchecked only for
                        // that value.
                        bibTeXExportTransformerMaxFieldLengthCheckBox.Checked = bibSettings.MaxFieldLength != -1;
                        bibTeXExportTransformerExportTaggedFieldsCheckBox.Checked = bibSettings.ExportTaggedFields;

                        // The encoding is selected in its own try block, so a failure here is
                        // logged and the remaining settings are still loaded.
                        try
                        {
                            bibTeXExportTransformerTextFormatTextEditor.SelectedItem = _activeTransformer.RecordLayout.EncodingResolved;
                        }
                        catch (System.Exception ex)
                        {
                            ApplicationInsights.Telemetry.TrackException(ex);
                        }

                        bibTeXExportTransformerFieldDelimiterTextEditor.SelectedIndex = (int)bibSettings.FieldDelimiter;

                        // The short-title separator editor becomes writable, white and filled only
                        // when its merge option is on. Otherwise it is made read-only in the
                        // scheme colour and its text is left as it was.
                        if (mergeTitleFieldsShortTitleCheckBox.Checked)
                        {
                            bibTeXExportTransformerMergeTitleFieldsShortTitleTextEditor.ReadOnly = false;
                            bibTeXExportTransformerMergeTitleFieldsShortTitleTextEditor.BackColor = System.Drawing.Color.White;
                            bibTeXExportTransformerMergeTitleFieldsShortTitleTextEditor.AllowCut = true;
                            bibTeXExportTransformerMergeTitleFieldsShortTitleTextEditor.AllowPaste = true;
                            bibTeXExportTransformerMergeTitleFieldsShortTitleTextEditor.Text = bibSettings.MergeTitleFieldsShortTitleSeperator;
                        }
                        else
                        {
                            bibTeXExportTransformerMergeTitleFieldsShortTitleTextEditor.ReadOnly = true;
                            bibTeXExportTransformerMergeTitleFieldsShortTitleTextEditor.BackColor = ColorScheme.ReadOnly;
                        }

                        // The title-supplement separator follows the same rule as the short-title
                        // one.
                        if (mergeTitleFieldsTitleSupplementCheckBox.Checked)
                        {
                            bibTeXExportTransformerMergeTitleFieldsTitleSupplementTextEditor.Text = bibSettings.MergeTitleFieldsTitleSupplementSeperator;
                            bibTeXExportTransformerMergeTitleFieldsTitleSupplementTextEditor.ReadOnly = false;
                            bibTeXExportTransformerMergeTitleFieldsTitleSupplementTextEditor.AllowCut = true;
                            bibTeXExportTransformerMergeTitleFieldsTitleSupplementTextEditor.AllowPaste = true;
                            bibTeXExportTransformerMergeTitleFieldsTitleSupplementTextEditor.BackColor = System.Drawing.Color.White;
                        }
                        else
                        {
                            bibTeXExportTransformerMergeTitleFieldsTitleSupplementTextEditor.ReadOnly = true;
                            bibTeXExportTransformerMergeTitleFieldsTitleSupplementTextEditor.BackColor = ColorScheme.ReadOnly;
                        }

                        bibTeXExportTransformerUseBibLaTeXCheckBox.Checked = bibSettings.UseBibLaTeXPackage;
                        // The LaTeX option is loaded only here, after the merge editors.
                        bibTeXExportTransformerUseLaTeXCheckBox.Checked = bibSettings.UseLaTeXPackage;

                        bibTeXExportTransformerKeywordSplitterTextEditor.Text = _activeTransformer.FieldEditing.KeywordSplitter;

                        // The name splitter and name order shown come from the Author role's
                        // parser settings.
                        bibTeXExportTransformerPersonSplitterTextEditor.Text = _activeTransformer.FieldEditing.GetPersonTextParserSettings(PersonRole.Author).Splitter;
                        bibTeXExportTransformerPersonNameSequenceTextEditor.SelectedItem = _activeTransformer.FieldEditing.GetPersonTextParserSettings(PersonRole.Author).Sequence;

                        bibTeXExportTransformerUseBracesCheckBox.Checked = bibSettings.PlaceCapitalLettersInBraces;
                        bibTeXExportTransformerYearTwoDigitsCheckBox.Checked = bibSettings.YearTwoDigits;

                        break;

                    case 7:

                        // Help text is replaced only when the transformer has some. An empty value
                        // leaves the previous RTF in the editor.
                        if (_activeTransformer.GetHelpContext(TransformerType.FileExport) != string.Empty)
                        {
                            bibTeXExportTransformerHelpContextTextEditor.Rtf = _activeTransformer.GetHelpContext(TransformerType.FileExport);
                        }

                        // For a user-defined transformer, the name is filled in and Save is
                        // preselected. Built-in transformers leave both unchanged.
                        if (!_activeTransformer.BuiltIn)
                        {
                            bibTeXExportTransformerNameTextEditor.Text = _activeTransformer.Name;
                            bibTeXExportTransformerSaveYesRadioButton.Checked = true;
                        }
                        break;

                    case 8:

                        // A field can be edited only when its stored value is "?". The
                        // save-credentials box appears when at least one field is editable and is
                        // hidden again when no valid license exists.
                        onlineExportPasswordTextEditor.Enabled = _activeTransformer.OnlineExportSettings.Password == "?";
                        onlineExportUsernameTextEditor.Enabled = _activeTransformer.OnlineExportSettings.Username == "?";
                        onlineExportGroupTextEditor.Enabled = _activeTransformer.OnlineExportSettings.Group == "?";


                        saveExportCredentialsCheckBox.Visible = (onlineExportPasswordTextEditor.Enabled || onlineExportUsernameTextEditor.Enabled) || onlineExportGroupTextEditor.Enabled;

                        if (!CitaviEngine.LicenseManager.Licenses.AnyValidLicense)
                        {
                            saveExportCredentialsCheckBox.Visible = false;
                        }

                        // Stored credentials for this transformer fill the username and password
                        // and lock both in grey. The save box is hidden and focus goes to the
                        // group editor.
                        var credentials = Program.Engine.Settings.DataExchange.OnlineRequestCredentials[_activeTransformer];
                        if (credentials != null)
                        {
                            credentials.ApplyCredentials(out string username, out string password, out string group);

                            onlineExportPasswordTextEditor.Text = password;
                            onlineExportUsernameTextEditor.Text = username;

                            onlineExportPasswordTextEditor.Enabled = false;
                            onlineExportUsernameTextEditor.Enabled = false;
                            onlineExportPasswordTextEditor.BackColor = KnownColors.LightGray;
                            onlineExportUsernameTextEditor.BackColor = KnownColors.LightGray;
                            saveExportCredentialsCheckBox.Visible = false;
                            onlineExportGroupTextEditor.Select();
                        }

                        // A list of available groups turns the group editor into a fixed drop-down
                        // that starts on the first group.
                        if (_activeTransformer.OnlineExportSettings.AvailableGroups != null)
                        {
                            onlineExportGroupTextEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
                            onlineExportGroupTextEditor.ListItems = _activeTransformer.OnlineExportSettings.AvailableGroups;
                            onlineExportGroupTextEditor.SelectedIndex = 0;
                        }

                        // Applies the form's scaling adjustment to the three credential editors.
                        PolishScaling(new() { onlineExportUsernameTextEditor, onlineExportPasswordTextEditor, onlineExportGroupTextEditor });

                        // Runs whether or not stored credentials were found, after that branch.
                        onlineExportUsernameTextEditor.Select();
                        break;
                }

            }
            catch (System.Exception ex)
            {
                // Errors while filling a page are logged rather than shown, so the wizard stays
                // open on a possibly incomplete page.
                ApplicationInsights.Telemetry.TrackException(ex);
            }
            finally
            {
                // Resumes the tab control's layout on every path, including the early skip from
                // page 0 and a swallowed exception.
                mainTabControl.ResumeLayout();
            }
        }

        #endregion Methods
    }
}
