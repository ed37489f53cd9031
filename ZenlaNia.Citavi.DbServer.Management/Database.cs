using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Data.SqlClient;

namespace ZenlaNia.Citavi.DbServer.Management
{
	/// <summary>
	/// A database on a server, with its users and schemas as last read.
	/// </summary>
	public partial class Database : EntityBase
	{
		#region Variables

		bool _isOnline;

		#endregion

		#region Constructors

		public Database(Server server, string name)
		{
			Server = server;
			Name = name;
		}

		#endregion

		#region Properties

		/// <summary>
		/// The server's connection string opened on this database.
		/// </summary>
		public string ConnectionString => new SqlConnectionStringBuilder(Server.ConnectionString) { InitialCatalog = Name }.ConnectionString;

		public bool IsOnline
		{
			get { return _isOnline; }
			internal set { Set(ref _isOnline, value); }
		}

		public string Name { get; }

		public DatabaseProperties Properties { get; } = new DatabaseProperties();

		public SchemaCollection Schemas { get; } = new SchemaCollection();

		public Server Server { get; }

		public List<User> Users { get; } = new List<User>();

		#endregion

		#region Methods

		/// <summary>
		/// Opens a connection to the database; <see cref="Management.Server.Disconnect"/> closes it.
		/// </summary>
		public SqlConnection Connect()
		{
			var connection = new SqlConnection(ConnectionString);
			connection.Open();
			return connection;
		}

		internal async Task<SqlConnection> ConnectAsync(CancellationToken cancellationToken)
		{
			var connection = new SqlConnection(ConnectionString);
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
		/// True when the database holds the program's tables of version 5 (its schema of that version);
		/// the database's type then becomes Citavi5.
		/// </summary>
		public async Task<bool> GetIsCitavi5DatabaseAsync(CancellationToken cancellationToken)
		{
			var isCitavi5 = await HasSchemaAsync(DbServerManagerConstants.SchemaNameC5, cancellationToken);
			if (isCitavi5)
				Properties.Type = DatabaseType.Citavi5;
			return isCitavi5;
		}

		internal async Task<bool> HasSchemaAsync(string schemaName, CancellationToken cancellationToken)
		{
			using (var connection = await ConnectAsync(cancellationToken))
			using (var command = connection.CreateCommand())
			{
				command.CommandText = "select count(*) from sys.schemas where name = @Name";
				command.Parameters.AddWithValue("@Name", schemaName);
				return Convert.ToInt32(await command.ExecuteScalarAsync(cancellationToken)) != 0;
			}
		}

		public override string ToString()
		{
			return Name;
		}

		#endregion
	}
}
