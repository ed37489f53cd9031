/*
 * Runs a fixed series of SQL checks and repairs on the Reference table and its link tables
 * (ReferenceAuthor, ReferenceCategory, ReferenceCollaborator) in a Citavi project database. Every
 * method reuses the one DbCommand it is given, rewriting CommandText before each statement, so any
 * parameters must be cleared before the next statement runs. Most checks follow one pattern: clear
 * or delete rows whose key is NULL or empty, then count rows that point at a missing parent row.
 * When that count is not zero, the method sets ctx.FoundIntegrityIssues, writes a message, its
 * resource key name and a fixed-width table of the affected rows to ctx.Log, and then nulls or
 * deletes those links. Only the reference-level method also shortens over-long titles and resets
 * reference types that are not in ReferenceType.GetReferenceTypes() to 'Unknown'.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Persistence
{
	/// <summary>
	/// Provides static tools to change & repair a Citavi Project.
	/// </summary>
	public static partial class DatabaseTool
	{
		#region Private and internal Methods

		/// <summary>
		/// Repairs orphaned references.
		/// <remarks>
		/// Orphaned references are references that are no longer associated with 
		/// the right sets of records within the library.
		/// </remarks>
		/// </summary>
		/// <param name="command">The <see cref="DbCommand"/> to use.</param>
		/// <param name="ctx">The current <see cref="RepairContext"/> context.</param>
		/// <param name="cancellationToken">The <see cref="CancellationToken"/>.</param>
		/// <returns>A Task.</returns>
		private static async Task RepairReferencesAsync(DbCommand command, RepairContext ctx, CancellationToken cancellationToken)
		{
			var count = 0;

			// 663 400 257 Repair/Cleanup reference ShortTitles >= 257
			command.CommandText = @"select ID, ShortTitle from Reference where length(ShortTitle) > 256";

			// Rows are collected into a list first, so the reader is closed by its using block
			// before the same command is switched to UPDATE and run once per row.
			var referenceStubs = new List<(Guid Guid, string ShortTitle)>();
			using (var reader = await command.ExecuteReaderAsync(cancellationToken))
			{
				while (reader.Read())
				{
					referenceStubs.Add((reader.GetGuid(0), reader.GetString(1)));
				}
			}

			// When no title is too long, the update is skipped and no parameters are added to the
			// shared command.
			if (referenceStubs.Any())
			{
				command.CommandText = $@"update reference set ShortTitle = @ShortTitle where ID = @ID";
				// The cast requires the command to be a SQLiteCommand and throws
				// InvalidCastException for any other provider. The parameters are created once,
				// and only their values change on each pass of the loop.
				var paramGuid = ((SQLiteCommand)command).Parameters.Add("@ID", DbType.Guid);
				var paramValue = ((SQLiteCommand)command).Parameters.Add("@ShortTitle", DbType.String);

				foreach (var stub in referenceStubs)
				{
					paramGuid.Value = stub.Guid;
					// The query selected only values whose SQLite length is over 256, so the
					// string has enough characters for this Substring. For example, a
					// 300-character short title keeps its first 256 characters.
					paramValue.Value = stub.ShortTitle.Substring(0, 256);
					command.ExecuteNonQuery();
				}
				// The command is reused for every later statement, so @ID and @ShortTitle must not
				// stay attached to it.
				command.Parameters.Clear();
			}

			// 663 400 1000 Repair/Cleanup reference titles >= 1000
			// There are some very long titles in the wild.
			command.CommandText = @"select ID, Title from Reference where length(Title) > 1000";

			// The same list is reused for the Title pass, so in this pass the tuple field named
			// ShortTitle holds the Title column.
			referenceStubs.Clear();
			using (var reader = await command.ExecuteReaderAsync(cancellationToken))
			{
				while (reader.Read())
				{
					referenceStubs.Add((reader.GetGuid(0), reader.GetString(1)));
				}
			}

			if (referenceStubs.Any())
			{
				command.CommandText = $@"update reference set Title = @Title where ID = @ID";
				var paramGuid = ((SQLiteCommand)command).Parameters.Add("@ID", DbType.Guid);
				var paramValue = ((SQLiteCommand)command).Parameters.Add("@Title", DbType.String);

				foreach (var stub in referenceStubs)
				{
					paramGuid.Value = stub.Guid;
					// stub.ShortTitle is the Title read just above. For example, a 1200-character
					// title is cut to its first 1000 characters.
					paramValue.Value = stub.ShortTitle.Substring(0, 1000);
					command.ExecuteNonQuery();
				}
				// Clearing the parameters again leaves the command free of parameters for the
				// literal SQL statements that follow.
				command.Parameters.Clear();
			}

			// Builds an SQL IN list of quoted type ids, one entry per known reference type. For
			// example, ids X and Y give 'X', 'Y'. The ids are put into the SQL text directly
			// rather than passed as parameters.
			var allReferenceTypes = string.Join(", ", ReferenceType.GetReferenceTypes().Select((item) => $"'{item.ReferenceTypeId}'"));

			// 3947 1011 Repair/Cleanup reference 
			command.CommandText = $@"SELECT COUNT (*) FROM Reference WHERE ReferenceType IS NULL OR ReferenceType = '' OR ReferenceType NOT IN ({allReferenceTypes})";
			// COUNT(*) comes back as an object, and Convert.ToInt32 turns it into the number of
			// references with a NULL, empty or unknown type.
			count = Convert.ToInt32(await command.ExecuteScalarAsync(cancellationToken));
			if (count != 0)
			{
				ctx.FoundIntegrityIssues = true;
				ctx.Log.AppendLine().AppendLine(ctx.SeparatingLine);
				// Writes the localized message with the count, then the name of its resource key
				// through FormatResourceKey, so a log entry can be traced back to its string.
				ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_Reference_InvalidReferenceType, count).AppendLine();
				ctx.Log.AppendFormat(CultureInfo.InvariantCulture, FormatResourceKey, nameof(Strings.RepairIntegrity_Reference_InvalidReferenceType)).AppendLine();
				ctx.Log.AppendLine(ctx.SeparatingLine);

				// Uses the same WHERE clause as the count, so the table lists exactly the rows
				// that were counted.
				command.CommandText = $@"SELECT ID, ShortTitle, ReferenceType FROM Reference WHERE ReferenceType IS NULL OR ReferenceType = '' OR ReferenceType NOT IN ({allReferenceTypes})";
				// Each column is left-aligned and padded to 38 characters. A GUID string is 36
				// characters long, so two spaces of padding keep the columns aligned.
				ctx.Log.AppendFormat(CultureInfo.InvariantCulture, "{0,-38} {1,-38} {2, -38}", ColumnReferenceId, ColumnShortTitle, "ReferenceType").AppendLine();
				using (var reader = await command.ExecuteReaderAsync(cancellationToken))
				{
					while (reader.Read())
					{
						ctx.Log.AppendFormat(CultureInfo.InvariantCulture, "{0,-38} {1,-38} {2, -38}", reader[0].ToStringSafe(), reader[1].ToStringSafe(), reader[2].ToStringSafe()).AppendLine();
					}
					ctx.Log.AppendLine(ctx.SeparatingLine);
				}

				// The update must come after the listing: once the type is changed, these rows no
				// longer match the WHERE clause and could not be listed.
				command.CommandText = $@"UPDATE Reference SET ReferenceType = 'Unknown' WHERE ReferenceType IS NULL OR ReferenceType = '' OR ReferenceType NOT IN ({allReferenceTypes})";
				await command.ExecuteNonQueryAsync(cancellationToken);
			}
		}

		/// <summary>
		/// Repairs orphaned reference associations with periodicals.
		/// <remarks>
		/// Orphaned associations are associations between a record and a periodical that no longer exist.
		/// </remarks>
		/// </summary>
		/// <param name="command">The <see cref="DbCommand"/> to use.</param>
		/// <param name="ctx">The current <see cref="RepairContext"/> context.</param>
		/// <param name="cancellationToken">The <see cref="CancellationToken"/>.</param>
		/// <returns>A Task.</returns>
		private static async Task RepairReferencePeriodicalsAsync(DbCommand command, RepairContext ctx, CancellationToken cancellationToken)
		{
			var count = 0;

			// Interpolating Guid.Empty produces its default string form, so the next statement can
			// compare PeriodicalID against that text.
			var emptyGuid = $"{Guid.Empty}";

			//664
			// Repair/Cleanup empty periodical reference
			command.CommandText = $@"UPDATE Reference SET PeriodicalID = NULL WHERE PeriodicalID = '' OR PeriodicalID = '{emptyGuid}'";
			await command.ExecuteNonQueryAsync(cancellationToken);

			//4843
			// Repair/Cleanup periodical reference
			command.CommandText = @"SELECT Count(*) FROM Reference WHERE NOT Reference.PeriodicalID IS NULL AND NOT EXISTS (SELECT Periodical.ID FROM Periodical WHERE Periodical.ID = Reference.PeriodicalID)";
			// Counts references whose non-NULL PeriodicalID has no matching Periodical row.
			count = Convert.ToInt32(await command.ExecuteScalarAsync(cancellationToken));
			if (count != 0)
			{
				ctx.FoundIntegrityIssues = true;

				ctx.Log.AppendLine().AppendLine(ctx.SeparatingLine);
				ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_Reference_PeriodicalNonExistent, count).AppendLine();
				ctx.Log.AppendFormat(CultureInfo.InvariantCulture, FormatResourceKey, nameof(Strings.RepairIntegrity_Reference_PeriodicalNonExistent)).AppendLine();
				ctx.Log.AppendLine(ctx.SeparatingLine);

				// Sorting by PeriodicalID groups the references that share the same missing
				// periodical together in the log.
				command.CommandText = $@"SELECT PeriodicalID, ID, ShortTitle FROM Reference WHERE NOT PeriodicalID IS NULL AND NOT EXISTS (SELECT PeriodicalID FROM Periodical WHERE Periodical.ID = Reference .PeriodicalID) ORDER BY PeriodicalID, ShortTitle";
				ctx.Log.AppendFormat(CultureInfo.InvariantCulture, "{0,-38} {1,-38} {2}", "Missing PeriocidalID", ColumnReferenceId, ColumnShortTitle).AppendLine();
				using (var reader = await command.ExecuteReaderAsync(cancellationToken))
				{
					while (reader.Read())
					{
						ctx.Log.AppendFormat(CultureInfo.InvariantCulture, "{0,-38} {1,-38} {2}", reader[0].ToStringSafe(), reader[1].ToStringSafe(), reader[2].ToStringSafe()).AppendLine();
					}
					ctx.Log.AppendLine(ctx.SeparatingLine);
				}

				// The references themselves are kept; only their dangling periodical link is set
				// to NULL.
				command.CommandText = @"UPDATE Reference SET PeriodicalID = NULL WHERE NOT Reference.PeriodicalID IS NULL AND NOT EXISTS (SELECT Periodical.ID FROM Periodical WHERE Periodical.ID = Reference.PeriodicalID)";
				await command.ExecuteNonQueryAsync(cancellationToken);
			}
		}

		/// <summary>
		/// Repairs orphaned reference associations with series titles.
		/// <remarks>
		/// Orphaned associations are associations between a record and a series title that no longer exist.
		/// </remarks>
		/// </summary>
		/// <param name="command">The <see cref="DbCommand"/> to use.</param>
		/// <param name="ctx">The current <see cref="RepairContext"/> context.</param>
		/// <param name="cancellationToken">The <see cref="CancellationToken"/>.</param>
		private static async Task RepairReferenceSeriesTitlesAsync(DbCommand command, RepairContext ctx, CancellationToken cancellationToken)
		{
			var count = 0;

			//664
			// Repair/Cleanup empty SeriesTitle reference
			command.CommandText = @"UPDATE Reference SET SeriesTitleID = NULL WHERE SeriesTitleID = ''";
			await command.ExecuteNonQueryAsync(cancellationToken);

			// 5066
			// Repair/Cleanup SeriesTitle reference
			command.CommandText = @"SELECT Count(*) FROM Reference WHERE NOT Reference.SeriesTitleID IS NULL AND NOT EXISTS (SELECT SeriesTitle.ID FROM SeriesTitle WHERE SeriesTitle.ID = Reference.SeriesTitleID)";
			count = Convert.ToInt32(await command.ExecuteScalarAsync(cancellationToken));
			if (count != 0)
			{
				ctx.FoundIntegrityIssues = true;

				ctx.Log.AppendLine().AppendLine(ctx.SeparatingLine);
				ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_Reference_SeriesTitleNonExistent, count).AppendLine();
				ctx.Log.AppendFormat(CultureInfo.InvariantCulture, FormatResourceKey, nameof(Strings.RepairIntegrity_Reference_SeriesTitleNonExistent)).AppendLine();
				ctx.Log.AppendLine(ctx.SeparatingLine);

				// Lists the missing SeriesTitleID, the reference id and its short title, grouped
				// by the missing id.
				command.CommandText = $@"SELECT SeriesTitleID, ID, ShortTitle FROM Reference WHERE NOT SeriesTitleID IS NULL AND NOT EXISTS (SELECT SeriesTitle.ID FROM SeriesTitle WHERE SeriesTitle.ID = Reference.SeriesTitleID) ORDER BY SeriesTitleID, ShortTitle";
				ctx.Log.AppendFormat(CultureInfo.InvariantCulture, "{0,-38} {1,-38} {2}", "Missing SeriesTitleID", ColumnReferenceId, ColumnShortTitle).AppendLine();
				using (var reader = await command.ExecuteReaderAsync(cancellationToken))
				{
					while (reader.Read())
					{
						ctx.Log.AppendFormat(CultureInfo.InvariantCulture, "{0,-38} {1,-38} {2}", reader[0].ToStringSafe(), reader[1].ToStringSafe(), reader[2].ToStringSafe()).AppendLine();
					}
					ctx.Log.AppendLine(ctx.SeparatingLine);
				}

				// Clears only the link, using the same condition as the count, so the number of
				// updated rows matches the count that was logged.
				command.CommandText = @"UPDATE Reference SET SeriesTitleID = NULL WHERE NOT Reference.SeriesTitleID IS NULL AND NOT EXISTS (SELECT SeriesTitle.ID FROM SeriesTitle WHERE SeriesTitle.ID = Reference.SeriesTitleID)";
				await command.ExecuteNonQueryAsync(cancellationToken);
			}
		}

		/// <summary>
		/// Repairs orphaned references authors.
		/// <remarks>
		/// Orphaned references authors are reference authors that are no longer associated with 
		/// the right sets of records or persons within the library.
		/// </remarks>
		/// </summary>
		/// <param name="command">The <see cref="DbCommand"/> to use.</param>
		/// <param name="ctx">The current <see cref="RepairContext"/> context.</param>
		/// <param name="cancellationToken">The <see cref="CancellationToken"/>.</param>
		/// <returns>A Task.</returns>
		private static async Task RepairReferenceAuthorsAsync(DbCommand command, RepairContext ctx, CancellationToken cancellationToken)
		{
			var count = 0;
			var deletedCount = 0;

			//4473 4481
			// Repair/Cleanup reference author
			command.CommandText = "DELETE FROM ReferenceAuthor WHERE ReferenceAuthor.PersonID IS NULL";
			// ExecuteNonQueryAsync returns the number of deleted rows, and that number is what
			// gets logged.
			deletedCount = await command.ExecuteNonQueryAsync(cancellationToken);
			if (deletedCount != 0)
			{
				// The two NULL-key deletions log only a message and a separator, without a table
				// of the deleted rows.
				ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_ReferenceAuthor_PersonNull, deletedCount);
				ctx.Log.AppendLine();
				ctx.Log.AppendLine(ctx.SeparatingLine);
				ctx.FoundIntegrityIssues = true;
			}

			//978 985
			// Repair/Cleanup reference author
			command.CommandText = "DELETE FROM ReferenceAuthor WHERE ReferenceAuthor.ReferenceID IS NULL";
			deletedCount = await command.ExecuteNonQueryAsync(cancellationToken);
			if (deletedCount != 0)
			{
				ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_ReferenceAuthor_ReferenceNull, deletedCount);
				ctx.Log.AppendLine();
				ctx.Log.AppendLine(ctx.SeparatingLine);
				ctx.FoundIntegrityIssues = true;
			}

			//4453
			// Repair/Cleanup reference author
			command.CommandText = "SELECT COUNT (*) FROM ReferenceAuthor WHERE NOT EXISTS (SELECT Person.ID FROM Person WHERE Person.ID = ReferenceAuthor.PersonID)";
			count = Convert.ToInt32(await command.ExecuteScalarAsync(cancellationToken));
			if (count != 0)
			{
				ctx.FoundIntegrityIssues = true;

				ctx.Log.AppendLine().AppendLine(ctx.SeparatingLine);
				ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_ReferenceAuthor_PersonOrphaned, count).AppendLine();
				ctx.Log.AppendFormat(CultureInfo.InvariantCulture, FormatResourceKey, nameof(Strings.RepairIntegrity_ReferenceAuthor_PersonOrphaned)).AppendLine();
				ctx.Log.AppendLine(ctx.SeparatingLine);

				// LEFT JOIN keeps an orphaned link in the listing even when its reference is also
				// missing; the short title column is then empty.
				command.CommandText = "SELECT RA.PersonID, RA.ReferenceID, RF.ShortTitle  " +
						 "FROM ReferenceAuthor RA " +
						 "LEFT JOIN Reference RF " +
						 "ON RA.ReferenceID = RF.ID " +
						 "WHERE NOT EXISTS " +
						 "(SELECT Person.ID FROM Person WHERE Person.ID = RA.PersonID) " +
						 "ORDER BY RA.PersonID";

				// MissingPersonId, ColumnReferenceId and ColumnShortTitle are header texts used
				// for the three columns of the table.
				ctx.Log.AppendFormat(CultureInfo.InvariantCulture, "{0,-38} {1,-38} {2}", MissingPersonId, ColumnReferenceId, ColumnShortTitle).AppendLine();
				using (var reader = await command.ExecuteReaderAsync(cancellationToken))
				{
					while (reader.Read())
					{
						ctx.Log.AppendFormat(CultureInfo.InvariantCulture, "{0,-38} {1,-38} {2}", reader[0].ToStringSafe(), reader[1].ToStringSafe(), reader[2].ToStringSafe()).AppendLine();
					}
					ctx.Log.AppendLine(ctx.SeparatingLine);
				}

				// Deletes the listed author links, using the same condition as the count and the
				// listing.
				command.CommandText = "DELETE FROM ReferenceAuthor WHERE NOT EXISTS (SELECT Person.ID FROM Person WHERE Person.ID = ReferenceAuthor.PersonID)";
				deletedCount = await command.ExecuteNonQueryAsync(cancellationToken);
			}

			//4453
			// Repair/Cleanup reference author
			command.CommandText = "SELECT COUNT (*) FROM ReferenceAuthor WHERE NOT EXISTS (SELECT Reference.ID FROM Reference WHERE Reference.ID = ReferenceAuthor.ReferenceID)";
			count = Convert.ToInt32(await command.ExecuteScalarAsync(cancellationToken));
			if (count != 0)
			{
				ctx.FoundIntegrityIssues = true;

				ctx.Log.AppendLine().AppendLine(ctx.SeparatingLine);
				ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_ReferenceAuthor_ReferenceOrphaned, count).AppendLine();
				ctx.Log.AppendFormat(CultureInfo.InvariantCulture, FormatResourceKey, nameof(Strings.RepairIntegrity_ReferenceAuthor_ReferenceOrphaned)).AppendLine();
				ctx.Log.AppendLine(ctx.SeparatingLine);

				// LEFT JOIN Person keeps each orphaned link in the listing even if no person row
				// matches. The sort groups rows by the missing reference, then by name.
				command.CommandText = "SELECT RA.ReferenceID, PE.LastName, PE.FirstName, PE.MiddleName " +
						 "FROM ReferenceAuthor RA " +
						 "LEFT JOIN Person PE " +
						 "ON RA.PersonID = PE.ID " +
						 "WHERE NOT EXISTS " +
						 "(SELECT Reference.ID FROM Reference WHERE Reference.ID = RA.ReferenceID) " +
						 "ORDER BY RA.ReferenceID, PE.LastName, PE.FirstName, PE.MiddleName";

				// Four format arguments are passed as an explicit object array. The name columns
				// are padded to 15 characters.
				ctx.Log.AppendFormat(CultureInfo.InvariantCulture, "{0,-38} {1,-38} {2,-15} {3,-15}", new object[] { MissingReferenceId, "Author LastName", "FirstName", "MiddleName" }).AppendLine();
				using (var reader = await command.ExecuteReaderAsync(cancellationToken))
				{
					while (reader.Read())
					{
						ctx.Log.AppendFormat(CultureInfo.InvariantCulture, "{0,-38} {1,-38} {2,-15} {3,-15}", new object[] { reader[0].ToStringSafe(), reader[1].ToStringSafe(), reader[2].ToStringSafe(), reader[3].ToStringSafe() }).AppendLine();
					}
					ctx.Log.AppendLine(ctx.SeparatingLine);
				}

				// Removes the author links that point at references that no longer exist.
				command.CommandText = "DELETE FROM ReferenceAuthor WHERE NOT EXISTS (SELECT Reference.ID FROM Reference WHERE Reference.ID = ReferenceAuthor.ReferenceID)";
				deletedCount = await command.ExecuteNonQueryAsync(cancellationToken);
			}
		}

		/// <summary>
		/// Repairs orphaned reference categories.
		/// <remarks>
		/// Orphaned categories are reference categories that are no longer associated with 
		/// the right sets of records or categories within the library.
		/// </remarks>
		/// </summary>
		/// <param name="command">The <see cref="DbCommand"/> to use.</param>
		/// <param name="ctx">The current <see cref="RepairContext"/> context.</param>
		/// <param name="cancellationToken">The <see cref="CancellationToken"/>.</param>
		private static async Task RepairReferenceCategoriesAsync(DbCommand command, RepairContext ctx, CancellationToken cancellationToken)
		{
			var count = 0;
			var deletedCount = 0;

			//3906
			// Repair/Cleanup reference category
			command.CommandText = "DELETE FROM ReferenceCategory WHERE ReferenceCategory.CategoryID IS NULL";
			deletedCount = await command.ExecuteNonQueryAsync(cancellationToken);
			if (deletedCount != 0)
			{
				ctx.FoundIntegrityIssues = true;
				ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_ReferenceCategory_CategoryNull, deletedCount);
				ctx.Log.AppendLine();
				ctx.Log.AppendLine(ctx.SeparatingLine);
			}

			//3916
			// Repair/Cleanup reference category
			command.CommandText = "DELETE FROM ReferenceCategory WHERE ReferenceCategory.ReferenceID IS NULL";
			deletedCount = await command.ExecuteNonQueryAsync(cancellationToken);
			if (deletedCount != 0)
			{
				ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_ReferenceCategory_ReferenceNull, deletedCount);
				ctx.Log.AppendLine();
				ctx.Log.AppendLine(ctx.SeparatingLine);
				ctx.FoundIntegrityIssues = true;
			}

			//3804
			// Repair/Cleanup reference category
			command.CommandText = "SELECT COUNT (*) FROM ReferenceCategory WHERE NOT EXISTS (SELECT Category.ID FROM Category WHERE Category.ID = ReferenceCategory.CategoryID)";
			count = Convert.ToInt32(await command.ExecuteScalarAsync(cancellationToken));
			if (count != 0)
			{
				ctx.FoundIntegrityIssues = true;

				ctx.Log.AppendLine().AppendLine(ctx.SeparatingLine);
				ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_ReferenceCategory_CategoryOrphaned, count).AppendLine();
				ctx.Log.AppendFormat(CultureInfo.InvariantCulture, FormatResourceKey, nameof(Strings.RepairIntegrity_ReferenceCategory_CategoryOrphaned)).AppendLine();
				ctx.Log.AppendLine(ctx.SeparatingLine);

				// LEFT JOIN Reference adds the short title when the reference still exists. Rows
				// are grouped by the missing CategoryID.
				command.CommandText = "SELECT  RC.CategoryID, RC.ReferenceID, RF.ShortTitle " +
						 "FROM ReferenceCategory RC " +
						 "LEFT JOIN Reference RF " +
						 "ON RC.ReferenceID = RF.ID " +
						 "WHERE NOT EXISTS " +
						 "(SELECT Category.ID FROM Category WHERE Category.ID = RC.CategoryID) " +
						 "ORDER BY RC.CategoryID";

				ctx.Log.AppendFormat(CultureInfo.InvariantCulture, "{0,-38} {1,-38} {2}", "Missing CategoryID", ColumnReferenceId, ColumnShortTitle).AppendLine();
				using (var reader = await command.ExecuteReaderAsync(cancellationToken))
				{
					while (reader.Read())
					{
						ctx.Log.AppendFormat(CultureInfo.InvariantCulture, "{0,-38} {1,-38} {2}", reader[0].ToStringSafe(), reader[1].ToStringSafe(), reader[2].ToStringSafe()).AppendLine();
					}
					ctx.Log.AppendLine(ctx.SeparatingLine);
				}

				// Deletes the links to missing categories before the reference check runs, so the
				// next count does not include them.
				command.CommandText = "DELETE FROM ReferenceCategory WHERE NOT EXISTS (SELECT Category.ID FROM Category WHERE Category.ID = ReferenceCategory.CategoryID)";
				deletedCount = await command.ExecuteNonQueryAsync(cancellationToken);
			}

			//3806
			// Repair/Cleanup reference category
			command.CommandText = "SELECT Count(*) FROM ReferenceCategory RC WHERE NOT RC.ReferenceID IS NULL AND NOT EXISTS (SELECT Reference.ID FROM Reference WHERE Reference.ID = RC.ReferenceID)";
			count = Convert.ToInt32(await command.ExecuteScalarAsync(cancellationToken));
			if (count != 0)
			{
				ctx.FoundIntegrityIssues = true;

				ctx.Log.AppendLine().AppendLine(ctx.SeparatingLine);
				ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_ReferenceCategory_ReferenceOrphaned, count).AppendLine();
				ctx.Log.AppendFormat(CultureInfo.InvariantCulture, FormatResourceKey, nameof(Strings.RepairIntegrity_ReferenceCategory_ReferenceOrphaned)).AppendLine();
				ctx.Log.AppendLine(ctx.SeparatingLine);

				// Lists the missing reference id, the category id and the category name, found
				// through LEFT JOIN Category.
				command.CommandText = "SELECT RC.ReferenceID, RC.CategoryID, CY.Name " +
						 "FROM ReferenceCategory RC " +
						 "LEFT JOIN Category CY " +
						 "ON RC.CategoryID = CY.ID " +
						 "WHERE NOT RC.ReferenceID IS NULL " +
						 "AND NOT RC.CategoryID IS NULL " +
						 "AND NOT EXISTS " +
						 "(SELECT Reference.ID FROM Reference WHERE Reference.ID = RC.ReferenceID) " +
						 "ORDER BY ReferenceID";

				ctx.Log.AppendFormat(CultureInfo.InvariantCulture, "{0,-38} {1,-38} {2,-50}", MissingReferenceId, "Orphaned CategoryID", "CategoryName").AppendLine();
				using (var reader = await command.ExecuteReaderAsync(cancellationToken))
				{
					while (reader.Read())
					{
						// The category name goes through Truncate with a limit of 50 so that it
						// fits the 50-wide third column.
						ctx.Log.AppendFormat(CultureInfo.InvariantCulture, "{0,-38} {1,-38} {2,-50}", reader[0].ToStringSafe(), reader[1].ToStringSafe(), reader[2].ToStringSafe().Truncate(50, true)).AppendLine();
					}
					ctx.Log.AppendLine(ctx.SeparatingLine);
				}

				// Removes the category links whose reference is missing, now that they have been
				// logged.
				command.CommandText = "DELETE FROM ReferenceCategory WHERE NOT EXISTS (SELECT Reference.ID FROM Reference WHERE Reference.ID = ReferenceCategory.ReferenceID)";
				deletedCount = await command.ExecuteNonQueryAsync(cancellationToken);
			}
		}

		/// <summary>
		/// Repairs orphaned reference collaborators.
		/// <remarks>
		/// Orphaned references collaborators are reference collaborators that are no longer associated with
		/// the right sets of records or persons within the library.
		/// </remarks>
		/// </summary>
		/// <param name="command">The <see cref="DbCommand"/> to use.</param>
		/// <param name="ctx">The current <see cref="RepairContext"/> context.</param>
		/// <param name="cancellationToken">The <see cref="CancellationToken"/>.</param>
		private static async Task RepairReferenceCollaboratorsAsync(DbCommand command, RepairContext ctx, CancellationToken cancellationToken)
		{
			// Unlike the author and category repairs, each collaborator step deletes rows straight
			// away and logs only the number of deleted rows, with no table of affected rows.
			var deletedCount = 0;

			//4503
			// Repair/Cleanup reference collaborator
			command.CommandText = "DELETE FROM ReferenceCollaborator WHERE ReferenceCollaborator.PersonID IS NULL";
			deletedCount = await command.ExecuteNonQueryAsync(cancellationToken);
			if (deletedCount != 0)
			{
				ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_ReferenceCollaborator_PersonNull, deletedCount);
				ctx.Log.AppendLine();
				ctx.Log.AppendLine(ctx.SeparatingLine);
				ctx.FoundIntegrityIssues = true;
			}

			// 1017
			// Repair/Cleanup reference collaborator
			command.CommandText = "DELETE FROM ReferenceCollaborator WHERE ReferenceCollaborator.ReferenceID IS NULL";
			deletedCount = await command.ExecuteNonQueryAsync(cancellationToken);
			if (deletedCount != 0)
			{
				ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_ReferenceCollaborator_ReferenceNull, deletedCount);
				ctx.Log.AppendLine();
				ctx.Log.AppendLine(ctx.SeparatingLine);
				ctx.FoundIntegrityIssues = true;
			}

			//4485
			// Repair/Cleanup reference collaborator
			command.CommandText = "DELETE FROM ReferenceCollaborator WHERE NOT EXISTS (SELECT Person.ID FROM Person WHERE Person.ID = ReferenceCollaborator.PersonID)";
			deletedCount = await command.ExecuteNonQueryAsync(cancellationToken);
			if (deletedCount != 0)
			{
				ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_ReferenceCollaborator_PersonOrphaned, deletedCount);
				ctx.Log.AppendLine();
				ctx.Log.AppendLine(ctx.SeparatingLine);
				ctx.FoundIntegrityIssues = true;
			}

			//4476
			// Repair/Cleanup reference collaborator
			command.CommandText = "DELETE FROM ReferenceCollaborator WHERE NOT EXISTS (SELECT Reference.ID FROM Reference WHERE Reference.ID = ReferenceCollaborator.ReferenceID)";
			deletedCount = await command.ExecuteNonQueryAsync(cancellationToken);
			if (deletedCount != 0)
			{
				ctx.Log.AppendFormat(CultureInfo.InvariantCulture, Strings.RepairIntegrity_ReferenceCollaborator_ReferenceOrphaned, deletedCount);
				ctx.Log.AppendLine();
				ctx.Log.AppendLine(ctx.SeparatingLine);
				ctx.FoundIntegrityIssues = true;
			}
		}

		#endregion
	}
}
