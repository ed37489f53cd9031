/*
 * Writes deletions, inserts and updates of entity changes to SQL Server, one entity type T per
 * call, over the project saver's shared connection. Deletes pick a strategy by type: types
 * implementing ICitaviEntity are removed by ID through a table-valued @IDs parameter, and any
 * uncommitted recycle-bin items for them are then committed. Other types are matched on the fields
 * in each change's OriginalValuesMap, or on their first insert field. Inserts are bulk-copied from
 * a DataTable, and updates run one parameterized UPDATE per changed entity, reusing the command
 * while its SQL text repeats. Each statement's [Schema] placeholder is resolved by the persistence
 * manager's ReplaceSchema.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Data.SqlClient;
using System.Data.Common;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Persistence
{
    /// <summary>
    /// SQL Server variant of DbProjectSaver, reading the project, schema and open connection from
    /// the wrapped ProjectSaver.
    /// </summary>
    class SqlServerDbProjectSaver : DbProjectSaver
    {
        /// <summary>
        /// Hands the wrapped saver to the base class; every method here reaches Project and
        /// Connection through it.
        /// </summary>
        public SqlServerDbProjectSaver(IDbProjectSaver projectSaver)
            : base(projectSaver) { }

        /// <summary>
        /// Chooses a delete strategy per item group and runs each statement as soon as it is built
        /// on one shared command. Empty input creates no groups, so no SQL runs.
        /// </summary>
        protected override async Task DeleteAsync<T>(IEnumerable<EntityChangePair<T>> items, CancellationToken cancellationToken)
        {
            var recycleBinItems = new List<RecycleBinItem>();
            // Collects recycle-bin items found for deleted IDs so they can be committed in one
            // call after the delete statement.
            var recycleBinStorage = new DbRecycleBinStorage(ProjectSaver.Project.PersistenceManager.Schema);

            // The connection must produce a SqlCommand, or this cast throws InvalidCastException.
            using (var command = (SqlCommand)ProjectSaver.Connection.CreateCommand())
            {
                TableDescriptor tableDescriptor = TableDescriptor.GetTableDescriptor(typeof(T));

                // The grouping key depends only on T, not on the item, so every item falls into
                // one group, keyed true for ICitaviEntity types.
                var groupedItems = items.Select(a => (item: a, deleteById: typeof(ICitaviEntity).IsAssignableFrom(typeof(T)))).GroupBy(a => a.deleteById, a => a.item).Select(g => g);

                foreach (var deleteByIdGroup in groupedItems)
                {
                    if (deleteByIdGroup.Key)
                    {
                        var ids = deleteByIdGroup.Select(i => ((ICitaviEntity)i.Entity).Id);

                        command.Parameters.Clear();

                        // All IDs travel in one table-valued parameter, so a single statement
                        // deletes the whole batch whatever its size.
                        DatabaseTool.AddIdTableParameter(command, "@IDs", ids);

                        // The timeout is in seconds: 20 * 60 = 1200, i.e. twenty minutes for large
                        // batches.
                        command.CommandTimeout = 20 * 60;

                        command.CommandText = ProjectSaver.Project.PersistenceManager.ReplaceSchema($"delete entity FROM [Schema].[{tableDescriptor.TableName}] entity inner join @IDs ids on entity.ID = ids.ID");

                        await command.ExecuteNonQueryAsync(cancellationToken);

                        // Recycle-bin lookup runs only after the delete succeeded; a failing
                        // ExecuteNonQueryAsync throws before any item is committed.
                        foreach (var item in deleteByIdGroup.Select(item => (ICitaviEntity)item.Entity))
                        {
                            var uncommitedRecycleBinItem = ProjectSaver.Project.RecycleBinManager.GetUncommitedItemById(item.Id);

                            if (uncommitedRecycleBinItem != null)
                            {
                                recycleBinItems.Add(uncommitedRecycleBinItem);
                            }
                        }

                        if (recycleBinItems.Any())
                        {
                            // Items are committed to storage first and removed from the in-memory
                            // manager afterwards, so a failed commit leaves them in the manager.
                            await recycleBinStorage.CommitAsync(recycleBinItems, ProjectSaver.Project.PersistenceManager, cancellationToken: cancellationToken);
                            ProjectSaver.Project.RecycleBinManager.RemoveRange(recycleBinItems);
                        }
                    }
                    else
                    {
                        /* no by id */
                        var groupedModifiedValuesMapItems = deleteByIdGroup.GroupBy(item => item.EntityChange.OriginalValuesMap != null && item.EntityChange.OriginalValuesMap.Count == 1 && item.EntityChange.OriginalValuesMap.ContainsKey("*"), g => g);

                        foreach (var modifiedValuesMapGroup in groupedModifiedValuesMapItems)
                        {
                            /* entity has changes */
                            if (modifiedValuesMapGroup.Key)
                            {
                                // For the "*" group the statement has no WHERE clause, so it
                                // targets every row of the table, and it runs once per item in the
                                // group.
                                foreach (var entityInfo in modifiedValuesMapGroup)
                                {
                                    command.CommandText = ProjectSaver.Project.PersistenceManager.ReplaceSchema($"delete from [Schema].[{tableDescriptor.TableName}]");
                                    await command.ExecuteNonQueryAsync(cancellationToken);
                                }
                            }
                            else
                            {
                                var groupedFieldDescriptorsItems = modifiedValuesMapGroup.GroupBy(// collect all entity changes which have changed fields
                                    item => item.EntityChange.OriginalValuesMap?.Any() == true,
                                    g => g);

                                foreach (var fieldDescriptorsGroup in groupedFieldDescriptorsItems)
                                {
                                    // True means the map has at least one key; a null or empty map
                                    // falls through to the collection branch below.
                                    if (fieldDescriptorsGroup.Key)
                                    {
                                        foreach (var entityInfo in fieldDescriptorsGroup)
                                        {
                                            #region create command

                                            // Each key of OriginalValuesMap names a field to match
                                            // on, while the compared value is read from the entity
                                            // through GetValueForDb.
                                            var fieldDescriptors = entityInfo.EntityChange.OriginalValuesMap.Keys.Select(k => tableDescriptor.GetFieldDescriptor<T>(k)).ToList();

                                            command.Parameters.Clear();

                                            // Parameters are numbered by field position, @P0 for
                                            // the first descriptor, @P1 for the second and so on,
                                            // matching the WHERE text built below.
                                            for (int i = 0; i < fieldDescriptors.Count; i++)
                                            {
                                                var parameter = new SqlParameter
                                                {
                                                    ParameterName = "@P" + i,
                                                    Value = fieldDescriptors[i].GetValueForDb(entityInfo.Entity)
                                                };

                                                command.Parameters.Add(parameter);
                                            }

                                            // DBNull values become IS NULL because "= NULL" never
                                            // matches in SQL. Example: fields A and B with B null
                                            // give "where [A] = @P0 AND [B] IS NULL".
                                            command.CommandText = ProjectSaver.Project.PersistenceManager.ReplaceSchema($"delete from [Schema].[{tableDescriptor.TableName}] where ") + string.Join(
                                                " AND ", 
                                                Enumerable.Range(0, fieldDescriptors.Count).Select(i => new { i, value = fieldDescriptors[i].GetValueForDb(entityInfo.Entity) }).Select(a => a.value == DBNull.Value ? $"[{fieldDescriptors[a.i].FieldName}] IS NULL" : $"[{fieldDescriptors[a.i].FieldName}] = @P{a.i}"));

                                            #endregion // create command

                                            await command.ExecuteNonQueryAsync(cancellationToken);
                                        }

                                        // Skips the collection branch so items that were matched
                                        // by fields are not deleted a second time.
                                        continue;
                                    }

                                    /* Save Collection */
                                    {
                                        // Collection rows are keyed by the first insert field
                                        // descriptor; First throws if the table has none.
                                        var fieldDescriptor = tableDescriptor.GetInsertTableFieldDescriptors<T>(ProjectSaver.Project.PersistenceManager.DatabaseType).First();

                                        // Null keys cannot be joined against the ID table, so they
                                        // get their own IS NULL statement.
                                        var groupedNullItems = fieldDescriptorsGroup.GroupBy(item => fieldDescriptor.GetValueForDb(item.Entity) == DBNull.Value, g => g);

                                        foreach (var g in groupedNullItems)
                                        {
                                            if (g.Key)
                                            {
                                                command.Parameters.Clear();

                                                command.CommandText = ProjectSaver.Project.PersistenceManager.ReplaceSchema($"delete from [Schema].[{tableDescriptor.TableName}] where {fieldDescriptor.FieldName} is null");

                                                await command.ExecuteNonQueryAsync(cancellationToken);
                                            }
                                            else
                                            {
                                                command.Parameters.Clear();

                                                // Non-null key values must be Guids, since
                                                // Cast<Guid> throws InvalidCastException for any
                                                // other type.
                                                DatabaseTool.AddIdTableParameter(command, "@IDs", g.Select(item => fieldDescriptor.GetValueForDb(item.Entity)).Cast<Guid>());

                                                command.CommandText = ProjectSaver.Project.PersistenceManager.ReplaceSchema($"delete entity from [Schema].[{tableDescriptor.TableName}] entity inner join @IDs ids on entity.[{fieldDescriptor.FieldName}] = ids.ID");

                                                await command.ExecuteNonQueryAsync(cancellationToken);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Every insert goes through the bulk-copy path.
        /// </summary>
        protected override Task InsertAsync<T>(IEnumerable<EntityChangePair<T>> items, CancellationToken cancellationToken) => InsertBulkAsync<T>(items, cancellationToken);

        private async Task InsertBulkAsync<T>(IEnumerable<EntityChangePair<T>> items, CancellationToken cancellationToken) where T : class
        {
            TableDescriptor tableDescriptor = TableDescriptor.GetTableDescriptor(typeof(T));

            var fieldDescriptors = tableDescriptor.GetInsertTableFieldDescriptors<T>(ProjectSaver.Project.PersistenceManager.DatabaseType).ToList();

            // Entities comparable for saving are sorted with the Added comparer before rows are
            // written; OrderBy keeps input order among equal items.
            if (typeof(T).GetInterfaces().Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(ISaveToDbComparable<>)))
            {
                items = items.OrderBy(item => (ISaveToDbComparable<T>)item.Entity, SaveToDbComparer<T>.Added);
            }

            // SqlBulkCopy accepts only a SqlConnection, so a GarretraSqlConnection wrapper is unwrapped
            // to its inner connection.
            var conn = ProjectSaver.Connection is GarretraSqlConnection garretraConnection ? garretraConnection.Connection : (SqlConnection)ProjectSaver.Connection;

            // TableLock takes a bulk-update lock on the table, and UseInternalTransaction puts
            // each batch in its own transaction, which is why no external transaction is passed
            // below.
            var sqlBulkCopyOptions = SqlBulkCopyOptions.TableLock | SqlBulkCopyOptions.UseInternalTransaction;

            // The DataTable name holds the schema-resolved, bracketed table name and is later
            // reused as the bulk-copy destination.
            var table = new DataTable(ProjectSaver.Project.PersistenceManager.ReplaceSchema($"[Schema].[{tableDescriptor.TableName}]"));

            foreach (var fieldDescriptor in fieldDescriptors)
            {
                var type = fieldDescriptor.DataType;

                // DataColumn does not accept Nullable<T>, so the underlying type is used and nulls
                // are stored as DBNull.
                if (Nullable.GetUnderlyingType(type) != null)
                {
                    type = Nullable.GetUnderlyingType(type);
                }

                var column = table.Columns.Add(fieldDescriptor.FieldName.ToString(), type);

                // A column default fills cells that a row does not set.
                if (fieldDescriptor.DefaultValue != null)
                {
                    column.DefaultValue = fieldDescriptor.DefaultValue;
                }
            }

            // With full-text search on, Location rows get an extra FullTextExtractionResult
            // column; rows created from a shorter value array leave that cell at its default.
            if (ProjectSaver.Project.DesktopProjectConfiguration.SqlServerProjectInfo.IsFullTextSearchEnabled && typeof(T) == typeof(Location))
            {
                var fulltExtractionResut = table.Columns.Add("FullTextExtractionResult");
                var idx = table.Columns.IndexOf(fulltExtractionResut);
                foreach (var item in items)
                {
                    var row = table.Rows.Add(fieldDescriptors.Select(fieldDescriptor => fieldDescriptor.GetValueForDb(item.Entity)).ToArray());

                    // Electronic locations pointing to a remote URI have no local file to index,
                    // so they are marked NoLocalFile and the change is flagged to skip extraction.
                    if (item.Entity is Location entity && entity.LocationType == LocationType.ElectronicAddress && entity.Address.LinkedResourceType == LinkedResourceType.RemoteUri)
                    {
                        row[idx] = FullTextExtractionResult.NoLocalFile;
                        item.EntityChange.OmitFullTextExtraction = true;
                    }
                }
            }
            else
            {
                foreach (var entityInfo in items)
                {
                    table.Rows.Add(fieldDescriptors.Select(fieldDescriptor => fieldDescriptor.GetValueForDb(entityInfo.Entity)).ToArray());
                }
            }

            using (var bulk = new SqlBulkCopy(conn, sqlBulkCopyOptions, null))
            {
                // Timeout in seconds, 1200 here, matching the delete-by-ID timeout.
                bulk.BulkCopyTimeout = 20 * 60;
                bulk.NotifyAfter = int.MaxValue;
                bulk.DestinationTableName = table.TableName;

                // Mapping by column name means the DataTable's column order need not match the
                // destination table's ordinal order.
                foreach (DataColumn column in table.Columns)
                {
                    bulk.ColumnMappings.Add(column.ColumnName, column.ColumnName);
                }

                await bulk.WriteToServerAsync(table, cancellationToken);
            }
        }

        /// <summary>
        /// Inserts row by row with one prepared INSERT whose typed parameters are created once and
        /// rebound for each item.
        /// </summary>
        private async Task InsertDirectAsync<T>(IEnumerable<EntityChangePair<T>> items, CancellationToken cancellationToken) where T : class
        {
            TableDescriptor tableDescriptor = TableDescriptor.GetTableDescriptor(typeof(T));

            var fieldDescriptors = tableDescriptor.GetInsertTableFieldDescriptors<T>(ProjectSaver.Project.PersistenceManager.DatabaseType).ToList();

            using (var command = (SqlCommand)ProjectSaver.Connection.CreateCommand())
            {
                if (typeof(T).GetInterfaces().Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(ISaveToDbComparable<>)))
                {
                    items = items.OrderBy(item => (ISaveToDbComparable<T>)item.Entity, SaveToDbComparer<T>.Added);
                }

                StringBuilder sbInsertFields = new StringBuilder();
                StringBuilder sbInsertValues = new StringBuilder();

                sbInsertFields.AppendFormat(ProjectSaver.Project.PersistenceManager.ReplaceSchema($"insert into [Schema].[{tableDescriptor.TableName}] ( "));

                sbInsertFields.Append(string.Join(", ", fieldDescriptors.Select(fieldDescriptor => $"[{fieldDescriptor.FieldName}]")));

                // Values are numbered @P0 to @Pn-1 in the same order as the field list; two fields
                // give "( [A], [B]) values (@P0, @P1);".
                sbInsertValues.Append(string.Join(", ", Enumerable.Range(0, fieldDescriptors.Count).Select(i => $"@P{i}")));

                command.CommandText = string.Format($"{sbInsertFields}) values ({sbInsertValues});");
                command.Parameters.Clear();

                List<SqlParameter> parameters = new List<SqlParameter>();

                for (int i = 0; i < fieldDescriptors.Count; i++)
                {
                    // Each parameter carries the descriptor's SqlDbType and length, so values are
                    // sent with a fixed type instead of one inferred per value.
                    var parameter = new SqlParameter("@P" + i, fieldDescriptors[i].SqlDbType, fieldDescriptors[i].SqlDbLength);
                    command.Parameters.Add(parameter);
                    parameters.Add(parameter);
                }

                bool retry = false;

                foreach (var item in items)
                {
                    // The body runs once per item while retry stays false, rebinding every
                    // parameter value before executing.
                    do
                    {
                        for (int i = 0; i < fieldDescriptors.Count; i++)
                        {
                            parameters[i].Value = fieldDescriptors[i].GetValueForDb(item.Entity);
                        }

                        await command.ExecuteNonQueryAsync(cancellationToken);
                    } while (retry);
                }
            }
        }

        /// <summary>
        /// Issues one UPDATE per entity with a non-empty OriginalValuesMap, setting only the
        /// changed fields and matching the row on its ID fields. A null map makes Any throw.
        /// </summary>
        protected override async Task UpdateAsync<T>(IEnumerable<EntityChangePair<T>> items, CancellationToken cancellationToken)
        {
            TableDescriptor tableDescriptor = TableDescriptor.GetTableDescriptor(typeof(T));

            var parameters = new List<IDbDataParameter>();

            using (var command = ProjectSaver.Connection.CreateCommand())
            {
                if (typeof(T).GetInterfaces().Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(ISaveToDbComparable<>)))
                {
                    // Comparable entities are sorted with the Modified comparer rather than the
                    // Added comparer used for inserts.
                    items = items.OrderBy(item => (ISaveToDbComparable<T>)item.Entity, SaveToDbComparer<T>.Modified);
                }

                foreach (var entityInfo in items)
                {
                    if (entityInfo.EntityChange.OriginalValuesMap.Any())
                    {
                        StringBuilder sbClear = new StringBuilder();

                        sbClear.Append(ProjectSaver.Project.PersistenceManager.ReplaceSchema($"UPDATE [Schema].[{tableDescriptor.TableName}] SET "));

                        var idFieldDescriptors = tableDescriptor.GetIDFieldDescriptors<T>().ToList();

                        // Only fields named by the change's keys are updated, resolved for the
                        // current database type.
                        var fieldDescriptors = tableDescriptor.GetUpdateTableFieldDescriptors<T>(entityInfo.EntityChange.OriginalValuesMap.Keys,
                                    ProjectSaver.Project.PersistenceManager.DatabaseType);

                        if (!fieldDescriptors.Any())
                        {
                            // Keys that resolve to no descriptor would produce an empty SET
                            // clause, so the item is traced with its keys and skipped.
                            Telemetry.TrackTrace(new GarretraTraceTelemetry
                            {
                                Message = "NO FIELDDESCRIPTORS IN UPDATE",
                                Properties =
                                {
                                    ["OriginalValuesMap"] = string.Join(";", entityInfo.EntityChange.OriginalValuesMap.Select(i => i.Key))
                                }
                            });

                            continue;
                        }

                        sbClear.Append(string.Join(", ", Enumerable.Range(0, fieldDescriptors.Count).Select(i => $"[{fieldDescriptors[i].FieldName}] = @P{i}")));

                        sbClear.Append(" WHERE ");
                        // ID parameters are numbered after the SET parameters: two changed fields
                        // and one ID give "SET [A] = @P0, [B] = @P1 WHERE [ID] = @P2".
                        sbClear.Append(string.Join(" AND ", Enumerable.Range(0, idFieldDescriptors.Count).Select(i => $"[{idFieldDescriptors[i].FieldName}] = @P{fieldDescriptors.Count + i}")));

                        // When the SQL text matches the previous item's, the existing parameters
                        // are kept and only their values are replaced, so items with the same
                        // changed fields share one command setup.
                        if (!sbClear.ToString().Equals(command.CommandText, StringComparison.Ordinal))
                        {
                            // Prepare new command
                            command.CommandText = sbClear.ToString();
                            // The timeout comes from the SqlCommandTimeout app setting;
                            // Int32.Parse throws if the setting is missing or not an integer.
                            command.CommandTimeout = Int32.Parse(ConfigurationManager.AppSettings["SqlCommandTimeout"]);
                            // Both lists are cleared together so the parameters list always holds
                            // the command's parameters in @P order, which the value loops below
                            // index by position.
                            parameters.Clear();
                            command.Parameters.Clear();

                            for (int i = 0; i < fieldDescriptors.Count; i++)
                            {
                                var parameter = new SqlParameter("@P" + i, fieldDescriptors[i].SqlDbType, fieldDescriptors[i].SqlDbLength);
                                parameters.Add(parameter);
                            }

                            for (int i = 0; i < idFieldDescriptors.Count; i++)
                            {
                                var parameter = new SqlParameter("@P" + (fieldDescriptors.Count + i), idFieldDescriptors[i].SqlDbType, idFieldDescriptors[i].SqlDbLength);
                                parameters.Add(parameter);
                            }

                            command.Parameters.AddRange(parameters.ToArray());
                        }

                        for (int i = 0; i < fieldDescriptors.Count; i++)
                        {
                            parameters[i].Value = fieldDescriptors[i].GetValueForDb(entityInfo.Entity);
                        }

                        for (int i = 0; i < idFieldDescriptors.Count; i++)
                        {
                            // ID values sit at offset fieldDescriptors.Count, matching the
                            // numbering used in the WHERE clause.
                            parameters[fieldDescriptors.Count + i].Value = idFieldDescriptors[i].GetValueForDb(entityInfo.Entity);
                        }

                        await command.ExecuteNonQueryAsync(cancellationToken);
                    }
                }
            }
        }
    }
}
