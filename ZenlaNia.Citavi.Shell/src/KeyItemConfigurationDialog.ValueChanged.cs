/*
 * Applies edits made in the key item configuration dialog to the active citation key template.
 * Control_ValueChanged is one shared handler for most controls: it looks up the key item for the
 * reference property selected at _lastIndex, creates and stores one if the template has none, sets
 * the property that matches the sender, brings linked controls into line and refreshes the
 * preview. _isInit acts as a gate, cleared while a change is applied so that control changes made
 * here do not re-enter the handler. A separate handler flips the per-person-count flag on person
 * items and rebuilds the panel, gated by _ignoreEvents instead.
 */
using ZenlaNia.Citavi.BibTeXCitationKey;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Controls;
using System;

namespace ZenlaNia.Citavi.Shell
{
    public partial class KeyItemConfigurationDialog : FormBase
    {
        /// <summary>
        /// Shared value-changed handler: every branch picks its target by comparing sender against
        /// a known control, so a control wired here but not listed below changes nothing except
        /// triggering UpdatePreview.
        /// </summary>
        void Control_ValueChanged(object sender, EventArgs e)
        {
            // Returns while the dialog is still being filled or while this handler is already
            // running (_isInit false), and when no property row is selected (_lastIndex is -1).
            if (!_isInit || _lastIndex == -1) return;

            // The full title entry is never edited through these controls, so changes are ignored
            // for it.
            var referencePropertyId = _lastReferenceProperties[_lastIndex];
            if (referencePropertyId == ReferencePropertyId.FullTitle) return;

            // Cleared before any control is changed below, so events raised by those changes (an
            // unchecked checkbox, an editor reset to "1") stop at the guard instead of nesting.
            _isInit = false;

            var keyItem = _activeTemplate[referencePropertyId];

            // A property with no key item yet gets a fresh one from KeyItem.CreateNew, which is
            // put into the template at the selected row so later events find it there.
            if (keyItem == null)
            {
                keyItem = KeyItem.CreateNew(referencePropertyId);
                _activeTemplate.Replace(_lastIndex, keyItem);
            }

            // The casts in these branches assume the item's runtime type matches the control group
            // (TextKeyItem, DateKeyItem, PersonKeyItem); a mismatch throws InvalidCastException.
            if (sender == textAbbreviateRadioButton) ((TextKeyItem)keyItem).TextKeyFormatType = TextKeyFormatType.Abbreviate;
            else if (sender == textFirstWordRadioButton) ((TextKeyItem)keyItem).TextKeyFormatType = TextKeyFormatType.FirstWord;
            else if (sender == textNoneRadioButton) ((TextKeyItem)keyItem).TextKeyFormatType = TextKeyFormatType.None;
            else if (sender == textRemoveCharCountRadioButton) ((TextKeyItem)keyItem).TextKeyFormatType = TextKeyFormatType.NumberOfChars;
            else if (sender == textRemoveWordCountRadioButton) ((TextKeyItem)keyItem).TextKeyFormatType = TextKeyFormatType.NumberOfWords;
            else if (sender == lowercaseCheckBox)
            {
                keyItem.Lowercase = lowercaseCheckBox.Checked;

                // Lowercase and uppercase exclude each other: checking one clears the other
                // checkbox.
                if (keyItem.Lowercase) uppercaseCheckBox.Checked = false;
            }
            else if (sender == textRemoveCharCountTextEditor)
            {
                // Text that does not parse as an Int16 (-32768 to 32767), empty text included,
                // stores 1 and writes "1" back to the editor.
                if (short.TryParse(textRemoveCharCountTextEditor.Text, out var numberOfChars)) ((TextKeyItem)keyItem).NumberOfChars = numberOfChars;
                else
                {
                    ((TextKeyItem)keyItem).NumberOfChars = 1;
                    // Writing "1" back keeps the editor in line with the stored count; its own
                    // change event returns at the guard because _isInit is false.
                    textRemoveCharCountTextEditor.Text = "1";
                }

                ((TextKeyItem)keyItem).TextKeyFormatType = TextKeyFormatType.NumberOfChars;

                // Editing the count also selects its radio button, since the count only applies
                // under the NumberOfChars format.
                textRemoveCharCountRadioButton.Checked = true;
            }
            else if (sender == textRemoveWordCountTextEditor)
            {
                // Same rule as the character count: empty or unparsable text becomes 1, and the
                // editor shows "1".
                if (short.TryParse(textRemoveWordCountTextEditor.Text, out var numberOfWords)) ((TextKeyItem)keyItem).NumberOfWords = numberOfWords;
                else
                {
                    ((TextKeyItem)keyItem).NumberOfWords = 1;
                    textRemoveWordCountTextEditor.Text = "1";
                }

                ((TextKeyItem)keyItem).TextKeyFormatType = TextKeyFormatType.NumberOfWords;

                // As with the character count, editing the word count selects the matching format
                // and its radio button.
                textRemoveWordCountRadioButton.Checked = true;
            }
            else if (sender == uppercaseCheckBox)
            {
                keyItem.Uppercase = uppercaseCheckBox.Checked;

                if (keyItem.Uppercase) lowercaseCheckBox.Checked = false;
            }
            else if (sender == dateFormatCheckBox)
            {
                ((DateKeyItem)keyItem).FormatDate = dateFormatCheckBox.Checked;

                // The pattern editor is usable only while date formatting is on; it turns white
                // when enabled and takes the read-only scheme color when disabled.
                dateTimeFormatEditor.Enabled = dateFormatCheckBox.Checked;

                if (dateTimeFormatEditor.Enabled)
                {
                    // Turning formatting back on restores _lastDateTimeFormat as the pattern;
                    // turning it off leaves the stored pattern unchanged.
                    dateTimeFormatEditor.BackColor = System.Drawing.Color.White;
                    ((DateKeyItem)keyItem).DateTimePattern = _lastDateTimeFormat;
                }
                else dateTimeFormatEditor.BackColor = ColorScheme.ReadOnly;
            }
            else if (sender == dateTimeFormatEditor) ((DateKeyItem)keyItem).DateTimePattern = _lastDateTimeFormat;
            else if (sender == periodicalAbbreviation1RadioButton) ((PeriodicalKeyItem)keyItem).PeriodicalFormatType = PeriodicalFormatType.Abbreviation1;
            else if (sender == periodicalAbbreviation2RadioButton) ((PeriodicalKeyItem)keyItem).PeriodicalFormatType = PeriodicalFormatType.Abbreviation2;
            else if (sender == periodicalAbbreviation3RadioButton) ((PeriodicalKeyItem)keyItem).PeriodicalFormatType = PeriodicalFormatType.Abbreviation3;
            else if (sender == periodicalFallbackCheckBox) ((PeriodicalKeyItem)keyItem).UseFallbackName = periodicalFallbackCheckBox.Checked;
            else if (sender == periodicalFormatNoneRadioButton) ((PeriodicalKeyItem)keyItem).PeriodicalFormatType = PeriodicalFormatType.None;
            else if (sender == personNameEditor)
            {
                // With SelectedIndex 1, PersonElement1 gets FormatEndIndex 1 and PersonElement2
                // gets FormatStartIndex 2, and the second group's editor and label appear; any
                // other index, including -1 for no selection, writes -1 to both and hides them.
                if (personNameEditor.SelectedIndex == 1)
                {
                    ((PersonKeyItem)keyItem).PersonElement1.FormatEndIndex = 1;
                    ((PersonKeyItem)keyItem).PersonElement2.FormatStartIndex = 2;

                    personNameGroup2FormatEditor.Visible = true;
                    personName2Label.Visible = true;
                }
                else
                {
                    ((PersonKeyItem)keyItem).PersonElement1.FormatEndIndex = -1;
                    ((PersonKeyItem)keyItem).PersonElement2.FormatStartIndex = -1;

                    personNameGroup2FormatEditor.Visible = false;
                    personName2Label.Visible = false;
                }
            }
            else if (sender == twoPersonsNameEditor)
            {
                // Same split rule as the single-person editor, applied to the elements used for
                // two persons.
                if (twoPersonsNameEditor.SelectedIndex == 1)
                {
                    ((PersonKeyItem)keyItem).PersonElement1ForTwoPersons.FormatEndIndex = 1;
                    ((PersonKeyItem)keyItem).PersonElement2ForTwoPersons.FormatStartIndex = 2;

                    twoPersonsNameGroup2FormatEditor.Visible = true;
                    twoPersonsName2Label.Visible = true;
                }
                else
                {
                    ((PersonKeyItem)keyItem).PersonElement1ForTwoPersons.FormatEndIndex = -1;
                    ((PersonKeyItem)keyItem).PersonElement2ForTwoPersons.FormatStartIndex = -1;

                    twoPersonsNameGroup2FormatEditor.Visible = false;
                    twoPersonsName2Label.Visible = false;
                }
            }
            else if (sender == threePersonsNameEditor)
            {
                // Same split rule, applied to the elements used for three persons.
                if (threePersonsNameEditor.SelectedIndex == 1)
                {
                    ((PersonKeyItem)keyItem).PersonElement1ForThreePersons.FormatEndIndex = 1;
                    ((PersonKeyItem)keyItem).PersonElement2ForThreePersons.FormatStartIndex = 2;

                    threePersonsNameGroup2FormatEditor.Visible = true;
                    threePersonsName2Label.Visible = true;
                }
                else
                {
                    ((PersonKeyItem)keyItem).PersonElement1ForThreePersons.FormatEndIndex = -1;
                    ((PersonKeyItem)keyItem).PersonElement2ForThreePersons.FormatStartIndex = -1;

                    threePersonsNameGroup2FormatEditor.Visible = false;
                    threePersonsName2Label.Visible = false;
                }
            }
            else if (sender == moreThanThreePersonsNameEditor)
            {
                if (moreThanThreePersonsNameEditor.SelectedIndex == 1)
                {
                    ((PersonKeyItem)keyItem).PersonElement1.FormatEndIndex = 1;
                    ((PersonKeyItem)keyItem).PersonElement2.FormatStartIndex = 2;

                    moreThanThreePersonsNameGroup2FormatEditor.Visible = true;
                    moreThanThreePersonsName2Label.Visible = true;
                }
                else
                {
                    ((PersonKeyItem)keyItem).PersonElement1.FormatEndIndex = -1;
                    ((PersonKeyItem)keyItem).PersonElement2.FormatStartIndex = -1;

                    moreThanThreePersonsNameGroup2FormatEditor.Visible = false;
                    moreThanThreePersonsName2Label.Visible = false;
                }
            }
            else if (sender == personAbbreviateAfterPersonTextEditor)
            {
                // Text that does not parse as an Int16, empty text included, stores 1 but leaves
                // the editor as it is.
                if (short.TryParse(personAbbreviateAfterPersonTextEditor.Text, out var maxPersonCount)) ((PersonKeyItem)keyItem).PersonListElement.MaxPersonCount = maxPersonCount;
                else ((PersonKeyItem)keyItem).PersonListElement.MaxPersonCount = 1;
            }
            else if (sender == moreThanThreePersonsAbbreviateAfterPersonTextEditor)
            {
                // Same parse rule as above: "3" stores 3, while "x" or "40000" (above 32767)
                // stores 1 and the editor keeps its text.
                if (short.TryParse(moreThanThreePersonsAbbreviateAfterPersonTextEditor.Text, out var maxPersonCount)) ((PersonKeyItem)keyItem).PersonListElement.MaxPersonCount = maxPersonCount;
                else ((PersonKeyItem)keyItem).PersonListElement.MaxPersonCount = 1;
            }
            else if (sender == personAbbreviateToIndexTextEditor)
            {
                // Empty or unparsable text stores 1 without rewriting the editor.
                if (short.TryParse(personAbbreviateToIndexTextEditor.Text, out var abbreviateAfterPersonIndex)) ((PersonKeyItem)keyItem).PersonListElement.AbbreviateAfterPersonIndex = abbreviateAfterPersonIndex;
                else ((PersonKeyItem)keyItem).PersonListElement.AbbreviateAfterPersonIndex = 1;
            }
            else if (sender == moreThanThreePersonsAbbreviateToIndexTextEditor)
            {
                // Empty or unparsable text stores 1 here as well, without changing the editor.
                if (short.TryParse(moreThanThreePersonsAbbreviateToIndexTextEditor.Text, out var abbreviateAfterPersonIndex)) ((PersonKeyItem)keyItem).PersonListElement.AbbreviateAfterPersonIndex = abbreviateAfterPersonIndex;
                else ((PersonKeyItem)keyItem).PersonListElement.AbbreviateAfterPersonIndex = 1;
            }
            else if (sender == personAbbreviateTextEditor) ((PersonKeyItem)keyItem).PersonListElement.AbbreviateText = personAbbreviateTextEditor.Text;
            else if (sender == moreThanThreePersonsAbbreviateTextEditor) ((PersonKeyItem)keyItem).PersonListElement.AbbreviateText = moreThanThreePersonsAbbreviateTextEditor.Text;
            else if (sender == textBefore1Editor
                || sender == textBefore2Editor
                || sender == textBefore3Editor
                || sender == textBefore4Editor
                || sender == textBefore5Editor) keyItem.TextBefore = ((TextEditor)sender).Text;
            else if (sender == textAfter1Editor
                || sender == textAfter2Editor
                || sender == textAfter3Editor
                || sender == textAfter4Editor
                || sender == textAfter5Editor) keyItem.TextAfter = ((TextEditor)sender).Text;

            // Runs after every accepted change, including senders matched by no branch, so the
            // preview reflects the template as just edited.
            UpdatePreview();

            // Reopens the gate only after the preview update, so control changes made during the
            // update do not re-enter.
            _isInit = true;
        }

        /// <summary>
        /// Switches a person item between one shared format set and separate sets per number of
        /// persons, then redraws the panel.
        /// </summary>
        private void useDifferentSetsForDifferentNumberOfPersonsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Gated by _ignoreEvents rather than _isInit, so programmatic checkbox changes are
            // suppressed by whatever code sets that flag.
            if (_ignoreEvents)
                return;

            // Uses the selected row as Control_ValueChanged does, but without the check for
            // _lastIndex being -1.
            ReferencePropertyId referencePropertyId = _lastReferenceProperties[_lastIndex];

            if (referencePropertyId == ReferencePropertyId.FullTitle)
                return;

            KeyItem keyItem = _activeTemplate[referencePropertyId];

            // Items that are null or not person items are left alone, and the panel is not
            // rebuilt.
            if (keyItem is PersonKeyItem personKeyItem)
            {
                // Inverts the stored flag instead of reading the checkbox state, so each event
                // flips the value once.
                personKeyItem.UseDifferentSetsForDifferentNumberOfPersons = !personKeyItem.UseDifferentSetsForDifferentNumberOfPersons;
                // Rebuilding the panel for the same property shows or hides the per-count controls
                // to match the new flag.
                UpdateKeyItemPanel(referencePropertyId);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The designer's components container is disposed only on an explicit Dispose call,
            // not during finalization.
            if (disposing && components != null)
                components.Dispose();

            // The base form releases its own resources in both cases.
            base.Dispose(disposing);
        }
    }
}
