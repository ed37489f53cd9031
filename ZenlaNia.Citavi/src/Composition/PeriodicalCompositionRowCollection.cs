/*
 * Holds the row list of a periodical composition on top of NotificationCollection. It adds lookup
 * and membership tests by periodical descriptor, plus internal add, insert, clear and remove
 * methods for code that builds the list.
 */
using System;
using System.Linq;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi.Composition
{
	[Serializable]
	public class PeriodicalCompositionRowCollection : NotificationCollection<PeriodicalCompositionRow>
	{
		internal PeriodicalCompositionRowCollection()
			: base(true, false, true, true) { }

		/// <summary>
		/// Hides the base indexer. It returns the first row whose Property equals the descriptor,
		/// or null if there is none.
		/// </summary>
		public new PeriodicalCompositionRow this[PeriodicalPropertyDescriptor property]
		{
			get
			{
				return this.FirstOrDefault(row => row.Property == property);
			}
		}

		internal void AddItemInternal(PeriodicalCompositionRow row)
		{
			base.AddItem(row, false);
		}

		internal void ClearInternal()
		{
			// Clears the list by removing the collection's own items as one range.
			this.RemoveItemRange(this, false);
		}

		public bool Contains(PeriodicalPropertyDescriptor property)
		{
			return this.Any(row => row.Property == property);
		}

		internal void InsertItemInternal(int index, PeriodicalCompositionRow row)
		{
			this.InsertItem(index, row, false);
		}

		internal void RemoveItemInternal(PeriodicalCompositionRow row)
		{
			base.RemoveItem(row);
		}
	}
}
