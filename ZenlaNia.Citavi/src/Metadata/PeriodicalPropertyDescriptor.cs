/*
 * Describes each property of a Periodical through a fixed set of shared descriptor instances, one
 * per PeriodicalPropertyId, and routes reading, writing, cleaning, comparing, change detection and
 * localized naming through a switch on that id. Ids the switches don't handle fall to a default
 * branch: an id numbered below 100 is cast to CitaviEntityPropertyId and handed to the
 * entity-level descriptor from CitaviPropertyDescriptorServices, while one numbered 100 or more
 * gets a local fallback. Callers reach the instances by enum value or by name, and both routes end
 * in TryGetPropertyDescriptor's name switch. Two descriptors count as equal when their ids match,
 * and serialization writes only the component type name and the id.
 */
using ZenlaNia.Citavi.Comparers;
using ZenlaNia.Resources;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.Metadata
{
    /// <summary>
    /// The constructor is private, so the static fields below are the only instances built by this
    /// code. Any list, dictionary or comparison that uses these descriptors therefore works with
    /// that fixed set.
    /// </summary>
    [Serializable]
    public sealed class PeriodicalPropertyDescriptor : CitaviPropertyDescriptor<Periodical>, ICitaviPropertyDescriptorInternal, ICitaviPropertyDescriptor, ISerializable, IEquatable<PeriodicalPropertyDescriptor>
    {
        #region Static and Constant Properties and Fields

        /// <summary>
        /// There are 23 descriptors, one per field from here to UserAbbreviation2Auto.
        /// GetPropertyDescriptors and TryGetPropertyDescriptor list the same set by hand, so adding
        /// a field here also means adding it there and to each switch below.
        /// </summary>
        public static readonly PeriodicalPropertyDescriptor Id = new PeriodicalPropertyDescriptor(PeriodicalPropertyId.Id);
        public static readonly PeriodicalPropertyDescriptor CreatedBy = new PeriodicalPropertyDescriptor(PeriodicalPropertyId.CreatedBy);
        public static readonly PeriodicalPropertyDescriptor CreatedOn = new PeriodicalPropertyDescriptor(PeriodicalPropertyId.CreatedOn);
        public static readonly PeriodicalPropertyDescriptor EntityLinks = new PeriodicalPropertyDescriptor(PeriodicalPropertyId.EntityLinks);
        public static readonly PeriodicalPropertyDescriptor FullName = new PeriodicalPropertyDescriptor(PeriodicalPropertyId.FullName);
        public static readonly PeriodicalPropertyDescriptor IsBound = new PeriodicalPropertyDescriptor(PeriodicalPropertyId.IsBound);
        public static readonly PeriodicalPropertyDescriptor ModifiedBy = new PeriodicalPropertyDescriptor(PeriodicalPropertyId.ModifiedBy);
        public static readonly PeriodicalPropertyDescriptor ModifiedOn = new PeriodicalPropertyDescriptor(PeriodicalPropertyId.ModifiedOn);
        public static readonly PeriodicalPropertyDescriptor Project = new PeriodicalPropertyDescriptor(PeriodicalPropertyId.Project);
        public static readonly PeriodicalPropertyDescriptor Key = new PeriodicalPropertyDescriptor(PeriodicalPropertyId.Key);
        public static readonly PeriodicalPropertyDescriptor Eissn = new PeriodicalPropertyDescriptor(PeriodicalPropertyId.Eissn);
        public static readonly PeriodicalPropertyDescriptor Issn = new PeriodicalPropertyDescriptor(PeriodicalPropertyId.Issn);
        public static readonly PeriodicalPropertyDescriptor Name = new PeriodicalPropertyDescriptor(PeriodicalPropertyId.Name);
        public static readonly PeriodicalPropertyDescriptor Notes = new PeriodicalPropertyDescriptor(PeriodicalPropertyId.Notes);
        public static readonly PeriodicalPropertyDescriptor Pagination = new PeriodicalPropertyDescriptor(PeriodicalPropertyId.Pagination);
        public static readonly PeriodicalPropertyDescriptor Protected = new PeriodicalPropertyDescriptor(PeriodicalPropertyId.Protected);
        public static readonly PeriodicalPropertyDescriptor References = new PeriodicalPropertyDescriptor(PeriodicalPropertyId.References);
        public static readonly PeriodicalPropertyDescriptor StandardAbbreviation = new PeriodicalPropertyDescriptor(PeriodicalPropertyId.StandardAbbreviation);
        public static readonly PeriodicalPropertyDescriptor StandardAbbreviationAuto = new PeriodicalPropertyDescriptor(PeriodicalPropertyId.StandardAbbreviationAuto);
        public static readonly PeriodicalPropertyDescriptor UserAbbreviation1 = new PeriodicalPropertyDescriptor(PeriodicalPropertyId.UserAbbreviation1);
        public static readonly PeriodicalPropertyDescriptor UserAbbreviation1Auto = new PeriodicalPropertyDescriptor(PeriodicalPropertyId.UserAbbreviation1Auto);
        public static readonly PeriodicalPropertyDescriptor UserAbbreviation2 = new PeriodicalPropertyDescriptor(PeriodicalPropertyId.UserAbbreviation2);
        public static readonly PeriodicalPropertyDescriptor UserAbbreviation2Auto = new PeriodicalPropertyDescriptor(PeriodicalPropertyId.UserAbbreviation2Auto);

        #endregion
        #region Constructors

        /// <summary>
        /// The only place PropertyId is assigned, so a descriptor's id never changes after
        /// construction.
        /// </summary>
        private PeriodicalPropertyDescriptor(PeriodicalPropertyId propertyId)
        {
            PropertyId = propertyId;
        }

        #endregion
        #region Properties

        /// <summary>
        /// Exactly nine ids are writable here, and they match the cases SetValue and WillUpdate
        /// handle. Key, References and the three Auto abbreviations are read-only. Any other id,
        /// such as Id or CreatedOn, gets its answer from the entity-level descriptor.
        /// GetPropertyDescriptors uses this flag for "Reset", and SetModifiedOnReset mirrors it.
        /// </summary>
        public override bool CanSetValue
        {
            get
            {
                switch (PropertyId)
                {
                    case PeriodicalPropertyId.Issn:
                    case PeriodicalPropertyId.Name:
                    case PeriodicalPropertyId.Notes:
                    case PeriodicalPropertyId.Protected:
                    case PeriodicalPropertyId.StandardAbbreviation:
                    case PeriodicalPropertyId.UserAbbreviation1:
                    case PeriodicalPropertyId.UserAbbreviation2:
                    case PeriodicalPropertyId.Eissn:
                    case PeriodicalPropertyId.Pagination:
                        return true;
                    case PeriodicalPropertyId.Key:
                    case PeriodicalPropertyId.References:
                    case PeriodicalPropertyId.StandardAbbreviationAuto:
                    case PeriodicalPropertyId.UserAbbreviation1Auto:
                    case PeriodicalPropertyId.UserAbbreviation2Auto:
                        return false;
                    default:
                        // The cast reads the numeric id as a CitaviEntityPropertyId, so a shared
                        // property must keep the same number in both enums for this lookup to find
                        // the right descriptor.
                        return CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId).CanSetValue;
                }
            }
        }

        public override Type ComponentType => typeof(Periodical);

        /// <summary>
        /// Maps each id to its table column descriptor, or to null for the ids listed with no
        /// column: EntityLinks, FullName, IsBound, Project, Key, References and the three Auto
        /// abbreviations. An id missing from the switch throws, so every new enum member has to be
        /// added here.
        /// </summary>
        internal override ITableFieldDescriptor<Periodical> CorrespondingTableFieldDescriptor
        {
            get
            {
                switch (PropertyId)
                {
                    case PeriodicalPropertyId.Id:
                        return PeriodicalTableFieldDescriptor.ID;
                    case PeriodicalPropertyId.CreatedBy:
                        return PeriodicalTableFieldDescriptor.CreatedBy;
                    case PeriodicalPropertyId.CreatedOn:
                        return PeriodicalTableFieldDescriptor.CreatedOn;
                    case PeriodicalPropertyId.EntityLinks:
                        return null;
                    case PeriodicalPropertyId.Eissn:
                        return PeriodicalTableFieldDescriptor.eISSN;
                    case PeriodicalPropertyId.FullName:
                        return null;
                    case PeriodicalPropertyId.IsBound:
                        return null;
                    case PeriodicalPropertyId.ModifiedBy:
                        return PeriodicalTableFieldDescriptor.ModifiedBy;
                    case PeriodicalPropertyId.ModifiedOn:
                        return PeriodicalTableFieldDescriptor.ModifiedOn;
                    case PeriodicalPropertyId.Pagination:
                        return PeriodicalTableFieldDescriptor.Pagination;
                    case PeriodicalPropertyId.Project:
                        return null;
                    case PeriodicalPropertyId.Key:
                        return null;
                    case PeriodicalPropertyId.Issn:
                        return PeriodicalTableFieldDescriptor.ISSN;
                    case PeriodicalPropertyId.Name:
                        return PeriodicalTableFieldDescriptor.Name;
                    case PeriodicalPropertyId.Notes:
                        return PeriodicalTableFieldDescriptor.Notes;
                    case PeriodicalPropertyId.Protected:
                        return PeriodicalTableFieldDescriptor.Protected;
                    case PeriodicalPropertyId.References:
                        return null;
                    case PeriodicalPropertyId.StandardAbbreviation:
                        return PeriodicalTableFieldDescriptor.StandardAbbreviation;
                    case PeriodicalPropertyId.StandardAbbreviationAuto:
                        return null;
                    case PeriodicalPropertyId.UserAbbreviation1:
                        return PeriodicalTableFieldDescriptor.UserAbbreviation1;
                    case PeriodicalPropertyId.UserAbbreviation1Auto:
                        return null;
                    case PeriodicalPropertyId.UserAbbreviation2:
                        return PeriodicalTableFieldDescriptor.UserAbbreviation2;
                    case PeriodicalPropertyId.UserAbbreviation2Auto:
                        return null;
                    default:
                        throw new NotImplementedException("Which PeriodicalPropertyId has been forgotten here?");
                }
            }
        }

        /// <summary>
        /// Protected, References and Pagination have explicit types. Any other id numbered 100 or
        /// more is reported as string, and ids below 100 take the type from the entity-level
        /// descriptor.
        /// </summary>
        public override Type DataType
        {
            get
            {
                switch (PropertyId)
                {
                    case PeriodicalPropertyId.Protected:
                        return typeof(bool);
                    case PeriodicalPropertyId.References:
                        return typeof(KeyedEntityReferenceCollection<Periodical>);
                    case PeriodicalPropertyId.Pagination:
                        return typeof(Pagination);
                    default:
                        // This checks the enum's numeric value, not its name, and sends the local
                        // ids to string before the cast to CitaviEntityPropertyId below could be
                        // attempted.
                        if ((int)PropertyId >= 100) { return typeof(string); }
                        return CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId).DataType;
                }
            }
        }

        /// <summary>
        /// True only for Issn, Name, StandardAbbreviation and Eissn; every other id, including Key
        /// itself, returns false.
        /// </summary>
        public bool IsPartOfKey
        {
            get
            {
                switch (PropertyId)
                {
                    case PeriodicalPropertyId.Issn:
                    case PeriodicalPropertyId.Name:
                    case PeriodicalPropertyId.StandardAbbreviation:
                    case PeriodicalPropertyId.Eissn:
                        return true;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// The setter is private and called only from the constructor.
        /// </summary>
        public PeriodicalPropertyId PropertyId { get; private set; }

        /// <summary>
        /// Exposes the same id as a plain Enum for code that works through the non-generic base.
        /// </summary>
        public override Enum PropertyEnum => PropertyId;
        #endregion
        #region Methods

        /// <summary>
        /// The six single-line text fields are cleaned with flags for newlines, tabs, carriage
        /// returns and invalid text. Notes uses the parameterless Clean overload. Every other id
        /// returns the input unchanged, so passing a date or key value through here does nothing.
        /// </summary>
        public string Clean(string value)
        {
            switch (PropertyId)
            {
                case PeriodicalPropertyId.Issn:
                case PeriodicalPropertyId.Name:
                case PeriodicalPropertyId.StandardAbbreviation:
                case PeriodicalPropertyId.UserAbbreviation1:
                case PeriodicalPropertyId.UserAbbreviation2:
                case PeriodicalPropertyId.Eissn:
                    return value.Clean(IllegalCharacters.NewLine | IllegalCharacters.TabStop | IllegalCharacters.ReturnCarriage | IllegalCharacters.InvalidText);
                case PeriodicalPropertyId.Notes:
                    return value.Clean();

                default:
                    return value;
            }
        }

        /// <summary>
        /// Null sorts first: two nulls give 0, and a null x against a non-null y gives -1. For
        /// example, sorting [p, null] yields [null, p].
        /// </summary>
        public override int Compare(Periodical x, Periodical y)
        {
            if (x == null) return y == null ? 0 : -1;
            if (y == null) return 1;

            switch (PropertyId)
            {
                case PeriodicalPropertyId.Key:
                    // Key ignores case with ordinal rules, so keys that differ only in letter case
                    // compare as equal.
                    return StringComparer.OrdinalIgnoreCase.Compare(x.Key, y.Key);
                case PeriodicalPropertyId.Pagination:
                    // Enum and bool values use their own CompareTo. For Protected, false sorts
                    // before true.
                    return x.Pagination.CompareTo(y.Pagination);
                case PeriodicalPropertyId.Protected:
                    return x.Protected.CompareTo(y.Protected);
                case PeriodicalPropertyId.References:
                    return x.References.CompareTo(y.References);
                case PeriodicalPropertyId.Issn:
                case PeriodicalPropertyId.Name:
                case PeriodicalPropertyId.Notes:
                case PeriodicalPropertyId.StandardAbbreviation:
                case PeriodicalPropertyId.StandardAbbreviationAuto:
                case PeriodicalPropertyId.UserAbbreviation1:
                case PeriodicalPropertyId.UserAbbreviation1Auto:
                case PeriodicalPropertyId.UserAbbreviation2:
                case PeriodicalPropertyId.UserAbbreviation2Auto:
                case PeriodicalPropertyId.Eissn:
                    // Both values are read through GetValue, turned into strings and normalized by
                    // StringUtility.GetCompareValue, then compared with the current culture. Sort
                    // order can therefore change with the thread culture.
                    return StringComparer.CurrentCulture.Compare(StringUtility.GetCompareValue(GetValue(x).ToString()), StringUtility.GetCompareValue(GetValue(y).ToString()));
                default:
                    // An unlisted local id compares every pair as equal, which keeps the input
                    // order under a stable sort. Ids below 100 use the entity-level comparison.
                    if ((int)PropertyId >= 100) { return 0; }
                    return CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId).Compare(x, y);
            }
        }

        /// <summary>
        /// Any object that isn't a PeriodicalPropertyDescriptor becomes null through the as cast,
        /// and the typed overload returns false for it.
        /// </summary>
        public override bool Equals(object obj) => Equals(obj as PeriodicalPropertyDescriptor);

        public bool Equals(PeriodicalPropertyDescriptor other)
        {
            if (other is null)
            {
                return false;
            }

            // Only the id matters, which keeps this consistent with GetHashCode.
            return PropertyId == other.PropertyId;
        }

        /// <summary>
        /// Compares the raw _valueData fields of two periodicals and returns the descriptors of the
        /// nine writable fields that differ. The list follows a fixed order: Eissn, Issn, Name,
        /// Notes, Pagination, Protected, StandardAbbreviation, UserAbbreviation1,
        /// UserAbbreviation2. Strings are compared with string.CompareOrdinal, which is
        /// case-sensitive and treats null as less than any string, so null against "" counts as a
        /// difference here. For example, an Issn of "1234-5678" against "1234-5678 " adds Issn. A
        /// null argument throws ArgumentNullException, and identical periodicals give an empty
        /// list.
        /// </summary>
        public static List<PeriodicalPropertyDescriptor> GetDifferences(Periodical x, Periodical y)
        {
            if (x == null) throw new ArgumentNullException(nameof(x));
            if (y == null) throw new ArgumentNullException(nameof(y));

            var list = new List<PeriodicalPropertyDescriptor>();

            if (string.CompareOrdinal(x._valueData.Eissn, y._valueData.Eissn) != 0)
            {
                list.Add(Eissn);
            }
            if (string.CompareOrdinal(x._valueData.Issn, y._valueData.Issn) != 0)
            {
                list.Add(Issn);
            }
            if (string.CompareOrdinal(x._valueData.Name, y._valueData.Name) != 0)
            {
                list.Add(Name);
            }
            if (string.CompareOrdinal(x._valueData.Notes, y._valueData.Notes) != 0)
            {
                list.Add(Notes);
            }
            // Pagination and Protected are value types, so == compares their values directly.
            if (x._valueData.Pagination != y._valueData.Pagination)
            {
                list.Add(Pagination);
            }
            if (x._valueData.Protected != y._valueData.Protected)
            {
                list.Add(Protected);
            }
            if (string.CompareOrdinal(x._valueData.StandardAbbreviation, y._valueData.StandardAbbreviation) != 0)
            {
                list.Add(StandardAbbreviation);
            }
            if (string.CompareOrdinal(x._valueData.UserAbbreviation1, y._valueData.UserAbbreviation1) != 0)
            {
                list.Add(UserAbbreviation1);
            }
            if (string.CompareOrdinal(x._valueData.UserAbbreviation2, y._valueData.UserAbbreviation2) != 0)
            {
                list.Add(UserAbbreviation2);
            }

            return list;
        }

        /// <summary>
        /// Hashes only the id, so the hash code agrees with Equals.
        /// </summary>
        public override int GetHashCode() => PropertyId.GetHashCode();

        /// <summary>
        /// Ids below 100 take their name from the entity-level descriptor, which also receives
        /// shortVersion. Local ids are looked up in the resources by the type name "Periodical" and
        /// the enum member's name, and shortVersion isn't passed on for them. A null culture is
        /// handed through to the resource helper as is.
        /// </summary>
        public override string GetNameLocalized(bool shortVersion = false, CultureInfo culture = null)
        {
            if ((int)PropertyId < 100)
            {
                return CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId).GetNameLocalized(shortVersion, culture);
            }

            return ResourceHelper.GetPropertyName(typeof(Periodical).Name, PropertyId.ToString(), culture);
        }

        /// <summary>
        /// Calls the override above with a null culture.
        /// </summary>
        public string GetNameLocalized(bool shortVersion = false) => GetNameLocalized(shortVersion, null);

        /// <summary>
        /// Goes from the enum value to its name and then through the name switch. A value the
        /// switch doesn't list, or an undefined number whose ToString gives digits, throws
        /// KeyNotFoundException.
        /// </summary>
        public static PeriodicalPropertyDescriptor GetPropertyDescriptor(PeriodicalPropertyId propertyId)
        {
            var propertyDescriptor = TryGetPropertyDescriptor(propertyId.ToString());

            if (propertyDescriptor is null)
            {
                throw new KeyNotFoundException($"PropertyDescriptor {propertyId} does not exist.");
            }

            return propertyDescriptor;
        }

        /// <summary>
        /// The string must first parse as a PeriodicalPropertyId. The parsed value then goes
        /// through the enum overload and back to a name lookup, and input that fails either step
        /// throws KeyNotFoundException.
        /// </summary>
        public static PeriodicalPropertyDescriptor GetPropertyDescriptor(string propertyId)
        {
            if (propertyId.TryParseEnum(out PeriodicalPropertyId enumValue))
            {
                return GetPropertyDescriptor(enumValue);
            }

            throw new KeyNotFoundException($"PropertyDescriptor {propertyId} does not exist.");
        }

        /// <summary>
        /// A null or empty input gives an empty sequence. If "Reset" appears anywhere in the input,
        /// the other names are ignored and every writable descriptor is returned. Otherwise the
        /// names are mapped lazily, so an unknown name throws KeyNotFoundException only when the
        /// result is enumerated. The input is enumerated up to three times: Any, Contains and
        /// Select.
        /// </summary>
        public static IEnumerable<PeriodicalPropertyDescriptor> GetPropertyDescriptors(IEnumerable<string> propertyNames)
        {
            if (propertyNames is null || !propertyNames.Any())
            {
                return Enumerable.Empty<PeriodicalPropertyDescriptor>();
            }

            if (propertyNames.Contains("Reset"))
            {
                return GetPropertyDescriptors().Where(propertyDescriptor => propertyDescriptor.CanSetValue);
            }

            return propertyNames.Select(propertyName => GetPropertyDescriptor(propertyName));
        }

        /// <summary>
        /// A lazy iterator that yields all 23 descriptors on each enumeration, in this fixed order.
        /// </summary>
        public static IEnumerable<PeriodicalPropertyDescriptor> GetPropertyDescriptors()
        {
            yield return CreatedBy;
            yield return CreatedOn;
            yield return EntityLinks;
            yield return FullName;
            yield return Id;
            yield return IsBound;
            yield return Eissn;
            yield return Issn;
            yield return Key;
            yield return ModifiedBy;
            yield return ModifiedOn;
            yield return Name;
            yield return Notes;
            yield return Pagination;
            yield return Project;
            yield return Protected;
            yield return References;
            yield return StandardAbbreviation;
            yield return StandardAbbreviationAuto;
            yield return UserAbbreviation1;
            yield return UserAbbreviation1Auto;
            yield return UserAbbreviation2;
            yield return UserAbbreviation2Auto;
        }

        /// <summary>
        /// Local ids read straight from the periodical's properties. An unlisted local id gives
        /// null, and ids below 100 are read through the entity-level descriptor.
        /// </summary>
        public override object GetValue(Periodical item)
        {
            switch (PropertyId)
            {
                case PeriodicalPropertyId.Eissn: return item.Eissn;
                case PeriodicalPropertyId.Issn: return item.Issn;
                case PeriodicalPropertyId.Key: return item.Key;
                case PeriodicalPropertyId.Name: return item.Name;
                case PeriodicalPropertyId.Notes: return item.Notes;
                case PeriodicalPropertyId.StandardAbbreviation: return item.StandardAbbreviation;
                case PeriodicalPropertyId.StandardAbbreviationAuto: return item.StandardAbbreviationAuto;
                case PeriodicalPropertyId.UserAbbreviation1: return item.UserAbbreviation1;
                case PeriodicalPropertyId.UserAbbreviation1Auto: return item.UserAbbreviation1Auto;
                case PeriodicalPropertyId.UserAbbreviation2: return item.UserAbbreviation2;
                case PeriodicalPropertyId.UserAbbreviation2Auto: return item.UserAbbreviation2Auto;
                case PeriodicalPropertyId.Pagination: return item.Pagination;
                case PeriodicalPropertyId.Protected: return item.Protected;
                case PeriodicalPropertyId.References: return item.References;
                default:
                    if ((int)PropertyId >= 100) { return null; }
                    return CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId).GetValue(item);
            }
        }

        /// <summary>
        /// Strings stay null when value is null and otherwise come from value.ToString(). Eissn and
        /// Pagination are written to _valueData directly rather than through the item's properties.
        /// For Protected, null becomes false and anything else must unbox as bool, or the cast
        /// throws InvalidCastException. Pagination is set through SetEnumValue, with Unknown passed
        /// as the fallback. Any other id throws NotImplementedException.
        /// </summary>
        public override void SetValue(Periodical item, object value)
        {
            switch (PropertyId)
            {
                case PeriodicalPropertyId.Eissn: item._valueData.Eissn = value != null ? value.ToString() : null; break;
                case PeriodicalPropertyId.Issn: item.Issn = value != null ? value.ToString() : null; break;
                case PeriodicalPropertyId.Name: item.Name = value != null ? value.ToString() : null; break;
                case PeriodicalPropertyId.Notes: item.Notes = value != null ? value.ToString() : null; break;
                case PeriodicalPropertyId.Pagination: value.SetEnumValue<Pagination>((p) => item._valueData.Pagination = p, ZenlaNia.Citavi.Pagination.Unknown); break;
                case PeriodicalPropertyId.Protected: item.Protected = value != null && (bool)value; break;
                case PeriodicalPropertyId.StandardAbbreviation: item.StandardAbbreviation = value != null ? value.ToString() : null; break;
                case PeriodicalPropertyId.UserAbbreviation1: item.UserAbbreviation1 = value != null ? value.ToString() : null; break;
                case PeriodicalPropertyId.UserAbbreviation2: item.UserAbbreviation2 = value != null ? value.ToString() : null; break;
                default:
                    throw new NotImplementedException($"{nameof(PropertyId)}.{PropertyId} is not implemented in {GetType().Name}.{nameof(SetValue)}.");
            }
        }

        /// <summary>
        /// Matches only the exact, case-sensitive member names. An unknown name, or a null name,
        /// which falls to default, returns null instead of throwing.
        /// </summary>
        public static PeriodicalPropertyDescriptor TryGetPropertyDescriptor(string propertyName)
        {
            switch (propertyName)
            {
                case nameof(CreatedBy): return CreatedBy;
                case nameof(CreatedOn): return CreatedOn;
                case nameof(EntityLinks): return EntityLinks;
                case nameof(FullName): return FullName;
                case nameof(Id): return Id;
                case nameof(IsBound): return IsBound;
                case nameof(Eissn): return Eissn;
                case nameof(Issn): return Issn;
                case nameof(Key): return Key;
                case nameof(ModifiedBy): return ModifiedBy;
                case nameof(ModifiedOn): return ModifiedOn;
                case nameof(Name): return Name;
                case nameof(Notes): return Notes;
                case nameof(Pagination): return Pagination;
                case nameof(Project): return Project;
                case nameof(Protected): return Protected;
                case nameof(References): return References;
                case nameof(StandardAbbreviation): return StandardAbbreviation;
                case nameof(StandardAbbreviationAuto): return StandardAbbreviationAuto;
                case nameof(UserAbbreviation1): return UserAbbreviation1;
                case nameof(UserAbbreviation1Auto): return UserAbbreviation1Auto;
                case nameof(UserAbbreviation2): return UserAbbreviation2;
                case nameof(UserAbbreviation2Auto): return UserAbbreviation2Auto;
                default: return null;
            }
        }

        /// <summary>
        /// Reports whether SetValue with the same value would change the item, without writing
        /// anything. Each string case turns value into a string the same way SetValue does, then
        /// compares it with NullEqualsEmptyOrdinalStringEqualityComparer. Pagination and Protected
        /// use helpers given the same fallbacks as SetValue, Unknown and false. The ids supported
        /// here are the same nine as in SetValue, and any other id throws.
        /// </summary>
        internal bool WillUpdate(Periodical item, object value)
        {
            switch (PropertyId)
            {
                case PeriodicalPropertyId.Eissn: return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value != null ? value.ToString() : null, item.Eissn);
                case PeriodicalPropertyId.Issn: return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value != null ? value.ToString() : null, item.Issn);
                case PeriodicalPropertyId.Name: return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value != null ? value.ToString() : null, item.Name);
                case PeriodicalPropertyId.Notes: return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value != null ? value.ToString() : null, item.Notes);
                case PeriodicalPropertyId.Pagination: return EnumUtility.WillUpdate<Pagination>(value, () => item.Pagination, ZenlaNia.Citavi.Pagination.Unknown);
                case PeriodicalPropertyId.Protected: return TableFieldDescriptor.WillUpdateBool(value, () => item.Protected, false);
                case PeriodicalPropertyId.StandardAbbreviation: return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value != null ? value.ToString() : null, item.StandardAbbreviation);
                case PeriodicalPropertyId.UserAbbreviation1: return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value != null ? value.ToString() : null, item.UserAbbreviation1);
                case PeriodicalPropertyId.UserAbbreviation2: return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value != null ? value.ToString() : null, item.UserAbbreviation2);
                default:
                    throw new NotImplementedException($"{nameof(PropertyId)}.{PropertyId} is not implemented in {GetType().Name}.{nameof(SetValue)}.");
            }
        }

        #region ICitaviPropertyDescriptor

        /// <summary>
        /// Arguments that aren't Periodical instances become null through the as casts, so they
        /// sort as nulls under the typed Compare.
        /// </summary>
        int ICitaviPropertyDescriptor.Compare(object x, object y) => Compare(x as Periodical, y as Periodical);

        /// <summary>
        /// A null item gives the name with no item attached. Otherwise the item-aware overload gets
        /// the item after an as cast to Periodical.
        /// </summary>
        string ICitaviPropertyDescriptor.GetNameLocalized(object item, bool shortVersion)
        {
            var componentItem = item as Periodical;

            if (item is null)
            {
                return GetNameLocalized(shortVersion);
            }

            return GetNameLocalized(componentItem, shortVersion);
        }

        /// <summary>
        /// Returns null for a null item; otherwise reads through the typed GetValue after an as
        /// cast.
        /// </summary>
        object ICitaviPropertyDescriptor.GetValue(object item)
        {
            var componentItem = item as Periodical;

            if (item is null)
            {
                return null;
            }

            return GetValue(componentItem);
        }

        /// <summary>
        /// Returns an empty string for a null item. CreatedBy and ModifiedBy are resolved by
        /// awaiting GetCreatedAsync or GetModifiedAsync and taking FullName from the result. Every
        /// other id is formatted synchronously by GetValueAsString.
        /// </summary>
        async Task<string> ICitaviPropertyDescriptor.GetValueAsStringAsync(object item)
        {
            var componentItem = item as Periodical;

            if (item is null)
            {
                return string.Empty;
            }

            if (PropertyId == PeriodicalPropertyId.CreatedBy)
            {
                return (await componentItem.GetCreatedAsync()).FullName;
            }
            else if (PropertyId == PeriodicalPropertyId.ModifiedBy)
            {
                return (await componentItem.GetModifiedAsync()).FullName;
            }

            return GetValueAsString(componentItem);
        }

        /// <summary>
        /// Uses a hard cast, unlike the as casts above, so an item that isn't a Periodical throws
        /// InvalidCastException before SetValue runs.
        /// </summary>
        void ICitaviPropertyDescriptor.SetValue(object item, object value) => SetValue((Periodical)item, value);

        #endregion
        #region ICitaviPropertyDescriptorInternal

        /// <summary>
        /// Mirrors CanSetValue, so the writable descriptors are exactly the ones with this flag
        /// set.
        /// </summary>
        bool ICitaviPropertyDescriptorInternal.SetModifiedOnReset => CanSetValue;

        /// <summary>
        /// Exposes the typed column descriptor through the non-generic interface, including null
        /// for ids that have no column.
        /// </summary>
        ITableFieldDescriptor ICitaviPropertyDescriptorInternal.CorrespondingTableFieldDescriptor => CorrespondingTableFieldDescriptor;

        #endregion

        #region ISerializable

        /// <summary>
        /// SetType redirects deserialization to PeriodicalPropertyDescriptorSerializationHelper,
        /// and the stream holds only the component type name under "_componentType" and the id
        /// under "_propertyId". Those two key names must stay the same for both sides of the round
        /// trip.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.SetType(typeof(PeriodicalPropertyDescriptorSerializationHelper));

            info.AddValue("_componentType", ComponentType.Name);
            info.AddValue("_propertyId", PropertyId);
        }
        #endregion

        #endregion
    }
}
