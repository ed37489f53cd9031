/*
 * An ordered collection of composition rows built on NotificationCollection. It adds lookup by
 * property and internal add, insert, clear and remove helpers that the composition uses while
 * building or restoring its row list.
 */
using System;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;
using System.Linq;

namespace ZenlaNia.Citavi.Composition
{
	[Serializable]
	public class KnowledgeItemCompositionRowCollection : NotificationCollection<KnowledgeItemCompositionRow>
	{
		#region Constructors

		internal KnowledgeItemCompositionRowCollection() : base(true, false, true, true)
		{
		}

		#endregion

		#region Properties
		/// <summary>
		/// Returns the first row for the property, or null when no row has it.
		/// </summary>
		public KnowledgeItemCompositionRow this[KnowledgeItemPropertyDescriptor property] => this.FirstOrDefault(row => row.Property == property);
		#endregion

		#region Methods
		internal void AddItemInternal(KnowledgeItemCompositionRow row)
		{
			base.AddItem(row, false);
		}

		internal void ClearInternal()
		{
			// Removes all current items through the base range removal, passing the same false
			// flag used by the other internal helpers.
			RemoveItemRange(this, false);
		}

		public bool Contains(KnowledgeItemPropertyDescriptor property) => this.Any(row => row.Property == property);
		
		internal void InsertItemInternal(int index, KnowledgeItemCompositionRow row)
		{
			InsertItem(index, row, false);
		}

		internal void RemoveItemInternal(KnowledgeItemCompositionRow row)
		{
			base.RemoveItem(row);
		}

		#endregion
	}

}
