/*
 * Converts between the editor's formatting and a small tag markup, overlays a plain TextBox for
 * password and plain input, and opens a modal zoom dialog. SetTaggedText puts the untagged text in
 * first and then formats run by run. GetTaggedText reads the formatting back one character at a
 * time and rebuilds tags only where the formatting changes, so the two escape and unescape the
 * same three entities. The overlay box and the editor copy text to each other through two
 * TextChanged handlers, and the equality checks in both stop them from calling each other
 * endlessly. Both text paths run inside BeginUpdate or with _settingText set, so OnTextChanged
 * does not report them as user input.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ZenlaNia.Controls
{
	/// <summary>Tagged text, the password mode and the zoom window of <see cref="TextEditor"/>.</summary>
	public partial class TextEditor
	{
		#region Tagged text

		/// <summary>
		/// The text with its formatting as tags: &lt;b&gt;, &lt;i&gt;, &lt;u&gt;, &lt;sup&gt; and &lt;sub&gt;. Setting it
		/// applies the tags as formatting; "&lt;" in the text itself is written "&amp;lt;".
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string TaggedText
		{
			get { return GetTaggedText(); }
			set { SetTaggedText(value ?? string.Empty); }
		}

		/// <summary>
		/// Only these five tag names count, in any letter case. Other angle-bracket text such as
		/// "&lt;x&gt;" stays in the text as typed.
		/// </summary>
		static readonly Regex TagRegex = new Regex("<(/?)(b|i|u|sup|sub)>", RegexOptions.IgnoreCase);

		void SetTaggedText(string tagged)
		{
			// Raising the update count keeps OnTextChanged from raising UserInputChanged while the
			// text and its formatting are rebuilt.
			BeginUpdate();
			try
			{
				// "&lt;" and "&gt;" are decoded before "&amp;", so "&amp;lt;" ends up as the
				// literal text "&lt;" and is not turned into "<".
				Text = TagRegex.Replace(tagged, string.Empty).Replace("&lt;", "<").Replace("&gt;", ">").Replace("&amp;", "&");
				// Clears old formatting over the whole text, so later steps only need to format
				// the runs that are not regular.
				SelectAll();
				SelectionFont = Font;
				SelectionCharOffset = 0;

				// position counts characters in the plain text; index walks the tagged string.
				// Each segment is unescaped in the same way as the full text, so the two stay
				// aligned.
				var position = 0;
				var style = FontStyle.Regular;
				var offset = 0;
				var index = 0;
				while (index < tagged.Length)
				{
					var match = TagRegex.Match(tagged, index);
					var end = match.Success ? match.Index : tagged.Length;
					var plain = tagged.Substring(index, end - index).Replace("&lt;", "<").Replace("&gt;", ">").Replace("&amp;", "&");
					// Regular runs with no offset are skipped, because the reset above already
					// formats them.
					if (plain.Length > 0 && (style != FontStyle.Regular || offset != 0))
					{
						Select(position, plain.Length);
						SelectionFont = new Font(Font, style);
						SelectionCharOffset = offset;
					}
					position += plain.Length;
					if (!match.Success) break;

					// A closing tag clears only its own flag, and nesting is not counted. In
					// "<b><b>x</b>y" the y is not bold. "sup" and "sub" share one offset, so
					// either closing tag resets it to 0.
					var closing = match.Groups[1].Value == "/";
					switch (match.Groups[2].Value.ToLowerInvariant())
					{
						case "b": style = closing ? style & ~FontStyle.Bold : style | FontStyle.Bold; break;
						case "i": style = closing ? style & ~FontStyle.Italic : style | FontStyle.Italic; break;
						case "u": style = closing ? style & ~FontStyle.Underline : style | FontStyle.Underline; break;
						// The raise is a third of the font height. For Font.Height 15 this gives
						// +5 pixels for sup and -5 for sub.
						case "sup": offset = closing ? 0 : Font.Height / 3; break;
						case "sub": offset = closing ? 0 : -Font.Height / 3; break;
					}
					index = match.Index + match.Length;
				}
				// Leaves a collapsed caret at the end instead of the last run's selection.
				Select(TextLength, 0);
			}
			finally
			{
				// In finally, so the update count drops even when formatting throws.
				EndUpdate();
			}
		}

		/// <summary>
		/// Strikeout is dropped, and every positive or negative char offset becomes a single sup or
		/// sub. For bold "a" followed by bold-italic "b", the result is
		/// "&lt;b&gt;a&lt;/b&gt;&lt;b&gt;&lt;i&gt;b&lt;/i&gt;&lt;/b&gt;": every tag is closed and
		/// reopened at each change.
		/// </summary>
		string GetTaggedText()
		{
			var text = Text;
			if (!AllowTaggedText && !Multiline && text.Length == 0) return string.Empty;
			var builder = new StringBuilder();
			// The selection is moved over each character in turn, so it is saved here and restored
			// before returning.
			var start = SelectionStart;
			var length = SelectionLength;
			var style = FontStyle.Regular;
			var offset = 0;
			for (var i = 0; i < text.Length; i++)
			{
				Select(i, 1);
				// Falls back to the control font when SelectionFont is null.
				var font = SelectionFont ?? Font;
				var charStyle = font.Style & (FontStyle.Bold | FontStyle.Italic | FontStyle.Underline);
				var charOffset = Math.Sign(SelectionCharOffset);
				if (charStyle != style || charOffset != offset)
				{
					builder.Append(CloseTags(style, offset));
					builder.Append(OpenTags(charStyle, charOffset));
					style = charStyle;
					offset = charOffset;
				}
				var c = text[i];
				// Escapes "&" as well, so the markup can be read back by SetTaggedText.
				builder.Append(c == '<' ? "&lt;" : c == '>' ? "&gt;" : c == '&' ? "&amp;" : c.ToString());
			}
			builder.Append(CloseTags(style, offset));
			Select(start, length);
			return builder.ToString();
		}

		static string OpenTags(FontStyle style, int offset)
		{
			// The opening order is b, i, u, then sup or sub. CloseTags uses the reverse order so
			// the tags nest properly.
			return ((style & FontStyle.Bold) != 0 ? "<b>" : "") + ((style & FontStyle.Italic) != 0 ? "<i>" : "") + ((style & FontStyle.Underline) != 0 ? "<u>" : "") + (offset > 0 ? "<sup>" : offset < 0 ? "<sub>" : "");
		}

		static string CloseTags(FontStyle style, int offset)
		{
			return (offset > 0 ? "</sup>" : offset < 0 ? "</sub>" : "") + ((style & FontStyle.Underline) != 0 ? "</u>" : "") + ((style & FontStyle.Italic) != 0 ? "</i>" : "") + ((style & FontStyle.Bold) != 0 ? "</b>" : "");
		}

		#endregion

		#region Password and plain text box

		/// <summary>
		/// Stays null until the TextBox getter is first read. PasswordChar and OnGotFocus check for
		/// null so they do not create it.
		/// </summary>
		System.Windows.Forms.TextBox _textBox;

		/// <summary>
		/// Plain text box laid over the editor, for passwords and aligned single-line input. Its text is the
		/// editor's text.
		/// </summary>
		[Browsable(false)]
		public System.Windows.Forms.TextBox TextBox
		{
			get
			{
				if (_textBox == null)
				{
					// Text, Font, ReadOnly and MaxLength are copied only once, here. Only the text
					// is kept in sync later.
					_textBox = new System.Windows.Forms.TextBox { Dock = DockStyle.Fill, BorderStyle = System.Windows.Forms.BorderStyle.None, Text = Text, Font = Font, ReadOnly = ReadOnly, MaxLength = MaxLength };
					_textBox.TextChanged += (sender, e) =>
					{
						// Assigning base.Text skips the Text override. The editor itself is not
						// Focused while the box is, so OnTextChanged stays silent, and user input
						// is reported from this handler instead.
						if (base.Text == _textBox.Text) return;
						base.Text = _textBox.Text;
						if (_textBox.Focused) OnUserInputChanged(EventArgs.Empty);
					};
					// The box's own event args are passed on. Setting SuppressKeyPress in
					// OnKeyDown (Enter behaviour) therefore acts on the box's key.
					_textBox.KeyDown += (sender, e) => OnKeyDown(e);
					_textBox.Enter += (sender, e) => OnEnter(e);
					_textBox.Leave += (sender, e) => OnLeave(e);
					Controls.Add(_textBox);
					TextChanged += (sender, e) => { if (_textBox.Text != base.Text) _textBox.Text = base.Text; };
				}
				return _textBox;
			}
		}

		/// <summary>Character shown in place of each typed character; '\0' shows the text.</summary>
		[DefaultValue('\0')]
		public char PasswordChar
		{
			// Reading this never creates the box; without one there is no password character.
			get { return _textBox == null ? '\0' : _textBox.PasswordChar; }
			set
			{
				// Clearing the character before any box exists creates nothing. Any other value
				// creates the box and shows it over the editor.
				if (value == '\0' && _textBox == null) return;
				TextBox.PasswordChar = value;
			}
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			// Sends focus on to the overlay so that typing reaches it and not the hidden rich text
			// underneath.
			if (_textBox != null && _textBox.Visible) _textBox.Focus();
		}

		#endregion

		#region Zoom window

		/// <summary>Opens the text in a larger window; what is changed there comes back into the editor.</summary>
		public void Zoom()
		{
			if (!AllowZoom) return;
			// The title is the label's text, or the owning form's text when there is no label. The
			// form and its controls are disposed when the using block ends.
			using (var form = new Form { Text = Label != null ? Label.Text : FindForm()?.Text, Size = new Size(600, 400), StartPosition = FormStartPosition.CenterParent, ShowInTaskbar = false, MinimizeBox = false })
			{
				// AllowZoom is off, so calling Zoom on the inner editor does nothing.
				var editor = new TextEditor { Dock = DockStyle.Fill, Multiline = true, ScrollBars = RichTextBoxScrollBars.Vertical, ReadOnly = ReadOnly, Font = Font, EnterBehavior = TextEditorEnterBehavior.EnterKeyCreatesNewLine, AllowZoom = false };
				// Rtf is copied instead of Text so that formatting survives the round trip.
				editor.Rtf = Rtf;
				var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Padding = new Padding(6) };
				var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
				var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
				// The panel flows right to left, so Cancel, added first, sits at the far right
				// with OK to its left.
				buttons.Controls.Add(cancel);
				buttons.Controls.Add(ok);
				form.Controls.Add(editor);
				form.Controls.Add(buttons);
				form.AcceptButton = ok;
				form.CancelButton = cancel;
				// Changes are copied back only after OK, into a writable editor, and only when the
				// RTF actually differs.
				if (form.ShowDialog(FindForm()) == DialogResult.OK && !ReadOnly && editor.Rtf != Rtf)
				{
					Rtf = editor.Rtf;
					OnUserInputChanged(EventArgs.Empty);
				}
			}
		}

		#endregion
	}
}
