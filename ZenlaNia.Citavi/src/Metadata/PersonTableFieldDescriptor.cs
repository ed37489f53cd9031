/*
 * Describes each column of the person table as a fixed set of singleton descriptors, and converts
 * between Person objects and the values stored in those columns. Every property and instance
 * method switches on FieldId to pick that column's type, default, size and read/write behaviour,
 * and falls back to the TableFieldDescriptor base for cases it does not list. Static helpers find
 * descriptors by name or id and list them in a fixed order, either all of them or per
 * CloudProjectSubset. EntityEquals walks that list and compares two persons column by column,
 * using each column's database form. UniqueFullName and SortFullName are derived from the person
 * when writing; UniqueFullName is skipped when reading back and reported as never needing an
 * update.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ZenlaNia.Citavi.Comparers;
using ZenlaNia.Security;

namespace ZenlaNia.Citavi.Metadata
{
    /// <summary>
    /// A column descriptor for the Person table. It is also the typed
    /// ITableFieldDescriptor&lt;Person&gt; used to read, write and compare a Person's column
    /// values.
    /// </summary>
    internal class PersonTableFieldDescriptor : TableFieldDescriptor, ITableFieldDescriptor<Person>
    {
        #region Predefined Table Field Descriptors

        #region Modification Info

        /// <summary>
        /// The constructor is private, so these static instances are the only descriptors of this
        /// class. Callers can therefore compare descriptors by reference, and the lookup methods
        /// below hand out these same objects.
        /// </summary>
        public static readonly PersonTableFieldDescriptor ID = new PersonTableFieldDescriptor(PersonTableFieldId.ID);
        public static readonly PersonTableFieldDescriptor CreatedBy = new PersonTableFieldDescriptor(PersonTableFieldId.CreatedBy);
        public static readonly PersonTableFieldDescriptor CreatedOn = new PersonTableFieldDescriptor(PersonTableFieldId.CreatedOn);
        public static readonly PersonTableFieldDescriptor ModifiedBy = new PersonTableFieldDescriptor(PersonTableFieldId.ModifiedBy);
        public static readonly PersonTableFieldDescriptor ModifiedOn = new PersonTableFieldDescriptor(PersonTableFieldId.ModifiedOn);

        #endregion Modification Info

        /// <summary>
        /// Descriptors for the person's own data columns. UniqueFullName and SortFullName hold
        /// values computed from the name parts rather than values stored on the person.
        /// </summary>
        public static readonly PersonTableFieldDescriptor Abbreviation = new PersonTableFieldDescriptor(PersonTableFieldId.Abbreviation);
        public static readonly PersonTableFieldDescriptor FirstName = new PersonTableFieldDescriptor(PersonTableFieldId.FirstName);
        public static readonly PersonTableFieldDescriptor LastName = new PersonTableFieldDescriptor(PersonTableFieldId.LastName);
        public static readonly PersonTableFieldDescriptor LastNameForSorting = new PersonTableFieldDescriptor(PersonTableFieldId.LastNameForSorting);
        public static readonly PersonTableFieldDescriptor UniqueFullName = new PersonTableFieldDescriptor(PersonTableFieldId.UniqueFullName);
        public static readonly PersonTableFieldDescriptor SortFullName = new PersonTableFieldDescriptor(PersonTableFieldId.SortFullName);
        public static readonly PersonTableFieldDescriptor MiddleName = new PersonTableFieldDescriptor(PersonTableFieldId.MiddleName);
        public static readonly PersonTableFieldDescriptor Notes = new PersonTableFieldDescriptor(PersonTableFieldId.Notes);
        public static readonly PersonTableFieldDescriptor Prefix = new PersonTableFieldDescriptor(PersonTableFieldId.Prefix);
        public static readonly PersonTableFieldDescriptor Protected = new PersonTableFieldDescriptor(PersonTableFieldId.Protected);
        public static readonly PersonTableFieldDescriptor ReservedData = new PersonTableFieldDescriptor(PersonTableFieldId.ReservedData);
        public static readonly PersonTableFieldDescriptor Sex = new PersonTableFieldDescriptor(PersonTableFieldId.Sex);
        public static readonly PersonTableFieldDescriptor Suffix = new PersonTableFieldDescriptor(PersonTableFieldId.Suffix);
        public static readonly PersonTableFieldDescriptor Title = new PersonTableFieldDescriptor(PersonTableFieldId.Title);

        #endregion Predefined Table Field Descriptors

        #region Instance Members

        private PersonTableFieldDescriptor(PersonTableFieldId fieldId) : base(fieldId)
        {
            // FieldId is the key every switch below uses. It is set once here, and its private
            // setter keeps it fixed afterwards.
            FieldId = fieldId;
        }

        #region Instance Properties

        /// <summary>
        /// Maps the column to the matching person property descriptor. UniqueFullName, SortFullName
        /// and ReservedData return null, so callers must handle a null result. An id with no case
        /// here throws NotImplementedException, which means a new PersonTableFieldId needs a case
        /// added here.
        /// </summary>
        public PersonPropertyDescriptor CorrespondingPropertyDescriptor
        {
            get
            {
                switch (FieldId)
                {
                    case PersonTableFieldId.ID:
                        return PersonPropertyDescriptor.Id;
                    case PersonTableFieldId.CreatedBy:
                        return PersonPropertyDescriptor.CreatedBy;
                    case PersonTableFieldId.CreatedOn:
                        return PersonPropertyDescriptor.CreatedOn;
                    case PersonTableFieldId.ModifiedBy:
                        return PersonPropertyDescriptor.ModifiedBy;
                    case PersonTableFieldId.ModifiedOn:
                        return PersonPropertyDescriptor.ModifiedOn;
                    case PersonTableFieldId.Abbreviation:
                        return PersonPropertyDescriptor.Abbreviation;
                    case PersonTableFieldId.FirstName:
                        return PersonPropertyDescriptor.FirstName;
                    case PersonTableFieldId.LastName:
                        return PersonPropertyDescriptor.LastName;
                    case PersonTableFieldId.LastNameForSorting:
                        return PersonPropertyDescriptor.LastNameForSorting;
                    case PersonTableFieldId.UniqueFullName:
                        return null;
                    case PersonTableFieldId.SortFullName:
                        return null;
                    case PersonTableFieldId.MiddleName:
                        return PersonPropertyDescriptor.MiddleName;
                    case PersonTableFieldId.Notes:
                        return PersonPropertyDescriptor.Notes;
                    case PersonTableFieldId.Prefix:
                        return PersonPropertyDescriptor.Prefix;
                    case PersonTableFieldId.Protected:
                        return PersonPropertyDescriptor.Protected;
                    case PersonTableFieldId.ReservedData:
                        return null;
                    case PersonTableFieldId.Sex:
                        return PersonPropertyDescriptor.Sex;
                    case PersonTableFieldId.Suffix:
                        return PersonPropertyDescriptor.Suffix;
                    case PersonTableFieldId.Title:
                        return PersonPropertyDescriptor.Title;
                    default:
                        throw new NotImplementedException("Which PersonTableFieldId has been forgotten here?");
                }
            }
        }

        /// <inheritdoc />
        public override Type DataType
        {
            get
            {
                // Sex is stored as an int and Protected as a bool, and all the name and text
                // columns are strings. ID and the created/modified columns use whatever type the
                // base descriptor reports.
                switch (FieldId)
                {
                    case PersonTableFieldId.Sex:
                        return typeof(int);
                    case PersonTableFieldId.Protected:
                        return typeof(bool);
                    case PersonTableFieldId.Abbreviation:
                    case PersonTableFieldId.FirstName:
                    case PersonTableFieldId.LastName:
                    case PersonTableFieldId.LastNameForSorting:
                    case PersonTableFieldId.UniqueFullName:
                    case PersonTableFieldId.SortFullName:
                    case PersonTableFieldId.MiddleName:
                    case PersonTableFieldId.Notes:
                    case PersonTableFieldId.Prefix:
                    case PersonTableFieldId.ReservedData:
                    case PersonTableFieldId.Suffix:
                    case PersonTableFieldId.Title:
                        return typeof(string);
                    default:
                        return base.DataType;
                }
            }
        }

        /// <inheritdoc />
        public override object DefaultValue
        {
            get
            {
                // Defaults exist only for the two non-string person columns, false for Protected
                // and 0 for Sex. The other columns, including the text columns, use the base
                // default.
                switch (FieldId)
                {
                    case PersonTableFieldId.Protected:
                        return false;
                    case PersonTableFieldId.Sex:
                        return 0;
                    default:
                        return base.DefaultValue;
                }
            }
        }

        /// <summary>
        /// Which person column this instance stands for.
        /// </summary>
        public PersonTableFieldId FieldId { get; private set; }

        /// <inheritdoc/>
        public override int SqlDbLength
        {
            get
            {
                // SortFullName is sized at 100, the same width GetValueForDb truncates the sort
                // name to. UniqueFullName is sized at 40 for the hash that GetValueForDb stores in
                // it.
                switch (FieldId)
                {
                    case PersonTableFieldId.UniqueFullName:
                        return 40;
                    case PersonTableFieldId.SortFullName:
                        return 100;
                    default:
                        return base.SqlDbLength;
                }
            }
        }

        public override SqlDbType SqlDbType
        {
            get
            {
                // Only UniqueFullName overrides the column type, using VarChar for its hash value.
                // Every other column keeps the base SQL type.
                if (FieldId == PersonTableFieldId.UniqueFullName)
                    return SqlDbType.VarChar;
                return base.SqlDbType;
            }
        }

        #endregion Instance Properties

        #region Static

        #region Static Members

        /// <summary>
        /// Compares every column, but ignores creation and modification info, because a null
        /// options object turns that check off in ValueEquals.
        /// </summary>
        public static bool EntityEquals(Person x, Person y) => EntityEquals(x, y, null);

        /// <summary>
        /// Two nulls are equal, and a null against a non-null is unequal. Otherwise every field
        /// from GetTableFieldDescriptors(true) is compared; created/modified fields are compared
        /// only when the options ask for them.
        /// </summary>
        public static bool EntityEquals(Person x, Person y, CheckPersonDifferenceOptions options)
        {
            // Two nulls count as equal, and a null paired with a non-null counts as unequal. These
            // null checks must come before the loop, because GetValueForDb dereferences the person
            // it is given.
            if (x == null)
                return y == null;
            if (y == null)
                return false;
            // Includes the modification columns so that the options can decide about them. It
            // stops at the first column whose values differ.
            foreach (PersonTableFieldDescriptor tableFieldDescriptor in GetTableFieldDescriptors(true))
            {
                if (!tableFieldDescriptor.ValueEquals(x, y, options))
                    return false;
            }
            return true;
        }

        public static bool EntityCollectionEquals(ICollection<Person> xs, ICollection<Person> ys) => EntityCollectionEquals(xs, ys, null);

        /// <summary>
        /// Compares the two collections by position, so the same persons in a different order count
        /// as unequal. For example, [A, B] against [B, A] fails at index 0. Null handling matches
        /// EntityEquals, and two empty collections are equal.
        /// </summary>
        internal static bool EntityCollectionEquals(ICollection<Person> xs, ICollection<Person> ys, CheckPersonDifferenceOptions options)
        {
            if (xs == null)
                return ys == null;
            if (ys == null)
                return false;
            // A difference in count ends the comparison at once. After this check both collections
            // have the same length, so the loop never indexes past the end of ys.
            if (xs.Count != ys.Count)
                return false;
            if (xs.Count == 0)
                return true;

            for (int i = 0; i < xs.Count; i++)
            {
                if (!EntityEquals(xs.ElementAt(i), ys.ElementAt(i), options))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Looks the descriptor up by the enum member's name. This works only because the string
        /// cases in TryGetTableFieldDescriptor match the PersonTableFieldId names exactly.
        /// </summary>
        public static PersonTableFieldDescriptor GetTableFieldDescriptor(PersonTableFieldId fieldId) => GetTableFieldDescriptor(fieldId.ToString());

        /// <summary>
        /// A strict form of TryGetTableFieldDescriptor that throws KeyNotFoundException for an
        /// unknown name instead of returning null.
        /// </summary>
        public static PersonTableFieldDescriptor GetTableFieldDescriptor(string fieldName)
        {
            PersonTableFieldDescriptor element = TryGetTableFieldDescriptor(fieldName);
            if (element == null)
                throw new KeyNotFoundException($"TableFieldDescriptor {fieldName} does not exist.");
            return element;
        }

        /// <summary>
        /// A lazy iterator that yields ID first, then the four created/modified columns if asked,
        /// then the remaining columns in alphabetical order. EntityEquals and the subset overload
        /// rely on this sequence, so a new column added to the class must be added here too.
        /// </summary>
        public static IEnumerable<PersonTableFieldDescriptor> GetTableFieldDescriptors(bool includeModificationInfo = false)
        {
            yield return ID;
            if (includeModificationInfo)
            {
                yield return CreatedBy;
                yield return CreatedOn;
                yield return ModifiedBy;
                yield return ModifiedOn;
            }
            yield return Abbreviation;
            yield return FirstName;
            yield return LastName;
            yield return LastNameForSorting;
            yield return MiddleName;
            yield return Notes;
            yield return Prefix;
            yield return Protected;
            yield return ReservedData;
            yield return Sex;
            yield return SortFullName;
            yield return Suffix;
            yield return Title;
            yield return UniqueFullName;
        }

        /// <summary>
        /// Because this is an iterator, an unknown subset throws NotImplementedException only when
        /// enumeration starts, not when the method is called.
        /// </summary>
        public static IEnumerable<PersonTableFieldDescriptor> GetTableFieldDescriptors(CloudProjectSubset subset, bool includeModificationInfo = false)
        {
            switch (subset)
            {
                // Returns the full list with virtual columns filtered out. It honours
                // includeModificationInfo.
                case CloudProjectSubset.PersonCloudDbXml:
                    foreach (PersonTableFieldDescriptor tableFieldDescriptor in GetTableFieldDescriptors(includeModificationInfo))
                    {
                        if (!tableFieldDescriptor.IsVirtual)
                            yield return tableFieldDescriptor;
                    }
                    break;
                // A fixed list of ID plus the name-related columns, without Notes, Protected,
                // ReservedData, Title or UniqueFullName. It leaves out the modification columns
                // even when includeModificationInfo is true.
                case CloudProjectSubset.PersonCore:
                    yield return ID;
                    yield return FirstName;
                    yield return LastName;
                    yield return LastNameForSorting;
                    yield return MiddleName;
                    yield return Abbreviation;
                    yield return Prefix;
                    yield return Sex;
                    yield return Suffix;
                    yield return SortFullName;
                    break;
                // A smaller list of ID and name parts plus Sex, with neither of the sort columns.
                case CloudProjectSubset.PersonFormatPublication:
                    yield return ID;
                    yield return Abbreviation;
                    yield return FirstName;
                    yield return LastName;
                    yield return MiddleName;
                    yield return Prefix;
                    yield return Sex;
                    yield return Suffix;
                    break;
                // Both subsets always yield the modification columns, whatever
                // includeModificationInfo says.
                case CloudProjectSubset.PersonFull:
                case CloudProjectSubset.PersonReferencesSeriesTitles:
                    foreach (PersonTableFieldDescriptor tp in GetTableFieldDescriptors(true))
                        yield return tp;
                    break;
                default:
                    throw new NotImplementedException($"{nameof(PersonTableFieldDescriptor)}.{nameof(GetTableFieldDescriptors)} not implemented for {nameof(CloudProjectSubset)}.{subset}");
            }
        }
        #endregion Static Members

        #endregion Static

        /// <inheritdoc/>
        public object GetValueForDb(Person item)
        {
            // Produces the value written to the column for this person. Stored text goes through
            // GetDBValue, and the two derived columns are computed from the person. Columns not
            // listed, such as ID and the modification info, are left to the base.
            switch (FieldId)
            {
                case PersonTableFieldId.Abbreviation:
                    return item._valueData.Abbreviation.GetDBValue();
                case PersonTableFieldId.FirstName:
                    return item._valueData.FirstName.GetDBValue();
                case PersonTableFieldId.LastName:
                    return item._valueData.LastName.GetDBValue();
                case PersonTableFieldId.LastNameForSorting:
                    return item._valueData.LastNameForSorting.GetDBValue();
                case PersonTableFieldId.UniqueFullName:
                    // Stores a SHA-1 hash of the lower-cased full name. Names that differ only in
                    // letter case therefore give the same value, for example "Anna Meyer" and
                    // "ANNA MEYER".
                    return SecurityUtility.GetSha1Hash(item.FullName.ToLowerInvariant());
                case PersonTableFieldId.SortFullName:
                    // Builds the sort key from the resolved sort name. It is lower-cased,
                    // converted with GetCompareValue, and cut to 100 characters to fit
                    // SqlDbLength. A 130-character key, for example, is stored as its first 100
                    // characters.
                    return item.GetFullNameForSortingResolved().ToLowerInvariant().GetCompareValue().Truncate(100, false).GetDBValue();
                case PersonTableFieldId.MiddleName:
                    return item._valueData.MiddleName.GetDBValue();
                case PersonTableFieldId.Notes:
                    return item._valueData.Notes.GetDBValue();
                case PersonTableFieldId.Prefix:
                    return item._valueData.Prefix.GetDBValue();
                case PersonTableFieldId.Protected:
                    return item._valueData.Protected;
                case PersonTableFieldId.ReservedData:
                    return item._valueData.ReservedData.GetDBValue();
                case PersonTableFieldId.Sex:
                    // The Sex enum is written as a 16-bit integer through Convert.ToInt16.
                    return System.Convert.ToInt16(item._valueData.Sex);
                case PersonTableFieldId.Suffix:
                    return item._valueData.Suffix.GetDBValue();
                case PersonTableFieldId.Title:
                    return item._valueData.Title.GetDBValue();
                default:
                    return base.GetValueForDb(item);
            }
        }

        /// <inheritdoc />
        public override bool IncludeInXmlExport(WriteProjectDataToXmlSettings settings)
        {
            // A null settings object includes every column. Otherwise the modification columns and
            // Notes each follow their own setting, and all other columns defer to the base.
            if (settings == null)
                return true;
            switch (FieldId)
            {
                case PersonTableFieldId.CreatedBy:
                case PersonTableFieldId.CreatedOn:
                case PersonTableFieldId.ModifiedBy:
                case PersonTableFieldId.ModifiedOn:
                    return settings.WriteCreationAndModificationInfo;
                case PersonTableFieldId.Notes:
                    return settings.WriteNotes;
                default:
                    return base.IncludeInXmlExport(settings);
            }
        }

        /// <inheritdoc/>
        public override bool IsCreationOrModificationInfo
        {
            get
            {
                // True for the four created/modified columns. ValueEquals skips these columns
                // unless the difference options ask for them.
                switch (FieldId)
                {
                    case PersonTableFieldId.CreatedBy:
                    case PersonTableFieldId.CreatedOn:
                    case PersonTableFieldId.ModifiedBy:
                    case PersonTableFieldId.ModifiedOn:
                        return true;
                    default:
                        return base.IsCreationOrModificationInfo;
                }
            }
        }

        /// <summary>
        /// The reverse of GetValueForDb. Each text column stores the value's ToString(), and a null
        /// value clears the field to null.
        /// </summary>
        public void SetValueFromDb(Person item, object value)
        {
            switch (FieldId)
            {
                case PersonTableFieldId.Abbreviation:
                    item._valueData.Abbreviation = value == null ? null : value.ToString();
                    break;
                case PersonTableFieldId.FirstName:
                    item._valueData.FirstName = value == null ? null : value.ToString();
                    break;
                case PersonTableFieldId.LastName:
                    item._valueData.LastName = value == null ? null : value.ToString();
                    break;
                case PersonTableFieldId.LastNameForSorting:
                    item._valueData.LastNameForSorting = value == null ? null : value.ToString();
                    break;
                case PersonTableFieldId.MiddleName:
                    item._valueData.MiddleName = value == null ? null : value.ToString();
                    break;
                case PersonTableFieldId.Notes:
                    item._valueData.Notes = value == null ? null : value.ToString();
                    break;
                case PersonTableFieldId.Prefix:
                    item._valueData.Prefix = value == null ? null : value.ToString();
                    break;
                case PersonTableFieldId.Protected:
                    // Protected is set through SetBoolValue with false as the fallback, so the
                    // value is converted here instead of being cast directly.
                    SetBoolValue(value, v => item._valueData.Protected = v, false);
                    break;
                case PersonTableFieldId.ReservedData:
                    item._valueData.ReservedData = value == null ? null : value.ToString();
                    break;
                case PersonTableFieldId.Sex:
                    // Sex is converted with SetEnumValue, with default(Sex) as the fallback value.
                    value.SetEnumValue<Sex>(v => item._valueData.Sex = v, default(Sex));
                    break;
                case PersonTableFieldId.Suffix:
                    item._valueData.Suffix = value == null ? null : value.ToString();
                    break;
                case PersonTableFieldId.Title:
                    item._valueData.Title = value == null ? null : value.ToString();
                    break;
                // UniqueFullName is derived from the name on every write, so a value read back
                // from the database is ignored.
                case PersonTableFieldId.UniqueFullName:
                    break;
                default:
                    base.SetValueFromDb(item, value);
                    break;
            }
        }

        /// <summary>
        /// Reports whether SetValueFromDb would change the person. Each case uses the same
        /// conversion as SetValueFromDb and compares the result with the current field. Text
        /// columns use NullEqualsEmptyOrdinalStringEqualityComparer, and the result is true when
        /// the values differ.
        /// </summary>
        internal bool WillUpdate(Person item, object value)
        {
            switch (FieldId)
            {
                case PersonTableFieldId.Abbreviation:
                    return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value == null ? null : value.ToString(), item._valueData.Abbreviation);
                case PersonTableFieldId.FirstName:
                    return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value == null ? null : value.ToString(), item._valueData.FirstName);
                case PersonTableFieldId.LastName:
                    return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value == null ? null : value.ToString(), item._valueData.LastName);
                case PersonTableFieldId.LastNameForSorting:
                    return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value == null ? null : value.ToString(), item._valueData.LastNameForSorting);
                case PersonTableFieldId.MiddleName:
                    return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value == null ? null : value.ToString(), item._valueData.MiddleName);
                case PersonTableFieldId.Notes:
                    return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value == null ? null : value.ToString(), item._valueData.Notes);
                case PersonTableFieldId.Prefix:
                    return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value == null ? null : value.ToString(), item._valueData.Prefix);
                case PersonTableFieldId.Protected:
                    // Protected and Sex compare with the same fallback values that SetValueFromDb
                    // uses, false and default(Sex).
                    return WillUpdateBool(value, () => item._valueData.Protected, false);
                case PersonTableFieldId.ReservedData:
                    return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value == null ? null : value.ToString(), item._valueData.ReservedData);
                case PersonTableFieldId.Sex:
                    return value.WillUpdate<Sex>(() => item._valueData.Sex, default(Sex));
                case PersonTableFieldId.Suffix:
                    return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value == null ? null : value.ToString(), item._valueData.Suffix);
                case PersonTableFieldId.Title:
                    return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value == null ? null : value.ToString(), item._valueData.Title);
                // Always false, because SetValueFromDb never assigns this column.
                case PersonTableFieldId.UniqueFullName:
                    return false;
                default:
                    return base.WillUpdate(item, value);
            }
        }

        /// <summary>
        /// Matches the name exactly and case-sensitively, so "firstname" returns null. Any name
        /// that is not a known column returns null rather than throwing.
        /// </summary>
        public static PersonTableFieldDescriptor TryGetTableFieldDescriptor(string fieldName)
        {
            switch (fieldName)
            {
                case "ID":
                    return ID;
                case "CreatedBy":
                    return CreatedBy;
                case "CreatedOn":
                    return CreatedOn;
                case "ModifiedBy":
                    return ModifiedBy;
                case "ModifiedOn":
                    return ModifiedOn;
                case "Abbreviation":
                    return Abbreviation;
                case "FirstName":
                    return FirstName;
                case "LastName":
                    return LastName;
                case "LastNameForSorting":
                    return LastNameForSorting;
                case "UniqueFullName":
                    return UniqueFullName;
                case "SortFullName":
                    return SortFullName;
                case "MiddleName":
                    return MiddleName;
                case "Notes":
                    return Notes;
                case "Prefix":
                    return Prefix;
                case "Protected":
                    return Protected;
                case "ReservedData":
                    return ReservedData;
                case "Sex":
                    return Sex;
                case "Suffix":
                    return Suffix;
                case "Title":
                    return Title;
                default:
                    return null;
            }
        }

        /// <inheritdoc/>
        public bool ValueEquals(Person x, Person y) => ValueEquals(x, y, null);

        /// <inheritdoc/>
        public bool ValueEquals(Person x, Person y, CheckPersonDifferenceOptions options)
        {
            // Virtual columns always count as equal.
            if (IsVirtual)
                return true;

            // Columns whose type is Guid always count as equal, so identifiers alone never make
            // two persons differ.
            if (DataType == typeof(Guid))
                return true;

            // Unless the options explicitly ask for creation and modification info, those columns
            // are treated as equal. This also applies when options is null.
            if (options == null || !options.CheckCreationAndModificationInfo)
            {
                if (IsCreationOrModificationInfo)
                    return true;
            }

            // Compares the database forms rather than the raw fields. For UniqueFullName this
            // means the two hashes are compared, so full names differing only in case count as
            // equal. Both persons must be non-null, because GetValueForDb dereferences them.
            object value1 = GetValueForDb(x);
            object value2 = GetValueForDb(y);

            return base.ValueEquals(value1, value2);
        }

        /// <summary>
        /// Exposes the typed property descriptor through the interface. It returns null for the
        /// same three columns as the typed property.
        /// </summary>
        ICitaviPropertyDescriptor ITableFieldDescriptor<Person>.CorrespondingPropertyDescriptor
        {
            get => this.CorrespondingPropertyDescriptor;
        }

        #endregion Instance Members
    }
}
