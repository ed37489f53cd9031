/*
 * Creates a SQL Server database and prepares it for use. Outside Azure it connects to the server
 * with no initial catalog, creates the database unless IsDatabaseCreated is set, and then sets
 * auto_close off and snapshot isolation on. It then connects to DatabaseName and runs the
 * generated creation script batch by batch. Full-text search is set up last, and only when the
 * server has it installed and the catalog is not there yet. The sync and async full-text methods
 * do the same checks and can be called on their own with any open connection.
 */
using Microsoft.Data.SqlClient;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Persistence.SqlScripts.SQL_Server;
using System;
using System.Data.Common;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.Persistence
{
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class SqlServerDatabaseCreator
	{
		#region Properties

		public string ConnectionString { get; private set; }
		public string DatabaseName { get; private set; }
		public SqlServerSyntaxVersion SyntaxVersion { get; set; }

		/// <summary>
		/// Get or sets a value indicating whether the database with the current <see cref="DatabaseName"/> 
		/// already exists. <c>True</c> if a database with the current <see cref="DatabaseName"/> already exists
		/// on the server, <c>false</c> if the database will need to be created.
		/// </summary>
		public bool IsDatabaseCreated { get; set; }

		#endregion Properties

		#region Constructors

		public SqlServerDatabaseCreator( string connectionString, string databaseName )
		{
			ConnectionString = connectionString;
			DatabaseName = databaseName;
		}

		#endregion Constructors

		#region Methods

		public Task CreateAsync()
			=> CreateAsync( CancellationToken.None );

		public async Task CreateAsync( CancellationToken cancellationToken )
		{
			var connectionStringBuilder = new CitaviSqlConnectionStringBuilder( ConnectionString );

			// With Azure syntax the server-level steps are skipped and the code connects straight
			// to DatabaseName, so that database has to exist already.
			if( SyntaxVersion != SqlServerSyntaxVersion.Azure )
			{
				// Clearing the catalog makes this connection target the server rather than a
				// database that may not exist yet.
				connectionStringBuilder.InitialCatalog = string.Empty;
				using var serverConnection = await GarretraSqlConnection.CreateAndOpenAsync( connectionStringBuilder.ToString( excludeInitialCatalog: false, PasswordHandling.ForceShow ), cancellationToken ).ConfigureAwait( false );

				using var command = serverConnection.CreateCommand();
				if( !IsDatabaseCreated )
				{
					command.CommandText = "create database " + DatabaseName.QuoteName();
					await command.ExecuteNonQueryAsync( cancellationToken ).ConfigureAwait( false );
				}
				// These two settings are applied whether or not the database was just created, so
				// an existing database gets the same options.
				command.CommandText = "alter database " + DatabaseName.QuoteName() + " set auto_close off";
				await command.ExecuteNonQueryAsync( cancellationToken ).ConfigureAwait( false );
				command.CommandText = "alter database " + DatabaseName.QuoteName() + " set allow_snapshot_isolation on";
				await command.ExecuteNonQueryAsync( cancellationToken ).ConfigureAwait( false );
			}

			connectionStringBuilder.InitialCatalog = DatabaseName;

			Telemetry.TrackTrace( "SqlServerDatabaseCreator.CreateAsync()", SeverityLevel.Information,
				( nameof( SyntaxVersion ), SyntaxVersion ) );

			var coreStatement = new CreateSqlServerDatabase( SyntaxVersion, "Citavi6" ).TransformText();
			using var connection = await GarretraSqlConnection.CreateAndOpenAsync( connectionStringBuilder.ToString( excludeInitialCatalog: false, PasswordHandling.ForceShow ), cancellationToken ).ConfigureAwait( false );
			using( var command = connection.CreateCommand() )
			{
				// GO is a batch separator for tools, not a T-SQL statement, so the script is cut
				// at GORegex matches and each non-blank piece is sent as its own command.
				var statements = SqlServerProjectCreator.GORegex.Split( coreStatement );

				foreach( var statement in statements )
				{
					if( !string.IsNullOrWhiteSpace( statement ) )
					{
						command.CommandText = statement;
						await command.ExecuteNonQueryAsync( cancellationToken ).ConfigureAwait( false );
					}
				}
			}
			// Runs on the same connection, after every batch of the creation script has completed.
			await SetupFullTextSearchAsync( connection, cancellationToken ).ConfigureAwait( false );
		}

		public static void SetupFullTextSearch( DbConnection connection )
		{
			using( var command = connection.CreateCommand() )
			{
				// Returns without changes when the server reports that full-text search is not
				// installed (the property is not 1).
				command.CommandText = "select serverproperty('IsFullTextInstalled')";
				if( System.Convert.ToInt32( command.ExecuteScalar() ) != 1 )
					return;

				// Also returns when the catalog already exists, so a repeat call runs no script.
				command.CommandText = "select count(*) from sys.fulltext_catalogs where name = 'CitaviFullTextCatalog'";
				if( System.Convert.ToInt32( command.ExecuteScalar() ) != 0 )
					return;

				var coreStatement = new SetupSqlServerDatabaseFullTextSearch().TransformText();

				var statements = SqlServerProjectCreator.GORegex.Split( coreStatement );

				foreach( var statement in statements )
				{
					if( !string.IsNullOrWhiteSpace( statement ) )
					{
						command.CommandText = statement;
						command.ExecuteNonQuery();
					}
				}
			}
		}

		/// <summary>
		/// Async form of SetupFullTextSearch with the same checks, passing the token to every
		/// query.
		/// </summary>
		public static async Task SetupFullTextSearchAsync( DbConnection connection, CancellationToken cancellationToken )
		{
			using( var command = connection.CreateCommand() )
			{
				command.CommandText = "select serverproperty('IsFullTextInstalled')";
				if( System.Convert.ToInt32( await command.ExecuteScalarAsync( cancellationToken ).ConfigureAwait( false ) ) != 1 )
					return;

				command.CommandText = "select count(*) from sys.fulltext_catalogs where name = 'CitaviFullTextCatalog'";
				if( System.Convert.ToInt32( await command.ExecuteScalarAsync( cancellationToken ).ConfigureAwait( false ) ) != 0 )
					return;

				var coreStatement = new SetupSqlServerDatabaseFullTextSearch().TransformText();

				var statements = SqlServerProjectCreator.GORegex.Split( coreStatement );

				foreach( var statement in statements )
				{
					if( !string.IsNullOrWhiteSpace( statement ) )
					{
						command.CommandText = statement;
						await command.ExecuteNonQueryAsync( cancellationToken ).ConfigureAwait( false );
					}
				}
			}
		}

		#endregion Methods
	}
}
