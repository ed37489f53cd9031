/*
 * Static extension helpers for ADO.NET commands, plus a SQLite project repair routine. The tracked
 * wrappers time a command or bulk copy and send a critical trace when no threshold is given or the
 * elapsed time reaches it. For repair, the public entry opens a connection inside a transaction
 * scope. The connection overload first runs a quick integrity check and throws on corruption. The
 * command overload then runs a fixed sequence of per-table repair steps that share one DbCommand
 * and one RepairContext, which collects an issues flag and a text log. Each step counts broken
 * rows and, when there are any, logs a header and every row, then deletes them; the steps
 * overwrite CommandText, so they must run one after another.
 */
using ZenlaNia.ApplicationInsights;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Data.SqlClient;
using Microsoft.Data.SqlClient.Server;
using System.Data.SQLite;
using System.Transactions;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Persistence
{
	public static partial class DatabaseTool
	{
		#region Constants

		/// <summary>
		/// Wraps a resource key name in parentheses; each repair step logs it after the localized
		/// message, so the log names the key behind that message.
		/// </summary>
		private const string FormatResourceKey				= "({0})";
		private const string MissingReferenceId				= "Missing ReferenceID";
		private const string ParamReferenceId				= "@ReferenceID";
		private const string ColumnReferenceId				= "ReferenceID";
		private const string ColumnShortTitle				= "ShortTitle";
		private const string MissingPersonId				= "Missing PersonID";

		#endregion

		#region Methods

		/// <summary>
		/// Attaches a SQL Server table-valued parameter of type Citavi6.IDTable with one
		/// uniqueidentifier column named ID, built from the given GUIDs through ToSqlDataRecords.
		/// </summary>
		public static void AddIdTableParameter(this SqlCommand command, string parameterName, IEnumerable<Guid> ids)
		{
			var meta = new SqlMetaData("ID", SqlDbType.UniqueIdentifier);
			var sqlDataRecords = ToSqlDataRecords(ids, meta);

			// An empty sequence is passed as null rather than as an empty array, so the parameter
			// carries no rows.
			var param = command.Parameters.AddWithValue(parameterName, sqlDataRecords.Any() ? sqlDataRecords.ToArray() : null);
			// Structured together with TypeName is what makes SqlClient send the value as a
			// table-valued parameter of that server type.
			param.SqlDbType = SqlDbType.Structured;
			param.TypeName = "Citavi6.IDTable";
		}

		/// <summary>
		/// Adds a parameter with only a name and returns it, so the caller can set Value later; the
		/// parameter is already part of the command's collection.
		/// </summary>
		public static DbParameter AddParameterWithValue(this DbCommand command, string parameterName)
		{
			var p = command.CreateParameter();
			p.ParameterName = parameterName;
			command.Parameters.Add(p);

			return p;
		}

		/// <summary>
		/// Provider-neutral, so it serves both SQLite and SqlClient commands; no DbType is set, so
		/// the provider infers the type from the value.
		/// </summary>
		public static DbParameter AddParameterWithValue(this DbCommand command, string parameterName, object value)
		{
			var p = command.CreateParameter();
			p.ParameterName = parameterName;
			p.Value = value;
			command.Parameters.Add(p);

			return p;
		}

		/// <summary>
		/// A null threshold means every execution is traced, whatever its duration.
		/// </summary>
		internal static Task ExecuteNonQueryAndTrackAsync(this SqlCommand command, CancellationToken cancellationToken = default) => ExecuteNonQueryAndTrackAsync(command, null, cancellationToken);

		/// <summary>
		/// Times the command and traces it in finally, so a call that throws or is cancelled is
		/// still traced; the exception still propagates to the caller. With a threshold of 2 s, a
		/// 1.5 s run is not traced and a 2 s run is, because the comparison is &lt;=.
		/// </summary>
		internal static async Task ExecuteNonQueryAndTrackAsync(this SqlCommand command, TimeSpan? executionTimeLogThreshold, CancellationToken cancellationToken = default)
		{
			var sw = Stopwatch.StartNew();
			try
			{
				await command.ExecuteNonQueryAsync(cancellationToken);
			}
			finally
			{
				sw.Stop();

				// Check threshold
				bool isSlow = (executionTimeLogThreshold == null || executionTimeLogThreshold <= sw.Elapsed);

				if (isSlow)
				{
					var trace = new GarretraTraceTelemetry
					{
						Message = "Tracked command execution",
					};


					// Lists each parameter as a line "name(type): value" followed by CRLF, so the
					// trace shows the exact values the command ran with.
					if (command.Parameters.Count > 0)
					{
						var parametersJson = string.Empty;
						foreach (SqlParameter item in command.Parameters)
						{
							parametersJson += $"{item.ParameterName}({item.SqlDbType}): {item.Value}\r\n";
						}

						trace.Properties.Add("Paramters", parametersJson);
					}

					// This key contains a space, while the scalar and bulk variants use
					// "ExecutionTime", so anything querying these traces must use each spelling.
					trace.Properties.Add("Execution time", sw.Elapsed.ToString());
					trace.Properties.Add("CommandText", command.CommandText);
					// Severity is Critical for every trace sent here, whether it was forced by a
					// null threshold or caused by slowness.
					trace.SeverityLevel = SeverityLevel.Critical;

					Telemetry.TrackTrace(trace);
				}
			}
		}

		/// <summary>
		/// Same as the non-query variant, with a null threshold so every call is traced.
		/// </summary>
		internal static Task<object> ExecuteScalarAndTrackAsync(this SqlCommand command, CancellationToken cancellationToken = default) => ExecuteScalarAndTrackAsync(command, null, cancellationToken);

		/// <summary>
		/// The scalar result is awaited inside try, so the trace in finally is sent before the
		/// value reaches the caller; failures are traced and rethrown.
		/// </summary>
		internal static async Task<object> ExecuteScalarAndTrackAsync(this SqlCommand command, TimeSpan? executionTimeLogThreshold, CancellationToken cancellationToken = default)
		{
			var sw = Stopwatch.StartNew();
			try
			{
				return await command.ExecuteScalarAsync(cancellationToken);
			}
			finally
			{
				sw.Stop();

				// Check threshold
				bool isSlow = (executionTimeLogThreshold == null || executionTimeLogThreshold <= sw.Elapsed);

				if (isSlow)
				{
					var trace = new GarretraTraceTelemetry
					{
						Message = "Tracked command execution",
					};


					if (command.Parameters.Count > 0)
					{
						var parametersJson = string.Empty;
						foreach (SqlParameter item in command.Parameters)
						{
							parametersJson += $"{item.ParameterName}({item.SqlDbType}): {item.Value}\r\n";
						}

						trace.Properties.Add("Paramters", parametersJson);
					}

					trace.Properties.Add("ExecutionTime", sw.Elapsed.ToString());
					trace.Properties.Add("CommandText", command.CommandText);
					trace.SeverityLevel = SeverityLevel.Critical;

					Telemetry.TrackTrace(trace);
				}
			}
		}

		/// <summary>
		/// Forwards with a null threshold, so every bulk copy is traced.
		/// </summary>
		internal static Task WriteToServerAndTrackAsync(this SqlBulkCopy bulk, DataTable datatable, CancellationToken cancellationToken = default) => WriteToServerAndTrackAsync(bulk, datatable, null, cancellationToken);

		/// <summary>
		/// Times a bulk copy of the whole DataTable; the trace is sent in finally, so failed or
		/// cancelled copies are traced too.
		/// </summary>
		internal static async Task WriteToServerAndTrackAsync(this SqlBulkCopy bulk, DataTable datatable, TimeSpan? executionTimeLogThreshold, CancellationToken cancellationToken = default)
		{
			var sw = Stopwatch.StartNew();
			try
			{
				await bulk.WriteToServerAsync(datatable, cancellationToken);
			}
			finally
			{
				sw.Stop();

				// Check threshold
				bool isSlow = (executionTimeLogThreshold == null || executionTimeLogThreshold <= sw.Elapsed);

				if (isSlow)
				{
					// RowCount is the DataTable's row count, not the number of rows the server
					// received, which can differ when the copy fails.
					var trace = new GarretraTraceTelemetry
					{
						Message = "Tracked bulk insert",
						Properties =
						{
							{ "DestinationTableName", bulk.DestinationTableName },
							{ "RowCount", datatable.Rows.Count.ToString() },
							{ "ExecutionTime", sw.Elapsed.ToString() }
						},
						SeverityLevel = SeverityLevel.Critical
					};

					Telemetry.TrackTrace(trace);
				}
			}
		}

		internal static List<ColumnInfo> GetTableColumns(SQLiteCommand command, string tableName)
		{
			var result = new List<ColumnInfo>();

			if (string.IsNullOrWhiteSpace(tableName))
			{
				return result;
			}

			if (!TableExists(command, tableName))
			{
				return result;
			}

			// The table name is inserted into the SQL text as given, without quoting.
			command.CommandText = string.Format(CultureInfo.InvariantCulture, "PRAGMA table_info({0})", tableName);
			using (var reader = command.ExecuteReader())
			{
				while (reader.Read())
				{
					// In table_info, notnull is 1 or 0, and pk is 0 for a column outside the
					// primary key, otherwise its 1-based position in the key; dflt_value is the
					// default as SQL text or NULL.
					var column = new ColumnInfo
					{
						cid = Convert.ToInt32(reader["cid"]),
						name = reader["name"].ToStringSafe(),
						type = reader["type"].ToStringSafe(),
						notnull = Convert.ToInt32(reader["notnull"]),
						dflt_value = reader["dflt_value"].ToStringSafe(),
						pk = Convert.ToInt32(reader["pk"])
					};
					result.Add(column);
				}
			}

			return result;
		}

		/// <summary>
		/// This method is used by RepairDataInconsistency and creates a new helper Reference that serves the purpose of repairing database inconsistencies
		/// </summary>
		private static async Task<Guid> InsertHelperReferenceAsync(DbCommand command)
		{
			// The row ID and the static ID are separate new GUIDs.
			var id = Guid.NewGuid();
			var staticId = Guid.NewGuid();
			// Created and modified times are the same local time, trimmed to whole seconds.
			var date = DateTimeUtility.TrimToSecond(DateTime.Now);

			command.CommandText = "INSERT INTO Reference (ID, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn, ReferenceType, ShortTitle, Title, StaticIDs) VALUES (@ID, @CreatedBy, @CreatedOn, @ModifiedBy, @ModifiedOn, @ReferenceType, @ShortTitle, @Title, @StaticIDs)";
			// The command is shared with the repair steps and may still hold parameters from an
			// earlier statement.
			command.Parameters.Clear();
			command.AddParameterWithValue("@ID", id);
			command.AddParameterWithValue("@CreatedBy", "Citavi");
			command.AddParameterWithValue("@CreatedOn", date);
			command.AddParameterWithValue("@ModifiedBy", "Citavi");
			command.AddParameterWithValue("@ModifiedOn", date);
			command.AddParameterWithValue("@ReferenceType", ReferenceTypeId.Unknown.ToString());
			command.AddParameterWithValue("@ShortTitle", "!! Citavi Project Repair");
			command.AddParameterWithValue("@Title", "!! Citavi Project Repair");
			// StaticIDs holds a JSON-style array with one quoted GUID, e.g. ["<staticId>"].
			command.AddParameterWithValue("@StaticIDs", ("[\"{0}\"]").FormatString(staticId));

			await command.ExecuteNonQueryAsync();
			// Cleared again so the next statement on the shared command starts without these
			// parameters.
			command.Parameters.Clear();

			return id;
		}

		/// <summary>
		/// Public entry point: it opens the project file and runs the repair inside a transaction
		/// scope. Complete is reached only when the repair returns without throwing; on an
		/// exception, the scope is disposed without being completed.
		/// </summary>
		public static async Task<ProjectRepairResult> RepairDataInconsistencyAsync(string filePath, CancellationToken cancellationToken)
		{
			using (var ts = GarretraTransaction.CreateTransactionScope())
			using (var connection = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath, cancellationToken))
			{
				var result = await RepairDataInconsistencyAsync(filePath, connection, cancellationToken);
				ts.Complete();
				return result;
			}
		}

		/// <summary>
		/// Refuses to repair a damaged file. If SQLite's quick check reports problems, it throws
		/// before any repair step runs. Any exception is tracked as an unhandled warning and then
		/// rethrown unchanged.
		/// </summary>
		internal static async Task<ProjectRepairResult> RepairDataInconsistencyAsync(string filePath, GarretraSQLiteConnection connection, CancellationToken cancellationToken)
		{
			ProjectRepairResult result = null;

			try
			{
				using (var command = connection.CreateCommand())
				{
					const string separatingLine = "--------------------------------------------------";
					var log = new StringBuilder();

					#region Corrupt integrity check

					// quick_check returns a single row "ok" when it finds nothing, otherwise one
					// row per problem found.
					command.CommandText = "PRAGMA quick_check";

					var problems = new List<string>();

					using (var dataReader = await command.ExecuteReaderAsync(cancellationToken))
					{
						while (await dataReader.ReadAsync(cancellationToken))
						{
							problems.Add(dataReader[0].ToStringSafe());
						}
					}

					// Only the first row is compared with "ok"; an empty result is also treated as
					// healthy.
					if (problems.Count > 0 && problems[0] != "ok")
					{
						log.AppendLine(separatingLine);
						log.AppendFormat("SQLite Command \"PRAGMA integrity_check\" revealed the following {0} issues:", problems.Count).AppendLine();

						foreach (var problem in problems)
						{
							log.AppendLine(problem).AppendLine();
						}

						log.AppendLine(separatingLine);
						// The full problem list goes into the exception message, with
						// SQLiteErrorCode.Corrupt, so callers can tell corruption apart from other
						// failures.
						throw new SQLiteException(SQLiteErrorCode.Corrupt, string.Format(CultureInfo.InvariantCulture, "Corruption encountered before RepairDataInconsistency:\n\r{0}", log.ToString()));
					}

					#endregion

					result = await RepairDataInconsistencyAsync(command, cancellationToken);
				}

				return result;
			}
			catch (Exception ex)
			{
				ex.TrackException(SeverityLevel.Warning, exceptionFlow: ExceptionFlow.Unhandled);
				// A bare throw keeps the original stack trace.
				throw;
			}
		}

		/// <summary>
		/// Runs every repair step in a fixed order on one command. A temporary Project backs the
		/// RepairContext and is disposed when the method ends. The steps share ctx, so any step can
		/// set FoundIntegrityIssues and append to the single log returned at the end.
		/// </summary>
		internal static async Task<ProjectRepairResult> RepairDataInconsistencyAsync(DbCommand command, CancellationToken cancellationToken)
		{
			using (var tempProject = new Project())
			{
				Telemetry.TrackTrace("Starting RepairDataInconsistency method");

				var ctx = new RepairContext(tempProject);

				#region Check & Fix Problems

				// Order matters: for example, the category repairs finish before the knowledge
				// item and reference link steps run, and the static ID steps run last.
				await RepairProjectSettingsAsync(command, ctx, cancellationToken);
				await RepairDateTimeValuesAsync(command, cancellationToken);
				await RepairAnnotationsAsync(command, ctx, cancellationToken);
				await RepairCategoriesAsync(command, ctx, cancellationToken);
				await RepairEntityLinksAsync(command, ctx, cancellationToken);
				await RepairGroupsAsync(command, ctx, cancellationToken);
				await RepairKeywordsAsync(command, ctx, cancellationToken);
				await RepairImportGroupReferencesAsync(command, cancellationToken);
				await RepairKnowledgeItemReferencesAsync(command, ctx, cancellationToken);
				await RepairKnowledgeItemCategoriesAsync(command, ctx, cancellationToken);
				await RepairKnowledgeItemGroupsAsync(command, ctx, cancellationToken);
				await RepairKnowledgeItemKeywordsAsync(command, ctx, cancellationToken);
				await RepairLibrariesAsync(command, ctx, cancellationToken);
				await RepairLocationsAsync(command, ctx, cancellationToken);
				await RepairPeriodicalsAsync(command, ctx, cancellationToken);
				await RepairPersonsAsync(command, ctx, cancellationToken);
				await RepairPublishersAsync(command, ctx, cancellationToken);
				await RepairReferencesAsync(command, ctx, cancellationToken);
				await RepairReferencePeriodicalsAsync(command, ctx, cancellationToken);
				await RepairReferenceSeriesTitlesAsync(command, ctx, cancellationToken);
				await RepairReferenceAuthorsAsync(command, ctx, cancellationToken);
				await RepairReferenceCategoriesAsync(command, ctx, cancellationToken);
				await RepairReferenceCollaboratorsAsync(command, ctx, cancellationToken);
				await RepairReferenceEditorsAsync(command, ctx, cancellationToken);
				await RepairReferenceGroupsAsync(command, ctx, cancellationToken);
				await RepairReferenceKeywordsAsync(command, ctx, cancellationToken);
				await RepairReferenceOrganizationsAsync(command, ctx, cancellationToken);
				await RepairReferenceOthersInvolvedAsync(command, ctx, cancellationToken);
				await RepairReferencePublishersAsync(command, ctx, cancellationToken);
				await RepairReferenceReferencesAsync(command, ctx, cancellationToken);
				await RepairReferenceTranslatorsAsync(command, ctx, cancellationToken);
				await RepairSeriesTitlesAsync(command, ctx, cancellationToken);
				await RepairSeriesTitleEditorsAsync(command, ctx, cancellationToken);
				await RepairTaskItemsAsync(command, ctx, cancellationToken);
				await RepairStaticIdsAsync<Reference>(command, cancellationToken);
				await RepairStaticIdsAsync<Category>(command, cancellationToken);
				await RepairStaticIdsAsync<KnowledgeItem>(command, cancellationToken);

				#endregion

				// The log goes to telemetry only when a step found something; otherwise only a
				// verbose finish trace is sent.
				if (ctx.FoundIntegrityIssues)
				{
					Telemetry.TrackTrace("Finishing RepairDataInconsistency method. Problems were found and fixed", SeverityLevel.Warning, ("log", ctx.Log));
				}
				else
				{
					Telemetry.TrackTrace("Finishing RepairDataInconsistency method. No problems found", SeverityLevel.Verbose);
				}

				// Log is returned even when empty; InconsistenciesFound mirrors the context flag.
				return new ProjectRepairResult
				{
					InconsistenciesFound = ctx.FoundIntegrityIssues,
					Log = ctx.Log.ToString(),
				};
			}
		}

		#region RepairDataInconsistency

		private static Task RepairProjectSettingsAsync(DbCommand command, RepairContext ctx, CancellationToken cancellationToken)
		{
			return Task.CompletedTask;
		}

		#region ReferenceTable

		/// <summary>
		/// Removes annotations whose LocationID matches no Location row. A NULL LocationID also
		/// qualifies, because equality with NULL never matches a row.
		/// </summary>
		private static async Task RepairAnnotationsAsync(DbCommand command, RepairContext ctx, CancellationToken cancellationToken)
		{
			var resultValue = 0;

			#region Check & delete Missing LocationID in Annotation

			command.CommandText = "SELECT COUNT (*) " +
								  "FROM Annotation " +
								  "WHERE NOT EXISTS " +
								  "( " +
									  "SELECT Location.ID FROM Location WHERE Location.ID = Annotation.LocationID " +
								  ")";

			// The count decides whether anything is logged or deleted; with 0, the step leaves the
			// log untouched.
			resultValue = Convert.ToInt32(await command.ExecuteScalarAsync(cancellationToken));

			if (resultValue != 0)
			{
				ctx.FoundIntegrityIssues = true;
				ctx.Log.AppendLine().AppendLine(ctx.SeparatingLine);
				ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_OrphanedAnnotation_LocationNonExistent, resultValue).AppendLine();
				ctx.Log.AppendFormat(CultureInfo.InvariantCulture, FormatResourceKey, "RepairIntegrity_OrphanedAnnotation_LocationNonExistent").AppendLine();
				ctx.Log.AppendLine(ctx.SeparatingLine);

				// The rows are listed before the delete so the log records which annotations are
				// removed; sorting by LocationID groups the annotations of each missing location.
				command.CommandText = "SELECT LocationID, ID " +
									  "FROM Annotation " +
									  "WHERE NOT EXISTS " +
									  "( " +
										  "SELECT Location.ID FROM Location WHERE Location.ID = Annotation.LocationID " +
									  ") " +
									  "ORDER BY LocationID";

				// Columns are padded to 38 characters, room for a 36-character GUID string plus
				// spacing.
				ctx.Log.AppendFormat(CultureInfo.InvariantCulture, "{0,-38} {1,-38}", "Missing LocationID", "AnnotationID").AppendLine();
				using (var dataReader = await command.ExecuteReaderAsync(cancellationToken))
				{
					while (dataReader.Read())
					{
						ctx.Log.AppendFormat(CultureInfo.InvariantCulture, "{0,-38} {1,-38}", dataReader[0].ToStringSafe(), dataReader[1].ToStringSafe()).AppendLine();
					}
					ctx.Log.AppendLine(ctx.SeparatingLine);
				}

				// Uses the same predicate as the count and the listing, so exactly the logged rows
				// are deleted.
				command.CommandText = "DELETE FROM Annotation " +
									  "WHERE NOT EXISTS " +
									  "( " +
										  "SELECT Location.ID FROM Location WHERE Location.ID = Annotation.LocationID " +
									  ")";
				await command.ExecuteNonQueryAsync(cancellationToken);
			}

			#endregion
		}

		/// <summary>
		/// Cleans CategoryCategory links that point to missing categories or have no subcategory,
		/// then runs the hierarchy and cycle repairs on the cleaned table.
		/// </summary>
		private static async Task RepairCategoriesAsync(DbCommand command, RepairContext ctx, CancellationToken cancellationToken)
		{
			var resultValue = 0;

			#region Check & delete ParentCategoryID in CategoryCategory

			Telemetry.TrackTrace("RepairDataInconsistency - CategoryCategory: Check & Delete non existing ParentCategoryID");

			// Rows with a NULL ParentCategoryID are explicitly kept out of this check; only
			// non-null parents that match no Category row count.
			command.CommandText = "SELECT COUNT (*) " +
								  "FROM CategoryCategory " +
								  "WHERE NOT CategoryCategory.ParentCategoryID IS NULL " +
								  "AND NOT EXISTS " +
								  "( " +
									  "SELECT Category.ID FROM Category WHERE Category.ID = CategoryCategory.ParentCategoryID " +
								  ")";

			resultValue = Convert.ToInt32(await command.ExecuteScalarAsync(cancellationToken));

			if (resultValue != 0)
			{
				ctx.FoundIntegrityIssues = true;
				ctx.Log.AppendLine().AppendLine(ctx.SeparatingLine);
				ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_CategoryCategory_ParentOrphaned, resultValue).AppendLine();
				ctx.Log.AppendFormat(CultureInfo.InvariantCulture, FormatResourceKey, "RepairIntegrity_CategoryCategory_ParentOrphaned").AppendLine();
				ctx.Log.AppendLine(ctx.SeparatingLine);

				// The LEFT JOIN on the subcategory keeps each row even when that category is also
				// missing; the name column is then empty.
				command.CommandText = "SELECT CC.ParentCategoryID, CC.SubcategoryID, CY.Name " +
									  "FROM CategoryCategory CC " +
									  "LEFT JOIN Category CY ON CC.SubcategoryID = CY.ID " +
									  "WHERE NOT CC.ParentCategoryID IS NULL " +
									  "AND NOT EXISTS " +
									  "( " +
										  "SELECT Category.ID FROM Category WHERE Category.ID = CC.ParentCategoryID " +
									  ")";

				ctx.Log.AppendFormat(CultureInfo.InvariantCulture, "{0,-38} {1,-38} {2}", "Missing ParentCategoryID", "CategoryID", "Category").AppendLine();
				using (var dataReader = await command.ExecuteReaderAsync(cancellationToken))
				{
					while (dataReader.Read())
					{
						ctx.Log.AppendFormat(CultureInfo.InvariantCulture, "{0,-38} {1,-38} {2}", dataReader[0].ToStringSafe(), dataReader[1].ToStringSafe(), dataReader[2].ToStringSafe()).AppendLine();
					}
					ctx.Log.AppendLine(ctx.SeparatingLine);
				}

				// Same predicate as the count, including the NULL exclusion, so rows with a NULL
				// parent stay.
				command.CommandText = "DELETE FROM CategoryCategory " +
									  "WHERE NOT CategoryCategory.ParentCategoryID IS NULL " +
									  "AND NOT EXISTS " +
									  "( " +
										  "SELECT Category.ID FROM Category WHERE Category.ID = CategoryCategory.ParentCategoryID " +
									  ")";

				await command.ExecuteNonQueryAsync(cancellationToken);
			}

			#endregion

			#region Check & delete SubcategoryID in CategoryCategory

			Telemetry.TrackTrace("RepairDataInconsistency - CategoryCategory: Check & Delete non existing SubcategoryID");

			// With no NULL exclusion here, rows with a NULL SubcategoryID also satisfy NOT EXISTS,
			// because NULL equals no ID. They are counted and deleted by this check too.
			command.CommandText = "SELECT COUNT (*) " +
								  "FROM CategoryCategory " +
								  "WHERE NOT EXISTS " +
								  "( " +
									  "SELECT Category.ID FROM Category WHERE Category.ID = CategoryCategory.SubcategoryID " +
								  ")";

			resultValue = Convert.ToInt32(await command.ExecuteScalarAsync(cancellationToken));

			if (resultValue != 0)
			{
				ctx.FoundIntegrityIssues = true;
				ctx.Log.AppendLine().AppendLine(ctx.SeparatingLine);
				ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_CategoryCategory_SubcategoryOrphaned, resultValue).AppendLine();
				ctx.Log.AppendFormat(CultureInfo.InvariantCulture, FormatResourceKey, "RepairIntegrity_CategoryCategory_SubcategoryOrphaned").AppendLine();
				ctx.Log.AppendLine(ctx.SeparatingLine);

				// The subcategory is missing, so the join goes to the parent to show which
				// category the broken link belonged to.
				command.CommandText = "SELECT CC.SubcategoryID, CC.ParentCategoryID, CY.Name " +
									  "FROM CategoryCategory CC " +
									  "LEFT JOIN Category CY ON CC.ParentCategoryID = CY.ID " +
									  "WHERE NOT EXISTS " +
									  "( " +
										  "SELECT Category.ID FROM Category WHERE Category.ID = CC.SubcategoryID " +
									  ")";

				ctx.Log.AppendFormat(CultureInfo.InvariantCulture, "{0,-38} {1,-38} {2}", "Missing CategoryID", "ParentCategoryID", "ParentCategory").AppendLine();
				using (var dataReader = await command.ExecuteReaderAsync(cancellationToken))
				{
					while (dataReader.Read())
					{
						ctx.Log.AppendFormat(CultureInfo.InvariantCulture, "{0,-38} {1,-38} {2}", dataReader[0].ToStringSafe(), dataReader[1].ToStringSafe(), dataReader[2].ToStringSafe()).AppendLine();
					}
					ctx.Log.AppendLine(ctx.SeparatingLine);
				}

				command.CommandText = "DELETE FROM CategoryCategory " +
									  "WHERE NOT EXISTS " +
									  "( " +
										  "SELECT Category.ID FROM Category WHERE Category.ID = CategoryCategory.SubcategoryID " +
									  ")";

				await command.ExecuteNonQueryAsync(cancellationToken);
			}

			#endregion

			#region Check & delete empty SubcategoryID in CategoryCategory

			Telemetry.TrackTrace("RepairDataInconsistency - CategoryCategory: Check & Delete empty SubcategoryID");

			// Counts link rows whose SubcategoryID is NULL.
			command.CommandText = "SELECT COUNT (*) " +
								  "FROM CategoryCategory " +
								  "WHERE CategoryCategory.SubcategoryID IS NULL ";

			resultValue = Convert.ToInt32(await command.ExecuteScalarAsync(cancellationToken));

			if (resultValue != 0)
			{
				ctx.FoundIntegrityIssues = true;
				ctx.Log.AppendLine().AppendLine(ctx.SeparatingLine);
				ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_CategoryCategory_SubCategoryNull, resultValue).AppendLine();
				ctx.Log.AppendFormat(CultureInfo.InvariantCulture, FormatResourceKey, "RepairIntegrity_CategoryCategory_SubCategoryNull").AppendLine();
				ctx.Log.AppendLine(ctx.SeparatingLine);

				// Index is logged here so the log shows the position each removed link held under
				// its parent.
				command.CommandText = "SELECT CC.SubcategoryID, CC.[Index], CC.ParentCategoryID, CY.Name " +
									  "FROM CategoryCategory CC " +
									  "LEFT JOIN Category CY ON CC.ParentCategoryID = CY.ID " +
									  "WHERE CC.SubcategoryID IS NULL ";

				// Index is right-aligned in 6 characters; the ID columns use the same 38-character
				// width as the other listings.
				ctx.Log.AppendFormat(CultureInfo.InvariantCulture, "{0,-38} {1,6} {2,-38} {3}", "Missing CategoryID", "Index", "ParentCategory", "ParentCategory Name").AppendLine();
				using (var dataReader = await command.ExecuteReaderAsync(cancellationToken))
				{
					while (dataReader.Read())
					{
						ctx.Log.AppendFormat(CultureInfo.InvariantCulture, "{0,-38} {1,6} {2,-38} {3}", dataReader[0].ToStringSafe(), dataReader[1].ToStringSafe(), dataReader[2].ToStringSafe(), dataReader[3].ToStringSafe()).AppendLine();
					}
					ctx.Log.AppendLine(ctx.SeparatingLine);
				}

				command.CommandText = "DELETE FROM CategoryCategory " +
									  "WHERE CategoryCategory.SubcategoryID IS NULL ";

				await command.ExecuteNonQueryAsync(cancellationToken);
			}

			#endregion

			// These run after the deletes above, so they see CategoryCategory without links to
			// absent or NULL categories.
			await RepairCategoryHierarchyLostAsync(command, ctx, cancellationToken);
			await RepairCategoryCircularDependenceAsync(command, ctx, cancellationToken);
		}

		#endregion ReferenceTable

		#endregion

		#endregion
	}
}
