using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ZenlaNia.Collections;

namespace ZenlaNia.Controls
{
	/// <summary>
	/// Decides which items of a bound collection are shown.
	/// </summary>
	public interface IBindingCollectionFilter<T>
	{
		/// <summary>True when the filter lets every item through.</summary>
		bool IsEmpty { get; }

		bool IsMatch(T item, bool requery = false);

		/// <summary>
		/// True when every change of an item must check the item again.
		/// </summary>
		bool ForceCheck { get; }
	}

	/// <summary>
	/// A row of a <see cref="BindingCollectionWrapper{TSource, TDisplayItem}"/>: it shows one source item.
	/// </summary>
	public interface IBindingCollectionWrapperItem<T>
	{
		T SourceItem { get; set; }
	}

	/// <summary>
	/// The rows a grid shows for a notification collection: one display item for each source item that the
	/// filter lets through, in the order of the source. Changes of the source collection are followed; a
	/// subclass may leave out changes that do not alter what the grid shows.
	/// </summary>
	public class BindingCollectionWrapper<TSource, TDisplayItem> : IBindingList, IList<TDisplayItem>, IDisposable
		where TDisplayItem : class, IBindingCollectionWrapperItem<TSource>, new()
	{
		#region Fields
		readonly List<TDisplayItem> _items = new List<TDisplayItem>();
		IBindingCollectionFilter<TSource> _filter;
		NotificationCollection<TSource> _sourceCollection;
		bool _disposed;
		#endregion

		#region Constructors
		public BindingCollectionWrapper(Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid, NotificationCollection<TSource> sourceCollection, IBindingCollectionFilter<TSource> filter = null)
		{
			UltraGrid = ultraGrid;
			_filter = filter;
			SourceCollection = sourceCollection;
		}
		#endregion

		#region Events
		/// <summary>Raised once the rows were built anew or the filter let other rows through.</summary>
		public event EventHandler AfterVisibleRowsChanged;

		public event ListChangedEventHandler ListChanged;
		#endregion

		#region Properties
		public int Count => _items.Count;

		public IBindingCollectionFilter<TSource> Filter
		{
			get { return _filter; }
			set
			{
				_filter = value;
				RefreshFilter();
			}
		}

		public TDisplayItem this[int index]
		{
			get { return _items[index]; }
			set { throw new NotSupportedException(); }
		}

		public bool IsReadOnly => true;

		/// <summary>The collection whose items are shown; setting it builds the rows anew.</summary>
		public NotificationCollection<TSource> SourceCollection
		{
			get { return _sourceCollection; }
			set
			{
				ObserveSourceCollection(false);
				_sourceCollection = value;
				ObserveSourceCollection(true);
				RefreshFilter();
			}
		}

		public Infragistics.Win.UltraWinGrid.UltraGrid UltraGrid { get; }

		object IList.this[int index]
		{
			get { return _items[index]; }
			set { throw new NotSupportedException(); }
		}

		bool IList.IsFixedSize => false;
		bool ICollection.IsSynchronized => false;
		object ICollection.SyncRoot => this;
		bool IBindingList.AllowEdit => true;
		bool IBindingList.AllowNew => false;
		bool IBindingList.AllowRemove => false;
		bool IBindingList.IsSorted => false;
		ListSortDirection IBindingList.SortDirection => ListSortDirection.Ascending;
		PropertyDescriptor IBindingList.SortProperty => null;
		bool IBindingList.SupportsChangeNotification => true;
		bool IBindingList.SupportsSearching => false;
		bool IBindingList.SupportsSorting => false;
		#endregion

		#region Methods
		public virtual void Add(TDisplayItem item) => InsertItem(_items.Count, item);

		public virtual void Clear()
		{
			_items.Clear();
			OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
		}

		public bool Contains(TDisplayItem item) => _items.Contains(item);

		public void CopyTo(TDisplayItem[] array, int arrayIndex) => _items.CopyTo(array, arrayIndex);

		TDisplayItem CreateDisplayItem(TSource sourceItem) => new TDisplayItem { SourceItem = sourceItem };

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (_disposed) return;
			_disposed = true;
			if (disposing) ObserveSourceCollection(false);
		}

		public IEnumerator<TDisplayItem> GetEnumerator() => _items.GetEnumerator();

		public int IndexOf(TDisplayItem item) => _items.IndexOf(item);

		int IndexOfSourceItem(TSource sourceItem) => _items.FindIndex(item => Equals(item.SourceItem, sourceItem));

		public virtual void Insert(int index, TDisplayItem item) => InsertItem(index, item);

		protected virtual void InsertItem(int index, TDisplayItem item)
		{
			_items.Insert(index, item);
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
		}

		bool IsVisible(TSource sourceItem, bool requery) => _filter == null || _filter.IsMatch(sourceItem, requery);

		void ObserveSourceCollection(bool start)
		{
			if (_sourceCollection == null) return;
			if (start) _sourceCollection.CollectionChanged += SourceCollection_CollectionChanged;
			else _sourceCollection.CollectionChanged -= SourceCollection_CollectionChanged;
		}

		protected virtual void OnListChanged(ListChangedEventArgs e) => ListChanged?.Invoke(this, e);

		/// <summary>Builds the rows anew from the source collection and the filter.</summary>
		public void RefreshFilter()
		{
			_items.Clear();
			if (_sourceCollection != null)
			{
				foreach (var sourceItem in _sourceCollection.Where(item => IsVisible(item, true)).ToList())
				{
					var index = _items.Count;
					InsertItem(index, CreateDisplayItem(sourceItem));
				}
			}
			ResetBindings();
			AfterVisibleRowsChanged?.Invoke(this, EventArgs.Empty);
		}

		public virtual bool Remove(TDisplayItem item)
		{
			var index = _items.IndexOf(item);
			if (index < 0) return false;
			RemoveAt(index);
			return true;
		}

		public virtual void RemoveAt(int index)
		{
			_items.RemoveAt(index);
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
		}

		/// <summary>Tells the grid to read all rows again.</summary>
		public void ResetBindings() => OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));

		/// <summary>
		/// True for a change of the source collection that alters nothing the grid shows; the rows then stay as
		/// they are.
		/// </summary>
		protected virtual bool ShouldIgnoreSourceCollectionChange(CollectionChangedEventArgs<TSource> e) => false;

		void SourceCollection_CollectionChanged(object sender, CollectionChangedEventArgs<TSource> e)
		{
			if (ShouldIgnoreSourceCollectionChange(e)) return;

			switch (e.ChangeType)
			{
				case CollectionChangeType.PropertyChanged:
					{
						var visibleRowsChanged = false;
						foreach (var record in e.Records)
						{
							var index = IndexOfSourceItem(record.Item);
							var visible = _filter == null || !_filter.ForceCheck ? index >= 0 || IsVisible(record.Item, false) : IsVisible(record.Item, true);
							if (index >= 0 && visible)
							{
								OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
							}
							else if (index >= 0 || visible)
							{
								visibleRowsChanged = true;
							}
						}
						if (visibleRowsChanged) RefreshFilter();
					}
					break;

				case CollectionChangeType.Add:
					foreach (var record in e.Records.Where(record => IsVisible(record.Item, true)))
					{
						// The row goes where the item stands among the visible items of the source.
						var sourceIndex = _sourceCollection.IndexOf(record.Item);
						var index = _items.TakeWhile(item => _sourceCollection.IndexOf(item.SourceItem) < sourceIndex).Count();
						InsertItem(index, CreateDisplayItem(record.Item));
					}
					AfterVisibleRowsChanged?.Invoke(this, EventArgs.Empty);
					break;

				case CollectionChangeType.Remove:
					foreach (var record in e.Records)
					{
						var index = IndexOfSourceItem(record.Item);
						if (index >= 0) RemoveAt(index);
					}
					AfterVisibleRowsChanged?.Invoke(this, EventArgs.Empty);
					break;

				default:
					RefreshFilter();
					break;
			}
		}

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
		void ICollection<TDisplayItem>.Add(TDisplayItem item) => Add(item);
		int IList.Add(object value) { Add((TDisplayItem)value); return _items.Count - 1; }
		bool IList.Contains(object value) => value is TDisplayItem item && Contains(item);
		int IList.IndexOf(object value) => value is TDisplayItem item ? IndexOf(item) : -1;
		void IList.Insert(int index, object value) => Insert(index, (TDisplayItem)value);
		void IList.Remove(object value) { if (value is TDisplayItem item) Remove(item); }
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
