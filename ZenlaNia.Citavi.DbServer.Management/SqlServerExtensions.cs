using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace ZenlaNia.Citavi.DbServer.Management
{
	/// <summary>
	/// What the management keeps about servers between calls: the databases and schemas last read, and the
	/// names of backup and conversion log files.
	/// </summary>
	public static partial class SqlServerExtensions
	{
		#region Variables

		/// <summary>
		/// The databases last read, by server name.
		/// </summary>
		public static readonly Dictionary<string, List<Database>> _databases = new Dictionary<string, List<Database>>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// The schemas last read, by database name.
		/// </summary>
		public static readonly Dictionary<string, List<Schema>> _databaseSchemas = new Dictionary<string, List<Schema>>(StringComparer.OrdinalIgnoreCase);

		#endregion

		#region Properties

		/// <summary>
		/// A backup file as the backup program names it: "&lt;Name&gt; yyyy-MM-dd HH-mm-ss.bak".
		/// </summary>
		public static Regex NameFromBackupFileRegex { get; } = new Regex(@"^(?<Name>.+) \d{4}-\d{2}-\d{2} \d{2}-\d{2}-\d{2}\.bak$", RegexOptions.IgnoreCase);

		#endregion

		#region Methods

		/// <summary>
		/// The log file of a database's conversion from version 5 to 6, in the temporary folder.
		/// </summary>
		public static string CreateC5ToC6LogFileName(string databaseName)
		{
			return Path.Combine(Path.GetTempPath(), "C5ToC6 " + databaseName + " " + DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss") + ".log");
		}

		#endregion
	}
}
