using System;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	public sealed partial class ProjectShell
	{
		/// <summary>
		/// Shows the licences of the user, or, without one, what the user can do to get one.
		/// </summary>
		public static void ShowLicenseDialog(Form dialogOwner)
		{
			using (var dialog = new LicenseDialog())
			{
				dialog.ShowDialog(dialogOwner);
			}
		}
	}
}
