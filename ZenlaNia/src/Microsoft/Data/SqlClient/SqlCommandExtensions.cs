namespace Microsoft.Data.SqlClient
{
	/// <summary>
	/// Helpers for SQL Server command texts.
	/// </summary>
	public static class SqlCommandExtensions
	{
		/// <summary>
		/// The name as a delimited SQL Server identifier: in brackets, with closing brackets doubled (like T-SQL QUOTENAME).
		/// A name already in brackets is returned as it is.
		/// </summary>
		public static string QuoteName(this string name)
		{
			if (name == null) return null;
			if (name.Length >= 2 && name[0] == '[' && name[name.Length - 1] == ']') return name;
			return "[" + name.Replace("]", "]]") + "]";
		}
	}
}
