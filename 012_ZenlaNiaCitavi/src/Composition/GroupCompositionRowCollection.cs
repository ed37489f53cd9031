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
		/// Returns null when no row has the property.
		/// </summary>
		public GroupCompositionRow this[GroupPropertyDescriptor property] => this.FirstOrDefault(row => row.Property == property);

		internal void AddItemInternal(GroupCompositionRow row) => base.AddItem(row, raiseNotify: false);
		/// <summary>
		/// Removes every item with notification suppressed.
		/// </summary>
		internal void ClearInternal() => this.RemoveItemRange(this, raiseNotify: false);
		public bool Contains(GroupPropertyDescriptor property) => this.Any(row => row.Property == property);
		internal void InsertItemInternal(int index, GroupCompositionRow row) => this.InsertItem(index, row, raiseNotify: false);
		internal void RemoveItemInternal(GroupCompositionRow row) => base.RemoveItem(row);
	}
}
