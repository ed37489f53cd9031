using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;

using ZenlaNia.Installer.Definitions;

namespace ZenlaNia.Installer
{
	/// <summary>
	/// The choices of the current run, shared by all wizard pages and handed to MainInstaller by
	/// MainInstallerWrapper. An existing installation is read from its uninstall registry key.
	/// </summary>
	static class InstallSettings
	{
		#region Fields

		static Dictionary<AppType, string> _installFileStreams;
		static InstallOptions _installOptions = InstallOptions.InstallCitavi | InstallOptions.CreateDesktopShortcut | InstallOptions.CreateQuicklanchShortCut | InstallOptions.InstallPdfPicker | InstallOptions.InstallFirefoxPicker | InstallOptions.InstallInternetExplorerPicker;
		static string _installPath;
		static InstallType _installType = InstallType.Citavi_Setup;
		static bool _isMSIInstallation;
		static bool _writeInstallSettingsToRegistry = true;

		#endregion

		#region Properties

		/// <summary>
		/// The setup archives that lie beside the installer, named after their AppType
		/// ("Citavi.zip", "PdfPicker.zip"…).
		/// </summary>
		internal static Dictionary<AppType, string> InstallFileStreams
		{
			get
			{
				if (_installFileStreams == null)
				{
					_installFileStreams = new Dictionary<AppType, string>();
					foreach (AppType appType in Enum.GetValues(typeof(AppType)))
					{
						string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, appType + ".zip");
						if (File.Exists(path))
							_installFileStreams.Add(appType, path);
					}
				}
				return _installFileStreams;
			}
		}

		internal static InstallOptions InstallOptions
		{
			get { return _installOptions; }
			set { _installOptions = value; }
		}

		/// <summary>
		/// Defaults to "Citavi 3" in the program files folder, or in the home folder where the system
		/// has none.
		/// </summary>
		internal static string InstallPath
		{
			get
			{
				if (_installPath == null)
				{
					string programFiles = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles);
					if (string.IsNullOrEmpty(programFiles))
						programFiles = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
					_installPath = Path.Combine(programFiles, "Citavi 3");
				}
				return _installPath;
			}
			set { _installPath = value; }
		}

		/// <summary>
		/// True when the run installs at least one picker.
		/// </summary>
		internal static bool InstallPicker
		{
			get { return (_installOptions & (InstallOptions.InstallPdfPicker | InstallOptions.InstallFirefoxPicker | InstallOptions.InstallInternetExplorerPicker)) != InstallOptions.None; }
		}

		internal static InstallType InstallType
		{
			get { return _installType; }
			set { _installType = value; }
		}

		/// <summary>
		/// True when a Windows Installer package started the installer (switch /msi).
		/// </summary>
		internal static bool IsMSIInstallation
		{
			get { return _isMSIInstallation; }
			set { _isMSIInstallation = value; }
		}

		internal static string ProductVersionString
		{
			get { return typeof(InstallSettings).Assembly.GetName().Version.ToString(2); }
		}

		internal static bool WriteInstallSettingsToRegistry
		{
			get { return _writeInstallSettingsToRegistry; }
			set { _writeInstallSettingsToRegistry = value; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Takes path and options of the existing installation. False when there is none or its
		/// values cannot be read; the settings then stay as they were.
		/// </summary>
		internal static bool ApplyInstallSettingsFromRegistry()
		{
			try
			{
				using (RegistryKey key = Library.Environment.UnInstallRegistryKey)
				{
					if (key == null)
						return false;

					string installPath = key.GetValue("InstallPath", string.Empty).ToString();
					InstallOptions installOptions = (InstallOptions)Enum.Parse(typeof(InstallOptions), key.GetValue("InstallOptions", "None").ToString());

					_installPath = installPath;
					_installOptions = installOptions;
					return true;
				}
			}
			catch (Exception ex)
			{
				Diagnostics.Trace(ex, "ApplyInstallSettingsFromRegistry");
				return false;
			}
		}

		/// <summary>
		/// Turns the installed parts into removals: Citavi and every installed picker.
		/// </summary>
		internal static void ApplyInstallSettingsFromRegistryForUninstall()
		{
			ApplyInstallSettingsFromRegistry();

			InstallOptions options = InstallOptions.RemoveCitavi;
			if ((_installOptions & InstallOptions.InstallPdfPicker) == InstallOptions.InstallPdfPicker)
				options |= InstallOptions.RemovePdfPicker;
			if ((_installOptions & InstallOptions.InstallFirefoxPicker) == InstallOptions.InstallFirefoxPicker)
				options |= InstallOptions.RemoveFirefoxPicker;
			if ((_installOptions & InstallOptions.InstallInternetExplorerPicker) == InstallOptions.InstallInternetExplorerPicker)
				options |= InstallOptions.RemoveInternetExplorerPicker;

			_installOptions = options;
		}

		#endregion
	}
}
