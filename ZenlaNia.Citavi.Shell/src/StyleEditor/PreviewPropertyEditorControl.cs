/*
 * A two-button property editor that reads and writes the style editor's PreviewAllReferences flag.
 * UpdateGui copies the flag into the radio buttons with change handling switched off, and a click
 * on either button writes the new state back through Accept at once. The property panel drives it
 * through IPropertyEditorControl: setting SelectedObject refreshes the buttons and their texts,
 * and AcceptsObject takes any selected object that is a Control.
 */
using System;
using System.Windows.Forms;
using ZenlaNia.Drawing;

namespace ZenlaNia.Citavi.Shell.StyleEditor;

/// <summary>
/// Shown while the preview is selected: chooses whether the preview formats all references of
/// the project or only the filtered ones.
/// </summary>
internal class PreviewPropertyEditorControl : UserControl, IPropertyEditorControl
{
    #region Fields

    /// <summary>
    /// False while UpdateGui sets the buttons, so that those changes made in code are not written
    /// back as if the user had chosen them.
    /// </summary>
    private bool _eventsEnabled = true;
    private StyleEditorControl _styleEditorControl;
    private object _selectedObject;

    private System.Windows.Forms.RadioButton previewAllReferencesRadioButton;
    private System.Windows.Forms.RadioButton previewFilteredReferencesRadioButton;

    #endregion

    #region Constructors

    public PreviewPropertyEditorControl()
    {
        DoubleBuffered = true;
        InitializeComponent();
        Dock = DockStyle.Fill;
    }

    /// <summary>
    /// Without a style editor the control does nothing: Accept and UpdateGui both return at once.
    /// </summary>
    internal PreviewPropertyEditorControl(StyleEditorControl styleEditorControl) : this()
    {
        _styleEditorControl = styleEditorControl;
    }

    #endregion

    #region Methods

    private void Accept()
    {
        if (_styleEditorControl is null) return;
        // Only the "all" button is read, because the two radio buttons share one container and the
        // filtered button is always its opposite.
        _styleEditorControl.PreviewAllReferences = previewAllReferencesRadioButton.Checked;
    }

    public void Localize()
    {
        previewAllReferencesRadioButton.Text = ZenlaNia.Resources.StyleEditor.PreviewPropertyEditorControl_previewAllReferencesRadioButton;
        previewFilteredReferencesRadioButton.Text = ZenlaNia.Resources.StyleEditor.PreviewPropertyEditorControl_previewFilteredReferencesRadioButton;
    }

    public void UpdateGui()
    {
        if (_styleEditorControl is null) return;

        // The earlier value is restored rather than set to true, so a call made while events are
        // already off leaves them off.
        var eventsEnabled = _eventsEnabled;
        try
        {
            _eventsEnabled = false;
            previewAllReferencesRadioButton.Checked = _styleEditorControl.PreviewAllReferences;
            // Both buttons are set so that each has the right state no matter which one was
            // checked before.
            previewFilteredReferencesRadioButton.Checked = !_styleEditorControl.PreviewAllReferences;
        }
        finally
        {
            _eventsEnabled = eventsEnabled;
        }
    }

    /// <summary>
    /// Both buttons share this handler. A click raises CheckedChanged on the button turning off and
    /// on the one turning on, and only the one that is now checked gets past the test, so Accept
    /// runs once for each change.
    /// </summary>
    private void referencesRadioButton_CheckedChanged(object sender, EventArgs e)
    {
        // The preview follows the choice at once.
        if (!_eventsEnabled || !((RadioButton)sender).Checked) return;
        Accept();
    }

    private void InitializeComponent()
    {
        previewAllReferencesRadioButton = new System.Windows.Forms.RadioButton { Name = "previewAllReferencesRadioButton", Location = new System.Drawing.Point(10, 10), Size = new System.Drawing.Size(400, 20), TabIndex = 0 };
        previewFilteredReferencesRadioButton = new System.Windows.Forms.RadioButton { Name = "previewFilteredReferencesRadioButton", Location = new System.Drawing.Point(10, 36), Size = new System.Drawing.Size(400, 20), TabIndex = 1 };
        previewAllReferencesRadioButton.CheckedChanged += referencesRadioButton_CheckedChanged;
        previewFilteredReferencesRadioButton.CheckedChanged += referencesRadioButton_CheckedChanged;

        SuspendLayout();
        Controls.AddRange(new Control[] { previewAllReferencesRadioButton, previewFilteredReferencesRadioButton });
        Name = "PreviewPropertyEditorControl";
        Size = new System.Drawing.Size(450, 70);
        ResumeLayout(false);
    }

    #endregion

    #region IPropertyEditorControl

    object IPropertyEditorControl.SelectedObject
    {
        get => _selectedObject;
        set
        {
            _selectedObject = value;
            // Only the button states come from the style editor; the selected object itself is
            // just stored.
            UpdateGui();
            Localize();
        }
    }

    void IPropertyEditorControl.Accept() => Accept();

    /// <summary>
    /// The style editor selects its preview (a control) when the user clicks into it; every
    /// other selectable object is a part of the style.
    /// </summary>
    bool IPropertyEditorControl.AcceptsObject(object selectedObject) => selectedObject is Control;

    void IPropertyEditorControl.ChangeColorScheme(ColorScheme colorScheme)
    {
        BackColor = colorScheme.Light;
    }

    #endregion
}
