namespace ZenlaNia.Collections
{
	/// <summary>
	/// Decides which items of a bound collection are shown.
	/// </summary>
	public interface IBindingCollectionFilter<T>
	{
		bool IsMatch(T item, bool requery = false);

		/// <summary>
		/// True when every change of an item must check the item again.
		/// </summary>
		bool ForceCheck { get; }
	}

	/// <summary>
	/// An item of a bound list that shows a source item.
	/// </summary>
	public interface IBindingCollectionWrapperItem<T>
	{
		T SourceItem { get; }
	}

}
