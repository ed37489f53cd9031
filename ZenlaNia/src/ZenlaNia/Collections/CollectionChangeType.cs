namespace ZenlaNia.Collections
{
	/// <summary>
	/// What happened to a collection. Each name has a value of its own, because callers tell apart e.g. Add and AddRange
	/// in the same switch; the regions group the names by kind of change.
	/// </summary>
	public enum CollectionChangeType
	{
		#region No change named
		Undefined,
		None,
		#endregion
		#region Items were added
		Add,
		Added,
		AddRange,
		ItemsAdded,
		ItemAdded,
		AddedItem,
		Insert,
		Inserting,
		#endregion
		#region Items were removed
		Remove,
		Removed,
		RemoveRange,
		ItemsRemoved,
		ItemRemoved,
		Removing,
		Delete,
		Deleted,
		ItemsDeleted,
		BatchDelete,
		ItemsRemovedByChangeOfPersistentKey,
		#endregion
		#region Items were replaced by others
		Replace,
		Replaced,
		Set,
		#endregion
		#region Items changed their position
		Move,
		Moved,
		ItemsMoved,
		#endregion
		#region All items were removed
		Clear,
		Cleared,
		Clearing,
		#endregion
		#region The collection changed as a whole; reload it
		Reset,
		Refresh,
		Initialize,
		Invalidated,
		BackingListChanged,
		OnObjectLoadCompleted,
		DataBindingUpdate,
		#endregion
		#region The order changed
		Sort,
		Sorted,
		#endregion
		#region Properties of items changed
		PropertyChanged,
		PropertyChange,
		Property,
		SetProperty,
		ItemPropertyChanged,
		ItemChanged,
		ItemsChanged,
		ItemUpdated,
		ItemsUpdated,
		Update,
		Change,
		Changed,
		Modify,
		Modified,
		Edit,
		Renamed,
		InstanceChanged,
		ProjectedEntityChange,
		#endregion
		#region Several kinds of change at once, or the start and end of a change
		MultiChange,
		BeforeChange,
		AfterChange
		#endregion
	}
}
