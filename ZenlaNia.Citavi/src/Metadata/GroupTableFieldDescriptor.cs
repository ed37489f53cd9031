/*
 * Describes each column of the group table as a singleton descriptor and converts values between a
 * Group's value data and database or XML form. Each descriptor switches on its FieldId to answer
 * type, length, export and property questions, and leaves columns it does not single out to the
 * base class. GetValueForDb and SetValueFromDb move values across. SortFullName and UniqueFullName
 * are computed from Name on the way out and ignored on the way in. The static enumerators list
 * columns in a fixed order, and EntityEquals walks that list calling ValueEquals, which compares
 * database-form values, so the derived columns are compared as well.
 */
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Comparers;
using ZenlaNia.Citavi.Metadata;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ZenlaNia.Citavi.Metadata
{
    internal class GroupTableFieldDescriptor : TableFieldDescriptor, ITableFieldDescriptor<Group>
    {
        #region Static and Constant Members

        /// <summary>
        /// These eleven fields are the only instances, since the constructor is private. Lookups
        /// and enumerators return these same objects, so descriptors can be compared by reference.
        /// </summary>
        public static readonly GroupTableFieldDescriptor ID = new GroupTableFieldDescriptor(GroupTableFieldId.ID);
        public static readonly GroupTableFieldDescriptor CreatedBy = new GroupTableFieldDescriptor(GroupTableFieldId.CreatedBy);
        public static readonly GroupTableFieldDescriptor CreatedOn = new GroupTableFieldDescriptor(GroupTableFieldId.CreatedOn);
        public static readonly GroupTableFieldDescriptor ModifiedBy = new GroupTableFieldDescriptor(GroupTableFieldId.ModifiedBy);
        public static readonly GroupTableFieldDescriptor ModifiedOn = new GroupTableFieldDescriptor(GroupTableFieldId.ModifiedOn);
        public static readonly GroupTableFieldDescriptor DisplayType = new GroupTableFieldDescriptor(GroupTableFieldId.DisplayType);
        public static readonly GroupTableFieldDescriptor Name = new GroupTableFieldDescriptor(GroupTableFieldId.Name);
        public static readonly GroupTableFieldDescriptor Notes = new GroupTableFieldDescriptor(GroupTableFieldId.Notes);
        public static readonly GroupTableFieldDescriptor ReservedData = new GroupTableFieldDescriptor(GroupTableFieldId.ReservedData);
        public static readonly GroupTableFieldDescriptor SortFullName = new GroupTableFieldDescriptor(GroupTableFieldId.SortFullName);
        public static readonly GroupTableFieldDescriptor UniqueFullName = new GroupTableFieldDescriptor(GroupTableFieldId.UniqueFullName);

        #endregion

        #region Private Constructor

        /// <summary>
        /// Passes the id to the base constructor and also keeps it, typed, in FieldId, which every
        /// switch in this class reads.
        /// </summary>
        private GroupTableFieldDescriptor(GroupTableFieldId fieldId) : base(fieldId)
        {
            FieldId = fieldId;
        }

        #endregion

        /// <summary>
        /// Links a column to its Group property descriptor. ReservedData, SortFullName and
        /// UniqueFullName have none and return null, and an id missing from the switch throws.
        /// </summary>
        public GroupPropertyDescriptor CorrespondingPropertyDescriptor
        {
            get
            {
                switch (FieldId)
                {
                    case GroupTableFieldId.ID:
                        return GroupPropertyDescriptor.Id;
                    case GroupTableFieldId.CreatedBy:
                        return GroupPropertyDescriptor.CreatedBy;
                    case GroupTableFieldId.CreatedOn:
                        return GroupPropertyDescriptor.CreatedOn;
                    case GroupTableFieldId.DisplayType:
                        return GroupPropertyDescriptor.DisplayType;
                    case GroupTableFieldId.ModifiedBy:
                        return GroupPropertyDescriptor.ModifiedBy;
                    case GroupTableFieldId.ModifiedOn:
                        return GroupPropertyDescriptor.ModifiedOn;
                    case GroupTableFieldId.Name:
                        return GroupPropertyDescriptor.Name;
                    case GroupTableFieldId.Notes:
                        return GroupPropertyDescriptor.Notes;
                    case GroupTableFieldId.ReservedData:
                        return null;
                    case GroupTableFieldId.SortFullName:
                        return null;
                    case GroupTableFieldId.UniqueFullName:
                        return null;
                    default:
                        throw new NotImplementedException("Which GroupTableFieldId has been forgotten here?");
                }
            }
        }

        /// <summary>
        /// Name, SortFullName, Notes, ReservedData and UniqueFullName report string, and
        /// DisplayType reports int. ID and the creation and modification columns take the base
        /// type.
        /// </summary>
        public override Type DataType
        {
            get
            {
                switch (FieldId)
                {
                    case GroupTableFieldId.Name:
                    case GroupTableFieldId.SortFullName:
                    case GroupTableFieldId.Notes:
                    case GroupTableFieldId.ReservedData:
                    case GroupTableFieldId.UniqueFullName:
                        return typeof(string);
                    case GroupTableFieldId.DisplayType:
                        return typeof(int);
                    default:
                        return base.DataType;
                }
            }
        }

        public GroupTableFieldId FieldId { get; private set; }

        /// <summary>
        /// True for the CreatedBy, CreatedOn, ModifiedBy and ModifiedOn columns. ValueEquals uses
        /// this flag to skip them unless the options ask for them.
        /// </summary>
        public override bool IsCreationOrModificationInfo
        {
            get
            {
                switch (FieldId)
                {
                    case GroupTableFieldId.CreatedBy:
                    case GroupTableFieldId.CreatedOn:
                    case GroupTableFieldId.ModifiedBy:
                    case GroupTableFieldId.ModifiedOn:
                        return true;
                    default:
                        return base.IsCreationOrModificationInfo;
                }
            }
        }

        /// <summary>
        /// SortFullName is capped at 100, the same limit GetValueForDb truncates to. UniqueFullName
        /// is 40, the character count of a 20-byte SHA-1 digest written in hex.
        /// </summary>
        public override int SqlDbLength
        {
            get
            {
                switch (FieldId)
                {
                    case GroupTableFieldId.SortFullName:
                        return 100;
                    case GroupTableFieldId.UniqueFullName:
                        return 40;
                    default:
                        return base.SqlDbLength;
                }
            }
        }

        /// <summary>
        /// Only UniqueFullName is declared VarChar; every other column keeps the base SQL type.
        /// </summary>
        public override SqlDbType SqlDbType
        {
            get
            {
                if (FieldId ==  GroupTableFieldId.UniqueFullName)
                {
                    return SqlDbType.VarChar;
                }
                return base.SqlDbType;
            }
        }

        /// <summary>
        /// ReservedData is written as a CDATA section in XML exports; the other columns use the
        /// base choice.
        /// </summary>
        public override XmlExportType XmlExportType
        {
            get
            {
                if (FieldId == GroupTableFieldId.ReservedData)
                {
                    return XmlExportType.CData;
                }
                return base.XmlExportType;
            }
        }

        #region Static and Constant Methods

        /// <summary>
        /// Passes null options, so ValueEquals skips the creation and modification columns.
        /// </summary>
        public static bool EntityEquals(Group x, Group y)
        {
            return EntityEquals(x, y, null);
        }

        /// <summary>
        /// Two nulls are equal and a single null is not. Otherwise it walks every column, the
        /// creation and modification ones included, and stops at the first one ValueEquals reports
        /// as different. ValueEquals and the options decide whether those four columns actually
        /// count.
        /// </summary>
        public static bool EntityEquals(Group x, Group y, CheckGroupDifferenceOptions options)
        {
            if (x == null)
            {
                return y == null;
            }

            if (y == null)
            {
                return false;
            }

            foreach (var fieldDescriptor in GetTableFieldDescriptors(true))
            {
                if (!fieldDescriptor.ValueEquals(x, y, options))
                {
                    return false;
                }
            }

            return true;
        }

        public static bool EntityCollectionEquals(ICollection<Group> xs, ICollection<Group> ys)
        {
            return EntityCollectionEquals(xs, ys, null);
        }

        /// <summary>
        /// Compares groups pairwise by position, so the same groups in a different order are
        /// unequal. For example, [A, B] against [B, A] passes the count check (2 and 2) but fails
        /// at index 0. Null handling mirrors EntityEquals, different counts fail at once, and two
        /// empty collections are equal.
        /// </summary>
        internal static bool EntityCollectionEquals(ICollection<Group> xs, ICollection<Group> ys, CheckGroupDifferenceOptions options)
        {
            if (xs == null)
            {
                return ys == null;
            }

            if (ys == null)
            {
                return false;
            }

            if (xs.Count != ys.Count)
            {
                return false;
            }

            if (xs.Count == 0)
            {
                return true;
            }

            // On collections that are not lists, ElementAt enumerates from the start, so each step
            // can cost a pass over the collection.
            for (int i = 0; i < xs.Count; ++i)
            {
                if (!EntityEquals(xs.ElementAt(i), ys.ElementAt(i), options))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Looks the column up by the enum's name, so it only succeeds when that name exactly
        /// matches one of the strings in TryGetTableFieldDescriptor.
        /// </summary>
        public static GroupTableFieldDescriptor GetTableFieldDescriptor(GroupTableFieldId fieldId)
        {
            return GetTableFieldDescriptor(fieldId.ToString());
        }

        /// <summary>
        /// Throws KeyNotFoundException for an unknown name, whereas TryGetTableFieldDescriptor
        /// returns null.
        /// </summary>
        public static GroupTableFieldDescriptor GetTableFieldDescriptor(string fieldName)
        {
            var fieldDescriptor = TryGetTableFieldDescriptor(fieldName);
            if (fieldDescriptor == null)
            {
                throw new KeyNotFoundException("TableFieldDescriptor " + fieldName + " does not exist.");
            }
            return fieldDescriptor;
        }

        /// <summary>
        /// Lazily yields ID first, then the four creation and modification columns only when asked,
        /// then the six data columns. That makes seven descriptors by default and eleven with
        /// includeModificationInfo.
        /// </summary>
        public static IEnumerable<GroupTableFieldDescriptor> GetTableFieldDescriptors(bool includeModificationInfo = false)
        {
            yield return ID;

            if (includeModificationInfo)
            {
                yield return CreatedBy;
                yield return CreatedOn;
                yield return ModifiedBy;
                yield return ModifiedOn;
            }

            yield return DisplayType;
            yield return Name;
            yield return Notes;
            yield return ReservedData;
            yield return SortFullName;
            yield return UniqueFullName;
        }

        /// <summary>
        /// Chooses the columns for a subset. GroupCore yields only ID, Name and SortFullName.
        /// GroupCloudDbXml takes the default list, honours includeModificationInfo and drops
        /// virtual columns. GroupFull and GroupReferencesKnowledgeItems always yield all eleven,
        /// whatever the flag says.
        /// </summary>
        public static IEnumerable<GroupTableFieldDescriptor> GetTableFieldDescriptors(CloudProjectSubset subset, bool includeModificationInfo = false)
        {
            switch (subset)
            {
                case CloudProjectSubset.GroupCore:
                    yield return ID;
                    yield return Name;
                    yield return SortFullName;
                    break;
                case CloudProjectSubset.GroupCloudDbXml:
                    foreach(var item in GetTableFieldDescriptors(includeModificationInfo))
                    {
                        if (item.IsVirtual)
                        {
                            continue;
                        }
                        yield return item;
                    }
                    break;
                case CloudProjectSubset.GroupFull:
                case CloudProjectSubset.GroupReferencesKnowledgeItems:
                    foreach (var item in GetTableFieldDescriptors(true))
                    {
                        yield return item;
                    }
                    break;
                // Because this method is an iterator, the exception for an unsupported subset is
                // raised on the first MoveNext, not when the method is called.
                default:
                    throw new NotImplementedException(StringUtility.FormatString("GroupTableFieldDescriptor.GetTableFieldDescriptors not implemented for CloudProjectSubset.{0}", subset));
            }
        }

        /// <summary>
        /// Matches names case-sensitively; any other spelling, or null, returns null.
        /// </summary>
        public static GroupTableFieldDescriptor TryGetTableFieldDescriptor(string fieldName)
        {
            switch (fieldName)
            {
                case "ID":
                    return ID;
                case "CreatedBy":
                    return CreatedBy;
                case "CreatedOn":
                    return CreatedOn;
                case "DisplayType":
                    return DisplayType;
                case "ModifiedBy":
                    return ModifiedBy;
                case "ModifiedOn":
                    return ModifiedOn;
                case "Name":
                    return Name;
                case "Notes":
                    return Notes;
                case "ReservedData":
                    return ReservedData;
                case "SortFullName":
                    return SortFullName;
                case "UniqueFullName":
                    return UniqueFullName;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Builds the value written to the database. DisplayType becomes an Int16, and Name, Notes
        /// and ReservedData go through DatabaseUtility.GetDBValue. Both derived columns start from
        /// Name after ToLowerInvariant: SortFullName takes its compare value cut to 100, and
        /// UniqueFullName takes its SHA-1 hash. So "Chapter A" and "chapter a" give the same
        /// UniqueFullName. All other columns go to the base.
        /// </summary>
        public object GetValueForDb(Group item)
        {
            switch (FieldId)
            {
                case GroupTableFieldId.DisplayType:
                    return Convert.ToInt16(item._valueData.DisplayType);
                case GroupTableFieldId.Name:
                    return DatabaseUtility.GetDBValue(item._valueData.Name);
                case GroupTableFieldId.SortFullName:
                    return DatabaseUtility.GetDBValue(StringUtility.Truncate( StringUtility.GetCompareValue(item._valueData.Name.ToLowerInvariant()), 100));
                case GroupTableFieldId.UniqueFullName:
                    return ZenlaNia.Security.SecurityUtility.GetSha1Hash(item._valueData.Name.ToLowerInvariant());
                case GroupTableFieldId.Notes:
                    return DatabaseUtility.GetDBValue(item._valueData.Notes);
                case GroupTableFieldId.ReservedData:
                    return DatabaseUtility.GetDBValue(item._valueData.ReservedData);
                default:
                    return base.GetValueForDb(item);
            }
        }

        /// <summary>
        /// A null settings object includes every column. The creation and modification columns
        /// follow WriteCreationAndModificationInfo, Notes follows WriteNotes, and the rest fall
        /// through to the base rule.
        /// </summary>
        public override bool IncludeInXmlExport(WriteProjectDataToXmlSettings settings)
        {
            if (settings == null)
            {
                return true;
            }

            switch (FieldId)
            {
                case GroupTableFieldId.CreatedBy:
                case GroupTableFieldId.CreatedOn:
                case GroupTableFieldId.ModifiedBy:
                case GroupTableFieldId.ModifiedOn:
                    return settings.WriteCreationAndModificationInfo;
                case GroupTableFieldId.Notes:
                    return settings.WriteNotes;
            }

            return base.IncludeInXmlExport(settings);
        }

        /// <summary>
        /// Stores a database value into the group. Text columns keep null as null and otherwise
        /// take the value's ToString. SortFullName and UniqueFullName are read and dropped, because
        /// GetValueForDb recomputes them from Name.
        /// </summary>
        public void SetValueFromDb(Group item, object value)
        {
            switch (FieldId)
            {
                case GroupTableFieldId.DisplayType:
                    // Assigns the enum through EnumUtility, handing it a setter lambda and
                    // GroupDisplayType.All, instead of casting directly.
                    EnumUtility.SetEnumValue(value, v => item._valueData.DisplayType = v, GroupDisplayType.All);
                    break;
                case GroupTableFieldId.Name:
                    item._valueData.Name = value == null ? null : value.ToString();
                    break;
                case GroupTableFieldId.Notes:
                    item._valueData.Notes = value == null ? null : value.ToString();
                    break;
                case GroupTableFieldId.ReservedData:
                    item._valueData.ReservedData = value == null ? null : value.ToString();
                    break;
                case GroupTableFieldId.SortFullName:
                case GroupTableFieldId.UniqueFullName:
                    break;
                default:
                    base.SetValueFromDb(item, value);
                    break;
            }
        }

        public bool ValueEquals(Group x, Group y)
        {
            return ValueEquals(x, y, null);
        }

        /// <summary>
        /// Returns true without comparing for virtual columns, Guid-typed columns, and creation or
        /// modification columns; those last are compared only when options is non-null with
        /// CheckCreationAndModificationInfo set. Otherwise both groups go through GetValueForDb and
        /// the base comparison decides, so the derived columns are compared in their truncated or
        /// hashed form.
        /// </summary>
        public bool ValueEquals(Group x, Group y, CheckGroupDifferenceOptions options)
        {
            if (IsVirtual)
            {
                return true;
            }

            if (DataType == typeof(Guid))
            {
                return true;
            }

            if ((options == null || !options.CheckCreationAndModificationInfo) && IsCreationOrModificationInfo)
            {
                return true;
            }

            var xValue = GetValueForDb(x);
            var yValue = GetValueForDb(y);
            
            return base.ValueEquals(xValue, yValue);
        }

        /// <summary>
        /// Reports whether assigning value would change the group. Text columns compare the
        /// incoming ToString with the stored text using
        /// NullEqualsEmptyOrdinalStringEqualityComparer.Default, and DisplayType defers to
        /// EnumUtility.WillUpdate. The derived columns always report false, matching
        /// SetValueFromDb, which ignores them.
        /// </summary>
        internal bool WillUpdate(Group item, object value)
        {
            switch (FieldId)
            {
                case GroupTableFieldId.DisplayType:
                    return EnumUtility.WillUpdate(value, () => item._valueData.DisplayType, GroupDisplayType.All);
                case GroupTableFieldId.Name:
                    return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value == null ? null : value.ToString(), item._valueData.Name);
                case GroupTableFieldId.Notes:
                    return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value == null ? null : value.ToString(), item._valueData.Notes);
                case GroupTableFieldId.ReservedData:
                    return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value == null ? null : value.ToString(), item._valueData.ReservedData);
                case GroupTableFieldId.SortFullName:
                case GroupTableFieldId.UniqueFullName:
                    return false;
                default:
                    return base.WillUpdate(item, value);
            }
        }

        #endregion

        #region ITableFieldDescriptor<Group> Members

        /// <summary>
        /// Exposes the typed property through the interface, passing on null for the three columns
        /// that have no property.
        /// </summary>
        ICitaviPropertyDescriptor ITableFieldDescriptor<Group>.CorrespondingPropertyDescriptor { get { return CorrespondingPropertyDescriptor; } }

        #endregion
    }
}
