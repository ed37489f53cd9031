namespace ZenlaNia.Citavi.DbServer.Management
{
	public class DatabaseProperties
	{
		#region Properties

		/// <summary>
		/// The UNC path of the database's FILESTREAM namespace; empty without FileTable support.
		/// </summary>
		public string FileNamespacePath { get; set; }

		/// <summary>
		/// True when attachments can be kept in FileTables of the database instead of a folder.
		/// </summary>
		public bool SupportsFileTable { get; set; }

		public DatabaseType Type { get; set; }

		#endregion
	}
}
