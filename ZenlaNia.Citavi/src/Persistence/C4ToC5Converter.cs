/*
 * Converts a legacy project database and its attachment folders into the newer layout. The
 * CitaviFiles and CitaviCovers folders are copied into a "Citavi Attachments" folder beside the
 * target file. A temporary copy of the database is raised through a chain of intermediate schema
 * steps, then rebuilt table by table inside one SQLite transaction and moved to the target path.
 * Cover files renamed during copying are remembered and later written into Reference.CoverPath, so
 * the file copy has to run before the database step. CleanupCancelledProjectConversion is the
 * single undo path: it runs on cancellation and on any exception and removes the destination
 * folder and the temp file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Xml;
using ZenlaNia.ApplicationInsights;
using System.Threading;
using System.Threading.Tasks;
using Resources = ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Persistence;

/// <summary>
/// A static holder with no fields. Every piece of state for one conversion lives in locals of
/// ConvertToC5Async, so separate calls share nothing but the file system paths they are given.
/// </summary>
internal static class C4ToC5Converter
{
	#region Methods

	#region Public

	/// <summary>
	/// Converts the project at desktopConfiguration.ConnectionIdentifier into c5ProjectFilePath.
	/// version and databaseServiceRelease describe the source schema and choose where the upgrade
	/// chain starts. progress receives the milestones 5, 15, 20, 80 and 100, plus per-file values
	/// while covers are copied. cancellationToken is polled at a few fixed points; a cancelled run
	/// deletes the destination folder and returns without throwing. Any exception triggers the same
	/// cleanup and is then rethrown. The destination folder must be empty except for a near-empty
	/// "Citavi Attachments" folder, otherwise InvalidOperationException is thrown before anything
	/// is written.
	/// </summary>
	public static async Task ConvertToC5Async(DesktopProjectConfiguration desktopConfiguration, string c5ProjectFilePath, Version version, int? databaseServiceRelease, IProgress<PercentageAndTextProgressInfo> progress, CancellationToken cancellationToken)
	{
		//
		// Ensure paths
		//
		var sourceParentFolder = new DirectoryInfo(Path.GetDirectoryName(desktopConfiguration.ConnectionIdentifier));

		// The destination folder is the parent of the new project file and receives "Citavi
		// Attachments". On cancel or failure, CleanupCancelledProjectConversion deletes this
		// folder as a whole, including anything that already sat there when the conversion
		// started.
		var destinationParentFolder = new DirectoryInfo(Path.GetDirectoryName(c5ProjectFilePath));

		// Declared outside the try block so the outer catch can pass it to cleanup. It stays null
		// until GetTempFileName runs, and cleanup skips a null or empty path.
		string tempFile = null;

		//
		// Ensure Uris
		//
		var legacyProjectUri = new Uri(desktopConfiguration.ConnectionIdentifier);
		// Both URIs act as bases when attachment addresses are re-based: a stored relative address
		// is resolved against legacyProjectUri and then made relative to c5ProjectUri. Both paths
		// must be absolute. Otherwise the Uri constructor throws here, before the try block, so no
		// cleanup runs.
		var c5ProjectUri = new Uri(c5ProjectFilePath);

		//Can contain no InvalidFileNameChars so KeyValuePair is okay here 
		var renamedCovers = new List<KeyValuePair<string, string>>();

		// When the destination folder does not exist, the emptiness check is skipped entirely.
		if (destinationParentFolder.Exists)
		{
			// Any file directly inside the destination folder blocks the conversion. Subfolders
			// are judged only through the "Citavi Attachments" check below; other sibling folders
			// are not examined.
			var throwException = destinationParentFolder.GetFiles().Any();
			if (!throwException)
			{
				var internalFolders = destinationParentFolder.GetDirectories("Citavi Attachments");
				// Allowed states are no "Citavi Attachments" folder at all, or exactly one that
				// has no files of its own and at most one subfolder. Example: a Citavi Attachments
				// folder holding only a Covers folder passes. The same folder with a.pdf inside
				// it, or with both Covers and Extra subfolders, throws. The contents of that
				// single allowed subfolder are not inspected.
				throwException = !(internalFolders.Length == 0 || (internalFolders.Length == 1 && !internalFolders.First().GetFiles().Any() && internalFolders.First().GetDirectories().Count() <= 1));
			}
			if (throwException)
				throw new InvalidOperationException(Resources.Strings.ConversionToCitavi4Failed_TargetDirectoryNotEmpty);
		}

		// From here on, any exception reaches the outer catch. It deletes the destination folder
		// and the temp file, then rethrows.
		try
		{
			#region Perform CitaviFiles/Covers
			// The fixed milestones are 5 before attachments, 15 after CitaviFiles, 20 before the
			// database work, 80 after the transaction and 100 at the end. Per-file values from the
			// cover loop are full 0 to 100 percentages, so the reported value can move back down
			// between milestones.
			progress.ReportSafe(5);

			//
			// Copying Citavi Files/Covers to yet to be created C5 structure
			//
			// CitaviFiles > Citavi Attachments
			var attachmentsSource = new DirectoryInfo(Path.Combine(sourceParentFolder.FullName, "CitaviFiles"));
			// Attachments land in "Citavi Attachments" next to the new project file. Covers go
			// into its Covers subfolder further down.
			var attachmentsDestination = new DirectoryInfo(System.IO.Path.Combine(destinationParentFolder.FullName, "Citavi Attachments"));

			if (attachmentsSource.Exists)
			{
				// Copies the whole CitaviFiles tree, passing along progress and the token.
				// Cancellation is checked only after this call returns.
				attachmentsSource.CopyTo(attachmentsDestination, progress, cancellationToken);

				//Abort
				if (cancellationToken.IsCancellationRequested)
				{
					// A cancelled run leaves no partial output: the destination folder is deleted
					// and the method returns normally, so the caller sees no exception. No temp
					// file exists yet, so none is passed.
					CleanupCancelledProjectConversion(destinationParentFolder);
					return;
				}
			}

			// Reached only when CitaviFiles was copied without cancellation, or when it does not
			// exist.
			progress.ReportSafe(15);

			// CitaviCovers > Citavi Attachments\Covers
			attachmentsSource = new DirectoryInfo(Path.Combine(sourceParentFolder.FullName, "CitaviCovers"));
			if (attachmentsSource.Exists)
			{
				var deleteCovers = new List<string>();
				//progress
				var total = progress is null ? 0 : Path2.GetFilesSafe(attachmentsSource, string.Empty, SearchOption.AllDirectories).Length;
				// total counts every file under CitaviCovers, including subfolders, but only when
				// a progress sink exists. Without one, total is 0, which also switches off the
				// per-file cancellation check and progress report in the loop below. current
				// counts the copied files for the percentage.
				var current = 0;

				var coversFolder = new DirectoryInfo(System.IO.Path.Combine(attachmentsDestination.FullName, "Covers"));
				// The Covers folder is created before the loop so GetUniqueFilePath and CopyTo
				// have an existing target. Create has no effect if the folder already exists.
				coversFolder.Create();

				foreach (var file in Path2.GetFilesSafe(attachmentsSource))
				{
					var sourceFilePath = file.FullName;

					// GetUniqueFilePath chooses the path inside Covers. The name comparison below
					// treats any differing name as a rename.
					var destinationPath = Path2.GetUniqueFilePath(coversFolder, file.Name);
					var destinationFileInfo = new FileInfo(destinationPath);

					// The comparison ignores case, so a name that differs only in letter case is
					// not recorded. Example: cover.jpg stored under any other name adds the pair
					// (cover.jpg, new name). That pair is later applied to Reference.CoverPath so
					// references still find their cover.
					if(!destinationFileInfo.Name.Equals(file.Name, StringComparison.OrdinalIgnoreCase))
						renamedCovers.Add(new KeyValuePair<string, string>(file.Name, destinationFileInfo.Name));

					// Create Destination Path
					Telemetry.TrackTrace(
						"Copy File",
						ApplicationInsights.SeverityLevel.Verbose,
						("sourcePath", sourceFilePath),
						("destinationPath", destinationPath)
					);

					try
					{
						// With overwrite true, an existing file at the chosen path is replaced
						// instead of raising IOException.
						file.CopyTo(destinationPath, true);
					}
					catch (PathTooLongException ptle)
					{
						// A destination path that is too long is logged and swallowed, so one
						// cover does not abort the whole conversion. The path goes into
						// deleteCovers and the loop moves on to the next file.
						Telemetry.TrackException(ptle, ApplicationInsights.SeverityLevel.Error, ApplicationInsights.ExceptionFlow.Eat, ("Destination path too long", destinationPath));
						deleteCovers.Add(destinationPath);
					}
					catch (Exception)
					{
						// Any other copy failure propagates to the outer catch, which deletes the
						// destination folder.
						throw;
					}

					//progress
					if (total > 0)
					{
						// This check runs only when total > 0, that is, only when a progress sink
						// was supplied.
						if (cancellationToken.IsCancellationRequested)
						{
							CleanupCancelledProjectConversion(destinationParentFolder);
							return;
						}

						current++;
						// The percentage of cover files done, computed in float and rounded by
						// Convert.ToInt32. Example: current 3 of total 12 gives 3 / 12 * 100 = 25.
						// current 1 of 3 gives 33.33, which rounds to 33. total includes files in
						// subfolders, so it can exceed the number of files this loop handles.
						int fileProgress = Convert.ToInt32(Convert.ToSingle(current) / Convert.ToSingle(total) * 100);

						progress?.ReportSafe(file.Name, fileProgress);
					}
				}

				// Each subfolder of CitaviCovers is copied with CopyTo into attachmentsDestination
				// itself, not into Covers. A cancellation check follows each one.
				foreach (var item in attachmentsSource.GetDirectories())
				{
					item.CopyTo(attachmentsDestination, progress, cancellationToken);

					//Abort
					if (cancellationToken.IsCancellationRequested)
					{
						CleanupCancelledProjectConversion(destinationParentFolder);
						return;
					}
				}
			}
			#endregion

			// The database phase begins.
			progress.ReportSafe(20);

			// The conversion works on a temp copy so the source database is never written.
			// File.Copy with overwrite replaces the empty file that GetTempFileName created. The
			// copy is moved to the target only after the transaction commits.
			tempFile = Path.GetTempFileName();
			File.Copy(desktopConfiguration.ConnectionIdentifier, tempFile, true);

			var tempFileInfo = new FileInfo(tempFile);
			FileAttributes tempFileAttributes = tempFileInfo.Attributes;

			// Remove READ-ONLY attribute
			if ((tempFileAttributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
			{
				// The copy keeps the source's read-only flag. Clearing it lets SQLite open the
				// copy for writing and lets cleanup delete it.
				tempFileInfo.Attributes = tempFileAttributes & ~FileAttributes.ReadOnly;
			}

			//Abort
			if (cancellationToken.IsCancellationRequested)
			{
				// From this point on, cleanup must also remove the temp copy, so tempFile is
				// passed.
				CleanupCancelledProjectConversion(destinationParentFolder, tempFile);
				return;
			}

			// Upgrade chain. Each step converts the temp file in place and then sets version and
			// databaseServiceRelease to that step's output, so the next condition matches and the
			// steps run in order. Version.Equals compares all components, so 3.9 and 3.9.0 differ
			// (Build -1 versus 0). Example: 3.9 release 1 runs SR1→SR2, SR2→3.9.1, 3.9.1→3.9.2,
			// 3.9.2→3.9.9 and 3.9.9→3.9.9 SR1. A source already at 3.9.9 release 1 skips every
			// step.
			if (version.Equals(new Version(3, 0)))
			{
				Telemetry.TrackTrace("Convert 3.0 SR 6 to 3.9 SR 1");
				// Any 3.0 database takes this step whatever its release, and leaves it as 3.9
				// release 1.
				await ProjectConverter.Convert_30SR6_To_39SR1(tempFile);

				version = new Version(3, 9);
				databaseServiceRelease = 1;
			}

			// && binds tighter than ||, so the condition reads (3.0 and release 7) or (3.9 and
			// release null or 0).
			if (version.Equals(new Version(3, 0)) && databaseServiceRelease == 7 || version.Equals(new Version(3, 9)) && (databaseServiceRelease ?? 0) == 0)
			{
				Telemetry.TrackTrace("Convert 3.9 SR 0 to 3.9 SR 1");
				await ProjectConverter.Convert_39SR0_To_39SR1(tempFile);

				version = new Version(3, 9);
				databaseServiceRelease = 1;
			}

			// databaseServiceRelease == 1 is false for a null release. A null release matches only
			// the checks that use ?? 0.
			if (version.Equals(new Version(3, 9)) && databaseServiceRelease == 1)
			{
				Telemetry.TrackTrace("Convert 3.9 SR 1 to 3.9 SR 2");
				await ProjectConverter.Convert_39SR1_To_39SR2(tempFile);

				version = new Version(3, 9);
				databaseServiceRelease = 2;
			}

			if (version.Equals(new Version(3, 9)) && databaseServiceRelease == 2)
			{
				Telemetry.TrackTrace("Convert 3.9 SR 2 to 3.9.1 SR 0");
				await ProjectConverter.Convert_39SR2_To_391(tempFile);

				version = new Version(3, 9, 1);
				databaseServiceRelease = 0;
			}

			// Treats a null release as 0. The previous step sets 0 explicitly when it produces
			// 3.9.1.
			if (version.Equals(new Version(3, 9, 1)) && (databaseServiceRelease ?? 0) == 0)
			{
				Telemetry.TrackTrace("Convert 3.9.1 SR 0 to 3.9.2 SR 0");
				await ProjectConverter.Convert_391_To_392(tempFile);

				version = new Version(3, 9, 2);
				databaseServiceRelease = 0;
			}

			if (version.Equals(new Version(3, 9, 2)) && (databaseServiceRelease ?? 0) == 0)
			{
				Telemetry.TrackTrace("Convert 3.9.2 SR 0 to 3.9.9 SR 0");
				await ProjectConverter.Convert_392_To_399(tempFile);

				version = new Version(3, 9, 9);
				databaseServiceRelease = 0;
			}

			if (version.Equals(new Version(3, 9, 9)) && (databaseServiceRelease ?? 0) == 0)
			{
				Telemetry.TrackTrace("Convert 3.9.9 SR 0 to 3.9.9 SR 1");
				await ProjectConverter.Convert_399_To_399SR1(tempFile);

				version = new Version(3, 9, 9);
				databaseServiceRelease = 1;
			}

			// One connection and one transaction hold every schema change. If any statement
			// throws, the transaction rolls back and the temp file keeps its pre-transaction
			// content until cleanup deletes it. SQLiteCSBuilder.Build derives the connection
			// string from the temp path.
			using (var connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(SQLiteCSBuilder.Build(tempFile), cancellationToken))
			{
				using (var transaction = connectionInfo.BeginTransaction())
				{
					try
					{
						// A single command object is reused for every statement. CommandText and
						// Parameters are swapped between steps, and a parameter bound by an
						// earlier step stays attached until Parameters.Clear runs.
						using (var command = connectionInfo.CreateCommand())
						{
							#region Settings

							command.CommandText = "SELECT Settings FROM ProjectSettings";
							// ExecuteScalar returns the Settings value of the first row of
							// ProjectSettings.
							var settings = (await command.ExecuteScalarAsync(cancellationToken)).ToString();

							// Missing or empty settings skip the CacheId rewrite entirely.
							if (!string.IsNullOrEmpty(settings))
							{
								// Load into XmlDocument
								var xmlDocument = new XmlDocument();
								try
								{
									xmlDocument.LoadXmlSafe(settings);

									var settingsUpdated = false;

									// CacheId
									var cacheId = xmlDocument.SelectSingleNode("//CacheId");

									if (cacheId is not null)
									{
										// The XPath //CacheId picks the first CacheId element
										// anywhere in the document. Giving it a fresh Guid means
										// the converted project does not carry the source
										// project's cache id.
										cacheId.InnerText = Guid.NewGuid().ToString();
										settingsUpdated = true;
									}

									// Check for Update
									if (settingsUpdated)
									{
										// Declare the writer and writersettings
										using (var stringwriter = new StringWriter())
										using (var xmlWriter = XmlWriter.Create(stringwriter, new XmlWriterSettings { Indent = true }))
										{
											// Write the XmlDocument to the writer
											xmlDocument.WriteTo(xmlWriter);
											// Flush pushes the buffered output into the
											// StringWriter before ToString reads it. Without it,
											// the string could be cut short.
											xmlWriter.Flush();
											settings = stringwriter.ToString();
										}

										// Store it
										command.CommandText = "UPDATE ProjectSettings SET Settings = @Settings";
										// @Settings stays on the command until the
										// Parameters.Clear that comes before the Location address
										// update.
										DatabaseTool.AddParameterWithValue(command, "@Settings", settings);
										await command.ExecuteNonQueryAsync(cancellationToken);
									}
								}
								catch (Exception ex)
								{
									// Parse errors and errors from the UPDATE are logged as
									// warnings and swallowed. The settings stay as they were, and
									// the conversion carries on.
									Telemetry.TrackTrace("ProjectSettings could not be read. Probably an XML defect", ApplicationInsights.SeverityLevel.Warning);
									Telemetry.TrackException(ex, ApplicationInsights.SeverityLevel.Warning);
								}
							}

							#endregion

							// The Account and Role tables are rebuilt only for encrypted
							// databases. The same flag guards their cascade triggers near the end.
							if (connectionInfo.IsEncrypted)
							{
								// Create new Account Table
								command.CommandText = "CREATE TABLE Account2 (ID TEXT CONSTRAINT PK_Account PRIMARY KEY, CreatedBy TEXT, CreatedByUserId TEXT, CreatedOn DATETIME, ModifiedBy TEXT, ModifiedByUserId TEXT, ModifiedOn DATETIME, Email TEXT COLLATE NOCASE, PasswordHash TEXT, RoleID TEXT, ReservedData TEXT, RecordVersion LONG NOT NULL CONSTRAINT Account_RecordVersion DEFAULT 0)";
								// Rebuild pattern used for most tables: SQLite's ALTER TABLE
								// cannot add constraints or change columns, so each table is
								// recreated under a "2" name with the new schema, filled by INSERT
								// ... SELECT and then swapped in. CreatedByUserId and
								// ModifiedByUserId are left out of the copy and start as NULL.
								// Every copied RecordVersion must be non-null, since the new
								// column is NOT NULL.
								await command.ExecuteNonQueryAsync(cancellationToken);

								// Copy data into new table
								command.CommandText = "INSERT INTO Account2 (ID, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn, Email, PasswordHash, RoleID, ReservedData, RecordVersion) SELECT ID, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn, Email, PasswordHash, RoleID, ReservedData, RecordVersion FROM Account";
								await command.ExecuteNonQueryAsync(cancellationToken);

								// Query and redirect triggers
								var accountTriggerText = await ProjectConverter.DropTriggers(command, "Account", cancellationToken);

								// Drop old table
								command.CommandText = "DROP TABLE Account";
								// DropTriggers runs before DROP TABLE because SQLite removes a
								// table's triggers along with the table. The text it returns is
								// replayed by RestoreTriggers only after the rename, so the
								// triggers attach to the table under its final name.
								await command.ExecuteNonQueryAsync(cancellationToken);

								// Rename new table
								command.CommandText = "ALTER TABLE Account2 RENAME TO Account";
								// The rename gives the rebuilt table the original name, which the
								// restored trigger text and later statements refer to.
								await command.ExecuteNonQueryAsync(cancellationToken);

								// Insert new triggers
								await ProjectConverter.RestoreTriggers(command, accountTriggerText, cancellationToken);
							}

							// Create new Category Table
							command.CommandText = "CREATE TABLE Category2 (ID TEXT CONSTRAINT PK_Category PRIMARY KEY, CreatedBy TEXT, CreatedByUserId TEXT, CreatedOn DATETIME, ModifiedBy TEXT, ModifiedByUserId TEXT, ModifiedOn DATETIME, [Name] TEXT, ReservedData TEXT, RecordVersion LONG NOT NULL CONSTRAINT Category_RecordVersion DEFAULT 0)";
							// Same rebuild pattern for Category. Its RecordVersion index is
							// created after the rename, against the final table name.
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Copy data into new table
							command.CommandText = "INSERT INTO Category2 (ID, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn, [Name], ReservedData, RecordVersion) SELECT ID, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn, [Name], ReservedData, RecordVersion FROM Category";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Query and redirect triggers
							var triggerText = await ProjectConverter.DropTriggers(command, "Category", cancellationToken);

							// Drop old table
							command.CommandText = "DROP TABLE Category";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Rename new table
							command.CommandText = "ALTER TABLE Category2 RENAME TO Category";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Insert new triggers
							await ProjectConverter.RestoreTriggers(command, triggerText, cancellationToken);

							// Index
							command.CommandText = $"CREATE INDEX [IDX_Category_RecordVersion] ON [Category] ([RecordVersion])";
							await command.ExecuteNonQueryAsync(cancellationToken);

							//
							// CitaviInternal
							//
							command.CommandText = "DROP TABLE CitaviInternal";
							// CitaviInternal is dropped and recreated empty rather than copied, so
							// any rows it held are discarded.
							await command.ExecuteNonQueryAsync(cancellationToken);

							//NEW: With RecordVersion, PK (columns as known from Contract)
							command.CommandText = "CREATE TABLE CitaviInternal (Info1 INT DEFAULT 0, Info2 TEXT DEFAULT '', Info3 TEXT DEFAULT '', RecordVersion LONG NOT NULL CONSTRAINT DF_CitaviInternal_RecordVersion DEFAULT 0, PRIMARY KEY (Info1, Info2, Info3) ON CONFLICT REPLACE)";
							// ON CONFLICT REPLACE on the composite key makes an insert that
							// repeats an existing (Info1, Info2, Info3) replace the old row
							// instead of failing. The defaults of 0 and empty strings give omitted
							// key parts a value.
							await command.ExecuteNonQueryAsync(cancellationToken);

							command.CommandText = "CREATE INDEX [IDX_CITAVIINTERNAL_Info1] ON [CitaviInternal]([Info1])";
							await command.ExecuteNonQueryAsync(cancellationToken);

							command.CommandText = "CREATE INDEX [IDX_CITAVIINTERNAL_Info2] ON [CitaviInternal]([Info2])";
							await command.ExecuteNonQueryAsync(cancellationToken);

							command.CommandText = "CREATE INDEX [IDX_CITAVIINTERNAL_RecordVersion] ON [CitaviInternal]([RecordVersion])";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Create new EntityLink Table
							command.CommandText = "CREATE TABLE EntityLink2 (ID TEXT CONSTRAINT PK_EntityLink PRIMARY KEY, CreatedBy TEXT, CreatedByUserId TEXT, CreatedOn DATETIME, ModifiedBy TEXT, ModifiedByUserId TEXT, ModifiedOn DATETIME, ActiveEntityName TEXT, ActiveEntityID TEXT, ActiveEntityPages TEXT, Notes TEXT, PassiveEntityName TEXT, PassiveEntityID TEXT, PassiveEntityPages TEXT, RelationType INT, ReservedData TEXT, RecordVersion LONG NOT NULL CONSTRAINT EntityLink_RecordVersion DEFAULT 0)";
							// EntityLink gains no new NOT NULL columns apart from RecordVersion,
							// so it needs no null-filling before the copy.
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Copy data into new table
							command.CommandText = "INSERT INTO EntityLink2 (ID, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn, ActiveEntityName, ActiveEntityID, ActiveEntityPages, Notes, PassiveEntityName, PassiveEntityID, PassiveEntityPages, RelationType, ReservedData, RecordVersion) SELECT ID, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn, ActiveEntityName, ActiveEntityID, ActiveEntityPages, Notes, PassiveEntityName, PassiveEntityID, PassiveEntityPages, RelationType, ReservedData, RecordVersion FROM EntityLink";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Query and redirect triggers
							triggerText = await ProjectConverter.DropTriggers(command, "EntityLink", cancellationToken);

							// Drop old table
							command.CommandText = "DROP TABLE EntityLink";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Rename new table
							command.CommandText = "ALTER TABLE EntityLink2 RENAME TO EntityLink";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Insert new triggers
							await ProjectConverter.RestoreTriggers(command, triggerText, cancellationToken);

							// Index
							command.CommandText = $"CREATE INDEX [IDX_EntityLink_RecordVersion] ON [EntityLink] ([RecordVersion])";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Create new Keyword Table
							command.CommandText = "UPDATE Keyword SET [Protected] = 0 WHERE [Protected] IS NULL";
							// Fills NULL Protected values before the copy. The new column is NOT
							// NULL, and SQLite applies a DEFAULT only when a column is omitted
							// from the INSERT. An explicit NULL coming from INSERT ... SELECT
							// would abort the statement and with it the whole transaction.
							await command.ExecuteNonQueryAsync(cancellationToken);

							//NEW: NOT NULL and Default Constraint
							command.CommandText = "CREATE TABLE Keyword2 (ID TEXT CONSTRAINT PK_Keyword PRIMARY KEY, CreatedBy TEXT, CreatedByUserId TEXT, CreatedOn DATETIME, ModifiedBy TEXT, ModifiedByUserId TEXT, ModifiedOn DATETIME, [Name] TEXT, Notes TEXT, [Protected] BOOL NOT NULL CONSTRAINT DF_Keyword_Protected DEFAULT 0, ReservedData TEXT, RecordVersion LONG NOT NULL CONSTRAINT Keyword_RecordVersion DEFAULT 0)";
							// The Protected values filled above now satisfy the NOT NULL
							// constraint on the copy.
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Copy data into new table
							command.CommandText = "INSERT INTO Keyword2 (ID, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn, [Name], Notes, [Protected], ReservedData, RecordVersion) SELECT ID, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn, [Name], Notes, [Protected], ReservedData, RecordVersion FROM Keyword";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Query and redirect triggers
							triggerText = await ProjectConverter.DropTriggers(command, "Keyword", cancellationToken);

							// Drop old table
							command.CommandText = "DROP TABLE Keyword";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Rename new table
							command.CommandText = "ALTER TABLE Keyword2 RENAME TO Keyword";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Insert new triggers
							await ProjectConverter.RestoreTriggers(command, triggerText, cancellationToken);

							// Index
							command.CommandText = $"CREATE INDEX [IDX_Keyword_RecordVersion] ON [Keyword] ([RecordVersion])";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Create new Library Table
							command.CommandText = "CREATE TABLE Library2 (ID TEXT PK_Libary PRIMARY KEY, CreatedBy TEXT, CreatedByUserId TEXT, CreatedOn DATETIME, ModifiedBy TEXT, ModifiedByUserId TEXT, ModifiedOn DATETIME, Abbreviation TEXT, [Name] TEXT, Notes TEXT, Priority INT, ReservedData TEXT, RecordVersion LONG NOT NULL CONSTRAINT Library_RecordVersion DEFAULT 0)";
							// Same rebuild pattern for Library, with no null-filling step because
							// no new NOT NULL columns are added.
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Copy data into new table
							command.CommandText = "INSERT INTO Library2 (ID, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn, Abbreviation, [Name], Notes, Priority, ReservedData, RecordVersion) SELECT ID, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn, Abbreviation, [Name], Notes, Priority, ReservedData, RecordVersion FROM Library";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Query and redirect triggers
							triggerText = await ProjectConverter.DropTriggers(command, "Library", cancellationToken);

							// Drop old table
							command.CommandText = "DROP TABLE Library";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Rename new table
							command.CommandText = "ALTER TABLE Library2 RENAME TO Library";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Insert new triggers
							await ProjectConverter.RestoreTriggers(command, triggerText, cancellationToken);

							// Index
							command.CommandText = $"CREATE INDEX [IDX_Library_RecordVersion] ON [Library] ([RecordVersion])";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Convert Data
							command.CommandText = "UPDATE Location SET LocationType = 0 WHERE LocationType IS NULL";
							// LocationType and PreviewBehaviour become NOT NULL, so their NULLs
							// are set to 0 first. LocationType 0 is also what the path update
							// below selects.
							await command.ExecuteNonQueryAsync(cancellationToken);

							command.CommandText = "UPDATE Location SET PreviewBehaviour = 0 WHERE PreviewBehaviour IS NULL";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Create new Location Table
							//NEW: NOT NULL and Default Constraint
							command.CommandText = "CREATE TABLE Location2 (ID TEXT CONSTRAINT PK_Location PRIMARY KEY, CreatedBy TEXT, CreatedByUserId TEXT, CreatedOn DATETIME, ModifiedBy TEXT, ModifiedByUserId TEXT, ModifiedOn DATETIME, Address TEXT, AddressInfo INT, CallNumber TEXT, LibraryID TEXT, LocationType INT NOT NULL CONSTRAINT DF_Location_LocationType DEFAULT 0, MirrorsReferencePropertyId TEXT, Notes TEXT, PreviewBehaviour INT NOT NULL CONSTRAINT DF_Location_PreviewBehaviour DEFAULT 0, ReferenceID TEXT, ReservedData TEXT, RecordVersion LONG NOT NULL CONSTRAINT Location_RecordVersion DEFAULT 0)";
							// AddressInfo and LocationType are carried over unchanged. The path
							// re-basing below relies on AddressInfo = 4 still marking the rows to
							// rewrite.
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Copy data into new table
							command.CommandText = "INSERT INTO Location2 (ID, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn, Address, AddressInfo, CallNumber, LibraryID, LocationType, MirrorsReferencePropertyId, Notes, PreviewBehaviour, ReferenceID, ReservedData, RecordVersion) SELECT ID, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn, Address, AddressInfo, CallNumber, LibraryID, LocationType, MirrorsReferencePropertyId, Notes, PreviewBehaviour, ReferenceID, ReservedData, RecordVersion FROM Location";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Query and redirect triggers
							triggerText = await ProjectConverter.DropTriggers(command, "Location", cancellationToken);

							// Drop old table
							command.CommandText = "DROP TABLE Location";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Rename new table
							command.CommandText = "ALTER TABLE Location2 RENAME TO Location";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Insert new triggers
							await ProjectConverter.RestoreTriggers(command, triggerText, cancellationToken);

							#region Update Paths

							// Create a list to hold pairs of [ID and Relative URI]
							var c4RelativePaths = new List<Tuple<string, string>>();

							// Extract CitaviFiles paths from database
							command.CommandText = "SELECT ID, Address FROM Location WHERE LocationType = 0 AND AddressInfo = 4";

							// Rows with LocationType 0 and AddressInfo 4 are read into a list
							// first. The reader must be disposed before the same command object is
							// reused for the updates.
							using (var dataReader = await command.ExecuteReaderAsync(cancellationToken))
							{
								while (await dataReader.ReadAsync(cancellationToken))
								{
									c4RelativePaths.Add(Tuple.Create(dataReader[0].ToString(), dataReader[1].ToString()));
								}
							}

							// Assemble c5RelativePaths from legacyProjectFolder and relative path
							var c5RelativePaths = new List<Tuple<string, string>>(c4RelativePaths.Count);

							foreach (var relativePath in c4RelativePaths)
							{
								var legacyAbsoluteUri = new Uri(legacyProjectUri, relativePath.Item2);      // The relative information needs to be relative to the previous project URI
								var c5RelativePath = Uri.UnescapeDataString(c5ProjectUri.MakeRelativeUri(legacyAbsoluteUri).ToString());    // The relative path in the RTF needs to be build relative to the destination path

								c5RelativePaths.Add(Tuple.Create(relativePath.Item1, c5RelativePath));
							}

							// Update Address
							command.CommandText = "UPDATE Location SET Address = @Address WHERE ID = @ID";
							// Clears leftover parameters, including @Settings from the settings
							// step. @ID and @Address are then bound once and reused for each row.
							command.Parameters.Clear();

							// AddParameterWithValue returns the parameter, so only its Value
							// changes per row while the statement text stays fixed.
							var idParameter = DatabaseTool.AddParameterWithValue(command, "@ID");
							var addressParameter = DatabaseTool.AddParameterWithValue(command, "@Address");

							foreach (var relativePath in c5RelativePaths)
							{
								idParameter.Value = relativePath.Item1;
								addressParameter.Value = relativePath.Item2;

								// One UPDATE per collected row. No matching rows means no
								// statements run.
								await command.ExecuteNonQueryAsync(cancellationToken);
							}

							#endregion

							// Index
							command.CommandText = $"CREATE INDEX [IDX_Location_Reference] ON [Location]([ReferenceID])";
							await command.ExecuteNonQueryAsync(cancellationToken);

							command.CommandText = $"CREATE INDEX [IDX_Location_Library] ON [Location] ([LibraryID])";
							await command.ExecuteNonQueryAsync(cancellationToken);

							command.CommandText = $"CREATE INDEX [IDX_Location_RecordVersion] ON [Location] ([RecordVersion])";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Convert Data

							//Text - Text is null
							command.CommandText = "UPDATE KnowledgeItem SET [Text] = NULL, TextRTF = NULL WHERE KnowledgeItemType > 0";
							// Items with KnowledgeItemType above 0 have Text and TextRTF cleared
							// before the copy, so they carry no text into the new table. Running
							// this before the copy also makes their TextFormatted NULL.
							await command.ExecuteNonQueryAsync(cancellationToken);

							//CoreStatement - CoreStatementUpdateType not null
							command.CommandText = "UPDATE KnowledgeItem SET CoreStatementUpdateType = 0 WHERE CoreStatementUpdateType IS NULL";
							// These NULL fills match the NOT NULL columns of KnowledgeItem2.
							// Without them, the INSERT ... SELECT below would abort the
							// transaction.
							await command.ExecuteNonQueryAsync(cancellationToken);

							//KnowledgeItemType not null
							command.CommandText = "UPDATE KnowledgeItem SET KnowledgeItemType = 0 WHERE KnowledgeItemType IS NULL";
							await command.ExecuteNonQueryAsync(cancellationToken);

							//NumberingType not null
							command.CommandText = "UPDATE KnowledgeItem SET NumberingType = 0 WHERE NumberingType IS NULL";
							await command.ExecuteNonQueryAsync(cancellationToken);

							//NumeralSystem not null
							command.CommandText = "UPDATE KnowledgeItem SET NumeralSystem = 0 WHERE NumeralSystem IS NULL";
							await command.ExecuteNonQueryAsync(cancellationToken);

							//QuotationType not null
							command.CommandText = "UPDATE KnowledgeItem SET QuotationType = 0 WHERE QuotationType IS NULL";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Create new KnowledgeItem Table
							command.Parameters.Clear();

							//NEW: Adding TextIsComplex & TextSourceTextFormat
							//NEW: NOT NULL and Default Constraint
							command.CommandText = "CREATE TABLE KnowledgeItem2 (ID TEXT CONSTRAINT PK_KnowledgeItem PRIMARY KEY, CreatedBy TEXT, CreatedByUserId TEXT, CreatedOn DATETIME, ModifiedBy TEXT, ModifiedByUserId TEXT, ModifiedOn DATETIME, Address TEXT, AddressInfo INT, CoreStatement TEXT, CoreStatementUpdateType INT NOT NULL CONSTRAINT DF_Keyword_CoreStatementUpdateType DEFAULT 0, EndPage TEXT, ImageDescription TEXT, KnowledgeItemType INT NOT NULL CONSTRAINT DF_KnowledgeItem_KnowledgeItemType DEFAULT 0, NumberingType INT NOT NULL CONSTRAINT DF_KnowledgeItem_NumberingType DEFAULT 0, NumeralSystem INT NOT NULL CONSTRAINT DF_KnowledgeItem_NumeralSystem DEFAULT 0, QuotationIndex INT, QuotationType INT NOT NULL CONSTRAINT DF_KnowledgeItem_QuotationType DEFAULT 0, ReferenceID TEXT, StartPage TEXT, [Text] TEXT, TextFormatted TEXT, TextIsComplex BOOL CONSTRAINT DF_KnowledgeItem_TextIsComplex DEFAULT 0, TextSourceTextFormat INT CONSTRAINT DF_KnowledgeItem_TextSourceTextFormat DEFAULT 0, ReservedData TEXT, RecordVersion LONG NOT NULL CONSTRAINT KnowledgeItem_RecordVersion DEFAULT 0)";
							// TextIsComplex and TextSourceTextFormat are new columns. They start
							// at their defaults and are computed from the RTF after the swap.
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Copy data into new table
							command.CommandText = "INSERT INTO KnowledgeItem2       (ID, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn, Address, AddressInfo, CoreStatement, CoreStatementUpdateType, EndPage, ImageDescription, KnowledgeItemType, NumberingType, NumeralSystem, QuotationIndex, QuotationType, ReferenceID, StartPage, [Text], TextFormatted, ReservedData) SELECT ID, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn, Address, AddressInfo, CoreStatement, CoreStatementUpdateType, EndPage, ImageDescription, KnowledgeItemType, NumberingType, NumeralSystem, QuotationIndex, QuotationType, ReferenceID, StartPage, [Text], TextRTF,       ReservedData FROM KnowledgeItem";
							// The select list maps TextRTF onto TextFormatted by position.
							// TextIsComplex, TextSourceTextFormat, RecordVersion and the user-id
							// columns are omitted and take their defaults or NULL.
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Query and redirect triggers
							triggerText = await ProjectConverter.DropTriggers(command, "KnowledgeItem", cancellationToken);

							// Drop old table
							command.CommandText = "DROP TABLE KnowledgeItem";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Rename new table
							command.CommandText = "ALTER TABLE KnowledgeItem2 RENAME TO KnowledgeItem";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Insert new triggers
							await ProjectConverter.RestoreTriggers(command, triggerText, cancellationToken);

							// Index
							command.CommandText = $"CREATE INDEX [IDX_KnowledgeItem_Reference] ON [KnowledgeItem]([ReferenceID], [QuotationIndex])";
							// The composite index on ReferenceID and QuotationIndex is built after
							// the rename, so it belongs to the final table.
							await command.ExecuteNonQueryAsync(cancellationToken);

							command.CommandText = $"CREATE INDEX [IDX_KnowledgeItem_RecordVersion] ON [KnowledgeItem] ([RecordVersion])";
							await command.ExecuteNonQueryAsync(cancellationToken);

							#region Calculate TextFormat and TextIsComplex

							// Runs after the swap and reads TextFormatted for every knowledge
							// item, including those whose text was cleared.
							command.CommandText = "SELECT ID, TextFormatted FROM KnowledgeItem";
							var knowledgeItemList = new List<Tuple<string, int, bool>>();

							using (var dataReader = await command.ExecuteReaderAsync(cancellationToken))
							{
								while (await dataReader.ReadAsync(cancellationToken))
								{
									// C5 Indexes
									var textFormattedData = dataReader[1].ToString();
									// Starts as plain text and not complex. An empty or missing
									// RTF keeps these values.
									var textSourceTextFormat = TextFormat.Text;
									var textIsComplex = false;

									// Calculation Paths
									if (!string.IsNullOrEmpty(textFormattedData))
									{
										// RtfToDocument parses the RTF. It counts only when the
										// parsed document HasContent; the format then becomes Rtf,
										// and the item is complex for any complexity level other
										// than None. Example: non-empty RTF whose document has no
										// content stays Text and not complex.
										var rtfDocument = textFormattedData.RtfToDocument();

										if (rtfDocument.HasContent())
										{
											textSourceTextFormat = TextFormat.Rtf;
											textIsComplex = rtfDocument.GetComplexityLevel() != ZenlaNia.WordProcessing.ComplexityLevel.None;
										}
									}

									// The enum is stored as its int value to match the INT column.
									knowledgeItemList.Add(Tuple.Create(dataReader[0].ToString(), (int)textSourceTextFormat, textIsComplex));
								}
							}

							// Parameters are cleared again so the three new names bind on a clean
							// command.
							command.CommandText = "UPDATE KnowledgeItem SET TextSourceTextFormat = @TextSourceTextFormat, TextIsComplex = @TextIsComplex WHERE ID = @ID";
							command.Parameters.Clear();

							idParameter = DatabaseTool.AddParameterWithValue(command, "@ID");
							var textSourceTextFormatParameter = DatabaseTool.AddParameterWithValue(command, "@TextSourceTextFormat");
							var textIsComplexParameter = DatabaseTool.AddParameterWithValue(command, "@TextIsComplex");

							foreach (var item in knowledgeItemList)
							{
								idParameter.Value = item.Item1;
								textSourceTextFormatParameter.Value = item.Item2;
								textIsComplexParameter.Value = item.Item3;

								await command.ExecuteNonQueryAsync(cancellationToken);
							}

							#endregion

							#region Update Paths

							// Extract CitaviFiles paths from database
							command.CommandText = "SELECT ID, Address FROM KnowledgeItem WHERE KnowledgeItemType = 1 AND AddressInfo = 4";
							// The same re-basing as for Location, now for knowledge items with
							// KnowledgeItemType 1 and AddressInfo 4. The list from the Location
							// step is emptied and reused.
							c4RelativePaths.Clear();

							using (var dataReader = await command.ExecuteReaderAsync(cancellationToken))
							{
								while (await dataReader.ReadAsync(cancellationToken))
								{
									c4RelativePaths.Add(Tuple.Create(dataReader[0].ToString(), dataReader[1].ToString()));
								}
							}

							// Assemble c5RelativePaths from legacyProjectFolder and relative path
							c5RelativePaths = new List<Tuple<string, string>>(c4RelativePaths.Count);

							// Each address is resolved against the old project file and made
							// relative to the new one, exactly as in the Location step.
							foreach (var relativePath in c4RelativePaths)
							{
								var legacyAbsoluteUri = new Uri(legacyProjectUri, relativePath.Item2);      // The relative information needs to be relative to the previous project URI
								var c5RelativePath = Uri.UnescapeDataString(c5ProjectUri.MakeRelativeUri(legacyAbsoluteUri).ToString());    // The relative path in the RTF needs to be build relative to the destination path

								c5RelativePaths.Add(Tuple.Create(relativePath.Item1, c5RelativePath));
							}

							// Update Address
							command.CommandText = "UPDATE KnowledgeItem SET Address = @Address WHERE ID = @ID";
							// Clears the three text-format parameters before @ID and @Address are
							// bound again.
							command.Parameters.Clear();

							idParameter = DatabaseTool.AddParameterWithValue(command, "@ID");
							addressParameter = DatabaseTool.AddParameterWithValue(command, "@Address");

							foreach (var relativePath in c5RelativePaths)
							{
								idParameter.Value = relativePath.Item1;
								addressParameter.Value = relativePath.Item2;

								await command.ExecuteNonQueryAsync(cancellationToken);
							}

							#endregion

							// Convert Data

							//Periodical - Protected is NOT NULL and defaults to false
							command.CommandText = "UPDATE Periodical SET [Protected] = 0 WHERE [Protected] IS NULL";
							// Periodical.Protected becomes NOT NULL, so NULLs are filled before
							// the copy.
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Create new Periodical Table
							//NEW: NOT NULL and Default Constraint
							command.CommandText = "CREATE TABLE Periodical2 (ID TEXT CONSTRAINT PK_Periodical PRIMARY KEY, CreatedBy TEXT, CreatedByUserId TEXT, CreatedOn DATETIME, ModifiedBy TEXT, ModifiedByUserId TEXT, ModifiedOn DATETIME, ISSN TEXT, [Name] TEXT, Notes TEXT, [Protected] BOOL NOT NULL CONSTRAINT DF_Periodical_Protected DEFAULT 0, StandardAbbreviation TEXT, UserAbbreviation1 TEXT, UserAbbreviation2 TEXT, ReservedData TEXT, RecordVersion LONG NOT NULL CONSTRAINT Periodical_RecordVersion DEFAULT 0)";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Copy data into new table
							command.CommandText = "INSERT INTO Periodical2 (ID, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn, ISSN, [Name], Notes, [Protected], StandardAbbreviation, UserAbbreviation1, UserAbbreviation2, ReservedData, RecordVersion) SELECT ID, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn, ISSN, [Name], Notes, [Protected], StandardAbbreviation, UserAbbreviation1, UserAbbreviation2, ReservedData, RecordVersion FROM Periodical";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Query and redirect triggers
							triggerText = await ProjectConverter.DropTriggers(command, "Periodical", cancellationToken);

							// Drop old table
							command.CommandText = "DROP TABLE Periodical";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Rename new table
							command.CommandText = "ALTER TABLE Periodical2 RENAME TO Periodical";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Insert new triggers
							await ProjectConverter.RestoreTriggers(command, triggerText, cancellationToken);

							// Index
							command.CommandText = $"CREATE INDEX [IDX_Periodical_RecordVersion] ON [Periodical] ([RecordVersion])";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Convert Data

							//Protected is NOT NULL and defaults to false
							command.CommandText = "UPDATE Person SET [Protected] = 0 WHERE [Protected] IS NULL";
							// Person gets the same NOT NULL handling for Protected and Sex.
							await command.ExecuteNonQueryAsync(cancellationToken);

							//Sex is NOT NULL and defaults to Unkown==0
							command.CommandText = "UPDATE Person SET Sex = 0 WHERE Sex IS NULL";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// LastNameForSorting
							//Create new Person Table
							//NEW: NOT NULL and Default Constraint
							//NEW: Adding LastNameForSorting property
							command.CommandText = "CREATE TABLE Person2 (ID TEXT CONSTRAINT PK_Person PRIMARY KEY, CreatedBy TEXT, CreatedByUserId TEXT, CreatedOn DATETIME, ModifiedBy TEXT, ModifiedByUserId TEXT, ModifiedOn DATETIME, Abbreviation TEXT, FirstName TEXT, LastName TEXT, LastNameForSorting TEXT, MiddleName TEXT, Notes TEXT, Prefix TEXT, [Protected] BOOL NOT NULL CONSTRAINT DF_Person_Protected DEFAULT 0, Sex INT NOT NULL CONSTRAINT DF_Person_Sex DEFAULT 0, Suffix TEXT, Title TEXT, ReservedData TEXT, RecordVersion LONG NOT NULL CONSTRAINT Person_RecordVersion DEFAULT 0)";
							// LastNameForSorting is a new column that is not in the INSERT. It
							// starts NULL and is filled from ReservedData below.
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Copy data into new table
							command.CommandText = "INSERT INTO Person2 (ID, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn, Abbreviation, FirstName, LastName, MiddleName, Notes, Prefix, [Protected], Sex, Suffix, Title, ReservedData, RecordVersion) SELECT ID, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn, Abbreviation, FirstName, LastName, MiddleName, Notes, Prefix, [Protected], Sex, Suffix, Title, ReservedData, RecordVersion FROM Person";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Query and redirect triggers
							triggerText = await ProjectConverter.DropTriggers(command, "Person", cancellationToken);

							// Drop old table
							command.CommandText = "DROP TABLE Person";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Rename new table
							command.CommandText = "ALTER TABLE Person2 RENAME TO Person";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Insert new triggers
							await ProjectConverter.RestoreTriggers(command, triggerText, cancellationToken);

							var personReservedData = new List<Tuple<string, string>>();
							// Only persons with ReservedData are read, again into a list, so the
							// reader is closed before any update runs.
							command.CommandText = "SELECT ID, ReservedData FROM Person WHERE NOT ReservedData IS NULL;";

							using (var dataReader = await command.ExecuteReaderAsync(cancellationToken))
							{
								while (await dataReader.ReadAsync(cancellationToken))
								{
									personReservedData.Add(Tuple.Create(dataReader[0].ToString(), dataReader[1].ToString()));
								}
							}

							// The update block runs only when at least one person has
							// ReservedData.
							if (personReservedData.Any())
							{
								command.CommandText = "UPDATE Person SET LastNameForSorting = @LastNameForSorting, ReservedData = @ReservedData WHERE ID = @ID";
								idParameter = DatabaseTool.AddParameterWithValue(command, "@ID");
								var lastNameForSortingParameter = DatabaseTool.AddParameterWithValue(command, "@LastNameForSorting");
								var reservedDataParameter = DatabaseTool.AddParameterWithValue(command, "@ReservedData");

								foreach (var reservedDataItem in personReservedData)
								{
									idParameter.Value = reservedDataItem.Item1;

									var xmlDocument = new XmlDocument();

									try
									{
										// If parsing throws, the row is written with a NULL
										// LastNameForSorting and its ReservedData unchanged. This
										// path uses the synchronous ExecuteNonQuery.
										xmlDocument.LoadFromString(reservedDataItem.Item2);
									}
									catch (Exception e)
									{
										Telemetry.TrackException(e, ApplicationInsights.SeverityLevel.Warning);
										lastNameForSortingParameter.Value = DBNull.Value;
										reservedDataParameter.Value = reservedDataItem.Item2;
										command.ExecuteNonQuery();
										continue;
									}

									// The XPath is relative to the document, so it matches only a
									// LastNameForSorting child of a root ReservedData element.
									// Rows without that node get no update.
									var lastNameForSortingNode = xmlDocument.SelectSingleNode("ReservedData/LastNameForSorting");

									if (lastNameForSortingNode != null)
									{
										lastNameForSortingParameter.Value = lastNameForSortingNode.InnerText;

										// Remove Info here
										lastNameForSortingNode.ParentNode.RemoveChild(lastNameForSortingNode);

										// Example:
										// <ReservedData><LastNameForSorting>Zeta</LastNameForSorting></ReservedData>
										// sets LastNameForSorting to "Zeta". ReservedData becomes
										// the remaining document with an empty ReservedData
										// element, as written by SaveToString. ChildNodes.Count
										// counts document-level nodes, so the remaining root
										// element keeps it above 0.
										reservedDataParameter.Value = xmlDocument.ChildNodes.Count > 0 ? xmlDocument.SaveToString() : DBNull.Value;
										await command.ExecuteNonQueryAsync(cancellationToken);
									}
								}

								// Clears these parameters so the statements that follow carry no
								// leftover bindings.
								command.Parameters.Clear();
							}

							// Index
							command.CommandText = $"CREATE INDEX [IDX_Person_RecordVersion] ON [Person] ([RecordVersion])";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// ProjectSettings
							command.CommandText = "CREATE TABLE ProjectSettings2 (Settings TEXT, LastChangeTime DATETIME, LastReferenceID TEXT, ProjectRecordVersion LONG NOT NULL CONSTRAINT ProjectSettings_ProjectRecordVersion DEFAULT 0, RecordVersion LONG NOT NULL CONSTRAINT ProjectSettings_RecordVersion DEFAULT 0)";
							// ProjectSettings is rebuilt without DropTriggers and RestoreTriggers
							// and gets no RecordVersion index. Its ProjectRecordVersion and
							// RecordVersion must be non-null in the old table for this copy to
							// succeed.
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Copy data into new table
							command.CommandText = "INSERT INTO ProjectSettings2 (Settings, LastChangeTime, LastReferenceID, ProjectRecordVersion, RecordVersion) SELECT Settings, LastChangeTime, LastReferenceID, ProjectRecordVersion, RecordVersion FROM ProjectSettings";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Drop old table
							command.CommandText = "DROP TABLE ProjectSettings";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Rename new table
							command.CommandText = "ALTER TABLE ProjectSettings2 RENAME TO ProjectSettings";
							await command.ExecuteNonQueryAsync(cancellationToken);

							//Publisher - Protected is NOT NULL and defaults to false
							command.CommandText = "UPDATE Publisher SET [Protected] = 0 WHERE [Protected] IS NULL";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Create new Publisher Table
							//NEW: NOT NULL and Default Constraint
							command.CommandText = "CREATE TABLE Publisher2 (ID TEXT CONSTRAINT PK_Publisher PRIMARY KEY, CreatedBy TEXT, CreatedByUserId TEXT, CreatedOn DATETIME, ModifiedBy TEXT, ModifiedByUserId TEXT, ModifiedOn DATETIME, [Name] TEXT, Notes TEXT, [Protected] BOOL NOT NULL CONSTRAINT DF_Publisher_Protected DEFAULT 0, ReservedData TEXT, RecordVersion LONG NOT NULL CONSTRAINT Publisher_RecordVersion DEFAULT 0)";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Copy data into new table
							command.CommandText = "INSERT INTO Publisher2 (ID, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn, [Name], Notes, [Protected], ReservedData, RecordVersion) SELECT ID, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn, [Name], Notes, [Protected], ReservedData, RecordVersion FROM Publisher";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Query and redirect triggers
							triggerText = await ProjectConverter.DropTriggers(command, "Publisher", cancellationToken);

							// Drop old table
							command.CommandText = "DROP TABLE Publisher";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Rename new table
							command.CommandText = "ALTER TABLE Publisher2 RENAME TO Publisher";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Insert new triggers
							await ProjectConverter.RestoreTriggers(command, triggerText, cancellationToken);

							// Index
							command.CommandText = $"CREATE INDEX [IDX_Publisher_RecordVersion] ON [Publisher] ([RecordVersion])";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Convert Data

							command.CommandText = "UPDATE Reference SET CitationKeyUpdateType = 0 WHERE CitationKeyUpdateType IS NULL";
							// CitationKeyUpdateType becomes NOT NULL in Reference2, so NULLs are
							// filled first.
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Update CoverPath of References
							if (renamedCovers.Any())
							{
								// Applies the renames recorded while copying covers. Each pair
								// updates the references whose CoverPath equals the old file name
								// exactly. Example: the pair (cover.jpg, new name) changes only
								// rows whose CoverPath is exactly "cover.jpg".
								command.CommandText = "UPDATE Reference SET CoverPath = @NewName WHERE CoverPath = @OldName";
								command.Parameters.Clear();

								var oldNameParameter = DatabaseTool.AddParameterWithValue(command, "@OldName");
								var newNameParameter = DatabaseTool.AddParameterWithValue(command, "@NewName");

								foreach (var item in renamedCovers)
								{
									oldNameParameter.Value = item.Key;
									newNameParameter.Value = item.Value;

									await command.ExecuteNonQueryAsync(cancellationToken);
								}

								command.Parameters.Clear();
							}

							// The NULL fills from here to the Reference2 table match its NOT NULL
							// columns.
							command.CommandText = "UPDATE Reference SET HasLabel1 = 0 WHERE HasLabel1 IS NULL";
							await command.ExecuteNonQueryAsync(cancellationToken);

							command.CommandText = "UPDATE Reference SET HasLabel2 = 0 WHERE HasLabel2 IS NULL";
							await command.ExecuteNonQueryAsync(cancellationToken);

							command.CommandText = "UPDATE Reference SET PageCountNumeralSystem = 0 WHERE PageCountNumeralSystem IS NULL";
							await command.ExecuteNonQueryAsync(cancellationToken);

							command.CommandText = "UPDATE Reference SET PageRangeNumberingType = 0 WHERE PageRangeNumberingType IS NULL";
							await command.ExecuteNonQueryAsync(cancellationToken);

							command.CommandText = "UPDATE Reference SET PageRangeNumeralSystem = 0 WHERE PageRangeNumeralSystem IS NULL";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Clamps Rating into 0..5 so the rows pass CK_Reference_Rating during
							// the copy. NULL or negative values become 0, and the next statement
							// lowers values above 5 to 5. Example: -2 → 0, 7 → 5, 3 unchanged.
							command.CommandText = "UPDATE Reference SET Rating = 0 WHERE Rating IS NULL OR Rating < 0";
							await command.ExecuteNonQueryAsync(cancellationToken);

							command.CommandText = "UPDATE Reference SET Rating = 5 WHERE Rating > 5";
							await command.ExecuteNonQueryAsync(cancellationToken);

							command.CommandText = "UPDATE Reference SET ShortTitleUpdateType = 0 WHERE ShortTitleUpdateType IS NULL";
							await command.ExecuteNonQueryAsync(cancellationToken);

							//NEW: NOT NULL and Default Constraint
							//NEW: Adding other Text propeties
							command.CommandText = "CREATE TABLE Reference2 (ID TEXT CONSTRAINT PK_Reference PRIMARY KEY, CreatedBy TEXT, CreatedByUserId TEXT, CreatedOn DATETIME, ModifiedBy TEXT, ModifiedByUserId TEXT, ModifiedOn DATETIME, Abstract TEXT, AbstractFormatted TEXT, AbstractIsComplex BOOL NOT NULL CONSTRAINT DF_Reference_AbstractIsComplex DEFAULT 0, AbstractSourceTextFormat INT NOT NULL CONSTRAINT DF_Reference_AbstractSourceTextFormat DEFAULT 0, AccessDate TEXT, Additions TEXT, BibTeXKey TEXT, CitationKey TEXT, CitationKeyUpdateType INT NOT NULL CONSTRAINT DF_Reference_CitationKeyUpdateType DEFAULT 0, CoverPath TEXT, CustomField1 TEXT, CustomField2 TEXT, CustomField3 TEXT, CustomField4 TEXT, CustomField5 TEXT, CustomField6 TEXT, CustomField7 TEXT, CustomField8 TEXT, CustomField9 TEXT, [Date] TEXT, Date2 TEXT, DefaultLocationID TEXT, DOI TEXT, Edition TEXT, EndPage TEXT, Evaluation TEXT, EvaluationFormatted TEXT, EvaluationIsComplex BOOL NOT NULL CONSTRAINT DF_Reference_EvaluationIsComplex DEFAULT 0, EvaluationSourceTextFormat INT NOT NULL CONSTRAINT DF_Reference_EvaluationSourceTextFormat DEFAULT 0, HasLabel1 BOOL NOT NULL CONSTRAINT DF_Reference_HasLabel1 DEFAULT 0, HasLabel2 BOOL NOT NULL CONSTRAINT DF_Reference_HasLabel2 DEFAULT 0, ISBN TEXT, [Language] TEXT, Notes TEXT, [Number] TEXT, NumberOfVolumes TEXT, OnlineAddress TEXT, OriginalCheckedBy TEXT, OriginalPublication TEXT, PageCount TEXT, PageCountNumeralSystem INT NOT NULL CONSTRAINT DF_Reference_PageCountNumeralSystem DEFAULT 0, PageRangeNumberingType INT NOT NULL CONSTRAINT DF_Reference_PageRangeNumberingType DEFAULT 0, PageRangeNumeralSystem INT NOT NULL CONSTRAINT DF_Reference_PageRangeNumeralSystem DEFAULT 0, ParallelTitle  TEXT, PeriodicalID TEXT, PlaceOfPublication TEXT, Price TEXT, PubMedID TEXT, Rating INT NOT NULL CONSTRAINT DF_Reference_Rating DEFAULT 0 CONSTRAINT CK_Reference_Rating CHECK (Rating >= 0 AND Rating <=5), ReferenceType TEXT, SequenceNumber INT, SeriesTitleID TEXT, ShortTitle TEXT, ShortTitleUpdateType INT NOT NULL CONSTRAINT DF_Reference_ShortTitleUpdateType DEFAULT 0, SourceOfBibliographicInformation TEXT, SpecificField1 TEXT, SpecificField2 TEXT, SpecificField3 TEXT, SpecificField4 TEXT, SpecificField5 TEXT, SpecificField6 TEXT, SpecificField7 TEXT, StartPage TEXT, StorageMedium TEXT, Subtitle TEXT, SubtitleTagged TEXT, TableOfContents TEXT, TableOfContentsFormatted TEXT, TableOfContentsIsComplex BOOL NOT NULL CONSTRAINT DF_Reference_TableOfContentsIsComplex DEFAULT 0, TableOfContentsSourceTextFormat INT NOT NULL CONSTRAINT DF_Reference_TableOfContentsSourceTextFormat DEFAULT 0, TextLinks TEXT, Title TEXT, TitleTagged TEXT,TitleInOtherLanguages TEXT, TitleSupplement TEXT, TitleSupplementTagged TEXT, TranslatedTitle TEXT, UniformTitle TEXT, [Volume] TEXT, [Year] TEXT, ReservedData TEXT, RecordVersion LONG NOT NULL CONSTRAINT Reference_RecordVersion DEFAULT 0)";
							// The IsComplex and SourceTextFormat columns for abstract, evaluation
							// and table of contents are NOT NULL with default 0. They are omitted
							// from the copy so their defaults apply, and are computed afterwards.
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Copy data into new table
							command.CommandText = "INSERT INTO Reference2 (ID, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn, Abstract, AbstractFormatted, AccessDate, Additions, BibTeXKey, CitationKey, CitationKeyUpdateType, CoverPath, CustomField1, CustomField2, CustomField3, CustomField4, CustomField5, CustomField6, CustomField7, CustomField8, CustomField9, [Date], Date2, DefaultLocationID, DOI, Edition, EndPage, Evaluation, EvaluationFormatted, HasLabel1, HasLabel2, ISBN, [Language], Notes, [Number], NumberOfVolumes, OnlineAddress, OriginalCheckedBy, OriginalPublication, PageCount, PageCountNumeralSystem, PageRangeNumberingType, PageRangeNumeralSystem, ParallelTitle, PeriodicalID, PlaceOfPublication, Price, PubMedID, Rating, ReferenceType, SequenceNumber, SeriesTitleID, ShortTitle, ShortTitleUpdateType, SourceOfBibliographicInformation, SpecificField1, SpecificField2, SpecificField3, SpecificField4, SpecificField5, SpecificField6, SpecificField7, StartPage, StorageMedium, Subtitle, SubtitleTagged, TableOfContents, TableOfContentsFormatted, TextLinks, Title, TitleTagged,TitleInOtherLanguages, TitleSupplement, TitleSupplementTagged, TranslatedTitle, UniformTitle, [Volume], [Year], ReservedData, RecordVersion) SELECT ID, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn, Abstract, AbstractRtf,       AccessDate, Additions, BibTeXKey, CitationKey, CitationKeyUpdateType, CoverPath, CustomField1, CustomField2, CustomField3, CustomField4, CustomField5, CustomField6, CustomField7, CustomField8, CustomField9, [Date], Date2, DefaultLocationID, DOI, Edition, EndPage, Evaluation, EvaluationRtf,       HasLabel1, HasLabel2, ISBN, [Language], Notes, [Number], NumberOfVolumes, OnlineAddress, OriginalCheckedBy, OriginalPublication, PageCount, PageCountNumeralSystem, PageRangeNumberingType, PageRangeNumeralSystem, ParallelTitle, PeriodicalID, PlaceOfPublication, Price, PubMedID, Rating, ReferenceType, SequenceNumber, SeriesTitleID, ShortTitle, ShortTitleUpdateType, SourceOfBibliographicInformation, SpecificField1, SpecificField2, SpecificField3, SpecificField4, SpecificField5, SpecificField6, SpecificField7, StartPage, StorageMedium, Subtitle, SubtitleTagged, TableOfContents, TableOfContentsRtf,       TextLinks, Title, TitleTagged,TitleInOtherLanguages, TitleSupplement, TitleSupplementTagged, TranslatedTitle, UniformTitle, [Volume], [Year], ReservedData, RecordVersion FROM Reference";
							// AbstractRtf, EvaluationRtf and TableOfContentsRtf feed
							// AbstractFormatted, EvaluationFormatted and TableOfContentsFormatted
							// by position in the select list.
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Query and redirect triggers
							triggerText = await ProjectConverter.DropTriggers(command, "Reference", cancellationToken);

							// Drop old table
							command.CommandText = "DROP TABLE Reference";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Rename new table
							command.CommandText = "ALTER TABLE Reference2 RENAME TO Reference";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Insert new triggers
							await ProjectConverter.RestoreTriggers(command, triggerText, cancellationToken);

							// Index
							command.CommandText = $"CREATE INDEX [IDX_Reference_ID] ON [Reference] ([ID])";
							// Indexes are created only after the rename, so they are built on the
							// final Reference table.
							await command.ExecuteNonQueryAsync(cancellationToken);

							command.CommandText = $"CREATE INDEX [IDX_SequenceNumber] ON [Reference] ([SequenceNumber])";
							await command.ExecuteNonQueryAsync(cancellationToken);

							command.CommandText = $"CREATE INDEX [IDX_Reference_Periodical] ON [Reference] ([PeriodicalID])";
							await command.ExecuteNonQueryAsync(cancellationToken);

							command.CommandText = $"CREATE INDEX [IDX_Reference_SeriesTitle] ON [Reference] ([SeriesTitleID])";
							await command.ExecuteNonQueryAsync(cancellationToken);

							command.CommandText = $"CREATE INDEX [IDX_Reference_RecordVersion] ON [Reference] ([RecordVersion])";
							await command.ExecuteNonQueryAsync(cancellationToken);

							#region Calculate TextFormat and TextIsComplex

							// The same format and complexity calculation as for knowledge items,
							// applied to three text fields per reference.
							command.CommandText = "SELECT ID, AbstractFormatted, EvaluationFormatted, TableOfContentsFormatted FROM Reference";
							var referenceList = new List<Tuple<string, int, bool, int, bool, int, bool>>();

							using (var dataReader = await command.ExecuteReaderAsync(cancellationToken))
							{
								while (await dataReader.ReadAsync(cancellationToken))
								{
									// C5 Indexes
									var abstractFormattedData = dataReader[1].ToString();
									var evaluationFormattedData = dataReader[2].ToString();
									var tableOfContentsFormattedData = dataReader[3].ToString();

									// Each field starts as plain text and not complex, and changes
									// only when its RTF parses to a document with content.
									var abstractSourceTextFormat = TextFormat.Text;
									var abstractIsComplex = false;
									var evaluationSourceTextFormat = TextFormat.Text;
									var evaluationIsComplex = false;
									var tableOfContentsSourceTextFormat = TextFormat.Text;
									var tableOfContentsIsComplex = false;

									// Calculation Paths
									if (!string.IsNullOrEmpty(abstractFormattedData))
									{
										var rtfDocument = abstractFormattedData.RtfToDocument();

										if (rtfDocument.HasContent())
										{
											abstractSourceTextFormat = TextFormat.Rtf;
											abstractIsComplex = rtfDocument.GetComplexityLevel() != ZenlaNia.WordProcessing.ComplexityLevel.None;
										}
									}

									if (!string.IsNullOrEmpty(evaluationFormattedData))
									{
										var rtfDocument = evaluationFormattedData.RtfToDocument();

										if (rtfDocument.HasContent())
										{
											evaluationSourceTextFormat = TextFormat.Rtf;
											evaluationIsComplex = rtfDocument.GetComplexityLevel() != ZenlaNia.WordProcessing.ComplexityLevel.None;
										}
									}

									if (!string.IsNullOrEmpty(tableOfContentsFormattedData))
									{
										var rtfDocument = tableOfContentsFormattedData.RtfToDocument();

										if (rtfDocument.HasContent())
										{
											tableOfContentsSourceTextFormat = TextFormat.Rtf;
											tableOfContentsIsComplex = rtfDocument.GetComplexityLevel() != ZenlaNia.WordProcessing.ComplexityLevel.None;
										}
									}

									// Tuple order is ID, then one (format, complex) pair each for
									// abstract, evaluation and table of contents. The parameter
									// assignments below rely on this order.
									referenceList.Add(Tuple.Create(dataReader[0].ToString(), (int)abstractSourceTextFormat, abstractIsComplex, (int)evaluationSourceTextFormat, evaluationIsComplex, (int)tableOfContentsSourceTextFormat, tableOfContentsIsComplex));
								}
							}

							// One UPDATE per reference sets all six computed values in a single
							// statement.
							command.CommandText = "UPDATE Reference SET AbstractSourceTextFormat = @AbstractSourceTextFormat, AbstractIsComplex = @AbstractIsComplex, EvaluationSourceTextFormat = @EvaluationSourceTextFormat, EvaluationIsComplex = @EvaluationIsComplex, TableOfContentsSourceTextFormat = @TableOfContentsSourceTextFormat, TableOfContentsIsComplex = @TableOfContentsIsComplex WHERE ID = @ID";
							idParameter = DatabaseTool.AddParameterWithValue(command, "@ID");
							var abstractSourceTextFormatParameter = DatabaseTool.AddParameterWithValue(command, "@AbstractSourceTextFormat");
							var abstractIsComplexParameter = DatabaseTool.AddParameterWithValue(command, "@AbstractIsComplex");
							var evaluationSourceTextFormatParameter = DatabaseTool.AddParameterWithValue(command, "@EvaluationSourceTextFormat");
							var evaluationIsComplexParameter = DatabaseTool.AddParameterWithValue(command, "@EvaluationIsComplex");
							var tableOfContentsSourceTextFormatParameter = DatabaseTool.AddParameterWithValue(command, "@TableOfContentsSourceTextFormat");
							var tableOfContentsIsComplexParameter = DatabaseTool.AddParameterWithValue(command, "@TableOfContentsIsComplex");

							foreach (var item in referenceList)
							{
								idParameter.Value = item.Item1;
								abstractSourceTextFormatParameter.Value = item.Item2;
								abstractIsComplexParameter.Value = item.Item3;
								evaluationSourceTextFormatParameter.Value = item.Item4;
								evaluationIsComplexParameter.Value = item.Item5;
								tableOfContentsSourceTextFormatParameter.Value = item.Item6;
								tableOfContentsIsComplexParameter.Value = item.Item7;

								await command.ExecuteNonQueryAsync(cancellationToken);
							}

							#endregion

							// The Role rebuild, like Account, runs only for encrypted databases.
							if (connectionInfo.IsEncrypted)
							{
								//Create new Role Table
								//NEW: NOT NULL and Default Constraint
								command.CommandText = "CREATE TABLE Role2 (ID TEXT CONSTRAINT PK_Role PRIMARY KEY, CreatedBy TEXT, CreatedByUserId TEXT, CreatedOn DATETIME, ModifiedBy TEXT, ModifiedByUserId TEXT, ModifiedOn DATETIME, Name TEXT, Notes TEXT, ReservedData TEXT, RecordVersion LONG NOT NULL CONSTRAINT Role_RecordVersion DEFAULT 0)";
								await command.ExecuteNonQueryAsync(cancellationToken);

								// Copy data into new table
								command.CommandText = "INSERT INTO Role2 (ID, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn, Name, Notes, ReservedData, RecordVersion) SELECT ID, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn, Name, Notes, ReservedData, RecordVersion FROM Role";
								await command.ExecuteNonQueryAsync(cancellationToken);

								// Query and redirect triggers
								triggerText = await ProjectConverter.DropTriggers(command, "Role", cancellationToken);

								// Drop old table
								command.CommandText = "DROP TABLE Role";
								await command.ExecuteNonQueryAsync(cancellationToken);

								// Rename new table
								command.CommandText = "ALTER TABLE Role2 RENAME TO Role";
								await command.ExecuteNonQueryAsync(cancellationToken);

								// Insert new triggers
								await ProjectConverter.RestoreTriggers(command, triggerText, cancellationToken);
							}

							//Seriestitle - Protected is NOT NULL and defaults to false
							command.CommandText = "UPDATE SeriesTitle SET [Protected] = 0 WHERE [Protected] IS NULL";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Create new SeriesTitle Table
							//NEW: NOT NULL and Default Constraint
							command.CommandText = "CREATE TABLE SeriesTitle2 (ID TEXT CONSTRAINT PK_SeriesTitle PRIMARY KEY, CreatedBy TEXT, CreatedByUserId TEXT, CreatedOn DATETIME, ModifiedBy TEXT, ModifiedByUserId TEXT, ModifiedOn DATETIME, [Name] TEXT, Notes TEXT, [Protected] BOOL NOT NULL CONSTRAINT DF_SeriesTitle_Protected DEFAULT 0, StandardAbbreviation TEXT, UserAbbreviation1 TEXT, UserAbbreviation2 TEXT, ReservedData TEXT, RecordVersion LONG NOT NULL CONSTRAINT SeriesTitle_RecordVersion DEFAULT 0)";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Copy data into new table
							command.CommandText = "INSERT INTO SeriesTitle2 (ID, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn, [Name], Notes, [Protected], StandardAbbreviation, UserAbbreviation1, UserAbbreviation2, ReservedData, RecordVersion) SELECT ID, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn, [Name], Notes, [Protected], StandardAbbreviation, UserAbbreviation1, UserAbbreviation2, ReservedData, RecordVersion FROM SeriesTitle";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Query and redirect triggers
							triggerText = await ProjectConverter.DropTriggers(command, "SeriesTitle", cancellationToken);

							// Drop old table
							command.CommandText = "DROP TABLE SeriesTitle";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Rename new table
							command.CommandText = "ALTER TABLE SeriesTitle2 RENAME TO SeriesTitle";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Insert new triggers
							await ProjectConverter.RestoreTriggers(command, triggerText, cancellationToken);

							// Index
							command.CommandText = $"CREATE INDEX [IDX_SeriesTitle_RecordVersion] ON [SeriesTitle] ([RecordVersion])";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Convert Data

							//Importance and State are NOT NULL and default to zero
							command.CommandText = "UPDATE TaskItem SET Importance = 0 WHERE Importance IS NULL";
							await command.ExecuteNonQueryAsync(cancellationToken);

							command.CommandText = "UPDATE TaskItem SET State = 0 WHERE State IS NULL";
							await command.ExecuteNonQueryAsync(cancellationToken);

							//Create new TaskItem Table
							//NEW: NOT NULL and Default Constraint
							command.CommandText = "CREATE TABLE TaskItem2 (ID TEXT CONSTRAINT PK_TaskItem PRIMARY KEY, CreatedBy TEXT, CreatedByUserId TEXT, CreatedOn DATETIME, ModifiedBy TEXT, ModifiedByUserId TEXT, ModifiedOn DATETIME, DueDate DATETIME, Importance INT NOT NULL CONSTRAINT DF_TaskItem_Importance DEFAULT 0, Name TEXT, Notes TEXT, ReferenceID TEXT, ReferenceTaskIndex Integer, [State] INT NOT NULL CONSTRAINT DF_TaskItem_State DEFAULT 0, ReservedData TEXT, RecordVersion LONG NOT NULL CONSTRAINT TaskItem_RecordVersion DEFAULT 0)";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Copy data into new table
							command.CommandText = "INSERT INTO TaskItem2 (ID, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn, DueDate, Importance, Name, Notes, ReferenceID, ReferenceTaskIndex, [State], ReservedData, RecordVersion) SELECT ID, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn, DueDate, Importance, Name, Notes, ReferenceID, ReferenceTaskIndex, [State], ReservedData, RecordVersion FROM TaskItem";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Query and redirect triggers
							triggerText = await ProjectConverter.DropTriggers(command, "TaskItem", cancellationToken);

							// Drop old table
							command.CommandText = "DROP TABLE TaskItem";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Rename new table
							command.CommandText = "ALTER TABLE TaskItem2 RENAME TO TaskItem";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Insert new triggers
							await ProjectConverter.RestoreTriggers(command, triggerText, cancellationToken);

							// Index
							command.CommandText = $"CREATE INDEX [IDX_TaskItem_Reference] ON [TaskItem]([ReferenceID], [ReferenceTaskIndex])";
							// The composite index on ReferenceID and ReferenceTaskIndex follows
							// the pattern used for KnowledgeItem.
							await command.ExecuteNonQueryAsync(cancellationToken);

							command.CommandText = $"CREATE INDEX [IDX_TaskItem_RecordVersion] ON [TaskItem] ([RecordVersion])";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Safety Triggers
							if (connectionInfo.IsEncrypted)
							{
								// The cascade triggers come after all rebuilds so they bind to the
								// final tables. Each is dropped with IF EXISTS first, so creating
								// it cannot fail when RestoreTriggers has already put back a
								// trigger with the same name.
								command.CommandText = "DROP TRIGGER IF EXISTS Account_CascadeDelete";
								await command.ExecuteNonQueryAsync(cancellationToken);

								command.CommandText = "CREATE TRIGGER Account_CascadeDelete AFTER DELETE ON Account FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE ActiveEntityID = OLD.ID; DELETE FROM EntityLink WHERE PassiveEntityID = OLD.ID; END;";
								await command.ExecuteNonQueryAsync(cancellationToken);
							}

							command.CommandText = "DROP TRIGGER IF EXISTS Category_CascadeDelete";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Example: deleting category X removes EntityLink rows that point to X
							// on either side, its KnowledgeItemCategory and ReferenceCategory
							// rows, and every CategoryCategory row where X is parent or
							// subcategory.
							command.CommandText = "CREATE TRIGGER Category_CascadeDelete AFTER DELETE ON Category FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE ActiveEntityID = OLD.ID; DELETE FROM EntityLink WHERE PassiveEntityID = OLD.ID; DELETE FROM KnowledgeItemCategory WHERE CategoryID = OLD.ID; DELETE FROM ReferenceCategory WHERE CategoryID = OLD.ID; DELETE FROM CategoryCategory WHERE ParentCategoryID = OLD.ID OR SubcategoryID = OLD.ID; END;";
							await command.ExecuteNonQueryAsync(cancellationToken);

							command.CommandText = "DROP TRIGGER IF EXISTS Keyword_CascadeDelete";
							await command.ExecuteNonQueryAsync(cancellationToken);

							command.CommandText = "CREATE TRIGGER Keyword_CascadeDelete AFTER DELETE ON Keyword FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE ActiveEntityID = OLD.ID; DELETE FROM EntityLink WHERE PassiveEntityID = OLD.ID; DELETE FROM ReferenceKeyword WHERE KeywordID = OLD.ID; DELETE FROM KnowledgeItemKeyword WHERE KeywordID = OLD.ID; END;";
							await command.ExecuteNonQueryAsync(cancellationToken);

							command.CommandText = "DROP TRIGGER IF EXISTS KnowledgeItem_CascadeDelete";
							await command.ExecuteNonQueryAsync(cancellationToken);

							command.CommandText = "CREATE TRIGGER KnowledgeItem_CascadeDelete AFTER DELETE ON KnowledgeItem FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE ActiveEntityID = OLD.ID; DELETE FROM EntityLink WHERE PassiveEntityID = OLD.ID; DELETE FROM KnowledgeItemCategory WHERE KnowledgeItemID = OLD.ID; DELETE FROM KnowledgeItemKeyword WHERE KnowledgeItemID = OLD.ID; END;";
							await command.ExecuteNonQueryAsync(cancellationToken);

							command.CommandText = "DROP TRIGGER IF EXISTS Library_CascadeDeleteAndSetNull";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Triggers named AndSetNull clear a reference instead of deleting
							// rows: deleting a library sets LibraryID to NULL in its locations,
							// while the locations themselves remain.
							command.CommandText = "CREATE TRIGGER Library_CascadeDeleteAndSetNull AFTER DELETE ON Library FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE ActiveEntityID = OLD.ID; DELETE FROM EntityLink WHERE PassiveEntityID = OLD.ID; UPDATE Location SET LibraryID = NULL WHERE LibraryID = OLD.ID; END;";
							await command.ExecuteNonQueryAsync(cancellationToken);

							command.CommandText = "DROP TRIGGER IF EXISTS Location_CascadeDelete";
							await command.ExecuteNonQueryAsync(cancellationToken);

							command.CommandText = "CREATE TRIGGER Location_CascadeDelete AFTER DELETE ON Location FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE ActiveEntityID = OLD.ID; DELETE FROM EntityLink WHERE PassiveEntityID = OLD.ID; END;";
							await command.ExecuteNonQueryAsync(cancellationToken);

							command.CommandText = "DROP TRIGGER IF EXISTS Periodical_CascadeDeleteAndSetNull";
							await command.ExecuteNonQueryAsync(cancellationToken);

							command.CommandText = "CREATE TRIGGER Periodical_CascadeDeleteAndSetNull AFTER DELETE ON Periodical FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE ActiveEntityID = OLD.ID; DELETE FROM EntityLink WHERE PassiveEntityID = OLD.ID; UPDATE Reference SET PeriodicalID = NULL WHERE PeriodicalID = OLD.ID; END;";
							await command.ExecuteNonQueryAsync(cancellationToken);

							command.CommandText = "DROP TRIGGER IF EXISTS Person_CascadeDelete";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Deleting a person removes every join row that links them to
							// references and series titles, as well as their entity links.
							command.CommandText = "CREATE TRIGGER Person_CascadeDelete AFTER DELETE ON Person FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE ActiveEntityID = OLD.ID; DELETE FROM EntityLink WHERE PassiveEntityID = OLD.ID; DELETE FROM ReferenceAuthor WHERE PersonID = OLD.ID; DELETE FROM ReferenceCollaborator WHERE PersonID = OLD.ID; DELETE FROM ReferenceEditor WHERE PersonID = OLD.ID; DELETE FROM ReferenceOrganization WHERE PersonID = OLD.ID; DELETE FROM ReferenceOthersInvolved WHERE PersonID = OLD.ID; DELETE FROM SeriesTitleEditor WHERE PersonID = OLD.ID; END;";
							await command.ExecuteNonQueryAsync(cancellationToken);

							command.CommandText = "DROP TRIGGER IF EXISTS Publisher_CascadeDelete";
							await command.ExecuteNonQueryAsync(cancellationToken);

							command.CommandText = "CREATE TRIGGER Publisher_CascadeDelete AFTER DELETE ON Publisher FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE ActiveEntityID = OLD.ID; DELETE FROM EntityLink WHERE PassiveEntityID = OLD.ID; DELETE FROM ReferencePublisher WHERE PublisherID = OLD.ID; END;";
							await command.ExecuteNonQueryAsync(cancellationToken);

							command.CommandText = "DROP TRIGGER IF EXISTS Reference_CascadeDelete";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// Deleting a reference removes its knowledge items, locations, tasks,
							// join rows for persons, categories, keywords and publishers, and
							// ReferenceReference rows where it is either parent or child.
							command.CommandText = "CREATE TRIGGER Reference_CascadeDelete AFTER DELETE ON Reference FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE ActiveEntityID = OLD.ID; DELETE FROM EntityLink WHERE PassiveEntityID = OLD.ID; DELETE FROM KnowledgeItem WHERE ReferenceID = OLD.ID; DELETE FROM Location WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceAuthor WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceCategory WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceCollaborator WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceEditor WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceKeyword WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceOrganization WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceOthersInvolved WHERE ReferenceID = OLD.ID; DELETE FROM ReferencePublisher WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceReference WHERE ParentReferenceID = OLD.ID OR ChildReferenceID = OLD.ID; DELETE FROM TaskItem WHERE ReferenceID = OLD.ID; END;";
							await command.ExecuteNonQueryAsync(cancellationToken);

							if (connectionInfo.IsEncrypted)
							{
								command.CommandText = "DROP TRIGGER IF EXISTS Role_CascadeDeleteAndSetNull";
								await command.ExecuteNonQueryAsync(cancellationToken);

								// For encrypted databases, deleting a role clears RoleID on the
								// accounts that held it.
								command.CommandText = "CREATE TRIGGER Role_CascadeDeleteAndSetNull AFTER DELETE ON Role FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE ActiveEntityID = OLD.ID; DELETE FROM EntityLink WHERE PassiveEntityID = OLD.ID; UPDATE Account SET RoleID = NULL WHERE RoleID = OLD.ID; END;";
								await command.ExecuteNonQueryAsync(cancellationToken);
							}

							command.CommandText = "DROP TRIGGER IF EXISTS SeriesTitle_CascadeDeleteAndSetNull";
							await command.ExecuteNonQueryAsync(cancellationToken);

							command.CommandText = "CREATE TRIGGER SeriesTitle_CascadeDeleteAndSetNull AFTER DELETE ON SeriesTitle FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE ActiveEntityID = OLD.ID; DELETE FROM EntityLink WHERE PassiveEntityID = OLD.ID; UPDATE Reference SET SeriesTitleID = NULL WHERE SeriesTitleID = OLD.ID; DELETE FROM SeriesTitleEditor WHERE SeriesTitleID = OLD.ID; END;";
							await command.ExecuteNonQueryAsync(cancellationToken);

							command.CommandText = "DROP TRIGGER IF EXISTS TaskItem_CascadeDelete";
							await command.ExecuteNonQueryAsync(cancellationToken);

							command.CommandText = "CREATE TRIGGER TaskItem_CascadeDelete AFTER DELETE ON TaskItem FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE ActiveEntityID = OLD.ID; DELETE FROM EntityLink WHERE PassiveEntityID = OLD.ID; END;";
							await command.ExecuteNonQueryAsync(cancellationToken);

							// DBVersion
							command.CommandText = "ALTER TABLE DBVersion ADD WriteTest INT";
							// Adds the WriteTest column to DBVersion. An ALTER that fails, for
							// example because the column already exists, rolls back the whole
							// transaction.
							await command.ExecuteNonQueryAsync(cancellationToken);

							// The version stamp is written last, so a rolled-back transaction
							// leaves the old stamp in place.
							command.CommandText = "UPDATE DBVersion SET Version = '5.0', ServiceRelease = 0";
							await command.ExecuteNonQueryAsync(cancellationToken);
						}

						// Commit is reached only after every statement above has succeeded.
						transaction.Commit();
					}
					catch
					{
						// Rolls back and rethrows, so the outer catch removes the temp file and
						// the destination folder.
						transaction.Rollback();
						throw;
					}
				}
			}

			// The database phase is complete.
			progress.ReportSafe(80);

			// File.Move throws IOException when a file already exists at c5ProjectFilePath, which
			// sends control to the outer catch. After a successful move, tempFile no longer
			// exists, so the cleanup call below finds nothing at that path but still deletes the
			// destination folder holding the moved file.
			File.Move(tempFile, c5ProjectFilePath);

			//Abort
			if (cancellationToken.IsCancellationRequested)
			{
				CleanupCancelledProjectConversion(destinationParentFolder, tempFile);
				return;
			}

			progress.ReportSafe(100);

			// ResetAsync receives the path of the converted file.
			await desktopConfiguration.SQLiteProjectInfo.ResetAsync(c5ProjectFilePath);

			version = new Version(5, 0);
			databaseServiceRelease = 0;
		}
		catch
		{
			// Reached by any exception inside the try, including cancellation exceptions thrown by
			// awaited calls. tempFile may still be null at this point.
			CleanupCancelledProjectConversion(destinationParentFolder, tempFile);
			throw;
		}
	}
	#endregion

	#region Helper Methods
	/// <summary>
	/// Undoes a conversion on a best-effort basis. It deletes the destination folder recursively,
	/// including the folder itself, and then deletes the temp file. Errors are logged, never
	/// thrown, so calling it from a catch block does not replace the exception being rethrown.
	/// </summary>
	private static void CleanupCancelledProjectConversion(DirectoryInfo targetParentFolder, string tempFile = null)
	{
		if (targetParentFolder != null && targetParentFolder.Exists)
		{
			try
			{
				// Every file is reset to Normal first, because a recursive directory delete fails
				// on read-only files.
				foreach (var item in targetParentFolder.GetFileSystemInfos("*.*", SearchOption.AllDirectories).OfType<FileInfo>())
				{
					item.Attributes = FileAttributes.Normal;
				}

				targetParentFolder.Delete(recursive: true);
			}
			catch (Exception ex)
			{
				// A failure here is only logged; the temp file deletion below still runs.
				Telemetry.TrackException(ex, ApplicationInsights.SeverityLevel.Error);
			}
		}

		try
		{
			// Skips a null or empty path, which is the case before the temp copy exists. Also
			// skips a path that no longer exists, such as after a successful move.
			if (!string.IsNullOrEmpty(tempFile) && File.Exists(tempFile))
			{
				File.Delete(tempFile);
			}
		}
		catch (Exception ex)
		{
			Telemetry.TrackException(ex, ApplicationInsights.SeverityLevel.Error);
		}
	}
	#endregion

	#endregion
}
