/*
 * Edits one index-in-bibliography field element. Setting a new element first writes the controls'
 * values back to the old one with Accept, then loads the new element's values into the controls
 * with RefreshInternal, during which the check box handler is muted by _eventsEnabled. The
 * suppress check boxes enable or disable the format editors of their number through UpdateGui. The
 * font style editors open a FontStyleDropDownForm and take its style on OK; values reach the
 * element only when Accept runs. Captions and list texts are set by Localize in German or English.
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
/// Edits an index-in-bibliography field element: required, the numeral system and font style of
/// the main and the sub index number, and whether either number is left out of the output.
/// </summary>
internal class IndexInBibliographyFieldElementPropertyEditorControl : UserControl, IPropertyEditorControl
{
    #region Fields

    /// <summary>
    /// False while RefreshInternal loads values, so the CheckedChanged handler does nothing for
    /// changes made by code.
    /// </summary>
    private bool _eventsEnabled = true;
    private ComponentPartEditorControl _componentPartEditorControl;
    private IndexInBibliographyFieldElement _indexInBibliographyFieldElement;

    private ZenlaNia.Controls.CheckBox requiredCheckBox;
    private ZenlaNia.Controls.Label mainIndexNumberNumeralSystemLabel;
    private ZenlaNia.Controls.TextEditor mainIndexNumberNumeralSystemEditor;
    private ZenlaNia.Controls.Label mainIndexNumberFontStyleLabel;
    private ZenlaNia.Controls.TextEditor mainIndexNumberFontStyleEditor;
    private ZenlaNia.Controls.CheckBox suppressMainIndexOutputCheckBox;
    private ZenlaNia.Controls.Label subIndexNumberNumeralSystemLabel;
    private ZenlaNia.Controls.TextEditor subIndexNumberNumeralSystemEditor;
    private ZenlaNia.Controls.Label subIndexNumberFontStyleLabel;
    private ZenlaNia.Controls.TextEditor subIndexNumberFontStyleEditor;
    private ZenlaNia.Controls.CheckBox suppressSubIndexOutputCheckBox;

    #endregion

    #region Constructors

    public IndexInBibliographyFieldElementPropertyEditorControl()
    {
        DoubleBuffered = true;
        InitializeComponent();
        Dock = DockStyle.Fill;
    }

    internal IndexInBibliographyFieldElementPropertyEditorControl(ComponentPartEditorControl componentPartEditorControl) : this()
    {
        _componentPartEditorControl = componentPartEditorControl;
    }

    #endregion

    #region Properties

    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IndexInBibliographyFieldElement IndexInBibliographyFieldElement
    {
        get => _indexInBibliographyFieldElement;
        set
        {
            // Setting the same element again neither writes back nor reloads.
            if (value == _indexInBibliographyFieldElement) return;
            // Must run before the field is replaced, since Accept writes into the element still
            // held; without it edits to the old element would be lost.
            Accept();
            _indexInBibliographyFieldElement = value;
            RefreshInternal();
        }
    }

    /// <summary>
    /// German only when the engine's UI language is German (e.g. "de-AT" gives "de"); English
    /// otherwise, also at design time or without an engine.
    /// </summary>
    private System.Globalization.CultureInfo UICulture =>
        !Environment.DesignTime && Program.Engine is not null && string.Equals(Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName, "de", StringComparison.OrdinalIgnoreCase)
            ? System.Globalization.CultureInfo.GetCultureInfo("de")
            : System.Globalization.CultureInfo.GetCultureInfo("en");

    #endregion

    #region Methods

    private void Accept()
    {
        if (_indexInBibliographyFieldElement is null) return;

        _indexInBibliographyFieldElement.Required = requiredCheckBox.Checked;
        // A selection that is not a NumeralSystem, such as null, leaves the element's value as it
        // was; the check boxes are always written.
        if (mainIndexNumberNumeralSystemEditor.SelectedItem is NumeralSystem mainNumeralSystem) _indexInBibliographyFieldElement.MainIndexNumberNumeralSystem = mainNumeralSystem;
        if (mainIndexNumberFontStyleEditor.SelectedItem is FontStyle mainFontStyle) _indexInBibliographyFieldElement.MainIndexNumberFontStyle = mainFontStyle;
        _indexInBibliographyFieldElement.SuppressMainIndexOutput = suppressMainIndexOutputCheckBox.Checked;
        if (subIndexNumberNumeralSystemEditor.SelectedItem is NumeralSystem subNumeralSystem) _indexInBibliographyFieldElement.SubIndexNumberNumeralSystem = subNumeralSystem;
        if (subIndexNumberFontStyleEditor.SelectedItem is FontStyle subFontStyle) _indexInBibliographyFieldElement.SubIndexNumberFontStyle = subFontStyle;
        _indexInBibliographyFieldElement.SuppressSubIndexOutput = suppressSubIndexOutputCheckBox.Checked;
    }

    public void Localize()
    {
        var culture = UICulture;

        requiredCheckBox.Text = ZenlaNia.Resources.StyleEditor.CitationStylePropertyEditorControl_requiredCheckBox;
        mainIndexNumberFontStyleLabel.Text = ZenlaNia.Resources.StyleEditor.CitationStyleSettingsDialog_mainIndexNumberFontStyleLabel;
        subIndexNumberNumeralSystemLabel.Text = ZenlaNia.Resources.StyleEditor.CitationStyleSettingsDialog_subIndexNumeralTypeLabel;

        // Reloading the enum items can lose the selection, so it is saved, put back and its
        // localized name written as text.
        foreach (var editor in new[] { mainIndexNumberNumeralSystemEditor, subIndexNumberNumeralSystemEditor })
        {
            var selectedItem = editor.SelectedItem;
            editor.SetListItemsFromEnum(typeof(NumeralSystem), false, culture);
            editor.SelectedItem = selectedItem;
            if (selectedItem is NumeralSystem numeralSystem) editor.Text = numeralSystem.GetEnumName(culture);
        }
        foreach (var editor in new[] { mainIndexNumberFontStyleEditor, subIndexNumberFontStyleEditor })
        {
            editor.Localize(culture);
            // An editor with no FontStyle selected shows the name of
            // CitationStyle.DefaultFontStyle, while its SelectedItem stays empty.
            editor.Text = (editor.SelectedItem is FontStyle fontStyle ? fontStyle : CitationStyle.DefaultFontStyle).GetEnumName(culture);
        }
    }

    public override void Refresh()
    {
        // Reloads from the element before the base repaint.
        RefreshInternal();
        base.Refresh();
    }

    private void RefreshInternal()
    {
        if (_indexInBibliographyFieldElement is null) return;

        // The previous value is restored rather than true, so a call while events are already off
        // keeps them off; finally restores it even when a step throws.
        var eventsEnabled = _eventsEnabled;
        try
        {
            _eventsEnabled = false;

            requiredCheckBox.Checked = _indexInBibliographyFieldElement.Required;
            mainIndexNumberNumeralSystemEditor.SelectedItem = _indexInBibliographyFieldElement.MainIndexNumberNumeralSystem;
            mainIndexNumberFontStyleEditor.SelectedItem = _indexInBibliographyFieldElement.MainIndexNumberFontStyle;
            suppressMainIndexOutputCheckBox.Checked = _indexInBibliographyFieldElement.SuppressMainIndexOutput;
            subIndexNumberNumeralSystemEditor.SelectedItem = _indexInBibliographyFieldElement.SubIndexNumberNumeralSystem;
            subIndexNumberFontStyleEditor.SelectedItem = _indexInBibliographyFieldElement.SubIndexNumberFontStyle;
            suppressSubIndexOutputCheckBox.Checked = _indexInBibliographyFieldElement.SuppressSubIndexOutput;
            // Called directly because the muted handler will not; Localize then sets the texts of
            // the newly selected values.
            UpdateGui();
            Localize();
        }
        finally
        {
            _eventsEnabled = eventsEnabled;
        }
    }

    /// <summary>
    /// A number that is left out of the output needs no format.
    /// </summary>
    public void UpdateGui()
    {
        // A number left out of the output gets both of its format editors disabled.
        mainIndexNumberNumeralSystemEditor.Enabled = mainIndexNumberFontStyleEditor.Enabled = !suppressMainIndexOutputCheckBox.Checked;
        subIndexNumberNumeralSystemEditor.Enabled = subIndexNumberFontStyleEditor.Enabled = !suppressSubIndexOutputCheckBox.Checked;
    }

    private void suppressOutputCheckBox_CheckedChanged(object sender, EventArgs e)
    {
        if (!_eventsEnabled) return;
        UpdateGui();
    }

    private void fontStyleEditor_InitializeCustomDropDownForm(object sender, DropDownCustomFormInitializingEventArgs e)
    {
        var textEditor = (TextEditor)sender;
        // The drop-down starts from the editor's current style.
        e.DropDownCustomForm = new FontStyleDropDownForm((FontStyle)textEditor.SelectedItem);
        e.DropDownCustomForm.ColorScheme = ColorSchemes.Default;
    }

    private void fontStyleEditor_CloseCustomDropDownForm(object sender, DropDownCustomFormClosingEventArgs e)
    {
        // Any result but OK leaves the editor as it was.
        if (e.DropDownCustomForm.DialogResult != DialogResult.OK) return;
        var textEditor = (TextEditor)sender;
        var fontStyle = ((FontStyleDropDownForm)e.DropDownCustomForm).FontStyle;
        // Only the editor changes here; the element takes the style on the next Accept.
        textEditor.SelectedItem = fontStyle;
        textEditor.Text = fontStyle.GetEnumName(UICulture);
    }

    /// <summary>
    /// Also wires the drop-down and check box handlers, so both font style editors and both
    /// suppress boxes share one handler each.
    /// </summary>
    private void InitializeComponent()
    {
        requiredCheckBox = new ZenlaNia.Controls.CheckBox { Name = "requiredCheckBox", Location = new System.Drawing.Point(10, 10), Size = new System.Drawing.Size(400, 20), TabIndex = 0 };
        mainIndexNumberNumeralSystemLabel = new ZenlaNia.Controls.Label { Name = "mainIndexNumberNumeralSystemLabel", Location = new System.Drawing.Point(10, 42), Size = new System.Drawing.Size(200, 20), Text = "Main index number" };
        mainIndexNumberNumeralSystemEditor = new ZenlaNia.Controls.TextEditor { Name = "mainIndexNumberNumeralSystemEditor", Location = new System.Drawing.Point(220, 40), Size = new System.Drawing.Size(200, 23), TabIndex = 1 };
        mainIndexNumberFontStyleLabel = new ZenlaNia.Controls.Label { Name = "mainIndexNumberFontStyleLabel", Location = new System.Drawing.Point(10, 72), Size = new System.Drawing.Size(200, 20) };
        mainIndexNumberFontStyleEditor = new ZenlaNia.Controls.TextEditor { Name = "mainIndexNumberFontStyleEditor", Location = new System.Drawing.Point(220, 70), Size = new System.Drawing.Size(200, 23), TabIndex = 2 };
        suppressMainIndexOutputCheckBox = new ZenlaNia.Controls.CheckBox { Name = "suppressMainIndexOutputCheckBox", Location = new System.Drawing.Point(10, 102), Size = new System.Drawing.Size(400, 20), TabIndex = 3, Text = "Suppress main index number" };
        subIndexNumberNumeralSystemLabel = new ZenlaNia.Controls.Label { Name = "subIndexNumberNumeralSystemLabel", Location = new System.Drawing.Point(10, 142), Size = new System.Drawing.Size(200, 20) };
        subIndexNumberNumeralSystemEditor = new ZenlaNia.Controls.TextEditor { Name = "subIndexNumberNumeralSystemEditor", Location = new System.Drawing.Point(220, 140), Size = new System.Drawing.Size(200, 23), TabIndex = 4 };
        subIndexNumberFontStyleLabel = new ZenlaNia.Controls.Label { Name = "subIndexNumberFontStyleLabel", Location = new System.Drawing.Point(10, 172), Size = new System.Drawing.Size(200, 20), Text = "Sub index font style" };
        subIndexNumberFontStyleEditor = new ZenlaNia.Controls.TextEditor { Name = "subIndexNumberFontStyleEditor", Location = new System.Drawing.Point(220, 170), Size = new System.Drawing.Size(200, 23), TabIndex = 5 };
        suppressSubIndexOutputCheckBox = new ZenlaNia.Controls.CheckBox { Name = "suppressSubIndexOutputCheckBox", Location = new System.Drawing.Point(10, 202), Size = new System.Drawing.Size(400, 20), TabIndex = 6, Text = "Suppress sub index number" };

        foreach (var editor in new[] { mainIndexNumberFontStyleEditor, subIndexNumberFontStyleEditor })
        {
            editor.InitializeDropDownCustomForm += fontStyleEditor_InitializeCustomDropDownForm;
            editor.CloseDropDownCustomForm += fontStyleEditor_CloseCustomDropDownForm;
        }
        suppressMainIndexOutputCheckBox.CheckedChanged += suppressOutputCheckBox_CheckedChanged;
        suppressSubIndexOutputCheckBox.CheckedChanged += suppressOutputCheckBox_CheckedChanged;

        SuspendLayout();
        Controls.AddRange(new Control[] { requiredCheckBox, mainIndexNumberNumeralSystemLabel, mainIndexNumberNumeralSystemEditor, mainIndexNumberFontStyleLabel, mainIndexNumberFontStyleEditor, suppressMainIndexOutputCheckBox, subIndexNumberNumeralSystemLabel, subIndexNumberNumeralSystemEditor, subIndexNumberFontStyleLabel, subIndexNumberFontStyleEditor, suppressSubIndexOutputCheckBox });
        Name = "IndexInBibliographyFieldElementPropertyEditorControl";
        Size = new System.Drawing.Size(450, 235);
        ResumeLayout(false);
    }

    #endregion

    #region IPropertyEditorControl

    object IPropertyEditorControl.SelectedObject
    {
        get => IndexInBibliographyFieldElement;
        // A value of another type makes the cast throw; AcceptsObject is the check for it.
        set => IndexInBibliographyFieldElement = (IndexInBibliographyFieldElement)value;
    }

    void IPropertyEditorControl.Accept() => Accept();

    bool IPropertyEditorControl.AcceptsObject(object selectedObject) => selectedObject is IndexInBibliographyFieldElement;

    void IPropertyEditorControl.ChangeColorScheme(ColorScheme colorScheme)
    {
        // Only the background follows the color scheme.
        BackColor = colorScheme.Light;
    }

    #endregion
}
