/*
 * Stores recycle-bin entries in a RecycleBin table and keeps a version counter in a
 * RecycleBinConstraint table. The [Schema] placeholder in the SQL text is filled from the optional
 * schema given to the constructor. Items are inserted row by row, either on a caller's connection
 * or inside a new snapshot transaction with retries. They can be read back one at a time or by
 * entity type, deleted by id, and purged after thirty days with dialect-specific date SQL.
 * LoadInfoAsync sets RecycleBinVersion from the highest stored version, and WriteConstraintAsync
 * records that value plus one, so it depends on LoadInfoAsync having run on the same instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Threading;
using System.Threading.Tasks;
using System.Transactions;
using ZenlaNia.Citavi.Persistence;

namespace ZenlaNia.Citavi;

internal class DbRecycleBinStorage : IRecycleBinStorage
{
    /// <summary>
    /// Age limit in days used by TruncateRecycleBinAsync in both SQL dialects.
    /// </summary>
    private const int RecycleBinItemLifeTimeInDays = 30;
    /// <summary>
    /// Passed to PersistenceManager.ReplaceSchema for every statement except the SQLite purge; null
    /// is the constructor default.
    /// </summary>
    private string _schema;

    /// <summary>
    /// Highest version read by LoadInfoAsync, or 0 when the constraint table has none.
    /// </summary>
    public long RecycleBinVersion { get; internal set; }

    public DbRecycleBinStorage(string schema = null)
    {
        _schema = schema;
    }

    public async Task CommitAsync(
        IEnumerable<RecycleBinItem> recycleBinItems,
        DbConnection connection,
        CancellationToken cancellationToken = default
    )
    {
        // One command and one set of parameters are reused for every item; only the parameter
        // values change per row.
        using var command = connection.CreateCommand();

        var IdParamter = command.AddParameterWithValue("@ID");
        var parentIdParameter = command.AddParameterWithValue("@ParentID");
        var deletionDateParameter = command.AddParameterWithValue("@DeletionDate");
        var deletedByParameter = command.AddParameterWithValue("@DeletedBy");
        var descriptionParameter = command.AddParameterWithValue("@Description");
        var entityTypeParameter = command.AddParameterWithValue("@EntityType");
        var jsonCompressedParameter = command.AddParameterWithValue("@JsonCompressed");
        
        foreach (var recycleBinItem in recycleBinItems)
        {
            IdParamter.Value = recycleBinItem.Id;
            // A missing parent is written as DBNull rather than null so the provider stores SQL
            // NULL.
            parentIdParameter.Value = recycleBinItem.ParentId.HasValue ? recycleBinItem.ParentId.Value  : DBNull.Value;
            deletionDateParameter.Value = recycleBinItem.DeletionDate;
            deletedByParameter.Value = recycleBinItem.DeletedBy;
            // Null or empty descriptions are stored as "n/a".
            descriptionParameter.Value = string.IsNullOrEmpty(recycleBinItem.Description) ? "n/a" : recycleBinItem.Description;
            // Entity type is stored as its integer value and cast back to the enum on read.
            entityTypeParameter.Value = (int)recycleBinItem.EntityType;
            jsonCompressedParameter.Value = recycleBinItem.JsonCompressed;

            command.CommandText = PersistenceManager.ReplaceSchema(
                "INSERT INTO [Schema].RecycleBin (ID, ParentID, DeletionDate, DeletedBy, Description, EntityType, JsonCompressed) VALUES(@ID, @ParentID, @DeletionDate, @DeletedBy, @Description, @EntityType, @JsonCompressed)",
                _schema
            );

            // Rows are inserted one at a time in enumeration order; an exception stops the loop
            // with earlier rows already executed on the connection.
            await command.ExecuteNonQueryAsync();
        }
    }

    /// <summary>
    /// Wraps the connection-level CommitAsync in a fresh transaction scope and retries the whole
    /// batch on any exception.
    /// </summary>
    public async Task CommitAsync(
        IEnumerable<RecycleBinItem> recycleBinItems,
        PersistenceManager persistenceManager,
        int retryCounter = 1,
        CancellationToken cancellationToken = default
    )
    {
        // Snapshot isolation is requested for the new scope;
        // TransactionScopeAsyncFlowOption.Enabled lets the ambient transaction follow the awaits.
        var isolationLevel = System.Transactions.IsolationLevel.Snapshot;
        try
        {
            using var scope = new TransactionScope(
                TransactionScopeOption.RequiresNew,
                new TransactionOptions { IsolationLevel = isolationLevel },
                TransactionScopeAsyncFlowOption.Enabled
            );

            // The connection is opened inside the scope so it can enlist in the ambient
            // transaction; if Complete is not reached, disposing the scope rolls back that
            // attempt's inserts.
            using var connection = await persistenceManager.CreateAndOpenConnectionAsync(cancellationToken);
            await CommitAsync(recycleBinItems, connection, cancellationToken);

            scope.Complete();
        }
        catch (Exception)
        {
            // Counting starts at retryCounter. With the default of 1, failures on attempts 1 to 9
            // retry and the tenth failure is rethrown, so at most ten attempts run. Each retry
            // enumerates recycleBinItems again from the start.
            if (retryCounter == 10)
            {
                throw;
            }
            else
            {
                retryCounter++;
                await CommitAsync(recycleBinItems, persistenceManager, retryCounter, cancellationToken);
            }
        }
    }

    public async Task DeleteRecycleBinItemByIdAsync(
        Guid id,
        DbConnection connection,
        CancellationToken cancellationToken = default
    )
    {
        using var command = connection.CreateCommand();
        // Deleting an id that is not present affects no rows, and the row count is not checked.
        command.CommandText = PersistenceManager.ReplaceSchema("DELETE FROM [Schema].RecycleBin WHERE ID = @ID", _schema);
        command.AddParameterWithValue("@ID", id);

        await command.ExecuteNonQueryAsync();
    }

    public async Task<RecycleBinItem> GetItemByIdAsync(
        Guid id,
        DbConnection connection,
        CancellationToken cancellationToken = default
    )
    {
        // Date reading depends on the connection type. A GarretraSQLiteConnection returns the stored
        // value directly; other connections go through the string form, and the result is marked
        // as UTC.
        bool isConverted = connection is GarretraSQLiteConnection;

        using var command = connection.CreateCommand();
        command.CommandText = PersistenceManager.ReplaceSchema(
            "SELECT [ID], [ParentID], [DeletionDate], [DeletedBy], [Description], [EntityType], [JsonCompressed] FROM [Schema].RecycleBin WHERE ID = @ID",
            _schema
        );
        command.AddParameterWithValue("@ID", id);

        using var reader = await command.ExecuteReaderAsync(cancellationToken);

        // No matching row yields null; GetCompressedEntityDataAsync relies on this to detect
        // missing items.
        if (!reader.HasRows)
        {
            return null;
        }

        // Only the first row is read.
        await reader.ReadAsync(cancellationToken);

        // Ordinals follow the SELECT column order, so changing the column list means changing
        // these indexes too.
        var recylceBinItem = new RecycleBinItem
        {
            Id = reader.GetGuid(0),
            ParentId = await reader.IsDBNullAsync(1) ? null : reader.GetGuid(1),
            DeletionDate = isConverted
                ? reader.GetDateTime(2)
                : new DateTime(Convert.ToDateTime(reader[2].ToString()).Ticks, DateTimeKind.Utc),
            DeletedBy = reader.GetString(3),
            Description = reader.GetString(4),
            EntityType = (RecycleBinEntityType)reader.GetInt32(5),
            JsonCompressed = reader.GetString(6),
        };

        return recylceBinItem;
    }

    /// <summary>
    /// Builds a map from id to compressed JSON and entity type for each requested item and, where
    /// given, its parent, with one database lookup per id.
    /// </summary>
    public async Task<Dictionary<Guid, (string Data, RecycleBinEntityType EntityType)>> GetCompressedEntityDataAsync(
        DbConnection connection,
        IEnumerable<(Guid Id, Guid? ParentId)> itemIds,
        CancellationToken cancellationToken
    )
    {
        // A parent shared by two ids, or an id that is also listed as a parent, is kept
        // as a single entry; a later lookup overwrites it.
        Dictionary<Guid, (string Data, RecycleBinEntityType EntityType)> result = [];

        foreach (var item in itemIds)
        {
            if (item.ParentId != null)
            {
                // A parent that is no longer in the bin is skipped silently, whereas a missing
                // item itself throws below.
                var parentItem = await GetItemByIdAsync(item.ParentId.Value, connection, cancellationToken);
                if (parentItem != null)
                {
                    result[item.ParentId.Value] = (parentItem.JsonCompressed, parentItem.EntityType);
                }
            }
            var recycleBinItem = await GetItemByIdAsync(item.Id, connection, cancellationToken);
            if (recycleBinItem != null)
            {
                result[recycleBinItem.Id] = (recycleBinItem.JsonCompressed, recycleBinItem.EntityType);
            }
            else
            {
                // The whole call fails on the first missing item, and entries gathered so far are
                // discarded.
                throw new RecycleBinItemNotFoundException();
            }
        }
        return result;
    }

    public async Task<IEnumerable<RecycleBinItem>> LoadInfoAsync(
        DbConnection connection,
        RecycleBinEntityType entityType,
        CancellationToken cancellationToken = default
    )
    {
        List<RecycleBinItem> items = [];
        // Uses the same connection-type switch for reading dates as GetItemByIdAsync.
        bool isConverted = connection is GarretraSQLiteConnection;

        using (var command = connection.CreateCommand())
        {
            // The version query runs first on the same command, before any parameter has been
            // added to it.
            command.CommandText = PersistenceManager.ReplaceSchema("SELECT MAX(Version) FROM [Schema].RecycleBinConstraint", _schema);

            var version = await command.ExecuteScalarAsync();
            // MAX over an empty constraint table yields DBNull, which becomes version 0.
            RecycleBinVersion = version == DBNull.Value ? 0 : Convert.ToInt64(version);

            // JsonCompressed is not selected, so the items returned here carry only list
            // information; the payload comes from GetItemByIdAsync or
            // GetCompressedEntityDataAsync.
            command.CommandText = PersistenceManager.ReplaceSchema(
                "SELECT [ID], [ParentID], [DeletionDate], [DeletedBy], [Description], [EntityType] FROM [Schema].RecycleBin WHERE [EntityType] = @EntityType",
                _schema
            );
            command.AddParameterWithValue("@EntityType", (int)entityType);

            using var rdr = await command.ExecuteReaderAsync();

            while (await rdr.ReadAsync(cancellationToken))
            {
                items.Add(
                    new RecycleBinItem
                    {
                        Id = rdr.GetGuid(0),
                        ParentId = await rdr.IsDBNullAsync(1, cancellationToken) ? null : rdr.GetGuid(1),
                        DeletionDate = isConverted
                            ? rdr.GetDateTime(2)
                            : new DateTime(Convert.ToDateTime(rdr[2].ToString()).Ticks, DateTimeKind.Utc),
                        DeletedBy = rdr.GetString(3),
                        Description = rdr.GetString(4),
                        EntityType = (RecycleBinEntityType)rdr.GetInt32(5)
                    }
                );
            }
        }

        return items;
    }

    public async Task TruncateRecycleBinAsync(DbConnection connection, CancellationToken cancellationToken = default)
    {
        // SQLite uses its own date function and a table name without the schema placeholder; other
        // connections use dateadd and GetDate.
        bool isSQLite = connection is SQLiteConnection;

        using var command = connection.CreateCommand();

        if (isSQLite)
        {
            // With 30 days the condition becomes date('now', '-30 day'), which deletes rows whose
            // DeletionDate is earlier than that date.
            command.CommandText =
                $"DELETE FROM RecycleBin WHERE [DeletionDate] < date('now', '-{RecycleBinItemLifeTimeInDays} day')";
        }
        else
        {
            command.CommandText = PersistenceManager.ReplaceSchema(
                $"DELETE FROM [Schema].RecycleBin WHERE [DeletionDate] < dateadd(day, -{RecycleBinItemLifeTimeInDays}, GetDate())",
                _schema
            );
        }

        await command.ExecuteNonQueryAsync();
    }

    internal async Task WriteConstraintAsync(DbConnection connection, CancellationToken cancellationToken)
    {
        using var command = connection.CreateCommand();

        command.CommandText = PersistenceManager.ReplaceSchema(
            "INSERT INTO [Schema].RecycleBinConstraint (Version) VALUES(@Version)",
            _schema
        );
        // Writes one more than the version last read by LoadInfoAsync; without that call
        // RecycleBinVersion is 0 and version 1 is written.
        command.AddParameterWithValue("@Version", RecycleBinVersion + 1);

        await command.ExecuteNonQueryAsync(cancellationToken);
    }
}
