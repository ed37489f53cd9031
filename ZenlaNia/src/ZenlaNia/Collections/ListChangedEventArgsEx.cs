using System.ComponentModel;

namespace ZenlaNia.Collections
{
	/// <summary>
	/// A <see cref="ListChangedEventArgs"/> that can carry the changed item.
	/// </summary>
	public class ListChangedEventArgsEx : ListChangedEventArgs
	{
		public ListChangedEventArgsEx(ListChangedType listChangedType, int newIndex) : base(listChangedType, newIndex)
		{
		}

		public ListChangedEventArgsEx(ListChangedType listChangedType, int newIndex, int oldIndex) : base(listChangedType, newIndex, oldIndex)
		{
		}

		/// <summary>
		/// The item at <paramref name="index"/> changed.
		/// </summary>
		public ListChangedEventArgsEx(int index, object item) : base(ListChangedType.ItemChanged, index) => Item = item;

		public object Item { get; }
	}
}
