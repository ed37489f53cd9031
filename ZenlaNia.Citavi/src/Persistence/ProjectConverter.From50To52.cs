/*
 * Upgrades a project database file in place from schema 5.0 to 5.2 inside one transaction. The
 * Reference and KnowledgeItem tables are each rebuilt the same way: create a copy table without
 * the old split page columns, copy the shared columns, then read the old page columns row by row
 * and write the ToXml strings of PageCount and PageRange values into the copy. The old table is
 * then dropped and the copy renamed. The script returned by RedirectTriggers before the drop is
 * handed to RestoreTriggers after the rename. Indexes, cascade triggers and the version row come
 * last, so any failure rolls back the whole upgrade.
 */
using System;
using System.Data.Common;
using System.Data.SQLite;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.Persistence
{
	internal static partial class ProjectConverter
	{
		/// <summary>
		/// The 5.1.8 -> 5.2 step of the C6 conversion chain (C6Converter); the last 5.x schema
		/// generation (DBVersion "5.0" family) is turned into 5.2 by <see cref="From5_0_To5_2"/>.
		/// </summary>
		internal static Task Convert_518_To_52(string filePath) => From5_0_To5_2(filePath);

		// DBVersion 5.0 to DBVersion 5.2
		public static async Task From5_0_To5_2(string filePath)
		{
			// Migrates project from DBVersion 5.0 to 5.2
			using (var garretraSQLiteConnection = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath, CancellationToken.None))
			{
				// Every step below, including the DDL, runs in this one transaction, so the file
				// is either fully at 5.2 or left unchanged at 5.0.
				using (var dbTransaction = garretraSQLiteConnection.BeginTransaction())
				{
					// Any exception from a command, a reader or the page conversion lands in the
					// catch below.
					try
					{
						// This one command object is reused for every statement by swapping its
						// CommandText, so each step must finish before the next text is set.
						using (var dbCommand = garretraSQLiteConnection.CreateCommand())
						{
							// Drop special trigger on Reference table
							dbCommand.CommandText = "DROP TRIGGER IF EXISTS Reference_CascadeDelete";
							// The trigger is dropped before the rebuild because it points at
							// Reference, and it is recreated near the end against the renamed
							// table.
							await dbCommand.ExecuteNonQueryAsync();

							// Create new Reference table
							dbCommand.CommandText = "CREATE TABLE Reference2 (ID GUID CONSTRAINT PK_Reference PRIMARY KEY, CreatedBy TEXT, CreatedByUserId TEXT, CreatedOn DATETIME, ModifiedBy TEXT, ModifiedByUserId TEXT, ModifiedOn DATETIME, Abstract TEXT, AbstractFormatted TEXT, AbstractIsComplex BOOL NOT NULL CONSTRAINT DF_Reference_AbstractIsComplex DEFAULT false, AbstractSourceTextFormat INT NOT NULL CONSTRAINT DF_Reference_AbstractSourceTextFormat DEFAULT 0, AccessDate TEXT, Additions TEXT, BibTeXKey TEXT, CitationKey TEXT, CitationKeyUpdateType INT NOT NULL CONSTRAINT DF_Reference_CitationKeyUpdateType DEFAULT 0, CoverPath TEXT, CustomField1 TEXT, CustomField2 TEXT, CustomField3 TEXT, CustomField4 TEXT, CustomField5 TEXT, CustomField6 TEXT, CustomField7 TEXT, CustomField8 TEXT, CustomField9 TEXT, [Date] TEXT, Date2 TEXT, DefaultLocationID GUID, DOI TEXT, Edition TEXT, Evaluation TEXT, EvaluationFormatted TEXT, EvaluationIsComplex BOOL NOT NULL CONSTRAINT DF_Reference_EvaluationIsComplex DEFAULT false, EvaluationSourceTextFormat INT NOT NULL CONSTRAINT DF_Reference_EvaluationSourceTextFormat DEFAULT 0, HasLabel1 BOOL NOT NULL CONSTRAINT DF_Reference_HasLabel1 DEFAULT false, HasLabel2 BOOL NOT NULL CONSTRAINT DF_Reference_HasLabel2 DEFAULT false, ISBN TEXT, [Language] TEXT, Notes TEXT, [Number] TEXT, NumberOfVolumes TEXT, OnlineAddress TEXT, OriginalCheckedBy TEXT, OriginalPublication TEXT, PageCount TEXT, PageRange TEXT, ParallelTitle  TEXT, PeriodicalID GUID, PlaceOfPublication TEXT, Price TEXT, PubMedID TEXT, Rating INT NOT NULL CONSTRAINT DF_Reference_Rating DEFAULT 0 CONSTRAINT CK_Reference_Rating CHECK (Rating >= 0 AND Rating <=5), ReferenceType TEXT, SequenceNumber INT, SeriesTitleID GUID, ShortTitle TEXT, ShortTitleUpdateType INT NOT NULL CONSTRAINT DF_Reference_ShortTitleUpdateType DEFAULT 0, SourceOfBibliographicInformation TEXT, SpecificField1 TEXT, SpecificField2 TEXT, SpecificField3 TEXT, SpecificField4 TEXT, SpecificField5 TEXT, SpecificField6 TEXT, SpecificField7 TEXT, StorageMedium TEXT, Subtitle TEXT, SubtitleTagged TEXT, TableOfContents TEXT, TableOfContentsFormatted TEXT, TableOfContentsIsComplex BOOL NOT NULL CONSTRAINT DF_Reference_TableOfContentsIsComplex DEFAULT false, TableOfContentsSourceTextFormat INT NOT NULL CONSTRAINT DF_Reference_TableOfContentsSourceTextFormat DEFAULT 0, TextLinks TEXT, Title TEXT, TitleTagged TEXT,TitleInOtherLanguages TEXT, TitleSupplement TEXT, TitleSupplementTagged TEXT, TranslatedTitle TEXT, UniformTitle TEXT, [Volume] TEXT, [Year] TEXT, ReservedData TEXT, RecordVersion LONG NOT NULL CONSTRAINT Reference_RecordVersion DEFAULT 0)";
							// The copy has no StartPage, EndPage, PageCountNumeralSystem,
							// PageRangeNumberingType or PageRangeNumeralSystem columns; only the
							// merged PageCount and PageRange remain. Rating keeps a CHECK of 0 to
							// 5, so an old row outside that range makes the insert fail and the
							// upgrade roll back.
							await dbCommand.ExecuteNonQueryAsync();

							// Migrate data from old Reference table into new Reference2 table
							dbCommand.CommandText = "INSERT INTO Reference2 (ID, CreatedBy, CreatedByUserId, CreatedOn, ModifiedBy, ModifiedByUserId, ModifiedOn, Abstract, AbstractFormatted, AbstractIsComplex, AbstractSourceTextFormat, AccessDate, Additions, BibTeXKey, CitationKey, CitationKeyUpdateType, CoverPath, CustomField1, CustomField2, CustomField3, CustomField4, CustomField5, CustomField6, CustomField7, CustomField8, CustomField9, [Date], Date2, DefaultLocationID, DOI, Edition, Evaluation, EvaluationFormatted, EvaluationIsComplex, EvaluationSourceTextFormat, HasLabel1, HasLabel2, ISBN, [Language], Notes, [Number], NumberOfVolumes, OnlineAddress, OriginalCheckedBy, OriginalPublication, ParallelTitle , PeriodicalID, PlaceOfPublication, Price, PubMedID, Rating, ReferenceType, SequenceNumber, SeriesTitleID, ShortTitle, ShortTitleUpdateType, SourceOfBibliographicInformation, SpecificField1, SpecificField2, SpecificField3, SpecificField4, SpecificField5, SpecificField6, SpecificField7, StorageMedium, Subtitle, SubtitleTagged, TableOfContents, TableOfContentsFormatted, TableOfContentsIsComplex, TableOfContentsSourceTextFormat, TextLinks, Title, TitleTagged,TitleInOtherLanguages, TitleSupplement, TitleSupplementTagged, TranslatedTitle, UniformTitle, [Volume], [Year], ReservedData, RecordVersion) SELECT ID, CreatedBy, CreatedByUserId, CreatedOn, ModifiedBy, ModifiedByUserId, ModifiedOn, Abstract, AbstractFormatted, AbstractIsComplex, AbstractSourceTextFormat, AccessDate, Additions, BibTeXKey, CitationKey, CitationKeyUpdateType, CoverPath, CustomField1, CustomField2, CustomField3, CustomField4, CustomField5, CustomField6, CustomField7, CustomField8, CustomField9, [Date], Date2, DefaultLocationID, DOI, Edition, Evaluation, EvaluationFormatted, EvaluationIsComplex, EvaluationSourceTextFormat, HasLabel1, HasLabel2, ISBN, [Language], Notes, [Number], NumberOfVolumes, OnlineAddress, OriginalCheckedBy, OriginalPublication, ParallelTitle , PeriodicalID, PlaceOfPublication, Price, PubMedID, Rating, ReferenceType, SequenceNumber, SeriesTitleID, ShortTitle, ShortTitleUpdateType, SourceOfBibliographicInformation, SpecificField1, SpecificField2, SpecificField3, SpecificField4, SpecificField5, SpecificField6, SpecificField7, StorageMedium, Subtitle, SubtitleTagged, TableOfContents, TableOfContentsFormatted, TableOfContentsIsComplex, TableOfContentsSourceTextFormat, TextLinks, Title, TitleTagged,TitleInOtherLanguages, TitleSupplement, TitleSupplementTagged, TranslatedTitle, UniformTitle, [Volume], [Year], ReservedData, RecordVersion FROM Reference";
							// PageCount and PageRange are left out of this copy, so both start as
							// NULL in Reference2 and are filled only by the per-row loop below.
							await dbCommand.ExecuteNonQueryAsync();

							// Migrate PageCount and PageRange values to new format
							using (var updateCommand = garretraSQLiteConnection.CreateCommand())
							{
								// Writes go to Reference2 while the reader below reads the old
								// Reference, so the cursor never walks the table being updated.
								updateCommand.CommandText = "UPDATE Reference2 SET PageCount = @PageCount, PageRange = @PageRange WHERE ID = @ID";
								// Despite its name, pageCountParameter is bound to @ID and
								// receives the row's GUID.
								var pageCountParameter = DatabaseTool.AddParameterWithValue(updateCommand, "@ID", DBNull.Value);
								// The three parameters are added once and only their Value changes
								// per row, so each ExecuteNonQuery reuses the same statement.
								var pageCountStringParameter = DatabaseTool.AddParameterWithValue(updateCommand, "@PageCount", DBNull.Value);
								var pageRangeParameter = DatabaseTool.AddParameterWithValue(updateCommand, "@PageRange", DBNull.Value);

								// The old split page columns are read from the old table because
								// Reference2 no longer has them; ordinals 0 to 6 used below follow
								// this column order.
								dbCommand.CommandText = "SELECT ID, PageCount, StartPage, EndPage, PageCountNumeralSystem, PageRangeNumberingType, PageRangeNumeralSystem FROM Reference";
								using (var reader = await dbCommand.ExecuteReaderAsync())
								{
									// Each row is read and updated one at a time within the open
									// transaction.
									while (reader.Read())
									{
										// A row with neither a PageCount nor a StartPage is
										// skipped, so both new columns stay NULL for it.
										if (!reader.IsDBNull(1) || !reader.IsDBNull(2))
										{
											// The row's ID selects the matching Reference2 row,
											// since IDs were copied unchanged.
											pageCountParameter.Value = reader.GetGuid(0);

											// A missing page count is written back as NULL, even
											// if the row has a StartPage.
											if (reader.IsDBNull(1))
											{
												pageCountStringParameter.Value = DBNull.Value;
											}
											else
											{
												// The old text page count is parsed into a PageCount
												// value before any numeral system is applied.
												var pageCount = new PageCount(reader.GetString(1));

												// ArabicWestern is the fallback when the numeral
												// system column is NULL or holds a number outside
												// the NumeralSystem enum.
												var pageCountNumeralSystem = NumeralSystem.ArabicWestern;

												if (!reader.IsDBNull(4))
												{
													// Convert.ToInt32 accepts whatever numeric type
													// SQLite returns for the column, such as a long.
													var tempNumeralSystem = Convert.ToInt32(reader[4]);
													// An undefined number, for example 99, is ignored
													// rather than cast, so the default stays in effect.
													if (Enum.IsDefined(typeof(NumeralSystem), tempNumeralSystem))
													{
														pageCountNumeralSystem = (NumeralSystem)tempNumeralSystem;
													}
												}

												// Conversion only happens for a non-default system;
												// an ArabicWestern count is kept exactly as parsed.
												if (pageCountNumeralSystem != NumeralSystem.ArabicWestern)
												{
													pageCount = pageCount.Convert(pageCountNumeralSystem);
												}

												// The stored PageCount now holds the serialized form
												// from ToXml instead of the old plain text.
												pageCountStringParameter.Value = pageCount.ToXml();
											}

											// With no StartPage the range becomes NULL; an EndPage
											// on its own is not carried over.
											if (reader.IsDBNull(2))
											{
												pageRangeParameter.Value = DBNull.Value;
											}
											else
											{
												var startPage = reader.GetString(2);
												// The indexer plus ToString turns a NULL EndPage
												// into an empty string, because DBNull.ToString
												// returns "", which the next line treats as "no end
												// page".
												var endPage = reader[3].ToString();

												// For StartPage "12" and EndPage "15" the text is
												// "12-15"; for StartPage "12" with EndPage NULL or
												// "" it is just "12".
												var fullRange = string.IsNullOrEmpty(endPage) ? startPage : startPage + "-" + endPage;

												// The joined text is parsed by updating the empty
												// PageRange, and numbering type and numeral system
												// are applied on top of it.
												var pageRange = PageRange.Empty.Update(fullRange);

												// The numbering type is applied only when the column
												// is set and its number exists in NumberingType;
												// otherwise the range keeps what Update produced
												// from the text.
												if (!reader.IsDBNull(5))
												{
													var tempPageRangeNumberingType = Convert.ToInt32(reader[5]);
													if (Enum.IsDefined(typeof(NumberingType), tempPageRangeNumberingType))
													{
														pageRange = pageRange.Update((NumberingType)tempPageRangeNumberingType);
													}
												}

												// The numeral system is applied the same way and
												// after the numbering type; an undefined value
												// leaves the range unchanged.
												if (!reader.IsDBNull(6))
												{
													var tempPageRangeNumeralSystem = Convert.ToInt32(reader[6]);
													if (Enum.IsDefined(typeof(NumeralSystem), tempPageRangeNumeralSystem))
													{
														pageRange = pageRange.Update((NumeralSystem)tempPageRangeNumeralSystem);
													}
												}

												// The serialized range replaces the old
												// StartPage/EndPage pair in Reference2.
												pageRangeParameter.Value = pageRange.ToXml();
											}

											// The update runs synchronously while the reader is
											// still open on the same connection.
											updateCommand.ExecuteNonQuery();
										}
									}
								}
							}

							// Redirect triggers to new table
							var redirectTablesScript = await RedirectTriggers(dbCommand, nameof(Reference), default);

							// Drop old table
							dbCommand.CommandText = "DROP TABLE [Reference]";
							await dbCommand.ExecuteNonQueryAsync();

							// Rename new table
							dbCommand.CommandText = "ALTER TABLE Reference2 RENAME TO [Reference]";
							await dbCommand.ExecuteNonQueryAsync();

							// Restore redirected triggers
							await RestoreTriggers(dbCommand, redirectTablesScript, default);

							// Both KnowledgeItem triggers are dropped before that table is
							// rebuilt; only KnowledgeItem_CascadeDelete is created again below.
							dbCommand.CommandText = "DROP TRIGGER IF EXISTS KnowledgeItem_CascadeDeleteAndSetNull";
							await dbCommand.ExecuteNonQueryAsync();

							dbCommand.CommandText = "DROP TRIGGER IF EXISTS KnowledgeItem_CascadeDelete";
							await dbCommand.ExecuteNonQueryAsync();

							// The copy keeps one PageRange column in place of the old StartPage,
							// EndPage, NumberingType and NumeralSystem columns.
							dbCommand.CommandText = "CREATE TABLE KnowledgeItem2 (ID GUID CONSTRAINT PK_KnowledgeItem PRIMARY KEY, CreatedBy TEXT, CreatedByUserId TEXT, CreatedOn DATETIME, ModifiedBy TEXT, ModifiedByUserId TEXT, ModifiedOn DATETIME, Address TEXT, AddressInfo INT, CoreStatement TEXT, CoreStatementUpdateType INT NOT NULL CONSTRAINT DF_Keyword_CoreStatementUpdateType DEFAULT 0, ImageDescription TEXT, KnowledgeItemType INT NOT NULL CONSTRAINT DF_KnowledgeItem_KnowledgeItemType DEFAULT 0, PageRange TEXT, QuotationIndex INT, QuotationType INT NOT NULL CONSTRAINT DF_KnowledgeItem_QuotationType DEFAULT 0, ReferenceID GUID, Relevance INT NOT NULL CONSTRAINT DF_KnowledgeItem_Relevance DEFAULT 0, [Text] TEXT, TextFormatted TEXT, TextIsComplex BOOL CONSTRAINT DF_KnowledgeItem_TextIsComplex DEFAULT false, TextSourceTextFormat INT CONSTRAINT DF_KnowledgeItem_TextSourceTextFormat DEFAULT 0, ReservedData TEXT, RecordVersion LONG NOT NULL CONSTRAINT KnowledgeItem_RecordVersion DEFAULT 0)";
							await dbCommand.ExecuteNonQueryAsync();

							// Migrate data from old KnowledgeItem table into new KnowledgeItem2 table
							dbCommand.CommandText = "INSERT INTO KnowledgeItem2 (ID, CreatedBy, CreatedByUserId, CreatedOn, ModifiedBy, ModifiedByUserId, ModifiedOn, Address, AddressInfo, CoreStatement, CoreStatementUpdateType, ImageDescription, KnowledgeItemType, QuotationIndex, QuotationType, ReferenceID, Relevance, [Text], TextFormatted, TextIsComplex, TextSourceTextFormat, ReservedData, RecordVersion) SELECT ID, CreatedBy, CreatedByUserId, CreatedOn, ModifiedBy, ModifiedByUserId, ModifiedOn, Address, AddressInfo, CoreStatement, CoreStatementUpdateType, ImageDescription, KnowledgeItemType, QuotationIndex, QuotationType, ReferenceID, Relevance, [Text], TextFormatted, TextIsComplex, TextSourceTextFormat, ReservedData, RecordVersion FROM KnowledgeItem";
							// PageRange is not in this copy, so it stays NULL unless the loop
							// below writes it.
							await dbCommand.ExecuteNonQueryAsync();

							// Migrate PageRange values to new format
							using (var updateCommand = garretraSQLiteConnection.CreateCommand())
							{
								// As with Reference, the old KnowledgeItem table is read while
								// only KnowledgeItem2 is written.
								updateCommand.CommandText = "UPDATE KnowledgeItem2 SET PageRange = @PageRange WHERE ID = @ID";
								// This parameter holds the row ID, not a page range.
								var pageRangeGuidParameter = DatabaseTool.AddParameterWithValue(updateCommand, "@ID", DBNull.Value);
								var pageRangeParameter = DatabaseTool.AddParameterWithValue(updateCommand, "@PageRange", DBNull.Value);

								// Column ordinals here are 0 ID, 1 StartPage, 2 EndPage, 3
								// NumberingType and 4 NumeralSystem.
								dbCommand.CommandText = "SELECT ID, StartPage, EndPage, NumberingType, NumeralSystem FROM KnowledgeItem";
								using (var reader = await dbCommand.ExecuteReaderAsync())
								{
									while (reader.Read())
									{
										// Only StartPage decides whether a row gets a range; a row
										// with only an EndPage keeps PageRange NULL.
										if (!reader.IsDBNull(1))
										{
											pageRangeGuidParameter.Value = reader.GetGuid(0);

											var startPage = reader.GetString(1);
											// A NULL EndPage becomes "" through DBNull.ToString,
											// which yields a single-page range.
											var endPage = reader[2].ToString();
											// StartPage "3" with EndPage "7" gives "3-7", and with
											// no EndPage gives "3".
											var fullRange = string.IsNullOrEmpty(endPage) ? startPage : startPage + "-" + endPage;
											var pageRange = PageRange.Empty.Update(fullRange);

											if (!reader.IsDBNull(3))
											{
												var tempNumberingType = Convert.ToInt32(reader[3]);
												// Numbers outside NumberingType are skipped, leaving
												// the parsed range unchanged.
												if (Enum.IsDefined(typeof(NumberingType), tempNumberingType))
												{
													pageRange = pageRange.Update((NumberingType)tempNumberingType);
												}
											}

											if (!reader.IsDBNull(4))
											{
												var tempNumeralSystem = Convert.ToInt32(reader[4]);
												// Numbers outside NumeralSystem are likewise skipped
												// instead of being cast.
												if (Enum.IsDefined(typeof(NumeralSystem), tempNumeralSystem))
												{
													pageRange = pageRange.Update((NumeralSystem)tempNumeralSystem);
												}
											}

											// The same parameter objects are reused on every row,
											// so each value must be set before the execute that
											// follows.
											pageRangeParameter.Value = pageRange.ToXml();

											// The update runs synchronously inside the read loop.
											updateCommand.ExecuteNonQuery();
										}
									}
								}
							}

							// Redirect triggers to new table
							redirectTablesScript = await RedirectTriggers(dbCommand, nameof(KnowledgeItem), default);

							// Drop old table
							dbCommand.CommandText = "DROP TABLE [KnowledgeItem]";
							// Dropping the old table also removes its indexes, which is why they
							// are created again after the rename.
							await dbCommand.ExecuteNonQueryAsync();

							// Rename new table
							dbCommand.CommandText = "ALTER TABLE KnowledgeItem2 RENAME TO [KnowledgeItem]";
							// After the rename, the rebuilt table holds the name KnowledgeItem
							// that triggers and queries elsewhere use.
							await dbCommand.ExecuteNonQueryAsync();

							// Restore redirected triggers
							await RestoreTriggers(dbCommand, redirectTablesScript, default);

							// Migrate indexes to new KnowledgeItem table
							dbCommand.CommandText = "CREATE INDEX [IDX_KnowledgeItem_Reference] ON [KnowledgeItem]([ReferenceID], [QuotationIndex])";
							// This index matches lookups of knowledge items by reference in
							// QuotationIndex order.
							await dbCommand.ExecuteNonQueryAsync();

							// The RecordVersion index is rebuilt for the new KnowledgeItem table.
							dbCommand.CommandText = "CREATE INDEX [IDX_KnowledgeItem_RecordVersion] ON [KnowledgeItem] ([RecordVersion])";
							await dbCommand.ExecuteNonQueryAsync();

							// Migrate indexes to new Reference table
							dbCommand.CommandText = "CREATE INDEX [IDX_Reference_ID] ON [Reference] ([ID])";
							// These Reference indexes were lost with the old table and are
							// recreated on the renamed one.
							await dbCommand.ExecuteNonQueryAsync();

							// The index name IDX_SequenceNumber has no table prefix, unlike the
							// others.
							dbCommand.CommandText = "CREATE INDEX [IDX_SequenceNumber] ON [Reference] ([SequenceNumber])";
							await dbCommand.ExecuteNonQueryAsync();

							// This index covers lookups by the PeriodicalID foreign key.
							dbCommand.CommandText = "CREATE INDEX [IDX_Reference_Periodical] ON [Reference] ([PeriodicalID])";
							await dbCommand.ExecuteNonQueryAsync();

							// This index covers lookups by the SeriesTitleID foreign key.
							dbCommand.CommandText = "CREATE INDEX [IDX_Reference_SeriesTitle] ON [Reference] ([SeriesTitleID])";
							await dbCommand.ExecuteNonQueryAsync();

							// The RecordVersion index mirrors the one just created on
							// KnowledgeItem.
							dbCommand.CommandText = "CREATE INDEX [IDX_Reference_RecordVersion] ON [Reference] ([RecordVersion])";
							await dbCommand.ExecuteNonQueryAsync();

							// Recreate triggers
							dbCommand.CommandText = "CREATE TRIGGER KnowledgeItem_CascadeDelete AFTER DELETE ON KnowledgeItem FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE SourceID = OLD.ID; DELETE FROM EntityLink WHERE TargetID = OLD.ID; DELETE FROM KnowledgeItemCategory WHERE KnowledgeItemID = OLD.ID; DELETE FROM KnowledgeItemKeyword WHERE KnowledgeItemID = OLD.ID; END;";
							// Deleting a knowledge item now also removes its EntityLink rows in
							// either direction and its category and keyword links.
							await dbCommand.ExecuteNonQueryAsync();

							// The Reference trigger deletes dependent rows in KnowledgeItem, so it
							// is created only after that table exists under its final name; those
							// deletions then set off the KnowledgeItem trigger as well.
							dbCommand.CommandText = "CREATE TRIGGER Reference_CascadeDelete AFTER DELETE ON Reference FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE SourceID = OLD.ID; DELETE FROM EntityLink WHERE TargetID = OLD.ID; DELETE FROM KnowledgeItem WHERE ReferenceID = OLD.ID; DELETE FROM Location WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceAuthor WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceCategory WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceCollaborator WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceEditor WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceKeyword WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceOrganization WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceOthersInvolved WHERE ReferenceID = OLD.ID; DELETE FROM ReferencePublisher WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceReference WHERE ParentReferenceID = OLD.ID OR ChildReferenceID = OLD.ID; DELETE FROM TaskItem WHERE ReferenceID = OLD.ID; END;";
							// The trigger body lists each child table that refers to a reference.
							await dbCommand.ExecuteNonQueryAsync();

							// The statement has no WHERE clause, so every DBVersion row is set to
							// 5.2 with ServiceRelease 0.
							dbCommand.CommandText = "UPDATE DBVersion SET Version = '5.2', ServiceRelease = 0";
							// This runs last, so the version changes only if every earlier step
							// succeeded.
							await dbCommand.ExecuteNonQueryAsync();

						}

						// Commit happens only after the command is disposed and all statements
						// have completed.
						dbTransaction.Commit();
					}
					catch
					{
						// Rolling back undoes the table rebuilds and renames as well as the data
						// changes.
						dbTransaction.Rollback();
						// The bare throw rethrows the original exception with its stack trace for
						// the caller.
						throw;
					}
				}
			}
		}
	}
}
