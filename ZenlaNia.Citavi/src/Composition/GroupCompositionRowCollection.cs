/*
 * Ordered row collection with lookup by property and internal add, insert, clear and remove
 * helpers that GroupComposition uses to edit its rows.
 */
using System;
using ZenlaNia.Collections;
using ZenlaNia.Citavi.Metadata;
using System.Linq;

namespace ZenlaNia.Citavi.Composition
{
	[Serializable]
	public class GroupCompositionRowCollection : NotificationCollection<GroupCompositionRow>
	{
		internal GroupCompositionRowCollection() : base(true, false, true, true)
		{
		}

		/// <summary>
		/// Returns the first row for the property, or null when there is none.
		/// </summary>
		public GroupCompositionRow this[GroupPropertyDescriptor property] => this.FirstOrDefault(row => row.Property == property);

		internal void AddItemInternal(GroupCompositionRow row) => base.AddItem(row, false);
		/// <summary>
		/// Removes every item; callers suspend the notification around it.
		/// </summary>
		internal void ClearInternal() => this.RemoveItemRange(this, false);
		public bool Contains(GroupPropertyDescriptor property) => this.Any(row => row.Property == property);
		internal void InsertItemInternal(int index, GroupCompositionRow row) => this.InsertItem(index, row, false);
		internal void RemoveItemInternal(GroupCompositionRow row) => base.RemoveItem(row);
	}
}
