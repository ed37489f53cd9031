/*
 * Edits how one person is written into the key, in a two-column table built in code. The first row
 * holds the two radio buttons for the name order, and four captioned editors follow below. The
 * constructor copies the element's values into the editors. CloseWith writes them back only for OK
 * and then closes, so Cancel or Escape leaves the element unchanged. The buttons and the Return
 * and Escape keys all go through CloseWith.
 */
using System;
using System.Windows.Forms;
using ZenlaNia.Citavi.BibTeXCitationKey;
using ZenlaNia.Controls;
using Button = ZenlaNia.Controls.Button;
using RadioButton = System.Windows.Forms.RadioButton;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// Drop-down of a name-group format editor of the citation key configuration: how one person
	/// (name group) is written into the key — order of the names, how many characters of first
	/// and last name (0 = all) and the texts between the names and between persons. It edits the
	/// element it is given (callers pass a clone) and closes with OK or Cancel.
	/// </summary>
	internal class KeyItemPersonDropDownForm : DropDownForm
	{
		/// <summary>
		/// Both radio buttons sit in the same table, so checking one unchecks the other.
		/// </summary>
		readonly RadioButton _firstNameLastNameRadioButton;
		readonly RadioButton _lastNameFirstNameRadioButton;
		/// <summary>
		/// The range 0 to 99 matches the clamping applied when the editors are filled.
		/// </summary>
		readonly NumericUpDown _firstNameCharCountEditor;
		readonly NumericUpDown _lastNameCharCountEditor;
		readonly System.Windows.Forms.TextBox _textBetweenNamesEditor;
		readonly System.Windows.Forms.TextBox _textBetweenPersonsEditor;

		public KeyItemPersonDropDownForm(PersonElement personElement) : base(null)
		{
			// With null a new element is edited, so the form always has one and PersonElement is
			// never null.
			PersonElement = personElement ?? new PersonElement();

			// Column 0 sizes to the captions, and column 1 takes the remaining width, which the
			// Fill-docked text boxes use.
			var table = new TableLayoutPanel { ColumnCount = 2, Dock = DockStyle.Fill, Padding = new Padding(8), AutoSize = true };
			table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));

			_firstNameLastNameRadioButton = new RadioButton { AutoSize = true, Text = "First name Last name" };
			_lastNameFirstNameRadioButton = new RadioButton { AutoSize = true, Text = "Last name First name" };
			_firstNameCharCountEditor = new NumericUpDown { Minimum = 0, Maximum = 99, Width = 60 };
			_lastNameCharCountEditor = new NumericUpDown { Minimum = 0, Maximum = 99, Width = 60 };
			_textBetweenNamesEditor = new System.Windows.Forms.TextBox { Dock = DockStyle.Fill };
			_textBetweenPersonsEditor = new System.Windows.Forms.TextBox { Dock = DockStyle.Fill };

			table.Controls.Add(_firstNameLastNameRadioButton, 0, 0);
			// The radio buttons share row 0, one per column, so the captioned rows start at row 1.
			table.Controls.Add(_lastNameFirstNameRadioButton, 1, 0);
			AddRow(table, 1, "Characters of first name (0 = all)", _firstNameCharCountEditor);
			AddRow(table, 2, "Characters of last name (0 = all)", _lastNameCharCountEditor);
			AddRow(table, 3, "Text between first and last name", _textBetweenNamesEditor);
			AddRow(table, 4, "Text between persons", _textBetweenPersonsEditor);

			var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Name = "okButton" };
			var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Name = "cancelButton" };
			// Clicks go through CloseWith so that OK copies the editors into the element before
			// the form closes.
			okButton.Click += (sender, e) => CloseWith(DialogResult.OK);
			cancelButton.Click += (sender, e) => CloseWith(DialogResult.Cancel);
			var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Padding = new Padding(4) };
			// In right-to-left flow the first control added ends up rightmost, so Cancel sits
			// right and OK sits to its left.
			buttons.Controls.Add(cancelButton);
			buttons.Controls.Add(okButton);

			SuspendLayout();
			ClientSize = new System.Drawing.Size(Control2.ScaleX(420), Control2.ScaleY(190));
			Controls.Add(table);
			Controls.Add(buttons);
			ResumeLayout(false);

			// If the stored type is neither of the two, no button is checked, and OK then stores
			// FirstNameLastName.
			_firstNameLastNameRadioButton.Checked = PersonElement.PersonNameFormatType == PersonNameFormatType.FirstNameLastName;
			_lastNameFirstNameRadioButton.Checked = PersonElement.PersonNameFormatType == PersonNameFormatType.LastNameFirstName;
			// A NumericUpDown rejects values outside its range, so stored values are clamped
			// first. For example, 150 shows as 99 and -1 shows as 0, and OK writes those clamped
			// values back.
			_firstNameCharCountEditor.Value = Math.Max(0, Math.Min(99, PersonElement.FirstNameCharCount));
			_lastNameCharCountEditor.Value = Math.Max(0, Math.Min(99, PersonElement.LastNameCharCount));
			// A null text shows as empty, and OK then stores an empty string.
			_textBetweenNamesEditor.Text = PersonElement.TextBetweenFirstNameLastName ?? string.Empty;
			_textBetweenPersonsEditor.Text = PersonElement.TextBetweenPersons ?? string.Empty;
		}

		/// <summary>The edited element; filled from the editors when the form closes with OK.</summary>
		public PersonElement PersonElement { get; }

		static void AddRow(TableLayoutPanel table, int row, string caption, Control editor)
		{
			table.Controls.Add(new System.Windows.Forms.Label { AutoSize = true, Text = caption, Anchor = AnchorStyles.Left }, 0, row);
			table.Controls.Add(editor, 1, row);
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			// A key that a child control already handled is left alone. Otherwise Escape cancels
			// and Return accepts.
			if (!e.Handled)
			{
				if (e.KeyCode == Keys.Escape) { e.Handled = true; CloseWith(DialogResult.Cancel); }
				else if (e.KeyCode == Keys.Return) { e.Handled = true; CloseWith(DialogResult.OK); }
			}
			base.OnKeyUp(e);
		}

		void CloseWith(DialogResult dialogResult)
		{
			if (dialogResult == DialogResult.OK)
			{
				// Only the last-name button is checked here, so any other state is stored as
				// FirstNameLastName.
				PersonElement.PersonNameFormatType = _lastNameFirstNameRadioButton.Checked ? PersonNameFormatType.LastNameFirstName : PersonNameFormatType.FirstNameLastName;
				PersonElement.FirstNameCharCount = (int)_firstNameCharCountEditor.Value;
				PersonElement.LastNameCharCount = (int)_lastNameCharCountEditor.Value;
				PersonElement.TextBetweenFirstNameLastName = _textBetweenNamesEditor.Text;
				PersonElement.TextBetweenPersons = _textBetweenPersonsEditor.Text;
			}
			// DialogResult is set before Close so the caller can read it after the form has
			// closed.
			DialogResult = dialogResult;
			Close();
		}
	}
}
