/*
 * Sums each row's "ProgressCount" cell for a grid summary, treating -1 as an unknown count; only
 * the end step does any work.
 */
using Infragistics.Win.UltraWinGrid;

namespace ZenlaNia.Citavi.Shell
{
  public class ProgressSummaryCalculator : ICustomSummaryCalculator
  {

    public void AggregateCustomSummary(SummarySettings summarySettings, UltraGridRow row)
    {
    }

    public void BeginCustomSummary(SummarySettings summarySettings, RowsCollection rows)
    {
    }

    public object EndCustomSummary(SummarySettings summarySettings, RowsCollection rows)
    {
      int val = 0;
      bool isIndeterminate = true;
      foreach (UltraGridRow row in rows)
      {
        if((int) row.GetCellValue("ProgressCount") != -1)
          isIndeterminate = false;
        val += (int) row.GetCellValue("ProgressCount") == -1 ? 0 : (int) row.GetCellValue("ProgressCount");
      }

      // Returns -1 when every row is unknown or there are no rows; otherwise counts 3, -1 and 4
      // give 7.
      return isIndeterminate ? -1 : val;
    }
  }
}
