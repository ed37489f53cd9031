/*
 * Upgrades one project schema in SQL Server, one version step at a time, from the version stored
 * in its DBVersion table up to 6.0.3, then empties the Changeset table. ConvertAsync either reuses
 * a command supplied through the constructor or opens its own connection inside a serializable
 * transaction scope, and both paths hand off to RunCommandAsync. RunCommandAsync reads the current
 * version and service release once, then walks a chain of if-blocks in ascending order. Each block
 * matches exactly one version, applies its DDL and data rewrites, stores the next version and
 * moves the local variables on so the following block can match. Every statement shares the single
 * Command, whose CommandText and Parameters are replaced between statements, so nothing else may
 * run on it during an upgrade.
 */
using Microsoft.Data.SqlClient;
using Newtonsoft.Json;
using ZenlaNia.Azure;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Persistence.SqlScripts.SQL_Server.ConversionScripts;
using ZenlaNia.Citavi.Persistence.SqlScripts.SQL_Server.ConversionScripts.Citavi6;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Logging;
using ZenlaNia.Pdf.Analysis;
using ZenlaNia.Security;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Transactions;

namespace ZenlaNia.Citavi.Persistence
{
    /// <summary>
    /// Holds either a caller-owned command or a connection string, depending on the constructor
    /// used. ConvertAsync chooses its path by whether Command is null. The attribute only hides the
    /// class from editor completion; it stays public.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class SqlServerProjectConverter
    {
        /// <summary>
        /// Ambient mode: the caller owns the command, its connection and any transaction.
        /// ConvertAsync runs the steps on this command directly and never opens, commits or
        /// disposes anything. ConnectionString stays null.
        /// </summary>
        public SqlServerProjectConverter(DbCommand command, string schema)
        {
            Command = command;
            Schema = schema;
        }
        /// <summary>
        /// Self-contained mode: Command stays null until ConvertAsync creates it from a connection
        /// it opens with this string. Schema names the database schema whose tables are upgraded.
        /// </summary>
        public SqlServerProjectConverter(string connectionString, string schema)
        {
            ConnectionString = connectionString;
            Schema = schema;
        }

        /// <summary>
        /// Queries sys.columns for the column on [Schema].[tableName] and returns true only when a
        /// row comes back. Only an SqlCommand can take the typed NVarChar parameters used here, so
        /// any other DbCommand gets false, which the caller treats as an absent column.
        /// </summary>
        private async Task<bool> CheckColumnExistsAsync(string tableName, string columnName)
        {
            if (Command is not SqlCommand sqlCommand)
            {
                return false;
            }

            // Parameter sizes equal the exact text lengths. For the table name, the 5 extra
            // characters cover the two pairs of brackets and the dot: schema "p1" and table
            // "EntityLink" give "[p1].[EntityLink]", which is 2 + 10 + 5 = 17 characters.
            var columnParam = sqlCommand.Parameters.Add("@ColumnName", SqlDbType.NVarChar, columnName.Length);
            columnParam.Value = columnName;
            var tableParam = sqlCommand.Parameters.Add("@TableName", SqlDbType.NVarChar, Schema.Length + tableName.Length + 5);
            tableParam.Value = $"[{Schema}].[{tableName}]";

            // Object_ID resolves the bracketed two-part name to the table's id. If the table does
            // not exist it yields NULL, the WHERE clause matches nothing and the check returns
            // false.
            sqlCommand.CommandText = @"SELECT 1 FROM sys.columns WHERE Name = @ColumnName AND Object_ID = Object_ID(@TableName)";
            // ExecuteScalarAsync returns null when no row matches, so this comparison turns "row
            // found" into true.
            var columnCheckResult = await Command.ExecuteScalarAsync() != null;

            // Both parameters are removed again because the command is shared. Leaving them would
            // send stray @ColumnName and @TableName parameters with every later statement.
            sqlCommand.Parameters.Remove(columnParam);
            sqlCommand.Parameters.Remove(tableParam);

            return columnCheckResult;
        }

        /// <summary>
        /// Handed to every ExecuteNonQueryAndLogAsync call in the steps and read at each call, so
        /// it has to be set before ConvertAsync to take effect.
        /// </summary>
        public BatchLogger BatchLogger { get; set; }

        /// <summary>
        /// Shared by every step and by both helper methods. In self-contained mode ConvertAsync
        /// assigns the command it creates and disposes it when its using block ends. The property
        /// keeps that reference afterwards, so on a later ConvertAsync call on the same instance
        /// Command is no longer null.
        /// </summary>
        public System.Data.Common.DbCommand Command { get; private set; }

        /// <summary>
        /// Set only by the string constructor and read once by ConvertAsync to open the connection.
        /// </summary>
        public string ConnectionString { get; private set; }

        /// <summary>
        /// Unquoted schema name. Inline SQL quotes it through QuoteName, while the generated script
        /// classes receive the raw name.
        /// </summary>
        public string Schema { get; private set; }

        /// <summary>
        /// Convenience overload with no cancellation and a null progress handler.
        /// </summary>
        public Task ConvertAsync()
        {
            return ConvertAsync(CancellationToken.None, null);
        }

        /// <summary>
        /// Chooses between the caller's command and a connection of its own. In both cases
        /// RunCommandAsync does the upgrade work.
        /// </summary>
        public async Task ConvertAsync(CancellationToken cancellationToken, IProgress<int> progressHandler)
        {
            // Command is already set if this is an ambient command
            if (Command != null)
            {
                // Returns straight after the steps. No transaction is created or completed on this
                // path, so committing or rolling back is up to whoever owns the command.
                await RunCommandAsync(cancellationToken, progressHandler);
                return;
            }

            // The connection string is rebuilt with PasswordHandling.Include, so the password is
            // part of the string used to open the connection.
            var sqlConnectionStringBuilder = new CitaviSqlConnectionStringBuilder(ConnectionString);
            // The scope is opened before the connection, which is the order in which a connection
            // opened inside an ambient System.Transactions scope joins it. Serializable isolation
            // holds the locks on everything the steps read and change until the scope ends.
            using (var transaction = GarretraTransaction.CreateTransactionScope(DatabaseType.SQL_Server, TransactionScopeOption.Required, System.Transactions.IsolationLevel.Serializable))
            using (var connection = await GarretraSqlConnection.CreateAndOpenAsync(sqlConnectionStringBuilder.ToString(false, PasswordHandling.Include), cancellationToken))
            {
                // The new command is stored in the Command property because RunCommandAsync and
                // both helpers read that property rather than taking a parameter.
                using (Command = connection.CreateCommand())
                {
                    await RunCommandAsync(cancellationToken, progressHandler);
                }

                // Complete is reached only if every step finished without throwing. An exception
                // or a cancellation skips it, and disposing the uncompleted scope then rolls back
                // all steps together, including the schema changes.
                transaction.Complete();
            }
        }

        /// <summary>
        /// Each block tests for exactly one (version, service release) pair. The blocks must
        /// therefore stay in ascending order, and each must set version and serviceRelease to the
        /// pair the next block expects. A database already at 6.0.3, or at any version without a
        /// block, matches nothing and only the Changeset truncation at the end runs.
        /// </summary>
        private async Task RunCommandAsync(CancellationToken cancellationToken, IProgress<int> progressHandler)
        {
            // Version and service release are read once, at the start. After that, only the local
            // variables track progress; the blocks after the first also write their target into
            // DBVersion, so the table and the locals stay in step.
            var projectVersion = new SqlServerProjectVersion(Command, Schema);
            var version = projectVersion.Version;
            var serviceRelease = projectVersion.ServiceRelease;
            // Quoted once here and reused in every inline statement below.
            var schemaQuoted = Schema.QuoteName();

        #region 5.3.0.0
            // Runs a generated script split into batches on GO separators. GO is not a SQL
            // statement and cannot be sent inside one command text.
            if (version == new Version(5, 3, 0) && serviceRelease == 0)
            {
                var trans = new SqlServer_Convert_530_531(Schema);
                // Splitting can leave empty or whitespace-only pieces, for example before the
                // first GO or after the last. These are skipped below but still counted in index,
                // so the progress figure reaches 100 on the last piece.
                var commands = SqlServerProjectCreator.GORegex.Split(trans.TransformText());
                int index = 0;
                foreach (var cmd in commands)
                {
                    index++;
                    if (string.IsNullOrWhiteSpace(cmd))
                    {
                        continue;
                    }

                    // Cancellation is checked only between batches; a batch that has already been
                    // sent runs to its end.
                    cancellationToken.ThrowIfCancellationRequested();

                    Command.CommandText = cmd;
                    await Command.ExecuteNonQueryAsync();

                    // Reports the share of pieces handled so far. With 8 pieces, the third reports
                    // 3 * 100 / 8 = 37 after integer division, and the last reports 100. Only this
                    // first step reports progress.
                    progressHandler.ReportSafe(index * 100 / commands.Length);
                }

                // The local version is moved on here so the 5.3.1 sr0 block runs next.
                version = new Version(5, 3, 1);
                serviceRelease = 0;
            }
        #endregion

        #region 5.3.1 sr0
            if (version == new Version(5, 3, 1) && serviceRelease == 0)
            {
                // Inconsistent dot/comma annotations in the same project
                Command.CommandText = $"update {schemaQuoted}.Annotation set Quads = replace(Quads, ',', '.');";
                // This call, like the DBVersion updates throughout, passes CancellationToken.None,
                // so the caller's token does not cut these statements short.
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);

                // Storing the new service release right after the data change keeps DBVersion
                // matched to the work done so far. This matters in ambient mode, where no
                // transaction is created here.
                Command.CommandText = $"update {schemaQuoted}.[DBVersion] set [Version] = '5.3.1', [ServiceRelease] = 1";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);

                version = new Version(5, 3, 1);
                serviceRelease = 1;
            }
        #endregion

        #region 5.3.1 sr1
            // Clears ReservedData on every Location row; there is no WHERE clause.
            if (version == new Version(5, 3, 1) && serviceRelease == 1)
            {
                // Caching was removed from the Location entity
                Command.CommandText = $"update {schemaQuoted}.Location set ReservedData = null;";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);

                Command.CommandText = $"update {schemaQuoted}.[DBVersion] set [Version] = '5.3.1', [ServiceRelease] = 2";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);

                version = new Version(5, 3, 1);
                serviceRelease = 2;
            }
        #endregion

        #region 5.3.1 sr2
            // The new NOT NULL column carries the named default constraint, so existing rows get
            // 0. SQL Server rejects adding a NOT NULL column without a default to a table that has
            // rows.
            if (version == new Version(5, 3, 1) && serviceRelease == 2)
            {
                 // Caching for the Group DisplayType
                Command.CommandText = $"alter table {schemaQuoted}.[Group] add DisplayType int not null constraint DF_Group_DisplayType default 0;";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);

                Command.CommandText = $"update {schemaQuoted}.[DBVersion] set [Version] = '5.3.2', [ServiceRelease] = 0";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);

                version = new Version(5, 3, 2);
                serviceRelease = 0;
            }
        #endregion

        #region 5.3.2 sr0
            // A nullable nvarchar(max) column needs no default; existing import groups get NULL.
            if (version == new Version(5, 3, 2) && serviceRelease == 0)
            {
                // Added Source to ImportGroup
                Command.CommandText = $"alter table {schemaQuoted}.[ImportGroup] add Source nvarchar(max);";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);

                Command.CommandText = $"update {schemaQuoted}.[DBVersion] set [Version] = '5.3.3', [ServiceRelease] = 0";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);

                version = new Version(5, 3, 3);
                serviceRelease = 0;
            }
        #endregion

        #region 5.3.3 sr0 -> 5.8.0 sr0
            // Creates the ChangesetConstraint table, then rewrites stored addresses of locations,
            // reference covers and knowledge items into JSON through LinkedResource.ConvertToJson.
            // Each pass reads all rows before any update, because the shared command cannot run
            // another statement while its reader is open.
            if (version == new Version(5, 3, 3) && serviceRelease == 0)
            {
                // The admin-wide shared attachments folder takes priority. The per-project setting
                // is read only when that folder is empty.
                string attachmentPath = null;

                if (!string.IsNullOrEmpty(AdminSettings.SharedAttachmentsFolder))
                {
                    attachmentPath = AdminSettings.SharedAttachmentsFolder;
                }

                if (string.IsNullOrEmpty(attachmentPath))
                {
                    // Reads the project's own attachments folder setting from ProjectSettings.
                    Command.CommandText = $"select Value from {schemaQuoted}.[ProjectSettings] where [Key] = 'ProjectSettings_AttachmentsFolderPath_1'";
                    try
                    {
                        using (var rdr = await Command.ExecuteReaderAsync())
                        {
                            // If no setting row exists or its value is NULL, GetString throws. The
                            // catch wraps that error with the schema name, so the step fails
                            // instead of continuing without a path.
                            await rdr.ReadAsync();
                            attachmentPath = rdr.GetString(0);
                        }
                    }
                    catch(Exception e)
                    {
                        throw new Exception($"Error while reading attachment path for project \"{Schema}\"", e);
                    }
                }

                // Add ChangesetConstraint Table
                Command.CommandText = $"create table {schemaQuoted}.[ChangesetConstraint] ([IntID] BIGINT IDENTITY(1, 1) CONSTRAINT PK_ChangesetConstraint PRIMARY KEY CLUSTERED, [Number] BIGINT NOT NULL constraint UQ_Changeset unique);";
                // Number is unique through UQ_Changeset, so inserting the same number twice fails.
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);

                // Maps row ID to the converted address. The same dictionary serves all three
                // tables and is cleared between them.
                var newValues = new Dictionary<Guid, string>();

                // Empty and NULL addresses are filtered out in SQL, so ConvertToJson only receives
                // non-empty text.
                Command.CommandText = $"select ID, Address, LocationType from {schemaQuoted}.Location where (Address is not null and Address <> '')";

                using (var rdr = await Command.ExecuteReaderAsync())
                {
                    while (await rdr.ReadAsync())
                    {
                        // Location rows pass their own stored LocationType together with the
                        // attachments path found above.
                        newValues.Add(rdr.GetGuid(0), LinkedResource.ConvertToJson(rdr.GetString(1), (LocationType)rdr.GetInt32(2), attachmentPath));
                    }
                }

                foreach (var newValue in newValues)
                {
                    // Clearing first keeps exactly one @ID and one @Address on the command for
                    // each row's update.
                    Command.Parameters.Clear();
                    Command.CommandText = $"UPDATE {schemaQuoted}.Location SET Address = @Address where ID = @ID";
                    Command.AddParameterWithValue("@ID", newValue.Key);
                    Command.AddParameterWithValue("@Address", newValue.Value);
                    await Command.ExecuteNonQueryAsync();
                }

                newValues.Clear();
                Command.CommandText = $"select ID, CoverPath from {schemaQuoted}.Reference where (CoverPath is not null and CoverPath <> '')";

                using (var rdr = await Command.ExecuteReaderAsync())
                {
                    while (await rdr.ReadAsync())
                    {
                        // Cover paths are always converted as LocationType.ElectronicAddress and
                        // without an attachments path.
                        newValues.Add(rdr.GetGuid(0), LinkedResource.ConvertToJson(rdr.GetString(1), LocationType.ElectronicAddress, null));
                    }
                }

                foreach (var newValue in newValues)
                {
                    Command.Parameters.Clear();
                    Command.CommandText = $"UPDATE {schemaQuoted}.Reference SET CoverPath = @Address where ID = @ID";
                    Command.AddParameterWithValue("@ID", newValue.Key);
                    Command.AddParameterWithValue("@Address", newValue.Value);
                    await Command.ExecuteNonQueryAsync();
                }

                newValues.Clear();
                Command.CommandText = $"select ID, Address from {schemaQuoted}.KnowledgeItem where (Address is not null and Address <> '')";

                using (var rdr = await Command.ExecuteReaderAsync())
                {
                    while (await rdr.ReadAsync())
                    {
                        // Knowledge item addresses are also treated as electronic addresses but,
                        // unlike covers, receive the attachments path.
                        newValues.Add(rdr.GetGuid(0), LinkedResource.ConvertToJson(rdr.GetString(1), LocationType.ElectronicAddress, attachmentPath));
                    }
                }

                foreach (var newValue in newValues)
                {
                    Command.Parameters.Clear();
                    Command.CommandText = $"UPDATE {schemaQuoted}.KnowledgeItem SET Address = @Address where ID = @ID";
                    Command.AddParameterWithValue("@ID", newValue.Key);
                    Command.AddParameterWithValue("@Address", newValue.Value);
                    await Command.ExecuteNonQueryAsync();
                }

                // Update DBVersion
                Command.CommandText = $"update {schemaQuoted}.[DBVersion] set [Version] = '5.8.0', [ServiceRelease] = 0";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);

                // This single step jumps from 5.3.3 straight to 5.8.0; there are no blocks for the
                // versions in between.
                version = new Version(5, 8, 0);
                serviceRelease = 0;
            }
        #endregion

        #region 5.8.0 sr0 -> 5.8.1 sr0
            // Replaces boolean "is complex" flags with tinyint complexity levels: false becomes 1
            // and true becomes 2. A NULL flag fails the "= 0" test and also becomes 2. For each
            // column the order is add, copy, drop the default constraint, drop the column, because
            // SQL Server refuses to drop a column that still has a default constraint bound to it.
            if (version == new Version(5, 8, 0) && serviceRelease == 0)
            {
                // This KnowledgeItem column stays nullable, unlike the three Reference columns
                // below, which are NOT NULL with default 0.
                Command.CommandText = $"alter table {schemaQuoted}.KnowledgeItem add TextComplexity tinyint constraint DF_KnowledgeItem_TextComplexity default 0";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);
                Command.CommandText = $"update {schemaQuoted}.KnowledgeItem set TextComplexity = case when TextIsComplex = 0 then 1 else 2 end";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);
                Command.CommandText = $"alter table {schemaQuoted}.KnowledgeItem drop DF_KnowledgeItem_TextIsComplex";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);
                Command.CommandText = $"alter table {schemaQuoted}.KnowledgeItem drop column TextIsComplex";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);

                Command.CommandText = $"alter table {schemaQuoted}.Reference add AbstractComplexity tinyint NOT NULL constraint DF_Reference_AbstractComplexity default 0";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);
                Command.CommandText = $"alter table {schemaQuoted}.Reference add EvaluationComplexity tinyint NOT NULL constraint DF_Reference_EvaluationComplexity default 0";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);
                Command.CommandText = $"alter table {schemaQuoted}.Reference add TableOfContentsComplexity tinyint NOT NULL constraint DF_Reference_TableOfContentsComplexity default 0";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);
                // All three Reference columns are filled in one UPDATE pass, with the same 0 to 1,
                // otherwise 2 mapping; for example, AbstractIsComplex = 1 gives AbstractComplexity
                // 2.
                Command.CommandText = $"update {schemaQuoted}.Reference set AbstractComplexity = case when AbstractIsComplex = 0 then 1 else 2 end, EvaluationComplexity = case when EvaluationIsComplex = 0 then 1 else 2 end, TableOfContentsComplexity = case when TableOfContentsIsComplex = 0 then 1 else 2 end";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);
                Command.CommandText = $"alter table {schemaQuoted}.Reference drop DF_Reference_AbstractIsComplex";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);
                Command.CommandText = $"alter table {schemaQuoted}.Reference drop column AbstractIsComplex";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);
                Command.CommandText = $"alter table {schemaQuoted}.Reference drop DF_Reference_EvaluationIsComplex";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);
                Command.CommandText = $"alter table {schemaQuoted}.Reference drop column EvaluationIsComplex";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);
                Command.CommandText = $"alter table {schemaQuoted}.Reference drop DF_Reference_TableOfContentsIsComplex";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);
                Command.CommandText = $"alter table {schemaQuoted}.Reference drop column TableOfContentsIsComplex";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);

                Command.CommandText = $"update {schemaQuoted}.[DBVersion] set [Version] = '5.8.1', [ServiceRelease] = 0";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);

                version = new Version(5, 8, 1);
                serviceRelease = 0;
            }
        #endregion

        #region 5.8.1 sr0 -> 5.8.2 sr0
            // Runs the script generated by ReferenceTranslatorTable as a single command text,
            // without GO splitting, then adds nullable identifier columns.
            if (version == new Version(5, 8, 1) && serviceRelease == 0)
            {
                var trans = new ReferenceTranslatorTable(Schema);
                Command.CommandText = trans.TransformText();
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);
                // Add new Identifiers (eISBN, PMCID, ArxivID)
                Command.CommandText = $"alter table {schemaQuoted}.[Reference] add eISBN nvarchar(max)";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);
                Command.CommandText = $"alter table {schemaQuoted}.[Reference] add PMCID nvarchar(max)";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);
                // The column is created under the name ArxivXID. The 5.8.8 and 5.8.9 steps rename
                // it, so those renames depend on this exact spelling.
                Command.CommandText = $"alter table {schemaQuoted}.[Reference] add ArxivXID nvarchar(max)";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);
                Command.CommandText = $"alter table {schemaQuoted}.[Periodical] add eISSN nvarchar(max)";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);

                Command.CommandText = $"update {schemaQuoted}.[DBVersion] set [Version] = '5.8.2', [ServiceRelease] = 0";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);

                version = new Version(5, 8, 2);
                serviceRelease = 0;
            }
        #endregion

        #region 5.8.2 sr0 -> 5.8.3 sr0
            if (version == new Version(5, 8, 2) && serviceRelease == 0)
            {
                // Add new TaskItem Columns (AssignedTo, AssignedOn)
                Command.CommandText = $"alter table {schemaQuoted}.[TaskItem] add AssignedTo nvarchar(max)";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);
                Command.CommandText = $"alter table {schemaQuoted}.[TaskItem] add AssignedOn datetime";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);

                // Update CreatedBy and ModifiedBy
                var tables = new List<TableDescriptor>()
                {
                    TableDescriptor.Annotation,
                    TableDescriptor.Category,
                    TableDescriptor.EntityLink,
                    TableDescriptor.Group,
                    TableDescriptor.ImportGroup,
                    TableDescriptor.Keyword,
                    TableDescriptor.KnowledgeItem,
                    TableDescriptor.Library,
                    TableDescriptor.Location,
                    TableDescriptor.Periodical,
                    TableDescriptor.Person,
                    TableDescriptor.Publisher,
                    TableDescriptor.Reference,
                    TableDescriptor.SeriesTitle,
                    TableDescriptor.TaskItem,
                };

                // For every listed table, CreatedBy and ModifiedBy values get an underscore
                // prefix; for example, "abc" becomes "_abc". Empty and NULL values are left
                // unchanged.
                foreach (var desc in tables)
                {
                    // The interpolated {"_"} only inserts a literal underscore inside the SQL
                    // string literal.
                    Command.CommandText = $"UPDATE {schemaQuoted}.[{desc.TableName}] set CreatedBy='{"_"}' + CreatedBy where (CreatedBy is not null and CreatedBy <> '')";
                    await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);
                    Command.CommandText = $"UPDATE {schemaQuoted}.[{desc.TableName}] set ModifiedBy='{"_"}' + ModifiedBy where (ModifiedBy is not null and ModifiedBy <> '')";
                    await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);
                }

                Command.CommandText = $"update {schemaQuoted}.[DBVersion] set [Version] = '5.8.3', [ServiceRelease] = 0";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);

                version = new Version(5, 8, 3);
                serviceRelease = 0;
            }
        #endregion

        #region 5.8.3 sr0 -> 5.8.4 sr0
            // Relies on SequenceNumber still existing. Dropping a missing column raises an error,
            // which stops the upgrade at this step.
            if (version == new Version(5, 8, 3) && serviceRelease == 0)
            {
                // Drop old field "SequenceNumber"
                Command.CommandText = $"alter table {schemaQuoted}.Reference drop column SequenceNumber";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);

                Command.CommandText = $"update {schemaQuoted}.[DBVersion] set [Version] = '5.8.4', [ServiceRelease] = 0";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);

                version = new Version(5, 8, 4);
                serviceRelease = 0;
            }
        #endregion

        #region 5.8.4 sr0 -> 5.8.5 sr0
            if (version == new Version(5, 8, 4) && serviceRelease == 0)
            {
                // Add new Affiliation to References
                Command.CommandText = $"alter table {schemaQuoted}.[Reference] add Affiliation nvarchar(max)";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);

                Command.CommandText = $"update {schemaQuoted}.[DBVersion] set [Version] = '5.8.5', [ServiceRelease] = 0";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);

                version = new Version(5, 8, 5);
                serviceRelease = 0;
            }
        #endregion

        #region 5.8.5 sr0 -> 5.8.6 sr0
            // Runs a generated script, then recomputes SortFullName for KnowledgeItem, and both
            // SortFullName and UniqueFullName for the other keyed tables, in C#. For each table
            // the rows are read fully into dictionaries first and then written back row by row
            // through the helper methods.
            if (version == new Version(5, 8, 5) && serviceRelease == 0)
            {
                // Update SortFullName and UniqueFullName of keyed entities
                Command.CommandText = new KeyedEntities_SortFullName_UniqueFullName(Schema).TransformText();
                // This script runs with the caller's token, unlike most of the single statements
                // in earlier steps.
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, cancellationToken);

                // CoreStatement is read by column name, but GetGuid(0) relies on ID being the
                // first column returned by select *.
                Command.CommandText = $"select * from {schemaQuoted}.[KnowledgeItem]";
                var newValues = new Dictionary<Guid, string>();
                using (var rdr = await Command.ExecuteReaderAsync())
                {
                    while (await rdr.ReadAsync())
                    {
                        // A NULL CoreStatement becomes an empty string through DBNull's ToString.
                        // The text is lower-cased, passed through StringUtility.GetCompareValue
                        // and cut to 100 characters with Truncate.
                        var sortFullName = rdr["CoreStatement"].ToString().ToLowerInvariant();
                        var id = rdr.GetGuid(0);
                        newValues.Add(id, StringUtility.GetCompareValue(sortFullName).Truncate(100));
                    }
                }

                // KnowledgeItem receives only a SortFullName; no UniqueFullName is computed for
                // it.
                await UpdateSortFullName_586Async(newValues, "KnowledgeItem");

                // Group
                Command.CommandText = $"select * from {schemaQuoted}.[Group]";
                // Pairs each ID with a SHA-1 hash of the lower-cased name, while newValues holds
                // the sort form. Both dictionaries must hold the same IDs, because the helper
                // looks up every sort key in this one.
                var uniqueFullNames = new Dictionary<Guid, string>();
                using (var rdr = await Command.ExecuteReaderAsync())
                {
                    newValues.Clear();
                    while (await rdr.ReadAsync())
                    {
                        var sortFullName = rdr["Name"].ToString();
                        var id = rdr.GetGuid(0);
                        newValues.Add(id, StringUtility.GetCompareValue(sortFullName.ToLowerInvariant()).Truncate(100));
                        // The hash is taken over the lower-cased name itself, not over the compare
                        // value, so names that differ only in case, such as "Draft" and "draft",
                        // get the same hash.
                        uniqueFullNames.Add(id, SecurityUtility.GetSha1Hash(sortFullName.ToLowerInvariant()));
                    }
                }

                await UpdateSortFullNameUniqueFullName_586Async(newValues, uniqueFullNames, "Group");

                // Keyword
                Command.CommandText = $"select [ID], [Name] from {schemaQuoted}.[Keyword]";
                using (var rdr = await Command.ExecuteReaderAsync())
                {
                    newValues.Clear();
                    uniqueFullNames.Clear();
                    while (await rdr.ReadAsync())
                    {
                        var sortFullName = rdr["Name"].ToString();
                        var id = rdr.GetGuid(0);
                        newValues.Add(id, StringUtility.GetCompareValue(sortFullName.ToLowerInvariant()).Truncate(100));
                        uniqueFullNames.Add(id, SecurityUtility.GetSha1Hash(sortFullName.ToLowerInvariant()));
                    }
                }

                await UpdateSortFullNameUniqueFullName_586Async(newValues, uniqueFullNames, "Keyword");

                // Library
                Command.CommandText = $"select [ID], [Name], [Abbreviation] from {schemaQuoted}.[Library]";
                using (var rdr = await Command.ExecuteReaderAsync())
                {
                    newValues.Clear();
                    uniqueFullNames.Clear();
                    while (await rdr.ReadAsync())
                    {
                        // A detached Library is built only to reuse its FullName logic. Its
                        // _valueData is filled from the row, and the object is not added anywhere.
                        var temp = new Library(null, Guid.Empty, false);
                        temp._valueData.Name = rdr["Name"].ToString();
                        temp._valueData.Abbreviation = rdr["Abbreviation"].ToString();
                        var id = rdr.GetGuid(0);
                        newValues.Add(id, StringUtility.GetCompareValue(temp.FullName.ToLowerInvariant()).Truncate(100));
                        uniqueFullNames.Add(id, SecurityUtility.GetSha1Hash(temp.FullName.ToLowerInvariant()));
                    }
                }

                await UpdateSortFullNameUniqueFullName_586Async(newValues, uniqueFullNames, "Library");

                // Periodical
                Command.CommandText = $"select [ID], [Name], [StandardAbbreviation], [ISSN] from {schemaQuoted}.[Periodical]";
                using (var rdr = await Command.ExecuteReaderAsync())
                {
                    newValues.Clear();
                    uniqueFullNames.Clear();
                    while (await rdr.ReadAsync())
                    {
                        // Only the name, standard abbreviation and ISSN are copied into the
                        // temporary periodical, so FullName can be built only from these fields.
                        var temp = new Periodical(null, Guid.Empty, false);
                        temp._valueData.Name = rdr["Name"].ToString();
                        temp._valueData.StandardAbbreviation = rdr["StandardAbbreviation"].ToString();
                        temp._valueData.Issn = rdr["ISSN"].ToString();
                        var id = rdr.GetGuid(0);
                        newValues.Add(id, StringUtility.GetCompareValue(temp.FullName.ToLowerInvariant()).Truncate(100));
                        uniqueFullNames.Add(id, SecurityUtility.GetSha1Hash(temp.FullName.ToLowerInvariant()));
                    }
                }

                await UpdateSortFullNameUniqueFullName_586Async(newValues, uniqueFullNames, "Periodical");

                // Person
                Command.CommandText = $"select [ID], [Abbreviation], [LastName], [FirstName], [MiddleName], [Prefix], [Suffix], [LastNameForSorting] from {schemaQuoted}.[Person]";
                using (var rdr = await Command.ExecuteReaderAsync())
                {
                    newValues.Clear();
                    uniqueFullNames.Clear();
                    while (await rdr.ReadAsync())
                    {
                        // For Person, the sort value comes from GetFullNameForSortingResolved
                        // while the hash comes from FullName, so the two values can start from
                        // different strings.
                        var temp = new Person(null, Guid.Empty, false);
                        temp._valueData.Abbreviation = rdr["Abbreviation"].ToString();
                        temp._valueData.LastName = rdr["LastName"].ToString();
                        temp._valueData.FirstName = rdr["FirstName"].ToString();
                        temp._valueData.MiddleName = rdr["MiddleName"].ToString();
                        temp._valueData.Prefix = rdr["Prefix"].ToString();
                        temp._valueData.Suffix = rdr["Suffix"].ToString();
                        temp._valueData.LastNameForSorting = rdr["LastNameForSorting"].ToString();
                        var id = rdr.GetGuid(0);
                        newValues.Add(id, StringUtility.GetCompareValue(temp.GetFullNameForSortingResolved().ToLowerInvariant()).Truncate(100));
                        uniqueFullNames.Add(id, SecurityUtility.GetSha1Hash(temp.FullName.ToLowerInvariant()));
                    }
                }

                await UpdateSortFullNameUniqueFullName_586Async(newValues, uniqueFullNames, "Person");

                // Publisher
                Command.CommandText = $"select [ID], [Name] from {schemaQuoted}.[Publisher]";
                using (var rdr = await Command.ExecuteReaderAsync())
                {
                    newValues.Clear();
                    uniqueFullNames.Clear();
                    while (await rdr.ReadAsync())
                    {
                        var fullname = rdr["Name"].ToString();
                        var id = rdr.GetGuid(0);
                        newValues.Add(id, StringUtility.GetCompareValue(fullname.ToLowerInvariant()).Truncate(100));
                        uniqueFullNames.Add(id, SecurityUtility.GetSha1Hash(fullname.ToLowerInvariant()));
                    }
                }

                await UpdateSortFullNameUniqueFullName_586Async(newValues, uniqueFullNames, "Publisher");

                // SeriesTitle
                Command.CommandText = $"select [ID], [Name], [StandardAbbreviation] from {schemaQuoted}.[SeriesTitle]";
                using (var rdr = await Command.ExecuteReaderAsync())
                {
                    newValues.Clear();
                    uniqueFullNames.Clear();
                    while (await rdr.ReadAsync())
                    {
                        var temp = new SeriesTitle(null, Guid.Empty, false);
                        temp._valueData.Name = rdr["Name"].ToString();
                        temp._valueData.StandardAbbreviation = rdr["StandardAbbreviation"].ToString();
                        var id = rdr.GetGuid(0);
                        newValues.Add(id, StringUtility.GetCompareValue(temp.FullName.ToLowerInvariant()).Truncate(100));
                        uniqueFullNames.Add(id, SecurityUtility.GetSha1Hash(temp.FullName.ToLowerInvariant()));
                    }
                }

                await UpdateSortFullNameUniqueFullName_586Async(newValues, uniqueFullNames, "SeriesTitle");

                Command.CommandText = $"update {schemaQuoted}.[DBVersion] set [Version] = '5.8.6', [ServiceRelease] = 0";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);

                version = new Version(5, 8, 6);
                serviceRelease = 0;
            }
        #endregion

        #region 5.8.6 sr0 -> 5.8.7 sr0
            // Adds a StaticIDs column holding a JSON array with one GUID string. The NEWID()
            // default fills existing rows when the NOT NULL column is added and stays in place for
            // new rows. The \t in the C# string is only whitespace in the SQL.
            if (version == new Version(5, 8, 6) && serviceRelease == 0)
            {
                Command.CommandText = $"alter table {schemaQuoted}.[Reference] add [StaticIDs]\tnvarchar(max) constraint [DF_Reference_StaticIDs] default ('[\"' + CONVERT(nvarchar(max), NEWID()) +  '\"]') NOT NULL";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);

                Command.CommandText = $"alter table {schemaQuoted}.[KnowledgeItem] add [StaticIDs]\tnvarchar(max) constraint [DF_KnowledgeItem_StaticIDs] default ('[\"' + CONVERT(nvarchar(max), NEWID()) +  '\"]') NOT NULL";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);

                Command.CommandText = $"alter table {schemaQuoted}.[Category] add [StaticIDs]\tnvarchar(max) constraint [DF_Category_StaticIDs] default ('[\"' + CONVERT(nvarchar(max), NEWID()) +  '\"]') NOT NULL";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);

                // Overwrites the random defaults so each existing row's static ID equals its own
                // ID, for example ["<ID>"]. Only rows added later keep a NEWID() value from the
                // default.
                Command.CommandText = $"update {schemaQuoted}.[Reference] SET [StaticIDs] = '[\"' + CONVERT(nvarchar(max), [ID]) +  '\"]'";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, cancellationToken);

                Command.CommandText = $"update {schemaQuoted}.[KnowledgeItem] SET [StaticIDs] = '[\"' + CONVERT(nvarchar(max), [ID]) +  '\"]'";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, cancellationToken);

                Command.CommandText = $"update {schemaQuoted}.[Category] SET [StaticIDs] = '[\"' + CONVERT(nvarchar(max), [ID]) +  '\"]'";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, cancellationToken);

                Command.CommandText = $"update {schemaQuoted}.[DBVersion] set [Version] = '5.8.7', [ServiceRelease] = 0";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);

                version = new Version(5, 8, 7);
                serviceRelease = 0;
            }
        #endregion

        #region 5.8.7 sr0 -> 5.8.8 sr0
            // Sets the text format and complexity columns from the stored RTF. The values are
            // computed in C#, so all rows are read into a list first and then written back with
            // one set of parameters whose values change per row.
            if (version == new Version(5, 8, 7) && serviceRelease == 0)
            {
                // KnowledgeItem
                Command.CommandText = $"SELECT ID, TextFormatted FROM {schemaQuoted}.KnowledgeItem";
                var knowledgeItemList = new List<Tuple<string, int, int>>();

                using (var rdr = await Command.ExecuteReaderAsync())
                {
                    while (await rdr.ReadAsync())
                    {
                        var temp = rdr[1].ToString();
                        // An empty field, or RTF with no content, keeps plain Text format and
                        // complexity 0. Only RTF with content gets TextFormat.Rtf and the
                        // document's complexity level.
                        var format = TextFormat.Text;
                        var isComplex = 0;

                        if (!string.IsNullOrEmpty(temp))
                        {
                            var doc = RtfUtility.RtfToDocument(temp);
                            if (RtfUtility.HasContent(doc))
                            {
                                format = TextFormat.Rtf;
                                isComplex = (int)doc.GetComplexityLevel();
                            }
                        }

                        // The ID is kept and bound as its string form; SQL Server converts it when
                        // comparing it with the ID column.
                        knowledgeItemList.Add(Tuple.Create(rdr[0].ToString(), (int)format, isComplex));
                    }
                }

                // The parameters are created once and only their Value changes per row. Clear
                // first removes anything left over from earlier statements.
                Command.CommandText = $"UPDATE {schemaQuoted}.KnowledgeItem SET TextSourceTextFormat = @TextSourceTextFormat, TextComplexity = @TextComplexity WHERE ID = @ID";
                Command.Parameters.Clear();
                var idParameter = Command.AddParameterWithValue("@ID");
                var textSourceTextFormatParameter = Command.AddParameterWithValue("@TextSourceTextFormat");
                var textIsComplexParameter = Command.AddParameterWithValue("@TextComplexity");

                foreach (var data in knowledgeItemList)
                {
                    idParameter.Value = data.Item1;
                    textSourceTextFormatParameter.Value = data.Item2;
                    textIsComplexParameter.Value = data.Item3;
                    await Command.ExecuteNonQueryAndLogAsync(BatchLogger, cancellationToken);
                }

                // Clearing drops the knowledge item parameters, which this select does not use.
                Command.CommandText = $"SELECT ID, AbstractFormatted, EvaluationFormatted, TableOfContentsFormatted FROM {schemaQuoted}.Reference";
                Command.Parameters.Clear();
                // Tuple items 2 to 7 are format and complexity pairs for abstract, evaluation and
                // table of contents, in that order, matching the assignments in the update loop.
                var referenceList = new List<Tuple<string, int, int, int, int, int, int>>();

                using (var rdr = await Command.ExecuteReaderAsync())
                {
                    while (await rdr.ReadAsync())
                    {
                        var abstractText = rdr[1].ToString();
                        var evaluationText = rdr[2].ToString();
                        var tableOfContentsText = rdr[3].ToString();

                        var abstractFormat = TextFormat.Text;
                        var abstractIsComplex = 0;

                        var evaluationFormat = TextFormat.Text;
                        var evaluationIsComplex = 0;

                        var tableOfContentsFormat = TextFormat.Text;
                        var tableOfContentsIsComplex = 0;

                        // Each field is judged on its own. An RTF abstract with content and an
                        // empty evaluation, for example, give (Rtf, level) and (Text, 0).
                        if (!string.IsNullOrEmpty(abstractText))
                        {
                            var doc = RtfUtility.RtfToDocument(abstractText);
                            if (RtfUtility.HasContent(doc))
                            {
                                abstractFormat = TextFormat.Rtf;
                                abstractIsComplex = (int)doc.GetComplexityLevel();
                            }
                        }

                        if (!string.IsNullOrEmpty(evaluationText))
                        {
                            var doc = RtfUtility.RtfToDocument(evaluationText);
                            if (RtfUtility.HasContent(doc))
                            {
                                evaluationFormat = TextFormat.Rtf;
                                evaluationIsComplex = (int)doc.GetComplexityLevel();
                            }
                        }

                        if (!string.IsNullOrEmpty(tableOfContentsText))
                        {
                            var doc = RtfUtility.RtfToDocument(tableOfContentsText);
                            if (RtfUtility.HasContent(doc))
                            {
                                tableOfContentsFormat = TextFormat.Rtf;
                                tableOfContentsIsComplex = (int)doc.GetComplexityLevel();
                            }
                        }

                        referenceList.Add(Tuple.Create(rdr[0].ToString(),
                                                       (int)abstractFormat, abstractIsComplex,
                                                       (int)evaluationFormat, evaluationIsComplex,
                                                       (int)tableOfContentsFormat, tableOfContentsIsComplex));
                    }
                }

                Command.CommandText = $"UPDATE {schemaQuoted}.Reference SET AbstractSourceTextFormat = @AbstractSourceTextFormat, AbstractComplexity = @AbstractComplexity, EvaluationSourceTextFormat = @EvaluationSourceTextFormat, EvaluationComplexity = @EvaluationComplexity, TableOfContentsSourceTextFormat = @TableOfContentsSourceTextFormat, TableOfContentsComplexity = @TableOfContentsComplexity WHERE ID = @ID";
                Command.Parameters.Clear();

                // The variable is reused, but it now points to a new parameter object, because
                // Clear dropped the earlier one.
                idParameter = Command.AddParameterWithValue("@ID");
                var abstractSourceTextFormatParameter = Command.AddParameterWithValue("@AbstractSourceTextFormat");
                var abstractIsComplexParameter = Command.AddParameterWithValue("@AbstractComplexity");
                var evaluationSourceTextFormatParameter = Command.AddParameterWithValue("@EvaluationSourceTextFormat");
                var evaluationIsComplexParameter = Command.AddParameterWithValue("@EvaluationComplexity");
                var tableOfContentsSourceTextFormatParameter = Command.AddParameterWithValue("@TableOfContentsSourceTextFormat");
                var tableOfContentsIsComplexParameter = Command.AddParameterWithValue("@TableOfContentsComplexity");

                foreach (var data in referenceList)
                {
                    idParameter.Value = data.Item1;
                    abstractSourceTextFormatParameter.Value = data.Item2;
                    abstractIsComplexParameter.Value = data.Item3;
                    evaluationSourceTextFormatParameter.Value = data.Item4;
                    evaluationIsComplexParameter.Value = data.Item5;
                    tableOfContentsSourceTextFormatParameter.Value = data.Item6;
                    tableOfContentsIsComplexParameter.Value = data.Item7;
                    await Command.ExecuteNonQueryAndLogAsync(BatchLogger, cancellationToken);
                }

                Command.CommandText = $"update {schemaQuoted}.[DBVersion] set [Version] = '5.8.8', [ServiceRelease] = 0";
                // Cleared so the per-row Reference parameters are not sent with the version
                // update.
                Command.Parameters.Clear();
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);

                version = new Version(5, 8, 8);
                serviceRelease = 0;
            }
        #endregion

        #region 5.8.8 sr0 -> 5.8.9 sr0
            // sp_rename needs the old name exactly as created in the 5.8.1 step. The next step
            // renames the column once more.
            if (version == new Version(5, 8, 8) && serviceRelease == 0)
            {
                // Case-sensitive column rename
                Command.CommandText = $"EXEC sp_RENAME '{schemaQuoted}.Reference.ArxivXID' , 'ArxivID', 'COLUMN'";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);

                Command.CommandText = $"update {schemaQuoted}.[DBVersion] set [Version] = '5.8.9', [ServiceRelease] = 0";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);

                version = new Version(5, 8, 9);
                serviceRelease = 0;
            }
        #endregion

        #region 5.8.9 sr0 -> 5.8.10 sr0
            // Only the letter case of the name changes here, from ArxivID to ArXivID.
            if (version == new Version(5, 8, 9) && serviceRelease == 0)
            {
                // Case-sensitive column rename
                Command.CommandText = $"EXEC sp_RENAME '{schemaQuoted}.Reference.ArxivID' , 'ArXivID', 'COLUMN'";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);

                Command.CommandText = $"update {schemaQuoted}.[DBVersion] set [Version] = '5.8.10', [ServiceRelease] = 0";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);

                version = new Version(5, 8, 10);
                serviceRelease = 0;
            }
        #endregion

        #region 5.8.10 sr0 -> 5.8.11 sr0
            if (version == new Version(5, 8, 10) && serviceRelease == 0)
            {
                // The named default gives existing periodicals a Pagination of 0.
                Command.CommandText = $"alter table {schemaQuoted}.[Periodical] add Pagination int not null constraint DF_Periodical_Pagination default 0;";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);

                Command.CommandText = $"update {schemaQuoted}.[DBVersion] set [Version] = '5.8.11', [ServiceRelease] = 0";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);

                version = new Version(5, 8, 11);
                serviceRelease = 0;
            }
        #endregion

        #region 5.8.11 sr0 -> 5.8.12 sr0
            // Converts Annotation.Quads from a "|"-separated list of quad strings into a JSON
            // array, reading all rows before writing any.
            if (version == new Version(5, 8, 11) && serviceRelease == 0)
            {
                var _quads = new List<(Guid id, IEnumerable<Quad> value)>();

                // Read
                Command.CommandText = $"select [ID], [Quads] from {schemaQuoted}.Annotation";

                using (var reader = await Command.ExecuteReaderAsync())
                {
                    while (reader.Read())
                    {
                        // NULL and empty values both become an empty sequence, which serializes as
                        // []. Otherwise a value containing two "|" yields three pieces. The Select
                        // is deferred, so Quad.FromString runs only when SerializeObject
                        // enumerates the captured string in the update loop.
                        var quadsString = reader.IsDBNull(1) ? null : reader.GetString(1);
                        var quads = string.IsNullOrEmpty(quadsString) ? Enumerable.Empty<Quad>() : quadsString.Split('|').Select(ctx => Quad.FromString(ctx));

                        _quads.Add((reader.GetGuid(0), quads));
                    }
                }

                // No Clear comes before these two parameters are added, so this step expects the
                // command to carry no parameters left from earlier steps.
                Command.CommandText = $"Update {schemaQuoted}.Annotation set Quads = @Quads where ID = @ID";

                var quadsAsJsonParameter = Command.AddParameterWithValue("@Quads");
                var idParameter = Command.AddParameterWithValue("@ID");

                foreach (var quad in _quads)
                {
                    quadsAsJsonParameter.Value = JsonConvert.SerializeObject(quad.value);
                    idParameter.Value = quad.id;
                    await Command.ExecuteNonQueryAndLogAsync(BatchLogger, cancellationToken);
                }

                // Cleared before the version update so @Quads and @ID are not sent with it.
                Command.Parameters.Clear();
                Command.CommandText = $"update {schemaQuoted}.[DBVersion] set [Version] = '5.8.12', [ServiceRelease] = 0";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);

                version = new Version(5, 8, 12);
                serviceRelease = 0;
            }
        #endregion

        #region 5.8.12 sr0 -> 5.8.13 sr0
            if (version == new Version(5, 8, 12) && serviceRelease == 0)
            {
                // The column is nullable with no default, so existing references get NULL.
                Command.CommandText = $"alter table {schemaQuoted}.Reference add DateForSorting [DateTime2]";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, cancellationToken);

                Command.Parameters.Clear();
                Command.CommandText = $"update {schemaQuoted}.[DBVersion] set [Version] = '5.8.13', [ServiceRelease] = 0";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);

                version = new Version(5, 8, 13);
                serviceRelease = 0;
            }
        #endregion

        #region 5.8.13 sr0 -> 5.8.14 sr0
            // Installs three procedures from generated scripts. The first script is sent whole;
            // the other two are split on GO, as in the first step, and empty pieces are skipped.
            if (version == new Version(5, 8, 13) && serviceRelease == 0)
            {
                Command.CommandText = new ProcedureIsManager(Schema).TransformText();
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, cancellationToken);

                var commandsAuthor = SqlServerProjectCreator.GORegex.Split(new ProcedureIsAuthor(Schema).TransformText());

                for (var i = 0; i < commandsAuthor.Length; i++)
                {
                    if (!string.IsNullOrEmpty(commandsAuthor[i]))
                    {
                        Command.CommandText = commandsAuthor[i];
                        await Command.ExecuteNonQueryAndLogAsync(BatchLogger, cancellationToken);
                    }
                }

                var commandsReader = SqlServerProjectCreator.GORegex.Split(new ProcedureIsReader(Schema).TransformText());

                for (var i = 0; i < commandsReader.Length; i++)
                {
                    if (!string.IsNullOrEmpty(commandsReader[i]))
                    {
                        Command.CommandText = commandsReader[i];
                        await Command.ExecuteNonQueryAndLogAsync(BatchLogger, cancellationToken);
                    }
                }

                Command.CommandText = $"update {schemaQuoted}.[DBVersion] set [Version] = '5.8.14', [ServiceRelease] = 0";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);

                version = new Version(5, 8, 14);
                serviceRelease = 0;
            }
        #endregion

        #region 5.8.14 sr0 -> 6.0.0 sr0
            // Only the stored version changes here. The local value is built with four parts
            // because new Version(6, 0, 0) would not equal new Version(6, 0, 0, 0): the three-part
            // form has Revision -1.
            if (version == new Version(5, 8, 14) && serviceRelease == 0)
            {
                Command.CommandText = $"update {schemaQuoted}.[DBVersion] set [Version] = '6.0.0.0', [ServiceRelease] = 0";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);

                version = new Version(6, 0, 0, 0);
                serviceRelease = 0;
            }
        #endregion

        #region 6.0.0.0 sr0 -> 6.0.1.0 sr0
            // Moves information from the EntityLink Source column into Indication, then drops
            // Source and Target. The column check lets the step pass on databases without Source.
            // With a command that is not an SqlCommand the check reports false, and this part is
            // skipped.
            if (version == new Version(6, 0, 0, 0) && serviceRelease == 0)
            {
                var entityLinkColumnExists = await CheckColumnExistsAsync("EntityLink", "Source");

                if (entityLinkColumnExists)
                {
                    Command.CommandText = $"SELECT [ID], [Source] FROM {schemaQuoted}.[EntityLink] WHERE SourceType = 'Reference' AND Indication = 'PdfKnowledgeItem' AND Source IS NOT NULL";

                    var uniqueFullNames = new Dictionary<Guid, string>();

                    using (var rdr = await Command.ExecuteReaderAsync())
                    {
                        while (await rdr.ReadAsync())
                        {
                            // Rows are collected first so the updates below can reuse the command
                            // once the reader is closed.
                            uniqueFullNames.Add(rdr.GetGuid(0), rdr.GetString(1));
                        }
                    }

                    foreach (var keyValuePair in uniqueFullNames)
                    {
                        // Source is split on ":" and only the second piece is examined. For
                        // example, "x:ReferenceAbstract:y" sets Indication to PdfAbstract. Values
                        // with fewer than two pieces, or any other second piece, leave the row
                        // unchanged.
                        var sourceParts = keyValuePair.Value?.Split(':');

                        if (sourceParts is null || sourceParts.Length < 2)
                        {
                            continue;
                        }

                        var sqlSourceKindFragment = sourceParts[1];

                        string newIndication = null;

                        switch (sqlSourceKindFragment)
                        {
                            case "ReferenceTableOfContents":
                                newIndication = "PdfTableOfContents";
                                break;
                            case "ReferenceAbstract":
                                newIndication = "PdfAbstract";
                                break;
                            default:
                                // Inside the switch, continue applies to the foreach, so the
                                // update is skipped for rows whose second piece matches neither
                                // case.
                                continue;
                        }

                        Command.CommandText = $"UPDATE {schemaQuoted}.[EntityLink] SET [Indication] = @Indication WHERE [ID] = @ID";

                        Command.Parameters.Clear();

                        Command.AddParameterWithValue("@Indication", newIndication);
                        Command.AddParameterWithValue("@ID", keyValuePair.Key);

                        await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);
                    }

                    // Both columns are dropped only after all Indication updates. Target is
                    // dropped under the same check as Source, so it must also exist whenever
                    // Source does.
                    Command.CommandText = $"alter table {schemaQuoted}.EntityLink drop column [Source]";
                    await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);

                    Command.CommandText = $"alter table {schemaQuoted}.EntityLink drop column [Target]";
                    await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);
                }

                Command.CommandText = $"update {schemaQuoted}.[DBVersion] set [Version] = '6.0.1', [ServiceRelease] = 0";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);

                version = new Version(6, 0, 1);
                serviceRelease = 0;
            }
        #endregion

        #region 6.0.1 sr0 -> 6.0.2 sr0
            // Runs the generated RecycleBin script as one command text.
            if (version == new Version(6, 0, 1) && serviceRelease == 0)
            {
                Command.CommandText = new SqlScripts.SQL_Server.ConversionScripts.Citavi6.RecycleBin(Schema).TransformText();
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);

                Command.CommandText = $"update {schemaQuoted}.[DBVersion] set [Version] = '6.0.2', [ServiceRelease] = 0";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);

                version = new Version(6, 0, 2);
                serviceRelease = 0;
            }
        #endregion

        #region 6.0.2 sr0 -> 6.0.3 sr0
            // Drops both recycle-bin tables and recreates them from the same RecycleBin script. A
            // database coming from 6.0.1 therefore runs that script twice, once before the drops
            // and once after.
            if (version == new Version(6, 0, 2) && serviceRelease == 0)
            {
                Command.CommandText = $"DROP TABLE {schemaQuoted}.RecycleBin";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);

                Command.CommandText = $"DROP TABLE {schemaQuoted}.RecycleBinConstraint";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);

                Command.CommandText = new SqlScripts.SQL_Server.ConversionScripts.Citavi6.RecycleBin(Schema).TransformText();
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);

                // The new NOT NULL column receives 0 on existing rows through its named default.
                Command.CommandText = $"ALTER TABLE {schemaQuoted}.Location ADD NameUpdateType int NOT NULL constraint DF_Location_NameUpdateType default 0";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);

                Command.CommandText = $"update {schemaQuoted}.[DBVersion] set [Version] = '6.0.3', [ServiceRelease] = 0";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);

                version = new Version(6, 0, 3);
                serviceRelease = 0;
            }
        #endregion

        #region Reset Changeset Table
            // Runs on every call, after whatever steps applied, even when the database was already
            // current, and removes all rows from Changeset.
            Command.CommandText = $"truncate table {schemaQuoted}.Changeset";
            await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);
        #endregion
        }

        /// <summary>
        /// Writes both values for each ID of one table, one UPDATE per row. Every key in
        /// sortFullNames must also be in uniqueFullNames, otherwise the indexer throws
        /// KeyNotFoundException; the callers fill both dictionaries from the same rows. Parameters
        /// are rebuilt per row and cleared at the end, so later statements start with none.
        /// </summary>
        private async Task UpdateSortFullNameUniqueFullName_586Async(Dictionary<Guid, string> sortFullNames, Dictionary<Guid, string> uniqueFullNames, string tableName)
        {
            foreach (var kvp in sortFullNames)
            {
                var guid = kvp.Key;
                var uniqueName = uniqueFullNames[guid];

                Command.Parameters.Clear();
                Command.AddParameterWithValue("@SortFullName", kvp.Value);
                Command.AddParameterWithValue("@UniqueFullName", uniqueName);
                Command.AddParameterWithValue("@ID", guid);

                // tableName is bracketed rather than passed as a parameter, since identifiers
                // cannot be parameters. It comes only from the literals RunCommandAsync passes in.
                Command.CommandText = $"update {Schema.QuoteName()}.[{tableName}] set SortFullName = @SortFullName, UniqueFullName = @UniqueFullName where ID = @ID";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);
            }

            Command.Parameters.Clear();
        }

        /// <summary>
        /// Same pattern as the method above, for a table that only gets a sort value; it is called
        /// only for KnowledgeItem.
        /// </summary>
        private async Task UpdateSortFullName_586Async(Dictionary<Guid, string> sortFullNames, string tableName)
        {
            foreach (var kvp in sortFullNames)
            {
                var guid = kvp.Key;

                Command.Parameters.Clear();
                Command.AddParameterWithValue("@SortFullName", kvp.Value);
                Command.AddParameterWithValue("@ID", guid);

                Command.CommandText = $"update {Schema.QuoteName()}.[{tableName}] set SortFullName = @SortFullName where ID = @ID";
                await Command.ExecuteNonQueryAndLogAsync(BatchLogger, CancellationToken.None);
            }

            Command.Parameters.Clear();
        }
    }
}
