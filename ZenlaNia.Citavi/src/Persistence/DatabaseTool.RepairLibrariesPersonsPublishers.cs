/*
 * Finds and repairs broken links and duplicate rows in a project database, using one shared
 * DbCommand whose CommandText and Parameters each step overwrites before it runs. Keyword links
 * and locations are checked with delete, count and update statements; each nonzero result is
 * written to ctx.Log with a separator line and sets ctx.FoundIntegrityIssues. Libraries,
 * periodicals, persons and publishers share a find-then-process path: every row is loaded through
 * ctx.ProjectLoader, and entities whose Key matches case-insensitively are collected and grouped.
 * Each group gets a winner and has its notes merged; references to the losers are then pointed at
 * the winner, and the loser rows are deleted. A location without a valid reference gets a helper
 * reference that is kept in ctx.HelperReferenceID, so later checks reuse it instead of inserting
 * another.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Data.Common;
using System.Threading;
using System.Threading.Tasks;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Logging;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Persistence;

public static partial class DatabaseTool {

    /// <summary>
    /// Deletes keyword links whose keyword or knowledge item is null or no longer exists. Each of
    /// the four deletes logs its own message with the number of rows that ExecuteNonQueryAsync
    /// reports as affected.
    /// </summary>
    private static async Task RepairKnowledgeItemKeywordsAsync(DbCommand command, RepairContext ctx, CancellationToken cancellationToken)
    {
        var c = 0;
        // The null checks run before the NOT EXISTS checks. A NULL KeywordID never equals any
        // Keyword.ID, so the orphan delete would also remove these rows and report them under the
        // wrong message.
        command.CommandText = "DELETE FROM KnowledgeItemKeyword WHERE KnowledgeItemKeyword.KeywordID IS NULL";
        c = await command.ExecuteNonQueryAsync(cancellationToken);
        // A zero count means the database is already consistent for this rule, so nothing is
        // logged and the issue flag is left as it is.
        if (c != 0)
        {
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_KnowledgeItemKeyword_KeywordNull, c);
            ctx.Log.AppendLine();
            ctx.Log.AppendLine(ctx.SeparatingLine);
            ctx.FoundIntegrityIssues = true;
        }

        command.CommandText = "DELETE FROM KnowledgeItemKeyword WHERE KnowledgeItemKeyword.KnowledgeItemID IS NULL";
        c = await command.ExecuteNonQueryAsync(cancellationToken);
        if (c != 0)
        {
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_KnowledgeItemKeyword_KnowledgeItemNull, c);
            ctx.Log.AppendLine();
            ctx.Log.AppendLine(ctx.SeparatingLine);
            ctx.FoundIntegrityIssues = true;
        }

        // Null keys were removed by the first delete, so this count covers only links that point
        // at keyword IDs missing from Keyword.
        command.CommandText = "DELETE FROM KnowledgeItemKeyword WHERE NOT EXISTS (SELECT Keyword.ID FROM Keyword WHERE Keyword.ID = KnowledgeItemKeyword.KeywordID)";
        c = await command.ExecuteNonQueryAsync(cancellationToken);
        if (c != 0)
        {
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_KnowledgeItemKeyword_KeywordOrphaned, c);
            ctx.Log.AppendLine();
            ctx.Log.AppendLine(ctx.SeparatingLine);
            ctx.FoundIntegrityIssues = true;
        }

        command.CommandText = "DELETE FROM KnowledgeItemKeyword WHERE NOT EXISTS (SELECT KnowledgeItem.ID FROM KnowledgeItem WHERE KnowledgeItem.ID = KnowledgeItemKeyword.KnowledgeItemID)";
        c = await command.ExecuteNonQueryAsync(cancellationToken);
        if (c != 0)
        {
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_KnowledgeItemKeyword_KnowledgeItemOrphaned, c);
            ctx.Log.AppendLine();
            ctx.Log.AppendLine(ctx.SeparatingLine);
            ctx.FoundIntegrityIssues = true;
        }
    }

    /// <summary>
    /// Duplicate libraries are only merged here; unlike periodicals, nothing is logged and
    /// ctx.FoundIntegrityIssues is not set.
    /// </summary>
    private static async Task RepairLibrariesAsync(DbCommand command, RepairContext ctx, CancellationToken cancellationToken)
    {
        var duplicateLibraries = await FindDuplicateLibrariesAsync(command, ctx, cancellationToken);
        if (duplicateLibraries.Any())
        {
            await ProcessDuplicateLibrariesAsync(duplicateLibraries, command, cancellationToken);
        }
    }

    private static async Task<List<Library>> FindDuplicateLibrariesAsync(DbCommand command, RepairContext ctx, CancellationToken cancellationToken)
    {
        var duplicateLibraries = new List<Library>();
        // Keys are compared with OrdinalIgnoreCase, so "Main Library" and "main library" count as
        // the same library. The dictionary keeps the first entity seen for each key.
        var checkforDuplicateLibraryDictionary = new Dictionary<string, Library>(StringComparer.OrdinalIgnoreCase);
        command.CommandText = DbCommandHelper.GetSelectStatement(entitySubset: CloudProjectSubset.LibraryFull);

        Library mLibrary;
        using (var dataReader = await command.ExecuteReaderAsync(cancellationToken))
        {
            // LoadEntity is called without a reader argument and reads the current row from this
            // reader, so the reader must be assigned before the loop.
            ctx.ProjectLoader.DataReader = dataReader;

            while (dataReader.Read())
            {
                var library = ctx.ProjectLoader.LoadEntity(
                    (p, id) => new Library(p, id),
                    CloudProjectSubset.LibraryFull);

                // Example: the keys "A", "a", "B", "A" in rows 1 to 4 give the list [row1, row2,
                // row4]. Row 3 stays only in the dictionary, because it has no match.
                if (checkforDuplicateLibraryDictionary.TryGetValue(library.Key, out mLibrary))
                {
                    // The first-seen entity is added only when its first match arrives. The
                    // Contains check keeps a third or later match from adding it again.
                    if (!duplicateLibraries.Contains(mLibrary))
                    {
                        duplicateLibraries.Add(mLibrary);
                    }

                    duplicateLibraries.Add(library);
                }
                else
                {
                    checkforDuplicateLibraryDictionary.Add(library.Key, library);
                }
            }
        }

        return duplicateLibraries;
    }

    private static async Task ProcessDuplicateLibrariesAsync(List<Library> duplicates, DbCommand command, CancellationToken cancellationToken)
    {
        // The grouping uses the same case-insensitive comparer as the dictionary, so each group
        // holds a first-seen entity plus every match for it.
        var groups = duplicates.GroupBy(item => item.Key, StringComparer.OrdinalIgnoreCase);

        // Reassign Locations
        command.CommandText = "UPDATE Location SET LibraryID = @Winner WHERE LibraryID = @Loser";
        // Parameters left over from earlier statements on the shared command are cleared, so that
        // only @Winner and @Loser are bound.
        command.Parameters.Clear();
        var winnerParameter = AddParameterWithValue(command, "@Winner");
        var loserParameter = AddParameterWithValue(command, "@Loser");

        foreach (var group in groups)
        {
            var groupList = group.ToList();

            // The code below treats groupList[0] as the winner, so this call must leave the
            // preferred entry (one with both Abbreviation and Name filled) at index 0.
            DetermineWinnerByTwoFields(groupList, item => !string.IsNullOrEmpty(item.Abbreviation) && !string.IsNullOrEmpty(item.Name));

            // Merge notes from duplicates into the winner before reassigning references
            await MergeNotesForGroupAsync(groupList, command, x => x.Notes, (x, val) => x.Notes = val);

            // The winner value is set once per group, and only the loser value changes inside the
            // loop.
            winnerParameter.Value = groupList[0].Id;

            // For a group of three libraries, indices 1 and 2 are losers, so the UPDATE runs twice
            // and moves their locations to the library at index 0.
            for (var i = 1; i < groupList.Count; i++)
            {
                loserParameter.Value = groupList[i].Id;
                await command.ExecuteNonQueryAsync(cancellationToken);
            }
        }

        // Delete any libraries in the database that are not the winner
        command.CommandText = "DELETE FROM Library WHERE ID = @Loser";
        // The DELETE statement uses only @Loser, so the winner parameter is removed and the loser
        // parameter is passed on for reuse.
        command.Parameters.Remove(winnerParameter);
        await DeleteLosersAsync(groups, loserParameter, command, cancellationToken);
    }

    /// <summary>
    /// Runs three checks in order: null references, references to missing rows, and library IDs
    /// that do not exist. Locations are kept and re-linked rather than deleted.
    /// </summary>
    private static async Task RepairLocationsAsync(DbCommand command, RepairContext ctx, CancellationToken cancellationToken)
    {
        int c = 0;
        command.CommandText = "SELECT Count(*) FROM Location WHERE ReferenceID IS NULL";
        c = Convert.ToInt32(await command.ExecuteScalarAsync(cancellationToken));
        if (c != 0)
        {
            // Guid.Empty means no helper reference has been created yet in this repair context.
            // Any later check reuses the stored ID.
            if (ctx.HelperReferenceID == Guid.Empty)
            {
                ctx.HelperReferenceID = await InsertHelperReferenceAsync(command);
            }

            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_Location_ReferenceNull, c);
            ctx.Log.AppendLine();
            ctx.Log.AppendLine(ctx.SeparatingLine);

            command.CommandText = "UPDATE Location SET ReferenceID = @ReferenceID WHERE ReferenceID IS NULL";
            command.Parameters.Clear();
            AddParameterWithValue(command, ParamReferenceId, ctx.HelperReferenceID);

            await command.ExecuteNonQueryAsync(cancellationToken);
            // The parameter is cleared again, so the next count query runs on the shared command
            // with no parameter left bound.
            command.Parameters.Clear();
            ctx.FoundIntegrityIssues = true;
        }

        // Rows with a null ReferenceID were re-linked by the step above, so this count only finds
        // locations that point at references that no longer exist.
        command.CommandText = "SELECT Count(*) FROM Location WHERE NOT EXISTS (SELECT Reference.ID FROM Reference WHERE Reference.ID = Location.ReferenceID)";
        c = Convert.ToInt32(await command.ExecuteScalarAsync(cancellationToken));
        if (c != 0)
        {
            ctx.FoundIntegrityIssues = true;

            if (ctx.HelperReferenceID == Guid.Empty)
            {
                ctx.HelperReferenceID = await InsertHelperReferenceAsync(command);
            }

            // Unlike the other checks, this block writes a detail table: a separator, the message
            // with the count, the resource key name, another separator, and then one line per
            // orphaned location.
            ctx.Log.AppendLine().AppendLine(ctx.SeparatingLine);
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_Location_ReferenceOrphaned, c).AppendLine();
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, FormatResourceKey, nameof(Strings.RepairIntegrity_Location_ReferenceOrphaned)).AppendLine();
            ctx.Log.AppendLine(ctx.SeparatingLine);

            // Null references are excluded, and the rows are sorted by ReferenceID so that
            // locations sharing the same missing reference appear together in the log.
            command.CommandText = "SELECT LO.ReferenceID, LO.ID, LO.Address, LO.ModifiedOn, LO.ModifiedBy FROM Location LO WHERE NOT LO.ReferenceID IS NULL AND NOT EXISTS (SELECT Reference.ID FROM Reference WHERE Reference.ID = LO.ReferenceID) ORDER BY LO.ReferenceID";
            // The columns are 38 characters wide for the two GUID columns (36 characters plus
            // padding), 72 for the address, and 20 each for ModifiedOn and ModifiedBy.
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, "{0,-38} {1,-38} {2,-72} {3,-20} {4,-20}", MissingReferenceId, "Orphaned LocationID", "Location Address", "ModifiedOn", "ModifiedBy").AppendLine();

            using (var dataReader = await command.ExecuteReaderAsync(cancellationToken))
            {
                while (dataReader.Read())
                {
                    // The address is truncated to 72 characters, so a long value cannot push the
                    // last two columns out of line.
                    ctx.Log.AppendFormat(CultureInfo.InvariantCulture, "{0,-38} {1,-38} {2,-72} {3,-20} {4,-20}", dataReader[0].ToStringSafe(), dataReader[1].ToStringSafe(), dataReader[2].ToStringSafe().Truncate(72, true), dataReader[3].ToStringSafe(), dataReader[4].ToStringSafe()).AppendLine();
                }

                ctx.Log.AppendLine(ctx.SeparatingLine);
            }

            // The update runs only after the listing, so the log records the missing reference IDs
            // before they are overwritten with the helper reference.
            command.CommandText = "UPDATE Location SET ReferenceID = @ReferenceID WHERE NOT Location.ReferenceID IS NULL AND NOT EXISTS (SELECT Reference.ID FROM Reference WHERE Reference.ID = Location.ReferenceID)";
            command.Parameters.Clear();
            AddParameterWithValue(command, ParamReferenceId, ctx.HelperReferenceID);
            await command.ExecuteNonQueryAsync(cancellationToken);
            command.Parameters.Clear();
        }

        command.CommandText = "SELECT Count(*) FROM Location WHERE NOT Location.LibraryID IS NULL AND NOT EXISTS (SELECT Library.ID FROM Library WHERE Library.ID = Location.LibraryID)";
        c = Convert.ToInt32(await command.ExecuteScalarAsync(cancellationToken));
        if (c != 0)
        {
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_Location_InvalidLibrary, c);
            ctx.Log.AppendLine();
            ctx.Log.AppendLine(ctx.SeparatingLine);

            // A location with an unknown library keeps its reference and only loses its library
            // link, so no location row is deleted by this rule.
            command.CommandText = "UPDATE Location SET LibraryID = NULL WHERE NOT Location.LibraryID IS NULL AND NOT EXISTS (SELECT Library.ID FROM Library WHERE Library.ID = Location.LibraryID)";
            command.Parameters.Clear();
            await command.ExecuteNonQueryAsync(cancellationToken);
            command.Parameters.Clear();
            ctx.FoundIntegrityIssues = true;
        }
    }

    private static async Task RepairPeriodicalsAsync(DbCommand command, RepairContext ctx, CancellationToken cancellationToken)
    {
        var duplicatePeriodicals = await FindDuplicatePeriodicalsAsync(command, ctx, cancellationToken);
        if (duplicatePeriodicals.Any())
        {
            await ProcessDuplicatePeriodicalsAsync(duplicatePeriodicals, command, ctx, cancellationToken);
        }
    }

    private static async Task<List<Periodical>> FindDuplicatePeriodicalsAsync(DbCommand command, RepairContext ctx, CancellationToken cancellationToken)
    {
        var duplicatePeriodicals = new List<Periodical>();
        var checkforDuplicatePeriodicalDictionary = new Dictionary<string, Periodical>(StringComparer.OrdinalIgnoreCase);
        command.CommandText = DbCommandHelper.GetSelectStatement(entitySubset: CloudProjectSubset.PeriodicalFull);

        Periodical mPeriodical;
        using (var dataReader = await command.ExecuteReaderAsync(cancellationToken))
        {
            ctx.ProjectLoader.DataReader = dataReader;

            while (dataReader.Read())
            {
                var periodical = ctx.ProjectLoader.LoadEntity(
                    (p, id) => new Periodical(p, id),
                    CloudProjectSubset.PeriodicalFull);

                if (checkforDuplicatePeriodicalDictionary.TryGetValue(periodical.Key, out mPeriodical))
                {
                    if (!duplicatePeriodicals.Contains(mPeriodical))
                    {
                        duplicatePeriodicals.Add(mPeriodical);
                    }

                    duplicatePeriodicals.Add(periodical);
                }
                else
                {
                    checkforDuplicatePeriodicalDictionary.Add(periodical.Key, periodical);
                }
            }
        }

        return duplicatePeriodicals;
    }

    private static async Task ProcessDuplicatePeriodicalsAsync(List<Periodical> duplicates, DbCommand command, RepairContext ctx, CancellationToken cancellationToken)
    {
        // Unlike libraries, duplicate periodicals flag an integrity issue and start a log entry.
        // The entry is closed with a newline and a separator only after the deletes.
        ctx.FoundIntegrityIssues = true;
        ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_Periodical_Duplicate);
        var groups = duplicates.GroupBy(item => item.Key, StringComparer.OrdinalIgnoreCase);

        // References point at periodicals through Reference.PeriodicalID, so moving that column to
        // the winner re-links every article of a loser periodical.
        command.CommandText = "UPDATE Reference SET PeriodicalID = @Winner WHERE PeriodicalID = @Loser";
        command.Parameters.Clear();
        var winnerParameter = AddParameterWithValue(command, "@Winner");
        var loserParameter = AddParameterWithValue(command, "@Loser");

        foreach (var group in groups)
        {
            var groupList = group.ToList();

            // A periodical with both StandardAbbreviation and Name filled is preferred, and the
            // merge and UPDATE below rely on it being at index 0.
            DetermineWinnerByTwoFields(groupList, item => !string.IsNullOrEmpty(item.StandardAbbreviation) && !string.IsNullOrEmpty(item.Name));

            // Merge notes from duplicates into the winner before reassigning references
            await MergeNotesForGroupAsync(groupList, command, x => x.Notes, (x, val) => x.Notes = val);

            winnerParameter.Value = groupList[0].Id;

            for (var i = 1; i < groupList.Count; i++)
            {
                loserParameter.Value = groupList[i].Id;
                await command.ExecuteNonQueryAsync(cancellationToken);
            }
        }

        // Delete any periodicals in the database that are not the winner
        command.CommandText = "DELETE FROM Periodical WHERE ID = @Loser";
        command.Parameters.Remove(winnerParameter);
        await DeleteLosersAsync(groups, loserParameter, command, cancellationToken);

        ctx.Log.AppendLine();
        ctx.Log.AppendLine(ctx.SeparatingLine);
    }

    private static async Task RepairPersonsAsync(DbCommand command, RepairContext ctx, CancellationToken cancellationToken)
    {
        var duplicatePersons = await FindDuplicatePersonsAsync(command, ctx, cancellationToken);
        if (duplicatePersons.Any())
        {
            // The same groups are used first to merge notes and then to replace and delete
            // persons, so the winner is chosen before any reference is moved.
            var groups = duplicatePersons.GroupBy(p => p.Key, StringComparer.OrdinalIgnoreCase);
            await MergePersonDuplicateNotesAsync(groups, command, cancellationToken);
            await ReplaceAndDeletePersonsAsync(groups, command, cancellationToken);
        }
    }

    private static async Task<List<Person>> FindDuplicatePersonsAsync(DbCommand command, RepairContext ctx, CancellationToken cancellationToken)
    {
        var duplicatePersons = new List<Person>();
        var checkforDuplicatePersonDictionary = new Dictionary<string, Person>(StringComparer.OrdinalIgnoreCase);
        command.CommandText = DbCommandHelper.GetSelectStatement(entitySubset: CloudProjectSubset.PersonFull);

        Person mPerson;
        using (var dataReader = await command.ExecuteReaderAsync(cancellationToken))
        {
            ctx.ProjectLoader.DataReader = dataReader;

            while (dataReader.Read())
            {
                var person = ctx.ProjectLoader.LoadEntity(
                    (p, id) => new Person(p, id),
                    CloudProjectSubset.PersonFull);

                if (checkforDuplicatePersonDictionary.TryGetValue(person.Key, out mPerson))
                {
                    if (!duplicatePersons.Contains(mPerson))
                    {
                        duplicatePersons.Add(mPerson);
                    }

                    duplicatePersons.Add(person);
                }
                else
                {
                    checkforDuplicatePersonDictionary.Add(person.Key, person);
                }
            }
        }

        return duplicatePersons;
    }

    private static async Task MergePersonDuplicateNotesAsync(IEnumerable<IGrouping<string, Person>> groups, DbCommand command, CancellationToken cancellationToken)
    {
        // Merge notes from duplicates into the winner before reassigning references
        foreach (var g in groups)
        {
            var list = g.ToList();
            // Only groups with at least two persons need a winner and a notes merge.
            if (list.Count >= 2)
            {
                DeterminePersonWinner(list);
                await MergeNotesForGroupAsync(list, command, x => x.Notes, (x, val) => x.Notes = val);
            }
        }
    }

    private static async Task ReplaceAndDeletePersonsAsync(IEnumerable<IGrouping<string, Person>> groups, DbCommand command, CancellationToken cancellationToken)
    {
        // UPDATE OR IGNORE is the SQLite conflict clause: a row whose update would break a
        // constraint (such as a uniqueness rule) is left unchanged, and the statement still
        // completes for the other rows.
        command.CommandText = "UPDATE OR IGNORE ReferenceAuthor SET PersonID = @Winner WHERE PersonID = @Loser";
        command.Parameters.Clear();
        var winnerParameter = AddParameterWithValue(command, "@Winner");
        var loserParameter = AddParameterWithValue(command, "@Loser");
        await ReplaceLosersAsync(groups, winnerParameter, loserParameter, command, cancellationToken);

        // The same two parameters stay bound while the command text changes, so each of the five
        // person link tables is updated with the same winner and loser pairs.
        command.CommandText = "UPDATE OR IGNORE ReferenceCollaborator SET PersonID = @Winner WHERE PersonID = @Loser";
        await ReplaceLosersAsync(groups, winnerParameter, loserParameter, command, cancellationToken);

        command.CommandText = "UPDATE OR IGNORE ReferenceEditor SET PersonID = @Winner WHERE PersonID = @Loser";
        await ReplaceLosersAsync(groups, winnerParameter, loserParameter, command, cancellationToken);

        command.CommandText = "UPDATE OR IGNORE ReferenceOrganization SET PersonID = @Winner WHERE PersonID = @Loser";
        await ReplaceLosersAsync(groups, winnerParameter, loserParameter, command, cancellationToken);

        command.CommandText = "UPDATE OR IGNORE ReferenceOthersInvolved SET PersonID = @Winner WHERE PersonID = @Loser";
        await ReplaceLosersAsync(groups, winnerParameter, loserParameter, command, cancellationToken);

        // The persons are deleted only after all five link tables have been processed.
        command.CommandText = "DELETE FROM Person WHERE ID = @Loser";
        command.Parameters.Remove(winnerParameter);
        await DeleteLosersAsync(groups, loserParameter, command, cancellationToken);
    }

    private static async Task RepairPublishersAsync(DbCommand command, RepairContext ctx, CancellationToken cancellationToken)
    {
        var duplicatePublishers = await FindDuplicatePublishersAsync(command, ctx, cancellationToken);
        if (duplicatePublishers.Any())
        {
            await ProcessDuplicatePublishersAsync(duplicatePublishers, command, cancellationToken);
        }
    }

    private static async Task<List<Publisher>> FindDuplicatePublishersAsync(DbCommand command, RepairContext ctx, CancellationToken cancellationToken)
    {
        var duplicatePublishers = new List<Publisher>();
        var checkforDuplicatePublisherDictionary = new Dictionary<string, Publisher>(StringComparer.OrdinalIgnoreCase);
        command.CommandText = DbCommandHelper.GetSelectStatement(entitySubset: CloudProjectSubset.PublisherFull);

        Publisher mPublisher;
        using (var dataReader = await command.ExecuteReaderAsync(cancellationToken))
        {
            ctx.ProjectLoader.DataReader = dataReader;

            while (dataReader.Read())
            {
                var publisher = ctx.ProjectLoader.LoadEntity(
                    (p, id) => new Publisher(p, id),
                    CloudProjectSubset.PublisherFull);

                if (checkforDuplicatePublisherDictionary.TryGetValue(publisher.Key, out mPublisher))
                {
                    if (!duplicatePublishers.Contains(mPublisher))
                    {
                        duplicatePublishers.Add(mPublisher);
                    }

                    duplicatePublishers.Add(publisher);
                }
                else
                {
                    checkforDuplicatePublisherDictionary.Add(publisher.Key, publisher);
                }
            }
        }

        return duplicatePublishers;
    }

    private static async Task ProcessDuplicatePublishersAsync(List<Publisher> duplicates, DbCommand command, CancellationToken cancellationToken)
    {
        var groups = duplicates.GroupBy(item => item.Key, StringComparer.OrdinalIgnoreCase);

        // Merge notes from duplicates into the winner before reassigning references
        await MergeDuplicateNotesAsync(groups, command, x => x.Notes, (x, val) => x.Notes = val);

        // OR IGNORE skips links whose change to the winner would conflict with an existing row,
        // instead of failing the whole statement.
        command.CommandText = "UPDATE OR IGNORE ReferencePublisher SET PublisherID = @Winner WHERE PublisherID = @Loser";
        command.Parameters.Clear();
        var winnerParameter = AddParameterWithValue(command, "@Winner");
        var loserParameter = AddParameterWithValue(command, "@Loser");
        await ReplaceLosersAsync(groups, winnerParameter, loserParameter, command, cancellationToken);

        command.CommandText = "DELETE FROM Publisher WHERE ID = @Loser";
        command.Parameters.Remove(winnerParameter);
        await DeleteLosersAsync(groups, loserParameter, command, cancellationToken);
    }
}
