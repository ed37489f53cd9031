namespace ZenlaNia.Citavi.DbServer.Management
{
	/// <summary>
	/// How logins sign in: with Windows (Integrated, also named Integrate), with Windows or a SQL Server login
	/// (Mixed), or with a SQL Server login (Basic).
	/// </summary>
	public enum LoginMode
	{
		Integrated,
		Integrate = Integrated,
		Mixed,
		Basic
	}
}
