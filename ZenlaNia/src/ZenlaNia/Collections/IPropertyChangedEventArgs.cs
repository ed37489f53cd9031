namespace ZenlaNia.Collections
{
	/// <summary>
	/// A property change, whatever the item type: which property, its old value, and the change that caused it.
	/// </summary>
	public interface IPropertyChangedEventArgs
	{
		IPropertyDescriptor Property { get; }

		object OldValue { get; }

		ICollectionChangedEventArgs CollectionChangedTrigger { get; }

		IPropertyChangedEventArgs PropertyChangedTrigger { get; }

		/// <summary>
		/// True when the item changed as a whole, not one property.
		/// </summary>
		bool IsReset { get; }
	}
}
