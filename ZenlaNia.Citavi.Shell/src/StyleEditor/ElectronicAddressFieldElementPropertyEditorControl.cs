/*
 * Shows the output options of an electronic-address field element in a WinForms panel and lets the
 * user edit them: the required flag, font style, path wrapping, and suppression of protocol, path
 * and "www". When a new element is assigned, directly or through
 * IPropertyEditorControl.SelectedObject, Accept first writes the current control state into the
 * outgoing element. RefreshInternal then loads the new element's values into the controls and
 * re-localizes the captions. Both copies clear _eventsEnabled while they run and restore it in
 * finally. The custom cell painting of the main table is hooked in OnLoad and unhooked in Dispose.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Controls;
using ZenlaNia.Controls.Helpers;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using CheckBox = ZenlaNia.Controls.CheckBox;
using Label = ZenlaNia.Controls.Label;
using FontStyle = ZenlaNia.Drawing.FontStyle;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
	internal class ElectronicAddressFieldElementPropertyEditorControl : UserControl, IPropertyEditorControl
	{
		#region Fields

		ComponentPartEditorControl _componentPartEditorControl;
		ElectronicAddressFieldElement _electronicAddressFieldElement;

		#endregion

		#region Properties

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ColorScheme ColorScheme
		{
			// Holds whatever ChangeColorScheme last stored, or Blue until it is called.
			get { return _colorScheme; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ElectronicAddressFieldElement ElectronicAddressFieldElement
		{
			get { return _electronicAddressFieldElement; }
			set
			{
				// Reference comparison, so assigning the element already shown does nothing: no
				// write-back and no reload. Accept runs before the field changes, so pending edits
				// land in the outgoing element. When there is no outgoing element, Accept returns
				// at once.
				if (value != _electronicAddressFieldElement)
				{
					Accept();
					_electronicAddressFieldElement = value;
					RefreshInternal();
				}
			}
		}

		/// <summary>
		/// German only when the engine's UI culture has the two-letter name "de", compared without
		/// case. English at design time, when Program.Engine is null, and for any other language,
		/// e.g. "fr" gives "en".
		/// </summary>
		CultureInfo UICulture
		{
			get
			{
				if (!ZenlaNia.Environment.DesignTime)
				{
					if (Program.Engine == null)
						return CultureInfo.GetCultureInfo("en");

					else if (String.Equals(Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName, "de", StringComparison.OrdinalIgnoreCase))
					{
						return CultureInfo.GetCultureInfo("de");
					}
					else
					{
						return CultureInfo.GetCultureInfo("en");
					}
				}
				else
					return CultureInfo.GetCultureInfo("en");
			}
		}

		#endregion

		#region Constructors

		public ElectronicAddressFieldElementPropertyEditorControl()
		{
			DoubleBuffered = true;
			InitializeComponent();
			Dock = DockStyle.Fill;
		}

		/// <summary>
		/// Chains to the parameterless constructor so InitializeComponent and docking run before
		/// the reference is stored.
		/// </summary>
		internal ElectronicAddressFieldElementPropertyEditorControl(ComponentPartEditorControl componentPartEditorControl) : this()
		{
			_componentPartEditorControl = componentPartEditorControl;
		}

		#endregion

		#region Methods

		void Accept()
		{
			if (_electronicAddressFieldElement == null)
				return;

			// The previous value is restored rather than forced to true, so a nested call leaves
			// the flag as the outer caller had it. Accept calling RefreshInternal is such a nested
			// call.
			var enabled = _eventsEnabled;
			try
			{
				_eventsEnabled = false;

				ElectronicAddressFieldElement.Required = requiredCheckBox.Checked;
				// The cast unboxes SelectedItem, so the editor must hold a FontStyle value at this
				// point.
				ElectronicAddressFieldElement.FontStyle = (FontStyle)fontStyleEditor.SelectedItem;
				ElectronicAddressFieldElement.MakePathWrappable = makePathWrappableCheckBox.Checked;
				ElectronicAddressFieldElement.SuppressProtocol = suppressProtocolCheckBox.Checked;
				ElectronicAddressFieldElement.SuppressPath = suppressPathCheckBox.Checked;
				ElectronicAddressFieldElement.SuppressWWW = suppressWWWCheckBox.Checked;
			}
			finally
			{
				_eventsEnabled = enabled;
				// Runs in finally, so the controls are reloaded from the element even if one of
				// the assignments above throws.
				RefreshInternal();
			}
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Detaches the CellPaint handler that OnLoad attached.
				ObserveMainTableLayoutPanel(false);
			}
			base.Dispose(disposing);
		}
		public void Localize()
		{
			var defaultValueFontStyle = CitationStyle.DefaultFontStyle;
			var cultureInfo = UICulture;

			requiredCheckBox.Text = ZenlaNia.Resources.StyleEditor.CitationStylePropertyEditorControl_requiredCheckBox;
			fontStyleLabel.Text = ZenlaNia.Resources.StyleEditor.FontStyleEditorControl_Caption;
			fontStyleEditor.Localize(cultureInfo);
			var fontStyle = fontStyleEditor.SelectedItem;
			// With no selection in the editor, the caption shows the name of
			// CitationStyle.DefaultFontStyle in the UI culture.
			fontStyleEditor.Text = fontStyle == null ? ResourceHelper.GetEnumName(defaultValueFontStyle, cultureInfo) : ResourceHelper.GetEnumName((FontStyle)fontStyle, cultureInfo);
			makePathWrappableCheckBox.Text = ZenlaNia.Resources.StyleEditor.ElectronicAddressFieldElementPropertyEditorControl_makePathWrappableCheckBox;
			exampleFullLabel.Text = ZenlaNia.Resources.StyleEditor.ElectronicAddressFieldElementPropertyEditorControl_exampleFullLabel;
			exampleProtocolSuppressedLabel.Text = ZenlaNia.Resources.StyleEditor.ElectronicAddressFieldElementPropertyEditorControl_exampleProtocolSuppressedLabel;
			examplePathSuppressedLabel.Text = ZenlaNia.Resources.StyleEditor.ElectronicAddressFieldElementPropertyEditorControl_examplePathSuppressedLabel;
			exampleWWWSuppressedLabel.Text = ZenlaNia.Resources.StyleEditor.ElectronicAddressFieldElementPropertyEditorControl_exampleWWWSuppressedLabel;
			suppressProtocolCheckBox.Text = ZenlaNia.Resources.StyleEditor.ElectronicAddressFieldElementPropertyEditorControl_suppressProtocolCheckBox;
			suppressPathCheckBox.Text = ZenlaNia.Resources.StyleEditor.ElectronicAddressFieldElementPropertyEditorControl_suppressPathCheckBox;
			suppressWWWCheckBox.Text = ZenlaNia.Resources.StyleEditor.ElectronicAddressFieldElementPropertyEditorControl_suppressWWWCheckBox;
		}

		void ObserveMainTableLayoutPanel(bool start)
		{
			if (start)
			{
				// This guard stops the handler from being attached twice if OnLoad runs again. The
				// matching flag check makes a stop call harmless when the handler was never
				// attached.
				if (_observeMainTableLayoutPanel)
					return;
				_observeMainTableLayoutPanel = true;

				mainTableLayoutPanel.CellPaint += mainTableLayoutPanel_CellPaint;
			}
			else
			{
				if (!_observeMainTableLayoutPanel)
					return;
				_observeMainTableLayoutPanel = false;
				mainTableLayoutPanel.CellPaint -= mainTableLayoutPanel_CellPaint;
			}
		}
		protected override void OnLoad(EventArgs e)
		{
			ObserveMainTableLayoutPanel(true);
			base.OnLoad(e);
		}
		public override void Refresh()
		{
			// Controls are reloaded from the element before the base class repaints, so the
			// repaint shows current values.
			RefreshInternal();

			base.Refresh();
		}
		void RefreshInternal()
		{
			if (_electronicAddressFieldElement == null)
				return;

			var enabled = _eventsEnabled;
			try
			{
				_eventsEnabled = false;

				var cultureInfo = UICulture;

				requiredCheckBox.Checked = ElectronicAddressFieldElement.Required;
				fontStyleEditor.SelectedItem = ElectronicAddressFieldElement.FontStyle;
				fontStyleEditor.Text = ResourceHelper.GetEnumName(ElectronicAddressFieldElement.FontStyle, cultureInfo);
				makePathWrappableCheckBox.Checked = ElectronicAddressFieldElement.MakePathWrappable;
				suppressProtocolCheckBox.Checked = ElectronicAddressFieldElement.SuppressProtocol;
				suppressPathCheckBox.Checked = ElectronicAddressFieldElement.SuppressPath;
				suppressWWWCheckBox.Checked = ElectronicAddressFieldElement.SuppressWWW;

				// Runs after the values are set, so the font style caption is recomputed from the
				// newly selected item in the current culture.
				Localize();
			}
			finally { _eventsEnabled = enabled; }
		}
		public void UpdateGui()
		{
		}

		#endregion

		/// <summary>
		/// Cleared while Accept and RefreshInternal copy values between element and controls, then
		/// restored to its prior value.
		/// </summary>
		private bool _eventsEnabled = true;
		private ColorScheme _colorScheme = ColorSchemes.Blue;
		private bool _observeMainTableLayoutPanel;

		#region EventHandlers

		private void mainTableLayoutPanel_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
		{
			try
			{
				// Rows 1 and 2 (style panel and options panel) get the system Control colour; row
				// 0, the required checkbox, stays transparent.
				if (e.Row >= 1)
				{
					var graphics = e.Graphics;
					var cellBounds = e.CellBounds;
					using (var controlBackColorBrush = new SolidBrush(Color.FromName("Control")))
					{
						graphics.FillRectangle(controlBackColorBrush, cellBounds);
					}
				}

				var pen = Pens.Gray;
				switch (e.Row)
				{
					case 0:
						break;
					// Row 1 gets a full box. Row 2 omits its top edge because row 1's bottom edge
					// already draws that shared line.
					case 1:
						TableLayoutPanelHelper.DrawCellBorder(mainTableLayoutPanel, Border.Left | Border.Top | Border.Right | Border.Bottom, e, pen);
						break;
					case 2:
						TableLayoutPanelHelper.DrawCellBorder(mainTableLayoutPanel, Border.Left | Border.Right | Border.Bottom, e, pen);
						break;
				}
			}
			catch (InvalidOperationException ex)
			{
				Telemetry.TrackException(ex, SeverityLevel.Warning);
			}
		}

		private void fontStyleEditor_InitializeCustomDropDownForm(object sender, DropDownCustomFormInitializingEventArgs e)
		{
			var fontStyleEditor = (TextEditor)sender;
			// The drop-down form is seeded with the current selection, so it opens on the style
			// already chosen.
			e.DropDownCustomForm = new FontStyleDropDownForm((FontStyle)fontStyleEditor.SelectedItem);
			e.DropDownCustomForm.ColorScheme = ColorSchemes.Default;
		}

		private void fontStyleEditor_CloseCustomDropDownForm(object sender, DropDownCustomFormClosingEventArgs e)
		{
			// Only OK commits the choice; any other result leaves selection and text unchanged.
			// The chosen style reaches the element only on the next Accept.
			if (e.DropDownCustomForm.DialogResult == DialogResult.OK)
			{
				var fontStyleEditor = (TextEditor)sender;
				var fontStyle = ((FontStyleDropDownForm)e.DropDownCustomForm).FontStyle;
				fontStyleEditor.SelectedItem = fontStyle;
				fontStyleEditor.Text = ResourceHelper.GetEnumName(fontStyle, UICulture);
			}
		}

		#endregion

		#region IPropertyEditorControl Members

		object IPropertyEditorControl.SelectedObject
		{
			get
			{
				return ElectronicAddressFieldElement;
			}
			set
			{
				// A value of another type throws InvalidCastException here; AcceptsObject lets
				// callers test first. Null casts through and clears the element after Accept.
				ElectronicAddressFieldElement = (ElectronicAddressFieldElement)value;
			}
		}

		void IPropertyEditorControl.Accept()
		{
			Accept();
		}

		bool IPropertyEditorControl.AcceptsObject(object selectedObject)
		{
			return selectedObject is ElectronicAddressFieldElement;
		}

		void IPropertyEditorControl.ChangeColorScheme(ColorScheme colorScheme)
		{
			// The scheme is only stored and exposed through ColorScheme; nothing here reapplies it
			// to the child controls.
			if (colorScheme == null) throw new ArgumentNullException(nameof(colorScheme));
			_colorScheme = colorScheme;
		}

		bool IPropertyEditorControl.Visible
		{
			get { return Visible; }
			set { Visible = value; }
		}

		#endregion

		private void InitializeComponent()
		{
			this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.requiredCheckBox = new ZenlaNia.Controls.CheckBox();
			this.stylePanel = new System.Windows.Forms.Panel();
			this.fontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.fontStyleLabel = new ZenlaNia.Controls.Label();
			this.electronicAddressFieldElementOptionsPanel = new System.Windows.Forms.Panel();
			this.examplePathSuppressedLabel = new ZenlaNia.Controls.Label();
			this.exampleWWWSuppressedLabel = new ZenlaNia.Controls.Label();
			this.exampleProtocolSuppressedLabel = new ZenlaNia.Controls.Label();
			this.exampleFullLabel = new ZenlaNia.Controls.Label();
			this.suppressWWWCheckBox = new ZenlaNia.Controls.CheckBox();
			this.suppressPathCheckBox = new ZenlaNia.Controls.CheckBox();
			this.suppressProtocolCheckBox = new ZenlaNia.Controls.CheckBox();
			this.makePathWrappableCheckBox = new ZenlaNia.Controls.CheckBox();
			this.mainTableLayoutPanel.SuspendLayout();
			this.stylePanel.SuspendLayout();
			this.electronicAddressFieldElementOptionsPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainTableLayoutPanel
			// 
			this.mainTableLayoutPanel.AutoScroll = true;
			this.mainTableLayoutPanel.AutoSize = true;
			this.mainTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.mainTableLayoutPanel.BackColor = System.Drawing.Color.Transparent;
			this.mainTableLayoutPanel.ColumnCount = 1;
			this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 690F));
			this.mainTableLayoutPanel.Controls.Add(this.requiredCheckBox, 0, 0);
			this.mainTableLayoutPanel.Controls.Add(this.stylePanel, 0, 1);
			this.mainTableLayoutPanel.Controls.Add(this.electronicAddressFieldElementOptionsPanel, 0, 2);
			this.mainTableLayoutPanel.Location = new System.Drawing.Point(10, 10);
			this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
			this.mainTableLayoutPanel.RowCount = 3;
			this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.mainTableLayoutPanel.Size = new System.Drawing.Size(690, 188);
			this.mainTableLayoutPanel.TabIndex = 4;
			// 
			// requiredCheckBox
			// 
			this.requiredCheckBox.AutoSize = true;
			this.requiredCheckBox.Location = new System.Drawing.Point(0, 0);
			this.requiredCheckBox.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
			this.requiredCheckBox.Name = "requiredCheckBox";
			this.requiredCheckBox.Size = new System.Drawing.Size(170, 17);
			this.requiredCheckBox.TabIndex = 6;
			this.requiredCheckBox.Text = "Dieses Feld darf nicht leer sein";
			// 
			// stylePanel
			// 
			this.stylePanel.Controls.Add(this.fontStyleEditor);
			this.stylePanel.Controls.Add(this.fontStyleLabel);
			this.stylePanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.stylePanel.Location = new System.Drawing.Point(10, 37);
			this.stylePanel.Margin = new System.Windows.Forms.Padding(10);
			this.stylePanel.Name = "stylePanel";
			this.stylePanel.Size = new System.Drawing.Size(670, 21);
			this.stylePanel.TabIndex = 12;
			// 
			// fontStyleEditor
			// 
			this.fontStyleEditor.AllowContextMenu = false;
			this.fontStyleEditor.AllowCut = false;
			this.fontStyleEditor.AllowPaste = false;
			this.fontStyleEditor.AllowUndo = false;
			this.fontStyleEditor.AllowZoom = false;
			this.fontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.fontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDown;
			this.fontStyleEditor.Location = new System.Drawing.Point(427, 0);
			this.fontStyleEditor.Name = "fontStyleEditor";
			this.fontStyleEditor.ReadOnly = true;
			this.fontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.One;
			this.fontStyleEditor.Size = new System.Drawing.Size(220, 21);
			this.fontStyleEditor.TabIndex = 8;
			this.fontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
			this.fontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
			// 
			// fontStyleLabel
			// 
			this.fontStyleLabel.Location = new System.Drawing.Point(0, 0);
			this.fontStyleLabel.Name = "fontStyleLabel";
			this.fontStyleLabel.Size = new System.Drawing.Size(24, 13);
			this.fontStyleLabel.TabIndex = 9;
			this.fontStyleLabel.Text = "Stil:";
			// 
			// electronicAddressFieldElementOptionsPanel
			// 
			this.electronicAddressFieldElementOptionsPanel.Controls.Add(this.examplePathSuppressedLabel);
			this.electronicAddressFieldElementOptionsPanel.Controls.Add(this.exampleWWWSuppressedLabel);
			this.electronicAddressFieldElementOptionsPanel.Controls.Add(this.exampleProtocolSuppressedLabel);
			this.electronicAddressFieldElementOptionsPanel.Controls.Add(this.exampleFullLabel);
			this.electronicAddressFieldElementOptionsPanel.Controls.Add(this.suppressWWWCheckBox);
			this.electronicAddressFieldElementOptionsPanel.Controls.Add(this.suppressPathCheckBox);
			this.electronicAddressFieldElementOptionsPanel.Controls.Add(this.suppressProtocolCheckBox);
			this.electronicAddressFieldElementOptionsPanel.Controls.Add(this.makePathWrappableCheckBox);
			this.electronicAddressFieldElementOptionsPanel.Location = new System.Drawing.Point(10, 78);
			this.electronicAddressFieldElementOptionsPanel.Margin = new System.Windows.Forms.Padding(10);
			this.electronicAddressFieldElementOptionsPanel.Name = "electronicAddressFieldElementOptionsPanel";
			this.electronicAddressFieldElementOptionsPanel.Size = new System.Drawing.Size(670, 100);
			this.electronicAddressFieldElementOptionsPanel.TabIndex = 13;
			// 
			// examplePathSuppressedLabel
			// 
			this.examplePathSuppressedLabel.Location = new System.Drawing.Point(309, 63);
			this.examplePathSuppressedLabel.Name = "examplePathSuppressedLabel";
			this.examplePathSuppressedLabel.Size = new System.Drawing.Size(116, 13);
			this.examplePathSuppressedLabel.TabIndex = 12;
			this.examplePathSuppressedLabel.Text = "z.B.: www.nytimes.com";
			// 
			// exampleWWWSuppressedLabel
			// 
			this.exampleWWWSuppressedLabel.Location = new System.Drawing.Point(309, 81);
			this.exampleWWWSuppressedLabel.Name = "exampleWWWSuppressedLabel";
			this.exampleWWWSuppressedLabel.Size = new System.Drawing.Size(89, 13);
			this.exampleWWWSuppressedLabel.TabIndex = 11;
			this.exampleWWWSuppressedLabel.Text = "z.B.: nytimes.com";
			// 
			// exampleProtocolSuppressedLabel
			// 
			this.exampleProtocolSuppressedLabel.Location = new System.Drawing.Point(309, 45);
			this.exampleProtocolSuppressedLabel.Name = "exampleProtocolSuppressedLabel";
			this.exampleProtocolSuppressedLabel.Size = new System.Drawing.Size(259, 13);
			this.exampleProtocolSuppressedLabel.TabIndex = 10;
			this.exampleProtocolSuppressedLabel.Text = "z.B.: www.nytimes.com/pages/technology/index.html";
			// 
			// exampleFullLabel
			// 
			this.exampleFullLabel.Location = new System.Drawing.Point(309, 26);
			this.exampleFullLabel.Name = "exampleFullLabel";
			this.exampleFullLabel.Size = new System.Drawing.Size(290, 13);
			this.exampleFullLabel.TabIndex = 9;
			this.exampleFullLabel.Text = "z.B.: http://www.nytimes.com/pages/technology/index.html";
			// 
			// suppressWWWCheckBox
			// 
			this.suppressWWWCheckBox.AutoSize = true;
			this.suppressWWWCheckBox.Location = new System.Drawing.Point(3, 80);
			this.suppressWWWCheckBox.Name = "suppressWWWCheckBox";
			this.suppressWWWCheckBox.Size = new System.Drawing.Size(186, 17);
			this.suppressWWWCheckBox.TabIndex = 8;
			this.suppressWWWCheckBox.Text = "Ausgabe von \'www\' unterdrücken";
			// 
			// suppressPathCheckBox
			// 
			this.suppressPathCheckBox.AutoSize = true;
			this.suppressPathCheckBox.Location = new System.Drawing.Point(3, 62);
			this.suppressPathCheckBox.Name = "suppressPathCheckBox";
			this.suppressPathCheckBox.Size = new System.Drawing.Size(190, 17);
			this.suppressPathCheckBox.TabIndex = 7;
			this.suppressPathCheckBox.Text = "Ausgabe des Pfades unterdrücken";
			// 
			// suppressProtocolCheckBox
			// 
			this.suppressProtocolCheckBox.AutoSize = true;
			this.suppressProtocolCheckBox.Location = new System.Drawing.Point(3, 44);
			this.suppressProtocolCheckBox.Name = "suppressProtocolCheckBox";
			this.suppressProtocolCheckBox.Size = new System.Drawing.Size(203, 17);
			this.suppressProtocolCheckBox.TabIndex = 6;
			this.suppressProtocolCheckBox.Text = "Ausgabe des Protokolls unterdrücken";
			// 
			// makePathWrappableCheckBox
			// 
			this.makePathWrappableCheckBox.AutoSize = true;
			this.makePathWrappableCheckBox.Location = new System.Drawing.Point(3, 0);
			this.makePathWrappableCheckBox.Name = "makePathWrappableCheckBox";
			this.makePathWrappableCheckBox.Size = new System.Drawing.Size(285, 17);
			this.makePathWrappableCheckBox.TabIndex = 5;
			this.makePathWrappableCheckBox.Text = "Umbrüche innerhalb längerer Webadresse ermöglichen";
			// 
			// ElectronicAddressFieldElementPropertyEditorControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.AutoScrollMargin = new System.Drawing.Size(10, 10);
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this.mainTableLayoutPanel);
			this.Name = "ElectronicAddressFieldElementPropertyEditorControl";
			this.Padding = new System.Windows.Forms.Padding(10);
			this.Size = new System.Drawing.Size(713, 211);
			this.mainTableLayoutPanel.ResumeLayout(false);
			this.mainTableLayoutPanel.PerformLayout();
			this.stylePanel.ResumeLayout(false);
			this.stylePanel.PerformLayout();
			this.electronicAddressFieldElementOptionsPanel.ResumeLayout(false);
			this.electronicAddressFieldElementOptionsPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private TableLayoutPanel mainTableLayoutPanel;
		private CheckBox requiredCheckBox;
		private Panel stylePanel;
		private TextEditor fontStyleEditor;
		private Label fontStyleLabel;
		private Panel electronicAddressFieldElementOptionsPanel;
		private CheckBox makePathWrappableCheckBox;
		private Label examplePathSuppressedLabel;
		private Label exampleWWWSuppressedLabel;
		private Label exampleProtocolSuppressedLabel;
		private Label exampleFullLabel;
		private CheckBox suppressWWWCheckBox;
		private CheckBox suppressPathCheckBox;
		private CheckBox suppressProtocolCheckBox;
	}
}
