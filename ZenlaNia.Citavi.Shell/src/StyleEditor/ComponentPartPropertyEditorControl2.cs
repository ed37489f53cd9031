/*
 * Edits the punctuation before and after one citation-style component part, the font style of
 * each, and whether the part's filter is active, and writes changes back into that part. Assigning
 * ComponentPart first commits pending edits to the outgoing part through Accept, then moves the
 * PropertyChanged subscription and reloads the controls through RefreshInternal, which ends in
 * Localize. In the other direction, editor events call Accept to copy control values into the
 * part, then ask the owning StyleEditorControl to refresh its preview. The shared _eventsEnabled
 * flag silences these handlers while the control writes to its own controls or to the part, so
 * those writes do not come back as user edits. UpdateGui is a separate pass that enables, colors
 * and shows controls from their current contents.
 */
#region Imports

using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.FormattedLinkLabel;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Controls;
using ZenlaNia.Controls.Helpers;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using FontStyle = ZenlaNia.Drawing.FontStyle;

#endregion

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
    /// <summary>
    /// Property editor for a single ComponentPart, used by the style editor through
    /// IPropertyEditorControl.
    /// </summary>
    internal class ComponentPartPropertyEditorControl2 : UserControl, IPropertyEditorControl
    {
        #region Fields

        #region PACKAGE OVERRIDE

        /// <summary>
        /// Part being edited; may be null, in which case Accept, RefreshInternal and
        /// ObserveComponentPart return at once.
        /// </summary>
        private ComponentPart _componentPart;


        /// <summary>
        /// Owning editor, used to open component editors and refresh the preview; it is assigned
        /// only by the internal constructor.
        /// </summary>
        private StyleEditorControl _styleEditorControl;


        /// <summary>
        /// Records whether CellPaint is subscribed, so ObserveMainTableLayoutPanel neither adds the
        /// handler twice nor removes one that is absent.
        /// </summary>
        private bool _observeMainTableLayoutPanel;


        private ZenlaNia.Controls.Button editButton;

        private ZenlaNia.Controls.Label punctuationAfterLabel;

        /// <summary>
        /// Editable punctuation written after the part; InitializeComponent makes it multiline,
        /// accepting tabs, with at most 100 characters.
        /// </summary>
        private TextEditor punctuationAfterEditor;

        private ZenlaNia.Controls.Label punctuationBeforeLabel;

        private TextEditor punctuationBeforeEditor;

        /// <summary>
        /// Read-only drop-down whose SelectedItem holds a boxed FontStyle; the value comes from a
        /// FontStyleDropDownForm, not from typing.
        /// </summary>
        private TextEditor punctuationBeforeFontStyleEditor;


        private TextEditor punctuationAfterFontStyleEditor;


        /// <summary>
        /// Read-only copy of punctuationAfterEditor's text passed through MakeReadable, rewritten
        /// by the TextChanged handler and by Localize.
        /// </summary>
        private TextEditor punctuationAfterDisplayEditor;


        private TextEditor punctuationBeforeDisplayEditor;


        /// <summary>
        /// Accept copies its checked state to IsFilterActivated.
        /// </summary>
        private ZenlaNia.Controls.CheckBox activateComponentPartFilterCheckBox;


        /// <summary>
        /// Opens the macro editor for the filter code; InitializeComponent creates it hidden.
        /// </summary>
        private System.Windows.Forms.Button componentPartFilterCodeButton;


        /// <summary>
        /// Its Tag caches which gear image is shown, 1 for activated and 0 for deactivated, so
        /// UpdateGui swaps the image only when the state changes.
        /// </summary>
        private System.Windows.Forms.PictureBox filterPictureBox;


        private ZenlaNia.Controls.Label filterNameLabel;


        /// <summary>
        /// Four rows: 0 edit button, 1 punctuation panel, 2 filter panel, 3 hint label; the
        /// CellPaint handler relies on this order.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel;


        private System.Windows.Forms.Panel punctuationPanel;


        private System.Windows.Forms.Panel filterPanel;


        /// <summary>
        /// Visible only when the part has an Abstract, TableOfContents or Evaluation field element.
        /// </summary>
        private ZenlaNia.Controls.FormattedLinkLabel importantHintLabel;



        /// <summary>
        /// Values are loaded before Localize, so the readable copies and font style names reflect
        /// the part. Localize also runs here because RefreshInternal returns before it when no part
        /// is set. Cell painting is hooked only after the panel exists.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            RefreshInternal();
            Localize();
            ObserveMainTableLayoutPanel(true);

            base.OnLoad(e);
        }


        #endregion

        /// <summary>
        /// Guard read by every handler: while false, handlers neither write to the part nor refresh
        /// the preview. Code that writes to controls or to the part sets it false first and resets
        /// it in a finally block.
        /// </summary>
        private bool _eventsEnabled = true;

        /// <summary>
        /// Gets the color scheme used by the control.
        /// </summary>
        private ColorScheme _colorScheme = ColorSchemes.Blue;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ComponentPartPropertyEditorControl2"/> class.
        /// </summary>
        public ComponentPartPropertyEditorControl2()
        {
            DoubleBuffered = true;

            InitializeComponent();

            // Set after InitializeComponent, so the control fills whatever container hosts it.
            Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ComponentPartPropertyEditorControl2"/> class.
        /// </summary>
        internal ComponentPartPropertyEditorControl2(StyleEditorControl styleEditorControl) : this()
        {
            // Handlers that refresh the preview or open a component editor reach the style editor
            // through this field.
            this._styleEditorControl = styleEditorControl;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the ColorScheme.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ColorScheme ColorScheme => _colorScheme;

        /// <summary>
        /// Gets or sets the Component Part.
        /// </summary>
        /// <value>The Component Part.</value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal ComponentPart ComponentPart
        {
            get => _componentPart;
            // Assigning the current instance does nothing. Otherwise Accept runs first, because it
            // reads _componentPart and must commit to the outgoing part before the swap. The old
            // part is then unobserved and the new one observed and loaded. Assigning null keeps
            // the previous values on screen, since RefreshInternal returns early.
            set
            {
                if (value == _componentPart)
                    return;

                Accept();
                ObserveComponentPart(false);

                _componentPart = value;

                ObserveComponentPart(true);
                RefreshInternal();
            }
        }

        /// <summary>
        /// Gets the current user interface culture.
        /// </summary>
        private CultureInfo UICulture
        {
            // Reduces the configured UI culture to German or English: German only when the engine
            // exists and the two-letter code equals "de" ignoring case. For example "de-AT" yields
            // "de" and "fr-FR" yields "en"; at design time or without an engine the result is
            // English.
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

        #region Methods

        /// <summary>
        /// Copies control values into the part: both punctuation texts with line breaks normalized,
        /// both font styles, and the filter flag. Events are switched off while writing, so the
        /// part's PropertyChanged does not reload the controls halfway through. The previous flag
        /// value is restored rather than set to true, so a caller that had already switched events
        /// off keeps them off.
        /// </summary>
        private void Accept()
        {
            if (ComponentPart == null)
                return;

            bool eventsEnabled = _eventsEnabled;

            try
            {
                _eventsEnabled = false;

                // \r\n is replaced before a lone \r, so "a\r\nb" and "a\rb" both become "a\nb" and
                // no doubled break appears.
                var text = punctuationAfterEditor.Text.Replace("\r\n", "\n").Replace("\r", "\n");
                ComponentPart.PunctuationAfter.Text = text;
                ComponentPart.PunctuationAfter.FontStyle = (FontStyle)this.punctuationAfterFontStyleEditor.SelectedItem;


                text = punctuationBeforeEditor.Text.Replace("\r\n", "\n").Replace("\r", "\n");
                ComponentPart.PunctuationBefore.Text = text;
                ComponentPart.PunctuationBefore.FontStyle = (FontStyle)this.punctuationBeforeFontStyleEditor.SelectedItem;

                ComponentPart.IsFilterActivated = activateComponentPartFilterCheckBox.Checked;
            }
            finally
            {
                _eventsEnabled = eventsEnabled;
            }
        }

        /// <summary>
        /// Removes the cell painting handler and the part's PropertyChanged handler before base
        /// disposal, so a part that outlives this control stops calling into it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ObserveMainTableLayoutPanel(false);
                ObserveComponentPart(false);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Applies the current culture to the control.
        /// </summary>
        public void Localize()
        {
            // Labels and the filter checkbox take their text from resources. The readable
            // punctuation copies and the font style names use UICulture. An editor with no
            // selected style shows the name of CitationStyle.DefaultFontStyle. RefreshInternal and
            // OnLoad both call this method.
            var defaultFontStyle = CitationStyle.DefaultFontStyle;
            var uiCulture = UICulture;


            punctuationBeforeLabel.Text = ZenlaNia.Resources.StyleEditor.ComponentPartPropertyEditorControl2_punctuationBeforeLabel;
            punctuationAfterLabel.Text = ZenlaNia.Resources.StyleEditor.ComponentPartPropertyEditorControl2_punctuationAfterLabel;
            editButton.Text = ZenlaNia.Resources.StyleEditor.ComponentPartPropertyEditorControl2_editButton;
            punctuationAfterDisplayEditor.Text = punctuationAfterEditor.Text.MakeReadable(uiCulture);
            punctuationBeforeDisplayEditor.Text = punctuationBeforeEditor.Text.MakeReadable(uiCulture);

            punctuationBeforeFontStyleEditor.Localize(uiCulture);
            var selectedItem = punctuationBeforeFontStyleEditor.SelectedItem;
            // The editor is read-only and shows the style name as text, so the text is rewritten
            // alongside the localized drop-down.
            punctuationBeforeFontStyleEditor.Text = selectedItem == null ? ResourceHelper.GetEnumName(defaultFontStyle, uiCulture) : ResourceHelper.GetEnumName((FontStyle)selectedItem, uiCulture);

            punctuationAfterFontStyleEditor.Localize(uiCulture);
            selectedItem = punctuationAfterFontStyleEditor.SelectedItem;
            punctuationAfterFontStyleEditor.Text = selectedItem == null ? ResourceHelper.GetEnumName(defaultFontStyle, uiCulture) : ResourceHelper.GetEnumName((FontStyle)selectedItem, uiCulture);

            activateComponentPartFilterCheckBox.Text = ZenlaNia.Resources.StyleEditor.ComponentPartPropertyEditorControl_activateComponentPartFilterCheckBox;
            importantHintLabel.Value = ZenlaNia.Resources.StyleEditor.ImportantHint_AbstractEvaluationTOCNotInWAI;

        }

        /// <summary>
        /// Adds or removes the CellPaint handler at most once in each direction, guided by the
        /// flag; returns early while the panel field is null.
        /// </summary>
        private void ObserveMainTableLayoutPanel(bool start)
        {
            if (mainTableLayoutPanel == null)
                return;

            if (start)
            {
                if (_observeMainTableLayoutPanel == true)
                    return;

                _observeMainTableLayoutPanel = true;
                mainTableLayoutPanel.CellPaint += mainTableLayoutPanel_CellPaint;
            }
            else
            {
                if (_observeMainTableLayoutPanel == false)
                    return;

                _observeMainTableLayoutPanel = false;
                mainTableLayoutPanel.CellPaint -= mainTableLayoutPanel_CellPaint;
            }
        }

        /// <summary>
        /// The setter calls this with false before replacing the field and with true afterwards, so
        /// the handler moves with the part on screen.
        /// </summary>
        private void ObserveComponentPart(bool start)
        {
            if (_componentPart == null)
                return;

            if (start)
            {
                _componentPart.PropertyChanged += ComponentPart_PropertyChanged;
            }
            else
            {
                _componentPart.PropertyChanged -= ComponentPart_PropertyChanged;
            }
        }

        /// <summary>
        /// Updates the states of various controls (such as color, visible, enabled, ...).
        /// </summary>
        public override void Refresh()
        {
            // Reloads the part's values into the controls before the base repaint.
            RefreshInternal();
            base.Refresh();
        }

        /// <summary>
        /// Loads the values of the component part into the controls.
        /// </summary>
        private void RefreshInternal()
        {
            // Copies the part's values into the controls with events switched off. Without this,
            // the TextChanged, ValueChanged and CheckedChanged handlers would call Accept and
            // write the same values back into the part while it is being read. The finally block
            // sets the flag to true afterwards.
            try
            {
                _eventsEnabled = false;

                if (ComponentPart == null) return;

                var uiCulture = UICulture;
                // Stored text uses \n line breaks; any \r\n left in the part is reduced to \n
                // before display.
                punctuationBeforeEditor.Text = ComponentPart.PunctuationBefore.Text.Replace("\r\n", "\n");
                punctuationBeforeFontStyleEditor.SelectedItem = ComponentPart.PunctuationBefore.FontStyle;
                punctuationBeforeFontStyleEditor.Text = ResourceHelper.GetEnumName(ComponentPart.PunctuationBefore.FontStyle, uiCulture);
                punctuationAfterEditor.Text = ComponentPart.PunctuationAfter.Text.Replace("\r\n", "\n");
                punctuationAfterFontStyleEditor.SelectedItem = ComponentPart.PunctuationAfter.FontStyle;
                punctuationAfterFontStyleEditor.Text = ResourceHelper.GetEnumName(ComponentPart.PunctuationAfter.FontStyle, uiCulture);
                filterNameLabel.Text = ComponentPart.FilterName;
                activateComponentPartFilterCheckBox.Checked = ComponentPart.IsFilterActivated;
                // Shown when any element is a FieldElement for Abstract, TableOfContents or
                // Evaluation; a part with no such field element hides the hint.
                importantHintLabel.Visible = ComponentPart != null && ComponentPart.Elements != null && ComponentPart.Elements.Any(element => element is FieldElement && (((FieldElement)element).PropertyId == ReferencePropertyId.Abstract || ((FieldElement)element).PropertyId == ReferencePropertyId.TableOfContents || ((FieldElement)element).PropertyId == ReferencePropertyId.Evaluation));

                // This also rewrites the readable copies, which the TextChanged handlers skipped
                // while events were off.
                Localize();
            }
            finally
            {
                _eventsEnabled = true;
            }
        }

        public void UpdateGui()
        {
            // Does nothing while the control is hidden. Each font style editor is enabled, with
            // black text on white, only while its punctuation text is non-empty; otherwise it is
            // disabled with gray text on light gray.
            if (!Visible)
                return;

            bool enabled;
            var enabledForeColor = KnownColors.FontBlack;
            var disabledForeColor = KnownColors.FontGray;
            var enabledBackColor = KnownColors.White;
            var disabledBackColor = KnownColors.LightGray;


            enabled = !string.IsNullOrEmpty(punctuationBeforeEditor.Text);
            punctuationBeforeFontStyleEditor.Enabled = enabled;
            punctuationBeforeFontStyleEditor.ForeColor = enabled ? enabledForeColor : disabledForeColor;
            punctuationBeforeFontStyleEditor.BackColor = enabled ? enabledBackColor : disabledBackColor;

            enabled = !string.IsNullOrEmpty(punctuationAfterEditor.Text);
            punctuationAfterFontStyleEditor.Enabled = enabled;
            punctuationAfterFontStyleEditor.ForeColor = enabled ? enabledForeColor : disabledForeColor;
            punctuationAfterFontStyleEditor.BackColor = enabled ? enabledBackColor : disabledBackColor;

            if (ComponentPart != null)
            {
                // The filter panel is shown only when FilterCode has non-whitespace text; the name
                // label also needs a non-empty FilterName.
                if (!string.IsNullOrWhiteSpace(ComponentPart.FilterCode))
                {
                    filterPanel.Visible = true;
                    filterNameLabel.Visible = !string.IsNullOrEmpty(ComponentPart.FilterName);

                    // Tag is -1 before the first image is set, so the first pass always sets one;
                    // after that the image changes only when IsFilterActivated differs from the
                    // cached value.
                    int tag = filterPictureBox.Tag == null ? -1 : (int)filterPictureBox.Tag;
                    if (ComponentPart.IsFilterActivated && tag != 1)
                    {
                        filterPictureBox.Image = Properties.Resources.Gear;
                        filterPictureBox.Tag = 1;

                    }
                    else if (!ComponentPart.IsFilterActivated && tag != 0)
                    {
                        filterPictureBox.Image = Properties.Resources.GearDeactivated;
                        filterPictureBox.Tag = 0;

                    }
                }
                else
                {
                    filterPanel.Visible = false;
                    filterNameLabel.Visible = false;
                }
            }
            else
            {
                filterPanel.Visible = false;
                filterNameLabel.Visible = false;
                filterPictureBox.Visible = false;
            }
            importantHintLabel.Visible = ComponentPart != null && ComponentPart.Elements != null && ComponentPart.Elements.Any(element => element is FieldElement && (((FieldElement)element).PropertyId == ReferencePropertyId.Abstract || ((FieldElement)element).PropertyId == ReferencePropertyId.TableOfContents || ((FieldElement)element).PropertyId == ReferencePropertyId.Evaluation));
        }

        #endregion

        #region Event Handlers


        /// <summary>
        /// Opens the macro editor modally on the part's filter code, starting from the template
        /// when the code is empty or whitespace. The code is written back and the whole preview
        /// refreshed only when the dialog returns OK. Events stay off meanwhile, so the FilterCode
        /// change is ignored by this control's handler. The cursor and flag are reset in finally
        /// even if the dialog throws.
        /// </summary>
        private void filterCodeButton_Click(object sender, EventArgs e)
        {
            bool eventsEnabled = _eventsEnabled;
            try
            {
                _eventsEnabled = false;
                Cursor = Cursors.WaitCursor;

                using (var macroEditorForm = new MacroEditorForm())
                {
                    var code = ComponentPart.FilterCode;
                    if (string.IsNullOrWhiteSpace(code))
                        code = CodeResources.MacroEditor_CodeTemplate_ComponentPartFilter;

                    macroEditorForm.MacroCode = code;
                    macroEditorForm.DisplayStyle = MacroEditorDisplayStyle.ComponentPartFilter;
                    if (macroEditorForm.ShowDialog(this) == DialogResult.OK)
                    {
                        ComponentPart.FilterCode = macroEditorForm.MacroCode;
                        _styleEditorControl.RefreshPreview();
                    }
                }
            }
            finally
            {
                Cursor = Cursors.Default;
                _eventsEnabled = eventsEnabled;
            }
        }

        /// <summary>
        /// Runs for user clicks and for RefreshInternal's assignment alike; the flag check stops
        /// the latter from writing back and refreshing the preview.
        /// </summary>
        private void activateComponentPartFilterCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!this._eventsEnabled)
                return;

            Accept();
            this._styleEditorControl.RefreshPreview(this.ComponentPart);
        }

        /// <summary>
        /// Filter property changes only update the name label; any other property reloads every
        /// control. Ignored while this control is itself writing to the part.
        /// </summary>
        private void ComponentPart_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!this._eventsEnabled)
                return;

            switch (e.PropertyName)
            {
                case nameof(ComponentPart.FilterCode):
                case nameof(ComponentPart.FilterName):
                case nameof(ComponentPart.FilterNotes):
                    
                    this.filterNameLabel.Text = this.ComponentPart.FilterName;
                    break;

                default:
                    RefreshInternal();
                    break;
            }
        }

        /// <summary>
        /// Parent-reference parts open the parent component editor; Reference and any other scope
        /// open the normal component editor.
        /// </summary>
        private void editButton_Click(object sender, EventArgs e)
        {
            if (this._eventsEnabled)
            {
                switch (this.ComponentPart.Scope)
                {
                    case ComponentPartScope.ParentReference:
                        this._styleEditorControl.EditParentComponentPart(ComponentPart);
                        break;
                    case ComponentPartScope.Reference:
                    default:
                        this._styleEditorControl.EditComponentPart(ComponentPart);
                        break;
                }
            }
        }

        /// <summary>
        /// Preselects the drop-down with the editor's current style, or the default style when
        /// nothing is selected yet.
        /// </summary>
        private void fontStyleEditor_InitializeCustomDropDownForm(object sender, DropDownCustomFormInitializingEventArgs e)
        {
            var fontStyleEditor = (TextEditor)sender;
            var selectedFontStyle = fontStyleEditor.SelectedItem == null ? CitationStyle.DefaultFontStyle : (FontStyle)fontStyleEditor.SelectedItem;
            e.DropDownCustomForm = new FontStyleDropDownForm(selectedFontStyle);
            e.DropDownCustomForm.ColorScheme = ColorSchemes.Default;
        }

        private void fontStyleEditor_CloseCustomDropDownForm(object sender, DropDownCustomFormClosingEventArgs e)
        {
            // Only an OK close applies the choice: the editor takes the new value and its
            // localized name, and when events are on, Accept commits it and the full preview
            // refreshes.
            if (e.DropDownCustomForm.DialogResult == DialogResult.OK)
            {
                var fontStyleEditor = (TextEditor)sender;
                var fontStyle = ((FontStyleDropDownForm)e.DropDownCustomForm).FontStyle;
                fontStyleEditor.SelectedItem = fontStyle;
                fontStyleEditor.Text = ResourceHelper.GetEnumName(fontStyle, UICulture);

                if (this._eventsEnabled)
                {
                    Accept();
                    _styleEditorControl.RefreshPreview();
                }
            }
        }

        /// <summary>
        /// Rows 1 and 2, the punctuation and filter panels, get a Control-colored fill. Row 1 gets
        /// a full gray border and row 2 only left, right and bottom, so the two share one edge and
        /// read as a single box. Rows 0 and 3 get no fill or border. An InvalidOperationException
        /// during drawing is reported to telemetry instead of leaving the paint event.
        /// </summary>
        private void mainTableLayoutPanel_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
        {
            try
            {
                if (e.Row >= 1 && e.Row < 3)
                {
                    var g = e.Graphics;
                    var r = e.CellBounds;
                    using (var brush = new SolidBrush(Color.FromName("Control")))
                    {
                        g.FillRectangle(brush, r);
                    }
                }

                var pen = Pens.Gray;

                switch (e.Row)
                {
                    case 0: // Background (editButton)
                        break;
                    case 1:
                        mainTableLayoutPanel.DrawCellBorder(Border.All, e, pen);
                        break;
                    case 2:
                        mainTableLayoutPanel.DrawCellBorder(Border.Left | Border.Right | Border.Bottom, e, pen);
                        break;
                    case 3:
                        break;
                    default:
                        break;
                }
            }
            catch (InvalidOperationException ex)
            {
                Telemetry.TrackException(ex);
            }
        }

        /// <summary>
        /// Keeps the readable copy in step with typing; the part itself is updated by the
        /// UserInputChanged handler, not here. The flag is set to true afterwards.
        /// </summary>
        private void punctuationAfterEditor_TextChanged(object sender, EventArgs e)
        {
            if (!this._eventsEnabled)
                return;

            try
            {
                this._eventsEnabled = false;

                this.punctuationAfterDisplayEditor.Text = this.punctuationAfterEditor.Text.MakeReadable(this.UICulture);

            }
            finally
            {
                this._eventsEnabled = true;
            }
        }

        /// <summary>
        /// Commits all control values to the part and refreshes the preview for this part.
        /// </summary>
        private void punctuationAfterEditor_UserInputChanged(object sender, EventArgs e)
        {
            if (!this._eventsEnabled)
                return;

            Accept();
            this._styleEditorControl.RefreshPreview(this.ComponentPart);
        }

        /// <summary>
        /// A new style selection is committed and previewed the same way as a text edit.
        /// </summary>
        private void punctuationAfterFontStyleEditor_ValueChanged(object sender, EventArgs e)
        {
            if (!this._eventsEnabled)
                return;

            Accept();
            this._styleEditorControl.RefreshPreview(this.ComponentPart);
        }

        private void punctuationBeforeFontStyleEditor_ValueChanged(object sender, EventArgs e)
        {
            if (!this._eventsEnabled)
                return;

            Accept();
            this._styleEditorControl.RefreshPreview(this.ComponentPart);
        }

        /// <summary>
        /// Mirror of punctuationAfterEditor_TextChanged for the punctuation before the part.
        /// </summary>
        private void punctuationBeforeEditor_TextChanged(object sender, EventArgs e)
        {
            if (!this._eventsEnabled)
                return;

            try
            {
                this._eventsEnabled = false;

                this.punctuationBeforeDisplayEditor.Text = this.punctuationBeforeEditor.Text.MakeReadable(this.UICulture);

            }
            finally
            {
                this._eventsEnabled = true;
            }
        }

        /// <summary>
        /// Commits all control values and refreshes the preview for this part, as for the
        /// punctuation after.
        /// </summary>
        private void punctuationBeforeEditor_UserInputChanged(object sender, EventArgs e)
        {
            if (!this._eventsEnabled)
                return;

            Accept();
            this._styleEditorControl.RefreshPreview(this.ComponentPart);
        }

        #endregion

        #region IPropertyEditorControl Members

        /// <summary>
        /// The cast accepts null and throws InvalidCastException for other types; AcceptsObject
        /// reports which objects this editor takes.
        /// </summary>
        object IPropertyEditorControl.SelectedObject
        {
            get => this.ComponentPart;
            set => this.ComponentPart = (ComponentPart)value;
        }

        /// <summary>
        /// Lets the host commit pending edits, for example before it moves to another object.
        /// </summary>
        void IPropertyEditorControl.Accept()
        {
            Accept();
        }

        /// <summary>
        /// Only ComponentPart instances are accepted; null returns false.
        /// </summary>
        bool IPropertyEditorControl.AcceptsObject(object selectedObject)
        {
            return selectedObject is ComponentPart;
        }

        void IPropertyEditorControl.ChangeColorScheme(ColorScheme colorScheme)
        {
            // Throws for null; otherwise stores the scheme for the ColorScheme property and paints
            // both readable copies with its ReadOnly color.
            if (colorScheme == null)
                throw new ArgumentNullException(nameof(colorScheme));

            _colorScheme = colorScheme;

            this.punctuationAfterDisplayEditor.BackColor =
            this.punctuationBeforeDisplayEditor.BackColor = colorScheme.ReadOnly;
        }

        /// <summary>
        /// Forwards to the control's own Visible property; UpdateGui does nothing while it is
        /// false.
        /// </summary>
        bool IPropertyEditorControl.Visible
        {
            get => this.Visible;
            set => this.Visible = value;
        }

        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ComponentPartPropertyEditorControl2));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            this.filterNameLabel = new ZenlaNia.Controls.Label();
            this.filterPictureBox = new System.Windows.Forms.PictureBox();
            this.activateComponentPartFilterCheckBox = new ZenlaNia.Controls.CheckBox();
            this.componentPartFilterCodeButton = new System.Windows.Forms.Button();
            this.punctuationAfterDisplayEditor = new ZenlaNia.Controls.TextEditor();
            this.punctuationBeforeDisplayEditor = new ZenlaNia.Controls.TextEditor();
            this.punctuationBeforeFontStyleEditor = new ZenlaNia.Controls.TextEditor();
            this.punctuationAfterFontStyleEditor = new ZenlaNia.Controls.TextEditor();
            this.punctuationAfterLabel = new ZenlaNia.Controls.Label();
            this.punctuationAfterEditor = new ZenlaNia.Controls.TextEditor();
            this.punctuationBeforeLabel = new ZenlaNia.Controls.Label();
            this.punctuationBeforeEditor = new ZenlaNia.Controls.TextEditor();
            this.editButton = new ZenlaNia.Controls.Button();
            this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.filterPanel = new System.Windows.Forms.Panel();
            this.punctuationPanel = new System.Windows.Forms.Panel();
            this.importantHintLabel = new ZenlaNia.Controls.FormattedLinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.filterPictureBox)).BeginInit();
            this.mainTableLayoutPanel.SuspendLayout();
            this.filterPanel.SuspendLayout();
            this.punctuationPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // filterNameLabel
            // 
            this.filterNameLabel.AutoSize = false;
            this.filterNameLabel.Location = new System.Drawing.Point(212, 32);
            this.filterNameLabel.Name = "filterNameLabel";
            this.filterNameLabel.Size = new System.Drawing.Size(450, 17);
            this.filterNameLabel.TabIndex = 24;
            this.filterNameLabel.Text = "Name of filter";
            this.filterNameLabel.Visible = false;
            // 
            // filterPictureBox
            // 
            this.filterPictureBox.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Gear;
            this.filterPictureBox.Location = new System.Drawing.Point(184, -1);
            this.filterPictureBox.Name = "filterPictureBox";
            this.filterPictureBox.Size = new System.Drawing.Size(16, 16);
            this.filterPictureBox.TabIndex = 23;
            this.filterPictureBox.TabStop = false;
            // 
            // activateComponentPartFilterCheckBox
            // 
            this.activateComponentPartFilterCheckBox.Location = new System.Drawing.Point(215, 0);
            this.activateComponentPartFilterCheckBox.Name = "activateComponentPartFilterCheckBox";
            this.activateComponentPartFilterCheckBox.Size = new System.Drawing.Size(366, 21);
            this.activateComponentPartFilterCheckBox.TabIndex = 22;
            this.activateComponentPartFilterCheckBox.Text = "Zusätzliches Filtern der Text-Ausgabe mit Programm-Code";
            this.activateComponentPartFilterCheckBox.CheckedChanged += new System.EventHandler(this.activateComponentPartFilterCheckBox_CheckedChanged);
            // 
            // componentPartFilterCodeButton
            // 
            this.componentPartFilterCodeButton.Location = new System.Drawing.Point(584, -1);
            this.componentPartFilterCodeButton.Name = "componentPartFilterCodeButton";
            this.componentPartFilterCodeButton.Size = new System.Drawing.Size(75, 21);
            this.componentPartFilterCodeButton.TabIndex = 21;
            this.componentPartFilterCodeButton.Text = "Filter...";
            this.componentPartFilterCodeButton.UseVisualStyleBackColor = true;
            this.componentPartFilterCodeButton.Visible = false;
            this.componentPartFilterCodeButton.Click += new System.EventHandler(this.filterCodeButton_Click);
            // 
            // punctuationAfterDisplayEditor
            // 
            this.punctuationAfterDisplayEditor.AllowContextMenu = false;
            this.punctuationAfterDisplayEditor.AllowCopy = false;
            this.punctuationAfterDisplayEditor.AllowCut = false;
            this.punctuationAfterDisplayEditor.AllowPaste = false;
            this.punctuationAfterDisplayEditor.Location = new System.Drawing.Point(183, 61);
            this.punctuationAfterDisplayEditor.Name = "punctuationAfterDisplayEditor";
            this.punctuationAfterDisplayEditor.ReadOnly = true;
            this.punctuationAfterDisplayEditor.Size = new System.Drawing.Size(478, 21);
            this.punctuationAfterDisplayEditor.TabIndex = 19;
            // 
            // punctuationBeforeDisplayEditor
            // 
            this.punctuationBeforeDisplayEditor.AllowContextMenu = false;
            this.punctuationBeforeDisplayEditor.AllowCopy = false;
            this.punctuationBeforeDisplayEditor.AllowCut = false;
            this.punctuationBeforeDisplayEditor.AllowPaste = false;
            this.punctuationBeforeDisplayEditor.Location = new System.Drawing.Point(183, 0);
            this.punctuationBeforeDisplayEditor.Name = "punctuationBeforeDisplayEditor";
            this.punctuationBeforeDisplayEditor.ReadOnly = true;
            this.punctuationBeforeDisplayEditor.Size = new System.Drawing.Size(478, 21);
            this.punctuationBeforeDisplayEditor.TabIndex = 18;
            // 
            // punctuationBeforeFontStyleEditor
            // 
            this.punctuationBeforeFontStyleEditor.AllowContextMenu = false;
            this.punctuationBeforeFontStyleEditor.AllowCut = false;
            this.punctuationBeforeFontStyleEditor.AllowPaste = false;
            this.punctuationBeforeFontStyleEditor.AllowUndo = false;
            this.punctuationBeforeFontStyleEditor.AllowZoom = false;
            this.punctuationBeforeFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.punctuationBeforeFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
            this.punctuationBeforeFontStyleEditor.Location = new System.Drawing.Point(441, 20);
            this.punctuationBeforeFontStyleEditor.Name = "punctuationBeforeFontStyleEditor";
            this.punctuationBeforeFontStyleEditor.ReadOnly = true;
            this.punctuationBeforeFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.CustomDropDownForm;
            this.punctuationBeforeFontStyleEditor.Size = new System.Drawing.Size(220, 21);
            this.punctuationBeforeFontStyleEditor.TabIndex = 8;
            this.punctuationBeforeFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
            this.punctuationBeforeFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
            // 
            // punctuationAfterFontStyleEditor
            // 
            this.punctuationAfterFontStyleEditor.AllowContextMenu = false;
            this.punctuationAfterFontStyleEditor.AllowCut = false;
            this.punctuationAfterFontStyleEditor.AllowPaste = false;
            this.punctuationAfterFontStyleEditor.AllowUndo = false;
            this.punctuationAfterFontStyleEditor.AllowZoom = false;
            this.punctuationAfterFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.punctuationAfterFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
            this.punctuationAfterFontStyleEditor.Location = new System.Drawing.Point(441, 81);
            this.punctuationAfterFontStyleEditor.Name = "punctuationAfterFontStyleEditor";
            this.punctuationAfterFontStyleEditor.ReadOnly = true;
            this.punctuationAfterFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.CustomDropDownForm;
            this.punctuationAfterFontStyleEditor.Size = new System.Drawing.Size(220, 21);
            this.punctuationAfterFontStyleEditor.TabIndex = 5;
            this.punctuationAfterFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
            this.punctuationAfterFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
            // 
            // punctuationAfterLabel
            // 
            this.punctuationAfterLabel.AutoSize = false;
            this.punctuationAfterLabel.Location = new System.Drawing.Point(0, 63);
            this.punctuationAfterLabel.Margin = new System.Windows.Forms.Padding(0);
            this.punctuationAfterLabel.Name = "punctuationAfterLabel";
            this.punctuationAfterLabel.Size = new System.Drawing.Size(180, 17);
            this.punctuationAfterLabel.TabIndex = 6;
            this.punctuationAfterLabel.Text = "Interpunktion danach:";
            // 
            // punctuationAfterEditor
            // 
            this.punctuationAfterEditor.AcceptsTab = true;
            this.punctuationAfterEditor.Location = new System.Drawing.Point(183, 81);
            this.punctuationAfterEditor.MaxLength = 100;
            this.punctuationAfterEditor.Multiline = true;
            this.punctuationAfterEditor.Name = "punctuationAfterEditor";
            this.punctuationAfterEditor.Size = new System.Drawing.Size(259, 42);
            this.punctuationAfterEditor.TabIndex = 7;
            this.punctuationAfterEditor.UserInputChanged += new System.EventHandler(this.punctuationAfterEditor_UserInputChanged);
            this.punctuationAfterEditor.TextChanged += new System.EventHandler(this.punctuationAfterEditor_TextChanged);
            // 
            // punctuationBeforeLabel
            // 
            this.punctuationBeforeLabel.AutoSize = false;
            this.punctuationBeforeLabel.Location = new System.Drawing.Point(0, 2);
            this.punctuationBeforeLabel.Margin = new System.Windows.Forms.Padding(0);
            this.punctuationBeforeLabel.Name = "punctuationBeforeLabel";
            this.punctuationBeforeLabel.Size = new System.Drawing.Size(180, 17);
            this.punctuationBeforeLabel.TabIndex = 3;
            this.punctuationBeforeLabel.Text = "Interpunktion davor:";
            // 
            // punctuationBeforeEditor
            // 
            this.punctuationBeforeEditor.AcceptsTab = true;
            this.punctuationBeforeEditor.Location = new System.Drawing.Point(183, 20);
            this.punctuationBeforeEditor.MaxLength = 100;
            this.punctuationBeforeEditor.Multiline = true;
            this.punctuationBeforeEditor.Name = "punctuationBeforeEditor";
            this.punctuationBeforeEditor.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.punctuationBeforeEditor.Size = new System.Drawing.Size(259, 42);
            this.punctuationBeforeEditor.TabIndex = 4;
            this.punctuationBeforeEditor.UserInputChanged += new System.EventHandler(this.punctuationBeforeEditor_UserInputChanged);
            this.punctuationBeforeEditor.TextChanged += new System.EventHandler(this.punctuationBeforeEditor_TextChanged);
            // 
            // editButton
            // 
            this.editButton.Location = new System.Drawing.Point(0, 0);
            this.editButton.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.editButton.Name = "editButton";
            this.editButton.Size = new System.Drawing.Size(260, 23);
            this.editButton.TabIndex = 1;
            this.editButton.Text = "Komponente bearbeiten...";
            this.editButton.Click += new System.EventHandler(this.editButton_Click);
            // 
            // mainTableLayoutPanel
            // 
            this.mainTableLayoutPanel.AutoSize = true;
            this.mainTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mainTableLayoutPanel.BackColor = System.Drawing.Color.Transparent;
            this.mainTableLayoutPanel.ColumnCount = 1;
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayoutPanel.Controls.Add(this.filterPanel, 0, 2);
            this.mainTableLayoutPanel.Controls.Add(this.punctuationPanel, 0, 1);
            this.mainTableLayoutPanel.Controls.Add(this.editButton, 0, 0);
            this.mainTableLayoutPanel.Controls.Add(this.importantHintLabel, 0, 3);
            this.mainTableLayoutPanel.Location = new System.Drawing.Point(10, 10);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            this.mainTableLayoutPanel.RowCount = 4;
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.mainTableLayoutPanel.Size = new System.Drawing.Size(690, 336);
            this.mainTableLayoutPanel.TabIndex = 1;
            // 
            // filterPanel
            // 
            this.filterPanel.Controls.Add(this.filterNameLabel);
            this.filterPanel.Controls.Add(this.activateComponentPartFilterCheckBox);
            this.filterPanel.Controls.Add(this.filterPictureBox);
            this.filterPanel.Controls.Add(this.componentPartFilterCodeButton);
            this.filterPanel.Location = new System.Drawing.Point(10, 184);
            this.filterPanel.Margin = new System.Windows.Forms.Padding(10);
            this.filterPanel.Name = "filterPanel";
            this.filterPanel.Size = new System.Drawing.Size(670, 52);
            this.filterPanel.TabIndex = 2;
            // 
            // punctuationPanel
            // 
            this.punctuationPanel.Controls.Add(this.punctuationBeforeEditor);
            this.punctuationPanel.Controls.Add(this.punctuationBeforeLabel);
            this.punctuationPanel.Controls.Add(this.punctuationAfterEditor);
            this.punctuationPanel.Controls.Add(this.punctuationAfterLabel);
            this.punctuationPanel.Controls.Add(this.punctuationAfterDisplayEditor);
            this.punctuationPanel.Controls.Add(this.punctuationAfterFontStyleEditor);
            this.punctuationPanel.Controls.Add(this.punctuationBeforeDisplayEditor);
            this.punctuationPanel.Controls.Add(this.punctuationBeforeFontStyleEditor);
            this.punctuationPanel.Location = new System.Drawing.Point(10, 38);
            this.punctuationPanel.Margin = new System.Windows.Forms.Padding(10);
            this.punctuationPanel.Name = "punctuationPanel";
            this.punctuationPanel.Size = new System.Drawing.Size(670, 126);
            this.punctuationPanel.TabIndex = 2;
            // 
            // importantHintLabel
            // 
            appearance2.FontData.UnderlineAsString = "True";
            this.importantHintLabel.ActiveLinkAppearance = appearance2;
            appearance3.FontData.UnderlineAsString = "True";
            this.importantHintLabel.HotTrackLinkAppearance = appearance3;
            this.importantHintLabel.Location = new System.Drawing.Point(10, 256);
            this.importantHintLabel.Margin = new System.Windows.Forms.Padding(10);
            this.importantHintLabel.Name = "importantHintLabel";
            this.importantHintLabel.Size = new System.Drawing.Size(670, 70);
            this.importantHintLabel.TabIndex = 3;
            this.importantHintLabel.TabStop = true;
            this.importantHintLabel.Value = resources.GetString("importantHintLabel.Value");
            this.importantHintLabel.Visible = false;
            appearance4.FontData.UnderlineAsString = "False";
            appearance4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.importantHintLabel.LinkAppearance = appearance4;
            appearance1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.importantHintLabel.VisitedLinkAppearance = appearance1;
            // 
            // ComponentPartPropertyEditorControl2
            // 
            this.AutoScroll = true;
            this.AutoScrollMargin = new System.Drawing.Size(10, 10);
            this.Controls.Add(this.mainTableLayoutPanel);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ComponentPartPropertyEditorControl2";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.Size = new System.Drawing.Size(896, 782);
            ((System.ComponentModel.ISupportInitialize)(this.filterPictureBox)).EndInit();
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.filterPanel.ResumeLayout(false);
            this.punctuationPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }


    }

    #endregion
}
