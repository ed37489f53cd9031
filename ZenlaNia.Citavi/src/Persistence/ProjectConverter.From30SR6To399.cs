/*
 * Upgrades a project's SQLite database file in place through a chain of version steps, each taking
 * only the file path. Every step opens its own connection and runs all its statements through one
 * reused command inside one transaction. It commits at the end, or on any exception rolls back and
 * rethrows, so a failed step leaves the file as it was. The steps add audit and reserved columns
 * with ALTER TABLE, remap stored enum codes, rewrite text fields and finish by stamping the
 * DBVersion table. Only the 3.9 SR1 to SR2 step creates DBVersion when it is absent, and the steps
 * after it update that table without checking, so they rely on it being there.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.Persistence;

/// <summary>
/// Provides internal methods for converting project databases from one version to another.
/// </summary>
static partial class ProjectConverter
{
    #region Internal methods

    /// <summary>
    /// Converts Citavi 3.0 Service Release 6 to Citavi 3.9 Service Release 1.
    /// </summary>
    internal static async Task Convert_30SR6_To_39SR1(string filePath)
    {
        // The connection and transaction are using declarations, so they are disposed when the
        // method returns, whether after the commit or after the rollback and rethrow. SQLite keeps
        // ALTER TABLE inside the transaction, so the column additions and the data updates below
        // commit or roll back together.
        using var connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath);
        using var transaction = connectionInfo.BeginTransaction();
        try
        {
            using (var command = connectionInfo.CreateCommand())
            {
                // Reads the stored CREATE text for Category from sqlite_master, taking the sql
                // value of the first row returned. If that text already mentions CreatedBy in any
                // case (so CreatedByCitaviId also matches), the audit columns are treated as
                // present and the whole ALTER block is skipped, which keeps a rerun from failing
                // on duplicate column names. With no Category table the scalar is null and
                // ToString throws, which rolls everything back.
                command.CommandText = "SELECT sql FROM sqlite_master where tbl_name = 'Category'";
                var sql = (await command.ExecuteScalarAsync()).ToString();
                if (!sql.Contains("CreatedBy", StringComparison.OrdinalIgnoreCase))
                {
                    // Account and Role are altered only when HasAccountTable returns true for this
                    // command; Role has no check of its own and is treated as present together
                    // with Account. Each of the two gets eight columns: who created and who last
                    // modified the row, each as three TEXT identifiers, and when, as DATETIME.
                    if (await HasAccountTable(command))
                    {
                        command.CommandText = "ALTER TABLE Account ADD CreatedBy TEXT";
                        await command.ExecuteNonQueryAsync();
                        command.CommandText = "ALTER TABLE Account ADD CreatedByCitaviId TEXT";
                        await command.ExecuteNonQueryAsync();
                        command.CommandText = "ALTER TABLE Account ADD CreatedBySid TEXT";
                        await command.ExecuteNonQueryAsync();
                        command.CommandText = "ALTER TABLE Account ADD CreatedOn DATETIME";
                        await command.ExecuteNonQueryAsync();
                        command.CommandText = "ALTER TABLE Account ADD ModifiedBy TEXT";
                        await command.ExecuteNonQueryAsync();
                        command.CommandText = "ALTER TABLE Account ADD ModifiedByCitaviId TEXT";
                        await command.ExecuteNonQueryAsync();
                        command.CommandText = "ALTER TABLE Account ADD ModifiedBySid TEXT";
                        await command.ExecuteNonQueryAsync();
                        command.CommandText = "ALTER TABLE Account ADD ModifiedOn DATETIME";
                        await command.ExecuteNonQueryAsync();
                        command.CommandText = "ALTER TABLE Role ADD CreatedBy TEXT";
                        await command.ExecuteNonQueryAsync();
                        command.CommandText = "ALTER TABLE Role ADD CreatedByCitaviId TEXT";
                        await command.ExecuteNonQueryAsync();
                        command.CommandText = "ALTER TABLE Role ADD CreatedBySid TEXT";
                        await command.ExecuteNonQueryAsync();
                        command.CommandText = "ALTER TABLE Role ADD CreatedOn DATETIME";
                        await command.ExecuteNonQueryAsync();
                        command.CommandText = "ALTER TABLE Role ADD ModifiedBy TEXT";
                        await command.ExecuteNonQueryAsync();
                        command.CommandText = "ALTER TABLE Role ADD ModifiedByCitaviId TEXT";
                        await command.ExecuteNonQueryAsync();
                        command.CommandText = "ALTER TABLE Role ADD ModifiedBySid TEXT";
                        await command.ExecuteNonQueryAsync();
                        command.CommandText = "ALTER TABLE Role ADD ModifiedOn DATETIME";
                        await command.ExecuteNonQueryAsync();
                    }
                    // The remaining tables are altered unconditionally, so each must exist or its
                    // ALTER fails and the transaction rolls back. Each gets the same eight audit
                    // columns, except for the tables noted below.
                    command.CommandText = "ALTER TABLE Category ADD CreatedBy TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Category ADD CreatedByCitaviId TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Category ADD CreatedBySid TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Category ADD CreatedOn DATETIME";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Category ADD ModifiedBy TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Category ADD ModifiedByCitaviId TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Category ADD ModifiedBySid TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Category ADD ModifiedOn DATETIME";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE EntityLink ADD CreatedBy TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE EntityLink ADD CreatedByCitaviId TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE EntityLink ADD CreatedBySid TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE EntityLink ADD CreatedOn DATETIME";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE EntityLink ADD ModifiedBy TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE EntityLink ADD ModifiedByCitaviId TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE EntityLink ADD ModifiedBySid TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE EntityLink ADD ModifiedOn DATETIME";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Keyword ADD CreatedBy TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Keyword ADD CreatedByCitaviId TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Keyword ADD CreatedBySid TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Keyword ADD CreatedOn DATETIME";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Keyword ADD ModifiedBy TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Keyword ADD ModifiedByCitaviId TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Keyword ADD ModifiedBySid TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Keyword ADD ModifiedOn DATETIME";
                    await command.ExecuteNonQueryAsync();
                    // KnowledgeItem receives six columns here; ModifiedBy and ModifiedOn are not
                    // added to it by this step.
                    command.CommandText = "ALTER TABLE KnowledgeItem ADD CreatedBy TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE KnowledgeItem ADD CreatedByCitaviId TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE KnowledgeItem ADD CreatedBySid TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE KnowledgeItem ADD CreatedOn DATETIME";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE KnowledgeItem ADD ModifiedByCitaviId TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE KnowledgeItem ADD ModifiedBySid TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Library ADD CreatedBy TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Library ADD CreatedByCitaviId TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Library ADD CreatedBySid TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Library ADD CreatedOn DATETIME";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Library ADD ModifiedBy TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Library ADD ModifiedByCitaviId TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Library ADD ModifiedBySid TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Library ADD ModifiedOn DATETIME";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Location ADD CreatedBy TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Location ADD CreatedByCitaviId TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Location ADD CreatedBySid TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Location ADD CreatedOn DATETIME";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Location ADD ModifiedBy TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Location ADD ModifiedByCitaviId TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Location ADD ModifiedBySid TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Location ADD ModifiedOn DATETIME";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Person ADD CreatedBy TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Person ADD CreatedByCitaviId TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Person ADD CreatedBySid TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Person ADD CreatedOn DATETIME";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Person ADD ModifiedBy TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Person ADD ModifiedByCitaviId TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Person ADD ModifiedBySid TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Person ADD ModifiedOn DATETIME";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Periodical ADD CreatedBy TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Periodical ADD CreatedByCitaviId TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Periodical ADD CreatedBySid TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Periodical ADD CreatedOn DATETIME";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Periodical ADD ModifiedBy TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Periodical ADD ModifiedByCitaviId TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Periodical ADD ModifiedBySid TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Periodical ADD ModifiedOn DATETIME";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Publisher ADD CreatedBy TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Publisher ADD CreatedByCitaviId TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Publisher ADD CreatedBySid TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Publisher ADD CreatedOn DATETIME";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Publisher ADD ModifiedBy TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Publisher ADD ModifiedByCitaviId TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Publisher ADD ModifiedBySid TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Publisher ADD ModifiedOn DATETIME";
                    await command.ExecuteNonQueryAsync();
                    // Reference receives only the four CitaviId and Sid columns; CreatedBy,
                    // CreatedOn, ModifiedBy and ModifiedOn are not added to it by this step.
                    command.CommandText = "ALTER TABLE Reference ADD CreatedByCitaviId TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Reference ADD CreatedBySid TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Reference ADD ModifiedByCitaviId TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Reference ADD ModifiedBySid TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE SeriesTitle ADD CreatedBy TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE SeriesTitle ADD CreatedByCitaviId TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE SeriesTitle ADD CreatedBySid TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE SeriesTitle ADD CreatedOn DATETIME";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE SeriesTitle ADD ModifiedBy TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE SeriesTitle ADD ModifiedByCitaviId TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE SeriesTitle ADD ModifiedBySid TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE SeriesTitle ADD ModifiedOn DATETIME";
                    await command.ExecuteNonQueryAsync();
                    // TaskItem, like Reference, receives only the CitaviId and Sid columns.
                    command.CommandText = "ALTER TABLE TaskItem ADD CreatedByCitaviId TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE TaskItem ADD CreatedBySid TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE TaskItem ADD ModifiedByCitaviId TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE TaskItem ADD ModifiedBySid TEXT";
                    await command.ExecuteNonQueryAsync();
                }
                // Update page range numbering
                command.CommandText = "UPDATE Reference SET PageRangeNumberingType = 10 WHERE PageRangeNumberingType = 0";
                await command.ExecuteNonQueryAsync();
                // This is the second of three statements that swap the codes 0 and 1. The previous
                // statement parked the original 0 rows at 10, so this one moves only the original
                // 1 rows to 0, and the next one moves the parked rows to 1. Without the parking
                // value, a direct 0 to 1 followed by 1 to 0 would send every one of those rows to
                // 0.
                command.CommandText = "UPDATE Reference SET PageRangeNumberingType = 0 WHERE PageRangeNumberingType = 1";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "UPDATE Reference SET PageRangeNumberingType = 1 WHERE PageRangeNumberingType = 10";
                await command.ExecuteNonQueryAsync();
                // The same three-step 0/1 swap is applied to KnowledgeItem.NumberingType, again
                // parking at 10. A row with 0 ends at 1, a row with 1 ends at 0, and codes other
                // than 0, 1 and 10 are untouched.
                command.CommandText = "UPDATE KnowledgeItem SET NumberingType = 10 WHERE NumberingType = 0";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "UPDATE KnowledgeItem SET NumberingType = 0 WHERE NumberingType = 1";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "UPDATE KnowledgeItem SET NumberingType = 1 WHERE NumberingType = 10";
                await command.ExecuteNonQueryAsync();
                // Update task item priority
                command.CommandText = "UPDATE TaskItem SET Importance = -1 WHERE Importance = 0";
                await command.ExecuteNonQueryAsync();
                // Importance codes shift down by one: 0 to -1, 1 to 0, 2 to 1. The statements run
                // from the lowest code up, so each target value has already been vacated. Running
                // 2 to 1 first would let the following statements carry those rows on to 0 and
                // then to -1.
                command.CommandText = "UPDATE TaskItem SET Importance = 0 WHERE Importance = 1";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "UPDATE TaskItem SET Importance = 1 WHERE Importance = 2";
                await command.ExecuteNonQueryAsync();

                // Update CoreStatement
                command.CommandText = "UPDATE KnowledgeItem SET CoreStatement = CoreStatement || '\u00A0…' WHERE KnowledgeItemType = 0 AND CoreStatementUpdateType = 0 AND NOT CoreStatement IS NULL";
                // Appends a no-break space and an ellipsis to the core statement of knowledge
                // items whose type and update-type codes are both 0; NULL statements are excluded
                // by the WHERE clause. Each run appends the suffix again, so this statement must
                // run only once per file.
                await command.ExecuteNonQueryAsync();

                // Update project settings
                command.CommandText = "UPDATE ProjectSettings SET BaseCtaVersion = '3.9', BaseCtaSR = 1";
                // There is no WHERE clause, so every ProjectSettings row gets version '3.9' and SR
                // 1. The BaseCtaVersion and BaseCtaSR columns must exist, or the statement fails
                // and the step rolls back.
                await command.ExecuteNonQueryAsync();

                // Update database version
                command.CommandText = $"SELECT Count(*) FROM sqlite_master WHERE type='table' AND name = 'DBVersion'";
                // Count(*) is 1 when a DBVersion table exists and 0 otherwise, and the version row
                // is rewritten only in the first case. A file without the table carries no
                // DBVersion stamp until the SR1 to SR2 step creates one.
                if (Convert.ToInt32(await command.ExecuteScalarAsync()) == 1)
                {
                    command.CommandText = "UPDATE DBVersion SET Version = '3.9', ServiceRelease = 1";
                    await command.ExecuteNonQueryAsync();
                }
            }

            transaction.Commit();
        }
        catch (Exception)
        {
            // Rollback undoes every statement of the step, then throw; rethrows the original
            // exception with its stack trace. The using declarations dispose the transaction and
            // connection afterwards.
            transaction.Rollback();
            throw;
        }
    }

    /// <summary>
    /// Converts Citavi 3.9 Service Release 0 to Citavi 3.9 Service Release 1.
    /// </summary>
    internal static async Task Convert_39SR0_To_39SR1(string filePath)
    {
        // Upgrades an SR0 file to SR1 by running only the tail of the 3.0 SR6 conversion: the
        // core-statement suffix, the ProjectSettings stamp and the conditional DBVersion update.
        // No columns are added and no codes are remapped.
        using var connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath);
        using var transaction = connectionInfo.BeginTransaction();
        try
        {
            using (var command = connectionInfo.CreateCommand())
            {
                // Update CoreStatement
                command.CommandText = "UPDATE KnowledgeItem SET CoreStatement = CoreStatement || '\u00A0…' WHERE KnowledgeItemType = 0 AND CoreStatementUpdateType = 0 AND NOT CoreStatement IS NULL";
                // This is the same suffix append as in the SR6 conversion; if both conversions ran
                // on one file, the suffix would be appended twice.
                await command.ExecuteNonQueryAsync();

                // Update project settings
                command.CommandText = "UPDATE ProjectSettings SET BaseCtaVersion = '3.9', BaseCtaSR = 1";
                await command.ExecuteNonQueryAsync();

                // Update database version
                command.CommandText = $"SELECT Count(*) FROM sqlite_master WHERE type='table' AND name = 'DBVersion'";
                if (Convert.ToInt32(await command.ExecuteScalarAsync()) == 1)
                {
                    command.CommandText = "UPDATE DBVersion SET Version = '3.9', ServiceRelease = 1";
                    await command.ExecuteNonQueryAsync();
                }
            }

            transaction.Commit();
        }
        catch (Exception)
        {
            transaction.Rollback();
            throw;
        }
    }

    /// <summary>
    /// Converts Citavi 3.9 Service Release 1 to Citavi 3.9 Service Release 2.
    /// </summary>
    internal static async Task Convert_39SR1_To_39SR2(string filePath)
    {
        // Brings the file to 3.9 SR2 in three parts. It makes sure a DBVersion table exists and is
        // stamped, rebuilds ProjectSettings with a fixed column set, and rewrites
        // PlaceOfPublication values that contain commas.
        using var connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath);
        using var transaction = connectionInfo.BeginTransaction();
        try
        {
            using (var command = connectionInfo.CreateCommand())
            {
                // Update database version
                command.CommandText = $"SELECT Count(*) FROM sqlite_master WHERE type='table' AND name = 'DBVersion'";
                if (Convert.ToInt32(await command.ExecuteScalarAsync()) == 1)
                {
                    command.CommandText = "UPDATE DBVersion SET Version = '3.9', ServiceRelease = 2";
                    await command.ExecuteNonQueryAsync();
                }
                else
                {
                    // Create DBVersion table and set correct version
                    command.CommandText = "CREATE TABLE DBVersion (DummyPK INT, Version TEXT, ServiceRelease INT, PRIMARY KEY (DummyPK) ON CONFLICT REPLACE)";
                    // DummyPK is the primary key with ON CONFLICT REPLACE, so any later insert
                    // with DummyPK 0 replaces this row instead of failing. The table therefore
                    // holds one version row, which the unconditional UPDATE statements of the
                    // later steps rely on.
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "INSERT INTO DBVersion (DummyPK, Version, ServiceRelease) VALUES (0, '3.9', 2)";
                    await command.ExecuteNonQueryAsync();

                }

                // ProjectSettings is rebuilt in four statements: create ProjectSettings2, copy the
                // six listed columns, drop the old table, rename. The result has exactly these six
                // columns, so any other column of the old table, such as BaseCtaVersion and
                // BaseCtaSR written by the earlier steps, is dropped together with its data.
                command.CommandText = "CREATE TABLE ProjectSettings2 (Settings TEXT, LastChangeTime DATETIME, LastReferenceID TEXT, CanWrite BOOL, ProjectRecordVersion LONG DEFAULT '0', RecordVersion LONG DEFAULT '0')";
                await command.ExecuteNonQueryAsync();

                // The SELECT names all six columns, so the old table must have each of them or the
                // statement fails and the whole step rolls back. Because every column is listed,
                // the DEFAULT '0' values apply only to rows inserted later that omit them; copied
                // NULLs stay NULL.
                command.CommandText = "INSERT INTO ProjectSettings2 (Settings, LastChangeTime, LastReferenceID, CanWrite, ProjectRecordVersion, RecordVersion) SELECT Settings, LastChangeTime, LastReferenceID, CanWrite, ProjectRecordVersion, RecordVersion FROM ProjectSettings";
                await command.ExecuteNonQueryAsync();

                command.CommandText = "DROP TABLE ProjectSettings";
                await command.ExecuteNonQueryAsync();

                // Renaming last means ProjectSettings is missing only between the drop and the
                // rename, and both happen inside the transaction.
                command.CommandText = "ALTER TABLE ProjectSettings2 RENAME TO [ProjectSettings]";
                await command.ExecuteNonQueryAsync();

                // Rows are read into a list first, so the reader is closed before the same command
                // object is switched to the UPDATE text and executed again.
                var result = new List<KeyValuePair<string, string>>();
                command.CommandText = "SELECT ID, PlaceOfPublication FROM Reference WHERE NOT PlaceOfPublication IS NULL";
                using (var dataReader = await command.ExecuteReaderAsync())
                {
                    while (dataReader.Read())
                    {
                        // The query excludes NULL places, so ToString yields the stored text. The
                        // ID is kept as a string and passed back unchanged as @ID.
                        result.Add(new KeyValuePair<string, string>(dataReader[0].ToString(), dataReader[1].ToString()));
                    }
                }

                command.CommandText = "UPDATE Reference SET PlaceOfPublication = @PlaceOfPublication WHERE ID = @ID";
                // The parameters are cleared and then created once. The returned parameter objects
                // are kept and only their Value is set for each row, so one command text serves
                // every update.
                command.Parameters.Clear();
                var placeOfPublicationParameter = DatabaseTool.AddParameterWithValue(command, "@PlaceOfPublication");
                var idParameter = DatabaseTool.AddParameterWithValue(command, "@ID");

                foreach (var item in result)
                {
                    // Values with no comma skip the parser and are left as they are.
                    if (!item.Value.Contains(","))
                        continue;

                    // Convert commas to semicolon in PlaceOfPublication
                    var placeOfPublication = PlaceOfPublicationTextParser.ConvertCommasToSemicolons(item.Value);
                    // Only values that the parser changed, compared ordinally, are written back,
                    // with one UPDATE per changed row matched by ID.
                    if (!placeOfPublication.Equals(item.Value, StringComparison.Ordinal))
                    {
                        placeOfPublicationParameter.Value = placeOfPublication;
                        idParameter.Value = item.Key;
                        await command.ExecuteNonQueryAsync();
                    }
                }

                command.CommandText = "UPDATE DBVersion SET ServiceRelease = 2";
                await command.ExecuteNonQueryAsync();
            }

            transaction.Commit();
        }
        catch (Exception)
        {
            transaction.Rollback();
            throw;
        }
    }

    /// <summary>
    /// Converts Citavi 3.9 Service Release 2 to Citavi 3.9.1.
    /// </summary>
    internal static async Task Convert_39SR2_To_391(string filePath)
    {
        // Adds Person.Sex and fills it in three passes: Sex.Neither for people with no first name,
        // a value derived from the first name by PersonTextParser, and Sex.Unknown for every row
        // still NULL. After the last pass no Person row has a NULL Sex.
        using var connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath);
        using var transaction = connectionInfo.BeginTransaction();
        try
        {
            using (var command = connectionInfo.CreateCommand())
            {
                command.CommandText = "ALTER TABLE Person ADD Sex INT";
                await command.ExecuteNonQueryAsync();

                // The parameter list is cleared before each parameterised statement, so values
                // from the previous statement are not carried along.
                command.Parameters.Clear();
                command.CommandText = "UPDATE Person SET Sex = @Sex WHERE FirstName IS NULL";
                // Rows without a first name are set first. They never reach the parser, because
                // the next query selects only non-null first names.
                DatabaseTool.AddParameterWithValue(command, "@Sex", Convert.ToInt32(Sex.Neither));
                await command.ExecuteNonQueryAsync();


                command.CommandText = "SELECT ID, FirstName FROM Person WHERE NOT FirstName IS NULL";
                // IDs and first names are buffered, so the reader is closed before the command is
                // reused for updates.
                var idAndFirstNames = new List<Tuple<string, string>>();
                using (var dataReader = await command.ExecuteReaderAsync())
                {
                    while (dataReader.Read())
                    {
                        idAndFirstNames.Add(Tuple.Create(dataReader[0].ToString(), dataReader[1].ToString()));
                    }
                }

                command.CommandText = "UPDATE Person SET Sex = @Sex WHERE ID = @ID";
                command.Parameters.Clear();
                var idParameter = DatabaseTool.AddParameterWithValue(command, "@ID");
                var sexParameter = DatabaseTool.AddParameterWithValue(command, "@Sex");

                foreach (var tuple in idAndFirstNames)
                {
                    var sex = PersonTextParser.GetSexFromFirstName(tuple.Item2);
                    // Unknown results are not written here. Those rows keep NULL and the final
                    // pass sets them to Unknown, which gives the same value with fewer updates.
                    if (sex == Sex.Unknown)
                        continue;

                    idParameter.Value = tuple.Item1;
                    // The enum is stored as its integer value, matching the Neither and Unknown
                    // passes.
                    sexParameter.Value = Convert.ToInt32(sex);
                    await command.ExecuteNonQueryAsync();
                }

                command.Parameters.Clear();
                // This pass must run after the per-name pass. The only rows still NULL are those
                // whose first name gave Unknown, so it does not overwrite derived values.
                command.CommandText = "UPDATE Person SET Sex = @Sex WHERE Sex IS NULL";
                DatabaseTool.AddParameterWithValue(command, "@Sex", Convert.ToInt32(Sex.Unknown));
                await command.ExecuteNonQueryAsync();

                // DBVersion is updated without an existence check or a WHERE clause, relying on
                // the table that the SR1 to SR2 step creates when it is missing. The version
                // becomes '3.9.1' and ServiceRelease is reset to 0.
                command.CommandText = "UPDATE DBVersion SET Version = '3.9.1', ServiceRelease = 0";
                await command.ExecuteNonQueryAsync();
            }
            transaction.Commit();
        }
        catch (Exception)
        {
            transaction.Rollback();
            throw;
        }
    }

    /// <summary>
    /// Converts Citavi 3.9.1 to Citavi 3.9.2.
    /// </summary>
    internal static async Task Convert_391_To_392(string filePath)
    {
        // Adds the Person.Abbreviation column and stamps DBVersion as 3.9.2. On a file that
        // already has the column, the ALTER fails and the step rolls back.
        using var connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath);
        using var transaction = connectionInfo.BeginTransaction();
        try
        {
            using (var command = connectionInfo.CreateCommand())
            {
                command.CommandText = "ALTER TABLE Person ADD Abbreviation TEXT";
                await command.ExecuteNonQueryAsync();


                command.CommandText = "UPDATE DBVersion SET Version = '3.9.2', ServiceRelease = 0";
                await command.ExecuteNonQueryAsync();
            }
            transaction.Commit();
        }
        catch (Exception)
        {
            transaction.Rollback();
            throw;
        }
    }

    /// <summary>
    /// Converts Citavi 3.9.2 to Citavi 3.9.9.
    /// </summary>
    internal static async Task Convert_392_To_399(string filePath)
    {
        // Adds a ReservedData TEXT column to each entity table and stamps DBVersion as 3.9.9;
        // Account and Role get the column only when HasAccountTable returns true. The other ALTER
        // statements are unconditional, so a missing table or an existing ReservedData column
        // aborts the step and rolls it back.
        using var connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath);
        using var transaction = connectionInfo.BeginTransaction();
        try
        {
            using (var command = connectionInfo.CreateCommand())
            {
                if (await HasAccountTable(command))
                {
                    command.CommandText = "ALTER TABLE Account ADD ReservedData TEXT";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Role ADD ReservedData TEXT";
                    await command.ExecuteNonQueryAsync();
                }

                command.CommandText = "ALTER TABLE Category ADD ReservedData TEXT";
                await command.ExecuteNonQueryAsync();

                command.CommandText = "ALTER TABLE EntityLink ADD  ReservedData TEXT";
                await command.ExecuteNonQueryAsync();

                command.CommandText = "ALTER TABLE Keyword ADD ReservedData TEXT";
                await command.ExecuteNonQueryAsync();

                command.CommandText = "ALTER TABLE KnowledgeItem ADD ReservedData TEXT";
                await command.ExecuteNonQueryAsync();

                command.CommandText = "ALTER TABLE Library ADD ReservedData TEXT";
                await command.ExecuteNonQueryAsync();

                command.CommandText = "ALTER TABLE Location ADD ReservedData TEXT";
                await command.ExecuteNonQueryAsync();

                command.CommandText = "ALTER TABLE Person ADD ReservedData TEXT";
                await command.ExecuteNonQueryAsync();

                command.CommandText = "ALTER TABLE Periodical ADD ReservedData TEXT";
                await command.ExecuteNonQueryAsync();

                command.CommandText = "ALTER TABLE Publisher ADD ReservedData TEXT";
                await command.ExecuteNonQueryAsync();

                command.CommandText = "ALTER TABLE Reference ADD ReservedData TEXT";
                await command.ExecuteNonQueryAsync();

                command.CommandText = "ALTER TABLE SeriesTitle ADD ReservedData TEXT";
                await command.ExecuteNonQueryAsync();

                command.CommandText = "ALTER TABLE TaskItem ADD ReservedData TEXT";
                await command.ExecuteNonQueryAsync();

                // As in the 3.9.1 and 3.9.2 steps, every DBVersion row is overwritten without an
                // existence check, and ServiceRelease goes back to 0.
                command.CommandText = "UPDATE DBVersion SET Version = '3.9.9', ServiceRelease = 0";
                await command.ExecuteNonQueryAsync();
            }

            transaction.Commit();
        }
        catch (Exception)
        {
            transaction.Rollback();
            throw;
        }
    }
    #endregion
}
