/*
 * Brings a loaded project up to date with changes that other users have committed to the shared
 * database. ExecuteAsync reads the database changeset number and fetches every Changeset row newer
 * than the project's own number. It merges those rows per entity ID into one relevant operation,
 * then groups them by entity name, operation and updated properties. Deletes are applied at once.
 * Inserts and updates are turned into batched SELECT statements whose ID parameters build up in
 * the shared _commandText, _parameters and _parametrizedGroupedChanges fields. FlushAsync runs
 * each batch and reads its result sets back in the order they were appended, and ExecuteAsync then
 * fixes cross-entity links and sort orders and advances the project's changeset.
 */
using Breeze.ContextProvider;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.Persistence
{
    /// <summary>
    /// Database-backed multi-user synchronizer. The three batch fields below hold one pending
    /// command, and FlushAsync clears them together. Anything that appends SQL must also register
    /// the matching group, or the result sets and the groups will no longer line up.
    /// </summary>
    internal class DesktopDbMultiUserManager : DesktopMultiUserManager
    {
        #region Fields

        private int _parameterCounter;
        /// <summary>
        /// Parameters for the pending batch. FlushAsync adds them to its command and clears the
        /// list in its finally block. BuildSqlFor* compare its Count against the provider limit to
        /// decide when to flush early.
        /// </summary>
        private List<DbParameter> _parameters = new List<DbParameter>();
        /// <summary>
        /// Pending SQL. Each appended statement ends with ';' and a newline, and each one yields
        /// exactly one result set when FlushAsync executes the text.
        /// </summary>
        private StringBuilder _commandText = new StringBuilder();
        /// <summary>
        /// Groups whose SELECTs are in _commandText, kept in append order. FlushAsync walks this
        /// list to pair each group with its result sets, and an empty list makes FlushAsync return
        /// without touching the database.
        /// </summary>
        private List<IGrouping<ChangesetRowGroup, ChangesetRow>> _parametrizedGroupedChanges = new List<IGrouping<ChangesetRowGroup, ChangesetRow>>();

        #endregion

        #region Constructors

        /// <summary>
        /// Takes the connection that every query in this class runs on: the changeset lookup,
        /// FetchChangesAsync, FlushAsync and UpdateCategoryHierarchyAsync.
        /// </summary>
        internal DesktopDbMultiUserManager(Project project, DbConnection existingConnection) : base(project)
        {
            ExistingConnection = existingConnection;
            ProjectLoader = new(project);
        }

        /// <summary>
        /// Leaves ExistingConnection unset, so a caller must assign it before ExecuteAsync, because
        /// every query here calls CreateCommand on it.
        /// </summary>
        internal DesktopDbMultiUserManager(Project project) : base(project)
        {
            ProjectLoader = new(project);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Connection used for all commands. It is never opened or disposed here.
        /// </summary>
        internal DbConnection ExistingConnection { get; set; }

        /// <summary>
        /// Result of FetchChangesAsync, ordered by operation (descending) and then by entity type.
        /// It stays null until FetchChangesAsync has run.
        /// </summary>
        public IEnumerable<IGrouping<ChangesetRowGroup, ChangesetRow>> GroupedChanges { get; private set; }

        /// <summary>
        /// Loader that turns result-set rows into entities and link tuples. FlushAsync and
        /// UpdateCategoryHierarchyAsync point its DataReader at their current reader before calling
        /// its Load methods.
        /// </summary>
        private ProjectLoader ProjectLoader { get; set; }

        #endregion

        #region Methods
        /// <summary>
        /// Appends, for one Insert group, a full-column SELECT of the main table plus one SELECT
        /// per dependent table, all filtered by the same ID parameters. The matching entity branch
        /// in FlushAsync reads the main result set first and then calls NextResultAsync once per
        /// dependent table, in GetDependentTables order. The two sides must keep that order in
        /// step. Within a chunk, the parameters are shared by all of its statements.
        /// </summary>
        private async Task BuildSqlForInsertAsync(IGrouping<ChangesetRowGroup, ChangesetRow> entityOperationGroup, CancellationToken cancellationToken)
        {
            var tableDescriptor = TableDescriptor.GetTableDescriptor(entityOperationGroup.Key.EntityName);

            // Guards against a caller passing a Delete or Update group. The check runs after the
            // descriptor lookup, so an unknown entity name fails before it.
            if (entityOperationGroup.Key.Operation is not DbOperation.Insert)
            {
                throw new ArgumentException("DesktopMultiUserManager > InsertOrUpdate was called for invalid operation {0}", entityOperationGroup.Key.Operation.ToString());
            }

            // Flushes what is pending when the whole group would not fit alongside it. The Any()
            // test skips a pointless flush on an empty batch. The per-chunk check below still
            // handles groups that are larger than the limit.
            if (_parameters.Any() && _parameters.Count + entityOperationGroup.Count() > DbCommandHelper.GetMaxParameters(DatabaseType.SQLite))
            {
                await FlushAsync(cancellationToken);
            }

            // Splits the rows into chunks of at most the parameter limit by integer-dividing the
            // row index. For a limit of 1000 and 2500 rows, indexes 0–999, 1000–1999 and 2000–2499
            // give chunks of 1000, 1000 and 500.
            IEnumerable<IGrouping<int, ChangesetRow>> chunks = entityOperationGroup
                .Select((item, index) => new { Item = item, Index = index })
                .GroupBy(item => item.Index / DbCommandHelper.GetMaxParameters(Project.PersistenceManager.DatabaseType), item => item.Item); // Extract the items from the anonymous type 

            foreach (var chunk in chunks)
            {
                // Per-chunk guard: if this chunk's IDs would push the batch past the limit, the
                // pending SQL is executed first and the buffers start empty.
                if (_parameters.Count + chunk.Count() > DbCommandHelper.GetMaxParameters(Project.PersistenceManager.DatabaseType))
                {
                    await FlushAsync(cancellationToken);
                }

                // CreateParameter runs as a side effect while string.Join enumerates the query, so
                // each row's ID is added to _parameters exactly once. For three rows after a
                // previous batch, this may yield "@ID7, @ID8, @ID9".
                string parameterNames = string.Join(", ", chunk
                                                                    .Select(row => new
                                                                    {
                                                                        row,
                                                                        Id = row.Id
                                                                    })
                                                                    .Select(a => new
                                                                    {
                                                                        a,
                                                                        parameter = CreateParameter(a.Id)
                                                                    })
                                                                    .Select(a => a.parameter.ParameterName));

                // Builds the SELECT head for the main table from the provider-specific insert
                // column list. The WHERE clause is appended below.
                var insertTemplate = DbCommandHelper.GetSelectStatementFromFieldDescriptors(Project.PersistenceManager.Schema, tableDescriptor, tableDescriptor.GetInsertTableFieldDescriptors(Project.PersistenceManager.DatabaseType));

                // Filters the main table on its first ID field against the chunk's parameter
                // names, giving one result set for this chunk's new entities.
                _commandText.AppendFormat("{0} WHERE [{1}] IN ({2});", insertTemplate, tableDescriptor.GetIDFieldDescriptors().First(), parameterNames);
                _commandText.AppendLine();

                //Get dependent tables

                IList<TableDescriptor> dependentTables = tableDescriptor
                                                        .GetDependentTables()
                                                        .Select(table => table)
                                                        .ToList();

                // One statement per dependent table, in the order GetDependentTables returns them.
                // The insert branches in FlushAsync advance the reader once per table in that same
                // order.
                foreach (TableDescriptor dependentTable in dependentTables)
                {
                    IEnumerable<ITableFieldDescriptor> insertIMNTemplateFieldDescriptors = dependentTable.GetInsertTableFieldDescriptors(Project.PersistenceManager.DatabaseType);
                    string insertIMNTemplate = DbCommandHelper.GetSelectStatementFromFieldDescriptors(Project.PersistenceManager.Schema, dependentTable, insertIMNTemplateFieldDescriptors);
                    
                    // Dependent tables are filtered on their own foreign-key column that points
                    // back to the main table, while reusing the same parameter names as the main
                    // statement.
                    _commandText.AppendFormat("{0} WHERE [{1}] IN ({2});", insertIMNTemplate, dependentTable.GetIDFieldDescriptors(tableDescriptor).First().FieldName, parameterNames);
                    _commandText.AppendLine();
                }

                // Registers the group so that FlushAsync reads the result sets just appended for
                // it.
                _parametrizedGroupedChanges.Add(entityOperationGroup);
            }
        }

        /// <summary>
        /// Appends, for one Update group, a SELECT of only the changed scalar columns (plus the ID)
        /// and one SELECT per dependent table behind a changed collection property. If neither
        /// applies, no SQL is written and nothing is registered. The chunk's parameters have still
        /// been created at that point.
        /// </summary>
        private async Task BuildSqlForUpdateAsync(IGrouping<ChangesetRowGroup, ChangesetRow> entityOperationGroup, CancellationToken cancellationToken)
        {

            // Only Update groups are valid here. This check runs before the descriptor lookup,
            // unlike in the insert builder.
            if (entityOperationGroup.Key.Operation is not DbOperation.Update)
            {
                throw new ArgumentException("DesktopMultiUserManager > Update was called for invalid operation {0}", entityOperationGroup.Key.Operation.ToString());
            }

            var tableDescriptor = TableDescriptor.GetTableDescriptor(entityOperationGroup.Key.EntityName);

            // Same early-flush rule as the insert builder: flush only if something is pending and
            // the whole group would not fit with it.
            if (_parameters.Any() && _parameters.Count + entityOperationGroup.Count() > DbCommandHelper.GetMaxParameters(Project.PersistenceManager.DatabaseType))
            {
                await FlushAsync(cancellationToken);
            }

            // Same chunking by row index divided by the parameter limit as the insert builder.
            IEnumerable<IGrouping<int, ChangesetRow>> chunks = entityOperationGroup
                .Select((item, index) => new { Item = item, Index = index })
                .GroupBy(item => item.Index / DbCommandHelper.GetMaxParameters(Project.PersistenceManager.DatabaseType), item => item.Item); // Extract the items from the anonymous type 

            foreach (var chunk in chunks)
            {
                // Flushes when this chunk's IDs would exceed the limit together with what is
                // already pending.
                if (_parameters.Count + chunk.Count() > DbCommandHelper.GetMaxParameters(Project.PersistenceManager.DatabaseType))
                {
                    await FlushAsync(cancellationToken);
                }

                // Records whether any statement was appended for this chunk. Only then is the
                // chunk registered for reading.
                var hasUpdates = false;
                // CreateParameter is called as each row is enumerated by string.Join, registering
                // one parameter per ID.
                string parameterNames = string.Join(", ", chunk
                                                                    .Select(row => new { row, parameter = CreateParameter(row.Id) })
                                                                    .Select(a => a.parameter.ParameterName));

                #region Build update statement for table of entity

                // Keeps only the updated properties that map to plain columns of the entity's own
                // table.
                List<ITableFieldDescriptor> updateTableFieldDescriptors = CitaviPropertyDescriptor.GetScalarTableFieldDescriptors(entityOperationGroup.Key.UpdatedProperties);

                if (updateTableFieldDescriptors.Any())
                {
                    // Puts the ID column first so that every returned row carries its entity ID.
                    // FetchUpdatedPropertyValuesMapAsync relies on that ID to tell which entities
                    // still came back.
                    updateTableFieldDescriptors.Insert(0, tableDescriptor.GetIDFieldDescriptors().First());
                    string updateTemplate = DbCommandHelper.GetSelectStatementFromFieldDescriptors(Project.PersistenceManager.Schema, tableDescriptor, updateTableFieldDescriptors);

                    // One result set with the changed columns of the chunk's entities.
                    // FetchUpdatedPropertyValuesMapAsync reads it first.
                    _commandText.AppendFormat("{0} WHERE [{1}] IN ({2});", updateTemplate, tableDescriptor.GetIDFieldDescriptors().First().FieldName, parameterNames);
                    _commandText.AppendLine();
                    hasUpdates = true;
                }

                #endregion

                #region Build update statement for dependent tables

                // Maps each updated property to its dependent table and drops properties without
                // one. The order follows UpdatedProperties, which is the same order
                // FetchUpdatedPropertyValuesMapAsync walks when it advances through these result
                // sets.
                IList<TableDescriptor> updatedDependentTables = entityOperationGroup.Key.UpdatedProperties
                                                                                .Select(propertyDescriptor => new { propertyDescriptor, dependentTable = TableDescriptor.GetDependentTable(propertyDescriptor) })
                                                                                .Where(propertyTableDescriptorMap => propertyTableDescriptorMap.dependentTable != null)
                                                                                .Select(propertyTableDescriptorMap => propertyTableDescriptorMap.dependentTable)
                                                                                .ToList();

                foreach (TableDescriptor dependentTable in updatedDependentTables)
                {
                    // Columns selected for a changed dependent table, chosen relative to the main
                    // table.
                    IEnumerable<ITableFieldDescriptor> changedIMNTableFieldDescriptors = dependentTable.GetUpdateTableFieldDescriptors(tableDescriptor, Project.PersistenceManager.DatabaseType);
                    string changedIMNTemplate = DbCommandHelper.GetSelectStatementFromFieldDescriptors(Project.PersistenceManager.Schema, dependentTable, changedIMNTableFieldDescriptors);

                    // The reference-to-reference table is filtered by its child-reference column.
                    // Every other dependent table is filtered by its foreign key to the main
                    // table.
                    Enum fieldName = dependentTable == TableDescriptor.ReferenceReference ? ReferenceReferenceTableFieldDescriptor.ChildReferenceID.FieldName : dependentTable.GetIDFieldDescriptors(tableDescriptor).First().FieldName;

                    _commandText.AppendFormat("{0} WHERE [{1}] IN ({2});", changedIMNTemplate, fieldName, parameterNames);
                    _commandText.AppendLine();

                    hasUpdates = true;
                }

                #endregion

                if (hasUpdates)
                {
                    // Registers only this chunk's rows, wrapped in an IGrouping that keeps the
                    // original key, so that FlushAsync reads the values for just these IDs.
                    _parametrizedGroupedChanges.Add(chunk.GroupBy(row => entityOperationGroup.Key).First());
                }

            }
        }
        private DbParameter CreateParameter(object value)
        {
            _parameterCounter++;
            string parameterName = "@ID" + _parameterCounter;

            DbParameter parameter = Project.PersistenceManager.DatabaseType switch
            {
                DatabaseType.SQLite => new SQLiteParameter(parameterName, value),
                DatabaseType.MsSql => new Microsoft.Data.SqlClient.SqlParameter(parameterName, value),
                DatabaseType.Azure => new Microsoft.Data.SqlClient.SqlParameter(parameterName, value),
                _ => throw new NotImplementedException(),
            };

            _parameters.Add(parameter);

            return parameter;
        }

        /// <summary>
        /// Runs one synchronization pass. The steps must stay in this order: read the database
        /// changeset, check the gap, fetch and group the changes, rebuild the category hierarchy if
        /// needed, apply or batch each group, then flush, post-process and advance the local
        /// changeset. IsMultiUserSync is set for the whole pass and reset even if it throws.
        /// </summary>
        public override async Task ExecuteAsync(CancellationToken cancellationToken)
        {
            try
            {
                // Flags the persistence manager as syncing. The finally block always clears it
                // again.
                Project.PersistenceManager.IsMultiUserSync = true;
                // Reads the current changeset number from the database over the existing
                // connection.
                DbChangeset = await ChangesetManager.GetDatabaseChangesetAsync(Project.PersistenceManager.DatabaseType, ExistingConnection, Project.PersistenceManager.Schema, cancellationToken);

                // Refuses an incremental sync when the database is more than 500 changesets ahead.
                // With a local changeset of 1000, a database value of 1501 throws, while 1500
                // proceeds.
                if (DbChangeset > Project.PersistenceManager.Changeset + 500L)
                {
                    throw new Azure.ChangesetMismatchException(Strings.ChangesetMismatchException);
                }

                // Fills GroupedChanges with the merged rows newer than the local changeset.
                await FetchChangesAsync(cancellationToken);

                // Nothing to apply. The method returns before the changeset assignment below, so
                // the local number stays as it was.
                if (!GroupedChanges.Any())
                {
                    return;
                }

                Telemetry.TrackTrace("MultiUserManager: Update required!", SeverityLevel.Information, ("Description", $"Changeset in DB: {DbChangeset} - Changeset of local project: {Project.PersistenceManager.Changeset} - Max. Changeset difference: {500L}"));

                // A hierarchy rebuild is needed when any Category group is a delete or an insert,
                // or an update that touches ParentCategory or Index. The entity name is compared
                // case-insensitively.
                bool isCategoryHierarchyUpdateRequired = GroupedChanges
                                                                                .Where(
                                                                                    item => item.Key.EntityName.Equals
                                                                                    (nameof(Category),
                                                                                    StringComparison.OrdinalIgnoreCase
                                                                                    ) &&
                                                                                    (
                                                                                    item.Key.Operation is DbOperation.Delete or DbOperation.Insert
                                                                                    ||
                                                                                    (item.Key.Operation is DbOperation.Update && (item.Key.UpdatedProperties.Contains(CategoryPropertyDescriptor.ParentCategory) || item.Key.UpdatedProperties.Contains(CategoryPropertyDescriptor.Index)))
                                                                                    )
                                                                                ).Any();
                // The persistence-manager flag is only ever raised here, never cleared, so a
                // pending rebuild requested earlier is not lost.
                if (!Project.PersistenceManager.IsCategoryHierarchyUpdateRequired)
                {
                    Project.PersistenceManager.IsCategoryHierarchyUpdateRequired = isCategoryHierarchyUpdateRequired;
                }

                // Rebuilds the whole hierarchy before the groups are processed. Category inserts
                // rely on this, because their FlushAsync branch never loads the category rows.
                if (isCategoryHierarchyUpdateRequired)
                {
                    await UpdateCategoryHierarchyAsync(cancellationToken);
                }

                // Deletes are applied right away. Inserts and updates only append SQL, which may
                // trigger intermediate flushes when the parameter limit is reached.
                foreach (IGrouping<ChangesetRowGroup, ChangesetRow> entityOperationGroup in GroupedChanges)
                {
                    switch (entityOperationGroup.Key.Operation)
                    {
                        case DbOperation.Delete:
                            Delete(entityOperationGroup);
                            break;

                        case DbOperation.Insert:
                            await BuildSqlForInsertAsync(entityOperationGroup, cancellationToken);
                            break;

                        case DbOperation.Update:
                            await BuildSqlForUpdateAsync(entityOperationGroup, cancellationToken);
                            break;
                    }
                }
                // Executes whatever is still pending after the last group.
                await FlushAsync(cancellationToken);

                // These steps run after every flush because they link entities that may have
                // arrived in different groups. Examples are the parent tuples and the
                // knowledge-item maps collected in FlushAsync.
                SetParentReferences();
                UpdateKeywordKnowledgeItemsWithConflictHandling();
                UpdateCategoryKnowledgeItemsWithConflictHandling();
                SortReferenceQuotations();
                SortLibraries();

                // The changeset is advanced only after all groups were applied. An exception
                // earlier leaves the old number, so the next pass fetches the same rows again.
                Project.PersistenceManager.Changeset = DbChangeset;

                // remove entity changes marked as modified which have no original values stored
                Project.PersistenceManager.ChangeMap.RemoveAll(pair => pair.Value.EntityState == EntityState.Modified && pair.Value.OriginalValuesMap.Any() == false);
            }
            finally
            {
                // Cleared on every exit path, including the early return and any exception.
                Project.PersistenceManager.IsMultiUserSync = false;
            }
        }

        /// <summary>
        /// Loads all Changeset rows newer than the local changeset and collapses them into
        /// GroupedChanges. The rows are first grouped per entity ID and then regrouped by entity
        /// name, operation and property list.
        /// </summary>
        private async Task FetchChangesAsync(CancellationToken cancellationToken)
        {
            using DbCommand command = ExistingConnection.CreateCommand();
            // ReplaceSchema substitutes the [Schema] placeholder with the project's schema. The
            // columns are read by ordinal 0–3 in FetchRawRowsAsync, so their order matters.
            command.CommandText = Project.PersistenceManager.ReplaceSchema("SELECT EntityName, ID, ChangeType, UpdatedFields FROM [Schema].Changeset WHERE Number > @Number");

            // Only rows with a Number greater than the local changeset are returned.
            DatabaseTool.AddParameterWithValue(command, "@Number", Project.PersistenceManager.Changeset);

            using DbDataReader dataReader = await command.ExecuteReaderAsync(cancellationToken);
            var allRows = (await FetchRawRowsAsync(dataReader, cancellationToken)).ToList();

            // Rows for one ID are merged into a single row. GetRelevantOperation picks the
            // operation from all of them, and for an Update the updated properties of every row
            // are unioned without duplicates, so "Title" and then "Title|Year" give [Title, Year].
            // Non-updates get null properties. The merged rows are then regrouped by a
            // ChangesetRowGroup key, so rows share a group only when that key type treats their
            // keys as equal. The groups are sorted by operation (descending) and by entity type.
            var changesets = (from row in allRows
                              group row by row.Id into g
                              let operation = ChangeTypeUtility.GetRelevantOperation(g.Select(item => item.Operation))
                              let entityName = g.First().EntityName
                              let id = g.Key
                              let changesetRow = new ChangesetRow
                              {
                                  EntityName = entityName,
                                  Operation = operation,
                                  Id = id,
                                  UpdatedProperties = operation == DbOperation.Update
                                    ? g.SelectMany(item => item.UpdatedProperties, (item, propertyDescriptor) => propertyDescriptor).Distinct().ToList()
                                    : null
                              }
                              group changesetRow by new ChangesetRowGroup()
                              {
                                  EntityName = changesetRow.EntityName,
                                  Operation = changesetRow.Operation,
                                  UpdatedProperties = changesetRow.UpdatedProperties
                              } into g2
                              orderby g2.Key.Operation descending, StringUtility.ParseEnum<CitaviEntityId>(g2.Key.EntityName)
                              select g2).ToList();

            // Stored as a materialized list, so ExecuteAsync can enumerate it several times
            // without running the query again.
            GroupedChanges = changesets;
        }

        /// <summary>
        /// Reads each raw row by column ordinal: 0 is the entity name, 1 is the Guid ID, and 2 is
        /// the change type, converted to int and cast to DbOperation.
        /// </summary>
        private static async Task<List<ChangesetRow>> FetchRawRowsAsync(DbDataReader dataReader, CancellationToken cancellationToken)
        {
            var rows = new List<ChangesetRow>();
            while (await dataReader.ReadAsync(cancellationToken))
            {
                var row = new ChangesetRow
                {
                    EntityName = dataReader.GetString(0),
                    Id = dataReader.GetGuid(1),
                    Operation = (DbOperation)Convert.ToInt32(dataReader[2])
                };

                // Only Update rows with a non-null column 3 get properties. That column holds
                // pipe-separated property names, so "Title|Year" yields two descriptors resolved
                // for the row's entity.
                if (row.Operation == DbOperation.Update && dataReader.IsDBNull(3) == false)
                {
                    row.UpdatedProperties.AddRange(dataReader
                                                    .GetString(3)
                                                    .Split('|')
                                                    .Select(propertyName => CitaviPropertyDescriptor.GetPropertyDescriptorInternal(row.EntityName, propertyName))
                                                    .Distinct()
                    );
                }
                rows.Add(row);
            }
            return rows;
        }

        /// <summary>
        /// Reads the current result set of an Update group and returns one list of property/value
        /// pairs per entity. IDs that were requested but returned no row get an entry holding only
        /// the ID. For each changed collection property, the next result set is read and a pair
        /// with the ordered related IDs is appended to every entry.
        /// </summary>
        private async Task<List<List<PropertyValuePair<T>>>> FetchUpdatedPropertyValuesMapAsync<T>(IEnumerable<ChangesetRow> changesetRows, DbDataReader dataReader, CitaviPropertyDescriptor<T> idPropertyDescriptor, CancellationToken cancellationToken) where T : CitaviEntity
        {
            // All rows in a group share one key, so the first row's UpdatedProperties stands for
            // the whole group. An empty sequence would throw here.
            var updatedProperties = changesetRows.First().UpdatedProperties;
            var updatedEntityIds = changesetRows.Select(changesetRow => changesetRow.Id).ToList();

            // Reads the scalar columns through ProjectLoader, whose DataReader FlushAsync has
            // pointed at the current reader.
            var propertyValuesMap = await ProjectLoader.LoadScalarPropertyValuesMapAsync(updatedProperties, idPropertyDescriptor, cancellationToken);

            var hasHadScalarValuesUpdated = propertyValuesMap.Any();
            // Collects the IDs that came back in the scalar result set by picking the pair whose
            // property is the ID descriptor.
            var updatedScalarPropertyEntityIds = propertyValuesMap
                .SelectMany(propertyValues => propertyValues, (propertyValues, pair) => new { propertyValues, pair })
                .Where(a => a.pair.Property == idPropertyDescriptor)
                .Select(a => (Guid)a.pair.Value)
                .ToList();

            // Example: the group asked for A, B and C, and the result held rows for A and C. Then
            // B receives an entry containing only its ID pair.
            var deletedEntityIds = updatedEntityIds.Except(updatedScalarPropertyEntityIds);

            foreach (var deletedId in deletedEntityIds)
            {
                var deletePropertyValuesMap = new List<PropertyValuePair<T>>();
                deletePropertyValuesMap.Add(new PropertyValuePair<T>(idPropertyDescriptor, deletedId));
                propertyValuesMap.Add(deletePropertyValuesMap);
            }

            // Counts the dependent result sets already read, to decide whether the reader must
            // move on before the next one.
            var countUpdatedDependentTables = 0;
            foreach (CitaviPropertyDescriptor<T> property in updatedProperties
                                                                .Where(property => TableDescriptor.GetDependentTable(property) != null)
                                                                .Select(property => (CitaviPropertyDescriptor<T>)property))
            {
                // The reader advances past the scalar set only when that set produced values, or
                // when a previous dependent set has been read. Otherwise the current set is taken
                // to be the first dependent one.
                if (hasHadScalarValuesUpdated || countUpdatedDependentTables > 0)
                {
                    await dataReader.NextResultAsync(cancellationToken);
                }
                await FetchUpdatedDependentTableAsync(propertyValuesMap, dataReader, idPropertyDescriptor, property, cancellationToken);
                countUpdatedDependentTables++;
            }

            return propertyValuesMap;
        }

        /// <summary>
        /// Reads the current dependent result set as tuples and appends one pair for
        /// propertyDescriptor to every entry in the map. Entities without rows get an empty Guid
        /// list, and the others get their related IDs ordered by the tuple's third item.
        /// </summary>
        private async Task FetchUpdatedDependentTableAsync<T>(List<List<PropertyValuePair<T>>> propertyValuesMap, DbDataReader dataReader, CitaviPropertyDescriptor<T> idPropertyDescriptor, CitaviPropertyDescriptor<T> propertyDescriptor, CancellationToken cancellationToken) where T : CitaviEntity
        {
            // Loads the whole current result set. Grouping by the first item treats it as the main
            // entity's ID.
            var dependentProperties = await ProjectLoader.LoadIndexedMNTableAsync(false, cancellationToken);

            var dependentPropertiesByMainEntity = from tuple in dependentProperties
                                                  group tuple by tuple.Item1;

            foreach (var propertyValues in propertyValuesMap)
            {
                // Each entry's own ID is taken from its ID pair. First throws if an entry has no
                // such pair.
                Guid id = propertyValues
                            .Where(pair => pair.Property == idPropertyDescriptor)
                            .Select(pair => (Guid)pair.Value)
                            .First();

                // Finds the group of tuples for this ID with a linear search over the groups.
                var dependentPropertiesForId = dependentPropertiesByMainEntity
                                                .Where(tupleGroup => tupleGroup.Key  == id)
                                                .FirstOrDefault();

                if(dependentPropertiesForId == null)
                {
                    // An empty list is supplied when no link rows were returned, so the handlers
                    // see the collection as empty rather than missing.
                    propertyValues.Add(new PropertyValuePair<T>(propertyDescriptor, new List<Guid>()));
                } else
                {
                    // Orders the related IDs by the stored index (Item3) and keeps only the
                    // related ID (Item2).
                    propertyValues.Add(new PropertyValuePair<T>(propertyDescriptor, dependentPropertiesForId.OrderBy(tuple => tuple.Item3).Select(tuple => tuple.Item2).ToList()));
                }
            }
        }
        /// <summary>
        /// Executes the pending batch and hands each registered group's result sets to the matching
        /// Load/Insert/Update calls. Every branch must consume exactly the result sets its builder
        /// appended, because the next group only advances the reader once. The buffers are cleared
        /// in every case, but EndInitialize runs only after a flush that got past the empty check
        /// and did not throw.
        /// </summary>
        public async Task FlushAsync(CancellationToken cancellationToken)
        {
            // Counts the groups processed so far. Every group after the first starts by moving to
            // the next result set.
            int counter = 0;

            // No registered groups means no SQL worth running. Note that EndInitialize is not
            // reached on this path.
            if (_parametrizedGroupedChanges.Count == 0)
            {
                return;
            }

            try
            {

                using DbCommand command = ExistingConnection.CreateCommand();

                // Attaches every parameter created since the last flush, which covers all the @ID
                // names used in _commandText.
                foreach (var parameter in _parameters)
                {
                    command.Parameters.Add(parameter);
                }

                command.CommandText = _commandText.ToString();
                using DbDataReader dataReader = await command.ExecuteReaderAsync(cancellationToken);
                // ProjectLoader's Load methods read from this reader, so it must be assigned
                // before any group is handled.
                ProjectLoader.DataReader = dataReader;

                foreach (IGrouping<ChangesetRowGroup, ChangesetRow> entityOperationGroup in _parametrizedGroupedChanges)
                {
                    if (counter > 0)
                    {
                        // Moves from the last set consumed by the previous group to this group's
                        // first set.
                        await dataReader.NextResultAsync(cancellationToken);
                    }

                    counter++;

                    Telemetry.TrackTrace("Loading MultiUser Changes from DataReader", SeverityLevel.Information, ("Changes group", entityOperationGroup.Key));

                    // Materializes the group's rows, which FetchUpdatedPropertyValuesMapAsync
                    // enumerates more than once.
                    List<ChangesetRow> items
                        = (from changesetRow in entityOperationGroup
                           select changesetRow
                          ).ToList();

                    // Dispatches on the entity name. Each Update case reads one scalar set plus
                    // the dependent sets, and each Insert case reads the main set followed by its
                    // dependent sets.
                    switch (entityOperationGroup.Key.EntityName)
                    {
                        case nameof(Annotation):

                            switch (entityOperationGroup.Key.Operation)
                            {
                                case DbOperation.Update:
                                    // Reads the changed annotation values and applies them through
                                    // UpdateAnnotations.
                                    UpdateAnnotations(await FetchUpdatedPropertyValuesMapAsync(items, dataReader, AnnotationPropertyDescriptor.Id, cancellationToken));
                                    break;

                                case DbOperation.Insert:
                                    {
                                        // Builds the new annotations from the main result set.
                                        var newAnnotations = await ProjectLoader.LoadEntitiesAsync((project, id) => new Annotation(project, id, false), CloudProjectSubset.AnnotationFull, cancellationToken);
                                        InsertAnnotations(newAnnotations);
                                    }

                                    break;
                            }

                            break;

                        case nameof(Category):

                            switch (entityOperationGroup.Key.Operation)
                            {
                                case DbOperation.Update:

                                    // Skips applying the update because the hierarchy rebuild
                                    // replaces these values (see the existing comment). The reader
                                    // is not moved through this group's sets in that case.
                                    if (Project.IsCategoryHierarchyDirty || Project.PersistenceManager.IsCategoryHierarchyUpdateRequired)
                                    {
                                        // Do not update categories because their entire hierarchy will be updated instead (see Project.SetCategoryParent(), Project.SetCategoryIndexesRecursively()).
                                        break;
                                    }

                                    // Reads the changed category values and applies them through
                                    // UpdateCategories.
                                    UpdateCategories(await FetchUpdatedPropertyValuesMapAsync(items, dataReader, CategoryPropertyDescriptor.Id, cancellationToken));
                                    break;

                                case DbOperation.Insert:

                                    // The category rows themselves are not loaded here;
                                    // UpdateCategoryHierarchyAsync has already brought new
                                    // categories in. This loop only moves through the dependent
                                    // result sets, one per dependent table, in builder order.
                                    foreach (TableDescriptor dependentTable in TableDescriptor
                                        .GetTableDescriptor(TableDescriptorId.Category)
                                        .GetDependentTables())
                                    {
                                        await dataReader.NextResultAsync(cancellationToken);

                                        switch (dependentTable.TableName)
                                        {
                                            // The parent–child links come from the hierarchy
                                            // rebuild, so this result set is passed over without
                                            // reading it.
                                            case TableDescriptorId.CategoryCategory:

                                                break;

                                            case TableDescriptorId.KnowledgeItemCategory:
                                                {
                                                    // Reads the knowledge-item links of the new
                                                    // categories.
                                                    var dependentProperties = await ProjectLoader.LoadIndexedMNTableAsync(false, cancellationToken);

                                                    if (dependentProperties.Any())
                                                    {
                                                        // Grouped by the second item, the category ID,
                                                        // because in this table the first item is the
                                                        // knowledge item.
                                                        var dependentPropertiesByMainEntity = from tuple in dependentProperties
                                                                                              group tuple by tuple.Item2;

                                                        foreach (var tupleGroup in dependentPropertiesByMainEntity)
                                                        {
                                                            var propertyValues = new List<PropertyValuePair<Category>>();
                                                            propertyValues.Add(new PropertyValuePair<Category>(CategoryPropertyDescriptor.Id, tupleGroup.Key));
                                                            // Knowledge-item IDs ordered by their index.
                                                            // UpdateCategoryKnowledgeItemsWithConflictHandling
                                                            // applies them after all flushes in ExecuteAsync.
                                                            propertyValues.Add(new PropertyValuePair<Category>(CategoryPropertyDescriptor.KnowledgeItems, tupleGroup.OrderBy(tuple => tuple.Item3).Select(tuple => tuple.Item1).ToList()));
                                                            CategoryKnowledgeItemsPropertyValuesMap.Add(propertyValues);
                                                        }
                                                    }
                                                }
                                                break;
                                        }
                                    }

                                    break;
                            }

                            break;

                        case nameof(EntityLink):
                            switch (entityOperationGroup.Key.Operation)
                            {
                                case DbOperation.Update:
                                    // Reads the changed entity-link values and applies them
                                    // through UpdateEntityLinks.
                                    UpdateEntityLinks(await FetchUpdatedPropertyValuesMapAsync(items, dataReader, EntityLinkPropertyDescriptor.Id, cancellationToken));
                                    break;

                                case DbOperation.Insert:
                                    // The new links are kept in the inherited _newEntityLinks
                                    // field. No insert method is called for them in this branch.
                                    _newEntityLinks = await ProjectLoader.LoadEntitiesAsync((project, id) => new EntityLink(project, id, false), CloudProjectSubset.EntityLinkFullSQLite, cancellationToken);
                                    break;
                            }

                            break;

                        case nameof(Group):
                            switch (entityOperationGroup.Key.Operation)
                            {
                                case DbOperation.Update:
                                    // Group updates go through the conflict-handling variant.
                                    UpdateGroupsWithConflictHandling(await FetchUpdatedPropertyValuesMapAsync(items, dataReader, GroupPropertyDescriptor.Id, cancellationToken));
                                    break;

                                case DbOperation.Insert:
                                    {
                                        // Builds the new groups from the main result set and
                                        // inserts them with conflict handling.
                                        var newGroups = await ProjectLoader.LoadEntitiesAsync((project, id) => new Group(project, id, false), CloudProjectSubset.GroupFull, cancellationToken);
                                        InsertGroupsWithConflictHandling(newGroups);
                                    }

                                    break;
                            }

                            break;

                        // Import groups are handled only for Insert. An Update group for this
                        // entity matches no inner case.
                        case nameof(ImportGroup):
                            switch (entityOperationGroup.Key.Operation)
                            {
                                case DbOperation.Insert:
                                    {
                                        List<ImportGroup> newImportGroups = await ProjectLoader.LoadEntitiesAsync((project, id) => new ImportGroup(project, id, false), CloudProjectSubset.ImportGroupFull, cancellationToken);

                                        // Moves from the import-group rows to their single
                                        // dependent set, the links to references.
                                        await dataReader.NextResultAsync(cancellationToken);

                                        List<(Guid, Guid, int)> mtoNRows = await ProjectLoader.LoadMNTableAsync(cancellationToken);
                                        if (mtoNRows.Any())
                                        {
                                            // Attaches the linked references, resolved from the
                                            // project's existing references, to each new import
                                            // group before it is inserted.
                                            ProjectLoadBucket.InitializeMtoNCollection(mtoNRows, id => newImportGroups.FindId(id), id => Project.References.FindId(id), (importGroup, references) => importGroup._references.InitializeBulk(references), false, false);
                                        }
                                        InsertImportGroups(newImportGroups);
                                    }

                                    break;
                            }

                            break;

                        case nameof(Keyword):
                            switch (entityOperationGroup.Key.Operation)
                            {
                                case DbOperation.Update:
                                    // Keyword updates go through the conflict-handling variant.
                                    UpdateKeywordsWithConflictHandling(await FetchUpdatedPropertyValuesMapAsync(items, dataReader, KeywordPropertyDescriptor.Id, cancellationToken));
                                    break;

                                case DbOperation.Insert:
                                    {
                                        // Builds the new keywords from the main result set and
                                        // inserts them with conflict handling before their link
                                        // sets are read.
                                        var newKeywords = await ProjectLoader.LoadEntitiesAsync((project, id) => new Keyword(project, id, false), CloudProjectSubset.KeywordFull, cancellationToken);
                                        InsertKeywordsWithConflictHandling(newKeywords);

                                        // Advances once per dependent table so the reader stays in
                                        // step with the builder. Only the knowledge-item link set
                                        // is actually read.
                                        foreach (TableDescriptor dependentTable in TableDescriptor
                                            .GetTableDescriptor(TableDescriptorId.Keyword)
                                            .GetDependentTables())
                                        {
                                            await dataReader.NextResultAsync(cancellationToken);

                                            if (dependentTable.TableName == TableDescriptorId.KnowledgeItemKeyword)
                                            {
                                                var dependentProperties = await ProjectLoader.LoadIndexedMNTableAsync(false, cancellationToken);

                                                if (dependentProperties.Any())
                                                {
                                                    var dependentPropertiesByMainEntity = from tuple in dependentProperties
                                                                                          group tuple by tuple.Item2;

                                                    foreach (var tupleGroup in dependentPropertiesByMainEntity)
                                                    {
                                                        var propertyValues = new List<PropertyValuePair<Keyword>>();
                                                        propertyValues.Add(new PropertyValuePair<Keyword>(KeywordPropertyDescriptor.Id, tupleGroup.Key));
                                                        propertyValues.Add(new PropertyValuePair<Keyword>(KeywordPropertyDescriptor.KnowledgeItems, tupleGroup.OrderBy(tuple => tuple.Item3).Select(tuple => tuple.Item1).ToList()));
                                                        // Collected here and applied later by
                                                        // UpdateKeywordKnowledgeItemsWithConflictHandling in
                                                        // ExecuteAsync.
                                                        KeywordKnowledgeItemsPropertyValuesMap.Add(propertyValues);
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    break;
                            }

                            break;

                        case nameof(KnowledgeItem):
                            switch (entityOperationGroup.Key.Operation)
                            {
                                case DbOperation.Update:
                                    // Reads the changed knowledge-item values and applies them
                                    // through UpdateKnowledgeItems.
                                    UpdateKnowledgeItems(await FetchUpdatedPropertyValuesMapAsync(items, dataReader, KnowledgeItemPropertyDescriptor.Id, cancellationToken));
                                    break;

                                case DbOperation.Insert:
                                    {
                                        // Builds the new knowledge items from the main result set
                                        // before reading their link sets.
                                        var newKnowledgeItems = await ProjectLoader.LoadEntitiesAsync((project, id) => new KnowledgeItem(project, id, false), CloudProjectSubset.KnowledgeItemFullSQLite, cancellationToken);
                                        // Reads three dependent sets in a fixed order: categories,
                                        // groups, then keywords. This must match the order
                                        // GetDependentTables gives the insert builder for
                                        // knowledge items.
                                        await dataReader.NextResultAsync(cancellationToken);

                                        List<(Guid, Guid, int)> mtoNRowsCategories = await ProjectLoader.LoadIndexedMNTableAsync(false, cancellationToken);
                                        if (mtoNRowsCategories.Any())
                                        {
                                            // Category links are read as indexed tuples and
                                            // resolved against all project categories.
                                            ProjectLoadBucket.InitializeMtoNCollection(mtoNRowsCategories, id => newKnowledgeItems.FindId(id), id => Project.AllCategories.FindId(id), (knowledgeItem, categories) => knowledgeItem._categories.InitializeBulk(categories), true, true);
                                        }

                                        await dataReader.NextResultAsync(cancellationToken);

                                        // Group links carry no stored index, so the plain M:N
                                        // loader is used.
                                        List<(Guid, Guid, int)> mtoNRowsGroups = await ProjectLoader.LoadMNTableAsync(cancellationToken);
                                        if (mtoNRowsGroups.Any())
                                        {
                                            ProjectLoadBucket.InitializeMtoNCollection(mtoNRowsGroups, id => newKnowledgeItems.FindId(id), id => Project.Groups.FindId(id), (knowledgeItem, groups) => knowledgeItem._groups.InitializeBulk(groups), true, true);
                                        }

                                        await dataReader.NextResultAsync(cancellationToken);

                                        // Keyword links are indexed and resolved against the
                                        // project's keywords.
                                        List<(Guid, Guid, int)> mtoNRowsKeywords = await ProjectLoader.LoadIndexedMNTableAsync(false, cancellationToken);
                                        if (mtoNRowsKeywords.Any())
                                        {
                                            ProjectLoadBucket.InitializeMtoNCollection(mtoNRowsKeywords, id => newKnowledgeItems.FindId(id), id => Project.Keywords.FindId(id), (knowledgeItem, keywords) => knowledgeItem._keywords.InitializeBulk(keywords), true, true);
                                        }

                                        // Inserted only after all three collections are filled.
                                        InsertKnowledgeItems(newKnowledgeItems);
                                    }

                                    break;
                            }

                            break;

                        case nameof(Periodical):
                            switch (entityOperationGroup.Key.Operation)
                            {
                                case DbOperation.Update:
                                    // Periodical updates go through the conflict-handling variant.
                                    UpdatePeriodicalsWithConflictHandling(await FetchUpdatedPropertyValuesMapAsync(items, dataReader, PeriodicalPropertyDescriptor.Id, cancellationToken));
                                    break;

                                case DbOperation.Insert:
                                    {
                                        // Builds the new periodicals from the main result set and
                                        // inserts them with conflict handling.
                                        var newPeriodicals = await ProjectLoader.LoadEntitiesAsync((project, id) => new Periodical(project, id, false), CloudProjectSubset.PeriodicalFull, cancellationToken);
                                        InsertPeriodicalsWithConflictHandling(newPeriodicals);
                                    }

                                    break;
                            }

                            break;

                        case nameof(Library):
                            switch (entityOperationGroup.Key.Operation)
                            {
                                case DbOperation.Update:
                                    // Library updates go through the conflict-handling variant.
                                    UpdateLibrariesWithConflictHandling(await FetchUpdatedPropertyValuesMapAsync(items, dataReader, LibraryPropertyDescriptor.Id, cancellationToken));
                                    break;

                                case DbOperation.Insert:
                                    {
                                        // Builds the new libraries from the main result set and
                                        // inserts them with conflict handling.
                                        var newLibraries = await ProjectLoader.LoadEntitiesAsync((project, id) => new Library(project, id, false), CloudProjectSubset.LibraryFull, cancellationToken);
                                        InsertLibrariesWithConflictHandling(newLibraries);
                                    }

                                    break;
                            }

                            break;

                        case nameof(Location):
                            switch (entityOperationGroup.Key.Operation)
                            {
                                case DbOperation.Update:
                                    // Reads the changed location values and applies them through
                                    // UpdateLocations.
                                    UpdateLocations(await FetchUpdatedPropertyValuesMapAsync(items, dataReader, LocationPropertyDescriptor.Id, cancellationToken));
                                    break;

                                case DbOperation.Insert:
                                    // The new locations are kept in the inherited _newLocations
                                    // field and also inserted right away.
                                    _newLocations = await ProjectLoader.LoadEntitiesAsync((project, id) => new Location(project, id, false), CloudProjectSubset.LocationFullSQLite, cancellationToken);
                                    InsertLocations(_newLocations);
                                    break;
                            }

                            break;

                        case nameof(Person):
                            switch (entityOperationGroup.Key.Operation)
                            {
                                case DbOperation.Update:
                                    // Person updates go through the conflict-handling variant.
                                    UpdatePersonsWithConflictHandling(await FetchUpdatedPropertyValuesMapAsync(items, dataReader, PersonPropertyDescriptor.Id, cancellationToken));
                                    break;

                                case DbOperation.Insert:
                                    {
                                        // Builds the new persons from the main result set and
                                        // inserts them with conflict handling.
                                        var newPersons = await ProjectLoader.LoadEntitiesAsync((project, id) => new Person(project, id, false), CloudProjectSubset.PersonFull, cancellationToken);
                                        InsertPersonsWithConflictHandling(newPersons);
                                    }

                                    break;
                            }

                            break;

                        case nameof(Publisher):
                            switch (entityOperationGroup.Key.Operation)
                            {
                                case DbOperation.Update:
                                    // Publisher updates go through the conflict-handling variant.
                                    UpdatePublishersWithConflictHandling(await FetchUpdatedPropertyValuesMapAsync(items, dataReader, PublisherPropertyDescriptor.Id, cancellationToken));
                                    break;

                                case DbOperation.Insert:
                                    {
                                        // Builds the new publishers from the main result set and
                                        // inserts them with conflict handling.
                                        var newPublishers = await ProjectLoader.LoadEntitiesAsync((project, id) => new Publisher(project, id, false), CloudProjectSubset.PublisherFull, cancellationToken);
                                        InsertPublishersWithConflictHandling(newPublishers);
                                    }

                                    break;
                            }

                            break;

                        case nameof(Reference):
                            switch (entityOperationGroup.Key.Operation)
                            {
                                case DbOperation.Update:
                                    // Reads the changed reference values and applies them through
                                    // UpdateReferences.
                                    UpdateReferences(await FetchUpdatedPropertyValuesMapAsync(items, dataReader, ReferencePropertyDescriptor.Id, cancellationToken));
                                    break;

                                case DbOperation.Insert:
                                    // The new references are stored in _newReferences so the link
                                    // lambdas below can find them by ID.
                                    _newReferences = await ProjectLoader.LoadEntitiesAsync((project, id) => new Reference(project, id, false), CloudProjectSubset.ReferenceFullSQLite, cancellationToken);

                                    // One result set per dependent table in builder order. Each
                                    // case fills one collection of the new references, resolving
                                    // IDs against entities already in the project.
                                    foreach (TableDescriptor dependentTable in TableDescriptor
                                        .GetTableDescriptor(TableDescriptorId.Reference)
                                        .GetDependentTables())
                                    {
                                        await dataReader.NextResultAsync(cancellationToken);

                                        switch (dependentTable.TableName)
                                        {
                                            case TableDescriptorId.ReferenceAuthor:
                                                {
                                                    // Author links are indexed, so their order is kept.
                                                    List<(Guid, Guid, int)> mtoNRowsAuthors = await ProjectLoader.LoadIndexedMNTableAsync(false, cancellationToken);
                                                    if (mtoNRowsAuthors.Any())
                                                    {
                                                        ProjectLoadBucket.InitializeMtoNCollection(mtoNRowsAuthors, id => _newReferences.FindId(id), id => Project.Persons.FindId(id), (reference, persons) => reference._authors.InitializeBulk(persons), true, true);
                                                    }
                                                }

                                                break;

                                            case TableDescriptorId.ReferenceCategory:
                                                {
                                                    // Category links use the unindexed loader.
                                                    List<(Guid, Guid, int)> mtoNRows = await ProjectLoader.LoadMNTableAsync(cancellationToken);
                                                    if (mtoNRows.Any())
                                                    {
                                                        ProjectLoadBucket.InitializeMtoNCollection(mtoNRows, id => _newReferences.FindId(id), id => Project.AllCategories.FindId(id), (reference, categories) => reference._categories.InitializeBulk(categories), true, true);
                                                    }
                                                }

                                                break;

                                            case TableDescriptorId.ReferenceCollaborator:
                                                {
                                                    List<(Guid, Guid, int)> mtoNRowsCollaborators = await ProjectLoader.LoadIndexedMNTableAsync(false, cancellationToken);
                                                    if (mtoNRowsCollaborators.Any())
                                                    {
                                                        ProjectLoadBucket.InitializeMtoNCollection(mtoNRowsCollaborators, id => _newReferences.FindId(id), id => Project.Persons.FindId(id), (reference, persons) => reference._collaborators.InitializeBulk(persons), true, true);
                                                    }
                                                }

                                                break;

                                            case TableDescriptorId.ReferenceEditor:
                                                {
                                                    List<(Guid, Guid, int)> mtoNRowsEditors = await ProjectLoader.LoadIndexedMNTableAsync(false, cancellationToken);
                                                    if (mtoNRowsEditors.Any())
                                                    {
                                                        ProjectLoadBucket.InitializeMtoNCollection(mtoNRowsEditors, id => _newReferences.FindId(id), id => Project.Persons.FindId(id), (reference, persons) => reference._editors.InitializeBulk(persons), true, true);
                                                    }
                                                }

                                                break;

                                            case TableDescriptorId.ReferenceGroup:
                                                {
                                                    // Group links use the unindexed loader.
                                                    List<(Guid, Guid, int)> mtoNRowsGroups = await ProjectLoader.LoadMNTableAsync(cancellationToken);
                                                    if (mtoNRowsGroups.Any())
                                                    {
                                                        ProjectLoadBucket.InitializeMtoNCollection(mtoNRowsGroups, id => _newReferences.FindId(id), id => Project.Groups.FindId(id), (reference, groups) => reference._groups.InitializeBulk(groups), true, true);
                                                    }
                                                }

                                                break;

                                            case TableDescriptorId.ReferenceKeyword:
                                                {
                                                    // Keyword links use the unindexed loader.
                                                    List<(Guid, Guid, int)> mtoNRowsKeywords = await ProjectLoader.LoadMNTableAsync(cancellationToken);
                                                    if (mtoNRowsKeywords.Any())
                                                    {
                                                        ProjectLoadBucket.InitializeMtoNCollection(mtoNRowsKeywords, id => _newReferences.FindId(id), id => Project.Keywords.FindId(id), (reference, keywords) => reference._keywords.InitializeBulk(keywords), true, true);
                                                    }
                                                }

                                                break;

                                            case TableDescriptorId.ReferenceOrganization:
                                                {
                                                    List<(Guid, Guid, int)> mtoNRowsOrganizations = await ProjectLoader.LoadIndexedMNTableAsync(false, cancellationToken);
                                                    if (mtoNRowsOrganizations.Any())
                                                    {
                                                        ProjectLoadBucket.InitializeMtoNCollection(mtoNRowsOrganizations, id => _newReferences.FindId(id), id => Project.Persons.FindId(id), (reference, organizations) => reference._organizations.InitializeBulk(organizations), true, true);
                                                    }
                                                }

                                                break;

                                            case TableDescriptorId.ReferenceOthersInvolved:
                                                {
                                                    List<(Guid, Guid, int)> mtoNRowsOthersInvolved = await ProjectLoader.LoadIndexedMNTableAsync(false, cancellationToken);
                                                    if (mtoNRowsOthersInvolved.Any())
                                                    {
                                                        ProjectLoadBucket.InitializeMtoNCollection(mtoNRowsOthersInvolved, id => _newReferences.FindId(id), id => Project.Persons.FindId(id), (reference, othersinvolved) => reference._othersInvolved.InitializeBulk(othersinvolved), true, true);
                                                    }
                                                }

                                                break;

                                            case TableDescriptorId.ReferencePublisher:
                                                {
                                                    List<(Guid, Guid, int)> mtoNRowsPublishers = await ProjectLoader.LoadIndexedMNTableAsync(false, cancellationToken);
                                                    if (mtoNRowsPublishers.Any())
                                                    {
                                                        ProjectLoadBucket.InitializeMtoNCollection(mtoNRowsPublishers, id => _newReferences.FindId(id), id => Project.Publishers.FindId(id), (reference, publishers) => reference._publishers.InitializeBulk(publishers), true, true);
                                                    }
                                                }

                                                break;

                                            case TableDescriptorId.ReferenceReference:

                                                // Parent links are not attached here. The tuple is
                                                // flipped so that Item2 becomes the child and Item1
                                                // the parent, and SetParentReferences uses the
                                                // collected tuples after the final flush.
                                                ParentReferenceTuples.AddRange(
                                                            (from row in await ProjectLoader.LoadMNTableAsync(cancellationToken)
                                                             select ((Guid ChildReferenceID, Guid ParentReferenceID))(row.Item2, row.Item1))
                                                             );

                                                break;

                                            case TableDescriptorId.ReferenceTranslator:
                                                {
                                                    List<(Guid, Guid, int)> mtoNRowsTranslators = await ProjectLoader.LoadIndexedMNTableAsync(false, cancellationToken);
                                                    if (mtoNRowsTranslators.Any())
                                                    {
                                                        ProjectLoadBucket.InitializeMtoNCollection(mtoNRowsTranslators, id => _newReferences.FindId(id), id => Project.Persons.FindId(id), (reference, translators) => reference._translators.InitializeBulk(translators), true, true);
                                                    }
                                                }

                                                break;
                                        }
                                    }

                                    // Inserted only after every dependent set has been read.
                                    InsertReferences(_newReferences);
                                    break;
                            }

                            break;

                        case nameof(SeriesTitle):
                            switch (entityOperationGroup.Key.Operation)
                            {
                                case DbOperation.Update:
                                    // Series-title updates go through the conflict-handling
                                    // variant.
                                    UpdateSeriesTitlesWithConflictHandling(await FetchUpdatedPropertyValuesMapAsync(items, dataReader, SeriesTitlePropertyDescriptor.Id, cancellationToken));
                                    break;

                                case DbOperation.Insert:
                                    {
                                        // Builds the new series titles from the main result set
                                        // before reading their one dependent set.
                                        var newSeriesTitles = await ProjectLoader.LoadEntitiesAsync((project, id) => new SeriesTitle(project, id, false), CloudProjectSubset.SeriesTitleFull, cancellationToken);

                                        await dataReader.NextResultAsync(cancellationToken);

                                        List<(Guid, Guid, int)> mtoNRows = await ProjectLoader.LoadIndexedMNTableAsync(false, cancellationToken);
                                        if (mtoNRows.Any())
                                        {
                                            // Editors are appended with AddItemRange, unlike the
                                            // InitializeBulk calls used for the other collections.
                                            ProjectLoadBucket.InitializeMtoNCollection(mtoNRows, id => newSeriesTitles.FindId(id), id => Project.Persons.FindId(id), (seriesTitle, persons) => { seriesTitle._editors.AddItemRange(persons); }, true, true);
                                        }

                                        InsertSeriesTitlesWithConflictHandling(newSeriesTitles);
                                    }

                                    break;
                            }

                            break;

                        case nameof(TaskItem):
                            switch (entityOperationGroup.Key.Operation)
                            {
                                case DbOperation.Update:
                                    // Reads the changed task values and applies them through
                                    // UpdateTaskItems.
                                    UpdateTaskItems(await FetchUpdatedPropertyValuesMapAsync(items, dataReader, TaskItemPropertyDescriptor.Id, cancellationToken));
                                    break;

                                case DbOperation.Insert:
                                    {
                                        // Builds the new task items from the main result set and
                                        // inserts them.
                                        var newTaskItems = await ProjectLoader.LoadEntitiesAsync((project, id) => new TaskItem(project, id, false), CloudProjectSubset.TaskItemFull, cancellationToken);
                                        InsertTaskItems(newTaskItems);
                                    }

                                    break;
                            }

                            break;
                    }
                }
            }
            finally
            {
                // Clears all three batch buffers together, even after an exception, so the next
                // batch never reuses stale SQL, parameters or groups. _parameterCounter is not
                // reset.
                _commandText.Clear();
                _parameters.Clear();
                _parametrizedGroupedChanges.Clear();
            }

            // Runs only after a flush that reached and completed the loop, not after an exception.
            EndInitialize();
        }

        /// <summary>
        /// Reloads every category and every parent–child link from the database and builds a tree
        /// of SyncCategory objects. The result is passed to UpdateCategoryHierarchy. The two
        /// queries run one after the other on the same command.
        /// </summary>
        protected async Task UpdateCategoryHierarchyAsync(CancellationToken cancellationToken)
        {
            Telemetry.TrackTrace("MultiUserManager.CategoryUpdater: Category hierarchy will be updated.");

            using DbCommand command = ExistingConnection.CreateCommand();
            // First query: all rows of the category subset.
            command.CommandText = DbCommandHelper.GetSelectStatementFromFieldDescriptors(Project.PersistenceManager.Schema, CloudProjectSubset.Category);

            // The command is new, so this only makes sure no parameters are attached to either
            // query.
            command.Parameters.Clear();

            var allCategories = new List<SyncCategory>();
            var root = new List<SyncCategory>();

            Task<DbDataReader> resultTask = command.ExecuteReaderAsync(cancellationToken);
            await resultTask;
            using (var dataReader = resultTask.Result)
            {
                // ProjectLoader is pointed at this reader. The loop below, however, reads the
                // columns itself.
                ProjectLoader.DataReader = dataReader;
                while (await dataReader.ReadAsync(cancellationToken))
                {
                    // i is the column ordinal, counted in the order GetSubsetTableFieldDescriptors
                    // returns fields, so the SELECT must list its columns in that same order.
                    var i = -1;
                    SyncCategory syncCategory = new();

                    foreach (ITableFieldDescriptor fieldDescriptor in TableDescriptor
                                                                    .GetSubsetTableFieldDescriptors(CloudProjectSubset.Category))
                    {
                        i++;

                        switch (((CategoryTableFieldDescriptor)fieldDescriptor).FieldId)
                        {
                            case CategoryTableFieldId.ID:
                                syncCategory.Id = dataReader.GetGuid(i);
                                break;

                            case CategoryTableFieldId.Name:
                                syncCategory.Name = dataReader[i].ToString();
                                break;

                            case CategoryTableFieldId.CreatedBy:
                                // Nullable text columns become null, and null dates below become
                                // DateTime.MinValue.
                                syncCategory.CreatedBy = dataReader[i] == DBNull.Value ? null : dataReader[i].ToString();
                                break;

                            case CategoryTableFieldId.CreatedOn:
                                syncCategory.CreatedOn = dataReader[i] == DBNull.Value ? DateTime.MinValue : (DateTime)dataReader[i];
                                break;

                            case CategoryTableFieldId.ModifiedBy:
                                syncCategory.ModifiedBy = dataReader[i] == DBNull.Value ? null : dataReader[i].ToString();
                                break;

                            case CategoryTableFieldId.ModifiedOn:
                                syncCategory.ModifiedOn = dataReader[i] == DBNull.Value ? DateTime.MinValue : (DateTime)dataReader[i];
                                break;

                            case CategoryTableFieldId.ReservedData:
                                syncCategory.ReservedData = dataReader[i] == DBNull.Value ? null : dataReader[i].ToString();
                                break;

                            case CategoryTableFieldId.StaticIDs:
                                // StaticIDs is stored as a JSON array of Guids and deserialized
                                // with Newtonsoft.Json.
                                syncCategory.StaticIds = dataReader[i] == DBNull.Value ? null : Newtonsoft.Json.JsonConvert.DeserializeObject<List<Guid>>(dataReader[i].ToString());
                                break;
                        }
                    }

                    // Links each loaded row to the matching category already in the project, if
                    // one exists.
                    syncCategory.ExistingCategory = Project.AllCategories.FindId(syncCategory.Id);

                    allCategories.Add(syncCategory);
                }
            }

            // Second query on the same command: the parent–child link rows.
            command.CommandText = DbCommandHelper.GetSelectStatementFromFieldDescriptors(Project.PersistenceManager.Schema, CloudProjectSubset.CategoryCategory);

            resultTask = command.ExecuteReaderAsync(cancellationToken);
            await resultTask;
            using (var dataReader = resultTask.Result)
            {
                while (await dataReader.ReadAsync(cancellationToken))
                {
                    var i = -1;
                    SyncCategory parentSyncCategory = null;
                    SyncCategory subcategorySyncCategory = null;

                    foreach (ITableFieldDescriptor fieldDescriptor in TableDescriptor
                                                                        .GetSubsetTableFieldDescriptors(CloudProjectSubset.CategoryCategory))
                    {
                        i++;

                        switch (((CategoryCategoryTableFieldDescriptor)fieldDescriptor).FieldId)
                        {
                            case CategoryCategoryTableFieldId.ParentCategoryID:
                                // A null parent column leaves the parent unset, which puts the
                                // subcategory in the root list.
                                parentSyncCategory = dataReader.IsDBNull(i) ? null : allCategories.Find(syncCategory => syncCategory.Id == dataReader.GetGuid(0));
                                break;

                            case CategoryCategoryTableFieldId.SubcategoryID:
                                subcategorySyncCategory = allCategories.Find(syncCategory => syncCategory.Id == dataReader.GetGuid(i));
                                break;

                            // The index is applied only when the subcategory was already resolved,
                            // which depends on SubcategoryID coming before Index in the descriptor
                            // order.
                            case CategoryCategoryTableFieldId.Index:
                                if (subcategorySyncCategory != null)
                                {
                                    subcategorySyncCategory.Index = dataReader.GetInt16(i);
                                }
                                break;
                        }
                    }

                    // Rows without a parent form the top level, and all others are added under
                    // their parent's Categories list.
                    if (parentSyncCategory == null)
                    {
                        root.Add(subcategorySyncCategory);
                    }
                    else
                    {
                        parentSyncCategory.Categories.Add(subcategorySyncCategory);
                    }
                }
            }

            // Hands the freshly read tree and the full flat list to the shared hierarchy update.
            UpdateCategoryHierarchy(allCategories, root);

            Telemetry.TrackTrace("MultiUserManager.CategoryUpdater: Category hierarchy has been updated.");
        }
        #endregion
    }
}
