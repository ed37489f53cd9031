using System;

namespace ZenlaNia.Controls
{
	/// <summary>
	/// Raised when a <see cref="TextEditor"/> is about to complete the typed text with a list item. The handler
	/// may change the text and the selection the editor then shows.
	/// </summary>
	public class AutoCompletingEventArgs : EventArgs
	{
		public AutoCompletingEventArgs(object selectedItem, string text)
		{
			SelectedItem = selectedItem;
			_text = text ?? string.Empty;
		}

		public object SelectedItem { get; }

		string _text;

		/// <summary>The completed text; null is taken as empty.</summary>
		public string Text
		{
			get { return _text; }
			set { _text = value ?? string.Empty; }
		}

		int _selectionStart = -1;

		/// <summary>Start of the selection after completion, or -1 for the end of the text. Values outside the text are ignored.</summary>
		public int SelectionStart
		{
			get { return _selectionStart; }
			set { if (value >= -1 && value <= _text.Length) _selectionStart = value; }
		}

		int _selectionLength = -1;

		/// <summary>Length of the selection after completion, or -1 for none. Set SelectionStart first.</summary>
		public int SelectionLength
		{
			get { return _selectionLength; }
			set { if (value >= -1 && value <= _text.Length - Math.Max(0, _selectionStart)) _selectionLength = value; }
		}

		public bool Cancel { get; set; }
	}

	public delegate void AutoCompletingEventHandler(object sender, AutoCompletingEventArgs e);
}
