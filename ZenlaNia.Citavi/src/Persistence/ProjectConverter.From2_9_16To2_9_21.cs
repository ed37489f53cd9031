/*
 * Upgrades a SQLite project database one schema step at a time, from BaseCtaVersion 2.9.16 to
 * 2.9.21. Each step opens its own connection and transaction, runs its statements, stamps the new
 * version into ProjectSettings, and then either commits or rolls back and rethrows. Tables are
 * changed by a rebuild: create a new table, copy the rows into it, capture and drop the old
 * table's triggers, drop the old table, rename the new one and replay the captured triggers. Later
 * steps read columns that only earlier steps create, so the steps must run in version order. The
 * first step also writes embedded thumbnail images out as files next to the project.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
// ReSharper disable AccessToModifiedClosure

namespace ZenlaNia.Citavi.Persistence;

internal static partial class ProjectConverter
{
	/// <summary>
	/// Replaces KnowledgeItem's FileLink and Thumbnail columns with Address and AddressInfo. Each
	/// thumbnail is saved as an image file in an attachments folder beside c5ProjectFilePath, and
	/// each file link is parsed as a URI.
	/// </summary>
	private static async Task Convert_2_9_16_To_2_9_17(string filePath, string c5ProjectFilePath)
	{
		// The folder is derived from the directory of c5ProjectFilePath, not from filePath, so the
		// images land next to that other project file.
		var citavi5FilesFolder = new DirectoryInfo(Path.Combine(Path.GetDirectoryName(c5ProjectFilePath), "Citavi Attachments"));

		// The using declarations dispose the transaction and then the connection when the method
		// ends. The transaction covers only database work; image files saved further down are
		// written outside it.
		using var connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath);
		using var transaction = connectionInfo.BeginTransaction();

		try
		{
			using (var command = connectionInfo.CreateCommand())
			{
				// The count is used only as the initial capacity of the item list below.
				command.CommandText = "SELECT COUNT(*) FROM KnowledgeItem";

				// Read Each KnowledgeItem from Database
				var count = Convert.ToInt32(await command.ExecuteScalarAsync());

				// The new layout drops FileLink and Thumbnail and adds Address and AddressInfo. It
				// keeps the LastModifiedBy and LastModifiedOn names, which the 2.9.19 step
				// renames.
				command.CommandText = "CREATE TABLE KnowledgeItem2 (ID TEXT CONSTRAINT PK_KnowledgeItem PRIMARY KEY, Address TEXT, AddressInfo INT, CoreStatement TEXT, CoreStatementUpdateType INT, EndPage TEXT, ImageDescription TEXT, KnowledgeItemType INT, LastModifiedBy TEXT,  LastModifiedOn DATETIME, NumberingType INT, NumeralSystem INT, QuotationIndex INT, QuotationType INT, ReferenceID TEXT, StartPage TEXT, [Text] TEXT, TextRTF TEXT, RecordVersion LONG DEFAULT '0')";
				await command.ExecuteNonQueryAsync();

				// The reader indexes 0 to 18 used below follow this column order exactly, so
				// adding or moving a column here means renumbering every index in the loop.
				command.CommandText = "SELECT ID, CoreStatement, CoreStatementUpdateType, EndPage, FileLink, ImageDescription, KnowledgeItemType, LastModifiedBy, LastModifiedOn, NumberingType, NumeralSystem, QuotationIndex, QuotationType, ReferenceID, StartPage, Text, TextRTF, Thumbnail, RecordVersion FROM KnowledgeItem";

				// All rows are buffered in memory first because the same command object is reused
				// for the inserts, and its reader has to be closed before the command text
				// changes.
				var c16KnowledgeItems = new List<C16KnowledgeItem>(count);

				using (var knowledgeItemReader = await command.ExecuteReaderAsync())
				{
					while (knowledgeItemReader.Read())
					{
						var c16KnowledgeItem = new C16KnowledgeItem();

						// The values stay as raw objects, including DBNull, so they can be handed
						// unchanged to the insert parameters later.
						c16KnowledgeItem.Id                      = knowledgeItemReader[0];
						c16KnowledgeItem.CoreStatement           = knowledgeItemReader[1];
						c16KnowledgeItem.CoreStatementUpdateType = knowledgeItemReader[2];
						c16KnowledgeItem.EndPage                 = knowledgeItemReader[3];
						// Only FileLink is turned into a string, with NULL becoming empty, so that
						// the branch below can treat a missing link and an empty one the same way.
						c16KnowledgeItem.FileLink                = knowledgeItemReader.IsDBNull(4) ? string.Empty : knowledgeItemReader[4].ToString();
						c16KnowledgeItem.ImageDescription        = knowledgeItemReader[5];
						c16KnowledgeItem.KnowledgeItemType       = knowledgeItemReader[6];
						c16KnowledgeItem.LastModifiedBy          = knowledgeItemReader[7];
						c16KnowledgeItem.LastModifiedOn          = knowledgeItemReader[8];
						c16KnowledgeItem.NumberingType           = knowledgeItemReader[9];
						c16KnowledgeItem.NumeralSystem           = knowledgeItemReader[10];
						c16KnowledgeItem.QuotationIndex          = knowledgeItemReader[11];
						c16KnowledgeItem.QuotationType           = knowledgeItemReader[12];
						c16KnowledgeItem.ReferenceID             = knowledgeItemReader[13];
						c16KnowledgeItem.StartPage               = knowledgeItemReader[14];
						c16KnowledgeItem.Text                    = knowledgeItemReader[15];
						c16KnowledgeItem.TextRTF                 = knowledgeItemReader[16];
						c16KnowledgeItem.Thumbnail               = knowledgeItemReader[17];
						c16KnowledgeItem.RecordVersion           = knowledgeItemReader[18];

						c16KnowledgeItems.Add(c16KnowledgeItem);
					}
				}

				// The column names are matched case-insensitively by SQLite, so TextRtf here is
				// the same column as TextRTF in the table definition.
				command.CommandText = "INSERT INTO KnowledgeItem2 ( ID,  Address,  AddressInfo,  CoreStatement,  CoreStatementUpdateType,  EndPage,  ImageDescription,  KnowledgeItemType,  LastModifiedBy, LastModifiedOn, NumberingType,  NumeralSystem,  QuotationIndex,  QuotationType,  ReferenceID,  StartPage, [Text], TextRtf,  RecordVersion ) VALUES (@ID, @Address, @AddressInfo, @CoreStatement, @CoreStatementUpdateType, @EndPage, @ImageDescription, @KnowledgeItemType, @LastModifiedBy,@LastModifiedOn, @NumberingType, @NumeralSystem, @QuotationIndex, @QuotationType, @ReferenceID, @StartPage, @Text, @TextRtf, @RecordVersion )";

				// The parameters are created once with DBNull. Each row then only overwrites their
				// Value before the shared command is executed again.
				command.Parameters.Clear();

				var idParameter                      = command.AddParameterWithValue("@ID", DBNull.Value);
				var addressParameter                 = command.AddParameterWithValue("@Address", DBNull.Value);
				var addressInfoParameter             = command.AddParameterWithValue("@AddressInfo", DBNull.Value);
				var coreStatementParameter           = command.AddParameterWithValue("@CoreStatement", DBNull.Value);
				var coreStatementUpdateTypeParameter = command.AddParameterWithValue("@CoreStatementUpdateType", DBNull.Value);
				var endPageParameter                 = command.AddParameterWithValue("@EndPage", DBNull.Value);
				var imageDescriptionParameter        = command.AddParameterWithValue("@ImageDescription", DBNull.Value);
				var knowledgeItemTypeParameter       = command.AddParameterWithValue("@KnowledgeItemType", DBNull.Value);
				var lastModifiedByParameter          = command.AddParameterWithValue("@LastModifiedBy", DBNull.Value);
				var lastModifiedOnParameter          = command.AddParameterWithValue("@LastModifiedOn", DBNull.Value);
				var numberingTypeParameter           = command.AddParameterWithValue("@NumberingType", DBNull.Value);
				var numeralSystemParameter           = command.AddParameterWithValue("@NumeralSystem", DBNull.Value);
				var quotationIndexParameter          = command.AddParameterWithValue("@QuotationIndex", DBNull.Value);
				var quotationTypeParameter           = command.AddParameterWithValue("@QuotationType", DBNull.Value);
				var referenceIdParameter             = command.AddParameterWithValue("@ReferenceID", DBNull.Value);
				var startPageParameter               = command.AddParameterWithValue("@StartPage", DBNull.Value);
				var textParameter                    = command.AddParameterWithValue("@Text", DBNull.Value);
				var textRtfParameter                 = command.AddParameterWithValue("@TextRtf", DBNull.Value);
				var recordVersionParameter           = command.AddParameterWithValue("@RecordVersion", DBNull.Value);

				foreach (var c16KnowledgeItem in c16KnowledgeItems)
				{
					idParameter.Value = c16KnowledgeItem.Id;

					// This branch chooses Address and AddressInfo. With no link and a thumbnail,
					// the image is saved and AddressInfo is 1. With no link and no thumbnail, both
					// are NULL. A link that cannot be parsed gives NULL. An absolute file URI
					// gives 2, another absolute URI gives 4, and a relative URI gives 3.
					if (string.IsNullOrEmpty(c16KnowledgeItem.FileLink))
					{
						if (c16KnowledgeItem.Thumbnail != DBNull.Value)
						{
							// The base name comes from ImageDescription, falls back to
							// CoreStatement, and is empty if both are NULL.
							var fileName = c16KnowledgeItem.ImageDescription == DBNull.Value ? c16KnowledgeItem.CoreStatement == DBNull.Value ? string.Empty : c16KnowledgeItem.CoreStatement.ToString() : c16KnowledgeItem.ImageDescription.ToString();
							// Dots are removed so that ChangeExtension below does not cut the text
							// at the last dot. For example, "Fig. 3" kept as is would become
							// "Fig.jpg", while "Fig 3" becomes "Fig 3.jpg".
							fileName = fileName.Replace(".", "");
							if (string.IsNullOrEmpty(fileName))
							{
								// A random name such as "abcd1234.xyz" already has a dot, so
								// ChangeExtension replaces only its own extension, giving
								// "abcd1234.jpg".
								fileName = Path.GetRandomFileName();
							}
							else
							{
								// Long text is cut to its first 25 characters before it is passed
								// through GetValidFileName. A 40-character description keeps
								// characters 0 to 24.
								if (fileName.Length > 25)
								{
									fileName = fileName.Substring(0, 25);
								}

								fileName = Path2.GetValidFileName(fileName);
							}

							fileName = Path.ChangeExtension(fileName, ".jpg");

							// From here on, fileName is used as the full path to save to; only its
							// file-name part is stored in Address.
							fileName = Path2.GetUniqueFilePath(citavi5FilesFolder, fileName);

							// Save the image
							using (var ms = new MemoryStream(c16KnowledgeItem.Thumbnail as byte[]))
							{
								// Image.FromStream needs its stream to stay open for as long as
								// the image is used, so the MemoryStream is disposed only after
								// Save has finished.
								using (var image = Image.FromStream(ms))
								{
									image.Save(fileName);
								}
							}

							// Only the bare file name is stored; the folder is implied by where
							// the file was saved.
							addressParameter.Value     = Path.GetFileName(fileName);
							addressInfoParameter.Value = 1;
						}
						else
						{
							addressParameter.Value     = DBNull.Value;
							addressInfoParameter.Value = DBNull.Value;
						}
					}
					else
					{
						// Surrounding quotes and spaces are trimmed from both ends first. For
						// example, "\"C:\\a b.pdf\" " becomes C:\a b.pdf before it is parsed.
						var uri = UriUtility.CreateUri(c16KnowledgeItem.FileLink.Trim('\"', ' '));
						if (uri == null)
						{
							addressParameter.Value     = DBNull.Value;
							addressInfoParameter.Value = DBNull.Value;
						}
						else if (uri.IsAbsoluteUri)
						{
							// IsFile is true for file-scheme URIs; other absolute URIs, such as
							// web addresses, take the else branch.
							if (uri.IsFile)
							{
								addressParameter.Value     = UriUtility.GetLocalPathSafe(uri);
								addressInfoParameter.Value = 2;
							}
							else
							{
								addressParameter.Value     = UriUtility.ToString(uri, UriFormatStyle.Absolute);
								addressInfoParameter.Value = 4;
							}
						}
						else
						{
							addressParameter.Value     = UriUtility.ToString(uri, UriFormatStyle.Absolute);
							addressInfoParameter.Value = 3;
						}
					}

					// The remaining columns are copied one to one, with DBNull passed through as
					// SQL NULL.
					coreStatementParameter.Value           = c16KnowledgeItem.CoreStatement;
					coreStatementUpdateTypeParameter.Value = c16KnowledgeItem.CoreStatementUpdateType;
					endPageParameter.Value                 = c16KnowledgeItem.EndPage;
					imageDescriptionParameter.Value        = c16KnowledgeItem.ImageDescription;
					knowledgeItemTypeParameter.Value       = c16KnowledgeItem.KnowledgeItemType;
					lastModifiedByParameter.Value          = c16KnowledgeItem.LastModifiedBy;
					lastModifiedOnParameter.Value          = c16KnowledgeItem.LastModifiedOn;
					numberingTypeParameter.Value           = c16KnowledgeItem.NumberingType;
					numeralSystemParameter.Value           = c16KnowledgeItem.NumeralSystem;
					quotationIndexParameter.Value          = c16KnowledgeItem.QuotationIndex;
					quotationTypeParameter.Value           = c16KnowledgeItem.QuotationType;
					referenceIdParameter.Value             = c16KnowledgeItem.ReferenceID;
					startPageParameter.Value               = c16KnowledgeItem.StartPage;
					textParameter.Value                    = c16KnowledgeItem.Text;
					textRtfParameter.Value                 = c16KnowledgeItem.TextRTF;
					recordVersionParameter.Value           = c16KnowledgeItem.RecordVersion;

					// One insert runs per buffered item, all inside the same transaction.
					await command.ExecuteNonQueryAsync();
				}

				// In SQLite, index names are unique across the whole schema, so the name is freed
				// here so the index can be created again on the rebuilt table.
				command.CommandText = "DROP INDEX IF EXISTS IDX_KnowledgeItem_Reference";
				await command.ExecuteNonQueryAsync();

				// Whatever DropTriggers captures here, before the drop, is replayed by
				// RestoreTriggers once the new table carries the old name. Both calls must stay
				// around the drop and rename, in this order.
				var triggerText = await DropTriggers(command, "KnowledgeItem");

				// Dropping a table in SQLite also removes its triggers, which is why they are
				// captured just above.
				command.CommandText = "DROP TABLE KnowledgeItem";
				await command.ExecuteNonQueryAsync();

				// After the rename, the rebuilt table answers to the old name for every later
				// statement and for triggers that refer to it.
				command.CommandText = "ALTER TABLE KnowledgeItem2 RENAME TO KnowledgeItem";
				await command.ExecuteNonQueryAsync();

				command.CommandText = "CREATE INDEX [IDX_KnowledgeItem_Reference] ON [KnowledgeItem]([ReferenceID], [QuotationIndex])";
				await command.ExecuteNonQueryAsync();

				await RestoreTriggers(command, triggerText);

				// The version stamp is written inside the same transaction, so it becomes visible
				// only together with the schema changes.
				command.CommandText = "UPDATE ProjectSettings SET BaseCtaVersion = '2.9.17'";
				await command.ExecuteNonQueryAsync();
			}

			// Commit is reached only if every statement, insert and image save has succeeded.
			transaction.Commit();
		}
		catch
		{
			// A bare throw after the rollback passes the original exception and its stack trace on
			// to the caller.
			transaction.Rollback();
			throw;
		}
	}

	/// <summary>
	/// Adds a cascade-delete trigger to KnowledgeItem. IF NOT EXISTS makes the statement do nothing
	/// if a trigger with that name is already present.
	/// </summary>
	private static async Task Convert_2_9_17_To_2_9_18(string filePath)
	{
		using var connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath);
		using var transaction = connectionInfo.BeginTransaction();

		try
		{
			using (var command = connectionInfo.CreateCommand())
			{
				// When an item is deleted, its EntityLink rows on either side are deleted, along
				// with its category and keyword link rows.
				command.CommandText = "CREATE TRIGGER IF NOT EXISTS KnowledgeItem_CascadeDelete AFTER DELETE ON KnowledgeItem FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE ActiveEntityID = OLD.ID; DELETE FROM EntityLink WHERE PassiveEntityID = OLD.ID; DELETE FROM KnowledgeItemCategory WHERE KnowledgeItemID = OLD.ID; DELETE FROM KnowledgeItemKeyword WHERE KnowledgeItemID = OLD.ID; END;";
				await command.ExecuteNonQueryAsync();

				command.CommandText = "UPDATE ProjectSettings SET BaseCtaVersion = '2.9.18'";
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
	/// Renames LastModifiedBy and LastModifiedOn to ModifiedBy and ModifiedOn in Reference,
	/// KnowledgeItem and TaskItem by rebuilding each table. It also gives TaskItem a new FileLink
	/// column and re-creates each table's indexes and cascade-delete trigger under their former
	/// names.
	/// </summary>
	private static async Task Convert_2_9_18_To_2_9_19(string filePath)
	{
		using var connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath);
		using var transaction = connectionInfo.BeginTransaction();

		try
		{
			using (var command = connectionInfo.CreateCommand())
			{
				// This trigger is dropped here and is not re-created anywhere in this step.
				command.CommandText = "DROP TRIGGER IF EXISTS Reference_SequenceNumber_AutoIncrement";
				await command.ExecuteNonQueryAsync();

				command.CommandText = "DROP TRIGGER IF EXISTS Reference_CascadeDelete";
				await command.ExecuteNonQueryAsync();

				// These index names must be free before the CREATE INDEX statements that follow
				// the rename.
				command.CommandText = "DROP INDEX IF EXISTS IDX_Reference_ID";
				await command.ExecuteNonQueryAsync();

				command.CommandText = "DROP INDEX IF EXISTS IDX_SequenceNumber";
				await command.ExecuteNonQueryAsync();

				command.CommandText = "DROP INDEX IF EXISTS IDX_Reference_Periodical";
				await command.ExecuteNonQueryAsync();

				command.CommandText = "DROP INDEX IF EXISTS IDX_Reference_SeriesTitle";
				await command.ExecuteNonQueryAsync();

				command.CommandText = "CREATE TABLE Reference2 (ID TEXT CONSTRAINT PK_Reference PRIMARY KEY, Abstract TEXT, AbstractRTF TEXT, AccessDate TEXT, Additions TEXT, BibTeXKey TEXT, CitationKey TEXT, CitationKeyUpdateType INT, CoverPath TEXT, CreatedBy TEXT, CreatedOn DATETIME, CustomField1 TEXT, CustomField2 TEXT, CustomField3 TEXT, CustomField4 TEXT, CustomField5 TEXT, CustomField6 TEXT, CustomField7 TEXT, CustomField8 TEXT, CustomField9 TEXT, [Date] TEXT, Date2 TEXT, DefaultLocationID TEXT, DOI TEXT, Edition TEXT, EndPage TEXT, Evaluation TEXT, EvaluationRTF TEXT, HasLabel1 BOOL, HasLabel2 BOOL, ISBN TEXT, [Language] TEXT, ModifiedBy TEXT, ModifiedOn DATETIME, Notes TEXT, [Number] TEXT, NumberOfVolumes TEXT, OnlineAddress TEXT, OriginalCheckedBy TEXT, OriginalPublication TEXT, PageCount TEXT, PageCountNumeralSystem INT, PageRangeNumberingType INT, PageRangeNumeralSystem INT, ParallelTitle  TEXT, PeriodicalID TEXT, PlaceOfPublication TEXT, Price TEXT, PubMedID TEXT, Rating INT, ReferenceType TEXT, SequenceNumber INT, SeriesTitleID TEXT, ShortTitle TEXT, ShortTitleUpdateType INT, SourceOfBibliographicInformation TEXT, SpecificField1 TEXT, SpecificField2 TEXT, SpecificField3 TEXT, SpecificField4 TEXT, SpecificField5 TEXT, SpecificField6 TEXT, SpecificField7 TEXT, StartPage TEXT, StorageMedium TEXT, Subtitle TEXT, TableOfContents TEXT, TableOfContentsRTF TEXT, TextLinks TEXT, Title TEXT, TitleInOtherLanguages TEXT, TitleSupplement TEXT, TranslatedTitle TEXT, UniformTitle TEXT, [Volume] TEXT, [Year] TEXT, RecordVersion LONG DEFAULT '0')";
				await command.ExecuteNonQueryAsync();

				// INSERT ... SELECT maps columns by position, not by name. LastModifiedBy and
				// LastModifiedOn in the SELECT list fill ModifiedBy and ModifiedOn because they
				// stand at the same positions; inserting a column into one list and not the other
				// shifts every value after it.
				command.CommandText = "INSERT INTO Reference2 (      ID, Abstract, AbstractRTF, AccessDate, Additions, BibTeXKey, CitationKey, CitationKeyUpdateType, CoverPath, CreatedBy, CreatedOn, CustomField1, CustomField2, CustomField3, CustomField4, CustomField5, CustomField6, CustomField7, CustomField8, CustomField9, [Date], Date2, DefaultLocationId, DOI, Edition, EndPage, Evaluation, EvaluationRTF, HasLabel1, HasLabel2, ISBN, [Language],     ModifiedBy,     ModifiedOn, Notes, [Number], NumberOfVolumes, OnlineAddress, OriginalCheckedBy, OriginalPublication, PageCount, PageCountNumeralSystem, PageRangeNumberingType, PageRangeNumeralSystem, ParallelTitle, PeriodicalID, PlaceOfPublication, Price, PubMedID, Rating, ReferenceType, SequenceNumber, SeriesTitleID, ShortTitle, ShortTitleUpdateType, SourceOfBibliographicInformation, SpecificField1, SpecificField2, SpecificField3, SpecificField4, SpecificField5, SpecificField6, SpecificField7, StartPage, StorageMedium, Subtitle, TableOfContents, TableOfContentsRTF, TextLinks, Title, TitleInOtherLanguages, TitleSupplement, TranslatedTitle, UniformTitle, Volume, [Year], RecordVersion ) SELECT ID, Abstract, AbstractRTF, AccessDate, Additions, BibTeXKey, CitationKey, CitationKeyUpdateType, CoverPath, CreatedBy, CreatedOn, CustomField1, CustomField2, CustomField3, CustomField4, CustomField5, CustomField6, CustomField7, CustomField8, CustomField9, [Date], Date2, DefaultLocationId, DOI, Edition, EndPage, Evaluation, EvaluationRtf, HasLabel1, HasLabel2, ISBN, [Language], LastModifiedBy, LastModifiedOn, Notes, [Number], NumberOfVolumes, OnlineAddress, OriginalCheckedBy, OriginalPublication, PageCount, PageCountNumeralSystem, PageRangeNumberingType, PageRangeNumeralSystem, ParallelTitle, PeriodicalID, PlaceOfPublication, Price, PubMedID, Rating, ReferenceType, SequenceNumber, SeriesTitleID, ShortTitle, ShortTitleUpdateType, SourceOfBibliographicInformation, SpecificField1, SpecificField2, SpecificField3, SpecificField4, SpecificField5, SpecificField6, SpecificField7, StartPage, StorageMedium, Subtitle, TableOfContents, TableOfContentsRTF, TextLinks, Title, TitleInOtherLanguages, TitleSupplement, TranslatedTitle, UniformTitle, Volume, [Year], RecordVersion FROM Reference";
				await command.ExecuteNonQueryAsync();

				// Both named Reference triggers were dropped above, so they cannot be among what
				// is captured here. Reference_CascadeDelete is re-created explicitly further down
				// instead.
				var triggerText = await DropTriggers(command, "Reference");

				command.CommandText = "DROP TABLE [Reference]";
				await command.ExecuteNonQueryAsync();

				command.CommandText = "ALTER TABLE Reference2 RENAME TO [Reference]";
				await command.ExecuteNonQueryAsync();

				await RestoreTriggers(command, triggerText);

				command.CommandText = "CREATE INDEX [IDX_Reference_ID] ON [Reference] ([ID])";
				await command.ExecuteNonQueryAsync();

				command.CommandText = "CREATE INDEX [IDX_SequenceNumber] ON [Reference] ([SequenceNumber])";
				await command.ExecuteNonQueryAsync();

				command.CommandText = "CREATE INDEX [IDX_Reference_Periodical] ON [Reference] ([PeriodicalID])";
				await command.ExecuteNonQueryAsync();

				command.CommandText = "CREATE INDEX [IDX_Reference_SeriesTitle] ON [Reference] ([SeriesTitleID])";
				await command.ExecuteNonQueryAsync();

				// Deleting from KnowledgeItem inside this trigger fires
				// KnowledgeItem_CascadeDelete, re-created below, so deleting a reference also
				// clears the links of its knowledge items.
				command.CommandText = "CREATE TRIGGER Reference_CascadeDelete AFTER DELETE ON Reference FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE ActiveEntityID = OLD.ID; DELETE FROM EntityLink WHERE PassiveEntityID = OLD.ID; DELETE FROM KnowledgeItem WHERE ReferenceID = OLD.ID; DELETE FROM Location WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceAuthor WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceCategory WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceCollaborator WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceEditor WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceKeyword WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceOrganization WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceOthersInvolved WHERE ReferenceID = OLD.ID; DELETE FROM ReferencePublisher WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceReference WHERE ParentReferenceID = OLD.ID OR ChildReferenceID = OLD.ID; DELETE FROM TaskItem WHERE ReferenceID = OLD.ID; END;";
				await command.ExecuteNonQueryAsync();

				// KnowledgeItem now goes through the same sequence: drop its named trigger and
				// index, rebuild, replay the captured triggers, then re-create the index and the
				// trigger.
				command.CommandText = "DROP TRIGGER IF EXISTS KnowledgeItem_CascadeDelete";
				await command.ExecuteNonQueryAsync();

				command.CommandText = "DROP INDEX IF EXISTS IDX_KnowledgeItem_Reference";
				await command.ExecuteNonQueryAsync();

				command.CommandText = "CREATE TABLE KnowledgeItem2 (ID TEXT CONSTRAINT PK_KnowledgeItem PRIMARY KEY, Address TEXT, AddressInfo INT, CoreStatement TEXT, CoreStatementUpdateType INT, EndPage TEXT, ImageDescription TEXT, KnowledgeItemType INT, ModifiedBy TEXT,  ModifiedOn DATETIME, NumberingType INT, NumeralSystem INT, QuotationIndex INT, QuotationType INT, ReferenceID TEXT, StartPage TEXT, [Text] TEXT, TextRTF TEXT, RecordVersion LONG DEFAULT '0')";
				await command.ExecuteNonQueryAsync();

				// This copy reads Address and AddressInfo, which exist only after the 2.9.17 step
				// has run.
				command.CommandText = "INSERT INTO KnowledgeItem2 (      ID, Address, AddressInfo, CoreStatement, CoreStatementUpdateType, EndPage, ImageDescription, KnowledgeItemType,     ModifiedBy,     ModifiedOn, NumberingType, NumeralSystem, QuotationIndex, QuotationType, ReferenceID, StartPage, [Text], TextRtf, RecordVersion ) SELECT ID, Address, AddressInfo, CoreStatement, CoreStatementUpdateType, EndPage, ImageDescription, KnowledgeItemType, LastModifiedBy, LastModifiedOn, NumberingType, NumeralSystem, QuotationIndex, QuotationType, ReferenceID, StartPage, [Text], TextRtf, RecordVersion FROM KnowledgeItem";
				await command.ExecuteNonQueryAsync();

				// The variable is reused; the Reference triggers it held have already been
				// restored above.
				triggerText = await DropTriggers(command, "KnowledgeItem");

				command.CommandText = "DROP TABLE [KnowledgeItem]";
				await command.ExecuteNonQueryAsync();

				command.CommandText = "ALTER TABLE KnowledgeItem2 RENAME TO [KnowledgeItem]";
				await command.ExecuteNonQueryAsync();

				await RestoreTriggers(command, triggerText);

				command.CommandText = "CREATE INDEX [IDX_KnowledgeItem_Reference] ON [KnowledgeItem]([ReferenceID], [QuotationIndex])";
				await command.ExecuteNonQueryAsync();

				command.CommandText = "CREATE TRIGGER KnowledgeItem_CascadeDelete AFTER DELETE ON KnowledgeItem FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE ActiveEntityID = OLD.ID; DELETE FROM EntityLink WHERE PassiveEntityID = OLD.ID; DELETE FROM KnowledgeItemCategory WHERE KnowledgeItemID = OLD.ID; DELETE FROM KnowledgeItemKeyword WHERE KnowledgeItemID = OLD.ID; END;";
				await command.ExecuteNonQueryAsync();

				command.CommandText = "DROP TRIGGER IF EXISTS TaskItem_CascadeDelete";
				await command.ExecuteNonQueryAsync();

				command.CommandText = "DROP INDEX IF EXISTS IDX_TaskItem_Reference";
				await command.ExecuteNonQueryAsync();

				// FileLink is new in TaskItem2.
				command.CommandText = "CREATE TABLE TaskItem2 (ID TEXT CONSTRAINT PK_TaskItem PRIMARY KEY, CreatedBy TEXT, CreatedOn DATETIME, DueDate DATETIME, FileLink TEXT, Importance INT, ModifiedBy TEXT, ModifiedOn DATETIME, Name TEXT, Notes TEXT, ReferenceID TEXT, ReferenceTaskIndex Integer, [State] INT, RecordVersion LONG DEFAULT '0')";
				await command.ExecuteNonQueryAsync();

				// FileLink is absent from both column lists, so every copied task gets NULL in it.
				command.CommandText = "INSERT INTO TaskItem2 (      ID, CreatedBy, CreatedOn, DueDate, Importance,     ModifiedBy,     ModifiedOn, Name, Notes, ReferenceID, ReferenceTaskIndex, [State], RecordVersion ) SELECT ID, CreatedBy, CreatedOn, DueDate, Importance, LastModifiedBy, LastModifiedOn, Name, Notes, ReferenceID, ReferenceTaskIndex, [State], RecordVersion FROM TaskItem";
				await command.ExecuteNonQueryAsync();

				triggerText = await DropTriggers(command, "TaskItem");

				command.CommandText = "DROP TABLE [TaskItem]";
				await command.ExecuteNonQueryAsync();

				command.CommandText = "ALTER TABLE TaskItem2 RENAME TO [TaskItem]";
				await command.ExecuteNonQueryAsync();

				await RestoreTriggers(command, triggerText);

				command.CommandText = "CREATE INDEX [IDX_TaskItem_Reference] ON [TaskItem]([ReferenceID], [ReferenceTaskIndex])";
				await command.ExecuteNonQueryAsync();

				// Only EntityLink rows are cleaned up when a task is deleted.
				command.CommandText = "CREATE TRIGGER TaskItem_CascadeDelete AFTER DELETE ON TaskItem FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE ActiveEntityID = OLD.ID; DELETE FROM EntityLink WHERE PassiveEntityID = OLD.ID; END;";
				await command.ExecuteNonQueryAsync();

				command.CommandText = "UPDATE ProjectSettings SET BaseCtaVersion = '2.9.19'";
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
	/// Only removes the sequence-number trigger and stamps the version. IF EXISTS makes the drop do
	/// nothing when the 2.9.19 step has already removed the trigger.
	/// </summary>
	private static async Task Convert_2_9_19_To_2_9_20(string filePath)
	{
		using var connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath);
		using var transaction = connectionInfo.BeginTransaction();

		try
		{
			using (var command = connectionInfo.CreateCommand())
			{
				command.CommandText = "DROP TRIGGER IF EXISTS Reference_SequenceNumber_AutoIncrement";
				await command.ExecuteNonQueryAsync();

				command.CommandText = "UPDATE ProjectSettings SET BaseCtaVersion = '2.9.20'";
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
	/// Rebuilds CategoryCategory so that ChildCategoryID becomes SubcategoryID and becomes NOT
	/// NULL. It also re-creates the parent-category index and the Category cascade-delete trigger.
	/// </summary>
	private static async Task Convert_2_9_20_To_2_9_21(string filePath)
	{
		using var connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath);
		using var transaction = connectionInfo.BeginTransaction();

		try
		{
			using (var command = connectionInfo.CreateCommand())
			{
				command.CommandText = "DROP INDEX IF EXISTS IDX_Category_ParentCategory";
				await command.ExecuteNonQueryAsync();

				command.CommandText = "DROP TRIGGER IF EXISTS Category_CascadeDelete";
				await command.ExecuteNonQueryAsync();

				// Because SubcategoryID is NOT NULL, any old row with a NULL ChildCategoryID makes
				// the copy below fail, and the step rolls back.
				command.CommandText = "CREATE TABLE CategoryCategory2 (ParentCategoryID TEXT, SubcategoryID TEXT NOT NULL, [Index] INT)";
				await command.ExecuteNonQueryAsync();

				// Columns are again mapped by position, so ChildCategoryID fills SubcategoryID.
				command.CommandText = "INSERT INTO CategoryCategory2 (ParentCategoryID, SubcategoryID, [Index]) SELECT ParentCategoryID, ChildCategoryID, [Index] FROM CategoryCategory";
				await command.ExecuteNonQueryAsync();

				var triggerText = await DropTriggers(command, "CategoryCategory");

				command.CommandText = "DROP TABLE CategoryCategory";
				await command.ExecuteNonQueryAsync();

				command.CommandText = "ALTER TABLE CategoryCategory2 RENAME TO CategoryCategory";
				await command.ExecuteNonQueryAsync();

				await RestoreTriggers(command, triggerText);

				command.CommandText = "CREATE INDEX [IDX_Category_ParentCategory] ON [CategoryCategory]([ParentCategoryID], [Index])";
				await command.ExecuteNonQueryAsync();

				// This trigger is on Category, not on CategoryCategory. It is dropped before the
				// rebuild and re-created with the same body only after the rebuild has finished.
				command.CommandText = "CREATE TRIGGER Category_CascadeDelete AFTER DELETE ON Category FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE ActiveEntityID = OLD.ID; DELETE FROM EntityLink WHERE PassiveEntityID = OLD.ID; DELETE FROM KnowledgeItemCategory WHERE CategoryID = OLD.ID; DELETE FROM ReferenceCategory WHERE CategoryID = OLD.ID; END;";
				await command.ExecuteNonQueryAsync();

				command.CommandText = "UPDATE ProjectSettings SET BaseCtaVersion = '2.9.21'";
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
