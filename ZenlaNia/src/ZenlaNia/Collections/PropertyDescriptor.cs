using System;
using System.Collections.Generic;
using System.Globalization;

namespace ZenlaNia.Collections
{
	/// <summary>
	/// A property descriptor, whatever the item type.
	/// </summary>
	public interface IPropertyDescriptor
	{
		Enum PropertyEnum { get; }

		Type ComponentType { get; }

		string Name { get; }

		string GetNameLocalized(bool shortVersion = false, CultureInfo culture = null);
	}

	/// <summary>
	/// Describes one property of <typeparamref name="T"/>: how to read, write, compare and name it.
	/// </summary>
	public abstract class PropertyDescriptor<T> : IPropertyDescriptor, IComparer<T>
	{
		#region Properties

		/// <summary>
		/// The id of the property in its own enum.
		/// </summary>
		public abstract Enum PropertyEnum { get; }

		public abstract Type ComponentType { get; }

		public abstract bool CanSetValue { get; }

		/// <summary>
		/// The property's name in code.
		/// </summary>
		public virtual string Name => PropertyEnum?.ToString();

		#endregion

		#region Methods

		public abstract object GetValue(T item);

		public abstract void SetValue(T item, object value);

		public abstract int Compare(T x, T y);

		public abstract string GetNameLocalized(bool shortVersion = false, CultureInfo culture = null);

		/// <summary>
		/// The value as text; an empty text for no value.
		/// </summary>
		public virtual string GetValueAsString(T item) => GetValue(item).ToStringSafe();

		public override string ToString() => Name;

		#endregion
	}
}
