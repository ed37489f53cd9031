/*
 * Carries the item chosen during auto-completion, its text and a selection range that handlers may
 * adjust. The setters silently ignore out-of-range values instead of throwing.
 */
using System;

namespace ZenlaNia.Installer.Controls
{
	internal class AutoCompletingEventArgs : EventArgs
	{
		#region Constructor

		internal AutoCompletingEventArgs(object selectedItem)
		{
			_selectedItem = selectedItem;

			// A null item gives an empty Text, so the selection setters can always read
			// _text.Length.
			if (_selectedItem == null)
			{
				_text = String.Empty;
				return;
			}

			_text = selectedItem.ToString();
		}

		#endregion
		#region Properties

		internal object SelectedItem
		{
			get { return _selectedItem; }
		}

		internal int SelectionLength
		{
			get { return _selectionLength; }
			set
			{
				// The range is checked against the current SelectionStart, so set SelectionStart
				// first. For example, with Text "abcde" and a start of 2, lengths -1 to 3 are
				// accepted.
				if (value >= -1 && value <= _text.Length - _selectionStart)
				{
					_selectionLength = value;
				}
			}
		}

		internal int SelectionStart
		{
			get { return _selectionStart; }
			set
			{
				if (value >= -1 && value <= _text.Length)
				{
					_selectionStart = value;
				}
			}
		}

		internal string Text
		{
			get { return _text; }
			set
			{
				if (value == null)
				{
					_text = String.Empty;
					return;
				}

				_text = value;
			}
		}

		private object _selectedItem;
		private string _text;
		private int _selectionLength = -1;
		private int _selectionStart = -1;

		#endregion
	}
}
