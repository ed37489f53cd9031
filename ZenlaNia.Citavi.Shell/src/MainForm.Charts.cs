using Infragistics.Win.UltraWinToolbars;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.Shell
{
	public partial class MainForm
	{
		/// <summary>
		/// Fills the chart list tool keyed like <paramref name="pageId"/> with one line per value of its table:
		/// the filtered references counted by reference type (current collection), or the selected references'
		/// quotations counted by quotation type (reference citations; the tree chart lists each reference under its type).
		/// Pie charts show shares in percent, bar charts a bar as long as the share.
		/// </summary>
		async Task UpdateChartAsync(MainFormTableVisualizationControlPageID pageId)
		{
			var key = pageId.ToString();
			if (!MainTBM.Tools.Exists(key) || !(MainTBM.Tools[key] is ListTool listTool)) return;

			var isCurrentCollection = pageId == MainFormTableVisualizationControlPageID.CurrentCollectionPieChart || pageId == MainFormTableVisualizationControlPageID.CurrentCollectionBarChart;
			var references = (isCurrentCollection ? GetFilteredReferences() : GetSelectedReferences()).ToList();

			// Counting reads the snapshot only, so it runs off the UI thread.
			var rows = await Task.Run(() => isCurrentCollection
				? references.GroupBy(reference => reference.ReferenceType?.NameLocalized ?? string.Empty).Select(group => (Label: group.Key, Count: group.Count(), Children: (List<(string, int)>)null)).ToList()
				: references.SelectMany(reference => reference.Quotations.Select(quotation => (Reference: reference, quotation.QuotationType)))
					.GroupBy(item => item.QuotationType)
					.Select(group => (Label: group.Key.ToString(), Count: group.Count(), Children: group.GroupBy(item => item.Reference).Select(byReference => (byReference.Key.ShortTitle, byReference.Count())).ToList()))
					.ToList());

			var total = Math.Max(1, rows.Sum(row => row.Count));
			listTool.ListToolItems.Clear();
			foreach (var row in rows.OrderByDescending(row => row.Count))
			{
				switch (pageId)
				{
					case MainFormTableVisualizationControlPageID.CurrentCollectionPieChart:
					case MainFormTableVisualizationControlPageID.ReferenceCitationsPieChart:
						listTool.ListToolItems.Add(row.Label, $"{row.Label}: {row.Count} ({100.0 * row.Count / total:0}%)");
						break;
					case MainFormTableVisualizationControlPageID.CurrentCollectionBarChart:
					case MainFormTableVisualizationControlPageID.ReferenceCitationsBarChart:
						listTool.ListToolItems.Add(row.Label, $"{row.Label} {new string('\u2588', Math.Max(1, 20 * row.Count / total))} {row.Count}");
						break;
					case MainFormTableVisualizationControlPageID.ReferenceCitationsTreeChart:
						listTool.ListToolItems.Add(row.Label, $"{row.Label} ({row.Count})");
						foreach (var (shortTitle, count) in row.Children) listTool.ListToolItems.Add(string.Empty, $"    {shortTitle} ({count})");
						break;
				}
			}
		}
	}
}
