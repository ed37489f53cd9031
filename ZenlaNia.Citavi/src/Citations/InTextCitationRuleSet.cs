/*
 * Holds the in-text citation settings of a citation style: the separators and their font styles
 * for multiple-entry citations, the rules for collapsing consecutive main and sub index numbers
 * into ranges, the sort order, and standard prefixes and suffixes per quotation type. Each
 * property setter compares the new value with the stored one and calls
 * CitationStyle.SetDirty(true) only on a real change, so assigning an unchanged value leaves the
 * style clean. Load walks an XmlReader element by element and writes straight into the backing
 * fields, so the setters' clamps, mutual exclusions and dirty marking do not run while loading. It
 * also accepts older element names and, for older schema versions, copies values across related
 * fields. SaveLocalProperties writes the fields back as XML, partly under those older names, and
 * then lets the base RuleSet write its shared properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;
using ZenlaNia.Drawing;

namespace ZenlaNia.Citavi.Citations
{
    /// <summary>
    /// Rule set of type InTextCitation, owned by the CitationStyle passed to the constructor; every
    /// setter reports changes to that style, so the style must be set before any property is
    /// assigned.
    /// </summary>
    [Serializable]
    public class InTextCitationRuleSet : RuleSet
    {
        #region Fields

        /// <summary>
        /// At most one of the two merge flags is true when set through the properties, because each
        /// setter clears the other; Load assigns both fields directly and does not enforce this.
        /// </summary>
        private bool _mergeNonRecurringReferencesFromMultipleCitationsInCompositeBibliographyCitations = false;
        private bool _mergeAllReferencesFromMultipleCitationsInCompositeBibliographyCitations = false;
        /// <summary>
        /// Defaults to false, the field's default value, since it has no initializer.
        /// </summary>
        private bool _multipleEntryConsecutiveAuthorsOmitName;
        /// <summary>
        /// Default separators and font styles below apply to a newly constructed rule set and stay
        /// in place for any element missing from a loaded file.
        /// </summary>
        private string _multipleEntryConsecutiveAuthorsSeparator = ", ";
        private FontStyle _multipleEntryConsecutiveAuthorsSeparatorFontStyle = FontStyle.Regular;
        private string _multipleEntrySeparator = "; ";
        private FontStyle _multipleEntrySeparatorFontStyle = FontStyle.Regular;
        private string _multipleEntryMainIndexSeparator = "; ";
        private FontStyle _multipleEntryMainIndexSeparatorFontStyle = FontStyle.Regular;
        private string _multipleEntrySubIndexSeparator = ", "; 
        private FontStyle _multipleEntrySubIndexSeparatorFontStyle = FontStyle.Regular;
        /// <summary>
        /// Main and sub index range settings share the same defaults: enabled, a minimum of three
        /// consecutive numbers and the same range characters.
        /// </summary>
        private bool _rangifyMainIndexInMultipleCitations = true;
        private Int32 _rangifyMainIndexMinConsecutiveNumbers = 3;
        private string _rangifyMainIndexRangeCharacters = "â€“";
        private FontStyle _rangifyMainIndexRangeCharactersFontStyle = FontStyle.Regular;
        private bool _rangifySubIndexInMultipleCitations = true;
        private Int32 _rangifySubIndexMinConsecutiveNumbers = 3;
        private string _rangifySubIndexRangeCharacters = "â€“";
        private FontStyle _rangifySubIndexRangeCharactersFontStyle = FontStyle.Regular;
        /// <summary>
        /// Initial choice for how main index numbers are shown in a multiple citation; Load and the
        /// setter replace it.
        /// </summary>
        private ShowMainIndexNumbersInMultipleCitation _showMainIndexNumbersInMultipleCitation = ShowMainIndexNumbersInMultipleCitation.AlwaysButOncePerRange;
        private bool _suppressSubIndexNumbersOnFullRange = true;
        private CitationStyleSortOption _sortOption = CitationStyleSortOption.OrderOfAppearance;
        /// <summary>
        /// Null until a list is assigned or Load meets at least one SortCustomPropertyId entry;
        /// null and an empty list are both written as an empty SortCustomPropertyIds element.
        /// </summary>
        private List<PropertySortDescriptor<Reference>> _sortCustomProperties;
        /// <summary>
        /// When set through CustomSorting, this comparer's CitationStyle must be the same instance
        /// as this rule set's style.
        /// </summary>
        private CustomMacroCitationComparer _customCitationComparer;
        /// <summary>
        /// Created lazily by the property getters; SaveLocalProperties reads these fields directly,
        /// so a collection that was never requested is not written.
        /// </summary>
        private StandardAffixForQuotationTypeCollection _standardPrefixForQuotationType;
        private StandardAffixForQuotationTypeCollection _standardSuffixForQuotationType;
        private bool _useSameReferenceAsPreviousConditionsForMultipleCitations = false;

        #endregion

        #region Constructors

        /// <summary>
        /// Internal so that only code in this assembly creates rule sets; the base constructor
        /// keeps the style that the setters and Load later use through CitationStyle.
        /// </summary>
        internal InTextCitationRuleSet(CitationStyle citationStyle) : base(citationStyle)
        { }

        #endregion

        #region Properties

        /// <summary>
        /// Setting this to true while MergeAll is true turns MergeAll off, so the two flags cannot
        /// both be on; the style is marked dirty once for the pair.
        /// </summary>
        public bool MergeNonRecurringReferencesFromMultipleCitationsInCompositeBibliographyCitations
        {
            get => _mergeNonRecurringReferencesFromMultipleCitationsInCompositeBibliographyCitations;
            set
            {
                if (value != _mergeNonRecurringReferencesFromMultipleCitationsInCompositeBibliographyCitations)
                {
                    _mergeNonRecurringReferencesFromMultipleCitationsInCompositeBibliographyCitations = value;
                    // Checks the freshly stored value, so only a switch to true clears the other
                    // flag; switching to false leaves MergeAll untouched.
                    if (_mergeNonRecurringReferencesFromMultipleCitationsInCompositeBibliographyCitations &&
                        _mergeAllReferencesFromMultipleCitationsInCompositeBibliographyCitations)
                    {
                        _mergeAllReferencesFromMultipleCitationsInCompositeBibliographyCitations = false;
                    }
                    CitationStyle.SetDirty(true);
                }
            }
        }
        /// <summary>
        /// Mirror of MergeNonRecurring: switching this to true forces MergeNonRecurring to false,
        /// e.g. NonRecurring=true then MergeAll=true leaves NonRecurring=false and MergeAll=true.
        /// </summary>
        public bool MergeAllReferencesFromMultipleCitationsInCompositeBibliographyCitations
        {
            get => _mergeAllReferencesFromMultipleCitationsInCompositeBibliographyCitations;
            set
            {
                if (value != _mergeAllReferencesFromMultipleCitationsInCompositeBibliographyCitations)
                {
                    _mergeAllReferencesFromMultipleCitationsInCompositeBibliographyCitations = value;
                    if (_mergeAllReferencesFromMultipleCitationsInCompositeBibliographyCitations &&
                        _mergeNonRecurringReferencesFromMultipleCitationsInCompositeBibliographyCitations)
                    {
                        _mergeNonRecurringReferencesFromMultipleCitationsInCompositeBibliographyCitations = false;
                    }
                    CitationStyle.SetDirty(true);
                }
            }
        }
        /// <summary>
        /// Flag only; it is stored and saved here and read by code that formats consecutive entries
        /// of the same author.
        /// </summary>
        public bool MultipleEntryConsecutiveAuthorsOmitName
        {
            get => _multipleEntryConsecutiveAuthorsOmitName;
            set
            {
                if (value != _multipleEntryConsecutiveAuthorsOmitName)
                {
                    _multipleEntryConsecutiveAuthorsOmitName = value;
                    CitationStyle.SetDirty(true);
                }
            }
        }
        /// <summary>
        /// The separator between multiple entries with the same author
        /// </summary>
        public string MultipleEntryConsecutiveAuthorsSeparator
        {
            // Uses the string != operator, an ordinal comparison, so a change in case alone still
            // marks the style dirty.
            get => _multipleEntryConsecutiveAuthorsSeparator;
            set
            {
                if (value != _multipleEntryConsecutiveAuthorsSeparator)
                {
                    _multipleEntryConsecutiveAuthorsSeparator = value;
                    CitationStyle.SetDirty(true);
                }
            }
        }
        /// <summary>
        /// The <see cref="FontStyle"/> of the <see cref="MultipleEntryConsecutiveAuthorsSeparator"/>.
        /// </summary>
        public FontStyle MultipleEntryConsecutiveAuthorsSeparatorFontStyle
        {
            get => _multipleEntryConsecutiveAuthorsSeparatorFontStyle;
            set
            {
                if (value != _multipleEntryConsecutiveAuthorsSeparatorFontStyle)
                {
                    _multipleEntryConsecutiveAuthorsSeparatorFontStyle = value;
                    CitationStyle.SetDirty(true);
                }
            }
        }
        /// <summary>
        /// The main separator between multiple in-text references.
        /// </summary>
        public string MultipleEntrySeparator
        {
            get => _multipleEntrySeparator;
            set
            {
                if (value != _multipleEntrySeparator)
                {
                    _multipleEntrySeparator = value;
                    CitationStyle.SetDirty(true);
                }
            }
        }
        /// <summary>
        /// The <see cref="FontStyle"/> of the <see cref="MultipleEntrySeparator"/>.
        /// </summary>
        public FontStyle MultipleEntrySeparatorFontStyle
        {
            get => _multipleEntrySeparatorFontStyle;
            set
            {
                if (value != _multipleEntrySeparatorFontStyle)
                {
                    _multipleEntrySeparatorFontStyle = value;
                    CitationStyle.SetDirty(true);
                }
            }
        }
        /// <summary>
        /// The separator between multiple main index numbers in the in-text references.
        /// It can be used if main and sub index are displayed in superscript within the text
        /// and the commas should be placed outside of the superscript.
        /// </summary>
        public string MultipleEntryMainIndexSeparator
        {
            get => _multipleEntryMainIndexSeparator;
            set
            {
                if (value != _multipleEntryMainIndexSeparator)
                {
                    _multipleEntryMainIndexSeparator = value;
                    CitationStyle.SetDirty(true);
                }
            }
        }
        /// <summary>
        /// The <see cref="FontStyle"/> of the <see cref="MultipleEntryMainIndexSeparator"/>.
        /// </summary>
        public FontStyle MultipleEntryMainIndexSeparatorFontStyle
        {
            get => _multipleEntryMainIndexSeparatorFontStyle;
            set
            {
                if (value != _multipleEntryMainIndexSeparatorFontStyle)
                {
                    _multipleEntryMainIndexSeparatorFontStyle = value;
                    CitationStyle.SetDirty(true);
                }
            }
        }
        /// <summary>
        /// The separator between multiple numbers or ranges in the sub index/locator in a composite citation.
        /// </summary>
        public string MultipleEntrySubIndexSeparator
        {
            get => _multipleEntrySubIndexSeparator;
            set
            {
                if (value != _multipleEntrySubIndexSeparator)
                {
                    _multipleEntrySubIndexSeparator = value;
                    CitationStyle.SetDirty(true);
                }
            }
        }
        /// <summary>
        /// The <see cref="FontStyle"/> of the <see cref="MultipleEntrySubIndexSeparator"/>.
        /// </summary>
        public FontStyle MultipleEntrySubIndexSeparatorFontStyle
        {
            get => _multipleEntrySubIndexSeparatorFontStyle;
            set
            {
                if (value != _multipleEntrySubIndexSeparatorFontStyle)
                {
                    _multipleEntrySubIndexSeparatorFontStyle = value;
                    CitationStyle.SetDirty(true);
                }
            }
        }
        /// <summary>
        /// Turns range collapsing of main index numbers on or off; Load copies the value into the
        /// sub index flag whenever it reads this setting.
        /// </summary>
        public bool RangifyMainIndexInMultipleCitations
        {
            get => _rangifyMainIndexInMultipleCitations;
            set
            {
                if (value != _rangifyMainIndexInMultipleCitations)
                {
                    _rangifyMainIndexInMultipleCitations = value;
                    CitationStyle.SetDirty(true);
                }
            }
        }
        /// <summary>
        /// Smallest run of consecutive numbers that may be collapsed into a range; values below 2
        /// are raised to 2 before the comparison.
        /// </summary>
        public Int32 RangifyMainIndexMinConsecutiveNumbers
        {
            get => _rangifyMainIndexMinConsecutiveNumbers;
            set
            {
                // Clamp example: assigning 0 or -5 stores 2; if 2 is already stored, nothing
                // changes and the style stays clean.
                if (value < 2)
                    value = 2;

                if (value != _rangifyMainIndexMinConsecutiveNumbers)
                {
                    _rangifyMainIndexMinConsecutiveNumbers = value;
                    CitationStyle.SetDirty(true);
                }
            }
        }
        /// <summary>
        /// string.CompareOrdinal accepts null on either side, so assigning null is compared without
        /// throwing and is stored as null.
        /// </summary>
        public string RangifyMainIndexRangeCharacters
        {
            get => _rangifyMainIndexRangeCharacters;
            set
            {
                if (string.CompareOrdinal(value, _rangifyMainIndexRangeCharacters) != 0)
                {
                    _rangifyMainIndexRangeCharacters = value;
                    CitationStyle.SetDirty(true);
                }
            }
        }
        /// <summary>
        /// Font style applied to the main index range characters when output is formatted.
        /// </summary>
        public FontStyle RangifyMainIndexRangeCharactersFontStyle
        {
            get => _rangifyMainIndexRangeCharactersFontStyle;
            set
            {
                if (value != _rangifyMainIndexRangeCharactersFontStyle)
                {
                    _rangifyMainIndexRangeCharactersFontStyle = value;
                    CitationStyle.SetDirty(true);
                }
            }
        }
        /// <summary>
        /// Independent of the main index flag once set here, although Load overwrites it from the
        /// main flag when that element is read.
        /// </summary>
        public bool RangifySubIndexInMultipleCitations
        {
            get => _rangifySubIndexInMultipleCitations;
            set
            {
                if (value != _rangifySubIndexInMultipleCitations)
                {
                    _rangifySubIndexInMultipleCitations = value;
                    CitationStyle.SetDirty(true);

                }
            }
        }
        /// <summary>
        /// Same clamp as the main index minimum: anything below 2 becomes 2, so 1 stores 2.
        /// </summary>
        public Int32 RangifySubIndexMinConsecutiveNumbers
        {
            get => _rangifySubIndexMinConsecutiveNumbers;
            set
            {
                if (value < 2)
                    value = 2;

                if (value != _rangifySubIndexMinConsecutiveNumbers)
                {
                    _rangifySubIndexMinConsecutiveNumbers = value;
                    CitationStyle.SetDirty(true);
                }
            }
        }
        /// <summary>
        /// Ordinal comparison like the main index range characters; the two strings are saved and
        /// loaded separately.
        /// </summary>
        public string RangifySubIndexRangeCharacters
        {
            get => _rangifySubIndexRangeCharacters;
            set
            {
                if (string.CompareOrdinal(value, _rangifySubIndexRangeCharacters) != 0)
                {
                    _rangifySubIndexRangeCharacters = value;
                    CitationStyle.SetDirty(true);
                }
            }
        }
        /// <summary>
        /// Font style applied to the sub index range characters.
        /// </summary>
        public FontStyle RangifySubIndexRangeCharactersFontStyle
        {
            get => _rangifySubIndexRangeCharactersFontStyle;
            set
            {
                if (value != _rangifySubIndexRangeCharactersFontStyle)
                {
                    _rangifySubIndexRangeCharactersFontStyle = value;
                    CitationStyle.SetDirty(true);
                }
            }
        }

        /// <summary>
        /// Identifies this rule set to code that handles rule sets through the base type.
        /// </summary>
        public override RuleSetType RuleSetType => RuleSetType.InTextCitation;

        /// <summary>
        /// Enumeration choice for showing main index numbers in a multiple citation; the default is
        /// AlwaysButOncePerRange.
        /// </summary>
        public ShowMainIndexNumbersInMultipleCitation ShowMainIndexNumbersInMultipleCitation
        {
            get => _showMainIndexNumbersInMultipleCitation;
            set
            {
                if (value != _showMainIndexNumbersInMultipleCitation)
                {
                    _showMainIndexNumbersInMultipleCitation = value;
                    CitationStyle.SetDirty(true);
                }
            }
        }
        /// <summary>
        /// Flag saved under its own name and loaded directly; it defaults to true.
        /// </summary>
        public bool SuppressSubIndexNumbersOnFullRange
        {
            get => _suppressSubIndexNumbersOnFullRange;
            set
            {
                if (value != _suppressSubIndexNumbersOnFullRange)
                {
                    _suppressSubIndexNumbersOnFullRange = value;
                    CitationStyle.SetDirty(true);
                }
            }
        }
        /// <summary>
        /// Returns early on an unchanged value instead of nesting the assignment, with the same
        /// effect as the other setters.
        /// </summary>
        public CitationStyleSortOption SortOption
        {
            get => _sortOption;
            set
            {
                if (value == _sortOption)
                    return;
                _sortOption = value;
                CitationStyle.SetDirty(true);
            }
        }
        /// <summary>
        /// Compares the incoming list with the stored one element by element using default
        /// equality; if they match, the stored list instance is kept and the caller's list is not
        /// taken.
        /// </summary>
        public override List<PropertySortDescriptor<Reference>> SortCustomProperties
        {
            get => _sortCustomProperties;
            set
            {
                if (value == null && _sortCustomProperties == null)
                    return;
                // Example: stored [A asc] and assigned a new list holding an equal [A asc] returns
                // here, while assigning null over a non-null list stores null and marks the style
                // dirty.
                if (value != null && _sortCustomProperties != null && value.SequenceEqual(_sortCustomProperties))
                    return;

                // Keeps the caller's list instance, so later changes made to that list by the
                // caller are not seen by this setter and do not mark the style dirty.
                _sortCustomProperties = value;
                CitationStyle.SetDirty(true);
            }
        }
        /// <summary>
        /// Custom comparer used for sorting; assigning null clears it and marks the style dirty
        /// even when no comparer was set.
        /// </summary>
        public CustomMacroCitationComparer CustomSorting
        {
            get => _customCitationComparer;
            set
            {
                if (value == null)
                {
                    _customCitationComparer = null;
                    CitationStyle.SetDirty(true);
                }
                else if (_customCitationComparer != value)
                {
                    // A comparer not yet attached to any style is refused with its own message,
                    // before the check against a different style.
                    if (value.CitationStyle == null)
                        throw new InvalidOperationException(
                            "Cannot set the InTextCitationRuleSet.CustomSorting to a CustomMacroCitationComparer that does not point to the current CitationStyle.");
                    if (value.CitationStyle != null && value.CitationStyle != CitationStyle)
                        throw new InvalidOperationException(
                            "Cannot set the InTextCitationRuleSet.CustomSorting to a CustomMacroCitationComparer used with a different style.");

                    _customCitationComparer = value;
                    CitationStyle.SetDirty(true);
                }
            }
        }
        /// <summary>
        /// The getter never returns null: the first access creates an empty collection owned by
        /// this rule set and later accesses return that same instance.
        /// </summary>
        public StandardAffixForQuotationTypeCollection StandardPrefixForQuotationType
        {
            get
            {
                if (_standardPrefixForQuotationType == null)
                {
                    _standardPrefixForQuotationType = new StandardAffixForQuotationTypeCollection(this);
                }
                return _standardPrefixForQuotationType;
            }
        }
        /// <summary>
        /// Same lazy creation as the prefix collection; Load fills it through this getter, so
        /// reading a suffix element creates the collection.
        /// </summary>
        public StandardAffixForQuotationTypeCollection StandardSuffixForQuotationType
        {
            get
            {
                if (_standardSuffixForQuotationType == null)
                {
                    _standardSuffixForQuotationType = new StandardAffixForQuotationTypeCollection(this);
                }
                return _standardSuffixForQuotationType;
            }
        }
        /// <summary>
        /// Flag saved and loaded under its own name; it defaults to false.
        /// </summary>
        public bool UseSameReferenceAsPreviousConditionsForMultipleCitations
        {
            get => _useSameReferenceAsPreviousConditionsForMultipleCitations;
            set
            {
                if (value != _useSameReferenceAsPreviousConditionsForMultipleCitations)
                {
                    _useSameReferenceAsPreviousConditionsForMultipleCitations = value;
                    CitationStyle.SetDirty(true);
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reads until the reader reports no more nodes and acts on element names only, so the
        /// caller passes a reader scoped to this rule set's XML. Unknown elements are not skipped
        /// as a whole, so Read visits their child elements too and ignores them unless a child's
        /// name matches a case below.
        /// </summary>
        internal void Load(CitationStyle citationStyle, XmlReader r, Version savedSchemaVersion)
        {
            while (r.Read())
            {
                if (r.NodeType != XmlNodeType.Element)
                    continue;

                switch (r.Name)
                {
                    // Both the older and the current element name fill the same field;
                    // SaveLocalProperties writes the older one.
                    case "MergeNonrecurringReferencesInMultipleCitations":
                    case "MergeNonRecurringReferencesFromMultipleCitationsInCompositeBibliographyCitations":
                        _mergeNonRecurringReferencesFromMultipleCitationsInCompositeBibliographyCitations = r.ReadElementContentAsBoolean();
                        break;
                    case "MergeAllReferencesFromMultipleCitationsInCompositeBibliographyCitations":
                        _mergeAllReferencesFromMultipleCitationsInCompositeBibliographyCitations = r.ReadElementContentAsBoolean();
                        break;
                    case "MultipleEntryConsecutiveAuthorsOmitName":
                        _multipleEntryConsecutiveAuthorsOmitName = r.ReadElementContentAsBoolean();
                        break;
                    case "MultipleEntryConsecutiveAuthorsSeparator":
                        _multipleEntryConsecutiveAuthorsSeparator = r.ReadElementContentAsString();
                        break;
                    case "MultipleEntryConsecutiveAuthorsSeparatorFontStyle":
                        _multipleEntryConsecutiveAuthorsSeparatorFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
                        break;
                    case "MultipleEntrySeparator":
                        _multipleEntrySeparator = r.ReadElementContentAsString();
                        if (savedSchemaVersion < new Version(4, 0, 0, 2))
                        {
                            _multipleEntryMainIndexSeparator = _multipleEntrySeparator;
                            _multipleEntrySubIndexSeparator = _multipleEntrySeparator;
                        }
                        break;
                    case "MultipleEntrySeparatorFontStyle":
                        _multipleEntrySeparatorFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
                        break;
                    case "MultipleEntryMainIndexSeparator":
                        _multipleEntryMainIndexSeparator = r.ReadElementContentAsString();
                        break;
                    case "MultipleEntryMainIndexSeparatorFontStyle":
                        _multipleEntryMainIndexSeparatorFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
                        break;
                    case "MultipleEntrySubIndexSeparator":
                        _multipleEntrySubIndexSeparator = r.ReadElementContentAsString();
                        break;
                    case "MultipleEntrySubIndexSeparatorFontStyle":
                        _multipleEntrySubIndexSeparatorFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
                        break;
                    // Three element names map to the main flag, and the sub flag gets the same
                    // value. A RangifySubIndexInMultipleCitations element later in the file
                    // overrides it. Save writes GroupIndexInBibliography before that element, so a
                    // saved pair of main=true and sub=false is read back as first true/true, then
                    // true/false.
                    case "GroupIndexInBibliography":
                    case "GroupBibliographyIndex":
                    case "RangifyMainIndexInMultipleCitations":
                        _rangifyMainIndexInMultipleCitations = r.ReadElementContentAsBoolean();
                        _rangifySubIndexInMultipleCitations = _rangifyMainIndexInMultipleCitations;
                        break;
                    // Reads the number without the setter's clamp, so a stored 1 stays 1; the sub
                    // index minimum is copied from it and can be overridden by its own later
                    // element.
                    case "GroupIndexInBibliographyMinConsecutiveNumbers":
                    case "GroupBibliographyIndexMinConsecutiveNumbers":
                    case "RangifyMainIndexMinConsecutiveNumbers":
                        _rangifyMainIndexMinConsecutiveNumbers = r.ReadElementContentAsInt();
                        _rangifySubIndexMinConsecutiveNumbers = _rangifyMainIndexMinConsecutiveNumbers;
                        break;
                    // Unlike the flag and the minimum, the range characters are not copied to the
                    // sub index, which keeps its default unless its own element is present.
                    case "GroupIndexInBibliographySeparator":
                    case "GroupBibliographyIndexSeparator":
                    case "RangifyMainIndexRangeCharacters":
                        _rangifyMainIndexRangeCharacters = r.ReadElementContentAsString();
                        break;
                    case "RangifyMainIndexRangeCharactersFontStyle":
                        _rangifyMainIndexRangeCharactersFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
                        break;

                    case "RangifySubIndexInMultipleCitations":
                        _rangifySubIndexInMultipleCitations = r.ReadElementContentAsBoolean();
                        break;
                    case "RangifySubIndexMinConsecutiveNumbers":
                        _rangifySubIndexMinConsecutiveNumbers = r.ReadElementContentAsInt();
                        break;
                    case "RangifySubIndexRangeCharacters":
                        _rangifySubIndexRangeCharacters = r.ReadElementContentAsString();
                        break;
                    case "RangifySubIndexRangeCharactersFontStyle":
                        _rangifySubIndexRangeCharactersFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
                        break;

                    // Plural and singular names both accepted; Save writes the singular form.
                    case "ShowMainIndexNumbersInMultipleCitations":
                    case "ShowMainIndexNumbersInMultipleCitation":
                        _showMainIndexNumbersInMultipleCitation = r.ReadEnum<ShowMainIndexNumbersInMultipleCitation>();
                        break;
                    case "SuppressSubIndexNumbersOnFullRange":
                        _suppressSubIndexNumbersOnFullRange = r.ReadElementContentAsBoolean();
                        break;
                    case "SortOption":
                        _sortOption = r.ReadEnum<CitationStyleSortOption>();
                        break;
                    case "SortCustomPropertyIds":
                        if (savedSchemaVersion < new Version(2, 3, 0, 4))
                            break;
                        using (var r2 = r.ReadSubtree())
                        {
                            // Each SortCustomPropertyId adds one descriptor; the list is created
                            // on the first entry, so an empty container leaves a null field null,
                            // and entries are appended to any list that already exists.
                            while (r2.ReadToFollowing("SortCustomPropertyId"))
                            {
                                if (_sortCustomProperties == null)
                                {
                                    _sortCustomProperties = new List<PropertySortDescriptor<Reference>>();
                                }
                                using (var r3 = r2.ReadSubtree())
                                {

                                    // Direction defaults to ascending when an entry has no
                                    // ListSortDirection element.
                                    ReferencePropertyDescriptor propertyDescriptor = null;
                                    var listSortDirection = ListSortDirection.Ascending;
                                    while (r3.Read())
                                    {
                                        if (r3.NodeType != XmlNodeType.Element)
                                            continue;
                                        switch (r3.Name)
                                        {
                                            case "ReferencePropertyId":
                                                // The text is the property descriptor's ToString
                                                // form written by SaveLocalProperties, turned back
                                                // into an id by the style and then into a
                                                // descriptor.
                                                propertyDescriptor = ReferencePropertyDescriptor.GetPropertyDescriptor(CitationStyle.ParseReferencePropertyId(r3.ReadElementContentAsString()));
                                                break;
                                            case "ListSortDirection":
                                                listSortDirection = r3.ReadEnum<ListSortDirection>();
                                                break;
                                        }
                                    }
                                    // An entry without a ReferencePropertyId, or whose lookup
                                    // yields null, is dropped, so the loaded list can be shorter
                                    // than the number of entries in the file.
                                    if (propertyDescriptor != null)
                                        _sortCustomProperties.Add(new PropertySortDescriptor<Reference>(propertyDescriptor, listSortDirection));
                                }
                            }
                        }
                        break;
                    case "SortCustomMacro":
                        // Only the first CustomReferenceComparer inside SortCustomMacro is read;
                        // the factory builds the comparer with this rule set as its owner from the
                        // nested reader, id and version the style passes in.
                        using (var r2 = r.ReadSubtree())
                        {
                            if (r2.ReadToFollowing("CustomReferenceComparer"))
                            {
                                using (var r3 = r2.ReadSubtree())
                                {
                                    _customCitationComparer = citationStyle.LoadUpdatableCitationStyleElement(r3, (r4, id, v) => new CustomMacroCitationComparer(this, r4, id, v));
                                }
                            }
                        }
                        break;
                    case "StandardPrefixForQuotationType":
                        {
                            QuotationType quotationType = QuotationType.None;
                            string prefix = string.Empty;

                            // Values come from attributes of the current element rather than child
                            // elements, matching the attribute form written by
                            // SaveLocalProperties.
                            while (r.MoveToNextAttribute())
                            {
                                switch (r.Name)
                                {
                                    case "QuotationType":
                                        quotationType = r.ReadContentAsString().ParseEnum<QuotationType>();
                                        break;
                                    case "Prefix":
                                        prefix = r.ReadContentAsString();
                                        break;
                                }
                            }
                            // Entries with QuotationType None, a missing attribute or a blank
                            // prefix are not stored, so a whitespace-only prefix that was saved is
                            // lost on load; a repeated quotation type overwrites the earlier value
                            // through the indexer.
                            if (quotationType != QuotationType.None && !string.IsNullOrWhiteSpace(prefix))
                            {
                                // Goes through the property getter, which creates the collection
                                // on first use.
                                StandardPrefixForQuotationType[quotationType] = prefix;
                            }
                            break;
                        }
                    case "StandardSuffixForQuotationType":
                        {
                            QuotationType quotationType = QuotationType.None;
                            string suffix = string.Empty;

                            while (r.MoveToNextAttribute())
                            {
                                switch (r.Name)
                                {
                                    case "QuotationType":
                                        quotationType = r.ReadContentAsString().ParseEnum<QuotationType>();
                                        break;
                                    case "Suffix":
                                        suffix = r.ReadContentAsString();
                                        break;
                                }
                            }
                            // Same rules as for prefixes: None or a blank suffix is ignored, and
                            // the last value for a quotation type wins.
                            if (quotationType != QuotationType.None && !string.IsNullOrWhiteSpace(suffix))
                            {
                                StandardSuffixForQuotationType[quotationType] = suffix;
                            }
                            break;
                        }
                    case "UseSameReferenceAsPreviousConditionsForMultipleCitations":
                        _useSameReferenceAsPreviousConditionsForMultipleCitations = r.ReadElementContentAsBoolean();
                        break;
                    // Each TemplateUseCase child builds a new use case from its own subtree and
                    // appends it to the base rule set's list; existing items are kept.
                    case "TemplateUseCases":
                        using (var r2 = r.ReadSubtree())
                        {
                            while (r2.ReadToFollowing("TemplateUseCase"))
                            {
                                using (var r3 = r2.ReadSubtree())
                                {
                                    TemplateUseCases.Items.Add(new TemplateUseCase(this, r3, savedSchemaVersion));
                                }
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Writes every setting of this rule set as child elements, then calls the base for shared
        /// properties last, so the base's elements follow these in the file.
        /// </summary>
        internal override void SaveLocalProperties(XmlWriterSafe w)
        {
            // Boolean.ToString yields "True" or "False"; lowercasing gives "true" or "false",
            // which ReadElementContentAsBoolean accepts in Load.
            w.WriteElementString(
                "MergeAllReferencesFromMultipleCitationsInCompositeBibliographyCitations",
                _mergeAllReferencesFromMultipleCitationsInCompositeBibliographyCitations.ToString().ToLowerInvariant());
            // Written under the older element name, which Load maps to the same field as the newer
            // one.
            w.WriteElementString(
                "MergeNonrecurringReferencesInMultipleCitations",
                _mergeNonRecurringReferencesFromMultipleCitationsInCompositeBibliographyCitations.ToString().ToLowerInvariant());

            w.WriteElementString("MultipleEntryConsecutiveAuthorsOmitName", _multipleEntryConsecutiveAuthorsOmitName.ToString().ToLowerInvariant());
            w.WriteElementString("MultipleEntryConsecutiveAuthorsSeparator", MultipleEntryConsecutiveAuthorsSeparator);
            CitationStyle.SaveFontStyle(w, _multipleEntryConsecutiveAuthorsSeparatorFontStyle, "MultipleEntryConsecutiveAuthorsSeparatorFontStyle");
            w.WriteElementString("MultipleEntrySeparator", _multipleEntrySeparator);
            CitationStyle.SaveFontStyle(w, _multipleEntrySeparatorFontStyle, "MultipleEntrySeparatorFontStyle");
            w.WriteElementString("MultipleEntryMainIndexSeparator", _multipleEntryMainIndexSeparator);
            CitationStyle.SaveFontStyle(w, _multipleEntryMainIndexSeparatorFontStyle, "MultipleEntryMainIndexSeparatorFontStyle");
            w.WriteElementString("MultipleEntrySubIndexSeparator", _multipleEntrySubIndexSeparator);
            CitationStyle.SaveFontStyle(w, _multipleEntrySubIndexSeparatorFontStyle, "MultipleEntrySubIndexSeparatorFontStyle");

            // Main index range settings use the older Group element names, which Load still maps
            // onto the Rangify fields; the main index font style is written under its Rangify
            // name.
            w.WriteElementString("GroupIndexInBibliography", _rangifyMainIndexInMultipleCitations.ToString().ToLowerInvariant());
            w.WriteElementString("GroupIndexInBibliographyMinConsecutiveNumbers", _rangifyMainIndexMinConsecutiveNumbers.ToString());
            w.WriteElementString("GroupIndexInBibliographySeparator", _rangifyMainIndexRangeCharacters);
            CitationStyle.SaveFontStyle(w, _rangifyMainIndexRangeCharactersFontStyle, "RangifyMainIndexRangeCharactersFontStyle");

            // Sub index settings are written after the main index ones, so on reload their values
            // replace the copies Load makes from the main index elements.
            w.WriteElementString("RangifySubIndexInMultipleCitations", _rangifySubIndexInMultipleCitations.ToString().ToLowerInvariant());
            w.WriteElementString("RangifySubIndexMinConsecutiveNumbers", _rangifySubIndexMinConsecutiveNumbers.ToString());
            w.WriteElementString("RangifySubIndexRangeCharacters", _rangifySubIndexRangeCharacters);
            CitationStyle.SaveFontStyle(w, _rangifySubIndexRangeCharactersFontStyle, "RangifySubIndexRangeCharactersFontStyle");

            w.WriteElementString("ShowMainIndexNumbersInMultipleCitation", _showMainIndexNumbersInMultipleCitation.ToString());
            w.WriteElementString("SuppressSubIndexNumbersOnFullRange", _suppressSubIndexNumbersOnFullRange.ToString().ToLowerInvariant());
            w.WriteElementString("SortOption", SortOption.ToString());
            // The container is written even when the list is null or empty, producing an empty
            // SortCustomPropertyIds element that adds nothing on load.
            w.WriteStartElement("SortCustomPropertyIds");
            if (_sortCustomProperties != null)
            {
                foreach (var sortCustomProperty in _sortCustomProperties)
                {
                    w.WriteStartElement("SortCustomPropertyId");
                    // Load turns this text back into a descriptor through
                    // CitationStyle.ParseReferencePropertyId.
                    w.WriteElementString("ReferencePropertyId", sortCustomProperty.PropertyDescriptor.ToString());
                    w.WriteElementString("ListSortDirection", sortCustomProperty.SortDirection.ToString());
                    w.WriteEndElement();
                }
            }
            w.WriteEndElement();
            // A comparer whose MacroCode is null or whitespace is not written, so after a reload
            // CustomSorting is null for such a style.
            if (_customCitationComparer != null && !string.IsNullOrWhiteSpace(_customCitationComparer.MacroCode))
            {
                w.WriteStartElement("SortCustomMacro");
                _customCitationComparer.Save(w);
                w.WriteEndElement();
            }
            // Checks the backing field, so a collection the getter never created is skipped; a
            // None key is not written, matching Load, which would ignore it anyway.
            if (_standardPrefixForQuotationType != null && _standardPrefixForQuotationType.Count > 0)
            {
                foreach (var prefix in _standardPrefixForQuotationType)
                {
                    if (prefix.Key == QuotationType.None)
                        continue;
                    w.WriteStartElement("StandardPrefixForQuotationType");
                    w.WriteAttributeString("QuotationType", prefix.Key.ToString());
                    w.WriteAttributeString("Prefix", prefix.Value);
                    w.WriteEndElement();
                }
            }
            // Suffixes are written like prefixes, one element per quotation type with the value in
            // the Suffix attribute.
            if (_standardSuffixForQuotationType != null && _standardSuffixForQuotationType.Count > 0)
            {
                foreach (var suffix in _standardSuffixForQuotationType)
                {
                    if (suffix.Key == QuotationType.None)
                        continue;
                    w.WriteStartElement("StandardSuffixForQuotationType");
                    w.WriteAttributeString("QuotationType", suffix.Key.ToString());
                    w.WriteAttributeString("Suffix", suffix.Value);
                    w.WriteEndElement();
                }
            }
            w.WriteElementString("UseSameReferenceAsPreviousConditionsForMultipleCitations", _useSameReferenceAsPreviousConditionsForMultipleCitations.ToString().ToLowerInvariant());
            // Runs after all of this rule set's own elements so the base can write its shared
            // properties, including template use cases, under the same parent element.
            base.SaveLocalProperties(w);
        }

        #endregion
    }
}
