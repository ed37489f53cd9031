using Microsoft.Win32;
using System;
using System.Diagnostics;

namespace ZenlaNia.Installer.Library
{
	/// <summary>
	/// What the installers need from the system: the uninstall registration, folders, processes
	/// and the browser.
	/// </summary>
	static class Environment
	{
		#region Constants

		internal const string UnInstallRegistryKeyPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\Citavi 3";

		/// <summary>
		/// Window title of the backup tool that InstallForm closes before setup goes on.
		/// </summary>
		const string BackupWindowTitle = "Citavi Backup";

		#endregion

		#region Properties

		/// <summary>
		/// The writable uninstall key of an existing installation, or null when there is none or
		/// the registry cannot be read.
		/// </summary>
		internal static RegistryKey UnInstallRegistryKey
		{
			get
			{
				try
				{
					return Registry.LocalMachine.OpenSubKey(UnInstallRegistryKeyPath, true);
				}
				catch (Exception ex)
				{
					Diagnostics.Trace(ex, "UnInstallRegistryKey");
					return null;
				}
			}
		}

		internal static string WindowsDirectory
		{
			get { return System.Environment.GetEnvironmentVariable("windir") ?? System.IO.Path.GetDirectoryName(System.Environment.SystemDirectory); }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Sends WM_CLOSE to every open backup window, so its files are free for the setup.
		/// </summary>
		internal static void CloseRunningBackups()
		{
			try
			{
				IntPtr handle;
				while ((handle = Native.FindWindow(null, BackupWindowTitle)) != IntPtr.Zero)
					Native.CloseWindow(handle);
			}
			catch (Exception ex)
			{
				// No window API on this system: there is no backup window to close either.
				Diagnostics.Trace(ex, "CloseRunningBackups");
			}
		}

		internal static bool IsProcessRunning(params string[] processNames)
		{
			foreach (string processName in processNames)
			{
				if (OperatingSystem.CurrentOperatingSystem.IsProcessRunning(processName))
					return true;
			}
			return false;
		}

		internal static void OpenUrl(string url)
		{
			try
			{
				Process.Start(url);
			}
			catch (Exception ex)
			{
				Diagnostics.Trace(ex, "OpenUrl " + url);
			}
		}

		#endregion
	}
}
