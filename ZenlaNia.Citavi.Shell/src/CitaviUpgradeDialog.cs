/*
 * Shows an upgrade information web page in a dialog, sizes the dialog to fit that page, and
 * remembers whether the user wants the notice again. The constructor loads the page. When the page
 * finishes loading, the dialog is resized and centred, and _complete is set. From then on, every
 * navigation inside the browser is cancelled, and http or https links open through the operating
 * system's default handler. On closing, the checkbox state is saved to the program settings.
 */
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    public class CitaviUpgradeDialog : ProjectShellForm
    {
        private CitaviSetupInfo _upgradeInfo;
        /// <summary>
        /// Stays false until the first page has finished loading. While false, navigation inside
        /// the browser is allowed; after that it is blocked.
        /// </summary>
        private bool _complete;
        private Panel contentPanel;
        private ZenlaNia.Controls.Button closeButton;
        private ZenlaNia.Controls.CheckBox dontShowMessageAgainCheckBox;
        private WebBrowser webBrowser;
        private IContainer components = null;
        #region Overrides
        protected override void OnClosing(CancelEventArgs e)
        {
            // A checked box means "don't show again", so the setting stores the opposite value.
            Program.Settings.Warnings.UpgradeAvailable = !dontShowMessageAgainCheckBox.Checked;
            base.OnClosing(e);
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Constructor
        public CitaviUpgradeDialog(ProjectShellForm dialogOwner, CitaviSetupInfo upgradeInfo)
            : base(dialogOwner)
        {
            this.InitializeComponent();
            this._upgradeInfo = upgradeInfo;
            // The first Navigating event passes because _complete is still false.
            this.webBrowser.Navigate(this._upgradeInfo.InfoUrl);
        }

        public override void Localize()
        {
            LocalizationSupport.LocalizeControls(this, new Control[] { this.closeButton });
            this.dontShowMessageAgainCheckBox.Text = ControlTexts.CitaviMessageBox_dontShowMessageAgainCheckBox;
            base.Localize();
        }

        private void webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Each size is the page's full scroll size, plus the browser margin (3 + 10 = 13
            // vertically), plus 100 DPI-scaled pixels for the checkbox, button and padding.
            int height = this.webBrowser.Document.Body.ScrollRectangle.Height + this.webBrowser.Margin.Vertical + Control2.ScaleY(100);
            int width = this.webBrowser.Document.Body.ScrollRectangle.Width + this.webBrowser.Margin.Horizontal + Control2.ScaleX(100);
            var screen = Screen.FromHandle(this.Handle);
            // Centres the dialog on the working area. If the dialog is wider than the screen, x
            // goes negative and is clamped: 2000 wide on 1920 gives -40, so x becomes 0.
            int x = screen.WorkingArea.Width / 2 - width / 2;
            if (x < 0) x = 0;
            int y = screen.WorkingArea.Height / 2 - height / 2;
            if (y < 0) y = 0;

            this.Location = new Point(x, y);
            this.Size = new Size(width, height);
            _complete = true;
        }

        private void webBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            if (_complete == false)
            {
                // Hook to allow the navigation to the UpgradeInfo URL
            }
            else
            {
                // Links are never followed inside the control. Only absolute http or https URLs
                // are opened externally; all others are dropped.
                e.Cancel = true;
                if (e.Url != null && e.Url.IsAbsoluteUri &&
                    (e.Url.Scheme == Uri.UriSchemeHttp || e.Url.Scheme == Uri.UriSchemeHttps))
                {
                    var processStartInfo = new ProcessStartInfo(e.Url.AbsoluteUri);
                    Process.Start(processStartInfo);
                }
            }
        }
        #endregion

        #region Designer
        /// <summary>
        /// closeButton is both the CancelButton and a Cancel result, so Esc or a click closes the
        /// dialog and OnClosing runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.contentPanel = new Panel();
            this.webBrowser = new WebBrowser();
            this.dontShowMessageAgainCheckBox = new ZenlaNia.Controls.CheckBox();
            this.closeButton = new ZenlaNia.Controls.Button();
            this.contentPanel.SuspendLayout();
            this.SuspendLayout();
            //
            // contentPanel
            //
            this.contentPanel.Controls.Add(this.webBrowser);
            this.contentPanel.Controls.Add(this.dontShowMessageAgainCheckBox);
            this.contentPanel.Controls.Add(this.closeButton);
            this.contentPanel.Dock = DockStyle.Fill;
            this.contentPanel.Location = new Point(20, 20);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Size = new Size(594, 481);
            this.contentPanel.TabIndex = 0;
            //
            // webBrowser
            //
            this.webBrowser.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.webBrowser.Location = new Point(0, 0);
            this.webBrowser.Margin = new Padding(3, 3, 3, 10);
            this.webBrowser.MinimumSize = new Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.ScriptErrorsSuppressed = true;
            this.webBrowser.ScrollBarsEnabled = false;
            this.webBrowser.Size = new Size(594, 448);
            this.webBrowser.TabIndex = 9;
            this.webBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(this.webBrowser_DocumentCompleted);
            this.webBrowser.Navigating += new WebBrowserNavigatingEventHandler(this.webBrowser_Navigating);
            //
            // dontShowMessageAgainCheckBox
            //
            this.dontShowMessageAgainCheckBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.dontShowMessageAgainCheckBox.AutoSize = true;
            this.dontShowMessageAgainCheckBox.Location = new Point(0, 458);
            this.dontShowMessageAgainCheckBox.Margin = new Padding(0);
            this.dontShowMessageAgainCheckBox.Name = "dontShowMessageAgainCheckBox";
            this.dontShowMessageAgainCheckBox.Size = new Size(216, 19);
            this.dontShowMessageAgainCheckBox.TabIndex = 8;
            this.dontShowMessageAgainCheckBox.Text = "Diese Meldung nicht mehr anzeigen";
            //
            // closeButton
            //
            this.closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.closeButton.DialogResult = DialogResult.Cancel;
            this.closeButton.Location = new Point(509, 458);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new Size(85, 23);
            this.closeButton.TabIndex = 7;
            this.closeButton.Text = "Schliessen";
            //
            // CitaviUpgradeDialog
            //
            this.CancelButton = this.closeButton;
            this.ClientSize = new Size(634, 511);
            this.Controls.Add(this.contentPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(450, 250);
            this.Name = "CitaviUpgradeDialog";
            this.Padding = new Padding(20, 20, 20, 10);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
