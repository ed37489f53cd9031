using System.Globalization;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Resources;
using ZenlaNia.Citavi;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell.StyleEditor {
public class UnorderedListDialog : FormBase {
    private CitationStyle _citationStyle;

    #region UI Controls

    private Button okButton;
    private Button cancelledButton;
    private TextEditor leadingTextEditor;
    private TextEditor segregatingTextEditor;
    private Label segregatingTextLabel;
    private RadioButton customRadioButton;
    private RadioButton divisRadioButton;
    private RadioButton dashRadioButton;
    private RadioButton bulletRadioButton;
    private Label segregatingTextDisplayLabel;

    #endregion

    #region Events

    protected override void OnLoad(System.EventArgs e) {
        Icon = Shell.Properties.Resources.CitaviProgramIcon;
        Initialize();
        base.OnLoad(e);
    }

    #endregion

    #region Constructors

    internal UnorderedListDialog(System.Windows.Forms.Form dialogOwner, CitationStyle citationStyle) : base(dialogOwner) {
        InitializeComponent();
        _citationStyle = citationStyle;
    }

    #endregion

    #region Properties

    public CitationStyle CitationStyle { get { return _citationStyle; } }

    private CultureInfo UICulture {
        get {
            if(!Environment.DesignTime) {
                if(Program.Engine == null) return CultureInfo.GetCultureInfo("en");
                else if(string.Equals(Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName, "de", System.StringComparison.OrdinalIgnoreCase)) {
                    return CultureInfo.GetCultureInfo("de");
                }
                else {
                    return CultureInfo.GetCultureInfo("en");
                }
            }
            else {
                return CultureInfo.GetCultureInfo("en");
            }
        }
    }

    #endregion

    #region Methods

    #region Private

    private bool Accept() {
        if(divisRadioButton.Checked)
            _citationStyle.BibliographyRuleSet.UnorderedListLeadingText = "-";
        else if(dashRadioButton.Checked)
            _citationStyle.BibliographyRuleSet.UnorderedListLeadingText = "–";
        else if(bulletRadioButton.Checked)
            _citationStyle.BibliographyRuleSet.UnorderedListLeadingText = "•";
        else
            _citationStyle.BibliographyRuleSet.UnorderedListLeadingText = leadingTextEditor.Text;

        _citationStyle.BibliographyRuleSet.UnorderedListSegregatingText = segregatingTextEditor.Text;

        return true;
    }

    private void Initialize() {
        switch(_citationStyle.BibliographyRuleSet.UnorderedListLeadingText) {
            case "-":
                divisRadioButton.Checked = true;
                break;
            case "–":
                dashRadioButton.Checked = true;
                break;
            case "•":
                bulletRadioButton.Checked = true;
                break;
            default:
                customRadioButton.Checked = true;
                leadingTextEditor.Text = _citationStyle.BibliographyRuleSet.UnorderedListLeadingText;
                break;
        }
        segregatingTextEditor.Text = _citationStyle.BibliographyRuleSet.UnorderedListSegregatingText;
    }

    [System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
    private void InitializeComponent() {
        segregatingTextEditor = new TextEditor();
        segregatingTextLabel = new Label();
        leadingTextEditor = new TextEditor();
        okButton = new Button();
        cancelledButton = new Button();
        customRadioButton = new RadioButton();
        divisRadioButton = new RadioButton();
        dashRadioButton = new RadioButton();
        bulletRadioButton = new RadioButton();
        segregatingTextDisplayLabel = new Label();
        SuspendLayout();

        segregatingTextEditor.AcceptsTab = true;
        segregatingTextEditor.Location = new System.Drawing.Point(181, 104);
        segregatingTextEditor.Margin = new System.Windows.Forms.Padding(0, 10, 10, 0);
        segregatingTextEditor.Multiline = true;
        segregatingTextEditor.Name = "segregatingTextEditor";
        segregatingTextEditor.Size = new System.Drawing.Size(100, 21);
        segregatingTextEditor.TabIndex = 6;
        segregatingTextEditor.TextChanged += new System.EventHandler(MakeReadable);

        segregatingTextLabel.Location = new System.Drawing.Point(20, 106);
        segregatingTextLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
        segregatingTextLabel.Name = "segregatingTextLabel";
        segregatingTextLabel.Size = new System.Drawing.Size(132, 15);
        segregatingTextLabel.TabIndex = 5;
        segregatingTextLabel.Text = "Trennzeichen zum Text:";

        leadingTextEditor.Enabled = false;
        leadingTextEditor.Location = new System.Drawing.Point(181, 20);
        leadingTextEditor.Margin = new System.Windows.Forms.Padding(0, 10, 10, 0);
        leadingTextEditor.Name = "leadingTextEditor";
        leadingTextEditor.Size = new System.Drawing.Size(100, 21);
        leadingTextEditor.TabIndex = 1;

        okButton.Location = new System.Drawing.Point(101, 145);
        okButton.Margin = new System.Windows.Forms.Padding(10);
        okButton.Name = "okButton";
        okButton.Size = new System.Drawing.Size(85, 23);
        okButton.TabIndex = 8;
        okButton.Text = "OK";
        okButton.Click += new System.EventHandler(okButton_Click);

        cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        cancelledButton.Location = new System.Drawing.Point(196, 145);
        cancelledButton.Margin = new System.Windows.Forms.Padding(0, 20, 10, 10);
        cancelledButton.Name = "cancelledButton";
        cancelledButton.Size = new System.Drawing.Size(85, 23);
        cancelledButton.TabIndex = 9;
        cancelledButton.Text = "Cancel";

        customRadioButton.AutoSize = true;
        customRadioButton.Location = new System.Drawing.Point(20, 20);
        customRadioButton.Name = "customRadioButton";
        customRadioButton.Size = new System.Drawing.Size(118, 19);
        customRadioButton.TabIndex = 0;
        customRadioButton.TabStop = true;
        customRadioButton.Text = "Benutzerdefiniert:";
        customRadioButton.UseVisualStyleBackColor = true;

        divisRadioButton.AutoSize = true;
        divisRadioButton.Location = new System.Drawing.Point(20, 39);
        divisRadioButton.Name = "divisRadioButton";
        divisRadioButton.Size = new System.Drawing.Size(101, 19);
        divisRadioButton.TabIndex = 2;
        divisRadioButton.TabStop = true;
        divisRadioButton.Text = "- (Trennstrich)";
        divisRadioButton.UseVisualStyleBackColor = true;

        dashRadioButton.AutoSize = true;
        dashRadioButton.Location = new System.Drawing.Point(20, 58);
        dashRadioButton.Name = "dashRadioButton";
        dashRadioButton.Size = new System.Drawing.Size(124, 19);
        dashRadioButton.TabIndex = 3;
        dashRadioButton.TabStop = true;
        dashRadioButton.Text = "� (Gedankenstrich)";
        dashRadioButton.UseVisualStyleBackColor = true;

        bulletRadioButton.AutoSize = true;
        bulletRadioButton.Location = new System.Drawing.Point(20, 77);
        bulletRadioButton.Name = "bulletRadioButton";
        bulletRadioButton.Size = new System.Drawing.Size(138, 19);
        bulletRadioButton.TabIndex = 4;
        bulletRadioButton.TabStop = true;
        bulletRadioButton.Text = "� (Aufz�hlungspunkt)";
        bulletRadioButton.UseVisualStyleBackColor = true;

        segregatingTextDisplayLabel.Location = new System.Drawing.Point(301, 106);
        segregatingTextDisplayLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
        segregatingTextDisplayLabel.Name = "segregatingTextDisplayLabel";
        segregatingTextDisplayLabel.Size = new System.Drawing.Size(0, 15);
        segregatingTextDisplayLabel.TabIndex = 7;

        CancelButton = cancelledButton;
        ClientSize = new System.Drawing.Size(434, 179);
        Controls.Add(bulletRadioButton);
        Controls.Add(segregatingTextEditor);
        Controls.Add(okButton);
        Controls.Add(cancelledButton);
        Controls.Add(segregatingTextDisplayLabel);
        Controls.Add(segregatingTextLabel);
        Controls.Add(dashRadioButton);
        Controls.Add(customRadioButton);
        Controls.Add(divisRadioButton);
        Controls.Add(leadingTextEditor);
        FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "UnorderedListDialog";
        Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
        ShowInTaskbar = false;
        StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        Text = "Aufz�hlungszeichen";
        ResumeLayout(false);
        PerformLayout();
    }

    #endregion

    #region Interface and abstracts

    public override void Localize() {
        var c = UICulture;
        LocalizationSupport.LocalizeControls(this, c, cancelledButton, okButton);
        customRadioButton.Text = ZenlaNia.Resources.StyleEditor.UnorderedListDialog_customRadioButton;
        divisRadioButton.Text = ZenlaNia.Resources.StyleEditor.UnorderedListDialog_divisRadioButton;
        dashRadioButton.Text = ZenlaNia.Resources.StyleEditor.UnorderedListDialog_dashRadioButton;
        bulletRadioButton.Text = ZenlaNia.Resources.StyleEditor.UnorderedListDialog_bulletRadioButton;
        segregatingTextLabel.Text = ZenlaNia.Resources.StyleEditor.UnorderedListDialog_segregatingTextLabel;
       
        base.Localize(c);
    }
    protected override void UpdateGui() {
        if(customRadioButton.Checked) {
            leadingTextEditor.Enabled = true;
            okButton.Enabled = !string.IsNullOrEmpty(leadingTextEditor.Text);
        }
        else {
            leadingTextEditor.Enabled = false;
            okButton.Enabled = true;
        }
    }

    #endregion

    #endregion

    #region Eventhandler

    private void okButton_Click(object sender, System.EventArgs e) {
        if(Accept()) {
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }
    }

    private void MakeReadable(object sender, System.EventArgs e) {
        if(sender == this.segregatingTextEditor) {
            segregatingTextDisplayLabel.Text = System.StringUtility.MakeReadable(this.segregatingTextEditor.Text, UICulture, false);
        }
    }

    #endregion
}
}
