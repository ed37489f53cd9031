using ZenlaNia.Citavi.Serialization;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZenlaNia.Citavi.Citations
{
    [DataContract]
    public class WordPlaceholderEntry : PlaceholderEntry
    {

        #region Properties

        Guid _associateWithKnowledgeItemId;
        Guid _referenceId;
        [WordAddInDataMember, EntitiesDataMember]
        public Guid AssociateWithKnowledgeItemId
        {
            get => _associateWithKnowledgeItemId; set
            {
                _associateWithKnowledgeItemId = value;
            }

        }
        [WordAddInDataMember, EntitiesDataMember]
        public bool HasTemporaryReference { get; set; }
        [WordAddInDataMember, EntitiesDataMember]
        public Guid Id { get; set; }
        public bool IsDirty { get; set; }
        /// <summary>
        /// Position in the parent's sorted entries, computed on each read; it is -1 when the entry
        /// is not among them, and it throws when WordPlaceholder is null.
        /// </summary>
        public override int Index => WordPlaceholder.EntriesSorted.IndexOf(this);
        /// <summary>
        /// In Multilevel Footnote and Endnote Layouts entries of the WordPlaceholderEntries of a WordPlaceholder which are split over multiple levels,
        /// are combined into one because they need to use the same format. In the WordPlaceholder entries the respective unsplit and unchanged formats
        /// of the backend are however stored as they were in the original references and may for example use comma and semicolon delimiters at the
        /// same time, while the field (or after the mergeformat the plain text content) must be changed to work with Div and Semicolon Delimiters.
        /// This property stores the range that will be replaced by a GenericInlineCitation to create a new format in Word, without altering the
        /// original data.
        /// </summary>
        [WordAddInDataMember, EntitiesDataMember]
        public int RangeStart { get; set; }
        [WordAddInDataMember, EntitiesDataMember]
        public int RangeLength { get; set; }
        [WordAddInDataMember]
        public Guid ReferenceId
        {
            get
            {
                // A zero id is filled in lazily from the linked reference, so an entry whose id
                // was never set still serializes its reference's id; a set id is kept even if
                // Reference later points elsewhere, unless a Reference change event refreshes it.
                if (_referenceId == Guid.Empty && Reference is not null)
                    _referenceId = Reference.Id;
                return _referenceId;
            }
            set => _referenceId = value;
        }
        public override Placeholder Placeholder => WordPlaceholder;

        public WordPlaceholder WordPlaceholder { get; internal set; }
        protected override void OnPropertyChanged(PlaceholderEntryPropertyType property)
        {
            // Every option change, not only a reference change, marks the entry as needing to be
            // written back.
            IsDirty = true;
            // Keeps the stored id in step with the reference whenever it is replaced; clearing the
            // reference to null leaves the old id in place.
            if (property == PlaceholderEntryPropertyType.Reference && Reference != null)
                _referenceId = Reference.Id;
            base.OnPropertyChanged(property);
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Used by deserialization, which leaves WordPlaceholder unset until the owner assigns it;
        /// a fresh Id is made here and then replaced by the stored one if present.
        /// </summary>
        [Newtonsoft.Json.JsonConstructor] internal WordPlaceholderEntry()
        {
            Id = Guid.NewGuid();
            UseNumberingTypeOfParentDocument = false;
        }

        public WordPlaceholderEntry(WordPlaceholder placeholder)
        {
            WordPlaceholder = placeholder;
            Id = Guid.NewGuid();
            UseNumberingTypeOfParentDocument = false;
        }
        #endregion

        #region Methods

        public void ApplyPlaceholderParameters(PlaceholderParameters para)
        {
            // A null parameter set keeps all current options.
            if (para == null)
                return;

            BibOnly = para.BibOnly;
            NoBib = para.NoBib;
            NoPar = para.NoPar;
            Option1 = para.Option1;
            Option2 = para.Option2;
            Option3 = para.Option3;
            PageRange = para.PageRange;
            PersonOnly = para.PersonOnly;
            Prefix = para.Prefix;

            // A non-empty prefix turns off the standard prefix; an empty one leaves the current
            // flag unchanged rather than turning it back on.
            if (!string.IsNullOrEmpty(Prefix))
                UseStandardPrefix = false;

            QuotationType = para.QuotationType;
            RuleSetOverride = para.RuleSetOverride;
            Suffix = para.Suffix;

            // Same rule as for the prefix: only a non-empty suffix changes UseStandardSuffix.
            if (!string.IsNullOrEmpty(Suffix))
                UseStandardSuffix = false;

            YearOnly = para.YearOnly;
        }

        public PlaceholderParameters GetPlaceholderParameters()
        {
            return new PlaceholderParameters {
                BibOnly = BibOnly,
                NoBib = NoBib,
                NoPar = NoPar,
                Option1 = Option1,
                Option2 = Option2,
                Option3 = Option3,
                PageRange = PageRange,
                PersonOnly = PersonOnly,
                Prefix = Prefix,
                QuotationType = QuotationType,
                RuleSetOverride = RuleSetOverride,
                Suffix = Suffix,
                YearOnly = YearOnly,
            };
        }
        /// <summary>
        /// Tells whether the range lies within this entry's part of the placeholder text. RangeStart
        /// and RangeLength count from the start of the placeholder's field result; a range in another
        /// story, or a placeholder gone from the document, gives false.
        /// </summary>
        public bool InRange(Microsoft.Office.Interop.Word.Range range)
        {
            try
            {
                var placeholderRange = WordPlaceholder?.GetRangeSave();
                if (range == null || placeholderRange == null || placeholderRange.StoryType != range.StoryType)
                    return false;

                var start = placeholderRange.Start + RangeStart;
                return range.Start >= start && range.End <= start + RangeLength;
            }
            catch (Exception)
            {
                return false;
            }
        }
		/// <summary>
        /// Sets the RangeStart and RangeLength of the entry and marks it as dirty if either value changes.
		/// </summary>
		/// <param name="start"></param>
		/// <param name="length"></param>
        internal void SetRange(int start, int length)
        {
            // Writing equal values is skipped so that IsDirty is not raised without a real change.
            if (RangeStart == start && RangeLength == length)
                return;
            RangeStart = start;
            RangeLength = length;
            IsDirty = true;
        }
        public override string ToString()
        {
            // Shows the linked reference when there is one, such as in lists or the debugger.
            if (Reference is not null)
                return Reference.ToString();
            else
                return base.ToString();
        }
        #endregion
    }

    public class WordPlaceholderEntryReadOnlyCollection :
            ReadOnlyCollection<WordPlaceholderEntry>
    {
        #region Constructors

        internal WordPlaceholderEntryReadOnlyCollection() :
            base(new List<WordPlaceholderEntry>()) { }

        internal WordPlaceholderEntryReadOnlyCollection(
                List<WordPlaceholderEntry> list) : base(list) { }

        #endregion

        #region Properties

        /// <summary>
        /// Items is the list passed to the base constructor, and both constructors pass a List, so
        /// the cast holds; it lets the owning code change a collection that callers only see as
        /// read-only.
        /// </summary>
        internal List<WordPlaceholderEntry> ItemsInternal => (List<WordPlaceholderEntry>)Items;
        #endregion
    }
}
