/*
 * Holds the in-text citations of one citation manager and creates them from placeholder entries,
 * from a reference with a page range, or from bare references, appending each to Items. Only the
 * entry-based Add records OriginalIndex, and TryGetCitation finds a citation by its entry with a
 * linear scan.
 */
using System.Collections.Generic;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Citations
{
    public class InTextCitationCollection : CitationCollection<InTextCitation>
    {
        #region Constructors

        internal InTextCitationCollection(CitationManager citationManager) : base(new List<InTextCitation>(), citationManager)
        {
            // InnerList is Items seen as a List<InTextCitation>; the as cast leaves it null if
            // Items is some other list type.
            InnerList = Items as List<InTextCitation>;
        }

        #endregion
        #region Properties

        internal List<InTextCitation> InnerList { get; private set; }

        #endregion

        #region Methods

        internal InTextCitation Add(PlaceholderEntry entry)
        {
            var inTextCitation = new InTextCitation(CitationManager, entry);
            Items.Add(inTextCitation);
            // Count is read after the append, so OriginalIndex equals the new position; the first
            // citation added gets 0.
            inTextCitation.OriginalIndex = Count - 1;

            return inTextCitation;
        }

        internal InTextCitation Add(Reference reference, PageRange pageRange)
        {
            // The preview entry is created for the body-text story range; OriginalIndex is not set
            // here and stays at -1.
            var entry = new PreviewPlaceholderEntry(reference, StoryRangeType.BodyText);
            entry.PageRange = pageRange;
            var citation = new InTextCitation(CitationManager, entry);
            Items.Add(citation);

            return citation;
        }

        internal void AddRange(IEnumerable<Reference> references)
        {
            // Both flags are false, which by the InTextCitation constructor means neither an
            // ambiguity test nor a virtual citation.
            foreach (var reference in references) Items.Add(new InTextCitation(CitationManager, reference, false, false));
        }

        public bool TryGetCitation(PlaceholderEntry entry, out InTextCitation inTextCitation)
        {
            foreach (var citation in this)
            {
                if (citation.Entry == entry)
                {
                    inTextCitation = citation;
                    return true;
                }
            }
            inTextCitation = null;
            return false;
        }

        #endregion
    }
}
