/*
 * Finds and repairs broken links in a project database, one table family at a time. Each step
 * reuses one DbCommand from the caller and records what it finds in the shared RepairContext. Most
 * steps count or list the bad rows, write a log block and set ctx.FoundIntegrityIssues, then fix
 * the data. The fixes delete orphaned link rows, move categories to root level, or point knowledge
 * items at a helper reference. Duplicate groups and keywords are found by loading each entity
 * through ctx.ProjectLoader and comparing keys case-insensitively, then merged by relinking and
 * deleting the extra copies. Because the command is shared, every step sets its own CommandText,
 * and steps that bind parameters clear the collection first.
 */
using Newtonsoft.Json;
using ZenlaNia.ApplicationInsights;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Transactions;

namespace ZenlaNia.Citavi.Persistence
{
    public static partial class DatabaseTool
    {
        #region Category Repair

        /// <summary>
        /// Gives each category that has no CategoryCategory row, and so no parent and no position,
        /// a new row at root level. The count query decides whether anything happens. The same left
        /// join then runs twice: once to list ID and name in the log, once to collect the IDs to
        /// fix.
        /// </summary>
        private static async Task RepairCategoryHierarchyLostAsync(DbCommand command, RepairContext ctx, CancellationToken cancellationToken)
        {
            var count = 0;
            Telemetry.TrackTrace("RepairDataInconsistency - CategoryCategory: Check for missing position information in category hierarchy.");
            command.CommandText = "SELECT COUNT(*) FROM Category CY LEFT JOIN CategoryCategory CC ON CY.ID = CC.SubcategoryID WHERE CC.SubcategoryID is null";
            // COUNT(*) always returns one row, so the scalar is a number even when nothing is
            // missing; zero skips the whole repair.
            count = Convert.ToInt32(await command.ExecuteScalarAsync(cancellationToken));
            if (count != 0)
            {
                ctx.FoundIntegrityIssues = true;
                // Each finding is framed by separator lines and holds the localized message plus,
                // through FormatResourceKey, the name of its resource key.
                ctx.Log.AppendLine().AppendLine(ctx.SeparatingLine);
                ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Resources.Strings.RepairIntegrity_CategoryCategory_HierarchyLost, count).AppendLine();
                ctx.Log.AppendFormat(CultureInfo.InvariantCulture, FormatResourceKey, nameof(Resources.Strings.RepairIntegrity_CategoryCategory_HierarchyLost)).AppendLine();
                ctx.Log.AppendLine(ctx.SeparatingLine);

                command.CommandText = "SELECT CY.ID, CY.Name FROM Category CY LEFT JOIN CategoryCategory CC ON CY.ID = CC.SubcategoryID WHERE CC.SubcategoryID is null";
                // The 38-character column fits a 36-character GUID string with room to spare
                // before the name.
                ctx.Log.AppendFormat(CultureInfo.InvariantCulture, "{0,-38} {1}", "Category ID", "Category Name").AppendLine();
                using (var reader = await command.ExecuteReaderAsync(cancellationToken))
                {
                    while (reader.Read())
                    {
                        ctx.Log.AppendFormat(CultureInfo.InvariantCulture, "{0,-38} {1}", reader[0].ToStringSafe(), reader[1].ToStringSafe()).AppendLine();
                    }
                }
                ctx.Log.AppendLine(ctx.SeparatingLine);
                Telemetry.TrackTrace("RepairDataInconsistency - CategoryCategory: Missing position information detected, getting max index number");
                // Root-level rows are those with a NULL parent; their highest Index is where
                // numbering of the moved categories starts.
                command.CommandText = "SELECT MAX([Index]) FROM CategoryCategory WHERE ParentCategoryID IS NULL";
                var result = await command.ExecuteScalarAsync(cancellationToken);
                // MAX over no rows gives NULL, which arrives as DBNull, so an empty root level
                // starts at 0. Numbering then runs upward from this value: with a maximum of 5 and
                // two lost categories, they are inserted with indexes 5 and 6.
                var maxIndex = result == DBNull.Value ? 0 : Convert.ToInt32(result);
                // IDs are buffered in a list so the reader is disposed before the inserts run on
                // the same command.
                var lostHierarchyCategories = new List<Tuple<Guid, string>>();
                Telemetry.TrackTrace("RepairDataInconsistency - CategoryCategory: Missing position information detected, building list of categories affected");
                command.CommandText = "SELECT CY.ID, CY.[Name] FROM Category CY LEFT JOIN CategoryCategory CC ON CY.ID = CC.SubcategoryID WHERE CC.SubcategoryID IS NULL";
                using (var reader = await command.ExecuteReaderAsync(cancellationToken))
                {
                    while (reader.Read())
                    {
                        lostHierarchyCategories.Add(Tuple.Create(reader.GetGuid(0), reader[1].ToStringSafe()));
                    }
                }
                Telemetry.TrackTrace("RepairDataInconsistency - CategoryCategory: Missing position information detected, adding affected categories on root level");
                command.CommandText = "INSERT INTO CategoryCategory (ParentCategoryID, SubcategoryID, [Index]) VALUES (@ParentCategoryID, @SubcategoryID, @Index)";
                // Clearing drops parameters left on the shared command by earlier steps before
                // this statement's three are bound.
                command.Parameters.Clear();
                // @ParentCategoryID is bound once without a value and is never set in the loop, so
                // each inserted row gets the same parent value; only the subcategory and index
                // change per row.
                AddParameterWithValue(command, "@ParentCategoryID");
                var subCategoryIDParameter = AddParameterWithValue(command, "@SubcategoryID");
                var indexParameter = AddParameterWithValue(command, "@Index");
                foreach (var item in lostHierarchyCategories)
                {
                    subCategoryIDParameter.Value = item.Item1;
                    indexParameter.Value = maxIndex;
                    await command.ExecuteNonQueryAsync(cancellationToken);
                    // Incremented after each insert, so the categories take consecutive positions
                    // in the order the reader returned them.
                    maxIndex++;
                }
            }
        }

        /// <summary>
        /// Finds CategoryCategory rows in which a category is listed as its own parent and writes
        /// one log block per row with the category name and ID. It then sets the parent of all such
        /// rows to NULL, which puts them at root level.
        /// </summary>
        private static async Task RepairCategoryCircularDependenceAsync(DbCommand command, RepairContext ctx, CancellationToken cancellationToken)
        {
            var countSelectRowsAffected = 0;
            command.CommandText = "SELECT C.Name, CC.SubcategoryID, CC.ParentCategoryID FROM Category C INNER JOIN CategoryCategory CC ON C.ID = CC.SubcategoryID WHERE CC.ParentCategoryID = CC.SubcategoryID";
            countSelectRowsAffected = 0;
            using (var reader = await command.ExecuteReaderAsync(cancellationToken))
            {
                while (reader.Read())
                {
                    ctx.Log.AppendLine().AppendLine(ctx.SeparatingLine);
                    ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Resources.Strings.RepairIntegrity_CategoryCategory_CircularDependence, reader[0], reader[1]).AppendLine();
                    ctx.Log.AppendFormat(CultureInfo.InvariantCulture, FormatResourceKey, nameof(Resources.Strings.RepairIntegrity_CategoryCategory_CircularDependence)).AppendLine();
                    ctx.Log.AppendLine(ctx.SeparatingLine);
                    ctx.FoundIntegrityIssues = true;
                    countSelectRowsAffected++;
                }
            }
            // The update is skipped when the reader returned no self-parented rows, so a sound
            // table is left untouched.
            if (countSelectRowsAffected > 0)
            {
                command.CommandText = "UPDATE CategoryCategory SET ParentCategoryID = NULL WHERE ParentCategoryID = SubcategoryID";
                await command.ExecuteNonQueryAsync(cancellationToken);
            }
        }

        #endregion

        #region EntityLink Repair

        /// <summary>
        /// Deletes EntityLink rows that cannot be resolved: first those with no source type, then
        /// those with no target type, then, for each entity type, those whose source or target row
        /// no longer exists. The affected-row count of each DELETE decides whether a log block is
        /// written.
        /// </summary>
        private static async Task RepairEntityLinksAsync(DbCommand command, RepairContext ctx, CancellationToken cancellationToken)
        {
            var count = 0;
            command.CommandText = "DELETE FROM EntityLink WHERE EntityLink.SourceType IS NULL";
            // ExecuteNonQueryAsync returns the number of deleted rows, and that is the count
            // reported.
            count = await command.ExecuteNonQueryAsync(cancellationToken);
            if (count != 0)
            {
                ctx.FoundIntegrityIssues = true;
                ctx.Log.AppendLine().AppendLine(ctx.SeparatingLine);
                ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Resources.Strings.RepairIntegrity_EntityLink_SourceTypeNull, count).AppendLine();
                ctx.Log.AppendFormat(CultureInfo.InvariantCulture, FormatResourceKey, nameof(Resources.Strings.RepairIntegrity_EntityLink_SourceTypeNull)).AppendLine();
                ctx.Log.AppendLine(ctx.SeparatingLine);
            }
            command.CommandText = "DELETE FROM EntityLink WHERE EntityLink.TargetType IS NULL;";
            count = await command.ExecuteNonQueryAsync(cancellationToken);
            if (count != 0)
            {
                ctx.FoundIntegrityIssues = true;
                ctx.Log.AppendLine().AppendLine(ctx.SeparatingLine);
                ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Resources.Strings.RepairIntegrity_EntityLink_TargetTypeNull, count).AppendLine();
                ctx.Log.AppendFormat(CultureInfo.InvariantCulture, FormatResourceKey, nameof(Resources.Strings.RepairIntegrity_EntityLink_TargetTypeNull)).AppendLine();
                ctx.Log.AppendLine(ctx.SeparatingLine);
            }
            // Each member name of Metadata.CitaviEntityId serves both as the type string compared
            // with SourceType and TargetType and as a table name. For a member X, the statement
            // checks [X].[ID] against the link's SourceID or TargetID.
            foreach (var citaviEntityId in Enum.GetValues(typeof(Metadata.CitaviEntityId)))
            {
                var commandText = "DELETE FROM [EntityLink] WHERE ";
                commandText += "([EntityLink].[SourceType] = '{0}' AND NOT EXISTS (SELECT [{0}].[ID] FROM [{0}] WHERE [{0}].[ID] = [EntityLink].[SourceID])) OR ";
                commandText += "([EntityLink].[TargetType] = '{0}' AND NOT EXISTS (SELECT [{0}].[ID] FROM [{0}] WHERE [{0}].[ID] = [EntityLink].[TargetID]))";
                // One statement covers both directions, so the logged count for a type is the
                // total of rows deleted for either reason.
                command.CommandText = StringUtility.FormatString(commandText, citaviEntityId.ToString());
                count = await command.ExecuteNonQueryAsync(cancellationToken);
                if (count != 0)
                {
                    ctx.FoundIntegrityIssues = true;
                    ctx.Log.AppendLine().AppendLine(ctx.SeparatingLine);
                    ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Resources.Strings.RepairIntegrity_EntityLink_SourceReferenceOrphaned, count).AppendLine();
                    ctx.Log.AppendFormat(CultureInfo.InvariantCulture, FormatResourceKey, nameof(Resources.Strings.RepairIntegrity_EntityLink_SourceReferenceOrphaned)).AppendLine();
                    ctx.Log.AppendLine(ctx.SeparatingLine);
                }
            }
        }

        #endregion

        #region Group Repair

        /// <summary>
        /// Merges groups whose keys are equal when letter case is ignored; nothing more runs when
        /// there are no duplicates. ctx is used only for loading, so this step writes no log entry
        /// and does not set FoundIntegrityIssues.
        /// </summary>
        private static async Task RepairGroupsAsync(DbCommand command, RepairContext ctx, CancellationToken cancellationToken)
        {
            var duplicates = await FindDuplicateGroupsAsync(command, ctx, cancellationToken);
            if (duplicates.Any())
                await ProcessDuplicateGroupsAsync(duplicates, command, cancellationToken);
        }

        /// <summary>
        /// Loads every group row through the project loader and returns each group whose key,
        /// compared with OrdinalIgnoreCase, occurs more than once. The first group seen for a key
        /// stays in the dictionary. On a later match it is added once, guarded by the Contains
        /// check, followed by the new one. For keys "Law", "law", "LAW" read in that order, the
        /// result holds all three in read order.
        /// </summary>
        private static async Task<List<Group>> FindDuplicateGroupsAsync(DbCommand command, RepairContext ctx, CancellationToken cancellationToken)
        {
            var duplicateGroups = new List<Group>();
            var checkforDuplicateGroupDictionary = new Dictionary<string, Group>(StringComparer.OrdinalIgnoreCase);
            command.CommandText = DbCommandHelper.GetSelectStatement(null, CloudProjectSubset.GroupFull);
            using (var reader = await command.ExecuteReaderAsync(cancellationToken))
            {
                while (reader.Read())
                {
                    // The loader reads its columns from the reader it is given, so it is pointed
                    // at this reader before each entity is built.
                    ctx.ProjectLoader.DataReader = reader;
                    var group = ctx.ProjectLoader.LoadEntity<Group>((p, id) => new Group(p, id, false), CloudProjectSubset.GroupFull);
                    if (checkforDuplicateGroupDictionary.TryGetValue(group.Key, out var existing))
                    {
                        if (!duplicateGroups.Contains(existing)) duplicateGroups.Add(existing);
                        duplicateGroups.Add(group);
                    }
                    else
                    {
                        checkforDuplicateGroupDictionary.Add(group.Key, group);
                    }
                }
            }
            return duplicateGroups;
        }

        private static async Task ProcessDuplicateGroupsAsync(List<Group> duplicates, DbCommand command, CancellationToken cancellationToken)
        {
            // Splits the flat duplicate list into one set per case-insensitive key; the same
            // grouping is passed to every later call.
            var groups = duplicates.GroupBy(item => item.Key, StringComparer.OrdinalIgnoreCase);
            // Notes are merged across each set before any links are moved or rows deleted, using
            // the getter and setter supplied here.
            await MergeDuplicateNotesAsync(groups, command, item => item.Notes, (item, val) => item.Notes = val);
            // In SQLite, UPDATE OR IGNORE skips a row whose update would break a uniqueness
            // constraint instead of aborting the statement.
            command.CommandText = "UPDATE OR IGNORE ReferenceGroup SET GroupID = @Winner WHERE GroupID = @Loser";
            command.Parameters.Clear();
            // Both parameters are created once and shared by the two relink statements;
            // ReplaceLosersAsync receives them together with the command.
            var winnerParameter = AddParameterWithValue(command, "@Winner");
            var loserParameter = AddParameterWithValue(command, "@Loser");
            await ReplaceLosersAsync(groups, winnerParameter, loserParameter, command, cancellationToken);
            // Knowledge-item links are moved with the same parameters after the reference links,
            // and both moves come before the delete below.
            command.CommandText = "UPDATE OR IGNORE KnowledgeItemGroup SET GroupID = @Winner WHERE GroupID = @Loser";
            await ReplaceLosersAsync(groups, winnerParameter, loserParameter, command, cancellationToken);
            command.CommandText = "DELETE FROM [Group] WHERE ID = @Loser";
            // The delete binds only @Loser, so @Winner is removed from the command first.
            command.Parameters.Remove(winnerParameter);
            await DeleteLosersAsync(groups, loserParameter, command, cancellationToken);
        }

        #endregion
        #region Keyword Repair

        /// <summary>
        /// Same procedure as for groups, applied to keywords and their ReferenceKeyword and
        /// KnowledgeItemKeyword links; it too writes no log entry and sets no flag.
        /// </summary>
        private static async Task RepairKeywordsAsync(DbCommand command, RepairContext ctx, CancellationToken cancellationToken)
        {
            var duplicates = await FindDuplicateKeywordsAsync(command, ctx, cancellationToken);
            if (duplicates.Any())
                await ProcessDuplicateKeywordsAsync(duplicates, command, cancellationToken);
        }

        private static async Task<List<Keyword>> FindDuplicateKeywordsAsync(DbCommand command, RepairContext ctx, CancellationToken cancellationToken)
        {
            var duplicateKeywords = new List<Keyword>();
            var checkforDuplicateKeywordDictionary = new Dictionary<string, Keyword>(StringComparer.OrdinalIgnoreCase);
            command.CommandText = DbCommandHelper.GetSelectStatement(null, CloudProjectSubset.KeywordFull);
            using (var reader = await command.ExecuteReaderAsync(cancellationToken))
            {
                // The loader is bound to the reader once, before the loop. The reader object stays
                // the same while Read advances it, so each LoadEntity call sees the current row.
                ctx.ProjectLoader.DataReader = reader;
                while (reader.Read())
                {
                    var keyword = ctx.ProjectLoader.LoadEntity<Keyword>((p, id) => new Keyword(p, id, false), CloudProjectSubset.KeywordFull);
                    if (checkforDuplicateKeywordDictionary.TryGetValue(keyword.Key, out var existing))
                    {
                        if (!duplicateKeywords.Contains(existing)) duplicateKeywords.Add(existing);
                        duplicateKeywords.Add(keyword);
                    }
                    else
                    {
                        checkforDuplicateKeywordDictionary.Add(keyword.Key, keyword);
                    }
                }
            }
            return duplicateKeywords;
        }

        private static async Task ProcessDuplicateKeywordsAsync(List<Keyword> duplicates, DbCommand command, CancellationToken cancellationToken)
        {
            // Grouped with the same comparer used to find the duplicates, so a set never splits
            // keys the finder treated as equal.
            var groups = duplicates.GroupBy(item => item.Key, StringComparer.OrdinalIgnoreCase);
            await MergeDuplicateNotesAsync(groups, command, item => item.Notes, (item, val) => item.Notes = val);
            command.CommandText = "UPDATE OR IGNORE ReferenceKeyword SET KeywordID = @Winner WHERE KeywordID = @Loser";
            command.Parameters.Clear();
            var winnerParameter = AddParameterWithValue(command, "@Winner");
            var loserParameter = AddParameterWithValue(command, "@Loser");
            await ReplaceLosersAsync(groups, winnerParameter, loserParameter, command, cancellationToken);
            command.CommandText = "UPDATE OR IGNORE KnowledgeItemKeyword SET KeywordID = @Winner WHERE KeywordID = @Loser";
            await ReplaceLosersAsync(groups, winnerParameter, loserParameter, command, cancellationToken);
            // Keyword rows are removed last, after both link tables have been redirected.
            command.CommandText = "DELETE FROM Keyword WHERE ID = @Loser";
            command.Parameters.Remove(winnerParameter);
            await DeleteLosersAsync(groups, loserParameter, command, cancellationToken);
        }

        #endregion

        #region ImportGroupReference Repair

        /// <summary>
        /// Removes ImportGroupReference rows that have a NULL import group or reference ID, then
        /// rows that point to a missing ImportGroup or Reference. This step takes no RepairContext,
        /// so its deletions are neither logged nor flagged.
        /// </summary>
        private static async Task RepairImportGroupReferencesAsync(DbCommand command, CancellationToken cancellationToken)
        {
            command.CommandText = "DELETE FROM ImportGroupReference WHERE ImportGroupReference.ImportGroupID IS NULL";
            await command.ExecuteNonQueryAsync(cancellationToken);
            command.CommandText = "DELETE FROM ImportGroupReference WHERE ImportGroupReference.ReferenceID IS NULL";
            await command.ExecuteNonQueryAsync(cancellationToken);
            command.CommandText = "DELETE FROM ImportGroupReference WHERE NOT EXISTS (SELECT [ImportGroup].ID FROM [ImportGroup] WHERE [ImportGroup].ID = ImportGroupReference.ImportGroupID)";
            await command.ExecuteNonQueryAsync(cancellationToken);
            command.CommandText = "DELETE FROM ImportGroupReference WHERE NOT EXISTS (SELECT Reference.ID FROM Reference WHERE Reference.ID = ImportGroupReference.ReferenceID)";
            await command.ExecuteNonQueryAsync(cancellationToken);
        }
        #endregion

        #region KnowledgeItem Repair

        /// <summary>
        /// Points each knowledge item whose non-null ReferenceID names a missing Reference at one
        /// helper reference, logging each affected item first. Every statement here excludes items
        /// with a NULL ReferenceID.
        /// </summary>
        private static async Task RepairKnowledgeItemReferencesAsync(DbCommand command, RepairContext ctx, CancellationToken cancellationToken)
        {
            var count = 0;
            command.CommandText = "SELECT Count(*) FROM KnowledgeItem WHERE NOT KnowledgeItem.ReferenceID IS NULL AND NOT EXISTS (SELECT Reference.ID FROM Reference WHERE Reference.ID = KnowledgeItem.ReferenceID)";
            count = Convert.ToInt32(await command.ExecuteScalarAsync(cancellationToken));
            if (count != 0)
            {
                ctx.FoundIntegrityIssues = true;
                // The helper reference is created the first time it is needed and its ID is kept
                // in ctx, so later calls with the same context reuse it instead of inserting
                // another.
                if (ctx.HelperReferenceID == Guid.Empty)
                {
                    ctx.HelperReferenceID = await InsertHelperReferenceAsync(command);
                }
                ctx.Log.AppendLine().AppendLine(ctx.SeparatingLine);
                ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Resources.Strings.RepairIntegrity_KnowledgeItemReference_OrphanedReference, count).AppendLine();
                ctx.Log.AppendFormat(CultureInfo.InvariantCulture, FormatResourceKey, nameof(Resources.Strings.RepairIntegrity_KnowledgeItemReference_OrphanedReference)).AppendLine();
                ctx.Log.AppendLine(ctx.SeparatingLine);
                // Ordered by ReferenceID so items that pointed to the same missing reference
                // appear together in the log.
                command.CommandText = "SELECT KI.ReferenceID, KI.CoreStatement,KI.ModifiedOn, KI.ModifiedBy FROM KnowledgeItem KI WHERE NOT KI.ReferenceID IS NULL AND NOT EXISTS (SELECT Reference.ID FROM Reference WHERE Reference.ID = KI.ReferenceID) ORDER BY KI.ReferenceID";
                ctx.Log.AppendFormat(CultureInfo.InvariantCulture, "{0,-38} {1,-48} {2,-20} {3,-20}", MissingReferenceId, "KnowledgeItem CoreStatement", "ModifiedOn", "ModifiedBy").AppendLine();
                using (var reader = await command.ExecuteReaderAsync(cancellationToken))
                {
                    while (reader.Read())
                    {
                        // CoreStatement is cut to 48 characters to fit its column; the other
                        // values are printed in full and can run past their 20-character widths.
                        ctx.Log.AppendFormat(CultureInfo.InvariantCulture, "{0,-38} {1,-48} {2,-20} {3,-20}", reader[0].ToStringSafe(), reader[1].ToStringSafe().Truncate(48, true), reader[2].ToStringSafe(), reader[3].ToStringSafe()).AppendLine();
                    }
                    ctx.Log.AppendLine(ctx.SeparatingLine);
                }
                // Uses the same orphan condition as the count and the listing, so the rows counted
                // and logged are the ones moved to the helper reference.
                command.CommandText = "UPDATE KnowledgeItem SET ReferenceID = @ReferenceID WHERE NOT KnowledgeItem.ReferenceID IS NULL AND NOT EXISTS (SELECT Reference.ID FROM Reference WHERE Reference.ID = KnowledgeItem.ReferenceID)";
                command.Parameters.Clear();
                AddParameterWithValue(command, ParamReferenceId, ctx.HelperReferenceID);
                await command.ExecuteNonQueryAsync(cancellationToken);
                // Parameters are cleared again so the bound reference ID does not carry into the
                // next step on the shared command.
                command.Parameters.Clear();
            }
        }

        /// <summary>
        /// Deletes KnowledgeItemCategory rows with a NULL category or knowledge item, then rows
        /// whose category or knowledge item no longer exists. Each delete that removed rows is
        /// logged with its count. These blocks hold only the message and a closing separator,
        /// without the opening separator or the resource key used elsewhere.
        /// </summary>
        private static async Task RepairKnowledgeItemCategoriesAsync(DbCommand command, RepairContext ctx, CancellationToken cancellationToken)
        {
            var count = 0;
            command.CommandText = "DELETE FROM KnowledgeItemCategory WHERE KnowledgeItemCategory.CategoryID IS NULL";
            count = await command.ExecuteNonQueryAsync(cancellationToken);
            if (count != 0)
            {
                ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Resources.Strings.RepairIntegrity_KnowledgeItemCategory_CategoryNull, count); ctx.Log.AppendLine(); ctx.Log.AppendLine(ctx.SeparatingLine);
                ctx.FoundIntegrityIssues = true;
            }
            command.CommandText = "DELETE FROM KnowledgeItemCategory WHERE KnowledgeItemCategory.KnowledgeItemID IS NULL";
            count = await command.ExecuteNonQueryAsync(cancellationToken);
            if (count != 0)
            {
                ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Resources.Strings.RepairIntegrity_KnowledgeItemCategory_KnowledgeItemNull, count);
                ctx.Log.AppendLine();
                ctx.Log.AppendLine(ctx.SeparatingLine);
                ctx.FoundIntegrityIssues = true;
            }
            // Runs after the NULL deletes, so this count covers only rows whose non-null category
            // ID matches no Category.
            command.CommandText = "DELETE FROM KnowledgeItemCategory WHERE NOT EXISTS (SELECT Category.ID FROM Category WHERE Category.ID = KnowledgeItemCategory.CategoryID)";
            count = await command.ExecuteNonQueryAsync(cancellationToken);
            if (count != 0)
            {
                ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Resources.Strings.RepairIntegrity_KnowledgeItemCategory_CategoryOrphaned, count); ctx.Log.AppendLine(); ctx.Log.AppendLine(ctx.SeparatingLine);
                ctx.FoundIntegrityIssues = true;
            }
            command.CommandText = "DELETE FROM KnowledgeItemCategory WHERE NOT EXISTS (SELECT KnowledgeItem.ID FROM KnowledgeItem WHERE KnowledgeItem.ID = KnowledgeItemCategory.KnowledgeItemID)";
            count = await command.ExecuteNonQueryAsync(cancellationToken);
            if (count != 0)
            {
                ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Resources.Strings.RepairIntegrity_KnowledgeItemCategory_KnowledgeItemOrphaned, count); ctx.Log.AppendLine(); ctx.Log.AppendLine(ctx.SeparatingLine);
                ctx.FoundIntegrityIssues = true;
            }
        }

        /// <summary>
        /// Same four deletes and the same log pattern as for categories, applied to
        /// KnowledgeItemGroup and the [Group] table.
        /// </summary>
        private static async Task RepairKnowledgeItemGroupsAsync(DbCommand command, RepairContext ctx, CancellationToken cancellationToken)
        {
            var count = 0;
            command.CommandText = "DELETE FROM KnowledgeItemGroup WHERE KnowledgeItemGroup.GroupID IS NULL";
            count = await command.ExecuteNonQueryAsync(cancellationToken);
            if (count != 0)
            {
                ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Resources.Strings.RepairIntegrity_KnowledgeItemGroup_GroupNull, count); ctx.Log.AppendLine(); ctx.Log.AppendLine(ctx.SeparatingLine);
                ctx.FoundIntegrityIssues = true;
            }
            command.CommandText = "DELETE FROM KnowledgeItemGroup WHERE KnowledgeItemGroup.KnowledgeItemID IS NULL";
            count = await command.ExecuteNonQueryAsync(cancellationToken);
            if (count != 0)
            {
                ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Resources.Strings.RepairIntegrity_KnowledgeItemGroup_KnowledgeItemNull, count);
                ctx.Log.AppendLine();
                ctx.Log.AppendLine(ctx.SeparatingLine);
                ctx.FoundIntegrityIssues = true;
            }
            // [Group] is bracketed because GROUP is an SQL keyword.
            command.CommandText = "DELETE FROM KnowledgeItemGroup WHERE NOT EXISTS (SELECT [Group].ID FROM [Group] WHERE [Group].ID = KnowledgeItemGroup.GroupID)";
            count = await command.ExecuteNonQueryAsync(cancellationToken);
            if (count != 0)
            {
                ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Resources.Strings.RepairIntegrity_KnowledgeItemGroup_GroupOrphaned, count); ctx.Log.AppendLine(); ctx.Log.AppendLine(ctx.SeparatingLine);
                ctx.FoundIntegrityIssues = true;
            }
            command.CommandText = "DELETE FROM KnowledgeItemGroup WHERE NOT EXISTS (SELECT KnowledgeItem.ID FROM KnowledgeItem WHERE KnowledgeItem.ID = KnowledgeItemGroup.KnowledgeItemID)";
            count = await command.ExecuteNonQueryAsync(cancellationToken);
            if (count != 0)
            {
                ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Resources.Strings.RepairIntegrity_KnowledgeItemGroup_KnowledgeItemOrphaned, count); ctx.Log.AppendLine(); ctx.Log.AppendLine(ctx.SeparatingLine);
                ctx.FoundIntegrityIssues = true;
            }
        }

        #endregion
    }
}
