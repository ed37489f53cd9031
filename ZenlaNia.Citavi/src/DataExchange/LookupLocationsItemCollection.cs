/*
 * Holds lookup items in an ArrayList and exposes them to data binding as an IBindingList and
 * ITypedList. Every add or insert subscribes the collection to the item's Changed event, and every
 * removal or clear unsubscribes it, so an item edit is reported as ItemChanged at the item's
 * current index. Binding sees a fixed five-column layout. Adding rows through the binding layer
 * and sorting are refused, while removal is allowed.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using ZenlaNia.Collections;
using ZenlaNia.Citavi;
using ZenlaNia.Resources;
using System.Collections.Generic;

namespace ZenlaNia.Citavi.DataExchange
{
	/// <summary>Strongly typed collection of LookupLocationsItem</summary>
	public sealed class LookupLocationsItemCollection : ArrayList, IBindingList, ITypedList
		{


		#region Events


		/// <summary>
		/// One shared delegate instance is used for both subscribing and unsubscribing, so -=
		/// removes exactly what += added.
		/// </summary>
		private EventHandler _itemChangedListener;
		private ListChangedEventHandler onListChanged;


		#endregion


		#region Constructors


		public LookupLocationsItemCollection() : base()
		{
			_itemChangedListener = new EventHandler(Item_Changed);
		}


		#endregion


		#region Methods


		///<summary>Adds a reference and initializes a LookupLocationsItem</summary>
		public int Add(Reference reference)
		{
			// create a new item
			LookupLocationsItem item = new LookupLocationsItem();
			// The new item is observed and inserted at index 0, so the latest reference shows
			// first and the return value is always 0.
			item.Reference = reference;

			// add event
			ObserveItem(item, true);
			// insert item at top
			base.Insert(0, item);
			// inform listeners
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, 0));

			// return index
			return 0;
		}


		///<summary>Adds a list of references and initializes a LookupLocationsItem collection</summary>
		public void AddRange(IList<Reference> references)
		{
			LookupLocationsItem item;
			// The index starts at 0 and grows, so the range keeps its own order but sits in front
			// of any existing items. A single Reset is raised instead of one event per item.
			int index = 0;

			foreach(Reference reference in references)
			{
				item = new LookupLocationsItem();
				item.Reference = reference;

				// add event
				ObserveItem(item, true);
				// insert item in order
				base.Insert(index, item);

				index++;
			}

			// inform listeners
			OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
		}


		public int Add(LookupLocationsItem item)
		{
			ObserveItem(item, true);
			// Unlike Add(Reference), this appends at the end and reports the index ArrayList
			// returns.
			int index = base.Add(item);
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
			return index;
		}


		public override void Clear()
		{
			// Listeners are detached before the items are dropped, so cleared items no longer
			// raise events into this collection.
			for (int i = 0; i < Count; i++)
			{
				LookupLocationsItem item = this[i] as LookupLocationsItem;
				ObserveItem(item, false);
			}
			base.Clear();
			OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
		}


		public void Insert(int index, LookupLocationsItem item)
		{
			ObserveItem(item, true);
			base.Insert(index, item);
			OnListChanged(new ListChangedEventArgsEx(ListChangedType.ItemAdded, index, -1));
		}


		private void ObserveItem(LookupLocationsItem item, bool start)
		{
			if (start)
			{
				item.Changed += _itemChangedListener;
			}
			else
			{
				item.Changed -= _itemChangedListener;
			}
		}


		private void Remove(LookupLocationsItem item)
		{
			// The index is taken before removal so that the ItemDeleted event can name the
			// position the item held.
			int index = IndexOf(item);
			base.Remove(item);
			ObserveItem(item, false);
			OnListChanged(new ListChangedEventArgsEx(ListChangedType.ItemDeleted, index, -1));
		}


		public override void RemoveAt(int index)
		{
			// The item is fetched first because after base.RemoveAt the index points at its
			// successor.
			LookupLocationsItem item = this[index] as LookupLocationsItem;
			base.RemoveAt(index);
			ObserveItem(item, false);
			OnListChanged(new ListChangedEventArgsEx(ListChangedType.ItemDeleted, index, -1));
		}


		private void Item_Changed(object sender, EventArgs e)
		{
			// The sender's position is looked up on each change because inserts at the front shift
			// indexes. An item no longer in the list yields -1.
			int index = IndexOf(sender);
			OnListChanged(new ListChangedEventArgsEx(ListChangedType.ItemChanged, index, -1));
		}


		private void OnListChanged(ListChangedEventArgs ev)
		{
			if (onListChanged != null)
			{
				onListChanged(this, ev);
			}
		}


		#endregion


		#region "IBindingList"


		event ListChangedEventHandler IBindingList.ListChanged
		{
			add { onListChanged += value; }
			remove { onListChanged -= value; }
		}


		bool IBindingList.AllowEdit
		{
			get { return false; }
		}


		bool IBindingList.AllowNew
		{
			get { return false; }
		}


		bool IBindingList.AllowRemove
		{
			get { return true; }
		}


		bool IBindingList.SupportsChangeNotification
		{
			get { return true; }
		}


		bool IBindingList.SupportsSearching
		{
			get { return false; }
		}


		bool IBindingList.SupportsSorting
		{
			get { return false; }
		}


		object IBindingList.AddNew()
		{
			// Prevent from adding new items
			throw new NotSupportedException();
		}


		private bool isSorted;

		bool IBindingList.IsSorted
		{
			get { return isSorted; }
		}


		private ListSortDirection listSortDirection;

		ListSortDirection IBindingList.SortDirection
		{
			get { return listSortDirection; }
		}

		private PropertyDescriptor sortProperty;

		PropertyDescriptor IBindingList.SortProperty
		{
			get { return sortProperty; }
		}


		void IBindingList.AddIndex(PropertyDescriptor property)
		{
			// Only records the property; no ordering is applied, and ApplySort throws.
			isSorted = true;
			sortProperty = property;
		}


		void IBindingList.ApplySort(PropertyDescriptor property, ListSortDirection direction)
		{
			throw new NotSupportedException();
		}


		int IBindingList.Find(PropertyDescriptor property, object key)
		{
			// Searching is not supported, so every lookup reports not found.
			return -1;
		}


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


		#region "ITypedList"


		PropertyDescriptorCollection ITypedList.GetItemProperties(PropertyDescriptor[] listAccessors)
		{
			ArrayList keep = new ArrayList(TypeDescriptor.GetProperties(typeof(LookupLocationsItem)));
			return GetPropertyDescriptorCollection(keep);
		}


		string ITypedList.GetListName(PropertyDescriptor[] listAccessors)
		{
			if (listAccessors != null)
			{
				// Example: accessors whose property types are named A and B give "A_B".
				return CollectionUtility.ToString(listAccessors.Select(item => item.PropertyType.Name), "_");
			}
			else
			{
				return GetType().Name;
			}
		}


		private PropertyDescriptorCollection GetPropertyDescriptorCollection(ArrayList properties)
		{
			// The slots fix the column order Title, Author, ResultIcon, Result, LocationsText.
			// Properties marked Bindable(false) and any other name are skipped, and a missing
			// property leaves its slot null.
			PropertyDescriptor[] descriptors = new PropertyDescriptor[5];
			foreach(PropertyDescriptor pd in properties)
			{
				if (!pd.Attributes.Matches(new BindableAttribute(false)))
				{
					if (pd.DisplayName == "Title")
						descriptors.SetValue(pd, 0);
					else if (pd.DisplayName == "Author")
						descriptors.SetValue(pd, 1);
					else if (pd.DisplayName == "ResultIcon")
						descriptors.SetValue(pd, 2);
					else if (pd.DisplayName == "Result")
						descriptors.SetValue(pd, 3);
					else if (pd.DisplayName == "LocationsText")
						descriptors.SetValue(pd, 4);
				}
			}

			return new PropertyDescriptorCollection(descriptors);
		}


		private bool Match(object data, object searchValue)
		{
			// Two nulls match; null against a non-null value does not.
			if (data == null || searchValue == null)
			{
				return (data == searchValue);
			}

			// Strings compare case-insensitively under the current culture, and other value types
			// go through Comparer.Default. Mixed types, or reference types other than string,
			// throw ArgumentException.
			bool matched = (data is string);

			if (data.GetType() != searchValue.GetType())
			{
				throw new ArgumentException("Objects must be of the same type");
			}

			if (!data.GetType().IsValueType && !(data is string))
			{
				throw new ArgumentException("Objects must be a value type");
			}

			if (matched)
			{
				string lookup = ((string)data).ToLower(CultureInfo.CurrentCulture);
				string search = ((string)searchValue).ToLower(CultureInfo.CurrentCulture);
				return lookup == search;
			}

			return (System.Collections.Comparer.Default.Compare(data, searchValue) == 0);
		}


		#endregion


	}
}
