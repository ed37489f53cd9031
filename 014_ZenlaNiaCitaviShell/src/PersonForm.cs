using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// Editor for one person or organization (an organization has only a last name). The fields edit a working copy; OK writes it back to
	/// the person, or adds it to the project when the person is new.
	/// </summary>
	public class PersonForm : ProjectShellForm, ICitaviEntityDataForm
	{
		bool _dirty;
		bool _isNew;
		Person _originalPerson;
		Person _workingPerson;

		// The text fields in display order, each with the property it edits.
		static readonly (PersonPropertyId Id, Func<Person, string> Get, Action<Person, string> Set)[] TextFields =
		{
			(PersonPropertyId.LastName, p => p.LastName, (p, v) => p.LastName = v),
			(PersonPropertyId.FirstName, p => p.FirstName, (p, v) => p.FirstName = v),
			(PersonPropertyId.MiddleName, p => p.MiddleName, (p, v) => p.MiddleName = v),
			(PersonPropertyId.Prefix, p => p.Prefix, (p, v) => p.Prefix = v),
			(PersonPropertyId.Suffix, p => p.Suffix, (p, v) => p.Suffix = v),
			(PersonPropertyId.Title, p => p.Title, (p, v) => p.Title = v),
			(PersonPropertyId.Abbreviation, p => p.Abbreviation, (p, v) => p.Abbreviation = v),
			(PersonPropertyId.Notes, p => p.Notes, (p, v) => p.Notes = v),
		};

		readonly Dictionary<PersonPropertyId, ZenlaNia.Controls.TextEditor> _editors = new Dictionary<PersonPropertyId, ZenlaNia.Controls.TextEditor>();
		readonly Dictionary<PersonPropertyId, ZenlaNia.Controls.Label> _labels = new Dictionary<PersonPropertyId, ZenlaNia.Controls.Label>();
		private ZenlaNia.Controls.Label sexLabel;
		private ComboBox sexComboBox;
		private ZenlaNia.Controls.Button okButton;
		private ZenlaNia.Controls.Button cancelledButton;

		#region Constructors

		public PersonForm(Person person, ProjectShell projectShell)
			: base(projectShell)
		{
			_originalPerson = person;
			InitializeComponent();
		}

		#endregion

		bool AllowEdit => Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

		bool RequiredFieldsEmpty => string.IsNullOrWhiteSpace(_editors[PersonPropertyId.LastName].Text);

		///<inheritdoc/>
		protected override AddOnHostingForm AddOnHostingForm => AddOnHostingForm.PersonForm;

		///<inheritdoc/>
		protected override void OnLoad(EventArgs e)
		{
			ClonePool.Reset();
			_workingPerson = _originalPerson.Clone(CitaviEntityCloneOptions.CreateWorkingCopy);
			base.OnLoad(e);
			_isNew = !Project.Persons.Contains(_originalPerson);
			Project.Persons.CollectionChanged += ProjectPersons_CollectionChanged;
			Reset();
		}

		///<inheritdoc/>
		protected override void OnClosing(CancelEventArgs e)
		{
			if (AllowEdit && _dirty && !RequiredFieldsEmpty && !FormBase.SystemShutdown)
			{
				switch (MessageBox.Show(this, Strings.SaveChanges, ProductName, MessageBoxButtons.YesNoCancel))
				{
					case DialogResult.Yes:
						if (!Save()) e.Cancel = true;
						break;
					case DialogResult.Cancel:
						e.Cancel = true;
						break;
				}
				if (e.Cancel && ProjectShell.Closing) ProjectShell.ClosingCancelled = true;
			}
			base.OnClosing(e);
		}

		///<inheritdoc/>
		protected override void Dispose(bool disposing)
		{
			if (disposing && Project?.Persons != null) Project.Persons.CollectionChanged -= ProjectPersons_CollectionChanged;
			base.Dispose(disposing);
		}

		/// <summary>The control that edits the property, or null when the form shows none for it.</summary>
		public Control GetControlForProperty(PersonPropertyDescriptor property)
		{
			if (property is null) return null;
			if (property.PropertyId == PersonPropertyId.Sex) return sexComboBox;
			return _editors.TryGetValue(property.PropertyId, out var editor) ? editor : null;
		}

		///<inheritdoc/>
		public override void Localize()
		{
			foreach (var field in TextFields) _labels[field.Id].Text = Entities.ResourceManager.GetString("Person_" + field.Id);
			sexLabel.Text = Entities.Person_Sex;
			okButton.Text = ControlTexts.okButton;
			cancelledButton.Text = AllowEdit ? ControlTexts.CancelButton : ControlTexts.CloseButton;
			base.Localize();
		}

		void Reset()
		{
			foreach (var field in TextFields)
			{
				_editors[field.Id].Text = field.Get(_workingPerson) ?? string.Empty;
				_editors[field.Id].ReadOnly = !AllowEdit;
			}
			sexComboBox.SelectedItem = _workingPerson.Sex;
			sexComboBox.Enabled = AllowEdit;
			okButton.Visible = AllowEdit;
			_dirty = false;
		}

		/// <summary>
		/// Writes the working copy back. A name that another person of the project already has is
		/// refused with a message, and the form stays open.
		/// </summary>
		public bool Save()
		{
			if (!_dirty || !AllowEdit) return true;
			if (RequiredFieldsEmpty) return false;

			var existingPerson = Project.Persons.FindKey(_workingPerson.Key);
			if (existingPerson != null && existingPerson != _originalPerson)
			{
				MessageBox.Show(this, string.Format(Strings.DuplicatePersonInfo, existingPerson.FullName), ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}

			if (_isNew)
			{
				ClonePool.Reset();
				_originalPerson = _workingPerson.Clone(CitaviEntityCloneOptions.CreateWorkingCopy);
				Project.Persons.Add(_originalPerson);
				_isNew = false;
			}
			else
			{
				_originalPerson.ReplaceContentByEditItem(_workingPerson, out _);
			}
			_dirty = false;
			return true;
		}

		protected override void UpdateGui()
		{
			okButton.Enabled = !RequiredFieldsEmpty;
			AcceptButton = ActiveControl == _editors[PersonPropertyId.Notes] ? null : okButton;
			base.UpdateGui();
		}

		void Editor_Validating(object sender, CancelEventArgs e)
		{
			var field = TextFields.First(item => _editors[item.Id] == sender);
			var text = ((Control)sender).Text;
			if (string.Equals(field.Get(_workingPerson) ?? string.Empty, text, StringComparison.Ordinal)) return;
			field.Set(_workingPerson, text);
			_dirty = true;
			LocalizeFormText();
		}

		void sexComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (_workingPerson == null || !(sexComboBox.SelectedItem is Sex sex) || _workingPerson.Sex == sex) return;
			_workingPerson.Sex = sex;
			_dirty = true;
		}

		void okButton_Click(object sender, EventArgs e)
		{
			ValidateChildren();
			if (Save()) Close();
		}

		void cancelledButton_Click(object sender, EventArgs e)
		{
			_dirty = false;
			Close();
		}

		// The form closes without asking when its person is removed from the project.
		void ProjectPersons_CollectionChanged(object sender, CollectionChangedEventArgs<Person> e)
		{
			if (e.ChangeType != CollectionChangeType.ItemsRemoved || !e.HasRecords || !e.Records.Any(record => record.Item == _originalPerson)) return;
			_dirty = false;
			Close();
		}

		#region ICitaviEntityDataForm Members

		ICitaviEntity ICitaviEntityDataForm.OriginalEntity => _originalPerson;

		ICitaviEntity ICitaviEntityDataForm.WorkingEntity => _workingPerson;

		ICitaviPropertyDescriptor ICitaviEntityDataForm.Property => null;

		#endregion

		void InitializeComponent()
		{
			var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8), AutoScroll = true };
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 130));
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
			foreach (var field in TextFields)
			{
				var label = new ZenlaNia.Controls.Label { AutoSize = true, Anchor = AnchorStyles.Left };
				var editor = new ZenlaNia.Controls.TextEditor { Dock = DockStyle.Fill, Multiline = field.Id == PersonPropertyId.Notes, Height = field.Id == PersonPropertyId.Notes ? 80 : 22 };
				editor.Validating += Editor_Validating;
				_labels[field.Id] = label;
				_editors[field.Id] = editor;
				layout.Controls.Add(label);
				layout.Controls.Add(editor);
			}
			sexLabel = new ZenlaNia.Controls.Label { AutoSize = true, Anchor = AnchorStyles.Left };
			sexComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
			sexComboBox.Items.AddRange(Enum.GetValues(typeof(Sex)).Cast<object>().ToArray());
			sexComboBox.Format += (sender, e) => e.Value = ((Sex)e.ListItem).GetEnumName();
			sexComboBox.SelectedIndexChanged += sexComboBox_SelectedIndexChanged;
			layout.Controls.Add(sexLabel);
			layout.Controls.Add(sexComboBox);

			okButton = new ZenlaNia.Controls.Button { Width = 90 };
			okButton.Click += okButton_Click;
			cancelledButton = new ZenlaNia.Controls.Button { Width = 90 };
			cancelledButton.Click += cancelledButton_Click;
			var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 40, Padding = new Padding(8) };
			buttons.Controls.Add(cancelledButton);
			buttons.Controls.Add(okButton);

			SuspendLayout();
			Controls.Add(layout);
			Controls.Add(buttons);
			CancelButton = cancelledButton;
			ClientSize = new System.Drawing.Size(520, 420);
			MinimumSize = new System.Drawing.Size(400, 360);
			Name = nameof(PersonForm);
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ResumeLayout(false);
		}
	}
}
