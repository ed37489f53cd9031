/*
 * Edits a list of people as stacked PersonDetailEditorRow controls under five column captions.
 * Setting Persons builds the rows. Each row is placed one pixel above the previous row's bottom
 * and takes its tab order from its index, and its Person is added to the control's own collection,
 * which is created in OnLoad. Once rows exist, a handler on that collection appends another empty
 * row whenever a person is added at its end. The handler is detached while it adds that row, and
 * again on dispose.
 */
using System;
using System.Collections.Generic;
using ZenlaNia.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell.Controls.Editors
{
    public class PersonDetailEditor : CitaviUserControl
	{
		#region Constructors

		public PersonDetailEditor()
		{
			InitializeComponent();
		}

		#endregion

		#region Events

        protected override void OnLoad(System.EventArgs e)
        {
            this._persons = new NotificationCollection<Person>(false, false, true, false);

            base.OnLoad(e);
        }

		#endregion

		#region Fields
		/// <summary>
		/// Created in OnLoad rather than here. It collects the Person of every row and is what the
		/// Persons getter returns, so Persons must not be set before the control has loaded.
		/// </summary>
		private NotificationCollection<Person> _persons;
		private ZenlaNia.Controls.Label lastNameLabel;
		private ZenlaNia.Controls.Label firstNameLabel;
		private ZenlaNia.Controls.Label middleNameLabel;
		private ZenlaNia.Controls.Label prefixLabel;
		private ZenlaNia.Controls.Label suffixLabel;
		private System.Windows.Forms.Panel innerPanel;
		private List<PersonDetailEditorRow> _rows = new List<PersonDetailEditorRow>();
		#endregion

		#region Properties


		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public NotificationCollection<Person> Persons
		{
			get { return _persons; }
			set
			{
				// A null value gives seven empty rows and starts no observing of the collection.
				if (value == null)
				{
					for (int i = 0; i < 7; i++)
						AddRow(null);
				}
				else
				{
					// Add one empty Row to allow creation of new Persons
					// but show at least 7 empty persons
					int rowCount = value.Count < 6 ? 7 : value.Count + 1;

					// Limit editor to a maximum of 200 persons with a full
					// data load. Further items can be appended by manually
					// adding names to the list.
					if (rowCount > 200)
						rowCount = 200;

					// Examples: 3 persons give 7 rows (3 filled, 4 empty); 6 give 7; 10 give 11.
					// 250 are cut to 200 filled rows with no empty one, and persons past the 200th
					// get no row. Rows are appended after any already present.
					for (int i = 0; i < rowCount; i++)
					{
						if (i < value.Count)
							AddRow(value[i]);
						else AddRow(null);
					}
					ObservePersons(true);
				}
			}
		}
		#endregion

		#region Methods

		private void AddRow(Person person)
		{
			PersonDetailEditorRow row = new PersonDetailEditorRow(this);

			// Rows overlap by one pixel, because each starts at the previous row's Bottom minus
			// one.
			if (_rows.Count == 0)
				row.Location = new Point(0, 0);
			else
				row.Location = new Point(0, _rows[_rows.Count - 1].Bottom - 1);

			row.TabIndex = _rows.Count;

			if (person != null)
				row.Person = person;

			row.Enter += row_Enter;

			_rows.Add(row);
			// When no person was passed, this adds whatever Person the new row holds by itself.
			this._persons.Add(row.Person);

			innerPanel.Controls.Add(row);

			// Growing the panel to the last row's bottom lets the AutoScroll control scroll
			// through all rows.
			innerPanel.Height = this._rows[this._rows.Count - 1].Bottom;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this._persons != null)
					this.ObservePersons(false);
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Localizes only the five column captions; the rows are not passed in.
		/// </summary>
		public void Localize()
		{
			LocalizationSupport.LocalizeControls(this, this.lastNameLabel, this.firstNameLabel, this.middleNameLabel, this.prefixLabel, this.suffixLabel);
		}

		#endregion

		#region Observe Persons
		private void ObservePersons(bool start)
		{
			if (start)
				this._persons.CollectionChanged += persons_CollectionChanged;
			else
				this._persons.CollectionChanged -= persons_CollectionChanged;
		}

		#region persons_CollectionChanged
		private void persons_CollectionChanged(object sender, CollectionChangedEventArgs<Person> e)
		{
			switch (e.ChangeType)
			{
				case CollectionChangeType.AddedItem:
					if (e.HasRecords)
					{
						// Reacts only when an added item is the last entry of the collection,
						// meaning something was appended at its end.
						if (e.Records.Exists(record => record.Item == this._persons[this._persons.Count - 1]))
						{
							// AddRow itself adds to the collection, so the handler is detached
							// around it; otherwise that add would re-enter this handler and keep
							// adding rows.
							this.ObservePersons(false);
							this.AddRow(null);
							this.ObservePersons(true);
						}
					}
					break;
			}
		}
		#endregion
		#endregion

		#region Initializing
		private void InitializeComponent()
		{
			this.lastNameLabel = new ZenlaNia.Controls.Label();
			this.innerPanel = new System.Windows.Forms.Panel();
			this.firstNameLabel = new ZenlaNia.Controls.Label();
			this.middleNameLabel = new ZenlaNia.Controls.Label();
			this.prefixLabel = new ZenlaNia.Controls.Label();
			this.suffixLabel = new ZenlaNia.Controls.Label();
			this.SuspendLayout();
			// 
			// lastNameLabel
			// 
			this.lastNameLabel.Location = new Point(0, 0);
			this.lastNameLabel.Name = "lastNameLabel";
			this.lastNameLabel.Size = new Size(68, 15);
			this.lastNameLabel.TabIndex = 0;
			this.lastNameLabel.Text = "Nachname:";
			// 
			// innerPanel
			// 
			this.innerPanel.Location = new Point(0, 20);
			this.innerPanel.Name = "innerPanel";
			this.innerPanel.Size = new Size(527, 126);
			this.innerPanel.TabIndex = 5;
			// 
			// firstNameLabel
			// 
			this.firstNameLabel.Location = new Point(130, 0);
			this.firstNameLabel.Name = "firstNameLabel";
			this.firstNameLabel.Size = new Size(58, 15);
			this.firstNameLabel.TabIndex = 1;
			this.firstNameLabel.Text = "Vorname:";
			// 
			// middleNameLabel
			// 
			this.middleNameLabel.Location = new Point(260, 0);
			this.middleNameLabel.Name = "middleNameLabel";
			this.middleNameLabel.Size = new Size(86, 15);
			this.middleNameLabel.TabIndex = 2;
			this.middleNameLabel.Text = "Mittelname(n):";
			// 
			// prefixLabel
			// 
			this.prefixLabel.Location = new Point(380, 0);
			this.prefixLabel.Name = "prefixLabel";
			this.prefixLabel.Size = new Size(39, 15);
			this.prefixLabel.TabIndex = 3;
            this.prefixLabel.TabStop = true;
			this.prefixLabel.Text = "Präfix:";
			// 
			// suffixLabel
			// 
			this.suffixLabel.Location = new Point(450, 0);
			this.suffixLabel.Name = "suffixLabel";
			this.suffixLabel.Size = new Size(39, 15);
			this.suffixLabel.TabIndex = 4;
			this.suffixLabel.Text = "Suffix:";
			// 
			// PersonDetailEditor
			// 
			this.AutoScroll = true;
			this.Controls.Add(this.lastNameLabel);
			this.Controls.Add(this.innerPanel);
            this.Controls.Add(this.firstNameLabel);
			this.Controls.Add(this.suffixLabel);
			this.Controls.Add(this.middleNameLabel);
			this.Controls.Add(this.prefixLabel);
			this.Name = "PersonDetailEditor";
			this.Padding = new System.Windows.Forms.Padding(0, 20, 20, 0);
			this.Size = new Size(547, 146);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

        #region Row_Enter
        void row_Enter(object sender, EventArgs e)
        {
            // Raising the entered row in the z-order lets it draw over the one-pixel overlap with
            // its neighbours.
            var p = ((PersonDetailEditorRow)sender);
            p.BringToFront();
        }
        #endregion
    }
}
