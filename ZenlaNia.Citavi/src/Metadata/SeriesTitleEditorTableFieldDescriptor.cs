/*
 * Maps the three columns of the table that links series titles to editor persons onto
 * SeriesTitleEditor objects. Each column has one descriptor in a static field. Callers reach it by
 * enum, by name, or in the fixed order SeriesTitleID, PersonID, Index. Each descriptor reads or
 * assigns its column on an item by switching on FieldId. Index is always written as its value and
 * read back by a direct Int32 cast.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ZenlaNia.Citavi.Comparers;
using System.Security.Cryptography;
using ZenlaNia.Citavi.Persistence;
using ZenlaNia.Security;

namespace ZenlaNia.Citavi.Metadata
{
	internal class SeriesTitleEditorTableFieldDescriptor : TableFieldDescriptor, ITableFieldDescriptor<SeriesTitleEditor>
	{
		/// <summary>
		/// The constructor is private, so only the three static fields exist.
		/// </summary>
		SeriesTitleEditorTableFieldDescriptor(SeriesTitleEditorTableFieldId fieldId)
			: base(fieldId)
		{
			FieldId = fieldId;
		}
		public override Type DataType
		{
			get 
			{
				// Both ID columns are Guid and Index is Int32. Any other field id throws
				// NotImplementedException.
				switch (FieldId)
				{
					case SeriesTitleEditorTableFieldId.SeriesTitleID:
					case SeriesTitleEditorTableFieldId.PersonID:
						return typeof(Guid);

					case SeriesTitleEditorTableFieldId.Index:
						return typeof(Int32);
				}

				throw new NotImplementedException();
			}
		}
		public SeriesTitleEditorTableFieldId FieldId { get; private set; }
		public override SqlDbType SqlDbType
		{
			get
			{
				// Index is declared SmallInt in SQL while its DataType stays Int32; the ID columns
				// keep the base SQL type.
				if(FieldId == SeriesTitleEditorTableFieldId.Index)
				{
					return SqlDbType.SmallInt;
				}
				return base.SqlDbType;
			}
		}

		#region Static members

		#region Fields

		public static readonly SeriesTitleEditorTableFieldDescriptor SeriesTitleID = new SeriesTitleEditorTableFieldDescriptor(SeriesTitleEditorTableFieldId.SeriesTitleID);
		public static readonly SeriesTitleEditorTableFieldDescriptor PersonID = new SeriesTitleEditorTableFieldDescriptor(SeriesTitleEditorTableFieldId.PersonID);

		public static readonly SeriesTitleEditorTableFieldDescriptor Index = new SeriesTitleEditorTableFieldDescriptor(SeriesTitleEditorTableFieldId.Index);

		#endregion /Fields

		#region Methods
		public static SeriesTitleEditorTableFieldDescriptor GetTableFieldDescriptor(SeriesTitleEditorTableFieldId fieldId)
		{
			// The enum member's name is used, and it must equal a string case in
			// TryGetTableFieldDescriptor, or KeyNotFoundException follows.
			return GetTableFieldDescriptor(fieldId.ToString());
		}

		public static SeriesTitleEditorTableFieldDescriptor GetTableFieldDescriptor(string fieldName)
		{
			var result = TryGetTableFieldDescriptor(fieldName);
			if (result == null)
			{
				throw new KeyNotFoundException("TableFieldDescriptor " + fieldName + " does not exist.");
			}
			return result;
		}

		public static IEnumerable<SeriesTitleEditorTableFieldDescriptor> GetTableFieldDescriptors()
		{
			yield return SeriesTitleID;
			yield return PersonID;
			yield return Index;
		}

		public static SeriesTitleEditorTableFieldDescriptor TryGetTableFieldDescriptor(string fieldName)
		{
			// Matching is exact and case-sensitive. Unknown names return null, which
			// GetTableFieldDescriptor turns into KeyNotFoundException.
			switch (fieldName)
			{
				case "SeriesTitleID": return SeriesTitleID;
				case "PersonID": return PersonID;
				case "Index": return Index;

				default:
					return null;
			}
		}

		#region Database

		public object GetValueForDb(SeriesTitleEditor item)
		{
			switch (FieldId)
			{
				case SeriesTitleEditorTableFieldId.SeriesTitleID: return item.SeriesTitleId;
				case SeriesTitleEditorTableFieldId.PersonID: return item.PersonId;
				case SeriesTitleEditorTableFieldId.Index: return item.Index;
			}

			throw new NotImplementedException();
		}

		public void SetValueFromDb(SeriesTitleEditor item, object value)
		{
			switch (FieldId)
			{
				// Each cast needs a boxed value of exactly that type. A DBNull or null value is
				// not converted, and the cast throws.
				case SeriesTitleEditorTableFieldId.SeriesTitleID: item.SeriesTitleId = (Guid)value; break;
				case SeriesTitleEditorTableFieldId.PersonID: item.PersonId = (Guid)value; break;
				case SeriesTitleEditorTableFieldId.Index: item.Index = (Int32)value; break;

				default: throw new NotImplementedException();
			}
		}

		#endregion /Database

		#endregion /Methods

		#region Interface ITableFieldDescriptor<SeriesTitleEditor>

		/// <summary>
		/// These link columns have no property descriptor, so null is returned.
		/// </summary>
		ICitaviPropertyDescriptor ITableFieldDescriptor<SeriesTitleEditor>.CorrespondingPropertyDescriptor
		{
			get { return null; }
		}

		#endregion Interface ITableFieldDescriptor<SeriesTitleEditor>

		#endregion /Static members
	}
}
