/*
 * Records changeset numbers that version a project's database, so that a save can fail once the
 * database and the loaded project no longer agree. CheckAndFixChangesetConstraintAsync reads the
 * highest stored number into DatabaseChangeset and compares it with the in-memory Changeset held
 * on PersistenceManager. WriteChangesetConstraintAsync reserves the next number in
 * ChangesetConstraint. ExecuteAsync writes one Changeset row per changed entity on the saver's
 * connection. On SQLite, ExecuteAsync increments the number itself and inserts the rows one at a
 * time. On other database types it bulk-copies them under the number already held, so they carry a
 * reserved number only if WriteChangesetConstraintAsync ran first.
 */
using Breeze.ContextProvider;

using Microsoft.Data.SqlClient;

using ZenlaNia.ApplicationInsights;
using ZenlaNia.Azure;

using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Transactions;

using IsolationLevel = System.Transactions.IsolationLevel;

namespace ZenlaNia.Citavi.Persistence;

/// <summary>
/// Works on one project; its PersistenceManager supplies the connection, the schema, the database
/// type and the in-memory changeset that the methods read and advance.
/// </summary>
internal class ChangesetManager
{
    #region Constants

    internal const long MaxChangesetDiff = 500;

    #endregion

    #region  Constructor

    public ChangesetManager(Project project) => Project = project;

    #endregion

    #region Properties

    /// <summary>
    /// Highest changeset number last read from or written to the database by this instance; it
    /// stays 0 until CheckAndFixChangesetConstraintAsync or WriteChangesetConstraintAsync has run.
    /// </summary>
    public long DatabaseChangeset { get; private set; }
    public Project Project { get; }

    #endregion

    #region  Methods

    /// <summary>
    /// Throws ChangesetMismatchException when the database is ahead of memory, or, on SQL Azure
    /// only, when memory is ahead of a non-empty database; otherwise it only refreshes
    /// DatabaseChangeset.
    /// </summary>
    internal async Task CheckAndFixChangesetConstraintAsync(CancellationToken cancellationToken)
    {
        var ignoreChangesetMismatch = false;

        long number;

        // RequiresNew keeps the read out of any ambient transaction, and ReadUncommitted lets it
        // see numbers that other transactions have not yet committed.
        using (var scope = GarretraTransaction.CreateTransactionScope(Project.PersistenceManager.DatabaseType, TransactionScopeOption.RequiresNew, IsolationLevel.ReadUncommitted))
        using (var connection = await Project.PersistenceManager.CreateAndOpenConnectionAsync(cancellationToken))
        {
            var schema = Project.PersistenceManager.Schema;

            number = await GetDatabaseChangesetAsync(Project.PersistenceManager.DatabaseType, connection, schema, cancellationToken, Project.Key);
            // Completing the scope lets it end normally; the read itself changes nothing.
            scope.Complete();
        }

        DatabaseChangeset = number;

        // Database ahead, e.g. memory 10 and database 12: the database holds changesets that this
        // project has not loaded, so saving on top of it is refused.
        if (!ignoreChangesetMismatch && Project.PersistenceManager.Changeset < number)
        {
            ZenlaNia.ApplicationInsights.Telemetry.TrackDiagnostics("CheckAndFixChangesetConstraintAsync", ("Type", "ChangesetMismatch"), ("Position", "3"), ("Variables", $"{nameof(Project)}.{nameof(Project.PersistenceManager)}.{nameof(Project.PersistenceManager.Changeset)} = {Project.PersistenceManager.Changeset}, {nameof(number)} = {number}"));
            throw new ChangesetMismatchException();
        }

        // Memory ahead, e.g. memory 15 and database 12: the in-memory number is inserted into
        // ChangesetConstraint with IsLarge set before throwing, so the table's maximum becomes 15.
        // A database value of 0 means no rows were found, and this branch is skipped.
        if (!ignoreChangesetMismatch && number != 0 && Project.PersistenceManager.Changeset > number && Project.PersistenceManager.DatabaseType == DatabaseType.SqlAzure)
        {
            using (var connection = await Project.PersistenceManager.CreateAndOpenConnectionAsync(cancellationToken))
            {
                using (var command = (SqlCommand)connection.CreateCommand())
                {
                    var schema = Project.PersistenceManager.Schema;

                    command.CommandText = PersistenceManager.ReplaceSchema("INSERT INTO [Schema].ChangesetConstraint (Number, IsLarge) VALUES (@Number, @IsLarge);", schema);
                    command.Parameters.Add("@Number", SqlDbType.BigInt).Value = Project.PersistenceManager.Changeset;
                    command.Parameters.Add("@IsLarge", SqlDbType.Bit).Value = 1;
                    await command.ExecuteNonQueryAsync(cancellationToken);
                }
            }

            ZenlaNia.ApplicationInsights.Telemetry.TrackDiagnostics("CheckAndFixChangesetConstraintAsync", ("Type", "ChangesetMismatch"), ("Position", "4"), ("Variables", $"{nameof(Project)}.{nameof(Project.PersistenceManager)}.{nameof(Project.PersistenceManager.Changeset)} = {Project.PersistenceManager.Changeset}, {nameof(number)} = {number}"));
            throw new ChangesetMismatchException();
        }
    }

    /// <summary>
    /// Returns at once when SaveMap is empty; otherwise it iterates ChangesetMap, keeping only
    /// entries whose key is an ICitaviEntity.
    /// </summary>
    public async Task ExecuteAsync(IDbProjectSaver projectSaver, CancellationToken cancellationToken)
    {
        if (!projectSaver.SaveMap.Any())
        {
            return;
        }

        if (Project.PersistenceManager.DatabaseType == DatabaseType.Sqlite)
        {
            // SQLite takes the next number here, e.g. Changeset 7 gives rows numbered 8, and
            // writes it back once the loop ends.
            var number = Project.PersistenceManager.Changeset + 1;

            using (var command = (SQLiteCommand)projectSaver.Connection.CreateCommand())
            {
                command.CommandText = Project.PersistenceManager.ReplaceSchema("INSERT INTO [Schema].Changeset (Number, EntityName, ID, ChangeType, UpdatedFields) VALUES (@Number, @EntityName, @Id, @ChangeType, @UpdatedFields);");
                command.Parameters.Clear();

                // The parameters are created once and only their values change for each entity, so
                // every ExecuteNonQuery sends the current entry's values.
                var p_number = DatabaseTool.AddParameterWithValue(command, "@Number");
                var p_entityName = DatabaseTool.AddParameterWithValue(command, "@EntityName");
                var p_id = DatabaseTool.AddParameterWithValue(command, "@Id");
                var p_changeType = DatabaseTool.AddParameterWithValue(command, "@ChangeType");
                var p_updatedFields = DatabaseTool.AddParameterWithValue(command, "@UpdatedFields");

                foreach (var changeSetMapEntry in projectSaver.ChangesetMap.OfKeyType<ICitaviEntity>())
                {
                    p_entityName.Value = changeSetMapEntry.Entity.GetType().Name;
                    p_id.Value = changeSetMapEntry.Entity.Id;
                    p_number.Value = number;

                    switch (changeSetMapEntry.EntityChange.EntityState)
                    {
                        case Breeze.ContextProvider.EntityState.Added:
                        // A detached added entity is still logged as an insert.
                        case Breeze.ContextProvider.EntityState.Added | Breeze.ContextProvider.EntityState.Detached:
                            p_changeType.Value = DbOperation.Insert;
                            p_updatedFields.Value = DBNull.Value;
                            break;
                        case Breeze.ContextProvider.EntityState.Deleted:
                            p_changeType.Value = DbOperation.Delete;
                            p_updatedFields.Value = DBNull.Value;
                            break;
                        case Breeze.ContextProvider.EntityState.Modified:
                            // A modified entity with no recorded original values has no changed
                            // fields to list, so no row is written for it.
                            if (changeSetMapEntry.EntityChange.OriginalValuesMap == null || !changeSetMapEntry.EntityChange.OriginalValuesMap.Any())
                            {
                                continue;
                            }

                            p_changeType.Value = DbOperation.Update;
                            // Field names are sorted and joined with '|'; Title and Abstract give
                            // Abstract|Title.
                            p_updatedFields.Value = string.Join("|", changeSetMapEntry.EntityChange.OriginalValuesMap.Keys.OrderBy(key => key));
                            break;
                        // Unchanged entities and every other state combination reach continue,
                        // which moves on to the next entry before ExecuteNonQuery runs.
                        case Breeze.ContextProvider.EntityState.Unchanged:
                            continue;
                        case Breeze.ContextProvider.EntityState.Unchanged | Breeze.ContextProvider.EntityState.Detached:
                            continue;
                        case Breeze.ContextProvider.EntityState.Unchanged | Breeze.ContextProvider.EntityState.Added:
                            continue;
                        case Breeze.ContextProvider.EntityState.Unchanged | Breeze.ContextProvider.EntityState.Added | Breeze.ContextProvider.EntityState.Detached:
                            continue;
                        default:
                            continue;
                    }

                    command.ExecuteNonQuery();
                }
            }

            // The number advances whenever SaveMap was non-empty, even if every entry was skipped.
            Project.PersistenceManager.Changeset = number;
        }
        else
        {
            // Other database types reuse the in-memory number unchanged; of the methods here, only
            // WriteChangesetConstraintAsync advances it.
            var changesetNumber = Project.PersistenceManager.Changeset;

            // INFO: [CLOUD] Seriall and not parallel because used in combination with cancelation
            await InsertBulkAsync(projectSaver, changesetNumber, cancellationToken);
        }
    }

    /// <summary>
    /// SQLite reads MAX(Number) from Changeset, other types read it from ChangesetConstraint with a
    /// nolock hint. On an empty table MAX returns NULL, which comes back as DBNull and is returned
    /// as 0.
    /// </summary>
    public static async Task<long> GetDatabaseChangesetAsync(DatabaseType databaseType, DbConnection connection, string schema, CancellationToken cancellationToken, string projectKey = null)
    {
        using (var command = connection.CreateCommand())
        {
            command.CommandText = databaseType == DatabaseType.Sqlite
                ? PersistenceManager.ReplaceSchema("SELECT MAX(Number) FROM [Schema].Changeset;", schema)
                : PersistenceManager.ReplaceSchema("SELECT MAX(Number) FROM [Schema].ChangesetConstraint (nolock);", schema);

            object result;

            try
            {
                // The timeout comes from the SqlCommandTimeout app setting; int.Parse throws if
                // the setting is missing or not a number.
                command.CommandTimeout = int.Parse(ConfigurationManager.AppSettings["SqlCommandTimeout"]);
                result = await command.ExecuteScalarAsync(cancellationToken);
            }
            catch (SqlException ex)
            {
                // SQL errors are logged with the project key and a password-free connection
                // string, then rethrown unchanged.
                Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Handled, ("ConnectionString", GetConnectionStringWithoutSecrets(connection.ConnectionString)), ("CommandText", command.CommandText), ("projectKey", string.IsNullOrEmpty(projectKey) ? "Not provided" : projectKey));
                throw;
            }

            return result == DBNull.Value ? 0 : Convert.ToInt64(result);
        }
    }

    /// <summary>
    /// Removes the Password and Pwd keys; a string the builder cannot parse yields an empty string
    /// instead of an exception.
    /// </summary>
    private static string GetConnectionStringWithoutSecrets(string connectionString)
    {
        try
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            builder.Remove("Password");
            builder.Remove("Pwd");
            return builder.ConnectionString;
        }
        catch (ArgumentException)
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Inserts rows one by one on SQL Server, with change type 2 for added, 3 for deleted and 1 for
    /// modified. The where-not-exists check against Changeset_All skips an entity already logged
    /// under the same number and ID.
    /// </summary>
    private async Task InsertAsync(IDbProjectSaver projectSaver, long changesetNumber, CancellationToken cancellationToken)
    {
        using (var command = (SqlCommand)projectSaver.Connection.CreateCommand())
        {
            command.CommandText = Project.PersistenceManager.ReplaceSchema("insert into [Schema].Changeset ([Number], [EntityName], [ID], [ChangeType], [UpdatedFields]) select @Number, @EntityName, @ID, @ChangeType, @UpdatedFields where not exists (select 1 from [Schema].Changeset_All where [Number] = @Number and [ID] = @ID)");
            command.Parameters.Add("@Number", SqlDbType.BigInt).Value = changesetNumber;
            var entityNameParam = command.Parameters.Add("@EntityName", SqlDbType.VarChar, 100);
            var idParam = command.Parameters.Add("@ID", SqlDbType.UniqueIdentifier);
            var changeTypeParam = command.Parameters.Add("@ChangeType", SqlDbType.Int);
            var updatedFieldsParam = command.Parameters.Add("@UpdatedFields", SqlDbType.VarChar, 2000);
            foreach (var changeSetMapEntry in projectSaver.ChangesetMap.OfKeyType<ICitaviEntity>())
            {
                entityNameParam.Value = changeSetMapEntry.Entity.GetType().Name;
                idParam.Value = changeSetMapEntry.Entity.Id;
                switch (changeSetMapEntry.EntityChange.EntityState)
                {
                    case Breeze.ContextProvider.EntityState.Added:
                        changeTypeParam.Value = 2;
                        updatedFieldsParam.Value = DBNull.Value;
                        break;
                    case Breeze.ContextProvider.EntityState.Deleted:
                        changeTypeParam.Value = 3;
                        updatedFieldsParam.Value = DBNull.Value;
                        break;
                    case Breeze.ContextProvider.EntityState.Modified:
                        changeTypeParam.Value = 1;
                        updatedFieldsParam.Value = string.Join("|", changeSetMapEntry.EntityChange.OriginalValuesMap.Keys.Where(key => !string.IsNullOrEmpty(key)).Distinct());
                        break;
                }

                try
                {
                    await command.ExecuteNonQueryAsync(cancellationToken);
                }
                catch (SqlException ex) when (ex.Number == 2627 || ex.Number == 2601)
                {
                    Telemetry.TrackDiagnostics($"InsertAsync duplicate changeset row skipped (SqlError {ex.Number}): {ex.Message}",
                        ("ChangesetNumber", changesetNumber.ToString()),
                        ("EntityId", changeSetMapEntry.Entity.Id.ToString()),
                        ("EntityName", changeSetMapEntry.Entity.GetType().Name));
                }
            }
        }
    }

    /// <summary>
    /// Builds an in-memory table of changeset rows and sends it in one SqlBulkCopy, with
    /// constraints checked and triggers fired.
    /// </summary>
    private async Task InsertBulkAsync(IDbProjectSaver projectSaver, long changesetNumber, CancellationToken cancellationToken)
    {
        const SqlBulkCopyOptions options =
            SqlBulkCopyOptions.CheckConstraints
            | SqlBulkCopyOptions.FireTriggers;

        // The schema-resolved table name also serves as the bulk copy destination.
        var dataTable = new DataTable(projectSaver.Project.PersistenceManager.ReplaceSchema("[Schema].ChangeSet"));
        dataTable.Columns.Add("Number", typeof(long));
        dataTable.Columns.Add("EntityName", typeof(string));
        dataTable.Columns.Add("ID", typeof(Guid));
        dataTable.Columns.Add("ChangeType", typeof(string));
        dataTable.Columns.Add("UpdatedFields", typeof(string));

        foreach (var changeSetMapEntry in projectSaver.ChangesetMap.OfKeyType<ICitaviEntity>())
        {
            var dataRow = dataTable.NewRow();
            dataRow[0] = changesetNumber;
            dataRow[1] = changeSetMapEntry.Entity.GetType().Name;
            dataRow[2] = changeSetMapEntry.Entity.Id;
            switch (changeSetMapEntry.EntityChange.EntityState)
            {
                case Breeze.ContextProvider.EntityState.Added:
                case Breeze.ContextProvider.EntityState.Added | Breeze.ContextProvider.EntityState.Detached:
                    dataRow[3] = 2;
                    dataRow[4] = DBNull.Value;
                    break;
                case Breeze.ContextProvider.EntityState.Deleted:
                    dataRow[3] = 3;
                    dataRow[4] = DBNull.Value;
                    break;
                case Breeze.ContextProvider.EntityState.Modified:
                    // Only a null map skips a modified entity here; an empty map produces a row
                    // with an empty UpdatedFields string.
                    if (changeSetMapEntry.EntityChange.OriginalValuesMap == null)
                    {
                        continue;
                    }

                    dataRow[3] = 1;
                    // Empty names are dropped and duplicates removed, keeping the map's order
                    // rather than sorting as the SQLite branch does.
                    dataRow[4] = string.Join("|", changeSetMapEntry.EntityChange.OriginalValuesMap.Keys.Where(key => !string.IsNullOrEmpty(key)).Distinct());
                    break;
                default:
                    continue;
            }

            dataTable.Rows.Add(dataRow);
        }

        // With NotifyAfter at int.MaxValue, the SqlRowsCopied event is raised only after that many
        // rows have been copied.
        const int notifyAfter = int.MaxValue;

        // SqlBulkCopy needs the underlying SqlConnection, so a wrapping GarretraSqlConnection is
        // unwrapped first.
        var copy = new SqlBulkCopy(projectSaver.Connection is GarretraSqlConnection sasSqlConnection
    ? sasSqlConnection.Connection
    : (SqlConnection)projectSaver.Connection, options, null)
        {
            DestinationTableName = dataTable.TableName,
            BulkCopyTimeout = 1200,
            NotifyAfter = notifyAfter
        };

        // Columns are mapped by name, so the DataTable's column order need not match the
        // destination table.
        foreach (DataColumn column in dataTable.Columns)
        {
            copy.ColumnMappings.Add(column.ColumnName, column.ColumnName);
        }

        // No BatchSize is set, so all rows are sent as a single batch.
        await copy.WriteToServerAsync(dataTable);
    }

    /// <summary>
    /// Reserves the next number, e.g. 12 becomes 13, by inserting it into ChangesetConstraint. A
    /// primary-key violation (2627) means 13 is already stored and is raised as
    /// ChangesetMismatchException. Both the in-memory and the database numbers advance only after
    /// the insert succeeds.
    /// </summary>
    internal async Task WriteChangesetConstraintAsync(DbConnection connection, CancellationToken cancellationToken)
    {
        var number = Project.PersistenceManager.Changeset + 1;

        using (var command = (SqlCommand)connection.CreateCommand())
        {
            command.CommandText = Project.PersistenceManager.ReplaceSchema("INSERT INTO [Schema].ChangesetConstraint (Number) VALUES (@Number)");
            command.Parameters.Add("@Number", SqlDbType.BigInt).Value = number;

            try
            {
                await command.ExecuteNonQueryAsync(cancellationToken);
            }
            catch (SqlException ex) when (ex.Number == 2627)
            {
                throw new ChangesetMismatchException(ex.Message, ex);
            }
        }

        Project.PersistenceManager.Changeset = number;
        DatabaseChangeset = number;
    }

    #endregion
}
