/*
 * Gates AI features behind acceptance of terms of use, using a tri-state flag on CitaviAccount
 * that is shared by the static entry point and the dialog's OK handler. EnsureAcceptedAsync
 * returns true at once when the flag is true, asks the server only when it is null, and otherwise
 * shows this modal dialog. Inside the dialog, OK stays disabled until the checkbox is checked and
 * the terms link has been clicked. Clicking OK tries to record acceptance on the server and then
 * closes with OK either way.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Controls;
using ZenlaNia.Desktop.Services;
using ZenlaNia.Resources;
using Button = ZenlaNia.Controls.Button;
using CheckBox = ZenlaNia.Controls.CheckBox;
using Label = ZenlaNia.Controls.Label;

#endregion

namespace ZenlaNia.Citavi.Shell
{
    public class AiTermsOfUseDialog : FormBase
    {
        private string _licenseKey;
        private string _userId;
        /// <summary>
        /// Set only by the link handler and never reset, so it stays true for the rest of the
        /// dialog's life.
        /// </summary>
        private bool _isLinkClicked;

        private Button oKButton;
        private Button cancelButton;
        private CheckBox checkBox;
        private Label label1;
        private LinkLabel linkLabel1;
        private IContainer components = null;

        #region Constructors

        public AiTermsOfUseDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The license key and user id are kept for the server call made when OK is clicked.
        /// </summary>
        public AiTermsOfUseDialog(string licenseKey, string userId) : this()
        {
            _licenseKey = licenseKey;
            _userId = userId;
        }

        #endregion

        #region Methods

        /// <summary>
        /// A false flag skips the server and goes straight to the dialog. Example: flag null,
        /// server says not accepted, so the flag becomes false and the dialog is shown; the next
        /// call skips the server.
        /// </summary>
        public static async Task<bool> EnsureAcceptedAsync(string licenseKey, string userId, IWin32Window owner = null)
        {
            // 1. Check local flag first (fastest)
            if (Citavi.Licensing.CitaviAccount.AiTermsAccepted == true)
            {
                return true;
            }

            // 2. If local is unknown (null), check server non-blocking
            try
            {
                if (Citavi.Licensing.CitaviAccount.AiTermsAccepted == null)
                {
                    var acceptanceStatus = await AiApiService.Instance.CheckTermsAcceptanceAsync(licenseKey, userId);
                    // A null status counts as not accepted.
                    if (acceptanceStatus?.Accepted == true)
                    {
                        Citavi.Licensing.CitaviAccount.AiTermsAccepted = true;
                        return true;
                    }

                    // Update local status to false if server returned not accepted
                    Citavi.Licensing.CitaviAccount.AiTermsAccepted = false;
                }
            }
            catch (Exception ex)
            {
                // The flag is not written on this path, so a null flag stays null and the next
                // call queries the server again.
                Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Eat);
                // If server check fails, we'll show the dialog below
            }

            // 3. Show dialog if we didn't return above
            var result = DialogResult.Cancel;
            // Invoke runs creation and display on the owner's UI thread and blocks this thread
            // until the dialog closes; the lambda writes the result back through the captured
            // variable.
            if (owner is Control c && c.InvokeRequired)
            {
                c.Invoke(new Action(() =>
                {
                    var dialog = new AiTermsOfUseDialog(licenseKey, userId);
                    result = dialog.ShowDialog(owner);
                }));
            }
            else
            {
                var dialog = new AiTermsOfUseDialog(licenseKey, userId);
                // With no owner, the dialog is shown unowned.
                result = owner != null ? dialog.ShowDialog(owner) : dialog.ShowDialog();
            }

            if (result == DialogResult.OK)
            {
                // Status update is handled in oKButton_Click, 
                // but it is set here as well.
                Citavi.Licensing.CitaviAccount.AiTermsAccepted = true;
            }

            return result == DialogResult.OK;
        }


        #endregion

        #region Event Methods

        #region Button

        private void AiPrivacyDialog_Load(object sender, EventArgs e)
        {
            // The link cannot have been clicked yet, so this disables OK on load.
            oKButton.Enabled = checkBox.Checked && _isLinkClicked;
        }

        /// <summary>
        /// The dialog stays open while both server calls are awaited. Any exception is logged and
        /// swallowed.
        /// </summary>
        private async void oKButton_Click(object sender, EventArgs e) 
        {
            try
            {
                var termsInfo = await AiApiService.Instance.GetTermsOfUseInfoAsync();
                if (termsInfo != null)
                {
                    bool success = await AiApiService.Instance.RecordTermsAcceptanceAsync(_licenseKey, _userId, termsInfo.Version);
                    if (success)
                    {
                        Citavi.Licensing.CitaviAccount.AiTermsAccepted = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Eat);
            }

            // OK is returned even when recording failed or terms info was null.
            DialogResult = DialogResult.OK;
            Close();
        }

        #endregion

        #region CheckBox

        private void checkBox_CheckedChanged(object sender, EventArgs e)
        {
            oKButton.Enabled = checkBox.Checked && _isLinkClicked;
        }

        #endregion

        #region Links

        private void linkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) 
        { 
            // Hardcoded URL access
            System.Diagnostics.Process.Start("https://legal.example/ai-terms/");
            _isLinkClicked = true;
            // Same enable rule as the checkbox handler, so either order of check and click enables
            // OK.
            oKButton.Enabled = checkBox.Checked && _isLinkClicked;
        }

        #endregion

        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each Text is assigned after ApplyResources, so these strings replace any resource text.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(AiTermsOfUseDialog));
            this.oKButton = new Button();
            this.cancelButton = new Button();
            this.checkBox = new CheckBox();
            this.label1 = new Label();
            this.linkLabel1 = new LinkLabel();
            this.SuspendLayout();
            // 
            // oKButton
            // 
            resources.ApplyResources(this.oKButton, "oKButton");
            this.oKButton.Name = "oKButton";
            this.oKButton.UseVisualStyleBackColor = true;
            this.oKButton.Click += new EventHandler(this.oKButton_Click);
            this.oKButton.Text = ControlTexts.okButton;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Text = ControlTexts.CancelButton;
            // 
            // checkBox
            // 
            resources.ApplyResources(this.checkBox, "checkBox");
            this.checkBox.Name = "checkBox";
            this.checkBox.UseVisualStyleBackColor = true;
            this.checkBox.CheckedChanged += new EventHandler(this.checkBox_CheckedChanged);
            this.checkBox.Text = Strings.AITermsChkBoxText;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.label1.Text = Strings.AITermsChkBoxConfirm;
            this.label1.AutoSize = true;
            this.label1.AutoEllipsis = false;
            this.label1.MaximumSize = new Size(620, 35);
            // 
            // linkLabel1
            // 
            resources.ApplyResources(this.linkLabel1, "linkLabel1");
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.TabStop = true;
            this.linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel_LinkClicked);
            this.linkLabel1.Text = Strings.AITermsLinkLabel;
            // 
            // AiTermsOfUseDialog
            // 
            this.AcceptButton = this.oKButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.checkBox);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.oKButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.Name = "AiTermsOfUseDialog";
            this.Size = new Size(630, 240);
            this.Load += new EventHandler(this.AiPrivacyDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
