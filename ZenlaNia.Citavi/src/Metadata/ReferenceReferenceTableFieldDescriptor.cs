/*
 * Maps the two Guid columns of a reference-to-reference link onto ReferenceReference objects. Each
 * column has one static descriptor, reached by enum, by name or as an ordered pair. Each
 * descriptor reads or assigns its column on an item by switching on FieldId. Two orders are
 * offered: parent first, and child first.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using ZenlaNia.Citavi.Comparers;
using System.Security.Cryptography;
using ZenlaNia.Citavi.Persistence;
using ZenlaNia.Security;

namespace ZenlaNia.Citavi.Metadata
{
	internal class ReferenceReferenceTableFieldDescriptor : TableFieldDescriptor, ITableFieldDescriptor<ReferenceReference>
	{
		/// <summary>
		/// The constructor is private, so the two static fields are the only instances.
		/// </summary>
		ReferenceReferenceTableFieldDescriptor(ReferenceReferenceTableFieldId fieldId)
			: base(fieldId)
		{
			FieldId = fieldId;
		}
		public override Type DataType
		{
			get 
			{
				// Both columns are Guid, and any other field id throws. With no SqlDbType
				// override, both columns use the base SQL type.
				switch (FieldId)
				{
					case ReferenceReferenceTableFieldId.ParentReferenceID:
					case ReferenceReferenceTableFieldId.ChildReferenceID:
						return typeof(Guid);

				}

				throw new NotImplementedException();
			}
		}
		public ReferenceReferenceTableFieldId FieldId { get; private set; }

		#region Static members

		#region Fields

		public static readonly ReferenceReferenceTableFieldDescriptor ParentReferenceID = new ReferenceReferenceTableFieldDescriptor(ReferenceReferenceTableFieldId.ParentReferenceID);
		public static readonly ReferenceReferenceTableFieldDescriptor ChildReferenceID = new ReferenceReferenceTableFieldDescriptor(ReferenceReferenceTableFieldId.ChildReferenceID);

		#endregion /Fields

		#region Methods
		public static ReferenceReferenceTableFieldDescriptor GetTableFieldDescriptor(ReferenceReferenceTableFieldId fieldId)
		{
			// The enum member's name is used, so it must match a string case in
			// TryGetTableFieldDescriptor, or KeyNotFoundException is thrown.
			return GetTableFieldDescriptor(fieldId.ToString());
		}

		public static ReferenceReferenceTableFieldDescriptor GetTableFieldDescriptor(string fieldName)
		{
			var result = TryGetTableFieldDescriptor(fieldName);
			if (result == null)
			{
				throw new KeyNotFoundException("TableFieldDescriptor " + fieldName + " does not exist.");
			}
			return result;
		}

		public static IEnumerable<ReferenceReferenceTableFieldDescriptor> GetTableFieldDescriptors()
		{
			yield return ParentReferenceID;
			yield return ChildReferenceID;
		}

		/// <summary>
		/// Returns the same two descriptors as GetTableFieldDescriptors in reverse order, child
		/// before parent.
		/// </summary>
		public static IEnumerable<ReferenceReferenceTableFieldDescriptor> GetTableFieldDescriptorsForParentReference()
		{
			yield return ChildReferenceID;
			yield return ParentReferenceID;
		}

		public static ReferenceReferenceTableFieldDescriptor TryGetTableFieldDescriptor(string fieldName)
		{
			// Matching is exact and case-sensitive, and an unknown name yields null.
			switch (fieldName)
			{
				case "ParentReferenceID": return ParentReferenceID;
				case "ChildReferenceID": return ChildReferenceID;

				default:
					return null;
			}
		}

		#region Database

		public object GetValueForDb(ReferenceReference item)
		{
			switch (FieldId)
			{
				case ReferenceReferenceTableFieldId.ParentReferenceID: return item.ParentReferenceId;
				case ReferenceReferenceTableFieldId.ChildReferenceID: return item.ChildReferenceId;
			}

			throw new NotImplementedException();
		}

		public void SetValueFromDb(ReferenceReference item, object value)
		{
			switch (FieldId)
			{
				// Each value must be a boxed Guid. DBNull or null is not converted, and the cast
				// throws.
				case ReferenceReferenceTableFieldId.ParentReferenceID: item.ParentReferenceId = (Guid)value; break;
				case ReferenceReferenceTableFieldId.ChildReferenceID: item.ChildReferenceId = (Guid)value; break;

				default: throw new NotImplementedException();
			}
		}

		#endregion /Database

		#endregion /Methods

		#region Interface ITableFieldDescriptor<ReferenceReference>

		ICitaviPropertyDescriptor ITableFieldDescriptor<ReferenceReference>.CorrespondingPropertyDescriptor
		{
			// This link table has no property descriptor, so null is returned.
			get { return null; }
		}

		#endregion Interface ITableFieldDescriptor<ReferenceReference>

		#endregion /Static members
	}
}
