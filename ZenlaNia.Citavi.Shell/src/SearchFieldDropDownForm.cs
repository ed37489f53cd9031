/*
 * Builds the list of visible search fields for a project and offers it in a small drop-down that
 * filters as the user types. Initialize sets the project-specific field keys and collects each
 * field type that resolves and is not hidden. It then sorts them by group and then by name, and
 * swaps the shared list in under a lock; the drop-down reads that list on every refill. In the
 * form, typing refills the list and keeps the current choice selected when it still matches. Arrow
 * keys in the filter box move the list selection, Return or a double-click closes with OK, and
 * Escape closes with Cancel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZenlaNia.Citavi.Search;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>One search field as offered in the field drop-down of the extended search.</summary>
	internal class VirtualSearchFieldDisplayItem
	{
		public VirtualSearchFieldDisplayItem(VirtualSearchField virtualSearchField)
		{
			VirtualSearchField = virtualSearchField;
		}

		public VirtualSearchField VirtualSearchField { get; }

		public string Name => VirtualSearchField.ToString();

		public override string ToString() => Name;
	}

	/// <summary>
	/// The search fields of the current project, common ones first, built once per project by
	/// the search form's field-list worker before the field drop-down opens.
	/// </summary>
	internal static class VirtualSearchFieldDisplayCollection
	{
		static readonly object _lock = new object();
		/// <summary>
		/// The shown code only replaces this list and never edits it, so a reader holding the old
		/// list is not affected by a later Initialize.
		/// </summary>
		static List<VirtualSearchFieldDisplayItem> _items = new List<VirtualSearchFieldDisplayItem>();

		public static IReadOnlyList<VirtualSearchFieldDisplayItem> Items
		{
			get { lock (_lock) return _items; }
		}

		public static void Initialize(Project project)
		{
			VirtualSearchField.SetProjectSpecificSearchFieldKeys(project);

			var items = new List<VirtualSearchFieldDisplayItem>();
			foreach (VirtualSearchFieldType type in Enum.GetValues(typeof(VirtualSearchFieldType)))
			{
				VirtualSearchField field;
				// A type whose lookup throws KeyNotFoundException is skipped instead of stopping
				// the whole build.
				try
				{
					field = VirtualSearchField.GetVirtualSearchField(type);
				}
				catch (KeyNotFoundException)
				{
					continue;
				}
				if (field == null || field.Hidden) continue;
				items.Add(new VirtualSearchFieldDisplayItem(field));
			}

			// Within one group, names sort case-insensitively by the current culture, so
			// "abstract" comes before "Author".
			var sorted = items
				.OrderBy(item => item.VirtualSearchField.Group)
				.ThenBy(item => item.Name, StringComparer.CurrentCultureIgnoreCase)
				.ToList();
			// The list is complete before the swap, so readers under the lock see either the old
			// list or the whole new one.
			lock (_lock) _items = sorted;
		}
	}

	/// <summary>
	/// Drop-down of a field editor of the extended search: a filter box and the list of search
	/// fields. Closes with OK and the chosen <see cref="VirtualSearchFieldDisplayItem"/>, or Cancel.
	/// </summary>
	internal class SearchFieldDropDownForm : DropDownForm
	{
		readonly System.Windows.Forms.TextBox _filterTextBox;
		readonly ListBox _fieldsListBox;

		public SearchFieldDropDownForm(Form dialogOwner, VirtualSearchField selectedField, string initialFilter) : base(dialogOwner)
		{
			_filterTextBox = new System.Windows.Forms.TextBox { Dock = DockStyle.Top, Name = "filterTextBox" };
			_fieldsListBox = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false, Name = "fieldsListBox" };
			SuspendLayout();
			ClientSize = new System.Drawing.Size(Control2.ScaleX(260), Control2.ScaleY(300));
			Controls.Add(_fieldsListBox);
			Controls.Add(_filterTextBox);
			ResumeLayout(false);

			// Passing null makes FillList keep whatever item is selected when the text changes.
			_filterTextBox.TextChanged += (sender, e) => FillList(null);
			_filterTextBox.KeyDown += filterTextBox_KeyDown;
			_fieldsListBox.DoubleClick += (sender, e) => CloseWith(DialogResult.OK);
			_fieldsListBox.KeyDown += fieldsListBox_KeyDown;

			// A non-empty filter fires TextChanged and fills the list once. The call below refills
			// it and selects selectedField.
			_filterTextBox.Text = initialFilter ?? string.Empty;
			_filterTextBox.SelectionStart = _filterTextBox.TextLength;
			FillList(selectedField);
			ActiveControl = _filterTextBox;
		}

		/// <summary>The chosen field, or null when none is selected.</summary>
		public VirtualSearchFieldDisplayItem VirtualSearchFieldDisplayItem => _fieldsListBox.SelectedItem as VirtualSearchFieldDisplayItem;

		void FillList(VirtualSearchField selectedField)
		{
			var filter = _filterTextBox.Text.Trim();
			// This is read before Clear, because clearing the items drops the current selection.
			var previous = selectedField ?? VirtualSearchFieldDisplayItem?.VirtualSearchField;
			_fieldsListBox.BeginUpdate();
			try
			{
				_fieldsListBox.Items.Clear();
				foreach (var item in VirtualSearchFieldDisplayCollection.Items)
				{
					// Matches a substring anywhere in the name, ignoring case: the filter "auth"
					// keeps both "Author" and "Co-author".
					if (filter.Length == 0 || item.Name.IndexOf(filter, StringComparison.CurrentCultureIgnoreCase) >= 0)
						_fieldsListBox.Items.Add(item);
				}
				// If the previous field is filtered out, the first remaining item is selected. An
				// empty list leaves nothing selected, and the chosen-field property then returns
				// null.
				var toSelect = _fieldsListBox.Items.Cast<VirtualSearchFieldDisplayItem>().FirstOrDefault(item => item.VirtualSearchField == previous);
				if (toSelect != null) _fieldsListBox.SelectedItem = toSelect;
				else if (_fieldsListBox.Items.Count > 0) _fieldsListBox.SelectedIndex = 0;
			}
			finally
			{
				_fieldsListBox.EndUpdate();
			}
		}

		void filterTextBox_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				// The when guards stop at the ends: with 3 items and index 2, Down matches no
				// case, stays unhandled and goes to the text box.
				case Keys.Down when _fieldsListBox.SelectedIndex < _fieldsListBox.Items.Count - 1:
					_fieldsListBox.SelectedIndex++;
					e.Handled = true;
					break;
				case Keys.Up when _fieldsListBox.SelectedIndex > 0:
					_fieldsListBox.SelectedIndex--;
					e.Handled = true;
					break;
				case Keys.Return:
					e.Handled = true;
					CloseWith(DialogResult.OK);
					break;
				case Keys.Escape:
					e.Handled = true;
					CloseWith(DialogResult.Cancel);
					break;
			}
		}

		void fieldsListBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return) { e.Handled = true; CloseWith(DialogResult.OK); }
			else if (e.KeyCode == Keys.Escape) { e.Handled = true; CloseWith(DialogResult.Cancel); }
		}

		/// <summary>
		/// DialogResult is set before Close so the caller gets it. OK with an empty list still
		/// closes and leaves the chosen field null.
		/// </summary>
		void CloseWith(DialogResult dialogResult)
		{
			DialogResult = dialogResult;
			Close();
		}
	}
}
