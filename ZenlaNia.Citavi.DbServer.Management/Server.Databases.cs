using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Data.SqlClient;

namespace ZenlaNia.Citavi.DbServer.Management
{
	/// <summary>
	/// The databases of the server, and the schemas and their permissions in the managed database.
	/// </summary>
	public partial class Server
	{
		#region Constants

		const string AttachmentsFolderPathKey = "ProjectSettings_AttachmentsFolderPath_1";

		/// <summary>
		/// The project schema roles, from the highest, as the project's creation script names them after the schema.
		/// </summary>
		static readonly (string Suffix, SchemaRole Role)[] SchemaRoles = { (" Manager", SchemaRole.Lecturer), (" Author", SchemaRole.Writer), (" Reader", SchemaRole.Reader) };

		#endregion

		#region Methods

		/// <summary>
		/// Sets the attachments folder of the project in <paramref name="schemaName"/>.
		/// </summary>
		public async Task AddAtachmentsPathToSchemaAsync(string schemaName, string path, CancellationToken cancellationToken)
		{
			var table = SchemaTable(schemaName, "ProjectSettings");
			await ExecuteOnDatabaseAsync("if exists (select 1 from " + table + " where [Key] = @Key) update " + table + " set [Value] = @Value where [Key] = @Key else insert into " + table + " ([Key], [Value]) values (@Key, @Value)",
										 cancellationToken, ("@Key", AttachmentsFolderPathKey), ("@Value", path));
		}

		public Task ChangeUserSchemaPermissionAsync(Schema schema, User user, SchemaRole role)
		{
			return ChangeUserSchemaPermissionAsync(schema, user, role, CancellationToken.None);
		}

		/// <summary>
		/// Gives <paramref name="user"/> the role <paramref name="role"/> in the project: it leaves the project's
		/// other roles; Public leaves it in none.
		/// </summary>
		public async Task ChangeUserSchemaPermissionAsync(Schema schema, User user, SchemaRole role, CancellationToken cancellationToken)
		{
			foreach (var schemaRole in SchemaRoles)
			{
				if (schemaRole.Role == role)
					await AddRoleMemberAsync(user, schema.Name + schemaRole.Suffix, cancellationToken);
				else
					await DropRoleMemberAsync(user, schema.Name + schemaRole.Suffix, cancellationToken);
			}

			var permission = schema.Properties.Permissions.FirstOrDefault(item => item.User == user);
			if (permission != null)
				permission.Role = role;
		}

		/// <summary>
		/// Creates the program's database roles that are missing.
		/// </summary>
		public async Task CheckGarvetroRoleAvailabilityAsync(CancellationToken cancellationToken)
		{
			foreach (var role in new[] { ProjectCreatorRoleName, UserManagerRoleName, SettingsAdminRoleName })
			{
				await ExecuteOnDatabaseAsync("if database_principal_id(@Role) is null begin declare @sql nvarchar(max) = N'create role ' + quotename(@Role) + N' authorization dbo'; exec (@sql); end",
											 cancellationToken, ("@Role", role));
			}
		}

		/// <summary>
		/// Drops the managed database. Other connections to it are ended first.
		/// </summary>
		public async Task DropDatabaseAsync(CancellationToken cancellationToken)
		{
			SqlConnection.ClearAllPools();
			await ExecuteOnMasterAsync(@"if db_id(@Name) is not null
				begin
					declare @sql nvarchar(max) = N'alter database ' + quotename(@Name) + N' set single_user with rollback immediate; drop database ' + quotename(@Name);
					exec (@sql);
				end", cancellationToken, ("@Name", Database.Name));
			Database.IsOnline = false;
		}

		async Task ExecuteOnMasterAsync(string commandText, CancellationToken cancellationToken, params (string Name, object Value)[] parameters)
		{
			using (var connection = await OpenMasterConnectionAsync(cancellationToken))
			using (var command = connection.CreateCommand())
			{
				command.CommandText = commandText;
				command.CommandTimeout = 0;
				foreach (var parameter in parameters)
					command.Parameters.AddWithValue(parameter.Name, parameter.Value ?? DBNull.Value);
				await command.ExecuteNonQueryAsync(cancellationToken);
			}
		}

		/// <summary>
		/// The databases of the server but the system databases, each with what it holds for the program as far as
		/// the server's catalog tells: Citavi6 where the program's schema is there, Access where the signed-in user
		/// may not open it. With <paramref name="databaseName"/> only that database is read.
		/// </summary>
		public async Task<IEnumerable<Database>> GetDatabasesAsync(CancellationToken cancellationToken, string databaseName = null)
		{
			if (databaseName == null && SqlServerExtensions._databases.TryGetValue(Name, out var cached))
				return cached;

			var databases = new List<Database>();
			using (var connection = await OpenMasterConnectionAsync(cancellationToken))
			using (var command = connection.CreateCommand())
			{
				command.CommandText = "select name, has_dbaccess(name) from sys.databases where database_id > 4 and state_desc = 'ONLINE' and (@Name is null or name = @Name) order by name";
				command.Parameters.AddWithValue("@Name", (object)databaseName ?? DBNull.Value);
				using (var reader = await command.ExecuteReaderAsync(cancellationToken))
				{
					while (await reader.ReadAsync(cancellationToken))
					{
						var database = new Database(this, reader.GetString(0)) { IsOnline = true };
						database.Properties.Type = reader.GetInt32(1) == 1 ? DatabaseType.None : DatabaseType.Access;
						databases.Add(database);
					}
				}
			}

			foreach (var database in databases.Where(database => database.Properties.Type != DatabaseType.Access))
			{
				if (await database.HasSchemaAsync(DbServerManagerConstants.SchemaName, cancellationToken))
					database.Properties.Type = DatabaseType.Citavi6;
			}

			// A read of one database replaces it in the list kept for the server.
			if (databaseName == null)
				SqlServerExtensions._databases[Name] = databases;
			else if (SqlServerExtensions._databases.TryGetValue(Name, out var known))
			{
				known.RemoveAll(database => database.Name.Equals(databaseName, StringComparison.OrdinalIgnoreCase));
				known.AddRange(databases);
			}
			return databases;
		}

		/// <summary>
		/// The schemas of the managed database that the program knows (kept until the cache is cleared): its own schema and the project
		/// schemas (those with a DBVersion table), with version, attachments folder and permissions.
		/// </summary>
		public async Task<IEnumerable<Schema>> GetDatabaseSchemasAsync(CancellationToken cancellationToken)
		{
			if (SqlServerExtensions._databaseSchemas.TryGetValue(Database.Name, out var cached))
				return cached;

			var schemas = new List<Schema>();
			using (var connection = await Database.ConnectAsync(cancellationToken))
			using (var command = connection.CreateCommand())
			{
				command.CommandText = @"select s.name from sys.schemas s
					where s.name = @OwnSchema or exists (select 1 from sys.tables t where t.schema_id = s.schema_id and t.name = 'DBVersion')
					order by s.name";
				command.Parameters.AddWithValue("@OwnSchema", DbServerManagerConstants.SchemaName);
				using (var reader = await command.ExecuteReaderAsync(cancellationToken))
				{
					while (await reader.ReadAsync(cancellationToken))
					{
						var schema = new Schema(Database, reader.GetString(0));
						schema.Properties.Type = schema.Name == DbServerManagerConstants.SchemaName ? SchemaType.Garvetro : SchemaType.Project;
						schemas.Add(schema);
					}
				}

				foreach (var schema in schemas.Where(schema => schema.Properties.Type == SchemaType.Project))
				{
					command.Parameters.Clear();
					command.CommandText = "select top 1 [Version], [ServiceRelease] from " + SchemaTable(schema.Name, "DBVersion");
					using (var reader = await command.ExecuteReaderAsync(cancellationToken))
					{
						if (await reader.ReadAsync(cancellationToken))
						{
							schema.Properties.GarvetroVersion = new Version(reader.GetString(0));
							schema.Properties.GarvetroServiceRelease = Convert.ToInt32(reader[1]);
						}
					}

					command.CommandText = "if object_id(@Table) is not null select [Value] from " + SchemaTable(schema.Name, "ProjectSettings") + " where [Key] = @Key";
					command.Parameters.AddWithValue("@Table", SchemaTable(schema.Name, "ProjectSettings"));
					command.Parameters.AddWithValue("@Key", AttachmentsFolderPathKey);
					schema.Properties.GarvetroAttachmentsPath = await command.ExecuteScalarAsync(cancellationToken) as string;
				}

				await ReadPermissionsAsync(command, schemas.Where(schema => schema.Properties.Type == SchemaType.Project), cancellationToken);
			}
			SqlServerExtensions._databaseSchemas[Database.Name] = schemas;
			return schemas;
		}

		/// <summary>
		/// True when a database of that name is on the server.
		/// </summary>
		public async Task<bool> IsDatabaseAvailableAsync(string databaseName, CancellationToken cancellationToken)
		{
			using (var connection = await OpenMasterConnectionAsync(cancellationToken))
			using (var command = connection.CreateCommand())
			{
				command.CommandText = "select count(*) from sys.databases where name = @Name";
				command.Parameters.AddWithValue("@Name", databaseName);
				return Convert.ToInt32(await command.ExecuteScalarAsync(cancellationToken)) != 0;
			}
		}

		/// <summary>
		/// True when the database holds no tables of its users.
		/// </summary>
		public async Task<bool> IsDatabaseEmptyAsync(string databaseName, CancellationToken cancellationToken)
		{
			var database = new Database(this, databaseName);
			using (var connection = await database.ConnectAsync(cancellationToken))
			using (var command = connection.CreateCommand())
			{
				command.CommandText = "select count(*) from sys.tables where is_ms_shipped = 0";
				return Convert.ToInt32(await command.ExecuteScalarAsync(cancellationToken)) == 0;
			}
		}

		/// <summary>
		/// True when a database of that name can be created or used: it does not exist yet, or it is empty or holds the program's tables.
		/// </summary>
		public async Task<bool> IsDatabaseValidAsync(string databaseName, CancellationToken cancellationToken)
		{
			if (!await IsDatabaseAvailableAsync(databaseName, cancellationToken))
				return true;

			var database = new Database(this, databaseName);
			return await IsDatabaseEmptyAsync(databaseName, cancellationToken) ||
				   await database.HasSchemaAsync(DbServerManagerConstants.SchemaName, cancellationToken) ||
				   await database.GetIsCitavi5DatabaseAsync(cancellationToken);
		}

		/// <summary>
		/// Reads which users have which role in each project; users without one are Public.
		/// </summary>
		async Task ReadPermissionsAsync(SqlCommand command, IEnumerable<Schema> schemas, CancellationToken cancellationToken)
		{
			var members = new List<(string Role, string Member)>();
			command.Parameters.Clear();
			command.CommandText = @"select r.name, m.name from sys.database_role_members rm
				join sys.database_principals r on r.principal_id = rm.role_principal_id
				join sys.database_principals m on m.principal_id = rm.member_principal_id";
			using (var reader = await command.ExecuteReaderAsync(cancellationToken))
			{
				while (await reader.ReadAsync(cancellationToken))
					members.Add((reader.GetString(0), reader.GetString(1)));
			}

			foreach (var schema in schemas)
			{
				schema.Properties.Permissions.Clear();
				foreach (var user in Database.Users)
				{
					var role = SchemaRoles.Where(schemaRole => members.Contains((schema.Name + schemaRole.Suffix, user.Name)))
										  .Select(schemaRole => schemaRole.Role)
										  .DefaultIfEmpty(SchemaRole.Public)
										  .First();
					schema.Properties.Permissions.Add(new Permission(schema, user, role));
				}
			}
		}

		/// <summary>
		/// Renames the managed database. Other connections to it are ended first.
		/// </summary>
		public async Task RenameDatabaseAsync(string newDatabaseName, CancellationToken cancellationToken)
		{
			SqlConnection.ClearAllPools();
			await ExecuteOnMasterAsync(@"declare @sql nvarchar(max) = N'alter database ' + quotename(@Name) + N' set single_user with rollback immediate; alter database ' + quotename(@Name) + N' modify name = ' + quotename(@NewName) + N'; alter database ' + quotename(@NewName) + N' set multi_user';
				exec (@sql);", cancellationToken, ("@Name", Database.Name), ("@NewName", newDatabaseName));
		}

		/// <summary>
		/// Restores the backup file <paramref name="fileName"/> of <paramref name="sourceDatabase"/> as this server's
		/// database, its files moved beside the server's default data files under the new name.
		/// </summary>
		public async Task RestoreDatabaseAsync(Database sourceDatabase, string fileName, CancellationToken cancellationToken)
		{
			var files = new List<(string LogicalName, string Type)>();
			using (var connection = await OpenMasterConnectionAsync(cancellationToken))
			using (var command = connection.CreateCommand())
			{
				command.CommandTimeout = 0;
				command.CommandText = "restore filelistonly from disk = @FileName";
				command.Parameters.AddWithValue("@FileName", fileName);
				using (var reader = await command.ExecuteReaderAsync(cancellationToken))
				{
					while (await reader.ReadAsync(cancellationToken))
						files.Add((reader.GetString(reader.GetOrdinal("LogicalName")), reader.GetString(reader.GetOrdinal("Type"))));
				}

				command.CommandText = "select cast(serverproperty('InstanceDefaultDataPath') as nvarchar(4000)), cast(serverproperty('InstanceDefaultLogPath') as nvarchar(4000))";
				string dataPath, logPath;
				using (var reader = await command.ExecuteReaderAsync(cancellationToken))
				{
					await reader.ReadAsync(cancellationToken);
					dataPath = reader.GetString(0);
					logPath = reader.GetString(1);
				}

				// Each file is moved to <path>\<new name>_<index>.<mdf|ldf|ndf>, so the restore does not overwrite the source database's files.
				var moves = files.Select((file, index) => (Parameter: "@File" + index, file.LogicalName, Target: System.IO.Path.Combine(file.Type == "L" ? logPath : dataPath, Database.Name + "_" + index + (file.Type == "L" ? ".ldf" : index == 0 ? ".mdf" : ".ndf")))).ToList();
				command.Parameters.Clear();
				command.CommandText = "restore database @Name from disk = @FileName with recovery" + string.Concat(moves.Select(move => ", move " + move.Parameter + "Name to " + move.Parameter + "Target"));
				command.Parameters.AddWithValue("@Name", Database.Name);
				command.Parameters.AddWithValue("@FileName", fileName);
				foreach (var move in moves)
				{
					command.Parameters.AddWithValue(move.Parameter + "Name", move.LogicalName);
					command.Parameters.AddWithValue(move.Parameter + "Target", move.Target);
				}
				await command.ExecuteNonQueryAsync(cancellationToken);
			}
			await CheckOnlineStatusAsync(cancellationToken);
		}

		static string SchemaTable(string schemaName, string table)
		{
			return "[" + schemaName.Replace("]", "]]") + "].[" + table + "]";
		}

		async Task UpdateDatabasePropertiesAsync(CancellationToken cancellationToken)
		{
			using (var connection = await Database.ConnectAsync(cancellationToken))
			using (var command = connection.CreateCommand())
			{
				command.CommandText = @"select case when exists (select 1 from sys.database_filestream_options where database_id = db_id() and directory_name is not null and non_transacted_access > 0) then 1 else 0 end,
					filetablerootpath()";
				try
				{
					using (var reader = await command.ExecuteReaderAsync(cancellationToken))
					{
						await reader.ReadAsync(cancellationToken);
						Database.Properties.SupportsFileTable = reader.GetInt32(0) == 1 && !reader.IsDBNull(1);
						Database.Properties.FileNamespacePath = reader.IsDBNull(1) ? null : reader.GetString(1);
					}
				}
				catch (SqlException)
				{
					// Azure SQL and editions without FILESTREAM know neither view nor function.
					Database.Properties.SupportsFileTable = false;
					Database.Properties.FileNamespacePath = null;
				}
			}
			Database.Properties.Type = await Database.HasSchemaAsync(DbServerManagerConstants.SchemaName, cancellationToken) ? DatabaseType.Citavi6 :
									   await Database.GetIsCitavi5DatabaseAsync(cancellationToken) ? DatabaseType.Citavi5 : DatabaseType.None;
		}

		public async Task UpdateSchemasAsync(CancellationToken cancellationToken)
		{
			SqlServerExtensions._databaseSchemas.Remove(Database.Name);
			var schemas = await GetDatabaseSchemasAsync(cancellationToken);
			Database.Schemas.Clear();
			Database.Schemas.AddRange(schemas);
		}

		#endregion
	}
}
