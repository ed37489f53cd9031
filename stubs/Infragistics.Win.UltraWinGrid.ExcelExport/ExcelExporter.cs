// Stand-in for the Infragistics WinForms suite (Infragistics.Win.UltraWinGrid.ExcelExport): writes a grid's visible columns and rows into an Excel workbook.
using System;
using System.ComponentModel;
using System.Linq;
using Infragistics.Documents.Excel;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid.ExcelExport
{
	/// <summary>
	/// Copies a grid into a workbook's first sheet: a bold header line of the first band's visible
	/// captions, then every row that is not hidden and not skipped by an InitializeRow handler.
	/// Group-by rows give their bold description, and the rows under them and each row's child
	/// bands follow one outline level deeper, capped at 7.
	/// </summary>
	public enum OutliningStyle { None = 0, OutlineVisible = 1, OutlineHidden = 2 }

	public class ExcelExportEventArgs : EventArgs
	{
		public ExcelExportEventArgs(Workbook workbook, UltraGridRow row) { Workbook = workbook; Row = row; }
		public Workbook Workbook { get; }
		public UltraGridRow Row { get; }
		public bool SkipRow { get; set; }
	}

	public delegate void ExcelExportRowEventHandler(object sender, ExcelExportEventArgs e);

	/// <summary>Exports a grid: a bold header row of the visible column captions, then the shown rows (group-by rows as their description, child rows outlined below their parent).</summary>
	public class UltraGridExcelExporter : Component
	{
		public UltraGridExcelExporter() { }

		public UltraGridExcelExporter(IContainer container) : this() { container?.Add(this); }

		public OutliningStyle OutliningStyle { get; set; } = OutliningStyle.OutlineVisible;

		public event ExcelExportRowEventHandler InitializeRow;

		public Workbook Export(UltraGrid grid, string fileName)
		{
			var workbook = Export(grid);
			workbook.Save(fileName);
			return workbook;
		}

		public Workbook Export(UltraGrid grid)
		{
			var workbook = new Workbook();
			Export(grid, workbook);
			return workbook;
		}

		public Workbook Export(UltraGrid grid, Workbook workbook)
		{
			var name = ResourceCustomizerLocator.Customizer.GetCustomizedString("DefaultWorksheetName") ?? (string.IsNullOrEmpty(grid.Text) ? "Sheet1" : grid.Text);
			var sheet = workbook.Worksheets.Count > 0 ? workbook.Worksheets[0] : workbook.Worksheets.Add(name.Length > 31 ? name.Substring(0, 31) : name);
			int rowIndex = 0;
			var root = grid.DisplayLayout.Bands.Count > 0 ? grid.DisplayLayout.Bands[0] : null;
			if (root != null)
			{
				var header = sheet.GetRow(rowIndex++);
				int column = 0;
				foreach (var c in root.VisibleColumns)
				{
					var cell = header.GetCell(column++);
					cell.Value = c.Header.Caption;
					cell.Bold = true;
				}
			}
			WriteRows(workbook, sheet, grid.Rows, 0, ref rowIndex);
			return workbook;
		}

		private void WriteRows(Workbook workbook, Worksheet sheet, RowsCollection rows, int level, ref int rowIndex)
		{
			foreach (var row in rows)
			{
				if (row.Hidden)
					continue;
				var args = new ExcelExportEventArgs(workbook, row);
				InitializeRow?.Invoke(this, args);
				if (args.SkipRow)
					continue;
				var sheetRow = sheet.GetRow(rowIndex++);
				if (OutliningStyle != OutliningStyle.None)
				{
					sheetRow.OutlineLevel = Math.Min(level, 7);
					sheetRow.Hidden = level > 0 && OutliningStyle == OutliningStyle.OutlineHidden;
				}
				var group = row as UltraGridGroupByRow;
				if (group != null)
				{
					var cell = sheetRow.GetCell(0);
					cell.Value = group.Description;
					cell.Bold = true;
					WriteRows(workbook, sheet, group.Rows, level + 1, ref rowIndex);
					continue;
				}
				int column = 0;
				foreach (var c in row.Band.VisibleColumns)
				{
					var value = row.GetCellValue(c);
					sheetRow.SetCellValue(column++, value is System.Drawing.Image ? null : c.ValueList != null ? (object)row.GetCellText(c) : value);
				}
				foreach (var child in row.ChildBands)
					WriteRows(workbook, sheet, child.Rows, level + 1, ref rowIndex);
			}
		}
	}
}
