/*
 * Describes each column of the series-title table as one shared descriptor per
 * SeriesTitleTableFieldId, giving its .NET type, default, SQL type and length, and its matching
 * property descriptor. The instances are created once as static fields behind a private
 * constructor and are found by enum value or by name, while GetTableFieldDescriptors yields them
 * in a fixed order, optionally narrowed to a cloud project subset. Values move between entity and
 * database through GetValueForDb and SetValueFromDb, which work directly on the entity's
 * _valueData; two columns are instead computed from FullName. EntityEquals compares two series
 * titles column by column through ValueEquals and then compares their editors. Any column not
 * handled here falls back to TableFieldDescriptor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ZenlaNia.Citavi.Comparers;
using ZenlaNia.Security;

namespace ZenlaNia.Citavi.Metadata;

internal class SeriesTitleTableFieldDescriptor : TableFieldDescriptor, ITableFieldDescriptor<SeriesTitle>
{
    /// <summary>
    /// Each static field is the single descriptor for its column, since the constructor is private
    /// and only these initializers call it.
    /// </summary>
    public static readonly SeriesTitleTableFieldDescriptor ID = new(SeriesTitleTableFieldId.ID);
    public static readonly SeriesTitleTableFieldDescriptor CreatedBy = new(SeriesTitleTableFieldId.CreatedBy);
    public static readonly SeriesTitleTableFieldDescriptor CreatedOn = new(SeriesTitleTableFieldId.CreatedOn);
    public static readonly SeriesTitleTableFieldDescriptor ModifiedBy = new(SeriesTitleTableFieldId.ModifiedBy);
    public static readonly SeriesTitleTableFieldDescriptor ModifiedOn = new(SeriesTitleTableFieldId.ModifiedOn);
    public static readonly SeriesTitleTableFieldDescriptor Name = new(SeriesTitleTableFieldId.Name);
    public static readonly SeriesTitleTableFieldDescriptor Notes = new(SeriesTitleTableFieldId.Notes);
    public static readonly SeriesTitleTableFieldDescriptor Protected = new(SeriesTitleTableFieldId.Protected);
    public static readonly SeriesTitleTableFieldDescriptor ReservedData = new(SeriesTitleTableFieldId.ReservedData);

    public static readonly SeriesTitleTableFieldDescriptor SortFullName =
        new(SeriesTitleTableFieldId.SortFullName);

    public static readonly SeriesTitleTableFieldDescriptor StandardAbbreviation =
        new(SeriesTitleTableFieldId.StandardAbbreviation);

    public static readonly SeriesTitleTableFieldDescriptor UniqueFullName =
        new(SeriesTitleTableFieldId.UniqueFullName);

    public static readonly SeriesTitleTableFieldDescriptor UserAbbreviation1 =
        new(SeriesTitleTableFieldId.UserAbbreviation1);

    public static readonly SeriesTitleTableFieldDescriptor UserAbbreviation2 =
        new(SeriesTitleTableFieldId.UserAbbreviation2);

    /// <summary>
    /// The typed FieldId is kept alongside what the base receives; every switch below keys off this
    /// copy.
    /// </summary>
    private SeriesTitleTableFieldDescriptor(SeriesTitleTableFieldId fieldId) : base(fieldId)
    {
        this.FieldId = fieldId;
    }

    /// <summary>
    /// Null is returned for ReservedData, SortFullName and UniqueFullName, which have no property
    /// counterpart, so callers must handle null. The throw is reached only by an enum value added
    /// without a case here.
    /// </summary>
    public new SeriesTitlePropertyDescriptor CorrespondingPropertyDescriptor => this.FieldId switch
    {
        SeriesTitleTableFieldId.ID => SeriesTitlePropertyDescriptor.Id,
        SeriesTitleTableFieldId.CreatedBy => SeriesTitlePropertyDescriptor.CreatedBy,
        SeriesTitleTableFieldId.CreatedOn => SeriesTitlePropertyDescriptor.CreatedOn,
        SeriesTitleTableFieldId.ModifiedBy => SeriesTitlePropertyDescriptor.ModifiedBy,
        SeriesTitleTableFieldId.ModifiedOn => SeriesTitlePropertyDescriptor.ModifiedOn,
        SeriesTitleTableFieldId.Name => SeriesTitlePropertyDescriptor.Name,
        SeriesTitleTableFieldId.Notes => SeriesTitlePropertyDescriptor.Notes,
        SeriesTitleTableFieldId.Protected => SeriesTitlePropertyDescriptor.Protected,
        SeriesTitleTableFieldId.ReservedData => null,
        SeriesTitleTableFieldId.SortFullName => null,
        SeriesTitleTableFieldId.StandardAbbreviation => SeriesTitlePropertyDescriptor.StandardAbbreviation,
        SeriesTitleTableFieldId.UniqueFullName => null,
        SeriesTitleTableFieldId.UserAbbreviation1 => SeriesTitlePropertyDescriptor.UserAbbreviation1,
        SeriesTitleTableFieldId.UserAbbreviation2 => SeriesTitlePropertyDescriptor.UserAbbreviation2,
        _ => throw new NotImplementedException("Which ReferenceTableFieldId has been forgotten here?")
    };

    /// <summary>
    /// Columns not listed, such as ID and the creation and modification columns, keep the base
    /// type.
    /// </summary>
    public override Type DataType => this.FieldId switch
    {
        SeriesTitleTableFieldId.Protected => typeof(bool),
        SeriesTitleTableFieldId.Name or SeriesTitleTableFieldId.Notes or SeriesTitleTableFieldId.ReservedData or
            SeriesTitleTableFieldId.SortFullName or SeriesTitleTableFieldId.StandardAbbreviation or
            SeriesTitleTableFieldId.UniqueFullName or SeriesTitleTableFieldId.UserAbbreviation1 or
            SeriesTitleTableFieldId.UserAbbreviation2 => typeof(string),
        _ => base.DataType
    };

    public override object DefaultValue => this.FieldId switch
    {
        SeriesTitleTableFieldId.Protected => false,
        _ => base.DefaultValue
    };

    public SeriesTitleTableFieldId FieldId { get; private set; }

    /// <summary>
    /// SortFullName is capped at 100 characters, and GetValueForDb truncates to this length so the
    /// computed value fits the column.
    /// </summary>
    public override int SqlDbLength => this.FieldId switch
    {
        SeriesTitleTableFieldId.SortFullName => 100,
        SeriesTitleTableFieldId.UniqueFullName => 40,
        _ => base.SqlDbLength
    };

    /// <summary>
    /// Only UniqueFullName overrides the SQL type; every other column uses the base mapping.
    /// </summary>
    public override SqlDbType SqlDbType => this.FieldId switch
    {
        SeriesTitleTableFieldId.UniqueFullName => SqlDbType.VarChar,
        _ => base.SqlDbType
    };

    /// <summary>
    /// Null options means the creation and modification columns are ignored in the comparison.
    /// </summary>
    public static bool EntityEquals(SeriesTitle x, SeriesTitle y) => EntityEquals(x, y, null);

    public static bool EntityEquals(SeriesTitle x, SeriesTitle y, CheckSeriesTitleDifferenceOptions options)
    {
        // Two nulls count as equal; exactly one null counts as different.
        if (x == null)
        {
            return y == null;
        }

        if (y == null)
        {
            return false;
        }

        // The full field list is walked here; ValueEquals skips the creation and modification
        // fields unless the options ask for them. The editors are compared separately below because
        // they are a collection and not a column.
        foreach (var tableFieldDescriptor in GetTableFieldDescriptors(includeModificationInfo: true))
        {
            if (!tableFieldDescriptor.ValueEquals(x, y, options))
            {
                return false;
            }
        }

        // The editors are compared with default person options, so the options passed in never
        // reach this part of the comparison.
        var personDifferenceOptions = new CheckPersonDifferenceOptions();

        if (!PersonTableFieldDescriptor.EntityCollectionEquals(x.Editors, y.Editors,
                personDifferenceOptions))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Relies on the enum member name matching the string cases in TryGetTableFieldDescriptor, e.g.
    /// SeriesTitleTableFieldId.Name becomes "Name" and resolves to Name.
    /// </summary>
    public static SeriesTitleTableFieldDescriptor GetTableFieldDescriptor(SeriesTitleTableFieldId fieldId)
    {
        return GetTableFieldDescriptor(fieldId.ToString());
    }

    /// <summary>
    /// Unlike TryGetTableFieldDescriptor, an unknown name throws KeyNotFoundException instead of
    /// returning null.
    /// </summary>
    public static SeriesTitleTableFieldDescriptor GetTableFieldDescriptor(string fieldName)
    {
        var descriptor = TryGetTableFieldDescriptor(fieldName);

        if (descriptor == null)
        {
            throw new KeyNotFoundException($"TableFieldDescriptor {fieldName} does not exist.");
        }

        return descriptor;
    }

    /// <summary>
    /// Yields ID, then the four creation and modification columns if asked, then the nine value
    /// columns: 10 descriptors by default, 14 with modification info. EntityEquals stops at the
    /// first differing column in this order.
    /// </summary>
    public static IEnumerable<SeriesTitleTableFieldDescriptor> GetTableFieldDescriptors(
        bool includeModificationInfo = false)
    {
        yield return ID;

        if (includeModificationInfo)
        {
            yield return CreatedBy;
            yield return CreatedOn;
            yield return ModifiedBy;
            yield return ModifiedOn;
        }

        yield return Name;
        yield return Notes;
        yield return Protected;
        yield return ReservedData;
        yield return SortFullName;
        yield return StandardAbbreviation;
        yield return UniqueFullName;
        yield return UserAbbreviation1;
        yield return UserAbbreviation2;
    }

    /// <summary>
    /// Being an iterator, this throws NotImplementedException for an unsupported subset only once
    /// enumeration starts, not at the call.
    /// </summary>
    public static IEnumerable<SeriesTitleTableFieldDescriptor> GetTableFieldDescriptors(
        CloudProjectSubset subset, bool includeModificationInfo = false)
    {
        switch (subset)
        {
            // Drops virtual columns but still honours includeModificationInfo.
            case CloudProjectSubset.SeriesTitleCloudDbXml:
                foreach (var f in GetTableFieldDescriptors(includeModificationInfo))
                {
                    if (f.IsVirtual)
                    {
                        continue;
                    }

                    yield return f;
                }

                break;

            // Yields a fixed set of six in its own order and ignores includeModificationInfo;
            // Notes, Protected, ReservedData, UniqueFullName and the modification columns are left
            // out.
            case CloudProjectSubset.SeriesTitleCore:
                yield return ID;
                yield return Name;
                yield return StandardAbbreviation;
                yield return UserAbbreviation1;
                yield return UserAbbreviation2;
                yield return SortFullName;

                break;

            // Both subsets ignore the flag and always yield all 14 descriptors.
            case CloudProjectSubset.SeriesTitleFull:
            case CloudProjectSubset.SeriesTitleEditorsReferences:
                foreach (var f in GetTableFieldDescriptors(includeModificationInfo: true))
                {
                    yield return f;
                }

                break;
            default:
                throw new NotImplementedException(
                    "SeriesTitleTableFieldDescriptor.GetTableFieldDescriptors not implemented for CloudProjectSubset.{0}"
                        .FormatString(subset));
        }
    }

    /// <summary>
    /// Stored columns are read from _valueData; Protected comes back as a raw bool while strings go
    /// through GetDBValue. SortFullName is FullName lowercased, passed through GetCompareValue and
    /// cut to SqlDbLength (100). UniqueFullName is a SHA-1 hash of the lowercased FullName, so two
    /// titles whose full names differ only in letter case give the same value. ID and the
    /// modification columns are left to the base.
    /// </summary>
    public object GetValueForDb(SeriesTitle item) => this.FieldId switch
    {
        SeriesTitleTableFieldId.Name => item._valueData.Name.GetDBValue(),
        SeriesTitleTableFieldId.Notes => item._valueData.Notes.GetDBValue(),
        SeriesTitleTableFieldId.Protected => item._valueData.Protected,
        SeriesTitleTableFieldId.ReservedData => item._valueData.ReservedData.GetDBValue(),
        SeriesTitleTableFieldId.SortFullName => item.FullName.ToLowerInvariant().GetCompareValue()
            .Truncate(this.SqlDbLength).GetDBValue(),
        SeriesTitleTableFieldId.StandardAbbreviation => item._valueData.StandardAbbreviation.GetDBValue(),
        SeriesTitleTableFieldId.UniqueFullName => SecurityUtility.GetSha1Hash(item.FullName.ToLowerInvariant()),
        SeriesTitleTableFieldId.UserAbbreviation1 => item._valueData.UserAbbreviation1.GetDBValue(),
        SeriesTitleTableFieldId.UserAbbreviation2 => item._valueData.UserAbbreviation2.GetDBValue(),
        _ => base.GetValueForDb(item)
    };

    /// <summary>
    /// With null settings every column is exported; otherwise the four creation and modification
    /// columns follow WriteCreationAndModificationInfo and Notes follows WriteNotes.
    /// </summary>
    public override bool IncludeInXmlExport(WriteProjectDataToXmlSettings settings)
    {
        if (settings == null)
        {
            return true;
        }

        return this.FieldId switch
        {
            SeriesTitleTableFieldId.CreatedBy
                => settings.WriteCreationAndModificationInfo,
            SeriesTitleTableFieldId.CreatedOn
                => settings.WriteCreationAndModificationInfo,
            SeriesTitleTableFieldId.ModifiedBy
                => settings.WriteCreationAndModificationInfo,
            SeriesTitleTableFieldId.ModifiedOn
                => settings.WriteCreationAndModificationInfo,
            SeriesTitleTableFieldId.Notes
                => settings.WriteNotes,
            _ => base.IncludeInXmlExport(settings)
        };
    }

    /// <summary>
    /// String columns store value?.ToString(), so a database null stays null and other values are
    /// converted to text. SortFullName and UniqueFullName have no case here and, like ID and the
    /// modification columns, go to the base.
    /// </summary>
    public void SetValueFromDb(SeriesTitle item, object value)
    {
        switch (this.FieldId)
        {
            case SeriesTitleTableFieldId.Name:
                item._valueData.Name = value?.ToString();
                break;
            case SeriesTitleTableFieldId.Notes:
                item._valueData.Notes = value?.ToString();
                break;
            case SeriesTitleTableFieldId.Protected:
                // The base helper turns the raw database value into a bool and assigns it only
                // through this callback.
                SetBoolValue(value, v => { item._valueData.Protected = v; });

                break;
            case SeriesTitleTableFieldId.ReservedData:
                item._valueData.ReservedData = value?.ToString();
                break;
            case SeriesTitleTableFieldId.StandardAbbreviation:
                item._valueData.StandardAbbreviation = value?.ToString();
                break;
            case SeriesTitleTableFieldId.UserAbbreviation1:
                item._valueData.UserAbbreviation1 = value?.ToString();
                break;
            case SeriesTitleTableFieldId.UserAbbreviation2:
                item._valueData.UserAbbreviation2 = value?.ToString();
                break;
            default:
                base.SetValueFromDb(item, value);
                break;
        }
    }

    public bool ValueEquals(SeriesTitle x, SeriesTitle y) => ValueEquals(x, y, null);

    public bool ValueEquals(SeriesTitle x, SeriesTitle y, CheckSeriesTitleDifferenceOptions options)
    {
        // Virtual columns and columns whose DataType is Guid always count as equal.
        if (this.IsVirtual)
        {
            return true;
        }

        if (this.DataType == typeof(Guid))
        {
            return true;
        }

        // Creation and modification columns count as equal unless options is given with
        // CheckCreationAndModificationInfo set.
        if (options == null || !options.CheckCreationAndModificationInfo)
        {
            if (this.IsCreationOrModificationInfo)
            {
                return true;
            }
        }

        // Comparing database forms means SortFullName and UniqueFullName compare values derived
        // from the lowercased FullName, while Name is compared as stored.
        var xValue = GetValueForDb(x);
        var yValue = GetValueForDb(y);

        return base.ValueEquals(xValue, yValue);
    }

    /// <summary>
    /// Matching is exact and case-sensitive, so "name" returns null.
    /// </summary>
    public static SeriesTitleTableFieldDescriptor TryGetTableFieldDescriptor(string fieldName)
    {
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
            "StandardAbbreviation" => StandardAbbreviation,
            "UniqueFullName" => UniqueFullName,
            "UserAbbreviation1" => UserAbbreviation1,
            "UserAbbreviation2" => UserAbbreviation2,
            _ => null
        };
    }

    /// <summary>
    /// Returns true when the incoming value would change the stored field. String columns use a
    /// comparer that treats null and empty as equal, e.g. stored null with incoming "" gives false.
    /// Protected is checked by WillUpdateBool against the current value read through the getter.
    /// </summary>
    internal bool WillUpdate(SeriesTitle item, object value)
    {
        return this.FieldId switch
        {
            SeriesTitleTableFieldId.Name => !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(
                value?.ToString(), item._valueData.Name),
            SeriesTitleTableFieldId.Notes => !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(
                value?.ToString(), item._valueData.Notes),
            SeriesTitleTableFieldId.Protected => WillUpdateBool(value, () => item._valueData.Protected),
            SeriesTitleTableFieldId.ReservedData => !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(
                value?.ToString(), item._valueData.ReservedData),
            SeriesTitleTableFieldId.StandardAbbreviation =>
                !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(),
                    item._valueData.StandardAbbreviation),
            SeriesTitleTableFieldId.UserAbbreviation1 => !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(
                value?.ToString(), item._valueData.UserAbbreviation1),
            SeriesTitleTableFieldId.UserAbbreviation2 => !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(
                value?.ToString(), item._valueData.UserAbbreviation2),
            _ => base.WillUpdate(item, value)
        };
    }

    #region ITableFieldDescriptor<SeriesTitle> Members

    /// <summary>
    /// The interface member returns the typed property above, so both paths give the same
    /// descriptor, including null for the three unmapped columns.
    /// </summary>
    ICitaviPropertyDescriptor ITableFieldDescriptor<SeriesTitle>.CorrespondingPropertyDescriptor =>
        this.CorrespondingPropertyDescriptor;

    #endregion
}
