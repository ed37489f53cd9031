/*
 * Holds the stored name fields, notes, protection flag, sex and reserved data of a person as a
 * serializable data object tied to a Person entity. Each string property keeps null in its field
 * but reads as an empty string. Reserved data prefers the entity's own copy, serialized on read.
 * Clone copies every value onto a new object for another Person. GetChanges lists the properties
 * that differ between two instances.
 */
#region References

using ZenlaNia.Citavi.Metadata;
using System;
using System.Collections.Generic;

#endregion

namespace ZenlaNia.Citavi
{
    [Serializable]
    class PersonData : CitaviEntityData
    {
        #region Constructors

        public PersonData(Person person) : base(person) { }

        #endregion

        #region Properties

        private string _abbreviation;
        public string Abbreviation { get => _abbreviation ?? string.Empty; set => _abbreviation = value; }

        private string _firstName;
        public string FirstName { get => _firstName ?? string.Empty; set => _firstName = value; }

        private string _lastName;
        public string LastName { get => _lastName ?? string.Empty; set => _lastName = value; }

        private string _lastNameForSorting;
        public string LastNameForSorting { get => _lastNameForSorting ?? string.Empty; set => _lastNameForSorting = value; }

        private string _middleName;
        public string MiddleName { get => _middleName ?? string.Empty; set => _middleName = value; }

        private string _notes;
        public string Notes { get => _notes ?? string.Empty; set => _notes = value; }

        private string _prefix;
        public string Prefix { get => _prefix ?? string.Empty; set => _prefix = value; }

        public bool Protected { get; set; }

        private string _reservedData;
        public string ReservedData
        {
            get
            {
                var person = (Person)Entity;
                return person._reservedData != null ? person._reservedData.SaveToString() : _reservedData;
            }
            // Whitespace-only or empty input is stored as null, so the getter falls back to null
            // when the entity has no reserved data of its own.
            set => _reservedData = string.IsNullOrWhiteSpace(value) ? null : value;
        }

        public Sex Sex { get; set; }

        private string _suffix;
        public string Suffix { get => _suffix ?? string.Empty; set => _suffix = value; }

        private string _title;
        public string Title { get => _title ?? string.Empty; set => _title = value; }

        #endregion

        #region Methods

        /// <summary>
        /// Copies the raw fields, so null strings stay null in the clone. _reservedData is filled
        /// from the ReservedData getter, which takes the entity's serialized data when present.
        /// Because the value is written straight to the field, it skips the setter's whitespace
        /// check.
        /// </summary>
        public PersonData Clone(Person parent)
        {

            return new PersonData(parent)
            {
                _abbreviation     = this._abbreviation,
                _firstName        = this._firstName,
                _lastName         = this._lastName,
                _lastNameForSorting = this._lastNameForSorting,
                _middleName       = this._middleName,
                _notes            = this._notes,
                _prefix           = this._prefix,
                Protected         = this.Protected,
                _reservedData     = this.ReservedData,
                Sex               = this.Sex,
                _suffix           = this._suffix,
                _title            = this._title,
            };
        }

        /// <summary>
        /// Yields lazily one descriptor for each differing property, in this order. String values
        /// are compared ordinally after null reads as empty, so a null FirstName and an empty one
        /// count as equal. ReservedData is not compared. Abbreviation is checked after Suffix, even
        /// though it is declared first.
        /// </summary>
        public IEnumerable<PersonPropertyDescriptor> GetChanges(PersonData other)
        {
            if (!FirstName.Equals(other.FirstName, StringComparison.Ordinal))
                yield return PersonPropertyDescriptor.FirstName;
            if (!LastName.Equals(other.LastName, StringComparison.Ordinal))
                yield return PersonPropertyDescriptor.LastName;
            if (!LastNameForSorting.Equals(other.LastNameForSorting, StringComparison.Ordinal))
                yield return PersonPropertyDescriptor.LastNameForSorting;
            if (!MiddleName.Equals(other.MiddleName, StringComparison.Ordinal))
                yield return PersonPropertyDescriptor.MiddleName;
            if (!Notes.Equals(other.Notes, StringComparison.Ordinal))
                yield return PersonPropertyDescriptor.Notes;
            if (!Prefix.Equals(other.Prefix, StringComparison.Ordinal))
                yield return PersonPropertyDescriptor.Prefix;
            if (Protected != other.Protected)
                yield return PersonPropertyDescriptor.Protected;
            // Sex is compared with Equals rather than the ordinal string check, because it is not
            // a string property.
            if (!Sex.Equals(other.Sex))
                yield return PersonPropertyDescriptor.Sex;
            if (!Suffix.Equals(other.Suffix, StringComparison.Ordinal))
                yield return PersonPropertyDescriptor.Suffix;
            if (!Abbreviation.Equals(other.Abbreviation, StringComparison.Ordinal))
                yield return PersonPropertyDescriptor.Abbreviation;
            if (!Title.Equals(other.Title, StringComparison.Ordinal))
                yield return PersonPropertyDescriptor.Title;
        }

        #endregion
    }
}
