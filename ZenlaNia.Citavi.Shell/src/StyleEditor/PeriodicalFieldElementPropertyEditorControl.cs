/*
 * Edits a periodical field element in the citation style editor: the required flag, the font
 * style, which periodical name or abbreviation is used, and a fallback flag. Assigning an element,
 * directly or through IPropertyEditorControl.SelectedObject, first writes the controls back into
 * the previous element with Accept and then loads the new one with RefreshInternal, which also
 * relocalizes the texts. The font style is picked in a custom drop-down form and stays in the
 * editor until the next Accept. A CellPaint handler, attached on load and detached on dispose,
 * paints backgrounds and borders for the lower rows of the layout table.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;

using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Controls;
using ZenlaNia.Controls.Helpers;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;

using FontStyle = ZenlaNia.Drawing.FontStyle;

namespace ZenlaNia.Citavi.Shell.StyleEditor;

/// <summary>
/// Implements IPropertyEditorControl so a host can pick this editor with AcceptsObject, hand it an
/// object and make it commit its edits.
/// </summary>
internal class PeriodicalFieldElementPropertyEditorControl : UserControl, IPropertyEditorControl
{
    #region Fields

    /// <summary>
    /// Cleared while RefreshInternal pushes element values into the controls, so code that checks
    /// it can tell loading from user edits.
    /// </summary>
    private bool _eventsEnabled = true;
    /// <summary>
    /// Records whether the CellPaint handler is attached, so it is never added twice or removed
    /// when it was never added.
    /// </summary>
    private bool _observeMainTableLayoutPanel;
    /// <summary>
    /// Starts as the blue scheme and is replaced only through
    /// IPropertyEditorControl.ChangeColorScheme.
    /// </summary>
    private ColorScheme _colorScheme = ColorSchemes.Blue;
    /// <summary>
    /// Set by the internal constructor.
    /// </summary>
    private ComponentPartEditorControl _componentPartEditorControl;
    /// <summary>
    /// The element being edited; null until one is assigned, and while null, Accept and
    /// RefreshInternal do nothing.
    /// </summary>
    private PeriodicalFieldElement _periodicalFieldElement;

    private System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel;
    private System.Windows.Forms.Panel periodicalNameUsagePanel;
    private ZenlaNia.Controls.CheckBox fallbackCheckBox;
    private ZenlaNia.Controls.Label periodicalNameUsageLabel;
    private ZenlaNia.Controls.OptionSet periodicalNameUsageOptionSet;
    private ZenlaNia.Controls.CheckBox requiredCheckBox;
    private System.Windows.Forms.Panel stylePanel;
    private ZenlaNia.Controls.TextEditor periodicalFieldFontStyleEditor;
    private ZenlaNia.Controls.Label periodicalFieldFontStyleLabel;

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="PeriodicalFieldElementPropertyEditorControl"/>.
    /// </summary>
    public PeriodicalFieldElementPropertyEditorControl()
    {
        // Double buffering is turned on before the child controls are built, to reduce flicker
        // when the painted table cells redraw.
        DoubleBuffered = true;
        InitializeComponent();
        // Set after InitializeComponent so the control fills its host, whatever size the designer
        // code gave it.
        Dock           = DockStyle.Fill;
    }

    internal PeriodicalFieldElementPropertyEditorControl(ComponentPartEditorControl componentPartEditorControl) : this()
    {
        _componentPartEditorControl = componentPartEditorControl;
    }

    #endregion

    #region Properties

    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ColorScheme ColorScheme => _colorScheme;

    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public PeriodicalFieldElement PeriodicalFieldElement
    {
        get => _periodicalFieldElement;
        set
        {
            // Assigning the same element again neither commits nor reloads, so pending edits are
            // not overwritten by the element's stored values.
            if (value == _periodicalFieldElement) return;
            
            // Commits the controls to the outgoing element before the field changes; without this,
            // edits to the previous element would be lost. With a null value the old element is
            // saved and the controls keep showing its values, because RefreshInternal returns
            // early.
            Accept();
            _periodicalFieldElement = value;
            RefreshInternal();
        }
    }

    private System.Globalization.CultureInfo UICulture
    {
        get
        {
            // German is chosen only at run time with an engine whose UI language is "de"; a UI
            // culture of fr-FR, for example, yields "fr" and so English.
            if (!Environment.DesignTime)
            {
                if (Program.Engine is null)
                    return System.Globalization.CultureInfo.GetCultureInfo("en");
                else if (string.Equals(Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName, "de", StringComparison.OrdinalIgnoreCase))
                    return System.Globalization.CultureInfo.GetCultureInfo("de");
                else
                    return System.Globalization.CultureInfo.GetCultureInfo("en");
            }
            else
                return System.Globalization.CultureInfo.GetCultureInfo("en");
        }
    }

    #endregion

    #region Methods

    private void Accept()
    {
        // Copies each control into the element; the font style editor's SelectedItem is unboxed to
        // FontStyle.
        if (_periodicalFieldElement is null) return;
        _periodicalFieldElement.Required = requiredCheckBox.Checked;
        _periodicalFieldElement.FontStyle = (FontStyle)periodicalFieldFontStyleEditor.SelectedItem;
        // The option set's DataValue (0 to 3) is cast straight to PeriodicalNameUsage, so the
        // item order and values must match that enum.
        _periodicalFieldElement.PeriodicalNameUsage = (PeriodicalNameUsage)periodicalNameUsageOptionSet.Value;
        _periodicalFieldElement.Fallback = fallbackCheckBox.Checked;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Detaches the paint handler before the base class disposes the child controls.
            ObserveMainTableLayoutPanel(false);
        }
        base.Dispose(disposing);
    }

    public void Localize()
    {
        // The citation style's default font style is used as the text when the editor holds no
        // FontStyle selection.
        var style = CitationStyle.DefaultFontStyle;
        var culture = UICulture;
        // Localizes the name-usage label and the fallback check box through the shared helper; the
        // other texts are set from resources below.
        LocalizationSupport.LocalizeControls(this,
                                             periodicalNameUsageLabel,
                                             fallbackCheckBox);
        requiredCheckBox.Text = ZenlaNia.Resources.StyleEditor.CitationStylePropertyEditorControl_requiredCheckBox;
        // Reuses the place of publication editor's font style label resource.
        periodicalFieldFontStyleLabel.Text = ZenlaNia.Resources.StyleEditor.PlaceOfPublicationFieldElementPropertyEditorControl_placeOfPublicationFontStyleLabel;
        
        periodicalFieldFontStyleEditor.Localize(culture);
        // With no FontStyle selected, the default style's name in the UI culture is shown;
        // otherwise the selected style's name comes from GetEnumName without a culture argument.
        periodicalFieldFontStyleEditor.Text = periodicalFieldFontStyleEditor.SelectedItem is not FontStyle fontStyle
                                                   ? style.GetEnumName(culture)
                                                   : fontStyle.GetEnumName();

        // Indexes 0 to 3 match the four items added in InitializeComponent; fewer items would
        // throw here.
        periodicalNameUsageOptionSet.Items[0].DisplayText = Entities.Periodical_Name;
        periodicalNameUsageOptionSet.Items[1].DisplayText = Entities.Periodical_StandardAbbreviation;
        periodicalNameUsageOptionSet.Items[2].DisplayText = Entities.Periodical_UserAbbreviation1;
        periodicalNameUsageOptionSet.Items[3].DisplayText = Entities.Periodical_UserAbbreviation2;
    }

    protected override void OnLoad(EventArgs e)
    {
        // Attaches the paint handler on load instead of in the constructor; Dispose detaches it
        // again.
        ObserveMainTableLayoutPanel(true);
        base.OnLoad(e);
    }

    private void ObserveMainTableLayoutPanel(bool start)
    {
        if(start)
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
        // Reloads the controls from the element before the base repaint, so Refresh also discards
        // uncommitted control edits.
        RefreshInternal();
        base.Refresh();
    }

    private void RefreshInternal()
    {
        if (_periodicalFieldElement is null) return;
        // The previous flag is saved and restored in finally, so a nested call does not re-enable
        // events early and an exception does not leave them disabled.
        var eventsEnabled = _eventsEnabled;
        try
        {
            _eventsEnabled = false;
            requiredCheckBox.Checked = PeriodicalFieldElement.Required;
            periodicalFieldFontStyleEditor.SelectedItem = PeriodicalFieldElement.FontStyle;
            periodicalFieldFontStyleEditor.Text = PeriodicalFieldElement.FontStyle.GetEnumName(UICulture);
            // Selects the option whose DataValue equals the enum's integer value.
            periodicalNameUsageOptionSet.Value = (int)PeriodicalFieldElement.PeriodicalNameUsage;
            fallbackCheckBox.Checked = PeriodicalFieldElement.Fallback;
            // Localize runs last so the font style text and option captions follow the values just
            // loaded.
            Localize();
        }
        finally
        {
            _eventsEnabled = eventsEnabled;
        }
    }

    public void UpdateGui()
    {
    }

    #region fontStyleEditor

    private void fontStyleEditor_InitializeCustomDropDownForm(object sender, DropDownCustomFormInitializingEventArgs e)
    {
        var textEditor = (TextEditor)sender;

        // The drop-down form starts from the editor's current selection; an empty selection cannot
        // be unboxed to FontStyle.
        e.DropDownCustomForm = new FontStyleDropDownForm((FontStyle)textEditor.SelectedItem);
        e.DropDownCustomForm.ColorScheme = ColorSchemes.Default;
    }

    private void fontStyleEditor_CloseCustomDropDownForm(object sender, DropDownCustomFormClosingEventArgs e)
    {
        // Only OK updates the editor; the element itself changes at the next Accept.
        if (e.DropDownCustomForm.DialogResult == DialogResult.OK)
        {
            var textEditor = (TextEditor)sender;
            var fontStyle = ((FontStyleDropDownForm)e.DropDownCustomForm).FontStyle;
            textEditor.SelectedItem = fontStyle;
            textEditor.Text = fontStyle.GetEnumName(UICulture);
        }
    }

    #endregion

    private void mainTableLayoutPanel_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
    {
        try
        {
            // Rows 1 and 2, the style panel and the name-usage panel, get the system Control
            // color; row 0 with the required check box keeps the table's transparent background.
            if (e.Row >= 1)
            {
                var graphics = e.Graphics;
                var cellBounds = e.CellBounds;
                using var controlBrush = new SolidBrush(Color.FromName("Control"));
                graphics.FillRectangle(controlBrush, cellBounds);
            }
            var borderPen = Pens.Gray;

            switch (e.Row)
            {
                case 0:
                    break;

                case 1:
                    // Row 1 has no bottom border and row 2 has all four, so the two rows share one
                    // frame with a single line between them.
                    TableLayoutPanelHelper.DrawCellBorder(mainTableLayoutPanel, Border.Top | Border.Left | Border.Right, e, borderPen);
                    break;

                case 2:
                    TableLayoutPanelHelper.DrawCellBorder(mainTableLayoutPanel, Border.Top | Border.Bottom | Border.Left | Border.Right, e, borderPen);
                    break;
                default:
                    break;
            }
        }
        catch (InvalidOperationException x)
        {
            // An InvalidOperationException during painting is reported as a warning and swallowed
            // so painting goes on.
            Telemetry.TrackException(x, SeverityLevel.Warning, ExceptionFlow.Eat);
        }
    }

    #endregion

    object IPropertyEditorControl.SelectedObject
    {
        get => PeriodicalFieldElement;
        // An object of another type throws InvalidCastException; null passes the cast and is
        // assigned.
        set => PeriodicalFieldElement = (PeriodicalFieldElement)value;
    }

    void IPropertyEditorControl.Accept()
    {
        Accept();
    }

    bool IPropertyEditorControl.AcceptsObject(object selectedObject)
    {
        return selectedObject is PeriodicalFieldElement;
    }

    void IPropertyEditorControl.ChangeColorScheme(ColorScheme colorScheme)
    {
        // A null scheme is rejected; the new scheme is stored only and nothing is repainted here.
        if (colorScheme is null) throw new ArgumentNullException(nameof(colorScheme));
        _colorScheme = colorScheme;
    }

    /// <summary>
    /// One column and three auto-sized rows: the required check box in row 0, the style panel in
    /// row 1 and the name-usage panel in row 2. The option set items carry DataValues 0 to 3, which
    /// Accept and RefreshInternal cast to and from PeriodicalNameUsage.
    /// </summary>
    private void InitializeComponent()
    {
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
            this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.requiredCheckBox = new ZenlaNia.Controls.CheckBox();
            this.periodicalNameUsagePanel = new System.Windows.Forms.Panel();
            this.fallbackCheckBox = new ZenlaNia.Controls.CheckBox();
            this.periodicalNameUsageLabel = new ZenlaNia.Controls.Label();
            this.periodicalNameUsageOptionSet = new ZenlaNia.Controls.OptionSet();
            this.stylePanel = new System.Windows.Forms.Panel();
            this.periodicalFieldFontStyleEditor = new ZenlaNia.Controls.TextEditor();
            this.periodicalFieldFontStyleLabel = new ZenlaNia.Controls.Label();
            this.mainTableLayoutPanel.SuspendLayout();
            this.periodicalNameUsagePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.periodicalNameUsageOptionSet)).BeginInit();
            this.stylePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTableLayoutPanel
            // 
            this.mainTableLayoutPanel.AutoScroll = true;
            this.mainTableLayoutPanel.AutoSize = true;
            this.mainTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mainTableLayoutPanel.BackColor = System.Drawing.Color.Transparent;
            this.mainTableLayoutPanel.ColumnCount = 1;
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayoutPanel.Controls.Add(this.requiredCheckBox, 0, 0);
            this.mainTableLayoutPanel.Controls.Add(this.periodicalNameUsagePanel, 0, 2);
            this.mainTableLayoutPanel.Controls.Add(this.stylePanel, 0, 1);
            this.mainTableLayoutPanel.Location = new System.Drawing.Point(10, 10);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            this.mainTableLayoutPanel.RowCount = 3;
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.mainTableLayoutPanel.Size = new System.Drawing.Size(690, 243);
            this.mainTableLayoutPanel.TabIndex = 4;
            // 
            // requiredCheckBox
            // 
            this.requiredCheckBox.AutoSize = true;
            this.requiredCheckBox.Location = new System.Drawing.Point(0, 0);
            this.requiredCheckBox.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.requiredCheckBox.Name = "requiredCheckBox";
            this.requiredCheckBox.Size = new System.Drawing.Size(170, 17);
            this.requiredCheckBox.TabIndex = 5;
            this.requiredCheckBox.Text = "Dieses Feld darf nicht leer sein";
            // 
            // periodicalNameUsagePanel
            // 
            this.periodicalNameUsagePanel.Controls.Add(this.fallbackCheckBox);
            this.periodicalNameUsagePanel.Controls.Add(this.periodicalNameUsageLabel);
            this.periodicalNameUsagePanel.Controls.Add(this.periodicalNameUsageOptionSet);
            this.periodicalNameUsagePanel.Location = new System.Drawing.Point(10, 83);
            this.periodicalNameUsagePanel.Margin = new System.Windows.Forms.Padding(10);
            this.periodicalNameUsagePanel.Name = "periodicalNameUsagePanel";
            this.periodicalNameUsagePanel.Size = new System.Drawing.Size(390, 150);
            this.periodicalNameUsagePanel.TabIndex = 4;
            // 
            // fallbackCheckBox
            // 
            this.fallbackCheckBox.AutoSize = true;
            this.fallbackCheckBox.Location = new System.Drawing.Point(4, 120);
            this.fallbackCheckBox.Name = "fallbackCheckBox";
            this.fallbackCheckBox.Size = new System.Drawing.Size(327, 17);
            this.fallbackCheckBox.TabIndex = 4;
            this.fallbackCheckBox.Text = "Automatisch zurückfallen auf den nächsten verfügbaren Namen";
            // 
            // periodicalNameUsageLabel
            // 
            this.periodicalNameUsageLabel.Location = new System.Drawing.Point(0, 0);
            this.periodicalNameUsageLabel.Margin = new System.Windows.Forms.Padding(0);
            this.periodicalNameUsageLabel.Name = "periodicalNameUsageLabel";
            this.periodicalNameUsageLabel.Size = new System.Drawing.Size(157, 13);
            this.periodicalNameUsageLabel.TabIndex = 3;
            this.periodicalNameUsageLabel.Text = "Verwendeter Name/Abkürzung:";
            // 
            // periodicalNameUsageOptionSet
            // 
            this.periodicalNameUsageOptionSet.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            valueListItem1.DataValue = 0;
            valueListItem1.DisplayText = "Ganzer Name";
            valueListItem2.DataValue = 1;
            valueListItem2.DisplayText = "Abkürzung 1";
            valueListItem3.DataValue = 2;
            valueListItem3.DisplayText = "Abkürzung 2";
            valueListItem4.DataValue = 3;
            valueListItem4.DisplayText = "Abkürzung 3";
            this.periodicalNameUsageOptionSet.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3,
            valueListItem4});
            this.periodicalNameUsageOptionSet.Location = new System.Drawing.Point(3, 25);
            this.periodicalNameUsageOptionSet.Margin = new System.Windows.Forms.Padding(0);
            this.periodicalNameUsageOptionSet.Name = "periodicalNameUsageOptionSet";
            this.periodicalNameUsageOptionSet.Size = new System.Drawing.Size(387, 95);
            this.periodicalNameUsageOptionSet.TabIndex = 2;
            // 
            // stylePanel
            // 
            this.stylePanel.Controls.Add(this.periodicalFieldFontStyleEditor);
            this.stylePanel.Controls.Add(this.periodicalFieldFontStyleLabel);
            this.stylePanel.Location = new System.Drawing.Point(10, 37);
            this.stylePanel.Margin = new System.Windows.Forms.Padding(10);
            this.stylePanel.Name = "stylePanel";
            this.stylePanel.Size = new System.Drawing.Size(670, 26);
            this.stylePanel.TabIndex = 6;
            // 
            // periodicalFieldFontStyleEditor
            // 
            this.periodicalFieldFontStyleEditor.AllowContextMenu = false;
            this.periodicalFieldFontStyleEditor.AllowCut = false;
            this.periodicalFieldFontStyleEditor.AllowPaste = false;
            this.periodicalFieldFontStyleEditor.AllowUndo = false;
            this.periodicalFieldFontStyleEditor.AllowZoom = false;
            this.periodicalFieldFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.periodicalFieldFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
            this.periodicalFieldFontStyleEditor.Location = new System.Drawing.Point(440, 0);
            this.periodicalFieldFontStyleEditor.Name = "periodicalFieldFontStyleEditor";
            this.periodicalFieldFontStyleEditor.ReadOnly = true;
            this.periodicalFieldFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.OnlyWhenClickingOnTextButton;
            this.periodicalFieldFontStyleEditor.Size = new System.Drawing.Size(220, 21);
            this.periodicalFieldFontStyleEditor.TabIndex = 6;
            this.periodicalFieldFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
            this.periodicalFieldFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
            // 
            // periodicalFieldFontStyleLabel
            // 
            this.periodicalFieldFontStyleLabel.AutoSize = false;
            this.periodicalFieldFontStyleLabel.BackColor = System.Drawing.Color.Transparent;
            this.periodicalFieldFontStyleLabel.Location = new System.Drawing.Point(0, 2);
            this.periodicalFieldFontStyleLabel.Name = "periodicalFieldFontStyleLabel";
            this.periodicalFieldFontStyleLabel.Size = new System.Drawing.Size(156, 17);
            this.periodicalFieldFontStyleLabel.TabIndex = 7;
            this.periodicalFieldFontStyleLabel.Text = "Stil:";
            // 
            // PeriodicalFieldElementPropertyEditorControl
            // 
            this.AutoScroll = true;
            this.AutoScrollMargin = new System.Drawing.Size(10, 10);
            this.Controls.Add(this.mainTableLayoutPanel);
            this.Name = "PeriodicalFieldElementPropertyEditorControl";
            this.Size = new System.Drawing.Size(1077, 567);
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.mainTableLayoutPanel.PerformLayout();
            this.periodicalNameUsagePanel.ResumeLayout(false);
        this.periodicalNameUsagePanel.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.periodicalNameUsageOptionSet)).EndInit();
        this.stylePanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

    }

    bool IPropertyEditorControl.Visible { get => Visible; set => Visible = value; }
}
