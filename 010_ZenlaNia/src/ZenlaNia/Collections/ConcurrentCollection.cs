using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Collections
{
	/// <summary>
	/// A list that several threads may change and read at once. Readers enumerate a snapshot; every change raises
	/// <see cref="CollectionChanged"/> after the lock is released.
	/// </summary>
	public class ConcurrentCollection<T> : IEnumerable<T>
	{
		#region Fields

		readonly List<T> _items = new List<T>();

		protected readonly object SyncRoot = new object();

		#endregion

		#region Events

		public event CollectionChangedEventHandler<T> CollectionChanged;

		protected virtual void OnCollectionChanged(CollectionChangedEventArgs<T> e) => CollectionChanged?.Invoke(this, e);

		#endregion

		#region Properties

		public int Count
		{
			get
			{
				lock (SyncRoot) return _items.Count;
			}
		}

		public T this[int index]
		{
			get
			{
				lock (SyncRoot) return _items[index];
			}
		}

		#endregion

		#region Methods

		public bool Contains(T item)
		{
			lock (SyncRoot) return _items.Contains(item);
		}

		public List<T> ToList()
		{
			lock (SyncRoot) return _items.ToList();
		}

		public void Add(T item) => AddInternal(item);

		public bool Remove(T item) => RemoveInternal(item);

		public void Clear() => ClearInternal();

		protected internal virtual void AddInternal(T item)
		{
			int index;
			lock (SyncRoot)
			{
				_items.Add(item);
				index = _items.Count - 1;
			}
			OnCollectionChanged(new CollectionChangedEventArgs<T>(CollectionChangeType.Add, item, index));
		}

		protected internal virtual void AddRangeInternal(IEnumerable<T> items)
		{
			var added = items?.ToList() ?? new List<T>();
			if (added.Count == 0) return;
			lock (SyncRoot) _items.AddRange(added);
			OnCollectionChanged(new CollectionChangedEventArgs<T>(CollectionChangeType.Add, added));
		}

		protected internal virtual bool RemoveInternal(T item)
		{
			int index;
			lock (SyncRoot)
			{
				index = _items.IndexOf(item);
				if (index < 0) return false;
				_items.RemoveAt(index);
			}
			OnCollectionChanged(new CollectionChangedEventArgs<T>(CollectionChangeType.Remove, new[] { new CollectionChangeRecord<T>(item, -1, index) }));
			return true;
		}

		protected internal virtual void ClearInternal()
		{
			List<T> removed;
			lock (SyncRoot)
			{
				removed = _items.ToList();
				_items.Clear();
			}
			if (removed.Count > 0) OnCollectionChanged(new CollectionChangedEventArgs<T>(CollectionChangeType.Clear, removed));
		}

		public IEnumerator<T> GetEnumerator() => ToList().GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

		#endregion
	}
}
