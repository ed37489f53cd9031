/*
 * A panel that holds a repeater's rows, tracks which one is active and paints horizontal border
 * lines between rows. Rows keeps insertion order, while painting uses GetSortedRows, a copy
 * ordered by Top. ActiveRow is not stored: it is found from the rows' IsActiveListItem flags.
 */
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZenlaNia.Drawing;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.Shell.Controls.SmartRepeaters
{
	[DesignerCategory("code")]
	internal class SmartRepeaterPanel<T> : Panel where T : class
	{
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			try
			{
				base.OnPaintBackground(pevent);
				if (SmartRepeater == null) return;
				var rows = GetSortedRows();
				for (int i = 0; i < rows.Count; i++)
				{
					var row = rows[i];

					// With three rows, this can draw the top of row 0 and the bottom of row 0,
					// then the bottom of row 1, then the bottom of row 2 if ShowBottomLine is set.
					// A single row takes only this branch, so its bottom line follows
					// ShowLineBetweenRows.
					if (i == 0)
					{
						if (SmartRepeater.ShowTopLine)
							pevent.Graphics.DrawLine(KnownPens.GetPen(SmartRepeater.BorderColorRow), 0, row.Top, Width, row.Top);
						if (SmartRepeater.ShowLineBetweenRows)
							pevent.Graphics.DrawLine(KnownPens.GetPen(SmartRepeater.BorderColorRow), 0, row.Bottom, Width, row.Bottom);
					}
					else if (i == rows.Count - 1)
					{
						if (SmartRepeater.ShowBottomLine)
							pevent.Graphics.DrawLine(KnownPens.GetPen(SmartRepeater.BorderColorRow), 0, row.Bottom, Width, row.Bottom);
					}
					else
					{
						if (SmartRepeater.ShowLineBetweenRows)
							pevent.Graphics.DrawLine(KnownPens.GetPen(SmartRepeater.BorderColorRow), 0, row.Bottom, Width, row.Bottom);
					}
				}
			}
			catch (System.InvalidOperationException instance)
			{
				instance.TrackException();
			}
		}

		public SmartRepeaterPanel()
		{
			Rows = new List<SmartRepeaterRow<T>>();
		}

		internal SmartRepeaterRow<T> ActiveRow
		{
			get
			{
				// Returns null when there are no rows or no row is flagged active.
				if (Rows == null || !Rows.Any()) return null;
				return Rows.Find(item => item.IsActiveListItem);
			}
			set
			{
				// Clears the flag on the previous row and sets it on the new one, invalidating
				// each so both repaint; assigning null only clears the current row.
				var oldActiveRow = ActiveRow;
				if (value == oldActiveRow) return;

				if (oldActiveRow != null)
				{
					oldActiveRow.IsActiveListItem = false;
					oldActiveRow.Invalidate();
				}

				if (value != null)
				{
					value.IsActiveListItem = true;
					value.Invalidate();
				}
			}
		}

		internal SmartRepeater<T> SmartRepeater { get; set; }

		internal List<SmartRepeaterRow<T>> Rows { get; private set; }

		/// <summary>
		/// Matches by reference on ListItem and returns the first match, or null.
		/// </summary>
		internal SmartRepeaterRow<T> FindRow(T listItem) { return Rows.Find(row => row.ListItem == listItem); }

		internal List<SmartRepeaterRow<T>> GetSortedRows()
		{
			// Sorts a copy, so Rows keeps its insertion order.
			var sortedRows = new List<SmartRepeaterRow<T>>(Rows);
			sortedRows.Sort((x, y) => x.Top.CompareTo(y.Top));
			return sortedRows;
		}
	}
}
