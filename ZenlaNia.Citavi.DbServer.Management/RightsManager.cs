namespace ZenlaNia.Citavi.DbServer.Management
{
	/// <summary>
	/// What the signed-in user may do in the DbServer manager, from its server and database roles and its
	/// role in the current project. Without a user nothing is allowed.
	/// </summary>
	public class RightsManager : EntityBase
	{
		#region Variables

		Schema _currentSchema;
		User _currentUser;

		#endregion

		#region Properties

		public bool CanAddOrRemoveUsers => CanManageUsers;

		public bool CanChangeAttachmentsPath => CurrentSchema != null && (IsOwner || HasDatabaseRole(DatabaseRole.SettingsAdmin) || CurrentSchemaRole == SchemaRole.Lecturer);

		public bool CanChangeDatabaseSettings => IsOwner || HasDatabaseRole(DatabaseRole.SettingsAdmin);

		/// <summary>
		/// The sign-in mode is the server's, so only its administrators change it.
		/// </summary>
		public bool CanChangeLoginMode => IsSysAdmin;

		public bool CanChangeSchema => CurrentSchema != null && (IsOwner || CurrentSchemaRole == SchemaRole.Lecturer);

		public bool CanConfigBackup => IsOwner;

		public bool CanConfigFullTextSearch => IsOwner;

		public bool CanCopyLocalProjectToSchema => IsOwner || HasDatabaseRole(DatabaseRole.ProjectCreator) || HasDatabaseRole(DatabaseRole.ImportExportRole);

		public bool CanCreateSchema => IsOwner || HasDatabaseRole(DatabaseRole.ProjectCreator);

		public bool CanDropDatabase => IsOwner;

		public bool CanDropSchema => CurrentSchema != null && CurrentSchema.Properties.Type == SchemaType.Project && (IsOwner || CurrentSchemaRole == SchemaRole.Lecturer);

		public bool CanManageLicense => IsOwner;

		public bool CanManageUsers => IsOwner || HasDatabaseRole(DatabaseRole.UserManager) || HasDatabaseRole(DatabaseRole.AccessAdmin) || (CurrentUser != null && CurrentUser.ServerRoles.HasFlag(ServerRole.SecurityAdmin));

		public bool CanRenameDatabase => IsOwner;

		/// <summary>
		/// A restore creates a database, which needs the server's administrators.
		/// </summary>
		public bool CanRestoreBackup => IsSysAdmin;

		public bool CanUpdateSchemaVersion => CurrentSchema != null && (IsOwner || CurrentSchemaRole == SchemaRole.Lecturer);

		public Schema CurrentSchema
		{
			get { return _currentSchema; }
			set
			{
				if (Set(ref _currentSchema, value))
					OnPropertyChanged(string.Empty);
			}
		}

		/// <summary>
		/// The user's role in the current project, the highest of its own and its groups'.
		/// </summary>
		SchemaRole CurrentSchemaRole
		{
			get
			{
				var role = SchemaRole.Public;
				if (CurrentSchema == null || CurrentUser == null)
					return role;

				foreach (var permission in CurrentSchema.Properties.Permissions)
				{
					if ((permission.User == CurrentUser || CurrentUser.Groups.Exists(group => group.Name == permission.User.Name)) && permission.Role > role)
						role = permission.Role;
				}
				return role;
			}
		}

		public User CurrentUser
		{
			get { return _currentUser; }
			set
			{
				if (Set(ref _currentUser, value))
					OnPropertyChanged(string.Empty);
			}
		}

		bool IsOwner => IsSysAdmin || HasDatabaseRole(DatabaseRole.Owner) || HasDatabaseRole(DatabaseRole.DatabaseOwner);

		bool IsSysAdmin => CurrentUser != null && CurrentUser.ServerRoles.HasFlag(ServerRole.SysAdmin);

		#endregion

		#region Methods

		/// <summary>
		/// True when the user or one of its groups has <paramref name="role"/>.
		/// </summary>
		bool HasDatabaseRole(DatabaseRole role)
		{
			return CurrentUser != null && (CurrentUser.DatabaseRoles.HasFlag(role) || CurrentUser.Groups.Exists(group => group.DatabaseRoles.HasFlag(role)));
		}

		#endregion
	}
}
