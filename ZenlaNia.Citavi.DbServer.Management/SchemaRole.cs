namespace ZenlaNia.Citavi.DbServer.Management
{
	/// <summary>
	/// A user's role in a project schema, from no access (Public) to full access (Lecturer).
	/// </summary>
	public enum SchemaRole
	{
		Public,
		Reader,
		Writer,
		Lecturer
	}
}
