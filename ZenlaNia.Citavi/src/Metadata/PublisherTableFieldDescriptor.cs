/*
 * Describes every column of the publisher table and converts between Publisher objects and stored
 * values. Static descriptors, one per column, are handed out by name, by enum, or as ordered sets
 * chosen by a flag or a CloudProjectSubset. These sets drive database reads and writes, XML export
 * and the equality checks. GetValueForDb supplies the value that ValueEquals compares, and
 * EntityEquals and EntityCollectionEquals apply it column by column. SortFullName and
 * UniqueFullName are computed from FullName when written, and columns not handled here fall
 * through to the TableFieldDescriptor base.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ZenlaNia.Citavi.Comparers;
using ZenlaNia.Security;

namespace ZenlaNia.Citavi.Metadata
{
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1815:OverrideEqualsAndOperatorEqualsOnValueTypes")]
	internal class PublisherTableFieldDescriptor : TableFieldDescriptor, ITableFieldDescriptor<Publisher>
	{
		/// <summary>
		/// The constructor is private, so the eleven static fields are the only instances.
		/// </summary>
		PublisherTableFieldDescriptor(PublisherTableFieldId fieldId)
			: base(fieldId)
		{
			FieldId = fieldId;
		}
		
		public PublisherPropertyDescriptor CorrespondingPropertyDescriptor
		{
			get
			{
				// ReservedData, SortFullName and UniqueFullName map to no property and return
				// null. An enum member without a case throws NotImplementedException.
				switch (FieldId)
				{
					case PublisherTableFieldId.ID: return PublisherPropertyDescriptor.Id;
					case PublisherTableFieldId.CreatedBy: return PublisherPropertyDescriptor.CreatedBy;
					case PublisherTableFieldId.CreatedOn: return PublisherPropertyDescriptor.CreatedOn;
					case PublisherTableFieldId.ModifiedBy: return PublisherPropertyDescriptor.ModifiedBy;
					case PublisherTableFieldId.ModifiedOn: return PublisherPropertyDescriptor.ModifiedOn;
					case PublisherTableFieldId.Name: return PublisherPropertyDescriptor.Name;
					case PublisherTableFieldId.Notes: return PublisherPropertyDescriptor.Notes;
					case PublisherTableFieldId.Protected: return PublisherPropertyDescriptor.Protected;
					case PublisherTableFieldId.ReservedData: return null;
					case PublisherTableFieldId.SortFullName: return null;
					case PublisherTableFieldId.UniqueFullName: return null;
					default:
						throw new NotImplementedException("Which PublisherTableFieldId has been forgotten here?");
				}
			}
		}
		public override Type DataType
		{
			get 
			{
				// Protected is Boolean and the five text columns are String. ID and the creation
				// and modification columns take the base type.
				switch (FieldId)
				{
					case PublisherTableFieldId.Protected: return typeof(Boolean);
					case PublisherTableFieldId.Name:
					case PublisherTableFieldId.Notes:
					case PublisherTableFieldId.ReservedData:
					case PublisherTableFieldId.SortFullName:
					case PublisherTableFieldId.UniqueFullName: return typeof(String);
				}
				return base.DataType;
			}
		}
		public override object DefaultValue
		{
			get
			{
				// Protected defaults to false; every other column uses the base default.
				if(FieldId == PublisherTableFieldId.Protected) return false;
				return base.DefaultValue;
			}
		}

		public PublisherTableFieldId FieldId { get; private set; }

		public override int SqlDbLength 
		{
			get 
			{
				// SortFullName is capped at 100 characters, a limit GetValueForDb uses for
				// truncation, and UniqueFullName has length 40; other columns keep the base
				// length.
				switch (FieldId)
				{
					case PublisherTableFieldId.SortFullName: return 100;
					case PublisherTableFieldId.UniqueFullName: return 40;
				}
				return base.SqlDbLength;
			}
		}
		public override SqlDbType SqlDbType
		{
			get
			{
				// UniqueFullName is stored as VarChar; every other column keeps the base SQL type.
				if(FieldId == PublisherTableFieldId.UniqueFullName)
				{
					return SqlDbType.VarChar;
				}
				return base.SqlDbType;
			}
		}

		#region Static members

		#region Fields

		public static readonly PublisherTableFieldDescriptor ID = new PublisherTableFieldDescriptor(PublisherTableFieldId.ID);

		public static readonly PublisherTableFieldDescriptor CreatedBy = new PublisherTableFieldDescriptor(PublisherTableFieldId.CreatedBy);

		public static readonly PublisherTableFieldDescriptor CreatedOn = new PublisherTableFieldDescriptor(PublisherTableFieldId.CreatedOn);

		public static readonly PublisherTableFieldDescriptor ModifiedBy = new PublisherTableFieldDescriptor(PublisherTableFieldId.ModifiedBy);

		public static readonly PublisherTableFieldDescriptor ModifiedOn = new PublisherTableFieldDescriptor(PublisherTableFieldId.ModifiedOn);

		public static readonly PublisherTableFieldDescriptor Name = new PublisherTableFieldDescriptor(PublisherTableFieldId.Name);

		public static readonly PublisherTableFieldDescriptor Notes = new PublisherTableFieldDescriptor(PublisherTableFieldId.Notes);

		public static readonly PublisherTableFieldDescriptor Protected = new PublisherTableFieldDescriptor(PublisherTableFieldId.Protected);

		public static readonly PublisherTableFieldDescriptor ReservedData = new PublisherTableFieldDescriptor(PublisherTableFieldId.ReservedData);

		public static readonly PublisherTableFieldDescriptor SortFullName = new PublisherTableFieldDescriptor(PublisherTableFieldId.SortFullName);

		public static readonly PublisherTableFieldDescriptor UniqueFullName = new PublisherTableFieldDescriptor(PublisherTableFieldId.UniqueFullName);

		#endregion /Fields

		#region Methods


		public static bool EntityEquals(Publisher x, Publisher y)
		{
			return EntityEquals(x, y, null);
		}

		/// <summary>
		/// Two nulls are equal and a single null is unequal. Otherwise every listed column must
		/// match, except those ValueEquals skips. Creation and modification columns are compared
		/// only when the options ask for them.
		/// </summary>
		public static bool EntityEquals(Publisher x, Publisher y, CheckPublisherDifferenceOptions options)
		{
			if (x == null) return y == null;
			if (y == null) return false;

			// Passing true includes the creation and modification columns, so ValueEquals can
			// decide about them from the options.
			foreach (var fieldDescriptor in GetTableFieldDescriptors(true))
			{
				if (!fieldDescriptor.ValueEquals(x, y, options))
				{
					return false;
				}
			}

			return true;
		}

		public static bool EntityCollectionEquals(ICollection<Publisher> xs, ICollection<Publisher> ys)
		{
			return EntityCollectionEquals(xs, ys, null);
		}

		/// <summary>
		/// Compares the two collections of Publisher using ordinal comparison.
		/// The collections must not be unordered. Both collections must be ordered in the same way.
		/// </summary>
		internal static bool EntityCollectionEquals(ICollection<Publisher> xs, ICollection<Publisher> ys, CheckPublisherDifferenceOptions options)
		{
			if (xs == null) return ys == null;
			if (ys == null) return false;

			// Collections of different size are unequal without any element being read. Equal
			// sizes are then compared pairwise by position, so the same publishers in another
			// order compare unequal.
			if (xs.Count != ys.Count) return false;
			if (xs.Count == 0) return true;

			for (int i = 0; i < xs.Count; i++)
			{
				if (!EntityEquals(xs.ElementAt(i), ys.ElementAt(i), options))
				{
					return false;
				}
			}

			return true;
		}

		public static PublisherTableFieldDescriptor GetTableFieldDescriptor(PublisherTableFieldId fieldId)
		{
			// The enum member's name is used, so each PublisherTableFieldId name must match a
			// string case in TryGetTableFieldDescriptor.
			return GetTableFieldDescriptor(fieldId.ToString());
		}

		public static PublisherTableFieldDescriptor GetTableFieldDescriptor(string fieldName)
		{
			var result = TryGetTableFieldDescriptor(fieldName);
			if (result == null)
			{
				throw new KeyNotFoundException("TableFieldDescriptor " + fieldName + " does not exist.");
			}
			return result;
		}

		/// <summary>
		/// ID always comes first. The four creation and modification columns follow only when asked
		/// for, and the remaining six columns close the list, giving 7 descriptors for false and 11
		/// for true.
		/// </summary>
		public static IEnumerable<PublisherTableFieldDescriptor> GetTableFieldDescriptors(bool includeModificationInfo = false)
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
			yield return UniqueFullName;
		}

		public static IEnumerable<PublisherTableFieldDescriptor> GetTableFieldDescriptors(CloudProjectSubset subset, bool includeModificationInfo = false)
		{
			// Only PublisherCloudDbXml honours includeModificationInfo, and it also drops columns
			// whose IsVirtual is true. PublisherFull and PublisherReferences always return all 11
			// columns, and PublisherCore returns just ID, Name and SortFullName. Any other subset
			// throws once enumeration starts, since this is an iterator.
			switch (subset)
			{
				case CloudProjectSubset.PublisherCloudDbXml:
					foreach (var fieldDescriptor in GetTableFieldDescriptors(includeModificationInfo))
					{
						if (fieldDescriptor.IsVirtual) continue;
						yield return fieldDescriptor;
					}
					break;

				case CloudProjectSubset.PublisherCore:
					yield return ID;
					yield return Name;
					yield return SortFullName;
					break;

				case CloudProjectSubset.PublisherFull:
				case CloudProjectSubset.PublisherReferences:
					{
						foreach (var fieldDescriptor in GetTableFieldDescriptors(true)) { yield return fieldDescriptor; };
					}
					break;

				default:
					throw new NotImplementedException(StringUtility.FormatString("PublisherTableFieldDescriptor.GetTableFieldDescriptors not implemented for CloudProjectSubset.{0}", subset));
			}
		}

		
		public static PublisherTableFieldDescriptor TryGetTableFieldDescriptor(string fieldName)
		{
			switch (fieldName)
			{
				case "ID": return ID;
				case "CreatedBy": return CreatedBy;
				case "CreatedOn": return CreatedOn;
				case "ModifiedBy": return ModifiedBy;
				case "ModifiedOn": return ModifiedOn;
				case "Name": return Name;
				case "Notes": return Notes;
				case "Protected": return Protected;
				case "ReservedData": return ReservedData;
				case "SortFullName": return SortFullName;
				case "UniqueFullName": return UniqueFullName;

				default:
					return null;
			}
		}

		#region Database

		public object GetValueForDb(Publisher item)
		{
			switch (FieldId)
			{
				case PublisherTableFieldId.Name: return item._valueData.Name.GetDBValue();
				case PublisherTableFieldId.Notes: return item._valueData.Notes.GetDBValue();
				case PublisherTableFieldId.Protected: return item._valueData.Protected;
				case PublisherTableFieldId.ReservedData: return item._valueData.ReservedData.GetDBValue();
				// The full name is lowercased before GetCompareValue and then cut to SqlDbLength,
				// which is 100. As a result, "North Press" and "NORTH PRESS" produce the same
				// stored sort value.
				case PublisherTableFieldId.SortFullName: return item.FullName.ToLowerInvariant().GetCompareValue().Truncate(this.SqlDbLength, false).GetDBValue();
				// Hashing the lowercased full name gives names that differ only in case the same
				// value in this column.
				case PublisherTableFieldId.UniqueFullName: return SecurityUtility.GetSha1Hash(item.FullName.ToLowerInvariant());
			}

			// ID and the creation and modification columns are read by the base method.
			return base.GetValueForDb(item);
		}

		public override Boolean IncludeInXmlExport(WriteProjectDataToXmlSettings settings)
		{
			// Without settings every column is exported. With settings, the four creation and
			// modification columns follow WriteCreationAndModificationInfo, Notes follows
			// WriteNotes, and every other column is left to the base.
			if (settings == null) return true;

			switch (FieldId)
			{
				case PublisherTableFieldId.CreatedBy:
				case PublisherTableFieldId.CreatedOn:
				case PublisherTableFieldId.ModifiedBy:
				case PublisherTableFieldId.ModifiedOn: return settings.WriteCreationAndModificationInfo;
				case PublisherTableFieldId.Notes: return settings.WriteNotes;
			}

			return base.IncludeInXmlExport(settings);
		}

		public override bool IsCreationOrModificationInfo
		{
			get
			{
				// Flags the four creation and modification columns, which ValueEquals skips unless
				// CheckCreationAndModificationInfo is set.
				switch (FieldId)
				{
					case PublisherTableFieldId.CreatedBy:
					case PublisherTableFieldId.CreatedOn:
					case PublisherTableFieldId.ModifiedBy:
					case PublisherTableFieldId.ModifiedOn: return true;
				}
				return base.IsCreationOrModificationInfo;
			}
		}

		public void SetValueFromDb(Publisher item, object value)
		{
			switch (FieldId)
			{
				// Text columns store the value's ToString result, or null when the value is null.
				case PublisherTableFieldId.Name: item._valueData.Name = value != null ? value.ToString() : null; return;
				case PublisherTableFieldId.Notes: item._valueData.Notes = value != null ? value.ToString() : null; return;
				case PublisherTableFieldId.Protected:
					{
						// The base helper SetBoolValue receives a setter for Protected and false
						// as its default.
						SetBoolValue(value, v => item._valueData.Protected = v, false);
						return;
					}
				case PublisherTableFieldId.ReservedData: item._valueData.ReservedData = value != null ? value.ToString() : null; return;
			}

			// SortFullName and UniqueFullName have no case here. Like ID and the creation and
			// modification columns, they go to the base method and are not assigned from the read
			// value in this method.
			base.SetValueFromDb(item, value);
		}

		#endregion /Database


		public bool ValueEquals(Publisher x, Publisher y)
		{
			return ValueEquals(x, y, null);
		}

		public bool ValueEquals(Publisher x, Publisher y, CheckPublisherDifferenceOptions options)
		{
			// Virtual columns, and any column whose DataType is Guid, count as equal without
			// either value being read.
			if (IsVirtual) return true;
			if (DataType == typeof(Guid)) return true;
			// With no options, or with CheckCreationAndModificationInfo false, the creation and
			// modification columns also count as equal.
			if (options == null || !options.CheckCreationAndModificationInfo) if (IsCreationOrModificationInfo) return true; // If we don't need to compare these fields we return true; 

			// Values are compared in their database form, so two publishers whose full names
			// differ only in case get equal SortFullName and UniqueFullName values.
			var valueX = GetValueForDb(x);
			var valueY = GetValueForDb(y);

			return base.ValueEquals(valueX, valueY);
		}

		internal bool WillUpdate(Publisher item, object value)
		{
			// Returns true when the incoming value differs from the stored one. Text columns
			// compare the value's ToString result using
			// NullEqualsEmptyOrdinalStringEqualityComparer, and any column without a case goes to
			// the base.
			switch (FieldId)
			{
				case PublisherTableFieldId.Name: return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals((value != null ? value.ToString() : null), item._valueData.Name);
				case PublisherTableFieldId.Notes: return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals((value != null ? value.ToString() : null), item._valueData.Notes);
				case PublisherTableFieldId.Protected: return WillUpdateBool(value, () => item._valueData.Protected, false);
				case PublisherTableFieldId.ReservedData: return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals((value != null ? value.ToString() : null), item._valueData.ReservedData);
			}

			return base.WillUpdate(item, value);
		}

		#endregion /Methods

		#region Interface ITableFieldDescriptor

		Enum ITableFieldDescriptor.FieldName
		{
			// The interface's field name is the FieldId enum value itself.
			get { return FieldId; }
		}

		ICitaviPropertyDescriptor ITableFieldDescriptor<Publisher>.CorrespondingPropertyDescriptor
		{
			// Forwards to the typed property, so interface callers get the same descriptor or
			// null.
			get { return CorrespondingPropertyDescriptor; }
		}

		#endregion Interface ITableFieldDescriptor

		#endregion /Static members
	}
}
