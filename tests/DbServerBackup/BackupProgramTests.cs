/*
 * Calls the backup program's private static InitializeDatabaseBackup through reflection on a
 * temporary directory made in the constructor and removed with its contents in Dispose. Tests lay
 * out .bak files of chosen ages, run one backup, then check which files remain and, where
 * notification on failure is set, the mail left in a pickup folder and the log file beside the
 * backups.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;
using ZenlaNia.Citavi.DbServer.Management;

namespace ZenlaNia.Tests.DbServerBackup
{
	/// <summary>
	/// Runs the backup program's own InitializeDatabaseBackup on a temporary folder. No SQL Server is
	/// reachable, so every backup itself fails and takes the program's failure path.
	/// </summary>
	public class BackupProgramTests : IDisposable
	{
		/// <summary>
		/// Resolving the type throws if the BackupHelper assembly cannot be loaded, which fails
		/// every test in the class at once.
		/// </summary>
		static readonly MethodInfo InitializeDatabaseBackup = Type.GetType("ZenlaNia.Citavi.DbServer.Backup.Program, BackupHelper", true)
																  .GetMethod("InitializeDatabaseBackup", BindingFlags.NonPublic | BindingFlags.Static);

		readonly string _directory = Path.Combine(Path.GetTempPath(), "DbServerBackupTests", Guid.NewGuid().ToString("N"));

		public BackupProgramTests()
		{
			Directory.CreateDirectory(_directory);
		}

		public void Dispose()
		{
			Directory.Delete(_directory, true);
		}

		DatabaseBackupInfo CreateInfo(int maximumBackupGenerations, EmailNotificationType emailNotification = EmailNotificationType.None)
		{
			var info = new DatabaseBackupInfo
			{
				ConnectionString = "Data Source=localhost;Initial Catalog=Db;Integrated Security=True;Connect Timeout=1",
				Directory = _directory,
				RemoveOlderBackupFiles = true,
				MaximumBackupGenerations = maximumBackupGenerations,
				EmailNotification = emailNotification
			};
			// Mail lands here as .eml files; tests that check notifications create this folder
			// beforehand and read it back.
			info.EmailProvider.Targets = "backup@localhost";
			info.EmailProvider.PickupDirectory = Path.Combine(_directory, "mail");
			return info;
		}

		string CreateFile(string name, int ageInDays)
		{
			var path = Path.Combine(_directory, name);
			File.WriteAllText(path, name);
			// Creation and last-write times are both set, so the age order holds whichever of the
			// two the program sorts by.
			var time = DateTime.Now.AddDays(-ageInDays);
			File.SetCreationTime(path, time);
			File.SetLastWriteTime(path, time);
			return path;
		}

		void RunBackup(DatabaseBackupInfo info)
		{
			// An exception escaping the method would arrive wrapped in TargetInvocationException;
			// the tests expect the call to return, with failures handled inside.
			InitializeDatabaseBackup.Invoke(null, new object[] { info });
		}

		string[] FileNames(string pattern) => Directory.GetFiles(_directory, pattern).Select(Path.GetFileName).OrderBy(name => name).ToArray();

		/// <summary>
		/// Makes a file undeletable: the immutable attribute under Unix (root), an open handle elsewhere.
		/// </summary>
		static IDisposable LockFile(string path)
		{
			if (Environment.OSVersion.Platform != PlatformID.Unix)
				return new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);

			// WaitForExit makes sure the flag is set before the backup runs.
			Process.Start("chattr", "+i \"" + path + "\"").WaitForExit();
			return new FileLock(path);
		}

		sealed class FileLock : IDisposable
		{
			readonly string _path;
			public FileLock(string path) => _path = path;
			/// <summary>
			/// Clearing the flag again lets Dispose delete the directory afterwards.
			/// </summary>
			public void Dispose() => Process.Start("chattr", "-i \"" + _path + "\"").WaitForExit();
		}

		[Fact]
		public void Pruning_KeepsNewestGenerationsAndOnlyMatchingFiles()
		{
			// Creation order differs from name order: "old" is the oldest, "newest" the newest.
			CreateFile("Db old.bak", 5);
			CreateFile("Db b.bak", 4);
			CreateFile("Db a.bak", 3);
			CreateFile("Db newer.bak", 2);
			CreateFile("Db newest.bak", 1);
			// Db.bak, Other 1.bak and Db 1.txt are nine days old yet must survive, so only names
			// made of the database name, a space, a suffix and .bak count as generations.
			CreateFile("Db.bak", 9);
			CreateFile("Other 1.bak", 9);
			CreateFile("Db 1.txt", 9);

			RunBackup(CreateInfo(3));

			// 5 + 1 - 3 = 3 oldest go, leaving room for the new backup; other files stay.
			Assert.Equal(new[] { "Db newer.bak", "Db newest.bak", "Db.bak", "Other 1.bak" }, FileNames("*.bak"));
			Assert.True(File.Exists(Path.Combine(_directory, "Db 1.txt")));
		}

		[Fact]
		public void Pruning_Disabled_KeepsAllGenerations()
		{
			CreateFile("Db 1.bak", 2);
			CreateFile("Db 2.bak", 1);
			var info = CreateInfo(1);
			// With pruning off, a limit of 1 is exceeded and both files still stay.
			info.RemoveOlderBackupFiles = false;

			RunBackup(info);

			Assert.Equal(new[] { "Db 1.bak", "Db 2.bak" }, FileNames("*.bak"));
		}

		[Fact]
		public void MissingFolder_IsReportedAndNotCreated()
		{
			var info = CreateInfo(3, EmailNotificationType.OnlyFailure);
			info.Directory = Path.Combine(_directory, "missing");
			Directory.CreateDirectory(info.EmailProvider.PickupDirectory);

			RunBackup(info);

			// The program must report the absent directory, not create it.
			Assert.False(Directory.Exists(info.Directory));
			var mail = File.ReadAllText(Assert.Single(Directory.GetFiles(info.EmailProvider.PickupDirectory, "*.eml")));
			Assert.Contains(string.Format(ZenlaNia.Resources.DbServerManager.DbServerManager_BackupConfig_DirectoryNotFoundException, info.Directory), mail);
		}

		[Fact]
		public void FailedBackup_IsReportedWithPruningErrorsAheadOfIt()
		{
			var locked = CreateFile("Db locked.bak", 3);
			CreateFile("Db 2.bak", 2);
			CreateFile("Db 1.bak", 1);
			// Limit 2 with three generations: 3 + 1 - 2 = 2 oldest should go, the locked file (3
			// days) and Db 2.bak; only the latter can be deleted.
			var info = CreateInfo(2, EmailNotificationType.OnlyFailure);
			Directory.CreateDirectory(info.EmailProvider.PickupDirectory);

			using (LockFile(locked))
			{
				RunBackup(info);
			}

			// The locked file stays, the next oldest is still removed.
			Assert.Equal(new[] { "Db 1.bak", "Db locked.bak" }, FileNames("*.bak"));

			// The failure mail carries the deletion error ahead of the backup's exception, and the log file with both.
			var mail = File.ReadAllText(Assert.Single(Directory.GetFiles(info.EmailProvider.PickupDirectory, "*.eml")));
			// The locked file's path must appear in the mail and an exception text must follow it,
			// which shows the pruning error comes first.
			var errorAt = mail.IndexOf(locked, StringComparison.Ordinal);
			Assert.True(errorAt >= 0, mail);
			Assert.True(mail.IndexOf("Exception: ", errorAt, StringComparison.Ordinal) > errorAt, mail);

			// One log file named after the database lands in the backup directory; the mail names
			// it and it also records the locked file.
			var logFile = Assert.Single(Directory.GetFiles(_directory, "Db *.log"));
			Assert.Contains(Path.GetFileName(logFile), mail);
			Assert.Contains(locked, File.ReadAllText(logFile));
		}
	}
}
