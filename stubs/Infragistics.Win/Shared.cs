// Stand-in for the Infragistics WinForms suite (Infragistics.Shared): sub-objects, keyed collections, resource customizer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Infragistics.Shared
{
	/// <summary>Holds replacement strings that the controls use instead of their built-in texts.</summary>
	public class ResourceCustomizer
	{
		private readonly Dictionary<string, string> strings = new Dictionary<string, string>();

		public void SetCustomizedString(string name, string customizedText)
		{
			if (customizedText == null)
				strings.Remove(name);
			else
				strings[name] = customizedText;
		}

		public string GetCustomizedString(string name)
		{
			string value;
			return strings.TryGetValue(name, out value) ? value : null;
		}

		public void ResetCustomizedString(string name) => strings.Remove(name);
	}

	/// <summary>Base of the small objects the controls own (columns, tools, nodes...).</summary>
	public abstract class SubObjectBase : IDisposable
	{
		[Browsable(false)]
		public object Tag { get; set; }

		public bool Disposed { get; private set; }

		public event EventHandler SubObjectDisposed;

		public virtual void Dispose()
		{
			if (Disposed)
				return;
			Disposed = true;
			OnDispose();
			SubObjectDisposed?.Invoke(this, EventArgs.Empty);
		}

		protected virtual void OnDispose() { }
	}

	/// <summary>A sub-object with a key by which collections find it.</summary>
	public abstract class KeyedSubObjectBase : SubObjectBase
	{
		public virtual string Key { get; set; }

		public override string ToString() => Key ?? base.ToString();
	}

	/// <summary>List of sub-objects; keeps the order of adding.</summary>
	public class SubObjectsCollectionBase<T> : IList<T>, IList
	{
		protected readonly List<T> List = new List<T>();

		/// <summary>Counts changes of the list, so that lookups built over it know when they are stale.</summary>
		protected int Version { get; private set; }

		public event CollectionChangeEventHandler CollectionChanged;

		public int Count => List.Count;

		public virtual T this[int index]
		{
			get { return List[index]; }
			set { List[index] = value; Version++; }
		}

		protected virtual void OnAdding(T item) { }

		protected virtual void OnRemoved(T item) { }

		protected void RaiseChanged(CollectionChangeAction action, object element)
		{
			Version++;
			CollectionChanged?.Invoke(this, new CollectionChangeEventArgs(action, element));
		}

		public virtual int Add(T item)
		{
			OnAdding(item);
			List.Add(item);
			RaiseChanged(CollectionChangeAction.Add, item);
			return List.Count - 1;
		}

		public void AddRange(IEnumerable<T> items)
		{
			if (items == null)
				return;
			foreach (var item in items)
				Add(item);
		}

		public virtual void Insert(int index, T item)
		{
			OnAdding(item);
			List.Insert(index, item);
			RaiseChanged(CollectionChangeAction.Add, item);
		}

		public virtual bool Remove(T item)
		{
			if (!List.Remove(item))
				return false;
			OnRemoved(item);
			RaiseChanged(CollectionChangeAction.Remove, item);
			return true;
		}

		public void RemoveAt(int index) => Remove(List[index]);

		public virtual void Clear()
		{
			var old = List.ToArray();
			List.Clear();
			foreach (var item in old)
				OnRemoved(item);
			RaiseChanged(CollectionChangeAction.Refresh, null);
		}

		public bool Contains(T item) => List.Contains(item);

		public int IndexOf(T item) => List.IndexOf(item);

		public void CopyTo(T[] array, int arrayIndex) => List.CopyTo(array, arrayIndex);

		public void CopyTo(Array array, int index) => ((ICollection)List).CopyTo(array, index);

		public T[] All => List.ToArray();

		public IEnumerator<T> GetEnumerator() => List.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => List.GetEnumerator();

		bool ICollection<T>.IsReadOnly => false;
		void ICollection<T>.Add(T item) => Add(item);
		bool IList.IsReadOnly => false;
		bool IList.IsFixedSize => false;
		object ICollection.SyncRoot => List;
		bool ICollection.IsSynchronized => false;
		object IList.this[int index] { get { return List[index]; } set { List[index] = (T)value; } }
		int IList.Add(object value) => Add((T)value);
		bool IList.Contains(object value) => value is T && Contains((T)value);
		int IList.IndexOf(object value) => value is T ? IndexOf((T)value) : -1;
		void IList.Insert(int index, object value) => Insert(index, (T)value);
		void IList.Remove(object value) { if (value is T) Remove((T)value); }
	}

	/// <summary>List of sub-objects that can also be found by key (keys compare without regard to case).</summary>
	public class KeyedSubObjectsCollectionBase<T> : SubObjectsCollectionBase<T> where T : class
	{
		private readonly Func<T, string> keyOf;

		public KeyedSubObjectsCollectionBase() : this(item => (item as KeyedSubObjectBase)?.Key) { }

		public KeyedSubObjectsCollectionBase(Func<T, string> keyOf)
		{
			this.keyOf = keyOf;
		}

		protected string KeyOf(T item) => item == null ? null : keyOf(item);

		public virtual T this[string key]
		{
			get
			{
				int index = IndexOf(key);
				if (index < 0)
					throw new ArgumentException("Key not found: " + key, nameof(key));
				return List[index];
			}
		}

		public T this[object keyOrIndex]
		{
			get
			{
				if (keyOrIndex is int)
					return List[(int)keyOrIndex];
				if (keyOrIndex is T)
					return (T)keyOrIndex;
				return this[Convert.ToString(keyOrIndex)];
			}
		}

		private Dictionary<string, int> index;
		private int indexedVersion = -1;

		/// <summary>Position of the item with this key (keys compare without regard to case); -1 when there is none.</summary>
		public int IndexOf(string key)
		{
			if (key == null)
				return -1;
			int found;
			if (indexedVersion == Version && index.TryGetValue(key, out found) && found < List.Count && string.Equals(KeyOf(List[found]), key, StringComparison.OrdinalIgnoreCase))
				return found;
			index = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
			for (int i = List.Count - 1; i >= 0; i--)
			{
				var itemKey = KeyOf(List[i]);
				if (itemKey != null)
					index[itemKey] = i;
			}
			indexedVersion = Version;
			return index.TryGetValue(key, out found) ? found : -1;
		}

		public bool Exists(string key) => IndexOf(key) >= 0;

		public bool Remove(string key)
		{
			int index = IndexOf(key);
			if (index < 0)
				return false;
			return Remove(List[index]);
		}
	}
}

namespace Infragistics.Shared.Serialization
{
	/// <summary>Tells which properties of a sub-object are written when a layout is saved.</summary>
	public enum PropertyCategories
	{
		/// <summary>
		/// Only None and All are defined here, while the Infragistics enum also has flags for
		/// single categories of properties, so code that combines those flags has nothing to pick
		/// from in this stub.
		/// </summary>
		None = 0,
		All = -1
	}
}
