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
	/// Editor for one periodical. The fields edit a working copy; OK writes it back to the
	/// periodical, or adds it to the project when the periodical is new.
	/// </summary>
	public class PeriodicalForm : ProjectShellForm, ICitaviEntityDataForm
	{
		bool _dirty;
		bool _isNew;
		Periodical _originalPeriodical;
		Periodical _workingPeriodical;

		// The text fields in display order, each with the property it edits.
		static readonly (PeriodicalPropertyId Id, Func<Periodical, string> Get, Action<Periodical, string> Set)[] TextFields =
		{
			(PeriodicalPropertyId.Name, p => p.Name, (p, v) => p.Name = v),
			(PeriodicalPropertyId.StandardAbbreviation, p => p.StandardAbbreviation, (p, v) => p.StandardAbbreviation = v),
			(PeriodicalPropertyId.UserAbbreviation1, p => p.UserAbbreviation1, (p, v) => p.UserAbbreviation1 = v),
			(PeriodicalPropertyId.UserAbbreviation2, p => p.UserAbbreviation2, (p, v) => p.UserAbbreviation2 = v),
			(PeriodicalPropertyId.Issn, p => p.Issn, (p, v) => p.Issn = v),
			(PeriodicalPropertyId.Eissn, p => p.Eissn, (p, v) => p.Eissn = v),
			(PeriodicalPropertyId.Notes, p => p.Notes, (p, v) => p.Notes = v),
		};

		readonly Dictionary<PeriodicalPropertyId, ZenlaNia.Controls.TextEditor> _editors = new Dictionary<PeriodicalPropertyId, ZenlaNia.Controls.TextEditor>();
		readonly Dictionary<PeriodicalPropertyId, ZenlaNia.Controls.Label> _labels = new Dictionary<PeriodicalPropertyId, ZenlaNia.Controls.Label>();
		private ZenlaNia.Controls.Label paginationLabel;
		private ComboBox paginationComboBox;
		private ZenlaNia.Controls.Button okButton;
		private ZenlaNia.Controls.Button cancelledButton;

		#region Constructors

		public PeriodicalForm(Periodical periodical, ProjectShell projectShell)
			: base(projectShell)
		{
			_originalPeriodical = periodical;
			InitializeComponent();
		}

		#endregion

		bool AllowEdit => Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

		bool RequiredFieldsEmpty => string.IsNullOrWhiteSpace(_editors[PeriodicalPropertyId.Name].Text) && string.IsNullOrWhiteSpace(_editors[PeriodicalPropertyId.StandardAbbreviation].Text);

		///<inheritdoc/>
		protected override AddOnHostingForm AddOnHostingForm => AddOnHostingForm.PeriodicalForm;

		///<inheritdoc/>
		protected override void OnLoad(EventArgs e)
		{
			ClonePool.Reset();
			_workingPeriodical = _originalPeriodical.Clone(CitaviEntityCloneOptions.CreateWorkingCopy);
			base.OnLoad(e);
			_isNew = !Project.Periodicals.Contains(_originalPeriodical);
			Project.Periodicals.CollectionChanged += ProjectPeriodicals_CollectionChanged;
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
			if (disposing && Project?.Periodicals != null) Project.Periodicals.CollectionChanged -= ProjectPeriodicals_CollectionChanged;
			base.Dispose(disposing);
		}

		/// <summary>The control that edits the property, or null when the form shows none for it.</summary>
		public Control GetControlForProperty(PeriodicalPropertyDescriptor property)
		{
			if (property is null) return null;
			if (property.PropertyId == PeriodicalPropertyId.Pagination) return paginationComboBox;
			return _editors.TryGetValue(property.PropertyId, out var editor) ? editor : null;
		}

		///<inheritdoc/>
		public override void Localize()
		{
			foreach (var field in TextFields) _labels[field.Id].Text = Entities.ResourceManager.GetString("Periodical_" + field.Id);
			paginationLabel.Text = Entities.Periodical_Pagination;
			okButton.Text = ControlTexts.okButton;
			cancelledButton.Text = AllowEdit ? ControlTexts.CancelButton : ControlTexts.CloseButton;
			base.Localize();
		}

		void Reset()
		{
			foreach (var field in TextFields)
			{
				_editors[field.Id].Text = field.Get(_workingPeriodical) ?? string.Empty;
				_editors[field.Id].ReadOnly = !AllowEdit;
			}
			paginationComboBox.SelectedItem = _workingPeriodical.Pagination;
			paginationComboBox.Enabled = AllowEdit;
			okButton.Visible = AllowEdit;
			_dirty = false;
		}

		/// <summary>
		/// Writes the working copy back. A name that another periodical of the project already has is
		/// refused with a message, and the form stays open.
		/// </summary>
		public bool Save()
		{
			if (!_dirty || !AllowEdit) return true;
			if (RequiredFieldsEmpty) return false;

			var existingPeriodical = Project.Periodicals.FindKey(_workingPeriodical.Key);
			if (existingPeriodical != null && existingPeriodical != _originalPeriodical)
			{
				MessageBox.Show(this, string.Format(Strings.DuplicatePeriodicalInfo, existingPeriodical.FullName), ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}

			if (_isNew)
			{
				ClonePool.Reset();
				_originalPeriodical = _workingPeriodical.Clone(CitaviEntityCloneOptions.CreateWorkingCopy);
				Project.Periodicals.Add(_originalPeriodical);
				_isNew = false;
			}
			else
			{
				_originalPeriodical.ReplaceContentByEditItem(_workingPeriodical, out _);
			}
			_dirty = false;
			return true;
		}

		protected override void UpdateGui()
		{
			okButton.Enabled = !RequiredFieldsEmpty;
			AcceptButton = ActiveControl == _editors[PeriodicalPropertyId.Notes] ? null : okButton;
			base.UpdateGui();
		}

		void Editor_Validating(object sender, CancelEventArgs e)
		{
			var field = TextFields.First(item => _editors[item.Id] == sender);
			var text = ((Control)sender).Text;
			if (string.Equals(field.Get(_workingPeriodical) ?? string.Empty, text, StringComparison.Ordinal)) return;
			field.Set(_workingPeriodical, text);
			_dirty = true;
			LocalizeFormText();
		}

		void paginationComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (_workingPeriodical == null || !(paginationComboBox.SelectedItem is Pagination pagination) || _workingPeriodical.Pagination == pagination) return;
			_workingPeriodical.Pagination = pagination;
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

		// The form closes without asking when its periodical is removed from the project.
		void ProjectPeriodicals_CollectionChanged(object sender, CollectionChangedEventArgs<Periodical> e)
		{
			if (e.ChangeType != CollectionChangeType.ItemsRemoved || !e.HasRecords || !e.Records.Any(record => record.Item == _originalPeriodical)) return;
			_dirty = false;
			Close();
		}

		#region ICitaviEntityDataForm Members

		ICitaviEntity ICitaviEntityDataForm.OriginalEntity => _originalPeriodical;

		ICitaviEntity ICitaviEntityDataForm.WorkingEntity => _workingPeriodical;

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
				var editor = new ZenlaNia.Controls.TextEditor { Dock = DockStyle.Fill, Multiline = field.Id == PeriodicalPropertyId.Notes, Height = field.Id == PeriodicalPropertyId.Notes ? 80 : 22 };
				editor.Validating += Editor_Validating;
				_labels[field.Id] = label;
				_editors[field.Id] = editor;
				layout.Controls.Add(label);
				layout.Controls.Add(editor);
			}
			paginationLabel = new ZenlaNia.Controls.Label { AutoSize = true, Anchor = AnchorStyles.Left };
			paginationComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
			paginationComboBox.Items.AddRange(Enum.GetValues(typeof(Pagination)).Cast<object>().ToArray());
			paginationComboBox.Format += (sender, e) => e.Value = ((Pagination)e.ListItem).GetEnumName();
			paginationComboBox.SelectedIndexChanged += paginationComboBox_SelectedIndexChanged;
			layout.Controls.Add(paginationLabel);
			layout.Controls.Add(paginationComboBox);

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
			Name = nameof(PeriodicalForm);
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ResumeLayout(false);
		}
	}
}
