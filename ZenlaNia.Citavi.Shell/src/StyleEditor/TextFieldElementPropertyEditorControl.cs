/*
 * Edits one TextFieldElement: whether it may be empty, and its font style, chosen through a
 * read-only editor that opens a FontStyleDropDownForm. RefreshInternal copies the element into the
 * controls and then relocalizes them. Edits reach the element only through Accept, which runs
 * before the element is swapped and when the host calls IPropertyEditorControl.Accept. A CellPaint
 * handler, attached on load and detached on dispose, fills and borders the style row.
 */
using System.Windows.Forms;
using System;
using System.ComponentModel;
using System.Drawing;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using FontStyle = ZenlaNia.Drawing.FontStyle;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
	internal partial class TextFieldElementPropertyEditorControl : UserControl, IPropertyEditorControl
	{
		#region Variables

		/// <summary>
		/// Starts as Blue and is replaced only through ChangeColorScheme, which rejects null.
		/// </summary>
		ColorScheme _colorScheme = ColorSchemes.Blue;
		ComponentPartEditorControl _componentPartEditorControl;
		TextFieldElement _textFieldElement;
		/// <summary>
		/// Guard flag, so the CellPaint handler is attached at most once and detached only if it
		/// was attached.
		/// </summary>
		bool _observeMainTableLayoutPanel;

		#endregion

        #region Overrides / Event Overrides

        protected override void OnLoad(EventArgs e)
        {
            ObserveMainTableLayoutPanel(true);
            base.OnLoad(e);
        }

		#endregion

		#region Properties

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ColorScheme ColorScheme
		{
			get { return _colorScheme; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TextFieldElement TextFieldElement
		{
			get { return _textFieldElement; }
			set
			{
				if (value == _textFieldElement) return;

				// Accept must run before the assignment, so that pending checkbox and style edits
				// go to the old element. If the order were reversed, an element just selected
				// would get the previous element's values.
				Accept();
				_textFieldElement = value;
				RefreshInternal();
			}
		}

		private System.Globalization.CultureInfo UICulture
		{
			get
			{
				// Same choice as in the dialog: German only for a "de" engine culture; otherwise
				// English.
				if (Environment.DesignTime) return System.Globalization.CultureInfo.GetCultureInfo("en");
				if (Program.Engine == null) return System.Globalization.CultureInfo.GetCultureInfo("en");

				if (String.Equals(Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName, "de", StringComparison.OrdinalIgnoreCase))
					return System.Globalization.CultureInfo.GetCultureInfo("de");

				return System.Globalization.CultureInfo.GetCultureInfo("en");
			}
		}

		#endregion

        #region Methods

        public TextFieldElementPropertyEditorControl()
        {
            DoubleBuffered = true;
            InitializeComponent();
            Dock = DockStyle.Fill;
        }

        internal TextFieldElementPropertyEditorControl(ComponentPartEditorControl componentPartEditorControl) : this()
        {
            _componentPartEditorControl = componentPartEditorControl;
        }

        private void Accept()
		{
			// With no element there is nothing to write to, so the control state is dropped.
			if (_textFieldElement == null) return;
            TextFieldElement.FontStyle = (FontStyle)fontStyleEditor.SelectedItem;
            TextFieldElement.Required = requiredCheckBox.Checked;
		}

		protected override void Dispose(bool disposing)
		{
			// Unsubscribes only on the disposing path, pairing with the subscription in OnLoad.
			if (disposing) ObserveMainTableLayoutPanel(false);

			base.Dispose(disposing);
		}

		public void Localize()
        {
			FontStyle foreFontStyle = CitationStyle.DefaultFontStyle;
			System.Globalization.CultureInfo ci = UICulture;
			requiredCheckBox.Text = ZenlaNia.Resources.StyleEditor.CitationStylePropertyEditorControl_requiredCheckBox;
			fontStyleLabel.Text = ZenlaNia.Resources.StyleEditor.FontStyleEditorControl_Caption;

			fontStyleEditor.Localize();
			var style = fontStyleEditor.SelectedItem;
			// When nothing is selected, the editor shows the name of the citation style's default
			// font style in the chosen culture; otherwise it shows the selected style's name.
			fontStyleEditor.Text = style == null ? ResourceHelper.GetEnumName(foreFontStyle, ci) : ResourceHelper.GetEnumName((FontStyle)style, ci);

			importantHintLabel.Value = ZenlaNia.Resources.StyleEditor.ImportantHint_AbstractEvaluationTOCNotInWAI;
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

		/// <summary>
		/// Reloads the controls from the element before the base repaint, discarding edits that
		/// were not accepted.
		/// </summary>
		public override void Refresh()
		{
			RefreshInternal();

			base.Refresh();
		}

		private void RefreshInternal()
		{
			// With no element the controls keep whatever values they showed before.
			if (_textFieldElement == null) return;

			requiredCheckBox.Checked = TextFieldElement.Required;
			fontStyleEditor.SelectedItem = TextFieldElement.FontStyle;
            fontStyleEditor.Text = ResourceHelper.GetEnumName(TextFieldElement.FontStyle, UICulture);

			// The hint shows only for the Abstract, TableOfContents and Evaluation properties and
			// is hidden for every other one.
			importantHintLabel.Visible = 
				(TextFieldElement.PropertyId == ZenlaNia.Citavi.Metadata.ReferencePropertyId.Abstract 
				|| TextFieldElement.PropertyId == ZenlaNia.Citavi.Metadata.ReferencePropertyId.TableOfContents) 
				|| TextFieldElement.PropertyId==ZenlaNia.Citavi.Metadata.ReferencePropertyId.Evaluation;
				
		    
		    Localize();
		}

        public void UpdateGui()
        { }

        #endregion

        #region Event Handling

        /// <summary>
        /// Only row 1, the style panel's row, is painted: it gets the system Control colour and all
        /// four borders. Rows 0 and 2 are left as they are.
        /// </summary>
        private void mainTableLayoutPanel_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
		{
			try
			{
				if (e.Row >= 1 && e.Row < 2)
				{
					Graphics grfx = e.Graphics;
					Rectangle cellBounds = e.CellBounds;
					using (SolidBrush backBrush = new SolidBrush(Color.FromName("Control")))
					{
						grfx.FillRectangle(backBrush, cellBounds);
					}
				}

				Pen dividerPen = System.Drawing.Pens.Gray;

				switch (e.Row)
				{
					case 0:
						break;
					case 1:
						ZenlaNia.Controls.Helpers.TableLayoutPanelHelper.DrawCellBorder(mainTableLayoutPanel, ZenlaNia.Controls.Helpers.Border.Left | ZenlaNia.Controls.Helpers.Border.Top | ZenlaNia.Controls.Helpers.Border.Right | ZenlaNia.Controls.Helpers.Border.Bottom, e, dividerPen);
						break;
				}
			}
			catch (InvalidOperationException error)
			{
				// An InvalidOperationException during painting is logged as a warning and
				// swallowed, so it does not escape the paint event.
				Telemetry.TrackException(error, SeverityLevel.Warning, ExceptionFlow.Eat);
			}
		}

		private void fontStyleEditor_InitializeCustomDropDownForm(object sender, ZenlaNia.Controls.DropDownCustomFormInitializingEventArgs e)
		{
			ZenlaNia.Controls.TextEditor editor = (ZenlaNia.Controls.TextEditor)sender;
			// A new form is built on each opening, seeded with the editor's current style.
			e.DropDownCustomForm = new FontStyleDropDownForm((FontStyle)editor.SelectedItem);
			e.DropDownCustomForm.ColorScheme = ColorSchemes.Default;
		}

		private void fontStyleEditor_CloseCustomDropDownForm(object sender, ZenlaNia.Controls.DropDownCustomFormClosingEventArgs e)
		{
			// Only an OK result changes the selection. The element itself is updated later, by
			// Accept.
			if (e.DropDownCustomForm.DialogResult == DialogResult.OK)
			{
				ZenlaNia.Controls.TextEditor editor = (ZenlaNia.Controls.TextEditor)sender;
				FontStyle fontStyle = ((FontStyleDropDownForm)e.DropDownCustomForm).FontStyle;
				editor.SelectedItem = fontStyle;
				editor.Text = ResourceHelper.GetEnumName(fontStyle, UICulture);
			}
		}

        #endregion

		#region IPropertyEditorControl Members

		object IPropertyEditorControl.SelectedObject
		{
			get { return TextFieldElement; }
			// A null value is accepted: the old element is saved, and then the controls stop
			// tracking. A value of another type fails at the cast.
			set { TextFieldElement = (TextFieldElement)value; }
		}

		void IPropertyEditorControl.Accept()
		{
			Accept();
		}

		bool IPropertyEditorControl.AcceptsObject(object selectedObject)
		{
			// Null and any other type give false.
			return selectedObject is TextFieldElement;
		}

		void IPropertyEditorControl.ChangeColorScheme(ColorScheme colorScheme)
		{
			if (colorScheme == null) throw new ArgumentNullException("colorScheme");
			_colorScheme = colorScheme;
		}

		bool IPropertyEditorControl.Visible
		{
			get { return Visible; }
			set { Visible = value; }
		}

		#endregion
    }
}
