/*
 * Wraps one Word field that holds a citation placeholder, keeps its entries, and turns them into
 * the formatted text units written back to the field. Changes to the entries collection are
 * observed: added entries get property-change subscriptions, removed ones lose them, moves trigger
 * a re-sort, and the placeholder is then marked dirty and re-raises EntriesCollectionChanged,
 * which is queued while suspended. EntriesSorted is a cached view that SortEntries refills from
 * Entries and reorders by the citation style. RefreshTextUnits walks that view to give each entry
 * its character range, and PrepareEmit compares the result with the stored FormattedText to decide
 * whether anything changed. The story type (body text or footnote) is cached from the field and
 * drives sorting, ordering and the footnote properties.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Serialization;
using ZenlaNia.Citavi.WordAddIn.Interop;
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi.Citations
{
	#region WordPlaceholder

	/// <summary>
	/// Represents an in-text or footnote placeholder in WordProcessing
	/// </summary>
	[DataContract]
	public sealed class WordPlaceholder : Placeholder, IDisposable
	{
		/// <summary>
		/// Backs AssociateWithPlaceholderTag; every assignment marks the placeholder dirty, even
		/// when the value is unchanged.
		/// </summary>
		private string _associateWithPlaceholderId;
		private WordCoAuthorLock _coAuthorLock;
		private WordPlaceholderEntryCollection _entries;
		/// <summary>
		/// Created on the first read of EntriesSorted and then kept; its contents follow Entries
		/// only when SortEntries refills its internal list.
		/// </summary>
		private WordPlaceholderEntryReadOnlyCollection _entriesSorted;
		/// <summary>
		/// Only the placeholder's own flag; the IsDirty getter also reports true while any entry is
		/// dirty.
		/// </summary>
		private bool _isDirty;
		/// <summary>
		/// None means not yet computed; the StoryRangeType getter and the WordField setter fill it
		/// in.
		/// </summary>
		private StoryRangeType _storyRangeType;
		private WordField _field;
		/// <summary>
		/// Set on the first Dispose call so later calls return at once.
		/// </summary>
		private bool _isDisposed;

		public event NotifyCollectionChangedEventHandler EntriesCollectionChanged;
		private void OnEntriesCollectionChanged(NotifyCollectionChangedEventArgs e)
		{
			// While suspended, each notification is queued in order and replayed or dropped by
			// ResumeEvents.
			if (IsNotificationSuspended)
			{
				_notificationQueue.Enqueue(e);
				return;
			}
			EntriesCollectionChanged?.Invoke(this, e);
		}

		public event EventHandler LockedChanged;
		private void OnLockedChanged()
		{
			// Handlers receive null instead of EventArgs.Empty.
			LockedChanged?.Invoke(this, null);
		}
		#region Variables

		/// <summary>
		/// Holds the collection notifications raised while IsNotificationSuspended is true.
		/// </summary>
		private Queue<NotifyCollectionChangedEventArgs> _notificationQueue = new Queue<NotifyCollectionChangedEventArgs>();

		#endregion

		#region Constructors

		/// <summary>
		/// Needed for Deserialization. Please do not use this constructor.
		/// </summary>
		[JsonConstructor]
		public WordPlaceholder()
		{
			Entries = new WordPlaceholderEntryCollection(this);
			// Must follow the Entries assignment, because Observe does nothing while Entries is
			// null.
			Observe(true);
		}

		/// <summary>
		/// After creating the WordPlaceholder instance you will need to set the WordField.
		/// </summary>
		public WordPlaceholder(WordPublication publication)
		{
			WordPublication = publication;
			Entries = new WordPlaceholderEntryCollection(this);
			Observe(true);
		}

		public WordPlaceholder(WordPublication publication, WordField field)
		{
			WordPublication = publication;
			WordField = field;
			Entries = new WordPlaceholderEntryCollection(this);
			Observe(true);
			// field must be non-null here, since its Tag is read directly.
			Tag = field.Tag;
		}

		#endregion

		#region Properties

		public bool AllowOrder
		{
			get
			{
				// Reading this needs a publication with a citation style; footnotes and body text
				// allow ordering only when their rule set sorts by order of appearance.
				if (StoryRangeType == StoryRangeType.Footnote && Publication.CitationStyle.FootnoteRuleSet.SortOption == CitationStyleSortOption.OrderOfAppearance)
					return true;

				if (StoryRangeType == StoryRangeType.BodyText && Publication.CitationStyle.InTextCitationRuleSet.SortOption == CitationStyleSortOption.OrderOfAppearance)
					return true;

				// Shapes allow ordering whatever the style says; any other story type gives false.
				return StoryRangeType == StoryRangeType.Shape;
			}
		}

		[WordAddInDataMember(DefaultValueHandling = Newtonsoft.Json.DefaultValueHandling.Ignore)]
		[EntitiesDataMember]
		public string AssociateWithPlaceholderTag
		{
			get
			{
				return _associateWithPlaceholderId;
			}
			set
			{
				_associateWithPlaceholderId = value;
				IsDirty = true;
			}
		}

		public WordCoAuthorLock AuthorLock
		{
			get { return _coAuthorLock; }
			private set
			{
                // Compared before assignment so LockedChanged fires only when the lock actually
                // changes.
                bool propertyChanged = value != _coAuthorLock;

				_coAuthorLock = value;

                if (propertyChanged)
                    OnLockedChanged();
			}
		}

		public bool IsComObjectDeleted
		{
			get
			{
				try
				{
					// Any exception, including a missing field or publication, is treated as a
					// deleted object, so callers get true instead of an error.
					return !WordPublication.WordApplication.IsObjectValid(WordField.Field);
				}
				catch
				{
					return true;
				}
			}
		}

		[WordAddInDataMember]
		[EntitiesDataMember]
		public WordPlaceholderEntryCollection Entries
		{
			get
			{
				return _entries;
			}
			private set
			{
				// Use the Add method if we already have defined an instance of WordPlaceholderEntryCollection
				if (_entries != null && value != null)
				{
					foreach (WordPlaceholderEntry entry in value)
					{
						entry.WordPlaceholder = this;
                        // Raise OnEntriesCollectionChanged event
                        _entries.Add(entry);
					}
				}
				else
					_entries = value;
			}
		}

		public WordPlaceholderEntryReadOnlyCollection EntriesSorted
		{
			get
			{
				// The snapshot of Entries is taken at first read; entries added afterwards show up
				// here only after SortEntries runs.
				if (_entriesSorted == null)
					_entriesSorted = new WordPlaceholderEntryReadOnlyCollection(Entries.ToList());

				return _entriesSorted;
			}
		}

		public override int FootnoteIndex
		{
			get
			{
				// Body text and shape placeholders have no footnote, so 0 is returned.
				if (StoryRangeType != StoryRangeType.Footnote)
					return 0;

				return WordField.FootnoteIndex;
			}

			set
			{
				// Footnote data comes from the field and cannot be set through the placeholder.
				throw new NotSupportedException();
			}
		}

		public override string FootnoteReference
		{
			get
			{
				if (StoryRangeType != StoryRangeType.Footnote)
					return string.Empty;

				// Falls back to the numeric index, so a field in footnote 3 with no custom
				// reference text yields "3".
				if (string.IsNullOrEmpty(WordField.FootnoteReference))
					return FootnoteIndex.ToString();

				return WordField.FootnoteReference;
			}

			set
			{
				throw new NotSupportedException();
			}
		}

		[WordAddInDataMember]
		[EntitiesDataMember]
		internal WordPlaceholderCitation FormattedText
		{
			get;
			set;
		}

		public double IndexForSorting
		{
			get
			{
				// Without a field the placeholder sorts as position 0.
				return null != _field ? _field.IndexForSorting : 0;
			}
		}

		public bool IsDirty
		{
			get
			{
				// Setting IsDirty to false clears only the local flag, so the getter still returns
				// true while any entry reports dirty.
				return _isDirty ? true : Entries.Any(item => item.IsDirty);
			}
			set
			{
				_isDirty = value;
			}
		}

		private bool IsNotificationSuspended { get; set; }

		public override bool IsEndOfFootnote { get; set; }

		[IgnoreDataMember]
		public override bool IsPartOfCaption
		{
			get
			{
				// Compares the field's style name with the name the publication returns for Word's
				// built-in caption style.
				return StyleName == WordPublication.GetStyleName(Microsoft.Office.Interop.Word.WdBuiltinStyle.wdStyleCaption);
			}
		}

		public override bool IsInsideBrackets
		{
			get
			{
				return false;
			}
		}

		public override bool IsInsideParentheses
		{
			get
			{
				return false;
			}
		}

		public override bool IsInsideSlashes
		{
			get
			{
				return false;
			}
		}

		public override bool IsReady
		{
			get
			{
				// A placeholder without entries is never ready; otherwise every entry needs a
				// reference.
				if (Entries.Any())
					return Entries.All(item => item.Reference != null);

				return false;
			}
		}

		public Microsoft.Office.Interop.Word.Range Range
		{
			get { return WordField.Result; }
		}

		public override int PageInPublication
		{
			get { return WordField.PageNumber; }
			set { WordField.PageNumber = value; }
		}

		public override int ParagraphRangeStart
		{
			get { return WordField.ParagraphRangeStart; }
			set { WordField.ParagraphRangeStart = value; }
		}

		public override Publication Publication
		{
			get
			{
				return WordPublication;
			}
		}

		public string StyleName
		{
			get
			{
				return WordField.StyleName;
			}
			set
			{
				WordField.StyleName = value;
			}
		}

		public override StoryRangeType StoryRangeType
		{
			get
			{
				// Computed once from the field's story; endnote stories count as Footnote and all
				// others as BodyText, and the cached value stays until WordField is assigned
				// again.
				if (_storyRangeType == StoryRangeType.None)
				{
					switch (WordField.Result.StoryType)
					{
						case Microsoft.Office.Interop.Word.WdStoryType.wdEndnoteStory:
						case Microsoft.Office.Interop.Word.WdStoryType.wdFootnoteStory:
							_storyRangeType = StoryRangeType.Footnote;
							break;
						default:
							_storyRangeType = StoryRangeType.BodyText;
							break;
					}
					return _storyRangeType;
				}
				else
					return _storyRangeType;
			}
		}

		[WordAddInDataMember]
		public string Tag { get; set; }

		[WordAddInDataMember]
		[EntitiesDataMember]
		public string Text { get; set; }

		[WordAddInDataMember]
		[EntitiesDataMember]
		internal string WAIVersion { get; set; }

		public WordField WordField
		{
			get
			{
				return _field;
			}
			set
			{
				_field = value;
				// Clearing the field keeps the previously cached story type.
				if (value == null)
					return;
				// Setting a field recomputes the cached story type. Footnote and endnote stories
				// map to Footnote here, as in the getter.
				_storyRangeType = _field.StoryType == Microsoft.Office.Interop.Word.WdStoryType.wdFootnoteStory || _field.StoryType == Microsoft.Office.Interop.Word.WdStoryType.wdEndnoteStory ? StoryRangeType.Footnote : StoryRangeType.BodyText;
			}
		}

		internal WordPublication WordPublication { get; set; }
		#endregion
		#region Methods

		/// <summary>
		/// Text is filled from the reference only when still empty, giving visible text before the
		/// first PrepareEmit; the Add call also subscribes the entry through the collection
		/// handler.
		/// </summary>
		public WordPlaceholderEntry AddEntry(Reference reference)
		{
			var entry = new WordPlaceholderEntry(this);
			entry.Reference = reference;

			if (string.IsNullOrEmpty(Text))
				Text = reference.ToString();

			Entries.Add(entry);
			IsDirty = true;

			return entry;
		}

		public void Delete()
		{
			try
			{
				// Word's ContentControl.Delete(true) removes the control together with its
				// contents; errors, such as an already removed control, are ignored.
				WordField.Result.ParentContentControl.Delete(true);
			}
			catch
			{
			}
		}

		#region IDisposable Members
		/// <summary>
		/// Disposes all non managed resources of this instance.
		/// </summary>
		public void Dispose()
		{
			// Cleanup is done by Dispose(bool), so finalization is suppressed.
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion

		/// <summary>
		/// Disposes all non managed resources of this instance.
		/// </summary>
		private void Dispose(bool disposing)
		{
			try
			{
				if (_isDisposed)
					return;

				// The flag is set before cleanup so a failure during cleanup still prevents a
				// second attempt.
				_isDisposed = true;

				Observe(false);

				// Setting WordField to null drops the field reference but returns before touching
				// the cached story type.
				if (null != WordField)
					WordField = null;
			}
			catch (Exception exception)
			{
				Telemetry.TrackException(exception, SeverityLevel.Error, ExceptionFlow.Expected);
			}
		}

		public void FixWordFieldTypeBug()
		{
			#region Workaround: Some word versions will not update document fields if code does not match CitaviPlaceholderRegEx
			// Assumption: This is a bug in Word fields
			// Due to historic reasons we cannot identify word fields by tag
			// Only the CitaviPlaceholderRegEx will work. In the removal process of fields the comments and placeholder data will
			// be physically added to the document, which then causes word to not update the fields, if the Word -> Extras ->
			// Options -> Print -> Update Fields option has been checked.
			// It is not known, what causes the error in Word. Assumption: Word is using a static dictionary to identify fields
			// when it's time to check if the option Update Fields has been set.
			// This work around fix stores the original code of the word field, changes the code to QUOTE and performs an
			// update operation.
			// Result is that Word will now store the field under the code QUOTE...
			// after that we restore the original ADDIN CitaviPlaceholder Code.
			try
			{
				var field = WordField.Field;
				try
				{
					// When the preceding field is also a placeholder whose result reaches the
					// character just before this field, a space is inserted after that character
					// so the two placeholders stay apart; failures here are logged and the code
					// swap still runs.
					var previousField = field.Previous;
					var previousRange = field.Result.Previous(Microsoft.Office.Interop.Word.WdUnits.wdCharacter, 1);
					if (previousField != null && previousRange != null && previousField.Result.ParentContentControl != null && ContentControlUtility.IsCitaviPlaceholder(previousField.Result.ParentContentControl) && previousField.Result.End >= previousRange.Start)
						previousRange.InsertAfter(" ");
				}
				catch (Exception exception)
				{
					Telemetry.TrackException(exception, SeverityLevel.Error, ExceptionFlow.Expected);

				}

				// The original code text is kept in field_code so the second Update restores
				// exactly the previous string.
				var designFieldCode = field.Code;
				var field_code = designFieldCode.Text;
				designFieldCode.Text = "QUOTE " + Text;
				field.Update();
				designFieldCode.Text = field_code;
				field.Update();
			}
			catch (Exception exception)
			{
				Telemetry.TrackException(exception, SeverityLevel.Error, ExceptionFlow.Expected);
			}
			#endregion
		}

		public override IEnumerable<PlaceholderEntry> GetEntries()
		{
			// Order reflects the last SortEntries call, not necessarily the current order of
			// Entries.
			return EntriesSorted.Cast<PlaceholderEntry>();
		}

		public WordPlaceholderEntry GetEntryByReferenceId(Guid id)
		{
			// Returns the first entry for the id, or null when none matches.
			return Entries.FirstOrDefault(item => item.ReferenceId == id);
		}

		public WordPlaceholderEntry GetEntryFromRange(Microsoft.Office.Interop.Word.Range range)
		{
			return Entries.FirstOrDefault(item => item.InRange(range));
		}

		public Microsoft.Office.Interop.Word.Range GetRangeSave()
		{
			// A deleted field gives null without trying the tag fallback below.
			if (IsComObjectDeleted)
				return null;

			try
			{
				return WordField.Result;
			}
			catch
			{
				// If reading the field result throws, the range is recovered by finding the
				// content control whose tag matches the field's tag; null when none matches.
				foreach (Microsoft.Office.Interop.Word.ContentControl cc in WordPublication.Document.ContentControls)
				{
					if (cc.Tag == WordField.Tag)
						return cc.Range;
				}
			}
			return null;
		}

		internal override bool NeedsCharacterCasingForFootnoteCitation(AutoFirstLetterCapitalization autoFirstLetterCapitalization)
		{
			// Both start-of-footnote modes use the same field check, Always uses its own, and
			// every other option needs no casing.
			switch (autoFirstLetterCapitalization)
			{
				case AutoFirstLetterCapitalization.StartTextInFootnotesForLiteralElements:
				case AutoFirstLetterCapitalization.StartTextInFootnotesForAllElements:
					// Both start-of-footnote-text modes share one check. Any other
					// option needs no casing.
					return WordField.NeedsCharacterCasingForFootnoteCitation_StartOnly;
				case AutoFirstLetterCapitalization.Always:
					return WordField.NeedsCharacterCasingForFootnoteCitation_Always;
			}

			return false;
		}

		internal override bool NeedsCharacterCasingForInTextCitation()
		{
			return WordField.NeedsCharacterCasingForInTextCitation;
		}

		private void Observe(bool start)
		{
			// Nothing to subscribe to while no collection exists.
			if (Entries == null)
				return;

			if (start)
				Entries.CollectionChanged += Entries_CollectionChanged;
			else
				Entries.CollectionChanged -= Entries_CollectionChanged;
		}

		private void ObserveEntry(WordPlaceholderEntry entry, bool start)
		{
			if (start)
				entry.PropertyChanged += Entry_PropertyChanged;
			else
				entry.PropertyChanged -= Entry_PropertyChanged;
		}

		/// <summary>
		/// Returns null with changed false while not ready or while a co-author lock is held;
		/// otherwise builds a fresh citation, replaces FormattedText and Text only when the content
		/// differs, and sets IsDirty to the resulting changed value.
		/// </summary>
		internal WordPlaceholderCitation PrepareEmit(out bool changed)
		{
			if (IsReady == false)
			{
				changed = false;
				return null;
			}
			if (null != AuthorLock)
			{
				changed = false;
				return null;
			}

			// Only an exactly empty Text counts, not null, and a bib-only entry makes it false;
			// for example, Text "" with one bib-only entry gives false.
			var text_is_empty = Text == string.Empty;
			if (text_is_empty)
				text_is_empty = !Entries.Any(i => i.BibOnly == true);

			// RefreshTextUnits also writes each entry's character range; the changed value it
			// returns is always false.
			List<ITextUnit> text_units_array = RefreshTextUnits(out changed);

			// This variable holds the temporary latest FormattedText version
			WordPlaceholderCitation placeholderCitation = new WordPlaceholderCitation();

			var textUnits = WordPlaceholderCitationUtility.AddTextUnitCollection(placeholderCitation, text_units_array, WordPublication.IsRTLDocument, false);

			// Comparison is by content, so emitting identical output twice leaves changed false
			// and FormattedText untouched.
			if (FormattedText == null || (FormattedText != null && !WordPlaceholderCitationUtility.ContentEquals(FormattedText, placeholderCitation)))
			{
				changed = true;

				// Define the new text units
				FormattedText = new WordPlaceholderCitation();
				WordPlaceholderCitationUtility.SetTextUnits(FormattedText, textUnits);

				// Text becomes the concatenated unit texts, for example "(Smith" and " 2020)" give
				// "(Smith 2020)".
				Text = string.Empty;
				foreach (var textUnit in textUnits)
					Text += textUnit.Text;

				// The returned citation carries the Word field only when its content changed.
				placeholderCitation.Field = WordField.Field;
			}

			// The field-code workaround runs only when the placeholder goes from empty to showing
			// text.
			if (text_is_empty && changed && !string.IsNullOrEmpty(Text))
				FixWordFieldTypeBug();

			IsDirty = changed;
			return placeholderCitation;
		}

		public bool PlaceholderRangeIsInRange(Microsoft.Office.Interop.Word.Range range)
		{
			try
			{
				if (IsComObjectDeleted)
					return false;

				// A footnote placeholder can only lie inside a footnote or endnote range; a body
				// range is rejected before asking Word.
				if (StoryRangeType == StoryRangeType.Footnote && range.StoryType != Microsoft.Office.Interop.Word.WdStoryType.wdFootnoteStory && range.StoryType != Microsoft.Office.Interop.Word.WdStoryType.wdEndnoteStory)
					return false;

				return WordField.Result.InRange(range);
			}
			catch
			{
				return false;
			}
		}

		public bool RangeIsInPlaceholderRange(Microsoft.Office.Interop.Word.Range range)
		{
			try
			{
				if (IsComObjectDeleted)
					return false;

				// Reverse of PlaceholderRangeIsInRange: checks whether the given range lies within
				// the field result; any exception gives false.
				return range.InRange(WordField.Result);
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Concatenates the text units of all sorted entries into one list with bookmark units
		/// removed, and uses each end bookmark to record the entry's start offset and length in the
		/// combined text.
		/// </summary>
		private List<ITextUnit> RefreshTextUnits(out bool changed)
		{
			changed = false;

			List<ITextUnit> text_unit_array = new List<ITextUnit>();

			// range_start is the running offset in the combined text; each tuple holds entry
			// index, start and length.
			int range_start = 0;
			List<Tuple<int, int, int>> ranges = new List<Tuple<int, int, int>>();

			int entry_index = 0;

			foreach (WordPlaceholderEntry entry in EntriesSorted)
			{
				if (entry.BibOnly == true)
				{
					// Bib-only entries produce no text and get a zero-length range at the current
					// offset.
					entry.SetRange(range_start, 0);
					++entry_index;
					continue;
				}
				var placeholderCitation = entry.GetCitation();
				if (placeholderCitation == null)
					continue;
				// Define range of this entry
				var textUnits = placeholderCitation.GetTextUnits();
				int range_end = 0;

				// With several entries, a bidi-wrapped bookmark in second-to-last place is moved
				// to the end; for units "Smith", end bookmark, " 2020" the end bookmark now
				// follows " 2020", so the entry length covers both texts.
				if (Entries.Count > 1 && textUnits.Count > 1 && textUnits[textUnits.Count - 2] is BidiInfoTextUnit && ((BidiInfoTextUnit)textUnits[textUnits.Count - 2]).BaseTextUnit is BookmarkTextUnit)
				{
					// Make sure bookmarkTextUnit is before wordTotalTextUnit
					ITextUnit temp = textUnits[textUnits.Count - 2];
					textUnits.RemoveAt(textUnits.Count - 2);
					textUnits.Add(temp);
				}

				// Iterates over a copy because bookmark units are removed from textUnits inside
				// the loop.
				foreach (ITextUnit unit in textUnits.ToList())
				{
					if (unit is BidiInfoTextUnit && ((BidiInfoTextUnit)unit).BaseTextUnit is BookmarkTextUnit)
					{
						// Remove the bookmarkTextUnit, entry counting should begin at 0
						textUnits.Remove(unit);

						// Only end bookmarks close an entry; start bookmarks are just dropped. For
						// units "Smith" (5) and " 2020" (5) followed by an end bookmark, entry 0
						// gets start 0 and length 10, and the next entry starts at 10.
						if ((((BidiInfoTextUnit)unit).BaseTextUnit as BookmarkTextUnit).IsStart == false)
						{
							// set end_of_entry flag for current entry at range_start + range_end
							ranges.Add(new Tuple<int, int, int>(entry_index, range_start, range_end));
							range_start += range_end;
							range_end = 0;
							++entry_index;
						}
					}
					else if (unit is BookmarkTextUnit)
					{
						// Remove the bookmarkTextUnit, entry counting should begin at 0
						textUnits.Remove(unit);

						if ((unit as BookmarkTextUnit).IsStart == false)
						{
							// set end_of_entry flag for current entry at range_start + range_end
							ranges.Add(new Tuple<int, int, int>(entry_index, range_start, range_end));
							range_start += range_end;
							range_end = 0;
							++entry_index;
						}
					}
					else if (!string.IsNullOrEmpty(unit.Text))
						range_end += unit.Text.Length;
				}
				text_unit_array.AddRange(textUnits);
			}

			// Ranges are applied after the walk, addressing entries by their position in
			// EntriesSorted.
			foreach (var tuple in ranges)
				EntriesSorted.ElementAt(tuple.Item1).SetRange(tuple.Item2, tuple.Item3);

			return text_unit_array;
		}

		public void RefreshWordField()
		{
			WordFieldUtility.Refresh(WordField, WordPublication.Document);
		}

		public void ResumeEvents(bool raisePendingEvents = true)
		{
			// Cleared first so replayed notifications go to subscribers instead of being queued
			// again.
			IsNotificationSuspended = false;

			// Pending notifications are raised in the order they were queued, or discarded when
			// raisePendingEvents is false.
			if (raisePendingEvents)
				while (_notificationQueue.Count > 0)
					OnEntriesCollectionChanged(_notificationQueue.Dequeue());
			else
				_notificationQueue.Clear();

			_notificationQueue.Clear();

			// Entries also get ResumeEvents, with the same raisePendingEvents choice.
			foreach (WordPlaceholderEntry entry in Entries)
				entry.ResumeEvents(raisePendingEvents);
		}

		internal void SetLock(WordCoAuthorLock coAuthorLock)
		{
			// A null lock clears AuthorLock; any change raises LockedChanged, and PrepareEmit
			// produces nothing while a lock is set.
			if (null == coAuthorLock)
				AuthorLock = null;
			else
				AuthorLock = coAuthorLock;
		}

		internal void SetNewTag()
		{
			try
			{
				// The same new unique tag goes to the field, its content control and this object,
				// keeping the three matching for the tag lookup in GetRangeSave.
				var tag = "CitaviPlaceholder#" + Guid.NewGuid();
				WordField.Tag = tag;
				WordField.Result.ParentContentControl.Tag = tag;
				this.Tag = tag;
			}
			catch (Exception exception)
			{
				Telemetry.TrackException(exception, SeverityLevel.Error, ExceptionFlow.Expected);
			}
		}

		public void SuspendEvents()
		{
			// Only this placeholder's collection notifications are queued; entry events are not
			// suspended here.
			IsNotificationSuspended = true;
		}

		internal override void SortEntries(CitationStyle citationStyle)
		{
			// Get ItemsInternal list - this list can be changed.
			var entries_temp = EntriesSorted.ItemsInternal;
			entries_temp.Clear();
			entries_temp.AddRange(Entries);

			if (Entries.Count < 2)
				return;

			// Stays order of appearance for shapes, for other story types and for any sort option
			// not listed below.
			CitationStyleSortOption citation_style_sort_sort_option = CitationStyleSortOption.OrderOfAppearance;
			switch (StoryRangeType)
			{
				case StoryRangeType.BodyText:
					switch (citationStyle.InTextCitationRuleSet.SortOption)
					{
						case CitationStyleSortOption.AuthorYearTitle:
							citation_style_sort_sort_option = CitationStyleSortOption.AuthorYearTitle;
							break;
						case CitationStyleSortOption.Custom:
							citation_style_sort_sort_option = CitationStyleSortOption.Custom;
							break;
						case CitationStyleSortOption.IndexInBibliography:
							citation_style_sort_sort_option = CitationStyleSortOption.IndexInBibliography;
							break;
						default:
							break;
					}
					break;
				case StoryRangeType.Footnote:
					switch (citationStyle.FootnoteRuleSet.SortOption)
					{
						case CitationStyleSortOption.AuthorYearTitle:
							citation_style_sort_sort_option = CitationStyleSortOption.AuthorYearTitle;
							break;
						case CitationStyleSortOption.Custom:
							citation_style_sort_sort_option = CitationStyleSortOption.Custom;
							break;
						case CitationStyleSortOption.IndexInBibliography:
							citation_style_sort_sort_option = CitationStyleSortOption.IndexInBibliography;
							break;
						default:
							break;
					}
					break;
			}

			if (citation_style_sort_sort_option == CitationStyleSortOption.OrderOfAppearance)
				return;

			List<Reference> references = new List<Reference>();

			#region Streamline References
			switch (citation_style_sort_sort_option)
			{
				case CitationStyleSortOption.IndexInBibliography:
					List<Reference> bibliographyReferences = new List<Reference>();
					foreach (WordPlaceholderEntry entry in entries_temp)
					{
						// Each reference is kept once even when several entries cite it.
						if (entry.Reference != null && !bibliographyReferences.Contains(entry.Reference))
							bibliographyReferences.Add(entry.Reference);
					}

					// Refresh citation manager if citation manager _HAS_ to refresh
					if (Publication.CitationManager == null || Publication.CitationManager.BibliographyCitations == null)
						WordPublication.RefreshCitationManager();

					bibliographyReferences.Sort((x, y) => Publication.CitationManager.BibliographyCitations.IndexInBibliographyOf(x).CompareTo(Publication.CitationManager.BibliographyCitations.IndexInBibliographyOf(y)));
					references.AddRange(bibliographyReferences);
					break;
				case CitationStyleSortOption.AuthorYearTitle:
				case CitationStyleSortOption.Custom:
					foreach (WordPlaceholderEntry entry in entries_temp)
					{
						if (entry.Reference != null && !references.Contains(entry.Reference))
							references.Add(entry.Reference);
					}

					switch (citation_style_sort_sort_option)
					{
						case CitationStyleSortOption.AuthorYearTitle:
							references.Sort(ReferenceComparer.AuthorYearTitle);
							break;
						case CitationStyleSortOption.Custom:
							List<PropertySortDescriptor<Reference>> sortDescriptors = null;
							switch (StoryRangeType)
							{
								case StoryRangeType.BodyText:
									sortDescriptors = citationStyle.InTextCitationRuleSet.SortCustomProperties;
									break;
								case StoryRangeType.Footnote:
									sortDescriptors = citationStyle.FootnoteRuleSet.SortCustomProperties;
									break;
							}

							// Without custom descriptors the references keep the order in which
							// entries first cited them.
							if (sortDescriptors != null)
								references.Sort((x, y) =>
								{
									// Descriptors are applied in order and the first non-zero
									// result decides; descending flips the sign, so a Compare
									// result of -1 becomes 1 and places x after y. Descriptors
									// that are not reference property descriptors are skipped.
									int value = 0;
									int sortDirection;
									foreach (PropertySortDescriptor<Reference> sortDescriptor in sortDescriptors)
									{

										sortDirection = sortDescriptor.SortDirection == ListSortDirection.Ascending ? 1 : -1;

										var referencePropertyDescriptor = sortDescriptor.PropertyDescriptor as ReferencePropertyDescriptor;
										if (referencePropertyDescriptor != null)
											value = referencePropertyDescriptor.Compare(x, y) * sortDirection;

										if (value != 0)
											break;
									}

									return value;
								});
							break;
					}
					break;
			}
			#endregion

			// Entries are ordered by the position of their reference in the sorted list; entries
			// without a reference go last in their Entries order, and entries sharing a reference
			// compare equal, so List.Sort may place them either way.
			entries_temp.Sort((x, y) =>
			{
				if (x.Reference == null)
				{
					if (y.Reference == null)
						return Entries.IndexOf(x).CompareTo(Entries.IndexOf(y));

					return 1;
				}
				if (y.Reference == null)
					return -1;

				return references.IndexOf(x.Reference).CompareTo(references.IndexOf(y.Reference));
			});
		}

		/// <summary>
		/// Same refill as the style-based overload, then the given comparer orders two or more
		/// entries.
		/// </summary>
		internal override void SortEntries(Comparer<PlaceholderEntry> comparer)
		{
			// Get ItemsInternal list - this list can be changed.
			var entries_temp = EntriesSorted.ItemsInternal;
			entries_temp.Clear();
			entries_temp.AddRange(Entries);

			if (Entries.Count < 2)
				return;

			entries_temp.Sort(comparer);
		}

		public override string ToString()
		{
			// Falls back to the base representation while no text has been set.
			if (!string.IsNullOrEmpty(Text))
				return Text;

			return base.ToString();
		}

		internal void ValidatePlaceholderParamters(IEnumerable<WordPlaceholderEntry> items)
		{
			foreach (var item in items)
				ValidatePlaceholderParamters(item);
		}

		internal void ValidatePlaceholderParamters(WordPlaceholderEntry item)
		{
			// Clearing FormattedText makes the next PrepareEmit treat its output as changed.
			if (item.NoBib)
				FormattedText = null;
		}

		#endregion

		#region Events

		private void Entries_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Add subscribes to new entries, Move re-sorts with the publication's style and logs
			// failures, Remove unsubscribes; other actions only mark dirty and re-raise.
			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:
					// An Add without items returns before marking dirty or raising the event.
					if (e.NewItems == null)
						return;
					foreach (WordPlaceholderEntry entry in e.NewItems)
						ObserveEntry(entry, true);
					break;
				case NotifyCollectionChangedAction.Move:
					try
					{
						SortEntries(Publication.CitationStyle);
					}
					catch (Exception exception)
					{
						Telemetry.TrackException(exception, SeverityLevel.Error, ExceptionFlow.Expected);
					}
					break;
				case NotifyCollectionChangedAction.Remove:
					foreach (WordPlaceholderEntry entry in e.OldItems)
						ObserveEntry(entry, false);
					break;
			}
			IsDirty = true;
			OnEntriesCollectionChanged(e);
		}

		private void Entry_PropertyChanged(object sender, PlaceholderEntryPropertyChangedEventArgs e)
		{
			// Only NoBib and BibOnly changes are handled; both go through the same validation,
			// which clears FormattedText for NoBib entries.
			if (e.Property == PlaceholderEntryPropertyType.NoBib || e.Property == PlaceholderEntryPropertyType.BibOnly)
				ValidatePlaceholderParamters(sender as WordPlaceholderEntry);
		}

		#endregion

		#region Static Methods

		/// <summary>
		/// Returns false for a missing field or code; for codes with the placeholder prefix it
		/// extracts the braced group and decodes it, logging a warning and returning false if that
		/// throws; otherwise true.
		/// </summary>
		internal static bool TryLoad(WordField field)
		{
			try
			{
				if (field == null || field.Code == null)
					return false;

				var fieldCode = field.Code;

				if (fieldCode.StartsWith("ADDIN CitaviPlaceholder"))
				{
					var regexMatch = Regex.Match(fieldCode, @"ADDIN CitaviPlaceholder\{(?<JSON>.+?)\}");
					var json = StringUtility.DecodeFrom64(regexMatch.Groups["JSON"].Value);
				}

				return true;
			}
			catch (Exception exception)
			{
				Telemetry.TrackException(exception, SeverityLevel.Warning, ExceptionFlow.Expected);
			}
			return false;
		}

		#endregion

		#region Notused Methods

		/// <summary>
		/// Output for this placeholder is produced through PrepareEmit instead.
		/// </summary>
		internal override void Emit()
		{
			throw new NotSupportedException();
		}

		#endregion
	}
	#endregion
}
