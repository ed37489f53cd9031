/*
 * Defines the sealed descriptor type for Person properties and the metadata kept for each id:
 * whether the property is writable, which table column backs it, its data type, whether it is part
 * of the person key, how its values are cleaned and how two persons are ordered by it. The
 * constructor is private and the static fields hold one instance per id; equality and hashing use
 * only the id, so two descriptors with the same id are equal. Ids below 100 are cast to
 * CitaviEntityPropertyId and answered by the shared descriptors in
 * CitaviPropertyDescriptorServices wherever no Person-specific case applies. Static helpers look
 * descriptors up by id or name, list the writable properties in which two persons differ, and
 * expand a name list containing "Reset" into every writable descriptor.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using ZenlaNia.Citavi.Comparers;
using ZenlaNia.Resources;
#nullable enable
namespace ZenlaNia.Citavi.Metadata
{
    [Serializable()]
    public sealed partial class PersonPropertyDescriptor : CitaviPropertyDescriptor<Person>, ICitaviPropertyDescriptorInternal, ICitaviPropertyDescriptor, ISerializable, IEquatable<PersonPropertyDescriptor>
    {
        #region Constructors
        /// <summary>
        /// Private: instances come from the static readonly fields, each built with its own id, and
        /// PropertyId is assigned only here through its private setter.
        /// </summary>
        PersonPropertyDescriptor(PersonPropertyId propertyId)
        {
            this.PropertyId = propertyId;
        }
        #endregion
        #region Properties

        /// <inheritdoc />
        public override bool CanSetValue
        {
            get
            {
                // The eleven writable ids match the cases in SetValue and WillUpdate; Key,
                // IsOrganization, References and SeriesTitles are read-only, and every other id is
                // cast to CitaviEntityPropertyId and answered by the shared descriptor.
                switch(PropertyId)
                {
                    case PersonPropertyId.Abbreviation:
                    case PersonPropertyId.FirstName:
                    case PersonPropertyId.LastName:
                    case PersonPropertyId.LastNameForSorting:
                    case PersonPropertyId.MiddleName:
                    case PersonPropertyId.Notes:
                    case PersonPropertyId.Prefix:
                    case PersonPropertyId.Protected:
                    case PersonPropertyId.Sex:
                    case PersonPropertyId.Suffix:
                    case PersonPropertyId.Title:
                        return true;
                    case PersonPropertyId.Key:
                    case PersonPropertyId.IsOrganization:
                    case PersonPropertyId.References:
                    case PersonPropertyId.SeriesTitles:
                        return false;
                    default: return CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)this.PropertyId).CanSetValue;
                }
            }
        }
        #endregion
        #region Implementation

        /// <inheritdoc />
        public override Type ComponentType => typeof(Person);

        /// <inheritdoc />
        internal override ITableFieldDescriptor<Person>? CorrespondingTableFieldDescriptor
        {
            get
            {
                // Only properties backed by a PersonTableFieldDescriptor column return one;
                // derived or linked properties such as FullName, Key, References and SeriesTitles
                // return null. The default case throws, so a new PersonPropertyId without a case
                // here fails the first time this property is read for it.
                switch(this.PropertyId)
                {
                    case PersonPropertyId.Id: return PersonTableFieldDescriptor.ID;
                    case PersonPropertyId.CreatedBy: return PersonTableFieldDescriptor.CreatedBy;
                    case PersonPropertyId.CreatedOn: return PersonTableFieldDescriptor.CreatedOn;
                    case PersonPropertyId.EntityLinks: return null;
                    case PersonPropertyId.FullName: return null;
                    case PersonPropertyId.IsBound: return null;
                    case PersonPropertyId.ModifiedBy: return PersonTableFieldDescriptor.ModifiedBy;
                    case PersonPropertyId.ModifiedOn: return PersonTableFieldDescriptor.ModifiedOn;
                    case PersonPropertyId.Project: return null;
                    case PersonPropertyId.Key: return null;
                    case PersonPropertyId.Abbreviation: return PersonTableFieldDescriptor.Abbreviation;
                    case PersonPropertyId.FirstName: return PersonTableFieldDescriptor.FirstName;
                    case PersonPropertyId.IsOrganization: return null;
                    case PersonPropertyId.LastName: return PersonTableFieldDescriptor.LastName;
                    case PersonPropertyId.LastNameForSorting: return PersonTableFieldDescriptor.LastNameForSorting;
                    case PersonPropertyId.MiddleName: return PersonTableFieldDescriptor.MiddleName;
                    case PersonPropertyId.Notes: return PersonTableFieldDescriptor.Notes;
                    case PersonPropertyId.Prefix: return PersonTableFieldDescriptor.Prefix;
                    case PersonPropertyId.Protected: return PersonTableFieldDescriptor.Protected;
                    case PersonPropertyId.References: return null;
                    case PersonPropertyId.SeriesTitles: return null;
                    case PersonPropertyId.Sex: return PersonTableFieldDescriptor.Sex;
                    case PersonPropertyId.Suffix: return PersonTableFieldDescriptor.Suffix;
                    case PersonPropertyId.Title: return PersonTableFieldDescriptor.Title;
                    default: throw new System.NotImplementedException("Which PersonPropertyId has been forgotten here?");
                }
            }
        }
        /// <inheritdoc />
        public override Type DataType
        {
            get
            {
                // Both flags are bool, References and SeriesTitles report their collection types,
                // and Sex reports the Sex enum; any other id of 100 or more is a string, and lower
                // ids take the type from the shared descriptor.
                switch(this.PropertyId)
                {
                    case PersonPropertyId.IsOrganization:
                    case PersonPropertyId.Protected: return typeof(bool);
                    case PersonPropertyId.References: return typeof(KeyedEntityReferenceCollection<Person>);
                    case PersonPropertyId.SeriesTitles: return typeof(PersonSeriesTitleCollection);
                    case PersonPropertyId.Sex: return typeof(Sex);
                    default:
                        {
                            if ((int)PropertyId >= 100)
                            {
                                return typeof(string);
                            }
                            else
                            {
                                return CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)this.PropertyId).DataType;
                            }
                        }
                }
            }
        }
        /// <summary>
        /// Gets a <see cref="bool"/> indicating whether this property is part of the key.
        /// </summary>
        public bool IsPartOfKey
        {
            get
            {
                // True only for the six name parts Abbreviation, FirstName, LastName, MiddleName,
                // Prefix and Suffix; LastNameForSorting, Title and all other ids return false.
                switch (PropertyId)
                {
                    case PersonPropertyId.Abbreviation:
                    case PersonPropertyId.FirstName:
                    case PersonPropertyId.LastName:
                    case PersonPropertyId.MiddleName:
                    case PersonPropertyId.Prefix:
                    case PersonPropertyId.Suffix:
                        return true;
                    default:
                        return false;

                }
            }
        }
        /// <summary>
        /// Gets the <see cref="PersonPropertyId"/> described by this descriptor.
        /// </summary>
        public PersonPropertyId PropertyId { get; private set; }
        /// <summary>
        /// Gets the <see cref="System.Enum" /> that represents the property name.
        /// </summary>
        public override System.Enum PropertyEnum => this.PropertyId;
        /// <summary>Cleans the specified value from all illegal characters.</summary>
        /// <param name="value">The value.</param>
        /// <returns>The specified value without any illegal characters.</returns>
        public string? Clean(string? value)
        {
            // The name fields and Title strip the characters in
            // StringUtility.Settings.IllegalCharactersLocalized, Notes uses the one-argument
            // StringUtility.Clean, and every other id returns the value unchanged, null included.
            switch(this.PropertyId)
            {
                case PersonPropertyId.Abbreviation:
                case PersonPropertyId.FirstName:
                case PersonPropertyId.LastName:
                case PersonPropertyId.LastNameForSorting:
                case PersonPropertyId.MiddleName:
                case PersonPropertyId.Prefix:
                case PersonPropertyId.Suffix:
                case PersonPropertyId.Title: return StringUtility.Clean(value, StringUtility.Settings.IllegalCharactersLocalized);
                case PersonPropertyId.Notes: return StringUtility.Clean(value);
                default: return value;
            }
        }
        #region Comparison and Equality
        /// <inheritdoc />
        public override int Compare(Person? x, Person? y)
        {
            // Null persons sort first: (null, null) gives 0, (null, person) gives -1 and (person,
            // null) gives 1, before any property is read.
            if (x == null)
            {
                return y == null ? 0 : -1;
            }

            if (y == null)
            {
                return 1;
            }

            switch (PropertyId)
            {
                case PersonPropertyId.FullName:
                    {
                        // FullName and LastName sort on the resolved sorting names, each passed
                        // through StringUtility.GetCompareValue when not null and then compared by
                        // the current culture's rules, so the same two persons can compare
                        // differently under another culture.
                        var fullNameX = x.GetFullNameForSortingResolved();
                        var compareX = fullNameX == null ? null : StringUtility.GetCompareValue(fullNameX);
                        var fullNameY = y.GetFullNameForSortingResolved();
                        var compareY = fullNameY == null ? null : StringUtility.GetCompareValue(fullNameY);
                        return StringComparer.CurrentCulture.Compare(compareX, compareY);
                    }
                case PersonPropertyId.LastName:
                    {
                        var lastNameX = x.GetLastNameForSortingResolved();
                        var compareX = lastNameX == null ? null : StringUtility.GetCompareValue(lastNameX);
                        var lastNameY = y.GetLastNameForSortingResolved();
                        var compareY = lastNameY == null ? null : StringUtility.GetCompareValue(lastNameY);
                        return StringComparer.CurrentCulture.Compare(compareX, compareY);
                    }
                case PersonPropertyId.LastNameForSorting:
                    {
                        // LastNameForSorting compares the raw stored strings under the current
                        // culture, without GetCompareValue.
                        return StringComparer.CurrentCulture.Compare(x.LastNameForSorting, y.LastNameForSorting);
                    }
                case PersonPropertyId.FirstName:
                case PersonPropertyId.MiddleName:
                case PersonPropertyId.Prefix:
                case PersonPropertyId.Suffix:
                    {
                        var v1 = x.GetValue(this.PropertyId);
                        var v2 = y.GetValue(this.PropertyId);
                        // Values are read through GetValue with this id and keep nulls first, like
                        // the persons themselves; non-null values are converted with ToString and
                        // normalized by GetCompareValue before the culture comparison.
                        if (v1 == null)
                        {
                            return v2 == null ? 0 : -1;
                        }
                        else if (v2 == null)
                        {
                            return 1;
                        }
                        else
                        {
                            return StringComparer.CurrentCulture.Compare(StringUtility.GetCompareValue(v1.ToString()), StringUtility.GetCompareValue(v2.ToString()));
                        }
                    }
                case PersonPropertyId.Key:
                    {
                        // Keys compare ordinally and ignore case, so "ab" against "AB" gives 0.
                        return StringComparer.OrdinalIgnoreCase.Compare(x.Key, y.Key);
                    }
                case PersonPropertyId.IsOrganization:
                    {
                        // bool.CompareTo puts false before true, so non-organizations sort ahead
                        // of organizations.
                        return x.IsOrganization.CompareTo(y.IsOrganization);
                    }
                case PersonPropertyId.Notes:
                case PersonPropertyId.Title:
                    {
                        // A null value is replaced by an empty string first, so a null Notes and
                        // an empty Notes compare as 0.
                        return StringComparer.CurrentCulture.Compare(StringUtility.GetCompareValue(x.GetValue(this.PropertyId)?.ToString() ?? string.Empty), StringUtility.GetCompareValue(y.GetValue(this.PropertyId)?.ToString() ?? string.Empty));
                    }
                case PersonPropertyId.Protected:
                    {
                        return x.Protected.CompareTo(y.Protected);
                    }
                case PersonPropertyId.References:
                    {
                        // Both collection properties use their own CompareTo; SeriesTitles first
                        // handles null collections with the same null-first order.
                        return x.References.CompareTo(y.References);
                    }
                case PersonPropertyId.SeriesTitles:
                    {
                        if (x.SeriesTitles == null)
                        {
                            return y.SeriesTitles == null ? 0 : -1;
                        }
                        else if (y.SeriesTitles == null)
                        {
                            return 1;
                        }
                        else
                        {
                            return x.SeriesTitles.CompareTo(y.SeriesTitles);
                        }
                    }
                case PersonPropertyId.Sex:
                    {
                        return x.Sex.CompareTo(y.Sex);
                    }
                default:
                    {
                        // Ids below 100 are compared by the shared descriptor; ids of 100 or more
                        // without a case fall through and compare as 0.
                        if ((int)PropertyId < 100)
                        {
                            return CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)this.PropertyId).Compare(x, y);
                        }
                        break;
                    }
            }

            return 0;
        }
        /// <inheritdoc />
        public override bool Equals(object? obj) => this.Equals(obj as PersonPropertyDescriptor);
        /// <inheritdoc />
        public bool Equals(PersonPropertyDescriptor? other)
        {
            // Equality depends only on PropertyId, which matches GetHashCode, so equal descriptors
            // also land in the same hash bucket.
            if (other is null)
            {
                return false;
            }
            return this.PropertyId == other.PropertyId;
        }
        #endregion
        /// <summary>
        /// Gets all differences between a fixed <paramref name="x"/> and a variable <paramref name="y"/> as <see cref="List{PersonPropertyDescriptor}"/>.
        /// </summary>
        /// <param name="x">The first <see cref="Person"/>.</param>
        /// <param name="y">The second <see cref="Person"/>.</param>
        /// <returns>A <see cref="List{PersonPropertyDescriptor}"/></returns>
        public static List<PersonPropertyDescriptor> GetDifferences(Person x, Person y)
        {
            // Both persons are required, and a null one throws ArgumentNullException naming the
            // parameter.
            if (x is null)
            {
                throw new ArgumentNullException(nameof(x));
            }

            if (y is null)
            {
                throw new ArgumentNullException(nameof(y));
            }

            var l = new List<PersonPropertyDescriptor>();

            // Compares the stored _valueData fields with string.CompareOrdinal, so a difference in
            // case counts and null differs from an empty string; LastNameForSorting alone is read
            // through its property. Only the eleven writable properties are checked, and the list
            // follows this fixed order.
            if (string.CompareOrdinal(x._valueData.Abbreviation, y._valueData.Abbreviation) != 0)
            {
                l.Add(Abbreviation);
            }
            if (string.CompareOrdinal(x._valueData.FirstName, y._valueData.FirstName) != 0)
            {
                l.Add(FirstName);
            }
            if (string.CompareOrdinal(x._valueData.LastName, y._valueData.LastName) != 0)
            {
                l.Add(LastName);
            }
            if (string.CompareOrdinal(x.LastNameForSorting, y.LastNameForSorting) != 0)
            {
                l.Add(LastNameForSorting);
            }
            if (string.CompareOrdinal(x._valueData.MiddleName, y._valueData.MiddleName) != 0)
            {
                l.Add(MiddleName);
            }
            if (string.CompareOrdinal(x._valueData.Notes, y._valueData.Notes) != 0)
            {
                l.Add(Notes);
            }
            if (string.CompareOrdinal(x._valueData.Prefix, y._valueData.Prefix) != 0)
            {
                l.Add(Prefix);
            }
            if (x._valueData.Protected != y._valueData.Protected)
            {
                l.Add(Protected);
            }
            if (x._valueData.Sex != y._valueData.Sex)
            {
                l.Add(Sex);
            }
            if (string.CompareOrdinal(x._valueData.Suffix, y._valueData.Suffix) != 0)
            {
                l.Add(Suffix);
            }
            if (string.CompareOrdinal(x._valueData.Title, y._valueData.Title) != 0)
            {
                l.Add(Title);
            }

            return l;
        }
        /// <inheritdoc />
        public override int GetHashCode() => this.PropertyId.GetHashCode();

        /// <inheritdoc />
        public override string GetNameLocalized(bool shortVersion = false, CultureInfo? culture = null)
        {
            // Ids below 100 take their name from the shared descriptor; other ids look up a
            // resource by the type name "Person" and the enum member name, with the given culture,
            // which may be null.
            if ((int)this.PropertyId < 100)
            {
                return CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)this.PropertyId).GetNameLocalized(shortVersion, culture);
            }

            return ResourceHelper.GetPropertyName(nameof(Person), this.PropertyId.ToString(), culture);
        }

        /// <inheritdoc />
        public string GetNameLocalized(bool shortVersion = false) => this.GetNameLocalized(shortVersion, null);

        /// <summary>Gets a <see cref="PersonPropertyDescriptor"/> by its <see cref="PersonPropertyId"/>.</summary>
        /// <param name="propertyId">The <see cref="PersonPropertyId"/> which relates to a <see cref="PersonPropertyId"/>.</param>
        /// <returns>
        /// A <see cref="PersonPropertyDescriptor"/> if found; otherwise a <see cref="KeyNotFoundException"/> is thrown.
        /// </returns>
        /// <exception cref="KeyNotFoundException">Gets thrown when the specified <paramref name="propertyId"/> wasn't found.</exception>
        public static PersonPropertyDescriptor GetPropertyDescriptor(PersonPropertyId propertyId)
        {
            // Converts the id to its enum member name and looks it up with
            // TryGetPropertyDescriptor; an id without a static descriptor, or a numeric value with
            // no enum name, yields null, which becomes KeyNotFoundException.
            var propertyDescriptor = TryGetPropertyDescriptor(propertyId.ToString());

            //  Prevent those evil NullReferenceException
            if (propertyDescriptor == null)
            {
                throw new KeyNotFoundException($"PropertyDescriptor {propertyId} does not exist.");
            }

            return propertyDescriptor;
        }

        /// <summary>
        /// Gets a <see cref="PersonPropertyDescriptor"/> by its <see cref="PersonPropertyId"/> name.
        /// </summary>
        /// <param name="propertyId">The <see cref="PersonPropertyId"/> which relates to a <see cref="PersonPropertyId"/>.</param>
        /// <returns>
        /// A <see cref="PersonPropertyDescriptor"/> if found; otherwise a <see cref="KeyNotFoundException"/> is thrown.
        /// </returns>
        /// <exception cref="KeyNotFoundException">Gets thrown when the specified <paramref name="propertyId"/> wasn't found.</exception>
        public static PersonPropertyDescriptor GetPropertyDescriptor(string propertyId)
        {
            // The name is parsed by StringUtility.TryParseEnum, and a name that fails to parse
            // throws KeyNotFoundException; a parsed id still goes through the id overload, which
            // can throw as well.
            if(StringUtility.TryParseEnum(propertyId, out PersonPropertyId propertyPropertyId))
            {
                return PersonPropertyDescriptor.GetPropertyDescriptor(propertyPropertyId);
            }

            throw new KeyNotFoundException("PropertyDescriptor " + propertyId + " does not exist.");
        }

        /// <summary>
        /// Gets the <see cref="PersonPropertyDescriptor"/>s for the specified property names.
        /// </summary>
        /// <param name="propertyNames">The names of the properties (<see cref="PersonPropertyId"/>).</param>
        public static IEnumerable<PersonPropertyDescriptor> GetPropertyDescriptors(IEnumerable<string> propertyNames)
        {
            // Null or empty input gives an empty sequence instead of an exception.
            if (propertyNames is null || !propertyNames.Any())
            {
                return Enumerable.Empty<PersonPropertyDescriptor>();
            }

            // A "Reset" entry anywhere in the list overrides every other name and returns each
            // descriptor whose CanSetValue is true.
            if (propertyNames.Contains("Reset"))
            {
                return GetPropertyDescriptors().Where(propertyDescriptor => propertyDescriptor.CanSetValue);
            }

            // Select is deferred, so an unknown name throws KeyNotFoundException only when the
            // result is enumerated, not when this method returns, and the input sequence is
            // enumerated again at that point.
            return propertyNames.Select(propertyName => GetPropertyDescriptor(propertyName));
        }
        #endregion
    }
}
