/*
 * Repairs SQLite project files and supplies helpers for repairing data in place.
 * RepairCorruptDatabaseFile copies the corrupt file to a temp location and has the sqlite3 console
 * dump it to SQL text. That text is replayed into a fresh database, and the result is placed next
 * to the original or at a requested path, where it may replace the original, which is kept as a
 * .bak backup. The other helpers share one DbCommand whose CommandText and Parameters they
 * overwrite, so they must run one after another on it. They normalise DateTime text, regenerate
 * missing or duplicate StaticIDs, and merge duplicate entities: index 0 of each group is the
 * winner, losers' notes are appended to it, and losers are redirected or deleted.
 */
using Microsoft.Data.SqlClient.Server;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.Persistence
{
    public static partial class DatabaseTool
    {
        /// <summary>
        /// When no desired path is given, the repaired file takes the original's name and the
        /// original moves to a .bak path, so RepairedFilePath then equals corruptFilePath. With a
        /// desired path, the repaired file goes to that folder, or falls back to the corrupt file's
        /// folder, and the original is left alone. Every exception is tracked as critical and
        /// rethrown.
        /// </summary>
        public static ProjectRepairResult RepairCorruptDatabaseFile(string corruptFilePath, string repairedFilePathDesired)
        {
            // An empty path is rejected the same way as null.
            if (string.IsNullOrEmpty(corruptFilePath))
                throw new ArgumentNullException(nameof(corruptFilePath));

            var result = new ProjectRepairResult();

            // The paths start as empty strings so the finally block can run even when the try
            // fails before they are assigned; deleting an empty path throws, and that exception is
            // only tracked there.
            var provisionalRepairFilePath = string.Empty;
            var collapsedInputFilePath = string.Empty;
            var collapsedOutputFilePath = string.Empty;
            var repairedOutputFilePath = string.Empty;
            var scriptFilePath = string.Empty;
            var temporaryDataFilePath = string.Empty;
            var sqlite3ConsoleFilePath = string.Empty;
            try
            {
                var corruptFile = new FileInfo(corruptFilePath);
                if (!corruptFile.Exists)
                    throw new FileNotFoundException("Corrupt project database file could not be found.", corruptFilePath);
                result.CorruptFilePath = corruptFilePath;
                result.CorruptionFound = true;

                var corruptFileDirectory = new DirectoryInfo(Path.GetDirectoryName(corruptFilePath));
                // The returned flag is treated as write permission for the original's folder; it
                // picks the fallback target here and later decides whether the original may be
                // replaced.
                var hasWritePermissionCorruptFileDirectory = Path2.TryCreateFile(corruptFileDirectory, false);

                if (string.IsNullOrEmpty(repairedFilePathDesired))
                {
                    if (hasWritePermissionCorruptFileDirectory)
                    {
                        // For example, "Project.db" becomes "Project repaired.db", which is then
                        // resolved by GetUniqueFilePath against the same folder.
                        provisionalRepairFilePath = string.Format(CultureInfo.InvariantCulture, "{0} repaired{1}", Path.GetFileNameWithoutExtension(corruptFilePath), Path.GetExtension(corruptFilePath));
                        provisionalRepairFilePath = Path2.GetUniqueFilePath(corruptFileDirectory, provisionalRepairFilePath);
                    }
                    else
                        throw new UnauthorizedAccessException(string.Format(CultureInfo.InvariantCulture, "No write permission in target directory '{0}'", Path.GetDirectoryName(corruptFilePath)));
                }
                else
                {
                    // A desired folder that is not writable does not fail the repair as long as
                    // the original's folder is writable; the " repaired" name is used there
                    // instead.
                    var repairedFileDirectoryDesired = new DirectoryInfo(Path.GetDirectoryName(repairedFilePathDesired));
                    var hasWritePermissionRepairedDirectory = Path2.TryCreateFile(repairedFileDirectoryDesired, false);

                    if (hasWritePermissionRepairedDirectory)
                    {
                        provisionalRepairFilePath = repairedFilePathDesired;
                        provisionalRepairFilePath = Path2.GetUniqueFilePath(repairedFileDirectoryDesired, provisionalRepairFilePath);
                    }
                    else if (hasWritePermissionCorruptFileDirectory)
                    {
                        provisionalRepairFilePath = string.Format(CultureInfo.InvariantCulture, "{0} repaired{1}", Path.GetFileNameWithoutExtension(corruptFilePath), Path.GetExtension(corruptFilePath));
                        provisionalRepairFilePath = Path2.GetUniqueFilePath(corruptFileDirectory, provisionalRepairFilePath);
                    }
                    else
                        throw new UnauthorizedAccessException(string.Format(CultureInfo.InvariantCulture, "No write permission in either directory '{0}' or '{1}'", Path.GetDirectoryName(repairedFilePathDesired), Path.GetDirectoryName(corruptFilePath)));
                }

                // Each GetTempFileName call creates an empty file and returns its path, so every
                // temp path below already exists on disk.
                collapsedInputFilePath = Path.GetTempFileName();
                collapsedOutputFilePath = Path.GetTempFileName();

                // The empty temp file is renamed to .bat so it can be started as a batch script
                // below.
                var tempFilePathNoExtension = Path.GetTempFileName();
                scriptFilePath = Path.ChangeExtension(tempFilePathNoExtension, ".bat");
                File.Move(tempFilePathNoExtension, scriptFilePath);
                temporaryDataFilePath = Path.GetTempFileName();
                repairedOutputFilePath = Path.GetTempFileName();

                // sqlite3.exe is expected next to the executing assembly.
                sqlite3ConsoleFilePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "sqlite3.exe");

                // sqlite3 reads only this copy, so the original file is untouched until the final
                // swap.
                File.Copy(corruptFilePath, collapsedInputFilePath, true);

                using (var stream = new StreamWriter(temporaryDataFilePath))
                {
                    // These are stdin commands for the first sqlite3 run: send output to
                    // collapsedOutputFilePath, then dump the whole database as SQL text.
                    var str = string.Format(CultureInfo.InvariantCulture, ".out '{0}'\r\n.dump\r\n", collapsedOutputFilePath);
                    stream.Write(str);
                    stream.Flush();
                }

                using (var stream = new StreamWriter(scriptFilePath))
                {
                    // The first line has sqlite3 open the copy and write the dump. The second
                    // opens the empty repairedOutputFilePath and executes the dump from stdin,
                    // which rebuilds the database. The order matters, because the second line
                    // reads the file the first one writes. Quoting keeps paths with spaces intact.
                    var str = string.Format(CultureInfo.InvariantCulture, "\"{0}\" \"{1}\" < \"{2}\"\r\n\"{0}\" \"{3}\" < \"{4}\"",
                        sqlite3ConsoleFilePath,
                        collapsedInputFilePath,
                        temporaryDataFilePath,
                        repairedOutputFilePath,
                        collapsedOutputFilePath
                    );
                    stream.Write(str);
                    stream.Flush();
                }

                using (var process = new Process())
                {
                    // The exit code is not read, so success is judged only by the size of the
                    // output file.
                    process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    process.StartInfo.FileName = scriptFilePath;
                    process.Start();
                    process.WaitForExit();
                }

                var repairedFile = new FileInfo(repairedOutputFilePath);
                // The output file always exists because GetTempFileName created it, so a failed
                // rebuild shows up as zero length rather than as a missing file.
                if (repairedFile.Length == 0L)
                {
                    throw new SQLiteException(SQLiteErrorCode.Corrupt, "Database irrepairably corrupt. Attempt to dump yields 0kb data file.");
                }

                try
                {
                    // Throws IOException if the target already exists; the outer catch then tracks
                    // the exception and rethrows it.
                    File.Move(repairedOutputFilePath, provisionalRepairFilePath);
                }
                catch (IOException ex)
                {
                    throw ex;
                }

                // Swap step: the original is first renamed to a unique .bak path, and then the
                // repaired file moves into its place.
                if (string.IsNullOrEmpty(repairedFilePathDesired))
                {
                    if (hasWritePermissionCorruptFileDirectory)
                    {
                        // For example, "Project.db" becomes "Project.bak", which is made unique in
                        // the same folder.
                        var backupFilePath = Path.ChangeExtension(corruptFilePath, ".bak");
                        backupFilePath = Path2.GetUniqueFilePath(corruptFileDirectory, backupFilePath);

                        try
                        {
                            File.Move(corruptFilePath, backupFilePath);
                        }
                        catch (IOException ex)
                        {
                            // If the backup rename fails, the original stays where it is and the
                            // repaired file is returned at its provisional path.
                            ex.TrackException();
                            result.RepairedFilePath = provisionalRepairFilePath;
                            return result;
                        }
                        result.BackupFilePath = backupFilePath;

                        try
                        {
                            File.Move(provisionalRepairFilePath, corruptFilePath);
                        }
                        catch (IOException ex)
                        {
                            // At this point the original already sits at BackupFilePath, so the
                            // result reports both paths and the repaired file keeps its
                            // provisional name.
                            ex.TrackException();
                            result.RepairedFilePath = provisionalRepairFilePath;
                            return result;
                        }
                        // After a successful swap, the repaired database lives under the original
                        // file name.
                        provisionalRepairFilePath = corruptFilePath;
                    }
                }

                result.RepairedFilePath = provisionalRepairFilePath;

                return result;
            }
            catch (Exception ex)
            {
                // The report carries the corrupt path as context, and the bare throw keeps the
                // original stack trace.
                ex.TrackException(SeverityLevel.Critical, new("Error repairing", corruptFilePath));
                throw;
            }
            finally
            {
                // Each temp file is deleted in its own try block, so one failed delete does not
                // stop the others, and the failures are only tracked.
                try { File.Delete(collapsedInputFilePath); }
                catch (Exception ex) { ex.TrackException(); }

                try { File.Delete(collapsedOutputFilePath); }
                catch (Exception ex) { ex.TrackException(); }

                try { File.Delete(scriptFilePath); }
                catch (Exception ex) { ex.TrackException(); }

                try { File.Delete(temporaryDataFilePath); }
                catch (Exception ex) { ex.TrackException(); }
            }
        }

        /// <summary>
        /// For each listed table, reads every DateTime column of every row as text and collects the
        /// rows where any value misses the exact pattern. Values that miss the pattern are parsed
        /// again with the current culture, and values that still fail become the UTC time captured
        /// at the start. Each collected row is rewritten with all of its date values, including the
        /// ones that were already valid.
        /// </summary>
        private static async Task RepairDateTimeValuesAsync(DbCommand command, CancellationToken cancellationToken)
        {
            const string dateTimePatternSQLite = "yyyy-MM-dd HH:mm:ss";
            var utcNow = DateTime.UtcNow;
            var correctionDone = false;

            var tablesWithDateTimes = new List<TableDescriptor>
            {
                TableDescriptor.Annotation,
                TableDescriptor.Category,
                TableDescriptor.EntityLink,
                TableDescriptor.Group,
                TableDescriptor.ImportGroup,
                TableDescriptor.Keyword,
                TableDescriptor.KnowledgeItem,
                TableDescriptor.Library,
                TableDescriptor.Location,
                TableDescriptor.Periodical,
                TableDescriptor.Person,
                TableDescriptor.Publisher,
                TableDescriptor.Reference,
                TableDescriptor.SeriesTitle,
                TableDescriptor.TaskItem
            };
            foreach (var table in tablesWithDateTimes)
            {
                // Both DateTime and DateTime? columns are included; the nullable kind decides
                // below whether an empty value may stay null.
                var dateTimeFieldDescriptors = table.GetTableFieldDescriptors(true).Where(item => item.DataType == typeof(DateTime) || item.DataType == typeof(DateTime?));
                if (dateTimeFieldDescriptors.Any())
                {
                    var dateTimeFieldNames = dateTimeFieldDescriptors.Select(item => item.FieldName.ToString());
                    if (dateTimeFieldNames.Any())
                    {
                        var rowsToCorrect = new List<Tuple<Guid, List<DateTime?>>>();

                        // Find rows to correct
                        command.CommandText = $"SELECT ID, {string.Join(", ", dateTimeFieldNames)} FROM [{table.TableName}];";
                        using (var reader = await command.ExecuteReaderAsync(cancellationToken))
                        {
                            while (reader.Read())
                            {
                                var id = reader.GetGuid(0);
                                // The flag is reset for each row, so only rows holding at least
                                // one bad value are collected.
                                correctionDone = false;
                                var dateTimeValues = new List<DateTime?>();
                                for (int i = 1; i <= dateTimeFieldDescriptors.Count(); i++)
                                {
                                    bool isNullable = Nullable.GetUnderlyingType(dateTimeFieldDescriptors.ElementAt(i - 1).DataType) != null;

                                    // A non-nullable column holding NULL gets a null string here;
                                    // exact parsing of that fails, so it ends up as utcNow.
                                    var value = reader.IsDBNull(i) ? null : reader.GetString(i);
                                    var correctedDateTime = utcNow;

                                    // An empty or NULL value in a nullable column is kept as null
                                    // and is written back as a database null.
                                    if (string.IsNullOrEmpty(value) && isNullable)
                                    {
                                        dateTimeValues.Add(null);
                                    }
                                    else
                                    {
                                        // The out argument overwrites the utcNow preset, which is
                                        // why the explicit fallback after TryParse is needed. A
                                        // value with a 'T' separator or without seconds fails here
                                        // but may still pass TryParse.
                                        if (!DateTime.TryParseExact(value, dateTimePatternSQLite, CultureInfo.InvariantCulture, DateTimeStyles.None, out correctedDateTime))
                                        {
                                            correctionDone = true;

                                            if (!DateTime.TryParse(value, out correctedDateTime))
                                                correctedDateTime = utcNow;
                                        }

                                        dateTimeValues.Add(correctedDateTime);
                                    }
                                }

                                if (correctionDone)
                                    rowsToCorrect.Add(Tuple.Create(id, dateTimeValues));
                            }
                        }

                        // The updates run only after the reader is disposed, because the same
                        // command object is reused for them.
                        if (rowsToCorrect.Any())
                        {
                            command.Parameters.Clear();

                            // Set parameters
                            var idParameter = command.AddParameterWithValue("@ID");
                            var dateTimeFieldParameters = new List<DbParameter>();
                            foreach (var dateTimeField in dateTimeFieldNames)
                                dateTimeFieldParameters.Add(command.AddParameterWithValue($"@{dateTimeField}"));

                            // Build command text
                            var dateTimeFieldSegemnts = dateTimeFieldNames.Select(dateTimeField => $"[{dateTimeField}] = @{dateTimeField}");
                            var dateTimeFieldsCommand = string.Join(", ", dateTimeFieldSegemnts);
                            // For two date columns A and B this yields "UPDATE [Table] SET [A] =
                            // @A, [B] = @B WHERE ID = @ID;".
                            command.CommandText = $"UPDATE [{table.TableName}] SET {dateTimeFieldsCommand} WHERE ID = @ID;";

                            // Apply updates
                            foreach (var rowToCorrect in rowsToCorrect)
                            {
                                idParameter.Value = rowToCorrect.Item1.GetDBValue();

                                for (var i = 0; i < dateTimeFieldNames.Count(); i++)
                                    dateTimeFieldParameters.ElementAt(i).Value = rowToCorrect.Item2.ElementAt(i).GetDBValue();

                                await command.ExecuteNonQueryAsync(cancellationToken);
                            }

                            // Clearing the parameters lets the next table, or the next caller,
                            // start with an empty parameter list.
                            command.Parameters.Clear();
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Groups a temporary Project with a ProjectLoader created for it, a StringBuilder log with
        /// a fixed separator line, a settable helper reference ID that starts as Guid.Empty, and an
        /// integrity-issue flag.
        /// </summary>
        private sealed class RepairContext
        {
            public RepairContext(Project tempProject)
            {
                TempProject = tempProject;
                ProjectLoader = new ProjectLoader(tempProject);
                Log = new StringBuilder();
                SeparatingLine = "--------------------------------------------------";
            }
            public Project TempProject { get; }
            public ProjectLoader ProjectLoader { get; }
            public StringBuilder Log { get; }
            public Guid HelperReferenceID { get; set; } = Guid.Empty;
            public bool FoundIntegrityIssues { get; set; }

            public string SeparatingLine { get; }

        }

        /// <summary>
        /// Returns false instead of throwing for a null command or a blank name. Only entries of
        /// type 'table' count, so views and indexes with that name do not match, and the name
        /// comparison is case-sensitive. The parameter is removed afterwards, but the command keeps
        /// this CommandText.
        /// </summary>
        public static bool TableExists(SQLiteCommand command, string tableName)
        {
            if (command == null)
            {
                return false;
            }

            if (string.IsNullOrWhiteSpace(tableName))
            {
                return false;
            }

            command.CommandText = "SELECT Count(*) FROM sqlite_master WHERE type='table' AND name = @tableName";
            var tableNameParameter = command.Parameters.AddWithValue("@tableName", tableName);

            try
            {
                return Convert.ToInt32(command.ExecuteScalar()) == 1;
            }
            finally
            {
                command.Parameters.Remove(tableNameParameter);
            }
        }

        /// <summary>
        /// Each Guid is wrapped lazily in a new one-column SqlDataRecord described by meta, so the
        /// records are built again on every enumeration. meta must describe a uniqueidentifier
        /// column for SetGuid to succeed.
        /// </summary>
        internal static IEnumerable<SqlDataRecord> ToSqlDataRecords(this IEnumerable<Guid> ids, SqlMetaData meta)
        {
            return ids.Select(id =>
            {
                var record = new SqlDataRecord(new SqlMetaData[] { meta });
                record.SetGuid(0, id);
                return record;
            });
        }


        /// <summary>
        /// Strips a trailing "Ids" or "Id" except from the listed names. For example, "CategoryIds"
        /// becomes "Category", "ParentId" becomes "Parent", and "PubMedId" stays the same. The
        /// match is case-sensitive, and a null input throws.
        /// </summary>
        public static string TranslateMNPropertyNames(this string propertyName)
        {
            if (propertyName.EndsWith("Ids"))
            {
                if (propertyName == "StaticIds" || propertyName == "MirrorsReferencePropertyId")
                {
                    return propertyName;
                }
                else
                {
                    return propertyName.Substring(0, propertyName.Length - 3);
                }
            }
            else if (propertyName.EndsWith("Id"))
            {
                if (propertyName == "ArxivId" || propertyName == "OriginalParentId" || propertyName == "PmcId" || propertyName == "PubMedId" || propertyName == "MirrorsReferencePropertyId")
                {
                    return propertyName;
                }
                else
                {
                    return propertyName.Substring(0, propertyName.Length - 2);
                }
            }
            return propertyName;
        }

        /// <summary>
        /// The table name is the class name of T, so T must be named exactly like its table. The
        /// returned task is not given a cancellation token.
        /// </summary>
        private static Task UpdateNotesAsync<T>(string notes, DbCommand command, T entity) where T : CitaviKeyedEntity
        {
            command.Parameters.Clear();
            command.AddParameterWithValue("@ID", entity.Id);
            command.AddParameterWithValue("@Notes", notes);

            command.CommandText = "UPDATE " + typeof(T).Name + " SET Notes = @Notes where ID = @ID";
            return command.ExecuteNonQueryAsync();
        }

        /// <summary>
        /// Groups with fewer than two entities have nothing to merge and are skipped.
        /// </summary>
        private static async Task MergeDuplicateNotesAsync<T>(IEnumerable<IGrouping<String, T>> groups, DbCommand command, Func<T, string> getNotes, Action<T, string> setNotes) where T : CitaviKeyedEntity
        {
            foreach (var group in groups)
            {
                var list = group.ToList();
                if (list.Count < 2)
                {
                    continue;
                }

                await MergeNotesForGroupAsync(list, command, getNotes, setNotes);
            }
        }

        /// <summary>
        /// list[0] is the winner, so callers put the preferred entity first. Non-empty loser notes
        /// are appended with a blank line between them; for example, winner "A" with losers "" and
        /// "B" ends up as "A\r\n\r\nB". The database is written only if some loser had notes.
        /// </summary>
        private static async Task MergeNotesForGroupAsync<T>(List<T> list, DbCommand command, Func<T, string> getNotes, Action<T, string> setNotes) where T : CitaviKeyedEntity
        {
            var winner = list[0];
            bool updateRequired = false;
            foreach (var loser in list.Skip(1))
            {
                if (!String.IsNullOrEmpty(getNotes(loser)))
                {
                    updateRequired = true;
                    var existing = getNotes(winner);
                    setNotes(winner, String.IsNullOrEmpty(existing) ? getNotes(loser) : (existing + "\r\n\r\n" + getNotes(loser)));
                }
            }

            if (updateRequired)
            {
                await UpdateNotesAsync(getNotes(winner), command, winner);
                command.Parameters.Clear();
            }
        }

        /// <summary>
        /// Moves the first item that satisfies the predicate to index 0 and keeps the relative
        /// order of the rest; the list is unchanged when no item matches or the match is already
        /// first.
        /// </summary>
        private static void DetermineWinnerByTwoFields<T>(List<T> list, Func<T, bool> hasBothFields) where T : CitaviKeyedEntity
        {
            T item = list.Find(item =>
            {
                return hasBothFields(item);
            });

            if (item == null || list.IndexOf(item) == 0)
            {
                return;
            }

            list.Remove(item);
            list.Insert(0, item);
        }

        /// <summary>
        /// Tries four tiers, from the most complete name down: all five parts, then without Suffix,
        /// then First, Middle and Last, then First and Last. The earliest match in the first tier
        /// that has any match is moved to index 0.
        /// </summary>
        private static void DeterminePersonWinner(List<Person> list)
        {
            Person winner = list.Find(item =>
            {
                return !string.IsNullOrEmpty(item.FirstName) && !string.IsNullOrEmpty(item.MiddleName) && !string.IsNullOrEmpty(item.LastName) && !string.IsNullOrEmpty(item.Prefix) && !string.IsNullOrEmpty(item.Suffix);
            });
            if (winner == null)
            {
                winner = list.Find(item =>
                {
                    return !string.IsNullOrEmpty(item.FirstName) && !string.IsNullOrEmpty(item.MiddleName) && !string.IsNullOrEmpty(item.LastName) && !string.IsNullOrEmpty(item.Prefix);
                });
            }
            if (winner == null)
            {
                winner = list.Find(item =>
                {
                    return !string.IsNullOrEmpty(item.FirstName) && !string.IsNullOrEmpty(item.MiddleName) && !string.IsNullOrEmpty(item.LastName);
                });
            }
            if (winner == null)
            {
                winner = list.Find(item =>
                {
                    return !string.IsNullOrEmpty(item.FirstName) && !string.IsNullOrEmpty(item.LastName);
                });
            }

            if (winner == null || list.IndexOf(winner) == 0)
            {
                return;
            }

            list.Remove(winner);
            list.Insert(0, winner);
        }

        /// <summary>
        /// The caller sets a CommandText that uses both parameters. For each group, index 0 is
        /// bound as the winner and the command runs once per loser, so a group of one runs nothing.
        /// </summary>
        private static async Task ReplaceLosersAsync<T>(IEnumerable<IGrouping<string, T>> groups, DbParameter winnerParameter, DbParameter loserParameter, DbCommand command, CancellationToken cancellationToken) where T : CitaviKeyedEntity
        {
            foreach (var group in groups)
            {
                var list = group.ToList();

                winnerParameter.Value = list[0].Id;
                for (int i = 1; i < list.Count; i++)
                {
                    loserParameter.Value = list[i].Id;
                    await command.ExecuteNonQueryAsync(cancellationToken);
                }
            }
        }

        /// <summary>
        /// Like ReplaceLosersAsync, except only losers are bound and the winner at index 0 is never
        /// touched.
        /// </summary>
        private static async Task DeleteLosersAsync<T>(IEnumerable<IGrouping<string, T>> groups, DbParameter loserParameter, DbCommand command, CancellationToken cancellationToken) where T : CitaviKeyedEntity
        {
            foreach (var group in groups)
            {
                var list = group.ToList();

                for (int i = 1; i < list.Count; i++)
                {
                    loserParameter.Value = list[i].Id;
                    await command.ExecuteNonQueryAsync(cancellationToken);
                }
            }
        }

        /// <summary>
        /// Reads each row's StaticIDs as a JSON list of Guids. The first row, in reader order, to
        /// claim a static ID keeps it, and later rows lose it. Rows whose JSON is null get one new
        /// ID, and rows left empty after removal also get one. For example, rows [a,b] and [b,c]
        /// leave the second row as [c].
        /// </summary>
        private static async Task RepairStaticIdsAsync<T>(DbCommand command, CancellationToken cancellationToken)
        {
            var idStaticIdsDictionary = new Dictionary<Guid, List<Guid>>();
            var staticIdIdDictionary = new Dictionary<Guid, Guid>();
            var idsWithDuplicateStaticIDs = new List<Guid>();

            command.CommandText = "SELECT [ID], [StaticIDs] FROM " + typeof(T).Name;
            using (var reader = await command.ExecuteReaderAsync(cancellationToken))
            {
                while (reader.Read())
                {
                    var id = reader.GetGuid(0);
                    var staticIDs = Newtonsoft.Json.JsonConvert.DeserializeObject<List<Guid>>(reader.GetString(1));

                    // A copy is stored so duplicates can be removed from it while the deserialized
                    // list is still being iterated.
                    idStaticIdsDictionary.Add(id, staticIDs != null ? new System.Collections.Generic.List<Guid>(staticIDs) : null);
                    if (staticIDs != null)
                    {
                        foreach (var staticId in staticIDs)
                        {
                            if (staticIdIdDictionary.ContainsKey(staticId))
                            {
                                // Last() is meant to reach the entry just added for the current
                                // row, so the removal changes that row's stored copy.
                                idStaticIdsDictionary.Last().Value.Remove(staticId);
                                if (!idsWithDuplicateStaticIDs.Contains(id))
                                {
                                    idsWithDuplicateStaticIDs.Add(id);
                                }
                            }
                            else
                            {
                                staticIdIdDictionary.Add(staticId, id);
                            }
                        }
                    }
                }
            }

            // These rows had JSON that deserialized to null; they are written back with one fresh
            // static ID.
            foreach (var item in idStaticIdsDictionary.Where(item => item.Value == null))
            {
                var newStaticIDs = new List<Guid> { Guid.NewGuid() };

                command.Parameters.Clear();
                command.AddParameterWithValue("@ID", item.Key);
                command.AddParameterWithValue("@StaticIDs", Newtonsoft.Json.JsonConvert.SerializeObject(newStaticIDs));

                command.CommandText = "UPDATE " + typeof(T).Name + " SET StaticIDs = @StaticIDs WHERE ID = @ID";
                await command.ExecuteNonQueryAsync(cancellationToken);
            }
            foreach (var id in idsWithDuplicateStaticIDs)
            {
                var staticIDs = idStaticIdsDictionary[id];
                // Every static ID of this row belonged to earlier rows, so it receives a new one
                // rather than an empty list.
                if (!staticIDs.Any())
                {
                    staticIDs.Add(Guid.NewGuid());
                }

                command.Parameters.Clear();
                command.AddParameterWithValue("@ID", id);
                command.AddParameterWithValue("@StaticIDs", Newtonsoft.Json.JsonConvert.SerializeObject(staticIDs));

                command.CommandText = "UPDATE " + typeof(T).Name + " SET StaticIDs = @StaticIDs WHERE ID = @ID";
                await command.ExecuteNonQueryAsync(cancellationToken);
            }
            command.Parameters.Clear();
        }
    }
}
