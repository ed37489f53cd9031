using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Controls;
using System;
using System.Drawing;
using System.Windows.Forms;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
    public class ReferenceIdentifierDownloadOptionsDialog : ProjectShellForm
    {
        #region Control Declarations

        private ZenlaNia.Controls.Button okButton;
        private ZenlaNia.Controls.Button cancelledButton;
        private ZenlaNia.Controls.CheckBox coverDownloadCheckBox;
        private ZenlaNia.Controls.RadioButton overrideReferenceRadioButton;
        private ZenlaNia.Controls.RadioButton completeReferenceRadioButton;
        private System.Windows.Forms.Panel contentPanel;
        private ZenlaNia.Controls.CheckBox isbnDownloadLocationsCheckBox;
        private ZenlaNia.Controls.CheckBox isbnDownloadKeywordsCheckBox;
        private ReferenceIdentifierType _referenceIdentifierType;
        #endregion

        #region Designer generated code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
        private void InitializeComponent()
        {
            this.okButton = new ZenlaNia.Controls.Button();
            this.cancelledButton = new ZenlaNia.Controls.Button();
            this.coverDownloadCheckBox = new ZenlaNia.Controls.CheckBox();
            this.completeReferenceRadioButton = new ZenlaNia.Controls.RadioButton();
            this.overrideReferenceRadioButton = new ZenlaNia.Controls.RadioButton();
            this.contentPanel = new System.Windows.Forms.Panel();
            this.isbnDownloadKeywordsCheckBox = new ZenlaNia.Controls.CheckBox();
            this.isbnDownloadLocationsCheckBox = new ZenlaNia.Controls.CheckBox();
            this.contentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(144, 145);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(85, 23);
            this.okButton.TabIndex = 3;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(okButton_Click);
            // 
            // cancelledButton
            // 
            this.cancelledButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelledButton.Location = new System.Drawing.Point(235, 145);
            this.cancelledButton.Name = "cancelledButton";
            this.cancelledButton.Size = new System.Drawing.Size(85, 23);
            this.cancelledButton.TabIndex = 4;
            this.cancelledButton.Text = "Cancel";
            // 
            // coverDownloadCheckBox
            // 
            this.coverDownloadCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.coverDownloadCheckBox.Checked = true;
            this.coverDownloadCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.coverDownloadCheckBox.Location = new System.Drawing.Point(0, 50);
            this.coverDownloadCheckBox.Name = "coverDownloadCheckBox";
            this.coverDownloadCheckBox.Size = new System.Drawing.Size(320, 25);
            this.coverDownloadCheckBox.TabIndex = 2;
            this.coverDownloadCheckBox.Text = "Cover herunterladen";
            // 
            // completeReferenceRadioButton
            // 
            this.completeReferenceRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.completeReferenceRadioButton.Checked = true;
            this.completeReferenceRadioButton.Location = new System.Drawing.Point(0, 0);
            this.completeReferenceRadioButton.Name = "completeReferenceRadioButton";
            this.completeReferenceRadioButton.Size = new System.Drawing.Size(320, 25);
            this.completeReferenceRadioButton.TabIndex = 0;
            this.completeReferenceRadioButton.TabStop = true;
            this.completeReferenceRadioButton.Text = "Titelangaben ergänzen (nur falls abweichend)";
            // 
            // overrideReferenceRadioButton
            // 
            this.overrideReferenceRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.overrideReferenceRadioButton.Location = new System.Drawing.Point(0, 25);
            this.overrideReferenceRadioButton.Name = "overrideReferenceRadioButton";
            this.overrideReferenceRadioButton.Size = new System.Drawing.Size(320, 25);
            this.overrideReferenceRadioButton.TabIndex = 1;
            this.overrideReferenceRadioButton.Text = "Titelangaben überschreiben";
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.isbnDownloadKeywordsCheckBox);
            this.contentPanel.Controls.Add(this.isbnDownloadLocationsCheckBox);
            this.contentPanel.Controls.Add(this.cancelledButton);
            this.contentPanel.Controls.Add(this.okButton);
            this.contentPanel.Controls.Add(this.coverDownloadCheckBox);
            this.contentPanel.Controls.Add(this.overrideReferenceRadioButton);
            this.contentPanel.Controls.Add(this.completeReferenceRadioButton);
            this.contentPanel.Cursor = System.Windows.Forms.Cursors.Default;
            this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPanel.Location = new System.Drawing.Point(20, 20);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Size = new System.Drawing.Size(320, 170);
            this.contentPanel.TabIndex = 0;
            // 
            // isbnDownloadKeywordsCheckBox
            // 
            this.isbnDownloadKeywordsCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.isbnDownloadKeywordsCheckBox.Checked = true;
            this.isbnDownloadKeywordsCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.isbnDownloadKeywordsCheckBox.Location = new System.Drawing.Point(0, 100);
            this.isbnDownloadKeywordsCheckBox.Name = "isbnDownloadKeywordsCheckBox";
            this.isbnDownloadKeywordsCheckBox.Size = new System.Drawing.Size(320, 25);
            this.isbnDownloadKeywordsCheckBox.TabIndex = 4;
            this.isbnDownloadKeywordsCheckBox.Text = "Schlagwörter herunterladen";
            // 
            // isbnDownloadLocationsCheckBox
            // 
            this.isbnDownloadLocationsCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.isbnDownloadLocationsCheckBox.Checked = true;
            this.isbnDownloadLocationsCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.isbnDownloadLocationsCheckBox.Location = new System.Drawing.Point(0, 75);
            this.isbnDownloadLocationsCheckBox.Name = "isbnDownloadLocationsCheckBox";
            this.isbnDownloadLocationsCheckBox.Size = new System.Drawing.Size(320, 25);
            this.isbnDownloadLocationsCheckBox.TabIndex = 3;
            this.isbnDownloadLocationsCheckBox.Text = "Standortangaben herunterladen";
            // 
            // ReferenceIdentifierDownloadOptionsDialog
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelledButton;
            this.ClientSize = new System.Drawing.Size(360, 200);
            this.Controls.Add(this.contentPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReferenceIdentifierDownloadOptionsDialog";
            this.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ISBN Download";
            this.contentPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Overrides

        protected override void OnLoad(EventArgs e)
        {
            isbnDownloadKeywordsCheckBox.Checked = Program.Engine.Settings.DataExchange.IsbnDownloadKeywords;
            isbnDownloadLocationsCheckBox.Checked = Program.Engine.Settings.DataExchange.IsbnDownloadLocations;
            coverDownloadCheckBox.Checked = Program.Engine.Settings.DataExchange.AutoDownloadCover;

            if (Program.Engine.Settings.DataExchange.ReferenceIdentifierDownloadBehaviour == ReferenceIdentifierDownloadBehaviour.FillUp)
                completeReferenceRadioButton.Checked = true;
            else
                overrideReferenceRadioButton.Checked = true;

            switch (_referenceIdentifierType)
            {
                case ReferenceIdentifierType.Doi:
                case ReferenceIdentifierType.Arxiv:
                case ReferenceIdentifierType.BibCode:
                    isbnDownloadKeywordsCheckBox.Visible = false;
                    isbnDownloadLocationsCheckBox.Visible = false;
                    coverDownloadCheckBox.Visible = false;
                    Height -= 60;
                    break;
                case ReferenceIdentifierType.Isbn:
                    // Nothing to do
                    break;
                case ReferenceIdentifierType.PubMedId:
                    isbnDownloadLocationsCheckBox.Visible = false;
                    coverDownloadCheckBox.Visible = false;
                    isbnDownloadKeywordsCheckBox.Location = coverDownloadCheckBox.Location;
                    Height -= 40;
                    break;
                case ReferenceIdentifierType.PmcId:
                    // Nothing to do
                    break;
            }

            base.OnLoad(e);
        }
        #endregion

        #region Constructors
        public ReferenceIdentifierDownloadOptionsDialog(ProjectShellForm owner, ReferenceIdentifierType referenceIdentifierType) : base(owner)
        {
            InitializeComponent();
            _referenceIdentifierType = referenceIdentifierType;
        }
        #endregion

        #region Properties
        internal bool DownloadCover => coverDownloadCheckBox.Checked;
        internal bool DownloadLocations => isbnDownloadLocationsCheckBox.Checked;
        internal bool DownloadKeywords => isbnDownloadKeywordsCheckBox.Checked;
        internal ReferenceIdentifierDownloadBehaviour DownloadBehaviour => completeReferenceRadioButton.Checked ? ReferenceIdentifierDownloadBehaviour.FillUp : ReferenceIdentifierDownloadBehaviour.Overwrite;
        #endregion

        #region Methods
        void Accept()
        {
            Program.Engine.Settings.DataExchange.ReferenceIdentifierDownloadBehaviour = completeReferenceRadioButton.Checked ? ReferenceIdentifierDownloadBehaviour.FillUp : ReferenceIdentifierDownloadBehaviour.Overwrite;
        }
        #endregion

        #region Localization
        public override void Localize()
        {
            LocalizationSupport.LocalizeControls(this, new System.Windows.Forms.Control[]
            {
                completeReferenceRadioButton,
                overrideReferenceRadioButton,
                coverDownloadCheckBox,
                isbnDownloadLocationsCheckBox,
                isbnDownloadKeywordsCheckBox,
                okButton,
                cancelledButton
            });
           
            base.Localize();

            if (_referenceIdentifierType == ReferenceIdentifierType.Isbn)
                Text = FormTexts.ReferenceIdentifierDownloadOptionsDialog_Isbn;
            if (_referenceIdentifierType == ReferenceIdentifierType.PubMedId)
                Text = FormTexts.ReferenceIdentifierDownloadOptionsDialog_PubMedId;
            if (_referenceIdentifierType == ReferenceIdentifierType.Doi)
                Text = FormTexts.ReferenceIdentifierDownloadOptionsDialog_Doi;

            if (System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == "es")
            {
                // Give 100 pixels more space
                Width += Control2.ScaleX(100);
            }
        }
        #endregion

        #region Events

        private void okButton_Click(object sender, EventArgs e)
        {
            Accept();
        }
        #endregion
    }
}
