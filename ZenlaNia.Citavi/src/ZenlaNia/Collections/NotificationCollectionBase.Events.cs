using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace ZenlaNia.Collections
{
	/// <summary>
	/// The notifying part of the collection: every change made through InsertItem, RemoveItem,
	/// MoveItem, InitializeBulk, ReplaceByItemRange or Sort runs the OnBefore/OnAfter hooks and
	/// raises CollectionChanged. While notification is suspended the changes are collected and
	/// announced as one Reset when it is resumed.
	/// </summary>
	public partial class NotificationCollectionBase<T>
	{
		#region Fields

		bool _isReadOnly;
		bool _allowDuplicates = true;
		bool _notifyItemChanges;
		bool _allowMove = true;
		bool _autoSort;
		IComparer<T> _comparer;

		int _suspendCount;
		bool _changedWhileSuspended;

		NotificationCollectionBase<T> _filterSource;
		Func<T, bool> _filterPredicate;

		#endregion

		#region Constructors

		protected NotificationCollectionBase(bool isReadOnly, bool allowDuplicates, bool notifyItemChanges, bool allowMove, IEnumerable<T> items)
			: this(items)
		{
			_isReadOnly = isReadOnly;
			_allowDuplicates = allowDuplicates;
			_notifyItemChanges = notifyItemChanges;
			_allowMove = allowMove;

			foreach (var item in this.Items)
				AttachItem(item);
		}

		#endregion

		#region Events

		public event CollectionChangedEventHandler<T> CollectionChanged;

		#endregion

		#region Properties

		protected List<T> Items { get; set; }

		/// <summary>
		/// Where Add puts the next item; a value outside 0..Count appends it.
		/// </summary>
		public int AddNextItemAtIndex { get; set; } = -1;

		public bool AllowDuplicates => _allowDuplicates;

		public bool AllowMove => _allowMove;

		public bool NotifyItemChanges => _notifyItemChanges;

		/// <summary>
		/// Switching it on sorts the collection at once; while on, inserted items go to their
		/// sorted place.
		/// </summary>
		public bool AutoSort
		{
			get => _autoSort;
			set
			{
				if (_autoSort == value)
					return;

				_autoSort = value;

				if (value)
					Sort();
			}
		}

		/// <summary>
		/// The order for Sort and AutoSort; without one the items' own comparison is used.
		/// </summary>
		public IComparer<T> Comparer
		{
			get => _comparer;
			set
			{
				_comparer = value;

				if (_autoSort)
					Sort();
			}
		}

		public bool IsNotificationSuspended => _suspendCount > 0;

		public bool HasEventHandlersAttached => CollectionChanged != null;

		#endregion

		#region Notification

		public void SuspendNotification()
		{
			_suspendCount++;
		}

		public void ResumeNotification() => ResumeNotification(true, true);

		public void ResumeNotification(bool refreshUi) => ResumeNotification(refreshUi, true);

		/// <summary>
		/// The form callers use with the name resort: false neither re-sorts nor raises the Reset, so
		/// no handler is called back (switching AutoSort on has sorted the items already);
		/// nullable, so a call that passes it by position takes the overload above.
		/// </summary>
		public void ResumeNotification(bool? resort) => ResumeNotification(resort ?? true, resort ?? true);

		/// <summary>
		/// The form callers use with these names: a change accumulated meanwhile re-sorts the items as
		/// refreshUi does, and is announced as a Reset only if triggerResetAllWhenAccumulated is set;
		/// nullable, so a call that passes both by position takes the overload below.
		/// </summary>
		public void ResumeNotification(bool? triggerChangeWhenAccumulated, bool? triggerResetAllWhenAccumulated)
			=> ResumeNotification(triggerChangeWhenAccumulated ?? true, triggerResetAllWhenAccumulated ?? true);

		/// <summary>
		/// When the last suspension ends and something changed meanwhile, a Reset is raised if
		/// raiseCollectionChanged is set; refreshUi has the items re-sorted first when AutoSort is on.
		/// </summary>
		public void ResumeNotification(bool refreshUi, bool raiseCollectionChanged)
		{
			if (_suspendCount == 0)
				return;

			_suspendCount--;

			if (_suspendCount > 0 || !_changedWhileSuspended)
				return;

			_changedWhileSuspended = false;

			if (refreshUi && _autoSort)
				SortItems(_comparer, 0, this.Items.Count);

			if (raiseCollectionChanged)
				OnCollectionChanged(CollectionChangedEventArgs<T>.Reset());
		}

		/// <summary>
		/// Announces the whole content as changed, e.g. after the items changed in a way the
		/// collection cannot see.
		/// </summary>
		public void RaiseReset() => OnCollectionChanged(CollectionChangedEventArgs<T>.Reset());

		protected virtual void OnCollectionChanged(CollectionChangedEventArgs<T> e)
		{
			if (IsNotificationSuspended)
			{
				_changedWhileSuspended = true;
				return;
			}

			CollectionChanged?.Invoke(this, e);
		}

		protected virtual void OnBeforeInsert(int index, T item) { }

		protected virtual void OnAfterInsertBeforeChangeNotification(int index, T item) { }

		protected virtual void OnAfterInsertAfterChangeNotification(int index, T item) { }

		protected virtual void OnBeforeRemove(T item) { }

		protected virtual void OnAfterRemove(T item) { }

		protected virtual void OnBeforeMoveRemove(T item) { }

		protected virtual void OnAfterMoveInsert(int index, T item) { }

		protected virtual void OnAfterInitializeBulk() { }

		protected virtual void OnAfterReset() { }

		protected virtual void OnBeforeSorted() { }

		protected virtual void OnAfterSorted() { }

		#endregion

		#region Item change tracking

		void AttachItem(T item)
		{
			if (!_notifyItemChanges)
				return;

			if (item is INotifyPropertyChanged<T> typed)
				typed.PropertyChanged += Item_PropertyChanged;
			else if (item is INotifyPropertyChanged legacy)
				legacy.PropertyChanged += Item_LegacyPropertyChanged;
		}

		void DetachItem(T item)
		{
			if (!_notifyItemChanges)
				return;

			if (item is INotifyPropertyChanged<T> typed)
				typed.PropertyChanged -= Item_PropertyChanged;
			else if (item is INotifyPropertyChanged legacy)
				legacy.PropertyChanged -= Item_LegacyPropertyChanged;
		}

		void Item_PropertyChanged(object sender, PropertyChangedEventArgs<T> e)
		{
			OnItemChanged((T)sender, e);
		}

		void Item_LegacyPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			var trigger = e is CitaviPropertyChangedEventArgs citaviArgs ? citaviArgs.ToLegacy<T>() : new PropertyChangedEventArgs<T>(true);
			OnItemChanged((T)sender, trigger);
		}

		/// <summary>
		/// A changed item keeps its place unless AutoSort is on, where it moves to its new sorted
		/// place; the change is announced with its old index.
		/// </summary>
		void OnItemChanged(T item, PropertyChangedEventArgs<T> e)
		{
			var oldIndex = this.Items.IndexOf(item);
			if (oldIndex < 0)
				return;

			if (_autoSort && !(item is IResortAfterItemChange<T> resort && resort.SuppressResort(e)))
			{
				this.Items.RemoveAt(oldIndex);
				this.Items.Insert(GetSortedIndex(item), item);
			}

			OnCollectionChanged(CollectionChangedEventArgs<T>.ItemChanged(item, oldIndex, e));
		}

		#endregion

		#region Changing

		void CheckWritable()
		{
			if (_isReadOnly)
				throw new NotSupportedException("The collection is read-only.");
		}

		/// <summary>
		/// With performChecks an item already in a collection that allows no duplicates is skipped.
		/// Under AutoSort the item goes to its sorted place instead of index.
		/// </summary>
		protected virtual void InsertItem(int index, T item, bool performChecks)
		{
			if (performChecks && !_allowDuplicates && this.Items.Contains(item))
				return;

			if (_autoSort)
				index = GetSortedIndex(item);
			else if (index < 0 || index > this.Items.Count)
				index = this.Items.Count;

			OnBeforeInsert(index, item);
			this.Items.Insert(index, item);
			AttachItem(item);
			OnAfterInsertBeforeChangeNotification(index, item);
			OnCollectionChanged(new CollectionChangedEventArgs<T>(CollectionChangeType.Add, item, index));
			OnAfterInsertAfterChangeNotification(index, item);
		}

		protected virtual void InsertItemRange(int index, IEnumerable<T> collection, bool performChecks)
		{
			if (collection == null)
				return;

			var records = new List<CollectionChangeRecord<T>>();

			foreach (var item in collection.ToList())
			{
				if (performChecks && !_allowDuplicates && this.Items.Contains(item))
					continue;

				var itemIndex = _autoSort ? GetSortedIndex(item) : Math.Min(Math.Max(index, 0), this.Items.Count);

				OnBeforeInsert(itemIndex, item);
				this.Items.Insert(itemIndex, item);
				AttachItem(item);
				OnAfterInsertBeforeChangeNotification(itemIndex, item);
				records.Add(new CollectionChangeRecord<T>(item, itemIndex));

				if (!_autoSort)
					index = itemIndex + 1;
			}

			if (records.Count == 0)
				return;

			OnCollectionChanged(new CollectionChangedEventArgs<T>(records.Count == 1 ? CollectionChangeType.Add : CollectionChangeType.AddRange, records));

			foreach (var record in records)
				OnAfterInsertAfterChangeNotification(record.Index, record.Item);
		}

		protected internal void AddItem(T item, bool performChecks)
		{
			var index = AddNextItemAtIndex < 0 || AddNextItemAtIndex > this.Items.Count ? this.Items.Count : AddNextItemAtIndex;
			InsertItem(index, item, performChecks);
		}

		internal void AddItemRange(IEnumerable<T> collection, bool performChecks)
		{
			var index = AddNextItemAtIndex < 0 || AddNextItemAtIndex > this.Items.Count ? this.Items.Count : AddNextItemAtIndex;
			InsertItemRange(index, collection, performChecks);
		}

		protected virtual void RemoveItem(T item)
		{
			var index = this.Items.IndexOf(item);
			if (index < 0)
				return;

			OnBeforeRemove(item);
			this.Items.RemoveAt(index);
			DetachItem(item);
			OnCollectionChanged(new CollectionChangedEventArgs<T>(CollectionChangeType.Remove, item, index));
			OnAfterRemove(item);
		}

		internal void RemoveItemRange(IEnumerable<T> collection, bool performChecks)
		{
			if (collection == null)
				return;

			var removed = new List<CollectionChangeRecord<T>>();
			var range = collection.Where(item => this.Items.Contains(item)).ToList();
			if (range.Count > 0)
				OnBeforeRemoveRange(range);

			foreach (var item in range)
			{
				var index = this.Items.IndexOf(item);
				if (index < 0)
					continue;

				OnBeforeRemove(item);
				this.Items.RemoveAt(index);
				DetachItem(item);
				removed.Add(new CollectionChangeRecord<T>(item, index));
			}

			if (removed.Count == 0)
				return;

			OnCollectionChanged(new CollectionChangedEventArgs<T>(removed.Count == 1 ? CollectionChangeType.Remove : CollectionChangeType.RemoveRange, removed));

			foreach (var record in removed)
				OnAfterRemove(record.Item);

			OnAfterRemoveRange(range);
		}

		public void RemoveRange(IEnumerable<T> collection)
		{
			CheckWritable();
			RemoveItemRange(collection, true);
		}

		/// <summary>
		/// Makes the collection hold exactly the given items, in their order. Nothing happens, and
		/// hasChanged is false, when it already does.
		/// </summary>
		protected virtual void ReplaceByItemRange(IEnumerable<T> collection, bool performChecks, out bool hasChanged)
		{
			var newItems = collection?.ToList() ?? new List<T>();

			if (newItems.SequenceEqual(this.Items))
			{
				hasChanged = false;
				return;
			}

			hasChanged = true;

			SuspendNotification();
			try
			{
				RemoveItemRange(this.Items.Where(item => !newItems.Contains(item)).ToList(), performChecks);
				InsertItemRange(this.Items.Count, newItems.Where(item => !this.Items.Contains(item)).ToList(), performChecks);

				// Without AutoSort the items take the order they were given in.
				if (!_autoSort)
				{
					var ordered = newItems.Where(item => this.Items.Contains(item)).ToList();
					this.Items.Clear();
					this.Items.AddRange(ordered);
				}
			}
			finally
			{
				ResumeNotification(true, true);
			}
		}

		public void ReplaceBy(IEnumerable<T> collection)
		{
			CheckWritable();
			ReplaceByItemRange(collection, true, out _);
		}

		/// <summary>
		/// Moves moveItem behind insertAfterItem, or to the front when that is null.
		/// </summary>
		protected virtual void MoveItem(T moveItem, T insertAfterItem)
		{
			if (!_allowMove)
				throw new NotSupportedException("The collection does not allow moving items.");

			var oldIndex = this.Items.IndexOf(moveItem);
			if (oldIndex < 0)
				return;

			OnBeforeMoveRemove(moveItem);
			this.Items.RemoveAt(oldIndex);

			var newIndex = insertAfterItem == null ? 0 : this.Items.IndexOf(insertAfterItem) + 1;
			this.Items.Insert(newIndex, moveItem);

			OnAfterMoveInsert(newIndex, moveItem);

			if (newIndex != oldIndex)
				OnCollectionChanged(new CollectionChangedEventArgs<T>(CollectionChangeType.Move, new[] { new CollectionChangeRecord<T>(moveItem, newIndex, oldIndex) }));
		}

		public void Move(T moveItem, T insertAfterItem)
		{
			CheckWritable();
			MoveItem(moveItem, insertAfterItem);
		}

		/// <summary>
		/// Fills the collection with the given items at once, in place of its content (loading),
		/// and announces it as one Initialize change; the reset hooks do not run, so loading
		/// tracks no modification.
		/// </summary>
		public void InitializeBulk(IEnumerable<T> items)
		{
			foreach (var item in this.Items)
				DetachItem(item);

			this.Items.Clear();

			if (items != null)
				this.Items.AddRange(_allowDuplicates ? items : items.Distinct());

			foreach (var item in this.Items)
				AttachItem(item);

			if (_autoSort)
				SortItems(_comparer, 0, this.Items.Count);

			OnAfterInitializeBulk();
			OnCollectionChanged(new CollectionChangedEventArgs<T>(CollectionChangeType.Initialize, this.Items.ToList()));
		}

		#endregion

		#region Sorting

		int Compare(T x, T y)
		{
			if (_comparer != null)
				return _comparer.Compare(x, y);

			return Comparer<T>.Default.Compare(x, y);
		}

		/// <summary>
		/// The place behind all items that sort before or equal to the item, so equal items keep
		/// the order they came in.
		/// </summary>
		int GetSortedIndex(T item)
		{
			var low = 0;
			var high = this.Items.Count;

			while (low < high)
			{
				var middle = (low + high) / 2;

				if (Compare(this.Items[middle], item) <= 0)
					low = middle + 1;
				else
					high = middle;
			}

			return low;
		}

		void SortItems(IComparer<T> comparer, int index, int count)
		{
			// A stable sort: items that compare equal keep their order.
			var sorted = this.Items.Skip(index).Take(count)
				.Select((item, position) => new { item, position })
				.OrderBy(entry => entry.item, Comparer<T>.Create((x, y) => comparer != null ? comparer.Compare(x, y) : Compare(x, y)))
				.ThenBy(entry => entry.position)
				.Select(entry => entry.item)
				.ToList();

			for (var i = 0; i < sorted.Count; i++)
				this.Items[index + i] = sorted[i];
		}

		public void Sort() => Sort(_comparer);

		public void Sort(IComparer<T> comparer) => Sort(0, this.Items.Count, comparer);

		public void Sort(Comparison<T> comparison) => Sort(0, this.Items.Count, Comparer<T>.Create(comparison));

		public void Sort(int index, int count, IComparer<T> comparer)
		{
			if (this.Items.Count < 2 || count < 2)
				return;

			var before = this.Items.ToList();

			OnBeforeSorted();
			SortItems(comparer, index, count);
			OnAfterSorted();

			if (!before.SequenceEqual(this.Items))
				OnCollectionChanged(new CollectionChangedEventArgs<T>(CollectionChangeType.Sort));
		}

		#endregion

		#region Cloning

		/// <summary>
		/// A shallow copy: its own list of the same items, with no event handlers and no filter
		/// source.
		/// </summary>
		public virtual object Clone()
		{
			var clone = (NotificationCollectionBase<T>)MemberwiseClone();
			clone.Items = new List<T>(this.Items);
			clone.CollectionChanged = null;
			clone._filterSource = null;
			clone._suspendCount = 0;
			clone._changedWhileSuspended = false;

			foreach (var item in clone.Items)
				clone.AttachItem(item);

			return clone;
		}

		#endregion

		#region Filtering

		/// <summary>
		/// A live view of the items that match the predicate: it follows every change of this
		/// collection until ReleaseEvents is called.
		/// </summary>
		public NotificationCollection<T> AsFiltered(Func<T, bool> predicate)
		{
			var filtered = new NotificationCollection<T>(true, false, false, false, this.Items.Where(predicate));
			filtered._filterSource = this;
			filtered._filterPredicate = predicate;
			this.CollectionChanged += filtered.FilterSource_CollectionChanged;
			return filtered;
		}

		public void ReleaseEvents()
		{
			if (_filterSource != null)
				_filterSource.CollectionChanged -= FilterSource_CollectionChanged;

			_filterSource = null;
			CollectionChanged = null;
		}

		void FilterSource_CollectionChanged(object sender, CollectionChangedEventArgs<T> e)
		{
			switch (e.ChangeType)
			{
				case CollectionChangeType.Add:
				case CollectionChangeType.AddRange:
					InsertItemRange(this.Items.Count, e.Items.Where(_filterPredicate), true);
					break;

				case CollectionChangeType.Remove:
				case CollectionChangeType.RemoveRange:
					RemoveItemRange(e.Items, false);
					break;

				case CollectionChangeType.PropertyChanged:
					foreach (var item in e.Items.ToList())
					{
						var matches = _filterPredicate(item);
						var contained = this.Items.Contains(item);

						if (matches && !contained)
							InsertItem(this.Items.Count, item, true);
						else if (!matches && contained)
							RemoveItem(item);
					}
					break;

				case CollectionChangeType.Move:
				case CollectionChangeType.Sort:
					if (!_autoSort)
						ReplaceByItemRange(_filterSource.Items.Where(_filterPredicate), false, out _);
					break;

				default:
					InitializeBulk(_filterSource.Items.Where(_filterPredicate));
					break;
			}
		}

		#endregion
	}
}
