/*
 * Presents a placeholder's entries as a read-only list to outside code. Internal code fills and
 * edits the list through Add, Insert and RemoveAt on the wrapped Items list. The collection also
 * records the placeholder it belongs to.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ZenlaNia.Citavi.Citations
{
	public class PlaceholderEntryCollection : ReadOnlyCollection<PlaceholderEntry>
	{
		#region Fields

		private Placeholder _placeholder;

		#endregion

		internal PlaceholderEntryCollection(Placeholder placeholder) : base(new List<PlaceholderEntry>())
		{
			this._placeholder = placeholder;
		}

		#region Properties

		public Placeholder Placeholder => _placeholder;

		#endregion

		#region Methods

		internal void Add(PlaceholderEntry entry)
		{
			// Appends by inserting at the current end of the list.
			Insert(Count, entry);
		}

		internal void Insert(int index, PlaceholderEntry entry)
		{
			Items.Insert(index, entry);
		}

		internal void RemoveAt(int index)
		{
			Items.RemoveAt(index);
		}

		#endregion

	}
}
