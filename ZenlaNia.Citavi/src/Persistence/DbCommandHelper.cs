/*
 * Turns subset descriptions from the Citavi metadata layer into SQL Server and SQLite statement
 * text, and runs a few commands directly against a SqlConnection. AdaptTableFieldDescriptorsList
 * trims a subset's column list. The select and table-definition builders then turn that list into
 * SELECT or column-definition text. The select text carries "[Schema]" prefixes and a
 * "{SqlTraceString}" placeholder, which are filled through PersistenceManager.ReplaceSchema and
 * InjectSql. CreateIdTableAsync loads ids into a connection-scoped temporary table.
 * ExecuteFullTextQueryAsync queries the Location table's full-text column and reports SQL errors
 * to telemetry instead of throwing them.
 */
using Microsoft.Data.SqlClient;
using Microsoft.Data.SqlClient.DataClassification;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using GarretraApplicationInsights = ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.Persistence
{
    internal static class DbCommandHelper
    {
        #region Methods

        /// <summary>
        /// Collects the descriptors to drop for the given subset, then removes them with Except.
        /// For ReferenceFullDesktop, the options are cast to ReferenceFullDesktopQueryOptions, so a
        /// different derived options type throws InvalidCastException. Null options exclude
        /// nothing. Example: IncludeAbstract false with every other flag true removes only the four
        /// Abstract columns. Subsets without a case keep every descriptor.
        /// </summary>
        public static IEnumerable<ITableFieldDescriptor> AdaptTableFieldDescriptorsList(IEnumerable<ITableFieldDescriptor> tableFieldDescriptors, CloudProjectSubset subset, BaseFullDesktopQueryOptions baseFullDesktopQueryOptions = null)
        {
            var toExcept = new List<ITableFieldDescriptor>();
            switch (subset)
            {
                case CloudProjectSubset.KnowledgeItemEdit:
                    toExcept.Add(KnowledgeItemTableFieldDescriptor.AnnotationId);
                    toExcept.Add(KnowledgeItemTableFieldDescriptor.StaticIDs);
                    toExcept.Add(KnowledgeItemTableFieldDescriptor.TextComplexity);
                    break;
                case CloudProjectSubset.ReferenceFullDesktop:
                    ReferenceFullDesktopQueryOptions fullDesktopQueryOptions = (ReferenceFullDesktopQueryOptions)baseFullDesktopQueryOptions;
                    if (fullDesktopQueryOptions != null)
                    {
                        if (!fullDesktopQueryOptions.IncludeAbstract)
                        {
                            toExcept.Add(ReferenceTableFieldDescriptor.Abstract);
                            toExcept.Add(ReferenceTableFieldDescriptor.AbstractComplexity);
                            toExcept.Add(ReferenceTableFieldDescriptor.AbstractFormatted);
                            toExcept.Add(ReferenceTableFieldDescriptor.AbstractSourceTextFormat);
                        }
                        if (!fullDesktopQueryOptions.IncludeCustomField1)
                        {
                            toExcept.Add(ReferenceTableFieldDescriptor.CustomField1);
                        }
                        if (!fullDesktopQueryOptions.IncludeCustomField2)
                        {
                            toExcept.Add(ReferenceTableFieldDescriptor.CustomField2);
                        }
                        if (!fullDesktopQueryOptions.IncludeCustomField3)
                        {
                            toExcept.Add(ReferenceTableFieldDescriptor.CustomField3);
                        }
                        if (!fullDesktopQueryOptions.IncludeCustomField4)
                        {
                            toExcept.Add(ReferenceTableFieldDescriptor.CustomField4);
                        }
                        if (!fullDesktopQueryOptions.IncludeCustomField5)
                        {
                            toExcept.Add(ReferenceTableFieldDescriptor.CustomField5);
                        }
                        if (!fullDesktopQueryOptions.IncludeCustomField6)
                        {
                            toExcept.Add(ReferenceTableFieldDescriptor.CustomField6);
                        }
                        if (!fullDesktopQueryOptions.IncludeCustomField7)
                        {
                            toExcept.Add(ReferenceTableFieldDescriptor.CustomField7);
                        }
                        if (!fullDesktopQueryOptions.IncludeCustomField8)
                        {
                            toExcept.Add(ReferenceTableFieldDescriptor.CustomField8);
                        }
                        if (!fullDesktopQueryOptions.IncludeCustomField9)
                        {
                            toExcept.Add(ReferenceTableFieldDescriptor.CustomField9);
                        }
                        if (!fullDesktopQueryOptions.IncludeNotes)
                        {
                            toExcept.Add(ReferenceTableFieldDescriptor.Notes);
                        }
                        if (!fullDesktopQueryOptions.IncludeEvaluation)
                        {
                            toExcept.Add(ReferenceTableFieldDescriptor.Evaluation);
                            toExcept.Add(ReferenceTableFieldDescriptor.EvaluationComplexity);
                            toExcept.Add(ReferenceTableFieldDescriptor.EvaluationFormatted);
                            toExcept.Add(ReferenceTableFieldDescriptor.EvaluationSourceTextFormat);
                        }
                        if (!fullDesktopQueryOptions.IncludeTableOfContents)
                        {
                            toExcept.Add(ReferenceTableFieldDescriptor.TableOfContents);
                            toExcept.Add(ReferenceTableFieldDescriptor.TableOfContentsComplexity);
                            toExcept.Add(ReferenceTableFieldDescriptor.TableOfContentsFormatted);
                            toExcept.Add(ReferenceTableFieldDescriptor.TableOfContentsSourceTextFormat);
                        }
                    }
                    break;
                case CloudProjectSubset.ReferenceContent:
                    toExcept.Add(ReferenceTableFieldDescriptor.AbstractComplexity);
                    toExcept.Add(ReferenceTableFieldDescriptor.EvaluationComplexity);
                    toExcept.Add(ReferenceTableFieldDescriptor.TableOfContentsComplexity);
                    break;
                case CloudProjectSubset.ReferenceNavigation:
                    toExcept.Add(ReferenceTableFieldDescriptor.NumberOfAttachments);
                    break;
                case CloudProjectSubset.TaskItemCore:
                case CloudProjectSubset.TaskItemFull:
                case CloudProjectSubset.TaskItemNavigation:
                    toExcept.Add(TaskItemTableFieldDescriptor.AnnotationId);
                    break;
                default:
                    //NOP
                    break;
            }

            // With nothing to exclude, the caller's sequence is returned as it is. Except would
            // also collapse duplicate descriptors, and it returns a deferred query rather than a
            // new list.
            if (!toExcept.Any()) return tableFieldDescriptors;

            return tableFieldDescriptors.Except(toExcept);
        }

        /// <summary>
        /// The connection must already be open, and later queries must use this same connection. A
        /// '#' name is a SQL Server local temporary table, and it is visible only to the session
        /// that created it.
        /// </summary>
        public static async Task CreateIdTableAsync(this SqlConnection connection, IEnumerable<Guid> ids, CancellationToken cancellationToken, string idTableName = "#IDs")
        {
            if (string.IsNullOrEmpty(idTableName))
            {
                throw new ArgumentNullException(idTableName);
            }

            // Null or empty ids return before anything is sent to the server. Any existing table
            // of that name is then left untouched.
            if (ids is null || ids.Any() == false)
            {
                return;
            }

            // Example: "MyIds" becomes "#MyIds", so the table is always created as a temporary
            // table.
            if (idTableName.StartsWith("#") == false)
            {
                idTableName = idTableName.Insert(0, "#");
            }

            // The rows are staged in a one-column DataTable so that SqlBulkCopy can send them in a
            // single bulk operation instead of one insert per id.
            var dataTable = new DataTable("IDs");
            dataTable.Columns.Add("ID", typeof(Guid));
            foreach (var id in ids)
            {
                var dataRow = dataTable.NewRow();
                dataRow[0] = id;
                dataTable.Rows.Add(dataRow);
            }

            using (var command = connection.CreateCommand())
            {
                // The drop and create target idTableName, the table the bulk copy below writes to.
                command.CommandText = $"drop table if exists {SqlCommandExtensions.QuoteName(idTableName)}";
                await command.ExecuteNonQueryAsync();
                // ID is the primary key, so duplicate GUIDs in ids fail the bulk copy below with a
                // key violation.
                command.CommandText = $"create table {SqlCommandExtensions.QuoteName(idTableName)} (ID uniqueidentifier primary key)";
                await command.ExecuteNonQueryAsync();
            }

            // The column mapping pairs the DataTable's "ID" column with the table's ID column by
            // name.
            var bulkCopy = new SqlBulkCopy(connection) { DestinationTableName = idTableName, };
            bulkCopy.ColumnMappings.Add("ID", "ID");
            await bulkCopy.WriteToServerAsync(dataTable, cancellationToken);
        }

        /// <summary>
        /// The returned text still holds the {SqlTraceString} placeholder, which the caller must
        /// fill with a query returning an Id column. The count is of target-table rows whose Id
        /// appears in that inner query.
        /// </summary>
        public static string GetCountStatement(CloudProjectSubset subset, string schema = null)
        {
            var tableName = TableDescriptor.GetTableDescriptor(subset).TableName.ToString();
            return PersistenceManager.ReplaceSchema($"select count(*) from [Schema].{SqlCommandExtensions.QuoteName(tableName)} (nolock) a inner join (${{SqlTraceString}}) b on a.Id = b.Id", schema);
        }

        /// <summary>
        /// Returns 950 for SQLite and 2,000 for SQL Server and Cloud. Any other DatabaseType throws
        /// NotImplementedException.
        /// </summary>
        public static int GetMaxParameters(DatabaseType databaseType) => databaseType switch
        {
            DatabaseType.SQLite => 950,
            DatabaseType.SqlServer or DatabaseType.Cloud => 2_000,
            _ => throw new NotImplementedException(),
        };

        /// <summary>
        /// Only the first "{SqlTraceString}" is replaced, and a null sql is treated as empty text.
        /// </summary>
        private static string InjectSql(string statement, string sql)
        {
            return StringUtility.ReplaceStringFirstOccurrence(statement, "{SqlTraceString}", sql ?? "");
        }

        /// <summary>
        /// The statement for a SQLite project, whose tables have no schema.
        /// </summary>
        public static string GetSelectStatement(CloudProjectSubset entitySubset, string orderBy = "", string sql = null, bool useIdTable = false, TargetIdType targetIdType = TargetIdType.EntityId, BaseFullDesktopQueryOptions baseFullDesktopQueryOptions = null)
            => GetSelectStatement(null, entitySubset, orderBy, sql, useIdTable, targetIdType, baseFullDesktopQueryOptions);

        /// <summary>
        /// A null schema becomes an empty string before it is passed to the builders and to
        /// ReplaceSchema.
        /// </summary>
        public static string GetSelectStatement(string schema, CloudProjectSubset entitySubset, string orderBy = "", string sql = null, bool useIdTable = false, TargetIdType targetIdType = TargetIdType.EntityId, BaseFullDesktopQueryOptions baseFullDesktopQueryOptions = null)
        {
            // orderBy, useIdTable and targetIdType are accepted but never used here. The options
            // trim the ReferenceFullDesktop columns and pick the view, as on the cloud path.
            schema ??= string.Empty;
            string basicStatement;
            if (entitySubset == CloudProjectSubset.Category)
            {
                // The Category entitySubset returns two statements split by ';', one for the categories
                // and one for CategoryCategory. The reader has to move on to the next result set
                // to read the second one. InjectSql fills only the first placeholder, so only the
                // first statement gets the injected filter.
                basicStatement = $"{GetSelectStatementFromFieldDescriptors(schema, entitySubset)};{GetSelectStatementFromFieldDescriptors(schema, CloudProjectSubset.CategoryCategory)}";
            }
            else
            {
                // The options reach GetSelectStatementFromFieldDescriptors, which uses them only
                // for ReferenceFullDesktop. There they both trim columns and add the view
                // extension to the table name.
                basicStatement = GetSelectStatementFromFieldDescriptors(schema, entitySubset, baseFullDesktopQueryOptions);
            }

            return InjectSql(basicStatement, sql);
        }

        public static string GetCountRelationshipsSql(string schema, CloudProjectSubset subset, string[] ids)
        {
            string dependentTableIdFieldName = "";
            string relationshipIdFieldName = "";
            string relationshipTableName = "";
            bool singleQueryIsPossible = true;
            if (string.IsNullOrEmpty(schema))
            {
                schema = string.Empty;
            }

            // An empty array is the default, so subsets that use the single-table branch never
            // enter the per-table loop.
            var hasMultipleRelationshipTables = new TableDescriptorId[0];
            switch (subset)
            {
                case CloudProjectSubset.Category:
                    hasMultipleRelationshipTables = new[] { TableDescriptorId.ReferenceCategory, TableDescriptorId.KnowledgeItemCategory };
                    break;
                case CloudProjectSubset.KeywordCore:
                    hasMultipleRelationshipTables = new[] { TableDescriptorId.ReferenceKeyword, TableDescriptorId.KnowledgeItemKeyword };
                    break;
                case CloudProjectSubset.GroupCore:
                    hasMultipleRelationshipTables = new[] { TableDescriptorId.ReferenceGroup, TableDescriptorId.KnowledgeItemGroup };
                    break;
                case CloudProjectSubset.PersonCore:
                    // Seven tables are checked for a person. Six are Reference link tables, and
                    // SeriesTitleEditor links a person to a series title.
                    hasMultipleRelationshipTables = new[] { TableDescriptorId.ReferenceAuthor, TableDescriptorId.ReferenceEditor, TableDescriptorId.ReferenceCollaborator, TableDescriptorId.ReferenceOrganization, TableDescriptorId.ReferenceOthersInvolved, TableDescriptorId.ReferenceTranslator, TableDescriptorId.SeriesTitleEditor };
                    break;
                case CloudProjectSubset.PublisherCore:
                    hasMultipleRelationshipTables = new[] { TableDescriptorId.ReferencePublisher };
                    break;
                case CloudProjectSubset.SeriesTitleCore:
                    relationshipTableName = TableDescriptorId.Reference.ToString();
                    relationshipIdFieldName = ReferenceTableFieldId.SeriesTitleID.ToString();
                    singleQueryIsPossible = false;
                    break;
                case CloudProjectSubset.LibraryCore:
                    relationshipTableName = TableDescriptorId.Location.ToString();
                    relationshipIdFieldName = LocationTableFieldId.LibraryID.ToString();
                    singleQueryIsPossible = false;
                    break;
                case CloudProjectSubset.PeriodicalCore:
                    relationshipTableName = TableDescriptorId.Reference.ToString();
                    relationshipIdFieldName = ReferenceTableFieldId.PeriodicalID.ToString();
                    singleQueryIsPossible = false;
                    break;
                default:
                    throw new NotImplementedException($"Subset {subset} is invalid.");
            };

            var sqlStatement = new StringBuilder();

            if (singleQueryIsPossible)
            {
                // For all subsets provided within hasMultipleRelationshipTables we need to look for the id in multiple tables
                sqlStatement.Append("declare @total int = 0;");
                // Each table adds one "set @total += (select count(...) ... where a.[X] = 'id1' OR
                // a.[X] = 'id2');" statement. Example: Category with two ids produces one such
                // statement for ReferenceCategory and one for KnowledgeItemCategory.
                foreach (var tableDescriptor in hasMultipleRelationshipTables)
                {
                    switch (tableDescriptor)
                    {
                        case TableDescriptorId.ReferenceCategory:
                            dependentTableIdFieldName = ReferenceCategoryTableFieldId.ReferenceID.ToString();
                            relationshipIdFieldName = ReferenceCategoryTableFieldId.CategoryID.ToString();
                            break;
                        case TableDescriptorId.ReferenceKeyword:
                            dependentTableIdFieldName = ReferenceKeywordTableFieldId.ReferenceID.ToString();
                            relationshipIdFieldName = ReferenceKeywordTableFieldId.KeywordID.ToString();
                            break;
                        case TableDescriptorId.ReferenceGroup:
                            dependentTableIdFieldName = ReferenceGroupTableFieldId.ReferenceID.ToString();
                            relationshipIdFieldName = ReferenceGroupTableFieldId.GroupID.ToString();
                            break;
                        case TableDescriptorId.ReferenceAuthor:
                        case TableDescriptorId.ReferenceCollaborator:
                        case TableDescriptorId.ReferenceEditor:
                        case TableDescriptorId.ReferenceOrganization:
                        case TableDescriptorId.ReferenceOthersInvolved:
                        case TableDescriptorId.ReferenceTranslator:
                            // All six Reference person tables use the column names from
                            // ReferenceAuthorTableFieldId.
                            dependentTableIdFieldName = ReferenceAuthorTableFieldId.ReferenceID.ToString();
                            relationshipIdFieldName = ReferenceAuthorTableFieldId.PersonID.ToString();
                            break;
                        case TableDescriptorId.ReferencePublisher:
                            dependentTableIdFieldName = ReferencePublisherTableFieldId.ReferenceID.ToString();
                            relationshipIdFieldName = ReferencePublisherTableFieldId.PublisherID.ToString();
                            break;
                        case TableDescriptorId.SeriesTitleEditor:
                            dependentTableIdFieldName = SeriesTitleEditorTableFieldId.SeriesTitleID.ToString();
                            relationshipIdFieldName = SeriesTitleEditorTableFieldId.PersonID.ToString();
                            break;
                        case TableDescriptorId.KnowledgeItemCategory:
                            dependentTableIdFieldName = KnowledgeItemCategoryTableFieldId.KnowledgeItemID.ToString();
                            relationshipIdFieldName = KnowledgeItemCategoryTableFieldId.CategoryID.ToString();
                            break;
                        case TableDescriptorId.KnowledgeItemGroup:
                            dependentTableIdFieldName = KnowledgeItemGroupTableFieldId.KnowledgeItemID.ToString();
                            relationshipIdFieldName = KnowledgeItemGroupTableFieldId.GroupID.ToString();
                            break;
                        case TableDescriptorId.KnowledgeItemKeyword:
                            dependentTableIdFieldName = KnowledgeItemKeywordTableFieldId.KnowledgeItemID.ToString();
                            relationshipIdFieldName = KnowledgeItemKeywordTableFieldId.KeywordID.ToString();
                            break;
                        default:
                            throw new NotImplementedException($"Table descriptor {tableDescriptor} is invalid.");
                    }

                    sqlStatement.Append($"set @total += (select count(a.[{dependentTableIdFieldName}]) ");
                    sqlStatement.Append($"from [Schema].[{tableDescriptor.ToString()}] (nolock) a where ");
                    foreach (string id in ids)
                    {
                        // Each id must parse as a GUID, or ArgumentException is thrown before any
                        // text is returned. Only parsed values are embedded as quoted literals.
                        if (!Guid.TryParse(id, out Guid _result))
                        {
                            throw new ArgumentException($"Invalid id: {id}. Subset: ${subset}");
                        }
                        sqlStatement.Append($"a.[{relationshipIdFieldName}] = '{id}' OR ");
                    }

                    // Removes the four characters of the trailing " OR " left by the last id.
                    sqlStatement.Remove(sqlStatement.Length - 4, 4);
                    sqlStatement.Append(");");
                }

                sqlStatement.Append("select @total;");
            }
            else
            {
                sqlStatement.Append("declare @total int = 0;");
                // Wraps the matching rows in a derived table b and counts b.ID, so @total is the
                // number of rows in relationshipTableName that reference any of the ids.
                sqlStatement.Append("set @total += (select count(b.ID) from (");
                sqlStatement.Append($"select a.ID from [Schema].[{relationshipTableName}] (nolock) a where ");
                foreach (string id in ids)
                {
                    if (!Guid.TryParse(id, out Guid _result))
                    {
                        throw new ArgumentException($"Invalid id: {id}. Subset: ${subset}");
                    }
                    sqlStatement.Append($"a.[{relationshipIdFieldName}] = '{id}' OR ");
                }

                // Removes the trailing " OR " as in the branch above, before closing the derived
                // table and the count.
                sqlStatement.Remove(sqlStatement.Length - 4, 4);
                sqlStatement.Append(") b);");
                sqlStatement.Append("select @total;");
            }

            return PersistenceManager.ReplaceSchema(sqlStatement.ToString(), schema);
        }

        /// <summary>
        /// Adapts the descriptor list without query options, so ReferenceFullDesktop keeps every
        /// column here. Only the fixed exclusions of the other subsets apply.
        /// </summary>
        internal static string GetTableDefinitionFromFieldDescriptors(CloudProjectSubset subset)
        {
            TableDescriptor tableDescriptor = TableDescriptor.GetTableDescriptor(subset);
            IEnumerable<ITableFieldDescriptor> tableFieldDescriptors = TableDescriptor.GetSubsetTableFieldDescriptors(subset, false, false);
            tableFieldDescriptors = AdaptTableFieldDescriptorsList(tableFieldDescriptors, subset);
            return GetTableDefinitionFromFieldDescriptors(tableDescriptor, tableFieldDescriptors);
        }

        /// <summary>
        /// Produces a comma-separated column list without a trailing comma. Example: an Id
        /// UniqueIdentifier field and a Title NVarChar field of length 0 give "[Id]
        /// UniqueIdentifier,[Title] NVarChar(max)". An empty field list gives an empty string.
        /// </summary>
        internal static string GetTableDefinitionFromFieldDescriptors(TableDescriptor tableDescriptor, IEnumerable<ITableFieldDescriptor> fieldDescriptors)
        {
            var tableDefinition = new StringBuilder();

            foreach (var fieldDescriptor in fieldDescriptors.Select(item => item))
            {
                var dbType = fieldDescriptor.SqlDbType;
                tableDefinition.Append($"[{fieldDescriptor.FieldName}] {dbType}");

                // Only VarChar and NVarChar get a size, and a length of zero or less becomes
                // (max). Char and NChar columns are written without a size here, unlike in
                // ToSqlServerFieldDefinition.
                if (dbType == SqlDbType.VarChar || dbType == SqlDbType.NVarChar)
                {
                    if (fieldDescriptor.SqlDbLength > 0)
                    {
                        tableDefinition.Append($"({fieldDescriptor.SqlDbLength})");
                    }
                    else
                    {
                        tableDefinition.Append("(max)");
                    }
                }

                tableDefinition.Append(",");
            }

            return tableDefinition.ToString().TrimEnd(',');
        }

        /// <summary>
        /// Descriptors are trimmed only for ReferenceFullDesktop. Subsets such as KnowledgeItemEdit
        /// keep the columns that AdaptTableFieldDescriptorsList would exclude for them.
        /// </summary>
        internal static string GetSelectStatementFromFieldDescriptors(string schema, CloudProjectSubset subset, BaseFullDesktopQueryOptions fullDesktopQueryOptions = null)
        {
            var tableDescriptor = TableDescriptor.GetTableDescriptor(subset);
            IEnumerable<ITableFieldDescriptor> fieldDescriptors = TableDescriptor.GetSubsetTableFieldDescriptors(subset, true, false);
            if (subset == CloudProjectSubset.ReferenceFullDesktop)
            {
                fieldDescriptors = AdaptTableFieldDescriptorsList(fieldDescriptors, subset, fullDesktopQueryOptions);
            }

            return GetSelectStatementFromFieldDescriptors(schema, tableDescriptor, fieldDescriptors, subset, fullDesktopQueryOptions);
        }

        /// <summary>
        /// Example: a non-virtual first field and a virtual second field give "SELECT
        /// a.&lt;sql1&gt;, &lt;sql2&gt; FROM [Schema].[&lt;table&gt;&lt;ext&gt;] AS a ". An empty
        /// descriptor list throws InvalidOperationException from First().
        /// </summary>
        internal static string GetSelectStatementFromFieldDescriptors(
            string schema,
            TableDescriptor tableDescriptor,
            IEnumerable<ITableFieldDescriptor> fieldDescriptors,
            CloudProjectSubset subset = CloudProjectSubset.Undefined,
            BaseFullDesktopQueryOptions baseFullDesktopQueryOptions = null)
        {
            var querySqlSb = new StringBuilder();
            // Virtual fields get no "a." prefix, so their GetSql text is written as it stands.
            // Non-virtual fields are qualified with the table alias a.
            querySqlSb.Append(fieldDescriptors.First().IsVirtual ? "SELECT " : "SELECT a.");
            querySqlSb.Append(PersistenceManager.ReplaceSchema(fieldDescriptors.First().GetSql(), schema));

            foreach (var fieldDescriptor in fieldDescriptors.Select(item => item).Skip(1))
            {
                querySqlSb.Append(fieldDescriptor.IsVirtual ? ", " : ", a.");
                querySqlSb.Append(PersistenceManager.ReplaceSchema(fieldDescriptor.GetSql(), schema));
            }

            // With null options, the conditional access yields null and the table name gets no
            // extension. The text ends with a space after the alias, so an appended clause needs
            // no leading space.
            querySqlSb.Append(PersistenceManager.ReplaceSchema($" FROM [Schema].[{tableDescriptor.TableName.ToString()}{baseFullDesktopQueryOptions?.InternalStatus.GetViewExtension()}] AS a ", schema));

            return querySqlSb.ToString();
        }

        /// <summary>
        /// Opens its own connection from the project's SQL Server settings with
        /// CancellationToken.None, so the token passed in is not used anywhere in this method. It
        /// returns the IDs of Location rows whose FullText column matches the search.
        /// </summary>
        public static async Task<IEnumerable<Guid>> ExecuteFullTextQueryAsync(string searchQuery, Project project, CancellationToken cancellationToken)
        {
            var result = new List<Guid>();
            using var connection = await project.DesktopProjectConfiguration.SqlServerProjectInfo.SqlServerInfo.CreateAndOpenConnectionAsync(CancellationToken.None);
            var tableName = "Location";


            using var command = (SqlCommand)connection.CreateCommand();
            // The command gets a timeout of 60 seconds.
            command.CommandTimeout = 60;
            try
            {
                
                // The search text is wrapped in double quotes, so CONTAINS treats it as one phrase
                // term. The text itself goes to the server as a parameter sized to the quoted
                // length.
                var searchQueryParameter = $"\"{searchQuery}\"";
                command.Parameters.Add("@QueryString", SqlDbType.NVarChar, searchQueryParameter.Length).Value = searchQueryParameter;
                command.CommandText = project.PersistenceManager.ReplaceSchema(
                                @$"select ID from [Schema].{tableName} (nolock)
                                    where contains([FullText], @QueryString)");
                  
                using var dataReader = await command.ExecuteReaderAsync();
                while (await dataReader.ReadAsync())
                {
                    var id = await dataReader.GetFieldValueAsync<Guid>(0);
                    result.Add(id);
                }
                return result;
            }
            catch (SqlException ea)
            {
                // A SqlException is reported to telemetry and not rethrown. The method then
                // returns whatever IDs were read before the error, which may be none. Exceptions
                // of any other type propagate to the caller.
                GarretraExceptionTelemetry garretraExceptionTelemetry = new GarretraExceptionTelemetry()
                {
                    Exception = ea,
                    SeverityLevel = GarretraApplicationInsights.SeverityLevel.Error
                };
                var connectionStringBuilder = new SqlConnectionStringBuilder(connection?.ConnectionString ?? string.Empty);
                // The Password key is removed from a copy of the connection string before it is
                // attached to the telemetry. The other keys and every parameter value, including
                // the search text, are attached as they are.
                connectionStringBuilder.Remove("Password");
                garretraExceptionTelemetry.Properties.Add("ConnectionString", connectionStringBuilder.ConnectionString);
                garretraExceptionTelemetry.Properties.Add("CommandText", command?.CommandText);
                garretraExceptionTelemetry.Properties.Add("ProjectKey", project?.Key);
                foreach (SqlParameter parameter in command.Parameters)
                {
                    garretraExceptionTelemetry.Properties.Add("Parameter: " + parameter.ParameterName, parameter.Value?.ToString());
                }
                GarretraApplicationInsights.Telemetry.TrackException(garretraExceptionTelemetry);
            }

            return result;
        }

        /// <summary>
        /// Returns false only for the listed subsets. Every other value, Undefined included, gives
        /// true.
        /// </summary>
        internal static bool IsTTQuery(CloudProjectSubset subset) => subset switch
        {
            CloudProjectSubset.GroupCore or
            CloudProjectSubset.GroupFull or
            CloudProjectSubset.ImportGroupCore or
            CloudProjectSubset.KeywordCore or
            CloudProjectSubset.KeywordFull or
            CloudProjectSubset.LibraryCore or
            CloudProjectSubset.LibraryFull or
            CloudProjectSubset.LocationAttachments or
            CloudProjectSubset.PeriodicalCore or
            CloudProjectSubset.PeriodicalFull or
            CloudProjectSubset.PersonCore or
            CloudProjectSubset.PersonFull or
            CloudProjectSubset.PublisherCore or
            CloudProjectSubset.PublisherFull or
            CloudProjectSubset.ReferenceAbstractToC or
            CloudProjectSubset.ReferenceShortTitle or
            CloudProjectSubset.TaskItemCore or
            CloudProjectSubset.TaskItemFull => false,
            _ => true,
        };

        /// <summary>
        /// True for null, for DBNull.Value, and for any object whose ToString() is empty. That
        /// includes an empty string.
        /// </summary>
        internal static bool IsNull(object item) => item == DBNull.Value || item == null || item.ToString() == string.Empty;
        #endregion Methods

        #region Extension Methods

        /// <summary>
        /// Splits the input on single spaces and matches the first part, ignoring case, against
        /// fieldNames. The result uses the field name as spelled in fieldNames. Example: "title
        /// DESC" with fieldNames ["Title"] and alias "a" returns ("a.Title", "DESC"), with the
        /// direction in its original casing. Unknown fields, other directions and more than two
        /// parts (double spaces included) return (null, null).
        /// </summary>
        internal static (string orderBy, string sortOrder) GetOrderByValues(string orderBy, IEnumerable<string> fieldNames, string alias = "")
        {
            if (string.IsNullOrEmpty(orderBy))
            {
                return new(null, null);
            }

            var orderByParts = orderBy.Split(' ');
            var field = fieldNames.FirstOrDefault(f => string.Equals(orderByParts[0], f, System.StringComparison.OrdinalIgnoreCase));
            if (string.IsNullOrEmpty(field))
            {
                return new(null, null);
            }

            var orderByField = string.IsNullOrEmpty(alias) ? field : $"{alias}.{field}";

            if (orderByParts.Count() == 2)
            {
                if (orderByParts[1].Equals("asc", System.StringComparison.OrdinalIgnoreCase) ||
                    orderByParts[1].Equals("desc", System.StringComparison.OrdinalIgnoreCase))
                {
                    if (string.Equals(field, nameof(Reference.DateForSorting), System.StringComparison.OrdinalIgnoreCase) && orderByParts[1].Equals("asc", System.StringComparison.OrdinalIgnoreCase))
                    {
                        // In an ascending order we will have null values first.
                        // But we want them at the end, since they should be the least important.
                        orderByField = $"ISNULL({orderByField}, '9999-12-31T23:59:00')";
                    }

                    return (orderByField, orderByParts[1]);
                }
            }
            else if (orderByParts.Count() == 1)
            {
                // With no direction given, DateForSorting is wrapped in ISNULL as well, matching
                // the ascending case, since the caller's default order is taken to be ascending.
                if (string.Equals(field, nameof(Reference.DateForSorting), System.StringComparison.OrdinalIgnoreCase))
                {
                    // In an ascending order we will have null values first.
                    // But we want them at the end, since they should be the least important.
                    orderByField = $"ISNULL({orderByField}, '9999-12-31T23:59:00')";
                }

                return (orderByField, null);
            }

            return (null, null);
        }

        /// <summary>
        /// Maps six CLR types to SQL types, with nullable DateTime handled like DateTime. Any other
        /// type, including other nullable value types, throws NotImplementedException.
        /// </summary>
        internal static SqlDbType ToSqlDbType(this Type type)
        {
            switch (type)
            {
                case Type pt when type == typeof(string): return SqlDbType.NVarChar;
                case Type pt when pt == typeof(DateTime) || pt == typeof(DateTime?): return SqlDbType.DateTime2;
                case Type pt when pt == typeof(bool): return SqlDbType.Bit;
                case Type pt when pt == typeof(int): return SqlDbType.Int;
                case Type pt when pt == typeof(long): return SqlDbType.BigInt;
                case Type pt when pt == typeof(Guid): return SqlDbType.UniqueIdentifier;
                default: throw new NotImplementedException("ToSqlDbType is not implemented for Type " + type.Name + ".");
            }
        }

        /// <summary>
        /// DateTime2 always gets precision 7. For the four character types, a length of -1 gives
        /// "(max)" and any other value is written as given, so 0 gives "(0)". Every other type
        /// returns just its enum name.
        /// </summary>
        public static string ToSqlServerFieldDefinition(this SqlDbType dbType, int length)
        {
            switch (dbType)
            {
                case SqlDbType sqlDbType when sqlDbType == SqlDbType.DateTime2:
                    {
                        return $"{dbType} (7)";
                    }

                case SqlDbType sqlDbType when sqlDbType == SqlDbType.VarChar || sqlDbType == SqlDbType.NVarChar || sqlDbType == SqlDbType.Char || sqlDbType == SqlDbType.NChar:
                    {
                        if (length == -1)
                        {
                            return $"{dbType} (max)";
                        }
                        else
                        {
                            return $"{dbType} ({length})";
                        }
                    }
            }

            return dbType.ToString();
        }

        /// <summary>
        /// True only for Nullable&lt;DateTime&gt;; a plain DateTime gives false.
        /// </summary>
        internal static bool IsTypeDateTimeNullable(this System.Type type)
        {
            return type == typeof(DateTime?);
        }
        #endregion
    }
}
