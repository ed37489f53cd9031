using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Collections
{
	/// <summary>
	/// A list that several threads may change and read at once. Readers enumerate a snapshot; every change raises
	/// <see cref="CollectionChanged"/> after the lock is released. Derived collections decide who may change them
	/// (through the protected Add/Remove methods).
	/// </summary>
	public class ConcurrentCollection<T> : IEnumerable<T>
	{
		#region Fields

		readonly List<T> _items = new List<T>();

		protected readonly object SyncRoot = new object();

		#endregion

		#region Events

		public event CollectionChangedEventHandler<T> CollectionChanged;

		protected virtual void OnCollectionChanged(CollectionChangedEventArgs<T> e)
		{
			if (_suspendNotification)
			{
				_changedWhileSuspended = true;
				return;
			}
			CollectionChanged?.Invoke(this, e);
		}

		#endregion

		#region Properties

		bool _suspendNotification;
		bool _changedWhileSuspended;

		/// <summary>
		/// While true, changes raise no event; setting it back to false raises one <see cref="CollectionChangeType.Reset"/> if anything changed.
		/// </summary>
		public bool SuspendNotification
		{
			get => _suspendNotification;
			set
			{
				if (_suspendNotification == value) return;
				_suspendNotification = value;
				if (!value && _changedWhileSuspended)
				{
					_changedWhileSuspended = false;
					OnCollectionChanged(new CollectionChangedEventArgs<T>(CollectionChangeType.Reset));
				}
			}
		}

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

		protected void AddProtected(T item)
		{
			int index;
			lock (SyncRoot)
			{
				_items.Add(item);
				index = _items.Count - 1;
			}
			OnCollectionChanged(new CollectionChangedEventArgs<T>(CollectionChangeType.Add, item, index));
		}

		protected void AddRangeProtected(IEnumerable<T> items)
		{
			var added = items?.ToList() ?? new List<T>();
			if (added.Count == 0) return;
			lock (SyncRoot) _items.AddRange(added);
			OnCollectionChanged(new CollectionChangedEventArgs<T>(CollectionChangeType.Add, added));
		}

		protected bool RemoveProtected(T item)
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

		protected void ClearProtected()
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
