using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;
using ZenlaNia.Resources;

// ReSharper disable RedundantStringFormatCall
namespace ZenlaNia.Citavi.Persistence;

public static partial class DatabaseTool
{
    #region Repair Methods

    /// <summary>
    /// Repairs data integrity issues in the ReferenceReference table by removing invalid parent-child relationships
    /// and fixing illegal referential integrity issues.
    /// </summary>
    /// <param name="command">The database command to execute queries with</param>
    /// <param name="ctx">The repair context containing logging and state information</param>
    private static async Task RepairReferenceReferencesAsync(DbCommand command, RepairContext ctx, CancellationToken cancellationToken )
    {
        // Remove reference references with a null child
        command.CommandText = "DELETE FROM ReferenceReference WHERE ReferenceReference.ChildReferenceID IS NULL";
        // ExecuteNonQuery returns the number of deleted rows, so zero means no issue and nothing
        // is logged.
        var amount = await command.ExecuteNonQueryAsync( cancellationToken );

        if (amount != 0)
        {
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_ReferenceReference_ChildReferenceNull, amount);
            ctx.Log.AppendLine();
            ctx.Log.AppendLine(ctx.SeparatingLine);
            ctx.FoundIntegrityIssues = true;
        }

        // Remove reference references with a null parent
        command.CommandText = "DELETE FROM ReferenceReference WHERE ReferenceReference.ParentReferenceID IS NULL";
        amount = await command.ExecuteNonQueryAsync( cancellationToken );

        if (amount != 0)
        {
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_ReferenceReference_ParentReferenceNull, amount);
            ctx.Log.AppendLine();
            ctx.Log.AppendLine(ctx.SeparatingLine);
            ctx.FoundIntegrityIssues = true;
        }

        // Find reference references with unexisting child references
        command.CommandText = "DELETE FROM ReferenceReference WHERE NOT EXISTS (SELECT Reference.ID FROM Reference WHERE Reference.ID = ReferenceReference.ChildReferenceID)";
        amount = await command.ExecuteNonQueryAsync(cancellationToken );

        if (amount != 0)
        {
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_ReferenceReference_ChildReferenceOrphaned, amount);
            ctx.Log.AppendLine();
            ctx.Log.AppendLine(ctx.SeparatingLine);
            ctx.FoundIntegrityIssues = true;
        }

        // Find reference references with non-existing parent references
        command.CommandText = "DELETE FROM ReferenceReference WHERE NOT EXISTS (SELECT Reference.ID FROM Reference WHERE Reference.ID = ReferenceReference.ParentReferenceID)";
        amount = await command.ExecuteNonQueryAsync(cancellationToken );

        if (amount != 0)
        {
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_ReferenceReference_ParentReferenceOrphaned, amount);
            ctx.Log.AppendLine();
            ctx.Log.AppendLine(ctx.SeparatingLine);
            ctx.FoundIntegrityIssues = true;
        }

        // Find illegal parent child relations using ReferenceType from Child Reference
        command.CommandText = "SELECT ParentReferenceId, Reference.ReferenceType AS ParentReferenceType, Reference.ShortTitle AS ParentReferenceShortTitle, ChildReferenceId, Reference2.ReferenceType AS ChildReferenceType, Reference2.ShortTitle AS ChildReferenceShortTitle FROM ReferenceReference INNER JOIN Reference ON ReferenceReference.ParentReferenceID = Reference.ID INNER JOIN Reference Reference2 ON ReferenceReference.ChildReferenceID = Reference2.ID";
        // Rows are only collected here and changed after the reader is disposed, because the
        // command cannot run an UPDATE or DELETE while its own reader is still open.
        var listParentChild = new List<Tuple<Guid, ReferenceType, Guid, ReferenceType>>();

        using (var reader = await command.ExecuteReaderAsync( cancellationToken))
        {
            while (reader.Read() )
            {
                var parentReferenceType = ReferenceType.GetReferenceType(reader[1].ToStringSafe());
                var childReferenceType = ReferenceType.GetReferenceType(reader[4].ToStringSafe());

                // The check runs from the parent's side: a pair is illegal when the parent type's
                // AllowedChildren does not contain the child type. The parent keeps its type and
                // only the child is reset.
                if (!parentReferenceType.AllowedChildren.Contains(childReferenceType))
                {
                    ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_ReferenceReference_IllegalParentChildRelation, reader[2], reader[5], parentReferenceType, childReferenceType);
                    ctx.Log.AppendLine();
                    ctx.Log.AppendLine(ctx.SeparatingLine);
                    ctx.FoundIntegrityIssues = true;
                    listParentChild.Add(Tuple.Create(reader.GetGuid(0), parentReferenceType, reader.GetGuid(3), childReferenceType));
                }
            }
        }

        foreach (var item in listParentChild)
        {
            var parentReferenceId = item.Item1;
            var childReferenceId = item.Item3;

            // Set ReferenceType of child reference to UNKNOWN
            command.Parameters.Clear();
            // The child is set to Unknown before its link is deleted. If one child appears under
            // several parents, it is reset once for each illegal row, and that is harmless.
            command.CommandText = "UPDATE Reference SET ReferenceType = @ReferenceType WHERE ID = @ChildReferenceID";
            AddParameterWithValue(command, "@ChildReferenceID", childReferenceId);
            AddParameterWithValue(command, "@ReferenceType", ReferenceTypeId.Unknown.ToString());
            // These two statements run synchronously and ignore the cancellation token, so once
            // the loop starts it finishes every collected pair.
            command.ExecuteNonQuery();

            // Remove the illegal reference reference
            command.Parameters.Clear();
            // Only the exact parent/child pair is deleted. Other links of the same child to legal
            // parents stay in place.
            command.CommandText = "DELETE FROM ReferenceReference WHERE ParentReferenceID = @ParentReferenceID AND ChildReferenceID = @ChildReferenceID";
            AddParameterWithValue(command, "@ParentReferenceID", parentReferenceId);
            AddParameterWithValue(command, "@ChildReferenceID", childReferenceId);
            command.ExecuteNonQuery();
            command.Parameters.Clear();
        }
    }

    /// <summary>
    /// Repairs data integrity issues in the ReferenceTranslator table by removing relationships
    /// to non-existent persons and references.
    /// </summary>
    /// <param name="command">The database command to execute queries with</param>
    /// <param name="ctx">The repair context containing logging and state information</param>
    private static async Task RepairReferenceTranslatorsAsync (DbCommand command, RepairContext ctx, CancellationToken cancellationToken)
    {
        int countOrphanedPersons;
        int amount = 0;

        // Find Reference translators with non-existing translator person references
        command.CommandText = "DELETE FROM ReferenceTranslator WHERE ReferenceTranslator.PersonID IS NULL";
        amount = await command.ExecuteNonQueryAsync(cancellationToken);

        if (amount != 0)
        {
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_ReferenceTranslator_PersonNull, amount);
            ctx.Log.AppendLine();
            ctx.Log.AppendLine(ctx.SeparatingLine);
            ctx.FoundIntegrityIssues = true;
        }

        // Find Reference translators with non-existing reference references
        command.CommandText = "DELETE FROM ReferenceTranslator WHERE ReferenceTranslator.ReferenceID IS NULL";
        amount = await command.ExecuteNonQueryAsync(cancellationToken);

        if (amount != 0)
        {
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_ReferenceTranslator_ReferenceNull, amount);
            ctx.Log.AppendLine();
            ctx.Log.AppendLine(ctx.SeparatingLine);
            ctx.FoundIntegrityIssues = true;
        }

        // Find Reference translators with non-existing translator person references
        command.CommandText = "SELECT COUNT (*) FROM ReferenceTranslator WHERE NOT EXISTS (SELECT Person.ID FROM Person WHERE Person.ID = ReferenceTranslator.PersonID)";
        // The orphans are counted before anything is deleted so the log can list every affected
        // row. The DELETE below uses the same NOT EXISTS condition as this count, so the two stay
        // in step.
        countOrphanedPersons = Convert.ToInt32(await command.ExecuteScalarAsync(cancellationToken));

        if (countOrphanedPersons != 0)
        {
            ctx.FoundIntegrityIssues = true;
            ctx.Log.AppendLine().AppendLine(ctx.SeparatingLine);
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, (Strings.RepairIntegrity_ReferenceTranslator_PersonNonExistent), countOrphanedPersons).AppendLine();
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, FormatResourceKey, "RepairIntegrity_ReferenceTranslator_PersonNonExistent").AppendLine();
            ctx.Log.AppendLine(ctx.SeparatingLine);

            // A LEFT JOIN keeps rows whose reference is also missing; such rows print an empty
            // short title instead of being dropped from the log.
            command.CommandText = "SELECT RT.PersonID, RT.ReferenceID, RF.ShortTitle  FROM ReferenceTranslator RT LEFT JOIN Reference RF ON RT.ReferenceID = RF.ID WHERE NOT EXISTS (SELECT Person.ID FROM Person WHERE Person.ID = RT.PersonID) ORDER BY RT.PersonID";
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, "{0,-38} {1,-38} {2}", MissingPersonId, ColumnReferenceId, ColumnShortTitle).AppendLine();

            // Print missing person ids and reference id and reference short title
            using (var reader = await command.ExecuteReaderAsync(cancellationToken))
            {
                while (reader.Read())
                {
                    ctx.Log.AppendFormat(CultureInfo.InvariantCulture, "{0,-38} {1,-38} {2}", reader[0].ToStringSafe(), reader[1].ToStringSafe(), reader[2].ToStringSafe()).AppendLine();
                }

                ctx.Log.AppendLine(ctx.SeparatingLine);
            }

            // This DELETE runs after the reader is disposed, for the same reason as in the
            // reference-reference repair.
            command.CommandText = "DELETE FROM ReferenceTranslator WHERE NOT EXISTS (SELECT Person.ID FROM Person WHERE Person.ID = ReferenceTranslator.PersonID)";
            amount = await command.ExecuteNonQueryAsync(cancellationToken);
        }

        // Find Reference translators with non-existing reference references
        command.CommandText = "SELECT COUNT (*) FROM ReferenceTranslator WHERE NOT EXISTS (SELECT Reference.ID FROM Reference WHERE Reference.ID = ReferenceTranslator.ReferenceID)";
        // This runs after the person orphans are removed, so a row missing both its person and its
        // reference is reported only once, under the person message.
        countOrphanedPersons = Convert.ToInt32(await command.ExecuteScalarAsync(cancellationToken));

        if (countOrphanedPersons != 0)
        {
            ctx.FoundIntegrityIssues = true;
            ctx.Log.AppendLine().AppendLine(ctx.SeparatingLine);
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, (Strings.RepairIntegrity_ReferenceTranslator_ReferenceNonExistent), countOrphanedPersons).AppendLine();
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, FormatResourceKey, "RepairIntegrity_ReferenceTranslator_ReferenceNonExistent").AppendLine();
            ctx.Log.AppendLine(ctx.SeparatingLine);

            // A LEFT JOIN to Person keeps the row when the person is absent too; the name columns
            // are then printed empty.
            command.CommandText = "SELECT RT.ReferenceID, PE.LastName, PE.FirstName, PE.MiddleName FROM ReferenceTranslator RT LEFT JOIN Person PE ON RT.PersonID = PE.ID WHERE NOT EXISTS (SELECT Reference.ID FROM Reference WHERE Reference.ID = RT.ReferenceID) ORDER BY RT.ReferenceID, PE.LastName, PE.FirstName, PE.MiddleName";
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, "{0,-38} {1,-38} {2,-15} {3,-15}", MissingReferenceId, "Translator LastName", "FirstName", "MiddleName").AppendLine();

            // Print non existent reference ids and translator name
            using (var reader = await command.ExecuteReaderAsync(cancellationToken))
            {
                while (reader.Read())
                {
                    ctx.Log.AppendFormat(CultureInfo.InvariantCulture, "{0,-38} {1,-38} {2,-15} {3,-15}", reader[0].ToStringSafe(), reader[1].ToStringSafe(), reader[2].ToStringSafe(), reader[3].ToStringSafe()).AppendLine();
                }

                ctx.Log.AppendLine(ctx.SeparatingLine);
            }

            command.CommandText = "DELETE FROM ReferenceTranslator WHERE NOT EXISTS (SELECT Reference.ID FROM Reference WHERE Reference.ID = ReferenceTranslator.ReferenceID)";
            amount = await command.ExecuteNonQueryAsync(cancellationToken);
        }
    }

    /// <summary>
    /// Repairs data integrity issues in the SeriesTitles table by removing duplicates
    /// with case-insensitive comparison.
    /// </summary>
    /// <param name="command">The database command to execute queries with</param>
    /// <param name="ctx">The repair context containing logging and state information</param>
    private static async Task RepairSeriesTitlesAsync( DbCommand command, RepairContext ctx, CancellationToken cancellationToken )
    {
        // Create a list of winning series titles.
        List<SeriesTitle> winningSeriesTitles = new List<SeriesTitle>();

        // Find duplicate series titles
        var duplicates = await FindDuplicateSeriesTitlesAsync(command, ctx, cancellationToken );

        // Process duplicates if any found
        if (duplicates.Any())
        {
            // When there are no duplicates, the template UPDATE below is never set up and no
            // parameters are touched.
            await ProcessDuplicateSeriesTitlesAsync(duplicates, winningSeriesTitles, command, cancellationToken);
        }
    }

    /// <summary>
    /// Finds duplicate series titles in the database using case-insensitive comparison.
    /// </summary>
    /// <param name="command">The database command to execute queries with</param>
    /// <param name="ctx">The repair context containing logging and state information</param>
    /// <returns>A list of series titles that have duplicates</returns>
    private static async Task<List<SeriesTitle>> FindDuplicateSeriesTitlesAsync(DbCommand command, RepairContext ctx, CancellationToken cancellationToken)
    {
        var duplicateSeriesTitles = new List<SeriesTitle>();

        // Create a dictionary to track series titles for case-insensitive comparison
        var checkforDuplicateSeriesTitleDictionary = new Dictionary<string, SeriesTitle>(StringComparer.OrdinalIgnoreCase);

        // Query all series titles
        command.CommandText = DbCommandHelper.GetSelectStatement(null, CloudProjectSubset.SeriesTitleFull);

        using (var reader = await command.ExecuteReaderAsync(cancellationToken))
        {
            // The loader reads each entity from this reader's current row, so LoadEntity must only
            // be called while the reader is open and positioned inside the loop.
            ctx.ProjectLoader.DataReader = reader;

            while (reader.Read())
            {
                var seriesTitle = ctx.ProjectLoader.LoadEntity(( p, id ) => new SeriesTitle(p, id, false), CloudProjectSubset.SeriesTitleFull);
                // The first occurrence stays in the dictionary and is added to the result only
                // when a second one appears. With three titles of the same key the list holds all
                // three, each only once.
                if (checkforDuplicateSeriesTitleDictionary.TryGetValue(seriesTitle.Key, out var existingSeriesTitle))
                {
                    if (!duplicateSeriesTitles.Contains(existingSeriesTitle))
                    {
                        duplicateSeriesTitles.Add(existingSeriesTitle);
                    }
                    duplicateSeriesTitles.Add(seriesTitle);
                }
                else
                {
                    checkforDuplicateSeriesTitleDictionary.Add(seriesTitle.Key, seriesTitle);
                }
            }
        }

        return duplicateSeriesTitles;
    }

    /// <summary>
    /// Processes groups of duplicate series titles by determining a winner and merging data.
    /// </summary>
    /// <param name="duplicates">The list of duplicate series titles</param>
    /// <param name="winningSeriesTitles">List to track winning series titles</param>
    /// <param name="command">The database command to execute queries with</param>
    private static async Task ProcessDuplicateSeriesTitlesAsync(
        List<SeriesTitle> duplicates,
        List<SeriesTitle> winningSeriesTitles,
        DbCommand command,
        CancellationToken cancellationToken)
    {
        // GroupBy keeps the order in which titles were found, and each group of duplicates has at
        // least two items.
        var groups = duplicates.GroupBy(item => item.Key, StringComparer.OrdinalIgnoreCase);

        // Set the UpdateTemplate Query
        command.CommandText = "UPDATE Reference SET SeriesTitleID = @Winner WHERE SeriesTitleID = @Loser";
        command.Parameters.Clear();
        // The two parameters are created once and only their values change per row. This avoids
        // rebuilding the parameter collection for every loser.
        var winnerParameter = AddParameterWithValue(command, "@Winner");
        var loserParameter = AddParameterWithValue(command, "@Loser");

        foreach (var group in groups)
        {
            var list = group.ToList();

            // This guard only matters if the grouping comparer ever differs from the one used in
            // FindDuplicateSeriesTitlesAsync; with matching comparers a group always has two or
            // more items.
            if (list.Count < 2)
            {
                continue;
            }

            // Determine a winner
            DetermineWinnerByTwoFields(list, item =>
            !string.IsNullOrEmpty(item.StandardAbbreviation) &&
            !string.IsNullOrEmpty(item.Name));

            // Add winner to winners list
            winningSeriesTitles.Add(list[0]);

            // Merge notes
            await MergeNotesForGroupAsync(list, command, item => item.Notes, (item, notes) => item.Notes = notes);

            // Set the Winner value
            winnerParameter.Value = list[0].Id;

            // Execute the update command to redirect references to the winner
            for (int i = 1; i < list.Count; i++)
            {
                loserParameter.Value = list[i].Id;
                await command.ExecuteNonQueryAsync(cancellationToken);
            }
        }

        // Delete losers
        command.CommandText = "DELETE FROM SeriesTitle WHERE ID = @Loser";
        // The DELETE needs only @Loser. The unused @Winner is removed so the statement's
        // parameters match.
        command.Parameters.Remove(winnerParameter);
        // DeleteLosersAsync gets the lazy groups and evaluates them again. This is only correct
        // while the duplicates list is unchanged since grouping.
        await DeleteLosersAsync(groups, loserParameter, command, cancellationToken);
    }

    /// <summary>
    /// Repairs data integrity issues in the SeriesTitleEditor table by removing orphaned relationships
    /// between persons and series titles.
    /// </summary>
    /// <param name="command">The database command to execute queries with</param>
    /// <param name="ctx">The repair context containing logging and state information</param>
    private static async Task RepairSeriesTitleEditorsAsync( DbCommand command, RepairContext ctx , CancellationToken cancellationToken)
    {
        int countOrphanedPersons;
        int amount = 0;

        // Find SeriesTitleEditors with non-existing person (PersonID = NULL)
        command.CommandText = "DELETE FROM SeriesTitleEditor WHERE SeriesTitleEditor.PersonID IS NULL";
        amount = await command.ExecuteNonQueryAsync(cancellationToken);

        if (amount != 0)
        {
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_SeriesTitleEditor_PersonNull, amount);
            ctx.Log.AppendLine();
            ctx.Log.AppendLine(ctx.SeparatingLine);
            ctx.FoundIntegrityIssues = true;
        }

        // Find SeriesTitleEditors with non-existing series title (SeriesTitleID = NULL)
        command.CommandText = "DELETE FROM SeriesTitleEditor WHERE SeriesTitleEditor.SeriesTitleID IS NULL";
        amount = await command.ExecuteNonQueryAsync(cancellationToken);

        if (amount != 0)
        {
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_SeriesTitleEditor_SeriesTitleNull, amount);
            ctx.Log.AppendLine();
            ctx.Log.AppendLine(ctx.SeparatingLine);
            ctx.FoundIntegrityIssues = true;
        }

        // Find SeriesTitleEditors with non-existing persons references
        command.CommandText = "SELECT COUNT (*) FROM SeriesTitleEditor WHERE NOT EXISTS (SELECT Person.ID FROM Person WHERE Person.ID = SeriesTitleEditor.PersonID)";
        // Rows with NULL PersonID were deleted above, so this count holds only IDs that point to
        // no existing person.
        countOrphanedPersons = Convert.ToInt32(await command.ExecuteScalarAsync(cancellationToken));

        if (countOrphanedPersons != 0)
        {
            ctx.FoundIntegrityIssues = true;
            ctx.Log.AppendLine().AppendLine(ctx.SeparatingLine);
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, (Strings.RepairIntegrity_SeriesTitleEditor_PersonOrphaned), countOrphanedPersons).AppendLine();
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, FormatResourceKey, "RepairIntegrity_SeriesTitleEditor_PersonOrphaned").AppendLine();
            ctx.Log.AppendLine(ctx.SeparatingLine);
            // A LEFT JOIN keeps editors whose series title is gone too; the name then prints
            // empty. Those rows are deleted here, not by the series-title step below.
            command.CommandText = "SELECT SE.SeriesTitleID, SE.PersonID, ST.Name FROM SeriesTitleEditor SE LEFT JOIN SeriesTitle ST ON SE.SeriesTitleID = ST.ID WHERE NOT EXISTS (SELECT Person.ID FROM Person WHERE Person.ID = SE.PersonID) ORDER BY SE.PersonID";
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, "{0,-38} {1,-38} {2}", MissingPersonId, "SeriesTitleID", "Series Title Name").AppendLine();

            // Print ids that have an orphaned person and the respective series titles
            using (var reader = await command.ExecuteReaderAsync(cancellationToken))
            {
                while (reader.Read())
                {
                    ctx.Log.AppendFormat(CultureInfo.InvariantCulture, "{0,-38} {1,-38} {2}", reader[0].ToStringSafe(), reader[1].ToStringSafe(), reader[2].ToStringSafe()).AppendLine();
                }

                ctx.Log.AppendLine(ctx.SeparatingLine);
            }

            command.CommandText = "DELETE FROM SeriesTitleEditor WHERE NOT EXISTS (SELECT Person.ID FROM Person WHERE Person.ID = SeriesTitleEditor.PersonID)";
            amount = await command.ExecuteNonQueryAsync(cancellationToken);
        }

        // This step runs last, so it also catches editors whose series title was deleted as a
        // duplicate loser. That only holds if it runs after RepairSeriesTitlesAsync.
        command.CommandText = "DELETE FROM SeriesTitleEditor WHERE NOT EXISTS (SELECT SeriesTitle.ID FROM SeriesTitle WHERE SeriesTitle.ID = SeriesTitleEditor.SeriesTitleID)";
        amount = await command.ExecuteNonQueryAsync(cancellationToken);

        if (amount != 0)
        {
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_SeriesTitleEditor_SeriesTitleOrphaned, amount);
            ctx.Log.AppendLine();
            ctx.Log.AppendLine(ctx.SeparatingLine);
            ctx.FoundIntegrityIssues = true;
        }
    }

    /// <summary>
    /// Repairs data integrity issues in the TaskItems table by reassigning task items
    /// with invalid reference references to a helper reference.
    /// </summary>
    /// <param name="command">The database command to execute queries with</param>
    /// <param name="ctx">The repair context containing logging and state information</param>
    private static async Task RepairTaskItemsAsync( DbCommand command, RepairContext ctx , CancellationToken cancellationToken)
    {
        // Find TaskItems with non-existing reference references
        command.CommandText = "SELECT Count(*) FROM TaskItem WHERE NOT TaskItem.ReferenceID IS NULL AND NOT EXISTS (SELECT Reference.ID FROM Reference WHERE Reference.ID = TaskItem.ReferenceID)";
        int count = Convert.ToInt32(await command.ExecuteScalarAsync(cancellationToken));

        if (count != 0)
        {
            ctx.FoundIntegrityIssues = true;

            // The helper reference is created once and kept in ctx, so later repair steps that
            // need it reuse the same record instead of inserting another. Guid.Empty marks it as
            // not yet created.
            if (ctx.HelperReferenceID == Guid.Empty)
            {
                // The helper is inserted before the orphans are listed, but the UPDATE that uses
                // it comes after the listing. The new helper exists in Reference, so it does not
                // affect the orphan query.
                ctx.HelperReferenceID = await InsertHelperReferenceAsync(command);
            }

            ctx.Log.AppendLine().AppendLine(ctx.SeparatingLine);
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, (Strings.RepairIntegrity_TaskItemReference_OrphanedReference), count).AppendLine();
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, FormatResourceKey, "RepairIntegrity_TaskItemReference_OrphanedReference").AppendLine();
            ctx.Log.AppendLine(ctx.SeparatingLine);
            // This SELECT uses the same condition as the count and the UPDATE below, so the logged
            // rows are exactly the rows that get moved.
            command.CommandText = "SELECT TI.ReferenceID, TI.Name, TI.DueDate, TI.CreatedOn, TI.CreatedBy, TI.ModifiedOn, TI.ModifiedBy FROM TaskItem TI WHERE NOT TI.ReferenceID IS NULL AND NOT EXISTS (SELECT Reference.ID FROM Reference WHERE Reference.ID = TI.ReferenceID) ORDER BY TI.ReferenceID, TI.DueDate, TI.Importance";
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, "{0,-38} {1,-38} {2,-20} {3,-20} {4,-20} {5,-20} {6,-20}", MissingReferenceId, "Task Name", "DueDate", "CreatedOn", "CreatedBy", "ModifiedOn", "ModifiedBy").AppendLine();

            using (var reader = await command.ExecuteReaderAsync(cancellationToken))
            {
                while (reader.Read())
                {
                    ctx.Log.AppendFormat(CultureInfo.InvariantCulture, "{0,-38} {1,-38} {2,-20} {3,-20} {4,-20} {5,-20} {6,-20}",
                        reader[0].ToStringSafe(),
                        reader[1].ToStringSafe(),
                        reader[2].ToStringSafe(),
                        reader[3].ToStringSafe(),
                        reader[4].ToStringSafe(),
                        reader[5].ToStringSafe(),
                        reader[6].ToStringSafe()).AppendLine();
                }

                ctx.Log.AppendLine(ctx.SeparatingLine);
            }

            // All orphaned tasks are moved to the one helper reference rather than deleted, so
            // their names, dates and authors stay in the project.
            command.CommandText = "UPDATE TaskItem SET ReferenceID = @ReferenceID WHERE NOT TaskItem.ReferenceID IS NULL AND NOT EXISTS (SELECT Reference.ID FROM Reference WHERE Reference.ID = TaskItem.ReferenceID)";
            command.Parameters.Clear();
            AddParameterWithValue(command, ParamReferenceId, ctx.HelperReferenceID);
            await command.ExecuteNonQueryAsync(cancellationToken);
            // The parameters are cleared afterwards so the next repair step on this shared command
            // does not inherit @ReferenceID.
            command.Parameters.Clear();
        }
    }

    #endregion Repair Methods

}
