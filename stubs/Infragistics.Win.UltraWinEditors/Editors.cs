// Stand-in for the Infragistics WinForms suite (Infragistics.Win.UltraWinEditors, Infragistics.Win.UltraWinMaskedEdit): text, combo, check, option, numeric, date, picture, track bar and font name editors.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinMaskedEdit;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// Imitates Infragistics editor controls by deriving each one from the nearest Windows Forms
	/// control and mapping its Value, style and event members onto that control. The text editor
	/// rebuilds real buttons whenever its button collections report a change. The combo editor and
	/// the option set build their shown entries from their value list items. Many appearance and
	/// style properties are only stored and change nothing on screen.
	/// </summary>
	public enum MaskedEditTabNavigation { NextControl = 0, NextSection }
}

namespace Infragistics.Win.UltraWinEditors
{
	public enum ButtonDisplayStyle { Always = 0, OnMouseEnter, OnMouseEnterOrFocus, OnFocus, Never }
	public enum TrackBarViewStyle { Default = 0, Standard, Office2007, Office2010 }
	public enum SpinButtonItem { NextItem = 0, PreviousItem, First, Last, NextPage, PreviousPage }

	#region Editor buttons
	/// <summary>A button shown at a side of an editor.</summary>
	public abstract class EditorButtonBase : KeyedSubObjectBase
	{
		public Appearance Appearance { get; set; } = new Appearance();
		public bool Visible { get; set; } = true;
		public bool Enabled { get; set; } = true;
		public int Width { get; set; }
		internal abstract string Glyph { get; }
	}

	public class EditorButton : EditorButtonBase
	{
		public EditorButton() { }
		public EditorButton(string key) { Key = key; }
		public string Text { get; set; }
		internal override string Glyph => Text ?? "...";
	}

	public class SpinEditorButton : EditorButtonBase
	{
		public SpinEditorButton() { }
		public SpinEditorButton(string key) { Key = key; }
		public Orientation Orientation { get; set; } = Orientation.Vertical;
		internal override string Glyph => "\u2195";
	}

	public class DropDownEditorButton : EditorButtonBase
	{
		public DropDownEditorButton() { }
		public DropDownEditorButton(string key) { Key = key; }
		public Control Control { get; set; }
		internal override string Glyph => "\u25BE";
	}

	public class EditorButtonsCollection : KeyedSubObjectsCollectionBase<EditorButtonBase>
	{
		internal event EventHandler Changed;

		public override int Add(EditorButtonBase item)
		{
			int index = base.Add(item);
			Changed?.Invoke(this, EventArgs.Empty);
			return index;
		}

		public void AddRange(EditorButtonBase[] buttons) => base.AddRange(buttons);
	}

	public class EditorButtonEventArgs : EventArgs
	{
		public EditorButtonEventArgs(EditorButtonBase button, object context) { Button = button; Context = context; }
		public EditorButtonBase Button { get; }
		public object Context { get; }
	}

	public class SpinButtonClickEventArgs : EditorButtonEventArgs
	{
		public SpinButtonClickEventArgs(EditorButtonBase button, SpinButtonItem item, object context) : base(button, context) { ButtonType = item; }
		public SpinButtonItem ButtonType { get; }
		public bool Handled { get; set; }
	}

	public delegate void EditorButtonEventHandler(object sender, EditorButtonEventArgs e);
	public delegate void SpinButtonClickEventHandler(object sender, SpinButtonClickEventArgs e);
	#endregion

	/// <summary>A text box with optional buttons at its sides; spin buttons step a number in the text.</summary>
	public class UltraTextEditor : TextBox
	{
		private readonly FlowLayoutPanel buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Right, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, WrapContents = false, Margin = Padding.Empty, Padding = Padding.Empty };

		public UltraTextEditor()
		{
			ButtonsRight.Changed += (s, e) => LayoutButtons();
			ButtonsLeft.Changed += (s, e) => LayoutButtons();
			Controls.Add(buttonPanel);
		}

		public new Appearance Appearance { get; set; } = new Appearance();
		public EditorButtonsCollection ButtonsRight { get; } = new EditorButtonsCollection();
		public EditorButtonsCollection ButtonsLeft { get; } = new EditorButtonsCollection();
		public string NullText { get; set; }
		public bool UseOsThemes { get; set; } = true;
		public DefaultableBoolean UseFlatMode { get; set; }
		/// <summary>
		/// DrawFilter, UseFlatMode and UseOsThemes are only stored here. Infragistics consults the
		/// draw filter while drawing its elements.
		/// </summary>
		public IUIElementDrawFilter DrawFilter { get; set; }
		public object Value { get { return Text; } set { Text = Convert.ToString(value); } }
		public event EditorButtonEventHandler EditorButtonClick;
		public event SpinButtonClickEventHandler EditorSpinButtonClick;
		public event EventHandler ValueChanged;

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			ValueChanged?.Invoke(this, EventArgs.Empty);
		}

		private void LayoutButtons()
		{
			buttonPanel.Controls.Clear();
			foreach (var editorButton in ButtonsLeft.Concat(ButtonsRight).Where(b => b.Visible))
			{
				if (editorButton is SpinEditorButton)
				{
					AddButton(editorButton, "\u25B2", SpinButtonItem.NextItem);
					AddButton(editorButton, "\u25BC", SpinButtonItem.PreviousItem);
				}
				else
					AddButton(editorButton, editorButton.Glyph, null);
			}
		}

		private void AddButton(EditorButtonBase editorButton, string glyph, SpinButtonItem? spin)
		{
			var button = new Button { Text = glyph, Width = editorButton.Width > 0 ? editorButton.Width : 18, Height = Math.Max(8, ClientSize.Height), Margin = Padding.Empty, FlatStyle = FlatStyle.Flat, Enabled = editorButton.Enabled, Cursor = Cursors.Default, TabStop = false };
			button.FlatAppearance.BorderSize = 0;
			button.Click += (s, e) =>
			{
				if (spin.HasValue)
					OnSpin(editorButton, spin.Value);
				else
					EditorButtonClick?.Invoke(this, new EditorButtonEventArgs(editorButton, null));
			};
			buttonPanel.Controls.Add(button);
		}

		/// <summary>Raises EditorSpinButtonClick; unhandled, it steps the number in the text by one.</summary>
		protected virtual void OnSpin(EditorButtonBase button, SpinButtonItem item)
		{
			var args = new SpinButtonClickEventArgs(button, item, null);
			EditorSpinButtonClick?.Invoke(this, args);
			if (args.Handled || ReadOnly)
				return;
			decimal number;
			if (decimal.TryParse(Text, out number))
				Text = (number + (item == SpinButtonItem.NextItem ? 1 : -1)).ToString();
		}
	}

	/// <summary>A drop-down list of value list items; Value is the selected item's data value.</summary>
	public class UltraComboEditor : ComboBox, ISupportInitialize
	{
		/// <summary>The designer brackets its settings with these; the control applies each setting at once.</summary>
		public void BeginInit() { }

		public void EndInit() { }

		private readonly ValueList valueList = new ValueList();
		private DropDownStyle dropDownStyle;
		private bool syncing;

		public UltraComboEditor()
		{
			valueList.ValueListItems.CollectionChanged += (s, e) => SyncItems();
		}

		public ValueListItemsCollection Items => valueList.ValueListItems;
		public ValueList ValueList => valueList;
		public new Appearance Appearance { get; set; } = new Appearance();
		public string NullText { get; set; }
		public bool UseOsThemes { get; set; } = true;
		public DefaultableBoolean UseFlatMode { get; set; }
		public ValueListSortStyle SortStyle { get; set; }
		public EditorButtonsCollection ButtonsRight { get; } = new EditorButtonsCollection();
		public event EventHandler ValueChanged;
		public event EventHandler SelectionChanged;
		public event CancelEventHandler BeforeDropDown;
		public event EventHandler AfterCloseUp;

		public new Infragistics.Win.AutoCompleteMode AutoCompleteMode
		{
			get { return base.AutoCompleteMode == System.Windows.Forms.AutoCompleteMode.None ? Infragistics.Win.AutoCompleteMode.Default : (Infragistics.Win.AutoCompleteMode)Enum.Parse(typeof(Infragistics.Win.AutoCompleteMode), base.AutoCompleteMode.ToString()); }
			set
			{
				System.Windows.Forms.AutoCompleteMode mode;
				base.AutoCompleteMode = Enum.TryParse(value.ToString(), out mode) ? mode : System.Windows.Forms.AutoCompleteMode.None;
				if (base.AutoCompleteMode != System.Windows.Forms.AutoCompleteMode.None)
					AutoCompleteSource = AutoCompleteSource.ListItems;
			}
		}

		public new DropDownStyle DropDownStyle
		{
			get { return dropDownStyle; }
			set { dropDownStyle = value; base.DropDownStyle = value == Infragistics.Win.DropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
		}

		public new ValueListItem SelectedItem
		{
			get { return SelectedIndex >= 0 && SelectedIndex < Items.Count ? Items[SelectedIndex] : null; }
			set { SelectedIndex = value == null ? -1 : Items.IndexOf(value); }
		}

		public object Value
		{
			get { return SelectedItem != null ? SelectedItem.DataValue : (string.IsNullOrEmpty(Text) ? null : Text); }
			set
			{
				int index = Items.ToList().FindIndex(i => Equals(i.DataValue, value));
				if (index >= 0) SelectedIndex = index;
				else { SelectedIndex = -1; Text = Convert.ToString(value); }
			}
		}

		private void SyncItems()
		{
			syncing = true;
			int selected = base.SelectedIndex;
			base.Items.Clear();
			var items = SortStyle == ValueListSortStyle.Ascending ? Items.OrderBy(i => i.DisplayText).ToList() : Items.ToList();
			foreach (var item in items)
				base.Items.Add(item.DisplayText ?? string.Empty);
			if (selected < base.Items.Count)
				base.SelectedIndex = selected;
			syncing = false;
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			if (syncing)
				return;
			SelectionChanged?.Invoke(this, EventArgs.Empty);
			ValueChanged?.Invoke(this, EventArgs.Empty);
		}

		protected override void OnTextUpdate(EventArgs e)
		{
			base.OnTextUpdate(e);
			ValueChanged?.Invoke(this, EventArgs.Empty);
		}

		protected override void OnDropDown(EventArgs e)
		{
			var args = new CancelEventArgs();
			BeforeDropDown?.Invoke(this, args);
			if (args.Cancel)
				BeginInvoke((Action)(() => DroppedDown = false));
			base.OnDropDown(e);
		}

		protected override void OnDropDownClosed(EventArgs e)
		{
			base.OnDropDownClosed(e);
			AfterCloseUp?.Invoke(this, EventArgs.Empty);
		}
	}

	/// <summary>A combo of the installed font names.</summary>
	public class UltraFontNameEditor : UltraComboEditor
	{
		public UltraFontNameEditor()
		{
			foreach (var family in FontFamily.Families)
				Items.Add(family.Name, family.Name);
		}

		/// <summary>
		/// This is only stored, so names always appear in the control's own font. When it is set,
		/// the Infragistics editor draws each name in that font.
		/// </summary>
		public bool ShowFontNamesInFont { get; set; }
	}

	/// <summary>A check box; in button or toggle style it shows as a push button.</summary>
	public class UltraCheckEditor : CheckBox, ISupportInitialize
	{
		/// <summary>The designer brackets its settings with these; the control applies each setting at once.</summary>
		public void BeginInit() { }

		public void EndInit() { }

		private EditCheckStyle style;

		public new Appearance Appearance { get; set; } = new Appearance();
		public Appearance CheckedAppearance { get; set; } = new Appearance();
		public Appearance HotTrackAppearance { get; set; } = new Appearance();
		public bool UseOsThemes { get; set; } = true;
		public DefaultableBoolean UseFlatMode { get; set; }
		public UIElementButtonStyle ButtonStyle { get; set; }
		public event EventHandler CheckedValueChanged;

		public EditCheckStyle Style
		{
			get { return style; }
			set { style = value; base.Appearance = value == EditCheckStyle.Button || value == EditCheckStyle.Toggle ? System.Windows.Forms.Appearance.Button : System.Windows.Forms.Appearance.Normal; }
		}

		protected override void OnCheckedChanged(EventArgs e)
		{
			base.OnCheckedChanged(e);
			var image = (Checked ? CheckedAppearance.Image : null) as Image ?? Appearance.Image as Image;
			if (image != null) Image = image;
			CheckedValueChanged?.Invoke(this, EventArgs.Empty);
		}

		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			Appearance.ApplyTo(this);
			if (Appearance.Image is Image) Image = (Image)Appearance.Image;
		}
	}

	/// <summary>Radio buttons, one per item; Value is the checked item's data value.</summary>
	public class UltraOptionSet : FlowLayoutPanel, ISupportInitialize
	{
		/// <summary>The designer brackets its settings with these; the control applies each setting at once.</summary>
		public void BeginInit() { }

		public void EndInit() { }

		private readonly ValueList valueList = new ValueList();
		private int checkedIndex = -1;
		private GlyphInfoBase glyphInfo;

		public UltraOptionSet()
		{
			valueList.ValueListItems.CollectionChanged += (s, e) => Rebuild();
		}

		public ValueListItemsCollection Items => valueList.ValueListItems;
		public Appearance Appearance { get; set; } = new Appearance();
		public int ItemSpacingVertical { get; set; }
		public event EventHandler ValueChanged;

		/// <summary>The glyph the option buttons are drawn with.</summary>
		public GlyphInfoBase GlyphInfo
		{
			get { return glyphInfo; }
			set { glyphInfo = value; Rebuild(); }
		}

		public int CheckedIndex
		{
			get { return checkedIndex; }
			set
			{
				if (checkedIndex == value)
					return;
				checkedIndex = value;
				var buttons = Controls.OfType<RadioButton>().ToList();
				for (int i = 0; i < buttons.Count; i++)
					buttons[i].Checked = i == value;
				ValueChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public ValueListItem CheckedItem
		{
			get { return checkedIndex >= 0 && checkedIndex < Items.Count ? Items[checkedIndex] : null; }
			set { CheckedIndex = value == null ? -1 : Items.IndexOf(value); }
		}

		public object Value
		{
			get { return CheckedItem?.DataValue; }
			set { CheckedIndex = Items.ToList().FindIndex(i => Equals(i.DataValue, value)); }
		}

		private void Rebuild()
		{
			Controls.Clear();
			for (int i = 0; i < Items.Count; i++)
			{
				int index = i;
				var radio = new RadioButton { Text = Items[i].DisplayText, AutoSize = true, Checked = i == checkedIndex, Margin = new Padding(3, ItemSpacingVertical / 2, 3, ItemSpacingVertical / 2), FlatStyle = glyphInfo?.FlatStyle ?? FlatStyle.Standard };
				radio.CheckedChanged += (s, e) => { if (radio.Checked) CheckedIndex = index; };
				Controls.Add(radio);
			}
		}
	}

	/// <summary>A numeric up-down; Value is the number.</summary>
	public class UltraNumericEditor : NumericUpDown
	{
		public UltraNumericEditor()
		{
			Minimum = int.MinValue;
			Maximum = int.MaxValue;
		}

		public new object Value { get { return base.Value; } set { base.Value = Math.Max(Minimum, Math.Min(Maximum, Convert.ToDecimal(value ?? 0))); } }
		public object MinValue { get { return Minimum; } set { Minimum = Convert.ToDecimal(value); } }
		public object MaxValue { get { return Maximum; } set { Maximum = Convert.ToDecimal(value); } }
		/// <summary>
		/// MaskInput and PromptChar are only stored here. In Infragistics the mask limits what can
		/// be typed and the prompt character fills the empty positions.
		/// </summary>
		public string MaskInput { get; set; }
		public char PromptChar { get; set; } = '_';
		public ButtonDisplayStyle SpinButtonDisplayStyle { get; set; }
		public MaskedEditTabNavigation TabNavigation { get; set; }
		public NumericType NumericType { get; set; }
		public Appearance Appearance { get; set; } = new Appearance();
		public DefaultableBoolean UseFlatMode { get; set; }
	}

	public enum NumericType { Integer = 0, Double, Decimal }

	/// <summary>A date picker; Value is the date (null when empty).</summary>
	public class UltraDateTimeEditor : DateTimePicker
	{
		public new object Value { get { return Checked || !ShowCheckBox ? (object)base.Value : null; } set { if (value == null || value == DBNull.Value) { if (ShowCheckBox) Checked = false; } else base.Value = Convert.ToDateTime(value); } }
		public DateTime DateTime { get { return base.Value; } set { base.Value = value; } }
		public string FormatString { get { return CustomFormat; } set { CustomFormat = value; Format = DateTimePickerFormat.Custom; } }
		/// <summary>
		/// This is only stored, so Format and CustomFormat alone govern what the picker shows and
		/// accepts. Infragistics edits the date through this mask.
		/// </summary>
		public string MaskInput { get; set; }
		public Appearance Appearance { get; set; } = new Appearance();
		public ButtonDisplayStyle DropDownButtonDisplayStyle { get; set; }
	}

	/// <summary>A picture box; Image may also be set from a resource object.</summary>
	public class UltraPictureBox : PictureBox
	{
		public new object Image { get { return base.Image; } set { base.Image = value as Image; } }
		public Color BorderShadowColor { get; set; }
		public UIElementBorderStyle BorderStyle { get; set; }
		public Appearance Appearance { get; set; } = new Appearance();
		/// <summary>
		/// ScaleImage and BorderStyle are only stored, so the image keeps PictureBox's default size
		/// mode. Infragistics scales the image when ScaleImage is set.
		/// </summary>
		public bool ScaleImage { get; set; }
	}

	public class TrackBarTickmarkSettings
	{
		public DefaultableBoolean Visible { get; set; }
		public int TrackOffset { get; set; }
		public int Extent { get; set; }
	}

	public class TrackBarMidpointSettings
	{
		public DefaultableBoolean Visible { get; set; }
	}

	public class TrackBarButtonSettings
	{
		public DefaultableBoolean ShowMinMaxButtons { get; set; }
		public DefaultableBoolean ShowIncrementButtons { get; set; }
	}

	/// <summary>A track bar over MinValue..MaxValue.</summary>
	public class UltraTrackBar : TrackBar
	{
		public int MinValue { get { return Minimum; } set { Minimum = value; } }
		public int MaxValue { get { return Maximum; } set { Maximum = value; } }
		public object ValueObject { get { return Value; } set { Value = Math.Max(Minimum, Math.Min(Maximum, Convert.ToInt32(value))); } }
		/// <summary>
		/// ViewStyle and the tick mark, midpoint and button settings are only stored, so the
		/// standard track bar looks the same whatever they hold. Infragistics draws the bar
		/// according to these settings.
		/// </summary>
		public TrackBarViewStyle ViewStyle { get; set; }
		public TrackBarTickmarkSettings TickmarkSettingsMajor { get; } = new TrackBarTickmarkSettings();
		public TrackBarTickmarkSettings TickmarkSettingsMinor { get; } = new TrackBarTickmarkSettings();
		public TrackBarMidpointSettings MidpointSettings { get; } = new TrackBarMidpointSettings();
		public TrackBarButtonSettings ButtonSettings { get; } = new TrackBarButtonSettings();
		public Appearance Appearance { get; set; } = new Appearance();
		public Color BackColorInternal { get { return BackColor; } set { BackColor = value; } }
	}
}
