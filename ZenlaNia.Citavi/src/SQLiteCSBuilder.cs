using System.Data.SQLite;

namespace ZenlaNia.Citavi
{
	/// <summary>
	/// Builds the connection string for a SQLite project or settings file.
	/// </summary>
	public static class SQLiteCSBuilder
	{
		#region Methods

		/// <summary>
		/// A missing file is created when the connection opens.
		/// </summary>
		public static string Build(string filePath)
		{
			var builder = new SQLiteConnectionStringBuilder
			{
				DataSource = filePath,
				Version = 3,
				FailIfMissing = false
			};

			return builder.ToString();
		}

		#endregion
	}
}
