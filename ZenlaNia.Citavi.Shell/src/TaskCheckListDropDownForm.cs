using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using Button = System.Windows.Forms.Button;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// A drop-down of the task planner's filter editors: a list of check boxes, one per value, and
	/// OK/Cancel. Return confirms, Escape cancels.
	/// </summary>
	public abstract class TaskCheckListDropDownForm<T> : DropDownForm
	{
		#region Fields

		readonly List<T> _values = new List<T>();
		protected CheckedListBox checkedListBox;
		Button okButton;
		Button cancelButton;
		Panel buttonsPanel;

		#endregion

		#region Constructors

		protected TaskCheckListDropDownForm() : base(null)
		{
			InitializeComponent();
		}

		#endregion

		#region Properties

		/// <summary>
		/// True when every box is checked, which means no restriction.
		/// </summary>
		public bool AllCheckBoxesChecked => checkedListBox.Items.Count > 0 && checkedListBox.CheckedItems.Count == checkedListBox.Items.Count;

		protected IEnumerable<T> CheckedValues => Enumerable.Range(0, _values.Count).Where(checkedListBox.GetItemChecked).Select(index => _values[index]);

		#endregion

		#region Methods

		protected void AddValue(T value, string text, bool isChecked)
		{
			_values.Add(value);
			checkedListBox.Items.Add(text, isChecked);
		}

		void InitializeComponent()
		{
			checkedListBox = new CheckedListBox();
			okButton = new Button();
			cancelButton = new Button();
			buttonsPanel = new Panel();

			checkedListBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			checkedListBox.CheckOnClick = true;
			checkedListBox.Dock = DockStyle.Fill;
			checkedListBox.IntegralHeight = false;

			okButton.DialogResult = DialogResult.OK;
			okButton.Size = new Size(75, 23);
			okButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			okButton.Location = new Point(70, 4);
			okButton.Click += okButton_Click;

			cancelButton.DialogResult = DialogResult.Cancel;
			cancelButton.Size = new Size(75, 23);
			cancelButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			cancelButton.Location = new Point(150, 4);
			cancelButton.Click += cancelButton_Click;

			buttonsPanel.Dock = DockStyle.Bottom;
			buttonsPanel.Height = 31;
			buttonsPanel.Controls.Add(okButton);
			buttonsPanel.Controls.Add(cancelButton);

			ClientSize = new Size(230, 200);
			Controls.Add(checkedListBox);
			Controls.Add(buttonsPanel);
			KeyPreview = true;
		}

		public override void Localize()
		{
			okButton.Text = Strings.OK;
			cancelButton.Text = Strings.Cancel;
			base.Localize();
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			if (!e.Handled)
			{
				switch (e.KeyCode)
				{
					case Keys.Escape:
						e.Handled = true;
						DialogResult = DialogResult.Cancel;
						Close();
						break;

					case Keys.Return:
						e.Handled = true;
						DialogResult = DialogResult.OK;
						Close();
						break;
				}
			}
			base.OnKeyUp(e);
		}

		void okButton_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		void cancelButton_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		#endregion
	}

	/// <summary>
	/// Picks contacts (creators, editors or assignees) by their keys.
	/// </summary>
	public class TaskInitialsDropDownForm : TaskCheckListDropDownForm<string>
	{
		/// <summary>
		/// The keys of the checked contacts.
		/// </summary>
		public List<string> Initials => CheckedValues.ToList();

		/// <summary>
		/// Lists the contacts; those whose key is among the criteria are checked (null: none).
		/// </summary>
		public void Initialize(IEnumerable<ContactInfo> contacts, IEnumerable<string> checkedKeys)
		{
			foreach (var contact in contacts.Where(contact => contact != null))
			{
				AddValue(contact.Key, contact.FullName, checkedKeys != null && checkedKeys.Contains(contact.Key, StringComparer.OrdinalIgnoreCase));
			}
		}
	}

	public class TaskImportanceDropDownForm : TaskCheckListDropDownForm<TaskImportance>
	{
		public TaskImportanceDropDownForm()
		{
			foreach (var importance in new[] { TaskImportance.High, TaskImportance.Middle, TaskImportance.Low })
			{
				AddValue(importance, importance.GetEnumName(), false);
			}
		}

		/// <summary>
		/// The checked importances; setting checks exactly these (null: none).
		/// </summary>
		public List<TaskImportance> Importances
		{
			get => CheckedValues.ToList();
			set
			{
				var all = new[] { TaskImportance.High, TaskImportance.Middle, TaskImportance.Low };
				for (int i = 0; i < all.Length; i++) checkedListBox.SetItemChecked(i, value != null && value.Contains(all[i]));
			}
		}
	}

	public class TaskStateDropDownForm : TaskCheckListDropDownForm<TaskState>
	{
		public TaskStateDropDownForm()
		{
			foreach (TaskState state in Enum.GetValues(typeof(TaskState)))
			{
				AddValue(state, state.GetEnumName(), false);
			}
		}

		/// <summary>
		/// The checked states; setting checks exactly these (null: none).
		/// </summary>
		public List<TaskState> States
		{
			get => CheckedValues.ToList();
			set
			{
				var all = (TaskState[])Enum.GetValues(typeof(TaskState));
				for (int i = 0; i < all.Length; i++) checkedListBox.SetItemChecked(i, value != null && value.Contains(all[i]));
			}
		}
	}

	/// <summary>
	/// Picks libraries of the references' inbox locations; the null entry stands for references
	/// without inbox location.
	/// </summary>
	public class TaskLibraryDropDownForm : TaskCheckListDropDownForm<Library>
	{
		public List<Library> Libraries => CheckedValues.ToList();

		public void Initialize(IEnumerable<Library> libraries, IEnumerable<string> checkedNames)
		{
			foreach (var library in libraries)
			{
				var name = library?.FullName;
				AddValue(library, name ?? Strings.DefaultSearches_ReferencesWithoutLocations, checkedNames != null && checkedNames.Contains(name));
			}
		}
	}

	/// <summary>
	/// Picks the project tasks (first box) and reference tasks by name.
	/// </summary>
	public class TaskNameDropDownForm : TaskCheckListDropDownForm<string>
	{
		public void Initialize(IEnumerable<string> names, IEnumerable<string> checkedUniformNames, bool projectTasksChecked)
		{
			AddValue(null, ControlTexts.TaskItemForm_titleLabel_ProjectTask, projectTasksChecked);
			foreach (var name in names)
			{
				AddValue(name, name, checkedUniformNames != null && checkedUniformNames.Contains(TaskItem.GetUniformTaskNameFromNameLocalized(name), StringComparer.OrdinalIgnoreCase));
			}
		}

		/// <summary>
		/// The checked reference task names.
		/// </summary>
		public List<string> Names => CheckedValues.Where(name => name != null).ToList();

		public bool ProjectTasksChecked => checkedListBox.Items.Count > 0 && checkedListBox.GetItemChecked(0);
	}
}
