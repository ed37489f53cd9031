/*
 * Provides a fixed set of descriptors, one per LibraryPropertyId, that read, write, clean,
 * compare, localize and look up the properties of a Library. Each instance holds only its
 * PropertyId, and every member switches on it. Library-specific ids are handled here; the rest are
 * cast to CitaviEntityPropertyId and passed to the shared descriptor from
 * CitaviPropertyDescriptorServices. String lookups end at the static fields, and equality and
 * hashing depend on PropertyId alone. GetDifferences compares two libraries field by field and can
 * also compare their location lists. Serialization records the component type name and the id, and
 * hands reconstruction to a helper type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using ZenlaNia.Citavi.Comparers;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Metadata
{
    /// <summary>
    /// Serialized through the explicit ISerializable.GetObjectData at the end of the class, which
    /// writes only the type name and the id.
    /// </summary>
    [Serializable]
    public sealed class LibraryPropertyDescriptor : CitaviPropertyDescriptor<Library>, ICitaviPropertyDescriptorInternal, ICitaviPropertyDescriptor, ISerializable, IEquatable<LibraryPropertyDescriptor>
    {
        #region Static Fields

        /// <summary>
        /// The constructor is private, so these fields are where descriptors are created, and every
        /// lookup method below returns one of these same objects.
        /// </summary>
        public static readonly LibraryPropertyDescriptor Id = new LibraryPropertyDescriptor(LibraryPropertyId.Id);
        public static readonly LibraryPropertyDescriptor CreatedBy = new LibraryPropertyDescriptor(LibraryPropertyId.CreatedBy);
        public static readonly LibraryPropertyDescriptor CreatedOn = new LibraryPropertyDescriptor(LibraryPropertyId.CreatedOn);
        public static readonly LibraryPropertyDescriptor EntityLinks = new LibraryPropertyDescriptor(LibraryPropertyId.EntityLinks);
        public static readonly LibraryPropertyDescriptor FullName = new LibraryPropertyDescriptor(LibraryPropertyId.FullName);
        public static readonly LibraryPropertyDescriptor IsBound = new LibraryPropertyDescriptor(LibraryPropertyId.IsBound);
        public static readonly LibraryPropertyDescriptor ModifiedBy = new LibraryPropertyDescriptor(LibraryPropertyId.ModifiedBy);
        public static readonly LibraryPropertyDescriptor ModifiedOn = new LibraryPropertyDescriptor(LibraryPropertyId.ModifiedOn);
        public static readonly LibraryPropertyDescriptor Project = new LibraryPropertyDescriptor(LibraryPropertyId.Project);
        public static readonly LibraryPropertyDescriptor Key = new LibraryPropertyDescriptor(LibraryPropertyId.Key);
        public static readonly LibraryPropertyDescriptor Abbreviation = new LibraryPropertyDescriptor(LibraryPropertyId.Abbreviation);
        public static readonly LibraryPropertyDescriptor Locations = new LibraryPropertyDescriptor(LibraryPropertyId.Locations);
        public static readonly LibraryPropertyDescriptor Name = new LibraryPropertyDescriptor(LibraryPropertyId.Name);
        public static readonly LibraryPropertyDescriptor Notes = new LibraryPropertyDescriptor(LibraryPropertyId.Notes);
        public static readonly LibraryPropertyDescriptor Priority = new LibraryPropertyDescriptor(LibraryPropertyId.Priority);

        #endregion

        #region Private Methods

        /// <summary>
        /// Stores only the id. Every other member derives its behavior by switching on this value.
        /// </summary>
        private LibraryPropertyDescriptor(LibraryPropertyId propertyId)
        {
            this.PropertyId = propertyId;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Abbreviation, Name and Notes are writable, which matches the three cases SetValue
        /// accepts. Key, Locations and Priority are read-only. Any other id takes its answer from
        /// the shared entity descriptor. The Reset path in GetPropertyDescriptors filters on this
        /// property.
        /// </summary>
        public override bool CanSetValue
        {
            get
            {
                switch (this.PropertyId)
                {
                    case LibraryPropertyId.Abbreviation:
                    case LibraryPropertyId.Name:
                    case LibraryPropertyId.Notes:
                        return true;
                    case LibraryPropertyId.Key:
                    case LibraryPropertyId.Locations:
                    case LibraryPropertyId.Priority:
                        return false;
                    default:
                        // The cast keeps the numeric value, so this branch relies on the id also
                        // being a valid CitaviEntityPropertyId.
                        return CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)this.PropertyId).CanSetValue;
                }
            }
        }

        public override Type ComponentType
        {
            get
            {
                return typeof(Library);
            }
        }

        /// <summary>
        /// Maps each property to its table column. EntityLinks, FullName, IsBound, Project, Key and
        /// Locations return null, which means they have no column of their own.
        /// </summary>
        internal override ITableFieldDescriptor<Library> CorrespondingTableFieldDescriptor
        {
            get
            {
                switch (this.PropertyId)
                {
                    case LibraryPropertyId.Id:
                        return LibraryTableFieldDescriptor.ID;
                    case LibraryPropertyId.CreatedBy:
                        return LibraryTableFieldDescriptor.CreatedBy;
                    case LibraryPropertyId.CreatedOn:
                        return LibraryTableFieldDescriptor.CreatedOn;
                    case LibraryPropertyId.EntityLinks:
                        return null;
                    case LibraryPropertyId.FullName:
                        return null;
                    case LibraryPropertyId.IsBound:
                        return null;
                    case LibraryPropertyId.ModifiedBy:
                        return LibraryTableFieldDescriptor.ModifiedBy;
                    case LibraryPropertyId.ModifiedOn:
                        return LibraryTableFieldDescriptor.ModifiedOn;
                    case LibraryPropertyId.Project:
                        return null;
                    case LibraryPropertyId.Key:
                        return null;
                    case LibraryPropertyId.Abbreviation:
                        return LibraryTableFieldDescriptor.Abbreviation;
                    case LibraryPropertyId.Locations:
                        return null;
                    case LibraryPropertyId.Name:
                        return LibraryTableFieldDescriptor.Name;
                    case LibraryPropertyId.Notes:
                        return LibraryTableFieldDescriptor.Notes;
                    case LibraryPropertyId.Priority:
                        return LibraryTableFieldDescriptor.Priority;

                    // Reached only for an id without a case above, so a new LibraryPropertyId
                    // needs a case added here.
                    default:
                        throw new NotImplementedException("Which LibraryPropertyId has been forgotten here?");
                }
            }
        }

        /// <summary>
        /// Locations and Priority have fixed types. Other ids whose numeric value is 100 or more
        /// are reported as string. Lower ids take the type from the shared entity descriptor.
        /// </summary>
        public override Type DataType
        {
            get
            {
                switch (this.PropertyId)
                {
                    case LibraryPropertyId.Locations:
                        return typeof(LibraryLocationCollection);
                    case LibraryPropertyId.Priority:
                        return typeof(int);
                    default:
                        if ((int)this.PropertyId >= 100)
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

        /// <summary>
        /// True only for Abbreviation and Name, the same two properties that Clean strips special
        /// characters from.
        /// </summary>
        public bool IsPartOfKey
        {
            get
            {
                switch (this.PropertyId)
                {
                    case LibraryPropertyId.Abbreviation:
                    case LibraryPropertyId.Name:
                        return true;
                    default:
                        return false;
                }
            }
        }

        public LibraryPropertyId PropertyId { get; private set; }

        public override Enum PropertyEnum
        {
            get { return this.PropertyId; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Normalizes text before it is stored. Abbreviation and Name drop
        /// IllegalCharacters.SpecialCharacters. Notes gets StringUtility's default cleaning. Any
        /// other property returns the input unchanged.
        /// </summary>
        public string Clean(string value)
        {
            switch (this.PropertyId)
            {
                case LibraryPropertyId.Abbreviation:
                case LibraryPropertyId.Name:
                    return StringUtility.Clean(value, IllegalCharacters.SpecialCharacters);
                case LibraryPropertyId.Notes:
                    return StringUtility.Clean(value);
                default:
                    return value;
            }
        }

        #endregion

        #region Sorting Methods

        /// <summary>
        /// Nulls sort first: two nulls compare as 0, a null x gives -1 and a null y gives 1. Only
        /// after both are non-null does the property switch apply.
        /// </summary>
        public override Int32 Compare(Library x, Library y)
        {
            if (x == null)
            {
                return (y == null ? 0 : -1);
            }

            if (y == null)
            {
                return 1;
            }

            switch (this.PropertyId)
            {
                case LibraryPropertyId.FullName:
                case LibraryPropertyId.Abbreviation:
                case LibraryPropertyId.Name:
                case LibraryPropertyId.Notes:
                    // Text properties are compared culture-sensitively on the
                    // StringUtility.GetCompareValue form of each value's ToString. FullName sorts
                    // this way even though it cannot be set.
                    return StringComparer.CurrentCulture.Compare(StringUtility.GetCompareValue(this.GetValue(x).ToString()), StringUtility.GetCompareValue(this.GetValue(y).ToString()));
                case LibraryPropertyId.Key:
                    // Ordinal and case-insensitive, so keys "abc" and "ABC" compare as 0.
                    return StringComparer.OrdinalIgnoreCase.Compare(x.Key, y.Key);
                case LibraryPropertyId.Locations:
                    // Ordering of location lists is left to the collection's own CompareTo.
                    return x.Locations.CompareTo(y.Locations);
                case LibraryPropertyId.Priority:
                    return x.Priority.CompareTo(y.Priority);
                default:
                    return CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)this.PropertyId).Compare(x, y);
            }
        }

        /// <summary>
        /// Any object that is not a LibraryPropertyDescriptor becomes null here, and the typed
        /// overload then returns false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as LibraryPropertyDescriptor);
        }

        /// <summary>
        /// Two descriptors are equal when their ids match, which keeps Equals consistent with
        /// GetHashCode.
        /// </summary>
        public bool Equals(LibraryPropertyDescriptor other)
        {
            if ((object)other == null)
            {
                return false;
            }
            return this.PropertyId == other.PropertyId;
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Public entry point that uses default options.
        /// </summary>
        public static List<LibraryPropertyDescriptor> GetDifferences(Library x, Library y)
        {
            return GetDifferences(x, y, null);
        }

        /// <summary>
        /// Throws on a null library. Null options are replaced by default
        /// CheckLibraryDifferenceOptions. The result lists changed properties in a fixed order:
        /// Abbreviation, Name, Notes, then Locations. Each appears at most once.
        /// </summary>
        internal static List<LibraryPropertyDescriptor> GetDifferences(Library x, Library y, CheckLibraryDifferenceOptions options)
        {
            if (x == null)
            {
                throw new ArgumentNullException(nameof(x));
            }

            if (y == null)
            {
                throw new ArgumentNullException(nameof(y));
            }

            if (options == null)
            {
                options = new CheckLibraryDifferenceOptions();
            }

            var diffs = new List<LibraryPropertyDescriptor>();

            // Ordinal comparison on the raw _valueData values, so null versus "" counts as a
            // difference, and so does any change of case. WillUpdate treats null and "" as equal.
            if (string.CompareOrdinal(x._valueData.Abbreviation, y._valueData.Abbreviation) != 0)
            {
                diffs.Add(LibraryPropertyDescriptor.Abbreviation);
            }

            if (string.CompareOrdinal(x._valueData.Name, y._valueData.Name) != 0)
            {
                diffs.Add(LibraryPropertyDescriptor.Name);
            }

            if (string.CompareOrdinal(x._valueData.Notes, y._valueData.Notes) != 0)
            {
                diffs.Add(LibraryPropertyDescriptor.Notes);
            }

            // Locations are compared only when the options ask for it. A count mismatch is enough
            // on its own. Equal counts are compared pair by pair at the same index, so the same
            // locations in a different order can register as a difference.
            if (options.CheckLocations)
            {
                if (x.Locations.Count != y.Locations.Count)
                {
                    diffs.Add(LibraryPropertyDescriptor.Locations);
                }
                else
                {
                    // Built once and reused for every pair, with CheckLibrary turned off.
                    var locationOptions = new CheckLocationDifferenceOptions
                    {
                        CheckLibrary = false
                    };

                    for (Int32 i = 0; i < x.Locations.Count; i++)
                    {
                        var l1 = x.Locations[i];
                        var l2 = y.Locations[i];

                        // Pairs for which == holds are skipped without a per-field comparison.
                        if (l1 == l2)
                            continue;

                        // The first differing pair is enough. The break keeps Locations from being
                        // added more than once.
                        if (LocationPropertyDescriptor.GetDifferences(l1, l2, locationOptions).Any())
                        {
                            diffs.Add(LibraryPropertyDescriptor.Locations);
                            break;
                        }
                    }
                }
            }
            return diffs;
        }

        /// <summary>
        /// Hash from the id alone, matching Equals, so descriptors work as dictionary keys.
        /// </summary>
        public override int GetHashCode()
        {
            return this.PropertyId.GetHashCode();
        }

        /// <summary>
        /// Ids below 100 use the shared entity descriptor's localized name and pass shortVersion
        /// on. Other ids are looked up in resources by the type name "Library" and the enum member
        /// name, and shortVersion is not used for them.
        /// </summary>
        public override string GetNameLocalized(bool shortVersion = false, CultureInfo culture = null)
        {
            if ((int)this.PropertyId < 100)
            {
                return CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)this.PropertyId).GetNameLocalized(shortVersion, culture);
            }
            else
            {
                return ResourceHelper.GetPropertyName(typeof(Library).Name, this.PropertyId.ToString(), culture);
            }
        }

        /// <summary>
        /// Convenience overload that passes a null culture to the overload above.
        /// </summary>
        public string GetNameLocalized(bool shortVersion = false)
        {
            return GetNameLocalized(shortVersion, culture: null);
        }

        /// <summary>
        /// Resolves through the enum member's name, so the name must match a case in
        /// TryGetPropertyDescriptor. Otherwise this throws KeyNotFoundException rather than
        /// returning null.
        /// </summary>
        public static LibraryPropertyDescriptor GetPropertyDescriptor(LibraryPropertyId propertyId)
        {
            var propertyDescriptor = TryGetPropertyDescriptor(propertyId.ToString());
            if (propertyDescriptor == null)
            {
                throw new KeyNotFoundException(string.Format("PropertyDescriptor {0} does not exist.", propertyId));
            }
            
            return propertyDescriptor;
        }

        /// <summary>
        /// Parses the string into LibraryPropertyId first. Text that does not parse throws
        /// KeyNotFoundException, just as an unmatched enum value does.
        /// </summary>
        public static LibraryPropertyDescriptor GetPropertyDescriptor(string propertyId)
        {
            if (StringUtility.TryParseEnum(propertyId, out LibraryPropertyId value, false) == true)
            {
                return GetPropertyDescriptor(value);
            }
            else
            {
                throw new KeyNotFoundException("PropertyDescriptor " + propertyId + " does not exist.");
            }
        }

        /// <summary>
        /// Null or empty input gives an empty sequence. A "Reset" entry anywhere replaces the whole
        /// request with every descriptor whose CanSetValue is true. Otherwise names are resolved
        /// through Select, which runs lazily, so an unknown name throws only when the result is
        /// enumerated.
        /// </summary>
        public static IEnumerable<LibraryPropertyDescriptor> GetPropertyDescriptors(IEnumerable<string> propertyNames)
        {
            if (propertyNames == null || !propertyNames.Any())
            {
                return Enumerable.Empty<LibraryPropertyDescriptor>();
            }

            if (propertyNames.Contains("Reset"))
            {
                return GetPropertyDescriptors().Where(propertyDescriptor => propertyDescriptor.CanSetValue);
            }

            return propertyNames.Select(propertyName => GetPropertyDescriptor(propertyName));
        }

        /// <summary>
        /// Lazily yields each of the 15 static descriptors once, alphabetically except Project,
        /// which comes last.
        /// </summary>
        public static IEnumerable<LibraryPropertyDescriptor> GetPropertyDescriptors()
        {
            yield return LibraryPropertyDescriptor.Abbreviation;
            yield return LibraryPropertyDescriptor.CreatedBy;
            yield return LibraryPropertyDescriptor.CreatedOn;
            yield return LibraryPropertyDescriptor.EntityLinks;
            yield return LibraryPropertyDescriptor.FullName;
            yield return LibraryPropertyDescriptor.Id;
            yield return LibraryPropertyDescriptor.IsBound;
            yield return LibraryPropertyDescriptor.Key;
            yield return LibraryPropertyDescriptor.Locations;
            yield return LibraryPropertyDescriptor.ModifiedBy;
            yield return LibraryPropertyDescriptor.ModifiedOn;
            yield return LibraryPropertyDescriptor.Name;
            yield return LibraryPropertyDescriptor.Notes;
            yield return LibraryPropertyDescriptor.Priority;

            yield return LibraryPropertyDescriptor.Project;
        }

        /// <summary>
        /// Library-specific properties are read straight from the item. Other ids are read by the
        /// shared entity descriptor. The direct cases dereference item, so a null item throws
        /// there.
        /// </summary>
        public override object GetValue(Library item)
        {
            switch (this.PropertyId)
            {
                case LibraryPropertyId.Abbreviation:
                    return item.Abbreviation;
                case LibraryPropertyId.FullName:
                    return item.FullName;
                case LibraryPropertyId.Key:
                    return item.Key;
                case LibraryPropertyId.Locations:
                    return item.Locations;
                case LibraryPropertyId.Name:
                    return item.Name;
                case LibraryPropertyId.Notes:
                    return item.Notes;
                case LibraryPropertyId.Priority:
                    return item.Priority;
                default:
                    return CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)this.PropertyId).GetValue(item);
            }
        }

        /// <summary>
        /// Only the three text properties accept writes. A value is stored through ToString and
        /// null stays null, so passing 5 for Name stores "5". Any other id throws
        /// NotImplementedException, matching CanSetValue being false for the listed read-only ids.
        /// </summary>
        public override void SetValue(Library item, object value)
        {
            switch (this.PropertyId)
            {
                case LibraryPropertyId.Abbreviation:
                    item.Abbreviation = value == null ? null : value.ToString();
                    break;
                case LibraryPropertyId.Name:
                    item.Name = value == null ? null : value.ToString();
                    break;
                case LibraryPropertyId.Notes:
                    item.Notes = value == null ? null : value.ToString();
                    break;
                default:
                    throw new NotImplementedException(string.Format("{0}.{1} is not implemented in {2}.{3}.", "PropertyId", this.PropertyId, this.GetType().Name, "SetValue"));
            }
        }

        /// <summary>
        /// Exact, case-sensitive match on the property name. "LocationsIds" is accepted as another
        /// name for Locations. An unknown name returns null instead of throwing.
        /// </summary>
        public static LibraryPropertyDescriptor TryGetPropertyDescriptor(string propertyName)
        {
            switch (propertyName)
            {
                case "Abbreviation":
                    return LibraryPropertyDescriptor.Abbreviation;
                case "CreatedBy":
                    return LibraryPropertyDescriptor.CreatedBy;
                case "CreatedOn":
                    return LibraryPropertyDescriptor.CreatedOn;
                case "EntityLinks":
                    return LibraryPropertyDescriptor.EntityLinks;
                case "FullName":
                    return LibraryPropertyDescriptor.FullName;
                case "Id":
                    return LibraryPropertyDescriptor.Id;
                case "IsBound":
                    return LibraryPropertyDescriptor.IsBound;
                case "Key":
                    return LibraryPropertyDescriptor.Key;
                case "LocationsIds":
                case "Locations":
                    return LibraryPropertyDescriptor.Locations;
                case "ModifiedBy":
                    return LibraryPropertyDescriptor.ModifiedBy;
                case "ModifiedOn":
                    return LibraryPropertyDescriptor.ModifiedOn;
                case "Name":
                    return LibraryPropertyDescriptor.Name;
                case "Notes":
                    return LibraryPropertyDescriptor.Notes;
                case "Project":
                    return LibraryPropertyDescriptor.Project;
                case "Priority":
                    return LibraryPropertyDescriptor.Priority;

            }
            return null;
        }

        /// <summary>
        /// Reports whether SetValue would change the stored text. The comparer treats null and ""
        /// as equal and otherwise compares ordinally. For example, item.Notes null with value ""
        /// gives false, while "a" versus "A" gives true. Only the three writable ids are handled.
        /// </summary>
        internal bool WillUpdate(Library item, object value)
        {
            switch (this.PropertyId)
            {
                case LibraryPropertyId.Abbreviation:
                    return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value == null ? null : value.ToString(), item.Abbreviation) == false;
                case LibraryPropertyId.Name:
                    return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value == null ? null : value.ToString(), item.Name) == false;
                case LibraryPropertyId.Notes:
                    return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value == null ? null : value.ToString(), item.Notes) == false;
                default:
                    throw new NotImplementedException(string.Format("{0}.{1} is not implemented in {2}.{3}.", "PropertyId", this.PropertyId, this.GetType().Name, "SetValue"));
            }
        }

        #endregion

        #region ICitaviPropertyDescriptor implementations

        /// <summary>
        /// Arguments that are not a Library become null through the as cast, so they sort like
        /// nulls in Compare.
        /// </summary>
        int ICitaviPropertyDescriptor.Compare(object x, object y)
        {
            return this.Compare(x as Library, y as Library);
        }

        /// <summary>
        /// Without an item this returns the plain localized name. With an item it uses the overload
        /// that takes the library.
        /// </summary>
        String ICitaviPropertyDescriptor.GetNameLocalized(object item, bool shortVersion)
        {
            var library = item as Library;
            if (item == null)
            {
                return this.GetNameLocalized(shortVersion);
            }
            return this.GetNameLocalized(library, shortVersion);
        }

        /// <summary>
        /// Returns null when no item is given. Otherwise it reads the value through the typed
        /// GetValue.
        /// </summary>
        object ICitaviPropertyDescriptor.GetValue(object item)
        {
            var library = item as Library;
            if (item == null)
            {
                return null;
            }
            return this.GetValue(library);
        }

        /// <summary>
        /// Returns an empty string for null or non-Library input. CreatedBy and ModifiedBy are
        /// resolved asynchronously to the user's FullName instead of the stored value. Every other
        /// property goes through GetValueAsString.
        /// </summary>
        async Task<String> ICitaviPropertyDescriptor.GetValueAsStringAsync(object item)
        {
            var library = item as Library;
            if (library == null)
            {
                return String.Empty;
            }
            if (this.PropertyId == LibraryPropertyId.CreatedBy)
            {
                return (await library.GetCreatedAsync()).FullName;
            }
            else if (this.PropertyId == LibraryPropertyId.ModifiedBy)
            {
                return (await library.GetModifiedAsync()).FullName;
            }

            return GetValueAsString(library);
        }

        /// <summary>
        /// A direct cast, so an item that is not a Library throws InvalidCastException instead of
        /// being ignored.
        /// </summary>
        void ICitaviPropertyDescriptor.SetValue(object item, object value)
        {
            this.SetValue((Library)item, value);
        }

        /// <summary>
        /// Tied to CanSetValue, so the properties that a reset marks as modified are exactly the
        /// ones the Reset lookup selects.
        /// </summary>
        bool ICitaviPropertyDescriptorInternal.SetModifiedOnReset
        {
            get
            {
                return CanSetValue;
            }
        }

        /// <summary>
        /// Exposes the typed column mapping above through the non-generic interface, including its
        /// null results.
        /// </summary>
        ITableFieldDescriptor ICitaviPropertyDescriptorInternal.CorrespondingTableFieldDescriptor
        {
            get
            {
                return this.CorrespondingTableFieldDescriptor;
            }
        }

        /// <summary>
        /// SetType redirects deserialization to LibraryPropertyDescriptorSerializationHelper, which
        /// receives only the component type name and the id.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.SetType(typeof(LibraryPropertyDescriptorSerializationHelper));
            info.AddValue("_componentType", this.ComponentType.Name);
            info.AddValue("_propertyId", this.PropertyId);
        }

        #endregion
    }
}
