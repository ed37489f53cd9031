using System;
using System.Configuration;
using System.IO;
using Xunit;
using ZenlaNia.Citavi.DbServer.Management;

namespace ZenlaNia.Tests.DbServerManager
{
	/// <summary>
	/// The manager's folder as its build lays it out: MainViewModel.InitializeAsync offers "Save and run" only when
	/// BackupHelper.exe lies beside the manager, and the backup program must read the configuration the manager saves.
	/// </summary>
	public class BackupProgramLookupTests
	{
		[Fact]
		public void The_backup_program_lies_beside_the_manager_and_reads_the_managers_configuration()
		{
			// The manager's bin is ZenlaNia.Citavi.DbServer.Manager/bin/Debug, the test's tests/bin/Debug.
			string managerFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "ZenlaNia.Citavi.DbServer.Manager", "bin", "Debug");
			string backupProgram = Path.Combine(managerFolder, "BackupHelper.exe");

			Assert.True(File.Exists(backupProgram));
			var manager = ConfigurationManager.OpenExeConfiguration(Path.Combine(managerFolder, "Citavi DBServer Manager.exe")).AppSettings.Settings[BackupConfiguration.FilePathSettingName];
			var backup = ConfigurationManager.OpenExeConfiguration(backupProgram).AppSettings.Settings[BackupConfiguration.FilePathSettingName];
			// Both in one folder: the same setting (or none, the machine-wide file) names the same file.
			Assert.Equal(manager?.Value, backup?.Value);
		}
	}
}
