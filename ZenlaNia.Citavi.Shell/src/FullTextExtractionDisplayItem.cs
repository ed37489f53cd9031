using ZenlaNia.Citavi.Persistence;
using ZenlaNia.Controls;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// One grid row of the full-text list: the location's reference and address, the kind of address, what the
	/// extraction reported and its outcome.
	/// </summary>
	internal class FullTextExtractionDisplayItem : IBindingCollectionWrapperItem<FullTextExtraction>, IDisplayItem<FullTextExtraction>
	{
		#region Properties

		public FullTextExtraction SourceItem { get; set; }

		public string ShortTitle => SourceItem?.Location?.Reference?.ShortTitle;

		public string Address => SourceItem?.Location?.Address?.ToString();

		public string LinkedResourceType => SourceItem?.Location?.Address == null ? null : SourceItem.Location.Address.LinkedResourceType.GetEnumName();

		/// <summary>
		/// The note the extraction left, e.g. why it failed.
		/// </summary>
		public string ExtractionResult => SourceItem?.Info;

		public string ExtractionStatus => SourceItem == null ? null : SourceItem.Result.GetEnumName();

		#endregion

		#region IDisplayItem<FullTextExtraction> Members

		FullTextExtraction IDisplayItem<FullTextExtraction>.SourceItem => SourceItem;

		#endregion
	}
}
