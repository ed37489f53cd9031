using Microsoft.Office.Interop.Word;
using ZenlaNia.Citavi.Citations;

namespace ZenlaNia.Citavi.WordAddIn.Interop
{
	/// <summary>
	/// Finds the add-in's "_CTV" bookmarks in a range.
	/// </summary>
	public static class CitaviBookmarkUtility
	{
		#region Methods

		/// <summary>
		/// The first Citavi bookmark in the range whose target is of the given type (any type for Undefined);
		/// null when there is none. With showHiddenBookmarks, hidden bookmarks are shown for the search and
		/// then put back as they were.
		/// </summary>
		public static BookmarkInfo GetCitaviBookmarkInfo(this Range range, BookmarkTargetType targetType, bool showHiddenBookmarks)
		{
			if (range == null)
				return null;

			var bookmarks = range.Bookmarks;
			var showHiddenOriginal = bookmarks.ShowHidden;

			try
			{
				if (showHiddenBookmarks && !showHiddenOriginal)
					bookmarks.ShowHidden = true;

				foreach (Bookmark bookmark in bookmarks)
				{
					var bookmarkInfo = bookmark.GetBookmarkInfo();

					if (bookmarkInfo == null || bookmarkInfo.TargetType == BookmarkTargetType.Undefined)
						continue;

					if (targetType == BookmarkTargetType.Undefined || bookmarkInfo.TargetType == targetType)
						return bookmarkInfo;
				}

				return null;
			}
			finally
			{
				if (bookmarks.ShowHidden != showHiddenOriginal)
					bookmarks.ShowHidden = showHiddenOriginal;
			}
		}

		#endregion
	}
}
