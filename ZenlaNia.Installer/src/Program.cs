using System;
using System.Windows.Forms;

using ZenlaNia.Installer.Definitions;
using ZenlaNia.Installer.Forms;

namespace ZenlaNia.Installer
{
	/// <summary>
	/// Starts the wizard the command line asks for: /uninstall, /modify, /repair, /usb, /passive
	/// (progress only), /iepicker or /pdfpicker. Without a switch it is the setup, or the update
	/// when an installation is registered. /msi marks a start by a Windows Installer package.
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			ResourceHelper.ApplyDefaultResourceManager();
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			string mode = string.Empty;
			foreach (string arg in args)
			{
				string name = arg.TrimStart('/', '-').ToLowerInvariant();
				if (name == "msi")
					InstallSettings.IsMSIInstallation = true;
				else
					mode = name;
			}

			Form form;
			switch (mode)
			{
				case "uninstall": form = new UninstallForm(); break;
				case "modify": form = new ModifyForm(); break;
				case "repair": form = new RepairForm(); break;
				case "usb": form = new USBInstallationForm(); break;
				case "passive":
					InstallSettings.ApplyInstallSettingsFromRegistry();
					form = new ReducedInstallForm();
					break;
				case "iepicker":
					InstallSettings.InstallType = InstallType.Internet_Explorer_Picker_Setup;
					InstallSettings.InstallOptions = InstallOptions.InstallInternetExplorerPicker;
					form = new InstallForm();
					break;
				case "pdfpicker":
					InstallSettings.InstallType = InstallType.Pdf_Picker_Setup;
					InstallSettings.InstallOptions = InstallOptions.InstallPdfPicker;
					form = new InstallForm();
					break;
				default:
					using (var key = Library.Environment.UnInstallRegistryKey)
						InstallSettings.InstallType = key == null ? InstallType.Citavi_Setup : InstallType.Citavi_Update;
					form = new InstallForm();
					break;
			}
			Application.Run(form);
		}
	}
}
