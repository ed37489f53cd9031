using System.IO;
using System.Windows.Forms;
using Xunit;
using ZenlaNia.Installer.Definitions;
using ZenlaNia.Installer.Forms;
using ZenlaNia.Installer.Library;

namespace ZenlaNia.Tests.Installer
{
	/// <summary>
	/// The wizard's "enable trace" box (Ctrl+T) turns on the installer's CitaviSetup.log.
	/// </summary>
	public class TraceTests
	{
		[Fact]
		public void TraceCheckBox_Ticked_WritesTheRunToCitaviSetupLog()
		{
			string log = Path.Combine(Path.GetTempPath(), "CitaviSetup.log");
			File.Delete(log);
			using (var form = new USBInstallationForm())
			{
				var traceCheckBox = (CheckBox)form.Controls.Find("traceCheckBox", true)[0];
				traceCheckBox.CheckState = CheckState.Checked;
				try
				{
					// No archive given: the USB install traces its missing archive and registers nothing.
					new MainInstaller { InstallPath = Path.Combine(Path.GetTempPath(), "TraceTests"), InstallOptions = InstallOptions.InstallCitaviUSB }.RunInstallation();
				}
				finally
				{
					traceCheckBox.CheckState = CheckState.Unchecked;
				}
			}

			Assert.Contains("Citavi setup archive not found.", File.ReadAllText(log));
		}
	}
}
