/*
 * Describes each column of the EntityLink table: its data type, SQL type and length, default value
 * and XML export rule. It also converts column values between an EntityLink and the database, and
 * compares links. The fifteen static instances act as a closed set of columns, which callers list
 * or look up by name. Equality walks that list through ValueEquals on each column, then compares
 * the linked source and target entities by delegating to the descriptor of each entity's type.
 * GetValueForDb is shared by storage and comparison, so its type-name output must match the names
 * that the source and target switches recognise.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Transactions;

namespace ZenlaNia.Citavi.Metadata
{
  /// <summary>
  /// Column descriptor for EntityLink. Any field id not handled in a switch below falls back to the
  /// TableFieldDescriptor base.
  /// </summary>
  internal class EntityLinkTableFieldDescriptor : TableFieldDescriptor,
    ITableFieldDescriptor<EntityLink>
  {
    #region Static Properties

    /// <summary>
    /// Each field holds the only instance for its column, because the constructor is private. Code
    /// can therefore compare descriptors by reference, and TryGetTableFieldDescriptor hands back
    /// these same objects.
    /// </summary>
    public static readonly EntityLinkTableFieldDescriptor ID = new EntityLinkTableFieldDescriptor(EntityLinkTableFieldId.ID);
    public static readonly EntityLinkTableFieldDescriptor CreatedBy = new EntityLinkTableFieldDescriptor(EntityLinkTableFieldId.CreatedBy);
    public static readonly EntityLinkTableFieldDescriptor CreatedOn = new EntityLinkTableFieldDescriptor(EntityLinkTableFieldId.CreatedOn);
    public static readonly EntityLinkTableFieldDescriptor ModifiedBy = new EntityLinkTableFieldDescriptor(EntityLinkTableFieldId.ModifiedBy);
    public static readonly EntityLinkTableFieldDescriptor ModifiedOn = new EntityLinkTableFieldDescriptor(EntityLinkTableFieldId.ModifiedOn);
    public static readonly EntityLinkTableFieldDescriptor Notes = new EntityLinkTableFieldDescriptor(EntityLinkTableFieldId.Notes);
    public static readonly EntityLinkTableFieldDescriptor Indication = new EntityLinkTableFieldDescriptor(EntityLinkTableFieldId.Indication);
    public static readonly EntityLinkTableFieldDescriptor RelationType = new EntityLinkTableFieldDescriptor(EntityLinkTableFieldId.RelationType);
    public static readonly EntityLinkTableFieldDescriptor ReservedData = new EntityLinkTableFieldDescriptor(EntityLinkTableFieldId.ReservedData);
    public static readonly EntityLinkTableFieldDescriptor SourceData = new EntityLinkTableFieldDescriptor(EntityLinkTableFieldId.SourceData);
    public static readonly EntityLinkTableFieldDescriptor SourceID = new EntityLinkTableFieldDescriptor(EntityLinkTableFieldId.SourceID);
    public static readonly EntityLinkTableFieldDescriptor SourceType = new EntityLinkTableFieldDescriptor(EntityLinkTableFieldId.SourceType);
    public static readonly EntityLinkTableFieldDescriptor TargetType = new EntityLinkTableFieldDescriptor(EntityLinkTableFieldId.TargetType);
    public static readonly EntityLinkTableFieldDescriptor TargetID = new EntityLinkTableFieldDescriptor(EntityLinkTableFieldId.TargetID);
    public static readonly EntityLinkTableFieldDescriptor TargetData = new EntityLinkTableFieldDescriptor(EntityLinkTableFieldId.TargetData);
  
    #endregion

    #region Constructors

    /// <summary>
    /// FieldId is set after the base constructor has run, so base code that runs during
    /// construction cannot see it.
    /// </summary>
    private EntityLinkTableFieldDescriptor(EntityLinkTableFieldId fieldId) : base(fieldId)
    {
      FieldId = fieldId;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Maps a column to its EntityLink property descriptor. ReservedData, SourceID, SourceType,
    /// TargetID and TargetType return null, so callers must handle columns that have no property. A
    /// field id added to the enum but not to this switch throws NotImplementedException.
    /// </summary>
    public EntityLinkPropertyDescriptor CorrespondingPropertyDescriptor
    {
      get
      {
        switch (FieldId)
        {
          case EntityLinkTableFieldId.ID: return EntityLinkPropertyDescriptor.Id;
          case EntityLinkTableFieldId.CreatedBy: return EntityLinkPropertyDescriptor.CreatedBy;
          case EntityLinkTableFieldId.CreatedOn: return EntityLinkPropertyDescriptor.CreatedOn;
          case EntityLinkTableFieldId.ModifiedBy: return EntityLinkPropertyDescriptor.ModifiedBy;
          case EntityLinkTableFieldId.ModifiedOn: return EntityLinkPropertyDescriptor.ModifiedOn;
          case EntityLinkTableFieldId.Notes: return EntityLinkPropertyDescriptor.Notes;
          case EntityLinkTableFieldId.Indication: return EntityLinkPropertyDescriptor.Indication;
          case EntityLinkTableFieldId.RelationType: return EntityLinkPropertyDescriptor.RelationType;
          case EntityLinkTableFieldId.ReservedData: return null;
          case EntityLinkTableFieldId.SourceData: return EntityLinkPropertyDescriptor.SourceData;
          case EntityLinkTableFieldId.SourceID: return null;
          case EntityLinkTableFieldId.SourceType: return null;
          case EntityLinkTableFieldId.TargetData: return EntityLinkPropertyDescriptor.TargetData;
          case EntityLinkTableFieldId.TargetID: return null;
          case EntityLinkTableFieldId.TargetType: return null;
          default: throw new System.NotImplementedException("Which EntityLinkTableFieldId has been forgotten here?");
        }
      }
    }

    /// <summary>
    /// SourceID and TargetID are Guid and RelationType is int. The other value columns are string.
    /// ID and the creation and modification columns use the base type.
    /// </summary>
    public override System.Type DataType
    {
      get
      {
        switch (FieldId)
        {
          case EntityLinkTableFieldId.SourceID: return typeof(System.Guid);
          case EntityLinkTableFieldId.TargetID: return typeof(System.Guid);
          case EntityLinkTableFieldId.Indication: return typeof(string);
          case EntityLinkTableFieldId.Notes: return typeof(string);
          case EntityLinkTableFieldId.RelationType: return typeof(int);
          case EntityLinkTableFieldId.ReservedData: return typeof(string);
          case EntityLinkTableFieldId.SourceData: return typeof(string);
          case EntityLinkTableFieldId.SourceType: return typeof(string);
          case EntityLinkTableFieldId.TargetData: return typeof(string);
          case EntityLinkTableFieldId.TargetType: return typeof(string);
          default: return base.DataType;
        }
      }
    }

    /// <summary>
    /// Boxed int 0 for RelationType, so a new row gets a numeric relation value rather than the
    /// base default.
    /// </summary>
    public override object DefaultValue
    {
      get
      {
        if (FieldId == EntityLinkTableFieldId.RelationType)
          return 0;

        return base.DefaultValue;
      }
    }

    public EntityLinkTableFieldId FieldId { get; private set; }
    /// <summary>
    /// The two type-name columns are capped at 100 characters. They hold the simple class name that
    /// GetValueForDb writes.
    /// </summary>
    public override int SqlDbLength
    {
      get
      {
        switch (FieldId)
        {
          case EntityLinkTableFieldId.SourceType: return 100;
          case EntityLinkTableFieldId.TargetType: return 100;
          default: return base.SqlDbLength;
        }
      }
    }

    /// <summary>
    /// SmallInt matches GetValueForDb, which converts RelationType with Convert.ToInt16 before it
    /// is stored.
    /// </summary>
    public override SqlDbType SqlDbType
    {
      get
      {
        if (FieldId == EntityLinkTableFieldId.RelationType)
          return System.Data.SqlDbType.SmallInt;

        return base.SqlDbType;
      }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Null options mean the creation and modification columns are not compared.
    /// </summary>
    public static bool EntityEquals(EntityLink x, EntityLink y)
    {
      return EntityEquals(x, y, null);
    }

    /// <summary>
    /// Two nulls are equal, and a single null is unequal. The stored columns are checked first,
    /// with modification info only when the options ask for it, and then both end entities. Those end checks throw if a type name
    /// is missing or unknown.
    /// </summary>
    public static bool EntityEquals(EntityLink x, EntityLink y, CheckEntityLinkDifferenceOptions options)
    {
      if (x == null)
        return y == null;

      if (y == null) return false;

      // Passing true includes CreatedBy, CreatedOn, ModifiedBy and ModifiedOn; ValueEquals skips
      // them unless the options ask for them.
      foreach (EntityLinkTableFieldDescriptor fieldDescriptor in GetTableFieldDescriptors(true))
      {
        if (!fieldDescriptor.ValueEquals(x, y, options))
          return false;
      }

      if (!SourceEntityEquals(x, y, options))
        return false;

      if (!TargetEntityEquals(x, y, options))
        return false;

      return true;
    }

    /// <summary>
    /// Null options, so modification info is ignored.
    /// </summary>
    public static bool EntityCollectionEquals(System.Collections.Generic.ICollection<EntityLink> xs, System.Collections.Generic.ICollection<EntityLink> ys)
    {
      return EntityCollectionEquals(xs, ys, null);
    }

    /// <summary>
    /// Comparison is by position and order matters: a link collection [A, B] is not equal to [B,
    /// A]. Two nulls are equal, null is unequal to an empty collection, and two empty collections
    /// are equal. Each element is fetched with ElementAt.
    /// </summary>
    internal static bool EntityCollectionEquals(System.Collections.Generic.ICollection<EntityLink> xs, System.Collections.Generic.ICollection<EntityLink> ys, CheckEntityLinkDifferenceOptions options)
    {
      if (xs == null) return ys == null;
      if (ys == null) return false;
      if (xs.Count != ys.Count) return false;
      if (xs.Count == 0) return true;

      for (int i = 0; i < xs.Count; i++)
      {
        if (!EntityEquals(xs.ElementAt(i), ys.ElementAt(i), options))
          return false;
      }

      return true;
    }
    /// <summary>
    /// Goes through the enum's name: EntityLinkTableFieldId.SourceID becomes "SourceID". Each enum
    /// name must therefore match a case in TryGetTableFieldDescriptor, or this throws
    /// KeyNotFoundException.
    /// </summary>
    public static EntityLinkTableFieldDescriptor GetTableFieldDescriptor(EntityLinkTableFieldId fieldId)
    {
      return GetTableFieldDescriptor(fieldId.ToString());
    }

    public static EntityLinkTableFieldDescriptor GetTableFieldDescriptor(string fieldName)
    {
      var tableFieldDescriptor = TryGetTableFieldDescriptor(fieldName);
      if (tableFieldDescriptor == null)
        throw new System.Collections.Generic.KeyNotFoundException("TableFieldDescriptor " + fieldName + " does not exist.");

      return tableFieldDescriptor;
    }

    /// <summary>
    /// Lazy iterator with ID first. With includeModificationInfo false it yields 11 columns; with
    /// true it adds the four creation and modification columns for 15. EntityEquals depends on this
    /// list covering every stored column.
    /// </summary>
    public static IEnumerable<EntityLinkTableFieldDescriptor> GetTableFieldDescriptors(bool includeModificationInfo = false)
    {
      yield return ID;
      if (includeModificationInfo)
      {
        yield return CreatedBy;
        yield return CreatedOn;
        yield return ModifiedBy;
        yield return ModifiedOn;
      }
      yield return Indication;
      yield return Notes;
      yield return RelationType;
      yield return ReservedData;
      yield return SourceData;
      yield return SourceID;
      yield return SourceType;
      yield return TargetData;
      yield return TargetID;
      yield return TargetType;
    }

    /// <summary>
    /// This is an iterator, so an unsupported subset throws only when the sequence is first
    /// enumerated, not when the method is called.
    /// </summary>
    public static IEnumerable<EntityLinkTableFieldDescriptor> GetTableFieldDescriptors(CloudProjectSubset subset, bool includeModificationInfo = false)
    {
      switch (subset)
      {
        // The core subset is a fixed six columns and ignores includeModificationInfo.
        case CloudProjectSubset.EntityLinkCore:
          yield return ID;
          yield return Indication;
          yield return SourceID;
          yield return SourceType;
          yield return TargetID;
          yield return TargetType;
          break;

        // Both this subset and EntityLinkFullSQLite yield the full list without virtual columns,
        // so the two currently produce the same columns.
        case CloudProjectSubset.EntityLinkCloudDbXml:
          foreach (var fieldDescriptor in GetTableFieldDescriptors(includeModificationInfo))
          {
            if (!fieldDescriptor.IsVirtual)
              yield return fieldDescriptor;
          }
          break;

        case CloudProjectSubset.EntityLinkFullSQLite:
          foreach (var fieldDescriptor in GetTableFieldDescriptors(includeModificationInfo))
          {
            if (!fieldDescriptor.IsVirtual)
              yield return fieldDescriptor;
          }
          break;

        default: throw new System.NotImplementedException(System.StringUtility.FormatString("EntityLinkTableFieldDescriptor.GetTableFieldDescriptors not implemented for CloudProjectSubset.{0}", subset));
      }
    }

    /// <summary>
    /// Reads the item's internal fields directly. SourceType and TargetType hold the runtime class
    /// name of the linked entity, so a link whose source is a Person stores "Person". A missing
    /// source or target passes null on to GetDBValue. Columns not handled here, such as ID and the
    /// creation and modification columns, go to the base.
    /// </summary>
    public object GetValueForDb(EntityLink item)
    {
      switch (FieldId)
      {
        case EntityLinkTableFieldId.Indication: return item._valueData.Indication.GetDBValue();
        case EntityLinkTableFieldId.Notes: return item._valueData.Notes.GetDBValue();
        case EntityLinkTableFieldId.RelationType: return System.Convert.ToInt16(item._valueData.RelationType);
        case EntityLinkTableFieldId.ReservedData: return item._valueData.ReservedData.GetDBValue();
        case EntityLinkTableFieldId.SourceData: return item._valueData.SourceData.GetDBValue();
        case EntityLinkTableFieldId.SourceID: return (item._source?.Id).GetDBValue();
        // Uses Type.Name without a namespace. SourceEntityEquals and TargetEntityEquals switch on
        // exactly these names.
        case EntityLinkTableFieldId.SourceType: return (item._source?.GetType().Name).GetDBValue();
        case EntityLinkTableFieldId.TargetData: return item._valueData.TargetData.GetDBValue();
        case EntityLinkTableFieldId.TargetID: return (item._target?.Id).GetDBValue();
        case EntityLinkTableFieldId.TargetType: return (item._target?.GetType().Name).GetDBValue();
        default: return base.GetValueForDb(item);
      }
    }

    /// <summary>
    /// Null settings include every column. Otherwise the creation and modification columns follow
    /// WriteCreationAndModificationInfo, Notes follows WriteNotes, and the rest follow the base
    /// rule.
    /// </summary>
    public override bool IncludeInXmlExport(WriteProjectDataToXmlSettings settings)
    {
      if (settings == null)
        return true;

      switch (FieldId)
      {
        case EntityLinkTableFieldId.CreatedBy:
        case EntityLinkTableFieldId.CreatedOn:
        case EntityLinkTableFieldId.ModifiedBy:
        case EntityLinkTableFieldId.ModifiedOn:
          return settings.WriteCreationAndModificationInfo;

        case EntityLinkTableFieldId.Notes:
          return settings.WriteNotes;

        default:
          return base.IncludeInXmlExport(settings);
      }
    }

    /// <summary>
    /// The counterpart of GetValueForDb, but the end columns land in the _dataContract fields, not
    /// in _source and _target. Writing a row and reading it back therefore does not restore the
    /// entity references by itself. String columns are stored with ToString, and null stays null.
    /// </summary>
    public void SetValueFromDb(EntityLink item, object value)
    {
      switch (FieldId)
      {
        case EntityLinkTableFieldId.Indication:
          item._valueData.Indication = value?.ToString();
          break;
        case EntityLinkTableFieldId.Notes:
          item._valueData.Notes = value?.ToString();
          break;
        case EntityLinkTableFieldId.RelationType:
          // Passes EntityLinkRelationType.Neutral as the fallback argument to
          // EnumUtility.SetEnumValue. The setter lambda is the only path that writes the relation
          // type here.
          System.EnumUtility.SetEnumValue(value, (EntityLinkRelationType v) => { item._valueData.RelationType = v; }, EntityLinkRelationType.Neutral);
          break;
        case EntityLinkTableFieldId.ReservedData:
          item._valueData.ReservedData = value?.ToString();
          break;
        case EntityLinkTableFieldId.SourceData:
          item._valueData.SourceData = value?.ToString();
          break;
        case EntityLinkTableFieldId.SourceID:
          // This is an unboxing cast, so value must be a boxed Guid or null. Any other runtime
          // type, DBNull included, throws InvalidCastException.
          item._dataContractSourceId = (System.Guid?)value;
          break;
        case EntityLinkTableFieldId.SourceType:
          item._dataContractSourceTypeName = value?.ToString();
          break;
        case EntityLinkTableFieldId.TargetData:
          item._valueData.TargetData = value?.ToString();
          break;
        case EntityLinkTableFieldId.TargetID:
          item._dataContractTargetId = (System.Guid?)value;
          break;
        case EntityLinkTableFieldId.TargetType:
          item._dataContractTargetTypeName = value?.ToString();
          break;
        default:
          base.SetValueFromDb(item, value);
          break;
      }
    }

    public static bool SourceEntityEquals(EntityLink x, EntityLink y)
    {
      return SourceEntityEquals(x, y, null);
    }

    /// <summary>
    /// The type name is read from x only, through GetValueForDb. If that is not a non-empty string,
    /// the method throws instead of returning false. Each case casts both sources with as, so a y
    /// source of a different type arrives as null in the delegated EntityEquals. The options
    /// argument is not used in the comparison.
    /// </summary>
    public static bool SourceEntityEquals(EntityLink x, EntityLink y, CheckEntityLinkDifferenceOptions options)
    {
      var type = SourceType.GetValueForDb(x) as string;
      if (string.IsNullOrEmpty(type))
        throw new System.InvalidOperationException("SourceType of EntityLink cannot be determined");

      switch (type)
      {
        case "Annotation":
          if (!AnnotationTableFieldDescriptor.EntityEquals(x.Source as Annotation, y.Source as Annotation))
            return false;
          break;
        case "Category":
          if (!CategoryTableFieldDescriptor.EntityEquals(x.Source as Category, y.Source as Category))
            return false;
          break;
        // A link may not have another link as its end, so this name is an error, not a false
        // result.
        case "EntityLink":
          throw new System.InvalidOperationException("SourceType EntityLink is not allowed");

        case "Keyword":
          if (!KeywordTableFieldDescriptor.EntityEquals(x.Source as Keyword, y.Source as Keyword))
            return false;
          break;
        case "KnowledgeItem":
          if (!KnowledgeItemTableFieldDescriptor.EntityEquals(x.Source as KnowledgeItem, y.Source as KnowledgeItem))
            return false;
          break;
        case "Library":
          if (!LibraryTableFieldDescriptor.EntityEquals(x.Source as Library, y.Source as Library))
            return false;
          break;
        case "Location":
          if (!LocationTableFieldDescriptor.EntityEquals(x.Source as Location, y.Source as Location))
            return false;
          break;
        case "Periodical":
          if (!PeriodicalTableFieldDescriptor.EntityEquals(x.Source as Periodical, y.Source as Periodical))
            return false;
          break;
        case "Person":
          if (!PersonTableFieldDescriptor.EntityEquals(x.Source as Person, y.Source as Person))
            return false;
          break;
        case "Publisher":
          if (!PublisherTableFieldDescriptor.EntityEquals(x.Source as Publisher, y.Source as Publisher))
            return false;
          break;
        case "Reference":
          if (!ReferenceTableFieldDescriptor.EntityEquals(x.Source as Reference, y.Source as Reference))
            return false;
          break;
        case "SeriesTitle":
          if (!SeriesTitleTableFieldDescriptor.EntityEquals(x.Source as SeriesTitle, y.Source as SeriesTitle))
            return false;
          break;
        case "TaskItem":
          if (!TaskItemTableFieldDescriptor.EntityEquals(x.Source as TaskItem, y.Source as TaskItem))
            return false;
          break;
        // Any class name not listed here throws. A new linkable entity type needs a case here and
        // in TargetEntityEquals.
        default:
          throw new System.InvalidOperationException(System.StringUtility.FormatString("Unknown EntityLink SourceType {0}", type));
      }

      return true;
    }

    public static bool TargetEntityEquals(EntityLink x, EntityLink y)
    {
      return TargetEntityEquals(x, y, null);
    }

    /// <summary>
    /// Unlike SourceEntityEquals, the type name here is read from y, not x. The rest of the
    /// dispatch mirrors the source side case for case, including the throw for EntityLink and for
    /// unknown names.
    /// </summary>
    public static bool TargetEntityEquals(EntityLink x, EntityLink y, CheckEntityLinkDifferenceOptions options)
    {
      var type = TargetType.GetValueForDb(y) as string;
      if (string.IsNullOrEmpty(type))
        throw new System.InvalidOperationException("TargetType of EntityLink cannot be determined");

      switch (type)
      {
        case "Annotation":
          if (!AnnotationTableFieldDescriptor.EntityEquals(x.Target as Annotation, y.Target as Annotation))
            return false;
          break;
        case "Category":
          if (!CategoryTableFieldDescriptor.EntityEquals(x.Target as Category, y.Target as Category))
            return false;
          break;
        case "EntityLink":
          throw new System.InvalidOperationException("TargetType EntityLink is not allowed");

        case "Keyword":
          if (!KeywordTableFieldDescriptor.EntityEquals(x.Target as Keyword, y.Target as Keyword))
            return false;
          break;
        case "KnowledgeItem":
          if (!KnowledgeItemTableFieldDescriptor.EntityEquals(x.Target as KnowledgeItem, y.Target as KnowledgeItem))
            return false;
          break;
        case "Library":
          if (!LibraryTableFieldDescriptor.EntityEquals(x.Target as Library, y.Target as Library))
            return false;
          break;
        case "Location":
          if (!LocationTableFieldDescriptor.EntityEquals(x.Target as Location, y.Target as Location))
            return false;
          break;
        case "Periodical":
          if (!PeriodicalTableFieldDescriptor.EntityEquals(x.Target as Periodical, y.Target as Periodical))
            return false;
          break;
        case "Person":
          if (!PersonTableFieldDescriptor.EntityEquals(x.Target as Person, y.Target as Person))
            return false;
          break;
        case "Publisher":
          if (!PublisherTableFieldDescriptor.EntityEquals(x.Target as Publisher, y.Target as Publisher))
            return false;
          break;
        case "Reference":
          if (!ReferenceTableFieldDescriptor.EntityEquals(x.Target as Reference, y.Target as Reference))
            return false;
          break;
        case "SeriesTitle":
          if (!SeriesTitleTableFieldDescriptor.EntityEquals(x.Target as SeriesTitle, y.Target as SeriesTitle))
            return false;
          break;
        case "TaskItem":
          if (!TaskItemTableFieldDescriptor.EntityEquals(x.Target as TaskItem, y.Target as TaskItem))
            return false;
          break;
        default:
          throw new System.InvalidOperationException(System.StringUtility.FormatString("Unknown EntityLink TargetType {0}", type));
      }

      return true;
    }

    /// <summary>
    /// Exact, case-sensitive match on the column name. Unlike GetTableFieldDescriptor, it returns
    /// null for an unknown name: "sourceid" returns null.
    /// </summary>
    public static EntityLinkTableFieldDescriptor TryGetTableFieldDescriptor(string fieldName)
    {
      switch (fieldName)
      {
        case "ID": return ID;
        case "CreatedBy": return CreatedBy;
        case "CreatedOn": return CreatedOn;
        case "ModifiedBy": return ModifiedBy;
        case "ModifiedOn": return ModifiedOn;
        case "Indication": return Indication;
        case "Notes": return Notes;
        case "SourceID": return SourceID;
        case "SourceData": return SourceData;
        case "SourceType": return SourceType;
        case "TargetData": return TargetData;
        case "TargetID": return TargetID;
        case "TargetType": return TargetType;
        case "RelationType": return RelationType;
        case "ReservedData": return ReservedData;
        default: return null;
      }
    }

    public bool ValueEquals(EntityLink x, EntityLink y)
    {
      return ValueEquals(x, y, null);
    }

    /// <summary>
    /// Returns true without reading any value for virtual columns and Guid-typed columns. It does
    /// the same for creation and modification columns unless options ask to check them. Everything
    /// else is compared through the database form, so string columns are compared as GetDBValue
    /// returns them.
    /// </summary>
    public bool ValueEquals(EntityLink x, EntityLink y, CheckEntityLinkDifferenceOptions options)
    {
      if (IsVirtual)
        return true;

      if (this.DataType == typeof(System.Guid))
        return true;

      if (options == null || !options.CheckCreationAndModificationInfo)
      {
        if (IsCreationOrModificationInfo)
          return true;
      }

      object v = GetValueForDb(x);
      object b = GetValueForDb(y);
      return base.ValueEquals(v, b);
    }

    /// <summary>
    /// Reports whether SetValueFromDb-style input would change the item. String columns use
    /// NullEqualsEmptyOrdinalStringEqualityComparer.Default on value.ToString(). The type columns
    /// compare against the _dataContract names, not the current entity's class name.
    /// </summary>
    internal bool WillUpdate(EntityLink item, object value)
    {
      switch (FieldId)
      {
        case EntityLinkTableFieldId.Indication:
          return !ZenlaNia.Citavi.Comparers.NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item._valueData.Indication);
        case EntityLinkTableFieldId.Notes:
          return !ZenlaNia.Citavi.Comparers.NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item._valueData.Notes);
        case EntityLinkTableFieldId.RelationType:
          return System.EnumUtility.WillUpdate(value, () => item._valueData.RelationType, EntityLinkRelationType.Neutral);
        case EntityLinkTableFieldId.ReservedData:
          return !ZenlaNia.Citavi.Comparers.NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item._valueData.ReservedData);
        case EntityLinkTableFieldId.SourceData:
          return !ZenlaNia.Citavi.Comparers.NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item._valueData.SourceData);
        case EntityLinkTableFieldId.SourceID:
          // Input that does not parse as a Guid, null included, counts as no id.
          System.Guid? newSourceId;
          newSourceId = null;
          System.Guid parsedSourceId;
          if (System.Guid.TryParse(value?.ToString(), out parsedSourceId))
            newSourceId = parsedSourceId;

          // With no current source, only a parsable id counts as an update. For example, "abc" or
          // null returns false.
          if (item._source == null)
            return newSourceId != null;

          var currentSourceId = item._source.Id;
          var comparedSourceId = newSourceId;
          // With a current source, clearing the id or sending an unparsable one counts as an
          // update. Otherwise the result is true only when the parsed Guid differs: if value is
          // the same Guid as the source's Id, text or boxed, the result is false.
          if (comparedSourceId == null) return true;
          return currentSourceId != comparedSourceId.GetValueOrDefault();
        case EntityLinkTableFieldId.SourceType:
          return !ZenlaNia.Citavi.Comparers.NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item._dataContractSourceTypeName);
        case EntityLinkTableFieldId.TargetData:
          return !ZenlaNia.Citavi.Comparers.NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item._valueData.TargetData);
        case EntityLinkTableFieldId.TargetID:
          // Same rules as SourceID, applied to _target.
          System.Guid? newTargetId;
          newTargetId = null;
          System.Guid parsedTargetId;
          if (System.Guid.TryParse(value?.ToString(), out parsedTargetId))
            newTargetId = parsedTargetId;

          if (item._target == null)
            return newTargetId != null;

          var currentTargetId = item._target.Id;
          var comparedTargetId = newTargetId;
          if (comparedTargetId == null) return true;
          return currentTargetId != comparedTargetId.GetValueOrDefault();
        case EntityLinkTableFieldId.TargetType:
          return !ZenlaNia.Citavi.Comparers.NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item._dataContractTargetTypeName);
        default:
          return base.WillUpdate(item, value);
      }
    }

    #endregion
    #region Explicitly Implemented Interface Properties


    /// <summary>
    /// Exposes the typed descriptor through the interface. The null results for unmapped columns
    /// pass through unchanged.
    /// </summary>
    ICitaviPropertyDescriptor ITableFieldDescriptor<EntityLink>.CorrespondingPropertyDescriptor
    {
      get { return CorrespondingPropertyDescriptor; }
    }

    #endregion
  }
}
