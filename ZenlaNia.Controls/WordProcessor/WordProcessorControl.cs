using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ZenlaNia.Controls.WordProcessor
{
	/// <summary>
	/// The program's word processor: a multi-line <see cref="TextEditor"/> that edits rich text. It reports its first
	/// change (or every change) through <see cref="Modified"/> and keeps <see cref="Dirty"/>, carries out the numbered
	/// commands of the formatting toolbars through <see cref="Command"/> and reports their state through
	/// <see cref="TerMenuSelect2(int)"/> and <see cref="TerMenuEnable2(int)"/>. Sizes are given in twips (1/1440 inch).
	/// </summary>
	public partial class WordProcessorControl : TextEditor, ISupportInitialize
	{
		#region Constructors

		public WordProcessorControl()
		{
			Multiline = true;
			AcceptsTab = true;
			WordWrap = true;
			ScrollBars = RichTextBoxScrollBars.Vertical;
			EnterBehavior = TextEditorEnterBehavior.NewLine;
			ContextMenuFormatOptions = TextEditorContextMenuFormatOptions.Bold | TextEditorContextMenuFormatOptions.Italic | TextEditorContextMenuFormatOptions.Underline;
			Size = new Size(300, 150);
			Selection = new WordProcessorSelection(this);
		}

		#endregion

		#region Events

		public delegate void EventModified(object sender);
		public delegate void EventUpdateToolbar(object sender);

		/// <summary>The text or its formatting was changed; with <see cref="NotifyFirstChangeOnly"/> only the first change after loading or saving.</summary>
		public new event EventModified Modified;

		/// <summary>The selection or the formatting at the caret changed, so toolbars should show the new state.</summary>
		public event EventUpdateToolbar UpdateToolbar;

		#endregion

		#region Content and changes

		int _loading;

		[DefaultValue(false)] public bool NotifyFirstChangeOnly { get; set; }

		/// <summary>The content was changed since it was last loaded or since <see cref="Dirty"/> was set back to false.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Dirty { get; set; }

		[Browsable(false)]
		public bool IsEmpty
		{
			get { return string.IsNullOrWhiteSpace(Text); }
		}

		/// <summary>How much formatting the loaded text holds.</summary>
		[Browsable(false)]
		public ZenlaNia.WordProcessing.ComplexityLevel Complexity { get; private set; }

		/// <summary>Loads <paramref name="rtf"/> (or plain text when it is none) without reporting a change.</summary>
		/// <param name="permission">The project permission: the text can be edited only when it is ReadWrite.</param>
		public void SetRtf(string rtf, ZenlaNia.WordProcessing.ComplexityLevel complexity, Enum sourceFormat, Enum permission)
		{
			LoadContent(rtf, complexity);
			ApplyPermission(permission);
		}

		/// <summary>Loads plain <paramref name="text"/> without reporting a change.</summary>
		public void SetText(string text, Enum permission)
		{
			LoadContent(text, ZenlaNia.WordProcessing.ComplexityLevel.None);
			ApplyPermission(permission);
		}

		/// <summary>Puts RTF or plain text into the editor as unchanged content.</summary>
		internal void LoadContent(string content, ZenlaNia.WordProcessing.ComplexityLevel complexity)
		{
			_loading++;
			try
			{
				if (!string.IsNullOrEmpty(content) && content.TrimStart().StartsWith(@"{\rtf", StringComparison.Ordinal)) Rtf = content;
				else Text = content ?? string.Empty;
				Complexity = complexity;
				Dirty = false;
				Select(0, 0);
			}
			finally
			{
				_loading--;
			}
			OnUpdateToolbar();
		}

		void ApplyPermission(Enum permission)
		{
			ReadOnlyMode = permission == null || !string.Equals(permission.ToString(), "ReadWrite", StringComparison.Ordinal);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			if (_loading == 0) OnModified();
		}

		protected virtual void OnModified()
		{
			if (_loading > 0) return;
			var first = !Dirty;
			Dirty = true;
			if (first || !NotifyFirstChangeOnly) Modified?.Invoke(this);
		}

		protected virtual void OnUpdateToolbar()
		{
			UpdateToolbar?.Invoke(this);
		}

		protected override void OnSelectionChanged(EventArgs e)
		{
			base.OnSelectionChanged(e);
			if (_loading == 0) OnUpdateToolbar();
		}

		/// <summary>Pastes the clipboard with its formatting.</summary>
		public void PasteRtf()
		{
			if (ReadOnly || !Enabled) return;
			if (Clipboard.ContainsData(DataFormats.Rtf)) base.Paste(DataFormats.GetFormat(DataFormats.Rtf));
			else if (Clipboard.ContainsText()) SelectedText = Clipboard.GetText();
			OnModified();
		}

		/// <summary>Pastes the clipboard as plain text.</summary>
		public void PasteText()
		{
			if (ReadOnly || !Enabled || !Clipboard.ContainsText()) return;
			SelectedText = Clipboard.GetText().Replace("\0", string.Empty);
			OnModified();
		}

		/// <summary>Gives the selected text (or all text) the default font back, without offsets, colours or paragraph formats.</summary>
		public void ResetFormatting()
		{
			if (ReadOnly) return;
			var start = SelectionStart;
			var length = SelectionLength;
			if (length == 0) SelectAll();
			SelectionFont = Font;
			SelectionColor = ForeColor;
			SelectionBackColor = BackColor;
			SelectionCharOffset = 0;
			SelectionBullet = false;
			SelectionIndent = 0;
			SelectionHangingIndent = 0;
			SelectionRightIndent = 0;
			SelectionAlignment = HorizontalAlignment.Left;
			Select(start, length);
			OnModified();
			OnUpdateToolbar();
		}

		/// <summary>Replaces line breaks and tabs in the selected text (or all text) by single spaces.</summary>
		public void RemoveReturnsAndTabs()
		{
			if (ReadOnly) return;
			var start = SelectionStart;
			if (SelectionLength == 0)
			{
				SelectAll();
				start = 0;
			}
			var text = Regex.Replace(SelectedText, @"[ ]*[\r\n\t\v]+[ ]*", " ");
			SelectedText = text;
			Select(start, text.Length);
			OnModified();
		}

		#endregion

		#region Fonts and attributes

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public WordProcessorSelection Selection { get; }

		/// <summary>Language of new text, used by the spell check.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CultureInfo DefaultCulture { get; set; }

		/// <summary>
		/// Sets the font of the editor: <paramref name="size"/> in points, or in twips when negative;
		/// <paramref name="style"/> holds <see cref="FontStyle"/> flags. Where <paramref name="applyToText"/>, the text takes it too.
		/// </summary>
		public void SetTerDefaultFont(string fontName, int size, int style, Color color, CultureInfo culture, bool applyToText = true)
		{
			var points = size < 0 ? -size / 20f : size;
			if (points <= 0) points = Font.SizeInPoints;
			var font = new Font(string.IsNullOrEmpty(fontName) ? Font.FontFamily.Name : fontName, points, (FontStyle)style, GraphicsUnit.Point);
			_loading++;
			try
			{
				Font = font;
				ForeColor = color;
				if (culture != null) DefaultCulture = culture;
				if (applyToText && TextLength > 0)
				{
					var start = SelectionStart;
					var length = SelectionLength;
					SelectAll();
					SelectionFont = font;
					SelectionColor = color;
					Select(start, length);
				}
			}
			finally
			{
				_loading--;
			}
		}

		/// <summary>The font at the caret or of the selection; the editor's font while it is empty or the selection mixes fonts.</summary>
		internal Font CaretFont
		{
			get { return TextLength == 0 ? Font : SelectionFont ?? Font; }
		}

		/// <summary>The character formats at the caret or of the selection.</summary>
		public CharacterAttributes GetCurrentCharacterAttributes()
		{
			var font = CaretFont;
			return new CharacterAttributes
			{
				FontName = font.Name,
				FontSize = (int)Math.Round(font.SizeInPoints * 20),
				Bold = font.Bold,
				Italic = font.Italic,
				Underline = font.Underline,
				Subscript = SelectionCharOffset < 0,
				Superscript = SelectionCharOffset > 0
			};
		}

		static float _screenDpi;

		/// <summary>Pixels per inch of the screen.</summary>
		static float ScreenDpi
		{
			get
			{
				if (_screenDpi <= 0)
				{
					using (var graphics = Graphics.FromHwnd(IntPtr.Zero)) _screenDpi = graphics.DpiX > 0 ? graphics.DpiX : 96f;
				}
				return _screenDpi;
			}
		}

		internal int TwipsToPixels(int twips)
		{
			return (int)Math.Round(twips * ScreenDpi / 1440.0);
		}

		internal int PixelsToTwips(int pixels)
		{
			return (int)Math.Round(pixels * 1440.0 / ScreenDpi);
		}

		/// <summary>Sets indents of the selected paragraphs (or of all paragraphs), in twips; a negative first line makes a hanging indent.</summary>
		public void TerSetParaIndent(int left, int right, int firstLine, bool useSelection = false)
		{
			if (ReadOnly) return;
			var start = SelectionStart;
			var length = SelectionLength;
			if (!useSelection) SelectAll();
			SelectionIndent = TwipsToPixels(Math.Max(0, left + firstLine));
			SelectionHangingIndent = TwipsToPixels(-firstLine);
			SelectionRightIndent = TwipsToPixels(right);
			Select(start, length);
			OnModified();
			OnUpdateToolbar();
		}

		/// <summary>Sets the text flow of the selected paragraphs (or of all): 0 default, 1 left to right, 2 right to left.</summary>
		public void TerSetParaTextFlow(bool showDialog, int flow, bool useSelection = false)
		{
			if (ReadOnly) return;
			var start = SelectionStart;
			var length = SelectionLength;
			if (!useSelection) SelectAll();
			SetParagraphFlag(flow == 2 ? "rtlpar" : flow == 1 ? "ltrpar" : null, "rtlpar", "ltrpar");
			Select(start, length);
			OnModified();
		}

		/// <summary>Turns bullets of the selected paragraphs (or of all) on or off.</summary>
		public void TerSetListBullet2(bool on, int bulletChar, int level, int listId, string fontName, string textBefore, string textAfter, bool useSelection)
		{
			if (ReadOnly) return;
			var start = SelectionStart;
			var length = SelectionLength;
			if (!useSelection) SelectAll();
			SelectionBullet = on;
			if (on) SelectionIndent = TwipsToPixels(360 * (level + 1));
			Select(start, length);
			OnModified();
			OnUpdateToolbar();
		}

		#endregion

		#region RTF flags

		static Regex FlagRegex(string word)
		{
			return new Regex(@"\\" + word + @"(-?\d+)?(?![a-zA-Z])\s?");
		}

		internal bool HasRtfFlag(string word)
		{
			var rtf = SelectionLength > 0 ? SelectedRtf : CurrentCharacterRtf();
			var match = FlagRegex(word).Match(rtf ?? string.Empty);
			return match.Success && match.Groups[1].Value != "0";
		}

		string CurrentCharacterRtf()
		{
			if (TextLength == 0) return Rtf;
			var start = SelectionStart;
			var at = Math.Max(0, Math.Min(start, TextLength) - 1);
			_loading++;
			try
			{
				Select(at, 1);
				return SelectedRtf;
			}
			finally
			{
				Select(start, 0);
				_loading--;
			}
		}

		/// <summary>Puts a character control word of RTF (such as caps, v, uldb) on the selection, or takes it off.</summary>
		internal void SetRtfFlag(string word, bool on)
		{
			if (ReadOnly || SelectionLength == 0) return;
			var start = SelectionStart;
			var length = SelectionLength;
			var rtf = FlagRegex(word).Replace(SelectedRtf, string.Empty);
			if (on) rtf = Regex.Replace(rtf, @"\\(pard|plain)(?![a-zA-Z])", m => m.Value + "\\" + word);
			SelectedRtf = rtf;
			Select(start, length);
			OnModified();
			OnUpdateToolbar();
		}

		/// <summary>Puts one of the paragraph control words <paramref name="words"/> (or none) on the selected paragraphs.</summary>
		void SetParagraphFlag(string word, params string[] words)
		{
			var rtf = SelectedRtf;
			foreach (var w in words) rtf = FlagRegex(w).Replace(rtf, string.Empty);
			if (word != null) rtf = Regex.Replace(rtf, @"\\pard(?![a-zA-Z])", m => m.Value + "\\" + word);
			SelectedRtf = rtf;
		}

		#endregion

		#region Spell check

		/// <summary>The engine that checks spelling and offers suggestions; null turns spell checking off.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ISpellEngine SpellEngine { get; set; }

		[DefaultValue(false)] public bool IsAutoSpellCheckEnabled { get; set; }

		/// <summary>The misspelt word at the caret with the engine's suggestions, or null when the word there is right or nothing checks it.</summary>
		public SpellSuggestionInfo GetSpellSuggestionInfo()
		{
			if (SpellEngine == null || TextLength == 0 || Selection.NoSpellCheck) return null;
			var text = Text;
			var caret = Math.Min(SelectionStart, text.Length);
			var start = caret;
			while (start > 0 && char.IsLetter(text[start - 1])) start--;
			var end = caret;
			while (end < text.Length && char.IsLetter(text[end])) end++;
			if (end <= start) return null;
			var word = text.Substring(start, end - start);
			var culture = Selection.Culture;
			if (SpellEngine.IsCorrect(word, culture)) return null;
			return new SpellSuggestionInfo(this, start, word, SpellEngine.GetSuggestions(word, culture));
		}

		#endregion

		#region Settings of the view

		[DefaultValue(false)]
		public bool ReadOnlyMode
		{
			get { return ReadOnly; }
			set { ReadOnly = value; }
		}

		[DefaultValue(true)]
		public bool VertScrollBar
		{
			get { return _vertScrollBar; }
			set { _vertScrollBar = value; ApplyScrollBars(); }
		}
		bool _vertScrollBar = true;

		[DefaultValue(false)]
		public bool HorzScrollBar
		{
			get { return _horzScrollBar; }
			set { _horzScrollBar = value; ApplyScrollBars(); }
		}
		bool _horzScrollBar;

		void ApplyScrollBars()
		{
			ScrollBars = _vertScrollBar && _horzScrollBar ? RichTextBoxScrollBars.Both : _vertScrollBar ? RichTextBoxScrollBars.Vertical : _horzScrollBar ? RichTextBoxScrollBars.Horizontal : RichTextBoxScrollBars.None;
		}

		/// <summary>Leaves a margin between the border and the text.</summary>
		[DefaultValue(false)]
		public bool BorderMargin
		{
			get { return _borderMargin; }
			set
			{
				_borderMargin = value;
				if (IsHandleCreated) ApplyBorderMargin();
			}
		}
		bool _borderMargin;

		void ApplyBorderMargin()
		{
			var margin = _borderMargin ? TwipsToPixels(100) : 0;
			var start = SelectionStart;
			var length = SelectionLength;
			_loading++;
			try
			{
				SelectAll();
				SelectionIndent = Math.Max(SelectionIndent, margin);
				SelectionRightIndent = Math.Max(SelectionRightIndent, margin);
				Select(start, length);
			}
			finally
			{
				_loading--;
			}
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			if (_borderMargin) ApplyBorderMargin();
		}

		[DefaultValue(false)] public bool AllowControlSpace { get; set; }
		[DefaultValue(true)] public bool DoClassCleanup { get; set; } = true;
		[DefaultValue(false)] public bool FittedView { get; set; }
		[DefaultValue(false)] public bool InServer { get; set; }
		[DefaultValue(false)] public bool InWebPage { get; set; }
		[DefaultValue(false)] public bool PageMode { get; set; }
		[DefaultValue(false)] public bool PrintViewMode { get; set; }
		[DefaultValue(true)] public bool RTFOutput { get; set; } = true;
		[DefaultValue(false)] public bool ShowRuler { get; set; }
		[DefaultValue(false)] public bool ShowVertRuler { get; set; }
		[DefaultValue(false)] public bool ShowStatusBar { get; set; }
		[DefaultValue(false)] public bool ShowToolBar { get; set; }
		[DefaultValue(false)] public bool ShowGridLines { get; set; }
		[DefaultValue(false)] public bool ShowHiddenText { get; set; }
		[DefaultValue(false)] public bool ShowParagraphMarker { get; set; }
		[DefaultValue(true)] public bool UseWindow { get; set; } = true;

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Ctrl+Space gives the selection the default font back unless the owner keeps the key for itself.
			if (keyData == (Keys.Control | Keys.Space))
			{
				if (!AllowControlSpace) return false;
				ResetFormatting();
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		#endregion

		#region ISupportInitialize

		int _initializing;

		public void BeginInit()
		{
			_initializing++;
			_loading++;
		}

		public void EndInit()
		{
			if (_initializing == 0) return;
			_initializing--;
			_loading--;
			ApplyScrollBars();
		}

		#endregion
	}
}
