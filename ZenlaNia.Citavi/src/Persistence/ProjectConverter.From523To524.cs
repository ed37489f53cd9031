/*
 * Converts a project's SQLite database in place so that its DBVersion row reads 5.2.4, running
 * every step inside one transaction that commits only at the end. Thirteen tables are rebuilt one
 * after another in the same sequence. Drop the old cascade triggers and indexes, create a copy
 * table under a temporary name, copy the rows, hand the old table's triggers to DropTriggers, drop
 * the old table, rename the copy, then give RestoreTriggers the text DropTriggers returned.
 * Indexes and cascade triggers are recreated afterwards. Reference is copied row by row through
 * parameters, the other tables by INSERT ... SELECT. Any exception rolls the whole conversion
 * back.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;

namespace ZenlaNia.Citavi.Persistence;

internal static partial class ProjectConverter
{
    #region Methods

    /// <summary>
    /// Takes the path of a project database and returns a Task that completes once the conversion
    /// is committed. It opens its own connection and disposes it before returning, so the caller
    /// must not hold a transaction on the same file. Failure surfaces as the exception rethrown
    /// from the catch block when the Task is awaited. CancellationToken.None is passed to every
    /// helper, so a conversion that has started cannot be cancelled part way.
    /// </summary>
    internal static async System.Threading.Tasks.Task Convert_523_To_524(string filePath)
    {
        // The connection is opened with the given file path and no cancellation. The using block
        // disposes it after the transaction has either committed or rolled back, so nothing here
        // survives the method.
        using (var connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath, System.Threading.CancellationToken.None))
        {
            // Every statement below runs between BeginTransaction and either Commit or Rollback.
            // SQLite schema changes are transactional, so the drops, creates and renames are
            // undone together with the data copies if any later step throws. A partly converted
            // file is therefore never left behind by a failure inside the try block.
            using (var transaction = connectionInfo.BeginTransaction())
            {
                // The try covers all table rebuilds and the version update. The catch below
                // catches everything, rolls back and rethrows, so no error is swallowed.
                try
                {
                    // One command object is reused for almost every statement. Its CommandText is
                    // replaced before each ExecuteNonQueryAsync, so a statement added between two
                    // others must set its own text and must not rely on what the previous step
                    // left in it.
                    using (var commandInfo = connectionInfo.CreateCommand())
                    {
                        #region Annotation

                        // The cascade trigger is removed by name with IF EXISTS, so a file that
                        // lacks it still converts. Dropping it here also keeps the name free for
                        // the CREATE TRIGGER at the end of this block, since SQLite trigger names
                        // must be unique in the whole schema.
                        commandInfo.CommandText = "DROP TRIGGER IF EXISTS Annotation_CascadeDelete";
                        await commandInfo.ExecuteNonQueryAsync();

                        // The index goes with IF EXISTS so an absent index is no error. Because
                        // the copy table is created and filled before the old table is dropped,
                        // the index would otherwise still stand on the old table during the copy.
                        // It is not recreated for the new table.
                        commandInfo.CommandText = "DROP INDEX IF EXISTS IDX_Annotation_RecordVersion";
                        await commandInfo.ExecuteNonQueryAsync();

                        // The copy table gets the temporary name Annotation2 because the old
                        // Annotation table must still exist to be read by the INSERT ... SELECT
                        // below. The DEFAULT on Visible applies only when an INSERT omits the
                        // column.
                        commandInfo.CommandText = @"CREATE TABLE Annotation2 (ID GUID CONSTRAINT PK_Annotation PRIMARY KEY, CreatedBy TEXT, CreatedByUserId TEXT, CreatedOn DATETIME, ModifiedBy TEXT, ModifiedByUserId TEXT, ModifiedOn DATETIME, LocationID GUID NOT NULL, OriginalColor TEXT, Quads TEXT, Visible BOOL NOT NULL CONSTRAINT DF_Annotation_Visible DEFAULT true, ReservedData TEXT)";
                        await commandInfo.ExecuteNonQueryAsync();

                        // Only the twelve listed columns are carried over. Any other column of the
                        // old Annotation table is lost when that table is dropped. Visible is
                        // named explicitly, so a NULL in the old data is inserted as NULL rather
                        // than replaced by the DEFAULT. It would then violate NOT NULL and roll
                        // the whole conversion back.
                        commandInfo.CommandText = "INSERT INTO Annotation2 (      ID, CreatedBy, CreatedByUserId, CreatedOn, ModifiedBy, ModifiedByUserId, ModifiedOn, LocationID, OriginalColor, Quads, Visible, ReservedData) SELECT ID, CreatedBy, CreatedByUserId, CreatedOn, ModifiedBy, ModifiedByUserId, ModifiedOn, LocationID, OriginalColor, Quads, Visible, ReservedData FROM Annotation";
                        await commandInfo.ExecuteNonQueryAsync();

                        // DropTriggers must run after the copy and before DROP TABLE.
                        // Whatever it reads about the table has to be read while the old
                        // Annotation table still exists. Its result goes to RestoreTriggers
                        // once the new table carries the old name.
                        var triggerText = await DropTriggers(commandInfo, "Annotation", System.Threading.CancellationToken.None);

                        // From here until the rename, Annotation does not exist under its usual
                        // name. The rename must therefore follow before anything else refers to
                        // Annotation by name.
                        commandInfo.CommandText = "DROP TABLE Annotation";
                        await commandInfo.ExecuteNonQueryAsync();

                        // After the rename the copy table carries the old name, so later
                        // statements and the cascade trigger created below address it as
                        // Annotation. Annotation2 no longer exists from this point on.
                        commandInfo.CommandText = "ALTER TABLE Annotation2 RENAME TO Annotation";
                        await commandInfo.ExecuteNonQueryAsync();

                        // RestoreTriggers must run after the rename, so that whatever it
                        // restores is attached to a table that exists under the original name.
                        await RestoreTriggers(commandInfo, triggerText, System.Threading.CancellationToken.None);

                        // The trigger is recreated on the renamed table. Deleting an Annotation
                        // row then removes every EntityLink row whose SourceID or TargetID equals
                        // that row's ID. For example, deleting the annotation with ID X removes
                        // links X→Y and Y→X alike.
                        commandInfo.CommandText = "CREATE TRIGGER Annotation_CascadeDelete AFTER DELETE ON Annotation FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE SourceID = OLD.ID; DELETE FROM EntityLink WHERE TargetID = OLD.ID; END;";
                        await commandInfo.ExecuteNonQueryAsync();

                        #endregion // Annotation

                        #region Category

                        // Category follows the same rebuild sequence as Annotation: drop the
                        // trigger and index, create and fill Category2, drop Category, rename,
                        // restore, and recreate the trigger.
                        commandInfo.CommandText = "DROP TRIGGER IF EXISTS Category_CascadeDelete";
                        await commandInfo.ExecuteNonQueryAsync();

                        commandInfo.CommandText = "DROP INDEX IF EXISTS IDX_Category_RecordVersion";
                        await commandInfo.ExecuteNonQueryAsync();

                        // Name is bracketed to quote it as an identifier. The INSERT below
                        // brackets it the same way. The copy keeps nine columns, and any other old
                        // column is discarded with the old table.
                        commandInfo.CommandText = @"CREATE TABLE Category2 (ID GUID CONSTRAINT PK_Category PRIMARY KEY, CreatedBy TEXT, CreatedByUserId TEXT, CreatedOn DATETIME, ModifiedBy TEXT, ModifiedByUserId TEXT, ModifiedOn DATETIME, [Name] TEXT, ReservedData TEXT)";
                        await commandInfo.ExecuteNonQueryAsync();

                        commandInfo.CommandText = "INSERT INTO Category2 (      ID, CreatedBy, CreatedByUserId, CreatedOn, ModifiedBy, ModifiedByUserId, ModifiedOn, [Name], ReservedData) SELECT ID, CreatedBy, CreatedByUserId, CreatedOn, ModifiedBy, ModifiedByUserId, ModifiedOn, [Name], ReservedData FROM Category";
                        await commandInfo.ExecuteNonQueryAsync();

                        // triggerText is reused for each table. Each RestoreTriggers call receives
                        // the value from the DropTriggers call for the same table just before it.
                        // Moving a table's block or reordering these calls would hand one table's
                        // result to another table's restore.
                        triggerText = await DropTriggers(commandInfo, "Category", System.Threading.CancellationToken.None);

                        commandInfo.CommandText = "DROP TABLE Category";
                        await commandInfo.ExecuteNonQueryAsync();

                        commandInfo.CommandText = "ALTER TABLE Category2 RENAME TO Category";
                        await commandInfo.ExecuteNonQueryAsync();

                        await RestoreTriggers(commandInfo, triggerText, System.Threading.CancellationToken.None);

                        // Deleting a category clears its EntityLink rows in both directions, its
                        // KnowledgeItemCategory and ReferenceCategory rows, and every
                        // CategoryCategory row where it is either parent or subcategory. For
                        // example, deleting category C removes both C→D and B→C hierarchy rows.
                        commandInfo.CommandText = "CREATE TRIGGER Category_CascadeDelete AFTER DELETE ON Category FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE SourceID = OLD.ID; DELETE FROM EntityLink WHERE TargetID = OLD.ID; DELETE FROM KnowledgeItemCategory WHERE CategoryID = OLD.ID; DELETE FROM ReferenceCategory WHERE CategoryID = OLD.ID; DELETE FROM CategoryCategory WHERE ParentCategoryID = OLD.ID OR SubcategoryID = OLD.ID; END;";
                        await commandInfo.ExecuteNonQueryAsync();

                        #endregion // Category

                        #region CitaviInternal

                        // Changeset is created new with a plain CREATE TABLE and no IF NOT EXISTS.
                        // A file that already has a Changeset table makes this statement throw and
                        // the whole conversion roll back. The composite key allows one row per
                        // Number, EntityName and ID. For example, (1, 'Reference', X) and (2,
                        // 'Reference', X) can coexist, but a second (1, 'Reference', X) cannot.
                        commandInfo.CommandText = "CREATE TABLE Changeset (Number LONG NOT NULL, EntityName TEXT NOT NULL, ID GUID NOT NULL, ChangeType INT NOT NULL, UpdatedFields TEXT, PRIMARY KEY (Number, EntityName, ID))";
                        await commandInfo.ExecuteNonQueryAsync();

                        // CitaviInternal is dropped outright, not copied, so whatever rows it held
                        // are gone once the transaction commits. IF EXISTS lets files without it
                        // pass.
                        commandInfo.CommandText = "DROP TABLE IF EXISTS CitaviInternal";
                        await commandInfo.ExecuteNonQueryAsync();

                        #endregion // CitaviInternal

                        #region EntityLink

                        // EntityLink has no cascade trigger dropped or recreated here. Its rows
                        // are removed by the cascade triggers of the other tables, which delete by
                        // SourceID and TargetID.
                        commandInfo.CommandText = "DROP INDEX IF EXISTS IDX_EntityLink_RecordVersion";
                        await commandInfo.ExecuteNonQueryAsync();

                        // SourceID and TargetID are the two columns the other tables' cascade
                        // triggers match against OLD.ID. If they were renamed here, all those
                        // triggers would stop matching.
                        commandInfo.CommandText = @"CREATE TABLE EntityLink2 (ID GUID CONSTRAINT PK_EntityLink PRIMARY KEY, CreatedBy TEXT, CreatedByUserId TEXT, CreatedOn DATETIME, ModifiedBy TEXT, ModifiedByUserId TEXT, ModifiedOn DATETIME, Indication TEXT, Notes TEXT, Source TEXT, SourceType TEXT, SourceID GUID, SourceData TEXT, Target TEXT, TargetType TEXT, TargetID GUID, TargetData TEXT, RelationType INT, ReservedData TEXT)";
                        await commandInfo.ExecuteNonQueryAsync();

                        commandInfo.CommandText = "INSERT INTO EntityLink2 (      ID, CreatedBy, CreatedByUserId, CreatedOn, ModifiedBy, ModifiedByUserId, ModifiedOn, Indication, Notes, Source, SourceType, SourceID, SourceData, Target, TargetType, TargetID, TargetData, RelationType, ReservedData) SELECT ID, CreatedBy, CreatedByUserId, CreatedOn, ModifiedBy, ModifiedByUserId, ModifiedOn, Indication, Notes, Source, SourceType, SourceID, SourceData, Target, TargetType, TargetID, TargetData, RelationType, ReservedData FROM EntityLink";
                        await commandInfo.ExecuteNonQueryAsync();

                        triggerText = await DropTriggers(commandInfo, "EntityLink", System.Threading.CancellationToken.None);

                        commandInfo.CommandText = "DROP TABLE EntityLink";
                        await commandInfo.ExecuteNonQueryAsync();

                        commandInfo.CommandText = "ALTER TABLE EntityLink2 RENAME TO EntityLink";
                        await commandInfo.ExecuteNonQueryAsync();

                        // No trigger or index is recreated for EntityLink after the restore. The
                        // only trigger text it gets back is whatever RestoreTriggers applies.
                        await RestoreTriggers(commandInfo, triggerText, System.Threading.CancellationToken.None);

                        #endregion // EntityLink

                        #region Keyword

                        // Keyword follows the same rebuild sequence. Its cascade trigger is
                        // removed first so the name is free for the CREATE TRIGGER after the
                        // rename.
                        commandInfo.CommandText = "DROP TRIGGER IF EXISTS Keyword_CascadeDelete";
                        await commandInfo.ExecuteNonQueryAsync();

                        commandInfo.CommandText = "DROP INDEX IF EXISTS IDX_Keyword_RecordVersion";
                        await commandInfo.ExecuteNonQueryAsync();

                        // Protected is NOT NULL with default false, and the INSERT below names it.
                        // A NULL in the old column therefore fails the copy rather than becoming
                        // false.
                        commandInfo.CommandText = @"CREATE TABLE Keyword2 (ID GUID CONSTRAINT PK_Keyword PRIMARY KEY, CreatedBy TEXT, CreatedByUserId TEXT, CreatedOn DATETIME, ModifiedBy TEXT, ModifiedByUserId TEXT, ModifiedOn DATETIME, [Name] TEXT, Notes TEXT, [Protected] BOOL NOT NULL CONSTRAINT DF_Keyword_Protected DEFAULT false, ReservedData TEXT)";
                        await commandInfo.ExecuteNonQueryAsync();

                        commandInfo.CommandText = "INSERT INTO Keyword2 (      ID, CreatedBy, CreatedByUserId, CreatedOn, ModifiedBy, ModifiedByUserId, ModifiedOn, [Name], Notes, [Protected], ReservedData) SELECT ID, CreatedBy, CreatedByUserId, CreatedOn, ModifiedBy, ModifiedByUserId, ModifiedOn, [Name], Notes, [Protected], ReservedData FROM Keyword";
                        await commandInfo.ExecuteNonQueryAsync();

                        triggerText = await DropTriggers(commandInfo, "Keyword", System.Threading.CancellationToken.None);

                        commandInfo.CommandText = "DROP TABLE Keyword";
                        await commandInfo.ExecuteNonQueryAsync();

                        commandInfo.CommandText = "ALTER TABLE Keyword2 RENAME TO Keyword";
                        await commandInfo.ExecuteNonQueryAsync();

                        await RestoreTriggers(commandInfo, triggerText, System.Threading.CancellationToken.None);

                        // Deleting a keyword clears its EntityLink rows in both directions and its
                        // rows in ReferenceKeyword and KnowledgeItemKeyword, matched on KeywordID.
                        commandInfo.CommandText = "CREATE TRIGGER Keyword_CascadeDelete AFTER DELETE ON Keyword FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE SourceID = OLD.ID; DELETE FROM EntityLink WHERE TargetID = OLD.ID; DELETE FROM ReferenceKeyword WHERE KeywordID = OLD.ID; DELETE FROM KnowledgeItemKeyword WHERE KeywordID = OLD.ID; END;";
                        await commandInfo.ExecuteNonQueryAsync();

                        #endregion // Keyword

                        #region KnowledgeItem

                        // KnowledgeItem is cleared of both trigger names before the rebuild. Both
                        // are dropped again after RestoreTriggers, and only
                        // KnowledgeItem_CascadeDelete is recreated afterwards.
                        commandInfo.CommandText = "DROP TRIGGER IF EXISTS KnowledgeItem_CascadeDeleteAndSetNull";
                        await commandInfo.ExecuteNonQueryAsync();

                        commandInfo.CommandText = "DROP TRIGGER IF EXISTS KnowledgeItem_CascadeDelete";
                        await commandInfo.ExecuteNonQueryAsync();

                        commandInfo.CommandText = "DROP INDEX IF EXISTS IDX_KnowledgeItem_RecordVersion";
                        await commandInfo.ExecuteNonQueryAsync();

                        // IDX_KnowledgeItem_Reference is dropped here and recreated once the
                        // renamed table is in place. SQLite index names are schema-wide, so the
                        // old one must be gone before the CREATE INDEX below can reuse the name.
                        commandInfo.CommandText = "DROP INDEX IF EXISTS IDX_KnowledgeItem_Reference";
                        await commandInfo.ExecuteNonQueryAsync();

                        // Several columns are NOT NULL with a default of 0, and TextIsComplex and
                        // TextSourceTextFormat have defaults but allow NULL. Because the INSERT
                        // names every one of them, the defaults matter only for rows inserted
                        // later that omit those columns.
                        commandInfo.CommandText = @"CREATE TABLE KnowledgeItem2 (ID GUID CONSTRAINT PK_KnowledgeItem PRIMARY KEY, CreatedBy TEXT, CreatedByUserId TEXT, CreatedOn DATETIME, ModifiedBy TEXT, ModifiedByUserId TEXT, ModifiedOn DATETIME, Address TEXT, AddressInfo INT, CoreStatement TEXT, CoreStatementUpdateType INT NOT NULL CONSTRAINT DF_Keyword_CoreStatementUpdateType DEFAULT 0, ImageDescription TEXT, KnowledgeItemType INT NOT NULL CONSTRAINT DF_KnowledgeItem_KnowledgeItemType DEFAULT 0, PageRange TEXT, QuotationIndex INT, QuotationType INT NOT NULL CONSTRAINT DF_KnowledgeItem_QuotationType DEFAULT 0, ReferenceID GUID, Relevance INT NOT NULL CONSTRAINT DF_KnowledgeItem_Relevance DEFAULT 0, [Text] TEXT, TextFormatted TEXT, TextIsComplex BOOL CONSTRAINT DF_KnowledgeItem_TextIsComplex DEFAULT false, TextSourceTextFormat INT CONSTRAINT DF_KnowledgeItem_TextSourceTextFormat DEFAULT 0, ReservedData TEXT)";
                        await commandInfo.ExecuteNonQueryAsync();

                        // Address and Text are bracketed in both lists. The SELECT reads from the
                        // old KnowledgeItem while KnowledgeItem2 still has its temporary name. The
                        // column lists match one to one in order: 23 columns each.
                        commandInfo.CommandText = "INSERT INTO KnowledgeItem2 (      ID, CreatedBy, CreatedByUserId, CreatedOn, ModifiedBy, ModifiedByUserId, ModifiedOn, [Address], AddressInfo, CoreStatement, CoreStatementUpdateType, ImageDescription, KnowledgeItemType, PageRange, QuotationIndex, QuotationType, ReferenceID, Relevance, [Text], TextFormatted, TextIsComplex, TextSourceTextFormat, ReservedData) SELECT ID, CreatedBy, CreatedByUserId, CreatedOn, ModifiedBy, ModifiedByUserId, ModifiedOn, [Address], AddressInfo, CoreStatement, CoreStatementUpdateType, ImageDescription, KnowledgeItemType, PageRange, QuotationIndex, QuotationType, ReferenceID, Relevance, [Text], TextFormatted, TextIsComplex, TextSourceTextFormat, ReservedData FROM KnowledgeItem";
                        await commandInfo.ExecuteNonQueryAsync();

                        triggerText = await DropTriggers(commandInfo, "KnowledgeItem", System.Threading.CancellationToken.None);

                        commandInfo.CommandText = "DROP TABLE KnowledgeItem";
                        await commandInfo.ExecuteNonQueryAsync();

                        commandInfo.CommandText = "ALTER TABLE KnowledgeItem2 RENAME TO KnowledgeItem";
                        await commandInfo.ExecuteNonQueryAsync();

                        await RestoreTriggers(commandInfo, triggerText, System.Threading.CancellationToken.None);

                        // The index covers ReferenceID then QuotationIndex, so lookups by
                        // ReferenceID alone, or by ReferenceID with a QuotationIndex, can use it.
                        // A lookup by QuotationIndex alone cannot.
                        commandInfo.CommandText = "CREATE INDEX [IDX_KnowledgeItem_Reference] ON [KnowledgeItem]([ReferenceID], [QuotationIndex])";
                        await commandInfo.ExecuteNonQueryAsync();

                        // Both trigger names are dropped again after RestoreTriggers, in case
                        // what it restored includes one of them. Otherwise the CREATE TRIGGER
                        // below could fail on a duplicate name.
                        commandInfo.CommandText = "DROP TRIGGER IF EXISTS KnowledgeItem_CascadeDeleteAndSetNull";
                        await commandInfo.ExecuteNonQueryAsync();

                        commandInfo.CommandText = "DROP TRIGGER IF EXISTS KnowledgeItem_CascadeDelete";
                        await commandInfo.ExecuteNonQueryAsync();

                        // Deleting a knowledge item clears its EntityLink rows in both directions
                        // and its KnowledgeItemCategory and KnowledgeItemKeyword rows, matched on
                        // KnowledgeItemID.
                        commandInfo.CommandText = "CREATE TRIGGER KnowledgeItem_CascadeDelete AFTER DELETE ON KnowledgeItem FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE SourceID = OLD.ID; DELETE FROM EntityLink WHERE TargetID = OLD.ID; DELETE FROM KnowledgeItemCategory WHERE KnowledgeItemID = OLD.ID; DELETE FROM KnowledgeItemKeyword WHERE KnowledgeItemID = OLD.ID; END;";
                        await commandInfo.ExecuteNonQueryAsync();

                        #endregion // KnowledgeItem

                        #region Library

                        // Library's trigger is the set-null kind, and it is dropped under that
                        // name before the rebuild and recreated under it afterwards.
                        commandInfo.CommandText = "DROP TRIGGER IF EXISTS Library_CascadeDeleteAndSetNull";
                        await commandInfo.ExecuteNonQueryAsync();

                        commandInfo.CommandText = "DROP INDEX IF EXISTS IDX_Library_RecordVersion";
                        await commandInfo.ExecuteNonQueryAsync();

                        // Library2 keeps twelve columns. Any other column of the old Library table
                        // is discarded when it is dropped below.
                        commandInfo.CommandText = @"CREATE TABLE Library2 (ID GUID PK_Library PRIMARY KEY, CreatedBy TEXT, CreatedByUserId TEXT, CreatedOn DATETIME, ModifiedBy TEXT, ModifiedByUserId TEXT, ModifiedOn DATETIME, Abbreviation TEXT, [Name] TEXT, Notes TEXT, Priority INT, ReservedData TEXT)";
                        await commandInfo.ExecuteNonQueryAsync();

                        commandInfo.CommandText = "INSERT INTO Library2 (      ID, CreatedBy, CreatedByUserId, CreatedOn, ModifiedBy, ModifiedByUserId, ModifiedOn, Abbreviation, [Name], Notes, Priority, ReservedData) SELECT ID, CreatedBy, CreatedByUserId, CreatedOn, ModifiedBy, ModifiedByUserId, ModifiedOn, Abbreviation, [Name], Notes, Priority, ReservedData FROM Library";
                        await commandInfo.ExecuteNonQueryAsync();

                        triggerText = await DropTriggers(commandInfo, "Library", System.Threading.CancellationToken.None);

                        commandInfo.CommandText = "DROP TABLE Library";
                        await commandInfo.ExecuteNonQueryAsync();

                        commandInfo.CommandText = "ALTER TABLE Library2 RENAME TO Library";
                        await commandInfo.ExecuteNonQueryAsync();

                        await RestoreTriggers(commandInfo, triggerText, System.Threading.CancellationToken.None);

                        // Deleting a library removes its EntityLink rows but does not delete
                        // Location rows. It sets their LibraryID to NULL, so a location that
                        // pointed at a deleted library survives with no library.
                        commandInfo.CommandText = "CREATE TRIGGER Library_CascadeDeleteAndSetNull AFTER DELETE ON Library FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE SourceID = OLD.ID; DELETE FROM EntityLink WHERE TargetID = OLD.ID; UPDATE Location SET LibraryID = NULL WHERE LibraryID = OLD.ID; END;";
                        await commandInfo.ExecuteNonQueryAsync();

                        #endregion // Library

                        #region Location

                        // Location is rebuilt in the same sequence. Its cascade trigger is
                        // recreated after the rename along with two new indexes.
                        commandInfo.CommandText = "DROP TRIGGER IF EXISTS Location_CascadeDelete";
                        await commandInfo.ExecuteNonQueryAsync();

                        commandInfo.CommandText = "DROP INDEX IF EXISTS IDX_Location_RecordVersion";
                        await commandInfo.ExecuteNonQueryAsync();

                        // LocationType is NOT NULL with default 0. Address and the remaining text
                        // columns allow NULL and are copied unchanged by the INSERT below.
                        commandInfo.CommandText = @"CREATE TABLE Location2 (ID GUID CONSTRAINT PK_Location PRIMARY KEY, CreatedBy TEXT, CreatedByUserId TEXT, CreatedOn DATETIME, ModifiedBy TEXT, ModifiedByUserId TEXT, ModifiedOn DATETIME, Address TEXT, AddressInfo INT, CallNumber TEXT, LibraryID GUID, LocationType INT NOT NULL CONSTRAINT DF_Location_LocationType DEFAULT 0, MirrorsReferencePropertyId TEXT, Notes TEXT, PreviewBehaviour INT, ReferenceID GUID, ReservedData TEXT)";
                        await commandInfo.ExecuteNonQueryAsync();

                        commandInfo.CommandText = "INSERT INTO Location2 (      ID, CreatedBy, CreatedByUserId, CreatedOn, ModifiedBy, ModifiedByUserId, ModifiedOn, Address, AddressInfo, CallNumber, LibraryID, LocationType, MirrorsReferencePropertyId, Notes, PreviewBehaviour, ReferenceID, ReservedData) SELECT ID, CreatedBy, CreatedByUserId, CreatedOn, ModifiedBy, ModifiedByUserId, ModifiedOn, Address, AddressInfo, CallNumber, LibraryID, LocationType, MirrorsReferencePropertyId, Notes, PreviewBehaviour, ReferenceID, ReservedData FROM Location";
                        await commandInfo.ExecuteNonQueryAsync();

                        triggerText = await DropTriggers(commandInfo, "Location", System.Threading.CancellationToken.None);

                        commandInfo.CommandText = "DROP TABLE Location";
                        await commandInfo.ExecuteNonQueryAsync();

                        commandInfo.CommandText = "ALTER TABLE Location2 RENAME TO Location";
                        await commandInfo.ExecuteNonQueryAsync();

                        await RestoreTriggers(commandInfo, triggerText, System.Threading.CancellationToken.None);

                        // The two single-column indexes on ReferenceID and LibraryID are created
                        // only after the rename, so they attach to the final Location table. The
                        // Library trigger's UPDATE and the Reference trigger's DELETE filter on
                        // these two columns.
                        commandInfo.CommandText = "CREATE INDEX [IDX_Location_Reference] ON [Location] ([ReferenceID])";
                        await commandInfo.ExecuteNonQueryAsync();

                        commandInfo.CommandText = "CREATE INDEX [IDX_Location_Library] ON [Location] ([LibraryID])";
                        await commandInfo.ExecuteNonQueryAsync();

                        // Deleting a location removes its Annotation rows by LocationID and its
                        // EntityLink rows in both directions. Annotation's own cascade trigger
                        // then removes the links of those annotations, so one deletion can reach
                        // two levels down.
                        commandInfo.CommandText = "CREATE TRIGGER Location_CascadeDelete AFTER DELETE ON Location FOR EACH ROW BEGIN DELETE FROM Annotation WHERE LocationID = OLD.ID; DELETE FROM EntityLink WHERE SourceID = OLD.ID; DELETE FROM EntityLink WHERE TargetID = OLD.ID; END;";
                        await commandInfo.ExecuteNonQueryAsync();

                        #endregion // Location

                        #region Periodical

                        // Periodical follows the same rebuild sequence, with a set-null trigger
                        // dropped and recreated under the same name.
                        commandInfo.CommandText = "DROP TRIGGER IF EXISTS Periodical_CascadeDeleteAndSetNull";
                        await commandInfo.ExecuteNonQueryAsync();

                        commandInfo.CommandText = "DROP INDEX IF EXISTS IDX_Periodical_RecordVersion";
                        await commandInfo.ExecuteNonQueryAsync();

                        // Protected is NOT NULL with default false. The copy names it explicitly,
                        // so the default does not fill NULLs from the old table.
                        commandInfo.CommandText = @"CREATE TABLE Periodical2 (ID GUID CONSTRAINT PK_Periodical PRIMARY KEY, CreatedBy TEXT, CreatedByUserId TEXT, CreatedOn DATETIME, ModifiedBy TEXT, ModifiedByUserId TEXT, ModifiedOn DATETIME, ISSN TEXT, [Name] TEXT, Notes TEXT, [Protected] BOOL NOT NULL CONSTRAINT DF_Periodical_Protected DEFAULT false, StandardAbbreviation TEXT, UserAbbreviation1 TEXT, UserAbbreviation2 TEXT, ReservedData TEXT)";
                        await commandInfo.ExecuteNonQueryAsync();

                        commandInfo.CommandText = "INSERT INTO Periodical2 (      ID, CreatedBy, CreatedByUserId, CreatedOn, ModifiedBy, ModifiedByUserId, ModifiedOn, ISSN, Name, Notes, Protected, StandardAbbreviation, UserAbbreviation1, UserAbbreviation2, ReservedData) SELECT ID, CreatedBy, CreatedByUserId, CreatedOn, ModifiedBy, ModifiedByUserId, ModifiedOn, ISSN, Name, Notes, Protected, StandardAbbreviation, UserAbbreviation1, UserAbbreviation2, ReservedData FROM Periodical";
                        await commandInfo.ExecuteNonQueryAsync();

                        triggerText = await DropTriggers(commandInfo, "Periodical", System.Threading.CancellationToken.None);

                        commandInfo.CommandText = "DROP TABLE Periodical";
                        await commandInfo.ExecuteNonQueryAsync();

                        commandInfo.CommandText = "ALTER TABLE Periodical2 RENAME TO Periodical";
                        await commandInfo.ExecuteNonQueryAsync();

                        await RestoreTriggers(commandInfo, triggerText, System.Threading.CancellationToken.None);

                        // Deleting a periodical clears its EntityLink rows in both directions and
                        // sets PeriodicalID to NULL in Reference. The referencing references are
                        // kept, not deleted.
                        commandInfo.CommandText = "CREATE TRIGGER Periodical_CascadeDeleteAndSetNull AFTER DELETE ON Periodical FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE SourceID = OLD.ID; DELETE FROM EntityLink WHERE TargetID = OLD.ID; UPDATE Reference SET PeriodicalID = NULL WHERE PeriodicalID = OLD.ID; END;";
                        await commandInfo.ExecuteNonQueryAsync();

                        #endregion // Periodical

                        #region Person

                        // Person follows the same rebuild sequence, with its cascade trigger and
                        // index removed first.
                        commandInfo.CommandText = "DROP TRIGGER IF EXISTS Person_CascadeDelete";
                        await commandInfo.ExecuteNonQueryAsync();

                        commandInfo.CommandText = "DROP INDEX IF EXISTS IDX_Person_RecordVersion";
                        await commandInfo.ExecuteNonQueryAsync();

                        // Protected and Sex are both NOT NULL with defaults. The INSERT names
                        // both, so NULLs in the old data are not replaced.
                        commandInfo.CommandText = @"CREATE TABLE Person2 (ID GUID CONSTRAINT PK_Person PRIMARY KEY, CreatedBy TEXT, CreatedByUserId TEXT, CreatedOn DATETIME, ModifiedBy TEXT, ModifiedByUserId TEXT, ModifiedOn DATETIME, Abbreviation TEXT, FirstName TEXT, LastName TEXT, LastNameForSorting TEXT, MiddleName TEXT, Notes TEXT, Prefix TEXT, [Protected] BOOL NOT NULL CONSTRAINT DF_Person_Protected DEFAULT false, Sex INT NOT NULL CONSTRAINT DF_Person_Sex DEFAULT 0, Suffix TEXT, Title TEXT, ReservedData TEXT)";
                        await commandInfo.ExecuteNonQueryAsync();

                        commandInfo.CommandText = "INSERT INTO Person2 (      ID, CreatedBy, CreatedByUserId, CreatedOn, ModifiedBy, ModifiedByUserId, ModifiedOn, Abbreviation, FirstName, LastName, LastNameForSorting, MiddleName, Notes, Prefix, [Protected], Sex, Suffix, Title, ReservedData) SELECT ID, CreatedBy, CreatedByUserId, CreatedOn, ModifiedBy, ModifiedByUserId, ModifiedOn, Abbreviation, FirstName, LastName, LastNameForSorting, MiddleName, Notes, Prefix, [Protected], Sex, Suffix, Title, ReservedData FROM Person";
                        await commandInfo.ExecuteNonQueryAsync();

                        triggerText = await DropTriggers(commandInfo, "Person", System.Threading.CancellationToken.None);

                        commandInfo.CommandText = "DROP TABLE Person";
                        await commandInfo.ExecuteNonQueryAsync();

                        commandInfo.CommandText = "ALTER TABLE Person2 RENAME TO Person";
                        await commandInfo.ExecuteNonQueryAsync();

                        await RestoreTriggers(commandInfo, triggerText, System.Threading.CancellationToken.None);

                        // Deleting a person clears their EntityLink rows in both directions and
                        // every row in the six link tables (ReferenceAuthor,
                        // ReferenceCollaborator, ReferenceEditor, ReferenceOrganization,
                        // ReferenceOthersInvolved and SeriesTitleEditor) that carries their
                        // PersonID.
                        commandInfo.CommandText = "CREATE TRIGGER Person_CascadeDelete AFTER DELETE ON Person FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE SourceID = OLD.ID; DELETE FROM EntityLink WHERE TargetID = OLD.ID; DELETE FROM ReferenceAuthor WHERE PersonID = OLD.ID; DELETE FROM ReferenceCollaborator WHERE PersonID = OLD.ID; DELETE FROM ReferenceEditor WHERE PersonID = OLD.ID; DELETE FROM ReferenceOrganization WHERE PersonID = OLD.ID; DELETE FROM ReferenceOthersInvolved WHERE PersonID = OLD.ID; DELETE FROM SeriesTitleEditor WHERE PersonID = OLD.ID; END;";
                        await commandInfo.ExecuteNonQueryAsync();

                        #endregion // Person

                        #region Publisher

                        // Publisher follows the same rebuild sequence as the preceding tables.
                        commandInfo.CommandText = "DROP TRIGGER IF EXISTS Publisher_CascadeDelete";
                        await commandInfo.ExecuteNonQueryAsync();

                        commandInfo.CommandText = "DROP INDEX IF EXISTS IDX_Publisher_RecordVersion";
                        await commandInfo.ExecuteNonQueryAsync();

                        commandInfo.CommandText = @"CREATE TABLE Publisher2 (ID GUID CONSTRAINT PK_Publisher PRIMARY KEY, CreatedBy TEXT, CreatedByUserId TEXT, CreatedOn DATETIME, ModifiedBy TEXT, ModifiedByUserId TEXT, ModifiedOn DATETIME, [Name] TEXT, Notes TEXT, [Protected] BOOL NOT NULL CONSTRAINT DF_Publisher_Protected DEFAULT false, ReservedData TEXT)";
                        await commandInfo.ExecuteNonQueryAsync();

                        commandInfo.CommandText = "INSERT INTO Publisher2 (      ID, CreatedBy, CreatedByUserId, CreatedOn, ModifiedBy, ModifiedByUserId, ModifiedOn, [Name], Notes, [Protected], ReservedData) SELECT ID, CreatedBy, CreatedByUserId, CreatedOn, ModifiedBy, ModifiedByUserId, ModifiedOn, [Name], Notes, [Protected], ReservedData FROM Publisher";
                        await commandInfo.ExecuteNonQueryAsync();

                        triggerText = await DropTriggers(commandInfo, "Publisher", System.Threading.CancellationToken.None);

                        commandInfo.CommandText = "DROP TABLE Publisher";
                        await commandInfo.ExecuteNonQueryAsync();

                        commandInfo.CommandText = "ALTER TABLE Publisher2 RENAME TO Publisher";
                        await commandInfo.ExecuteNonQueryAsync();

                        await RestoreTriggers(commandInfo, triggerText, System.Threading.CancellationToken.None);

                        // Deleting a publisher clears its EntityLink rows in both directions and
                        // its ReferencePublisher rows.
                        commandInfo.CommandText = "CREATE TRIGGER Publisher_CascadeDelete AFTER DELETE ON Publisher FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE SourceID = OLD.ID; DELETE FROM EntityLink WHERE TargetID = OLD.ID; DELETE FROM ReferencePublisher WHERE PublisherID = OLD.ID; END;";
                        await commandInfo.ExecuteNonQueryAsync();

                        #endregion // Publisher

                        #region Reference

                        // Reference needs a second command because the data reader below keeps
                        // commandInfo2 busy for the whole loop, while commandInfo runs one INSERT
                        // per row. Both commands are created on the same connection, and
                        // commandInfo2 is disposed when this block ends.
                        using (var commandInfo2 = connectionInfo.CreateCommand())
                        {
                            // ConvertDefaultLocations runs before anything in Reference is dropped
                            // or copied. The old Reference table, including the DefaultLocationID
                            // column that the copy below leaves behind, therefore still exists
                            // while it runs. It receives commandInfo2, whose CommandText is set
                            // again before the SELECT.
                            await ConvertDefaultLocations(commandInfo2);

                            commandInfo.CommandText = "DROP TRIGGER IF EXISTS Reference_CascadeDelete";
                            await commandInfo.ExecuteNonQueryAsync();

                            // Four named indexes and the RecordVersion index are dropped with IF
                            // EXISTS. SQLite index names are schema-wide, so the four recreated
                            // after the rename could not reuse their names while the old indexes
                            // still existed.
                            commandInfo.CommandText = "DROP INDEX IF EXISTS IDX_Reference_ID";
                            await commandInfo.ExecuteNonQueryAsync();

                            commandInfo.CommandText = "DROP INDEX IF EXISTS IDX_SequenceNumber";
                            await commandInfo.ExecuteNonQueryAsync();

                            commandInfo.CommandText = "DROP INDEX IF EXISTS IDX_Reference_Periodical";
                            await commandInfo.ExecuteNonQueryAsync();

                            commandInfo.CommandText = "DROP INDEX IF EXISTS IDX_Reference_SeriesTitle";
                            await commandInfo.ExecuteNonQueryAsync();

                            commandInfo.CommandText = "DROP INDEX IF EXISTS IDX_Reference_RecordVersion";
                            await commandInfo.ExecuteNonQueryAsync();

                            // Reference2 has no DefaultLocationID column, although the SELECT
                            // below reads one. Rating is NOT NULL with default 0 and a CHECK for 0
                            // to 5. A copied Rating of 6 fails the CHECK, the INSERT throws, and
                            // the whole conversion rolls back.
                            commandInfo.CommandText = @"CREATE TABLE Reference2 (ID GUID CONSTRAINT PK_Reference PRIMARY KEY, CreatedBy TEXT, CreatedByUserId TEXT, CreatedOn DATETIME, ModifiedBy TEXT, ModifiedByUserId TEXT, ModifiedOn DATETIME, Abstract TEXT, AbstractFormatted TEXT, AbstractIsComplex BOOL NOT NULL CONSTRAINT DF_Reference_AbstractIsComplex DEFAULT false, AbstractSourceTextFormat INT NOT NULL CONSTRAINT DF_Reference_AbstractSourceTextFormat DEFAULT 0, AccessDate TEXT, Additions TEXT, BibTeXKey TEXT, CitationKey TEXT, CitationKeyUpdateType INT NOT NULL CONSTRAINT DF_Reference_CitationKeyUpdateType DEFAULT 0, CoverPath TEXT, CustomField1 TEXT, CustomField2 TEXT, CustomField3 TEXT, CustomField4 TEXT, CustomField5 TEXT, CustomField6 TEXT, CustomField7 TEXT, CustomField8 TEXT, CustomField9 TEXT, [Date] TEXT, Date2 TEXT, DOI TEXT, Edition TEXT, Evaluation TEXT, EvaluationFormatted TEXT, EvaluationIsComplex BOOL NOT NULL CONSTRAINT DF_Reference_EvaluationIsComplex DEFAULT false, EvaluationSourceTextFormat INT NOT NULL CONSTRAINT DF_Reference_EvaluationSourceTextFormat DEFAULT 0, HasLabel1 BOOL NOT NULL CONSTRAINT DF_Reference_HasLabel1 DEFAULT false, HasLabel2 BOOL NOT NULL CONSTRAINT DF_Reference_HasLabel2 DEFAULT false, ISBN TEXT, [Language] TEXT, [LanguageCode] TEXT, Notes TEXT, [Number] TEXT, NumberOfVolumes TEXT, OnlineAddress TEXT, OriginalCheckedBy TEXT, OriginalPublication TEXT, PageCount TEXT, PageRange TEXT, ParallelTitle  TEXT, PeriodicalID GUID, PlaceOfPublication TEXT, Price TEXT, PubMedID TEXT, Rating INT NOT NULL CONSTRAINT DF_Reference_Rating DEFAULT 0 CONSTRAINT CK_Reference_Rating CHECK (Rating >= 0 AND Rating <=5), ReferenceType TEXT, SequenceNumber INT, SeriesTitleID GUID, ShortTitle TEXT, ShortTitleUpdateType INT NOT NULL CONSTRAINT DF_Reference_ShortTitleUpdateType DEFAULT 0, SourceOfBibliographicInformation TEXT, SpecificField1 TEXT, SpecificField2 TEXT, SpecificField3 TEXT, SpecificField4 TEXT, SpecificField5 TEXT, SpecificField6 TEXT, SpecificField7 TEXT, StorageMedium TEXT, Subtitle TEXT, SubtitleTagged TEXT, TableOfContents TEXT, TableOfContentsFormatted TEXT, TableOfContentsIsComplex BOOL NOT NULL CONSTRAINT DF_Reference_TableOfContentsIsComplex DEFAULT false, TableOfContentsSourceTextFormat INT NOT NULL CONSTRAINT DF_Reference_TableOfContentsSourceTextFormat DEFAULT 0, TextLinks TEXT, Title TEXT, TitleTagged TEXT, TitleInOtherLanguages TEXT, TitleSupplement TEXT, TitleSupplementTagged TEXT, TranslatedTitle TEXT, UniformTitle TEXT, [Volume] TEXT, [Year] TEXT, ReservedData TEXT)";
                            await commandInfo.ExecuteNonQueryAsync();

                            // The INSERT is parameterized and runs once per old row instead of as
                            // one INSERT ... SELECT. Its 85 columns match the 85 parameters added
                            // below in the same order. CommandText is set once and reused
                            // unchanged for every row.
                            commandInfo.CommandText = "INSERT INTO Reference2 (\tID,  CreatedBy,  CreatedByUserId,  CreatedOn,  ModifiedBy,  ModifiedByUserId,  ModifiedOn,  Abstract,  AbstractFormatted,  AbstractIsComplex,  AbstractSourceTextFormat,  AccessDate,  Additions,  BibTeXKey,  CitationKey,  CitationKeyUpdateType,  CoverPath,  CustomField1,  CustomField2,  CustomField3,  CustomField4,  CustomField5,  CustomField6,  CustomField7,  CustomField8,  CustomField9,  Date,  Date2,  DOI,  Edition,  Evaluation,  EvaluationFormatted,  EvaluationIsComplex,  EvaluationSourceTextFormat,  HasLabel1,  HasLabel2,  ISBN,  Language,  LanguageCode,  Notes,  Number,  NumberOfVolumes,  OnlineAddress,  OriginalCheckedBy,  OriginalPublication,  PageCount,  PageRange,  ParallelTitle,  PeriodicalID,  PlaceOfPublication,  Price,  PubMedID,  Rating,  ReferenceType,  SequenceNumber,  SeriesTitleID,  ShortTitle,  ShortTitleUpdateType,  SourceOfBibliographicInformation,  SpecificField1,  SpecificField2,  SpecificField3,  SpecificField4,  SpecificField5,  SpecificField6,  SpecificField7,  StorageMedium,  Subtitle,  SubtitleTagged,  TableOfContents,  TableOfContentsFormatted,  TableOfContentsIsComplex,  TableOfContentsSourceTextFormat,  TextLinks,  Title,  TitleTagged,  TitleInOtherLanguages,  TitleSupplement,  TitleSupplementTagged,  TranslatedTitle,  UniformTitle,  Volume,  Year,  ReservedData) VALUES (@ID, @CreatedBy, @CreatedByUserId, @CreatedOn, @ModifiedBy, @ModifiedByUserId, @ModifiedOn, @Abstract, @AbstractFormatted, @AbstractIsComplex, @AbstractSourceTextFormat, @AccessDate, @Additions, @BibTeXKey, @CitationKey, @CitationKeyUpdateType, @CoverPath, @CustomField1, @CustomField2, @CustomField3, @CustomField4, @CustomField5, @CustomField6, @CustomField7, @CustomField8, @CustomField9, @Date, @Date2, @DOI, @Edition, @Evaluation, @EvaluationFormatted, @EvaluationIsComplex, @EvaluationSourceTextFormat, @HasLabel1, @HasLabel2, @ISBN, @Language, @LanguageCode, @Notes, @Number, @NumberOfVolumes, @OnlineAddress, @OriginalCheckedBy, @OriginalPublication, @PageCount, @PageRange, @ParallelTitle, @PeriodicalID, @PlaceOfPublication, @Price, @PubMedID, @Rating, @ReferenceType, @SequenceNumber, @SeriesTitleID, @ShortTitle, @ShortTitleUpdateType, @SourceOfBibliographicInformation, @SpecificField1, @SpecificField2, @SpecificField3, @SpecificField4, @SpecificField5, @SpecificField6, @SpecificField7, @StorageMedium, @Subtitle, @SubtitleTagged, @TableOfContents, @TableOfContentsFormatted, @TableOfContentsIsComplex, @TableOfContentsSourceTextFormat, @TextLinks, @Title, @TitleTagged, @TitleInOtherLanguages, @TitleSupplement, @TitleSupplementTagged, @TranslatedTitle, @UniformTitle, @Volume, @Year, @ReservedData)";

                            // The parameter collection is cleared before the Reference parameters
                            // are added, so each name appears only once on the command.
                            commandInfo.Parameters.Clear();
                            // Each parameter is added once, and the returned object is kept so the
                            // loop only has to assign Value per row. The parameter names must
                            // match the @ names in the INSERT text exactly, or that placeholder is
                            // left without a value.
                            var paramID = DatabaseTool.AddParameterWithValue(commandInfo, "@ID");
                            var paramCreatedBy = DatabaseTool.AddParameterWithValue(commandInfo, "@CreatedBy");
                            var paramCreatedByUserId = DatabaseTool.AddParameterWithValue(commandInfo, "@CreatedByUserId");
                            var paramCreatedOn = DatabaseTool.AddParameterWithValue(commandInfo, "@CreatedOn");
                            var paramModifiedBy = DatabaseTool.AddParameterWithValue(commandInfo, "@ModifiedBy");
                            var paramModifiedByUserId = DatabaseTool.AddParameterWithValue(commandInfo, "@ModifiedByUserId");
                            var paramModifiedOn = DatabaseTool.AddParameterWithValue(commandInfo, "@ModifiedOn");
                            var paramAbstract = DatabaseTool.AddParameterWithValue(commandInfo, "@Abstract");
                            var paramAbstractFormatted = DatabaseTool.AddParameterWithValue(commandInfo, "@AbstractFormatted");
                            var paramAbstractIsComplex = DatabaseTool.AddParameterWithValue(commandInfo, "@AbstractIsComplex");
                            var paramAbstractSourceTextFormat = DatabaseTool.AddParameterWithValue(commandInfo, "@AbstractSourceTextFormat");
                            var paramAccessDate = DatabaseTool.AddParameterWithValue(commandInfo, "@AccessDate");
                            var paramAdditions = DatabaseTool.AddParameterWithValue(commandInfo, "@Additions");
                            var paramBibTeXKey = DatabaseTool.AddParameterWithValue(commandInfo, "@BibTeXKey");
                            var paramCitationKey = DatabaseTool.AddParameterWithValue(commandInfo, "@CitationKey");
                            var paramCitationKeyUpdateType = DatabaseTool.AddParameterWithValue(commandInfo, "@CitationKeyUpdateType");
                            var paramCoverPath = DatabaseTool.AddParameterWithValue(commandInfo, "@CoverPath");
                            var paramCustomField1 = DatabaseTool.AddParameterWithValue(commandInfo, "@CustomField1");
                            var paramCustomField2 = DatabaseTool.AddParameterWithValue(commandInfo, "@CustomField2");
                            var paramCustomField3 = DatabaseTool.AddParameterWithValue(commandInfo, "@CustomField3");
                            var paramCustomField4 = DatabaseTool.AddParameterWithValue(commandInfo, "@CustomField4");
                            var paramCustomField5 = DatabaseTool.AddParameterWithValue(commandInfo, "@CustomField5");
                            var paramCustomField6 = DatabaseTool.AddParameterWithValue(commandInfo, "@CustomField6");
                            var paramCustomField7 = DatabaseTool.AddParameterWithValue(commandInfo, "@CustomField7");
                            var paramCustomField8 = DatabaseTool.AddParameterWithValue(commandInfo, "@CustomField8");
                            var paramCustomField9 = DatabaseTool.AddParameterWithValue(commandInfo, "@CustomField9");
                            var paramDate = DatabaseTool.AddParameterWithValue(commandInfo, "@Date");
                            var paramDate2 = DatabaseTool.AddParameterWithValue(commandInfo, "@Date2");
                            var paramDOI = DatabaseTool.AddParameterWithValue(commandInfo, "@DOI");
                            var paramEdition = DatabaseTool.AddParameterWithValue(commandInfo, "@Edition");
                            var paramEvaluation = DatabaseTool.AddParameterWithValue(commandInfo, "@Evaluation");
                            var paramEvaluationFormatted = DatabaseTool.AddParameterWithValue(commandInfo, "@EvaluationFormatted");
                            var paramEvaluationIsComplex = DatabaseTool.AddParameterWithValue(commandInfo, "@EvaluationIsComplex");
                            var paramEvaluationSourceTextFormat = DatabaseTool.AddParameterWithValue(commandInfo, "@EvaluationSourceTextFormat");
                            var paramHasLabel1 = DatabaseTool.AddParameterWithValue(commandInfo, "@HasLabel1");
                            var paramHasLabel2 = DatabaseTool.AddParameterWithValue(commandInfo, "@HasLabel2");
                            var paramISBN = DatabaseTool.AddParameterWithValue(commandInfo, "@ISBN");
                            var paramLanguage = DatabaseTool.AddParameterWithValue(commandInfo, "@Language");
                            var paramLanguageCode = DatabaseTool.AddParameterWithValue(commandInfo, "@LanguageCode");
                            var paramNotes = DatabaseTool.AddParameterWithValue(commandInfo, "@Notes");
                            var paramNumber = DatabaseTool.AddParameterWithValue(commandInfo, "@Number");
                            var paramNumberOfVolumes = DatabaseTool.AddParameterWithValue(commandInfo, "@NumberOfVolumes");
                            var paramOnlineAddress = DatabaseTool.AddParameterWithValue(commandInfo, "@OnlineAddress");
                            var paramOriginalCheckedBy = DatabaseTool.AddParameterWithValue(commandInfo, "@OriginalCheckedBy");
                            var paramOriginalPublication = DatabaseTool.AddParameterWithValue(commandInfo, "@OriginalPublication");
                            var paramPageCount = DatabaseTool.AddParameterWithValue(commandInfo, "@PageCount");
                            var paramPageRange = DatabaseTool.AddParameterWithValue(commandInfo, "@PageRange");
                            var paramParallelTitle = DatabaseTool.AddParameterWithValue(commandInfo, "@ParallelTitle");
                            var paramPeriodicalID = DatabaseTool.AddParameterWithValue(commandInfo, "@PeriodicalID");
                            var paramPlaceOfPublication = DatabaseTool.AddParameterWithValue(commandInfo, "@PlaceOfPublication");
                            var paramPrice = DatabaseTool.AddParameterWithValue(commandInfo, "@Price");
                            var paramPubMedID = DatabaseTool.AddParameterWithValue(commandInfo, "@PubMedID");
                            var paramRating = DatabaseTool.AddParameterWithValue(commandInfo, "@Rating");
                            var paramReferenceType = DatabaseTool.AddParameterWithValue(commandInfo, "@ReferenceType");
                            var paramSequenceNumber = DatabaseTool.AddParameterWithValue(commandInfo, "@SequenceNumber");
                            var paramSeriesTitleID = DatabaseTool.AddParameterWithValue(commandInfo, "@SeriesTitleID");
                            var paramShortTitle = DatabaseTool.AddParameterWithValue(commandInfo, "@ShortTitle");
                            var paramShortTitleUpdateType = DatabaseTool.AddParameterWithValue(commandInfo, "@ShortTitleUpdateType");
                            var paramSourceOfBibliographicInformation = DatabaseTool.AddParameterWithValue(commandInfo, "@SourceOfBibliographicInformation");
                            var paramSpecificField1 = DatabaseTool.AddParameterWithValue(commandInfo, "@SpecificField1");
                            var paramSpecificField2 = DatabaseTool.AddParameterWithValue(commandInfo, "@SpecificField2");
                            var paramSpecificField3 = DatabaseTool.AddParameterWithValue(commandInfo, "@SpecificField3");
                            var paramSpecificField4 = DatabaseTool.AddParameterWithValue(commandInfo, "@SpecificField4");
                            var paramSpecificField5 = DatabaseTool.AddParameterWithValue(commandInfo, "@SpecificField5");
                            var paramSpecificField6 = DatabaseTool.AddParameterWithValue(commandInfo, "@SpecificField6");
                            var paramSpecificField7 = DatabaseTool.AddParameterWithValue(commandInfo, "@SpecificField7");
                            var paramStorageMedium = DatabaseTool.AddParameterWithValue(commandInfo, "@StorageMedium");
                            var paramSubtitle = DatabaseTool.AddParameterWithValue(commandInfo, "@Subtitle");
                            var paramSubtitleTagged = DatabaseTool.AddParameterWithValue(commandInfo, "@SubtitleTagged");
                            var paramTableOfContents = DatabaseTool.AddParameterWithValue(commandInfo, "@TableOfContents");
                            var paramTableOfContentsFormatted = DatabaseTool.AddParameterWithValue(commandInfo, "@TableOfContentsFormatted");
                            var paramTableOfContentsIsComplex = DatabaseTool.AddParameterWithValue(commandInfo, "@TableOfContentsIsComplex");
                            var paramTableOfContentsSourceTextFormat = DatabaseTool.AddParameterWithValue(commandInfo, "@TableOfContentsSourceTextFormat");
                            var paramTextLinks = DatabaseTool.AddParameterWithValue(commandInfo, "@TextLinks");
                            var paramTitle = DatabaseTool.AddParameterWithValue(commandInfo, "@Title");
                            var paramTitleTagged = DatabaseTool.AddParameterWithValue(commandInfo, "@TitleTagged");
                            var paramTitleInOtherLanguages = DatabaseTool.AddParameterWithValue(commandInfo, "@TitleInOtherLanguages");
                            var paramTitleSupplement = DatabaseTool.AddParameterWithValue(commandInfo, "@TitleSupplement");
                            var paramTitleSupplementTagged = DatabaseTool.AddParameterWithValue(commandInfo, "@TitleSupplementTagged");
                            var paramTranslatedTitle = DatabaseTool.AddParameterWithValue(commandInfo, "@TranslatedTitle");
                            var paramUniformTitle = DatabaseTool.AddParameterWithValue(commandInfo, "@UniformTitle");
                            var paramVolume = DatabaseTool.AddParameterWithValue(commandInfo, "@Volume");
                            var paramYear = DatabaseTool.AddParameterWithValue(commandInfo, "@Year");
                            var paramReservedData = DatabaseTool.AddParameterWithValue(commandInfo, "@ReservedData");

                            // The SELECT lists 86 columns, with DefaultLocationID at index 28
                            // between Date2 and DOI. Each reader index below refers to this list,
                            // so adding or moving a column here shifts every later index used in
                            // the loop.
                            commandInfo2.CommandText = "SELECT ID, CreatedBy, CreatedByUserId, CreatedOn, ModifiedBy, ModifiedByUserId, ModifiedOn, Abstract, AbstractFormatted, AbstractIsComplex, AbstractSourceTextFormat, AccessDate, Additions, BibTeXKey, CitationKey, CitationKeyUpdateType, CoverPath, CustomField1, CustomField2, CustomField3, CustomField4, CustomField5, CustomField6, CustomField7, CustomField8, CustomField9, Date, Date2, DefaultLocationID, DOI, Edition, Evaluation, EvaluationFormatted, EvaluationIsComplex, EvaluationSourceTextFormat, HasLabel1, HasLabel2, ISBN, Language, LanguageCode, Notes, Number, NumberOfVolumes, OnlineAddress, OriginalCheckedBy, OriginalPublication, PageCount, PageRange, ParallelTitle, PeriodicalID, PlaceOfPublication, Price, PubMedID, Rating, ReferenceType, SequenceNumber, SeriesTitleID, ShortTitle, ShortTitleUpdateType, SourceOfBibliographicInformation, SpecificField1, SpecificField2, SpecificField3, SpecificField4, SpecificField5, SpecificField6, SpecificField7, StorageMedium, Subtitle, SubtitleTagged, TableOfContents, TableOfContentsFormatted, TableOfContentsIsComplex, TableOfContentsSourceTextFormat, TextLinks, Title, TitleTagged,TitleInOtherLanguages, TitleSupplement, TitleSupplementTagged, TranslatedTitle, UniformTitle, Volume, Year, ReservedData FROM Reference";
                            // ExecuteReader runs synchronously on commandInfo2 and streams the old
                            // Reference rows. The reader stays open while commandInfo writes each
                            // copy into Reference2 on the same connection, and it is disposed
                            // before the old table is dropped.
                            using (var dataReader = commandInfo2.ExecuteReader())
                            {
                                // Each pass reads one old row, refreshes all 85 parameter values,
                                // and inserts one new row. An empty Reference table skips the loop
                                // and leaves Reference2 empty.
                                while (dataReader.Read())
                                {
                                    // ID is read with GetGuid and no NULL check. It becomes the
                                    // primary key of the new row, so two old rows with the same ID
                                    // make the second INSERT fail and roll everything back.
                                    paramID.Value = dataReader.GetGuid(0);
                                    // Each nullable column is mapped the same way: SQL NULL
                                    // becomes DBNull.Value, otherwise the typed value is boxed to
                                    // object so both branches of the conditional share one type.
                                    // For example, a NULL CreatedBy is written as NULL, and the
                                    // string 'x' is written as 'x'.
                                    paramCreatedBy.Value = dataReader.IsDBNull(1) ? DBNull.Value : (object)dataReader.GetString(1);
                                    paramCreatedByUserId.Value = dataReader.IsDBNull(2) ? DBNull.Value : (object)dataReader.GetString(2);
                                    paramCreatedOn.Value = dataReader.IsDBNull(3) ? DBNull.Value : (object)dataReader.GetDateTime(3);
                                    paramModifiedBy.Value = dataReader.IsDBNull(4) ? DBNull.Value : (object)dataReader.GetString(4);
                                    paramModifiedByUserId.Value = dataReader.IsDBNull(5) ? DBNull.Value : (object)dataReader.GetString(5);
                                    paramModifiedOn.Value = dataReader.IsDBNull(6) ? DBNull.Value : (object)dataReader.GetDateTime(6);
                                    paramAbstract.Value = dataReader.IsDBNull(7) ? DBNull.Value : (object)dataReader.GetString(7);
                                    paramAbstractFormatted.Value = dataReader.IsDBNull(8) ? DBNull.Value : (object)dataReader.GetString(8);
                                    paramAbstractIsComplex.Value = dataReader.IsDBNull(9) ? DBNull.Value : (object)dataReader.GetBoolean(9);
                                    paramAbstractSourceTextFormat.Value = dataReader.IsDBNull(10) ? DBNull.Value : (object)dataReader.GetInt32(10);
                                    paramAccessDate.Value = dataReader.IsDBNull(11) ? DBNull.Value : (object)dataReader.GetString(11);
                                    paramAdditions.Value = dataReader.IsDBNull(12) ? DBNull.Value : (object)dataReader.GetString(12);
                                    paramBibTeXKey.Value = dataReader.IsDBNull(13) ? DBNull.Value : (object)dataReader.GetString(13);
                                    paramCitationKey.Value = dataReader.IsDBNull(14) ? DBNull.Value : (object)dataReader.GetString(14);
                                    paramCitationKeyUpdateType.Value = dataReader.GetInt32(15);
                                    paramCoverPath.Value = dataReader.IsDBNull(16) ? DBNull.Value : (object)dataReader.GetString(16);
                                    paramCustomField1.Value = dataReader.IsDBNull(17) ? DBNull.Value : (object)dataReader.GetString(17);
                                    paramCustomField2.Value = dataReader.IsDBNull(18) ? DBNull.Value : (object)dataReader.GetString(18);
                                    paramCustomField3.Value = dataReader.IsDBNull(19) ? DBNull.Value : (object)dataReader.GetString(19);
                                    paramCustomField4.Value = dataReader.IsDBNull(20) ? DBNull.Value : (object)dataReader.GetString(20);
                                    paramCustomField5.Value = dataReader.IsDBNull(21) ? DBNull.Value : (object)dataReader.GetString(21);
                                    paramCustomField6.Value = dataReader.IsDBNull(22) ? DBNull.Value : (object)dataReader.GetString(22);
                                    paramCustomField7.Value = dataReader.IsDBNull(23) ? DBNull.Value : (object)dataReader.GetString(23);
                                    paramCustomField8.Value = dataReader.IsDBNull(24) ? DBNull.Value : (object)dataReader.GetString(24);
                                    paramCustomField9.Value = dataReader.IsDBNull(25) ? DBNull.Value : (object)dataReader.GetString(25);
                                    paramDate.Value = dataReader.IsDBNull(26) ? DBNull.Value : (object)dataReader.GetString(26);
                                    paramDate2.Value = dataReader.IsDBNull(27) ? DBNull.Value : (object)dataReader.GetString(27);
                                    // Index 28 (DefaultLocationID) is skipped, so from DOI onward
                                    // each reader index is one higher than the parameter's
                                    // position in the INSERT. For example, DOI is read at 29 but
                                    // is the 28th value bound, counting from 0. The
                                    // DefaultLocationID value is not written to the new table.
                                    paramDOI.Value = dataReader.IsDBNull(29) ? DBNull.Value : (object)dataReader.GetString(29);
                                    paramEdition.Value = dataReader.IsDBNull(30) ? DBNull.Value : (object)dataReader.GetString(30);
                                    paramEvaluation.Value = dataReader.IsDBNull(31) ? DBNull.Value : (object)dataReader.GetString(31);
                                    paramEvaluationFormatted.Value = dataReader.IsDBNull(32) ? DBNull.Value : (object)dataReader.GetString(32);
                                    paramEvaluationIsComplex.Value = dataReader.IsDBNull(33) ? DBNull.Value : (object)dataReader.GetBoolean(33);
                                    paramEvaluationSourceTextFormat.Value = dataReader.IsDBNull(34) ? DBNull.Value : (object)dataReader.GetInt32(34);
                                    paramHasLabel1.Value = dataReader.IsDBNull(35) ? DBNull.Value : (object)dataReader.GetBoolean(35);
                                    paramHasLabel2.Value = dataReader.IsDBNull(36) ? DBNull.Value : (object)dataReader.GetBoolean(36);
                                    paramISBN.Value = dataReader.IsDBNull(37) ? DBNull.Value : (object)dataReader.GetString(37);
                                    paramLanguage.Value = dataReader.IsDBNull(38) ? DBNull.Value : (object)dataReader.GetString(38);
                                    paramLanguageCode.Value = dataReader.IsDBNull(39) ? DBNull.Value : (object)dataReader.GetString(39);
                                    paramNotes.Value = dataReader.IsDBNull(40) ? DBNull.Value : (object)dataReader.GetString(40);
                                    paramNumber.Value = dataReader.IsDBNull(41) ? DBNull.Value : (object)dataReader.GetString(41);
                                    paramNumberOfVolumes.Value = dataReader.IsDBNull(42) ? DBNull.Value : (object)dataReader.GetString(42);
                                    paramOnlineAddress.Value = dataReader.IsDBNull(43) ? DBNull.Value : (object)dataReader.GetString(43);
                                    paramOriginalCheckedBy.Value = dataReader.IsDBNull(44) ? DBNull.Value : (object)dataReader.GetString(44);
                                    paramOriginalPublication.Value = dataReader.IsDBNull(45) ? DBNull.Value : (object)dataReader.GetString(45);
                                    paramPageCount.Value = dataReader.IsDBNull(46) ? DBNull.Value : (object)dataReader.GetString(46);
                                    paramPageRange.Value = dataReader.IsDBNull(47) ? DBNull.Value : (object)dataReader.GetString(47);
                                    paramParallelTitle.Value = dataReader.IsDBNull(48) ? DBNull.Value : (object)dataReader.GetString(48);
                                    paramPeriodicalID.Value = dataReader.IsDBNull(49) ? DBNull.Value : (object)dataReader.GetGuid(49);
                                    paramPlaceOfPublication.Value = dataReader.IsDBNull(50) ? DBNull.Value : (object)dataReader.GetString(50);
                                    paramPrice.Value = dataReader.IsDBNull(51) ? DBNull.Value : (object)dataReader.GetString(51);
                                    paramPubMedID.Value = dataReader.IsDBNull(52) ? DBNull.Value : (object)dataReader.GetString(52);
                                    // Rating is copied as read. A value outside 0 to 5 trips the
                                    // CHECK on Reference2 at the INSERT below, not here.
                                    paramRating.Value = dataReader.IsDBNull(53) ? DBNull.Value : (object)dataReader.GetInt32(53);
                                    paramReferenceType.Value = dataReader.IsDBNull(54) ? DBNull.Value : (object)dataReader.GetString(54);
                                    paramSequenceNumber.Value = dataReader.IsDBNull(55) ? DBNull.Value : (object)dataReader.GetInt32(55);
                                    paramSeriesTitleID.Value = dataReader.IsDBNull(56) ? DBNull.Value : (object)dataReader.GetGuid(56);
                                    paramShortTitle.Value = dataReader.IsDBNull(57) ? DBNull.Value : (object)dataReader.GetString(57);
                                    paramShortTitleUpdateType.Value = dataReader.IsDBNull(58) ? DBNull.Value : (object)dataReader.GetInt32(58);
                                    paramSourceOfBibliographicInformation.Value = dataReader.IsDBNull(59) ? DBNull.Value : (object)dataReader.GetString(59);
                                    paramSpecificField1.Value = dataReader.IsDBNull(60) ? DBNull.Value : (object)dataReader.GetString(60);
                                    paramSpecificField2.Value = dataReader.IsDBNull(61) ? DBNull.Value : (object)dataReader.GetString(61);
                                    paramSpecificField3.Value = dataReader.IsDBNull(62) ? DBNull.Value : (object)dataReader.GetString(62);
                                    paramSpecificField4.Value = dataReader.IsDBNull(63) ? DBNull.Value : (object)dataReader.GetString(63);
                                    paramSpecificField5.Value = dataReader.IsDBNull(64) ? DBNull.Value : (object)dataReader.GetString(64);
                                    paramSpecificField6.Value = dataReader.IsDBNull(65) ? DBNull.Value : (object)dataReader.GetString(65);
                                    paramSpecificField7.Value = dataReader.IsDBNull(66) ? DBNull.Value : (object)dataReader.GetString(66);
                                    paramStorageMedium.Value = dataReader.IsDBNull(67) ? DBNull.Value : (object)dataReader.GetString(67);
                                    paramSubtitle.Value = dataReader.IsDBNull(68) ? DBNull.Value : (object)dataReader.GetString(68);
                                    paramSubtitleTagged.Value = dataReader.IsDBNull(69) ? DBNull.Value : (object)dataReader.GetString(69);
                                    paramTableOfContents.Value = dataReader.IsDBNull(70) ? DBNull.Value : (object)dataReader.GetString(70);
                                    paramTableOfContentsFormatted.Value = dataReader.IsDBNull(71) ? DBNull.Value : (object)dataReader.GetString(71);
                                    paramTableOfContentsIsComplex.Value = dataReader.IsDBNull(72) ? DBNull.Value : (object)dataReader.GetBoolean(72);
                                    paramTableOfContentsSourceTextFormat.Value = dataReader.IsDBNull(73) ? DBNull.Value : (object)dataReader.GetInt32(73);
                                    paramTextLinks.Value = dataReader.IsDBNull(74) ? DBNull.Value : (object)dataReader.GetString(74);
                                    paramTitle.Value = dataReader.IsDBNull(75) ? DBNull.Value : (object)dataReader.GetString(75);
                                    paramTitleTagged.Value = dataReader.IsDBNull(76) ? DBNull.Value : (object)dataReader.GetString(76);
                                    paramTitleInOtherLanguages.Value = dataReader.IsDBNull(77) ? DBNull.Value : (object)dataReader.GetString(77);
                                    paramTitleSupplement.Value = dataReader.IsDBNull(78) ? DBNull.Value : (object)dataReader.GetString(78);
                                    paramTitleSupplementTagged.Value = dataReader.IsDBNull(79) ? DBNull.Value : (object)dataReader.GetString(79);
                                    paramTranslatedTitle.Value = dataReader.IsDBNull(80) ? DBNull.Value : (object)dataReader.GetString(80);
                                    paramUniformTitle.Value = dataReader.IsDBNull(81) ? DBNull.Value : (object)dataReader.GetString(81);
                                    paramVolume.Value = dataReader.IsDBNull(82) ? DBNull.Value : (object)dataReader.GetString(82);
                                    paramYear.Value = dataReader.IsDBNull(83) ? DBNull.Value : (object)dataReader.GetString(83);
                                    paramReservedData.Value = dataReader.IsDBNull(84) ? DBNull.Value : (object)dataReader.GetString(84);

                                    // The INSERT runs once per row, inside the same transaction as
                                    // everything else. All rows become visible together at commit,
                                    // or none of them do.
                                    await commandInfo.ExecuteNonQueryAsync();
                                }
                            }

                            // The reader has been disposed by this point, so the old Reference
                            // table is no longer being read when its triggers are handed to
                            // DropTriggers and it is dropped.
                            triggerText = await DropTriggers(commandInfo, "Reference", System.Threading.CancellationToken.None);

                            commandInfo.CommandText = "DROP TABLE Reference";
                            await commandInfo.ExecuteNonQueryAsync();

                            commandInfo.CommandText = "ALTER TABLE Reference2 RENAME TO Reference";
                            await commandInfo.ExecuteNonQueryAsync();

                            await RestoreTriggers(commandInfo, triggerText, System.Threading.CancellationToken.None);

                            // The four indexes are created only after the rename, so they attach
                            // to the final Reference table under the names dropped earlier.
                            commandInfo.CommandText = "CREATE INDEX [IDX_Reference_ID] ON [Reference] ([ID])";
                            await commandInfo.ExecuteNonQueryAsync();

                            commandInfo.CommandText = "CREATE INDEX [IDX_SequenceNumber] ON [Reference] ([SequenceNumber])";
                            await commandInfo.ExecuteNonQueryAsync();

                            commandInfo.CommandText = "CREATE INDEX [IDX_Reference_Periodical] ON [Reference] ([PeriodicalID])";
                            await commandInfo.ExecuteNonQueryAsync();

                            commandInfo.CommandText = "CREATE INDEX [IDX_Reference_SeriesTitle] ON [Reference] ([SeriesTitleID])";
                            await commandInfo.ExecuteNonQueryAsync();

                            // Deleting a reference removes its EntityLink rows, its KnowledgeItem,
                            // Location and TaskItem rows, and its rows in the reference link
                            // tables, including ReferenceReference rows where it is parent or
                            // child. The KnowledgeItem, Location and TaskItem deletions fire those
                            // tables' own cascade triggers in turn.
                            commandInfo.CommandText = "CREATE TRIGGER Reference_CascadeDelete AFTER DELETE ON Reference FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE SourceID = OLD.ID; DELETE FROM EntityLink WHERE TargetID = OLD.ID; DELETE FROM KnowledgeItem WHERE ReferenceID = OLD.ID; DELETE FROM Location WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceAuthor WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceCategory WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceCollaborator WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceEditor WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceKeyword WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceOrganization WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceOthersInvolved WHERE ReferenceID = OLD.ID; DELETE FROM ReferencePublisher WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceReference WHERE ParentReferenceID = OLD.ID OR ChildReferenceID = OLD.ID; DELETE FROM TaskItem WHERE ReferenceID = OLD.ID; END;";
                            await commandInfo.ExecuteNonQueryAsync();
                        }

                        #endregion // Reference

                        #region SeriesTitle

                        // SeriesTitle follows the same rebuild sequence, with a set-null trigger
                        // dropped and recreated under the same name.
                        commandInfo.CommandText = "DROP TRIGGER IF EXISTS SeriesTitle_CascadeDeleteAndSetNull";
                        await commandInfo.ExecuteNonQueryAsync();

                        commandInfo.CommandText = "DROP INDEX IF EXISTS IDX_SeriesTitle_RecordVersion";
                        await commandInfo.ExecuteNonQueryAsync();

                        commandInfo.CommandText = @"CREATE TABLE SeriesTitle2 (ID GUID CONSTRAINT PK_SeriesTitle PRIMARY KEY, CreatedBy TEXT, CreatedByUserId TEXT, CreatedOn DATETIME, ModifiedBy TEXT, ModifiedByUserId TEXT, ModifiedOn DATETIME, [Name] TEXT, Notes TEXT, [Protected] BOOL NOT NULL CONSTRAINT DF_SeriesTitle_Protected DEFAULT false, StandardAbbreviation TEXT, UserAbbreviation1 TEXT, UserAbbreviation2 TEXT, ReservedData TEXT)";
                        await commandInfo.ExecuteNonQueryAsync();

                        commandInfo.CommandText = "INSERT INTO SeriesTitle2 (      ID, CreatedBy, CreatedByUserId, CreatedOn, ModifiedBy, ModifiedByUserId, ModifiedOn, [Name], Notes, [Protected], StandardAbbreviation, UserAbbreviation1, UserAbbreviation2, ReservedData) SELECT ID, CreatedBy, CreatedByUserId, CreatedOn, ModifiedBy, ModifiedByUserId, ModifiedOn, [Name], Notes, [Protected], StandardAbbreviation, UserAbbreviation1, UserAbbreviation2, ReservedData FROM SeriesTitle";
                        await commandInfo.ExecuteNonQueryAsync();

                        triggerText = await DropTriggers(commandInfo, "SeriesTitle", System.Threading.CancellationToken.None);

                        commandInfo.CommandText = "DROP TABLE SeriesTitle";
                        await commandInfo.ExecuteNonQueryAsync();

                        commandInfo.CommandText = "ALTER TABLE SeriesTitle2 RENAME TO SeriesTitle";
                        await commandInfo.ExecuteNonQueryAsync();

                        await RestoreTriggers(commandInfo, triggerText, System.Threading.CancellationToken.None);

                        // Deleting a series title clears its EntityLink rows in both directions,
                        // sets SeriesTitleID to NULL in Reference, and deletes its
                        // SeriesTitleEditor rows. References survive with no series title.
                        commandInfo.CommandText = "CREATE TRIGGER SeriesTitle_CascadeDeleteAndSetNull AFTER DELETE ON SeriesTitle FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE SourceID = OLD.ID; DELETE FROM EntityLink WHERE TargetID = OLD.ID; UPDATE Reference SET SeriesTitleID = NULL WHERE SeriesTitleID = OLD.ID; DELETE FROM SeriesTitleEditor WHERE SeriesTitleID = OLD.ID; END;";
                        await commandInfo.ExecuteNonQueryAsync();

                        #endregion // SeriesTitle

                        #region TaskItem

                        // TaskItem follows the same rebuild sequence. Its reference index is
                        // dropped and recreated because the index name is reused on the new table.
                        commandInfo.CommandText = "DROP TRIGGER IF EXISTS TaskItem_CascadeDelete";
                        await commandInfo.ExecuteNonQueryAsync();

                        commandInfo.CommandText = "DROP INDEX IF EXISTS IDX_TaskItem_Reference";
                        await commandInfo.ExecuteNonQueryAsync();

                        commandInfo.CommandText = "DROP INDEX IF EXISTS IDX_TaskItem_RecordVersion";
                        await commandInfo.ExecuteNonQueryAsync();

                        // Importance and State are NOT NULL with default 0. The copy below names
                        // both explicitly.
                        commandInfo.CommandText = @"CREATE TABLE TaskItem2 (ID GUID CONSTRAINT PK_TaskItem PRIMARY KEY, CreatedBy TEXT, CreatedByUserId TEXT, CreatedOn DATETIME, ModifiedBy TEXT, ModifiedByUserId TEXT, ModifiedOn DATETIME, DueDate DATETIME, FileLink TEXT, Importance INT NOT NULL CONSTRAINT DF_TaskItem_Importance DEFAULT 0, Name TEXT, Notes TEXT, ReferenceID GUID, ReferenceTaskIndex INT, [State] INT NOT NULL CONSTRAINT DF_TaskItem_State DEFAULT 0, ReservedData TEXT)";
                        await commandInfo.ExecuteNonQueryAsync();

                        commandInfo.CommandText = "INSERT INTO TaskItem2 (      ID, CreatedBy, CreatedByUserId, CreatedOn, ModifiedBy, ModifiedByUserId, ModifiedOn, DueDate, Importance, Name, Notes, ReferenceID, ReferenceTaskIndex, State, ReservedData) SELECT ID, CreatedBy, CreatedByUserId, CreatedOn, ModifiedBy, ModifiedByUserId, ModifiedOn, DueDate, Importance, Name, Notes, ReferenceID, ReferenceTaskIndex, State, ReservedData FROM TaskItem";
                        await commandInfo.ExecuteNonQueryAsync();

                        triggerText = await DropTriggers(commandInfo, "TaskItem", System.Threading.CancellationToken.None);

                        commandInfo.CommandText = "DROP TABLE TaskItem";
                        await commandInfo.ExecuteNonQueryAsync();

                        commandInfo.CommandText = "ALTER TABLE TaskItem2 RENAME TO TaskItem";
                        await commandInfo.ExecuteNonQueryAsync();

                        await RestoreTriggers(commandInfo, triggerText, System.Threading.CancellationToken.None);

                        // The composite index covers ReferenceID then ReferenceTaskIndex, matching
                        // the Reference cascade trigger's delete by ReferenceID.
                        commandInfo.CommandText = "CREATE INDEX [IDX_TaskItem_Reference] ON [TaskItem]([ReferenceID], [ReferenceTaskIndex])";
                        await commandInfo.ExecuteNonQueryAsync();

                        // Deleting a task item only clears its EntityLink rows in both directions.
                        commandInfo.CommandText = "CREATE TRIGGER TaskItem_CascadeDelete AFTER DELETE ON TaskItem FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE SourceID = OLD.ID; DELETE FROM EntityLink WHERE TargetID = OLD.ID; END;";
                        await commandInfo.ExecuteNonQueryAsync();

                        #endregion // TaskItem

                        #region Version

                        // The version update runs last, so the file reports 5.2.4 only if every
                        // rebuild before it succeeded. There is no WHERE clause, so every row in
                        // DBVersion gets Version '5.2.4' and ServiceRelease 0.
                        commandInfo.CommandText = "UPDATE DBVersion SET Version = '5.2.4', ServiceRelease = 0";
                        await commandInfo.ExecuteNonQueryAsync();

                        #endregion // Version
                    }
                    // Commit runs after the command object has been disposed and before the
                    // connection is. Nothing above is durable until this call returns.
                    transaction.Commit();
                }
                catch
                {
                    // Any exception from the steps above, including a NOT NULL, CHECK or
                    // duplicate-name failure, lands here. Rolling back restores the file to its
                    // state before BeginTransaction, covering schema changes as well as data.
                    transaction.Rollback();
                    // Rethrowing with a bare throw keeps the original exception and stack trace,
                    // so the caller awaiting the Task sees what actually failed.
                    throw;
                }
            }
        }
    }
    #endregion // Methods
}
