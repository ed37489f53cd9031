/*
 * Builds and launches one mailto link per account that is new or changed and has both an e-mail
 * address and a password. Subject and body come from localized templates.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
	static class AccountDisplayItemUtility
	{
		/// <summary>
		/// Opens one e-mail per new or changed account that tells the account its login (e-mail
		/// address, password, role) for the team project.
		/// </summary>
		internal static void MailToNewAccounts(IEnumerable<AccountDisplayItem> accountDisplayItems, Form dialogOwner, ProjectInfo projectInfo)
		{
			var projectName = System.IO.Path.GetFileNameWithoutExtension(projectInfo.FilePath);

			foreach (var item in accountDisplayItems)
			{
				if ((!item.IsNew && !item.IsChanged) || string.IsNullOrEmpty(item.EMail) || string.IsNullOrEmpty(item.GetPassword()))
					continue;

				var subject = StringUtility.FormatString(Strings.AccountNotification_Subject, projectName);
				var body = StringUtility.FormatString(Strings.AccountNotification_Body, projectName, projectInfo.FilePath, item.EMail, item.GetPassword(), item.Role);

				try
				{
					// Escaping keeps spaces, line breaks and ampersands of the text intact in the
					// query of the link.
					Process.Start($"mailto:{item.EMail}?subject={Uri.EscapeDataString(subject)}&body={Uri.EscapeDataString(body)}");
				}
				catch (Exception exception)
				{
					MessageBox.Show(dialogOwner, exception.Message, dialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					// The first failure shows one warning and ends the loop, so later accounts get
					// no mail.
					return;
				}
			}
		}
	}
}
