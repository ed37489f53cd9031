/*
 * Edits one LiteralElement of a citation component part: its text, its font style, and whether it
 * is always applied or only when neighbouring field elements have data. Assigning LiteralElement
 * first commits the outgoing element through Accept, then RefreshInternal loads the new element
 * into the controls and Localize relabels them. The shared _eventsEnabled flag is cleared while
 * controls are filled or values written, so change handlers do not write half-loaded state back.
 * The offered apply conditions depend on where field elements sit relative to this literal in the
 * component part's element list, and UpdateGui and the drop-down handler work them out again on
 * demand. Text typed into the editor goes straight to the element, and the owning component part
 * editor is asked to refresh its dynamic fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Controls;
using ZenlaNia.Controls.Helpers;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using CheckBox = ZenlaNia.Controls.CheckBox;
using FontStyle = ZenlaNia.Drawing.FontStyle;
using Label = ZenlaNia.Controls.Label;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
	internal class LiteralElementPropertyEditorControl : UserControl, IPropertyEditorControl
	{
		#region Fields
		/// <summary>
		/// Owning editor, set only by the internal constructor; the font style drop-down and the
		/// text handler read it, and it stays unset with the parameterless constructor.
		/// </summary>
		private ComponentPartEditorControl _componentPartEditorControl;
		private LiteralElement _literalElement;
		/// <summary>
		/// True while mainTableLayoutPanel_CellPaint is attached, so ObserveMainTableLayoutPanel
		/// never attaches or detaches it twice.
		/// </summary>
		private bool _observeMainTableLayoutPanel = false;
		private TextEditor textEditor;
		private TableLayoutPanel mainTableLayoutPanel;
		private Panel firstGroupPanel;
		private Label textLabel;
		private TextEditor fontStyleEditor;
		private TextEditor applyConditionEditor;
		private Panel panel1;
		private CheckBox applyAlwaysCheckBox;
		private CheckBox applyOnlyIfCheckBox;
		private TextEditor textDisplayEditor;
		private Label textPreviewLabel;
		#endregion

		#region Overrides
		protected override void OnLoad(EventArgs e)
		{
			// Custom cell painting is attached on load and detached again in Dispose.
			ObserveMainTableLayoutPanel(true);

			base.OnLoad(e);
		}
		#endregion

		#region Event Properties
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ZenlaNia.Drawing.ColorScheme ColorScheme => _colorScheme;
		/// <summary>
		/// Cleared during programmatic loads and writes; textEditor_TextChanged and UpdateGui do
		/// nothing while it is false, which stops edits from feeding back into the element.
		/// </summary>
		private bool _eventsEnabled = true;

		#endregion

		#region Private Properties
		/// <summary>
		/// True when the literal's component part holds at least one FieldElement; false with no
		/// element or no component part.
		/// </summary>
		private bool ComponentPartHasAnyFieldElement
		{
			get
			{
				if (LiteralElement is null) return false;
				if (LiteralElement.ComponentPart is not ComponentPart componentPart) return false;
				return componentPart.Elements.Any(element => element is FieldElement);
			}
		}
		private bool ComponentPartHasTwoOrMoreFieldElements
		{
			get
			{
				if (LiteralElement is null) return false;
				if (LiteralElement.ComponentPart is not ComponentPart componentPart) return false;

				// Counts the field elements in full rather than stopping early; two or more are
				// needed before AnyElementInComponentHasData is offered by UpdateGui.
				var count = 0;
				foreach (var element in componentPart.Elements)
				{
					if (element is FieldElement) count++;
				}

				return count >= 2;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public LiteralElement LiteralElement
		{
			get => _literalElement;
			// Setting the same instance again is ignored, so the element is not re-accepted and
			// the controls are not reloaded. Accept runs before the field changes, so it writes
			// the pending edits into the outgoing element.
			set
			{
				if (value == _literalElement) return;
				Accept();
				_literalElement = value;
				RefreshInternal();
			}
		}
		/// <summary>
		/// Any field element after the literal counts, not just the next one. Example: elements
		/// [Literal, Field] give a literal index of 0 and a last field index of 1, so this is true;
		/// [Field, Literal] gives false.
		/// </summary>
		private bool LiteralElementHasSuccessorFieldElement
		{
			get
			{
				if (LiteralElement is null) return false;
				if (LiteralElement.ComponentPart is not ComponentPart componentPart) return false;
				var literalElementIndex = componentPart.Elements.IndexOf(LiteralElement);
				if (literalElementIndex is -1) return false;
				var lastFieldElementIndex = componentPart.Elements.IndexOf(componentPart.Elements.LastOrDefault(element => element is FieldElement));
				// A last field index of -1 means no field element was found, which rules out a
				// successor.
				return lastFieldElementIndex != -1 && (literalElementIndex < lastFieldElementIndex);
			}
		}
		private bool LiteralElementHasImmediateSuccessorFieldElement
		{
			get
			{
				if (LiteralElement is null) return false;
				if (LiteralElement.ComponentPart is not ComponentPart componentPart) return false;
				var literalElementIndex = componentPart.Elements.IndexOf(LiteralElement);
				if (literalElementIndex is -1) return false;
				// Only the directly following element is checked, and the Count test keeps
				// ElementAt inside the list when the literal is last.
				return componentPart.Elements.Count > literalElementIndex + 1 && (componentPart.Elements.ElementAt(literalElementIndex + 1) is FieldElement);
			}
		}
		private bool LiteralElementHasPredecessorFieldElement
		{
			get
			{
				if (LiteralElement is null) return false;
				if (LiteralElement.ComponentPart is not ComponentPart componentPart) return false;
				var literalElementIndex = componentPart.Elements.IndexOf(LiteralElement);
				if (literalElementIndex is -1) return false;
				var firstFieldElementIndex = componentPart.Elements.IndexOf(componentPart.Elements.FirstOrDefault(element => element is FieldElement));
				// Mirror of the successor check: true when the first field element comes before
				// the literal. For [Field, Literal, Field] both this and the successor check are
				// true.
				return firstFieldElementIndex != -1 && (literalElementIndex > firstFieldElementIndex);
			}
		}
		private bool LiteralElementHasImmediatePredecessorFieldElement
		{
			get
			{
				if (LiteralElement is null) return false;
				if (LiteralElement.ComponentPart is not ComponentPart componentPart) return false;
				var literalElementIndex = componentPart.Elements.IndexOf(LiteralElement);
				// Index 0 has no predecessor, so it is rejected together with "not found".
				if (literalElementIndex is -1 or 0) return false;
				return componentPart.Elements.ElementAt(literalElementIndex - 1) is FieldElement;
			}
		}
		/// <summary>
		/// Resolves to German only when the application's UI culture is German; design time, a
		/// missing engine and every other language fall back to English.
		/// </summary>
		private CultureInfo UICulture
		{
			get
			{
				if (!Environment.DesignTime)
				{
					if (Program.Engine is null) return CultureInfo.GetCultureInfo("en");

					if (string.Equals(Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName, "de", StringComparison.OrdinalIgnoreCase))
					{
						return CultureInfo.GetCultureInfo("de");
					}

					return CultureInfo.GetCultureInfo("en");
				}

				return CultureInfo.GetCultureInfo("en");
			}
		}

		private ColorScheme _colorScheme = ColorSchemes.Blue;
		#endregion

		#region Constructors
		public LiteralElementPropertyEditorControl()
		{
			// Double buffering reduces flicker when the table cells are custom painted.
			DoubleBuffered = true;
			InitializeComponent();
			Dock = DockStyle.Fill;
		}
		internal LiteralElementPropertyEditorControl(ComponentPartEditorControl componentPartEditorControl) : this()
		{
			_componentPartEditorControl = componentPartEditorControl;
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Writes the control values into the current element. The return inside the try still runs
		/// the finally block, so _eventsEnabled is always restored.
		/// </summary>
		private void Accept()
		{
			try
			{
				_eventsEnabled = false;

				if (_literalElement is null) return;

				_literalElement.Text = textEditor.Text;

				// The "always" checkbox wins over any drop-down selection. With "only if" ticked
				// but nothing selected, the element still falls back to Always.
				if (applyAlwaysCheckBox.Checked)
				{
					_literalElement.ApplyCondition = ElementApplyCondition.Always;
				}
				else
				{
					if (applyConditionEditor.SelectedItem is null)
					{
						_literalElement.ApplyCondition = ElementApplyCondition.Always;
					}
					else
					{
						_literalElement.ApplyCondition = (ElementApplyCondition)applyConditionEditor.SelectedItem;
					}
				}

				// The font style comes from the editor's selected item, not from its displayed
				// text.
				_literalElement.FontStyle = (FontStyle)fontStyleEditor.SelectedItem;
			}
			finally
			{
				_eventsEnabled = true;
			}
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The CellPaint handler is detached only on explicit disposal, matching the attach
				// in OnLoad.
				ObserveMainTableLayoutPanel(false);
			}

			base.Dispose(disposing);
		}
		private void HighlightFieldElements(bool start)
		{
			if (LiteralElement is null) return;

			if (LiteralElement.ComponentPart is not ComponentPart)
			{
			}
		}
		/// <summary>
		/// Reapplies resource texts and the UI culture. The preview is rebuilt from the raw text,
		/// and both list editors keep their selection while their items are rebuilt for the
		/// culture.
		/// </summary>
		public void Localize()
		{
			var defaultFontStyle = CitationStyle.DefaultFontStyle;
			var culture = UICulture;

			textLabel.Text = Resources.StyleEditor.LiteralElementPropertyEditorControl_textLabel;
			applyAlwaysCheckBox.Text = Resources.StyleEditor.LiteralElementPropertyEditorControl_applyAlwaysCheckBox;
			applyOnlyIfCheckBox.Text = Resources.StyleEditor.LiteralElementPropertyEditorControl_applyOnlyIfCheckBox;
			textPreviewLabel.Text = Resources.StyleEditor.LiteralElementPropertyEditorControl_textPreviewLabel;

			textDisplayEditor.Text = System.StringUtility.MakeReadable(textEditor.Text, culture, false);

			applyConditionEditor.Localize(culture);
			var applyConditionValue = applyConditionEditor.SelectedItem;
			// Always is passed alongside the enum here, as in RefreshInternal, because the
			// separate "always" checkbox expresses that choice.
			applyConditionEditor.SetListItemsFromEnum(typeof(ElementApplyCondition), false, culture, ElementApplyCondition.Always);
			// Rebuilding the item list could drop the selection, so the value saved just before is
			// restored.
			applyConditionEditor.SelectedItem = applyConditionValue;

			fontStyleEditor.Localize(culture);
			var selectedFontStyle = fontStyleEditor.SelectedItem;
			// With nothing selected, the citation style's default font style name is shown
			// instead.
			fontStyleEditor.Text = selectedFontStyle is null ? ResourceHelper.GetEnumName(defaultFontStyle, culture) : ResourceHelper.GetEnumName((FontStyle)selectedFontStyle, culture);
		}
		private void ObserveMainTableLayoutPanel(bool start)
		{
			if (start)
			{
				if (_observeMainTableLayoutPanel) return;
				_observeMainTableLayoutPanel = true;
				mainTableLayoutPanel.CellPaint += mainTableLayoutPanel_CellPaint;
			}
			else
			{
				if (!_observeMainTableLayoutPanel) return;
				_observeMainTableLayoutPanel = false;
				mainTableLayoutPanel.CellPaint -= mainTableLayoutPanel_CellPaint;
			}
		}
		public override void Refresh()
		{
			RefreshInternal();

			base.Refresh();
		}
		/// <summary>
		/// Loads the current element into the controls with events suppressed. The stored apply
		/// condition is shown as "only if" only when the literal's position still supports it;
		/// otherwise "always" is ticked and the drop-down is preset.
		/// </summary>
		private void RefreshInternal()
		{
			try
			{
				_eventsEnabled = false;

				var culture = UICulture;

				if (LiteralElement is null) return;

				applyConditionEditor.SetListItemsFromEnum(typeof(ElementApplyCondition), false, ElementApplyCondition.Always);

				// The two checkboxes are always set as opposites, matching their CheckedChanged
				// handlers, which keep them mutually exclusive.
				switch (_literalElement.ApplyCondition)
				{
					case ElementApplyCondition.Always:
						applyAlwaysCheckBox.Checked = true;
						applyOnlyIfCheckBox.Checked = false;

						// For Always, the hidden drop-down still gets a sensible preset: the next
						// field if one follows, else the previous one, else "any element".
						if (LiteralElementHasSuccessorFieldElement) applyConditionEditor.SelectedItem = ElementApplyCondition.NextElementHasData;
						else if (LiteralElementHasPredecessorFieldElement) applyConditionEditor.SelectedItem = ElementApplyCondition.PreviousElementHasData;
						else applyConditionEditor.SelectedItem = ElementApplyCondition.AnyElementInComponentHasData;
						break;
					case ElementApplyCondition.AnyElementInComponentHasData:
						// If the component part has no field element, the stored condition cannot
						// hold, so the editor shows "always" while keeping the selection.
						if (ComponentPartHasAnyFieldElement)
						{
							applyAlwaysCheckBox.Checked = false;
							applyOnlyIfCheckBox.Checked = true;
							applyConditionEditor.SelectedItem = ElementApplyCondition.AnyElementInComponentHasData;
						}
						else
						{
							applyAlwaysCheckBox.Checked = true;
							applyOnlyIfCheckBox.Checked = false;
							applyConditionEditor.SelectedItem = ElementApplyCondition.AnyElementInComponentHasData;
						}
						break;
					case ElementApplyCondition.NextElementHasData:
						if (LiteralElementHasSuccessorFieldElement)
						{
							applyAlwaysCheckBox.Checked = false;
							applyOnlyIfCheckBox.Checked = true;
							applyConditionEditor.SelectedItem = ElementApplyCondition.NextElementHasData;
						}
						else
						{
							applyAlwaysCheckBox.Checked = true;
							applyOnlyIfCheckBox.Checked = false;
							applyConditionEditor.SelectedItem = ElementApplyCondition.AnyElementInComponentHasData;
						}
						break;
					case ElementApplyCondition.PreviousElementHasData:
						if (LiteralElementHasPredecessorFieldElement)
						{
							applyAlwaysCheckBox.Checked = false;
							applyOnlyIfCheckBox.Checked = true;
							applyConditionEditor.SelectedItem = ElementApplyCondition.PreviousElementHasData;
						}
						else
						{
							applyAlwaysCheckBox.Checked = true;
							applyOnlyIfCheckBox.Checked = false;
							applyConditionEditor.SelectedItem = ElementApplyCondition.AnyElementInComponentHasData;
						}
						break;
					case ElementApplyCondition.PreviousAndNextElementsHaveData:
						// This condition needs field elements on both sides. Example: in [Field,
						// Literal] only a predecessor exists, so "always" is shown and the
						// drop-down falls back to AnyElementInComponentHasData.
						if (LiteralElementHasPredecessorFieldElement && LiteralElementHasSuccessorFieldElement)
						{
							applyAlwaysCheckBox.Checked = false;
							applyOnlyIfCheckBox.Checked = true;
							applyConditionEditor.SelectedItem = ElementApplyCondition.PreviousAndNextElementsHaveData;
						}
						else
						{
							applyAlwaysCheckBox.Checked = true;
							applyOnlyIfCheckBox.Checked = false;
							applyConditionEditor.SelectedItem = ElementApplyCondition.AnyElementInComponentHasData;
						}
						break;
				}

				// Puts the "only if" checkbox 15 DPI-scaled pixels to the right of the auto-sized
				// "always" checkbox.
				applyOnlyIfCheckBox.Left = applyAlwaysCheckBox.Right + Control2.ScaleX(15);

				textEditor.Text = _literalElement.Text;

				fontStyleEditor.SelectedItem = _literalElement.FontStyle;
				fontStyleEditor.Text = ResourceHelper.GetEnumName(_literalElement.FontStyle, culture);

				// Localize runs last, so labels and the preview reflect the text just loaded.
				Localize();
			}
			finally
			{
				_eventsEnabled = true;
			}
		}
		/// <summary>
		/// Rechecks the apply-condition controls against the literal's current position. This is
		/// skipped while hidden, while events are suppressed, or when the literal has no component
		/// part.
		/// </summary>
		public void UpdateGui()
		{
			if (!Visible) return;
			if (!_eventsEnabled) return;
			if (LiteralElement is null) return;
			if (LiteralElement.ComponentPart is not ComponentPart componentPart) return;

			// Only the number of entries is used, to decide whether the condition controls are
			// shown. Example: [Field, Literal, Field] adds Next, Previous, PreviousAndNext and,
			// with two fields, Any, so the count is 4.
			var entries = new List<ElementApplyCondition>();

			var literalElementHasSuccessorFieldElement = LiteralElementHasSuccessorFieldElement;
			var literalElementHasPredecessorFieldElement = LiteralElementHasPredecessorFieldElement;
			var componentPartHasAnyFieldElement = ComponentPartHasAnyFieldElement;
			var componentPartHasTwoOrMoreFieldElements = ComponentPartHasTwoOrMoreFieldElements;

			if (literalElementHasSuccessorFieldElement) entries.Add(ElementApplyCondition.NextElementHasData);
			if (literalElementHasPredecessorFieldElement) entries.Add(ElementApplyCondition.PreviousElementHasData);
			if (literalElementHasPredecessorFieldElement && literalElementHasSuccessorFieldElement) entries.Add(ElementApplyCondition.PreviousAndNextElementsHaveData);
			if (componentPartHasTwoOrMoreFieldElements) entries.Add(ElementApplyCondition.AnyElementInComponentHasData);

			// With no applicable condition, the drop-down and the "only if" checkbox are hidden
			// together.
			applyConditionEditor.Visible = entries.Count > 0;
			applyOnlyIfCheckBox.Visible = entries.Count > 0;

			// When "only if" is ticked, a selection that no longer fits switches to the opposite
			// direction if that fits, otherwise back to "always". An empty selection also reverts
			// to "always".
			if (applyOnlyIfCheckBox.Checked)
			{
				if (applyConditionEditor.SelectedItem is not ElementApplyCondition initalApplyCondition)
				{
					applyAlwaysCheckBox.Checked = true;
					applyOnlyIfCheckBox.Checked = false;
				}
				else
				{
					switch (initalApplyCondition)
					{
						case ElementApplyCondition.AnyElementInComponentHasData:
							if (!componentPartHasAnyFieldElement)
							{
								applyAlwaysCheckBox.Checked = true;
								applyOnlyIfCheckBox.Checked = false;
							}
							break;
						case ElementApplyCondition.NextElementHasData:
							if (!literalElementHasSuccessorFieldElement)
							{
								if (literalElementHasPredecessorFieldElement)
								{
									applyConditionEditor.SelectedItem = ElementApplyCondition.PreviousElementHasData;
								}
								else
								{
									applyAlwaysCheckBox.Checked = true;
									applyOnlyIfCheckBox.Checked = false;
								}
							}
							break;
						case ElementApplyCondition.PreviousElementHasData:
							if (!literalElementHasPredecessorFieldElement)
							{
								if (literalElementHasSuccessorFieldElement)
								{
									applyConditionEditor.SelectedItem = ElementApplyCondition.NextElementHasData;
								}
								else
								{
									applyAlwaysCheckBox.Checked = true;
									applyOnlyIfCheckBox.Checked = false;
								}
							}
							break;
						case ElementApplyCondition.PreviousAndNextElementsHaveData:
							if (!(literalElementHasPredecessorFieldElement && literalElementHasSuccessorFieldElement))
							{
								applyAlwaysCheckBox.Checked = true;
								applyOnlyIfCheckBox.Checked = false;
							}
							break;
					}
				}
			}
			else
			{
				// With "always" ticked, only the preset is adjusted so a later switch to "only if"
				// starts on a direction that exists. Example: a literal with only a predecessor
				// field moves from AnyElementInComponentHasData to PreviousElementHasData.
				if (applyConditionEditor.SelectedItem is ElementApplyCondition initalApplyCondition)
				{
					switch (initalApplyCondition)
					{
						case ElementApplyCondition.AnyElementInComponentHasData:
							if (!(literalElementHasPredecessorFieldElement && literalElementHasSuccessorFieldElement))
							{
								if (literalElementHasPredecessorFieldElement)
								{
									applyConditionEditor.SelectedItem = ElementApplyCondition.PreviousElementHasData;
								}
								else if (literalElementHasSuccessorFieldElement)
								{
									applyConditionEditor.SelectedItem = ElementApplyCondition.NextElementHasData;
								}
							}
							break;
						case ElementApplyCondition.NextElementHasData:
							if (!literalElementHasSuccessorFieldElement)
							{
								if (literalElementHasPredecessorFieldElement)
								{
									applyConditionEditor.SelectedItem = ElementApplyCondition.PreviousElementHasData;
								}
							}
							break;
						case ElementApplyCondition.PreviousElementHasData:
							if (!literalElementHasPredecessorFieldElement)
							{
								if (literalElementHasSuccessorFieldElement)
								{
									applyConditionEditor.SelectedItem = ElementApplyCondition.NextElementHasData;
								}
							}
							break;
					}
				}
			}
		}
		/// <summary>
		/// Builds and lays out the child controls. The label and checkbox texts set here are
		/// defaults that Localize replaces with resource strings.
		/// </summary>
		private void InitializeComponent()
		{
			textEditor = new TextEditor();
			mainTableLayoutPanel = new TableLayoutPanel();
			panel1 = new Panel();
			applyConditionEditor = new TextEditor();
			applyOnlyIfCheckBox = new CheckBox();
			applyAlwaysCheckBox = new CheckBox();
			firstGroupPanel = new Panel();
			textDisplayEditor = new TextEditor();
			fontStyleEditor = new TextEditor();
			textLabel = new Label();
			textPreviewLabel = new Label();
			mainTableLayoutPanel.SuspendLayout();
			panel1.SuspendLayout();
			firstGroupPanel.SuspendLayout();
			SuspendLayout();

			textEditor.AcceptsTab = true;
			textEditor.Location = new Point(170, 0);
			textEditor.MaxLength = 100;
			textEditor.Name = "textEditor";
			textEditor.Size = new Size(258, 21);
			textEditor.TabIndex = 1;
			textEditor.UserInputChanged += textEditor_UserInputChanged;
			textEditor.TextChanged += textEditor_TextChanged;

			mainTableLayoutPanel.AutoScroll = true;
			mainTableLayoutPanel.AutoSize = true;
			mainTableLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			mainTableLayoutPanel.BackColor = Color.Transparent;
			mainTableLayoutPanel.ColumnCount = 1;
			mainTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 690F));
			mainTableLayoutPanel.Controls.Add(panel1, 0, 0);
			mainTableLayoutPanel.Controls.Add(firstGroupPanel, 0, 1);
			mainTableLayoutPanel.Location = new Point(10, 10);
			mainTableLayoutPanel.Name = "mainTableLayoutPanel";
			mainTableLayoutPanel.RowCount = 2;
			mainTableLayoutPanel.RowStyles.Add(new RowStyle());
			mainTableLayoutPanel.RowStyles.Add(new RowStyle());
			mainTableLayoutPanel.Size = new Size(690, 91);
			mainTableLayoutPanel.TabIndex = 3;

			panel1.Controls.Add(applyConditionEditor);
			panel1.Controls.Add(applyOnlyIfCheckBox);
			panel1.Controls.Add(applyAlwaysCheckBox);
			panel1.Location = new Point(0, 0);
			panel1.Margin = new Padding(0, 0, 0, 8);
			panel1.Name = "panel1";
			panel1.Size = new Size(690, 21);
			panel1.TabIndex = 12;

			applyConditionEditor.AllowContextMenu = false;
			applyConditionEditor.AllowCut = false;
			applyConditionEditor.AllowPaste = false;
			applyConditionEditor.AllowUndo = false;
			applyConditionEditor.AllowZoom = false;
			applyConditionEditor.Cursor = Cursors.Default;
			applyConditionEditor.DropDownStyle = DropDownStyle.DropDownList;
			applyConditionEditor.Location = new Point(342, 0);
			applyConditionEditor.Margin = new Padding(10, 0, 0, 0);
			applyConditionEditor.Name = "applyConditionEditor";
			applyConditionEditor.ReadOnly = true;
			applyConditionEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.None;
			applyConditionEditor.ShowDisabledStateAsGreyText = true;
			applyConditionEditor.Size = new Size(348, 21);
			applyConditionEditor.TabIndex = 11;
			applyConditionEditor.BeforeDropDown += applyConditionEditor_BeforeDropDown;
			applyConditionEditor.MouseEnter += applyConditionEditor_MouseEnter;
			applyConditionEditor.MouseLeave += applyConditionEditor_MouseLeave;

			applyOnlyIfCheckBox.AutoSize = true;
			applyOnlyIfCheckBox.Location = new Point(180, 0);
			applyOnlyIfCheckBox.Name = "applyOnlyIfCheckBox";
			applyOnlyIfCheckBox.Size = new Size(131, 17);
			applyOnlyIfCheckBox.TabIndex = 4;
			applyOnlyIfCheckBox.Text = "Nur anwenden wenn…";
			applyOnlyIfCheckBox.UseVisualStyleBackColor = true;
			applyOnlyIfCheckBox.CheckedChanged += applyOnlyIfCheckBox_CheckedChanged;
			applyOnlyIfCheckBox.MouseEnter += applyOnlyIfCheckBox_MouseEnter;
			applyOnlyIfCheckBox.MouseLeave += applyOnlyIfCheckBox_MouseLeave;

			applyAlwaysCheckBox.AutoSize = true;
			applyAlwaysCheckBox.Location = new Point(0, 0);
			applyAlwaysCheckBox.Margin = new Padding(0, 0, 0, 10);
			applyAlwaysCheckBox.Name = "applyAlwaysCheckBox";
			applyAlwaysCheckBox.Size = new Size(107, 17);
			applyAlwaysCheckBox.TabIndex = 4;
			applyAlwaysCheckBox.Text = "Immer anwenden";
			applyAlwaysCheckBox.UseVisualStyleBackColor = true;
			applyAlwaysCheckBox.CheckedChanged += applyAlwaysCheckBox_CheckedChanged;

			firstGroupPanel.Controls.Add(textPreviewLabel);
			firstGroupPanel.Controls.Add(textDisplayEditor);
			firstGroupPanel.Controls.Add(fontStyleEditor);
			firstGroupPanel.Controls.Add(textLabel);
			firstGroupPanel.Controls.Add(textEditor);
			firstGroupPanel.Location = new Point(10, 39);
			firstGroupPanel.Margin = new Padding(10);
			firstGroupPanel.Name = "firstGroupPanel";
			firstGroupPanel.Size = new Size(670, 42);
			firstGroupPanel.TabIndex = 0;

			textDisplayEditor.AllowContextMenu = false;
			textDisplayEditor.AllowCopy = false;
			textDisplayEditor.AllowCut = false;
			textDisplayEditor.AllowPaste = false;
			textDisplayEditor.Location = new Point(170, 20);
			textDisplayEditor.Name = "textDisplayEditor";
			textDisplayEditor.ReadOnly = true;
			textDisplayEditor.Size = new Size(477, 21);
			textDisplayEditor.TabIndex = 19;

			fontStyleEditor.AllowContextMenu = false;
			fontStyleEditor.AllowCut = false;
			fontStyleEditor.AllowPaste = false;
			fontStyleEditor.AllowUndo = false;
			fontStyleEditor.AllowZoom = false;
			fontStyleEditor.Cursor = Cursors.Arrow;
			fontStyleEditor.DropDownStyle = DropDownStyle.CustomForm;
			fontStyleEditor.Location = new Point(427, 0);
			fontStyleEditor.Margin = new Padding(10, 0, 0, 0);
			fontStyleEditor.Name = "fontStyleEditor";
			fontStyleEditor.ReadOnly = true;
			fontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.None;
			fontStyleEditor.Size = new Size(220, 21);
			fontStyleEditor.TabIndex = 10;
			fontStyleEditor.CloseDropDownCustomForm += fontStyleEditor_CloseCustomDropDownForm;
			fontStyleEditor.InitializeDropDownCustomForm += fontStyleEditor_InitializeCustomDropDownForm;

			textLabel.AutoSize = false;
			textLabel.Location = new Point(0, 2);
			textLabel.Name = "textLabel";
			textLabel.Size = new Size(160, 17);
			textLabel.TabIndex = 2;
			textLabel.Text = "Text:";

			textPreviewLabel.AutoSize = false;
			textPreviewLabel.Location = new Point(0, 22);
			textPreviewLabel.Name = "textPreviewLabel";
			textPreviewLabel.Size = new Size(160, 17);
			textPreviewLabel.TabIndex = 20;
			textPreviewLabel.Text = "Vorschau:";

			AutoScroll = true;
			AutoScrollMargin = new Size(10, 10);
			Controls.Add(mainTableLayoutPanel);
			Name = "LiteralElementPropertyEditorControl";
			Padding = new Padding(10);
			Size = new Size(855, 719);
			mainTableLayoutPanel.ResumeLayout(false);
			panel1.ResumeLayout(false);
			panel1.PerformLayout();
			firstGroupPanel.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// Together with the next handler, this keeps the two checkboxes as opposites: ticking one
		/// unticks the other.
		/// </summary>
		private void applyAlwaysCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			var checkBox = sender as CheckBox;
			if (checkBox is null) return;

			applyOnlyIfCheckBox.Checked = !checkBox.Checked;
		}
		private void applyOnlyIfCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			var checkBox = sender as CheckBox;
			if (checkBox is null) return;

			applyAlwaysCheckBox.Checked = !checkBox.Checked;
		}
		private void applyOnlyIfCheckBox_MouseEnter(object sender, EventArgs e)
		{
			HighlightFieldElements(true);
		}
		private void applyOnlyIfCheckBox_MouseLeave(object sender, EventArgs e)
		{
			HighlightFieldElements(false);
		}
		/// <summary>
		/// Before the list opens, it is rebuilt from Always plus every condition the literal's
		/// current position cannot satisfy, passed as the trailing values of SetListItemsFromEnum.
		/// Opening the list also switches the checkboxes to "only if".
		/// </summary>
		private void applyConditionEditor_BeforeDropDown(object sender, EventArgs e)
		{
			if (LiteralElement is null) return;
			if (LiteralElement.ComponentPart is not ComponentPart componentPart) return;

			var literalElementHasPredecessorFieldElement = LiteralElementHasPredecessorFieldElement;
			var literalElementHasSuccessorFieldElement = LiteralElementHasSuccessorFieldElement;
			var componentPartHasTwoOrMoreFieldElements = ComponentPartHasTwoOrMoreFieldElements;

			var entries = new List<Enum>();
			entries.Add(ElementApplyCondition.Always);

			if (!literalElementHasPredecessorFieldElement) entries.Add(ElementApplyCondition.PreviousElementHasData);
			if (!literalElementHasSuccessorFieldElement) entries.Add(ElementApplyCondition.NextElementHasData);
			if (!(literalElementHasPredecessorFieldElement && literalElementHasSuccessorFieldElement)) entries.Add(ElementApplyCondition.PreviousAndNextElementsHaveData);
			// The "any element" condition uses a two-or-more count here, as in UpdateGui, not the
			// any-field test used by RefreshInternal.
			if (!componentPartHasTwoOrMoreFieldElements) entries.Add(ElementApplyCondition.AnyElementInComponentHasData);

			applyConditionEditor.SetListItemsFromEnum(typeof(ElementApplyCondition), false, UICulture, entries.ToArray());

			applyAlwaysCheckBox.Checked = false;
			applyOnlyIfCheckBox.Checked = true;
		}
		private void applyConditionEditor_MouseEnter(object sender, EventArgs e)
		{
			HighlightFieldElements(true);
		}
		private void applyConditionEditor_MouseLeave(object sender, EventArgs e)
		{
			HighlightFieldElements(false);
		}
		/// <summary>
		/// Seeds the font style drop-down form with the current selection and gives it the owning
		/// editor's color scheme.
		/// </summary>
		private void fontStyleEditor_InitializeCustomDropDownForm(object sender, DropDownCustomFormInitializingEventArgs e)
		{
			var editor = (TextEditor)sender;
			e.DropDownCustomForm = new FontStyleDropDownForm((FontStyle)editor.SelectedItem);
			e.DropDownCustomForm.ColorScheme = _componentPartEditorControl.ColorScheme;
		}
		/// <summary>
		/// Only an OK result applies the chosen style; the item and its localized name are updated
		/// together so Accept and the display stay in step.
		/// </summary>
		private void fontStyleEditor_CloseCustomDropDownForm(object sender, DropDownCustomFormClosingEventArgs e)
		{
			if (e.DropDownCustomForm.DialogResult == DialogResult.OK)
			{
				var editor = (TextEditor)sender;

				var value = ((FontStyleDropDownForm)e.DropDownCustomForm).FontStyle;
				editor.SelectedItem = value;
				editor.Text = ResourceHelper.GetEnumName(value, UICulture);
			}
		}
		/// <summary>
		/// Row 1, the panel holding the text and font controls, is filled with the system control
		/// color and framed in gray; row 0 with the checkboxes is left unpainted.
		/// </summary>
		private void mainTableLayoutPanel_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
		{
			try
			{
				if (e.Row >= 1)
				{
					var g = e.Graphics;
					var cellRectangle = e.CellBounds;

					using (var brush = new SolidBrush(Color.FromName("Control")))
					{
						g.FillRectangle(brush, cellRectangle);
					}
				}

				var pen = Pens.Gray;

				switch (e.Row)
				{
					case 0:
						break;
					case 1:
						mainTableLayoutPanel.DrawCellBorder(Border.All, e, pen);
						break;
				}
			}
			catch (InvalidOperationException ex)
			{
				Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Continue);
			}
		}
		/// <summary>
		/// Skipped during programmatic loads, so RefreshInternal setting the text does not write
		/// back. The flag is cleared again here so the nested updates cannot re-enter.
		/// </summary>
		private void textEditor_TextChanged(object sender, EventArgs e)
		{
			if (!_eventsEnabled) return;
			
			try
			{
				_eventsEnabled = false;

				textDisplayEditor.Text = System.StringUtility.MakeReadable(textEditor.Text, UICulture, false);
				_literalElement.Text = textEditor.Text;

				// The owning component part editor refreshes its dynamic fields so they reflect
				// the changed literal text.
				_componentPartEditorControl.RefreshDynamicFields();
			}
			finally
			{
				_eventsEnabled = true;
			}
		}
		private void textEditor_UserInputChanged(object sender, EventArgs e)
		{
		}
		#endregion

		#region IPropertyEditorControl Members
		object IPropertyEditorControl.SelectedObject
		{
			get => LiteralElement;
			// The cast throws for anything that is not a LiteralElement or null. Assignment goes
			// through the LiteralElement setter, so the previous element is accepted first.
			set => LiteralElement = (LiteralElement)value;
		}
		bool IPropertyEditorControl.Visible { get => Visible; set => Visible = value; }
		void IPropertyEditorControl.Accept()
		{
			Accept();
		}
		bool IPropertyEditorControl.AcceptsObject(object selectedObject)
		{
			return selectedObject is LiteralElement;
		}
		/// <summary>
		/// A null scheme is rejected. The stored scheme is what the ColorScheme property returns,
		/// and only the read-only preview is recoloured here.
		/// </summary>
		void IPropertyEditorControl.ChangeColorScheme(ColorScheme colorScheme)
		{
			if (colorScheme is null) throw new ArgumentNullException(nameof(colorScheme));

			_colorScheme = colorScheme;

			textDisplayEditor.BackColor = colorScheme.ReadOnly;
		}
		#endregion
	}
}
