// Needs the engine (ZenlaNia.Citavi: SqlServerDatabaseCreator, SqlServerProjectConverter, the full-text scripts);
// built with the engine it references.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Data.SqlClient;
using ZenlaNia.Citavi.Persistence;
using ZenlaNia.Citavi.Persistence.SqlScripts.SQL_Server;
using ZenlaNia.Logging;

namespace ZenlaNia.Citavi.DbServer.Management
{
	public partial class Server
	{
		#region Methods

		/// <summary>
		/// Converts a database of version 5: the program's schema of this version is created where it
		/// is missing, then every project schema (a schema with a DBVersion table) is brought to the
		/// current version. Each step goes into a new SqlServerExtensions.BatchLogger.
		/// </summary>
		public async Task ConvertC5DatabaseToC6Database(string connectionString, string databaseName, CancellationToken cancellationToken)
		{
			var log = SqlServerExtensions.BatchLogger = new BatchLogger();
			var databaseConnectionString = SqlConnectionParser.AddInitialCatalog(connectionString, databaseName);
			try
			{
				log.Information("Converting database " + databaseName);
				var projects = new List<string>();
				bool hasSchema;
				using (var connection = new SqlConnection(databaseConnectionString))
				using (var command = connection.CreateCommand())
				{
					await connection.OpenAsync(cancellationToken);
					command.CommandText = "select count(*) from sys.schemas where name = @Name";
					command.Parameters.AddWithValue("@Name", DbServerManagerConstants.SchemaName);
					hasSchema = Convert.ToInt32(await command.ExecuteScalarAsync(cancellationToken)) != 0;

					command.Parameters.Clear();
					command.CommandText = @"select s.name from sys.schemas s
						where exists (select 1 from sys.tables t where t.schema_id = s.schema_id and t.name = 'DBVersion') and s.name not in (@Schema, @SchemaC5)";
					command.Parameters.AddWithValue("@Schema", DbServerManagerConstants.SchemaName);
					command.Parameters.AddWithValue("@SchemaC5", DbServerManagerConstants.SchemaNameC5);
					using (var reader = await command.ExecuteReaderAsync(cancellationToken))
					{
						while (await reader.ReadAsync(cancellationToken))
							projects.Add(reader.GetString(0));
					}
				}

				if (!hasSchema)
				{
					log.Information("Creating schema " + DbServerManagerConstants.SchemaName);
					var creator = new SqlServerDatabaseCreator(SqlConnectionParser.RemoveInitialCatalog(SqlConnectionParser.SetPooling(databaseConnectionString, false)), databaseName)
					{
						IsDatabaseCreated = true,
						SyntaxVersion = ConvertToSyntaxVersion()
					};
					await creator.CreateAsync(cancellationToken);
				}

				foreach (var project in projects)
				{
					cancellationToken.ThrowIfCancellationRequested();
					log.Information("Converting project " + project);
					await new SqlServerProjectConverter(databaseConnectionString, project) { BatchLogger = log }.ConvertAsync(cancellationToken, null);
				}
				log.Information("Database " + databaseName + " converted");
			}
			catch (Exception exception)
			{
				log.Error(exception.Message, exception.ToString());
				throw;
			}
			finally
			{
				SqlServerExtensions._databaseSchemas.Remove(databaseName);
			}
		}

		/// <summary>
		/// Sets up the program's full-text search: its catalog in the database, then the full-text
		/// column and index of every project.
		/// </summary>
		public async Task InstallGarvetroFullTextSearch(CancellationToken cancellationToken)
		{
			var scripts = new List<string> { new SetupSqlServerDatabaseFullTextSearch().TransformText() };
			scripts.AddRange(Database.Schemas.Where(schema => schema.Properties.Type == SchemaType.Project).Select(schema => new SetupSqlServerProjectFullTextSearch(schema.Name).TransformText()));

			using (var connection = await Database.ConnectAsync(cancellationToken))
			using (var command = connection.CreateCommand())
			{
				command.CommandTimeout = 0;
				foreach (var batch in scripts.SelectMany(script => SqlServerProjectCreator.GORegex.Split(script)).Where(batch => !string.IsNullOrWhiteSpace(batch)))
				{
					command.CommandText = batch;
					await command.ExecuteNonQueryAsync(cancellationToken);
				}
			}
		}

		#endregion
	}
}
