namespace ZenlaNia.Citavi.DbServer.Management
{
	/// <summary>
	/// How a connection signs in: as the Windows user running the program, as another Windows account it
	/// impersonates, or with a SQL Server login.
	/// </summary>
	public enum AuthentificationType
	{
		Integrated,
		Impersonation,
		SqlServer
	}
}
