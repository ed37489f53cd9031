namespace ZenlaNia.Citavi.DbServer.Management
{
	/// <summary>
	/// What a database on the server holds: the program's tables of version 5 or 6, or none of them.
	/// </summary>
	public enum DatabaseType
	{
		Access,
		Citavi5,
		Citavi6
	}
}
