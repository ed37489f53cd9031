using System.Collections.Generic;

namespace ZenlaNia.Citavi.Persistence
{
	/// <summary>
	/// The columns of a SQLite table, as read by SQLiteHelper.GetTableStructure; changing the list
	/// and passing it to UpdateTableStructure rebuilds the table that way.
	/// </summary>
	internal class SQLiteTableStructure
	{
		public SQLiteTableStructure(string tableName)
		{
			TableName = tableName;
		}

		public string TableName { get; }

		public List<SQLiteColumnInfo> Columns { get; } = new List<SQLiteColumnInfo>();
	}

	/// <summary>
	/// One column of a SQLite table; PrimaryKeyIndex is its place in the primary key (0: not part
	/// of it).
	/// </summary>
	internal class SQLiteColumnInfo
	{
		public string ColumnName { get; set; }
		public string DataType { get; set; }
		public bool NotNull { get; set; }
		public string DefaultValue { get; set; }
		public int PrimaryKeyIndex { get; set; }
	}
}
