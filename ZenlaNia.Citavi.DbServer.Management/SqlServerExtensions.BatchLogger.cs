using ZenlaNia.Logging;

namespace ZenlaNia.Citavi.DbServer.Management
{
	public static partial class SqlServerExtensions
	{
		/// <summary>
		/// The log of the last conversion of a version 5 database (Server.ConvertC5DatabaseToC6Database
		/// starts a new one); the manager saves it beside the database's log file name.
		/// </summary>
		public static BatchLogger BatchLogger { get; internal set; } = new BatchLogger();
	}
}
