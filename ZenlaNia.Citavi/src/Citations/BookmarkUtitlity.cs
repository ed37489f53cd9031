/*
 * Reads Word bookmarks whose names carry a five-character type prefix followed by a 32-hex-digit
 * GUID. The prefix is mapped to a target kind or to a project entity, and the GUID is taken from
 * index 8 onward. GetBookmarkInfo only describes the bookmark. GetLinkedCitaviEntity looks the
 * GUID up in a Project and handles only category, knowledge-item and keyword prefixes.
 */
using Microsoft.Office.Interop.Word;
using System;
using ZenlaNia.Citavi;
using ZenlaNia.Controls;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.Citations
{
    public static class BookmarkUtitlity
    {
        /// <summary>
        /// Returns null for a null bookmark or empty name. A name that is not 40 characters or
        /// lacks "_CTV" yields an empty BookmarkInfo rather than null. An unknown fifth character
        /// yields TargetType Undefined with no TargetId or Range.
        /// </summary>
        public static BookmarkInfo GetBookmarkInfo(this Bookmark bookmark)
        {
            if (bookmark == null)
                return null;

            if (string.IsNullOrEmpty(bookmark.Name))
                return null;

            var bookmarkInfo = new BookmarkInfo();

            var name = bookmark.Name;

            if (!name.StartsWith("_CTV") || name.Length != 40)
                return bookmarkInfo;

            bookmarkInfo.Id = name;

            var shortType = name.Substring(0, 5);
            // In a 40-character name, characters 0–4 are the type, 5–7 are skipped, and 8–39 are
            // the 32 hex digits that Guid parses without hyphens.
            var shortId = name.Substring(8);

            switch (shortType)
            {
                case "_CTVC":
                    bookmarkInfo.TargetType = BookmarkTargetType.Category;
                    break;

                case "_CTVE":
                    bookmarkInfo.TargetType = BookmarkTargetType.Keyword;
                    break;

                case "_CTVK":
                    bookmarkInfo.TargetType = BookmarkTargetType.KnowledgeItem;
                    break;

                case "_CTVR":
                    bookmarkInfo.TargetType = BookmarkTargetType.Reference;
                    break;

                case "_CTVP":
                    bookmarkInfo.TargetType = BookmarkTargetType.Placeholder;
                    break;

                case "_CTVB":
                    bookmarkInfo.TargetType = BookmarkTargetType.SectionBibliography;
                    break;

                case "_CTVL":
                    bookmarkInfo.TargetType = BookmarkTargetType.Hyperlink;
                    break;

                default:
                    bookmarkInfo.TargetType = BookmarkTargetType.Undefined;
                    return bookmarkInfo;
            }

            bookmarkInfo.TargetId = new Guid(shortId);
            bookmarkInfo.Range = bookmark.Range;

            return bookmarkInfo;
        }

        /// <summary>
        /// Performs no length or prefix check, so a short or malformed name fails inside Substring
        /// or Guid, is tracked, and yields null. Prefixes other than the three handled also return
        /// null.
        /// </summary>
        public static CitaviEntity GetLinkedCitaviEntity(this Bookmark bookmark, Project project)
        {
            try
            {
                if (bookmark == null)
                    return null;

                if (string.IsNullOrEmpty(bookmark.Name))
                    return null;

                var shortId = bookmark.Name.Substring(8);
                // Splits the 32 hex digits into 8-4-4-4-12 groups, which is the hyphenated form
                // Guid accepts.
                var id = new Guid($"{shortId.Substring(0, 8)}-{shortId.Substring(8, 4)}-{shortId.Substring(12, 4)}-{shortId.Substring(16, 4)}-{shortId.Substring(20, 12)}");

                switch (bookmark.Name.Substring(0, 5))
                {
                    case "_CTVC":
                        return project.AllCategories.FindId(id);

                    case "_CTVK":
                        return project.AllKnowledgeItems.FindIdOrStaticId(id);

                    case "_CTVE":
                        return project.Keywords.FindId(id);
                }
            }
            catch (Exception ex)
            {
                ex.TrackException();
            }

            return null;
        }
    }
}
