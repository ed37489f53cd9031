using System.ComponentModel;

namespace ZenlaNia.Collections
{
	/// <summary>
	/// A <see cref="PropertyChangedEventArgs"/> for the standard change event that also carries the property descriptor,
	/// the old value and the change that caused it. Without a descriptor it stands for a change of the item as a whole.
	/// </summary>
	public class CitaviPropertyChangedEventArgs : PropertyChangedEventArgs, IPropertyChangedEventArgs
	{
		#region Constructors

		public CitaviPropertyChangedEventArgs(string propertyId, IPropertyDescriptor property = null, object oldValue = null, ICollectionChangedEventArgs collectionChangedTrigger = null, IPropertyChangedEventArgs propertyChangedTrigger = null)
			: base(propertyId)
		{
			PropertyDescriptor = property;
			OldValue = oldValue;
			CollectionChangedTrigger = collectionChangedTrigger;
			PropertyChangedTrigger = propertyChangedTrigger;
		}

		/// <summary>
		/// A change of the item as a whole (<paramref name="isReset"/> true) or of nothing in particular.
		/// </summary>
		public CitaviPropertyChangedEventArgs(bool isReset) : base(string.Empty) => _isReset = isReset;

		readonly bool _isReset = true;

		#endregion

		#region Properties

		public IPropertyDescriptor PropertyDescriptor { get; }

		/// <summary>
		/// Same as <see cref="PropertyDescriptor"/>.
		/// </summary>
		public IPropertyDescriptor Property => PropertyDescriptor;

		IPropertyDescriptor IPropertyChangedEventArgs.Property => PropertyDescriptor;

		public object OldValue { get; }

		public ICollectionChangedEventArgs CollectionChangedTrigger { get; }

		public IPropertyChangedEventArgs PropertyChangedTrigger { get; }

		public bool IsReset => _isReset && PropertyDescriptor == null;

		#endregion

		#region Methods

		/// <summary>
		/// The same change as a typed <see cref="PropertyChangedEventArgs{T}"/>.
		/// </summary>
		public PropertyChangedEventArgs<T> ToLegacy<T>() => IsReset
			? new PropertyChangedEventArgs<T>(true)
			: new PropertyChangedEventArgs<T>(PropertyDescriptor as PropertyDescriptor<T>, OldValue, CollectionChangedTrigger, PropertyChangedTrigger);

		/// <summary>
		/// The typed change as a <see cref="CitaviPropertyChangedEventArgs"/>; null for null.
		/// </summary>
		public static CitaviPropertyChangedEventArgs FromLegacy<T>(PropertyChangedEventArgs<T> e) => e == null
			? null
			: new CitaviPropertyChangedEventArgs(e.Property?.Name, e.Property, e.OldValue, e.CollectionChangedTrigger, e.PropertyChangedTrigger);

		#endregion
	}
}
