using System.Diagnostics;
using System.IO;

namespace ZenlaNia.Citavi
{
	/// <summary>
	/// Starts the installer of this installation (ZenlaNia.Installer.exe in the installation
	/// folder) to change or repair the installation, or to install it on a USB drive.
	/// </summary>
	public class CitaviSetup
	{
		#region Fields

		readonly CitaviEngine _engine;

		#endregion

		#region Constructors

		internal CitaviSetup(CitaviEngine engine)
		{
			_engine = engine;
		}

		#endregion

		#region Methods

		public void ChangeInstallation() => Run("/modify");

		public void RepairInstallation() => Run("/repair");

		public void RunUSBInstallation() => Run("/usb");

		void Run(string arguments) => Process.Start(Path.Combine(_engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Installation), "ZenlaNia.Installer.exe"), arguments);

		#endregion
	}
}
