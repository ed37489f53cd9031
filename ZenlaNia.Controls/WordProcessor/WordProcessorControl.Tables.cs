using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace ZenlaNia.Controls.WordProcessor
{
	public partial class WordProcessorControl
	{
		#region Tables

		// A table is a run of lines whose paragraphs are table paragraphs (\intbl); a line is a row, tabs part its cells.

		bool IsTableLine(int line)
		{
			var all = Lines;
			if (line < 0 || line >= all.Length || all[line].Length == 0) return false;
			var start = SelectionStart;
			var length = SelectionLength;
			_loading++;
			try
			{
				Select(GetFirstCharIndexFromLine(line), all[line].Length);
				return SelectedRtf.Contains(@"\intbl");
			}
			finally
			{
				Select(start, length);
				_loading--;
			}
		}

		bool IsInTable()
		{
			return IsTableLine(GetLineFromCharIndex(SelectionStart));
		}

		/// <summary>First and last line of the table at the caret; false when the caret is in no table.</summary>
		bool FindTable(out int firstLine, out int lastLine)
		{
			firstLine = lastLine = GetLineFromCharIndex(SelectionStart);
			if (!IsTableLine(firstLine)) return false;
			while (IsTableLine(firstLine - 1)) firstLine--;
			while (IsTableLine(lastLine + 1)) lastLine++;
			return true;
		}

		void SelectLines(int firstLine, int lastLine)
		{
			var start = GetFirstCharIndexFromLine(firstLine);
			var end = GetFirstCharIndexFromLine(lastLine) + Lines[lastLine].Length;
			Select(start, end - start);
		}

		/// <summary>Selects the table at the caret; false when the caret is in no table.</summary>
		public bool TerSelectTable(int tableId, bool repaint = false)
		{
			int first, last;
			if (!FindTable(out first, out last)) return false;
			SelectLines(first, last);
			return true;
		}

		/// <summary>Selects the table row at the caret.</summary>
		public bool TerSelectRow(bool repaint = false)
		{
			var line = GetLineFromCharIndex(SelectionStart);
			if (!IsTableLine(line)) return false;
			SelectLines(line, line);
			return true;
		}

		/// <summary>Selects the cell at the caret.</summary>
		public bool TerSelectCol(bool repaint = false)
		{
			var line = GetLineFromCharIndex(SelectionStart);
			if (!IsTableLine(line)) return false;
			var lineStart = GetFirstCharIndexFromLine(line);
			var text = Lines[line];
			var column = CellIndex(text, SelectionStart - lineStart);
			var cellStart = 0;
			for (var i = 0; i < column; i++) cellStart = text.IndexOf('\t', cellStart) + 1;
			var cellEnd = text.IndexOf('\t', cellStart);
			if (cellEnd < 0) cellEnd = text.Length;
			Select(lineStart + cellStart, cellEnd - cellStart);
			return true;
		}

		static int CellIndex(string row, int offset)
		{
			return row.Substring(0, Math.Max(0, Math.Min(offset, row.Length))).Count(c => c == '\t');
		}

		/// <summary>Reads the table at the caret into rows of cell texts, with the caret's row and column.</summary>
		List<List<string>> ReadTable(out int firstLine, out int lastLine, out int row, out int column)
		{
			row = column = 0;
			if (!FindTable(out firstLine, out lastLine)) return null;
			var caretLine = GetLineFromCharIndex(SelectionStart);
			row = caretLine - firstLine;
			column = CellIndex(Lines[caretLine], SelectionStart - GetFirstCharIndexFromLine(caretLine));
			var all = Lines;
			var rows = new List<List<string>>();
			for (var i = firstLine; i <= lastLine; i++) rows.Add(all[i].Split('\t').ToList());
			return rows;
		}

		/// <summary>Puts <paramref name="rows"/> in place of the lines of the old table, as a table of equal columns.</summary>
		void WriteTable(List<List<string>> rows, int firstLine, int lastLine)
		{
			SelectLines(firstLine, lastLine);
			if (rows.Count == 0 || rows.All(r => r.Count == 0)) SelectedText = string.Empty;
			else SelectedRtf = BuildTableRtf(rows);
			OnModified();
			OnUpdateToolbar();
		}

		string BuildTableRtf(List<List<string>> rows)
		{
			var columns = Math.Max(1, rows.Max(r => r.Count));
			var width = Math.Max(600, PixelsToTwips(ClientSize.Width) - 200) / columns;
			var rtf = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0 ").Append(Font.Name).Append(";}}");
			rtf.Append(@"\fs").Append((int)Math.Round(Font.SizeInPoints * 2));
			foreach (var row in rows)
			{
				rtf.Append(@"\trowd\trgaph108");
				for (var i = 1; i <= columns; i++) rtf.Append(@"\clbrdrt\brdrs\clbrdrl\brdrs\clbrdrb\brdrs\clbrdrr\brdrs\cellx").Append(width * i);
				for (var i = 0; i < columns; i++) rtf.Append(@"\pard\intbl ").Append(EscapeRtf(i < row.Count ? row[i] : string.Empty)).Append(@"\cell");
				rtf.Append(@"\row");
			}
			return rtf.Append(@"\pard\par}").ToString();
		}

		static string EscapeRtf(string text)
		{
			var escaped = new StringBuilder();
			foreach (var c in text)
			{
				if (c == '\\' || c == '{' || c == '}') escaped.Append('\\').Append(c);
				else if (c > 127) escaped.Append(@"\u").Append((int)(short)c).Append('?');
				else escaped.Append(c);
			}
			return escaped.ToString();
		}

		/// <summary>Inserts an empty row above or below the row at the caret.</summary>
		public void TerInsertTableRow(bool above, bool repaint = false)
		{
			int first, last, row, column;
			var rows = ReadTable(out first, out last, out row, out column);
			if (rows == null || ReadOnly) return;
			rows.Insert(above ? row : row + 1, Enumerable.Repeat(string.Empty, rows[row].Count).ToList());
			WriteTable(rows, first, last);
		}

		/// <summary>Inserts an empty column left or right of the column at the caret.</summary>
		public void TerInsertTableCol(bool left, bool allRows = true, bool repaint = false)
		{
			int first, last, row, column;
			var rows = ReadTable(out first, out last, out row, out column);
			if (rows == null || ReadOnly) return;
			for (var i = 0; i < rows.Count; i++)
				if (allRows || i == row) rows[i].Insert(Math.Min(rows[i].Count, left ? column : column + 1), string.Empty);
			WriteTable(rows, first, last);
		}

		/// <summary>Deletes the selected columns (<paramref name="what"/> 2) or rows (3); when all of them, the table.</summary>
		public void TerDeleteCells(int what, bool repaint = false)
		{
			var selectionStart = SelectionStart;
			var selectionEnd = SelectionStart + SelectionLength;
			int first, last, row, column;
			var rows = ReadTable(out first, out last, out row, out column);
			if (rows == null || ReadOnly) return;
			var firstRow = Math.Max(0, GetLineFromCharIndex(selectionStart) - first);
			var lastRow = Math.Min(rows.Count - 1, GetLineFromCharIndex(selectionEnd) - first);
			if (what == 3)
			{
				rows.RemoveRange(firstRow, lastRow - firstRow + 1);
			}
			else
			{
				var endLine = first + lastRow;
				var lastColumn = CellIndex(Lines[endLine], selectionEnd - GetFirstCharIndexFromLine(endLine));
				var firstColumn = Math.Min(column, lastColumn);
				foreach (var cells in rows)
					if (firstColumn < cells.Count) cells.RemoveRange(firstColumn, Math.Min(cells.Count, Math.Max(column, lastColumn) + 1) - firstColumn);
				if (rows.All(cells => cells.Count == 0)) rows.Clear();
			}
			WriteTable(rows, first, last);
		}

		/// <summary>Joins the selected cells of the row at the caret into one.</summary>
		void MergeCells()
		{
			var selectionEnd = SelectionStart + SelectionLength;
			int first, last, row, column;
			var rows = ReadTable(out first, out last, out row, out column);
			if (rows == null) return;
			var line = first + row;
			var lastColumn = Math.Min(rows[row].Count - 1, CellIndex(Lines[line], selectionEnd - GetFirstCharIndexFromLine(line)));
			if (lastColumn <= column) return;
			var cells = rows[row];
			cells[column] = string.Join(" ", cells.Skip(column).Take(lastColumn - column + 1).Where(c => c.Length > 0));
			cells.RemoveRange(column + 1, lastColumn - column);
			WriteTable(rows, first, last);
		}

		/// <summary>Splits the cell at the caret into two, the text staying in the first.</summary>
		void SplitCell()
		{
			int first, last, row, column;
			var rows = ReadTable(out first, out last, out row, out column);
			if (rows == null) return;
			rows[row].Insert(Math.Min(rows[row].Count, column + 1), string.Empty);
			WriteTable(rows, first, last);
		}

		#endregion

		#region Caret and flags

		/// <summary>Puts the caret into <paramref name="line"/> at <paramref name="column"/>.</summary>
		public void SetTerCursorPos(int line, int column, bool repaint = false)
		{
			var all = Lines;
			if (all.Length == 0)
			{
				Select(0, 0);
				return;
			}
			line = Math.Max(0, Math.Min(line, all.Length - 1));
			Select(GetFirstCharIndexFromLine(line) + Math.Max(0, Math.Min(column, all[line].Length)), 0);
			ScrollToCaret();
		}

		readonly int[] _flags = new int[6];

		// Flag 1 << 30 of set 3: copying stays possible in read-only mode.
		const int FlagNoEditCopyDisable = 1 << 30;

		/// <summary>Sets (<paramref name="on"/>) or clears <paramref name="flags"/> of option set 2; gives the set's former flags.</summary>
		public int TerSetFlags2(bool on, int flags)
		{
			return SetFlags(2, on, flags);
		}

		public int TerSetFlags3(bool on, int flags)
		{
			var old = SetFlags(3, on, flags);
			if ((flags & FlagNoEditCopyDisable) != 0) AllowCopy = on || !ReadOnly;
			return old;
		}

		public int TerSetFlags5(bool on, int flags)
		{
			return SetFlags(5, on, flags);
		}

		int SetFlags(int set, bool on, int flags)
		{
			var old = _flags[set];
			_flags[set] = on ? old | flags : old & ~flags;
			return old;
		}

		#endregion
	}
}
