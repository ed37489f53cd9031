using System.Collections;
using Infragistics.Win.UltraWinGrid;

namespace ZenlaNia.Citavi.Shell
{
  public class ImportSessionSortComparer : IComparer
  {
    public int Compare(object x, object y)
    {
      // Only x is examined: a group of x with no rows sorts first, and every other pair sorts x
      // after y.
      if (((UltraGridGroupByRow) x).Rows.Count == 0)                  
        return -1;
      
      return 1;
    }
  }
}
