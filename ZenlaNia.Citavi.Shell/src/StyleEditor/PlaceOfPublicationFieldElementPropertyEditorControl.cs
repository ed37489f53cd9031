/*
 * Edits a place of publication field element in the citation style editor with a flat set of
 * controls built in InitializeComponent. Assigning an element, directly or through
 * IPropertyEditorControl.SelectedObject, first commits the controls into the previous element with
 * Accept and then reloads them with RefreshInternal. RefreshInternal also calls UpdateGui, which
 * enables the three abbreviation editors only while the abbreviate check box is checked, and
 * Localize, which sets texts from shared style editor resources. The font style is chosen in a
 * custom drop-down form and reaches the element only at the next Accept.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using FontStyle = ZenlaNia.Drawing.FontStyle;

namespace ZenlaNia.Citavi.Shell.StyleEditor;

/// <summary>
/// Edits a place of publication field element: required, font style, the separator between the
/// places and the abbreviation of long place lists ("Berlin, Bonn et al.").
/// </summary>
internal class PlaceOfPublicationFieldElementPropertyEditorControl : UserControl, IPropertyEditorControl
{
    #region Fields

    /// <summary>
    /// Cleared while RefreshInternal loads values, so abbreviateCheckBox_CheckedChanged ignores the
    /// changes it causes.
    /// </summary>
    private bool _eventsEnabled = true;
    private ComponentPartEditorControl _componentPartEditorControl;
    /// <summary>
    /// The element being edited; while null, Accept and RefreshInternal do nothing.
    /// </summary>
    private PlaceOfPublicationFieldElement _placeOfPublicationFieldElement;

    private ZenlaNia.Controls.CheckBox requiredCheckBox;
    private ZenlaNia.Controls.Label placeOfPublicationFontStyleLabel;
    private ZenlaNia.Controls.TextEditor placeOfPublicationFontStyleEditor;
    private ZenlaNia.Controls.Label separatorLabel;
    private ZenlaNia.Controls.TextEditor separatorEditor;
    private ZenlaNia.Controls.CheckBox abbreviateCheckBox;
    private ZenlaNia.Controls.Label abbreviateIfMoreThanPlacesLabel;
    private ZenlaNia.Controls.NumericEditor abbreviateIfMoreThanPlacesEditor;
    private ZenlaNia.Controls.Label abbreviateUpToPlaceLabel;
    private ZenlaNia.Controls.NumericEditor abbreviateUpToPlaceEditor;
    private ZenlaNia.Controls.Label abbreviationLabel;
    private ZenlaNia.Controls.TextEditor abbreviationEditor;

    #endregion

    #region Constructors

    public PlaceOfPublicationFieldElementPropertyEditorControl()
    {
        DoubleBuffered = true;
        InitializeComponent();
        // Set after InitializeComponent so the control fills its host, whatever size
        // InitializeComponent gave it.
        Dock = DockStyle.Fill;
    }

    internal PlaceOfPublicationFieldElementPropertyEditorControl(ComponentPartEditorControl componentPartEditorControl) : this()
    {
        _componentPartEditorControl = componentPartEditorControl;
    }

    #endregion

    #region Properties

    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public PlaceOfPublicationFieldElement PlaceOfPublicationFieldElement
    {
        get => _placeOfPublicationFieldElement;
        set
        {
            // Reassigning the same element does nothing, so control edits are not replaced by
            // stored values.
            if (value == _placeOfPublicationFieldElement) return;
            // Saves edits to the outgoing element before switching; a null value saves the old
            // element and leaves its values showing.
            Accept();
            _placeOfPublicationFieldElement = value;
            RefreshInternal();
        }
    }

    /// <summary>
    /// German only at run time with an engine whose UI language is "de"; design time, a missing
    /// engine or any other language gives English.
    /// </summary>
    private System.Globalization.CultureInfo UICulture =>
        !Environment.DesignTime && Program.Engine is not null && string.Equals(Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName, "de", StringComparison.OrdinalIgnoreCase)
            ? System.Globalization.CultureInfo.GetCultureInfo("de")
            : System.Globalization.CultureInfo.GetCultureInfo("en");

    #endregion

    #region Methods

    private void Accept()
    {
        if (_placeOfPublicationFieldElement is null) return;

        _placeOfPublicationFieldElement.Required = requiredCheckBox.Checked;
        // The font style is written only when the editor holds a FontStyle, so an empty selection
        // keeps the element's current style.
        if (placeOfPublicationFontStyleEditor.SelectedItem is FontStyle fontStyle) _placeOfPublicationFieldElement.FontStyle = fontStyle;
        _placeOfPublicationFieldElement.Separator.Text = separatorEditor.Text;
        _placeOfPublicationFieldElement.Abbreviate = abbreviateCheckBox.Checked;
        // Both limits are written even while abbreviating is off, so they are stored for when it
        // is switched back on.
        _placeOfPublicationFieldElement.AbbreviateIfMoreThanPlaces = (int)abbreviateIfMoreThanPlacesEditor.NumericValue;
        _placeOfPublicationFieldElement.AbbreviateUpToPlace = (int)abbreviateUpToPlaceEditor.NumericValue;
        _placeOfPublicationFieldElement.Abbreviation.Text = abbreviationEditor.Text;
    }

    public void Localize()
    {
        var culture = UICulture;

        requiredCheckBox.Text = ZenlaNia.Resources.StyleEditor.CitationStylePropertyEditorControl_requiredCheckBox;
        placeOfPublicationFontStyleLabel.Text = ZenlaNia.Resources.StyleEditor.PlaceOfPublicationFieldElementPropertyEditorControl_placeOfPublicationFontStyleLabel;
        // The separator and abbreviation labels reuse the person field editor's resource strings.
        separatorLabel.Text = ZenlaNia.Resources.StyleEditor.PersonFieldElementPropertyEditorControl_firstGroupPersonSeparatorLabel;
        abbreviateCheckBox.Text = ZenlaNia.Resources.StyleEditor.PersonFieldElementPropertyEditorControl_abbreviateGroupBoxCheckBox;
        abbreviateIfMoreThanPlacesLabel.Text = ZenlaNia.Resources.StyleEditor.PersonFieldElementPropertyEditorControl_abbreviateIfMoreThanPersonsLabel;
        abbreviateUpToPlaceLabel.Text = ZenlaNia.Resources.StyleEditor.PersonFieldElementPropertyEditorControl_abbreviateUpToPersonLabel;
        abbreviationLabel.Text = ZenlaNia.Resources.StyleEditor.PersonFieldElementPropertyEditorControl_abbreviationLabel;

        placeOfPublicationFontStyleEditor.Localize(culture);
        // Shows the selected style's name, or the citation style default when nothing is selected,
        // in the UI culture.
        placeOfPublicationFontStyleEditor.Text = (placeOfPublicationFontStyleEditor.SelectedItem is FontStyle fontStyle ? fontStyle : CitationStyle.DefaultFontStyle).GetEnumName(culture);
    }

    public override void Refresh()
    {
        // Reloading first means Refresh discards control edits not yet committed with Accept.
        RefreshInternal();
        base.Refresh();
    }

    private void RefreshInternal()
    {
        if (_placeOfPublicationFieldElement is null) return;

        // The previous flag is saved and restored in finally, so a nested call keeps events off
        // and an exception does not leave them off.
        var eventsEnabled = _eventsEnabled;
        try
        {
            _eventsEnabled = false;

            requiredCheckBox.Checked = _placeOfPublicationFieldElement.Required;
            placeOfPublicationFontStyleEditor.SelectedItem = _placeOfPublicationFieldElement.FontStyle;
            // A null separator or abbreviation is shown as an empty text box.
            separatorEditor.Text = _placeOfPublicationFieldElement.Separator?.Text ?? string.Empty;
            abbreviateCheckBox.Checked = _placeOfPublicationFieldElement.Abbreviate;
            abbreviateIfMoreThanPlacesEditor.NumericValue = _placeOfPublicationFieldElement.AbbreviateIfMoreThanPlaces;
            abbreviateUpToPlaceEditor.NumericValue = _placeOfPublicationFieldElement.AbbreviateUpToPlace;
            abbreviationEditor.Text = _placeOfPublicationFieldElement.Abbreviation?.Text ?? string.Empty;
            // Needed here because the CheckedChanged handler returns early while loading, so the
            // enabled states would otherwise stay as they were for the previous element.
            UpdateGui();
            Localize();
        }
        finally
        {
            _eventsEnabled = eventsEnabled;
        }
    }

    /// <summary>
    /// The abbreviation settings can only be changed while abbreviating is on.
    /// </summary>
    public void UpdateGui()
    {
        abbreviateIfMoreThanPlacesEditor.Enabled = abbreviateCheckBox.Checked;
        abbreviateUpToPlaceEditor.Enabled = abbreviateCheckBox.Checked;
        abbreviationEditor.Enabled = abbreviateCheckBox.Checked;
    }

    private void abbreviateCheckBox_CheckedChanged(object sender, EventArgs e)
    {
        // Only user toggles update the editors; loads call UpdateGui directly.
        if (!_eventsEnabled) return;
        UpdateGui();
    }

    private void fontStyleEditor_InitializeCustomDropDownForm(object sender, DropDownCustomFormInitializingEventArgs e)
    {
        var textEditor = (TextEditor)sender;
        // The drop-down form starts from the current selection, which is unboxed to FontStyle.
        e.DropDownCustomForm = new FontStyleDropDownForm((FontStyle)textEditor.SelectedItem);
        e.DropDownCustomForm.ColorScheme = ColorSchemes.Default;
    }

    private void fontStyleEditor_CloseCustomDropDownForm(object sender, DropDownCustomFormClosingEventArgs e)
    {
        // Only an OK result changes the editor; the element is updated at the next Accept.
        if (e.DropDownCustomForm.DialogResult != DialogResult.OK) return;
        var textEditor = (TextEditor)sender;
        var fontStyle = ((FontStyleDropDownForm)e.DropDownCustomForm).FontStyle;
        textEditor.SelectedItem = fontStyle;
        textEditor.Text = fontStyle.GetEnumName(UICulture);
    }

    /// <summary>
    /// Controls get fixed positions instead of a layout table; the three abbreviation rows are
    /// indented under the abbreviate check box, and the drop-down and CheckedChanged handlers are
    /// wired here.
    /// </summary>
    private void InitializeComponent()
    {
        requiredCheckBox = new ZenlaNia.Controls.CheckBox { Name = "requiredCheckBox", Location = new System.Drawing.Point(10, 10), Size = new System.Drawing.Size(400, 20), TabIndex = 0 };
        placeOfPublicationFontStyleLabel = new ZenlaNia.Controls.Label { Name = "placeOfPublicationFontStyleLabel", Location = new System.Drawing.Point(10, 42), Size = new System.Drawing.Size(200, 20) };
        placeOfPublicationFontStyleEditor = new ZenlaNia.Controls.TextEditor { Name = "placeOfPublicationFontStyleEditor", Location = new System.Drawing.Point(220, 40), Size = new System.Drawing.Size(200, 23), TabIndex = 1 };
        placeOfPublicationFontStyleEditor.InitializeDropDownCustomForm += fontStyleEditor_InitializeCustomDropDownForm;
        placeOfPublicationFontStyleEditor.CloseDropDownCustomForm += fontStyleEditor_CloseCustomDropDownForm;
        separatorLabel = new ZenlaNia.Controls.Label { Name = "separatorLabel", Location = new System.Drawing.Point(10, 72), Size = new System.Drawing.Size(200, 20) };
        separatorEditor = new ZenlaNia.Controls.TextEditor { Name = "separatorEditor", Location = new System.Drawing.Point(220, 70), Size = new System.Drawing.Size(200, 23), TabIndex = 2 };
        abbreviateCheckBox = new ZenlaNia.Controls.CheckBox { Name = "abbreviateCheckBox", Location = new System.Drawing.Point(10, 104), Size = new System.Drawing.Size(400, 20), TabIndex = 3 };
        abbreviateCheckBox.CheckedChanged += abbreviateCheckBox_CheckedChanged;
        abbreviateIfMoreThanPlacesLabel = new ZenlaNia.Controls.Label { Name = "abbreviateIfMoreThanPlacesLabel", Location = new System.Drawing.Point(30, 134), Size = new System.Drawing.Size(180, 20) };
        abbreviateIfMoreThanPlacesEditor = new ZenlaNia.Controls.NumericEditor { Name = "abbreviateIfMoreThanPlacesEditor", Location = new System.Drawing.Point(220, 132), Size = new System.Drawing.Size(60, 23), TabIndex = 4 };
        abbreviateUpToPlaceLabel = new ZenlaNia.Controls.Label { Name = "abbreviateUpToPlaceLabel", Location = new System.Drawing.Point(30, 164), Size = new System.Drawing.Size(180, 20) };
        abbreviateUpToPlaceEditor = new ZenlaNia.Controls.NumericEditor { Name = "abbreviateUpToPlaceEditor", Location = new System.Drawing.Point(220, 162), Size = new System.Drawing.Size(60, 23), TabIndex = 5 };
        abbreviationLabel = new ZenlaNia.Controls.Label { Name = "abbreviationLabel", Location = new System.Drawing.Point(30, 194), Size = new System.Drawing.Size(180, 20) };
        abbreviationEditor = new ZenlaNia.Controls.TextEditor { Name = "abbreviationEditor", Location = new System.Drawing.Point(220, 192), Size = new System.Drawing.Size(200, 23), TabIndex = 6 };

        SuspendLayout();
        Controls.AddRange(new Control[] { requiredCheckBox, placeOfPublicationFontStyleLabel, placeOfPublicationFontStyleEditor, separatorLabel, separatorEditor, abbreviateCheckBox, abbreviateIfMoreThanPlacesLabel, abbreviateIfMoreThanPlacesEditor, abbreviateUpToPlaceLabel, abbreviateUpToPlaceEditor, abbreviationLabel, abbreviationEditor });
        Name = "PlaceOfPublicationFieldElementPropertyEditorControl";
        Size = new System.Drawing.Size(450, 230);
        ResumeLayout(false);
    }

    #endregion

    #region IPropertyEditorControl

    object IPropertyEditorControl.SelectedObject
    {
        get => PlaceOfPublicationFieldElement;
        // An object of another type throws InvalidCastException; hosts can test it with
        // AcceptsObject first.
        set => PlaceOfPublicationFieldElement = (PlaceOfPublicationFieldElement)value;
    }

    void IPropertyEditorControl.Accept() => Accept();

    bool IPropertyEditorControl.AcceptsObject(object selectedObject) => selectedObject is PlaceOfPublicationFieldElement;

    void IPropertyEditorControl.ChangeColorScheme(ColorScheme colorScheme)
    {
        // Only the background takes the scheme's light color; the scheme itself is not stored.
        BackColor = colorScheme.Light;
    }

    #endregion
}
