/*
 * Keeps one lazily built MainInstaller, relays its progress through a static event, and hands it,
 * filled from InstallSettings, to a single installation or uninstallation run.
 */
using ZenlaNia.Installer.Definitions;
using ZenlaNia.Installer.Library;

namespace ZenlaNia.Installer
{
	/// <summary>
	/// The wizard's one MainInstaller, set up from InstallSettings when a run starts. A run detaches
	/// the installer's listeners at its end, so the next run gets a new installer.
	/// </summary>
	static class MainInstallerWrapper
	{
		#region Fields

		/// <summary>
		/// Null until Installer is read. Prepare clears it, so each run takes the current instance
		/// and the next read builds a fresh one.
		/// </summary>
		static MainInstaller _installer;

		#endregion

		#region Events

		internal static event ProgressEventHandler ProgressEvent;

		#endregion

		#region Properties

		internal static bool EnableTrace
		{
			get { return Diagnostics.EnableTrace; }
			set { Diagnostics.EnableTrace = value; }
		}

		static MainInstaller Installer
		{
			get
			{
				if (_installer == null)
				{
					_installer = new MainInstaller();
					// A picker check made before a run uses this same instance and subscription.
					_installer.ProgressEvent += OnProgress;
				}
				return _installer;
			}
		}

		#endregion

		#region Methods

		static MainInstaller Prepare()
		{
			MainInstaller installer = Installer;
			_installer = null;

			installer.InstallPath = InstallSettings.InstallPath;
			installer.InstallOptions = InstallSettings.InstallOptions;
			foreach (var pair in InstallSettings.InstallFileStreams)
				installer.AddInstallFileStream(pair.Key, pair.Value);
			return installer;
		}

		static void OnProgress(object sender, ProgressEventArgs e)
		{
			// Copied to a local so that a listener removed between the check and the call cannot
			// leave a null delegate.
			var handler = ProgressEvent;
			if (handler != null)
				handler(sender, e);
		}

		internal static bool RunInstallation()
		{
			return Prepare().RunInstallation();
		}

		internal static bool RunUninstallation()
		{
			return Prepare().RunUninstallation();
		}

		internal static bool ValidatePicker(PickerType pickerType)
		{
			return Installer.ValidatePicker(pickerType);
		}

		#endregion
	}
}
