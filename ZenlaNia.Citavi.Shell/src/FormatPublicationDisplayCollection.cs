using System;
using System.ComponentModel;
using System.Linq;
using UltraGrid = Infragistics.Win.UltraWinGrid.UltraGrid;
using ZenlaNia.Collections;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// The references found for a placeholder entry, as rows of the format publication grid. A
	/// change of a row's check box is passed on as a change of that row.
	/// </summary>
	public class FormatPublicationDisplayCollection : BindingCollectionWrapper<Reference, FormatPublicationDisplayItem>
	{
		public FormatPublicationDisplayCollection(UltraGrid ultraGrid, NotificationCollection<Reference> references)
			: base(ultraGrid, references)
		{
		}

		public FormatPublicationDisplayItem Find(Predicate<FormatPublicationDisplayItem> match) => this.FirstOrDefault(item => match(item));

		protected override void InsertItem(int index, FormatPublicationDisplayItem item)
		{
			item.PropertyChanged += (sender, e) =>
			{
				var itemIndex = IndexOf(item);
				if (itemIndex >= 0)
					OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, itemIndex, TypeDescriptor.GetProperties(typeof(FormatPublicationDisplayItem))[e.PropertyName]));
			};
			base.InsertItem(index, item);
		}
	}
}
