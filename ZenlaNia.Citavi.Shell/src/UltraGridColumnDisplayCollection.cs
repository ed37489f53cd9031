/*
 * Presents a notification collection of grid columns as a bindable list of display items whose
 * captions special rows can override. The collection sets itself as the parent of each item on
 * insert, and each item resolves its caption through that parent's special rows. Without a
 * matching row, the item falls back to the column header's caption.
 */
using Infragistics.Win.UltraWinGrid;
using ZenlaNia.Collections;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
	internal class UltraGridColumnDisplayCollection : BindingCollectionWrapper<UltraGridColumn, UltraGridColumnDisplayItem>
	{
		public UltraGridColumnDisplayCollection(ZenlaNia.Controls.UltraGrid ultraGrid, NotificationCollection<UltraGridColumn> sourceItems, UltraGridColumnChooserSpecialRowCollection specialRows = null) : base(ultraGrid, sourceItems)
		{
			this.SpecialRows = specialRows;
		}

		public UltraGridColumnChooserSpecialRowCollection SpecialRows { get; set; }

		/// <summary>
		/// Setting the parent before the base insert lets Caption consult SpecialRows; without it
		/// Caption would only return the header caption.
		/// </summary>
		protected override void InsertItem(int index, UltraGridColumnDisplayItem item) { item.ParentCollection = this; base.InsertItem(index, item); }

		protected override bool ShouldIgnoreSourceCollectionChange(CollectionChangedEventArgs<UltraGridColumn> e) => false;
	}

	internal class UltraGridColumnDisplayItem : IBindingCollectionWrapperItem<UltraGridColumn>, IDisplayItem<UltraGridColumn>
	{
		public UltraGridColumnDisplayItem()
		{

		}
	
		/// <summary>
		/// Example: for a column keyed "Title" with a special row keyed "Title", the row's caption
		/// is shown; with no such row or no special rows, the header caption; with no column, an
		/// empty string.
		/// </summary>
		public string Caption
		{
			get
			{
				if (UltraGridColumn == null)
					return string.Empty;

				if ( ParentCollection == null || ParentCollection.SpecialRows == null)
				{
					return UltraGridColumn.Header.Caption;
				}
				else
				{
					var row = ParentCollection.SpecialRows.GetRow(UltraGridColumn);

					if (row == null)
						return UltraGridColumn.Header.Caption;

					return row.Caption;
				}
			}
		}

		internal UltraGridColumnDisplayCollection ParentCollection { get; set; }
		internal UltraGridColumn UltraGridColumn { get; set; }

		#region IBindingCollectionWrapperItem<UltraGridColumn> Members

		UltraGridColumn IDisplayItem<UltraGridColumn>.SourceItem => UltraGridColumn;

		UltraGridColumn IBindingCollectionWrapperItem<UltraGridColumn>.SourceItem { get => this.UltraGridColumn; set => this.UltraGridColumn = value; }

		#endregion
	}
}
