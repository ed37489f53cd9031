/*
 * Describes each column of an annotation row as a shared descriptor object and converts between an
 * Annotation's internal fields and database values. GetTableFieldDescriptors yields the
 * descriptors in a fixed column order. Saving goes through GetValueForDb; loading goes through
 * SetValueFromDb, and WillUpdate decodes a loaded value the same way to report whether it would
 * change the item. EntityEquals and ValueEquals compare two annotations column by column, using
 * the GetValueForDb form of each value. Any column id not handled in a switch falls through to the
 * TableFieldDescriptor base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json;
using ZenlaNia.Pdf.Analysis;

namespace ZenlaNia.Citavi.Metadata
{
    /// <summary>
    /// The constructor is private, so the nine static fields below are the only instances this
    /// class creates, and every lookup hands out those shared objects.
    /// </summary>
    internal class AnnotationTableFieldDescriptor : TableFieldDescriptor, ITableFieldDescriptor<Annotation>
    {
        #region Constructors

        private AnnotationTableFieldDescriptor(AnnotationTableFieldId fieldId)
          : base(fieldId)
        {
            // The typed id is kept here so the switches in this class can branch on
            // AnnotationTableFieldId directly.
            this.FieldId = fieldId;
        }

        #endregion

        #region Fields

        public static readonly AnnotationTableFieldDescriptor ID = new AnnotationTableFieldDescriptor(AnnotationTableFieldId.ID);
        public static readonly AnnotationTableFieldDescriptor CreatedBy = new AnnotationTableFieldDescriptor(AnnotationTableFieldId.CreatedBy);
        public static readonly AnnotationTableFieldDescriptor CreatedOn = new AnnotationTableFieldDescriptor(AnnotationTableFieldId.CreatedOn);
        public static readonly AnnotationTableFieldDescriptor ModifiedBy = new AnnotationTableFieldDescriptor(AnnotationTableFieldId.ModifiedBy);
        public static readonly AnnotationTableFieldDescriptor ModifiedOn = new AnnotationTableFieldDescriptor(AnnotationTableFieldId.ModifiedOn);
        public static readonly AnnotationTableFieldDescriptor LocationID = new AnnotationTableFieldDescriptor(AnnotationTableFieldId.LocationID);
        public static readonly AnnotationTableFieldDescriptor OriginalColor = new AnnotationTableFieldDescriptor(AnnotationTableFieldId.OriginalColor);
        public static readonly AnnotationTableFieldDescriptor Quads = new AnnotationTableFieldDescriptor(AnnotationTableFieldId.Quads);
        public static readonly AnnotationTableFieldDescriptor Visible = new AnnotationTableFieldDescriptor(AnnotationTableFieldId.Visible);

        #endregion

        #region Properties

        /// <summary>
        /// LocationID maps to the Location property descriptor rather than an id property. A field
        /// id with no case here throws, so a new AnnotationTableFieldId member needs a case added.
        /// </summary>
        public AnnotationPropertyDescriptor CorrespondingPropertyDescriptor
        {
            get
            {
                switch (this.FieldId)
                {
                    case AnnotationTableFieldId.ID: return AnnotationPropertyDescriptor.Id;
                    case AnnotationTableFieldId.CreatedBy: return AnnotationPropertyDescriptor.CreatedBy;
                    case AnnotationTableFieldId.CreatedOn: return AnnotationPropertyDescriptor.CreatedOn;
                    case AnnotationTableFieldId.ModifiedBy: return AnnotationPropertyDescriptor.ModifiedBy;
                    case AnnotationTableFieldId.ModifiedOn: return AnnotationPropertyDescriptor.ModifiedOn;
                    case AnnotationTableFieldId.LocationID: return AnnotationPropertyDescriptor.Location;
                    case AnnotationTableFieldId.OriginalColor: return AnnotationPropertyDescriptor.OriginalColor;
                    case AnnotationTableFieldId.Quads: return AnnotationPropertyDescriptor.Quads;
                    case AnnotationTableFieldId.Visible: return AnnotationPropertyDescriptor.Visible;
                    default:
                        throw new NotImplementedException("Which AnnotationTableFieldId has been forgotten here?");
                }
            }
        }

        /// <summary>
        /// OriginalColor holds HTML colour text and Quads holds JSON, so both are strings.
        /// LocationID is a Guid, which makes ValueEquals skip that column.
        /// </summary>
        public override Type DataType
        {
            get
            {
                switch (this.FieldId)
                {
                    case AnnotationTableFieldId.LocationID: return typeof(Guid);
                    case AnnotationTableFieldId.OriginalColor:
                    case AnnotationTableFieldId.Quads:
                        return typeof(string);
                    case AnnotationTableFieldId.Visible: return typeof(bool);
                    default: return base.DataType;
                }
            }
        }

        /// <summary>
        /// A Visible column with no value defaults to true; every other column uses the base
        /// default.
        /// </summary>
        public override object DefaultValue
        {
            get
            {
                if (this.FieldId == AnnotationTableFieldId.Visible)
                    return true;
                return base.DefaultValue;
            }
        }

        public AnnotationTableFieldId FieldId { get; private set; }

        /// <summary>
        /// Only OriginalColor overrides the column length, setting it to 50.
        /// </summary>
        public override int SqlDbLength
        {
            get
            {
                if (this.FieldId == AnnotationTableFieldId.OriginalColor)
                    return 50;
                return base.SqlDbLength;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Null options leave the creation and modification columns out of the comparison.
        /// </summary>
        public static bool EntityEquals(Annotation x, Annotation y)
        {
            return EntityEquals(x, y, (CheckAnnotationDifferenceOptions)null);
        }

        /// <summary>
        /// Two nulls are equal and one null is not; otherwise every compared column must match,
        /// with creation and modification fields compared only when the options ask for them.
        /// </summary>
        public static bool EntityEquals(Annotation x, Annotation y, CheckAnnotationDifferenceOptions options)
        {
            if (x == null)
                return y == null;
            if (y == null)
                return false;

            // Asking for modification info yields all nine descriptors; each ValueEquals call then
            // decides whether its column counts. ID and LocationID are Guid columns, so they never
            // make two annotations unequal.
            foreach (var tableFieldDescriptor in GetTableFieldDescriptors(true))
            {
                if (!tableFieldDescriptor.ValueEquals(x, y, options))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Null options leave the creation and modification columns out of the comparison.
        /// </summary>
        public static bool EntityCollectionEquals(ICollection<Annotation> xs, ICollection<Annotation> ys)
        {
            return EntityCollectionEquals(xs, ys, (CheckAnnotationDifferenceOptions)null);
        }

        /// <summary>
        /// Elements are compared by position, so the same annotations in a different order are
        /// reported as unequal.
        /// </summary>
        internal static bool EntityCollectionEquals(ICollection<Annotation> xs, ICollection<Annotation> ys, CheckAnnotationDifferenceOptions options)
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
                if (!EntityEquals(xs.ElementAt(i), ys.ElementAt(i), options))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Annotations have no ordering columns, so this yields an empty sequence.
        /// </summary>
        public static IEnumerable<AnnotationTableFieldDescriptor> GetOrderByTableFieldDescriptors()
        {
            return Enumerable.Empty<AnnotationTableFieldDescriptor>();
        }

        /// <summary>
        /// The enum name is passed to the string lookup. An id whose name has no case there throws
        /// KeyNotFoundException.
        /// </summary>
        public static AnnotationTableFieldDescriptor GetTableFieldDescriptor(AnnotationTableFieldId fieldId)
        {
            return GetTableFieldDescriptor(fieldId.ToString());
        }

        public static AnnotationTableFieldDescriptor GetTableFieldDescriptor(string fieldName)
        {
            var tableFieldDescriptor = TryGetTableFieldDescriptor(fieldName);
            if (tableFieldDescriptor == null)
                throw new KeyNotFoundException("TableFieldDescriptor " + fieldName + " does not exist.");
            return tableFieldDescriptor;
        }

        /// <summary>
        /// The match is exact and case-sensitive. An unknown or null name falls to the default and
        /// returns null.
        /// </summary>
        public static AnnotationTableFieldDescriptor TryGetTableFieldDescriptor(string fieldName)
        {
            switch (fieldName)
            {
                case "ID": return ID;
                case "CreatedBy": return CreatedBy;
                case "CreatedOn": return CreatedOn;
                case "ModifiedBy": return ModifiedBy;
                case "ModifiedOn": return ModifiedOn;
                case "LocationID": return LocationID;
                case "OriginalColor": return OriginalColor;
                case "Quads": return Quads;
                case "Visible": return Visible;
                default: return null;
            }
        }

        /// <summary>
        /// The order is ID, then CreatedBy, CreatedOn, ModifiedBy and ModifiedOn only when
        /// requested, then LocationID, OriginalColor, Quads and Visible. The sequence is produced
        /// lazily by the iterator.
        /// </summary>
        public static IEnumerable<AnnotationTableFieldDescriptor> GetTableFieldDescriptors(bool includeModificationInfo = false)
        {
            yield return ID;

            if (includeModificationInfo)
            {
                yield return CreatedBy;
                yield return CreatedOn;
                yield return ModifiedBy;
                yield return ModifiedOn;
            }

            yield return LocationID;
            yield return OriginalColor;
            yield return Quads;
            yield return Visible;
        }

        /// <summary>
        /// Both supported subsets yield the full column list with modification info, minus any
        /// virtual columns. Because this is an iterator, an unsupported subset throws only when
        /// enumeration starts, not when the method is called.
        /// </summary>
        public static IEnumerable<AnnotationTableFieldDescriptor> GetTableFieldDescriptors(CloudProjectSubset subset, bool includeModificationInfo = false)
        {
            switch (subset)
            {
                case CloudProjectSubset.AnnotationFull:
                case CloudProjectSubset.AnnotationCloudDbXml:
                    foreach (var tableFieldDescriptor in GetTableFieldDescriptors(true))
                    {
                        if (!tableFieldDescriptor.IsVirtual)
                            yield return tableFieldDescriptor;
                    }
                    break;
                default:
                    throw new NotImplementedException("AnnotationTableFieldDescriptor.GetTableFieldDescriptors not implemented for CloudProjectSubset." + subset);
            }
        }

        public object GetValueForDb(Annotation item)
        {
            switch (this.FieldId)
            {
                case AnnotationTableFieldId.LocationID:
                    // The referenced location is stored by its Id.
                    return item._location.Id;
                case AnnotationTableFieldId.OriginalColor:
                    // The default colour is written as DBNull, so only non-default colours are
                    // stored as HTML text. SetValueFromDb turns DBNull back into DefaultColor, so
                    // the value survives a round trip.
                    if (item._valueData.OriginalColor != Annotation.DefaultColor)
                        return HtmlColorTranslator.ToHtml(item._valueData.OriginalColor);
                    return DBNull.Value;
                case AnnotationTableFieldId.Quads:
                    switch (item.Project.ProjectType)
                    {
                        // Since the quads are only meant to be used in the PDF reader
                        // the data are already available in the datacontract version
                        // upon opening a desktop project, so the serialization
                        // can be skipped.
                        default:
                            // Cached data-contract JSON is used as is when present. Otherwise
                            // _quads is serialized with Json.NET; for example, an empty quad list
                            // becomes "[]".
                            if (!string.IsNullOrEmpty(item._dataContractQuads))
                                return item._dataContractQuads;
                            return DatabaseUtility.GetDBValue(JsonConvert.SerializeObject(item._quads));
                    }
                case AnnotationTableFieldId.Visible:
                    // The flag is stored as a boxed bool.
                    return item._valueData.Visible;
                default:
                    return base.GetValueForDb(item);
            }
        }

        public override bool IncludeInXmlExport(WriteProjectDataToXmlSettings settings)
        {
            // Without settings, every column is exported.
            if (settings is null)
                return true;

            switch (this.FieldId)
            {
                case AnnotationTableFieldId.CreatedBy:
                case AnnotationTableFieldId.CreatedOn:
                case AnnotationTableFieldId.ModifiedBy:
                case AnnotationTableFieldId.ModifiedOn:
                    return settings.WriteCreationAndModificationInfo;
                default:
                    return base.IncludeInXmlExport(settings);
            }
        }

        /// <summary>
        /// These four columns are the ones ValueEquals skips unless the options request creation
        /// and modification checks.
        /// </summary>
        public override bool IsCreationOrModificationInfo
        {
            get
            {
                switch (this.FieldId)
                {
                    case AnnotationTableFieldId.CreatedBy:
                    case AnnotationTableFieldId.CreatedOn:
                    case AnnotationTableFieldId.ModifiedBy:
                    case AnnotationTableFieldId.ModifiedOn:
                        return true;
                    default:
                        return base.IsCreationOrModificationInfo;
                }
            }
        }

        public void SetValueFromDb(Annotation item, object value)
        {
            switch (this.FieldId)
            {
                case AnnotationTableFieldId.LocationID:
                    {
                        // The resolver is chosen once per call. If the desktop project
                        // configuration is loaded, it searches AllLocations; otherwise it searches
                        // the project's LoadBucket.
                        Func<Guid, Location> func = item.Project.DesktopProjectConfiguration is not null && item.Project.DesktopProjectConfiguration.IsLoaded ? (id) => { return item.Project.AllLocations.FindId(id); } : (id) => { return item.Project.LoadBucket.FindId<Location>(id); };
                        // The loaded value and the resolver go to SetCrossReference, and the
                        // setter lambda assigns the resolved Location to _location.
                        this.SetCrossReference<Annotation, Location>(item, value, func, (annot, loc) => annot._location = loc);
                        break;
                    }
                case AnnotationTableFieldId.OriginalColor:
                    // DBNull, null and the empty string all become DefaultColor; any other text is
                    // parsed as an HTML colour.
                    item._valueData.OriginalColor = value == DBNull.Value || value == null || value.ToString() == string.Empty ? Annotation.DefaultColor : HtmlColorTranslator.FromHtml(value.ToString());
                    break;
                case AnnotationTableFieldId.Quads:
                    // DBNull or null gives an empty quad sequence; any other value is deserialized
                    // from its JSON text.
                    item._quads = value == DBNull.Value || value == null ? Enumerable.Empty<Quad>() : JsonConvert.DeserializeObject<IEnumerable<Quad>>(value.ToString());
                    break;
                case AnnotationTableFieldId.Visible:
                    SetBoolValue(value, (v) => item._valueData.Visible = v);
                    break;
                default:
                    base.SetValueFromDb(item, value);
                    break;
            }
        }

        public bool ValueEquals(Annotation x, Annotation y)
        {
            return ValueEquals(x, y, (CheckAnnotationDifferenceOptions)null);
        }

        /// <summary>
        /// Virtual columns, Guid columns, and creation or modification columns (unless
        /// options.CheckCreationAndModificationInfo is set) always count as equal.
        /// </summary>
        public bool ValueEquals(Annotation x, Annotation y, CheckAnnotationDifferenceOptions options)
        {
            if (this.IsVirtual)
                return true;
            if (this.DataType == typeof(Guid))
                return true;
            if ((options == null || !options.CheckCreationAndModificationInfo) && this.IsCreationOrModificationInfo)
                return true;

            // The database forms are compared, so OriginalColor is compared as HTML text or DBNull
            // and Quads as JSON text.
            object valueForDb1 = this.GetValueForDb(x);
            object valueForDb2 = this.GetValueForDb(y);
            return base.ValueEquals(valueForDb1, valueForDb2);
        }

        /// <summary>
        /// The loaded value is decoded exactly as SetValueFromDb decodes it, but the result is
        /// compared with the item's current state instead of being assigned.
        /// </summary>
        internal bool WillUpdate(Annotation item, object value)
        {
            switch (this.FieldId)
            {
                case AnnotationTableFieldId.LocationID:
                    {
                        Func<Guid, Location> func = item.Project.DesktopProjectConfiguration is not null && item.Project.DesktopProjectConfiguration.IsLoaded ? (id) => { return item.Project.AllLocations.FindId(id); } : (id) => { return item.Project.LoadBucket.FindId<Location>(id); };
                        // The resolver is the same as in SetValueFromDb; the getter lambda
                        // supplies the current _location for comparison.
                        return this.WillUpdateCrossReference<Annotation, Location>(item, value, func, (annotation) => annotation._location);
                    }
                case AnnotationTableFieldId.OriginalColor:
                    // For example, a DBNull value on an annotation whose colour is DefaultColor
                    // decodes to DefaultColor, so no update is reported.
                    Color color = value == DBNull.Value || value == null || value.ToString() == string.Empty ? Annotation.DefaultColor : HtmlColorTranslator.FromHtml(value.ToString());
                    return color != item._valueData.OriginalColor;
                case AnnotationTableFieldId.Quads:
                    IEnumerable<Quad> quads = value == DBNull.Value || value == null ? Enumerable.Empty<Quad>() : JsonConvert.DeserializeObject<IEnumerable<Quad>>(value.ToString());
                    // The decoded quads are compared element by element with the current _quads
                    // through the sequence comparer.
                    return !Comparers.SequenceEqualityComparer<Quad>.Default.Equals(quads, item._quads);
                case AnnotationTableFieldId.Visible:
                    return WillUpdateBool(value, () => item._valueData.Visible);
                default:
                    return base.WillUpdate(item, value);
            }
        }

        #endregion

        #region ITableFieldDescriptor Members

        Enum ITableFieldDescriptor.FieldName
        {
            // The typed field id is returned boxed as an Enum.
            get { return this.FieldId; }
        }

        #endregion
        #region ITableFieldDescriptor<Annotation> Members

        ICitaviPropertyDescriptor ITableFieldDescriptor<Annotation>.CorrespondingPropertyDescriptor
        {
            // The typed property descriptor is exposed through the interface's
            // ICitaviPropertyDescriptor type.
            get { return this.CorrespondingPropertyDescriptor; }
        }

        #endregion
    }
}
