using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace ZenlaNia.Citavi.Citations
{
    /// <summary>
    /// Represents a citation in the bibliography.
    /// </summary>
    public class BibliographyCitation : PublicationCitation
    {
        #region Fields

        private string _identifyingLetter = string.Empty;
        private int _originalIndex = -1;
        private IndexInBibliography _indexInBibliography;
        private List<Reference> _mergedReferences;
        /// <summary>
        /// Nullable so that "not set" can be told apart from false. Readers treat null as false,
        /// meaning the citation is printed.
        /// </summary>
        private bool? _noBib;

        #endregion

        #region Constructors

        internal BibliographyCitation(CitationManager citationManager, Reference reference, bool noBib) : base(citationManager, reference)
        {
            _noBib = noBib;
        }

        #endregion

        #region Properties

        internal bool AddFirstNamesToResolveAmbuiguity { get; set; }

        /// <summary>
        /// Gets the number of preceding persons to add to resolve ambiguity.
        /// </summary>
        /// <value>
        /// The number persons to add to resolve ambiguity.
        /// </value>
        public int NumberOfPersonsToAddToResolveAmbiguity { get; set; }

        /// <summary>
        /// Gets the corresponding bibliography citation.
        /// </summary>
        public override BibliographyCitation CorrespondingBibliographyCitation { get { return this; } }

        /// <summary>
        /// Gets the internal type of the citation.
        /// </summary>
        internal override CitationTypeInternal CitationTypeInternal { get { return CitationTypeInternal.Bibliography; } }

        /// <summary>
        /// Gets the grouping result.
        /// </summary>
        public BibliographyGroupingResult GroupingResult { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether this instance has further child citations.
        /// </summary>
        /// <value>
        /// A value indicating whether this instance has further child citations.
        /// </value>
        public bool HasChildCitation { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether this instance has a further child citation before this one.
        /// </summary>
        /// <value>
        /// A value indicating whether this instance this instance has a child citation.
        /// </value>
        public bool HasChildCitationBefore { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether this instance has merged references.
        /// </summary>
        /// <value>
        /// A value indicating whether this instance has merged references.
        /// </value>
        public bool HasMergedReferences => _mergedReferences != null && _mergedReferences.Any();

        /// <summary>
        /// Gets a value indicating whether there are other citations by the same authors, editors or organizations.
        /// </summary>
        /// <value>
        /// A value indicating whether there are other citations by the same authors, editors or organizations.
        /// </value>
        public bool HasOtherCitationsBySameAuthorsEditorsOrOrganizations { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether there are other citations by the same authors, editors or organizations and year.
        /// </summary>
        /// <value>
        /// A value indicating whether there are other citations by the same authors, editors or organizations and year.
        /// </value>
        public bool HasOtherCitationsBySameAuthorsEditorsOrOrganizationsAndYear { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether this instance has further sibling citations.
        /// </summary>
        /// <value>
        /// A value indicating whether this instance has further sibling citations.
        /// </value>
        public bool HasSiblingCitation { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether this instance has a further sibling citation before this one.
        /// </summary>
        /// <value>
        /// A value indicating whether this instance this instance has a sibling citation before this one.
        /// </value>
        public bool HasSiblingCitationBefore { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether this instance has further parent citations.
        /// </summary>
        /// <value>
        /// A value indicating whether this instance has further parent citations.
        /// </value>
        public bool HasParentCitation { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether this instance has a further parent citation before this one.
        /// </summary>
        /// <value>
        /// A value indicating whether this instance has a further parent citation before this one.
        /// </value>
        public bool HasParentCitationBefore { get; internal set; }

        /// <summary>
        /// Gets an identifying letter which is used to distinguish multiple occurence of in the bibliography.
        /// </summary>
        public string IdentifyingLetter
        {
            get => _identifyingLetter;
            internal set => _identifyingLetter = value;
        }

        /// <summary>
        /// Gets the index inside the <see cref="ZenlaNia.Citavi.Citations.CitationManager.BibliographyCitations" /> collection.
        /// </summary>
        /// <returns>An integer value that represents the index inside the <see cref="ZenlaNia.Citavi.Citations.CitationManager.BibliographyCitations" /> collection.</returns>
        public override int Index
        {
            get
            {
                if (CitationManager == null)
                    return -1;
                // The cast assumes BibliographyCitations is a ReadOnlyCollection; any other type
                // throws InvalidCastException.
                return ((ReadOnlyCollection<BibliographyCitation>)CitationManager.BibliographyCitations).IndexOf(this);
            }
        }

        /// <summary>
        /// Gets the original index.
        /// </summary>
        /// <value>
        /// The original index.
        /// </value>
        public override int OriginalIndex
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
        /// Gets the index information of the Reference in the bibliography.
        /// </summary>
        public IndexInBibliography IndexInBibliography
        {
            get
            {
                // An explicitly assigned value wins. Otherwise the value is computed from the
                // manager on each read and is not cached, and it is null when there is no manager.
                if (_indexInBibliography != null)
                    return _indexInBibliography;

                return CitationManager?.BibliographyCitations.IndexInBibliographyOf(Reference);
            }
            set
            {
                if (value == _indexInBibliography)
                    return;

                _indexInBibliography = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the reference is automatically included in the bibliography by the NoBib field.
        /// </summary>
        public bool IsAutoIncluded { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether this instance is grouped.
        /// </summary>
        /// <value>
        /// A value indicating whether this instance is grouped.
        /// </value>
        public bool IsGrouped => GroupingResult != null;

        /// <summary>
        /// Gets the merged references.
        /// </summary>
        public List<Reference> MergedReferences
        {
            get
            {
                // Created lazily and seeded with this citation's own Reference. After the first
                // read, HasMergedReferences is therefore true whenever Reference is set, even if
                // nothing else was merged.
                if (_mergedReferences == null)
                {
                    _mergedReferences = new List<Reference>();
                    if (Reference != null)
                        _mergedReferences.Add(Reference);
                }
                return _mergedReferences;
            }
        }

        /// <summary>
        /// Gets the next bibliography citation.
        /// </summary>
        public BibliographyCitation NextBibliographyCitation
        {
            get
            {
                var index = Index;
                if (index == -1)
                    return null;

                if (CitationManager.BibliographyCitations.IsSorted == false)
                    return null;

                if (index >= CitationManager.BibliographyCitations.Count - 1)
                    return null;

                return CitationManager.BibliographyCitations[index + 1];
            }
        }

        /// <summary>
        /// Gets the next citation in the document.
        /// </summary>
        public override PublicationCitation NextCitation
        {
            get
            {
                return NextBibliographyCitation;
            }
        }

        /// <summary>
        /// Gets the next printing citation.
        /// </summary>
        public override PublicationCitation NextPrintingCitation
        {
            get
            {
                return NextPrintingBibliographyCitation;
            }
        }

        /// <summary>
        /// Gets the next printing bibliography citation.
        /// </summary>
        public BibliographyCitation NextPrintingBibliographyCitation
        {
            get
            {
                var currentIndex = Index;
                if (currentIndex == -1)
                    return null;

                // Unlike the other navigation properties, this one ignores IsSorted.
                var lastIndex = CitationManager.BibliographyCitations.Count;

                if (currentIndex > lastIndex - 1)
                    return null;

                for (var i = currentIndex + 1; i <= lastIndex - 1; i++)
                {
                    var citation = CitationManager.BibliographyCitations[i];
                    // Only citations whose NoBib is explicitly true are skipped; null counts as
                    // printed.
                    if (citation.NoBib.GetValueOrDefault() == false)
                        return citation;
                }
                return null;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this citation should be added to the bibliogaphy.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this citation should not be added to the bibliogaphy; otherwise, <c>false</c>.
        /// </value>
        public bool? NoBib
        {
            get => _noBib;
            set => _noBib = value;
        }

        /// <summary>
        /// Gets the previous bibliography citation.
        /// </summary>
        public BibliographyCitation PreviousBibliographyCitation
        {
            get
            {
                var i = Index;
                if (i < 1)
                    return null;

                if (CitationManager.BibliographyCitations.IsSorted == false)
                    return null;

                return CitationManager.BibliographyCitations[i - 1];
            }
        }

        /// <summary>
        /// Gets all previous bibliography citations.
        /// </summary>
        public IEnumerable<BibliographyCitation> PreviousBibliographyCitations
        {
            get
            {
                var index = Index;

                if (index < 1)
                    return Enumerable.Empty<BibliographyCitation>();

                if (CitationManager.BibliographyCitations.IsSorted == false)
                    return Enumerable.Empty<BibliographyCitation>();

                return CitationManager.BibliographyCitations.TakeWhile(citation => citation.Index < index);
            }
        }

        /// <summary>
        /// Gets the previous citation in the document.
        /// </summary>
        public override PublicationCitation PreviousCitation
        {
            get
            {
                return PreviousBibliographyCitation;
            }
        }

        /// <summary>
        /// Gets all of the previous citations in the document.
        /// </summary>
        public override IEnumerable<PublicationCitation> PreviousCitations
        {
            get
            {
                return PreviousBibliographyCitations;
            }
        }

        /// <summary>
        /// Gets the previous printing bibliography citation.
        /// </summary>
        public BibliographyCitation PreviousPrintingBibliographyCitation
        {
            get
            {
                var i = Index;
                if (i < 1)
                    return null;

                if (CitationManager.BibliographyCitations.IsSorted == false)
                    return null;

                for (var j = i - 1; j >= 0; j--)
                {
                    var citation = CitationManager.BibliographyCitations[j];
                    if (citation.NoBib.GetValueOrDefault() == false)
                        return citation;
                }
                return null;
            }
        }

        /// <summary>
        /// Gets all previous printing bibliography citations.
        /// </summary>
        public IEnumerable<BibliographyCitation> PreviousPrintingBibliographyCitations
        {
            get
            {
                var index = Index;

                if (index < 1)
                    return Enumerable.Empty<BibliographyCitation>();

                if (CitationManager.BibliographyCitations.IsSorted == false)
                    return Enumerable.Empty<BibliographyCitation>();

                // Citations with NoBib set are skipped; all printed citations before this one
                // are kept.
                return CitationManager.BibliographyCitations.Take(index).Where(citation => citation.NoBib.GetValueOrDefault() == false);
            }
        }

        /// <summary>
        /// Gets the previous printing citation.
        /// </summary>
        public override PublicationCitation PreviousPrintingCitation
        {
            get
            {
                return PreviousPrintingBibliographyCitation;
            }
        }

        /// <summary>
        /// Gets all of the printing previous citations (based on document order).
        /// </summary>
        public override IEnumerable<PublicationCitation> PreviousPrintingCitations
        {
            get
            {
                return PreviousPrintingBibliographyCitations;
            }
        }

        /// <summary>
        /// Gets the rule set type.
        /// </summary>
        public override RuleSetType RuleSetType
        {
            get
            {
                return RuleSetType.Bibliography;
            }
        }

        /// <summary>
        /// Gets the actual rule set type that is used in the rule set type collection. The secondary citation overrides the rule set type to be secondary bibliography.
        /// </summary>
        public override RuleSetType RuleSetTypeResolved
        {
            get
            {
                // Always the plain bibliography type; this class does not override it with the
                // secondary type.
                return RuleSetType;
            }
        }

        #endregion
    }
}
