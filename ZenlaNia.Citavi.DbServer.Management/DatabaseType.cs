namespace ZenlaNia.Citavi.DbServer.Management
{
	/// <summary>
	/// What a database on the server holds for the program: none of its tables, its tables of version 5
	/// or 6, or nothing the signed-in user may see (Access).
	/// </summary>
	public enum DatabaseType
	{
		None,
		Access,
		Citavi5,
		Citavi6
	}
}
