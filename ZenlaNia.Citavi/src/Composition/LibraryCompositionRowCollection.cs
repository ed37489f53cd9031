/*
 * A notification collection of library composition rows, with lookup and containment tests by
 * property. The internal add, insert and clear methods call the base methods with a false flag.
 * The removal method calls RemoveItem without one.
 */
using ZenlaNia.Collections;
using System;
using System.Linq;

namespace ZenlaNia.Citavi.Composition
{
	[Serializable]
	public class LibraryCompositionRowCollection : NotificationCollection<LibraryCompositionRow>
	{
		#region Constructors

		internal LibraryCompositionRowCollection() : base(
			true,
			false,
			true,
			true)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Returns the first row for the property, or null when none exists.
		/// </summary>
		public LibraryCompositionRow this[Metadata.LibraryPropertyDescriptor property] => this.FirstOrDefault(row => row.Property == property);

		#endregion

		#region Methods

		internal void AddItemInternal(LibraryCompositionRow row)
		{
			base.AddItem(row, false);
		}

		internal void ClearInternal()
		{
			base.RemoveItemRange(this, false);
		}

		public bool Contains(Metadata.LibraryPropertyDescriptor property) => this.Any(row => row.Property == property);

		internal void InsertItemInternal(int index, LibraryCompositionRow row)
		{
			base.InsertItem(index, row, false);
		}

		internal void RemoveItemInternal(LibraryCompositionRow row)
		{
			base.RemoveItem(row);
		}

		#endregion
	}
}
