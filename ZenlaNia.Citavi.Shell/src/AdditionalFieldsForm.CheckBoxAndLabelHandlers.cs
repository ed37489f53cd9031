/*
 * Turns edits and clicks in a form of extra reference fields into changes to the reference, the
 * stored settings and the main window. Typed translator text is parsed into persons, and the user
 * is asked what to do about duplicate names. Each field checkbox adds or removes one field in the
 * stored list of visible reference fields. The nine custom-field editors build their drop-down
 * suggestions from every project reference, and a shared array of nine flags
 * (`_customFieldEditorNeedsRefresh`) decides when a list is rebuilt. The `_eventsSuspended` flag
 * silences the checkbox handler, and `_lostFields` maps editors to the properties they write.
 */
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    public partial class AdditionalFieldsForm : ProjectShellForm, ICitaviEntityDataForm
    {
        #region Methods

        /// <summary>
        /// Commits the translator editor's text to `Reference.Translators`. It returns true when
        /// nothing changed, when the field was cleared, or when the list was stored as typed. It
        /// returns false only when the user declined duplicate names and the stored list was
        /// therefore deduplicated.
        /// </summary>
        private bool ValidateTranslatorsEditor()
        {
            // Only plain spaces (U+0020) and semicolons are stripped, and only from the ends. For
            // example, " Roth, Anna; " becomes "Roth, Anna", while tabs or inner separators are
            // kept.
            var text = translatorEditor.Text.Trim('\x0020', ';');
            // Compared as an exact ordinal string, so a case-only change still counts as an edit
            // and is parsed below.
            var oldText = Reference.Translators.ToString();
            if (oldText.Equals(text, StringComparison.Ordinal)) return true;

            // The previous persons are copied before the live list is cleared or replaced, so they
            // can still be handed to `Persons.Cleanup` afterwards.
            var oldTranslators = new List<Person>(Reference.Translators);

            // Empty text after trimming means the user removed every translator, so no parsing is
            // needed.
            if (string.IsNullOrEmpty(text))
            {
                Reference.Translators.Clear();
                Project.Persons.Cleanup(oldTranslators);
                return true;
            }

            // A single comma anywhere switches the whole text to "Last, First" parsing per
            // semicolon part. For example, "Anna Roth; Ben Falk" keeps each part as a full name,
            // but "Roth, Anna; Ben Falk" parses every part as last name first.
            var personParserOptions = text.IndexOf(",", StringComparison.Ordinal) == -1 ? PersonTextParserSettings.Semicolon_KeepAsFullName : PersonTextParserSettings.Semicolon_LastNameFirstnameWithComma;
            // Duplicates must survive parsing so they can be detected and offered to the user
            // below.
            personParserOptions.AllowDuplicates = true;
            var newTranslators = PersonTextParser.ParseJoinedPersonNames(text, personParserOptions, Project);

            // If editor is unchanged, exit
            if (newTranslators.ToString().Equals(oldText, StringComparison.Ordinal)) return true;

            // Stays true unless the user answers No to the duplicate question.
            var acceptWithDuplicates = true;
            // These are the names that occur more than once in the parsed list. They feed the
            // question text below.
            var duplicates = newTranslators.GetFullNameDuplicates();
            if (duplicates.Any())
            {
                string question;
                // One duplicate uses the message with a single placeholder.
                if (duplicates.Count == 1)
                {
                    question = String.Format(Strings.AcceptListDuplicates1, duplicates[0]);
                }
                else
                {
                    // All but the last duplicate are joined as `, "name"` pieces. With duplicates
                    // A, B and C, the builder holds `, "A", "B"`; `Substring(2)` drops the leading
                    // ", " to give `"A", "B"`, and C fills the second placeholder.
                    var duplicateListString = new StringBuilder();
                    for (var i = 0; i < duplicates.Count - 1; i++)
                    {
                        duplicateListString.Append(", \"" + duplicates[i] + "\"");
                    }
                    question = String.Format(Strings.AcceptListDuplicates2, duplicateListString.ToString().Substring(2), duplicates[duplicates.Count - 1]);
                }

                // The dialog is modal to this form and captioned with the product name. Answering
                // No removes entries whose display text matches, ignoring case under the current
                // culture, so "anna roth" and "Anna Roth" collapse into one.
                if (MessageBox.Show(this, question, ProductName, MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    newTranslators = newTranslators.Distinct(p => p.ToString(), StringComparer.CurrentCultureIgnoreCase).ToList();
                    acceptWithDuplicates = false;
                }
            }

            // The list is replaced first and cleanup runs afterwards, so the old persons are no
            // longer held by this list when they are passed to `Cleanup`.
            Reference.Translators.ReplaceBy(newTranslators);
            Reference.Translators.Project.Persons.Cleanup(oldTranslators);
            return acceptWithDuplicates;
        }

        /// <summary>
        /// Shared handler for every field checkbox and the auto-show checkbox. Each branch reads
        /// the stored visible-field list, adds or removes exactly one field, and writes the list
        /// back together with the current auto-show state.
        /// </summary>
        private void checkBox_CheckedChanged(object sender, EventArgs e)
        {
            // While `_eventsSuspended` is set, checkbox changes leave the settings untouched. This
            // lets the form set checkbox states without writing them back.
            if (_eventsSuspended) return;
            // The list is fetched again on every event, so each change builds on what is currently
            // stored rather than on a copy held by the form.
            var visibleFields = Program.Settings.ReferenceTabFields.GetFieldProperties();

            // Every branch follows this pattern and returns right after saving, so one event
            // changes at most one field. A sender that matches no branch saves nothing.
            if (sender == affiliationCheckBox)
            {
                if (affiliationCheckBox.Checked) visibleFields.Add(ReferencePropertyDescriptor.Affiliation);
                else visibleFields.Remove(ReferencePropertyDescriptor.Affiliation);
                // The auto-show flag is written with every field change, so the stored flag always
                // matches the auto-show checkbox at the time of the last save.
                Program.Settings.ReferenceTabFields.SetFieldProperties(visibleFields, autoShowFieldsWithValuesCheckBox.Checked);
                return;
            }

            if (sender == notesCheckBox)
            {
                if (notesCheckBox.Checked) visibleFields.Add(ReferencePropertyDescriptor.Notes);
                else visibleFields.Remove(ReferencePropertyDescriptor.Notes);
                Program.Settings.ReferenceTabFields.SetFieldProperties(visibleFields, autoShowFieldsWithValuesCheckBox.Checked);
                return;
            }

            if (sender == othersInvolvedCheckBox)
            {
                if (othersInvolvedCheckBox.Checked) visibleFields.Add(ReferencePropertyDescriptor.OthersInvolved);
                else visibleFields.Remove(ReferencePropertyDescriptor.OthersInvolved);
                Program.Settings.ReferenceTabFields.SetFieldProperties(visibleFields, autoShowFieldsWithValuesCheckBox.Checked);
                return;
            }

            if (sender == translatorCheckBox)
            {
                if (translatorCheckBox.Checked) visibleFields.Add(ReferencePropertyDescriptor.Translators);
                else visibleFields.Remove(ReferencePropertyDescriptor.Translators);
                Program.Settings.ReferenceTabFields.SetFieldProperties(visibleFields, autoShowFieldsWithValuesCheckBox.Checked);
                return;
            }

            if (sender == originalPublicationCheckBox)
            {
                if (originalPublicationCheckBox.Checked) visibleFields.Add(ReferencePropertyDescriptor.OriginalPublication);
                else visibleFields.Remove(ReferencePropertyDescriptor.OriginalPublication);
                Program.Settings.ReferenceTabFields.SetFieldProperties(visibleFields, autoShowFieldsWithValuesCheckBox.Checked);
                return;
            }

            if (sender == languageCheckBox)
            {
                if (languageCheckBox.Checked) visibleFields.Add(ReferencePropertyDescriptor.Language);
                else visibleFields.Remove(ReferencePropertyDescriptor.Language);
                Program.Settings.ReferenceTabFields.SetFieldProperties(visibleFields, autoShowFieldsWithValuesCheckBox.Checked);
                return;
            }

            if (sender == additionsCheckBox)
            {
                if (additionsCheckBox.Checked) visibleFields.Add(ReferencePropertyDescriptor.Additions);
                else visibleFields.Remove(ReferencePropertyDescriptor.Additions);
                Program.Settings.ReferenceTabFields.SetFieldProperties(visibleFields, autoShowFieldsWithValuesCheckBox.Checked);
                return;
            }

            if (sender == priceCheckBox)
            {
                if (priceCheckBox.Checked) visibleFields.Add(ReferencePropertyDescriptor.Price);
                else visibleFields.Remove(ReferencePropertyDescriptor.Price);
                Program.Settings.ReferenceTabFields.SetFieldProperties(visibleFields, autoShowFieldsWithValuesCheckBox.Checked);
                return;
            }

            if (sender == pageCountCheckBox)
            {
                if (pageCountCheckBox.Checked) visibleFields.Add(ReferencePropertyDescriptor.PageCount);
                else visibleFields.Remove(ReferencePropertyDescriptor.PageCount);
                Program.Settings.ReferenceTabFields.SetFieldProperties(visibleFields, autoShowFieldsWithValuesCheckBox.Checked);
                return;
            }

            if (sender == pubMedIdCheckBox)
            {
                if (pubMedIdCheckBox.Checked) visibleFields.Add(ReferencePropertyDescriptor.PubMedId);
                else visibleFields.Remove(ReferencePropertyDescriptor.PubMedId);
                Program.Settings.ReferenceTabFields.SetFieldProperties(visibleFields, autoShowFieldsWithValuesCheckBox.Checked);
                return;
            }

            if (sender == pmcIdCheckBox)
            {
                if (pmcIdCheckBox.Checked) visibleFields.Add(ReferencePropertyDescriptor.PmcId);
                else visibleFields.Remove(ReferencePropertyDescriptor.PmcId);
                Program.Settings.ReferenceTabFields.SetFieldProperties(visibleFields, autoShowFieldsWithValuesCheckBox.Checked);
                return;
            }

            if (sender == arxivIdCheckBox)
            {
                if (arxivIdCheckBox.Checked) visibleFields.Add(ReferencePropertyDescriptor.ArxivId);
                else visibleFields.Remove(ReferencePropertyDescriptor.ArxivId);
                Program.Settings.ReferenceTabFields.SetFieldProperties(visibleFields, autoShowFieldsWithValuesCheckBox.Checked);
                return;
            }

            if (sender == titleInOtherLanguagesCheckBox)
            {
                if (titleInOtherLanguagesCheckBox.Checked) visibleFields.Add(ReferencePropertyDescriptor.TitleInOtherLanguages);
                else visibleFields.Remove(ReferencePropertyDescriptor.TitleInOtherLanguages);
                Program.Settings.ReferenceTabFields.SetFieldProperties(visibleFields, autoShowFieldsWithValuesCheckBox.Checked);
                return;
            }

            if (sender == parallelTitleCheckBox)
            {
                if (parallelTitleCheckBox.Checked) visibleFields.Add(ReferencePropertyDescriptor.ParallelTitle);
                else visibleFields.Remove(ReferencePropertyDescriptor.ParallelTitle);
                Program.Settings.ReferenceTabFields.SetFieldProperties(visibleFields, autoShowFieldsWithValuesCheckBox.Checked);
                return;
            }

            if (sender == uniformTitleCheckBox)
            {
                if (uniformTitleCheckBox.Checked) visibleFields.Add(ReferencePropertyDescriptor.UniformTitle);
                else visibleFields.Remove(ReferencePropertyDescriptor.UniformTitle);
                Program.Settings.ReferenceTabFields.SetFieldProperties(visibleFields, autoShowFieldsWithValuesCheckBox.Checked);
                return;
            }

            if (sender == translatedTitleCheckBox)
            {
                if (translatedTitleCheckBox.Checked) visibleFields.Add(ReferencePropertyDescriptor.TranslatedTitle);
                else visibleFields.Remove(ReferencePropertyDescriptor.TranslatedTitle);
                Program.Settings.ReferenceTabFields.SetFieldProperties(visibleFields, autoShowFieldsWithValuesCheckBox.Checked);
                return;
            }

            if (sender == sourceOfBibliographicInformationCheckBox)
            {
                if (sourceOfBibliographicInformationCheckBox.Checked) visibleFields.Add(ReferencePropertyDescriptor.SourceOfBibliographicInformation);
                else visibleFields.Remove(ReferencePropertyDescriptor.SourceOfBibliographicInformation);
                Program.Settings.ReferenceTabFields.SetFieldProperties(visibleFields, autoShowFieldsWithValuesCheckBox.Checked);
                return;
            }

            if (sender == createdByCheckBox)
            {
                if (createdByCheckBox.Checked) visibleFields.Add(ReferencePropertyDescriptor.CreatedBy);
                else visibleFields.Remove(ReferencePropertyDescriptor.CreatedBy);
                Program.Settings.ReferenceTabFields.SetFieldProperties(visibleFields, autoShowFieldsWithValuesCheckBox.Checked);
                return;
            }

            if (sender == modifiedByCheckBox)
            {
                if (modifiedByCheckBox.Checked) visibleFields.Add(ReferencePropertyDescriptor.ModifiedBy);
                else visibleFields.Remove(ReferencePropertyDescriptor.ModifiedBy);
                Program.Settings.ReferenceTabFields.SetFieldProperties(visibleFields, autoShowFieldsWithValuesCheckBox.Checked);
                return;
            }

            if (sender == originalCheckedByCheckBox)
            {
                if (originalCheckedByCheckBox.Checked) visibleFields.Add(ReferencePropertyDescriptor.OriginalCheckedBy);
                else visibleFields.Remove(ReferencePropertyDescriptor.OriginalCheckedBy);
                Program.Settings.ReferenceTabFields.SetFieldProperties(visibleFields, autoShowFieldsWithValuesCheckBox.Checked);
                return;
            }

            // The nine custom-field checkboxes map one to one onto `CustomField1` to
            // `CustomField9`, in the same pattern as the fields above.
            if (sender == customField1CheckBox)
            {
                if (customField1CheckBox.Checked) visibleFields.Add(ReferencePropertyDescriptor.CustomField1);
                else visibleFields.Remove(ReferencePropertyDescriptor.CustomField1);
                Program.Settings.ReferenceTabFields.SetFieldProperties(visibleFields, autoShowFieldsWithValuesCheckBox.Checked);
                return;
            }

            if (sender == customField2CheckBox)
            {
                if (customField2CheckBox.Checked) visibleFields.Add(ReferencePropertyDescriptor.CustomField2);
                else visibleFields.Remove(ReferencePropertyDescriptor.CustomField2);
                Program.Settings.ReferenceTabFields.SetFieldProperties(visibleFields, autoShowFieldsWithValuesCheckBox.Checked);
                return;
            }

            if (sender == customField3CheckBox)
            {
                if (customField3CheckBox.Checked) visibleFields.Add(ReferencePropertyDescriptor.CustomField3);
                else visibleFields.Remove(ReferencePropertyDescriptor.CustomField3);
                Program.Settings.ReferenceTabFields.SetFieldProperties(visibleFields, autoShowFieldsWithValuesCheckBox.Checked);
                return;
            }

            if (sender == customField4CheckBox)
            {
                if (customField4CheckBox.Checked) visibleFields.Add(ReferencePropertyDescriptor.CustomField4);
                else visibleFields.Remove(ReferencePropertyDescriptor.CustomField4);
                Program.Settings.ReferenceTabFields.SetFieldProperties(visibleFields, autoShowFieldsWithValuesCheckBox.Checked);
                return;
            }

            if (sender == customField5CheckBox)
            {
                if (customField5CheckBox.Checked) visibleFields.Add(ReferencePropertyDescriptor.CustomField5);
                else visibleFields.Remove(ReferencePropertyDescriptor.CustomField5);
                Program.Settings.ReferenceTabFields.SetFieldProperties(visibleFields, autoShowFieldsWithValuesCheckBox.Checked);
                return;
            }

            if (sender == customField6CheckBox)
            {
                if (customField6CheckBox.Checked) visibleFields.Add(ReferencePropertyDescriptor.CustomField6);
                else visibleFields.Remove(ReferencePropertyDescriptor.CustomField6);
                Program.Settings.ReferenceTabFields.SetFieldProperties(visibleFields, autoShowFieldsWithValuesCheckBox.Checked);
                return;
            }

            if (sender == customField7CheckBox)
            {
                if (customField7CheckBox.Checked) visibleFields.Add(ReferencePropertyDescriptor.CustomField7);
                else visibleFields.Remove(ReferencePropertyDescriptor.CustomField7);
                Program.Settings.ReferenceTabFields.SetFieldProperties(visibleFields, autoShowFieldsWithValuesCheckBox.Checked);
                return;
            }

            if (sender == customField8CheckBox)
            {
                if (customField8CheckBox.Checked) visibleFields.Add(ReferencePropertyDescriptor.CustomField8);
                else visibleFields.Remove(ReferencePropertyDescriptor.CustomField8);
                Program.Settings.ReferenceTabFields.SetFieldProperties(visibleFields, autoShowFieldsWithValuesCheckBox.Checked);
                return;
            }

            if (sender == customField9CheckBox)
            {
                if (customField9CheckBox.Checked) visibleFields.Add(ReferencePropertyDescriptor.CustomField9);
                else visibleFields.Remove(ReferencePropertyDescriptor.CustomField9);
                Program.Settings.ReferenceTabFields.SetFieldProperties(visibleFields, autoShowFieldsWithValuesCheckBox.Checked);
                return;
            }

            // Toggling auto-show writes the field list back unchanged and only updates the flag.
            if (sender == autoShowFieldsWithValuesCheckBox)
            {
                Program.Settings.ReferenceTabFields.SetFieldProperties(visibleFields, autoShowFieldsWithValuesCheckBox.Checked);
                return;
            }
        }

        /// <summary>
        /// Hands this form's reference over to the primary main window. It sets, in this order, the
        /// active reference, the reference-editor workspace and the preview tab in the right pane,
        /// and then asks the preview to show the affiliation of this reference.
        /// </summary>
        private void affiliationLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ProjectShell.PrimaryMainForm.ActiveReference = Reference;
            ProjectShell.PrimaryMainForm.ActiveWorkspace = MainFormWorkspace.ReferenceEditor;
            ProjectShell.PrimaryMainForm.ActiveRightPaneTab = RightPaneTab.Preview;
            ProjectShell.PrimaryMainForm.PreviewControl.ShowReferenceAffiliationPreview(Reference);
        }

        /// <summary>
        /// Fills a custom-field editor's drop-down list just before it opens. The editor is mapped
        /// to its property and to an index from 0 to 8 in `_customFieldEditorNeedsRefresh`. A list
        /// is rebuilt only while that index's flag is set, and the flag is cleared at the end.
        /// </summary>
        private void customFieldEditor_BeforeDropDown(object sender, EventArgs e)
        {
            var editor = sender as TextEditor;
            // A sender that is not a `TextEditor`, or is none of the nine custom-field editors,
            // leaves every list and flag unchanged.
            if (editor == null) return;

            // The text is read before the list is built, so the prefix filter below uses what the
            // user has typed so far.
            var value = editor.Text;

            ReferencePropertyDescriptor property;
            var needsRefreshArrayIndex = -1;

            if (editor == customField1Editor)
            {
                property = ReferencePropertyDescriptor.CustomField1;
                needsRefreshArrayIndex = 0;
            }
            else if (editor == customField2Editor)
            {
                property = ReferencePropertyDescriptor.CustomField2;
                needsRefreshArrayIndex = 1;
            }
            else if (editor == customField3Editor)
            {
                property = ReferencePropertyDescriptor.CustomField3;
                needsRefreshArrayIndex = 2;
            }
            else if (editor == customField4Editor)
            {
                property = ReferencePropertyDescriptor.CustomField4;
                needsRefreshArrayIndex = 3;
            }
            else if (editor == customField5Editor)
            {
                property = ReferencePropertyDescriptor.CustomField5;
                needsRefreshArrayIndex = 4;
            }
            else if (editor == customField6Editor)
            {
                property = ReferencePropertyDescriptor.CustomField6;
                needsRefreshArrayIndex = 5;
            }
            else if (editor == customField7Editor)
            {
                property = ReferencePropertyDescriptor.CustomField7;
                needsRefreshArrayIndex = 6;
            }
            else if (editor == customField8Editor)
            {
                property = ReferencePropertyDescriptor.CustomField8;
                needsRefreshArrayIndex = 7;
            }
            else if (editor == customField9Editor)
            {
                property = ReferencePropertyDescriptor.CustomField9;
                needsRefreshArrayIndex = 8;
            }
            else
            {
                return;
            }

            // This stays empty when no refresh is pending, so neither assignment below runs and
            // the editor keeps whatever list it already had.
            var suggestions = new List<string>();
            if (_customFieldEditorNeedsRefresh[needsRefreshArrayIndex])
            {
                // Values are converted with `GetCompareValue` before `Distinct`, so duplicates are
                // judged on the converted strings, not on the raw field text.
                var references = (from reference
                                  in Project.References
                                  select StringUtility.GetCompareValue(property.GetValueAsString(reference))).Distinct();

                // Descending order applies only when Shift alone is held, because the comparison
                // is exact. Shift together with Ctrl sorts ascending.
                if (ModifierKeys == Keys.Shift) references = references.OrderByDescending(item => item);
                else references = references.OrderBy(item => item);

                suggestions = references.ToList();
            }

            // Above 1000 distinct values, only those starting with the current text are offered.
            // For example, with 1500 values and "ab" typed, the list holds just the values
            // beginning with "ab". The query is deferred and is evaluated each time the editor
            // enumerates it.
            if (suggestions.Count > 1000)
            {
                editor.ListItems = from item in suggestions where item.StartsWith(value) select item;
            }
            else if (_customFieldEditorNeedsRefresh[needsRefreshArrayIndex])
            {
                editor.ListItems = suggestions;
            }

            // Cleared after every drop-down, so the next opening reuses the list set here until
            // another part of the form sets the flag again.
            _customFieldEditorNeedsRefresh[needsRefreshArrayIndex] = false;
        }

        /// <summary>
        /// Maps the clicked label to its custom-field property and editor, settles the editor and
        /// then opens the custom-field dialog for that property. The label type is fully qualified
        /// because both `ZenlaNia.Controls` and `System.Windows.Forms` are imported and each has a
        /// type named `Label`.
        /// </summary>
        private void customFieldLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var textLabel = sender as ZenlaNia.Controls.Label;
            if (textLabel == null) return;

            ReferencePropertyDescriptor property;
            TextEditor textEditor;

            if (textLabel == customField1Label)
            {
                property = ReferencePropertyDescriptor.CustomField1;
                textEditor = customField1Editor;
            }
            else if (textLabel == customField2Label)
            {
                property = ReferencePropertyDescriptor.CustomField2;
                textEditor = customField2Editor;
            }
            else if (textLabel == customField3Label)
            {
                property = ReferencePropertyDescriptor.CustomField3;
                textEditor = customField3Editor;
            }
            else if (textLabel == customField4Label)
            {
                property = ReferencePropertyDescriptor.CustomField4;
                textEditor = customField4Editor;
            }
            else if (textLabel == customField5Label)
            {
                property = ReferencePropertyDescriptor.CustomField5;
                textEditor = customField5Editor;
            }
            else if (textLabel == customField6Label)
            {
                property = ReferencePropertyDescriptor.CustomField6;
                textEditor = customField6Editor;
            }
            else if (textLabel == customField7Label)
            {
                property = ReferencePropertyDescriptor.CustomField7;
                textEditor = customField7Editor;
            }
            else if (textLabel == customField8Label)
            {
                property = ReferencePropertyDescriptor.CustomField8;
                textEditor = customField8Editor;
            }
            else if (textLabel == customField9Label)
            {
                property = ReferencePropertyDescriptor.CustomField9;
                textEditor = customField9Editor;
            }
            else return;

            // A focused editor is told to validate so that pending text is handled before the
            // dialog opens. Otherwise focus moves to the editor.
            if (textEditor.Focused) textEditor.Validate();
            else textEditor.Focus();

            ProjectShell.ShowCustomFieldDialog(this, property);
        }

        /// <summary>
        /// Opens the created-by and modified-by form for this reference, owned by this form.
        /// </summary>
        private void createdByModifedByLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ProjectShell.ShowCreatedByModifedByForm(this, Reference);
        }

        /// <summary>
        /// Asks `ReferenceUtility.CompleteTitleData` to complete the reference's data by way of its
        /// PMC identifier, with this form as the owner window.
        /// </summary>
        private void pmcIdLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ReferenceUtility.CompleteTitleData(Reference, this, ReferenceIdentifierType.PmcId);
        }

        /// <summary>
        /// Same as the PMC link, but the completion uses the arXiv identifier type.
        /// </summary>
        private void arxivIdLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ReferenceUtility.CompleteTitleData(Reference, this, ReferenceIdentifierType.Arxiv);
        }

        /// <summary>
        /// Validating handler for editors listed in `_lostFields`. It writes the editor's text back
        /// through the matching validation routine for the field's property. `e.Cancel` is never
        /// set here, so focus is never held in the editor.
        /// </summary>
        private void lostFieldTextEditor_Validating(object sender, CancelEventArgs e)
        {
            // A direct cast: a sender that is not a `TextEditor` throws an `InvalidCastException`
            // instead of being ignored.
            var textEditor = (TextEditor)sender;
            // The first entry bound to this editor is used. An editor with no entry leaves the
            // reference unchanged.
            var lostField = _lostFields.Find(item => item.TextEditor == textEditor);
            if (lostField == null) return;

            switch (lostField.Property.PropertyId)
            {
                // The five person-list properties share one validation routine, which receives
                // this form as well as the reference.
                case ReferencePropertyId.Authors:
                case ReferencePropertyId.Editors:
                case ReferencePropertyId.Producers:
                case ReferencePropertyId.Reporters:
                case ReferencePropertyId.Organizers:
                    lostField.ValidatePersonsEditor(this, Reference);
                    return;
                // Periodical, parent reference, publishers and series each have their own routine
                // because their values refer to other project objects rather than plain text.
                case ReferencePropertyId.PartOfPeriodical:
                    lostField.ValidatePeriodical(Reference);
                    return;
                case ReferencePropertyId.PartOfReference:
                    lostField.ValidateParentReference(Reference);
                    return;
                case ReferencePropertyId.Publishers:
                    lostField.ValidatePublishersEditor(Reference);
                    return;
                case ReferencePropertyId.Series:
                    lostField.ValidateSeriesTitle(Reference);
                    return;
                // Any other property receives the editor's raw text through `SetValue`, with no
                // trimming or parsing here.
                default:
                    lostField.Property.SetValue(Reference, textEditor.Text);
                    return;
            }
        }

        #endregion
    }
}
