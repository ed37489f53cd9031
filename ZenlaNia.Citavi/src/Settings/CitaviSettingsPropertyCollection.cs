using System;
using System.Collections;

namespace ZenlaNia.Citavi.Settings
{
	/// <summary>
	/// Represents a collection of CitaviSettingsProperty objects.
	/// </summary>
	public class CitaviSettingsPropertyCollection : ICollection, ICloneable
	{
		#region Variables

		/// <summary>
		/// The variable that stores all setting properties as key-value pairs.
		/// </summary>
		Hashtable _hashtable;

		/// <summary>
		/// A value indicating whether this collection is read-only.
		/// </summary>
		bool _readOnly;

		#endregion

		#region Constructors

		///<summary>
		///Initializes a new instance of the CitaviSettingsPropertyCollection class. There are no parameters.
		///</summary>
		internal CitaviSettingsPropertyCollection()
		{
			// Names are compared ignoring case under the current culture, so "Foo" and "foo" are
			// the same key.
			_hashtable = new Hashtable(10, StringComparer.CurrentCultureIgnoreCase);
		}

		/// <summary>
		/// The copy shares the property objects and starts writable, even when cloned from a
		/// read-only collection.
		/// </summary>
		private CitaviSettingsPropertyCollection(Hashtable h) { _hashtable = (Hashtable)h.Clone(); }

		#endregion

		#region Methods

		/// <summary>
		/// Returns null when the name is absent.
		/// </summary>
		internal CitaviSettingsProperty this[string name] => _hashtable[name] as CitaviSettingsProperty;

		internal void Add(CitaviSettingsProperty property)
		{
			if (_readOnly) { throw new NotSupportedException(); }

			// Throws on a name already present in any casing, or on a null name.
			_hashtable.Add(property.Name, property);
		}
		internal void Clear()
		{
			if (_readOnly) { throw new NotSupportedException(); }

			_hashtable.Clear();
		}
		public object Clone() { return new CitaviSettingsPropertyCollection(_hashtable); }

		/// <summary>
		/// Yields the properties themselves, in no guaranteed order.
		/// </summary>
		public IEnumerator GetEnumerator() { return _hashtable.Values.GetEnumerator(); }

		internal void Remove(string name)
		{
			if (_readOnly) { throw new NotSupportedException(); }

			// A name that is not present is ignored.
			if (_hashtable[name] is not CitaviSettingsProperty item) { return; }

			_hashtable.Remove(name);
		}
		/// <summary>
		/// Read-only cannot be undone.
		/// </summary>
		internal void SetReadOnly()
		{
			if (_readOnly) { return; }

			_readOnly = true;
		}

		/// <summary>
		/// Gets the number of settings properties in the CitaviSettingsPropertyCollection.
		/// </summary>
		public int Count => _hashtable.Count;
		/// <summary>
		/// Gets a value indicating whether access to the CitaviSettingsPropertyCollection is synchronized (thread-safe).
		/// </summary>
		public bool IsSynchronized => false;
		/// <summary>
		/// Gets an object that can be used to synchronize access to the CitaviSettingsPropertyCollection.
		/// </summary>
		public object SyncRoot => this;

		/// <summary>
		/// Copies the CitaviSettingsPropertyCollection values to a one-dimensional Array instance at the specified index.
		/// </summary>
		/// <param name="array">The CitaviSettingsPropertyCollection values destination Array instance.</param>
		/// <param name="index">A 32-bit integer that represents the index in the array instance to start the copy operation.</param>
		public void CopyTo(Array array, int index) { _hashtable.Values.CopyTo(array, index); }

		#endregion
	}
}
