/*
 * Extension method that tells whether a grid's current group-by columns differ from a saved list
 * of columns.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.Misc;
using ZenlaNia.Controls;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Citavi.Shell.AddOns.ExportToZip
{
	internal static class InfragisticsUtilities
	{
		public static bool IsGroupByChange(this SortedColumnsCollection sortedColumns, List<UltraGridColumn> previousGroupByColumns)
		{
		    var currentGroupByColumns = new List<UltraGridColumn>();
		    // Group-by columns lead the sorted collection, so collecting stops at the first plain
		    // sort column.
		    foreach (UltraGridColumn item in sortedColumns)
		    {
		      if (item.IsGroupByColumn)
		      {
		        currentGroupByColumns.Add(item);
		      }
		      else
		      {
		        break;
		      }
		    }

		    if (!currentGroupByColumns.Any())
		    {
		      return previousGroupByColumns is not null && previousGroupByColumns.Any(); // Only true if the grid was grouped before
		    }

		    // Past a count check, columns are compared pairwise by Key in order. Grouping [A, B]
		    // against a previous [B, A] counts as a change.
		    if ((previousGroupByColumns is null) || (currentGroupByColumns.Count != previousGroupByColumns.Count))
		      return true;

		    for (var i = 0; i < currentGroupByColumns.Count; i++)
		    {
		      if (string.CompareOrdinal(previousGroupByColumns[i].Key, currentGroupByColumns[i].Key) != 0)
		      {
		        return true;
		      }
		    }
		    return false;
		}
	}
}
