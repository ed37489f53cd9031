/*
 * Keeps four role flags for one user, which a user-management view can bind to and change. The
 * constructor derives them once from the user's database roles, and each setter raises
 * PropertyChanged through EntityBase only when the value changes.
 */
namespace ZenlaNia.Citavi.DbServer.Management
{
	/// <summary>
	/// A database user as the user management shows it: which of the program's roles it holds.
	/// </summary>
	public class ManagedUser : EntityBase
	{
		#region Variables

		bool _canCreateProjects;
		bool _canManageUsers;
		bool _isDbOwner;
		bool _isSettingsAdmin;

		#endregion

		#region Constructors

		public ManagedUser(User user)
		{
			User = user;
			// Either owner role makes the user a database owner, and an owner gets the other three
			// flags too, so a user with only DatabaseOwner starts with all four true.
			_isDbOwner = (user.DatabaseRoles & (DatabaseRole.Owner | DatabaseRole.DatabaseOwner)) != 0;
			_canManageUsers = _isDbOwner || user.DatabaseRoles.HasFlag(DatabaseRole.UserManager);
			_canCreateProjects = _isDbOwner || user.DatabaseRoles.HasFlag(DatabaseRole.ProjectCreator);
			_isSettingsAdmin = _isDbOwner || user.DatabaseRoles.HasFlag(DatabaseRole.SettingsAdmin);
		}

		#endregion

		#region Properties

		public bool CanCreateProjects
		{
			get { return _canCreateProjects; }
			set { Set(ref _canCreateProjects, value); }
		}

		public bool CanManageUsers
		{
			get { return _canManageUsers; }
			set { Set(ref _canManageUsers, value); }
		}

		public bool IsDbOwner
		{
			get { return _isDbOwner; }
			set { Set(ref _isDbOwner, value); }
		}

		public bool IsSettingsAdmin
		{
			get { return _isSettingsAdmin; }
			set { Set(ref _isSettingsAdmin, value); }
		}

		public User User { get; }

		#endregion
	}
}
