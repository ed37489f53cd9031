using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Citavi.DbServer.Management
{
	/// <summary>
	/// A database principal: a user, or a Windows group a user is a member of.
	/// </summary>
	public class User : EntityBase
	{
		#region Constants

		const string DatabaseOwnerName = "dbo";

		#endregion

		#region Variables

		bool _canUsePerSeatLicence;

		#endregion

		#region Constructors

		public User(Database database, string name, UserType type)
		{
			Database = database;
			Name = name;
			DisplayName = name;
			Type = type;
		}

		#endregion

		#region Properties

		public bool CanUsePerSeatLicence
		{
			get { return _canUsePerSeatLicence; }
			set { Set(ref _canUsePerSeatLicence, value); }
		}

		public Database Database { get; }

		public DatabaseRole DatabaseRoles { get; set; }

		public string DisplayName { get; set; }

		/// <summary>
		/// The Windows groups through which the user reaches the database.
		/// </summary>
		public List<User> Groups { get; } = new List<User>();

		/// <summary>
		/// The principal's ids on the server, e.g. "PrincipalId" and "Sid".
		/// </summary>
		public Dictionary<string, string> Ids { get; } = new Dictionary<string, string>();

		public string Name { get; }

		public ServerRole ServerRoles { get; set; }

		public UserType Type { get; }

		#endregion

		#region Methods

		/// <summary>
		/// The principal whose roles grant <paramref name="right"/>: the user itself, otherwise the first of its
		/// groups that has it; null when none has.
		/// </summary>
		User GetPrincipalForDatabaseRight(DatabaseRight right)
		{
			return new[] { this }.Concat(Groups).FirstOrDefault(principal => principal.HasDatabaseRight(right));
		}

		bool HasDatabaseRight(DatabaseRight right)
		{
			switch (right)
			{
				case DatabaseRight.CopyProject:
					return ServerRoles.HasFlag(ServerRole.SysAdmin) ||
						   (DatabaseRoles & (DatabaseRole.Owner | DatabaseRole.DatabaseOwner | DatabaseRole.ProjectCreator | DatabaseRole.ImportExportRole)) != 0;

				default:
					return false;
			}
		}

		/// <summary>
		/// The name the database knows the user by when it uses <paramref name="right"/>.
		/// </summary>
		public string GetUserNameForDatabaseRight(DatabaseRight right)
		{
			return GetPrincipalForDatabaseRight(right)?.Name ?? Name;
		}

		/// <summary>
		/// The owner of what the user creates with <paramref name="right"/>: dbo for owners and system
		/// administrators, otherwise the principal holding the right.
		/// </summary>
		public string GetOwnerNameForDatabaseRight(DatabaseRight right)
		{
			var principal = GetPrincipalForDatabaseRight(right) ?? this;
			if (principal.ServerRoles.HasFlag(ServerRole.SysAdmin) || (principal.DatabaseRoles & (DatabaseRole.Owner | DatabaseRole.DatabaseOwner)) != 0)
				return DatabaseOwnerName;

			return principal.Name;
		}

		public override string ToString()
		{
			return DisplayName;
		}

		#endregion
	}
}
