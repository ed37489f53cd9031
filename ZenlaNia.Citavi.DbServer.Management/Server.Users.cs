/*
 * Manages the database's users and their roles. It reads them into Database.Users, creates and
 * drops database users and server logins, changes role membership, and keeps the program's user
 * table in step. Most writes go through ExecuteOnDatabaseAsync, which binds every value as a
 * parameter; where DDL needs a name, the batch itself wraps it with quotename. A user is tied to
 * the server through its Ids dictionary: "PrincipalId" holds decimal text and "Sid" holds
 * uppercase hex, and both are filled only by ReadUser. GetPrincipalId and GetSid therefore need a
 * user read by UpdateUsersAsync or GetCurrentUserAsync. UpdateUsersAsync replaces the whole list,
 * while GetCurrentUserAsync reuses the list's object when the name matches.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Data.SqlClient;

namespace ZenlaNia.Citavi.DbServer.Management
{
	/// <summary>
	/// The users of the database and their roles.
	/// </summary>
	public partial class Server
	{
		#region Constants

		/// <summary>
		/// These role names are spliced into RoleColumns as string literals, so renaming one here
		/// changes which role the user queries test.
		/// </summary>
		public const string ProjectCreatorRoleName = "Citavi Project Creator";
		public const string SettingsAdminRoleName = "Citavi Settings Admin";
		public const string UserManagerRoleName = "Citavi User Manager";
		/// <summary>
		/// This is the extended property on a database user that holds its display name; it is
		/// written and read under this name.
		/// </summary>
		const string DisplayNamePropertyName = "DisplayName";

		/// <summary>
		/// The program's table of the users allowed to use it, in its own schema.
		/// </summary>
		static readonly string CitaviUserTable = "[" + DbServerManagerConstants.SchemaName + "].[CitaviUser]";

		/// <summary>
		/// The role columns every user query returns, for the principal named @Name.
		/// </summary>
		const string RoleColumns = @"is_rolemember('db_owner', dp.name) as IsOwner,
			is_rolemember('db_accessadmin', dp.name) as IsAccessAdmin,
			is_rolemember('" + UserManagerRoleName + @"', dp.name) as IsUserManager,
			is_rolemember('" + ProjectCreatorRoleName + @"', dp.name) as IsProjectCreator,
			is_rolemember('" + SettingsAdminRoleName + @"', dp.name) as IsSettingsAdmin";

		#endregion

		#region Methods

		/// <summary>
		/// Role and user are bracketed by quotename inside the dynamic SQL. Unlike
		/// DropRoleMemberAsync, this method makes no membership check first.
		/// </summary>
		public async Task AddRoleMemberAsync(User user, string role, CancellationToken cancellationToken)
		{
			await ExecuteOnDatabaseAsync("declare @sql nvarchar(max) = N'alter role ' + quotename(@Role) + N' add member ' + quotename(@User); exec (@sql);",
										 cancellationToken, ("@Role", role), ("@User", user.Name));
		}

		/// <summary>
		/// Lets <paramref name="user"/> use the program: enters it into the program's user table.
		/// </summary>
		public async Task AllowUserCitaviUsingAsync(User user, CancellationToken cancellationToken)
		{
			// A new row starts with PerSeat 0. The not-exists clause makes a repeated call insert
			// nothing. GetPrincipalId throws when the user has no "PrincipalId".
			await ExecuteOnDatabaseAsync("insert into " + CitaviUserTable + " (PrincipalId, PerSeat) select @PrincipalId, 0 where not exists (select 1 from " + CitaviUserTable + " where PrincipalId = @PrincipalId)",
										 cancellationToken, ("@PrincipalId", GetPrincipalId(user)));
		}

		/// <summary>
		/// Hands the schemas the user owns to dbo, so the user can be dropped.
		/// </summary>
		public async Task AlterAuthorizationAsync(IEnumerable<string> schemas, CancellationToken cancellationToken)
		{
			// Each schema gets its own connection and batch, with no surrounding transaction. An
			// error therefore stops the loop, and the schemas handled before it keep dbo as their
			// owner.
			foreach (var schema in schemas)
			{
				await ExecuteOnDatabaseAsync("declare @sql nvarchar(max) = N'alter authorization on schema::' + quotename(@Schema) + N' to dbo'; exec (@sql);",
											 cancellationToken, ("@Schema", schema));
			}
		}

		public async Task ChangeUserLicenseAsync(User user, bool canUsePerSeatLicence, CancellationToken cancellationToken)
		{
			// A user without a row in the table updates zero rows without raising an error.
			await ExecuteOnDatabaseAsync("update " + CitaviUserTable + " set PerSeat = @PerSeat where PrincipalId = @PrincipalId",
										 cancellationToken, ("@PerSeat", canUsePerSeatLicence), ("@PrincipalId", GetPrincipalId(user)));
			// The object's flag changes only after the update returned without an exception.
			user.CanUsePerSeatLicence = canUsePerSeatLicence;
		}

		/// <summary>
		/// Creates the database user of a server login, named as the login, and keeps its display name with it.
		/// </summary>
		public async Task CreateDatabaseUserFromLoginAsync(string loginName, string displayName, CancellationToken cancellationToken)
		{
			// The user is created only when no principal of that name exists.
			// sp_addextendedproperty fails on an existing property, so the batch updates the
			// property when it is already there. Class 4 marks database principals, and a null
			// display name falls back to the login name.
			await ExecuteOnDatabaseAsync(@"if not exists (select 1 from sys.database_principals where name = @Login)
				begin
					declare @sql nvarchar(max) = N'create user ' + quotename(@Login) + N' for login ' + quotename(@Login);
					exec (@sql);
				end
				if exists (select 1 from sys.extended_properties where class = 4 and major_id = user_id(@Login) and name = @Property)
					exec sp_updateextendedproperty @name = @Property, @value = @DisplayName, @level0type = N'USER', @level0name = @Login;
				else
					exec sp_addextendedproperty @name = @Property, @value = @DisplayName, @level0type = N'USER', @level0name = @Login;",
				cancellationToken, ("@Login", loginName), ("@DisplayName", displayName ?? loginName), ("@Property", DisplayNamePropertyName));
		}

		public Task DropDatabaseUserAsync(User user, CancellationToken cancellationToken)
		{
			// Runs against the managed database, which also removes the user's row from the
			// program's table.
			return DropDatabaseUserAsync(Database.Name, user, cancellationToken);
		}

		/// <summary>
		/// Drops the user of <paramref name="user"/>'s name from the database <paramref name="database"/>,
		/// and from the program's user table when that is the managed database.
		/// </summary>
		public async Task DropDatabaseUserAsync(string database, User user, CancellationToken cancellationToken)
		{
			// Copies the server's connection string with only the catalog swapped, so the same
			// server and credentials reach the other database.
			var connectionString = new SqlConnectionStringBuilder(ConnectionString) { InitialCatalog = database }.ConnectionString;
			using (var connection = new SqlConnection(connectionString))
			using (var command = connection.CreateCommand())
			{
				await connection.OpenAsync(cancellationToken);
				// user_id(@User) resolves only while the user still exists, so the delete must
				// come before the drop in the same batch. The table lives only in the managed
				// database, so other databases skip the delete.
				command.CommandText = (database == Database.Name ? "delete from " + CitaviUserTable + " where PrincipalId = user_id(@User); " : string.Empty) +
									  "if exists (select 1 from sys.database_principals where name = @User) begin declare @sql nvarchar(max) = N'drop user ' + quotename(@User); exec (@sql); end";
				command.Parameters.AddWithValue("@User", user.Name);
				await command.ExecuteNonQueryAsync(cancellationToken);
			}
			// The object leaves Database.Users even when the user was dropped from another
			// database.
			Database.Users.Remove(user);
		}

		public async Task DropRoleMemberAsync(User user, string role, CancellationToken cancellationToken)
		{
			// is_rolemember guards the drop, so a user who is not a member causes no error.
			await ExecuteOnDatabaseAsync("if is_rolemember(@Role, @User) = 1 begin declare @sql nvarchar(max) = N'alter role ' + quotename(@Role) + N' drop member ' + quotename(@User); exec (@sql); end",
										 cancellationToken, ("@Role", role), ("@User", user.Name));
		}

		/// <summary>
		/// Drops the server login that the SQL user <paramref name="user"/> signs in with.
		/// </summary>
		public async Task DropServerLoginByDbUserAsync(User user, CancellationToken cancellationToken)
		{
			using (var connection = await OpenMasterConnectionAsync(cancellationToken))
			using (var command = connection.CreateCommand())
			{
				// The login is found by SID because its name can differ from the database user's
				// name. If no login has that SID, nothing is dropped.
				command.CommandText = "declare @Login sysname = (select name from sys.server_principals where sid = @Sid); if @Login is not null begin declare @sql nvarchar(max) = N'drop login ' + quotename(@Login); exec (@sql); end";
				// Size 85 matches the longest SID type in SQL Server; GetSid turns the stored hex
				// back into bytes.
				command.Parameters.Add("@Sid", SqlDbType.VarBinary, 85).Value = GetSid(user);
				await command.ExecuteNonQueryAsync(cancellationToken);
			}
		}

		/// <summary>
		/// On Azure the login is named as the user and lives in master.
		/// </summary>
		public async Task DropServerLoginByDbUserOnAzureAsync(User user, CancellationToken cancellationToken)
		{
			using (var connection = await OpenMasterConnectionAsync(cancellationToken))
			using (var command = connection.CreateCommand())
			{
				// sys.sql_logins lists only SQL-authenticated logins, so Windows logins of the
				// same name are left alone.
				command.CommandText = "if exists (select 1 from sys.sql_logins where name = @Login) begin declare @sql nvarchar(max) = N'drop login ' + quotename(@Login); exec (@sql); end";
				command.Parameters.AddWithValue("@Login", user.Name);
				await command.ExecuteNonQueryAsync(cancellationToken);
			}
		}

		/// <summary>
		/// Each call opens and disposes its own connection, so two calls never share a transaction.
		/// </summary>
		async Task ExecuteOnDatabaseAsync(string commandText, CancellationToken cancellationToken, params (string Name, object Value)[] parameters)
		{
			using (var connection = await Database.ConnectAsync(cancellationToken))
			using (var command = connection.CreateCommand())
			{
				command.CommandText = commandText;
				foreach (var parameter in parameters)
					command.Parameters.AddWithValue(parameter.Name, parameter.Value ?? DBNull.Value);
				await command.ExecuteNonQueryAsync(cancellationToken);
			}
		}

		/// <summary>
		/// Removes <paramref name="user"/> from the program's user table; the database user stays.
		/// </summary>
		public async Task ForbidUserCitaviUsingAsync(User user, CancellationToken cancellationToken)
		{
			// A user without a row deletes nothing and raises no error.
			await ExecuteOnDatabaseAsync("delete from " + CitaviUserTable + " where PrincipalId = @PrincipalId",
										 cancellationToken, ("@PrincipalId", GetPrincipalId(user)));
		}

		public async Task<ManagedUser> GetCurrentUserAsManagedUserAsync(CancellationToken cancellationToken)
		{
			var user = await GetCurrentUserAsync(cancellationToken);
			// Null when the current principal has no row in sys.database_principals.
			return user == null ? null : new ManagedUser(user);
		}

		/// <summary>
		/// The signed-in user with its server roles and the Windows groups it reaches the database through.
		/// It is the same object as in <see cref="Management.Database.Users"/> where that list holds it.
		/// </summary>
		public async Task<User> GetCurrentUserAsync(CancellationToken cancellationToken)
		{
			using (var connection = await Database.ConnectAsync(cancellationToken))
			using (var command = connection.CreateCommand())
			{
				// With no argument, database_principal_id() names the connection's own principal,
				// and is_srvrolemember checks the connection's login.
				command.CommandText = @"select dp.name, dp.type, dp.principal_id, dp.sid, cast(ep.value as nvarchar(256)) as DisplayName, " + RoleColumns + @",
						is_srvrolemember('sysadmin') as IsSysAdmin, is_srvrolemember('securityadmin') as IsSecurityAdmin
					from sys.database_principals dp
					left join sys.extended_properties ep on ep.class = 4 and ep.major_id = dp.principal_id and ep.name = @Property
					where dp.principal_id = database_principal_id()";
				command.Parameters.AddWithValue("@Property", DisplayNamePropertyName);

				User user;
				using (var reader = await command.ExecuteReaderAsync(cancellationToken))
				{
					if (!await reader.ReadAsync(cancellationToken))
						return null;

					var name = reader.GetString(0);
					// Reusing the list's object with an ordinal name match lets the roles set
					// below show in Database.Users as well; ReadUser runs only for a user the list
					// lacks.
					user = Database.Users.FirstOrDefault(known => known.Name.Equals(name, StringComparison.Ordinal)) ?? ReadUser(reader);
					// ServerRoles must be set before ReadDatabaseRoles, because that method grants
					// AdministratorRole for SysAdmin.
					user.ServerRoles = (IsTrue(reader["IsSysAdmin"]) ? ServerRole.SysAdmin : ServerRole.None) |
									   (IsTrue(reader["IsSecurityAdmin"]) ? ServerRole.SecurityAdmin : ServerRole.None);
					user.DatabaseRoles = ReadDatabaseRoles(reader, user);
				}

				// sys.user_token holds the principals of the session's security token; only
				// Windows groups are kept, with their own role columns.
				command.CommandText = "select ut.name, " + RoleColumns + " from sys.user_token ut join sys.database_principals dp on dp.principal_id = ut.principal_id where ut.type = 'WINDOWS GROUP'";
				command.Parameters.Clear();
				// Clearing first stops repeated calls from adding the same groups again to a
				// reused user.
				user.Groups.Clear();
				using (var reader = await command.ExecuteReaderAsync(cancellationToken))
				{
					while (await reader.ReadAsync(cancellationToken))
					{
						// Groups built here get roles but no Ids, so GetPrincipalId or GetSid
						// would throw on them.
						var group = new User(Database, reader.GetString(0), UserType.WindowsGroup);
						group.DatabaseRoles = ReadDatabaseRoles(reader, group);
						user.Groups.Add(group);
					}
				}
				return user;
			}
		}

		/// <summary>
		/// The database user with the security id <paramref name="sid"/>, read anew into the user list; null without one.
		/// </summary>
		public async Task<User> GetDatabaseUserAsync(byte[] sid, CancellationToken cancellationToken)
		{
			await UpdateUsersAsync(cancellationToken);
			// Uses the same hex form as ReadUser; for example, bytes 0x01, 0x0A give "010A".
			var text = ToHex(sid);
			// Users without a "Sid" are skipped; null when none matches.
			return Database.Users.FirstOrDefault(user => user.Ids.TryGetValue("Sid", out var userSid) && userSid == text);
		}

		public async Task<IEnumerable<ManagedUser>> GetManagedUsersAsync(CancellationToken cancellationToken)
		{
			await UpdateUsersAsync(cancellationToken);
			// ToList takes a snapshot, so a later UpdateUsersAsync does not change the returned
			// list.
			return Database.Users.Select(user => new ManagedUser(user)).ToList();
		}

		/// <summary>
		/// The users of <paramref name="managedUsers"/> that are not in the program's user table.
		/// </summary>
		public async Task<IEnumerable<ManagedUser>> GetNotGarvetroUsersAsync(IEnumerable<ManagedUser> managedUsers, CancellationToken cancellationToken)
		{
			// Ids read from the table are compared as ints; a user without "PrincipalId" makes
			// GetPrincipalId throw during the filter.
			var principalIds = new HashSet<int>();
			using (var connection = await Database.ConnectAsync(cancellationToken))
			using (var command = connection.CreateCommand())
			{
				command.CommandText = "select PrincipalId from " + CitaviUserTable;
				using (var reader = await command.ExecuteReaderAsync(cancellationToken))
				{
					while (await reader.ReadAsync(cancellationToken))
						principalIds.Add(reader.GetInt32(0));
				}
			}
			return managedUsers.Where(managedUser => !principalIds.Contains(GetPrincipalId(managedUser.User))).ToList();
		}

		/// <summary>
		/// The logins of the server that have no user in the database yet.
		/// </summary>
		public async Task<IEnumerable<string>> GetNotUsedLoginsForDatabaseAccessAsync(CancellationToken cancellationToken)
		{
			var logins = new List<string>();
			using (var connection = await Database.ConnectAsync(cancellationToken))
			using (var command = connection.CreateCommand())
			{
				// Types S, U and G are SQL logins, Windows logins and Windows groups. Disabled
				// logins, the internal ## logins and the NT SERVICE and NT AUTHORITY accounts are
				// left out. A login counts as used when some database principal carries its SID.
				command.CommandText = @"select sp.name from sys.server_principals sp
					where sp.type in ('S', 'U', 'G') and sp.is_disabled = 0 and sp.name not like '##%' and sp.name not like 'NT SERVICE\%' and sp.name not like 'NT AUTHORITY\%'
					and not exists (select 1 from sys.database_principals dp where dp.sid = sp.sid)
					order by sp.name";
				using (var reader = await command.ExecuteReaderAsync(cancellationToken))
				{
					while (await reader.ReadAsync(cancellationToken))
						logins.Add(reader.GetString(0));
				}
			}
			return logins;
		}

		/// <summary>
		/// The schemas owned by the principal with the id <paramref name="principalId"/>.
		/// </summary>
		public async Task<IEnumerable<string>> GetOwnedDatabaseRolesAsync(string principalId, CancellationToken cancellationToken)
		{
			var schemas = new List<string>();
			using (var connection = await Database.ConnectAsync(cancellationToken))
			using (var command = connection.CreateCommand())
			{
				command.CommandText = "select name from sys.schemas where principal_id = @PrincipalId";
				// Parsed with the invariant culture; text that is not a number throws a
				// FormatException.
				command.Parameters.AddWithValue("@PrincipalId", int.Parse(principalId, CultureInfo.InvariantCulture));
				using (var reader = await command.ExecuteReaderAsync(cancellationToken))
				{
					while (await reader.ReadAsync(cancellationToken))
						schemas.Add(reader.GetString(0));
				}
			}
			return schemas;
		}

		static int GetPrincipalId(User user)
		{
			// Throws KeyNotFoundException when the user was not read by ReadUser.
			return int.Parse(user.Ids["PrincipalId"], CultureInfo.InvariantCulture);
		}

		static byte[] GetSid(User user)
		{
			var text = user.Ids["Sid"];
			// Every two hex characters become one byte, so "010A" gives 0x01 and 0x0A. An odd
			// trailing character is dropped by the integer division.
			return Enumerable.Range(0, text.Length / 2).Select(index => Convert.ToByte(text.Substring(index * 2, 2), 16)).ToArray();
		}

		static bool IsTrue(object value)
		{
			// is_rolemember gives NULL for an unknown role or principal; NULL and 0 both read as
			// false.
			return value != DBNull.Value && Convert.ToInt32(value) == 1;
		}

		/// <summary>
		/// The roles of the row's principal from the <see cref="RoleColumns"/>; dbo is the database owner.
		/// Owners and system administrators administer, project creators import and export.
		/// </summary>
		static DatabaseRole ReadDatabaseRoles(SqlDataReader reader, User user)
		{
			var roles = (IsTrue(reader["IsOwner"]) ? DatabaseRole.Owner : DatabaseRole.None) |
						(IsTrue(reader["IsAccessAdmin"]) ? DatabaseRole.AccessAdmin : DatabaseRole.None) |
						(IsTrue(reader["IsUserManager"]) ? DatabaseRole.UserManager : DatabaseRole.None) |
						(IsTrue(reader["IsProjectCreator"]) ? DatabaseRole.ProjectCreator : DatabaseRole.None) |
						(IsTrue(reader["IsSettingsAdmin"]) ? DatabaseRole.SettingsAdmin : DatabaseRole.None);

			// dbo is found by its name, compared without regard to case.
			if (user.Name.Equals("dbo", StringComparison.OrdinalIgnoreCase))
				roles |= DatabaseRole.DatabaseOwner;
			// Uses whatever ServerRoles holds when called, which GetCurrentUserAsync sets
			// beforehand.
			if ((roles & (DatabaseRole.Owner | DatabaseRole.DatabaseOwner)) != 0 || user.ServerRoles.HasFlag(ServerRole.SysAdmin))
				roles |= DatabaseRole.AdministratorRole;
			// For example, a row that is only ProjectCreator yields ProjectCreator |
			// ImportExportRole, and an Owner row gains AdministratorRole and then
			// ImportExportRole.
			if ((roles & (DatabaseRole.AdministratorRole | DatabaseRole.ProjectCreator)) != 0)
				roles |= DatabaseRole.ImportExportRole;
			return roles;
		}

		/// <summary>
		/// A user from a row of name, type, principal_id, sid and DisplayName.
		/// </summary>
		User ReadUser(SqlDataReader reader)
		{
			UserType type;
			// Trim removes any padding around the type code. S and every unknown code become
			// SqlUser, while E and X both become ExternalUser.
			switch (reader.GetString(1).Trim())
			{
				case "U":
					type = UserType.WindowsUser;
					break;
				case "G":
					type = UserType.WindowsGroup;
					break;
				case "E":
				case "X":
					type = UserType.ExternalUser;
					break;
				default:
					type = UserType.SqlUser;
					break;
			}

			var user = new User(Database, reader.GetString(0), type);
			// The left join yields DBNull when there is no property, which fails the string test,
			// so the display name stays unset.
			if (reader["DisplayName"] is string displayName && displayName.Length != 0)
				user.DisplayName = displayName;
			user.Ids["PrincipalId"] = reader.GetInt32(2).ToString(CultureInfo.InvariantCulture);
			// A NULL sid leaves no "Sid" key, so GetSid and GetDatabaseUserAsync cannot match that
			// user.
			if (reader[3] is byte[] sid)
				user.Ids["Sid"] = ToHex(sid);
			return user;
		}

		static string ToHex(byte[] bytes)
		{
			// X2 gives two uppercase digits per byte, the form GetSid parses and
			// GetDatabaseUserAsync compares.
			return string.Concat(bytes.Select(value => value.ToString("X2", CultureInfo.InvariantCulture)));
		}

		/// <summary>
		/// Reads the database's users (dbo and every user or group that can sign in) with their roles and
		/// whether they use a per-seat licence.
		/// </summary>
		public async Task UpdateUsersAsync(CancellationToken cancellationToken)
		{
			var users = new List<User>();
			using (var connection = await Database.ConnectAsync(cancellationToken))
			using (var command = connection.CreateCommand())
			{
				// principal_id 1 is dbo; ids 2 to 4 (guest, INFORMATION_SCHEMA, sys) are excluded.
				// A NULL sid drops users that have no login.
				command.CommandText = @"select dp.name, dp.type, dp.principal_id, dp.sid, cast(ep.value as nvarchar(256)) as DisplayName, " + RoleColumns + @"
					from sys.database_principals dp
					left join sys.extended_properties ep on ep.class = 4 and ep.major_id = dp.principal_id and ep.name = @Property
					where dp.type in ('S', 'U', 'G', 'E', 'X') and (dp.principal_id = 1 or dp.principal_id > 4) and dp.sid is not null
					order by dp.name";
				command.Parameters.AddWithValue("@Property", DisplayNamePropertyName);
				// @Table is bound here for the second query, which reuses this command.
				command.Parameters.AddWithValue("@Table", CitaviUserTable);
				using (var reader = await command.ExecuteReaderAsync(cancellationToken))
				{
					while (await reader.ReadAsync(cancellationToken))
					{
						var user = ReadUser(reader);
						user.DatabaseRoles = ReadDatabaseRoles(reader, user);
						users.Add(user);
					}
				}

				// If the table is missing, the batch returns no rows, and every user ends up with
				// CanUsePerSeatLicence false.
				command.CommandText = "if object_id(@Table) is not null select PrincipalId from " + CitaviUserTable + " where PerSeat = 1";
				using (var reader = await command.ExecuteReaderAsync(cancellationToken))
				{
					var perSeat = new HashSet<string>();
					while (await reader.ReadAsync(cancellationToken))
						perSeat.Add(reader.GetInt32(0).ToString(CultureInfo.InvariantCulture));
					users.ForEach(user => user.CanUsePerSeatLicence = perSeat.Contains(user.Ids["PrincipalId"]));
				}
			}

			// The list is replaced only after both queries succeeded, so an error leaves the old
			// list in place.
			Database.Users.Clear();
			Database.Users.AddRange(users);
		}

		#endregion
	}
}
