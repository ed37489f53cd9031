/*
 * Builds PostgreSQL script text to create schemas and to insert, update or upsert lists of
 * entities, and sends each script as one string through the connector client. The item type's
 * table descriptor decides the table, the columns and the key columns. ConvertToPostgreSqlValue
 * renders each field value as a SQL literal. Tables outside the common schema are qualified with
 * the schema given at construction and get an extra ProjectKey column or condition. ExecStatement
 * sends every script and retries a failed call once before it records and rethrows the exception.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.DataExchange.Export.Connector;
using ZenlaNia.Citavi.Metadata;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using ZenlaNia.Citavi.Persistence.SqlScripts.SQL_Postgres;

namespace ZenlaNia.Citavi.Persistence.Save
{
    class GrpcSaver
    {
        /// <summary>
        /// Marker in the INSERT template, which is built once per batch; each item's comma-joined
        /// literals replace it, so the column list is rendered only once.
        /// </summary>
        private const string ValuesPlaceholder = "_values_placeholder_";
        private const string ProjectKeyFieldName = "ProjectKey";

        private string _grpcServGrpcServerAddress;
        private string _schema;
        private IConnectorClient _connectorClient;
        /// <summary>
        /// With the value 1, ExecStatement makes at most two attempts: the call with retryIndex 0
        /// fails, the call with retryIndex 1 runs, and a failure of that second call is thrown.
        /// </summary>
        private int _execStatementMaxRetryCount = 1;

        public GrpcSaver(string schema)
        {
            // ConfigurationManager.AppSettings returns null when the key is missing.
            _grpcServGrpcServerAddress = ConfigurationManager.AppSettings["GrpcServerAddress"];
            _schema = schema;
        }

        /// <summary>
        /// ExecStatement sends every script through the connector client passed here.
        /// </summary>
        public GrpcSaver(IConnectorClient connectorClient, string schema)
        {
            _grpcServGrpcServerAddress = ConfigurationManager.AppSettings["GrpcServerAddress"];
            _schema = schema;
            _connectorClient = connectorClient;
        }

        /// <summary>
        /// Renders the schema-creation template for this saver's schema and runs the resulting text
        /// as a single call.
        /// </summary>
        public async Task CreateProjectSchema()
        {
            var createSchemaScript = new CreateProjectSchema(_schema);
            await ExecStatement(createSchemaScript.TransformText());
        }

        public async Task CreatePublicSchema()
        {
            var script = new CreatePublicSchema();
            await ExecStatement(script.TransformText());
        }

        /// <summary>
        /// Puts one INSERT per item into a single script and sends the whole batch in one call. An
        /// empty list, or a type with no insert fields, sends nothing.
        /// </summary>
        public async Task InsertAsync<T>(List<T> items, string projectKey) where T : class
        {
            if(!items.Any())
            {
                return;
            }

            var tableDescriptor = TableDescriptor.GetTableDescriptor(typeof(T));
            var fieldDescriptors = tableDescriptor.GetInsertTableFieldDescriptors<T>(DatabaseType.HSQLDB).ToList();

            if (!fieldDescriptors.Any())
            {
                return;
            }

            var statements = new StringBuilder();
            var postgreSqlInsert = GeneratePostgreSqlInsert(tableDescriptor, fieldDescriptors);

            foreach (var item in items)
            {
                var values = new List<string>();

                foreach (var fieldDescriptor in fieldDescriptors)
                {
                    var value = fieldDescriptor.GetValueForDb(item);
                    values.Add(ConvertToPostgreSqlValue(fieldDescriptor.SqlDbType, value));
                }

                if (!tableDescriptor.IsCommonSchema)
                {
                    // ProjectKey is added last, matching the column order that
                    // GeneratePostgreSqlInsert uses. A null key yields the literal ''.
                    values.Add("'"+projectKey?.Replace("'", "''")+"'");
                }
                // For example, the template "INSERT INTO s.XTable (A, B,ProjectKey) values
                // (_values_placeholder_)" becomes "... values ('a',1,'p');" for one item.
                statements.AppendLine(postgreSqlInsert.Replace(ValuesPlaceholder, string.Join(",", values))+";");
            }

            await ExecStatement(statements.ToString());
        }

        public async Task UpdateAsync<T>(List<T> items, string projectKey) where T : class
        {
            if (!items.Any())
            {
                return;
            } 

            var tableDescriptor = TableDescriptor.GetTableDescriptor(typeof(T));
            var fieldDescriptors = tableDescriptor.GetUpdateTableFieldDescriptors<T>(tableDescriptor, DatabaseType.HSQLDB).ToList();

            if (!fieldDescriptors.Any())
            {
                return;
            }

            var idFieldDescriptors = tableDescriptor.GetIDFieldDescriptors<T>().ToList();
            // Key columns are removed from the SET list because they appear in the WHERE clause
            // instead.
            fieldDescriptors = fieldDescriptors.Where(u => !idFieldDescriptors.Exists(i => i.FieldName == u.FieldName)).ToList();

            var statements = new StringBuilder();

            foreach (var item in items)
            {
                var statement = GeneratePostgreSqlUpdate(tableDescriptor, fieldDescriptors, idFieldDescriptors, item);
                if (!tableDescriptor.IsCommonSchema)
                {
                    // The ProjectKey condition limits the update to this project's row when other
                    // projects have rows with the same key values. The semicolon ends each
                    // statement in the batch.
                    statement += " AND ProjectKey = '" + projectKey?.Replace("'", "''") + "';";
                }
                else
                {
                    statement += ";";
                }
                statements.AppendLine(statement);
            }

            await ExecStatement(statements.ToString());
        }

        /// <summary>
        /// Upserts each item: an INSERT followed by ON CONFLICT DO UPDATE on the key columns, so an
        /// existing row is overwritten rather than rejected. When the default projectKey is used,
        /// non-common tables get ProjectKey ''.
        /// </summary>
        public async Task InsertOrUpdateAsync<T>(List<T> items, string projectKey = "") where T : class
        {
            if (!items.Any())
            {
                return;
            }
            var tableDescriptor = TableDescriptor.GetTableDescriptor(typeof(T));
            var fieldDescriptors = tableDescriptor.GetInsertTableFieldDescriptors<T>(DatabaseType.HSQLDB).ToList();

            if (!fieldDescriptors.Any())
            {
                return;
            }

            var updateFieldDescriptors = tableDescriptor.GetUpdateTableFieldDescriptors<T>(tableDescriptor, DatabaseType.HSQLDB).ToList();
            var idFieldDescriptors = tableDescriptor.GetIDFieldDescriptors<T>().ToList();
            // Key columns are left out of DO UPDATE SET; they only name the conflict target.
            updateFieldDescriptors = updateFieldDescriptors.Where(u => !idFieldDescriptors.Exists(i => i.FieldName == u.FieldName)).ToList();

            var statements = new StringBuilder();
            var postgreSqlInsert = GeneratePostgreSqlInsert(tableDescriptor, fieldDescriptors);

            foreach (var item in items)
            {
                var values = new List<string>();
                foreach (var fieldDescriptor in fieldDescriptors)
                {
                    var value = fieldDescriptor.GetValueForDb(item);
                    values.Add(ConvertToPostgreSqlValue(fieldDescriptor.SqlDbType, value));
                }
                
                if (!tableDescriptor.IsCommonSchema)
                {
                    values.Add("'" + projectKey?.Replace("'", "''") +"'");
                }
                // The conflict clause is rendered per item because its SET values come from that
                // item.
                var postgreSqlUpdate = GeneratePostgreSqlUpdateOnConflict(tableDescriptor, updateFieldDescriptors, idFieldDescriptors, item);
                statements.AppendLine(postgreSqlInsert.Replace(ValuesPlaceholder, string.Join(",", values)) + " "+ postgreSqlUpdate +";");
            }

            await ExecStatement(statements.ToString());
        }

        /// <summary>
        /// Lists the column names in descriptor order and leaves the values as the placeholder.
        /// ProjectKey is placed last, which matches where the callers append its value.
        /// </summary>
        private string GeneratePostgreSqlInsert<T>(TableDescriptor tableDescriptor, List<ITableFieldDescriptor<T>> fieldDescriptors)
        {
            var statement = new StringBuilder();
            if (!tableDescriptor.IsCommonSchema)
            {
                statement.AppendFormat("INSERT INTO {0}.{1}Table (", _schema, tableDescriptor.TableName);
            } 
            else
            {
                statement.AppendFormat("INSERT INTO {0}Table (", tableDescriptor.TableName);
            }
            statement.Append(string.Join(", ", fieldDescriptors.Select(fieldDescriptor => ConvertToPostgreSqlColumnName(fieldDescriptor.FieldName))));
            if (!tableDescriptor.IsCommonSchema)
            {
                statement.Append(",ProjectKey) values ("+ValuesPlaceholder+")");
            }
            else
            {
                statement.Append(") values ("+ ValuesPlaceholder + ")");
            }

            return statement.ToString();
        }

        /// <summary>
        /// Builds the update for one item: every non-key field is assigned its value, and the WHERE
        /// clause joins the key columns with AND. The caller appends the ProjectKey condition or
        /// the closing semicolon.
        /// </summary>
        private string GeneratePostgreSqlUpdate<T>(TableDescriptor tableDescriptor, List<ITableFieldDescriptor<T>> fieldDescriptors, List<ITableFieldDescriptor<T>> idFieldDescriptors, T item)
        {
            var statement = new StringBuilder();
            // Like the INSERT, the schema is omitted for common-schema tables.
            if (!tableDescriptor.IsCommonSchema)
            {
                statement.AppendFormat("UPDATE {0}.{1}Table SET ", _schema, tableDescriptor.TableName);
            }
            else
            {
                statement.AppendFormat("UPDATE {0}Table SET ", tableDescriptor.TableName);
            }
            statement.Append(string.Join(", ", fieldDescriptors.Select(f => ConvertToPostgreSqlColumnName(f.FieldName) + " = " + ConvertToPostgreSqlValue(f.SqlDbType, f.GetValueForDb(item)))));
            statement.Append(" WHERE ");
            statement.Append(string.Join(" AND ", idFieldDescriptors.Select(f => ConvertToPostgreSqlColumnName(f.FieldName) + " = " + ConvertToPostgreSqlValue(f.SqlDbType, f.GetValueForDb(item)))));
            return statement.ToString();
        }

        /// <summary>
        /// PostgreSQL accepts this ON CONFLICT target only when a unique index or constraint covers
        /// exactly these columns: the key columns, plus ProjectKey outside the common schema.
        /// </summary>
        private string GeneratePostgreSqlUpdateOnConflict<T>(TableDescriptor tableDescriptor, List<ITableFieldDescriptor<T>> fieldDescriptors, List<ITableFieldDescriptor<T>> idFieldDescriptors, T item)
        {
            var statement = new StringBuilder();
            var idFieldPerformanceArr = idFieldDescriptors.Select(i => ConvertToPostgreSqlColumnName(i.FieldName));
            if (!tableDescriptor.IsCommonSchema)
            {
                statement.Append("ON CONFLICT (" + string.Join(",", idFieldPerformanceArr) + ", ProjectKey) DO UPDATE SET ");
            }
            else
            {
                statement.Append("ON CONFLICT (" + string.Join(",", idFieldPerformanceArr) + ") DO UPDATE SET ");
            }

            // DO UPDATE SET needs at least one assignment. When every field is a key column, the
            // else branch writes InternalStatus = 0 instead.
            if (fieldDescriptors.Any())
            {
                statement.Append(string.Join(", ", fieldDescriptors.Select(f => ConvertToPostgreSqlColumnName(f.FieldName) + " = " + ConvertToPostgreSqlValue(f.SqlDbType, f.GetValueForDb(item)))));
            }
            else
            {
                //No NonKey Fields available
                statement.Append("InternalStatus = 0");
            }

            return statement.ToString();
        }

        /// <summary>
        /// A field named Index becomes the column ItemIndex. Every other field uses its enum member
        /// name unchanged.
        /// </summary>
        private string ConvertToPostgreSqlColumnName(Enum fieldName)
        {
            if(fieldName.ToString() == "Index")
            {
                return $"Item{fieldName}";
            }

            return fieldName.ToString();
        }

        /// <summary>
        /// Chooses the literal form by SqlDbType. Text-like and unlisted types become single-quoted
        /// strings with embedded quotes doubled, so O'Brien becomes 'O''Brien'. Date types give
        /// NULL for a null or empty value. Bit gives true or false, and the integer types give bare
        /// numbers.
        /// </summary>
        private string ConvertToPostgreSqlValue(SqlDbType dbType, object value)
        {
            var result = "";
            switch (dbType)
            {
                case SqlDbType.NChar:
                case SqlDbType.NVarChar:
                case SqlDbType.UniqueIdentifier:
                    result = "'" + value.ToString().Replace("'", "''") + "'";
                    break;
                case SqlDbType.Char:
                case SqlDbType.NText:
                case SqlDbType.Text:
                case SqlDbType.Xml:
                case SqlDbType.VarChar:
                case SqlDbType.Time:
                case SqlDbType.DateTimeOffset:
                    result = "'" + value.ToString().Replace("'", "''") + "'";
                    break;
                case SqlDbType.DateTime:
                case SqlDbType.Date:
                case SqlDbType.DateTime2:
                    // A null or empty date is written as NULL rather than as an empty string
                    // literal.
                    if (value == null || value.ToString().Equals(""))
                    {
                        result = "NULL";
                        break;
                    }
                    result = "'" + value.ToString().Replace("'", "''") + "'";
                    break;
                case SqlDbType.Bit:
                    try
                    {
                        result = Convert.ToBoolean(value) ? "true" : "false";
                    }
                    catch
                    {
                        // A value that Convert.ToBoolean cannot convert, such as the string "yes",
                        // is written as false rather than failing the whole batch.
                        result = "false";
                    }
                    break;
                case SqlDbType.BigInt:
                case SqlDbType.Int:
                case SqlDbType.SmallInt:
                case SqlDbType.TinyInt:
                    if(value is Enum)
                    {
                        // For an int-based enum, GetHashCode returns the member's numeric value,
                        // so a member with value 3 is written as 3.
                        result = value.GetHashCode().ToString();
                    } 
                    else
                    {
                        // Values that do not parse as a 64-bit integer are written as 0.
                        if (Int64.TryParse(value.ToString(), out var numVal))
                        {
                            // Parsing and reprinting drops formatting, so " 42" is written as 42.
                            result = numVal.ToString();
                        } 
                        else
                        {
                            result = "0";
                        }
                    }
                    break;
                default:
                    result = "'" + value.ToString().Replace("'", "''") + "'";
                    break;

            }

            if (!string.IsNullOrEmpty(result))
            {
               return result;
            }

            return "''";
        }

        /// <summary>
        /// Retries recursively until retryIndex reaches the maximum; only the last failure is
        /// tracked and then thrown, so the caller sees that the rows were not written. A null
        /// reply, which is how the connector client reports a failed call, counts as a failure.
        /// </summary>
        private async Task<Qsrmessage.QueryReply> ExecStatement(string sqlMessage, int retryIndex = 0)
        {
            try
            {
                // The ?? turns a null reply into an exception, so a null reply goes through the
                // same catch and retry path as a thrown error.
                return await _connectorClient.ExecStatementAsync(sqlMessage) ?? throw new InvalidOperationException("The connector did not execute the statement.");
            }
            catch (Exception e)
            {
                if (retryIndex == _execStatementMaxRetryCount)
                {
                    e.TrackException();
                    // The bare throw rethrows the caught exception and keeps its original stack
                    // trace.
                    throw;
                }
                else
                {
                    // The retry resends the identical text, which means the whole batch is sent
                    // again, not just one statement.
                    return await ExecStatement(sqlMessage, retryIndex + 1);
                }
            }
        }
    }
}
