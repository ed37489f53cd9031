/*
 * Presents a notification collection to a data-bound grid through IBindingList. Reads, additions
 * and removals go straight to the wrapped collection, and its change events come back as
 * ListChanged. The constructor subscribes to the collection and Dispose unsubscribes, so every
 * instance needs its Dispose call. Property changes of items raise ItemChanged for each item still
 * found, and any other change raises a single Reset. Replacing by index, creating new rows,
 * sorting and searching are not supported.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace ZenlaNia.Collections
{
	/// <summary>
	/// A notification collection as a bindable list for grids: it shows the items of the collection, passes
	/// additions and removals on to it and tells the grid of every change of the collection.
	/// </summary>
	public class BindingCollection<T> : IBindingList, IList<T>, IDisposable
	{
		#region Fields
		readonly NotificationCollection<T> _items;
		#endregion

		#region Constructors
		public BindingCollection(NotificationCollection<T> items)
		{
			// A null collection fails here at once. The subscription on the next line keeps this
			// wrapper reachable from the collection until Dispose removes the handler.
			_items = items ?? throw new ArgumentNullException(nameof(items));
			_items.CollectionChanged += Items_CollectionChanged;
		}
		#endregion

		#region Properties
		public bool AutoSort
		{
			get { return _items.AutoSort; }
			set { _items.AutoSort = value; }
		}

		public int Count => _items.Count;

		public T this[int index]
		{
			get { return _items[index]; }
			set { throw new NotSupportedException(); }
		}

		object IList.this[int index]
		{
			get { return _items[index]; }
			set { throw new NotSupportedException(); }
		}

		public bool IsReadOnly => false;
		bool IList.IsFixedSize => false;
		bool ICollection.IsSynchronized => false;
		object ICollection.SyncRoot => this;
		bool IBindingList.AllowEdit => true;
		bool IBindingList.AllowNew => false;
		bool IBindingList.AllowRemove => true;
		bool IBindingList.IsSorted => false;
		ListSortDirection IBindingList.SortDirection => ListSortDirection.Ascending;
		PropertyDescriptor IBindingList.SortProperty => null;
		bool IBindingList.SupportsChangeNotification => true;
		bool IBindingList.SupportsSearching => false;
		bool IBindingList.SupportsSorting => false;
		#endregion

		#region Events
		public event ListChangedEventHandler ListChanged;
		#endregion

		#region Methods
		public void Add(T item) => _items.Add(item);

		public void AddRange(IEnumerable<T> items) => _items.AddRange(items);

		public void Clear() => _items.Clear();

		public bool Contains(T item) => _items.Contains(item);

		public void CopyTo(T[] array, int arrayIndex) => _items.CopyTo(array, arrayIndex);

		/// <summary>
		/// Only detaches the handler; the wrapped collection is not disposed and stays usable on
		/// its own.
		/// </summary>
		public void Dispose() => _items.CollectionChanged -= Items_CollectionChanged;

		public IEnumerator<T> GetEnumerator() => _items.GetEnumerator();

		public int IndexOf(T item) => _items.IndexOf(item);

		public void Insert(int index, T item) => _items.Insert(index, item);

		public bool Remove(T item) => _items.Remove(item);

		public void RemoveAt(int index) => _items.RemoveAt(index);

		public void RemoveRange(IEnumerable<T> items) => _items.RemoveRange(items);

		void Items_CollectionChanged(object sender, CollectionChangedEventArgs<T> e)
		{
			// For property changes only the affected rows are redrawn. Each record's item is
			// looked up at its current position, and an item no longer in the collection (index
			// -1) raises nothing.
			if (e.ChangeType == CollectionChangeType.PropertyChanged)
			{
				foreach (var record in e.Records)
				{
					var index = _items.IndexOf(record.Item);
					if (index >= 0) ListChanged?.Invoke(this, new ListChangedEventArgs(ListChangedType.ItemChanged, index));
				}
				return;
			}
			// Every change type other than PropertyChanged ends up here as one Reset with index
			// -1, which makes the grid read all rows again.
			ListChanged?.Invoke(this, new ListChangedEventArgs(ListChangedType.Reset, -1));
		}

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
		/// <summary>
		/// Returns the index that IndexOf finds after the add rather than assuming the end, so an
		/// item the collection placed elsewhere is reported at its actual position.
		/// </summary>
		int IList.Add(object value) { Add((T)value); return IndexOf((T)value); }
		bool IList.Contains(object value) => value is T item && Contains(item);
		int IList.IndexOf(object value) => value is T item ? IndexOf(item) : -1;
		void IList.Insert(int index, object value) => Insert(index, (T)value);
		void IList.Remove(object value) { if (value is T item) Remove(item); }
		/// <summary>
		/// Writes the items one by one, starting at index. An array that is too short or has the
		/// wrong element type makes SetValue throw partway through.
		/// </summary>
		void ICollection.CopyTo(Array array, int index) { foreach (var item in _items) array.SetValue(item, index++); }
		void IBindingList.AddIndex(PropertyDescriptor property) { }
		object IBindingList.AddNew() => throw new NotSupportedException();
		void IBindingList.ApplySort(PropertyDescriptor property, ListSortDirection direction) => throw new NotSupportedException();
		int IBindingList.Find(PropertyDescriptor property, object key) => throw new NotSupportedException();
		void IBindingList.RemoveIndex(PropertyDescriptor property) { }
		void IBindingList.RemoveSort() { }
		#endregion
	}
}
