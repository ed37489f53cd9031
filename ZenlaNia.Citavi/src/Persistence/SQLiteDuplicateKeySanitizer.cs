/*
 * Merges rows of a SQLite database whose key columns differ only by certain characters or by
 * leading and trailing spaces. Execute goes through a fixed set of tables. For each one it names
 * the columns that form the key and the child and join tables that point to it. It then runs
 * Sanitize once per character pair, followed by Trim. Both methods find the affected rows, rewrite
 * the rows they keep, move references from duplicate rows to the surviving row through
 * ReplaceInOneToNTable and ReplaceInMtoNTable, and then delete the duplicates. Every statement
 * shares one command, so each step resets its text and parameters.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Text;
using System.Threading;

namespace ZenlaNia.Citavi.Persistence
{
	internal class SQLiteDuplicateKeySanitizer
	{
		#region Constructor

		public SQLiteDuplicateKeySanitizer()
		{
			// Each pair maps a character to its replacement, and Execute runs one Sanitize pass
			// per pair, in list order, for every table. The first pair turns a non-breaking space
			// into an ordinary space.
			this._sanitizerPairs = new List<DuplicateKeySanitizerPair>()
			{
				new DuplicateKeySanitizerPair { OldChar = '\u00A0', NewChar = ' ' },
				new DuplicateKeySanitizerPair { OldChar = '‑', NewChar = '‐' },
			};
		}

		#endregion

		private List<DuplicateKeySanitizerPair> _sanitizerPairs;
		/// <summary>
		/// EnsureInitialized builds a new empty list only when the field is null, so after the
		/// constructor it returns the two-pair list set there.
		/// </summary>
		public List<DuplicateKeySanitizerPair> SanitizerPairs => LazyInitializer.EnsureInitialized(ref this._sanitizerPairs);

		#region Methods

		internal void Execute(SQLiteConnection connection)
		{
			using (var command = connection.CreateCommand())
			{
				// keyedColumns holds a table's key columns in comparison order. oneToNTables holds
				// (child table, column referencing this table). mToNTables holds (join table,
				// other side's column, column referencing this table). The same three lists are
				// cleared and refilled for each table.
				var keyedColumns = new List<string>();
				var oneToNTables = new List<(string, string)>();
				var mToNTables = new List<(string, string, string)>();

				// Update Group

				keyedColumns.Clear();
				oneToNTables.Clear();
				mToNTables.Clear();

				keyedColumns.Add("Name");
				mToNTables.Add(("KnowledgeItemGroup", "KnowledgeItemID", "GroupID"));
				mToNTables.Add(("ReferenceGroup", "ReferenceID", "GroupID"));

				foreach (var pair in SanitizerPairs)
					this.Sanitize(command, pair.OldChar, pair.NewChar, "Group", keyedColumns, oneToNTables, mToNTables);

				this.Trim(command, "Group", keyedColumns, oneToNTables, mToNTables);

				// Update Keyword

				keyedColumns.Clear();
				oneToNTables.Clear();
				mToNTables.Clear();

				keyedColumns.Add("Name");
				mToNTables.Add(("KnowledgeItemKeyword", "KnowledgeItemID", "KeywordID"));
				mToNTables.Add(("ReferenceKeyword", "ReferenceID", "KeywordID"));

				foreach (var pair in SanitizerPairs)
					this.Sanitize(command, pair.OldChar, pair.NewChar, "Keyword", keyedColumns, oneToNTables, mToNTables);

				this.Trim(command, "Keyword", keyedColumns, oneToNTables, mToNTables);

				// Update Library

				keyedColumns.Clear();
				oneToNTables.Clear();
				mToNTables.Clear();

				keyedColumns.Add("Abbreviation");
				keyedColumns.Add("Name");
				oneToNTables.Add(("Location", "LibraryID"));

				foreach (var pair in SanitizerPairs)
					this.Sanitize(command, pair.OldChar, pair.NewChar, "Library", keyedColumns, oneToNTables, mToNTables);

				this.Trim(command, "Library", keyedColumns, oneToNTables, mToNTables);

				// Update Periodical

				command.CommandText = "update Periodical set [Name] = ISSN where [Name] is null and [StandardAbbreviation] is null and not [ISSN] is null;";
				command.ExecuteNonQuery();

				keyedColumns.Clear();
				oneToNTables.Clear();
				mToNTables.Clear();

				keyedColumns.Add("StandardAbbreviation");
				keyedColumns.Add("Name");
				oneToNTables.Add(("Reference", "PeriodicalID"));

				foreach (var pair in SanitizerPairs)
					this.Sanitize(command, pair.OldChar, pair.NewChar, "Periodical", keyedColumns, oneToNTables, mToNTables);

				this.Trim(command, "Periodical", keyedColumns, oneToNTables, mToNTables);

				// Update Person

				keyedColumns.Clear();
				oneToNTables.Clear();
				mToNTables.Clear();

				keyedColumns.Add("LastName");
				keyedColumns.Add("FirstName");
				keyedColumns.Add("MiddleName");
				keyedColumns.Add("Abbreviation");
				keyedColumns.Add("Prefix");
				keyedColumns.Add("Suffix");
				mToNTables.Add(("ReferenceAuthor", "ReferenceID", "PersonID"));
				mToNTables.Add(("ReferenceCollaborator", "ReferenceID", "PersonID"));
				mToNTables.Add(("ReferenceEditor", "ReferenceID", "PersonID"));
				mToNTables.Add(("ReferenceOrganization", "ReferenceID", "PersonID"));
				mToNTables.Add(("ReferenceOthersInvolved", "ReferenceID", "PersonID"));
				mToNTables.Add(("SeriesTitleEditor", "SeriesTitleID", "PersonID"));

				foreach (var pair in SanitizerPairs)
					this.Sanitize(command, pair.OldChar, pair.NewChar, "Person", keyedColumns, oneToNTables, mToNTables);

				this.Trim(command, "Person", keyedColumns, oneToNTables, mToNTables);

				// Update Publisher

				keyedColumns.Clear();
				oneToNTables.Clear();
				mToNTables.Clear();

				keyedColumns.Add("Name");
				mToNTables.Add(("ReferencePublisher", "ReferenceID", "PublisherID"));

				foreach (var pair in SanitizerPairs)
					this.Sanitize(command, pair.OldChar, pair.NewChar, "Publisher", keyedColumns, oneToNTables, mToNTables);

				this.Trim(command, "Publisher", keyedColumns, oneToNTables, mToNTables);

				// Update SeriesTitle

				keyedColumns.Clear();
				oneToNTables.Clear();
				mToNTables.Clear();

				keyedColumns.Add("StandardAbbreviation");
				keyedColumns.Add("Name");
				oneToNTables.Add(("Reference", "SeriesTitleID"));
				// SeriesTitleID comes third because SeriesTitle is the table being cleaned here.
				// The Person section lists the same join table with the columns the other way
				// round.
				mToNTables.Add(("SeriesTitleEditor", "PersonID", "SeriesTitleID"));

				foreach (var pair in SanitizerPairs)
					this.Sanitize(command, pair.OldChar, pair.NewChar, "SeriesTitle", keyedColumns, oneToNTables, mToNTables);

				this.Trim(command, "SeriesTitle", keyedColumns, oneToNTables, mToNTables);
			}
		}

		/// <summary>
		/// Finds rows whose key contains oldChar and works out whether the cleaned key already
		/// exists. Rows with a new key are rewritten in place. All other rows are merged into the
		/// matching row: references are moved to it, then the row is deleted.
		/// </summary>
		private void Sanitize(System.Data.Common.DbCommand command, char oldChar, char newChar, string table, List<string> keyedColumns, List<(string table, string mainEntity)> oneToNTables, List<(string table, string mainEntity, string keyedEntity)> mToNTables)
		{
			var mainEntities = new List<(Guid id, List<string> keyValues)>();
			var duplicates = new List<(Guid oldID, Guid newID)>();
			var newKeys = new List<Guid>();

			var keyedColumnsSelect = new StringBuilder();
			var keyedColumnsWhere = new StringBuilder();

			foreach (var column in keyedColumns)
			{
				keyedColumnsSelect.Append($", [{column}]");
				// A row is selected when any key column contains the character. glob matches
				// case-sensitively and without wildcards inside the character.
				keyedColumnsWhere.Append($" OR [{column}] glob '*{oldChar}*'");
			}

			// Substring(2) and Substring(4) strip the leading ", " and " OR ". This needs at least
			// one key column, because Substring on an empty builder throws.
			command.CommandText = $"select ID, {keyedColumnsSelect.ToString().Substring(2)} from [{table}] where {keyedColumnsWhere.ToString().Substring(4)}";

			using (var reader = command.ExecuteReader())
			{
				while (reader.Read())
				{
					var keyValues = new List<string>();

					for (int i = 1; i < reader.FieldCount; i++)
						keyValues.Add(reader[i].ToString());

					mainEntities.Add((reader.GetGuid(0), keyValues));
				}
			}

			var newValues = new Dictionary<string, Guid>();

			foreach (var mainEntity in mainEntities)
			{
				// This in-memory key is lowercased so that two rows in this pass that differ only
				// in letter case map to one entry, in step with the nocase comparison below.
				var newValue = string.Join(" ", mainEntity.keyValues.Select(value => value.Replace(oldChar, newChar).ToLowerInvariant()));
				// Parameters are cleared per row because their number varies with how many key
				// columns are null.
				command.Parameters.Clear();

				keyedColumnsWhere.Clear();

				for (int i = 0; i < mainEntity.keyValues.Count; i++)
				{
					if (string.IsNullOrEmpty(mainEntity.keyValues[i]))
					{
						keyedColumnsWhere.Append($" AND [{keyedColumns[i]}] is null");
					}
					else
					{
						var param = $"@P{i}";
						DatabaseTool.AddParameterWithValue(command, param, mainEntity.keyValues[i].Replace(oldChar, newChar));
						keyedColumnsWhere.Append($" AND [{keyedColumns[i]}] = {param} collate nocase");
					}
				}

				// Substring(5) strips the leading " AND ". The row itself cannot match, because
				// its stored value still holds oldChar.
				command.CommandText = $"select ID from [{table}] where {keyedColumnsWhere.ToString().Substring(5)}";

				using (var reader = command.ExecuteReader())
				{
					if (reader.Read())
					{
						duplicates.Add((mainEntity.id, reader.GetGuid(0)));
					}
					else if (newValues.TryGetValue(newValue, out var newID))
					{
						duplicates.Add((mainEntity.id, newID));
					}
					else
					{
						newKeys.Add(mainEntity.id);
						newValues.Add(newValue, mainEntity.id);
					}
				}
			}

			if (newKeys.Any())
			{
				var keyedColumnsUpdate = new StringBuilder();

				foreach (var column in keyedColumns)
					keyedColumnsUpdate.Append($", [{column}] = replace([{column}], '{oldChar}', '{newChar}')");

				// SQL replace rewrites every key column of each kept row. Columns without oldChar
				// are left unchanged by it.
				command.CommandText = $"update [{table}] set {keyedColumnsUpdate.ToString().Substring(2)} where ID = @ID";

				command.Parameters.Clear();

				var paramID = DatabaseTool.AddParameterWithValue(command, "@ID");

				foreach (var newKey in newKeys)
				{
					// One parameter object is reused, and only its value changes between
					// executions.
					paramID.Value = newKey;
					command.ExecuteNonQuery();
				}
			}

			//one to n
			foreach (var tuple in oneToNTables)
				ReplaceInOneToNTable(command, duplicates, tuple.Item1, tuple.Item2);

			//m to n
			foreach (var tuple in mToNTables)
				ReplaceInMtoNTable(command, duplicates, tuple.Item1, tuple.Item2, tuple.Item3);

			//remaining entities
			if (duplicates.Any())
			{
				// Duplicates are deleted only after all listed references have moved to the
				// surviving ID, so none of those child or join rows still point at a removed row.
				command.CommandText = $"delete from [{table}] where ID = @OldID";

				command.Parameters.Clear();

				var paramOldID = DatabaseTool.AddParameterWithValue(command, "@OldID");

				foreach (var key in duplicates)
				{
					paramOldID.Value = key.oldID;
					command.ExecuteNonQuery();
				}
			}
		}

		/// <summary>
		/// Replaces the CorrespondingKey of m to n relation join tables with the NewKey
		/// </summary>
		private void ReplaceInMtoNTable(System.Data.Common.DbCommand command, List<(Guid oldID, Guid newID)> duplicates, string table, string mainEntity, string keyedEntity)
		{
			// This selects join rows linking an entity to the old ID when that same entity already
			// links to the new ID. Repointing such a row would produce a pair that already exists.
			command.CommandText = $"select [{mainEntity}], [{keyedEntity}] from [{table}] t1 where [{keyedEntity}] = @OldID and exists (select [{mainEntity}] from [{table}] t2 where t2.[{mainEntity}] = t1.[{mainEntity}] and t2.[{keyedEntity}] = @NewID)";
			command.Parameters.Clear();

			var oldIDParam = DatabaseTool.AddParameterWithValue(command, "@OldID");
			var newIDParam = DatabaseTool.AddParameterWithValue(command, "@NewID");

			var mToNRelation = new List<(Guid mainEntityKey, Guid correspondingKey)>();

			foreach (var key in duplicates)
			{
				oldIDParam.Value = key.oldID;
				newIDParam.Value = key.newID;
				using (var reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						mToNRelation.Add((reader.GetGuid(0), reader.GetGuid(1)));
					}
				}
			}

			//remove duplicates from join table
			if (mToNRelation.Any())
			{
				// These colliding rows are removed, so the entity keeps only its existing link to
				// the new ID.
				command.CommandText = $"delete from [{table}] where [{mainEntity}] = @mainEntityID AND [{keyedEntity}] = @keyedEntityID";

				command.Parameters.Clear();

				var mainEntityIdParam = DatabaseTool.AddParameterWithValue(command, "@mainEntityID");
				var keyEntityIdParam = DatabaseTool.AddParameterWithValue(command, "@keyedEntityID");

				foreach (var relation in mToNRelation)
				{
					mainEntityIdParam.Value = relation.mainEntityKey;
					keyEntityIdParam.Value = relation.correspondingKey;
					command.ExecuteNonQuery();
				}
			}

			//update relation to corresponding key
			command.CommandText = $"update [{table}] set [{keyedEntity}] = @NewID where [{keyedEntity}] = @OldID";
			// The remaining old-ID rows are now repointed. The parameters are rebuilt because
			// Clear dropped the earlier ones.
			command.Parameters.Clear();

			oldIDParam = DatabaseTool.AddParameterWithValue(command, "@OldID");
			newIDParam = DatabaseTool.AddParameterWithValue(command, "@NewID");

			foreach (var key in duplicates)
			{
				oldIDParam.Value = key.oldID;
				newIDParam.Value = key.newID;
				// Error code 19 is SQLite's constraint-violation code. Only that failure is
				// swallowed, and any other exception still propagates.
				try
				{
					command.ExecuteNonQuery();
				}
				catch (System.Data.SQLite.SQLiteException ex) when (ex.ErrorCode == 19)
				{
					//Ignore the UNIQUE constraint violated error.
					//If two entries cannot be updated, because of the primary key constraint the conflict is handled by the reader in section "//remove duplicates from join table"
				}
			}
		}

		/// <summary>
		/// Replaces the CorrespondingKey of one to n relation tables with the NewKey
		/// </summary>
		private void ReplaceInOneToNTable(System.Data.Common.DbCommand command, List<(Guid oldID, Guid newID)> duplicates, string table, string keyedEntity)
		{
			// Unlike the join-table case, there is no collision pre-check here. Each duplicate
			// pair runs one update, and an empty list runs nothing.
			command.CommandText = $"update [{table}] set [{keyedEntity}] = @NewID where [{keyedEntity}] = @OldID";

			command.Parameters.Clear();

			var oldIDParam = DatabaseTool.AddParameterWithValue(command, "@OldID");
			var newIDParam = DatabaseTool.AddParameterWithValue(command, "@NewID");

			foreach (var key in duplicates)
			{
				oldIDParam.Value = key.oldID;
				newIDParam.Value = key.newID;
				command.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Works the same way as Sanitize, but targets key values that start or end with a space or
		/// non-breaking space. Removing those characters from both ends is the normalization.
		/// </summary>
		private void Trim(System.Data.Common.DbCommand command, string table, List<string> keyedColumns, List<(string table, string mainEntity)> oneToNTables, List<(string table, string mainEntity, string keyedEntity)> mToNTables)
		{
			var mainEntities = new List<(Guid id, List<string> keyValues)>();
			var duplicates = new List<(Guid oldID, Guid newID)>();
			var newKeys = new List<Guid>();

			var keyedColumnsSelect = new StringBuilder();
			var keyedColumnsWhere = new StringBuilder();

			foreach (var column in keyedColumns)
			{
				keyedColumnsSelect.Append($", [{column}]");
				// Four patterns per column cover a leading or trailing space and a leading or
				// trailing non-breaking space. Any column matching any pattern selects the row.
				keyedColumnsWhere.Append($" OR [{column}] glob '{' '}*' OR [{column}] glob '{'\u00A0'}*' OR [{column}] glob '*{' '}' OR [{column}] glob '*{'\u00A0'}'");
			}

			command.CommandText = $"select ID, {keyedColumnsSelect.ToString().Substring(2)} from [{table}] where {keyedColumnsWhere.ToString().Substring(4)}";

			using (var reader = command.ExecuteReader())
			{
				while (reader.Read())
				{
					var keyValues = new List<string>();

					for (int i = 1; i < reader.FieldCount; i++)
						keyValues.Add(reader[i].ToString());

					mainEntities.Add((reader.GetGuid(0), keyValues));
				}
			}

			var newValues = new Dictionary<string, Guid>();

			foreach (var mainEntity in mainEntities)
			{
				var newValue = string.Join(" ", mainEntity.keyValues.Select(value => value.Trim(' ', '\u00A0').ToLowerInvariant()));
				command.Parameters.Clear();

				keyedColumnsWhere.Clear();

				for (int i = 0; i < mainEntity.keyValues.Count; i++)
				{
					if (string.IsNullOrEmpty(mainEntity.keyValues[i]))
					{
						keyedColumnsWhere.Append($" AND [{keyedColumns[i]}] is null");
					}
					else
					{
						var param = $"@P{i}";
						// The comparison uses the trimmed value. If "Smith" already exists, the
						// row " Smith" finds it and becomes its duplicate rather than being
						// trimmed.
						DatabaseTool.AddParameterWithValue(command, param, mainEntity.keyValues[i].Trim(' ', '\u00A0'));
						keyedColumnsWhere.Append($" AND [{keyedColumns[i]}] = {param} collate nocase");
					}
				}

				command.CommandText = $"select ID from [{table}] where {keyedColumnsWhere.ToString().Substring(5)}";

				using (var reader = command.ExecuteReader())
				{
					if (reader.Read())
					{
						duplicates.Add((mainEntity.id, reader.GetGuid(0)));
					}
					else if (newValues.TryGetValue(newValue, out var newID))
					{
						duplicates.Add((mainEntity.id, newID));
					}
					else
					{
						newKeys.Add(mainEntity.id);
						newValues.Add(newValue, mainEntity.id);
					}
				}
			}

			if (newKeys.Any())
			{
				var keyedColumnsUpdate = new StringBuilder();

				foreach (var column in keyedColumns)
				{
					keyedColumnsUpdate.Append($", [{column}] = trim([{column}], '{' '}{'\u00A0'}')");
				}

				command.CommandText = $"update [{table}] set {keyedColumnsUpdate.ToString().Substring(2)} where ID = @ID";

				command.Parameters.Clear();

				var paramID = DatabaseTool.AddParameterWithValue(command, "@ID");

				foreach (var newKey in newKeys)
				{
					paramID.Value = newKey;
					command.ExecuteNonQuery();
				}
			}

			//one to n
			foreach (var tuple in oneToNTables)
				ReplaceInOneToNTable(command, duplicates, tuple.Item1, tuple.Item2);

			//m to n
			foreach (var tuple in mToNTables)
				ReplaceInMtoNTable(command, duplicates, tuple.Item1, tuple.Item2, tuple.Item3);

			//remaining entities
			if (duplicates.Any())
			{
				// As in Sanitize, rows are deleted only after their references have moved to the
				// surviving ID.
				command.CommandText = $"delete from [{table}] where ID = @OldID";

				command.Parameters.Clear();

				var paramOldID = DatabaseTool.AddParameterWithValue(command, "@OldID");

				foreach (var key in duplicates)
				{
					paramOldID.Value = key.oldID;
					command.ExecuteNonQuery();
				}
			}
		}

		#endregion
	}
}
