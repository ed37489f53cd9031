namespace ZenlaNia.Citavi.DbServer.Management
{
	/// <summary>
	/// Whether the server has SQL Server's full-text search and the database the program's full-text catalog.
	/// </summary>
	public class FullTextSearchManager
	{
		#region Constants

		public const string CatalogName = "CitaviFullTextCatalog";

		#endregion

		#region Constructors

		public FullTextSearchManager(Server server, bool isSqlServerFullTextInstalled, bool isGarvetroFullTextInstalled)
		{
			Server = server;
			IsSqlServerFullTextInstalled = isSqlServerFullTextInstalled;
			IsGarvetroFullTextInstalled = isGarvetroFullTextInstalled;
		}

		#endregion

		#region Properties

		public bool IsGarvetroFullTextInstalled { get; }

		public bool IsSqlServerFullTextInstalled { get; }

		public Server Server { get; }

		#endregion
	}
}
