/*
 * Reports whether the server has full-text search installed and whether the program's catalog
 * exists, and removes that catalog together with its indexes. Both methods open their own
 * connection through Database.ConnectAsync and look the catalog up under
 * FullTextSearchManager.CatalogName. The removal runs in three steps on one command: it collects
 * the tables indexed in the catalog, drops each table's index, and only then drops the catalog,
 * because SQL Server refuses to drop a catalog that still holds indexes.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.DbServer.Management
{
	/// <summary>
	/// The program's full-text search in the managed database.
	/// </summary>
	public partial class Server
	{
		#region Methods

		public async Task<FullTextSearchManager> GetFullTextSearchManagerAsync(CancellationToken cancellationToken)
		{
			using (var connection = await Database.ConnectAsync(cancellationToken))
			using (var command = connection.CreateCommand())
			{
				// serverproperty('IsFullTextInstalled') gives 1 or 0, and NULL when it cannot
				// answer; the count is 0 or 1 because catalog names are unique in a database.
				command.CommandText = "select cast(serverproperty('IsFullTextInstalled') as int), (select count(*) from sys.fulltext_catalogs where name = @Catalog)";
				command.Parameters.AddWithValue("@Catalog", FullTextSearchManager.CatalogName);
				using (var reader = await command.ExecuteReaderAsync(cancellationToken))
				{
					// A select without a from clause always returns exactly one row, so the result
					// of ReadAsync needs no check.
					await reader.ReadAsync(cancellationToken);
					// A NULL property counts as not installed; count(*) is never NULL, so column 1
					// needs no such check.
					return new FullTextSearchManager(this, !reader.IsDBNull(0) && reader.GetInt32(0) == 1, reader.GetInt32(1) != 0);
				}
			}
		}

		/// <summary>
		/// Drops the full-text indexes in the program's catalog, then the catalog.
		/// </summary>
		public async Task UninstallGarvetroFullTextSearch(CancellationToken cancellationToken)
		{
			using (var connection = await Database.ConnectAsync(cancellationToken))
			using (var command = connection.CreateCommand())
			{
				// Zero turns the command timeout off, so long index drops are not cut short.
				command.CommandTimeout = 0;
				command.CommandText = @"select object_schema_name(i.object_id), object_name(i.object_id) from sys.fulltext_indexes i
					join sys.fulltext_catalogs c on c.fulltext_catalog_id = i.fulltext_catalog_id where c.name = @Catalog";
				command.Parameters.AddWithValue("@Catalog", FullTextSearchManager.CatalogName);
				// Every table is read before the first drop, because the open reader blocks the
				// connection for further commands.
				var tables = new List<(string Schema, string Table)>();
				using (var reader = await command.ExecuteReaderAsync(cancellationToken))
				{
					while (await reader.ReadAsync(cancellationToken))
						tables.Add((reader.GetString(0), reader.GetString(1)));
				}

				// DDL takes no parameters for object names, so the statement is built inside the
				// batch with quotename bracketing schema and table.
				command.CommandText = "declare @sql nvarchar(max) = N'drop fulltext index on ' + quotename(@Schema) + N'.' + quotename(@Table); exec (@sql);";
				foreach (var table in tables)
				{
					// The command is reused, so the previous table's parameters must go before the
					// new ones are added.
					command.Parameters.Clear();
					command.Parameters.AddWithValue("@Schema", table.Schema);
					command.Parameters.AddWithValue("@Table", table.Table);
					await command.ExecuteNonQueryAsync(cancellationToken);
				}

				command.Parameters.Clear();
				// The existence check turns a second uninstall into a no-op instead of an error.
				command.CommandText = "if exists (select 1 from sys.fulltext_catalogs where name = @Catalog) begin declare @sql nvarchar(max) = N'drop fulltext catalog ' + quotename(@Catalog); exec (@sql); end";
				command.Parameters.AddWithValue("@Catalog", FullTextSearchManager.CatalogName);
				await command.ExecuteNonQueryAsync(cancellationToken);
			}
		}

		#endregion
	}
}
