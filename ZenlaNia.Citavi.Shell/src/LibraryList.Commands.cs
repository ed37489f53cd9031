namespace ZenlaNia.Citavi.Shell
{
	partial class LibraryList
	{
		/// <summary>
		/// Keys of the library list's tools, named after the tools in the toolbars manager.
		/// </summary>
		enum Commands
		{
			ApplyRelatedReferencesAsSelection,
			Close,
			CollapseAll,
			Copy,
			CopyWithOptions,
			Cut,
			Delete,
			Demote,
			EditItem,
			ExpandAll,
			GoTo,
			ImportFromCitaviProject,
			Merge,
			New,
			Paste,
			Print,
			Promote,
			SaveAs,
			Search,
			SelectAll,
			SelectUnused,
			WindowList
		}
	}
}
