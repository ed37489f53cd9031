/*
 * Maps each column of the library table to the code that reads, writes, compares and exports the
 * matching Library value. The columns are a fixed set of static descriptors, and every member
 * switches on the stored FieldId. GetValueForDb turns a Library into column values, and
 * ValueEquals and EntityEquals compare libraries through those values. SetValueFromDb and
 * WillUpdate convert incoming column values the same way, so changing one conversion means
 * changing the other. Lookup by name, enumeration by subset and XML export filtering pick which
 * descriptors take part.
 */
namespace ZenlaNia.Citavi.Metadata
{
	using System;
	using System.Collections.Generic;
	using System.Data.SqlClient;
	using System.Data;
	using ZenlaNia.Citavi.Comparers;
	using ZenlaNia.Security;

	internal class LibraryTableFieldDescriptor : TableFieldDescriptor, ITableFieldDescriptor<Library>
	{
		#region Fields

		// Attributes

		public static readonly LibraryTableFieldDescriptor ID                      = new LibraryTableFieldDescriptor(LibraryTableFieldId.ID                     );
		public static readonly LibraryTableFieldDescriptor CreatedBy               = new LibraryTableFieldDescriptor(LibraryTableFieldId.CreatedBy              );
		public static readonly LibraryTableFieldDescriptor CreatedOn               = new LibraryTableFieldDescriptor(LibraryTableFieldId.CreatedOn              );
		public static readonly LibraryTableFieldDescriptor ModifiedBy              = new LibraryTableFieldDescriptor(LibraryTableFieldId.ModifiedBy             );
		public static readonly LibraryTableFieldDescriptor ModifiedOn              = new LibraryTableFieldDescriptor(LibraryTableFieldId.ModifiedOn             );
		public static readonly LibraryTableFieldDescriptor Abbreviation            = new LibraryTableFieldDescriptor(LibraryTableFieldId.Abbreviation           );
		public static readonly LibraryTableFieldDescriptor Name                    = new LibraryTableFieldDescriptor(LibraryTableFieldId.Name                   );
		public static readonly LibraryTableFieldDescriptor Notes                   = new LibraryTableFieldDescriptor(LibraryTableFieldId.Notes                  );
		public static readonly LibraryTableFieldDescriptor Priority                = new LibraryTableFieldDescriptor(LibraryTableFieldId.Priority               );
		public static readonly LibraryTableFieldDescriptor ReservedData            = new LibraryTableFieldDescriptor(LibraryTableFieldId.ReservedData           );
		public static readonly LibraryTableFieldDescriptor SortFullName            = new LibraryTableFieldDescriptor(LibraryTableFieldId.SortFullName           );
		public static readonly LibraryTableFieldDescriptor UniqueFullName          = new LibraryTableFieldDescriptor(LibraryTableFieldId.UniqueFullName         );

		#endregion
		#region Constructors

		/// <summary>
		/// The constructor is private, so the twelve static fields above are the only instances.
		/// The id goes to the base class and is also kept in FieldId, which every switch in this
		/// class reads.
		/// </summary>
		private LibraryTableFieldDescriptor(LibraryTableFieldId fieldId) :
			base(fieldId)
		{
			FieldId = fieldId;
		}

		#endregion
		#region Properties

		/// <summary>
		/// Returns null for ReservedData, SortFullName and UniqueFullName, which have no matching
		/// Library property.
		/// </summary>
		public LibraryPropertyDescriptor CorrespondingPropertyDescriptor
		{
			get
			{
				switch (FieldId)
				{
					//Attributes
					case LibraryTableFieldId.ID                     : return LibraryPropertyDescriptor.Id;
					case LibraryTableFieldId.CreatedBy              : return LibraryPropertyDescriptor.CreatedBy;
					case LibraryTableFieldId.CreatedOn              : return LibraryPropertyDescriptor.CreatedOn;
					case LibraryTableFieldId.ModifiedBy             : return LibraryPropertyDescriptor.ModifiedBy;
					case LibraryTableFieldId.ModifiedOn             : return LibraryPropertyDescriptor.ModifiedOn;
					case LibraryTableFieldId.Abbreviation           : return LibraryPropertyDescriptor.Abbreviation;
					case LibraryTableFieldId.Name                   : return LibraryPropertyDescriptor.Name;
					case LibraryTableFieldId.Notes                  : return LibraryPropertyDescriptor.Notes;
					case LibraryTableFieldId.Priority               : return LibraryPropertyDescriptor.Priority;
					case LibraryTableFieldId.ReservedData           : return null;
					case LibraryTableFieldId.SortFullName           : return null;
					case LibraryTableFieldId.UniqueFullName         : return null;
				}
				// Reached only for a LibraryTableFieldId value that none of the cases above lists.
				throw new NotImplementedException("Which LibraryTableFieldId has been forgotten here?");
			}
		}

		/// <summary>
		/// ID, CreatedBy and ModifiedBy break out of the switch. CreatedOn and ModifiedOn are not
		/// listed at all. All five fall through to the base type.
		/// </summary>
		public override Type DataType
		{
			get
			{
				switch (FieldId)
				{
					//Attributes
					case LibraryTableFieldId.ID:
					case LibraryTableFieldId.CreatedBy:
					case LibraryTableFieldId.ModifiedBy:
						break;
					case LibraryTableFieldId.Abbreviation:
					case LibraryTableFieldId.Name:
					case LibraryTableFieldId.Notes:
					case LibraryTableFieldId.ReservedData:
					case LibraryTableFieldId.SortFullName:
					case LibraryTableFieldId.UniqueFullName:
						return typeof(String);
					case LibraryTableFieldId.Priority:
						return typeof(Int32);
				}
				return base.DataType;
			}
		}

		public LibraryTableFieldId FieldId { get; private set; }

		/// <summary>
		/// SortFullName's 100 matches the truncation length that GetValueForDb applies to that
		/// column.
		/// </summary>
		public override int SqlDbLength
		{
			get
			{
				switch (FieldId)
				{
					case LibraryTableFieldId.SortFullName   : return 100;
					case LibraryTableFieldId.UniqueFullName : return 40;
						default:
						return base.SqlDbLength;
				}
			}
		}

		/// <summary>
		/// Priority is stored as SmallInt even though DataType reports Int32.
		/// </summary>
		public override SqlDbType SqlDbType
		{
			get
			{
				switch (FieldId)
				{
					case LibraryTableFieldId.Priority               : return SqlDbType.SmallInt;
					case LibraryTableFieldId.UniqueFullName         : return SqlDbType.VarChar;
					default : return base.SqlDbType;
				}
			}
		}

		#endregion
		#region Methods

		/// <summary>
		/// Compares with null options, so creation and modification columns are ignored.
		/// </summary>
		public static bool EntityEquals(Library x, Library y)
		{
			return EntityEquals(x, y, null);
		}

		public static bool EntityEquals(Library x, Library y, CheckLibraryDifferenceOptions options)
		{
			// Two nulls count as equal. A single null makes the libraries unequal.
			if (x == null)
			{
				return y == null;
			}

			if (y == null)
			{
				return false;
			}

			// Iterates all descriptors. ValueEquals skips the creation and modification columns
			// unless options ask for them. The comparison stops at the first field that differs.
			foreach (var tableFieldDescriptor in GetTableFieldDescriptors(includeModificationInfo: true))
			{
				if (tableFieldDescriptor.ValueEquals(x, y, options) == false)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Relies on the enum member names matching the string cases in TryGetTableFieldDescriptor
		/// exactly. A renamed enum member would throw here.
		/// </summary>
		public static LibraryTableFieldDescriptor GetTableFieldDescriptor(LibraryTableFieldId fieldId)
		{
			return GetTableFieldDescriptor(fieldId.ToString());
		}

		public static LibraryTableFieldDescriptor GetTableFieldDescriptor(string fieldName)
		{
			var result = TryGetTableFieldDescriptor(fieldName);
			if (result == null)
			{
				// Unlike TryGetTableFieldDescriptor, an unknown name is an error here.
				throw new KeyNotFoundException("TableFieldDescriptor " + fieldName + " does not exist.");
			}
			return result;
		}

		/// <summary>
		/// Yields ID first, then the four creation and modification columns if asked, then the
		/// seven remaining columns. That gives 8 descriptors by default and 12 with modification
		/// info.
		/// </summary>
		public static IEnumerable<LibraryTableFieldDescriptor> GetTableFieldDescriptors(bool includeModificationInfo = false)
		{
            yield return ID;

            if (includeModificationInfo)
            {
                 yield return CreatedBy;
                 yield return CreatedOn;
                 yield return ModifiedBy;
                 yield return ModifiedOn;
            }

            yield return Abbreviation;
            yield return Name;
            yield return Notes;
            yield return Priority;
            yield return ReservedData;
            yield return SortFullName;
            yield return UniqueFullName;
        }

        public static IEnumerable<LibraryTableFieldDescriptor> GetTableFieldDescriptors(CloudProjectSubset subset, bool includeModificationInfo = false)
        {
			switch (subset)
			{
				// The full list, minus any descriptor whose base class marks it virtual.
				case CloudProjectSubset.LibraryCloudDbXml:
					foreach (var tableFieldDescriptor in GetTableFieldDescriptors(includeModificationInfo))
					{
						if (tableFieldDescriptor.IsVirtual) { continue; }
                        yield return tableFieldDescriptor;
                    }
					break;
				// A fixed five-column set that ignores includeModificationInfo and leaves out
				// Priority, ReservedData and UniqueFullName.
				case CloudProjectSubset.LibraryCore:
					yield return ID;
					yield return Abbreviation;
					yield return Name;
					yield return Notes;
					yield return SortFullName;
					break;
				case CloudProjectSubset.LibraryFull:
				case CloudProjectSubset.LibraryLocations:
					// Both subsets always get all twelve columns, whatever includeModificationInfo
					// says.
					foreach (var tableFieldDescriptor in GetTableFieldDescriptors(includeModificationInfo: true))
					{
                        yield return tableFieldDescriptor;
                    }
					break;
				default:
					throw new NotImplementedException("LibraryTableFieldDescriptor.GetTableFieldDescriptors not implemented for CloudProjectSubset." + subset);
			}
        }

		/// <summary>
		/// Returns the value written for this column. The two name columns are derived from
		/// FullName on every call rather than read from stored data.
		/// </summary>
		public object GetValueForDb(Library item)
		{
			switch (FieldId)
			{
				//Attributes
				case LibraryTableFieldId.Abbreviation:
					return item._valueData.Abbreviation.GetDBValue();
				case LibraryTableFieldId.Name:
					return item._valueData.Name.GetDBValue();
				case LibraryTableFieldId.Notes:
					return item._valueData.Notes.GetDBValue();
				case LibraryTableFieldId.Priority:
					_ = item.Project.ProjectType;
					return item.Priority; 
				case LibraryTableFieldId.ReservedData:
					return item._valueData.ReservedData.GetDBValue();
				case LibraryTableFieldId.SortFullName:
					// The name is lower-cased invariantly, passed through GetCompareValue and
					// truncated to 100, the same length SqlDbLength reports. "My Library" becomes
					// "my library" before the later steps.
					return item.FullName.ToLowerInvariant().GetCompareValue().Truncate(100, false).GetDBValue();
				case LibraryTableFieldId.UniqueFullName:
					// The hash is taken over the lower-cased full name, so names differing only in
					// letter case give the same value.
					return ZenlaNia.Security.SecurityUtility.GetSha1Hash(item.FullName.ToLowerInvariant());
			}
			// Any column not listed, such as ID or the creation and modification columns, is
			// handled by the base class.
			return base.GetValueForDb(item);
		}

		public override bool IsCreationOrModificationInfo
		{
			get
			{
				switch (FieldId)
				{
					case LibraryTableFieldId.CreatedBy:
					case LibraryTableFieldId.CreatedOn:
					case LibraryTableFieldId.ModifiedBy:
					case LibraryTableFieldId.ModifiedOn:
						return true;
					default:
						return base.IsCreationOrModificationInfo;
				}
			}
		}

		/// <summary>
		/// Without settings, every column is exported.
		/// </summary>
		public override bool IncludeInXmlExport(WriteProjectDataToXmlSettings settings)
        {
            if (settings == null)
            {
                return true;
            }

            switch (FieldId)
            {
                case LibraryTableFieldId.CreatedBy:
                case LibraryTableFieldId.CreatedOn:
                case LibraryTableFieldId.ModifiedBy:
                case LibraryTableFieldId.ModifiedOn:
                    // All four creation and modification columns follow the same single setting.
                    return settings.WriteCreationAndModificationInfo;
                case LibraryTableFieldId.Notes:
                    return settings.WriteNotes;
            }

            return base.IncludeInXmlExport(settings);
        }

		/// <summary>
		/// Converts each incoming column value with ToString or Convert.ToInt32 and stores it in
		/// the library's backing data.
		/// </summary>
		public void SetValueFromDb(Library item, object value)
		{
			switch (FieldId)
			{
				//Attributes
				case LibraryTableFieldId.Abbreviation:
					item._valueData.Abbreviation = value != null ? value.ToString() : null; break;
				case LibraryTableFieldId.Name:
					item._valueData.Name = value != null ? value.ToString() : null; break;
				case LibraryTableFieldId.Notes:
					item._valueData.Notes = value != null ? value.ToString() : null; break;
				case LibraryTableFieldId.Priority:
					// A missing priority becomes 1. For example, DBNull gives 1, while 3 gives 3.
					item._dataContractPriority = value == DBNull.Value || value == null ? 1 : Convert.ToInt32(value); break;
				case LibraryTableFieldId.ReservedData:
					item._valueData.ReservedData = value != null ? value.ToString() : null; break;
				case LibraryTableFieldId.SortFullName:
				// Incoming values for these columns are discarded, because GetValueForDb always
				// recomputes them from FullName.
				case LibraryTableFieldId.UniqueFullName :
					break;
				default:	
					base.SetValueFromDb(item, value);
					break;
			}
		}

		/// <summary>
		/// Matching is exact and case-sensitive. Any other string, including null, returns null
		/// rather than throwing.
		/// </summary>
		public static LibraryTableFieldDescriptor TryGetTableFieldDescriptor(string fieldName)
		{
			switch (fieldName)
			{
				case "ID"                          : return LibraryTableFieldDescriptor.ID;
				case "CreatedBy"                   : return LibraryTableFieldDescriptor.CreatedBy;
				case "CreatedOn"                   : return LibraryTableFieldDescriptor.CreatedOn;
				case "ModifiedBy"                  : return LibraryTableFieldDescriptor.ModifiedBy;
				case "ModifiedOn"                  : return LibraryTableFieldDescriptor.ModifiedOn;
				case "Abbreviation"                : return LibraryTableFieldDescriptor.Abbreviation;
				case "Name"                        : return LibraryTableFieldDescriptor.Name;
				case "Notes"                       : return LibraryTableFieldDescriptor.Notes;
				case "Priority"                    : return LibraryTableFieldDescriptor.Priority;
				case "ReservedData"                : return LibraryTableFieldDescriptor.ReservedData;
				case "SortFullName"                : return LibraryTableFieldDescriptor.SortFullName;
				case "UniqueFullName"              : return LibraryTableFieldDescriptor.UniqueFullName;
				default : return null;
			}
		}

		public bool ValueEquals(Library x, Library y)
		{
			return ValueEquals(x, y, null);
		}

		/// <summary>
		/// Virtual columns and columns whose DataType is Guid always compare equal.
		/// </summary>
		public bool ValueEquals(Library x, Library y, CheckLibraryDifferenceOptions options)
		{
			if (IsVirtual) return true;

			if (DataType == typeof(Guid))
			{
				return true;
			}

			// Creation and modification columns compare equal unless the options explicitly
			// request checking them.
			if ((options == null || options.CheckCreationAndModificationInfo == false) && IsCreationOrModificationInfo)
			{
				return true;
			}

			// The comparison uses the column values, not the raw properties. As a result,
			// SortFullName and UniqueFullName also match for names that differ only in case.
			var valueX = GetValueForDb(x);
			var valueY = GetValueForDb(y);

			return base.ValueEquals(valueX, valueY);
		}

		/// <summary>
		/// Returns true when storing value through SetValueFromDb would change the library. It
		/// applies the same conversions as SetValueFromDb before comparing with the field currently
		/// held.
		/// </summary>
		internal bool WillUpdate(Library item, object value)
		{
			switch (FieldId)
			{
				//Attributes
				case LibraryTableFieldId.Abbreviation:
					var abbreviationValue = value != null ? value.ToString() : null;
					return (NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(abbreviationValue, item._valueData.Abbreviation) == false);
				case LibraryTableFieldId.Name:
					var nameValue = value != null ? value.ToString() : null;
					return (NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(nameValue, item._valueData.Name) == false);
				case LibraryTableFieldId.Notes:
					var notesValue = value != null ? value.ToString() : null;
					return (NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(notesValue, item._valueData.Notes) == false);
				case LibraryTableFieldId.Priority:
					// Null or DBNull counts as 1, as in SetValueFromDb. An incoming null therefore
					// reports no change when the stored priority is already 1.
					var priorityValue = value == DBNull.Value || value == null ? 1 : Convert.ToInt32(value);
					return priorityValue != item._dataContractPriority;
				case LibraryTableFieldId.ReservedData:
					var reservedDataValue = value != null ? value.ToString() : null;
					return (NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(reservedDataValue, item._valueData.ReservedData) == false);
				case LibraryTableFieldId.SortFullName:
				// Derived columns never report a change, since SetValueFromDb ignores them.
				case LibraryTableFieldId.UniqueFullName :
					return false;
				default:
					return base.WillUpdate(item, value);
			}
		}

		#endregion

		/// <summary>
		/// The explicit interface member forwards to the typed property, so interface callers get
		/// the same nulls for the three unmapped columns.
		/// </summary>
		ICitaviPropertyDescriptor ITableFieldDescriptor<Library>.CorrespondingPropertyDescriptor => CorrespondingPropertyDescriptor;
	}
}
