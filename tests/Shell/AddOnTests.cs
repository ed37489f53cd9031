using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Xunit;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Citavi.Shell;

namespace ZenlaNia.Tests.Shell
{
	/// <summary>
	/// The add-on scan the program runs at boot: the ExportToZip add-on built into the program's AddOns folder
	/// is found, loaded once and attached to the main window with its own settings.
	/// </summary>
	[Collection("Program")]
	public class AddOnTests
	{
		static readonly Guid ExportToZipId = new Guid("630dda94-3cd1-4225-93f1-8b4bf96fd1f0");

		[Fact]
		public async Task ScanLoadsTheExportToZipAddOn()
		{
			var folder = Path.Combine(Path.GetTempPath(), "addons-" + Guid.NewGuid().ToString("N"));
			var engine = await CitaviEngine.CreateDesktopEngineAsync(new CitaviDesktopEngineConfiguration(CitaviEngineType.Desktop, Path.Combine(folder, "user"), null), CancellationToken.None);
			var addOnEngine = new AddOnEngine
			{
				// The program's bin is out/Citavi/bin, the test's tests/bin/Debug: both reach out/Citavi/AddOns.
				PrivateAddOnsFolder = new DirectoryInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "out", "Citavi", AddOnEngine.AddOnFolderName)),
				PublicAddOnsFolder = new DirectoryInfo(Path.Combine(folder, AddOnEngine.AddOnFolderName)),
				Settings = new UISettings(engine).AddOns
			};

			await addOnEngine.ScanAsync();

			var addOn = Assert.Single(addOnEngine.AddOns, item => item.Id == ExportToZipId);
			Assert.Equal("ZenlaNia.Citavi.Shell.AddOns.ExportToZip.ExportToZipAddOn", addOn.GetType().FullName);
			Assert.Equal(AddOnHostingForm.MainForm, addOn.HostingForm);
			Assert.Same(addOnEngine.Settings.AddOnData[ExportToZipId], addOn.Settings);
		}
	}
}
