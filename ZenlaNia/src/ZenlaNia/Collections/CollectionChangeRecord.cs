namespace ZenlaNia.Collections
{
	/// <summary>
	/// One item of a collection change, with its position before and after.
	/// </summary>
	public class CollectionChangeRecord<T>
	{
		#region Constructors

		public CollectionChangeRecord(T item, int index = -1, int oldIndex = -1, PropertyChangedEventArgs<T> trigger = null)
		{
			Item = item;
			Index = index;
			OldIndex = oldIndex;
			Trigger = trigger;
		}

		#endregion

		#region Properties

		public T Item { get; }

		/// <summary>
		/// The position after the change; -1 when unknown or removed.
		/// </summary>
		public int Index { get; }

		/// <summary>
		/// Same as <see cref="Index"/>.
		/// </summary>
		public int NewIndex => Index;

		/// <summary>
		/// The position before the change; -1 when unknown or added.
		/// </summary>
		public int OldIndex { get; }

		/// <summary>
		/// The property change of the item that caused this record (for changes of kind <see cref="CollectionChangeType.PropertyChanged"/>).
		/// </summary>
		public PropertyChangedEventArgs<T> Trigger { get; }

		#endregion

		public override string ToString() => Item + " (" + OldIndex + " -> " + Index + ")";
	}
}
