/*
 * Upgrades an SQLite project database one schema step at a time, each method moving the stored
 * DBVersion from one version to the next. Every method opens its own connection to filePath and
 * runs all of its statements on a single command inside one transaction. It commits only at the
 * end, and any exception rolls back the whole step and is rethrown, so the file keeps its previous
 * version. When a column definition changes, the table is rebuilt. A new table is created and
 * filled, the old table's triggers are captured with CaptureTriggers, the old table is dropped,
 * the new one renamed, and RestoreTriggers replays the captured text. Each method adds only its
 * own changes on top of the schema the earlier steps leave.
 */
using Newtonsoft.Json.Linq;
using ZenlaNia.Azure;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Persistence.SqlScripts.SQLite.ConversionScripts.Citavi6;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Logging;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.Persistence
{
    internal static partial class ProjectConverter
    {
        /// <summary>
        /// Rebuilds the Group table so that its DisplayType column is INT NOT NULL with default 0.
        /// Every existing group row receives DisplayType 1 through the copy. Afterwards the version
        /// is 5.3.2 SR 0.
        /// </summary>
        internal static async Task Convert_531SR3_To_532(string filePath)
        {
            // The using declarations dispose the transaction before the connection when the method
            // leaves, whether it returns or throws.
            using var connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath);
            using var transaction = connectionInfo.BeginTransaction();
            try
            {
                using (var command = connectionInfo.CreateCommand())
                {
                    //we want to change the ID, therefore we need to create a new table and copy data from the old one.
                    //the remaining data structures need to be modifed in order to satisfy the FK constraints.

                    command.CommandText = "CREATE TABLE [Group2] (ID GUID CONSTRAINT PK_Group PRIMARY KEY, CreatedBy TEXT, CreatedByUserId TEXT, CreatedOn DATETIME, ModifiedBy TEXT, ModifiedByUserId TEXT, ModifiedOn DATETIME, DisplayType INT NOT NULL CONSTRAINT DF_Group_DisplayType DEFAULT 0, [Name] TEXT, Notes TEXT, ReservedData TEXT )";
                    // Creates the replacement table under a temporary name. Its primary key
                    // constraint is already named PK_Group, so the name fits once the table is
                    // renamed.
                    await command.ExecuteNonQueryAsync();

                    // The copy writes the constant 1 into DisplayType instead of reading it from
                    // the old table. Groups that existed before the upgrade end with 1, while
                    // groups inserted later get the column default 0.
                    command.CommandText = @"insert into Group2 (ID, CreatedBy, CreatedByUserId, CreatedOn, ModifiedBy, ModifiedByUserId, ModifiedOn, DisplayType, [Name], Notes, ReservedData) 
                                                    select ID, CreatedBy, CreatedByUserId, CreatedOn, ModifiedBy, ModifiedByUserId, ModifiedOn, 1, [Name], Notes, ReservedData
                                                    from [Group]";
                    await command.ExecuteNonQueryAsync();

                    //we need to delete the trigger, because the trigger holds a reference to the original table definition (even if we overwrite the original table with the new table def).
                    //therefore, we need to delete the cascade delete trigger before dropping the original table.

                    command.CommandText = "DROP TRIGGER IF EXISTS Group_CascadeDelete";
                    await command.ExecuteNonQueryAsync();

                    //we need to redirect all NEW and OLD references to the renamed table by deleting and re-creating triggers.
                    var triggerText = await CaptureTriggers(command, "Group", CancellationToken.None);

                    // Triggers are captured before this drop because SQLite removes a table's
                    // triggers together with the table.
                    command.CommandText = "drop table [Group]";
                    await command.ExecuteNonQueryAsync();

                    // The renamed table takes the old name, so statements and triggers that refer
                    // to [Group] now reach the new definition.
                    command.CommandText = "alter table Group2 rename to [Group]";
                    await command.ExecuteNonQueryAsync();

                    //redirect all triggers.
                    await RestoreTriggers(command, triggerText, CancellationToken.None);

                    //// Re-add the cascade group deletion trigger

                    command.CommandText = "CREATE TRIGGER Group_CascadeDelete AFTER DELETE ON [Group] FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE SourceID = OLD.ID; DELETE FROM EntityLink WHERE TargetID = OLD.ID; DELETE FROM ReferenceGroup WHERE GroupID = OLD.ID; DELETE FROM KnowledgeItemGroup WHERE GroupID = OLD.ID; END;";
                    // The cascade trigger deletes EntityLink rows where the deleted group is
                    // source or target, plus its rows in ReferenceGroup and KnowledgeItemGroup.
                    // Deleting a group therefore leaves no links or memberships pointing at its
                    // ID.
                    await command.ExecuteNonQueryAsync();

                    // The version row is written inside the transaction, so it changes only if
                    // every earlier statement succeeded and the commit runs.
                    command.CommandText = "UPDATE DBVersion SET Version = '5.3.2', ServiceRelease = 0";
                    await command.ExecuteNonQueryAsync();
                }
                transaction.Commit();
            }
            catch
            {
                // Rollback undoes the new table, the drop and the rename together. Rethrowing
                // reports the failure to the caller while the file stays at its previous version.
                transaction.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Adds a nullable Source TEXT column to ImportGroup, which reads NULL for existing rows,
        /// and sets 5.3.3 SR 0.
        /// </summary>
        internal static async Task Convert_532_To_533(string filePath)
        {
            using var connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath);
            using var transaction = connectionInfo.BeginTransaction();

            try
            {
                using (var command = connectionInfo.CreateCommand())
                {
                    command.CommandText = "alter table ImportGroup add Source TEXT";
                    await command.ExecuteNonQueryAsync();

                    command.CommandText = "UPDATE DBVersion SET Version = '5.3.3', ServiceRelease = 0";
                    await command.ExecuteNonQueryAsync();
                }

                transaction.Commit();
            }
            catch
            {
                transaction.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Backfills the Indication of reference-to-reference links. Only rows with SourceType and
        /// TargetType both 'Reference' and a NULL Indication get 'ReferenceLink'; rows that already
        /// carry an indication keep it.
        /// </summary>
        internal static async Task Convert_533SR0_To_533SR1(string filePath)
        {
            using var connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath);
            using var transaction = connectionInfo.BeginTransaction();
            try
            {
                using (var command = connectionInfo.CreateCommand())
                {
                    command.Parameters.Clear();
                    command.CommandText = "update EntityLink set Indication = @ReferenceLink where SourceType = 'Reference' and TargetType = 'Reference' and Indication is null";
                    command.AddParameterWithValue("@ReferenceLink", "ReferenceLink");
                    await command.ExecuteNonQueryAsync();

                    //2. Update DB version   

                    command.CommandText = "UPDATE DBVersion SET Version = '5.3.3', ServiceRelease = 1";
                    // Only ServiceRelease moves here; Version stays '5.3.3'.
                    await command.ExecuteNonQueryAsync();
                }
                transaction.Commit();
            }
            catch
            {
                transaction.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Replaces localized default task names with enum member names and moves matching
        /// references to IDs built from the parsed Guid, then sets 5.3.3 SR 2.
        /// </summary>
        internal static async Task Convert_533SR1_To_533SR2(string filePath)
        {
            using var connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath);
            using var transaction = connectionInfo.BeginTransaction();
            try
            {
                using (var command = connectionInfo.CreateCommand())
                {
                    //1. Update task names to be language independent.          
                    command.CommandText = "UPDATE TaskItem SET Name = @NewValue WHERE Name IN (@OldValueDE, @OldValueEN, @OldValueES, @OldValueFR, @OldValueIT, @OldValuePL, @OldValuePT)";

                    command.Parameters.Clear();
                    // The same CommandText runs twice with different parameter sets. Enum ToString
                    // yields the member name, so a task named 'Verifica' is stored as
                    // 'ExamineAndAssess'. Names that match none of the seven values are left
                    // untouched.
                    command.AddParameterWithValue("@NewValue", KnownTaskName.ExamineAndAssess.ToString());
                    command.AddParameterWithValue("@OldValueDE", "Prüfen");
                    command.AddParameterWithValue("@OldValueEN", "Examine and assess");
                    command.AddParameterWithValue("@OldValueES", "Comprobar");
                    command.AddParameterWithValue("@OldValueFR", "Examiner et évaluer");
                    command.AddParameterWithValue("@OldValueIT", "Verifica");
                    command.AddParameterWithValue("@OldValuePL", "Przestudiuj i oceń");
                    command.AddParameterWithValue("@OldValuePT", "Verificar");
                    await command.ExecuteNonQueryAsync();

                    command.Parameters.Clear();
                    // Second pass, for the photocopy task. The ES and PT values are the same text,
                    // which IN simply matches once, so a row named 'Copiar / escanear' becomes
                    // 'Photocopy'.
                    command.AddParameterWithValue("@NewValue", KnownTaskName.Photocopy.ToString());
                    command.AddParameterWithValue("@OldValueDE", "Kopieren / scannen");
                    command.AddParameterWithValue("@OldValueEN", "Photocopy or scan");
                    command.AddParameterWithValue("@OldValueES", "Copiar / escanear");
                    command.AddParameterWithValue("@OldValueFR", "Photocopier ou numériser");
                    command.AddParameterWithValue("@OldValueIT", "Copia / scannerizza");
                    command.AddParameterWithValue("@OldValuePL", "Fotokopia lub skan");
                    command.AddParameterWithValue("@OldValuePT", "Copiar / escanear");
                    await command.ExecuteNonQueryAsync();


                    //2. References that where created by cloud templates which had the old guid. Update, if there is not already a reference with the correct GUID.
                    command.Parameters.Clear();
                    // Only rows whose CreatedBy equals this exact literal are candidates, and
                    // their ID column is read as text.
                    command.CommandText = "SELECT ID, CreatedBy FROM Reference WHERE CreatedBy = 'Citavi'";
                    List<Tuple<string, Guid>> ids = new List<Tuple<string, Guid>>();
                    Guid newId = Guid.Empty;
                    // The reader is disposed before any update runs, because the same command
                    // object is reused for the per-row statements.
                    using (var reader = await command.ExecuteReaderAsync())
                    {
                        while (reader.Read())
                        {
                            var oldId = reader.GetString(0);
                            // Format "D" accepts only the 8-4-4-4-12 hyphenated form. IDs stored
                            // in another form, such as braced or without hyphens, are skipped and
                            // keep their current value.
                            if (Guid.TryParseExact(oldId, "D", out newId))
                            {
                                ids.Add(Tuple.Create(oldId, newId));
                            }
                        }
                    }
                    if (ids.Count > 0)
                    {
                        command.Parameters.Clear();
                        // Each collected row has its ID rewritten with the parsed Guid bound as a
                        // parameter, unless a reference with that new ID already exists. This means
                        // the stored form follows the provider's Guid binding instead of the original text.
                        foreach (var item in ids)
                        {
                            command.Parameters.Clear();
                            command.AddParameterWithValue("@NewID", item.Item2);
                            command.CommandText = "SELECT COUNT(*) FROM Reference WHERE ID = @NewID";
                            // If a row with the parsed ID already exists, the old row is left as
                            // it is, so the update never produces a second row with that ID.
                            if (Convert.ToInt64(await command.ExecuteScalarAsync()) > 0)
                                continue;
                            command.CommandText = "UPDATE Reference SET ID = @NewID WHERE ID = @OldID";
                            // @NewID stays bound from the count query, and @OldID is added here
                            // with the original text, so the WHERE clause matches the row exactly
                            // as it was read.
                            command.AddParameterWithValue("@OldID", item.Item1);
                            await command.ExecuteNonQueryAsync();
                        }
                    }
                    //3. Update DB version   
                    command.CommandText = "UPDATE DBVersion SET Version = '5.3.3', ServiceRelease = 2";
                    await command.ExecuteNonQueryAsync();
                }
                transaction.Commit();
            }
            catch
            {
                transaction.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Rewrites stored addresses in Location.Address, Reference.CoverPath and
        /// KnowledgeItem.Address into the string returned by LinkedResource.ConvertToJson, passing
        /// an attachments folder where one is used. Sets 5.8.0 SR 0.
        /// </summary>
        internal static async Task Convert_533SR2_To_58(string filePath, string sourceProjectPath)
        {
            using var connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath);
            using var transaction = connectionInfo.BeginTransaction();
            try
            {
                using (var command = connectionInfo.CreateCommand())
                {
                    // The default folder is the admin-wide shared folder when one is set,
                    // otherwise a fixed subfolder of sourceProjectPath. A non-null value in the
                    // project setting read below replaces either choice.
                    var attachmentPath = string.IsNullOrWhiteSpace(AdminSettings.SharedAttachmentsFolder)
                                           ? Path.Combine(sourceProjectPath, "Citavi Attachments")
                                           : AdminSettings.SharedAttachmentsFolder;
                    //1. Get Attachment path
                    command.CommandText = "select Value from ProjectSettings where Key = 'ProjectSettings_AttachmentsFolderPath_1'";
                    using (var rdr = await command.ExecuteReaderAsync())
                    {
                        // With no row, or with a NULL value, the default chosen above is kept. At
                        // most the first row is read.
                        if (rdr.HasRows)
                        {
                            //The command will only return one row
                            await rdr.ReadAsync();
                            if (!await rdr.IsDBNullAsync(0))
                            {
                                attachmentPath = rdr.GetString(0);
                            }
                        }
                    }

                    //2. Convert Location Address
                    command.CommandText = "select ID, Address, LocationType from Location where (Address is not null and Address <> '')";
                    // Rows are collected first and the reader is disposed before updating, because
                    // the same command object is reused for the updates. Dictionary.Add throws on
                    // a repeated ID, which rolls back the whole step.
                    var newValues = new Dictionary<Guid, string>();
                    using (var rdr = await command.ExecuteReaderAsync())
                    {
                        while (await rdr.ReadAsync())
                        {
                            // Each Location passes its own stored LocationType, cast from the
                            // integer column, together with the attachment folder.
                            newValues.Add(rdr.GetGuid(0), LinkedResource.ConvertToJson(rdr.GetString(1), (LocationType)rdr.GetInt32(2), attachmentPath));
                        }
                    }
                    // Parameters are cleared for each row, so every UPDATE binds exactly @ID and
                    // @Address.
                    foreach (var item in newValues)
                    {
                        command.Parameters.Clear();
                        command.CommandText = "UPDATE Location SET Address = @Address where ID = @ID";
                        command.AddParameterWithValue("@ID", item.Key);
                        command.AddParameterWithValue("@Address", item.Value);
                        await command.ExecuteNonQueryAsync();
                    }

                    //3. Convert Reference Cover Path
                    command.CommandText = "select ID, CoverPath from Reference where (CoverPath is not null and CoverPath <> '')";
                    newValues = new Dictionary<Guid, string>();
                    using (var rdr = await command.ExecuteReaderAsync())
                    {
                        while (await rdr.ReadAsync())
                        {
                            // Cover paths are always converted as electronic addresses and get no
                            // attachment folder, unlike the other two conversions.
                            newValues.Add(rdr.GetGuid(0), LinkedResource.ConvertToJson(rdr.GetString(1), LocationType.ElectronicAddress, null));
                        }
                    }
                    foreach (var item in newValues)
                    {
                        command.Parameters.Clear();
                        command.CommandText = "UPDATE Reference SET CoverPath = @CoverPath where ID = @ID";
                        command.AddParameterWithValue("@ID", item.Key);
                        command.AddParameterWithValue("@CoverPath", item.Value);
                        await command.ExecuteNonQueryAsync();
                    }

                    //4. Convert Knowledge Item Address
                    command.CommandText = "select ID, Address from KnowledgeItem where (Address is not null and Address <> '')";
                    newValues = new Dictionary<Guid, string>();
                    using (var rdr = await command.ExecuteReaderAsync())
                    {
                        while (await rdr.ReadAsync())
                        {
                            // Knowledge item addresses are also converted as electronic addresses
                            // but, unlike cover paths, receive the attachment folder.
                            newValues.Add(rdr.GetGuid(0), LinkedResource.ConvertToJson(rdr.GetString(1), LocationType.ElectronicAddress, attachmentPath));
                        }
                    }
                    foreach (var item in newValues)
                    {
                        command.Parameters.Clear();
                        command.CommandText = "UPDATE KnowledgeItem SET Address = @Address where ID = @ID";
                        command.AddParameterWithValue("@ID", item.Key);
                        command.AddParameterWithValue("@Address", item.Value);
                        await command.ExecuteNonQueryAsync();
                    }

                    // The version is written last, so it moves only after all three address
                    // conversions have run.
                    command.CommandText = "UPDATE DBVersion SET Version = '5.8.0', ServiceRelease = 0";
                    await command.ExecuteNonQueryAsync();
                }
                transaction.Commit();
            }
            catch
            {
                transaction.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Rebuilds Reference and KnowledgeItem from generated definitions, filling each new
        /// *Complexity column from the matching *IsComplex flag. Sets 5.8.1 SR 0.
        /// </summary>
        internal static async Task Convert_580SR0_To_581(string filePath)
        {
            using GarretraSQLiteConnection connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath);
            using DbTransaction     transaction    = connectionInfo.BeginTransaction();

            try
            {
                using (DbCommand command = connectionInfo.CreateCommand())
                {
                    // The generated script creates Reference_temp with the new column set, and
                    // rows are copied into it next.
                    command.CommandText = new ReferenceTable().TransformText();
                    await command.ExecuteNonQueryAsync();

                    // SQLiteHelper needs the concrete SQLiteCommand, so this cast throws
                    // InvalidCastException if the connection yields another command type.
                    var helper = new SQLiteHelper((SQLiteCommand)command);

                    Dictionary<string, string> sqlColumnConversions = new();
                    // Each entry maps a target column to the SQL expression that fills it. A flag
                    // of 0 becomes 1 and any other value becomes 2; a NULL flag also becomes 2,
                    // because NULL = 0 is not true in SQL.
                    sqlColumnConversions.Add("AbstractComplexity" , "case when AbstractIsComplex = 0 then 1 else 2 END");
                    sqlColumnConversions.Add("EvaluationComplexity" , "case when EvaluationIsComplex = 0 then 1 else 2 END");
                    sqlColumnConversions.Add("TableOfContentsComplexity" , "case when TableOfContentsIsComplex = 0 then 1 else 2 END");

                    // Copies every row into the temp table, using these expressions for the three
                    // mapped columns.
                    helper.CopyAllData("Reference", "Reference_temp", sqlColumnConversions);
                    // Captured before the drop, which removes the table's triggers, and replayed
                    // after the rename.
                    var triggerText = await CaptureTriggers(command, "Reference", CancellationToken.None);
                    command.CommandText = "DROP TABLE Reference";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Reference_temp RENAME TO Reference";
                    await command.ExecuteNonQueryAsync();

                    //redirect all triggers.
                    await RestoreTriggers(command, triggerText, CancellationToken.None);
                    // After the captured triggers are restored, the generated script adds the
                    // triggers and indexes that belong to the new Reference definition.
                    command.CommandText = new ReferenceTableTriggerAndIndex().TransformText();
                    await command.ExecuteNonQueryAsync();

                    command.CommandText = new KnowledgeItemTable().TransformText();
                    await command.ExecuteNonQueryAsync();

                    // The dictionary is reused, so it is cleared first. Otherwise the three
                    // Reference mappings would also be passed for KnowledgeItem.
                    sqlColumnConversions.Clear();
                    // TextIsComplex 0 becomes TextComplexity 1; 1 or NULL becomes 2.
                    sqlColumnConversions.Add("TextComplexity" , "case when TextIsComplex = 0 then 1 else 2 END");

                    helper.CopyAllData("KnowledgeItem", "KnowledgeItem_temp", sqlColumnConversions);
                    triggerText = await CaptureTriggers(command, "KnowledgeItem", CancellationToken.None);
                    command.CommandText = "DROP TABLE KnowledgeItem";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE KnowledgeItem_temp RENAME TO KnowledgeItem";
                    await command.ExecuteNonQueryAsync();

                    //redirect all triggers.
                    await RestoreTriggers(command, triggerText, CancellationToken.None);
                    command.CommandText = new KnowledgeItemTableTriggerAndIndex().TransformText();
                    await command.ExecuteNonQueryAsync();

                    command.CommandText = "UPDATE DBVersion SET Version = '5.8.1', ServiceRelease = 0";
                    await command.ExecuteNonQueryAsync();
                }
                transaction.Commit();
            }
            catch
            {
                transaction.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Creates a table from the ReferenceTranslatorTable script and adds nullable TEXT columns:
        /// eISBN, PMCID and ArxivXID to Reference, and eISSN to Periodical. Existing rows hold NULL
        /// in each. Sets 5.8.2 SR 0.
        /// </summary>
        internal static async Task Convert_581SR0_To_582(string filePath)
        {
            using GarretraSQLiteConnection connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath);
            using DbTransaction     transaction    = connectionInfo.BeginTransaction();

            try
            {
                using (DbCommand command = connectionInfo.CreateCommand())
                {
                    command.CommandText = new ReferenceTranslatorTable().TransformText();
                    await command.ExecuteNonQueryAsync();


                    command.CommandText = "ALTER TABLE Reference ADD COLUMN eISBN TEXT";
                    await command.ExecuteNonQueryAsync();

                    command.CommandText = "ALTER TABLE Reference ADD COLUMN PMCID TEXT";
                    await command.ExecuteNonQueryAsync();

                    command.CommandText = "ALTER TABLE Reference ADD COLUMN ArxivXID TEXT";
                    await command.ExecuteNonQueryAsync();

                    command.CommandText = "ALTER TABLE Periodical ADD COLUMN eISSN TEXT";
                    await command.ExecuteNonQueryAsync();

                    command.CommandText = "UPDATE DBVersion SET Version = '5.8.2', ServiceRelease = 0";
                    await command.ExecuteNonQueryAsync();
                }
                transaction.Commit();
            }
            catch
            {
                transaction.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Adds AssignedTo and AssignedOn columns to TaskItem and prefixes every non-empty
        /// CreatedBy and ModifiedBy value in fifteen tables with an underscore. Sets 5.8.3 SR 0.
        /// </summary>
        internal static async Task Convert_582SR0_To_583(string filePath)
        {
            using GarretraSQLiteConnection connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath);
            using DbTransaction transaction = connectionInfo.BeginTransaction();

            try
            {
                using (DbCommand command = connectionInfo.CreateCommand())
                {
                    //TaskItem
                    command.CommandText = "ALTER TABLE TaskItem ADD COLUMN AssignedTo TEXT";
                    await command.ExecuteNonQueryAsync();

                    command.CommandText = "ALTER TABLE TaskItem ADD COLUMN AssignedOn DATETIME";
                    await command.ExecuteNonQueryAsync();

                    // The version is written before the prefix pass, but both run in one
                    // transaction, so a failure in the loop also undoes the version change.
                    command.CommandText = "UPDATE DBVersion SET Version = '5.8.3', ServiceRelease = 0";
                    await command.ExecuteNonQueryAsync();

                    // These fifteen descriptors name the tables whose CreatedBy and ModifiedBy
                    // columns are rewritten below.
                    var tables = new List<TableDescriptor>
                    {
                        TableDescriptor.Annotation ,
                        TableDescriptor.Category ,
                        TableDescriptor.EntityLink ,
                        TableDescriptor.Group ,
                        TableDescriptor.ImportGroup ,
                        TableDescriptor.Keyword ,
                        TableDescriptor.KnowledgeItem ,
                        TableDescriptor.Library ,
                        TableDescriptor.Location ,
                        TableDescriptor.Periodical ,
                        TableDescriptor.Person ,
                        TableDescriptor.Publisher ,
                        TableDescriptor.Reference ,
                        TableDescriptor.SeriesTitle ,
                        TableDescriptor.TaskItem ,
                    };                   

                    foreach (TableDescriptor desc in tables)
                    {
                        // The interpolated char puts the literal '_' into the SQL, so 'jdoe'
                        // becomes '_jdoe'. Table names are bracketed because Group is an SQL
                        // keyword. NULL and empty values are skipped.
                        command.CommandText = $"UPDATE [{desc.TableName}] set CreatedBy='{'_'}' || CreatedBy where (CreatedBy is not null and CreatedBy <> '')";
                        await command.ExecuteNonQueryAsync();
                        command.CommandText = $"UPDATE [{desc.TableName}] set ModifiedBy='{'_'}' || ModifiedBy where (ModifiedBy is not null and ModifiedBy <> '')";
                        await command.ExecuteNonQueryAsync();
                    }                   
                }
                transaction.Commit();
            }
            catch
            {
                transaction.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Rebuilds Reference from a definition without a SequenceNumber column, so that column and
        /// its values are gone afterwards. Sets 5.8.4 SR 0.
        /// </summary>
        internal static async Task Convert_583SR0_To_584(string filePath)
        {
            using GarretraSQLiteConnection connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath);
            using DbTransaction transaction = connectionInfo.BeginTransaction();

            try
            {
                using (DbCommand command = connectionInfo.CreateCommand())
                {
                    command.CommandText = new ReferenceTable_DropSequenceNumber().TransformText(); //Using new table def without SequenceNumber Column.
                    await command.ExecuteNonQueryAsync();

                    //Using default sqlColumnConversions because we only drop the sequenceNumber column
                    var helper = new SQLiteHelper((SQLiteCommand)command);
                    helper.CopyAllData("Reference", "Reference_temp");

                    // Same capture, drop, rename and restore order as in Convert_580SR0_To_581,
                    // for the same reason: dropping the table removes its triggers.
                    var triggerText = await CaptureTriggers(command, "Reference", CancellationToken.None);
                    command.CommandText = "DROP TABLE Reference";
                    await command.ExecuteNonQueryAsync();
                    command.CommandText = "ALTER TABLE Reference_temp RENAME TO Reference";
                    await command.ExecuteNonQueryAsync();

                    await RestoreTriggers(command, triggerText, CancellationToken.None);
                    // Recreates the triggers and indexes that match the definition without
                    // SequenceNumber.
                    command.CommandText = new ReferenceTableTriggerAndIndex_DropSequenceNumber().TransformText();
                    await command.ExecuteNonQueryAsync();

                    command.CommandText = "UPDATE DBVersion SET Version = '5.8.4', ServiceRelease = 0";
                    await command.ExecuteNonQueryAsync();
                }
                transaction.Commit();
            }
            catch
            {
                transaction.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Adds a nullable Affiliation TEXT column to Reference, which reads NULL for existing
        /// rows, and sets 5.8.5 SR 0.
        /// </summary>
        internal static async Task Convert_584SR0_To_585(string filePath)
        {
            using GarretraSQLiteConnection connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath);
            using DbTransaction transaction = connectionInfo.BeginTransaction();

            try
            {
                using (DbCommand command = connectionInfo.CreateCommand())
                {
                    command.CommandText = "ALTER TABLE Reference ADD COLUMN Affiliation TEXT";
                    await command.ExecuteNonQueryAsync();

                    command.CommandText = "UPDATE DBVersion SET Version = '5.8.5', ServiceRelease = 0";
                    await command.ExecuteNonQueryAsync();
                }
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
