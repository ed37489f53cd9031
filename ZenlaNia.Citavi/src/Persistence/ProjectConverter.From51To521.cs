/*
 * Upgrades a project's SQLite database file one schema step at a time, from 5.1 up to 5.1.8 and
 * from 5.2 to 5.2.1. Each converter opens its own connection on the given path and runs all its
 * statements in one transaction. Each one ends by writing the new version string into DBVersion
 * with ServiceRelease reset to 0, so the schema change and the version stamp commit together or
 * not at all. On any exception the transaction is rolled back and the exception rethrown, which
 * leaves the file at its earlier version. The steps build on each other and must run in version
 * order. 5.1.3 adds EntityLink.Indication. 5.1.4 rebuilds EntityLink with Source and Target
 * columns and copies Indication across. 5.1.6 then fills Indication by matching on those new type
 * columns.
 */
using ZenlaNia.Citavi;
using ZenlaNia.Logging;
using System;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.Persistence
{
    static internal partial class ProjectConverter
    {
        /// <summary>
        /// Removes the DocumentLink table and stamps the file as 5.1.2. IF EXISTS makes the drop a
        /// no-op on a file without that table, so there only the version update changes anything.
        /// </summary>
        internal static async Task Convert_51_To_512(string filePath)
        {
            using GarretraSQLiteConnection connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath, CancellationToken.None);
            using DbTransaction transaction = connectionInfo.BeginTransaction();
            try
            {
                using DbCommand command = connectionInfo.CreateCommand();
                command.CommandText = "DROP TABLE IF EXISTS DocumentLink;";
                await command.ExecuteNonQueryAsync();

                // Update version table
                command.CommandText = "UPDATE DBVersion SET Version = '5.1.2', ServiceRelease = 0";
                await command.ExecuteNonQueryAsync();

                // Commit comes only after the version row is written, so a failure in either
                // statement leaves both undone.
                transaction.Commit();
            }
            catch
            {
                // Rolling back before rethrowing keeps the file at its prior version, with neither
                // the drop nor the new version stamp applied.
                transaction.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Adds a nullable Indication column to EntityLink. Existing rows read NULL there until the
        /// 5.1.6 step labels some of them.
        /// </summary>
        internal static async Task Convert_512_To_513(string filePath)
        {
            using GarretraSQLiteConnection connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath, CancellationToken.None);
            using DbTransaction transaction = connectionInfo.BeginTransaction();
            try
            {
                using DbCommand command = connectionInfo.CreateCommand();
                // SQLite's ADD COLUMN throws if the column already exists, so running this step a
                // second time on the same file ends in rollback and rethrow.
                command.CommandText = "ALTER TABLE EntityLink ADD COLUMN Indication TEXT;";
                await command.ExecuteNonQueryAsync();

                command.CommandText = "UPDATE DBVersion SET Version = '5.1.3', ServiceRelease = 0";
                await command.ExecuteNonQueryAsync();

                transaction.Commit();
            }
            catch
            {
                transaction.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Rebuilds EntityLink in a new shape. The ActiveEntity and PassiveEntity columns become
        /// Source and Target columns, user-id audit columns and a RecordVersion counter are added,
        /// and each cascade-delete trigger that touches EntityLink is recreated to use SourceID and
        /// TargetID. Rows are copied one at a time through a parameterized insert while a second
        /// command on the same connection reads the old table.
        /// </summary>
        internal static async Task Convert_513_To_514(string filePath)
        {
            using GarretraSQLiteConnection connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath, CancellationToken.None);
            using DbTransaction transaction = connectionInfo.BeginTransaction();
            try
            {
                using DbCommand command = connectionInfo.CreateCommand();
                using DbCommand command2 = connectionInfo.CreateCommand();

                // RecordVersion is NOT NULL with default 0, so copied rows, which never bind it,
                // start at 0. CreatedByUserId and ModifiedByUserId are not in the insert list and
                // stay NULL.
                command.CommandText = "CREATE TABLE EntityLink2 (ID GUID CONSTRAINT PK_EntityLink PRIMARY KEY, CreatedBy TEXT, CreatedByUserId TEXT, CreatedOn DATETIME, ModifiedBy TEXT, ModifiedByUserId TEXT, ModifiedOn DATETIME, Indication TEXT, Notes TEXT, Source TEXT, SourceType TEXT, SourceID GUID, SourceData TEXT, Target TEXT, TargetType TEXT, TargetID GUID, TargetData TEXT, RelationType INT, ReservedData TEXT, RecordVersion LONG NOT NULL CONSTRAINT EntityLink_RecordVersion DEFAULT 0)";
                await command.ExecuteNonQueryAsync();

                command.CommandText = "INSERT INTO EntityLink2 ( ID,  CreatedBy,  CreatedOn,  ModifiedBy,  ModifiedOn,  Indication,  Notes,  Source,  SourceType,  SourceID,  SourceData,  Target,  TargetType,  TargetID,  TargetData,  RelationType,  ReservedData) VALUES (@ID, @CreatedBy, @CreatedOn, @ModifiedBy, @ModifiedOn, @Indication, @Notes, @Source, @SourceType, @SourceID, @SourceData, @Target, @TargetType, @TargetID, @TargetData, @RelationType, @ReservedData)";
                // The parameters are created once and only their Value is reset per row, so the
                // same insert text runs for every source row.
                command.Parameters.Clear();
                var id = DatabaseTool.AddParameterWithValue(command, "@ID");
                var createdBy = DatabaseTool.AddParameterWithValue(command, "@CreatedBy");
                var createdOn = DatabaseTool.AddParameterWithValue(command, "@CreatedOn");
                var modifiedBy = DatabaseTool.AddParameterWithValue(command, "@ModifiedBy");
                var modifiedOn = DatabaseTool.AddParameterWithValue(command, "@ModifiedOn");
                var indication = DatabaseTool.AddParameterWithValue(command, "@Indication");
                var notes = DatabaseTool.AddParameterWithValue(command, "@Notes");
                var source = DatabaseTool.AddParameterWithValue(command, "@Source");
                var sourceType = DatabaseTool.AddParameterWithValue(command, "@SourceType");
                var sourceID = DatabaseTool.AddParameterWithValue(command, "@SourceID");
                var sourceData = DatabaseTool.AddParameterWithValue(command, "@SourceData");
                var target = DatabaseTool.AddParameterWithValue(command, "@Target");
                var targetType = DatabaseTool.AddParameterWithValue(command, "@TargetType");
                var targetID = DatabaseTool.AddParameterWithValue(command, "@TargetID");
                var targetData = DatabaseTool.AddParameterWithValue(command, "@TargetData");
                var relationType = DatabaseTool.AddParameterWithValue(command, "@RelationType");
                var reservedData = DatabaseTool.AddParameterWithValue(command, "@ReservedData");


                // Column ordinals used below follow this select list: 5 to 7 are the active side
                // (name, ID, pages), 8 is Indication, 9 is Notes, 10 to 12 are the passive side,
                // 13 is RelationType and 14 is ReservedData.
                command2.CommandText = "SELECT ID, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn, ActiveEntityName,  ActiveEntityID,  ActiveEntityPages,  Indication,  Notes,  PassiveEntityName,  PassiveEntityID,  PassiveEntityPages,  RelationType, ReservedData FROM EntityLink";
                using (DbDataReader dataReader = command2.ExecuteReader())
                {
                    // An empty EntityLink yields no inserts; the table is still swapped and the
                    // triggers still rewritten.
                    while (dataReader.Read())
                    {
                        // Insert into new table
                        id.Value = dataReader.GetGuid(0);
                        // Nullable columns map to DBNull.Value, which ADO.NET sends as SQL NULL.
                        // The (object) cast gives both branches of the conditional one type.
                        createdBy.Value = dataReader.IsDBNull(1) ? DBNull.Value : (object)dataReader.GetString(1);
                        createdOn.Value = dataReader.IsDBNull(2) ? DBNull.Value : (object)dataReader.GetDateTime(2);
                        modifiedBy.Value = dataReader.IsDBNull(3) ? DBNull.Value : (object)dataReader.GetString(3);
                        modifiedOn.Value = dataReader.IsDBNull(4) ? DBNull.Value : (object)dataReader.GetDateTime(4);
                        indication.Value = dataReader.IsDBNull(8) ? DBNull.Value : (object)dataReader.GetString(8);
                        notes.Value = dataReader.IsDBNull(9) ? DBNull.Value : (object)dataReader.GetString(9);
                        // Source joins the GUID text, a colon and the entity name, and it is NULL
                        // if either part is NULL. For example, ActiveEntityID
                        // 3f2504e0-4f89-11d3-9a0c-0305e82c3301 with ActiveEntityName Reference
                        // gives 3f2504e0-4f89-11d3-9a0c-0305e82c3301:Reference, because
                        // Guid.ToString() writes lowercase hyphenated hex.
                        source.Value = dataReader.IsDBNull(5) || dataReader.IsDBNull(6) ? DBNull.Value : (object)(dataReader.GetGuid(6).ToString() + ":" + dataReader.GetString(5));
                        // SourceType and SourceID keep the two parts apart. Each is NULL only when
                        // its own column is NULL, unlike Source, which needs both.
                        sourceType.Value = dataReader.IsDBNull(5) ? DBNull.Value : (object)dataReader.GetString(5);
                        sourceID.Value = dataReader.IsDBNull(6) ? DBNull.Value : (object)dataReader.GetGuid(6);
                        sourceData.Value = dataReader.IsDBNull(7) ? DBNull.Value : (object)dataReader.GetString(7);
                        // Target is built the same way from PassiveEntityID at ordinal 11 and
                        // PassiveEntityName at ordinal 10.
                        target.Value = dataReader.IsDBNull(10) || dataReader.IsDBNull(11) ? DBNull.Value : (object)(dataReader.GetGuid(11).ToString() + ":" + dataReader.GetString(10));
                        targetType.Value = dataReader.IsDBNull(10) ? DBNull.Value : (object)dataReader.GetString(10);
                        targetID.Value = dataReader.IsDBNull(11) ? DBNull.Value : (object)dataReader.GetGuid(11);
                        targetData.Value = dataReader.IsDBNull(12) ? DBNull.Value : (object)dataReader.GetString(12);
                        // RelationType is read with GetInt32, so stored values must fit a 32-bit
                        // int.
                        relationType.Value = dataReader.IsDBNull(13) ? DBNull.Value : (object)dataReader.GetInt32(13);
                        reservedData.Value = dataReader.IsDBNull(14) ? DBNull.Value : (object)dataReader.GetString(14);

                        // Each insert runs while the reader is still open on the same connection
                        // and transaction.
                        await command.ExecuteNonQueryAsync();
                    }
                }

                // SQLite's DROP TABLE removes the table's triggers and indexes along with it. The
                // string captured here is handed to RestoreTriggers once EntityLink2 carries the
                // old name.
                string triggerText = await DropTriggers(command, "EntityLink", CancellationToken.None);

                command.CommandText = "DROP TABLE EntityLink";
                await command.ExecuteNonQueryAsync();

                // The rename runs after the drop because the name EntityLink must be free first.
                command.CommandText = "ALTER TABLE EntityLink2 RENAME TO [EntityLink]";
                await command.ExecuteNonQueryAsync();

                await RestoreTriggers(command, triggerText, CancellationToken.None);

                // The RecordVersion index is created after the rename, so it is attached to the
                // final table name.
                command.CommandText = "CREATE INDEX [IDX_EntityLink_RecordVersion] ON [EntityLink] ([RecordVersion])";
                await command.ExecuteNonQueryAsync();

                // The Account trigger is rewritten only when HasAccountTable returns true. A DROP
                // TRIGGER without IF EXISTS throws on a missing trigger, and here that means
                // rollback.
                if (await HasAccountTable(command))
                {
                    command.CommandText = "DROP TRIGGER Account_CascadeDelete";
                    await command.ExecuteNonQueryAsync();

                    // Every recreated trigger opens with the same two deletes, which remove links
                    // where the deleted row is either the source or the target. The statements
                    // after them keep each table's own cascades.
                    command.CommandText = "CREATE TRIGGER Account_CascadeDelete AFTER DELETE ON Account FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE SourceID = OLD.ID; DELETE FROM EntityLink WHERE TargetID = OLD.ID; END;";
                    await command.ExecuteNonQueryAsync();
                }

                // Triggers dropped without IF EXISTS must already exist or the whole step throws
                // and rolls back. The ones dropped with IF EXISTS work either way.
                command.CommandText = "DROP TRIGGER Category_CascadeDelete";
                await command.ExecuteNonQueryAsync();

                command.CommandText = "CREATE TRIGGER Category_CascadeDelete AFTER DELETE ON Category FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE SourceID = OLD.ID; DELETE FROM EntityLink WHERE TargetID = OLD.ID; DELETE FROM KnowledgeItemCategory WHERE CategoryID = OLD.ID; DELETE FROM ReferenceCategory WHERE CategoryID = OLD.ID; DELETE FROM CategoryCategory WHERE ParentCategoryID = OLD.ID OR SubcategoryID = OLD.ID; END;";
                await command.ExecuteNonQueryAsync();

                command.CommandText = "DROP TRIGGER Keyword_CascadeDelete";
                await command.ExecuteNonQueryAsync();

                command.CommandText = "CREATE TRIGGER Keyword_CascadeDelete AFTER DELETE ON Keyword FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE SourceID = OLD.ID; DELETE FROM EntityLink WHERE TargetID = OLD.ID; DELETE FROM ReferenceKeyword WHERE KeywordID = OLD.ID; DELETE FROM KnowledgeItemKeyword WHERE KeywordID = OLD.ID; END;";
                await command.ExecuteNonQueryAsync();

                // Both KnowledgeItem trigger names are dropped if present. Whichever name the file
                // had, it ends with only KnowledgeItem_CascadeDelete of the two.
                command.CommandText = "DROP TRIGGER IF EXISTS KnowledgeItem_CascadeDeleteAndSetNull";
                await command.ExecuteNonQueryAsync();

                command.CommandText = "DROP TRIGGER IF EXISTS KnowledgeItem_CascadeDelete";
                await command.ExecuteNonQueryAsync();

                command.CommandText = "CREATE TRIGGER KnowledgeItem_CascadeDelete AFTER DELETE ON KnowledgeItem FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE SourceID = OLD.ID; DELETE FROM EntityLink WHERE TargetID = OLD.ID; DELETE FROM KnowledgeItemCategory WHERE KnowledgeItemID = OLD.ID; DELETE FROM KnowledgeItemKeyword WHERE KnowledgeItemID = OLD.ID; END;";
                await command.ExecuteNonQueryAsync();

                command.CommandText = "DROP TRIGGER Library_CascadeDeleteAndSetNull";
                await command.ExecuteNonQueryAsync();

                // The SetNull variants also clear foreign keys: deleting a Library sets
                // Location.LibraryID to NULL instead of deleting the locations.
                command.CommandText = "CREATE TRIGGER Library_CascadeDeleteAndSetNull AFTER DELETE ON Library FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE SourceID = OLD.ID; DELETE FROM EntityLink WHERE TargetID = OLD.ID; UPDATE Location SET LibraryID = NULL WHERE LibraryID = OLD.ID; END;";
                await command.ExecuteNonQueryAsync();

                command.CommandText = "DROP TRIGGER Location_CascadeDelete";
                await command.ExecuteNonQueryAsync();

                command.CommandText = "CREATE TRIGGER Location_CascadeDelete AFTER DELETE ON Location FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE SourceID = OLD.ID; DELETE FROM EntityLink WHERE TargetID = OLD.ID; END;";
                await command.ExecuteNonQueryAsync();

                command.CommandText = "DROP TRIGGER Periodical_CascadeDeleteAndSetNull";
                await command.ExecuteNonQueryAsync();

                command.CommandText = "CREATE TRIGGER Periodical_CascadeDeleteAndSetNull AFTER DELETE ON Periodical FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE SourceID = OLD.ID; DELETE FROM EntityLink WHERE TargetID = OLD.ID; UPDATE Reference SET PeriodicalID = NULL WHERE PeriodicalID = OLD.ID; END;";
                await command.ExecuteNonQueryAsync();

                command.CommandText = "DROP TRIGGER Person_CascadeDelete";
                await command.ExecuteNonQueryAsync();

                command.CommandText = "CREATE TRIGGER Person_CascadeDelete AFTER DELETE ON Person FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE SourceID = OLD.ID; DELETE FROM EntityLink WHERE TargetID = OLD.ID; DELETE FROM ReferenceAuthor WHERE PersonID = OLD.ID; DELETE FROM ReferenceCollaborator WHERE PersonID = OLD.ID; DELETE FROM ReferenceEditor WHERE PersonID = OLD.ID; DELETE FROM ReferenceOrganization WHERE PersonID = OLD.ID; DELETE FROM ReferenceOthersInvolved WHERE PersonID = OLD.ID; DELETE FROM SeriesTitleEditor WHERE PersonID = OLD.ID; END;";
                await command.ExecuteNonQueryAsync();

                command.CommandText = "DROP TRIGGER Publisher_CascadeDelete";
                await command.ExecuteNonQueryAsync();

                command.CommandText = "CREATE TRIGGER Publisher_CascadeDelete AFTER DELETE ON Publisher FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE SourceID = OLD.ID; DELETE FROM EntityLink WHERE TargetID = OLD.ID; DELETE FROM ReferencePublisher WHERE PublisherID = OLD.ID; END;";
                await command.ExecuteNonQueryAsync();

                command.CommandText = "DROP TRIGGER IF EXISTS Reference_CascadeDelete";
                await command.ExecuteNonQueryAsync();

                // Deleting a Reference also deletes its KnowledgeItem, Location and TaskItem rows.
                // Each of those tables has a trigger created above, so those deletes fire in turn
                // and remove their EntityLink rows as well.
                command.CommandText = "CREATE TRIGGER Reference_CascadeDelete AFTER DELETE ON Reference FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE SourceID = OLD.ID; DELETE FROM EntityLink WHERE TargetID = OLD.ID; DELETE FROM KnowledgeItem WHERE ReferenceID = OLD.ID; DELETE FROM Location WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceAuthor WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceCategory WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceCollaborator WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceEditor WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceKeyword WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceOrganization WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceOthersInvolved WHERE ReferenceID = OLD.ID; DELETE FROM ReferencePublisher WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceReference WHERE ParentReferenceID = OLD.ID OR ChildReferenceID = OLD.ID; DELETE FROM TaskItem WHERE ReferenceID = OLD.ID; END;";
                await command.ExecuteNonQueryAsync();

                // The Role trigger updates Account, so it uses the same gate as the Account
                // trigger.
                if (await HasAccountTable(command))
                {
                    command.CommandText = "DROP TRIGGER Role_CascadeDeleteAndSetNull";
                    await command.ExecuteNonQueryAsync();

                    command.CommandText = "CREATE TRIGGER Role_CascadeDeleteAndSetNull AFTER DELETE ON Role FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE SourceID = OLD.ID; DELETE FROM EntityLink WHERE TargetID = OLD.ID; UPDATE Account SET RoleID = NULL WHERE RoleID = OLD.ID; END;";
                    await command.ExecuteNonQueryAsync();
                }

                command.CommandText = "DROP TRIGGER SeriesTitle_CascadeDeleteAndSetNull";
                await command.ExecuteNonQueryAsync();

                command.CommandText = "CREATE TRIGGER SeriesTitle_CascadeDeleteAndSetNull AFTER DELETE ON SeriesTitle FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE SourceID = OLD.ID; DELETE FROM EntityLink WHERE TargetID = OLD.ID; UPDATE Reference SET SeriesTitleID = NULL WHERE SeriesTitleID = OLD.ID; DELETE FROM SeriesTitleEditor WHERE SeriesTitleID = OLD.ID; END;";
                await command.ExecuteNonQueryAsync();

                command.CommandText = "DROP TRIGGER TaskItem_CascadeDelete";
                await command.ExecuteNonQueryAsync();

                command.CommandText = "CREATE TRIGGER TaskItem_CascadeDelete AFTER DELETE ON TaskItem FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE SourceID = OLD.ID; DELETE FROM EntityLink WHERE TargetID = OLD.ID; END;";
                await command.ExecuteNonQueryAsync();

                // Update version table
                command.CommandText = "UPDATE DBVersion SET Version = '5.1.4', ServiceRelease = 0";
                // The version is written last so it commits only together with the rebuilt table
                // and all the triggers.
                await command.ExecuteNonQueryAsync();

                transaction.Commit();
            }
            catch
            {
                transaction.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Adds an integer Relevance column to KnowledgeItem, defaulting to 0, and stamps the file
        /// as 5.1.5.
        /// </summary>
        internal static async Task Convert_514_To_515(string filePath)
        {
            using GarretraSQLiteConnection connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath, CancellationToken.None);
            using DbTransaction transaction = connectionInfo.BeginTransaction();
            try
            {
                // Add Relevance to KnowledgeItem
                using DbCommand command = connectionInfo.CreateCommand();
                // SQLite accepts a NOT NULL column in ADD COLUMN only with a non-null default, and
                // existing rows take 0 from it.
                command.CommandText = "ALTER TABLE KnowledgeItem ADD COLUMN Relevance INT NOT NULL CONSTRAINT DF_KnowledgeItem_Relevance DEFAULT 0;";
                await command.ExecuteNonQueryAsync();

                // Explicitly sets every existing row to 0, the same value the default already
                // supplies.
                command.CommandText = "UPDATE KnowledgeItem SET Relevance = 0;";
                await command.ExecuteNonQueryAsync();

                // Update version table
                command.CommandText = "UPDATE DBVersion SET Version = '5.1.5', ServiceRelease = 0";
                await command.ExecuteNonQueryAsync();

                transaction.Commit();
            }
            catch
            {
                transaction.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Labels existing links by the entity types at both ends. Links with any other type pair
        /// keep their current Indication.
        /// </summary>
        internal static async Task Convert_515_To_516(string filePath)
        {
            using GarretraSQLiteConnection connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath, CancellationToken.None);
            using DbTransaction transaction = connectionInfo.BeginTransaction();
            try
            {
                using DbCommand command = connectionInfo.CreateCommand();
                // SourceType and TargetType hold the entity names copied from ActiveEntityName and
                // PassiveEntityName in the 5.1.4 rebuild, so the match needs those exact strings.
                command.CommandText = "UPDATE EntityLink SET Indication = @Indication WHERE SourceType = 'Reference' AND TargetType = 'Reference';";
                DatabaseTool.AddParameterWithValue(command, "@Indication", "ReferenceLink");
                await command.ExecuteNonQueryAsync();

                // Clearing the parameters gives the second statement a single fresh @Indication
                // instead of a second parameter with the same name.
                command.Parameters.Clear();
                command.CommandText = "UPDATE EntityLink SET Indication = @Indication WHERE SourceType = 'KnowledgeItem' AND TargetType = 'KnowledgeItem';";
                DatabaseTool.AddParameterWithValue(command, "@Indication", "CommentOnQuotation");
                await command.ExecuteNonQueryAsync();

                // Update version table
                command.CommandText = "UPDATE DBVersion SET Version = '5.1.6', ServiceRelease = 0";
                await command.ExecuteNonQueryAsync();

                transaction.Commit();
            }
            catch
            {
                transaction.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Rebuilds KnowledgeItemKeyword and ReferenceKeyword with composite primary keys, keeping
        /// their triggers, then adds lookup indexes on both.
        /// </summary>
        internal static async Task Convert_516_To_517(string filePath)
        {
            using GarretraSQLiteConnection connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath, CancellationToken.None);
            using DbTransaction transaction = connectionInfo.BeginTransaction();
            try
            {
                using DbCommand command = connectionInfo.CreateCommand();
                // The primary key on (KnowledgeItemID, KeywordID) makes the copy below throw if
                // the old table holds a duplicate pair, and the whole step then rolls back.
                command.CommandText = "CREATE TABLE KnowledgeItemKeyword2 (KnowledgeItemID GUID, KeywordID GUID, KnowledgeItemIndex INT, PRIMARY KEY (KnowledgeItemID, KeywordID))";
                await command.ExecuteNonQueryAsync();

                command.CommandText = "INSERT INTO KnowledgeItemKeyword2 (KnowledgeItemID, KeywordID, KnowledgeItemIndex) SELECT KnowledgeItemID, KeywordID, KnowledgeItemIndex FROM KnowledgeItemKeyword";
                await command.ExecuteNonQueryAsync();

                // Uses the same capture, drop, rename and restore order as the EntityLink rebuild.
                // The trigger text taken before DROP TABLE is handed back after the rename.
                string triggerText = await DropTriggers(command, "KnowledgeItemKeyword", CancellationToken.None);

                command.CommandText = "DROP TABLE KnowledgeItemKeyword";
                await command.ExecuteNonQueryAsync();

                command.CommandText = "ALTER TABLE KnowledgeItemKeyword2 RENAME TO KnowledgeItemKeyword";
                await command.ExecuteNonQueryAsync();

                await RestoreTriggers(command, triggerText, CancellationToken.None);

                // ReferenceKeyword gets the same treatment, keyed on (ReferenceID, KeywordID); a
                // duplicate pair in the old table fails the step the same way.
                command.CommandText = "CREATE TABLE ReferenceKeyword2 (ReferenceID GUID, KeywordID GUID, PRIMARY KEY (ReferenceID, KeywordID))";
                await command.ExecuteNonQueryAsync();

                command.CommandText = "INSERT INTO ReferenceKeyword2 (ReferenceID, KeywordID) SELECT ReferenceID, KeywordID FROM ReferenceKeyword";
                await command.ExecuteNonQueryAsync();

                // triggerText is overwritten here because the KnowledgeItemKeyword text has
                // already been passed to RestoreTriggers.
                triggerText = await DropTriggers(command, "ReferenceKeyword", CancellationToken.None);

                command.CommandText = "DROP TABLE ReferenceKeyword";
                await command.ExecuteNonQueryAsync();

                command.CommandText = "ALTER TABLE ReferenceKeyword2 RENAME TO ReferenceKeyword";
                await command.ExecuteNonQueryAsync();

                await RestoreTriggers(command, triggerText, CancellationToken.None);

                // Indexes are added only after both renames. DROP TABLE removed the old indexes,
                // and the new ones must name the final tables.
                command.CommandText = "CREATE INDEX [IDX_KnowledgeItemKeyword_KnowledgeItemKeyword] ON [KnowledgeItemKeyword]([KnowledgeItemID], [KeywordID])";
                await command.ExecuteNonQueryAsync();

                command.CommandText = "CREATE INDEX [IDX_KnowledgeItemKeyword_KeywordKnowledgeItemIndex] ON [KnowledgeItemKeyword]([KeywordID], [KnowledgeItemIndex])";
                await command.ExecuteNonQueryAsync();

                command.CommandText = "CREATE INDEX [IDX_KnowledgeItemKeyword_Keyword] ON [KnowledgeItemKeyword] ([KeywordID])";
                await command.ExecuteNonQueryAsync();

                command.CommandText = "CREATE INDEX [IDX_ReferenceKeyword_Keyword] ON [ReferenceKeyword] ([KeywordID])";
                await command.ExecuteNonQueryAsync();

                // Update version table
                command.CommandText = "UPDATE DBVersion SET Version = '5.1.7', ServiceRelease = 0";
                await command.ExecuteNonQueryAsync();

                transaction.Commit();
            }
            catch
            {
                transaction.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Adds the Annotation table, where each row is tied to a Location by a required
        /// LocationID. Location's delete trigger is extended so annotations are deleted with their
        /// location.
        /// </summary>
        internal static async Task Convert_517_To_518(string filePath)
        {
            using GarretraSQLiteConnection connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath, CancellationToken.None);
            using DbTransaction transaction = connectionInfo.BeginTransaction();
            try
            {
                using DbCommand command = connectionInfo.CreateCommand();
                // Visible defaults to true and RecordVersion to 0. The table starts empty, so
                // these defaults apply only to later inserts.
                command.CommandText = "CREATE TABLE Annotation (ID GUID CONSTRAINT PK_Annotation PRIMARY KEY, CreatedBy TEXT, CreatedByUserId TEXT, CreatedOn DATETIME, ModifiedBy TEXT, ModifiedByUserId TEXT, ModifiedOn DATETIME, LocationID GUID NOT NULL, OriginalColor TEXT, Quads TEXT, Visible BOOL NOT NULL CONSTRAINT DF_Annotation_Visible DEFAULT true, ReservedData TEXT, RecordVersion LONG NOT NULL CONSTRAINT Annotation_RecordVersion DEFAULT 0)";
                await command.ExecuteNonQueryAsync();

                command.CommandText = "CREATE INDEX [IDX_Annotation_RecordVersion] ON [Annotation] ([RecordVersion])";
                await command.ExecuteNonQueryAsync();

                // Deleting an annotation removes the links that point from or to it, the same
                // pattern as the 5.1.4 triggers.
                command.CommandText = "CREATE TRIGGER Annotation_CascadeDelete AFTER DELETE ON Annotation FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE SourceID = OLD.ID; DELETE FROM EntityLink WHERE TargetID = OLD.ID; END;";
                await command.ExecuteNonQueryAsync();

                // SQLite has no ALTER TRIGGER, so the Location trigger is dropped and recreated;
                // IF EXISTS allows for it being absent.
                command.CommandText = "DROP TRIGGER IF EXISTS Location_CascadeDelete";
                await command.ExecuteNonQueryAsync();

                // Annotations of the location are deleted first, which fires
                // Annotation_CascadeDelete and removes their links. The location's own links are
                // deleted after that.
                command.CommandText = "CREATE TRIGGER Location_CascadeDelete AFTER DELETE ON Location FOR EACH ROW BEGIN DELETE FROM Annotation WHERE LocationID = OLD.ID; DELETE FROM EntityLink WHERE SourceID = OLD.ID; DELETE FROM EntityLink WHERE TargetID = OLD.ID; END;";
                await command.ExecuteNonQueryAsync();

                // Update version table
                command.CommandText = "UPDATE DBVersion SET Version = '5.1.8', ServiceRelease = 0";
                await command.ExecuteNonQueryAsync();

                transaction.Commit();
            }
            catch
            {
                transaction.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Moves the file to 5.2.1. ConvertProjectSettings52_To521 receives this command, so its
        /// statements join this transaction and are undone together with the version update if
        /// anything fails.
        /// </summary>
        internal static async Task Convert_52_To_521(string filePath)
        {
            using GarretraSQLiteConnection connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath, CancellationToken.None);
            using DbTransaction transaction = connectionInfo.BeginTransaction();
            try
            {
                using DbCommand command = connectionInfo.CreateCommand();

                // Runs before the version stamp, so a failure in the settings conversion leaves
                // DBVersion unchanged.
                await ConvertProjectSettings52_To521(command);

                // Update version table
                command.CommandText = "UPDATE DBVersion SET Version = '5.2.1', ServiceRelease = 0";
                await command.ExecuteNonQueryAsync();

                transaction.Commit();
            }
            catch
            {
                transaction.Rollback();
                throw;
            }
        }
    }
}
