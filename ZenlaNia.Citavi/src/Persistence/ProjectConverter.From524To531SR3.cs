/*
 * Upgrades a project's SQLite database one schema step at a time, from 5.2.4 up to 5.3.1 service
 * release 3, with one method per step that takes the file path. Each step opens its own connection
 * and begins a single transaction. It then runs a fixed series of SQL statements through one
 * reused command, and its last statement writes the new Version and ServiceRelease into DBVersion
 * before the commit. If any statement throws, the transaction is rolled back and the exception
 * rethrown, so that step leaves the file unchanged. Steps that change a table's columns build a
 * copy, drop the original and rename the copy, saving and restoring its triggers around the drop
 * with DropTriggers and RestoreTriggers. Some steps depend on tables made by earlier ones:
 * Collection is created in the 5.3.0 step and split up in the 5.3.1 step.
 */
using System;
using System.Data.Common;
using System.Data.SQLite;
using System.Threading;
using System.Threading.Tasks;

using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Persistence
{
    internal static partial class ProjectConverter
    {
        #region Methods

        #region Internal Methods

        /// <summary>
        /// Lowers every AddressInfo value above 1 by one in both Location and KnowledgeItem, then
        /// stamps 5.2.5. For example, 2 becomes 1, 3 becomes 2 and 4 becomes 3, while 0 and 1 stay
        /// as they are, so rows that held 1 and rows that held 2 end up sharing the value 1. No
        /// cancellation is possible, because the connection is opened with CancellationToken.None
        /// and each statement runs without a token.
        /// </summary>
        internal static async Task Convert_524_To_525(string filePath)
        {
            using GarretraSQLiteConnection connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath, CancellationToken.None);
            using DbTransaction transaction = connectionInfo.BeginTransaction();
            // Every statement below runs inside the transaction begun above, so a failure partway
            // through never leaves Location decremented while KnowledgeItem is not.
            try
            {
                // One command object is reused for every statement by swapping its CommandText.
                // The using declarations dispose command, transaction and connection in reverse
                // order when the method exits.
                using var command = connectionInfo.CreateCommand();
                // The WHERE clause is applied row by row in a single UPDATE, so each row is
                // decremented exactly once. A row that drops from 3 to 2 is not picked up again by
                // the same statement.
                command.CommandText = "UPDATE Location SET AddressInfo = AddressInfo - 1 WHERE AddressInfo > 1";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "UPDATE KnowledgeItem SET AddressInfo = AddressInfo - 1 WHERE AddressInfo > 1";
                await command.ExecuteNonQueryAsync();
                // The version stamp is written last and inside the transaction, so DBVersion only
                // reports 5.2.5 once both decrements above have succeeded.
                command.CommandText = "UPDATE DBVersion SET Version = '5.2.5', ServiceRelease = 0";
                await command.ExecuteNonQueryAsync();

                // If Commit is never reached, disposing the transaction at the end of the using
                // scope leaves the changes uncommitted.
                transaction.Commit();
            }
            catch
            {
                // Rolling back here undoes every statement already run in this method, including
                // any partial work. The bare throw then passes the original exception and its
                // stack trace on to the caller.
                transaction.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Prepends '../' to relative paths that already begin with '../', then stamps 5.2.6.
        /// Location and KnowledgeItem rows are changed only where AddressInfo is 3, while
        /// Reference.CoverPath is changed regardless of any address kind. For example,
        /// '../docs/a.pdf' becomes '../../docs/a.pdf', and 'docs/a.pdf' or an absolute path is left
        /// as it is.
        /// </summary>
        internal static async Task Convert_525_To_526(string filePath)
        {
            using GarretraSQLiteConnection connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath, CancellationToken.None);
            using DbTransaction transaction = connectionInfo.BeginTransaction();
            try
            {
                using var command = connectionInfo.CreateCommand();
                // In SQLite, || concatenates strings, and LIKE '../%' matches values whose first
                // three characters are '../'. A NULL Address fails the LIKE test and stays NULL.
                // Running this statement again on the same rows would add another '../', because
                // the result still matches the filter.
                command.CommandText = "UPDATE Location SET Address = '../' || Address WHERE AddressInfo = 3 AND Address LIKE '../%'";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "UPDATE KnowledgeItem SET Address = '../' || Address WHERE AddressInfo = 3 AND Address LIKE '../%'";
                await command.ExecuteNonQueryAsync();
                // Unlike the two statements above, this one has no AddressInfo test, so every
                // CoverPath that starts with '../' gains one more level.
                command.CommandText = "UPDATE Reference SET CoverPath = '../' || CoverPath WHERE CoverPath LIKE '../%'";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "UPDATE DBVersion SET Version = '5.2.6', ServiceRelease = 0";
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
        /// Replaces the literal timestamp text '0001-01-01 00:00:00' with NULL in CreatedOn and
        /// ModifiedOn across fourteen tables, then stamps 5.2.7. Only an exact text match is
        /// changed. A value stored in another format, or any other date, is left untouched.
        /// </summary>
        internal static async Task Convert_526_To_527(string filePath)
        {
            using GarretraSQLiteConnection connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath, CancellationToken.None);
            using DbTransaction transaction = connectionInfo.BeginTransaction();
            try
            {
                using var command = connectionInfo.CreateCommand();
                // Each table gets two statements, one for CreatedOn and one for ModifiedOn, so a
                // row where only one column holds the literal keeps its other date.
                command.CommandText = "update Annotation set CreatedOn = null where CreatedOn = '0001-01-01 00:00:00'";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "update Annotation set ModifiedOn = null where ModifiedOn = '0001-01-01 00:00:00'";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "update Category set CreatedOn = null where CreatedOn = '0001-01-01 00:00:00'";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "update Category set ModifiedOn = null where ModifiedOn = '0001-01-01 00:00:00'";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "update EntityLink set CreatedOn = null where CreatedOn = '0001-01-01 00:00:00'";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "update EntityLink set ModifiedOn = null where ModifiedOn = '0001-01-01 00:00:00'";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "update Keyword set CreatedOn = null where CreatedOn = '0001-01-01 00:00:00'";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "update Keyword set ModifiedOn = null where ModifiedOn = '0001-01-01 00:00:00'";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "update KnowledgeItem set CreatedOn = null where CreatedOn = '0001-01-01 00:00:00'";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "update KnowledgeItem set ModifiedOn = null where ModifiedOn = '0001-01-01 00:00:00'";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "update Library set CreatedOn = null where CreatedOn = '0001-01-01 00:00:00'";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "update Library set ModifiedOn = null where ModifiedOn = '0001-01-01 00:00:00'";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "update Location set CreatedOn = null where CreatedOn = '0001-01-01 00:00:00'";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "update Location set ModifiedOn = null where ModifiedOn = '0001-01-01 00:00:00'";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "update Periodical set CreatedOn = null where CreatedOn = '0001-01-01 00:00:00'";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "update Periodical set ModifiedOn = null where ModifiedOn = '0001-01-01 00:00:00'";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "update Person set CreatedOn = null where CreatedOn = '0001-01-01 00:00:00'";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "update Person set ModifiedOn = null where ModifiedOn = '0001-01-01 00:00:00'";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "update Publisher set CreatedOn = null where CreatedOn = '0001-01-01 00:00:00'";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "update Publisher set ModifiedOn = null where ModifiedOn = '0001-01-01 00:00:00'";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "update Reference set CreatedOn = null where CreatedOn = '0001-01-01 00:00:00'";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "update Reference set ModifiedOn = null where ModifiedOn = '0001-01-01 00:00:00'";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "update SeriesTitle set CreatedOn = null where CreatedOn = '0001-01-01 00:00:00'";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "update SeriesTitle set ModifiedOn = null where ModifiedOn = '0001-01-01 00:00:00'";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "update TaskItem set CreatedOn = null where CreatedOn = '0001-01-01 00:00:00'";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "update TaskItem set ModifiedOn = null where ModifiedOn = '0001-01-01 00:00:00'";
                await command.ExecuteNonQueryAsync();
                // The version row is stamped after all twenty-eight cleanup statements, so a
                // failure in any of them rolls back the whole step and the version stays at 5.2.6.
                command.CommandText = "UPDATE DBVersion SET Version = '5.2.7', ServiceRelease = 0";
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
        /// Renames TaskItem rows whose Name is one of five fixed literals to the value given for
        /// that task, then stamps 5.2.8. Three of the new names come from the Enums resource
        /// strings and two from KnownTaskName enum member names. For example, a row named 'ScanIn'
        /// receives the text of KnownTaskName.Photocopy.ToString().
        /// </summary>
        internal static async Task Convert_527_To_528(string filePath)
        {
            using GarretraSQLiteConnection connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath, CancellationToken.None);
            using DbTransaction transaction = connectionInfo.BeginTransaction();
            try
            {
                using var command = connectionInfo.CreateCommand();
                // The parameter list is emptied before the single @TaskName parameter is added, so
                // the command carries exactly one parameter through every statement below.
                command.Parameters.Clear();
                // The parameter is created once with DBNull as its placeholder value. Each block
                // below then sets its Value before executing, so the statement text and the value
                // must be changed together.
                var taskNameParameter = DatabaseTool.AddParameterWithValue(command, "@TaskName", DBNull.Value);
                command.CommandText = "UPDATE TaskItem SET Name = @TaskName where name = 'EnterLocations'";
                // The value is assigned after CommandText and before ExecuteNonQueryAsync. Only
                // the order relative to execution matters, because the parameter is bound when the
                // statement runs.
                taskNameParameter.Value = Enums.KnownTaskName_EnterLocations;
                await command.ExecuteNonQueryAsync();
                command.CommandText = "UPDATE TaskItem SET Name = @TaskName where name = 'Recall'";
                taskNameParameter.Value = Enums.KnownTaskName_Recall;
                await command.ExecuteNonQueryAsync();
                command.CommandText = "UPDATE TaskItem SET Name = @TaskName where name = 'WriteOrEditAbstract'";
                taskNameParameter.Value = Enums.KnownTaskName_WriteOrEditAbstract;
                await command.ExecuteNonQueryAsync();
                command.CommandText = "UPDATE TaskItem SET Name = @TaskName where name = 'ScanIn'";
                // For these last two, the new name is the enum member's name as text rather than a
                // resource string.
                taskNameParameter.Value = KnownTaskName.Photocopy.ToString();
                await command.ExecuteNonQueryAsync();
                command.CommandText = "UPDATE TaskItem SET Name = @TaskName where name = 'VerifyClaims'";
                taskNameParameter.Value = KnownTaskName.ExamineAndAssess.ToString();
                await command.ExecuteNonQueryAsync();
                command.CommandText = "UPDATE DBVersion SET Version = '5.2.8', ServiceRelease = 0";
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
        /// Rebuilds TaskItem with a new column layout, then stamps 5.2.9. The steps are: drop its
        /// trigger and index, create TaskItem2, copy the rows, drop TaskItem, rename TaskItem2 to
        /// TaskItem, restore the other saved triggers, and recreate the index and the
        /// cascade-delete trigger.
        /// </summary>
        internal static async Task Convert_528_To_529(string filePath)
        {
            using GarretraSQLiteConnection connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath, CancellationToken.None);
            using DbTransaction transaction = connectionInfo.BeginTransaction();
            try
            {
                using var command = connectionInfo.CreateCommand();
                // The cascade trigger and the index are dropped by name before the rebuild and
                // recreated explicitly after the rename. IF EXISTS lets the step run on files
                // where either one is missing.
                command.CommandText = "DROP TRIGGER IF EXISTS TaskItem_CascadeDelete";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "DROP Index IF EXISTS IDX_TaskItem_Reference";
                await command.ExecuteNonQueryAsync();
                // The new table includes a FileLink column. The copy below does not list it, so
                // every copied row gets NULL in FileLink. Importance and State are NOT NULL with
                // default 0.
                command.CommandText = "CREATE TABLE TaskItem2 (ID GUID CONSTRAINT PK_TaskItem PRIMARY KEY, CreatedBy TEXT, CreatedByUserId TEXT, CreatedOn DATETIME, ModifiedBy TEXT, ModifiedByUserId TEXT, ModifiedOn DATETIME, DueDate DATETIME, FileLink TEXT, Importance INT NOT NULL CONSTRAINT DF_TaskItem_Importance DEFAULT 0, Name TEXT, Notes TEXT, ReferenceID GUID, [State] INT NOT NULL CONSTRAINT DF_TaskItem_State DEFAULT 0, ReservedData TEXT)";
                await command.ExecuteNonQueryAsync();
                // The copy lists its columns explicitly, so they are matched by name and not by
                // position. A source row with NULL Importance or State would violate the NOT NULL
                // constraints, because an explicit NULL does not fall back to the default. The
                // error would roll back the whole step.
                command.CommandText = "INSERT INTO TaskItem2 (" +
                                          "      ID, CreatedBy, CreatedByUserId, CreatedOn, ModifiedBy, ModifiedByUserId, ModifiedOn, DueDate, Importance, Name, Notes, ReferenceID, State, ReservedData) SELECT ID, CreatedBy, CreatedByUserId, CreatedOn, ModifiedBy, ModifiedByUserId, ModifiedOn, DueDate, Importance, Name, Notes, ReferenceID, State, ReservedData FROM TaskItem";
                await command.ExecuteNonQueryAsync();
                // This call runs before TaskItem is dropped, and its result is passed to
                // RestoreTriggers after the rename. Moving it below the DROP would hand the
                // second call text taken from a table that no longer exists.
                string triggerText = await DropTriggers(command, "TaskItem", CancellationToken.None);
                // TaskItem2 already holds every row at this point, so dropping the original loses
                // no data. If this statement or anything after it fails, the rollback restores the
                // original table.
                command.CommandText = "DROP TABLE TaskItem";
                await command.ExecuteNonQueryAsync();
                // After the rename, the table is reachable again under its old name, so the index
                // and triggers created below refer to TaskItem.
                command.CommandText = "ALTER TABLE TaskItem2 RENAME TO TaskItem";
                await command.ExecuteNonQueryAsync();
                await RestoreTriggers(command, triggerText, CancellationToken.None);
                // The index is recreated after RestoreTriggers so that it is built on the renamed
                // table. Its name matches the one dropped earlier, so the name is free again.
                command.CommandText = "CREATE INDEX [IDX_TaskItem_Reference] ON [TaskItem]([ReferenceID])";
                await command.ExecuteNonQueryAsync();
                // Deleting a task removes every EntityLink row that points to it or from it, in
                // either column.
                command.CommandText = "CREATE TRIGGER TaskItem_CascadeDelete AFTER DELETE ON TaskItem FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE SourceID = OLD.ID; DELETE FROM EntityLink WHERE TargetID = OLD.ID; END;";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "UPDATE DBVersion SET Version = '5.2.9', ServiceRelease = 0";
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
        /// Adds the Collection table, its two link tables and its cascade trigger, then rewrites
        /// the KnowledgeItem and Reference cascade triggers so they also clear those link rows, and
        /// stamps 5.3.0. Existing data is not changed. The new tables start empty.
        /// </summary>
        internal static async Task Convert_529_To_530(string filePath)
        {
            using GarretraSQLiteConnection connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath, CancellationToken.None);
            using DbTransaction transaction = connectionInfo.BeginTransaction();
            try
            {
                using var command = connectionInfo.CreateCommand();
                // CollectionType, Protected and SearchFlags are NOT NULL with defaults. The 5.3.1
                // step later reads CollectionType 0 and 1 to decide where each row moves.
                command.CommandText = "CREATE TABLE Collection (ID GUID CONSTRAINT PK_Collection PRIMARY KEY, CreatedBy TEXT, CreatedByUserId TEXT, CreatedOn DATETIME, ModifiedBy TEXT, ModifiedByUserId TEXT, ModifiedOn DATETIME, CollectionType INT NOT NULL CONSTRAINT DF_Collection_CollectionType DEFAULT 0, [Name] TEXT, Notes TEXT, [Protected] BOOL NOT NULL CONSTRAINT DF_Collection_Protected DEFAULT false, QueryString TEXT, SearchFlags INT NOT NULL CONSTRAINT DF_Collection_SearchFlags DEFAULT 0, ReservedData TEXT )";
                await command.ExecuteNonQueryAsync();
                // The composite primary key allows each item to be linked to a given collection
                // only once. A duplicate pair would make the insert fail.
                command.CommandText = "CREATE TABLE KnowledgeItemCollection (KnowledgeItemID GUID, CollectionID GUID, PRIMARY KEY (KnowledgeItemID, CollectionID))";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "CREATE TABLE ReferenceCollection (ReferenceID GUID, CollectionID GUID, PRIMARY KEY (ReferenceID, CollectionID))";
                await command.ExecuteNonQueryAsync();
                // Deleting a collection removes its EntityLink rows in both directions and every
                // link row in both new link tables.
                command.CommandText = "CREATE TRIGGER Collection_CascadeDelete AFTER DELETE ON Collection FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE SourceID = OLD.ID; DELETE FROM EntityLink WHERE TargetID = OLD.ID; DELETE FROM ReferenceCollection WHERE CollectionID = OLD.ID; DELETE FROM KnowledgeItemCollection WHERE CollectionID = OLD.ID; END;";
                await command.ExecuteNonQueryAsync();
                // Both trigger names are dropped before one new trigger is created. As a result,
                // KnowledgeItem ends up with only KnowledgeItem_CascadeDelete, whichever of the
                // two triggers the file had before.
                command.CommandText = "DROP TRIGGER IF EXISTS KnowledgeItem_CascadeDeleteAndSetNull";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "DROP TRIGGER IF EXISTS KnowledgeItem_CascadeDelete";
                await command.ExecuteNonQueryAsync();
                // This replacement adds KnowledgeItemCollection to the tables cleared when a
                // knowledge item is deleted.
                command.CommandText = "CREATE TRIGGER KnowledgeItem_CascadeDelete AFTER DELETE ON KnowledgeItem FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE SourceID = OLD.ID; DELETE FROM EntityLink WHERE TargetID = OLD.ID; DELETE FROM KnowledgeItemCategory WHERE KnowledgeItemID = OLD.ID; DELETE FROM KnowledgeItemCollection WHERE KnowledgeItemID = OLD.ID; DELETE FROM KnowledgeItemKeyword WHERE KnowledgeItemID = OLD.ID; END;";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "DROP TRIGGER IF EXISTS Reference_CascadeDelete";
                await command.ExecuteNonQueryAsync();
                // Deleting a reference cascades to its knowledge items, so the KnowledgeItem
                // trigger above also runs for each of them. In that way, their category,
                // collection and keyword links are cleared as well.
                command.CommandText = "CREATE TRIGGER Reference_CascadeDelete AFTER DELETE ON Reference FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE SourceID = OLD.ID; DELETE FROM EntityLink WHERE TargetID = OLD.ID; DELETE FROM KnowledgeItem WHERE ReferenceID = OLD.ID; DELETE FROM Location WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceAuthor WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceCategory WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceCollaborator WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceEditor WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceCollection WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceKeyword WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceOrganization WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceOthersInvolved WHERE ReferenceID = OLD.ID; DELETE FROM ReferencePublisher WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceReference WHERE ParentReferenceID = OLD.ID OR ChildReferenceID = OLD.ID; DELETE FROM TaskItem WHERE ReferenceID = OLD.ID; END;";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "UPDATE DBVersion SET Version = '5.3.0', ServiceRelease = 0";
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
        /// Splits Collection into two tables: rows with CollectionType 0 go to Group and rows with
        /// type 1 go to ImportGroup. Link rows of type-0 collections are moved to the new group
        /// link tables. The triggers are then rewritten, the three Collection tables are dropped,
        /// and 5.3.1 is stamped. Rows of any other CollectionType, and the links of type-1
        /// collections, are not copied anywhere before the drop.
        /// </summary>
        internal static async Task Convert_530_To_531(string filePath)
        {
            using GarretraSQLiteConnection connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath, CancellationToken.None);
            using DbTransaction transaction = connectionInfo.BeginTransaction();
            try
            {
                using var command = connectionInfo.CreateCommand();
                // Group is bracketed because GROUP is an SQL keyword, and it has to stay bracketed
                // in every statement that names it.
                command.CommandText = "CREATE TABLE [Group] (ID GUID CONSTRAINT PK_Group PRIMARY KEY, CreatedBy TEXT, CreatedByUserId TEXT, CreatedOn DATETIME, ModifiedBy TEXT, ModifiedByUserId TEXT, ModifiedOn DATETIME, [Name] TEXT, Notes TEXT, ReservedData TEXT )";
                await command.ExecuteNonQueryAsync();
                // ImportGroup has no Name column. It has an ImportGroupType column, which the copy
                // below sets to 0 for every moved row.
                command.CommandText = "CREATE TABLE [ImportGroup] (ID GUID CONSTRAINT PK_Group PRIMARY KEY, CreatedBy TEXT, CreatedByUserId TEXT, CreatedOn DATETIME, ModifiedBy TEXT, ModifiedByUserId TEXT, ModifiedOn DATETIME, [ImportGroupType] INT, Notes TEXT, ReservedData TEXT )";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "CREATE TABLE ImportGroupReference (ImportGroupID GUID, ReferenceID GUID, PRIMARY KEY (ImportGroupID, ReferenceID))";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "CREATE TABLE KnowledgeItemGroup (KnowledgeItemID GUID, GroupID GUID, PRIMARY KEY (KnowledgeItemID, GroupID))";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "CREATE TABLE ReferenceGroup (ReferenceID GUID, GroupID GUID, PRIMARY KEY (ReferenceID, GroupID))";
                await command.ExecuteNonQueryAsync();
                // IDs are copied unchanged, so each new group keeps its former collection's ID.
                // EntityLink rows keyed to that ID therefore still match it.
                command.CommandText = "insert into [Group] (ID, CreatedBy, CreatedByUserId, CreatedOn, ModifiedBy, ModifiedByUserId, ModifiedOn, [Name], Notes) "
                                      + "select ID, CreatedBy, CreatedByUserId, CreatedOn, ModifiedBy, ModifiedByUserId, ModifiedOn, [Name], Notes "
                                      + "from [Collection] where [Collection].[CollectionType] = 0";
                await command.ExecuteNonQueryAsync();
                // The literal 0 fills ImportGroupType. Name, QueryString, SearchFlags and
                // Protected from Collection are not carried over.
                command.CommandText = "insert into [ImportGroup] (ID, CreatedBy, CreatedByUserId, CreatedOn, ModifiedBy, ModifiedByUserId, ModifiedOn, ImportGroupType, Notes) "
                                      + "select ID, CreatedBy, CreatedByUserId, CreatedOn, ModifiedBy, ModifiedByUserId, ModifiedOn, 0, Notes "
                                      + "from [Collection] where [Collection].[CollectionType] = 1";
                await command.ExecuteNonQueryAsync();
                // The SELECT of ReferenceCollection.* with no column list fills ReferenceGroup by
                // position, so the column order (ReferenceID, CollectionID) must line up with
                // (ReferenceID, GroupID). The join keeps only links whose collection has
                // CollectionType 0.
                command.CommandText = "insert into ReferenceGroup "
                                      + "select ReferenceCollection.* from ReferenceCollection "
                                      + "inner join Collection on ReferenceCollection.CollectionID = Collection.ID where Collection.CollectionType = 0";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "insert into KnowledgeItemGroup "
                                      + "select KnowledgeItemCollection.* from KnowledgeItemCollection "
                                      + "inner join Collection on KnowledgeItemCollection.CollectionID = Collection.ID where Collection.CollectionType = 0";
                await command.ExecuteNonQueryAsync();

                // This trigger and the one after it are created after the data copy, so the
                // inserts above fire no deletes.
                command.CommandText = "CREATE TRIGGER Group_CascadeDelete AFTER DELETE ON [Group] FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE SourceID = OLD.ID; DELETE FROM EntityLink WHERE TargetID = OLD.ID; DELETE FROM ReferenceGroup WHERE GroupID = OLD.ID; DELETE FROM KnowledgeItemGroup WHERE GroupID = OLD.ID; END;";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "CREATE TRIGGER ImportGroup_CascadeDelete AFTER DELETE ON ImportGroup FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE SourceID = OLD.ID; DELETE FROM EntityLink WHERE TargetID = OLD.ID; DELETE FROM ImportGroupReference WHERE ImportGroupID = OLD.ID; END;";
                await command.ExecuteNonQueryAsync();
                // The KnowledgeItem and Reference triggers are replaced with versions that name
                // the new group tables instead of the Collection link tables. This happens before
                // those link tables are dropped below, so no remaining trigger body refers to a
                // dropped link table.
                command.CommandText = "DROP TRIGGER IF EXISTS KnowledgeItem_CascadeDeleteAndSetNull";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "DROP TRIGGER IF EXISTS KnowledgeItem_CascadeDelete";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "CREATE TRIGGER KnowledgeItem_CascadeDelete AFTER DELETE ON KnowledgeItem FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE SourceID = OLD.ID; DELETE FROM EntityLink WHERE TargetID = OLD.ID; DELETE FROM KnowledgeItemCategory WHERE KnowledgeItemID = OLD.ID; DELETE FROM KnowledgeItemGroup WHERE KnowledgeItemID = OLD.ID; DELETE FROM KnowledgeItemKeyword WHERE KnowledgeItemID = OLD.ID; END;";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "DROP TRIGGER IF EXISTS Reference_CascadeDelete";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "CREATE TRIGGER Reference_CascadeDelete AFTER DELETE ON Reference FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE SourceID = OLD.ID; DELETE FROM EntityLink WHERE TargetID = OLD.ID; DELETE FROM ImportGroupReference WHERE ReferenceID = OLD.ID; DELETE FROM KnowledgeItem WHERE ReferenceID = OLD.ID; DELETE FROM Location WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceAuthor WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceCategory WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceCollaborator WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceEditor WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceGroup WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceKeyword WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceOrganization WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceOthersInvolved WHERE ReferenceID = OLD.ID; DELETE FROM ReferencePublisher WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceReference WHERE ParentReferenceID = OLD.ID OR ChildReferenceID = OLD.ID; DELETE FROM TaskItem WHERE ReferenceID = OLD.ID; END;";
                await command.ExecuteNonQueryAsync();
                // The Collection tables are dropped only after every copy above has run, so the
                // data they hold is still available to the inserts. A failure at any point rolls
                // all of this back.
                command.CommandText = "drop table [Collection]";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "drop table [KnowledgeItemCollection]";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "drop table [ReferenceCollection]";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "UPDATE DBVersion SET Version = '5.3.1', ServiceRelease = 0";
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
        /// Replaces every comma in Annotation.quads with a dot, then stamps 5.3.1 service release
        /// 1. For example, '12,5' becomes '12.5'. A NULL quads value stays NULL, because replace on
        /// NULL returns NULL.
        /// </summary>
        internal static async Task Convert_531_To_531SR1(string filePath)
        {
            using GarretraSQLiteConnection connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath, CancellationToken.None);
            using DbTransaction transaction = connectionInfo.BeginTransaction();
            try
            {
                using var command = connectionInfo.CreateCommand();
                // There is no WHERE clause, so the statement runs over every annotation row.
                // Values without commas are rewritten to the same text.
                command.CommandText = "update annotation set quads = replace(quads, ',', '.')";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "UPDATE DBVersion SET Version = '5.3.1', ServiceRelease = 1";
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
        /// Sets ReservedData to NULL on every Location row, then stamps service release 2. The
        /// column's previous contents are discarded and cannot be recovered after commit.
        /// </summary>
        internal static async Task Convert_531SR1_To_531SR2(string filePath)
        {
            using GarretraSQLiteConnection connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath, CancellationToken.None);
            using DbTransaction transaction = connectionInfo.BeginTransaction();
            try
            {
                using var command = connectionInfo.CreateCommand();
                command.CommandText = "update location set reserveddata = null";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "UPDATE DBVersion SET Version = '5.3.1', ServiceRelease = 2";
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
        /// Rebuilds Library as Library2 with the same column list, swaps it in under the original
        /// name, and recreates its set-null trigger, then stamps service release 3. The sequence is
        /// the same as in the TaskItem rebuild: copy the rows, save the triggers, drop, rename,
        /// restore.
        /// </summary>
        internal static async Task Convert_531SR2_To_531SR3(string filePath)
        {
            using GarretraSQLiteConnection connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath, CancellationToken.None);
            using DbTransaction transaction = connectionInfo.BeginTransaction();
            try
            {
                using var command = connectionInfo.CreateCommand();
                // Priority is a nullable INT here, and ReservedData is the last column. The copy
                // below lists the columns by name, so their order in the old table does not
                // matter.
                command.CommandText = "CREATE TABLE Library2 (ID GUID CONSTRAINT PK_Library PRIMARY KEY, CreatedBy TEXT, CreatedByUserId TEXT, CreatedOn DATETIME, ModifiedBy TEXT, ModifiedByUserId TEXT, ModifiedOn DATETIME, Abbreviation TEXT, [Name] TEXT, Notes TEXT, Priority INT, ReservedData TEXT)";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "INSERT INTO Library2 (" +
                                      "\t\tID, CreatedBy, CreatedByUserId, CreatedOn, ModifiedBy, ModifiedByUserId, ModifiedOn, Abbreviation, [Name], Notes, Priority, ReservedData) SELECT ID, CreatedBy, CreatedByUserId, CreatedOn, ModifiedBy, ModifiedByUserId, ModifiedOn, Abbreviation, [Name], Notes, Priority, ReservedData FROM Library";
                await command.ExecuteNonQueryAsync();
                // This trigger is dropped by name before DropTriggers runs and is recreated
                // explicitly after RestoreTriggers. Its final text is therefore the one written in
                // this method.
                command.CommandText = "DROP TRIGGER IF EXISTS Library_CascadeDeleteAndSetNull";
                await command.ExecuteNonQueryAsync();
                // Library still exists at this call, and the text it returns is used again only
                // after the rename, in the RestoreTriggers call below.
                string triggerText = await DropTriggers(command, "Library", CancellationToken.None);
                command.CommandText = "DROP TABLE Library";
                await command.ExecuteNonQueryAsync();
                command.CommandText = "ALTER TABLE Library2 RENAME TO Library";
                await command.ExecuteNonQueryAsync();
                // Restoring happens after the rename, so any saved trigger that names Library
                // attaches to the rebuilt table.
                await RestoreTriggers(command, triggerText, CancellationToken.None);
                // Deleting a library removes its EntityLink rows and sets LibraryID to NULL on
                // Location rows that pointed to it, instead of deleting those locations.
                command.CommandText = "CREATE TRIGGER Library_CascadeDeleteAndSetNull AFTER DELETE ON Library FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE SourceID = OLD.ID; DELETE FROM EntityLink WHERE TargetID = OLD.ID; UPDATE Location SET LibraryID = NULL WHERE LibraryID = OLD.ID; END;";
                await command.ExecuteNonQueryAsync();
                // Version stays '5.3.1', and only ServiceRelease moves to 3. The service release
                // number is what separates the last three steps in DBVersion.
                command.CommandText = "UPDATE DBVersion SET Version = '5.3.1', ServiceRelease = 3";
                await command.ExecuteNonQueryAsync();
                transaction.Commit();
            }
            catch
            {
                transaction.Rollback();
                throw;
            }
        }
        #endregion Internal Methods

        #endregion Methods
    }
}
