namespace ZenlaNia.Citavi.DbServer.Management
{
	/// <summary>
	/// A schema of a database: the program's own schema or one project.
	/// </summary>
	public class Schema : EntityBase
	{
		#region Constructors

		public Schema(Database database, string name)
		{
			Database = database;
			Name = name;
		}

		#endregion

		#region Properties

		public Database Database { get; }

		public string Name { get; }

		public SchemaProperties Properties { get; } = new SchemaProperties();

		#endregion

		#region Methods

		public override string ToString()
		{
			return Name;
		}

		#endregion
	}
}
