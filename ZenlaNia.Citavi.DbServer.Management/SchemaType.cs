namespace ZenlaNia.Citavi.DbServer.Management
{
	/// <summary>
	/// A schema of the program's own (Garvetro) or a project schema.
	/// </summary>
	public enum SchemaType
	{
		Project,
		Garvetro
	}
}
