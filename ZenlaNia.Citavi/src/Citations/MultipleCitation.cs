/*
 * Groups the placeholder citations that share one placeholder and renders them as one combined
 * citation. GetTextUnits walks the ranges built by PlaceholderCitationRange.Rangify. For each
 * citation it decides which template elements to suppress and which brackets, prefixes, suffixes
 * and separators to add, then frames the citation's units with a pair of reference bookmarks. Sort
 * reorders the group by the style's sort option and applies that order to the manager's citation
 * lists, the placeholder's entries and the wrapped list. Entries, the ranges and the four
 * name-ambiguity dictionaries are built lazily and cached. The last-name checks report false until
 * IdentifyNameAmbiguity or a name-identity lookup has built their dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Collections;
using ZenlaNia.Drawing;

namespace ZenlaNia.Citavi.Citations;

public class MultipleCitation : ReadOnlyCollection<PlaceholderCitation>
{
	#region Variables

	/// <summary>
	/// Snapshot of the citation order at construction. Sort refills Items but leaves this list
	/// alone, so OriginalIndexOf keeps reporting positions from before sorting.
	/// </summary>
	private ReadOnlyCollection<PlaceholderCitation> _originalPlaceholderCitations;

	private Placeholder _placeholder;
	/// <summary>
	/// Cache behind PlaceholderCitationRanges. It is filled on the first successful read and never
	/// cleared, so later changes to Items or to the printing entries do not reach it.
	/// </summary>
	private IEnumerable<PlaceholderCitationRange> _placeholderCitationRanges;
	private CitationManager _citationManager;
	private CitationType _citationType;
	/// <summary>
	/// Cache behind Entries. It is built once from the items' entries in the order Items had at
	/// that moment and is not rebuilt when Sort later reorders Items.
	/// </summary>
	private PlaceholderEntryCollection _entries;
	/// <summary>
	/// Set by Sort once the group has been handled, so a second Sort call returns at once. While it
	/// is true, GetStartIndexInRuleSetCitationCollection searches for the smallest position instead
	/// of using the first item.
	/// </summary>
	private bool _isSorted;

	/// <summary>
	/// Maps each last name of all distinct persons in all cited references to true when two or more
	/// distinct persons share it. Only IdentifyAllPersonsNameAmbiguity fills it.
	/// </summary>
	private Dictionary<string, bool> _citedPersonLastNameAmbiguityDictionary;
	/// <summary>
	/// Same last-name mapping as the field above, but built only from the first person of each
	/// cited reference, by IdentifyFirstPersonsNameAmbiguity.
	/// </summary>
	private Dictionary<string, bool> _citedFirstPersonLastNameAmbiguityDictionary;
	/// <summary>
	/// For each cited person, the name identities recorded for it and, per identity, the set of
	/// persons it is shared with. It is null until IdentifyAllPersonsNameAmbiguity runs, which
	/// every all-persons lookup below triggers on demand.
	/// </summary>
	private Dictionary<Person, Dictionary<NameIdentity, HashSet<Person>>> _citedPersonsNameIdentitiesDictionary;
	/// <summary>
	/// First-person counterpart of the dictionary above. It is null until
	/// IdentifyFirstPersonsNameAmbiguity runs, which the first-person lookups trigger on demand.
	/// </summary>
	private Dictionary<Person, Dictionary<NameIdentity, HashSet<Person>>> _citedFirstPersonsNameIdentitiesDictionary;
	#endregion

	#region Constructors

	/// <summary>
	/// The base collection wraps the list that is passed in. The "original" collection keeps a copy
	/// of its order at construction.
	/// </summary>
	public MultipleCitation(CitationManager citationManager, IList<PlaceholderCitation> placeholderCitations, CitationType citationType, Placeholder placeholder) : base(placeholderCitations)
	{
		_citationManager = citationManager;
		_citationType = citationType;

		_placeholder = placeholder;

		// ToList makes an independent list. The later Items.Clear and refill in Sort act on the
		// list passed to the base class, so this snapshot keeps the construction order.
		_originalPlaceholderCitations = new ReadOnlyCollection<PlaceholderCitation>(placeholderCitations.ToList());
	}

	#endregion

	#region Properties

	public Placeholder Placeholder
	{
		get { return _placeholder; }
	}

	public IEnumerable<PlaceholderCitationRange> PlaceholderCitationRanges
	{
		get
		{
			// Returns null, not an empty sequence, when there is no placeholder or nothing is
			// printed. These checks run on every read, before the cache is consulted.
			if (Placeholder == null || PrintingEntries == null || PrintingEntries.Count == 0)
				return null;

			// Rangify runs at most once per instance. Its result is stored and handed out on every
			// later read, even if the printing entries change meanwhile.
			return _placeholderCitationRanges ?? (_placeholderCitationRanges = PlaceholderCitationRange.Rangify(this, CitationStyle));
		}
	}

	public CitationManager CitationManager
	{
		get { return _citationManager; }
	}

	public CitationType CitationType
	{
		get { return _citationType; }
	}

	internal CitationStyle CitationStyle
	{
		// Null when the group has no CitationManager; otherwise the manager's current style is
		// read on each access, not stored.
		get { return _citationManager == null ? null : _citationManager.CitationStyle; }
	}

	internal PlaceholderEntryCollection Entries
	{
		get
		{
			// Returns the cached collection once built. A missing placeholder yields null and
			// leaves the cache empty, so a later read retries.
			if (_entries != null)
				return _entries;
			if (Placeholder == null)
				return null;
			_entries = new PlaceholderEntryCollection(Placeholder);

			// One entry per citation, taken in the current item order, so the cached collection
			// mirrors Items as it was on the first read.
			foreach (PlaceholderEntry entry in this.Select(item => item.Entry))
			{
				_entries.Add(entry);
			}

			return _entries;
		}
	}

	public bool IsSorted
	{
		get { return _isSorted; }
	}

	public bool NoBib
	{
		get
		{
			// True only when there is a placeholder, at least one entry, and every entry has NoBib
			// set. An empty group gives false, not the vacuous true that All would give. This uses
			// Entries (all citations), while NoPar uses PrintingEntries.
			if (_placeholder == null)
				return false;
			PlaceholderEntryCollection entries = Entries;
			if (entries == null || entries.Count == 0)
				return false;
			if (entries.Any(entry => entry.NoBib == false))
				return false;
			return true;
		}
	}

	public bool NoPar
	{
		get
		{
			if (_placeholder == null)
				return false;
			// Same rule as NoBib, applied to the placeholder's printing entries. GetTextUnits
			// reads this once as inParagraph, and when true it drops every bracket around the
			// citations.
			PlaceholderEntryCollection entries = PrintingEntries;
			if (entries == null || entries.Count == 0)
				return false;
			if (entries.Any(entry => entry.NoPar == false))
				return false;
			return true;
		}
	}

	internal PlaceholderEntryCollection PrintingEntries
	{
		get
		{
			if (Placeholder == null)
				return null;
			// Asked from the placeholder on each read and not cached, unlike Entries.
			return Placeholder.GetPrintingEntries();
		}
	}

	public ReadOnlyCollection<PlaceholderCitation> PrintingPlaceholderCitations
	{
		get
		{
			if (Count == 0)
				return null;
			// Keeps the items whose BibOnly is false, in current order. The result is null both
			// for an empty group and when every citation is BibOnly; three items of which two are
			// BibOnly give a one-element collection.
			IEnumerable<PlaceholderCitation> result = Items.Where(placeholderCitation => !placeholderCitation.BibOnly);
			if (result != null && result.Count() > 0)
				return new ReadOnlyCollection<PlaceholderCitation>(result.ToList());
			return null;
		}
	}

	// Gets the name identity of a specific person within the cited references
	public NameIdentity GetPersonNameIdentity(Person person)
	{
		// One person may carry several identities. The greatest by NameIdentity's default ordering
		// is returned, and None when the person was not found or has no identity.
		IEnumerable<NameIdentity> nameIdentities = GetPersonNameIdentities(person);

		if (nameIdentities == null || !nameIdentities.Any())
			return NameIdentity.None;

		return nameIdentities.Max(n => n);
	}

	// Gets the name identity of a specific person within the cited references
	public NameIdentity GetPersonNameIdentity(Guid personId)
	{
		// Resolves the id through the Guid overload of GetPersonNameIdentities and picks the
		// greatest identity the same way as the Person overload.
		IEnumerable<NameIdentity> nameIdentities = GetPersonNameIdentities(personId);

		if (nameIdentities == null || !nameIdentities.Any())
			return NameIdentity.None;

		return nameIdentities.Max(n => n);
	}

	// Gets the possible distinct name identities of a specific person within the cited references
	public IEnumerable<NameIdentity> GetPersonNameIdentities(Person person)
	{
		IEnumerable<NameIdentity> emptyIEnumerable = Enumerable.Empty<NameIdentity>();

		if (person == null)
			return emptyIEnumerable;

		// Builds the all-persons dictionaries on first use. After that they are reused as they
		// are; only a direct call to IdentifyAllPersonsNameAmbiguity or IdentifyNameAmbiguity
		// rebuilds them.
		if (_citedPersonsNameIdentitiesDictionary == null)
			IdentifyAllPersonsNameAmbiguity();

		if (!_citedPersonsNameIdentitiesDictionary.Any())
			return emptyIEnumerable;

		// The lookup uses the dictionary's equality for Person, so the argument must equal one of
		// the persons collected from the cited references.
		if (!_citedPersonsNameIdentitiesDictionary.TryGetValue(person, out Dictionary<NameIdentity, HashSet<Person>> persons))
			return emptyIEnumerable;

		// Only the identity keys are returned; the persons behind each identity come from
		// GetNameAmbiguousPersons.
		return persons.Keys.AsEnumerable();
	}

	// Gets the possible distinct name identities of a specific person within the cited references
	public IEnumerable<NameIdentity> GetPersonNameIdentities(Guid personId)
	{
		IEnumerable<NameIdentity> emptyIEnumerable = Enumerable.Empty<NameIdentity>();

		if (personId == Guid.Empty)
			return emptyIEnumerable;

		if (_citedPersonsNameIdentitiesDictionary == null)
			IdentifyAllPersonsNameAmbiguity();

		if (!_citedPersonsNameIdentitiesDictionary.Any())
			return emptyIEnumerable;

		// The id is mapped to the Person key held in the dictionary, and the Person overload does
		// the lookup. An unknown id gives null there, and so an empty sequence.
		Person person = _citedPersonsNameIdentitiesDictionary.Keys.FirstOrDefault(p => p.Id.Equals(personId));

		return GetPersonNameIdentities(person);
	}

	// Get the name identity of a specific cited first person
	public NameIdentity GetFirstPersonNameIdentity(Person person)
	{
		IEnumerable<NameIdentity> nameIdentities = GetFirstPersonNameIdentities(person);

		if (nameIdentities == null || !nameIdentities.Any())
			return NameIdentity.None;

		return nameIdentities.Max(n => n);
	}

	// Get the name identity of a specific cited first person
	public NameIdentity GetFirstPersonNameIdentity(Guid personId)
	{
		// Unlike the sibling Guid methods, this one returns None directly, both for an empty id
		// and when no first persons were collected.
		if (personId == Guid.Empty)
			return NameIdentity.None;

		if (_citedFirstPersonsNameIdentitiesDictionary == null)
			IdentifyFirstPersonsNameAmbiguity();

		if (!_citedFirstPersonsNameIdentitiesDictionary.Any())
			return NameIdentity.None;

		// An id with no matching first person gives null here, and the Person overload turns that
		// into None.
		Person person = _citedFirstPersonsNameIdentitiesDictionary.Keys.FirstOrDefault(p => p.Id.Equals(personId));

		return GetFirstPersonNameIdentity(person);
	}

	// Gets the possible distinct name identities of a specific cited first person
	public IEnumerable<NameIdentity> GetFirstPersonNameIdentities(Person person)
	{
		IEnumerable<NameIdentity> emptyIEnumerable = Enumerable.Empty<NameIdentity>();

		if (person == null)
			return emptyIEnumerable;

		// Builds only the first-person dictionaries; the all-persons ones are left as they are.
		if (_citedFirstPersonsNameIdentitiesDictionary == null)
			IdentifyFirstPersonsNameAmbiguity();

		if (!_citedFirstPersonsNameIdentitiesDictionary.Any())
			return emptyIEnumerable;

		if (!_citedFirstPersonsNameIdentitiesDictionary.TryGetValue(person, out Dictionary<NameIdentity, HashSet<Person>> persons))
			return emptyIEnumerable;

		// Only the identity keys are returned, as in GetPersonNameIdentities.
		return persons.Keys.AsEnumerable();
	}

	// Gets the possible distinct name identities of a specific cited first person
	public IEnumerable<NameIdentity> GetFirstPersonNameIdentities(Guid personId)
	{
		IEnumerable<NameIdentity> emptyIEnumerable = Enumerable.Empty<NameIdentity>();

		if (personId == Guid.Empty)
			return emptyIEnumerable;

		if (_citedFirstPersonsNameIdentitiesDictionary == null)
			IdentifyFirstPersonsNameAmbiguity();

		if (!_citedFirstPersonsNameIdentitiesDictionary.Any())
			return emptyIEnumerable;

		// Resolves the id to the stored first person and delegates; an unknown id ends as an empty
		// sequence.
		Person person = _citedFirstPersonsNameIdentitiesDictionary.Keys.FirstOrDefault(p => p.Id.Equals(personId));

		return GetFirstPersonNameIdentities(person);
	}

	// Gets associated name ambiguous persons to a cited person
	public IEnumerable<Person> GetNameAmbiguousPersons(Person person)
	{
		IEnumerable<Person> emptyPersons = Enumerable.Empty<Person>();

		if (person == null)
			return emptyPersons;

		if (_citedPersonsNameIdentitiesDictionary == null)
			IdentifyAllPersonsNameAmbiguity();

		if (!_citedPersonsNameIdentitiesDictionary.Any())
			return emptyPersons;

		if (!_citedPersonsNameIdentitiesDictionary.TryGetValue(person, out Dictionary<NameIdentity, HashSet<Person>> persons))
			return emptyPersons;

		// Flattens the person sets of every identity recorded for this person. SelectMany keeps
		// duplicates, so a person listed under two identities appears twice.
		return persons.SelectMany(kvp => kvp.Value);
	}

	// Gets distinct name identity ambiguous persons to a cited person
	public IEnumerable<Person> GetNameAmbiguousPersons(Person person, NameIdentity nameIdentity)
	{
		IEnumerable<Person> emptyPersons = Enumerable.Empty<Person>();

		if (person == null)
			return Enumerable.Empty<Person>();

		if (_citedPersonsNameIdentitiesDictionary == null)
			IdentifyAllPersonsNameAmbiguity();

		if (!_citedPersonsNameIdentitiesDictionary.Any())
			return emptyPersons;

		if (!_citedPersonsNameIdentitiesDictionary.TryGetValue(person, out Dictionary<NameIdentity, HashSet<Person>> persons))
			return emptyPersons;

		// Where followed by FirstOrDefault yields the default key/value pair when no identity
		// matches. Its null Value makes the null-conditional chain return null, which the check
		// below turns into the empty sequence.
		IEnumerable<Person> kvp = persons?.Where(kvp => kvp.Key.Equals(nameIdentity)).FirstOrDefault().Value?.AsEnumerable();

		if (kvp == null || !kvp.Any())
			return emptyPersons;

		return kvp;
	}

	// Gets multiple distinct name identities ambiguous persons to a cited person
	public IEnumerable<Person> GetNameAmbiguousPersons(Person person, IEnumerable<NameIdentity> nameIdentities)
	{
		IEnumerable<Person> emptyPersons = Enumerable.Empty<Person>();

		if (person == null)
			return Enumerable.Empty<Person>();

		if (_citedPersonsNameIdentitiesDictionary == null)
			IdentifyAllPersonsNameAmbiguity();

		if (!_citedPersonsNameIdentitiesDictionary.Any())
			return Enumerable.Empty<Person>();

		if (!_citedPersonsNameIdentitiesDictionary.TryGetValue(person, out Dictionary<NameIdentity, HashSet<Person>> persons))
			return emptyPersons;

		// The query is deferred: nameIdentities is searched for each recorded identity only when
		// the result is enumerated. A person listed under several requested identities appears
		// once per identity.
		IEnumerable<Person> kvp = persons?
			.Where(kvp => nameIdentities.Contains(kvp.Key))
			.SelectMany(kvp => kvp.Value);

		// Any runs the deferred query once here, and the caller's enumeration runs it again.
		if (kvp == null || !kvp.Any())
			return emptyPersons;

		return kvp;
	}

	// Gets associated name ambiguous persons to a cited person
	public IEnumerable<Person> GetNameAmbiguousPersons(Guid personId)
	{
		IEnumerable<Person> emptyPersons = Enumerable.Empty<Person>();

		if (personId == Guid.Empty)
			return emptyPersons;

		if (_citedPersonsNameIdentitiesDictionary == null)
			IdentifyAllPersonsNameAmbiguity();

		if (!_citedPersonsNameIdentitiesDictionary.Any())
			return emptyPersons;

		// Maps the id to the stored Person key and reuses the Person overload, so an unknown id
		// ends as an empty sequence.
		Person person = _citedPersonsNameIdentitiesDictionary.Keys.FirstOrDefault(p => p.Id.Equals(personId));

		return GetNameAmbiguousPersons(person);
	}

	// Gets distinct name identity ambiguous persons to a cited person
	public IEnumerable<Person> GetNameAmbiguousPersons(Guid personId, NameIdentity nameIdentity)
	{
		IEnumerable<Person> emptyPersons = Enumerable.Empty<Person>();

		if (personId == Guid.Empty)
			return emptyPersons;

		if (_citedPersonsNameIdentitiesDictionary == null)
			IdentifyAllPersonsNameAmbiguity();

		if (!_citedPersonsNameIdentitiesDictionary.Any())
			return emptyPersons;

		// Id resolution as in the overload above; the single-identity filter is applied by the
		// Person overload.
		Person person = _citedPersonsNameIdentitiesDictionary.Keys.FirstOrDefault(p => p.Id.Equals(personId));

		return GetNameAmbiguousPersons(person, nameIdentity);
	}

	// Gets multiple distinct name identities ambiguous persons to a cited person
	public IEnumerable<Person> GetNameAmbiguousPersons(Guid personId, IEnumerable<NameIdentity> nameIdentities)
	{
		IEnumerable<Person> emptyPersons = Enumerable.Empty<Person>();

		if (personId == Guid.Empty)
			return emptyPersons;

		if (_citedPersonsNameIdentitiesDictionary == null)
			IdentifyAllPersonsNameAmbiguity();

		if (!_citedPersonsNameIdentitiesDictionary.Any())
			return emptyPersons;

		// Id resolution as above; the identity set is applied by the Person overload.
		Person person = _citedPersonsNameIdentitiesDictionary.Keys.FirstOrDefault(p => p.Id.Equals(personId));

		return GetNameAmbiguousPersons(person, nameIdentities);
	}

	// Gets associated name ambiguous persons to a cited person
	public IEnumerable<Person> GetNameIdenticalFirstPersons(Person person)
	{
		IEnumerable<Person> empty = Enumerable.Empty<Person>();

		if (person == null)
			return empty;

		if (_citedFirstPersonsNameIdentitiesDictionary == null)
			IdentifyFirstPersonsNameAmbiguity();

		if (!_citedFirstPersonsNameIdentitiesDictionary.Any())
			return empty;

		if (!_citedFirstPersonsNameIdentitiesDictionary.TryGetValue(person, out Dictionary<NameIdentity, HashSet<Person>> personsList))
			return empty;

		// First-person counterpart of GetNameAmbiguousPersons(Person). It flattens all identity
		// sets and keeps any duplicates.
		return personsList.SelectMany(kvp => kvp.Value);
	}

	// Gets distinct name identity ambiguous persons to a cited person
	public IEnumerable<Person> GetNameIdenticalFirstPersons(Person person, NameIdentity nameIdentity)
	{
		IEnumerable<Person> empty = Enumerable.Empty<Person>();

		if (person == null)
			return Enumerable.Empty<Person>();

		if (_citedFirstPersonsNameIdentitiesDictionary == null)
			IdentifyFirstPersonsNameAmbiguity();

		if (!_citedFirstPersonsNameIdentitiesDictionary.Any())
			return empty;

		if (!_citedFirstPersonsNameIdentitiesDictionary.TryGetValue(person, out Dictionary<NameIdentity, HashSet<Person>> personsList))
			return empty;

		// No matching identity yields a default pair with a null Value, which becomes null here
		// and then an empty sequence.
		IEnumerable<Person> kvp = personsList?.Where(kvp => kvp.Key.Equals(nameIdentity)).FirstOrDefault().Value?.AsEnumerable();

		if (kvp == null || !kvp.Any())
			return empty;

		return kvp;
	}

	// Gets multiple distinct name identities ambiguous persons to a cited person
	public IEnumerable<Person> GetNameIdenticalFirstPersons(Person person, IEnumerable<NameIdentity> nameIdentities)
	{
		IEnumerable<Person> empty = Enumerable.Empty<Person>();

		if (person == null)
			return Enumerable.Empty<Person>();

		if (_citedFirstPersonsNameIdentitiesDictionary == null)
			IdentifyFirstPersonsNameAmbiguity();

		if (!_citedFirstPersonsNameIdentitiesDictionary.Any())
			return Enumerable.Empty<Person>();

		if (!_citedFirstPersonsNameIdentitiesDictionary.TryGetValue(person, out Dictionary<NameIdentity, HashSet<Person>> personsList))
			return empty;

		// Deferred like its all-persons counterpart: nameIdentities is consulted per key when the
		// result is enumerated, and a person can appear once per matching identity.
		IEnumerable<Person> kvp = personsList?
			.Where(kvp => nameIdentities.Contains(kvp.Key))
			.SelectMany(kvp => kvp.Value);

		if (kvp == null || !kvp.Any())
			return empty;

		return kvp;
	}

	// Gets associated name ambiguous persons to a cited person
	public IEnumerable<Person> GetNameIdenticalFirstPersons(Guid personId)
	{
		IEnumerable<Person> empty = Enumerable.Empty<Person>();

		if (personId == Guid.Empty)
			return empty;

		if (_citedFirstPersonsNameIdentitiesDictionary == null)
			IdentifyFirstPersonsNameAmbiguity();

		if (!_citedFirstPersonsNameIdentitiesDictionary.Any())
			return empty;

		// An unknown id resolves to null, and the Person overload then returns an empty sequence.
		Person person = _citedFirstPersonsNameIdentitiesDictionary.Keys.FirstOrDefault(p => p.Id.Equals(personId));

		return GetNameIdenticalFirstPersons(person);
	}

	// Gets distinct name identity ambiguous persons to a cited person
	public IEnumerable<Person> GetNameIdenticalFirstPersons(Guid personId, NameIdentity nameIdentity)
	{
		IEnumerable<Person> empty = Enumerable.Empty<Person>();

		if (personId == Guid.Empty)
			return empty;

		if (_citedFirstPersonsNameIdentitiesDictionary == null)
			IdentifyFirstPersonsNameAmbiguity();

		if (!_citedFirstPersonsNameIdentitiesDictionary.Any())
			return empty;

		// Resolves the id through the first-person keys before filtering by the single identity.
		Person person = _citedFirstPersonsNameIdentitiesDictionary.Keys.FirstOrDefault(p => p.Id.Equals(personId));

		return GetNameIdenticalFirstPersons(person, nameIdentity);
	}

	// Gets multiple distinct name identities ambiguous persons to a cited person
	public IEnumerable<Person> GetNameIdenticalFirstPersons(Guid personId, IEnumerable<NameIdentity> nameIdentities)
	{
		IEnumerable<Person> empty = Enumerable.Empty<Person>();

		if (personId == Guid.Empty)
			return empty;

		if (_citedFirstPersonsNameIdentitiesDictionary == null)
			IdentifyFirstPersonsNameAmbiguity();

		if (!_citedFirstPersonsNameIdentitiesDictionary.Any())
			return empty;

		// Resolves the id through the first-person keys before filtering by the identity set.
		Person person = _citedFirstPersonsNameIdentitiesDictionary.Keys.FirstOrDefault(p => p.Id.Equals(personId));

		return GetNameIdenticalFirstPersons(person, nameIdentities);
	}

	#endregion

	#region Methods

	#region Private Methods
	/// <summary>
	/// Returns where this group starts in the manager's footnote or in-text citation list, chosen
	/// by CitationType, or -1 for any other type or when no position is found.
	/// </summary>
	private int GetStartIndexInRuleSetCitationCollection()
	{
		switch (CitationType)
		{
			case CitationType.Footnote:

				if (_isSorted)
				{
					// After sorting, the first item need not be the earliest in the manager's
					// list, so the smallest position of all items is used. IndexOf gives -1 for an
					// item not in the list, and that -1 then becomes the minimum.
					IEnumerable<int> indexes = this.OfType<FootnoteCitation>().Select(citation => CitationManager.FootnoteCitations.IndexOf(citation));

					if (!indexes.Any())
						return -1;

					return indexes.Min();
				}

				// Before sorting, the first item is taken as the start. Sort calls this before it
				// sets _isSorted, so this branch is the one Sort uses. The as-cast gives null, and
				// so -1, when the first item is not a FootnoteCitation.
				FootnoteCitation firstFootnoteCitation = Items.First() as FootnoteCitation;

				if (firstFootnoteCitation == null)
					return -1;

				return CitationManager.FootnoteCitations.IndexOf(firstFootnoteCitation);

			case CitationType.InText:

				if (_isSorted)
				{
					// In-text counterpart of the sorted branch above: the smallest position among
					// all in-text items.
					IEnumerable<int> indexes = this.OfType<InTextCitation>().Select(citation => CitationManager.InTextCitations.IndexOf(citation));

					if (!indexes.Any())
						return -1;

					return indexes.Min();
				}

				// In-text counterpart: the first item's position, or -1 when it is not an
				// InTextCitation.
				InTextCitation firstInTextCitation = Items.First() as InTextCitation;

				if (firstInTextCitation == null)
					return -1;

				return CitationManager.InTextCitations.IndexOf(firstInTextCitation);
		}
		return -1;
	}

	private int GetStartIndexInPlaceholderCitationCollection()
	{
		// Smallest position of any item in the manager's PlaceholderCitations. One item missing
		// from that list gives -1, so Sort skips reordering that list.
		return this.Select(citation => CitationManager.PlaceholderCitations.IndexOf(citation)).Min();
	}

	/// <summary>
	/// Builds the combined output range by range and citation by citation. Each citation's units go
	/// into a temporary collection framed by an opening and a closing reference bookmark. Between
	/// ranges, a separator chosen from the two ranges' collapsing types is added.
	/// </summary>
	public TextUnitCollection GetTextUnits()
	{
		TextUnitCollection result = new TextUnitCollection();

		// Fallbacks used when the style leaves a separator empty: ", " between consecutive
		// authors, "-" inside collapsed index ranges and "; " between entries. They are cloned
		// before use, so each inserted unit is its own object.
		LiteralTextUnit defaultAuthorSeparator = new LiteralTextUnit(
				text: ", ",
				fontStyle: FontStyle.Italic);

		LiteralTextUnit defaultRangifySeparator = new LiteralTextUnit(
				text: "-",
				fontStyle: FontStyle.Italic);

		LiteralTextUnit defaultYearSepartor = new LiteralTextUnit(
				text: "; ",
				fontStyle: FontStyle.Italic);

		// Decides the separator between two ranges whose collapsing types match none of the
		// explicit pairs at the end of the range loop.
		bool citationStyleIsReferenceNumberStyle = CitationStyle.CitationSystem.Equals(CitationSystem.InTextReferenceNumber);

		// Rangify groups consecutive citations of this multiple citation into ranges. Each range
		// carries one collapsing type, bracketing type and main index.
		List<PlaceholderCitationRange> ranges = PlaceholderCitationRanges.ToList();

		// True when the whole multiple citation is a single range. Together with a one-citation
		// range and no prefix or suffix, it keeps the template's own bracket literals intact.
		bool placeholderCitationRangesIsSingleCitation = ranges.Count == 1;

		// Declared outside both loops. The flags this method uses are cleared at the start of
		// every citation, so one citation's suppressions never reach the next.
		TemplateStructuralElementSuppression elementSuppression = TemplateStructuralElementSuppression.None;
		// Controls how often main index numbers are printed. It is read from the in-text rule set,
		// even for ranges whose citations resolve to the footnote rule set.
		ShowMainIndexNumbersInMultipleCitation showMainIndexNumbersInMultipleCitation = this.CitationStyle.InTextCitationRuleSet.ShowMainIndexNumbersInMultipleCitation;

		// True when the ranges have more than one distinct main index. For example, main indexes
		// 0 and 3 give true, 2 and 3 give true, while 3 and 3 give false.
		bool multipleBibliographyItems = ranges.Select(item => item.MainIndex).Distinct().Count() > 1;

		// Collects each nonzero main index in the order first met. Because an index is added
		// before the missing test below, that test can only be true for main index 0.
		List<int> multipleCitationMainIndexes = new List<int>();

		// When every printing entry has NoPar set, both template literals are suppressed for every
		// citation and no range bracket is ever added.
		bool inParagraph = NoPar;

		for (int iRange = 0; iRange < ranges.Count; iRange++)
		{
			// Neighbouring ranges are null at either end, and their bracketing types then fall
			// back to None. A comparison with the outside of the first or last range therefore
			// treats it as unbracketed.
			PlaceholderCitationRange currentRange = ranges[iRange],
					previousRange = iRange == 0 ? null : ranges[iRange - 1],
					nextRange = iRange == ranges.Count - 1 ? null : ranges[iRange + 1];

			bool currentRangeIsFirstRange = iRange == 0;
			bool currentRangeIsLastRange = iRange == ranges.Count - 1;

			// The range's first citation stands for the whole range: its bracket literals, prefix,
			// suffix and rule-set type are used for every citation in it.
			PlaceholderCitation commonCitation = currentRange.GetFirstCitation();

			PlaceholderCitation firstCitation = currentRange.GetFirstCitation();
			PlaceholderCitation lastCitation = currentRange.GetLastCitation();

			// Bibliography positions of the range's first and last citation, used by the rangify
			// tests. A missing citation counts as main index 0, sub index 0.
			IndexInBibliography firstCitationRangeIndexInBibliography = firstCitation == null ? new IndexInBibliography(0, 0) : firstCitation.CitationManager.BibliographyCitations.IndexInBibliographyOf(firstCitation.Reference);
			IndexInBibliography lastCitationRangeIndexInBibliography = lastCitation == null ? new IndexInBibliography(0, 0) : lastCitation.CitationManager.BibliographyCitations.IndexInBibliographyOf(lastCitation.Reference);

			// When every citation of the range is PersonOnly, the person-name cases leave out the
			// person separator between them.
			bool currentRangeContainsOnlyPersonCitations = currentRange.All(citation => citation.PersonOnly == true);

			TemplateBracketingType currentRangeBracketingType = currentRange.CommonBracketingType,
					nextRangeBracketingType = nextRange == null ? TemplateBracketingType.None : nextRange.CommonBracketingType,
					previousRangeBracketingType = previousRange == null ? TemplateBracketingType.None : previousRange.CommonBracketingType;

			// The first citation's template bracket literals. The range adds these itself, instead
			// of the template, when a prefix or suffix has to sit inside the brackets.
			TextUnitCollection currentRangeOpeningBracket = commonCitation == null ? new TextUnitCollection() : commonCitation.GetTemplateOpeningLiteralTextUnits();
			TextUnitCollection currentRangeClosingBracket = commonCitation == null ? new TextUnitCollection() : commonCitation.GetTemplateClosingLiteralTextUnits();

			// Range-level flags that widen the cases in which the template literals are split
			// between the first and last citation of a group.
			bool commonOpeningLiteralIsOnTemplateLevel = currentRange.CommonOpeningLiteralIsOnTemplateLevel;
			bool commonClosingLiteralIsOnTemplateLevel = currentRange.CommonClosingLiteralIsOnTemplateLevel;

			MultipleCitationCollapsingType currentRangeCollapsingType = currentRange.CollapsingType;

			TextUnitCollection prefix = commonCitation == null ? new TextUnitCollection() : commonCitation.GetPrefixTextUnits();
			// hasPrefix and hasSuffix describe only the range's first citation, yet they gate
			// prefix, suffix and bracket output for every citation of the range.
			bool hasPrefix = prefix.Count() != 0;

			TextUnitCollection suffix = commonCitation == null ? new TextUnitCollection() : commonCitation.GetSuffixTextUnits();
			bool hasSuffix = suffix.Count() != 0;

			// Author and entry separators come from the in-text rule set when the first citation
			// resolves to it, or when the range has no first citation; otherwise they come from
			// the footnote rule set. An empty style value falls back to the defaults above.
			LiteralTextUnit personSeparator, yearSeparator;
			//InText-Style:
			if ((commonCitation == null ? RuleSetType.InTextCitation : commonCitation.RuleSetTypeResolved) == RuleSetType.InTextCitation)
			{
				if (string.IsNullOrEmpty(CitationStyle.InTextCitationRuleSet.MultipleEntryConsecutiveAuthorsSeparator))
				{
					personSeparator = defaultAuthorSeparator.Clone() as LiteralTextUnit;
				}
				else
					personSeparator = new LiteralTextUnit(CitationStyle.InTextCitationRuleSet.MultipleEntryConsecutiveAuthorsSeparator, CitationStyle.InTextCitationRuleSet.MultipleEntryConsecutiveAuthorsSeparatorFontStyle);

				if (string.IsNullOrEmpty(CitationStyle.InTextCitationRuleSet.MultipleEntrySeparator))
				{
					yearSeparator = defaultYearSepartor.Clone() as LiteralTextUnit;
				}
				else
					yearSeparator = new LiteralTextUnit(CitationStyle.InTextCitationRuleSet.MultipleEntrySeparator, CitationStyle.InTextCitationRuleSet.MultipleEntrySeparatorFontStyle);
			}
			//Footnotes:
			else
			{
				if (string.IsNullOrEmpty(CitationStyle.FootnoteRuleSet.MultipleEntryConsecutiveAuthorsSeparator))
				{
					personSeparator = defaultAuthorSeparator.Clone() as LiteralTextUnit;
				}
				else
					personSeparator = new LiteralTextUnit(CitationStyle.FootnoteRuleSet.MultipleEntryConsecutiveAuthorsSeparator, CitationStyle.FootnoteRuleSet.MultipleEntryConsecutiveAuthorsSeparatorFontStyle);

				if (string.IsNullOrEmpty(CitationStyle.FootnoteRuleSet.MultipleEntrySeparator))
				{
					yearSeparator = defaultYearSepartor.Clone() as LiteralTextUnit;
				}
				else
					yearSeparator = new LiteralTextUnit(CitationStyle.FootnoteRuleSet.MultipleEntrySeparator, CitationStyle.FootnoteRuleSet.MultipleEntrySeparatorFontStyle);
			}

			//If there is no Main-Index-Separator, parse an empty Token
			LiteralTextUnit mainIndexSeparator;
			// The main and sub index separators and both rangify separators below are always read
			// from the in-text rule set, whatever rule set the range's citations use.
			if (string.IsNullOrEmpty(CitationStyle.InTextCitationRuleSet.MultipleEntryMainIndexSeparator))
			{
				mainIndexSeparator = new LiteralTextUnit(string.Empty, null);
			}
			else
				mainIndexSeparator = new LiteralTextUnit(CitationStyle.InTextCitationRuleSet.MultipleEntryMainIndexSeparator, CitationStyle.InTextCitationRuleSet.MultipleEntryMainIndexSeparatorFontStyle);

			// Gets the Sub-Index-Separator or parses an empty token if there is none
			LiteralTextUnit subIndexSeparator;
			if (string.IsNullOrEmpty(CitationStyle.InTextCitationRuleSet.MultipleEntrySubIndexSeparator))
			{
				subIndexSeparator = new LiteralTextUnit(string.Empty, null);
			}
			else
				subIndexSeparator = new LiteralTextUnit(CitationStyle.InTextCitationRuleSet.MultipleEntrySubIndexSeparator, CitationStyle.InTextCitationRuleSet.MultipleEntrySubIndexSeparatorFontStyle);

			// Gets the Rangify-Main-Index-Separator-Characters-Separator or parses the default one if there is none
			LiteralTextUnit maiRangeIndexSeparator;
			// The rangify characters go between the first and last number of a collapsed range.
			// With the default, main indexes 3, 4 and 5 print as 3-5.
			if (string.IsNullOrEmpty(CitationStyle.InTextCitationRuleSet.RangifyMainIndexRangeCharacters))
			{
				maiRangeIndexSeparator = defaultRangifySeparator.Clone() as LiteralTextUnit;
			}
			else
				maiRangeIndexSeparator = new LiteralTextUnit(CitationStyle.InTextCitationRuleSet.RangifyMainIndexRangeCharacters, CitationStyle.InTextCitationRuleSet.RangifyMainIndexRangeCharactersFontStyle);

			// Gets the Rangify-Sub-Index-Separator-Characters-Separator or parses the default one if there is none
			LiteralTextUnit subRangeIndexSeparator;
			if (string.IsNullOrEmpty(CitationStyle.InTextCitationRuleSet.RangifySubIndexRangeCharacters))
			{
				subRangeIndexSeparator = defaultRangifySeparator.Clone() as LiteralTextUnit;
			}
			else
				subRangeIndexSeparator = new LiteralTextUnit(CitationStyle.InTextCitationRuleSet.RangifySubIndexRangeCharacters, CitationStyle.InTextCitationRuleSet.RangifySubIndexRangeCharactersFontStyle);

			// Citations are visited in range order. The branches below decide which of them print
			// visible units; each citation that reaches the end of the body still adds its
			// bookmarks.
			for (int iCitation = 0; iCitation < currentRange.Count(); iCitation++)
			{
				TextUnitCollection temporaryTextUnits = new TextUnitCollection();

				PlaceholderCitation currentCitation = currentRange.ElementAt(iCitation);

				if (currentCitation != null && currentCitation.Reference != null)
				{
					// The opening bookmark (flag true) pairs with the closing one (flag false)
					// added after the citation's units, so the reference's text can be located in
					// the output.
					temporaryTextUnits.Add(new BookmarkTextUnit(BookmarkUnitType.ReferenceId, currentCitation.Reference.Id.ToString(), true));
				}

				IndexInBibliography currentCitationIndexInBibliography = currentCitation == null ? new IndexInBibliography(0, 0) : currentCitation.CitationManager.BibliographyCitations.IndexInBibliographyOf(currentCitation.Reference);

				// A main index of 0, which a missing citation also gets, is never recorded. Each
				// other index is recorded once, on its first appearance.
				if (currentCitationIndexInBibliography.MainIndex != 0 && !multipleCitationMainIndexes.Contains(currentCitationIndexInBibliography.MainIndex))
					multipleCitationMainIndexes.Add(currentCitationIndexInBibliography.MainIndex);

				bool isFirstPlaceHolderCitationInRange = iCitation == 0;
				bool isLastPlaceHolderCitationInRange = iCitation == currentRange.Count() - 1;
				bool isInBetweenPlaceholderCitationInRange = iCitation > 0 && iCitation < currentRange.Count() - 1;
				bool isSinglePlaceholderCitationInRange = currentRange.Count() == 1;
				// True only for the very first citation of the first range. Inside a
				// first-citation branch its negation implies iRange > 0, so previousRange is not
				// null there.
				bool isSingleCitationInMultipleCitation = iRange == 0 && iCitation == 0;
				// A nonzero main index was added just above, so this is true only for main index
				// 0. For example, main index 4 is already in the list by now and gives false.
				bool currentBibItemMainIndexIsMissing = !multipleCitationMainIndexes.Contains(currentCitationIndexInBibliography.MainIndex);

				// Clears the per-citation flags that this method may set, so suppressions chosen
				// for the previous citation do not carry over to this one.
				elementSuppression &= ~TemplateStructuralElementSuppression.OpeningLiteralElement;
				elementSuppression &= ~TemplateStructuralElementSuppression.DateTimeClosingLiteralElement;
				elementSuppression &= ~TemplateStructuralElementSuppression.DateTimeOpeningLiteralElement;
				elementSuppression &= ~TemplateStructuralElementSuppression.ClosingLiteralElement;
				elementSuppression &= ~TemplateStructuralElementSuppression.IndexInBibliographyMainIndex;
				elementSuppression &= ~TemplateStructuralElementSuppression.IndexInBibliographySubIndex;
				elementSuppression &= ~TemplateStructuralElementSuppression.PersonFieldElement;
				elementSuppression &= ~TemplateStructuralElementSuppression.DateTimeFieldElement;
				elementSuppression &= ~TemplateStructuralElementSuppression.CitationKeyFieldElement;

				// When the document already places the placeholder inside the same kind of
				// delimiter as the range's bracketing, or inParagraph holds, both template
				// literals are suppressed so no second pair appears.
				if ((Placeholder.IsInsideBrackets && currentRangeBracketingType == TemplateBracketingType.OpeningAndClosingSquareBrackets) ||
						(Placeholder.IsInsideParentheses && currentRangeBracketingType == TemplateBracketingType.OpeningAndClosingParentheses) ||
						(Placeholder.IsInsideSlashes && currentRangeBracketingType == TemplateBracketingType.OpeningAndClosingSlashes) || inParagraph)
				{
					elementSuppression |= TemplateStructuralElementSuppression.OpeningLiteralElement;
					elementSuppression |= TemplateStructuralElementSuppression.ClosingLiteralElement;
				}
				else if (currentRangeBracketingType != TemplateBracketingType.None)
				{
					// The three empty branches keep both template literals for a citation that
					// stands alone, with no prefix or suffix. That is the only citation of the
					// whole multiple citation, a one-citation range whose bracketing differs from
					// both neighbours, or a one-citation range with a single opening parenthesis.
					if (isSinglePlaceholderCitationInRange && placeholderCitationRangesIsSingleCitation &&
							!hasPrefix && !hasSuffix)
					{
						//Do nothing when the rest of the cond. is used
					}
					else if (isSinglePlaceholderCitationInRange &&
							currentRangeBracketingType != previousRangeBracketingType &&
							currentRangeBracketingType != nextRangeBracketingType &&
							!hasPrefix && !hasSuffix)
					{

						//Do nothing when the rest of the cond. is used
					}
					else if (isSinglePlaceholderCitationInRange &&
							currentRangeBracketingType == TemplateBracketingType.OpeningSingleParenthesis &&
							!hasPrefix && !hasSuffix)
					{
						//Do nothing when the rest of the cond. is used
					}
					else if (hasPrefix || hasSuffix || commonOpeningLiteralIsOnTemplateLevel || commonClosingLiteralIsOnTemplateLevel)
					{
						// A bracket group starts here, either at the very first citation or where
						// the bracketing changes, and there is no prefix. The citation keeps its
						// opening literal and loses the closing one, so the pair spans to a later
						// citation.
						if ((currentRangeIsFirstRange && isFirstPlaceHolderCitationInRange && !hasPrefix) ||
								(currentRangeBracketingType != previousRangeBracketingType && isFirstPlaceHolderCitationInRange && !hasPrefix))
						{
							elementSuppression |= TemplateStructuralElementSuppression.ClosingLiteralElement;
						}
						else if (((currentRangeIsFirstRange && isFirstPlaceHolderCitationInRange && hasPrefix && !currentRangeIsLastRange && !hasSuffix) && commonClosingLiteralIsOnTemplateLevel) ||
								((!(currentRangeBracketingType == previousRangeBracketingType) && isFirstPlaceHolderCitationInRange && hasPrefix && !isLastPlaceHolderCitationInRange) && commonClosingLiteralIsOnTemplateLevel) ||
								(isLastPlaceHolderCitationInRange && currentRangeIsLastRange && hasSuffix && commonOpeningLiteralIsOnTemplateLevel) ||
								(!(currentRangeBracketingType == nextRangeBracketingType) && isLastPlaceHolderCitationInRange && hasSuffix && commonOpeningLiteralIsOnTemplateLevel) ||
								(currentRangeIsFirstRange && isFirstPlaceHolderCitationInRange && hasPrefix && hasSuffix && commonOpeningLiteralIsOnTemplateLevel) ||
								isInBetweenPlaceholderCitationInRange ||
								(currentRangeBracketingType == previousRangeBracketingType && isFirstPlaceHolderCitationInRange && !isSinglePlaceholderCitationInRange) ||
								(isLastPlaceHolderCitationInRange && !isSinglePlaceholderCitationInRange && currentRangeBracketingType == nextRangeBracketingType) ||
								(isSinglePlaceholderCitationInRange && currentRangeBracketingType == previousRangeBracketingType && currentRangeBracketingType == nextRangeBracketingType))
						{
							// These cases lie inside a bracket group: between the first and last
							// citation, continuing the previous range's bracketing, handing on to
							// the next range's, or a prefixed or suffixed end for which the range
							// adds the bracket itself. Both literals go.
							elementSuppression |= TemplateStructuralElementSuppression.OpeningLiteralElement;
							elementSuppression |= TemplateStructuralElementSuppression.ClosingLiteralElement;
						}
						else
						{
							// Any other citation here closes a group: only its opening literal is
							// suppressed, so its closing literal ends the pair opened earlier.
							elementSuppression |= TemplateStructuralElementSuppression.OpeningLiteralElement;
						}
					}
				}

				// The collapsing type chosen by Rangify decides how the range's citations are
				// joined. Every case ends by passing elementSuppression to the citation's
				// template.
				switch (currentRangeCollapsingType)
				{
					case MultipleCitationCollapsingType.PersonName:
					case MultipleCitationCollapsingType.PersonNameYear:
						// The range's opening bracket is written here only when a prefix must go
						// inside it, the group starts at this citation, and inParagraph is false.
						// The nested checks skip it for each delimiter kind the document already
						// supplies around the placeholder. The same pattern recurs in the cases
						// below.
						if ((currentRangeBracketingType != TemplateBracketingType.None && currentRangeIsFirstRange && isFirstPlaceHolderCitationInRange && hasPrefix && !inParagraph) ||
								(currentRangeBracketingType != TemplateBracketingType.None && !(currentRangeBracketingType == previousRangeBracketingType) && isFirstPlaceHolderCitationInRange && hasPrefix && !inParagraph))
						{
							if (!Placeholder.IsInsideBrackets || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingSquareBrackets)
							{
								if (!Placeholder.IsInsideParentheses || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingParentheses)
								{
									if (!Placeholder.IsInsideSlashes || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingSlashes)
									{
										temporaryTextUnits.AddRange(currentRangeOpeningBracket.CloneTextUnits());
									}
								}
							}
						}

						// Only the first citation carries the prefix. Later citations get a person
						// separator, unless the range holds only PersonOnly citations, and their
						// person field is suppressed, so the name prints once followed by each
						// citation's remaining elements.
						if (isFirstPlaceHolderCitationInRange)
						{
							if (prefix != null && prefix.Count() != 0)
							{
								temporaryTextUnits.AddRange(prefix.CloneTextUnits());
							}
						}
						else
						{
							if (!currentRangeContainsOnlyPersonCitations)
							{
								temporaryTextUnits.Add(personSeparator.Clone());
							}

							elementSuppression |= TemplateStructuralElementSuppression.PersonFieldElement;
						}

						temporaryTextUnits.AddRange(currentCitation.Template.GetTextUnits(currentCitation, elementSuppression));

						// The suffix follows the last citation only. The closing bracket is then
						// added under the mirror of the opening condition: last citation, a
						// suffix, and the group ending here.
						if (isLastPlaceHolderCitationInRange && hasSuffix && suffix != null && suffix.Count() != 0)
						{
							temporaryTextUnits.AddRange(suffix.CloneTextUnits());
						}

						if ((currentRangeBracketingType != TemplateBracketingType.None && currentRangeIsLastRange && isLastPlaceHolderCitationInRange && hasSuffix && !inParagraph) ||
								(currentRangeBracketingType != TemplateBracketingType.None && !(currentRangeBracketingType == nextRangeBracketingType) && isLastPlaceHolderCitationInRange && hasSuffix && !inParagraph))
						{
							if (!Placeholder.IsInsideBrackets || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingSquareBrackets)
							{
								if (!Placeholder.IsInsideParentheses || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingParentheses)
								{
									if (!Placeholder.IsInsideSlashes || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingSlashes)
									{
										temporaryTextUnits.AddRange(currentRangeClosingBracket.CloneTextUnits());
									}
								}
							}
						}
						break;
					case MultipleCitationCollapsingType.PersonNameWithYearsInParentheses:
						// The date opening literal appears only on the first citation and the date
						// closing literal only on the last. For three citations, the first keeps
						// only the opening, the middle one neither, and the last only the closing,
						// so the group's dates share one pair.
						if (isFirstPlaceHolderCitationInRange)
						{
							if (prefix != null && prefix.Count() != 0)
							{
								temporaryTextUnits.AddRange(prefix.CloneTextUnits());
							}
							elementSuppression |= TemplateStructuralElementSuppression.DateTimeClosingLiteralElement;
						}
						else if (isLastPlaceHolderCitationInRange)
						{
							// The last citation also gets a person separator and a hidden person
							// field, but keeps its date closing literal to end the shared pair.
							temporaryTextUnits.Add(personSeparator.Clone());
							elementSuppression |= TemplateStructuralElementSuppression.PersonFieldElement;
							elementSuppression |= TemplateStructuralElementSuppression.DateTimeOpeningLiteralElement;
						}
						else
						{
							temporaryTextUnits.Add(personSeparator.Clone());
							elementSuppression |= TemplateStructuralElementSuppression.PersonFieldElement;
							elementSuppression |= TemplateStructuralElementSuppression.DateTimeOpeningLiteralElement;
							elementSuppression |= TemplateStructuralElementSuppression.DateTimeClosingLiteralElement;
						}

						temporaryTextUnits.AddRange(currentCitation.Template.GetTextUnits(currentCitation, elementSuppression));

						if (isLastPlaceHolderCitationInRange && hasSuffix && suffix != null && suffix.Count() != 0)
						{
							temporaryTextUnits.AddRange(suffix.CloneTextUnits());
						}
						break;
					case MultipleCitationCollapsingType.MainIndexRange:

						// Rangify switch and threshold. Without a style, rangifying is on and the
						// threshold is 2; a style value of 3 consecutive numbers also gives 2.
						bool rangifyMultipleCitations = CitationStyle == null ? true : CitationStyle.InTextCitationRuleSet.RangifyMainIndexInMultipleCitations;
						int minIndexDiff = CitationStyle == null ? 2 : CitationStyle.InTextCitationRuleSet.RangifyMainIndexMinConsecutiveNumbers - 1;

						// continue skips the closing bookmark and the final AddRange, so the
						// opening bookmark already placed in temporaryTextUnits is dropped with
						// everything else for this citation.
						if (firstCitation == null || lastCitation == null)
							continue;

						// Compares the span between the range's first and last bibliography
						// positions, as IndexInBibliography's subtraction computes it, with the
						// threshold. For example, main indexes 3 to 5 against a threshold of 2
						// qualify.
						bool isCandidateForRangifcation = lastCitationRangeIndexInBibliography - firstCitationRangeIndexInBibliography >= minIndexDiff;

						// A one-citation range prints its own prefix, template units and suffix.
						// It adds range brackets only when a prefix or suffix has to sit inside
						// them.
						if (isSinglePlaceholderCitationInRange)
						{
							if ((currentRangeBracketingType != TemplateBracketingType.None && currentRangeIsFirstRange && hasPrefix && !inParagraph) ||
									(currentRangeBracketingType != TemplateBracketingType.None && !(currentRangeBracketingType == previousRangeBracketingType) && hasPrefix && !inParagraph))
							{
								if (!Placeholder.IsInsideBrackets || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingSquareBrackets)
								{
									if (!Placeholder.IsInsideParentheses || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingParentheses)
									{
										if (!Placeholder.IsInsideSlashes || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingSlashes)
										{
											temporaryTextUnits.AddRange(currentRangeOpeningBracket.CloneTextUnits());
										}
									}
								}
							}

							TextUnitCollection candidatePrefix = currentCitation.GetPrefixTextUnits();
							if (candidatePrefix != null && candidatePrefix.Count() != 0)
							{
								temporaryTextUnits.AddRange(candidatePrefix.CloneTextUnits());
							}

							temporaryTextUnits.AddRange(currentCitation.Template.GetTextUnits(currentCitation, elementSuppression));

							TextUnitCollection candiateSuffix = currentCitation.GetSuffixTextUnits();
							if (candiateSuffix != null && candiateSuffix.Count() != 0)
							{
								temporaryTextUnits.AddRange(candiateSuffix.CloneTextUnits());
							}

							if ((currentRangeBracketingType != TemplateBracketingType.None && currentRangeIsLastRange && hasSuffix && !inParagraph) ||
									(currentRangeBracketingType != TemplateBracketingType.None && !(currentRangeBracketingType == nextRangeBracketingType) && hasSuffix && !inParagraph))
							{
								if (!Placeholder.IsInsideBrackets || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingSquareBrackets)
								{
									if (!Placeholder.IsInsideParentheses || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingParentheses)
									{
										if (!Placeholder.IsInsideSlashes || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingSlashes)
										{
											temporaryTextUnits.AddRange(currentRangeClosingBracket.CloneTextUnits());
										}
									}
								}
							}
						}
						else if (rangifyMultipleCitations && isCandidateForRangifcation)
						{
							// Collapsed range: the first citation prints its number, and the last
							// prints the range separator and its number. Citations in between
							// produce only their bookmarks, so 3, 4, 5 become 3-5.
							if ((currentRangeBracketingType != TemplateBracketingType.None && currentRangeIsFirstRange && isFirstPlaceHolderCitationInRange && hasPrefix && !inParagraph) ||
									(currentRangeBracketingType != TemplateBracketingType.None && !(currentRangeBracketingType == previousRangeBracketingType) && isFirstPlaceHolderCitationInRange && hasPrefix && !inParagraph))
							{
								if (!Placeholder.IsInsideBrackets || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingSquareBrackets)
								{
									if (!Placeholder.IsInsideParentheses || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingParentheses)
									{
										if (!Placeholder.IsInsideSlashes || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingSlashes)
										{
											temporaryTextUnits.AddRange(currentRangeOpeningBracket.CloneTextUnits());
										}
									}
								}
							}

							if (isFirstPlaceHolderCitationInRange && hasPrefix)
							{
								TextUnitCollection currentCitationPrefix = currentCitation.GetPrefixTextUnits();
								if (currentCitationPrefix != null && currentCitationPrefix.Count() != 0)
								{
									temporaryTextUnits.AddRange(currentCitationPrefix.CloneTextUnits());
								}
							}

							// Neither of the two branches below matches a middle citation, so
							// nothing visible is added for it.
							if (isFirstPlaceHolderCitationInRange)
							{
								temporaryTextUnits.AddRange(currentCitation.Template.GetTextUnits(currentCitation, elementSuppression));
							}
							else if (isLastPlaceHolderCitationInRange)
							{
								temporaryTextUnits.Add(maiRangeIndexSeparator.Clone());
								temporaryTextUnits.AddRange(currentCitation.Template.GetTextUnits(currentCitation, elementSuppression));
							}

							if (isLastPlaceHolderCitationInRange && hasSuffix)
							{
								TextUnitCollection appendSuffix = currentCitation.GetSuffixTextUnits();
								if (appendSuffix != null && appendSuffix.Count() != 0)
								{
									temporaryTextUnits.AddRange(appendSuffix.CloneTextUnits());
								}
							}

							if ((currentRangeBracketingType != TemplateBracketingType.None && currentRangeIsLastRange && isLastPlaceHolderCitationInRange && hasSuffix && !inParagraph) ||
									(currentRangeBracketingType != TemplateBracketingType.None && !(currentRangeBracketingType == nextRangeBracketingType) && isLastPlaceHolderCitationInRange && hasSuffix && !inParagraph))
							{
								if (!Placeholder.IsInsideBrackets || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingSquareBrackets)
								{
									if (!Placeholder.IsInsideParentheses || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingParentheses)
									{
										if (!Placeholder.IsInsideSlashes || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingSlashes)
										{
											temporaryTextUnits.AddRange(currentRangeClosingBracket.CloneTextUnits());
										}
									}
								}
							}
						}
						else if (!rangifyMultipleCitations || (rangifyMultipleCitations && !isCandidateForRangifcation))
						{
							// Uncollapsed list: every citation prints its number, joined by the
							// main index separator, with the prefix before the first and the
							// suffix after the last.
							if ((currentRangeBracketingType != TemplateBracketingType.None && currentRangeIsFirstRange && isFirstPlaceHolderCitationInRange && hasPrefix && !inParagraph) ||
									(currentRangeBracketingType != TemplateBracketingType.None && !(currentRangeBracketingType == previousRangeBracketingType) && isFirstPlaceHolderCitationInRange && hasPrefix && !inParagraph))
							{
								if (!Placeholder.IsInsideBrackets || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingSquareBrackets)
								{
									if (!Placeholder.IsInsideParentheses || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingParentheses)
									{
										if (!Placeholder.IsInsideSlashes || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingSlashes)
										{
											temporaryTextUnits.AddRange(currentRangeOpeningBracket.CloneTextUnits());
										}
									}
								}
							}

							if (!isFirstPlaceHolderCitationInRange)
							{
								temporaryTextUnits.Add(mainIndexSeparator.Clone());
							}

							if (isFirstPlaceHolderCitationInRange && hasPrefix)
							{
								TextUnitCollection currentCitationPrefix = currentCitation.GetPrefixTextUnits();

								if (currentCitationPrefix != null && currentCitationPrefix.Count() != 0)
								{
									temporaryTextUnits.AddRange(currentCitationPrefix.CloneTextUnits());
								}
							}

							temporaryTextUnits.AddRange(currentCitation.Template.GetTextUnits(currentCitation, elementSuppression));

							if (isLastPlaceHolderCitationInRange && hasSuffix)
							{
								TextUnitCollection candidateSuffix = currentCitation.GetSuffixTextUnits();
								if (candidateSuffix != null && candidateSuffix.Count() != 0)
								{
									temporaryTextUnits.AddRange(candidateSuffix.CloneTextUnits());
								}
							}

							if ((currentRangeBracketingType != TemplateBracketingType.None && currentRangeIsLastRange && isLastPlaceHolderCitationInRange && hasSuffix && !inParagraph) ||
									(currentRangeBracketingType != TemplateBracketingType.None && !(nextRangeBracketingType == currentRangeBracketingType) && isLastPlaceHolderCitationInRange && hasSuffix && !inParagraph))
							{
								if (!Placeholder.IsInsideBrackets || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingSquareBrackets)
								{
									if (!Placeholder.IsInsideParentheses || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingParentheses)
									{
										if (!Placeholder.IsInsideSlashes || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingSlashes)
										{
											temporaryTextUnits.AddRange(currentRangeClosingBracket.CloneTextUnits());
										}
									}
								}
							}
						}
						break;
					case MultipleCitationCollapsingType.SubIndexRange:
						// Same switch and threshold logic as the main-index case, applied to sub
						// indexes; without a style the threshold is again 2.
						bool rangifySubIndices = CitationStyle == null ? true : CitationStyle.InTextCitationRuleSet.RangifySubIndexInMultipleCitations;
						int minSubIndexDiff = CitationStyle == null ? 2 : CitationStyle.InTextCitationRuleSet.RangifySubIndexMinConsecutiveNumbers - 1;

						if (firstCitation == null || lastCitation == null)
							continue;

						// Bibliography entry matched to the range's first citation. Its merged
						// references give the size of the full sub-index set.
						BibliographyCitation firstCitationBibliographyCitation = firstCitation.CorrespondingBibliographyCitation;

						bool subIndicesMeetRangifyCondition = lastCitationRangeIndexInBibliography - firstCitationRangeIndexInBibliography >= minSubIndexDiff;
						bool citationStyleSuppressesCompleteRanges = CitationStyle.InTextCitationRuleSet.SuppressSubIndexNumbersOnFullRange;

						// True when the range runs from sub index 1 to the last merged reference,
						// for example sub indexes 1 to 3 of an entry that merges three references.
						// A missing bibliography citation gives false.
						bool firstCitationIsFirstSubIndex = firstCitationRangeIndexInBibliography.SubIndex == 1 && firstCitationBibliographyCitation != null && lastCitationRangeIndexInBibliography.SubIndex == firstCitationBibliographyCitation.MergedReferences.Count;

						if (isSinglePlaceholderCitationInRange)
						{
							// Besides the usual cases, a prefixed single citation in a later range
							// also gets the opening bracket when its opening literal is not on
							// template level.
							if ((currentRangeBracketingType != TemplateBracketingType.None && currentRangeIsFirstRange && hasPrefix && !inParagraph) ||
									(currentRangeBracketingType != TemplateBracketingType.None && hasPrefix && !currentRangeIsFirstRange && !commonOpeningLiteralIsOnTemplateLevel && !inParagraph) ||
									(currentRangeBracketingType != TemplateBracketingType.None && !(currentRangeBracketingType == previousRangeBracketingType) && hasPrefix && !inParagraph))
							{
								if (!Placeholder.IsInsideBrackets || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingSquareBrackets)
								{
									if (!Placeholder.IsInsideParentheses || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingParentheses)
									{
										if (!Placeholder.IsInsideSlashes || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingSlashes)
										{
											temporaryTextUnits.AddRange(currentRangeOpeningBracket.CloneTextUnits());
										}
									}
								}
							}

							TextUnitCollection currentCitationPrefix = currentCitation.GetPrefixTextUnits();
							if (currentCitationPrefix != null && currentCitationPrefix.Count() != 0)
							{
								temporaryTextUnits.AddRange(currentCitationPrefix.CloneTextUnits());
							}

							// With Once, or with OnceOnlyWhenAllReferencesAreOfSingleMainIndex
							// while all ranges share one main index, a lone citation with a
							// nonzero main index is printed without that index.
							if (
									(showMainIndexNumbersInMultipleCitation == ShowMainIndexNumbersInMultipleCitation.Once && !currentBibItemMainIndexIsMissing) ||
									(showMainIndexNumbersInMultipleCitation == ShowMainIndexNumbersInMultipleCitation.OnceOnlyWhenAllReferencesAreOfSingleMainIndex && !multipleBibliographyItems && !currentBibItemMainIndexIsMissing))
							{
								elementSuppression |= TemplateStructuralElementSuppression.IndexInBibliographyMainIndex;
							}

							temporaryTextUnits.AddRange(currentCitation.Template.GetTextUnits(currentCitation, elementSuppression));

							TextUnitCollection currentCitationSuffix = currentCitation.GetSuffixTextUnits();
							if (currentCitationSuffix != null && currentCitationSuffix.Count() != 0)
							{
								temporaryTextUnits.AddRange(currentCitationSuffix.CloneTextUnits());
							}

							if ((currentRangeBracketingType != TemplateBracketingType.None && currentRangeIsLastRange && hasSuffix && !inParagraph) ||
									(currentRangeBracketingType != TemplateBracketingType.None && !(currentRangeBracketingType == nextRangeBracketingType) && hasSuffix && !inParagraph))
							{
								if (!Placeholder.IsInsideBrackets || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingSquareBrackets)
								{
									if (!Placeholder.IsInsideParentheses || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingParentheses)
									{
										if (!Placeholder.IsInsideSlashes || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingSlashes)
										{
											temporaryTextUnits.AddRange(currentRangeClosingBracket.CloneTextUnits());
										}
									}
								}
							}
						}
						else if (firstCitationIsFirstSubIndex && citationStyleSuppressesCompleteRanges)
						{
							// When the style suppresses sub indexes on a full range, the first
							// citation stands for the whole range with its sub index hidden. The
							// other citations output only their bookmarks.
							if (isFirstPlaceHolderCitationInRange)
							{
								// If the earlier bracket logic removed this citation's closing
								// literal, but no suffix, paragraph mode or same-bracketed next
								// range will close the group, the literal is restored so the
								// single printed citation closes its own pair.
								if (elementSuppression.HasFlag(TemplateStructuralElementSuppression.ClosingLiteralElement) &&
										!hasSuffix && !inParagraph && (currentRangeIsLastRange || currentRangeBracketingType != nextRangeBracketingType))
								{
									elementSuppression &= ~TemplateStructuralElementSuppression.ClosingLiteralElement;
								}

								if ((currentRangeBracketingType != TemplateBracketingType.None && currentRangeIsFirstRange && hasPrefix && !inParagraph) ||
										(currentRangeBracketingType != TemplateBracketingType.None && !(currentRangeBracketingType == previousRangeBracketingType) && hasPrefix && !inParagraph))
								{
									if (!Placeholder.IsInsideBrackets || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingSquareBrackets)
									{
										if (!Placeholder.IsInsideParentheses || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingParentheses)
										{
											if (!Placeholder.IsInsideSlashes || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingSlashes)
											{
												temporaryTextUnits.AddRange(currentRangeOpeningBracket.CloneTextUnits());
											}
										}
									}
								}

								if (hasPrefix)
								{
									TextUnitCollection currentCitationPrefix = currentCitation.GetPrefixTextUnits();
									if (currentCitationPrefix != null && currentCitationPrefix.Count() != 0)
									{
										temporaryTextUnits.AddRange(currentCitationPrefix.CloneTextUnits());
									}
								}

								elementSuppression |= TemplateStructuralElementSuppression.IndexInBibliographySubIndex;
								temporaryTextUnits.AddRange(currentCitation.Template.GetTextUnits(currentCitation, elementSuppression));

								if (hasSuffix)
								{
									TextUnitCollection appendSuffix = currentCitation.GetSuffixTextUnits();
									if (appendSuffix != null && appendSuffix.Count() != 0)
									{
										temporaryTextUnits.AddRange(appendSuffix.CloneTextUnits());
									}
								}

								if ((currentRangeBracketingType != TemplateBracketingType.None && currentRangeIsLastRange && hasSuffix && !inParagraph) ||
										(currentRangeBracketingType != TemplateBracketingType.None && !(currentRangeBracketingType == nextRangeBracketingType) && hasSuffix && !inParagraph))
								{
									if (!Placeholder.IsInsideBrackets || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingSquareBrackets)
									{
										if (!Placeholder.IsInsideParentheses || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingParentheses)
										{
											if (!Placeholder.IsInsideSlashes || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingSlashes)
											{
												temporaryTextUnits.AddRange(currentRangeClosingBracket.CloneTextUnits());
											}
										}
									}
								}
							}
						}
						else if (rangifySubIndices && subIndicesMeetRangifyCondition)
						{
							// Rangified sub indexes: the first citation prints its number, and the
							// last prints the sub range separator and its number. Citations in
							// between add only bookmarks.
							if ((currentRangeBracketingType != TemplateBracketingType.None && currentRangeIsFirstRange && isFirstPlaceHolderCitationInRange && hasPrefix && !inParagraph) ||
									(currentRangeBracketingType != TemplateBracketingType.None && !(currentRangeBracketingType == previousRangeBracketingType) && isFirstPlaceHolderCitationInRange && hasPrefix && !inParagraph))
							{
								if (!Placeholder.IsInsideBrackets || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingSquareBrackets)
								{
									if (!Placeholder.IsInsideParentheses || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingParentheses)
									{
										if (!Placeholder.IsInsideSlashes || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingSlashes)
										{
											temporaryTextUnits.AddRange(currentRangeOpeningBracket.CloneTextUnits());
										}
									}
								}
							}

							if (isFirstPlaceHolderCitationInRange && hasPrefix)
							{
								TextUnitCollection currentCitationPrefix = currentCitation.GetPrefixTextUnits();
								if (currentCitationPrefix != null && currentCitationPrefix.Count() != 0)
								{
									temporaryTextUnits.AddRange(currentCitationPrefix.CloneTextUnits());
								}
							}

							if (isFirstPlaceHolderCitationInRange)
							{
								// The first citation hides its main index unless the style says
								// Always, or says OnceOnlyWhenAllReferencesAreOfSingleMainIndex
								// with several main indexes present. It also needs the previous
								// range to share the main index. Main 2 sub 1-3 followed by main 2
								// sub 5-7 thus prints the second range's start without the 2.
								if (showMainIndexNumbersInMultipleCitation != ShowMainIndexNumbersInMultipleCitation.Always)
								{
									if (!(showMainIndexNumbersInMultipleCitation == ShowMainIndexNumbersInMultipleCitation.OnceOnlyWhenAllReferencesAreOfSingleMainIndex && multipleBibliographyItems))
									{
										if (!isSingleCitationInMultipleCitation && previousRange.MainIndex == currentRange.MainIndex)
											elementSuppression |= TemplateStructuralElementSuppression.IndexInBibliographyMainIndex;
									}
								}

								temporaryTextUnits.AddRange(currentCitation.Template.GetTextUnits(currentCitation, elementSuppression));
							}
							else if (isLastPlaceHolderCitationInRange)
							{
								temporaryTextUnits.Add(subRangeIndexSeparator.Clone());

								// The last citation hides its main index under the same style
								// conditions, whatever the previous range was, so the part after
								// the separator shows only the sub index.
								if (showMainIndexNumbersInMultipleCitation != ShowMainIndexNumbersInMultipleCitation.Always)
								{
									if (!(showMainIndexNumbersInMultipleCitation == ShowMainIndexNumbersInMultipleCitation.OnceOnlyWhenAllReferencesAreOfSingleMainIndex && multipleBibliographyItems))
										elementSuppression |= TemplateStructuralElementSuppression.IndexInBibliographyMainIndex;
								}

								temporaryTextUnits.AddRange(currentCitation.Template.GetTextUnits(currentCitation, elementSuppression));
							}

							if (isLastPlaceHolderCitationInRange && hasSuffix)
							{
								TextUnitCollection appendSuffix = currentCitation.GetSuffixTextUnits();
								if (appendSuffix != null && appendSuffix.Count() != 0)
								{
									temporaryTextUnits.AddRange(appendSuffix.CloneTextUnits());
								}
							}

							if ((currentRangeBracketingType != TemplateBracketingType.None && currentRangeIsLastRange && hasSuffix && !inParagraph) ||
									(currentRangeBracketingType != TemplateBracketingType.None && !(currentRangeBracketingType == nextRangeBracketingType) && hasSuffix && !inParagraph))
							{
								if (!Placeholder.IsInsideBrackets || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingSquareBrackets)
								{
									if (!Placeholder.IsInsideParentheses || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingParentheses)
									{
										if (!Placeholder.IsInsideSlashes || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingSlashes)
										{
											temporaryTextUnits.AddRange(currentRangeClosingBracket.CloneTextUnits());
										}
									}
								}
							}
						}
						else if (!rangifySubIndices || (rangifySubIndices && !subIndicesMeetRangifyCondition))
						{
							// Uncollapsed sub indexes: every citation prints, joined by the sub
							// index separator, with the prefix before the first and the suffix
							// after the last.
							if ((currentRangeBracketingType != TemplateBracketingType.None && currentRangeIsFirstRange && isFirstPlaceHolderCitationInRange && hasPrefix && !inParagraph) ||
									(currentRangeBracketingType != TemplateBracketingType.None && !(currentRangeBracketingType == previousRangeBracketingType) && isFirstPlaceHolderCitationInRange && hasPrefix && !inParagraph))
							{
								if (!Placeholder.IsInsideBrackets || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingSquareBrackets)
								{
									if (!Placeholder.IsInsideParentheses || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingParentheses)
									{
										if (!Placeholder.IsInsideSlashes || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingSlashes)
										{
											temporaryTextUnits.AddRange(currentRangeOpeningBracket.CloneTextUnits());
										}
									}
								}
							}

							if (!isFirstPlaceHolderCitationInRange)
							{
								temporaryTextUnits.Add(subIndexSeparator.Clone());
							}

							if (isFirstPlaceHolderCitationInRange && hasPrefix)
							{
								TextUnitCollection currentCitationPrefix = currentCitation.GetPrefixTextUnits();
								if (currentCitationPrefix != null && currentCitationPrefix.Count() != 0)
								{
									temporaryTextUnits.AddRange(currentCitationPrefix.CloneTextUnits());
								}
							}

							// The main index is hidden unless the style says Always or
							// AlwaysButOncePerRange, this is the first citation under Once, or
							// OnceOnlyWhenAllReferencesAreOfSingleMainIndex meets several main
							// indexes. Under Once, main 2 with sub 1, 3, 5 keeps the 2 only on the
							// first.
							if (showMainIndexNumbersInMultipleCitation != ShowMainIndexNumbersInMultipleCitation.Always && showMainIndexNumbersInMultipleCitation != ShowMainIndexNumbersInMultipleCitation.AlwaysButOncePerRange && !(showMainIndexNumbersInMultipleCitation == ShowMainIndexNumbersInMultipleCitation.Once && isFirstPlaceHolderCitationInRange == true))
							{
								if (!(showMainIndexNumbersInMultipleCitation == ShowMainIndexNumbersInMultipleCitation.OnceOnlyWhenAllReferencesAreOfSingleMainIndex && multipleBibliographyItems))
								{
									elementSuppression |= TemplateStructuralElementSuppression.IndexInBibliographyMainIndex;
								}
							}

							temporaryTextUnits.AddRange(currentCitation.Template.GetTextUnits(currentCitation, elementSuppression));

							if (isLastPlaceHolderCitationInRange && hasSuffix)
							{
								TextUnitCollection appendSuffix = currentCitation.GetSuffixTextUnits();
								if (appendSuffix != null && appendSuffix.Count() != 0)
								{
									temporaryTextUnits.AddRange(appendSuffix.CloneTextUnits());
								}
							}

							if ((currentRangeBracketingType != TemplateBracketingType.None && currentRangeIsLastRange && isLastPlaceHolderCitationInRange && hasSuffix && !inParagraph) ||
									(currentRangeBracketingType != TemplateBracketingType.None && !(currentRangeBracketingType == nextRangeBracketingType) && isLastPlaceHolderCitationInRange && hasSuffix && !inParagraph))
							{
								if (!Placeholder.IsInsideBrackets || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingSquareBrackets)
								{
									if (!Placeholder.IsInsideParentheses || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingParentheses)
									{
										if (!Placeholder.IsInsideSlashes || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingSlashes)
										{
											temporaryTextUnits.AddRange(currentRangeClosingBracket.CloneTextUnits());
										}
									}
								}
							}
						}
						break;
					case MultipleCitationCollapsingType.SubIndexCluster:

						if (firstCitation == null || lastCitation == null)
							continue;

						BibliographyCitation firstClusteredCitationBibliographyCitation = firstCitation.CorrespondingBibliographyCitation;
						// Reads the same style setting as citationStyleSuppressesCompleteRanges in
						// the sub-range case.
						bool citationStyleIsClusteringCitationKeys = CitationStyle.InTextCitationRuleSet.SuppressSubIndexNumbersOnFullRange;
						// A cluster qualifies when the range holds exactly as many citations as
						// its bibliography entry merges references, for example three citations
						// for an entry merging three.
						bool citationClusterMeetsClusterCondition = firstClusteredCitationBibliographyCitation != null && firstClusteredCitationBibliographyCitation.MergedReferences.Count == currentRange.Count();

						if (isSinglePlaceholderCitationInRange)
						{
							if ((currentRangeBracketingType != TemplateBracketingType.None && currentRangeIsFirstRange && hasPrefix && !inParagraph) ||
									(currentRangeBracketingType != TemplateBracketingType.None && !(currentRangeBracketingType == previousRangeBracketingType) && hasPrefix && !inParagraph))
							{
								if (!Placeholder.IsInsideBrackets || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingSquareBrackets)
								{
									if (!Placeholder.IsInsideParentheses || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingParentheses)
									{
										if (!Placeholder.IsInsideSlashes || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingSlashes)
										{
											temporaryTextUnits.AddRange(currentRangeOpeningBracket.CloneTextUnits());
										}
									}
								}
							}

							TextUnitCollection currentCitationPrefix = currentCitation.GetPrefixTextUnits();
							if (currentCitationPrefix != null && currentCitationPrefix.Count() != 0)
							{
								temporaryTextUnits.AddRange(currentCitationPrefix.CloneTextUnits());
							}

							// Same rule as the single sub-range citation: under Once, or the
							// single-main-index variant with one main index, a nonzero main index
							// is hidden.
							if (
									(showMainIndexNumbersInMultipleCitation == ShowMainIndexNumbersInMultipleCitation.Once && !currentBibItemMainIndexIsMissing) ||
									(showMainIndexNumbersInMultipleCitation == ShowMainIndexNumbersInMultipleCitation.OnceOnlyWhenAllReferencesAreOfSingleMainIndex && !multipleBibliographyItems && !currentBibItemMainIndexIsMissing))
							{
								elementSuppression |= TemplateStructuralElementSuppression.IndexInBibliographyMainIndex;
							}

							temporaryTextUnits.AddRange(currentCitation.Template.GetTextUnits(currentCitation, elementSuppression));

							TextUnitCollection currentCitationSuffix = currentCitation.GetSuffixTextUnits();
							if (currentCitationSuffix != null && currentCitationSuffix.Count() != 0)
							{
								temporaryTextUnits.AddRange(currentCitationSuffix.CloneTextUnits());
							}

							if ((currentRangeBracketingType != TemplateBracketingType.None && currentRangeIsLastRange && hasSuffix && !inParagraph) ||
									(currentRangeBracketingType != TemplateBracketingType.None && !(currentRangeBracketingType == nextRangeBracketingType) && hasSuffix && !inParagraph))
							{
								if (!Placeholder.IsInsideBrackets || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingSquareBrackets)
								{
									if (!Placeholder.IsInsideParentheses || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingParentheses)
									{
										if (!Placeholder.IsInsideSlashes || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingSlashes)
										{
											temporaryTextUnits.AddRange(currentRangeClosingBracket.CloneTextUnits());
										}
									}
								}
							}
						}
						else if (citationStyleIsClusteringCitationKeys && citationClusterMeetsClusterCondition)
						{
							// A qualifying cluster prints only its first citation, with the sub
							// index hidden; the rest add only bookmarks. The closing-literal
							// restore follows the same rule as the full sub-range case.
							if (isFirstPlaceHolderCitationInRange)
							{
								if (elementSuppression.HasFlag(TemplateStructuralElementSuppression.ClosingLiteralElement) &&
										!hasSuffix && !inParagraph && (currentRangeIsLastRange || currentRangeBracketingType != nextRangeBracketingType))
								{
									elementSuppression &= ~TemplateStructuralElementSuppression.ClosingLiteralElement;
								}

								if ((currentRangeBracketingType != TemplateBracketingType.None && currentRangeIsFirstRange && hasPrefix && !inParagraph) ||
										(currentRangeBracketingType != TemplateBracketingType.None && !(currentRangeBracketingType == previousRangeBracketingType) && hasPrefix && !inParagraph))
								{
									if (!Placeholder.IsInsideBrackets || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingSquareBrackets)
									{
										if (!Placeholder.IsInsideParentheses || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingParentheses)
										{
											if (!Placeholder.IsInsideSlashes || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingSlashes)
											{
												temporaryTextUnits.AddRange(currentRangeOpeningBracket.CloneTextUnits());
											}
										}
									}
								}

								if (hasPrefix)
								{
									TextUnitCollection currentCitationPrefix = currentCitation.GetPrefixTextUnits();
									if (currentCitationPrefix != null && currentCitationPrefix.Count() != 0)
									{
										temporaryTextUnits.AddRange(currentCitationPrefix.CloneTextUnits());
									}
								}

								elementSuppression |= TemplateStructuralElementSuppression.IndexInBibliographySubIndex;
								temporaryTextUnits.AddRange(currentCitation.Template.GetTextUnits(currentCitation, elementSuppression));

								if (hasSuffix)
								{
									TextUnitCollection appendSuffix = currentCitation.GetSuffixTextUnits();
									if (appendSuffix != null && appendSuffix.Count() != 0)
									{
										temporaryTextUnits.AddRange(appendSuffix.CloneTextUnits());
									}
								}

								if ((currentRangeBracketingType != TemplateBracketingType.None && currentRangeIsLastRange && hasSuffix && !inParagraph) ||
										(currentRangeBracketingType != TemplateBracketingType.None && !(currentRangeBracketingType == nextRangeBracketingType) && hasSuffix && !inParagraph))
								{
									if (!Placeholder.IsInsideBrackets || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingSquareBrackets)
									{
										if (!Placeholder.IsInsideParentheses || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingParentheses)
										{
											if (!Placeholder.IsInsideSlashes || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingSlashes)
											{
												temporaryTextUnits.AddRange(currentRangeClosingBracket.CloneTextUnits());
											}
										}
									}
								}
							}
						}
						else
						{
							// Unlike the other cases, this opening bracket is added for the
							// group's first citation whether or not there is a prefix.
							if ((currentRangeBracketingType != TemplateBracketingType.None && currentRangeIsFirstRange && isFirstPlaceHolderCitationInRange && !inParagraph) ||
									(currentRangeBracketingType != TemplateBracketingType.None && !(currentRangeBracketingType == previousRangeBracketingType) && isFirstPlaceHolderCitationInRange && !inParagraph))
							{
								if (!Placeholder.IsInsideBrackets || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingSquareBrackets)
								{
									if (!Placeholder.IsInsideParentheses || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingParentheses)
									{
										if (!Placeholder.IsInsideSlashes || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingSlashes)
										{
											temporaryTextUnits.AddRange(currentRangeOpeningBracket.CloneTextUnits());
										}
									}
								}
							}

							if (!isFirstPlaceHolderCitationInRange)
							{
								temporaryTextUnits.Add(subIndexSeparator.Clone());
							}

							if (isFirstPlaceHolderCitationInRange && hasPrefix)
							{
								TextUnitCollection currentCitationPrefix = currentCitation.GetPrefixTextUnits();
								if (currentCitationPrefix != null && currentCitationPrefix.Count() != 0)
								{
									temporaryTextUnits.AddRange(currentCitationPrefix.CloneTextUnits());
								}
							}

							// Main index visibility follows the same rule as the uncollapsed
							// sub-index list above.
							if (showMainIndexNumbersInMultipleCitation != ShowMainIndexNumbersInMultipleCitation.Always && showMainIndexNumbersInMultipleCitation != ShowMainIndexNumbersInMultipleCitation.AlwaysButOncePerRange && !(showMainIndexNumbersInMultipleCitation == ShowMainIndexNumbersInMultipleCitation.Once && isFirstPlaceHolderCitationInRange == true))
							{
								if (!(showMainIndexNumbersInMultipleCitation == ShowMainIndexNumbersInMultipleCitation.OnceOnlyWhenAllReferencesAreOfSingleMainIndex && multipleBibliographyItems))
								{
									elementSuppression |= TemplateStructuralElementSuppression.IndexInBibliographyMainIndex;
								}
							}

							temporaryTextUnits.AddRange(currentCitation.Template.GetTextUnits(currentCitation, elementSuppression));

							if (isLastPlaceHolderCitationInRange && hasSuffix)
							{
								TextUnitCollection appendSuffix = currentCitation.GetSuffixTextUnits();
								if (appendSuffix != null && appendSuffix.Count() != 0)
								{
									temporaryTextUnits.AddRange(appendSuffix.CloneTextUnits());
								}
							}

							if ((currentRangeBracketingType != TemplateBracketingType.None && currentRangeIsLastRange && isLastPlaceHolderCitationInRange && hasSuffix && !inParagraph) ||
									(currentRangeBracketingType != TemplateBracketingType.None && !(currentRangeBracketingType == nextRangeBracketingType) && isLastPlaceHolderCitationInRange && hasSuffix && !inParagraph))
							{
								if (!Placeholder.IsInsideBrackets || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingSquareBrackets)
								{
									if (!Placeholder.IsInsideParentheses || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingParentheses)
									{
										if (!Placeholder.IsInsideSlashes || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingSlashes)
										{
											temporaryTextUnits.AddRange(currentRangeClosingBracket.CloneTextUnits());
										}
									}
								}
							}
						}
						break;
					case MultipleCitationCollapsingType.None:
					case MultipleCitationCollapsingType.CitationKeySuffixRange:
					default: //none
					{
						// The third and fourth alternatives can also add the opening bracket to
						// citations after the first: with a single opening parenthesis, or when a
						// prefix exists and the closing literal is not on template level.
						if ((currentRangeBracketingType != TemplateBracketingType.None && currentRangeIsFirstRange && isFirstPlaceHolderCitationInRange && hasPrefix && !inParagraph) ||
								(currentRangeBracketingType != TemplateBracketingType.None && !(currentRangeBracketingType == previousRangeBracketingType) && isFirstPlaceHolderCitationInRange && hasPrefix && !inParagraph) ||
								(currentRangeBracketingType == TemplateBracketingType.OpeningSingleParenthesis && hasPrefix && !inParagraph) ||
								(currentRangeBracketingType != TemplateBracketingType.None && hasPrefix && !inParagraph && !commonClosingLiteralIsOnTemplateLevel))
						{
							if (!Placeholder.IsInsideBrackets || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingSquareBrackets)
							{
								if (!Placeholder.IsInsideParentheses || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingParentheses)
								{
									if (!Placeholder.IsInsideSlashes || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingSlashes)
									{
										temporaryTextUnits.AddRange(currentRangeOpeningBracket.CloneTextUnits());
									}
								}
							}
						}

						// Every citation after the first is preceded by the entry separator, and
						// each prints its own prefix and suffix, not only the range ends.
						if (!isFirstPlaceHolderCitationInRange)
						{
							temporaryTextUnits.Add(yearSeparator.Clone());
						}

						TextUnitCollection currentCitationPrefix = currentCitation.GetPrefixTextUnits();
						if (currentCitationPrefix != null && currentCitationPrefix.Count() != 0)
						{
							temporaryTextUnits.AddRange(currentCitationPrefix.CloneTextUnits());
						}

						temporaryTextUnits.AddRange(currentCitation.Template.GetTextUnits(currentCitation, elementSuppression));

						TextUnitCollection currentCitationSuffix = currentCitation.GetSuffixTextUnits();
						if (currentCitationSuffix != null && currentCitationSuffix.Count() != 0)
						{
							temporaryTextUnits.AddRange(currentCitationSuffix.CloneTextUnits());
						}

						if ((currentRangeBracketingType != TemplateBracketingType.None && currentRangeIsLastRange && isLastPlaceHolderCitationInRange && hasSuffix && !inParagraph) ||
								(currentRangeBracketingType != TemplateBracketingType.None && !(currentRangeBracketingType == nextRangeBracketingType) && isLastPlaceHolderCitationInRange && hasSuffix && !inParagraph))
						{
							if (!Placeholder.IsInsideBrackets || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingSquareBrackets)
							{
								if (!Placeholder.IsInsideParentheses || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingParentheses)
								{
									if (!Placeholder.IsInsideSlashes || currentRangeBracketingType != TemplateBracketingType.OpeningAndClosingSlashes)
									{
										temporaryTextUnits.AddRange(currentRangeClosingBracket.CloneTextUnits());
									}
								}
							}
						}
						break;
					}
				}
				// Closing bookmark for the one opened before the citation's units. A citation left
				// through continue never reaches this point.
				if (currentCitation != null && currentCitation.Reference != null)
				{
					temporaryTextUnits.Add(new BookmarkTextUnit(BookmarkUnitType.ReferenceId, currentCitation.Reference.Id.ToString(), false));
				}
				// Only now does the citation's output join the result, so a skipped citation
				// leaves no trace in it.
				result.AddRange(temporaryTextUnits);
			}


			// Adding separator elements between placeholder citation ranges

			//Last range wont need any seperator, because there is nothing behind
			if (!currentRangeIsLastRange)
			{
				// Between two index-number ranges that pair a main-index range with another
				// main-index, sub-index-range or cluster range, the main index separator is used.
				if ((currentRange.CollapsingType == MultipleCitationCollapsingType.MainIndexRange && nextRange.CollapsingType == MultipleCitationCollapsingType.MainIndexRange) ||
						(currentRange.CollapsingType == MultipleCitationCollapsingType.MainIndexRange && nextRange.CollapsingType == MultipleCitationCollapsingType.SubIndexRange) ||
						(currentRange.CollapsingType == MultipleCitationCollapsingType.SubIndexRange && nextRange.CollapsingType == MultipleCitationCollapsingType.MainIndexRange) ||
						(currentRange.CollapsingType == MultipleCitationCollapsingType.MainIndexRange && nextRange.CollapsingType == MultipleCitationCollapsingType.SubIndexCluster ||
						currentRange.CollapsingType == MultipleCitationCollapsingType.SubIndexCluster && nextRange.CollapsingType == MultipleCitationCollapsingType.MainIndexRange))
				{
					result.Add(mainIndexSeparator.Clone());
				}
				else if ((currentRange.CollapsingType == MultipleCitationCollapsingType.SubIndexRange && nextRange.CollapsingType == MultipleCitationCollapsingType.SubIndexRange) ||
								(currentRange.CollapsingType == MultipleCitationCollapsingType.SubIndexCluster && nextRange.CollapsingType == MultipleCitationCollapsingType.SubIndexCluster) ||
								(currentRange.CollapsingType == MultipleCitationCollapsingType.SubIndexRange && nextRange.CollapsingType == MultipleCitationCollapsingType.SubIndexCluster ||
								currentRange.CollapsingType == MultipleCitationCollapsingType.SubIndexCluster && nextRange.CollapsingType == MultipleCitationCollapsingType.SubIndexRange))
				{
					//When range 1 has subindex 1 and range 2 subindex 2, use literal ", " to separate them
					if (currentRange.MainIndex == nextRange.MainIndex)
					{
						result.Add(subIndexSeparator.Clone());
					}
					else // When range 1 has subindex 1 and range 2 has also subindex 1, use literal "; " to separate them
					{
						result.Add(mainIndexSeparator.Clone());
					}
				}
				else if ((currentRange.CollapsingType == MultipleCitationCollapsingType.PersonName && nextRange.CollapsingType == MultipleCitationCollapsingType.PersonName) ||
								(currentRange.CollapsingType == MultipleCitationCollapsingType.PersonName && nextRange.CollapsingType == MultipleCitationCollapsingType.None) ||
								(currentRange.CollapsingType == MultipleCitationCollapsingType.PersonName && nextRange.CollapsingType == MultipleCitationCollapsingType.PersonNameYear) ||
								(currentRange.CollapsingType == MultipleCitationCollapsingType.None && nextRange.CollapsingType == MultipleCitationCollapsingType.PersonName || currentRange.CollapsingType == MultipleCitationCollapsingType.PersonNameYear))
				{
					// Ranges involving person-name collapsing are separated by the entry
					// separator.
					result.Add(yearSeparator.Clone());
				}
				else if (citationStyleIsReferenceNumberStyle)
				{
					// Remaining combinations: reference-number styles use the main index
					// separator, and all other styles use the entry separator.
					result.Add(mainIndexSeparator.Clone());
				}
				else
				{
					result.Add(yearSeparator.Clone());
				}
			}
		}

		return result;
	}

	/// <summary>
	/// Builds both sets of dictionaries eagerly. IsCitedPersonLastNameAmbiguous and
	/// IsFirstCitedPersonLastnameAmbiguous never build them, so they report only false until this
	/// or a lookup method has run.
	/// </summary>
	internal void IdentifyNameAmbiguity()
	{
		// Identifies all person name ambiguity
		IdentifyAllPersonsNameAmbiguity();

		// Identifies all first person name ambiguity
		IdentifyFirstPersonsNameAmbiguity();
	}

	/// <summary>
	/// Rebuilds the all-persons last-name map and identity dictionary from the current items.
	/// IdentifyNameAmbiguity calls it, and so do the all-persons lookups when their dictionary is
	/// still null.
	/// </summary>
	internal void IdentifyAllPersonsNameAmbiguity()
	{
		// Flattens the non-null persons of every citation's reference, removes duplicates by
		// Person equality and orders by last name. The query is deferred and runs once for each of
		// its two consumers below.
		IOrderedEnumerable<Person> allPersons = this.Select(citation => new { citation })
			.Where(a => a.citation.Reference != null && a.citation.Reference.AuthorsOrEditorsOrOrganizations != null && a.citation.Reference.AuthorsOrEditorsOrOrganizations.Any())
			.SelectMany(a => a.citation.Reference.AuthorsOrEditorsOrOrganizations, (citation, person) => new { citation, person })
			.Where(a => a.person != null)
			.Select(a => a.person)
			.Distinct()
			.OrderBy(item => item.LastName);

		// Groups the distinct persons by last name. Two different persons with the same last-name
		// string mark it true, while one person cited in three references gives false, because
		// Distinct already removed the repeats.
		_citedPersonLastNameAmbiguityDictionary =
			allPersons
			.GroupBy(person => person.LastName)
			.Select(g => new { LastName = g.Key, IsAmbiguous = g.Count() > 1 })
			.ToDictionary(g => g.LastName, g => g.IsAmbiguous);

		// A fresh dictionary replaces any earlier one, so a repeated call rebuilds from the
		// current items rather than adding to old results.
		_citedPersonsNameIdentitiesDictionary = new Dictionary<Person, Dictionary<NameIdentity, HashSet<Person>>>();

		// The manager fills the dictionary from the collected persons. It is passed by ref, so the
		// manager may also replace it.
		CitationManager.PopulatePersonNameIdentitiesDictionary(allPersons, ref _citedPersonsNameIdentitiesDictionary);
	}

	/// <summary>
	/// First-person counterpart of IdentifyAllPersonsNameAmbiguity, used by IdentifyNameAmbiguity
	/// and by the first-person lookups on demand.
	/// </summary>
	internal void IdentifyFirstPersonsNameAmbiguity()
	{
		// Takes only the first person of each reference that has a non-null one, removes
		// duplicates and orders by Id. Persons after the first never enter these dictionaries.
		var firstPersons = this.Where(citation => citation.Reference != null && citation.Reference.AuthorsOrEditorsOrOrganizations != null && citation.Reference.AuthorsOrEditorsOrOrganizations.Any() && citation.Reference.AuthorsOrEditorsOrOrganizations.FirstOrDefault() != null)
			.Select(citation => citation.Reference.AuthorsOrEditorsOrOrganizations.First())
			.Distinct()
			.OrderBy(item => item.Id);

		_citedFirstPersonLastNameAmbiguityDictionary =
			firstPersons
			.GroupBy(person => person.LastName)
			.Select(g => new { g.Key, IsAmbiguous = g.Count() > 1 })
			.ToDictionary(g => g.Key, g => g.IsAmbiguous);

		_citedFirstPersonsNameIdentitiesDictionary = new Dictionary<Person, Dictionary<NameIdentity, HashSet<Person>>>();

		CitationManager.PopulatePersonNameIdentitiesDictionary(firstPersons, ref _citedFirstPersonsNameIdentitiesDictionary);
	}

	/// <summary>
	/// Answers from the prebuilt map only: unknown names, and every name while the map is empty or
	/// not built, give false.
	/// </summary>
	public bool IsCitedPersonLastNameAmbiguous(string lastName)
	{
		if (_citedPersonLastNameAmbiguityDictionary == null || !_citedPersonLastNameAmbiguityDictionary.Any())
			return false;

		bool result;

		// The map uses the default string comparer, so the match is exact and case-sensitive.
		if (_citedPersonLastNameAmbiguityDictionary.TryGetValue(lastName, out result))
			return result;

		return false;
	}

	/// <summary>
	/// First-person counterpart with the same rules: false until the map is built, and exact
	/// case-sensitive matching.
	/// </summary>
	public bool IsFirstCitedPersonLastnameAmbiguous(string lastName)
	{
		if (_citedFirstPersonLastNameAmbiguityDictionary == null || !_citedFirstPersonLastNameAmbiguityDictionary.Any())
			return false;

		bool result;

		if (_citedFirstPersonLastNameAmbiguityDictionary.TryGetValue(lastName, out result))
			return result;

		return false;
	}

	/// <summary>
	/// Position in the construction-time snapshot, unaffected by Sort, or -1 for a citation that
	/// was never part of the group.
	/// </summary>
	public int OriginalIndexOf(PlaceholderCitation citation)
	{
		if (!_originalPlaceholderCitations.Contains(citation))
			return -1;
		return _originalPlaceholderCitations.IndexOf(citation);
	}

	/// <summary>
	/// Returns only the citation's own units, without the brackets, separators and bookmarks
	/// GetTextUnits adds around it, or null for a citation outside the group.
	/// </summary>
	public TextUnitCollection GetTextUnitsOf(PlaceholderCitation citation)
	{
		if (!Contains(citation))
			return null;
		return citation.GetTextUnits();
	}

	/// <summary>
	/// Renders the whole combined citation again on every call; nothing is cached.
	/// </summary>
	public override string ToString()
	{
		TextUnitCollection tokens = GetTextUnits();

		if (tokens == null || tokens.Count == 0)
			return string.Empty;

		return tokens.ToString();
	}

	/// <summary>
	/// Orders the group by the style's sort option and applies that order to the manager's lists,
	/// the placeholder's entries and Items. It runs at most once per group; groups of fewer than
	/// two citations are left as they are.
	/// </summary>
	internal void Sort(CitationStyle citationStyle)
	{
		//Nothing to sort or sorting not needed (eg. there is only one placeholdercitation -> the placeholder will still exist)
		if (Count < 2)
			return;

		// A group already handled returns at once, so the manager lists are reordered at most once
		// for it.
		if (_isSorted)
			return;

		//creating a copy of the internal collection
		List<PlaceholderCitation> citations = Items.ToList();
		switch (CitationType)
		{
			#region CitationType.Footnote

			case CitationType.Footnote:
				CitationStyleSortOption citationStyleSortOption = CitationStyle.FootnoteRuleSet.SortOption;
				switch (citationStyleSortOption)
				{
					// Order of appearance changes nothing but marks the group sorted, so later
					// calls return early.
					case CitationStyleSortOption.OrderOfAppearance:
						_isSorted = true;
						return;
					// Unknown sort options fall through to author, ascending year, then title.
					case CitationStyleSortOption.AuthorThenYearAscendingThenTitle:
					default:
						citations.Sort(CitationComparer.AuthorYearTitleAscending);
						break;
					case CitationStyleSortOption.AuthorThenYearDescendingThenTitle:
						citations.Sort(CitationComparer.AuthorYearTitleDescending);
						break;
					case CitationStyleSortOption.FirstAuthorOnlyThenYearAscendingThenTitle:
						citations.Sort(CitationComparer.FirstAuthorOnlyThenYearAscendingThenTitle);
						break;
					case CitationStyleSortOption.FirstAuthorOnlyThenYearDescendingThenTitle:
						citations.Sort(CitationComparer.FirstAuthorOnlyThenYearDescendingThenTitle);
						break;
					case CitationStyleSortOption.Custom:
						List<PropertySortDescriptor<Reference>> propertyDescriptors = CitationStyle.FootnoteRuleSet.SortCustomProperties;
						// Custom sorting without any property descriptors is treated like order of
						// appearance: marked sorted, nothing moved.
						if (propertyDescriptors == null || !propertyDescriptors.Any())
						{
							_isSorted = true;
							return;
						}
						CitationComparer comparer = new CitationComparer(propertyDescriptors);
						citations.Sort(comparer);
						break;
					case CitationStyleSortOption.CustomSortMacro:
						// An exception from the style's custom sorting is reported through
						// telemetry. Processing then continues with whatever order citations has
						// at that point.
						try
						{
							citations.Sort(CitationStyle.FootnoteRuleSet.CustomSorting);
						}
						catch (Exception exp)
						{
							Telemetry.TrackException(exp);
						}
						break;
					case CitationStyleSortOption.IndexInBibliography:
						// Orders by each reference's position in the bibliography, using
						// IndexInBibliography.CompareTo.
						Comparer<Citation> indexInBibliographyComparer = Comparer<Citation>.Create((x, y) => CitationManager.BibliographyCitations.IndexInBibliographyOf(x.Reference).CompareTo(CitationManager.BibliographyCitations.IndexInBibliographyOf(y.Reference)));
						citations.Sort(indexInBibliographyComparer);
						break;
				}
				// Ranks citations by their position in the sorted copy. IndexOf is a linear
				// search, so each comparison scans the copy.
				Comparer<PlaceholderCitation> placeholderCitationComparer = Comparer<PlaceholderCitation>
					.Create((x, y) => citations.IndexOf(x).CompareTo(citations.IndexOf(y)));
				int contiguousStartIndex = GetStartIndexInRuleSetCitationCollection();
				// Sorts the Count entries that start at the group's start index in the manager's
				// footnote list. The bound keeps that span inside the list: with 10 footnote
				// citations and 3 in this group, the start may be at most 7, and -1 skips the
				// sort.
				if (contiguousStartIndex >= 0 && contiguousStartIndex <= (CitationManager.FootnoteCitations.Count - Count))
					CitationManager.FootnoteCitations.InnerList.Sort(contiguousStartIndex, Count,
							placeholderCitationComparer);
				contiguousStartIndex = GetStartIndexInPlaceholderCitationCollection();
				// Same bounded span sort in the manager's PlaceholderCitations. A missing member
				// makes the start -1, and this list is then left alone.
				if (contiguousStartIndex >= 0 && contiguousStartIndex <= (CitationManager.PlaceholderCitations.Count - Count))
					CitationManager.PlaceholderCitations.InnerList.Sort(contiguousStartIndex, Count,
							placeholderCitationComparer);
				// Entries whose citation cannot be found compare as equal to any other entry, so
				// they take no part in the ordering.
				Comparer<PlaceholderEntry> placeholderEntryComparer = Comparer<PlaceholderEntry>.Create((x, y) =>
				{
					PlaceholderCitation xCitation = x.GetCitation();
					PlaceholderCitation yCitation = y.GetCitation();
					if (xCitation == null || yCitation == null)
						return 0;
					return citations.IndexOf(xCitation).CompareTo(citations.IndexOf(yCitation));
				});
				// The placeholder's own entries now follow the sorted order too.
				Placeholder.SortEntries(placeholderEntryComparer);
				// Items is the list given to the constructor, so clearing and refilling it
				// reorders the caller's list as well; _originalPlaceholderCitations keeps the old
				// order.
				Items.Clear();
				foreach (PlaceholderCitation citation in citations)
				{
					Items.Add(citation);
				}
				_isSorted = true;
				break;

			#endregion

			#region CitationType.InText

			// Mirrors the footnote case, reading the in-text rule set and sorting the manager's
			// in-text citation list instead of the footnote list.
			case CitationType.InText:
				citationStyleSortOption = CitationStyle.InTextCitationRuleSet.SortOption;
				switch (citationStyleSortOption)
				{
					case CitationStyleSortOption.OrderOfAppearance:
						_isSorted = true;
						return;
					case CitationStyleSortOption.AuthorThenYearAscendingThenTitle:
					default:
						citations.Sort(CitationComparer.AuthorYearTitleAscending);
						break;
					case CitationStyleSortOption.AuthorThenYearDescendingThenTitle:
						citations.Sort(CitationComparer.AuthorYearTitleDescending);
						break;
					case CitationStyleSortOption.FirstAuthorOnlyThenYearAscendingThenTitle:
						citations.Sort(CitationComparer.FirstAuthorOnlyThenYearAscendingThenTitle);
						break;
					case CitationStyleSortOption.FirstAuthorOnlyThenYearDescendingThenTitle:
						citations.Sort(CitationComparer.FirstAuthorOnlyThenYearDescendingThenTitle);
						break;
					case CitationStyleSortOption.Custom:
						List<PropertySortDescriptor<Reference>> propertyDescriptors = CitationStyle.InTextCitationRuleSet.SortCustomProperties;
						// As for footnotes, custom sorting without descriptors marks the group
						// sorted and moves nothing.
						if (propertyDescriptors == null || !propertyDescriptors.Any())
						{
							_isSorted = true;
							return;
						}
						CitationComparer comparer = new CitationComparer(propertyDescriptors);
						citations.Sort(comparer);
						break;
					case CitationStyleSortOption.CustomSortMacro:
						// Failures of the in-text custom sorting are reported and skipped just
						// like the footnote ones.
						try
						{
							citations.Sort(CitationStyle.InTextCitationRuleSet.CustomSorting);
						}
						catch (Exception exp)
						{
							Telemetry.TrackException(exp);
						}
						break;
					case CitationStyleSortOption.IndexInBibliography:
						Comparer<Citation> indexInBibliographyComparer = Comparer<Citation>
							.Create((x, y) => CitationManager.BibliographyCitations.IndexInBibliographyOf(x.Reference).CompareTo(CitationManager.BibliographyCitations.IndexInBibliographyOf(y.Reference)));
						citations.Sort(indexInBibliographyComparer);
						break;
				}
				Comparer<PlaceholderCitation> citationComparer = Comparer<PlaceholderCitation>
					.Create((x, y) => citations.IndexOf(x).CompareTo(citations.IndexOf(y)));
				int startIndex = GetStartIndexInRuleSetCitationCollection();
				// Bounded span sort as in the footnote case, applied to the manager's in-text
				// list.
				if (startIndex >= 0 && startIndex <= (CitationManager.InTextCitations.Count - Count))
					CitationManager.InTextCitations.InnerList.Sort(startIndex, Count,
							citationComparer);
				startIndex = GetStartIndexInPlaceholderCitationCollection();
				if (startIndex >= 0 && startIndex <= (CitationManager.PlaceholderCitations.Count - Count))
					CitationManager.PlaceholderCitations.InnerList.Sort(startIndex, Count,
							citationComparer);
				// Same entry ordering as for footnotes; entries without a citation compare as
				// equal.
				Comparer<PlaceholderEntry> entryComparer = Comparer<PlaceholderEntry>.Create((x, y) =>
				{
					PlaceholderCitation xCitation = x.GetCitation();
					PlaceholderCitation yCitation = y.GetCitation();
					if (xCitation == null || yCitation == null)
						return 0;
					return citations.IndexOf(xCitation).CompareTo(citations.IndexOf(yCitation));
				});
				Placeholder.SortEntries(entryComparer);
				Items.Clear();
				foreach (PlaceholderCitation citation in citations)
				{
					Items.Add(citation);
				}
				_isSorted = true;
				break;

			#endregion

			// Bibliography groups are not reordered and _isSorted stays false, so a later call
			// runs the switch again.
			case CitationType.Bibliography:
			default:
				break;
		}
	}
	#endregion

	#endregion
}
