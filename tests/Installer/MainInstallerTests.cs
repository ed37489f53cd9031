/*
 * Runs MainInstaller jobs against a private temp folder and checks the files, registry entries and
 * progress events each run leaves. Each test instance creates its folder in the constructor and,
 * in Dispose, removes it along with any uninstall registration pointing into it. CreateArchive
 * writes a zip into that folder whose entries each hold "content of " plus their name, and Run
 * records progress types while requiring the job to return true. Failure cases call
 * RunInstallation directly, since Run would fail them on the false result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using ZenlaNia.Installer.Definitions;
using ZenlaNia.Installer.Forms;
using ZenlaNia.Installer.Library;

namespace ZenlaNia.Tests.Installer
{
	/// <summary>
	/// The installer's jobs through MainInstaller, the object the wizard's progress page runs, on a
	/// folder of this machine.
	/// </summary>
	public class MainInstallerTests : IDisposable
	{
		/// <summary>
		/// xUnit creates a new instance per test, so every test gets its own folder.
		/// </summary>
		readonly string _folder = Path.Combine(Path.GetTempPath(), "InstallerTests-" + Guid.NewGuid().ToString("N"));

		public MainInstallerTests()
		{
			Directory.CreateDirectory(_folder);
		}

		/// <summary>
		/// Also drops the uninstall registration a run wrote for a folder of this test.
		/// </summary>
		public void Dispose()
		{
			// Only a registration pointing into this test's folder is deleted; one whose
			// InstallPath lies elsewhere is left alone.
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\Citavi 3"))
			{
				// A missing InstallPath becomes an empty string, which cannot start with the
				// folder path, so nothing is deleted then.
				if (key != null && (key.GetValue("InstallPath") as string ?? string.Empty).StartsWith(_folder))
					Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\Citavi 3", false);
			}
			if (Directory.Exists(_folder))
				Directory.Delete(_folder, true);
		}

		/// <summary>
		/// Always writes to the same Citavi.zip in the test folder; Create mode fails if that file
		/// already exists, so one archive per test.
		/// </summary>
		string CreateArchive(params string[] entries)
		{
			string path = Path.Combine(_folder, "Citavi.zip");
			using (var archive = ZipFile.Open(path, ZipArchiveMode.Create))
			{
				foreach (string entry in entries)
				{
					// Each entry holds "content of " plus its own name, so tests can check the
					// unpacked text of a given file.
					using (var writer = new StreamWriter(archive.CreateEntry(entry).Open(), Encoding.UTF8))
						writer.Write("content of " + entry);
				}
			}
			return path;
		}

		/// <summary>
		/// Subscribes before running so every event of the job is recorded; a false result fails
		/// the test here, before any event check.
		/// </summary>
		static List<ProgressType> Run(MainInstaller installer, Func<MainInstaller, bool> job)
		{
			var reported = new List<ProgressType>();
			installer.ProgressEvent += (sender, e) => reported.Add(e.ProgressType);
			Assert.True(job(installer));
			return reported;
		}

		[Fact]
		public void Install_UnpacksTheArchiveIntoTheFolder()
		{
			string target = Path.Combine(_folder, "Citavi 3");
			var installer = new MainInstaller { InstallPath = target, InstallOptions = InstallOptions.InstallCitavi };
			installer.AddInstallFileStream(AppType.Citavi, CreateArchive("Bin/Citavi.exe", "Bin/Styles/APA.ccs", "Readme.txt"));

			var reported = Run(installer, i => i.RunInstallation());

			Assert.Equal("content of Bin/Citavi.exe", File.ReadAllText(Path.Combine(target, "Bin", "Citavi.exe")));
			Assert.True(File.Exists(Path.Combine(target, "Bin", "Styles", "APA.ccs")));
			Assert.True(File.Exists(Path.Combine(target, "Readme.txt")));
			// The full event order of an install with only InstallCitavi set: the three picker
			// commit steps are reported even though none was asked for.
			Assert.Equal(new[] { ProgressType.Start, ProgressType.Commit_Citavi, ProgressType.Commit_Pdf_Picker, ProgressType.Commit_Firefox_Picker, ProgressType.Commit_Internet_Explorer_Picker, ProgressType.CleanUp, ProgressType.End }, reported.ToArray());
		}

		[Fact]
		public void Uninstall_RemovesTheInstallationFolder()
		{
			string target = Path.Combine(_folder, "Citavi 3");
			Directory.CreateDirectory(Path.Combine(target, "Bin", "Styles"));
			File.WriteAllText(Path.Combine(target, "Bin", "Citavi.exe"), "exe");
			File.WriteAllText(Path.Combine(target, "Bin", "Styles", "APA.ccs"), "style");

			// A removal run reports just Start, Remove_Citavi and End.
			var reported = Run(new MainInstaller { InstallPath = target, InstallOptions = InstallOptions.RemoveCitavi }, i => i.RunUninstallation());

			Assert.False(Directory.Exists(target));
			Assert.Equal(new[] { ProgressType.Start, ProgressType.Remove_Citavi, ProgressType.End }, reported.ToArray());
		}

		/// <summary>
		/// The wizard's "enable trace" box (Ctrl+T) turns on CitaviSetup.log. Here without an archive, a USB install registers nothing.
		/// </summary>
		[Fact]
		public void TraceCheckBox_Ticked_WritesTheRunToCitaviSetupLog()
		{
			string log = Path.Combine(Path.GetTempPath(), "CitaviSetup.log");
			// The old log is deleted so the check reads only what this run writes.
			File.Delete(log);
			using (var form = new USBInstallationForm())
			{
				// Controls.Find with true also searches nested controls, so the check box is found
				// wherever it sits on the form.
				var traceCheckBox = (CheckBox)form.Controls.Find("traceCheckBox", true)[0];
				traceCheckBox.CheckState = CheckState.Checked;
				try
				{
					new MainInstaller { InstallPath = Path.Combine(_folder, "USB"), InstallOptions = InstallOptions.InstallCitaviUSB }.RunInstallation();
				}
				finally
				{
					// Unticked in finally so tracing is switched off for later tests even if the
					// run throws.
					traceCheckBox.CheckState = CheckState.Unchecked;
				}
			}

			// No archive was added, so the traced run must log that it found none.
			Assert.Contains("Citavi setup archive not found.", File.ReadAllText(log));
		}

		[Fact]
		public void Install_ArchiveWithEntryOutsideTheFolder_WritesNothing()
		{
			string target = Path.Combine(_folder, "Citavi 3");
			string outsideName = "outside-" + Guid.NewGuid().ToString("N") + ".txt";
			var installer = new MainInstaller { InstallPath = target, InstallOptions = InstallOptions.InstallCitavi };
			// The second entry climbs one level above the target folder through "../".
			installer.AddInstallFileStream(AppType.Citavi, CreateArchive("Bin/Citavi.exe", "../" + outsideName));

			installer.RunInstallation();

			Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), outsideName)));
			// Even the ordinary entry must be missing: the whole archive is refused, not just the
			// entry leading outside.
			Assert.False(File.Exists(Path.Combine(target, "Bin", "Citavi.exe")));
		}

		[Fact]
		public void Install_ArchiveWithDamagedEntry_InstallsNothing()
		{
			string target = Path.Combine(_folder, "Citavi 3");
			string archive = CreateArchive("Bin/Citavi.exe", "Readme.txt");
			byte[] bytes = File.ReadAllBytes(archive);
			bytes[14] ^= 0xFF; // the first entry's checksum
			File.WriteAllBytes(archive, bytes);
			var installer = new MainInstaller { InstallPath = target, InstallOptions = InstallOptions.InstallCitavi };
			// The archive is handed over with its first entry damaged, and the install must leave
			// that entry's file unwritten.
			installer.AddInstallFileStream(AppType.Citavi, archive);

			installer.RunInstallation();

			Assert.False(File.Exists(Path.Combine(target, "Bin", "Citavi.exe")));
		}

		[Fact]
		public void Install_FolderPathTakenByAFile_ReportsFailure()
		{
			string target = Path.Combine(_folder, "Citavi 3");
			// A file sits at the path where the installation folder should go.
			File.WriteAllText(target, "a file, not a folder");
			var installer = new MainInstaller { InstallPath = target, InstallOptions = InstallOptions.InstallCitavi };
			installer.AddInstallFileStream(AppType.Citavi, CreateArchive("Bin/Citavi.exe", "Readme.txt"));

			// RunInstallation must return false here rather than throw.
			Assert.False(installer.RunInstallation());
		}

		[Fact]
		public void Uninstall_AfterInstallWithAFileType_ClearsItsOpenCommand()
		{
			string target = Path.Combine(_folder, "Citavi 3");
			// DefaultReferenceManager_OVD registers the .ovd file type, whose open command the
			// uninstall must then empty.
			var installer = new MainInstaller { InstallPath = target, InstallOptions = InstallOptions.InstallCitavi | InstallOptions.DefaultReferenceManager_OVD };
			installer.AddInstallFileStream(AppType.Citavi, CreateArchive("Bin/Citavi.exe"));
			Run(installer, i => i.RunInstallation());
			try
			{
				Run(new MainInstaller { InstallPath = target, InstallOptions = InstallOptions.RemoveCitavi }, i => i.RunUninstallation());

				// Reads the default value of the open command key; an empty string passes, while
				// the null returned for a missing key fails.
				Assert.Equal(string.Empty, Registry.GetValue(@"HKEY_CLASSES_ROOT\.ovd\shell\open\command", string.Empty, null));
			}
			finally
			{
				// The .ovd key is deleted whether or not the assertion held; false means no error
				// if it is already gone.
				Registry.ClassesRoot.DeleteSubKeyTree(".ovd", false);
			}
		}
	}
}
