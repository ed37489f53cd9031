using ZenlaNia.Citavi.Persistence;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using UltraGrid = Infragistics.Win.UltraWinGrid.UltraGrid;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// The full-text extractions of a project as rows of the full-text list's grid.
	/// </summary>
	internal class FullTextExtractionDisplayCollection : BindingCollectionWrapper<FullTextExtraction, FullTextExtractionDisplayItem>
	{
		public FullTextExtractionDisplayCollection(UltraGrid ultraGrid, NotificationCollection<FullTextExtraction> extractions)
			: base(ultraGrid, extractions)
		{
		}
	}
}
