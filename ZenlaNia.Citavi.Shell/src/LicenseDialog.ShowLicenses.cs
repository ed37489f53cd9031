/*
 * Builds the license dialog's views. ShowLicenses clears the overview panel and refills it with
 * one entry control per license, sorted by organization and then newest expiry first. When the
 * network is unavailable and an offline expiry date exists, it also adds an offline entry whose
 * "login" link starts a login. The Localize methods fill the label texts for the other views, each
 * guarded by its own flag so the texts are assigned only once. The remaining handler starts a
 * login from an account link.
 */
#region Using Directives

using Infragistics.Win.FormattedLinkLabel;
using ZenlaNia.Citavi.Licensing;
using ZenlaNia.Citavi.Shell.Controls.License;
using ZenlaNia.Net;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using ZenlaNia.Controls;

#endregion

namespace ZenlaNia.Citavi.Shell
{
	#region LicenseDialog

	public partial class LicenseDialog : FormBase
	{
		#region Methods

		private void ShowLicenses()
		{

			// Clearing first keeps repeated calls from stacking old entries next to new ones; the
			// warning text is reset for the same reason.
			licensesOverviewFlowLayoutPanel.Controls.Clear();
			licensesAdditionalInfoLabel_LicensesOverview.Value = string.Empty;
			var licenses = CitaviEngine.LicenseManager.GetLicensesForGUI();
			var controls = new List<System.Windows.Forms.Control>();

			if (licenses.Any())
			{
				// The title shows the license count, for example 3 for three licenses; the offline
				// branch below may overwrite it.
				titleLabel.Text = ControlTexts.LicenseDialog_licensesTitleText.FormatSmart(licenses.Count());
				// Licenses are grouped alphabetically by organization, and within one organization
				// the latest expiry date comes first.
				foreach (var license in licenses.OrderBy(i => i.Organization).ThenByDescending(i => i.ExpiryDate))
				{
					var control = new LicenseEntryControl(license);
					control.Scale(Control2.AutoScaleSize);
					controls.Add(control);
				}
			}

			#region License of DesktopLibrary

			// The offline entry appears only when there is no network and an offline expiry date
			// is known; it is built from null rather than from a license.
			if (!NetworkInformation.IsNetworkAvailable && CitaviEngine.LicenseManager.OfflineExpiryDate != null)
			{
				titleLabel.Text = ControlTexts.LicenseDialog_licensesTitleText.FormatSmart(1);
				var control = new LicenseEntryControl(null);
				control.Scale(Control2.AutoScaleSize);
				// Inserting at index 0 places the offline entry ahead of all license entries.
				controls.Insert(0, control);
				// Only the "login" link reference is handled; any other reference does nothing.
				control.LinkClickedForwarded += async (o, e) =>
				{
					switch (e.LinkRef)
					{
						case "login":
							await PerformLoginAsync();
							break;
					}
				};
				licensesOverviewFlowLayoutPanel.Controls.Add(control);
			}

			#endregion

			licensesOverviewFlowLayoutPanel.Controls.AddRange(controls.ToArray());

			// The warning is based on LicenseManager.Licenses rather than on the list shown above,
			// so it can appear even when that list is empty.
			if (CitaviEngine.LicenseManager.Licenses.Any(i => i.ExpiresInLessThan30Days))
				licensesAdditionalInfoLabel_LicensesOverview.Value = ControlTexts.LicenseDialog_oneOreMoreLicensesAreAboutToExpireText;



		}
		private void LocalizeNoDbServerLoginNotAllowed()
		{
			// This flag makes repeat calls return at once after the first call has set the texts.
			if (_isNoDbServerLoginNotAllowedLocalized)
				return;
			noDbServerLoginNotAllowedLabel_NoDbServerLoginNotAllowed.Value = ControlTexts.LicenseDialog_noDbServerLoginNotAllowedLabel;
			_isNoDbServerLoginNotAllowedLocalized = true;
		}

		private void LocalizeNoLicenseNoDbServerLoggedIn()
		{
			if (_isNoLicenseNoDbServerLoggedInLocalized)
				return;
			accountNoLicensesLabel_NoLicenseNoDbServerLoggedIn.Value = ControlTexts.LicenseDialog_noLicensesLabel;
			privateUserLabel_NoLicenseNoDbServerLoggedIn.Value = ControlTexts.LicenseDialog_privateUserLabel;
			goToShopLabel_NoLicenseNoDbServerLoggedIn.Value = ControlTexts.LicenseDialog_goToShopLabel;
			companyUserLabel_NoLicenseNoDbServerLoggedIn.Value = ControlTexts.LicenseDialog_companyLabel;
			goToDbServerLabel_NoLicenseNoDbServerLoggedIn.Value = ControlTexts.LicenseDialog_goToDbServerLabel;
			universityUserLabel_NoLicenseNoDbServerLoggedIn.Value = ControlTexts.LicenseDialog_universityUserLabel;
			goToUniversityLabel_NoLicenseNoDbServerLoggedIn.Value = ControlTexts.LicenseDialog_goToUniversityLabel;
			_isNoLicenseNoDbServerLoggedInLocalized = true;
		}

		private void LocalizeNoLicenseNoDbServerNotLoggedIn()
		{
			if (_isNoLicenseNoDbServerNotLoggedInLocalized)
				return;
			alreadyLicensedLabel_NoLicenseNoDbServerNotLoggedIn.Value = ControlTexts.LicenseDialog_alreadyLicensedLabel;
			goToAccountLabel_NoLicenseNoDbServerNotLoggedIn.Value = ControlTexts.LicenseDialog_goToAccountLabel;
			privateUserLabel_NoLicenseNoDbServerNotLoggedIn.Value = ControlTexts.LicenseDialog_privateUserLabel;
			goToShopLabel_NoLicenseNoDbServerNotLoggedIn.Value = ControlTexts.LicenseDialog_goToShopLabel;
			companyLabel_NoLicenseNoDbServerNotLoggedIn.Value = ControlTexts.LicenseDialog_companyLabel;
			goToDbServerLabel_NoLicenseNoDbServerNotLoggedIn.Value = ControlTexts.LicenseDialog_goToDbServerLabel;
			universityUserLabel_NoLicenseNoDbServerNotLoggedIn.Value = ControlTexts.LicenseDialog_universityUserLabel;
			goToUniversityLabel_NoLicenseNoDbServerNotLoggedIn.Value = ControlTexts.LicenseDialog_goToUniversityLabel;
			_isNoLicenseNoDbServerNotLoggedInLocalized = true;
		}

		private async void goToAccountLabel_NoLicenseNoDbServerNotLoggedIn_LinkClicked(object sender, Infragistics.Win.FormattedLinkLabel.LinkClickedEventArgs e)
		{
			await PerformLoginAsync();
			// Setting OpenLink to false stops the label from following the link itself, so the
			// login replaces that default navigation.
			e.OpenLink = false;
		}

		#endregion

		#region Classes

		internal enum TabKey
		{
			None,
			NoLicenseNoDbServerNotLoggedIn,
			NoLicenseNoDbServerLoggedIn,
			NoDbServerLoginNotAllowed,
			DbServerNoLicenseNotLoggedIn,
			DbServerNoLicenseLoggedInNoLicense,
			DbServerLoginNotAllowed,
			LicensesOverView
		}

		#endregion
	}

	#endregion
}
