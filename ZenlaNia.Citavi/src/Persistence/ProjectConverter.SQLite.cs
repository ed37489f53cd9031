/*
 * Migrates an SQLite project file from one stored format to the next, with one converter per step,
 * and writes the new step into ProjectSettings as BaseCtaVersion or BaseCtaSR. Every converter
 * opens its own GarretraSQLiteConnection on the file path, starts one transaction, reuses a single
 * DbCommand for all statements and commits at the end; on any exception it rolls back and
 * rethrows. Each step expects the schema left by the one before it: a second run of
 * Convert_2_9_22_To_3, for instance, fails because ADD COLUMN rejects an existing column.
 * Convert_30_To_30SR4 repeats much of the SR2 to SR4 work in a single pass.
 */
using System;
using System.Collections.Concurrent;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml;
using System.Threading.Tasks;
using ZenlaNia.ApplicationInsights;


namespace ZenlaNia.Citavi.Persistence
{
	internal static partial class ProjectConverter
	{
		/// <summary>
		/// Rebuilds Location so that MirrorsReferencePropertyId holds a property name as text,
		/// filled from the old MirrorsReferenceOnlineAddress values. SQLite's ALTER TABLE cannot
		/// rename and retype a column this way, so the rows are copied into Location2, the old
		/// table is dropped and Location2 takes its name.
		/// </summary>
		private static async Task Convert_2_9_21_To_2_9_22(string filePath)
		{
			using (GarretraSQLiteConnection connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath, CancellationToken.None))
			{
				// Every statement below runs in this one transaction, so a failure at any point
				// leaves the file as it was before the call.
				using (DbTransaction transaction = connectionInfo.BeginTransaction())
				{
					try
					{
						using (DbCommand command = connectionInfo.CreateCommand())
						{
							// The new table reuses the constraint name PK_Location, so after the
							// rename the key carries the name it had before; RecordVersion
							// defaults to 0 for rows inserted without it.
							command.CommandText = "CREATE TABLE Location2 (ID TEXT CONSTRAINT PK_Location PRIMARY KEY, Address TEXT, AddressInfo INT, CallNumber TEXT, LibraryID TEXT, LocationType INT, MirrorsReferencePropertyId TEXT, Notes TEXT, PreviewBehaviour INT, ReferenceID TEXT, RecordVersion LONG DEFAULT '0')";
							await command.ExecuteNonQueryAsync();

							// Columns are matched by position, so MirrorsReferenceOnlineAddress
							// lands in MirrorsReferencePropertyId while every other column keeps
							// its name.
							command.CommandText = "INSERT INTO Location2 (ID,  Address,  AddressInfo,  CallNumber,  LibraryID,  LocationType, MirrorsReferencePropertyId, Notes,  PreviewBehaviour,  ReferenceID,  RecordVersion) " +
										"SELECT ID,  Address,  AddressInfo,  CallNumber,  LibraryID,  LocationType, MirrorsReferenceOnlineAddress, Notes,  PreviewBehaviour,  ReferenceID,  RecordVersion " +
										"FROM Location";
							await command.ExecuteNonQueryAsync();

							// Turns the copied flag into a property name. A row copied with 1 ends
							// up with 'OnlineAddress', and a row copied with 0 ends up NULL
							// through the next update; any other value stays as it was copied.
							command.CommandText = "UPDATE Location2 SET MirrorsReferencePropertyId = 'OnlineAddress' WHERE MirrorsReferencePropertyId = 1";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "UPDATE Location2 SET MirrorsReferencePropertyId = NULL WHERE MirrorsReferencePropertyId = 0";
							await command.ExecuteNonQueryAsync();

							// The trigger text is read before DROP TABLE, because SQLite drops a
							// table's triggers along with the table. It is passed to
							// RedirectTriggersTo only after the rename, when a table named
							// Location exists again.
							var triggerText = await RedirectTriggersFrom(command, "Location", CancellationToken.None);
							command.CommandText = "DROP TABLE Location";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "ALTER TABLE Location2 RENAME TO Location";
							await command.ExecuteNonQueryAsync();

							await RedirectTriggersTo(command, triggerText, CancellationToken.None);

							// CorrectLocationMirrors gets the same command, so its work joins this
							// transaction and sees the rebuilt table.
							await CorrectLocationMirrors(command);

							// The version stamp is written inside the same transaction, so it
							// commits together with the schema change or not at all.
							command.CommandText = "UPDATE ProjectSettings SET BaseCtaVersion = '2.9.22'";
							await command.ExecuteNonQueryAsync();
						}
						transaction.Commit();
					}
					catch
					{
						// The bare throw rethrows the original exception with its stack trace once
						// the partial work has been undone.
						transaction.Rollback();
						throw;
					}
				}
			}
		}

		/// <summary>
		/// Adds three TEXT columns to Reference; every existing row gets NULL in them. The version
		/// stamp follows inside the same transaction.
		/// </summary>
		private static async Task Convert_2_9_22_To_3(string filePath)
		{
			using (GarretraSQLiteConnection connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath, CancellationToken.None))
			{
				using (DbTransaction transaction = connectionInfo.BeginTransaction())
				{
					try
					{
						using (DbCommand command = connectionInfo.CreateCommand())
						{
							command.CommandText = "ALTER TABLE Reference ADD COLUMN SubtitleTagged TEXT";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "ALTER TABLE Reference ADD COLUMN TitleTagged TEXT";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "ALTER TABLE Reference ADD COLUMN TitleSupplementTagged TEXT";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "UPDATE ProjectSettings SET BaseCtaVersion = '3.0'";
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

		/// <summary>
		/// Fills empty audit fields on TaskItem with fixed values, so that afterwards no row has
		/// NULL in CreatedBy, ModifiedBy, CreatedOn or ModifiedOn; rows that already have values
		/// are untouched. Then BaseCtaSR is raised to 2.
		/// </summary>
		private static async Task Convert_30SR1_To_30SR2(string filePath)
		{
			using (GarretraSQLiteConnection connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath, CancellationToken.None))
			{
				using (DbTransaction transaction = connectionInfo.BeginTransaction())
				{
					try
					{
						using (DbCommand command = connectionInfo.CreateCommand())
						{
							command.CommandText = "UPDATE TaskItem SET CreatedBy = 'Citavi 2' WHERE CreatedBy IS NULL";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "UPDATE TaskItem SET ModifiedBy = 'Citavi 2' WHERE ModifiedBy IS NULL";
							await command.ExecuteNonQueryAsync();

							// Clearing first ensures that only @EndOfOctober2010 is bound. The
							// parameter stays bound for the ModifiedOn update that follows, so
							// both columns get the same fixed DateTime.
							command.Parameters.Clear();
							command.CommandText = "UPDATE TaskItem SET CreatedOn = @EndOfOctober2010 WHERE CreatedOn IS NULL";
							command.AddParameterWithValue("@EndOfOctober2010", new DateTime(2010, 10, 31));
							await command.ExecuteNonQueryAsync();

							command.CommandText = "UPDATE TaskItem SET ModifiedOn = @EndOfOctober2010 WHERE ModifiedOn IS NULL";
							await command.ExecuteNonQueryAsync();

							// Drops the parameter again before a statement that does not use it.
							command.Parameters.Clear();
							command.CommandText = "UPDATE ProjectSettings SET BaseCtaSR = 2";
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

		/// <summary>
		/// Ensures that the XML in ProjectSettings.Settings carries a CacheId element holding a new
		/// GUID, then raises BaseCtaSR to 3. Empty settings get a minimal new document, parseable
		/// settings get CacheId appended to their root element, and malformed settings are replaced
		/// by the minimal document, so their old content is lost.
		/// </summary>
		private static async Task Convert_30SR2_To_30SR3(string filePath)
		{
			using (GarretraSQLiteConnection connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath, CancellationToken.None))
			{
				using (DbTransaction transaction = connectionInfo.BeginTransaction())
				{
					try
					{
						using (DbCommand command = connectionInfo.CreateCommand())
						{
							StringBuilder sb = new StringBuilder();

							command.CommandText = "SELECT Settings FROM ProjectSettings";
							// ExecuteScalarAsync yields the first column of the first row, or null
							// when ProjectSettings has no rows. A NULL Settings value comes back
							// as DBNull, whose ToString is empty, so it takes the empty branch
							// below.
							object value = await command.ExecuteScalarAsync();

							if (value == null)
								return;

							string settings = value.ToString();

							if (String.IsNullOrEmpty(settings))
							{
								using (StringWriter stringWriter = new StringWriter(sb))
								using (XmlWriterSafe writer = XmlWriterSafe.Create(stringWriter, new XmlWriterSettings() { Indent = true }))
								{
									// WriteStartDocument(true) adds standalone="yes", and because
									// the target is a StringWriter the declaration names UTF-16.
									// The result is CitaviUserSettings with version="3.0.22" and
									// one CacheId child; sb is complete only once the writer has
									// been disposed at the end of the using block.
									writer.WriteStartDocument(true);
									writer.WriteStartElement("CitaviUserSettings");
									writer.WriteAttributeString("version", "3.0.22");
									writer.WriteElementString("CacheId", Guid.NewGuid().ToString());
									writer.WriteEndElement();
								}
							}
							else
							{
								XmlDocument doc = new XmlDocument();

								try
								{
									doc.LoadXmlSafe(settings);

									XmlElement elem = doc.CreateElement("CacheId");
									elem.InnerText = Guid.NewGuid().ToString();

									// Evaluated from the document node, "*[1]" selects the
									// document element. The new CacheId becomes its last child,
									// and all existing children are kept.
									XmlNode root = doc.SelectSingleNode("*[1]");

									if (root == null)
										return;

									root.AppendChild(elem);

									// Save serializes the whole document, including the appended
									// element, into sb.
									using (StringWriter stringWriter = new StringWriter(sb))
										doc.Save(stringWriter);
								}
								catch (XmlException ex)
								{
									// Malformed XML is reported at warning severity and not
									// rethrown, so the conversion goes on with new settings.
									Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Eat);

									// A fresh StringBuilder discards anything already written to
									// sb before the fallback document is built.
									sb = new StringBuilder();

									using (StringWriter stringWriter = new StringWriter(sb))
									using (XmlWriterSafe writer = XmlWriterSafe.Create(stringWriter, new XmlWriterSettings() { Indent = true }))
									{
										writer.WriteStartDocument(true);
										writer.WriteStartElement("CitaviUserSettings");
										writer.WriteAttributeString("version", "3.0.22");
										writer.WriteElementString("CacheId", Guid.NewGuid().ToString());
										writer.WriteEndElement();
									}
								}
							}

							// There is no WHERE clause, so every ProjectSettings row receives the
							// rebuilt XML.
							command.CommandText = "UPDATE ProjectSettings SET Settings = @Settings";
							command.AddParameterWithValue("@Settings", sb.ToString());
							await command.ExecuteNonQueryAsync();

							command.CommandText = "UPDATE ProjectSettings SET BaseCtaSR = 3";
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

		/// <summary>
		/// Replaces CitaviInternal with an empty table keyed on all three Info columns and resets
		/// RecordVersion to 0 in every entity table and in ProjectSettings, then raises BaseCtaSR
		/// to 4.
		/// </summary>
		private static async Task Convert_30SR3_To_30SR4(string filePath)
		{
			using (GarretraSQLiteConnection connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath, CancellationToken.None))
			{
				using (DbTransaction transaction = connectionInfo.BeginTransaction())
				{
					try
					{
						using (DbCommand command = connectionInfo.CreateCommand())
						{
							command.CommandText = "DROP TABLE CitaviInternal";
							await command.ExecuteNonQueryAsync();

							// With ON CONFLICT REPLACE, inserting a row whose (Info1, Info2,
							// Info3) already exists replaces the old row instead of failing:
							// inserting (1, 'a', '') twice leaves one row. Key parts left out
							// default to 0 or ''.
							command.CommandText = "CREATE TABLE CitaviInternal (Info1 INT DEFAULT 0, Info2 TEXT DEFAULT '', Info3 TEXT DEFAULT '', RecordVersion INT, PRIMARY KEY (Info1, Info2, Info3) ON CONFLICT REPLACE)";
							await command.ExecuteNonQueryAsync();

							// Rows already at 0 are skipped, and so are rows with NULL, because
							// NULL != 0 is not true in SQL.
							command.CommandText = "UPDATE Category SET RecordVersion = 0 WHERE RecordVersion != 0";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "UPDATE EntityLink SET RecordVersion = 0 WHERE RecordVersion != 0";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "UPDATE Keyword SET RecordVersion = 0 WHERE RecordVersion != 0";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "UPDATE KnowledgeItem SET RecordVersion = 0 WHERE RecordVersion != 0";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "UPDATE Library SET RecordVersion = 0 WHERE RecordVersion != 0";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "UPDATE Location SET RecordVersion = 0 WHERE RecordVersion != 0";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "UPDATE Periodical SET RecordVersion = 0 WHERE RecordVersion != 0";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "UPDATE Person SET RecordVersion = 0 WHERE RecordVersion != 0";
							await command.ExecuteNonQueryAsync();

							// Unlike the entity updates, this one has no WHERE clause, so both
							// counters are set in every row, NULL values included.
							command.CommandText = "UPDATE ProjectSettings SET ProjectRecordVersion = 0, RecordVersion = 0";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "UPDATE Publisher SET RecordVersion = 0 WHERE RecordVersion != 0";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "UPDATE Reference SET RecordVersion = 0 WHERE RecordVersion != 0";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "UPDATE SeriesTitle SET RecordVersion = 0 WHERE RecordVersion != 0";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "UPDATE TaskItem SET RecordVersion = 0 WHERE RecordVersion != 0";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "UPDATE ProjectSettings SET BaseCtaSR = 4";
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

		/// <summary>
		/// Takes a file directly to SR4 in one transaction. It recreates CitaviInternal, adds
		/// CacheId to the settings the same way Convert_30SR2_To_30SR3 does, fills empty TaskItem
		/// audit fields, creates the RecordVersion and CitaviInternal indexes, resets every
		/// RecordVersion and stamps BaseCtaSR 4.
		/// </summary>
		private static async Task Convert_30_To_30SR4(string filePath)
		{
			using (GarretraSQLiteConnection connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath, CancellationToken.None))
			{
				using (DbTransaction transaction = connectionInfo.BeginTransaction())
				{
					try
					{
						using (DbCommand command = connectionInfo.CreateCommand())
						{
							command.CommandText = "DROP TABLE CitaviInternal";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "CREATE TABLE CitaviInternal (Info1 INT DEFAULT 0, Info2 TEXT DEFAULT '', Info3 TEXT DEFAULT '', RecordVersion INT, PRIMARY KEY (Info1, Info2, Info3) ON CONFLICT REPLACE)";
							await command.ExecuteNonQueryAsync();

							StringBuilder sb = new StringBuilder();

							command.CommandText = "SELECT Settings FROM ProjectSettings";
							object value = await command.ExecuteScalarAsync();

							if (value == null)
								return;

							string settings = value.ToString();

							if (String.IsNullOrEmpty(settings))
							{
								using (StringWriter stringWriter = new StringWriter(sb))
								using (XmlWriterSafe writer = XmlWriterSafe.Create(stringWriter, new XmlWriterSettings() { Indent = true }))
								{
									writer.WriteStartDocument(true);
									writer.WriteStartElement("CitaviUserSettings");
									writer.WriteAttributeString("version", "3.0.22");
									writer.WriteElementString("CacheId", Guid.NewGuid().ToString());
									writer.WriteEndElement();
								}
							}
							else
							{
								XmlDocument doc = new XmlDocument();

								try
								{
									doc.LoadXmlSafe(settings);

									XmlElement elem = doc.CreateElement("CacheId");
									elem.InnerText = Guid.NewGuid().ToString();

									XmlNode root = doc.SelectSingleNode("*[1]");

									if (root == null)
										return;

									root.AppendChild(elem);

									using (StringWriter stringWriter = new StringWriter(sb))
										doc.Save(stringWriter);
								}
								catch (XmlException ex)
								{
									Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Eat);

									sb = new StringBuilder();

									using (StringWriter stringWriter = new StringWriter(sb))
									using (XmlWriterSafe writer = XmlWriterSafe.Create(stringWriter, new XmlWriterSettings() { Indent = true }))
									{
										writer.WriteStartDocument(true);
										writer.WriteStartElement("CitaviUserSettings");
										writer.WriteAttributeString("version", "3.0.22");
										writer.WriteElementString("CacheId", Guid.NewGuid().ToString());
										writer.WriteEndElement();
									}
								}
							}

							command.CommandText = "UPDATE ProjectSettings SET Settings = @Settings";
							command.AddParameterWithValue("@Settings", sb.ToString());
							await command.ExecuteNonQueryAsync();

							command.CommandText = "UPDATE TaskItem SET CreatedBy = 'Citavi2' WHERE CreatedBy IS NULL";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "UPDATE TaskItem SET ModifiedBy = 'Citavi2' WHERE ModifiedBy IS NULL";
							await command.ExecuteNonQueryAsync();

							command.Parameters.Clear();
							command.CommandText = "UPDATE TaskItem SET CreatedOn = @EndOfOctober2010 WHERE CreatedOn IS NULL";
							// The same DateTime parameter serves the ModifiedOn update below and
							// is cleared before the index statements.
							command.AddParameterWithValue("@EndOfOctober2010", new DateTime(2010, 10, 31));
							await command.ExecuteNonQueryAsync();

							command.CommandText = "UPDATE TaskItem SET ModifiedOn = @EndOfOctober2010 WHERE ModifiedOn IS NULL";
							await command.ExecuteNonQueryAsync();

							command.Parameters.Clear();
							// IF NOT EXISTS lets each statement succeed when an index of that name
							// is already present, so a file that already has some of these indexes
							// still converts.
							command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_Category_RecordVersion] ON [Category] ([RecordVersion])";
							await command.ExecuteNonQueryAsync();

							// These indexes are built on the freshly created CitaviInternal table.
							// Because they exist afterwards, the identical IF NOT EXISTS
							// statements in Convert_30SR5_To_30SR6 create nothing new on such a
							// file.
							command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_CITAVIINTERNAL_Info1] ON [CitaviInternal]([Info1])";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_CITAVIINTERNAL_Info2] ON [CitaviInternal]([Info2])";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_CITAVIINTERNAL_RecordVersion] ON [CitaviInternal]([RecordVersion])";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_EntityLink_RecordVersion] ON [EntityLink] ([RecordVersion])";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_Keyword_RecordVersion] ON [Keyword] ([RecordVersion])";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_KnowledgeItem_RecordVersion] ON [KnowledgeItem] ([RecordVersion])";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_Library_RecordVersion] ON [Library] ([RecordVersion])";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_Location_RecordVersion] ON [Location] ([RecordVersion])";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_Periodical_RecordVersion] ON [Periodical] ([RecordVersion])";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_Person_RecordVersion] ON [Person] ([RecordVersion])";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_Publisher_RecordVersion] ON [Publisher] ([RecordVersion])";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_Reference_RecordVersion] ON [Reference] ([RecordVersion])";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_SeriesTitle_RecordVersion] ON [SeriesTitle] ([RecordVersion])";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_TaskItem_RecordVersion] ON [TaskItem] ([RecordVersion])";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "UPDATE Category SET RecordVersion = 0 WHERE RecordVersion != 0";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "UPDATE EntityLink SET RecordVersion = 0 WHERE RecordVersion != 0";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "UPDATE Keyword SET RecordVersion = 0 WHERE RecordVersion != 0";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "UPDATE KnowledgeItem SET RecordVersion = 0 WHERE RecordVersion != 0";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "UPDATE Library SET RecordVersion = 0 WHERE RecordVersion != 0";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "UPDATE Location SET RecordVersion = 0 WHERE RecordVersion != 0";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "UPDATE Periodical SET RecordVersion = 0 WHERE RecordVersion != 0";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "UPDATE Person SET RecordVersion = 0 WHERE RecordVersion != 0";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "UPDATE ProjectSettings SET ProjectRecordVersion = 0, RecordVersion = 0";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "UPDATE Publisher SET RecordVersion = 0 WHERE RecordVersion != 0";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "UPDATE Reference SET RecordVersion = 0 WHERE RecordVersion != 0";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "UPDATE SeriesTitle SET RecordVersion = 0 WHERE RecordVersion != 0";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "UPDATE TaskItem SET RecordVersion = 0 WHERE RecordVersion != 0";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "UPDATE ProjectSettings SET BaseCtaSR = 4";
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

		/// <summary>
		/// Rebuilds CategoryCategory with SubcategoryID as the primary key, so each subcategory
		/// keeps at most one parent row. It then restores the triggers, adds an index on parent and
		/// position, and raises BaseCtaSR to 5.
		/// </summary>
		private static async Task Convert_30SR4_To_30SR5(string filePath)
		{
			using (GarretraSQLiteConnection connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath, CancellationToken.None))
			{
				using (DbTransaction transaction = connectionInfo.BeginTransaction())
				{
					try
					{
						using (DbCommand command = connectionInfo.CreateCommand())
						{
							command.CommandText = "CREATE TABLE CategoryCategory2 (ParentCategoryID TEXT, SubcategoryID TEXT PRIMARY KEY ON CONFLICT REPLACE, [Index] INT DEFAULT 0)";
							await command.ExecuteNonQueryAsync();

							// Because of ON CONFLICT REPLACE, rows that share a SubcategoryID
							// collapse during this copy. From (P1, S, 0) and (P2, S, 3), only the
							// row inserted last survives, and without ORDER BY the code does not
							// fix which one that is.
							command.CommandText = "INSERT INTO CategoryCategory2 (ParentCategoryID, SubcategoryID, [Index]) SELECT ParentCategoryID, SubcategoryID, [Index] FROM CategoryCategory";
							await command.ExecuteNonQueryAsync();

							// As in the Location rebuild, the triggers must be read before the
							// drop removes them and reapplied only once the renamed table exists.
							var triggerText = await RedirectTriggersFrom(command, "CategoryCategory", CancellationToken.None);
							command.CommandText = "DROP TABLE CategoryCategory";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "ALTER TABLE CategoryCategory2 RENAME TO CategoryCategory";
							await command.ExecuteNonQueryAsync();

							await RedirectTriggersTo(command, triggerText, CancellationToken.None);

							// The old table's indexes went away with DROP TABLE, so this index is
							// created without IF NOT EXISTS. Index is bracketed because it is an
							// SQL keyword. With ParentCategoryID as the leading column, the index
							// also serves lookups on the parent alone.
							command.CommandText = "CREATE INDEX [IDX_Category_ParentCategory] ON [CategoryCategory]([ParentCategoryID], [Index])";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "UPDATE ProjectSettings SET BaseCtaSR = 5";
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

		/// <summary>
		/// Adds three single-column indexes to CitaviInternal and raises BaseCtaSR to 6. IF NOT
		/// EXISTS makes the index statements succeed even where the indexes are already present.
		/// </summary>
		private static async Task Convert_30SR5_To_30SR6(string filePath)
		{
			using (GarretraSQLiteConnection connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath, CancellationToken.None))
			{
				using (DbTransaction transaction = connectionInfo.BeginTransaction())
				{
					try
					{
						using (DbCommand command = connectionInfo.CreateCommand())
						{
							command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_CITAVIINTERNAL_Info1] ON [CitaviInternal]([Info1])";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_CITAVIINTERNAL_Info2] ON [CitaviInternal]([Info2])";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "CREATE INDEX IF NOT EXISTS [IDX_CITAVIINTERNAL_RecordVersion] ON [CitaviInternal]([RecordVersion])";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "UPDATE ProjectSettings SET BaseCtaSR = 6";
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
}
