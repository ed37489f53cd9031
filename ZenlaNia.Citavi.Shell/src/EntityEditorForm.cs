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
	/// Editor for one keyed entity of the project: a column of text fields and one combo box for an enum property. The fields edit
	/// a working copy; OK writes it back to the entity, or adds it to the project when the entity is new.
	/// </summary>
	/// <typeparam name="TEntity">The entity the form edits.</typeparam>
	/// <typeparam name="TPropertyId">The ids of the entity's properties.</typeparam>
	/// <typeparam name="TChoice">The enum the combo box edits.</typeparam>
	public abstract class EntityEditorForm<TEntity, TPropertyId, TChoice> : ProjectShellForm, ICitaviEntityDataForm
		where TEntity : CitaviKeyedEntity, ICitaviKeyedEntity<TEntity>
		where TChoice : struct, Enum
	{
		bool _dirty;
		bool _isNew;
		TEntity _originalEntity;
		TEntity _workingEntity;

		// The text fields in display order, each with the property it edits; the notes field is the multi-line one.
		readonly (TPropertyId Id, Func<TEntity, string> Get, Action<TEntity, string> Set)[] _textFields;
		readonly TPropertyId _notesId;
		// The enum property the combo box edits.
		readonly (TPropertyId Id, Func<TEntity, TChoice> Get, Action<TEntity, TChoice> Set) _choiceField;

		readonly Dictionary<TPropertyId, ZenlaNia.Controls.TextEditor> _editors = new Dictionary<TPropertyId, ZenlaNia.Controls.TextEditor>();
		readonly Dictionary<TPropertyId, ZenlaNia.Controls.Label> _labels = new Dictionary<TPropertyId, ZenlaNia.Controls.Label>();
		private ZenlaNia.Controls.Label choiceLabel;
		private ComboBox choiceComboBox;
		private ZenlaNia.Controls.Button okButton;
		private ZenlaNia.Controls.Button cancelledButton;

		#region Constructors

		protected EntityEditorForm(TEntity entity, ProjectShell projectShell, (TPropertyId Id, Func<TEntity, string> Get, Action<TEntity, string> Set)[] textFields,
			TPropertyId notesId, (TPropertyId Id, Func<TEntity, TChoice> Get, Action<TEntity, TChoice> Set) choiceField)
			: base(projectShell)
		{
			_originalEntity = entity;
			_textFields = textFields;
			_notesId = notesId;
			_choiceField = choiceField;
			InitializeComponent();
		}

		#endregion

		bool AllowEdit => Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

		/// <summary>True when the fields the entity cannot do without are empty; OK is disabled then.</summary>
		protected abstract bool RequiredFieldsEmpty { get; }

		/// <summary>The project's collection of the entities, or null when the form has no project.</summary>
		protected abstract ProjectKeyedCitaviEntityCollection<TEntity> ProjectCollection { get; }

		/// <summary>The label text of the combo box.</summary>
		protected abstract string ChoiceLabelText { get; }

		/// <summary>The message shown when another entity of the project already has the name; {0} is that name.</summary>
		protected abstract string DuplicateInfo { get; }

		/// <summary>True when the text field of the property is empty or white space.</summary>
		protected bool IsEmpty(TPropertyId propertyId) => string.IsNullOrWhiteSpace(_editors[propertyId].Text);

		///<inheritdoc/>
		protected override void OnLoad(EventArgs e)
		{
			ClonePool.Reset();
			_workingEntity = _originalEntity.Clone(CitaviEntityCloneOptions.CreateWorkingCopy);
			base.OnLoad(e);
			_isNew = !ProjectCollection.Contains(_originalEntity);
			ProjectCollection.CollectionChanged += ProjectCollection_CollectionChanged;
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
			if (disposing && ProjectCollection != null) ProjectCollection.CollectionChanged -= ProjectCollection_CollectionChanged;
			base.Dispose(disposing);
		}

		/// <summary>The control that edits the property, or null when the form shows none for it.</summary>
		protected Control GetControlForPropertyId(TPropertyId propertyId)
		{
			if (EqualityComparer<TPropertyId>.Default.Equals(propertyId, _choiceField.Id)) return choiceComboBox;
			return _editors.TryGetValue(propertyId, out var editor) ? editor : null;
		}

		///<inheritdoc/>
		public override void Localize()
		{
			foreach (var field in _textFields) _labels[field.Id].Text = Entities.ResourceManager.GetString(typeof(TEntity).Name + "_" + field.Id);
			choiceLabel.Text = ChoiceLabelText;
			okButton.Text = ControlTexts.okButton;
			cancelledButton.Text = AllowEdit ? ControlTexts.CancelButton : ControlTexts.CloseButton;
			base.Localize();
		}

		void Reset()
		{
			foreach (var field in _textFields)
			{
				_editors[field.Id].Text = field.Get(_workingEntity) ?? string.Empty;
				_editors[field.Id].ReadOnly = !AllowEdit;
			}
			choiceComboBox.SelectedItem = _choiceField.Get(_workingEntity);
			choiceComboBox.Enabled = AllowEdit;
			okButton.Visible = AllowEdit;
			_dirty = false;
		}

		/// <summary>
		/// Writes the working copy back. A name that another entity of the project already has is
		/// refused with a message, and the form stays open.
		/// </summary>
		public bool Save()
		{
			if (!_dirty || !AllowEdit) return true;
			if (RequiredFieldsEmpty) return false;

			var existingEntity = ProjectCollection.FindKey(_workingEntity.Key);
			if (existingEntity != null && existingEntity != _originalEntity)
			{
				MessageBox.Show(this, string.Format(DuplicateInfo, existingEntity.FullName), ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}

			if (_isNew)
			{
				ClonePool.Reset();
				_originalEntity = _workingEntity.Clone(CitaviEntityCloneOptions.CreateWorkingCopy);
				ProjectCollection.Add(_originalEntity);
				_isNew = false;
			}
			else
			{
				_originalEntity.ReplaceContentByEditItem(_workingEntity, out _);
			}
			_dirty = false;
			return true;
		}

		protected override void UpdateGui()
		{
			okButton.Enabled = !RequiredFieldsEmpty;
			AcceptButton = ActiveControl == _editors[_notesId] ? null : okButton;
			base.UpdateGui();
		}

		void Editor_Validating(object sender, CancelEventArgs e)
		{
			var field = _textFields.First(item => _editors[item.Id] == sender);
			var text = ((Control)sender).Text;
			if (string.Equals(field.Get(_workingEntity) ?? string.Empty, text, StringComparison.Ordinal)) return;
			field.Set(_workingEntity, text);
			_dirty = true;
			LocalizeFormText();
		}

		void choiceComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (_workingEntity == null || !(choiceComboBox.SelectedItem is TChoice choice) || EqualityComparer<TChoice>.Default.Equals(_choiceField.Get(_workingEntity), choice)) return;
			_choiceField.Set(_workingEntity, choice);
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

		// The form closes without asking when its entity is removed from the project.
		void ProjectCollection_CollectionChanged(object sender, CollectionChangedEventArgs<TEntity> e)
		{
			if (e.ChangeType != CollectionChangeType.ItemsRemoved || !e.HasRecords || !e.Records.Any(record => record.Item == _originalEntity)) return;
			_dirty = false;
			Close();
		}

		#region ICitaviEntityDataForm Members

		ICitaviEntity ICitaviEntityDataForm.OriginalEntity => _originalEntity;

		ICitaviEntity ICitaviEntityDataForm.WorkingEntity => _workingEntity;

		ICitaviPropertyDescriptor ICitaviEntityDataForm.Property => null;

		#endregion

		void InitializeComponent()
		{
			var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8), AutoScroll = true };
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 130));
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
			foreach (var field in _textFields)
			{
				var isNotes = EqualityComparer<TPropertyId>.Default.Equals(field.Id, _notesId);
				var label = new ZenlaNia.Controls.Label { AutoSize = true, Anchor = AnchorStyles.Left };
				var editor = new ZenlaNia.Controls.TextEditor { Dock = DockStyle.Fill, Multiline = isNotes, Height = isNotes ? 80 : 22 };
				editor.Validating += Editor_Validating;
				_labels[field.Id] = label;
				_editors[field.Id] = editor;
				layout.Controls.Add(label);
				layout.Controls.Add(editor);
			}
			choiceLabel = new ZenlaNia.Controls.Label { AutoSize = true, Anchor = AnchorStyles.Left };
			choiceComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
			choiceComboBox.Items.AddRange(Enum.GetValues(typeof(TChoice)).Cast<object>().ToArray());
			choiceComboBox.Format += (sender, e) => e.Value = ((Enum)e.ListItem).GetEnumName();
			choiceComboBox.SelectedIndexChanged += choiceComboBox_SelectedIndexChanged;
			layout.Controls.Add(choiceLabel);
			layout.Controls.Add(choiceComboBox);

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
			Name = GetType().Name;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ResumeLayout(false);
		}
	}
}
