/*
 * Builds and drives the export wizard's BibTeX customisation pages and its page-by-page
 * navigation. InitializeBibTeXReferenceTypeMapping puts one dropdown per reference type on the
 * current tab so each type can be mapped to a BibTeX entry type. InitializeBibTeXFieldMapping
 * fills fieldPanel with one text field per export field of the type chosen in
 * referenceTypeSelectionTextEditor. The editors' event handlers write each change straight into
 * _activeTransformer.Mapping. The fields _tabIndex, _activeReferenceType, _refTypes,
 * _bibTeXReferenceTypes and _bibTeXReferenceTypeMappingIsValid hold the state these methods share,
 * and UpdateGui, ValidateTab and RefreshHelpContext read _tabIndex to decide button state and help
 * text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Shell.Controls.DataExchange;
using ZenlaNia.Citavi.Shell;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using ZenlaNia.WordProcessing;

using Control2 = ZenlaNia.Controls.Control2;
using Label = ZenlaNia.Controls.Label;

namespace ZenlaNia.Citavi.Shell
{
    public partial class ExportWizardDialog : ProjectShellForm
    {
        #region Privates

        /// <summary>
        /// Builds the reference-type mapping page. Each row has a label with the localized type
        /// name and a dropdown of BibTeX entry types, and the dropdown's Tag holds the
        /// ImportReferenceType it maps.
        /// </summary>
        private void InitializeBibTeXReferenceTypeMapping()
        {
            // Once _refTypes has entries, the rows already exist on the tab page, so entering the
            // tab again adds no second set of rows.
            if (_refTypes.Count > 0)
                return;
            // all reference types (we have to import to) are collected in a dictionary
            // e.g. "conferenceProceedings" --> ImportReferenceType.ConferenceProceedings
            foreach (ImportReferenceType type in Enum.GetValues(typeof(ImportReferenceType)))
            {
                // Unknown and Any get no row and no entry in the reference-type picker.
                if (type == ImportReferenceType.Unknown) continue;
                if (type == ImportReferenceType.Any) continue;
                // The key is the localized name, so the label text and the picker text used by
                // referenceTypeSelectionTextEditor_AutoCompleted both map back to the enum through
                // this dictionary.
                _refTypes.Add(ResourceHelper.GetImportReferenceTypeNameLocalized(type.ToString()), type);
            }
            // Counts rows. Each row sits at y = 20 * cnt before scaling, so the third row (cnt 2)
            // starts at y 40.
            int cnt = 0;
            // The field-mapping page's reference-type picker offers the same localized names that
            // get rows here.
            referenceTypeSelectionTextEditor.ListItems = _refTypes.Keys;
            // Fixed set of BibTeX entry types offered in every dropdown, with the same string as
            // key and display text. Sort orders the list before all editors share it.
            _bibTeXReferenceTypes.Add("article", "article");
            _bibTeXReferenceTypes.Add("book", "book");
            _bibTeXReferenceTypes.Add("booklet", "booklet");
            _bibTeXReferenceTypes.Add("conference", "conference");
            _bibTeXReferenceTypes.Add("comment", "comment");
            _bibTeXReferenceTypes.Add("inbook", "inbook");
            _bibTeXReferenceTypes.Add("incollection", "incollection");
            _bibTeXReferenceTypes.Add("inproceedings", "inproceedings");
            _bibTeXReferenceTypes.Add("jurthesis", "jurthesis");
            _bibTeXReferenceTypes.Add("manual", "manual");
            _bibTeXReferenceTypes.Add("mastersthesis", "mastersthesis");
            _bibTeXReferenceTypes.Add("misc", "misc");
            _bibTeXReferenceTypes.Add("periodical", "periodical");
            _bibTeXReferenceTypes.Add("phdthesis", "phdthesis");
            _bibTeXReferenceTypes.Add("proceedings", "proceedings");
            _bibTeXReferenceTypes.Add("techreport", "techreport");
            _bibTeXReferenceTypes.Add("unpublished", "unpublished");
            _bibTeXReferenceTypes.Add("www", "www");
            _bibTeXReferenceTypes.Sort();
            // The rows go straight onto the current tab page, and bibTeXReferenceTypeEditor_Leave
            // later scans that page's Controls for TextEditors.
            var tabPage = mainTabControl.Tabs[_tabIndex].TabPage;
            tabPage.AutoScroll = true;
            tabPage.SuspendLayout();
            var ctrlList = new List<TextEditor>();
            // for each reference type a combobox is generated
            foreach (string refStr in _refTypes.Keys)
            {
                // The label is 320 units wide before scaling, and the editor starts at scaled x
                // 325, so the editor sits just right of its label.
                var label = new Label {AutoSize = false, Text = refStr.AppendColon(), Location = new Point(0, 20*cnt), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right, Size = new Size(320, 19)};

                label.Scale(Control2.AutoScaleSize);

                // The editor's width fills what is left of the page after the label and a 30-unit
                // scaled margin. Its Tag lets referenceTypeTextEditor_TextChanged know which
                // reference type to update.
                var editor = new TextEditor
                {
                    Location = new Point(Control2.ScaleX(325), Control2.ScaleY(20)*cnt),
                    Width = tabPage.Width - label.Width - Control2.ScaleY(30),
                    Tag = _refTypes[refStr],

                    Label = label
                };
                tabPage.Controls.Add(editor);

                // SelectionChanged is wired to referenceTypeTextEditor_TextChanged, so picking an
                // entry sets the pattern for this row's reference type at once.
                editor.SelectionChanged += referenceTypeTextEditor_TextChanged;
                editor.DropDownStyle = DropDownStyle.DropDownList;
                // Every editor gets the same _bibTeXReferenceTypes object as its list.
                editor.ListItems = _bibTeXReferenceTypes;

                // add entered user values to reference type list
                if (editor.TextLength > 0 && !_bibTeXReferenceTypes.Any(item => item.Text.Equals(editor.Text, StringComparison.OrdinalIgnoreCase)))
                {
                    _bibTeXReferenceTypes.Add(editor.Text, editor.Text);
                }

                // needed when user inserts new entry into reference type list
                editor.Leave += bibTeXReferenceTypeEditor_Leave;
                editor.Enter += bibTeXReferenceTypeTextEditor_Enter;
                cnt++;
                tabPage.Controls.Add(label);
                ctrlList.Add(editor);
            }
            // Scaling is finished for all editors in one call, after every row exists, and only
            // then is layout resumed.
            base.PolishScaling(ctrlList);
            tabPage.ResumeLayout();
        }

        /// <summary>
        /// Rebuilds fieldPanel for one reference type. Each row pairs a label with a TextEditor
        /// whose Tag is the ImportFieldType, and the editor is prefilled from the active
        /// transformer's current field mapping.
        /// </summary>
        private void InitializeBibTeXFieldMapping(ImportReferenceType importReferenceType)
        {
            // Clearing removes the rows of the type picked before, so only the fields of
            // importReferenceType remain.
            fieldPanel.Controls.Clear();
            List<ImportFieldTypeListItem> impFldTypeList = ImportFieldTypeListItem.CreateTypedExportFieldTypeList(importReferenceType, Project);
            var tabPage = mainTabControl.Tabs[_tabIndex].TabPage;
            tabPage.SuspendLayout();
            var ctrlList = new List<TextEditor>();
            int cnt = 0;
            // Scrolls back to the top so the new rows, placed from y 0, line up with the panel's
            // top edge.
            if (this.fieldPanel.VerticalScroll != null)
                this.fieldPanel.VerticalScroll.Value = 0;
            for (int i = 0; i < impFldTypeList.Count; i++)
            {
                var label = new Label {AutoSize = false, Size = new Size(280, 19), Location = new Point(0, 20*cnt)};
                label.Scale(Control2.AutoScaleSize);

                string sLabel = string.Empty;

                // For the author, editor, series-editor and publisher fields, the label keeps only
                // the item text before its first colon. For example, a text shaped "Authors: full
                // name" becomes "Authors" with a colon appended. Text without a colon gets ":"
                // added directly.
                if (impFldTypeList[i].ImportFieldType == ImportFieldType.AuthorsFullName ||
                    impFldTypeList[i].ImportFieldType == ImportFieldType.EditorsFullName ||
                    impFldTypeList[i].ImportFieldType == ImportFieldType.SeriesTitleEditorsFullName ||
                    impFldTypeList[i].ImportFieldType == ImportFieldType.Publishers)
                {
                    string oStr = impFldTypeList[i].ToString();
                    if (oStr.IndexOf(":") != -1)
                    {
                        sLabel = oStr.Substring(0, oStr.IndexOf(":")).AppendColon();
                    }
                    else
                    {
                        sLabel = impFldTypeList[i].ToString() + ":";
                    }
                }
                else if (impFldTypeList[i].ImportFieldType == ImportFieldType.LocationLibrary)
                {
                    // The library-location field takes its label from the locations group name
                    // rather than from the item text.
                    sLabel = Enums.SearchResultGroupType_Locations.AppendColon();
                }
                else
                {
                    sLabel = impFldTypeList[i].ToString().AppendColon();
                }
                label.Text = sLabel;
                label.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                // The editor starts at scaled x 285, just right of the 280-unit label, and its Tag
                // carries the field type for fieldTextEditor_TextChanged.
                var editor = new TextEditor
                {
                    Location = new Point(Control2.ScaleX(285), Control2.ScaleY(20)*cnt),
                    Width = tabPage.Width - label.Width - Control2.ScaleY(5),
                    Tag = impFldTypeList[i].ImportFieldType,
                    Label = label
                };
                // The editor is prefilled only when three things hold: this reference type has a
                // non-empty pattern, a field mapping exists for it, and that mapping contains this
                // field. The prefill is the Tag of the first ImportField mapped to the field.
                if (_activeTransformer.Mapping.ReferenceTypeMapping.GetReferenceTypePattern(importReferenceType) != String.Empty &&
                    _activeTransformer.Mapping.FieldMappingCollection[importReferenceType] != null &&
                    _activeTransformer.Mapping.FieldMappingCollection[importReferenceType].Contains(impFldTypeList[i].ImportFieldType))
                {
                    editor.Text = _activeTransformer.Mapping.FieldMappingCollection[importReferenceType][impFldTypeList[i].ImportFieldType][0].Tag;
                }

                // The handler is attached after the prefill, so setting editor.Text above does not
                // fire fieldTextEditor_TextChanged and write the same value back.
                editor.TextChanged += fieldTextEditor_TextChanged;
                editor.Width -= 23; // workaround to resize textbox to avoid vertical scrollbar
                cnt++;
                // Rows go into fieldPanel rather than onto the tab page, so the panel can be
                // cleared and refilled on its own.
                fieldPanel.Controls.Add(editor);
                fieldPanel.Controls.Add(label);
                ctrlList.Add(editor);
            }
            base.PolishScaling(ctrlList);
            tabPage.ResumeLayout();
        }

        /// <summary>
        /// Sets the three BibTeX checkboxes. Settings stored in the project win, and the
        /// transformer's own BibTeX settings are used only when the project has none.
        /// </summary>
        private void InitializeDefaultBibTeXExportSettings(Transformer transformer)
        {
            // Use project bibtex settings if they exist in the project
            if (Project.Engine.Settings.DataExchange.BibTeXExportSettings != null)
            {
                exportSettingsBibTeXUseBracesCheckBox.Checked = Project.Engine.Settings.DataExchange.BibTeXExportSettings.PlaceCapitalLettersInBraces;
                exportSettingsBibTeXUseLaTeXCheckBox.Checked = Project.Engine.Settings.DataExchange.BibTeXExportSettings.UseLaTeXPackage;
                exportSettingsBibTeXUseLaTeXURLCheckBox.Checked = Project.Engine.Settings.DataExchange.BibTeXExportSettings.UseLaTeXURLPackage;
            }
            else
            {
                exportSettingsBibTeXUseBracesCheckBox.Checked = transformer.BibTeXExportSettings.PlaceCapitalLettersInBraces;
                exportSettingsBibTeXUseLaTeXCheckBox.Checked = transformer.BibTeXExportSettings.UseLaTeXPackage;
                exportSettingsBibTeXUseLaTeXURLCheckBox.Checked = transformer.BibTeXExportSettings.UseLaTeXURLPackage;
            }
        }

        /// <summary>
        /// Attaches the three transformer-list handlers when start is true and detaches them when
        /// it is false. Calls should pair, because attaching twice makes each handler run twice per
        /// event.
        /// </summary>
        private void ObserveTransformerListControl(bool start)
        {
            if (start)
            {
                transformerListControl1.TransformerNewClick += transformerListControl1_NewTransformerToolClick;
                transformerListControl1.TransformerEditClick += transformerListControl1_TransformerEditClick;
                transformerListControl1.TransformerAfterSelect += transformerListControl1_TransformerTreeAfterSelect;
            }
            else
            {
                transformerListControl1.TransformerNewClick -= transformerListControl1_NewTransformerToolClick;
                transformerListControl1.TransformerEditClick -= transformerListControl1_TransformerEditClick;
                transformerListControl1.TransformerAfterSelect -= transformerListControl1_TransformerTreeAfterSelect;
            }
        }

        /// <summary>
        /// Chooses the help topic for the current tab index. On tab 8, the online transformer's
        /// credential help text replaces the standard topic when that text is set. Any index
        /// outside 0 to 8 leaves the help box as it is and only refreshes it.
        /// </summary>
        private void RefreshHelpContext()
        {
            switch (_tabIndex)
            {
                case 0:
                    helpBox.ShowHelp(HelpContext.ExportWizard);
                    break;
                case 1:
                    helpBox.ShowHelp(HelpContext.ExportWizardTransformerSelection);
                    break;
                case 2:
                    helpBox.ShowHelp(HelpContext.DataExchangeExportWizardExportToFileOrClipboard);
                    break;
                case 3:
                    helpBox.ShowHelp(HelpContext.DataExchangeExportWizardExportTransformerOptions);
                    break;
                case 4:
                    helpBox.ShowHelp(HelpContext.BibTeXExportCustomize);
                    break;
                case 5:
                    helpBox.ShowHelp(HelpContext.BibTeXExportMisc);
                    break;
                case 6:
                    helpBox.ShowHelp(HelpContext.BibTeXExportFieldMapping);
                    break;
                case 7:
                    helpBox.ShowHelp(HelpContext.BibTeXExportSaveDefinition);
                    break;
                case 8:
                    if (_activeTransformer.OnlineExportSettings.CrendentialHelpContext != null)
                    {
                        helpBox.ShowHelp(HelpContext.None);
                        helpBox.SetHelpText(_activeTransformer.OnlineExportSettings.CrendentialHelpContext.ToString());
                    }
                    else
                    {
                        helpBox.ShowHelp(HelpContext.DataExchangeExportWizardExportFileStandardViewOrOnlineSearch);
                    }
                    break;
            }
            helpBox.Refresh();
        }

        /// <summary>
        /// Next is enabled only when ValidateTab accepts the current tab. The help box is enabled
        /// only while it has a help context. Back is shown only while _tabHistory holds pages.
        /// </summary>
        protected override void UpdateGui()
        {
            nextButton.Enabled = ValidateTab();
            helpBox.Enabled = helpBox.ActiveHelpContext != HelpContext.None;
            backButton.Visible = _tabHistory.Count > 0;
            // On the first tab, back is disabled when neither the filtered-selection nor the
            // selected-references radio button is visible.
            if (_tabIndex == 0)
            {
                if (!referenceSelectionFilteredRadioButton.Visible
                    && !referenceSelectionSelectedRadioButton.Visible)
                {
                    backButton.Enabled = false;
                }
            }

            ISupportReferenceSelection form = DialogOwner as ISupportReferenceSelection;

            // On tab 1, back is disabled when the owner reports all references selected and the
            // selection is all references to the clipboard.
            if (form.IsAllSelected && _tabIndex == 1 && _referenceSelection == ReferenceSelection.AllReferencesInClipboard)
            {
                backButton.Enabled = false;
            }

            base.UpdateGui();
        }

        /// <summary>
        /// Returns whether the current tab is complete enough to move on. Tabs 0, 5 and 6, and any
        /// other index, always pass. For example, tab 2 passes with a non-empty file name or with
        /// clipboard export checked.
        /// </summary>
        private bool ValidateTab()
        {
            switch (_tabIndex)
            {
                case 1:
                    return transformerListControl1.SelectedTransformer != null;
                case 2:
                    return exportFileNameTextEditor.TextLength > 0 || exportToClipboardRadioButton.Checked;
                case 3:
                    return saveDataExchangePropertyNoRadioButton.Checked || saveDataExchangePropertyNameTextEditor.TextLength > 0;
                case 4:
                    // This flag is set by the reference-type editors' TextChanged and Leave
                    // handlers, not computed here.
                    return _bibTeXReferenceTypeMappingIsValid;
                case 7:
                    return bibTeXExportTransformerSaveNoRadioButton.Checked || bibTeXExportTransformerNameTextEditor.TextLength > 0;
                case 8:
                    return onlineExportUsernameTextEditor.TextLength > 0;
            }

            return true;
        }

        /// <summary>
        /// Enables the short-title, title-supplement and parent-reference options and both text
        /// editors only while merging title fields is checked. When it is checked, both editors
        /// also get a white background and allow cut and paste. When it is not, they get the colour
        /// scheme's read-only colour.
        /// </summary>
        private void bibTeXExportTransformerMergeTitleFieldsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            mergeTitleFieldsShortTitleCheckBox.Enabled = bibTeXExportTransformerMergeTitleFieldsCheckBox.Checked;

            mergeTitleFieldsTitleSupplementCheckBox.Enabled = bibTeXExportTransformerMergeTitleFieldsCheckBox.Checked;
            bibTeXExportTransformerMergeTitleFieldsTitleSupplementTextEditor.Enabled = bibTeXExportTransformerMergeTitleFieldsCheckBox.Checked;
            mergeTitleFieldsShortTitleCheckBox.Enabled = bibTeXExportTransformerMergeTitleFieldsCheckBox.Checked;
            bibTeXExportTransformerMergeTitleFieldsShortTitleTextEditor.Enabled = bibTeXExportTransformerMergeTitleFieldsCheckBox.Checked;

            mergeTitleFieldsParentReferenceCheckBox.Enabled = bibTeXExportTransformerMergeTitleFieldsCheckBox.Checked;

            if (bibTeXExportTransformerMergeTitleFieldsCheckBox.Checked)
            {
                bibTeXExportTransformerMergeTitleFieldsShortTitleTextEditor.ReadOnly = false;
                bibTeXExportTransformerMergeTitleFieldsShortTitleTextEditor.BackColor = Color.White;
                bibTeXExportTransformerMergeTitleFieldsShortTitleTextEditor.AllowCut = true;
                bibTeXExportTransformerMergeTitleFieldsShortTitleTextEditor.AllowPaste = true;

                bibTeXExportTransformerMergeTitleFieldsTitleSupplementTextEditor.ReadOnly = false;
                bibTeXExportTransformerMergeTitleFieldsTitleSupplementTextEditor.AllowCut = true;
                bibTeXExportTransformerMergeTitleFieldsTitleSupplementTextEditor.AllowPaste = true;
                bibTeXExportTransformerMergeTitleFieldsTitleSupplementTextEditor.BackColor = Color.White;
            }
            else
            {
                bibTeXExportTransformerMergeTitleFieldsShortTitleTextEditor.ReadOnly = false;
                bibTeXExportTransformerMergeTitleFieldsShortTitleTextEditor.BackColor = this.ColorScheme.ReadOnly;
                bibTeXExportTransformerMergeTitleFieldsTitleSupplementTextEditor.ReadOnly = true;
                bibTeXExportTransformerMergeTitleFieldsTitleSupplementTextEditor.BackColor = this.ColorScheme.ReadOnly;
            }
        }

        /// <summary>
        /// Steps back one page. Sending WM_SETREDRAW with 0 stops the window repainting while the
        /// page switches, and sending it with 1 turns repainting back on. Refresh then forces a
        /// repaint, since turning redraw back on does not repaint by itself.
        /// </summary>
        private void backButton_Click(object sender, EventArgs e)
        {
            int WM_SETREDRAW = 11;
            NativeMethods.SendMessage(this.Handle, WM_SETREDRAW, 0, 0);

            Navigate(false);
            // Back stays enabled only while history remains. Once Navigate(false) empties
            // _tabHistory, back is disabled.
            backButton.Enabled = _tabHistory.Count > 0;

            NativeMethods.SendMessage(this.Handle, WM_SETREDRAW, 1, 0);
            this.Refresh();
        }

        /// <summary>
        /// Records the reference-type editor that last received focus.
        /// </summary>
        private void bibTeXReferenceTypeTextEditor_Enter(object sender, EventArgs e)
        {
            _activeBibTeXRefEditor = sender as TextEditor;
        }

        /// <summary>
        /// Recomputes _bibTeXReferenceTypeMappingIsValid when a reference-type editor loses focus.
        /// The flag starts as false and ends true only if at least one editor on the tab holds
        /// text.
        /// </summary>
        private void bibTeXReferenceTypeEditor_Leave(object sender, EventArgs e)
        {
            _bibTeXReferenceTypeMappingIsValid = false;
            var textEditor = (TextEditor)sender;

            // four cases:
            // 1<-- user leaves ctrl --> there is an existing value, no insertion --> there is still at least one value
            // 2<-- user leaves ctrl --> NO existing value, no insertion             -->  no update necessary
            // 3<-- user leaves ctrl --> NO existing value, existing insert value  --> avalible if at least one insert has been performed
            // 4<-- user leaves ctrl --> there is an existing value, insertion        --> available if at least one insert has been performed
            if (string.IsNullOrEmpty(textEditor.Text)) // case 2
            {
                // The left editor is empty, so the mapping stays valid only if some other
                // TextEditor on the tab page still has text. With every editor empty, the flag
                // stays false and Next is disabled on tab 4.
                var tabPage = mainTabControl.Tabs[_tabIndex].TabPage;
                foreach (var ctrl in tabPage.Controls)
                {
                    // textEditor is reused as the loop variable, so the sender is no longer
                    // referenced from here on.
                    textEditor = ctrl as TextEditor;

                    // textEditor is valid if there is at least one control with a value --> there is still at least one value
                    if (textEditor == null || string.IsNullOrEmpty(textEditor.Text))
                    {
                        continue;
                    }

                    _bibTeXReferenceTypeMappingIsValid = true;
                    break;
                }
            }
            else
            {
                var tabPage = mainTabControl.Tabs[_tabIndex].TabPage;

                // The left editor has text. A value that matches no entry, ignoring case, is added
                // and the list re-sorted. For example, typing "report" adds it, while "ARTICLE"
                // matches "article" and adds nothing.
                if (!_bibTeXReferenceTypes.Any(item => item.Text.Equals(textEditor.Text, StringComparison.OrdinalIgnoreCase)))
                {
                    _bibTeXReferenceTypes.Add(textEditor.Text, textEditor.Text);
                    _bibTeXReferenceTypes.Sort();
                    // ListItems is assigned again on every TextEditor of the page, so every
                    // dropdown on the tab lists the new entry.
                    foreach (var ctrl in tabPage.Controls)
                    {
                        textEditor = ctrl as TextEditor;
                        if (textEditor != null)
                            textEditor.ListItems = _bibTeXReferenceTypes;
                    }
                }
                _bibTeXReferenceTypeMappingIsValid = true;
            }
        }

        /// <summary>
        /// Opens the BibTeX mapping page from the link. It first stores the reference selection and
        /// the current transformer in a new FileExportDataExchangeProperty.
        /// </summary>
        private void exportSettingsBibTeXModifyTransformerLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            #region Open Mapping Tab

            _dataExchangeProperty = new FileExportDataExchangeProperty();
            _dataExchangeProperty.ReferenceSelection = _referenceSelection;
            _dataExchangeProperty.Transformer = _activeTransformer;

            // "clone()" maintains the original transformer (from the Transformers folder), if user cancels the operation the data is discarded
            _activeTransformer = _activeTransformer.Clone();

            // Jumps straight to tab 4 instead of calling Navigate, and initialises that tab while
            // redraw is switched off. Back is then enabled explicitly.
            _tabIndex = 4; // ExportPageIndex
            int WM_SETREDRAW = 11;
            NativeMethods.SendMessage(this.Handle, WM_SETREDRAW, 0, 0);
            InititalizeTab();

            backButton.Enabled = true;
            NativeMethods.SendMessage(this.Handle, WM_SETREDRAW, 1, 0);
            RefreshHelpContext();
            this.Refresh();
            #endregion
        }

        /// <summary>
        /// Shows the help topic for the option control that just got focus. Any control not listed
        /// falls back to the current tab's help through RefreshHelpContext.
        /// </summary>
        private void Control_Enter(object sender, EventArgs e)
        {
            if (sender == bibTeXExportTransformerUseBracesCheckBox ||
                sender == bibTeXExportTransformerUseBracesCheckBox)
            {
                helpBox.ShowHelp(HelpContext.DataExchangeExportWizardExportBibTeXTransformerOptionsBraces);
            }

            else if (sender == bibTeXExportTransformerExportTaggedFieldsCheckBox)
            {
                helpBox.ShowHelp(HelpContext.BibTeXExportTaggedFields);
            }

            else if (sender == exportSettingsBibTeXUseBracesCheckBox)
            {
                helpBox.ShowHelp(HelpContext.BibTeXExportUseBraces);
            }

            else if (sender == bibTeXExportTransformerUseLaTeXCheckBox)
            {
                helpBox.ShowHelp(HelpContext.BibTeXExportUseLaTeX);
            }

            else if (sender == bibTeXExportTransformerUseBibLaTeXCheckBox)
            {
                helpBox.ShowHelp(HelpContext.BibTeXExportUseBibLaTeXPackage);
            }

            else if (sender == exportSettingsBibTeXUseLaTeXCheckBox)
            {
                helpBox.ShowHelp(HelpContext.BibTeXExportUseLaTeXOverride);
            }

            else if (sender == bibTeXExportTransformerYearTwoDigitsCheckBox)
            {
                helpBox.ShowHelp(HelpContext.BibTeXExportYearTwoDigits);
            }

            else if (sender == bibTeXExportTransformerMergeTitleFieldsCheckBox)
            {
                helpBox.ShowHelp(HelpContext.BibTeXExportMergeTitle);
            }

            else if (sender == bibTeXExportTransformerUseCrossRefCheckBox)
            {
                helpBox.ShowHelp(HelpContext.BibTeXExportCrossRef);
            }

            else if (sender == bibTeXExportTransformerMaxFieldLengthCheckBox)
            {
                helpBox.ShowHelp(HelpContext.BibTeXExportMaxFieldLength);
            }

            else if (sender == bibTeXExportTransformerUseLaTeXUrlCheckBox)
            {
                helpBox.ShowHelp(HelpContext.BibTeXExportUseLaTeXURL);
            }

            else if (sender == exportSettingsBibTeXUseLaTeXURLCheckBox)
            {
                helpBox.ShowHelp(HelpContext.BibTeXExportUseLaTeXURLOverride);
            }

            else if (sender == bibTeXExportTransformerUseUnixFormatCheckBox)
            {
                helpBox.ShowHelp(HelpContext.BibTexExportUseUnixFormat);
            }

            else if (sender == mergeTitleFieldsParentReferenceCheckBox)
            {
                helpBox.ShowHelp(HelpContext.BibTeXExportMergeTitleFieldsParentReference);
            }

            else if (sender == exportSettingsModifyBibTeXTransformerLabel)
            {
                helpBox.ShowHelp(HelpContext.BibTeXExportCustomizeTransformer);
            }
            else if (sender == scanTeXFileDialogButton
                || sender == scanTeXFileLabel
                || sender == scanTeXFileTextEditor
                || sender == scanTeXFileCheckBox)
            {
                helpBox.ShowHelp(HelpContext.BibTeXExportScanTeXPublication);
            }
            else
            {
                #region OnlineSearch
                this.RefreshHelpContext();
                #endregion
            }
            helpBox.Refresh();
        }

        /// <summary>
        /// A double-click acts as Next, but only while Next is enabled, which means ValidateTab
        /// accepts the current tab.
        /// </summary>
        private void control_DoubleClick(object sender, EventArgs e)
        {
            if (!nextButton.Enabled) return;

            nextButton_Click(this, EventArgs.Empty);
        }

        private void exportToFileRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // The file name editor can be edited only while export to file is chosen.
            this.exportFileNameTextEditor.Enabled = this.exportToFileRadioButton.Checked;
        }

        /// <summary>
        /// Choosing a file through the dialog also switches the wizard to export to file. The
        /// filter comes from the transformer's file-export settings, or is the BibTeX filter when
        /// only BibTeX settings exist, or stays empty when neither exists. With no active
        /// transformer it is the EndNote filter.
        /// </summary>
        private void fileSelectionDialogButton_Click(object sender, EventArgs e)
        {
            exportToFileRadioButton.Checked = true;
            string dialogFilter = string.Empty;
            if (_activeTransformer != null)
            {
                if (_activeTransformer.FileExportSettings != null)
                {
                    dialogFilter = _activeTransformer.FileExportSettings.FileDialogFilter;
                }
                else if (_activeTransformer.BibTeXExportSettings != null)
                {
                    dialogFilter = FileDialogFilters.BibTeX;
                }
            }
            else
            {
                #region OnlineSearch
                dialogFilter = FileDialogFilters.EndNote;
                #endregion
            }
            using (SaveFileDialog fileDialog = new SaveFileDialog())
            {
                fileDialog.Filter = dialogFilter;
                // The file name is taken only when the dialog closes with OK, so cancelling keeps
                // the earlier name.
                if (fileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    exportFileNameTextEditor.Text = fileDialog.FileName;
                }
            }
        }

        /// <summary>
        /// Writes one field editor's text into the mapping of _activeReferenceType. A field not yet
        /// mapped is added with the text as its Tag. A mapped field is removed once its text is
        /// empty, and otherwise its first ImportField's Tag is updated. For example, typing "a"
        /// then deleting it first adds the field and then removes it.
        /// </summary>
        private void fieldTextEditor_TextChanged(object sender, EventArgs e)
        {
            // Field will only be added to the transformer if the user entered text.
            var fieldType = (ImportFieldType)((TextEditor)sender).Tag;

            ImportField importField;

            if (!_activeTransformer.Mapping.FieldMappingCollection[_activeReferenceType].Contains(fieldType))
            {

                importField = new ImportField(fieldType);
                importField.Tag = ((TextEditor)sender).Text;
                _activeTransformer.Mapping.FieldMappingCollection[_activeReferenceType].Add(importField);
            }
            else
            {
                importField = _activeTransformer.Mapping.FieldMappingCollection[_activeReferenceType][fieldType][0];
                if (string.IsNullOrEmpty(((TextEditor)sender).Text))
                {
                    _activeTransformer.Mapping.FieldMappingCollection[_activeReferenceType].Remove(fieldType);
                }
                else
                {
                    importField.Tag = ((TextEditor)sender).Text;
                }
            }
        }

        /// <summary>
        /// Moves forward only when Apply returns true, and back is enabled after a successful step.
        /// Repainting stays switched off for the whole time Apply is awaited, and Refresh repaints
        /// afterwards, even when Apply fails.
        /// </summary>
        private async void nextButton_Click(object sender, EventArgs e)
        {
            int WM_SETREDRAW = 11;
            NativeMethods.SendMessage(this.Handle, WM_SETREDRAW, 0, 0);
            if (await Apply())
            {
                Navigate(true);
                backButton.Enabled = true;
            }

            NativeMethods.SendMessage(this.Handle, WM_SETREDRAW, 1, 0);
            this.Refresh();
        }

        /// <summary>
        /// The editor's Tag names the reference type. Its text, empty text included, becomes that
        /// type's pattern in the active transformer's mapping.
        /// </summary>
        private void referenceTypeTextEditor_TextChanged(object sender, EventArgs e)
        {
            // determine referenceType
            var refType = (ImportReferenceType)((TextEditor)sender).Tag;

            _activeTransformer.Mapping.ReferenceTypeMapping.SetReferenceTypePattern(refType, ((TextEditor)sender).Text);

            // Non-empty text marks the mapping valid. Empty text does not clear the flag here,
            // because bibTeXReferenceTypeEditor_Leave rechecks all editors when focus leaves.
            if (((TextEditor)sender).TextLength > 0)
            {
                _bibTeXReferenceTypeMappingIsValid = true;
            }
        }

        /// <summary>
        /// Finds the _refTypes key equal to the picker text, compared case-sensitively, makes it
        /// the active reference type and rebuilds the field panel. With no match, nothing changes.
        /// </summary>
        private void referenceTypeSelectionTextEditor_AutoCompleted(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                ControlUtility.BeginUpdate(this);
                fieldPanel.SuspendLayout();
                foreach (string refStr in _refTypes.Keys)
                {
                    if (refStr == referenceTypeSelectionTextEditor.Text)
                    {
                        _activeReferenceType = _refTypes[refStr];
                        InitializeBibTeXFieldMapping(_activeReferenceType);
                        // Returning inside try still runs finally, so layout, the update state and
                        // the cursor are restored on every path.
                        return;
                    }
                }
            }
            finally
            {
                fieldPanel.ResumeLayout();
                ControlUtility.EndUpdate(this);
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Focusing the name editor selects "yes", so a typed name is what ValidateTab checks for
        /// tab 3.
        /// </summary>
        private void saveDataExchangePropertyNameTextEditor_Enter(object sender, EventArgs e)
        {
            saveDataExchangePropertyYesRadioButton.Checked = true;
        }

        /// <summary>
        /// The transformer's own file-export help text is shown first. Without it, the help context
        /// from its file-export settings is shown when that context is set and not None. Otherwise
        /// the help box is left unchanged.
        /// </summary>
        private void transformerListControl1_TransformerTreeAfterSelect(object sender, Shell.Controls.DataExchange.TransformerSelectEventArgs e)
        {
            string helpStr = e.Transformer.GetHelpContext(TransformerType.FileExport);
            if (!string.IsNullOrEmpty(helpStr))
            {
                helpBox.SetHelpText(helpStr);
            }
            else if (e.Transformer.FileExportSettings != null
                && e.Transformer.FileExportSettings.HelpContext != null
                && e.Transformer.FileExportSettings.HelpContext.HelpContextEx != HelpContext.None)
            {
                helpBox.ShowHelp(e.Transformer.FileExportSettings.HelpContext.HelpContextEx);
            }
        }
        #endregion
    }
}
