/*
 * Holds the footnote citations of one citation manager and creates them from placeholder entries,
 * from a reference with a page range, or from bare references, appending each to Items.
 * TryGetCitation finds a citation again by its entry through a linear scan.
 */
using System.Collections.Generic;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Citations
{
    public class FootnoteCitationCollection : CitationCollection<FootnoteCitation>
    {
        #region Constructors

        internal FootnoteCitationCollection(CitationManager citationManager) : base(new List<FootnoteCitation>(), citationManager)
        {
            // InnerList is Items seen as a List<FootnoteCitation>; the as cast leaves it null if
            // Items is some other list type.
            InnerList = Items as List<FootnoteCitation>;
        }

        #endregion
        #region Properties

        internal List<FootnoteCitation> InnerList { get; private set; }

        #endregion
        #region Methods

        internal FootnoteCitation Add(PlaceholderEntry entry)
        {
            var footnoteCitation = new FootnoteCitation(CitationManager, entry);
            Items.Add(footnoteCitation);
            // Count already includes the new item, so the new citation's OriginalIndex equals its
            // position; the third one added gets 2.
            footnoteCitation.OriginalIndex = Count - 1;

            return footnoteCitation;
        }

        internal FootnoteCitation Add(Reference reference, PageRange pageRange)
        {
            // The preview entry is created for the footnote story range; unlike the entry-based
            // Add, this overload does not assign OriginalIndex.
            var entry = new PreviewPlaceholderEntry(reference, StoryRangeType.Footnote);
            entry.PageRange = pageRange;
            var citation = new FootnoteCitation(CitationManager, entry);
            Items.Add(citation);

            return citation;
        }

        internal void AddRange(IEnumerable<Reference> references)
        {
            foreach (var reference in references) Items.Add(new FootnoteCitation(CitationManager, reference, false, false));
        }

        public bool TryGetCitation(PlaceholderEntry entry, out FootnoteCitation footnoteCitation)
        {
            // Stops at the first citation whose Entry equals the given one by ==, so any later
            // duplicate is never returned; no match sets the out value to null.
            foreach (var citation in this)
            {
                if (citation.Entry == entry)
                {
                    footnoteCitation = citation;
                    return true;
                }
            }
            footnoteCitation = null;
            return false;
        }

        #endregion
    }
}
