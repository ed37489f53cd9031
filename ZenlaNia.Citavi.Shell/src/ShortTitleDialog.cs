/*
 * Shows a modal dialog in which the user picks either the short title built automatically from a
 * reference or a short title of their own. The constructor fills both editors from the reference.
 * Each radio button is paired with its editor: clicking the button focuses the editor, and
 * entering the editor checks the button. OK is disabled while the manual option is checked with an
 * empty editor, and a manual title that matches another project reference is refused on click. The
 * caller then reads both titles and the chosen update type.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.Linq;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    public class ShortTitleDialog : ProjectShellForm
    {
        #region Fields

        private ZenlaNia.Controls.Button okButton;
        private ZenlaNia.Controls.Button cancelledButton;
        private ZenlaNia.Controls.RadioButton autoRadioButton;
        private ZenlaNia.Controls.RadioButton manualRadioButton;
        private ZenlaNia.Controls.TextEditor autoEditor;
        private ZenlaNia.Controls.TextEditor manualEditor;
        private System.Windows.Forms.Panel contentPanel;
        private ZenlaNia.Controls.Label titleLabel;

        private Reference _reference;
        private string _autoShortTitle = string.Empty;
        /// <summary>
        /// Starts as the reference's current short title and takes the editor text only when OK is
        /// clicked with the manual option checked.
        /// </summary>
        private string _manualShortTitle = string.Empty;
        #endregion

        #region Constructors

        /// <summary>
        /// The reference must not be null, since it is dereferenced at once to fill both editors.
        /// </summary>
        internal ShortTitleDialog(ProjectShell projectShell, Reference reference)
            : base(projectShell)
        {
            InitializeComponent();

            _reference = reference;
            _autoShortTitle = _reference.BuildAutoShortTitle();
            autoEditor.Text = _autoShortTitle;

            _manualShortTitle = _reference.ShortTitle;
            manualEditor.Text = _manualShortTitle;
        }
        #endregion

        #region Designer

        private void InitializeComponent()
        {
            okButton = new ZenlaNia.Controls.Button();
            cancelledButton = new ZenlaNia.Controls.Button();
            autoEditor = new ZenlaNia.Controls.TextEditor();
            manualRadioButton = new ZenlaNia.Controls.RadioButton();
            autoRadioButton = new ZenlaNia.Controls.RadioButton();
            manualEditor = new ZenlaNia.Controls.TextEditor();
            titleLabel = new ZenlaNia.Controls.Label();
            contentPanel = new System.Windows.Forms.Panel();
            contentPanel.SuspendLayout();
            SuspendLayout();
            // 
            // okButton
            // 
            okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            okButton.Location = new System.Drawing.Point(244, 225);
            okButton.Name = "okButton";
            okButton.Size = new System.Drawing.Size(85, 23);
            okButton.TabIndex = 1;
            okButton.Text = "OK";
            okButton.Click += new EventHandler(okButton_Click);
            // 
            // cancelledButton
            // 
            cancelledButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            cancelledButton.Location = new System.Drawing.Point(335, 225);
            cancelledButton.Margin = new System.Windows.Forms.Padding(6, 10, 0, 10);
            cancelledButton.Name = "cancelledButton";
            cancelledButton.Size = new System.Drawing.Size(85, 23);
            cancelledButton.TabIndex = 2;
            cancelledButton.Text = "Cancel";
            // 
            // autoEditor
            // 
            autoEditor.AllowCut = false;
            autoEditor.AllowPaste = false;
            autoEditor.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            autoEditor.BackColor = System.Drawing.SystemColors.ControlLight;
            autoEditor.Location = new System.Drawing.Point(20, 72);
            autoEditor.Margin = new System.Windows.Forms.Padding(20, 0, 20, 10);
            autoEditor.Multiline = true;
            autoEditor.Name = "autoEditor";
            autoEditor.ReadOnly = true;
            autoEditor.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            autoEditor.Size = new System.Drawing.Size(400, 41);
            autoEditor.TabIndex = 2;
            autoEditor.Enter += new EventHandler(autoEditor_Enter);
            // 
            // manualRadioButton
            // 
            manualRadioButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            manualRadioButton.Location = new System.Drawing.Point(0, 133);
            manualRadioButton.Margin = new System.Windows.Forms.Padding(0, 10, 0, 10);
            manualRadioButton.Name = "manualRadioButton";
            manualRadioButton.Size = new System.Drawing.Size(400, 20);
            manualRadioButton.TabIndex = 3;
            manualRadioButton.Text = "einen selbst definierten Kurztitel:";
            manualRadioButton.Click += new EventHandler(manualRadioButton_Click);
            // 
            // autoRadioButton
            // 
            autoRadioButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            autoRadioButton.Location = new System.Drawing.Point(0, 42);
            autoRadioButton.Margin = new System.Windows.Forms.Padding(0, 10, 0, 10);
            autoRadioButton.Name = "autoRadioButton";
            autoRadioButton.Size = new System.Drawing.Size(400, 20);
            autoRadioButton.TabIndex = 1;
            autoRadioButton.Text = "den von Garvetro automatisch erzeugten Kurztitel:";
            autoRadioButton.Click += new EventHandler(autoRadioButton_Click);
            // 
            // manualEditor
            // 
            manualEditor.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            manualEditor.Cursor = System.Windows.Forms.Cursors.IBeam;
            manualEditor.EnterBehavior = TextEditorEnterBehavior.AcceptButton;
            manualEditor.Location = new System.Drawing.Point(20, 163);
            manualEditor.Margin = new System.Windows.Forms.Padding(20, 0, 20, 10);
            manualEditor.Multiline = true;
            manualEditor.Name = "manualEditor";
            manualEditor.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            manualEditor.Size = new System.Drawing.Size(400, 42);
            manualEditor.TabIndex = 4;
            manualEditor.Enter += new EventHandler(manualEditor_Enter);
            // 
            // titleLabel
            // 
            titleLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            titleLabel.Location = new System.Drawing.Point(0, 0);
            titleLabel.Name = "titleLabel";
            titleLabel.Size = new System.Drawing.Size(355, 21);
            titleLabel.Style = LabelStyle.Title;
            titleLabel.TabIndex = 0;
            titleLabel.Text = "Welchen Kurztitel soll dieser Titeleintrag erhalten?";
            // 
            // contentPanel
            // 
            contentPanel.Controls.Add(manualEditor);
            contentPanel.Controls.Add(manualRadioButton);
            contentPanel.Controls.Add(autoEditor);
            contentPanel.Controls.Add(okButton);
            contentPanel.Controls.Add(autoRadioButton);
            contentPanel.Controls.Add(titleLabel);
            contentPanel.Controls.Add(cancelledButton);
            contentPanel.Cursor = System.Windows.Forms.Cursors.Default;
            contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            contentPanel.Location = new System.Drawing.Point(20, 20);
            contentPanel.Name = "contentPanel";
            contentPanel.Size = new System.Drawing.Size(420, 248);
            contentPanel.TabIndex = 0;
            // 
            // ShortTitleDialog
            // 
            AcceptButton = okButton;
            CancelButton = cancelledButton;
            ClientSize = new System.Drawing.Size(460, 278);
            Controls.Add(contentPanel);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ShortTitleDialog";
            Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
            ShowInTaskbar = false;
            Text = "Kurztitel";
            contentPanel.ResumeLayout(false);
            contentPanel.PerformLayout();
            ResumeLayout(false);
        }
        #endregion

        #region Properties

        public string AutoShortTitle => _autoShortTitle;

        public string ManualShortTitle => _manualShortTitle;

        /// <summary>
        /// Returns Manual whenever the automatic button is unchecked, including when neither button
        /// is checked.
        /// </summary>
        public UpdateType ShortTitleUpdateType => (autoRadioButton.Checked ? UpdateType.Automatic : UpdateType.Manual);
        #endregion

        #region Methods

        protected override void ChangeColorScheme(ColorScheme colorScheme)
        {
            // The read-only automatic editor follows the scheme's read-only color instead of the
            // ControlLight set in the designer.
            autoEditor.BackColor = colorScheme.ReadOnly;

            base.ChangeColorScheme(colorScheme);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        public override void Localize()
        {
            LocalizationSupport.LocalizeControls(this,
            titleLabel,
            autoRadioButton,
            manualRadioButton,
            okButton,
            cancelledButton);

            base.Localize();
        }

        protected override void OnActivated(EventArgs e)
        {
            // Unless the automatic option is chosen, focus goes to the custom title with all its
            // text selected, so typing replaces it at once.
            if (!autoRadioButton.Checked)
            {
                manualEditor.Select();
                manualEditor.SelectAll();
            }

            base.OnActivated(e);
        }

        protected override void UpdateGui()
        {
            try
            {
                // Keeps OK in step with the editor, so an empty manual title cannot be accepted;
                // the duplicate check is left to okButton_Click.
                if (manualRadioButton.Checked && string.IsNullOrEmpty(manualEditor.Text))
                    okButton.Enabled = false;
                else
                    okButton.Enabled = true;
            }
            catch (Exception ex)
            {
                ex.TrackException();
            }

            base.UpdateGui();
        }
        #endregion

        #region Events

        private void autoEditor_Enter(object sender, EventArgs e)
        {
            autoRadioButton.Checked = true;
        }

        private void autoRadioButton_Click(object sender, EventArgs e)
        {
            autoEditor.Select();
        }

        private void manualEditor_Enter(object sender, EventArgs e)
        {
            manualRadioButton.Checked = true;
        }

        private void manualRadioButton_Click(object sender, EventArgs e)
        {
            manualEditor.Select();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Check short title duplicates
            if (manualRadioButton.Checked)
            {
                _manualShortTitle = manualEditor.Text;

                // Case is ignored and the edited reference itself is skipped. Keeping its own
                // title therefore passes, while typing "smith 2001" is refused if another
                // reference has "Smith 2001".
                var isDuplicate = Project.References.Any(reference => !ReferenceEquals(reference, _reference) && StringComparer.OrdinalIgnoreCase.Compare(reference.ShortTitle, _manualShortTitle) == 0);
                if (isDuplicate)
                {
                    MessageBox.Show(this, Strings.DuplicateShortTitle, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // Returning without setting DialogResult keeps the dialog open for another
                    // edit.
                    return;
                }
            }

            // The OK button has no designer DialogResult, so only this line closes the dialog as
            // accepted, after validation has passed.
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        #endregion
    }
}
