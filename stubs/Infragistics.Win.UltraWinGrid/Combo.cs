// Stand-in for the Infragistics WinForms suite (Infragistics.Win.UltraWinGrid): the grid combo (a text box whose drop-down is a grid) and the grid print document.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Provides the grid combo and the grid print document. UltraCombo keeps an inner grid bound to
	/// DataSource and shows it in a ToolStripDropDown below its text box. Double-clicking a row
	/// sets Value from the ValueMember column, or from the whole list object when that column is
	/// missing, and sets the text from DisplayMember. When CheckedItems is the value source and a
	/// check column is named, Value is instead the list of the checked rows' members, and setting
	/// Value rechecks the rows whose members match as strings. UltraGridPrintDocument flattens the
	/// shown rows, each group-by row followed by its rows, when printing begins. It then fills each
	/// page's margins with an optional bold header, the first band's captions and as many rows as
	/// fit, in equal-width columns.
	/// </summary>
	public enum EditorWithComboValueSource { Default = 0, SelectedItem, CheckedItems }
	public enum ItemCheckArea { Default = 0, CheckBox, Item }

	/// <summary>How a combo shows check boxes in its drop-down.</summary>
	public class CheckedListSettings
	{
		public string CheckStateMember { get; set; }
		public EditorWithComboValueSource EditorValueSource { get; set; }
		public ItemCheckArea ItemCheckArea { get; set; }
		public string ListSeparator { get; set; } = ", ";
	}

	/// <summary>A text box with a drop-down grid of the data source's rows; choosing a row (or checking rows) sets Value from ValueMember and the text from DisplayMember.</summary>
	public class UltraCombo : UltraGridBase
	{
		private readonly TextBox box = new TextBox { Dock = DockStyle.Fill, BorderStyle = System.Windows.Forms.BorderStyle.None };
		private readonly Button button = new Button { Dock = DockStyle.Right, Width = 18, Text = "\u25BE", FlatStyle = FlatStyle.Flat, TabStop = false };
		private readonly UltraGrid grid = new UltraGrid();
		private ToolStripDropDown dropDown;
		private object value;

		public UltraCombo()
		{
			Controls.Add(box);
			Controls.Add(button);
			Height = box.PreferredHeight + 4;
			button.Click += (s, e) => ToggleDropDown();
			grid.DoubleClickRow += (s, e) => { if (!IsChecked) { SelectRow(e.Row); CloseUp(); } };
			grid.AfterCellUpdate += (s, e) => { if (IsChecked) UpdateCheckedValue(); };
		}

		private bool IsChecked => CheckedListSettings.EditorValueSource == EditorWithComboValueSource.CheckedItems && !string.IsNullOrEmpty(CheckedListSettings.CheckStateMember);

		public override UltraGridLayout DisplayLayout => grid.DisplayLayout;
		public override RowsCollection Rows => grid.Rows;
		public CheckedListSettings CheckedListSettings { get; } = new CheckedListSettings();
		public string DisplayMember { get; set; }
		public string ValueMember { get; set; }
		public int MinDropDownItems { get; set; } = 1;
		public int MaxDropDownItems { get; set; } = 8;
		public bool ReadOnly { get { return box.ReadOnly; } set { box.ReadOnly = value; } }
		public override string Text { get { return box.Text; } set { box.Text = value; } }
		public UltraGridRow SelectedRow { get; private set; }
		public bool IsDroppedDown => dropDown != null && dropDown.Visible;
		public event EventHandler ValueChanged;
		public event RowEventHandler RowSelected;

		public object DataSource
		{
			get { return grid.DataSource; }
			set { grid.DataSource = value; }
		}

		public object Value
		{
			get { return value; }
			set
			{
				this.value = value;
				if (IsChecked)
				{
					var values = (value as IEnumerable)?.Cast<object>().ToList() ?? new List<object>();
					foreach (var row in grid.Rows.GetAllNonGroupByRows())
						row.Cells[CheckedListSettings.CheckStateMember].SetValue(values.Any(v => Equals(Convert.ToString(v), Convert.ToString(Member(row, ValueMember)))), false);
					box.Text = string.Join(CheckedListSettings.ListSeparator, grid.Rows.GetAllNonGroupByRows().Where(Checked).Select(r => Convert.ToString(Member(r, DisplayMember))));
				}
				else
				{
					SelectedRow = grid.Rows.GetAllNonGroupByRows().FirstOrDefault(r => Equals(Member(r, ValueMember), value));
					box.Text = SelectedRow == null ? Convert.ToString(value) : Convert.ToString(Member(SelectedRow, DisplayMember));
				}
				ValueChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		private static object Member(UltraGridRow row, string member) => string.IsNullOrEmpty(member) || !row.Band.Columns.Exists(member) ? row.ListObject : row.GetCellValue(member);

		private bool Checked(UltraGridRow row)
		{
			var v = row.GetCellValue(CheckedListSettings.CheckStateMember);
			return v is bool && (bool)v;
		}

		private void SelectRow(UltraGridRow row)
		{
			SelectedRow = row;
			value = Member(row, ValueMember);
			box.Text = Convert.ToString(Member(row, DisplayMember));
			RowSelected?.Invoke(this, new RowEventArgs(row));
			ValueChanged?.Invoke(this, EventArgs.Empty);
		}

		private void UpdateCheckedValue()
		{
			var rows = grid.Rows.GetAllNonGroupByRows().Where(Checked).ToList();
			value = rows.Select(r => Member(r, ValueMember)).ToList();
			box.Text = string.Join(CheckedListSettings.ListSeparator, rows.Select(r => Convert.ToString(Member(r, DisplayMember))));
			ValueChanged?.Invoke(this, EventArgs.Empty);
		}

		public void ToggleDropDown()
		{
			if (IsDroppedDown) CloseUp(); else DropDown();
		}

		/// <summary>Opens the grid below the box, MinDropDownItems to MaxDropDownItems rows high.</summary>
		public void DropDown()
		{
			if (ReadOnly && !IsChecked)
				return;
			int rows = Math.Max(MinDropDownItems, Math.Min(MaxDropDownItems, grid.Rows.VisibleRowCount));
			grid.Size = new Size(Math.Max(Width, 120), (rows + 1) * (grid.Font.Height + 8));
			dropDown = new ToolStripDropDown { Padding = Padding.Empty };
			dropDown.Items.Add(new ToolStripControlHost(grid) { Margin = Padding.Empty, Padding = Padding.Empty, AutoSize = false, Size = grid.Size });
			dropDown.Show(this, new Point(0, Height));
		}

		public void CloseUp()
		{
			if (dropDown != null && !dropDown.IsDisposed)
				dropDown.Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				dropDown?.Dispose();
				grid.Dispose();
			}
			base.Dispose(disposing);
		}
	}

	/// <summary>Prints a grid's visible columns and shown rows as a table, page after page.</summary>
	public class UltraGridPrintDocument : PrintDocument
	{
		private List<UltraGridRow> rows;
		private int next;

		public UltraGridPrintDocument() { }

		public UltraGridPrintDocument(IContainer container) : this() { container?.Add(this); }

		public UltraGrid Grid { get; set; }
		public Font Font { get; set; } = Control.DefaultFont;
		public string Header { get; set; }

		protected override void OnBeginPrint(PrintEventArgs e)
		{
			base.OnBeginPrint(e);
			rows = Grid == null ? new List<UltraGridRow>() : Flatten(Grid.Rows).ToList();
			next = 0;
		}

		private static IEnumerable<UltraGridRow> Flatten(RowsCollection collection)
		{
			foreach (var row in collection)
			{
				if (row.Hidden) continue;
				yield return row;
				var group = row as UltraGridGroupByRow;
				if (group != null)
					foreach (var child in Flatten(group.Rows)) yield return child;
			}
		}

		protected override void OnPrintPage(PrintPageEventArgs e)
		{
			base.OnPrintPage(e);
			var bounds = e.MarginBounds;
			var band = Grid?.DisplayLayout.Bands.Count > 0 ? Grid.DisplayLayout.Bands[0] : null;
			var columns = band == null ? new List<UltraGridColumn>() : band.VisibleColumns.ToList();
			int lineHeight = Font.Height + 4;
			int y = bounds.Top;
			int width = columns.Count == 0 ? bounds.Width : bounds.Width / columns.Count;
			using (var bold = new Font(Font, FontStyle.Bold))
			{
				if (!string.IsNullOrEmpty(Header))
				{
					e.Graphics.DrawString(Header, bold, Brushes.Black, bounds.Left, y);
					y += lineHeight * 2;
				}
				for (int i = 0; i < columns.Count; i++)
					e.Graphics.DrawString(columns[i].Header.Caption, bold, Brushes.Black, new RectangleF(bounds.Left + i * width, y, width, lineHeight));
				y += lineHeight;
				while (next < rows.Count && y + lineHeight <= bounds.Bottom)
				{
					var row = rows[next++];
					if (row.IsGroupByRow)
						e.Graphics.DrawString(row.Description, bold, Brushes.Black, bounds.Left, y);
					else
						for (int i = 0; i < columns.Count; i++)
							e.Graphics.DrawString(row.GetCellText(columns[i]), Font, Brushes.Black, new RectangleF(bounds.Left + i * width, y, width, lineHeight));
					y += lineHeight;
				}
			}
			e.HasMorePages = next < rows.Count;
		}
	}
}
