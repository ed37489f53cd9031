using System.Data;
using ZenlaNia.Security;
using System;
using System.Collections.Generic;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Comparers;

namespace ZenlaNia.Citavi.Metadata
{
	/// <summary>
	/// Contains the values of Periodical that are stored in the database but not methods and transient properties.
	/// </summary>
	internal class PeriodicalTableFieldDescriptor : TableFieldDescriptor, ITableFieldDescriptor<Periodical>
	{
		#region IEquatable<TableFieldDescriptor> Members

		/// <summary>
		/// Returns a value indicating whether the source value are equal when considering the values only (not creation date etc.).
		/// </summary>
		public static bool EntityEquals(Periodical x, Periodical y)
		{

			return EntityEquals(x, y, (CheckPeriodicalDifferenceOptions)null);
		}

		/// <summary>
		/// Returns a value indicating whether the source value are equal dependent on the specified options.
		/// </summary>
		public static bool EntityEquals(Periodical x, Periodical y, CheckPeriodicalDifferenceOptions options)
		{
			// Two null periodicals are equal, and a null and a non-null one are not. After these
			// checks both values are non-null, so the per-field comparison can read from either
			// one.
			if (x is null)
			{
				return y is null;
			}

			if (y is null)
			{
				return false;
			}


			// GetTableFieldDescriptors(true) includes the creation and modification descriptors;
			// ValueEquals skips them unless CheckCreationAndModificationInfo asks for them.
			foreach (PeriodicalTableFieldDescriptor tfd in GetTableFieldDescriptors(true))
			{
				if (!tfd.ValueEquals(x, y, options))
				{
					return false;
				}
			}

			return true;
		}


		#endregion
		private PeriodicalTableFieldDescriptor(PeriodicalTableFieldId fieldId) : base(fieldId)
		{
			// FieldId is kept as the typed enum alongside whatever the base constructor stores.
			// All of the switches in this class dispatch on it.
			FieldId = fieldId;
		}

		#region ITableFieldDescriptor<Periodical> Members

		/// <summary>
		/// Gets a property descriptor of Periodical that corresponds to this table field descriptor.
		/// </summary>
		public PeriodicalPropertyDescriptor CorrespondingPropertyDescriptor
		{
			get
			{
				switch (FieldId)
				{
					case PeriodicalTableFieldId.ID:
						return PeriodicalPropertyDescriptor.Id;
					case PeriodicalTableFieldId.CreatedBy:
						return PeriodicalPropertyDescriptor.CreatedBy;
					case PeriodicalTableFieldId.CreatedOn:
						return PeriodicalPropertyDescriptor.CreatedOn;
					case PeriodicalTableFieldId.ModifiedBy:
						return PeriodicalPropertyDescriptor.ModifiedBy;
					case PeriodicalTableFieldId.ModifiedOn:
						return PeriodicalPropertyDescriptor.ModifiedOn;
					case PeriodicalTableFieldId.eISSN:
						return PeriodicalPropertyDescriptor.Eissn;
					case PeriodicalTableFieldId.ISSN:
						return PeriodicalPropertyDescriptor.Issn;
					case PeriodicalTableFieldId.Name:
						return PeriodicalPropertyDescriptor.Name;
					case PeriodicalTableFieldId.Notes:
						return PeriodicalPropertyDescriptor.Notes;
					case PeriodicalTableFieldId.Pagination:
						return PeriodicalPropertyDescriptor.Pagination;
					case PeriodicalTableFieldId.Protected:
						return PeriodicalPropertyDescriptor.Protected;
					case PeriodicalTableFieldId.ReservedData:
						// ReservedData, SortFullName and UniqueFullName have no matching property
						// descriptor. Callers must be prepared for null here.
						return null;
					case PeriodicalTableFieldId.SortFullName:
						return null;
					case PeriodicalTableFieldId.StandardAbbreviation:
						return PeriodicalPropertyDescriptor.StandardAbbreviation;
					case PeriodicalTableFieldId.UniqueFullName:
						return null;
					case PeriodicalTableFieldId.UserAbbreviation1:
						return PeriodicalPropertyDescriptor.UserAbbreviation1;
					case PeriodicalTableFieldId.UserAbbreviation2:
						return PeriodicalPropertyDescriptor.UserAbbreviation2;
					default:
						// Adding a new PeriodicalTableFieldId member requires a case here. Without
						// one, this getter throws NotImplementedException for the new field.
						throw new NotImplementedException("Which PeriodicalTableFieldId has been forgotten here?");
				}
			}
		}

		ICitaviPropertyDescriptor ITableFieldDescriptor<Periodical>.CorrespondingPropertyDescriptor
		{
			get
			{
				return CorrespondingPropertyDescriptor;
			}
		}

		/// <summary>
		/// Gets the Data Type of this Field
		/// </summary>
		public override Type DataType
		{
			get
			{
				switch (FieldId)
				{
					case PeriodicalTableFieldId.ISSN:
					case PeriodicalTableFieldId.Name:
					case PeriodicalTableFieldId.Notes:
					case PeriodicalTableFieldId.ReservedData:
					case PeriodicalTableFieldId.SortFullName:
					case PeriodicalTableFieldId.StandardAbbreviation:
					case PeriodicalTableFieldId.UniqueFullName:
					case PeriodicalTableFieldId.UserAbbreviation1:
					case PeriodicalTableFieldId.UserAbbreviation2:
					case PeriodicalTableFieldId.eISSN:
						return typeof(string);
					case PeriodicalTableFieldId.Pagination:
						return typeof(System.Int32);
					case PeriodicalTableFieldId.Protected:
						return typeof(System.Boolean);
					default:
						return base.DataType;
				}
			}
		}

		/// <summary>
		/// Gets the Default Value of this Field
		/// </summary>
		public override object DefaultValue
		{
			get
			{
				switch (FieldId)
				{
					case PeriodicalTableFieldId.Pagination:
						return 0;
					case PeriodicalTableFieldId.Protected:
						return false;
					default:
						return base.DefaultValue;
				}
			}
		}

		/// <summary>
		/// Gets the ID of the table field.
		/// </summary>
		public PeriodicalTableFieldId FieldId { get; private set; }

		/// <summary>
		/// Gets the unique identifier for this table field.
		/// </summary>
		public static readonly PeriodicalTableFieldDescriptor ID = new PeriodicalTableFieldDescriptor(PeriodicalTableFieldId.ID);

		/// <summary>
		/// Gets the unique identifier for this table field.
		/// </summary>
		public static readonly PeriodicalTableFieldDescriptor CreatedBy = new PeriodicalTableFieldDescriptor(PeriodicalTableFieldId.CreatedBy);

		/// <summary>
		/// Gets the unique identifier for this table field.
		/// </summary>
		public static readonly PeriodicalTableFieldDescriptor CreatedOn = new PeriodicalTableFieldDescriptor(PeriodicalTableFieldId.CreatedOn);

		/// <summary>
		/// Gets the unique identifier for this table field.
		/// </summary>
		public static readonly PeriodicalTableFieldDescriptor ModifiedBy = new PeriodicalTableFieldDescriptor(PeriodicalTableFieldId.ModifiedBy);

		/// <summary>
		/// Gets the unique identifier for this table field.
		/// </summary>
		public static readonly PeriodicalTableFieldDescriptor ModifiedOn = new PeriodicalTableFieldDescriptor(PeriodicalTableFieldId.ModifiedOn);

		/// <summary>
		/// Gets the unique identifier for this table field.
		/// </summary>
		public static readonly PeriodicalTableFieldDescriptor eISSN = new PeriodicalTableFieldDescriptor(PeriodicalTableFieldId.eISSN);

		/// <summary>
		/// Gets the unique identifier for this table field.
		/// </summary>
		public static readonly PeriodicalTableFieldDescriptor ISSN = new PeriodicalTableFieldDescriptor(PeriodicalTableFieldId.ISSN);

		/// <summary>
		/// Gets the unique identifier for this table field.
		/// </summary>
		public static readonly PeriodicalTableFieldDescriptor Name = new PeriodicalTableFieldDescriptor(PeriodicalTableFieldId.Name);

		/// <summary>
		/// Gets the unique identifier for this table field.
		/// </summary>
		public static readonly PeriodicalTableFieldDescriptor Notes = new PeriodicalTableFieldDescriptor(PeriodicalTableFieldId.Notes);

		/// <summary>
		/// Gets the unique identifier for this table field.
		/// </summary>
		public static readonly PeriodicalTableFieldDescriptor Pagination = new PeriodicalTableFieldDescriptor(PeriodicalTableFieldId.Pagination);

		/// <summary>
		/// Gets the unique identifier for this table field.
		/// </summary>
		public static readonly PeriodicalTableFieldDescriptor Protected = new PeriodicalTableFieldDescriptor(PeriodicalTableFieldId.Protected);

		/// <summary>
		/// Gets the unique identifier for this table field.
		/// </summary>
		public static readonly PeriodicalTableFieldDescriptor ReservedData = new PeriodicalTableFieldDescriptor(PeriodicalTableFieldId.ReservedData);

		/// <summary>
		/// Gets the unique identifier for this table field.
		/// </summary>
		public static readonly PeriodicalTableFieldDescriptor SortFullName = new PeriodicalTableFieldDescriptor(PeriodicalTableFieldId.SortFullName);

		/// <summary>
		/// Gets the unique identifier for this table field.
		/// </summary>
		public static readonly PeriodicalTableFieldDescriptor StandardAbbreviation = new PeriodicalTableFieldDescriptor(PeriodicalTableFieldId.StandardAbbreviation);

		/// <summary>
		/// Gets the unique identifier for this table field.
		/// </summary>
		public static readonly PeriodicalTableFieldDescriptor UniqueFullName = new PeriodicalTableFieldDescriptor(PeriodicalTableFieldId.UniqueFullName);

		/// <summary>
		/// Gets the unique identifier for this table field.
		/// </summary>
		public static readonly PeriodicalTableFieldDescriptor UserAbbreviation1 = new PeriodicalTableFieldDescriptor(PeriodicalTableFieldId.UserAbbreviation1);

		/// <summary>
		/// Gets the unique identifier for this table field.
		/// </summary>
		public static readonly PeriodicalTableFieldDescriptor UserAbbreviation2 = new PeriodicalTableFieldDescriptor(PeriodicalTableFieldId.UserAbbreviation2);

		/// <summary>
		/// Gets the max length of the sql db column.
		/// </summary>
		public override int SqlDbLength
		{
			get
			{
				switch (FieldId)
				{
					case PeriodicalTableFieldId.SortFullName: return 100;
					case PeriodicalTableFieldId.UniqueFullName: return 40;
				}

				return base.SqlDbLength;
			}
		}

		/// <summary>
		/// Gets the SqlDbType of the sql db column.
		/// </summary>
		public override System.Data.SqlDbType SqlDbType
		{
			get
			{
				switch (FieldId)
				{
					case PeriodicalTableFieldId.UniqueFullName: return System.Data.SqlDbType.VarChar;
				}

				return base.SqlDbType;
			}
		}

		/// <summary>
		/// Returns a table field descriptor if it belongs to Periodical with the specified field name. Returns null if no table field descriptor is found.
		/// </summary>
		public static PeriodicalTableFieldDescriptor TryGetTableFieldDescriptor(string fieldName)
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
				case "eISSN":
				// Both spellings of the field name are accepted, covering the enum member name and
				// the property name. For ISSN the two spellings are likewise "Issn" and "ISSN".
				// The lookup is otherwise case-sensitive, and an unknown name returns null.
				case "Eissn":
					return eISSN;
				case "Issn":
				case "ISSN":
					return ISSN;
				case "Name":
					return Name;
				case "Notes":
					return Notes;
				case "Pagination":
					return Pagination;
				case "Protected":
					return Protected;
				case "ReservedData":
					return ReservedData;
				case "SortFullName":
					return SortFullName;
				case "StandardAbbreviation":
					return StandardAbbreviation;
				case "UniqueFullName":
					return UniqueFullName;
				case "UserAbbreviation1":
					return UserAbbreviation1;
				case "UserAbbreviation2":
					return UserAbbreviation2;
			}

			return null;
		}


		/// <summary>
		/// Gets the Table Field Descriptor defined by the specified id.
		/// </summary>
		/// <exception cref="KeyNotFoundException">The requested TableFieldDescriptor does not exist.</exception>
		public static PeriodicalTableFieldDescriptor GetTableFieldDescriptor(PeriodicalTableFieldId fieldId)
		{
			// The lookup uses the enum member name as text. Every PeriodicalTableFieldId member
			// must therefore also appear as a case in TryGetTableFieldDescriptor, or this method
			// throws KeyNotFoundException.
			return GetTableFieldDescriptor(fieldId.ToString());
		}

		/// <summary>
		/// Gets a TableFieldDescriptor specified by the given fieldname. If no TableFieldDescriptor is found a KeyNotFoundException
		/// will be thrown.
		/// </summary>
		/// <exception cref="KeyNotFoundException">The requested TableFieldDescriptor does not exist.</exception>
		public static PeriodicalTableFieldDescriptor GetTableFieldDescriptor(string fieldName)
		{
			PeriodicalTableFieldDescriptor descriptor = TryGetTableFieldDescriptor(fieldName);
			if (descriptor == null) throw new KeyNotFoundException("TableFieldDescriptor " + fieldName + " does not exist.");
			return descriptor;
		}


		/// <summary>
		/// Gets a list of all TableFieldDescriptors.
		/// </summary>
		/// <param name="includeModificationInfo">Specify whether modification info will be included. Default is false.</param>
		public static IEnumerable<PeriodicalTableFieldDescriptor> GetTableFieldDescriptors(bool includeModificationInfo = false)
		{
			yield return ID;

			if (includeModificationInfo)
			{
				yield return CreatedBy;
				yield return CreatedOn;
				yield return ModifiedBy;
				yield return ModifiedOn;
			}

			yield return eISSN;
			yield return ISSN;
			yield return Name;
			yield return Notes;
			yield return Pagination;
			yield return Protected;
			yield return ReservedData;
			yield return SortFullName;
			yield return StandardAbbreviation;
			yield return UserAbbreviation1;
			yield return UserAbbreviation2;

			// Callers that iterate in this order, such as EntityEquals, reach UniqueFullName only
			// after every significant field has already been compared. New fields should be added
			// above this line so that this one stays at the end.
			yield return UniqueFullName; // Is always last, because it's an insignificant database field.
		}

		/// <summary>
		/// Gets a list of all TableFieldDescriptors that are relevant for XML exports.
		/// </summary>
		/// <param name="includeModificationInfo">Specify whether modification info will be included. Default value is false.</param>
		public static IEnumerable<PeriodicalTableFieldDescriptor> GetTableFieldDescriptors(CloudProjectSubset subset, bool includeModificationInfo = false)
		{
			switch (subset)
			{
				case CloudProjectSubset.PeriodicalCloudDbXml:
					foreach (PeriodicalTableFieldDescriptor descriptor in GetTableFieldDescriptors(includeModificationInfo))
					{
						// The cloud DB XML subset is the default list, without the virtual
						// descriptors. Whether modification info is included depends on the
						// caller's flag.
						if (!descriptor.IsVirtual)
						{
							yield return descriptor;
						}
					}
					break;
				case CloudProjectSubset.PeriodicalCore:
					// The core subset is an explicit list in its own order. It never contains
					// Notes, Protected, ReservedData, UniqueFullName or modification info,
					// whatever value includeModificationInfo has.
					yield return ID;
					yield return Name;
					yield return eISSN;
					yield return ISSN;
					yield return StandardAbbreviation;
					yield return UserAbbreviation1;
					yield return UserAbbreviation2;
					yield return Pagination;
					yield return SortFullName;
					break;
				case CloudProjectSubset.PeriodicalFull:
				case CloudProjectSubset.PeriodicalReferences:
					// The full and references subsets always include modification info and ignore
					// the includeModificationInfo argument.
					foreach (PeriodicalTableFieldDescriptor descriptor in GetTableFieldDescriptors(true))
					{
						yield return descriptor;
					}
					break;
				default:
					throw new NotImplementedException("PeriodicalTableFieldDescriptor.GetTableFieldDescriptors not implemented for CloudProjectSubset." + subset);
			}
		}

		/// <summary>
		/// Gets the value for the db.
		/// </summary>
		public object GetValueForDb(Periodical item)
		{
			switch (FieldId)
			{
				case PeriodicalTableFieldId.eISSN:
					return item._valueData.Eissn.GetDBValue();
				case PeriodicalTableFieldId.ISSN:
					return item._valueData.Issn.GetDBValue();
				case PeriodicalTableFieldId.Name:
					return item._valueData.Name.GetDBValue();
				case PeriodicalTableFieldId.Notes:
					return item._valueData.Notes.GetDBValue();
				case PeriodicalTableFieldId.Pagination:
					// Pagination is an enum on the item but is written to the database as a short,
					// even though DataType reports Int32 for this field. The enum values must
					// therefore fit in 16 bits.
					return (short)item._valueData.Pagination;
				case PeriodicalTableFieldId.Protected:
					return item._valueData.Protected;
				case PeriodicalTableFieldId.ReservedData:
					return item._valueData.ReservedData.GetDBValue();
				case PeriodicalTableFieldId.SortFullName:
					// SortFullName is derived from FullName rather than stored on the item:
					// lower-cased invariantly, turned into a compare value, then cut to 100
					// characters so it fits the column length that SqlDbLength declares for this
					// field. Changing the cut length without changing SqlDbLength would let the
					// two disagree.
					return item.FullName.ToLowerInvariant().GetCompareValue().Truncate(100, false).GetDBValue();
				case PeriodicalTableFieldId.StandardAbbreviation:
					return item._valueData.StandardAbbreviation.GetDBValue();
				case PeriodicalTableFieldId.UniqueFullName:
					// UniqueFullName stores a SHA-1 hash of the lower-cased full name, so two
					// periodicals whose full names differ only in case get the same value.
					// SqlDbLength gives this column 40 characters and SqlDbType gives it VarChar,
					// which matches a hexadecimal SHA-1 string of 40 ASCII characters.
					return SecurityUtility.GetSha1Hash(item.FullName.ToLowerInvariant());
				case PeriodicalTableFieldId.UserAbbreviation1:
					return item._valueData.UserAbbreviation1.GetDBValue();
				case PeriodicalTableFieldId.UserAbbreviation2:
					return item._valueData.UserAbbreviation2.GetDBValue();
				default:
					return base.GetValueForDb(item);
			}
		}

		/// <summary>
		/// Gets a value indicating whether this source tag is relevant for XML exports with the specified settings.
		/// </summary>
		/// <param name="settings">The settings that are passed to the WriteProjectDataToXml function. Can be null.</param>
		/// <returns></returns>
		public override bool IncludeInXmlExport(WriteProjectDataToXmlSettings settings)
		{
			// When no settings are given, every field is exported. Notes and the creation and
			// modification fields are controlled by their settings flags, and all other fields
			// defer to the base class.
			if (settings == null) return true;

			switch (FieldId)
			{
				case PeriodicalTableFieldId.CreatedBy:
				case PeriodicalTableFieldId.CreatedOn:
				case PeriodicalTableFieldId.ModifiedBy:
				case PeriodicalTableFieldId.ModifiedOn:
					return settings.WriteCreationAndModificationInfo;
				case PeriodicalTableFieldId.Notes:
					return settings.WriteNotes;
			}

			return base.IncludeInXmlExport(settings);
		}

		/// <summary>
		/// Gets a value indicating whether this field contains creation or modification info of a Periodical entity.
		/// </summary>
		public override bool IsCreationOrModificationInfo
		{
			get
			{
				switch (FieldId)
				{
					case PeriodicalTableFieldId.CreatedBy:
					case PeriodicalTableFieldId.CreatedOn:
					case PeriodicalTableFieldId.ModifiedBy:
					case PeriodicalTableFieldId.ModifiedOn:
						return true;
				}

				return base.IsCreationOrModificationInfo;
			}
		}

		/// <summary>
		/// Sets a value of the Periodical using the corresponding table field.
		/// </summary>
		public void SetValueFromDb(Periodical item, object value)
		{
			switch (FieldId)
			{
				case PeriodicalTableFieldId.eISSN:
					item._valueData.Eissn = value?.ToString();
					break;
				case PeriodicalTableFieldId.ISSN:
					item._valueData.Issn = value?.ToString();
					break;
				case PeriodicalTableFieldId.Name:
					item._valueData.Name = value?.ToString();
					break;
				case PeriodicalTableFieldId.Notes:
					item._valueData.Notes = value?.ToString();
					break;
				case PeriodicalTableFieldId.Pagination:
					// A null, DBNull or unconvertible value falls back to Pagination.Unknown,
					// whereas DefaultValue reports 0 for this field. The fallback is passed
					// explicitly, so changing DefaultValue does not change what is loaded here.
					value.SetEnumValue<Pagination>((p) => item._valueData.Pagination = p, ZenlaNia.Citavi.Pagination.Unknown);
					break;
				case PeriodicalTableFieldId.Protected:
					// Null and DBNull both become false. Any other value goes through
					// Convert.ToBoolean, which throws for values it cannot convert, such as a
					// non-boolean string.
					item._valueData.Protected = value != DBNull.Value && value != null && Convert.ToBoolean(value);
					break;
				case PeriodicalTableFieldId.ReservedData:
					item._valueData.ReservedData = value?.ToString();
					break;
				case PeriodicalTableFieldId.StandardAbbreviation:
					item._valueData.StandardAbbreviation = value?.ToString();
					break;
				case PeriodicalTableFieldId.UserAbbreviation1:
					item._valueData.UserAbbreviation1 = value?.ToString();
					break;
				case PeriodicalTableFieldId.UserAbbreviation2:
					item._valueData.UserAbbreviation2 = value?.ToString();
					break;
				// UniqueFullName is never read back from the database, because GetValueForDb
				// always recomputes it from FullName. Assigning a stored value here would be
				// meaningless, so the case is an explicit no-op rather than falling through to the
				// base class.
				case PeriodicalTableFieldId.UniqueFullName:
					break;
				default:
					base.SetValueFromDb(item, value);
					break;
			}
		}

		/// <summary>
		/// Returns a value indicating whether the source value are equal when considering the values only (not creation date etc.).
		/// </summary>
		public bool ValueEquals(Periodical x, Periodical y)
		{
			return ValueEquals(x, y, (CheckPeriodicalDifferenceOptions)null);
		}

		/// <summary>
		/// Returns a value indicating whether the source value are equal dependent on the specified options.
		/// </summary>
		public bool ValueEquals(Periodical x, Periodical y, CheckPeriodicalDifferenceOptions options)
		{
			// Fields are skipped here rather than compared in three cases: virtual fields,
			// Guid-typed fields such as ID, and creation or modification info unless the options
			// ask for it. Skipping Guids means two periodicals with different IDs but the same
			// values compare as equal.
			if (IsVirtual) return true;
			if (DataType == typeof(Guid)) return true;
			if (options is null || options.CheckCreationAndModificationInfo == false)
			{
				if (IsCreationOrModificationInfo) return true;
			}

			// The comparison uses database values, so derived fields take part through their
			// computed forms. SortFullName and UniqueFullName are compared after lower-casing,
			// which means a difference only in the case of FullName is caught by Name and not by
			// these two fields.
			object xValue = GetValueForDb(x);
			object yValue = GetValueForDb(y);

			return base.ValueEquals(xValue, yValue);
		}

		/// <summary>
		/// Returns a value indicates whether the field value will be updated with the specified <paramref name="value"/>.
		/// </summary>
		internal bool WillUpdate(Periodical item, object value)
		{
			switch (FieldId)
			{
				case PeriodicalTableFieldId.eISSN:
					// NullEqualsEmptyOrdinalStringEqualityComparer treats null and an empty string
					// as the same and compares case-sensitively. For example, setting "" on a
					// field that holds null is not reported as an update, but "abc" against "ABC"
					// is. The same rule applies to all the other string fields below.
					return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item._valueData.Eissn);
				case PeriodicalTableFieldId.ISSN:
					return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item._valueData.Issn);
				case PeriodicalTableFieldId.Name:
					return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item._valueData.Name);
				case PeriodicalTableFieldId.Notes:
					return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item._valueData.Notes);
				case PeriodicalTableFieldId.Pagination:
					return value.WillUpdate<Pagination>((() => item._valueData.Pagination), ZenlaNia.Citavi.Pagination.Unknown);
				case PeriodicalTableFieldId.Protected:
					return WillUpdateBool(value, (() => item._valueData.Protected), false);
				case PeriodicalTableFieldId.ReservedData:
					return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item._valueData.ReservedData);
				// Because this value is computed, an incoming value never counts as a change. This
				// keeps sync or update logic from reporting a difference for this field.
				case PeriodicalTableFieldId.UniqueFullName:
					return false; // Is calculated. Should it be updated with a magic number, we just pretend nothing will be updated, because we don't know it.
				case PeriodicalTableFieldId.StandardAbbreviation:
					return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item._valueData.StandardAbbreviation);
				case PeriodicalTableFieldId.UserAbbreviation1:
					return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item._valueData.UserAbbreviation1);
				case PeriodicalTableFieldId.UserAbbreviation2:
					return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item._valueData.UserAbbreviation2);
				default:
					return base.WillUpdate(item, value);
			}
		}

		#endregion
	}
}
