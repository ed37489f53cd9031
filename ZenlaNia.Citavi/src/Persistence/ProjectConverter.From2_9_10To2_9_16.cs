/*
 * Upgrades a SQLite project file's schema and data step by step from version 2.9.10 to 2.9.16.
 * Each step opens its own connection and transaction and runs all its statements through one
 * reused command. The new BaseCtaVersion is written to ProjectSettings as the step's last
 * statement and then committed. If any statement fails, the transaction is rolled back and the
 * exception rethrown, so the file keeps both its previous schema and its previous version stamp.
 * Steps must run in version order, because each one expects the schema the previous step left
 * behind.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.Persistence
{
	internal static partial class ProjectConverter
	{
		/// <summary>
		/// Adds four audit columns to TaskItem. Existing rows get NULL in them, since no DEFAULT is
		/// given. ALTER TABLE ADD COLUMN fails if the column already exists, so running this step a
		/// second time on a converted file throws and rolls back.
		/// </summary>
		private static async Task Convert_2_9_10_To_2_9_11(string filePath)
		{
			// CancellationToken.None means opening the file cannot be cancelled by the caller.
			using (var connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath, CancellationToken.None))
			using (var transaction = connectionInfo.BeginTransaction())
			{
				// Rollback followed by a bare throw keeps the original exception and stack trace
				// for the caller.
				try
				{
					using (var command = connectionInfo.CreateCommand())
					{
						command.CommandText = "ALTER TABLE TaskItem ADD COLUMN CreatedBy TEXT";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "ALTER TABLE TaskItem ADD COLUMN CreatedOn DATETIME";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "ALTER TABLE TaskItem ADD COLUMN LastModifiedBy TEXT";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "ALTER TABLE TaskItem ADD COLUMN LastModifiedOn DATETIME";
						await command.ExecuteNonQueryAsync();

						// The version bump comes last so that it only becomes visible together
						// with the schema changes above it, all in one commit.
						command.CommandText = "UPDATE ProjectSettings SET BaseCtaVersion = '2.9.11'";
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

		/// <summary>
		/// Runs the field correction first, then adds the timestamp columns to Reference and
		/// KnowledgeItem, then lets the date-time correction work with those new columns and the
		/// engine.
		/// </summary>
		private static async Task Convert_2_9_11_To_2_9_12(string filePath, CitaviEngine engine)
		{
			using (var connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath, CancellationToken.None))
			using (var transaction = connectionInfo.BeginTransaction())
			{
				try
				{
					using (var command = connectionInfo.CreateCommand())
					{
						// The helper receives the shared command, so its statements run on the
						// same connection inside the open transaction. Every statement after it
						// assigns CommandText again, so whatever text the helper leaves on the
						// command is never re-executed.
						await CorrectStatuteOrRegulationFields(command);

						command.CommandText = "ALTER TABLE Reference ADD COLUMN CreatedOn DATETIME";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "ALTER TABLE Reference ADD COLUMN LastModifiedOn DATETIME";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "ALTER TABLE KnowledgeItem ADD COLUMN LastModifiedOn DATETIME";
						await command.ExecuteNonQueryAsync();

						// Must stay after the three ALTER TABLE statements, because those columns
						// have to exist before this call.
						await CorrectDateTimeInitialFields(command, engine, true);

						command.CommandText = "UPDATE ProjectSettings SET BaseCtaVersion = '2.9.12'";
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

		/// <summary>
		/// No schema or data changes are made for this range; only the version stamp moves forward
		/// to 2.9.14.
		/// </summary>
		static async Task Convert_2_9_12_To_2_9_14(string filePath)
		{
			using (var connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath, CancellationToken.None))
			using (var transaction = connectionInfo.BeginTransaction())
			{
				try
				{
					using (var command = connectionInfo.CreateCommand())
					{
						command.CommandText = "UPDATE ProjectSettings SET BaseCtaVersion = '2.9.14'";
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

		/// <summary>
		/// Creates lookup indexes and delete triggers, then gives every Reference whose
		/// SequenceNumber is 0 a fresh number above the current maximum. The version is stamped
		/// last. IF NOT EXISTS makes the index and trigger statements harmless when those objects
		/// are already present.
		/// </summary>
		static async Task Convert_2_9_14_To_2_9_15(string filePath, CitaviEngine engine)
		{
			using (var connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath, CancellationToken.None))
			using (var transaction = connectionInfo.BeginTransaction())
			{
				try
				{
					using (var command = connectionInfo.CreateCommand())
					{
						// IF NOT EXISTS compares only the object's name. An existing index with
						// the same name but different columns is left as it is.
						command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_Category_ParentCategory] ON [CategoryCategory]([ParentCategoryID], [Index])";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_CITAVIINTERNAL_Info1] ON [CitaviInternal]([Info1])";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_CITAVIINTERNAL_Info2] ON [CitaviInternal]([Info2])";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_CITAVIINTERNAL_RecordVersion] ON [CitaviInternal]([RecordVersion])";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_KnowledgeItem_Reference] ON [KnowledgeItem]([ReferenceID], [QuotationIndex])";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_KnowledgeItemCategory_CategoryKnowledgeItem] ON [KnowledgeItemCategory]([CategoryID], [KnowledgeItemID])";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_KnowledgeItemCategory_CategoryKnowledgeItemIndex] ON [KnowledgeItemCategory]([CategoryID], [KnowledgeItemIndex])";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_KnowledgeItemCategory_KnowledgeItem] ON [KnowledgeItemCategory]([KnowledgeItemID])";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_KnowledgeItemCategory_Category] ON [KnowledgeItemCategory] ([CategoryID])";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_KnowledgeItemKeyword_KnowledgeItemKeyword] ON [KnowledgeItemKeyword]([KnowledgeItemID], [KeywordID])";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_KnowledgeItemKeyword_KnowledgeItemKeywordIndex] ON [KnowledgeItemKeyword]([KnowledgeItemID], [KeywordIndex])";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_KnowledgeItemKeyword_KeywordKnowledgeItemIndex] ON [KnowledgeItemKeyword]([KeywordID], [KnowledgeItemIndex])";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_KnowledgeItemKeyword_Keyword] ON [KnowledgeItemKeyword] ([KeywordID])";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_Location_Reference] ON [Location]([ReferenceID])";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_Location_Library] ON [Location] ([LibraryID])";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_Reference_ID] ON [Reference] ([ID])";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_SequenceNumber] ON [Reference] ([SequenceNumber])";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_Reference_Periodical] ON [Reference] ([PeriodicalID])";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_Reference_SeriesTitle] ON [Reference] ([SeriesTitleID])";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_ReferenceAuthor_ReferenceIndex] ON [ReferenceAuthor] ([ReferenceID], [Index])";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_ReferenceAuthor_Person] ON [ReferenceAuthor] ([PersonID])";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_ReferenceCategory_Reference] ON [ReferenceCategory]([ReferenceID])";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_ReferenceCategory_Category] ON [ReferenceCategory] ([CategoryID])";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_ReferenceCollaborator_ReferenceIndex] ON [ReferenceCollaborator]([ReferenceID], [Index])";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_ReferenceCollaborator_Person] ON [ReferenceCollaborator] ([PersonID])";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_ReferenceEditor_ReferenceIndex] ON [ReferenceEditor]([ReferenceID], [Index])";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_ReferenceEditor_Person] ON [ReferenceEditor] ([PersonID])";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_ReferenceOrganization_ReferenceIndex] ON [ReferenceOrganization]([ReferenceID], [Index])";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_ReferenceOrganization_Person] ON [ReferenceOrganization] ([PersonID])";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_ReferenceKeyword_ReferenceIndex] ON [ReferenceKeyword]([ReferenceID], [Index])";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_ReferenceKeyword_Keyword] ON [ReferenceKeyword] ([KeywordID])";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_ReferenceOthersInvolved_ReferenceIndex] ON [ReferenceOthersInvolved]([ReferenceID], [Index])";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_ReferenceOthersInvolved_Person] ON [ReferenceOthersInvolved] ([PersonID])";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_ReferencePublisher_ReferenceIndex] ON [ReferencePublisher]([ReferenceID], [Index])";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_ReferenceKeyword_Publisher] ON [ReferencePublisher] ([PublisherID])";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_TaskItem_Reference] ON [TaskItem]([ReferenceID], [ReferenceTaskIndex])";
						await command.ExecuteNonQueryAsync();

						// Each trigger fires AFTER DELETE once per deleted row. It removes
						// EntityLink rows where the deleted row is on either the active or the
						// passive side, and also removes its rows in the link tables.
						command.CommandText = "CREATE TRIGGER IF NOT EXISTS Category_CascadeDelete AFTER DELETE ON Category FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE ActiveEntityID = OLD.ID; DELETE FROM EntityLink WHERE PassiveEntityID = OLD.ID; DELETE FROM KnowledgeItemCategory WHERE CategoryID = OLD.ID; DELETE FROM ReferenceCategory WHERE CategoryID = OLD.ID; END;";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "CREATE TRIGGER IF NOT EXISTS Keyword_CascadeDelete AFTER DELETE ON Keyword FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE ActiveEntityID = OLD.ID; DELETE FROM EntityLink WHERE PassiveEntityID = OLD.ID; DELETE FROM ReferenceKeyword WHERE KeywordID = OLD.ID; DELETE FROM KnowledgeItemKeyword WHERE KeywordID = OLD.ID; END;";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "CREATE TRIGGER IF NOT EXISTS KnowledgeItem_CascadeDelete AFTER DELETE ON KnowledgeItem FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE ActiveEntityID = OLD.ID; DELETE FROM EntityLink WHERE PassiveEntityID = OLD.ID; DELETE FROM KnowledgeItemCategory WHERE KnowledgeItemID = OLD.ID; DELETE FROM KnowledgeItemKeyword WHERE KnowledgeItemID = OLD.ID; END;";
						await command.ExecuteNonQueryAsync();

						// Library, Periodical and SeriesTitle deletions set the referencing column
						// to NULL instead of deleting the referencing Location or Reference rows.
						command.CommandText = "CREATE TRIGGER IF NOT EXISTS Library_CascadeDeleteAndSetNull AFTER DELETE ON Library FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE ActiveEntityID = OLD.ID; DELETE FROM EntityLink WHERE PassiveEntityID = OLD.ID; UPDATE Location SET LibraryID = NULL WHERE LibraryID = OLD.ID; END;";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "CREATE TRIGGER IF NOT EXISTS Location_CascadeDelete AFTER DELETE ON Location FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE ActiveEntityID = OLD.ID; DELETE FROM EntityLink WHERE PassiveEntityID = OLD.ID; END;";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "CREATE TRIGGER IF NOT EXISTS Periodical_CascadeDeleteAndSetNull AFTER DELETE ON Periodical FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE ActiveEntityID = OLD.ID; DELETE FROM EntityLink WHERE PassiveEntityID = OLD.ID; UPDATE Reference SET PeriodicalID = NULL WHERE PeriodicalID = OLD.ID; END;";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "CREATE TRIGGER IF NOT EXISTS Person_CascadeDelete AFTER DELETE ON Person FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE ActiveEntityID = OLD.ID; DELETE FROM EntityLink WHERE PassiveEntityID = OLD.ID; DELETE FROM ReferenceAuthor WHERE PersonID = OLD.ID; DELETE FROM ReferenceCollaborator WHERE PersonID = OLD.ID; DELETE FROM ReferenceEditor WHERE PersonID = OLD.ID; DELETE FROM ReferenceOrganization WHERE PersonID = OLD.ID; DELETE FROM ReferenceOthersInvolved WHERE PersonID = OLD.ID; DELETE FROM SeriesTitleEditor WHERE PersonID = OLD.ID; END;";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "CREATE TRIGGER IF NOT EXISTS Publisher_CascadeDelete AFTER DELETE ON Publisher FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE ActiveEntityID = OLD.ID; DELETE FROM EntityLink WHERE PassiveEntityID = OLD.ID; DELETE FROM ReferencePublisher WHERE PublisherID = OLD.ID; END;";
						await command.ExecuteNonQueryAsync();

						// Deleting a Reference also deletes its KnowledgeItem, Location and
						// TaskItem rows. Those deletions fire their own triggers in turn, so their
						// EntityLink, category and keyword rows are cleared as well.
						command.CommandText = "CREATE TRIGGER IF NOT EXISTS Reference_CascadeDelete AFTER DELETE ON Reference FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE ActiveEntityID = OLD.ID; DELETE FROM EntityLink WHERE PassiveEntityID = OLD.ID; DELETE FROM KnowledgeItem WHERE ReferenceID = OLD.ID; DELETE FROM Location WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceAuthor WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceCategory WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceCollaborator WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceEditor WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceKeyword WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceOrganization WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceOthersInvolved WHERE ReferenceID = OLD.ID; DELETE FROM ReferencePublisher WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceReference WHERE ParentReferenceID = OLD.ID OR ChildReferenceID = OLD.ID; DELETE FROM TaskItem WHERE ReferenceID = OLD.ID; END;";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "CREATE TRIGGER IF NOT EXISTS SeriesTitle_CascadeDeleteAndSetNull AFTER DELETE ON SeriesTitle FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE ActiveEntityID = OLD.ID; DELETE FROM EntityLink WHERE PassiveEntityID = OLD.ID; UPDATE Reference SET SeriesTitleID = NULL WHERE SeriesTitleID = OLD.ID; DELETE FROM SeriesTitleEditor WHERE SeriesTitleID = OLD.ID; END;";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "CREATE TRIGGER IF NOT EXISTS TaskItem_CascadeDelete AFTER DELETE ON TaskItem FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE ActiveEntityID = OLD.ID; DELETE FROM EntityLink WHERE PassiveEntityID = OLD.ID; END;";
						await command.ExecuteNonQueryAsync();

						// The maximum is taken over all references, including those still at 0.
						command.CommandText = "SELECT MAX(SequenceNumber) FROM [Reference]";
						var maxSequenceNumber = await command.ExecuteScalarAsync();
						// MAX returns NULL on an empty table, which arrives as DBNull, so
						// numbering starts at 1. A maximum of 41 gives a start of 42. If every row
						// is still 0, the maximum is 0 and numbering starts at 1.
						var start = maxSequenceNumber == null || maxSequenceNumber == DBNull.Value ? 1 : Convert.ToInt32(maxSequenceNumber) + 1;
						var sequenceNumberDictionary = new Dictionary<string, int>();

						// All matching IDs are collected first and updated afterwards, because the
						// same command cannot execute again while its reader is still open. With
						// no ORDER BY, the order in which numbers are handed out follows SQLite's
						// scan order.
						command.CommandText = "SELECT ID FROM [Reference] WHERE SequenceNumber = 0";

						using (var reader = await command.ExecuteReaderAsync())
						{
							while (reader.Read())
							{
								// Keys are the ID values as strings, and each reader row gets the
								// next consecutive number. A repeated ID would make Add throw, and
								// the whole step would roll back.
								sequenceNumberDictionary.Add(reader[0].ToString(), start);
								start++;
							}
						}

						command.CommandText = "UPDATE [Reference] SET SequenceNumber = @SequenceNumber WHERE ID = @ID";
						// Clear removes any parameters left on the reused command, so only the two
						// added below are bound.
						command.Parameters.Clear();

						// Both parameters are created once with placeholder values and then
						// overwritten on each loop pass. For example, with a maximum of 41 and
						// three rows at 0, those rows become 42, 43 and 44.
						var sequenceNumberParameter = DatabaseTool.AddParameterWithValue(command, "@SequenceNumber", DBNull.Value);
						var idParameter = DatabaseTool.AddParameterWithValue(command, "@ID", DBNull.Value);

						foreach (var entry in sequenceNumberDictionary)
						{
							sequenceNumberParameter.Value = entry.Value;
							idParameter.Value = entry.Key;
							await command.ExecuteNonQueryAsync();
						}

						// The two parameters stay attached to the command here, but this statement
						// contains no placeholders that would use them.
						command.CommandText = "UPDATE ProjectSettings SET BaseCtaVersion = '2.9.15'";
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

		/// <summary>
		/// Applies the computer-program field correction through the shared command, inside the
		/// transaction, and then stamps 2.9.16.
		/// </summary>
		private static async Task Convert_2_9_15_To_2_9_16(string filePath)
		{
			using (var connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath, CancellationToken.None))
			using (var transaction = connectionInfo.BeginTransaction())
			{
				try
				{
					using (var command = connectionInfo.CreateCommand())
					{
						// Runs before the version update, so a failure inside the helper leaves
						// the file at 2.9.15.
						await CorrectComputerProgramFields(command);

						command.CommandText = "UPDATE ProjectSettings SET BaseCtaVersion = '2.9.16'";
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
	}
}
