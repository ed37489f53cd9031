/*
 * Models a person or organization in a project. Its values live in a separate data object, and
 * properties expose them while cleaning input, checking that names are unique, rekeying the
 * project's person collection and raising change notifications. The formatted full name is the
 * key. Each name-part setter validates the would-be name, moves the key with ChangeKey, marks the
 * cached FullName stale, and only then stores and notifies. References and series titles load
 * lazily from project caches once the person is bound. XML reading, data contract members and
 * multi-user updates write the data object directly and skip some or all of that pipeline.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Newtonsoft.Json;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Persistence;
using ZenlaNia.Citavi.Serialization;
using ZenlaNia.Collections;
using ZenlaNia.Globalization;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi
{
    /// <summary>
    /// Entity keyed by its formatted full name within Project.Persons. The IResortAfterItemChange
    /// implementation lets sorted views skip re-sorting for changes that cannot affect the order.
    /// </summary>
    [DataContract]
    public sealed class Person : CitaviKeyedEntity, ICitaviKeyedEntity<Person>, IProjectEntity<Person>, IResortAfterItemChange<Person>
    {
        #region Fields

        // ReSharper disable once InconsistentNaming
        internal PersonData _valueData;

        /// <summary>
        /// Per-instance cache of the references list. It is created on first access, but only while
        /// the person is bound; unbound persons get a throwaway collection instead.
        /// </summary>
        [NonSerialized]
        internal KeyedEntityReferenceCollection<Person> _references;

        /// <summary>
        /// Parsed form of the reserved-data XML string held in _valueData. The ReservedData getter
        /// fills it, and ReplaceContentByEditItem clears it so replaced data is parsed again.
        /// </summary>
        [NonSerialized]
        internal XmlDocument _reservedData;

        /// <summary>
        /// Cache of the series-title list, built like _references but from the project's
        /// series-title cache. SetProject passes the new project on to it.
        /// </summary>
        [NonSerialized]
        internal PersonSeriesTitleCollection _seriesTitles;

        /// <summary>
        /// Older typed change event. It is raised after the standard notification through
        /// Environment.SendEvent and is cleared by ReleaseEvents.
        /// </summary>
        [Obsolete("Use standard PropertyChanged event from INotifyPropertyChanged. This event will be removed in a future version.")]
        [field: NonSerialized]
        public event PropertyChangedEventHandler<Person> LegacyPropertyChanged;

        /// <summary>
        /// Characters treated as hyphens when first and middle names are broken into initials.
        /// Names joined by any of these dashes are handled like names with a plain hyphen.
        /// </summary>
        static readonly char[] _firstMiddleNameHyphenChars = { '\u2010', '-', '\u2011', '\u2013', '\u2014' };

        /// <summary>
        /// Builds a regex once, on first use. It matches optional whitespace, a captured run of one
        /// or more of the hyphen characters, then optional whitespace. GetInitials replaces each
        /// match with the captured run, so "Jean - Paul" becomes "Jean-Paul".
        /// </summary>
        static readonly Lazy<string> _removeSpacesAroundHyphenCharsPattern = new Lazy<string>(() =>
        {
            var patternBuilder = new StringBuilder();
            patternBuilder.Append("\\s*([");

            foreach (char hyphenChar in _firstMiddleNameHyphenChars)
            {
                patternBuilder.Append(StringUtility.GetUnicodeEscapeSequence(hyphenChar));
            }

            patternBuilder.Append("]+)\\s*");
            return patternBuilder.ToString();
        });

        #endregion
        #region Methods

        /// <summary>
        /// When track is set, the modification stamp and change tracking are updated before the
        /// suspension check. Edits made while notifications are suspended are therefore still
        /// recorded; only the events are withheld.
        /// </summary>
        private void OnPropertyChanged(CitaviPropertyChangedEventArgs e, bool track)
        {
            if (track)
            {
                UpdateModificationInfo();
                TrackModification(e);
            }

            // Returning here skips both the standard and the legacy event, not just one of them.
            if (IsPropertyChangeNotificationSuspended) return;

            RaisePropertyChanged(e);

            // The legacy event receives converted args and is dispatched through
            // Environment.SendEvent instead of being invoked inline.
            if (LegacyPropertyChanged != null)
            {
                var legacyArgs = e.ToLegacy<Person>();
                Environment.SendEvent((_ => LegacyPropertyChanged(this, legacyArgs)));
            }

        }

        /// <summary>
        /// Shortcut used by the property setters: a tracked change with no collection or
        /// nested-property trigger.
        /// </summary>
        private void OnPropertyChanged(PersonPropertyDescriptor property, object oldValue)
        {
            OnPropertyChanged(property, oldValue, null, null, true);
        }

        /// <summary>
        /// The event's property name is the descriptor's PropertyEnum text, or an empty string when
        /// the descriptor or its enum is null.
        /// </summary>
        private void OnPropertyChanged(PersonPropertyDescriptor property, object oldValue, ICollectionChangedEventArgs collectionChangedTrigger, IPropertyChangedEventArgs propertyChangedTrigger, bool track)
        {
            var e = new CitaviPropertyChangedEventArgs(property?.PropertyEnum?.ToString() ?? string.Empty, property, oldValue, collectionChangedTrigger, propertyChangedTrigger);

            OnPropertyChanged(e, track);
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The short constructors fill missing name parts with empty strings and pass 0 as the Sex.
        /// The main constructor guesses a sex from the first name only when the value it receives
        /// equals Sex.None.
        /// </summary>
        public Person(Project project)
            : this(project, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 0)
        {
        }

        public Person(Project project, string lastName)
            : this(project, lastName, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 0)
        {
        }

        /// <summary>
        /// With 0 as the last argument, this call resolves to the overload taking middle name,
        /// prefix, suffix and Sex. The abbreviation therefore ends up empty.
        /// </summary>
        public Person(Project project, string lastName, string firstName)
            : this(project, lastName, firstName, string.Empty, string.Empty, string.Empty, 0)
        {
        }

        public Person(Project project, string lastName, string firstName, Sex sex)
            : this(project, lastName, firstName, string.Empty, string.Empty, string.Empty, string.Empty, sex)
        {
        }

        public Person(Project project, string lastName, string firstName, string middleName, string prefix, string suffix)
            : this(project, lastName, firstName, middleName, string.Empty, prefix, suffix, 0)
        {
        }

        public Person(Project project, string lastName, string firstName, string middleName, string abbreviation, string prefix, string suffix)
            : this(project, lastName, firstName, middleName, abbreviation, prefix, suffix, 0)
        {
        }

        public Person(Project project, string lastName, string firstName, string middleName, string prefix, string suffix, Sex sex)
            : this(project, lastName, firstName, middleName, string.Empty, prefix, suffix, sex)
        {
        }

        /// <summary>
        /// Cached result of FormatFullName. It is valid only while _updateFullName is false.
        /// </summary>
        [NonSerialized] private string _fullName = string.Empty;

        /// <summary>
        /// Dirty flag for _fullName. It is set by every name-part change, XML load, merge, edit
        /// replacement and multi-user update, and by OnDeserializing.
        /// </summary>
        [NonSerialized]
        // ReSharper disable once InconsistentNaming
        internal bool _updateFullName = true;

        /// <summary>
        /// Cleans each part with its descriptor but calls neither Validate nor ChangeKey, so name
        /// uniqueness is not checked during construction.
        /// </summary>
        public Person(Project project, string lastName, string firstName, string middleName, string abbreviation, string prefix, string suffix, Sex sex)
            : base(project)
        {
            _valueData = new PersonData(this)
            {
                LastName = PersonPropertyDescriptor.LastName.Clean(lastName),
                FirstName = PersonPropertyDescriptor.FirstName.Clean(firstName)
            };

            // Determine sex by FirstName.
            if (sex == Sex.None)
            {
                // An explicit sex always wins. With Sex.None, a non-blank first name is used to
                // guess one through PersonTextParser; a blank first name leaves the data object's
                // default.
                if (!string.IsNullOrWhiteSpace(_valueData.FirstName))
                {
                    _valueData.Sex = PersonTextParser.GetSexFromFirstName(_valueData.FirstName);
                }
            }
            else
            {
                _valueData.Sex = sex;
            }

            _valueData.MiddleName = PersonPropertyDescriptor.MiddleName.Clean(middleName);
            _valueData.Prefix = PersonPropertyDescriptor.Prefix.Clean(prefix);
            _valueData.Suffix = PersonPropertyDescriptor.Suffix.Clean(suffix);
            _valueData.Abbreviation = PersonPropertyDescriptor.Abbreviation.Clean(abbreviation);
        }

        /// <summary>
        /// Creates an empty person with a given or freshly generated id. The name parts are filled
        /// later, for example by ReadXml.
        /// </summary>
        internal Person(Project project, Guid id, bool createNewId)
            : base(project, id, createNewId)
        {
            _valueData = new PersonData(this);
        }

        /// <summary>
        /// Constructor chosen by Json.NET. It keeps the supplied id without generating a new one
        /// and starts from empty value data.
        /// </summary>
        [JsonConstructor]
        internal Person(Project project, Guid id)
            : base(project, id, false)
        {
            _valueData = new PersonData(this);
        }

        /// <summary>
        /// Copy constructor: takes a clone of the template's value data, bound to this instance.
        /// </summary>
        internal Person(Project project, Person template, CitaviEntityCloneOptions options)
            : base(project, template.Id, options.CreateNewId)
        {
            _valueData = template._valueData.Clone(this);

            // The template's creation and modification info is copied unless the options ask for
            // both a new id and fresh info.
            if (!options.CreateNewId || !options.UpdateCreationAndModificationInfo)
            {
                CloneCreationAndModificationInfo(template);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Abbreviation, FirstName, LastName, MiddleName, Prefix and Suffix all follow the same
        /// sequence: clean, return on an ordinal match, Validate the would-be name, ChangeKey, mark
        /// FullName stale, store, notify. Validate throws before anything changes, so a rejected
        /// value leaves both the entity and its collection key untouched. ChangeKey runs while the
        /// old value is still stored.
        /// </summary>
        public string Abbreviation
        {
            get => _valueData.Abbreviation;

            set
            {
                value = PersonPropertyDescriptor.Abbreviation.Clean(value);

                // The comparison uses the cleaned text, so an input that cleans to the current
                // value causes no change and no event.
                if (value.Equals(_valueData.Abbreviation, StringComparison.Ordinal))
                    return;

                // Validate receives the full candidate set of parts with the new value in place.
                // Uniqueness is therefore judged on the name as it would become.
                Validate(_valueData.LastName, _valueData.FirstName, _valueData.MiddleName, value, _valueData.Prefix, _valueData.Suffix);

                // The abbreviation is part of the key only for organizations, because
                // FormatFullName omits it for other persons.
                ChangeKey(FormatFullName(_valueData.LastName, _valueData.FirstName, _valueData.MiddleName, value, _valueData.Prefix, _valueData.Suffix));

                _updateFullName = true;

                var oldValue = _valueData.Abbreviation;
                _valueData.Abbreviation = value;

                OnPropertyChanged(PersonPropertyDescriptor.Abbreviation, oldValue);
            }
        }

        public string FirstName
        {
            get => _valueData.FirstName;

            set
            {
                value = PersonPropertyDescriptor.FirstName.Clean(value);

                if (value.Equals(_valueData.FirstName, StringComparison.Ordinal))
                    return;

                Validate(_valueData.LastName, value, _valueData.MiddleName, _valueData.Abbreviation, _valueData.Prefix, _valueData.Suffix);

                ChangeKey(FormatFullName(_valueData.LastName, value, _valueData.MiddleName, _valueData.Abbreviation, _valueData.Prefix, _valueData.Suffix));

                _updateFullName = true;

                var oldValue = _valueData.FirstName;
                _valueData.FirstName = value;

                OnPropertyChanged(PersonPropertyDescriptor.FirstName, oldValue);

                // Determine sex by firstname, if sex is not known.
                if (!string.IsNullOrWhiteSpace(_valueData.FirstName) && Sex == Sex.None)
                {
                    // Goes through the Sex setter, so a second notification follows the FirstName
                    // one. A sex that is already set is never replaced by a later first name.
                    Sex = PersonTextParser.GetSexFromFirstName(_valueData.FirstName);
                }
            }
        }

        /// <summary>
        /// Recomputes the formatted name only when _updateFullName is set. Otherwise the value
        /// cached from the last computation is returned.
        /// </summary>
        public override string FullName
        {
            get
            {
                if (_updateFullName)
                {
                    _fullName = FormatFullName(_valueData.LastName, _valueData.FirstName, _valueData.MiddleName, _valueData.Abbreviation, _valueData.Prefix, _valueData.Suffix);
                    _updateFullName = false;
                }

                return _fullName;
            }
        }

        /// <summary>
        /// A bound person is one contained in the project's person collection. Unbound persons skip
        /// validation and rekeying, and do not use the lazy caches.
        /// </summary>
        public override bool IsBound
        {
            get { return Project.Persons.Contains(this); }
        }

        public bool IsOrganization
        {
            get
            {
                return PersonIsOrganization(_valueData.LastName, _valueData.FirstName, _valueData.MiddleName, _valueData.Abbreviation, _valueData.Prefix, _valueData.Suffix);
            }
        }

        /// <summary>
        /// An entry counts as an organization when it has a last name and no first name, middle
        /// name, prefix or suffix. The abbreviation is ignored, so last name "World Health
        /// Organization" with abbreviation "WHO" qualifies.
        /// </summary>
        public static bool PersonIsOrganization(string lastName, string firstName, string middleName, string abbreviation, string prefix, string suffix)
        {
            return !string.IsNullOrEmpty(lastName) && string.IsNullOrEmpty(firstName) && string.IsNullOrEmpty(middleName) && string.IsNullOrEmpty(suffix) && string.IsNullOrEmpty(prefix);
        }

        public static bool PersonIsOrganization(Person person)
        {
            return PersonIsOrganization(person.LastName, person.FirstName, person.MiddleName, person.Abbreviation, person.Prefix, person.Suffix);
        }

        public string LastName
        {
            get => _valueData.LastName;

            set
            {
                value = PersonPropertyDescriptor.LastName.Clean(value);

                if (value.Equals(_valueData.LastName, StringComparison.Ordinal))
                    return;

                Validate(value, _valueData.FirstName, _valueData.MiddleName, _valueData.Abbreviation, _valueData.Prefix, _valueData.Suffix);

                ChangeKey(FormatFullName(value, _valueData.FirstName, _valueData.MiddleName, _valueData.Abbreviation, _valueData.Prefix, _valueData.Suffix));

                _updateFullName = true;

                var oldValue = _valueData.LastName;
                _valueData.LastName = value;

                OnPropertyChanged(PersonPropertyDescriptor.LastName, oldValue);
            }
        }

        /// <summary>
        /// LastNameForSorting, Notes and Title are not part of the formatted name. Their setters
        /// only clean, compare and notify, with no validation or rekeying. CompareOrdinal accepts
        /// null on either side.
        /// </summary>
        public string LastNameForSorting
        {
            get => _valueData.LastNameForSorting;

            set
            {
                value = PersonPropertyDescriptor.LastNameForSorting.Clean(value);

                // An ordinal comparison result of 0 means the cleaned value equals the stored one,
                // so nothing is tracked or raised.
                if (string.CompareOrdinal(value, _valueData.LastNameForSorting) == 0)
                    return;

                var oldValue = _valueData.LastNameForSorting;
                _valueData.LastNameForSorting = value;

                OnPropertyChanged(PersonPropertyDescriptor.LastNameForSorting, oldValue);
            }
        }

        public string MiddleName
        {
            get => _valueData.MiddleName;

            set
            {
                value = PersonPropertyDescriptor.MiddleName.Clean(value);

                if (value.Equals(_valueData.MiddleName, StringComparison.Ordinal))
                    return;

                Validate(_valueData.LastName, _valueData.FirstName, value, _valueData.Abbreviation, _valueData.Prefix, _valueData.Suffix);

                ChangeKey(FormatFullName(_valueData.LastName, _valueData.FirstName, value, _valueData.Abbreviation, _valueData.Prefix, _valueData.Suffix));

                _updateFullName = true;

                var oldValue = _valueData.MiddleName;
                _valueData.MiddleName = value;

                OnPropertyChanged(PersonPropertyDescriptor.MiddleName, oldValue);
            }
        }

        public string Notes
        {
            get => _valueData.Notes;

            set
            {
                value = PersonPropertyDescriptor.Notes.Clean(value);

                if (string.CompareOrdinal(value, _valueData.Notes) == 0)
                    return;

                var oldValue = _valueData.Notes;
                _valueData.Notes = value;

                OnPropertyChanged(PersonPropertyDescriptor.Notes, oldValue);
            }
        }

        public string Prefix
        {
            get => _valueData.Prefix;

            set
            {
                value = PersonPropertyDescriptor.Prefix.Clean(value);

                if (value.Equals(_valueData.Prefix, StringComparison.Ordinal))
                    return;

                Validate(_valueData.LastName, _valueData.FirstName, _valueData.MiddleName, _valueData.Abbreviation, value, _valueData.Suffix);

                ChangeKey(FormatFullName(_valueData.LastName, _valueData.FirstName, _valueData.MiddleName, _valueData.Abbreviation, value, _valueData.Suffix));

                _updateFullName = true;

                var oldValue = _valueData.Prefix;
                _valueData.Prefix = value;

                OnPropertyChanged(PersonPropertyDescriptor.Prefix, oldValue);
            }
        }

        /// <summary>
        /// Plain flag with no cleaning or validation. A change is still tracked and notified.
        /// </summary>
        public bool Protected
        {
            get => _valueData.Protected;

            set
            {
                if (value == _valueData.Protected)
                    return;

                var oldValue = _valueData.Protected;
                _valueData.Protected = value;

                OnPropertyChanged(PersonPropertyDescriptor.Protected, oldValue);
            }
        }

        /// <summary>
        /// Unbound persons get a new, unseeded collection on every call, so nothing added to it is
        /// kept. Once bound, the collection is built once and seeded from
        /// Project.PersonReferencesCache when that cache has an entry for this person.
        /// </summary>
        public KeyedEntityReferenceCollection<Person> References
        {
            get
            {
                // Returning early here leaves _references null, so the cache is built on the first
                // access after the person is bound.
                if (!IsBound)
                    return new KeyedEntityReferenceCollection<Person>(this);

                if (_references != null)
                    return _references;

                _references = new KeyedEntityReferenceCollection<Person>(this);

                // Without a cache entry the cached collection stays empty.
                if (Project.PersonReferencesCache.TryGetValue(this, out var references))
                {
                    _references.InitializeBulk(references);
                }

                return _references;
            }
        }

        /// <summary>
        /// Reserved data is stored as a string and parsed into an XmlDocument on first request. An
        /// empty or null string gives null.
        /// </summary>
        internal XmlDocument ReservedData
        {
            get
            {
                if (_reservedData != null)
                    return _reservedData;

                var reservedData = _valueData.ReservedData;

                if (string.IsNullOrEmpty(reservedData))
                    return null;

                // A load failure is reported through Telemetry, the exception is swallowed, and
                // the getter returns null.
                try
                {
                    _reservedData = new XmlDocument();
                    _reservedData.LoadFromString(reservedData);

                    return _reservedData;
                }
                catch (Exception ex)
                {
                    Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Eat);
                    return null;
                }
            }
        }

        /// <summary>
        /// Same lazy pattern as References, seeded from Project.PersonSeriesTitlesCache.
        /// </summary>
        public PersonSeriesTitleCollection SeriesTitles
        {
            get
            {
                if (!IsBound)
                    return new PersonSeriesTitleCollection(this);

                if (_seriesTitles != null)
                    return _seriesTitles;

                _seriesTitles = new PersonSeriesTitleCollection(this);

                if (Project.PersonSeriesTitlesCache.TryGetValue(this, out var seriesTitles))
                {
                    _seriesTitles.InitializeBulk(seriesTitles);
                }

                return _seriesTitles;
            }
        }

        public Sex Sex
        {
            get => _valueData.Sex;

            set
            {
                if (value == _valueData.Sex)
                    return;

                // Rejects values outside the declared members, such as a cast (Sex)99, with
                // ArgumentException. The check comes after the equality test, so assigning the
                // current value never throws.
                if (!Enum.IsDefined(typeof(Sex), value))
                    throw new ArgumentException("Invalid enum value for Sex property.");

                var oldValue = _valueData.Sex;
                _valueData.Sex = value;

                OnPropertyChanged(PersonPropertyDescriptor.Sex, oldValue);
            }
        }

        public string Suffix
        {
            get => _valueData.Suffix;

            set
            {
                value = PersonPropertyDescriptor.Suffix.Clean(value);

                if (value.Equals(_valueData.Suffix, StringComparison.Ordinal))
                    return;

                Validate(_valueData.LastName, _valueData.FirstName, _valueData.MiddleName, _valueData.Abbreviation, _valueData.Prefix, value);

                ChangeKey(FormatFullName(_valueData.LastName, _valueData.FirstName, _valueData.MiddleName, _valueData.Abbreviation, _valueData.Prefix, value));

                _updateFullName = true;

                var oldValue = _valueData.Suffix;
                _valueData.Suffix = value;

                OnPropertyChanged(PersonPropertyDescriptor.Suffix, oldValue);
            }
        }

        /// <summary>
        /// Suffixes recognised by IsSuffix. Matching is exact and case-sensitive, so "Jr" and "Jr."
        /// count but "jr" does not.
        /// </summary>
        static readonly string[] _suffixes = { "Jr", "Jr.", "Sr", "Sr.", "II", "II.", "III", "III.", "MD", "MD." };

        public static string[] Suffixes
        {
            get => _suffixes;
        }

        public string Title
        {
            get => _valueData.Title;

            set
            {
                value = PersonPropertyDescriptor.Title.Clean(value);

                if (string.CompareOrdinal(value, _valueData.Title) == 0)
                    return;

                var oldValue = _valueData.Title;
                _valueData.Title = value;

                OnPropertyChanged(PersonPropertyDescriptor.Title, oldValue);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Rekeys only when bound and the new key differs ordinally from the current one.
        /// Project.Persons.ChangeKey performs the move.
        /// </summary>
        internal override void ChangeKey(string newKey)
        {
            if (!IsBound || Key.Equals(newKey, StringComparison.Ordinal))
                return;

            Project.Persons.ChangeKey(this, newKey);
        }

        /// <summary>
        /// Fills an empty last name with the placeholder Strings.NoInformation before the base
        /// checks run. Because it goes through the LastName setter, it is validated, rekeyed and
        /// notified like any edit, and it throws ConstraintException if another person already has
        /// the resulting name.
        /// </summary>
        internal override void CheckRequiredProperties()
        {
            if (string.IsNullOrEmpty(_valueData.LastName))
                LastName = Strings.NoInformation;

            base.CheckRequiredProperties();
        }

        /// <summary>
        /// Compares two Persons.
        /// </summary>
        /// <param name="x">The first Person to compare.</param>
        /// <param name="y">The second Person to compare.</param>
        /// <returns>A value that indicates the relative order of the Persons being compared.</returns>
        public static int Compare(Person x, Person y)
        {
            // The order tries the last-name descriptor, then the first-name descriptor, then the
            // full-name descriptor. A culture-aware comparison of FullName comes last. "Smith,
            // Jane" and "Smith, John" are decided at the first-name step.
            int compare = PersonPropertyDescriptor.LastName.Compare(x, y);

            if (compare == 0)
                compare = PersonPropertyDescriptor.FirstName.Compare(x, y);

            if (compare == 0)
                compare = PersonPropertyDescriptor.FullName.Compare(x, y);

            // Always sort non unique elements so that they remain in the same order in different views.
            if (compare == 0)
                compare = StringComparer.CurrentCulture.Compare(x.FullName, y.FullName);

            return compare;
        }

        /// <summary>
        /// Compares the current instance with another Person.
        /// </summary>
        /// <param name="other">An Person to compare with this instance.</param>
        /// <returns>A value that indicates the relative order of the Persons being compared.</returns>
        public int CompareTo(Person other)
        {
            return Compare(this, other);
        }

        /// <summary>
        /// Lazy iterator: each differing key value is written only as the caller enumerates past
        /// it. The sequence must be fully consumed, for example with ToList, for every value to be
        /// copied.
        /// </summary>
        internal IEnumerable<Enum> CopyKeyPropertyValuesFrom(Person person)
        {
            foreach (var item in PersonPropertyDescriptor.GetPropertyDescriptors().Where(item => item.IsPartOfKey))
            {
                // Only string and bool key properties are compared and copied; key properties of
                // other types are passed over. Each write goes through the descriptor's SetValue,
                // and the changed property's enum is yielded.
                if (item.DataType == typeof(string))
                {
                    var thisValue = (string)item.GetValue(this);
                    var inputPersonValue = (string)item.GetValue(person);

                    if (!thisValue.Equals(inputPersonValue, StringComparison.Ordinal))
                    {
                        item.SetValue(this, inputPersonValue);

                        yield return item.PropertyEnum;
                    }
                }
                else if (item.DataType == typeof(bool))
                {
                    var thisValue = (bool)item.GetValue(this);
                    var inputPersonValue = (bool)item.GetValue(person);

                    if (!thisValue.Equals(inputPersonValue))
                    {
                        item.SetValue(this, inputPersonValue);

                        yield return item.PropertyEnum;
                    }
                }
            }
        }

        /// <summary>
        /// Organizations format as "Name" or "Name (Abbr)". All others use "Last, First Middle
        /// Prefix" plus the suffix, and the abbreviation is left out. For example, last "Smith",
        /// first "John", suffix "Jr" formats to "Smith, John   [Jr]", which the cleanup reduces to
        /// "Smith, John [Jr]".
        /// </summary>
        public static string FormatFullName(string lastName, string firstName, string middleName, string abbreviation, string prefix, string suffix)
        {
            string formatString;

            if (PersonIsOrganization(lastName, firstName, middleName, abbreviation, prefix, suffix))
            {
                formatString = string.IsNullOrEmpty(abbreviation)
                    ? "{0}"
                    : "{0} ({1})";

                return string.Format(formatString, lastName, abbreviation);
            }

            // A suffix already wrapped in brackets is kept as is, for example "[ed.]". Any other
            // suffix is placed in brackets.
            formatString = string.IsNullOrEmpty(suffix)
                ? "{0}, {1} {2} {3}"
                : suffix.Length > 1 && suffix[0] == '[' && suffix[suffix.Length - 1] == ']'
                    ? "{0}, {1} {2} {3} {4}"
                    : "{0}, {1} {2} {3} [{4}]";

            var stringBuilder = new StringBuilder(string.Format(formatString, lastName, firstName, middleName, prefix, suffix));

            // clean up redundant white space
            var iterations = 0;
            // Each pass replaces every pair of spaces with one, roughly halving each run; a run of
            // three spaces needs two passes. The cap of 50 passes bounds the loop.
            while (stringBuilder.ToString().IndexOf("  ") != -1)
            {
                stringBuilder = stringBuilder.Replace("  ", " ");
                iterations++;
                if (iterations > 50)
                    break;
            }

            // remove white space and commas from end
            stringBuilder = new StringBuilder(stringBuilder.ToString().Trim(' ', ','));

            // Trimming spaces and commas removes the ", " left by empty given names, and the
            // leading comma when the last name is empty. Last "" with first "John" gives ", John",
            // which becomes "John". All parts empty end up as an empty string here.
            if (stringBuilder.Length == 0)
                return string.Empty;

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Returns the first name initials using the specified name format, space, and hyphen.
        /// </summary>
        /// <param name="nameFormat"></param>
        /// <param name="spaceToUse">Defaults to a space, if not specified.</param>
        /// <param name="hyphenToUse">Defaults to a hyphen, if not specified.</param>
        /// <returns></returns>
        public string GetFirstNameInitials(NameFormat nameFormat = NameFormat.Abbreviated, string spaceToUse = null, string hyphenToUse = null)
        {
            // The first name always uses MiddleNameUsage.All, so every word of it contributes an
            // initial whatever the middle-name setting.
            return GetInitials(FirstName, nameFormat, MiddleNameUsage.All, spaceToUse, hyphenToUse);
        }

        /// <summary>
        /// Returns the initials using the specified name format, space, and hyphen.
        /// </summary>
        /// <param name="nameFormat"></param>
        /// <param name="spaceToUse">Defaults to a space, if not specified.</param>
        /// <param name="hyphenToUse">Defaults to a hyphen, if not specified.</param>
        /// <returns></returns>
        public string GetInitials(NameFormat nameFormat = NameFormat.Abbreviated, MiddleNameUsage middleNameUsage = MiddleNameUsage.All, string spaceToUse = null, string hyphenToUse = null)
        {
            // Because first-name initials ignore middleNameUsage, MiddleNameUsage.None still
            // returns the first-name initials. For example, first "John" with middle "Ronald
            // Reuel" under Abbreviated gives "J." and "R. R.", joined as "J. R. R.".
            var firstNameInitials = GetFirstNameInitials(nameFormat, spaceToUse, hyphenToUse);
            var middleNameInitials = GetMiddleNameInitials(nameFormat, middleNameUsage, spaceToUse, hyphenToUse);

            if (string.IsNullOrEmpty(firstNameInitials))
            {
                if (string.IsNullOrEmpty(middleNameInitials))
                {
                    return string.Empty;
                }

                return middleNameInitials;
            }

            if (string.IsNullOrEmpty(middleNameInitials))
            {
                return firstNameInitials;
            }

            // The separator between the first and middle parts defaults to a single space, as in
            // the static overload.
            if (string.IsNullOrEmpty(spaceToUse))
                spaceToUse = ' '.ToString();

            return string.Join(spaceToUse, [firstNameInitials, middleNameInitials]);
        }

        /// <summary>
        /// Turns space-separated names into initials; null, blank input or MiddleNameUsage.None
        /// returns an empty string. Spaces around hyphens are removed first, the text is split on
        /// whitespace, and each word yields its first character plus the period character. For
        /// "John Ronald": Abbreviated gives "J. R.", AbbreviatedNoPeriod gives "J R",
        /// AbbreviatedCompact gives "J.R.", Compact gives "JR", and FirstOnly gives "J.".
        /// </summary>
        public static string GetInitials(string firstOrMiddleNames, NameFormat nameFormat = NameFormat.Abbreviated, MiddleNameUsage middleNameUsage = MiddleNameUsage.All, string spaceToUse = null, string hyphenToUse = null)
        {
            if (string.IsNullOrWhiteSpace(firstOrMiddleNames) || middleNameUsage == MiddleNameUsage.None)
                return string.Empty;

            if (string.IsNullOrEmpty(spaceToUse))
                spaceToUse = ' '.ToString();            
            
            // Both checks cover the whole text. The hyphen flag is recomputed per word inside the
            // loop.
            bool containsHypen = firstOrMiddleNames.IndexOfAny(_firstMiddleNameHyphenChars) != -1;
            bool containsWhiteSpace = firstOrMiddleNames.Any(char.IsWhiteSpace);

            // Without this step, "Jean - Paul" would split into "Jean", "-" and "Paul", and the
            // lone dash would become an initial of its own.
            if (containsHypen & containsWhiteSpace)
            {
                // remove space before and after hyphens
                firstOrMiddleNames = Regex.Replace(firstOrMiddleNames, _removeSpacesAroundHyphenCharsPattern.Value, "$1");
            }

            // Splitting with an empty separator array splits on any whitespace character.
            var initials = firstOrMiddleNames.Split(new char[0], StringSplitOptions.RemoveEmptyEntries).Where(part => !string.IsNullOrEmpty(part));

            if (!initials.Any())
                return string.Empty;

            // AbbreviatedNoPeriod and Compact drop the period. Every other format, including the
            // default, adds one.
            string periodChar = nameFormat switch
            {
                NameFormat.AbbreviatedNoPeriod or NameFormat.Compact => "",
                _ => ".",
            };

            // AbbreviatedCompact and Compact glue the initials together. Other formats join them
            // with spaceToUse.
            string joinChar = nameFormat is NameFormat.AbbreviatedCompact or NameFormat.Compact ? "" : spaceToUse;

            var firstMiddleInitialParts = new List<string>();
            var initialsList = new List<string>();

            // Full returns the names unabbreviated, or only the first word with FirstOnly. Because
            // this comes after the cleanup, spaces around hyphens are already gone in the returned
            // text.
            if (nameFormat == NameFormat.Full)
            {
                if (middleNameUsage == MiddleNameUsage.FirstOnly)
                    return initials.First();
                else
                    return firstOrMiddleNames;
            }

            int index = 0;
            foreach (string initial in initials)
            {
                containsHypen = initial.IndexOfAny(_firstMiddleNameHyphenChars) != -1;

                index++;

                // With FirstOnly, the loop stops before the second word.
                if (middleNameUsage == MiddleNameUsage.FirstOnly && index > 1)
                {
                    break;
                }

                // Hyphenated words are split with their separators kept, so "Jean-Paul" becomes
                // "Jean", "-", "Paul". Hyphens are held in hyphenParts and emitted only before the
                // next part that yields an initial, or at the end when the word ends with a
                // hyphen. The list is cleared per word so each word builds its own entry.
                if (containsHypen)
                {
                    firstMiddleInitialParts.Clear();

                    var containedInitialParts = StringUtility.SplitAndKeepSeparators(initial, _firstMiddleNameHyphenChars, StringSplitOptions.RemoveEmptyEntries);

                    if (containedInitialParts != null && containedInitialParts.Any())
                    {
                        var hyphenParts = new List<string>();

                        for (int i = 0; i < containedInitialParts.Count(); i++)
                        {
                            string containedInitialPart = containedInitialParts.ElementAt(i);

                            if (containedInitialPart.EqualsAny(_firstMiddleNameHyphenChars))
                            {
                                // A given hyphenToUse replaces every hyphen character. Otherwise
                                // the original character, such as an en dash, is kept.
                                if (string.IsNullOrEmpty(hyphenToUse))
                                {
                                    hyphenParts.Add(containedInitialPart);
                                }
                                else
                                {

                                    hyphenParts.Add(hyphenToUse);
                                }

                                // A trailing hyphen is emitted at the end of the word, since no
                                // later part would flush it.
                                if (i == containedInitialParts.Count() - 1 && hyphenParts.Any())
                                {
                                    firstMiddleInitialParts.AddRange(hyphenParts);
                                    hyphenParts.Clear();
                                }
                            }
                            else
                            {
                                // A part starting with a lowercase letter is dropped together with
                                // the hyphen before it. "Hans-von" therefore yields just "H.".
                                if (containedInitialPart.Length > 0 && CharUnicodeInfo.IsLowercaseLetter(StringUtility.FirstChar(containedInitialPart)))
                                {
                                    hyphenParts.Clear();
                                    continue;
                                }

                                firstMiddleInitialParts.AddRange(hyphenParts);
                                hyphenParts.Clear();
                                // "Jean-Paul" collects "J.", "-", "P." here, and
                                // StringUtility.Join then makes them a single entry.
                                firstMiddleInitialParts.Add(containedInitialPart.Substring(0, 1) + periodChar);
                            }
                        }

                        initialsList.Add(StringUtility.Join(firstMiddleInitialParts));
                    }
                }
                else
                {
                    // Words without a hyphen contribute their first character plus the period
                    // character.
                    initialsList.Add(initial.Substring(0, 1) + periodChar);
                }
            }

            // Joins one entry per word with joinChar, which is empty for the compact formats.
            return StringUtility.Join(initialsList, joinChar);
        }

        /// <summary>
        /// Unlike first names, middle names respect middleNameUsage. FirstOnly on "Ronald Reuel"
        /// gives "R.".
        /// </summary>
        public string GetMiddleNameInitials(NameFormat nameFormat = NameFormat.Abbreviated, MiddleNameUsage middleNameUsage = MiddleNameUsage.All, string spaceToUse = null, string hyphenToUse = null)
        {
            return GetInitials(MiddleName, nameFormat, middleNameUsage, spaceToUse, hyphenToUse);
        }

        /// <summary>
        /// Formats the full name with the sorting form substituted for the last name. For example,
        /// sort name "Beethoven", first "Ludwig", prefix "van" gives "Beethoven, Ludwig van".
        /// </summary>
        public string GetFullNameForSortingResolved()
        {
            return FormatFullName(GetLastNameForSortingResolved(), _valueData.FirstName, _valueData.MiddleName, _valueData.Abbreviation, _valueData.Prefix, _valueData.Suffix);
        }

        /// <summary>
        /// Falls back to the stored last name when no sorting form is set, including when it is an
        /// empty string.
        /// </summary>
        public string GetLastNameForSortingResolved()
        {
            return string.IsNullOrEmpty(LastNameForSorting)
                ? _valueData.LastName
                : LastNameForSorting;
        }

        /// <summary>
        /// Returns lazy queries over Project.References that are re-evaluated on each enumeration.
        /// Callers that modify the matched collections take a snapshot first. Unbound persons get
        /// an empty sequence.
        /// </summary>
        public IEnumerable<Reference> GetReferencesAs(PersonRole personRole)
        {
            if (!IsBound)
                return Enumerable.Empty<Reference>();

            switch (personRole)
            {
                case PersonRole.Author:
                    return Project.References.Where(item => item.Authors.Contains(this));
                case PersonRole.Collaborator:
                    return Project.References.Where(item => item.Collaborators.Contains(this));
                case PersonRole.Editor:
                    return Project.References.Where(item => item.Editors.Contains(this));
                case PersonRole.Organization:
                    return Project.References.Where(item => item.Organizations.Contains(this));
                case PersonRole.OthersInvolved:
                    return Project.References.Where(item => item.OthersInvolved.Contains(this));
                case PersonRole.SeriesTitleEditor:
                    // Only references that have a series title set count for this role.
                    return Project.References.Where(item => item.SeriesTitle != null && item.SeriesTitleEditors.Contains(this));
                case PersonRole.Translator:
                    return Project.References.Where(item => item.Translators != null && item.Translators.Contains(this));
                // An unhandled role is logged as a warning and gives an empty result instead of
                // throwing.
                default:
                    Telemetry.TrackTrace("PersonRole not handled", SeverityLevel.Warning, ("PersonRole", personRole));
                    return Enumerable.Empty<Reference>();
            }
        }

        public object GetValue(PersonPropertyId propertyId)
        {
            var descriptor = PersonPropertyDescriptor.GetPropertyDescriptor(propertyId);

            return descriptor.GetValue(this);
        }

        /// <summary>
        /// Linear, exact and case-sensitive match against _suffixes.
        /// </summary>
        public static bool IsSuffix(string text)
        {
            foreach (string suffix in _suffixes)
            {
                if (suffix == text)
                    return true;
            }

            return false;
        }

        public void Merge(Person personToBeDiscarded)
        {
            Merge(new List<Person> { personToBeDiscarded });
        }

        /// <summary>
        /// The receiving person must be bound, and the discard list must not contain it; otherwise
        /// InvalidOperationException is thrown before anything changes.
        /// </summary>
        public void Merge(IList<Person> personsToBeDiscarded)
        {
            if (!IsBound)
                throw new InvalidOperationException("This person is not part of the project's PersonCollection.");

            if (personsToBeDiscarded.Contains(this))
                throw new InvalidOperationException("Cannot merge this person with a PersonCollection which contains this person");

            // get all descriptors and remove key descriptors
            var propertyDescriptors = PersonPropertyDescriptor.GetPropertyDescriptors().Where(propertyDescriptor => propertyDescriptor.CanSetValue && !propertyDescriptor.IsPartOfKey);

            // keep a list of processed descriptors to prevent modification of them
            var processedPropertyDescriptors = new List<PersonPropertyDescriptor>();

            // This person's References and SeriesTitles notifications are suspended for the whole
            // loop. The finally block resumes them even if a merge step throws, but in that case
            // RemoveRange is not reached.
            try
            {
                References.SuspendNotification();
                SeriesTitles.SuspendNotification();

                foreach (Person personToBeDiscarded in personsToBeDiscarded)
                {
                    // A discarded person that is not in the collection is skipped here, yet it is
                    // still passed to RemoveRange below.
                    if (Project.Persons.Contains(personToBeDiscarded))
                    {
                        MergeReferences(personToBeDiscarded);
                        MergeSeriesTitles(personToBeDiscarded);

                        foreach (var descriptor in propertyDescriptors)
                        {
                            // Once a property has been filled from one discarded person, later
                            // persons are not asked again. The first source with a usable value
                            // wins, Notes included.
                            if (processedPropertyDescriptors.Contains(descriptor))
                                continue;

                            // Returns true only when this person's value was actually changed.
                            if (MergePropertyValues(personToBeDiscarded, descriptor))
                            {
                                processedPropertyDescriptors.Add(descriptor);
                            }
                        }
                    }
                }
            }
            finally
            {
                References.ResumeNotification();
                SeriesTitles.ResumeNotification();
            }

            // The discarded persons are removed only after their references, series titles and
            // values have been moved to this person.
            Project.Persons.RemoveRange(personsToBeDiscarded);
            _updateFullName = true;
        }

        /// <summary>
        /// Copies from person only where this value is empty and the source's is not; returns true
        /// when a value was taken. Name parts first build the resulting full name and refuse with
        /// false when Project.Persons already holds that name for another entity. Assignments go
        /// through the normal setters, with validation and notifications.
        /// </summary>
        internal bool MergePropertyValues(Person person, PersonPropertyDescriptor property)
        {
            switch (property.PropertyId)
            {
                case PersonPropertyId.Abbreviation:
                    {
                        // Here, for FirstName, LastName and MiddleName, a name clash is ignored
                        // when it is with this person or with the source person.
                        if (!string.IsNullOrEmpty(Abbreviation) || string.IsNullOrEmpty(person.Abbreviation))
                            return false;

                        string fullName = FormatFullName(LastName, FirstName, MiddleName, person.Abbreviation, Prefix, Suffix);
                        var existingPerson = Project.Persons.FindKey(fullName);

                        if (existingPerson != null && existingPerson != this && existingPerson != person)
                        {
                            return false;
                        }

                        Abbreviation = person.Abbreviation;
                        break;
                    }
                case PersonPropertyId.FirstName:
                    {
                        if (!string.IsNullOrEmpty(FirstName) || string.IsNullOrEmpty(person.FirstName))
                            return false;

                        string fullName = FormatFullName(LastName, person.FirstName, MiddleName, Abbreviation, Prefix, Suffix);
                        var existingPerson = Project.Persons.FindKey(fullName);

                        if (existingPerson != null && existingPerson != this && existingPerson != person)
                        {
                            return false;
                        }

                        FirstName = person.FirstName;
                        break;
                    }
                case PersonPropertyId.LastName:
                    {
                        if (!string.IsNullOrEmpty(LastName) || string.IsNullOrEmpty(person.LastName))
                            return false;

                        string fullName = FormatFullName(person.LastName, FirstName, MiddleName, Abbreviation, Prefix, Suffix);
                        var existingPerson = Project.Persons.FindKey(fullName);

                        if (existingPerson != null && existingPerson != this && existingPerson != person)
                        {
                            return false;
                        }

                        LastName = person.LastName;
                        break;
                    }
                case PersonPropertyId.LastNameForSorting:
                    {
                        if (!string.IsNullOrEmpty(LastNameForSorting) || string.IsNullOrEmpty(person.LastNameForSorting))
                            return false;

                        LastNameForSorting = person.LastNameForSorting;
                        break;
                    }
                case PersonPropertyId.MiddleName:
                    {
                        if (!string.IsNullOrEmpty(MiddleName) || string.IsNullOrEmpty(person.MiddleName))
                            return false;

                        string fullName = FormatFullName(LastName, FirstName, person.MiddleName, Abbreviation, Prefix, Suffix);
                        var existingPerson = Project.Persons.FindKey(fullName);

                        if (existingPerson != null && existingPerson != this && existingPerson != person)
                        {
                            return false;
                        }

                        MiddleName = person.MiddleName;
                        break;
                    }
                case PersonPropertyId.Notes:
                    {
                        // Notes are appended instead of filled. An empty source or identical text
                        // returns false.
                        if (string.IsNullOrEmpty(person.Notes))
                            return false;

                        if (string.IsNullOrEmpty(Notes))
                        {
                            Notes = person.Notes;
                        }
                        else
                        {
                            if (Notes.Equals(person.Notes, StringComparison.Ordinal))
                            {
                                return false;
                            }

                            // A blank line separates the two notes: "A" and "B" become
                            // "A\r\n\r\nB".
                            Notes = Notes + "\r\n\r\n" + person.Notes;
                        }

                        break;
                    }
                case PersonPropertyId.Prefix:
                    {
                        if (!string.IsNullOrEmpty(Prefix) || string.IsNullOrEmpty(person.Prefix))
                            return false;

                        string fullName = FormatFullName(LastName, FirstName, MiddleName, Abbreviation, person.Prefix, Suffix);
                        var existingPerson = Project.Persons.FindKey(fullName);

                        // For Prefix and Suffix, only this person is excluded from the clash test.
                        if (existingPerson != null && existingPerson != this)
                        {
                            return false;
                        }

                        Prefix = person.Prefix;
                        break;
                    }
                case PersonPropertyId.Protected:
                    {
                        // Protection can only be switched on by a merge, never off.
                        if (Protected || !person.Protected)
                            return false;

                        Protected = true;
                        break;
                    }
                case PersonPropertyId.Sex:
                    {
                        // A known sex overrides only an unknown one; two different known values
                        // leave this one in place.
                        if (Sex != Sex.None || person.Sex == Sex.None)
                            return false;

                        Sex = person.Sex;
                        break;
                    }
                case PersonPropertyId.Suffix:
                    {
                        if (!string.IsNullOrEmpty(Suffix) || string.IsNullOrEmpty(person.Suffix))
                            return false;

                        string fullName = FormatFullName(LastName, FirstName, MiddleName, Abbreviation, Prefix, person.Suffix);
                        var existingPerson = Project.Persons.FindKey(fullName);

                        if (existingPerson != null && existingPerson != this)
                        {
                            return false;
                        }

                        Suffix = person.Suffix;
                        break;
                    }
                case PersonPropertyId.Title:
                    {
                        if (!string.IsNullOrEmpty(Title) || string.IsNullOrEmpty(person.Title))
                            return false;

                        Title = person.Title;
                        break;
                    }
                // Properties without a case here are never merged.
                default:
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Replaces all series titles that contain one or more of the specified person's.
        /// The list of people being discarded will remain in an unsaved state. Pass this variable to <see cref="Project.RemoveRange"/> to remove from the project.
        /// </summary>
        /// <param name="person">The person to be replaced by this person.</param>
        /// <returns>A list of all series titles that have been changed.</returns>
        internal List<SeriesTitle> MergeSeriesTitles(Person person)
        {
            // Returns null rather than an empty list when there is no person.
            if (person == null || person.SeriesTitles == null)
            {
                return null;
            }

            // Taking a snapshot before editing keeps the loop unaffected by changes to the editor
            // lists.
            var result = person.SeriesTitles.ToList();

            try
            {
                person.SeriesTitles.SuspendNotification();

                foreach (SeriesTitle seriesTitle in result)
                {
                    // Swaps the discarded person for this one and keeps every other editor in its
                    // position: editors [A, P, B] become [A, this, B].
                    seriesTitle.Editors.ReplaceBy(seriesTitle.Editors.Select(p => p == person ? this : p).ToList());
                }
            }
            finally
            {
                person.SeriesTitles.ResumeNotification();
            }

            return result;
        }

        /// <summary>
        /// Replaces all references that contain the specified person with this. Does not replace the person in PersonRole.SeriesTitleEditor inside of fields which are part of a series title.
        /// The list of people being discarded will remain in an unsaved state. Pass this variable to <see cref="Project.RemoveRange"/> to remove from the project.
        /// </summary>
        /// <param name="person">The person to be replaced by this person.</param>
        /// <returns>A list of all references that have been changed.</returns>
        internal Dictionary<Reference, List<Enum>> MergeReferences(Person person)
        {
            // An empty dictionary, not null, is returned when there is no person.
            var result = new Dictionary<Reference, List<Enum>>();

            if (person == null)
                return result;

            try
            {
                person.References.SuspendNotification();

                foreach (PersonRole outer in Enum.GetValues(typeof(PersonRole)))
                {
                    // Series-title editors are handled by MergeSeriesTitles.
                    if (outer == PersonRole.SeriesTitleEditor) continue;

                    // The role's name is looked up as a reference property descriptor name. The
                    // enum recorded for each reference says which field was changed.
                    var personPropertyEnum = ReferencePropertyDescriptor.TryGetPropertyDescriptor(outer.ToString()).PropertyEnum;

                    // A snapshot is taken because GetReferencesAs is lazy and filters on the very
                    // collections edited in this loop.
                    foreach (var inner in person.GetReferencesAs(outer).ToList())
                    {
                        // A reference where the person holds several roles gets one entry listing
                        // several enums.
                        if (!result.TryGetValue(inner, out var propertyEnumList))
                        {
                            propertyEnumList = [];
                            result[inner] = propertyEnumList;
                        }

                        propertyEnumList.Add(personPropertyEnum);

                        var personCollection = inner.GetPersons(outer);
                        // Replaces the discarded person by this one in that role's collection,
                        // keeping each person's position.
                        personCollection.ReplaceBy(personCollection.Select(p => p == person ? this : p).ToList());
                    }
                }
            }
            finally
            {
                person.References.ResumeNotification();
            }

            return result;
        }

        public static Person Parse(string name, Project project)
        {
            return Parse(name, null, project);
        }

        /// <summary>
        /// The short overload passes null settings. Splitting and object creation are done by
        /// PersonTextParser.
        /// </summary>
        public static Person Parse(string name, PersonTextParserSettings parserSettings, Project project)
        {
            return PersonTextParser.ParseSinglePersonName(name, parserSettings, project);
        }

        /// <summary>
        /// Reads child elements by name and ignores unknown ones; a missing element leaves an empty
        /// string or Sex.None. LastNameForSorting and Protected are not read here.
        /// </summary>
        internal void ReadXml(XmlReader reader)
        {
            string firstName = string.Empty;
            string lastName = string.Empty;
            string middleName = string.Empty;
            string abbreviation = string.Empty;
            string prefix = string.Empty;
            string suffix = string.Empty;
            Sex sex = Sex.None;
            string title = string.Empty;

            // Name parts go into locals so that ChangeKey can run with the complete new name
            // before any stored value changes.
            while (reader.ReadToElement())
            {
                switch (reader.Name)
                {
                    case "Abbreviation":
                        abbreviation = reader.ReadString();
                        break;
                    case "FirstName":
                        firstName = reader.ReadString();
                        break;
                    case "LastName":
                        lastName = reader.ReadString();
                        break;
                    case "MiddleName":
                        middleName = reader.ReadString();
                        break;
                    case "Notes":
                        // Notes are written to the data object as soon as they are read.
                        _valueData.Notes = reader.ReadString();
                        break;
                    case "Suffix":
                        suffix = reader.ReadString();
                        break;
                    case "Prefix":
                        prefix = reader.ReadString();
                        break;
                    case "Sex":
                        sex = reader.ReadEnum<Sex>();
                        break;
                    case "Title":
                        title = reader.ReadString();
                        break;
                }
            }

            // No Validate call precedes this step, so a duplicate name is not rejected here.
            ChangeKey(FormatFullName(lastName, firstName, middleName, abbreviation, prefix, suffix));

            _updateFullName = true;

            // Values are stored raw, with no Clean, no validation and no change notification.
            _valueData.FirstName = firstName;
            _valueData.LastName = lastName;
            _valueData.MiddleName = middleName;
            _valueData.Abbreviation = abbreviation;
            _valueData.Prefix = prefix;
            _valueData.Suffix = suffix;
            _valueData.Sex = sex;
            _valueData.Title = title;
        }

        internal override void ReleaseEvents()
        {
            ReleaseBaseEvents();

            // Legacy subscribers are dropped after the base events are released.
            LegacyPropertyChanged = null;
        }

        /// <summary>
        /// Replaces the content of this item with the content of the provided item.
        /// </summary>
        /// <param name="editItem"></param>
        public void ReplaceContentByEditItem(Person editItem, out bool change)
        {
            // Changed properties are computed first. With no changes, change is false and nothing
            // is touched.
            var changes = _valueData.GetChanges(editItem._valueData).ToList();

            change = changes.Any();

            if (change)
            {
                // The edit item's name is checked against the project before anything is modified,
                // so a clash throws and leaves this person unchanged.
                Validate(editItem._valueData.LastName, editItem._valueData.FirstName, editItem._valueData.MiddleName, editItem._valueData.Abbreviation, editItem._valueData.Prefix, editItem._valueData.Suffix);

                ChangeKey(FormatFullName(editItem._valueData.LastName, editItem._valueData.FirstName, editItem._valueData.MiddleName, editItem._valueData.Abbreviation, editItem._valueData.Prefix, editItem._valueData.Suffix));

                _updateFullName = true;
                // The whole data object is replaced by a clone of the editor's. The parsed
                // reserved XML is discarded so the new string is parsed on next access.
                _valueData = editItem._valueData.Clone(this);
                _reservedData = null;

                // Raises one tracked notification per changed property, each with a null old
                // value.
                foreach (var changedProperty in changes)
                {
                    OnPropertyChanged(changedProperty, null);
                }
            }
        }

        /// <summary>
        /// The project is passed to the cached series titles before the base class handles it. The
        /// cached references list is not given the project here.
        /// </summary>
        internal override void SetProject(Project project)
        {
            if (_seriesTitles != null)
                _seriesTitles.SetProject(project);

            base.SetProject(project);
        }

        public void SetValue(PersonPropertyId propertyId, object value)
        {
            PersonPropertyDescriptor
                .GetPropertyDescriptor(propertyId)
                .SetValue(this, value);
        }


        /// <summary>
        /// Writes the given pairs in one call (see the IEnumerable overload).
        /// </summary>
        internal void UpdateMultiUserChanges(params PropertyValuePair<Person>[] propertyValues) => UpdateMultiUserChanges((IEnumerable<PropertyValuePair<Person>>)propertyValues);

        /// <summary>
        /// Applies values received from another user.
        /// </summary>
        internal void UpdateMultiUserChanges(IEnumerable<PropertyValuePair<Person>> propertyValues)
        {
            foreach (var change in propertyValues)
            {
                var property = (PersonPropertyDescriptor)change.Property;

                // The id is never overwritten.
                if (property == PersonPropertyDescriptor.Id) continue;

                var tableFieldDescriptor = property.CorrespondingTableFieldDescriptor;

                // Properties without a table field go through the descriptor's SetValue, the same
                // path as an ordinary edit.
                if (tableFieldDescriptor == null)
                {
                    property.SetValue(this, change.Value);
                }
                else
                {
                    // Table-backed values are written by SetValueFromDb, bypassing the setter. The
                    // old value is captured first so the notification can carry it, and FullName
                    // is marked stale because a name part may have changed.
                    var oldValue = GetValue(property.PropertyId);

                    tableFieldDescriptor.SetValueFromDb(this, change.Value);
                    _updateFullName = true;

                    OnPropertyChanged(property, oldValue);
                }
            }
        }

        /// <summary>
        /// Unbound persons are not checked. For bound ones, an empty last name throws
        /// ConstraintException, and so does a formatted name already held by another person; a
        /// second "Smith, John" fails.
        /// </summary>
        private void Validate(string lastName, string firstName, string middleName, string abbreviation, string prefix, string suffix)
        {
            if (!IsBound)
                return;

            if (!ValidateFieldValues(lastName))
                throw new ConstraintException("LastName must not be empty.");

            string fullName = FormatFullName(lastName, firstName, middleName, abbreviation, prefix, suffix);
            var existingPerson = Project.Persons.FindKey(fullName);

            if (existingPerson != null && existingPerson != this)
            {
                throw new ConstraintException(string.Format("Name of person \"{0}\" is not unique.", fullName));
            }
        }

        /// <summary>
        /// Only null or empty fails, so a whitespace-only last name passes.
        /// </summary>
        private bool ValidateFieldValues(string lastName)
        {
            if (string.IsNullOrEmpty(lastName))
                return false;

            return true;
        }

        /// <summary>
        /// Dry run of UpdateMultiUserChanges: a lazy sequence reporting, for each pair, whether it
        /// would change this person. It uses the same routing and writes nothing; id pairs are left
        /// out of the result.
        /// </summary>
        internal IEnumerable<(PropertyValuePair<Person> change, bool willBeUpdated)> WillUpdateMultiUserChanges(IEnumerable<PropertyValuePair<Person>> propertyValues)
        {
            foreach (var change in propertyValues)
            {
                var property = (PersonPropertyDescriptor)change.Property;

                if (property == PersonPropertyDescriptor.Id) continue;

                var tableFieldDescriptor = (PersonTableFieldDescriptor)property.CorrespondingTableFieldDescriptor;

                if (tableFieldDescriptor == null)
                {
                    yield return (change, property.WillUpdate(this, change.Value));
                }
                else
                {
                    yield return (change, tableFieldDescriptor.WillUpdate(this, change.Value));
                }
            }
        }

        /// <summary>
        /// Splits a plain "First Middle Last" string into a new Person for the reference's project;
        /// the person is not added to any collection. Commas are removed and the text is split on
        /// whitespace. "John Ronald Reuel Tolkien" gives first "John", middle "Ronald Reuel", last
        /// "Tolkien".
        /// </summary>
        public static Person GetPerson(Reference reference, string fullName)
        {
            // first, parse the name, and create a new Person object for the reference.AuthorsPersonCollection
            Person person = null;
            string[] parts = Regex.Split(fullName.Trim().Replace(",", ""), "\\s+");

            switch (parts.Length)
            {
                case 1:
                    // A single word uses fullName as given, not the trimmed, comma-free part.
                    person = new Person(reference.Project, fullName);
                    break;
                case 2:
                    person = new Person(reference.Project, parts[1], parts[0]);
                    break;

                default:
                    // Every word between the first and the last becomes the middle name, joined by
                    // single spaces.
                    string middleName = string.Join(" ", parts.Skip(1).Take(parts.Length - 2));
                    person = new Person(reference.Project, parts.Last(), parts.First(), middleName, string.Empty, string.Empty);
                    break;
            }
            return person;
        }

        #endregion
        #region Interface Implementations

        /// <summary>
        /// The non-generic entity event is routed to the base class's _entityPropertyChanged
        /// handler list.
        /// </summary>
        event EventHandler ICitaviEntity.PropertyChanged
        {
            add => _entityPropertyChanged += value;
            remove => _entityPropertyChanged -= value;
        }

        void ICitaviEntity.EntityLinkChanged(EntityLink entityLink, CollectionChangedEventArgs<EntityLink> trigger)
        {
            // Entity-link changes are raised untracked, so they do not update the modification
            // stamp.
            OnPropertyChanged(PersonPropertyDescriptor.EntityLinks, null, trigger, null, false);
        }

        /// <summary>
        /// Persons compare by name order. Other entities compare by their GetEntityCompareValue
        /// results.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            if (obj is Person person)
            {
                return CompareTo(person);
            }
            else
            {
                var other = obj as ICitaviEntity;

                return CitaviEntity.GetEntityCompareValue(this).CompareTo(CitaviEntity.GetEntityCompareValue(other));
            }
        }

        #endregion

        #region IProjectEntity Members

        CitaviEntityCollection<Person> IProjectEntity<Person>.ProjectCollection => Project.Persons;

        #endregion

        #region IResortAfterItemChange<Person> Members

        /// <summary>
        /// Returning true keeps the person's position in sorted collections. Args whose property is
        /// not a person descriptor return false, so a re-sort happens.
        /// </summary>
        bool IResortAfterItemChange<Person>.SuppressResort(PropertyChangedEventArgs<Person> e)
        {
            if (e.Property is not PersonPropertyDescriptor personPropertyDescriptor)
            {
                return false;
            }

            switch (personPropertyDescriptor.PropertyId)
            {
                // Entity-link changes do not affect any name used for sorting.
                case PersonPropertyId.EntityLinks:
                    return true;
                case PersonPropertyId.Protected:
                    // There is no need to re-sort when the protected flag is set.
                    // If a person is added/changed/removed to the collection it happens on the corresponding property of the reference and both will be refreshed anyway.
                    return true;
                default:
                    return false;
            }
        }

        #endregion

        #region Data Contract

        /// <summary>
        /// The data contract members read and write _valueData directly. They clean strings but
        /// skip validation, rekeying, FullName invalidation and notifications; OnDeserializing
        /// handles the FullName cache.
        /// </summary>
        [CitaviDataMember]
        private string DataContractAbbreviation
        {
            get => _valueData.Abbreviation;

            set
            {
                value = PersonPropertyDescriptor.Abbreviation.Clean(value);
                _valueData.Abbreviation = value;
            }
        }

        [CitaviDataMember]
        private string DataContractFirstName
        {
            get => _valueData.FirstName;

            set
            {
                value = PersonPropertyDescriptor.FirstName.Clean(value);
                _valueData.FirstName = value;
            }
        }

        /// <summary>
        /// Read-only: exposes the computed FullName under the name FullNameForSearch. With no
        /// setter, the value is never read back.
        /// </summary>
        [BreezeDataMember(Name = "FullNameForSearch")]
        private string DataContractFullName
        {
            get => FullName;
        }

        [CitaviDataMember]
        private string DataContractLastName
        {
            get => _valueData.LastName;

            set
            {
                value = PersonPropertyDescriptor.LastName.Clean(value);
                _valueData.LastName = value;
            }
        }

        [CitaviDataMember]
        private string DataContractLastNameForSorting
        {
            get => _valueData.LastNameForSorting;

            set
            {
                value = PersonPropertyDescriptor.LastNameForSorting.Clean(value);
                _valueData.LastNameForSorting = value;
            }
        }

        [CitaviDataMember]
        private string DataContractMiddleName
        {
            get => _valueData.MiddleName;

            set
            {
                value = PersonPropertyDescriptor.MiddleName.Clean(value);
                _valueData.MiddleName = value;
            }
        }

        [CitaviDataMember]
        private string DataContractNotes
        {
            get => _valueData.Notes;

            set
            {
                value = PersonPropertyDescriptor.Notes.Clean(value);
                _valueData.Notes = value;
            }
        }

        [CitaviDataMember]
        private string DataContractPrefix
        {
            get => _valueData.Prefix;

            set
            {
                value = PersonPropertyDescriptor.Prefix.Clean(value);
                _valueData.Prefix = value;
            }
        }

        /// <summary>
        /// Protected and Sex are stored as received, with no check for defined enum values.
        /// </summary>
        [CitaviDataMember]
        private bool DataContractProtected
        {
            get => _valueData.Protected;
            set => _valueData.Protected = value;
        }

        [CitaviDataMember]
        private string DataContractSuffix
        {
            get => _valueData.Suffix;

            set
            {
                value = PersonPropertyDescriptor.Suffix.Clean(value);
                _valueData.Suffix = value;
            }
        }

        [CitaviDataMember]
        private Sex DataContractSex
        {
            get => _valueData.Sex;
            set => _valueData.Sex = value;
        }

        /// <summary>
        /// Sex exposed as text under the name "Sex". Null or empty sets Sex.None.
        /// </summary>
        [BreezeDataMember(Name = "Sex")]
        private string DataContractSex2
        {
            get => _valueData.Sex.ToString();

            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    _valueData.Sex = Sex.None;
                    return;
                }

                // Text that Enum.TryParse cannot read throws ArgumentException and leaves the
                // stored sex unchanged.
                if (!Enum.TryParse<Sex>(value, out var sex))
                    throw new ArgumentException(StringUtility.FormatString("Illegal value for Person.Sex: {0}", value));

                _valueData.Sex = sex;
            }
        }

        [CitaviDataMember]
        private string DataContractTitle
        {
            get => _valueData.Title;

            set
            {
                value = PersonPropertyDescriptor.Title.Clean(value);
                _valueData.Title = value;
            }
        }

        /// <summary>
        /// Runs before members are assigned, so the first FullName read after deserialization is
        /// computed from the loaded parts.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            _updateFullName = true;
        }

        #endregion
    }
}
