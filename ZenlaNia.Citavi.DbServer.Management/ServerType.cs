namespace ZenlaNia.Citavi.DbServer.Management
{
	/// <summary>
	/// The kind of SQL Server a connection points at.
	/// </summary>
	public enum ServerType
	{
		Standalone,
		Express,
		LocalDb,
		LocalContainer,
		Azure,
		OfficeSuite
	}
}
