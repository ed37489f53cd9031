/*
 * Orders Infragistics group-by rows by the project category that their value names, using the
 * category's own CompareTo. At each stage (not a group-by row, null value, empty or unknown
 * category name) the missing side sorts first, and two missing sides compare equal.
 */
using System.Collections;
using Infragistics.Win.UltraWinGrid;

namespace ZenlaNia.Citavi.Shell.AddOns.ExportToZip;

internal class CategoryGroupByRowComparer : IComparer
{
	private readonly Project _project;

	public CategoryGroupByRowComparer(Project project) => _project = project;

	int IComparer.Compare(object x, object y)
	{
		var otherGroupByRow = y as UltraGridGroupByRow;
		var groupByRow = x as UltraGridGroupByRow;
		if (groupByRow == null)
		{
			return otherGroupByRow == null ? 0 : -1;
		}

		if (otherGroupByRow == null)
		{
			return 1;
		}

		var x1 = groupByRow.Value;
		var y1 = otherGroupByRow.Value;
		if (x1 == null)
		{
			return y1 == null ? 0 : -1;
		}

		if (y1 == null)
		{
			return 1;
		}

		// The value's text is looked up as a category name; empty text skips the lookup and counts
		// as unknown.
		var category1 = string.IsNullOrEmpty(x1.ToString()) ? null : _project.AllCategories.FindName(x1.ToString());
		var category2 = string.IsNullOrEmpty(y1.ToString()) ? null : _project.AllCategories.FindName(y1.ToString());
		if (category1 == null)
		{
			return category2 == null ? 0 : -1;
		}

		if (category2 == null)
		{
			return 1;
		}

		return category1.CompareTo(category2);
	}
}
