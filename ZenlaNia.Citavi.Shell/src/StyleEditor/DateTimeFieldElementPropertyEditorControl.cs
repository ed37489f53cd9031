/*
 * Lets the user edit one DateTimeFieldElement: RefreshInternal copies its Required, FontStyle,
 * UseFormat, Format and in-print replacement values into the controls, and Accept writes the
 * control values back. Assigning a new element, directly or through
 * IPropertyEditorControl.SelectedObject, first accepts pending edits into the old element and then
 * loads the new one. While values are copied, _eventsEnabled is false so the editor handlers skip
 * their preview updates. The format preview and the drop-down list format the current time with
 * the citation style's culture, reached through the ComponentPartEditorControl given to the
 * internal constructor.
 */
using Infragistics.Win.Misc;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Controls;
using ZenlaNia.Controls.Helpers;
using ZenlaNia.Resources;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
	internal partial class DateTimeFieldElementPropertyEditorControl : UserControl, IPropertyEditorControl   
	{
		#region Variables

		/// <summary>
		/// Gives access to the style editor's citation style, whose culture formats the preview and
		/// the drop-down list; it is set only by the internal constructor.
		/// </summary>
		private ComponentPartEditorControl _componentPartEditorControl;

		private Drawing.ColorScheme _colorScheme = Drawing.ColorSchemes.Blue;
		private DateTimeFieldElement _dateTimeFieldElement;
		/// <summary>
		/// False while code writes to the controls itself; the formatEditor handlers check it so
		/// those writes don't trigger another preview update.
		/// </summary>
		private bool _eventsEnabled = true;
		/// <summary>
		/// Records whether the CellPaint handler is attached, so repeated start or stop calls add
		/// or remove it at most once.
		/// </summary>
		private bool _observeMainTableLayoutPanel;

		#endregion

		#region Constructors

		public DateTimeFieldElementPropertyEditorControl()
		{
			DoubleBuffered = true;
			InitializeComponent();

			// Docking to fill replaces the fixed size set in InitializeComponent.
			Dock = DockStyle.Fill;
		}

		#endregion

		internal DateTimeFieldElementPropertyEditorControl(ComponentPartEditorControl componentPartEditorControl) : this()
		{
			_componentPartEditorControl = componentPartEditorControl;
		}

		#region Properties

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Drawing.ColorScheme ColorScheme => _colorScheme;

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DateTimeFieldElement DateTimeFieldElement
		{
			get => _dateTimeFieldElement;
			set
			{
				// Assigning the same element again does nothing, so edits still in the controls
				// are neither written nor overwritten.
				if (value == _dateTimeFieldElement) return;

				// Runs before the field changes so pending control values go to the old element;
				// on the first assignment the field is null and Accept returns at once.
				Accept();
				_dateTimeFieldElement = value;
				RefreshInternal();
			}
		}

		private CultureInfo UICulture
		{
			get
			{
				// Only German or English is returned: design time and a missing engine give "en",
				// and a UI culture such as "de-AT" has the two-letter name "de" and maps to "de",
				// while "fr-FR" maps to "en".
				if (!Environment.DesignTime)
				{
					if (Program.Engine == null)
                        return CultureInfo.GetCultureInfo("en");

                    if (string.Equals(Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName, "de", StringComparison.OrdinalIgnoreCase))
					{
						return CultureInfo.GetCultureInfo("de");
					}
					else
					{
						return CultureInfo.GetCultureInfo("en");
					}
				}
				else
				{
					return CultureInfo.GetCultureInfo("en");
				}
			}
		}
		#endregion

		#region Methods

		private void Accept()
		{
			try
			{
				_eventsEnabled = false;

				// The return still passes through finally, so the flag is restored.
				if (_dateTimeFieldElement == null) return;

				// The unboxing casts expect SelectedItem to hold a FontStyle, as RefreshInternal
				// and the drop-down close handler set it.
				DateTimeFieldElement.FontStyle = (Drawing.FontStyle)dateTimeFieldFontStyleEditor.SelectedItem;
				DateTimeFieldElement.Format = formatEditor.Text;
				DateTimeFieldElement.InPrintReplacement.Text = inPrintReplacementEditor.Text;
				DateTimeFieldElement.InPrintReplacement.FontStyle = (Drawing.FontStyle)inPrintReplacementFontStyleEditor.SelectedItem;
				// The expanded state of each group box is the on/off value of its option.
				DateTimeFieldElement.ReplaceInPrintPlaceholder = replaceInPrintPlaceholderGroupBoxCheckBox.Expanded;
				DateTimeFieldElement.Required = requiredCheckBox.Checked;
				DateTimeFieldElement.UseFormat = useFormatGroupBoxCheckBox.Expanded;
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
				// Detaches the CellPaint handler before the controls are disposed.
				ObserveMainTableLayoutPanel(false);
			}

			base.Dispose(disposing);
		}

		public void Localize()
		{
			var defaultFontStyle = CitationStyle.DefaultFontStyle;
			var uiCulture = UICulture;

			formatLabel.Text = ZenlaNia.Resources.StyleEditor.DateTimeFieldElementPropertyEditorControl_formatLabel;
			requiredCheckBox.Text = ZenlaNia.Resources.StyleEditor.CitationStylePropertyEditorControl_requiredCheckBox;
			useFormatGroupBoxCheckBox.Text = ZenlaNia.Resources.StyleEditor.DateTimeFieldElementPropertyEditorControl_useFormatCheckBox;
			replaceInPrintPlaceholderGroupBoxCheckBox.Text = ZenlaNia.Resources.StyleEditor.DateTimeFieldElementPropertyEditorControl_replaceInPrintPlaceholderCheckBox;

			dateTimeFieldFontStyleLabel.Text = ZenlaNia.Resources.StyleEditor.FontStyleEditorControl_Caption;
			dateTimeFieldFontStyleEditor.Localize(uiCulture);
			var selectedFontStyle = dateTimeFieldFontStyleEditor.SelectedItem;
			// When no font style is selected yet, the editor shows the name of the style's default
			// font style.
			dateTimeFieldFontStyleEditor.Text = selectedFontStyle == null ? ResourceHelper.GetEnumName(defaultFontStyle, uiCulture) : ResourceHelper.GetEnumName((Drawing.FontStyle)selectedFontStyle, uiCulture);

			inPrintReplacementLabel.Text = ZenlaNia.Resources.StyleEditor.DateTimeFieldElementPropertyEditorControl_inPrintReplacementLabel;
			inPrintReplacementFontStyleEditor.Localize(uiCulture);
			selectedFontStyle = inPrintReplacementFontStyleEditor.SelectedItem;
			inPrintReplacementFontStyleEditor.Text = selectedFontStyle == null ? ResourceHelper.GetEnumName(defaultFontStyle, uiCulture) : ResourceHelper.GetEnumName((Drawing.FontStyle)selectedFontStyle, uiCulture);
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
			// Reloads the controls from the element before the base class repaints.
			RefreshInternal();
			base.Refresh();
		}

		private void RefreshInternal()
		{
			try
			{
				_eventsEnabled = false;

				// With no element the controls keep whatever they show.
				if (DateTimeFieldElement == null) return;

				#region References
				var culture = UICulture;
				#endregion

				requiredCheckBox.Checked = DateTimeFieldElement.Required;
				dateTimeFieldFontStyleEditor.SelectedItem = DateTimeFieldElement.FontStyle;
				dateTimeFieldFontStyleEditor.Text = ResourceHelper.GetEnumName(DateTimeFieldElement.FontStyle, culture);
				useFormatGroupBoxCheckBox.Expanded = DateTimeFieldElement.UseFormat;
				formatEditor.Text = DateTimeFieldElement.Format;
				// Must follow the Format assignment, because the preview reads formatEditor's
				// text.
				UpdatePreviewLabel();
				replaceInPrintPlaceholderGroupBoxCheckBox.Expanded = DateTimeFieldElement.ReplaceInPrintPlaceholder;
				inPrintReplacementEditor.Text = DateTimeFieldElement.InPrintReplacement.Text;
				inPrintReplacementFontStyleEditor.SelectedItem = DateTimeFieldElement.InPrintReplacement.FontStyle;
				inPrintReplacementFontStyleEditor.Text = ResourceHelper.GetEnumName(DateTimeFieldElement.InPrintReplacement.FontStyle, culture);

				// Runs last so captions and both font style texts use the UI culture, read from
				// the SelectedItem values set just above.
				Localize();
			}
			finally
			{
				_eventsEnabled = true;
			}
		}

		private void UpdatePreviewLabel()
		{
			try
			{
				_eventsEnabled = false;

				// An empty pattern leaves the preview blank instead of passing "" to
				// DateTime.ToString.
				if (formatEditor.TextLength == 0)
				{
					previewLabel.Text = string.Empty;
				}
				else
				{
					try
					{
						// The current time is formatted with the citation style's culture, so for
						// example "yyyy" shows the four-digit year and "MMMM" the month name in
						// that culture's language.
						previewLabel.Text = DateTime.Now.ToString(formatEditor.Text, _componentPartEditorControl.StyleEditor.CitationStyle.Culture.DateTimeFormat);
					}
					catch (FormatException)
					{
						// An invalid pattern shows a fixed message; any other exception is sent to
						// telemetry and blanks the preview.
						previewLabel.Text = "unknown format";
					}
					catch (Exception exception)
					{
						Telemetry.TrackException(exception);
						previewLabel.Text = string.Empty;
					}
				}
			}
			finally
			{
				_eventsEnabled = true;
			}
		}

		public void UpdateGui()
		{
			// A hidden control skips the update; nothing here runs again when it becomes visible.
			if (!Visible) return;

			#region References

			var fontBlack = Drawing.KnownColors.FontBlack;
			var fontGray = Drawing.KnownColors.FontGray;
			var white = Drawing.KnownColors.White;
			var lightGray = Drawing.KnownColors.LightGray;
			#endregion

			#region Format

			// A collapsed group box means the option is off, so its editors are disabled and
			// grayed.
			var visible = useFormatGroupBoxCheckBox.Expanded;
			formatEditor.Enabled = visible;
			formatEditor.ForeColor = visible ? fontBlack : fontGray;
			formatEditor.BackColor = visible ? white : lightGray;
			#endregion

			#region InPrintReplacement

			visible = replaceInPrintPlaceholderGroupBoxCheckBox.Expanded;
			inPrintReplacementEditor.Enabled = visible;
			inPrintReplacementEditor.ForeColor = visible ? fontBlack : fontGray;
			inPrintReplacementEditor.BackColor = visible ? white : lightGray;

			inPrintReplacementFontStyleEditor.Enabled = visible;
			inPrintReplacementFontStyleEditor.ForeColor = visible ? fontBlack : fontGray;
			inPrintReplacementFontStyleEditor.BackColor = visible ? white : lightGray;
			#endregion
		}

		private void fontStyleEditor_InitializeCustomDropDownForm(object sender, DropDownCustomFormInitializingEventArgs e)
		{
			var editor = (TextEditor)sender;
			// The drop-down form starts with the editor's current font style.
			e.DropDownCustomForm = new FontStyleDropDownForm((Drawing.FontStyle)editor.SelectedItem);
			e.DropDownCustomForm.ColorScheme = Drawing.ColorSchemes.Default;
			e.DropDownCustomForm.Localize(UICulture);
		}

		private void fontStyleEditor_CloseCustomDropDownForm(object sender, DropDownCustomFormClosingEventArgs e)
		{
			// Only an OK result changes the selection and text; any other result leaves the editor
			// as it was.
			if (e.DropDownCustomForm.DialogResult == DialogResult.OK)
			{
				var editor = (TextEditor)sender;
				var fontStyle = ((FontStyleDropDownForm)e.DropDownCustomForm).FontStyle;
				editor.SelectedItem = fontStyle;
				editor.Text = ResourceHelper.GetEnumName(fontStyle, UICulture);
			}
		}

		#endregion

		#region Events
		protected override void OnLoad(EventArgs e)
		{
			ObserveMainTableLayoutPanel(true);
			// Shows the preview for the format already loaded before the list is built.
			UpdatePreviewLabel();

			#region formatEditor

			var formatStrings = new[]{
				"d","dd","ddd","dddd",
				"g","gg",
				"M","MM","MMM","MMMM",
				"y","yy","yyy","yyyy",
				"yyyy gg", "yyyy.MM.dd", "yyyy/MM/dd", "dd.MM.yy", "dd-MM-yy", "dd/MM/yy", "dd.MM.yyyy", "dd-MM-yyyy", "dd/MM/yyyy",
				"D"};

			var formatStringHelpers = new ComboBoxHelperCollection();
			var formatStringNoTemplate = "{0}\t[{1}]";
			var formatString = string.Empty;

			foreach (var formatString2 in formatStrings)
			{
				formatString = string.Format(formatStringNoTemplate, DateTime.Now.ToString(formatString2, _componentPartEditorControl.StyleEditor.CitationStyle.Culture.DateTimeFormat), formatString2);
				// Each list entry uses the raw pattern as both text and value, so choosing one
				// copies the pattern itself into the editor.
				formatStringHelpers.Add(formatString2, formatString2);
			}
			formatEditor.DropDownStyle = DropDownStyle.Custom;
			formatEditor.ListItems = formatStringHelpers;
			#endregion

			base.OnLoad(e);
		}

		#endregion

		private void formatEditor_AfterDropDownClosed(object sender, EventArgs e)
		{
			if (_eventsEnabled)
			{
				// Returns without action when the list is empty, nothing is selected, the index is
				// past the end, or the entry is not a ComboBoxHelper with text.
				if (formatEditor.ListItems.Count() == 0) return;

				var index = formatEditor.SelectedIndex;

				if (index == -1) return;
				if (index >= formatEditor.ListItems.Count()) return;
				if (!(formatEditor.ListItems.ElementAt(index) is ComboBoxHelper helper)) return;

				var text = helper.Text;
				if (string.IsNullOrWhiteSpace(text)) return;

				// Escape keeps the typed text instead of the chosen entry; the flag is reset so
				// the next close copies normally, and the preview is updated either way.
				if (!formatEditor.EscapePressed)
				{
					formatEditor.Text = text;
				}
				else
				{
					formatEditor.EscapePressed = false;
				}

				UpdatePreviewLabel();
			}
		}

		private void formatEditor_TextChanged(object sender, EventArgs e)
		{
			if (_eventsEnabled)
			{
				UpdatePreviewLabel();
			}
		}

		private void formatEditor_UserInputChanged(object sender, EventArgs e)
		{
			if (_eventsEnabled)
			{
				UpdatePreviewLabel();
			}
		}

		private void mainTableLayoutPanel_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
		{
			try
			{
				// Rows 1 to 3 get the system Control color behind them; row 0, holding the
				// required check box, stays transparent.
				if (e.Row >= 1)
				{
					#region Draw Background
					var g = e.Graphics;
					var rectangle = e.CellBounds;
					using (var b = new SolidBrush(Color.FromName("Control")))
					{
						g.FillRectangle(b, rectangle);
					}
					#endregion
				}

				var gray = Pens.Gray;
				switch (e.Row)
				{
					case 0:
						// Draw nothing
						break;
					case 1:
					case 2:
						// Rows 1 and 2 get no bottom line because the next row's top line closes
						// them; row 3 also draws its bottom, so the three rows form one framed
						// block.
						TableLayoutPanelHelper.DrawCellBorder(mainTableLayoutPanel, Border.Left | Border.Top | Border.Right, e, gray);
						break;
					case 3:
						TableLayoutPanelHelper.DrawCellBorder(mainTableLayoutPanel, Border.Top | Border.Left | Border.Right | Border.Bottom, e, gray);
						break;
				}
			}
			catch (InvalidOperationException invalidOperationException)
			{
				Telemetry.TrackException(invalidOperationException);
			}
		}
		#region Interface IPropertyEditorControl
		object IPropertyEditorControl.SelectedObject
		{
			get { return DateTimeFieldElement; }
			// The cast throws for objects of another type; AcceptsObject reports which objects it
			// accepts.
			set { DateTimeFieldElement = (DateTimeFieldElement)value; }
		}

		void IPropertyEditorControl.Accept()
		{
			Accept();
		}

		bool IPropertyEditorControl.AcceptsObject(object selectedObject)
		{
			return selectedObject is DateTimeFieldElement;
		}

		void IPropertyEditorControl.ChangeColorScheme(Drawing.ColorScheme colorScheme)
		{
			// A null scheme is rejected; a valid one is stored and exposed through ColorScheme.
			if (colorScheme == null)
				throw new ArgumentNullException(nameof(colorScheme));

			_colorScheme = colorScheme;
		}

		#endregion
	}
}
