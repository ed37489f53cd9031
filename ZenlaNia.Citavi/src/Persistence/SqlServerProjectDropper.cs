/*
 * Removes a project's schema from SQL Server. It first reads the project's stored version and
 * service release. A project newer than the engine is refused, and an older one is converted to
 * the engine's level before the generated drop script runs batch by batch with progress. When a
 * connection string is given, all of this runs on one connection inside an explicit transaction,
 * which is committed at the end or rolled back on any exception.
 */
using Microsoft.Data.SqlClient;
using ZenlaNia.Citavi.Persistence.SqlScripts.SQL_Server;
using ZenlaNia.Resources;
using System;
using System.Data.Common;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.Persistence
{
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class SqlServerProjectDropper
	{
		#region Properties

		public DbCommand Command { get; private set; }
		public string ConnectionString { get; private set; }

		public string Schema
		{
			get;
			private set;
		}

		public SqlServerSyntaxVersion SyntaxVersion { get; set; }

		#endregion Properties

		#region Constructors

		/// <summary>
		/// With a supplied command no transaction is opened here; the caller's command and
		/// connection are used as they are.
		/// </summary>
		public SqlServerProjectDropper( SqlCommand command, string schema )
		{
			Command = command;
			Schema = schema;
		}

		public SqlServerProjectDropper( string connectionString )
		{
			ConnectionString = connectionString;
		}

		#endregion Constructors

		#region Methods

		public Task DropAsync()
			=> DropAsync( CancellationToken.None, progressHandler: null );

		public async Task DropAsync( CancellationToken cancellationToken, IProgress<int> progressHandler )
		{
			if( Command != null )
			{
				await RunCommandAsync( cancellationToken, progressHandler ).ConfigureAwait( false );
				return;
			}

			var builder = new CitaviSqlConnectionStringBuilder( ConnectionString );
			Schema = builder.Schema;

			using var connection = await GarretraSqlConnection.CreateAndOpenAsync( builder.ToString( excludeInitialCatalog: false, PasswordHandling.ForceShow ), cancellationToken ).ConfigureAwait( false );
			using var transaction = connection.BeginTransaction();
			try
			{
				// The command has to carry the transaction, since SqlClient rejects commands that
				// leave out a pending local transaction on their connection.
				using( Command = connection.CreateCommand() )
				{
					Command.Transaction = transaction;
					await RunCommandAsync( cancellationToken, progressHandler ).ConfigureAwait( false );
				}
				transaction.Commit();
			}
			catch
			{
				transaction.Rollback();
				throw;
			}
		}

		private async Task RunCommandAsync( CancellationToken cancellationToken, IProgress<int> progressHandler )
		{
			var projectVersion = new SqlServerProjectVersion( Command, Schema );

			// Either part being higher counts as newer; for example, an equal version with a
			// higher service release is still refused.
			if( projectVersion.Version > CitaviEngine.DBVersion || projectVersion.ServiceRelease > CitaviEngine.SqlServerServiceRelease )
				throw new InvalidOperationException( Strings.SqlServerProjectIsNewerThanEngine );

			// This is reached only when neither part is newer, so any lower part leads to
			// conversion, which gets the same token and progress handler before the drop.
			if( projectVersion.Version < CitaviEngine.DBVersion || projectVersion.ServiceRelease < CitaviEngine.SqlServerServiceRelease )
			{
				var converter = new SqlServerProjectConverter( Command, Schema );
				await converter.ConvertAsync( cancellationToken, progressHandler ).ConfigureAwait( false );
			}

			var coreStatement = new DropSqlServerDesktopProject( Schema, SyntaxVersion ).TransformText();

			var statements = SqlServerProjectCreator.GORegex.Split( coreStatement );
			var counter = 0;
			foreach( var statement in statements )
			{
				cancellationToken.ThrowIfCancellationRequested();
				if( !string.IsNullOrWhiteSpace( statement ) )
				{
					Command.CommandText = statement;
					await Command.ExecuteNonQueryAsync( cancellationToken ).ConfigureAwait( false );
					counter++;
					// Computed as in the creator: batches run so far times 100, divided by all
					// split pieces, blank ones included.
					progressHandler.ReportSafe( counter * 100 / statements.Length );
				}
			}
		}

		#endregion Methods
	}
}
