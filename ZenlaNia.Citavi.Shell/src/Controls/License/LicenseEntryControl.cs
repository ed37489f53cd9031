/*
 * Shows one license as a card: a bold name label plus a top-to-bottom panel of rows that is
 * rebuilt from License when the control loads. The constructor stores the license, and OnLoad then
 * calls CreateNameValueControls, which picks rows by license type and account type. It adds
 * name/value rows, red warnings and formatted link labels, and may grey out the entry. With no
 * license, it shows an offline notice based on CitaviEngine.LicenseManager instead. Link clicks on
 * the offline login label go out through LinkClickedForwarded.
 */
using Infragistics.Win.FormattedLinkLabel;
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using Strings = ZenlaNia.Resources.ControlTexts;
using LinkClickedEventArgs = Infragistics.Win.FormattedLinkLabel.LinkClickedEventArgs;
using LinkClickedEventHandler = Infragistics.Win.FormattedLinkLabel.LinkClickedEventHandler;

namespace ZenlaNia.Citavi.Shell.Controls.License
{
    public partial class LicenseEntryControl : CitaviUserControl
	{
		#region Properties

		public Licensing.CitaviLicense License { get; private set; }

		#endregion

		#region Events

		/// <summary>
		/// Raised only for the login link added when there is no license, after that link's default
		/// opening has been turned off.
		/// </summary>
		public event LinkClickedEventHandler LinkClickedForwarded;

		/// <summary>
		/// Does nothing when there are no subscribers; otherwise it passes the handler call to
		/// Environment.SendEvent as a callback instead of calling it directly.
		/// </summary>
		protected virtual void OnLinkClickedForwarded(LinkClickedEventArgs e)
		{
			if (LinkClickedForwarded != null) Environment.SendEvent(new SendOrPostCallback((p) => LinkClickedForwarded(this, e)));
		}

		#endregion

		#region Override

        protected override void OnLoad(EventArgs e)
        {
            //Default values
            licenseNameLabel.Text = string.Empty;
            BackColor = KnownColors.Blue;
            // A null License leaves the label empty here; CreateNameValueControls may then set a
            // fixed offline title.
            licenseNameLabel.Text = License?.GetLabel();
            CreateNameValueControls();
            base.OnLoad(e);
        }

        #endregion

        #region Methods

        /// <summary>
        /// License must be set before OnLoad runs, because OnLoad reads it to build every row.
        /// </summary>
        public LicenseEntryControl(Licensing.CitaviLicense license)
        {
            InitializeComponent();
            License = license;
        }

        private void AddNameValueControl(string name, string value)
        {
            contentFlowLayoutPanel.Controls.Add(new NameValueControl() { Description = name, Value = value });
        }

        private void AddExpiry()
        {
            // With no expiry date, the row shows the no-expiry text instead of a date.
            if (License.ExpiryDate != null)
            {
                AddNameValueControl(Strings.LicenseDialog_expiryDateLabel, License.ExpiryDate.Value.ToShortDateString());
            }
            else
            {
                AddNameValueControl(Strings.LicenseDialog_expiryDateLabel, Strings.LicenseDialog_noExpiryText);
            }
        }

        /// <summary>
        /// Warnings are red and set through Text, while AddFormattedLinkLabel sets Value so link
        /// markup works. The width is capped at 585 scaled pixels and AutoSize grows the height as
        /// text wraps.
        /// </summary>
        private void AddWarning(string text, bool addMarginTop)
        {
            ZenlaNia.Controls.FormattedLinkLabel l = new ZenlaNia.Controls.FormattedLinkLabel();
            l.Appearance.ForeColor = System.Drawing.Color.Red;
            l.Appearance.TextVAlign = Infragistics.Win.VAlign.Bottom;
            l.Padding = new System.Drawing.Size(0, 0);
            if (addMarginTop) l.Margin = new Padding(0, 10.ScaleY(), 0, 0);
            l.Text = text;
            l.MaximumSize = new System.Drawing.Size(585.ScaleX(), 0);
            l.AutoSize = true;
            contentFlowLayoutPanel.Controls.Add(l);
        }

        /// <summary>
        /// The margin is set on both branches, so stacked labels sit flush unless addMarginTop asks
        /// for a 10-pixel scaled gap. onLinkClicked is attached only when given.
        /// </summary>
        private void AddFormattedLinkLabel(string value, bool addMarginTop, bool bold = false, LinkClickedEventHandler onLinkClicked = null)
        {
            ZenlaNia.Controls.FormattedLinkLabel l = new ZenlaNia.Controls.FormattedLinkLabel();
            l.Padding = new System.Drawing.Size(0, 0);
            if (addMarginTop) l.Margin = new Padding(0, 10.ScaleY(), 0, 0);
            else l.Margin = new Padding(0, 0, 0, 0);
            l.Appearance.FontData.Bold = bold.DefaultableValue();
            l.Value = value;
            l.WrapText = true;
            l.MaximumSize = new System.Drawing.Size(585.ScaleX(), 0);
            l.AutoSize = true;
            if (onLinkClicked != null) l.LinkClicked += onLinkClicked;
            contentFlowLayoutPanel.Controls.Add(l);
        }

        private void CreateNameValueControls()
        {
            this.contentFlowLayoutPanel.SuspendLayout();
            // Clears whatever the panel held before, so its content comes only from the current
            // License and offline state.
            this.contentFlowLayoutPanel.Controls.Clear();
            if (License != null)
            {
                switch (License)
                {
                    // Batch and DbServer licenses share the same rows: organization and expiry.
                    case Licensing.BatchLicense batchLicense:
                    case Licensing.DbServerLicense dbserverLicense:
                        AddNameValueControl(Strings.LicenseDialog_organizationLabel, License.Organization);
                        AddExpiry();
                        break;
                    case Licensing.AccountLicense accountLicense:
                        switch (accountLicense.AccountLicenseType)
                        {
                            case Licensing.AccountLicenseType.Business:
                                AddNameValueControl(Strings.nameLabel, accountLicense.UserName);
                                AddExpiry();
                                AddNameValueControl(Strings.LicenseDialog_LicenseIdText, accountLicense.CitaviKey);
                                // Example: a major-5 license under a major-7 build gets the
                                // cheap-upgrade text; a major-3 license gets the full upgrade
                                // text.
                                if (accountLicense.MajorVersion < Environment.InformationalVersion.Major)
                                {
                                    var goToUpgradeText = accountLicense.MajorVersion >= 4 ? Strings.LicenseDialog_goToUpgradeCheapText : Strings.LicenseDialog_goToUpgradeLicenseText;
                                    AddWarning(Strings.LicenseDialog_olderVersionInfoText, true);
                                    AddFormattedLinkLabel(goToUpgradeText, false);
                                    MakeGray();
                                }
                                break;
                            case Licensing.AccountLicenseType.Academic:
                            case Licensing.AccountLicenseType.Campus:
                            case Licensing.AccountLicenseType.Nonshared:
                                AddNameValueControl(Strings.nameLabel, accountLicense.UserName);
                                AddNameValueControl(Strings.LicenseDialog_organizationLabel, License.Organization);
                                AddExpiry();
                                AddNameValueControl(Strings.LicenseDialog_LicenseIdText, accountLicense.CitaviKey);

                                // An unverified membership gets a bold prompt and a greyed entry;
                                // the admin note appears only when verified.
                                if (accountLicense.IsVerified == false)
                                {
                                    AddFormattedLinkLabel(Strings.LicenseDialog_youNeedToVerifyYourMembershipText, true, true);
                                    MakeGray();
                                }
                                else
                                {
                                    if (accountLicense.IsOrganizationSettingsAdmin)
                                    {
                                        AddFormattedLinkLabel(Strings.LicenseDialog_organisationSettingsAdminText, true);
                                    }
                                }
                                break;
                        }
                        // Checked after the inner switch, so every account license is greyed while
                        // offline, whatever its type.
                        if (Licensing.AccountLicense.IsOffline)
                        {
                            MakeGray();
                        }
                        break;
                }

                if (License.ExpiresInLessThan30Days && License.IsValid)
                {
                    // The day count is the whole days between today and the expiry date, truncated
                    // by the int cast. For example, 12.0 days gives 12.
                    AddWarning(Strings.LicenseDialog_aboutToExpireText.FormatString((int)(License.ExpiryDate.Value - DateTime.Today).TotalDays), true);
                }
            }
            else
            {
                // Origins other than Account and DbServer add nothing, so the panel stays empty.
                switch (CitaviEngine.LicenseManager.OfflineExpiryDateOrigin)
                {
                    case Licensing.OfflineDateOrigin.Account:
                        licenseNameLabel.Text = ProductName + " for Windows";
                        AddWarning(Strings.LicenseDialog_accountOfflineWarningText.FormatString(CitaviEngine.LicenseManager.OfflineExpiryDate.Value.ToLongDateString()), true);
                        // The click is not opened by the label; it is passed to
                        // LinkClickedForwarded subscribers instead.
                        AddFormattedLinkLabel(Strings.LicenseDialog_loginNowText, false, false, (o, e) => { e.OpenLink = false; OnLinkClickedForwarded(e); });
                        break;
                    case Licensing.OfflineDateOrigin.DbServer:
                        licenseNameLabel.Text = "Citavi for DBServer";
                        AddWarning(Strings.LicenseDialog_dbServerOfflineWarningText.FormatString(CitaviEngine.LicenseManager.OfflineExpiryDate.Value.ToLongDateString()), true);
                        break;
                }
            }
            this.contentFlowLayoutPanel.ResumeLayout();
        }

        /// <summary>
        /// Greys only the name label and the NameValueControl rows present at the time of the call;
        /// warnings and link labels keep their colours.
        /// </summary>
        private void MakeGray()
        {
            licenseNameLabel.Appearance.ForeColor = KnownColors.FontGray;
            foreach (var controlObj in contentFlowLayoutPanel.Controls.OfType<NameValueControl>())
            {
                controlObj.MakeGray();
            }
        }
        #endregion
    }
}
