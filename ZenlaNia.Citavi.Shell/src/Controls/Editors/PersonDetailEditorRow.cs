/*
 * Shows one person's last name, first name, middle name, prefix and suffix in five text editors
 * and keeps them in step with a Person object in both directions. Edits flow from an editor's
 * Validating handler into the matching Person property, while changes on the Person come back
 * through its LegacyPropertyChanged event and refresh the affected editor. The row owns the Person
 * it observes: the subscription is made in OnLoad and removed in Dispose. The Person setter copies
 * values into that same object rather than replacing it, so the subscription stays attached.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Collections;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell.Controls.Editors
{
	[ToolboxItem(false)]
	partial class PersonDetailEditorRow
	{
        /// <summary>
        /// Created by the constructor that takes a PersonDetailEditor, using that editor's Project;
        /// the parameterless constructor leaves it unset.
        /// </summary>
        private Person _person;

        protected override void OnLoad(EventArgs e) {
            ObservePerson();
            base.OnLoad(e);
        }

        public PersonDetailEditorRow()
		{
			InitializeComponent();
		}

        public PersonDetailEditorRow(PersonDetailEditor detailEditor) : this()
        {
            _person = new Person(detailEditor.Project);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Person Person
        {
            get { return _person; }
            // Copies the five name parts from value onto the existing _person instead of swapping
            // the reference, so the handler hooked in OnLoad keeps observing the same object; the
            // editors are then filled from _person.
            set
            {
                _person.LastName = value.LastName;
                _person.FirstName = value.FirstName;
                _person.MiddleName = value.MiddleName;
                _person.Prefix = value.Prefix;
                _person.Suffix = value.Suffix;

                lastNameEditor.Text = _person.LastName;
                firstNameEditor.Text = _person.FirstName;
                middleNameEditor.Text = _person.MiddleName;
                prefixEditor.Text = _person.Prefix;
                suffixEditor.Text = _person.Suffix;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Unsubscribes only when disposing managed state and a Person exists, so the Person no
            // longer references this row through the handler.
            if (disposing && _person != null)
            {
                ObservePerson(false);
            }
            base.Dispose(disposing);
        }

        private void ObservePerson(bool start = true)
        {
            if (start)
            {
                _person.LegacyPropertyChanged += person_PropertyChanged;
                return;
            }
            _person.LegacyPropertyChanged -= person_PropertyChanged;
        }

        void person_PropertyChanged(object sender, Collections.PropertyChangedEventArgs<Person> e)
        {
            // A reset refreshes all five editors; otherwise only the editor whose descriptor
            // matches e.Property is updated, and a null or unmatched property changes nothing.
            if (e.IsReset)
            {
                lastNameEditor.Text = _person.LastName;
                firstNameEditor.Text = _person.FirstName;
                middleNameEditor.Text = _person.MiddleName;
                prefixEditor.Text = _person.Prefix;
                suffixEditor.Text = _person.Suffix;
            }
            else if (e.Property != null)
            {
                if (e.Property == PersonPropertyDescriptor.LastName)
                {
                    lastNameEditor.Text = _person.LastName;
                }
                else if (e.Property == PersonPropertyDescriptor.FirstName)
                {
                    firstNameEditor.Text = _person.FirstName;
                }
                else if (e.Property == PersonPropertyDescriptor.MiddleName)
                {
                    middleNameEditor.Text = _person.MiddleName;
                }
                else if (e.Property == PersonPropertyDescriptor.Prefix)
                {
                    prefixEditor.Text = _person.Prefix;
                }
                else if (e.Property == PersonPropertyDescriptor.Suffix)
                {
                    suffixEditor.Text = _person.Suffix;
                }
            }
        }

        #region Person Editors

        private void firstNameEditor_Validating(object sender, CancelEventArgs e)
        {
            // Writes back only when the text differs under a current-culture comparison, so
            // leaving an unchanged editor does not assign the Person property; e.Cancel is never
            // set, and the other four handlers follow the same pattern.
            if (StringComparer.CurrentCulture.Compare(_person.FirstName, firstNameEditor.Text) != 0)
            {
                _person.FirstName = firstNameEditor.Text;
            }
        }

        private void lastNameEditor_Validating(object sender, CancelEventArgs e)
        {
            if (StringComparer.CurrentCulture.Compare(_person.LastName, lastNameEditor.Text) != 0)
            {
                _person.LastName = lastNameEditor.Text;
            }
        }

        private void middleNameEditor_Validating(object sender, CancelEventArgs e)
        {
            if (StringComparer.CurrentCulture.Compare(_person.MiddleName, middleNameEditor.Text) != 0)
            {
                _person.MiddleName = middleNameEditor.Text;
            }
        }

        private void prefixEditor_Validating(object sender, CancelEventArgs e)
        {
            if (StringComparer.CurrentCulture.Compare(_person.Prefix, prefixEditor.Text) != 0)
            {
                _person.Prefix = prefixEditor.Text;
            }
        }

        private void suffixEditor_Validating(object sender, CancelEventArgs e)
        {
            if (StringComparer.CurrentCulture.Compare(_person.Suffix, suffixEditor.Text) != 0)
            {
                _person.Suffix = suffixEditor.Text;
            }
        }
        #endregion
	}
}
