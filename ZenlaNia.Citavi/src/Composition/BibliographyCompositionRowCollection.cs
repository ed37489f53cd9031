/*
 * Keeps a composition's rows and lets them be found by their reference property descriptor; the
 * internal methods forward to the base collection's add, insert and remove operations for use
 * within the assembly.
 */
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;
using System;
using System.Linq;

namespace ZenlaNia.Citavi.Composition
{
	[Serializable]
	public class BibliographyCompositionRowCollection : NotificationCollection<BibliographyCompositionRow>
	{
		internal BibliographyCompositionRowCollection() : base(true, false, true, true)
		{
		}

		/// <summary>
		/// Returns the first row whose descriptor matches, or null when none does.
		/// </summary>
		public BibliographyCompositionRow this[ReferencePropertyDescriptor property] => this.FirstOrDefault(row => row.Property == property);
		
		internal void AddItemInternal(BibliographyCompositionRow row)
		{
			AddItem(row, false);
		}
		internal void ClearInternal()
		{
			RemoveItemRange(this, false);
		}
		public bool Contains(ReferencePropertyDescriptor property)
		{
			return this.Any(row => row.Property == property);
		}
		internal void InsertItemInternal(int index, BibliographyCompositionRow row)
		{
			InsertItem(index, row, false);
		}
		internal void RemoveItemInternal(BibliographyCompositionRow row)
		{
			RemoveItem(row);
		}
	}
}
