/*
 * Wraps a WordProcessorControl that fills the control, under a search strip docked to the top that
 * starts hidden. Text typed in the strip is found by FindNext, from the arrow buttons or Enter and
 * Shift+Enter. The search starts after or before the editor's current selection, wraps around the
 * text and selects the match. Content, dirty state, update batching and ISupportInitialize calls
 * are passed straight to the editor, and focus given to this control moves on to it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZenlaNia.Controls.WordProcessor
{
	/// <summary>
	/// A <see cref="WordProcessorControl"/> (<see cref="Editor"/>) with a search panel above it that finds text in the editor.
	/// Loading goes through <see cref="SetRtf"/> and <see cref="SetText"/>, which report no change.
	/// </summary>
	public class WordProcessorControlEx : UserControl, ISupportInitialize
	{
		#region Constructors

		readonly Panel _searchPanel;
		readonly System.Windows.Forms.TextBox _searchBox;

		public WordProcessorControlEx()
		{
			Editor = new WordProcessorControl { Dock = DockStyle.Fill, BorderStyle = ZenlaNia.Controls.BorderStyle.None };
			// Re-raises the editor's mouse-up as this control's own, shifting the point by the
			// editor's offset so it is in this control's coordinates; with the strip shown, the
			// editor's Top is the strip height.
			Editor.MouseUp += (sender, e) => OnMouseUp(new MouseEventArgs(e.Button, e.Clicks, e.X + Editor.Left, e.Y + Editor.Top, e.Delta));

			_searchBox = new System.Windows.Forms.TextBox { Dock = DockStyle.Fill };
			_searchBox.KeyDown += SearchBox_KeyDown;
			var next = new System.Windows.Forms.Button { Text = "▼", Dock = DockStyle.Right, Width = 24 };
			next.Click += (sender, e) => FindNext(true);
			var previous = new System.Windows.Forms.Button { Text = "▲", Dock = DockStyle.Right, Width = 24 };
			previous.Click += (sender, e) => FindNext(false);
			var close = new System.Windows.Forms.Button { Text = "×", Dock = DockStyle.Right, Width = 24 };
			close.Click += (sender, e) => IsSearchPanelVisible = false;
			// Two pixels of padding on each side, so the strip's height is the text box's
			// preferred height plus 4.
			_searchPanel = new Panel { Dock = DockStyle.Top, Height = _searchBox.PreferredHeight + 4, Padding = new Padding(2), Visible = false };
			// Docked controls lay out from the last added backwards, so the close button takes the
			// right edge, then down, then up, and the text box fills what is left.
			_searchPanel.Controls.Add(_searchBox);
			_searchPanel.Controls.Add(previous);
			_searchPanel.Controls.Add(next);
			_searchPanel.Controls.Add(close);

			// Added last, the search strip docks first and takes the top, and the editor fills the
			// area below it.
			Controls.Add(Editor);
			Controls.Add(_searchPanel);
			Size = new Size(300, 150);
		}

		#endregion

		#region Editor

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public WordProcessorControl Editor { get; }

		[DefaultValue("")]
		public string Rtf
		{
			get { return Editor.Rtf; }
			set
			{
				// Null or empty text loads with ComplexityLevel.None; any other text keeps the
				// editor's current Complexity.
				Editor.LoadContent(value, value == null || value.Length == 0 ? ZenlaNia.WordProcessing.ComplexityLevel.None : Editor.Complexity);
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Dirty
		{
			get { return Editor.Dirty; }
			set { Editor.Dirty = value; }
		}

		public void SetRtf(string rtf, ZenlaNia.WordProcessing.ComplexityLevel textComplexity, Enum textSourceTextFormat, Enum editMode)
		{
			Editor.SetRtf(rtf, textComplexity, textSourceTextFormat, editMode);
		}

		public void SetText(string text, Enum permission)
		{
			Editor.SetText(text, permission);
		}

		public void BeginUpdate()
		{
			Editor.BeginUpdate();
		}

		public void EndUpdate()
		{
			Editor.EndUpdate();
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			Editor.Focus();
		}

		#endregion

		#region Search panel

		[DefaultValue(false)]
		public bool IsSearchPanelVisible
		{
			get { return _searchPanel.Visible; }
			set
			{
				// Returning when nothing changes keeps a repeated show from overwriting the search
				// text or moving focus.
				if (_searchPanel.Visible == value) return;
				_searchPanel.Visible = value;
				if (value)
				{
					// Only a selection without a line break is copied into the box; otherwise the
					// previous search text stays.
					if (Editor.SelectionLength > 0 && !Editor.SelectedText.Contains("\n")) _searchBox.Text = Editor.SelectedText;
					_searchBox.Focus();
					_searchBox.SelectAll();
				}
				else Editor.Focus();
			}
		}

		void SearchBox_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Enter:
					// Shift+Enter searches backward; suppressing the key press keeps it from
					// reaching the text box.
					FindNext(!e.Shift);
					e.SuppressKeyPress = true;
					break;
				case Keys.Escape:
					IsSearchPanelVisible = false;
					e.SuppressKeyPress = true;
					break;
			}
		}

		/// <summary>Selects the next (or previous) place of the search text in the editor, starting over at the end.</summary>
		bool FindNext(bool forward)
		{
			var text = _searchBox.Text;
			if (string.IsNullOrEmpty(text) || Editor.TextLength == 0) return false;
			int found;
			if (forward)
			{
				// Search begins just past the selection so the same match isn't found again: a
				// match at 10 with length 3 resumes at 13. If nothing follows, it restarts at 0,
				// unless start was already 0 and the whole text was searched.
				var start = Math.Min(Editor.TextLength, Editor.SelectionStart + Editor.SelectionLength);
				found = Editor.Find(text, start, RichTextBoxFinds.None);
				if (found < 0 && start > 0) found = Editor.Find(text, 0, RichTextBoxFinds.None);
			}
			else
			{
				var end = Editor.SelectionStart;
				// Backward search looks before the selection start and takes the match nearest it;
				// with none, or the caret at 0, it searches the whole text backward, wrapping to
				// the last match.
				found = end > 0 ? Editor.Find(text, 0, end, RichTextBoxFinds.Reverse) : -1;
				if (found < 0) found = Editor.Find(text, 0, Editor.TextLength, RichTextBoxFinds.Reverse);
			}
			if (found < 0) return false;
			// A miss returns false above and leaves the selection as it was.
			Editor.Select(found, text.Length);
			Editor.ScrollToCaret();
			return true;
		}

		#endregion

		#region ISupportInitialize

		public void BeginInit()
		{
			Editor.BeginInit();
		}

		public void EndInit()
		{
			Editor.EndInit();
		}

		#endregion
	}
}
