namespace ZenlaNia.Collections
{
	/// <summary>
	/// What happened to a collection. Several names stand for the same kind of change.
	/// </summary>
	public enum CollectionChangeType
	{
		/// <summary>No change named.</summary>
		Undefined,
		None = Undefined,
		/// <summary>Items were added.</summary>
		Add,
		Added = Add,
		AddRange = Add,
		ItemsAdded = Add,
		ItemAdded = Add,
		AddedItem = Add,
		Insert = Add,
		Inserting = Add,
		/// <summary>Items were removed.</summary>
		Remove,
		Removed = Remove,
		RemoveRange = Remove,
		ItemsRemoved = Remove,
		ItemRemoved = Remove,
		Removing = Remove,
		Delete = Remove,
		Deleted = Remove,
		ItemsDeleted = Remove,
		BatchDelete = Remove,
		ItemsRemovedByChangeOfPersistentKey = Remove,
		/// <summary>Items were replaced by others.</summary>
		Replace,
		Replaced = Replace,
		Set = Replace,
		/// <summary>Items changed their position.</summary>
		Move,
		Moved = Move,
		ItemsMoved = Move,
		/// <summary>All items were removed.</summary>
		Clear,
		Cleared = Clear,
		Clearing = Clear,
		/// <summary>The collection changed as a whole; reload it.</summary>
		Reset,
		Refresh = Reset,
		Initialize = Reset,
		Invalidated = Reset,
		BackingListChanged = Reset,
		OnObjectLoadCompleted = Reset,
		DataBindingUpdate = Reset,
		/// <summary>The order changed.</summary>
		Sort,
		Sorted = Sort,
		/// <summary>A property of an item changed.</summary>
		PropertyChanged,
		PropertyChange = PropertyChanged,
		Property = PropertyChanged,
		SetProperty = PropertyChanged,
		ItemPropertyChanged = PropertyChanged,
		ItemChanged = PropertyChanged,
		ItemsChanged = PropertyChanged,
		ItemUpdated = PropertyChanged,
		ItemsUpdated = PropertyChanged,
		Update = PropertyChanged,
		Change = PropertyChanged,
		Changed = PropertyChanged,
		Modify = PropertyChanged,
		Modified = PropertyChanged,
		Edit = PropertyChanged,
		Renamed = PropertyChanged,
		InstanceChanged = PropertyChanged,
		ProjectedEntityChange = PropertyChanged,
		/// <summary>Several kinds of change at once.</summary>
		MultiChange,
		/// <summary>A change is about to start.</summary>
		BeforeChange,
		/// <summary>A change has ended.</summary>
		AfterChange
	}
}
