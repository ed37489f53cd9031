using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace ZenlaNia
{
	/// <summary>
	/// A table written as CSV: rows of named values, the columns in the order they are first used.
	/// </summary>
	public class CsvExport
	{
		#region Fields

		readonly List<Dictionary<string, object>> _rows = new List<Dictionary<string, object>>();
		readonly Dictionary<string, string> _columnHeaders = new Dictionary<string, string>();

		#endregion

		#region Properties

		/// <summary>
		/// Stands between the values of a line; a comma unless set.
		/// </summary>
		public string Separator { get; set; } = ",";

		/// <summary>
		/// The rows, each a dictionary from column name to value.
		/// </summary>
		public IEnumerable<IDictionary<string, object>> Rows => _rows;

		/// <summary>
		/// The value of <paramref name="column"/> in the current (last added) row.
		/// </summary>
		public object this[string column]
		{
			get => _rows.Count > 0 && _rows[_rows.Count - 1].TryGetValue(column, out var value) ? value : null;
			set
			{
				if (_rows.Count == 0) AddRow();
				_rows[_rows.Count - 1][column] = value;
			}
		}

		#endregion

		#region Methods

		public void AddRow() => _rows.Add(new Dictionary<string, object>());

		/// <summary>
		/// Writes <paramref name="headerText"/> in the header line instead of the column's name.
		/// </summary>
		public void SetColumnHeader(string column, string headerText) => _columnHeaders[column] = headerText;

		/// <summary>
		/// The table as text: a header line, then one line per row. Values holding the separator, a quote or a line break
		/// are put in quotes, quotes in them doubled.
		/// </summary>
		public string Export()
		{
			var columns = new List<string>();
			foreach (var key in _rows.SelectMany(row => row.Keys))
			{
				if (!columns.Contains(key)) columns.Add(key);
			}

			var sb = new StringBuilder();
			sb.AppendLine(string.Join(Separator, columns.Select(column => Escape(_columnHeaders.TryGetValue(column, out var header) ? header : column))));
			foreach (var row in _rows)
			{
				sb.AppendLine(string.Join(Separator, columns.Select(column => Escape(row.TryGetValue(column, out var value) ? Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture) : string.Empty))));
			}
			return sb.ToString();
		}

		/// <summary>
		/// Writes <see cref="Export"/> to the file as UTF-8.
		/// </summary>
		public void ExportToFile(string path) => File.WriteAllText(path, Export(), new UTF8Encoding(true));

		string Escape(string value)
		{
			value = value ?? string.Empty;
			if (value.IndexOf(Separator, StringComparison.Ordinal) < 0 && value.IndexOfAny(new[] { '"', '\r', '\n' }) < 0) return value;
			return "\"" + value.Replace("\"", "\"\"") + "\"";
		}

		#endregion
	}
}
