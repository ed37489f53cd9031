// Stand-in for the Infragistics document suite (Infragistics.Documents.Excel): a workbook of worksheets with cell values, saved as an .xlsx file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace Infragistics.Documents.Excel
{
	public enum WorkbookFormat { Excel2007 = 0, Excel2007MacroEnabled }

	/// <summary>A cell of a row.</summary>
	public class WorksheetCell
	{
		public object Value { get; set; }
		public bool Bold { get; set; }
	}

	/// <summary>A row of a worksheet; OutlineLevel groups rows under the one above (0 = top).</summary>
	public class WorksheetRow
	{
		private readonly Dictionary<int, WorksheetCell> cells = new Dictionary<int, WorksheetCell>();

		internal WorksheetRow(int index) { Index = index; }

		public int Index { get; }
		public int OutlineLevel { get; set; }
		public bool Hidden { get; set; }

		public IEnumerable<KeyValuePair<int, WorksheetCell>> CellsInUse => cells.OrderBy(c => c.Key);

		public WorksheetCell GetCell(int columnIndex)
		{
			WorksheetCell cell;
			if (!cells.TryGetValue(columnIndex, out cell))
				cells[columnIndex] = cell = new WorksheetCell();
			return cell;
		}

		public void SetCellValue(int columnIndex, object value) => GetCell(columnIndex).Value = value;
	}

	/// <summary>A sheet of rows.</summary>
	public class Worksheet
	{
		private readonly SortedDictionary<int, WorksheetRow> rows = new SortedDictionary<int, WorksheetRow>();

		internal Worksheet(string name) { Name = name; }

		public string Name { get; set; }

		public IEnumerable<WorksheetRow> RowsInUse => rows.Values;

		public WorksheetRow GetRow(int index)
		{
			WorksheetRow row;
			if (!rows.TryGetValue(index, out row))
				rows[index] = row = new WorksheetRow(index);
			return row;
		}
	}

	public class WorksheetCollection : IEnumerable<Worksheet>
	{
		private readonly List<Worksheet> sheets = new List<Worksheet>();

		public int Count => sheets.Count;
		public Worksheet this[int index] => sheets[index];
		public Worksheet this[string name] => sheets.First(s => s.Name == name);

		public Worksheet Add(string name)
		{
			var sheet = new Worksheet(name);
			sheets.Add(sheet);
			return sheet;
		}

		public IEnumerator<Worksheet> GetEnumerator() => sheets.GetEnumerator();
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => sheets.GetEnumerator();
	}

	/// <summary>A workbook; Save writes it as an Office Open XML spreadsheet.</summary>
	public class Workbook
	{
		public Workbook() : this(WorkbookFormat.Excel2007) { }

		public Workbook(WorkbookFormat format) { CurrentFormat = format; }

		public WorkbookFormat CurrentFormat { get; }
		public WorksheetCollection Worksheets { get; } = new WorksheetCollection();

		public void Save(string fileName)
		{
			using (var stream = File.Create(fileName))
				Save(stream);
		}

		public void Save(Stream stream)
		{
			// The package type is always a plain workbook, so CurrentFormat has no effect and
			// Excel2007MacroEnabled still yields an .xlsx package, whereas Infragistics writes a
			// macro-enabled package for that format.
			using (var document = SpreadsheetDocument.Create(stream, SpreadsheetDocumentType.Workbook))
			{
				var workbookPart = document.AddWorkbookPart();
				workbookPart.Workbook = new DocumentFormat.OpenXml.Spreadsheet.Workbook();
				var stylesPart = workbookPart.AddNewPart<WorkbookStylesPart>();
				stylesPart.Stylesheet = new Stylesheet(
					new Fonts(new Font(), new Font(new Bold())),
					new Fills(new Fill(new PatternFill { PatternType = PatternValues.None }), new Fill(new PatternFill { PatternType = PatternValues.Gray125 })),
					new Borders(new Border()),
					new CellFormats(new CellFormat(), new CellFormat { FontId = 1, ApplyFont = true }));
				var sheets = workbookPart.Workbook.AppendChild(new Sheets());
				uint sheetId = 1;
				foreach (var worksheet in Worksheets)
				{
					var part = workbookPart.AddNewPart<WorksheetPart>();
					var data = new SheetData();
					foreach (var row in worksheet.RowsInUse)
					{
						var xmlRow = new Row { RowIndex = (uint)row.Index + 1 };
						if (row.OutlineLevel > 0) xmlRow.OutlineLevel = (byte)row.OutlineLevel;
						if (row.Hidden) xmlRow.Hidden = true;
						foreach (var pair in row.CellsInUse)
							xmlRow.Append(CreateCell(pair.Key, row.Index, pair.Value));
						data.Append(xmlRow);
					}
					part.Worksheet = new DocumentFormat.OpenXml.Spreadsheet.Worksheet(data);
					sheets.Append(new Sheet { Id = workbookPart.GetIdOfPart(part), SheetId = sheetId++, Name = string.IsNullOrEmpty(worksheet.Name) ? "Sheet" + sheetId : worksheet.Name });
				}
				workbookPart.Workbook.Save();
			}
		}

		private static string ColumnName(int index)
		{
			string name = string.Empty;
			for (index++; index > 0; index = (index - 1) / 26)
				name = (char)('A' + (index - 1) % 26) + name;
			return name;
		}

		private static Cell CreateCell(int column, int row, WorksheetCell cell)
		{
			var xmlCell = new Cell { CellReference = ColumnName(column) + (row + 1) };
			if (cell.Bold) xmlCell.StyleIndex = 1;
			var value = cell.Value;
			// Dates are written as inline text in the invariant form yyyy-MM-dd HH:mm:ss, whereas
			// Infragistics stores a DateTime as an Excel date number. As a result, Excel cannot
			// sort or compute with these cells as dates.
			if (value is DateTime)
				value = ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
			if (value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint || value is long || value is ulong || value is float || value is double || value is decimal)
			{
				xmlCell.DataType = CellValues.Number;
				xmlCell.CellValue = new CellValue(Convert.ToString(value, CultureInfo.InvariantCulture));
			}
			else if (value is bool)
			{
				xmlCell.DataType = CellValues.Boolean;
				xmlCell.CellValue = new CellValue((bool)value ? "1" : "0");
			}
			else
			{
				xmlCell.DataType = CellValues.InlineString;
				xmlCell.InlineString = new InlineString(new Text(Convert.ToString(value, CultureInfo.CurrentCulture) ?? string.Empty) { Space = SpaceProcessingModeValues.Preserve });
			}
			return xmlCell;
		}
	}
}
