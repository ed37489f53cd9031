using System;

namespace ZenlaNia.Citavi.DbServer.Management
{
	/// <summary>
	/// The database roles of a user: the fixed roles and the program's own roles.
	/// </summary>
	[Flags]
	public enum DatabaseRole
	{
		None = 0,
		/// <summary>
		/// Member of db_owner.
		/// </summary>
		Owner = 1,
		/// <summary>
		/// Member of db_accessadmin.
		/// </summary>
		AccessAdmin = 2,
		/// <summary>
		/// The owner of the database (dbo).
		/// </summary>
		DatabaseOwner = 4,
		UserManager = 8,
		ProjectCreator = 16,
		SettingsAdmin = 32,
		AdministratorRole = 64,
		ImportExportRole = 128
	}
}
