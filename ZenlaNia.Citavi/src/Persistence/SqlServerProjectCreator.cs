/*
 * Creates a project's schema inside an existing SQL Server database from a generated script. Its
 * GORegex is also used by the database creator and the dropper to split scripts. When a command is
 * given, Create and CreateAsync only run the script on that command. When a connection string is
 * given, they read the schema from it and open a connection inside a ReadUncommitted transaction
 * scope. They look up the current database user if no user name was given, run the script and
 * complete the scope. A second connection then sets up project full-text search, which runs only
 * when full-text is installed and the catalog already exists.
 */
using Microsoft.Data.SqlClient;
using ZenlaNia.Citavi.Persistence.SqlScripts.SQL_Server;
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Transactions;

namespace ZenlaNia.Citavi.Persistence
{
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class SqlServerProjectCreator
	{
		#region Fields

		/// <summary>
		/// Multiline makes ^ match at each line start, so a script is cut before every line that
		/// begins with GO in any letter case; the two letters are removed and the rest of that line
		/// begins the next piece.
		/// </summary>
		public static readonly Regex GORegex = new Regex( "^GO", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.CultureInvariant );

		#endregion Fields

		#region Properties

		public DbCommand Command { get; private set; }
		public string ConnectionString { get; private set; }

		public string Schema
		{
			get;
			private set;
		}

		public SqlServerSyntaxVersion SyntaxVersion { get; set; }

		/// <summary>
		/// Gets the user name under which profiles are owned per default in SQL Server.
		/// </summary>
		public string OwnerName { get; private set; }

		/// <summary>
		/// Gets or sets a value indicating whether the tables of the underlying SQL Server project are stored with FileTables.
		/// </summary>
		public bool UseFileTable { get; set; }

		/// <summary>
		/// Gets the name of the SQL Server user for which a database is created.
		/// </summary>
		public string UserName { get; private set; }

		#endregion Properties

		#region Constructors

		/// <summary>
		/// With this constructor Create runs only the script on the given command; it opens no
		/// connection, starts no transaction and sets up no full-text search.
		/// </summary>
		public SqlServerProjectCreator( SqlCommand command, string schema, string userName, string ownerName, SqlServerSyntaxVersion syntaxVersion )
		{
			Command = command;
			Schema = schema;
			UserName = userName;
			OwnerName = ownerName;
			SyntaxVersion = syntaxVersion;
		}

		public SqlServerProjectCreator( string connectionString )
		{
			ConnectionString = connectionString;
		}

		/// <summary>
		/// Preset names stop the USER_NAME() lookup; an empty user name still triggers it.
		/// </summary>
		public SqlServerProjectCreator( string connectionString, string userName, string ownerName )
		{
			ConnectionString = connectionString;
			UserName = userName;
			OwnerName = ownerName;
		}

		#endregion Constructors

		#region Methods

		public void Create()
		{
			if( Command != null )
			{
				RunCommand();
				return;
			}

			var connectionStringBuilder = new CitaviSqlConnectionStringBuilder( ConnectionString );

			// Only the synchronous path checks this; CreateAsync goes ahead without an initial
			// catalog.
			if( string.IsNullOrEmpty( connectionStringBuilder.InitialCatalog ) )
				throw new ArgumentException( "Initial Catalog is missing" );

			Schema = connectionStringBuilder.Schema;

			// The connection is opened inside the scope, and the scope is completed only after
			// every batch has run.
			using( var tx = GarretraTransaction.CreateTransactionScope( DatabaseType.MSSQL, TransactionScopeOption.Required, System.Transactions.IsolationLevel.ReadUncommitted ) )
			{
				using( var connection = GarretraSqlConnection.CreateAndOpen( connectionStringBuilder.ToString( excludeInitialCatalog: false, PasswordHandling.ForceShow ) ) )
				{
					if( string.IsNullOrEmpty( this.UserName ) )
					{
						using( var userCommand = connection.CreateCommand() )
						{
							userCommand.CommandText = "SELECT USER_NAME()";
							// The current database user becomes both user and owner when none was
							// supplied.
							this.OwnerName = this.UserName = userCommand.ExecuteScalar() as string;
						}
					}

					// Command is assigned here because RunCommand reads it, and the using disposes
					// it once the script has run.
					using( this.Command = connection.CreateCommand() )
						this.RunCommand();

					tx.Complete();
				}
			}

			// Full-text setup uses a fresh connection opened after the scope has ended, so it runs
			// outside that transaction.
			using( var connection = GarretraSqlConnection.CreateAndOpen( connectionStringBuilder.ToString( excludeInitialCatalog: false, PasswordHandling.ForceShow ) ) )
			{
				SetupFullTextSearch( connection, Schema );
			}
		}

		/// <summary>
		/// Starts the creation of a database for a project in SQL Server.
		/// </summary>
		public Task CreateAsync()
		{
			return this.CreateAsync( progressHandler: null, cancellationToken: CancellationToken.None );
		}

		/// <summary>
		/// Starts the creation of a database for a project in SQL Server.
		/// </summary>
		public async Task CreateAsync( IProgress<int> progressHandler, CancellationToken cancellationToken )
		{
			if( this.Command != null )
			{
				await this.RunCommandAsync( cancellationToken, progressHandler ).ConfigureAwait( false );
				return;
			}

			var connectionStringBuilder = new CitaviSqlConnectionStringBuilder( this.ConnectionString );
			this.Schema = connectionStringBuilder.Schema;
			using( var tx = GarretraTransaction.CreateTransactionScope( DatabaseType.MSSQL, TransactionScopeOption.Required, System.Transactions.IsolationLevel.ReadUncommitted ) )
			using( var connection = await GarretraSqlConnection.CreateAndOpenAsync( connectionStringBuilder.ToString( excludeInitialCatalog: false, PasswordHandling.ForceShow ), cancellationToken ).ConfigureAwait( false ) )
			{
				if( string.IsNullOrEmpty( this.UserName ) )
					this.OwnerName = this.UserName = await this.GetUserNameAsync( ( SqlConnection )connection ).ConfigureAwait( false );

				using( this.Command = connection.CreateCommand() )
				{
					await this.RunCommandAsync( cancellationToken, progressHandler ).ConfigureAwait( false );
				}

				tx.Complete();
			}

			using( var connection = await GarretraSqlConnection.CreateAndOpenAsync( connectionStringBuilder.ToString( excludeInitialCatalog: false, PasswordHandling.ForceShow ), cancellationToken ).ConfigureAwait( false ) )
			{
				await SetupFullTextSearchAsync( connection, Schema, cancellationToken ).ConfigureAwait( false );
			}
		}

		/// <summary>
		/// Opens a separate connection from the given string and returns the first row's value, or
		/// null when the query returns no row.
		/// </summary>
		private string GetUserName( string connectionString )
		{
			using( var connection = new SqlConnection( connectionString ) )
			{
				connection.Open();
				using( var command = connection.CreateCommand() )
				{
					command.CommandText = "SELECT USER_NAME()";
					using( var reader = command.ExecuteReader() )
						while( reader.Read() )
							return reader.GetString( 0 );
				}
			}
			return null;
		}

		private async Task<string> GetUserNameAsync( SqlConnection connection )
		{
			using( var command = connection.CreateCommand() )
			{
				command.CommandText = "SELECT USER_NAME()";
				using( var reader = await command.ExecuteReaderAsync().ConfigureAwait( false ) )
					while( await reader.ReadAsync().ConfigureAwait( false ) )
						return reader.GetString( 0 );
			}
			return null;
		}

		/// <summary>
		/// Renders the project script from schema, user, owner, syntax version, engine database
		/// version, service release and the FileTable flag, then runs each non-blank batch on
		/// Command.
		/// </summary>
		private void RunCommand()
		{
			if( string.IsNullOrEmpty( this.UserName ) )
				this.OwnerName = this.UserName = GetUserName( this.Command.Connection.ConnectionString );

			var coreStatement = new CreateSqlServerDesktopProject(
				Schema,
				this.UserName,
				this.OwnerName,
				this.SyntaxVersion,
				"Citavi6",
				CitaviEngine.DBVersion.ToString(),
				CitaviEngine.SqlServerServiceRelease.ToString(),
				this.UseFileTable ).TransformText();

			var statements = GORegex.Split( coreStatement );

			foreach( var statement in statements )
			{
				if( !string.IsNullOrWhiteSpace( statement ) )
				{
					Command.CommandText = statement;
					Command.ExecuteNonQuery();
				}
			}
		}

		/// <summary>
		/// Same steps as RunCommand, but it checks cancellation before each piece and reports
		/// progress after each batch that runs.
		/// </summary>
		private async Task RunCommandAsync( CancellationToken cancellationToken, IProgress<int> progressHandler )
		{
			if( string.IsNullOrEmpty( this.UserName ) )
				this.OwnerName = this.UserName = await GetUserNameAsync( ( SqlConnection )this.Command.Connection ).ConfigureAwait( false );

			var coreStatement = new CreateSqlServerDesktopProject(
										Schema,
										this.UserName,
										this.OwnerName,
										this.SyntaxVersion,
										"Citavi6",
										CitaviEngine.DBVersion.ToString(),
										CitaviEngine.SqlServerServiceRelease.ToString(),
										this.UseFileTable ).TransformText();

			var statements = GORegex.Split( coreStatement );
			var counter = 0;
			foreach( var statement in statements )
			{
				cancellationToken.ThrowIfCancellationRequested();
				if( !string.IsNullOrWhiteSpace( statement ) )
				{
					this.Command.CommandText = statement;
					await this.Command.ExecuteNonQueryAsync( cancellationToken ).ConfigureAwait( false );
					counter++;
					// Progress divides by all split pieces, blank ones included: with 5 pieces of
					// which 4 run, the reports are 20, 40, 60 and 80, so the last one can stay
					// below 100.
					progressHandler.ReportSafe( counter * 100 / statements.Length );
				}
			}
		}

		internal static void SetupFullTextSearch( DbConnection connection, string schema )
		{
			using( var command = connection.CreateCommand() )
			{
				command.CommandText = "select serverproperty('IsFullTextInstalled')";
				if( System.Convert.ToInt32( command.ExecuteScalar() ) != 1 )
					return;

				command.CommandText = "select count(*) from sys.fulltext_catalogs where name = 'CitaviFullTextCatalog'";
				// Unlike database setup, this needs the catalog to exist already (count exactly 1)
				// and does nothing otherwise.
				if( System.Convert.ToInt32( command.ExecuteScalar() ) != 1 )
					return;

				var coreStatement = new SetupSqlServerProjectFullTextSearch( schema ).TransformText();

				var statements = GORegex.Split( coreStatement );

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
		internal static async Task SetupFullTextSearchAsync( DbConnection connection, string schema, CancellationToken cancellationToken )
		{
			using( var command = connection.CreateCommand() )
			{
				command.CommandText = "select serverproperty('IsFullTextInstalled')";
				if( System.Convert.ToInt32( await command.ExecuteScalarAsync( cancellationToken ).ConfigureAwait( false ) ) != 1 )
					return;

				command.CommandText = "select count(*) from sys.fulltext_catalogs where name = 'CitaviFullTextCatalog'";
				if( System.Convert.ToInt32( await command.ExecuteScalarAsync( cancellationToken ).ConfigureAwait( false ) ) != 1 )
					return;

				var coreStatement = new SetupSqlServerProjectFullTextSearch( schema ).TransformText();

				var statements = GORegex.Split( coreStatement );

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
