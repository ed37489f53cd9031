/*
 * Adds combo-box behaviour to the editor. DropDownStyle decides whether a drop-down button
 * appears, and whether dropping down shows the built-in list (a ListBox hosted in a
 * ToolStripDropDown) or a form that an InitializeDropDownCustomForm handler supplies. The items
 * live in _listItems and the choice in _selectedItem, which holds the list element itself, while
 * SelectedItem hands out a ComboBoxHelper's Value. Picks from the list, prefix search and
 * committed typed text all go through ChooseItem, where AutoCompleting handlers can cancel the
 * choice or rewrite its text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace ZenlaNia.Controls
{
	/// <summary>The combo-box side of <see cref="TextEditor"/>: list items, the drop-down list and custom drop-down forms.</summary>
	public partial class TextEditor
	{
		#region Drop-down style

		DropDownStyle _dropDownStyle = DropDownStyle.None;

		[DefaultValue(DropDownStyle.None)]
		public DropDownStyle DropDownStyle
		{
			get { return _dropDownStyle; }
			set
			{
				// Every change of style rechecks whether the drop-down button is needed.
				_dropDownStyle = value;
				UpdateDropDownButton();
			}
		}

		/// <summary>
		/// These styles open a form from InitializeDropDownCustomForm instead of the built-in list.
		/// All of them also count as list styles, so they can drop down.
		/// </summary>
		bool IsCustomFormStyle
		{
			get
			{
				switch (_dropDownStyle)
				{
					case DropDownStyle.Custom:
					case DropDownStyle.CustomDropDown:
					case DropDownStyle.CustomForm:
					case DropDownStyle.DropDownCustomForm:
					case DropDownStyle.DropDownForm:
					case DropDownStyle.UseCustomPopupForm:
					case DropDownStyle.UserControl:
					case DropDownStyle.UserControlWithNoDropDownButton:
					case DropDownStyle.UserDefined:
					case DropDownStyle.UserDefinedDropDownListController:
					case DropDownStyle.FilterEditorFixedDropDown:
					case DropDownStyle.Search:
					case DropDownStyle.FontStyle:
					case DropDownStyle.StyleEditor:
						return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Only the styles listed here can never drop down; CanDropDown requires this property to
		/// be true.
		/// </summary>
		bool IsListStyle
		{
			get
			{
				switch (_dropDownStyle)
				{
					case DropDownStyle.None:
					case DropDownStyle.Normal:
					case DropDownStyle.Standard:
					case DropDownStyle.Static:
					case DropDownStyle.Label:
					case DropDownStyle.Button:
					case DropDownStyle.FlatButton:
						return false;
				}
				return true;
			}
		}

		/// <summary>Only list items can be chosen; typing picks an item instead of editing.</summary>
		bool IsListOnlyStyle
		{
			get
			{
				switch (_dropDownStyle)
				{
					case DropDownStyle.DropDownList:
					case DropDownStyle.DrodDownList:
					case DropDownStyle.DropDownListWithBlank:
					case DropDownStyle.SimpleDropDownList:
					case DropDownStyle.List:
					case DropDownStyle.ListBox:
					case DropDownStyle.ListOnly:
						return true;
				}
				return false;
			}
		}

		/// <summary>True when the typed text should open the custom drop-down as a filter.</summary>
		[Browsable(false)]
		public bool ShouldDropDownAsFilterEditor
		{
			get { return IsCustomFormStyle && Focused && !DroppedDown && TextLength > 0; }
		}

		System.Windows.Forms.Button _dropDownButton;

		void UpdateDropDownButton()
		{
			// Three list styles drop down without a button. The button is created once, on first
			// need, and after that is only shown or hidden.
			var show = IsListStyle && _dropDownStyle != DropDownStyle.UserControlWithNoDropDownButton && _dropDownStyle != DropDownStyle.FilterEditorFixedDropDown && _dropDownStyle != DropDownStyle.Search;
			if (show && _dropDownButton == null)
			{
				_dropDownButton = new System.Windows.Forms.Button { Dock = DockStyle.Right, Width = 17, TabStop = false, FlatStyle = FlatStyle.Flat, Text = "▾", Cursor = Cursors.Default };
				_dropDownButton.FlatAppearance.BorderSize = 0;
				// Focusing first makes the editor the active control before the list opens or
				// closes.
				_dropDownButton.Click += (sender, e) => { Focus(); DroppedDown = !DroppedDown; };
				Controls.Add(_dropDownButton);
			}
			if (_dropDownButton != null) _dropDownButton.Visible = show;
			RightMargin = 0;
		}

		#endregion

		#region Items

		IEnumerable<object> _listItems = Enumerable.Empty<object>();

		/// <summary>Items offered in the drop-down list. The display text of an item is its ToString.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IEnumerable<object> ListItems
		{
			get { return _listItems; }
			set
			{
				// When AutoInsertNullListValue is on, a null entry is put in front once, into a
				// copied list. Otherwise the given sequence is kept as is and enumerated again on
				// each use.
				_listItems = value ?? Enumerable.Empty<object>();
				if (AutoInsertNullListValue && !_listItems.Contains(null)) _listItems = new object[] { null }.Concat(_listItems.ToList()).ToList();
				// A selection that the new items no longer contain is cleared.
				if (_selectedItem != null && !_listItems.Contains(_selectedItem)) _selectedItem = null;
			}
		}

		/// <summary>An empty entry heads the list, for "nothing selected".</summary>
		[DefaultValue(false)] public bool AutoInsertNullListValue { get; set; }
		[DefaultValue(8)] public int MaxDropDownItems { get; set; } = 8;
		/// <summary>The drop-down list is as wide as its longest item, not as the editor.</summary>
		[DefaultValue(true)] public bool DropDownAutoWidth { get; set; } = true;
		[DefaultValue(false)] public bool TrimSpacesOnListBoxSearch { get; set; }

		/// <summary>Fills the list with the values of an enum; each item is a <see cref="ComboBoxHelper"/> holding the value.</summary>
		public void SetListItemsFromEnum(Type enumType)
		{
			SetListItemsFromEnum(enumType, false, CultureInfo.CurrentUICulture);
		}

		public void SetListItemsFromEnum(Type enumType, bool sort)
		{
			SetListItemsFromEnum(enumType, sort, CultureInfo.CurrentUICulture);
		}

		public void SetListItemsFromEnum(Type enumType, bool sort, CultureInfo culture)
		{
			var values = Enum.GetValues(enumType).Cast<object>();
			// Sorting compares display texts ignoring case under the given culture; a null culture
			// means the current UI culture.
			if (sort) values = values.OrderBy(value => GetItemText(value), StringComparer.Create(culture ?? CultureInfo.CurrentUICulture, true));
			ListItems = values.Select(value => new ComboBoxHelper(value, GetItemText(value))).Cast<object>().ToList();
		}

		string GetItemText(object item)
		{
			return item == null ? string.Empty : item.ToString();
		}

		object _selectedItem;

		/// <summary>The chosen list item (of a <see cref="ComboBoxHelper"/> item, its Value); setting it shows its text. Null when the text matches no item.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object SelectedItem
		{
			// _selectedItem keeps the list element, so index lookups still find a ComboBoxHelper,
			// while callers get the enum value.
			get { return _selectedItem is ComboBoxHelper helper ? helper.Value : _selectedItem; }
			set
			{
				// A ComboBoxHelper whose Value equals the given value takes precedence. Otherwise
				// the value itself is stored, even when it is not a list item.
				_selectedItem = _listItems.OfType<ComboBoxHelper>().FirstOrDefault(helper => Equals(helper.Value, value)) ?? value;
				Text = GetItemText(_selectedItem);
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SelectedIndex
		{
			// Returns −1 when nothing is selected, and also when the stored item is not in the
			// list, because IndexOf finds no match.
			get { return _selectedItem == null ? -1 : _listItems.ToList().IndexOf(_selectedItem); }
			set
			{
				var items = _listItems.ToList();
				// An out-of-range index selects null, which normally empties the text.
				SelectedItem = value >= 0 && value < items.Count ? items[value] : null;
			}
		}

		void SelectNextItemStartingWith(string prefix)
		{
			var items = _listItems.ToList();
			if (items.Count == 0) return;
			var start = SelectedIndex;
			// The search wraps round and starts after the current item. With three items and index
			// 1 selected it tries 2, 0 and then 1; with no selection (−1) it starts at 0.
			for (var i = 1; i <= items.Count; i++)
			{
				var item = items[(start + i) % items.Count];
				if (GetItemText(item).StartsWith(prefix, StringComparison.CurrentCultureIgnoreCase))
				{
					ChooseItem(item);
					return;
				}
			}
		}

		/// <summary>Makes <paramref name="item"/> the selected item as if the user picked it, and raises AutoCompleted.</summary>
		void ChooseItem(object item)
		{
			// Handlers may cancel the choice, replace the text or set a selection range. A
			// negative SelectionStart puts the caret at the end of the text.
			var e = new AutoCompletingEventArgs(item, GetItemText(item));
			AutoCompleting?.Invoke(this, e);
			if (e.Cancel) return;
			// The item is stored before the text is set, and AutoCompleted is raised only after
			// both.
			_selectedItem = item;
			Text = e.Text;
			if (e.SelectionStart >= 0) Select(e.SelectionStart, Math.Max(0, e.SelectionLength));
			else Select(TextLength, 0);
			AutoCompleted?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>While typing, the first item starting with the text becomes the selected item.</summary>
		void AutoComplete()
		{
			var text = TrimSpacesOnListBoxSearch ? Text.Trim() : Text;
			// An item matches only when its whole display text equals the text, ignoring case. For
			// example, "bold" finds "Bold" but "Bo" finds nothing; empty text clears the
			// selection.
			_selectedItem = text.Length == 0 ? null : _listItems.FirstOrDefault(item => string.Equals(GetItemText(item), text, StringComparison.CurrentCultureIgnoreCase));
		}

		/// <summary>On leaving, typed text that names an item selects it; in a pure list other text is undone.</summary>
		void CommitTypedText()
		{
			var text = TrimSpacesOnListBoxSearch ? Text.Trim() : Text;
			// Null items are skipped, so empty text never commits the blank entry.
			var match = _listItems.FirstOrDefault(item => item != null && string.Equals(GetItemText(item), text, StringComparison.CurrentCultureIgnoreCase));
			// A new match goes through ChooseItem, so AutoCompleting can still veto it. With no
			// match, a list-only style shows the selected item's text again, and other styles keep
			// the typed text.
			if (match != null && !Equals(match, _selectedItem)) ChooseItem(match);
			else if (match == null && IsListOnlyStyle) Text = GetItemText(_selectedItem);
		}

		#endregion

		#region Dropping down

		/// <summary>
		/// The list drop-down and its list box are built on the first ShowList and reused.
		/// _customForm is set only while a custom form is open.
		/// </summary>
		ToolStripDropDown _listDropDown;
		ListBox _listBox;
		DropDownForm _customForm;

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool DroppedDown
		{
			get { return (_listDropDown != null && _listDropDown.Visible) || (_customForm != null && !_customForm.IsDisposed && _customForm.Visible); }
			set
			{
				// Setting the current state again does nothing, and opening is refused while
				// CanDropDown is false. Closing closes whichever kind is open.
				if (value == DroppedDown || (value && !CanDropDown)) return;
				if (!value)
				{
					_listDropDown?.Close();
					if (_customForm != null && !_customForm.IsDisposed) _customForm.Close();
					return;
				}
				// BeforeDropDown is raised even when no form or no items then follow.
				BeforeDropDown?.Invoke(this, EventArgs.Empty);
				if (IsCustomFormStyle) ShowCustomForm();
				else ShowList();
			}
		}

		bool CanDropDown
		{
			get { return Enabled && Visible && IsHandleCreated && IsListStyle && !IsStaticSelectionMode(_selectionMode); }
		}

		void ShowCustomForm()
		{
			var e = new DropDownCustomFormInitializingEventArgs();
			InitializeDropDownCustomForm?.Invoke(this, e);
			// If no handler supplies a form, nothing opens.
			if (e.DropDownCustomForm == null) return;
			_customForm = e.DropDownCustomForm;
			_customForm.FormClosed += CustomForm_FormClosed;
			_customForm.ShowBelow(this);
		}

		void CustomForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			var form = (DropDownForm)sender;
			// The field is cleared only if this form is still the current one. The close events
			// are raised before focus returns to the editor.
			form.FormClosed -= CustomForm_FormClosed;
			if (form == _customForm) _customForm = null;
			CloseDropDownCustomForm?.Invoke(this, new DropDownCustomFormClosingEventArgs(form));
			AfterDropDownClosed?.Invoke(this, EventArgs.Empty);
			if (!IsDisposed && CanFocus) Focus();
		}

		void ShowList()
		{
			var items = _listItems.ToList();
			// An empty list opens nothing.
			if (items.Count == 0) return;
			if (_listDropDown == null)
			{
				_listBox = new ListBox { BorderStyle = System.Windows.Forms.BorderStyle.None, IntegralHeight = false, DrawMode = DrawMode.OwnerDrawFixed };
				_listBox.DrawItem += ListBox_DrawItem;
				_listBox.MouseClick += (sender, e) => PickFromList();
				_listBox.KeyDown += (sender, e) =>
				{
					if (e.KeyCode == Keys.Return) PickFromList();
					else if (e.KeyCode == Keys.Escape) _listDropDown.Close();
				};
				_listDropDown = new ToolStripDropDown { Padding = Padding.Empty, AutoClose = true };
				_listDropDown.Items.Add(new ToolStripControlHost(_listBox) { Padding = Padding.Empty, Margin = Padding.Empty, AutoSize = false });
				_listDropDown.Closed += (sender, e) => AfterDropDownClosed?.Invoke(this, EventArgs.Empty);
			}
			_listBox.Font = Font;
			_listBox.ItemHeight = Font.Height + 2;
			_listBox.Items.Clear();
			// A null item is added as an empty string because ListBox.Items rejects null. This
			// keeps the list box indexes equal to _listItems indexes.
			foreach (var item in items) _listBox.Items.Add(item ?? string.Empty);
			_listBox.SelectedIndex = SelectedIndex;

			// The width is at least the editor's width, and with auto width the widest text plus
			// 24 pixels. An editor 120 pixels wide with a 150-pixel text gives 174.
			var width = Width;
			if (DropDownAutoWidth)
				using (var graphics = CreateGraphics())
					foreach (var item in items) width = Math.Max(width, TextRenderer.MeasureText(graphics, GetItemText(item), Font).Width + 24);
			// With Font.Height 15 the ItemHeight is 17. For 20 items and MaxDropDownItems 8 the
			// height is 17 × 8 + 2 = 138; for 3 items it is 53. A MaxDropDownItems below 1 counts
			// as 1.
			var size = new Size(width, _listBox.ItemHeight * Math.Min(items.Count, Math.Max(1, MaxDropDownItems)) + 2);
			_listBox.Size = size;
			// The host has AutoSize off, so it has to be given the size as well.
			_listDropDown.Items[0].Size = size;
			// The list opens just below the editor. The list box takes the focus so that arrows,
			// Enter and Escape reach it.
			_listDropDown.Show(this, new Point(0, Height));
			_listBox.Focus();
		}

		void PickFromList()
		{
			// The index is read before the drop-down closes. It maps straight onto _listItems
			// because the list box was filled from that list in the same order.
			var index = _listBox.SelectedIndex;
			var items = _listItems.ToList();
			_listDropDown.Close();
			if (index < 0 || index >= items.Count) return;
			ChooseItem(items[index]);
			OnUserInputChanged(EventArgs.Empty);
		}

		void ListBox_DrawItem(object sender, DrawItemEventArgs e)
		{
			if (e.Index < 0) return;
			var item = _listItems.ElementAtOrDefault(e.Index);
			// A DrawItem handler replaces the default drawing completely.
			if (DrawItem != null)
			{
				DrawItem(this, new TextEditorDrawItemEventArgs(e, item));
				return;
			}
			e.DrawBackground();
			TextRenderer.DrawText(e.Graphics, GetItemText(item), e.Font, e.Bounds, (e.State & DrawItemState.Selected) != 0 ? SystemColors.HighlightText : SystemColors.WindowText, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Disposes the reused list drop-down and any custom form that is still open.
				_listDropDown?.Dispose();
				if (_customForm != null && !_customForm.IsDisposed) _customForm.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion
	}
}
