/*
 * Holds the per-entry settings of one citation inside a placeholder: prefix, suffix, flag options,
 * page range, quotation type and the cited reference. Each setter stores its value and reports the
 * change through PropertyChanged, dispatched by Environment.SendEvent. Between SuspendEvents and
 * ResumeEvents, change events are queued instead of sent, and ResumeEvents either replays or drops
 * them. Several properties depend on each other: BibOnly and NoBib exclude each other, PersonOnly
 * masks YearOnly, and switching a standard prefix or suffix back on empties the custom text.
 * GetPrefixResolved and GetSuffixResolved choose between the custom text and the text the citation
 * style defines for a quotation type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using ZenlaNia.Citavi.Serialization;

namespace ZenlaNia.Citavi.Citations
{
	[DataContract]
	public abstract class PlaceholderEntry
	{
		#region Fields

		private bool _bibOnly;
		private bool _isNotificationSuspended;
		private bool _noBib;
		private bool _isManuallyAssigned;
		private bool _noPar;
		private PlaceholderEntryOption _options;
		private PageRange _pageRange;
		/// <summary>
		/// Collects change events raised while notifications are suspended, in the order they
		/// occurred, until ResumeEvents replays or clears them.
		/// </summary>
		private Queue<PlaceholderEntryPropertyChangedEventArgs> _pendingEvents = new Queue<PlaceholderEntryPropertyChangedEventArgs>();
		private bool _personOnly;
		private string _prefix;
		/// <summary>
		/// None makes GetPrefixResolved and GetSuffixResolved return the custom prefix and suffix.
		/// </summary>
		private QuotationType _quotationType = QuotationType.None;
		private ZenlaNia.Citavi.Reference _reference;
		private bool _useNumberingTypeOfParentDocument = true;
		private bool _useStandardPrefix = true;
		private bool _useStandardSuffix = true;
		private RuleSetOverride _ruleSetOverride;
		private string _suffix;
		private bool _yearOnly;

		#endregion

		#region Events

		public event EventHandler<PlaceholderEntryPropertyChangedEventArgs> PropertyChanged;

		/// <summary>
		/// While suspended, the event args are queued and nothing is sent. Otherwise the args are
		/// created inside the delegate that Environment.SendEvent runs, and only when a handler is
		/// attached.
		/// </summary>
		protected virtual void OnPropertyChanged(PlaceholderEntryPropertyType property)
		{
			if (IsNotificationSuspended)
			{
				_pendingEvents.Enqueue(new PlaceholderEntryPropertyChangedEventArgs(property));
				return;
			}

			if (PropertyChanged != null)
			{
				Environment.SendEvent(delegate { PropertyChanged(this, new PlaceholderEntryPropertyChangedEventArgs(property)); });
			}
		}

		/// <summary>
		/// Replays a queued args object as it is; ResumeEvents uses this overload after clearing
		/// the suspension flag, so replayed events are dispatched rather than queued again.
		/// </summary>
		private void OnPropertyChanged(PlaceholderEntryPropertyChangedEventArgs e)
		{
			if (IsNotificationSuspended)
			{
				_pendingEvents.Enqueue(e);
				return;
			}

			if (PropertyChanged != null)
			{
				Environment.SendEvent(delegate { PropertyChanged(this, e); });
			}
		}

		#endregion

		#region Methods

		internal PlaceholderEntry()
		{
		}

		#endregion

		#region Properties

		[WordAddInDataMember]
		[DataMember]
		public bool BibOnly
		{
			get
			{
				// NoBib takes precedence: while it is set, BibOnly reads false whatever is stored.
				if (NoBib) return false;
				return _bibOnly;
			}
			set
			{
				// Compares against the effective value. Example: with NoBib true, BibOnly reads
				// false, so setting it to true proceeds, stores true and clears NoBib. Only the
				// BibOnly event is raised for both changes.
				if (value == BibOnly) return;

				_bibOnly = value;
				if (_noBib && _bibOnly) _noBib = false;

				OnPropertyChanged(PlaceholderEntryPropertyType.BibOnly);
			}
		}

		protected bool IsNotificationSuspended => _isNotificationSuspended;

		[WordAddInDataMember]
		[DataMember]
		public bool NoBib
		{
			get { return _noBib; }
			set
			{
				if (value == _noBib) return;

				_noBib = value;
				// Clears BibOnly directly through the field, so no separate BibOnly event is
				// raised.
				if (_bibOnly && _noBib) _bibOnly = false;

				OnPropertyChanged(PlaceholderEntryPropertyType.NoBib);
			}
		}

		public CitationManager CitationManager => Placeholder?.CitationManager;

		[WordAddInDataMember]
		[DataMember]
		public bool IsManuallyAssigned
		{
			get { return _isManuallyAssigned; }
			// Unlike the other setters, this raises no change event.
			set { _isManuallyAssigned = value; }
		}

		[WordAddInDataMember]
		[DataMember]
		public bool IsNonrecurringReferenceInMultipleCitation { get; set; }

		[WordAddInDataMember]
		[DataMember]
		public bool NoPar
		{
			get { return _noPar; }
			set
			{
				if (value == _noPar) return;

				_noPar = value;
				OnPropertyChanged(PlaceholderEntryPropertyType.NoPar);
			}
		}

		/// <summary>
		/// The raw flag set; Option1 to Option3 each toggle one bit of it.
		/// </summary>
		public PlaceholderEntryOption Options => _options;

		[WordAddInDataMember]
		[DataMember]
		public bool Option1
		{
			get { return ((_options & PlaceholderEntryOption.Option1) == PlaceholderEntryOption.Option1); }
			set
			{
				if (value)
				{
					if ((_options & PlaceholderEntryOption.Option1) == PlaceholderEntryOption.Option1) return;
					_options |= PlaceholderEntryOption.Option1;
				}
				else
				{
					// The subtraction removes the bit only because this guard has confirmed the
					// bit is set. Without the guard, subtracting an absent flag would change other
					// bits.
					if ((_options & PlaceholderEntryOption.Option1) != PlaceholderEntryOption.Option1) return;
					_options -= PlaceholderEntryOption.Option1;
				}
				OnPropertyChanged(PlaceholderEntryPropertyType.Option1);
			}
		}

		[WordAddInDataMember]
		[DataMember]
		public bool Option2
		{
			get { return ((_options & PlaceholderEntryOption.Option2) == PlaceholderEntryOption.Option2); }
			set
			{
				if (value)
				{
					if ((_options & PlaceholderEntryOption.Option2) == PlaceholderEntryOption.Option2) return;
					_options |= PlaceholderEntryOption.Option2;
				}
				else
				{
					if ((_options & PlaceholderEntryOption.Option2) != PlaceholderEntryOption.Option2) return;
					_options -= PlaceholderEntryOption.Option2;
				}
				OnPropertyChanged(PlaceholderEntryPropertyType.Option2);
			}
		}

		[WordAddInDataMember]
		[DataMember]
		public bool Option3
		{
			get { return ((_options & PlaceholderEntryOption.Option3) == PlaceholderEntryOption.Option3); }
			set
			{
				if (value)
				{
					if ((_options & PlaceholderEntryOption.Option3) == PlaceholderEntryOption.Option3) return;
					_options |= PlaceholderEntryOption.Option3;
				}
				else
				{
					if ((_options & PlaceholderEntryOption.Option3) != PlaceholderEntryOption.Option3) return;
					_options -= PlaceholderEntryOption.Option3;
				}
				OnPropertyChanged(PlaceholderEntryPropertyType.Option3);
			}
		}

		[DataMember]
		public PageRange PageRange
		{
			get { return _pageRange; }
			set
			{
				// Raises an event on every assignment, even when the same range is assigned again.
				_pageRange = value;
				OnPropertyChanged(PlaceholderEntryPropertyType.PageRange);
			}
		}

		[WordAddInDataMember]
		[DataMember]
		public bool PersonOnly
		{
			get { return _personOnly; }
			set
			{
				if (value == PersonOnly) return;

				_personOnly = value;
				OnPropertyChanged(PlaceholderEntryPropertyType.PersonOnly);
			}
		}

		[WordAddInDataMember]
		[DataMember]
		public string Prefix
		{
			get { return _prefix; }
			set
			{
				// Uses a culture-invariant comparison, under which two nulls are equal but null
				// and the empty string differ. Assigning an empty string over null therefore
				// raises an event.
				if (String.Compare(_prefix, value, StringComparison.InvariantCulture) == 0) return;

				_prefix = value;
				OnPropertyChanged(PlaceholderEntryPropertyType.Prefix);
			}
		}

		[WordAddInDataMember]
		[DataMember]
		public QuotationType QuotationType
		{
			get { return _quotationType; }
			set
			{
				if (value == _quotationType) return;

				_quotationType = value;
				OnPropertyChanged(PlaceholderEntryPropertyType.QuotationType);
			}
		}

		/// <summary>
		/// Has no DataMember; serialization code sets the field through
		/// SetReferenceForSerialization instead.
		/// </summary>
		[WordAddInDataMember]
		public ZenlaNia.Citavi.Reference Reference
		{
			get { return _reference; }
			set
			{
				if (value == _reference) return;

				_reference = value;
				OnPropertyChanged(PlaceholderEntryPropertyType.Reference);
			}
		}

		/// <summary>
		/// Stores the reference without comparing it and without raising a change event.
		/// </summary>
		internal void SetReferenceForSerialization(ZenlaNia.Citavi.Reference reference)
		{
			_reference = reference;
		}

		[WordAddInDataMember]
		[DataMember]
		[DefaultValue(RuleSetOverride.None)]
		public RuleSetOverride RuleSetOverride
		{
			get { return _ruleSetOverride; }
			set
			{ 
				if (value == this.RuleSetOverride) return;

				_ruleSetOverride = value;
				OnPropertyChanged(PlaceholderEntryPropertyType.RuleSetOverride);
			}
		}

		[WordAddInDataMember]
		[DataMember]
		public string Suffix
		{
			get { return _suffix; }
			set
			{
				if (String.Compare(_suffix, value, StringComparison.InvariantCulture) == 0) return;

				_suffix = value;
				OnPropertyChanged(PlaceholderEntryPropertyType.Suffix);
			}
		}

		[WordAddInDataMember]
		[DataMember]
		[DefaultValue(true)]
		public bool UseNumberingTypeOfParentDocument
		{
			get { return _useNumberingTypeOfParentDocument; }
			set
			{
				if (value == _useNumberingTypeOfParentDocument) return;
				_useNumberingTypeOfParentDocument = value;
				OnPropertyChanged(PlaceholderEntryPropertyType.UseNumberingTypeOfParentDocument);
			}
		}

		[WordAddInDataMember]
		[DataMember]
		[DefaultValue(true)]
		public bool UseStandardPrefix
		{
			get { return _useStandardPrefix; }
			set
			{
				if (value == _useStandardPrefix) return;

				_useStandardPrefix = value;
				// Turning the standard prefix on resets Prefix through its setter, so a Prefix
				// event is raised before this property's event. Turning it off does not restore
				// any earlier custom text.
				if (_useStandardPrefix) Prefix = String.Empty;

				OnPropertyChanged(PlaceholderEntryPropertyType.UseStandardPrefix);
			}
		}

		[WordAddInDataMember]
		[DataMember]
		[DefaultValue(true)]
		public bool UseStandardSuffix
		{
			get { return _useStandardSuffix; }
			set
			{
				if (value == _useStandardSuffix) return;

				_useStandardSuffix = value;
				// Mirrors UseStandardPrefix: enabling the standard suffix empties Suffix and
				// raises its event first.
				if (_useStandardSuffix) Suffix = string.Empty;

				OnPropertyChanged(PlaceholderEntryPropertyType.UseStandardSuffix);
			}
		}

		[WordAddInDataMember]
		[DataMember]
		public bool YearOnly
		{
			get
			{
				// While PersonOnly is set, YearOnly reads false. The setter compares with this
				// value, so assigning false then leaves a stored true unchanged. That true shows
				// again once PersonOnly is cleared.
				if (PersonOnly) return false;
				return _yearOnly;
			}
			set
			{
				if (value == YearOnly) return;
				_yearOnly = value;
				OnPropertyChanged(PlaceholderEntryPropertyType.YearOnly);
			}
		}

		#endregion

		#region Abstract Properties

		public abstract int Index { get; }

		public abstract Placeholder Placeholder { get; }

		#endregion

		#region Other

		/// <summary>
		/// Returns null when no citation manager is reachable. Footnote placeholders are searched
		/// among the footnote citations and all other story types among the in-text citations. The
		/// result is the first citation whose Entry is this entry, or null if none matches.
		/// </summary>
		public PlaceholderCitation GetCitation()
		{
			if (CitationManager == null) return null;

			switch (Placeholder.StoryRangeType)
			{
				case StoryRangeType.Footnote:
					return CitationManager.FootnoteCitations.FirstOrDefault(item => item.Entry == this);
				default:
					return CitationManager.InTextCitations.FirstOrDefault(item => item.Entry == this);
			}
		}

		/// <summary>
		/// The style prefix is used only when UseStandardPrefix is on and a quotation type is set.
		/// Even then, only the entry at Index 0 receives it. Example: the entry at Index 1 with a
		/// quotation type gets an empty string, not its custom prefix. In every other case the
		/// stored prefix is returned, which may be null.
		/// </summary>
		public string GetPrefixResolved(CitationStyle citationStyle)
		{
			if (this._useStandardPrefix && (QuotationType != QuotationType.None))
			{
				var prefix = String.Empty;
				if (Index == 0)
				{
					if (Placeholder.StoryRangeType == StoryRangeType.Footnote)
					{
						// The rule set is picked by the placeholder's story type; a quotation type
						// missing from its dictionary yields an empty prefix.
						if (citationStyle.FootnoteRuleSet.StandardPrefixForQuotationType.ContainsKey(QuotationType))
							prefix = citationStyle.FootnoteRuleSet.StandardPrefixForQuotationType[QuotationType];
					}
					else
					{
						if (citationStyle.InTextCitationRuleSet.StandardPrefixForQuotationType.ContainsKey(QuotationType))
							prefix = citationStyle.InTextCitationRuleSet.StandardPrefixForQuotationType[QuotationType];
					}
				}
				return prefix;
			}
			return this._prefix;
		}

		/// <summary>
		/// Follows the same rules as GetPrefixResolved, using the style's standard suffixes.
		/// </summary>
		public string GetSuffixResolved(CitationStyle citationStyle)
		{
			if (this._useStandardSuffix && (QuotationType != QuotationType.None))
			{
				var suffix = System.String.Empty;
				if (Index == 0)
				{
					if (Placeholder.StoryRangeType == StoryRangeType.Footnote)
					{
						if (citationStyle.FootnoteRuleSet.StandardSuffixForQuotationType.ContainsKey(QuotationType))
							suffix = citationStyle.FootnoteRuleSet.StandardSuffixForQuotationType[QuotationType];
					}
					else
					{
						if (citationStyle.InTextCitationRuleSet.StandardSuffixForQuotationType.ContainsKey(QuotationType))
							suffix = citationStyle.InTextCitationRuleSet.StandardSuffixForQuotationType[QuotationType];
					}
				}
				return suffix;
			}
			return this._suffix;
		}

		/// <summary>
		/// Clears the flag before replaying so that replayed events are sent, not queued again.
		/// Queued events go out first in, first out; passing false discards them.
		/// </summary>
		public void ResumeEvents(bool raisePendingEvent)
		{
			_isNotificationSuspended = false;

			if (raisePendingEvent)
			{
				while (_pendingEvents.Count > 0)
				{
					OnPropertyChanged(_pendingEvents.Dequeue());
				}
			}
			else
			{
				_pendingEvents.Clear();
			}
		}

		/// <summary>
		/// Calls are not counted: a single ResumeEvents ends suspension however often this was
		/// called.
		/// </summary>
		public void SuspendEvents()
		{
			_isNotificationSuspended = true;
		}

		#endregion
	}
}
