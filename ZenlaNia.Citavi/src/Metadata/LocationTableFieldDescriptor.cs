/*
 * Describes each column of the location table as one shared descriptor object keyed by a column
 * id, and maps that column to its CLR type, SQL type and length, XML export handling and matching
 * property descriptor. GetValueForDb and SetValueFromDb convert between a Location's internal
 * fields and database values. WillUpdate predicts, without touching the item, whether writing a
 * value would change it. ValueEquals compares one column of two locations, and EntityEquals and
 * EntityCollectionEquals repeat that over the column lists that GetTableFieldDescriptors builds
 * per cloud or storage subset.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ZenlaNia.Citavi.Comparers;
using ZenlaNia.Citavi.Serialization;

namespace ZenlaNia.Citavi.Metadata;

/// <summary>
/// The constructor is private, so the fourteen static fields below are the only instances of this
/// class, and callers share them rather than creating their own.
/// </summary>
internal class LocationTableFieldDescriptor: TableFieldDescriptor, ITableFieldDescriptor<Location>
{
		#region Constructors
	
	/// <summary>
	/// The id goes to the base class and is also kept as the typed FieldId, which every switch in
	/// this class reads.
	/// </summary>
	private LocationTableFieldDescriptor(LocationTableFieldId fieldId) : base(fieldId)
	{
		FieldId = fieldId;
	}
	
		#endregion
		
		#region Fields
	
	/// <summary>
	/// Declaration order here does not define column order; GetTableFieldDescriptors sets the order
	/// in which columns are listed.
	/// </summary>
	public static readonly LocationTableFieldDescriptor ID = new LocationTableFieldDescriptor(LocationTableFieldId.ID);
	public static readonly LocationTableFieldDescriptor CreatedBy = new LocationTableFieldDescriptor(LocationTableFieldId.CreatedBy);
	public static readonly LocationTableFieldDescriptor CreatedOn = new LocationTableFieldDescriptor(LocationTableFieldId.CreatedOn);
	public static readonly LocationTableFieldDescriptor ModifiedBy = new LocationTableFieldDescriptor(LocationTableFieldId.ModifiedBy);
	public static readonly LocationTableFieldDescriptor ModifiedOn = new LocationTableFieldDescriptor(LocationTableFieldId.ModifiedOn);
	public static readonly LocationTableFieldDescriptor Address = new LocationTableFieldDescriptor(LocationTableFieldId.Address);
	public static readonly LocationTableFieldDescriptor CallNumber = new LocationTableFieldDescriptor(LocationTableFieldId.CallNumber);
	public static readonly LocationTableFieldDescriptor LibraryID = new LocationTableFieldDescriptor(LocationTableFieldId.LibraryID);
	public static readonly LocationTableFieldDescriptor LocationType = new LocationTableFieldDescriptor(LocationTableFieldId.LocationType);
	public static readonly LocationTableFieldDescriptor MirrorsReferencePropertyId = new LocationTableFieldDescriptor(LocationTableFieldId.MirrorsReferencePropertyId);
	public static readonly LocationTableFieldDescriptor Notes = new LocationTableFieldDescriptor(LocationTableFieldId.Notes);
	public static readonly LocationTableFieldDescriptor PreviewBehaviour = new LocationTableFieldDescriptor(LocationTableFieldId.PreviewBehaviour);
	public static readonly LocationTableFieldDescriptor ReferenceID = new LocationTableFieldDescriptor(LocationTableFieldId.ReferenceID);
	public static readonly LocationTableFieldDescriptor ReservedData = new LocationTableFieldDescriptor(LocationTableFieldId.ReservedData);
	
		#endregion
		
		#region Properties
	
	/// <summary>
	/// Some column names differ from their properties: LibraryID maps to Library, ReferenceID to
	/// Reference, and MirrorsReferencePropertyId to MirrorsReferenceOnlineAddress. ReservedData has
	/// no property and yields null. An id missing from this switch throws rather than returning a
	/// wrong descriptor.
	/// </summary>
	public LocationPropertyDescriptor CorrespondingPropertyDescriptor => FieldId switch
	{
		LocationTableFieldId.ID => LocationPropertyDescriptor.Id,
		LocationTableFieldId.CreatedBy => LocationPropertyDescriptor.CreatedBy,
		LocationTableFieldId.CreatedOn => LocationPropertyDescriptor.CreatedOn,
		LocationTableFieldId.ModifiedBy => LocationPropertyDescriptor.ModifiedBy,
		LocationTableFieldId.ModifiedOn => LocationPropertyDescriptor.ModifiedOn,
		LocationTableFieldId.Address => LocationPropertyDescriptor.Address,
		LocationTableFieldId.CallNumber => LocationPropertyDescriptor.CallNumber,
		LocationTableFieldId.LibraryID => LocationPropertyDescriptor.Library,
		LocationTableFieldId.LocationType => LocationPropertyDescriptor.LocationType,
		LocationTableFieldId.MirrorsReferencePropertyId => LocationPropertyDescriptor.MirrorsReferenceOnlineAddress,
		LocationTableFieldId.Notes => LocationPropertyDescriptor.Notes,
		LocationTableFieldId.PreviewBehaviour => LocationPropertyDescriptor.PreviewBehaviour,
		LocationTableFieldId.ReferenceID => LocationPropertyDescriptor.Reference,
		LocationTableFieldId.ReservedData => null,
		_ => throw new NotImplementedException("Which LocationTableFieldDescriptor has been forgotten here?"),
	};
	
	/// <summary>
	/// Text columns report string, the two enum-backed columns report int and the two foreign keys
	/// report Guid; ID and the audit columns use the base type. ValueEquals reads the Guid result
	/// to skip comparing LibraryID and ReferenceID.
	/// </summary>
	public override Type DataType => FieldId switch
	{
		LocationTableFieldId.Address or
		LocationTableFieldId.CallNumber or
		LocationTableFieldId.MirrorsReferencePropertyId or
		LocationTableFieldId.Notes or
		LocationTableFieldId.ReservedData => typeof(string),
		LocationTableFieldId.LocationType or LocationTableFieldId.PreviewBehaviour => typeof(int),
		LocationTableFieldId.LibraryID or LocationTableFieldId.ReferenceID => typeof(Guid),
		_ => base.DataType,
	};
	
	/// <summary>
	/// Assigned only in the constructor, so a descriptor's column never changes after the static
	/// fields are initialised.
	/// </summary>
	public LocationTableFieldId FieldId { get; private set; }
	
	/// <summary>
	/// Gets the length of a column as it is defined in the database.
	/// </summary>
	public override int SqlDbLength => FieldId switch
	{
		LocationTableFieldId.MirrorsReferencePropertyId => 100,
		_ => base.SqlDbLength,
	};
	
	/// <summary>
	/// Gets the Microsoft SQL Server data type of a column as it is defined in the database.
	/// </summary>
	public override System.Data.SqlDbType SqlDbType => FieldId switch
	{
		LocationTableFieldId.LocationType or LocationTableFieldId.PreviewBehaviour => System.Data.SqlDbType.TinyInt,
		_ => base.SqlDbType,
	};
	
	/// <summary>
	/// Only Address gets the Transform export type; every other column uses the base setting.
	/// </summary>
	public override XmlExportType XmlExportType => FieldId switch
	{
		LocationTableFieldId.Address => XmlExportType.Transform,
		_ => base.XmlExportType,
	};
	
		#endregion
		
		#region Methods
	
	/// <summary>
	/// With null options the audit columns are neither listed nor compared, and Address is compared
	/// through its serialized database value rather than a smart comparison.
	/// </summary>
	public static bool EntityEquals(Location x, Location y) => EntityEquals(x, y, null);
	
	/// <summary>
	/// Returns at the first column whose values differ, so later columns are not evaluated once a
	/// difference is found.
	/// </summary>
	public static bool EntityEquals(Location x, Location y, CheckLocationDifferenceOptions options)
	{
		// The list leaves out creation and modification columns unless options ask for them;
		// ValueEquals also skips them in that case.
		var tableFieldDescriptors = GetTableFieldDescriptors(options is not null && options.CheckCreationAndModificationInfo);
		// Only check logical relevant properties for equality
		foreach (var tableFieldDescriptor in tableFieldDescriptors)
		{
			if (!tableFieldDescriptor.ValueEquals(x, y, options))
			{
				return false;
			}
		}
		return true;
	}
	
	public static bool EntityCollectionEquals(
		ICollection<Location> xs,
		ICollection<Location> ys)
		=> EntityCollectionEquals(xs, ys, null);
	
	/// <summary>
	/// Two null collections are equal, and exactly one null is unequal. Items are matched by
	/// position, so for example [A, B] against [B, A] is unequal unless A and B match each other
	/// column by column.
	/// </summary>
	internal static bool EntityCollectionEquals(
		ICollection<Location> xs,
		ICollection<Location> ys,
		CheckLocationDifferenceOptions options)
	{
		if (xs is null)
		{
			return ys is null;
		}
		if (ys is null)
		{
			return false;
		}
		if (xs.Count != ys.Count)
		{
			return false;
		}
		// Two empty collections of equal count are equal without further work.
		if (xs.Count == 0)
		{
			return true;
		}
		// ElementAt on both collections pairs items in enumeration order.
		for (int i = 0; i < xs.Count; i++)
		{
			if (!EntityEquals(xs.ElementAt(i), ys.ElementAt(i), options))
			{
				return false;
			}
		}
		return true;
	}
	
	/// <summary>
	/// Goes through the enum member's name, so each LocationTableFieldId name must match a string
	/// arm in TryGetTableFieldDescriptor; for example, Notes becomes "Notes" and resolves to the
	/// Notes field.
	/// </summary>
	public static LocationTableFieldDescriptor GetTableFieldDescriptor(LocationTableFieldId fieldId)
		=> GetTableFieldDescriptor(fieldId.ToString());
	
	public static LocationTableFieldDescriptor GetTableFieldDescriptor(string fieldName)
	{
		var descriptor = TryGetTableFieldDescriptor(fieldName);
		if (descriptor is null)
		{
			// Unknown names throw here, while TryGetTableFieldDescriptor returns null for the same
			// input.
			throw new KeyNotFoundException($"TableFieldDescriptor {fieldName} does not exist.");
		}
		return descriptor;
	}
	
	/// <summary>
	/// ID always comes first, the four audit columns follow only on request, and the nine data
	/// columns end the list. This gives 10 descriptors without modification info and 14 with it.
	/// </summary>
	public static IEnumerable<LocationTableFieldDescriptor> GetTableFieldDescriptors(
		bool includeModificationInfo = false,
		bool includeFileType = false)
	{
		yield return ID;
		
		if (includeModificationInfo)
		{
			yield return CreatedBy;
			yield return CreatedOn;
			yield return ModifiedBy;
			yield return ModifiedOn;
		}
		
		yield return Address;
		yield return CallNumber;
		yield return LibraryID;
		yield return LocationType;
		yield return MirrorsReferencePropertyId;
		yield return Notes;
		yield return PreviewBehaviour;
		yield return ReferenceID;
		yield return ReservedData;
	}
	
	/// <summary>
	/// Each subset fixes which columns a given cloud or storage format reads and writes. Some
	/// subsets use their own order rather than the full list's order.
	/// </summary>
	public static IEnumerable<LocationTableFieldDescriptor> GetTableFieldDescriptors(
		CloudProjectSubset subset,
		bool includeModificationInfo = false,
		bool includeFileType = false)
	{
		switch (subset)
		{
			// Six columns: the attachment view leaves out LibraryID, Notes, PreviewBehaviour and
			// ReservedData.
			case CloudProjectSubset.LocationAttachments:
				yield return ID;
				yield return ReferenceID;
				yield return Address;
				yield return CallNumber;
				yield return LocationType;
				yield return MirrorsReferencePropertyId;
				break;
			// Takes the full list and drops every descriptor whose base reports it as virtual.
			case CloudProjectSubset.LocationCloudDbXml:
				foreach (var descriptor in GetTableFieldDescriptors(includeModificationInfo, includeFileType))
				{
					if (descriptor.IsVirtual)
					{
						continue;
					}
					yield return descriptor;
				}
				break;
			// Eight columns, with LibraryID and ReferenceID placed right after ID.
			case CloudProjectSubset.LocationCore:
				yield return ID;
				yield return LibraryID;
				yield return ReferenceID;
				yield return Address;
				yield return CallNumber;
				yield return LocationType;
				yield return MirrorsReferencePropertyId;
				yield return Notes;
				break;
			// The full list, with audit columns included only when the caller asks for them.
			case CloudProjectSubset.LocationFullSQLite:
				foreach (var descriptor in GetTableFieldDescriptors(includeModificationInfo, false))
				{
					yield return descriptor;
				}
				break;
			// Both subsets include the audit columns whatever the caller passed for
			// includeModificationInfo.
			case CloudProjectSubset.LocationFullWeb:
			case CloudProjectSubset.LocationFullDesktop:
				foreach (var descriptor in GetTableFieldDescriptors(true, true))
				{
					yield return descriptor;
				}
				break;
			// Only the id, the owning reference and the address.
			case CloudProjectSubset.LocationWithAnnotations:
				yield return ID;
				yield return ReferenceID;
				yield return Address;
				break;
			// Any subset not listed above throws instead of returning an empty column set.
			default:
				throw new NotImplementedException(StringUtility.FormatString("LocationTableFieldDescriptor.GetTableFieldDescriptors not implemented for CloudProjectSubset.{0}", subset));
		}
	}
	
	/// <summary>
	/// Returns a value shaped for the column's SqlDbType. The enum-backed columns are written as
	/// Int16 to fit TinyInt, and empty or absent values are written as DBNull.
	/// </summary>
	public object GetValueForDb(Location item)
	{
		// An address is stored as JSON only when it is non-empty and carries the Attached flag.
		// Otherwise the column gets DBNull, so a linked-but-not-attached address is not persisted
		// here.
		return FieldId switch
		{
			LocationTableFieldId.Address => LinkedResource.IsNullOrEmpty(item._address) || !item._address.LinkedResourceStatus.HasFlag(LinkedResourceStatus.Attached)
				? (object)DBNull.Value
				: CitaviJsonConvert.SerializeObject(item._address, CitaviSerializationContextType.DatabaseEntity),
			LocationTableFieldId.CallNumber => item._valueData.CallNumber.GetDBValue(),
			LocationTableFieldId.LibraryID => item.Project.ProjectType switch
			{
				_ => item._library != null ? (object)item._library.Id : DBNull.Value,
			},
			LocationTableFieldId.LocationType => Convert.ToInt16(item._valueData.LocationType),
			LocationTableFieldId.MirrorsReferencePropertyId => item._valueData.MirrorsReferencePropertyId == ReferencePropertyId.None
				? (object)DBNull.Value
				: item._valueData.MirrorsReferencePropertyId.ToString(),
			LocationTableFieldId.Notes => item._valueData.Notes.GetDBValue(),
			LocationTableFieldId.PreviewBehaviour => Convert.ToInt16(item._valueData.PreviewBehaviour),
			LocationTableFieldId.ReferenceID => item.Project.ProjectType switch
			{
				_ => item._reference.Id,
			},
			LocationTableFieldId.ReservedData => item._valueData.ReservedData.GetDBValue(),
			_ => base.GetValueForDb(item),
		};
	}
	
	/// <summary>
	/// A null settings object includes every column. The audit columns follow
	/// WriteCreationAndModificationInfo, Notes follows WriteNotes, and the rest use the base rule.
	/// </summary>
	public override bool IncludeInXmlExport(WriteProjectDataToXmlSettings settings)
	{
		if (settings is null)
		{
			return true;
		}
		return FieldId switch
		{
			LocationTableFieldId.CreatedBy or
			LocationTableFieldId.CreatedOn or
			LocationTableFieldId.ModifiedBy or
			LocationTableFieldId.ModifiedOn => settings.WriteCreationAndModificationInfo,
			LocationTableFieldId.Notes => settings.WriteNotes,
			_ => base.IncludeInXmlExport(settings),
		};
	}
	
	/// <summary>
	/// Exactly the four Created and Modified columns are treated as audit data.
	/// </summary>
	public override bool IsCreationOrModificationInfo => FieldId switch
	{
		LocationTableFieldId.CreatedBy or
		LocationTableFieldId.CreatedOn or
		LocationTableFieldId.ModifiedBy or
		LocationTableFieldId.ModifiedOn => true,
		_ => base.IsCreationOrModificationInfo,
	};
	
	/// <summary>
	/// This is the counterpart of GetValueForDb: it writes straight into the item's backing fields,
	/// and any column not handled here is passed to the base class.
	/// </summary>
	public void SetValueFromDb(Location item, object value)
	{
		switch (FieldId)
		{
			case LocationTableFieldId.Address:
				// Deserialises with the DatabaseEntity context that GetValueForDb uses when
				// writing. A null or DBNull value leaves any existing address on the item
				// unchanged rather than clearing it.
				var address = value == DBNull.Value || value is null ? null : CitaviJsonConvert.DeserializeObject<LinkedResource>(value.ToString(), null, CitaviSerializationContextType.DatabaseEntity);
				if (address != null)
				{
					// The parent is set on the address before it is stored on the item.
					address.ParentInternal = item;
					item._address = address;
				}
				break;
			case LocationTableFieldId.CallNumber:
				item._valueData.CallNumber = value?.ToString();
				break;
			case LocationTableFieldId.LibraryID:
				// When the desktop configuration is loaded, the library is looked up in the
				// project's Libraries; otherwise it is looked up in the project's load bucket. The
				// same choice is made for ReferenceID and in WillUpdate.
				this.SetNullableCrossReference<Location, Library>(
					item,
					value,
					item.Project.DesktopProjectConfiguration?.IsLoaded == true ? id => item.Project.Libraries.FindId(id) : id => item.Project.LoadBucket.FindId<Library>(id),
					(t, r) => t._library = r); break;
			case LocationTableFieldId.LocationType:
				// Convert.ToInt32 accepts the Int16 written by GetValueForDb or a byte from a
				// TinyInt column; a null value becomes 0.
				item._valueData.LocationType = (LocationType)Convert.ToInt32(value);
				break;
			case LocationTableFieldId.MirrorsReferencePropertyId:
				// None is passed as the default, matching GetValueForDb, which writes None as
				// DBNull.
				value.SetEnumValue<ReferencePropertyId>(v => item._valueData.MirrorsReferencePropertyId = v, ReferencePropertyId.None);
				break;
			case LocationTableFieldId.Notes:
				item._valueData.Notes = value?.ToString();
				break;
			case LocationTableFieldId.PreviewBehaviour:
				value.SetEnumValue<PreviewBehaviour>(v => item._valueData.PreviewBehaviour = v, ZenlaNia.Citavi.PreviewBehaviour.Auto);
				break;
			case LocationTableFieldId.ReferenceID:
				// Uses the non-nullable cross-reference helper, unlike LibraryID, which goes
				// through the nullable variant.
				this.SetCrossReference<Location, Reference>(
					item,
					value,
					item.Project.DesktopProjectConfiguration?.IsLoaded == true ? id => item.Project.References.FindId(id) : id => item.Project.LoadBucket.FindId<Reference>(id),
					(t, r) => t._reference = r); break;
			case LocationTableFieldId.ReservedData:
				item._valueData.ReservedData = value?.ToString();
				break;
			default:
				base.SetValueFromDb(item, value);
				break;
		}
	}
	
	public bool ValueEquals(Location x, Location y) => ValueEquals(x, y, null);
	
	/// <summary>
	/// The checks run in order: virtual columns, Guid columns and (unless requested) audit columns
	/// all count as equal before any value is read.
	/// </summary>
	public bool ValueEquals(Location x, Location y, CheckLocationDifferenceOptions options)
	{
		if (IsVirtual)
		{
			return true;
		}
		// LibraryID and ReferenceID always compare equal, so EntityEquals ignores which library or
		// reference a location points to.
		if (DataType == typeof(Guid))
		{
			return true;
		}
		if (options is null || !options.CheckCreationAndModificationInfo)
		{
			if (IsCreationOrModificationInfo)
			{
				return true;
			}
		}
		// Address has special handling only when options are given. Smart delegates to
		// LinkedResource.IsEqualSmart, None treats any two addresses as equal, and other modes
		// fall through to the database-value comparison.
		if (options is not null && FieldId == LocationTableFieldId.Address)
		{
			switch (options.LinkedResourceComparisonMode)
			{
				case LinkedResourceComparisonMode.Smart:
					return LinkedResource.IsEqualSmart(x.Address, y.Address);
				case LinkedResourceComparisonMode.None:
					return true;
				default:
					break;
			}
		}
		// Compares database representations. For example, two different addresses that both lack
		// the Attached flag both become DBNull and count as equal, and enum columns compare as
		// Int16.
		var values = new
		{
			xValue = GetValueForDb(x),
			yValue = GetValueForDb(y),
		};
		return base.ValueEquals(values.xValue, values.yValue);
	}
	
	/// <summary>
	/// Matches exact, case-sensitive column names and returns null for anything else.
	/// </summary>
	public static LocationTableFieldDescriptor TryGetTableFieldDescriptor(string fieldName) => fieldName switch
	{
		"ID" => ID,
		"CreatedBy" => CreatedBy,
		"CreatedOn" => CreatedOn,
		"ModifiedBy" => ModifiedBy,
		"ModifiedOn" => ModifiedOn,
		"Address" => Address,
		"CallNumber" => CallNumber,
		"LibraryID" => LibraryID,
		"LocationType" => LocationType,
		"MirrorsReferencePropertyId" => MirrorsReferencePropertyId,
		"Notes" => Notes,
		"PreviewBehaviour" => PreviewBehaviour,
		"ReferenceID" => ReferenceID,
		"ReservedData" => ReservedData,
		_ => null,
	};
	
	/// <summary>
	/// Mirrors SetValueFromDb column by column but only reports whether the item would change;
	/// nothing is assigned.
	/// </summary>
	internal bool WillUpdate(Location item, object value)
	{
		switch (FieldId)
		{
			case LocationTableFieldId.Address:
				// Deserialises with the CloudEntity context, whereas SetValueFromDb uses
				// DatabaseEntity.
				var address = value == DBNull.Value || value is null ? null : CitaviJsonConvert.DeserializeObject<LinkedResource>(value.ToString(), null, CitaviSerializationContextType.CloudEntity);
				if (address == null)
				{
					// Reports no update for a null, DBNull or unparsable-to-null address, matching
					// SetValueFromDb, which leaves the address in place in that case.
					return false;
				}
				// An update is reported when no address exists yet or the existing one differs.
				return item._address == null || !item._address.Equals(address);
			case LocationTableFieldId.CallNumber:
				return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item._valueData.CallNumber);
			case LocationTableFieldId.LibraryID:
				return this.WillUpdateNullableCrossReference<Location, Library>(
					item,
					value,
					item.Project.DesktopProjectConfiguration?.IsLoaded == true ? id => item.Project.Libraries.FindId(id) : id => item.Project.LoadBucket.FindId<Library>(id),
					l => l._library);
			case LocationTableFieldId.LocationType:
				var locationType = (LocationType)Convert.ToInt32(value);
				// Converts exactly as SetValueFromDb does, so a null value is compared as
				// LocationType 0.
				return !(item._valueData.LocationType == locationType);
			case LocationTableFieldId.MirrorsReferencePropertyId:
				return value.WillUpdate<ReferencePropertyId>(() => item._valueData.MirrorsReferencePropertyId, ReferencePropertyId.None);
			case LocationTableFieldId.Notes:
				return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item._valueData.Notes);
			case LocationTableFieldId.PreviewBehaviour:
				return value.WillUpdate<PreviewBehaviour>(
					() => item._valueData.PreviewBehaviour, ZenlaNia.Citavi.PreviewBehaviour.Auto);
			case LocationTableFieldId.ReferenceID:
				return this.WillUpdateCrossReference<Location, Reference>(
					item,
					value,
					item.Project.DesktopProjectConfiguration?.IsLoaded == true ? id => item.Project.References.FindId(id) : id => item.Project.LoadBucket.FindId<Reference>(id),
					l => l._reference);
			case LocationTableFieldId.ReservedData:
				return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item._valueData.ReservedData);
			default:
				return base.WillUpdate(item, value);
		}
	}
	
	/// <summary>
	/// The explicit interface member returns the typed property, including null for ReservedData.
	/// </summary>
	ICitaviPropertyDescriptor ITableFieldDescriptor<Location>.CorrespondingPropertyDescriptor => CorrespondingPropertyDescriptor;
	
		#endregion
}
