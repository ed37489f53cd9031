/*
 * Holds the section bibliographies of one publication. Load rebuilds the list from content
 * controls tagged CitaviSectionBibliography, keeping only those with a matching hidden bookmark.
 * CollectPlaceholders gives each section a position-based filter over the publication's
 * placeholders through Refresh. Add inserts a new section via a macro, and Save asks each section
 * to write its field code.
 */
namespace ZenlaNia.Citavi.Citations
{
	using System.Collections.Generic;
	using System.Linq;
	using ZenlaNia.Citavi.WordAddIn.Interop;
	using Word = Microsoft.Office.Interop.Word;

	public class WordSectionBibliographyCollection : List<WordSectionBibliography>
	{
		#region Constructors

		public WordSectionBibliographyCollection(WordPublication wordPublication)
		{
			Publication = wordPublication;
			Document = Publication.Document;
		}

		#endregion

		#region Properties

		public Word.Document Document { get; }

		public WordPublication Publication { get; }

		#endregion

		#region Methods

		public Word.Range Add(WordSectionBibliographyType type, Word.Range crossRefRange, Word.Range range)
		{
			// The macro inserts a field, and its parent content control becomes the section. A
			// fresh GUID names both the bookmark and the section, which is the link Load pairs on.
			var contentControl = DocumentUtility.RunMacro<Word.Field>(Document, WordMacro.InsertSectionBibliography).Result.ParentContentControl;

			var id = System.Guid.NewGuid().ToString();

			crossRefRange.SetRange(crossRefRange.Start, crossRefRange.End);
			var bookmark = RangeUtility.AddBookmark(crossRefRange, BookmarkTargetType.SectionBibliography, id);

			var wordSectionBibliography = new WordSectionBibliography(
					type,
					bookmark,
					contentControl,
					id,
					Publication
				);

			Add(wordSectionBibliography);

			return contentControl.Range;
		}

		public void CollectPlaceholders()
		{
			var historyList = new List<(int start, int end, WordPlaceholder wordPlaceholder)>();
			
			foreach (var wordPlaceholder in Publication.WordPlaceholders)
			{
				// Footnote placeholders use IndexForSorting as both start and end. All others use
				// their document range.
				if(wordPlaceholder.FootnoteIndex > 0)
				{
					historyList.Add((start: System.Convert.ToInt32(wordPlaceholder.IndexForSorting), 
									 end: System.Convert.ToInt32(wordPlaceholder.IndexForSorting), 
									 wordPlaceholder));
				}
				else
				{
					historyList.Add((start: wordPlaceholder.Range.Start, 
									 end: wordPlaceholder.Range.End, 
									 wordPlaceholder));
				}
			}

			// Refresh runs on a snapshot of the list.
			foreach (var wordSectionBibliography in this.ToList())
			{
				wordSectionBibliography.Refresh((start, end) =>
					{
						var wordPlaceholders = new List<WordPlaceholder>();

						foreach (var item in historyList)
						{
							// Both bounds are inclusive. With bounds 120–450, a placeholder at
							// 130–145 is kept and one at 440–460 is dropped.
							if (item.start >= start && item.end <= end)
							{
								wordPlaceholders.Add(item.wordPlaceholder);
							}
						}

						return wordPlaceholders;
					}
				);
			}
		}

		public void Load()
		{
			// Clearing first means a document with no tagged controls leaves the collection empty.
			Clear();

			var contentControls = Document.SelectContentControlsByTag("CitaviSectionBibliography");

			if (contentControls.Count <= 0)
			{
				return;
			}

			var bookmarkList = new List<(string id, Word.Bookmark bookmark)>();

			// Hidden bookmarks are enumerated only while ShowHidden is true, so it is switched on
			// for the scan and off again afterwards.
			Document.Bookmarks.ShowHidden = true;

			foreach (Word.Bookmark bookmark in Document.Bookmarks)
			{
				var bookmarkInfo = BookmarkUtitlity.GetBookmarkInfo(bookmark);

				if (bookmarkInfo != null && bookmarkInfo.TargetType == BookmarkTargetType.SectionBibliography)
				{
					bookmarkList.Add((bookmarkInfo.TargetId.ToString(), bookmark));
				}
			}

			Document.Bookmarks.ShowHidden = false;

			foreach (Word.ContentControl contentControl in contentControls)
			{
				var section = new WordSectionBibliography(contentControl, Publication);

				// When nothing matches, FirstOrDefault returns a default tuple with a null id. A
				// section whose field code failed to parse keeps a null Id and matches no
				// bookmark, so it is not added.
				var item = bookmarkList.FirstOrDefault(b => b.id == section.Id);

				if (item.id != null)
				{
					section.CrossRefBookmark = item.bookmark;
					Add(section);
				}
			}
		}

		public void Save()
		{
			// Sections whose status is not OK, or whose type is None, skip writing.
			foreach (var item in this)
			{
				item.Save();
			}
		}

		#endregion
	}
}
