using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;

namespace ZenlaNia.Citavi.Persistence
{
	/// <summary>
	/// Table rebuilds of the SQLite project conversions: SQLite cannot drop or retype a column,
	/// so a converter creates the new table as *_temp, copies the data over with this helper,
	/// drops the old table and renames the new one. Everything runs on the given command, within
	/// its connection and transaction.
	/// </summary>
	internal class SQLiteHelper
	{
		#region Fields

		readonly SQLiteCommand _command;

		#endregion

		#region Constructors

		public SQLiteHelper(SQLiteCommand command)
		{
			_command = command ?? throw new ArgumentNullException(nameof(command));
		}

		#endregion

		#region Methods

		static string Quote(string name) => "[" + name.Replace("]", "]]") + "]";

		List<string> GetColumnNames(string tableName)
		{
			var columns = new List<string>();

			_command.Parameters.Clear();
			_command.CommandText = "PRAGMA table_info(" + Quote(tableName) + ")";

			using (var reader = _command.ExecuteReader())
			{
				while (reader.Read())
					columns.Add(reader["name"].ToString());
			}

			return columns;
		}

		/// <summary>
		/// Copies every row, taking the columns both tables have by name.
		/// </summary>
		public void CopyAllData(string sourceTable, string destinationTable)
		{
			CopyAllData(sourceTable, destinationTable, new Dictionary<string, string>());
		}

		/// <summary>
		/// Copies every row; a destination column listed in columnConversions takes the value of
		/// the SQL expression given for it (a source column name or an expression over the
		/// source columns), all other columns are taken by name.
		/// </summary>
		public void CopyAllData(string sourceTable, string destinationTable, Dictionary<string, string> columnConversions)
		{
			var conversions = new Dictionary<string, string>(columnConversions ?? new Dictionary<string, string>(), StringComparer.OrdinalIgnoreCase);
			var sourceColumns = new HashSet<string>(GetColumnNames(sourceTable), StringComparer.OrdinalIgnoreCase);
			var destinationColumns = GetColumnNames(destinationTable);

			var columns = destinationColumns.Where(column => conversions.ContainsKey(column) || sourceColumns.Contains(column)).ToList();

			if (columns.Count == 0)
				return;

			var values = columns.Select(column => conversions.TryGetValue(column, out var expression) ? expression : Quote(column));

			_command.Parameters.Clear();
			_command.CommandText = "INSERT INTO " + Quote(destinationTable) + " (" + string.Join(", ", columns.Select(Quote)) + ") SELECT " + string.Join(", ", values) + " FROM " + Quote(sourceTable);
			_command.ExecuteNonQuery();
		}

		/// <summary>
		/// Copies every row through rowConversion, which sees the old row and fills the new one;
		/// the columns both tables have are copied beforehand. Columns left empty are not written,
		/// so they take their default.
		/// </summary>
		public void CopyAllData(string sourceTable, string destinationTable, Action<DataRow, DataRow> rowConversion)
		{
			var destinationColumns = GetColumnNames(destinationTable);

			var source = new DataTable();
			_command.Parameters.Clear();
			_command.CommandText = "SELECT * FROM " + Quote(sourceTable);

			using (var reader = _command.ExecuteReader())
				source.Load(reader);

			var destination = new DataTable();
			foreach (var column in destinationColumns)
				destination.Columns.Add(column, typeof(object));

			foreach (DataRow oldRow in source.Rows)
			{
				var newRow = destination.NewRow();

				foreach (var column in destinationColumns)
				{
					if (source.Columns.Contains(column))
						newRow[column] = oldRow[column];
				}

				rowConversion?.Invoke(oldRow, newRow);

				var written = destinationColumns.Where(column => newRow[column] != DBNull.Value).ToList();

				if (written.Count == 0)
					continue;

				_command.Parameters.Clear();
				_command.CommandText = "INSERT INTO " + Quote(destinationTable) + " (" + string.Join(", ", written.Select(Quote)) + ") VALUES (" + string.Join(", ", written.Select((column, index) => "@p" + index)) + ")";

				for (var i = 0; i < written.Count; i++)
					_command.Parameters.AddWithValue("@p" + i, newRow[written[i]]);

				_command.ExecuteNonQuery();
			}

			_command.Parameters.Clear();
		}

		/// <summary>
		/// The columns of the table as SQLite reports them, in their order.
		/// </summary>
		public SQLiteTableStructure GetTableStructure(string tableName)
		{
			var structure = new SQLiteTableStructure(tableName);

			_command.Parameters.Clear();
			_command.CommandText = "PRAGMA table_info(" + Quote(tableName) + ")";

			using (var reader = _command.ExecuteReader())
			{
				while (reader.Read())
				{
					structure.Columns.Add(new SQLiteColumnInfo
					{
						ColumnName = reader["name"].ToString(),
						DataType = reader["type"].ToString(),
						NotNull = Convert.ToInt32(reader["notnull"]) != 0,
						DefaultValue = reader["dflt_value"] == DBNull.Value ? null : reader["dflt_value"].ToString(),
						PrimaryKeyIndex = Convert.ToInt32(reader["pk"])
					});
				}
			}

			return structure;
		}

		/// <summary>
		/// Rebuilds the table with the given columns: the data of the columns that remain is kept;
		/// indexes and triggers of the old table go with it.
		/// </summary>
		public void UpdateTableStructure(string tableName, SQLiteTableStructure structure)
		{
			var tempTableName = tableName + "_temp";
			var definitions = structure.Columns.Select(column =>
				Quote(column.ColumnName) + " " + column.DataType +
				(column.NotNull ? " NOT NULL" : string.Empty) +
				(column.DefaultValue != null ? " DEFAULT " + column.DefaultValue : string.Empty)).ToList();

			var primaryKey = structure.Columns.Where(column => column.PrimaryKeyIndex > 0).OrderBy(column => column.PrimaryKeyIndex).Select(column => Quote(column.ColumnName)).ToList();

			if (primaryKey.Count > 0)
				definitions.Add("PRIMARY KEY (" + string.Join(", ", primaryKey) + ")");

			_command.Parameters.Clear();
			_command.CommandText = "CREATE TABLE " + Quote(tempTableName) + " (" + string.Join(", ", definitions) + ")";
			_command.ExecuteNonQuery();

			CopyAllData(tableName, tempTableName);
			DropTable(tableName);
			RenameTable(tempTableName, tableName);
		}

		public void DropTable(string tableName)
		{
			_command.Parameters.Clear();
			_command.CommandText = "DROP TABLE " + Quote(tableName);
			_command.ExecuteNonQuery();
		}

		public void RenameTable(string tableName, string newTableName)
		{
			_command.Parameters.Clear();
			_command.CommandText = "ALTER TABLE " + Quote(tableName) + " RENAME TO " + Quote(newTableName);
			_command.ExecuteNonQuery();
		}

		#endregion
	}
}
