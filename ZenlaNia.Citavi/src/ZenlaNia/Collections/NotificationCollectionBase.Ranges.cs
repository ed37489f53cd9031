using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Collections
{
	/// <summary>
	/// Range operations on the collection: moving several items at once behind an anchor, the
	/// lowest/highest position of a selection, and the events around removing a range.
	/// </summary>
	public partial class NotificationCollectionBase<T>
	{
		#region Events

		public event EventHandler<CollectionChangingEventArgs<T>> BeforeRemoveRange;
		public event EventHandler<CollectionChangingEventArgs<T>> AfterRemoveRange;

		#endregion

		#region Methods

		/// <summary>
		/// The lowest position any of the items holds in the collection, -1 when none is in it.
		/// </summary>
		public int GetLowestIndex(IEnumerable<T> items)
		{
			var indexes = IndexesOf(items);
			return indexes.Count == 0 ? -1 : indexes.Min();
		}

		/// <summary>
		/// The highest position any of the items holds in the collection, -1 when none is in it.
		/// </summary>
		public int GetHighestIndex(IEnumerable<T> items)
		{
			var indexes = IndexesOf(items);
			return indexes.Count == 0 ? -1 : indexes.Max();
		}

		/// <summary>
		/// Moves the items, in the order they have in the collection, behind insertAfterItem (to the front
		/// when it is null), so they stand together there.
		/// </summary>
		public void MoveRange(IEnumerable<T> items, T insertAfterItem)
		{
			CheckWritable();
			if (items == null)
				return;

			var moving = items.Distinct().Where(item => this.Items.Contains(item) && !Equals(item, insertAfterItem)).OrderBy(item => this.Items.IndexOf(item)).ToList();
			var anchor = insertAfterItem;
			foreach (var item in moving)
			{
				MoveItem(item, anchor);
				anchor = item;
			}
		}

		protected virtual void OnBeforeRemoveRange(IEnumerable<T> items)
		{
			BeforeRemoveRange?.Invoke(this, new CollectionChangingEventArgs<T>(items));
		}

		protected virtual void OnAfterRemoveRange(IEnumerable<T> items)
		{
			AfterRemoveRange?.Invoke(this, new CollectionChangingEventArgs<T>(items));
		}

		List<int> IndexesOf(IEnumerable<T> items)
		{
			return items == null ? new List<int>() : items.Select(item => this.Items.IndexOf(item)).Where(index => index >= 0).ToList();
		}

		#endregion
	}
}
