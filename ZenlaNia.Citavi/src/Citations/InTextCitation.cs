/*
 * Represents a citation placed in the body text and finds its neighbours by its current position
 * in the manager's in-text collection. The position is recomputed through Index on each access, so
 * every navigation property follows insertions and removals. All navigation properties except
 * NextInTextCitation return nothing when the citation sits in an unsorted multiple citation, and
 * the printing variants skip citations marked BibOnly. The repeating and unique flags and the
 * previous repeating link are only stored in this class, with internal setters for other code in
 * the assembly.
 */
using System.Collections.Generic;
using System.Linq;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Citations
{
    public class InTextCitation : PlaceholderCitation
    {
        #region Private Fields

        private bool _isRepeatingInTextCitation;
        private bool _isUniqueInTextCitation;
        private InTextCitation _previousRepeatingInTextCitation;
        /// <summary>
        /// Stays -1 until a collection assigns it; InTextCitationCollection.Add(PlaceholderEntry)
        /// sets it to the append position.
        /// </summary>
        private int _originalIndex = -1;

        #endregion
        #region Constructors

        internal InTextCitation(CitationManager citationManager, PlaceholderEntry entry) : base(citationManager, entry) { }
        internal InTextCitation(CitationManager citationManager, Reference reference, PageRange pageRange) : base(citationManager, reference, pageRange) { }
        internal InTextCitation(CitationManager citationManager, Reference reference, bool isAmbiguityTest, bool isVirtual = false) : base(citationManager, reference, isAmbiguityTest, isVirtual) { }

        #endregion
        #region Properties

        internal override CitationTypeInternal CitationTypeInternal => Citations.CitationTypeInternal.InText;

        /// <summary>
        /// Found by IndexOf on every read and never cached, so it reflects the current order; -1
        /// when there is no manager or the citation is not in the collection.
        /// </summary>
        public int Index => CitationManager == null ? -1 :  CitationManager.InTextCitations.IndexOf(this);

        /// <summary>
        /// The setter skips equal values and is internal, so only code in this assembly assigns the
        /// position.
        /// </summary>
        public override int OriginalIndex
        {
            get => _originalIndex;
            internal set
            {
                if (value == _originalIndex) return;
                _originalIndex = value;
            }
        }

        public bool IsRepeatingInTextCitation
        {
            get => _isRepeatingInTextCitation;
            internal set => _isRepeatingInTextCitation = value;
        }

        public bool IsUniqueInTextCitation
        {
            get => _isUniqueInTextCitation;
            internal set => _isUniqueInTextCitation = value;
        }

        /// <summary>
        /// The base navigation overrides map onto the in-text variants defined below.
        /// </summary>
        public override PublicationCitation NextCitation => NextInTextCitation;

        public override PublicationCitation NextPrintingCitation => NextPrintingInTextCitation;

        public InTextCitation NextPrintingInTextCitation
        {
            get
            {
                var index         = Index;
                var citationCount = CitationManager.InTextCitations.Count;

                // A citation that is not in the collection has no next printing citation.
                if (index < 0 || index > citationCount - 1)
                {
                    return null;
                }

                // Inside a multiple citation that is not sorted, no next printing citation is
                // reported.
                if (IsPartOfMultipleCitation && !MultipleCitation.IsSorted)
                {
                    return null;
                }

                // Walks forward and returns the first citation not marked BibOnly; e.g. at index 2
                // with citations 3 and 4 BibOnly, citation 5 is returned, or null if none remains.
                for (int i = index + 1; i <= citationCount - 1; i++)
                {
                    var citation = CitationManager.InTextCitations[i];

                    if (!citation.BibOnly)
                    {
                        return citation;
                    }
                }

                return null;
            }
        }

        public InTextCitation NextInTextCitation
        {
            get
            {
                var index = Index;

                // Unlike the other navigation properties, this one does not check whether a
                // multiple citation is sorted; it returns the citation right after this one, or
                // null when not found or at the end.
                if (index == -1)
                {
                    return null;
                }

                if (index >= CitationManager.InTextCitations.Count - 1)
                {
                    return null;
                }

                return CitationManager.InTextCitations[index + 1];
            }
        }

        public override PublicationCitation PreviousCitation => PreviousInTextCitation;

        public override IEnumerable<PublicationCitation> PreviousCitations => PreviousInTextCitations;

        public InTextCitation PreviousInTextCitation
        {
            get
            {
                var index = Index;

                // Index 0 has no predecessor and -1 means not in the collection, so both yield
                // null.
                if (index < 1)
                {
                    return null;
                }

                if (IsPartOfMultipleCitation && !MultipleCitation.IsSorted)
                {
                    return null;
                }

                return CitationManager.InTextCitations[index - 1];
            }
        }

        public IEnumerable<InTextCitation> PreviousInTextCitations
        {
            get
            {
                var index = Index;

                if (index < 1)
                {
                    return Enumerable.Empty<InTextCitation>();
                }

                if (IsPartOfMultipleCitation && !MultipleCitation.IsSorted)
                {
                    return Enumerable.Empty<InTextCitation>();
                }

                // TakeWhile stops at the first citation whose Index is not below this one,
                // yielding positions 0 to index-1 in order; e.g. index 3 yields three citations.
                // The query is lazy, so it reads the collection when enumerated, not when the
                // property is read.
                return CitationManager.InTextCitations.TakeWhile(citation => citation.Index < index);
            }
        }

        public override PublicationCitation PreviousPrintingCitation => PreviousPrintingInTextCitation;

        public override IEnumerable<PublicationCitation> PreviousPrintingCitations => PreviousPrintingInTextCitations;

        public InTextCitation PreviousPrintingInTextCitation
        {
            get
            {
                var index = Index;

                if (index < 1)
                {
                    return null;
                }

                if (IsPartOfMultipleCitation && !MultipleCitation.IsSorted)
                {
                    return null;
                }

                // Walks backward from the citation just before this one and returns the nearest
                // one not marked BibOnly, or null if all earlier ones are.
                for (var i = index - 1; i >= 0; i--)
                {
                    var citation = CitationManager.InTextCitations[i];

                    if (!citation.BibOnly)
                    {
                        return citation;
                    }
                }

                return null;
            }
        }

        public IEnumerable<InTextCitation> PreviousPrintingInTextCitations
        {
            get
            {
                var index = Index;

                if (index < 1)
                {
                    return Enumerable.Empty<InTextCitation>();
                }

                if (IsPartOfMultipleCitation && !MultipleCitation.IsSorted)
                {
                    return Enumerable.Empty<InTextCitation>();
                }

                // Same prefix as PreviousInTextCitations with BibOnly citations filtered out, also
                // evaluated lazily.
                return CitationManager.InTextCitations.TakeWhile(citation => citation.Index < index).Where(citation => !citation.BibOnly);
            }
        }

        public InTextCitation PreviousRepeatingInTextCitation
        {
            get => _previousRepeatingInTextCitation;
            internal set => _previousRepeatingInTextCitation = value;
        }

        public override RuleSetType RuleSetType => RuleSetType.InTextCitation;

        #endregion
    }
}
