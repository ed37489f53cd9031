using System.Collections;
using Infragistics.Win.UltraWinGrid;

namespace ZenlaNia.Citavi.Shell
{
  public class ImportSessionSortComparer : IComparer
  {
    public int Compare(object x, object y)
    {
      // A group with no rows sorts before a group with rows; groups of the same kind compare
      // equal.
      bool xEmpty = ((UltraGridGroupByRow) x).Rows.Count == 0;
      bool yEmpty = ((UltraGridGroupByRow) y).Rows.Count == 0;
      if (xEmpty == yEmpty)
        return 0;
      
      return xEmpty ? -1 : 1;
    }
  }
}
