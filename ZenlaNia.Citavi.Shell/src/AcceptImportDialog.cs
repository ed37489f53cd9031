/*
 * Dialog, owned by an ImportForm, that asks which references to import and whether keywords and
 * locations should be kept. OnLoad reads the owner's checked and imported reference lists, hides
 * the parts that offer no real choice and shrinks the client height by the space they free.
 * References, RemoveKeywords and RemoveLocations read the radio buttons, check boxes and owner
 * lists at the moment they are called. Localize puts the counts of both owner lists into the radio
 * button texts.
 */
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    public partial class AcceptImportDialog : ProjectShellForm
    {
        #region Fields

        bool _hasKeywords;
        bool _hasLocations;

        ImportForm _importForm;

        #endregion

        #region Constructors

        public AcceptImportDialog(ImportForm dialogOwner, bool hasKeywords, bool hasLocations) : base(dialogOwner)
        {
            InitializeComponent();
            _hasKeywords = hasKeywords;
            _hasLocations = hasLocations;
            _importForm = dialogOwner;
        }

        #endregion

        #region Methods
        protected override void OnLoad(EventArgs e)
        {
            // Collects the pixels freed by hidden parts; the total is subtracted from the client
            // height at the end.
            var heightAdjustment = 0;
            var checkedReferences = _importForm.GetCheckedReferences();
            var importedReferences = _importForm.GetImportedReferences();

            // With nothing checked, or as many checked as imported, the reference panel is hidden
            // and the data panel moves to the top, freeing its old Top (100 in the designer).
            // selectedRadioButton then stays unchecked, so References returns the imported list.
            if (!checkedReferences.Any() || importedReferences.Count == checkedReferences.Count)
            {
                referencesPanel.Visible = false;
                heightAdjustment = additionalDataPanel.Top;
                additionalDataPanel.Top = 0;
            }
            else
            {
                selectedRadioButton.Checked = true;
            }

            if (_hasKeywords || _hasLocations)
            {
                // Both boxes start from the stored settings, including one hidden below; the
                // Remove properties also test the _has flag, so a hidden box has no effect.
                keywordsCheckBox.Checked = Program.Engine.Settings.DataExchange.DownloadKeywords;
                locationsCheckBox.Checked = Program.Engine.Settings.DataExchange.DownloadLocations;

                // Locations moves up into the keywords slot; with the designer values, 78 - 53 =
                // 25 pixels are taken off the panel and the form.
                if (!_hasKeywords)
                {
                    keywordsCheckBox.Visible = false;
                    var diff = locationsCheckBox.Top - keywordsCheckBox.Top;
                    locationsCheckBox.Top = keywordsCheckBox.Top;
                    additionalDataPanel.Height -= diff;
                    heightAdjustment += diff;
                }

                // The panel is cut at the top of the locations box; with keywords shown that frees
                // 100 - 78 = 22 pixels.
                if (!_hasLocations)
                {
                    locationsCheckBox.Visible = false;
                    heightAdjustment += additionalDataPanel.Height - locationsCheckBox.Top;
                    additionalDataPanel.Height = locationsCheckBox.Top;
                }

            }
            else
            {
                // Neither kind of data is present, so the whole panel goes and its full height is
                // freed.
                additionalDataPanel.Visible = false;
                heightAdjustment += additionalDataPanel.Height;
            }

            // Only the height changes; the buttons are anchored bottom-right and so follow the
            // lower edge.
            ClientSize = new System.Drawing.Size(ClientSize.Width, ClientSize.Height - heightAdjustment);
            base.OnLoad(e);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Any state other than selectedRadioButton checked, including a hidden reference panel,
        /// gives the imported list.
        /// </summary>
        internal List<Reference> References
        {
            get
            {
                if (selectedRadioButton.Checked)
                    return _importForm.GetCheckedReferences();
                else
                    return _importForm.GetImportedReferences();
            }
        }

        #endregion

        #region ISupportLocalizationEx Members

        public bool RemoveLocations
        {
            // False when the import has no locations, whatever the hidden box shows.
            get { return _hasLocations && !locationsCheckBox.Checked; }
        }

        public bool RemoveKeywords
        {
            // False when the import has no keywords, whatever the hidden box shows.
            get { return _hasKeywords && !keywordsCheckBox.Checked; }
        }

        public override void Localize()
        {
            LocalizationSupport.LocalizeControls(this, keywordsCheckBox, locationsCheckBox, referencesLabel,
                                                               okButton, cancelledButton);

            var checkedReferences = _importForm.GetCheckedReferences();
            var importedReferences = _importForm.GetImportedReferences();

            additionalDataLabel.Text = ControlTexts.AcceptImportDialog_additionalDataTextEditor;
            // FormatSmart receives the count of each owner list, so the texts match the lists
            // OnLoad compares.
            allRadioButton.Text = System.StringUtility.FormatSmart(ControlTexts.AcceptImportDialog_ImportSelectionAll_Smart, importedReferences.Count());
            selectedRadioButton.Text = System.StringUtility.FormatSmart(ControlTexts.AcceptImportDialog_ImportSelectionChecked_Smart, checkedReferences.Count());

            Text = ProductName;

            base.Localize();
        }
        #endregion
    }

    partial class AcceptImportDialog
    {
        #region Fields

        private ZenlaNia.Controls.Button okButton;
        private ZenlaNia.Controls.Button cancelledButton;
        private System.Windows.Forms.Panel contentPanel;
        private ZenlaNia.Controls.RadioButton allRadioButton;
        private ZenlaNia.Controls.RadioButton selectedRadioButton;
        private ZenlaNia.Controls.CheckBox locationsCheckBox;
        private ZenlaNia.Controls.CheckBox keywordsCheckBox;
        private ZenlaNia.Controls.Label referencesLabel;
        private ZenlaNia.Controls.Label additionalDataLabel;
        private System.Windows.Forms.Panel additionalDataPanel;
        private System.Windows.Forms.Panel referencesPanel;

        #endregion

        private void InitializeComponent()
        {
            this.okButton = new ZenlaNia.Controls.Button();
            this.cancelledButton = new ZenlaNia.Controls.Button();
            this.contentPanel = new System.Windows.Forms.Panel();
            this.additionalDataPanel = new System.Windows.Forms.Panel();
            this.additionalDataLabel = new ZenlaNia.Controls.Label();
            this.keywordsCheckBox = new ZenlaNia.Controls.CheckBox();
            this.locationsCheckBox = new ZenlaNia.Controls.CheckBox();
            this.referencesPanel = new System.Windows.Forms.Panel();
            this.referencesLabel = new ZenlaNia.Controls.Label();
            this.selectedRadioButton = new ZenlaNia.Controls.RadioButton();
            this.allRadioButton = new ZenlaNia.Controls.RadioButton();
            this.contentPanel.SuspendLayout();
            this.additionalDataPanel.SuspendLayout();
            this.referencesPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(187, 203);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(85, 23);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "OK";
            // 
            // cancelledButton
            // 
            this.cancelledButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelledButton.Location = new System.Drawing.Point(278, 203);
            this.cancelledButton.Name = "cancelledButton";
            this.cancelledButton.Size = new System.Drawing.Size(85, 23);
            this.cancelledButton.TabIndex = 3;
            this.cancelledButton.Text = "Cancel";
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.additionalDataPanel);
            this.contentPanel.Controls.Add(this.referencesPanel);
            this.contentPanel.Controls.Add(this.okButton);
            this.contentPanel.Controls.Add(this.cancelledButton);
            this.contentPanel.Cursor = System.Windows.Forms.Cursors.Default;
            this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPanel.Location = new System.Drawing.Point(20, 20);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Size = new System.Drawing.Size(363, 226);
            this.contentPanel.TabIndex = 0;
            // 
            // additionalDataPanel
            // 
            this.additionalDataPanel.Controls.Add(this.additionalDataLabel);
            this.additionalDataPanel.Controls.Add(this.keywordsCheckBox);
            this.additionalDataPanel.Controls.Add(this.locationsCheckBox);
            this.additionalDataPanel.Location = new System.Drawing.Point(0, 100);
            this.additionalDataPanel.Name = "additionalDataPanel";
            this.additionalDataPanel.Size = new System.Drawing.Size(363, 100);
            this.additionalDataPanel.TabIndex = 1;
            // 
            // additionalDataLabel
            // 
            this.additionalDataLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.additionalDataLabel.AutoSize = false;
            this.additionalDataLabel.Location = new System.Drawing.Point(-3, -1);
            this.additionalDataLabel.Name = "additionalDataLabel";
            this.additionalDataLabel.Size = new System.Drawing.Size(366, 47);
            this.additionalDataLabel.Style = ZenlaNia.Controls.LabelStyle.Heading;
            this.additionalDataLabel.TabIndex = 0;
            this.additionalDataLabel.Text = "Welche Daten möchten Sie zusätzlich zu den Titelangaben importieren?";
            // 
            // keywordsCheckBox
            // 
            this.keywordsCheckBox.AutoSize = true;
            this.keywordsCheckBox.Location = new System.Drawing.Point(0, 53);
            this.keywordsCheckBox.Name = "keywordsCheckBox";
            this.keywordsCheckBox.Size = new System.Drawing.Size(95, 19);
            this.keywordsCheckBox.TabIndex = 1;
            this.keywordsCheckBox.Text = "Schlagwörter";
            this.keywordsCheckBox.UseVisualStyleBackColor = true;
            // 
            // locationsCheckBox
            // 
            this.locationsCheckBox.AutoSize = true;
            this.locationsCheckBox.Location = new System.Drawing.Point(0, 78);
            this.locationsCheckBox.Name = "locationsCheckBox";
            this.locationsCheckBox.Size = new System.Drawing.Size(77, 19);
            this.locationsCheckBox.TabIndex = 2;
            this.locationsCheckBox.Text = "Standorte";
            this.locationsCheckBox.UseVisualStyleBackColor = true;
            // 
            // referencesPanel
            // 
            this.referencesPanel.Controls.Add(this.referencesLabel);
            this.referencesPanel.Controls.Add(this.selectedRadioButton);
            this.referencesPanel.Controls.Add(this.allRadioButton);
            this.referencesPanel.Location = new System.Drawing.Point(0, 0);
            this.referencesPanel.Name = "referencesPanel";
            this.referencesPanel.Size = new System.Drawing.Size(363, 84);
            this.referencesPanel.TabIndex = 0;
            // 
            // referencesLabel
            // 
            this.referencesLabel.Location = new System.Drawing.Point(-3, 0);
            this.referencesLabel.Name = "referencesLabel";
            this.referencesLabel.Size = new System.Drawing.Size(277, 21);
            this.referencesLabel.Style = ZenlaNia.Controls.LabelStyle.Heading;
            this.referencesLabel.TabIndex = 0;
            this.referencesLabel.Text = "Welche Titel möchten Sie importieren?";
            // 
            // selectedRadioButton
            // 
            this.selectedRadioButton.AutoSize = true;
            this.selectedRadioButton.Location = new System.Drawing.Point(0, 30);
            this.selectedRadioButton.Name = "selectedRadioButton";
            this.selectedRadioButton.Size = new System.Drawing.Size(150, 19);
            this.selectedRadioButton.TabIndex = 1;
            this.selectedRadioButton.TabStop = true;
            this.selectedRadioButton.Text = "Die x angekreuzten Titel";
            this.selectedRadioButton.UseVisualStyleBackColor = true;
            // 
            // allRadioButton
            // 
            this.allRadioButton.AutoSize = true;
            this.allRadioButton.Location = new System.Drawing.Point(0, 55);
            this.allRadioButton.Name = "allRadioButton";
            this.allRadioButton.Size = new System.Drawing.Size(79, 19);
            this.allRadioButton.TabIndex = 2;
            this.allRadioButton.TabStop = true;
            this.allRadioButton.Text = "Alle x Titel";
            this.allRadioButton.UseVisualStyleBackColor = true;
            // 
            // AcceptImportDialog
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelledButton;
            this.ClientSize = new System.Drawing.Size(403, 256);
            this.Controls.Add(this.contentPanel);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AcceptImportDialog";
            this.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Citavi";
            this.contentPanel.ResumeLayout(false);
            this.additionalDataPanel.ResumeLayout(false);
            this.additionalDataPanel.PerformLayout();
            this.referencesPanel.ResumeLayout(false);
            this.referencesPanel.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
