/*
 * Drives the key-item panel of a dialog whose five rows each pair a field editor with before and
 * after text editors and a row marker. When a row is entered or its field changes,
 * UpdateKeyItemPanel picks the person, periodical, date or text settings for that row's property
 * and loads them from the active template's key item, creating an item of the right kind when
 * needed. The handlers share row state: _lastIndex is the current row, _lastReferenceProperties
 * holds each row's property id, and _activeRowMarker is the checked marker. _isInit is false
 * during loading and set true once the panel is filled. Person name formats are edited on clones
 * in drop-down forms and written back only on OK. LoadTimer_Tick must run Initialize before the
 * first preview.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ZenlaNia.Citavi.BibTeXCitationKey;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Controls;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
    public partial class KeyItemConfigurationDialog : FormBase
    {
        /// <summary>
        /// Callers hide the four group boxes first, and this method then fills the settings for
        /// property id. It reads and may replace the item in _activeTemplate, and works on the row
        /// at _lastIndex, so _lastIndex must already point at the row being edited.
        /// </summary>
        void UpdateKeyItemPanel(ReferencePropertyId id)
        {
            // The indexer looks the item up by property id and may return null, for example when
            // the row has just been switched to a property the template does not yet hold.
            var item = _activeTemplate[id];

            // Field marks a row with no property chosen, so there is nothing to format and no item
            // is created or loaded.
            if (id == ReferencePropertyId.Field)
            {
                uppercaseCheckBox.Visible = false;
                lowercaseCheckBox.Visible = false;
            }
            else
            {
                uppercaseCheckBox.Visible = true;
                lowercaseCheckBox.Visible = true;

                if (item == null && id != ReferencePropertyId.Field)
                {
                    // A new item keeps the row's surrounding text. For example, switching the row
                    // at _lastIndex from Authors to Year builds a Year item, copies TextBefore and
                    // TextAfter from the Authors item in that slot, and puts the new item in the
                    // same slot.
                    item = KeyItem.CreateNew(id);

                    var oldKeyItem = _activeTemplate.KeyItems[_lastIndex];
                    item.TextBefore = oldKeyItem.TextBefore;
                    item.TextAfter = oldKeyItem.TextAfter;

                    _activeTemplate.Replace(_lastIndex, item);
                }

                // The text branch below sets these two boxes again, because there the item may be
                // swapped for a new text item.
                lowercaseCheckBox.Checked = item.Lowercase;
                uppercaseCheckBox.Checked = item.Uppercase;

                switch (id)
                {
                    // Author, Editor, Secondar-, Tertiär-, Series-Editor
                    case ReferencePropertyId.Authors:
                    case ReferencePropertyId.Editors:
                    case ReferencePropertyId.SecondaryAuthors:
                    case ReferencePropertyId.TertiaryAuthors:
                    case ReferencePropertyId.SeriesEditors:
                    // Identifiers share the person branch only when their item is a PersonKeyItem;
                    // otherwise the check below sends them to the text settings.
                    case ReferencePropertyId.Identifiers:

                        // Control Groups
                        personGroupBox.Visible = true;

                        // The cast uses "as"; an identifiers row whose item is not a person item
                        // is shown with the text panel instead.
                        var personKeyItem = item as PersonKeyItem;

                        if (personKeyItem == null && id == ReferencePropertyId.Identifiers)
                        {
                            personGroupBox.Visible = false;
                            goto default;
                        }

                        // This flag chooses between one name format for every count of persons and
                        // separate sets for two, three and more than three persons.
                        if (personKeyItem.UseDifferentSetsForDifferentNumberOfPersons)
                        {
                            // _ignoreEvents is raised only while the checkbox is set from code, so
                            // that handlers which check it can skip this change and do not treat
                            // it as a user edit.
                            _ignoreEvents = true;
                            useDifferentSetsForDifferentNumberOfPersonsCheckBox.Checked = true;
                            personSingleSetGroupBox.Visible = false;
                            personMultipleSetsGroupBox.Visible = true;
                            _ignoreEvents = false;

                            // Two Persons
                            if (personKeyItem.PersonElement1ForTwoPersons.FormatEndIndex == -1)
                            {
                                // full name
                                twoPersonsNameEditor.SelectedIndex = 0;

                                // A FormatEndIndex of -1 on the first element maps to choice 0.
                                // The second name-part editor and its label belong only to choice
                                // 1, so they are hidden here.
                                twoPersonsNameGroup2FormatEditor.Visible = false;
                                twoPersonsName2Label.Visible = false;
                            }
                            else
                            {
                                // abbreviated name
                                twoPersonsNameEditor.SelectedIndex = 1;

                                twoPersonsNameGroup2FormatEditor.Visible = true;
                                twoPersonsName2Label.Visible = true;
                            }

                            // Three Persons
                            if (personKeyItem.PersonElement1ForThreePersons.FormatEndIndex == -1)
                            {
                                // full name
                                threePersonsNameEditor.SelectedIndex = 0;

                                // The same rule applies to the three-person set: -1 selects choice
                                // 0 and hides the second name-part editor.
                                threePersonsNameGroup2FormatEditor.Visible = false;
                                threePersonsName2Label.Visible = false;
                            }
                            else
                            {
                                // abbreviated name
                                threePersonsNameEditor.SelectedIndex = 1;

                                threePersonsNameGroup2FormatEditor.Visible = true;
                                threePersonsName2Label.Visible = true;
                            }

                            // more than Three People
                            moreThanThreePersonsAbbreviateAfterPersonTextEditor.Text = personKeyItem.PersonListElement.MaxPersonCount.ToString();
                            // These counts are shown as decimal text. numericTextEditor_KeyPress
                            // limits typing in these editors to digits and control keys.
                            moreThanThreePersonsAbbreviateToIndexTextEditor.Text = personKeyItem.PersonListElement.AbbreviateAfterPersonIndex.ToString();
                            moreThanThreePersonsAbbreviateTextEditor.Text = personKeyItem.PersonListElement.AbbreviateText;

                            if (personKeyItem.PersonElement1.FormatEndIndex == -1)
                            {
                                // full name
                                moreThanThreePersonsNameEditor.SelectedIndex = 0;

                                // The more-than-three case reads PersonElement1, the same element
                                // that the single-set panel uses below.
                                moreThanThreePersonsNameGroup2FormatEditor.Visible = false;
                                moreThanThreePersonsName2Label.Visible = false;
                            }
                            else
                            {
                                // abbreviated name
                                this.moreThanThreePersonsNameEditor.SelectedIndex = 1;

                                this.moreThanThreePersonsNameGroup2FormatEditor.Visible = true;
                                this.moreThanThreePersonsName2Label.Visible = true;
                            }

                            moreThanThreePersonsAbbreviateAfterPersonTextEditor.Text = personKeyItem.PersonListElement.MaxPersonCount.ToString();
                            moreThanThreePersonsAbbreviateToIndexTextEditor.Text = personKeyItem.PersonListElement.AbbreviateAfterPersonIndex.ToString();
                            moreThanThreePersonsAbbreviateTextEditor.Text = personKeyItem.PersonListElement.AbbreviateText;
                        }
                        else
                        {
                            _ignoreEvents = true;
                            useDifferentSetsForDifferentNumberOfPersonsCheckBox.Checked = false;
                            personSingleSetGroupBox.Visible = true;
                            personMultipleSetsGroupBox.Visible = false;
                            _ignoreEvents = false;

                            // With one set for all counts, PersonElement1 alone decides whether
                            // the name choice is 0 or 1.
                            if (personKeyItem.PersonElement1.FormatEndIndex == -1)
                            {
                                // full name
                                personNameEditor.SelectedIndex = 0;

                                personNameGroup2FormatEditor.Visible = false;
                                personName2Label.Visible = false;
                            }
                            else
                            {
                                // abbreviated name
                                personNameEditor.SelectedIndex = 1;

                                personNameGroup2FormatEditor.Visible = true;
                                personName2Label.Visible = true;
                            }

                            // The single-set panel shows the same list settings as the
                            // more-than-three group: the person count limit, the cut-off index and
                            // the abbreviation text.
                            personAbbreviateAfterPersonTextEditor.Text = personKeyItem.PersonListElement.MaxPersonCount.ToString();
                            personAbbreviateToIndexTextEditor.Text = personKeyItem.PersonListElement.AbbreviateAfterPersonIndex.ToString();
                            personAbbreviateTextEditor.Text = personKeyItem.PersonListElement.AbbreviateText;
                        }

                        this.helpBox.ShowHelp(HelpContext.KeyItemConfigurationPerson);
                        break;

                    // Periodical, Master Periodical

                    case ReferencePropertyId.Periodical:
                    case ReferencePropertyId.MasterPeriodical:

                        this.periodicalGroupBox.Visible = true;

                        // Periodical and MasterPeriodical items are read through the
                        // PeriodicalKeyItem members below.
                        var periodicalKeyItem = item as PeriodicalKeyItem;

                        // Each radio button is checked only when the format type matches it, so at
                        // most one of the four ends up checked. The fallback checkbox is set
                        // independently of them.
                        this.periodicalAbbreviation1RadioButton.Checked = periodicalKeyItem.PeriodicalFormatType == PeriodicalFormatType.Abbreviation1;
                        this.periodicalAbbreviation2RadioButton.Checked = periodicalKeyItem.PeriodicalFormatType == PeriodicalFormatType.Abbreviation2;
                        this.periodicalAbbreviation3RadioButton.Checked = periodicalKeyItem.PeriodicalFormatType == PeriodicalFormatType.Abbreviation3;
                        this.periodicalFallbackCheckBox.Checked = periodicalKeyItem.UseFallbackName;
                        this.periodicalFormatNoneRadioButton.Checked = periodicalKeyItem.PeriodicalFormatType == PeriodicalFormatType.None;
                        this.helpBox.ShowHelp(HelpContext.KeyItemConfigurationPeriodical);
                        break;

                    case ReferencePropertyId.Year:
                    case ReferencePropertyId.Date:
                    case ReferencePropertyId.DateAccessed:
                    case ReferencePropertyId.DateBookPublicationYear:
                    case ReferencePropertyId.OriginalPublicationDate:
                        // All built-in date properties go to UpdateDateKeyItem with the item cast
                        // by "as".
                        this.UpdateDateKeyItem(item as DateKeyItem);
                        break;

                    // Field, Print, Shelfmark, Language
                    default:

                        // Custom fields whose project setting compares as DateTime are handled as
                        // dates. With no Project, that check is skipped and such fields fall
                        // through to the text settings.
                        var propertyDescriptor = ReferencePropertyDescriptor.GetPropertyDescriptor(id);
                        if (propertyDescriptor.IsCustomField && (this.Project != null && this.Project.ProjectSettings.CustomFields[propertyDescriptor].CompareType == CompareType.DateTime))
                        {
                            if (!(this._activeTemplate[id] is DateKeyItem))
                            {
                                // A custom date field that still holds a non-date item gets a
                                // fresh DateKeyItem. The item is then read again so that item
                                // refers to the instance now in the template.
                                this._activeTemplate.Replace(id, new DateKeyItem(id));
                                item = this._activeTemplate[id];
                            }
                            this.UpdateDateKeyItem(item as DateKeyItem);
                            break;
                        }

                        // Control Groups
                        this.textGroupBox.Visible = true;

                        var textKeyItem = item as TextKeyItem;
                        // Any item that is not a text item, such as one left over from an
                        // Identifiers row without a person item, is replaced by a new TextKeyItem
                        // with default settings.
                        if (textKeyItem == null)
                        {
                            this._activeTemplate.Replace(id, new TextKeyItem(id));
                            item = this._activeTemplate[id];
                            textKeyItem = item as TextKeyItem;
                        }

                        // Each radio button is checked only for its own format type. The two count
                        // editors always show both numbers, whichever type is active.
                        this.textAbbreviateRadioButton.Checked = textKeyItem.TextKeyFormatType == TextKeyFormatType.Abbreviate;
                        this.textFirstWordRadioButton.Checked = textKeyItem.TextKeyFormatType == TextKeyFormatType.FirstWord;
                        this.textNoneRadioButton.Checked = textKeyItem.TextKeyFormatType == TextKeyFormatType.None;
                        this.textRemoveCharCountRadioButton.Checked = textKeyItem.TextKeyFormatType == TextKeyFormatType.NumberOfChars;
                        this.textRemoveWordCountRadioButton.Checked = textKeyItem.TextKeyFormatType == TextKeyFormatType.NumberOfWords;
                        this.textRemoveCharCountTextEditor.Text = textKeyItem.NumberOfChars.ToString();
                        this.textRemoveWordCountTextEditor.Text = textKeyItem.NumberOfWords.ToString();
                        // The case boxes are set again because item may have just been replaced,
                        // and the new text item's values must win over those set earlier.
                        this.lowercaseCheckBox.Checked = textKeyItem.Lowercase;
                        this.uppercaseCheckBox.Checked = textKeyItem.Uppercase;

                        this.helpBox.ShowHelp(HelpContext.KeyItemConfigurationText);
                        break;
                }

                Refresh();
            }
        }

        /// <summary>
        /// Only one key item is previewed, built from _previewReference. Until a row marker has
        /// been clicked, the first row's item is shown; after that, the item at _lastIndex is
        /// shown.
        /// </summary>
        void UpdatePreview()
        {
            string keyPreview;

            if (_activeRowMarker == null)
            {
                keyPreview = _keyAssistant.GenerateKeyPreview(_activeTemplate.KeyItems[0], _previewReference);
            }
            else
            {
                keyPreview = _keyAssistant.GenerateKeyPreview(_activeTemplate.KeyItems[_lastIndex], _previewReference);
            }

            previewTextLabel.Text = keyPreview;
        }

        protected override void UpdateGui()
        {
            // OK stays disabled while the template reports itself invalid. This runs before the
            // base update.
            this.okButton.Enabled = this._activeTemplate.IsValid;
            base.UpdateGui();
        }

        /// <summary>
        /// Rebuilds the date format list. It offers "yyyy", "d" and "D", each shown as the current
        /// date in that format, and a "Customized" entry that opens the format dialog. A format
        /// outside those three, such as one returned by the dialog, gets its own entry, so the
        /// selection below always finds a match.
        /// </summary>
        void RefreshDateTimeFormatEditor()
        {
            bool isCustomizedFormat = false;

            switch (_lastDateTimeFormat)
            {
                case "d":
                case "D":
                case "yyyy":
                    break;

                default:
                    isCustomizedFormat = true;
                    break;
            }

            ComboBoxHelperCollection comboBoxHelperCollection = new ComboBoxHelperCollection();
            comboBoxHelperCollection.Add("yyyy", DateTime.Now.ToString("yyyy"));
            comboBoxHelperCollection.Add("d", DateTime.Now.ToString("d"));
            comboBoxHelperCollection.Add("D", DateTime.Now.ToString("D"));

            if (isCustomizedFormat)
            {
                // The custom format's display text is the current date formatted with it, just
                // like the three built-in entries.
                comboBoxHelperCollection.Add(_lastDateTimeFormat, DateTime.Now.ToString(_lastDateTimeFormat));
            }

            comboBoxHelperCollection.Add("Customized", Strings.Customized);

            this.dateTimeFormatEditor.ListItems = comboBoxHelperCollection;
            this.dateTimeFormatEditor.SelectedItem = _lastDateTimeFormat;
        }

        /// <summary>
        /// Runs when a row's field editor completes a choice. It maps the chosen display name to a
        /// property id through _fieldTable2, or uses Field when nothing is selected. The row index
        /// comes from the sender's Tag, which must be a boxed int.
        /// </summary>
        void fieldEditor_AutoCompleted(object sender, EventArgs e)
        {
            var referencePropertyId = ReferencePropertyId.Field;

            if (((TextEditor)sender).SelectedItem != null)
            {
                referencePropertyId = (ReferencePropertyId)_fieldTable2[((TextEditor)sender).SelectedItem];
            }

            int index = (int)((Control)sender).Tag;

            // All groups are hidden first, so only the group chosen by UpdateKeyItemPanel remains
            // visible.
            this.personGroupBox.Visible = false;
            this.periodicalGroupBox.Visible = false;
            this.dateGroupBox.Visible = false;
            this.textGroupBox.Visible = false;

            if (referencePropertyId != ReferencePropertyId.Field)
            {
                // _isInit is false while the panel is loading, so handlers reading it can tell
                // loading apart from user edits. UpdateKeyItemPanel uses _lastIndex, which must
                // match index here.
                this._isInit = false;
                UpdateKeyItemPanel(referencePropertyId);
                this._isInit = true;
            }
            else
            {
                var oldReferencePropertyId = _lastReferenceProperties[index];
                // Clearing a row replaces its item with a Field item only if the row held another
                // property before. A row that was already empty is left as it is.
                if (oldReferencePropertyId != ReferencePropertyId.Field)
                {
                    _activeTemplate.Replace(index, KeyItem.CreateNew(ReferencePropertyId.Field));
                }

                this.previewTextLabel.Text = string.Empty;
            }

            // The row's stored property id is overwritten in place, so later row switches load the
            // new property.
            _lastReferenceProperties.RemoveAt(index);
            _lastReferenceProperties.Insert(index, referencePropertyId);
            // This lets textEditor_TextChanged gray out or enable the row's before and after
            // editors for the new choice.
            textEditor_TextChanged(sender, e);
        }

        void fieldEditor_AutoCompleting(object sender, AutoCompletingEventArgs e)
        {
        }

        /// <summary>
        /// Builds the drop-down list of the sender's field editor. It lists the fields not used in
        /// any of the five rows, plus the sender's own current text so that it stays selectable.
        /// For example, with fields Authors, Title and Year, row 1 set to Authors and the sender
        /// holding Year, the sorted list is Title and Year.
        /// </summary>
        void field5Editor_BeforeDropDown(object sender, EventArgs e)
        {
            var list = new List<string>();

            foreach (var field in _refFields)
            {
                if (
                    field1Editor.Text != field &&
                    field2Editor.Text != field &&
                    field3Editor.Text != field &&
                    field4Editor.Text != field &&
                    field5Editor.Text != field
                    )
                {
                    list.Add(field);
                }
            }

            if (((TextEditor)sender).TextLength > 0)
            {
                list.Add(((TextEditor)sender).Text);
            }

            list.Sort();

            ((TextEditor)sender).ListItems = list;
        }

        void Control_Enter(object sender, EventArgs e)
        {
            // The Tag of each sender, whether a field editor or a row marker, must hold its row
            // index, from 0 to 4.
            int index = (int)((Control)sender).Tag;

            if (_lastIndex == index)
            {
            }
            else
            {
                this.personGroupBox.Visible = false;
                this.periodicalGroupBox.Visible = false;
                this.dateGroupBox.Visible = false;
                this.textGroupBox.Visible = false;
                // _lastIndex is set before UpdateKeyItemPanel because that method reads and
                // replaces the item at _lastIndex.
                _lastIndex = index;
                var referencePropertyId = this._lastReferenceProperties[index];

                this._isInit = false;
                this.previewTextLabel.Text = string.Empty;
                UpdateKeyItemPanel(referencePropertyId);
                this._isInit = true;

                // Syncs the row marker. rowMarker_Click calls back into Control_Enter, but that
                // nested call does nothing because _lastIndex already equals index.
                if (index == 0)
                {
                    this.rowMarker_Click(this.rowMarker1, EventArgs.Empty);
                    this.rowMarker1.Checked = true;
                }
                else if (index == 1)
                {
                    this.rowMarker_Click(this.rowMarker2, EventArgs.Empty);
                    this.rowMarker2.Checked = true;
                }
                else if (index == 2)
                {
                    this.rowMarker_Click(this.rowMarker3, EventArgs.Empty);
                    this.rowMarker3.Checked = true;
                }
                else if (index == 3)
                {
                    this.rowMarker_Click(this.rowMarker4, EventArgs.Empty);
                    this.rowMarker4.Checked = true;
                }
                else if (index == 4)
                {
                    this.rowMarker_Click(this.rowMarker5, EventArgs.Empty);
                    this.rowMarker5.Checked = true;
                }
            }
        }

        /// <summary>
        /// Handles a choice in the date format list. "Customized" opens DateTimeFormatDialog with
        /// the current format. On OK, the new format is stored and the list is rebuilt so that the
        /// format appears as its own entry. On any other result, the previous format is selected
        /// again. Any other entry is stored directly as the format string.
        /// </summary>
        void dateFormatTextEditor_AutoCompleted(object sender, EventArgs e)
        {
            if (this.dateTimeFormatEditor.SelectedItem.ToString() == "Customized")
            {
                using (var configurationDialog = new DateTimeFormatDialog(this, this._lastDateTimeFormat))
                {
                    configurationDialog.ShowDialog(this);
                    this.Refresh();

                    if (configurationDialog.DialogResult == DialogResult.OK)
                    {
                        this._lastDateTimeFormat = configurationDialog.DateTimeFormat;
                        RefreshDateTimeFormatEditor();
                    }
                    else
                    {
                        this.dateTimeFormatEditor.SelectedItem = this._lastDateTimeFormat;
                    }
                }
            }
            else
            {
                this._lastDateTimeFormat = this.dateTimeFormatEditor.SelectedItem.ToString();
            }
            // The change is reported in every case, including a cancelled dialog.
            Control_ValueChanged(dateTimeFormatEditor, EventArgs.Empty);
        }

        void groupBox_VisibleChanged(object sender, EventArgs e)
        {
            var groupBox = sender as Control;
            // Only a box becoming visible refreshes the preview; hiding one does nothing.
            if (groupBox.Visible)
            {
                UpdatePreview();
            }
        }

        void LoadTimer_Tick(object sender, EventArgs e)
        {
            var timer = sender as Timer;
            // The timer is stopped and disposed first, so the load runs once even though
            // Initialize takes time.
            timer.Stop();
            timer.Dispose();
            Initialize();
            // _isInit is set only after Initialize, so values filled in during loading do not
            // count as edits.
            this._isInit = true;
            this.UpdatePreview();
            this.ActiveControl = this.field1Editor;
        }

        void numericTextEditor_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Digits and control keys such as Backspace are accepted and reported as a value
            // change. Every other key is swallowed, so the editor never receives it.
            if (char.IsNumber(e.KeyChar) || char.IsControl(e.KeyChar))
            {
                e.Handled = false;
                Control_ValueChanged(sender, EventArgs.Empty);
            }
            else
            {
                e.Handled = true;
            }
        }

        void numericTextEditor_Enter(object sender, EventArgs e)
        {
            // Clicking into a count editor selects its matching format, so typing a number also
            // chooses how the text is shortened.
            if (sender == this.textRemoveCharCountTextEditor)
            {
                this.textRemoveCharCountRadioButton.Checked = true;
            }
            else if (sender == this.textRemoveWordCountTextEditor)
            {
                this.textRemoveWordCountRadioButton.Checked = true;
            }
        }

        void personNameGroupFormatEditor_InitializeCustomDropDownForm(object sender, DropDownCustomFormInitializingEventArgs e)
        {
            // The item belongs to the property of the current row. Each editor below gets a clone
            // of its person element, so editing in the drop-down leaves the item unchanged until
            // the form closes with OK.
            var personKeyItem = (PersonKeyItem)this._activeTemplate[this._lastReferenceProperties[this._lastIndex]];
            if (personKeyItem == null)
            {
                return;
            }

            // The single-set and more-than-three editors share PersonElement1 and PersonElement2.
            // The one-, two- and three-person editors each have their own elements.
            if (sender == personNameGroup1FormatEditor || sender == moreThanThreePersonsNameGroup1FormatEditor)
            {
                var editor = new KeyItemPersonDropDownForm(personKeyItem.PersonElement1.Clone());
                editor.ColorScheme = this.ColorScheme;
                e.DropDownCustomForm = editor;

            }
            else if (sender == personNameGroup2FormatEditor || sender == moreThanThreePersonsNameGroup2FormatEditor)
            {
                var editor = new KeyItemPersonDropDownForm(personKeyItem.PersonElement2.Clone());
                editor.ColorScheme = this.ColorScheme;
                e.DropDownCustomForm = editor;
            }
            else if (sender == this.onePersonNameGroupFormatEditor)
            {
                var editor = new KeyItemPersonDropDownForm(personKeyItem.PersonElementForOnePerson.Clone());
                editor.ColorScheme = this.ColorScheme;
                e.DropDownCustomForm = editor;
            }
            else if (sender == this.twoPersonsNameGroup1FormatEditor)
            {
                var editor = new KeyItemPersonDropDownForm(personKeyItem.PersonElement1ForTwoPersons.Clone());
                editor.ColorScheme = this.ColorScheme;
                e.DropDownCustomForm = editor;
            }
            else if (sender == this.twoPersonsNameGroup2FormatEditor)
            {
                var editor = new KeyItemPersonDropDownForm(personKeyItem.PersonElement2ForTwoPersons.Clone());
                editor.ColorScheme = this.ColorScheme;
                e.DropDownCustomForm = editor;

            }
            else if (sender == this.threePersonsNameGroup1FormatEditor)
            {
                var editor = new KeyItemPersonDropDownForm(personKeyItem.PersonElement1ForThreePersons.Clone());
                editor.ColorScheme = this.ColorScheme;
                e.DropDownCustomForm = editor;
            }
            else if (sender == this.threePersonsNameGroup2FormatEditor)
            {
                var editor = new KeyItemPersonDropDownForm(personKeyItem.PersonElement2ForThreePersons.Clone());
                editor.ColorScheme = this.ColorScheme;
                e.DropDownCustomForm = editor;
            }

        }

        void personNameGroupFormatEditor_CloseCustomDropDownForm(object sender, DropDownCustomFormClosingEventArgs e)
        {
            // A form closed with any result other than OK discards the edited clone.
            if (e.DropDownCustomForm.DialogResult != DialogResult.OK)
                return;

            var personKeyItem = (PersonKeyItem)this._activeTemplate[this._lastReferenceProperties[this._lastIndex]];

            // The sender decides which element the edited copy replaces, using the same mapping as
            // when the drop-down was opened.
            if (sender == personNameGroup1FormatEditor || sender == moreThanThreePersonsNameGroup1FormatEditor)
            {
                personKeyItem.PersonElement1 = ((KeyItemPersonDropDownForm)e.DropDownCustomForm).PersonElement;
            }
            else if (sender == personNameGroup2FormatEditor || sender == moreThanThreePersonsNameGroup2FormatEditor)
            {
                personKeyItem.PersonElement2 = ((KeyItemPersonDropDownForm)e.DropDownCustomForm).PersonElement;
            }
            else if (sender == this.onePersonNameGroupFormatEditor)
            {
                personKeyItem.PersonElementForOnePerson = ((KeyItemPersonDropDownForm)e.DropDownCustomForm).PersonElement;
            }
            else if (sender == this.twoPersonsNameGroup1FormatEditor)
            {
                personKeyItem.PersonElement1ForTwoPersons = ((KeyItemPersonDropDownForm)e.DropDownCustomForm).PersonElement;
            }
            else if (sender == this.twoPersonsNameGroup2FormatEditor)
            {
                personKeyItem.PersonElement2ForTwoPersons = ((KeyItemPersonDropDownForm)e.DropDownCustomForm).PersonElement;
            }
            else if (sender == this.threePersonsNameGroup1FormatEditor)
            {
                personKeyItem.PersonElement1ForThreePersons = ((KeyItemPersonDropDownForm)e.DropDownCustomForm).PersonElement;
            }
            else if (sender == this.threePersonsNameGroup2FormatEditor)
            {
                personKeyItem.PersonElement2ForThreePersons = ((KeyItemPersonDropDownForm)e.DropDownCustomForm).PersonElement;
            }

            // The new format is shown at once in the preview.
            UpdatePreview();
        }

        void rowMarker_Click(object sender, EventArgs e)
        {
            // Clicking the marker that is already active changes nothing.
            if (sender == _activeRowMarker)
            {
            }
            else
            {
                if (_activeRowMarker != null)
                {
                    _activeRowMarker.Checked = false;
                }

                // The marker itself is passed to Control_Enter, so its Tag must carry the row
                // index, just like the field editors.
                _activeRowMarker = (RowMarker)sender;
                Control_Enter(sender, EventArgs.Empty);
            }
        }

        void textEditor_TextChanged(object sender, EventArgs e)
        {
            TextEditor field;
            TextEditor after;
            TextEditor before;

            // The row is found from any of its three editors. A sender that matches none of rows 1
            // to 4 is treated as row 5.
            if ((sender == this.textAfter1Editor || sender == this.textBefore1Editor) || (sender == this.field1Editor))
            {
                field = this.field1Editor;
                after = this.textAfter1Editor;
                before = this.textBefore1Editor;
            }
            else if ((sender == this.textAfter2Editor || sender == this.textBefore2Editor) || (sender == this.field2Editor))
            {
                field = this.field2Editor;
                after = this.textAfter2Editor;
                before = this.textBefore2Editor;
            }
            else if ((sender == this.textAfter3Editor || sender == this.textBefore3Editor) || (sender == this.field3Editor))
            {
                field = this.field3Editor;
                after = this.textAfter3Editor;
                before = this.textBefore3Editor;
            }
            else if ((sender == this.textAfter4Editor || sender == this.textBefore4Editor) || (sender == this.field4Editor))
            {
                field = this.field4Editor;
                after = this.textAfter4Editor;
                before = this.textBefore4Editor;
            }
            else
            {
                field = this.field5Editor;
                after = this.textAfter5Editor;
                before = this.textBefore5Editor;
            }

            // A row without a chosen field gets its before and after editors grayed and cleared. A
            // row with a field shows them in black.
            if (field.SelectedItem == null)
            {
                after.ForeColor = Color.Gray;
                before.ForeColor = Color.Gray;
                before.Text = String.Empty;
                after.Text = String.Empty;
            }
            else
            {
                after.ForeColor = Color.Black;
                before.ForeColor = Color.Black;
            }
        }
    }
}
