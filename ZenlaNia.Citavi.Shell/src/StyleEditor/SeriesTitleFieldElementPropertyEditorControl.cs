/*
 * Edits a SeriesTitleFieldElement through a required check box, a font style drop-down, a
 * four-option name usage set and a fallback check box. Assigning a new element first writes the
 * controls back into the previous element through Accept. RefreshInternal then copies the new
 * element's values into the controls and relocalizes their texts. The font style editor keeps the
 * chosen style in SelectedItem, where Accept later reads it. The cell painting handler is attached
 * in OnLoad and detached in Dispose.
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

internal class SeriesTitleFieldElementPropertyEditorControl : UserControl, IPropertyEditorControl
{
    #region Fields

    /// <summary>
    /// Cleared by RefreshInternal while it pushes element values into the controls, and restored in
    /// its finally block afterwards.
    /// </summary>
    private bool _eventsEnabled = true;
    /// <summary>
    /// Records whether the CellPaint handler is attached, so it is added at most once and removed
    /// only when present.
    /// </summary>
    private bool _observeMainTableLayoutPanel;
    /// <summary>
    /// Starts as the blue scheme and is replaced only through ChangeColorScheme, which rejects
    /// null.
    /// </summary>
    private ColorScheme _colorScheme = ColorSchemes.Blue;
    private ComponentPartEditorControl _componentPartEditorControl;
    /// <summary>
    /// The element being edited; while it is null, Accept and RefreshInternal return without doing
    /// anything.
    /// </summary>
    private SeriesTitleFieldElement _seriesTitleFieldElement;

    private System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel;
    private System.Windows.Forms.Panel seriesTitleNameUsagePanel;
    private ZenlaNia.Controls.CheckBox fallbackCheckBox;
    private ZenlaNia.Controls.Label seriesTitleNameUsageLabel;
    private ZenlaNia.Controls.OptionSet seriesTitleNameUsageOptionSet;
    private ZenlaNia.Controls.CheckBox requiredCheckBox;
    private System.Windows.Forms.Panel stylePanel;
    private ZenlaNia.Controls.TextEditor seriesTitleFieldFontStyleEditor;
    private ZenlaNia.Controls.Label seriesTitleFieldFontStyleLabel;

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="SeriesTitleFieldElementPropertyEditorControl"/>.
    /// </summary>
    public SeriesTitleFieldElementPropertyEditorControl()
    {
        DoubleBuffered = true;
        InitializeComponent();
        Dock           = DockStyle.Fill;
    }

    /// <summary>
    /// Chains to the parameterless constructor first, so the child controls exist before the owning
    /// editor is stored.
    /// </summary>
    internal SeriesTitleFieldElementPropertyEditorControl(ComponentPartEditorControl componentPartEditorControl) : this()
    {
        _componentPartEditorControl = componentPartEditorControl;
    }

    #endregion

    #region Properties

    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ColorScheme ColorScheme => _colorScheme;

    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public SeriesTitleFieldElement SeriesTitleFieldElement
    {
        get => _seriesTitleFieldElement;
        set
        {
            // Reassigning the same instance returns here, so no commit and no reload take place.
            if (value == _seriesTitleFieldElement) return;
            
            // Runs before the field changes, so pending control values land in the outgoing
            // element. Assigning null still commits them, but the controls keep their old values
            // because RefreshInternal returns on null.
            Accept();
            _seriesTitleFieldElement = value;
            RefreshInternal();
        }
    }

    private System.Globalization.CultureInfo UICulture
    {
        get
        {
            // German is chosen only when the engine's UI culture has the two-letter name "de", so
            // "de-AT" gives "de". Design time, a null engine or any other language gives "en".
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

    /// <summary>
    /// The option set's integer value is cast to SeriesTitleNameUsage. Its DataValues 0 to 3 are
    /// assigned in InitializeComponent.
    /// </summary>
    private void Accept()
    {
        if (_seriesTitleFieldElement is null) return;
        _seriesTitleFieldElement.Required = requiredCheckBox.Checked;
        _seriesTitleFieldElement.FontStyle = (FontStyle)seriesTitleFieldFontStyleEditor.SelectedItem;
        _seriesTitleFieldElement.SeriesTitleNameUsage = (SeriesTitleNameUsage)seriesTitleNameUsageOptionSet.Value;
        _seriesTitleFieldElement.Fallback = fallbackCheckBox.Checked;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Detaches the paint handler before the base class releases the child controls.
            ObserveMainTableLayoutPanel(false);
        }
        base.Dispose(disposing);
    }

    public void Localize()
    {
        var style = CitationStyle.DefaultFontStyle;
        var culture = UICulture;
        LocalizationSupport.LocalizeControls(this,
                                             seriesTitleNameUsageLabel,
                                             fallbackCheckBox);
        requiredCheckBox.Text = ZenlaNia.Resources.StyleEditor.CitationStylePropertyEditorControl_requiredCheckBox;
        seriesTitleFieldFontStyleLabel.Text = ZenlaNia.Resources.StyleEditor.PlaceOfPublicationFieldElementPropertyEditorControl_placeOfPublicationFontStyleLabel;
        
        seriesTitleFieldFontStyleEditor.Localize(culture);
        // With no FontStyle selected, the text shows CitationStyle.DefaultFontStyle named in the
        // UI culture. Otherwise it shows the selected style through the overload that takes no
        // culture.
        seriesTitleFieldFontStyleEditor.Text = seriesTitleFieldFontStyleEditor.SelectedItem is not FontStyle fontStyle
                                                   ? style.GetEnumName(culture)
                                                   : fontStyle.GetEnumName();

        // Indexes 0 to 3 follow the order in which InitializeComponent adds the option items.
        seriesTitleNameUsageOptionSet.Items[0].DisplayText = ControlTexts.SeriesTitleForm_nameLabel;
        seriesTitleNameUsageOptionSet.Items[1].DisplayText = ControlTexts.SeriesTitleForm_standardAbbreviationLabel;
        seriesTitleNameUsageOptionSet.Items[2].DisplayText = ControlTexts.SeriesTitleForm_userAbbreviation1Label;
        seriesTitleNameUsageOptionSet.Items[3].DisplayText = ControlTexts.SeriesTitleForm_userAbbreviation2Label;
    }

    protected override void OnLoad(EventArgs e)
    {
        // Hooks painting before base.OnLoad raises the Load event.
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
        // Reloads the element's values into the controls before the base class repaints.
        RefreshInternal();
        base.Refresh();
    }

    private void RefreshInternal()
    {
        if (_seriesTitleFieldElement is null) return;
        // The previous flag is kept so that a nested call restores the caller's setting instead of
        // forcing it back to true.
        var eventsEnabled = _eventsEnabled;
        try
        {
            _eventsEnabled = false;
            requiredCheckBox.Checked = SeriesTitleFieldElement.Required;
            seriesTitleFieldFontStyleEditor.SelectedItem = SeriesTitleFieldElement.FontStyle;
            // The editor is a read-only drop-down list, so its visible text has to be set
            // alongside SelectedItem.
            seriesTitleFieldFontStyleEditor.Text = SeriesTitleFieldElement.FontStyle.GetEnumName(UICulture);
            seriesTitleNameUsageOptionSet.Value = (int)SeriesTitleFieldElement.SeriesTitleNameUsage;
            fallbackCheckBox.Checked = SeriesTitleFieldElement.Fallback;
            // Runs last and rewrites the label texts, including the font style editor's text set
            // above.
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

        // The drop-down form is seeded with the style currently held in SelectedItem.
        e.DropDownCustomForm = new FontStyleDropDownForm((FontStyle)textEditor.SelectedItem);
        e.DropDownCustomForm.ColorScheme = ColorSchemes.Default;
    }

    private void fontStyleEditor_CloseCustomDropDownForm(object sender, DropDownCustomFormClosingEventArgs e)
    {
        // Only an OK result changes the selection; the element itself is updated later, when
        // Accept runs.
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
            // Row 0, which holds the required check box, keeps the transparent background. Rows 1
            // and 2 are filled with the system Control color.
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
                    TableLayoutPanelHelper.DrawCellBorder(mainTableLayoutPanel, Border.Top | Border.Left | Border.Right, e, borderPen);
                    break;

                case 2:
                    // Row 1 draws no bottom edge while row 2 draws its top. Together the style row
                    // and the name usage row form one box with a single dividing line.
                    TableLayoutPanelHelper.DrawCellBorder(mainTableLayoutPanel, Border.Top | Border.Bottom | Border.Left | Border.Right, e, borderPen);
                    break;
                default:
                    break;
            }
        }
        catch (InvalidOperationException x)
        {
            // The exception is reported as a warning and swallowed, so a paint failure does not
            // propagate out of the paint handler.
            Telemetry.TrackException(x, SeverityLevel.Warning, ExceptionFlow.Eat);
        }
    }

    #endregion

    object IPropertyEditorControl.SelectedObject
    {
        get => SeriesTitleFieldElement;
        // The direct cast rejects any object that is not a SeriesTitleFieldElement, while null
        // passes through and clears nothing. AcceptsObject gives callers the type check
        // beforehand.
        set => SeriesTitleFieldElement = (SeriesTitleFieldElement)value;
    }

    void IPropertyEditorControl.Accept()
    {
        Accept();
    }

    bool IPropertyEditorControl.AcceptsObject(object selectedObject)
    {
        return selectedObject is SeriesTitleFieldElement;
    }

    void IPropertyEditorControl.ChangeColorScheme(ColorScheme colorScheme)
    {
        if (colorScheme is null) throw new ArgumentNullException(nameof(colorScheme));
        // The scheme is only stored and exposed through the ColorScheme property.
        _colorScheme = colorScheme;
    }

    /// <summary>
    /// Lays out the check box in row 0, the style panel in row 1 and the name usage panel in row 2.
    /// The German default texts set here are replaced by Localize.
    /// </summary>
    private void InitializeComponent()
    {
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
            this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.requiredCheckBox = new ZenlaNia.Controls.CheckBox();
            this.seriesTitleNameUsagePanel = new System.Windows.Forms.Panel();
            this.fallbackCheckBox = new ZenlaNia.Controls.CheckBox();
            this.seriesTitleNameUsageLabel = new ZenlaNia.Controls.Label();
            this.seriesTitleNameUsageOptionSet = new ZenlaNia.Controls.OptionSet();
            this.stylePanel = new System.Windows.Forms.Panel();
            this.seriesTitleFieldFontStyleEditor = new ZenlaNia.Controls.TextEditor();
            this.seriesTitleFieldFontStyleLabel = new ZenlaNia.Controls.Label();
            this.mainTableLayoutPanel.SuspendLayout();
            this.seriesTitleNameUsagePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.seriesTitleNameUsageOptionSet)).BeginInit();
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
            this.mainTableLayoutPanel.Controls.Add(this.seriesTitleNameUsagePanel, 0, 2);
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
            // seriesTitleNameUsagePanel
            // 
            this.seriesTitleNameUsagePanel.Controls.Add(this.fallbackCheckBox);
            this.seriesTitleNameUsagePanel.Controls.Add(this.seriesTitleNameUsageLabel);
            this.seriesTitleNameUsagePanel.Controls.Add(this.seriesTitleNameUsageOptionSet);
            this.seriesTitleNameUsagePanel.Location = new System.Drawing.Point(10, 83);
            this.seriesTitleNameUsagePanel.Margin = new System.Windows.Forms.Padding(10);
            this.seriesTitleNameUsagePanel.Name = "seriesTitleNameUsagePanel";
            this.seriesTitleNameUsagePanel.Size = new System.Drawing.Size(390, 150);
            this.seriesTitleNameUsagePanel.TabIndex = 4;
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
            // seriesTitleNameUsageLabel
            // 
            this.seriesTitleNameUsageLabel.Location = new System.Drawing.Point(0, 0);
            this.seriesTitleNameUsageLabel.Margin = new System.Windows.Forms.Padding(0);
            this.seriesTitleNameUsageLabel.Name = "seriesTitleNameUsageLabel";
            this.seriesTitleNameUsageLabel.Size = new System.Drawing.Size(157, 13);
            this.seriesTitleNameUsageLabel.TabIndex = 3;
            this.seriesTitleNameUsageLabel.Text = "Verwendeter Name/Abkürzung:";
            // 
            // seriesTitleNameUsageOptionSet
            // 
            this.seriesTitleNameUsageOptionSet.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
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
            this.seriesTitleNameUsageOptionSet.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3,
            valueListItem4});
            this.seriesTitleNameUsageOptionSet.Location = new System.Drawing.Point(3, 25);
            this.seriesTitleNameUsageOptionSet.Margin = new System.Windows.Forms.Padding(0);
            this.seriesTitleNameUsageOptionSet.Name = "seriesTitleNameUsageOptionSet";
            this.seriesTitleNameUsageOptionSet.Size = new System.Drawing.Size(387, 95);
            this.seriesTitleNameUsageOptionSet.TabIndex = 2;
            // 
            // stylePanel
            // 
            this.stylePanel.Controls.Add(this.seriesTitleFieldFontStyleEditor);
            this.stylePanel.Controls.Add(this.seriesTitleFieldFontStyleLabel);
            this.stylePanel.Location = new System.Drawing.Point(10, 37);
            this.stylePanel.Margin = new System.Windows.Forms.Padding(10);
            this.stylePanel.Name = "stylePanel";
            this.stylePanel.Size = new System.Drawing.Size(670, 26);
            this.stylePanel.TabIndex = 6;
            // 
            // seriesTitleFieldFontStyleEditor
            // 
            this.seriesTitleFieldFontStyleEditor.AllowContextMenu = false;
            this.seriesTitleFieldFontStyleEditor.AllowCut = false;
            this.seriesTitleFieldFontStyleEditor.AllowPaste = false;
            this.seriesTitleFieldFontStyleEditor.AllowUndo = false;
            this.seriesTitleFieldFontStyleEditor.AllowZoom = false;
            this.seriesTitleFieldFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.seriesTitleFieldFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
            this.seriesTitleFieldFontStyleEditor.Location = new System.Drawing.Point(440, 0);
            this.seriesTitleFieldFontStyleEditor.Name = "seriesTitleFieldFontStyleEditor";
            this.seriesTitleFieldFontStyleEditor.ReadOnly = true;
            this.seriesTitleFieldFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.OnlyWhenClickingOnTextButton;
            this.seriesTitleFieldFontStyleEditor.Size = new System.Drawing.Size(220, 21);
            this.seriesTitleFieldFontStyleEditor.TabIndex = 6;
            this.seriesTitleFieldFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
            this.seriesTitleFieldFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
            // 
            // seriesTitleFieldFontStyleLabel
            // 
            this.seriesTitleFieldFontStyleLabel.AutoSize = false;
            this.seriesTitleFieldFontStyleLabel.BackColor = System.Drawing.Color.Transparent;
            this.seriesTitleFieldFontStyleLabel.Location = new System.Drawing.Point(0, 2);
            this.seriesTitleFieldFontStyleLabel.Name = "seriesTitleFieldFontStyleLabel";
            this.seriesTitleFieldFontStyleLabel.Size = new System.Drawing.Size(156, 17);
            this.seriesTitleFieldFontStyleLabel.TabIndex = 7;
            this.seriesTitleFieldFontStyleLabel.Text = "Stil:";
            // 
            // SeriesTitleFieldElementPropertyEditorControl
            // 
            this.AutoScroll = true;
            this.AutoScrollMargin = new System.Drawing.Size(10, 10);
            this.Controls.Add(this.mainTableLayoutPanel);
            this.Name = "SeriesTitleFieldElementPropertyEditorControl";
            this.Size = new System.Drawing.Size(1077, 567);
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.mainTableLayoutPanel.PerformLayout();
            this.seriesTitleNameUsagePanel.ResumeLayout(false);
        this.seriesTitleNameUsagePanel.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.seriesTitleNameUsageOptionSet)).EndInit();
        this.stylePanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

    }

    /// <summary>
    /// Forwards the interface property to the control's own Visible.
    /// </summary>
    bool IPropertyEditorControl.Visible { get => Visible; set => Visible = value; }
}
