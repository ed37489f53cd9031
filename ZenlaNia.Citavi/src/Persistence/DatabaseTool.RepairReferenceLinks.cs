/*
 * Repairs the link tables that tie a Reference to editors, groups, keywords, organizations, other
 * people involved and publishers. Each method deletes link rows whose key is NULL, then rows whose
 * key points to a parent row that no longer exists. Results go into the shared RepairContext: text
 * is appended to ctx.Log, and ctx.FoundIntegrityIssues is set once anything is found. For some
 * orphan cases a method first runs COUNT(*), then lists the affected rows in a fixed-width table,
 * then deletes them. Every step reuses the caller's single DbCommand by overwriting CommandText,
 * so the steps run strictly one after another.
 */
using System;
using System.Data.Common;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Persistence;

/// <summary>
/// Provides methods for testing the integrity of a database and optinaly repairing it.
/// </summary>
public static partial class DatabaseTool
{
    #region Methods

    /// <summary>
    /// Cleans ReferenceEditor in three steps: NULL keys, links to a missing Person, links to a
    /// missing Reference. The NULL deletions must run first: for a NULL PersonID the condition
    /// Person.ID = NULL never matches, so NOT EXISTS is true and the row would otherwise be counted
    /// and listed as an orphan.
    /// </summary>
    private static async Task RepairReferenceEditorsAsync(DbCommand command, RepairContext ctx, CancellationToken cancellationToken)
    {
        // rows holds the COUNT(*) result of the current orphan check; deletedRows holds the
        // affected-row count of the last DELETE.
        var rows = 0;
        var deletedRows = 0;

        // 1) Remove rows with null links first.

        command.CommandText = "DELETE FROM ReferenceEditor WHERE ReferenceEditor.PersonID IS NULL";
        // ExecuteNonQueryAsync returns the number of rows the DELETE removed. For example, 2 rows
        // with a NULL PersonID give 2, which is formatted into the log message; 0 writes nothing.
        deletedRows = await command.ExecuteNonQueryAsync(cancellationToken);
        if (deletedRows != 0)
        {
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_ReferenceEditor_PersonNull, deletedRows);
            ctx.Log.AppendLine();
            ctx.Log.AppendLine(ctx.SeparatingLine);
            // The flag is only ever set to true here, never reset, so it stays set across all
            // repair methods that share this context.
            ctx.FoundIntegrityIssues = true;
        }

        command.CommandText = "DELETE FROM ReferenceEditor WHERE ReferenceEditor.ReferenceID IS NULL";
        deletedRows = await command.ExecuteNonQueryAsync(cancellationToken);
        if (deletedRows != 0)
        {
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_ReferenceEditor_ReferenceNull, deletedRows);
            ctx.Log.AppendLine();
            ctx.Log.AppendLine(ctx.SeparatingLine);
            ctx.FoundIntegrityIssues = true;
        }

        // 2) Report and delete rows whose PersonID references a missing Person.

        command.CommandText = "SELECT COUNT (*) FROM ReferenceEditor WHERE NOT EXISTS (SELECT Person.ID FROM Person WHERE Person.ID = ReferenceEditor.PersonID)";
        // The count is taken before any listing so that the report section appears only when
        // orphans exist. Convert.ToInt32 accepts whatever numeric type the provider returns for
        // COUNT(*).
        rows = Convert.ToInt32(await command.ExecuteScalarAsync(cancellationToken));
        if (rows != 0)
        {
            ctx.FoundIntegrityIssues = true;
            // A report section is framed by a blank line and separators, unlike the one-line
            // summaries written for the NULL deletions.
            ctx.Log.AppendLine().AppendLine(ctx.SeparatingLine);
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_ReferenceEditor_PersonOrphaned, rows).AppendLine();
            // Writes the resource entry's name through FormatResourceKey, so the log names which
            // message key produced the text above it.
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, FormatResourceKey, nameof(Strings.RepairIntegrity_ReferenceEditor_PersonOrphaned)).AppendLine();
            ctx.Log.AppendLine(ctx.SeparatingLine);

            // A LEFT JOIN keeps an orphan row even when its Reference is also missing. In that
            // case ShortTitle comes back as DBNull instead of the row being dropped from the
            // listing.
            command.CommandText = $"SELECT RE.PersonID, RE.ReferenceID, RF.ShortTitle " +
                                  $" FROM ReferenceEditor RE " +
                                  $" LEFT JOIN Reference RF ON RE.ReferenceID = RF.ID " +
                                  $" WHERE NOT EXISTS (SELECT Person.ID FROM Person WHERE Person.ID = RE.PersonID) " +
                                  $" ORDER BY RE.PersonID";

            // Each of the first two columns is padded to 38 characters, left-aligned, so the
            // header and data rows line up. A longer value is not cut; it shifts the columns that
            // follow it.
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, "{0,-38} {1,-38} {2}", MissingPersonId, ColumnReferenceId, ColumnShortTitle).AppendLine();

            // The using block disposes the reader before the same command is given the DELETE text
            // and executed again.
            using (var reader = await command.ExecuteReaderAsync(cancellationToken))
            {
                while (reader.Read())
                {
                    // Column values, which may be DBNull from the LEFT JOIN, go through
                    // ToStringSafe before formatting.
                    ctx.Log.AppendFormat(CultureInfo.InvariantCulture, "{0,-38} {1,-38} {2}", reader[0].ToStringSafe(), reader[1].ToStringSafe(), reader[2].ToStringSafe()).AppendLine();
                }
                ctx.Log.AppendLine(ctx.SeparatingLine);
            }

            // The DELETE uses the same NOT EXISTS predicate as the count and the listing, so it
            // targets the rows just reported.
            command.CommandText = ("DELETE FROM ReferenceEditor " +
                                  " WHERE NOT EXISTS (SELECT Person.ID FROM Person WHERE Person.ID = ReferenceEditor.PersonID)");

            deletedRows = await command.ExecuteNonQueryAsync(cancellationToken);
        }

        // 3) Report and delete rows whose ReferenceID references a missing Reference.

        command.CommandText = "SELECT COUNT (*) FROM ReferenceEditor WHERE NOT EXISTS (SELECT Reference.ID FROM Reference WHERE Reference.ID = ReferenceEditor.ReferenceID)";
        // This check runs after step 2. A row whose Person and Reference are both missing is
        // therefore listed and deleted under the Person check and is not counted again here.
        rows = Convert.ToInt32(await command.ExecuteScalarAsync(cancellationToken));
        if (rows != 0)
        {
            ctx.FoundIntegrityIssues = true;
            ctx.Log.AppendLine().AppendLine(ctx.SeparatingLine);
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_ReferenceEditor_ReferenceOrphaned, rows).AppendLine();
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, FormatResourceKey, nameof(Strings.RepairIntegrity_ReferenceEditor_ReferenceOrphaned)).AppendLine();
            ctx.Log.AppendLine(ctx.SeparatingLine);

            // Step 2 has already removed rows with a missing Person, so the LEFT JOIN normally
            // finds the editor's name for each remaining row.
            command.CommandText = $"SELECT RE.ReferenceID, PE.LastName, PE.FirstName, PE.MiddleName " +
                                  $"FROM ReferenceEditor RE " +
                                  $"LEFT JOIN Person PE ON RE.PersonID = PE.ID " +
                                  $"WHERE NOT EXISTS (SELECT Reference.ID FROM Reference WHERE Reference.ID = RE.ReferenceID) " +
                                  $"ORDER BY RE.ReferenceID, PE.LastName, PE.FirstName, PE.MiddleName";

            // Name columns are padded to 15 characters; the ID and last-name columns use the same
            // 38-character width as the other listings.
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, "{0,-38} {1,-38} {2,-15} {3,-15}", MissingReferenceId, "Editor LastName", "FirstName", "MiddleName").AppendLine();

            using (var reader = await command.ExecuteReaderAsync(cancellationToken))
            {
                while (reader.Read())
                {
                    ctx.Log.AppendFormat(CultureInfo.InvariantCulture, "{0,-38} {1,-38} {2,-15} {3,-15}", reader[0].ToStringSafe(), reader[1].ToStringSafe(), reader[2].ToStringSafe(), reader[3].ToStringSafe()).AppendLine();
                }
                ctx.Log.AppendLine(ctx.SeparatingLine);
            }

            command.CommandText = ("DELETE FROM ReferenceEditor " +
                                  " WHERE NOT EXISTS (SELECT Reference.ID FROM Reference WHERE Reference.ID = ReferenceEditor.ReferenceID)");

            deletedRows = await command.ExecuteNonQueryAsync(cancellationToken);
        }
    }

    /// <summary>
    /// Cleans ReferenceGroup by deleting rows with a NULL key, then orphans of Group and of
    /// Reference. Each step only logs the deleted count, with no per-row listing. The NULL
    /// deletions come first, so the later counts cover only non-NULL keys.
    /// </summary>
    private static async Task RepairReferenceGroupsAsync(DbCommand command, RepairContext ctx, CancellationToken cancellationToken)
    {
        var deletedRows = 0;

        // Deletes links that have no group key at all; the count is logged only when it is
        // nonzero.
        command.CommandText = "DELETE FROM ReferenceGroup WHERE ReferenceGroup.GroupID IS NULL";
        deletedRows = await command.ExecuteNonQueryAsync(cancellationToken);
        if (deletedRows != 0)
        {
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_ReferenceGroup_GroupNull, deletedRows);
            ctx.Log.AppendLine();
            ctx.Log.AppendLine(ctx.SeparatingLine);
            ctx.FoundIntegrityIssues = true;
        }

        command.CommandText = "DELETE FROM ReferenceGroup WHERE ReferenceGroup.ReferenceID IS NULL";
        deletedRows = await command.ExecuteNonQueryAsync(cancellationToken);
        if (deletedRows != 0)
        {
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_ReferenceGroup_ReferenceNull, deletedRows);
            ctx.Log.AppendLine();
            ctx.Log.AppendLine(ctx.SeparatingLine);
            ctx.FoundIntegrityIssues = true;
        }

        // Group is bracketed because GROUP is an SQL keyword and could not be used unquoted as a
        // table name.
        command.CommandText = ("DELETE FROM ReferenceGroup " +
                              " WHERE NOT EXISTS (SELECT [Group].ID FROM [Group] WHERE [Group].ID = ReferenceGroup.GroupID)");

        // The affected-row count doubles as the number of orphans reported. For example, 4 links
        // to deleted groups give one log entry with the count 4.
        deletedRows = await command.ExecuteNonQueryAsync(cancellationToken);
        if (deletedRows != 0)
        {
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_ReferenceGroup_GroupOrphaned, deletedRows);
            ctx.Log.AppendLine();
            ctx.Log.AppendLine(ctx.SeparatingLine);
            ctx.FoundIntegrityIssues = true;
        }

        // Runs after the Group-orphan delete, so a row missing both its Group and its Reference
        // has already been counted under the Group orphans.
        command.CommandText = ("DELETE FROM ReferenceGroup " +
                              " WHERE NOT EXISTS (SELECT Reference.ID FROM Reference WHERE Reference.ID = ReferenceGroup.ReferenceID)");

        deletedRows = await command.ExecuteNonQueryAsync(cancellationToken);
        if (deletedRows != 0)
        {
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_ReferenceGroup_ReferenceOrphaned, deletedRows);
            ctx.Log.AppendLine();
            ctx.Log.AppendLine(ctx.SeparatingLine);
            ctx.FoundIntegrityIssues = true;
        }
    }

    /// <summary>
    /// Cleans ReferenceKeyword. It deletes NULL keys, then links to a missing Keyword (count only),
    /// then reports and deletes links to a missing Reference. Removing keyword orphans before the
    /// listing means each listed row can show its keyword name.
    /// </summary>
    private static async Task RepairReferenceKeywordsAsync(DbCommand command, RepairContext ctx, CancellationToken cancellationToken)
    {
        var rows = 0;
        var deletedRows = 0;

        // 1) Remove rows with null links first.

        command.CommandText = "DELETE FROM ReferenceKeyword WHERE ReferenceKeyword.KeywordID IS NULL";
        // NULL keys are removed first so that the NOT EXISTS checks below only match keys that
        // have a value but no parent row.
        deletedRows = await command.ExecuteNonQueryAsync(cancellationToken);
        if (deletedRows != 0)
        {
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_ReferenceKeyword_KeywordNull, deletedRows);
            ctx.Log.AppendLine();
            ctx.Log.AppendLine(ctx.SeparatingLine);
            ctx.FoundIntegrityIssues = true;
        }

        command.CommandText = "DELETE FROM ReferenceKeyword WHERE ReferenceKeyword.ReferenceID IS NULL";
        deletedRows = await command.ExecuteNonQueryAsync(cancellationToken);
        if (deletedRows != 0)
        {
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_ReferenceKeyword_ReferenceNull, deletedRows);
            ctx.Log.AppendLine();
            ctx.Log.AppendLine(ctx.SeparatingLine);
            ctx.FoundIntegrityIssues = true;
        }

        // 2) Delete rows whose KeywordID references a missing Keyword.

        command.CommandText = "DELETE FROM ReferenceKeyword WHERE NOT EXISTS (SELECT Keyword.ID FROM Keyword WHERE Keyword.ID = ReferenceKeyword.KeywordID)";
        // Keyword orphans are deleted directly, and only the affected-row count is logged.
        deletedRows = await command.ExecuteNonQueryAsync(cancellationToken);
        if (deletedRows != 0)
        {
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_ReferenceKeyword_KeywordOrphaned, deletedRows);
            ctx.Log.AppendLine();
            ctx.Log.AppendLine(ctx.SeparatingLine);
            ctx.FoundIntegrityIssues = true;
        }

        // 3) Report and delete rows whose ReferenceID references a missing
        //    Reference.

        command.CommandText = "SELECT Count(*) FROM ReferenceKeyword WHERE NOT EXISTS (SELECT Reference.ID FROM Reference WHERE Reference.ID = ReferenceKeyword.ReferenceID)";
        // Counts links to a missing Reference; a zero result skips the whole report section.
        rows = Convert.ToInt32(await command.ExecuteScalarAsync(cancellationToken));
        if (rows != 0)
        {
            ctx.FoundIntegrityIssues = true;
            ctx.Log.AppendLine().AppendLine(ctx.SeparatingLine);
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_ReferenceKeyword_ReferenceOrphaned, rows).AppendLine();
            // The resource key is written into the log through FormatResourceKey, in the same way
            // as the other report sections.
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, FormatResourceKey, "Strings.RepairIntegrity_ReferenceKeyword_ReferenceOrphaned").AppendLine();
            ctx.Log.AppendLine(ctx.SeparatingLine);

            // The LEFT JOIN to Keyword still returns a row if a keyword is gone. Step 2 runs
            // first, so Keyword.Name is normally present here.
            command.CommandText = $"SELECT ReferenceKeyword.ReferenceID, ReferenceKeyword.KeywordID, Keyword.Name " +
                                  $" FROM ReferenceKeyword " +
                                  $" LEFT JOIN Keyword ON ReferenceKeyword.KeywordID = Keyword.ID " +
                                  $" WHERE NOT EXISTS (SELECT Reference.ID FROM Reference WHERE Reference.ID = ReferenceKeyword.ReferenceID) " +
                                  $" ORDER BY ReferenceKeyword.ReferenceID, Keyword.Name";

            // The third column is padded to 72 characters to match the width the keyword name is
            // cut to below.
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, "{0,-38} {1,-38} {2,-72}", MissingReferenceId, "Orphaned KeywordID", "Keyword").AppendLine();

            using (var reader = await command.ExecuteReaderAsync(cancellationToken))
            {
                while (reader.Read())
                {
                    // The keyword name is passed through Truncate with 72, matching the {2,-72}
                    // column width of the header.
                    ctx.Log.AppendFormat(CultureInfo.InvariantCulture, "{0,-38} {1,-38} {2,-72}", reader[0].ToStringSafe(), reader[1].ToStringSafe(), reader[2].ToStringSafe().Truncate(72, true)).AppendLine();
                }
                ctx.Log.AppendLine(ctx.SeparatingLine);
            }

            command.CommandText = ("DELETE FROM ReferenceKeyword " +
                                  " WHERE NOT EXISTS (SELECT Reference.ID FROM Reference WHERE Reference.ID = ReferenceKeyword.ReferenceID)");

            // Removes the same rows the listing showed, by the same NOT EXISTS predicate.
            deletedRows = await command.ExecuteNonQueryAsync(cancellationToken);
        }
    }

    /// <summary>
    /// Cleans ReferenceOrganization in the same three steps as the editor cleanup, with
    /// organizations stored in the Person table and joined through PersonID. NULL keys go first, so
    /// the orphan checks only see keys that have a value.
    /// </summary>
    private static async Task RepairReferenceOrganizationsAsync(DbCommand command, RepairContext ctx, CancellationToken cancellationToken)
    {
        var rows = 0;
        var deletedRows = 0;

        // 1) Remove rows with null links first.

        command.CommandText = "DELETE FROM ReferenceOrganization WHERE ReferenceOrganization.PersonID IS NULL";
        // The affected-row count from this DELETE is logged and, when nonzero, sets the issue
        // flag.
        deletedRows = await command.ExecuteNonQueryAsync(cancellationToken);
        if (deletedRows != 0)
        {
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_ReferenceOrganization_PersonNull, deletedRows);
            ctx.Log.AppendLine();
            ctx.Log.AppendLine(ctx.SeparatingLine);
            ctx.FoundIntegrityIssues = true;
        }

        command.CommandText = "DELETE FROM ReferenceOrganization WHERE ReferenceOrganization.ReferenceID IS NULL";
        deletedRows = await command.ExecuteNonQueryAsync(cancellationToken);
        if (deletedRows != 0)
        {
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_ReferenceOrganization_ReferenceNull, deletedRows);
            ctx.Log.AppendLine();
            ctx.Log.AppendLine(ctx.SeparatingLine);
            ctx.FoundIntegrityIssues = true;
        }

        // 2) Report and delete rows whose PersonID references a missing Person.

        command.CommandText = "SELECT COUNT (*) FROM ReferenceOrganization WHERE NOT EXISTS (SELECT Person.ID FROM Person WHERE Person.ID = ReferenceOrganization.PersonID)";
        // Counts links to a missing Person; the listing and delete below run only when this is
        // nonzero.
        rows = Convert.ToInt32(await command.ExecuteScalarAsync(cancellationToken));
        if (rows != 0)
        {
            ctx.FoundIntegrityIssues = true;
            ctx.Log.AppendLine().AppendLine(ctx.SeparatingLine);
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_ReferenceOrganization_PersonOrphaned, rows).AppendLine();
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, FormatResourceKey, nameof(Strings.RepairIntegrity_ReferenceOrganization_PersonOrphaned)).AppendLine();
            ctx.Log.AppendLine(ctx.SeparatingLine);

            // LEFT JOIN to Reference, so a row whose Reference is also gone still appears, with an
            // empty title.
            command.CommandText = $"SELECT RO.PersonID, RO.ReferenceID, RF.ShortTitle " +
                                  $" FROM ReferenceOrganization RO " +
                                  $" LEFT JOIN Reference RF ON RO.ReferenceID = RF.ID " +
                                  $" WHERE NOT EXISTS (SELECT Person.ID FROM Person WHERE Person.ID = RO.PersonID) " +
                                  $" ORDER BY RO.PersonID";

            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, "{0,-38} {1,-38} {2}", MissingPersonId, ColumnReferenceId, ColumnShortTitle).AppendLine();

            // The reader is disposed before the command text is replaced with the DELETE.
            using (var reader = await command.ExecuteReaderAsync(cancellationToken))
            {
                while (reader.Read())
                {
                    ctx.Log.AppendFormat(CultureInfo.InvariantCulture, "{0,-38} {1,-38} {2}", reader[0].ToStringSafe(), reader[1].ToStringSafe(), reader[2].ToStringSafe()).AppendLine();
                }
                ctx.Log.AppendLine(ctx.SeparatingLine);
            }

            // The predicate matches the count and the listing, so the listed rows are the ones
            // deleted.
            command.CommandText = ("DELETE FROM ReferenceOrganization " +
                                  " WHERE NOT EXISTS (SELECT Person.ID FROM Person WHERE Person.ID = ReferenceOrganization.PersonID)");

            deletedRows = await command.ExecuteNonQueryAsync(cancellationToken);
        }

        // 3) Report and delete rows whose ReferenceID references a missing
        //    Reference.

        command.CommandText = "SELECT COUNT (*) FROM ReferenceOrganization WHERE NOT EXISTS (SELECT Reference.ID FROM Reference WHERE Reference.ID = ReferenceOrganization.ReferenceID)";
        // Runs after the Person-orphan delete, so each remaining row's PersonID matches an
        // existing Person.
        rows = Convert.ToInt32(await command.ExecuteScalarAsync(cancellationToken));
        if (rows != 0)
        {
            ctx.FoundIntegrityIssues = true;
            ctx.Log.AppendLine().AppendLine(ctx.SeparatingLine);
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_ReferenceOrganization_ReferenceOrphaned, rows).AppendLine();
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, FormatResourceKey, nameof(Strings.RepairIntegrity_ReferenceOrganization_ReferenceOrphaned)).AppendLine();
            ctx.Log.AppendLine(ctx.SeparatingLine);

            // Selects the organization's LastName and Abbreviation from Person to identify each
            // orphaned link in the log.
            command.CommandText = ("SELECT RO.ReferenceID, PE.LastName, PE.Abbreviation " +
                                   "FROM ReferenceOrganization RO " +
                                   "LEFT JOIN Person PE " +
                                   "ON RO.PersonID = PE.ID " +
                                   "WHERE NOT EXISTS (SELECT Reference.ID FROM Reference WHERE Reference.ID = RO.ReferenceID) " +
                                   "ORDER BY RO.ReferenceID, PE.LastName, PE.FirstName, PE.MiddleName");

            // Header column widths match the row format below: 38, 38 and 15 characters.
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, "{0,-38} {1,-38} {2,-15}", MissingReferenceId, "Organization LastName", "Abbreviation").AppendLine();

            using (var reader = await command.ExecuteReaderAsync(cancellationToken))
            {
                while (reader.Read())
                {
                    ctx.Log.AppendFormat(CultureInfo.InvariantCulture, "{0,-38} {1,-38} {2,-15}", reader[0].ToStringSafe(), reader[1].ToStringSafe(), reader[2].ToStringSafe()).AppendLine();
                }
                ctx.Log.AppendLine(ctx.SeparatingLine);
            }

            command.CommandText = ("DELETE FROM ReferenceOrganization " +
                                  " WHERE NOT EXISTS (SELECT Reference.ID FROM Reference WHERE Reference.ID = ReferenceOrganization.ReferenceID)");

            deletedRows = await command.ExecuteNonQueryAsync(cancellationToken);
        }
    }

    /// <summary>
    /// Cleans ReferenceOthersInvolved by deleting NULL keys, then Person orphans, then Reference
    /// orphans, and logs only a count for each step. No rows are listed.
    /// </summary>
    private static async Task RepairReferenceOthersInvolvedAsync(DbCommand command, RepairContext ctx, CancellationToken cancellationToken)
    {
        var deletedRows = 0;

        command.CommandText = "DELETE FROM ReferenceOthersInvolved WHERE ReferenceOthersInvolved.PersonID IS NULL";
        // Deletes links with a NULL PersonID; a nonzero count is logged and sets the issue flag.
        deletedRows = await command.ExecuteNonQueryAsync(cancellationToken);
        if (deletedRows != 0)
        {
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_ReferenceOthersInvolved_PersonNull, deletedRows);
            ctx.Log.AppendLine();
            ctx.Log.AppendLine(ctx.SeparatingLine);
            ctx.FoundIntegrityIssues = true;
        }

        command.CommandText = "DELETE FROM ReferenceOthersInvolved WHERE ReferenceOthersInvolved.ReferenceID IS NULL";
        deletedRows = await command.ExecuteNonQueryAsync(cancellationToken);
        if (deletedRows != 0)
        {
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_ReferenceOthersInvolved_ReferenceNull, deletedRows);
            ctx.Log.AppendLine();
            ctx.Log.AppendLine(ctx.SeparatingLine);
            ctx.FoundIntegrityIssues = true;
        }

        // Because NULL PersonIDs were removed just before, this DELETE only counts links whose
        // non-NULL PersonID has no Person row.
        command.CommandText = ("DELETE FROM ReferenceOthersInvolved " +
                              " WHERE NOT EXISTS (SELECT Person.ID FROM Person WHERE Person.ID = ReferenceOthersInvolved.PersonID)");

        deletedRows = await command.ExecuteNonQueryAsync(cancellationToken);
        if (deletedRows != 0)
        {
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_ReferenceOthersInvolved_PersonOrphaned, deletedRows);
            ctx.Log.AppendLine();
            ctx.Log.AppendLine(ctx.SeparatingLine);
            ctx.FoundIntegrityIssues = true;
        }

        // Runs last, so a row missing both parents was already removed and counted by the Person
        // step.
        command.CommandText = ("DELETE FROM ReferenceOthersInvolved " +
                              " WHERE NOT EXISTS (SELECT Reference.ID FROM Reference WHERE Reference.ID = ReferenceOthersInvolved.ReferenceID)");

        deletedRows = await command.ExecuteNonQueryAsync(cancellationToken);
        if (deletedRows != 0)
        {
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_ReferenceOthersInvolved_ReferenceOrphaned, deletedRows);
            ctx.Log.AppendLine();
            ctx.Log.AppendLine(ctx.SeparatingLine);
            ctx.FoundIntegrityIssues = true;
        }
    }

    /// <summary>
    /// Cleans ReferencePublisher. It deletes NULL keys, then reports and deletes Publisher orphans
    /// with a per-row listing, then deletes Reference orphans with a count only.
    /// </summary>
    private static async Task RepairReferencePublishersAsync(DbCommand command, RepairContext ctx, CancellationToken cancellationToken)
    {
        var rows = 0;
        var deletedRows = 0;

        // 1) Remove rows with null links first.

        command.CommandText = "DELETE FROM ReferencePublisher WHERE ReferencePublisher.PublisherID IS NULL";
        // Deletes links with a NULL PublisherID; a nonzero count is logged and sets the issue
        // flag.
        deletedRows = await command.ExecuteNonQueryAsync(cancellationToken);
        if (deletedRows != 0)
        {
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_ReferencePublisher_PublisherNull, deletedRows);
            ctx.Log.AppendLine();
            ctx.Log.AppendLine(ctx.SeparatingLine);
            ctx.FoundIntegrityIssues = true;
        }

        command.CommandText = "DELETE FROM ReferencePublisher WHERE ReferencePublisher.ReferenceID IS NULL";
        deletedRows = await command.ExecuteNonQueryAsync(cancellationToken);
        if (deletedRows != 0)
        {
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_ReferencePublisher_ReferenceNull, deletedRows);
            ctx.Log.AppendLine();
            ctx.Log.AppendLine(ctx.SeparatingLine);
            ctx.FoundIntegrityIssues = true;
        }

        // 2) Report and delete rows whose PublisherID references a missing
        //    Publisher.

        command.CommandText = ("SELECT COUNT (*) FROM ReferencePublisher WHERE NOT EXISTS (SELECT Publisher.ID FROM Publisher WHERE Publisher.ID = ReferencePublisher.PublisherID)");
        // Counts links whose PublisherID has no Publisher row; zero skips the listing and the
        // delete.
        rows = Convert.ToInt32(await command.ExecuteScalarAsync(cancellationToken));
        if (rows != 0)
        {
            ctx.FoundIntegrityIssues = true;
            ctx.Log.AppendLine().AppendLine(ctx.SeparatingLine);
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_ReferencePublisher_PublisherOrphaned, rows).AppendLine();
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, FormatResourceKey, nameof(Strings.RepairIntegrity_ReferencePublisher_PublisherOrphaned)).AppendLine();
            ctx.Log.AppendLine(ctx.SeparatingLine);

            // The LEFT JOIN returns ShortTitle when the Reference still exists, and DBNull when it
            // does not.
            command.CommandText = ("SELECT RP.PublisherID, RP.ReferenceID, RF.ShortTitle " +
                                  "FROM ReferencePublisher RP " +
                                  "LEFT JOIN Reference RF " +
                                  "ON RP.ReferenceID = RF.ID " +
                                  "WHERE NOT EXISTS (SELECT Publisher.ID FROM Publisher WHERE Publisher.ID = RP.PublisherID) " +
                                  "ORDER BY RP.PublisherID");

            // The first column header is written as literal text here, where the other listings
            // use a shared header value.
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, "{0,-38} {1,-38} {2}", "Missing PublisherID", ColumnReferenceId, ColumnShortTitle).AppendLine();

            using (var reader = await command.ExecuteReaderAsync(cancellationToken))
            {
                while (reader.Read())
                {
                    ctx.Log.AppendFormat(CultureInfo.InvariantCulture, "{0,-38} {1,-38} {2}", reader[0].ToStringSafe(), reader[1].ToStringSafe(), reader[2].ToStringSafe()).AppendLine();
                }
                ctx.Log.AppendLine(ctx.SeparatingLine);
            }

            command.CommandText = ("DELETE FROM ReferencePublisher " +
                                  "WHERE NOT EXISTS(SELECT Publisher.ID FROM Publisher WHERE Publisher.ID = ReferencePublisher.PublisherID)");

            // Deletes exactly the rows matched by the count's NOT EXISTS predicate.
            deletedRows = await command.ExecuteNonQueryAsync(cancellationToken);
        }

        // 3) Delete rows whose ReferenceID references a missing Reference.

        command.CommandText = ("DELETE FROM ReferencePublisher " +
                              "WHERE NOT EXISTS (SELECT Reference.ID FROM Reference WHERE Reference.ID = ReferencePublisher.ReferenceID)");

        // Runs after the Publisher cleanup, so a row missing both its Publisher and its Reference
        // is not counted again in this total.
        deletedRows = await command.ExecuteNonQueryAsync(cancellationToken);
        if (deletedRows != 0)
        {
            ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_ReferencePublisher_ReferenceOrphaned, deletedRows);
            ctx.Log.AppendLine();
            ctx.Log.AppendLine(ctx.SeparatingLine);
            ctx.FoundIntegrityIssues = true;
        }
    }

    #endregion
}
