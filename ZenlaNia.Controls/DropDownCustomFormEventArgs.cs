using System;

namespace ZenlaNia.Controls
{
	/// <summary>
	/// Raised before a <see cref="TextEditor"/> with a custom drop-down opens it: the handler creates the form
	/// to show and puts it into <see cref="DropDownCustomForm"/>. Left null, nothing drops down.
	/// </summary>
	public class DropDownCustomFormInitializingEventArgs : EventArgs
	{
		public DropDownForm DropDownCustomForm { get; set; }
	}

	/// <summary>Raised after the custom drop-down of a <see cref="TextEditor"/> closed; its DialogResult tells how.</summary>
	public class DropDownCustomFormClosingEventArgs : EventArgs
	{
		public DropDownCustomFormClosingEventArgs(DropDownForm dropDownCustomForm)
		{
			DropDownCustomForm = dropDownCustomForm;
		}

		public DropDownForm DropDownCustomForm { get; }
	}

	public delegate void DropDownCustomFormInitializingEventHandler(object sender, DropDownCustomFormInitializingEventArgs e);
	public delegate void DropDownCustomFormClosingEventHandler(object sender, DropDownCustomFormClosingEventArgs e);

	/// <summary>Raised for each list item a <see cref="TextEditor"/> draws in its drop-down list.</summary>
	public class TextEditorDrawItemEventArgs : System.Windows.Forms.DrawItemEventArgs
	{
		public TextEditorDrawItemEventArgs(System.Windows.Forms.DrawItemEventArgs e, object item)
			: base(e.Graphics, e.Font, e.Bounds, e.Index, e.State, e.ForeColor, e.BackColor)
		{
			Item = item;
		}

		public object Item { get; }

		/// <summary>Set by a handler that drew the item itself.</summary>
		public bool Handled { get; set; }

		public bool Selected
		{
			get { return (State & System.Windows.Forms.DrawItemState.Selected) != 0; }
		}
	}

	public delegate void TextEditorDrawItemEventHandler(object sender, TextEditorDrawItemEventArgs e);
}
