using Newtonsoft.Json;
using ZenlaNia.Citavi.Persistence.SqlScripts.SQLite.ConversionScripts.Citavi6;
using ZenlaNia.Pdf.Analysis;
using ZenlaNia.Security;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Transactions;

namespace ZenlaNia.Citavi.Persistence
{
    internal static partial class ProjectConverter
    {
        /// <summary>
        /// Rebuilds eight entity tables to fill SortFullName for all eight and UniqueFullName for
        /// all except KnowledgeItem. SortFullName is the name lowercased with the invariant
        /// culture, passed through GetCompareValue, cut to 100 characters and converted with
        /// GetDBValue. UniqueFullName is the SHA-1 hash of the lowercased name, so names that
        /// differ only in case, such as "Smith" and "SMITH", hash to the same value.
        /// </summary>
        internal static async Task Convert_585SR0_To_586(string filePath)
        {
            // The transaction is disposed before the connection because the using blocks unwind in
            // reverse order. All work below runs on this one connection.
            using (var connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath, CancellationToken.None))
            using (var transaction = ((DbConnection)connectionInfo).BeginTransaction())
            {
                try
                {
                    using (DbCommand command = ((DbConnection)connectionInfo).CreateCommand())
                    {
                        // This generated SQL has to run before the copies, because CopyAllData
                        // writes into the *_temp tables and they must already exist.
                        command.CommandText = new KeyedEntitiesTables_SortFullName_UniqueFullName().TransformText();
                        await command.ExecuteNonQueryAsync();
                        // The helper wraps the same command object, so its copy, drop and rename
                        // statements run on this connection alongside the command's own
                        // statements.
                        var helper = new SQLiteHelper((SQLiteCommand)command);

                        // Copy data
                        helper.CopyAllData("KnowledgeItem", "KnowledgeItem_temp", (oldRow, newRow) =>
                        {
                            // Knowledge items get only a sort key, taken from CoreStatement. A
                            // NULL column reaches ToString as DBNull and becomes an empty string,
                            // so the key is computed from "".
                            var statement = oldRow["CoreStatement"].ToString();
                            // Worked case: "Über Alles" is lowercased to "über alles", then goes
                            // through GetCompareValue. Whatever that returns is truncated to at
                            // most 100 characters before GetDBValue turns it into the stored
                            // value.
                            newRow["SortFullName"] = statement.ToLowerInvariant().GetCompareValue().Truncate(100).GetDBValue();
                        });
                        helper.CopyAllData("Group", "Group_temp", (oldRow, newRow) =>
                        {
                            var name = oldRow["Name"].ToString();
                            newRow["SortFullName"] = name.ToLowerInvariant().GetCompareValue().Truncate(100).GetDBValue();
                            // The hash is taken from the lowercased raw name, not from the compare
                            // value, so the unique key does not depend on GetCompareValue or on
                            // the 100-character cut.
                            newRow["UniqueFullName"] = SecurityUtility.GetSha1Hash(name.ToLowerInvariant());
                        });
                        helper.CopyAllData("Keyword", "Keyword_temp", (oldRow, newRow) =>
                        {
                            var name = oldRow["Name"].ToString();
                            newRow["SortFullName"] = name.ToLowerInvariant().GetCompareValue().Truncate(100).GetDBValue();
                            newRow["UniqueFullName"] = SecurityUtility.GetSha1Hash(name.ToLowerInvariant());
                        });
                        helper.CopyAllData("Library", "Library_temp", (oldRow, newRow) =>
                        {
                            // A throwaway Library, with no owner and Guid.Empty as its id, is
                            // filled with just the columns its FullName needs. The entity's own
                            // FullName property then combines Name and Abbreviation, instead of
                            // the combination being rewritten here.
                            var library = new Library(null, Guid.Empty, false);
                            library._valueData.Name = oldRow["Name"].ToString();
                            library._valueData.Abbreviation = oldRow["Abbreviation"].ToString();
                            newRow["SortFullName"] = library.FullName.ToLowerInvariant().GetCompareValue().Truncate(100).GetDBValue();
                            newRow["UniqueFullName"] = SecurityUtility.GetSha1Hash(library.FullName.ToLowerInvariant());
                        });
                        helper.CopyAllData("Periodical", "Periodical_temp", (oldRow, newRow) =>
                        {
                            // Periodical's FullName depends on three columns: Name,
                            // StandardAbbreviation and ISSN. All three are loaded before FullName
                            // is read.
                            var periodical = new Periodical(null, Guid.Empty, false);
                            periodical._valueData.Name = oldRow["Name"].ToString();
                            periodical._valueData.StandardAbbreviation = oldRow["StandardAbbreviation"].ToString();
                            periodical._valueData.Issn = oldRow["ISSN"].ToString();
                            newRow["SortFullName"] = periodical.FullName.ToLowerInvariant().GetCompareValue().Truncate(100).GetDBValue();
                            newRow["UniqueFullName"] = SecurityUtility.GetSha1Hash(periodical.FullName.ToLowerInvariant());
                        });
                        helper.CopyAllData("Person", "Person_temp", (oldRow, newRow) =>
                        {
                            // Every name part, including LastNameForSorting, is copied into the
                            // temporary Person so that both name properties read below see the
                            // complete set of values.
                            var person = new Person(null, Guid.Empty, false);
                            person._valueData.Abbreviation = oldRow["Abbreviation"].ToString();
                            person._valueData.LastName = oldRow["LastName"].ToString();
                            person._valueData.FirstName = oldRow["FirstName"].ToString();
                            person._valueData.MiddleName = oldRow["MiddleName"].ToString();
                            person._valueData.Prefix = oldRow["Prefix"].ToString();
                            person._valueData.Suffix = oldRow["Suffix"].ToString();
                            person._valueData.LastNameForSorting = oldRow["LastNameForSorting"].ToString();
                            // The sort key comes from GetFullNameForSortingResolved while the
                            // unique key comes from FullName. For a person, the two columns can
                            // therefore be derived from different strings.
                            newRow["SortFullName"] = person.GetFullNameForSortingResolved().ToLowerInvariant().GetCompareValue().Truncate(100).GetDBValue();
                            newRow["UniqueFullName"] = SecurityUtility.GetSha1Hash(person.FullName.ToLowerInvariant());
                        });
                        helper.CopyAllData("Publisher", "Publisher_temp", (oldRow, newRow) =>
                        {
                            var name = oldRow["Name"].ToString();
                            newRow["SortFullName"] = name.ToLowerInvariant().GetCompareValue().Truncate(100).GetDBValue();
                            newRow["UniqueFullName"] = SecurityUtility.GetSha1Hash(name.ToLowerInvariant());
                        });
                        helper.CopyAllData("SeriesTitle", "SeriesTitle_temp", (oldRow, newRow) =>
                        {
                            // SeriesTitle's FullName is computed from Name and
                            // StandardAbbreviation on a throwaway instance, in the same way as for
                            // Periodical.
                            var title = new SeriesTitle(null, Guid.Empty, false);
                            title._valueData.Name = oldRow["Name"].ToString();
                            title._valueData.StandardAbbreviation = oldRow["StandardAbbreviation"].ToString();
                            newRow["SortFullName"] = title.FullName.ToLowerInvariant().GetCompareValue().Truncate(100).GetDBValue();
                            newRow["UniqueFullName"] = SecurityUtility.GetSha1Hash(title.FullName.ToLowerInvariant());
                        });

                        // Redirect triggers
                        var triggerKnowledgeItemCreate = await command.RedirectTriggers("KnowledgeItem");
                        helper.DropTable("KnowledgeItem");
                        helper.RenameTable("KnowledgeItem_temp", "KnowledgeItem");
                        await command.RedirectTriggers(triggerKnowledgeItemCreate);
                        var triggerGroupCreate = await command.RedirectTriggers("Group");
                        helper.DropTable("Group");
                        helper.RenameTable("Group_temp", "Group");
                        await command.RedirectTriggers(triggerGroupCreate);
                        var triggerKeywordCreate = await command.RedirectTriggers("Keyword");
                        helper.DropTable("Keyword");
                        helper.RenameTable("Keyword_temp", "Keyword");
                        await command.RedirectTriggers(triggerKeywordCreate);
                        var triggerLibraryCreate = await command.RedirectTriggers("Library");
                        helper.DropTable("Library");
                        helper.RenameTable("Library_temp", "Library");
                        await command.RedirectTriggers(triggerLibraryCreate);
                        var triggerPeriodicalCreate = await command.RedirectTriggers("Periodical");
                        helper.DropTable("Periodical");
                        helper.RenameTable("Periodical_temp", "Periodical");
                        await command.RedirectTriggers(triggerPeriodicalCreate);
                        var triggerPersonCreate = await command.RedirectTriggers("Person");
                        helper.DropTable("Person");
                        helper.RenameTable("Person_temp", "Person");
                        await command.RedirectTriggers(triggerPersonCreate);
                        var triggerPublisherCreate = await command.RedirectTriggers("Publisher");
                        helper.DropTable("Publisher");
                        helper.RenameTable("Publisher_temp", "Publisher");
                        await command.RedirectTriggers(triggerPublisherCreate);
                        var triggerSeriesTitleCreate = await command.RedirectTriggers("SeriesTitle");
                        helper.DropTable("SeriesTitle");
                        helper.RenameTable("SeriesTitle_temp", "SeriesTitle");
                        await command.RedirectTriggers(triggerSeriesTitleCreate);

                        // This runs once, after all eight renames, so the trigger and index SQL
                        // targets the final table names rather than the *_temp ones.
                        command.CommandText = new KeyedEntitiesTablesTriggerAndIndex_SortFullName_UniqueFullName().TransformText();
                        await command.ExecuteNonQueryAsync();
                        // The version stamp is the last statement in the transaction, so a file
                        // only reports 5.8.6 if every rebuild above succeeded.
                        command.CommandText = "UPDATE DBVersion SET Version = '5.8.6', ServiceRelease = 0";
                        await command.ExecuteNonQueryAsync();
                        transaction.Commit();
                    }
                }
                catch
                {
                    // Rolling back leaves the file at its previous version with its old tables
                    // intact. The exception is rethrown so the caller sees the failure.
                    transaction.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// Adds a StaticIDs column to KnowledgeItem, Reference and Category by rebuilding each
        /// table. Every row gets a JSON array holding its own ID.
        /// </summary>
        internal static async Task Convert_586SR0_To_587(string filePath)
        {
            using (var connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath, CancellationToken.None))
            using (var transaction = ((DbConnection)connectionInfo).BeginTransaction())
            {
                try
                {
                    using (DbCommand command = ((DbConnection)connectionInfo).CreateCommand())
                    {
                        // Creates the three *_temp tables that receive the StaticIDs column. They
                        // must exist before the CopyAllData calls below.
                        command.CommandText = new StaticIDs().TransformText();
                        await command.ExecuteNonQueryAsync();
                        var helper = new SQLiteHelper((SQLiteCommand)command);

                        // Copy data
                        helper.CopyAllData("KnowledgeItem", "KnowledgeItem_temp", (oldRow, newRow) =>
                        {
                            // The array is built by string concatenation. Worked case: an ID whose
                            // text is X becomes the text ["X"], a one-element JSON array.
                            newRow["StaticIDs"] = "[\"" + oldRow["ID"].ToString() + "\"]";
                        });
                        helper.CopyAllData("Reference", "Reference_temp", (oldRow, newRow) =>
                        {
                            newRow["StaticIDs"] = "[\"" + oldRow["ID"].ToString() + "\"]";
                        });
                        helper.CopyAllData("Category", "Category_temp", (oldRow, newRow) =>
                        {
                            newRow["StaticIDs"] = "[\"" + oldRow["ID"].ToString() + "\"]";
                        });

                        // Redirect triggers
                        var triggerKnowledgeItemCreate = await command.RedirectTriggers("KnowledgeItem");
                        helper.DropTable("KnowledgeItem");
                        helper.RenameTable("KnowledgeItem_temp", "KnowledgeItem");
                        await command.RedirectTriggers(triggerKnowledgeItemCreate);

                        var triggerReferenceCreate = await command.RedirectTriggers("Reference");
                        helper.DropTable("Reference");
                        helper.RenameTable("Reference_temp", "Reference");
                        await command.RedirectTriggers(triggerReferenceCreate);

                        // Category goes through the same capture, drop, rename and restore
                        // sequence as the two tables above.
                        var triggerCategoryCreate = await command.RedirectTriggers("Category");
                        helper.DropTable("Category");
                        helper.RenameTable("Category_temp", "Category");
                        await command.RedirectTriggers(triggerCategoryCreate);

                        // Triggers and indexes are recreated only after all three tables are back
                        // under their original names.
                        command.CommandText = new StaticIDsTriggerAndIndex().TransformText();
                        await command.ExecuteNonQueryAsync();
                        command.CommandText = "UPDATE DBVersion SET Version = '5.8.7', ServiceRelease = 0";
                        await command.ExecuteNonQueryAsync();
                        transaction.Commit();
                    }
                }
                catch
                {
                    transaction.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// Sets the text-format and complexity columns for knowledge item text and for the
        /// reference abstract, evaluation and table of contents. Each formatted text is parsed as
        /// RTF. Rows are read completely into a list before any update, because the same command
        /// cannot execute a new statement while its data reader is still open.
        /// </summary>
        internal static async Task Convert_587SR0_To_588(string filePath)
        {
            using (var connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath, CancellationToken.None))
            using (var transaction = ((DbConnection)connectionInfo).BeginTransaction())
            {
                try
                {
                    using (DbCommand command = ((DbConnection)connectionInfo).CreateCommand())
                    {
                        // KnowledgeItem TextSource
                        command.CommandText = @"SELECT ID, TextFormatted FROM KnowledgeItem";

                        // Each entry holds the row ID, the TextFormat value stored as an int, and
                        // the complexity level stored as an int.
                        var knowledgeItemList = new List<Tuple<Guid, int, int>>(); // ID, TextSourceTextFormat, TextComplexity

                        using (var dataReader = await command.ExecuteReaderAsync())
                        {
                            while (await dataReader.ReadAsync())
                            {
                                // A NULL TextFormatted becomes "" through ToString, so the row
                                // keeps the defaults: Text with complexity 0.
                                var text = dataReader[1].ToString();
                                var textSourceTextFormat = TextFormat.Text;
                                var textIsComplex = 0;

                                if (!string.IsNullOrEmpty(text))
                                {
                                    // Non-empty text is parsed as RTF. Only a document with
                                    // content is marked Rtf and given a complexity level; RTF that
                                    // parses to nothing stays Text with complexity 0.
                                    var document = text.RtfToDocument();
                                    if (document.HasContent())
                                    {
                                        textSourceTextFormat = TextFormat.Rtf;
                                        textIsComplex = (int)document.GetComplexityLevel();
                                    }
                                }

                                // GetGuid(0) requires the ID column to be readable as a Guid. A
                                // row where it is not throws, and the whole step rolls back.
                                knowledgeItemList.Add(new Tuple<Guid, int, int>(dataReader.GetGuid(0), (int)textSourceTextFormat, textIsComplex));
                            }
                        }

                        // Update the KnowledgeItem table
                        command.CommandText = "UPDATE KnowledgeItem SET TextSourceTextFormat = @TextSourceTextFormat, TextComplexity = @TextComplexity WHERE ID = @ID";
                        // The parameters are created once, and only their values change per row,
                        // so the loop issues one parameterised UPDATE per collected row.
                        command.Parameters.Clear();
                        var idParameter = command.AddParameterWithValue("@ID");
                        var textSourceTextFormatParameter = command.AddParameterWithValue("@TextSourceTextFormat");
                        var textIsComplexParameter = command.AddParameterWithValue("@TextComplexity");
                        foreach (var tuple in knowledgeItemList)
                        {
                            idParameter.Value = tuple.Item1;
                            textSourceTextFormatParameter.Value = tuple.Item2;
                            textIsComplexParameter.Value = tuple.Item3;
                            await command.ExecuteNonQueryAsync();
                        }

                        // Reference Abstract, Evaluation, TableOfContents
                        command.CommandText = @"SELECT ID, AbstractFormatted, EvaluationFormatted, TableOfContentsFormatted FROM Reference";

                        // Items 2 to 7 alternate format and complexity for the abstract, the
                        // evaluation and the table of contents, in that order.
                        var referenceList = new List<Tuple<Guid, int, int, int, int, int, int>>(); // ID, AbstractSourceTextFormat, AbstractIsComplex, EvaluationSourceTextFormat, EvaluationIsComplex, TableOfContentsSourceTextFormat, TableOfContentsIsComplex

                        using (var dataReader = await command.ExecuteReaderAsync())
                        {
                            while (await dataReader.ReadAsync())
                            {
                                // The trailing underscore is needed because abstract is a C#
                                // keyword.
                                var abstract_ = dataReader[1].ToString();
                                var evaluation = dataReader[2].ToString();
                                var tableOfContents = dataReader[3].ToString();

                                // All three fields start as plain text with complexity 0. Each
                                // field is classified on its own, so one field can become Rtf
                                // while the others stay Text.
                                var abstract_SourceTextFormat = TextFormat.Text;
                                var abstract_IsComplex = 0;
                                var evaluation_SourceTextFormat = TextFormat.Text;
                                var evaluation_IsComplex = 0;
                                var tableOfContents_SourceTextFormat = TextFormat.Text;
                                var tableOfContents_IsComplex = 0;

                                if (!string.IsNullOrEmpty(abstract_))
                                {
                                    var document = abstract_.RtfToDocument();
                                    if (document.HasContent())
                                    {
                                        abstract_SourceTextFormat = TextFormat.Rtf;
                                        abstract_IsComplex = (int)document.GetComplexityLevel();
                                    }
                                }

                                if (!string.IsNullOrEmpty(evaluation))
                                {
                                    var document = evaluation.RtfToDocument();
                                    if (document.HasContent())
                                    {
                                        evaluation_SourceTextFormat = TextFormat.Rtf;
                                        evaluation_IsComplex = (int)document.GetComplexityLevel();
                                    }
                                }

                                if (!string.IsNullOrEmpty(tableOfContents))
                                {
                                    var document = tableOfContents.RtfToDocument();
                                    if (document.HasContent())
                                    {
                                        tableOfContents_SourceTextFormat = TextFormat.Rtf;
                                        tableOfContents_IsComplex = (int)document.GetComplexityLevel();
                                    }
                                }

                                // The tuple order here must match the Item2 to Item7 mapping used
                                // in the update loop below.
                                referenceList.Add(new Tuple<Guid, int, int, int, int, int, int>(dataReader.GetGuid(0),
                                    (int)abstract_SourceTextFormat,
                                    abstract_IsComplex,
                                    (int)evaluation_SourceTextFormat,
                                    evaluation_IsComplex,
                                    (int)tableOfContents_SourceTextFormat,
                                    tableOfContents_IsComplex));
                            }
                        }

                        // Update the Reference table
                        command.CommandText = "UPDATE Reference SET AbstractSourceTextFormat = @AbstractSourceTextFormat, AbstractComplexity = @AbstractComplexity, EvaluationSourceTextFormat = @EvaluationSourceTextFormat, EvaluationComplexity = @EvaluationComplexity, TableOfContentsSourceTextFormat = @TableOfContentsSourceTextFormat, TableOfContentsComplexity = @TableOfContentsComplexity WHERE ID = @ID";
                        // Clearing removes the three KnowledgeItem parameters, so the Reference
                        // UPDATE binds only its own seven.
                        command.Parameters.Clear();
                        // The idParameter variable is reused, but it now refers to a new parameter
                        // added to the cleared collection.
                        idParameter = command.AddParameterWithValue("@ID");
                        var abstractSourceTextFormatParameter = command.AddParameterWithValue("@AbstractSourceTextFormat");
                        var abstractIsComplexParameter = command.AddParameterWithValue("@AbstractComplexity");
                        var evaluationSourceTextFormatParameter = command.AddParameterWithValue("@EvaluationSourceTextFormat");
                        var evaluationIsComplexParameter = command.AddParameterWithValue("@EvaluationComplexity");
                        var tableOfContentsSourceTextFormatParameter = command.AddParameterWithValue("@TableOfContentsSourceTextFormat");
                        var tableOfContentsIsComplexParameter = command.AddParameterWithValue("@TableOfContentsComplexity");
                        foreach (var tuple in referenceList)
                        {
                            idParameter.Value = tuple.Item1;
                            abstractSourceTextFormatParameter.Value = tuple.Item2;
                            abstractIsComplexParameter.Value = tuple.Item3;
                            evaluationSourceTextFormatParameter.Value = tuple.Item4;
                            evaluationIsComplexParameter.Value = tuple.Item5;
                            tableOfContentsSourceTextFormatParameter.Value = tuple.Item6;
                            tableOfContentsIsComplexParameter.Value = tuple.Item7;
                            await command.ExecuteNonQueryAsync();
                        }

                        // The new version is stamped only after both tables have been updated.
                        command.CommandText = "UPDATE DBVersion SET Version = '5.8.8', ServiceRelease = 0";
                        await command.ExecuteNonQueryAsync();
                        transaction.Commit();
                    }
                }
                catch
                {
                    transaction.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// Rebuilds the Reference table so that the data from its ArxivXID column ends up in a
        /// column named ArxivID, then recreates triggers and indexes.
        /// </summary>
        internal static async Task Convert_588SR0_To_589(string filePath)
        {
            using (var connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath, CancellationToken.None))
            using (var transaction = ((DbConnection)connectionInfo).BeginTransaction())
            {
                try
                {
                    using (DbCommand command = ((DbConnection)connectionInfo).CreateCommand())
                    {
                        var helper = new SQLiteHelper((SQLiteCommand)command);
                        // SQLite does not support "DROP COLUMN" so we have to re-create the Reference table as well as its constraints, triggers and indices
                        command.CommandText = new ReferenceTable_ArXivID().TransformText();
                        await command.ExecuteNonQueryAsync();

                        // By its variable name, each key is a destination column and each value a
                        // source column. Here Reference_temp.ArxivID is filled from
                        // Reference.ArxivXID.
                        var destinationSourceDictionary = new Dictionary<string, string>
                        {
                            { "ArxivID", "ArxivXID" },
                        };

                        helper.CopyAllData("Reference", "Reference_temp", destinationSourceDictionary);

                        // Redirect Triggers
                        var triggerReferenceCreate = await command.RedirectTriggers("Reference");
                        helper.DropTable("Reference");
                        helper.RenameTable("Reference_temp", "Reference");
                        await command.RedirectTriggers(triggerReferenceCreate);

                        // Recreates triggers and indexes on the renamed Reference table. It has to
                        // run after the rename so it targets the final table name.
                        command.CommandText = new ReferenceTableTriggerAndIndex_DropSequenceNumber().TransformText();
                        await command.ExecuteNonQueryAsync();
                        command.CommandText = "UPDATE DBVersion SET Version = '5.8.9', ServiceRelease = 0";
                        await command.ExecuteNonQueryAsync();
                        transaction.Commit();
                    }
                }
                catch
                {
                    transaction.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// Changes only the version stamp; no schema or data is touched in this step.
        /// </summary>
        internal static async Task Convert_589SR0_To_5810(string filePath)
        {
            using (var connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath, CancellationToken.None))
            using (var transaction = ((DbConnection)connectionInfo).BeginTransaction())
            {
                try
                {
                    using (DbCommand command = ((DbConnection)connectionInfo).CreateCommand())
                    {
                        command.CommandText = "UPDATE DBVersion SET Version = '5.8.10', ServiceRelease = 0";
                        await command.ExecuteNonQueryAsync();
                        transaction.Commit();
                    }
                }
                catch
                {
                    transaction.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// Adds a Pagination column to Periodical and stamps version 5.8.11.
        /// </summary>
        internal static async Task Convert_5810SR0_To_5811(string filePath)
        {
            using (var connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath, CancellationToken.None))
            using (var transaction = ((DbConnection)connectionInfo).BeginTransaction())
            {
                try
                {
                    using (DbCommand command = ((DbConnection)connectionInfo).CreateCommand())
                    {
                        // SQLite accepts an added NOT NULL column only when it has a non-NULL
                        // default, so every existing periodical row gets 0.
                        command.CommandText = "ALTER TABLE Periodical ADD COLUMN PAGINATION INT NOT NULL CONSTRAINT DF_Periodical_Pagination DEFAULT 0";
                        await command.ExecuteNonQueryAsync();
                        command.CommandText = "UPDATE DBVersion SET Version = '5.8.11', ServiceRelease = 0";
                        await command.ExecuteNonQueryAsync();
                        transaction.Commit();
                    }
                }
                catch
                {
                    transaction.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// Converts Annotation.Quads from a pipe-separated list of quad strings into a JSON array.
        /// NULL or empty values become an empty array.
        /// </summary>
        internal static async Task Convert_5811SR0_To_5812(string filePath)
        {
            using (var connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath, CancellationToken.None))
            using (var transaction = ((DbConnection)connectionInfo).BeginTransaction())
            {
                try
                {
                    using (DbCommand command = ((DbConnection)connectionInfo).CreateCommand())
                    {
                        // All rows are collected before updating, because the reader must be
                        // closed before the same command runs its UPDATE statements.
                        var _quads = new List<(Guid id, IEnumerable<Quad> quads)>();
                        command.CommandText = "SELECT ID, Quads FROM Annotation";
                        using (var reader = await command.ExecuteReaderAsync())
                        {
                            while (reader.Read())
                            {
                                // Worked case: "a|b" splits into two parts, each passed to
                                // Quad.FromString. The Select is lazy, so parsing actually happens
                                // during serialisation in the update loop; a parse error is still
                                // thrown inside the try and rolls back the step.
                                var quadsRaws = reader.IsDBNull(1) ? null : reader.GetString(1);
                                // The raw string is captured by the lambda, so evaluating the
                                // sequence after the reader is closed still works.
                                var quads = string.IsNullOrEmpty(quadsRaws) ? Enumerable.Empty<Quad>() : quadsRaws.Split('|').Select(i => Quad.FromString(i));
                                _quads.Add((reader.GetGuid(0), quads));
                            }
                        }
                        command.CommandText = "UPDATE Annotation SET Quads = @Quads WHERE ID = @ID";
                        // The parameters are added without clearing first; the earlier SELECT did
                        // not add any.
                        var quadParam = command.AddParameterWithValue("@Quads");
                        var idParam = command.AddParameterWithValue("@ID");
                        foreach (var item in _quads)
                        {
                            // Enumerable.Empty serialises to "[]", so annotations that had no
                            // quads get an empty JSON array rather than NULL.
                            quadParam.Value = JsonConvert.SerializeObject(item.quads);
                            idParam.Value = item.id;
                            await command.ExecuteNonQueryAsync();
                        }
                        command.CommandText = "UPDATE DBVersion SET Version = '5.8.12', ServiceRelease = 0";
                        await command.ExecuteNonQueryAsync();
                        transaction.Commit();
                    }
                }
                catch
                {
                    transaction.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// Adds a nullable DateForSorting column to Reference and stamps version 5.8.13. Existing
        /// rows get NULL because no default is given.
        /// </summary>
        internal static async Task Convert_5812_To_5813(string filePath)
        {
            using (var connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath, CancellationToken.None))
            using (var transaction = ((DbConnection)connectionInfo).BeginTransaction())
            {
                try
                {
                    using (DbCommand command = ((DbConnection)connectionInfo).CreateCommand())
                    {
                        command.CommandText = "alter table Reference add DateForSorting DateTime";
                        await command.ExecuteNonQueryAsync();
                        command.CommandText = "UPDATE DBVersion SET Version = '5.8.13', ServiceRelease = 0";
                        await command.ExecuteNonQueryAsync();
                        transaction.Commit();
                    }
                }
                catch
                {
                    transaction.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// Changes only the version stamp to 5.8.14.
        /// </summary>
        internal static async Task Convert_5813_To_5814(string filePath)
        {
            using (var connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath, CancellationToken.None))
            using (var transaction = ((DbConnection)connectionInfo).BeginTransaction())
            {
                try
                {
                    using (DbCommand command = ((DbConnection)connectionInfo).CreateCommand())
                    {
                        command.CommandText = "UPDATE DBVersion SET Version = '5.8.14', ServiceRelease = 0";
                        await command.ExecuteNonQueryAsync();
                        transaction.Commit();
                    }
                }
                catch
                {
                    transaction.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// Fixes duplicate key violations before updating the database version.
        /// </summary>
        internal static async Task Convert_5814_To_6000(string filePath)
        {
            // Unlike the earlier steps, this one uses a TransactionScope instead of an explicit
            // DbTransaction. If an exception leaves the block before Complete is called, disposing
            // the scope does not commit.
            using (var scope = GarretraTransaction.CreateTransactionScope(DatabaseType.SQLite, TransactionScopeOption.Required, System.Transactions.IsolationLevel.Unspecified))
            {
                using (var connection = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath, CancellationToken.None))
                {
                    var sanitizer = new SQLiteDuplicateKeySanitizer();
                    sanitizer.Execute(connection.Connection);

                    using (var command = ((DbConnection)connection).CreateCommand())
                    {
                        // This stamp uses a four-part version string, unlike the three-part
                        // strings written by the earlier steps.
                        command.CommandText = "UPDATE DBVersion SET Version = '6.0.0.0', ServiceRelease = 0";
                        await command.ExecuteNonQueryAsync();
                    }
                }
                // Complete is called after the connection has been disposed, and only if both the
                // sanitizer and the version update returned normally.
                scope.Complete();
            }
        }

    }
}
