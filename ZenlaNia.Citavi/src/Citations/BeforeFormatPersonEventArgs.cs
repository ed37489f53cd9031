/*
 * Carries one person from a person field group to handlers before it is formatted, together with a
 * fixed flag telling whether the person takes part in resolving ambiguity. Handlers can swap the
 * person, cancel, or change name order, name part formats, middle-name usage, separators, spacing,
 * hyphen, font styles, suffix suppression, prefix abbreviation and sort option. Most setters store
 * a new value and set Dirty, after returning early on an unchanged value. Cancel, TextUnits,
 * NameSuffixSeparator and NameSuffixSeparatorFontStyle leave Dirty untouched.
 */
using ZenlaNia.Drawing;

namespace ZenlaNia.Citavi.Citations
{
    public class BeforeFormatPersonEventArgs : System.EventArgs
    {
        internal Person _person;
        internal bool _abbreviateNamePrefix;
        internal NameFormat _firstNameFormat;
        internal FontStyle _firstAndMiddleNameFontStyle;
        /// <summary>
        /// Defaults: a comma between last and first name, single spaces for the three spacing
        /// settings, and a hyphen in first and middle names. _nameSuffixSeparator has no
        /// initializer and starts null.
        /// </summary>
        internal string _lastNameFirstNameSeparator = ",";
        internal FontStyle _lastNameFirstNameSeparatorFontStyle;
        internal FontStyle _lastNameFontStyle;
        internal NameFormat _middleNameFormat;
        internal MiddleNameUsage _middleNameUsage;
        internal PersonNameOrder _nameOrder;
        internal FontStyle _namePrefixFontStyle;
        internal FontStyle _nameSuffixFontStyle;
        internal string _nameSuffixSeparator;
        internal FontStyle _nameSuffixSeparatorFontStyle;
        internal bool _suppressNameSuffix;
        internal string _spaceBetweenLastAndFirstnames = " ";
        internal string _spaceBetweenPrefixAndName = " ";
        internal string _spaceInAndBetweenFirstAndMiddlenames = " ";
        internal string _hyphenInFirstAndMiddlenames = "-";
        internal PersonTextFormatterBibliographySortOption _sortOption;
        /// <summary>
        /// Created on first read of TextUnits.
        /// </summary>
        internal TextUnitCollection _textUnits;

        /// <summary>
        /// Index, Group and ResolveAmbiguity are fixed for the lifetime of the arguments. The
        /// person goes straight to the field, so construction leaves Dirty false.
        /// </summary>
        public BeforeFormatPersonEventArgs(Person person, int index, PersonFieldGroup group, bool resolveAmbiguity)
        {
            _person = person;
            Index = index;
            Group = group;
            ResolveAmbiguity = resolveAmbiguity;
        }

        #region Properties

        public Person Person
        {
            get { return _person; }
            set
            {
                // There is no equality check here: any assignment, even of the same person, sets
                // Dirty.
                _person = value;
                Dirty = true;
            }
        }
        /// <summary>
        /// Only setters of this class can set it, and nothing resets it, so it records whether any
        /// tracked setting was changed at least once.
        /// </summary>
        public bool Dirty { get; private set; }
        /// <summary>
        /// The <see cref="PersonFieldGroup"/> containing the <see cref="Person"/>.
        /// </summary>
        public PersonFieldGroup Group { get; }
        /// <summary>
        /// The index of <see cref="Person"/> in its <see cref="Group"/>.
        /// </summary>
        public int Index { get; }
        /// <summary>
        /// Gets a value indicating if this person is responsible for ambiguity.
        /// </summary>
        public bool ResolveAmbiguity { get; }
        /// <summary>
        /// Gets or sets a value indicating if the prefix should be abbreviated.
        /// </summary>
        public bool AbbreviateNamePrefix
        {
            get { return _abbreviateNamePrefix; }
            set
            {
                // Equal values return early, so re-assigning the current setting keeps Dirty
                // false; the value setters below repeat this pattern.
                if (value == _abbreviateNamePrefix)
                {
                    return;
                }

                _abbreviateNamePrefix = value;
                Dirty = true;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether to cancel the formatting.
        /// </summary>
        public bool Cancel { get; set; }
        public NameFormat FirstNameFormat
        {
            get { return _firstNameFormat; }
            set
            {
                if (value == _firstNameFormat)
                {
                    return;
                }

                _firstNameFormat = value;
                Dirty = true;
            }
        }
        public FontStyle FirstAndMiddleNameFontStyle
        {
            get { return _firstAndMiddleNameFontStyle; }
            set
            {
                if (value == _firstAndMiddleNameFontStyle)
                {
                    return;
                }

                _firstAndMiddleNameFontStyle = value;
                Dirty = true;
            }
        }
        public string LastNameFirstNameSeparator
        {
            get { return _lastNameFirstNameSeparator; }
            set
            {
                // String == compares text, so an equal string from another instance does not set
                // Dirty. A null value is accepted and stored.
                if (value == _lastNameFirstNameSeparator)
                {
                    return;
                }

                _lastNameFirstNameSeparator = value;
                Dirty = true;
            }
        }
        public FontStyle LastNameFirstNameSeparatorFontStyle
        {
            get { return _lastNameFirstNameSeparatorFontStyle; }
            set
            {
                if (value == _lastNameFirstNameSeparatorFontStyle)
                {
                    return;
                }

                _lastNameFirstNameSeparatorFontStyle = value;
                Dirty = true;
            }
        }
        public FontStyle LastNameFontStyle
        {
            get { return _lastNameFontStyle; }
            set
            {
                if (value == _lastNameFontStyle)
                {
                    return;
                }

                _lastNameFontStyle = value;
                Dirty = true;
            }
        }
        public NameFormat MiddleNameFormat
        {
            get { return _middleNameFormat; }
            set
            {
                if (value == _middleNameFormat)
                {
                    return;
                }

                _middleNameFormat = value;
                Dirty = true;
            }
        }
        public MiddleNameUsage MiddleNameUsage
        {
            get { return _middleNameUsage; }
            set
            {
                if (value == _middleNameUsage)
                {
                    return;
                }

                _middleNameUsage = value;
                Dirty = true;
            }
        }
        public PersonNameOrder NameOrder
        {
            get { return _nameOrder; }
            set
            {
                if (value == _nameOrder)
                {
                    return;
                }

                _nameOrder = value;
                Dirty = true;
            }
        }
        public FontStyle NamePrefixFontStyle
        {
            get { return _namePrefixFontStyle; }
            set
            {
                if (value == _namePrefixFontStyle)
                {
                    return;
                }

                _namePrefixFontStyle = value;
                Dirty = true;
            }
        }
        public FontStyle NameSuffixFontStyle
        {
            get { return _nameSuffixFontStyle; }
            set
            {
                if (value == _nameSuffixFontStyle)
                {
                    return;
                }

                _nameSuffixFontStyle = value;
                Dirty = true;
            }
        }
        public string NameSuffixSeparator
        {
            get { return _nameSuffixSeparator; }
            set
            {
                if (value == _nameSuffixSeparator)
                {
                    return;
                }

                // This setter stores the value without setting Dirty, so a change made only here
                // is not reported through Dirty.
                _nameSuffixSeparator = value;
            }
        }
        public FontStyle NameSuffixSeparatorFontStyle
        {
            get { return _nameSuffixSeparatorFontStyle; }
            set
            {
                if (value == _nameSuffixSeparatorFontStyle)
                {
                    return;
                }

                // As with NameSuffixSeparator, a change here stores the value but leaves Dirty as
                // it was.
                _nameSuffixSeparatorFontStyle = value;
            }
        }
        public string SpaceBetwenLastAndFirstnames
        {
            get { return _spaceBetweenLastAndFirstnames; }
            set
            {
                // Equals is called on value, so assigning null throws NullReferenceException. The
                // comparison is ordinal, so strings that differ only in case count as a change and
                // set Dirty.
                if (value.Equals(_spaceBetweenLastAndFirstnames, System.StringComparison.Ordinal))
                {
                    return;
                }

                _spaceBetweenLastAndFirstnames = value;
                Dirty = true;
            }
        }
        public string SpaceBetweenPrefixAndName
        {
            get { return _spaceBetweenPrefixAndName; }
            set
            {
                // Same rule as SpaceBetwenLastAndFirstnames: the value must not be null and is
                // compared ordinally; the hyphen setter below does the same.
                if (value.Equals(_spaceBetweenPrefixAndName, System.StringComparison.Ordinal))
                {
                    return;
                }

                _spaceBetweenPrefixAndName = value;
                Dirty = true;
            }
        }
        public string SpaceInAndBetweenFirstAndMiddlenames
        {
            get { return _spaceInAndBetweenFirstAndMiddlenames; }
            set
            {
                if (value.Equals(_spaceInAndBetweenFirstAndMiddlenames, System.StringComparison.Ordinal))
                {
                    return;
                }

                _spaceInAndBetweenFirstAndMiddlenames = value;
                Dirty = true;
            }
        }
        public bool SuppressNameSuffix
        {
            get { return _suppressNameSuffix; }
            set
            {
                // Booleans compare by value. Because Dirty is never cleared, toggling this to true
                // and back to false still leaves Dirty true.
                if (value == _suppressNameSuffix)
                {
                    return;
                }

                _suppressNameSuffix = value;
                Dirty = true;
            }
        }
        public string HyphenInFirstAndMiddlenames
        {
            get { return _hyphenInFirstAndMiddlenames; }
            set
            {
                if (value.Equals(_hyphenInFirstAndMiddlenames, System.StringComparison.Ordinal))
                {
                    return;
                }

                _hyphenInFirstAndMiddlenames = value;
                Dirty = true;
            }
        }
        public PersonTextFormatterBibliographySortOption SortOption
        {
            get { return _sortOption; }
            set
            {
                if (value == _sortOption)
                {
                    return;
                }

                _sortOption = value;
                Dirty = true;
            }
        }
        /// <summary>
        /// Never null: the first read creates an empty collection, which handlers fill in place.
        /// Adding to it does not set Dirty.
        /// </summary>
        public TextUnitCollection TextUnits
        {
            get
            {
                if (_textUnits == null)
                {
                    _textUnits = new TextUnitCollection();
                }

                return _textUnits;
            }
        }
        #endregion
    }
}
