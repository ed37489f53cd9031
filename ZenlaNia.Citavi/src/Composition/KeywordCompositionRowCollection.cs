/*
 * Holds the row list of KeywordComposition on top of NotificationCollection. It adds lookup and
 * membership tests by keyword descriptor, plus internal add, insert, clear and remove methods that
 * KeywordComposition uses to build the list.
 */
using System;
using System.Linq;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi.Composition
{
	[Serializable]
	public class KeywordCompositionRowCollection : NotificationCollection<KeywordCompositionRow>
	{
		internal KeywordCompositionRowCollection()
			: base(true, false, true, true) { }

		/// <summary>
		/// Hides the base indexer. It returns the first row for the property, or null when the
		/// property has no row.
		/// </summary>
		public new KeywordCompositionRow this[KeywordPropertyDescriptor property]
		{
			get
			{
				return this.FirstOrDefault(row => row.Property == property);
			}
		}

		internal void AddItemInternal(KeywordCompositionRow row)
		{
			base.AddItem(row, false);
		}

		internal void ClearInternal()
		{
			// Removes every item in one range call, passing the collection itself as the range.
			this.RemoveItemRange(this, false);
		}

		public bool Contains(KeywordPropertyDescriptor property)
		{
			return this.Any(row => row.Property == property);
		}

		internal void InsertItemInternal(int index, KeywordCompositionRow row)
		{
			this.InsertItem(index, row, false);
		}

		internal void RemoveItemInternal(KeywordCompositionRow row)
		{
			base.RemoveItem(row);
		}
	}
}
