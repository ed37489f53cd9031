using System.IO;

namespace ZenlaNia.Citavi.DataExchange
{
	/// <summary>
	/// Imports categories from a ConceptDraw text outline (as ConceptDrawExport writes it): the first line is the
	/// map title, every further line one entry whose depth is its number of leading tabs (one tab = top level).
	/// </summary>
	public class ConceptDrawCategoryImport : CategoryOutlineImport
	{
		public ConceptDrawCategoryImport(Project project) : base(project) { }

		protected override void Read(string path)
		{
			var lines = File.ReadAllLines(path, System.Text.Encoding.GetEncoding("Latin1"));
			for (var i = 1; i < lines.Length; i++)
			{
				var tabs = 0;
				while (tabs < lines[i].Length && lines[i][tabs] == '\t') tabs++;
				AddCategory(tabs - 1, lines[i]);
			}
		}
	}
}
