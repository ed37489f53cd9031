namespace ZenlaNia.Citavi.DbServer.Management
{
	/// <summary>
	/// What a user does in a database that needs a database role.
	/// </summary>
	public enum DatabaseRight
	{
		CopyProject
	}
}
