namespace ZenlaNia.Collections
{
	/// <summary>
	/// Items of a sorted collection that decide themselves whether a change of theirs needs a new sort.
	/// </summary>
	public interface IResortAfterItemChange<T>
	{
		/// <summary>
		/// True when the change <paramref name="e"/> cannot move the item, so the collection need not sort again.
		/// </summary>
		bool SuppressResort(PropertyChangedEventArgs<T> e);
	}
}
