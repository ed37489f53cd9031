/*
 * Describes each column of the keyword table as one shared descriptor instance and answers, per
 * column, its CLR and SQL types, default value, XML export form and matching keyword property.
 * Every member switches on the FieldId stored at construction and falls back to the
 * TableFieldDescriptor base for columns it does not special-case. GetValueForDb and SetValueFromDb
 * move values between a Keyword's _valueData and database form; they derive SortFullName and
 * UniqueFullName from Name on the way out and ignore them on the way in. The equality helpers
 * compare keywords column by column through those database values, and the static lookups map enum
 * members or column names to the instances.
 */
using ZenlaNia.Citavi.Comparers;
using ZenlaNia.Security;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ZenlaNia.Citavi.Metadata;

internal class KeywordTableFieldDescriptor : TableFieldDescriptor, ITableFieldDescriptor<Keyword>
{
    /// <summary>
    /// One instance per KeywordTableFieldId; because the constructor is private, these eleven
    /// fields are the only descriptors, so callers can compare descriptors by reference.
    /// </summary>
    public static readonly KeywordTableFieldDescriptor ID = new(fieldId: KeywordTableFieldId.ID);
    public static readonly KeywordTableFieldDescriptor CreatedBy = new(fieldId: KeywordTableFieldId.CreatedBy);
    public static readonly KeywordTableFieldDescriptor CreatedOn = new(fieldId: KeywordTableFieldId.CreatedOn);
    public static readonly KeywordTableFieldDescriptor ModifiedBy = new(fieldId: KeywordTableFieldId.ModifiedBy);
    public static readonly KeywordTableFieldDescriptor ModifiedOn = new(fieldId: KeywordTableFieldId.ModifiedOn);
    public static readonly KeywordTableFieldDescriptor Name = new(fieldId: KeywordTableFieldId.Name);
    public static readonly KeywordTableFieldDescriptor Notes = new(fieldId: KeywordTableFieldId.Notes);
    public static readonly KeywordTableFieldDescriptor Protected = new(fieldId: KeywordTableFieldId.Protected);
    public static readonly KeywordTableFieldDescriptor ReservedData = new(fieldId: KeywordTableFieldId.ReservedData);
    public static readonly KeywordTableFieldDescriptor SortFullName = new(fieldId: KeywordTableFieldId.SortFullName);
    public static readonly KeywordTableFieldDescriptor UniqueFullName = new(fieldId: KeywordTableFieldId.UniqueFullName);

    /// <summary>
    /// The id goes both to the base and to the typed FieldId, which every override below switches
    /// on.
    /// </summary>
    private KeywordTableFieldDescriptor(KeywordTableFieldId fieldId) : base(fieldId)
    {
        FieldId = fieldId;
    }

    public KeywordPropertyDescriptor CorrespondingPropertyDescriptor
    {
        get
        {
            // ReservedData, SortFullName and UniqueFullName have no keyword property descriptor
            // and yield null. An enum member missing from this switch reaches the throwing
            // default, so each new KeywordTableFieldId must be added here.
            return FieldId switch
            {
                KeywordTableFieldId.ID => KeywordPropertyDescriptor.Id,
                KeywordTableFieldId.CreatedBy => KeywordPropertyDescriptor.CreatedBy,
                KeywordTableFieldId.CreatedOn => KeywordPropertyDescriptor.CreatedOn,
                KeywordTableFieldId.ModifiedBy => KeywordPropertyDescriptor.ModifiedBy,
                KeywordTableFieldId.ModifiedOn => KeywordPropertyDescriptor.ModifiedOn,
                KeywordTableFieldId.Name => KeywordPropertyDescriptor.Name,
                KeywordTableFieldId.Notes => KeywordPropertyDescriptor.Notes,
                KeywordTableFieldId.Protected => KeywordPropertyDescriptor.Protected,
                KeywordTableFieldId.ReservedData => null,
                KeywordTableFieldId.SortFullName => null,
                KeywordTableFieldId.UniqueFullName => null,
                _ => throw new NotImplementedException("Which KeywordTableFieldId has been forgotten here?"),
            };
        }
    }

    public override Type DataType
    {
        get
        {
            // Only Protected and the string columns are fixed here; ID and the creation and
            // modification columns take whatever the base reports.
            return FieldId switch
            {
                KeywordTableFieldId.Protected => typeof(bool),
                KeywordTableFieldId.Name => typeof(string),
                KeywordTableFieldId.Notes => typeof(string),
                KeywordTableFieldId.ReservedData => typeof(string),
                KeywordTableFieldId.SortFullName => typeof(string),
                KeywordTableFieldId.UniqueFullName => typeof(string),
                _ => base.DataType,
            };
        }
    }

    public override object DefaultValue
    {
        get
        {
            // Protected defaults to false so that a new row always has a concrete boolean rather
            // than the base default.
            return FieldId switch
            {
                KeywordTableFieldId.Protected => false,
                _ => base.DefaultValue,
            };
        }
    }

    public KeywordTableFieldId FieldId { get; private set; }

    public override bool IsCreationOrModificationInfo
    {
        get
        {
            // The four creation and modification columns are flagged here; ValueEquals uses this
            // flag to skip them unless the options ask for them.
            return FieldId switch
            {
                KeywordTableFieldId.CreatedBy or
                KeywordTableFieldId.CreatedOn or
                KeywordTableFieldId.ModifiedBy or
                KeywordTableFieldId.ModifiedOn => true,
                _ => base.IsCreationOrModificationInfo
            };
        }
    }

    public override int SqlDbLength
    {
        get
        {
            // The 100 must stay equal to the Truncate(100) in GetValueForDb, or stored sort names
            // could exceed the column.
            return FieldId switch
            {
                KeywordTableFieldId.SortFullName => 100,
                KeywordTableFieldId.UniqueFullName => 40,
                _ => base.SqlDbLength
            };
        }
    }

    public override SqlDbType SqlDbType
    {
        get
        {
            // UniqueFullName holds the hash produced in GetValueForDb and is stored as VarChar;
            // the other columns keep the base SQL type.
            return FieldId switch
            {
                KeywordTableFieldId.UniqueFullName => SqlDbType.VarChar,
                _ => base.SqlDbType
            };
        }
    }

    public override XmlExportType XmlExportType
    {
        get
        {
            // ReservedData is exported as CData; every other column uses the base export form.
            return FieldId switch
            {
                KeywordTableFieldId.ReservedData => XmlExportType.CData,
                _ => base.XmlExportType
            };
        }
    }

    public static bool EntityEquals(Keyword x, Keyword y)
    {
        // Null options mean creation and modification info is not compared; see ValueEquals.
        return EntityEquals(x: x, y: y, options: null);
    }

    /// <summary>
    /// Two nulls are equal and one null is unequal. Otherwise every column, the creation and
    /// modification ones included, goes through ValueEquals, which decides whether each column
    /// counts, and the first difference ends the loop.
    /// </summary>
    public static bool EntityEquals(Keyword x, Keyword y, CheckKeywordDifferenceOptions options)
    {
        if (x is null)
            return y is null;

        if (y is null)
            return false;

        foreach (KeywordTableFieldDescriptor field in GetTableFieldDescriptors(includeModificationInfo: true))
        {
            if (!field.ValueEquals(x, y, options))
                return false;
        }
        return true;
    }

    public static bool EntityCollectionEquals(ICollection<Keyword> xs, ICollection<Keyword> ys)
    {
        return EntityCollectionEquals(xs: xs, ys: ys, options: null);
    }

    /// <summary>
    /// Keywords are paired by position through ElementAt, so order matters: [A, B] and [B, A] are
    /// unequal even when both hold the same keywords.
    /// </summary>
    internal static bool EntityCollectionEquals(ICollection<Keyword> xs, ICollection<Keyword> ys, CheckKeywordDifferenceOptions options)
    {
        if (xs is null)
            return ys is null;

        if (ys is null)
            return false;

        if (xs.Count != ys.Count)
            return false;

        // Two empty collections are equal without entering the loop.
        if (xs.Count == 0)
            return true;

        for (int i = 0; i < xs.Count; i++)
        {
            if (!EntityEquals(xs.ElementAt(i), ys.ElementAt(i), options))
                return false;
        }

        return true;
    }

    public static KeywordTableFieldDescriptor GetTableFieldDescriptor(KeywordTableFieldId fieldId)
    {
        // Lookup goes through the enum member's name, so the member names must match the strings
        // in TryGetTableFieldDescriptor exactly.
        return KeywordTableFieldDescriptor.GetTableFieldDescriptor(fieldId.ToString());
    }

    public static KeywordTableFieldDescriptor GetTableFieldDescriptor(string fieldName)
    {
        KeywordTableFieldDescriptor fieldDescriptor = TryGetTableFieldDescriptor(fieldName);

        if (fieldDescriptor is null)
            throw new KeyNotFoundException("TableFieldDescriptor " + fieldName + " does not exist.");

        return fieldDescriptor;
    }

    /// <summary>
    /// Yields ID, then the four creation and modification columns only when asked, then the rest in
    /// a fixed order: 7 descriptors by default and 11 with includeModificationInfo.
    /// </summary>
    public static IEnumerable<KeywordTableFieldDescriptor> GetTableFieldDescriptors(bool includeModificationInfo = false)
    {
        yield return ID;
        if (includeModificationInfo)
            yield return CreatedBy;
        if (includeModificationInfo)
            yield return CreatedOn;
        if (includeModificationInfo)
            yield return ModifiedBy;
        if (includeModificationInfo)
            yield return ModifiedOn;
        yield return Name;
        yield return Notes;
        yield return Protected;
        yield return ReservedData;
        yield return SortFullName;
        yield return UniqueFullName;
    }

    public static IEnumerable<KeywordTableFieldDescriptor> GetTableFieldDescriptors(CloudProjectSubset subset, bool includeModificationInfo = false)
    {
        // The subset picks both which columns are yielded and whether includeModificationInfo is
        // honoured; an unlisted subset throws when enumeration starts.
        switch (subset)
        {
            case CloudProjectSubset.KeywordCloudDbXml:
                foreach (KeywordTableFieldDescriptor fieldDescriptor in GetTableFieldDescriptors(includeModificationInfo))
                {
                    // Virtual columns are dropped for this subset.
                    if (!fieldDescriptor.IsVirtual)
                        yield return fieldDescriptor;
                }
                break;

            case CloudProjectSubset.KeywordCore:
                // The core subset always yields just these three columns and ignores
                // includeModificationInfo.
                yield return ID;
                yield return Name;
                yield return SortFullName;
                break;

            case CloudProjectSubset.KeywordReferencesKnowledgeItems:
            case CloudProjectSubset.KeywordFull:
                // These subsets always yield all 11 columns, whatever includeModificationInfo
                // says.
                foreach (var fieldDescriptor in GetTableFieldDescriptors(includeModificationInfo: true))
                {
                    yield return fieldDescriptor;
                }
                break;

            default:
                throw new NotImplementedException(StringUtility.FormatString("KeywordTableFieldDescriptor.GetTableFieldDescriptors not implemented for CloudProjectSubset.{0}", subset));
        }
    }

    public object GetValueForDb(Keyword item)
    {
        // SortFullName and UniqueFullName are not stored on the keyword but computed from Name
        // here. For Name "Ethics", both derive from "ethics", so "ethics" and "ETHICS" give the
        // same sort value and the same hash.
        return FieldId switch
        {
            KeywordTableFieldId.Name => DatabaseUtility.GetDBValue(item._valueData.Name),
            KeywordTableFieldId.SortFullName => DatabaseUtility.GetDBValue(StringUtility.GetCompareValue(item._valueData.Name.ToLowerInvariant()).Truncate(100)),
            KeywordTableFieldId.UniqueFullName => SecurityUtility.GetSha1Hash(item._valueData.Name.ToLowerInvariant()),
            KeywordTableFieldId.Notes => DatabaseUtility.GetDBValue(item._valueData.Notes),
            KeywordTableFieldId.Protected => item._valueData.Protected,
            KeywordTableFieldId.ReservedData => DatabaseUtility.GetDBValue(item._valueData.ReservedData),
            _ => base.GetValueForDb(item),
        };
    }

    public override bool IncludeInXmlExport(WriteProjectDataToXmlSettings settings)
    {
        // Without settings every column is exported.
        if (settings is null)
            return true;

        // Creation and modification columns follow WriteCreationAndModificationInfo, Notes follows
        // WriteNotes, and the rest defer to the base.
        return FieldId switch
        {
            KeywordTableFieldId.CreatedBy or
            KeywordTableFieldId.CreatedOn or
            KeywordTableFieldId.ModifiedBy or
            KeywordTableFieldId.ModifiedOn => settings.WriteCreationAndModificationInfo,
            KeywordTableFieldId.Notes => settings.WriteNotes,
            _ => base.IncludeInXmlExport(settings),
        };
    }

    public void SetValueFromDb(Keyword item, object value)
    {
        switch (FieldId)
        {
            case KeywordTableFieldId.Name:
                item._valueData.Name = value?.ToString();
                break;

            case KeywordTableFieldId.Notes:
                item._valueData.Notes = value?.ToString();
                break;

            case KeywordTableFieldId.Protected:
                SetBoolValue(value, v => item._valueData.Protected = v);
                break;

            case KeywordTableFieldId.ReservedData:
                item._valueData.ReservedData = value?.ToString();
                break;

            // The derived columns are recomputed from Name whenever they are written, so values
            // read back for them are discarded.
            case KeywordTableFieldId.SortFullName:
            case KeywordTableFieldId.UniqueFullName:
                break;

            default:
                base.SetValueFromDb(item, value);
                break;
        };
    }

    public static KeywordTableFieldDescriptor TryGetTableFieldDescriptor(string fieldName)
    {
        // Matching is exact and case-sensitive; an unknown name yields null, which
        // GetTableFieldDescriptor turns into a KeyNotFoundException.
        return fieldName switch
        {
            "ID" => ID,
            "CreatedBy" => CreatedBy,
            "CreatedOn" => CreatedOn,
            "ModifiedBy" => ModifiedBy,
            "ModifiedOn" => ModifiedOn,
            "Name" => Name,
            "Notes" => Notes,
            "Protected" => Protected,
            "ReservedData" => ReservedData,
            "SortFullName" => SortFullName,
            "UniqueFullName" => UniqueFullName,
            _ => null,
        };
    }

    public bool ValueEquals(Keyword x, Keyword y)
    {
        return ValueEquals(x: x, y: y, options: null);
    }

    public bool ValueEquals(Keyword x, Keyword y, CheckKeywordDifferenceOptions options)
    {
        // Virtual columns and any column typed Guid always count as equal, so such columns never
        // make two keywords differ.
        if (IsVirtual)
            return true;

        if (DataType == typeof(Guid))
            return true;

        // With null options, !null is null and ?? turns it into true, so these columns are
        // skipped; with CheckCreationAndModificationInfo false they are also skipped, and only
        // true makes them take part.
        if (!options?.CheckCreationAndModificationInfo ?? true)
        {
            if (IsCreationOrModificationInfo)
                return true;
        }

        // Comparing database forms means the derived columns are compared too, and values are
        // compared as they would be stored.
        object xValueForDb = GetValueForDb(x);
        object yValueForDb = GetValueForDb(y);
        return base.ValueEquals(xValueForDb, yValueForDb);
    }

    internal bool WillUpdate(Keyword item, object value)
    {
        // Reports whether writing value would change the keyword. The derived columns never report
        // a change because SetValueFromDb ignores them.
        return FieldId switch
        {
            KeywordTableFieldId.Name => !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item._valueData.Name),
            KeywordTableFieldId.Notes => !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item._valueData.Notes),
            KeywordTableFieldId.Protected => WillUpdateBool(value, () => item._valueData.Protected),
            KeywordTableFieldId.ReservedData => !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item._valueData.ReservedData),
            KeywordTableFieldId.SortFullName => false,
            KeywordTableFieldId.UniqueFullName => false,
            _ => base.WillUpdate(item, value),
        };
    }

    /// <summary>
    /// Exposes the typed property through the interface, so the three null mappings above reach
    /// interface callers unchanged.
    /// </summary>
    ICitaviPropertyDescriptor ITableFieldDescriptor<Keyword>.CorrespondingPropertyDescriptor
    {
        get { return CorrespondingPropertyDescriptor; }
    }
}
