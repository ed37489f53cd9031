/*
 * Builds and inspects Word bookmarks and ranges for Citavi targets. A bookmark name is a per-type
 * prefix, a three-digit counter and the target id with hyphens removed. AddBookmark asks a Word
 * macro how many bookmarks already use the id to pick the counter, while CreateBookmarkId and the
 * hyperlink variants only build names. The other methods report whether a range holds Citavi
 * bookmarks, is in a list, or is locked by a co-author or a locked subdocument.
 */
using Microsoft.Office.Interop.Word;
using ZenlaNia.Citavi.WordAddIn.Interop;
using System;
using System.Collections.Generic;
using System.Linq;
using Application = Microsoft.Office.Interop.Word.Application;
using Task = System.Threading.Tasks.Task;

namespace ZenlaNia.Citavi.Citations
{
	public static partial class RangeUtility
	{
		/// <summary>
		/// Adds a Bookmark for the given target to the range
		/// </summary>
		public static Bookmark AddBookmark(this Range range, BookmarkTargetType bookmarkType, string targetId)
		{
			// Saved here and written back after the bookmark is added, so Word's screen-updating
			// setting ends as it was found.
			bool screenUpdating = (range.Document.Application as Application).ScreenUpdating;
			string id = string.Empty;
			string counter = "001";
			// Hyphens are removed, so an id such as "ab-cd" becomes "abcd" in both the macro
			// lookup and the bookmark name.
			string citavikey = targetId.Replace("-", string.Empty);
			switch (bookmarkType)
			{
				case BookmarkTargetType.Reference:
					id = "_CTVR";
					break;
				case BookmarkTargetType.KnowledgeItem:
					id = "_CTVK";
					break;
				case BookmarkTargetType.Category:
					id = "_CTVC";
					break;
				case BookmarkTargetType.Keyword:
					id = "_CTVE";
					break;
				case BookmarkTargetType.Placeholder:
					id = "_CTVP";
					break;
				case BookmarkTargetType.SectionBibliography:
					id = "_CTVB";
					break;
			}

			int count;

			// Placeholders skip the lookup and always keep the counter "001".
			if (bookmarkType != BookmarkTargetType.Placeholder)
			{
				// get already set bookmarks
				count = range.Document.RunMacro<int>(WordMacro.GetAllBookmarkedRanges, citavikey);

				// increment by one
				if (count > 0)
				{
					// The new counter is one past the existing count, padded to three digits: 5
					// becomes "006", 12 becomes "013", 150 becomes "151". With no existing
					// bookmarks the counter stays "001".
					count++;
					counter = count > 99 ? count.ToString() : count > 9 ? "0" + count.ToString() : "00" + count.ToString();
				}
			}

			id = id + counter + citavikey;
			range.SetRange(range.Start, range.End);
			Bookmark bookmark = range.Bookmarks.Add(id, range);
			(range.Document.Application as Application).ScreenUpdating = screenUpdating;
			return bookmark;
		}

		public static string CreateBookmarkId(BookmarkTargetType bookmarkType, string targetId, string counter = "001")
		{
			string id = string.Empty;
			string value = targetId.Replace("-", string.Empty);
			switch (bookmarkType)
			{
				case BookmarkTargetType.Reference:
					id = "_CTVR";
					break;
				case BookmarkTargetType.KnowledgeItem:
					id = "_CTVK";
					break;
				case BookmarkTargetType.Category:
					id = "_CTVC";
					break;
				case BookmarkTargetType.Keyword:
					id = "_CTVE";
					break;
				case BookmarkTargetType.Hyperlink:
					id = "_CTVL";
					break;
				case BookmarkTargetType.Placeholder:
					id = "_CTVP";
					break;
				case BookmarkTargetType.SectionBibliography:
					id = "_CTVB";
					break;
			}

			id = id + counter + value;
			return id;
		}

		public static string CreateHyperlinkBookmarkId(string targetId)
		{
			string id = "_CTVL";
			string value = targetId.Replace("-", string.Empty);
			return id + "001" + value;
		}

		/// <summary>
		/// Joins the first 16 characters of each id after hyphens are removed, so each id needs at
		/// least 16 such characters or Substring throws.
		/// </summary>
		public static string CreateHyperlinkBookmarkId(string targetId, string sectionBibliographyId)
		{
			string id = "_CTVL";
			string value = targetId.Replace("-", string.Empty);
			value = value.Substring(0, 16);
			value += sectionBibliographyId.Replace("-", string.Empty).Substring(0, 16);
			return id + "001" + value;
		}

		/// <summary>
		/// Hidden bookmarks are shown for the lookup and hidden again in the finally block, even if
		/// the lookup throws; true only when a bookmark of a defined target type is found.
		/// </summary>
		public static bool HasCitaviBookmarks(this Range range, bool showHiddenBookmarks = true)
		{
			try
			{
				if (showHiddenBookmarks)
				{
					range.Bookmarks.ShowHidden = true;
				}

				var bookmarkInfo = range.GetCitaviBookmarkInfo(BookmarkTargetType.Undefined, showHiddenBookmarks);
				if (bookmarkInfo == null)
				{
					return false;
				}

				return bookmarkInfo.TargetType != BookmarkTargetType.Undefined;
			}
			finally
			{
				if (showHiddenBookmarks)
				{
					range.Bookmarks.ShowHidden = false;
				}
			}

		}

		/// <summary>
		/// Checks co-authoring locks first (Word 2010 or later), then any locked subdocument of a
		/// master document that contains the range.
		/// </summary>
		public static bool IsLocked(this Range range)
		{
			if (ApplicationUtility.IsWord2010OrHigher(range.Document.Application) && range.IsLockedPrivate())
			{
				return true;
			}

			if (range.Document.IsMasterDocument && range.Document.Subdocuments.Count > 0)
			{
				foreach (Subdocument subdocument in range.Document.Subdocuments)
				{
					if (subdocument.Locked)
					{
						if (range.InRange(subdocument.Range))
						{
							return true;
						}
					}
				}
			}

			return false;
		}

		static bool IsLockedPrivate(this Range range)
		{
			try
			{
				// Reached through dynamic, so a missing member fails at run time and ends in the
				// catch below, which returns false.
				dynamic wordApplication = ((dynamic)range.Document).CoAuthoring;
				if (wordApplication.Authors.Count < 2)
				{
					return false;
				}
				dynamic wordLocks = wordApplication.Locks;
				foreach (dynamic wordLock in wordLocks)
				{
					if (wordLock.Owner.IsMe)
					{
						continue;
					}

					var lockRange = (Range)wordLock.Range;
					// Containment in either direction counts as a conflict with another author's
					// lock; the user's own locks were skipped above.
					if (lockRange.InRange(range) || range.InRange(lockRange))
					{

						return true;
					}
				}
			}
			catch (Exception ex)
			{
				ApplicationInsights.Telemetry.TrackException(ex);
			}
			return false;
		}

		/// <summary>
		/// True when ListFormat has a List; interop errors are logged and give false.
		/// </summary>
		public static bool IsInList(this Range range)
		{
			try
			{
				var l = range.ListFormat;
				if (l == null)
				{
					return false;
				}

				if (l.List == null)
				{
					return false;
				}

				return true;

			}
			catch (Exception ex)
			{
				ApplicationInsights.Telemetry.TrackException(ex, severityLevel: ApplicationInsights.SeverityLevel.Error);
			}
			return false;
		}
	}
}
