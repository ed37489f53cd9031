/*
 * Holds the import sessions of a run as a list for data binding. Items can be added or inserted,
 * but not replaced or removed one by one. Insert subscribes to each session's Changed event, and
 * every add, change or reset is raised as ListChanged. When the current context differs from the
 * SynchronizationContext captured at construction, the event is posted back to that context.
 * ITypedList exposes five ImportSession properties in a fixed column order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using ZenlaNia.Citavi;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.DataExchange
{
	public sealed class ImportSessionCollection : IList<ImportSession>, IBindingList, ITypedList
	{
		#region Fields

		/// <summary>
		/// The backing store. Every read and write is delegated to this list, and this class adds
		/// the event and index handling around it.
		/// </summary>
		private List<ImportSession> _innerList;
		private bool isSorted;
		private ListSortDirection listSortDirection;
		private PropertyDescriptor sortProperty;

		#endregion

		#region Events

		public event ListChangedEventHandler ListChanged;

        /// <summary>
        /// The post is asynchronous, so handlers on the captured context run after this method
        /// returns, and they may see later changes to the list.
        /// </summary>
        private void OnListChanged(ListChangedEventArgs e)
        {
            if (_syncContext != null && _syncContext != SynchronizationContext.Current)
            {
                _syncContext.Post(_ => RaiseListChanged(e), null);
                return;
            }
            RaiseListChanged(e);
        }

        /// <summary>
        /// A handler that throws is caught and reported to telemetry, so the change to the list
        /// stays in place and the caller does not see the error.
        /// </summary>
        private void RaiseListChanged(ListChangedEventArgs e)
        {
            try
            {
                ListChanged?.Invoke(this, e);
            }
            catch (Exception ex)
            {
                ApplicationInsights.Telemetry.TrackException(ex);
            }
        }

        /// <summary>
        /// The field initializer captures whatever context is current when the collection is built.
        /// It is null if there is none, and then events are always raised directly.
        /// </summary>
        private readonly SynchronizationContext _syncContext = SynchronizationContext.Current;

		#endregion

		public ImportSessionCollection()
		{
			_innerList = new List<ImportSession>();
		}

		#region Properties

		public int Count => _innerList.Count;

		public ImportSession this[int index]
		{
			get => _innerList[index];
			set => throw new NotSupportedException();
		}

		#endregion

		#region Methods

		/// <summary>
		/// Count is read before the insert, so the new session gets the index of its future last
		/// slot. Existing sessions with the same DisplayQuery are moved to that index too. For
		/// example, with sessions at 0 and 1, adding a session whose query matches session 0 gives
		/// both of them index 2.
		/// </summary>
		public void Add(ImportSession importSession)
		{
			// Important: It is neccessary to set the index here, because it is needed for e.g. the image loading
			importSession.Index = Count;

			foreach (var session in _innerList)
			{
				if (session.DisplayQuery.CompareTo(importSession.DisplayQuery) == 0)
					session.Index = Count;
			}

			Insert(Count, importSession);
		}

		/// <summary>
		/// Every session is disposed before the list is emptied, and a single Reset event replaces
		/// per-item notifications.
		/// </summary>
		public void Clear()
		{
			foreach (var item in this)
				item.Dispose();

			_innerList.Clear();
			OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
		}

		public bool Contains(ImportSession item)
		{
			return _innerList.Contains(item);
		}

		public IEnumerator<ImportSession> GetEnumerator()
		{
			return _innerList.GetEnumerator();
		}

		public int IndexOf(ImportSession item)
		{
			return _innerList.IndexOf(item);
		}

		/// <summary>
		/// The event is raised only after the item is stored and observed, so handlers can already
		/// read it at that index.
		/// </summary>
		public void Insert(int index, ImportSession item)
		{
			_innerList.Insert(index, item);
			ObserveImportSession(item, true);
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index, -1));
		}

		private void ObserveImportSession(ImportSession item, bool start)
		{
			if (start)
				item.Changed += Item_Changed;
			else
				item.Changed -= Item_Changed;
		}

		/// <summary>
		/// If the sender is no longer in the list, IndexOf yields -1 and that is the index passed
		/// on in the event.
		/// </summary>
		private void Item_Changed(object sender, EventArgs e)
		{
			var index = IndexOf((ImportSession)sender);
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index, -1));
		}

		#endregion

		#region IList Members

		/// <summary>
		/// Add appends the item, so the returned position is the first occurrence of it, which is
		/// normally the last slot.
		/// </summary>
		int IList.Add(object value)
		{
			var item = (ImportSession)value;
			Add(item);
			return _innerList.IndexOf(item);
		}

		bool IBindingList.AllowEdit => false;

		bool IBindingList.AllowNew => false;

		bool IBindingList.AllowRemove => false;

		/// <summary>
		/// Only the public Clear empties the list. Calls made through IList or
		/// ICollection&lt;ImportSession&gt; throw.
		/// </summary>
		void IList.Clear()
		{
			throw new NotSupportedException();
		}

		bool IList.Contains(object value)
		{
			return Contains(value as ImportSession);
		}

		/// <summary>
		/// The cast requires an ImportSession[] array and throws InvalidCastException for any other
		/// array type.
		/// </summary>
		void ICollection.CopyTo(Array array, int arrayIndex)
		{
			((ICollection<ImportSession>)this).CopyTo((ImportSession[])array, arrayIndex);
		}

		int IList.IndexOf(object value)
		{
			return IndexOf(value as ImportSession);
		}

		void IList.Insert(int index, object value)
		{
			Insert(index, (ImportSession)value);
		}

		bool IList.IsFixedSize => false;

		bool IList.IsReadOnly => false;

		void IList.Remove(object value)
		{
			throw new NotSupportedException();
		}

		void IList.RemoveAt(int index)
		{
			throw new NotSupportedException();
		}

		bool IBindingList.SupportsChangeNotification => true;

		bool IBindingList.SupportsSearching => false;

		bool IBindingList.SupportsSorting => false;

		object ICollection.SyncRoot => ((ICollection)_innerList).SyncRoot;

		bool ICollection.IsSynchronized => ((ICollection)_innerList).IsSynchronized;

		/// <summary>
		/// The setter forwards to the typed indexer, which always throws NotSupportedException.
		/// </summary>
		object IList.this[int index]
		{
			get => this[index];
			set => this[index] = (ImportSession)value;
		}

		#endregion

		#region IBindingList Members

		object IBindingList.AddNew()
		{
			throw new NotSupportedException();
		}

		bool IBindingList.IsSorted => isSorted;

		ListSortDirection IBindingList.SortDirection => listSortDirection;

		PropertyDescriptor IBindingList.SortProperty => sortProperty;

		/// <summary>
		/// These index members only record state for IBindingList callers; the list itself is never
		/// reordered.
		/// </summary>
		void IBindingList.AddIndex(PropertyDescriptor property)
		{
			isSorted = true;
			sortProperty = property;
		}

		void IBindingList.ApplySort(PropertyDescriptor property, ListSortDirection direction)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Searching is not supported, so this always reports not found.
		/// </summary>
		int IBindingList.Find(PropertyDescriptor property, object key)
		{
			return -1;
		}

		/// <summary>
		/// Only the property is cleared here; IsSorted keeps its value until RemoveSort.
		/// </summary>
		void IBindingList.RemoveIndex(PropertyDescriptor property)
		{
			sortProperty = null;
		}

		void IBindingList.RemoveSort()
		{
			isSorted = false;
			sortProperty = null;
		}

		#endregion

		#region ITypedList Members

		PropertyDescriptorCollection ITypedList.GetItemProperties(PropertyDescriptor[] listAccessors)
		{
			var list = new ArrayList(TypeDescriptor.GetProperties(typeof(ImportSession)));
			return GetPropertyDescriptorCollection(list);
		}

		/// <summary>
		/// With no accessors the list name is the runtime type name of this collection.
		/// </summary>
		string ITypedList.GetListName(PropertyDescriptor[] listAccessors)
		{
			if (listAccessors != null)
				return listAccessors.Select(item => item.PropertyType.Name).ToString("_");
			return GetType().Name;
		}

		/// <summary>
		/// Only properties not marked [Bindable(false)] are used, and each is placed by its display
		/// name into a fixed slot: Name 0, ProgressCount 1, DisplayQuery 2, ProgressText 3, Index
		/// 4.
		/// </summary>
		private PropertyDescriptorCollection GetPropertyDescriptorCollection(ArrayList properties)
		{
			// Properties with other names are dropped, and a slot whose property is missing stays
			// null in the returned collection.
			var collection = new PropertyDescriptor[5];
			foreach (PropertyDescriptor property in properties)
			{
				if (!property.Attributes.Matches(new BindableAttribute(false)))
				{
					if (property.DisplayName == "Name")
						collection.SetValue(property, 0);
					else if (property.DisplayName == nameof(ImportSession.ProgressCount))
						collection.SetValue(property, 1);
					else if (property.DisplayName == nameof(ImportSession.DisplayQuery))
						collection.SetValue(property, 2);
					else if (property.DisplayName == nameof(ImportSession.ProgressText))
						collection.SetValue(property, 3);
					else if (property.DisplayName == nameof(ImportSession.Index))
						collection.SetValue(property, 4);
				}
			}
			return new PropertyDescriptorCollection(collection);
		}

		#endregion

		#region IList<ImportSession> Members

		void IList<ImportSession>.RemoveAt(int index)
		{
			throw new NotSupportedException();
		}

		#endregion

		#region ICollection<ImportSession> Members

		void ICollection<ImportSession>.Clear()
		{
			throw new NotSupportedException();
		}

		void ICollection<ImportSession>.CopyTo(ImportSession[] array, int arrayIndex)
		{
			_innerList.CopyTo(array, arrayIndex);
		}

		bool ICollection<ImportSession>.IsReadOnly => false;

		bool ICollection<ImportSession>.Remove(ImportSession item)
		{
			throw new NotSupportedException();
		}

		#endregion

		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _innerList.GetEnumerator();
		}

		#endregion
	}
}
