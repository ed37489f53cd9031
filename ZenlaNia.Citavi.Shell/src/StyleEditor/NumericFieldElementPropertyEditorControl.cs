/*
 * Lets the user edit one NumericFieldElement through a fixed grid of text and font-style editors.
 * RefreshInternal copies the element's values into the editors and then calls Localize, which sets
 * captions and shows each font style's name in the UI language. Accept copies the editors back
 * into the element. Replacing the selected element first accepts pending edits into the old one
 * and only then loads the new one. Every font-style editor shares two drop-down handlers that
 * store the chosen style in SelectedItem, which Accept later casts back. A CellPaint handler is
 * attached in OnLoad and detached in Dispose, with a flag guarding both steps.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Controls;
using ZenlaNia.Controls.Helpers;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using Control = System.Windows.Forms.Control;
using FontStyle = ZenlaNia.Drawing.FontStyle;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
	internal class NumericFieldElementPropertyEditorControl : UserControl, IPropertyEditorControl
	{
		#region Variables

		#region Private variables
		/// <summary>
		/// Exposed through ColorScheme and replaced only by
		/// IPropertyEditorControl.ChangeColorScheme, which rejects null, so this field is never
		/// null.
		/// </summary>
		private ColorScheme _colorScheme = ColorSchemes.Blue;
		/// <summary>
		/// Set only by the internal constructor; it stays null when the parameterless constructor
		/// is used, for example by the designer.
		/// </summary>
		private ComponentPartEditorControl _componentPartEditorControl;
		/// <summary>
		/// While this is null, Accept and RefreshInternal return at once and leave the editors as
		/// they are.
		/// </summary>
		private NumericFieldElement _numericFieldElement;
		/// <summary>
		/// Records whether mainTableLayoutPanel_CellPaint is subscribed, so repeated start or stop
		/// calls cannot add the handler twice or remove one that was never added.
		/// </summary>
		private bool _observeMainTableLayoutPanel;
		#endregion

		#endregion

		#region Properties

		#region Public properties

		#region ColorScheme
		/// <summary>
		/// Hidden from the designer's property grid and from code serialization because it is
		/// runtime state.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ColorScheme ColorScheme => _colorScheme;
		#endregion
		
		#region NumericFieldElement
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public NumericFieldElement NumericFieldElement
		{
			get { return _numericFieldElement; }
			set
			{
				// Reassigning the same instance does nothing, so an unchanged selection does not
				// accept and then reload its own values.
				if (value == _numericFieldElement)
					return;
				// Runs before the field changes, so edits still in the controls go to the outgoing
				// element. If the new value is null, RefreshInternal returns early and the editors
				// keep showing the old element's values.
				Accept();
				_numericFieldElement = value;
				RefreshInternal();
			}
		}
		#endregion

		#region UICulture
		/// <summary>
		/// Yields only German or English. In the designer, or when Program.Engine is null, it is
		/// "en". Otherwise it is "de" when the settings' UI culture has the two-letter name "de" in
		/// any case, so "de-AT" gives "de" and "fr-FR" gives "en".
		/// </summary>
		private CultureInfo UICulture
		{
			get
			{
				if (!Environment.DesignTime)
				{
					if (Program.Engine == null)
						return CultureInfo.GetCultureInfo("en");
					else if (string.Equals(Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName, "de", StringComparison.OrdinalIgnoreCase))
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

		#endregion

		#endregion

		#region Constructors
		public NumericFieldElementPropertyEditorControl()
		{
			// Double buffering is turned on before the child controls are created and painted.
			DoubleBuffered = true;
			InitializeComponent();
			Dock = DockStyle.Fill;
		}

		/// <summary>
		/// Chains to the parameterless constructor so all child controls exist before the owning
		/// editor reference is stored.
		/// </summary>
		internal NumericFieldElementPropertyEditorControl(ComponentPartEditorControl componentPartEditorControl) : this()
		{
			_componentPartEditorControl = componentPartEditorControl;
		}
		#endregion

		#region Methods

		#region Private methods
		
		#region Accept
		/// <summary>
		/// Writes every editor value into the current element. Each font style is read from the
		/// editor's SelectedItem, set by RefreshInternal or by the drop-down close handler, and not
		/// from its display text.
		/// </summary>
		private void Accept()
		{
			if (_numericFieldElement == null)
				return;
			
			NumericFieldElement.Required = requiredCheckBox.Checked;
			NumericFieldElement.FontStyle = (FontStyle)fontStyleEditor.SelectedItem;

			NumericFieldElement.SingularPrefix.Text = singularPrefixEditor.Text;
			NumericFieldElement.SingularPrefix.FontStyle = (FontStyle)singularPrefixFontStyleEditor.SelectedItem;
			NumericFieldElement.PluralPrefix.Text = pluralPrefixEditor.Text;
			NumericFieldElement.PluralPrefix.FontStyle = (FontStyle)pluralPrefixFontStyleEditor.SelectedItem;
			NumericFieldElement.SingularSuffix.Text = singularSuffixEditor.Text;
			NumericFieldElement.SingularSuffix.FontStyle = (FontStyle)singularSuffixFontStyleEditor.SelectedItem;
			NumericFieldElement.PluralSuffix.Text = pluralSuffixEditor.Text;
			NumericFieldElement.PluralSuffix.FontStyle = (FontStyle)pluralSuffixFontStyleEditor.SelectedItem;

			NumericFieldElement.TextPrefix.Text = textPrefixEditor.Text;
			NumericFieldElement.TextPrefix.FontStyle = (FontStyle)textPrefixFontStyleEditor.SelectedItem;
			NumericFieldElement.TextSuffix.Text = textSuffixEditor.Text;
			NumericFieldElement.TextSuffix.FontStyle = (FontStyle)textSuffixFontStyleEditor.SelectedItem;

			// The expandable group box's Expanded state is the on/off switch for abbreviations,
			// since its expansion indicator is a check box.
			NumericFieldElement.UseNumericAbbreviations = useNumericAbbreviationsGroupBoxCheckBox.Expanded;

			NumericFieldElement.DefaultNumericAbbreviation.Text = defaultNumericAbbreviationEditor.Text;
			NumericFieldElement.DefaultNumericAbbreviation.FontStyle = (FontStyle)defaultNumericAbbreviationFontStyleEditor.SelectedItem;
            NumericFieldElement.SpecialNumericAbbreviations.Text = specialNumericAbbreviationsEditor.Text;
			NumericFieldElement.SpecialNumericAbbreviations.FontStyle = (FontStyle)specialNumericAbbreviationsFontStyleEditor.SelectedItem;
		}
		#endregion
		
		#region Dispose
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Unsubscribes the CellPaint handler before base.Dispose tears down the child
				// controls.
				ObserveMainTableLayoutPanel(false);
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Localize
		/// <summary>
		/// Sets every caption from resources and re-renders each font-style editor's text in
		/// UICulture. When an editor has no SelectedItem yet, it shows the name of
		/// CitationStyle.DefaultFontStyle but leaves SelectedItem null.
		/// </summary>
		public void Localize()
		{
			FontStyle DefaultFontStyle = CitationStyle.DefaultFontStyle;
			CultureInfo uiCulture = UICulture;

			requiredCheckBox.Text = Resources.StyleEditor.CitationStylePropertyEditorControl_requiredCheckBox;

			fontStyleLabel.Text = Resources.StyleEditor.FontStyleEditorControl_Caption;
			fontStyleEditor.Localize(uiCulture);
			// Example: with no element loaded, SelectedItem is null, so the text becomes the
			// default style's name. After RefreshInternal it is the element's style name in the
			// chosen language.
			fontStyleEditor.Text = fontStyleEditor.SelectedItem == null ? ResourceHelper.GetEnumName(DefaultFontStyle, uiCulture) : ResourceHelper.GetEnumName((FontStyle)fontStyleEditor.SelectedItem, uiCulture);
			
			numericGroupBox.Text = Resources.StyleEditor.NumericFieldElementPropertyEditorControl_numericGroupBox;
			singularPrefixLabel.Text = Resources.StyleEditor.NumericFieldElementPropertyEditorControl_singularPrefixLabel;
			singularPrefixFontStyleEditor.Localize(uiCulture);
			singularPrefixFontStyleEditor.Text = singularPrefixFontStyleEditor.SelectedItem == null ? ResourceHelper.GetEnumName(DefaultFontStyle, uiCulture) : ResourceHelper.GetEnumName((FontStyle)singularPrefixFontStyleEditor.SelectedItem, uiCulture);
			pluralPrefixLabel.Text = Resources.StyleEditor.NumericFieldElementPropertyEditorControl_pluralPrefixLabel;
			pluralPrefixFontStyleEditor.Localize(uiCulture);
			pluralPrefixFontStyleEditor.Text = pluralPrefixFontStyleEditor.SelectedItem == null ? ResourceHelper.GetEnumName(DefaultFontStyle, uiCulture) : ResourceHelper.GetEnumName((FontStyle)pluralPrefixFontStyleEditor.SelectedItem, uiCulture);
			singularSuffixFontStyleEditor.Localize(uiCulture);
			singularSuffixFontStyleEditor.Text = singularSuffixFontStyleEditor.SelectedItem == null ? ResourceHelper.GetEnumName(DefaultFontStyle, uiCulture) : ResourceHelper.GetEnumName((FontStyle)singularSuffixFontStyleEditor.SelectedItem, uiCulture);
			pluralSuffixLabel.Text = Resources.StyleEditor.NumericFieldElementPropertyEditorControl_pluralSuffixLabel;
			pluralSuffixFontStyleEditor.Localize(uiCulture);
			pluralSuffixFontStyleEditor.Text = pluralSuffixFontStyleEditor.SelectedItem == null ? ResourceHelper.GetEnumName(DefaultFontStyle, uiCulture) : ResourceHelper.GetEnumName((FontStyle)pluralSuffixFontStyleEditor.SelectedItem, uiCulture);

			useNumericAbbreviationsGroupBoxCheckBox.Text = Resources.StyleEditor.NumericFieldElementPropertyEditorControl_useNumericAbbreviationsCheckBox;
			defaultNumericAbbreviationLabel.Text = Resources.StyleEditor.NumericFieldElementPropertyEditorControl_defaultNumericAbbreviationLabel;
			defaultNumericAbbreviationFontStyleEditor.Localize(uiCulture);
			defaultNumericAbbreviationFontStyleEditor.Text = defaultNumericAbbreviationFontStyleEditor.SelectedItem == null ? ResourceHelper.GetEnumName(DefaultFontStyle, uiCulture) : ResourceHelper.GetEnumName((FontStyle)defaultNumericAbbreviationFontStyleEditor.SelectedItem, uiCulture);
			specialNumericAbbreviationsLabel.Text = Resources.StyleEditor.NumericFieldElementPropertyEditorControl_specialNumericAbbreviationsLabel;
			specialNumericAbbreviationsFontStyleEditor.Localize(uiCulture);
			specialNumericAbbreviationsFontStyleEditor.Text = specialNumericAbbreviationsFontStyleEditor.SelectedItem == null ? ResourceHelper.GetEnumName(DefaultFontStyle, uiCulture) : ResourceHelper.GetEnumName((FontStyle)specialNumericAbbreviationsFontStyleEditor.SelectedItem, uiCulture);
			
			textGroupBox.Text = Resources.StyleEditor.NumericFieldElementPropertyEditorControl_textGroupBox;
			textPrefixLabel.Text = Resources.StyleEditor.NumericFieldElementPropertyEditorControl_textPrefixLabel;
			textPrefixFontStyleEditor.Localize(uiCulture);
			textPrefixFontStyleEditor.Text = textPrefixFontStyleEditor.SelectedItem == null ? ResourceHelper.GetEnumName(DefaultFontStyle, uiCulture) : ResourceHelper.GetEnumName((FontStyle)textPrefixFontStyleEditor.SelectedItem, uiCulture);
			textSuffixLabel.Text = Resources.StyleEditor.NumericFieldElementPropertyEditorControl_textSuffixLabel;
			textSuffixFontStyleEditor.Localize(uiCulture);
			textSuffixFontStyleEditor.Text = textSuffixFontStyleEditor.SelectedItem == null ? ResourceHelper.GetEnumName(DefaultFontStyle, uiCulture) : ResourceHelper.GetEnumName((FontStyle)textSuffixFontStyleEditor.SelectedItem, uiCulture);
		}
		#endregion

		#region ObserveMainTableLayoutPanel
		/// <summary>
		/// Adds or removes the CellPaint subscription according to start. The flag turns repeated
		/// calls in the same direction into no-ops.
		/// </summary>
		private void ObserveMainTableLayoutPanel(bool start)
		{
			if (start)
			{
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
		#endregion

		#region Refresh
		/// <summary>
		/// Reloads the editors from the element first, so the base repaint shows current values.
		/// </summary>
		public override void Refresh()
		{
			RefreshInternal();
			base.Refresh();
		}
		#endregion

		#region RefreshInternal
		/// <summary>
		/// Pushes the element into the editors. Each font-style editor gets both SelectedItem,
		/// which Accept reads back, and Text, the localized style name.
		/// </summary>
		private void RefreshInternal()
		{
			if (_numericFieldElement == null)
				return;

			CultureInfo uiCulture = UICulture;

			requiredCheckBox.Checked = NumericFieldElement.Required;
			fontStyleEditor.SelectedItem = NumericFieldElement.FontStyle;
			fontStyleEditor.Text = ResourceHelper.GetEnumName(NumericFieldElement.FontStyle, uiCulture);

			singularPrefixEditor.Text = NumericFieldElement.SingularPrefix.Text; 
			singularPrefixFontStyleEditor.SelectedItem = NumericFieldElement.SingularPrefix.FontStyle;
			singularPrefixFontStyleEditor.Text = ResourceHelper.GetEnumName(NumericFieldElement.SingularPrefix.FontStyle, uiCulture);
			pluralPrefixEditor.Text = NumericFieldElement.PluralPrefix.Text; 
			pluralPrefixFontStyleEditor.SelectedItem = NumericFieldElement.PluralPrefix.FontStyle;
			pluralPrefixFontStyleEditor.Text = ResourceHelper.GetEnumName(NumericFieldElement.PluralPrefix.FontStyle, uiCulture);
			singularSuffixEditor.Text = NumericFieldElement.SingularSuffix.Text; 
			singularSuffixFontStyleEditor.SelectedItem = NumericFieldElement.SingularSuffix.FontStyle;
			singularSuffixFontStyleEditor.Text = ResourceHelper.GetEnumName(NumericFieldElement.SingularSuffix.FontStyle, uiCulture);
			pluralSuffixEditor.Text = NumericFieldElement.PluralSuffix.Text; 
			pluralSuffixFontStyleEditor.SelectedItem = NumericFieldElement.PluralSuffix.FontStyle;
			pluralSuffixFontStyleEditor.Text = ResourceHelper.GetEnumName(NumericFieldElement.PluralSuffix.FontStyle, uiCulture);

			// Setting Expanded also shows or collapses the panel that holds the abbreviation
			// editors.
			useNumericAbbreviationsGroupBoxCheckBox.Expanded = NumericFieldElement.UseNumericAbbreviations;

			defaultNumericAbbreviationEditor.Text = NumericFieldElement.DefaultNumericAbbreviation.Text;
			defaultNumericAbbreviationFontStyleEditor.SelectedItem = NumericFieldElement.DefaultNumericAbbreviation.FontStyle;
			defaultNumericAbbreviationFontStyleEditor.Text = ResourceHelper.GetEnumName(NumericFieldElement.DefaultNumericAbbreviation.FontStyle, uiCulture);
			specialNumericAbbreviationsEditor.Text = NumericFieldElement.SpecialNumericAbbreviations.Text;
			specialNumericAbbreviationsFontStyleEditor.SelectedItem = NumericFieldElement.SpecialNumericAbbreviations.FontStyle;
			specialNumericAbbreviationsFontStyleEditor.Text = ResourceHelper.GetEnumName(NumericFieldElement.SpecialNumericAbbreviations.FontStyle, uiCulture);
			
			textPrefixEditor.Text = NumericFieldElement.TextPrefix.Text; 
			textPrefixFontStyleEditor.SelectedItem = NumericFieldElement.TextPrefix.FontStyle;
			textPrefixFontStyleEditor.Text = ResourceHelper.GetEnumName(NumericFieldElement.TextPrefix.FontStyle, uiCulture);
			textSuffixEditor.Text = NumericFieldElement.TextSuffix.Text; 
			textSuffixFontStyleEditor.SelectedItem = NumericFieldElement.TextSuffix.FontStyle;
			textSuffixFontStyleEditor.Text = ResourceHelper.GetEnumName(NumericFieldElement.TextSuffix.FontStyle, uiCulture);

			// Runs last so captions and style names follow UICulture even if it changed since the
			// previous load.
			Localize();
		}
		#endregion
		
		#region UpdateGui
		public void UpdateGui()
		{
		}
		#endregion
		
		#region Events
		/// <summary>
		/// Shared by every font-style editor, with sender identifying which one. The drop-down form
		/// starts from that editor's SelectedItem cast to FontStyle and always uses
		/// ColorSchemes.Default.
		/// </summary>
		private void fontStyleEditor_InitializeCustomDropDownForm(object sender, DropDownCustomFormInitializingEventArgs e)
		{
			TextEditor TextEditor = (TextEditor)sender;
			e.DropDownCustomForm = new FontStyleDropDownForm((FontStyle)TextEditor.SelectedItem);
			e.DropDownCustomForm.ColorScheme = ColorSchemes.Default;
		}
		private void fontStyleEditor_CloseCustomDropDownForm(object sender, DropDownCustomFormClosingEventArgs e)
		{
			// Only an OK result applies a choice. Any other result leaves SelectedItem and the
			// displayed text unchanged.
			if (e.DropDownCustomForm.DialogResult == DialogResult.OK)
			{
				TextEditor TextEditor = (TextEditor)sender;
				FontStyle FontStyle = ((FontStyleDropDownForm)e.DropDownCustomForm).FontStyle;
				// Stores the raw FontStyle so Accept can cast it back. The text shown is only its
				// localized name.
				TextEditor.SelectedItem = FontStyle;
				TextEditor.Text = ResourceHelper.GetEnumName(FontStyle, UICulture);
			}
		}

        /// <summary>
        /// Paints the frame of the main grid per row: rows 1 to 4 get a Control-coloured fill and
        /// grey borders, while row 0, the required check box, is left untouched.
        /// </summary>
        private void mainTableLayoutPanel_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
        {
            try
            {
                if (e.Row >= 1)
                {
                    // Fill the background for all cells except the first row
                    Graphics Graphics = e.Graphics;
                    Rectangle ClipRectangle = e.CellBounds;
                    // Color.FromName("Control") resolves to the Control system colour. The brush
                    // is disposed after each cell is filled.
                    using (SolidBrush Backbrush = new SolidBrush(Color.FromName("Control")))
                    {
                        Graphics.FillRectangle(Backbrush, ClipRectangle);
                    }
                }

                // Pens.Gray is a shared stock pen, so it is not disposed here.
                Pen pen = Pens.Gray;

                switch (e.Row)
                {
                    case 0:
                        break;
                    case 1:
                    case 2:
                        TableLayoutPanelHelper.DrawCellBorder(mainTableLayoutPanel, Border.Top | Border.Bottom | Border.Left, e, pen);
                        break;
                    // Row 3 has no top edge because row 2 already draws the bottom line they
                    // share.
                    case 3:
                        TableLayoutPanelHelper.DrawCellBorder(mainTableLayoutPanel, Border.Bottom | Border.Left, e, pen);
                        break;
                    // Row 4 draws all four sides, which closes the frame around the lower group
                    // box.
                    case 4:
                        TableLayoutPanelHelper.DrawCellBorder(mainTableLayoutPanel, Border.Bottom | Border.Left | Border.Top | Border.Right, e, pen);
                        break;
                }
            }
            catch (InvalidOperationException ex)
            {
                // Reports an InvalidOperationException raised during painting as a warning and
                // swallows it, so the paint event does not rethrow.
                Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Eat);
            }
        }

        #endregion

        #endregion

        #endregion

        #region IPropertyEditorControl interface implementation
        
        #region SelectedObject
		object IPropertyEditorControl.SelectedObject
		{
			// Returns the typed property, so callers see the element that Accept and
			// RefreshInternal work on.
			get { return NumericFieldElement; }
			// The cast throws InvalidCastException for any other type, while null passes through.
			// AcceptsObject lets a caller check first.
			set { NumericFieldElement = (NumericFieldElement)value; }
		}
		#endregion
		
		#region Accept
		void IPropertyEditorControl.Accept()
		{
			// Delegates to the private Accept, which does nothing while no element is selected.
			Accept();
		}
		#endregion
		
		#region AcceptsObject
		bool IPropertyEditorControl.AcceptsObject(object selectedObject)
		{
			// Returns false for null, because the is operator never matches null.
			return selectedObject is NumericFieldElement;
		}
		#endregion
		
		#region ChangeColorScheme
		void IPropertyEditorControl.ChangeColorScheme(ColorScheme colorScheme)
		{
			// Only stores the scheme; nothing in this class repaints in response.
			if (colorScheme == null)
				throw new ArgumentNullException(nameof(colorScheme));
			// Nothing else in this class reads this field except the ColorScheme getter.
			_colorScheme = colorScheme;
		}
		#endregion
		
        bool IPropertyEditorControl.Visible
        {
            // Passes through to Control.Visible, so hiding through the interface hides the whole
            // control.
            get => this.Visible;
            set => this.Visible = value;
        }
        #endregion

        #region Windows Forms Designer generated code
		private System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel;
		private ZenlaNia.Controls.CheckBox requiredCheckBox;
		private ZenlaNia.Controls.Label singularPrefixLabel;
		private ZenlaNia.Controls.TextEditor singularPrefixEditor;
		private ZenlaNia.Controls.Label pluralPrefixLabel;
		private ZenlaNia.Controls.TextEditor pluralPrefixEditor;
		private ZenlaNia.Controls.Label textSuffixLabel;
		private ZenlaNia.Controls.TextEditor textSuffixEditor;
		private ZenlaNia.Controls.Label textPrefixLabel;
		private ZenlaNia.Controls.TextEditor textPrefixEditor;
		private ZenlaNia.Controls.Label specialNumericAbbreviationsLabel;
		private ZenlaNia.Controls.TextEditor specialNumericAbbreviationsEditor;
		private ZenlaNia.Controls.Label defaultNumericAbbreviationLabel;
		private ZenlaNia.Controls.TextEditor defaultNumericAbbreviationEditor;
		private ZenlaNia.Controls.Label pluralSuffixLabel;
		private ZenlaNia.Controls.TextEditor pluralSuffixEditor;
		private ZenlaNia.Controls.Label singularSuffixLabel;
		private ZenlaNia.Controls.TextEditor singularSuffixEditor;
		private ZenlaNia.Controls.TextEditor singularPrefixFontStyleEditor;
		private ZenlaNia.Controls.TextEditor pluralPrefixFontStyleEditor;
		private ZenlaNia.Controls.TextEditor singularSuffixFontStyleEditor;
		private ZenlaNia.Controls.TextEditor pluralSuffixFontStyleEditor;
		private ZenlaNia.Controls.TextEditor defaultNumericAbbreviationFontStyleEditor;
		private ZenlaNia.Controls.TextEditor specialNumericAbbreviationsFontStyleEditor;
		private ZenlaNia.Controls.TextEditor textPrefixFontStyleEditor;
		private ZenlaNia.Controls.TextEditor textSuffixFontStyleEditor;
		private System.Windows.Forms.Panel stylePanel;
		private ZenlaNia.Controls.TextEditor fontStyleEditor;
		private ZenlaNia.Controls.Label fontStyleLabel;
		private ZenlaNia.Controls.GroupBox numericGroupBox;
		private ZenlaNia.Controls.GroupBox textGroupBox;
		private ZenlaNia.Controls.ExpandableGroupBoxCheckBox useNumericAbbreviationsGroupBoxCheckBox;
		/// <summary>
		/// Holds the default and special abbreviation editors inside the expandable group box.
		/// </summary>
		private Infragistics.Win.Misc.UltraExpandableGroupBoxPanel ultraExpandableGroupBoxPanel1;

		/// <summary>
		/// Builds a one-column table with five populated rows: the required check box, the style
		/// panel, the numeric group, the abbreviations box and the text group. The CellPaint border
		/// cases depend on those row indices. Every font-style editor is read-only with a custom
		/// drop-down wired to the shared handlers. The German designer texts are replaced by
		/// Localize.
		/// </summary>
		private void InitializeComponent()
		{
            this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.textGroupBox = new ZenlaNia.Controls.GroupBox();
            this.textSuffixFontStyleEditor = new ZenlaNia.Controls.TextEditor();
            this.textSuffixEditor = new ZenlaNia.Controls.TextEditor();
            this.textPrefixFontStyleEditor = new ZenlaNia.Controls.TextEditor();
            this.textPrefixEditor = new ZenlaNia.Controls.TextEditor();
            this.textSuffixLabel = new ZenlaNia.Controls.Label();
            this.textPrefixLabel = new ZenlaNia.Controls.Label();
            this.numericGroupBox = new ZenlaNia.Controls.GroupBox();
            this.pluralPrefixLabel = new ZenlaNia.Controls.Label();
            this.singularPrefixEditor = new ZenlaNia.Controls.TextEditor();
            this.pluralSuffixFontStyleEditor = new ZenlaNia.Controls.TextEditor();
            this.singularPrefixLabel = new ZenlaNia.Controls.Label();
            this.singularSuffixFontStyleEditor = new ZenlaNia.Controls.TextEditor();
            this.pluralPrefixEditor = new ZenlaNia.Controls.TextEditor();
            this.pluralPrefixFontStyleEditor = new ZenlaNia.Controls.TextEditor();
            this.singularSuffixEditor = new ZenlaNia.Controls.TextEditor();
            this.singularPrefixFontStyleEditor = new ZenlaNia.Controls.TextEditor();
            this.singularSuffixLabel = new ZenlaNia.Controls.Label();
            this.pluralSuffixLabel = new ZenlaNia.Controls.Label();
            this.pluralSuffixEditor = new ZenlaNia.Controls.TextEditor();
            this.useNumericAbbreviationsGroupBoxCheckBox = new ZenlaNia.Controls.ExpandableGroupBoxCheckBox();
            this.ultraExpandableGroupBoxPanel1 = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
            this.specialNumericAbbreviationsFontStyleEditor = new ZenlaNia.Controls.TextEditor();
            this.defaultNumericAbbreviationEditor = new ZenlaNia.Controls.TextEditor();
            this.defaultNumericAbbreviationFontStyleEditor = new ZenlaNia.Controls.TextEditor();
            this.defaultNumericAbbreviationLabel = new ZenlaNia.Controls.Label();
            this.specialNumericAbbreviationsLabel = new ZenlaNia.Controls.Label();
            this.specialNumericAbbreviationsEditor = new ZenlaNia.Controls.TextEditor();
            this.requiredCheckBox = new ZenlaNia.Controls.CheckBox();
            this.stylePanel = new System.Windows.Forms.Panel();
            this.fontStyleEditor = new ZenlaNia.Controls.TextEditor();
            this.fontStyleLabel = new ZenlaNia.Controls.Label();
            this.mainTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textGroupBox)).BeginInit();
            this.textGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericGroupBox)).BeginInit();
            this.numericGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.useNumericAbbreviationsGroupBoxCheckBox)).BeginInit();
            this.useNumericAbbreviationsGroupBoxCheckBox.SuspendLayout();
            this.ultraExpandableGroupBoxPanel1.SuspendLayout();
            this.stylePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTableLayoutPanel
            // 
            this.mainTableLayoutPanel.AutoSize = true;
            this.mainTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mainTableLayoutPanel.BackColor = System.Drawing.Color.Transparent;
            this.mainTableLayoutPanel.ColumnCount = 1;
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 690F));
            this.mainTableLayoutPanel.Controls.Add(this.textGroupBox, 0, 4);
            this.mainTableLayoutPanel.Controls.Add(this.numericGroupBox, 0, 2);
            this.mainTableLayoutPanel.Controls.Add(this.useNumericAbbreviationsGroupBoxCheckBox, 0, 3);
            this.mainTableLayoutPanel.Controls.Add(this.requiredCheckBox, 0, 0);
            this.mainTableLayoutPanel.Controls.Add(this.stylePanel, 0, 1);
            this.mainTableLayoutPanel.Location = new System.Drawing.Point(10, 10);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            this.mainTableLayoutPanel.RowCount = 5;
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTableLayoutPanel.Size = new System.Drawing.Size(690, 428);
            this.mainTableLayoutPanel.TabIndex = 0;
            // 
            // textGroupBox
            // 
            this.textGroupBox.Controls.Add(this.textSuffixFontStyleEditor);
            this.textGroupBox.Controls.Add(this.textSuffixEditor);
            this.textGroupBox.Controls.Add(this.textPrefixFontStyleEditor);
            this.textGroupBox.Controls.Add(this.textPrefixEditor);
            this.textGroupBox.Controls.Add(this.textSuffixLabel);
            this.textGroupBox.Controls.Add(this.textPrefixLabel);
            this.textGroupBox.Location = new System.Drawing.Point(10, 320);
            this.textGroupBox.Margin = new System.Windows.Forms.Padding(10);
            this.textGroupBox.Name = "textGroupBox";
            this.textGroupBox.Size = new System.Drawing.Size(670, 98);
            this.textGroupBox.TabIndex = 10;
            this.textGroupBox.Text = "Falls Text, d.h. nicht als Zahl erkennbar:";
            // 
            // textSuffixFontStyleEditor
            // 
            this.textSuffixFontStyleEditor.AllowContextMenu = false;
            this.textSuffixFontStyleEditor.AllowCut = false;
            this.textSuffixFontStyleEditor.AllowPaste = false;
            this.textSuffixFontStyleEditor.AllowUndo = false;
            this.textSuffixFontStyleEditor.AllowZoom = false;
            this.textSuffixFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.textSuffixFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.CustomDropDown;
            this.textSuffixFontStyleEditor.Location = new System.Drawing.Point(427, 53);
            this.textSuffixFontStyleEditor.Name = "textSuffixFontStyleEditor";
            this.textSuffixFontStyleEditor.ReadOnly = true;
            this.textSuffixFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.MultiSelect;
            this.textSuffixFontStyleEditor.Size = new System.Drawing.Size(220, 21);
            this.textSuffixFontStyleEditor.TabIndex = 10;
            this.textSuffixFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
            this.textSuffixFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
            // 
            // textSuffixEditor
            // 
            this.textSuffixEditor.Location = new System.Drawing.Point(180, 53);
            this.textSuffixEditor.MaxLength = 100;
            this.textSuffixEditor.Name = "textSuffixEditor";
            this.textSuffixEditor.Size = new System.Drawing.Size(248, 21);
            this.textSuffixEditor.TabIndex = 4;
            // 
            // textPrefixFontStyleEditor
            // 
            this.textPrefixFontStyleEditor.AllowContextMenu = false;
            this.textPrefixFontStyleEditor.AllowCut = false;
            this.textPrefixFontStyleEditor.AllowPaste = false;
            this.textPrefixFontStyleEditor.AllowUndo = false;
            this.textPrefixFontStyleEditor.AllowZoom = false;
            this.textPrefixFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.textPrefixFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.CustomDropDown;
            this.textPrefixFontStyleEditor.Location = new System.Drawing.Point(427, 33);
            this.textPrefixFontStyleEditor.Name = "textPrefixFontStyleEditor";
            this.textPrefixFontStyleEditor.ReadOnly = true;
            this.textPrefixFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.MultiSelect;
            this.textPrefixFontStyleEditor.Size = new System.Drawing.Size(220, 21);
            this.textPrefixFontStyleEditor.TabIndex = 9;
            this.textPrefixFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
            this.textPrefixFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
            // 
            // textPrefixEditor
            // 
            this.textPrefixEditor.Location = new System.Drawing.Point(180, 33);
            this.textPrefixEditor.MaxLength = 100;
            this.textPrefixEditor.Name = "textPrefixEditor";
            this.textPrefixEditor.Size = new System.Drawing.Size(248, 21);
            this.textPrefixEditor.TabIndex = 2;
            // 
            // textSuffixLabel
            // 
            this.textSuffixLabel.Location = new System.Drawing.Point(20, 56);
            this.textSuffixLabel.Name = "textSuffixLabel";
            this.textSuffixLabel.Size = new System.Drawing.Size(36, 13);
            this.textSuffixLabel.TabIndex = 3;
            this.textSuffixLabel.Text = "Suffix:";
            // 
            // textPrefixLabel
            // 
            this.textPrefixLabel.Location = new System.Drawing.Point(20, 36);
            this.textPrefixLabel.Name = "textPrefixLabel";
            this.textPrefixLabel.Size = new System.Drawing.Size(36, 13);
            this.textPrefixLabel.TabIndex = 1;
            this.textPrefixLabel.Text = "Präfix:";
            // 
            // numericGroupBox
            // 
            this.numericGroupBox.Controls.Add(this.pluralPrefixLabel);
            this.numericGroupBox.Controls.Add(this.singularPrefixEditor);
            this.numericGroupBox.Controls.Add(this.pluralSuffixFontStyleEditor);
            this.numericGroupBox.Controls.Add(this.singularPrefixLabel);
            this.numericGroupBox.Controls.Add(this.singularSuffixFontStyleEditor);
            this.numericGroupBox.Controls.Add(this.pluralPrefixEditor);
            this.numericGroupBox.Controls.Add(this.pluralPrefixFontStyleEditor);
            this.numericGroupBox.Controls.Add(this.singularSuffixEditor);
            this.numericGroupBox.Controls.Add(this.singularPrefixFontStyleEditor);
            this.numericGroupBox.Controls.Add(this.singularSuffixLabel);
            this.numericGroupBox.Controls.Add(this.pluralSuffixLabel);
            this.numericGroupBox.Controls.Add(this.pluralSuffixEditor);
            this.numericGroupBox.Location = new System.Drawing.Point(10, 78);
            this.numericGroupBox.Margin = new System.Windows.Forms.Padding(10, 10, 10, 0);
            this.numericGroupBox.Name = "numericGroupBox";
            this.numericGroupBox.Size = new System.Drawing.Size(670, 135);
            this.numericGroupBox.TabIndex = 12;
            this.numericGroupBox.Text = "Falls als Zahl erkennbar:";
            // 
            // pluralPrefixLabel
            // 
            this.pluralPrefixLabel.Location = new System.Drawing.Point(20, 55);
            this.pluralPrefixLabel.Name = "pluralPrefixLabel";
            this.pluralPrefixLabel.Size = new System.Drawing.Size(65, 13);
            this.pluralPrefixLabel.TabIndex = 3;
            this.pluralPrefixLabel.Text = "Plural-Präfix:";
            // 
            // singularPrefixEditor
            // 
            this.singularPrefixEditor.Location = new System.Drawing.Point(180, 32);
            this.singularPrefixEditor.MaxLength = 100;
            this.singularPrefixEditor.Name = "singularPrefixEditor";
            this.singularPrefixEditor.Size = new System.Drawing.Size(248, 21);
            this.singularPrefixEditor.TabIndex = 2;
            // 
            // pluralSuffixFontStyleEditor
            // 
            this.pluralSuffixFontStyleEditor.AllowContextMenu = false;
            this.pluralSuffixFontStyleEditor.AllowCut = false;
            this.pluralSuffixFontStyleEditor.AllowPaste = false;
            this.pluralSuffixFontStyleEditor.AllowUndo = false;
            this.pluralSuffixFontStyleEditor.AllowZoom = false;
            this.pluralSuffixFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.pluralSuffixFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.CustomDropDown;
            this.pluralSuffixFontStyleEditor.Location = new System.Drawing.Point(427, 92);
            this.pluralSuffixFontStyleEditor.Name = "pluralSuffixFontStyleEditor";
            this.pluralSuffixFontStyleEditor.ReadOnly = true;
            this.pluralSuffixFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.MultiSelect;
            this.pluralSuffixFontStyleEditor.Size = new System.Drawing.Size(220, 21);
            this.pluralSuffixFontStyleEditor.TabIndex = 17;
            this.pluralSuffixFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
            this.pluralSuffixFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
            // 
            // singularPrefixLabel
            // 
            this.singularPrefixLabel.Location = new System.Drawing.Point(20, 35);
            this.singularPrefixLabel.Name = "singularPrefixLabel";
            this.singularPrefixLabel.Size = new System.Drawing.Size(77, 13);
            this.singularPrefixLabel.TabIndex = 1;
            this.singularPrefixLabel.Text = "Singular-Präfix:";
            // 
            // singularSuffixFontStyleEditor
            // 
            this.singularSuffixFontStyleEditor.AllowContextMenu = false;
            this.singularSuffixFontStyleEditor.AllowCut = false;
            this.singularSuffixFontStyleEditor.AllowPaste = false;
            this.singularSuffixFontStyleEditor.AllowUndo = false;
            this.singularSuffixFontStyleEditor.AllowZoom = false;
            this.singularSuffixFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.singularSuffixFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.CustomDropDown;
            this.singularSuffixFontStyleEditor.Location = new System.Drawing.Point(427, 72);
            this.singularSuffixFontStyleEditor.Name = "singularSuffixFontStyleEditor";
            this.singularSuffixFontStyleEditor.ReadOnly = true;
            this.singularSuffixFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.MultiSelect;
            this.singularSuffixFontStyleEditor.Size = new System.Drawing.Size(220, 21);
            this.singularSuffixFontStyleEditor.TabIndex = 16;
            this.singularSuffixFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
            this.singularSuffixFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
            // 
            // pluralPrefixEditor
            // 
            this.pluralPrefixEditor.Location = new System.Drawing.Point(180, 52);
            this.pluralPrefixEditor.MaxLength = 100;
            this.pluralPrefixEditor.Name = "pluralPrefixEditor";
            this.pluralPrefixEditor.Size = new System.Drawing.Size(248, 21);
            this.pluralPrefixEditor.TabIndex = 4;
            // 
            // pluralPrefixFontStyleEditor
            // 
            this.pluralPrefixFontStyleEditor.AllowContextMenu = false;
            this.pluralPrefixFontStyleEditor.AllowCut = false;
            this.pluralPrefixFontStyleEditor.AllowPaste = false;
            this.pluralPrefixFontStyleEditor.AllowUndo = false;
            this.pluralPrefixFontStyleEditor.AllowZoom = false;
            this.pluralPrefixFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.pluralPrefixFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.CustomDropDown;
            this.pluralPrefixFontStyleEditor.Location = new System.Drawing.Point(427, 52);
            this.pluralPrefixFontStyleEditor.Name = "pluralPrefixFontStyleEditor";
            this.pluralPrefixFontStyleEditor.ReadOnly = true;
            this.pluralPrefixFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.MultiSelect;
            this.pluralPrefixFontStyleEditor.Size = new System.Drawing.Size(220, 21);
            this.pluralPrefixFontStyleEditor.TabIndex = 15;
            this.pluralPrefixFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
            this.pluralPrefixFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
            // 
            // singularSuffixEditor
            // 
            this.singularSuffixEditor.Location = new System.Drawing.Point(180, 72);
            this.singularSuffixEditor.MaxLength = 100;
            this.singularSuffixEditor.Name = "singularSuffixEditor";
            this.singularSuffixEditor.Size = new System.Drawing.Size(248, 21);
            this.singularSuffixEditor.TabIndex = 6;
            // 
            // singularPrefixFontStyleEditor
            // 
            this.singularPrefixFontStyleEditor.AllowContextMenu = false;
            this.singularPrefixFontStyleEditor.AllowCut = false;
            this.singularPrefixFontStyleEditor.AllowPaste = false;
            this.singularPrefixFontStyleEditor.AllowUndo = false;
            this.singularPrefixFontStyleEditor.AllowZoom = false;
            this.singularPrefixFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.singularPrefixFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.CustomDropDown;
            this.singularPrefixFontStyleEditor.Location = new System.Drawing.Point(427, 32);
            this.singularPrefixFontStyleEditor.Name = "singularPrefixFontStyleEditor";
            this.singularPrefixFontStyleEditor.ReadOnly = true;
            this.singularPrefixFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.MultiSelect;
            this.singularPrefixFontStyleEditor.Size = new System.Drawing.Size(220, 21);
            this.singularPrefixFontStyleEditor.TabIndex = 14;
            this.singularPrefixFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
            this.singularPrefixFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
            // 
            // singularSuffixLabel
            // 
            this.singularSuffixLabel.Location = new System.Drawing.Point(20, 75);
            this.singularSuffixLabel.Name = "singularSuffixLabel";
            this.singularSuffixLabel.Size = new System.Drawing.Size(77, 13);
            this.singularSuffixLabel.TabIndex = 5;
            this.singularSuffixLabel.Text = "Singular-Suffix:";
            // 
            // pluralSuffixLabel
            // 
            this.pluralSuffixLabel.Location = new System.Drawing.Point(20, 95);
            this.pluralSuffixLabel.Name = "pluralSuffixLabel";
            this.pluralSuffixLabel.Size = new System.Drawing.Size(65, 13);
            this.pluralSuffixLabel.TabIndex = 7;
            this.pluralSuffixLabel.Text = "Plural-Suffix:";
            // 
            // pluralSuffixEditor
            // 
            this.pluralSuffixEditor.Location = new System.Drawing.Point(180, 92);
            this.pluralSuffixEditor.MaxLength = 100;
            this.pluralSuffixEditor.Name = "pluralSuffixEditor";
            this.pluralSuffixEditor.Size = new System.Drawing.Size(248, 21);
            this.pluralSuffixEditor.TabIndex = 8;
            // 
            // useNumericAbbreviationsGroupBoxCheckBox
            // 
            this.useNumericAbbreviationsGroupBoxCheckBox.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RectangularRaisedInner;
            this.useNumericAbbreviationsGroupBoxCheckBox.Controls.Add(this.ultraExpandableGroupBoxPanel1);
            this.useNumericAbbreviationsGroupBoxCheckBox.ExpandedSize = new System.Drawing.Size(670, 77);
            this.useNumericAbbreviationsGroupBoxCheckBox.ExpansionIndicator = Infragistics.Win.Misc.GroupBoxExpansionIndicator.CheckBox;
            this.useNumericAbbreviationsGroupBoxCheckBox.Location = new System.Drawing.Point(10, 223);
            this.useNumericAbbreviationsGroupBoxCheckBox.Margin = new System.Windows.Forms.Padding(10);
            this.useNumericAbbreviationsGroupBoxCheckBox.Name = "useNumericAbbreviationsGroupBoxCheckBox";
            this.useNumericAbbreviationsGroupBoxCheckBox.Size = new System.Drawing.Size(670, 77);
            this.useNumericAbbreviationsGroupBoxCheckBox.TabIndex = 4;
            this.useNumericAbbreviationsGroupBoxCheckBox.Text = "Abkürzungen anwenden";
            // 
            // ultraExpandableGroupBoxPanel1
            // 
            this.ultraExpandableGroupBoxPanel1.Controls.Add(this.specialNumericAbbreviationsFontStyleEditor);
            this.ultraExpandableGroupBoxPanel1.Controls.Add(this.defaultNumericAbbreviationEditor);
            this.ultraExpandableGroupBoxPanel1.Controls.Add(this.defaultNumericAbbreviationFontStyleEditor);
            this.ultraExpandableGroupBoxPanel1.Controls.Add(this.defaultNumericAbbreviationLabel);
            this.ultraExpandableGroupBoxPanel1.Controls.Add(this.specialNumericAbbreviationsLabel);
            this.ultraExpandableGroupBoxPanel1.Controls.Add(this.specialNumericAbbreviationsEditor);
            this.ultraExpandableGroupBoxPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraExpandableGroupBoxPanel1.Location = new System.Drawing.Point(2, 16);
            this.ultraExpandableGroupBoxPanel1.Name = "ultraExpandableGroupBoxPanel1";
            this.ultraExpandableGroupBoxPanel1.Size = new System.Drawing.Size(666, 59);
            this.ultraExpandableGroupBoxPanel1.TabIndex = 0;
            // 
            // specialNumericAbbreviationsFontStyleEditor
            // 
            this.specialNumericAbbreviationsFontStyleEditor.AllowContextMenu = false;
            this.specialNumericAbbreviationsFontStyleEditor.AllowCut = false;
            this.specialNumericAbbreviationsFontStyleEditor.AllowPaste = false;
            this.specialNumericAbbreviationsFontStyleEditor.AllowUndo = false;
            this.specialNumericAbbreviationsFontStyleEditor.AllowZoom = false;
            this.specialNumericAbbreviationsFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.specialNumericAbbreviationsFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.CustomDropDown;
            this.specialNumericAbbreviationsFontStyleEditor.Location = new System.Drawing.Point(425, 31);
            this.specialNumericAbbreviationsFontStyleEditor.Name = "specialNumericAbbreviationsFontStyleEditor";
            this.specialNumericAbbreviationsFontStyleEditor.ReadOnly = true;
            this.specialNumericAbbreviationsFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.MultiSelect;
            this.specialNumericAbbreviationsFontStyleEditor.Size = new System.Drawing.Size(220, 21);
            this.specialNumericAbbreviationsFontStyleEditor.TabIndex = 19;
            this.specialNumericAbbreviationsFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
            this.specialNumericAbbreviationsFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
            // 
            // defaultNumericAbbreviationEditor
            // 
            this.defaultNumericAbbreviationEditor.Location = new System.Drawing.Point(178, 11);
            this.defaultNumericAbbreviationEditor.MaxLength = 100;
            this.defaultNumericAbbreviationEditor.Name = "defaultNumericAbbreviationEditor";
            this.defaultNumericAbbreviationEditor.Size = new System.Drawing.Size(248, 21);
            this.defaultNumericAbbreviationEditor.TabIndex = 11;
            // 
            // defaultNumericAbbreviationFontStyleEditor
            // 
            this.defaultNumericAbbreviationFontStyleEditor.AllowContextMenu = false;
            this.defaultNumericAbbreviationFontStyleEditor.AllowCut = false;
            this.defaultNumericAbbreviationFontStyleEditor.AllowPaste = false;
            this.defaultNumericAbbreviationFontStyleEditor.AllowUndo = false;
            this.defaultNumericAbbreviationFontStyleEditor.AllowZoom = false;
            this.defaultNumericAbbreviationFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.defaultNumericAbbreviationFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.CustomDropDown;
            this.defaultNumericAbbreviationFontStyleEditor.Location = new System.Drawing.Point(425, 11);
            this.defaultNumericAbbreviationFontStyleEditor.Name = "defaultNumericAbbreviationFontStyleEditor";
            this.defaultNumericAbbreviationFontStyleEditor.ReadOnly = true;
            this.defaultNumericAbbreviationFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.MultiSelect;
            this.defaultNumericAbbreviationFontStyleEditor.Size = new System.Drawing.Size(220, 21);
            this.defaultNumericAbbreviationFontStyleEditor.TabIndex = 18;
            this.defaultNumericAbbreviationFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
            this.defaultNumericAbbreviationFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
            // 
            // defaultNumericAbbreviationLabel
            // 
            this.defaultNumericAbbreviationLabel.Location = new System.Drawing.Point(20, 13);
            this.defaultNumericAbbreviationLabel.Name = "defaultNumericAbbreviationLabel";
            this.defaultNumericAbbreviationLabel.Size = new System.Drawing.Size(103, 13);
            this.defaultNumericAbbreviationLabel.TabIndex = 10;
            this.defaultNumericAbbreviationLabel.Text = "Standardabkürzung:";
            // 
            // specialNumericAbbreviationsLabel
            // 
            this.specialNumericAbbreviationsLabel.Location = new System.Drawing.Point(20, 33);
            this.specialNumericAbbreviationsLabel.Name = "specialNumericAbbreviationsLabel";
            this.specialNumericAbbreviationsLabel.Size = new System.Drawing.Size(118, 13);
            this.specialNumericAbbreviationsLabel.TabIndex = 12;
            this.specialNumericAbbreviationsLabel.Text = "Spezielle Abkürzungen:";
            // 
            // specialNumericAbbreviationsEditor
            // 
            this.specialNumericAbbreviationsEditor.Location = new System.Drawing.Point(178, 31);
            this.specialNumericAbbreviationsEditor.MaxLength = 100;
            this.specialNumericAbbreviationsEditor.Name = "specialNumericAbbreviationsEditor";
            this.specialNumericAbbreviationsEditor.Size = new System.Drawing.Size(248, 21);
            this.specialNumericAbbreviationsEditor.TabIndex = 13;
            // 
            // requiredCheckBox
            // 
            this.requiredCheckBox.AutoSize = true;
            this.requiredCheckBox.Location = new System.Drawing.Point(0, 0);
            this.requiredCheckBox.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.requiredCheckBox.Name = "requiredCheckBox";
            this.requiredCheckBox.Size = new System.Drawing.Size(170, 17);
            this.requiredCheckBox.TabIndex = 0;
            this.requiredCheckBox.Text = "Dieses Feld darf nicht leer sein";
            // 
            // stylePanel
            // 
            this.stylePanel.Controls.Add(this.fontStyleEditor);
            this.stylePanel.Controls.Add(this.fontStyleLabel);
            this.stylePanel.Location = new System.Drawing.Point(10, 37);
            this.stylePanel.Margin = new System.Windows.Forms.Padding(10);
            this.stylePanel.Name = "stylePanel";
            this.stylePanel.Size = new System.Drawing.Size(670, 21);
            this.stylePanel.TabIndex = 11;
            // 
            // fontStyleEditor
            // 
            this.fontStyleEditor.AllowContextMenu = false;
            this.fontStyleEditor.AllowCut = false;
            this.fontStyleEditor.AllowPaste = false;
            this.fontStyleEditor.AllowUndo = false;
            this.fontStyleEditor.AllowZoom = false;
            this.fontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.fontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.CustomDropDown;
            this.fontStyleEditor.Location = new System.Drawing.Point(427, 0);
            this.fontStyleEditor.Name = "fontStyleEditor";
            this.fontStyleEditor.ReadOnly = true;
            this.fontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.MultiSelect;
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
            // NumericFieldElementPropertyEditorControl
            // 
            this.AutoScroll = true;
            this.AutoScrollMargin = new System.Drawing.Size(10, 10);
            this.AutoSize = true;
            this.Controls.Add(this.mainTableLayoutPanel);
            this.Name = "NumericFieldElementPropertyEditorControl";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.Size = new System.Drawing.Size(724, 503);
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.mainTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textGroupBox)).EndInit();
            this.textGroupBox.ResumeLayout(false);
            this.textGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericGroupBox)).EndInit();
            this.numericGroupBox.ResumeLayout(false);
            this.numericGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.useNumericAbbreviationsGroupBoxCheckBox)).EndInit();
            this.useNumericAbbreviationsGroupBoxCheckBox.ResumeLayout(false);
            this.ultraExpandableGroupBoxPanel1.ResumeLayout(false);
            this.ultraExpandableGroupBoxPanel1.PerformLayout();
            this.stylePanel.ResumeLayout(false);
            this.stylePanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
		
		protected override void OnLoad(EventArgs e)
		{
			// The paint handler is attached on load rather than in the constructor. The flag stops
			// a second OnLoad from adding it twice.
			ObserveMainTableLayoutPanel(true);
			base.OnLoad(e);
		}
	}
}
