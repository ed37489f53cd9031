/*
 * Writes deleted, inserted and updated entities of type T to a SQLite database through the saver's
 * connection, taking table and column names from the table descriptor of T. Each method reuses one
 * command for all its items and binds new values per item. Parameters are numbered @P0, @P1 and so
 * on, in the order of the field descriptors used to build the SQL. Deleting entities that have an
 * ID also moves their uncommitted recycle-bin items into storage on the same connection. Updates
 * rebuild the command only when an item's changed columns differ from the previous item's.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.Persistence
{
    internal class SQLiteDbProjectSaver : DbProjectSaver
    {
        public SQLiteDbProjectSaver(IDbProjectSaver projectSaver)
            : base(projectSaver) { }

        /// <summary>
        /// Chooses one of four delete forms: by ID for entity types, a whole-table clear, a match
        /// on the columns named in the original values map, or a match on the first insert column.
        /// </summary>
        protected override async Task DeleteAsync<T>(IEnumerable<EntityChangePair<T>> items, CancellationToken cancellationToken)
        {
            // Recycle-bin items are gathered across the whole ID group and committed in one call
            // after all rows are deleted.
            var recycleBinStorage = new DbRecycleBinStorage(null);
            var recycleBinItems = new List<RecycleBinItem>();

            using (var command = ProjectSaver.Connection.CreateCommand())
            {
                var tableDescriptor = Metadata.TableDescriptor.GetTableDescriptor(typeof(T));

                // The grouping key depends only on T, not on the item, so every item lands in a
                // single group and the delete form is picked by type.
                foreach (var g in items.Select(item => new { item, deleteById = typeof(ICitaviEntity).IsAssignableFrom(typeof(T)) })
                                              .GroupBy(a => a.deleteById,
                                                       a => a.item))
                {
                    if (g.Key)
                    {
                        // The ID parameter is created once here, and only its value changes per
                        // entity in the loop below.
                        command.CommandText = StringUtility.FormatString(ProjectSaver.Project.PersistenceManager.ReplaceSchema("DELETE FROM [Schema].[{0}] WHERE ID = @ID"), tableDescriptor.TableName);
                        command.Parameters.Clear();

                        var idParameter = DatabaseTool.AddParameterWithValue(command, "@ID");

                        foreach (var entity in g.Select(item => (ICitaviEntity)(object)item.Entity))
                        {
                            idParameter.Value = entity.Id;

                            await command.ExecuteNonQueryAsync(cancellationToken);

                            // A recycle-bin item is looked up only after its row has been deleted,
                            // and only a non-null result is collected.
                            var recycleBinItem = ProjectSaver.Project.RecycleBinManager.GetUncommitedItemById(entity.Id);

                            if (recycleBinItem != null)
                                recycleBinItems.Add(recycleBinItem);
                        }

                        // Removing the items from the manager after the commit keeps it from
                        // holding items that are already stored; when nothing was collected, both
                        // calls are skipped.
                        if (recycleBinItems.Any())
                        {
                            await recycleBinStorage.CommitAsync(recycleBinItems, ProjectSaver.Connection, cancellationToken);
                            ProjectSaver.Project.RecycleBinManager.RemoveRange(recycleBinItems);
                        }
                    }
                    else
                    {
                        // An original values map whose single key is "*" marks a request to clear
                        // the whole table.
                        foreach (var all in g.GroupBy(item => item.EntityChange.OriginalValuesMap != null && item.EntityChange.OriginalValuesMap.Count == 1 && item.EntityChange.OriginalValuesMap.ContainsKey("*")))
                        {
                            if (all.Key)
                            {
                                // One statement clears the table however many items share this
                                // group, and it runs synchronously.
                                command.CommandText = ProjectSaver.Project.PersistenceManager.ReplaceSchema($"DELETE FROM [Schema].[{tableDescriptor.TableName}]");
                                command.ExecuteNonQuery();
                            }
                            else
                            {
                                // Items whose map has keys are matched on those columns; items
                                // with an empty or null map fall to the single-column delete
                                // below.
                                foreach (var multiple in all.Select(item => new { item, hasOriginalValuesMapFieldDescriptors = item.EntityChange.OriginalValuesMap != null && item.EntityChange.OriginalValuesMap.Any() })
                                                            .GroupBy(a => a.hasOriginalValuesMapFieldDescriptors,
                                                                     a => a.item))
                                {
                                    if (multiple.Key)
                                    {
                                        foreach (var originalValuesMap in multiple)
                                        {
                                            var fieldDescriptors = originalValuesMap.EntityChange.OriginalValuesMap.Keys.Select(k => tableDescriptor.GetFieldDescriptor<T>(k)).ToList();
                                            // A column whose value is DBNull gets IS NULL, because
                                            // "= NULL" never matches in SQL. For keys A and B with
                                            // B null, this gives "... WHERE [A] = @P0 AND [B] IS
                                            // NULL".
                                            command.CommandText = ProjectSaver.Project.PersistenceManager.ReplaceSchema($"DELETE FROM [Schema].[{tableDescriptor.TableName}] WHERE ") + string.Join(" AND ", Enumerable.Range(0, fieldDescriptors.Count).Select(i => new { i, value = fieldDescriptors[i].GetValueForDb(originalValuesMap.Entity) }).Select(a => a.value != DBNull.Value ? $"[{fieldDescriptors[a.i].FieldName}] = @P{a.i}" : $"[{fieldDescriptors[a.i].FieldName}] IS NULL"));
                                            command.Parameters.Clear();

                                            // A parameter is added for every field, including
                                            // those rendered as IS NULL, so each index i still
                                            // lines up with its @Pi name in the text.
                                            for (int i = 0; i < fieldDescriptors.Count; i++)
                                            {
                                                var parameter = new SQLiteParameter($"@P{i}")
                                                {
                                                    Value = fieldDescriptors[i].GetValueForDb(originalValuesMap.Entity)
                                                };

                                                command.Parameters.Add(parameter);
                                            }

                                            await command.ExecuteNonQueryAsync(cancellationToken);
                                        }
                                    }
                                    else
                                    {
                                        // The first insertable field serves as the key column. The
                                        // text and the @P0 parameter are built once, and only the
                                        // value changes per item.
                                        var fieldDescriptor = tableDescriptor.GetInsertTableFieldDescriptors<T>(ProjectSaver.Project.PersistenceManager.DatabaseType).First();
                                        command.CommandText = ProjectSaver.Project.PersistenceManager.ReplaceSchema($"DELETE FROM [Schema].[{tableDescriptor.TableName}] WHERE [{fieldDescriptor.FieldName}] = @P0");
                                        command.Parameters.Clear();

                                        var parameter = new SQLiteParameter($"@P0");
                                        command.Parameters.Add(parameter);

                                        foreach (var originalValuesMap in multiple)
                                        {
                                            parameter.Value = fieldDescriptor.GetValueForDb(originalValuesMap.Entity);
                                            command.ExecuteNonQuery();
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
        /// Builds one parameterised INSERT for all insertable columns of T, then executes it once
        /// per item with that item's values.
        /// </summary>
        protected async override Task InsertAsync<T>(IEnumerable<EntityChangePair<T>> items, CancellationToken cancellationToken)
        {
            var tableDescriptor = Metadata.TableDescriptor.GetTableDescriptor(typeof(T));
            var fieldDescriptors = tableDescriptor.GetInsertTableFieldDescriptors<T>(ProjectSaver.Project.PersistenceManager.DatabaseType).ToList();

            using (var command = (SQLiteCommand)ProjectSaver.Connection.CreateCommand())
            {
                var fields = new StringBuilder();
                var parameters = new StringBuilder();
                var insertableFieldCount = fieldDescriptors.Count;

                fields.AppendFormat(ProjectSaver.Project.PersistenceManager.ReplaceSchema("INSERT INTO [Schema].[{0}] ( "), tableDescriptor.TableName);
                fields.Append(string.Join(", ", fieldDescriptors.Select(fieldDescriptor => StringUtility.FormatString("[{0}]", fieldDescriptor.FieldName))));
                parameters.Append(string.Join(", ", Enumerable.Range(0, insertableFieldCount).Select(i => "@P" + i)));

                // For columns A and B this yields "INSERT INTO [Schema].[T] ( [A], [B]) VALUES
                // (@P0, @P1);", after ReplaceSchema has handled the schema placeholder.
                command.CommandText = string.Format("{0}) VALUES ({1});", fields.ToString(), parameters.ToString());
                command.Parameters.Clear();

                var commandParameters = new List<IDbDataParameter>();

                // The returned parameters are kept in a list in column order, so the loop below
                // can set values by index without looking them up by name.
                for (int i = 0; i < insertableFieldCount; i++)
                    commandParameters.Add(DatabaseTool.AddParameterWithValue(command, $"@P{i}"));

                foreach (var item in items)
                {
                    for (int i = 0; i < insertableFieldCount; i++)
                        commandParameters[i].Value = fieldDescriptors[i].GetValueForDb(item.Entity);

                    await command.ExecuteNonQueryAsync(cancellationToken);
                }
            }
        }

        /// <summary>
        /// Updates only the columns named in each item's original values map, keyed by the ID
        /// fields of T. The shared parameter list lives across iterations, so consecutive items
        /// with the same changed columns reuse the command unchanged.
        /// </summary>
        protected async override Task UpdateAsync<T>(IEnumerable<EntityChangePair<T>> items, CancellationToken cancellationToken)
        {
            var tableDescriptor = Metadata.TableDescriptor.GetTableDescriptor(typeof(T));
            var parameters = new List<IDbDataParameter>();

            using (var command = (SQLiteCommand)ProjectSaver.Connection.CreateCommand())
            {
                foreach (var item in items)
                {
                    // An item with no recorded original values has nothing to update and is
                    // skipped.
                    if (!item.EntityChange.OriginalValuesMap.Any())
                        continue;

                    var idFieldDescriptors = tableDescriptor.GetIDFieldDescriptors<T>().ToList();
                    var fieldDescriptors = tableDescriptor.GetUpdateTableFieldDescriptors<T>(item.EntityChange.OriginalValuesMap.Keys, ProjectSaver.Project.PersistenceManager.DatabaseType);

                    // An item is skipped when none of its changed keys maps to an updatable field;
                    // the trace records which keys those were.
                    if (!TryHandleEmptyFieldDescriptors(fieldDescriptors, item))
                        continue;

                    var newCommandText = BuildUpdateCommandText(tableDescriptor, fieldDescriptors, idFieldDescriptors);

                    // The parameters are rebuilt only when the SQL text differs. A fresh command's
                    // text never equals the built text, so the first item always builds them.
                    if (HasCommandChanged(command, newCommandText))
                        RebuildCommandParameters(command, newCommandText, parameters, fieldDescriptors, idFieldDescriptors);

                    SetParameterValues(parameters, fieldDescriptors, idFieldDescriptors, item.Entity);

                    await command.ExecuteNonQueryAsync(cancellationToken);
                }
            }
        }

        /// <summary>
        /// Returns true when there is at least one field to update. Otherwise it sends a trace
        /// listing the original value keys joined by ";" and returns false, so the caller skips the
        /// item.
        /// </summary>
        private static bool TryHandleEmptyFieldDescriptors<T>(IList<Metadata.ITableFieldDescriptor<T>> fieldDescriptors, EntityChangePair<T> item) where T : class
        {
            if (fieldDescriptors.Any())
                return true;

            Telemetry.TrackTrace(new GarretraTraceTelemetry
            {
                Message = "No field descriptors in update operation",
                Properties =
                {
                    { "OriginalValuesMap", string.Join(";", item.EntityChange.OriginalValuesMap.Select(i => i.Key)) }
                }
            });

            return false;
        }

        private string BuildUpdateCommandText<T>(Metadata.TableDescriptor tableDescriptor, IList<Metadata.ITableFieldDescriptor<T>> fieldDescriptors, IList<Metadata.ITableFieldDescriptor<T>> idFieldDescriptors) where T : class
        {
            var commandTextBuilder = new StringBuilder();

            commandTextBuilder.AppendFormat(ProjectSaver.Project.PersistenceManager.ReplaceSchema("UPDATE [Schema].[{0}] SET "), tableDescriptor.TableName);
            commandTextBuilder.Append(string.Join(", ", Enumerable.Range(0, fieldDescriptors.Count).Select(i => StringUtility.FormatString("[{0}] = @P{1}", fieldDescriptors[i].FieldName, i))));
            commandTextBuilder.Append(" WHERE ");
            commandTextBuilder.Append(string.Join(" AND ", Enumerable.Range(0, idFieldDescriptors.Count).Select(i => StringUtility.FormatString("[{0}] = @P{1}", idFieldDescriptors[i].FieldName, fieldDescriptors.Count + i))));

            return commandTextBuilder.ToString();
        }

        /// <summary>
        /// The comparison is ordinal, so any difference in column names or their order counts as a
        /// change.
        /// </summary>
        private static bool HasCommandChanged(SQLiteCommand command, string newCommandText)
        {
            return !newCommandText.Equals(command.CommandText, StringComparison.Ordinal);
        }

        /// <summary>
        /// Replaces the command text and rebuilds both the command's parameters and the shared
        /// list. The list order, SET fields first and then ID fields, must match the numbering in
        /// the text, because SetParameterValues fills it by index.
        /// </summary>
        private static void RebuildCommandParameters<T>(SQLiteCommand command, string newCommandText, List<IDbDataParameter> parameters, IList<Metadata.ITableFieldDescriptor<T>> fieldDescriptors, IList<Metadata.ITableFieldDescriptor<T>> idFieldDescriptors) where T : class
        {
            command.CommandText = newCommandText;
            parameters.Clear();
            command.Parameters.Clear();

            for (int i = 0; i < fieldDescriptors.Count; i++)
                parameters.Add(DatabaseTool.AddParameterWithValue(command, $"@P{i}"));

            for (int i = 0; i < idFieldDescriptors.Count; i++)
                parameters.Add(DatabaseTool.AddParameterWithValue(command, $"@P{fieldDescriptors.Count + i}"));
        }

        /// <summary>
        /// Fills indexes 0 to n-1 from the SET fields and n onward from the ID fields, where n is
        /// the number of SET fields. This mirrors the order used when the parameters were built.
        /// </summary>
        private static void SetParameterValues<T>(List<IDbDataParameter> parameters, IList<Metadata.ITableFieldDescriptor<T>> fieldDescriptors, IList<Metadata.ITableFieldDescriptor<T>> idFieldDescriptors, T entity) where T : class
        {
            for (int i = 0; i < fieldDescriptors.Count; i++)
                parameters[i].Value = fieldDescriptors[i].GetValueForDb(entity);

            for (int i = 0; i < idFieldDescriptors.Count; i++)
                parameters[fieldDescriptors.Count + i].Value = idFieldDescriptors[i].GetValueForDb(entity);
        }
    }
}
