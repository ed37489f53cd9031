/*
 * Orders grid cells for sorting by the task item behind each cell's row, choosing a rule by the
 * cell's column key. Null cells and rows without a task item sort first. Library location and name
 * columns order by the task's reference, short title by the cell value in the current culture, and
 * any other column defers to the task item property descriptor for that key.
 */
using System.Collections;
using System.Linq;
using Infragistics.Win.UltraWinGrid;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
	internal class UltraGridCellTaskPlannerDisplayItemPropertyComparer : IComparer
	{
		/// <summary>
		/// Created on the first read of Default and shared by every caller afterwards.
		/// </summary>
		private static UltraGridCellTaskPlannerDisplayItemPropertyComparer _default;
		private UltraGridCellTaskPlannerDisplayItemPropertyComparer() { }

		public static UltraGridCellTaskPlannerDisplayItemPropertyComparer Default
		{
			get
			{
				if (_default == null)
					_default = new UltraGridCellTaskPlannerDisplayItemPropertyComparer();
				return _default;
			}
		}

		public bool UseDateForCreatedAndModifiedColumns { get; set; }

		public int Compare(object x, object y)
		{
			var cx = x as UltraGridCell;
			var cy = y as UltraGridCell;

			if (cx == null)
			{
				if (cy == null)
					return 0;
				else
					return -1;
			}
			else if (cy == null)
			{
				return 1;
			}

			var tx = cx.Row.GetSourceItem<TaskItem, TaskPlannerDisplayItem>();
			var ty = cy.Row.GetSourceItem<TaskItem, TaskPlannerDisplayItem>();

			if (tx == null)
			{
				if (ty == null)
					return 0;
				else
					return -1;
			}
			else if (ty == null)
				return 1;

			// Only x's column key is read, so both cells are taken to belong to the same column.
			var key = cx.Column.Key;

			switch (key)
			{
				// Tasks without a reference sort after those with one, the reverse of the null-row
				// order above. The same holds for references with no library location that has a
				// non-null library; otherwise the two locations compare themselves.
				case "LibraryLocations":
					var rx = tx.Reference;
					var ry = ty.Reference;

					if (rx == null)
					{
						if (ry == null)
							return 0;

						return 1;
					}
					if (ry == null)
						return -1;

					var locx = rx.Locations.FirstOrDefault(item => item.LocationType == LocationType.Library && item.Library != null);
					var locy = ry.Locations.FirstOrDefault(item => item.LocationType == LocationType.Library && item.Library != null);

					if (locx == null)
					{
						if (locy == null)
							return 0;

						return 1;
					}
					if (locy == null)
						return -1;

					return locx.CompareTo(locy);
				// Here a missing reference sorts first instead; when both or neither task has a
				// reference, the cell values decide.
				case "Name":

					var tu = tx.Reference;
					var uu = ty.Reference;

					if (tu == null)
					{
						if (uu == null)
							return System.StringComparer.CurrentCulture.Compare(cx.Value, cy.Value);

						return -1;
					}

					if (uu == null)
						return 1;

					return System.StringComparer.CurrentCulture.Compare(cx.Value, cy.Value);
				case "ShortTitle":
						return System.StringComparer.CurrentCulture.Compare(cx.Value, cy.Value);
				default:
					// Any key not matched above, including created and modified columns, is
					// compared through the descriptor found for that key.
					var pd = TaskItemPropertyDescriptor.GetPropertyDescriptor(key);
					return pd.Compare(tx, ty);
			}
		}
	}
}
