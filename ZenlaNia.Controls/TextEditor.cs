/*
 * A RichTextBox that adds permission flags, look options, a placeholder hint, auto height,
 * special-character commands and list-style key handling. Clipboard, undo and formatting shortcuts
 * go through ProcessCmdKey to `new` methods that first check the Allow… flags, ReadOnly and
 * Enabled. Text set through the Text override sets _settingText, and BeginUpdate raises
 * _updateCount. While either is active, OnTextChanged does not raise UserInputChanged; otherwise
 * it raises it only while the editor has focus. Editing commands such as Paste, Delete,
 * PerformCommand and case changes call OnUserInputChanged themselves. OnUserInputChanged also runs
 * AutoComplete for list styles that are not custom-form styles.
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
	/// <summary>
	/// The program's text box: a rich text box that can also be a combo box. With a list
	/// <see cref="DropDownStyle"/> it offers <see cref="ListItems"/> in a drop-down list and keeps the picked one
	/// in <see cref="SelectedItem"/>; with a custom-form style it asks its owner for a <see cref="DropDownForm"/>
	/// through <see cref="InitializeDropDownCustomForm"/> and reports its end through
	/// <see cref="CloseDropDownCustomForm"/>. Changes typed by the user raise <see cref="UserInputChanged"/>;
	/// changes made in code do not.
	/// </summary>
	public partial class TextEditor : RichTextBox, ITextEditor
	{
		#region Constructors

		public TextEditor()
		{
			// Starts as a single-line box without URL detection or scroll bars. FixedSingle is set
			// on the base so it matches the default of _borderStyle.
			Multiline = false;
			DetectUrls = false;
			ScrollBars = RichTextBoxScrollBars.None;
			base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			Size = new Size(150, 21);
		}

		#endregion

		#region Events

		public event EventHandler UserInputChanged;
		public event EventHandler AutoCompleted;
		public event AutoCompletingEventHandler AutoCompleting;
		public event EventHandler BeforeDropDown;
		public event EventHandler AfterDropDownClosed;
		public event DropDownCustomFormInitializingEventHandler InitializeDropDownCustomForm;
		public event DropDownCustomFormClosingEventHandler CloseDropDownCustomForm;
		public event TextEditorDrawItemEventHandler DrawItem;

		#endregion

		#region Editing permissions

		[DefaultValue(true)] public bool AllowCopy { get; set; } = true;
		[DefaultValue(true)] public bool AllowCut { get; set; } = true;
		[DefaultValue(true)] public bool AllowPaste { get; set; } = true;
		[DefaultValue(true)] public bool AllowUndo { get; set; } = true;
		[DefaultValue(true)] public bool AllowZoom { get; set; } = true;
		[DefaultValue(true)] public bool AllowContextMenu { get; set; } = true;
		[DefaultValue(false)] public bool AllowTaggedText { get; set; }
		[DefaultValue(true)] public bool AllowSpecialChars { get; set; } = true;
		/// <summary>Paste inserts plain text only, never formatting.</summary>
		[DefaultValue(false)] public bool RestrictPasteToText { get; set; }
		[DefaultValue(TextEditorEnterBehavior.None)] public TextEditorEnterBehavior EnterBehavior { get; set; }
		[DefaultValue(TextEditorContextMenuFormatOptions.Nothing)] public TextEditorContextMenuFormatOptions ContextMenuFormatOptions { get; set; }
		[DefaultValue(false)] public bool SuppressMessages { get; set; }

		SelectionMode _selectionMode = SelectionMode.One;

		[DefaultValue(SelectionMode.One)]
		public SelectionMode SelectionMode
		{
			get { return _selectionMode; }
			set
			{
				// Static modes force base.ReadOnly to true. Switching back to a non-static mode
				// does not clear it again.
				_selectionMode = value;
				if (IsStaticSelectionMode(value)) base.ReadOnly = true;
			}
		}

		/// <summary>
		/// These five modes also make OnKeyDown swallow Delete and Backspace.
		/// </summary>
		static bool IsStaticSelectionMode(SelectionMode mode)
		{
			switch (mode)
			{
				case SelectionMode.Disabled:
				case SelectionMode.DisabledAndNoFocus:
				case SelectionMode.ReadOnly:
				case SelectionMode.ReadingOnly:
				case SelectionMode.Static:
					return true;
			}
			return false;
		}

		public bool CanCopy
		{
			// PasswordChar reads the overlay box, so copying is refused while a password character
			// is set.
			get { return AllowCopy && SelectionLength > 0 && PasswordChar == '\0'; }
		}

		public bool CanCut
		{
			get { return AllowCut && !ReadOnly && Enabled && SelectionLength > 0 && PasswordChar == '\0'; }
		}

		public bool CanPaste()
		{
			// Text on the clipboard is always enough. RTF-only content counts only when
			// RestrictPasteToText is false.
			return AllowPaste && !ReadOnly && Enabled && (Clipboard.ContainsText() || (!RestrictPasteToText && Clipboard.ContainsData(DataFormats.Rtf)));
		}

		/// <summary>
		/// These are `new` members, so they apply only when the editor is used through a TextEditor
		/// reference. Calls through a RichTextBox reference reach the base members directly.
		/// </summary>
		public new bool CanUndo
		{
			get { return AllowUndo && !ReadOnly && base.CanUndo; }
		}

		public new bool CanRedo
		{
			get { return AllowUndo && !ReadOnly && base.CanRedo; }
		}

		public new void Copy()
		{
			if (CanCopy) base.Copy();
		}

		public new void Cut()
		{
			if (CanCut) base.Cut();
		}

		public new void Paste()
		{
			if (!CanPaste()) return;
			// Plain-text path. In multi-line mode NUL characters are removed. In single-line mode
			// each CRLF becomes a space, so "a\r\nb" becomes "a b", while a lone "\n" is left as
			// it is.
			if (RestrictPasteToText || !Multiline) SelectedText = (Clipboard.GetText() ?? string.Empty).Replace(Multiline ? "\0" : "\r\n", Multiline ? "" : " ");
			else base.Paste();
			OnUserInputChanged(EventArgs.Empty);
		}

		public new void Undo()
		{
			if (CanUndo) base.Undo();
		}

		public new void Redo()
		{
			if (CanRedo) base.Redo();
		}

		/// <summary>Removes the selected text.</summary>
		public void Delete()
		{
			// Does nothing when nothing is selected.
			if (ReadOnly || !Enabled || SelectionLength == 0) return;
			SelectedText = string.Empty;
			OnUserInputChanged(EventArgs.Empty);
		}

		#endregion

		#region Look

		/// <summary>
		/// The BorderStyle type here is not the WinForms one, which the code always names in full.
		/// The setter folds its values into three base styles: None/NoBorder, Fixed3D/Shadow, and
		/// FixedSingle for the rest.
		/// </summary>
		BorderStyle _borderStyle = BorderStyle.FixedSingle;

		[DefaultValue(BorderStyle.FixedSingle)]
		public new BorderStyle BorderStyle
		{
			get { return _borderStyle; }
			set
			{
				_borderStyle = value;
				switch (value)
				{
					case BorderStyle.None:
					case BorderStyle.NoBorder:
						base.BorderStyle = System.Windows.Forms.BorderStyle.None;
						break;
					case BorderStyle.Fixed3D:
					case BorderStyle.Shadow:
						base.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
						break;
					default:
						base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
						break;
				}
			}
		}

		/// <summary>Takes the back colour of the parent instead of the window colour.</summary>
		[DefaultValue(false)]
		public bool AmbientBackColor
		{
			get { return _ambientBackColor; }
			set { _ambientBackColor = value; ApplyAmbientBackColor(); }
		}
		bool _ambientBackColor;

		void ApplyAmbientBackColor()
		{
			// Copies the parent's colour once; it is called again when the parent or its colour
			// changes. Turning the flag off does not restore the old colour.
			if (_ambientBackColor && Parent != null) BackColor = Parent.BackColor;
		}

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			ApplyAmbientBackColor();
		}

		protected override void OnParentBackColorChanged(EventArgs e)
		{
			base.OnParentBackColorChanged(e);
			ApplyAmbientBackColor();
		}

		[DefaultValue(false)] public bool ShowDisabledStateAsGreyText { get; set; }

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			// Overwrites any ForeColor set before, in both directions.
			if (ShowDisabledStateAsGreyText) ForeColor = Enabled ? SystemColors.WindowText : SystemColors.GrayText;
		}

		[DefaultValue(true)] public bool ShowFocusBorder { get; set; } = true;

		bool _autoHeight;

		/// <summary>A multi-line editor grows and shrinks with its text.</summary>
		[DefaultValue(false)]
		public bool AutoHeight
		{
			get { return _autoHeight; }
			set { _autoHeight = value; AdjustHeight(); }
		}

		protected override void OnContentsResized(ContentsResizedEventArgs e)
		{
			base.OnContentsResized(e);
			// The height becomes the content height plus the border plus 1, but never less than
			// one line. With content 48, Height 30 and ClientSize.Height 26, the border is 4 and
			// the height becomes 53.
			if (_autoHeight && Multiline)
			{
				var border = Height - ClientSize.Height;
				Height = Math.Max(e.NewRectangle.Height + border + 1, PreferredSingleLineHeight);
			}
		}

		int PreferredSingleLineHeight
		{
			// Font height plus the border plus 4 pixels. With Font.Height 15 and a 4-pixel border
			// this gives 23.
			get { return Font.Height + (Height - ClientSize.Height) + 4; }
		}

		void AdjustHeight()
		{
			// Acts only for single-line boxes; multi-line height follows OnContentsResized.
			if (_autoHeight && !Multiline) Height = PreferredSingleLineHeight;
		}

		/// <summary>Sets the font of the whole text and of what is typed later.</summary>
		public void ChangeFont(Font font)
		{
			if (font == null) return;
			Font = font;
			// The selection is saved because SelectAll replaces it; SelectionFont then reaches
			// text that already carries its own fonts.
			var start = SelectionStart;
			var length = SelectionLength;
			SelectAll();
			SelectionFont = font;
			Select(start, length);
			AdjustHeight();
		}

		/// <summary>Image shown at the left of the text.</summary>
		public Image LeftIcon
		{
			get { return _leftIcon; }
			set { _leftIcon = value; ApplyLeftIcon(); }
		}
		Image _leftIcon;

		[DefaultValue(true)]
		public bool ShowLeftIcon
		{
			get { return _showLeftIcon; }
			set { _showLeftIcon = value; ApplyLeftIcon(); }
		}
		bool _showLeftIcon = true;

		PictureBox _leftIconBox;

		void ApplyLeftIcon()
		{
			// The picture box is created the first time an icon must show. After that it is only
			// hidden, never removed.
			var show = _showLeftIcon && _leftIcon != null;
			if (show && _leftIconBox == null)
			{
				_leftIconBox = new PictureBox { Dock = DockStyle.Left, SizeMode = PictureBoxSizeMode.CenterImage, Cursor = Cursors.Default };
				Controls.Add(_leftIconBox);
			}
			if (_leftIconBox == null) return;
			_leftIconBox.Image = _leftIcon;
			_leftIconBox.Width = _leftIcon == null ? 0 : _leftIcon.Width + 4;
			_leftIconBox.Visible = show;
			// SelectionIndent indents the paragraphs of the current selection, so the text starts
			// to the right of the icon.
			SelectionIndent = show ? _leftIconBox.Width : 0;
		}

		/// <summary>The label that names this editor in its dialog.</summary>
		public Control Label { get; set; }

		/// <summary>The editor itself as a rich text box, for direct formatting.</summary>
		[Browsable(false)]
		public RichTextBox RichEditor
		{
			get { return this; }
		}

		[Browsable(false)]
		public int LineCount
		{
			get { return Lines.Length; }
		}

		[Browsable(false)]
		public virtual bool ContainsCursor
		{
			// Compares in screen coordinates, so the cursor must be over the client area, not just
			// over the border.
			get { return IsHandleCreated && Visible && RectangleToScreen(ClientRectangle).Contains(Cursor.Position); }
		}

		#endregion

		#region Links

		public bool DetectLinks
		{
			get { return DetectUrls; }
			set { DetectUrls = value; }
		}

		/// <summary>Links whose target is hidden behind a text are detected too.</summary>
		[DefaultValue(false)] public bool DetectHiddenLinks { get; set; }
		[DefaultValue(true)] public bool ShowLinkTooltips { get; set; } = true;

		/// <summary>The editor looks and acts like a link label: read-only, hand cursor, underlined blue text.</summary>
		[DefaultValue(false)]
		public bool EmulateLinkLabel
		{
			get { return _emulateLinkLabel; }
			set
			{
				_emulateLinkLabel = value;
				// Turning it off only clears the flag; read-only state, cursor, colour and font
				// stay as they are.
				if (!value) return;
				base.ReadOnly = true;
				Cursor = Cursors.Hand;
				ForeColor = Color.Blue;
				Font = new Font(Font, FontStyle.Underline);
			}
		}
		bool _emulateLinkLabel;

		/// <summary>The link last clicked, or null.</summary>
		[Browsable(false)]
		public string ActiveLink { get; private set; }

		protected override void OnLinkClicked(LinkClickedEventArgs e)
		{
			// Recorded before the base raises LinkClicked, so handlers can already read
			// ActiveLink.
			ActiveLink = e.LinkText;
			base.OnLinkClicked(e);
		}

		#endregion

		#region Text

		/// <summary>
		/// True only while the Text setter runs, so OnTextChanged can tell code changes from
		/// typing.
		/// </summary>
		bool _settingText;

		public override string Text
		{
			get { return base.Text; }
			set
			{
				_settingText = true;
				// try/finally clears the flag even when the base setter throws; otherwise every
				// later change would be treated as a code change.
				try
				{
					base.Text = value;
				}
				finally
				{
					_settingText = false;
				}
				AdjustHeight();
			}
		}

		/// <summary>Gray hint shown while the editor is empty and not focused.</summary>
		public string DefaultText
		{
			get { return _defaultText; }
			// Invalidate makes the WM_PAINT handling redraw or remove the hint.
			set { _defaultText = value; Invalidate(); }
		}
		string _defaultText;

		public void SetPlaceholderText(string text)
		{
			DefaultText = text;
		}

		public void RemovePlaceholderText()
		{
			DefaultText = null;
		}

		const int WmPaint = 0x000F;

		protected override void WndProc(ref Message m)
		{
			base.WndProc(ref m);
			// The hint is drawn after the base has painted, so it sits on top. It is shown only
			// for an empty, unfocused editor. It starts after SelectionIndent so it does not cover
			// the left icon.
			if (m.Msg == WmPaint && !string.IsNullOrEmpty(_defaultText) && TextLength == 0 && !Focused)
			{
				using (var graphics = CreateGraphics())
					TextRenderer.DrawText(graphics, _defaultText, Font, new Rectangle(SelectionIndent + 1, 1, ClientSize.Width - 2, ClientSize.Height - 2), SystemColors.GrayText, TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
			}
		}

		/// <summary>The text is set back to the selected item's text when the editor is left.</summary>
		[DefaultValue(false)] public bool ResetTextOnLeave { get; set; }

		/// <summary>Separator between several entries typed into one editor.</summary>
		public char Separator { get; set; }

		[Browsable(false)]
		public bool EscapePressed { get; set; }

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			// Raises nothing during a Text assignment, inside BeginUpdate, or while another
			// control has focus.
			if (!_settingText && _updateCount == 0 && Focused) OnUserInputChanged(EventArgs.Empty);
		}

		protected virtual void OnUserInputChanged(EventArgs e)
		{
			UserInputChanged?.Invoke(this, e);
			// Handlers run first, then list styles complete the typed text.
			if (IsListStyle && !IsCustomFormStyle) AutoComplete();
		}

		/// <summary>
		/// A counter, so nested BeginUpdate calls need the same number of EndUpdate calls. After
		/// two Begins and one End it is still 1, and EndUpdate never takes it below 0.
		/// </summary>
		int _updateCount;

		public void BeginUpdate()
		{
			_updateCount++;
		}

		public void EndUpdate()
		{
			if (_updateCount > 0) _updateCount--;
		}

		/// <summary>Raises Validating and Validated as leaving the control would; false when a handler cancelled.</summary>
		public bool Validate()
		{
			// Runs Validating and Validated without any change of focus.
			var e = new CancelEventArgs();
			OnValidating(e);
			if (e.Cancel) return false;
			OnValidated(EventArgs.Empty);
			return true;
		}

		/// <summary>Index of the last <paramref name="value"/> in <paramref name="text"/> before the caret, or -1.</summary>
		public int PreviousIndexOf(string text, char value) => PreviousIndexOf(text, value, SelectionStart);

		/// <summary>Index of the last <paramref name="value"/> in <paramref name="text"/> before <paramref name="position"/>, or -1.</summary>
		public int PreviousIndexOf(string text, char value, int position)
		{
			if (string.IsNullOrEmpty(text)) return -1;
			// Searches from one before the position. For "a,b,c" at position 4, start is 3 and the
			// comma at index 3 is returned. Positions of 0 or less give -1, and positions past the
			// end are clamped.
			var start = Math.Min(position, text.Length) - 1;
			return start < 0 ? -1 : text.LastIndexOf(value, start);
		}

		public void InvokeSetText(string text)
		{
			// Each Invoke helper calls itself again on the UI thread, where InvokeRequired is
			// false.
			if (InvokeRequired) Invoke(new Action<string>(InvokeSetText), text);
			else Text = text;
		}

		public void InvokeSetRtf(string rtf)
		{
			if (InvokeRequired) Invoke(new Action<string>(InvokeSetRtf), rtf);
			else Rtf = rtf;
		}

		public string InvokeGetText()
		{
			return InvokeRequired ? (string)Invoke(new Func<string>(InvokeGetText)) : Text;
		}

		public void InvokeClear()
		{
			if (InvokeRequired) Invoke(new Action(InvokeClear));
			else Clear();
		}

		/// <summary>Inserts the image file at the caret, scaled down to at most <paramref name="maxWidth"/> pixels wide.</summary>
		public void InsertThumbnail(string imageFile, int maxWidth)
		{
			// The image is disposed after insertion, so the file is held only while it is
			// inserted.
			using (var image = Image.FromFile(imageFile))
				InsertThumbnail(image, maxWidth);
		}

		/// <summary>Inserts the image at the caret, scaled down to at most <paramref name="maxWidth"/> pixels wide.</summary>
		public void InsertThumbnail(Image image, int maxWidth)
		{
			// Never scales up, and the height follows the aspect ratio: 800×600 with maxWidth 200
			// gives 200×150. The Math.Max calls keep both size and divisor at least 1.
			var width = Math.Min(maxWidth, image.Width);
			var height = Math.Max(1, image.Height * width / Math.Max(1, image.Width));
			using (var thumbnail = new Bitmap(image, width, height))
			{
				// Insertion goes through the clipboard, so its old content is saved and put back.
				// base.Paste skips the AllowPaste and RestrictPasteToText checks of the `new`
				// Paste.
				var data = Clipboard.GetDataObject();
				Clipboard.SetImage(thumbnail);
				base.Paste();
				if (data != null) Clipboard.SetDataObject(data);
			}
		}

		/// <summary>Changes the case of the selected text.</summary>
		public void ChangeSelectionTextCase(TextCaseType textCaseType)
		{
			if (ReadOnly || SelectionLength == 0) return;
			var start = SelectionStart;
			var length = SelectionLength;
			var text = SelectedText;
			var culture = CultureInfo.CurrentCulture;
			switch (textCaseType)
			{
				case TextCaseType.UpperCase: text = text.ToUpper(culture); break;
				case TextCaseType.LowerCase: text = text.ToLower(culture); break;
				// Lowering first matters because ToTitleCase leaves words that are all upper case
				// as they are.
				case TextCaseType.Initials: text = culture.TextInfo.ToTitleCase(text.ToLower(culture)); break;
			}
			SelectedText = text;
			// Reselects the same range; the new text has the same length.
			Select(start, length);
			OnUserInputChanged(EventArgs.Empty);
		}

		#endregion

		#region Zoom

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			// Only Ctrl+wheel is blocked, which is RichTextBox's zoom gesture; plain scrolling
			// still works.
			if (!AllowZoom && (ModifierKeys & Keys.Control) != 0) return;
			base.OnMouseWheel(e);
		}

		#endregion

		#region Keys and commands

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Returning true even when a check blocks the action stops the base from running its
			// own clipboard or undo handling.
			switch (keyData)
			{
				case Keys.Control | Keys.C:
				case Keys.Control | Keys.Insert:
					Copy();
					return true;
				case Keys.Control | Keys.X:
				case Keys.Shift | Keys.Delete:
					Cut();
					return true;
				case Keys.Control | Keys.V:
				case Keys.Shift | Keys.Insert:
					Paste();
					return true;
				case Keys.Control | Keys.Z:
					Undo();
					return true;
				case Keys.Control | Keys.Y:
					Redo();
					return true;
				case Keys.Alt | Keys.Down:
				case Keys.F4:
					// Without a drop-down style these keys go on to the base.
					if (DropDownStyle != DropDownStyle.None)
					{
						DroppedDown = !DroppedDown;
						return true;
					}
					break;
				case Keys.Control | Keys.B:
				case Keys.Control | Keys.I:
				case Keys.Control | Keys.U:
					// Swallowed when no format options are set, so the base's own formatting
					// shortcuts do not apply either.
					if (ContextMenuFormatOptions == TextEditorContextMenuFormatOptions.Nothing) return true;
					ToggleStyle(keyData == (Keys.Control | Keys.B) ? FontStyle.Bold : keyData == (Keys.Control | Keys.I) ? FontStyle.Italic : FontStyle.Underline);
					return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		void ToggleStyle(FontStyle style)
		{
			if (ReadOnly) return;
			// SelectionFont is null for a selection with mixed fonts; the control font is used
			// then. XOR turns the one style on or off.
			var font = SelectionFont ?? Font;
			SelectionFont = new Font(font, font.Style ^ style);
			OnUserInputChanged(EventArgs.Empty);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Only set here, never cleared.
			if (e.KeyCode == Keys.Escape) EscapePressed = true;
			if (e.KeyCode == Keys.Return && !e.Handled)
			{
				// New-line behaviours let Enter through. Next-control behaviours suppress it and
				// move focus. Accept behaviours suppress it and click the form's AcceptButton. Any
				// other value suppresses Enter unless the box is multi-line with EnterBehavior
				// None.
				switch (EnterBehavior)
				{
					case TextEditorEnterBehavior.EnterKeyCreatesNewLine:
					case TextEditorEnterBehavior.InsertNewLine:
					case TextEditorEnterBehavior.NewLine:
						break;
					case TextEditorEnterBehavior.FocusNextControl:
					case TextEditorEnterBehavior.SelectNextControl:
					case TextEditorEnterBehavior.NextContolWithoutReturn:
						e.SuppressKeyPress = true;
						Parent?.SelectNextControl(this, true, true, true, true);
						break;
					case TextEditorEnterBehavior.Accept:
					case TextEditorEnterBehavior.AcceptButton:
					case TextEditorEnterBehavior.PressAcceptButton:
						e.SuppressKeyPress = true;
						(FindForm()?.AcceptButton)?.PerformClick();
						break;
					default:
						if (!Multiline || EnterBehavior != TextEditorEnterBehavior.None) e.SuppressKeyPress = true;
						break;
				}
			}
			// Static selection modes block deleting keys even if ReadOnly was cleared later.
			if (IsStaticSelectionMode(_selectionMode) && (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)) e.SuppressKeyPress = true;
			base.OnKeyDown(e);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (IsListOnlyStyle && !char.IsControl(e.KeyChar))
			{
				// A pure list takes typed letters to pick the next item starting with them.
				e.Handled = true;
				SelectNextItemStartingWith(e.KeyChar.ToString());
			}
			base.OnKeyPress(e);
		}

		protected override void OnLeave(EventArgs e)
		{
			// Runs before base.OnLeave, so Leave handlers see the reset or committed text. The
			// selected item's text wins over committing typed text.
			if (ResetTextOnLeave) Text = _selectedItem == null ? string.Empty : GetItemText(_selectedItem);
			else if (IsListStyle && !IsCustomFormStyle) CommitTypedText();
			base.OnLeave(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// A right click with context menus off is not passed to the base, so MouseDown
			// handlers do not see it.
			if (e.Button == MouseButtons.Right && !AllowContextMenu) return;
			base.OnMouseDown(e);
		}

		/// <summary>Runs an edit command by tool key: the "SpecialChars…" keys insert or wrap with special characters.</summary>
		public void PerformCommand(string key)
		{
			// Unknown keys fall to the default case and return before UserInputChanged is raised.
			if (ReadOnly || !Enabled || string.IsNullOrEmpty(key) || !AllowSpecialChars) return;

			switch (key)
			{
				case "SpecialCharsBrackets": Wrap("[", "]"); break;
				case "SpecialCharsBracketsWithEllipsis": Insert("[…]"); break;
				case "SpecialCharsParentheses": Wrap("(", ")"); break;
				case "SpecialCharsParenthesesWithEllipsis": Insert("(…)"); break;
				case "SpecialCharsGuillemets": Wrap("«", "»"); break;
				case "SpecialCharsGuillemetsGerman": Wrap("»", "«"); break;
				case "SpecialCharsGuillemetsSingle": Wrap("‹", "›"); break;
				case "SpecialCharsGuillemetsSingleGerman": Wrap("›", "‹"); break;
				case "SpecialCharsLowerUpperQuotes": Wrap("„", "“"); break;
				case "SpecialCharsLowerUpperQuotesSingle": Wrap("‚", "‘"); break;
				case "SpecialCharsUpperQuotes": Wrap("“", "”"); break;
				case "SpecialCharsUpperQuotesSingle": Wrap("‘", "’"); break;
				case "SpecialCharsDash": Insert("–"); break;
				case "SpecialCharsEllipsis": Insert("…"); break;
				case "SpecialCharsHalf": Insert("½"); break;
				case "SpecialCharsOneQuarter": Insert("¼"); break;
				case "SpecialCharsOneThird": Insert("⅓"); break;
				case "SpecialCharsNonBreakingHyphen": Insert("\u2011"); break;
				case "SpecialCharsNonBreakingSpace": Insert("\u00A0"); break;
				case "SpecialCharsSoftHyphen": Insert("\u00AD"); break;
				case "SpecialCharsZeroWidthBreakOpportunity":
				case "SpecialCharsZeroWidthBreakingOpportunity": Insert("\u200B"); break;
				case "SpecialCharsConvertTextToUnicodeCharacter": ConvertTextToUnicodeCharacter(); break;
				default: return;
			}
			OnUserInputChanged(EventArgs.Empty);
		}

		void Insert(string text)
		{
			SelectedText = text;
		}

		void Wrap(string open, string close)
		{
			var start = SelectionStart;
			var inner = SelectedText;
			SelectedText = open + inner + close;
			// With nothing selected the caret lands between the pair, e.g. "(|)".
			if (inner.Length == 0) Select(start + open.Length, 0);
		}

		/// <summary>Replaces the hexadecimal code before the caret (or the selected one) by its character, e.g. "20AC" by "€".</summary>
		void ConvertTextToUnicodeCharacter()
		{
			if (SelectionLength == 0)
			{
				var end = SelectionStart;
				var start = end;
				while (start > 0 && end - start < 6 && Uri.IsHexDigit(Text[start - 1])) start--;
				Select(start, end - start);
			}
			int code;
			// Empty selections, non-hex text and codes above 0x10FFFF leave the text unchanged.
			if (SelectionLength == 0 || !int.TryParse(SelectedText, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code) || code > 0x10FFFF) return;
			SelectedText = char.ConvertFromUtf32(code);
		}

		#endregion

		#region Localization

		public void Localize()
		{
			Localize(CultureInfo.CurrentUICulture);
		}

		/// <summary>Refreshes the item texts for the culture; the selected item keeps its place.</summary>
		public void Localize(CultureInfo culture)
		{
			// The text is rewritten only while the user is not typing in the editor, so focused
			// input is kept.
			if (_selectedItem != null && !Focused) Text = GetItemText(_selectedItem);
		}

		#endregion
	}
}
