/*
 * Fixes the names of one backup run when it is constructed: the server and database come from the
 * connection string, and the local time of construction stamps the file name.
 */
using System;
using System.IO;
using Microsoft.Data.SqlClient;

namespace ZenlaNia.Citavi.DbServer.Management
{
	/// <summary>
	/// One backup run of a database: the file it writes, named "&lt;Database&gt; yyyy-MM-dd HH-mm-ss.bak",
	/// and the log file beside it.
	/// </summary>
	public class DatabaseBackup
	{
		#region Constants

		public const string BackupFileExtension = "bak";
		const string DateFormat = "yyyy-MM-dd HH-mm-ss";

		#endregion

		#region Constructors

		public DatabaseBackup(DatabaseBackupInfo databaseBackupInfo)
		{
			var builder = new SqlConnectionStringBuilder(databaseBackupInfo.ConnectionString);

			ConnectionString = databaseBackupInfo.ConnectionString;
			DataSource = builder.DataSource;
			Database = builder.InitialCatalog;
			Directory = databaseBackupInfo.Directory;
			Extension = BackupFileExtension;
			Date = DateTime.Now;
			// The time format uses hyphens because colons are not allowed in Windows file names;
			// database Lit in folder B gives B\Lit <time>.bak, so two runs in the same second and
			// folder share a name.
			FullName = Path.Combine(Directory, Database + " " + Date.ToString(DateFormat) + "." + Extension);
			LogFile = Path.ChangeExtension(FullName, "log");
		}

		#endregion

		#region Properties

		public string ConnectionString { get; }

		public string Database { get; }

		public string DataSource { get; }

		public DateTime Date { get; }

		public string Directory { get; }

		public string Extension { get; }

		public string FullName { get; }

		public string LogFile { get; }

		#endregion
	}
}
