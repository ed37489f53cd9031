/*
 * Describes each column of an import-group row as a shared descriptor and converts between an
 * ImportGroup's value data and database values. GetTableFieldDescriptors yields the columns,
 * either in full or as a reduced core subset. GetValueForDb feeds saving and column-wise equality,
 * SetValueFromDb applies loaded values, and WillUpdate decodes a loaded value the same way to
 * detect changes. ReservedData has no corresponding property descriptor and is exported as CDATA,
 * while export of Notes follows the WriteNotes setting.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Citavi.Metadata
{
    /// <summary>
    /// The constructor is private, so the nine static fields below are the only instances this
    /// class creates, and lookups return those shared objects.
    /// </summary>
    internal class ImportGroupTableFieldDescriptor : TableFieldDescriptor, ITableFieldDescriptor<ImportGroup>
    {
        #region Constructors

        private ImportGroupTableFieldDescriptor(ImportGroupTableFieldId fieldId)
          : base(fieldId)
        {
            // The typed id is kept so the switches in this class can branch on
            // ImportGroupTableFieldId directly.
            FieldId = fieldId;
        }

        #endregion

        #region Fields

        public static readonly ImportGroupTableFieldDescriptor ID = new ImportGroupTableFieldDescriptor(ImportGroupTableFieldId.ID);
        public static readonly ImportGroupTableFieldDescriptor CreatedBy = new ImportGroupTableFieldDescriptor(ImportGroupTableFieldId.CreatedBy);
        public static readonly ImportGroupTableFieldDescriptor CreatedOn = new ImportGroupTableFieldDescriptor(ImportGroupTableFieldId.CreatedOn);
        public static readonly ImportGroupTableFieldDescriptor ModifiedBy = new ImportGroupTableFieldDescriptor(ImportGroupTableFieldId.ModifiedBy);
        public static readonly ImportGroupTableFieldDescriptor ModifiedOn = new ImportGroupTableFieldDescriptor(ImportGroupTableFieldId.ModifiedOn);
        public static readonly ImportGroupTableFieldDescriptor ImportGroupType = new ImportGroupTableFieldDescriptor(ImportGroupTableFieldId.ImportGroupType);
        public static readonly ImportGroupTableFieldDescriptor Notes = new ImportGroupTableFieldDescriptor(ImportGroupTableFieldId.Notes);
        public static readonly ImportGroupTableFieldDescriptor ReservedData = new ImportGroupTableFieldDescriptor(ImportGroupTableFieldId.ReservedData);
        public static readonly ImportGroupTableFieldDescriptor Source = new ImportGroupTableFieldDescriptor(ImportGroupTableFieldId.Source);

        #endregion

        #region Properties

        /// <summary>
        /// ReservedData has no property counterpart, so callers going through the interface get
        /// null for that column. An id with no case here throws.
        /// </summary>
        public ImportGroupPropertyDescriptor CorrespondingPropertyDescriptor
        {
            get
            {
                switch (FieldId)
                {
                    case ImportGroupTableFieldId.ID: return ImportGroupPropertyDescriptor.Id;
                    case ImportGroupTableFieldId.CreatedBy: return ImportGroupPropertyDescriptor.CreatedBy;
                    case ImportGroupTableFieldId.CreatedOn: return ImportGroupPropertyDescriptor.CreatedOn;
                    case ImportGroupTableFieldId.ModifiedBy: return ImportGroupPropertyDescriptor.ModifiedBy;
                    case ImportGroupTableFieldId.ModifiedOn: return ImportGroupPropertyDescriptor.ModifiedOn;
                    case ImportGroupTableFieldId.ImportGroupType: return ImportGroupPropertyDescriptor.ImportGroupType;
                    case ImportGroupTableFieldId.Notes: return ImportGroupPropertyDescriptor.Notes;
                    case ImportGroupTableFieldId.ReservedData: return null;
                    case ImportGroupTableFieldId.Source: return ImportGroupPropertyDescriptor.Source;
                    default:
                        throw new NotImplementedException("Which ImportGroupTableFieldId has been forgotten here?");
                }
            }
        }

        /// <summary>
        /// ImportGroupType is stored as its integer value; Notes, ReservedData and Source are
        /// stored as text.
        /// </summary>
        public override Type DataType
        {
            get
            {
                switch (FieldId)
                {
                    case ImportGroupTableFieldId.ImportGroupType: return typeof(int);
                    case ImportGroupTableFieldId.Notes:
                    case ImportGroupTableFieldId.ReservedData:
                    case ImportGroupTableFieldId.Source:
                        return typeof(string);
                    default: return base.DataType;
                }
            }
        }

        public ImportGroupTableFieldId FieldId { get; private set; }

        /// <summary>
        /// These four columns are skipped by ValueEquals unless the options request creation and
        /// modification checks.
        /// </summary>
        public override bool IsCreationOrModificationInfo
        {
            get
            {
                switch (FieldId)
                {
                    case ImportGroupTableFieldId.CreatedBy:
                    case ImportGroupTableFieldId.CreatedOn:
                    case ImportGroupTableFieldId.ModifiedBy:
                    case ImportGroupTableFieldId.ModifiedOn:
                        return true;
                    default:
                        return base.IsCreationOrModificationInfo;
                }
            }
        }

        /// <summary>
        /// ReservedData is written as a CDATA section in XML export; every other column uses the
        /// base export type.
        /// </summary>
        public override XmlExportType XmlExportType
        {
            get
            {
                if (FieldId == ImportGroupTableFieldId.ReservedData)
                    return XmlExportType.CData;
                return base.XmlExportType;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Null options leave the creation and modification columns out of the comparison.
        /// </summary>
        public static bool EntityEquals(ImportGroup x, ImportGroup y)
        {
            return EntityEquals(x, y, null);
        }

        /// <summary>
        /// Two nulls are equal and one null is not; otherwise every column must match, creation
        /// info only when the options ask for it.
        /// </summary>
        public static bool EntityEquals(ImportGroup x, ImportGroup y, CheckImportGroupDifferenceOptions options)
        {
            if (x == null)
                return y == null;
            if (y == null)
                return false;

            // All nine descriptors are checked, and each ValueEquals call decides whether its
            // column counts. ID is a Guid column, so it never makes two groups unequal.
            foreach (ImportGroupTableFieldDescriptor tableFieldDescriptor in ImportGroupTableFieldDescriptor.GetTableFieldDescriptors(true))
            {
                if (!tableFieldDescriptor.ValueEquals(x, y, options))
                    return false;
            }

            return true;
        }

        public static bool EntityCollectionEquals(ICollection<ImportGroup> xs, ICollection<ImportGroup> ys)
        {
            // Null options leave the creation and modification columns out of the comparison.
            return EntityCollectionEquals(xs, ys, (CheckImportGroupDifferenceOptions)null);
        }

        /// <summary>
        /// Elements are compared by position, so equal groups in a different order are reported as
        /// unequal.
        /// </summary>
        internal static bool EntityCollectionEquals(ICollection<ImportGroup> xs, ICollection<ImportGroup> ys, CheckImportGroupDifferenceOptions options)
        {
            if (xs == null)
                return ys == null;
            if (ys == null)
                return false;
            if (xs.Count != ys.Count)
                return false;
            // Two empty collections of equal count are equal without any element comparison.
            if (xs.Count == 0)
                return true;

            for (int i = 0; i < xs.Count; i++)
            {
                if (!ImportGroupTableFieldDescriptor.EntityEquals(xs.ElementAt(i), ys.ElementAt(i), options))
                    return false;
            }
            return true;
        }

        public static ImportGroupTableFieldDescriptor GetTableFieldDescriptor(ImportGroupTableFieldId fieldId)
        {
            // The enum name is passed to the string lookup. An id whose name has no case there
            // throws KeyNotFoundException.
            return GetTableFieldDescriptor(fieldId.ToString());
        }

        public static ImportGroupTableFieldDescriptor GetTableFieldDescriptor(string fieldName)
        {
            ImportGroupTableFieldDescriptor tableFieldDescriptor = TryGetTableFieldDescriptor(fieldName);
            if (tableFieldDescriptor == null)
                throw new KeyNotFoundException("TableFieldDescriptor " + fieldName + " does not exist.");
            return tableFieldDescriptor;
        }

        /// <summary>
        /// The order is ID, then the four creation and modification columns only when requested,
        /// then ImportGroupType, Notes, ReservedData and Source.
        /// </summary>
        public static IEnumerable<ImportGroupTableFieldDescriptor> GetTableFieldDescriptors(bool includeModificationInfo = false)
        {
            yield return ID;

            if (includeModificationInfo)
            {
                yield return CreatedBy;
                yield return CreatedOn;
                yield return ModifiedBy;
                yield return ModifiedOn;
            }

            yield return ImportGroupType;
            yield return Notes;
            yield return ReservedData;
            yield return Source;
        }

        /// <summary>
        /// The core subset has four columns: ID, CreatedOn, ImportGroupType and Source. CreatedOn
        /// is the only creation or modification column it includes. The full and CloudDbXml subsets
        /// yield every column, virtual ones included. An unsupported subset throws only once
        /// enumeration starts.
        /// </summary>
        public static IEnumerable<ImportGroupTableFieldDescriptor> GetTableFieldDescriptors(CloudProjectSubset subset, bool includeModificationInfo = false)
        {
            switch (subset)
            {
                case CloudProjectSubset.ImportGroupCore:
                    yield return ID;
                    yield return CreatedOn;
                    yield return ImportGroupType;
                    yield return Source;
                    break;
                case CloudProjectSubset.ImportGroupFull:
                case CloudProjectSubset.ImportGroupCloudDbXml:
                    foreach (ImportGroupTableFieldDescriptor tableFieldDescriptor in ImportGroupTableFieldDescriptor.GetTableFieldDescriptors(true))
                        yield return tableFieldDescriptor;
                    break;
                default:
                    throw new NotImplementedException("CollectionTableFieldDescriptor.GetTableFieldDescriptors not implemented for CloudProjectSubset." + subset);
            }
        }

        public object GetValueForDb(ImportGroup item)
        {
            switch (FieldId)
            {
                case ImportGroupTableFieldId.ImportGroupType:
                    // Convert.ToInt32 stores the enum's underlying numeric value.
                    return Convert.ToInt32(item.ImportGroupType);
                case ImportGroupTableFieldId.Notes:
                    // Notes, ReservedData and Source are all passed through
                    // DatabaseUtility.GetDBValue before being stored.
                    return DatabaseUtility.GetDBValue(item._valueData.Notes);
                case ImportGroupTableFieldId.ReservedData:
                    return DatabaseUtility.GetDBValue(item._valueData.ReservedData);
                case ImportGroupTableFieldId.Source:
                    return DatabaseUtility.GetDBValue(item._valueData.Source);
                default:
                    return base.GetValueForDb(item);
            }
        }

        public override bool IncludeInXmlExport(WriteProjectDataToXmlSettings settings)
        {
            // Without settings, every column is exported.
            if (settings == null)
                return true;

            switch (FieldId)
            {
                case ImportGroupTableFieldId.CreatedBy:
                case ImportGroupTableFieldId.CreatedOn:
                case ImportGroupTableFieldId.ModifiedBy:
                case ImportGroupTableFieldId.ModifiedOn:
                    // Creation and modification columns follow WriteCreationAndModificationInfo;
                    // Notes follows WriteNotes.
                    return settings.WriteCreationAndModificationInfo;
                case ImportGroupTableFieldId.Notes:
                    return settings.WriteNotes;
                default:
                    return base.IncludeInXmlExport(settings);
            }
        }

        public void SetValueFromDb(ImportGroup item, object value)
        {
            switch (this.FieldId)
            {
                case ImportGroupTableFieldId.ImportGroupType:
                    // ImportGroupType.OnlineSearch is passed as the third argument, the same value
                    // WillUpdate passes, so loading and change detection decode the type
                    // identically.
                    EnumUtility.SetEnumValue<ImportGroupType>(value, (v) => item._valueData.ImportGroupType = v, ZenlaNia.Citavi.ImportGroupType.OnlineSearch);
                    break;
                case ImportGroupTableFieldId.Notes:
                    // A null value stays null. Any other value is stored as its ToString text, so
                    // DBNull becomes an empty string.
                    item._valueData.Notes = (value != null ? value.ToString() : null);
                    break;
                case ImportGroupTableFieldId.ReservedData:
                    item._valueData.ReservedData = (value != null ? value.ToString() : null);
                    break;
                case ImportGroupTableFieldId.Source:
                    item._valueData.Source = (value != null ? value.ToString() : null);
                    break;
                default:
                    base.SetValueFromDb(item, value);
                    break;
            }
        }

        public static ImportGroupTableFieldDescriptor TryGetTableFieldDescriptor(string fieldName)
        {
            // The match is exact and case-sensitive. An unknown or null name returns null.
            switch (fieldName)
            {
                case "ID": return ID;
                case "CreatedBy": return CreatedBy;
                case "CreatedOn": return CreatedOn;
                case "ImportGroupType": return ImportGroupType;
                case "ModifiedBy": return ModifiedBy;
                case "ModifiedOn": return ModifiedOn;
                case "Notes": return Notes;
                case "ReservedData": return ReservedData;
                case "Source": return Source;
                default: return null;
            }
        }

        public bool ValueEquals(ImportGroup x, ImportGroup y)
        {
            // Null options leave the creation and modification columns out of the comparison.
            return this.ValueEquals(x, y, null);
        }

        public bool ValueEquals(ImportGroup x, ImportGroup y, CheckImportGroupDifferenceOptions options)
        {
            // Virtual columns, Guid columns, and creation or modification columns (unless the
            // options request them) always count as equal; other columns compare their database
            // forms.
            if (IsVirtual)
                return true;
            if (DataType == typeof(Guid))
                return true;
            if ((options == null || !options.CheckCreationAndModificationInfo) && IsCreationOrModificationInfo)
                return true;
            object valueForDb1 = GetValueForDb(x);
            object valueForDb2 = GetValueForDb(y);
            return base.ValueEquals(valueForDb1, valueForDb2);
        }

        /// <summary>
        /// Each case decodes the loaded value as SetValueFromDb would and reports whether the
        /// result differs from the current value data.
        /// </summary>
        internal bool WillUpdate(ImportGroup item, object value)
        {
            switch (this.FieldId)
            {
                case ImportGroupTableFieldId.ImportGroupType:
                    return EnumUtility.WillUpdate<ImportGroupType>(value, () => item._valueData.ImportGroupType, ZenlaNia.Citavi.ImportGroupType.OnlineSearch);
                case ImportGroupTableFieldId.Notes:
                    // The loaded value becomes text exactly as SetValueFromDb makes it, so the
                    // comparer sees the value that would actually be stored.
                    return !Comparers.NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value != null ? value.ToString() : null, item._valueData.Notes);
                case ImportGroupTableFieldId.ReservedData:
                    return !Comparers.NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value != null ? value.ToString() : null, item._valueData.ReservedData);
                case ImportGroupTableFieldId.Source:
                    return !Comparers.NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value != null ? value.ToString() : null, item._valueData.Source);
                default:
                    // Creation, modification and ID columns are left to the base class.
                    return base.WillUpdate(item, value);
            }
        }

        #endregion

        #region ITableFieldDescriptor<ImportGroup> Members

        ICitaviPropertyDescriptor ITableFieldDescriptor<ImportGroup>.CorrespondingPropertyDescriptor
        {
            // The typed property descriptor is exposed through the interface; for ReservedData
            // this is null.
            get { return CorrespondingPropertyDescriptor; }
        }

        #endregion
    }
}
