/*
 * Presents the query engine's equivalent-character pairs as an IBindingList for data binding. The
 * constructor loads every pair from QueryEngine.Settings with notifications switched off; an
 * exception while loading is tracked and can leave a partial list. Each inserted item is
 * subscribed to its Changed event, which is relayed as ItemChanged at the item's index, and
 * removal unsubscribes it and relays the removal. Sorting, searching, indexes, AddNew and SetItem
 * throw NotSupportedException, and the binding flags report no new, edit or remove. Dispose
 * detaches listeners, silences events and clears the list.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

using ZenlaNia.Collections;
using ZenlaNia.Resources;
using ZenlaNia.Citavi.Search;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.Shell
{
	internal class EquivalentCharactersPairDisplayCollection : Collection<EquivalentCharactersPairDisplayItem>, IBindingList, IDisposable
	{
		public EquivalentCharactersPairDisplayCollection()
		{
			// The field initializer has already set this to true. Switching it off here keeps the
			// bulk load from raising one ItemAdded per pair.
			_eventsEnabled = false;
			try
			{
				foreach (EquivalentCharactersPair pair in QueryEngine.Settings.EquivalentCharacterPairs)
				{
					Add(new EquivalentCharactersPairDisplayItem(pair));
				}
			}
			catch (Exception ex)
			{
				ex.TrackException();
			}
			_eventsEnabled = true;
		}

		#region Properties

		#endregion

		#region Methods

		/// <summary>
		/// Each item is unsubscribed first so cleared items stop reporting to this list. Then a
		/// single Reset with index -1 is raised in place of per-item removals.
		/// </summary>
		protected override void ClearItems()
		{
			foreach (EquivalentCharactersPairDisplayItem item in this)
			{
				Observe(item, false);
			}

			base.ClearItems();

			OnListChanged(new ListChangedEventArgsEx(ListChangedType.Reset, -1, -1));
		}

		#endregion

		#region IBindingList Members

		object IBindingList.AddNew()
		{
			throw new NotSupportedException();
		}

		bool IBindingList.AllowEdit
		{
			get { return false; }
		}

		int IBindingList.Find(PropertyDescriptor property, object key)
		{
			throw new NotSupportedException();
		}

		public event ListChangedEventHandler ListChanged;
		/// <summary>
		/// Nothing is raised while _eventsEnabled is false, which holds during the constructor's
		/// load and after Dispose.
		/// </summary>
		private void OnListChanged(ListChangedEventArgsEx e)
		{
			if (_eventsEnabled)
			{
				if (ListChanged != null)
				{
					ListChanged(this, e);
				}
			}
		}

		ListSortDirection IBindingList.SortDirection
		{
			get { return ListSortDirection.Ascending; }
		}

		bool IBindingList.IsSorted
		{
			get { return false; }
		}

		bool IBindingList.SupportsSorting
		{
			get { return false; }
		}

		PropertyDescriptor IBindingList.SortProperty
		{
			get { return null; }
		}

		bool IBindingList.SupportsChangeNotification
		{
			get { return true; }
		}

		bool IBindingList.SupportsSearching
		{
			get { return false; }
		}

		#endregion

		#region IDisposable Members

		private bool _isDisposed;

		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// Gates OnListChanged. The constructor clears it only for the load, and Dispose clears it
		/// for good.
		/// </summary>
		private bool _eventsEnabled = true;

		/// <summary>
		/// Only the first call does any work. ListChanged is nulled and events are disabled before
		/// Clear, so the Reset from ClearItems reaches no listener.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!_isDisposed)
			{
				_isDisposed = true;
				if (disposing)
				{
					ListChanged = null;
					_eventsEnabled = false;
					Clear();
				}
			}
		}
		#endregion

		#region IList Members

		bool IBindingList.AllowNew
		{
			get { return false; }
		}

		bool IBindingList.AllowRemove
		{
			get { return false; }
		}

		void IBindingList.ApplySort(PropertyDescriptor property, ListSortDirection direction)
		{
			throw new NotSupportedException();
		}

		void IBindingList.RemoveSort()
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// The item is subscribed before insertion, and the ItemAdded notification carries the
		/// insertion index.
		/// </summary>
		protected override void InsertItem(int index, EquivalentCharactersPairDisplayItem item)
		{
			Observe(item, true);
			base.InsertItem(index, item);
			OnListChanged(new ListChangedEventArgsEx(ListChangedType.ItemAdded, index, -1));
		}

		private void Observe(EquivalentCharactersPairDisplayItem item, bool start)
		{
			if (start)
			{
				item.Changed += item_Changed;
			}
			else
			{
				item.Changed -= item_Changed;
			}
		}

		protected override void RemoveItem(int index)
		{
			EquivalentCharactersPairDisplayItem item = this[index];
			Observe(item, false);
			base.RemoveItem(index);
			// The removed item is passed along with the index it occupied.
			OnListChanged(new ListChangedEventArgsEx(index, item));
		}

		protected override void SetItem(int index, EquivalentCharactersPairDisplayItem item)
		{
			throw new NotSupportedException();
		}

		#endregion

		#region events

		/// <summary>
		/// The sender's index is looked up on each change, so the reported position stays right
		/// after earlier inserts or removals. A sender not in the list gives -1 from IndexOf.
		/// </summary>
		private void item_Changed(object sender, EventArgs e)
		{
			int indexOfItem = IndexOf(sender as EquivalentCharactersPairDisplayItem);
			OnListChanged(new ListChangedEventArgsEx(ListChangedType.ItemChanged, indexOfItem, -1));
		}

		void IBindingList.AddIndex(PropertyDescriptor property)
		{
			throw new NotSupportedException();
		}

		void IBindingList.RemoveIndex(PropertyDescriptor property)
		{
			throw new NotSupportedException();
		}

		#endregion
	}
}
