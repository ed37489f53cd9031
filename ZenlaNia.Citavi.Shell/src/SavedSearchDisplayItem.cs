using ZenlaNia.Collections;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// Grid row for one saved search of the project settings; the name is edited in place
	/// (renaming in the search form), the query is shown.
	/// </summary>
	internal class SavedSearchDisplayItem : IBindingCollectionWrapperItem<SavedSearch>, IDisplayItem<SavedSearch>
	{
		SavedSearch _savedSearch;

		SavedSearch IBindingCollectionWrapperItem<SavedSearch>.SourceItem
		{
			get { return _savedSearch; }
			set { _savedSearch = value; }
		}

		SavedSearch IDisplayItem<SavedSearch>.SourceItem => _savedSearch;

		public string Name
		{
			get { return _savedSearch?.Name; }
			set { if (_savedSearch != null) _savedSearch.Name = value; }
		}

		public string Query => _savedSearch?.Query;

		public override string ToString() => Name ?? string.Empty;
	}

	internal class SavedSearchDisplayCollection : BindingCollectionWrapper<SavedSearch, SavedSearchDisplayItem>
	{
		public SavedSearchDisplayCollection(Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid, NotificationCollection<SavedSearch> collection) : base(ultraGrid, collection)
		{
		}
	}
}
