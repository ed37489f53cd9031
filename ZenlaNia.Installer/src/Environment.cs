using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using ZenlaNia.Installer.Definitions;
using ZenlaNia.Installer.Library.OperatingSystem;
using ZenlaNia.Installer.Properties;

namespace ZenlaNia.Installer
{
	/// <summary>
	/// What the wizard pages need from the machine: fonts, drives, message boxes and the check
	/// for running Citavi and picker host processes.
	/// </summary>
	static class Environment
	{
		#region Fields

		static DeviceInfoCollection _deviceInfos;
		static Font _defaultFont;
		static Font _defaultTitleFont;
		static int _installSize = -1;

		#endregion

		#region Properties

		/// <summary>
		/// Vista and Windows 7 use Segoe UI, older systems Arial, each at the designer sizes.
		/// </summary>
		internal static Font DefaultFont
		{
			get
			{
				if (_defaultFont == null)
					_defaultFont = new Font(IsVistaOrWindows7 ? "Segoe UI" : "Arial", 9F, FontStyle.Regular, GraphicsUnit.Point);
				return _defaultFont;
			}
		}

		internal static Font DefaultTitleFont
		{
			get
			{
				if (_defaultTitleFont == null)
					_defaultTitleFont = new Font(DefaultFont.FontFamily, 16F, FontStyle.Regular, GraphicsUnit.Point);
				return _defaultTitleFont;
			}
		}

		internal static DeviceInfoCollection DeviceInfos
		{
			get
			{
				if (_deviceInfos == null)
					_deviceInfos = new DeviceInfoCollection();
				return _deviceInfos;
			}
		}

		/// <summary>
		/// Megabytes the Citavi archive takes once unpacked, 0 when the setup has no archive.
		/// </summary>
		internal static int InstallSize
		{
			get
			{
				if (_installSize != -1)
					return _installSize;

				long size = 0;
				string archive;
				if (InstallSettings.InstallFileStreams.TryGetValue(AppType.Citavi, out archive))
				{
					using (var zipFile = new ICSharpCode.SharpZipLib.Zip.ZipFile(archive))
					{
						foreach (ICSharpCode.SharpZipLib.Zip.ZipEntry entry in zipFile)
							size += entry.Size;
					}
				}
				_installSize = (int)Math.Ceiling(size / 1024.0 / 1024.0);
				return _installSize;
			}
		}

		internal static bool IsVistaOrWindows7
		{
			get { return CurrentOperatingSystem.OSType == OSType.Vista || CurrentOperatingSystem.OSType == OSType.Win7; }
		}

		internal static bool IsWindows7
		{
			get { return CurrentOperatingSystem.OSType == OSType.Win7; }
		}

		#endregion

		#region Methods

		internal static void CloseRunningBackups()
		{
			Library.Environment.CloseRunningBackups();
		}

		/// <summary>
		/// True, after telling the user, while Citavi itself runs.
		/// </summary>
		internal static bool IsCitaviRunning(IWin32Window owner)
		{
			if (!Library.Environment.IsProcessRunning("Citavi"))
				return false;

			ShowMessageBox(owner, Resources.RepairForm_CitaviIsRunning, MessageBoxIcon.Exclamation, MessageBoxButtons.OK);
			return true;
		}

		internal static void OpenUrl(string url)
		{
			Library.Environment.OpenUrl(url);
		}

		internal static DialogResult ShowMessageBox(IWin32Window owner, string text, MessageBoxIcon icon, MessageBoxButtons buttons)
		{
			return MessageBox.Show(owner, text, String.Format("{0} {1}", ResourceHelper.GetProductDisplayName(InstallSettings.InstallType), InstallSettings.ProductVersionString), buttons, icon);
		}

		internal static bool ValidateCitaviAndPickerProcesses(IWin32Window owner)
		{
			return !IsCitaviRunning(owner) && ValidateRunningPickerProcesses(owner);
		}

		/// <summary>
		/// False, after telling the user, while the host of a picker that this run installs or
		/// removes is running.
		/// </summary>
		internal static bool ValidateRunningPickerProcesses(IWin32Window owner)
		{
			InstallOptions options = InstallSettings.InstallOptions;
			bool running = false;

			if ((options & (InstallOptions.InstallPdfPicker | InstallOptions.RemovePdfPicker)) != InstallOptions.None)
				running |= Library.Environment.IsProcessRunning("AcroRd32", "Acrobat");
			if ((options & (InstallOptions.InstallFirefoxPicker | InstallOptions.RemoveFirefoxPicker)) != InstallOptions.None)
				running |= Library.Environment.IsProcessRunning("firefox");
			if ((options & (InstallOptions.InstallInternetExplorerPicker | InstallOptions.RemoveInternetExplorerPicker)) != InstallOptions.None)
				running |= Library.Environment.IsProcessRunning("iexplore", "CitaviInternetExplorerPickerHelper");

			if (!running)
				return true;

			ShowMessageBox(owner, Resources.Running_Picker_Processes, MessageBoxIcon.Exclamation, MessageBoxButtons.OK);
			return false;
		}

		#endregion
	}
}
