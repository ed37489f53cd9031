namespace System.Data
{
	/// <summary>
	/// The kinds of database a project or a schema lives in. Several names stand for the same kind.
	/// </summary>
	public enum DatabaseType
	{
		SQLite,
		Sqlite = SQLite,
		SDB4,
		SqlServer,
		MSSQL = SqlServer,
		MsSql = SqlServer,
		SQLServer = SqlServer,
		SQL_Server = SqlServer,
		SqlServerLegacy,
		SqlServerCE,
		AzureSqlDb,
		SqlAzure = AzureSqlDb,
		Azure = AzureSqlDb,
		Cloud = AzureSqlDb,
		Web,
		CommonSchema,
		HSQLDB
	}
}
