using System;
using UltraGrid = Infragistics.Win.UltraWinGrid.UltraGrid;
using ZenlaNia.Collections;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// The items of the recycle bin as rows of the recycle bin dialog's grid.
	/// </summary>
	internal class RecycleBinDisplayCollection : BindingCollectionWrapper<RecycleBinItem, RecycleBinDisplayItem>
	{
		public RecycleBinDisplayCollection(UltraGrid ultraGrid, NotificationCollection<RecycleBinItem> items)
			: base(ultraGrid, items)
		{
		}
	}

	/// <summary>
	/// One grid row of the recycle bin: the deleted item's description, who deleted it and when, and
	/// whether the row is checked for restoring or final deletion.
	/// </summary>
	internal class RecycleBinDisplayItem : IBindingCollectionWrapperItem<RecycleBinItem>, IDisplayItem<RecycleBinItem>
	{
		#region Properties

		public RecycleBinItem SourceItem { get; set; }

		public string Description => SourceItem?.Description;

		public string DeletedBy => SourceItem?.DeletedBy;

		public DateTime DeletionDate => SourceItem?.DeletionDate ?? DateTime.MinValue;

		public bool IsSelected { get; set; }

		#endregion

		#region IDisplayItem<RecycleBinItem> Members

		RecycleBinItem IDisplayItem<RecycleBinItem>.SourceItem => SourceItem;

		#endregion
	}
}
