/*
 * Describes one property of a Keyword per instance and handles it generically: whether it can be
 * set, its data type and table column, and how to read, write, compare, clean and diff its value.
 * Instances exist only as the static singletons at the end of the class, and the name-based
 * lookups hand them out. Ids below 100 are cast to CitaviEntityPropertyId and handed to the shared
 * descriptor from CitaviPropertyDescriptorServices unless a switch handles them here. Ids of 100
 * or more that no switch names fall back to fixed answers: string type, null value and equal
 * comparison. Knowledge items are written only through SetValueInternal, and WillUpdate decides
 * beforehand whether a write would change anything.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using ZenlaNia.Citavi.Comparers;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Metadata
{
    [Serializable]
    public sealed class KeywordPropertyDescriptor : CitaviPropertyDescriptor<Keyword>, ICitaviPropertyDescriptorInternal, ICitaviPropertyDescriptor, ISerializable, IEquatable<KeywordPropertyDescriptor>
    {
        #region Constructor

        /// <summary>
        /// Private, so every descriptor is one of the static instances below; code outside can only
        /// obtain them through the fields or the lookup methods.
        /// </summary>
        private KeywordPropertyDescriptor(KeywordPropertyId propertyId)
        {
            PropertyId = propertyId;
        }

        #endregion

        #region Properties

        public override bool CanSetValue
        {
            get
            {
                // Key, KnowledgeItems and References are read-only through the public SetValue.
                // KnowledgeItems can still be written through SetValueInternal. Ids not listed
                // here take their answer from the shared entity descriptor.
                switch (PropertyId)
                {
                    case KeywordPropertyId.Key:
                    case KeywordPropertyId.KnowledgeItems:
                    case KeywordPropertyId.References:
                        return false;

                    case KeywordPropertyId.Name:
                    case KeywordPropertyId.Notes:
                    case KeywordPropertyId.Protected:
                        return true;

                    default:
                        return CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId).CanSetValue;
                }
            }
        }

        public override Type ComponentType
        {
            get { return typeof(Keyword); }
        }

        internal override ITableFieldDescriptor<Keyword> CorrespondingTableFieldDescriptor
        {
            get
            {
                // Null means the property has no column of its own in the keyword table: it is
                // derived, computed or virtual. The default branch throws, so a new
                // KeywordPropertyId value fails here until it is mapped.
                switch (PropertyId)
                {
                    case KeywordPropertyId.Id: return KeywordTableFieldDescriptor.ID;
                    case KeywordPropertyId.CreatedBy: return KeywordTableFieldDescriptor.CreatedBy;
                    case KeywordPropertyId.CreatedOn: return KeywordTableFieldDescriptor.CreatedOn;
                    case KeywordPropertyId.EntityLinks: return null;
                    case KeywordPropertyId.FullName: return null;
                    case KeywordPropertyId.IsBound: return null;
                    case KeywordPropertyId.ModifiedBy: return KeywordTableFieldDescriptor.ModifiedBy;
                    case KeywordPropertyId.ModifiedOn: return KeywordTableFieldDescriptor.ModifiedOn;
                    case KeywordPropertyId.Project: return null;
                    case KeywordPropertyId.Key: return null; // Virtual Property
                    case KeywordPropertyId.KnowledgeItems: return null; // Virtual property
                    case KeywordPropertyId.Name: return KeywordTableFieldDescriptor.Name;
                    case KeywordPropertyId.Notes: return KeywordTableFieldDescriptor.Notes;
                    case KeywordPropertyId.Protected: return KeywordTableFieldDescriptor.Protected;
                    case KeywordPropertyId.References: return null; // Virtual property
                    default: throw new NotImplementedException("Which KeywordPropertyId has been forgotten here?");
                }
            }
        }

        public override Type DataType
        {
            get
            {
                switch (PropertyId)
                {
                    case KeywordPropertyId.Protected: return typeof(bool);
                    case KeywordPropertyId.KnowledgeItems: return typeof(KeywordKnowledgeItemCollection);
                    case KeywordPropertyId.References: return typeof(KeywordReferenceCollection);

                    default:
                        // Every id of 100 or more that is not named above is reported as a string.
                        // Only ids below 100 reach the shared descriptor, because the cast to
                        // CitaviEntityPropertyId is valid only there.
                        if ((int)PropertyId >= 100)
                            return typeof(string);

                        return CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId).DataType;
                }
            }
        }

        public bool IsPartOfKey
        {
            get
            {
                // Name is the only property that counts as part of a keyword's identity.
                if (PropertyId == KeywordPropertyId.Name)
                    return true;
                return false;
            }
        }

        public KeywordPropertyId PropertyId { get; private set; }

        public override Enum PropertyEnum
        {
            get { return PropertyId; }
        }

        #endregion

        #region Methods

        public string Clean(string value)
        {
            // Name is cleaned with IllegalCharacters.Delete. Notes get the default StringUtility
            // cleaning. Any other property is returned untouched, so calling this is harmless for
            // non-text properties.
            switch (PropertyId)
            {
                case KeywordPropertyId.Name:
                    return StringUtility.Clean(value, IllegalCharacters.Delete);

                case KeywordPropertyId.Notes:
                    return StringUtility.Clean(value);

                default:
                    return value;
            }
        }

        public override int Compare(Keyword x, Keyword y)
        {
            // Null keywords sort before non-null ones, and two nulls are equal. The switch below
            // therefore never sees a null item.
            if (x == null)
            {
                if (y == null)
                    return 0;
                return -1;
            }
            if (y == null)
                return 1;

            switch (PropertyId)
            {
                case KeywordPropertyId.Key:
                    // Keys compare ordinally and ignore case, so "abc" and "ABC" return 0.
                    return StringComparer.OrdinalIgnoreCase.Compare(x.Key, y.Key);

                case KeywordPropertyId.KnowledgeItems:
                    return x.KnowledgeItems.CompareTo(y.KnowledgeItems);

                case KeywordPropertyId.Name:
                case KeywordPropertyId.Notes:
                    // Name and Notes are read through GetValue and turned into compare values with
                    // GetCompareValue. They are then ordered with the current culture, so the
                    // order can differ between UI cultures.
                    return StringComparer.CurrentCulture.Compare(GetValue(x).ToString().GetCompareValue(), GetValue(y).ToString().GetCompareValue());

                case KeywordPropertyId.References:
                    return x.References.CompareTo(y.References);

                default:
                    // An id of 100 or more that is not handled above makes every pair equal, so
                    // sorting by it keeps the items in an arbitrary order.
                    if ((int)PropertyId >= 100) return 0;
                    return CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId).Compare(x, y);
            }
        }

        public override bool Equals(object obj)
        {
            // A null or a different type reaches the typed overload as null and gives false.
            return Equals(obj as KeywordPropertyDescriptor);
        }

        public bool Equals(KeywordPropertyDescriptor other)
        {
            if (other == null)
                return false;
            // Identity is only the PropertyId, so two instances for the same id would still be
            // equal; GetHashCode hashes the same id to match.
            return PropertyId == other.PropertyId;
        }

        public static List<KeywordPropertyDescriptor> GetDifferences(Keyword x, Keyword y)
        {
            return GetDifferences(x, y, null);
        }

        /// <summary>
        /// Only Name, Notes and Protected are compared, read straight from _valueData, and the
        /// result lists them in that order. Strings are compared ordinally, so "a" and "A" count as
        /// a difference. Both keywords must be non-null or an ArgumentNullException is thrown.
        /// </summary>
        internal static List<KeywordPropertyDescriptor> GetDifferences(Keyword x, Keyword y, CheckKeywordDifferenceOptions options)
        {
            if (x == null)
                throw new ArgumentNullException("x");
            if (y == null)
                throw new ArgumentNullException("y");

            var differences = new List<KeywordPropertyDescriptor>();

            if (string.CompareOrdinal(x._valueData.Name, y._valueData.Name) != 0) differences.Add(Name);
            if (string.CompareOrdinal(x._valueData.Notes, y._valueData.Notes) != 0) differences.Add(Notes);
            if (x._valueData.Protected != y._valueData.Protected) differences.Add(Protected);

            return differences;
        }

        public override int GetHashCode()
        {
            return PropertyId.GetHashCode();
        }

        public override string GetNameLocalized(bool shortVersion = false, CultureInfo culture = null)
        {
            // Ids below 100 use the shared entity name. Others are looked up as a resource under
            // the type name "Keyword" and the enum member name, for example "Notes".
            if ((int)PropertyId < 100)
                return CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId).GetNameLocalized(shortVersion, culture);
            return ResourceHelper.GetPropertyName(nameof(Keyword), PropertyId.ToString(), culture);
        }

        public string GetNameLocalized(bool shortVersion = false)
        {
            return GetNameLocalized(shortVersion, null);
        }

        /// <summary>
        /// The id is turned into its enum name and resolved through TryGetPropertyDescriptor. An
        /// enum value that has no case there throws KeyNotFoundException instead of returning null.
        /// </summary>
        public static KeywordPropertyDescriptor GetPropertyDescriptor(KeywordPropertyId propertyId)
        {
            var propertyDescriptor = TryGetPropertyDescriptor(propertyId.ToString());
            if (propertyDescriptor == null)
                throw new KeyNotFoundException($"PropertyDescriptor {propertyId} does not exist.");
            return propertyDescriptor;
        }

        public static KeywordPropertyDescriptor GetPropertyDescriptor(string propertyId)
        {
            KeywordPropertyId propertyIdObj;
            // The text must parse as a KeywordPropertyId, and an unparsable name throws
            // KeyNotFoundException.
            if (propertyId.TryParseEnum(out propertyIdObj))
                return GetPropertyDescriptor(propertyIdObj);

            throw new KeyNotFoundException("PropertyDescriptor " + propertyId + " does not exist.");
        }

        public static IEnumerable<KeywordPropertyDescriptor> GetPropertyDescriptors(IEnumerable<string> propertyNames)
        {
            // A null or empty list gives an empty result. If "Reset" is anywhere in the list, all
            // other names are ignored and every settable descriptor is returned.
            if (propertyNames == null || !propertyNames.Any())
                return Enumerable.Empty<KeywordPropertyDescriptor>();
            if (propertyNames.Contains("Reset"))
                return GetPropertyDescriptors().Where(propertyDescriptor => propertyDescriptor.CanSetValue);
            // The Select is lazy: an unknown name throws KeyNotFoundException only when the result
            // is enumerated, not when this method returns.
            return propertyNames.Select(propertyName => GetPropertyDescriptor(propertyName));
        }

        /// <summary>
        /// Yields all fifteen singletons in a fixed order. The "Reset" path of the overload above
        /// filters this list by CanSetValue.
        /// </summary>
        public static IEnumerable<KeywordPropertyDescriptor> GetPropertyDescriptors()
        {
            yield return CreatedBy;
            yield return CreatedOn;
            yield return EntityLinks;
            yield return FullName;
            yield return Id;
            yield return IsBound;
            yield return Key;
            yield return KnowledgeItems;
            yield return ModifiedBy;
            yield return ModifiedOn;
            yield return Name;
            yield return Notes;
            yield return Project;
            yield return Protected;
            yield return References;
        }

        /// <summary>
        /// Only defined for KnowledgeItems; every other id throws NotImplementedException.
        /// </summary>
        internal IEnumerable<Guid> GetSubitemIds(Keyword keyword)
        {
            if (PropertyId == KeywordPropertyId.KnowledgeItems)
            {
                // The discarded read dereferences keyword.Project before the ids are taken, so a
                // keyword with no project throws here.
                _ = keyword.Project.ProjectType;
                return keyword._knowledgeItems.GetIds();
            }
            else
                throw new NotImplementedException();
        }

        public override object GetValue(Keyword item)
        {
            // Properties not named in the switch go to the shared descriptor when their id is
            // below 100. Otherwise the method returns null.
            switch (PropertyId)
            {
                case KeywordPropertyId.Key:
                    return item.Key;
                case KeywordPropertyId.Protected:
                    return item.Protected;
                case KeywordPropertyId.KnowledgeItems:
                    return item.KnowledgeItems;
                case KeywordPropertyId.References:
                    return item.References;
                case KeywordPropertyId.Name:
                    return item.Name;
                case KeywordPropertyId.Notes:
                    return item.Notes;

                default:
                    if ((int)PropertyId >= 100)
                        return null;


                    return CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId).GetValue(item);

            }
        }

        public override void SetValue(Keyword item, object value)
        {
            switch (PropertyId)
            {
                case KeywordPropertyId.Name:
                    // Any value is stored as its ToString text, and null stays null.
                    item.Name = value?.ToString();
                    break;

                case KeywordPropertyId.Notes:
                    item.Notes = value?.ToString();
                    break;

                case KeywordPropertyId.Protected:
                    // Null clears the flag. A non-null value must be a bool, or the cast throws
                    // InvalidCastException.
                    item.Protected = value != null && (bool)value;
                    break;

                default:
                    throw new NotImplementedException($"{nameof(PropertyId)}.{PropertyId} is not implemented in {GetType().Name}.{nameof(SetValue)}.");
            }
        }

        internal void SetValueInternal(Keyword item, object value)
        {
            // Replaces the keyword's knowledge items with the given set. Null empties the
            // collection, and a string is parsed into Guids with ToGuids. Guids not found in
            // item.Project.AllKnowledgeItems are dropped without error. For example, three ids of
            // which one is unknown leave two items. Any other value type throws
            // NotSupportedException.
            switch (PropertyId)
            {
                case KeywordPropertyId.KnowledgeItems:
                    if (value is null)
                        item.KnowledgeItems.ReplaceByItemRange(Enumerable.Empty<KnowledgeItem>());
                    else if (value is IEnumerable<Guid> ids)
                        item.KnowledgeItems.ReplaceByItemRange(ids.Select(id => new { id, knowledgeItem = item.Project.AllKnowledgeItems.FindId(id) }).Where(a => a.knowledgeItem != null).Select(a => a.knowledgeItem));
                    else if (value is string text)
                        item.KnowledgeItems.ReplaceByItemRange(text.ToGuids().Select(id => new { id, knowledgeItem = item.Project.AllKnowledgeItems.FindId(id) }).Where(a => a.knowledgeItem != null).Select(a => a.knowledgeItem));
                    else if (value is IEnumerable<KnowledgeItem> knowledgeItems)
                        item.KnowledgeItems.ReplaceByItemRange(knowledgeItems);
                    else
                        throw new NotSupportedException("Cannot set Keyword.KnowledgeItems from type " + value.GetType().FullName);
                    break;

                default:
                    throw new NotImplementedException($"{nameof(PropertyId)}.{PropertyId} is not implemented in {GetType().Name}.{nameof(SetValueInternal)}.");
            }
        }

        public static KeywordPropertyDescriptor TryGetPropertyDescriptor(string propertyName)
        {
            // Matching is case-sensitive. "KnowledgeItemsIds" and "ReferenceIds" are accepted as
            // extra names for the collection properties. An unknown name returns null rather than
            // throwing, unlike GetPropertyDescriptor.
            switch (propertyName)
            {
                case nameof(CreatedBy):
                    return CreatedBy;
                case nameof(CreatedOn):
                    return CreatedOn;
                case nameof(EntityLinks):
                    return EntityLinks;
                case nameof(FullName):
                    return FullName;
                case nameof(Id):
                    return Id;
                case nameof(IsBound):
                    return IsBound;
                case nameof(Key):
                    return Key;
                case nameof(KnowledgeItems):
                case "KnowledgeItemsIds":
                    return KnowledgeItems;
                case nameof(ModifiedBy):
                    return ModifiedBy;
                case nameof(ModifiedOn):
                    return ModifiedOn;
                case nameof(Name):
                    return Name;
                case nameof(Notes):
                    return Notes;
                case nameof(Project):
                    return Project;
                case nameof(Protected):
                    return Protected;
                case nameof(References):
                case "ReferenceIds":
                    return References;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Reports whether writing the value would change the keyword, so callers can skip writes
        /// that change nothing. It takes the same value forms as SetValue and SetValueInternal.
        /// </summary>
        internal bool WillUpdate(Keyword item, object value)
        {
            switch (PropertyId)
            {
                case KeywordPropertyId.Name:
                    // The new value is compared as its ToString text against the current name. The
                    // result is true only when the comparer finds them different.
                    return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.Name) == false;

                case KeywordPropertyId.KnowledgeItems:
                    // The value is converted the same way SetValueInternal converts it, so ids
                    // missing from the project are ignored here too. The resulting sequence is
                    // then compared with the current collection. Null is passed on as-is to the
                    // comparer.
                    var knowledgeItems = value is null ? null :
                        value is IEnumerable<Guid> ids ? ids.Select(id => new { id, knowledgeItem = item.Project.AllKnowledgeItems.FindId(id) }).Where(a => a.knowledgeItem != null).Select(a => a.knowledgeItem) :
                        value is string text ? text.ToGuids().Select(id => new { id, knowledgeItem = item.Project.AllKnowledgeItems.FindId(id) }).Where(a => a.knowledgeItem != null).Select(a => a.knowledgeItem) :
                        value is IEnumerable<KnowledgeItem> knowledgeItems2 ? knowledgeItems2 :
                        throw new NotSupportedException("Cannot set Keyword.KnowledgeItems from type " + value.GetType().FullName);
                    return SequenceEqualityComparer<KnowledgeItem>.Default.Equals(knowledgeItems, item.KnowledgeItems) == false;

                case KeywordPropertyId.Notes:
                    return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.Notes) == false;

                case KeywordPropertyId.Protected:
                    // The bool comparison is delegated to TableFieldDescriptor.WillUpdateBool. The
                    // current flag is passed as a delegate, so it is read only when the helper
                    // asks for it.
                    return TableFieldDescriptor.WillUpdateBool(value, () => { return item.Protected; });

                default:
                    throw new NotImplementedException($"{nameof(PropertyId)}.{PropertyId} is not implemented in {GetType().Name}.{nameof(SetValue)}.");
            }
        }

        #endregion

        #region ICitaviPropertyDescriptor

        int ICitaviPropertyDescriptor.Compare(object x, object y)
        {
            // Objects that are not Keywords are turned into null, so they sort first like null
            // items.
            return Compare(x as Keyword, y as Keyword);
        }

        string ICitaviPropertyDescriptor.GetNameLocalized(object item, bool shortVersion)
        {
            var keyword = item as Keyword;
            // Only a null item selects the item-less name. Any other object is passed on to the
            // keyword overload, cast to Keyword with as.
            if (item == null)
                return GetNameLocalized(shortVersion);
            return GetNameLocalized(keyword, shortVersion);
        }

        object ICitaviPropertyDescriptor.GetValue(object item)
        {
            var keyword = item as Keyword;
            // A null item gives null. Any other object is passed on to the typed GetValue after
            // the cast with as.
            if (item == null)
                return null;
            return GetValue(keyword);
        }

        async Task<string> ICitaviPropertyDescriptor.GetValueAsStringAsync(object item)
        {
            var keyword = item as Keyword;
            // Anything that is not a Keyword gives an empty string instead of null.
            if (keyword == null)
                return string.Empty;

            // The creator and last modifier are loaded asynchronously, and their FullName is
            // returned. All other properties use the synchronous GetValueAsString.
            if (PropertyId == KeywordPropertyId.CreatedBy)
                return (await keyword.GetCreatedAsync()).FullName;
            if (PropertyId == KeywordPropertyId.ModifiedBy)
                return (await keyword.GetModifiedAsync()).FullName;
            return GetValueAsString(keyword);
        }

        void ICitaviPropertyDescriptor.SetValue(object item, object value)
        {
            // The direct cast throws InvalidCastException for an item that is not a Keyword.
            SetValue((Keyword)item, value);
        }

        #endregion

        #region ICitaviPropertyDescriptorInternal

        /// <summary>
        /// ModifiedOn is updated on reset exactly for the properties that can be set through
        /// SetValue.
        /// </summary>
        bool ICitaviPropertyDescriptorInternal.SetModifiedOnReset { get { return CanSetValue; } }

        ITableFieldDescriptor ICitaviPropertyDescriptorInternal.CorrespondingTableFieldDescriptor { get { return CorrespondingTableFieldDescriptor; } }

        #endregion

        #region ISerializable Members

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // SetType makes the formatter build a KeywordPropertyDescriptorSerializationHelper
            // from this data instead of a KeywordPropertyDescriptor. Only the component type name
            // and the property id are written.
            info.SetType(typeof(KeywordPropertyDescriptorSerializationHelper));
            info.AddValue("_componentType", ComponentType.Name);
            info.AddValue("_propertyId", PropertyId);
        }

        #endregion

        #region Instances

        /// <summary>
        /// One shared instance per KeywordPropertyId. The static lookups, GetPropertyDescriptors
        /// and GetDifferences all return these instances.
        /// </summary>
        public static readonly KeywordPropertyDescriptor Id = new KeywordPropertyDescriptor(KeywordPropertyId.Id);

        public static readonly KeywordPropertyDescriptor CreatedBy = new KeywordPropertyDescriptor(KeywordPropertyId.CreatedBy);

        public static readonly KeywordPropertyDescriptor CreatedOn = new KeywordPropertyDescriptor(KeywordPropertyId.CreatedOn);

        public static readonly KeywordPropertyDescriptor EntityLinks = new KeywordPropertyDescriptor(KeywordPropertyId.EntityLinks);

        public static readonly KeywordPropertyDescriptor FullName = new KeywordPropertyDescriptor(KeywordPropertyId.FullName);

        public static readonly KeywordPropertyDescriptor IsBound = new KeywordPropertyDescriptor(KeywordPropertyId.IsBound);

        public static readonly KeywordPropertyDescriptor ModifiedBy = new KeywordPropertyDescriptor(KeywordPropertyId.ModifiedBy);

        public static readonly KeywordPropertyDescriptor ModifiedOn = new KeywordPropertyDescriptor(KeywordPropertyId.ModifiedOn);

        public static readonly KeywordPropertyDescriptor Project = new KeywordPropertyDescriptor(KeywordPropertyId.Project);

        public static readonly KeywordPropertyDescriptor Key = new KeywordPropertyDescriptor(KeywordPropertyId.Key);

        public static readonly KeywordPropertyDescriptor KnowledgeItems = new KeywordPropertyDescriptor(KeywordPropertyId.KnowledgeItems);

        public static readonly KeywordPropertyDescriptor Name = new KeywordPropertyDescriptor(KeywordPropertyId.Name);

        public static readonly KeywordPropertyDescriptor Notes = new KeywordPropertyDescriptor(KeywordPropertyId.Notes);

        public static readonly KeywordPropertyDescriptor Protected = new KeywordPropertyDescriptor(KeywordPropertyId.Protected);

        public static readonly KeywordPropertyDescriptor References = new KeywordPropertyDescriptor(KeywordPropertyId.References);

        #endregion
    }
}
