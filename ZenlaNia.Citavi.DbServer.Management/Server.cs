using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Data.SqlClient;

namespace ZenlaNia.Citavi.DbServer.Management
{
	/// <summary>
	/// A connection to one database on a SQL Server, as the DbServer manager lists it.
	/// </summary>
	public partial class Server : EntityBase
	{
		#region Constants

		const string MasterDatabaseName = "master";

		#endregion

		#region Variables

		User _currentUser;
		bool _isOnline;

		#endregion

		#region Constructors

		public Server(string connectionString)
		{
			var builder = new SqlConnectionStringBuilder(connectionString);

			ConnectionString = builder.ConnectionString;
			Name = builder.DataSource;
			Database = new Database(this, builder.InitialCatalog);
			Properties = new ServerProperties
			{
				IsAuthenticated = builder.IntegratedSecurity || (!string.IsNullOrEmpty(builder.UserID) && !string.IsNullOrEmpty(builder.Password)),
				Type = GetServerType(builder.DataSource)
			};
		}

		#endregion

		#region Properties

		/// <summary>
		/// How the connection signs in, as the connection lists show it.
		/// </summary>
		public string AuthenticationType
		{
			get
			{
				var builder = new SqlConnectionStringBuilder(ConnectionString);
				if (builder.IntegratedSecurity)
					return "NTLM";

				return builder.Authentication == SqlAuthenticationMethod.NotSpecified || builder.Authentication == SqlAuthenticationMethod.SqlPassword ? "Password | SQL User" : "Password | Custom";
			}
		}

		public string ConnectionString { get; private set; }

		public User CurrentUser
		{
			get { return _currentUser; }
			set { Set(ref _currentUser, value); }
		}

		public Database Database { get; }

		public bool IsOnline
		{
			get { return _isOnline; }
			private set { Set(ref _isOnline, value); }
		}

		/// <summary>
		/// The data source of the connection string.
		/// </summary>
		public string Name { get; }

		/// <summary>
		/// The major version of the server's product (11 for SQL Server 2012); 0 until the server was reached.
		/// </summary>
		internal int ProductMajorVersion { get; private set; }

		public ServerProperties Properties { get; }

		#endregion

		#region Methods

		/// <summary>
		/// Tries to reach the server and the database; a server or database that cannot be reached is offline.
		/// The server's edition tells an Express or Azure server.
		/// </summary>
		public virtual async Task CheckOnlineStatusAsync(CancellationToken cancellationToken)
		{
			try
			{
				using (var connection = await OpenMasterConnectionAsync(cancellationToken))
				using (var command = connection.CreateCommand())
				{
					IsOnline = true;

					command.CommandText = "select state_desc from sys.databases where name = @Name";
					command.Parameters.AddWithValue("@Name", Database.Name);
					Database.IsOnline = string.Equals(await command.ExecuteScalarAsync(cancellationToken) as string, "ONLINE", StringComparison.OrdinalIgnoreCase);

					command.CommandText = "select cast(parsename(cast(serverproperty('ProductVersion') as nvarchar(128)), 4) as int)";
					ProductMajorVersion = Convert.ToInt32(await command.ExecuteScalarAsync(cancellationToken));

					command.CommandText = "select cast(serverproperty('EngineEdition') as int)";
					switch (Convert.ToInt32(await command.ExecuteScalarAsync(cancellationToken)))
					{
						case 4:
							Properties.Type = ServerType.Express;
							break;

						case 5:
						case 8:
							Properties.Type = ServerType.Azure;
							break;
					}
				}
			}
			catch (Exception exception) when (!(exception is OperationCanceledException))
			{
				IsOnline = false;
				Database.IsOnline = false;
			}
		}

		/// <summary>
		/// Sets the server's sign-in mode (LoginMode in the instance's registry key, through the server); it takes
		/// effect when the service starts next.
		/// </summary>
		public virtual async Task ChangeLoginModeAsync(LoginMode loginMode, CancellationToken cancellationToken)
		{
			using (var connection = await OpenMasterConnectionAsync(cancellationToken))
			using (var command = connection.CreateCommand())
			{
				command.CommandText = @"exec xp_instance_regwrite N'HKEY_LOCAL_MACHINE', N'Software\Microsoft\MSSQLServer\MSSQLServer', N'LoginMode', REG_DWORD, @Mode";
				command.Parameters.AddWithValue("@Mode", loginMode == LoginMode.Integrated ? 1 : 2);
				await command.ExecuteNonQueryAsync(cancellationToken);
			}
		}

		/// <summary>
		/// The server of <paramref name="connectionString"/>, read as the manager reads a new connection.
		/// </summary>
		public static Task<Server> CreateAsync(string connectionString, CancellationToken cancellationToken)
		{
			return SqlConnectionParser.ConvertToServerConnectionAsync(connectionString, cancellationToken);
		}

		/// <summary>
		/// Closes a connection opened by <see cref="Management.Database.Connect"/>.
		/// </summary>
		public void Disconnect(SqlConnection connection)
		{
			if (connection == null)
				return;

			connection.Close();
			connection.Dispose();
		}

		static ServerType GetServerType(string dataSource)
		{
			var name = (dataSource ?? string.Empty).Trim();
			if (name.StartsWith("(localdb)", StringComparison.OrdinalIgnoreCase))
				return ServerType.LocalDb;

			if (name.IndexOf(".database.windows.net", StringComparison.OrdinalIgnoreCase) >= 0)
				return ServerType.Azure;

			return ServerType.Standalone;
		}

		internal async Task<SqlConnection> OpenMasterConnectionAsync(CancellationToken cancellationToken)
		{
			var connection = new SqlConnection(new SqlConnectionStringBuilder(ConnectionString) { InitialCatalog = MasterDatabaseName }.ConnectionString);
			try
			{
				await connection.OpenAsync(cancellationToken);
			}
			catch
			{
				connection.Dispose();
				throw;
			}
			return connection;
		}

		/// <summary>
		/// Reads the server's state again: online status, users, schemas and the signed-in user.
		/// </summary>
		public async Task UpdateAsync(CancellationToken cancellationToken)
		{
			await CheckOnlineStatusAsync(cancellationToken);
			if (!IsOnline || !Database.IsOnline)
				return;

			await UpdateDatabasePropertiesAsync(cancellationToken);
			await UpdateUsersAsync(cancellationToken);
			CurrentUser = await GetCurrentUserAsync(cancellationToken);
			await UpdateSchemasAsync(cancellationToken);
		}

		public override string ToString()
		{
			return Name;
		}

		#endregion
	}
}
