/*
 * Handles the form's events, using state shared with the main form file: the dirty flag and the
 * original and working copies of the series title. Each editor's Validating handler copies its
 * text into the working copy only when it differs. The working copy's PropertyChanged handler then
 * marks the form dirty, sets Protected and writes the new value back into the matching editor and
 * the grid's first row. The editors handler parses free text into persons and can ask the user
 * about duplicate full names. Removing the original from the project closes the form without a
 * save prompt, and double-clicking a person or reference row opens that item.
 */
using ZenlaNia.Collections;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;

namespace ZenlaNia.Citavi.Shell
{
    public partial class SeriesTitleForm
    {
      
        private void cancelledButton_Click(object sender, EventArgs e)
        {
            // Clearing the dirty flag before Close means OnClosing finds nothing unsaved and shows
            // no save prompt, so Cancel always discards the edits.
            _dirty = false;
            Close();
        }

     
        private void createdModifedInfoMenuButton_Click(object sender, EventArgs e)
        {
            // The created/modified information is shown for the original entity, not the working
            // copy, because only the original belongs to the project.
            ProjectShell.ShowCreatedByModifedByForm(this, OriginalSeriesTitle);
        }

        private void editorsEditor_Enter(object sender, EventArgs e)
        {
            // The person list for the drop-down is loaded lazily on the first entry into the
            // editors box. RefreshEditorsEditor clears the flag, so later entries skip the reload.
            if (_refreshEditorsEditorPending)
                RefreshEditorsEditor();
        }

        private void editorsLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ShowEditorsEditor();
        }

        private void mainGrid_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            // The row's band key decides the action. "Editors" rows open the person, "References"
            // rows make the reference active in the main window, and rows of any other band, such
            // as the series title row, do nothing.
            if (e.Row.Band.Key.Equals("Editors", StringComparison.Ordinal))
            {
                try
                {
                    // The finally block restores the default cursor on every path, including the
                    // early return when no item comes back and any exception from the called form.
                    this.Cursor = Cursors.WaitCursor;

                    var person = UltraGridUtility.GetSourceItem<Person, SeriesTitleListEditorDisplayItem>(e.Row);

                    if (person == null)
                        return;

                    ProjectShell.ShowPersonForm(person);
                }
                finally
                {
                    this.Cursor = Cursors.Default;
                }

            }
            else if (e.Row.Band.Key.Equals("References", StringComparison.Ordinal))
            {
                try
                {
                    this.Cursor = Cursors.WaitCursor;

                    var reference = UltraGridUtility.GetSourceItem<Reference, KeyedEntityListReferenceDisplayItem>(e.Row);

                    if (reference == null)
                        return;

                    // The reference becomes the main window's active reference before that window
                    // is brought to the front, so it shows that reference when activated.
                    ProjectShell.PrimaryMainForm.ActiveReference = reference;
                    Program.ActivateForm(ProjectShell.PrimaryMainForm);
                }
                finally
                {
                    this.Cursor = Cursors.Default;
                }
            }
        }

      
        private void okButton_Click(object sender, EventArgs e)
        {
            // The form stays open when Save returns false, for example when both required fields
            // are blank or a key clash with another series title was not resolved.
            if (Save())
                Close();
        }

      
        /// <summary>
        /// Subscribed in OnLoad and unsubscribed in Dispose.
        /// </summary>
        private void ProjectSeriesTitles_CollectionChanged(object sender, CollectionChangedEventArgs<SeriesTitle> e)
        {
            bool close = false;

            switch (e.ChangeType)
            {
                
                case CollectionChangeType.Remove:
                    // Only a Remove change whose records contain this form's original, compared by
                    // reference, closes the form. Adds, other kinds of change and removals of
                    // other series titles are ignored.
                    if (e.HasRecords && e.Records.Any(record => record.Item == _originalSeriesTitle))
                    {
                        close = true;
                    }
                    break;
                default:
                    break;
            }

            if (close)
            {
                // The dirty flag is cleared so that closing does not offer to save an entity that
                // has just left the project.
                _dirty = false;
                Close();
            }
        }

       
        private void editorsEditor_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Check if any text was changed.
            var newText = editorsEditor.Text.Trim(new[] { ' ', ';' });
            // Trimming spaces and semicolons from both ends keeps trailing separators from
            // counting as a change. For example, "Berg, Anna; " becomes "Berg, Anna" and is
            // compared with the collection's rendered text.
            var keyedEntityCollection = _workingSeriesTitle.Editors;
            if (newText != keyedEntityCollection.ToString())
            {
                // The persons are listed before the collection changes, so Cleanup receives the
                // persons that were editors before the edit.
                var originalPersons = keyedEntityCollection.ToList();
                // Blank text removes every editor.
                if (newText.Length == 0)
                {
                    keyedEntityCollection.Clear();
                    Project.Persons.Cleanup(originalPersons);
                }
                else
                {
                    // A single comma anywhere switches the parsing mode for every entry. "Anna
                    // Berg; Carl Dahl" keeps each semicolon-separated entry as a full name, while
                    // "Berg, Anna; Dahl, Carl" reads the entries as last name, then first name.
                    var parserSettings = newText.IndexOf(',') == -1 ? PersonTextParserSettings.Semicolon_KeepAsFullName : PersonTextParserSettings.Semicolon_LastNameFirstnameWithComma;
                    var personsList = PersonTextParser.ParseJoinedPersonNames(newText, parserSettings, _workingSeriesTitle.Project);

                    // If the parsed list renders the same as the current one, the collection is
                    // left untouched and no change notification is raised.
                    if (personsList.ToString() != keyedEntityCollection.ToString())
                    {
                        // Check for full name duplicates
                        var duplicates = personsList.GetFullNameDuplicates();
                        if (duplicates.Any())
                        {
                            string message;
                            if (duplicates.Count == 1)
                                message = string.Format(Strings.AcceptListDuplicates1, duplicates[0].ToString());
                            else
                            {
                                var sb = new System.Text.StringBuilder();
                                // With three duplicates A, B and C, the loop builds `, "A", "B"`.
                                // Substring(2) then strips the leading comma and space, and C is
                                // passed as the separate last argument.
                                for (int i = 0; i < duplicates.Count - 1; i++)
                                {
                                    sb.Append(", \"" + duplicates[i] + "\"");
                                }

                                message = string.Format(Strings.AcceptListDuplicates2, sb.ToString().Substring(2), duplicates[duplicates.Count - 1].ToString());
                            }

                            // Answering Yes keeps the duplicate persons as parsed.
                            if (MessageBox.Show(this, message, ProductName, MessageBoxButtons.YesNo) == DialogResult.No)
                            {
                                // Answering No keeps only the first person of each full name,
                                // ignoring case in the current culture.
                                personsList = personsList.Distinct(p => p.ToString(), StringComparer.CurrentCultureIgnoreCase).ToList();
                            }
                        }

                        // ReplaceBy raises the Editors change that reaches
                        // workingSeriesTitle_PropertyChanged and marks the form dirty.
                        keyedEntityCollection.ReplaceBy(personsList);
                        Project.Persons.Cleanup(originalPersons);
                    }
                }
            }

            // Writing the collection's rendered text back shows the normalized form after
            // trimming, parsing or removing duplicates. The comparison avoids resetting text that
            // already matches.
            if (!e.Cancel)
            {
                var newEditorsText = _workingSeriesTitle.Editors.ToString();
                if (editorsEditor.Text != newEditorsText)
                    editorsEditor.Text = newEditorsText;
            }
        }
    

       
        private void nameEditor_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Assigning only on a real difference means that leaving an unchanged field does not
            // run the setter and its change notification, which would mark the form dirty.
            if (_workingSeriesTitle.Name != nameEditor.Text)
                _workingSeriesTitle.Name = nameEditor.Text;
        }

        
        private void notesEditor_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (_workingSeriesTitle.Notes != notesEditor.Text)
                _workingSeriesTitle.Notes = notesEditor.Text;
        }

     

        /// <summary>
        /// Follows the same compare-then-assign pattern as the other text editors. Only a real
        /// difference reaches the working copy.
        /// </summary>
        private void standardAbbreviationEditor_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (_workingSeriesTitle.StandardAbbreviation != standardAbbreviationEditor.Text)
                _workingSeriesTitle.StandardAbbreviation = standardAbbreviationEditor.Text;
        }

        private void userAbbreviation1Editor_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (_workingSeriesTitle.UserAbbreviation1 != userAbbreviation1Editor.Text)
                _workingSeriesTitle.UserAbbreviation1 = userAbbreviation1Editor.Text;
        }

        private void userAbbreviation2Editor_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (_workingSeriesTitle.UserAbbreviation2 != userAbbreviation2Editor.Text)
                _workingSeriesTitle.UserAbbreviation2 = userAbbreviation2Editor.Text;
        }

        
        /// <summary>
        /// Mirrors each change of the working copy into the form, whether it came from an editor,
        /// the persons dialog or a reset.
        /// </summary>
        private void workingSeriesTitle_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!(sender is SeriesTitle seriesTitle))
                return;

            var args = e as CitaviPropertyChangedEventArgs;
            var propertyDescriptor = args?.PropertyDescriptor as SeriesTitlePropertyDescriptor;

            // Changes to Protected are ignored. The assignment to Protected below comes back
            // through this handler and must not be treated as a user edit.
            if (propertyDescriptor == SeriesTitlePropertyDescriptor.Protected)
                return;

            _dirty = true;
            _workingSeriesTitle.Protected = true;

            // A reset change reloads every editor and the grid through Reset, instead of updating
            // a single field.
            if (args?.IsReset == true)
            {
                Reset();
            }
            else if (propertyDescriptor == SeriesTitlePropertyDescriptor.Editors)
            {
                editorsEditor.Text = _workingSeriesTitle.Editors.ToString();
            }
            else if (propertyDescriptor == SeriesTitlePropertyDescriptor.Name)
            {
                nameEditor.Text = _workingSeriesTitle.Name;
                // The grid's first row shows the working copy's full name. It is refreshed only
                // when the name or the standard abbreviation changes.
                mainGrid.Rows[0].Cells["WorkingSeriesTitle"].Value = _workingSeriesTitle.FullName;
            }
            else if (propertyDescriptor == SeriesTitlePropertyDescriptor.Notes)
            {
                notesEditor.Text = _workingSeriesTitle.Notes;
            }
            else if (propertyDescriptor == SeriesTitlePropertyDescriptor.StandardAbbreviation)
            {
                standardAbbreviationEditor.Text = _workingSeriesTitle.StandardAbbreviation;
                mainGrid.Rows[0].Cells["WorkingSeriesTitle"].Value = _workingSeriesTitle.FullName;
            }
            else if (propertyDescriptor == SeriesTitlePropertyDescriptor.UserAbbreviation1)
            {
                userAbbreviation1Editor.Text = _workingSeriesTitle.UserAbbreviation1;
            }
            else if (propertyDescriptor == SeriesTitlePropertyDescriptor.UserAbbreviation2)
            {
                userAbbreviation2Editor.Text = _workingSeriesTitle.UserAbbreviation2;
            }

            // The form text is localized again after every handled change.
            LocalizeFormText();
        }
    }
}
