using System;
using System.Collections;
using System.Collections.Generic;

namespace ZenlaNia.Citavi.Settings
{
	/// <summary>
	/// Represents a collection of CitaviSettingsPropertyValue objects.
	/// </summary>
	public class CitaviSettingsPropertyValueCollection : IEnumerable<CitaviSettingsPropertyValue>
	{
		#region Variables

		/// <summary>
		/// The variable that stores the index of all setting property values.
		/// </summary>
		Hashtable _indices;

		/// <summary>
		/// The variable that stores all setting property values.
		/// </summary>
		List<CitaviSettingsPropertyValue> _values;

		/// <summary>
		/// A value indicating whether this collection is read-only.
		/// </summary>
		bool _readOnly;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the CitaviSettingsPropertyValueCollection class.
		/// </summary>
		public CitaviSettingsPropertyValueCollection()
		{
			// Maps each name, ignoring case under the current culture, to its position in _values;
			// the list keeps insertion order.
			_indices = new Hashtable(10, StringComparer.CurrentCultureIgnoreCase);
			_values = new List<CitaviSettingsPropertyValue>();
		}

		#endregion

		#region Methods

		/// <summary>
		/// The variable that stores a setting property value.
		/// </summary>
		/// <param name="name">The name of the <see cref="CitaviSettingsPropertyValue"/> to retrieve.</param>
		public CitaviSettingsPropertyValue this[string name]
		{
			get
			{
				var obj = _indices[name];

				if (obj == null
					|| obj is not int) { return null; }

				var index = (int)obj;

				// Guards against an index left past the end of the list.
				if (index >= _values.Count) { return null; }

				return _values[index];
			}
		}

		/// <summary>
		/// Adds a CitaviSettingsPropertyValue to the end of the CitaviSettingsPropertyValueCollection.
		/// </summary>
		/// <param name="property">The <see cref="CitaviSettingsPropertyValue"/> to be added to the end of the <see cref="CitaviSettingsPropertyValueCollection"/>.</param>
		public void Add(CitaviSettingsPropertyValue property)
		{
			if (_readOnly) { throw new NotSupportedException(); }

			_values.Add(property);

			var index = _values.Count - 1;

			// The value is appended before it is indexed. If indexing fails, for example on a
			// duplicate name, the exception is swallowed: the value stays in the list, counted and
			// enumerated, while lookup by name still finds the earlier entry.
			try { _indices.Add(property.Name, index); }
			catch (Exception ex) { _ = ex; }
		}

		/// <summary>
		/// Returns an enumerator that iterates through the <see cref="CitaviSettingsPropertyValueCollection"/> .
		/// </summary>
		public IEnumerator<CitaviSettingsPropertyValue> GetEnumerator() { return _values.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return _values.GetEnumerator(); }

		/// <summary>
		/// Removes the element with the specified name from the <see cref="CitaviSettingsPropertyValueCollection"/>.
		/// </summary>
		/// <param name="name">The name of the <see cref="CitaviSettingsPropertyValue"/> to remove.</param>
		public void Remove(string name)
		{
			if (_readOnly) { throw new NotSupportedException(); }

			var obj = _indices[name];

			// Unknown names are ignored.
			if (obj == null
				|| obj is not int) { return; }

			var index = (int)obj;

			if (index >= _values.Count) { return; }

			// Every later value shifts down one position, so stored indices above the removed one
			// are decremented. Removing b from a, b, c moves c from 2 to 1.
			_values.RemoveAt(index);
			_indices.Remove(name);

			// Keys are gathered first because changing the table while enumerating it would
			// invalidate the enumerator.
			var toIncrement = new ArrayList();

			foreach (DictionaryEntry entry in _indices)
			{
				if ((int)entry.Value > index) { toIncrement.Add(entry.Key); }
			}

			foreach (string key in toIncrement) { _indices[key] = (int)_indices[key] - 1; }
		}

		/// <summary>
		/// Sets the <see cref="CitaviSettingsPropertyValueCollection"/> to be read-only.
		/// </summary>
		public void SetReadOnly()
		{
			// Read-only cannot be undone.
			if (_readOnly) { return; }

			_readOnly = true;
		}

		/// <summary>
		/// Gets the number of elements in the CitaviSettingsPropertyValueCollection.
		/// </summary>
		public int Count => _values.Count;

		/// <summary>
		/// Gets a value indicating whether access to the CitaviSettingsPropertyValueCollection is synchronized (thread-safe).
		/// </summary>
		public bool IsSynchronized => false;
		/// <summary>
		/// Gets an object that can be used to synchronize access to the CitaviSettingsPropertyValueCollection.
		/// </summary>
		public object SyncRoot => this;
		#endregion
	}
}
