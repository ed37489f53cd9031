/*
 * Wraps a notification collection of Category objects as a grid-bound list of CategoryDisplayItem
 * rows. Each inserted row gets the collection's Flat setting, and only some source item changes
 * are passed on to the wrapper.
 */
using System.Linq;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Shell
{
	internal class CategoryDisplayCollection : BindingCollectionWrapper<Category, CategoryDisplayItem>
	{
		#region Constructors

		internal CategoryDisplayCollection(UltraGrid ultraGrid, NotificationCollection<Category> categories, bool flat = false) :
			base(ultraGrid, categories, null)
		{
			Flat = flat;
		}

		#endregion

		#region Properties

		public bool Flat { get; private set; }

		#endregion

		#region Methods

		/// <summary>
		/// Flat is copied onto the item before the base insert, so every row in this collection
		/// uses the same indentation mode for FullName.
		/// </summary>
		protected override void InsertItem(int index, CategoryDisplayItem item)
		{
			item.Flat = Flat;

			base.InsertItem(index, item);
		}

		/// <summary>
		/// Returning true drops the change. Only ItemChanged events can be dropped. A reset
		/// trigger, a trigger without a CategoryPropertyDescriptor, or a change to Name or
		/// KnowledgeItems is passed on. A change to any other category property is ignored.
		/// </summary>
		protected override bool ShouldIgnoreSourceCollectionChange(CollectionChangedEventArgs<Category> e)
		{
			if (e.ChangeType == CollectionChangeType.ItemChanged)
			{
				if (e.Records.First().Trigger.IsReset)
				{
					return false;
				}

				var propertyDescriptor = e.FirstRecordTriggerProperty as CategoryPropertyDescriptor;
				if (propertyDescriptor == null)
					return false;

				return propertyDescriptor != CategoryPropertyDescriptor.Name && propertyDescriptor != CategoryPropertyDescriptor.KnowledgeItems;
			}

			return false;
		}

		#endregion
	}
}
