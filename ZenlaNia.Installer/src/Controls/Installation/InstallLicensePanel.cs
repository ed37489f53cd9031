/*
 * Wizard page that shows the license agreement as read-only rich text. The constructor attaches
 * LicenseRichTextBoxProc to the text box's window, so the messages that class filters never reach
 * the box. Activate and Localize both reload the text in German or English, chosen from the UI
 * culture.
 */
using System.Windows.Forms;

namespace ZenlaNia.Installer.Controls.Installation
{
    class InstallLicensePanel : PanelBase
    {
        #region Fields

        private System.ComponentModel.IContainer components;
        private RichTextBox licenseRichTextBox;
        private Panel licenceBorderPanel;

        #endregion

        #region Constructors

        internal InstallLicensePanel() : this(null)
        {
        }

        internal InstallLicensePanel(ZenlaNia.Installer.Forms.FormBase parent)
            : base(parent)
        {
            InitializeComponent();
            Custom.LicenseRichTextBoxProc proc = new Custom.LicenseRichTextBoxProc();
            // Reading Handle creates the native window if it does not exist yet, which lets the
            // hook attach during construction.
            proc.ApplyWndProc(this.LicenseRichTextBox.Handle);
        }

        #endregion

        #region Properties

        internal RichTextBox LicenseRichTextBox
        {
            get
            {
                return this.licenseRichTextBox;
            }
        }

        #endregion

        #region Internal Overridden Methods

        internal override void Activate()
        {
            try
            {
                // Any UI culture whose two-letter code is "de" gets the German RTF; every other
                // culture gets English. A failure while assigning Rtf is swallowed and leaves the
                // previous content in place.
                if (System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == "de")
                    this.licenseRichTextBox.Rtf = Properties.Resources.License;
                else
                    this.licenseRichTextBox.Rtf = Properties.Resources.License_en;
            }
            catch
            {
            }
            base.Activate();
        }

        internal override void Localize()
        {
            try
            {
                if (System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == "de")
                    this.licenseRichTextBox.Rtf = Properties.Resources.License;
                else
                    this.licenseRichTextBox.Rtf = Properties.Resources.License_en;
            }
            catch
            {
            }

        }

        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// A gray panel with 1-pixel padding around a docked, borderless text box draws a 1-pixel
        /// gray frame around the license text.
        /// </summary>
        private void InitializeComponent()
        {
            this.licenseRichTextBox = new RichTextBox();
            this.licenceBorderPanel = new Panel();
            this.licenceBorderPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // licenseRichTextBox
            // 
            this.licenseRichTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.licenseRichTextBox.BorderStyle = BorderStyle.None;
            this.licenseRichTextBox.Dock = DockStyle.Fill;
            this.licenseRichTextBox.Location = new System.Drawing.Point(1, 1);
            this.licenseRichTextBox.Margin = new Padding(1);
            this.licenseRichTextBox.Name = "licenseRichTextBox";
            this.licenseRichTextBox.ReadOnly = true;
            this.licenseRichTextBox.Size = new System.Drawing.Size(366, 231);
            this.licenseRichTextBox.TabIndex = 1;
            this.licenseRichTextBox.TabStop = false;
            this.licenseRichTextBox.Text = "";
            // 
            // licenceBorderPanel
            // 
            this.licenceBorderPanel.BackColor = System.Drawing.Color.Gray;
            this.licenceBorderPanel.Controls.Add(this.licenseRichTextBox);
            this.licenceBorderPanel.Dock = DockStyle.Fill;
            this.licenceBorderPanel.Location = new System.Drawing.Point(3, 1);
            this.licenceBorderPanel.Name = "licenceBorderPanel";
            this.licenceBorderPanel.Padding = new Padding(1);
            this.licenceBorderPanel.Size = new System.Drawing.Size(368, 233);
            this.licenceBorderPanel.TabIndex = 2;
            // 
            // InstallLicensePanel
            // 
            this.Controls.Add(this.licenceBorderPanel);
            this.Name = "InstallLicensePanel";
            this.Padding = new Padding(3, 1, 1, 1);
            this.Size = new System.Drawing.Size(372, 235);
            this.licenceBorderPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
