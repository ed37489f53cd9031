/*
 * Repairs field values in a Citavi project's SQLite tables during conversion and provides helpers
 * for trigger handling and schema checks. Each correction method reads the affected rows into an
 * in-memory collection, closes the reader, and then reuses the same DbCommand for per-row INSERT
 * or UPDATE statements with rebound parameters. Location rows are created or marked as mirrors of
 * a reference's PubMed ID and DOI. Combined "initials plus date" text fields are split into
 * separate name and timestamp columns, and two StatuteOrRegulation columns swap their values.
 * DropTriggers returns the SQL of the triggers it removes so that RestoreTriggers can recreate
 * them afterwards.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Logging;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.Persistence
{
    internal static partial class ProjectConverter
    {
        /// <summary>
        /// Creates Location rows that mirror each reference's PubMed ID and DOI, unless a matching
        /// DOI location already exists. In that case the existing row is marked as the mirror
        /// instead. The caller's command text and parameters are overwritten at every stage.
        /// </summary>
        private static async Task CorrectLocationMirrors(DbCommand command)
        {
            // Maps reference ID to raw PubMedId text. Add throws if a reference ID is returned
            // twice.
            Dictionary<string, string> pubMedIds = new Dictionary<string, string>();
            command.CommandText = @"SELECT ID, PubMedId FROM Reference WHERE PubMedId NOT NULL";
            using (var reader = await command.ExecuteReaderAsync())
            {
                while (reader.Read())
                {
                    pubMedIds.Add(reader[0].ToString(), reader[1].ToString());
                }
            }

            // Strips every non-digit, so a stored value such as "PMID: 12345" becomes the address
            // "12345".
            var pubMedRegex = new Regex(@"\D");
            // Without any PubMed IDs, the insert statement and its parameters are not prepared at
            // all.
            if (pubMedIds.Count > 0)
            {
                command.CommandText = @"INSERT INTO Location ( ID,  Address,  AddressInfo,  CallNumber,  LibraryID,  LocationType,  MirrorsReferencePropertyId,  Notes,  PreviewBehaviour,  ReferenceID,  RecordVersion ) VALUES ( @ID, @Address, @AddressInfo, @CallNumber, @LibraryID, @LocationType, @MirrorsReferencePropertyId, @Notes, @PreviewBehaviour, @ReferenceID, @RecordVersion )";
                command.Parameters.Clear();
                var idParameter = DatabaseTool.AddParameterWithValue(command, "@ID", DBNull.Value);
                var addressParameter = DatabaseTool.AddParameterWithValue(command, "@Address", DBNull.Value);
                var addressInfoParameter = DatabaseTool.AddParameterWithValue(command, "@AddressInfo", DBNull.Value);
                var callNumberParameter = DatabaseTool.AddParameterWithValue(command, "@CallNumber", DBNull.Value);
                var libraryIdParameter = DatabaseTool.AddParameterWithValue(command, "@LibraryID", DBNull.Value);
                var locationTypeParameter = DatabaseTool.AddParameterWithValue(command, "@LocationType", DBNull.Value);
                var mirrorsReferencePropertyIdParameter = DatabaseTool.AddParameterWithValue(command, "@MirrorsReferencePropertyId", DBNull.Value);
                var notesParameter = DatabaseTool.AddParameterWithValue(command, "@Notes", DBNull.Value);
                var previewBehaviourParameter = DatabaseTool.AddParameterWithValue(command, "@PreviewBehaviour", DBNull.Value);
                var referenceIdParameter = DatabaseTool.AddParameterWithValue(command, "@ReferenceID", DBNull.Value);
                // RecordVersion is bound once outside the loop because every inserted row gets the
                // same value; only the parameters reassigned below change per row.
                DatabaseTool.AddParameterWithValue(command, "@RecordVersion", "0");
                foreach (var kvp in pubMedIds)
                {
                    // Each row gets a fresh GUID as its ID. The fixed values (AddressInfo 5,
                    // LocationType 0, PreviewBehaviour 0, MirrorsReferencePropertyId "PubMedId")
                    // are reassigned on every pass.
                    idParameter.Value = Guid.NewGuid().ToString();
                    addressParameter.Value = pubMedRegex.Replace(kvp.Value, string.Empty);
                    addressInfoParameter.Value = 5;
                    callNumberParameter.Value = DBNull.Value;
                    libraryIdParameter.Value = DBNull.Value;
                    locationTypeParameter.Value = 0;
                    mirrorsReferencePropertyIdParameter.Value = "PubMedId";
                    notesParameter.Value = DBNull.Value;
                    previewBehaviourParameter.Value = 0;
                    referenceIdParameter.Value = kvp.Key;
                    await command.ExecuteNonQueryAsync();
                }
            }

            // The same variable is reused for a fresh map of reference ID to DOI. The PubMed
            // entries are no longer needed because they have all been inserted.
            pubMedIds = new Dictionary<string, string>();
            command.CommandText = @"SELECT ID, DOI FROM Reference WHERE DOI NOT NULL";
            using (var reader = await command.ExecuteReaderAsync())
            {
                while (reader.Read())
                {
                    pubMedIds.Add(reader[0].ToString(), reader[1].ToString());
                }
            }

            List<string> existingDOIsAddMirror = new List<string>();
            List<string> existingDOIsInOnlineAddressToRemove = new List<string>();
            // Finds Location rows that already hold a DOI, written either with a "doi:" prefix or
            // as a bare "10." identifier.
            command.CommandText = @"SELECT ID, Address, ReferenceID, MirrorsReferencePropertyId FROM Location WHERE Address LIKE 'doi:%' OR Address LIKE '10.%'";
            using (var reader = await command.ExecuteReaderAsync())
            {
                while (reader.Read())
                {
                    var referenceId = reader[2].ToString();
                    // Strips only the lowercase "doi:" prefix, trims, and compares
                    // case-insensitively. For example, Address "doi: 10.1000/ABC" matches DOI
                    // "10.1000/abc" on the same reference.
                    if(pubMedIds.ContainsKey(referenceId) && reader[1].ToString().Replace("doi:", string.Empty).Trim().Equals(pubMedIds[referenceId], StringComparison.OrdinalIgnoreCase))
                    {
                        var id = reader[0].ToString();
                        // Removing the reference prevents a duplicate mirror row below. It also
                        // means that only the first matching location per reference is marked,
                        // because later ones fail ContainsKey.
                        pubMedIds.Remove(referenceId);
                        existingDOIsAddMirror.Add(id);
                        // The reference's OnlineAddress is queued for clearing only when the
                        // matching location already had a MirrorsReferencePropertyId.
                        if(reader[3] != DBNull.Value)
                        {
                            existingDOIsInOnlineAddressToRemove.Add(referenceId);
                        }
                    }
                }
            }

            command.CommandText = @"INSERT INTO Location ( ID,  Address,  AddressInfo,  CallNumber,  LibraryID,  LocationType,  MirrorsReferencePropertyId,  Notes,  PreviewBehaviour,  ReferenceID,  RecordVersion ) VALUES ( @ID, @Address, @AddressInfo, @CallNumber, @LibraryID, @LocationType, @MirrorsReferencePropertyId, @Notes, @PreviewBehaviour, @ReferenceID, @RecordVersion )";
            command.Parameters.Clear();
            // Each variable binds to the @-name it is created with, not the one its own name
            // suggests. So referenceIdParameter1 carries @ID, previewBehaviourParameter1 carries
            // @Address, idParameter1 carries @ReferenceID, and so on down the list.
            var referenceIdParameter1 = DatabaseTool.AddParameterWithValue(command, "@ID", DBNull.Value);
            var previewBehaviourParameter1 = DatabaseTool.AddParameterWithValue(command, "@Address", DBNull.Value);
            var notesParameter1 = DatabaseTool.AddParameterWithValue(command, "@AddressInfo", DBNull.Value);
            var mirrorsReferencePropertyIdParameter1 = DatabaseTool.AddParameterWithValue(command, "@CallNumber", DBNull.Value);
            var locationTypeParameter1 = DatabaseTool.AddParameterWithValue(command, "@LibraryID", DBNull.Value);
            var libraryIdParameter1 = DatabaseTool.AddParameterWithValue(command, "@LocationType", DBNull.Value);
            var callNumberParameter1 = DatabaseTool.AddParameterWithValue(command, "@MirrorsReferencePropertyId", DBNull.Value);
            var addressInfoParameter1 = DatabaseTool.AddParameterWithValue(command, "@Notes", DBNull.Value);
            var addressParameter1 = DatabaseTool.AddParameterWithValue(command, "@PreviewBehaviour", DBNull.Value);
            var idParameter1 = DatabaseTool.AddParameterWithValue(command, "@ReferenceID", DBNull.Value);
            DatabaseTool.AddParameterWithValue(command, "@RecordVersion", "0");
            // Only DOIs without a matching existing location remain here. Each gets a new Location
            // row with the DOI as Address and MirrorsReferencePropertyId set to "Doi".
            foreach (var kvp in pubMedIds)
            {
                referenceIdParameter1.Value = Guid.NewGuid().ToString();
                previewBehaviourParameter1.Value = kvp.Value;
                notesParameter1.Value = 5;
                mirrorsReferencePropertyIdParameter1.Value = DBNull.Value;
                locationTypeParameter1.Value = DBNull.Value;
                libraryIdParameter1.Value = 0;
                callNumberParameter1.Value = "Doi";
                addressInfoParameter1.Value = DBNull.Value;
                addressParameter1.Value = 0;
                idParameter1.Value = kvp.Key;
                await command.ExecuteNonQueryAsync();
            }

            //remove DOIs in OnlineAddress
            command.CommandText = @"UPDATE Reference SET OnlineAddress = NULL WHERE ID = @ID";
            command.Parameters.Clear();
            // The earlier @ID parameter was cleared with the collection, so it must be re-added
            // before the variable is rebound.
            referenceIdParameter1 = DatabaseTool.AddParameterWithValue(command, "@ID", DBNull.Value);
            foreach (var item in existingDOIsInOnlineAddressToRemove)
            {
                referenceIdParameter1.Value = item;
                await command.ExecuteNonQueryAsync();
            }

            // Marks the existing matching DOI locations as mirrors instead of inserting new rows
            // for them.
            command.CommandText = @"UPDATE Location SET MirrorsReferencePropertyId = 'Doi' WHERE ID = @ID";
            command.Parameters.Clear();
            var locationId = DatabaseTool.AddParameterWithValue(command, "@ID", DBNull.Value);
            foreach (var item in existingDOIsAddMirror)
            {
                locationId.Value = item;
                await command.ExecuteNonQueryAsync();
            }

        }

        /// <summary>
        /// Splits combined "initials and date" text into separate by and on columns for Reference
        /// created and modified fields and for KnowledgeItem modified fields. The flag picks the
        /// LastModifiedBy/LastModifiedOn column pair instead of ModifiedBy/ModifiedOn. Any failure
        /// is reported to telemetry and rethrown wrapped in a ProjectDatabaseConversionException.
        /// </summary>
        internal static async Task CorrectDateTimeInitialFields(DbCommand command, CitaviEngine engine, bool useLastModifiedInsteadOfModified = false)
        {
            try
            {
                // All rows are buffered before any update runs, because the command cannot run an
                // update while its own reader is still open. The table is cleared and refilled for
                // each of the three passes.
                Hashtable dataSet = new Hashtable();
                command.CommandText = @"SELECT ID, CreatedBy FROM Reference";
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Hashtable.Add throws on a duplicate ID, which lands in the catch below.
                        dataSet.Add(reader[0], reader[1]);
                    }
                }
                if (dataSet.Count > 0)
                {
                    command.CommandText = @"UPDATE Reference SET CreatedBy = @CreatedBy, CreatedOn = @CreatedOn  WHERE ID = @ReferenceId";
                    command.Parameters.Clear();
                    var createdByParameter = DatabaseTool.AddParameterWithValue(command, "@CreatedBy");
                    var createdOnParameter = DatabaseTool.AddParameterWithValue(command, "@CreatedOn");
                    var idParameter = DatabaseTool.AddParameterWithValue(command, "@ReferenceId");
                    foreach (DictionaryEntry data in dataSet)
                    {
                        // A NULL column arrives as DBNull, whose ToString is empty. The parser
                        // then falls back to the current user name and DateTime.Now.
                        ParseDateTimeInitialField(data.Value.ToString(), out string initials, out DateTime dateTime, engine);
                        createdByParameter.Value = initials;
                        createdOnParameter.Value = dateTime;
                        idParameter.Value = data.Key;
                        await command.ExecuteNonQueryAsync();
                    }
                }

                dataSet.Clear();
                // The same Hashtable is refilled for the Reference modified fields, with the
                // column pair chosen by useLastModifiedInsteadOfModified.
                command.CommandText = (useLastModifiedInsteadOfModified ? @"SELECT ID, LastModifiedBy FROM Reference" : @"SELECT ID, ModifiedBy FROM Reference");
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        dataSet.Add(reader[0], reader[1]);
                    }
                }
                if (dataSet.Count > 0)
                {
                    command.CommandText = (useLastModifiedInsteadOfModified ? @"UPDATE Reference SET LastModifiedBy = @ModifiedBy, LastModifiedOn = @ModifiedOn  WHERE ID = @ReferenceId" : @"UPDATE Reference SET ModifiedBy = @ModifiedBy, ModifiedOn = @ModifiedOn  WHERE ID = @ReferenceId");
                    command.Parameters.Clear();
                    var createdByParameter = DatabaseTool.AddParameterWithValue(command, "@ModifiedBy");
                    var createdOnParameter = DatabaseTool.AddParameterWithValue(command, "@ModifiedOn");
                    var idParameter = DatabaseTool.AddParameterWithValue(command, "@ReferenceId");
                    foreach (DictionaryEntry data in dataSet)
                    {
                        ParseDateTimeInitialField(data.Value.ToString(), out string initials, out DateTime dateTime, engine);
                        createdByParameter.Value = initials;
                        createdOnParameter.Value = dateTime;
                        idParameter.Value = data.Key.ToString();
                        await command.ExecuteNonQueryAsync();
                    }
                }

                // The same selection by flag repeats for KnowledgeItem. KnowledgeItem created
                // fields are not touched.
                command.CommandText = (useLastModifiedInsteadOfModified ? @"SELECT ID, LastModifiedBy FROM KnowledgeItem" : @"SELECT ID, ModifiedBy FROM KnowledgeItem");
                dataSet.Clear();
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        dataSet.Add(reader[0], reader[1]);
                    }
                }
                if (dataSet.Count > 0)
                {
                    command.CommandText = (useLastModifiedInsteadOfModified ? @"UPDATE KnowledgeItem SET LastModifiedBy = @ModifiedBy, LastModifiedOn = @ModifiedOn  WHERE ID = @KnowledgeItemId" : @"UPDATE KnowledgeItem SET ModifiedBy = @ModifiedBy, ModifiedOn = @ModifiedOn  WHERE ID = @KnowledgeItemId");
                    command.Parameters.Clear();
                    var createdByParameter = DatabaseTool.AddParameterWithValue(command, "@ModifiedBy");
                    var createdOnParameter = DatabaseTool.AddParameterWithValue(command, "@ModifiedOn");
                    var idParameter = DatabaseTool.AddParameterWithValue(command, "@KnowledgeItemId");
                    foreach (DictionaryEntry data in dataSet)
                    {
                        ParseDateTimeInitialField(data.Value.ToString(), out string initials, out DateTime dateTime, engine);
                        createdByParameter.Value = initials;
                        createdOnParameter.Value = dateTime;
                        idParameter.Value = data.Key;
                        await command.ExecuteNonQueryAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is tracked before wrapping, so telemetry sees the original error
                // even if the caller handles the wrapper.
                Telemetry.TrackException(ex);
                throw new ProjectDatabaseConversionException($"Error in {nameof(CorrectDateTimeInitialFields)}", ex);
            }
        }

        /// <summary>
        /// Swaps the TitleSupplement and Date2 values of StatuteOrRegulation references. Both
        /// columns are read into separate tables before any write, so each update uses the original
        /// values. For example, TitleSupplement "x" and Date2 "y" end as Date2 "x" and
        /// TitleSupplement "y".
        /// </summary>
        internal static async Task CorrectStatuteOrRegulationFields(DbCommand command)
        {
            try
            {
                // Only rows with a non-NULL TitleSupplement are collected; rows where it is NULL
                // keep their Date2 from this pass.
                command.CommandText = @"SELECT ID, TitleSupplement FROM Reference WHERE ReferenceType = 'StatuteOrRegulation' AND NOT TitleSupplement IS NULL";
                Hashtable titleSupplementTable = new Hashtable();
                Hashtable date2Table = new Hashtable();

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Values are stored as strings, so each is written back as text whatever
                        // the source column held.
                        titleSupplementTable.Add(reader[0].ToString(), reader[1].ToString());
                    }
                }

                command.CommandText = @"SELECT ID, Date2 FROM Reference WHERE ReferenceType = 'StatuteOrRegulation' AND NOT Date2 IS NULL";
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        date2Table.Add(reader[0].ToString(), reader[1].ToString());
                    }
                }

                // With neither TitleSupplement nor Date2 values nothing is written at all.
                if (titleSupplementTable.Count == 0 && date2Table.Count == 0)
                {
                    return;
                }
                // First half of the swap: each stored TitleSupplement value becomes that
                // reference's Date2.
                command.CommandText = @"UPDATE Reference SET Date2 = @Date2 WHERE ID = @ReferenceId";
                var enumerator = titleSupplementTable.GetEnumerator();
                command.Parameters.Clear();
                var date2Parameter = DatabaseTool.AddParameterWithValue(command, "@Date2");
                var referenceIdParameter = DatabaseTool.AddParameterWithValue(command, "@ReferenceID");
                while (enumerator.MoveNext())
                {
                    date2Parameter.Value = enumerator.Value;
                    referenceIdParameter.Value = enumerator.Key;
                    await command.ExecuteNonQueryAsync();
                }

                // When no reference had a Date2, TitleSupplement is left as it was.
                if (date2Table.Count == 0)
                {
                    return;
                }
                // Second half of the swap: each original Date2 value becomes TitleSupplement. The
                // values come from date2Table, which was read before the first update ran.
                command.CommandText = @"UPDATE Reference SET TitleSupplement = @TitleSupplement WHERE ID = @ReferenceId";
                enumerator = date2Table.GetEnumerator();
                command.Parameters.Clear();
                var titleSupplementParameter = DatabaseTool.AddParameterWithValue(command, "@TitleSupplement");
                referenceIdParameter = DatabaseTool.AddParameterWithValue(command, "@ReferenceID");
                while (enumerator.MoveNext())
                {
                    titleSupplementParameter.Value = enumerator.Value;
                    referenceIdParameter.Value = enumerator.Key;
                    await command.ExecuteNonQueryAsync();
                }
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
                throw new ProjectDatabaseConversionException($"Error in {nameof(CorrectStatuteOrRegulationFields)}", ex);
            }

        }

        /// <summary>
        /// Extracts initials and a date from text such as "AB, 01.02.2003" or "AB (01.02.03)". Any
        /// parse failure is tracked and swallowed. An empty result falls back to the configured
        /// user name, or to the NA resource string when that is empty. A missing date falls back to
        /// DateTime.Now.
        /// </summary>
        private static void ParseDateTimeInitialField(string text, out string initials, out DateTime dateTime, CitaviEngine engine)
        {
            initials = string.Empty;
            dateTime = DateTime.MinValue;
            try
            {
                // Takes the shortest run from a line start up to the first comma, or else up to
                // the first "(". "AB, 01.02.2003" yields "AB", and "AB (01.02.03)" yields "AB "
                // trimmed to "AB". In Multiline mode ^ matches at any line start, and "." stops at
                // newlines.
                var regex = new Regex(@"(?<INITIAL>^.+?),|(?<INITIAL>^.+?)\(", RegexOptions.Multiline);
                initials = regex.Match(text).Groups["INITIAL"].Value.Trim();
                // DateTimeInformation.TryParse is tried on the whole text first. The bracketed
                // two-digit pattern is only a fallback when that fails.
                if (!DateTimeInformation.TryParse(text, out dateTime) && Regex.IsMatch(text, @"\(\d\d\.\d\d\.\d\d\)"))
                {
                    // The captured "01.02.03" is parsed with DateTime.TryParse under the current
                    // culture. If that also fails, dateTime is left at MinValue and replaced by
                    // Now below.
                    DateTime.TryParse(Regex.Match(text, @"\((?<DATE>\d\d\.\d\d\.\d\d)\)").Groups["DATE"].Value, out dateTime);
                }
            }
            catch (Exception ex)
            {
                // The exception is not rethrown, so the defaults below still apply.
                Telemetry.TrackException(ex);
            }

            if (string.IsNullOrEmpty(initials))
            {
                initials = string.IsNullOrEmpty(engine.Settings.General.UserName) ? Resources.Strings.NA : engine.Settings.General.UserName;
            }
            // DateTime.MinValue serves as the "no date found" marker from both parse attempts.
            if (dateTime == DateTime.MinValue)
            {
                dateTime = DateTime.Now;
            }
        }

        /// <summary>
        /// Drops every trigger whose SQL contains "update" or "delete from" followed by the table
        /// name, with or without square brackets. It returns those triggers' CREATE statements,
        /// each followed by ";" and a line break, as one script for RestoreTriggers. A null table
        /// name is treated as empty.
        /// </summary>
        internal static async Task<string> DropTriggers(this DbCommand command, string tableName, CancellationToken cancellationToken)
        {
            var names = new List<string>();
            var sb = new StringBuilder();
            // The name is concatenated into a quoted SQL literal, so each single quote is doubled.
            // O'Brien becomes O''Brien.
            var escapedTableName = (tableName ?? string.Empty).Replace("'", "''");
            // SQLite's LIKE ignores ASCII case, so "UPDATE Reference" and "update reference" both
            // match.
            command.CommandText = "select [name], sql from sqlite_master where type = 'trigger' and (sql like '%update " + escapedTableName + "%' or sql like '%update [" + escapedTableName + "]%' or sql like '%delete from " + escapedTableName + "%' or sql like '%delete from [" + escapedTableName + "]%')";
            using (var reader = await command.ExecuteReaderAsync(cancellationToken))
            {
                while (reader.Read())
                {
                    // Names are collected first and dropped afterwards, because the command cannot
                    // execute a DROP while its own reader is still open.
                    names.Add(reader.GetString(0));
                    sb.Append(reader.GetString(1));
                    sb.AppendLine(";");
                }
            }
            foreach (var name in names)
            {
                // Each trigger name is wrapped in double quotes with embedded double quotes
                // doubled, so names containing spaces or quotes are dropped as written.
                command.CommandText = "drop trigger \"" + name.Replace("\"", "\"\"") + "\"";
                await command.ExecuteNonQueryAsync(cancellationToken);
            }
            // Returns an empty string when no trigger matched, and RestoreTriggers then does
            // nothing.
            return sb.ToString();
        }

        /// <summary>
        /// Recreates triggers by running the whole script returned by DropTriggers as a single
        /// command text. A null or empty script is skipped, so calling this after a DropTriggers
        /// call that found nothing is harmless.
        /// </summary>
        internal static async Task RestoreTriggers(this DbCommand command, string triggerText, CancellationToken cancellationToken)
        {
            if (string.IsNullOrEmpty(triggerText))
            {
                return;
            }
            command.CommandText = triggerText;
            await command.ExecuteNonQueryAsync(cancellationToken);
        }

        /// <summary>
        /// Returns true only when sqlite_master lists exactly one table named 'Account'.
        /// </summary>
        internal static async Task<bool> HasAccountTable(this DbCommand command)
        {
            command.CommandText = "select count(*) from sqlite_master where type = 'table' and name = 'Account'";
            return Convert.ToInt32(await command.ExecuteScalarAsync()) == 1;
        }

        /// <summary>
        /// Static, so its entries persist across every conversion in the process. String keys are
        /// compared ignoring case.
        /// </summary>
        private static Dictionary<string, Guid> _defectiveGuidStringDictionary = new Dictionary<string, Guid>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Holds one KnowledgeItem row's values. Every property is typed object except FileLink, so
        /// values such as DBNull can be stored exactly as read.
        /// </summary>
        private class C16KnowledgeItem
        {
            public object Id { get; set; }
            public object CoreStatement { get; set; }
            public object CoreStatementUpdateType { get; set; }
            public object EndPage { get; set; }
            public string FileLink { get; set; }
            public object ImageDescription { get; set; }
            public object KnowledgeItemType { get; set; }
            public object LastModifiedBy { get; set; }
            public object LastModifiedOn { get; set; }
            public object NumberingType { get; set; }
            public object NumeralSystem { get; set; }
            public object QuotationIndex { get; set; }
            public object QuotationType { get; set; }
            public object ReferenceID { get; set; }
            public object StartPage { get; set; }
            public object Text { get; set; }
            public object TextRTF { get; set; }
            public object Thumbnail { get; set; }
            public object RecordVersion { get; set; }
        }
    }
}
