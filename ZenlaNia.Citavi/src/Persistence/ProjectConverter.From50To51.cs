/*
 * Upgrades a project database file from schema version 5.0 to 5.1 inside one SQLite transaction on
 * one connection. Most tables are rebuilt the same way: a new table with a "2" suffix is created,
 * every old row is copied into it through a parameterized INSERT fed by a reader on the old table,
 * then the old table is dropped and the new one renamed into its place. CitaviInternal is instead
 * dropped and recreated empty, and ProjectSettings is swapped without the RedirectTriggers and
 * RedirectTriggersRestore bracket used for the others. Account and Role are rebuilt only when
 * HasAccountTable reports true. Once all tables carry their final names, the indexes, the cascade
 * triggers and the DBVersion row are written. Any exception rolls everything back and is rethrown,
 * and the shared _defectiveGuidStringDictionary is cleared on every exit.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.Persistence
{
	internal static partial class ProjectConverter
	{
		/// <summary>
		/// Takes the path of the project file and completes once the upgrade is committed. It
		/// returns no value and reports failure only through the exception rethrown after a
		/// rollback. Every step awaits the one before it, so the statements run strictly in the
		/// order written and the tables are rebuilt one after another. No cancellation token is
		/// accepted: each helper receives CancellationToken.None, so a started conversion always
		/// runs through to either commit or rollback.
		/// </summary>
		internal static async Task Convert_50_To_51(string filePath)
		{
			// The using blocks dispose the transaction and then the connection after Commit or
			// Rollback has run, so neither outlives this call. Every statement below goes through
			// commands created from this single connection while the transaction is open.
			using (var connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath, CancellationToken.None))
			using (var transaction = connectionInfo.BeginTransaction())
			{
				// The try covers every schema change and the version update. A failure at any
				// step, even a cast or constraint error on one copied row of the last table,
				// reaches the catch and undoes the tables already rebuilt as well, so the file is
				// left as it was before the call.
				try
				{
					// command carries every CREATE, INSERT, DROP, ALTER and index or trigger
					// statement. At the start of each table's section its parameter collection is
					// cleared and rebuilt, so a section only ever binds its own parameters and
					// leftovers from the previous table cannot leak into its INSERT.
					using (var command = connectionInfo.CreateCommand())
					{
						// commandRead holds the SELECT for the table being copied. A second
						// command is needed because the reader on the old table stays open for the
						// whole loop while command runs one INSERT per row into the new table on
						// the same connection.
						using (var commandRead = connectionInfo.CreateCommand())
						{
						// These locals, and those declared with var further down, are reused from
						// section to section. After each Parameters.Clear a local is reassigned to
						// whatever parameter that section adds next, so its name does not say
						// which column it holds: in the Role section reservedData binds @ID and
						// createdBy binds @ReservedData. To see the mapping, read the
						// AddParameterWithValue calls of the current section, never the variable
						// name.
						DbParameter id;
						DbParameter createdBy;
						DbParameter createdOn;
						DbParameter modifiedBy;
						DbParameter modifiedOn;
						DbParameter email;
						DbParameter password;
						DbParameter roleId;
						DbParameter reservedData;

#region [Account]

						// Account and Role are rebuilt only when HasAccountTable reports true;
						// otherwise both are left as they are. The Category section and all later
						// ones run in either case, because this if block closes just before the
						// Category region.
						if (await HasAccountTable(command))
						{
							// The new table adds CreatedByUserId, ModifiedByUserId and
							// RecordVersion, which the INSERT below never names. On copied rows
							// the two user id columns therefore stay NULL and RecordVersion is
							// filled with 0 by its DEFAULT. Email is declared COLLATE NOCASE, so
							// SQLite compares and sorts it ignoring ASCII letter case. Unlike the
							// other entity tables, Account2 declares no key constraint on ID.
							command.CommandText = @"CREATE TABLE Account2 (ID GUID, CreatedBy TEXT, CreatedByUserId GUID, CreatedOn DATETIME, ModifiedBy TEXT, ModifiedByUserId GUID, ModifiedOn DATETIME, Email TEXT COLLATE NOCASE, PasswordHash TEXT, RoleID GUID, ReservedData TEXT, RecordVersion LONG NOT NULL CONSTRAINT Account_RecordVersion DEFAULT 0)";
							await command.ExecuteNonQueryAsync();

							// The INSERT names only the nine columns that the SELECT below also
							// reads, in the same order. The PasswordHash column is fed from the
							// parameter named @Password.
							command.CommandText = "INSERT INTO Account2 (ID,  CreatedBy,  CreatedOn,  ModifiedBy,  ModifiedOn,  Email,  PasswordHash, RoleID,  ReservedData) VALUES (@ID, @CreatedBy, @CreatedOn, @ModifiedBy, @ModifiedOn, @Email, @Password,    @RoleID, @ReservedData)";
							command.Parameters.Clear();
							// Each AddParameterWithValue call adds one named parameter to command
							// and returns the parameter object. The loop sets Value on these same
							// objects before every ExecuteNonQueryAsync, so a single prepared
							// INSERT serves all rows and only the values change between
							// executions.
							id = DatabaseTool.AddParameterWithValue(command, "@ID");
							createdBy = DatabaseTool.AddParameterWithValue(command, "@CreatedBy");
							createdOn = DatabaseTool.AddParameterWithValue(command, "@CreatedOn");
							modifiedBy = DatabaseTool.AddParameterWithValue(command, "@ModifiedBy");
							modifiedOn = DatabaseTool.AddParameterWithValue(command, "@ModifiedOn");
							email = DatabaseTool.AddParameterWithValue(command, "@EMail");
							password = DatabaseTool.AddParameterWithValue(command, "@Password");
							roleId = DatabaseTool.AddParameterWithValue(command, "@RoleID");
							reservedData = DatabaseTool.AddParameterWithValue(command, "@ReservedData");

							// The reader's column indexes 0 to 8 follow this SELECT list, and
							// every GetX call in the loop depends on that order. Adding or moving
							// a column here means shifting each index after it and the matching
							// parameter as well.
							commandRead.CommandText = "SELECT ID, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn, Email, PasswordHash, RoleID, ReservedData FROM Account";
							using (var dataReader = commandRead.ExecuteReader())
							{
								while (dataReader.Read())
								{
									// ID is the only column read without an IsDBNull check. Its
									// string is passed through ConvertStringToGuidSafe and the
									// result becomes @ID. An exception raised while reading or
									// converting it leaves the loop and ends in the rollback.
									id.Value = ConvertStringToGuidSafe(dataReader.GetString(0));
									// The (object) cast gives both branches of the conditional the
									// common type object, since DBNull and string share no other
									// type; without it the expression would not compile. A NULL
									// CreatedBy therefore arrives in Account2 as NULL, not as an
									// empty string.
									createdBy.Value = dataReader.IsDBNull(1) ? DBNull.Value : (object)dataReader.GetString(1);
									createdOn.Value = dataReader.IsDBNull(2) ? DBNull.Value : (object)dataReader.GetDateTime(2);
									modifiedBy.Value = dataReader.IsDBNull(3) ? DBNull.Value : (object)dataReader.GetString(3);
									modifiedOn.Value = dataReader.IsDBNull(4) ? DBNull.Value : (object)dataReader.GetDateTime(4);
									email.Value = dataReader.IsDBNull(5) ? DBNull.Value : (object)dataReader.GetString(5);
									password.Value = dataReader.IsDBNull(6) ? DBNull.Value : (object)dataReader.GetString(6);
									// RoleID, when present, goes through the same
									// ConvertStringToGuidSafe call as ID, so the reference and the
									// key it points to are converted alike. A NULL RoleID stays
									// NULL.
									roleId.Value = dataReader.IsDBNull(7) ? DBNull.Value : (object)ConvertStringToGuidSafe(dataReader.GetString(7));
									reservedData.Value = dataReader.IsDBNull(8) ? DBNull.Value : (object)dataReader.GetString(8);
									// One INSERT runs per old row: an Account table of 1,000 rows
									// means 1,000 executions, all inside the same transaction.
									await command.ExecuteNonQueryAsync();
								}
							}

							// RedirectTriggers runs after the copy and before the DROP, while the
							// old Account table still exists, and the text it returns is held
							// until Account2 carries the name Account, when
							// RedirectTriggersRestore receives it. The same bracket surrounds the
							// drop and rename of every copied table except ProjectSettings.
							var sqlTriggerText = await RedirectTriggers(command, "Account", CancellationToken.None);
							// DROP TABLE also removes the old table's indexes and the triggers
							// defined on it, as SQLite does; the indexes are recreated by name in
							// the Indexes region once all tables have their final names.
							command.CommandText = "DROP TABLE Account";
							await command.ExecuteNonQueryAsync();
							// The rename can only come after the DROP, because the name Account
							// must be free first. From here on, Account refers to the new layout.
							command.CommandText = "ALTER TABLE Account2 RENAME TO [Account]";
							await command.ExecuteNonQueryAsync();
							await RedirectTriggersRestore(command, sqlTriggerText, CancellationToken.None);

#endregion

#region [Role]

							// Role2 follows the Account2 pattern: CreatedByUserId and
							// ModifiedByUserId stay NULL and RecordVersion defaults to 0. ID is
							// the PRIMARY KEY, so two old rows with the same converted ID would
							// make the second INSERT fail under SQLite's default conflict handling
							// and roll back the whole conversion.
							command.CommandText = "CREATE TABLE Role2 (ID GUID CONSTRAINT PK_Role PRIMARY KEY, CreatedBy TEXT, CreatedByUserId GUID, CreatedOn DATETIME, ModifiedBy TEXT, ModifiedByUserId GUID, ModifiedOn DATETIME, Name TEXT, Notes TEXT, ReservedData TEXT, RecordVersion LONG NOT NULL CONSTRAINT Role_RecordVersion DEFAULT 0)";
							await command.ExecuteNonQueryAsync();

							command.CommandText = "INSERT INTO Role2 (ID,  CreatedBy,  CreatedOn,  ModifiedBy,  ModifiedOn,  Name,  Notes,  ReservedData) VALUES (@ID, @CreatedBy, @CreatedOn, @ModifiedBy, @ModifiedOn, @Name, @Notes, @ReservedData)";
							command.Parameters.Clear();
							// Here the locals are bound almost in reverse of their names:
							// reservedData is @ID, roleId @CreatedBy, password @CreatedOn, email
							// @ModifiedBy, modifiedOn @ModifiedOn, modifiedBy @Name, createdOn
							// @Notes and createdBy @ReservedData.
							reservedData = DatabaseTool.AddParameterWithValue(command, "@ID");
							roleId = DatabaseTool.AddParameterWithValue(command, "@CreatedBy");
							password = DatabaseTool.AddParameterWithValue(command, "@CreatedOn");
							email = DatabaseTool.AddParameterWithValue(command, "@ModifiedBy");
							modifiedOn = DatabaseTool.AddParameterWithValue(command, "@ModifiedOn");
							modifiedBy = DatabaseTool.AddParameterWithValue(command, "@Name");
							createdOn = DatabaseTool.AddParameterWithValue(command, "@Notes");
							createdBy = DatabaseTool.AddParameterWithValue(command, "@ReservedData");

							// Eight reader columns, 0 to 7, match the eight parameters above in
							// order. Notes, at index 6, is read as a string into the local named
							// createdOn.
							commandRead.CommandText = "SELECT ID, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn, Name, Notes, ReservedData FROM Role";
							using (var dataReader = commandRead.ExecuteReader())
							{
								while (dataReader.Read())
								{
									// As with Account, the ID is read without a null check and
									// converted, while every other column keeps NULL as
									// DBNull.Value.
									reservedData.Value = ConvertStringToGuidSafe(dataReader.GetString(0));
									roleId.Value = dataReader.IsDBNull(1) ? DBNull.Value : (object)dataReader.GetString(1);
									password.Value = dataReader.IsDBNull(2) ? DBNull.Value : (object)dataReader.GetDateTime(2);
									email.Value = dataReader.IsDBNull(3) ? DBNull.Value : (object)dataReader.GetString(3);
									modifiedOn.Value = dataReader.IsDBNull(4) ? DBNull.Value : (object)dataReader.GetDateTime(4);
									modifiedBy.Value = dataReader.IsDBNull(5) ? DBNull.Value : (object)dataReader.GetString(5);
									createdOn.Value = dataReader.IsDBNull(6) ? DBNull.Value : (object)dataReader.GetString(6);
									createdBy.Value = dataReader.IsDBNull(7) ? DBNull.Value : (object)dataReader.GetString(7);
									await command.ExecuteNonQueryAsync();
								}
							}
							// sqlTriggerText is overwritten for Role. The Account text has already
							// been passed to RedirectTriggersRestore, so nothing that is still
							// needed is lost.
							sqlTriggerText = await RedirectTriggers(command, "Role", CancellationToken.None);
							command.CommandText = "DROP TABLE Role";
							await command.ExecuteNonQueryAsync();
							command.CommandText = "ALTER TABLE Role2 RENAME TO [Role]";
							await command.ExecuteNonQueryAsync();
							await RedirectTriggersRestore(command, sqlTriggerText, CancellationToken.None);

#endregion
						}
						#region [Category]

						// Category and all later regions run whether or not Account exists. Here,
						// and in the later entity tables, CreatedByUserId and ModifiedByUserId are
						// declared TEXT, while Account2 and Role2 declare them GUID; under
						// SQLite's affinity rules TEXT gives text affinity and GUID gives numeric
						// affinity.
						command.CommandText = "CREATE TABLE Category2 (ID GUID CONSTRAINT PK_Category PRIMARY KEY, CreatedBy TEXT, CreatedByUserId TEXT, CreatedOn DATETIME, ModifiedBy TEXT, ModifiedByUserId TEXT, ModifiedOn DATETIME, [Name] TEXT, ReservedData TEXT, RecordVersion LONG NOT NULL CONSTRAINT Category_RecordVersion DEFAULT 0)";
						await command.ExecuteNonQueryAsync();

						// The INSERT leaves out the two user id columns and RecordVersion, which
						// end up NULL, NULL and 0.
						command.CommandText = "INSERT INTO Category2 (ID,  CreatedBy,  CreatedOn,  ModifiedBy,  ModifiedOn,  Name,  ReservedData) VALUES (@ID, @CreatedBy, @CreatedOn, @ModifiedBy, @ModifiedOn, @Name, @ReservedData)";
						command.Parameters.Clear();
						// Parameter mapping for this section: createdBy is @ID, createdOn
						// @CreatedBy, modifiedBy @CreatedOn, modifiedOn @ModifiedBy, email
						// @ModifiedOn, password @Name and roleId @ReservedData.
						createdBy = DatabaseTool.AddParameterWithValue(command, "@ID");
						createdOn = DatabaseTool.AddParameterWithValue(command, "@CreatedBy");
						modifiedBy = DatabaseTool.AddParameterWithValue(command, "@CreatedOn");
						modifiedOn = DatabaseTool.AddParameterWithValue(command, "@ModifiedBy");
						email = DatabaseTool.AddParameterWithValue(command, "@ModifiedOn");
						password = DatabaseTool.AddParameterWithValue(command, "@Name");
						roleId = DatabaseTool.AddParameterWithValue(command, "@ReservedData");

						commandRead.CommandText = "SELECT ID, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn, Name, ReservedData FROM Category";
						using (var dataReader = commandRead.ExecuteReader())
						{
							while (dataReader.Read())
							{
								// The category ID is converted with no null check; the six other
								// columns copy NULL as NULL. The two date columns, at reader
								// indexes 2 and 4, are read with GetDateTime and passed on as
								// DateTime values.
								createdBy.Value = ConvertStringToGuidSafe(dataReader.GetString(0));
								createdOn.Value = dataReader.IsDBNull(1) ? DBNull.Value : (object)dataReader.GetString(1);
								modifiedBy.Value = dataReader.IsDBNull(2) ? DBNull.Value : (object)dataReader.GetDateTime(2);
								modifiedOn.Value = dataReader.IsDBNull(3) ? DBNull.Value : (object)dataReader.GetString(3);
								email.Value = dataReader.IsDBNull(4) ? DBNull.Value : (object)dataReader.GetDateTime(4);
								password.Value = dataReader.IsDBNull(5) ? DBNull.Value : (object)dataReader.GetString(5);
								roleId.Value = dataReader.IsDBNull(6) ? DBNull.Value : (object)dataReader.GetString(6);
								await command.ExecuteNonQueryAsync();
							}
						}

						// A new variable is needed because sqlTriggerText was declared inside the
						// Account block and is out of scope here. triggerText is reused for every
						// later table.
						var triggerText = await RedirectTriggers(command, "Category", CancellationToken.None);
						command.CommandText = "DROP TABLE Category";
						await command.ExecuteNonQueryAsync();
						command.CommandText = "ALTER TABLE Category2 RENAME TO [Category]";
						await command.ExecuteNonQueryAsync();
						await RedirectTriggersRestore(command, triggerText, CancellationToken.None);

						#endregion

						#region [CategoryCategory]

						// With ON CONFLICT REPLACE on SubcategoryID, each subcategory keeps one
						// parent row. If the old table held (A, C, 0) and then (B, C, 1) for the
						// same subcategory C, the second INSERT deletes the first row and leaves
						// only (B, C, 1), so the parent that survives is whichever the reader
						// returned last. This link table gains no audit or RecordVersion columns.
						command.CommandText = "CREATE TABLE CategoryCategory2 (ParentCategoryID GUID, SubcategoryID GUID PRIMARY KEY ON CONFLICT REPLACE, [Index] INT DEFAULT 0)";
						await command.ExecuteNonQueryAsync();
						command.CommandText = "INSERT INTO CategoryCategory2 (ParentCategoryID, SubcategoryID, [Index]) VALUES (@ParentCategoryID, @SubcategoryID, @Index)";
						command.Parameters.Clear();
						roleId = DatabaseTool.AddParameterWithValue(command, "@ParentCategoryID");
						password = DatabaseTool.AddParameterWithValue(command, "@SubcategoryID");
						email = DatabaseTool.AddParameterWithValue(command, "@Index");

						commandRead.CommandText = "SELECT ParentCategoryID, SubcategoryID, [Index] FROM CategoryCategory";
						using (var dataReader = commandRead.ExecuteReader())
						{
							while (dataReader.Read())
							{
								// ParentCategoryID may be NULL and is converted only when present.
								// SubcategoryID, the new primary key, is read and converted
								// without a null check.
								roleId.Value = dataReader.IsDBNull(0) ? DBNull.Value : (object)ConvertStringToGuidSafe(dataReader.GetString(0));
								password.Value = ConvertStringToGuidSafe(dataReader.GetString(1));
								// A NULL Index is passed as DBNull and stored as NULL: in SQLite,
								// DEFAULT 0 applies only when an INSERT leaves the column out,
								// never when it supplies NULL explicitly.
								email.Value = dataReader.IsDBNull(2) ? DBNull.Value : (object)dataReader.GetInt32(2);
								await command.ExecuteNonQueryAsync();
							}
						}
						triggerText = await RedirectTriggers(command, "CategoryCategory", CancellationToken.None);
						command.CommandText = "DROP TABLE CategoryCategory";
						await command.ExecuteNonQueryAsync();
						command.CommandText = "ALTER TABLE CategoryCategory2 RENAME TO [CategoryCategory]";
						await command.ExecuteNonQueryAsync();
						await RedirectTriggersRestore(command, triggerText, CancellationToken.None);

						#endregion

						#region [CitaviInternal]
						// CitaviInternal is not copied. The old table and all its rows are
						// dropped, and an empty table in the new layout is created in its place,
						// with no RedirectTriggers bracket around it.
						command.CommandText = "DROP TABLE CitaviInternal";
						await command.ExecuteNonQueryAsync();
						// The three-column key with ON CONFLICT REPLACE makes a later insert with
						// the same Info1, Info2 and Info3 overwrite the earlier row instead of
						// failing. Info1 defaults to 0 and Info2 to the empty string only when a
						// statement leaves them out.
						command.CommandText = "CREATE TABLE CitaviInternal (Info1 INT DEFAULT 0, Info2 TEXT DEFAULT '', Info3 GUID, RecordVersion LONG NOT NULL CONSTRAINT DF_CitaviInternal_RecordVersion DEFAULT 0, PRIMARY KEY (Info1, Info2, Info3) ON CONFLICT REPLACE)";
						await command.ExecuteNonQueryAsync();

						#endregion

						#region [EntityLink]

						// EntityLink2 stores a link as an active and a passive side, each with a
						// name, an ID and pages text, plus Notes and RelationType. It gains the
						// same audit and RecordVersion columns as the other entity tables.
						command.CommandText = "CREATE TABLE EntityLink2 (ID GUID CONSTRAINT PK_EntityLink PRIMARY KEY, CreatedBy TEXT, CreatedByUserId TEXT, CreatedOn DATETIME, ModifiedBy TEXT, ModifiedByUserId TEXT, ModifiedOn DATETIME, ActiveEntityName TEXT, ActiveEntityID GUID, ActiveEntityPages TEXT, Notes TEXT, PassiveEntityName TEXT, PassiveEntityID GUID, PassiveEntityPages TEXT, RelationType INT, ReservedData TEXT, RecordVersion LONG NOT NULL CONSTRAINT EntityLink_RecordVersion DEFAULT 0)";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "INSERT INTO EntityLink2 ( ID,  CreatedBy,  CreatedOn,  ModifiedBy,  ModifiedOn,  ActiveEntityName,  ActiveEntityID,  ActiveEntityPages,  Notes,  PassiveEntityName,  PassiveEntityID,  PassiveEntityPages,  RelationType,  ReservedData) VALUES (@ID, @CreatedBy, @CreatedOn, @ModifiedBy, @ModifiedOn, @ActiveEntityName, @ActiveEntityID, @ActiveEntityPages, @Notes, @PassiveEntityName, @PassiveEntityID, @PassiveEntityPages, @RelationType, @ReservedData)";
						command.Parameters.Clear();
						// Parameter mapping: email is @ID, password @CreatedBy, roleId @CreatedOn,
						// modifiedOn @ModifiedBy, modifiedBy @ModifiedOn, createdOn
						// @ActiveEntityName, createdBy @ActiveEntityID, reservedData
						// @ActiveEntityPages and id @Notes.
						email = DatabaseTool.AddParameterWithValue(command, "@ID");
						password = DatabaseTool.AddParameterWithValue(command, "@CreatedBy");
						roleId = DatabaseTool.AddParameterWithValue(command, "@CreatedOn");
						modifiedOn = DatabaseTool.AddParameterWithValue(command, "@ModifiedBy");
						modifiedBy = DatabaseTool.AddParameterWithValue(command, "@ModifiedOn");
						createdOn = DatabaseTool.AddParameterWithValue(command, "@ActiveEntityName");
						createdBy = DatabaseTool.AddParameterWithValue(command, "@ActiveEntityID");
						reservedData = DatabaseTool.AddParameterWithValue(command, "@ActiveEntityPages");
						id = DatabaseTool.AddParameterWithValue(command, "@Notes");
						// Five parameters are needed beyond the nine reused locals, so new locals
						// are declared. They stay in scope for the rest of the method and are
						// reassigned by later sections.
						var passiveEntityName = DatabaseTool.AddParameterWithValue(command, "@PassiveEntityName");
						var passiveEntityID = DatabaseTool.AddParameterWithValue(command, "@PassiveEntityID");
						var passiveEntityPages = DatabaseTool.AddParameterWithValue(command, "@PassiveEntityPages");
						var relationType = DatabaseTool.AddParameterWithValue(command, "@RelationType");
						// Despite its name, sqlText is only a parameter; here it binds
						// @ReservedData.
						var sqlText = DatabaseTool.AddParameterWithValue(command, "@ReservedData");
						commandRead.CommandText = "SELECT ID, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn, ActiveEntityName,  ActiveEntityID,  ActiveEntityPages,  Notes,  PassiveEntityName,  PassiveEntityID,  PassiveEntityPages,  RelationType, ReservedData FROM EntityLink";
						using (var dataReader = commandRead.ExecuteReader())
						{
							while (dataReader.Read())
							{
								// Reader columns 0 to 13 match the fourteen parameters in order;
								// only the ID is read without a null check.
								email.Value = ConvertStringToGuidSafe(dataReader.GetString(0));
								password.Value = dataReader.IsDBNull(1) ? DBNull.Value : (object)dataReader.GetString(1);
								roleId.Value = dataReader.IsDBNull(2) ? DBNull.Value : (object)dataReader.GetDateTime(2);
								modifiedOn.Value = dataReader.IsDBNull(3) ? DBNull.Value : (object)dataReader.GetString(3);
								modifiedBy.Value = dataReader.IsDBNull(4) ? DBNull.Value : (object)dataReader.GetDateTime(4);
								createdOn.Value = dataReader.IsDBNull(5) ? DBNull.Value : (object)dataReader.GetString(5);
								// ActiveEntityID and PassiveEntityID go through
								// ConvertStringToGuidSafe when present, while the entity names and
								// pages stay text. These two columns are what every cascade
								// trigger at the end matches against OLD.ID, so they receive the
								// same conversion as the ID columns of the entity tables they
								// point to.
								createdBy.Value = dataReader.IsDBNull(6) ? DBNull.Value : (object)ConvertStringToGuidSafe(dataReader.GetString(6));
								reservedData.Value = dataReader.IsDBNull(7) ? DBNull.Value : (object)dataReader.GetString(7);
								id.Value = dataReader.IsDBNull(8) ? DBNull.Value : (object)dataReader.GetString(8);
								passiveEntityName.Value = dataReader.IsDBNull(9) ? DBNull.Value : (object)dataReader.GetString(9);
								passiveEntityID.Value = dataReader.IsDBNull(10) ? DBNull.Value : (object)ConvertStringToGuidSafe(dataReader.GetString(10));
								passiveEntityPages.Value = dataReader.IsDBNull(11) ? DBNull.Value : (object)dataReader.GetString(11);
								// RelationType is read as a 32-bit integer; a NULL stays NULL in
								// the INT column.
								relationType.Value = dataReader.IsDBNull(12) ? DBNull.Value : (object)dataReader.GetInt32(12);
								sqlText.Value = dataReader.IsDBNull(13) ? DBNull.Value : (object)dataReader.GetString(13);
								await command.ExecuteNonQueryAsync();
							}
						}

						// The bracket and swap are the same as for the earlier tables; after the
						// rename, EntityLink is ready for the triggers that delete from it.
						triggerText = await RedirectTriggers(command, "EntityLink", CancellationToken.None);
						command.CommandText = "DROP TABLE EntityLink";
						await command.ExecuteNonQueryAsync();
						command.CommandText = "ALTER TABLE EntityLink2 RENAME TO [EntityLink]";
						await command.ExecuteNonQueryAsync();
						await RedirectTriggersRestore(command, triggerText, CancellationToken.None);

						#endregion

						#region [Keyword]

						// Keyword2 adds a Protected flag declared NOT NULL with DEFAULT false,
						// alongside Name and Notes. The DEFAULT only fills rows inserted without
						// the column, which the copy below never does.
						command.CommandText = "CREATE TABLE Keyword2 (ID GUID CONSTRAINT PK_Keyword PRIMARY KEY, CreatedBy TEXT, CreatedByUserId TEXT, CreatedOn DATETIME, ModifiedBy TEXT, ModifiedByUserId TEXT, ModifiedOn DATETIME, [Name] TEXT, Notes TEXT, [Protected] BOOL NOT NULL CONSTRAINT DF_Keyword_Protected DEFAULT false, ReservedData TEXT, RecordVersion LONG NOT NULL CONSTRAINT Keyword_RecordVersion DEFAULT 0)";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "INSERT INTO Keyword2(ID,  CreatedBy,  CreatedOn,  ModifiedBy,  ModifiedOn,  Name,  Notes,  Protected,  ReservedData) VALUES (@ID, @CreatedBy, @CreatedOn, @ModifiedBy, @ModifiedOn, @Name, @Notes, @Protected, @ReservedData)";
						command.Parameters.Clear();
						// Parameter mapping: sqlText is @ID, relationType @CreatedBy,
						// passiveEntityPages @CreatedOn, passiveEntityID @ModifiedBy,
						// passiveEntityName @ModifiedOn, id @Name, reservedData @Notes, createdBy
						// @Protected and createdOn @ReservedData.
						sqlText = DatabaseTool.AddParameterWithValue(command, "@ID");
						relationType = DatabaseTool.AddParameterWithValue(command, "@CreatedBy");
						passiveEntityPages = DatabaseTool.AddParameterWithValue(command, "@CreatedOn");
						passiveEntityID = DatabaseTool.AddParameterWithValue(command, "@ModifiedBy");
						passiveEntityName = DatabaseTool.AddParameterWithValue(command, "@ModifiedOn");
						id = DatabaseTool.AddParameterWithValue(command, "@Name");
						reservedData = DatabaseTool.AddParameterWithValue(command, "@Notes");
						createdBy = DatabaseTool.AddParameterWithValue(command, "@Protected");
						createdOn = DatabaseTool.AddParameterWithValue(command, "@ReservedData");
						commandRead.CommandText = "SELECT ID, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn, Name, Notes, Protected, ReservedData FROM Keyword";
						using (var dataReader = commandRead.ExecuteReader())
						{
							while (dataReader.Read())
							{
								// Reader indexes 0 to 8 match the nine parameters; the ID is
								// converted as in every entity table.
								sqlText.Value = ConvertStringToGuidSafe(dataReader.GetString(0));
								relationType.Value = dataReader.IsDBNull(1) ? DBNull.Value : (object)dataReader.GetString(1);
								passiveEntityPages.Value = dataReader.IsDBNull(2) ? DBNull.Value : (object)dataReader.GetDateTime(2);
								passiveEntityID.Value = dataReader.IsDBNull(3) ? DBNull.Value : (object)dataReader.GetString(3);
								passiveEntityName.Value = dataReader.IsDBNull(4) ? DBNull.Value : (object)dataReader.GetDateTime(4);
								id.Value = dataReader.IsDBNull(5) ? DBNull.Value : (object)dataReader.GetString(5);
								reservedData.Value = dataReader.IsDBNull(6) ? DBNull.Value : (object)dataReader.GetString(6);
								// Protected is read with GetBoolean and no IsDBNull check, so each
								// copied row carries a real true or false into the NOT NULL
								// column. Passing DBNull there would break that constraint,
								// because the DEFAULT does not apply to an explicit NULL.
								createdBy.Value = dataReader.GetBoolean(7);
								createdOn.Value = dataReader.IsDBNull(8) ? DBNull.Value : (object)dataReader.GetString(8);
								await command.ExecuteNonQueryAsync();
							}
						}

						// The swap order is unchanged: capture the trigger text, drop Keyword,
						// rename Keyword2, restore.
						triggerText = await RedirectTriggers(command, "Keyword", CancellationToken.None);
						command.CommandText = "DROP TABLE Keyword";
						await command.ExecuteNonQueryAsync();
						command.CommandText = "ALTER TABLE Keyword2 RENAME TO [Keyword]";
						await command.ExecuteNonQueryAsync();
						await RedirectTriggersRestore(command, triggerText, CancellationToken.None);

						#endregion

						#region [KnowledgeItem]
						// KnowledgeItem2 has several INT columns declared NOT NULL with DEFAULT 0:
						// CoreStatementUpdateType, KnowledgeItemType, NumberingType, NumeralSystem
						// and QuotationType. The loop passes an old NULL through as DBNull, and
						// DEFAULT does not apply to an explicit NULL, so a row copies only if
						// those old values are present. TextIsComplex and TextSourceTextFormat
						// have defaults but allow NULL.
						command.CommandText = "CREATE TABLE KnowledgeItem2 (ID GUID CONSTRAINT PK_KnowledgeItem PRIMARY KEY, CreatedBy TEXT, CreatedByUserId TEXT, CreatedOn DATETIME, ModifiedBy TEXT, ModifiedByUserId TEXT, ModifiedOn DATETIME, Address TEXT, AddressInfo INT, CoreStatement TEXT, CoreStatementUpdateType INT NOT NULL CONSTRAINT DF_Keyword_CoreStatementUpdateType DEFAULT 0, EndPage TEXT, ImageDescription TEXT, KnowledgeItemType INT NOT NULL CONSTRAINT DF_KnowledgeItem_KnowledgeItemType DEFAULT 0, NumberingType INT NOT NULL CONSTRAINT DF_KnowledgeItem_NumberingType DEFAULT 0, NumeralSystem INT NOT NULL CONSTRAINT DF_KnowledgeItem_NumeralSystem DEFAULT 0, QuotationIndex INT, QuotationType INT NOT NULL CONSTRAINT DF_KnowledgeItem_QuotationType DEFAULT 0, ReferenceID GUID, StartPage TEXT, [Text] TEXT, TextFormatted TEXT, TextIsComplex BOOL CONSTRAINT DF_KnowledgeItem_TextIsComplex DEFAULT false, TextSourceTextFormat INT CONSTRAINT DF_KnowledgeItem_TextSourceTextFormat DEFAULT 0, ReservedData TEXT, RecordVersion LONG NOT NULL CONSTRAINT KnowledgeItem_RecordVersion DEFAULT 0)";
						await command.ExecuteNonQueryAsync();

						// The INSERT names all 23 copied columns; CreatedByUserId,
						// ModifiedByUserId and RecordVersion are again left out.
						command.CommandText = "INSERT INTO KnowledgeItem2 (ID, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn, Address, AddressInfo, CoreStatement, CoreStatementUpdateType, EndPage, ImageDescription, KnowledgeItemType, NumberingType, NumeralSystem, QuotationIndex, QuotationType, ReferenceID, StartPage, [Text], TextFormatted, TextIsComplex, TextSourceTextFormat, ReservedData) VALUES (@ID, @CreatedBy, @CreatedOn, @ModifiedBy, @ModifiedOn, @Address, @AddressInfo, @CoreStatement, @CoreStatementUpdateType, @EndPage, @ImageDescription, @KnowledgeItemType, @NumberingType, @NumeralSystem, @QuotationIndex, @QuotationType, @ReferenceID, @StartPage, @Text, @TextFormatted, @TextIsComplex, @TextSourceTextFormat, @ReservedData)";
						command.Parameters.Clear();
						// Parameter mapping for the first fourteen: createdOn is @ID, createdBy
						// @CreatedBy, reservedData @CreatedOn, id @ModifiedBy, passiveEntityName
						// @ModifiedOn, passiveEntityID @Address, passiveEntityPages @AddressInfo,
						// relationType @CoreStatement, sqlText @CoreStatementUpdateType,
						// modifiedBy @EndPage, modifiedOn @ImageDescription, roleId
						// @KnowledgeItemType, password @NumberingType and email @NumeralSystem.
						createdOn = DatabaseTool.AddParameterWithValue(command, "@ID");
						createdBy = DatabaseTool.AddParameterWithValue(command, "@CreatedBy");
						reservedData = DatabaseTool.AddParameterWithValue(command, "@CreatedOn");
						id = DatabaseTool.AddParameterWithValue(command, "@ModifiedBy");
						passiveEntityName = DatabaseTool.AddParameterWithValue(command, "@ModifiedOn");
						passiveEntityID = DatabaseTool.AddParameterWithValue(command, "@Address");
						passiveEntityPages = DatabaseTool.AddParameterWithValue(command, "@AddressInfo");
						relationType = DatabaseTool.AddParameterWithValue(command, "@CoreStatement");
						sqlText = DatabaseTool.AddParameterWithValue(command, "@CoreStatementUpdateType");
						modifiedBy = DatabaseTool.AddParameterWithValue(command, "@EndPage");
						modifiedOn = DatabaseTool.AddParameterWithValue(command, "@ImageDescription");
						roleId = DatabaseTool.AddParameterWithValue(command, "@KnowledgeItemType");
						password = DatabaseTool.AddParameterWithValue(command, "@NumberingType");
						email = DatabaseTool.AddParameterWithValue(command, "@NumeralSystem");
						// The remaining nine parameters get new locals named after their columns.
						// Later sections reassign them to unrelated parameters.
						var quotationIndex = DatabaseTool.AddParameterWithValue(command, "@QuotationIndex");
						var quotationType = DatabaseTool.AddParameterWithValue(command, "@QuotationType");
						var referenceID = DatabaseTool.AddParameterWithValue(command, "@ReferenceID");
						var startPage = DatabaseTool.AddParameterWithValue(command, "@StartPage");
						var text = DatabaseTool.AddParameterWithValue(command, "@Text");
						var textFormatted = DatabaseTool.AddParameterWithValue(command, "@TextFormatted");
						var textIsComplex = DatabaseTool.AddParameterWithValue(command, "@TextIsComplex");
						var textSourceTextFormat = DatabaseTool.AddParameterWithValue(command, "@TextSourceTextFormat");
						var sqlReservedData = DatabaseTool.AddParameterWithValue(command, "@ReservedData");
						// Twenty-three reader columns, indexes 0 to 22, follow this list; Text is
						// bracketed as [Text] in both the SELECT and the INSERT.
						commandRead.CommandText = "SELECT ID, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn, Address, AddressInfo, CoreStatement, CoreStatementUpdateType, EndPage, ImageDescription, KnowledgeItemType, NumberingType, NumeralSystem, QuotationIndex, QuotationType, ReferenceID, StartPage, [Text], TextFormatted, TextIsComplex, TextSourceTextFormat, ReservedData FROM KnowledgeItem";
						using (var dataReader = commandRead.ExecuteReader())
						{
							while (dataReader.Read())
							{
								// The ID is converted without a null check; the other 22 columns
								// each keep NULL as DBNull.Value.
								createdOn.Value = ConvertStringToGuidSafe(dataReader.GetString(0));
								createdBy.Value = dataReader.IsDBNull(1) ? DBNull.Value : (object)dataReader.GetString(1);
								reservedData.Value = dataReader.IsDBNull(2) ? DBNull.Value : (object)dataReader.GetDateTime(2);
								id.Value = dataReader.IsDBNull(3) ? DBNull.Value : (object)dataReader.GetString(3);
								passiveEntityName.Value = dataReader.IsDBNull(4) ? DBNull.Value : (object)dataReader.GetDateTime(4);
								passiveEntityID.Value = dataReader.IsDBNull(5) ? DBNull.Value : (object)dataReader.GetString(5);
								// AddressInfo and the five type and numbering columns are read
								// with GetInt32, so stored values outside the 32-bit range would
								// fail to read and end in the rollback.
								passiveEntityPages.Value = dataReader.IsDBNull(6) ? DBNull.Value : (object)dataReader.GetInt32(6);
								relationType.Value = dataReader.IsDBNull(7) ? DBNull.Value : (object)dataReader.GetString(7);
								sqlText.Value = dataReader.IsDBNull(8) ? DBNull.Value : (object)dataReader.GetInt32(8);
								modifiedBy.Value = dataReader.IsDBNull(9) ? DBNull.Value : (object)dataReader.GetString(9);
								modifiedOn.Value = dataReader.IsDBNull(10) ? DBNull.Value : (object)dataReader.GetString(10);
								roleId.Value = dataReader.IsDBNull(11) ? DBNull.Value : (object)dataReader.GetInt32(11);
								password.Value = dataReader.IsDBNull(12) ? DBNull.Value : (object)dataReader.GetInt32(12);
								email.Value = dataReader.IsDBNull(13) ? DBNull.Value : (object)dataReader.GetInt32(13);
								quotationIndex.Value = dataReader.IsDBNull(14) ? DBNull.Value : (object)dataReader.GetInt32(14);
								quotationType.Value = dataReader.IsDBNull(15) ? DBNull.Value : (object)dataReader.GetInt32(15);
								// ReferenceID is converted like the reference's own ID. The
								// Reference_CascadeDelete trigger later deletes knowledge items
								// WHERE ReferenceID = OLD.ID, and IDX_KnowledgeItem_Reference
								// indexes this column together with QuotationIndex.
								referenceID.Value = dataReader.IsDBNull(16) ? DBNull.Value : (object)ConvertStringToGuidSafe(dataReader.GetString(16));
								startPage.Value = dataReader.IsDBNull(17) ? DBNull.Value : (object)dataReader.GetString(17);
								text.Value = dataReader.IsDBNull(18) ? DBNull.Value : (object)dataReader.GetString(18);
								textFormatted.Value = dataReader.IsDBNull(19) ? DBNull.Value : (object)dataReader.GetString(19);
								// TextIsComplex may be NULL, which the new column allows, so NULL
								// is copied as it is.
								textIsComplex.Value = dataReader.IsDBNull(20) ? DBNull.Value : (object)dataReader.GetBoolean(20);
								// TextSourceTextFormat is nullable in the new table despite its
								// DEFAULT, so an old NULL is stored as NULL rather than 0.
								textSourceTextFormat.Value = dataReader.IsDBNull(21) ? DBNull.Value : (object)dataReader.GetInt32(21);
								sqlReservedData.Value = dataReader.IsDBNull(22) ? DBNull.Value : (object)dataReader.GetString(22);
								await command.ExecuteNonQueryAsync();
							}
						}

						// Same bracket and swap; from here the KnowledgeItem table name refers to
						// the new layout.
						triggerText = await RedirectTriggers(command, "KnowledgeItem", CancellationToken.None);
						command.CommandText = "DROP TABLE KnowledgeItem";
						await command.ExecuteNonQueryAsync();
						command.CommandText = "ALTER TABLE KnowledgeItem2 RENAME TO [KnowledgeItem]";
						await command.ExecuteNonQueryAsync();
						await RedirectTriggersRestore(command, triggerText, CancellationToken.None);

						#endregion

						#region [KnowledgeItemCategory]
						// The composite key (KnowledgeItemID, CategoryID) has no conflict clause.
						// Two old rows for the same item and category, for example (K, C, 0) and
						// (K, C, 3), would make the second INSERT fail and roll back the whole
						// conversion.
						command.CommandText = "CREATE TABLE KnowledgeItemCategory2 (KnowledgeItemID GUID, CategoryID GUID, KnowledgeItemIndex INT, PRIMARY KEY (KnowledgeItemID, CategoryID))";
						await command.ExecuteNonQueryAsync();
						command.CommandText = "INSERT INTO KnowledgeItemCategory2 (KnowledgeItemID, CategoryID, KnowledgeItemIndex) VALUES (@KnowledgeItemID, @CategoryID, @KnowledgeItemIndex)";
						command.Parameters.Clear();
						// Locals from the previous section are reused: sqlReservedData is
						// @KnowledgeItemID, textSourceTextFormat @CategoryID and textIsComplex
						// @KnowledgeItemIndex.
						sqlReservedData = DatabaseTool.AddParameterWithValue(command, "@KnowledgeItemID");
						textSourceTextFormat = DatabaseTool.AddParameterWithValue(command, "@CategoryID");
						textIsComplex = DatabaseTool.AddParameterWithValue(command, "@KnowledgeItemIndex");

						commandRead.CommandText = "SELECT KnowledgeItemID, CategoryID, KnowledgeItemIndex FROM KnowledgeItemCategory";
						using (var dataReader = commandRead.ExecuteReader())
						{
							while (dataReader.Read())
							{
								// Both key columns are converted without null checks; only
								// KnowledgeItemIndex may be NULL.
								sqlReservedData.Value = ConvertStringToGuidSafe(dataReader.GetString(0));
								textSourceTextFormat.Value = ConvertStringToGuidSafe(dataReader.GetString(1));
								textIsComplex.Value = dataReader.IsDBNull(2) ? DBNull.Value : (object)dataReader.GetInt32(2);
								await command.ExecuteNonQueryAsync();
							}
						}

						// The swap bracket is as before.
						triggerText = await RedirectTriggers(command, "KnowledgeItemCategory", CancellationToken.None);
						command.CommandText = "DROP TABLE KnowledgeItemCategory";
						await command.ExecuteNonQueryAsync();
						command.CommandText = "ALTER TABLE KnowledgeItemCategory2 RENAME TO [KnowledgeItemCategory]";
						await command.ExecuteNonQueryAsync();
						await RedirectTriggersRestore(command, triggerText, CancellationToken.None);

						#endregion

						#region [KnowledgeItemKeyword]
						// The key (KnowledgeItemID, KeywordID) leaves both index columns out, so
						// one keyword can be attached to one knowledge item only once, whatever
						// the index values.
						command.CommandText = "CREATE TABLE KnowledgeItemKeyword2 (KnowledgeItemID GUID, KeywordID GUID, KnowledgeItemIndex INT, KeywordIndex INT, PRIMARY KEY (KnowledgeItemID, KeywordID))";
						await command.ExecuteNonQueryAsync();
						command.CommandText = "INSERT INTO KnowledgeItemKeyword2 (KnowledgeItemID, KeywordID, KnowledgeItemIndex, KeywordIndex) VALUES (@KnowledgeItemID, @KeywordID, @KnowledgeItemIndex, @KeywordIndex)";
						command.Parameters.Clear();
						// Mapping: textIsComplex is @KnowledgeItemID, textSourceTextFormat
						// @KeywordID, sqlReservedData @KnowledgeItemIndex and textFormatted
						// @KeywordIndex.
						textIsComplex = DatabaseTool.AddParameterWithValue(command, "@KnowledgeItemID");
						textSourceTextFormat = DatabaseTool.AddParameterWithValue(command, "@KeywordID");
						sqlReservedData = DatabaseTool.AddParameterWithValue(command, "@KnowledgeItemIndex");
						textFormatted = DatabaseTool.AddParameterWithValue(command, "@KeywordIndex");

						commandRead.CommandText = "SELECT KnowledgeItemID, KeywordID, KnowledgeItemIndex, KeywordIndex FROM KnowledgeItemKeyword";
						using (var dataReader = commandRead.ExecuteReader())
						{
							while (dataReader.Read())
							{
								// Both IDs are converted; the two index columns copy NULL as NULL,
								// since an explicit NULL does not pick up a default.
								textIsComplex.Value = ConvertStringToGuidSafe(dataReader.GetString(0));
								textSourceTextFormat.Value = ConvertStringToGuidSafe(dataReader.GetString(1));
								sqlReservedData.Value = dataReader.IsDBNull(2) ? DBNull.Value : (object)dataReader.GetInt32(2);
								textFormatted.Value = dataReader.IsDBNull(3) ? DBNull.Value : (object)dataReader.GetInt32(3);
								await command.ExecuteNonQueryAsync();
							}
						}

						// The swap bracket is as before.
						triggerText = await RedirectTriggers(command, "KnowledgeItemKeyword", CancellationToken.None);
						command.CommandText = "DROP TABLE KnowledgeItemKeyword";
						await command.ExecuteNonQueryAsync();
						command.CommandText = "ALTER TABLE KnowledgeItemKeyword2 RENAME TO [KnowledgeItemKeyword]";
						await command.ExecuteNonQueryAsync();
						await RedirectTriggersRestore(command, triggerText, CancellationToken.None);

						#endregion

						#region [Library]
						// Library2 holds Abbreviation, Name, Notes and an INT Priority, plus the
						// usual audit and RecordVersion columns.
						command.CommandText = "CREATE TABLE Library2 (ID GUID PK_Library PRIMARY KEY, CreatedBy TEXT, CreatedByUserId TEXT, CreatedOn DATETIME, ModifiedBy TEXT, ModifiedByUserId TEXT, ModifiedOn DATETIME, Abbreviation TEXT, [Name] TEXT, Notes TEXT, Priority INT, ReservedData TEXT, RecordVersion LONG NOT NULL CONSTRAINT Library_RecordVersion DEFAULT 0)";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "INSERT INTO Library2(ID,  CreatedBy,  CreatedOn,  ModifiedBy,  ModifiedOn,  Abbreviation, [Name], Notes,  Priority,  ReservedData) VALUES (@ID, @CreatedBy, @CreatedOn, @ModifiedBy, @ModifiedOn, @Abbreviation, @Name, @Notes, @Priority, @ReservedData)";
						command.Parameters.Clear();
						// Mapping: textFormatted is @ID, sqlReservedData @CreatedBy,
						// textSourceTextFormat @CreatedOn, textIsComplex @ModifiedBy, text
						// @ModifiedOn, startPage @Abbreviation, referenceID @Name, quotationType
						// @Notes, quotationIndex @Priority and email @ReservedData.
						textFormatted = DatabaseTool.AddParameterWithValue(command, "@ID");
						sqlReservedData = DatabaseTool.AddParameterWithValue(command, "@CreatedBy");
						textSourceTextFormat = DatabaseTool.AddParameterWithValue(command, "@CreatedOn");
						textIsComplex = DatabaseTool.AddParameterWithValue(command, "@ModifiedBy");
						text = DatabaseTool.AddParameterWithValue(command, "@ModifiedOn");
						startPage = DatabaseTool.AddParameterWithValue(command, "@Abbreviation");
						referenceID = DatabaseTool.AddParameterWithValue(command, "@Name");
						quotationType = DatabaseTool.AddParameterWithValue(command, "@Notes");
						quotationIndex = DatabaseTool.AddParameterWithValue(command, "@Priority");
						email = DatabaseTool.AddParameterWithValue(command, "@ReservedData");

						commandRead.CommandText = "SELECT ID, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn, Abbreviation, [Name], Notes,  Priority, ReservedData FROM Library";
						using (var dataReader = commandRead.ExecuteReader())
						{
							while (dataReader.Read())
							{
								// Ten reader columns map one to one; Priority, at index 8, is the
								// only integer and may be NULL.
								textFormatted.Value = ConvertStringToGuidSafe(dataReader.GetString(0));
								sqlReservedData.Value = dataReader.IsDBNull(1) ? DBNull.Value : (object)dataReader.GetString(1);
								textSourceTextFormat.Value = dataReader.IsDBNull(2) ? DBNull.Value : (object)dataReader.GetDateTime(2);
								textIsComplex.Value = dataReader.IsDBNull(3) ? DBNull.Value : (object)dataReader.GetString(3);
								text.Value = dataReader.IsDBNull(4) ? DBNull.Value : (object)dataReader.GetDateTime(4);
								startPage.Value = dataReader.IsDBNull(5) ? DBNull.Value : (object)dataReader.GetString(5);
								referenceID.Value = dataReader.IsDBNull(6) ? DBNull.Value : (object)dataReader.GetString(6);
								quotationType.Value = dataReader.IsDBNull(7) ? DBNull.Value : (object)dataReader.GetString(7);
								quotationIndex.Value = dataReader.IsDBNull(8) ? DBNull.Value : (object)dataReader.GetInt32(8);
								email.Value = dataReader.IsDBNull(9) ? DBNull.Value : (object)dataReader.GetString(9);
								await command.ExecuteNonQueryAsync();
							}
						}

						// The swap bracket is as before.
						triggerText = await RedirectTriggers(command, "Library", CancellationToken.None);
						command.CommandText = "DROP TABLE Library";
						await command.ExecuteNonQueryAsync();
						command.CommandText = "ALTER TABLE Library2 RENAME TO [Library]";
						await command.ExecuteNonQueryAsync();
						await RedirectTriggersRestore(command, triggerText, CancellationToken.None);

						#endregion

						#region [Location]
						// Location2 links a location to a reference through ReferenceID and to a
						// library through LibraryID, both GUID. LocationType is NOT NULL with
						// DEFAULT 0, so an old NULL there, passed as DBNull, would fail the
						// insert; PreviewBehaviour is a nullable INT.
						command.CommandText = "CREATE TABLE Location2 (ID GUID CONSTRAINT PK_Location PRIMARY KEY, CreatedBy TEXT, CreatedByUserId TEXT, CreatedOn DATETIME, ModifiedBy TEXT, ModifiedByUserId TEXT, ModifiedOn DATETIME, Address TEXT, AddressInfo INT, CallNumber TEXT, LibraryID GUID, LocationType INT NOT NULL CONSTRAINT DF_Location_LocationType DEFAULT 0, MirrorsReferencePropertyId TEXT, Notes TEXT, PreviewBehaviour INT, ReferenceID GUID, ReservedData TEXT, RecordVersion LONG NOT NULL CONSTRAINT Location_RecordVersion DEFAULT 0)";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "INSERT INTO Location2 (ID,  CreatedBy,  CreatedOn,  ModifiedBy,  ModifiedOn,  Address, AddressInfo, CallNumber, LibraryID, LocationType, MirrorsReferencePropertyId, Notes, PreviewBehaviour, ReferenceID,  ReservedData) VALUES (@ID, @CreatedBy, @CreatedOn, @ModifiedBy, @ModifiedOn, @Address, @AddressInfo, @CallNumber, @LibraryID, @LocationType, @MirrorsReferencePropertyId, @Notes, @PreviewBehaviour, @ReferenceID, @ReservedData)";
						command.Parameters.Clear();
						// Mapping, by parameter: email @ID, quotationIndex @CreatedBy,
						// quotationType @CreatedOn, referenceID @ModifiedBy, startPage
						// @ModifiedOn, text @Address, textIsComplex @AddressInfo,
						// textSourceTextFormat @CallNumber, sqlReservedData @LibraryID,
						// textFormatted @LocationType, password @MirrorsReferencePropertyId,
						// roleId @Notes, modifiedOn @PreviewBehaviour, modifiedBy @ReferenceID and
						// sqlText @ReservedData.
						email = DatabaseTool.AddParameterWithValue(command, "@ID");
						quotationIndex = DatabaseTool.AddParameterWithValue(command, "@CreatedBy");
						quotationType = DatabaseTool.AddParameterWithValue(command, "@CreatedOn");
						referenceID = DatabaseTool.AddParameterWithValue(command, "@ModifiedBy");
						startPage = DatabaseTool.AddParameterWithValue(command, "@ModifiedOn");
						text = DatabaseTool.AddParameterWithValue(command, "@Address");
						textIsComplex = DatabaseTool.AddParameterWithValue(command, "@AddressInfo");
						textSourceTextFormat = DatabaseTool.AddParameterWithValue(command, "@CallNumber");
						sqlReservedData = DatabaseTool.AddParameterWithValue(command, "@LibraryID");
						textFormatted = DatabaseTool.AddParameterWithValue(command, "@LocationType");
						password = DatabaseTool.AddParameterWithValue(command, "@MirrorsReferencePropertyId");
						roleId = DatabaseTool.AddParameterWithValue(command, "@Notes");
						modifiedOn = DatabaseTool.AddParameterWithValue(command, "@PreviewBehaviour");
						modifiedBy = DatabaseTool.AddParameterWithValue(command, "@ReferenceID");
						sqlText = DatabaseTool.AddParameterWithValue(command, "@ReservedData");

						commandRead.CommandText = "SELECT ID, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn, Address, AddressInfo, CallNumber, LibraryID, LocationType, MirrorsReferencePropertyId, Notes, PreviewBehaviour, ReferenceID, ReservedData FROM Location";
						using (var dataReader = commandRead.ExecuteReader())
						{
							while (dataReader.Read())
							{
								email.Value = ConvertStringToGuidSafe(dataReader.GetString(0));
								quotationIndex.Value = dataReader.IsDBNull(1) ? DBNull.Value : (object)dataReader.GetString(1);
								quotationType.Value = dataReader.IsDBNull(2) ? DBNull.Value : (object)dataReader.GetDateTime(2);
								referenceID.Value = dataReader.IsDBNull(3) ? DBNull.Value : (object)dataReader.GetString(3);
								startPage.Value = dataReader.IsDBNull(4) ? DBNull.Value : (object)dataReader.GetDateTime(4);
								text.Value = dataReader.IsDBNull(5) ? DBNull.Value : (object)dataReader.GetString(5);
								textIsComplex.Value = dataReader.IsDBNull(6) ? DBNull.Value : (object)dataReader.GetInt32(6);
								textSourceTextFormat.Value = dataReader.IsDBNull(7) ? DBNull.Value : (object)dataReader.GetString(7);
								// LibraryID is converted when present.
								// Library_CascadeDeleteAndSetNull later clears Location.LibraryID
								// by comparing it with the deleted library's ID, so both must be
								// in the same form.
								sqlReservedData.Value = dataReader.IsDBNull(8) ? DBNull.Value : (object)ConvertStringToGuidSafe(dataReader.GetString(8));
								textFormatted.Value = dataReader.IsDBNull(9) ? DBNull.Value : (object)dataReader.GetInt32(9);
								password.Value = dataReader.IsDBNull(10) ? DBNull.Value : (object)dataReader.GetString(10);
								roleId.Value = dataReader.IsDBNull(11) ? DBNull.Value : (object)dataReader.GetString(11);
								modifiedOn.Value = dataReader.IsDBNull(12) ? DBNull.Value : (object)dataReader.GetInt32(12);
								// ReferenceID is converted when present. Reference_CascadeDelete
								// later deletes locations WHERE ReferenceID = OLD.ID.
								modifiedBy.Value = dataReader.IsDBNull(13) ? DBNull.Value : (object)ConvertStringToGuidSafe(dataReader.GetString(13));
								sqlText.Value = dataReader.IsDBNull(14) ? DBNull.Value : (object)dataReader.GetString(14);
								await command.ExecuteNonQueryAsync();
							}
						}

						// The swap bracket is as before.
						triggerText = await RedirectTriggers(command, "Location", CancellationToken.None);
						command.CommandText = "DROP TABLE Location";
						await command.ExecuteNonQueryAsync();
						command.CommandText = "ALTER TABLE Location2 RENAME TO [Location]";
						await command.ExecuteNonQueryAsync();
						await RedirectTriggersRestore(command, triggerText, CancellationToken.None);

						#endregion

						#region [Periodical]


						// Periodical2 carries ISSN, Name, Notes, a NOT NULL Protected flag and
						// three abbreviation columns.
						command.CommandText = "CREATE TABLE Periodical2 (ID GUID CONSTRAINT PK_Periodical PRIMARY KEY, CreatedBy TEXT, CreatedByUserId TEXT, CreatedOn DATETIME, ModifiedBy TEXT, ModifiedByUserId TEXT, ModifiedOn DATETIME, ISSN TEXT, [Name] TEXT, Notes TEXT, [Protected] BOOL NOT NULL CONSTRAINT DF_Periodical_Protected DEFAULT false, StandardAbbreviation TEXT, UserAbbreviation1 TEXT, UserAbbreviation2 TEXT, ReservedData TEXT, RecordVersion LONG NOT NULL CONSTRAINT Periodical_RecordVersion DEFAULT 0)";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "INSERT INTO Periodical2(ID,  CreatedBy,  CreatedOn,  ModifiedBy,  ModifiedOn, ISSN, [Name], Notes, Protected, StandardAbbreviation, UserAbbreviation1, UserAbbreviation2, ReservedData) VALUES (@ID, @CreatedBy, @CreatedOn, @ModifiedBy, @ModifiedOn, @ISSN, @Name, @Notes, @Protected, @StandardAbbreviation, @UserAbbreviation1, @UserAbbreviation2, @ReservedData)";
						command.Parameters.Clear();
						// Mapping: sqlText is @ID, modifiedBy @CreatedBy, modifiedOn @CreatedOn,
						// roleId @ModifiedBy, password @ModifiedOn, textFormatted @ISSN,
						// sqlReservedData @Name, textSourceTextFormat @Notes, textIsComplex
						// @Protected, text @StandardAbbreviation, startPage @UserAbbreviation1,
						// referenceID @UserAbbreviation2 and quotationType @ReservedData.
						sqlText = DatabaseTool.AddParameterWithValue(command, "@ID");
						modifiedBy = DatabaseTool.AddParameterWithValue(command, "@CreatedBy");
						modifiedOn = DatabaseTool.AddParameterWithValue(command, "@CreatedOn");
						roleId = DatabaseTool.AddParameterWithValue(command, "@ModifiedBy");
						password = DatabaseTool.AddParameterWithValue(command, "@ModifiedOn");
						textFormatted = DatabaseTool.AddParameterWithValue(command, "@ISSN");
						sqlReservedData = DatabaseTool.AddParameterWithValue(command, "@Name");
						textSourceTextFormat = DatabaseTool.AddParameterWithValue(command, "@Notes");
						textIsComplex = DatabaseTool.AddParameterWithValue(command, "@Protected");
						text = DatabaseTool.AddParameterWithValue(command, "@StandardAbbreviation");
						startPage = DatabaseTool.AddParameterWithValue(command, "@UserAbbreviation1");
						referenceID = DatabaseTool.AddParameterWithValue(command, "@UserAbbreviation2");
						quotationType = DatabaseTool.AddParameterWithValue(command, "@ReservedData");

						commandRead.CommandText = "SELECT ID, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn, ISSN, [Name], Notes, Protected, StandardAbbreviation, UserAbbreviation1, UserAbbreviation2, ReservedData FROM Periodical";
						using (var dataReader = commandRead.ExecuteReader())
						{
							while (dataReader.Read())
							{
								sqlText.Value = ConvertStringToGuidSafe(dataReader.GetString(0));
								modifiedBy.Value = dataReader.IsDBNull(1) ? DBNull.Value : (object)dataReader.GetString(1);
								modifiedOn.Value = dataReader.IsDBNull(2) ? DBNull.Value : (object)dataReader.GetDateTime(2);
								roleId.Value = dataReader.IsDBNull(3) ? DBNull.Value : (object)dataReader.GetString(3);
								password.Value = dataReader.IsDBNull(4) ? DBNull.Value : (object)dataReader.GetDateTime(4);
								textFormatted.Value = dataReader.IsDBNull(5) ? DBNull.Value : (object)dataReader.GetString(5);
								sqlReservedData.Value = dataReader.IsDBNull(6) ? DBNull.Value : (object)dataReader.GetString(6);
								textSourceTextFormat.Value = dataReader.IsDBNull(7) ? DBNull.Value : (object)dataReader.GetString(7);
								// Protected is read with GetBoolean and no null check, matching
								// the NOT NULL column, as in Keyword.
								textIsComplex.Value = dataReader.GetBoolean(8);
								text.Value = dataReader.IsDBNull(9) ? DBNull.Value : (object)dataReader.GetString(9);
								startPage.Value = dataReader.IsDBNull(10) ? DBNull.Value : (object)dataReader.GetString(10);
								referenceID.Value = dataReader.IsDBNull(11) ? DBNull.Value : (object)dataReader.GetString(11);
								quotationType.Value = dataReader.IsDBNull(12) ? DBNull.Value : (object)dataReader.GetString(12);
								await command.ExecuteNonQueryAsync();
							}
						}

						// The swap bracket is as before.
						triggerText = await RedirectTriggers(command, "Periodical", CancellationToken.None);
						command.CommandText = "DROP TABLE Periodical";
						await command.ExecuteNonQueryAsync();
						command.CommandText = "ALTER TABLE Periodical2 RENAME TO [Periodical]";
						await command.ExecuteNonQueryAsync();
						await RedirectTriggersRestore(command, triggerText, CancellationToken.None);

						#endregion

						#region [Person]
						// Person2 has two NOT NULL columns with defaults, Protected (false) and
						// Sex (0). Protected is always read as a boolean; Sex is passed as DBNull
						// when the old value is NULL, which the NOT NULL constraint rejects
						// because DEFAULT does not apply to an explicit NULL.
						command.CommandText = "CREATE TABLE Person2 (ID GUID CONSTRAINT PK_Person PRIMARY KEY, CreatedBy TEXT, CreatedByUserId TEXT, CreatedOn DATETIME, ModifiedBy TEXT, ModifiedByUserId TEXT, ModifiedOn DATETIME, Abbreviation TEXT, FirstName TEXT, LastName TEXT, LastNameForSorting TEXT, MiddleName TEXT, Notes TEXT, Prefix TEXT, [Protected] BOOL NOT NULL CONSTRAINT DF_Person_Protected DEFAULT false, Sex INT NOT NULL CONSTRAINT DF_Person_Sex DEFAULT 0, Suffix TEXT, Title TEXT, ReservedData TEXT, RecordVersion LONG NOT NULL CONSTRAINT Person_RecordVersion DEFAULT 0)";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "INSERT INTO Person2 (ID,  CreatedBy,  CreatedOn,  ModifiedBy,  ModifiedOn, Abbreviation, FirstName, LastName, LastNameForSorting, MiddleName, Notes, Prefix, [Protected], Sex, Suffix, Title, ReservedData) VALUES (@ID, @CreatedBy, @CreatedOn, @ModifiedBy, @ModifiedOn, @Abbreviation, @FirstName, @LastName, @LastNameForSorting, @MiddleName, @Notes, @Prefix, @Protected, @Sex, @Suffix, @Title, @ReservedData)";
						command.Parameters.Clear();
						// Mapping, by parameter: quotationType @ID, referenceID @CreatedBy,
						// startPage @CreatedOn, text @ModifiedBy, textIsComplex @ModifiedOn,
						// textSourceTextFormat @Abbreviation, sqlReservedData @FirstName,
						// textFormatted @LastName, password @LastNameForSorting, roleId
						// @MiddleName, modifiedOn @Notes, modifiedBy @Prefix, createdBy
						// @Protected, quotationIndex @Sex, email @Suffix, title @Title and sqlText
						// @ReservedData.
						quotationType = DatabaseTool.AddParameterWithValue(command, "@ID");
						referenceID = DatabaseTool.AddParameterWithValue(command, "@CreatedBy");
						startPage = DatabaseTool.AddParameterWithValue(command, "@CreatedOn");
						text = DatabaseTool.AddParameterWithValue(command, "@ModifiedBy");
						textIsComplex = DatabaseTool.AddParameterWithValue(command, "@ModifiedOn");
						textSourceTextFormat = DatabaseTool.AddParameterWithValue(command, "@Abbreviation");
						sqlReservedData = DatabaseTool.AddParameterWithValue(command, "@FirstName");
						textFormatted = DatabaseTool.AddParameterWithValue(command, "@LastName");
						password = DatabaseTool.AddParameterWithValue(command, "@LastNameForSorting");
						roleId = DatabaseTool.AddParameterWithValue(command, "@MiddleName");
						modifiedOn = DatabaseTool.AddParameterWithValue(command, "@Notes");
						modifiedBy = DatabaseTool.AddParameterWithValue(command, "@Prefix");
						createdBy = DatabaseTool.AddParameterWithValue(command, "@Protected");
						quotationIndex = DatabaseTool.AddParameterWithValue(command, "@Sex");
						email = DatabaseTool.AddParameterWithValue(command, "@Suffix");
						// title is declared here and later reassigned to @Title of Reference,
						// @UserAbbreviation1 of SeriesTitle, @Index of SeriesTitleEditor and @ID
						// of TaskItem.
						var title = DatabaseTool.AddParameterWithValue(command, "@Title");
						sqlText = DatabaseTool.AddParameterWithValue(command, "@ReservedData");
						commandRead.CommandText = "SELECT ID, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn, Abbreviation, FirstName, LastName, LastNameForSorting, MiddleName, Notes, Prefix, [Protected], Sex, Suffix, Title, ReservedData FROM Person";
						using (var dataReader = commandRead.ExecuteReader())
						{
							while (dataReader.Read())
							{
								// Seventeen reader columns, indexes 0 to 16, map in order;
								// LastNameForSorting is copied as stored and is not recomputed
								// here.
								quotationType.Value = ConvertStringToGuidSafe(dataReader.GetString(0));
								referenceID.Value = dataReader.IsDBNull(1) ? DBNull.Value : (object)dataReader.GetString(1);
								startPage.Value = dataReader.IsDBNull(2) ? DBNull.Value : (object)dataReader.GetDateTime(2);
								text.Value = dataReader.IsDBNull(3) ? DBNull.Value : (object)dataReader.GetString(3);
								textIsComplex.Value = dataReader.IsDBNull(4) ? DBNull.Value : (object)dataReader.GetDateTime(4);
								textSourceTextFormat.Value = dataReader.IsDBNull(5) ? DBNull.Value : (object)dataReader.GetString(5);
								sqlReservedData.Value = dataReader.IsDBNull(6) ? DBNull.Value : (object)dataReader.GetString(6);
								textFormatted.Value = dataReader.IsDBNull(7) ? DBNull.Value : (object)dataReader.GetString(7);
								password.Value = dataReader.IsDBNull(8) ? DBNull.Value : (object)dataReader.GetString(8);
								roleId.Value = dataReader.IsDBNull(9) ? DBNull.Value : (object)dataReader.GetString(9);
								modifiedOn.Value = dataReader.IsDBNull(10) ? DBNull.Value : (object)dataReader.GetString(10);
								modifiedBy.Value = dataReader.IsDBNull(11) ? DBNull.Value : (object)dataReader.GetString(11);
								// Protected, at index 12, is read with no null check for the NOT
								// NULL column.
								createdBy.Value = dataReader.GetBoolean(12);
								// Sex, at index 13, is read as a 32-bit integer when present.
								quotationIndex.Value = dataReader.IsDBNull(13) ? DBNull.Value : (object)dataReader.GetInt32(13);
								email.Value = dataReader.IsDBNull(14) ? DBNull.Value : (object)dataReader.GetString(14);
								title.Value = dataReader.IsDBNull(15) ? DBNull.Value : (object)dataReader.GetString(15);
								sqlText.Value = dataReader.IsDBNull(16) ? DBNull.Value : (object)dataReader.GetString(16);
								await command.ExecuteNonQueryAsync();
							}
						}

						// The swap bracket is as before.
						triggerText = await RedirectTriggers(command, "Person", CancellationToken.None);
						command.CommandText = "DROP TABLE Person";
						await command.ExecuteNonQueryAsync();
						command.CommandText = "ALTER TABLE Person2 RENAME TO [Person]";
						await command.ExecuteNonQueryAsync();
						await RedirectTriggersRestore(command, triggerText, CancellationToken.None);

						#endregion

						#region [ProjectSettings]
						// ProjectSettings2 has no ID column and gains ProjectRecordVersion and
						// RecordVersion, both filled with 0 by their DEFAULT since the INSERT
						// leaves them out. Every old row is copied, so the new table holds exactly
						// as many rows as the old one.
						command.CommandText = "CREATE TABLE ProjectSettings2 (Settings TEXT, LastChangeTime DATETIME, LastReferenceID GUID, ProjectRecordVersion LONG NOT NULL CONSTRAINT ProjectSettings_ProjectRecordVersion DEFAULT 0, RecordVersion LONG NOT NULL CONSTRAINT ProjectSettings_RecordVersion DEFAULT 0)";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "INSERT INTO ProjectSettings2 (Settings, LastChangeTime, LastReferenceID) VALUES (@Settings, @LastChangeTime, @LastReferenceID)";
						command.Parameters.Clear();
						// Mapping: passiveEntityPages is @Settings, relationType @LastChangeTime
						// and email @LastReferenceID.
						passiveEntityPages = DatabaseTool.AddParameterWithValue(command, "@Settings");
						relationType = DatabaseTool.AddParameterWithValue(command, "@LastChangeTime");
						email = DatabaseTool.AddParameterWithValue(command, "@LastReferenceID");
						commandRead.CommandText = "SELECT Settings, LastChangeTime, LastReferenceID FROM ProjectSettings";
						using (var dataReader = commandRead.ExecuteReader())
						{
							while (dataReader.Read())
							{
								// All three columns are nullable. LastChangeTime is read as a
								// DateTime, and LastReferenceID is converted like the other
								// reference IDs when present.
								passiveEntityPages.Value = dataReader.IsDBNull(0) ? DBNull.Value : (object)dataReader.GetString(0);
								relationType.Value = dataReader.IsDBNull(1) ? DBNull.Value : (object)dataReader.GetDateTime(1);
								email.Value = dataReader.IsDBNull(2) ? DBNull.Value : (object)ConvertStringToGuidSafe(dataReader.GetString(2));
								await command.ExecuteNonQueryAsync();
							}
						}

						// ProjectSettings is dropped and renamed with no RedirectTriggers and
						// RedirectTriggersRestore around it, unlike the tables before and after
						// it.
						command.CommandText = "DROP TABLE ProjectSettings";
						await command.ExecuteNonQueryAsync();
						command.CommandText = "ALTER TABLE ProjectSettings2 RENAME TO [ProjectSettings]";
						await command.ExecuteNonQueryAsync();

						#endregion

						#region [Publisher]
						// Publisher2 has Name, Notes and a NOT NULL Protected flag, like Keyword2.
						command.CommandText = "CREATE TABLE Publisher2 (ID GUID CONSTRAINT PK_Publisher PRIMARY KEY, CreatedBy TEXT, CreatedByUserId TEXT, CreatedOn DATETIME, ModifiedBy TEXT, ModifiedByUserId TEXT, ModifiedOn DATETIME, [Name] TEXT, Notes TEXT, [Protected] BOOL NOT NULL CONSTRAINT DF_Publisher_Protected DEFAULT false, ReservedData TEXT, RecordVersion LONG NOT NULL CONSTRAINT Publisher_RecordVersion DEFAULT 0)";
						await command.ExecuteNonQueryAsync();

						command.CommandText = "INSERT INTO Publisher2(ID,  CreatedBy,  CreatedOn,  ModifiedBy,  ModifiedOn,  Name,  Notes,  Protected,  ReservedData) VALUES (@ID, @CreatedBy, @CreatedOn, @ModifiedBy, @ModifiedOn, @Name, @Notes, @Protected, @ReservedData)";
						command.Parameters.Clear();
						// Mapping: email is @ID, relationType @CreatedBy, passiveEntityPages
						// @CreatedOn, quotationIndex @ModifiedBy, createdBy @ModifiedOn,
						// modifiedBy @Name, modifiedOn @Notes, roleId @Protected and password
						// @ReservedData.
						email = DatabaseTool.AddParameterWithValue(command, "@ID");
						relationType = DatabaseTool.AddParameterWithValue(command, "@CreatedBy");
						passiveEntityPages = DatabaseTool.AddParameterWithValue(command, "@CreatedOn");
						quotationIndex = DatabaseTool.AddParameterWithValue(command, "@ModifiedBy");
						createdBy = DatabaseTool.AddParameterWithValue(command, "@ModifiedOn");
						modifiedBy = DatabaseTool.AddParameterWithValue(command, "@Name");
						modifiedOn = DatabaseTool.AddParameterWithValue(command, "@Notes");
						roleId = DatabaseTool.AddParameterWithValue(command, "@Protected");
						password = DatabaseTool.AddParameterWithValue(command, "@ReservedData");

						commandRead.CommandText = "SELECT ID, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn, Name, Notes, Protected, ReservedData FROM Publisher";
						using (var dataReader = commandRead.ExecuteReader())
						{
							while (dataReader.Read())
							{
								email.Value = ConvertStringToGuidSafe(dataReader.GetString(0));
								relationType.Value = dataReader.IsDBNull(1) ? DBNull.Value : (object)dataReader.GetString(1);
								passiveEntityPages.Value = dataReader.IsDBNull(2) ? DBNull.Value : (object)dataReader.GetDateTime(2);
								quotationIndex.Value = dataReader.IsDBNull(3) ? DBNull.Value : (object)dataReader.GetString(3);
								createdBy.Value = dataReader.IsDBNull(4) ? DBNull.Value : (object)dataReader.GetDateTime(4);
								modifiedBy.Value = dataReader.IsDBNull(5) ? DBNull.Value : (object)dataReader.GetString(5);
								modifiedOn.Value = dataReader.IsDBNull(6) ? DBNull.Value : (object)dataReader.GetString(6);
								// Protected is read as a boolean with no null check for the NOT
								// NULL column.
								roleId.Value = dataReader.GetBoolean(7);
								password.Value = dataReader.IsDBNull(8) ? DBNull.Value : (object)dataReader.GetString(8);
								await command.ExecuteNonQueryAsync();
							}
						}

						// The swap bracket is as before.
						triggerText = await RedirectTriggers(command, "Publisher", CancellationToken.None);
						command.CommandText = "DROP TABLE Publisher";
						await command.ExecuteNonQueryAsync();
						command.CommandText = "ALTER TABLE Publisher2 RENAME TO [Publisher]";
						await command.ExecuteNonQueryAsync();
						await RedirectTriggersRestore(command, triggerText, CancellationToken.None);

						#endregion

						#region [Reference]
						// Reference2 is the widest table, at 86 copied columns plus the audit
						// columns and RecordVersion. Its boolean and enum-like columns are NOT
						// NULL with defaults. Rating also carries CK_Reference_Rating: an old row
						// with Rating 6 fails this CHECK on insert and rolls back the whole
						// conversion, while 0 to 5 pass.
						command.CommandText = "CREATE TABLE Reference2 (ID GUID CONSTRAINT PK_Reference PRIMARY KEY, CreatedBy TEXT, CreatedByUserId TEXT, CreatedOn DATETIME, ModifiedBy TEXT, ModifiedByUserId TEXT, ModifiedOn DATETIME, Abstract TEXT, AbstractFormatted TEXT, AbstractIsComplex BOOL NOT NULL CONSTRAINT DF_Reference_AbstractIsComplex DEFAULT false, AbstractSourceTextFormat INT NOT NULL CONSTRAINT DF_Reference_AbstractSourceTextFormat DEFAULT 0, AccessDate TEXT, Additions TEXT, BibTeXKey TEXT, CitationKey TEXT, CitationKeyUpdateType INT NOT NULL CONSTRAINT DF_Reference_CitationKeyUpdateType DEFAULT 0, CoverPath TEXT, CustomField1 TEXT, CustomField2 TEXT, CustomField3 TEXT, CustomField4 TEXT, CustomField5 TEXT, CustomField6 TEXT, CustomField7 TEXT, CustomField8 TEXT, CustomField9 TEXT, [Date] TEXT, Date2 TEXT, DefaultLocationID GUID, DOI TEXT, Edition TEXT, EndPage TEXT, Evaluation TEXT, EvaluationFormatted TEXT, EvaluationIsComplex BOOL NOT NULL CONSTRAINT DF_Reference_EvaluationIsComplex DEFAULT false, EvaluationSourceTextFormat INT NOT NULL CONSTRAINT DF_Reference_EvaluationSourceTextFormat DEFAULT 0, HasLabel1 BOOL NOT NULL CONSTRAINT DF_Reference_HasLabel1 DEFAULT false, HasLabel2 BOOL NOT NULL CONSTRAINT DF_Reference_HasLabel2 DEFAULT false, ISBN TEXT, [Language] TEXT, Notes TEXT, [Number] TEXT, NumberOfVolumes TEXT, OnlineAddress TEXT, OriginalCheckedBy TEXT, OriginalPublication TEXT, PageCount TEXT, PageCountNumeralSystem INT NOT NULL CONSTRAINT DF_Reference_PageCountNumeralSystem DEFAULT 0, PageRangeNumberingType INT NOT NULL CONSTRAINT DF_Reference_PageRangeNumberingType DEFAULT 0, PageRangeNumeralSystem INT NOT NULL CONSTRAINT DF_Reference_PageRangeNumeralSystem DEFAULT 0, ParallelTitle  TEXT, PeriodicalID GUID, PlaceOfPublication TEXT, Price TEXT, PubMedID TEXT, Rating INT NOT NULL CONSTRAINT DF_Reference_Rating DEFAULT 0 CONSTRAINT CK_Reference_Rating CHECK (Rating >= 0 AND Rating <=5), ReferenceType TEXT, SequenceNumber INT, SeriesTitleID GUID, ShortTitle TEXT, ShortTitleUpdateType INT NOT NULL CONSTRAINT DF_Reference_ShortTitleUpdateType DEFAULT 0, SourceOfBibliographicInformation TEXT, SpecificField1 TEXT, SpecificField2 TEXT, SpecificField3 TEXT, SpecificField4 TEXT, SpecificField5 TEXT, SpecificField6 TEXT, SpecificField7 TEXT, StartPage TEXT, StorageMedium TEXT, Subtitle TEXT, SubtitleTagged TEXT, TableOfContents TEXT, TableOfContentsFormatted TEXT, TableOfContentsIsComplex BOOL NOT NULL CONSTRAINT DF_Reference_TableOfContentsIsComplex DEFAULT false, TableOfContentsSourceTextFormat INT NOT NULL CONSTRAINT DF_Reference_TableOfContentsSourceTextFormat DEFAULT 0, TextLinks TEXT, Title TEXT, TitleTagged TEXT,TitleInOtherLanguages TEXT, TitleSupplement TEXT, TitleSupplementTagged TEXT, TranslatedTitle TEXT, UniformTitle TEXT, [Volume] TEXT, [Year] TEXT, ReservedData TEXT, RecordVersion LONG NOT NULL CONSTRAINT Reference_RecordVersion DEFAULT 0)";
						await command.ExecuteNonQueryAsync();

						// The INSERT lists the 86 columns in exactly the order of the SELECT
						// below; the bracketed names [Date], [Language], [Number], [Volume] and
						// [Year] appear the same way in both.
						command.CommandText = "INSERT INTO Reference2(ID,  CreatedBy,  CreatedOn,  ModifiedBy,  ModifiedOn,  Abstract, AbstractFormatted, AbstractIsComplex, AbstractSourceTextFormat, AccessDate, Additions, BibTeXKey, CitationKey, CitationKeyUpdateType, CoverPath, CustomField1, CustomField2, CustomField3, CustomField4, CustomField5, CustomField6, CustomField7, CustomField8, CustomField9, [Date], Date2, DefaultLocationID, DOI, Edition, EndPage, Evaluation, EvaluationFormatted, EvaluationIsComplex, EvaluationSourceTextFormat, HasLabel1, HasLabel2, ISBN, [Language], Notes, [Number], NumberOfVolumes, OnlineAddress, OriginalCheckedBy, OriginalPublication, PageCount, PageCountNumeralSystem, PageRangeNumberingType, PageRangeNumeralSystem, ParallelTitle, PeriodicalID, PlaceOfPublication, Price, PubMedID, Rating, ReferenceType, SequenceNumber, SeriesTitleID, ShortTitle, ShortTitleUpdateType, SourceOfBibliographicInformation, SpecificField1, SpecificField2, SpecificField3, SpecificField4, SpecificField5, SpecificField6, SpecificField7, StartPage, StorageMedium, Subtitle, SubtitleTagged, TableOfContents, TableOfContentsFormatted, TableOfContentsIsComplex, TableOfContentsSourceTextFormat, TextLinks, Title, TitleTagged, TitleInOtherLanguages, TitleSupplement, TitleSupplementTagged, TranslatedTitle, UniformTitle, [Volume], [Year], ReservedData) VALUES (@ID, @CreatedBy, @CreatedOn, @ModifiedBy, @ModifiedOn, @Abstract, @AbstractFormatted, @AbstractIsComplex, @AbstractSourceTextFormat, @AccessDate, @Additions, @BibTeXKey, @CitationKey, @CitationKeyUpdateType, @CoverPath, @CustomField1, @CustomField2, @CustomField3, @CustomField4, @CustomField5, @CustomField6, @CustomField7, @CustomField8, @CustomField9, @Date, @Date2, @DefaultLocationID, @DOI, @Edition, @EndPage, @Evaluation, @EvaluationFormatted, @EvaluationIsComplex, @EvaluationSourceTextFormat, @HasLabel1, @HasLabel2, @ISBN, @Language, @Notes, @Number, @NumberOfVolumes, @OnlineAddress, @OriginalCheckedBy, @OriginalPublication, @PageCount, @PageCountNumeralSystem, @PageRangeNumberingType, @PageRangeNumeralSystem, @ParallelTitle, @PeriodicalID, @PlaceOfPublication, @Price, @PubMedID, @Rating, @ReferenceType, @SequenceNumber, @SeriesTitleID, @ShortTitle, @ShortTitleUpdateType, @SourceOfBibliographicInformation, @SpecificField1, @SpecificField2, @SpecificField3, @SpecificField4, @SpecificField5, @SpecificField6, @SpecificField7, @StartPage, @StorageMedium, @Subtitle, @SubtitleTagged, @TableOfContents, @TableOfContentsFormatted, @TableOfContentsIsComplex, @TableOfContentsSourceTextFormat, @TextLinks, @Title, @TitleTagged, @TitleInOtherLanguages, @TitleSupplement, @TitleSupplementTagged, @TranslatedTitle, @UniformTitle, @Volume, @Year, @ReservedData)";
						command.Parameters.Clear();
						// The first 23 parameters reuse older locals with unrelated names, for
						// example password is @ID, text is @CitationKeyUpdateType and startPage is
						// @CoverPath. From customField9 onward, each new local is named after its
						// own column.
						password = DatabaseTool.AddParameterWithValue(command, "@ID");
						roleId = DatabaseTool.AddParameterWithValue(command, "@CreatedBy");
						modifiedOn = DatabaseTool.AddParameterWithValue(command, "@CreatedOn");
						modifiedBy = DatabaseTool.AddParameterWithValue(command, "@ModifiedBy");
						createdBy = DatabaseTool.AddParameterWithValue(command, "@ModifiedOn");
						quotationIndex = DatabaseTool.AddParameterWithValue(command, "@Abstract");
						passiveEntityPages = DatabaseTool.AddParameterWithValue(command, "@AbstractFormatted");
						relationType = DatabaseTool.AddParameterWithValue(command, "@AbstractIsComplex");
						email = DatabaseTool.AddParameterWithValue(command, "@AbstractSourceTextFormat");
						textFormatted = DatabaseTool.AddParameterWithValue(command, "@AccessDate");
						sqlReservedData = DatabaseTool.AddParameterWithValue(command, "@Additions");
						textSourceTextFormat = DatabaseTool.AddParameterWithValue(command, "@BibTeXKey");
						textIsComplex = DatabaseTool.AddParameterWithValue(command, "@CitationKey");
						text = DatabaseTool.AddParameterWithValue(command, "@CitationKeyUpdateType");
						startPage = DatabaseTool.AddParameterWithValue(command, "@CoverPath");
						referenceID = DatabaseTool.AddParameterWithValue(command, "@CustomField1");
						quotationType = DatabaseTool.AddParameterWithValue(command, "@CustomField2");
						passiveEntityID = DatabaseTool.AddParameterWithValue(command, "@CustomField3");
						passiveEntityName = DatabaseTool.AddParameterWithValue(command, "@CustomField4");
						id = DatabaseTool.AddParameterWithValue(command, "@CustomField5");
						reservedData = DatabaseTool.AddParameterWithValue(command, "@CustomField6");
						createdOn = DatabaseTool.AddParameterWithValue(command, "@CustomField7");
						sqlText = DatabaseTool.AddParameterWithValue(command, "@CustomField8");
						var customField9 = DatabaseTool.AddParameterWithValue(command, "@CustomField9");
						var date = DatabaseTool.AddParameterWithValue(command, "@Date");
						var date2 = DatabaseTool.AddParameterWithValue(command, "@Date2");
						var defaultLocationID = DatabaseTool.AddParameterWithValue(command, "@DefaultLocationID");
						var dOI = DatabaseTool.AddParameterWithValue(command, "@DOI");
						var edition = DatabaseTool.AddParameterWithValue(command, "@Edition");
						var endPage = DatabaseTool.AddParameterWithValue(command, "@EndPage");
						var evaluation = DatabaseTool.AddParameterWithValue(command, "@Evaluation");
						var evaluationFormatted = DatabaseTool.AddParameterWithValue(command, "@EvaluationFormatted");
						var evaluationIsComplex = DatabaseTool.AddParameterWithValue(command, "@EvaluationIsComplex");
						var evaluationSourceTextFormat = DatabaseTool.AddParameterWithValue(command, "@EvaluationSourceTextFormat");
						var hasLabel1 = DatabaseTool.AddParameterWithValue(command, "@HasLabel1");
						var hasLabel2 = DatabaseTool.AddParameterWithValue(command, "@HasLabel2");
						var iSBN = DatabaseTool.AddParameterWithValue(command, "@ISBN");
						var language = DatabaseTool.AddParameterWithValue(command, "@Language");
						var notes = DatabaseTool.AddParameterWithValue(command, "@Notes");
						var number = DatabaseTool.AddParameterWithValue(command, "@Number");
						var numberOfVolumes = DatabaseTool.AddParameterWithValue(command, "@NumberOfVolumes");
						var onlineAddress = DatabaseTool.AddParameterWithValue(command, "@OnlineAddress");
						var originalCheckedBy = DatabaseTool.AddParameterWithValue(command, "@OriginalCheckedBy");
						var originalPublication = DatabaseTool.AddParameterWithValue(command, "@OriginalPublication");
						var pageCount = DatabaseTool.AddParameterWithValue(command, "@PageCount");
						var pageCountNumeralSystem = DatabaseTool.AddParameterWithValue(command, "@PageCountNumeralSystem");
						var pageRangeNumberingType = DatabaseTool.AddParameterWithValue(command, "@PageRangeNumberingType");
						var pageRangeNumeralSystem = DatabaseTool.AddParameterWithValue(command, "@PageRangeNumeralSystem");
						var parallelTitle = DatabaseTool.AddParameterWithValue(command, "@ParallelTitle");
						var periodicalID = DatabaseTool.AddParameterWithValue(command, "@PeriodicalID");
						var placeOfPublication = DatabaseTool.AddParameterWithValue(command, "@PlaceOfPublication");
						var price = DatabaseTool.AddParameterWithValue(command, "@Price");
						var pubMedID = DatabaseTool.AddParameterWithValue(command, "@PubMedID");
						var rating = DatabaseTool.AddParameterWithValue(command, "@Rating");
						var referenceType = DatabaseTool.AddParameterWithValue(command, "@ReferenceType");
						var sequenceNumber = DatabaseTool.AddParameterWithValue(command, "@SequenceNumber");
						var seriesTitleID = DatabaseTool.AddParameterWithValue(command, "@SeriesTitleID");
						var shortTitle = DatabaseTool.AddParameterWithValue(command, "@ShortTitle");
						var shortTitleUpdateType = DatabaseTool.AddParameterWithValue(command, "@ShortTitleUpdateType");
						var sourceOfBibliographicInformation = DatabaseTool.AddParameterWithValue(command, "@SourceOfBibliographicInformation");
						var specificField1 = DatabaseTool.AddParameterWithValue(command, "@SpecificField1");
						var specificField2 = DatabaseTool.AddParameterWithValue(command, "@SpecificField2");
						var specificField3 = DatabaseTool.AddParameterWithValue(command, "@SpecificField3");
						var specificField4 = DatabaseTool.AddParameterWithValue(command, "@SpecificField4");
						var specificField5 = DatabaseTool.AddParameterWithValue(command, "@SpecificField5");
						var specificField6 = DatabaseTool.AddParameterWithValue(command, "@SpecificField6");
						var specificField7 = DatabaseTool.AddParameterWithValue(command, "@SpecificField7");
						// The local is named referenceStartPage because startPage already exists
						// in this scope and is bound to @CoverPath here; C# does not allow a
						// second local with the same name.
						var referenceStartPage = DatabaseTool.AddParameterWithValue(command, "@StartPage");
						var storageMedium = DatabaseTool.AddParameterWithValue(command, "@StorageMedium");
						var subtitle = DatabaseTool.AddParameterWithValue(command, "@Subtitle");
						var subtitleTagged = DatabaseTool.AddParameterWithValue(command, "@SubtitleTagged");
						var tableOfContents = DatabaseTool.AddParameterWithValue(command, "@TableOfContents");
						var tableOfContentsFormatted = DatabaseTool.AddParameterWithValue(command, "@TableOfContentsFormatted");
						var tableOfContentsIsComplex = DatabaseTool.AddParameterWithValue(command, "@TableOfContentsIsComplex");
						var tableOfContentsSourceTextFormat = DatabaseTool.AddParameterWithValue(command, "@TableOfContentsSourceTextFormat");
						var textLinks = DatabaseTool.AddParameterWithValue(command, "@TextLinks");
						// title, declared in the Person section, is reassigned here to @Title.
						title = DatabaseTool.AddParameterWithValue(command, "@Title");
						var titleTagged = DatabaseTool.AddParameterWithValue(command, "@TitleTagged");
						var titleInOtherLanguages = DatabaseTool.AddParameterWithValue(command, "@TitleInOtherLanguages");
						var titleSupplement = DatabaseTool.AddParameterWithValue(command, "@TitleSupplement");
						var titleSupplementTagged = DatabaseTool.AddParameterWithValue(command, "@TitleSupplementTagged");
						var translatedTitle = DatabaseTool.AddParameterWithValue(command, "@TranslatedTitle");
						var uniformTitle = DatabaseTool.AddParameterWithValue(command, "@UniformTitle");
						var volume = DatabaseTool.AddParameterWithValue(command, "@Volume");
						var year = DatabaseTool.AddParameterWithValue(command, "@Year");
						// referenceReservedData is a separate local because reservedData and
						// sqlReservedData are both already bound to other parameters in this
						// section.
						var referenceReservedData = DatabaseTool.AddParameterWithValue(command, "@ReservedData");
						// Reader indexes 0 to 85 follow this list. Worked positions: 13 is
						// CitationKeyUpdateType, 26 DefaultLocationID, 49 PeriodicalID, 53 Rating
						// and 56 SeriesTitleID. Inserting a column anywhere in the list shifts
						// every index after it.
						commandRead.CommandText = "SELECT ID, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn, Abstract, AbstractFormatted, AbstractIsComplex, AbstractSourceTextFormat, AccessDate, Additions, BibTeXKey, CitationKey, CitationKeyUpdateType, CoverPath, CustomField1, CustomField2, CustomField3, CustomField4, CustomField5, CustomField6, CustomField7, CustomField8, CustomField9, [Date], Date2, DefaultLocationID, DOI, Edition, EndPage, Evaluation, EvaluationFormatted, EvaluationIsComplex, EvaluationSourceTextFormat, HasLabel1, HasLabel2, ISBN, [Language], Notes, [Number], NumberOfVolumes, OnlineAddress, OriginalCheckedBy, OriginalPublication, PageCount, PageCountNumeralSystem, PageRangeNumberingType, PageRangeNumeralSystem, ParallelTitle, PeriodicalID, PlaceOfPublication, Price, PubMedID, Rating, ReferenceType, SequenceNumber, SeriesTitleID, ShortTitle, ShortTitleUpdateType, SourceOfBibliographicInformation, SpecificField1, SpecificField2, SpecificField3, SpecificField4, SpecificField5, SpecificField6, SpecificField7, StartPage, StorageMedium, Subtitle, SubtitleTagged, TableOfContents, TableOfContentsFormatted, TableOfContentsIsComplex, TableOfContentsSourceTextFormat, TextLinks, Title, TitleTagged, TitleInOtherLanguages, TitleSupplement, TitleSupplementTagged, TranslatedTitle, UniformTitle, [Volume], [Year], ReservedData FROM Reference";
						using (var dataReader = commandRead.ExecuteReader())
						{
							while (dataReader.Read())
							{
								// The reference ID is converted without a null check, as in every
								// entity table.
								password.Value = ConvertStringToGuidSafe(dataReader.GetString(0));
								roleId.Value = dataReader.IsDBNull(1) ? DBNull.Value : (object)dataReader.GetString(1);
								modifiedOn.Value = dataReader.IsDBNull(2) ? DBNull.Value : (object)dataReader.GetDateTime(2);
								modifiedBy.Value = dataReader.IsDBNull(3) ? DBNull.Value : (object)dataReader.GetString(3);
								createdBy.Value = dataReader.IsDBNull(4) ? DBNull.Value : (object)dataReader.GetDateTime(4);
								quotationIndex.Value = dataReader.IsDBNull(5) ? DBNull.Value : (object)dataReader.GetString(5);
								passiveEntityPages.Value = dataReader.IsDBNull(6) ? DBNull.Value : (object)dataReader.GetString(6);
								// AbstractIsComplex and AbstractSourceTextFormat are NOT NULL in
								// Reference2 but are passed as DBNull when the old value is NULL,
								// which the constraint rejects.
								relationType.Value = dataReader.IsDBNull(7) ? DBNull.Value : (object)dataReader.GetBoolean(7);
								email.Value = dataReader.IsDBNull(8) ? DBNull.Value : (object)dataReader.GetInt32(8);
								textFormatted.Value = dataReader.IsDBNull(9) ? DBNull.Value : (object)dataReader.GetString(9);
								sqlReservedData.Value = dataReader.IsDBNull(10) ? DBNull.Value : (object)dataReader.GetString(10);
								textSourceTextFormat.Value = dataReader.IsDBNull(11) ? DBNull.Value : (object)dataReader.GetString(11);
								textIsComplex.Value = dataReader.IsDBNull(12) ? DBNull.Value : (object)dataReader.GetString(12);
								// CitationKeyUpdateType is read with GetInt32 and no IsDBNull
								// check, unlike its neighbours, so every copied row supplies an
								// integer to this NOT NULL column.
								text.Value = dataReader.GetInt32(13);
								startPage.Value = dataReader.IsDBNull(14) ? DBNull.Value : (object)dataReader.GetString(14);
								referenceID.Value = dataReader.IsDBNull(15) ? DBNull.Value : (object)dataReader.GetString(15);
								quotationType.Value = dataReader.IsDBNull(16) ? DBNull.Value : (object)dataReader.GetString(16);
								passiveEntityID.Value = dataReader.IsDBNull(17) ? DBNull.Value : (object)dataReader.GetString(17);
								passiveEntityName.Value = dataReader.IsDBNull(18) ? DBNull.Value : (object)dataReader.GetString(18);
								id.Value = dataReader.IsDBNull(19) ? DBNull.Value : (object)dataReader.GetString(19);
								reservedData.Value = dataReader.IsDBNull(20) ? DBNull.Value : (object)dataReader.GetString(20);
								createdOn.Value = dataReader.IsDBNull(21) ? DBNull.Value : (object)dataReader.GetString(21);
								sqlText.Value = dataReader.IsDBNull(22) ? DBNull.Value : (object)dataReader.GetString(22);
								customField9.Value = dataReader.IsDBNull(23) ? DBNull.Value : (object)dataReader.GetString(23);
								date.Value = dataReader.IsDBNull(24) ? DBNull.Value : (object)dataReader.GetString(24);
								date2.Value = dataReader.IsDBNull(25) ? DBNull.Value : (object)dataReader.GetString(25);
								// DefaultLocationID is converted when present, so it is in the
								// same form as the Location IDs it refers to.
								defaultLocationID.Value = dataReader.IsDBNull(26) ? DBNull.Value : (object)ConvertStringToGuidSafe(dataReader.GetString(26));
								dOI.Value = dataReader.IsDBNull(27) ? DBNull.Value : (object)dataReader.GetString(27);
								edition.Value = dataReader.IsDBNull(28) ? DBNull.Value : (object)dataReader.GetString(28);
								endPage.Value = dataReader.IsDBNull(29) ? DBNull.Value : (object)dataReader.GetString(29);
								evaluation.Value = dataReader.IsDBNull(30) ? DBNull.Value : (object)dataReader.GetString(30);
								evaluationFormatted.Value = dataReader.IsDBNull(31) ? DBNull.Value : (object)dataReader.GetString(31);
								// The evaluation flags and HasLabel1 and HasLabel2 are read as
								// booleans when present; each of these columns is NOT NULL in the
								// new table.
								evaluationIsComplex.Value = dataReader.IsDBNull(32) ? DBNull.Value : (object)dataReader.GetBoolean(32);
								evaluationSourceTextFormat.Value = dataReader.IsDBNull(33) ? DBNull.Value : (object)dataReader.GetInt32(33);
								hasLabel1.Value = dataReader.IsDBNull(34) ? DBNull.Value : (object)dataReader.GetBoolean(34);
								hasLabel2.Value = dataReader.IsDBNull(35) ? DBNull.Value : (object)dataReader.GetBoolean(35);
								iSBN.Value = dataReader.IsDBNull(36) ? DBNull.Value : (object)dataReader.GetString(36);
								language.Value = dataReader.IsDBNull(37) ? DBNull.Value : (object)dataReader.GetString(37);
								notes.Value = dataReader.IsDBNull(38) ? DBNull.Value : (object)dataReader.GetString(38);
								number.Value = dataReader.IsDBNull(39) ? DBNull.Value : (object)dataReader.GetString(39);
								numberOfVolumes.Value = dataReader.IsDBNull(40) ? DBNull.Value : (object)dataReader.GetString(40);
								onlineAddress.Value = dataReader.IsDBNull(41) ? DBNull.Value : (object)dataReader.GetString(41);
								originalCheckedBy.Value = dataReader.IsDBNull(42) ? DBNull.Value : (object)dataReader.GetString(42);
								originalPublication.Value = dataReader.IsDBNull(43) ? DBNull.Value : (object)dataReader.GetString(43);
								pageCount.Value = dataReader.IsDBNull(44) ? DBNull.Value : (object)dataReader.GetString(44);
								pageCountNumeralSystem.Value = dataReader.IsDBNull(45) ? DBNull.Value : (object)dataReader.GetInt32(45);
								pageRangeNumberingType.Value = dataReader.IsDBNull(46) ? DBNull.Value : (object)dataReader.GetInt32(46);
								pageRangeNumeralSystem.Value = dataReader.IsDBNull(47) ? DBNull.Value : (object)dataReader.GetInt32(47);
								parallelTitle.Value = dataReader.IsDBNull(48) ? DBNull.Value : (object)dataReader.GetString(48);
								// PeriodicalID is converted when present.
								// Periodical_CascadeDeleteAndSetNull later sets this column to
								// NULL by matching it against the deleted periodical's ID.
								periodicalID.Value = dataReader.IsDBNull(49) ? DBNull.Value : (object)ConvertStringToGuidSafe(dataReader.GetString(49));
								placeOfPublication.Value = dataReader.IsDBNull(50) ? DBNull.Value : (object)dataReader.GetString(50);
								price.Value = dataReader.IsDBNull(51) ? DBNull.Value : (object)dataReader.GetString(51);
								pubMedID.Value = dataReader.IsDBNull(52) ? DBNull.Value : (object)dataReader.GetString(52);
								// Rating is read as a 32-bit integer. The CHECK on the new column
								// accepts 0 to 5, and the NOT NULL constraint rejects the DBNull
								// passed for an old NULL.
								rating.Value = dataReader.IsDBNull(53) ? DBNull.Value : (object)dataReader.GetInt32(53);
								referenceType.Value = dataReader.IsDBNull(54) ? DBNull.Value : (object)dataReader.GetString(54);
								// SequenceNumber is a nullable INT and is indexed as
								// IDX_SequenceNumber once the tables are in place.
								sequenceNumber.Value = dataReader.IsDBNull(55) ? DBNull.Value : (object)dataReader.GetInt32(55);
								// SeriesTitleID is converted when present.
								// SeriesTitle_CascadeDeleteAndSetNull later clears it on
								// references whose series title is deleted.
								seriesTitleID.Value = dataReader.IsDBNull(56) ? DBNull.Value : (object)ConvertStringToGuidSafe(dataReader.GetString(56));
								shortTitle.Value = dataReader.IsDBNull(57) ? DBNull.Value : (object)dataReader.GetString(57);
								shortTitleUpdateType.Value = dataReader.IsDBNull(58) ? DBNull.Value : (object)dataReader.GetInt32(58);
								sourceOfBibliographicInformation.Value = dataReader.IsDBNull(59) ? DBNull.Value : (object)dataReader.GetString(59);
								specificField1.Value = dataReader.IsDBNull(60) ? DBNull.Value : (object)dataReader.GetString(60);
								specificField2.Value = dataReader.IsDBNull(61) ? DBNull.Value : (object)dataReader.GetString(61);
								specificField3.Value = dataReader.IsDBNull(62) ? DBNull.Value : (object)dataReader.GetString(62);
								specificField4.Value = dataReader.IsDBNull(63) ? DBNull.Value : (object)dataReader.GetString(63);
								specificField5.Value = dataReader.IsDBNull(64) ? DBNull.Value : (object)dataReader.GetString(64);
								specificField6.Value = dataReader.IsDBNull(65) ? DBNull.Value : (object)dataReader.GetString(65);
								specificField7.Value = dataReader.IsDBNull(66) ? DBNull.Value : (object)dataReader.GetString(66);
								referenceStartPage.Value = dataReader.IsDBNull(67) ? DBNull.Value : (object)dataReader.GetString(67);
								storageMedium.Value = dataReader.IsDBNull(68) ? DBNull.Value : (object)dataReader.GetString(68);
								subtitle.Value = dataReader.IsDBNull(69) ? DBNull.Value : (object)dataReader.GetString(69);
								subtitleTagged.Value = dataReader.IsDBNull(70) ? DBNull.Value : (object)dataReader.GetString(70);
								tableOfContents.Value = dataReader.IsDBNull(71) ? DBNull.Value : (object)dataReader.GetString(71);
								tableOfContentsFormatted.Value = dataReader.IsDBNull(72) ? DBNull.Value : (object)dataReader.GetString(72);
								// TableOfContentsIsComplex and TableOfContentsSourceTextFormat
								// follow the same pattern as the abstract and evaluation pairs:
								// typed when present, DBNull otherwise, into NOT NULL columns.
								tableOfContentsIsComplex.Value = dataReader.IsDBNull(73) ? DBNull.Value : (object)dataReader.GetBoolean(73);
								tableOfContentsSourceTextFormat.Value = dataReader.IsDBNull(74) ? DBNull.Value : (object)dataReader.GetInt32(74);
								textLinks.Value = dataReader.IsDBNull(75) ? DBNull.Value : (object)dataReader.GetString(75);
								title.Value = dataReader.IsDBNull(76) ? DBNull.Value : (object)dataReader.GetString(76);
								titleTagged.Value = dataReader.IsDBNull(77) ? DBNull.Value : (object)dataReader.GetString(77);
								titleInOtherLanguages.Value = dataReader.IsDBNull(78) ? DBNull.Value : (object)dataReader.GetString(78);
								titleSupplement.Value = dataReader.IsDBNull(79) ? DBNull.Value : (object)dataReader.GetString(79);
								titleSupplementTagged.Value = dataReader.IsDBNull(80) ? DBNull.Value : (object)dataReader.GetString(80);
								translatedTitle.Value = dataReader.IsDBNull(81) ? DBNull.Value : (object)dataReader.GetString(81);
								uniformTitle.Value = dataReader.IsDBNull(82) ? DBNull.Value : (object)dataReader.GetString(82);
								volume.Value = dataReader.IsDBNull(83) ? DBNull.Value : (object)dataReader.GetString(83);
								year.Value = dataReader.IsDBNull(84) ? DBNull.Value : (object)dataReader.GetString(84);
								// ReservedData, at index 85, is the last column, so its index
								// equals the column count minus one.
								referenceReservedData.Value = dataReader.IsDBNull(85) ? DBNull.Value : (object)dataReader.GetString(85);
								await command.ExecuteNonQueryAsync();
							}
						}

						// The swap bracket is as before.
						triggerText = await RedirectTriggers(command, "Reference", CancellationToken.None);
						command.CommandText = "DROP TABLE Reference";
						await command.ExecuteNonQueryAsync();
						command.CommandText = "ALTER TABLE Reference2 RENAME TO [Reference]";
						await command.ExecuteNonQueryAsync();
						await RedirectTriggersRestore(command, triggerText, CancellationToken.None);

						#endregion

						#region [ReferenceAuthor]

						// The key (ReferenceID, PersonID, Index) lets one person appear twice on a
						// reference at different positions, such as (R, P, 0) and (R, P, 2), while
						// a repeated triple fails and rolls back. Because SQLite allows NULL in
						// non-integer primary key columns and treats NULLs as distinct, two rows
						// (R, P, NULL) are both accepted.
						command.CommandText = "CREATE TABLE ReferenceAuthor2 (ReferenceID GUID, PersonID GUID, [Index] INT, PRIMARY KEY (ReferenceID, PersonID, [Index]))";
						await command.ExecuteNonQueryAsync();
						command.CommandText = "INSERT INTO ReferenceAuthor2 (ReferenceID, PersonID, [Index]) VALUES (@ReferenceID, @PersonID, @Index)";
						command.Parameters.Clear();
						// Mapping: referenceReservedData is @ReferenceID, year @PersonID and
						// volume @Index.
						referenceReservedData = DatabaseTool.AddParameterWithValue(command, "@ReferenceID");
						year = DatabaseTool.AddParameterWithValue(command, "@PersonID");
						volume = DatabaseTool.AddParameterWithValue(command, "@Index");
						commandRead.CommandText = "SELECT ReferenceID, PersonID, [Index] FROM ReferenceAuthor";
						using (var dataReader = commandRead.ExecuteReader())
						{
							while (dataReader.Read())
							{
								// Both ID columns are converted without null checks; Index keeps
								// NULL as NULL.
								referenceReservedData.Value = ConvertStringToGuidSafe(dataReader.GetString(0));
								year.Value = ConvertStringToGuidSafe(dataReader.GetString(1));
								volume.Value = dataReader.IsDBNull(2) ? DBNull.Value : (object)dataReader.GetInt32(2);
								await command.ExecuteNonQueryAsync();
							}
						}

						// The swap bracket is as before.
						triggerText = await RedirectTriggers(command, "ReferenceAuthor", CancellationToken.None);
						command.CommandText = "DROP TABLE ReferenceAuthor";
						await command.ExecuteNonQueryAsync();
						command.CommandText = "ALTER TABLE ReferenceAuthor2 RENAME TO [ReferenceAuthor]";
						await command.ExecuteNonQueryAsync();
						await RedirectTriggersRestore(command, triggerText, CancellationToken.None);

						#endregion

						#region [ReferenceCategory]

						// The key (ReferenceID, CategoryID) allows each category once per
						// reference; a repeated pair fails the insert.
						command.CommandText = "CREATE TABLE ReferenceCategory2 (ReferenceID GUID, CategoryID GUID, PRIMARY KEY (ReferenceID, CategoryID))";
						await command.ExecuteNonQueryAsync();
						command.CommandText = "INSERT INTO ReferenceCategory2 (ReferenceID, CategoryID) VALUES (@ReferenceID, @CategoryID)";
						command.Parameters.Clear();
						// Mapping: volume is @ReferenceID and year @CategoryID.
						volume = DatabaseTool.AddParameterWithValue(command, "@ReferenceID");
						year = DatabaseTool.AddParameterWithValue(command, "@CategoryID");

						commandRead.CommandText = "SELECT ReferenceID, CategoryID FROM ReferenceCategory";
						using (var dataReader = commandRead.ExecuteReader())
						{
							while (dataReader.Read())
							{
								// Both columns are converted, and neither has a null check.
								volume.Value = ConvertStringToGuidSafe(dataReader.GetString(0));
								year.Value = ConvertStringToGuidSafe(dataReader.GetString(1));
								await command.ExecuteNonQueryAsync();
							}
						}

						// The swap bracket is as before.
						triggerText = await RedirectTriggers(command, "ReferenceCategory", CancellationToken.None);
						command.CommandText = "DROP TABLE ReferenceCategory";
						await command.ExecuteNonQueryAsync();
						command.CommandText = "ALTER TABLE ReferenceCategory2 RENAME TO [ReferenceCategory]";
						await command.ExecuteNonQueryAsync();
						await RedirectTriggersRestore(command, triggerText, CancellationToken.None);

						#endregion

						#region [ReferenceCollaborator]

						// ReferenceCollaborator2 has the same layout and key as ReferenceAuthor2.
						// Its INSERT text is assigned on the same line as the CREATE's execution.
						command.CommandText = "CREATE TABLE ReferenceCollaborator2 (ReferenceID GUID, PersonID GUID, [Index] INT, PRIMARY KEY (ReferenceID, PersonID, [Index]))";
						await command.ExecuteNonQueryAsync(); command.CommandText = "INSERT INTO ReferenceCollaborator2 (ReferenceID, PersonID, [Index]) VALUES (@ReferenceID, @PersonID, @Index)";
						command.Parameters.Clear();
						// Mapping: year is @ReferenceID, volume @PersonID and
						// referenceReservedData @Index.
						year = DatabaseTool.AddParameterWithValue(command, "@ReferenceID");
						volume = DatabaseTool.AddParameterWithValue(command, "@PersonID");
						referenceReservedData = DatabaseTool.AddParameterWithValue(command, "@Index");
						commandRead.CommandText = "SELECT ReferenceID, PersonID, [Index] FROM ReferenceCollaborator";
						using (var dataReader = commandRead.ExecuteReader())
						{
							while (dataReader.Read())
							{
								// Both IDs are converted without null checks; Index may be NULL.
								year.Value = ConvertStringToGuidSafe(dataReader.GetString(0));
								volume.Value = ConvertStringToGuidSafe(dataReader.GetString(1));
								referenceReservedData.Value = dataReader.IsDBNull(2) ? DBNull.Value : (object)dataReader.GetInt32(2);
								await command.ExecuteNonQueryAsync();
							}
						}

						// The swap bracket is as before.
						triggerText = await RedirectTriggers(command, "ReferenceCollaborator", CancellationToken.None);
						command.CommandText = "DROP TABLE ReferenceCollaborator";
						await command.ExecuteNonQueryAsync();
						command.CommandText = "ALTER TABLE ReferenceCollaborator2 RENAME TO [ReferenceCollaborator]";
						await command.ExecuteNonQueryAsync();
						await RedirectTriggersRestore(command, triggerText, CancellationToken.None);

						#endregion

						#region [ReferenceEditor]

						// ReferenceEditor2 repeats the author layout and key, and again the INSERT
						// text shares a line with the CREATE's execution.
						command.CommandText = "CREATE TABLE ReferenceEditor2 (ReferenceID GUID, PersonID GUID, [Index] INT, PRIMARY KEY (ReferenceID, PersonID, [Index]))";
						await command.ExecuteNonQueryAsync(); command.CommandText = "INSERT INTO ReferenceEditor2 (ReferenceID, PersonID, [Index]) VALUES (@ReferenceID, @PersonID, @Index)";
						command.Parameters.Clear();
						// Mapping: referenceReservedData is @ReferenceID, year @PersonID and
						// volume @Index.
						referenceReservedData = DatabaseTool.AddParameterWithValue(command, "@ReferenceID");
						year = DatabaseTool.AddParameterWithValue(command, "@PersonID");
						volume = DatabaseTool.AddParameterWithValue(command, "@Index");
						commandRead.CommandText = "SELECT ReferenceID, PersonID, [Index] FROM ReferenceEditor";
						using (var dataReader = commandRead.ExecuteReader())
						{
							while (dataReader.Read())
							{
								// Both IDs are converted without null checks; Index may be NULL.
								referenceReservedData.Value = ConvertStringToGuidSafe(dataReader.GetString(0));
								year.Value = ConvertStringToGuidSafe(dataReader.GetString(1));
								volume.Value = dataReader.IsDBNull(2) ? DBNull.Value : (object)dataReader.GetInt32(2);
								await command.ExecuteNonQueryAsync();
							}
						}

						// The swap bracket is as before.
						triggerText = await RedirectTriggers(command, "ReferenceEditor", CancellationToken.None);
						command.CommandText = "DROP TABLE ReferenceEditor";
						await command.ExecuteNonQueryAsync();
						command.CommandText = "ALTER TABLE ReferenceEditor2 RENAME TO [ReferenceEditor]";
						await command.ExecuteNonQueryAsync();
						await RedirectTriggersRestore(command, triggerText, CancellationToken.None);

						#endregion

						#region [ReferenceOrganization]

						// ReferenceOrganization2 also uses PersonID, with the same three-column
						// key as the author table.
						command.CommandText = "CREATE TABLE ReferenceOrganization2 (ReferenceID GUID, PersonID GUID, [Index] INT, PRIMARY KEY (ReferenceID, PersonID, [Index]))";
						await command.ExecuteNonQueryAsync();
						command.CommandText = "INSERT INTO ReferenceOrganization2 (ReferenceID, PersonID, [Index]) VALUES (@ReferenceID, @PersonID, @Index)";
						command.Parameters.Clear();
						// Mapping: year is @ReferenceID, volume @PersonID and
						// referenceReservedData @Index.
						year = DatabaseTool.AddParameterWithValue(command, "@ReferenceID");
						volume = DatabaseTool.AddParameterWithValue(command, "@PersonID");
						referenceReservedData = DatabaseTool.AddParameterWithValue(command, "@Index");
						commandRead.CommandText = "SELECT ReferenceID, PersonID, [Index] FROM ReferenceOrganization";
						using (var dataReader = commandRead.ExecuteReader())
						{
							while (dataReader.Read())
							{
								// Both IDs are converted without null checks; Index may be NULL.
								year.Value = ConvertStringToGuidSafe(dataReader.GetString(0));
								volume.Value = ConvertStringToGuidSafe(dataReader.GetString(1));
								referenceReservedData.Value = dataReader.IsDBNull(2) ? DBNull.Value : (object)dataReader.GetInt32(2);
								await command.ExecuteNonQueryAsync();
							}
						}

						// The swap bracket is as before.
						triggerText = await RedirectTriggers(command, "ReferenceOrganization", CancellationToken.None);
						command.CommandText = "DROP TABLE ReferenceOrganization";
						await command.ExecuteNonQueryAsync();
						command.CommandText = "ALTER TABLE ReferenceOrganization2 RENAME TO [ReferenceOrganization]";
						await command.ExecuteNonQueryAsync();
						await RedirectTriggersRestore(command, triggerText, CancellationToken.None);

						#endregion

						#region [ReferenceKeyword]

						// Unlike the person link tables, the key (ReferenceID, KeywordID) leaves
						// Index out. A keyword can be attached to a reference only once: old rows
						// (R, K, 0) and (R, K, 1) would fail on the second insert.
						command.CommandText = "CREATE TABLE ReferenceKeyword2 (ReferenceID GUID, KeywordID GUID, [Index] INT, PRIMARY KEY (ReferenceID, KeywordID))";
						await command.ExecuteNonQueryAsync();
						command.CommandText = "INSERT INTO ReferenceKeyword2 (ReferenceID, KeywordID, [Index]) VALUES (@ReferenceID, @KeywordID, @Index)";
						command.Parameters.Clear();
						// Mapping: referenceReservedData is @ReferenceID, volume @KeywordID and
						// year @Index.
						referenceReservedData = DatabaseTool.AddParameterWithValue(command, "@ReferenceID");
						volume = DatabaseTool.AddParameterWithValue(command, "@KeywordID");
						year = DatabaseTool.AddParameterWithValue(command, "@Index");
						commandRead.CommandText = "SELECT ReferenceID, KeywordID, [Index] FROM ReferenceKeyword";
						using (var dataReader = commandRead.ExecuteReader())
						{
							while (dataReader.Read())
							{
								// Both IDs are converted without null checks; Index may be NULL.
								referenceReservedData.Value = ConvertStringToGuidSafe(dataReader.GetString(0));
								volume.Value = ConvertStringToGuidSafe(dataReader.GetString(1));
								year.Value = dataReader.IsDBNull(2) ? DBNull.Value : (object)dataReader.GetInt32(2);
								await command.ExecuteNonQueryAsync();
							}
						}

						// The swap bracket is as before.
						triggerText = await RedirectTriggers(command, "ReferenceKeyword", CancellationToken.None);
						command.CommandText = "DROP TABLE ReferenceKeyword";
						await command.ExecuteNonQueryAsync();
						command.CommandText = "ALTER TABLE ReferenceKeyword2 RENAME TO [ReferenceKeyword]";
						await command.ExecuteNonQueryAsync();
						await RedirectTriggersRestore(command, triggerText, CancellationToken.None);

						#endregion

						#region [ReferenceOthersInvolved]

						// ReferenceOthersInvolved2 follows the author layout, with the
						// three-column key.
						command.CommandText = "CREATE TABLE ReferenceOthersInvolved2 (ReferenceID GUID, PersonID GUID, [Index] INT, PRIMARY KEY (ReferenceID, PersonID, [Index]))";
						await command.ExecuteNonQueryAsync();
						command.CommandText = "INSERT INTO ReferenceOthersInvolved2 (ReferenceID, PersonID, [Index]) VALUES (@ReferenceID, @PersonID, @Index)";
						command.Parameters.Clear();
						// Mapping: year is @ReferenceID, volume @PersonID and
						// referenceReservedData @Index.
						year = DatabaseTool.AddParameterWithValue(command, "@ReferenceID");
						volume = DatabaseTool.AddParameterWithValue(command, "@PersonID");
						referenceReservedData = DatabaseTool.AddParameterWithValue(command, "@Index");
						commandRead.CommandText = "SELECT ReferenceID, PersonID, [Index] FROM ReferenceOthersInvolved";
						using (var dataReader = commandRead.ExecuteReader())
						{
							while (dataReader.Read())
							{
								// Both IDs are converted without null checks; Index may be NULL.
								year.Value = ConvertStringToGuidSafe(dataReader.GetString(0));
								volume.Value = ConvertStringToGuidSafe(dataReader.GetString(1));
								referenceReservedData.Value = dataReader.IsDBNull(2) ? DBNull.Value : (object)dataReader.GetInt32(2);
								await command.ExecuteNonQueryAsync();
							}
						}

						// The swap bracket is as before.
						triggerText = await RedirectTriggers(command, "ReferenceOthersInvolved", CancellationToken.None);
						command.CommandText = "DROP TABLE ReferenceOthersInvolved";
						await command.ExecuteNonQueryAsync();
						command.CommandText = "ALTER TABLE ReferenceOthersInvolved2 RENAME TO [ReferenceOthersInvolved]";
						await command.ExecuteNonQueryAsync();
						await RedirectTriggersRestore(command, triggerText, CancellationToken.None);

						#endregion

						#region [ReferencePublisher]

						// Like ReferenceKeyword2, the key (ReferenceID, PublisherID) excludes
						// Index, so each publisher appears once per reference.
						command.CommandText = "CREATE TABLE ReferencePublisher2 (ReferenceID GUID, PublisherID GUID, [Index] INT, PRIMARY KEY (ReferenceID, PublisherID))";
						await command.ExecuteNonQueryAsync();
						command.CommandText = "INSERT INTO ReferencePublisher2 (ReferenceID, PublisherID, [Index]) VALUES (@ReferenceID, @PublisherID, @Index)";
						command.Parameters.Clear();
						// Mapping: referenceReservedData is @ReferenceID, volume @PublisherID and
						// year @Index.
						referenceReservedData = DatabaseTool.AddParameterWithValue(command, "@ReferenceID");
						volume = DatabaseTool.AddParameterWithValue(command, "@PublisherID");
						year = DatabaseTool.AddParameterWithValue(command, "@Index");
						commandRead.CommandText = "SELECT ReferenceID, PublisherID, [Index] FROM ReferencePublisher";
						using (var dataReader = commandRead.ExecuteReader())
						{
							while (dataReader.Read())
							{
								// Both IDs are converted without null checks; Index may be NULL.
								referenceReservedData.Value = ConvertStringToGuidSafe(dataReader.GetString(0));
								volume.Value = ConvertStringToGuidSafe(dataReader.GetString(1));
								year.Value = dataReader.IsDBNull(2) ? DBNull.Value : (object)dataReader.GetInt32(2);
								await command.ExecuteNonQueryAsync();
							}
						}

						// The swap bracket is as before.
						triggerText = await RedirectTriggers(command, "ReferencePublisher", CancellationToken.None);
						command.CommandText = "DROP TABLE ReferencePublisher";
						await command.ExecuteNonQueryAsync();
						command.CommandText = "ALTER TABLE ReferencePublisher2 RENAME TO [ReferencePublisher]";
						await command.ExecuteNonQueryAsync();
						await RedirectTriggersRestore(command, triggerText, CancellationToken.None);

						#endregion

						#region [ReferenceReference]

						// ReferenceReference2 stores ordered parent–child pairs with no index
						// column. (A, B) and (B, A) are distinct keys, and a repeated pair fails.
						command.CommandText = "CREATE TABLE ReferenceReference2 (ParentReferenceID GUID, ChildReferenceID GUID, PRIMARY KEY (ParentReferenceID, ChildReferenceID))";
						await command.ExecuteNonQueryAsync();
						command.CommandText = "INSERT INTO ReferenceReference2 (ParentReferenceID, ChildReferenceID) VALUES (@ParentReferenceID, @ChildReferenceID)";
						command.Parameters.Clear();
						// Mapping: year is @ParentReferenceID and volume @ChildReferenceID.
						year = DatabaseTool.AddParameterWithValue(command, "@ParentReferenceID");
						volume = DatabaseTool.AddParameterWithValue(command, "@ChildReferenceID");
						commandRead.CommandText = "SELECT ParentReferenceID, ChildReferenceID FROM ReferenceReference";
						using (var dataReader = commandRead.ExecuteReader())
						{
							while (dataReader.Read())
							{
								// Both columns are converted without null checks.
								year.Value = ConvertStringToGuidSafe(dataReader.GetString(0));
								volume.Value = ConvertStringToGuidSafe(dataReader.GetString(1));
								await command.ExecuteNonQueryAsync();
							}
						}

						// The swap bracket is as before.
						triggerText = await RedirectTriggers(command, "ReferenceReference", CancellationToken.None);
						command.CommandText = "DROP TABLE ReferenceReference";
						await command.ExecuteNonQueryAsync();
						command.CommandText = "ALTER TABLE ReferenceReference2 RENAME TO [ReferenceReference]";
						await command.ExecuteNonQueryAsync();
						await RedirectTriggersRestore(command, triggerText, CancellationToken.None);

						#endregion

						#region [SeriesTitle]

						// SeriesTitle2 matches Periodical2 except that it has no ISSN column;
						// Protected is again NOT NULL.
						command.CommandText = "CREATE TABLE SeriesTitle2 (ID GUID CONSTRAINT PK_SeriesTitle PRIMARY KEY, CreatedBy TEXT, CreatedByUserId TEXT, CreatedOn DATETIME, ModifiedBy TEXT, ModifiedByUserId TEXT, ModifiedOn DATETIME, [Name] TEXT, Notes TEXT, [Protected] BOOL NOT NULL CONSTRAINT DF_SeriesTitle_Protected DEFAULT false, StandardAbbreviation TEXT, UserAbbreviation1 TEXT, UserAbbreviation2 TEXT, ReservedData TEXT, RecordVersion LONG NOT NULL CONSTRAINT SeriesTitle_RecordVersion DEFAULT 0)";
						await command.ExecuteNonQueryAsync();
						command.CommandText = "INSERT INTO SeriesTitle2(ID,  CreatedBy,  CreatedOn,  ModifiedBy,  ModifiedOn, [Name], Notes, Protected, StandardAbbreviation, UserAbbreviation1, UserAbbreviation2, ReservedData) VALUES (@ID, @CreatedBy, @CreatedOn, @ModifiedBy, @ModifiedOn, @Name, @Notes, @Protected, @StandardAbbreviation, @UserAbbreviation1, @UserAbbreviation2, @ReservedData)";
						command.Parameters.Clear();
						// Mapping, by parameter: volume @ID, year @CreatedBy,
						// referenceReservedData @CreatedOn, uniformTitle @ModifiedBy,
						// translatedTitle @ModifiedOn, titleSupplementTagged @Name,
						// titleSupplement @Notes, titleInOtherLanguages @Protected, titleTagged
						// @StandardAbbreviation, title @UserAbbreviation1, textLinks
						// @UserAbbreviation2 and tableOfContentsSourceTextFormat @ReservedData.
						volume = DatabaseTool.AddParameterWithValue(command, "@ID");
						year = DatabaseTool.AddParameterWithValue(command, "@CreatedBy");
						referenceReservedData = DatabaseTool.AddParameterWithValue(command, "@CreatedOn");
						uniformTitle = DatabaseTool.AddParameterWithValue(command, "@ModifiedBy");
						translatedTitle = DatabaseTool.AddParameterWithValue(command, "@ModifiedOn");
						titleSupplementTagged = DatabaseTool.AddParameterWithValue(command, "@Name");
						titleSupplement = DatabaseTool.AddParameterWithValue(command, "@Notes");
						titleInOtherLanguages = DatabaseTool.AddParameterWithValue(command, "@Protected");
						titleTagged = DatabaseTool.AddParameterWithValue(command, "@StandardAbbreviation");
						title = DatabaseTool.AddParameterWithValue(command, "@UserAbbreviation1");
						textLinks = DatabaseTool.AddParameterWithValue(command, "@UserAbbreviation2");
						tableOfContentsSourceTextFormat = DatabaseTool.AddParameterWithValue(command, "@ReservedData");
						commandRead.CommandText = "SELECT ID, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn, [Name], Notes, Protected, StandardAbbreviation, UserAbbreviation1, UserAbbreviation2, ReservedData FROM SeriesTitle";
						using (var dataReader = commandRead.ExecuteReader())
						{
							while (dataReader.Read())
							{
								volume.Value = ConvertStringToGuidSafe(dataReader.GetString(0));
								year.Value = dataReader.IsDBNull(1) ? DBNull.Value : (object)dataReader.GetString(1);
								referenceReservedData.Value = dataReader.IsDBNull(2) ? DBNull.Value : (object)dataReader.GetDateTime(2);
								uniformTitle.Value = dataReader.IsDBNull(3) ? DBNull.Value : (object)dataReader.GetString(3);
								translatedTitle.Value = dataReader.IsDBNull(4) ? DBNull.Value : (object)dataReader.GetDateTime(4);
								titleSupplementTagged.Value = dataReader.IsDBNull(5) ? DBNull.Value : (object)dataReader.GetString(5);
								titleSupplement.Value = dataReader.IsDBNull(6) ? DBNull.Value : (object)dataReader.GetString(6);
								// Protected, at index 7, is read as a boolean with no null check
								// for the NOT NULL column.
								titleInOtherLanguages.Value = dataReader.GetBoolean(7);
								titleTagged.Value = dataReader.IsDBNull(8) ? DBNull.Value : (object)dataReader.GetString(8);
								title.Value = dataReader.IsDBNull(9) ? DBNull.Value : (object)dataReader.GetString(9);
								textLinks.Value = dataReader.IsDBNull(10) ? DBNull.Value : (object)dataReader.GetString(10);
								tableOfContentsSourceTextFormat.Value = dataReader.IsDBNull(11) ? DBNull.Value : (object)dataReader.GetString(11);
								await command.ExecuteNonQueryAsync();
							}
						}

						// The swap bracket is as before.
						triggerText = await RedirectTriggers(command, "SeriesTitle", CancellationToken.None);
						command.CommandText = "DROP TABLE SeriesTitle";
						await command.ExecuteNonQueryAsync();
						command.CommandText = "ALTER TABLE SeriesTitle2 RENAME TO [SeriesTitle]";
						await command.ExecuteNonQueryAsync();
						await RedirectTriggersRestore(command, triggerText, CancellationToken.None);

						#endregion

						#region [SeriesTitleEditor]

						// SeriesTitleEditor2 uses the three-column key of the reference person
						// tables, keyed on SeriesTitleID instead of ReferenceID.
						command.CommandText = "CREATE TABLE SeriesTitleEditor2 (SeriesTitleID GUID, PersonID GUID, [Index] INT, PRIMARY KEY (SeriesTitleID, PersonID, [Index]))";
						await command.ExecuteNonQueryAsync();
						command.CommandText = "INSERT INTO SeriesTitleEditor2 (SeriesTitleID, PersonID, [Index]) VALUES (@SeriesTitleID, @PersonID, @Index)";
						command.Parameters.Clear();
						// Mapping: tableOfContentsSourceTextFormat is @SeriesTitleID, textLinks
						// @PersonID and title @Index.
						tableOfContentsSourceTextFormat = DatabaseTool.AddParameterWithValue(command, "@SeriesTitleID");
						textLinks = DatabaseTool.AddParameterWithValue(command, "@PersonID");
						title = DatabaseTool.AddParameterWithValue(command, "@Index");
						commandRead.CommandText = "SELECT SeriesTitleID, PersonID, [Index] FROM SeriesTitleEditor";
						using (var dataReader = commandRead.ExecuteReader())
						{
							while (dataReader.Read())
							{
								// Both IDs are converted without null checks; Index may be NULL.
								tableOfContentsSourceTextFormat.Value = ConvertStringToGuidSafe(dataReader.GetString(0));
								textLinks.Value = ConvertStringToGuidSafe(dataReader.GetString(1));
								title.Value = dataReader.IsDBNull(2) ? DBNull.Value : (object)dataReader.GetInt32(2);
								await command.ExecuteNonQueryAsync();
							}
						}

						// The swap bracket is as before.
						triggerText = await RedirectTriggers(command, "SeriesTitleEditor", CancellationToken.None);
						command.CommandText = "DROP TABLE SeriesTitleEditor";
						await command.ExecuteNonQueryAsync();
						command.CommandText = "ALTER TABLE SeriesTitleEditor2 RENAME TO [SeriesTitleEditor]";
						await command.ExecuteNonQueryAsync();
						await RedirectTriggersRestore(command, triggerText, CancellationToken.None);

						#endregion

						#region [TaskItem]

						// TaskItem2 ties a task to a reference through ReferenceID and
						// ReferenceTaskIndex. Importance and State are NOT NULL with DEFAULT 0, so
						// an old NULL passed as DBNull fails the insert; DueDate is a nullable
						// DATETIME.
						command.CommandText = "CREATE TABLE TaskItem2 (ID GUID CONSTRAINT PK_TaskItem PRIMARY KEY, CreatedBy TEXT, CreatedByUserId TEXT, CreatedOn DATETIME, ModifiedBy TEXT, ModifiedByUserId TEXT, ModifiedOn DATETIME, DueDate DATETIME, Importance INT NOT NULL CONSTRAINT DF_TaskItem_Importance DEFAULT 0, Name TEXT, Notes TEXT, ReferenceID GUID, ReferenceTaskIndex INT, [State] INT NOT NULL CONSTRAINT DF_TaskItem_State DEFAULT 0, ReservedData TEXT, RecordVersion LONG NOT NULL CONSTRAINT TaskItem_RecordVersion DEFAULT 0)";
						await command.ExecuteNonQueryAsync();
						command.CommandText = "INSERT INTO TaskItem2(ID,  CreatedBy,  CreatedOn,  ModifiedBy,  ModifiedOn,  DueDate, Importance, Name, Notes, ReferenceID, ReferenceTaskIndex, [State],  ReservedData) VALUES (@ID, @CreatedBy, @CreatedOn, @ModifiedBy, @ModifiedOn, @DueDate, @Importance, @Name, @Notes, @ReferenceID, @ReferenceTaskIndex, @State, @ReservedData)";
						command.Parameters.Clear();
						// Mapping, by parameter: title @ID, textLinks @CreatedBy,
						// tableOfContentsSourceTextFormat @CreatedOn, titleTagged @ModifiedBy,
						// titleInOtherLanguages @ModifiedOn, titleSupplement @DueDate,
						// titleSupplementTagged @Importance, translatedTitle @Name, uniformTitle
						// @Notes, referenceReservedData @ReferenceID, year @ReferenceTaskIndex,
						// volume @State and tableOfContentsIsComplex @ReservedData.
						title = DatabaseTool.AddParameterWithValue(command, "@ID");
						textLinks = DatabaseTool.AddParameterWithValue(command, "@CreatedBy");
						tableOfContentsSourceTextFormat = DatabaseTool.AddParameterWithValue(command, "@CreatedOn");
						titleTagged = DatabaseTool.AddParameterWithValue(command, "@ModifiedBy");
						titleInOtherLanguages = DatabaseTool.AddParameterWithValue(command, "@ModifiedOn");
						titleSupplement = DatabaseTool.AddParameterWithValue(command, "@DueDate");
						titleSupplementTagged = DatabaseTool.AddParameterWithValue(command, "@Importance");
						translatedTitle = DatabaseTool.AddParameterWithValue(command, "@Name");
						uniformTitle = DatabaseTool.AddParameterWithValue(command, "@Notes");
						referenceReservedData = DatabaseTool.AddParameterWithValue(command, "@ReferenceID");
						year = DatabaseTool.AddParameterWithValue(command, "@ReferenceTaskIndex");
						volume = DatabaseTool.AddParameterWithValue(command, "@State");
						tableOfContentsIsComplex = DatabaseTool.AddParameterWithValue(command, "@ReservedData");
						commandRead.CommandText = "SELECT ID, CreatedBy, CreatedOn, ModifiedBy, ModifiedOn, DueDate, Importance, Name, Notes, ReferenceID, ReferenceTaskIndex, [State], ReservedData FROM TaskItem";
						using (var dataReader = commandRead.ExecuteReader())
						{
							while (dataReader.Read())
							{
								title.Value = ConvertStringToGuidSafe(dataReader.GetString(0));
								textLinks.Value = dataReader.IsDBNull(1) ? DBNull.Value : (object)dataReader.GetString(1);
								tableOfContentsSourceTextFormat.Value = dataReader.IsDBNull(2) ? DBNull.Value : (object)dataReader.GetDateTime(2);
								titleTagged.Value = dataReader.IsDBNull(3) ? DBNull.Value : (object)dataReader.GetString(3);
								titleInOtherLanguages.Value = dataReader.IsDBNull(4) ? DBNull.Value : (object)dataReader.GetDateTime(4);
								// DueDate, at index 5, is read with GetDateTime like the audit
								// dates.
								titleSupplement.Value = dataReader.IsDBNull(5) ? DBNull.Value : (object)dataReader.GetDateTime(5);
								titleSupplementTagged.Value = dataReader.IsDBNull(6) ? DBNull.Value : (object)dataReader.GetInt32(6);
								translatedTitle.Value = dataReader.IsDBNull(7) ? DBNull.Value : (object)dataReader.GetString(7);
								uniformTitle.Value = dataReader.IsDBNull(8) ? DBNull.Value : (object)dataReader.GetString(8);
								// ReferenceID is converted when present. Reference_CascadeDelete
								// later deletes tasks by this column.
								referenceReservedData.Value = dataReader.IsDBNull(9) ? DBNull.Value : (object)ConvertStringToGuidSafe(dataReader.GetString(9));
								year.Value = dataReader.IsDBNull(10) ? DBNull.Value : (object)dataReader.GetInt32(10);
								volume.Value = dataReader.IsDBNull(11) ? DBNull.Value : (object)dataReader.GetInt32(11);
								tableOfContentsIsComplex.Value = dataReader.IsDBNull(12) ? DBNull.Value : (object)dataReader.GetString(12);
								await command.ExecuteNonQueryAsync();
							}
						}

						// This is the last table swap; the reader command is disposed right after,
						// and index and trigger creation follow on command alone.
						triggerText = await RedirectTriggers(command, "TaskItem", CancellationToken.None);
						command.CommandText = "DROP TABLE TaskItem";
						await command.ExecuteNonQueryAsync();
						command.CommandText = "ALTER TABLE TaskItem2 RENAME TO [TaskItem]";
						await command.ExecuteNonQueryAsync();
						await RedirectTriggersRestore(command, triggerText, CancellationToken.None);

						#endregion
						}
					#region [Indexes]

					// The indexes are created only after every table carries its final name,
					// because each statement names the final table. Each index is built once over
					// the finished data rather than updated during the row-by-row inserts. None
					// uses IF NOT EXISTS, so an index name still in use would throw and roll back
					// the whole conversion.
					command.CommandText = "CREATE INDEX [IDX_Category_RecordVersion] ON [Category] ([RecordVersion])";
					await command.ExecuteNonQueryAsync();

					// Covers lookups by parent, ordered by Index, in CategoryCategory.
					command.CommandText = "CREATE INDEX [IDX_Category_ParentCategory] ON [CategoryCategory]([ParentCategoryID], [Index])";
					await command.ExecuteNonQueryAsync();
					// These three indexes are built on the CitaviInternal table just recreated
					// empty.
					command.CommandText = "CREATE INDEX [IDX_CITAVIINTERNAL_Info1] ON [CitaviInternal]([Info1])";
					await command.ExecuteNonQueryAsync();
					command.CommandText = "CREATE INDEX [IDX_CITAVIINTERNAL_Info2] ON [CitaviInternal]([Info2])";
					await command.ExecuteNonQueryAsync();
					command.CommandText = "CREATE INDEX [IDX_CITAVIINTERNAL_RecordVersion] ON [CitaviInternal]([RecordVersion])";
					await command.ExecuteNonQueryAsync();
					command.CommandText = "CREATE INDEX [IDX_EntityLink_RecordVersion] ON [EntityLink] ([RecordVersion])";
					await command.ExecuteNonQueryAsync();
					command.CommandText = "CREATE INDEX [IDX_Keyword_RecordVersion] ON [Keyword] ([RecordVersion])";
					await command.ExecuteNonQueryAsync();
					// Indexes knowledge items by reference and then QuotationIndex.
					command.CommandText = "CREATE INDEX [IDX_KnowledgeItem_Reference] ON [KnowledgeItem]([ReferenceID], [QuotationIndex])";
					await command.ExecuteNonQueryAsync();
					command.CommandText = "CREATE INDEX [IDX_KnowledgeItem_RecordVersion] ON [KnowledgeItem] ([RecordVersion])";
					await command.ExecuteNonQueryAsync();
					command.CommandText = "CREATE INDEX [IDX_KnowledgeItemCategory_CategoryKnowledgeItem] ON [KnowledgeItemCategory]([CategoryID], [KnowledgeItemID])";
					await command.ExecuteNonQueryAsync();
					command.CommandText = "CREATE INDEX [IDX_KnowledgeItemCategory_CategoryKnowledgeItemIndex] ON [KnowledgeItemCategory]([CategoryID], [KnowledgeItemIndex])";
					await command.ExecuteNonQueryAsync();
					command.CommandText = "CREATE INDEX [IDX_KnowledgeItemCategory_KnowledgeItem] ON [KnowledgeItemCategory]([KnowledgeItemID])";
					await command.ExecuteNonQueryAsync();
					command.CommandText = "CREATE INDEX [IDX_KnowledgeItemCategory_Category] ON [KnowledgeItemCategory] ([CategoryID])";
					await command.ExecuteNonQueryAsync();
					command.CommandText = "CREATE INDEX [IDX_KnowledgeItemKeyword_KnowledgeItemKeyword] ON [KnowledgeItemKeyword]([KnowledgeItemID], [KeywordID])";
					await command.ExecuteNonQueryAsync();
					command.CommandText = "CREATE INDEX [IDX_KnowledgeItemKeyword_KnowledgeItemKeywordIndex] ON [KnowledgeItemKeyword]([KnowledgeItemID], [KeywordIndex])";
					await command.ExecuteNonQueryAsync();
					command.CommandText = "CREATE INDEX [IDX_KnowledgeItemKeyword_KeywordKnowledgeItemIndex] ON [KnowledgeItemKeyword]([KeywordID], [KnowledgeItemIndex])";
					await command.ExecuteNonQueryAsync();
					command.CommandText = "CREATE INDEX [IDX_KnowledgeItemKeyword_Keyword] ON [KnowledgeItemKeyword] ([KeywordID])";
					await command.ExecuteNonQueryAsync();
					command.CommandText = "CREATE INDEX [IDX_Library_RecordVersion] ON [Library] ([RecordVersion])";
					await command.ExecuteNonQueryAsync();
					// Location gets separate indexes on ReferenceID and LibraryID, the two columns
					// the Reference and Library triggers search.
					command.CommandText = "CREATE INDEX [IDX_Location_Reference] ON [Location]([ReferenceID])";
					await command.ExecuteNonQueryAsync();
					command.CommandText = "CREATE INDEX [IDX_Location_Library] ON [Location] ([LibraryID])";
					await command.ExecuteNonQueryAsync();
					command.CommandText = "CREATE INDEX [IDX_Location_RecordVersion] ON [Location] ([RecordVersion])";
					await command.ExecuteNonQueryAsync();
					command.CommandText = "CREATE INDEX [IDX_Periodical_RecordVersion] ON [Periodical] ([RecordVersion])";
					await command.ExecuteNonQueryAsync();
					command.CommandText = "CREATE INDEX [IDX_Person_RecordVersion] ON [Person] ([RecordVersion])";
					await command.ExecuteNonQueryAsync();
					command.CommandText = "CREATE INDEX [IDX_Publisher_RecordVersion] ON [Publisher] ([RecordVersion])";
					await command.ExecuteNonQueryAsync();
					// The Reference indexes cover ID, SequenceNumber, PeriodicalID, SeriesTitleID
					// and RecordVersion; the periodical and series title columns are the ones the
					// SetNull triggers update.
					command.CommandText = "CREATE INDEX [IDX_Reference_ID] ON [Reference] ([ID])";
					await command.ExecuteNonQueryAsync();
					command.CommandText = "CREATE INDEX [IDX_SequenceNumber] ON [Reference] ([SequenceNumber])";
					await command.ExecuteNonQueryAsync();
					command.CommandText = "CREATE INDEX [IDX_Reference_Periodical] ON [Reference] ([PeriodicalID])";
					await command.ExecuteNonQueryAsync();
					command.CommandText = "CREATE INDEX [IDX_Reference_SeriesTitle] ON [Reference] ([SeriesTitleID])";
					await command.ExecuteNonQueryAsync();
					command.CommandText = "CREATE INDEX [IDX_Reference_RecordVersion] ON [Reference] ([RecordVersion])";
					await command.ExecuteNonQueryAsync();
					// Each reference person table gets a (ReferenceID, Index) index and a PersonID
					// index; Person_CascadeDelete searches the PersonID column of each table.
					command.CommandText = "CREATE INDEX [IDX_ReferenceAuthor_ReferenceIndex] ON [ReferenceAuthor] ([ReferenceID], [Index])";
					await command.ExecuteNonQueryAsync();
					command.CommandText = "CREATE INDEX [IDX_ReferenceAuthor_Person] ON [ReferenceAuthor] ([PersonID])";
					await command.ExecuteNonQueryAsync();
					command.CommandText = "CREATE INDEX [IDX_ReferenceCategory_Reference] ON [ReferenceCategory]([ReferenceID])";
					await command.ExecuteNonQueryAsync();
					command.CommandText = "CREATE INDEX [IDX_ReferenceCategory_Category] ON [ReferenceCategory] ([CategoryID])";
					await command.ExecuteNonQueryAsync();
					command.CommandText = "CREATE INDEX [IDX_ReferenceCollaborator_ReferenceIndex] ON [ReferenceCollaborator]([ReferenceID], [Index])";
					await command.ExecuteNonQueryAsync();
					command.CommandText = "CREATE INDEX [IDX_ReferenceCollaborator_Person] ON [ReferenceCollaborator] ([PersonID])";
					await command.ExecuteNonQueryAsync();
					command.CommandText = "CREATE INDEX [IDX_ReferenceEditor_ReferenceIndex] ON [ReferenceEditor]([ReferenceID], [Index])";
					await command.ExecuteNonQueryAsync();
					command.CommandText = "CREATE INDEX [IDX_ReferenceEditor_Person] ON [ReferenceEditor] ([PersonID])";
					await command.ExecuteNonQueryAsync();
					command.CommandText = "CREATE INDEX [IDX_ReferenceOrganization_ReferenceIndex] ON [ReferenceOrganization]([ReferenceID], [Index])";
					await command.ExecuteNonQueryAsync();
					command.CommandText = "CREATE INDEX [IDX_ReferenceOrganization_Person] ON [ReferenceOrganization] ([PersonID])";
					await command.ExecuteNonQueryAsync();
					command.CommandText = "CREATE INDEX [IDX_ReferenceKeyword_ReferenceIndex] ON [ReferenceKeyword]([ReferenceID], [Index])";
					await command.ExecuteNonQueryAsync();
					command.CommandText = "CREATE INDEX [IDX_ReferenceKeyword_Keyword] ON [ReferenceKeyword] ([KeywordID])";
					await command.ExecuteNonQueryAsync();
					command.CommandText = "CREATE INDEX [IDX_ReferenceOthersInvolved_ReferenceIndex] ON [ReferenceOthersInvolved]([ReferenceID], [Index])";
					await command.ExecuteNonQueryAsync();
					command.CommandText = "CREATE INDEX [IDX_ReferenceOthersInvolved_Person] ON [ReferenceOthersInvolved] ([PersonID])";
					await command.ExecuteNonQueryAsync();
					command.CommandText = "CREATE INDEX [IDX_ReferencePublisher_ReferenceIndex] ON [ReferencePublisher]([ReferenceID], [Index])";
					await command.ExecuteNonQueryAsync();
					command.CommandText = "CREATE INDEX [IDX_ReferenceKeyword_Publisher] ON [ReferencePublisher] ([PublisherID])";
					await command.ExecuteNonQueryAsync();
					command.CommandText = "CREATE INDEX [IDX_SeriesTitle_RecordVersion] ON [SeriesTitle] ([RecordVersion])";
					await command.ExecuteNonQueryAsync();
					// TaskItem is indexed by (ReferenceID, ReferenceTaskIndex), besides
					// RecordVersion.
					command.CommandText = "CREATE INDEX [IDX_TaskItem_Reference] ON [TaskItem]([ReferenceID], [ReferenceTaskIndex])";
					await command.ExecuteNonQueryAsync();
					command.CommandText = "CREATE INDEX [IDX_TaskItem_RecordVersion] ON [TaskItem] ([RecordVersion])";
					await command.ExecuteNonQueryAsync();

					#endregion

					#region [Triggers]

					// HasAccountTable is asked again, so Account's trigger is created only when
					// the table exists at this point.
					if (await HasAccountTable(command))
					{
						// Each trigger is first dropped by name with IF EXISTS. This lets the
						// CREATE succeed whether or not RedirectTriggersRestore or the old schema
						// left a trigger of that name behind.
						command.CommandText = "DROP TRIGGER IF EXISTS Account_CascadeDelete";
						await command.ExecuteNonQueryAsync();

						// After an Account row is deleted, every EntityLink row naming its ID on
						// either side is deleted.
						command.CommandText = "CREATE TRIGGER Account_CascadeDelete AFTER DELETE ON Account FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE ActiveEntityID = OLD.ID; DELETE FROM EntityLink WHERE PassiveEntityID = OLD.ID; END;";
						await command.ExecuteNonQueryAsync();
					}

					command.CommandText = "DROP TRIGGER IF EXISTS Category_CascadeDelete";
					await command.ExecuteNonQueryAsync();

					// Deleting category C removes its entity links, its KnowledgeItemCategory and
					// ReferenceCategory rows, and every CategoryCategory row where C is parent or
					// child. The subcategories themselves stay in Category; only their link to C
					// is removed.
					command.CommandText = "CREATE TRIGGER Category_CascadeDelete AFTER DELETE ON Category FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE ActiveEntityID = OLD.ID; DELETE FROM EntityLink WHERE PassiveEntityID = OLD.ID; DELETE FROM KnowledgeItemCategory WHERE CategoryID = OLD.ID; DELETE FROM ReferenceCategory WHERE CategoryID = OLD.ID; DELETE FROM CategoryCategory WHERE ParentCategoryID = OLD.ID OR SubcategoryID = OLD.ID; END;";
					await command.ExecuteNonQueryAsync();

					command.CommandText = "DROP TRIGGER IF EXISTS Keyword_CascadeDelete";
					await command.ExecuteNonQueryAsync();

					// Deleting a keyword removes its entity links and its rows in ReferenceKeyword
					// and KnowledgeItemKeyword.
					command.CommandText = "CREATE TRIGGER Keyword_CascadeDelete AFTER DELETE ON Keyword FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE ActiveEntityID = OLD.ID; DELETE FROM EntityLink WHERE PassiveEntityID = OLD.ID; DELETE FROM ReferenceKeyword WHERE KeywordID = OLD.ID; DELETE FROM KnowledgeItemKeyword WHERE KeywordID = OLD.ID; END;";
					await command.ExecuteNonQueryAsync();

					// Both KnowledgeItem trigger names are dropped, but only
					// KnowledgeItem_CascadeDelete is created again, so no trigger named
					// KnowledgeItem_CascadeDeleteAndSetNull exists afterwards.
					command.CommandText = "DROP TRIGGER IF EXISTS KnowledgeItem_CascadeDelete";
					await command.ExecuteNonQueryAsync();

					command.CommandText = "DROP TRIGGER IF EXISTS KnowledgeItem_CascadeDeleteAndSetNull";
					await command.ExecuteNonQueryAsync();

					// Deleting a knowledge item removes its entity links and its category and
					// keyword link rows.
					command.CommandText = "CREATE TRIGGER KnowledgeItem_CascadeDelete AFTER DELETE ON KnowledgeItem FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE ActiveEntityID = OLD.ID; DELETE FROM EntityLink WHERE PassiveEntityID = OLD.ID; DELETE FROM KnowledgeItemCategory WHERE KnowledgeItemID = OLD.ID; DELETE FROM KnowledgeItemKeyword WHERE KnowledgeItemID = OLD.ID; END;";
					await command.ExecuteNonQueryAsync();

					command.CommandText = "DROP TRIGGER IF EXISTS Library_CascadeDeleteAndSetNull";
					await command.ExecuteNonQueryAsync();

					// Deleting a library removes its entity links and sets LibraryID to NULL on
					// its locations, which remain in Location rather than being deleted.
					command.CommandText = "CREATE TRIGGER Library_CascadeDeleteAndSetNull AFTER DELETE ON Library FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE ActiveEntityID = OLD.ID; DELETE FROM EntityLink WHERE PassiveEntityID = OLD.ID; UPDATE Location SET LibraryID = NULL WHERE LibraryID = OLD.ID; END;";
					await command.ExecuteNonQueryAsync();

					command.CommandText = "DROP TRIGGER IF EXISTS Location_CascadeDelete";
					await command.ExecuteNonQueryAsync();

					// Deleting a location removes only the entity links that name it.
					command.CommandText = "CREATE TRIGGER Location_CascadeDelete AFTER DELETE ON Location FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE ActiveEntityID = OLD.ID; DELETE FROM EntityLink WHERE PassiveEntityID = OLD.ID; END;";
					await command.ExecuteNonQueryAsync();

					command.CommandText = "DROP TRIGGER IF EXISTS Periodical_CascadeDeleteAndSetNull";
					await command.ExecuteNonQueryAsync();

					// Deleting a periodical removes its entity links and sets PeriodicalID to NULL
					// on the references that used it; those references stay.
					command.CommandText = "CREATE TRIGGER Periodical_CascadeDeleteAndSetNull AFTER DELETE ON Periodical FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE ActiveEntityID = OLD.ID; DELETE FROM EntityLink WHERE PassiveEntityID = OLD.ID; UPDATE Reference SET PeriodicalID = NULL WHERE PeriodicalID = OLD.ID; END;";
					await command.ExecuteNonQueryAsync();

					command.CommandText = "DROP TRIGGER IF EXISTS Person_CascadeDelete";
					await command.ExecuteNonQueryAsync();

					// Deleting a person removes its entity links and its rows in the five
					// reference person tables and in SeriesTitleEditor; the references and series
					// titles themselves stay.
					command.CommandText = "CREATE TRIGGER Person_CascadeDelete AFTER DELETE ON Person FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE ActiveEntityID = OLD.ID; DELETE FROM EntityLink WHERE PassiveEntityID = OLD.ID; DELETE FROM ReferenceAuthor WHERE PersonID = OLD.ID; DELETE FROM ReferenceCollaborator WHERE PersonID = OLD.ID; DELETE FROM ReferenceEditor WHERE PersonID = OLD.ID; DELETE FROM ReferenceOrganization WHERE PersonID = OLD.ID; DELETE FROM ReferenceOthersInvolved WHERE PersonID = OLD.ID; DELETE FROM SeriesTitleEditor WHERE PersonID = OLD.ID; END;";
					await command.ExecuteNonQueryAsync();

					command.CommandText = "DROP TRIGGER IF EXISTS Publisher_CascadeDelete";
					await command.ExecuteNonQueryAsync();

					// Deleting a publisher removes its entity links and its ReferencePublisher
					// rows.
					command.CommandText = "CREATE TRIGGER Publisher_CascadeDelete AFTER DELETE ON Publisher FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE ActiveEntityID = OLD.ID; DELETE FROM EntityLink WHERE PassiveEntityID = OLD.ID; DELETE FROM ReferencePublisher WHERE PublisherID = OLD.ID; END;";
					await command.ExecuteNonQueryAsync();

					command.CommandText = "DROP TRIGGER IF EXISTS Reference_CascadeDelete";
					await command.ExecuteNonQueryAsync();

					// Deleting a reference removes its entity links, its knowledge items,
					// locations and task items, and its rows in every reference link table.
					// ReferenceReference rows go whether the deleted reference is parent or child,
					// while the other reference of each pair remains.
					command.CommandText = "CREATE TRIGGER Reference_CascadeDelete AFTER DELETE ON Reference FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE ActiveEntityID = OLD.ID; DELETE FROM EntityLink WHERE PassiveEntityID = OLD.ID; DELETE FROM KnowledgeItem WHERE ReferenceID = OLD.ID; DELETE FROM Location WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceAuthor WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceCategory WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceCollaborator WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceEditor WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceKeyword WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceOrganization WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceOthersInvolved WHERE ReferenceID = OLD.ID; DELETE FROM ReferencePublisher WHERE ReferenceID = OLD.ID; DELETE FROM ReferenceReference WHERE ParentReferenceID = OLD.ID OR ChildReferenceID = OLD.ID; DELETE FROM TaskItem WHERE ReferenceID = OLD.ID; END;";
					await command.ExecuteNonQueryAsync();

					// The Role trigger is dropped in every case but recreated only when Account
					// exists, because its body updates Account.
					command.CommandText = "DROP TRIGGER IF EXISTS Role_CascadeDeleteAndSetNull";
					await command.ExecuteNonQueryAsync();

					if (await HasAccountTable(command))
					{
						// Deleting a role removes its entity links and sets RoleID to NULL on the
						// accounts that held it.
						command.CommandText = "CREATE TRIGGER Role_CascadeDeleteAndSetNull AFTER DELETE ON Role FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE ActiveEntityID = OLD.ID; DELETE FROM EntityLink WHERE PassiveEntityID = OLD.ID; UPDATE Account SET RoleID = NULL WHERE RoleID = OLD.ID; END;";
						await command.ExecuteNonQueryAsync();
					}

					command.CommandText = "DROP TRIGGER IF EXISTS SeriesTitle_CascadeDeleteAndSetNull";
					await command.ExecuteNonQueryAsync();

					// Deleting a series title removes its entity links and its SeriesTitleEditor
					// rows, and sets SeriesTitleID to NULL on its references.
					command.CommandText = "CREATE TRIGGER SeriesTitle_CascadeDeleteAndSetNull AFTER DELETE ON SeriesTitle FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE ActiveEntityID = OLD.ID; DELETE FROM EntityLink WHERE PassiveEntityID = OLD.ID; UPDATE Reference SET SeriesTitleID = NULL WHERE SeriesTitleID = OLD.ID; DELETE FROM SeriesTitleEditor WHERE SeriesTitleID = OLD.ID; END;";
					await command.ExecuteNonQueryAsync();

					command.CommandText = "DROP TRIGGER IF EXISTS TaskItem_CascadeDelete";
					await command.ExecuteNonQueryAsync();

					// Deleting a task item removes only the entity links that name it.
					command.CommandText = "CREATE TRIGGER TaskItem_CascadeDelete AFTER DELETE ON TaskItem FOR EACH ROW BEGIN DELETE FROM EntityLink WHERE ActiveEntityID = OLD.ID; DELETE FROM EntityLink WHERE PassiveEntityID = OLD.ID; END;";
					await command.ExecuteNonQueryAsync();

					#endregion

					// Version and ServiceRelease are set on every DBVersion row, as the statement
					// has no WHERE. This is the last statement before Commit, so the file reports
					// 5.1 only when every table, index and trigger step has succeeded.
					command.CommandText = "UPDATE DBVersion SET Version = '5.1', ServiceRelease = 0";
					await command.ExecuteNonQueryAsync();
					}

					// Commit lies inside the try, so an exception thrown by Commit itself also
					// reaches the catch.
					transaction.Commit();
				}
				catch
				{
					// The catch has no exception filter, so every exception type leads to a
					// rollback. throw; then rethrows the same exception with its original stack
					// trace.
					transaction.Rollback();
					throw;
				}
				finally
				{
					// The class is static, so _defectiveGuidStringDictionary is shared by every
					// call. Clearing it in finally means whatever it holds after this run never
					// carries into the next conversion, whether this one committed, rolled back or
					// threw.
					_defectiveGuidStringDictionary.Clear();
				}
			}
		}
	}
}
