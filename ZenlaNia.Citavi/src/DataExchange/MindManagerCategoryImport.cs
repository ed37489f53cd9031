using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ZenlaNia.Citavi.DataExchange
{
	/// <summary>
	/// Imports categories from a MindManager MPX file: each task record (70) gives the outline level (third
	/// field, 1 = top level) and the name (fourth field) of one category.
	/// </summary>
	public class MindManagerCategoryImport : CategoryOutlineImport
	{
		public MindManagerCategoryImport(Project project) : base(project) { }

		protected override void Read(string path)
		{
			foreach (var line in File.ReadAllLines(path, Encoding.GetEncoding("Latin1")))
			{
				var fields = SplitFields(line);
				if (fields.Count < 4 || fields[0].Trim() != "70" || !int.TryParse(fields[2].Trim(), out var level)) continue;
				AddCategory(level - 1, fields[3]);
			}
		}

		/// <summary>Splits a record at commas outside double quotes; quotes are removed.</summary>
		static List<string> SplitFields(string line)
		{
			var fields = new List<string>();
			var field = new StringBuilder();
			var quoted = false;
			foreach (var c in line)
			{
				if (c == '"') quoted = !quoted;
				else if (c == ',' && !quoted)
				{
					fields.Add(field.ToString());
					field.Clear();
				}
				else field.Append(c);
			}
			fields.Add(field.ToString());
			return fields;
		}
	}
}
