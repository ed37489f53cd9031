using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Transactions;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Persistence.SqlScripts.SQLite.ConversionScripts.Citavi6;
using ZenlaNia.Citavi.Settings;

namespace ZenlaNia.Citavi.Persistence
{
    internal static partial class ProjectConverter
    {
        #region Methods

        internal static async Task Convert_6000_To_6000SR1(string filePath, CitaviEngine engine)
        {
            // Context can't be used, Entity-Property-Names will be wrong
            using (var transaction = GarretraTransaction.CreateTransactionScope())
            {
                // The connection is opened inside the transaction scope, so the work done on it
                // belongs to that scope.
                using (var connection = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath))
                {
                    // Runs before the version update, so the new version is written only after the
                    // repair returns.
                    await DatabaseTool.RepairDataInconsistencyAsync(filePath, connection, CancellationToken.None);
                    using (var command = connection.CreateCommand())
                    {
                        // Setting the version is the last statement, so DBVersion changes only
                        // once the earlier work in this method has completed without throwing.
                        command.CommandText = "UPDATE DBVersion SET Version = '6.0.0.0', ServiceRelease = 1";
                        await command.ExecuteNonQueryAsync();
                    }
                }
                // Complete is reached only when no step above threw. An exception leaves the scope
                // without Complete being called.
                transaction.Complete();
            }
        }

        /// <summary>
        /// Rewrites the Indication of PDF knowledge-item links according to their Source text, then
        /// rebuilds EntityLink without the Source and Target columns. The version is raised to
        /// 6.0.1 either way.
        /// </summary>
        internal static async Task Convert_6000SR1_To_6010(string filePath)
        {
            // Context can't be used, Entity-Property-Names will be wrong
            using (var transaction = GarretraTransaction.CreateTransactionScope())
            {
                // This connection and the command below serve every read, update and table rebuild
                // in this step.
                using (var connection = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath))
                {
                    using (var command = connection.CreateCommand())
                    {
                        // We don't use the automatic conversion because there are a lot of bad link entries within databases.
                        // Columns Source and Target are redundant and can be removed. Automatic conversion make problems, because we have to
                        // transform Indication, too.

                        var _sqliteHelper = new SQLiteHelper((SQLiteCommand)command);
                        // Reads the current column layout of EntityLink. The layout is edited in
                        // memory below and then passed back to rebuild the table.
                        var entityLinkStructure = _sqliteHelper.GetTableStructure("EntityLink");

                        // Only a table that still has the Source column is converted. A table
                        // without it skips straight to the version update.
                        if (entityLinkStructure.Columns.Any(i => i.ColumnName == "Source"))
                        {
                            // Selects only Reference-sourced links with Indication
                            // PdfKnowledgeItem and a non-null Source. These are the only rows
                            // whose Indication may change.
                            command.CommandText = "SELECT [ID], [Source] FROM [EntityLink] WHERE SourceType = 'Reference' AND Indication = 'PdfKnowledgeItem' AND Source is NOT NULL";

                            // Buffers every ID and Source pair first. The reader must be disposed
                            // before the same command is given new text and run again for the
                            // updates.
                            var resultValues = new Dictionary<Guid, string>();

                            using (var rdr = await command.ExecuteReaderAsync())
                            {
                                while (await rdr.ReadAsync())
                                {
                                    // The ID column is read as a Guid and the Source column as a
                                    // string. ID acts as the dictionary key.
                                    resultValues.Add(rdr.GetGuid(0), rdr.GetString(1));
                                }
                            }

                            foreach (var row in resultValues)
                            {
                                // Source is split on colons, and the second segment names the
                                // reference field. For example, "abc:ReferenceAbstract" gives
                                // ["abc", "ReferenceAbstract"].
                                var chunks = row.Value?.Split(':');

                                // A Source with no colon yields a single chunk. Such a row is left
                                // unchanged.
                                if (chunks is not null && chunks.Length < 2)
                                {
                                    continue;
                                }

                                // Only the second segment is used, so
                                // "a:ReferenceTableOfContents:b" still matches
                                // ReferenceTableOfContents.
                                var sourceReference = chunks[1];

                                string value = null;

                                // Maps the field name to the new Indication:
                                // ReferenceTableOfContents becomes PdfTableOfContents, and
                                // ReferenceAbstract becomes PdfAbstract.
                                switch (sourceReference)
                                {
                                    case "ReferenceTableOfContents":
                                        value = "PdfTableOfContents";
                                        break;
                                    case "ReferenceAbstract":
                                        value = "PdfAbstract";
                                        break;
                                    default:
                                        // Any other field name continues the foreach loop, so that
                                        // link keeps Indication PdfKnowledgeItem. "abc:Title" is
                                        // one such case.
                                        continue;
                                }

                                command.CommandText = "UPDATE [EntityLink] SET [Indication] = @Indication WHERE [ID] = @ID";
                                // Clearing the parameters keeps each row's @Indication and @ID
                                // from piling onto those of the previous row.
                                command.Parameters.Clear();
                                command.AddParameterWithValue("@Indication", value);
                                command.AddParameterWithValue("@ID", row.Key);
                                await command.ExecuteNonQueryAsync();
                            }

                            // Removes the columns from the in-memory layout only. The table itself
                            // changes when the layout is applied below, and the values in Source
                            // and Target are not carried over.
                            entityLinkStructure.Columns.Remove(entityLinkStructure.Columns.First(i => i.ColumnName == "Source"));
                            entityLinkStructure.Columns.Remove(entityLinkStructure.Columns.First(i => i.ColumnName == "Target"));

                            // The triggers that reference EntityLink are captured before the table
                            // is rebuilt, because rebuilding would lose them. The returned text is
                            // replayed by RestoreTriggers once the new table exists.
                            string triggersText = await DropTriggers(command, "EntityLink");
                            // Runs between the trigger capture and the trigger replay, so the
                            // triggers are recreated against the rebuilt table.
                            _sqliteHelper.UpdateTableStructure("EntityLink", entityLinkStructure);
                            await RestoreTriggers(command, triggersText);
                        }

                        // Runs outside the Source check, so a table that was already converted
                        // still has its version raised to 6.0.1.
                        command.CommandText = "UPDATE DBVersion SET Version = '6.0.1', ServiceRelease = 0";
                        await command.ExecuteNonQueryAsync();

                    }
                }
                // Commits the Indication updates, the rebuild and the version change together, or
                // none of them if an earlier step threw.
                transaction.Complete();
            }
        }

        /// <summary>
        /// Creates the recycle-bin tables from the generated script and stamps the database as
        /// 6.0.2.
        /// </summary>
        internal static async Task Convert_6010_To_6020(string filePath)
        {
            // Context can't be used, Entity-Property-Names will be wrong
            using (var transaction = GarretraTransaction.CreateTransactionScope())
            {
                using (var connection = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath))
                {
                    using (var command = connection.CreateCommand())
                    {
                        // TransformText produces the SQL for the recycle-bin tables. The whole
                        // script is sent as a single command text.
                        command.CommandText = new SqlScripts.SQLite.ConversionScripts.Citavi6.RecycleBin().TransformText();
                        await command.ExecuteNonQueryAsync();

                        // The version is written after the script, so a failing script leaves
                        // DBVersion at its previous value.
                        command.CommandText = "UPDATE DBVersion SET Version = '6.0.2', ServiceRelease = 0";
                        await command.ExecuteNonQueryAsync();
                    }
                }
                transaction.Complete();
            }
        }

        /// <summary>
        /// Recreates the recycle-bin tables, adds Location.NameUpdateType and stamps the database
        /// as 6.0.3.
        /// </summary>
        internal static async Task Convert_6020_To_6030(string filePath)
        {
            // Context can't be used, Entity-Property-Names will be wrong
            using (var transaction = GarretraTransaction.CreateTransactionScope())
            {
                using (var connection = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath))
                {
                    using (var command = connection.CreateCommand())
                    {
                        // Drop existing tables
                        command.CommandText = "DROP TABLE RecycleBin";
                        // Dropping RecycleBin discards the rows it held. The tables are created
                        // again empty from the same script that Convert_6010_To_6020 ran.
                        await command.ExecuteNonQueryAsync();
                        // Dropping RecycleBinConstraint discards its rows in the same way. Both
                        // drops must precede the create script, whose table names would otherwise
                        // already exist.
                        command.CommandText = "DROP TABLE RecycleBinConstraint";
                        await command.ExecuteNonQueryAsync();

                        // Create new tables
                        command.CommandText = new SqlScripts.SQLite.ConversionScripts.Citavi6.RecycleBin().TransformText();
                        // Runs the script that creates the recycle-bin tables again, after the
                        // drops above have removed the old ones.
                        await command.ExecuteNonQueryAsync();

                        // SQLite accepts ADD COLUMN with NOT NULL only if a non-null default is
                        // given. Every existing Location row therefore gets NameUpdateType 0.
                        command.CommandText = "ALTER TABLE Location ADD COLUMN NameUpdateType INT NOT NULL CONSTRAINT DF_Location_NameUpdateType DEFAULT 0";
                        await command.ExecuteNonQueryAsync();

                        // Stamps version 6.0.3 with service release 0.
                        command.CommandText = "UPDATE DBVersion SET Version = '6.0.3', ServiceRelease = 0";
                        await command.ExecuteNonQueryAsync();
                    }
                }
                transaction.Complete();
            }
        }

        /// <summary>
        /// Rebuilds Category, KnowledgeItem and Reference with a layout that includes ReservedData
        /// and a required StaticIDs column. Each table goes through the same order: create the
        /// _temp table, copy the data, drop the cascade trigger, capture the other triggers, drop
        /// the old table, rename the _temp table, replay the triggers, then recreate the indexes
        /// and the cascade trigger.
        /// </summary>
        internal static async Task Convert_6030_To_6030SR1(string filePath)
        {
            // Context can't be used, Entity-Property-Names will be wrong
            using (var transaction = GarretraTransaction.CreateTransactionScope())
            {
                using (var connection = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath))
                {
                    using (var command = connection.CreateCommand())
                    {
                        // The Category layout ends with StaticIDs TEXT NOT NULL and has no
                        // default. Each row copied in must therefore supply a value for it, or the
                        // insert fails.
                        command.CommandText =
                               $@"CREATE TABLE Category_temp (
                                                    ID GUID CONSTRAINT PK_Category PRIMARY KEY, 
                                                    CreatedBy TEXT, 
                                                    CreatedByUserId TEXT, 
                                                    CreatedOn DATETIME, 
                                                    ModifiedBy TEXT, 
                                                    ModifiedByUserId TEXT, 
                                                    ModifiedOn DATETIME, 
                                                    [Name] TEXT, 
                                                    ReservedData TEXT,
	                                                StaticIDs TEXT NOT NULL);";
                        // All three _temp tables are created before any data is copied or any old
                        // table is dropped.
                        await command.ExecuteNonQueryAsync();

                        // The KnowledgeItem layout keeps NOT NULL defaults of 0 for its type,
                        // quotation, relevance and update-type columns. Rows copied in without
                        // those values get 0.
                        command.CommandText =
                               $@"CREATE TABLE KnowledgeItem_temp (
                                                    ID GUID CONSTRAINT PK_KnowledgeItem PRIMARY KEY, 
                                                    CreatedBy TEXT, 
                                                    CreatedByUserId TEXT, 
                                                    CreatedOn DATETIME, 
                                                    ModifiedBy TEXT, 
                                                    ModifiedByUserId TEXT, 
                                                    ModifiedOn DATETIME, 
                                                    Address TEXT, 
                                                    CoreStatement TEXT, 
                                                    CoreStatementUpdateType INT NOT NULL CONSTRAINT DF_Keyword_CoreStatementUpdateType DEFAULT 0, 
                                                    ImageDescription TEXT, 
                                                    KnowledgeItemType INT NOT NULL CONSTRAINT DF_KnowledgeItem_KnowledgeItemType DEFAULT 0, 
                                                    PageRange TEXT, 
                                                    QuotationIndex INT, 
                                                    QuotationType INT NOT NULL CONSTRAINT DF_KnowledgeItem_QuotationType DEFAULT 0, 
                                                    ReferenceID GUID, 
                                                    Relevance INT NOT NULL CONSTRAINT DF_KnowledgeItem_Relevance DEFAULT 0, 
                                                    [Text] TEXT, 
                                                    TextFormatted TEXT, 
                                                    TextComplexity TINYINT CONSTRAINT DF_KnowledgeItem_TextComplexity DEFAULT 0, 
                                                    TextSourceTextFormat INT CONSTRAINT DF_KnowledgeItem_TextSourceTextFormat DEFAULT 0, 
                                                    ReservedData TEXT,
	                                                SortFullName TEXT,
	                                                StaticIDs TEXT NOT NULL);";
                        // Creates KnowledgeItem_temp from the layout above.
                        await command.ExecuteNonQueryAsync();

                        // The Reference layout includes a CHECK that keeps Rating between 0 and 5
                        // inclusive. A copied row with a Rating outside that range fails to
                        // insert.
                        command.CommandText =
                               $@"CREATE TABLE Reference_temp (
                                                    ID GUID CONSTRAINT PK_Reference PRIMARY KEY,
                                                    CreatedBy TEXT, 
                                                    CreatedByUserId TEXT,
                                                    CreatedOn DATETIME, 
                                                    ModifiedBy TEXT,
                                                    ModifiedByUserId TEXT, 
                                                    ModifiedOn DATETIME,
                                                    Abstract TEXT, 
                                                    AbstractFormatted TEXT,
                                                    AbstractComplexity TINYINT NOT NULL CONSTRAINT DF_Reference_AbstractComplexity DEFAULT 0, 
                                                    AbstractSourceTextFormat INT NOT NULL CONSTRAINT DF_Reference_AbstractSourceTextFormat DEFAULT 0, 
                                                    AccessDate TEXT,
                                                    Additions TEXT, 
                                                    BibTeXKey TEXT,
                                                    CitationKey TEXT, 
                                                    CitationKeyUpdateType INT NOT NULL CONSTRAINT DF_Reference_CitationKeyUpdateType DEFAULT 0, 
                                                    CoverPath TEXT,
                                                    CustomField1 TEXT, 
                                                    CustomField2 TEXT,
                                                    CustomField3 TEXT, 
                                                    CustomField4 TEXT,
                                                    CustomField5 TEXT, 
                                                    CustomField6 TEXT,
                                                    CustomField7 TEXT, 
                                                    CustomField8 TEXT,
                                                    CustomField9 TEXT, 
                                                    [Date] TEXT, 
                                                    Date2 TEXT,
                                                    DateForSorting DATETIME,
                                                    DOI TEXT,
                                                    Edition TEXT, 
                                                    Evaluation TEXT,
                                                    EvaluationFormatted TEXT, 
                                                    EvaluationComplexity TINYINT NOT NULL CONSTRAINT DF_Reference_EvaluationComplexity DEFAULT 0, 
                                                    EvaluationSourceTextFormat INT NOT NULL CONSTRAINT DF_Reference_EvaluationSourceTextFormat DEFAULT 0, 
                                                    HasLabel1 BOOL NOT NULL CONSTRAINT DF_Reference_HasLabel1 DEFAULT false, 
                                                    HasLabel2 BOOL NOT NULL CONSTRAINT DF_Reference_HasLabel2 DEFAULT false, 
                                                    ISBN TEXT,
                                                    [Language] TEXT, 
                                                    [LanguageCode] TEXT, 
                                                    Notes TEXT,
                                                    [Number] TEXT, 
                                                    NumberOfVolumes TEXT,
                                                    OnlineAddress TEXT, 
                                                    OriginalCheckedBy TEXT,
                                                    OriginalPublication TEXT, 
                                                    PageCount TEXT,
                                                    PageRange TEXT, 
                                                    ParallelTitle TEXT,
                                                    PeriodicalID GUID, 
                                                    PlaceOfPublication TEXT,
                                                    Price TEXT, 
                                                    PubMedID TEXT,
                                                    Rating INT NOT NULL CONSTRAINT DF_Reference_Rating DEFAULT 0 CONSTRAINT CK_Reference_Rating CHECK(Rating >= 0 AND Rating <=5), 
                                                    ReferenceType TEXT,
                                                    SeriesTitleID GUID, 
                                                    ShortTitle TEXT,
                                                    ShortTitleUpdateType INT NOT NULL CONSTRAINT DF_Reference_ShortTitleUpdateType DEFAULT 0,
                                                    SourceOfBibliographicInformation TEXT, 
                                                    SpecificField1 TEXT,
                                                    SpecificField2 TEXT, 
                                                    SpecificField3 TEXT,
                                                    SpecificField4 TEXT, 
                                                    SpecificField5 TEXT,
                                                    SpecificField6 TEXT, 
                                                    SpecificField7 TEXT,
                                                    StorageMedium TEXT, 
                                                    Subtitle TEXT,
                                                    SubtitleTagged TEXT, 
                                                    TableOfContents TEXT,
                                                    TableOfContentsFormatted TEXT, 
                                                    TableOfContentsComplexity TINYINT NOT NULL CONSTRAINT DF_Reference_TableOfContentsComplexity DEFAULT 0, 
                                                    TableOfContentsSourceTextFormat INT NOT NULL CONSTRAINT DF_Reference_TableOfContentsSourceTextFormat DEFAULT 0, 
                                                    TextLinks TEXT,
                                                    Title TEXT, 
                                                    TitleTagged TEXT,
                                                    TitleInOtherLanguages TEXT, 
                                                    TitleSupplement TEXT,
                                                    TitleSupplementTagged TEXT, 
                                                    TranslatedTitle TEXT,
                                                    UniformTitle TEXT, 
                                                    [Volume] TEXT, 
                                                    [Year] TEXT, 
	                                                PMCID TEXT,
                                                    ArXivID TEXT,
	                                                Affiliation TEXT,
                                                    ReservedData TEXT,
	                                                StaticIDs TEXT NOT NULL);";
                        // Creates Reference_temp from the layout above.
                        await command.ExecuteNonQueryAsync();

                        // The helper wraps the same command, so its copies run on this connection
                        // inside the same transaction scope.
                        SQLiteHelper helper = new SQLiteHelper((SQLiteCommand)command);

                        // Fills Category_temp from Category while the old table still exists. The
                        // rename below then carries those rows under the original name.
                        helper.CopyAllData("Category", "Category_temp");

                        // The cascade trigger is dropped explicitly so that DropTriggers
                        // does not capture it. A fresh definition is created after the rename.
                        command.CommandText = "DROP TRIGGER IF EXISTS Category_CascadeDelete";
                        // Dropped by name before capture, so the replay below does not restore the
                        // old definition. The new definition is created separately after the
                        // rename.
                        await command.ExecuteNonQueryAsync();

                        // Captures the remaining Category triggers as text. In SQLite, dropping a
                        // table also drops its triggers, so they must be captured before the DROP
                        // TABLE below.
                        var triggerText = await DropTriggers(command, "Category");

                        // Dropping the old table frees the name Category for the rename.
                        command.CommandText = "DROP TABLE Category";
                        await command.ExecuteNonQueryAsync();

                        // After the rename, Category_temp carries the name Category, and the
                        // captured triggers can be replayed against it.
                        command.CommandText = "ALTER TABLE Category_temp RENAME TO Category";
                        await command.ExecuteNonQueryAsync();

                        await RestoreTriggers(command, triggerText);

                        // After a Category row is deleted, removes its EntityLink rows on both the
                        // source and the target side, its KnowledgeItem and Reference assignments,
                        // and every CategoryCategory row where it is the parent or the
                        // subcategory.
                        command.CommandText =
                               $@"CREATE TRIGGER Category_CascadeDelete 
                                                    AFTER DELETE ON Category 
                                                    FOR EACH ROW 
                                                    BEGIN 
                                                        DELETE FROM EntityLink WHERE SourceID = OLD.ID; 
                                                        DELETE FROM EntityLink WHERE TargetID = OLD.ID; 
                                                        DELETE FROM KnowledgeItemCategory WHERE CategoryID = OLD.ID; 
                                                        DELETE FROM ReferenceCategory WHERE CategoryID = OLD.ID; 
                                                        DELETE FROM CategoryCategory WHERE ParentCategoryID = OLD.ID OR SubcategoryID = OLD.ID; 
                                                    END;";
                        await command.ExecuteNonQueryAsync();

                        // KnowledgeItem follows the same order as Category. Its data is copied
                        // before the old table is dropped.
                        helper.CopyAllData("KnowledgeItem", "KnowledgeItem_temp");

                        command.CommandText = "DROP TRIGGER IF EXISTS KnowledgeItem_CascadeDelete";
                        await command.ExecuteNonQueryAsync();

                        // Reuses triggerText. The Category triggers were already replayed, so
                        // overwriting the value loses nothing.
                        triggerText = await DropTriggers(command, "KnowledgeItem");

                        command.CommandText = "DROP TABLE KnowledgeItem";
                        await command.ExecuteNonQueryAsync();

                        command.CommandText = "ALTER TABLE KnowledgeItem_temp RENAME TO KnowledgeItem";
                        await command.ExecuteNonQueryAsync();

                        await RestoreTriggers(command, triggerText);

                        // Indexes are dropped along with the old table, and SQLite index names are
                        // unique per database. This index can therefore be created only after the
                        // old KnowledgeItem is gone.
                        command.CommandText =
                               $@"CREATE INDEX [IDX_KnowledgeItem_Reference] ON [KnowledgeItem](
                                                    [ReferenceID], 
                                                    [QuotationIndex]);";
                        await command.ExecuteNonQueryAsync();

                        // After a KnowledgeItem row is deleted, removes its EntityLink rows and
                        // its category, group and keyword assignments.
                        command.CommandText =
                               $@"CREATE TRIGGER KnowledgeItem_CascadeDelete 
                                                    AFTER DELETE ON KnowledgeItem 
                                                    FOR EACH ROW 
                                                    BEGIN 
                                                        DELETE FROM EntityLink WHERE SourceID = OLD.ID; 
                                                        DELETE FROM EntityLink WHERE TargetID = OLD.ID; 
                                                        DELETE FROM KnowledgeItemCategory WHERE KnowledgeItemID = OLD.ID; 
                                                        DELETE FROM KnowledgeItemGroup WHERE KnowledgeItemID = OLD.ID; 
                                                        DELETE FROM KnowledgeItemKeyword WHERE KnowledgeItemID = OLD.ID; 
                                                    END;";
                        await command.ExecuteNonQueryAsync();

                        // Reference is rebuilt last, in the same order as the other two tables.
                        helper.CopyAllData("Reference", "Reference_temp");

                        command.CommandText = "DROP TRIGGER IF EXISTS Reference_CascadeDelete";
                        await command.ExecuteNonQueryAsync();

                        triggerText = await DropTriggers(command, "Reference");

                        command.CommandText = "DROP TABLE Reference";
                        await command.ExecuteNonQueryAsync();

                        command.CommandText = "ALTER TABLE Reference_temp RENAME TO Reference";
                        await command.ExecuteNonQueryAsync();

                        await RestoreTriggers(command, triggerText);

                        // Recreates the Reference indexes on ID, PeriodicalID and SeriesTitleID in
                        // a single command text, after the old table and its indexes are gone.
                        command.CommandText =
                               $@"CREATE INDEX [IDX_Reference_ID] ON [Reference] (
                                                    [ID]);					
							
                                                CREATE INDEX [IDX_Reference_Periodical] ON [Reference] (
                                                    [PeriodicalID]);
							
                                                CREATE INDEX [IDX_Reference_SeriesTitle] ON [Reference] (
                                                    [SeriesTitleID]);";
                        await command.ExecuteNonQueryAsync();

                        // After a Reference row is deleted, removes its links, locations, person
                        // and role assignments, categories, groups, keywords, publishers, parent
                        // and child reference links and tasks. It also deletes its KnowledgeItem
                        // rows, which in turn fires KnowledgeItem_CascadeDelete for each of them.
                        command.CommandText =
                               $@"CREATE TRIGGER Reference_CascadeDelete 
                                                    AFTER DELETE ON Reference 
                                                    FOR EACH ROW 
                                                    BEGIN 
                                                        DELETE FROM EntityLink WHERE SourceID = OLD.ID; 
                                                        DELETE FROM EntityLink WHERE TargetID = OLD.ID; 
                                                        DELETE FROM KnowledgeItem WHERE ReferenceID = OLD.ID; 
                                                        DELETE FROM Location WHERE ReferenceID = OLD.ID; 
                                                        DELETE FROM ReferenceAuthor WHERE ReferenceID = OLD.ID; 
		                                                DELETE FROM ReferenceTranslator WHERE ReferenceID = OLD.ID; 
                                                        DELETE FROM ReferenceCategory WHERE ReferenceID = OLD.ID; 
                                                        DELETE FROM ReferenceCollaborator WHERE ReferenceID = OLD.ID; 
                                                        DELETE FROM ReferenceEditor WHERE ReferenceID = OLD.ID; 
                                                        DELETE FROM ReferenceGroup WHERE ReferenceID = OLD.ID; 
                                                        DELETE FROM ImportGroupReference WHERE ReferenceID = OLD.ID; 
                                                        DELETE FROM ReferenceKeyword WHERE ReferenceID = OLD.ID; 
                                                        DELETE FROM ReferenceOrganization WHERE ReferenceID = OLD.ID; 
                                                        DELETE FROM ReferenceOthersInvolved WHERE ReferenceID = OLD.ID; 
                                                        DELETE FROM ReferencePublisher WHERE ReferenceID = OLD.ID; 
                                                        DELETE FROM ReferenceReference WHERE ParentReferenceID = OLD.ID OR ChildReferenceID = OLD.ID; 
                                                        DELETE FROM TaskItem WHERE ReferenceID = OLD.ID; 
                                                    END;";

                        await command.ExecuteNonQueryAsync();

                        // Stamps version 6.0.3 with service release 1 once all three tables are
                        // rebuilt.
                        command.CommandText = "UPDATE DBVersion SET Version = '6.0.3', ServiceRelease = 1";
                        await command.ExecuteNonQueryAsync();
                    }
                }
                // If any rebuild step threw, Complete is skipped, so a partial rebuild is not
                // completed in the scope.
                transaction.Complete();
            }
        }

        /// <summary>
        /// Repeats the recycle-bin reset from Convert_6020_To_6030 and stamps the database as 6.0.3
        /// service release 2.
        /// </summary>
        internal static async Task Convert_6030SR1_To_6030SR2(string filePath)
        {
            // Context can't be used, Entity-Property-Names will be wrong
            using (var transaction = GarretraTransaction.CreateTransactionScope())
            {
                using (var connection = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath))
                {
                    using (var command = connection.CreateCommand())
                    {
                        // Drop existing tables
                        command.CommandText = "DROP TABLE RecycleBin";
                        // Any rows in RecycleBin are lost here, just as in the 6.0.3 step.
                        await command.ExecuteNonQueryAsync();
                        command.CommandText = "DROP TABLE RecycleBinConstraint";
                        // Both tables are gone before the create script runs, so its CREATE
                        // statements find no existing tables with those names.
                        await command.ExecuteNonQueryAsync();

                        // Create new tables
                        command.CommandText = new SqlScripts.SQLite.ConversionScripts.Citavi6.RecycleBin().TransformText();
                        // Recreates the recycle-bin tables from the generated script.
                        await command.ExecuteNonQueryAsync();

                        // Only ServiceRelease changes compared with the previous step; Version
                        // stays '6.0.3'.
                        command.CommandText = "UPDATE DBVersion SET Version = '6.0.3', ServiceRelease = 2";
                        await command.ExecuteNonQueryAsync();
                    }
                }
                transaction.Complete();
            }
        }

        /// <summary>
        /// Reads each Reference's DefaultLocationID into a settings dictionary and writes it as the
        /// DefaultLocations property into the ProjectUserSettings table. It uses the caller's
        /// command, so it works on the caller's connection.
        /// </summary>
        internal static async Task ConvertDefaultLocations(DbCommand command)
        {
            // The settings object is built over an in-memory store with a null first argument. It
            // only serves to produce the property value written below.
            ProjectUserSettings settings = new ProjectUserSettings(null, new CitaviSettingsProvider(new InMemorySettingsStore(Settings.IdentityType.Windows), CitaviSettingsType.ProjectUser));
            // Starts DefaultLocations as an empty map keyed by reference ID. The loop below adds
            // to it.
            settings.DefaultLocations = new Dictionary<Guid, Guid>();

            // Here we can't use entity framework, because it will complain -- we are to deep in the conversion method


            // Select all references with default valid location and add to ProjectUserSettings 

            command.CommandText = "SELECT ID, DefaultLocationID from Reference WHERE DefaultLocationID NOT NULL";

            // The reader is disposed before the same command is passed to WriteAsync, which needs
            // the command free.
            using (var reader = await command.ExecuteReaderAsync())
            {
                // In SQLite, "DefaultLocationID NOT NULL" means IS NOT NULL, so only references
                // that have a location are read.
                while (reader.Read())
                {
                    Guid referenceId = reader.GetGuid(0);
                    Guid locationId = reader.GetGuid(1);
                    // Each row adds one entry mapping a reference ID to a location ID. Two
                    // references with the same location give two entries.
                    settings.DefaultLocations.Add(referenceId, locationId);
                }
            }

            // Takes the stored value of the DefaultLocations property by name. This is the form
            // that WriteAsync accepts.
            var valueToSet = settings.PropertyValues["DefaultLocations"];

            // Write back property to database
            await SQLiteSettingsStore.WriteAsync(command, "ProjectUserSettings", new List<CitaviSettingsPropertyValue>() { valueToSet }, CancellationToken.None);
        }

        /// <summary>
        /// Parses a Guid. If the text is invalid, it returns a generated Guid, and the same invalid
        /// text always gets the same replacement.
        /// </summary>
        internal static Guid ConvertStringToGuidSafe(string value)
        {
            try
            {
                // Success returns the parsed Guid and leaves the dictionary untouched.
                return new Guid(value);
            }
            catch (Exception ex)
            {
                // The failure is recorded as a warning and not rethrown, so the caller always
                // receives a Guid.
                Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Eat, ("Description", "Invalid string encountered"), ("value", value));

                // The dictionary field is shared across calls, so a bad string seen earlier maps
                // to its earlier replacement. That keeps references to one bad ID pointing at one
                // Guid.
                if (_defectiveGuidStringDictionary.TryGetValue(value, out Guid newGuid))
                {
                    return newGuid;
                }
                else
                {
                    // The first time a bad string is seen, a new random Guid is generated and
                    // stored for that string.
                    newGuid = Guid.NewGuid();
                    _defectiveGuidStringDictionary.Add(value, newGuid);
                    return newGuid;
                }
            }
        }

        /// <summary>
        /// Exchange entries from Edition field into SpecificField4 and vice versa.
        /// </summary>
        internal static async Task CorrectComputerProgramFields(DbCommand command)
        {
            // Any failure is recorded and rethrown as ProjectDatabaseConversionException with the
            // original exception inside.
            try
            {
                // The first query collects the Edition of each computer-program reference that has
                // one.
                command.CommandText = "SELECT ID, Edition FROM Reference WHERE ReferenceType = 'ComputerProgram' AND NOT Edition IS NULL";

                // Despite its name, this map holds Edition values keyed by the ID as text. They
                // are written into SpecificField4 below.
                var specifiedField4ToEditionDict = new Dictionary<string, string>();
                // Despite its name, this map holds SpecificField4 values keyed by the ID as text.
                // They are written into Edition below.
                var editionToSpecifiedField4Dict = new Dictionary<string, string>();

                // Both maps are filled before any update runs. The second pass therefore reads the
                // original values, which lets the two columns be exchanged.
                using (DbDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        specifiedField4ToEditionDict.Add(reader[0].ToString(), reader[1].ToString());
                    }
                }

                // The second query collects the SpecificField4 of each computer-program reference
                // that has one.
                command.CommandText = "SELECT ID, SpecificField4 FROM Reference WHERE ReferenceType = 'ComputerProgram' AND NOT SpecificField4 IS NULL";

                using (DbDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        editionToSpecifiedField4Dict.Add(reader[0].ToString(), reader[1].ToString());
                    }
                }

                // When no computer-program entry has an Edition or a SpecificField4, nothing is
                // updated at all.
                if (!specifiedField4ToEditionDict.Any() && !editionToSpecifiedField4Dict.Any())
                {
                    // With both maps empty there is nothing to exchange, so the method returns
                    // without any update.
                    return;
                }

                // Insert values from Edition into SpecificField4
                command.CommandText = "UPDATE Reference SET SpecificField4 = @SpecificField4 WHERE ID = @ReferenceId";
                // Clearing the parameters removes any left by the caller's earlier use of the
                // command. The two parameters are then created once and reused for every row.
                command.Parameters.Clear();
                var specifiedField4Parameter = command.AddParameterWithValue("@SpecificField4");
                var referenceIdParameter = command.AddParameterWithValue("@ReferenceID");

                foreach (var row in specifiedField4ToEditionDict)
                {
                    // Per row, only the parameter values change. For example, Edition "2.1" on
                    // reference X sets SpecificField4 of X to "2.1".
                    specifiedField4Parameter.Value = row.Value;
                    referenceIdParameter.Value = row.Key;

                    await command.ExecuteNonQueryAsync();
                }

                // Insert values from SpecificField4 into Edition
                command.CommandText = "UPDATE Reference SET Edition = @Edition WHERE ID = @ReferenceId";
                // Clearing the parameters removes both earlier ones. A fresh ID parameter is
                // therefore created and assigned below.
                command.Parameters.Clear();
                var editionParameter = command.AddParameterWithValue("@Edition");
                referenceIdParameter = command.AddParameterWithValue("@ReferenceID");

                // A reference whose SpecificField4 was null is not in this map, so its Edition
                // keeps its old value while SpecificField4 receives a copy of it.
                foreach (var row in editionToSpecifiedField4Dict)
                {
                    // For example, SpecificField4 "Windows" on reference X sets Edition of X to
                    // "Windows", completing the exchange with the first loop.
                    editionParameter.Value = row.Value;
                    referenceIdParameter.Value = row.Key;

                    await command.ExecuteNonQueryAsync();
                }
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex, SeverityLevel.Warning);
                // The wrapped exception keeps the original as its inner exception for the caller
                // that runs the conversion.
                throw new ProjectDatabaseConversionException("Error in CorrectComputerProgramFields", ex);
            }
        }
        #endregion
    }
}
