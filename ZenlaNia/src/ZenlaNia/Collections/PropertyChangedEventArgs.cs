using System;

namespace ZenlaNia.Collections
{
	public delegate void PropertyChangedEventHandler<T>(object sender, PropertyChangedEventArgs<T> e);

	/// <summary>
	/// Raised by items that tell of their property changes with a typed descriptor.
	/// </summary>
	public interface INotifyPropertyChanged<T>
	{
		event PropertyChangedEventHandler<T> PropertyChanged;
	}

	/// <summary>
	/// A change of a property of a <typeparamref name="T"/>. A change of the item as a whole has no property
	/// and <see cref="IsReset"/> set.
	/// </summary>
	public class PropertyChangedEventArgs<T> : EventArgs, IPropertyChangedEventArgs
	{
		#region Fields

		readonly bool _isReset;

		#endregion

		#region Constructors

		public PropertyChangedEventArgs(PropertyDescriptor<T> property, object oldValue = null, ICollectionChangedEventArgs collectionChangedTrigger = null, IPropertyChangedEventArgs propertyChangedTrigger = null)
		{
			Property = property;
			OldValue = oldValue;
			CollectionChangedTrigger = collectionChangedTrigger;
			PropertyChangedTrigger = propertyChangedTrigger;
		}

		public PropertyChangedEventArgs(bool isReset)
		{
			_isReset = isReset;
		}

		#endregion

		#region Properties

		public PropertyDescriptor<T> Property { get; }

		IPropertyDescriptor IPropertyChangedEventArgs.Property => Property;

		public object OldValue { get; }

		public ICollectionChangedEventArgs CollectionChangedTrigger { get; }

		public IPropertyChangedEventArgs PropertyChangedTrigger { get; }

		public bool IsReset => _isReset || Property == null;

		#endregion
	}
}
