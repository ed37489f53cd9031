using ZenlaNia.Citavi.Metadata;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Citavi.Citations
{
    /// <summary>
    /// A citation placed in a footnote. Its position comes from CitationManager.FootnoteCitations,
    /// so every navigation property here walks that list in its current order and returns null or
    /// an empty sequence when this citation is not in it.
    /// </summary>
    public class FootnoteCitation : PlaceholderCitation
    {
        #region Fields

        private int _firstCitationFootnoteIndex;
        /// <summary>
        /// -1 means no original position has been assigned yet.
        /// </summary>
        private int _originalIndex = -1;
        private bool _isRepeatingFootnote;
        private bool _isUniqueFootnote;
        private FootnoteCitation _previousRepeatingFootnoteCitation;

        #endregion

        #region Constructors

        internal FootnoteCitation(CitationManager citationManager, PlaceholderEntry entry) : base(citationManager, entry) { }
        internal FootnoteCitation(CitationManager citationManager, Reference reference, PageRange pageRange) : base(citationManager, reference, pageRange) { }
        internal FootnoteCitation(CitationManager citationManager, Reference reference, bool isAmbiguityTest, bool isVirtual = false) : base(citationManager, reference, isAmbiguityTest, isVirtual) { }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the internal type of the citation.
        /// </summary>
        internal override CitationTypeInternal CitationTypeInternal { get { return CitationTypeInternal.Footnote; } }

        /// <summary>
        ///  Gets the footnote index.
        /// </summary>
        public int FootnoteIndex
        {
            get
            {
                // The footnote number from the placeholder takes precedence. Without an entry or
                // placeholder, the position in the footnote list is used, so the two numbers can
                // differ.
                if (Entry != null && Entry.Placeholder != null)
                    return Entry.Placeholder.FootnoteIndex;
                return Index;
            }
        }

        /// <summary>
        /// Gets or sets the first reference in footnote index.
        /// </summary>
        public int FirstCitationFootnoteIndex
        {
            get => _firstCitationFootnoteIndex;
            set => _firstCitationFootnoteIndex = value;
        }

        /// <summary>
        /// Gets the index.
        /// </summary>
        public int Index
        {
            get
            {
                // With no manager there is no list, so -1 signals "not placed". The navigation
                // properties treat -1 as having no neighbours.
                if (CitationManager == null)
                    return -1;
                // IndexOf is a linear search, so each navigation call costs O(n) in the number of
                // footnote citations.
                return CitationManager.FootnoteCitations.IndexOf(this);
            }
        }

        /// <summary>
        /// Gets the original index.
        /// </summary>
        /// <value>
        /// The original index.
        /// </value>
        public int OriginalIndex
        {
            get => _originalIndex;
            internal set
            {
                if (value == _originalIndex)
                    return;

                _originalIndex = value;
            }
        }

        /// <summary>
        /// Gets a value that indicates whether this citation is a repeating footnote.
        /// </summary>
        public bool IsRepeatingFootnote
        {
            get => _isRepeatingFootnote;
            internal set => _isRepeatingFootnote = value;
        }

        /// <summary>
        /// Gets a value that indicates whether this citation is a unqiue footnote.
        /// </summary>
        public bool IsUniqueFootnote
        {
            get => _isUniqueFootnote;
            internal set => _isUniqueFootnote = value;
        }

        /// <summary>
        /// Gets the next citation in the document.
        /// </summary>
        public override PublicationCitation NextCitation
        {
            get
            {
                return NextFootnoteCitation;
            }
        }

        /// <summary>
        /// Gets the next printing citation.
        /// </summary>
        public override PublicationCitation NextPrintingCitation
        {
            get
            {
                return NextPrintingFootnoteCitation;
            }
        }

        /// <summary>
        /// Gets the next footnote citation.
        /// </summary>
        public FootnoteCitation NextFootnoteCitation
        {
            get
            {
                var i = Index;
                if (i == -1)
                    return null;
                // Also covers an empty list; the last citation has no successor.
                if (i >= CitationManager.FootnoteCitations.Count - 1)
                    return null;
                return CitationManager.FootnoteCitations[i + 1];
            }
        }

        /// <summary>
        /// Gets the next printing footnote citation.
        /// </summary>
        public FootnoteCitation NextPrintingFootnoteCitation
        {
            get
            {
                var currentIndex = Index;
                // -1 means not placed (no manager or not in the list), so there is no successor.
                if (currentIndex == -1)
                    return null;
                var lastIndex = CitationManager.FootnoteCitations.Count;

                if (currentIndex > lastIndex - 1)
                    return null;

                // Inside an unsorted multiple citation, document order does not define a
                // neighbour, so no next printing citation is reported.
                if (IsPartOfMultipleCitation && MultipleCitation.IsSorted == false)
                    return null;

                for (var i = currentIndex + 1; i <= lastIndex - 1; i++)
                {
                    var citation = CitationManager.FootnoteCitations[i];
                    // Citations marked BibOnly are not printed in the footnote and are skipped.
                    if (citation.BibOnly == false)
                        return citation;
                }
                return null;
            }
        }

        /// <summary>
        /// Gets the previous citation in the document.
        /// </summary>
        public override PublicationCitation PreviousCitation
        {
            get
            {
                return PreviousFootnoteCitation;
            }
        }

        /// <summary>
        /// Gets all of the previous citations in the document.
        /// </summary>
        public override IEnumerable<PublicationCitation> PreviousCitations
        {
            get
            {
                return PreviousFootnoteCitations;
            }
        }

        /// <summary>
        /// Gets the previous footnote citation.
        /// </summary>
        public FootnoteCitation PreviousFootnoteCitation
        {
            get
            {
                var i = Index;
                // Index 0 has no predecessor, and -1 means not placed; both give null.
                if (i < 1)
                    return null;

                return CitationManager.FootnoteCitations[i - 1];
            }
        }

        /// <summary>
        /// Gets all previous footnote citations.
        /// </summary>
        /// <value>
        /// All previous footnote citations.
        /// </value>
        public IEnumerable<FootnoteCitation> PreviousFootnoteCitations
        {
            get
            {
                var index = Index;

                if (index < 1)
                    return Enumerable.Empty<FootnoteCitation>();

                if (IsPartOfMultipleCitation && MultipleCitation.IsSorted == false)
                    return Enumerable.Empty<FootnoteCitation>();

                // TakeWhile recomputes Index for each element, so this is O(n²). The query is
                // lazy, so it reflects the list as it is when enumerated, not when the property
                // was read.
                return CitationManager.FootnoteCitations.TakeWhile(citation => citation.Index < index);
            }
        }

        public FootnoteCitation PreviousRepeatingFootnoteCitation
        {
            get => _previousRepeatingFootnoteCitation;
            internal set => _previousRepeatingFootnoteCitation = value;
        }

        /// <summary>
        /// Gets the previous printing footnote citation.
        /// </summary>
        public override PublicationCitation PreviousPrintingCitation
        {
            get
            {
                return PreviousPrintingFootnoteCitation;
            }
        }

        /// <summary>
        /// Gets all of the printing previous citations (based on document order).
        /// </summary>
        public override IEnumerable<PublicationCitation> PreviousPrintingCitations
        {
            get
            {
                return PreviousPrintingFootnoteCitations;
            }
        }

        /// <summary>
        /// Gets the previous printing footnote citation.
        /// </summary>
        public FootnoteCitation PreviousPrintingFootnoteCitation
        {
            get
            {
                var foonnoteIndex = Index;
                if (foonnoteIndex < 1)
                    return null;

                if (IsPartOfMultipleCitation && MultipleCitation.IsSorted == false)
                    return null;

                // Walks backwards from the immediate predecessor and returns the nearest citation
                // that is not BibOnly.
                for (var i = foonnoteIndex - 1; i >= 0; i--)
                {
                    var foonnoteCitation = CitationManager.FootnoteCitations[i];
                    if (foonnoteCitation.BibOnly == false)
                        return foonnoteCitation;
                }
                return null;
            }
        }

        /// <summary>
        /// Gets all previous footnote citations that are printed.
        /// </summary>
        /// <value>
        /// All previous footnote citations that are printed.
        /// </value>
        public IEnumerable<FootnoteCitation> PreviousPrintingFootnoteCitations
        {
            get
            {
                var index = Index;

                if (index < 1)
                    return Enumerable.Empty<FootnoteCitation>();

                if (IsPartOfMultipleCitation && MultipleCitation.IsSorted == false)
                    return Enumerable.Empty<FootnoteCitation>();

                // TakeWhile limits the result to predecessors, and BibOnly citations are skipped.
                // For example, with citations A, B(BibOnly), C before this one, A and C are returned,
                // matching how PreviousPrintingFootnoteCitation skips over BibOnly citations.
                return CitationManager.FootnoteCitations.TakeWhile(citation => citation.Index < index).Where(citation => citation.BibOnly == false);
            }
        }

        /// <summary>
        /// Gets the rule set type.
        /// </summary>
        public override RuleSetType RuleSetType
        {
            get
            {
                return RuleSetType.Footnote;
            }
        }

        #endregion
    }
}
