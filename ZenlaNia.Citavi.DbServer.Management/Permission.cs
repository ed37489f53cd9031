namespace ZenlaNia.Citavi.DbServer.Management
{
	/// <summary>
	/// The role one user or group has in one project schema.
	/// </summary>
	public class Permission : EntityBase
	{
		#region Variables

		SchemaRole _role;

		#endregion

		#region Constructors

		public Permission(Schema schema, User user, SchemaRole role)
		{
			Schema = schema;
			User = user;
			_role = role;
		}

		#endregion

		#region Properties

		public SchemaRole Role
		{
			get { return _role; }
			set { Set(ref _role, value); }
		}

		public Schema Schema { get; }

		public User User { get; }

		#endregion
	}
}
